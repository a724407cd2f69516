namespace DortaTor.A2bSdk.Api
{
    /// <summary>
    /// Stream sample rates are kept in kHz; BASE_FS is the A2B superframe rate.
    /// </summary>
    public enum ADI_A2B_I2S_SAMPLING_FREQ
    {
        BASE_FS = 48
    }
}
