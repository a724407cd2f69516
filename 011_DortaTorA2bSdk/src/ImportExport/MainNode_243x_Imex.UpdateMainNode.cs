/*
 * Rebuilds one node's register image and policy settings from a dictionary of string values keyed
 * by setting name, as produced by an export step. A single method reads the keys in a fixed order.
 * Hex strings with a two-character prefix are parsed into whole registers, and choice strings such
 * as "Enabled", "Input" or "Rising" set or clear single bits with OR and AND-NOT masks. Some
 * registers are edited more than once, so a later whole-register assignment replaces bits changed
 * earlier. The last step passes the same dictionary and node to
 * ExportImportUtility.PopulateDemeterRegFromDic. Any exception ends the sequence early, shows a
 * warning dialog and still returns 1.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.Utility;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class MainNode_243x_Imex
    {
        /// <summary>
        /// Every key read here must exist in ExportNodeParam. The dictionary indexer throws
        /// KeyNotFoundException for a missing key, which jumps to the catch and leaves every later
        /// field at its previous or starting value. Choice strings are compared with ==, which is
        /// ordinal and case-sensitive, so "enabled" takes the same branch as "Disabled". nNode is
        /// passed by reference and filled in place. sdkEvents is used only when the warning dialog
        /// is shown.
        /// </summary>
        public static int UpdateMainNode(Dictionary<string, string> ExportNodeParam, ref ADI_A2B_NODE nNode, A2bSdkEvents sdkEvents)
        {
            // A new properties object replaces any earlier one. Registers not assigned below keep
            // whatever values its constructor gives, and the OR and AND-NOT edits that follow
            // build on those values, not on the node's previous registers. nNode.Policy is not
            // replaced, so policy fields this method skips keep their earlier values.
            nNode.oProperties = new ADI_A2B_NODE_PROPERTIES();
            try
            {
                nNode.Policy.ePartNum.ToString();
                // Substring(2) drops the first two characters, such as a "0x" prefix, because
                // AllowHexSpecifier accepts only bare hex digits; for example "0x00AD" becomes
                // "00AD" and parses to 173. A value shorter than two characters throws
                // ArgumentOutOfRangeException, a non-hex remainder throws FormatException, and a
                // value above 0xFFFF throws OverflowException; each ends the import in the catch
                // block. Every hex field below follows the same pattern.
                nNode.oProperties.nIDRegister.nREG_A2B_VENDOR = ushort.Parse(ExportNodeParam["VENDOR_ID"].Substring(2), NumberStyles.AllowHexSpecifier);
                // Only the exact literal "Ignored" skips parsing the version, and only in that
                // case is the policy version string written; otherwise sVersionNum keeps its
                // earlier value.
                if (ExportNodeParam["A2B_VERSION"] == "Ignored")
                {
                    // Masking with 255 keeps only the low byte of whatever value the new
                    // properties object holds; for example 0x1234 becomes 0x34.
                    nNode.oProperties.nIDRegister.nREG_A2B_VERSION &= 255;
                    nNode.Policy.sVersionNum = "Ignored";
                }
                else
                {
                    // Here the version register is replaced entirely by the parsed number; for
                    // example "0x0011" gives 17.
                    nNode.oProperties.nIDRegister.nREG_A2B_VERSION = ushort.Parse(ExportNodeParam["A2B_VERSION"].Substring(2), NumberStyles.AllowHexSpecifier);
                }
                // Product ID and capability use the same prefix-stripping hex parse and replace
                // their registers entirely.
                nNode.oProperties.nIDRegister.nREG_A2B_PRODUCT = ushort.Parse(ExportNodeParam["PRODUCT_ID"].Substring(2), NumberStyles.AllowHexSpecifier);
                nNode.oProperties.nIDRegister.nREG_A2B_CAPABILITY = ushort.Parse(ExportNodeParam["A2B_CAPABILITY"].Substring(2), NumberStyles.AllowHexSpecifier);
                // The authentication flag is stored inverted. When the converted result of
                // function_ReverseEnableDisable is true, bIgnoreNodeAuthentication becomes false,
                // and the reverse.
                nNode.Policy.bIgnoreNodeAuthentication = !Convert.ToBoolean(A2bExportManager.function_ReverseEnableDisable(ExportNodeParam["A2B_autheriazed_node"]));
                // This flag gates the whole custom node ID block. The NODEID_* keys are read only
                // when it is true, so they may be absent when it is false, and the other
                // oCustomNodeID fields then keep their prior values.
                nNode.Policy.oCustomNodeID.bEnableNodeId = Convert.ToBoolean(A2bExportManager.function_ReverseEnableDisable(ExportNodeParam["COMMON_CUSTOM_NODEID"]));
                if (nNode.Policy.oCustomNodeID.bEnableNodeId)
                {
                    nNode.Policy.oCustomNodeID.nMemDevAddr = byte.Parse(ExportNodeParam["NODEID_MEM_DEV_ADDR"].Substring(2), NumberStyles.AllowHexSpecifier);
                    // The node ID bytes come from the raw string through ASCII encoding: each
                    // character gives one byte, and characters outside ASCII become '?' (0x3F).
                    // The length below is parsed from its own key and is not compared with
                    // NodeId.Length.
                    nNode.Policy.oCustomNodeID.NodeId = Encoding.ASCII.GetBytes(ExportNodeParam["NODEID"]);
                    // These numeric node ID settings are all hex with a two-character prefix; for
                    // example a NODEID_RETRY of "0x03" gives a retry count of 3, and "0x0A" gives
                    // 10.
                    nNode.Policy.oCustomNodeID.nNodeIdLen = int.Parse(ExportNodeParam["NODEID_LENGTH"].Substring(2), NumberStyles.AllowHexSpecifier);
                    nNode.Policy.oCustomNodeID.nMemDevAddrWidth = int.Parse(ExportNodeParam["NODEID_ADDR_WIDTH"].Substring(2), NumberStyles.AllowHexSpecifier);
                    nNode.Policy.oCustomNodeID.nMemAddr = uint.Parse(ExportNodeParam["NODEID_MEM_ADDR"].Substring(2), NumberStyles.AllowHexSpecifier);
                    nNode.Policy.oCustomNodeID.nMaxTimeOut = int.Parse(ExportNodeParam["NODEID_TIMEOUT"].Substring(2), NumberStyles.AllowHexSpecifier);
                    nNode.Policy.oCustomNodeID.nRetryCnt = int.Parse(ExportNodeParam["NODEID_RETRY"].Substring(2), NumberStyles.AllowHexSpecifier);
                    // Each read-source flag (memory, GPIO, mailbox) becomes true only for the
                    // exact string "Enabled". Any other value, including "Disabled" or a different
                    // letter case, sets it false.
                    if (ExportNodeParam["NODEID_CUSTOM_MEM"] == "Enabled")
                    {
                        nNode.Policy.oCustomNodeID.bReadFromMem = true;
                    }
                    else
                    {
                        nNode.Policy.oCustomNodeID.bReadFromMem = false;
                    }
                    if (ExportNodeParam["NODEID_CUSTOM_GPIO"] == "Enabled")
                    {
                        nNode.Policy.oCustomNodeID.bReadFromGpio = true;
                    }
                    else
                    {
                        nNode.Policy.oCustomNodeID.bReadFromGpio = false;
                    }
                    // Reads the eight keys NODEID_GPIO_VAL0_VALUE through NODEID_GPIO_VAL7_VALUE
                    // into aGpioVal, which must already hold at least eight elements or an
                    // IndexOutOfRangeException ends the import. Each string goes through
                    // function_ReverseHighLow, and its result is stored as it comes back.
                    for (int i = 0; i < 8; i++)
                    {
                        nNode.Policy.oCustomNodeID.aGpioVal[i] = A2bExportManager.function_ReverseHighLow(ExportNodeParam["NODEID_GPIO_VAL"+i.ToString()+"_VALUE"]);
                    }
                    if (ExportNodeParam["NODEID_CUSTOM_MB"] == "Enabled")
                    {
                        nNode.Policy.oCustomNodeID.bReadFromMailbox = true;
                    }
                    else
                    {
                        nNode.Policy.oCustomNodeID.bReadFromMailbox = false;
                    }
                }
                // The sample-rate text selects a 3-bit code for the low bits of I2SGCFG: 8KHz
                // gives 0, 11.025KHz 1, 16KHz 2, 22.05KHz 3, 32KHz 4, 44.1KHz 5 and 88.2KHz 6. Any
                // other string, including an unlisted rate or a different spelling, gives 7. The
                // code is combined with OR, so the result also keeps any of bits 0 to 2 already
                // set in the starting value.
                if (ExportNodeParam["I2S_SLAVE_SRATE"] == "8KHz")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0;
                }
                else if (ExportNodeParam["I2S_SLAVE_SRATE"] == "11.025KHz")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 1;
                }
                else if (ExportNodeParam["I2S_SLAVE_SRATE"] == "16KHz")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 2;
                }
                else if (ExportNodeParam["I2S_SLAVE_SRATE"] == "22.05KHz")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 3;
                }
                else if (ExportNodeParam["I2S_SLAVE_SRATE"] == "32KHz")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 4;
                }
                else if (ExportNodeParam["I2S_SLAVE_SRATE"] == "44.1KHz")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 5;
                }
                else if (ExportNodeParam["I2S_SLAVE_SRATE"] == "88.2KHz")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 6;
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 7;
                }
                // Only the exact text "24-bit" sets bit 4 (0x10). Any other width text leaves bit
                // 4 as the starting value had it.
                if (ExportNodeParam["I2S_CHIP_DATA_WIDTH"] == "24-bit")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= (1 << 4);
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= (0);
                }
                // From here most settings either set their bit with |= or clear it by ANDing with
                // the complement, so the result does not depend on that bit's starting value. The
                // complement ~(1 << 5) is the int -33, with every bit set except 0x20. ANDing
                // promotes the ushort to int, and the cast back keeps the low 16 bits; for example
                // 0x00FF becomes 0x00DF.
                if (ExportNodeParam["I2S_CHIP_EN_FRATE"] == "Tristate")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & ~(1 << 5));
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= (1 << 5);
                }
                // "Falling" clears bit 7 of I2SGCFG, and any other value sets it.
                if (ExportNodeParam["I2S_CHIP_I2S_SDATA_EDGE"] == "Falling")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & ~(1 << 7));
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= (1<<7);
                }
                // Here a match sets the bit instead of clearing it: "Self" sets bit 6 of I2SGCFG,
                // and any other value clears it.
                if (ExportNodeParam["I2S_CHIP_WCLK_SRC"] == "Self")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= (1 << 6);
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & ~(1 << 6));
                }
                // These four settings write I2SCFG, not I2SGCFG. WLEN "Rising" clears bit 3,
                // DRIVE_EDGE "Falling" clears bit 7, TDM_EN "Rising" sets bit 2 and DATA_DELAY
                // "Rising" sets bit 6; any other value does the opposite in each case. The bit
                // chosen follows only from the string comparison, whatever the key name suggests.
                if (ExportNodeParam["I2S_CHIP_WLEN"] == "Rising")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & ~(1 << 3));
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= (1 << 3);
                }
                if (ExportNodeParam["I2S_CHIP_I2S_DRIVE_EDGE"] == "Falling")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & ~(1 << 7));
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= (1 << 7);
                }
                if (ExportNodeParam["I2S_CHIP_TDM_EN"] == "Rising")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= (1 << 2);
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & ~(1 << 2));
                }
                if (ExportNodeParam["I2S_CHIP_DATA_DELAY"] == "Rising")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= (1 << 6);
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & ~(1 << 6));
                }
                // The parsed TX offset is masked to six bits before the OR, so only bits 0 to 5
                // come from the key; for example "0x45" gives 0x45 & 0x3f = 0x05. Because the
                // offset is ORed rather than assigned, bits 0 to 5 already set in the starting
                // value stay set. Bits 6 and 7 of I2STXOFFSET are then decided by the two pin
                // settings that follow.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET |= (ushort)(ushort.Parse(ExportNodeParam["I2S_CHIP_I2S_TX_OFFSET"].Substring(2), NumberStyles.AllowHexSpecifier) & 0x3f);
                // The RX offset gets the same six-bit mask and OR. No later step here touches its
                // bits 6 and 7, so those keep the starting value.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRXOFFSET |= (ushort)(ushort.Parse(ExportNodeParam["I2S_CHIP_I2S_RX_OFFSET"].Substring(2), NumberStyles.AllowHexSpecifier) & 0x3f);
                // CLK_MSTR controls bit 7 and ASEL_MSTR controls bit 6 of the TX offset register;
                // "Enabled" sets the bit and any other value clears it.
                if (ExportNodeParam["I2S_CHIP_PIN_CLK_MSTR"] == "Enabled")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET |= (1 << 7);
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET & ~(1 << 7));
                }
                if (ExportNodeParam["I2S_CHIP_PIN_ASEL_MSTR"] == "Enabled")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET |= (1 << 6);
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET & ~(1 << 6));
                }
                // The five I2SRRCTL settings use inverted polarity: "Enabled" clears the bit and
                // any other value sets it. CLK_SLVR is bit 0, ASEL_SLVR bit 6, CODECMSNR bit 1,
                // MCSEL24SMP bit 4 and RXLENEN bit 5. With all five "Enabled" those bits end as 0;
                // with all five "Disabled" they end as 0x73 (1+2+16+32+64), and the register's
                // other bits keep their starting values.
                if (ExportNodeParam["I2S_CHIP_PIN_CLK_SLVR"] == "Enabled")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & ~(1 << 0));
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL |= (1 << 0);
                }
                if (ExportNodeParam["I2S_CHIP_PIN_ASEL_SLVR"] == "Enabled")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & ~(1 << 6));
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL |= (1 << 6);
                }
                if (ExportNodeParam["I2S_CHIP_CODECMSNR"] == "Enabled")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & ~(1 << 1));
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL |= (1 << 1);
                }
                if (ExportNodeParam["I2S_CHIP_MCSEL24SMP"] == "Enabled")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & ~(1 << 4));
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL |= (1 << 4);
                }
                if (ExportNodeParam["I2S_CHIP_RXLENEN"] == "Enabled")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & ~(1 << 5));
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL |= (1 << 5);
                }
                // These assignments replace the whole 16-bit register, so the parsed number
                // becomes the final content of RESPCYCS, SLOTFMT, PLLCTL, PDMCTL2, UPSLOTS and
                // DNSLOTS; for example "0x10" in A2B_UPSLOTS gives 16.
                nNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS = ushort.Parse(ExportNodeParam["A2B_RESPCYCS"].Substring(2), NumberStyles.AllowHexSpecifier);
                nNode.oProperties.nCTLRegister.nREG_A2B_SLOTFMT = ushort.Parse(ExportNodeParam["A2B_SLOTFMT"].Substring(2), NumberStyles.AllowHexSpecifier);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL = ushort.Parse(ExportNodeParam["CHIP_PLLCTL"].Substring(2), NumberStyles.AllowHexSpecifier);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 = ushort.Parse(ExportNodeParam["CHIP_PDMCTL2"].Substring(2), NumberStyles.AllowHexSpecifier);
                nNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS = ushort.Parse(ExportNodeParam["A2B_UPSLOTS"].Substring(2), NumberStyles.AllowHexSpecifier);
                nNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS = ushort.Parse(ExportNodeParam["A2B_DNSLOTS"].Substring(2), NumberStyles.AllowHexSpecifier);
                // Only bit 1 of I2CCFG is touched: "Enabled" sets it, any other value clears it,
                // and all other bits stay at their starting values.
                if (ExportNodeParam["A2B_I2CCFG_I2C_EN"] == "Enabled")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG |= (1 << 1);
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG & ~(1 << 1));
                }
                // DATCTL and CONTROL are also taken whole from their hex keys.
                nNode.oProperties.nCTLRegister.nREG_A2B_DATCTL = ushort.Parse(ExportNodeParam["A2B_DATCTL"].Substring(2), NumberStyles.AllowHexSpecifier);
                nNode.oProperties.nCTLRegister.nREG_A2B_CONTROL = ushort.Parse(ExportNodeParam["A2B_CONTROL"].Substring(2), NumberStyles.AllowHexSpecifier);
                // Each of the eight GPIO pins n (0 to 7) gets a block keyed by A2B_GPIO_DIRn that
                // edits bit n of GPIOIEN, GPIOOEN, PINTEN, PINTINV and GPIODAT. "Input" clears
                // both the input-enable and output-enable bits. "Interrupt" sets the input-enable
                // bit, clears output-enable, and then reads A2B_GPIO_IRQn and A2B_GPIO_IRQn_TYPE.
                if (ExportNodeParam["A2B_GPIO_DIR0"] == "Input")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & ~(1 << 0));
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & ~(1 << 0));
                }
                else if (ExportNodeParam["A2B_GPIO_DIR0"] == "Interrupt")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= (1 << 0);
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & ~(1 << 0));
                    // An IRQ value of "Enabled" sets the pin's PINTEN bit, and any other value
                    // clears it. An IRQ type of "Low" clears the pin's PINTINV bit, and any other
                    // type sets it. Pins 1 to 7 repeat this pattern on their own bit.
                    if (ExportNodeParam["A2B_GPIO_IRQ0"] == "Enabled")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= (1 << 0);
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & ~(1 << 0));
                    }
                    if (ExportNodeParam["A2B_GPIO_IRQ0_TYPE"] == "Low")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & ~(1 << 0));
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= (1 << 0);
                    }
                }
                else
                {
                    // For pin 0 the last branch is a plain else, so any DIR0 value other than
                    // "Input" or "Interrupt" makes the pin an output, and A2B_GPIO_OD0_VAL "High"
                    // sets its GPIODAT bit while anything else clears it. Pins 1 to 7 instead need
                    // the exact string "Slot_Selectn". A DIRn value that matches none of their
                    // three strings leaves all of that pin's bits unchanged.
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= (1 << 0);
                    if (ExportNodeParam["A2B_GPIO_OD0_VAL"] == "High")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= (1 << 0);
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & ~(1 << 0));
                    }
                }
                if (ExportNodeParam["A2B_GPIO_DIR1"] == "Input")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & ~(1 << 1));
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & ~(1 << 1));
                    // Pin 1 is linked to the CLK1 output: every recognized direction clears bit 7
                    // of CLK1CFG. The later CLK1CFG steps only OR bits in or clear bits 5 and 6,
                    // so bit 7 stays clear unless the computed CLK1 divider reaches it, which
                    // happens for frequency inputs of 258 or more.
                    nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG = (ushort)((int)nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG & ~(1 << 7));
                }
                else if (ExportNodeParam["A2B_GPIO_DIR1"] == "Interrupt")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= (1 << 1);
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & ~(1 << 1));
                    nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG = (ushort)((int)nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG & ~(1<<7));
                    if (ExportNodeParam["A2B_GPIO_IRQ1"] == "Enabled")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= (1 << 1);
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & ~(1 << 1));
                    }
                    if (ExportNodeParam["A2B_GPIO_IRQ1_TYPE"] == "Low")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & ~(1 << 1));
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= (1 << 1);
                    }
                }
                else if (ExportNodeParam["A2B_GPIO_DIR1"] == "Slot_Select1")
                {
                    // In the Slot_Select1 branch the output-enable bit is set and the input-enable
                    // bit is cleared. The matching branch for pins 2 to 7 sets output-enable but
                    // leaves the input-enable bit as it was.
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= (1 << 1);
                    nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG = (ushort)((int)nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG & ~(1<<7));
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & ~(1 << 1));
                    if (ExportNodeParam["A2B_GPIO_OD1_VAL"] == "High")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= (1 << 1);
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & ~(1 << 1));
                    }
                }
                if (ExportNodeParam["A2B_GPIO_DIR2"] == "Input")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & ~(1 << 2));
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & ~(1 << 2));
                    // Pin 2 mirrors pin 1 using CLK2CFG: each recognized direction clears that
                    // register's bit 7.
                    nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG = (ushort)((int)nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG & ~(1<<7));
                }
                else if (ExportNodeParam["A2B_GPIO_DIR2"] == "Interrupt")
                {
                    // The explicit OR with a cast gives the same result as |= on the other pins,
                    // setting bit 2.
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN | (1 << 2));
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & ~(1 << 2));
                    nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG = (ushort)((int)nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG & ~(1 << 7));
                    if (ExportNodeParam["A2B_GPIO_IRQ2"] == "Enabled")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= (1 << 2);
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & ~(1 << 2));
                    }
                    if (ExportNodeParam["A2B_GPIO_IRQ2_TYPE"] == "Low")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & ~(1 << 2));
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= (1 << 2);
                    }
                }
                else if (ExportNodeParam["A2B_GPIO_DIR2"] == "Slot_Select2")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= (1 << 2);
                    nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG = (ushort)((int)nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG & ~(1<<7));
                    if (ExportNodeParam["A2B_GPIO_OD2_VAL"] == "High")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= (1 << 2);
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & ~(1 << 2));
                    }
                }
                if (ExportNodeParam["A2B_GPIO_DIR3"] == "Input")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & ~(1 << 3));
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)( nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & ~(1 << 3));
                    // Pins 3 and 4 also clear one I2SCFG bit in every recognized direction: bit 0
                    // for pin 3 and bit 1 for pin 4.
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & ~(1 << 0));
                }
                else if (ExportNodeParam["A2B_GPIO_DIR3"] == "Interrupt")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= (1 << 3);
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & ~(1 << 3));
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & ~(1 << 0));
                    if (ExportNodeParam["A2B_GPIO_IRQ3"] == "Enabled")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= (1 << 3);
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & ~(1 << 3));
                    }
                    if (ExportNodeParam["A2B_GPIO_IRQ3_TYPE"] == "Low")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & ~(1 << 3));
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= (1 << 3);
                    }
                }
                else if (ExportNodeParam["A2B_GPIO_DIR3"] == "Slot_Select3")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= (1 << 3);
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & ~(1 << 0));
                    if (ExportNodeParam["A2B_GPIO_OD3_VAL"] == "High")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= (1 << 3);
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & ~(1 << 3));
                    }
                }
                if (ExportNodeParam["A2B_GPIO_DIR4"] == "Input")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & ~(1 << 4));
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & ~(1 << 4));
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & ~(1 << 1));
                }
                else if (ExportNodeParam["A2B_GPIO_DIR4"] == "Interrupt")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= (1 << 4);
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & ~(1 << 4));
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & ~(1 << 1));
                    if (ExportNodeParam["A2B_GPIO_IRQ4"] == "Enabled")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= (1 << 4);
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & ~(1 << 4));
                    }
                    if (ExportNodeParam["A2B_GPIO_IRQ4_TYPE"] == "Low")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & ~(1 << 4));
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= (1 << 4);
                    }
                }
                else if (ExportNodeParam["A2B_GPIO_DIR4"] == "Slot_Select4")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= (1 << 4);
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & ~(1 << 1));
                    if (ExportNodeParam["A2B_GPIO_OD4_VAL"] == "High")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= (1 << 4);
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & ~(1 << 4));
                    }
                }
                if (ExportNodeParam["A2B_GPIO_DIR5"] == "Input")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & ~(1 << 5));
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & ~(1 << 5));
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & ~(1 << 4));
                    // Pin 5 also clears I2SCFG bit 4 and PDMCTL bit 0, and pin 6 clears I2SCFG bit
                    // 5 and PDMCTL bit 2, in every recognized direction. The whole-register
                    // assignment of PDMCTL from A2B_PDMCTL near the end replaces these PDMCTL
                    // bits, so that key alone decides PDMCTL's final content.
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & ~(1 << 0));
                }
                else if (ExportNodeParam["A2B_GPIO_DIR5"] == "Interrupt")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= (1 << 5);
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & ~(1 << 5));
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & ~(1 << 4));
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & ~(1 << 0));
                    if (ExportNodeParam["A2B_GPIO_IRQ5"] == "Enabled")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= (1 << 5);
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & ~(1 << 5));
                    }
                    if (ExportNodeParam["A2B_GPIO_IRQ5_TYPE"] == "Low")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & ~(1 << 5));
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= (1 << 5);
                    }
                }
                else if (ExportNodeParam["A2B_GPIO_DIR5"] == "Slot_Select5")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= (1 << 5);
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & ~(1 << 4));
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & ~(1 << 0));
                    if (ExportNodeParam["A2B_GPIO_OD5_VAL"] == "High")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= (1 << 5);
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & ~(1 << 5));
                    }
                }
                if (ExportNodeParam["A2B_GPIO_DIR6"] == "Input")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & ~(1 << 6));
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & ~(1 << 6));
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & ~(1 << 5));
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & ~(1 << 2));
                }
                else if (ExportNodeParam["A2B_GPIO_DIR6"] == "Interrupt")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= (1 << 6);
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & ~(1 << 6));
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & ~(1 << 5));
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & ~(1 << 2));
                    if (ExportNodeParam["A2B_GPIO_IRQ6"] == "Enabled")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= (1 << 6);
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & ~(1 << 6));
                    }
                    if (ExportNodeParam["A2B_GPIO_IRQ6_TYPE"] == "Low")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & ~(1 << 6));
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= (1 << 6);
                    }
                }
                else if (ExportNodeParam["A2B_GPIO_DIR6"] == "Slot_Select6")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= (1 << 6);
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & ~(1 << 5));
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & ~(1 << 2));
                    if (ExportNodeParam["A2B_GPIO_OD6_VAL"] == "High")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= (1 << 6);
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & ~(1 << 6));
                    }
                }
                // Pin 7 has no linked register; its branches edit only bit 7 of the GPIO
                // registers.
                if (ExportNodeParam["A2B_GPIO_DIR7"] == "Input")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & ~(1 << 7));
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & ~(1 << 7));
                }
                else if (ExportNodeParam["A2B_GPIO_DIR7"] == "Interrupt")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= (1 << 7);
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & ~(1 << 7));
                    if (ExportNodeParam["A2B_GPIO_IRQ7"] == "Enabled")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= (1 << 7);
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & ~(1 << 7));
                    }
                    if (ExportNodeParam["A2B_GPIO_IRQ7_TYPE"] == "Low")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & ~(1 << 7));
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= (1 << 7);
                    }
                }
                else if (ExportNodeParam["A2B_GPIO_DIR7"] == "Slot_Select7")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= (1 << 7);
                    if (ExportNodeParam["A2B_GPIO_OD7_VAL"] == "High")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= (1 << 7);
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & ~(1 << 7));
                    }
                }
                // PINCFG bit 0 follows the GPIO0 crossover setting ("Enabled" sets it). Bits 4 and
                // 5 are set when the GPIO4 or GPIO5 data type is exactly "CMOS" and cleared
                // otherwise.
                if (ExportNodeParam["I2S_CHIP_GPIO0_CROSS_EN"] == "Enabled")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG |= (1 << 0);
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG & ~(1 << 0));
                }
                if (ExportNodeParam["I2S_CHIP_GPIO4_SDATA_TYPE"] == "CMOS")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG |= (1 << 4);
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG & ~(1 << 4));
                }
                if (ExportNodeParam["I2S_CHIP_GPIO5_SDATA_TYPE"] == "CMOS")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG |= (1 << 5);
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG & ~(1 << 5));
                }
                // Each INTMSK0 key sets its bit when "Enabled" and clears it otherwise, using bits
                // 0 to 6 in the order listed. With all seven enabled, bits 0 to 6 read 0x7F, and
                // bit 7 and above keep their starting values.
                if (ExportNodeParam["A2B_INTMSK0_BECCMP"] == "Enabled")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= (1 << 0);
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & ~(1 << 0));
                }
                if (ExportNodeParam["A2B_INTMSK0_SPDG"] == "Enabled")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= (1 << 1);
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & ~(1 << 1));
                }
                if (ExportNodeParam["A2B_INTMSK0_SRF"] == "Enabled")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= (1 << 2);
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & ~(1 << 2));
                }
                if (ExportNodeParam["A2B_INTMSK0_SPER"] == "Enabled")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= (1 << 3);
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & ~(1 << 3));
                }
                if (ExportNodeParam["A2B_INTMSK0_MSTRLV"] == "Enabled")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= (1 << 4);
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & ~(1 << 4));
                }
                if (ExportNodeParam["A2B_INTMSK0_PLLLK"] == "Enabled")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= (1 << 5);
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & ~(1 << 5));
                }
                if (ExportNodeParam["A2B_INTMSK0_MSTRLK"] == "Enabled")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= (1 << 6);
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & ~(1 << 6));
                }

                // INTMSK1 follows the same rule with bits 0 to 7, so eight enabled keys give 0xFF
                // in the low byte.
                if (ExportNodeParam["A2B_INTMSK1_SRFERRCP"] == "Enabled")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= (1 << 0);
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & ~(1 << 0));
                }
                if (ExportNodeParam["A2B_INTMSK1_HDCNDL"] == "Enabled")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= (1 << 1);
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & ~(1 << 1));
                }
                if (ExportNodeParam["A2B_INTMSK1_CRCERR"] == "Enabled")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= (1 << 2);
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & ~(1 << 2));
                }
                if (ExportNodeParam["A2B_INTMSK1_BCRCERR"] == "Enabled")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= (1 << 3);
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & ~(1 << 3));
                }
                if (ExportNodeParam["A2B_INTMSK1_DDNERR"] == "Enabled")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= (1 << 4);
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & ~(1 << 4));
                }
                if (ExportNodeParam["A2B_INTMSK1_SLVDAT"] == "Enabled")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= (1 << 5);
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & ~(1 << 5));
                }
                if (ExportNodeParam["A2B_INTMSK1_I2CFAIL"] == "Enabled")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= (1 << 6);
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & ~(1 << 6));
                }
                if (ExportNodeParam["A2B_INTMSK1_UARTERR"] == "Enabled")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= (1 << 7);
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & ~(1 << 7));
                }

                // INTMSK2 is filled out of bit order: BERR is bit 1, ERR bit 0, PWRF bit 2 and
                // GPIOF bit 3. The four edits touch different bits, so their order does not change
                // the result.
                if (ExportNodeParam["A2B_INTMSK2_BERR"] == "Enabled")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 |= (1 << 1);
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 & ~(1 << 1));
                }
                if (ExportNodeParam["A2B_INTMSK2_ERR"] == "Enabled")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 |= (1 << 0);
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 & ~(1 << 0));
                }
                if (ExportNodeParam["A2B_INTMSK2_PWRF"] == "Enabled")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 |= (1 << 2);
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 & ~(1 << 2));
                }
                if (ExportNodeParam["A2B_INTMSK2_GPIOF"] == "Enabled")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 |= (1 << 3);
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 & ~(1 << 3));
                }
                // The three lookup tables all hold one-hot values where index n equals 1 << n; for
                // example index 5 holds 32. They are typed uint and narrowed to ushort where used,
                // which keeps each of the eight values unchanged.
                uint[] enableBits = new uint[8];
                uint[] invertBits = new uint[8];
                uint[] slotBits = new uint[8];
                ushort[] gpiodMasks = new ushort[8];
                enableBits[0] = 1u;
                enableBits[1] = 2u;
                enableBits[2] = 4u;
                enableBits[3] = 8u;
                enableBits[4] = 16u;
                enableBits[5] = 32u;
                enableBits[6] = 64u;
                enableBits[7] = 128u;
                invertBits[0] = 1u;
                invertBits[1] = 2u;
                invertBits[2] = 4u;
                invertBits[3] = 8u;
                invertBits[4] = 16u;
                invertBits[5] = 32u;
                invertBits[6] = 64u;
                invertBits[7] = 128u;
                slotBits[0] = 1u;
                slotBits[1] = 2u;
                slotBits[2] = 4u;
                slotBits[3] = 8u;
                slotBits[4] = 16u;
                slotBits[5] = 32u;
                slotBits[6] = 64u;
                slotBits[7] = 128u;
                // The eight per-pin slot masks are copied into a local array so the loop can index
                // them by pin number. Changes to gpiodMasks have no effect on the node until they
                // are written back after the loop.
                gpiodMasks[0] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD0MSK;
                gpiodMasks[1] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD1MSK;
                gpiodMasks[2] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD2MSK;
                gpiodMasks[3] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD3MSK;
                gpiodMasks[4] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD4MSK;
                gpiodMasks[5] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD5MSK;
                gpiodMasks[6] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD6MSK;
                gpiodMasks[7] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD7MSK;
                // For each GPIOD pin j the loop reads GPIOD{j}, GPIOD{j}_INVERT and the eight slot
                // keys GPIOD{j}_S0 to GPIOD{j}_S7, 80 keys in all. The enable and invert flags set
                // or clear bit j of GPIODEN and GPIODINV, and slot key k sets or clears bit k of
                // pin j's mask.
                for (int j = 0; j < 8; j++)
                {
                    if (ExportNodeParam["GPIOD"+j.ToString()] == "Enabled")
                    { 
                        nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODEN |= (ushort)enableBits[j];
                    }
                    else
                    {
                        nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODEN = (ushort)(nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODEN & ~(ushort)enableBits[j]);
                    }
                    if (ExportNodeParam["GPIOD"+j.ToString()+"_INVERT"] == "Enabled")
                    {
                        nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODINV |= (ushort)invertBits[j];
                    }
                    else
                    {
                        nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODINV = (ushort)(nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODINV & ~(ushort)invertBits[j]);
                    }
                    for (int k = 0; k < 8; k++)
                    {
                        // For example, if GPIOD2_S0 and GPIOD2_S3 are "Enabled" and the other six
                        // slot keys are not, pin 2's low byte ends as 0x09 whatever its starting
                        // value was. The upper byte of that mask is not touched.
                        if (ExportNodeParam["GPIOD"+j.ToString()+"_S"+k.ToString()] == "Enabled")
                        {
                            gpiodMasks[j] |= (ushort)slotBits[k];
                        }
                        else
                        {
                            // (ushort)slotBits[k] is narrowed first; ~ then promotes it to an int
                            // with every other bit set, so the AND clears only bit k. For example
                            // k = 2 gives ~4 = -5, and 0x00FF becomes 0x00FB.
                            gpiodMasks[j] = (ushort)(gpiodMasks[j] & (~(ushort)slotBits[k]));
                        }
                    }
                }
                // The masks are stored only after the whole loop finishes. An exception partway
                // through therefore leaves all eight node masks at their starting values, even
                // though GPIODEN and GPIODINV may already be partly updated.
                nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD0MSK = gpiodMasks[0];
                nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD1MSK = gpiodMasks[1];
                nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD2MSK = gpiodMasks[2];
                nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD3MSK = gpiodMasks[3];
                nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD4MSK = gpiodMasks[4];
                nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD5MSK = gpiodMasks[5];
                nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD6MSK = gpiodMasks[6];
                nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD7MSK = gpiodMasks[7];

                // "Enabled" sets bit 5 of CLK1CFG, and any other value leaves bit 5 at its
                // starting value.
                if (ExportNodeParam["CHIP_CLK1_OE"] == "Enabled")
                {
                    nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG |= (1 << 5);
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG |= (0 << 5);
                }
                // CHIP_CLK1_FREQ is parsed as decimal, not hex, and turned into a divider by value
                // / 2 - 1 with integer division, then ORed into CLK1CFG; for example "8" gives 3
                // and "5" gives 1. Results up to 31 (inputs up to 65) stay in bits 0 to 4, while
                // larger inputs also set higher bits. An input of "0" or "1" gives 0 - 1, which
                // without overflow checking wraps to 4294967295 and ORs in 0xFFFF after the ushort
                // cast. A negative or non-numeric string throws and ends the import.
                nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG |= (ushort)((Convert.ToUInt32(ExportNodeParam["CHIP_CLK1_FREQ"]) / 2) - 1);
                // The follow setting sets bit 6 when "Enabled" and clears it otherwise. It runs
                // after the divider OR, so clearing it also removes a bit 6 that a large divider
                // had set.
                if (ExportNodeParam["CHIP_CLK1_FOLLOW_44.1/48KHz"] == "Enabled")
                {
                    nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG |= (1 << 6);
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG & ~(1 << 6));
                }
                // CLK2 repeats the CLK1 steps on CLK2CFG, except that a value other than "Enabled"
                // clears bit 5 instead of leaving it. The divider OR after it can still set bit 5
                // again for inputs above 65, and the same wrap on "0" or "1" applies to
                // CHIP_CLK2_FREQ.
                if (ExportNodeParam["CHIP_CLK2_OE"] == "Enabled")
                {
                    nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG |= (1 << 5);
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG & ~(1 << 5));
                }
                nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG |= (ushort)((Convert.ToUInt32(ExportNodeParam["CHIP_CLK2_FREQ"]) / 2) - 1);
                if (ExportNodeParam["CHIP_CLK2_FOLLOW_44.1/48KHz"] == "Enabled")
                {
                    nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG |= (1 << 6);
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG & ~(1 << 6));
                }

                // These final assignments overwrite each listed register entirely. Some keys
                // differ from the register names: CHIP_ERRMGMT feeds ERRMGMT, NODE_A2B_RAISE feeds
                // RAISE and A2B_BMMCFG feeds BMMCFG.
                nNode.oProperties.nCTLRegister.nREG_A2B_SWCTL = ushort.Parse(ExportNodeParam["A2B_SWCTL"].Substring(2), NumberStyles.AllowHexSpecifier);
                // This full assignment comes after the GPIO5 and GPIO6 branches, so the bits they
                // cleared in PDMCTL are replaced by the parsed value; for example "0x05" leaves
                // bits 0 and 2 set.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = ushort.Parse(ExportNodeParam["A2B_PDMCTL"].Substring(2), NumberStyles.AllowHexSpecifier);
                nNode.oProperties.nPRBSRegister.nREG_A2B_TESTMODE = ushort.Parse(ExportNodeParam["A2B_TESTMODE"].Substring(2), NumberStyles.AllowHexSpecifier);
                nNode.oProperties.nINTRegister.nREG_A2B_BECCTL = ushort.Parse(ExportNodeParam["A2B_BECCTL"].Substring(2), NumberStyles.AllowHexSpecifier);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_ERRMGMT = ushort.Parse(ExportNodeParam["CHIP_ERRMGMT"].Substring(2), NumberStyles.AllowHexSpecifier);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STEST = ushort.Parse(ExportNodeParam["A2B_I2STEST"].Substring(2), NumberStyles.AllowHexSpecifier);
                nNode.oProperties.nINTRegister.nREG_A2B_GENERR = ushort.Parse(ExportNodeParam["A2B_GENERR"].Substring(2), NumberStyles.AllowHexSpecifier);
                nNode.oProperties.nINTRegister.nREG_A2B_RAISE = ushort.Parse(ExportNodeParam["NODE_A2B_RAISE"].Substring(2), NumberStyles.AllowHexSpecifier);
                nNode.oProperties.nCTLRegister.nREG_AD242X0_BMMCFG = ushort.Parse(ExportNodeParam["A2B_BMMCFG"].Substring(2), NumberStyles.AllowHexSpecifier);

                // This runs last, and only when every earlier step succeeded, because any
                // exception skips straight to the catch. It receives the same dictionary and the
                // node by reference, so it sees the node exactly as built above.
                A2bSdk.Utility.ExportImportUtility.PopulateDemeterRegFromDic(ExportNodeParam, ref nNode);

            }
            catch
            {
                // The catch takes every exception type, so a missing key, a bad number and an
                // out-of-range index all end here alike. Fields assigned before the failure keep
                // their new values, and everything after keeps its starting or earlier value. Only
                // this fixed message is shown, with sdkEvents passed to the SDK's MessageBox.Show;
                // no exception detail is kept.
                A2bSdk.Utility.MessageBox.Show("Import complete.But not all context were imported.\r\nTo check what's missing, run xml check tool.\r\n", "Import XML", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, sdkEvents);
            }
            
            // Both the success path and the catch reach this same value, so a caller cannot learn
            // from the result whether the import was partial.
            return 1;
        }
    }
}
