/*
 * Builds a fixed table of export parameters as string keys mapped to string values. The one method
 * swaps the caller's dictionary reference for a new dictionary and fills it. Most entries are
 * written out as literals. Nested loops generate indexed families of PAGE2 and PAGE3 keys. Values
 * stay as raw text in several shapes (hex bytes, enable words, colon-separated field lists and
 * "Read/Write" pairs), and nothing here parses or checks them. Every entry goes through Add, so a
 * repeated key makes the call throw partway through.
 */
using System.Collections.Generic;

namespace DortaTor.A2bSdk.ImportExport
{
    public static partial class MainNode_242x_Imex
    {
        /// <summary>
        /// Takes the dictionary by ref, so the caller's variable ends up pointing at the instance
        /// created below. Whatever the caller passed in, including null, is never read or changed.
        /// The result is delivered only through the ref argument.
        /// </summary>
        public static void CreateDictionary(ref Dictionary<string, string> ExportNodeParam)
        {
            // Assigning through ref takes effect in the caller right away. If a later Add throws,
            // the caller is left holding this partly filled dictionary rather than its old one.
            ExportNodeParam = new Dictionary<string, string>();

            // Add throws ArgumentException when the key already exists. Any new entry needs a key
            // used nowhere else in this method, including the keys the loops build. This value has
            // three fields and a trailing colon, unlike the five-field port groups further down.
            ExportNodeParam.Add("PAGE1_IOCFG_P0", "PIO0:EN:OUT:");
            ExportNodeParam.Add("SNOOP_SNOOP_ENABLE", "DISABLE");
            ExportNodeParam.Add("BCAST_BREG_BCAST_DLY", "1");
            ExportNodeParam.Add("BCAST_BOSSREG_BCAST_LAT", "3");
            ExportNodeParam.Add("SLAVE_I2C_RST_I2C_RST", "0x00");
            ExportNodeParam.Add("MST_ERR_IB_MAXHOP_XCVR1_DOWN_STAT", "0x00");
            ExportNodeParam.Add("MST_ERR_IB_MAXHOP_XCVR1_UP_STAT", "0x00");
            ExportNodeParam.Add("TXRX_SWFEAT_SWFEAT_DEVICE_VENDORID_20", "VND");
            ExportNodeParam.Add("TXRX_SWFEAT_SWFEAT_DEVICE_MODELID_20", "0x0322F");
            ExportNodeParam.Add("TXRX_SWFEAT_SWFEAT_DEVICE_RANGE_TYPE", "Long Range");
            ExportNodeParam.Add("TXRX_SWFEAT_SWFEAT_DEVICE_POLICY_SWFEAT_HOPCNT_COMBINE", "Disable");
            ExportNodeParam.Add("PAGE6_C8", "0xA1");
            ExportNodeParam.Add("OSC_PERF_PLL_EN_DEG", "DISABLE");
            ExportNodeParam.Add("OSC_PERF_XTAL_EN_DEG", "DISABLE");
            ExportNodeParam.Add("PAGE0_C2", "0xFF");
            // Read/Write values are single strings with two spaces before "Write". The
            // concatenated values further down produce the same layout.
            ExportNodeParam.Add("PAGE10_PIO", "Read: 40039  Write:20039");
            ExportNodeParam.Add("PAGE10_DETECT", "0x00");
            // Stored as text with eight decimals. No number conversion happens here, so culture
            // settings do not affect the value.
            ExportNodeParam.Add("OSC_PERF_OSC_FEQ", "13.21830300");
            ExportNodeParam.Add("OSC_PERF_PLL_HOP", "DISABLE");
            ExportNodeParam.Add("OSC_PERF_PLL_COMP_SEL", "RESERVED");
            ExportNodeParam.Add("OSC_PERF_PLL_WEAK_PD", "RESERVED");
            ExportNodeParam.Add("OSC_PERF_OSC_FBDIV", "0x00");
            // Adds eight keys, from PAGE3_C0_TXCU_CFG to PAGE3_C7_TXCU_CFG, each with "0x01". For
            // example, i = 5 gives "PAGE3_C5_TXCU_CFG".
            for (int i = 0; i < 8; i++)
            {
                ExportNodeParam.Add("PAGE3_C" + i.ToString() + "_TXCU_CFG", "0x01");
            }
            ExportNodeParam.Add("OSC_PERF_OSC_MULT", "73786976293862424");
            ExportNodeParam.Add("OSC_PERF_OSC_FREF", "500.00000000");
            ExportNodeParam.Add("OSC_PERF_PRE_CAL", "RESERVED");
            ExportNodeParam.Add("OSC_PERF_XTAL_LOWPWR", "RESERVED");
            ExportNodeParam.Add("OSC_PERF_OSC_REFDIV", "0");
            ExportNodeParam.Add("TXRX_SWFEAT_SWFEAT_DEVICE_OSC_TEMP_SWFEAT_CLOCK_STABLE", "DISABLE");
            ExportNodeParam.Add("PAGE1_BECTL", "RAISE_ON_INTERRUPT:LOWER_ON_LOCKED:");
            ExportNodeParam.Add("PAGE1_BCCTRL", "RAISE_ON_INTERRUPT:LOWER_ON_LOCKED:");
            ExportNodeParam.Add("TXRX_SWFEAT_SWFEAT_DEVICE_POLICY_SWFEAT_RETIME", "DISABLE");
            ExportNodeParam.Add("TXRX_SWFEAT_SWFEAT_DEVICE_POLICY_SWFEAT_FRCLATENCY", "DISABLE");
            // This key differs from PAGE3_C0_TXCU_CFG and from the PAGE3_C0_CU0_SIGNAL_ keys. The
            // default comparer matches whole keys exactly and is case-sensitive, so mixed-case
            // keys such as PAGE10_GPData must be looked up with the same casing.
            ExportNodeParam.Add("PAGE3_C0", "0x00");
            ExportNodeParam.Add("PAGE3_C8_TXCU_MIN_NUM", "0x00");
            ExportNodeParam.Add("TXRX_SWFEAT_SWFEAT_TXMODE_ASWFEAT_DATCTL", "DISABLE");
            ExportNodeParam.Add("TXRX_SWFEAT_SWFEAT_TXMODE_ASWFEAT_RETIME", "DISABLE");
            ExportNodeParam.Add("PAGE10_GPData", "0x40");
            // The two literals join into "Read: 1  Write: 0", the same shape as the PAGE10_PIO
            // value.
            ExportNodeParam.Add("PAGE10_TXCU_DATA", "Read: 1" + "  Write: 0");
            ExportNodeParam.Add("PAGE3_48_C8_XCVR_MST_REQ_SLVADDR", "0x00");
            ExportNodeParam.Add("PAGE3_CC_TXCU_MAX_NUM", "0x00");
            ExportNodeParam.Add("PAGE10_CU_DATA", "Read: 0" + "  Write: 0");
            ExportNodeParam.Add("PAGE10_PMBUS_VID", "Read: 2682" + "  Write: 2682");
            ExportNodeParam.Add("TXRX_SWFEAT_SWFEAT_RXMODE_ASWFEAT_DATCTL", "DISABLE");
            ExportNodeParam.Add("PAGE48_C8_XCVR_MST_REQ_SLOTS", "0x00");
            ExportNodeParam.Add("PAGE10_PMBUS_VREF", "Read: 2" + "  Write: 2682");
            ExportNodeParam.Add("PAGE10_PMBUS_VPFM", "Read: 2" + "  Write: 2682");
            ExportNodeParam.Add("TXRX_SWFEAT_SWFEAT_RXMODE_ASWFEAT_GPIO", "DISABLE");
            ExportNodeParam.Add("PAGE10_GPPWM_CFG", "Read: 9722" + "  Write: 9722");
            ExportNodeParam.Add("TXRX_SWFEAT_SWFEAT_RXMODE_ASWFEAT_RETIME", "DISABLE");
            ExportNodeParam.Add("BCAST_BREG_BCAST_EN", "DISABLE");
            ExportNodeParam.Add("BCAST_BOSSREG_BCAST_ON_CTL", "DISABLE");
            ExportNodeParam.Add("BCAST_BOSSREG_BCST_BCST_BY_BOSS", "DISABLE");
            ExportNodeParam.Add("PAGE10_VDDOV_AUTO", "0x64");
            // These wake entries hold ": ", a colon followed by a space. The later wake entries
            // hold ":" with no space, and the two texts are not equal when compared.
            ExportNodeParam.Add("PAGE1_WAKE_WAKE_BCST", ": ");
            ExportNodeParam.Add("PAGE1_WAKE_WAKE_PORT_POLARITY", ": ");
            ExportNodeParam.Add("PAGE1_WAKE_XCVR_WAKE_DETECT", ": ");
            ExportNodeParam.Add("PAGE1_WAKE_XCVR_WAKE_ERR", ": ");
            ExportNodeParam.Add("PAGE1_WAKE_WAKE_ERROR_PORT", ": ");
            ExportNodeParam.Add("XCVR_INT_SW_XCVR_INT_SRC_MCFG_CRC_ERR_OP_ERR", "NOT PENDING");
            ExportNodeParam.Add("TXRX_INT_NOAGREE_XCVR_INT_SRC_NOAGREE", "NOT_PENDING");
            // Each CUn error-enum entry pairs by name with a PAGE1_BCCTRL_CUn_EN entry added near
            // the end. The same holds for the PLLERR pair.
            ExportNodeParam.Add("PAGE1_BECTL_CU0_ERR_ENUM", "RAISE_ON_INTERRUPT:LOWER_ON_LOCKED:");
            ExportNodeParam.Add("XCVR_INT_SW_XCVR_SW_FLAG_MCFG_CRC_ERR_OP_ERR", "NOT PENDING");
            ExportNodeParam.Add("XCVR_INT_SW_XCVR_INT_SRC_NOAGREE", "NOT PENDING");
            ExportNodeParam.Add("TXRX_INT_NOAGREE_XCVR_SW_FLAG_NOAGREE", "NOT_PENDING");
            ExportNodeParam.Add("PAGE1_BECTL_CU1_ERR_ENUM", "RAISE_ON_INTERRUPT:LOWER_ON_LOCKED:");
            ExportNodeParam.Add("XCVR_INT_SW_XCVR_SW_FLAG_NOAGREE", "NOT PENDING");
            ExportNodeParam.Add("XCVR_INT_SW_XCVR_INT_SRC_BCAST_BCST", "NOT PENDING");
            ExportNodeParam.Add("TXRX_INT_BCAST_XCVR_INT_SRC_BCST", "NOT_PENDING");
            ExportNodeParam.Add("PAGE1_BECTL_CU2_ERR_ENUM", "RAISE_ON_INTERRUPT:LOWER_ON_LOCKED:");
            ExportNodeParam.Add("XCVR_INT_SW_XCVR_SW_FLAG_BCAST_BCST", "NOT PENDING");
            ExportNodeParam.Add("XCVR_INT_SW_XCVR_INT_SRC_PORTOVCUR", "NOT PENDING");
            ExportNodeParam.Add("TXRX_INT_PORTOVCUR_XCVR_INT_SRC_PORTOVCUR", "NOT_PENDING");
            ExportNodeParam.Add("PAGE1_BECTL_CU3_ERR_ENUM", "RAISE_ON_INTERRUPT:LOWER_ON_LOCKED:");
            ExportNodeParam.Add("XCVR_INT_SW_XCVR_SW_FLAG_PORTOVCUR", "NOT PENDING");
            ExportNodeParam.Add("XCVR_INT_SW_XCVR_INT_SRC_IACTHI", "NOT PENDING");
            ExportNodeParam.Add("TXRX_INT_IACTHI_XCVR_INT_SRC_IACTHI", "NOT_PENDING");
            ExportNodeParam.Add("PAGE1_BECTL_CU4_ERR_ENUM", "RAISE_ON_INTERRUPT:LOWER_ON_LOCKED:");
            ExportNodeParam.Add("XCVR_INT_SW_XCVR_SW_FLAG_IACTHI", "NOT PENDING");
            ExportNodeParam.Add("XCVR_INT_SW_XCVR_INT_SRC_VPOST", "NOT PENDING");
            ExportNodeParam.Add("TXRX_INT_VPOST_XCVR_INT_SRC_VPOST", "NOT_PENDING");
            ExportNodeParam.Add("PAGE1_BECTL_CU5_ERR_ENUM", "RAISE_ON_INTERRUPT:LOWER_ON_LOCKED:");
            ExportNodeParam.Add("XCVR_INT_SW_XCVR_SW_FLAG_VPOST", "NOT PENDING");
            ExportNodeParam.Add("XCVR_INT_SW_XCVR_INT_SRC_INTEGRITY_FAIL", "NOT PENDING");
            ExportNodeParam.Add("TXRX_INT_INTEGRITY_FAIL_XCVR_INT_SRC_INTEGRITY_FAIL", "NOT_PENDING");
            ExportNodeParam.Add("PAGE1_BECTL_CU6_ERR_ENUM", "RAISE_ON_INTERRUPT:LOWER_ON_LOCKED:");
            ExportNodeParam.Add("XCVR_INT_SW_XCVR_SW_FLAG_INTEGRITY_FAIL", "NOT PENDING");
            ExportNodeParam.Add("XCVR_INT_SW_XCVR_INT_SRC_PLLERR", "NOT PENDING");
            ExportNodeParam.Add("TXRX_INT_PLLERR_XCVR_INT_SRC_PLLERR", "NOT_PENDING");
            ExportNodeParam.Add("PAGE1_BECTL_PLLERR_ENUM", "RAISE_ON_INTERRUPT:LOWER_ON_LOCKED:");
            ExportNodeParam.Add("XCVR_INT_SW_XCVR_SW_FLAG_PLLERR", "NOT PENDING");
            // The concatenation yields seven groups of five colon-separated fields, one group for
            // each port named in the key (P1 to P7). The groups are four PIO0 groups, then
            // PIO1_P0, PIO1_P2 and UNUSED. The lone ":" literal is the separator between the
            // fourth and fifth groups.
            ExportNodeParam.Add("PAGE1_IOCFG_P1_P2_P3_P4_P5_P6_P7", "PIO0:EN:OUT:High:Low" + ":PIO0:EN:OUT:High:Low" + ":PIO0:EN:OUT:High:Low" + ":PIO0:EN:OUT:High:Low" + ":" + "PIO1_P0:EN:OUT:High:Low" + ":PIO1_P2:EN:OUT:High:Low" + ":UNUSED:EN:OUT:High:Low");
            ExportNodeParam.Add("BCAST_BCFG_BCST", "NOT PENDING");
            // This key contains a dot, unlike the other keys, and is separate from the plain
            // PAGE1_BECTL entry.
            ExportNodeParam.Add("PAGE1_BECTL.BE_INT", "RAISE_ON_INTERRUPT:LOWER_ON_LOCKED:");
            ExportNodeParam.Add("PAGE1_BCCTRL_BCCNT", "NOT PENDING");
            // The CU0 signal entries for C0, C2 and C4 are listed by hand. The nested loop below
            // creates only the plain PAGE3_C1_CU0 through PAGE3_C7_CU7 keys, which do not clash
            // with these longer names.
            ExportNodeParam.Add("PAGE3_C0_CU0_SIGNAL_PIO0", "Unused");
            ExportNodeParam.Add("PAGE3_C0_CU0_SIGNAL_INDEX1", "Unused");
            ExportNodeParam.Add("PAGE3_C0_CU0_SIGNAL_PIO2", "Unused");
            ExportNodeParam.Add("PAGE3_C0_CU0_SIGNAL_PIO3", "Unused");
            ExportNodeParam.Add("PAGE3_C0_CU0_SIGNAL_INDEX5", "Unused");
            ExportNodeParam.Add("PAGE3_C0_CU0_SIGNAL_INDEX6", "Unused");
            ExportNodeParam.Add("PAGE3_C0_CU0_SIGNAL_WAKEUP_REQ", "Unused");
            ExportNodeParam.Add("PAGE3_C2_CU0_SIGNAL_INDEX0", "Unused");
            ExportNodeParam.Add("PAGE3_C2_CU0_SIGNAL_INDEX1", "Unused");
            ExportNodeParam.Add("PAGE3_C2_CU0_SIGNAL_PIO2", "Unused");
            ExportNodeParam.Add("PAGE3_C2_CU0_SIGNAL_PIO3", "Unused");
            ExportNodeParam.Add("PAGE3_C2_CU0_SIGNAL_INDEX5", "Unused");
            ExportNodeParam.Add("PAGE3_C2_CU0_SIGNAL_INDEX6", "Unused");
            ExportNodeParam.Add("PAGE3_C2_CU0_SIGNAL_INDEX7", "Unused");
            ExportNodeParam.Add("PAGE3_C4_CU0_SIGNAL_INDEX0", "Unused");
            ExportNodeParam.Add("PAGE3_C4_CU0_SIGNAL_INDEX1", "Unused");
            ExportNodeParam.Add("PAGE3_C4_CU0_SIGNAL_PIO2", "Unused");
            ExportNodeParam.Add("PAGE3_C4_CU0_SIGNAL_PIO3", "Unused");
            ExportNodeParam.Add("PAGE3_C4_CU0_SIGNAL_INDEX5", "Unused");
            // Starting at 1 leaves out PAGE2_C0 and any PAGE3_C0_CUn keys. Each pass adds two
            // PAGE2 keys and eight PAGE3 keys, so seven passes add 70 entries. For example, i = 3
            // adds PAGE2_C3, PAGE2_C3_XCVR_SB_CTL and PAGE3_C3_CU0 through PAGE3_C3_CU7.
            for (int i = 1; i < 8; i++)
            {
                ExportNodeParam.Add("PAGE2_C" + i.ToString(), "NOT PENDING");
                ExportNodeParam.Add("PAGE2_C" + i.ToString() + "_XCVR_SB_CTL", "NOT PENDING");
                for (int j = 0; j < 8; j++)
                {
                    ExportNodeParam.Add("PAGE3_C" + i.ToString() + "_CU" + j.ToString(), "Unused");
                }

            }
            // This entry uses the bare ":" form, not the ": " form used by the earlier wake
            // entries.
            ExportNodeParam.Add("PAGE1_WAKE_WAKE_SRC_ADDR", ":");
            ExportNodeParam.Add("PAGE1_WAKE_WAKE_RUN_PHY_TEST_MODE", ":");
            ExportNodeParam.Add("PAGE3_ADV_CU_SEL", "DISABLE");
            ExportNodeParam.Add("PAGE1_WAKE_WAKE_PULSE_CTL", ":");
            ExportNodeParam.Add("PAGE6_D0_D1", ":");
            // These two C4 signal entries are added after the loop. Their values are not "Unused",
            // unlike the other C4 signal entries above.
            ExportNodeParam.Add("PAGE3_C4_CU0_SIGNAL_INDEX6", "DISABLE");
            ExportNodeParam.Add("PAGE3_C4_CU0_SIGNAL_INDEX7", "0x0322F");
            // This block holds the eight enable entries that pair by name with the BECTL
            // error-enum keys (CU0 to CU6 and PLLERR). All are set to "0x00".
            ExportNodeParam.Add("PAGE1_BCCTRL_CU0_EN", "0x00");
            ExportNodeParam.Add("PAGE1_BCCTRL_CU1_EN", "0x00");
            ExportNodeParam.Add("PAGE1_BCCTRL_CU2_EN", "0x00");
            ExportNodeParam.Add("PAGE1_BCCTRL_CU3_EN", "0x00");
            ExportNodeParam.Add("PAGE1_BCCTRL_CU4_EN", "0x00");
            ExportNodeParam.Add("PAGE1_BCCTRL_CU5_EN", "0x00");
            ExportNodeParam.Add("PAGE1_BCCTRL_CU6_EN", "0x00");
            ExportNodeParam.Add("PAGE1_BCCTRL_PLLERR_EN", "0x00");
            // These are the last entries. The method returns nothing, so the filled dictionary
            // reaches the caller only through the ref parameter.
            ExportNodeParam.Add("PAGE3_C6_CU0_SIGNAL_INDEX0", "0x00");
            ExportNodeParam.Add("PAGE3_C6_CU0_SIGNAL_INDEX1", "0x00");
            ExportNodeParam.Add("PAGE3_C6_CU0_SIGNAL_PIO2", "0x00");
            ExportNodeParam.Add("PAGE3_C6_CU0_SIGNAL_INDEX3", "0x00");
            ExportNodeParam.Add("PAGE3_C6_CU0_SIGNAL_PIO3", "0x00");
        }

    }
}
