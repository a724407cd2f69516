/*
 * Holds the caption and the invalid-signature text of the bus-configuration import; both are
 * internal, so only code in this assembly can use them.
 */
namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// Message texts of the bus-configuration import (A2bExportManager.ImportBusConfigFile).
    /// </summary>
    internal static class ResourcesNotes
    {
        internal const string Caption_MessageBoxA2BConfigure = "A2B Configuration";
        internal const string Message_BusConfigSignInvalid = "The signature of the bus configuration file is not valid. The file was changed after it was exported, or it was exported on another computer.";
    }
}
