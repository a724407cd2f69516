/*
 * Rebuilds one sub node's register image, policy settings, connected peripherals and audio stream
 * lists from a flat key/value table read from an export sheet. A single static method walks the
 * table from top to bottom. It first replaces the node's property object, then decodes hex
 * strings, enumerated labels and per-bit flags into register fields, with several blocks gated by
 * the node's part number. Most flag registers are updated by setting or clearing single bits of
 * the value they already hold, not by assigning the whole field. It ends by rebuilding the
 * connected-device list and appending downstream, upstream and pass-through streams, each stream
 * row parsed inside its own try block.
 */
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Api.SdkFacadeHelpers;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.Utility;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// Class to write back the data to sub node imported from export sheet.
    /// </summary>
    public partial class SubNode_242x_Imex
    {
        /// <summary>
        /// Reads the exported sheet parameters of a sub node into its registers, policy, peripherals and streams.
        /// </summary>
        /// <param name="ExportNodeParam"></param>
        /// <param name="nNode"></param>
        /// <param name="isNewImport"></param>
        /// <param name="sdkEvents"></param>
        public static void WriteSubNodesToGraphNodes(Dictionary<string, string> ExportNodeParam, ref ADI_A2B_NODE nNode, bool isNewImport, A2bSdkEvents sdkEvents)
        {
            // A fresh property object replaces whatever the node held, so every register field
            // written from here on starts from that object's construction values rather than from
            // an earlier import. Policy, the programming-register settings and the stream lists
            // are not replaced here, and they keep their prior contents wherever this method does
            // not assign them.
            nNode.oProperties = new ADI_A2B_NODE_PROPERTIES();
            // The part number is captured before any policy field is written. Nothing in this
            // method changes ePartNum, so the local copy stays equal to nNode.Policy.ePartNum
            // throughout and can gate the part-specific register blocks.
            ADI_A2B_PART_NUM_TYPE chipType = nNode.Policy.ePartNum;
            // One helper instance is shared by all six stream branches at the end. Each branch
            // hands it a stream and then calls its two update methods in the same fixed order.
            StreamPropertyHelper streamPropertyHelper = new StreamPropertyHelper();

            //I2C0 I2C CHART START FORM HERE
            nNode.oProperties.nIDRegister.nREG_A2B_VENDOR = Convert.ToUInt16(ExportNodeParam["I2C0_VENDOR_ID"].Substring(2), 16);
            #region I2C1 data in export sheet will be "NA" in case no chip or future/ambiguous chip
            if (ExportNodeParam["I2C0_VERSION"] == "NA")
            {
                // On "NA" the high byte of the version field is cleared and only the low byte of
                // the freshly constructed value is kept. The policy then records the text "NA". On
                // the other path sVersionNum is not touched.
                nNode.oProperties.nIDRegister.nREG_A2B_VERSION = (ushort)(nNode.oProperties.nIDRegister.nREG_A2B_VERSION & 0x00FF);
                nNode.Policy.sVersionNum = "NA";
            }
            else
            {
                // Substring(2) drops the two-character prefix the export writes, for example "0x",
                // and parses the rest as base 16, so "0x1A" gives 26. A string shorter than two
                // characters throws ArgumentOutOfRangeException, and a value above 0xFFFF throws
                // OverflowException. Every hex register field in this method follows this pattern
                // unless noted otherwise.
                nNode.oProperties.nIDRegister.nREG_A2B_VERSION = Convert.ToUInt16(ExportNodeParam["I2C0_VERSION"].Substring(2), 16);
            }
            #endregion
            nNode.oProperties.nIDRegister.nREG_A2B_PRODUCT = Convert.ToUInt16(ExportNodeParam["I2C0_PRODUCT_ID"].Substring(2), 16);
            nNode.oProperties.nIDRegister.nREG_A2B_CAPABILITY = Convert.ToUInt16(ExportNodeParam["I2C0_CAPABILITY_ID"].Substring(2), 16);
            // The sheet stores an enable state, and the negation means authentication is ignored
            // exactly when that state converts to false.
            nNode.Policy.bIgnoreNodeAuthentication = !Convert.ToBoolean(A2bExportManager.function_ReverseEnableDisable(ExportNodeParam["I2C3_NODEAUT"]));
            #region Node ID settings
            // The node ID fields are decoded only when the sheet enables the custom node ID. When
            // it is disabled, the existing oCustomNodeID values are kept as they were, not reset.
            nNode.Policy.oCustomNodeID.bEnableNodeId = Convert.ToBoolean(A2bExportManager.function_ReverseEnableDisable(ExportNodeParam["I2C4_ID"]));
            if (nNode.Policy.oCustomNodeID.bEnableNodeId)
            {
                // Convert.ToByte limits the memory device address to 0..0xFF, and a larger hex
                // value throws OverflowException.
                nNode.Policy.oCustomNodeID.nMemDevAddr = Convert.ToByte(ExportNodeParam["I2C5_ADDR"].Substring(2), 16);
                //For NodeID
                nNode.Policy.oCustomNodeID.NodeId = Encoding.ASCII.GetBytes(ExportNodeParam["I2C6_NODEID"]);

                // ID length, address width, timeout and retry count are hex strings parsed to int.
                // The memory address uses ToUInt32, so it may exceed 16 bits: "0x10000" gives
                // 65536.
                nNode.Policy.oCustomNodeID.nNodeIdLen = Convert.ToInt32(ExportNodeParam["I2C7_IDLEN"].Substring(2), 16);
                nNode.Policy.oCustomNodeID.nMemDevAddrWidth = Convert.ToInt32(ExportNodeParam["I2C8_ADDRW"].Substring(2), 16);
                nNode.Policy.oCustomNodeID.nMemAddr = Convert.ToUInt32(ExportNodeParam["I2C9_NODEADDR"].Substring(2), 16);
                nNode.Policy.oCustomNodeID.nMaxTimeOut = Convert.ToInt32(ExportNodeParam["IC10_MAXTO"].Substring(2), 16);
                nNode.Policy.oCustomNodeID.nRetryCnt = Convert.ToInt32(ExportNodeParam["IC11_RETCNT"].Substring(2), 16);
                // Only the exact string "Y" enables reading from memory. The comparison is ordinal
                // and case-sensitive, so "y" or "Yes" gives false.
                if (ExportNodeParam["IC12_READMEMORY"] == "Y")
                {
                    nNode.Policy.oCustomNodeID.bReadFromMem = true;
                }
                else
                {
                    nNode.Policy.oCustomNodeID.bReadFromMem = false;
                }
                //For GPIO polling settings
                if (ExportNodeParam["IC13_GPIOPOLL"] == "EN")
                {
                    // GPIO polling is on only for the exact label "EN". Any other value, including
                    // an empty string, turns it off.
                    nNode.Policy.oCustomNodeID.bReadFromGpio = true;
                }
                else
                {
                    nNode.Policy.oCustomNodeID.bReadFromGpio = false;
                }

                // Keys "I2C0_GPIO" through "I2C7_GPIO" fill aGpioVal[0] to aGpioVal[7] in order,
                // so aGpioVal must already hold at least eight entries or the indexer throws.
                for (int ng = 0; ng < 8; ng++)
                {
                    nNode.Policy.oCustomNodeID.aGpioVal[ng] = A2bExportManager.function_ReverseHighLow(ExportNodeParam["I2C" + ng + "_GPIO"]);
                }

                //For mailbox settings
                if (ExportNodeParam["I2C24_MBOXENBL"] == "EN")
                {
                    // As with GPIO polling, only "EN" turns mailbox reading on.
                    nNode.Policy.oCustomNodeID.bReadFromMailbox = true;
                }
                else
                {
                    nNode.Policy.oCustomNodeID.bReadFromMailbox = false;
                }
            }
            #endregion
            #region Programming Register Settings
            // Each of the four programming-register flags is 0 when the sheet says "Read" and 1
            // for any other value, so an unexpected label counts as the non-read setting.
            if (ExportNodeParam["I2C34_I2CCFG"] == "Read")
            {
                nNode.oSubNodePrgRegSettings.nI2SReg = 0;
            }
            else
            {
                nNode.oSubNodePrgRegSettings.nI2SReg = 1;
            }
            if (ExportNodeParam["I2C35_PINCFG"] == "Read")
            {
                nNode.oSubNodePrgRegSettings.nPinConfigReg = 0;
            }
            else
            {
                nNode.oSubNodePrgRegSettings.nPinConfigReg = 1;
            }
            if (ExportNodeParam["I2C36_I2SRATE"] == "Read")
            {
                nNode.oSubNodePrgRegSettings.nRateReg = 0;
            }
            else
            {
                nNode.oSubNodePrgRegSettings.nRateReg = 1;
            }
            if (ExportNodeParam["I2C37_GPIOD"] == "Read")
            {
                nNode.oSubNodePrgRegSettings.nGpioDConfigReg = 0;
            }
            else
            {
                nNode.oSubNodePrgRegSettings.nGpioDConfigReg = 1;
            }
            #endregion
            #region I2C and I2S Registers
            // The I2S global, I2S config, I2S rate and PDM rate-control fields are decoded only
            // for AD2428, AD2429 and AD2430. For every other part these fields keep their
            // construction values, and none of the keys in this block are read.
            if (chipType == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428 ||
                chipType == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429 ||
                chipType == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430)
            {
                // The sign-extension label becomes a 3-bit code in bits 0-2: "Disable" gives 0,
                // "MSB" gives 1, "MSB-1" gives 2, and so on up to "MSB-5", which gives 6. Any
                // other label gives 7. The code is ORed in, so it combines with whatever low bits
                // the field already holds.
                if (ExportNodeParam["I2C38_SIGEXT"] == "Disable")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0;
                }
                else if (ExportNodeParam["I2C38_SIGEXT"] == "MSB")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 1;
                }
                else if (ExportNodeParam["I2C38_SIGEXT"] == "MSB-1")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 2;
                }
                else if (ExportNodeParam["I2C38_SIGEXT"] == "MSB-2")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 3;
                }
                else if (ExportNodeParam["I2C38_SIGEXT"] == "MSB-3")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 4;
                }
                else if (ExportNodeParam["I2C38_SIGEXT"] == "MSB-4")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 5;
                }
                else if (ExportNodeParam["I2C38_SIGEXT"] == "MSB-5")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 6;
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 7;
                }
                // "TDM16" sets bit 4 (0x10). Any other format leaves bit 4 as it was, because
                // ORing 0 changes nothing.
                if (ExportNodeParam["I2C39_SLOTFORMAT"] == "TDM16")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x10;
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x0;
                }
                // "BCLK_FALLING" clears bit 5. The mask 0xFFDF keeps every other bit. Any other
                // label sets bit 5.
                if (ExportNodeParam["I2C40_SAI_MODE"] == "BCLK_FALLING")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0xFFDF);
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x20;
                }
                // These three flags behave differently on a match. "24.576" clears bit 7, and
                // anything else sets it. "25.175" sets bit 6, and anything else clears it.
                // "24.567" sets bit 3, and anything else clears it. Only the exact strings written
                // by the export match.
                if (ExportNodeParam["I2C41_BCLKRATE"] == "24.576")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0xFF7F);
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x80;
                }
                if (ExportNodeParam["I2C42_AUXRATE"] == "25.175")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x40;
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0xFFBF);
                }
                if (ExportNodeParam["I2C43_SAI_CLK"] == "24.567")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x08;
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0xFFF7);
                }
                //I2C44_SYNC_OFF. Hex string..
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_SYNCOFFSET |= Convert.ToUInt16(ExportNodeParam["I2C44_SYNC_OFF"].Substring(2), 16);
                // I2SCFG bit 3 follows the SAI edge label and bit 7 follows the LRCLK edge label.
                // Each is cleared on "BCLK_FALLING" and set for any other label.
                if (ExportNodeParam["I2C45_SAI_MODE"] == "BCLK_FALLING")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0xFFF7);
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 0x08;
                }
                if (ExportNodeParam["I2C46_LRCLK_MODE"] == "BCLK_FALLING")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0xFF7F);
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 0x80;
                }
                // Bits 2 and 6 of I2SCFG are set by "Enable" and cleared for any other label.
                if (ExportNodeParam["I2C47_AUX_CLK"] == "Enable")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 0x04;
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0xFFFB);
                }
                if (ExportNodeParam["I2C48_MAIN_S_SCLK"] == "Enable")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 0x40;
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0xFFBF);
                }
                // The main bit-clock rate becomes a 3-bit code in bits 0-2: 3.072 gives 1, 6.144
                // gives 2, 9.216 gives 3, 11.2896 gives 5 and 12.288 gives 6. An unrecognised rate
                // contributes 0.
                if (ExportNodeParam["I2C49_BCLK_RATE"] == "11.2896")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= 0x05;
                }
                else if (ExportNodeParam["I2C49_BCLK_RATE"] == "12.288")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= 0x06;
                }
                else if (ExportNodeParam["I2C49_BCLK_RATE"] == "3.072")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= 0x01;
                }
                else if (ExportNodeParam["I2C49_BCLK_RATE"] == "6.144")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= 0x02;
                }
                else if (ExportNodeParam["I2C49_BCLK_RATE"] == "9.216")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= 0x03;
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= 0x00;
                }
                // I2SRATE bit 6 is set by "Enable" and cleared for any other label.
                if (ExportNodeParam["I2C50_MAIN_S_SCLK"] == "Enable")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= 0x40;
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE & 0xFFBF);
                }
                // The auxiliary rate selects a code in bits 3-5: "11.2896" gives 0, "12.228" gives
                // 0x08, "24.576" gives 0x10, "25.175" gives 0x20 and "Configurable" gives 0x28.
                // Any other label gives 0x30. For example, a main rate of "12.288" with an
                // auxiliary rate of "24.576" gives 0x06 | 0x10 = 0x16 before bits 6 and 7 are
                // applied.
                if (ExportNodeParam["I2C51_AUX_RATE"] == "11.2896")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= 0x00;
                }
                else if (ExportNodeParam["I2C51_AUX_RATE"] == "12.228")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= 0x08;
                }
                else if (ExportNodeParam["I2C51_AUX_RATE"] == "24.576")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= 0x10;
                }
                else if (ExportNodeParam["I2C51_AUX_RATE"] == "25.175")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= 0x20;
                }
                else if (ExportNodeParam["I2C51_AUX_RATE"] == "Configurable")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= 0x28;
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= 0x30;
                }
                // Bit 7 is cleared only for "BCLKRATE" and set for any other sample-rate label.
                if (ExportNodeParam["I2C52_MAIN_S_SAMP"] == "BCLKRATE")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE & 0xFF7F);
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= 0x80;
                }
                // In I2SRRCTL, bits 0 and 1 are cleared when the main and auxiliary ports are
                // "MASTER" and set otherwise. Bit 6 follows the PDM enable, and bits 4 and 5
                // follow the two PDM clocks. Each of these is cleared for its disabled label and
                // set otherwise.
                if (ExportNodeParam["I2C53_MAIN_S_M_S"] == "MASTER")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & 0xFFFE);
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL |= 0x01;
                }
                if (ExportNodeParam["I2C54_AUX_M_S"] == "MASTER")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & 0xFFFD);
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL |= 0x02;
                }
                if(ExportNodeParam["I2C55_PDMEN"]== "Disable")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL= (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & 0xFFBF);
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL |= 0x40;
                }
                if(ExportNodeParam["I2C56_PDMCLK1"]== "DIS")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL= (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & 0xFFEF);
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL |= 0x10;
                }
                if(ExportNodeParam["I2C57_PDMCLK2"]== "DIS")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL= (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & 0xFFDF);
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL |= 0x20;
                }
                // Unlike the hex fields, the PDM sync offset is parsed as a plain decimal string,
                // so "12" gives 12, while a "0x" prefix throws FormatException.
                nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRSOFFS = Convert.ToUInt16(ExportNodeParam["I2C58_PDMSYNCOFF"]);
            }
            #endregion
            // The response-cycle count is read for every part, outside the part-gated I2S block.
            nNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS = Convert.ToUInt16(ExportNodeParam["I2C59_RESPCYC"].Substring(2), 16);
            // I2CCFG bit 0 is cleared when auto slot is "EN" and set otherwise. Bit 3 is set for
            // "Y" mask use. Bit 2 is cleared only for the "Non-Standard" link format and set for
            // any other label.
            if (ExportNodeParam["I2C61_AUTOSLOT"] == "EN")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG & 0xFFFE);
            }
            else
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG |= 0x01;
            }

            if (ExportNodeParam["I2C62_USEMASK"] == "Y")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG |= 0x08;
            }
            else
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG & 0xFFF7);
            }

            if (ExportNodeParam["I2C63_LINKFMT"] == "Non-Standard")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG & 0xFFFB);
            }
            else
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG |= 0x04;
            }

            // DownSlots stays 0 unless the part is one of the six listed next. It feeds the
            // short-lower slot value later, which for any other part becomes just 0x80.
            int DownSlots = 0;
            #region DWNCTL AND UPCTL
            //Node Control Registers (Remaining) based on below condn only. 
            if (chipType == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428 || chipType == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2437 ||
                 chipType == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430 || chipType == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2433 ||
                chipType == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2434 || chipType == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2435)
            {
                // The upstream and downstream slot counts, the downstream value, the offsets and
                // the upstream masks are read only for AD2428, AD2437, AD2430, AD2433, AD2434 and
                // AD2435.
                nNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS = Convert.ToUInt16(ExportNodeParam["I2C64_NUMUPSLOTS"].Substring(2), 16);
                nNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS = Convert.ToUInt16(ExportNodeParam["I2C65_NUMDNSLOTS"].Substring(2), 16);
                DownSlots = Convert.ToUInt16(ExportNodeParam["I2C72_DNV_VAL"].Substring(2), 16);
                // The manual-slot key decides which pair of sheet keys supplies the offsets and
                // which pair of policy fields receives them. "1" uses the manual offset keys and
                // the plain receive offsets. Anything else uses the additional-offset keys and the
                // additional receive offsets. The other pair of policy fields is left unchanged in
                // both cases.
                if (ExportNodeParam["I2C223_MANUAL_SLOT_EN"]=="1")
                {
                    nNode.oProperties.nCTLRegister.nREG_AD242X0_DNOFFSET = Convert.ToUInt16(ExportNodeParam["I2C73_DNOFFVAL"].Substring(2), 16);
                    nNode.oProperties.nCTLRegister.nREG_AD242X0_UPOFFSET = Convert.ToUInt16(ExportNodeParam["IC74_UPOFFVAL"].Substring(2), 16);
                    nNode.Policy.bEnableManualSlotConfig =true;
                    nNode.Policy.DownstreamReceiveOffset=nNode.oProperties.nCTLRegister.nREG_AD242X0_DNOFFSET;
                    nNode.Policy.UpstreamReceiveOffset=nNode.oProperties.nCTLRegister.nREG_AD242X0_UPOFFSET;                   
                }
                else
                {
                    nNode.oProperties.nCTLRegister.nREG_AD242X0_DNOFFSET = Convert.ToUInt16(ExportNodeParam["I2C222_DNOFFSET"].Substring(2), 16);
                    nNode.oProperties.nCTLRegister.nREG_AD242X0_UPOFFSET = Convert.ToUInt16(ExportNodeParam["I2C224_UPOFFSET"].Substring(2), 16);
                    nNode.Policy.bEnableManualSlotConfig =false;
                    nNode.Policy.DownstreamAdditionalReceiveOffset=nNode.oProperties.nCTLRegister.nREG_AD242X0_DNOFFSET; 
                    nNode.Policy.UpstreamAdditionalReceiveOffset=nNode.oProperties.nCTLRegister.nREG_AD242X0_UPOFFSET;                   
                }
                // The four upstream mask registers are copied into an array so one nested loop can
                // address them. The loop changes only bits 0-7 of each value, and the results are
                // written back after it finishes.
                ushort[] upMask = new ushort[4];
                upMask[0] = nNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK0;
                upMask[1] = nNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK1;
                upMask[2] = nNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK2;
                upMask[3] = nNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK3;

                for (int m = 0; m < 4; m++)
                {
                    for (int n = 0; n < 8; n++)
                    {
                        // The key suffix m * 8 + n numbers the slots 0-31 across the four
                        // registers. For example, "IC75_MASK10" gives m = 1 and n = 2, which sets
                        // or clears bit 0x04 of UPMASK1.
                        if (ExportNodeParam["IC75_MASK" + (m * 8 + n)] == "EN")
                        {
                            upMask[m] |= (ushort)(1 << n);
                        }
                        else
                        {
                            // ~(1 << n) is an int with every bit except n set. The AND keeps all
                            // other bits, including any above bit 7, and the cast back to ushort
                            // keeps the low 16 bits.
                            upMask[m] = (ushort)(upMask[m] & ~(1 << n));
                        }
                    }
                }
                nNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK0 = upMask[0];
                nNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK1 = upMask[1];
                nNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK2 = upMask[2];
                nNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK3 = upMask[3];
            }

            // The broadcast downstream slot count is read for every part.
            nNode.oProperties.nCTLRegister.nREG_A2B_BCDNSLOTS = Convert.ToUInt16(ExportNodeParam["I2C82_RMTBCDNSLOT"].Substring(2), 16);

            // The lower slot count is parsed for every part, but it is used only when the
            // short-lower flag is not "Y".
            int LowerSlots = Convert.ToUInt16(ExportNodeParam["I2C83_LSCNT"].Substring(2), 16);
            // With "Y", LDNSLOTS becomes 0x80 ORed with the downstream value from I2C72_DNV_VAL,
            // so 5 gives 0x85. For parts outside the earlier list, DownSlots is 0 and the result
            // is 0x80. Otherwise the lower slot count is stored unchanged.
            if (ExportNodeParam["I2C85_SHRTLOWER"] == "Y")
            {
                nNode.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS = (ushort)(0x80 | DownSlots);
            }
            else
            {
                nNode.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS = (ushort)LowerSlots;
            }

            // Down Stream Masks for SlaveC

            ushort[] dnMask = new ushort[4];

            // Unlike the upstream masks, the downstream masks are decoded for every part. They use
            // the same 32-key layout, so "I2C86_DNMASK" + (m * 8 + n) picks register m and bit n.
            dnMask[0] = nNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK0;  //SHORT DOWN MASK
            dnMask[1] = nNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK1;
            dnMask[2] = nNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK2;
            dnMask[3] = nNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK3;

            for (int m = 0; m < 4; m++)
            {
                for (int n = 0; n < 8; n++)
                {
                    // The highest key, "I2C86_DNMASK31", addresses m = 3 and n = 7, which is bit
                    // 0x80 of DNMASK3.
                    if (ExportNodeParam["I2C86_DNMASK" + (m * 8 + n)] == "EN")
                    {
                        dnMask[m] |= (ushort)(1 << n);
                    }
                    else
                    {
                        dnMask[m] = (ushort)(dnMask[m] & ~(1 << n));
                    }
                }
            }
            nNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK0 = dnMask[0];
            nNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK1 = dnMask[1];
            nNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK2 = dnMask[2];
            nNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK3 = dnMask[3];

            // LUPSLOTS and CONTROL are plain hex copies read for every part.
            nNode.oProperties.nCTLRegister.nREG_A2B_LUPSLOTS = Convert.ToUInt16(ExportNodeParam["I2C106_LSCTHRDWN"].Substring(2), 16);
            nNode.oProperties.nCTLRegister.nREG_A2B_CONTROL = Convert.ToUInt16(ExportNodeParam["IC108_DIAG0"].Substring(2), 16);
            #endregion          
            // Cable length is parsed with the current culture's decimal separator and only a
            // decimal point allowed. A sign, exponent, thousands separator or surrounding space
            // therefore throws FormatException.
            nNode.Policy.nAsideCableLen = float.Parse(ExportNodeParam["I2C109_LENCAB"], System.Globalization.NumberStyles.AllowDecimalPoint);            
            //GPIO0
            if (ExportNodeParam["I2C110_PIN0MD"] == "GPIO0_HIGHT_LOW")//GPIOInput
            {
                // Each GPIO pin maps to one bit shared by the input-enable, output-enable,
                // interrupt-enable, inversion and data registers: GPIO0-6 use bits 0-6 and GPIO10
                // uses bit 7. Here "GPIO0_HIGHT_LOW" clears both the input-enable and
                // output-enable bit of pin 0.
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0xFFFE);
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0xFFFE);
            }
            else if (ExportNodeParam["I2C110_PIN0MD"] == "GPIO0_INPUT")//GPIOInputInterrupt
            {
                // "GPIO0_INPUT" sets input enable and clears output enable. It then takes the
                // interrupt-enable and inversion bits from the pin's next two keys, which are read
                // only in this mode.
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x01;
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0xFFFE);

                // Interrupts are enabled only when the label names this pin. Inversion is cleared
                // only for "Normal" and set for any other label.
                if (ExportNodeParam["IC111_INTR0"] == "INTR_GPIO0")    // Interrupt_Enable
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x01;
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 0xFFFE);
                }

                if (ExportNodeParam["I2C112_INV0"] == "Normal")     // Interrupt Method -
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 0xFFFE);
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x01;
                }
            }
            else
            {                               //GPIOOutput
                // For pin 0, every mode label other than the two input labels is treated as
                // output, including an unexpected one. Output enable is set, and the data bit
                // follows "Logic 1".
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x01;
                if (ExportNodeParam["I2C113_OUT0"] == "Logic 1")  //outputLogicLevel
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x01;
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 0xFFFE);
                }
            }

            //GPIO1
            if (ExportNodeParam["I2C114_PIN1MD"] == "GPIO0_HIGHT_LOW")//GPIOInput
            {
                // Pins 1 and 2 share their pin with a clock output. Every GPIO mode clears bit 7
                // of the matching clock config register, CLK1CFG for pin 1, and only the fallback
                // branch sets it.
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0xFFFD);
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0xFFFD);
                nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG & 0xFF7F);
            }
            else if (ExportNodeParam["I2C114_PIN1MD"] == "GPIO0_INPUT")//GPIOInputInterrupt
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x02;
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0xFFFD);
                nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG & 0xFF7F);

                if (ExportNodeParam["I2C115_INTR1"] == "INTR_GPIO1")    // Interrupt_Enable
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x02;
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 0xFFFD);
                }

                if (ExportNodeParam["I2C116_INV1"] == "Normal")     // Interrupt Method -
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 0xFFFD);
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x02;
                }
            }
            else if (ExportNodeParam["I2C114_PIN1MD"] == "GPIO0_OUTPUT")  //GPIOOutput
            {
                // In output mode, output enable is set and input enable is cleared, then the data
                // bit follows "Logic 1".
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x02;
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0xFFFD);
                nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG & 0xFF7F);

                if (ExportNodeParam["I2C117_OUT1"] == "Logic 1")    //outputLogicLevel
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x02;
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 0xFFFD);
                }
            }
            else  //GPIOTestResultOut
            {
                // Any mode label other than the three GPIO labels selects the clock function: both
                // enables are cleared and CLK1CFG bit 7 is set.
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0xFFFD);
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0xFFFD);
                nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG |= 0x80;

            }

            //GPIO2

            if (ExportNodeParam["I2C118_PIN2MD"] == "GPIO0_HIGHT_LOW")    // GPIOInput
            {
                // Pin 2 follows the same scheme as pin 1, but on bit 2 and with CLK2CFG.
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0xFFFB);
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0xFFFB);
                nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG & 0xFF7F);
            }
            else if (ExportNodeParam["I2C118_PIN2MD"] == "GPIO0_INPUT")  //GPIOInputInterrupt
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x04;
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0xFFFB);
                nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG & 0xFF7F);

                if (ExportNodeParam["I2C119_INTR2"] == "INTR_GPIO2")    // Interrupt_Enable
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x04;
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 0xFFFB);
                }

                if (ExportNodeParam["I2C120_INV2"] == "Normal")     // Interrupt Method -
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 0xFFFB);
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x04;
                }
            }
            else if (ExportNodeParam["I2C118_PIN2MD"] == "GPIO0_OUTPUT")//GPIOOutput
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x04;
                nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG & 0xFF7F);

                if (ExportNodeParam["I2C121_OUT2"] == "Logic 1")   //outputLogicLevel
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x04;
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 0xFFFB);
                }
            }
            else       //GPIOTestResultOut
            {
                // The CLK2CFG bit 7 set here survives the later step that clears CLK2CFG before
                // the divider is written, because that step removes only bits 0-3.
                nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG |= 0x80;
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0xFFFB);
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0xFFFB);
            }

            //GPIO3

            if (ExportNodeParam["I2C122_PIN3MD"] == "GPIO0_HIGHT_LOW")    // GPIOInput
            {
                // Pins 3 and 4 fall back to I2SCFG bits 0 and 1. Every GPIO mode clears the pin's
                // I2SCFG bit.
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0xFFF7);
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0xFFF7);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0xFFFE);
            }
            else if (ExportNodeParam["I2C122_PIN3MD"] == "GPIO0_INPUT")       //GPIOInputInterrupt
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x08;
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0xFFF7);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0xFFFE);

                if (ExportNodeParam["I2C123_INTR3"] == "INTR_GPIO3")    // Interrupt_Enable
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x08;
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 0xFFF7);
                }

                if (ExportNodeParam["I2C124_INV3"] == "Normal")     // Interrupt Method -
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 0xFFF7);
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x08;
                }
            }
            else if (ExportNodeParam["I2C122_PIN3MD"] == "GPIO0_OUTPUT")           //GPIOOutput
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x08;
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0xFFFE);

                if (ExportNodeParam["I2C125_OUT3"] == "Logic 1")    //outputLogicLevel
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x08;
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 0xFFF7);
                }
            }
            else  //GPIOPDMCLK0Out
            {
                // Any other label sets I2SCFG bit 0 and leaves the pin's GPIO enable and data bits
                // as they were.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 0x01;
            }

            //GPIO4

            if (ExportNodeParam["I2C126_PIN4MD"] == "GPIO0_HIGHT_LOW")        //GPIOInput
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0xFFEF);
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0xFFEF);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0xFFFD);
            }
            else if (ExportNodeParam["I2C126_PIN4MD"] == "GPIO0_INPUT")       //GPIOInputInterrupt
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x10;
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0xFFEF);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0xFFFD);

                if (ExportNodeParam["I2C127_INTR4"] == "INTR_GPIO4")    // Interrupt_Enable
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x10;
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 0xFFEF);
                }

                if (ExportNodeParam["I2C128_INV4"] == "Normal")     // Interrupt Method -
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 0xFFEF);
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x10;
                }
            }
            else if (ExportNodeParam["I2C126_PIN4MD"] == "GPIO0_OUTPUT")      //GPIOOutput
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x10;
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0xFFFD);

                if (ExportNodeParam["I2C129_OUT4"] == "Logic 1")    //outputLogicLevel
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x10;
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 0xFFEF);
                }
            }
            else
            {//GPIOPDMDATA0Out
                // As for pin 3, the fallback sets only the I2SCFG bit, here bit 1, and leaves the
                // GPIO bits untouched.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 0x02;
            }

            //GPIO5

            if (ExportNodeParam["I2C130_PIN5MD"] == "GPIO0_HIGHT_LOW")        //GPIOInput
            {
                // Pins 5 and 6 have two non-GPIO choices. "GPIO0_TEST_RESULT" sets I2SCFG bit 4
                // for pin 5 or bit 5 for pin 6 and clears the pin's PDMCTL bit. Any remaining
                // label sets PDMCTL bit 0 for pin 5 or bit 2 for pin 6. All three GPIO modes clear
                // both bits.
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0xFFDF);
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0xFFDF);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0xFFEF);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & 0xFFFE);
            }
            else if (ExportNodeParam["I2C130_PIN5MD"] == "GPIO0_INPUT")       //GPIOInputInterrupt
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x20;
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0xFFDF);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0xFFEF);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & 0xFFFE);

                if (ExportNodeParam["I2C131_INTR5"] == "INTR_GPIO5")    // Interrupt_Enable
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x20;
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 0xFFDF);
                }

                if (ExportNodeParam["I2C132_INV5"] == "Normal")     // Interrupt Method -
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 0xFFDF);
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x20;
                }
            }
            else if (ExportNodeParam["I2C130_PIN5MD"] == "GPIO0_OUTPUT")     //GPIOOutput
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x20;
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0xFFEF);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & 0xFFFE);

                if (ExportNodeParam["I2C133_OUT5"] == "Logic 1")    //outputLogicLevel
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x20;
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 0xFFDF);
                }
            }
            else if (ExportNodeParam["I2C130_PIN5MD"] == "GPIO0_TEST_RESULT")      //PDMCLK1
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 0x10;
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & 0xFFFE);
            }
            else
            {
                // In this last branch, the I2SCFG bit and the GPIO enable bits keep their prior
                // values.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0x01;
            }

            //GPIO6

            if (ExportNodeParam["I2C134_PIN6MD"] == "GPIO0_HIGHT_LOW")       //GPIOInput
            {
                // Same scheme as pin 5, with I2SCFG bit 5 and PDMCTL bit 2 in place of bit 4 and
                // bit 0.
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0xFFBF);
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0xFFBF);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0xFFDF);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & 0xFFFB);
            }
            else if (ExportNodeParam["I2C134_PIN6MD"] == "GPIO0_INPUT")       //GPIOInputInterrupt
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x40;
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0xFFBF);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0xFFDF);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & 0xFFFB);

                if (ExportNodeParam["I2C135_INTR6"] == "INTR_GPIO6")    // Interrupt_Enable
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x40;
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 0xFFBF);
                }

                if (ExportNodeParam["I2C136_INV6"] == "Normal")     // Interrupt Method -
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 0xFFBF);
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x40;
                }
            }
            else if (ExportNodeParam["I2C134_PIN6MD"] == "GPIO0_OUTPUT")       //GPIOOutput
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x40;
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0xFFDF);
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & 0xFFFB);

                if (ExportNodeParam["I2C137_OUT6"] == "Logic 1")    //outputLogicLevel
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x40;
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 0xFFBF);
                }
            }
            else if (ExportNodeParam["I2C134_PIN6MD"] == "GPIO0_TEST_RESULT")      //PDMCLK2
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 0x20;
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & 0xFFFB);
            }
            else
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0x04;
            }

            //GPIO10

            if (ExportNodeParam["I2C138_PIN10MD"] == "GPIO0_HIGHT_LOW")     //GPIOInput
            {
                // GPIO10 uses bit 7 and has no fallback branch, so an unrecognised mode label
                // leaves all of its bits as they were.
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0xFF7F);
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0xFF7F);
            }
            else if (ExportNodeParam["I2C138_PIN10MD"] == "GPIO0_INPUT")      //GPIOInputInterrupt
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x80;
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0xFF7F);

                if (ExportNodeParam["I2C139_INTR10"] == "INTR_GPIO10")    // Interrupt_Enable
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x80;
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 0xFF7F);
                }

                if (ExportNodeParam["I2C140_INV10"] == "Normal")     // Interrupt Method -
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 0xFF7F);
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x80;
                }
            }
            else if (ExportNodeParam["I2C138_PIN10MD"] == "GPIO0_OUTPUT")      //GPIOOutput
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x80;

                if (ExportNodeParam["I2C141_OUT10"] == "Logic 1")    //outputLogicLevel
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x80;
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 0xFF7F);
                }
            }

            // PINCFG bit 0 is set only for "Input2" and cleared for anything else.
            if (ExportNodeParam["I2C142_PIN"] == "Input2")
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG |= 0x01;
            }
            else
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG & 0xFFFE);
            }

            //Reg_PIN_CONFIG (Remaining)

            if (nNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2327 ||
                nNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328)
            {
                // PINCFG bit 3 is decoded only for AD2327 and AD2328. For other parts it keeps its
                // prior value.
                if (ExportNodeParam["I2C157_M34"] == "Logic 1")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG |= 0x08;
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG & 0xFFF7);
                }
            }
            // Bits 4 and 5 of PINCFG apply to every part. Bit 4 is set for "EN", bit 5 is set for
            // the downstream-or-none label, and each is cleared otherwise.
            if (ExportNodeParam["I2C404_EN_XTAL"] == "EN")
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG |= 0x10;
            }
            else
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG & 0xFFEF);
            }
            
            if (ExportNodeParam["I2C405_GPIO4_BIT"]== "DOWNSTREAM_OR_NONE_BEN")
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG |= 0x20;
            }
            else
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG & 0xFFDF);
            }
            //AD2429 chips skip this block and keep the default values
            if (chipType != ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429)
            {
                //PDMCTL
                if (ExportNodeParam[SubnodeXmlWrite.AD242X_PDM_GP5] == "Logic 0")
                {
                    // Within this block, PDMCTL bits 1 and 3 are set unless the label is "Logic
                    // 0". In that case ORing 0 leaves them as they were.
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0x00;
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0x02;
                }
                if (ExportNodeParam[SubnodeXmlWrite.AD242X_PDM_GP10] == "Logic 0")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0x00;
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0x08;
                }
                // PDMCTL bit 4 is set for "DS" and cleared for any other label.
                if (ExportNodeParam[SubnodeXmlWrite.AD242X_GPIO3_PDM] == "DS")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0x10;
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & 0xFFEF);
                }
                // GPIO4's PDM choice works as follows: "Logic 0" adds nothing, "Auto Key" sets bit
                // 5, and any other label sets bit 6.
                if (ExportNodeParam[SubnodeXmlWrite.AD242X_PDM_GP4] == "Logic 0")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0x00;
                }
                else if (ExportNodeParam[SubnodeXmlWrite.AD242X_PDM_GP4] == "Auto Key")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0x20;
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0x40;
                }
                // PDMCTL2 is filled only for AD2430, AD2431, AD2432, AD2433, AD2434 and AD2435,
                // and AD2429 never reaches it. Each "DS" sets one bit: GPIO1 sets 0x20, GPIO6 sets
                // 0x10, GPIO4 sets 0x04 and GPIO5 sets 0x08. Any other value leaves the field
                // unchanged.
                if (chipType == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430 ||
                    chipType == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2433 ||
                    chipType == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2431 ||
                    chipType == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2432 ||
                    chipType == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2434 ||
                    chipType == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2435)
                {
                    if (ExportNodeParam[SubnodeXmlWrite.AD242X_GPIO1_PDM] == "DS")
                    {
                        nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 |= 0x20;
                    }
                    else
                    {
                        nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 |= 0x00;
                    }
                    if (ExportNodeParam[SubnodeXmlWrite.AD242X_GPIO6_PDM] == "DS")
                    {
                        nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 |= 0x10;
                    }
                    else
                    {
                        nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 |= 0x00;
                    }
                    if (ExportNodeParam[SubnodeXmlWrite.AD242X_GPIO4_PDM] == "DS")
                    {
                        nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 |= 0x04;
                    }
                    else
                    {
                        nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 |= 0x00;
                    }
                    if (ExportNodeParam[SubnodeXmlWrite.AD242X_GPIO5_PDM] == "DS")
                    {
                        nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 |= 0x08;
                    }
                    else
                    {
                        nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 |= 0x00;
                    }
                    // GPIO7 selects the low two bits: "PDM_DATA1" adds 0x01 and "PDM_DATA2" adds
                    // 0x02. "DS" or any other label adds nothing.
                    if (ExportNodeParam[SubnodeXmlWrite.AD242X_GPIO7_PDM] == "DS")
                    {
                        nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 |= 0x00;
                    }
                    else if (ExportNodeParam[SubnodeXmlWrite.AD242X_GPIO7_PDM] == "PDM_DATA1")
                    {
                        nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 |= 0x01;
                    }
                    else if (ExportNodeParam[SubnodeXmlWrite.AD242X_GPIO7_PDM] == "PDM_DATA2")
                    {
                        nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 |= 0x02;
                    }
                    else
                    {
                        nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 |= 0x00;
                    }
                }
            }
            // The interrupt masks apply to every part. INTMSK0 holds one bit per GPIO in the same
            // order as the pin registers, with GPIO0-6 in bits 0-6 and GPIO10 in bit 7. "DS" sets
            // the bit, and any other value clears it.
            if (ExportNodeParam[SubnodeXmlWrite.AD242X_GPIO0_INT] == "DS")
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x01;
            }
            else
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 0xFFFE);
            }
            if (ExportNodeParam[SubnodeXmlWrite.AD242X_GPIO1_INT] == "DS")
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x02;
            }
            else
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 0xFFFD);
            }
            if (ExportNodeParam[SubnodeXmlWrite.AD242X_GPIO2_INT] == "DS")
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x04;
            }
            else
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 0xFFFB);
            }
            if (ExportNodeParam[SubnodeXmlWrite.AD242X_GPIO3_INT] == "DS")
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x08;
            }
            else
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 0xFFF7);
            }
            if (ExportNodeParam[SubnodeXmlWrite.AD242X_GPIO4_INT] == "DS")
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x10;
            }
            else
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 0xFFEF);
            }
            if (ExportNodeParam[SubnodeXmlWrite.AD242X_GPIO5_INT] == "DS")
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x20;
            }
            else
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 0xFFDF);
            }
            if (ExportNodeParam[SubnodeXmlWrite.AD242X_GPIO6_INT] == "DS")
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x40;
            }
            else
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 0xFFBF);
            }
            if (ExportNodeParam[SubnodeXmlWrite.AD242X_GPIO10_INT] == "DS")
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x80;
            }
            else
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 0xFF7F);
            }
            // INTMSK1 follows the same "DS" rule for eight further sources, assigned to bits 0
            // through 7 in the order they are read here.
            if (ExportNodeParam[SubnodeXmlWrite.AD242X_I2C_INT] == "DS")
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 0x01;
            }
            else
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 0xFFFE);
            }
            if (ExportNodeParam[SubnodeXmlWrite.AD242X_I2C_GEN] == "DS")
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 0x02;
            }
            else
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 0xFFFD);
            }
            if (ExportNodeParam[SubnodeXmlWrite.AD242X_SUS_INT] == "DS")
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 0x04;
            }
            else
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 0xFFFB);
            }
            if (ExportNodeParam[SubnodeXmlWrite.AD242X_NCD_INT] == "DS")
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 0x08;
            }
            else
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 0xFFF7);
            }
            if (ExportNodeParam[SubnodeXmlWrite.AD242X_DDE_INT] == "DS")
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 0x10;
            }
            else
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 0xFFEF);
            }
            if (ExportNodeParam[SubnodeXmlWrite.AD242X_SPI_INT] == "DS")
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 0x20;
            }
            else
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 0xFFDF);
            }
            if (ExportNodeParam[SubnodeXmlWrite.AD242X_USB_INT] == "DS")
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 0x40;
            }
            else
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 0xFFBF);
            }
            if (ExportNodeParam[SubnodeXmlWrite.AD242X_BMM_INT] == "DS")
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 0x80;
            }
            else
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 0xFF7F);
            }
            // All three tables hold 1 << index for indexes 0-7. EN_BITMASK[ng], INV_BITMASK[ng]
            // and GPIommBit[m] are therefore the single-bit masks for bit ng or bit m.
            ushort[] bitMaskGPIO = new ushort[8];
            uint[] EN_BITMASK = new uint[8];
            uint[] INV_BITMASK = new uint[8];
            uint[] GPIommBit = new uint[8];

            EN_BITMASK[0] = 0x0001;
            EN_BITMASK[1] = 0x0002;
            EN_BITMASK[2] = 0x0004;
            EN_BITMASK[3] = 0x0008;
            EN_BITMASK[4] = 0x0010;
            EN_BITMASK[5] = 0x0020;
            EN_BITMASK[6] = 0x0040;
            EN_BITMASK[7] = 0x0080;

            INV_BITMASK[0] = 0x0001;
            INV_BITMASK[1] = 0x0002;
            INV_BITMASK[2] = 0x0004;
            INV_BITMASK[3] = 0x0008;
            INV_BITMASK[4] = 0x0010;
            INV_BITMASK[5] = 0x0020;
            INV_BITMASK[6] = 0x0040;
            INV_BITMASK[7] = 0x0080;

            GPIommBit[0] = 0x0001;
            GPIommBit[1] = 0x0002;
            GPIommBit[2] = 0x0004;
            GPIommBit[3] = 0x0008;
            GPIommBit[4] = 0x0010;
            GPIommBit[5] = 0x0020;
            GPIommBit[6] = 0x0040;
            GPIommBit[7] = 0x0080;

            // The eight GPIOD mask registers are copied into an array so they can be indexed by
            // ng, and they are written back after the loop. Bits above 7 are never addressed and
            // keep their values.
            bitMaskGPIO[0] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD0MSK;
            bitMaskGPIO[1] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD1MSK;
            bitMaskGPIO[2] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD2MSK;
            bitMaskGPIO[3] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD3MSK;
            bitMaskGPIO[4] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD4MSK;
            bitMaskGPIO[5] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD5MSK;
            bitMaskGPIO[6] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD6MSK;
            bitMaskGPIO[7] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD7MSK;

            // For each of the eight GPIOD channels, one enable bit and one invert bit are set or
            // cleared, then all eight bits of that channel's mask are rebuilt.
            for (int ng = 0; ng < 8; ng++)
            {
                // Key names are built by string concatenation of a constant prefix and the index,
                // so ng = 3 reads the prefix followed by "3". The invert key appends a further
                // constant suffix to the same string.
                if (ExportNodeParam[SubnodeXmlWrite.AD242X_GPIOD_ENABLE + ng] == "DS")
                {
                    nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODEN |= (ushort)EN_BITMASK[ng];
                }
                else
                {
                    // ~EN_BITMASK[ng] is a uint complement. ANDing it with the ushort field
                    // promotes both to uint and clears the single bit, and the cast back to ushort
                    // keeps the lower 16 bits. For example, ng = 2 clears 0x0004.
                    nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODEN = (ushort)(nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODEN & ~EN_BITMASK[ng]);
                }
                if (ExportNodeParam[SubnodeXmlWrite.AD242X_GPIOD_ENABLE + ng + SubnodeXmlWrite.AD242X_INVERT] == "DS")
                {
                    nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODINV |= (ushort)INV_BITMASK[ng];
                }
                else
                {
                    nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODINV = (ushort)(nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODINV & ~INV_BITMASK[ng]);
                }
                for (int m = 0; m < 8; m++)
                {
                    // ng picks the GPIOD register and m picks the bit, so ng = 2 and m = 5 reads
                    // the key for that pair and sets or clears 0x20 in GPIOD2MSK.
                    if (ExportNodeParam[SubnodeXmlWrite.GPIO0_BIT + ng + SubnodeXmlWrite.GPIO_BIT + m] == "DS")
                    {
                        bitMaskGPIO[ng] |= (ushort)GPIommBit[m];
                    }
                    else
                    {
                        bitMaskGPIO[ng] = (ushort)(bitMaskGPIO[ng] & ~GPIommBit[m]);
                    }
                }
            }
            nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD0MSK = bitMaskGPIO[0];
            nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD1MSK = bitMaskGPIO[1];
            nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD2MSK = bitMaskGPIO[2];
            nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD3MSK = bitMaskGPIO[3];
            nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD4MSK = bitMaskGPIO[4];
            nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD5MSK = bitMaskGPIO[5];
            nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD6MSK = bitMaskGPIO[6];
            nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD7MSK = bitMaskGPIO[7];

            // The low four bits of CLK2CFG are cleared before the divider is ORed in, so the
            // divider does not merge with leftover bits. Bit 7, set by GPIO2's clock mode, lies
            // outside this mask and survives.
            nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG & 0xFFF0);  

            //REG_CLKCTL1
            if (ExportNodeParam[SubnodeXmlWrite.AD242X_CLKCTL1_ENABLE] == "EN")
            {
                // CLK1CFG bit 5 is set for "EN" and cleared otherwise.
                nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG |= 0x20;
            }
            else
            {
                nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG & 0xFFDF);
            }
            // The divider comes from a decimal string. The number is halved with integer division
            // and then reduced by one, so "4" gives 1 and "8" gives 3. An odd value rounds down
            // first, so "5" also gives 1. The result is ORed into CLK1CFG rather than assigned.
            nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG |= (ushort)(Convert.ToUInt32(ExportNodeParam[SubnodeXmlWrite.AD242X_SYSCLK1]) / 2 - 1);
            // Bit 6 is set for "DISABLED_or_DL" and cleared for any other label. CLK2CFG uses the
            // same layout just after this.
            if (ExportNodeParam[SubnodeXmlWrite.AD242X_SYSCLK1_FREQ] == "DISABLED_or_DL")
            {
                nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG |= 0x40;
            }
            else
            {
                nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG & 0xFFBF);
            }

            //REG_CLKCTL2
            if (ExportNodeParam[SubnodeXmlWrite.AD242X_CLKCTL2_ENABLE] == "EN")
            {
                // CLK2CFG bit 5 follows its own enable key, set for "EN" and cleared otherwise.
                nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG |= 0x20;
            }
            else
            {
                nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG & 0xFFDF);
            }
            // The same halve-and-subtract-one rule as CLK1CFG applies here, and it lands in the
            // four bits that were just cleared.
            nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG |= (ushort)(Convert.ToUInt32(ExportNodeParam[SubnodeXmlWrite.AD242X_SYSCLK2]) / 2 - 1);
            if (ExportNodeParam[SubnodeXmlWrite.AD242X_SYSCLK2_FREQ] == "DISABLED_or_DL")
            {
                nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG |= 0x40;
            }
            else
            {
                nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG & 0xFFBF);
            }

            // Switch control is read for the same six parts that read slot counts and upstream
            // masks earlier.
            if (chipType == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428 ||
               chipType == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2437 ||
               chipType == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2433 ||
               chipType == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430 ||
               chipType == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2435 ||
               chipType == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2434)
            {
                nNode.oProperties.nCTLRegister.nREG_A2B_SWCTL = Convert.ToUInt16(ExportNodeParam["I2C144_SWCTL"].Substring(2), 16);
            }
            //PRBSRegister
            nNode.oProperties.nPRBSRegister.nREG_A2B_TESTMODE = Convert.ToUInt16(ExportNodeParam["I2C146_TESTMODE"].Substring(2), 16);
            // These hex registers, from test mode through PLL control, are read for every part.
            nNode.oProperties.nINTRegister.nREG_A2B_BECCTL = Convert.ToUInt16(ExportNodeParam["I2C147_BECTIMER"].Substring(2), 16);
            nNode.oProperties.nI2CI2SRegister.nREG_A2B_ERRMGMT = Convert.ToUInt16(ExportNodeParam["I2C148_ERRORMGMT"].Substring(2), 16);
            nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL = Convert.ToUInt16(ExportNodeParam["I2C153_PLLCTRLREG"].Substring(2), 16);
            #region I2S test
            // I2STEST uses a different part list from the earlier I2S block: AD2434 is included
            // here.
            if (chipType == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428 ||
                chipType == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429 ||
                chipType == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430 ||
                chipType == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2434)
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STEST = Convert.ToUInt16(ExportNodeParam["I2C171_I2STEST"].Substring(2), 16);
            }
            #endregion

            //INTRegister remaining
            nNode.oProperties.nINTRegister.nREG_A2B_GENERR = Convert.ToUInt16(ExportNodeParam["I2C172_GENERR"].Substring(2), 16);
            // The remaining interrupt, bus-monitor, suspend and mailbox control fields are plain
            // hex copies read for every part.
            nNode.oProperties.nINTRegister.nREG_A2B_RAISE = Convert.ToUInt16(ExportNodeParam["I2C173_RAISE"].Substring(2), 16);
            nNode.oProperties.nCTLRegister.nREG_AD242X0_BMMCFG = Convert.ToUInt16(ExportNodeParam["I2C175_BMMCFG"].Substring(2), 16);
            nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_SUSCFG = Convert.ToUInt16(ExportNodeParam["I2C403_SUSCFG"].Substring(2), 16);
            nNode.oProperties.nMailBoxRegister.nREG_AD242X0_MBOX0CTL = Convert.ToUInt16(ExportNodeParam["I2C177_MBOX0CTL"].Substring(2), 16);
            nNode.oProperties.nMailBoxRegister.nREG_AD242X0_MBOX1CTL = Convert.ToUInt16(ExportNodeParam["I2C178_MBOX1CTL"].Substring(2), 16);

            #region
            // The transmit tuning registers are read only for AD2430, AD2431, AD2432, AD2433,
            // AD2434 and AD2435.
            if (chipType == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430 || chipType == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2433 ||
                chipType == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2431 || chipType == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2432 ||
                chipType == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2434 || chipType == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2435)
            {
                nNode.oProperties.nTUNINGRegister.nREG_A2B_TXACTL = Convert.ToUInt16(ExportNodeParam["I2C191_TXACTL"].Substring(2), 16);
                nNode.oProperties.nTUNINGRegister.nREG_A2B_TXBCTL = Convert.ToUInt16(ExportNodeParam["I2C201_TXBCTL"].Substring(2), 16);
            }
            #endregion

            #region Connected Node
            // The sheet's connected-device count is parsed as hex after its prefix is dropped, so
            // "0x02" gives 2.
            ushort Clstrcnt = Convert.ToUInt16(ExportNodeParam["IC202_CLSTRCNT"].Substring(2), 16);
            // The import stops only on a re-import whose count differs from the node's current
            // count. The message is appended to the shared exceptions text and shown, then the
            // method returns. All register and policy values decoded so far stay written, while
            // the connected devices and streams are left as they were.
            if (isNewImport == false && nNode.nConnectedToCount != Clstrcnt)
            {
                string Node;
                if ((nNode.nID & 0xFF00) >> 8 == 0x00)
                {
                    Node = "0x" + (nNode.nID & 0x00FF);
                }
                else
                {
                    Node = "0x" + (nNode.nID & 0x00FF) + " / 0x0" + (nNode.nID & 0x00FF);
                }
                exceptions = exceptions + "Number of Subnodes connected to node in sheet nod matching with the Connected Subnodes in Node : " + Node + ". Please Enter Correct Number of Subnodes.";
                MessageBox.Show(exceptions, "Exceptions", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                return;
            }

            // The sheet's devices replace the node's, so on a re-import the old entries are
            // dropped first and each new device is appended and then accessed through nIndex.
            nNode.nConnectedTo.Clear();
            for (int nIndex = 0; nIndex < Clstrcnt; nIndex++)
            {
                RALDAREN_A2B_CONNECTED_DEVICE oConnectedDevice = new RALDAREN_A2B_CONNECTED_DEVICE(new PeriProp());
                nNode.nConnectedTo.Add(oConnectedDevice);

                // Device keys combine the device prefix constant, the index and a field suffix.
                // This loop has no try block, so a missing key throws here and leaves the devices
                // added so far in the list.
                if (ExportNodeParam[SubnodeXmlWrite.SLAVE0_ctrlintf + nIndex + SubnodeXmlWrite.SLAVE_INTF] == "DIS")
                {
                    // PrmInterfaceInUse is 1 only when the interface label equals "DIS" and 0 for
                    // anything else.
                    nNode.nConnectedTo[nIndex].Prop.PrmInterfaceInUse = 1;
                }
                else
                {
                    nNode.nConnectedTo[nIndex].Prop.PrmInterfaceInUse = 0;
                }
                // The device I2C address drops a two-character prefix and parses hex, like the
                // register fields.
                nNode.nConnectedTo[nIndex].Prop.I2CAddress = Convert.ToUInt16(ExportNodeParam[SubnodeXmlWrite.SLAVE0_ctrlintf + nIndex + SubnodeXmlWrite.SLAVE_I2C].Substring(2), 16);
                nNode.nConnectedTo[nIndex].Prop.PeripheralName = ExportNodeParam[SubnodeXmlWrite.SLAVE0_ctrlintf + nIndex + SubnodeXmlWrite.SLAVE_NAME];
                // Programming during discovery is true only when the label equals SLAVE_ENABLE.
                // The programming file is set to an empty string when the label equals
                // SLAVE_DISABLE and copied from the sheet otherwise. Any third label therefore
                // keeps the file but turns discovery programming off.
                nNode.nConnectedTo[nIndex].Prop.ProgDuringDiscovery = ExportNodeParam[SubnodeXmlWrite.SLAVE0_ctrlintf + nIndex + SubnodeXmlWrite.SLAVE_PROG] == SubnodeXmlWrite.SLAVE_ENABLE ? true : false;
                nNode.nConnectedTo[nIndex].Prop.ProgrammingFile = ExportNodeParam[SubnodeXmlWrite.SLAVE0_ctrlintf + nIndex + SubnodeXmlWrite.SLAVE_PROG] == SubnodeXmlWrite.SLAVE_DISABLE ? "" : ExportNodeParam[SubnodeXmlWrite.SLAVE0_ctrlintf + nIndex + SubnodeXmlWrite.SLAVE_File];
            }
            #endregion
            #region
            // Convert.ToUInt16 with base 16 accepts an optional "0x" prefix, so "0x3" and "3" both
            // give 3 and no Substring is needed. This one count drives both the downstream and the
            // upstream source rows.
            ushort I2CSlave = Convert.ToUInt16(ExportNodeParam[SubnodeXmlWrite.I2C_SLAVE], 16);
            for (int nIndex = 0; nIndex < I2CSlave; nIndex++)
            {
                // Each index is tried twice: once as a downstream source row and once as an
                // upstream source row. The two attempts sit in separate try blocks, so a failure
                // in one does not skip the other. Any exception, such as a missing key, a bad
                // number or a duplicate name, is caught and that row is dropped without any
                // message.
                ADI_A2B_STREAM oSlaveStreamInfo = new ADI_A2B_STREAM();
                try
                {
                    // int.Parse uses the current culture and accepts only whole numbers, so a
                    // value like "2.0" throws and drops the row.
                    oSlaveStreamInfo.StreamID = int.Parse(ExportNodeParam[SubnodeXmlWrite.SLAVE_STREAM + nIndex + SubnodeXmlWrite.SLAVE_ID]);
                    oSlaveStreamInfo.StreamName = ExportNodeParam[SubnodeXmlWrite.SLAVE_STREAM + nIndex + SubnodeXmlWrite.SLAVE_NAME];
                    oSlaveStreamInfo.nNumCh = int.Parse(ExportNodeParam[SubnodeXmlWrite.SLAVE_STREAM + nIndex + SubnodeXmlWrite.SLAVE_NOOF_CH]);
                    oSlaveStreamInfo.nNumSlots = int.Parse(ExportNodeParam[SubnodeXmlWrite.SLAVE_STREAM + nIndex + SubnodeXmlWrite.SLAVE_NOOF_SLOT]);
                    oSlaveStreamInfo.nWidth = int.Parse(ExportNodeParam[SubnodeXmlWrite.SLAVE_STREAM + nIndex + SubnodeXmlWrite.SLAVE_WDTH]);
                    oSlaveStreamInfo.SamplingRate = int.Parse(ExportNodeParam[SubnodeXmlWrite.SLAVE_STREAM + nIndex + SubnodeXmlWrite.SLAVE_SMPLR]);

                    // A source row is added only when its direction equals SLAVE_DOWNSTREAM.
                    // Otherwise it is parsed and then discarded without error.
                    if (ExportNodeParam[SubnodeXmlWrite.SLAVE_STREAM + nIndex + SubnodeXmlWrite.DIRECTION] == SubnodeXmlWrite.SLAVE_DOWNSTREAM) // Upstream or downstream
                    {
                        // The shared helper receives the stream, then updateEquations and
                        // CalculateStartSlotUsingSampleRate run in that order. No value from them
                        // is read back here, and the stored start slot comes from the sheet.
                        streamPropertyHelper.UpdateStreamProp(oSlaveStreamInfo);
                        streamPropertyHelper.updateEquations();
                        streamPropertyHelper.CalculateStartSlotUsingSampleRate();
                        // The start slot is parsed after the helper calls, so an exception from
                        // the helper or from this parse drops the row before anything is added to
                        // the node.
                        int SlotIndex = int.Parse(ExportNodeParam[SubnodeXmlWrite.SLAVE_STREAM + nIndex + SubnodeXmlWrite.STARTSLOT]);
                        nNode.DwnSourceStreamList.Add(oSlaveStreamInfo);
                        // The stream is added to the list before the slot entry. A duplicate
                        // stream name makes Dictionary.Add throw after the list entry exists,
                        // leaving the stream without a slot index.
                        nNode.DwnContributeSlotIndexByName.Add(oSlaveStreamInfo.StreamName, SlotIndex);
                    }
                }
                catch (Exception exp) { };

                // upstream source stream
                try
                {
                    // The upstream side has the same shape: keys use the MASTER_STREAM prefix with
                    // the same index and suffixes.
                    ADI_A2B_STREAM oMasterStreamInfo = new ADI_A2B_STREAM();
                    oMasterStreamInfo.StreamID = int.Parse(ExportNodeParam[SubnodeXmlWrite.MASTER_STREAM + nIndex + SubnodeXmlWrite.SLAVE_ID]);
                    oMasterStreamInfo.StreamName = ExportNodeParam[SubnodeXmlWrite.MASTER_STREAM + nIndex + SubnodeXmlWrite.SLAVE_NAME];
                    oMasterStreamInfo.nNumCh = int.Parse(ExportNodeParam[SubnodeXmlWrite.MASTER_STREAM + nIndex + SubnodeXmlWrite.SLAVE_NOOF_CH]);
                    oMasterStreamInfo.nNumSlots = int.Parse(ExportNodeParam[SubnodeXmlWrite.MASTER_STREAM + nIndex + SubnodeXmlWrite.SLAVE_NOOF_SLOT]);
                    oMasterStreamInfo.nWidth = int.Parse(ExportNodeParam[SubnodeXmlWrite.MASTER_STREAM + nIndex + SubnodeXmlWrite.SLAVE_WDTH]);
                    oMasterStreamInfo.SamplingRate = int.Parse(ExportNodeParam[SubnodeXmlWrite.MASTER_STREAM + nIndex + SubnodeXmlWrite.SLAVE_SMPLR]);
                    // The row is kept only when its direction equals SLAVE_UPSTREAM. It then goes
                    // to UpSourceStreamList, with its start slot in UpContributeSlotIndexByName.
                    if (ExportNodeParam[SubnodeXmlWrite.MASTER_STREAM + nIndex + SubnodeXmlWrite.DIRECTION] == SubnodeXmlWrite.SLAVE_UPSTREAM) // Upstream or downstream
                    {
                        streamPropertyHelper.UpdateStreamProp(oMasterStreamInfo);
                        streamPropertyHelper.updateEquations();
                        streamPropertyHelper.CalculateStartSlotUsingSampleRate();
                        int SlotIndex = int.Parse(ExportNodeParam[SubnodeXmlWrite.MASTER_STREAM + nIndex + SubnodeXmlWrite.STARTSLOT]);
                        nNode.UpSourceStreamList.Add(oMasterStreamInfo);
                        nNode.UpContributeSlotIndexByName.Add(oMasterStreamInfo.StreamName, SlotIndex);
                    }
                }
                catch (Exception exp) { };
            }

            // The sink count uses the same hex parse and drives the downstream and upstream sink
            // rows.
            ushort Mstream = Convert.ToUInt16(ExportNodeParam[SubnodeXmlWrite.I2C_MASTER], 16);
            for (int nIndex = 0; nIndex < Mstream; nIndex++)
            {
                // down stream sink Stream
                try
                {
                    // Sink rows mirror the source rows but use the SLAVE_SINK_STREAM and
                    // MASTER_SINK_STREAM prefixes. Matched rows go to DwnSinkStreamList with
                    // DwnConsumeSlotIndexByName, or to UpSinkStreamList with
                    // UpConsumeSlotIndexByName.
                    ADI_A2B_STREAM oSlaveStreamInfo = new ADI_A2B_STREAM();
                    oSlaveStreamInfo.StreamID = int.Parse(ExportNodeParam[SubnodeXmlWrite.SLAVE_SINK_STREAM + nIndex + SubnodeXmlWrite.SLAVE_ID]);
                    oSlaveStreamInfo.StreamName = ExportNodeParam[SubnodeXmlWrite.SLAVE_SINK_STREAM + nIndex + SubnodeXmlWrite.SLAVE_NAME];
                    oSlaveStreamInfo.nNumCh = int.Parse(ExportNodeParam[SubnodeXmlWrite.SLAVE_SINK_STREAM + nIndex + SubnodeXmlWrite.SLAVE_NOOF_CH]);
                    oSlaveStreamInfo.nNumSlots = int.Parse(ExportNodeParam[SubnodeXmlWrite.SLAVE_SINK_STREAM + nIndex + SubnodeXmlWrite.SLAVE_NOOF_SLOT]);
                    oSlaveStreamInfo.nWidth = int.Parse(ExportNodeParam[SubnodeXmlWrite.SLAVE_SINK_STREAM + nIndex + SubnodeXmlWrite.SLAVE_WDTH]);
                    oSlaveStreamInfo.SamplingRate = int.Parse(ExportNodeParam[SubnodeXmlWrite.SLAVE_SINK_STREAM + nIndex + SubnodeXmlWrite.SLAVE_SMPLR]);
                    if (ExportNodeParam[SubnodeXmlWrite.SLAVE_SINK_STREAM + nIndex + SubnodeXmlWrite.DIRECTION] == SubnodeXmlWrite.SLAVE_DOWNSTREAM) // Upstream or downstream
                    {
                        streamPropertyHelper.UpdateStreamProp(oSlaveStreamInfo);
                        streamPropertyHelper.updateEquations();
                        streamPropertyHelper.CalculateStartSlotUsingSampleRate();
                        int SlotIndex = int.Parse(ExportNodeParam[SubnodeXmlWrite.SLAVE_SINK_STREAM + nIndex + SubnodeXmlWrite.STARTSLOT]);
                        nNode.DwnSinkStreamList.Add(oSlaveStreamInfo);
                        nNode.DwnConsumeSlotIndexByName.Add(oSlaveStreamInfo.StreamName, SlotIndex);
                    }
                }
                catch (Exception exp) { };
                // upstream sink Stream

                try
                {
                    ADI_A2B_STREAM oMasterStreamInfo = new ADI_A2B_STREAM();
                    oMasterStreamInfo.StreamID = int.Parse(ExportNodeParam[SubnodeXmlWrite.MASTER_SINK_STREAM + nIndex + SubnodeXmlWrite.SLAVE_ID]);
                    oMasterStreamInfo.StreamName = ExportNodeParam[SubnodeXmlWrite.MASTER_SINK_STREAM + nIndex + SubnodeXmlWrite.SLAVE_NAME];
                    oMasterStreamInfo.nNumCh = int.Parse(ExportNodeParam[SubnodeXmlWrite.MASTER_SINK_STREAM + nIndex + SubnodeXmlWrite.SLAVE_NOOF_CH]);
                    oMasterStreamInfo.nNumSlots = int.Parse(ExportNodeParam[SubnodeXmlWrite.MASTER_SINK_STREAM + nIndex + SubnodeXmlWrite.SLAVE_NOOF_SLOT]);
                    oMasterStreamInfo.nWidth = int.Parse(ExportNodeParam[SubnodeXmlWrite.MASTER_SINK_STREAM + nIndex + SubnodeXmlWrite.SLAVE_WDTH]);
                    oMasterStreamInfo.SamplingRate = int.Parse(ExportNodeParam[SubnodeXmlWrite.MASTER_SINK_STREAM + nIndex + SubnodeXmlWrite.SLAVE_SMPLR]);
                    if (ExportNodeParam[SubnodeXmlWrite.MASTER_SINK_STREAM + nIndex + SubnodeXmlWrite.DIRECTION] == SubnodeXmlWrite.SLAVE_UPSTREAM) // Upstream or downstream
                    {
                        streamPropertyHelper.UpdateStreamProp(oMasterStreamInfo);
                        streamPropertyHelper.updateEquations();
                        streamPropertyHelper.CalculateStartSlotUsingSampleRate();
                        int SlotIndex = int.Parse(ExportNodeParam[SubnodeXmlWrite.MASTER_SINK_STREAM + nIndex + SubnodeXmlWrite.STARTSLOT]);
                        nNode.UpSinkStreamList.Add(oMasterStreamInfo);
                        nNode.UpConsumeSlotIndexByName.Add(oMasterStreamInfo.StreamName, SlotIndex);
                    }
                }
                catch (Exception exp) { };
            }

            // The pass-through count uses the same hex parse. Rows use literal key names:
            // "PASSTHROUGH_" plus the index for the downstream side and "PASSTHROUGHINT_" plus the
            // index for the upstream side, each followed by a suffix such as "_STARTSLOT".
            ushort intNoofPassthrough = Convert.ToUInt16(ExportNodeParam["INT_NOOF_PASS_THROUGH"], 16);
            for (int nIndex = 0; nIndex < intNoofPassthrough; nIndex++)
            {
                // down stream pass-through Stream
                try
                {
                    ADI_A2B_STREAM oSlaveStreamInfo = new ADI_A2B_STREAM();
                    oSlaveStreamInfo.StreamID = int.Parse(ExportNodeParam["PASSTHROUGH_" + nIndex + "_ID"]);
                    oSlaveStreamInfo.StreamName = ExportNodeParam["PASSTHROUGH_" + nIndex + "_STRMNAME"];
                    oSlaveStreamInfo.nNumCh = int.Parse(ExportNodeParam["PASSTHROUGH_" + nIndex + "_NOOF_CH"]);
                    oSlaveStreamInfo.nNumSlots = int.Parse(ExportNodeParam["PASSTHROUGH_" + nIndex + "_NOOF_SLOT"]);
                    oSlaveStreamInfo.nWidth = int.Parse(ExportNodeParam["PASSTHROUGH_" + nIndex + "_WDTH"]);
                    oSlaveStreamInfo.SamplingRate = int.Parse(ExportNodeParam["PASSTHROUGH_" + nIndex + "_SMPLR"]);
                    // For example, index 1 reads "PASSTHROUGH_1_DIRECTION". Only SLAVE_DOWNSTREAM
                    // adds the stream to PassDNStreamList, with its slot in
                    // PassDwnSlotIndexByName.
                    if (ExportNodeParam["PASSTHROUGH_" + nIndex + "_DIRECTION"] == SubnodeXmlWrite.SLAVE_DOWNSTREAM) // Upstream or downstream
                    {
                        streamPropertyHelper.UpdateStreamProp(oSlaveStreamInfo);
                        streamPropertyHelper.updateEquations();
                        streamPropertyHelper.CalculateStartSlotUsingSampleRate();
                        int SlotIndex = int.Parse(ExportNodeParam["PASSTHROUGH_" + nIndex + "_STARTSLOT"]);
                        nNode.PassDNStreamList.Add(oSlaveStreamInfo);
                        nNode.PassDwnSlotIndexByName.Add(oSlaveStreamInfo.StreamName, SlotIndex);
                    }
                }
                catch (Exception exp) { };
                // upstream pass-through Stream
                try
                {
                    ADI_A2B_STREAM oMasterStreamInfo = new ADI_A2B_STREAM();
                    oMasterStreamInfo.StreamID = int.Parse(ExportNodeParam["PASSTHROUGHINT_" + nIndex + "_ID"]);
                    oMasterStreamInfo.StreamName = ExportNodeParam["PASSTHROUGHINT_" + nIndex + "_STRMNAME"];
                    oMasterStreamInfo.nNumCh = int.Parse(ExportNodeParam["PASSTHROUGHINT_" + nIndex + "_NOOF_CH"]);
                    oMasterStreamInfo.nNumSlots = int.Parse(ExportNodeParam["PASSTHROUGHINT_" + nIndex + "_NOOF_SLOT"]);
                    oMasterStreamInfo.nWidth = int.Parse(ExportNodeParam["PASSTHROUGHINT_" + nIndex + "_WDTH"]);
                    oMasterStreamInfo.SamplingRate = int.Parse(ExportNodeParam["PASSTHROUGHINT_" + nIndex + "_SMPLR"]);
                    // Upstream pass-through rows need SLAVE_UPSTREAM and are added to
                    // PassUPStreamList, with their slot in PassUpSlotIndexByName.
                    if (ExportNodeParam["PASSTHROUGHINT_" + nIndex + "_DIRECTION"] == SubnodeXmlWrite.SLAVE_UPSTREAM) // Upstream or downstream
                    {
                        streamPropertyHelper.UpdateStreamProp(oMasterStreamInfo);
                        streamPropertyHelper.updateEquations();
                        streamPropertyHelper.CalculateStartSlotUsingSampleRate();
                        int SlotIndex = int.Parse(ExportNodeParam["PASSTHROUGHINT_" + nIndex + "_STARTSLOT"]);
                        nNode.PassUPStreamList.Add(oMasterStreamInfo);
                        nNode.PassUpSlotIndexByName.Add(oMasterStreamInfo.StreamName, SlotIndex);
                    }
                }
                catch (Exception exp) { };
            }
            #endregion
        }
    }
}
