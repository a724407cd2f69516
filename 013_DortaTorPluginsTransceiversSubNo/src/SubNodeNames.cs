namespace DortaTor.Plugins.Transceivers.SubNode
{
    /// <summary>
    /// Names of the AD232x sub-node transceiver's properties and pins. The node address is the
    /// property the transceiver base applies as PropertyNames.NodeAddr.
    /// </summary>
    internal static class SubNodeNames
    {
        internal const string NAME_NODE_ADDRESS_STRING_HELPER = "NodeAddr";
        internal const string NAME_NODE_IS_BC_WRITABLE = "IsBcWritable";
        internal const string NAME_TRANSCIEVER_IP_NODE_CONTROL_PIN = "Control";
        internal const string NAME_TRANSCIEVER_IP_NODE_AUDIO_PIN = "AudioIn";
        internal const string NAME_TRANSCIEVER_IP_NODE_AUDIO_MIC_PIN_0 = "Mic0";
        internal const string NAME_TRANSCIEVER_OP_0_NODE_AUDIO_PIN = "A2B";
    }
}
