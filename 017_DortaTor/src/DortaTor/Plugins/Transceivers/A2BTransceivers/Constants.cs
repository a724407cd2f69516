namespace DortaTor.Plugins.Transceivers.A2BTransceivers
{
    /// <summary>
    /// Names of the properties every A2B transceiver registers (addPluginProperties), the keys of
    /// the intra-plug-in messages its views send, the crossbar requests and the inter-plug-in
    /// messages the transceiver parts send. The base reads some of these properties back under the
    /// literal names, so those values must stay as they are (NodeProperty, NodeDiscoveryStatus).
    /// The node views (005) forward a change of their view model only under a name the node
    /// publishes, so the names of the views' register, stream and crossbar requests are published
    /// too, with the values those views raise (ProcessVMEvents handles them).
    /// </summary>
    public static class Constants
    {
        // Properties registered by addPluginProperties.
        public const string LinkStatus = "LinkStatus";
        public const string SdkComm = "SdkComm";
        public const string Status = "NodeDiscoveryStatus";
        public const string SelectedNode = "SelectedNode";
        public const string SelectedClkSourceValue = "SelectedClkSourceValue";
        public const string CurrentNode = "CurrentNode";
        public const string CurrentClkSourceValue = "CurrentClkSourceValue";
        public const string DiscoveredNodes = "DiscoveredNodes";
        public const string NodeProperty = "NodeProperty";
        public const string SelectedTab = "SelectedTab";
        public const string AssignTabInfo = "AssignTabInfo";
        public const string IsModuleManualTransition = "IsModuleManualTransition";
        public const string oldValForSelectedClkSrc = "oldValForSelectedClkSrc";
        public const string TransceiverModuleNumber = "TransceiverModuleNumber";
        public const string AnalogConfigPropShow = "AnalogConfigPropShow";
        public const string NewProfilePath = "NewProfilePath";
        public const string checkIsProfileExportedChecked = "checkIsProfileExportedChecked";
        public const string ExportCtrlsNcfInfoNcfIndices = "ExportCtrlsNcfInfoNcfIndices";
        public const string ExportCtrlsNcfInfoSelectedCheckbox = "ExportCtrlsNcfInfoSelectedCheckbox";
        public const string IsReadyForExport = "IsReadyForExport";
        public const string SHOW_STREAM_STATISTICS_STATUS = "ShowStreamStatisticsStatus";
        public const string SetReg = "SetReg";
        public const string WriteReg = "WriteReg";
        public const string ReadReg = "ReadReg";
        public const string NodeStreamList = "NodeStreamList";
        public const string CrossbarMat = "CrossbarMat";

        // The channel a node is assigned to (a property set on the node).
        public const string Channel = "Channel";

        // Intra-plug-in message keys from the node's views.
        public const string NodeRequestIntraPMsg = "A2BTransceiver.NodeRequest.UIIntraPMsg";
        public const string RefreshRequestIntraPMsg = "A2BTransceiver.RefreshRequest.UIIntraPMsg";
        // A general view's help text: the key is HelperMsg, "_" and the message type.
        public const string HelperMsg = "NodeDispHelperMsgUpdate";

        // Crossbar requests: the key is CBReq followed by the request name; the crossbar view
        // sends its Reset button as a reset to default, and a receive slot switched on (1) or off
        // (0) as RxSet.
        public const string CBReq = "NodeDispCBMapUpdate_";
        public const string CBRstToDefault = "Reset";
        public const string CBRstTx = "ResetTx";
        public const string CBRXSet = "RxSet";
        public const string CBTxSet = "TxSet";
        public const string CBTxMod = "TxModify";
        public const string CBTxMUndo = "TxModifyUndo";
        public const string CBTxChng = "TxChange";
        // Command texts a TX set request starts with.
        public const string CBTxMonoSet = "Mono";
        public const string CBTxStereoSet = "Stereo";

        // Inter-plug-in messages.
        public const string EncoCyclicAverageDuty = "EncoCyclicAverageDuty";
        public const string DeleteMessage = "DeleteTransceiver";
        public const string SubTransmitNewUidMessage = "SubTransmitNewUid";
        public const string Uid = "Uid";
    }

    /// <summary>
    /// Names of the node properties Configure applies. Policy is the node property itself (a
    /// NodeProp), the same property addPluginProperties registers as Constants.NodeProperty.
    /// </summary>
    internal static class PropertyNames
    {
        public const string Policy = Constants.NodeProperty;
        public const string LinkStatus = Constants.LinkStatus;
        public const string SdkComm = Constants.SdkComm;
        public const string NodeAddr = "NodeAddr";
        public const string ManualAddress = "ManualAddress";
        public const string LocalMemoryMapDMA1 = "LocalMemoryMapDMA1";
    }

    /// <summary>
    /// Messages the transceiver sends its platform. The platform (009) compares the pin messages
    /// with these names and reads the pins under InterPlugInData.
    /// </summary>
    internal static class InterPluginMessagesCreators
    {
        public const string AddPinstNames = "ChildNodeAddedPinInfo";
        public const string AddPinMessageName = "InterPlugInData";
        public const string RemovePinsMessageName = "ChildNodeRemovedPinInfo";
        public const string RemovePinMessageName = "InterPlugInData";
        public const string RefreshGenericDeviceControlPinOnPlatformMessageName = "ActivateControlPins";
        public const string MatchCableMessageName = "MatchCable";
        public const string ConnectedMessageName = "ConnectedChannel";
        public const string NodeChangeMessageName = "NodeChange";
    }

    /// <summary>
    /// Keys of the intra-plug-in messages the transceiver sends its views.
    /// </summary>
    internal static class IntraPluginMessageContants
    {
        public const string ENABLE_SHOW_DIAG_A2B = "EnableShowDiagA2B";
        public const string GET_TRANSCEIVER_UID = "GetTransceiverUid";
    }

    internal static class OutputMessageConstants
    {
        public const string LinkNotDone = "The A2B link is not done: discover the network first.";
    }
}
