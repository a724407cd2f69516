using System;
using System.Collections.Generic;
using DortaTor.TypeDefinitions.Plugins;

namespace DortaTor.Plugins.Channels
{
    /// <summary>
    /// The channel's remaining state and the names it registers, routes and sends.
    /// </summary>
    public abstract partial class BaseA2BChannel : BaseChannel
    {
        #region Fields

        /// <summary>Milliseconds the retrieval timer waits before it gives up on a node.</summary>
        private int retrievalTimeoutMs;

        /// <summary>Set when the retrieval timer ran out (or a launch is being waited for again).</summary>
        private bool retrievalTimedOut;

        /// <summary>
        /// Set by Compile and cleared once the processor builds of that compile were sent, so a
        /// later download of the same compile does not send them again.
        /// </summary>
        private static bool processorBuildsPending;

        /// <summary>The overall cable length the SDK reports for the chain.</summary>
        private double overallCableLength;

        #endregion

        #region Property names

        /// <summary>The links the last discovery found (hidden).</summary>
        private const string kProperty_a2bDiscoveredNetworkModel = "A2bDiscoveredNetworkModel";

        /// <summary>
        /// The nodes taken into the network by the last configuration (node id to node name), the
        /// node names the channel's views list. The scan empties it before the nodes are
        /// configured again.
        /// </summary>
        private const string KProperty_connectedNodeStatus = "NodeNames";

        /// <summary>Set to true to apply the target port settings to the SDK.</summary>
        private const string KProperty_A2bTpConfigEnable = "A2bTpConfigEnable";

        /// <summary>Set to true to read every register of every node (register dump).</summary>
        private const string KProperty_A2bTpRegisterCheckEnable = "A2bTpRegisterCheckEnable";

        /// <summary>Part of the name of every target port setting (the target processor view's settings).</summary>
        private const string KProperty_PortConfigProperty = "TargetProp";

        /// <summary>Part of the name of the power calculation requests (the power view's).</summary>
        private const string KproperytPwrCfg = "PwrCalc";

        /// <summary>Part of the name of the bandwidth requests.</summary>
        private const string kprefix_BwConfig = "BW";

        /// <summary>The bandwidth request that changes the inputs, so the exported results are stale.</summary>
        private const string kprefix_BwConfigChange = "BWCalInputData";

        /// <summary>Part of the name of every BERT setting and command.</summary>
        private const string KproertyBertCfg = "Bert";

        /// <summary>The network policy as the UI sets it (and as the channel publishes it).</summary>
        private const string KProperty_PolicyConfigProperty = "NetworkPolicy";

        /// <summary>The stream view's Calculate button: the SDK assigns the slots of the streams.</summary>
        private const string StreamCalculate = "AutoCalculate";

        /// <summary>The stream view's Download button: the slots the SDK holds are written to the bus.</summary>
        private const string StreamDownload = "Download";

        /// <summary>The stream view's Optimized button: the streams are sorted for the best use of the bandwidth.</summary>
        private const string StreamSortOptimal = "ButtonOptimize";

        /// <summary>The stream view's Default button: the streams are sorted by stream id again.</summary>
        private const string StreamSortDefault = "ButtonDefault";

        private const string KProperty_a2bDiscModeSel = "A2bDiscoveryModeSelect";
        private const string kPropery_powerState = "A2bPowerState";

        /// <summary>The channel's caption in the host.</summary>
        private const string k_caption = "A2B Channel";

        #endregion

        #region UI references

        private const string kUirefNetworkPlugin = "DortaTor.Plugins.SigmaStudioControls.Channels.A2B.A2BConfigUI";
        private const string kAdditionalConfigViewKey_ConfigUI = "ConfigUI";
        private const string kUirefPanelTokenPlanner = "DortaTor.Plugins.SigmaStudioControls.Channels.TP.A2BConfigUI";
        private const string kAdditionalConfignodecomparisonUI = "NodeComparisonUI";
        private const string kUirefNodeCompPanel = "DortaTor.Plugins.SigmaStudioControls.Channels.A2B.A2BExportConfigUI";
        private const string kAdditionalConfigViewKey_DiscoveredVsConfiguredUIView = "DiscoveredVsConfiguredUI";
        private const string kUirefDiscoveredVsConfiguredUI = "DortaTor.Plugins.SigmaStudioControls.Channels.A2B.A2BBwCal";
        private const string kBusMonitorGraphtabUiView = "BusMonitorGraphUI";
        private const string kBusMonitorGraphtabUi = "DortaTor.Plugins.SigmaStudioControls.Channels.A2B.A2BBertCal";
        private const string kAdditionalConfignodecomparisonUIWireless = "NodeComparisonUIWireless";
        private const string kUirefNodeCompWirelessPanel = "DortaTor.Plugins.SigmaStudioControls.Channels.A2B.A2BPwrCal";

        #endregion

        #region Link and file names

        private const string KEY_LINKDELETE = "LinkDelete";
        private const string KEY_ISPIPE = "IsPipe";
        private const string KEY_LINKLIST = "LinkList";
        private const string KEY_INFO = "Info";
        private const string KEY_DELETELINKUID = "DeleteLinkUid";
        private const string KEY_NETWORKLIST = "NetworkList";
        private const string PARAM_DELETELINK = "DeleteLink";
        private const string NOTIFY_DELETE_NETWORK = "DeleteNetwork";
        private const string INTERPLUGINMSG_TEMPNAME = "TemperatureName";
        private const string INTERPLUGINMSG_LINKUID = "LinkDeleted";
        private const string ACTION_A2BUNDO = "A2BUndo";
        private const string COMPILE_NODE = "A2B Channel";
        private const string SCHEMATIC_INFO_MISSING = "No device file is named, so no programming file can be written.";

        /// <summary>The folder, below the device file's folder, the programming files go to.</summary>
        private const string DIR_PATH = "/ROM";
        private const string MAP_FILE_PATH = "/";
        private const string ROM_EXTENSION = ".xml";
        private const string RUN_MODE = "Run";
        private const string ROM_COMMAND_INFO = "I2C";

        /// <summary>Entries whose name holds this are writes to the host's own registers.</summary>
        private const string HOST_REG_NAME = "HostReg";

        /// <summary>Entries whose name holds this are memory-mapped registers, left out of a ROM.</summary>
        private const string MMR_PARAM_NAME = "MMR";
        private const string PERI_COMMAND_NAME = "PP_WRITE";

        /// <summary>Data whose name holds this goes to a node's own registers, all other data to a peripheral.</summary>
        private const string REG_NAME = "A2BReg";

        /// <summary>The data property naming the peripheral address length.</summary>
        private const string ADDR_LENGTH = "AddrLength";

        #endregion

        #region Messages to nodes and peripherals

        /// <summary>Hands the SDK client to the node and peripheral plug-ins (first entry: the client).</summary>
        private const string MsgSetSdkClient = "SetSdkClient";

        /// <summary>Hands the SDK client to the peripheral plug-ins (first entry: the client).</summary>
        private const string MsgPeriSdkClient = "PsdkCallbackGet";

        /// <summary>A node's link state: "LinkDone", then the node's Uid with its node id.</summary>
        private const string MsgNodeLinked = "ChannelLinked";

        /// <summary>Makes the node plug-ins reach their node through the SDK.</summary>
        private const string MsgNodeEnableSdk = "EnableSDK";

        /// <summary>A peripheral's link state: "LinkDone", the peripheral's Uid with its node id, "PeriPos".</summary>
        private const string MsgPeriLinked = "PmainProcStatus";

        /// <summary>Tells the peripherals that discovery is done.</summary>
        private const string MsgPeriDiscDone = "PeripheralDiscDone";

        /// <summary>Names the peripherals (and, under YesNoResponse, the nodes) the batch is meant for.</summary>
        private const string MsgRdWrStatus = "RequestRdWrStatus";
        private const string KeyRdWrStatus = "RdWrProcessStatus";
        private const string KeyYesNoResponse = "YesNoResponse";
        private const string KeyLinkDone = "LinkDone";
        private const string KeyPeriPos = "PeriPos";
        private const string KeySdkClient = "SdkClient";

        #endregion

        #region Property predicates

        private static bool DataLinkEntries(PluginProperty property)
        {
            return property.Name == "DataLinkEntries";
        }

        private static bool EnableLinkEntries(PluginProperty property)
        {
            return property.Name == "EnableLinkEntries";
        }

        private static bool SsprjNetwork(PluginProperty property)
        {
            return property.Name == "SsprjNetwork";
        }

        private static bool CodegenStep1(PluginProperty property)
        {
            return property.Name == "CodegenStep1";
        }

        private static bool TemperatureName(PluginProperty property)
        {
            return property.Name == INTERPLUGINMSG_TEMPNAME;
        }

        /// <summary>The device file whose folder the programming files are written to.</summary>
        private static bool DevFileName(PluginProperty property)
        {
            return property.Name == TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(6877);
        }

        #endregion
    }
}
