namespace DortaTor.A2bSdk.ImportExport
{
    // Codes of the AD243x sub-node NCD settings as SubNode_243x_Imex.GetSubNodeNCD stores them
    // from the registers, compared by FormatSubNodeNCD.

    /// <summary>Serial data format.</summary>
    public enum AD243X_TDM_MODE
    {
        AD243X_TDM_MODE_I2S = 0,
        AD243X_TDM_MODE_LJ = 1,
        AD243X_TDM_MODE_RJ16 = 2,
        AD243X_TDM_MODE_RJ18 = 3,
        AD243X_TDM_MODE_RJ20 = 4,
        AD243X_TDM_MODE_RJ24 = 5,
        AD243X_TDM_MODE_RJ32 = 6
    }

    /// <summary>TDM channel size: I2SGCFG bit 4 (TDMSS) kept in place, set for 16-bit.</summary>
    public enum AD243X_TDM_CHANNEL
    {
        AD243X_TDM_CHANNEL_SIZE_16 = 0x10
    }

    /// <summary>Sync mode: I2SGCFG bit 5 kept in place, set for a sync of fixed frequency (50 % duty).</summary>
    public enum AD243X_I2S_FS_MODE
    {
        AD243X_I2S_FS_FIXEDREQUENCY = 0x20
    }

    /// <summary>Sync polarity: I2SGCFG bit 7, clear for a rising (active-high) sync.</summary>
    public enum AD243X_I2S_FS_POLARITY
    {
        AD243X_I2S_FS_POLARITY_HIGH = 0
    }

    /// <summary>Bit clock edge: clear for the rising edge.</summary>
    public enum AD243X_I2S_EDGE
    {
        AD243X_I2S_EDGE_RISING = 0
    }

    /// <summary>Clock mode code.</summary>
    public enum AD243X_I2S_I2SRATE
    {
        AD243X_CLKMODE_PLL = 0,
        AD243X_CLKMODE_PLL_SYNC = 1,
        AD243X_CLKMODE_DERIVED = 2,
        AD243X_CLKMODE_DERIVED_SYNC = 3,
        AD243X_CLKMODE_EXT_LJR = 4
    }

    /// <summary>Recovered bit clock divider: I2SRATE bits 5:3 (code 3 unused).</summary>
    public enum AD243X_I2S_RBCLK
    {
        AD243X_RECOVERED_BCLKDIV2 = 0,
        AD243X_RECOVERED_BCLKDIV4 = 1,
        AD243X_RECOVERED_BCLKDIV8 = 2,
        AD243X_RECOVERED_BCLKDIV32 = 4,
        AD243X_RECOVERED_BCLKDIV64 = 5
    }

    /// <summary>I2C frequency: I2CCFG bit 0, clear for 400 kHz (fast mode).</summary>
    public enum AD243X_SYS_I2C_FREQ
    {
        AD243X_SYS_I2C_FREQ_FAST = 0
    }

    /// <summary>Superframe format: I2CCFG bit 2 kept in place.</summary>
    public enum AD243X_SYS_SFR
    {
        AD243X_SFR_TDM32_4X = 0x04
    }

    /// <summary>GPIO interrupt polarity: PINTINV bit, clear for active high.</summary>
    public enum AD243X_GPIO_INT_POLARITY
    {
        AD243X_GPIO_ACTIVE_HIGH = 0,
        AD243X_GPIO_ACTIVE_LOW = 1
    }

    /// <summary>PDM slots: PDMCTL slot bit kept in place, clear for 4 slots.</summary>
    public enum AD243X_PDMSLOTS
    {
        AD243X_PDMSLOT_4 = 0
    }

    /// <summary>PDM clock rate code; any other code is 6.144 MHz.</summary>
    public enum AD243X_PDM_RATE
    {
        AD243X_PDM_RATE_3072KHz = 0,
        AD243X_PDM_RATE_2822KHz = 1
    }

    /// <summary>Peripheral device type codes, compared with the NCD peripheral's byte directly.</summary>
    public static class AD243X_PeriDeviceType
    {
        public const byte AD243X_Speaker_Driver = 0;
        public const byte AD243X_Speaker_Driver_Tweeter = 1;
        public const byte AD243X_Amplifier = 2;
        public const byte AD243X_Data_Converter = 3;
        public const byte AD243X_Generic_Periferal = 4;
    }
}
