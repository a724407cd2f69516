namespace DortaTor.Plugins.Platforms.A2B
{
    /// <summary>
    /// Pin, channel and sender-pattern names the A2B platform base uses when it takes over the
    /// pins its child nodes report and when it links its children.
    /// </summary>
    internal static class StringConstants
    {
        // Replaced by the sender's Uid in the pin name templates below.
        internal const string PIN_PLACE_HOLDER = "{SenderUid}";
        internal const string PIN_SUFFIX_FOR_SUB_NODE = "SPI_" + PIN_PLACE_HOLDER;
        internal const string PIN_SUFFIX_FOR_SUB_NODE_TWO = "Control_" + PIN_PLACE_HOLDER;
        internal const string PIN_NAME_FOR_SPI_CS_OF_SUB_NODE = SPI_NODE_PIN_NAME_FOR_SPI_CS + "_" + PIN_PLACE_HOLDER;
        internal const string PIN_NAME_FOR_SPI_SEL_OF_SUB_NODE = SPI_NODE_PIN_NAME_FOR_SPI_SEL + "_" + PIN_PLACE_HOLDER;
        internal const string PIN_SUFFIX_FOR_SUB_NODE_PLATFORM = "_SubNodePlatform";

        internal const string SPI_NODE_PIN_NAME_FOR_SPI_SEL = "SPI_SEL";
        internal const string SPI_NODE_PIN_NAME_FOR_SPI_CS = "SPI_CS";
        internal const string REPLACED_DSP_PIN_NAME_FOR_INTEGRATEDDSP = "IntegratedDSP";
        internal const string USE_INTEGRATED_DSP_OF_SUBNODE = "UseIntegratedDspOfSubNode";

        // Sender Uids (matched anywhere in the Uid, any case) whose pin messages the platform takes.
        internal const string REGEX_FOR_MAIN_NODE = "(?i)main";
        internal const string REGEX_FOR_SUB_NODE = "(?i)sub";
        internal const string REGEX_FOR_SUB_NODE_TWO = "(?i)node";
        internal const string REGEX_FOR_LEFT_DAISY_NODE = "(?i)left_?daisy";
        internal const string REGEX_FOR_RIGHT_DAISY_NODE = "(?i)right_?daisy";

        // Channel children and the pins they join.
        internal const string OPEN_SCUB_CHNL_CHILD = "OpenScubChannel";
        internal const string I2C_CHNL_CHILD = "I2CChannel";
        internal const string GENERIC_DEVICE_NODE_NAME = "A2bGenericDevice";
        internal const string PIN_NAME_FOR_SCUB_CHNL_TX = "TX";
        internal const string PIN_NAME_FOR_SCUB_CHNL_RX2 = "RX2";
        internal const string PIN_NAME_FOR_I2C = "I2C";
        internal const string PIN_NAME_FOR_ADDRESS = "Address";
        internal const string PIN_NAME_FOR_CONTROL_INTERFACE = "ControlInterface";
        internal const string PIN_NAME_FOR_INTERFACE = "Interface";
        internal const string SELF_PIN_NAME_FOR_OSC_I_PROGRAM_DDREG = "OSC_I_PROGRAM_DDREG";
        internal const string SELF_PIN_NAME_FOR_OSC_I_ALG_DDREG = "OSC_I_ALG_DDREG";

        internal const string UNDERSCORE = "_";
    }

    /// <summary>
    /// Names of the platform's own properties and of the inter-plug-in messages it exchanges with
    /// its child nodes.
    /// </summary>
    internal static class PluginPropertyKey
    {
        internal const string SendingNodeInterPlugInData = "SendingNodeInterPlugInData";
        internal const string ReceivedSubNodePlatformInterPlugInData = "ReceivedSubNodePlatformInterPlugInData";
        // The discovery status of the board's node, under the name the board widgets (005)
        // compare.
        internal const string Status = "nodeStatus";
        internal const string Mode = "Mode";

        // Messages from the child nodes, the key under which they carry their pins, and the
        // discovery status message a node sends (017 NotifyDiscoveryStatus) with its key.
        internal const string ChildNodeAddedPinInfo = "ChildNodeAddedPinInfo";
        internal const string ChildNodeRemovedPinInfo = "ChildNodeRemovedPinInfo";
        internal const string InterPlugInData = "InterPlugInData";
        internal const string NodeDiscoveryStatusInfo = "NodeDiscoveryInfo";
        internal const string NodeDiscoveryStatus = "Event";
        internal const string ActivateControlPins = "ActivateControlPins";
        internal const string PinCreation = "PinCreation";
        internal const string ChildModeSelected = "ChildModeSelected";

        // Messages the platform sends.
        internal const string ActiveControlPinsState = "ActiveControlPinsState";
        internal const string ActiveControlPins = "ActiveControlPins";
        internal const string CreatePins = "CreatePins";
        internal const string EnableSubNodeUseDspProperty = "EnableSubNodeUseDspProperty";
    }
}
