/*
 * Turns a node's string-keyed settings (pin functions, WS placement, I2C/I2S choice, SPI/TDM clock
 * source) into register bit fields on an ADI_A2B_NODE, and writes stream lists into an XML export.
 * Every register write goes through ADI_A2B_REG_UTILITY.SetRegField on a field of node.oProperties
 * passed by ref, with a value, a mask and the shift of that mask's lowest bit.
 * SetTDMCLKCHMRegisters runs the clock setters in a fixed order, so a later setter overwrites any
 * field an earlier one wrote. IsPlutus and IsDemeter choose which branches run. Every dictionary
 * read uses the indexer, so a missing key throws KeyNotFoundException instead of being skipped.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.Api;


namespace DortaTor.A2bSdk.Utility
{
    /// <summary>
    /// Exports an A2B state to a file, and also can import state from a well formed file
    /// </summary>
    public static partial class ExportImportUtility
    {
        #region Private methods
        /// <summary>
        /// Counts the pins given data roles and the pins given clock roles from the KEYMIC entries,
        /// sets single enable bits for a few choices, then packs both counts into I2SCFG. KEYMIC0,
        /// KEYMIC1, KEYMIC3, KEYMIC4, KEYMIC5, KEYMIC6 and KEYSPK6 must all exist, and
        /// REG_A2B_SPIPINCFG must also exist when a non-Plutus KEYMIC3 holds an SPI SCLK spelling.
        /// </summary>
        private static void SetPinMuxRegisters(Dictionary<string, string> DictionaryEntries, ref ADI_A2B_NODE node)
        {
            // Each counter rises at most once per pin (KEYMIC0, 1, 3 and 4 for data; KEYMIC1, 3, 4
            // and 5 for clocks), so both stay at or below 4 and fit the 3-bit fields they are
            // written to.
            UInt16 nPinsUsedForI2S = 0;
            UInt16 nClockCount = 0;

            // Matching is exact and case-sensitive; any value not listed changes neither counter
            // nor any register.
            switch (DictionaryEntries["KEYMIC0"])
            {
            case "MIC0": { nPinsUsedForI2S++; break; }
            case "MIC1":
                {
                    // Mask 1 with shift 0 sets bit 0 of PDMCTL.
                    ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL, 1, 1u, 0u);
                    break;
                }
            }

            switch (DictionaryEntries["KEYMIC1"])
            {
            case "MIC0":
            case "SDATA0":
                {
                    nPinsUsedForI2S++;
                    break;
                }
            case "MIC1":
                {
                    // Mask 4 with shift 2 sets bit 2 of PDMCTL.
                    ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL, 1, 4u, 2u);
                    break;
                }
            case "SCLK0": { nClockCount++; break; }
            }

            if (node.IsPlutus())
            {
                // On Plutus, "MIC1" clears bit 4 of I2SRRCTL and sets bit 4 of PDMCTL2. This is
                // the same pair that "WS Low" writes in SetSpecialConstructorRegisters.
                switch (DictionaryEntries["KEYMIC3"])
                {
                case "MIC0":
                case "SDATA0":
                case "SDATA1":
                    {
                        nPinsUsedForI2S++;
                        break;
                    }
                case "MIC1":
                    {
                        ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL, 0, 16u, 4u);
                        ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2, 1, 16u, 4u);
                        break;
                    }
                case "SCLK1":
                    {
                        nClockCount++;
                        break;
                    }
                }
            }
            else
            {
                // The non-Plutus branch has no "MIC1" case but accepts both spellings of the SPI
                // clock.
                switch (DictionaryEntries["KEYMIC3"])
                {
                case "MIC0":
                case "SDATA0":
                case "SDATA1":
                    {
                        nPinsUsedForI2S++;
                        break;
                    }
                case "SCLK1":
                    {
                        nClockCount++;
                        break;
                    }
                case "SPI SCLK":
                case "SPI_SCLK":
                    {
                        // This is a plain string comparison, so a stored "0x5" or "5" also takes
                        // the skip.
                        if (DictionaryEntries["REG_A2B_SPIPINCFG"]!=("0x05"))
                        {
                            break;          // Only works when the register is already set, otherwise skip 
                        }
                        // Mask 32 with shift 5 sets bit 5 of SPIPINCFG.
                        ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nSpiRegister.nREG_A2B_SPIPINCFG, 1, 32u, 5u);
                        break;
                    }
                }
            }

            switch (DictionaryEntries["KEYMIC4"])
            {
            case "SDATA0":
            case "SDATA1":
            case "SDATA2":
                {
                    nPinsUsedForI2S++;
                    break;
                }
            case "SCLK2":
                {
                    nClockCount++;
                    break;
                }
            case "PWM0":
            {
                    // Mask 4 with shift 2 sets bit 2 of PWMCFG.
                    ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nPwmRegister.nREG_A2B_PWMCFG, 1, 4u, 2u); 
                    break;
                }
            }
            // An "NA" entry for KEYMIC5 counts as one more clock pin.
            if (DictionaryEntries["KEYMIC5"] == ("NA"))
            {
                nClockCount++;
            }

            // "I2C" forces 7 into bits 0–2. Otherwise the clock count goes there: KEYMIC1 "SCLK0",
            // KEYMIC3 "SCLK1" and KEYMIC5 "NA" give 3.
            if (DictionaryEntries["KEYMIC6"] == ("I2C"))     // Special case here for I2C
            {
                ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG, 7, 7u, 0u);
            }
            else
            {
                ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG, nClockCount, 7u, 0u);
            }

            // Mask 112 with shift 4 covers bits 4–6. "I2C" fills them with 7; otherwise, with
            // KEYMIC0 "MIC0" and KEYMIC4 "SDATA1", they hold 2.
            if (DictionaryEntries["KEYSPK6"] == ("I2C"))     // Special case here for I2C
            {
                ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG, 7, 112u, 4u);
            }
            else
            {
                ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG, nPinsUsedForI2S, 112u, 4u);
            }

        }

        /// <summary>
        /// Writes bit 4 of I2SRRCTL and bit 4 of PDMCTL2 as a pair: "WS High" gives 1/0, "WS Low"
        /// gives 0/1, and any other value clears both. SetTDMCLKCHMRegisters calls it only for
        /// non-Plutus nodes.
        /// </summary>
        private static void SetSpecialConstructorRegisters(Dictionary<string, string> DictionaryEntries, ref ADI_A2B_NODE node)
        {
            switch (DictionaryEntries["KEY_WS_PLACEMENT"])
            {
            case "WS High": 
                
              ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL, 1, 16u, 4u);
              ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2, 0x0, 16u, 4u);

            break;
                
            case "WS Low": 
              
              ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL, 0x0, 16u, 4u);
              ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2, 1, 16u, 4u);

            break;

            default:

              ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL, 0x0, 16u, 4u);
              ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2, 0x0, 16u, 4u);

            break;
            }
        }

        /// <summary>
        /// Order matters because the steps share fields. The Demeter step writes CLK1CFG bit 7 and
        /// PWMCFG bit 3, and SetCLKMUXes runs afterwards and can overwrite both.
        /// </summary>
        private static void SetTDMCLKCHMRegisters(Dictionary<string, string> DictionaryEntries, ref ADI_A2B_NODE node)
        {
            // Plutus nodes skip this; their I2SRRCTL/PDMCTL2 pair is written by the "I2S/I2S" case
            // in SetCLKMUXes.
            if (!node.IsPlutus()) {
                SetSpecialConstructorRegisters(DictionaryEntries, ref node);
            }
            SetWriteI2CI2S(DictionaryEntries, ref node);
            if (node.IsDemeter()) {
                SetDemeterTDMCLKChannelMode(DictionaryEntries, ref node);
            }
            SetCLKMUXes(DictionaryEntries, ref node);
        }

        /// <summary>
        /// Chooses what CLK2 carries on Demeter nodes from KEY_SPI_TDM_CLK2. Only the two CLK3
        /// cases write SPICFG bits 0–1; any other value leaves them untouched.
        /// </summary>
        private static void SetDemeterTDMCLKChannelMode(Dictionary<string, string> DictionaryEntries, ref ADI_A2B_NODE node)
        {
            UInt16 CLK2_MODE = 0x2;
            switch(DictionaryEntries["KEY_SPI_TDM_CLK2"])
            {
                case "SPI SCLK CLK3":
                    CLK2_MODE = 0x0;
                    ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nSpiRegister.nREG_A2B_SPICFG, CLK2_MODE, 3u, 0u);
                    // "SPI SCLK CLK3" also clears CLK1CFG bit 7 and PWMCFG bit 3, unless
                    // SetCLKMUXes later sets them again.
                    ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG, 0x0, 128u, 7u);
                    ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nPwmRegister.nREG_A2B_PWMCFG, 0x0, 8u, 3u);
                    break;
                case "SPI SDAT CLK3":
                    CLK2_MODE = 0x1;
                    ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nSpiRegister.nREG_A2B_SPICFG, CLK2_MODE, 3u, 0u);
                    break;
                default:
                    // Each of PWMCFG bits 0, 1 and 2 becomes 1 only when its string matches
                    // exactly. KEY_PWM_BCLK is read only on this path, so it must exist only when
                    // neither CLK3 option is chosen.
                    ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nPwmRegister.nREG_A2B_PWMCFG, (UInt16)(DictionaryEntries["KEY_SPI_TDM_CLK2"] == "PWM0" ? 1 : 0), 1u, 0u); 
                    ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nPwmRegister.nREG_A2B_PWMCFG, (UInt16)(DictionaryEntries["KEY_PWM_BCLK"] == "CLK1" ? 1 : 0), 2u, 1u); 
                    ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nPwmRegister.nREG_A2B_PWMCFG, (UInt16)(DictionaryEntries["KEY_PWM_BCLK"] == "CLK2" ? 1 : 0), 4u, 2u);
                    break;
            }
        }

        private static void SetWriteI2CI2S(Dictionary<string, string> DictionaryEntries, ref ADI_A2B_NODE node)
        {
            // Only the exact value "I2C/I2S" clears I2CCFG bit 7; every other value, including an
            // empty string, sets it.
            switch (DictionaryEntries["KEY_I2C_I2S"])
            {
            case "I2C/I2S":
                {
                    ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG, 0x0, 128u, 7u);
                    break;
                }

            default:
                {
                    ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG, 0x1, 128u, 7u);
                    break;
                }
            }
        }

        /// <summary>
        /// Sets the WS-related mux bits for CLK1 and CLK2. Plutus and non-Plutus nodes use
        /// different value sets, and only the non-Plutus path reads REG_A2B_SPIPINCFG.
        /// </summary>
        private static void SetCLKMUXes(Dictionary<string, string> DictionaryEntries, ref ADI_A2B_NODE node)
        {
            if (node.IsPlutus())
            {
                switch (DictionaryEntries["KEY_WS_PLACEMENT"])
                {
                case "WS High":
                    ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG, 0x1, 128u, 7u);
                    break;

                case "WS Low":
                    ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nPwmRegister.nREG_A2B_PWMCFG, 0x1, 1u, 0u);
                    break;

                // Writes the same I2SRRCTL/PDMCTL2 pair as "WS High" in
                // SetSpecialConstructorRegisters.
                case "I2S/I2S":
                    ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL, 0x1, 16u, 4u);
                    ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2, 0x0, 16u, 4u);
                    break;

                // Only an unmatched value clears PWMCFG bit 0; "WS High" and "I2S/I2S" leave it as
                // it was.
                default:
                    ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nPwmRegister.nREG_A2B_PWMCFG, 0x0, 1u, 0u);
                    break;
                }

                switch (DictionaryEntries["KEY_WS_PLACEMENT2"])
                {
                case "WS High": ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG, 0x1, 128u, 7u); break;
                case "WS Low": ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nPwmRegister.nREG_A2B_PWMCFG, 0x1, 2u, 1u); break;
                default: ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nSpiRegister.nREG_A2B_SPIPINCFG, 0x0, 64u, 6u); break;
                }
                // Returning here stops the non-Plutus switches below from running on a Plutus
                // node.
                return;
            }

            switch (DictionaryEntries["KEY_WS_PLACEMENT"])
            {
            case "WS High":
                ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG, 0x1, 128u, 7u);
                break;

            // Both the space and the underscore spelling are accepted. SPIPINCFG bit 4 is set only
            // when the stored register string is exactly "0x05"; otherwise nothing is written.
            case "WS Clock":
            case "WS_Clock":
                if (DictionaryEntries["REG_A2B_SPIPINCFG"]==("0x05"))       // Only works when the register is already set, otherwise skip 
                {
                    ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nSpiRegister.nREG_A2B_SPIPINCFG, 0x1, 16u, 4u);
                }
                break;
            // "CLK2" sets PWMCFG bit 3 and any unmatched value clears it. Because this runs after
            // the Demeter step, its value is the one that remains.
            case "CLK2":
                    ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nPwmRegister.nREG_A2B_PWMCFG, 0x1, 8u, 3u);
                    break;
            default:
                ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nPwmRegister.nREG_A2B_PWMCFG, 0x0, 8u, 3u);
                break;
            }

            switch (DictionaryEntries["KEY_WS_PLACEMENT2"])
            {
            case "WS High":
                ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG, 0x1, 128u, 7u);
                break;
            // As with "WS Clock", SPIPINCFG bit 6 is set only on the exact "0x05" string. An
            // unmatched value clears the bit, and "WS High" leaves it alone.
            case "WS Low":
            case "WS_Low":
                if (DictionaryEntries["REG_A2B_SPIPINCFG"]==("0x05"))
                {
                    ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nSpiRegister.nREG_A2B_SPIPINCFG, 0x1, 64u, 6u);
                }
                break;
            default:
                ADI_A2B_REG_UTILITY.SetRegField(ref node.oProperties.nSpiRegister.nREG_A2B_SPIPINCFG, 0x0, 64u, 6u);
                break;
            }
        }
        #endregion

        #region Export and Import a2b state to an XML
        /// <summary>
        /// Appends four child elements to configNode in this order: Streams, TunnelStreams,
        /// STREAM_SETTINGS, and ConnectedCodecs when a 243x node is present. The element and
        /// attribute names are the ones ImportStreamConfigFile reads.
        /// </summary>
        private static void ExportStream(List<ADI_A2B_STREAM> oStreamList, Dictionary<string, int> nStreamTags, ref XmlDocument xmlDoc, XmlNode configNode, ADI_A2B_STREAM_SETTINGS stSettings, ArrayList oNodeList, List<ADI_A2B_TUNNEL_STREAM> oTunnelStreamList)
        {
            XmlElement rootNode = xmlDoc.CreateElement("Streams");
            configNode.AppendChild(rootNode);

            // Writes one STREAM element per list entry, in list order; an empty list leaves the
            // Streams element empty.
            for (int nCurNode = 0; nCurNode < oStreamList.Count; nCurNode++)
            {
                XmlElement node = xmlDoc.CreateElement("STREAM");
                rootNode.AppendChild(node);

                node.SetAttribute("StreamID", oStreamList[nCurNode].StreamID.ToString());
                node.SetAttribute("StreamName", oStreamList[nCurNode].StreamName);
                node.SetAttribute("SamplingRate", oStreamList[nCurNode].SamplingRate.ToString());
                node.SetAttribute("BitSize", oStreamList[nCurNode].nWidth.ToString());
                node.SetAttribute("NumChannels", oStreamList[nCurNode].nNumCh.ToString());
                node.SetAttribute("ChannelsToSkip", oStreamList[nCurNode].ChannelsToSkip.ToString());
                // Writing "StreamID" again replaces the attribute value that was set above, so each
                // element keeps a single StreamID attribute.
                node.SetAttribute("StreamID", oStreamList[nCurNode].StreamID.ToString());
            }

            XmlElement rootNodeB = xmlDoc.CreateElement("TunnelStreams");
            configNode.AppendChild(rootNodeB);
            // This loop also walks oStreamList, giving one STREAM_ELEMENT per stream.
            // oTunnelStreamList is used only for the codec section.
            for (int nCurNode = 0; nCurNode < oStreamList.Count; nCurNode++)
            {
                XmlElement nodeB = xmlDoc.CreateElement("STREAM_ELEMENT");
                rootNodeB.AppendChild(nodeB);

                nodeB.SetAttribute("StreamID", oStreamList[nCurNode].StreamID.ToString());
                nodeB.SetAttribute("StreamName", oStreamList[nCurNode].StreamName);
                nodeB.SetAttribute("StreamSource", oStreamList[nCurNode].StreamSource);
                nodeB.SetAttribute("SourceNodeID", oStreamList[nCurNode].StreamSourceNodeID.ToString());
                nodeB.SetAttribute("NumDestinationNodes", oStreamList[nCurNode].DestID.Count.ToString());
                // Destination attributes are numbered from 0. A stream with two destinations
                // writes NumDestinationNodes="2", then Dest_0, DestID_0, Dest_1 and DestID_1.
                for (int nIndex = 0; nIndex < oStreamList[nCurNode].DestID.Count; nIndex++)
                {
                    // Names and IDs are paired by position. ElementAt throws
                    // ArgumentOutOfRangeException if DestNode has fewer keys than DestID has
                    // entries.
                    string StrTemp = oStreamList[nCurNode].DestNode.Keys.ElementAt(nIndex);
                    nodeB.SetAttribute("Dest_" + nIndex.ToString(), StrTemp);
                    nodeB.SetAttribute("DestID_" + nIndex.ToString(), oStreamList[nCurNode].DestID[nIndex].ToString());
                }
                nodeB.SetAttribute("NumOfChannels", oStreamList[nCurNode].nNumCh.ToString());
            }

            XmlElement PauseTagsNode = xmlDoc.CreateElement("STREAM_SETTINGS");
            configNode.AppendChild(PauseTagsNode);

            // bool.ToString writes "True" or "False".
            PauseTagsNode.SetAttribute("bAutoSlotCalc", stSettings.bAutoSlotCalc.ToString());

            // ConnectedCodecs is written only when a 243x node is present, so an export without
            // one has just three sections.
            if (CheckFor243xNodesPresent(oNodeList))
            {
                XmlElement nodeC = xmlDoc.CreateElement("ConnectedCodecs");
                configNode.AppendChild(nodeC);

                PopulateConnectedCodecInfo(oTunnelStreamList, ref xmlDoc, nodeC);
            }
        }
        #endregion
    }
}
