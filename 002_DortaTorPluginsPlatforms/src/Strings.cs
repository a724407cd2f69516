namespace DortaTor.Plugins.Platforms
{
    /// <summary>
    /// Names and texts of the AD243x analyzer platform: its properties (the ones its control in
    /// the UI part shows: SelectedItem, AnalyzerSerialNumber, NodeDiscoveryStatus), profiles, pins,
    /// the messages it exchanges, the analyzer program it launches and its output-window texts.
    /// </summary>
    internal static class Strings
    {
        // Properties.
        internal const string PropertyProfile = "SelectedItem";
        internal const string PropertySerial = "AnalyzerSerialNumber";
        internal const string DefaultSerial = "00000000";
        internal const string PropertyStatus = "NodeDiscoveryStatus";
        internal const string PropertyConfigFile = "ConfigFile";
        internal const string PropertyAnalyzer = "Analyzer";
        internal const string PropertyBaudRate = "BaudRate";
        internal const string PropertyBaudRateSetValue = "BaudRateSetValue";
        internal const string PropertyPinDefinitions = "PinDefinitions";
        internal const string PropertyPluginChildren = "PluginChildren";

        // Profiles (the modes the control offers) and baud rates.
        internal const string ProfileBusMonitor = "Post-Analysis-Mode";
        internal const string ProfileEmulatorUsb = "PassThrough-Mode";
        internal const string ProfileEmulatorA2B = "PassThroughMaster-Mode";
        internal const string baudRate12_288Mbps = "12.288 Mbps";
        internal const string baudRate12_288Mbps0Per = "12.288 Mbps 0%";
        internal const string baudRate12_288Mbps4Per = "12.288 Mbps 4%";
        internal const string BaudRateChanged = "BaudRateChanged";
        internal const string BaudRateNotChanged = "BaudRateNotChanged";

        // Plug-in description and children.
        internal const string ADSP243xCaption = "A2B Bus Analyzer AD243x";
        internal const string ADSP243xUiReference = "A2BAnalyzerPlatform243x.xaml";
        internal const string ADSP243xDefaultExpandedReference = "A2BAnalyzerPlatform243xExpanded.xaml";
        internal const string ADSP243xDocumentation = "A2BAnalyzer.chm";
        internal const string ADSP243xTree = "A2B/Platforms/Analyzer/AD243x";
        internal const string MainNodeChild = "AnalyzerPlatform243x.MainNode";

        // Pins.
        internal const string USBPin = "USB";
        internal const string A2BInPin = "A2BIn";
        internal const string A2BOutPin = "A2BOut";
        internal const string A2BInPinPrefix = "A2BIn_";
        internal const string A2BOutPinPrefix = "A2BOut_";
        internal const string A2BPinSuffix = "_Pin";

        // Messages and their keys. The pin messages are those of the child nodes that the A2B
        // platform base takes (ChildNodeAddedPinInfo / ChildNodeRemovedPinInfo with InterPlugInData).
        // The launch request, the UI client list and the process list are the messages the A2B channel
        // sends as it downloads to an analyzer (APLC_StartOrStopUIClient, APLC_StartUIClient,
        // APLC_StartPlatformCommon); the launched answer is the one the channel waits for.
        internal const string MessageChildNodeAddedPinInfo = "ChildNodeAddedPinInfo";
        internal const string MessageChildNodeRemovedPinInfo = "ChildNodeRemovedPinInfo";
        internal const string ActivePin = "InterPlugInData";
        internal const string MessageDeleteDataInterpreter = "DeleteDataInterpreter";
        internal const string AnalyzerRunning = "APLC_StartOrStopUIClient";
        internal const string IsAnalyzerRunning = "EnableA2BAUi";
        internal const string PortDetails = "APLC_StartUIClient";
        internal const string PortDetailsList = "StartUIClient";
        internal const string ProcessRef = "APLC_StartPlatformCommon";
        internal const string ProcessRefList = "StartPlatformCommon";
        internal const string ADIConfigurationDictionary = "ConfigurationDictionary";
        internal const string ActiveFeatureList = "ActiveFeatureList";
        internal const string MessagePropertySerial = "PropertySerial";
        internal const string SerialStatus = "SerialStatus";
        internal const string fromDI = "FromDataInterpreter";
        internal const string BaudRate = "BaudRate";
        internal const string A2BUILaunched = "A2BAUILaunched";
        internal const string IsA2BUILaunched = "A2BAUILaunched";
        internal const string UICommClientforDI = "UICommClientForDataInterpreter";
        internal const string UICommClients = "UICommClients";
        internal const string PinsUpdated = "PinsUpdated";

        // The analyzer program, its project files and its REST address.
        internal const string appadi = "A2BAnalyzer";
        internal const string A2BAnalyzerUiPath = appadi + ".exe";
        internal const string A2BAnalyzerPrefix = appadi + " - ";
        internal const string A2BWorkSpace = "Workspace/";
        internal const string A2BConfigsFolder = "Configs/";
        internal const string X86 = ".x86";
        internal const string X86Extension = "x86";
        internal const string SearchPattern = "*." + X86Extension;
        internal const string ModeCreate = "Create";
        internal const string ModeOpen = "Open";
        internal const string http = "http://localhost:";
        internal const string restPath = "/";
        internal const string apiPort = "A2BA_API_PORT";
        internal const string tempFile = "A2BA_PROJECT_FILE";
        internal const string EmptyString = "";
        internal const string EmptySpace = " ";

        // Answers of the analyzer.
        internal const string success = "success";
        internal const string already_exists = "already_exists";

        // Kinds of output-window message (see LogRequestResultsOnUi).
        internal const string warn = "warn";
        internal const string fail = "fail";
        internal const string normalLog = "normalLog";

        // Output-window texts.
        internal const string processI = ": waiting for the analyzer window";
        internal const string NotResponse = ": the analyzer does not respond";
        internal const string ProjectFile = "Analyzer project file";
        internal const string NotExist = " does not exist";
        internal const string already_exists_ = ": the analyzer project already exists";
        internal const string Error_Creating_Project = ": the analyzer project could not be created";
        internal const string Failed_To_Load_ = ": failed to load the ";
        internal const string UI = " view";
        internal const string probeNotMapped = ": no analyzer serial number is set";
        internal const string ProbeConnected = ": connected to the analyzer";
        internal const string ProbeNotConnected = ": connection to the analyzer failed";
        internal const string Debug2Dconnect = "Disconnected from the analyzer";
        internal const string FAILED2Dconnect = "Disconnection from the analyzer failed";
        internal const string EnableMonitorSuccess = "Bus monitor enabled";
        internal const string EnableMonitorFailed = "Enabling the bus monitor failed";
        internal const string EnableCaptureSuccess = "Bus monitor capture started";
        internal const string EnableCaptureFailed = "Starting the bus monitor capture failed";
        internal const string DisableMonitorSuccess = "Bus monitor disabled";
        internal const string DisableMonitorFailed = "Disabling the bus monitor failed";
    }
}
