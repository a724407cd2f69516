/*
 * Converts a dictionary of exported settings, keyed "a1", "a2" and so on, into the register values
 * and policy fields of one main node of the 242x family. The node's properties object is replaced
 * first, and the part number is turned into a string that decides which part-specific keys are
 * read. The keys are then read in a fixed order: hex strings are parsed into whole registers, and
 * option strings become single bits that are set or cleared on those registers. Because later
 * steps can assign a whole register, such as PDMCTL or PLLCTL, they replace bits chosen earlier
 * for those parts. A missing key or an unparsable number stops the work at that point and shows an
 * import message; the method returns 1 in every case.
 */
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.Utility;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using static DortaTor.A2bSdk.ImportExport.A2bExportManager;

namespace DortaTor.A2bSdk.ImportExport
{
    public static partial class MainNode_242x_Imex
    {

        /// <summary>
        /// Fills nNode from ExportNodeParam. The return value is always 1, even when the catch
        /// runs, so a caller cannot use it to tell success from failure. sdkEvents is only passed
        /// along to the error message box.
        /// </summary>
        public static int UpdateMainNode(Dictionary<string, string> ExportNodeParam, ref ADI_A2B_NODE nNode, A2bSdkEvents sdkEvents)
        {
            // Loop counter for the eight custom node-ID GPIO values read further down.
            int                         i;

            // Every later |= and &= works on this fresh object, so bits start from whatever the
            // ADI_A2B_NODE_PROPERTIES constructor sets and nothing carries over from the node's
            // earlier properties. This happens before the try block, so a failed import still
            // leaves the node holding the new, partly filled object.
            nNode.oProperties = new ADI_A2B_NODE_PROPERTIES();
            try 
            { 


            // The enum name of the part, such as "242_X0" or "241_10", gates the part-specific
            // keys a86 and a134 to a146 near the end.
            String s = nNode.Policy.ePartNum.ToString();

            // Each hex key is expected to carry a two-character prefix such as "0x", which
            // Substring(2) drops before the hex parse; "0x1F" becomes "1F", which is 31. A value
            // shorter than two characters, or one that does not fit 16 bits, throws and ends in
            // the catch.
            nNode.oProperties.nIDRegister.nREG_A2B_VENDOR = UInt16.Parse(ExportNodeParam["a1"].Substring(2), NumberStyles.AllowHexSpecifier);
            // The literal "Not Undefined" keeps only the low byte of the version register and
            // records the same text as the version string. Any other value must be a prefixed hex
            // number, and in that case sVersionNum is not touched.
            if (ExportNodeParam["a2"] == "Not Undefined")
            {
                nNode.oProperties.nIDRegister.nREG_A2B_VERSION &= 0x00FF;
                nNode.Policy.sVersionNum = "Not Undefined";
            }
            else
            {
                nNode.oProperties.nIDRegister.nREG_A2B_VERSION = UInt16.Parse(ExportNodeParam["a2"].Substring(2), NumberStyles.AllowHexSpecifier);
            }
            nNode.oProperties.nIDRegister.nREG_A2B_PRODUCT = UInt16.Parse(ExportNodeParam["a3"].Substring(2), NumberStyles.AllowHexSpecifier);
            nNode.oProperties.nIDRegister.nREG_A2B_CAPABILITY = UInt16.Parse(ExportNodeParam["a4"].Substring(2), NumberStyles.AllowHexSpecifier);

            // The key describes whether authentication is enabled, so its value is negated here to
            // fill the "ignore" flag: an enabled setting gives false.
            nNode.Policy.bIgnoreNodeAuthentication = !Convert.ToBoolean(A2bExportManager.function_ReverseEnableDisable(ExportNodeParam["a5"]));

            // The custom node-ID settings from a7 to a13 are read whether or not a6 enables the
            // feature, so these keys must be present and well formed even when it is off.
            nNode.Policy.oCustomNodeID.bEnableNodeId = Convert.ToBoolean(A2bExportManager.function_ReverseEnableDisable(ExportNodeParam["a6"]));
                nNode.Policy.oCustomNodeID.nMemDevAddr = byte.Parse(
                                    ExportNodeParam["a7"].Substring(2), NumberStyles.AllowHexSpecifier);
                // The node ID is stored as the ASCII bytes of the text itself and is not
                // hex-parsed. Characters outside ASCII are encoded as '?' by Encoding.ASCII.
                nNode.Policy.oCustomNodeID.NodeId = Encoding.ASCII.GetBytes(ExportNodeParam["a8"]);
                nNode.Policy.oCustomNodeID.nNodeIdLen = Int32.Parse(ExportNodeParam["a9"].Substring(2), NumberStyles.AllowHexSpecifier);
                nNode.Policy.oCustomNodeID.nMemDevAddrWidth = Int32.Parse(ExportNodeParam["a10"].Substring(2), NumberStyles.AllowHexSpecifier);
                nNode.Policy.oCustomNodeID.nMemAddr = UInt32.Parse(ExportNodeParam["a11"].Substring(2), NumberStyles.AllowHexSpecifier);
                nNode.Policy.oCustomNodeID.nMaxTimeOut = Int32.Parse(ExportNodeParam["a12"].Substring(2), NumberStyles.AllowHexSpecifier);
                nNode.Policy.oCustomNodeID.nRetryCnt = Int32.Parse(ExportNodeParam["a13"].Substring(2), NumberStyles.AllowHexSpecifier);

            // The three read-source flags come from a15, a16 and a14, each compared against one
            // exact string. Anything else, including a different letter case, sets the flag to
            // false, and more than one flag can end up true.
            if (ExportNodeParam["a15"] == "Memory")
                nNode.Policy.oCustomNodeID.bReadFromMem = true;
            else
                nNode.Policy.oCustomNodeID.bReadFromMem = false;

            if (ExportNodeParam["a16"] == "GPIO")
                nNode.Policy.oCustomNodeID.bReadFromGpio = true;
            else
                nNode.Policy.oCustomNodeID.bReadFromGpio = false;

            // Reads the keys "a170_gpio" through "a177_gpio" into aGpioVal[0..7], so aGpioVal must
            // hold at least eight entries.
            for (i = 0; i < 8; ++i )
                nNode.Policy.oCustomNodeID.aGpioVal[i] = A2bExportManager.function_ReverseHighLow(ExportNodeParam["a17" + i.ToString() + "_gpio"]);

            if (ExportNodeParam["a14"] == "Mailbox") 
                nNode.Policy.oCustomNodeID.bReadFromMailbox = true;
            else
                nNode.Policy.oCustomNodeID.bReadFromMailbox = false;

            // The a18 format string picks a code from 0 to 7 that is ORed into bits 0 to 2 of
            // I2SGCFG. An unrecognised string falls through to 7. Because the code is only ORed
            // in, bits already set in that field stay set; "I2S" ORs zero and changes nothing.
            if (ExportNodeParam["a18"] == "I2S")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x00;
                else if (ExportNodeParam["a18"] == "PDM16")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x01;
                else if (ExportNodeParam["a18"] == "PDM8")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x02;
                else if (ExportNodeParam["a18"] == "PDM desirmnr OFF (single)")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x03;
                else if (ExportNodeParam["a18"] == "PCM16")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x04;
                else if (ExportNodeParam["a18"] == "PCM8")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x05;
                else if (ExportNodeParam["a18"] == "TDM20")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x06;
                else
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x07;
                // "rising edge" sets bit 4 (0x10) of I2SGCFG. Any other value ORs zero, which
                // leaves bit 4 as it already was.
                if (ExportNodeParam["a19"] == "rising edge") 
                        nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x10;
                else
                        nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x00;

            // Bit 5 (0x20) of I2SGCFG is cleared only for "Low valid flag" and set for every other
            // value.
            if (ExportNodeParam["a21"] == "Low valid flag") 
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG &= 0xFFDF;
            else
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x0020;

            // Bit 7 (0x80) of I2SGCFG is cleared for "Disable Output" and set otherwise.
            if (ExportNodeParam["a22"] == "Disable Output")
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG &= 0xFF7F;
            else
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x0080;

            // For the _reverseVal keys the sense flips: "Disable Output" here sets bit 6 (0x40) of
            // I2SGCFG, and any other value clears it.
            if (ExportNodeParam["a23_reverseVal"] == "Disable Output") 
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x0040;
            else
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG &= 0xFFBF;

            // Same reversed sense for bit 3 (0x08) of I2SGCFG.
            if (ExportNodeParam["a24_reverseVal"] == "Disable Output")
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x0008;
            else
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG &= 0xFFF7;

            // I2SCFG bit 3 (0x08) is cleared on "Disable Output" even though the key is a
            // _reverseVal one. Set-versus-clear is chosen per key, so check each block on its own
            // before reusing a pattern.
            if (ExportNodeParam["a25_reverseVal"] == "Disable Output") 
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= 0xFFF7;
            else
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 0x0008;

            // I2SCFG bit 7 (0x80) follows the same clear-on-"Disable Output" rule as the line
            // above.
            if (ExportNodeParam["a26_reverseVal"] == "Disable Output") 
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= 0xFF7F;
            else
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 0x0080;

            // I2SCFG bits 2 (0x04) and, in the next block, 6 (0x40) are set on "Disable Output"
            // and cleared otherwise.
            if (ExportNodeParam["a27_reverseVal"] == "Disable Output") 
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 0x0004;
            else
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= 0xFFFB;

            if (ExportNodeParam["a28_reverseVal"] == "Disable Output")
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 0x0040;
            else
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= 0xFFBF;


            // Only the low six bits of the parsed value are kept, then ORed in; for example "0x45"
            // gives 0x45 & 0x3F = 0x05. Bits 6 and 7 of the offset registers are set by the a31
            // and a32 keys below instead.
            nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET |= (UInt16)(UInt16.Parse(ExportNodeParam["a29"].Substring(2),
                                NumberStyles.AllowHexSpecifier) & 0x003F);
            nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRXOFFSET |= (UInt16)(UInt16.Parse(ExportNodeParam["a30"].Substring(2),
                                NumberStyles.AllowHexSpecifier) & 0x003F);

            // These two keys set bits 7 (0x80) and 6 (0x40) of I2STXOFFSET on "Disable Output" and
            // clear them otherwise. They run after the offset OR, so they always decide those two
            // bits.
            if (ExportNodeParam["a31_reverseVal"] == "Disable Output")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET |= 0x0080;
            else
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET &= 0xFF7F;

            if (ExportNodeParam["a32_reverseVal"] == "Disable Output")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET |= 0x0040;
            else
                   nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET &= 0xFFBF;

            // Each of the five justification keys controls one I2SRRCTL bit, in the order bit 0,
            // bit 6, bit 1, bit 4 and bit 5. "MSB" clears the bit and any other text sets it.
            if (ExportNodeParam["a33_justification"] == "MSB")
                    nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL &= 0xFFFE;
            else
                    nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL |= 0x0001;

            if (ExportNodeParam["a34_justification"] == "MSB") 
                    nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL &= 0xFFBF;
            else 
                    nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL |= 0x0040;

            if (ExportNodeParam["a35_justification"] == "MSB")
                    nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL &= 0xFFFD;
            else
                    nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL |= 0x0002;

            if (ExportNodeParam["a36_justification"] == "MSB")
                    nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL &= 0xFFEF;
            else
                    nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL |= 0x0010;


            if (ExportNodeParam["a37_justification"] == "MSB") 
                    nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL &= 0xFFDF;
            else 
                    nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL |= 0x0020;

            // RESPCYCS and SLOTFMT are assigned whole from their hex keys, replacing the register
            // value rather than merging bits into it.
            nNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS = UInt16.Parse(ExportNodeParam["a41"].Substring(2), NumberStyles.AllowHexSpecifier);

            nNode.oProperties.nCTLRegister.nREG_A2B_SLOTFMT = UInt16.Parse(ExportNodeParam["a46"].Substring(2),
                                    NumberStyles.AllowHexSpecifier);

            // "Double Edge" clears PLLCTL bit 2 (0x04) and any other value sets it.
            if (ExportNodeParam["a47"] == "Double Edge") 
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL &= 0xFFFB;
               else 
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL |= 0x0004;

            // a48 ORs 0, 1 or 2 into PLLCTL bits 0 and 1: "256" gives 0, "512" gives 1, and any
            // other text gives 2. For parts 242_10 and 241_01 the whole register is replaced later
            // from a143.
            if (ExportNodeParam["a48"] == "256")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL |= 0x0000;
            else if (ExportNodeParam["a48"] == "512")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL |= 0x0001;
            else
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL |= 0x0002;

            // Upstream and downstream slot counts are assigned whole from hex keys a44 and a45.
            nNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS = UInt16.Parse(ExportNodeParam["a44"].Substring(2),
                                NumberStyles.AllowHexSpecifier);

            nNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS = UInt16.Parse(ExportNodeParam["a45"].Substring(2),
                                NumberStyles.AllowHexSpecifier);

            // I2CCFG bit 1 (0x02) is set on "Disable Output" and cleared otherwise.
            if (ExportNodeParam["a49_justification"] == "Disable Output") 
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG |= 0x0002;
            else
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG &= 0xFFFD;

            nNode.oProperties.nCTLRegister.nREG_A2B_DATCTL = UInt16.Parse(ExportNodeParam["a50"].Substring(2),
                                NumberStyles.AllowHexSpecifier);

            // The pin blocks that follow each handle one GPIO bit in the same way. "Not Used"
            // clears both input and output enable. "Input" sets input enable and clears output
            // enable, then takes the interrupt enable and inversion bits from the next two keys.
            // The remaining case sets output enable and takes the data bit from a "Low"/other key.
            // Pin 0 uses mask 0x0001 and keys a53 to a56.
            if (ExportNodeParam["a53"] == "Not Used") { 
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN &= 0xFFFE;
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= 0xFFFE ;
            } else if (ExportNodeParam["a53"] == "Input")
            { 
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x0001;
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= 0xFFFE ;

                    // The interrupt enable bit is set when this key reads "Output (General)", and
                    // the inversion bit is cleared on "Disable Output". These two keys are read
                    // only in the Input branch.
                    if (ExportNodeParam["a54"] == "Output (General)")
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x0001;
                    else
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN &= 0xFFFE;

                    if (ExportNodeParam["a55_reverseVal"] == "Disable Output")
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV &= 0xFFFE;
                    else
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x0001;

            }
            else
            { 
                    // Any a53 value other than "Not Used" or "Input" counts as output. This branch
                    // does not touch GPIOIEN, so an input-enable bit set earlier stays as it was.
                    // "Low" sets the GPIODAT bit and anything else clears it.
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x0001;
                    if (ExportNodeParam["a56"] == "Low") 
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x0001;
                    else 
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT &= 0xFFFE;
            }


            // Pin 1 (mask 0x0002, keys a57 to a60) also drives CLK1CFG bit 7 (0x80). Every named
            // choice clears that bit, and only an unrecognised a57 value sets it, with both GPIO
            // enables cleared.
            if (ExportNodeParam["a57"] == "Not Used")
            { 
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN &= 0xFFFD;
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= 0xFFFD;
                    nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG &= 0xFF7F;
            }
            else if (ExportNodeParam["a57"] == "Input")
            { 
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x0002;
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= 0xFFFD;
                    nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG &= 0xFF7F;

                    // Same Input handling as pin 0, moved to bit 1: a58 sets PINTEN and a59 clears
                    // PINTINV on "Disable Output".
                    if (ExportNodeParam["a58"] == "Output (General)")
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x0002;
                    else
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN &= 0xFFFD;

                    if (ExportNodeParam["a59_reverseVal"] == "Disable Output")
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV &= 0xFFFD;
                    else
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x0002;
            }
            else if (ExportNodeParam["a57"] == "Output(External Clock)")
            { 
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN &= 0xFFFD;
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x0002;
                    nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG &= 0xFF7F;

                    // "Low" sets GPIODAT bit 1 and anything else clears it.
                    if (ExportNodeParam["a60"] == "Low")
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x0002;
                    else 
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT &= 0xFFFD;
            }
            else
            { 
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN &= 0xFFFD;
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= 0xFFFD;
                    nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG |= 0x0080;
            }


            // Pin 2 (mask 0x0004, keys a61 to a64) pairs with CLK2CFG bit 7 in the same way.
            if (ExportNodeParam["a61"] == "Not Used") { 
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN &= 0xFFFB;
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= 0xFFFB;
                    nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG &= 0xFF7F;
            } else if (ExportNodeParam["a61"] == "Input")
            { 
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x0004;
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= 0xFFFB;
                    nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG &= 0xFF7F;

                    if (ExportNodeParam["a62"] == "Output (General)")
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x0004;
                    else
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN &= 0xFFFB;

                    if (ExportNodeParam["a63_reverseVal"] == "Disable Output") 
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV &= 0xFFFB;
                    else 
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x0004;
            }
            else if (ExportNodeParam["a61"] == "Output(External Clock)")
            {
                    // Unlike pin 1, this output branch sets only the output enable and leaves
                    // GPIOIEN bit 2 as it was.
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x0004;
                    nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG &= 0xFF7F;

                    if (ExportNodeParam["a64"] == "Low")
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x0004;
                    else
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT &= 0xFFFB;
            }
            else
                    nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG |= 0x0080;


            // Pin 3 (mask 0x0008, keys a65 to a68) pairs with I2SCFG bit 0. The named choices
            // clear that bit, and the fallback sets it without changing the GPIO enables.
            if (ExportNodeParam["a65"] == "Not Used")
            { 
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN &= 0xFFF7;
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= 0xFFF7;
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= 0xFFFE ;
            } else if (ExportNodeParam["a65"] == "Input")
            { 
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x0008;
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= 0xFFF7 ;
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= 0xFFFE;

                    if (ExportNodeParam["a66"] == "Output (General)")
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x0008;
                    else
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN &= 0xFFF7;

                    if (ExportNodeParam["a67_reverseVal"] == "Disable Output")
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV &= 0xFFF7;
                    else
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x0008;

            }
            else if (ExportNodeParam["a65"] == "Output(External Clock)")
            {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x0008;
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= 0xFFFE ;

                    if (ExportNodeParam["a68"] == "Low")
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x0008;
                    else 
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT &= 0xFFF7;
            }
            else
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 0x0001;

            // Pin 4 (mask 0x0010, keys a69 to a72) pairs with I2SCFG bit 1, using the same layout
            // as pin 3.
            if (ExportNodeParam["a69"] == "Not Used")
            {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN &= 0xFFEF;
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= 0xFFEF;
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= 0xFFFD;
            }
            else if (ExportNodeParam["a69"] == "Input")
            { 
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x0010;
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= 0xFFEF;
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= 0xFFFD;

                    if (ExportNodeParam["a70"] == "Output (General)")
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x0010;
                    else
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN &= 0xFFEF;

                    if (ExportNodeParam["a71_reverseVal"] == "Disable Output")
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV &= 0xFFEF;
                    else
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x0010;

            }
            else if (ExportNodeParam["a69"] == "Output(External Clock)")
            {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x0010;
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= 0xFFFD;

                    if (ExportNodeParam["a72"] == "Low") 
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x0010;
                    else 
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT &= 0xFFEF;
            }
            else
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 0x0002;

            // Pin 5 (mask 0x0020, keys a73 to a76) has two shared functions: I2SCFG bit 4 and
            // PDMCTL bit 0. The GPIO choices clear both. For parts 241_10, 242_10, 241_01 and
            // 242_X0, PDMCTL is later replaced whole from a134.
            if (ExportNodeParam["a73"] == "Not Used")
            { 
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN &= 0xFFDF;
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= 0xFFDF;
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= 0xFFEF;
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL &= 0xFFFE;
            }
            else
                if (ExportNodeParam["a73"] == "Input")
                { 
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x0020;
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= 0xFFDF;
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= 0xFFEF;
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL &= 0xFFFE;

                    if (ExportNodeParam["a74"] == "Output (General)")
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x0020;
                    else
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN &= 0xFFDF;

                    if (ExportNodeParam["a75_reverseVal"] == "Disable Output")
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV &= 0xFFDF;
                    else
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x0020;
                }
                else
                    if (ExportNodeParam["a73"] == "Output(External Clock)")
                    { 
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x0020;
                        nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= 0xFFEF;
                        nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL &= 0xFFFE;
                        if (ExportNodeParam["a76"] == "Low")
                            nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x0020;
                        else
                            nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT &= 0xFFDF;
                    }
                    else
                        if (ExportNodeParam["a73"] == "PDM Clock")
                        { 
                            nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 0x0010;
                            nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL &= 0xFFFE;
                        } else
                            nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0x0001;

            // Pin 6 (mask 0x0040, keys a77 to a80) pairs with I2SCFG bit 5 and PDMCTL bit 2,
            // following the same four-way-plus-fallback pattern as pin 5.
            if (ExportNodeParam["a77"] == "Not Used")
            { 
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN &= 0xFFBF;
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= 0xFFBF;
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= 0xFFDF;
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL &= 0xFFFB;
            } else
                if (ExportNodeParam["a77"] == "Input")
                { 
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x0040;
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= 0xFFBF;
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= 0xFFDF;
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL &= 0xFFFB;

                    if (ExportNodeParam["a78"] == "Output (General)")
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x0040;
                    else
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN &= 0xFFBF;

                    if (ExportNodeParam["a79_reverseVal"] == "Disable Output")
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV &= 0xFFBF;
                    else
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x0040;

                }
                else
                    if (ExportNodeParam["a77"] == "Output(External Clock)")
                    { 
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x0040;
                        nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= 0xFFDF;
                        nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL &= 0xFFFB;

                        if (ExportNodeParam["a80"] == "Low")
                            nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x0040;
                        else
                            nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT &= 0xFFBF;
                    }
                    else
                        if (ExportNodeParam["a77"] == "PCM Sync")
                        { 
                            nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 0x0020;
                            nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL &= 0xFFFB;
                        }
                        else
                        {
                            nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0x0004;
                        }

            // Pin 7 (mask 0x0080, keys a81 to a84) has no shared function, so every value other
            // than "Not Used" or "Input" takes the output branch.
            if (ExportNodeParam["a81"] == "Not Used") 
            {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN &= 0xFF7F;
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= 0xFF7F ;
            } else
                    if (ExportNodeParam["a81"] == "Input")
                    { 
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x0080;
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= 0xFF7F ;

                        if (ExportNodeParam["a82"] == "Output (General)")
                            nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x0080;
                        else
                            nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN &= 0xFF7F;

                        if (ExportNodeParam["a83_reverseVal"] == "Disable Output")
                            nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV &= 0xFF7F;
                        else
                            nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x0080;

                    } else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x0080;
                        if (ExportNodeParam["a84"] == "Low")
                            nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x0080;
                        else
                            nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT &= 0xFF7F;

                    }


            // PINCFG bit 0 is set when a85 is "Low".
            if (ExportNodeParam["a85"] == "Low") 
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG |= 0x0001;
            else
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG &= 0xFFFE;

            // a86 is read only for part 242_X0. For the other parts the key may be absent and
            // PINCFG bit 3 keeps its initial value.
            if (s == "242_X0")
                if (ExportNodeParam["a86"] == "Low")
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG |= 0x0008;
                else
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG &= 0xFFF7;

            // PINCFG bits 4 (a87) and 5 (a88) are set on "Single Ended" and cleared otherwise.
            if (ExportNodeParam["a87"] == "Single Ended") 
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG |= 0x0010;
            else
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG &= 0xFFEF;

            if (ExportNodeParam["a88"] == "Single Ended") 
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG |= 0x0020;
            else
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG &= 0xFFDF;

            // Keys a89 to a95 map in order onto INTMSK0 bits 0 to 6. Each bit is set when its key
            // reads "Output" and cleared otherwise.
            if (ExportNodeParam["a89"] == "Output") 
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x0001;
            else
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 &= 0xFFFE;

            if (ExportNodeParam["a90"] == "Output") 
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x0002;
            else
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 &= 0xFFFD;

            if (ExportNodeParam["a91"] == "Output") 
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x0004;
            else
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 &= 0xFFFB;


            if (ExportNodeParam["a92"] == "Output") 
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x0008;
            else
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 &= 0xFFF7;

            if (ExportNodeParam["a93"] == "Output") 
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x0010;
            else
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 &= 0xFFEF;

            if (ExportNodeParam["a94"] == "Output") 
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x0020;
            else
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 &= 0xFFDF;

            if (ExportNodeParam["a95"] == "Output") 
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x0040;
            else
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 &= 0xFFBF;

            // Keys a96 to a102 map onto INTMSK1 bits 1 to 7. Bit 0 of INTMSK1 is not driven by any
            // key here.
            if (ExportNodeParam["a96"] == "Output") 
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 0x0002;
            else
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 &= 0xFFFD;

            if (ExportNodeParam["a97"] == "Output") 
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 0x0004;
            else
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 &= 0xFFFB;

            if (ExportNodeParam["a98"] == "Output") 
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 0x0008;
            else
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 &= 0xFFF7;

            if (ExportNodeParam["a99"] == "Output") 
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 0x0010;
            else
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 &= 0xFFEF;

            if (ExportNodeParam["a100"] == "Output") 
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 0x0020;
            else 
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 &= 0xFFDF;

            if (ExportNodeParam["a101"] == "Output") 
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 0x0040;
            else
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 &= 0xFFBF;

            if (ExportNodeParam["a102"] == "Output") 
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 0x0080;
            else
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 &= 0xFF7F;

            // For INTMSK2 the order is not sequential: a103 drives bit 1, a104 bit 0, a105 bit 2
            // and a106 bit 3.
            if (ExportNodeParam["a103"] == "Output") 
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 |= 0x0002;
            else 
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 &= 0xFFFD;

            if (ExportNodeParam["a104"] == "Output") 
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 |= 0x0001;
            else
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 &= 0xFFFE;

            if (ExportNodeParam["a105"] == "Output") 
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 |= 0x0004;
            else
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 &= 0xFFFB;

            if (ExportNodeParam["a106"] == "Output") 
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 |= 0x0008;
               else
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 &= 0xFFF7;

            // pinValues and valueInv hold the same masks: entry j-1 is the bit for GPIO j, so GPIO
            // 1 is 0x02 and GPIO 7 is 0x80. Bit 0 is never touched in GPIODEN or GPIODINV.
            uint[] pinValues = new uint[7];
            uint[] valueInv = new uint[7];
            // bitValues[k] is 1 << k, one entry for each of the eight bits of a GPIOD mask
            // register.
            uint[] bitValues = new uint[8];

            // The seven mask registers are copied into an array so the loop can index them by j.
            // The edited copies are written back after the loop.
            ushort[] gpioDValues = new ushort[7];

            pinValues[0] = 0x2;
            pinValues[1] = 0x4;
            pinValues[2] = 0x8;
            pinValues[3] = 0x10;
            pinValues[4] = 0x20;
            pinValues[5] = 0x40;
            pinValues[6] = 0x80;


            valueInv[0] = 0x2;
            valueInv[1] = 0x4;
            valueInv[2] = 0x8;
            valueInv[3] = 0x10;
            valueInv[4] = 0x20;
            valueInv[5] = 0x40;
            valueInv[6] = 0x80;


            bitValues[0] = 0x01;
            bitValues[1] = 0x02;
            bitValues[2] = 0x04;
            bitValues[3] = 0x08;
            bitValues[4] = 0x10;
            bitValues[5] = 0x20;
            bitValues[6] = 0x40;
            bitValues[7] = 0x80;

            gpioDValues[0] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD1MSK;
            gpioDValues[1] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD2MSK;
            gpioDValues[2] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD3MSK;
            gpioDValues[3] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD4MSK;
            gpioDValues[4] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD5MSK;
            gpioDValues[5] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD6MSK;
            gpioDValues[6] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD7MSK;

            // For j from 1 to 7 the keys are "a1" to "a7", the same keys read near the top for the
            // ID registers and node-ID settings. GPIODEN bit j is set only when the value is
            // exactly "Single Ended".
            for( int j = 1; j < 8; j++ )
            {
                if (ExportNodeParam["a"+j] == "Single Ended") 
                    nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODEN |= (UInt16)pinValues[j-1];
                else
                    nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODEN &= (UInt16)(~pinValues[j-1]);

                // The inversion bit reads "a1_reverseVal" to "a7_reverseVal" and uses the same
                // "Single Ended" test.
                if (ExportNodeParam["a"+j+"_reverseVal"] == "Single Ended") 
                        nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODINV |= (UInt16)valueInv[j-1];
                else
                        nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODINV &= (UInt16)(~valueInv[j-1]);

                // Each mask register gets all eight of its bits from separate keys. For example, j
                // = 3 and k = 5 reads "a173_gpio5", and "Enable" sets 0x20 in GPIOD3MSK while
                // anything else clears it.
                for( int k = 0; k < 8; k++ )
                {   if(ExportNodeParam["a17"+j+"_gpio"+k.ToString()] == "Enable")
                       gpioDValues[j-1] |= (UInt16)bitValues[k];
                else
                       gpioDValues[j-1] &= (UInt16)~bitValues[k];
                }
            }
            // Writing back in this order keeps GPIOD1MSK to GPIOD7MSK matched to array entries 0
            // to 6.
            nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD1MSK = gpioDValues[0];
            nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD2MSK = gpioDValues[1];
            nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD3MSK = gpioDValues[2];
            nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD4MSK = gpioDValues[3];
            nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD5MSK = gpioDValues[4];
            nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD6MSK = gpioDValues[5];
            nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD7MSK = gpioDValues[6];

                // "Master" sets CLK1CFG bit 5 (0x20). Other values OR zero, leaving the bit as it
                // was, whereas the CLK2CFG block below clears it.
                if ( ExportNodeParam["a127"] == "Master")
                    nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG |= 0x0020;
                else
                    nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG |= 0x0000;
                // a128 is a decimal divider that is encoded as value / 2 - 1 and ORed into the
                // register. For example, "8" gives 8 / 2 - 1 = 3. Values 0 and 1 give 0 - 1, which
                // wraps in the default unchecked context, so the cast yields 0xFFFF and sets every
                // bit. A negative or non-numeric value throws and ends in the catch.
                nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG |=
                                (UInt16)((Convert.ToUInt32(ExportNodeParam["a128"])/2) - 1);

                // CLK1CFG bit 6 (0x40) is set on "Disable Output" and cleared otherwise.
                if (ExportNodeParam["a129_justification"] == "Disable Output") 
                    nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG |= 0x0040;
                   else
                    nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG &= 0xFFBF;

            if ( ExportNodeParam["a130"] == "Master") 
                    nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG |= 0x0020;
                else
                    nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG &= 0xFFDF;
                // Same divider encoding for CLK2CFG from a131, so "4" contributes 1.
                nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG |=
                                (UInt16)((Convert.ToUInt32(ExportNodeParam["a131"])/2) - 1);

            if (ExportNodeParam["a132_justification"] == "Disable Output") 
                    nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG |= 0x0040;
            else
                    nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG &= 0xFFBF;

            // From here on, registers are assigned whole from hex keys, so they replace any bits
            // set above.
            nNode.oProperties.nCTLRegister.nREG_A2B_SWCTL = UInt16.Parse(ExportNodeParam["a133"].Substring(2),
                                NumberStyles.AllowHexSpecifier);

            // For these four parts PDMCTL is replaced by a134. This discards the PDMCTL bits 0 and
            // 2 chosen in the pin 5 and pin 6 blocks. For other parts those bits stay and a134 is
            // not read.
            if (s == "241_10" || s == "242_10" || s == "241_01" || s == "242_X0")
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = UInt16.Parse(ExportNodeParam["a134"].Substring(2),
                                NumberStyles.AllowHexSpecifier);

            nNode.oProperties.nPRBSRegister.nREG_A2B_TESTMODE = UInt16.Parse(ExportNodeParam["a135"].Substring(2),
                                NumberStyles.AllowHexSpecifier);

            nNode.oProperties.nINTRegister.nREG_A2B_BECCTL = UInt16.Parse(ExportNodeParam["a136"].Substring(2),
                                NumberStyles.AllowHexSpecifier);

            nNode.oProperties.nI2CI2SRegister.nREG_A2B_ERRMGMT = UInt16.Parse(ExportNodeParam["a137"].Substring(2),
                                NumberStyles.AllowHexSpecifier);

            nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STEST = UInt16.Parse(ExportNodeParam["a138"].Substring(2),
                                NumberStyles.AllowHexSpecifier);

            nNode.oProperties.nINTRegister.nREG_A2B_GENERR = UInt16.Parse(ExportNodeParam["a139"].Substring(2),
                                NumberStyles.AllowHexSpecifier);

            nNode.oProperties.nINTRegister.nREG_A2B_RAISE = UInt16.Parse(ExportNodeParam["a140"].Substring(2),
                                NumberStyles.AllowHexSpecifier);

            nNode.oProperties.nCTLRegister.nREG_AD242X0_BMMCFG = UInt16.Parse(ExportNodeParam["a141"].Substring(2),
                                NumberStyles.AllowHexSpecifier);

            // The keys a142 to a146 are required only for parts 242_10 and 241_01. Here PLLCTL is
            // replaced whole, which overrides the bits set from a47 and a48.
            if (s == "242_10" || s == "241_01")
            {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 = UInt16.Parse(ExportNodeParam["a142"].Substring(2),
                                    NumberStyles.AllowHexSpecifier);
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL = UInt16.Parse(ExportNodeParam["a143"].Substring(2),
                                    NumberStyles.AllowHexSpecifier);
                    nNode.oProperties.nTUNINGRegister.nREG_A2B_TXACTL = UInt16.Parse(ExportNodeParam["a144"].Substring(2),
                                    NumberStyles.AllowHexSpecifier);
                    nNode.oProperties.nTUNINGRegister.nREG_A2B_TXBCTL = UInt16.Parse(ExportNodeParam["a145"].Substring(2),
                                    NumberStyles.AllowHexSpecifier);
                    nNode.oProperties.nCTLRegister.nREG_A2B_CONTROL = UInt16.Parse(ExportNodeParam["a146"].Substring(2),
                                    NumberStyles.AllowHexSpecifier);
            }
            }

            catch
            {
                // Any missing key, malformed hex value or numeric overflow anywhere in the try
                // block lands here. Values assigned before the failing step stay on nNode, and the
                // remaining keys are not read.
                MessageBox.Show("Import Error for the Node Configurations File", "ICF Import", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, sdkEvents);

            }
            // Reached after both success and failure, so the result is always 1.
            return (1);
        }
    }
}
