/*
 * Holds message box title strings and an information text about the order of streams on the
 * Rx0/PDM0 and Rx1/PDM1 pins, as constants in the partial Constants class.
 */
namespace DortaTor.A2bSdk
{
    public static partial class Constants
    {
    /// <summary>
    /// A2B Message Box constants
    /// </summary>
    public class MessageBoxConstants
    {
        #region Constant Values
		public const string TEXT_WARNING = "Warning";
        public const string TEXT_INFORMATION = "Information";
        public const string INFORMATION_STREAM_LIST_OPTIMIZATION_MULTIPLE_RX_PIN = "Ensure that streams coming on Rx0/PDM0 are defined before Rx1/PDM1";
		#endregion
    }
    }
}
