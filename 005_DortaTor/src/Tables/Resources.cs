// Constant table the files use and the first commit does not hold, written from its callers (values from the names;
// the board widgets' DEVICE_VERSION and NODE_STATUS are the names the board plug-ins publish those values under).
namespace DortaTor.Plugins.SigmaStudioControls.Properties
{
    /// <summary>
    /// Most entries carry their own name as their text. Where one does not, as with several
    /// PluginProperty_ keys below, callers must match the value, not the name.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// The leading underscore is part of the text, so "_Enable" and Constants.enable's "enable"
        /// differ in both underscore and case.
        /// </summary>
        public const string _Enable = "_Enable";
        public const string BERT_BERT_RUN_BUTTON_TEXT = "BERT_BERT_RUN_BUTTON_TEXT";
        public const string BERT_BERT_STOP_BUTTON_TEXT = "BERT_BERT_STOP_BUTTON_TEXT";
        public const string BERT_GRAPH_BITERRCNT_COMBOBOX_ITEM = "BERT_GRAPH_BITERRCNT_COMBOBOX_ITEM";
        public const string BERT_GRAPH_BITERRRATIO_COMBOBOX_ITEM = "BERT_GRAPH_BITERRRATIO_COMBOBOX_ITEM";
        public const string BERT_GRAPH_SELECTALLNODE_COMBOBOX_ITEM = "BERT_GRAPH_SELECTALLNODE_COMBOBOX_ITEM";
        public const string BERT_GRAPH_SELECTNODE_COMBOBOX_ITEM = "BERT_GRAPH_SELECTNODE_COMBOBOX_ITEM";
        public const string BERT_GRAPH_SELECTNODE_COMBOBOX_ITEM_ALL = "BERT_GRAPH_SELECTNODE_COMBOBOX_ITEM_ALL";
        public const string BERT_NOTE = "BERT_NOTE";
        public const string BERT_NOTE_ANALYZEBITS = "BERT_NOTE_ANALYZEBITS";
        public const string BERT_NOTE_BITERROR_COUNT = "BERT_NOTE_BITERROR_COUNT";
        public const string BERT_NOTE_BITERROR_RATIO = "BERT_NOTE_BITERROR_RATIO";
        public const string BERT_NOTE_BULLET_1 = "BERT_NOTE_BULLET_1";
        public const string BERT_NOTE_BULLET_2 = "BERT_NOTE_BULLET_2";
        public const string BERT_NOTE_BULLET_3 = "BERT_NOTE_BULLET_3";
        public const string BERT_NOTE_BULLET_4 = "BERT_NOTE_BULLET_4";
        public const string BERT_NOTE_BULLET_5 = "BERT_NOTE_BULLET_5";
        public const string BERT_NOTE_NODENAME = "BERT_NOTE_NODENAME";
        public const string BERT_NOTE_TIME = "BERT_NOTE_TIME";
        public const string DEVICE_VERSION = "TransceiverPartNumber";
        public const string EVAL_AD2428_CONFIG_NAME = "EVAL_AD2428_CONFIG_NAME";
        public const string EVAL_AD2428_NAME = "EVAL_AD2428_NAME";
        public const string EVAL_AD2428W_CONFIG_NAME = "EVAL_AD2428W_CONFIG_NAME";
        public const string EVAL_AD2433_CONFIG_NAME = "EVAL_AD2433_CONFIG_NAME";
        public const string EVAL_AD2433_NAME = "EVAL_AD2433_NAME";
        public const string EVAL_AD2435_CONFIG_NAME = "EVAL_AD2435_CONFIG_NAME";
        public const string EVAL_AD2435_NAME = "EVAL_AD2435_NAME";
        /// <summary>
        /// Both prefixes end in an underscore, so appending a suffix such as "3" gives a single
        /// key, "NodeDispCBMapUpdate_3" or "NodeDispHelperMsgUpdate_3".
        /// </summary>
        public const string IntraPluginPrefix_CrossBar = "NodeDispCBMapUpdate_";
        public const string IntraPluginPrefix_HelperMsg = "NodeDispHelperMsgUpdate_";
        public const string MASTER_NODE = "MASTER_NODE";
        /// <summary>
        /// NODE_STATUS and PluginProperty_DipScanData both hold "nodeStatus". That is the same text
        /// as AD2428GeneralDef.nodeStatus, PropertyNames.NodeDiscoveryStatus and
        /// A2BPluginProperties.NodeDiscoveryStatus, so all five address one property.
        /// </summary>
        public const string NODE_STATUS = "nodeStatus";
        /// <summary>
        /// "AssignTabInfo" equals AD2428GeneralDef.assignTabInfo, and "CrossbarMap" below equals
        /// AD2428GeneralDef.crossBarMap. Casing differs only in the constant names, not in the
        /// text.
        /// </summary>
        public const string PluginProperty_AssignInfo = "AssignTabInfo";
        public const string PluginProperty_CrossbarMap = "CrossbarMap";
        public const string PluginProperty_DipScanData = "nodeStatus";
        /// <summary>
        /// Unlike the entries around it, the text is the constant's own name, not
        /// AD2428GeneralDef.dnSlotSize's "dnSlotSize", so the two name different keys.
        /// PluginProperty_UpSlotSize and upSlotSize differ the same way.
        /// </summary>
        public const string PluginProperty_DnSlotSize = "PluginProperty_DnSlotSize";
        /// <summary>
        /// The text is the short "I2C" rather than the name, so matching goes by that value.
        /// </summary>
        public const string PluginProperty_IsI2C = "I2C";
        public const string PluginProperty_LinkStatus = "LinkStatus";
        /// <summary>
        /// The stream list key is "StreamAggregator", while PluginProperty_NodeStreamUpdate after
        /// it keeps its own name as text.
        /// </summary>
        public const string PluginProperty_NodeStreamList = "StreamAggregator";
        public const string PluginProperty_NodeStreamUpdate = "PluginProperty_NodeStreamUpdate";
        /// <summary>
        /// "regAddrValPairList" and PluginProperty_SelectedNode's "NodeProperty" match
        /// AD2428GeneralDef.regAddrValPairList and nodeProp, so either table's constant reaches the
        /// same key.
        /// </summary>
        public const string PluginProperty_RegNum = "regAddrValPairList";
        public const string PluginProperty_SelectedNode = "NodeProperty";
        /// <summary>
        /// The target key's text is "ProductVariant", which shares nothing with the constant's
        /// name.
        /// </summary>
        public const string PluginProperty_Target = "ProductVariant";
        public const string PluginProperty_UpSlotSize = "PluginProperty_UpSlotSize";
        /// <summary>
        /// The single entry in Strings is reached as
        /// Resources.Strings.A2BMaster_Control_OnSlaveRemove and carries its own name as text.
        /// </summary>
        public static class Strings
        {
            public const string A2BMaster_Control_OnSlaveRemove = "A2BMaster_Control_OnSlaveRemove";
        }
        public const string Transceiver_Control_Name = "Transceiver_Control_Name";
        public const string A2B_TARGETPROCESSOR_TAB_NAME = "A2B_TARGETPROCESSOR_TAB_NAME";
        public const string AddDataTunnelUi_TunnelName = "AddDataTunnelUi_TunnelName";
        public const string AddStreamUi_DefaultAudioName = "AddStreamUi_DefaultAudioName";
        public const string AddStream_CAPs = "AddStream_CAPs";
        public const string AlertStreamID = "AlertStreamID";
        public const string AlertTunnelID = "AlertTunnelID";
        public const string AudioStreamAssignment_Sink = "AudioStreamAssignment_Sink";
        public const string AudioStreamAssignment_StreamID = "AudioStreamAssignment_StreamID";
        public const string ChannelNodeABSRHVal = "ChannelNodeABSRHVal";
        public const string DIALOG_CAPTION = "DIALOG_CAPTION";
        public const string DataTunnelConf_DownSlots = "DataTunnelConf_DownSlots";
        public const string DataTunnelConf_UpSlots = "DataTunnelConf_UpSlots";
        public const string DataTunnelConfig_TunnelNumber = "DataTunnelConfig_TunnelNumber";
        public const string DataTunnelConfigure_TunnelName = "DataTunnelConfigure_TunnelName";
        public const string EditStream_CAPs = "EditStream_CAPs";
        public const string REDIRECT_TO_NEW_TARGETPROCESSOR = "REDIRECT_TO_NEW_TARGETPROCESSOR";
    }
}
