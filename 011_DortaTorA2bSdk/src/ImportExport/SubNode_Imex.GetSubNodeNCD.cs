/*
 * Decodes one sub node's policy settings and register model into an ADI_A2B_SUBNODE_NCD view and,
 * in the same pass, writes a readable label for each setting into a string dictionary keyed by
 * display name. Work runs straight down in a fixed order: identity and authentication, I2S/TDM
 * framing and clocks, control slots and I2C, GPIO pin roles, drive strength, PDM, interrupt masks,
 * raw register copies, and finally the connected peripherals. Both outputs are passed by ref, so
 * the caller sees every field and key written. Several dictionary keys are written by more than
 * one section, so the value left behind is the one from the later section.
 */
using System;
using System.IO;
using DortaTor.A2bSdk.A2bNode;
using System.Collections.Generic;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.RegModel;
using System.Xml.Linq;
using Serilog;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class SubNode_Imex
    {
        /// <summary>
        /// Reads nNode.Policy, nNode.oProperties and its register groups, and nNode.nConnectedTo
        /// without null checks, so all of them and the dictionary must exist before the call.
        /// Entries are set through the dictionary indexer, which adds a missing key or replaces an
        /// existing one. Keys that a given branch does not write keep whatever value the dictionary
        /// already held, because nothing here removes or clears entries.
        /// </summary>
        public static void GetSubNodeNCD(ref ADI_A2B_SUBNODE_NCD gView, ADI_A2B_NODE nNode, ref Dictionary<string, string> ExportNodeParam)
        {
            // The type label is constant and does not depend on any node data.
            ExportNodeParam["Type"] = "Sub Node";

            gView.nNodeID = nNode.nID;

            // Hex labels are built as "0x" plus the X format, which has no zero padding: an ID of
            // 3 becomes "0x3" and 0x1F becomes "0x1F".
            ExportNodeParam["Node ID"] = "0x" + string.Format("{0:X}", nNode.nID);

            gView.nSrcNodeID = nNode.nA2BSrcNodeID;

            ExportNodeParam["Source ID"] = "0x" + string.Format("{0:X}", nNode.nA2BSrcNodeID);

            // The part number is copied before the GPIO section, because the I2C drive strength
            // block further down checks this stored value to decide whether it runs.
            gView.ePartNum = nNode.Policy.ePartNum;

            // The label is the enum member's name as produced by ToString, not a register value.
            ExportNodeParam["Silicon Version"] = gView.ePartNum.ToString();

            // A name already present in the view is kept and only a null one is filled from the
            // policy. If both are null, the ToString call on the next statement throws, so a name
            // must be available from one of the two sources.
            if (gView.NodeName == null)
            {
                gView.NodeName = nNode.Policy.NodeName;
            }

            ExportNodeParam["Node Name"] = gView.NodeName.ToString();

            // Auto-config is copied into the view only and gets no dictionary entry.
            gView.bEnableAutoConfig = nNode.Policy.bEnableAutoConfig;

            // The Byte cast keeps only the low eight bits under the default unchecked context.
            // Vendor, product and capability labels format this stored byte, while version,
            // response cycle and slot labels format the register value itself, so the two can
            // differ only if a register holds more than eight bits.
            gView.sAuthSettings.nVendorID = (Byte)nNode.oProperties.nIDRegister.nREG_A2B_VENDOR;

            ExportNodeParam["Vendor ID"] = "0x" + string.Format("{0:X}", gView.sAuthSettings.nVendorID);

            // The policy version string is compared exactly, so "0xFF" forces the fixed 0xFF
            // version while any other text, including "0xff", falls through to the version
            // register.
            if (nNode.Policy.sVersionNum == "0xFF")
            {
                gView.sAuthSettings.nVersionID = 0xFF;
                ExportNodeParam["Version ID"] = "0xFF";
            }
            else
            {
                gView.sAuthSettings.nVersionID = (Byte)nNode.oProperties.nIDRegister.nREG_A2B_VERSION;
                ExportNodeParam["Version ID"] = "0x" + string.Format("{0:X}", nNode.oProperties.nIDRegister.nREG_A2B_VERSION);
            }
            gView.sAuthSettings.nProductID = (Byte)nNode.oProperties.nIDRegister.nREG_A2B_PRODUCT;
            ExportNodeParam["Product ID"] = "0x" + string.Format("{0:X}", gView.sAuthSettings.nProductID);
            gView.sAuthSettings.nCapability = (Byte)nNode.oProperties.nIDRegister.nREG_A2B_CAPABILITY;
            ExportNodeParam["Capability"] = "0x" + string.Format("{0:X}", gView.sAuthSettings.nCapability);
            // The flag is copied as is, but the label is built from its negation: ignoring
            // authentication passes Convert.ToByte(false), which is 0, and honouring it passes 1,
            // to the enable/disable formatter.
            gView.sAuthSettings.bIgnoreAuth = nNode.Policy.bIgnoreNodeAuthentication;
            ExportNodeParam["Ignore Node Authentication"] = A2bExportManager.function_EnableDisable(Convert.ToByte(!gView.sAuthSettings.bIgnoreAuth));

            // TDM mode is the low three bits of I2SGCFG. For I2SGCFG = 0xB2 the mask gives 2,
            // labelled "64-slot"; values 0 through 6 each have a label and 7, the only other
            // possible result, is labelled "Not specified".
            gView.sI2SSettings.nTDMMode = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0x7);
            if (gView.sI2SSettings.nTDMMode == 0)
            {
                ExportNodeParam["I2S Mode"] = "None";
            }
            else if (gView.sI2SSettings.nTDMMode == 1)
            {
                ExportNodeParam["I2S Mode"] = "32-slot";
            }
            else if (gView.sI2SSettings.nTDMMode == 2)
            {
                ExportNodeParam["I2S Mode"] = "64-slot";
            }
            else if (gView.sI2SSettings.nTDMMode == 3)
            {
                ExportNodeParam["I2S Mode"] = "96-slot";
            }
            else if (gView.sI2SSettings.nTDMMode == 4)
            {
                ExportNodeParam["I2S Mode"] = "128-slot";
            }
            else if (gView.sI2SSettings.nTDMMode == 5)
            {
                ExportNodeParam["I2S Mode"] = "192-slot";
            }
            else if (gView.sI2SSettings.nTDMMode == 6)
            {
                ExportNodeParam["I2S Mode"] = "256-slot";
            }
            else
            {
                ExportNodeParam["I2S Mode"] = "Not specified";
            }


            // Only the results 0, 5 and 6 of the low three bits are recognised. Any other value
            // leaves nSamplingRate as it was and writes no "Sampling Rate" key, so a previously
            // stored label survives. The stored field holds the raw code, not a frequency.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE & 0x7) == 0)
            {
                gView.sI2SSettings.sI2SRateConfig.nSamplingRate = 0;
                ExportNodeParam["Sampling Rate"] = "48,000 Hz";
            }
            else if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE & 0x7) == 5)
            {
                gView.sI2SSettings.sI2SRateConfig.nSamplingRate = 5;
                ExportNodeParam["Sampling Rate"] = "96,000 Hz";
            }
            else if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE & 0x7) == 6)
            {
                gView.sI2SSettings.sI2SRateConfig.nSamplingRate = 6;
                ExportNodeParam["Sampling Rate"] = "192,000 Hz";
            }

            // Masking with 0x10 yields 0 or 16, and the masked value itself is stored, so the
            // width field holds 16 rather than 1 for the 16-bit case. With I2SGCFG = 0xB2 the bit
            // is set and the label is "16-bit"; a clear bit gives "32-bit".
            gView.sI2SSettings.nTDMChSize = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0x10);
            if (gView.sI2SSettings.nTDMChSize == 16)
            {
                ExportNodeParam["TDM Data Width"] = "16-bit";
            }
            else
            {
                ExportNodeParam["TDM Data Width"] = "32-bit";
            }

            // nSyncMode stores the masked bit value, 0 or 0x20, whereas the polarity and
            // early-sync fields below store 0 or 1. With I2SGCFG = 0xB2 bit 5 is set, giving
            // "Short Pulse" and 0x20.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0x20) == 0)
            {
                gView.sI2SSettings.nSyncMode = 0;
                ExportNodeParam["Pulse Mode"] = "50% Duty Cycle";
            }
            else
            {
                gView.sI2SSettings.nSyncMode = 0x20;
                ExportNodeParam["Pulse Mode"] = "Short Pulse";
            }

            // Bit 7 of I2SGCFG chooses the pulse polarity; for 0xB2 it is set, so the label is
            // "Falling Edge" and the field is 1.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0x80) == 0)
            {
                gView.sI2SSettings.nSyncPolarity = 0;
                ExportNodeParam["Pulse Polarity"] = "Rising Edge";
            }
            else
            {
                gView.sI2SSettings.nSyncPolarity = 1;
                ExportNodeParam["Pulse Polarity"] = "Falling Edge";
            }

            // Bit 6 of I2SGCFG drives the early-sync flag; for 0xB2 it is clear, so the label is
            // "Disabled".
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0x40) == 0)
            {
                gView.sI2SSettings.bEarlySync = 0;
                ExportNodeParam["LRCLK Early"] = "Disabled";
            }
            else
            {
                gView.sI2SSettings.bEarlySync = 1;
                ExportNodeParam["LRCLK Early"] = "Enabled";
            }

            // The sync offset is copied whole into a byte field and shown in hex, with no range
            // check.
            gView.sI2SSettings.nSyncOffset = (byte)nNode.oProperties.nI2CI2SRegister.nREG_A2B_SYNCOFFSET;
            ExportNodeParam["LRCLK Skew"] = "0x" + string.Format("{0:X}", nNode.oProperties.nI2CI2SRegister.nREG_A2B_SYNCOFFSET);

            // The next four blocks each test one I2SCFG bit: 0x08 and 0x80 choose transmit and
            // receive bit clock edges, 0x04 and 0x40 turn transmit and receive interleave on. For
            // I2SCFG = 0x0C the transmit edge is falling and transmit interleave is enabled, while
            // the receive side stays on rising edge with interleave disabled.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0x08) == 0)
            {
                gView.sI2SSettings.nBclkTxPolarity = 0;
                ExportNodeParam["Transmitter Output"] = "Rising Edge";
            }
            else
            {
                gView.sI2SSettings.nBclkTxPolarity = 1;
                ExportNodeParam["Transmitter Output"] = "Falling Edge";
            }

            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0x80) == 0)
            {
                gView.sI2SSettings.nBclkRxPolarity = 0;
                ExportNodeParam["Receiver Input"] = "Rising Edge";
            }
            else
            {
                gView.sI2SSettings.nBclkRxPolarity = 1;
                ExportNodeParam["Receiver Input"] = "Falling Edge";
            }

            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0x04) == 0)
            {
                gView.sI2SSettings.bTXInterleave = 0;
                ExportNodeParam["Transmit Interleave"] = "Disabled";
            }
            else
            {
                gView.sI2SSettings.bTXInterleave = 1;
                ExportNodeParam["Transmit Interleave"] = "Enabled";
            }

            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0x40) == 0)
            {
                gView.sI2SSettings.bRXInterleave = 0;
                ExportNodeParam["Receive Interleave"] = "Disabled";
            }
            else
            {
                gView.sI2SSettings.bRXInterleave = 1;
                ExportNodeParam["Receive Interleave"] = "Enabled";
            }

            // Bit 6 of I2SRATE is independent of the rate code held in the low three bits. For
            // I2SRATE = 0x45 the rate code is 5, giving "96,000 Hz", and bit 6 is set, giving
            // "Enabled" here.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE & 0x40) == 0)
            {
                gView.sI2SSettings.sI2SRateConfig.bReduce = 0;
                ExportNodeParam["Clock Reduction"] = "Disabled";
            }
            else
            {
                gView.sI2SSettings.sI2SRateConfig.bReduce = 1;
                ExportNodeParam["Clock Reduction"] = "Enabled";
            }

            // Bit 1 of CLKCFG picks between the two MCLKO labels and stores 0 or 1. Bit 0 of the
            // same register is read later to decide whether GPIO2 is a clock output.
            if ((nNode.oProperties.nPINIORegister.nREG_A2B_CLKCFG & 2) == 0)
            {
                gView.sI2SSettings.nCodecClkRate = 0;
                ExportNodeParam["MCLKO"] = "512\u0046s (24.576 MHz)";
            }
            else
            {
                gView.sI2SSettings.nCodecClkRate = 1;
                ExportNodeParam["MCLKO"] = "768\u0046s (36.864 MHz)";
            }

            // Response cycles and the pass-up and pass-down slot counts are copied as bytes and
            // labelled in hex, without any range check.
            gView.sConfigCtrlSettings.nRespCycle = (byte)nNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS;
            ExportNodeParam["Response Cycles"] = "0x" + string.Format("{0:X}", nNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS);

            gView.sConfigCtrlSettings.nPassUpSlots = (byte)nNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS;
            ExportNodeParam["Pass-Up Slots"] = "0x" + string.Format("{0:X}", nNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS);
            gView.sConfigCtrlSettings.nPassDwnSlots = (byte)nNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS;
            ExportNodeParam["Pass-Down Slots"] = "0x" + string.Format("{0:X}", nNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS);

            // Three I2CCFG bits are decoded one by one: bit 0 selects the peripheral I2C clock,
            // bit 3 the fast-mode-plus flag, and bit 2 the autoconfiguration rate.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG & 0x01) == 0)
            {
                gView.sConfigCtrlSettings.nI2CFrequency = 0;
                ExportNodeParam["Local Peripheral I\u00B2C Clock"] = "400 kHz";
            }
            else
            {
                gView.sConfigCtrlSettings.nI2CFrequency = 1;
                ExportNodeParam["Local Peripheral I\u00B2C Clock"] = "1 MHz";
            }

            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG & 0x08) == 0)
            {
                gView.sConfigCtrlSettings.bEnI2cFstModePlus = 0;
                ExportNodeParam["I\u00B2C Mode"] = "Disabled";
            }
            else
            {
                gView.sConfigCtrlSettings.bEnI2cFstModePlus = 1;
                ExportNodeParam["I\u00B2C Mode"] = "Enabled";
            }

            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG & 0x04) == 0)
            {
                gView.sConfigCtrlSettings.nSuperFrameRate = 0;
                ExportNodeParam["Autoconfiguration Rate"] = "Default Rate";
            }
            else
            {
                // As with nSyncMode, the masked bit value 4 is stored here rather than 1.
                gView.sConfigCtrlSettings.nSuperFrameRate = 4;
                ExportNodeParam["Autoconfiguration Rate"] = "Increased Rate";
            }

            // Broadcast slots and the locally consumed and contributed slot counts are copied as
            // bytes in the same way as the pass-up and pass-down counts above.
            gView.sConfigCtrlSettings.nBroadCastSlots = (byte)nNode.oProperties.nCTLRegister.nREG_A2B_BCDNSLOTS;
            ExportNodeParam["Broadcast Slots"] = "0x" + string.Format("{0:X}", nNode.oProperties.nCTLRegister.nREG_A2B_BCDNSLOTS);
            gView.sConfigCtrlSettings.nLocalDwnSlotsConsume = (byte)nNode.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS;
            ExportNodeParam["Pass-Down Slots Consumed"] = "0x" + string.Format("{0:X}", nNode.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS);
            gView.sConfigCtrlSettings.nLocalUpSlotsContribute = (byte)nNode.oProperties.nCTLRegister.nREG_A2B_LUPSLOTS;
            ExportNodeParam["Pass-Up Slots Contributed"] = "0x" + string.Format("{0:X}", nNode.oProperties.nCTLRegister.nREG_A2B_LUPSLOTS);

            // Cable length is the only numeric label in decimal with no "0x" prefix, so a length
            // of 12 is shown as "12".
            gView.nAsideCableLen = (byte)nNode.Policy.nAsideCableLen;
            ExportNodeParam["Preceding Cable Length"] = string.Format("{0}", nNode.Policy.nAsideCableLen);

            // Each GPIO pin is decoded the same way. The output enable bit is checked first, so a
            // pin with both its output and input enable bits set counts as an output. Usage codes
            // are 0 for interrupt input, 1 for reset/fault output and 2 when neither enable bit is
            // set; Byte.Parse of the digit string gives that same small value. For GPIOOEN = 0x01
            // and GPIODAT = 0x01, GPIO0 gets usage 1 and initial state "High".
            if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (1 << (0))) == 0)
            {
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & (1 << (0))) == 0)
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO0PinUsage = Byte.Parse(2.ToString());
                    ExportNodeParam["GPIO0 Pin Usage"] = "Manual Discovery Input";
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO0PinUsage = Byte.Parse(0.ToString());
                    ExportNodeParam["GPIO0 Pin Usage"] = "Interrupt Input";
                    // The per-pin interrupt enable and polarity are decoded only when the pin is
                    // an interrupt input. The "GPIO0 Interrupt Input" key written here is written
                    // again unconditionally by the INTMSK1 section below, so its final text comes
                    // from that mask. "Interrupt Polarity" is a single key shared by all seven
                    // pins, so each interrupt-input pin decoded later replaces the value.
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & (1 << (0))) == 0)
                    {
                        gView.sGPIOSettings.sPinIntConfig.bGPIO0Interrupt = 0;
                        ExportNodeParam["GPIO0 Interrupt Input"] = "Disabled";
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinIntConfig.bGPIO0Interrupt = 1;
                        ExportNodeParam["GPIO0 Interrupt Input"] = "Enabled";
                    }
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & (1 << (0))) == 0)
                    {
                        gView.sGPIOSettings.sPinIntConfig.bGPIO0IntPolarity = 0;
                        ExportNodeParam["Interrupt Polarity"] = "Rising Edge";
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinIntConfig.bGPIO0IntPolarity = 1;
                        ExportNodeParam["Interrupt Polarity"] = "Falling Edge";
                    }
                }
            }
            else
            {
                gView.sGPIOSettings.sPinMuxSettings.bGPIO0PinUsage = Byte.Parse(1.ToString());
                ExportNodeParam["GPIO0 Pin Usage"] = "Reset/Fault Output";
                // The initial state comes from GPIODAT and is written only for output pins; input
                // pins leave bGPIO0Val and the "Initial State" key untouched.
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & (1 << (0))) == 0)
                {
                    gView.sGPIOSettings.sOutPinVal.bGPIO0Val = 0;
                    ExportNodeParam["GPIO0 Initial State"] = "Low";
                }
                else
                {
                    gView.sGPIOSettings.sOutPinVal.bGPIO0Val = 1;
                    ExportNodeParam["GPIO0 Initial State"] = "High";
                }
            }

            // GPIO1 repeats the GPIO0 logic using bit 1 of each register and has no alternate
            // function that takes precedence.
            if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (1 << (1))) == 0)
            {
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & (1 << (1))) == 0)
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage = Byte.Parse(2.ToString());
                    ExportNodeParam["GPIO1 Pin Usage"] = "Manual Discovery Input";
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage = Byte.Parse(0.ToString());
                    ExportNodeParam["GPIO1 Pin Usage"] = "Interrupt Input";
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & (1 << (1))) == 0)
                    {
                        gView.sGPIOSettings.sPinIntConfig.bGPIO1Interrupt = 0;
                        ExportNodeParam["GPIO1 Interrupt Input"] = "Disabled";
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinIntConfig.bGPIO1Interrupt = 1;
                        ExportNodeParam["GPIO1 Interrupt Input"] = "Enabled";
                    }
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & (1 << (1))) == 0)
                    {
                        gView.sGPIOSettings.sPinIntConfig.bGPIO1IntPolarity = 0;
                        ExportNodeParam["Interrupt Polarity"] = "Rising Edge";
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinIntConfig.bGPIO1IntPolarity = 1;
                        ExportNodeParam["Interrupt Polarity"] = "Falling Edge";
                    }
                }
            }
            else
            {
                gView.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage = Byte.Parse(1.ToString());
                ExportNodeParam["GPIO1 Pin Usage"] = "Reset/Fault Output";
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & (1 << (1))) == 0)
                {
                    gView.sGPIOSettings.sOutPinVal.bGPIO1Val = 0;
                    ExportNodeParam["GPIO1 Initial State"] = "Low";
                }
                else
                {
                    gView.sGPIOSettings.sOutPinVal.bGPIO1Val = 1;
                    ExportNodeParam["GPIO1 Initial State"] = "High";
                }
            }

            // GPIO2 is checked for its alternate role first: when CLKCFG bit 0 is set, it becomes
            // "Clock Out" with usage code 3, and its GPIOOEN, GPIOIEN, PINTEN, PINTINV and GPIODAT
            // bits are not read at all.
            if ((nNode.oProperties.nPINIORegister.nREG_A2B_CLKCFG & (1 << (0))) == 0)
            {
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (1 << (2))) == 0)
                {
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & (1 << (2))) == 0)
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage = Byte.Parse(2.ToString());
                        ExportNodeParam["GPIO2 Pin Usage"] = "Manual Discovery Input";
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage = Byte.Parse(0.ToString());
                        ExportNodeParam["GPIO2 Pin Usage"] = "Interrupt Input";
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & (1 << (2))) == 0)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO2Interrupt = 0;
                            ExportNodeParam["GPIO2 Interrupt Input"] = "Disabled";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO2Interrupt = 1;
                            ExportNodeParam["GPIO2 Interrupt Input"] = "Enabled";
                        }
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & (1 << (2))) == 0)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO2IntPolarity = 0;
                            ExportNodeParam["Interrupt Polarity"] = "Rising Edge";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO2IntPolarity = 1;
                            ExportNodeParam["Interrupt Polarity"] = "Falling Edge";
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage = Byte.Parse(1.ToString());
                    ExportNodeParam["GPIO2 Pin Usage"] = "Reset/Fault Output";
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & (1 << (2))) == 0)
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO2Val = 0;
                        ExportNodeParam["GPIO2 Initial State"] = "Low";
                    }
                    else
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO2Val = 1;
                        ExportNodeParam["GPIO2 Initial State"] = "High";
                    }
                }
            }
            else
            {
                gView.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage = 0x3;
                ExportNodeParam["GPIO2 Pin Usage"] = "Clock Out";
            }

            // For GPIO3, bit 0 of I2SCFG takes precedence over the GPIO registers and selects the
            // bit clock output role, stored as usage 3.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (1 << (0))) == 0)
            {
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (1 << (3))) == 0)
                {
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & (1 << (3))) == 0)
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage = Byte.Parse(2.ToString());
                        ExportNodeParam["GPIO3 Pin Usage"] = "Manual Discovery Input";
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage = Byte.Parse(0.ToString());
                        ExportNodeParam["GPIO3 Pin Usage"] = "Interrupt Input";
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & (1 << (3))) == 0)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO3Interrupt = 0;
                            ExportNodeParam["GPIO3 Interrupt Input"] = "Disabled";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO3Interrupt = 1;
                            ExportNodeParam["GPIO3 Interrupt Input"] = "Enabled";
                        }
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & (1 << (3))) == 0)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO3IntPolarity = 0;
                            ExportNodeParam["Interrupt Polarity"] = "Rising Edge";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO3IntPolarity = 1;
                            ExportNodeParam["Interrupt Polarity"] = "Falling Edge";
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage = Byte.Parse(1.ToString());
                    ExportNodeParam["GPIO3 Pin Usage"] = "Reset/Fault Output";
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & (1 << (3))) == 0)
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO3Val = 0;
                        ExportNodeParam["GPIO3 Initial State"] = "Low";
                    }
                    else
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO3Val = 1;
                        ExportNodeParam["GPIO3 Initial State"] = "High";
                    }
                }
            }
            else
            {
                gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage = 0x3;
                ExportNodeParam["GPIO3 Pin Usage"] = "Bit Clock Out";
            }

            // For GPIO4, bit 1 of I2SCFG takes precedence and selects the frame clock/data sync
            // output role. Byte.Parse of "3" stores the same value 3 that the other pins assign
            // directly.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (1 << (1))) == 0)
            {
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (1 << (4))) == 0)
                {
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & (1 << (4))) == 0)
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage = Byte.Parse(2.ToString());
                        ExportNodeParam["GPIO4 Pin Usage"] = "Manual Discovery Input";
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage = Byte.Parse(0.ToString());
                        ExportNodeParam["GPIO4 Pin Usage"] = "Interrupt Input";
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & (1 << (4))) == 0)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO4Interrupt = 0;
                            ExportNodeParam["GPIO4 Interrupt Input"] = "Disabled";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO4Interrupt = 1;
                            ExportNodeParam["GPIO4 Interrupt Input"] = "Enabled";
                        }
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & (1 << (4))) == 0)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO4IntPolarity = 0;
                            ExportNodeParam["Interrupt Polarity"] = "Rising Edge";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO4IntPolarity = 1;
                            ExportNodeParam["Interrupt Polarity"] = "Falling Edge";
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage = Byte.Parse(1.ToString());
                    ExportNodeParam["GPIO4 Pin Usage"] = "Reset/Fault Output";
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & (1 << (4))) == 0)
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO4Val = 0;
                        ExportNodeParam["GPIO4 Initial State"] = "Low";
                    }
                    else
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO4Val = 1;
                        ExportNodeParam["GPIO4 Initial State"] = "High";
                    }
                }
            }
            else
            {
                gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage = Byte.Parse(0x3.ToString());
                ExportNodeParam["GPIO4 Pin Usage"] = "Frame Clock/Data Sync Out";
            }

            // GPIO5 has two levels of precedence. PDMCTL bit 0 wins first and gives usage 4, then
            // I2SCFG bit 4 gives usage 3, and only if both are clear are the GPIO registers used.
            // With PDMCTL = 0x55, bit 0 is set, so GPIO5 is the PDM clock output whatever I2SCFG
            // holds.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & (1 << (0))) == 0)
            {
                if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (1 << (4))) == 0)
                {
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (1 << (5))) == 0)
                    {
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & (1 << (5))) == 0)
                        {
                            gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage = Byte.Parse(2.ToString());
                            ExportNodeParam["GPIO5 Pin Usage"] = "Manual Discovery Input";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage = Byte.Parse(0.ToString());
                            ExportNodeParam["GPIO5 Pin Usage"] = "Interrupt Input";
                            if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & (1 << (5))) == 0)
                            {
                                gView.sGPIOSettings.sPinIntConfig.bGPIO5Interrupt = 0;
                                ExportNodeParam["GPIO5 Interrupt Input"] = "Disabled";
                            }
                            else
                            {
                                gView.sGPIOSettings.sPinIntConfig.bGPIO5Interrupt = 1;
                                ExportNodeParam["GPIO5 Interrupt Input"] = "Enabled";
                            }
                            if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & (1 << (5))) == 0)
                            {
                                gView.sGPIOSettings.sPinIntConfig.bGPIO5IntPolarity = 0;
                                ExportNodeParam["Interrupt Polarity"] = "Rising Edge";
                            }
                            else
                            {
                                gView.sGPIOSettings.sPinIntConfig.bGPIO5IntPolarity = 1;
                                ExportNodeParam["Interrupt Polarity"] = "Falling Edge";
                            }
                        }
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage = Byte.Parse(1.ToString());
                        ExportNodeParam["GPIO5 Pin Usage"] = "Reset/Fault Output";
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & (1 << (5))) == 0)
                        {
                            gView.sGPIOSettings.sOutPinVal.bGPIO5Val = 0;
                            ExportNodeParam["GPIO5 Initial State"] = "Low";
                        }
                        else
                        {
                            gView.sGPIOSettings.sOutPinVal.bGPIO5Val = 1;
                            ExportNodeParam["GPIO5 Initial State"] = "High";
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage = 0x3;
                    ExportNodeParam["GPIO5 Pin Usage"] = "Data Out";
                }
            }
            else
            {
                gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage = 0x4;
                ExportNodeParam["GPIO5 Pin Usage"] = "Pulse Density Modulation Clock Out";
            }

            // GPIO6 follows the same precedence using PDMCTL bit 2 and then I2SCFG bit 5. With
            // PDMCTL = 0x55, bit 2 is set, so GPIO6 becomes the PDM data input with usage 4.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & (1 << (2))) == 0)
            {
                if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (1 << (5))) == 0)
                {
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (1 << (6))) == 0)
                    {
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & (1 << (6))) == 0)
                        {
                            gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage = Byte.Parse(2.ToString());
                            ExportNodeParam["GPIO6 Pin Usage"] = "Manual Discovery Input";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage = Byte.Parse(0.ToString());
                            ExportNodeParam["GPIO6 Pin Usage"] = "Interrupt Input";
                            if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & (1 << (6))) == 0)
                            {
                                gView.sGPIOSettings.sPinIntConfig.bGPIO6Interrupt = 0;
                                ExportNodeParam["GPIO6 Interrupt Input"] = "Disabled";
                            }
                            else
                            {
                                gView.sGPIOSettings.sPinIntConfig.bGPIO6Interrupt = 1;
                                ExportNodeParam["GPIO6 Interrupt Input"] = "Enabled";
                            }
                            if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & (1 << (6))) == 0)
                            {
                                gView.sGPIOSettings.sPinIntConfig.bGPIO6IntPolarity = 0;
                                ExportNodeParam["Interrupt Polarity"] = "Rising Edge";
                            }
                            else
                            {
                                gView.sGPIOSettings.sPinIntConfig.bGPIO6IntPolarity = 1;
                                ExportNodeParam["Interrupt Polarity"] = "Falling Edge";
                            }
                        }
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage = Byte.Parse(1.ToString());
                        ExportNodeParam["GPIO6 Pin Usage"] = "Reset/Fault Output";
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & (1 << (6))) == 0)
                        {
                            gView.sGPIOSettings.sOutPinVal.bGPIO6Val = 0;
                            ExportNodeParam["GPIO6 Initial State"] = "Low";
                        }
                        else
                        {
                            gView.sGPIOSettings.sOutPinVal.bGPIO6Val = 1;
                            ExportNodeParam["GPIO6 Initial State"] = "High";
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage = Byte.Parse(3.ToString());
                    ExportNodeParam["GPIO6 Pin Usage"] = "Data In";
                }
            }
            else
            {
                gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage = Byte.Parse(4.ToString());
                ExportNodeParam["GPIO6 Pin Usage"] = "Pulse Density Modulation Data In";
            }


            // Bit 0 of PINCFG sets the GPIO drive strength flag for every part number.
            if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG & (1 << (0))) == 0)
            {
                gView.sGPIOSettings.bHighDriveStrength = 0;
                ExportNodeParam["GPIO Drive Strength"] = "Low";
            }
            else
            {
                gView.sGPIOSettings.bHighDriveStrength = 1;
                ExportNodeParam["GPIO Drive Strength"] = "High";
            }
            // The I2C drive strength, from PINCFG bit 3, is decoded only for the two listed part
            // numbers. For other parts bI2CDriveStrength and its key are left as they were.
            if ((gView.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2327) || (gView.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328))
            {
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG & (1 << (3))) == 0)
                {
                    gView.sGPIOSettings.bI2CDriveStrength = 0;
                    ExportNodeParam["I\u00B2C Drive Strength"] = "Low";
                }
                else
                {
                    gView.sGPIOSettings.bI2CDriveStrength = 1;
                    ExportNodeParam["I\u00B2C Drive Strength"] = "High";
                }
            }

            // Slot counts store the masked bits, 0 or 2 for PDM0 and 0 or 8 for PDM1, and any
            // non-zero value is shown as "4 Slots". With PDMCTL = 0x55 both bits are clear, so
            // both entries read "2 Slots".
            gView.sPDMSettings.nNumSlotsPDM0 = (byte)((nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL) & (2));
            if (gView.sPDMSettings.nNumSlotsPDM0 == 0)
            {
                ExportNodeParam["PDM0 Slots"] = "2 Slots";
            }
            else
            {
                ExportNodeParam["PDM0 Slots"] = "4 Slots";
            }

            gView.sPDMSettings.nNumSlotsPDM1 = (byte)((nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL) & (8));
            if (gView.sPDMSettings.nNumSlotsPDM1 == 0)
            {
                ExportNodeParam["PDM1 Slots"] = "2 Slots";
            }
            else
            {
                ExportNodeParam["PDM1 Slots"] = "4 Slots";
            }

            // Bit 4 of PDMCTL drives the filter flag; with PDMCTL = 0x55 it is set and the label
            // is "Enabled".
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & (1 << (4))) != 0)
            {
                gView.sPDMSettings.bHPFUse = 1;
                ExportNodeParam["PDM Decimation Filter"] = "Enabled";
            }
            else
            {
                gView.sPDMSettings.bHPFUse = 0;
                ExportNodeParam["PDM Decimation Filter"] = "Disabled";
            }

            // The cutoff keeps bits 5 to 7 in place, so it is always a multiple of 0x20 from 0 to
            // 0xE0. With PDMCTL = 0x55 it is 0x40, labelled "1.4 Hz". The values 0xC0 and 0xE0
            // have no label of their own and become "Not specified".
            gView.sPDMSettings.nHPFCutOff = (byte)((nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL) & (0xE0));
            if (gView.sPDMSettings.nHPFCutOff == 0)
            {
                ExportNodeParam["Corner Frequency"] = "FULL BW";
            }
            else if (gView.sPDMSettings.nHPFCutOff == 0x20)
            {
                ExportNodeParam["Corner Frequency"] = "0.15 Hz";
            }
            else if (gView.sPDMSettings.nHPFCutOff == 0x40)
            {
                ExportNodeParam["Corner Frequency"] = "1.4 Hz";
            }
            else if (gView.sPDMSettings.nHPFCutOff == 0x60)
            {
                ExportNodeParam["Corner Frequency"] = "6 Hz";
            }
            else if (gView.sPDMSettings.nHPFCutOff == 0x80)
            {
                ExportNodeParam["Corner Frequency"] = "24 Hz";
            }
            else if (gView.sPDMSettings.nHPFCutOff == 0xA0)
            {
                ExportNodeParam["Corner Frequency"] = "90 Hz";
            }
            else
            {
                ExportNodeParam["Corner Frequency"] = "Not specified";
            }

            // Bits 0 to 6 of INTMSK0 each map to one reporting flag: a set bit stores 1 and
            // "Reported on INTTYPE", a clear bit stores 0 and "Not Reported". For INTMSK0 = 0x05,
            // the HDCNT and CRC errors are reported and the others are not.
            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & (1 << (0))) != 0)
            {
                gView.sInterruptSettings.bReportHDCNTErr = 1;
                ExportNodeParam["HDCNT Error"] = "Reported on INTTYPE";
            }
            else
            {
                gView.sInterruptSettings.bReportHDCNTErr = 0;
                ExportNodeParam["HDCNT Error"] = "Not Reported";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & (1 << (1))) != 0)
            {
                gView.sInterruptSettings.bReportDDErr = 1;
                ExportNodeParam["DISCOVERY Error"] = "Reported on INTTYPE";
            }
            else
            {
                gView.sInterruptSettings.bReportDDErr = 0;
                ExportNodeParam["DISCOVERY Error"] = "Not Reported";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & (1 << (2))) != 0)
            {
                gView.sInterruptSettings.bReportCRCErr = 1;
                ExportNodeParam["CRC Error"] = "Reported on INTTYPE";
            }
            else
            {
                gView.sInterruptSettings.bReportCRCErr = 0;
                ExportNodeParam["CRC Error"] = "Not Reported";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & (1 << (3))) != 0)
            {
                gView.sInterruptSettings.bReportDataParityErr = 1;
                ExportNodeParam["DP Error"] = "Reported on INTTYPE";
            }
            else
            {
                gView.sInterruptSettings.bReportDataParityErr = 0;
                ExportNodeParam["DP Error"] = "Not Reported";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & (1 << (4))) != 0)
            {
                gView.sInterruptSettings.bReportPwrErr = 1;
                ExportNodeParam["PWR Error"] = "Reported on INTTYPE";
            }
            else
            {
                gView.sInterruptSettings.bReportPwrErr = 0;
                ExportNodeParam["PWR Error"] = "Not Reported";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & (1 << (5))) != 0)
            {
                gView.sInterruptSettings.bReportErrCntOverFlow = 1;
                ExportNodeParam["Error Counter"] = "Reported on INTTYPE";
            }
            else
            {
                gView.sInterruptSettings.bReportErrCntOverFlow = 0;
                ExportNodeParam["Error Counter"] = "Not Reported";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & (1 << (6))) != 0)
            {
                gView.sInterruptSettings.bReportSRFMissErr = 1;
                ExportNodeParam["SRFMISS Error"] = "Reported on INTTYPE";
            }
            else
            {
                gView.sInterruptSettings.bReportSRFMissErr = 0;
                ExportNodeParam["SRFMISS Error"] = "Not Reported";
            }


            // Bits 0 to 6 of INTMSK1 map to GPIO0 through GPIO6. These blocks run after the pin
            // decoding and always set the "GPIOn Interrupt Input" keys, so the text they write
            // replaces the enable/disable text from the GPIO section. The bGPIOnInterrupt fields
            // in the view are not affected.
            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & (1 << (0))) != 0)
            {
                gView.sInterruptSettings.bReportGPIO0 = 1;
                ExportNodeParam["GPIO0 Interrupt Input"] = "Reported on INTTYPE";
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO0 = 0;
                ExportNodeParam["GPIO0 Interrupt Input"] = "Not Reported";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & (1 << (1))) != 0)
            {
                gView.sInterruptSettings.bReportGPIO1 = 1;
                ExportNodeParam["GPIO1 Interrupt Input"] = "Reported on INTTYPE";
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO1 = 0;
                ExportNodeParam["GPIO1 Interrupt Input"] = "Not Reported";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & (1 << (2))) != 0)
            {
                gView.sInterruptSettings.bReportGPIO2 = 1;
                ExportNodeParam["GPIO2 Interrupt Input"] = "Reported on INTTYPE";
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO2 = 0;
                ExportNodeParam["GPIO2 Interrupt Input"] = "Not Reported";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & (1 << (3))) != 0)
            {
                gView.sInterruptSettings.bReportGPIO3 = 1;
                ExportNodeParam["GPIO3 Interrupt Input"] = "Reported on INTTYPE";
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO3 = 0;
                ExportNodeParam["GPIO3 Interrupt Input"] = "Not Reported";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & (1 << (4))) != 0)
            {
                gView.sInterruptSettings.bReportGPIO4 = 1;
                ExportNodeParam["GPIO4 Interrupt Input"] = "Reported on INTTYPE";
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO4 = 0;
                ExportNodeParam["GPIO4 Interrupt Input"] = "Not Reported";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & (1 << (5))) != 0)
            {
                gView.sInterruptSettings.bReportGPIO5 = 1;
                ExportNodeParam["GPIO5 Interrupt Input"] = "Reported on INTTYPE";
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO5 = 0;
                ExportNodeParam["GPIO5 Interrupt Input"] = "Not Reported";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & (1 << (6))) != 0)
            {
                gView.sInterruptSettings.bReportGPIO6 = 1;
                ExportNodeParam["GPIO6 Interrupt Input"] = "Reported on INTTYPE";
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO6 = 0;
                ExportNodeParam["GPIO6 Interrupt Input"] = "Not Reported";
            }

            // The remaining registers are copied raw, masked to their low byte for both the field
            // and the label. A value of 0x1A3 would be stored as 0xA3 and shown as "0xA3".
            gView.sRegSettings.nSWCTL = (Byte)((nNode.oProperties.nCTLRegister.nREG_A2B_SWCTL) & 0xFF);
            ExportNodeParam["SWCTL Register"] = "0x" + string.Format("{0:X}", (nNode.oProperties.nCTLRegister.nREG_A2B_SWCTL) & 0xFF);

            gView.sRegSettings.nTESTMODE = (Byte)((nNode.oProperties.nPRBSRegister.nREG_A2B_TESTMODE) & 0xFF);
            ExportNodeParam["TESTMODE Register"] = "0x" + string.Format("{0:X}", (nNode.oProperties.nPRBSRegister.nREG_A2B_TESTMODE) & 0xFF);

            gView.sRegSettings.nBECCTL = (Byte)((nNode.oProperties.nINTRegister.nREG_A2B_BECCTL) & 0xFF);
            ExportNodeParam["BECCTL Register"] = "0x" + string.Format("{0:X}", (nNode.oProperties.nINTRegister.nREG_A2B_BECCTL) & 0xFF);

            gView.sRegSettings.nERRMGMT = (Byte)((nNode.oProperties.nI2CI2SRegister.nREG_A2B_ERRMGMT) & 0xFF);
            ExportNodeParam["ERRMGMT Register"] = "0x" + string.Format("{0:X}", (nNode.oProperties.nI2CI2SRegister.nREG_A2B_ERRMGMT) & 0xFF);

            gView.sRegSettings.nPLLCTL = (Byte)((nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL) & 0xFF);
            ExportNodeParam["PLLCTL Register"] = "0x" + string.Format("{0:X}", (nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL) & 0xFF);

            gView.sRegSettings.nI2STEST = (Byte)((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STEST) & 0xFF);
            ExportNodeParam["I2STEST Register"] = "0x" + string.Format("{0:X}", (nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STEST) & 0xFF);

            gView.sRegSettings.nGENERR = (Byte)((nNode.oProperties.nINTRegister.nREG_A2B_GENERR) & 0xFF);
            ExportNodeParam["GENERR Register"] = "0x" + string.Format("{0:X}", (nNode.oProperties.nINTRegister.nREG_A2B_GENERR) & 0xFF);

            gView.sRegSettings.nRAISE = (Byte)((nNode.oProperties.nINTRegister.nREG_A2B_RAISE) & 0xFF);
            ExportNodeParam["RAISE Register"] = "0x" + string.Format("{0:X}", (nNode.oProperties.nINTRegister.nREG_A2B_RAISE) & 0xFF);

            // A new 16-entry array replaces any array already in the view, and every slot gets a
            // default-constructed config, so slots beyond the connected count stay at their
            // defaults.
            gView.apPeriConfig = new A2B_PERIPHERAL_DEVICE_CONFIG[16];
            for (int nCount = 0; nCount < 16; nCount++)
            {
                gView.apPeriConfig[nCount] = new A2B_PERIPHERAL_DEVICE_CONFIG();
            }
            // The count is cast to Byte for the view, but the loop below uses the full count. It
            // must not exceed 16, the array length, or indexing apsPeriConfig throws, and
            // nConnectedTo must hold at least that many entries.
            gView.nNumPeriDevice = (Byte)nNode.nConnectedToCount;
            ExportNodeParam["Number of Connected Devices"] = "0x" + string.Format("{0:X}", (nNode.nConnectedToCount));

            // Per-peripheral keys embed the loop index, for example "Peripheral_2_Type" for the
            // third device. The programming file key uses a space rather than an underscore before
            // "Programming Configuration File".
            for (int nCount = 0; nCount < nNode.nConnectedToCount; nCount++)
            {
                if (nNode.nConnectedTo[nCount].Prop.ProgDuringDiscovery == true)
                {
                    gView.apPeriConfig[nCount].bPgmDiscovery = 1;
                    ExportNodeParam["Peripheral_" + nCount.ToString() + "_Arrangement"] = "Enabled";
                    // A file name is copied only when programming during discovery is on and the
                    // name is not empty. Otherwise sPeriConfigFileName keeps its default from the
                    // constructor, and no file key is written for that index.
                    if (nNode.nConnectedTo[nCount].Prop.ProgrammingFile != "")
                    {
                        gView.apPeriConfig[nCount].sPeriConfigFileName = nNode.nConnectedTo[nCount].Prop.ProgrammingFile;
                        ExportNodeParam["Peripheral_" + nCount.ToString() + " Programming Configuration File"] = gView.apPeriConfig[nCount].sPeriConfigFileName;
                    }
                }
                else
                {
                    gView.apPeriConfig[nCount].bPgmDiscovery = 0;
                    ExportNodeParam["Peripheral_" + nCount.ToString() + "_Arrangement"] = "Disabled";
                }
                // Device type codes map as 0 Transceiver, 1 Microphone, 2 Amplifier, 3 Sensor and
                // 4 DAC. Any other code is stored unchanged but labelled "Not specified".
                gView.apPeriConfig[nCount].eDeviceType = (Byte)nNode.nConnectedTo[nCount].eDeviceType;
                if (gView.apPeriConfig[nCount].eDeviceType == 0)
                {
                    ExportNodeParam["Peripheral_" + nCount.ToString() + "_Type"] = "Transceiver";
                }
                else if (gView.apPeriConfig[nCount].eDeviceType == 1)
                {
                    ExportNodeParam["Peripheral_" + nCount.ToString() + "_Type"] = "Microphone";
                }
                else if (gView.apPeriConfig[nCount].eDeviceType == 3)
                {
                    ExportNodeParam["Peripheral_" + nCount.ToString() + "_Type"] = "Sensor";
                }
                else if (gView.apPeriConfig[nCount].eDeviceType == 4)
                {
                    ExportNodeParam["Peripheral_" + nCount.ToString() + "_Type"] = "DAC";
                }
                else if (gView.apPeriConfig[nCount].eDeviceType == 2)
                {
                    ExportNodeParam["Peripheral_" + nCount.ToString() + "_Type"] = "Amplifier";
                }
                else
                {
                    ExportNodeParam["Peripheral_" + nCount.ToString() + "_Type"] = "Not specified";
                }
                // The I2C address is truncated to a byte for the view, while the label formats the
                // property value itself.
                gView.apPeriConfig[nCount].nI2Caddr = (Byte)nNode.nConnectedTo[nCount].Prop.I2CAddress;
                ExportNodeParam["Peripheral_" + nCount.ToString() + "_I2C Address"] = "0x" + string.Format("{0:X}", (nNode.nConnectedTo[nCount].Prop.I2CAddress));
                // Only the exact value 1 is labelled "Enabled"; 0 or any other value is labelled
                // "Disabled".
                gView.apPeriConfig[nCount].bI2CInterfaceInUse = nNode.nConnectedTo[nCount].Prop.PrmInterfaceInUse;
                if (gView.apPeriConfig[nCount].bI2CInterfaceInUse == 1)
                {
                    ExportNodeParam["Peripheral_" + nCount.ToString() + "_I2C Interface"] = "Enabled";
                }
                else
                {
                    ExportNodeParam["Peripheral_" + nCount.ToString() + "_I2C Interface"] = "Disabled";
                }
                // The four channel counts are copied as bytes and labelled in hex, with no check
                // against the TDM slot count decoded earlier.
                gView.apPeriConfig[nCount].nChRx0 = (Byte)nNode.nConnectedTo[nCount].nNumLocalRx0Chnls;
                ExportNodeParam["Peripheral_" + nCount.ToString() + "_Number of audio Rx0 channels"] = "0x" + string.Format("{0:X}", (nNode.nConnectedTo[nCount].nNumLocalRx0Chnls));
                gView.apPeriConfig[nCount].nChRx1 = (Byte)nNode.nConnectedTo[nCount].nNumLocalRx1Chnls;
                ExportNodeParam["Peripheral_" + nCount.ToString() + "_Number of audio Rx1 channels"] = "0x" + string.Format("{0:X}", (nNode.nConnectedTo[nCount].nNumLocalRx1Chnls));
                gView.apPeriConfig[nCount].nChTx0 = (Byte)nNode.nConnectedTo[nCount].nNumLocalTx0Chnls;
                ExportNodeParam["Peripheral_" + nCount.ToString() + "_Number of audio Tx0 channels"] = "0x" + string.Format("{0:X}", (nNode.nConnectedTo[nCount].nNumLocalTx0Chnls));
                gView.apPeriConfig[nCount].nChTx1 = (Byte)nNode.nConnectedTo[nCount].nNumLocalTx1Chnls;
                ExportNodeParam["Peripheral_" + nCount.ToString() + "_Number of audio Tx1 channels"] = "0x" + string.Format("{0:X}", (nNode.nConnectedTo[nCount].nNumLocalTx1Chnls));
                // Each pin-use flag is cast to a byte and then compared with 1, so only a value of
                // exactly 1 is labelled "Enabled" and any other value shows "Disabled".
                gView.apPeriConfig[nCount].bUseRx0 = (Byte)nNode.nConnectedTo[nCount].bRx0PinInUse;
                if (gView.apPeriConfig[nCount].bUseRx0 == 1)
                {
                    ExportNodeParam["Peripheral_" + nCount.ToString() + "_Rx0 Pin"] = "Enabled";
                }
                else
                {
                    ExportNodeParam["Peripheral_" + nCount.ToString() + "_Rx0 Pin"] = "Disabled";
                }
                gView.apPeriConfig[nCount].bUseRx1 = (Byte)nNode.nConnectedTo[nCount].bRx1PinInUse;
                if (gView.apPeriConfig[nCount].bUseRx1 == 1)
                {
                    ExportNodeParam["Peripheral_" + nCount.ToString() + "_Rx1 Pin"] = "Enabled";
                }
                else
                {
                    ExportNodeParam["Peripheral_" + nCount.ToString() + "_Rx1 Pin"] = "Disabled";
                }
                gView.apPeriConfig[nCount].bUseTx0 = (Byte)nNode.nConnectedTo[nCount].bTx0PinInUse;
                if (gView.apPeriConfig[nCount].bUseTx0 == 1)
                {
                    ExportNodeParam["Peripheral_" + nCount.ToString() + "_Tx0 Pin"] = "Enabled";
                }
                else
                {
                    ExportNodeParam["Peripheral_" + nCount.ToString() + "_Tx0 Pin"] = "Disabled";
                }
                gView.apPeriConfig[nCount].bUseTx1 = (Byte)nNode.nConnectedTo[nCount].bTx1PinInUse;
                if (gView.apPeriConfig[nCount].bUseTx1 == 1)
                {
                    ExportNodeParam["Peripheral_" + nCount.ToString() + "_Tx1 Pin"] = "Enabled";
                }
                else
                {
                    ExportNodeParam["Peripheral_" + nCount.ToString() + "_Tx1 Pin"] = "Disabled";
                }
            }
        }
    }
}
