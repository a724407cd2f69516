/*
 * Reads one sub node's exported settings from a forward-only XML reader into a string dictionary.
 * It does this in three passes that must run in this order over the same reader. In the first
 * pass, Subnode elements each add one setting keyed by attribute name, until one carrying TDM_SLOT
 * ends the pass. The second pass finds TDMSlots and parses its hex slot count, and the third reads
 * TDMSlot elements into indexed keys until that many slots are complete. The dictionary, the
 * reader position and the scratch variable attr are shared by all passes.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Utility;

namespace DortaTor.A2bSdk.ImportExport {
    public partial class SubNode_Imex {
        /// <summary>
        /// Fills ExportNodeParam in place and advances textReader; neither reference is reassigned,
        /// so the caller sees the added keys and a reader positioned after the last node consumed.
        /// Existing keys are overwritten, not cleared first. An unknown Subnode attribute only
        /// produces a warning, shown through sdkEvents, which is used for nothing else. An unknown
        /// TDMSlot attribute appends to exceptions and ends the method early.
        /// </summary>
        public static void ExtractSubNodeDataFrmXml(ref Dictionary<String, String> ExportNodeParam, ref XmlTextReader textReader, A2bSdkEvents sdkEvents) {
            // attr holds the result of the latest GetAttribute call and is reused by all three
            // loops, so each branch reads it immediately after its own test assigns it.
            String attr = "";

            // This pass only stops early at a Subnode element carrying TDM_SLOT; if none appears,
            // it reads to the end of the input, the later loops get no more nodes, and
            // requiredTotalTdmSlots stays zero.
            while (textReader.Read()) {
                // The name test accepts exactly these two spellings; other casings such as SUBNODE
                // are skipped silently.
                if (textReader.Name == "Subnode" || textReader.Name == "subnode") {
                    // End tags report the same Name as the element but carry no attributes, so
                    // without this check each closing Subnode tag would fall through to the
                    // unknown-attribute warning.
                    if (textReader.NodeType == XmlNodeType.Element) {
                        // Each Subnode element is expected to hold one setting: the chain stores
                        // only the first attribute found in this order, so an element carrying
                        // both TYPE and reset keeps TYPE and drops reset.
                        if ((attr = textReader.GetAttribute("TYPE")) != null)
                        {
                            // The indexer assignment adds or replaces, so when two Subnode
                            // elements carry the same attribute the later value wins and no
                            // duplicate-key error occurs.
                            ExportNodeParam["TYPE"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("reset")) != null)
                        {
                            ExportNodeParam["reset"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("state-change")) != null)
                        {
                            ExportNodeParam["state-change"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("minor-cycle")) != null)
                        {
                            ExportNodeParam["minor-cycle"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("interrupt")) != null)
                        {
                            ExportNodeParam["interrupt"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("PULLDOWN")) != null)
                        {
                            ExportNodeParam["PULLDOWN"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("INTERRUPT_EN")) != null)
                        {
                            ExportNodeParam["INTERRUPT_EN"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("LINEAR")) != null)
                        {
                            ExportNodeParam["LINEAR"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("SPI2CAN_OPMODE")) != null)
                        {
                            ExportNodeParam["SPI2CAN_OPMODE"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("READFORMAT")) != null)
                        {
                            ExportNodeParam["READFORMAT"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("CMODE")) != null)
                        {
                            ExportNodeParam["CMODE"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("DWIDTH")) != null)
                        {
                            ExportNodeParam["DWIDTH"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute(("RANGE"))) != null)
                        {
                            ExportNodeParam["RANGE"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("RANGE0_FS")) != null)
                        {
                            ExportNodeParam["RANGE0_FS"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("GAIN")) != null)
                        {
                            ExportNodeParam["GAIN"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("GAIN0_FS")) != null)
                        {
                            ExportNodeParam["GAIN0_FS"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("REFLEVEL")) != null)
                        {
                            ExportNodeParam["REFLEVEL"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("BATTERY_LOW_MV")) != null)
                        {
                            // Values are stored as raw strings with no numeric parsing or range
                            // checking, so BATTERY_LOW_MV and the other numeric-looking settings
                            // keep whatever text the input holds.
                            ExportNodeParam["BATTERY_LOW_MV"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("DFLT_STATE")) != null)
                        {
                            ExportNodeParam["DFLT_STATE"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("IODIV")) != null)
                        {
                            ExportNodeParam["IODIV"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("UVECLUT")) != null)
                        {
                            ExportNodeParam["UVECLUT"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("NVRAM_DEFAULT_VALUE")) != null)
                        {
                            ExportNodeParam["NVRAM_DEFAULT_VALUE"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("ReadonlyData")) != null)
                        {
                            ExportNodeParam["ReadonlyData"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("ReadonlyDataSize")) != null)
                        {
                            ExportNodeParam["ReadonlyDataSize"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("QueueSize")) != null)
                        {
                            ExportNodeParam["QueueSize"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("TransmitRawData")) != null)
                        {
                            ExportNodeParam["TransmitRawData"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("TransmitRawDataSize")) != null)
                        {
                            ExportNodeParam["TransmitRawDataSize"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("CurrentProfileName")) != null)
                        {
                            ExportNodeParam["CurrentProfileName"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("VoltageFullScaleSelect")) != null)
                        {
                            // Full-scale selections also read companion attributes from the same
                            // element. The companions share generic names such as
                            // CustomFullScaleValue, and the quantity in the selecting attribute's
                            // name decides which key they land under. A missing companion stores
                            // null rather than being skipped.
                            ExportNodeParam["VoltageFullScaleSelect"] = attr;
                            // The comparison is exact and case-sensitive; any selection other than
                            // these two strings stores only the selection itself, with no
                            // companion values.
                            if (attr == "custom value")
                            {
                                ExportNodeParam["CustomVoltageFullScaleValue"] = textReader.GetAttribute("CustomFullScaleValue");
                                ExportNodeParam["CustomVoltageFullScaleUnit"] = textReader.GetAttribute("CustomFullScaleUnit");
                            }
                            else if (attr == "datasheet value")
                            {
                                ExportNodeParam["DatasheetVoltageFullScaleValue"] = textReader.GetAttribute("DatasheetFullScaleValue");
                            }
                        }
                        else if ((attr = textReader.GetAttribute("CurrentFullScaleSelect")) != null)
                        {
                            // As with voltage, the chain stops at the first match, so an element
                            // carrying both VoltageFullScaleSelect and CurrentFullScaleSelect
                            // records only the voltage selection and its companions.
                            ExportNodeParam["CurrentFullScaleSelect"] = attr;
                            if (attr == "custom value")
                            {
                                ExportNodeParam["CustomCurrentFullScaleValue"] = textReader.GetAttribute("CustomFullScaleValue");
                                ExportNodeParam["CustomCurrentFullScaleUnit"] = textReader.GetAttribute("CustomFullScaleUnit");
                            }
                            else if (attr == "datasheet value")
                            {
                                ExportNodeParam["DatasheetCurrentFullScaleValue"] = textReader.GetAttribute("DatasheetFullScaleValue");
                            }
                        }
                        else if ((attr = textReader.GetAttribute("AccelerationFullScaleSelect")) != null)
                        {
                            ExportNodeParam["AccelerationFullScaleSelect"] = attr;
                            if (attr == "custom value")
                            {
                                ExportNodeParam["CustomAccelerationFullScaleValue"] = textReader.GetAttribute("CustomFullScaleValue");
                                ExportNodeParam["CustomAccelerationFullScaleUnit"] = textReader.GetAttribute("CustomFullScaleUnit");
                            }
                            else if (attr == "datasheet value")
                            {
                                ExportNodeParam["DatasheetAccelerationFullScaleValue"] = textReader.GetAttribute("DatasheetFullScaleValue");
                            }
                        }
                        else if ((attr = textReader.GetAttribute("TemperatureFullScaleSelect")) != null)
                        {
                            ExportNodeParam["TemperatureFullScaleSelect"] = attr;
                            if (attr == "custom value")
                            {
                                ExportNodeParam["CustomTemperatureFullScaleValue"] = textReader.GetAttribute("CustomFullScaleValue");
                                ExportNodeParam["CustomTemperatureFullScaleUnit"] = textReader.GetAttribute("CustomFullScaleUnit");
                            }
                            else if (attr == "datasheet value")
                            {
                                ExportNodeParam["DatasheetTemperatureFullScaleValue"] = textReader.GetAttribute("DatasheetFullScaleValue");
                            }
                        }
                        else if ((attr = textReader.GetAttribute("GenericFullScaleSelect")) != null)
                        {
                            ExportNodeParam["GenericFullScaleSelect"] = attr;
                            if (attr == "custom value")
                            {
                                ExportNodeParam["CustomGenericFullScaleValue"] = textReader.GetAttribute("CustomFullScaleValue");
                                ExportNodeParam["CustomGenericFullScaleUnit"] = textReader.GetAttribute("CustomFullScaleUnit");
                            }
                            else if (attr == "datasheet value")
                            {
                                ExportNodeParam["DatasheetGenericFullScaleValue"] = textReader.GetAttribute("DatasheetFullScaleValue");
                            }
                        }
                        else if ((attr = textReader.GetAttribute("PressureFullScaleSelect")) != null)
                        {
                            ExportNodeParam["PressureFullScaleSelect"] = attr;
                            if (attr == "custom value")
                            {
                                ExportNodeParam["CustomPressureFullScaleValue"] = textReader.GetAttribute("CustomFullScaleValue");
                                ExportNodeParam["CustomPressureFullScaleUnit"] = textReader.GetAttribute("CustomFullScaleUnit");
                            }
                            else if (attr == "datasheet value")
                            {
                                ExportNodeParam["DatasheetPressureFullScaleValue"] = textReader.GetAttribute("DatasheetFullScaleValue");
                            }
                        }
                        else if ((attr = textReader.GetAttribute("HumidityFullScaleSelect")) != null)
                        {
                            ExportNodeParam["HumidityFullScaleSelect"] = attr;
                            if (attr == "custom value")
                            {
                                ExportNodeParam["CustomHumidityFullScaleValue"] = textReader.GetAttribute("CustomFullScaleValue");
                                ExportNodeParam["CustomHumidityFullScaleUnit"] = textReader.GetAttribute("CustomFullScaleUnit");
                            }
                            else if (attr == "datasheet value")
                            {
                                ExportNodeParam["DatasheetHumidityFullScaleValue"] = textReader.GetAttribute("DatasheetFullScaleValue");
                            }
                        }
                        else if ((attr = textReader.GetAttribute("SAMPLE_RATE")) != null)
                        {
                            // SAMPLE_RATE and the later ADIAD242X_SAMPLE_RATE are distinct
                            // attributes stored under distinct keys.
                            ExportNodeParam["SAMPLE_RATE"] = attr;
                        }

                        // Peripheral Property Read Cases
                        else if ((attr = textReader.GetAttribute("ADIAD242X_ADCRESET_PIN")) != null)
                        {
                            // Peripheral property keys are copied verbatim from their attribute
                            // names, so any lookup of these settings must use exactly this
                            // spelling.
                            ExportNodeParam["ADIAD242X_ADCRESET_PIN"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("ADIAD242X_INPUT_N3DB_CUTOFF")) != null)
                        {
                            ExportNodeParam["ADIAD242X_INPUT_N3DB_CUTOFF"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("ADIAD242X_DATA_WIDTH")) != null)
                        {
                            ExportNodeParam["ADIAD242X_DATA_WIDTH"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("ADIAD242X_LVDS_TXSWING_HALF")) != null)
                        {
                            ExportNodeParam["ADIAD242X_LVDS_TXSWING_HALF"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("ADIAD242X_LVDS_TXSWING_EDGERATE_IADCLRS_CLK_REDUCED")) != null)
                        {
                            ExportNodeParam["ADIAD242X_LVDS_TXSWING_EDGERATE_IADCLRS_CLK_REDUCED"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("ADIAD242X_I2S_MODE")) != null)
                        {
                            ExportNodeParam["ADIAD242X_I2S_MODE"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("ADIAD242X_IADC0_LRS_CLK")) != null)
                        {
                            ExportNodeParam["ADIAD242X_IADC0_LRS_CLK"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("ADIAD242X_SAMPLE_RATE")) != null)
                        {
                            ExportNodeParam["ADIAD242X_SAMPLE_RATE"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("ADIAD242X_ACTIVE_CHANNELS")) != null)
                        {
                            ExportNodeParam["ADIAD242X_ACTIVE_CHANNELS"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("ADIAD242X_BCLK")) != null)
                        {
                            ExportNodeParam["ADIAD242X_BCLK"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("ADIAD242X_HP_DC_CUTOFF")) != null)
                        {
                            ExportNodeParam["ADIAD242X_HP_DC_CUTOFF"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("ADIAD242X_VL_CLOCKOUT")) != null)
                        {
                            ExportNodeParam["ADIAD242X_VL_CLOCKOUT"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("ADIAD242X_IADC0_GAIN")) != null)
                        {
                            ExportNodeParam["ADIAD242X_IADC0_GAIN"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("ADIAD242X_IADC1_GAIN")) != null)
                        {
                            ExportNodeParam["ADIAD242X_IADC1_GAIN"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("ADIAD242X_IADC2_GAIN")) != null)
                        {
                            ExportNodeParam["ADIAD242X_IADC2_GAIN"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("ADIAD242X_IADC3_GAIN")) != null)
                        {
                            ExportNodeParam["ADIAD242X_IADC3_GAIN"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("ADIAD242X_IADC4_GAIN")) != null)
                        {
                            ExportNodeParam["ADIAD242X_IADC4_GAIN"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("ADIAD242X_IADC5_GAIN")) != null)
                        {
                            ExportNodeParam["ADIAD242X_IADC5_GAIN"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("ADIAD242X_IADC6_GAIN")) != null)
                        {
                            ExportNodeParam["ADIAD242X_IADC6_GAIN"] = attr;
                        }
                        //ADXL1002
                        else if ((attr = textReader.GetAttribute("ADIADXL1002_SPORTMODE")) != null)
                        {
                            // Like the group above, these are stored under their attribute names
                            // unchanged; a new property needs its own branch before the final
                            // else, or it triggers the warning instead of being stored.
                            ExportNodeParam["ADIADXL1002_SPORTMODE"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("ADIADXL1002_MODE")) != null)
                        {
                            ExportNodeParam["ADIADXL1002_MODE"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("ADIADXL1002_WO")) != null)
                        {
                            ExportNodeParam["ADIADXL1002_WO"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("ADIADXL1002_HPF")) != null)
                        {
                            ExportNodeParam["ADIADXL1002_HPF"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("ADIADXL1002_DATAREADY_EN")) != null)
                        {
                            ExportNodeParam["ADIADXL1002_DATAREADY_EN"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("ADIADXL1002_SELF_TEST_MODE")) != null)
                        {
                            ExportNodeParam["ADIADXL1002_SELF_TEST_MODE"] = attr;
                        }
                        else if ((attr = textReader.GetAttribute("ADIADXL1002_EXT_CLOCK")) != null)
                        {
                            ExportNodeParam["ADIADXL1002_EXT_CLOCK"] = attr;
                        }
                        else
                        {
                            // TDM_SLOT is checked only after every other known attribute, so an
                            // element carrying it alongside an earlier-listed attribute is stored
                            // under that attribute and does not end this pass.
                            if ((attr = textReader.GetAttribute("TDM_SLOT")) != null)
                            {
                                ExportNodeParam["TDM_SLOT"] = attr;
                                // The break leaves the outer while with the reader on this
                                // element, so the TDMSlots search starts from the node after it.
                                break;
                            }
                            else
                            {
                                // The warning does not stop parsing: nothing is stored for this
                                // element and the loop moves on to the next node.
                                MessageBox.Show("The attribute " + attr + " is unknown. This could happen because the Import export version of the Exported " +
                                "file is greater than the one present in this file or this could be unknown attribute. " +
                                "Please be aware that program may not work as expected.", "A2b SDK", MessageBoxButtons.OK, MessageBoxIcon.Warning, sdkEvents);
                            }
                        }
                    }
                }// end of Subnode tag
            }// end of while

            // requiredTotalTdmSlots stays zero if no TDMSlots element follows; currentTdmSlot
            // serves both as the slot index used in keys and as the count of completed slots.
            Int32 requiredTotalTdmSlots = 0;
            Int32 currentTdmSlot = 0;

            // Nodes between the TDM_SLOT element and the TDMSlots element are passed over without
            // inspection.
            while (textReader.Read())
            {
                if (textReader.Name == "TDMSlots" && textReader.NodeType == XmlNodeType.Element)
                {
                    attr = textReader.GetAttribute("total_no_slots");
                    // The raw string is stored with its leading characters intact, while only the
                    // parsed number drives the slot loop.
                    ExportNodeParam["total_no_slots"] = attr; // Gets the total number of TDM slots
                    // Substring(2) drops the first two characters and the rest is parsed as hex
                    // digits; for example, "0x0A" becomes "0A" and a count of 10. A missing
                    // attribute makes Substring throw on null, and non-hex text makes Int32.Parse
                    // throw a FormatException.
                    requiredTotalTdmSlots = Int32.Parse(attr.Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
                    // Without the break this loop would read on through every TDMSlot element,
                    // leaving the slot loop below with nothing to consume.
                    break; // Please keep this break statement.
                }
            }

            // Read is evaluated before the count test, so the loop consumes one node past the last
            // completed slot, and with a count of zero it still reads one node before stopping.
            while (textReader.Read() && currentTdmSlot < requiredTotalTdmSlots)
            {
                // Other nodes, including TDMSlot end tags, are skipped and do not count toward the
                // slot total.
                if (textReader.Name == "TDMSlot" && textReader.NodeType == XmlNodeType.Element)
                {
                    // Each TDMSlot element again holds one attribute, and every element up to and
                    // including the one carrying src shares the current index, so one slot is a
                    // run of consecutive TDMSlot elements.
                    if ((attr = textReader.GetAttribute("num")) != null)
                    {
                        // Keys join the prefix, the index and the attribute name with no
                        // separator; for example, a pid attribute while currentTdmSlot is 2 is
                        // stored as TDMSlot2pid.
                        ExportNodeParam["TDMSlot" + currentTdmSlot.ToString() + "num"] = attr;
                    }
                    else if ((attr = textReader.GetAttribute("type")) != null)
                    {
                        ExportNodeParam["TDMSlot" + currentTdmSlot.ToString() + "type"] = attr;
                    }
                    else if ((attr = textReader.GetAttribute("subtype")) != null)
                    {
                        ExportNodeParam["TDMSlot" + currentTdmSlot.ToString() + "subtype"] = attr;
                    }
                    else if ((attr = textReader.GetAttribute("wordlength")) != null)
                    {
                        ExportNodeParam["TDMSlot" + currentTdmSlot.ToString() + "wordlength"] = attr;
                    }
                    else if ((attr = textReader.GetAttribute("pid")) != null)
                    {
                        ExportNodeParam["TDMSlot" + currentTdmSlot.ToString() + "pid"] = attr;
                    }
                    else if ((attr = textReader.GetAttribute("navs")) != null)
                    {
                        ExportNodeParam["TDMSlot" + currentTdmSlot.ToString() + "navs"] = attr;
                    }
                    else if ((attr = textReader.GetAttribute("navnum")) != null)
                    {
                        ExportNodeParam["TDMSlot" + currentTdmSlot.ToString() + "navnum"] = attr;
                    }
                    else if ((attr = textReader.GetAttribute("nodeid")) != null)
                    {
                        ExportNodeParam["TDMSlot" + currentTdmSlot.ToString() + "nodeid"] = attr;
                    }
                    else if ((attr = textReader.GetAttribute("msgtype")) != null)
                    {
                        ExportNodeParam["TDMSlot" + currentTdmSlot.ToString() + "msgtype"] = attr;
                    }
                    else if ((attr = textReader.GetAttribute("msgparam")) != null)
                    {
                        ExportNodeParam["TDMSlot" + currentTdmSlot.ToString() + "msgparam"] = attr;
                    }
                    else if ((attr = textReader.GetAttribute("flagA")) != null)
                    {
                        ExportNodeParam["TDMSlot" + currentTdmSlot.ToString() + "flagA"] = attr;
                    }
                    else if ((attr = textReader.GetAttribute("src")) != null)
                    {
                        // The src attribute closes a slot; it is the only branch that advances
                        // currentTdmSlot, so a slot group lacking src merges with the next one
                        // under the same index.
                        ExportNodeParam["TDMSlot" + currentTdmSlot.ToString() + "src"] = attr;
                        // Only the exact, case-sensitive value raster triggers the position scan;
                        // any other src value closes the slot with no TDMSlotPos key.
                        if (attr == "raster")
                        {
                            // This scan accepts TDMSlotPos on any node regardless of name or type;
                            // nodes without that attribute return null from GetAttribute and are
                            // passed over.
                            while (textReader.Read())
                            {
                                if ((attr = textReader.GetAttribute("TDMSlotPos")) != null)
                                {
                                    break;
                                }
                            }
                            // If no TDMSlotPos is found, the reader is exhausted and null is
                            // stored here; the outer loop's next Read then returns false and the
                            // method ends.
                            ExportNodeParam["TDMSlot" + currentTdmSlot.ToString() + "TDMSlotPos"] = attr;
                        }// END of if (attr == "raster")

                        // Incrementing after the raster scan ties the TDMSlotPos to the slot just
                        // closed; once currentTdmSlot reaches requiredTotalTdmSlots the loop stops
                        // and later TDMSlot elements are not read.
                        currentTdmSlot++;
                    }// END of if ((attr = textReader.GetAttribute("src")) != null)
                    else
                    {
                        // The method returns at once, so keys stored for earlier slots stay in the
                        // dictionary and the reader is left on this element.
                        exceptions += "Unknown attribute found in a TDMSlot element of the sub node. ";
                        return;
                    }
                }// END of if (textReader.Name == "TDMSlot" && textReader.NodeType == XmlNodeType.Element)
            }// END of while (textReader.Read())
        }// END of function ExtractSubNodeDataFrmXml
    } // END of class SubNode_Imex
} // END of namespace
