namespace DortaTor.SSPlus.A2BConstants
{
    /// <summary>
    /// Message Constants
    /// </summary>
    public class ToastMessageConstants
    {
        /// <summary>
        /// Message constant for failed node configuration import as schematic not linked
        /// </summary>
        public const string IMPORT_NCF_UNSUCCESSFUL_SCHEMATIC_IS_NOT_LINKED = "Importing of node configuration file was " +
            "unsuccessful because schematic was not linked";

        /// <summary>
        /// Message constant for failed node configuration import as schematic pins are not connected
        /// </summary>
        public const string IMPORT_NCF_UNSUCCESSFUL_PINS_NOT_CONNECTED = "Importing of node configuration file was " +
            "unsuccessful because schematic pins are not connected ";

        /// <summary>
        /// Message constant for failed PnP Content page as schematic not linked
        /// </summary>
        public const string OPEN_PNP_CONTENT_UNSUCCESSFUL_SCHEMATIC_IS_NOT_LINKED = "PnP Content Page is not updated correctly " +
            "because schematic was not linked";
    }
}
