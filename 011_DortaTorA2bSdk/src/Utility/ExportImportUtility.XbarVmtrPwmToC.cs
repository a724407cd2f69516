/*
 * Turns A2B node settings into C initializer text, and fills node register fields from an exported
 * string dictionary. Each Write method appends lines to the caller's string through a ref
 * parameter, so the order of calls is the order of the generated C. The crossbar writers append
 * entries and a closing "};" but no opening brace, so the caller must write the table header
 * first. PopulateDemeterRegFromDic reads fixed keys, parses hex strings into registers, and hands
 * the other register groups to helpers chosen by node kind.
 */
using DortaTor.A2bSdk.RegModel;
using System.Collections.Generic;
using DortaTor.A2bSdk.ImportExport;
using System;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;

namespace DortaTor.A2bSdk.Utility
{
    public static partial class ExportImportUtility
    {
        /// <summary>
        /// Reads exactly the first 32 entries of the list. A shorter list throws
        /// ArgumentOutOfRangeException, and any extra entries are ignored. Each entry pairs the
        /// byte, as two hex digits, with its index: byte 0x05 at index 3 gives "{ 0x05, 3 },".
        /// </summary>
        public static void WriteTxXbarSettingsToC(List<byte> anTxXbarSettings, ref string datContent) {
            datContent += "\t/* Map TDM Transmitter signals */\r\n";
            for (int i = 0; i < 32; i++)
            {
                datContent += "\t{ 0x" + anTxXbarSettings[i].ToString("X2") + ", " + i.ToString() + " },\r\n";
            }

            datContent += "    };\r\n";

        }

        /// <summary>
        /// Same entry format as the transmitter table, but only the first 8 entries are read. A
        /// list with fewer than 8 entries throws.
        /// </summary>
        public static void WriteRxXbarSettingsToC(List<byte> anRxXbarSettings, ref string datContent)
        {
            datContent += "    /* Map TDM receiver signals */\r\n";

            for (int i = 0; i < 8; i++)
            {
                datContent += "\t{ 0x" + anRxXbarSettings[i].ToString("X2") + ", " + i.ToString() + " },\r\n";
            }
            datContent += "    };\r\n";

        }

        /// <summary>
        /// Emits one nested initializer: the control and interrupt enables come first, then the max
        /// and min status limits, then seven voltage channels, oVtg0 to oVtg6. Each channel writes
        /// its min before its max. Swapping lines moves values into different positional fields of
        /// the C struct.
        /// </summary>
        public static void WriteVmtrSettingsToC(A2B_VMTR_SETTINGS oVmtrSettings, ref string datContent)
        {
            datContent += "    /*  Configer VMTR  */\r\n";
            datContent += "    {\r\n";
            datContent += "        /* VMTR_CTL */\r\n";
            datContent += "        {\r\n";
            // The enable flags go through A2bExportManager.function_EnableDisable rather than hex
            // formatting, so their text comes from that helper.
            datContent += "            /* VMTR Enable               */ " + A2bExportManager.function_EnableDisable(oVmtrSettings.bVEN) + ",\r\n";
            datContent += "        },\r\n";
            datContent += "        /* VMTR_INT_CTRL */\r\n";
            datContent += "        {\r\n";
            datContent += "            /* VMTR Interrupt Enable     */ " + A2bExportManager.function_EnableDisable(oVmtrSettings.bIntEN) + ",\r\n";
            datContent += "        },\r\n";
            datContent += "        /* VMTR_STAT_LIMITS */\r\n";
            datContent += "        {\r\n";
            // The values are written as "0x"-prefixed hex digits with a U suffix. For example,
            // 0x1F becomes "0x1FU".
            datContent += "            /* MAX STAT (%)             */ 0x" + oVmtrSettings.nMxStat.ToString("X2") + "U,\r\n";
            datContent += "            /* MIN STAT (%)             */ 0x" + oVmtrSettings.nMinStat.ToString("X2") + "U,\r\n";
            datContent += "            /* VTG0=VSENSE  (V)         */\r\n";
            datContent += "            {\r\n";
            datContent += "                /* MIN VTG              */ 0x" + oVmtrSettings.oVtg0.nVmin.ToString("X2") + "U,\r\n";
            datContent += "                /* MAX VTG              */ 0x" + oVmtrSettings.oVtg0.nVmax.ToString("X2") + "U,\r\n";
            datContent += "            },\r\n";
            datContent += "            /* VTG1=AD3514 VPP (V)      */\r\n";
            datContent += "            {\r\n";
            datContent += "                /* MIN VTG              */ 0x" + oVmtrSettings.oVtg1.nVmin.ToString("X2") + "U,\r\n";
            datContent += "                /* MAX VTG              */ 0x" + oVmtrSettings.oVtg1.nVmax.ToString("X2") + "U,\r\n";
            datContent += "            },\r\n";
            datContent += "            /* VTG2=AD3514 VPPFB (V)    */\r\n";
            datContent += "            {\r\n";
            datContent += "                /* MIN VTG              */ 0x" + oVmtrSettings.oVtg2.nVmin.ToString("X2") + "U,\r\n";
            datContent += "                /* MAX VTG              */ 0x" + oVmtrSettings.oVtg2.nVmax.ToString("X2") + "U,\r\n";
            datContent += "            },\r\n";
            datContent += "            /* VTG3=AD5241 VDD (V)      */\r\n";
            datContent += "            {\r\n";
            datContent += "                /* MIN VTG              */ 0x" + oVmtrSettings.oVtg3.nVmin.ToString("X2") + "U,\r\n";
            datContent += "                /* MAX VTG              */ 0x" + oVmtrSettings.oVtg3.nVmax.ToString("X2") + "U,\r\n";
            datContent += "            },\r\n";
            datContent += "            /* VTG4=VIO (V)             */\r\n";
            datContent += "            {\r\n";
            datContent += "                /* MIN VTG              */ 0x" + oVmtrSettings.oVtg4.nVmin.ToString("X2") + "U,\r\n";
            datContent += "                /* MAX VTG              */ 0x" + oVmtrSettings.oVtg4.nVmax.ToString("X2") + "U,\r\n";
            datContent += "            },\r\n";
            datContent += "            /* VTG5=VTERM (V)           */\r\n";
            datContent += "            {\r\n";
            datContent += "                /* MIN VTG              */ 0x" + oVmtrSettings.oVtg5.nVmin.ToString("X2") + "U,\r\n";
            datContent += "                /* MAX VTG              */ 0x" + oVmtrSettings.oVtg5.nVmax.ToString("X2") + "U,\r\n";
            datContent += "            },\r\n";
            datContent += "            /* VTG6=VBUS3V3  (V)        */\r\n";
            datContent += "            {\r\n";
            datContent += "                /* MIN VTG              */ 0x" + oVmtrSettings.oVtg6.nVmin.ToString("X2") + "U,\r\n";
            datContent += "                /* MAX VTG              */ 0x" + oVmtrSettings.oVtg6.nVmax.ToString("X2") + "U,\r\n";
            datContent += "            },\r\n";
            // The inner VMTR_STAT_LIMITS brace is closed first, then the outer brace.
            datContent += "        },\r\n";
            datContent += "    };\r\n";
        }

        /// <summary>
        /// Writes eight values in a fixed positional order. Reordering these lines changes which C
        /// field each value initializes.
        /// </summary>
        public static void WritePwmSettingsToC(A2B_PWM_SETTINGS oPwmSettings, ref string datContent)
        {
            datContent += "    /* Configure PWM General Purpose Output pins */\r\n";
            datContent += "    {\r\n";
            // Same "0x"-prefixed "X2"+"U" format as the voltage monitor fields. Values at or above
            // 0x100 print more than two digits.
            datContent += "        /* PWM_CFG   */ 0x" + oPwmSettings.nPwmCfg.ToString("X2")  + "U,\r\n";
            datContent += "        /* PWM_FREQ  */ 0x" + oPwmSettings.nPwmFreq.ToString("X2") + "U,\r\n";
            datContent += "        /* PWM_BLINK1 */ 0x" + oPwmSettings.nPwmBlink1.ToString("X2") + "U,\r\n";
            datContent += "        /* PWM_BLINK2 */ 0x" + oPwmSettings.nPwmBlink2.ToString("X2") + "U,\r\n";
            datContent += "        /* PWM[0&1]  */ 0x" + oPwmSettings.nPwm1Val.ToString("X2") + "U,\r\n";
            datContent += "        /* PWM[2&3]  */ 0x" + oPwmSettings.nPwm2Val.ToString("X2") + "U,\r\n";
            datContent += "        /* PWM[4&5]  */ 0x" + oPwmSettings.nPwm3Val.ToString("X2") + "U,\r\n";
            datContent += "        /* PWM[OE]   */ 0x" + oPwmSettings.nPwmOEVal.ToString("X2") + "U,\r\n";
            datContent += "    };\r\n";
        }

        /// <summary>
        /// Reads keys with the indexer, so a missing key throws KeyNotFoundException. Hex values
        /// have their first two characters dropped, normally "0x", before UInt16 parsing: "0x1A"
        /// becomes "1A", which is 26. A string shorter than two characters throws, and a value
        /// above 0xFFFF overflows.
        /// </summary>
        public static void PopulateDemeterRegFromDic(Dictionary<string, string> ExportNodeParam, ref ADI_A2B_NODE nNode)
        {
            // Only the exact text "Leader" writes 0 into this I2SGCFG field. Any other value,
            // including a misspelling, writes 1.
            if (ExportNodeParam["Lead/Follow Node"] == "Leader") {
                ADI_A2B_REG_UTILITY.SetRegField(ref nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG, 0, 8u, 3u);
            } else {
                ADI_A2B_REG_UTILITY.SetRegField(ref nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG, 1, 8u, 3u);
            }

            // SWCTL2, SWCTL5 and the I2C direction/owner registers are filled only for non-Plutus
            // nodes. For Plutus nodes these fields keep their previous values.
            if (!nNode.IsPlutus()) {
                nNode.oProperties.nCTLRegister.nREG_A2B_SWCTL2 = UInt16.Parse(ExportNodeParam["REG_A2B_SWCTL2"].Substring(2), System.Globalization.NumberStyles.HexNumber);
                nNode.oProperties.nCTLRegister.nREG_A2B_SWCTL5 = UInt16.Parse(ExportNodeParam["REG_A2B_SWCTL5"].Substring(2), System.Globalization.NumberStyles.HexNumber);
                PopulateDemeterI2cDirOwnerRegFromDic(ExportNodeParam, ref nNode);
            }

            // CONTROL is parsed for every node kind.
            nNode.oProperties.nCTLRegister.nREG_A2B_CONTROL = UInt16.Parse(ExportNodeParam["REG_A2B_CONTROL"].Substring(2), System.Globalization.NumberStyles.HexNumber);

            PopulateDemeterStandardI2C1RegFromDic(ExportNodeParam, ref nNode);

            // Broadcast I2C registers are filled only when IsDemeter is true. The standard I2C1
            // group above and the GPIO and interrupt mask groups below run for every node.
            if (nNode.IsDemeter())
            {
                PopulateDemeterI2CBroadcastRegFromDic(ExportNodeParam, ref nNode);
            }

            PopulateDemeterGpioRegFromDic(ExportNodeParam, ref nNode);
            PopulateDemeterInterruptMaskRegFromDic(ExportNodeParam, ref nNode);

            // The clock choice applies only to sub-nodes. The values 0, 64, 128 and 192 are 0 to 3
            // placed in bits 6 and 7 (0x00, 0x40, 0x80, 0xC0). They are ORed in without clearing
            // first, so bits already set remain set. For example, an existing 0x80 combined with
            // "DSP Clock (PLL)" gives 0xC0.
            if (nNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE) {
                switch (ExportNodeParam["Sub-Node Clock"])
                {
                    // ORing 0 leaves the register unchanged, so "Bus Clock" relies on bits 6 and 7
                    // already being clear.
                    case "Bus Clock":
                        nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 |= 0;
                        break;
                    case "DSP Clock (PLL)":
                        nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 |= 64;
                        break;
                    case "External Clock":
                        nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 |= 128;
                        break;
                    case "MCLK_IN":
                        nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 |= 192;
                        break;
                    // An unrecognized clock string also leaves PDMCTL2 unchanged rather than
                    // throwing.
                    default:
                        break;
                }
            }
        }
    }
}
