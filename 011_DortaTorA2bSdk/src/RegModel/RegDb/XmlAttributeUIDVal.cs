/*
 * Declares the UID names as enum members with implicit values counting up from 0 in declaration
 * order. Inserting or reordering members changes every later numeric value, while the ToString()
 * names stay the same.
 */
namespace DortaTor.A2bSdk.RegModel
{
    /// <summary>
    /// UIDs of transceiver variants, registers and bit fields; A2bVariantInfo keys its tables by
    /// the member names (ToString()).
    /// </summary>
    public enum XmlAttributeUIDVal
    {
        PASADTRX_AD2427_S,
        PASADTRX_AD2428_S,
        PASADTRX_AD2429_S,
        PASADTRX_AD2430_S,
        PASADTRX_AD2437_S,
        PASADTRX_AD2438_S,
        PASADSPSR_AD2322_S,
        PASADTRX_AD2431_X,
        PASADTRX_AD2432_T,
        PASADTRX_AD2430_X,
        PASADTRX_AD2438_X,
        PASADTRX_AD2433_T,
        PASADTRX_AD2435_X,
        PASADTRX_AD2435_T,
        PASADTRX_AD2426_S,
        PASADTRX_AD2401_S,
        PASADSPSR_AD2320_S,
        /// <summary>
        /// From here on, members name a register and then its bit fields, each field spelled as the
        /// register name plus a suffix.
        /// </summary>
        PASADTRX_PLL_CTL_S,
        PASADTRX_PLL_CTL_S_SRC,
        PASADTRX_PLL_CTL_S_PLLEN,
        PASADTRX_PLL_CTL_S_PLLON,
        PASADTRX_PLL_CTL_S_BYPASS,
        PASADTRX_PLL_CTL_S_SL_75PCT,
        CLKCTL_S,
        CLKCTL_S_MCSRCA,
        CLKCTL_S_MCOBA,
        CLKCTL_S_DIOC,
        AD2322_CLK_Ctrl,
        MCLKA_Buffer_Drive_AD2322,
        MCLKA_ClkDis_AD2322,
        MCLKA_Clk_Src_AD2322,
        MCLKB_ClkDis_AD2322,
    }
}
