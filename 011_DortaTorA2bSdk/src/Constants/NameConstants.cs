namespace DortaTor.A2bSdk
{
    public static partial class Constants
    {
    /// <summary>
    /// Constants needed for different names
    /// </summary>
    public class NameConstants
    {
        #region Constant Values
		/// <summary>
		/// Stream XML attribute name that lists channels to skip; must match the attribute spelling
		/// exactly.
		/// </summary>
		public const string TEXT_STREAM_XML_ATTRIBUTE_CHANNELS_TO_SKIP = "Channels_To_Skip";
        public const string GUI_REQUEST_TYPE_NODE_REFRESH = "NodeStatusRefreshToA2BChannel";
        /// <summary>
        /// Port names of a transceiver, as the bandwidth results report them.
        /// </summary>
        public const string PORT_A = "A";
        public const string PORT_B = "B";
        #endregion
    }
    }
}
