namespace DortaTor.A2bSdk.Utility
{
    /// <summary>
    /// Data tunnel positions as ADI_A2B_NODE.GetTunnelPosition reports them: DTCFG bit 1 marks the
    /// first member of a tunnel ("C"), bit 2 the last ("B").
    /// </summary>
    public static class ConstantData
    {
        public const string uptunneltype = "C";
        public const string dwntunneltype = "B";
    }
}
