namespace DortaTor.A2bSdk.Properties
{
    /// <summary>
    /// Messages of the bus-configuration C file export (ImportExport/A2bExportManager.ExportBusConfigCFile.cs).
    /// </summary>
    public static partial class Resources
    {
        public const string sError = "Error";
        public const string sWarning = "Warning";
        public const string sMainMissingInGraph = "The network has no main node, so no bus configuration file was generated.";
        // Followed by the exception message and a closing ")".
        public const string sExcecptionInGenCFile = "Generating the bus configuration C file failed (";
    }
}
