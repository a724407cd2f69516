namespace DortaTor.A2bSdk.RegModel
{
    /// <summary>
    /// Pin names accepted by ADI_A2B_NODE.SetInterleaveVal.
    /// </summary>
    public static class A2BRegConsts
    {
        public const string REG_FLAT_A2B_I2SCFG_TXPIN = "TxInterleave";
        public const string REG_FLAT_A2B_I2SCFG_RXPIN = "RxInterleave";
    }
}
