/*
 * Copies settings from a map of parsed text values into the register fields of an A2B node: the
 * SPI and tunnel registers, the TX and RX Xbar registers, the VMTR and PWM registers, and the
 * PINCFG pin field. Each method reads fixed keys from the map. Hex-valued entries lose their first
 * two characters before parsing. Each result either replaces a whole register or goes through
 * ADI_A2B_REG_UTILITY.SetRegField into a masked bit field. Text-valued entries are matched against
 * exact strings and turned into small codes, with a fallback when nothing matches. The methods
 * share no state beyond the node passed by reference.
 */
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.RegModel;
using System.Collections.Generic;
using System.Globalization;

namespace DortaTor.A2bSdk.Utility
{
    public static partial class ExportImportUtility
    {
        /// <summary>
        /// Writes the SPI and tunnel settings into the node's register sets, then copies the tunnel
        /// slot counts and offsets into TunnelInfo.tunnelstream when it exists. Every key is read
        /// with the dictionary indexer, so a missing key throws KeyNotFoundException and leaves any
        /// fields written before it already changed.
        /// </summary>
        private static void ImportAddr200(Dictionary<string, string> map2ParsedData, ref ADI_A2B_NODE curNode)
        {
            // "Rising" gives 1, "Falling" gives 0, and any other CPOL text falls to the default of
            // 2.
            byte num;
            switch (map2ParsedData["CPOL"])
            {
                default:
                    num = 2;
                    break;
                case "Rising":
                    num = 1;
                    break;
                case "Falling":
                    num = 0;
                    break;
            }
            // Each SetRegField call passes a value, a mask and the position of the mask's lowest
            // bit; here mask 3 at shift 0 covers bits 1–0, and later mask 192 at shift 6 covers
            // bits 7–6.
            ADI_A2B_REG_UTILITY.SetRegField(ref curNode.oProperties.nSpiRegister.nREG_A2B_SPICFG, num, 3, 0);
            // The comparisons are exact and case-sensitive: only "Falling Edge" or "LSB First"
            // writes 0, and any other spelling writes 1.
            ADI_A2B_REG_UTILITY.SetRegField(ref curNode.oProperties.nSpiRegister.nREG_A2B_SPICFG, (byte)(map2ParsedData["CPHA"] != "Falling Edge" ? 1 : 0), 16, 4);
            ADI_A2B_REG_UTILITY.SetRegField(ref curNode.oProperties.nSpiRegister.nREG_A2B_SPICFG, (byte)(map2ParsedData["ENDIANNESS"] != "LSB First" ? 1 : 0), 8, 3);
            // Dropping two leading characters turns a value such as "0x3F" into "3F", which parses
            // to 63. A string shorter than two characters throws ArgumentOutOfRangeException, and
            // non-hex digits throw FormatException.
            ADI_A2B_REG_UTILITY.SetRegField(ref curNode.oProperties.nSpiRegister.nREG_A2B_SPICKDIV, ushort.Parse(map2ParsedData["2'b01,6'h0"].Substring(2), NumberStyles.HexNumber), 63, 0);
            ADI_A2B_REG_UTILITY.SetRegField(ref curNode.oProperties.nSpiRegister.nREG_A2B_SPICFG, byte.Parse(map2ParsedData["2'b11,6'h0"].Substring(2), NumberStyles.HexNumber), 192, 6);
            // SPIFDSIZE is assigned whole rather than through a mask, and a value above FF throws
            // OverflowException from byte.Parse.
            curNode.oProperties.nSpiRegister.nREG_A2B_SPIFDSIZE = byte.Parse(map2ParsedData["8'h10"].Substring(2), NumberStyles.HexNumber);
            // The two SPIFDTARG writes use separate fields, bits 3–0 and bits 7–6, so their order
            // does not matter.
            ADI_A2B_REG_UTILITY.SetRegField(ref curNode.oProperties.nSpiRegister.nREG_A2B_SPIFDTARG, byte.Parse(map2ParsedData["2'b11,6'd48"].Substring(2), NumberStyles.HexNumber), 15, 0);
            ADI_A2B_REG_UTILITY.SetRegField(ref curNode.oProperties.nSpiRegister.nREG_A2B_SPIFDTARG, byte.Parse(map2ParsedData["2'b01,6'd00"].Substring(2), NumberStyles.HexNumber), 192, 6);
            // The "0101" entry drives both SPICFG bit 5 here and SPIMSK bit 6 below. "0|2-wire"
            // clears both, and any other value sets them.
            if (map2ParsedData["0101"] == "0|2-wire")
            {
                ADI_A2B_REG_UTILITY.SetRegField(ref curNode.oProperties.nSpiRegister.nREG_A2B_SPICFG, 0, 32, 5);
            }
            else
            {
                ADI_A2B_REG_UTILITY.SetRegField(ref curNode.oProperties.nSpiRegister.nREG_A2B_SPICFG, 1, 32, 5);
            }
            // Each SPIMSK bit from 6 down to 0 is set unless its entry reads exactly "0|2-wire".
            byte num2 = (byte)((map2ParsedData["0101"] != "0|2-wire") ? 1u : 0u);
            ADI_A2B_REG_UTILITY.SetRegField(ref curNode.oProperties.nSpiRegister.nREG_A2B_SPIMSK, num2, 64, 6);
            num2 = (byte)((map2ParsedData["0100"] != "0|2-wire") ? 1u : 0u);
            ADI_A2B_REG_UTILITY.SetRegField(ref curNode.oProperties.nSpiRegister.nREG_A2B_SPIMSK, num2, 32, 5);
            num2 = (byte)((map2ParsedData["0011"] != "0|2-wire") ? 1u : 0u);
            ADI_A2B_REG_UTILITY.SetRegField(ref curNode.oProperties.nSpiRegister.nREG_A2B_SPIMSK, num2, 16, 4);
            num2 = (byte)((map2ParsedData["0010"] != "0|2-wire") ? 1u : 0u);
            ADI_A2B_REG_UTILITY.SetRegField(ref curNode.oProperties.nSpiRegister.nREG_A2B_SPIMSK, num2, 8, 3);
            num2 = (byte)((map2ParsedData["0001"] != "0|2-wire") ? 1u : 0u);
            ADI_A2B_REG_UTILITY.SetRegField(ref curNode.oProperties.nSpiRegister.nREG_A2B_SPIMSK, num2, 4, 2);
            num2 = (byte)((map2ParsedData["0000"] != "0|2-wire") ? 1u : 0u);
            ADI_A2B_REG_UTILITY.SetRegField(ref curNode.oProperties.nSpiRegister.nREG_A2B_SPIMSK, num2, 2, 1);
            num2 = (byte)((map2ParsedData["0000"] != "0|2-wire") ? 1u : 0u);
            ADI_A2B_REG_UTILITY.SetRegField(ref curNode.oProperties.nSpiRegister.nREG_A2B_SPIMSK, num2, 1, 0);
            // DTCFG bit 0 is set for any value other than "0|Disable".
            num2 = (byte)((map2ParsedData["2'b01,6'h21"] != "0|Disable") ? 1u : 0u);
            ADI_A2B_REG_UTILITY.SetRegField(ref curNode.oProperties.nDataTunlRegister.nREG_A2B_DTCFG, num2, 1, 0);
            // This test is an equality, unlike its neighbours: only an exact "0|4-bits" sets
            // SPICFG bit 2, and every other value clears it.
            num2 = (byte)((map2ParsedData["2'b10,6'h04"] == "0|4-bits") ? 1u : 0u);
            ADI_A2B_REG_UTILITY.SetRegField(ref curNode.oProperties.nSpiRegister.nREG_A2B_SPICFG, num2, 4, 2);
            // Each recognised direction sets exactly one of DTCFG bits 1 and 2 and clears the
            // other.
            switch (map2ParsedData["2'b01,6'h1f"])
            {
                case "0|I2S1 <- I2S2":
                    ADI_A2B_REG_UTILITY.SetRegField(ref curNode.oProperties.nDataTunlRegister.nREG_A2B_DTCFG, 1, 2, 1);
                    ADI_A2B_REG_UTILITY.SetRegField(ref curNode.oProperties.nDataTunlRegister.nREG_A2B_DTCFG, 0, 4, 2);
                    break;
                case "0|I2S2 <- I2S1":
                    ADI_A2B_REG_UTILITY.SetRegField(ref curNode.oProperties.nDataTunlRegister.nREG_A2B_DTCFG, 0, 2, 1);
                    ADI_A2B_REG_UTILITY.SetRegField(ref curNode.oProperties.nDataTunlRegister.nREG_A2B_DTCFG, 1, 4, 2);
                    break;
                // Text matching neither direction clears both bits.
                default:
                    ADI_A2B_REG_UTILITY.SetRegField(ref curNode.oProperties.nDataTunlRegister.nREG_A2B_DTCFG, 0, 2, 1);
                    ADI_A2B_REG_UTILITY.SetRegField(ref curNode.oProperties.nDataTunlRegister.nREG_A2B_DTCFG, 0, 4, 2);
                    break;
            }
            // Both slot counts share DTSLOTS, with "4'h0" in bits 3–0 and "4'h0x" in bits 7–4. The
            // two offsets each fill bits 4–0 of their own register.
            ADI_A2B_REG_UTILITY.SetRegField(ref curNode.oProperties.nDataTunlRegister.nREG_A2B_DTSLOTS, byte.Parse(map2ParsedData["4'h0"].Substring(2), NumberStyles.HexNumber), 15, 0);
            ADI_A2B_REG_UTILITY.SetRegField(ref curNode.oProperties.nDataTunlRegister.nREG_A2B_DTSLOTS, byte.Parse(map2ParsedData["4'h0x"].Substring(2), NumberStyles.HexNumber), 240, 4);
            ADI_A2B_REG_UTILITY.SetRegField(ref curNode.oProperties.nDataTunlRegister.nREG_A2B_DTDNOFFS, byte.Parse(map2ParsedData["5'h0"].Substring(2), NumberStyles.HexNumber), 31, 0);
            ADI_A2B_REG_UTILITY.SetRegField(ref curNode.oProperties.nDataTunlRegister.nREG_A2B_DTUPOFFS, byte.Parse(map2ParsedData["5'h0x"].Substring(2), NumberStyles.HexNumber), 31, 0);
            // The same four entries are parsed again as int. This step is skipped when
            // tunnelstream is null, though the register writes above still happen. The byte parses
            // ran first, so malformed text has already thrown before this block.
            if (curNode.TunnelInfo.tunnelstream != null)
            {
                curNode.TunnelInfo.tunnelstream.numDwnSlots = int.Parse(map2ParsedData["4'h0"].Substring(2), NumberStyles.HexNumber);
                curNode.TunnelInfo.tunnelstream.numUpSlots = int.Parse(map2ParsedData["4'h0x"].Substring(2), NumberStyles.HexNumber);
                curNode.TunnelInfo.tunnelstream.dwnOffset = int.Parse(map2ParsedData["5'h0"].Substring(2), NumberStyles.HexNumber);
                curNode.TunnelInfo.tunnelstream.upOffset = int.Parse(map2ParsedData["5'h0x"].Substring(2), NumberStyles.HexNumber);
            }
        }

        /// <summary>
        /// Fills the TX and RX Xbar register objects by reflection. For each index it takes the
        /// register name held in aA2BAddrRegValMap, prefixes "nREG_" to form a field name, and sets
        /// that field to the parsed "TXn" or "RXn" entry.
        /// </summary>
        private static void ExportAddressXbar(Dictionary<string, string> map2ParsedData, ref ADI_A2B_NODE curNode)
        {
            // TX uses the 32 entries from 192 to 223, so index 5 reads entry 197 and key "TX5".
            uint num = 192u;
            for (uint num2 = 0u; num2 < 32; num2++)
            {
                string text = "nREG_" + curNode.aA2BAddrRegValMap[num + num2].sRegName;
                // AllowHexSpecifier, unlike HexNumber, rejects surrounding whitespace. GetField
                // returns null when no public field has the built name, and calling SetValue on
                // that null throws NullReferenceException.
                curNode.oProperties.nTxXbarRegister.GetType().GetField(text).SetValue(curNode.oProperties.nTxXbarRegister, byte.Parse(map2ParsedData["TX" + num2].Substring(2), NumberStyles.AllowHexSpecifier));
            }
            // RX uses the eight entries from 184 to 191.
            num = 184u;
            for (uint num2 = 0u; num2 < 8; num2++)
            {
                string text = "nREG_" + curNode.aA2BAddrRegValMap[num + num2].sRegName;
                curNode.oProperties.nRxXbarRegister.GetType().GetField(text).SetValue(curNode.oProperties.nRxXbarRegister, byte.Parse(map2ParsedData["RX" + num2].Substring(2), NumberStyles.AllowHexSpecifier));
            }
        }

        /// <summary>
        /// Each VMTR register is copied from the map entry keyed by its name after "nREG_A2B_".
        /// Values parse as ushort, so anything above FFFF throws OverflowException, and a failure
        /// part-way leaves the earlier registers already updated.
        /// </summary>
        private static void ExportVmtrRegisters(Dictionary<string, string> map2ParsedData, ref ADI_A2B_NODE curNode)
        {
            curNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_VEN = ushort.Parse(map2ParsedData["VMTR_VEN"].Substring(2), NumberStyles.HexNumber);
            curNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_INTEN = ushort.Parse(map2ParsedData["VMTR_INTEN"].Substring(2), NumberStyles.HexNumber);
            curNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_MXSTAT = ushort.Parse(map2ParsedData["VMTR_MXSTAT"].Substring(2), NumberStyles.HexNumber);
            curNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_MNSTAT = ushort.Parse(map2ParsedData["VMTR_MNSTAT"].Substring(2), NumberStyles.HexNumber);
            curNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_VMAX0 = ushort.Parse(map2ParsedData["VMTR_VMAX0"].Substring(2), NumberStyles.HexNumber);
            curNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_VMIN0 = ushort.Parse(map2ParsedData["VMTR_VMIN0"].Substring(2), NumberStyles.HexNumber);
            curNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_VMAX1 = ushort.Parse(map2ParsedData["VMTR_VMAX1"].Substring(2), NumberStyles.HexNumber);
            curNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_VMIN1 = ushort.Parse(map2ParsedData["VMTR_VMIN1"].Substring(2), NumberStyles.HexNumber);
            curNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_VMAX2 = ushort.Parse(map2ParsedData["VMTR_VMAX2"].Substring(2), NumberStyles.HexNumber);
            curNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_VMIN2 = ushort.Parse(map2ParsedData["VMTR_VMIN2"].Substring(2), NumberStyles.HexNumber);
            curNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_VMAX3 = ushort.Parse(map2ParsedData["VMTR_VMAX3"].Substring(2), NumberStyles.HexNumber);
            curNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_VMIN3 = ushort.Parse(map2ParsedData["VMTR_VMIN3"].Substring(2), NumberStyles.HexNumber);
            curNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_VMAX4 = ushort.Parse(map2ParsedData["VMTR_VMAX4"].Substring(2), NumberStyles.HexNumber);
            curNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_VMIN4 = ushort.Parse(map2ParsedData["VMTR_VMIN4"].Substring(2), NumberStyles.HexNumber);
            curNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_VMAX5 = ushort.Parse(map2ParsedData["VMTR_VMAX5"].Substring(2), NumberStyles.HexNumber);
            curNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_VMIN5 = ushort.Parse(map2ParsedData["VMTR_VMIN5"].Substring(2), NumberStyles.HexNumber);
            curNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_VMAX6 = ushort.Parse(map2ParsedData["VMTR_VMAX6"].Substring(2), NumberStyles.HexNumber);
            curNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_VMIN6 = ushort.Parse(map2ParsedData["VMTR_VMIN6"].Substring(2), NumberStyles.HexNumber);
        }

        /// <summary>
        /// PWM registers follow the same pattern: the key is the name after "nREG_A2B_", and the
        /// value is parsed as hex ushort after two leading characters are dropped.
        /// </summary>
        private static void ExportPwmRegisters(Dictionary<string, string> map2ParsedData, ref ADI_A2B_NODE curNode)
        {
            curNode.oProperties.nPwmRegister.nREG_A2B_PWMCFG = ushort.Parse(map2ParsedData["PWMCFG"].Substring(2), NumberStyles.HexNumber);
            curNode.oProperties.nPwmRegister.nREG_A2B_PWMFREQ = ushort.Parse(map2ParsedData["PWMFREQ"].Substring(2), NumberStyles.HexNumber);
            curNode.oProperties.nPwmRegister.nREG_A2B_PWMBLINK1 = ushort.Parse(map2ParsedData["PWMBLINK1"].Substring(2), NumberStyles.HexNumber);
            curNode.oProperties.nPwmRegister.nREG_A2B_PWMBLINK2 = ushort.Parse(map2ParsedData["PWMBLINK2"].Substring(2), NumberStyles.HexNumber);
            curNode.oProperties.nPwmRegister.nREG_A2B_PWM1VALH = ushort.Parse(map2ParsedData["PWM1VALH"].Substring(2), NumberStyles.HexNumber);
            curNode.oProperties.nPwmRegister.nREG_A2B_PWM1VALL = ushort.Parse(map2ParsedData["PWM1VALL"].Substring(2), NumberStyles.HexNumber);
            curNode.oProperties.nPwmRegister.nREG_A2B_PWM2VALH = ushort.Parse(map2ParsedData["PWM2VALH"].Substring(2), NumberStyles.HexNumber);
            curNode.oProperties.nPwmRegister.nREG_A2B_PWM2VALL = ushort.Parse(map2ParsedData["PWM2VALL"].Substring(2), NumberStyles.HexNumber);
            curNode.oProperties.nPwmRegister.nREG_A2B_PWM3VALH = ushort.Parse(map2ParsedData["PWM3VALH"].Substring(2), NumberStyles.HexNumber);
            curNode.oProperties.nPwmRegister.nREG_A2B_PWM3VALL = ushort.Parse(map2ParsedData["PWM3VALL"].Substring(2), NumberStyles.HexNumber);
            curNode.oProperties.nPwmRegister.nREG_A2B_PWMOEVALH = ushort.Parse(map2ParsedData["PWMOEVALH"].Substring(2), NumberStyles.HexNumber);
            curNode.oProperties.nPwmRegister.nREG_A2B_PWMOEVALL = ushort.Parse(map2ParsedData["PWMOEVALL"].Substring(2), NumberStyles.HexNumber);
        }

        /// <summary>
        /// Turns the "2'bxx,6'h19" text into a two-bit code for PINCFG bits 7–6, using a different
        /// table depending on n.IsDemeter(). It then passes the same map and node to
        /// ExportGpioRegisters and ExportPgien.
        /// </summary>
        private static void ExportPINIORegisters(Dictionary<string, string> m2P, ref ADI_A2B_NODE n)
        {
            // Text that matches no case in either table leaves this at 0, and 0 is written.
            ushort num = 0;
            string text;
            // In this table "Not Installed" gives 0, "GPIO" gives 2 and "FSYNC" gives 3; code 1
            // never comes from here.
            if (n.IsDemeter())
            {
                text = m2P["2'bxx,6'h19"];
                switch (text)
                {
                    case "Not Installed":
                        num = 0;
                        break;
                    case "GPIO":
                        num = 2;
                        break;
                    case "FSYNC":
                        num = 3;
                        break;
                }
            }
            else
            {
                // Here "Installed" gives 0 and "Not Installed" gives 1, not the 0 it gives in the
                // other table.
                text = m2P["2'bxx,6'h19"];
                switch (text)
                {
                    case "Installed":
                        num = 0;
                        break;
                    case "Not Installed":
                        num = 1;
                        break;
                }
            }
            // Code 3 fills both bits of the field, since 3 << 6 is 192, the mask.
            ADI_A2B_REG_UTILITY.SetRegField(ref n.oProperties.nPINIORegister.nREG_A2B_PINCFG, num, 192, 6);
            // Both follow-on calls run after the PINCFG write, so an exception from either leaves
            // that write in place.
            ExportGpioRegisters(m2P, ref n);
            ExportPgien(m2P, ref n);
        }
    }
}
