/*
 * Copies a flat set of named text settings into one A2B node: a fresh register-properties object
 * is built, and selected policy fields are updated in place through the ref parameter. Hex-valued
 * entries are read by dropping a two-character prefix and parsing the rest as hexadecimal.
 * Choice-valued entries are compared as exact strings and turned into set or cleared bits. Several
 * registers, such as I2SCFG, PDMCTL and the GPIO enables, are built bit by bit across many
 * separate steps, so the order of those steps decides their final value. Each key the method
 * reaches must be present, since the dictionary indexer throws on a missing key and no step
 * catches it.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace DortaTor.A2bSdk.ImportExport
{
    public static partial class MainNode_Imex
    {
        /// <summary>
        /// Fills nNode from ExportNodeParam and returns 1 once every step has run. Missing keys,
        /// too-short values or bad hex raise exceptions that reach the caller, and because nNode is
        /// passed by ref, fields written before the failure stay written.
        /// </summary>
        public static int UpdateMainNode(Dictionary<string, string> ExportNodeParam, ref A2bNode.ADI_A2B_NODE nNode)
        {
            // A new properties object replaces the old one, so no earlier register value survives;
            // fields this method never writes hold whatever the constructor gives. Policy is not
            // replaced, so any Policy field skipped here (for example the custom node ID fields
            // when detection is off) keeps its earlier value.
            nNode.oProperties = new RegModel.ADI_A2B_NODE_PROPERTIES();
            // The part name is taken once from the enum's name text and is used only near the end,
            // to decide whether PDMCTL is overwritten whole.
            String part = nNode.Policy.ePartNum.ToString();
            // Hex fields arrive with a two-character prefix that AllowHexSpecifier would reject,
            // so Substring(2) drops it: "0x1A" becomes "1A" and parses to 26. A value shorter than
            // two characters throws ArgumentOutOfRangeException, and one above 0xFFFF throws
            // OverflowException.
            nNode.oProperties.nIDRegister.nREG_A2B_VENDOR  = UInt16.Parse(ExportNodeParam["VendorId"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            // Only the exact text "Generic" takes this branch; any other text must be a prefixed
            // hex number.
            if (ExportNodeParam["RevisionId"] == "Generic")
            {
                // Keeps just the low eight bits of the fresh object's version field and marks the
                // policy version text as Generic; sVersionNum is left alone on the other branch.
                nNode.oProperties.nIDRegister.nREG_A2B_VERSION  &= 0xFF;
                nNode.Policy.sVersionNum = "Generic";
            }
            else
            { 
                // For example "0x02" parses to 2 and replaces the whole field.
                nNode.oProperties.nIDRegister.nREG_A2B_VERSION = UInt16.Parse(ExportNodeParam["RevisionId"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            }
            // Product and capability IDs replace their fields whole, parsed the same way as the
            // vendor ID.
            nNode.oProperties.nIDRegister.nREG_A2B_PRODUCT = UInt16.Parse(ExportNodeParam["ProductId"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            nNode.oProperties.nIDRegister.nREG_A2B_CAPABILITY = UInt16.Parse(ExportNodeParam["CapabilityId"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            // The converted helper result is negated before it is stored, so true here leaves
            // bIgnoreNodeAuthentication false and false sets it true.
            nNode.Policy.bIgnoreNodeAuthentication = !(Convert.ToBoolean(A2bExportManager.function_ReverseEnableDisable( ExportNodeParam["BypassAuth"])));
            nNode.Policy.oCustomNodeID.bEnableNodeId = Convert.ToBoolean(A2bExportManager.function_ReverseEnableDisable(ExportNodeParam["EnableCustomNodeDetection"]));
            // The remaining custom node ID keys are read only when detection is enabled, so they
            // may be absent from the dictionary otherwise.
            if (nNode.Policy.oCustomNodeID.bEnableNodeId)
            {
                // Parsed as a single byte: "0x50" gives 80, and anything above 0xFF throws
                // OverflowException.
                nNode.Policy.oCustomNodeID.nMemDevAddr = Byte.Parse(ExportNodeParam["MemDevAddr"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
                // The node ID is stored as the ASCII bytes of the text as given, with no prefix
                // stripped; characters outside ASCII become '?'. The length parsed next comes from
                // its own key and is not checked against this array.
                nNode.Policy.oCustomNodeID.NodeId = Encoding.ASCII.GetBytes(ExportNodeParam["NodeId"]);
                nNode.Policy.oCustomNodeID.nNodeIdLen = Int32.Parse(ExportNodeParam["NodeIdLen"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
                nNode.Policy.oCustomNodeID.nMemDevAddrWidth = Int32.Parse(ExportNodeParam["MemDevAddrWidth"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
                // nMemAddr is parsed as a 32-bit unsigned value, so up to eight hex digits are
                // accepted, unlike the 16-bit register fields.
                nNode.Policy.oCustomNodeID.nMemAddr = UInt32.Parse(ExportNodeParam["MemAddr"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
                // With AllowHexSpecifier, Int32 parsing reads eight digits with the top bit set as
                // a negative number, e.g. "0xFFFFFFFF" gives -1.
                nNode.Policy.oCustomNodeID.nMaxTimeOut = Int32.Parse(ExportNodeParam["MaxTimeOut"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
                nNode.Policy.oCustomNodeID.nRetryCnt = Int32.Parse(ExportNodeParam["RetryCnt"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
                // Flag texts are compared case-sensitively, so only lowercase "true" sets the
                // flag; "True" or any other text clears it.
                if (ExportNodeParam["ReadFromMemory"] == "true")
                {
                    nNode.Policy.oCustomNodeID.bReadFromMem = true;
                }
                else
                {
                    nNode.Policy.oCustomNodeID.bReadFromMem = false;
                }
                if (ExportNodeParam["ReadFromGpio"] == "true")
                {
                    nNode.Policy.oCustomNodeID.bReadFromGpio = true;
                }
                else
                {
                    nNode.Policy.oCustomNodeID.bReadFromGpio = false;
                }
                // Reads keys gpio0Val through gpio7Val in order. aGpioVal is not allocated here,
                // so it must already hold at least eight entries or the write for the first
                // missing index throws IndexOutOfRangeException.
                for (int i = 0; i < 8; i++)
                {
                    nNode.Policy.oCustomNodeID.aGpioVal[i] = A2bExportManager.function_ReverseHighLow(ExportNodeParam["gpio" +i.ToString() +"Val"]);
                }
                // Same exact-text rule as the memory and GPIO flags above.
                if (ExportNodeParam["ReadFromMailbox"] == "true")
                {
                    nNode.Policy.oCustomNodeID.bReadFromMailbox = true;
                }
                else
                {
                    nNode.Policy.oCustomNodeID.bReadFromMailbox = false;
                }
            }
            // The mode text picks a 3-bit code that is ORed into I2SGCFG, with any text not listed
            // falling through to code 7. Because this is an OR rather than an assignment, the low
            // three bits equal the code only if they start clear.
            if (ExportNodeParam["I2sMode"] == "RESERVED")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x00; //RESERVED
            }
            else if (ExportNodeParam["I2sMode"] == "Mode1")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x01;//Mode1 
            }
            else if (ExportNodeParam["I2sMode"] == "Mode2")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x02; //Mode2
            }
            else if (ExportNodeParam["I2sMode"] == "Mode3")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x03; //Mode3
            }
            else if (ExportNodeParam["I2sMode"] == "Mode5")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x04; //Mode5
            }
            else if (ExportNodeParam["I2sMode"] == "Mode8")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x05; //Mode8
            }
            else if (ExportNodeParam["I2sMode"] == "Mode13")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x06; //Mode13
            }
            else
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x07; //Mode14
            }
            // "Dynamic" sets bit 0x10; any other text leaves that bit as it is rather than
            // clearing it.
            if (ExportNodeParam["I2sCfgSaiMode"] == "Dynamic")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x10;
            }
            else
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x00;
            }
            // "Output" clears bit 0x20 and any other text sets it.
            if (ExportNodeParam["I2sCfgCbfs"] == "Output")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG &= unchecked((UInt16)~0x20);
            }
            else
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x20;
            }
            // The text "Ouput" or "Output" clears bit 0x80, and any other value sets it.
            if (ExportNodeParam["I2sCfgHdCbfs"] == "Ouput" || ExportNodeParam["I2sCfgHdCbfs"] == "Output")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG &= unchecked((UInt16)~0x80);
            }
            else
            {

                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x80;
            }

            // Bit 0x40 has the opposite sense to 0x20: "Output" sets it. Traced from a zero field,
            // Mode2, Dynamic, Cbfs "Input", HdCbfs "Output" and Sao "Output" give 0x02 | 0x10 |
            // 0x20 | 0x40 = 0x72.
            if (ExportNodeParam["I2sCfgSao"] == "Output")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x40;
            }
            else
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG &= unchecked((UInt16)~0x40);
            }
            // I2SCFG is built in pieces: these four steps handle bits 0x08, 0x80, 0x04 and 0x40,
            // and the INT1, INT0, DAT3 and DAT2 blocks further down handle 0x01, 0x02, 0x10 and
            // 0x20. Here "Output" clears 0x08 and 0x80 but sets 0x04 and 0x40.
            if (ExportNodeParam["I2sRxSaiMode"] == "Output")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= unchecked((UInt16)~0x08);
            }
            else
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 0x08;
            }
            if (ExportNodeParam["I2sRxClkEdge"] == "Output")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= unchecked((UInt16)~0x80);
            }
            else
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 0x80;
            }
            if (ExportNodeParam["I2sRxSao"] == "Output")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 0x04;
            }
            else
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= unchecked((UInt16)~0x04);
            }
            if (ExportNodeParam["I2sRxCbfs"] == "Output")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 0x40;
            }
            else
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= unchecked((UInt16)~0x40);
            }
            // Each offset is masked to its low six bits before being ORed in, so "0x45" (69)
            // contributes 69 & 0x3F = 5. This keeps bits 0x40 and 0x80 free for the two flags set
            // just after; the parse itself still throws if the number exceeds 0xFFFF.
            nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET |= (UInt16)(UInt16.Parse(ExportNodeParam["I2sTxOffset"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier) & 0x3F);
            nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRXOFFSET |= (UInt16)(UInt16.Parse(ExportNodeParam["I2sRxOffset"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier) & 0x3F);
            if (ExportNodeParam["I2sTxSao"] == "Output")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET |= 0x80;
            }
            else
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET &= unchecked((UInt16)~0x80);
            }
            if (ExportNodeParam["I2sTxCbfs"] == "Output")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET |= 0x40;
            }
            else
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET &= unchecked((UInt16)~0x40);
            }
            // Response cycles and slot format are assigned whole, replacing any earlier value.
            nNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS = UInt16.Parse(ExportNodeParam["Ctrl1_RespCycles"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            // The key is looked up exactly as spelled here, so the dictionary must use the same
            // text.
            nNode.oProperties.nCTLRegister.nREG_A2B_SLOTFMT = UInt16.Parse(ExportNodeParam["Sloft_Format"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            // Only this exact phrase clears bit 0x04 of PLLCTL, which is kept in the I2C/I2S
            // register group; any other text sets it.
            if (ExportNodeParam["Ctrl2_PllLock"] == "Disable PLL lock interrupt")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL &= unchecked((UInt16)~0x04);
            }
            else
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL |= 0x04;
            }
            // Switch control adds a 2-bit code to the low bits of PLLCTL: 0 for normal operation,
            // 1 for forced standalone, and 2 for any other text. It is again an OR, so low bits
            // already set stay set.
            if (ExportNodeParam["Ctrl3_SwitchCtrl"] == "Normal operation")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL |= 0x00;
            }
            else if (ExportNodeParam["Ctrl3_SwitchCtrl"] == "Force Standalone Mode")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL |= 0x01;
            }
            else
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL |= 0x02;
            }
            // Up and down slot counts replace their fields whole; "0x08" gives 8.
            nNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS = UInt16.Parse(ExportNodeParam["Ctrl4_UpSlots"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            nNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS = UInt16.Parse(ExportNodeParam["Ctrl5_DownSlots"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            // I2CCFG bit 0x02 follows the flag: set for lowercase "true", cleared otherwise.
            if (ExportNodeParam["Ctrl14_EnLargeIntStrength"] == "true")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG |= 0x02;
            }
            else
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG &= unchecked((UInt16)~0x02);
            }
            // The data control value replaces DATCTL whole.
            nNode.oProperties.nCTLRegister.nREG_A2B_DATCTL = UInt16.Parse(ExportNodeParam["Ctrl13_DataControl"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);

            // Each pin block drives one pin bit across GPIOIEN, GPIOOEN, PINTEN, PINTINV and
            // GPIODAT (0x0008 for INT1) plus a function bit in I2SCFG (0x01 here). Disabled clears
            // both enables and the function bit; Input enables input only; Output enables output
            // and clears the function bit but leaves GPIOIEN as it was.
            if (ExportNodeParam["Ctrl6_INT1_Mode"] == "Disabled")
            { 
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN &= unchecked((UInt16)~0x0008);
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= unchecked((UInt16)~0x0008);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= unchecked((UInt16)~0x01);

            }
            else if (ExportNodeParam["Ctrl6_INT1_Mode"] == "Input")
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x0008;
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= unchecked((UInt16)~0x0008);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= unchecked((UInt16)~0x01);

                // Pin interrupts are enabled only for this exact phrase; any other text clears
                // PINTEN bit 0x0008.
                if (ExportNodeParam["Ctrl6_INT1_Input"] == "Interrupt enabled on input")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x0008;
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN &= unchecked((UInt16)~0x0008);
                }

                // The sense is reversed: "true" clears the PINTINV bit and any other text sets it.
                if (ExportNodeParam["Ctrl6_INT1_InputInverted"] == "true")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV &= unchecked((UInt16)~0x0008);
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x0008;
                }
            }
            else if (ExportNodeParam["Ctrl6_INT1_Mode"] == "Output")
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x0008;
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= unchecked((UInt16)~0x01);
                // Also reversed: "Low" sets the GPIODAT bit and any other text clears it.
                if (ExportNodeParam["Ctrl6_INT1_Output"] == "Low")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x0008;
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT &= unchecked((UInt16)~0x0008);
                }
            }
            else
            {
                // Any mode text not listed only sets the I2SCFG function bit; this pin's GPIO
                // enable, interrupt and data bits are left as they were.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 0x01;
            }

            // INT0 follows the same pattern with pin bit 0x0010 and I2SCFG bit 0x02, so the INT1
            // and INT0 blocks never touch each other's bits.
            if (ExportNodeParam["Ctrl6_INT0_Mode"] == "Disabled")
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN &= unchecked((UInt16)~0x0010);
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= unchecked((UInt16)~0x0010);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= unchecked((UInt16)~0x02);

            }
            else if (ExportNodeParam["Ctrl6_INT0_Mode"] == "Input")
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x0010;
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= unchecked((UInt16)~0x0010);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= unchecked((UInt16)~0x02);

                if (ExportNodeParam["Ctrl6_INT0_Input"] == "Interrupt enabled on input")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x0010;
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN &= unchecked((UInt16)~0x0010);
                }

                // As for INT1, "true" clears PINTINV bit 0x0010 and anything else sets it.
                if (ExportNodeParam["Ctrl6_INT0_InputInverted"] == "true")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV &= unchecked((UInt16)~0x0010);
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x0010;
                }
            }
            else if (ExportNodeParam["Ctrl6_INT0_Mode"] == "Output")
            {
                // Output sets the output enable without touching GPIOIEN bit 0x0010, so that bit
                // keeps whatever value it had.
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x0010;
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= unchecked((UInt16)~0x02);
                // "Low" sets GPIODAT bit 0x0010; any other text clears it.
                if (ExportNodeParam["Ctrl6_INT0_Output"] == "Low")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x0010;
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT &= unchecked((UInt16)~0x0010);
                }
            }
            else
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 0x02;
            }


            // DAT3 uses pin bit 0x0020, I2SCFG bit 0x10 and PDMCTL bit 0x01, and adds a PDM Input
            // mode. Disabled, Input and Output all clear both function bits; PDM Input sets the
            // I2SCFG bit and clears the PDMCTL bit; any other text sets only the PDMCTL bit.
            if (ExportNodeParam["Ctrl6_DAT3_Mode"] == "Disabled")
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN &= unchecked((UInt16)~0x0020);
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= unchecked((UInt16)~0x0020);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= unchecked((UInt16)~0x10);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL &= unchecked((UInt16)~0x01);

            }
            else if (ExportNodeParam["Ctrl6_DAT3_Mode"] == "Input")
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x0020;
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= unchecked((UInt16)~0x0020);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= unchecked((UInt16)~0x10);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL &= unchecked((UInt16)~0x01);

                if (ExportNodeParam["Ctrl6_DAT3_Input"] == "Interrupt enabled on input")
                {

                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x0020;
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN &= unchecked((UInt16)~0x0020);
                }

                // Reversed as for the other pins: "true" clears PINTINV bit 0x0020.
                if (ExportNodeParam["Ctrl6_DAT3_InputInverted"] == "true")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV &= unchecked((UInt16)~0x0020);
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x0020;
                }
            }
            else if (ExportNodeParam["Ctrl6_DAT3_Mode"] == "Output")
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x0020;
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= unchecked((UInt16)~0x10);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL &= unchecked((UInt16)~0x01);
                // "Low" sets GPIODAT bit 0x0020; any other text clears it.
                if (ExportNodeParam["Ctrl6_DAT3_Output"] == "Low")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x0020;
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT &= unchecked((UInt16)~0x0020);
                }
            }
            else if (ExportNodeParam["Ctrl6_DAT3_Mode"] == "PDM Input")
            {
                // PDM Input leaves this pin's GPIO enable and data bits as they were and only
                // switches the I2SCFG bit on.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 0x10;
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL &= unchecked((UInt16)~0x01);
            }
            else
            {
                // Unlisted DAT3 modes set PDMCTL bit 0x01, which the ADAU1081 step near the end
                // overwrites for that part.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0x01;
            }

            // DAT2 repeats the DAT3 scheme with pin bit 0x0040, I2SCFG bit 0x20 and PDMCTL bit
            // 0x04, so a node with both pins in PDM Input mode gets I2SCFG bits 0x10 and 0x20
            // together.
            if (ExportNodeParam["Ctrl6_DAT2_Mode"] == "Disabled")
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN &= unchecked((UInt16)~0x0040);
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= unchecked((UInt16)~0x0040);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= unchecked((UInt16)~0x20);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL &= unchecked((UInt16)~0x04);

            }
            else if (ExportNodeParam["Ctrl6_DAT2_Mode"] == "Input")
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x0040;
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= unchecked((UInt16)~0x0040);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= unchecked((UInt16)~0x20);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL &= unchecked((UInt16)~0x04);

                if (ExportNodeParam["Ctrl6_DAT2_Input"] == "Interrupt enabled on input")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x0040;
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN &= unchecked((UInt16)~0x0040);
                }

                // "true" clears PINTINV bit 0x0040 and any other text sets it.
                if (ExportNodeParam["Ctrl6_DAT2_InputInverted"] == "true")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV &= unchecked((UInt16)~0x0040);
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x0040;
                }
            }
            else if (ExportNodeParam["Ctrl6_DAT2_Mode"] == "Output")
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x0040;
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= unchecked((UInt16)~0x20);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL &= unchecked((UInt16)~0x04);
                // "Low" sets GPIODAT bit 0x0040; any other text clears it.
                if (ExportNodeParam["Ctrl6_DAT2_Output"] == "Low")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x0040;
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT &= unchecked((UInt16)~0x0040);
                }
            }
            else if (ExportNodeParam["Ctrl6_DAT2_Mode"] == "PDM Input")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 0x20;
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL &= unchecked((UInt16)~0x04);
            }
            else
            {
                // Unlisted DAT2 modes set PDMCTL bit 0x04.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0x04;
            }
            // Only the exact text "Single_Ended" sets PINCFG bit 0x01; any other text clears it.
            if (ExportNodeParam["Ctrl11_SingleEndedNotDifferentialPcm"] == "Single_Ended")
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG |= 0x01; //Single-Ended
            }
            else
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG &= unchecked((UInt16)~0x01);//Differential
            }
            // Each interrupt mask step sets its bit when the text is exactly "Latest" and clears
            // it otherwise. INTMSK0 takes bits 0x01 through 0x40 from the seven Ctrl16 keys, so
            // with all seven set its low seven bits read 0x7F.
            if (ExportNodeParam["Ctrl16_RDF"] == "Latest")
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x0001;
            }
            else
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 &= unchecked((UInt16)~0x0001);
            }
            if (ExportNodeParam["Ctrl16_MSTR"] == "Latest")
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x0002;
            }
            else
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 &= unchecked((UInt16)~0x0002);
            }
            if (ExportNodeParam["Ctrl16_PHYERR"] == "Latest")
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x0004;
            }
            else
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 &= unchecked((UInt16)~0x0004);
            }
            if (ExportNodeParam["Ctrl16_CRCERR"] == "Latest")
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x0008;
            }
            else
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 &= unchecked((UInt16)~0x0008);
            }
            if (ExportNodeParam["Ctrl16_SAFECER"] == "Latest")
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x0010;
            }
            else
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 &= unchecked((UInt16)~0x0010);
            }
            if (ExportNodeParam["Ctrl16_SAFEER"] == "Latest")
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x0020;
            }
            else
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 &= unchecked((UInt16)~0x0020);
            }
            if (ExportNodeParam["Ctrl16_Reset"] == "Latest")
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |=  0x0040;
            }
            else
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 &= unchecked((UInt16)~0x0040);
            }
            // INTMSK1 uses bits 0x08, 0x10, 0x20 and 0x40 from four Ctrl17 keys and leaves its low
            // three bits untouched.
            if (ExportNodeParam["Ctrl17_INTTYPE"] == "Latest")
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 0x0008;
            }
            else
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 &= unchecked((UInt16)~0x0008);
            }
            if (ExportNodeParam["Ctrl17_SWDONE"] == "Latest")
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 0x0010;
            }
            else
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 &= unchecked((UInt16)~0x0010);
            }
            if (ExportNodeParam["Ctrl17_TWOWIRE"] == "Latest")
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 0x0020;
            }
            else
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 &= unchecked((UInt16)~0x0020);
            }
            if (ExportNodeParam["Ctrl17_CONTROL"] == "Latest")
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 0x0040;
            }
            else
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 &= unchecked((UInt16)~0x0040);
            }
            // In INTMSK2, GPIO1 maps to 0x02 and GPIO0 to 0x01, then SLAVE 0x04 and DISCOVERY
            // 0x08, so the key order here does not follow bit order.
            if (ExportNodeParam["Ctrl17_GPIO1"] == "Latest")
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 |= 0x0002;
            }
            else
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 &= unchecked((UInt16)~0x0002);
            }
            if (ExportNodeParam["Ctrl17_GPIO0"] == "Latest")
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 |= 0x0001;
            }
            else
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 &= unchecked((UInt16)~0x0001);
            }
            if (ExportNodeParam["Ctrl17_SLAVE"] == "Latest")
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 |= 0x0004;
            }
            else
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 &= unchecked((UInt16)~0x0004);
            }
            if (ExportNodeParam["Ctrl17_DISCOVERY"] == "Latest")
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 |= 0x0008;
            }
            else
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 &= unchecked((UInt16)~0x0008);
            }
            // The switch control value replaces SWCTL whole.
            nNode.oProperties.nCTLRegister.nREG_A2B_SWCTL = UInt16.Parse(ExportNodeParam["Ctrl18_SwCtrl"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            // For the ADAU1081 part only, PDMCTL is replaced whole by the parsed value, discarding
            // the 0x01 and 0x04 bits set by the DAT3 and DAT2 blocks; this step has to stay after
            // those blocks for the parsed value to win. Other parts never read the key, so it may
            // be absent for them.
            if (part == "ADAU1081")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = UInt16.Parse(ExportNodeParam["Ctrl19_PDMClkOutDiv"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            }
            // The remaining registers are assigned whole from their hex keys, each with the same
            // prefix stripping and the same exceptions on short, non-hex or over-range text.
            nNode.oProperties.nPRBSRegister.nREG_A2B_TESTMODE = UInt16.Parse(ExportNodeParam["Ctrl20_PrbsTestMode"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            nNode.oProperties.nINTRegister.nREG_A2B_BECCTL = UInt16.Parse(ExportNodeParam["Ctrl21_BecCtrl"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            nNode.oProperties.nI2CI2SRegister.nREG_A2B_ERRMGMT = UInt16.Parse(ExportNodeParam["I2C_I2S_ErrMgmt"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STEST = UInt16.Parse(ExportNodeParam["I2S_Test"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            nNode.oProperties.nINTRegister.nREG_A2B_GENERR = UInt16.Parse(ExportNodeParam["GenError"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            nNode.oProperties.nINTRegister.nREG_A2B_RAISE = UInt16.Parse(ExportNodeParam["SlaveRequest"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            // There is no other return value; 1 only means every step finished without throwing.
            return 1;
        }
    }
}
