namespace DortaTor.Plugins.Platforms
{
    /// <summary>
    /// Names and texts of the AD242x analyzer platform: its properties (the ones its control in
    /// the UI part shows: SelectedItem, AnalyzerSerialNumber, NodeDiscoveryStatus), pins, the
    /// messages it exchanges, the analyzer program it launches and its output-window texts.
    /// </summary>
    internal static class AnalyzerPlatform242xStrings
    {
        // Properties.
        internal const string STR_linkedAnalyzerpath = "SelectedItem";
        internal const string STR_analyzerSerialNumber = "AnalyzerSerialNumber";
        internal const string STR_defaultSerialNumber = "00000000";
        internal const string STR_statusDetails = "NodeDiscoveryStatus";
        internal const string STR_paramsList = "ParamsList";
        internal const string STR_activeFeaturesObj = "ActiveFeatures";
        internal const string STR_uiMode = "UiMode";
        internal const string STR_defaultUiMode = "Default";
        internal const string STR_relaunchUiMode = "Relaunch";
        internal const string STR_A2BPinDefination = "A2BPinDefinitions";
        internal const string STR_DATAPinDefination = "DataPinDefinitions";

        // Views of the analyzer (AnalyzerViews.BusMonitor is the third).
        internal const string STR_Emulator1Text = "PassThrough-Mode";
        internal const string STR_Emulator2Text = "PassThroughMaster-Mode";

        // Plug-in description and children.
        internal const string STR_platformCaption = "A2B Bus Analyzer AD242x";
        internal const string STR_UiReference = "A2BAnalyzerPlatform242x.xaml";
        internal const string STR_DefaultExpandedUiReference = "A2BAnalyzerPlatform242xExpanded.xaml";
        internal const string STR_Documentation = "A2BAnalyzer.chm";
        internal const string STR_TreeHierarchy = "A2B/Platforms/Analyzer/AD242x";
        internal const string STR_DefaultTransceiverPartNumber = "AD2428";
        internal const string STR_Platform242xWD1Bz = "AnalyzerPlatform242x.MainNode";
        internal const string STR_Platform242xWD1BzSubNode = "AnalyzerPlatform242x.SubNode";

        // Pins.
        internal const string STR_USBPinName = "USB";
        internal const string STR_DataPin = "Data";
        internal const string STR_DataPinName = "Data_";
        internal const string STR_A2BPin = "A2B";
        internal const string STR_A2BPinName = "A2B_";
        internal const string STR_PinNameSuffix = "_Pin";

        // Messages and their keys. The pin messages are those of the child nodes that the A2B
        // platform base takes (ChildNodeAddedPinInfo / ChildNodeRemovedPinInfo with InterPlugInData).
        // The launch request, the UI client list and the process list are the messages the A2B channel
        // sends as it downloads to an analyzer (APLC_StartOrStopUIClient, APLC_StartUIClient,
        // APLC_StartPlatformCommon).
        internal const string STR_AddNodeDigramPlatform = "ChildNodeAddedPinInfo";
        internal const string STR_RemovePinDigramPlatform = "ChildNodeRemovedPinInfo";
        internal const string STR_A2BPinDefinations = "InterPlugInData";
        internal const string STR_DataAddNodeDigramPlatform = "DataAddNodeDiagramPlatform";
        internal const string STR_StartOrStopUIClient = "APLC_StartOrStopUIClient";
        internal const string STR_LaunchUI = "EnableA2BAUi";
        internal const string STR_A2BAUICommClient = "APLC_StartUIClient";
        internal const string STR_UICommClientList = "StartUIClient";
        internal const string STR_StartPlatformCommon = "APLC_StartPlatformCommon";
        internal const string STR_PlatformCommonList = "StartPlatformCommon";
        internal const string STR_A2BUIParamSend = "A2BUIParamSend";
        internal const string STR_A2BUIObjectParams = "A2BUIObjectParams";
        internal const string STR_AgentTransfr = "AgentTransfer";
        internal const string STR_nodeDiscoveryStatus = "NodeDiscoveryStatus";
        internal const string STR_RefreshToolboxPlatform = "RefreshToolboxPlatform";
        internal const string STR_paramManagerNotRequired = "ParamManagerNotRequired";
        internal const string STR_SetUICommClientObject = "SetUICommClientObject";
        internal const string STR_CommObj = "CommObj";
        internal const string STR_analyzerViewModeChanged = "AnalyzerViewModeChanged";

        // The analyzer program, its project files and its REST address.
        internal const string STR_A2baUiProject = "A2BAnalyzer";
        internal const string STR_A2baUiProject_dotExe = STR_A2baUiProject + ".exe";
        internal const string STR_Ini = ".ini";
        internal const string STR_ProjectNewMode = "New";
        internal const string STR_ProjectOpenMode = "Open";
        internal const string STR_HTTP_LocalHost = "http://localhost:";
        internal const string STR_slash = "/";
        internal const string STR_A2BAPortNum = "A2BA_API_PORT";
        internal const string STR_FileName = "A2BA_PROJECT_FILE";

        // Kinds of output-window message (see ShowMessages).
        internal const string STR_Messages = "Messages";
        internal const string STR_MessageError = "MessageError";
        internal const string STR_Error = "Error";

        // Output-window texts.
        internal const string STR_A2baUiLaunchFailed = ": waiting for the analyzer window";
        internal const string STR_A2baUiLaunchError = ": the analyzer could not be launched";
        internal const string STR_ProjectExistsError = ": the analyzer project already exists";
        internal const string STR_ProjectOpenError = ": the analyzer project could not be opened";
        internal const string STR_ProjectMalformedResponse = ": malformed response from the analyzer";
        internal const string STR_SerialReadError = ": the analyzer serial number could not be read";
        internal const string STR_nodeNotSelected = ": no node selected for ";
        internal const string STR_uiNotLaunchedErr = ", the analyzer view was not loaded";
        internal const string STR_CommonConnectSuccess = ": connected to the analyzer";
        internal const string STR_CommonConnectFailed = ": connection to the analyzer failed";
        internal const string STR_CommonDisconnectSuccess = "Disconnected from the analyzer";
        internal const string STR_CommonDisconnectFailed = "Disconnection from the analyzer failed";
        internal const string STR_MonitorEnableSuccess = "Bus monitor enabled";
        internal const string STR_MonitorEnableFailed = "Enabling the bus monitor failed";
        internal const string STR_MonitorStartCaptureSuccess = "Bus monitor capture started";
        internal const string STR_MonitorStartCaptureFailed = "Starting the bus monitor capture failed";
        internal const string STR_MonitorDisableSuccess = "Bus monitor disabled";
        internal const string STR_MonitorDisableFailed = "Disabling the bus monitor failed";
    }

    /// <summary>
    /// Views of the analyzer program a platform can link to; the values are the modes its control
    /// offers.
    /// </summary>
    internal static class AnalyzerViews
    {
        internal const string BusMonitor = "Post-Analysis-Mode";
    }
}
