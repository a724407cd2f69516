/*
 * Fills one sub-node's register image from a flat table of exported settings. Each setting is
 * looked up by a fixed key in ExportNodeParam and turns into a bit set, a bit cleared, or a whole
 * register value parsed from hex. The single method first replaces nNode.oProperties with a new
 * object, so every OR and AND-NOT that follows builds on that object's starting field values, not
 * on earlier node state. Some fields are written only when the node's part name matches listed
 * strings. Last, it checks the exported connected-device count against the node's own count: on a
 * mismatch it reports an error and stops, otherwise it rebuilds the connected-peripheral list from
 * per-index keys.
 */
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.Utility;
using System;
using System.Collections.Generic;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class SubNode_242x_Imex
    {
        /// <summary>
        /// ExportNodeParam must hold every key read on the path taken. The dictionary indexer
        /// throws KeyNotFoundException for a missing key, and every parse below can throw too;
        /// either leaves nNode partly written. All string tests are exact comparisons, so a value
        /// that matches no listed choice falls to the final else of its chain. nNode is changed in
        /// place. sdkEvents is used only when the count check at the end fails.
        /// </summary>
        public static void WriteSubNodesToGraphNodesFromAD241x(Dictionary<string, string> ExportNodeParam, ref ADI_A2B_NODE nNode, A2bSdkEvents sdkEvents)
        {
            // Set the Properties for the SubNode
            nNode.oProperties = new ADI_A2B_NODE_PROPERTIES();
            // strPartType is the name of the ePartNum enum value as ToString returns it. Most part
            // checks below compare this string to fixed names; only the AD2327/AD2328 check
            // compares the enum value itself.
            string strPartType = nNode.Policy.ePartNum.ToString();
            // Each of the three discovery-mode flags maps the exact string "0" to 0 and any other
            // string to 1.
            if (ExportNodeParam["BCDiscoveryMode"] == "0")
            {
                // These fields belong to oSubNodePrgRegSettings, which the new oProperties object
                // above does not replace, so they are assigned outright rather than ORed.
                nNode.oSubNodePrgRegSettings.nI2SReg = 0;
            }
            else
            {
                nNode.oSubNodePrgRegSettings.nI2SReg = 1;
            }
            // Same rule as the bit-clock discovery flag: "0" gives 0 and anything else gives 1.
            if (ExportNodeParam["PinConfigDiscoveryMode"] == "0")
            {
                nNode.oSubNodePrgRegSettings.nPinConfigReg = 0;
            }
            else
            {
                nNode.oSubNodePrgRegSettings.nPinConfigReg = 1;
            }
            // Same rule again, this time for the rate setting.
            if (ExportNodeParam["RateDiscoveryMode"] == "0")
            {
                nNode.oSubNodePrgRegSettings.nRateReg = 0;
            }
            else
            {
                nNode.oSubNodePrgRegSettings.nRateReg = 1;
            }

            // Only these three part names get I2SGCFG, I2SRATE, SYNCOFFSET, I2SCFG bits
            // 0x4/0x8/0x40/0x80 and CLK2CFG written; for other parts these keep the new object's
            // starting values. The bit-clock direction chain ORs a 3-bit code into I2SGCFG:
            // "Input" gives 0, the six "Output" strings give 1 to 6 in the order listed, and any
            // other text gives 7. Each match must include the dash character in the string
            // exactly.
            if ((strPartType == "AD2420") || (strPartType == "AD2425") || (strPartType == "AD2428"))
            {
                // I2CI2S Configuration
                if (ExportNodeParam["I2SBCLkDir"] == "Input")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG | 0x0);
                else if (ExportNodeParam["I2SBCLkDir"] == "Output – Transmit on falling edge")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG | 0x1);
                else if (ExportNodeParam["I2SBCLkDir"] == "Output – Transmit on negative edge")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG | 0x2);
                else if (ExportNodeParam["I2SBCLkDir"] == "Output – Transmit on falling edge, sync MCLK rising edge")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG | 0x3);
                else if (ExportNodeParam["I2SBCLkDir"] == "Output – Transmit on negative edge, sync MCLK rising edge")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG | 0x4);
                else if (ExportNodeParam["I2SBCLkDir"] == "Output – Transmit on falling edge, sync MCLK falling edge")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG | 0x5);
                else if (ExportNodeParam["I2SBCLkDir"] == "Output – Transmit on negative edge, sync MCLK falling edge")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG | 0x6);
                else
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG | 0x7);

                // I2S Rate
                if (ExportNodeParam["PwrSncMaster"] == "Sample Rate")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE | 0x0);
                else if (ExportNodeParam["PwrSncMaster"] == "48")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE | 0x5);
                else
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE | 0x6);
                // I2SGCFG also takes 0x10 from EdgeAlignClk. "On" sets the bit; any other value
                // ORs 0, which leaves the bit as the new object started.
                if (ExportNodeParam["EdgeAlignClk"] == "On")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG | 0x10);
                else
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG | 0x0);
                // Bit 0x20 is cleared only for the exact text "Ignore all zeros" and is set for
                // any other value.
                if (ExportNodeParam["IgnZeroSyncData"] == "Ignore all zeros")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & (~0x20));
                else
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG | 0x20);
                // Bit 0x80 is cleared for "Off" and set for every other value, including a
                // misspelled "off".
                if (ExportNodeParam["Enable"] == "Off")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & (~0x80));
                else
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG | 0x80);
                // The polarity is reversed here: TxMsb "Disable" sets 0x40, and any other value
                // clears it. With the code from the direction chain in bits 0 to 2, I2SGCFG has
                // its bits in the low byte filled by this section.
                if (ExportNodeParam["TxMsb"] == "Disable")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG | 0x40);
                else
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & (~0x40));
                // Sync Offset
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_SYNCOFFSET = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_SYNCOFFSET | UInt16.Parse(ExportNodeParam["I2SSnCDelay"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier));
                // I2S Configuration
                if (ExportNodeParam["I2CPulLUp"] == "Off")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (~0x8));
                else
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG | 0x8);
                // I2SCFG collects bits from several places: 0x8 and 0x80 here, 0x4 and 0x40 next,
                // and 0x1, 0x2, 0x10 and 0x20 in the GPIO3 to GPIO6 sections. No two settings
                // touch the same bit, so their order does not change the result.
                if (ExportNodeParam["SelfBootOp"] == "Off")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (~0x80));
                else
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG | 0x80);
                // The polarity is reversed: EnaFastMode "Off" sets 0x4, and any other value clears
                // it.
                if (ExportNodeParam["EnaFastMode"] == "Off")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG | 0x4);
                else
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (~0x4));
                // The polarity is reversed: PwrSnc "Off" sets I2SCFG 0x40. The sample-rate step
                // below reads a separate key spelled PWRSNC and drives I2SRATE 0x40 the same way.
                // The low bits of I2SRATE were ORed above from PwrSncMaster: "Sample Rate" gives
                // 0, "48" gives 5, anything else gives 6.
                if (ExportNodeParam["PwrSnc"] == "Off")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG | 0x40);
                else
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (~0x40));

                // Sample Rate
                if (ExportNodeParam["PWRSNC"] == "Off")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE | 0x40);
                else
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE & (~0x40));
                // CLK2CFG
                if (ExportNodeParam["ClkOutPinOpMode"] == "Over Sampling rate pin")
                    nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG = (UInt16)(nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG | 0x0);
                else
                    nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG = (UInt16)(nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG | 0x1);
            }

            // Response Cycles
            nNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS = UInt16.Parse(ExportNodeParam["CustomRespCycles"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);

            // The up and down slot counts are replaced, not ORed, and only for these six part
            // names; other parts keep the new object's starting values. The response-cycle value
            // just above is set for every part. The same six names also gate SWCTL further down.
            if ((strPartType == "AD2420") || (strPartType == "AD2427") || (strPartType == "AD2428")|| (strPartType == "AD2429")||(strPartType == "AD2421") ||(strPartType == "AD2428W"))
            {
                // This is the hex pattern used throughout. Substring(2) drops the first two
                // characters, such as a "0x" prefix, and AllowHexSpecifier reads the rest as hex
                // digits, so "0x1F" gives 31. A string shorter than two characters throws
                // ArgumentOutOfRangeException, and a value above 0xFFFF throws OverflowException.
                nNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS = UInt16.Parse(ExportNodeParam["CustomUpSlots"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
                nNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS = UInt16.Parse(ExportNodeParam["CustomDnSlots"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            }
            // I2CCFG is written for every part. Bit 0x1 follows BypassEdgeDiscovery; "Off" clears
            // it and any other value sets it.
            if (ExportNodeParam["BypassEdgeDiscovery"] == "Off")
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG & (~0x1));
            else
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG | 0x1);

            // Bit 0x4 follows the same rule as bit 0x1 above, driven by BCSynchForceBitClkOut.
            if (ExportNodeParam["BCSynchForceBitClkOut"] == "Off")
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG & (~0x4));
            else
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG | 0x4);
            // These three slot registers are assigned for every part, replacing any starting value
            // rather than ORing into it.
            nNode.oProperties.nCTLRegister.nREG_A2B_BCDNSLOTS = UInt16.Parse(ExportNodeParam["BCMasterDnSlots"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            nNode.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS = UInt16.Parse(ExportNodeParam["LocalDnSlots"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            nNode.oProperties.nCTLRegister.nREG_A2B_LUPSLOTS = UInt16.Parse(ExportNodeParam["LocalUpSlots"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            // AsideCableLen is parsed with only AllowDecimalPoint and the current culture. "12.5"
            // gives 12.5 in a culture whose decimal separator is a dot. A sign, a thousands
            // separator, or leading or trailing spaces make float.Parse throw FormatException.
            nNode.Policy.nAsideCableLen = float.Parse(ExportNodeParam["AsideCableLen"], System.Globalization.NumberStyles.AllowDecimalPoint);

            // GPIO0
            if (ExportNodeParam["GPIO_0OutFunction"] == "Unused")
            {
                // Disable the GPIO0 input and output
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & (~0x1));
                // GPIO n uses bit 1 << n in GPIOIEN, GPIOOEN, PINTEN, PINTINV and GPIODAT: 0x1 for
                // GPIO0 up to 0x40 for GPIO6. "Unused" clears both enables and leaves that GPIO's
                // PINTEN, PINTINV and GPIODAT bits at their starting values.
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (~0x1));
            }
            else if (ExportNodeParam["GPIO_0OutFunction"] == "Input")
            {
                // Enable the GPIO0 input, disable output
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN | 0x1);
                // The interrupt mask and level keys are read only on the Input path. The level is
                // reversed: "High" clears the PINTINV bit, and any other value sets it.
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (~0x1));
                // Enable Interrupt mask for GPIO0
                if (ExportNodeParam["GPIO_0IntrMask"] == "Enable")
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN | 0x1);
                else
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & (~0x1));
                // Set Interrupt level
                if (ExportNodeParam["GPIO_0IntrLevel"] == "High")
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & (~0x1));
                else
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV | 0x1);
            }
            else // Enable the GPIO0 Output
            {
                // For GPIO0 and GPIO1, any value other than "Unused" or "Input" takes this path.
                // It sets the output enable and reads the pin-level key, but leaves the
                // input-enable bit as it started.
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN | 0x1);
                // Set default output level
                if (ExportNodeParam["GPIO_0OutPinLevel"] == "High")
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT | 0x1);  // Set high
                else
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & (~0x1)); // Set Low
            }
            
            // GPIO1
            if (ExportNodeParam["GPIO_1OutFunction"] == "Unused")
            {
                // Disable the GPIO1 input and output
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & (~0x2));
                // GPIO1 repeats the GPIO0 logic with bit 0x2.
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (~0x2));
            }
            else if (ExportNodeParam["GPIO_1OutFunction"] == "Input")
            {
                // Enable the GPIO1 input, disable output
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN | 0x2);
                // On Input, GPIO1's mask and level keys set or clear bit 0x2 of PINTEN and
                // PINTINV.
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (~0x2));
                // Enable Interrupt mask for GPIO1
                if (ExportNodeParam["GPIO_1IntrMask"] == "Enable")
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN | 0x2);
                else
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & (~0x2));
                // Set Interrupt level
                if (ExportNodeParam["GPIO_1IntrLevel"] == "High")
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & (~0x2));
                else
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV | 0x2);
            }
            else // Enable the GPIO1 Output
            {
                // Any GPIO_1OutFunction besides "Unused" and "Input" counts as an output, as with
                // GPIO0.
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN | 0x2);
                // Set default output level
                if (ExportNodeParam["GPIO_1OutPinLevel"] == "High")
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT | 0x2);  // Set high
                else
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & (~0x2)); // Set Low
            }

            // GPIO2
            if (ExportNodeParam["GPIO_2OutFunction"] == "Unused")
            {
                // Disable the GPIO2 input and output
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & (~0x4));
                // GPIO2 shares CLKCFG bit 0x1. The Unused, Input and Output branches all clear
                // that bit. Only a value outside those three reaches the last branch, which sets
                // the bit and leaves the GPIO2 enable bits untouched.
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (~0x4));
                nNode.oProperties.nPINIORegister.nREG_A2B_CLKCFG = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_CLKCFG & (~0x1));
            }
            else if (ExportNodeParam["GPIO_2OutFunction"] == "Input")
            {
                // Enable the GPIO2 input, disable output
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN | 0x4);
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (~0x4));
                // Input clears CLKCFG 0x1 as well, so this pin never ends up with both the GPIO
                // input and the clock bit set by this chain.
                nNode.oProperties.nPINIORegister.nREG_A2B_CLKCFG = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_CLKCFG & (~0x1));
                // Enable Interrupt mask for GPIO2
                if (ExportNodeParam["GPIO_2IntrMask"] == "Enable")
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN | 0x4);
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & (~0x4));
                }
                // Set Interrupt level
                if (ExportNodeParam["GPIO_2IntrLevel"] == "High")
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & (~0x4));
                else
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV | 0x4);
            }
            else if (ExportNodeParam["GPIO_2OutFunction"] == "Output")// Enable the GPIO2 Output
            {
                // Output sets only the GPIOOEN bit; GPIOIEN bit 0x4 keeps its starting value.
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN | 0x4);
                nNode.oProperties.nPINIORegister.nREG_A2B_CLKCFG = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_CLKCFG & (~0x1));
                // Set default output level
                if (ExportNodeParam["GPIO_2OutPinLevel"] == "High")
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT | 0x4);  // Set high
                else
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & (~0x4)); // Set Low
            }
            else
            {
                // Set Clock output default frequency
                nNode.oProperties.nPINIORegister.nREG_A2B_CLKCFG = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_CLKCFG | 0x1);
            }

            // GPIO3
            if (ExportNodeParam["GPIO_3OutFunction"] == "Unused")
            {
                // Disable the GPIO3 input and output
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & (~0x8));
                // GPIO3 is paired with I2SCFG bit 0x1. The three GPIO uses clear that bit, and any
                // other value sets it in the final branch without touching the GPIO enables.
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (~0x8));
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (~0x1));
            }
            else if (ExportNodeParam["GPIO_3OutFunction"] == "Input")
            {
                // Enable the GPIO3 input, disable output
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN | 0x8);
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (~0x8));
                // Input, like Unused and Output, clears I2SCFG 0x1 before the interrupt settings
                // are read.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (~0x1));
                // Enable Interrupt mask for GPIO3
                if (ExportNodeParam["GPIO_3IntrMask"] == "Enable")
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN | 0x8);
                else
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & (~0x8));
                // Set Interrupt level
                if (ExportNodeParam["GPIO_3IntrLevel"] == "High")
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & (~0x8));
                else
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV | 0x8);
            }
            else if (ExportNodeParam["GPIO_3OutFunction"] == "Output")// Enable the GPIO3 Output
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN | 0x8);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (~0x1));
                // Set default output level
                if (ExportNodeParam["GPIO_3OutPinLevel"] == "High")
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT | 0x8);  // Set high
                else
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & (~0x8)); // Set Low
            }
            else
            {
                // This branch runs for any value other than "Unused", "Input" or "Output". It sets
                // I2SCFG 0x1, and GPIO3 keeps its starting enable, interrupt and data bits.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG | 0x1);
            }

            // GPIO4
            if (ExportNodeParam["GPIO_4OutFunction"] == "Unused")
            {
                // Disable the GPIO4 input and output
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & (~0x10));
                // GPIO4 follows the GPIO3 pattern, but with I2SCFG bit 0x2 as its
                // alternate-function bit.
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (~0x10));
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (~0x2));
            }
            else if (ExportNodeParam["GPIO_4OutFunction"] == "Input")
            {
                // Enable the GPIO4 input, disable output
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN | 0x10);
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (~0x10));
                // Clearing I2SCFG 0x2 on every GPIO path keeps the alternate function off whenever
                // the pin is used as a GPIO.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (~0x2));
                // Enable Interrupt mask for GPIO4
                if (ExportNodeParam["GPIO_4IntrMask"] == "Enable")
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN | 0x10);
                else
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & (~0x10));
                // Set Interrupt level
                if (ExportNodeParam["GPIO_4IntrLevel"] == "High")
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & (~0x10));
                else
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV | 0x10);
            }
            else if (ExportNodeParam["GPIO_4OutFunction"] == "Output")// Enable the GPIO4 Output
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN | 0x10);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (~0x2));
                // Set default output level
                if (ExportNodeParam["GPIO_4OutPinLevel"] == "High")
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT | 0x10);  // Set high
                else
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & (~0x10)); // Set Low
            }
            else
            {
                // Only an unlisted GPIO_4OutFunction value reaches this branch, which sets I2SCFG
                // 0x2.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG | 0x2);
            }

            // GPIO5
            if (ExportNodeParam["GPIO_5OutFunction"] == "Unused")
            {
                // Disable the GPIO5 input and output
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & (~0x20));
                // GPIO5 has two alternate settings. "SPIO" sets I2SCFG 0x10 and clears PDMCTL 0x1,
                // and any other unlisted value sets PDMCTL 0x1. The Unused, Input and Output
                // branches clear both bits.
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (~0x20));
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (~0x10));
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & (~0x1));
            }
            else if (ExportNodeParam["GPIO_5OutFunction"] == "Input")
            {
                // Enable the GPIO5 input, disable output
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN | 0x20);
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (~0x20));
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (~0x10));
                // These PDMCTL bits are written for every part, including one whose name skips the
                // PDM block further down.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & (~0x1));
                // Enable Interrupt mask for GPIO5
                if (ExportNodeParam["GPIO_5IntrMask"] == "Enable")
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN | 0x20);
                else
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & (~0x20));
                // Set Interrupt level
                if (ExportNodeParam["GPIO_5IntrLevel"] == "High")
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & (~0x20));
                else
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV | 0x20);
            }
            else if (ExportNodeParam["GPIO_5OutFunction"] == "Output")// Enable the GPIO5 Output
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN | 0x20);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (~0x10));
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & (~0x1));
                // Set default output level
                if (ExportNodeParam["GPIO_5OutPinLevel"] == "High")
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT | 0x20);  // Set high
                else
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & (~0x20)); // Set Low
            }
            else if (ExportNodeParam["GPIO_5OutFunction"] == "SPIO")
            {
                // SPIO leaves the GPIO5 enable, interrupt and data bits at their starting values.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG | 0x10);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & (~0x1));
            }
            else
            {
                // Any value not matched above lands here. It sets PDMCTL 0x1 but leaves I2SCFG
                // 0x10 at its starting value.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL | 0x1);
            }

            // GPIO6
            if (ExportNodeParam["GPIO_6OutFunction"] == "Unused")
            {
                // Disable the GPIO6 input and output
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & (~0x40));
                // GPIO6 mirrors GPIO5, using I2SCFG 0x20 for "SPI_MOSI" and PDMCTL 0x4 for any
                // other unlisted value.
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (~0x40));
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (~0x20));
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & (~0x4));
            }
            else if (ExportNodeParam["GPIO_6OutFunction"] == "Input")
            {
                // Enable the GPIO6 input, disable output
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN | 0x40);
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (~0x40));
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (~0x20));
                // Input clears both alternate bits before the interrupt keys are read, as in the
                // GPIO5 section.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & (~0x4));
                // Enable Interrupt mask for GPIO6
                if (ExportNodeParam["GPIO_6IntrMask"] == "Enable")
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN | 0x40);
                else
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & (~0x40));
                // Set Interrupt level
                if (ExportNodeParam["GPIO_6IntrLevel"] == "High")
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & (~0x40));
                else
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV | 0x40);
            }
            else if (ExportNodeParam["GPIO_6OutFunction"] == "Output")// Enable the GPIO6 Output
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN | 0x40);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (~0x20));
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & (~0x4));
                // Set default output level
                if (ExportNodeParam["GPIO_6OutPinLevel"] == "High")
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT | 0x40);  // Set high
                else
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & (~0x40)); // Set Low
            }
            else if (ExportNodeParam["GPIO_6OutFunction"] == "SPI_MOSI")
            {
                // SPI_MOSI sets I2SCFG 0x20, clears PDMCTL 0x4, and leaves the GPIO6 enables
                // untouched.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG | 0x20);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & (~0x4));
            }
            else
            {
                // Only a value outside the five listed choices sets PDMCTL 0x4.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL | 0x4);
            }

            // LEDModePin "Output" sets PINCFG 0x1 and any other value clears it, for every part.
            if (ExportNodeParam["LEDModePin"] == "Output")
                nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG | 0x1);  // Set High
            else
                nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG & (~0x1)); // Set Low

            // PINCFG 0x8 is written only for these two enum values; for every other part it keeps
            // its starting value.
            if ((nNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2327) || (nNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328))
            {
                // "Output" sets 0x8 and any other value clears it.
                if (ExportNodeParam["InterruptModePIN_SDATA"] == "Output")
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG | 0x8);
                else
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG = (UInt16)(nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG & (~0x8));
            }
            // AD2425 doesnt have PDM controls
            if (strPartType != "AD2425")
            {
                // PDMCTL takes 0x2 and 0x8 from DataNotSlot, 0x10 from EnableExtData, and bits
                // 0x20 to 0xE0 from the clock rate. None of these overlap the 0x1 and 0x4 bits
                // already handled by GPIO5 and GPIO6. Any DataNotSlot value other than "Data" sets
                // both 0x2 and 0x8; "Data" ORs 0, leaving both as they started.
                if (ExportNodeParam["DataNotSlot"] == "Data")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL | 0x0);
                else
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL | 0x2);
                // The polarity is reversed: EnableExtData "Off" sets 0x10, and any other value
                // clears it. The clock rate ORs a 3-bit code into bits 5 to 7. The six listed
                // strings give codes 0 to 5, so "6.144" gives code 4, which is 4 << 5 = 0x80. Any
                // other string gives code 6, which is 0xC0.
                if (ExportNodeParam["DataNotSlot"] == "Data")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL | 0x0);
                else
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL | 0x8);
                // Enable External Data in Master/Slave Mode
                if (ExportNodeParam["EnableExtData"] == "Off")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL | 0x10);
                else
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & (~0x10));

                // Master/Slave CLK Rate
                if (ExportNodeParam["SonicSiliconMasterClkRate"] == "1.536")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL | 0x0);
                else if (ExportNodeParam["SonicSiliconMasterClkRate"] == "3.072")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL | 0x20);
                else if (ExportNodeParam["SonicSiliconMasterClkRate"] == "4.096")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL | 0x40);
                else if (ExportNodeParam["SonicSiliconMasterClkRate"] == "5.12")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL | 0x60);
                else if (ExportNodeParam["SonicSiliconMasterClkRate"] == "6.144")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL | 0x80);
                else if (ExportNodeParam["SonicSiliconMasterClkRate"] == "12.288")
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL | 0xa0);
                else
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (UInt16)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL | 0xC0);
            }

            // INTMSK Registers
            if (ExportNodeParam["ALLERR_INTMSK0"] == "Enable")
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (UInt16)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 | 0x1);
            else
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (UInt16)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & (~0x1));
            // The interrupt masks are written for every part. In INTMSK0, each key owns one bit,
            // from ALLERR at 0x1 up to PWRERR at 0x40; "Enable" sets that bit and any other value
            // clears it.
            if (ExportNodeParam["BECERR_INTMSK0"] == "Enable")
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (UInt16)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 | 0x2);
            else
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (UInt16)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & (~0x2));
            if (ExportNodeParam["CRCERR_INTMSK0"] == "Enable")
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (UInt16)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 | 0x4);
            else
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (UInt16)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & (~0x4));
            if (ExportNodeParam["I2CERR_INTMSK0"] == "Enable")
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (UInt16)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 | 0x8);
            else
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (UInt16)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & (~0x8));
            // RFRMERR maps to 0x10, TFRMERR to 0x20 and PWRERR to 0x40, continuing the single-bit
            // layout.
            if (ExportNodeParam["RFRMERR_INTMSK0"] == "Enable")
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (UInt16)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 | 0x10);
            else
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (UInt16)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & (~0x10));
            if (ExportNodeParam["TFRMERR_INTMSK0"] == "Enable")
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (UInt16)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 | 0x20);
            else
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (UInt16)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & (~0x20));
            if (ExportNodeParam["PWRERR_INTMSK0"] == "Enable")
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (UInt16)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 | 0x40);
            else
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (UInt16)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & (~0x40));

            // INTMSK1 uses the same layout, from FTONE at 0x1 up to UNLOCK at 0x40, and the same
            // rule: "Enable" sets the bit and any other value clears it.
            if (ExportNodeParam["FTONE_INTMSK1"] == "Enable")
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (UInt16)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 | 0x1);
            else
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (UInt16)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & (~0x1));
            if (ExportNodeParam["NERRM_INTMSK1"] == "Enable")
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (UInt16)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 | 0x2);
            else
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (UInt16)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & (~0x2));
            if (ExportNodeParam["SRFMERR_INTMSK1"] == "Enable")
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (UInt16)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 | 0x4);
            else
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (UInt16)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & (~0x4));
            // I2CWERR maps to 0x8 and I2CRERR to 0x10.
            if (ExportNodeParam["I2CWERR_INTMSK1"] == "Enable")
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (UInt16)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 | 0x8);
            else
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (UInt16)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & (~0x8));
            if (ExportNodeParam["I2CRERR_INTMSK1"] == "Enable")
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (UInt16)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 | 0x10);
            else
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (UInt16)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & (~0x10));
            if (ExportNodeParam["PRMERR_INTMSK1"] == "Enable")
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (UInt16)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 | 0x20);
            else
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (UInt16)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & (~0x20));
            // UNLOCK is the last of the seven INTMSK1 bits, 0x40; bit 0x80 is not touched.
            if (ExportNodeParam["UNLOCK_INTMSK1"] == "Enable")
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (UInt16)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 | 0x40);
            else
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (UInt16)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & (~0x40));
            
            // These are the same six part names as the slot-count check. For other parts, SWCTL
            // keeps the new object's starting value.
            if ((strPartType == "AD2420")||(strPartType == "AD2427") || (strPartType == "AD2428") || (strPartType == "AD2429")||(strPartType == "AD2421") || (strPartType == "AD2428W"))
            {
                nNode.oProperties.nCTLRegister.nREG_A2B_SWCTL = UInt16.Parse(ExportNodeParam["SwSourceSel"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            }
            // These four registers, like GENERR and RAISE below, are assigned whole from hex
            // strings for every part, replacing any starting value.
            nNode.oProperties.nPRBSRegister.nREG_A2B_TESTMODE = UInt16.Parse(ExportNodeParam["TestMode"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            nNode.oProperties.nINTRegister.nREG_A2B_BECCTL = UInt16.Parse(ExportNodeParam["BecControl"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            nNode.oProperties.nI2CI2SRegister.nREG_A2B_ERRMGMT = UInt16.Parse(ExportNodeParam["ErrMgmt"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL = UInt16.Parse(ExportNodeParam["pllControl"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            // I2STEST is written for four part names: the three from the I2S block near the top,
            // plus AD2421.
            if (((strPartType == "AD2420")) || ((strPartType == "AD2425"))
                || ((strPartType == "AD2428") || ((strPartType == "AD2421"))))
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STEST = UInt16.Parse(ExportNodeParam["I2STestMode"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            }
            // GENERR takes the hex value stored under the key gen_err.
            nNode.oProperties.nINTRegister.nREG_A2B_GENERR = UInt16.Parse(ExportNodeParam["gen_err"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            // RAISE takes its value from the key i2c_bccmasterctrl.
            nNode.oProperties.nINTRegister.nREG_A2B_RAISE = UInt16.Parse(ExportNodeParam["i2c_bccmasterctrl"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);

            // Store the connected Node count
            UInt16 nConnectedCount = UInt16.Parse(ExportNodeParam["ConnectedLinkCount"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);

            // ConnectedLinkCount is parsed as hex, so "0x02" gives 2. It is compared with the
            // count the node already holds. All register fields above are already written by this
            // point, whichever branch runs.
            if (nNode.nConnectedToCount != nConnectedCount)
            {
                string strNodeID = "";
                // The message shows nID split into bytes. If the high byte is zero, only the low
                // byte is printed, so 0x0005 prints 5. Otherwise both are printed as high/low, so
                // 0x0203 prints 2/3.
                if ((nNode.nID & 0xFF00) >> 8 == 0)
                {
                    strNodeID = strNodeID + "Subnode Ids: \n" + ((nNode.nID & 0xFF));
                }
                else
                {
                    strNodeID = strNodeID + "Subnode Ids: \n"  + ((nNode.nID & 0xFF00) >> 8) + "/" + ((nNode.nID & 0xFF));
                }
                // The text is appended to exceptions, so any text already in that string is shown
                // together with this message.
                exceptions += "Inconsistency in the configuration. Please check the Nodes: \n" + strNodeID  + "\n" +
                   " Peripheral count mismatch.\n Kindly reconfigure the sub-node";
                // sdkEvents is passed into the message call here; this is its only use in the
                // method.
                MessageBox.Show(exceptions, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                // Returning here leaves nConnectedTo as it was and skips the peripheral loop.
                return;
            }
            else
            {
                // The counts are already equal when this line runs. Setting the count empties the
                // list, which the loop below fills again.
                nNode.nConnectedToCount = nConnectedCount;
            }

            // The loop indexes nConnectedTo[i] right after each Add. That relies on the list being
            // empty at the start, so that the i-th Add lands at index i. With a count of 0, no
            // peripheral keys are read.
            for (int i = 0; i < nConnectedCount; i++)
            {
                // Each entry gets a fresh PeriProp before its fields are filled.
                RALDAREN_A2B_CONNECTED_DEVICE nConDevice = new RALDAREN_A2B_CONNECTED_DEVICE(new PeriProp());
                nNode.nConnectedTo.Add(nConDevice);

                // Keys are built from the index; for i = 1 this reads
                // ConnectedPeripheral1PriToSec. "Yes" sets PrmInterfaceInUse to 1, and anything
                // else gives 0.
                if (ExportNodeParam["ConnectedPeripheral" + i.ToString() + "PriToSec"] == "Yes")
                    nNode.nConnectedTo[i].Prop.PrmInterfaceInUse = 1;
                else
                    nNode.nConnectedTo[i].Prop.PrmInterfaceInUse = 0;
                // The secondary I2C address uses the same two-character-prefix hex parse as the
                // registers.
                nNode.nConnectedTo[i].Prop.I2CAddress = UInt16.Parse(ExportNodeParam["Peri" + i.ToString() + "SecI2CAddr"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
                // The peripheral name is copied as given, with no check.
                nNode.nConnectedTo[i].Prop.PeripheralName = ExportNodeParam["ConnectedPeripheral" + i.ToString()];
                // ProgDuringDiscovery is true only for "Yes". ProgrammingFile is empty only for
                // "No"; any other value reads Peri{i}File, so that key must exist. For example,
                // LoadFile "Y" gives ProgDuringDiscovery false and still copies the file path.
                nNode.nConnectedTo[i].Prop.ProgDuringDiscovery = (ExportNodeParam["Peri" + i.ToString() + "LoadFile"] == "Yes") == true;
                nNode.nConnectedTo[i].Prop.ProgrammingFile = ((ExportNodeParam["Peri" + i.ToString() + "LoadFile"] == "No") == true) ? "" : ExportNodeParam["Peri" + i.ToString() + "File"];
            }
        }
    }
}
