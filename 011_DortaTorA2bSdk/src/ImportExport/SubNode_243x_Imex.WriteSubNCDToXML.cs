/*
 * Serializes one sub node's settings, held as a flat string-to-string table, into a "SubNode"
 * element attached under a caller-supplied parent in an existing XmlDocument. Only a table whose
 * "Type" entry is "NCD" gets filled. The method then reads a fixed set of keys, plus keys that
 * depend on option strings such as the periodic option, GPIO directions, "nLen" and per-slot
 * custom flags, and writes each value as an attribute on a small child element. Sections are
 * appended in code order. Helpers in ExportImportUtility add the function-assignment, SPI, Xbar,
 * VMTR and PWM sections at fixed points, and the SPI and VMTR sections are written only when the
 * node's IsDemeter returns true. Apart from "nLen", which sets the slot count, this method copies
 * every value unchanged as text.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Utility;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class SubNode_243x_Imex
    {
        /// <summary>
        /// Keys are read with the Dictionary indexer, so once the type check passes, every key on
        /// the path taken must exist. A missing key raises KeyNotFoundException and ends the export
        /// with the SubNode element already attached and only partly filled. Keys under branches
        /// that are not taken, such as the interrupt keys of a pin set to "OUTPUT", are never read
        /// and may be absent from the table.
        /// </summary>
        public static void WriteSubNCDToXML(Dictionary<string, string> ExportNodeParam, string sVersion, ref XmlDocument xmlDoc, XmlNode root, ADI_A2B_NODE nNode)
        {
            // The element is created and attached before the type check, so a table of any other
            // type still leaves an empty SubNode element under root. Each later section is
            // appended to this element in code order, which fixes the order of its children in the
            // output.
            XmlElement xmlNode = xmlDoc.CreateElement("SubNode"); root.AppendChild(xmlNode);

            // The match is exact and case-sensitive. Only "NCD" produces any attributes or child
            // elements. GetSubNodeNCD fills the table under other keys and sets no "Type", so
            // such a table also leaves the element empty.
            if (ExportNodeParam.TryGetValue("Type", out string sType) && sType == "NCD")
            {
                // The Version attribute comes from the sVersion argument, not from the table. The
                // table's own "Version" entry is written further down, inside the boot
                // configuration section, and the two may differ.
                xmlNode.SetAttribute("Version", sVersion);
                // Reads "Type" again by indexer rather than reusing sType; both give the same
                // string, which on this path is "NCD".
                xmlNode.SetAttribute("Type", ExportNodeParam["Type"]);
                // These header values are copied as they are stored, with no check of their format
                // or range.
                xmlNode.SetAttribute("TargetNode", ExportNodeParam["TargetNode"]);
                xmlNode.SetAttribute("HardwareAddress", ExportNodeParam["HardwareAddress"]);
                _ = ExportNodeParam["BDDefault"];
                xmlNode.SetAttribute("BDDefault", ExportNodeParam["BDDefault"]);
                xmlNode.SetAttribute("IODefault", ExportNodeParam["IODefault"]);
                xmlNode.SetAttribute("TopologyDefault", ExportNodeParam["TopologyDefault"]);
                xmlNode.SetAttribute("ResetPinTrigger", ExportNodeParam["ResetPinTrigger"]);

                // SWBootConfigSettings gets six children. Four of them share the element name
                // ADI_A2B_SWBOOTCFG_VALUE and differ only in the attribute each carries (nNode,
                // Version, wIID, eBootFmt), so the attribute name, not the element name,
                // identifies each entry. The boot mode and boot rate entries use their own element
                // names.
                XmlElement SWBootCfgSettings = xmlDoc.CreateElement("SWBootConfigSettings"); xmlNode.AppendChild(SWBootCfgSettings);
                XmlElement elementNCDSWBootCfgParams = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); SWBootCfgSettings.AppendChild(elementNCDSWBootCfgParams);
                // "nNode" here is a table entry copied as text. It is not derived from this
                // method's nNode parameter, which is only passed to the function-assignment helper
                // and used for the IsDemeter checks.
                elementNCDSWBootCfgParams.SetAttribute("nNode", ExportNodeParam["nNode"]);

                XmlElement elementNCDSWBootCfgValue = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); SWBootCfgSettings.AppendChild(elementNCDSWBootCfgValue);
                // This is the table's "Version" entry, written inside the boot configuration
                // section. It is separate from the sVersion argument placed on the SubNode element
                // itself.
                elementNCDSWBootCfgValue.SetAttribute("Version", ExportNodeParam["Version"]);

                XmlElement elementNCDSWBootCfgIID = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); SWBootCfgSettings.AppendChild(elementNCDSWBootCfgIID);
                elementNCDSWBootCfgIID.SetAttribute("wIID", ExportNodeParam["wIID"]);

                XmlElement elementNCDSWBootCfgBootFormat = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); SWBootCfgSettings.AppendChild(elementNCDSWBootCfgBootFormat);
                elementNCDSWBootCfgBootFormat.SetAttribute("eBootFmt", ExportNodeParam["eBootFmt"]);

                XmlElement elementNCDSWBootCfgBootMode = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_MODE"); SWBootCfgSettings.AppendChild(elementNCDSWBootCfgBootMode);
                elementNCDSWBootCfgBootMode.SetAttribute("bBootMode", ExportNodeParam["bBootMode"]);

                XmlElement elementNCDSWBootCfgBootRate = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_RATE"); SWBootCfgSettings.AppendChild(elementNCDSWBootCfgBootRate);
                // The attribute is named "eBootRate", but its value is read from the key
                // "BootRate", so here the written name and the lookup key differ.
                elementNCDSWBootCfgBootRate.SetAttribute("eBootRate", ExportNodeParam["BootRate"]);

                // BDSettings is always appended, but which BDSetting children it gets depends on
                // option strings that are compared exactly and case-sensitively. With
                // "PER_QUARTER_MICROSEC" it holds only one child, and no other BD key is read. Any
                // other periodic value leads to the non-periodic, slot-enable, slot-size and
                // clock-inversion entries.
                XmlElement BDSettings = xmlDoc.CreateElement("BDSettings"); xmlNode.AppendChild(BDSettings);
                // Worked example: PeriodicOption "PER_HALF_MICROSEC", NonPeriodicOption
                // "PER_RETRY_FOREVER", SlotEnableOption "SLOT_ENABLE_CUSTOM" and any other
                // SlotSizeOption give 1 + 6 + 2 + 1 + 1 = 11 BDSetting children. With
                // "PER_QUARTER_MICROSEC" the count is 1.
                if (ExportNodeParam["PeriodicOption"] == "PER_QUARTER_MICROSEC")
                {
                    XmlElement bdper_option = xmlDoc.CreateElement("BDSetting"); BDSettings.AppendChild(bdper_option);
                    bdper_option.SetAttribute("PeriodicOption", ExportNodeParam["PeriodicOption"]);
                }
                else
                {
                    // Inside the else branch, a periodic option other than the two named values
                    // writes no PeriodicOption entry at all. The remaining BD entries are still
                    // written.
                    if (ExportNodeParam["PeriodicOption"] == "PER_HALF_MICROSEC")
                    {
                        XmlElement bdper_option = xmlDoc.CreateElement("BDSetting"); BDSettings.AppendChild(bdper_option);
                        bdper_option.SetAttribute("PeriodicOption", ExportNodeParam["PeriodicOption"]);
                    }

                    // The retry-forever branch adds five entries after the option itself.
                    // MaxSlotAvailable and MaxNonPeriodicAvailable are also written by the custom
                    // slot-size branch below. When both branches run, those two attributes appear
                    // twice, each time with the same table value.
                    if (ExportNodeParam["NonPeriodicOption"] == "PER_RETRY_FOREVER")
                    {
                        XmlElement bdnper_option = xmlDoc.CreateElement("BDSetting"); BDSettings.AppendChild(bdnper_option);
                        bdnper_option.SetAttribute("NonPeriodicOption", ExportNodeParam["NonPeriodicOption"]);

                        // Each value sits on its own BDSetting element, so these entries repeat
                        // one element name and are told apart only by attribute name.
                        XmlElement bdnper_option_max_slotnum = xmlDoc.CreateElement("BDSetting"); BDSettings.AppendChild(bdnper_option_max_slotnum);
                        bdnper_option_max_slotnum.SetAttribute("MaxSlotNum", ExportNodeParam["MaxSlotNum"]);

                        XmlElement bdnper_option_max_slot_avail = xmlDoc.CreateElement("BDSetting"); BDSettings.AppendChild(bdnper_option_max_slot_avail);
                        bdnper_option_max_slot_avail.SetAttribute("MaxSlotAvailable", ExportNodeParam["MaxSlotAvailable"]);

                        XmlElement bdnper_option_max_nper_avail = xmlDoc.CreateElement("BDSetting"); BDSettings.AppendChild(bdnper_option_max_nper_avail);
                        bdnper_option_max_nper_avail.SetAttribute("MaxNonPeriodicAvailable", ExportNodeParam["MaxNonPeriodicAvailable"]);

                        XmlElement bdnper_option_max_nper_slot_avail = xmlDoc.CreateElement("BDSetting"); BDSettings.AppendChild(bdnper_option_max_nper_slot_avail);
                        bdnper_option_max_nper_slot_avail.SetAttribute("MaxNonPeriodicSlotAvailable", ExportNodeParam["MaxNonPeriodicSlotAvailable"]);

                        XmlElement bdnper_option_retry_count = xmlDoc.CreateElement("BDSetting"); BDSettings.AppendChild(bdnper_option_retry_count);
                        bdnper_option_retry_count.SetAttribute("NonPeriodicRetryCount", ExportNodeParam["NonPeriodicRetryCount"]);
                    }
                    else
                    {
                        // Any non-periodic option other than "PER_RETRY_FOREVER" is written as it
                        // is stored. In that case the Max* and retry-count keys are not read.
                        XmlElement bdnper_option = xmlDoc.CreateElement("BDSetting"); BDSettings.AppendChild(bdnper_option);
                        bdnper_option.SetAttribute("NonPeriodicOption", ExportNodeParam["NonPeriodicOption"]);
                    }

                    // With the custom slot-enable option, a second BDSetting carries one enable
                    // flag per channel. For any other value, only the option string is written and
                    // the ChannelNEnable keys are not read.
                    if (ExportNodeParam["SlotEnableOption"] == "SLOT_ENABLE_CUSTOM")
                    {
                        XmlElement bdslot_option = xmlDoc.CreateElement("BDSetting"); BDSettings.AppendChild(bdslot_option);
                        bdslot_option.SetAttribute("SlotEnableOption", ExportNodeParam["SlotEnableOption"]);

                        // bdslot_enable is created once before the loop, so all eight channel
                        // flags land as attributes on this one element rather than on eight
                        // elements.
                        XmlElement bdslot_enable = xmlDoc.CreateElement("BDSetting"); BDSettings.AppendChild(bdslot_enable);
                        // The loop covers a fixed eight channels: nChannelIdx 0 to 7 gives the
                        // keys and attribute names "Channel0Enable" through "Channel7Enable".
                        // These keys are separate from the "ChannelN_BitM" keys of the GPIOD masks
                        // and from the "Channel_0" key of the SGPIO section.
                        for (int nChannelIdx = 0; nChannelIdx < 8; nChannelIdx++)
                        {
                            bdslot_enable.SetAttribute("Channel" + nChannelIdx.ToString() + "Enable", ExportNodeParam["Channel" + nChannelIdx.ToString() + "Enable"]);
                        }
                    }
                    else
                    {
                        XmlElement bdslot_option = xmlDoc.CreateElement("BDSetting"); BDSettings.AppendChild(bdslot_option);
                        bdslot_option.SetAttribute("SlotEnableOption", ExportNodeParam["SlotEnableOption"]);
                    }

                    // The custom slot-size branch writes the option plus SlotSize and the two Max*
                    // values. Any other value writes only the option and leaves SlotSize unread.
                    if (ExportNodeParam["SlotSizeOption"] == "SLOT_SIZE_CUSTOM")
                    {
                        XmlElement bdslot_size_option = xmlDoc.CreateElement("BDSetting"); BDSettings.AppendChild(bdslot_size_option);
                        bdslot_size_option.SetAttribute("SlotSizeOption", ExportNodeParam["SlotSizeOption"]);

                        XmlElement bdslot_size = xmlDoc.CreateElement("BDSetting"); BDSettings.AppendChild(bdslot_size);
                        bdslot_size.SetAttribute("SlotSize", ExportNodeParam["SlotSize"]);

                        XmlElement bdslot_max_slot_avail = xmlDoc.CreateElement("BDSetting"); BDSettings.AppendChild(bdslot_max_slot_avail);
                        bdslot_max_slot_avail.SetAttribute("MaxSlotAvailable", ExportNodeParam["MaxSlotAvailable"]);

                        XmlElement bdslot_max_nper_avail = xmlDoc.CreateElement("BDSetting"); BDSettings.AppendChild(bdslot_max_nper_avail);
                        bdslot_max_nper_avail.SetAttribute("MaxNonPeriodicAvailable", ExportNodeParam["MaxNonPeriodicAvailable"]);
                    }
                    else
                    {
                        XmlElement bdslot_size_option = xmlDoc.CreateElement("BDSetting"); BDSettings.AppendChild(bdslot_size_option);
                        bdslot_size_option.SetAttribute("SlotSizeOption", ExportNodeParam["SlotSizeOption"]);
                    }

                    // Clock/data inversion closes BDSettings on every path except the
                    // quarter-microsecond one, where ClockDataInversion is neither read nor
                    // written.
                    XmlElement clkdata = xmlDoc.CreateElement("BDSetting"); BDSettings.AppendChild(clkdata);
                    clkdata.SetAttribute("ClockDataInversion", ExportNodeParam["ClockDataInversion"]);
                }

                // generate function assignment
                ExportImportUtility.WriteFuncAssignSettingsToXml(ExportNodeParam, ref xmlDoc, xmlNode, nNode);

                // ADI_A2B_SGPIO_SELECTION
                XmlElement elementSGpioSelectionSettings = xmlDoc.CreateElement("ADI_A2B_SGPIO_SELECTION"); xmlNode.AppendChild(elementSGpioSelectionSettings);
                // ADI_A2B_SGPIO_SELECTION is appended after BDSettings and after anything the
                // function-assignment helper added to the SubNode. Besides its children, it
                // carries a Channel_0 attribute of its own.
                elementSGpioSelectionSettings.SetAttribute("Channel_0", ExportNodeParam["Channel_0"]);
                // Eleven ADI_A2B_SWBOOTCFG_VALUE children follow, one attribute each, in this
                // order: nSGPIO, bClkINV, bEnaRDB, bInvRDB, bUseRDB, bUseRDB_Bit, Direction, eEdg,
                // nIDat20, nIDat21, nPin.
                XmlElement elementSGpioSelectionSettingsBitOffset = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings.AppendChild(elementSGpioSelectionSettingsBitOffset);
                elementSGpioSelectionSettingsBitOffset.SetAttribute("nSGPIO", ExportNodeParam["nSGPIO"]);

                XmlElement elementSGpioSelectionSettings_CLK = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings.AppendChild(elementSGpioSelectionSettings_CLK);
                elementSGpioSelectionSettings_CLK.SetAttribute("bClkINV", ExportNodeParam["bClkINV"]);

                XmlElement elementSGpioSelectionSettingsRDB = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings.AppendChild(elementSGpioSelectionSettingsRDB);
                elementSGpioSelectionSettingsRDB.SetAttribute("bEnaRDB", ExportNodeParam["bEnaRDB"]);
                XmlElement elementSGpioSelectionSettingsInvRDB = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings.AppendChild(elementSGpioSelectionSettingsInvRDB);
                elementSGpioSelectionSettingsInvRDB.SetAttribute("bInvRDB", ExportNodeParam["bInvRDB"]);
                XmlElement elementSGpioSelectionSettingsUseRDB = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings.AppendChild(elementSGpioSelectionSettingsUseRDB);
                elementSGpioSelectionSettingsUseRDB.SetAttribute("bUseRDB", ExportNodeParam["bUseRDB"]);
                XmlElement elementSGpioSelectionSettingsUseRDBBit = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings.AppendChild(elementSGpioSelectionSettingsUseRDBBit);
                elementSGpioSelectionSettingsUseRDBBit.SetAttribute("bUseRDB_Bit", ExportNodeParam["bUseRDB_Bit"]);
                XmlElement elementSGpioSelectionSettingsDirection = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings.AppendChild(elementSGpioSelectionSettingsDirection);
                elementSGpioSelectionSettingsDirection.SetAttribute("Direction", ExportNodeParam["Direction"]);
                XmlElement elementSGpioSelectionSettingsEdg = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings.AppendChild(elementSGpioSelectionSettingsEdg);
                elementSGpioSelectionSettingsEdg.SetAttribute("eEdg", ExportNodeParam["eEdg"]);
                XmlElement elementSGpioSelectionSettingsIDat20 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings.AppendChild(elementSGpioSelectionSettingsIDat20);
                elementSGpioSelectionSettingsIDat20.SetAttribute("nIDat20", ExportNodeParam["nIDat20"]);
                XmlElement elementSGpioSelectionSettingsIDat21 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings.AppendChild(elementSGpioSelectionSettingsIDat21);
                elementSGpioSelectionSettingsIDat21.SetAttribute("nIDat21", ExportNodeParam["nIDat21"]);
                XmlElement elementSGpioSelectionSettingsPin = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings.AppendChild(elementSGpioSelectionSettingsPin);
                elementSGpioSelectionSettingsPin.SetAttribute("nPin", ExportNodeParam["nPin"]);

                // This element gets its bFSInv attribute before it is attached, unlike most
                // elements here; the result is the same, since attributes do not change child
                // order. It nests inside the selection element, after that element's eleven value
                // entries.
                XmlElement elementSGpioSelectionSettings_FS = xmlDoc.CreateElement("ADI_A2B_SGPIO_FS");
                elementSGpioSelectionSettings_FS.SetAttribute("bFSInv", ExportNodeParam["bFSInv"]);
                elementSGpioSelectionSettings.AppendChild(elementSGpioSelectionSettings_FS);
                XmlElement elementSGpioSelectionSettings_FSInv = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings_FS.AppendChild(elementSGpioSelectionSettings_FSInv);
                elementSGpioSelectionSettings_FSInv.SetAttribute("bFSInv_bit", ExportNodeParam["bFSInv_bit"]);
                XmlElement elementSGpioSelectionSettings_FSInv20 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings_FS.AppendChild(elementSGpioSelectionSettings_FSInv20);
                elementSGpioSelectionSettings_FSInv20.SetAttribute("bFSInv20", ExportNodeParam["bFSInv20"]);
                XmlElement elementSGpioSelectionSettings_FSInv21 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings_FS.AppendChild(elementSGpioSelectionSettings_FSInv21);
                elementSGpioSelectionSettings_FSInv21.SetAttribute("bFSInv21", ExportNodeParam["bFSInv21"]);
                // ADI_A2B_SGPIO_FS_PIN is a third nesting level holding Direction_1 and
                // bUseRDB_Bit0. It is appended between bFSInv21 and eEdg0, so in the output it
                // sits among the FS value entries rather than after them.
                XmlElement elementSGpioSelectionSettings_FSPin = xmlDoc.CreateElement("ADI_A2B_SGPIO_FS_PIN"); elementSGpioSelectionSettings_FS.AppendChild(elementSGpioSelectionSettings_FSPin);
                XmlElement elementSGpioSelectionSettings_FSInvDirection = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings_FSPin.AppendChild(elementSGpioSelectionSettings_FSInvDirection);
                elementSGpioSelectionSettings_FSInvDirection.SetAttribute("Direction_1", ExportNodeParam["Direction_1"]);
                XmlElement elementSGpioSelectionSettings_FSInvUseRDB = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings_FSPin.AppendChild(elementSGpioSelectionSettings_FSInvUseRDB);
                elementSGpioSelectionSettings_FSInvUseRDB.SetAttribute("bUseRDB_Bit0", ExportNodeParam["bUseRDB_Bit0"]);
                // eEdg0, nPin_0 and bFSEnable are added to the FS element itself, not to the pin
                // element created just above.
                XmlElement elementSGpioSelectionSettings_FSInveEdg = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings_FS.AppendChild(elementSGpioSelectionSettings_FSInveEdg);
                elementSGpioSelectionSettings_FSInveEdg.SetAttribute("eEdg0", ExportNodeParam["eEdg0"]);
                XmlElement elementSGpioSelectionSettings_FSInvnPin = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings_FS.AppendChild(elementSGpioSelectionSettings_FSInvnPin);
                elementSGpioSelectionSettings_FSInvnPin.SetAttribute("nPin_0", ExportNodeParam["nPin_0"]);
                XmlElement elementSGpioSelectionSettings_FSEnable = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings_FS.AppendChild(elementSGpioSelectionSettings_FSEnable);
                elementSGpioSelectionSettings_FSEnable.SetAttribute("bFSEnable", ExportNodeParam["bFSEnable"]);

                // ADI_A2B_SGPIO_TD is appended to the SubNode, not to the selection element, so it
                // is a sibling of ADI_A2B_SGPIO_SELECTION. Its children run in this order: ACnt,
                // seven offsets, the A bit group with AEnd/AOut/AInv, the B bit group with
                // BCnt/BEnd/BOut/BInv, then TDMode, TDSync, TDEdge and TDDelay.
                XmlElement elementSGpioSelectionSettings_TD = xmlDoc.CreateElement("ADI_A2B_SGPIO_TD"); xmlNode.AppendChild(elementSGpioSelectionSettings_TD);
                // ACnt is the first child of the TD element, ahead of the offsets and the A group.
                XmlElement elementSGpioSelectionSettings_TDACnt = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings_TD.AppendChild(elementSGpioSelectionSettings_TDACnt);
                elementSGpioSelectionSettings_TDACnt.SetAttribute("ACnt", ExportNodeParam["ACnt"]);
                // Offsets 0 through 6 are written one per element, seven in total, each read from
                // the matching "Offset_N" key.
                XmlElement elementSGpioSelectionSettings_TDOffset0 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings_TD.AppendChild(elementSGpioSelectionSettings_TDOffset0);
                elementSGpioSelectionSettings_TDOffset0.SetAttribute("Offset_0", ExportNodeParam["Offset_0"]);
                XmlElement elementSGpioSelectionSettings_TDOffset1 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings_TD.AppendChild(elementSGpioSelectionSettings_TDOffset1);
                elementSGpioSelectionSettings_TDOffset1.SetAttribute("Offset_1", ExportNodeParam["Offset_1"]);
                XmlElement elementSGpioSelectionSettings_TDOffset2 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings_TD.AppendChild(elementSGpioSelectionSettings_TDOffset2);
                elementSGpioSelectionSettings_TDOffset2.SetAttribute("Offset_2", ExportNodeParam["Offset_2"]);
                XmlElement elementSGpioSelectionSettings_TDOffset3 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings_TD.AppendChild(elementSGpioSelectionSettings_TDOffset3);
                elementSGpioSelectionSettings_TDOffset3.SetAttribute("Offset_3", ExportNodeParam["Offset_3"]);
                XmlElement elementSGpioSelectionSettings_TDOffset4 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings_TD.AppendChild(elementSGpioSelectionSettings_TDOffset4);
                elementSGpioSelectionSettings_TDOffset4.SetAttribute("Offset_4", ExportNodeParam["Offset_4"]);
                XmlElement elementSGpioSelectionSettings_TDOffset5 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings_TD.AppendChild(elementSGpioSelectionSettings_TDOffset5);
                elementSGpioSelectionSettings_TDOffset5.SetAttribute("Offset_5", ExportNodeParam["Offset_5"]);
                XmlElement elementSGpioSelectionSettings_TDOffset6 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings_TD.AppendChild(elementSGpioSelectionSettings_TDOffset6);
                elementSGpioSelectionSettings_TDOffset6.SetAttribute("Offset_6", ExportNodeParam["Offset_6"]);

                // The A group element holds a single value element that carries all 32 bit
                // attributes. AEnd, AOut and AInv are added to the TD element after the group, not
                // inside it.
                XmlElement elementSGpioSelectionSettings_TDA = xmlDoc.CreateElement("ADI_A2B_SGPIO_TD_A"); elementSGpioSelectionSettings_TD.AppendChild(elementSGpioSelectionSettings_TDA);
                XmlElement elementSGpioSelectionSettings_TDABits = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings_TDA.AppendChild(elementSGpioSelectionSettings_TDABits);
                // nBit runs from 0 to 31, so the keys "ABit0" through "ABit31" must all exist. For
                // example, nBit 12 reads "ABit12" and writes an attribute of the same name.
                for (int nBit = 0; nBit < 32; nBit++)
                {
                    elementSGpioSelectionSettings_TDABits.SetAttribute("ABit" + nBit.ToString(), ExportNodeParam["ABit" + nBit.ToString()]);
                }
                XmlElement elementSGpioSelectionSettings_TDAEnd = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings_TD.AppendChild(elementSGpioSelectionSettings_TDAEnd);
                elementSGpioSelectionSettings_TDAEnd.SetAttribute("AEnd", ExportNodeParam["AEnd"]);
                XmlElement elementSGpioSelectionSettings_TDAOut = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings_TD.AppendChild(elementSGpioSelectionSettings_TDAOut);
                elementSGpioSelectionSettings_TDAOut.SetAttribute("AOut", ExportNodeParam["AOut"]);
                XmlElement elementSGpioSelectionSettings_TDAInv = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings_TD.AppendChild(elementSGpioSelectionSettings_TDAInv);
                elementSGpioSelectionSettings_TDAInv.SetAttribute("AInv", ExportNodeParam["AInv"]);

                // The B group mirrors the A group, but BCnt is written after the B bits, whereas
                // ACnt was written first in the TD element.
                XmlElement elementSGpioSelectionSettings_TDB = xmlDoc.CreateElement("ADI_A2B_SGPIO_TD_B"); elementSGpioSelectionSettings_TD.AppendChild(elementSGpioSelectionSettings_TDB);
                XmlElement elementSGpioSelectionSettings_TDBBits = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings_TDB.AppendChild(elementSGpioSelectionSettings_TDBBits);
                for (int nBit = 0; nBit < 32; nBit++)
                {
                    elementSGpioSelectionSettings_TDBBits.SetAttribute("BBit" + nBit.ToString(), ExportNodeParam["BBit" + nBit.ToString()]);
                }
                XmlElement elementSGpioSelectionSettings_TDBCnt = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings_TD.AppendChild(elementSGpioSelectionSettings_TDBCnt);
                elementSGpioSelectionSettings_TDBCnt.SetAttribute("BCnt", ExportNodeParam["BCnt"]);
                XmlElement elementSGpioSelectionSettings_TDBEnd = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings_TD.AppendChild(elementSGpioSelectionSettings_TDBEnd);
                elementSGpioSelectionSettings_TDBEnd.SetAttribute("BEnd", ExportNodeParam["BEnd"]);
                XmlElement elementSGpioSelectionSettings_TDBOut = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings_TD.AppendChild(elementSGpioSelectionSettings_TDBOut);
                elementSGpioSelectionSettings_TDBOut.SetAttribute("BOut", ExportNodeParam["BOut"]);
                XmlElement elementSGpioSelectionSettings_TDBInv = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings_TD.AppendChild(elementSGpioSelectionSettings_TDBInv);
                elementSGpioSelectionSettings_TDBInv.SetAttribute("BInv", ExportNodeParam["BInv"]);
                // This child uses the element name TDMode instead of ADI_A2B_SWBOOTCFG_VALUE, and
                // its attribute "eTDMode" is read from the key "TDMode".
                XmlElement elementSGpioSelectionSettings_TDMode = xmlDoc.CreateElement("TDMode"); elementSGpioSelectionSettings_TD.AppendChild(elementSGpioSelectionSettings_TDMode);
                elementSGpioSelectionSettings_TDMode.SetAttribute("eTDMode", ExportNodeParam["TDMode"]);
                XmlElement elementSGpioSelectionSettings_TDSync = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings_TD.AppendChild(elementSGpioSelectionSettings_TDSync);
                elementSGpioSelectionSettings_TDSync.SetAttribute("TDSync", ExportNodeParam["TDSync"]);
                XmlElement elementSGpioSelectionSettings_TDEdge = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings_TD.AppendChild(elementSGpioSelectionSettings_TDEdge);
                elementSGpioSelectionSettings_TDEdge.SetAttribute("TDEdge", ExportNodeParam["TDEdge"]);
                XmlElement elementSGpioSelectionSettings_TDDelay = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementSGpioSelectionSettings_TD.AppendChild(elementSGpioSelectionSettings_TDDelay);
                elementSGpioSelectionSettings_TDDelay.SetAttribute("TDDelay", ExportNodeParam["TDDelay"]);

                // GPIO settings
                XmlElement elementGpioSettings = xmlDoc.CreateElement("ADI_A2B_GPIO_SETTINGS");
                // GPIODefault is set before the element is attached. The element then receives one
                // entry per GPIO pin from 0 to 7, followed by the GPIOD enable, invert and mask
                // values.
                elementGpioSettings.SetAttribute("GPIODefault", ExportNodeParam["GPIODefault"]);
                xmlNode.AppendChild(elementGpioSettings);

                // Each pin's extra attributes depend on its direction string, compared exactly:
                // "INPUT" adds InterruptEnable and InterruptPolarity, and "OUTPUT" adds
                // OutputValue. Any other string, including "input" in lower case, writes only the
                // GPIOn attribute and reads no further keys for that pin.
                XmlElement elementGpio0 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementGpioSettings.AppendChild(elementGpio0);
                elementGpio0.SetAttribute("GPIO0", ExportNodeParam["GPIO0"]);
                // Example: GPIO0 = "INPUT" reads "GPIO0InterruptEnable" and
                // "GPIO0InterruptPolarity" and writes them under the unprefixed names
                // InterruptEnable and InterruptPolarity. The GPIO0 attribute on the same element
                // identifies which pin they belong to.
                if (ExportNodeParam["GPIO0"] == "INPUT")
                {
                    elementGpio0.SetAttribute("InterruptEnable", ExportNodeParam["GPIO0InterruptEnable"]);
                    elementGpio0.SetAttribute("InterruptPolarity", ExportNodeParam["GPIO0InterruptPolarity"]);
                }
                else if (ExportNodeParam["GPIO0"] == "OUTPUT")
                {
                    elementGpio0.SetAttribute("OutputValue", ExportNodeParam["GPIO0OutputValue"]);
                }

                // Same pattern as GPIO0, with every key prefixed "GPIO1".
                XmlElement elementGpio1 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementGpioSettings.AppendChild(elementGpio1);
                elementGpio1.SetAttribute("GPIO1", ExportNodeParam["GPIO1"]);
                if (ExportNodeParam["GPIO1"] == "INPUT")
                {
                    elementGpio1.SetAttribute("InterruptEnable", ExportNodeParam["GPIO1InterruptEnable"]);
                    elementGpio1.SetAttribute("InterruptPolarity", ExportNodeParam["GPIO1InterruptPolarity"]);
                }
                else if (ExportNodeParam["GPIO1"] == "OUTPUT")
                {
                    elementGpio1.SetAttribute("OutputValue", ExportNodeParam["GPIO1OutputValue"]);
                }

                XmlElement elementGpio2 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementGpioSettings.AppendChild(elementGpio2);
                elementGpio2.SetAttribute("GPIO2", ExportNodeParam["GPIO2"]);
                if (ExportNodeParam["GPIO2"] == "INPUT")
                {
                    elementGpio2.SetAttribute("InterruptEnable", ExportNodeParam["GPIO2InterruptEnable"]);
                    elementGpio2.SetAttribute("InterruptPolarity", ExportNodeParam["GPIO2InterruptPolarity"]);
                }
                else if (ExportNodeParam["GPIO2"] == "OUTPUT")
                {
                    elementGpio2.SetAttribute("OutputValue", ExportNodeParam["GPIO2OutputValue"]);
                }

                XmlElement elementGpio3 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementGpioSettings.AppendChild(elementGpio3);
                elementGpio3.SetAttribute("GPIO3", ExportNodeParam["GPIO3"]);
                if (ExportNodeParam["GPIO3"] == "INPUT")
                {
                    elementGpio3.SetAttribute("InterruptEnable", ExportNodeParam["GPIO3InterruptEnable"]);
                    elementGpio3.SetAttribute("InterruptPolarity", ExportNodeParam["GPIO3InterruptPolarity"]);
                }
                else if (ExportNodeParam["GPIO3"] == "OUTPUT")
                {
                    elementGpio3.SetAttribute("OutputValue", ExportNodeParam["GPIO3OutputValue"]);
                }

                XmlElement elementGpio4 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementGpioSettings.AppendChild(elementGpio4);
                elementGpio4.SetAttribute("GPIO4", ExportNodeParam["GPIO4"]);
                if (ExportNodeParam["GPIO4"] == "INPUT")
                {
                    elementGpio4.SetAttribute("InterruptEnable", ExportNodeParam["GPIO4InterruptEnable"]);
                    elementGpio4.SetAttribute("InterruptPolarity", ExportNodeParam["GPIO4InterruptPolarity"]);
                }
                else if (ExportNodeParam["GPIO4"] == "OUTPUT")
                {
                    elementGpio4.SetAttribute("OutputValue", ExportNodeParam["GPIO4OutputValue"]);
                }

                XmlElement elementGpio5 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementGpioSettings.AppendChild(elementGpio5);
                elementGpio5.SetAttribute("GPIO5", ExportNodeParam["GPIO5"]);
                if (ExportNodeParam["GPIO5"] == "INPUT")
                {
                    elementGpio5.SetAttribute("InterruptEnable", ExportNodeParam["GPIO5InterruptEnable"]);
                    elementGpio5.SetAttribute("InterruptPolarity", ExportNodeParam["GPIO5InterruptPolarity"]);
                }
                else if (ExportNodeParam["GPIO5"] == "OUTPUT")
                {
                    elementGpio5.SetAttribute("OutputValue", ExportNodeParam["GPIO5OutputValue"]);
                }

                XmlElement elementGpio6 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementGpioSettings.AppendChild(elementGpio6);
                elementGpio6.SetAttribute("GPIO6", ExportNodeParam["GPIO6"]);
                if (ExportNodeParam["GPIO6"] == "INPUT")
                {
                    elementGpio6.SetAttribute("InterruptEnable", ExportNodeParam["GPIO6InterruptEnable"]);
                    elementGpio6.SetAttribute("InterruptPolarity", ExportNodeParam["GPIO6InterruptPolarity"]);
                }
                else if (ExportNodeParam["GPIO6"] == "OUTPUT")
                {
                    elementGpio6.SetAttribute("OutputValue", ExportNodeParam["GPIO6OutputValue"]);
                }

                // This is the last of eight unrolled blocks that all follow the GPIO0 pattern,
                // each reading its own prefixed keys. A change to one pin's handling has to be
                // repeated in all eight blocks to keep them alike.
                XmlElement elementGpio7 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementGpioSettings.AppendChild(elementGpio7);
                elementGpio7.SetAttribute("GPIO7", ExportNodeParam["GPIO7"]);
                if (ExportNodeParam["GPIO7"] == "INPUT")
                {
                    elementGpio7.SetAttribute("InterruptEnable", ExportNodeParam["GPIO7InterruptEnable"]);
                    elementGpio7.SetAttribute("InterruptPolarity", ExportNodeParam["GPIO7InterruptPolarity"]);
                }
                else if (ExportNodeParam["GPIO7"] == "OUTPUT")
                {
                    elementGpio7.SetAttribute("OutputValue", ExportNodeParam["GPIO7OutputValue"]);
                }

                // These three values belong to the GPIO settings element. They are separate from
                // the per-index GPIOD entries written later in ADI_A2B_GPIOD_SETTINGS.
                XmlElement elementGpiodEnable = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementGpioSettings.AppendChild(elementGpiodEnable);
                elementGpiodEnable.SetAttribute("GPIODEnable", ExportNodeParam["GPIODEnable"]);
                XmlElement elementGpiodInvert = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementGpioSettings.AppendChild(elementGpiodInvert);
                elementGpiodInvert.SetAttribute("GPIODInvert", ExportNodeParam["GPIODInvert"]);
                XmlElement elementGpiodMask = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementGpioSettings.AppendChild(elementGpiodMask);
                elementGpiodMask.SetAttribute("GPIODMask", ExportNodeParam["GPIODMask"]);

                // clock settings
                XmlElement elementClockSettings = xmlDoc.CreateElement("ADI_A2B_CLOCK_SETTINGS"); xmlNode.AppendChild(elementClockSettings);
                // Clock settings are ten flat values. Each of the two outputs gets enable,
                // divider, pre-divider and invert, followed by the reference clock enable and the
                // clock source; all are copied without checking.
                XmlElement elementClkOut1Enable = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementClockSettings.AppendChild(elementClkOut1Enable);
                elementClkOut1Enable.SetAttribute("ClkOut1Enable", ExportNodeParam["ClkOut1Enable"]);
                XmlElement elementClkOut1Div = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementClockSettings.AppendChild(elementClkOut1Div);
                elementClkOut1Div.SetAttribute("ClkOut1Div", ExportNodeParam["ClkOut1Div"]);
                XmlElement elementClkOut1PreDiv = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementClockSettings.AppendChild(elementClkOut1PreDiv);
                elementClkOut1PreDiv.SetAttribute("ClkOut1PreDiv", ExportNodeParam["ClkOut1PreDiv"]);
                XmlElement elementClkOut1Invert = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementClockSettings.AppendChild(elementClkOut1Invert);
                elementClkOut1Invert.SetAttribute("ClkOut1Invert", ExportNodeParam["ClkOut1Invert"]);
                XmlElement elementClkOut2Enable = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementClockSettings.AppendChild(elementClkOut2Enable);
                elementClkOut2Enable.SetAttribute("ClkOut2Enable", ExportNodeParam["ClkOut2Enable"]);
                XmlElement elementClkOut2Div = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementClockSettings.AppendChild(elementClkOut2Div);
                elementClkOut2Div.SetAttribute("ClkOut2Div", ExportNodeParam["ClkOut2Div"]);
                XmlElement elementClkOut2PreDiv = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementClockSettings.AppendChild(elementClkOut2PreDiv);
                elementClkOut2PreDiv.SetAttribute("ClkOut2PreDiv", ExportNodeParam["ClkOut2PreDiv"]);
                XmlElement elementClkOut2Invert = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementClockSettings.AppendChild(elementClkOut2Invert);
                elementClkOut2Invert.SetAttribute("ClkOut2Invert", ExportNodeParam["ClkOut2Invert"]);
                // The reference clock enable and clock source come after the settings of both
                // outputs and are not grouped with either output in the output structure.
                XmlElement elementRefClkEnable = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementClockSettings.AppendChild(elementRefClkEnable);
                elementRefClkEnable.SetAttribute("RefClkEnable", ExportNodeParam["RefClkEnable"]);
                XmlElement elementClkSource = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementClockSettings.AppendChild(elementClkSource);
                elementClkSource.SetAttribute("ClkSource", ExportNodeParam["ClkSource"]);

                // interrupt settings
                XmlElement elementInterruptSettings = xmlDoc.CreateElement("ADI_A2B_INTERRUPT_SETTINGS"); xmlNode.AppendChild(elementInterruptSettings);
                // Interrupt settings hold sixteen report flags, each on a separate value element:
                // eight error types, then one flag per GPIO pin.
                XmlElement elementReportHDCNTErr = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementInterruptSettings.AppendChild(elementReportHDCNTErr);
                elementReportHDCNTErr.SetAttribute("ReportHDCNTErr", ExportNodeParam["ReportHDCNTErr"]);
                XmlElement elementReportDDErr = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementInterruptSettings.AppendChild(elementReportDDErr);
                elementReportDDErr.SetAttribute("ReportDDErr", ExportNodeParam["ReportDDErr"]);
                XmlElement elementReportCRCErr = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementInterruptSettings.AppendChild(elementReportCRCErr);
                elementReportCRCErr.SetAttribute("ReportCRCErr", ExportNodeParam["ReportCRCErr"]);
                XmlElement elementReportDataParityErr = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementInterruptSettings.AppendChild(elementReportDataParityErr);
                elementReportDataParityErr.SetAttribute("ReportDataParityErr", ExportNodeParam["ReportDataParityErr"]);
                XmlElement elementReportPwrErr = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementInterruptSettings.AppendChild(elementReportPwrErr);
                elementReportPwrErr.SetAttribute("ReportPwrErr", ExportNodeParam["ReportPwrErr"]);
                XmlElement elementReportErrCnt = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementInterruptSettings.AppendChild(elementReportErrCnt);
                elementReportErrCnt.SetAttribute("ReportErrCnt", ExportNodeParam["ReportErrCnt"]);
                XmlElement elementReportSRFMissErr = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementInterruptSettings.AppendChild(elementReportSRFMissErr);
                elementReportSRFMissErr.SetAttribute("ReportSRFMissErr", ExportNodeParam["ReportSRFMissErr"]);
                XmlElement elementReportSRFCrcErr = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementInterruptSettings.AppendChild(elementReportSRFCrcErr);
                elementReportSRFCrcErr.SetAttribute("ReportSRFCrcErr", ExportNodeParam["ReportSRFCrcErr"]);
                // The per-pin report flags for GPIO 0 to 7 are written after the error flags.
                XmlElement elementReportGPIO0 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementInterruptSettings.AppendChild(elementReportGPIO0);
                elementReportGPIO0.SetAttribute("ReportGPIO0", ExportNodeParam["ReportGPIO0"]);
                XmlElement elementReportGPIO1 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementInterruptSettings.AppendChild(elementReportGPIO1);
                elementReportGPIO1.SetAttribute("ReportGPIO1", ExportNodeParam["ReportGPIO1"]);
                XmlElement elementReportGPIO2 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementInterruptSettings.AppendChild(elementReportGPIO2);
                elementReportGPIO2.SetAttribute("ReportGPIO2", ExportNodeParam["ReportGPIO2"]);
                XmlElement elementReportGPIO3 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementInterruptSettings.AppendChild(elementReportGPIO3);
                elementReportGPIO3.SetAttribute("ReportGPIO3", ExportNodeParam["ReportGPIO3"]);
                XmlElement elementReportGPIO4 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementInterruptSettings.AppendChild(elementReportGPIO4);
                elementReportGPIO4.SetAttribute("ReportGPIO4", ExportNodeParam["ReportGPIO4"]);
                XmlElement elementReportGPIO5 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementInterruptSettings.AppendChild(elementReportGPIO5);
                elementReportGPIO5.SetAttribute("ReportGPIO5", ExportNodeParam["ReportGPIO5"]);
                XmlElement elementReportGPIO6 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementInterruptSettings.AppendChild(elementReportGPIO6);
                elementReportGPIO6.SetAttribute("ReportGPIO6", ExportNodeParam["ReportGPIO6"]);
                XmlElement elementReportGPIO7 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementInterruptSettings.AppendChild(elementReportGPIO7);
                elementReportGPIO7.SetAttribute("ReportGPIO7", ExportNodeParam["ReportGPIO7"]);

                // GPIO over distance settings
                XmlElement elementGpiodSettings = xmlDoc.CreateElement("ADI_A2B_GPIOD_SETTINGS"); xmlNode.AppendChild(elementGpiodSettings);
                // GPIODDefault sits on the GPIOD settings element itself. The loop below then adds
                // eight slot-format children, one per GPIOD index.
                elementGpiodSettings.SetAttribute("GPIODDefault", ExportNodeParam["GPIODDefault"]);
                // For each index n from 0 to 7, the loop builds "GPIODnSLOTFORMAT" holding the
                // enable and invert values and a "NodenMasks" child. For example, n 3 gives the
                // element GPIOD3SLOTFORMAT, reads the keys "GPIOD3" and "GPIOD3Invert", and adds a
                // Node3Masks child.
                for (int nGpiod = 0; nGpiod < 8; nGpiod++)
                {
                    // Element names are built from the index, so the output carries eight distinct
                    // names, GPIOD0SLOTFORMAT to GPIOD7SLOTFORMAT, rather than one repeated name.
                    XmlElement gpiod = xmlDoc.CreateElement("GPIOD" + nGpiod.ToString() + "SLOTFORMAT"); elementGpiodSettings.AppendChild(gpiod);
                    XmlElement gpiodEnable = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); gpiod.AppendChild(gpiodEnable);
                    gpiodEnable.SetAttribute("GPIOD" + nGpiod.ToString(), ExportNodeParam["GPIOD" + nGpiod.ToString()]);
                    XmlElement gpiodInvert = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); gpiod.AppendChild(gpiodInvert);
                    gpiodInvert.SetAttribute("GPIOD" + nGpiod.ToString() + "Invert", ExportNodeParam["GPIOD" + nGpiod.ToString() + "Invert"]);
                    // The masks element is named with the same index n, giving "Node0Masks" to
                    // "Node7Masks", and holds a single value element.
                    XmlElement gpiodMasks = xmlDoc.CreateElement("Node" + nGpiod.ToString() + "Masks"); gpiod.AppendChild(gpiodMasks);
                    XmlElement gpiodMaskValues = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); gpiodMasks.AppendChild(gpiodMaskValues);
                    // The inner loop puts eight bit attributes on that one value element, so the
                    // two loops read 8 × 8 = 64 mask keys in all.
                    for (int nBit = 0; nBit < 8; nBit++)
                    {
                        // For example, n 2 and bit 5 read the key "Channel2_Bit5" and write an
                        // attribute of the same name.
                        gpiodMaskValues.SetAttribute("Channel" + nGpiod.ToString() + "_Bit" + nBit.ToString(), ExportNodeParam["Channel" + nGpiod.ToString() + "_Bit" + nBit.ToString()]);
                    }
                }

                // mailbox settings
                XmlElement elementMailboxSettings = xmlDoc.CreateElement("ADI_A2B_MAILBOX_SETTINGS"); xmlNode.AppendChild(elementMailboxSettings);
                // Two mailboxes, each written as enable, direction and length, in that order.
                XmlElement elementMailbox0Enable = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementMailboxSettings.AppendChild(elementMailbox0Enable);
                elementMailbox0Enable.SetAttribute("Mailbox0Enable", ExportNodeParam["Mailbox0Enable"]);
                XmlElement elementMailbox0Direction = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementMailboxSettings.AppendChild(elementMailbox0Direction);
                elementMailbox0Direction.SetAttribute("Mailbox0Direction", ExportNodeParam["Mailbox0Direction"]);
                XmlElement elementMailbox0Length = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementMailboxSettings.AppendChild(elementMailbox0Length);
                elementMailbox0Length.SetAttribute("Mailbox0Length", ExportNodeParam["Mailbox0Length"]);
                XmlElement elementMailbox1Enable = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementMailboxSettings.AppendChild(elementMailbox1Enable);
                elementMailbox1Enable.SetAttribute("Mailbox1Enable", ExportNodeParam["Mailbox1Enable"]);
                XmlElement elementMailbox1Direction = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementMailboxSettings.AppendChild(elementMailbox1Direction);
                elementMailbox1Direction.SetAttribute("Mailbox1Direction", ExportNodeParam["Mailbox1Direction"]);
                XmlElement elementMailbox1Length = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementMailboxSettings.AppendChild(elementMailbox1Length);
                elementMailbox1Length.SetAttribute("Mailbox1Length", ExportNodeParam["Mailbox1Length"]);

                // miscellaneous settings
                XmlElement elementMiscSettings = xmlDoc.CreateElement("ADI_A2B_MISC_SETTINGS"); xmlNode.AppendChild(elementMiscSettings);
                // Sixteen miscellaneous values, "MiscSetting0" through "MiscSetting15", each on
                // its own value element and copied unchanged.
                XmlElement elementMisc0 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementMiscSettings.AppendChild(elementMisc0);
                elementMisc0.SetAttribute("MiscSetting0", ExportNodeParam["MiscSetting0"]);
                XmlElement elementMisc1 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementMiscSettings.AppendChild(elementMisc1);
                elementMisc1.SetAttribute("MiscSetting1", ExportNodeParam["MiscSetting1"]);
                XmlElement elementMisc2 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementMiscSettings.AppendChild(elementMisc2);
                elementMisc2.SetAttribute("MiscSetting2", ExportNodeParam["MiscSetting2"]);
                XmlElement elementMisc3 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementMiscSettings.AppendChild(elementMisc3);
                elementMisc3.SetAttribute("MiscSetting3", ExportNodeParam["MiscSetting3"]);
                XmlElement elementMisc4 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementMiscSettings.AppendChild(elementMisc4);
                elementMisc4.SetAttribute("MiscSetting4", ExportNodeParam["MiscSetting4"]);
                XmlElement elementMisc5 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementMiscSettings.AppendChild(elementMisc5);
                elementMisc5.SetAttribute("MiscSetting5", ExportNodeParam["MiscSetting5"]);
                XmlElement elementMisc6 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementMiscSettings.AppendChild(elementMisc6);
                elementMisc6.SetAttribute("MiscSetting6", ExportNodeParam["MiscSetting6"]);
                XmlElement elementMisc7 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementMiscSettings.AppendChild(elementMisc7);
                elementMisc7.SetAttribute("MiscSetting7", ExportNodeParam["MiscSetting7"]);
                XmlElement elementMisc8 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementMiscSettings.AppendChild(elementMisc8);
                elementMisc8.SetAttribute("MiscSetting8", ExportNodeParam["MiscSetting8"]);
                XmlElement elementMisc9 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementMiscSettings.AppendChild(elementMisc9);
                elementMisc9.SetAttribute("MiscSetting9", ExportNodeParam["MiscSetting9"]);
                XmlElement elementMisc10 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementMiscSettings.AppendChild(elementMisc10);
                elementMisc10.SetAttribute("MiscSetting10", ExportNodeParam["MiscSetting10"]);
                XmlElement elementMisc11 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementMiscSettings.AppendChild(elementMisc11);
                elementMisc11.SetAttribute("MiscSetting11", ExportNodeParam["MiscSetting11"]);
                XmlElement elementMisc12 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementMiscSettings.AppendChild(elementMisc12);
                elementMisc12.SetAttribute("MiscSetting12", ExportNodeParam["MiscSetting12"]);
                XmlElement elementMisc13 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementMiscSettings.AppendChild(elementMisc13);
                elementMisc13.SetAttribute("MiscSetting13", ExportNodeParam["MiscSetting13"]);
                XmlElement elementMisc14 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementMiscSettings.AppendChild(elementMisc14);
                elementMisc14.SetAttribute("MiscSetting14", ExportNodeParam["MiscSetting14"]);
                XmlElement elementMisc15 = xmlDoc.CreateElement("ADI_A2B_SWBOOTCFG_VALUE"); elementMiscSettings.AppendChild(elementMisc15);
                elementMisc15.SetAttribute("MiscSetting15", ExportNodeParam["MiscSetting15"]);

                // generate SPI settings
                if (nNode.IsDemeter()) ExportImportUtility.WriteSPISettingstoXML(ExportNodeParam, ref xmlDoc, xmlNode);

                // generate xbar settings
                ExportImportUtility.WriteXbarSettingsToXML(ExportNodeParam, ref xmlDoc, xmlNode);

                // generate vmtr settings
                if (nNode.IsDemeter()) ExportImportUtility.WriteVmtrSettingsToXml(ExportNodeParam, ref xmlDoc, xmlNode);

                // generate PWM settings
                ExportImportUtility.WritePwmSettingsToXml(ExportNodeParam, ref xmlDoc, xmlNode);

                // ADI_A2B_SLOTFORMAT_SETALL
                ushort uNumberOfChannels_SetAll = ushort.Parse(ExportNodeParam["nLen"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);

                // By this point the SPI, Xbar, VMTR and PWM helpers have run, with SPI and VMTR
                // only when IsDemeter returns true. nLen was parsed just above by dropping its
                // first two characters, which are not checked, and reading the rest as
                // hexadecimal, so "0x0A" becomes 10. These inputs throw before this element is
                // created, leaving the sections above in place: a string shorter than two
                // characters, an empty remainder such as "0x" or "10", a non-hex digit, or a value
                // over 0xFFFF.
                XmlElement elementMapSetAllSettings = xmlDoc.CreateElement("ADI_A2B_SLOTFORMAT_SETALL"); xmlNode.AppendChild(elementMapSetAllSettings);
                // The nLen string is written unchanged, prefix included, while the loop uses the
                // parsed count.
                elementMapSetAllSettings.SetAttribute("nLen", ExportNodeParam["nLen"]);

                // The loop writes one slot element per counted channel, indices 0 to count − 1. A
                // count of zero leaves ADI_A2B_SLOTFORMAT_SETALL with no slot children and reads
                // no Slot keys.
                for (int i = 0; i < uNumberOfChannels_SetAll; i++)
                {
                    // The index goes into the element name itself: i 3 gives
                    // "ADI_A2B_SLOTFORMAT_SETALL_3SLOTFORMAT", and every key read for that slot
                    // starts with "Slot3_".
                    XmlElement maps = xmlDoc.CreateElement("ADI_A2B_SLOTFORMAT_SETALL_" + i.ToString() + "SLOTFORMAT"); elementMapSetAllSettings.AppendChild(maps);
                    XmlElement mapnChannel = xmlDoc.CreateElement("ADI_A2B_SLOTFORMAT"); maps.AppendChild(mapnChannel);
                    // Fourteen ADI_A2B_SLOTFORMAT children follow, each carrying one attribute
                    // whose name differs from its key suffix. For example, the key "Slot3_Channel"
                    // becomes the attribute nChannel, and "Slot3_Custom" becomes bCustom.
                    mapnChannel.SetAttribute("nChannel", ExportNodeParam["Slot" + i.ToString() + "_Channel"]);
                    XmlElement elementMapSetPeriodFormat = xmlDoc.CreateElement("ADI_A2B_SLOTFORMAT"); maps.AppendChild(elementMapSetPeriodFormat);
                    elementMapSetPeriodFormat.SetAttribute("nNodePeriodFormat", ExportNodeParam["Slot" + i.ToString() + "_NodePeriodFormat"]);
                    XmlElement elementMapSetSlotFormat = xmlDoc.CreateElement("ADI_A2B_SLOTFORMAT"); maps.AppendChild(elementMapSetSlotFormat);
                    elementMapSetSlotFormat.SetAttribute("nSlotFormat", ExportNodeParam["Slot" + i.ToString() + "_SlotFormat"]);
                    XmlElement elementMapSetAudioDataFormat = xmlDoc.CreateElement("ADI_A2B_SLOTFORMAT"); maps.AppendChild(elementMapSetAudioDataFormat);
                    elementMapSetAudioDataFormat.SetAttribute("nAudioDataFormat", ExportNodeParam["Slot" + i.ToString() + "_AudioDataFormat"]);
                    XmlElement elementMapSetSampleSize = xmlDoc.CreateElement("ADI_A2B_SLOTFORMAT"); maps.AppendChild(elementMapSetSampleSize);
                    elementMapSetSampleSize.SetAttribute("nSampleSize", ExportNodeParam["Slot" + i.ToString() + "_SampleSize"]);
                    XmlElement elementMapSetCompExpansion = xmlDoc.CreateElement("ADI_A2B_SLOTFORMAT"); maps.AppendChild(elementMapSetCompExpansion);
                    elementMapSetCompExpansion.SetAttribute("nCompExpansion", ExportNodeParam["Slot" + i.ToString() + "_CompExpansion"]);
                    XmlElement elementMapSetPayloadLength = xmlDoc.CreateElement("ADI_A2B_SLOTFORMAT"); maps.AppendChild(elementMapSetPayloadLength);
                    elementMapSetPayloadLength.SetAttribute("nPayloadLength", ExportNodeParam["Slot" + i.ToString() + "_PayloadLength"]);
                    XmlElement elementMapSetRxCompExpansion = xmlDoc.CreateElement("ADI_A2B_SLOTFORMAT"); maps.AppendChild(elementMapSetRxCompExpansion);
                    elementMapSetRxCompExpansion.SetAttribute("nRxCompExpansion", ExportNodeParam["Slot" + i.ToString() + "_RxCompExpansion"]);
                    XmlElement elementMapSetRxPayloadLength = xmlDoc.CreateElement("ADI_A2B_SLOTFORMAT"); maps.AppendChild(elementMapSetRxPayloadLength);
                    elementMapSetRxPayloadLength.SetAttribute("nRxPayloadLength", ExportNodeParam["Slot" + i.ToString() + "_RxPayloadLength"]);
                    XmlElement elementMapSetRxSampleSize = xmlDoc.CreateElement("ADI_A2B_SLOTFORMAT"); maps.AppendChild(elementMapSetRxSampleSize);
                    elementMapSetRxSampleSize.SetAttribute("nRxSampleSize", ExportNodeParam["Slot" + i.ToString() + "_RxSampleSize"]);
                    XmlElement elementMapSetUpSlotSize = xmlDoc.CreateElement("ADI_A2B_SLOTFORMAT"); maps.AppendChild(elementMapSetUpSlotSize);
                    elementMapSetUpSlotSize.SetAttribute("nUpSlotSize", ExportNodeParam["Slot" + i.ToString() + "_UpSlotSize"]);
                    XmlElement elementMapSetDnSlotSize = xmlDoc.CreateElement("ADI_A2B_SLOTFORMAT"); maps.AppendChild(elementMapSetDnSlotSize);
                    elementMapSetDnSlotSize.SetAttribute("nDnSlotSize", ExportNodeParam["Slot" + i.ToString() + "_DnSlotSize"]);
                    XmlElement elementMapSetSlotOffset = xmlDoc.CreateElement("ADI_A2B_SLOTFORMAT"); maps.AppendChild(elementMapSetSlotOffset);
                    elementMapSetSlotOffset.SetAttribute("nSlotOffset", ExportNodeParam["Slot" + i.ToString() + "_SlotOffset"]);
                    XmlElement elementMapSetCustom = xmlDoc.CreateElement("ADI_A2B_SLOTFORMAT"); maps.AppendChild(elementMapSetCustom);
                    elementMapSetCustom.SetAttribute("bCustom", ExportNodeParam["Slot" + i.ToString() + "_Custom"]);
                    // Only the exact lowercase string "true" adds a fifteenth child; "True" or "1"
                    // do not, and in that case the CustomValue key is not read. bCustom is written
                    // in every case.
                    if (ExportNodeParam["Slot" + i.ToString() + "_Custom"] == "true")
                    {
                        // nCustomValue is read from "SlotN_CustomValue" and appended last within
                        // the same slot element, after bCustom.
                        XmlElement elementMapSetCustomValue = xmlDoc.CreateElement("ADI_A2B_SLOTFORMAT"); maps.AppendChild(elementMapSetCustomValue);
                        elementMapSetCustomValue.SetAttribute("nCustomValue", ExportNodeParam["Slot" + i.ToString() + "_CustomValue"]);
                    }
                }
            }
        }
    }
}
