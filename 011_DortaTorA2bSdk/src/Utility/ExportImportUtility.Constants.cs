namespace DortaTor.A2bSdk.Utility
{
    public static partial class ExportImportUtility
    {
        /// <summary>
        /// Value exported for a setting that is not in use (an empty value).
        /// </summary>
        public const string m_strEmptyStringFunc = "";

        /// <summary>
        /// Key prefix of the AD243x sub-node GPIO and pin settings, in the form of the other
        /// "&amp;subnetmgr:" keys of that export.
        /// </summary>
        public const string m_strOptionPrefix = "&amp;subnetmgr:gpioProps:";
    }
}
