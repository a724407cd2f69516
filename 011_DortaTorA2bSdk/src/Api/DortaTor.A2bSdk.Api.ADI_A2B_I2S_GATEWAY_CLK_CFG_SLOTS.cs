namespace DortaTor.A2bSdk.Api
{
    /// <summary>
    /// TDM slot size bit of I2SGCFG (bit 4): set for 32-bit slots, clear for 16-bit slots.
    /// </summary>
    public enum ADI_A2B_I2S_GATEWAY_CLK_CFG_SLOTS
    {
        ADI_A2B_I2S_GATEWAY_CLK_CFG_32SLOT_WIDTH = 0x10
    }
}
