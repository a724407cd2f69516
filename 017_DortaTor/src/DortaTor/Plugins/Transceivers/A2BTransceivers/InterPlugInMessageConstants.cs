namespace DortaTor.Plugins.Transceivers.A2BTransceivers
{
    /// <summary>
    /// Names of the inter-plug-in messages a transceiver receives and sends. The messages the
    /// receiver hands on to ProcessChannelEvents under their own name carry the name of the
    /// channel event they start (ChannelLinked, SetSdkClient, ...), as the peripheral base (016)
    /// does with its channel messages; a sender must use the same text.
    /// </summary>
    public static class InterPlugInMessageNameConstants
    {
        // Channel events (ProcessChannelEvents).
        public const string A2BDiagUiState = "ChannelLinked";
        public const string A2BDiagShow = "SetSdkClient";
        public const string LinkdoneAck = "ChannelLinkDone";
        public const string GenericSlotPopupClose = "RefreshStatus";
        public const string ProjectStatusReqAck = "RefreshStatusFail";
        public const string A2BDiagShowReq = "LinkStatusFail";
        public const string LinkdoneChange = "CableDiagnosticsDone";
        public const string A2BDiagStatus = "DisableSdkInterface";
        public const string A2BDiagClose = "EnableUI";
        public const string A2BDiagReset = "EnableSDK";
        public const string A2BDiagConfig = "MainNodePowerCfg";
        public const string A2BDiagData = "disablePWRMonitoring";
        public const string UICommClientUpdate = "UIClientObj";

        // Other messages the transceiver receives.
        public const string DiagModeProjectState = "DiagModeProjectState";
        public const string PopUpSlotRegVal = "PopUpSlotRegVal";
        public const string OffsetSettings = "OffsetSettings";
        public const string PluginPropertyUpdate = "PluginPropertyUpdate";
        public const string UpdateManualSlotStatus = "UpdateManualSlotStatus";
        public const string ChannelActiveState = "ChannelActiveState";
        public const string TransceiverUIDRequest = "TransceiverUIDRequest";
        public const string TransceiverUIDAcknowledment = "TransceiverUIDAcknowledgment";
        public const string StreamStatusRequest = "StreamStatusRequest";
        public const string NodeBusy = "NodeBusy";
        public const string ChildFormsRequest = "ChildFormsRequest";
        public const string NodeLabelUpdate = "NodeLabelUpdate";
        public const string NodeLabelRequest = "NodeLabelRequest";
        public const string StreamsUpdate = "StreamsUpdate";
        public const string StreamsRequest = "StreamsRequest";
        public const string TunnelStreamsUpdate = "TunnelStreamsUpdate";
        public const string TunnelStreamsRequest = "TunnelStreamsRequest";
        public const string OutputMessage = "OutputMessage";

        // Messages the transceiver sends.
        public const string StreamStatusAck = "StreamStatusAck";
        public const string TunnelMessageStatusRequest = "TunnelMessageStatusRequest";
        public const string ChildFormsResponse = "ChildFormsResponse";
        public const string NodeLabelResponse = "NodeLabelResponse";
        public const string StreamsResponse = "StreamsResponse";
        public const string TunnelStreamsResponse = "TunnelStreamsResponse";
    }

    /// <summary>
    /// Keys of the entries (MessageInfo) of those messages.
    /// </summary>
    public static class InterPlugInMessageKeyConstants
    {
        // ChannelLinked carries the link state under this key, then the node id under the node's Uid.
        public const string DiagModeKey = "LinkDone";
        public const string ProjectStateKey = "Phase";
        public const string UICommClientKey = "UICommClient";
        public const string UidKey = "Uid";
        public const string ChannelRefKey = "ChannelRef";
        public const string SourceUIDRef = "SourceUid";
        public const string StreamStatusAck = "StreamStatusAck";
        public const string RegAddressKey = "RegAddress";
        public const string DataKey = "Data";
        public const string ManualUpdateKey = "ManualUpdate";
        public const string ManualSlotStatKey = "ManualSlotStat";
        public const string ADCSlotStatKey = "ADCSlotStat";
        public const string DACSlotStatKey = "DACSlotStat";
        public const string ChildFormsKey = "ChildForms";
        public const string NodeLabelKey = "NodeLabel";
        public const string StreamsKey = "Streams";
        public const string TunnelStreamsKey = "TunnelStreams";
        public const string OutputMessageKey = "OutputMessage";
    }
}
