namespace DortaTor.A2bSdk.Api
{
    /// <summary>
    /// Whether a fault was reported while the bus was being brought up or afterwards.
    /// </summary>
    public enum A2B_SYSTEM_FAULT_SETTING
    {
        ADI_A2B_SYSTEM_FAULT_OTHERS = 0,
        ADI_A2B_SYSTEM_FAULT_IN_BOOT_PROCESS = 1
    }
}
