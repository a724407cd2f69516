namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// Pin usage codes of GPIO6 of a 241x main node, as stored in ADI_A2B_MAINNODE_NCD: 0 input, 1 output,
    /// 2 disabled, higher codes the pin's other functions.
    /// </summary>
    public enum A2B_GPIO6PINUSE
    {
        INPUT = 0,
        OUTPUT = 1,
        DISABLE = 2,
        PDM_DATA = 3,
        I2S_RX0 = 4,
    }
}
