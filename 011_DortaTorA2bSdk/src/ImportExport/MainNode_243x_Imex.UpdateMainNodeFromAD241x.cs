/*
 * Rebuilds a main node's register image from a dictionary of exported name/value strings, keyed by
 * setting name. The method first replaces the node's property object, then walks a fixed list of
 * keys in order: some are hex strings assigned whole to a register, and others are option words
 * that set or clear single bits in a shared register. Several keys write into the same register at
 * different bit positions, so the final value of registers such as nREG_A2B_I2SCFG, PDMCTL or the
 * GPIO enable registers is the sum of many steps. Any parse or lookup failure stops the walk,
 * shows a message, and still returns 1.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.Utility;
using DortaTor.A2bSdk.Api;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class MainNode_243x_Imex
    {
        /// <summary>
        /// Because nNode is passed by ref, the caller's node receives the new property object and
        /// every Policy change made here. Every key read on the path taken must exist in
        /// ExportNodeParam, or the lookup throws and the catch block ends the import at that point.
        /// Option values are compared with ==, which is ordinal and case-sensitive, so "enable"
        /// does not match "Enable" and falls to the else branch. The return value is 1 whether the
        /// import finished or was cut short.
        /// </summary>
        public static int UpdateMainNodeFromAD241x(Dictionary<string, string> ExportNodeParam, ref ADI_A2B_NODE nNode, A2bSdkEvents sdkEvents)
        {
            // The old property object is dropped, so the bit operations below start from whatever
            // this constructor sets, not from the node's earlier register values. Each |= or &=
            // therefore changes only its own bits of a new register image.
            nNode.oProperties = new ADI_A2B_NODE_PROPERTIES();
            try
            {
                // The part number is captured as text once here and is checked only at the end,
                // where one part number makes the PDMCTL hex value override the bits built up by
                // the GPIO2 and GPIO3 steps.
                string partNumber = nNode.Policy.ePartNum.ToString();
                // Hex fields are parsed by dropping the first two characters and reading the rest
                // as hex: "0x1F" becomes "1F", which is 31. A string shorter than two characters,
                // a non-hex digit, or a value above FFFF throws, and the catch block handles it.
                nNode.oProperties.nIDRegister.nREG_A2B_VENDOR = ushort.Parse(ExportNodeParam["nREG_A2B_VENDOR"].Substring(2), NumberStyles.AllowHexSpecifier);
                // The literal "No Read" is the only non-hex value accepted for the version. In
                // that case the register is not parsed, and the text is kept in Policy.sVersionNum
                // instead.
                if (ExportNodeParam["nREG_A2B_VERSION"] == "No Read")
                {
                    // This keeps only the low 8 bits of the version value the new property object
                    // starts with, for example 0x1234 & 255 gives 0x34.
                    nNode.oProperties.nIDRegister.nREG_A2B_VERSION &= 255;
                    nNode.Policy.sVersionNum = "No Read";
                }
                else
                {
                    nNode.oProperties.nIDRegister.nREG_A2B_VERSION = ushort.Parse(ExportNodeParam["nREG_A2B_VERSION"].Substring(2), NumberStyles.AllowHexSpecifier);
                }
                nNode.oProperties.nIDRegister.nREG_A2B_PRODUCT = ushort.Parse(ExportNodeParam["nREG_A2B_PRODUCT"].Substring(2), NumberStyles.AllowHexSpecifier);
                nNode.oProperties.nIDRegister.nREG_A2B_CAPABILITY = ushort.Parse(ExportNodeParam["nREG_A2B_CAPABILITY"].Substring(2), NumberStyles.AllowHexSpecifier);
                // The exported setting goes through function_ReverseEnableDisable and then
                // Convert.ToBoolean, and the result is negated. A value that converts to true
                // therefore leaves bIgnoreNodeAuthentication false. If the conversion throws, the
                // catch block ends the import here.
                nNode.Policy.bIgnoreNodeAuthentication = !Convert.ToBoolean(A2bExportManager.function_ReverseEnableDisable(ExportNodeParam["IgnoreNodeAuthentication"]));
                // The clock selection is a value from 0 to 7 that is OR'd into the low three bits
                // of nREG_A2B_I2SGCFG. Any string not listed, including a misspelled one, takes
                // the final else and ORs in 7. Because this is an OR and not an assignment, bits
                // already set by the constructor stay set.
                if (ExportNodeParam["ClockSeletion"] == "MSTR")
                {
                    // ORing 0 leaves the register unchanged, so "MSTR" keeps the constructor's low
                    // bits as they are.
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0;
                }
                else if (ExportNodeParam["ClockSeletion"] == "SLAVE")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 1;
                }
                else if (ExportNodeParam["ClockSeletion"] == "TDM2")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 2;
                }
                else if (ExportNodeParam["ClockSeletion"] == "TDM4")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 3;
                }
                else if (ExportNodeParam["ClockSeletion"] == "TDM8")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 4;
                }
                else if (ExportNodeParam["ClockSeletion"] == "TDM16")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 5;
                }
                else if (ExportNodeParam["ClockSeletion"] == "TDM32")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 6;
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 7;
                }
                // The sample-edge choice uses bit 4 (value 16), which sits above the three
                // clock-selection bits, so the two settings do not overlap.
                if (ExportNodeParam["I2sSampleEdge"] == "Rising Edge")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 16;
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0;
                }
                // Clearing uses a negative mask: -33 is the bitwise complement of 32, so ANDing
                // with it clears bit 5 only. For example, 0x0035 & ~0x20 gives 0x0015. The cast
                // back to ushort keeps the low 16 bits. Any string other than "48Khz" sets the
                // bit.
                if (ExportNodeParam["SampleRateInput"] == "48Khz")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & -33);
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 32;
                }
                // Only the exact word "Disable" clears bit 7 (value 128) here, so an unknown
                // string enables the input delay. The output delay check below is the reverse:
                // only "Enable" sets its bit.
                if (ExportNodeParam["I2SInputDlyStatus"] == "Disable")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & -129);
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 128;
                }
                // The output delay uses bit 6 (value 64), which is cleared by ANDing with -65 for
                // any value other than "Enable".
                if (ExportNodeParam["I2SOutputDlyStatus"] == "Enable")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 64;
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & -65);
                }
                // nREG_A2B_I2SCFG collects bits from two groups of keys. These I2S keys use bits
                // 2, 3, 6 and 7 (values 4, 8, 64, 128), and the GPIO0 to GPIO3 keys later use bits
                // 0, 1, 4 and 5 (values 1, 2, 16, 32). The two groups never share a bit, so their
                // order does not affect the result.
                if (ExportNodeParam["I2SClock"] == "Disable")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & -9);
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 8;
                }
                // Only "Disable" clears bit 7 (value 128), so any other string sets it.
                if (ExportNodeParam["I2STDMFs"] == "Disable")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & -129);
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 128;
                }
                // Only "Enable" sets bit 2 (value 4). Any other value, including a misspelled one,
                // clears it.
                if (ExportNodeParam["I2SInputMaster"] == "Enable")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 4;
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & -5);
                }
                // Bit 6 (value 64) follows the same rule: only "Enable" sets it, and anything else
                // clears it.
                if (ExportNodeParam["I2SOutputMaster"] == "Enable")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 64;
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & -65);
                }
                // The offset is parsed as hex and then masked to its low 6 bits before being OR'd
                // in. For example, "0x45" is 69, and 69 & 63 gives 5. The mask keeps the offset
                // clear of bits 6 and 7, which the next two keys control in the same register.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET |= (ushort)(ushort.Parse(ExportNodeParam["TransmitOffset"].Substring(2), NumberStyles.AllowHexSpecifier) & 63);
                // The receive offset is masked the same way to values 0 to 63. No flag bits are
                // added to this register afterwards.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRXOFFSET |= (ushort)(ushort.Parse(ExportNodeParam["ReceiverOffset"].Substring(2), NumberStyles.AllowHexSpecifier) & 63);
                // Bit 7 (value 128) of the transmit-offset register is set or cleared by this
                // flag. Because the offset above was masked to 63, this bit comes only from this
                // flag, not from the parsed offset.
                if (ExportNodeParam["Fsstatus"] == "Enable")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET |= 128;
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET & -129);
                }
                // Bit 6 (value 64) of the same register is set only when the value is exactly
                // "Enable"; otherwise it is cleared.
                if (ExportNodeParam["I2SBCLKStatus"] == "Enable")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET |= 64;
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET & -65);
                }
                // Plain hex fields like this one replace the whole register, so they do not depend
                // on its earlier value or on the order of the steps.
                nNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS = ushort.Parse(ExportNodeParam["nREG_A2B_RESPCYCS"].Substring(2), NumberStyles.AllowHexSpecifier);
                nNode.oProperties.nCTLRegister.nREG_A2B_SLOTFMT = ushort.Parse(ExportNodeParam["nREG_A2B_SLOTFMT"].Substring(2), NumberStyles.AllowHexSpecifier);
                // Only the exact string "352.8kHz" clears bit 2 (value 4) of PLLCTL. Every other
                // rate, including unknown text, sets it.
                if (ExportNodeParam["Fsrate"] == "352.8kHz")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL & -5);
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL |= 4;
                }
                // The MCLK choice ORs 0, 1 or 2 into bits 0 and 1, which lie below the bit-2 rate
                // flag just set. Any string not listed gives 2, and "22.5792Mhz" ORs 0, which
                // leaves the low bits as the constructor set them.
                if (ExportNodeParam["MClkRateSelect"] == "22.5792Mhz")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL |= 0;
                }
                else if (ExportNodeParam["MClkRateSelect"] == "24.576Mhz")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL |= 1;
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL |= 2;
                }
                // The slot counts are assigned as whole hex values, so a wrong prefix length or a
                // non-hex digit stops the import here.
                nNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS = ushort.Parse(ExportNodeParam["nREG_A2B_UPSLOTS"].Substring(2), NumberStyles.AllowHexSpecifier);
                nNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS = ushort.Parse(ExportNodeParam["nREG_A2B_DNSLOTS"].Substring(2), NumberStyles.AllowHexSpecifier);
                // Bit 1 (value 2) of nREG_A2B_I2CCFG is set only for "Enable" and cleared for
                // anything else.
                if (ExportNodeParam["I2CEnable"] == "Enable")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG |= 2;
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG & -3);
                }
                // DATCTL is replaced whole by its parsed hex value, like the other plain register
                // fields.
                nNode.oProperties.nCTLRegister.nREG_A2B_DATCTL = ushort.Parse(ExportNodeParam["nREG_A2B_DATCTL"].Substring(2), NumberStyles.AllowHexSpecifier);
                // GPIO0 controls bit 3 (value 8) in the pin enable, interrupt and data registers,
                // together with bit 0 of nREG_A2B_I2SCFG. "Disable", "Input" and "Output" each
                // clear that I2SCFG bit. Any other string only sets it and leaves the GPIO
                // registers as constructed.
                if (ExportNodeParam["GPIO0"] == "Disable")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & -9);
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & -9);
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & -2);
                }
                else if (ExportNodeParam["GPIO0"] == "Input")
                {
                    // Input mode sets the input-enable bit and clears the output-enable bit. Only
                    // in this branch are the interrupt and trigger keys read, so they need to be
                    // present only when the pin is an input.
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 8;
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & -9);
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & -2);
                    if (ExportNodeParam["GPIO0InterruptStatus"] == "Enable")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 8;
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & -9);
                    }
                    // Only "Disable" clears the PINTINV bit, so any other trigger text sets it.
                    if (ExportNodeParam["GPIO0F2PTriggerStatus"] == "Disable")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & -9);
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 8;
                    }
                }
                else if (ExportNodeParam["GPIO0"] == "Output")
                {
                    // Output mode sets the output-enable bit but does not change nREG_A2B_GPIOIEN,
                    // which keeps its constructed value. The output-value key is read only in this
                    // branch.
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 8;
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & -2);
                    // Only "High" sets the data bit; any other text, such as "Low", clears it.
                    if (ExportNodeParam["GPIO0OutputValue"] == "High")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 8;
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & -9);
                    }
                }
                else
                {
                    // For any value other than the three modes above, only I2SCFG bit 0 is set,
                    // and none of the GPIO registers change.
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 1;
                }
                // GPIO1 follows the GPIO0 pattern one bit higher: bit 4 (value 16, cleared with
                // -17) in the pin registers and bit 1 (value 2) of nREG_A2B_I2SCFG.
                if (ExportNodeParam["GPIO1"] == "Disable")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & -17);
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & -17);
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & -3);
                }
                else if (ExportNodeParam["GPIO1"] == "Input")
                {
                    // As for GPIO0, the interrupt and trigger keys below are looked up only when
                    // this pin is an input.
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 16;
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & -17);
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & -3);
                    if (ExportNodeParam["GPIO1InterruptStatus"] == "Enable")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 16;
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & -17);
                    }
                    if (ExportNodeParam["GPIO1F2PTriggerStatus"] == "Disable")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & -17);
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 16;
                    }
                }
                else if (ExportNodeParam["GPIO1"] == "Output")
                {
                    // In output mode only the output-enable bit and the data bit are written; the
                    // input-enable bit keeps its constructed value.
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 16;
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & -3);
                    if (ExportNodeParam["GPIO1OutputValue"] == "High")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 16;
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & -17);
                    }
                }
                else
                {
                    // Any unlisted value sets I2SCFG bit 1 and leaves the GPIO registers
                    // unchanged.
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 2;
                }
                // GPIO2 uses bit 5 (value 32, cleared with -33) in the pin registers, bit 4 (value
                // 16) of nREG_A2B_I2SCFG, and bit 0 of PDMCTL. Each of the three pin modes clears
                // both of the last two bits.
                if (ExportNodeParam["GPIO2"] == "Disable")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & -33);
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & -33);
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & -17);
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & -2);
                }
                else if (ExportNodeParam["GPIO2"] == "Input")
                {
                    // Input mode clears both the I2SCFG and PDMCTL bits that the two alternate
                    // modes below would otherwise set.
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 32;
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & -33);
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & -17);
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & -2);
                    if (ExportNodeParam["GPIO2InterruptStatus"] == "Enable")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 32;
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & -33);
                    }
                    if (ExportNodeParam["GPIO2F2PTriggerStatus"] == "Disable")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & -33);
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 32;
                    }
                }
                else if (ExportNodeParam["GPIO2"] == "Output")
                {
                    // Output mode also clears I2SCFG bit 4 and PDMCTL bit 0 before the data bit is
                    // written.
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 32;
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & -17);
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & -2);
                    if (ExportNodeParam["GPIO2OutputValue"] == "High")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 32;
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & -33);
                    }
                }
                else if (ExportNodeParam["GPIO2"] == "PDM I/P Data")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 16;
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & -2);
                }
                else
                {
                    // For one part number, these PDMCTL bits are later replaced by a whole hex
                    // value.
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 1;
                }
                // GPIO3 uses bit 6 (value 64, cleared with -65) in the pin registers, bit 5 (value
                // 32) of nREG_A2B_I2SCFG, and bit 2 (value 4) of PDMCTL. It has the same five-way
                // choice as GPIO2.
                if (ExportNodeParam["GPIO3"] == "Disable")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & -65);
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & -65);
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & -33);
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & -5);
                }
                else if (ExportNodeParam["GPIO3"] == "Input")
                {
                    // Input mode sets input-enable, clears output-enable, and clears both
                    // alternate-function bits before the interrupt and trigger keys are read.
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 64;
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & -65);
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & -33);
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & -5);
                    if (ExportNodeParam["GPIO3InterruptStatus"] == "Enable")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 64;
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & -65);
                    }
                    if (ExportNodeParam["GPIO3F2PTriggerStatus"] == "Disable")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & -65);
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 64;
                    }
                }
                else if (ExportNodeParam["GPIO3"] == "Output")
                {
                    // Output mode leaves the input-enable bit untouched and writes the data bit
                    // from the output-value key.
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 64;
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & -33);
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & -5);
                    if (ExportNodeParam["GPIO3OutputValue"] == "High")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 64;
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & -65);
                    }
                }
                else if (ExportNodeParam["GPIO3"] == "PDM I/P Data")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 32;
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & -5);
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 4;
                }
                // GPIO4 has no mode choice here; only "High" sets bit 0 of PINCFG, and any other
                // text clears it.
                if (ExportNodeParam["GPIO4"] == "High")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG |= 1;
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG & -2);
                }
                // The next seven keys each own one bit of nREG_A2B_INTMSK0, from bit 0 (value 1)
                // up to bit 6 (value 64), set only by the exact word "Enable". If all seven are
                // "Enable", bits 0 to 6 become 0x7F on top of the constructed value.
                if (ExportNodeParam["DSCIntCmd0"] == "Enable")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 1;
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & -2);
                }
                if (ExportNodeParam["DSCIntCmdComp0"] == "Enable")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 2;
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & -3);
                }
                // The remote command interrupt uses bit 2 (value 4), cleared by ANDing with -5.
                if (ExportNodeParam["DSCIntCmdRemote"] == "Enable")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 4;
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & -5);
                }
                // The two bit-error keys use bits 3 and 4 (values 8 and 16).
                if (ExportNodeParam["BECIntCmd0"] == "Enable")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 8;
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & -9);
                }
                if (ExportNodeParam["BECIntCmdRemote"] == "Enable")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 16;
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & -17);
                }
                // The two CRC keys use bits 5 and 6 (values 32 and 64).
                if (ExportNodeParam["CRCIntCmd0"] == "Enable")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 32;
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & -33);
                }
                if (ExportNodeParam["CRCIntCmdRemote"] == "Enable")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 64;
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & -65);
                }
                // The slot keys use bits 3 to 6 of nREG_A2B_INTMSK1 (values 8, 16, 32, 64). Bits 0
                // to 2 are not written here and keep their constructed values.
                if (ExportNodeParam["Slot0"] == "Enable")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 8;
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & -9);
                }
                if (ExportNodeParam["Slot1"] == "Enable")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 16;
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & -17);
                }
                if (ExportNodeParam["Slot2"] == "Enable")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 32;
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & -33);
                }
                if (ExportNodeParam["Slot3"] == "Enable")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 64;
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & -65);
                }
                // nREG_A2B_INTMSK2 gets four single-bit flags. These keys are not in bit order:
                // IntTxRxA sets bit 1, IntTxRxN bit 0, IntTxP bit 2 and IntRxP bit 3.
                if (ExportNodeParam["IntTxRxA"] == "Enable")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 |= 2;
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 & -3);
                }
                if (ExportNodeParam["IntTxRxN"] == "Enable")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 |= 1;
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 & -2);
                }
                if (ExportNodeParam["IntTxP"] == "Enable")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 |= 4;
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 & -5);
                }
                if (ExportNodeParam["IntRxP"] == "Enable")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 |= 8;
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 & -9);
                }
                // SWCTL is assigned whole from hex.
                nNode.oProperties.nCTLRegister.nREG_A2B_SWCTL = ushort.Parse(ExportNodeParam["nREG_A2B_SWCTL"].Substring(2), NumberStyles.AllowHexSpecifier);
                // For this one part-number string, PDMCTL is replaced whole by the parsed value.
                // This discards the bits the GPIO2 and GPIO3 steps set or cleared. The check must
                // stay after those steps, or they would change this value. For other part numbers,
                // the nREG_A2B_PDMCTL key is never read.
                if (partNumber == "AD2410AREPZ")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = ushort.Parse(ExportNodeParam["nREG_A2B_PDMCTL"].Substring(2), NumberStyles.AllowHexSpecifier);
                }
                // The remaining fields are full hex assignments. A failure in any of them leaves
                // every earlier field already written on the node.
                nNode.oProperties.nPRBSRegister.nREG_A2B_TESTMODE = ushort.Parse(ExportNodeParam["nREG_A2B_TESTMODE"].Substring(2), NumberStyles.AllowHexSpecifier);
                nNode.oProperties.nINTRegister.nREG_A2B_BECCTL = ushort.Parse(ExportNodeParam["nREG_A2B_BECCTL"].Substring(2), NumberStyles.AllowHexSpecifier);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_ERRMGMT = ushort.Parse(ExportNodeParam["nREG_A2B_ERRMGMT"].Substring(2), NumberStyles.AllowHexSpecifier);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STEST = ushort.Parse(ExportNodeParam["nREG_A2B_I2STEST"].Substring(2), NumberStyles.AllowHexSpecifier);
                nNode.oProperties.nINTRegister.nREG_A2B_GENERR = ushort.Parse(ExportNodeParam["nREG_A2B_GENERR"].Substring(2), NumberStyles.AllowHexSpecifier);
                nNode.oProperties.nINTRegister.nREG_A2B_RAISE = ushort.Parse(ExportNodeParam["nREG_A2B_RAISE"].Substring(2), NumberStyles.AllowHexSpecifier);
            }
            catch
            {
                // Every exception from the try block ends up here: a missing key, a bad hex
                // string, or a conversion failure. The node keeps the new property object with the
                // fields set before the failure, and the message is shown with sdkEvents passed
                // along.
                MessageBox.Show("Invalid data is importing into Main node." + Environment.NewLine + "Refer user guide. Leaving from importing the file", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, sdkEvents);
            }
            // The same value is returned after success and after a caught failure, so the caller
            // cannot tell the two apart from the return value.
            return 1;
        }
    }
}
