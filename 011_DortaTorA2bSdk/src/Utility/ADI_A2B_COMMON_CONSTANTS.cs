namespace DortaTor.A2bSdk.Utility
{
    /// <summary>
    /// Keys and value texts of the node export table (ExportNodeParam) for the voltage monitor,
    /// PWM and pin-function settings. Register keys are the register names, the same keys the
    /// import side reads back.
    /// </summary>
    public static class ADI_A2B_COMMON_CONSTANTS
    {
        public const string strHex = "0x";

        // Voltage monitor
        public const string strVmtrVen = "VMTR_VEN";
        public const string strVmtrIntEn = "VMTR_INTEN";
        public const string strVmtrMxstat = "VMTR_MXSTAT";
        public const string strVmtrMnstat = "VMTR_MNSTAT";
        public const string strVmtrVmax0 = "VMTR_VMAX0";
        public const string strVmtrVmin0 = "VMTR_VMIN0";
        public const string strVmtrVmax1 = "VMTR_VMAX1";
        public const string strVmtrVmin1 = "VMTR_VMIN1";
        public const string strVmtrVmax2 = "VMTR_VMAX2";
        public const string strVmtrVmin2 = "VMTR_VMIN2";
        public const string strVmtrVmax3 = "VMTR_VMAX3";
        public const string strVmtrVmin3 = "VMTR_VMIN3";
        public const string strVmtrVmax4 = "VMTR_VMAX4";
        public const string strVmtrVmin4 = "VMTR_VMIN4";
        public const string strVmtrVmax5 = "VMTR_VMAX5";
        public const string strVmtrVmin5 = "VMTR_VMIN5";
        public const string strVmtrVmax6 = "VMTR_VMAX6";
        public const string strVmtrVmin6 = "VMTR_VMIN6";

        // PWM
        public const string strPwmCfg = "PWMCFG";
        public const string strPwmFreq = "PWMFREQ";
        public const string strPwmBlink1 = "PWMBLINK1";
        public const string strPwmBlink2 = "PWMBLINK2";
        public const string strPwmOneH = "PWM1VALH";
        public const string strPwmOneL = "PWM1VALL";
        public const string strPwmTwoH = "PWM2VALH";
        public const string strPwmTwoL = "PWM2VALL";
        public const string strPwmThreeH = "PWM3VALH";
        public const string strPwmThreeL = "PWM3VALL";
        public const string strPwmOeValH = "PWMOEVALH";
        public const string strPwmOeValL = "PWMOEVALL";

        // Pin functions: WriteFuncAssignSettingsToXml reads "<pin>_function", "<pin>_iomapping"
        // and the pin configuration under "ENABLE".
        public const string strSioFunctionPostfix = "_function";
        public const string strSioMappingPostfix = "_iomapping";
        public const string strPinCfg = "ENABLE";
        public const string strPinCfg3 = "PINCFG3";
        public const string strPinCfg5 = "PINCFG5";
        public const string strPinCfg6 = "PINCFG6";
        public const string strPinCfg7 = "PINCFG7";
        public const string strPinCfg8 = "PINCFG8";
    }
}
