namespace DortaTor.A2bSdk.Utility
{
    /// <summary>
    /// Which part of an SPICmd is meant: the A2B command, the custom command, or both combined
    /// (custom part in the low bytes).
    /// </summary>
    public enum ADI_A2B_SPICMD_TYPE
    {
        CMD_TYPE_A2B_ONLY,
        CMD_TYPE_CUSTOM_ONLY,
        CMD_TYPE_COMBINED
    }
}
