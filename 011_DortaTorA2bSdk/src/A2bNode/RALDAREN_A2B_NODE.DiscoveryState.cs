namespace DortaTor.A2bSdk.A2bNode
{
    /// <summary>
    /// Discovery bookkeeping A2bChain clears on every node when the SDK state changes
    /// (resetAllA2BNodesModel).
    /// </summary>
    public partial class ADI_A2B_NODE
    {
        /// <summary>
        /// Text of the node's latest discovery result.
        /// </summary>
        public string LatestCorrelativeDiscvryResult = "";

        /// <summary>
        /// 1 while the node takes part in the running network.
        /// </summary>
        public ushort bNetworkActive;

        /// <summary>
        /// 1 once the node was reset and configured by the discovery.
        /// </summary>
        public ushort bResetAndConfigDone;
    }
}
