namespace DortaTor.A2bSdk.RegModel
{
    /// <summary>
    /// Prefixes of numbered register rows; the crossbar appends the row index ("A2B_TXXBAR" + 3).
    /// A2B_CROSSBAR_TX_OFFSET is the first TX crossbar register, the base the index is added to.
    /// </summary>
    public static class ADI_A2B_REG_GROUP_NAME
    {
        public const string A2B_CROSSBAR_MASK = "A2B_TXXBAR";
        public const string A2B_CROSSBAR_RX_MASK = "A2B_RXMASK";
        public const string A2B_CROSSBAR_TX_OFFSET = "A2B_TXXBAR0";
        public const string A2B_CROSSBAR_DOWN_POS = "AD242X0_DNMASK";
        public const string A2B_CROSSBAR_UP_POS = "AD242X0_UPMASK";
    }
}
