namespace DortaTor.A2bSdk.Api
{
    /// <summary>
    /// TDM mode field of I2SGCFG (bits 2:0): the number of channels per frame on the I2S gateway.
    /// </summary>
    public enum ADI_A2B_I2S_GATEWAY_CLK_CFG
    {
        ADI_A2B_I2S_GATEWAY_CLK_CFG_I2SxN1 = 0,
        ADI_A2B_I2S_GATEWAY_CLK_CFG_I2SxN2 = 1,
        ADI_A2B_I2S_GATEWAY_CLK_CFG_I2SxN4 = 2,
        ADI_A2B_I2S_GATEWAY_CLK_CFG_I2SxN8 = 3,
        ADI_A2B_I2S_GATEWAY_CLK_CFG_I2SxN16 = 4,
        ADI_A2B_I2S_GATEWAY_CLK_CFG_I2SxN32 = 5,
        ADI_A2B_I2S_GATEWAY_CLK_CFG_I2SxN64 = 6,
        ADI_A2B_I2S_GATEWAY_CLK_CFG_I2SxN128 = 7
    }
}
