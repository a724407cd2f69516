namespace DortaTor.TypeDefinitions.Plugins.A2BAInternals
{
    /// <summary>
    /// Values of A2BAMainNwDiscoveryStatus.DiscoveryStatus that end a discovery: 0 finished, 3 failed
    /// (1 not started and 2 in progress keep it running).
    /// </summary>
    public static class A2B_DISC_STATUS
    {
        public const int A2B_DISC_STATUS_DONE = 0;
        public const int A2B_DISC_STATUS_FAILED = 3;
    }

    /// <summary>
    /// Values of A2BAMainNwDiscoveryStatus.ErrCode, the reason a discovery stopped.
    /// </summary>
    public enum A2BA_DISC_ERROR
    {
        A2BA_DISC_NO_ERR,
        A2BA_DISC_FAIL_NODE_JITT_NOT_WITHN_RANG,
        A2BA_DISC_FAIL_NODE_JITT_OLD_PEREG_VAL,
        A2BA_DISC_FAIL_NODE_ADDR_0x7D,
        A2BA_DISC_FAIL_NODE_ADDR_0x7E,
        A2BA_DISC_FAIL_BRDCST_NOT_RECD,
        A2BA_DISC_FAIL_BUS_ERR,
        A2BA_DISC_FAIL_NO_NODE_FLT,
        A2BA_DISC_FAIL_NODE_INT,
        A2BA_DISC_BRDCST_ADDR_NOT_FOUND
    }
}
