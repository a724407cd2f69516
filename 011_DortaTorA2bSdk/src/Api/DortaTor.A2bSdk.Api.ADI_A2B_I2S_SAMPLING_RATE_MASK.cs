namespace DortaTor.A2bSdk.Api
{
    /// <summary>
    /// Bits of the I2SRATE field (bits 2:0): bit 2 set runs the node's I2S above the superframe
    /// rate (2x/4x), bit 0 alone halves it.
    /// </summary>
    public enum ADI_A2B_I2S_SAMPLING_RATE_MASK
    {
        ADI_A2B_I2SRATE_DNS2X = 0x01,
        ADI_A2B_I2SRATE_FS96kOT = 0x04
    }
}
