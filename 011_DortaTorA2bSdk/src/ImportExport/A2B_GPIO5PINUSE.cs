namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// Pin usage codes of GPIO5 of a 241x main node, as stored in ADI_A2B_MAINNODE_NCD: 0 input, 1 output,
    /// 2 disabled, higher codes the pin's other functions.
    /// </summary>
    public enum A2B_GPIO5PINUSE
    {
        INPUT = 0,
        OUTPUT = 1,
        DISABLE = 2,
        PDM_CLK = 3,
        I2S_RX1 = 4,
    }
}
