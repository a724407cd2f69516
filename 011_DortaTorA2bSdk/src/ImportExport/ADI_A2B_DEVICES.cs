namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// Device type codes of an AD242x sub-node peripheral in the NCD peripheral settings.
    /// </summary>
    public enum ADI_A2B_DEVICES
    {
        ADI_A2B_DEV_DAC_PRIMARY = 0,
        ADI_A2B_DEV_DAC_SECONDARY = 1,
        ADI_A2B_DEV_If_ARX = 2,
        ADI_A2B_DEV_PDM = 3,
        ADI_A2B_DEV_TWI = 4
    }
}
