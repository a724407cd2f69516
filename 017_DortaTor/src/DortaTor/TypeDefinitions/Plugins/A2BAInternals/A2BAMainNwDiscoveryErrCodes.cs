namespace DortaTor.TypeDefinitions.Plugins.A2BAInternals
{
    /// <summary>
    /// Values of A2BAMainNwDiscoveryStatus.ErrCode, the analyzer's reason for the end of a
    /// discovery, as NodeUICommunicator tells them apart.
    /// </summary>
    public enum A2BAMainNwDiscoveryErrCodes
    {
        A2BA_DISCOVERY_SUCCESS,
        A2BA_DISCOVERY_NO_NODE_DOWNSTREAM,
        A2BA_DISCOVERY_NODE_NOT_RESPONDING,
        A2BA_DISCOVERY_NODE_NOT_RESPONDING_POST_PARITY_ERROR,
        A2BA_DISCOVERY_NODE_NOT_RESPONDING_POST_PROTO_ERROR,
        A2BA_DISCOVERY_NODE_ADDR_PARITY_ERROR,
        A2BA_DISCOVERY_NODE_PROTO_ERROR,
        A2BA_DISCOVERY_X1_X2_SHORTED,
        A2BA_DISCOVERY_NODE_RESPONDING_TWICE,
        A2BA_DISCOVERY_LINKS_MAPPED_WRONGLY
    }
}
