/*
 * Holds the message constant for an unknown failure while refreshing node status, nested in the
 * partial Constants class.
 */
namespace DortaTor.A2bSdk
{
    public static partial class Constants
    {
    /// <summary>
    /// A2B message constants
    /// </summary>
    public class MessageConstants
    {
        #region Constant Values
		public const string UNKNOWN_ISSUE_REFRESHING_NODE_STATUS = "Unknown issue while refreshing node status.";
        #endregion
    }
    }
}
