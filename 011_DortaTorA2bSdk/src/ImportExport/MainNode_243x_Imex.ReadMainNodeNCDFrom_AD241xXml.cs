/*
 * Scans an XML stream for Node_TDM and Node_TDM_Sharc start elements and copies main-node
 * parameter attributes into a caller-supplied string dictionary keyed by attribute name. Each
 * matching element is checked against a fixed sequence of attribute names, and only the first name
 * present is recorded, so each element contributes at most one parameter. Sync-mode attributes
 * also pull companion attributes from the same element, depending on whether the mode reads TRUE
 * or FALSE. Reading stops at the element holding MainNodeParam50 or at end of input, and the
 * shared reader stays where it stopped for whatever the caller reads next. Elements with no
 * recognised attribute, and any exception, are reported through MessageBox.Show with sdkEvents
 * rather than thrown.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Utility;
using System.Collections.Generic;
using System.Xml;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class MainNode_243x_Imex
    {
        /// <summary>
        /// Fills ExportNodeParam in place and returns nothing; problems show up only as message
        /// boxes, so a caller cannot tell a partial read from a complete one. Entries are written
        /// with the indexer, so a key already present, from an earlier element or an earlier call,
        /// is overwritten rather than rejected. Keys that never appear in the XML are left
        /// untouched. textReader is consumed forward from its current position, and nodes before
        /// that position are not revisited.
        /// </summary>
        public static void ReadMainNodeNCDFrom_AD241xXml(
             ref Dictionary<string, string> ExportNodeParam, ref XmlTextReader textReader, A2bSdkEvents sdkEvents)
        {
            // Starts empty rather than null so the catch block has a defined value to show if
            // reading fails before any attribute lookup. After that it holds the result of the
            // most recent GetAttribute call.
            string attributevalue = string.Empty;
            // Every failure, including XML parse errors raised by Read, lands in the single catch
            // below. Entries added to ExportNodeParam before the failure stay in the dictionary.
            try
            {
                // Read advances one node at a time and returns false at end of input, which ends
                // the scan when no MainNodeParam50 element is found.
                while (textReader.Read())
                {
                    // Both element names get identical handling. Nodes with any other name are
                    // skipped silently.
                    if ((textReader.Name == "Node_TDM") || (textReader.Name == "Node_TDM_Sharc"))
                    {
                        // The name test alone would also match closing tags such as </Node_TDM>,
                        // which carry no attributes. Without this check they would fall through
                        // the whole chain and raise the invalid-parameter message.
                        if (textReader.NodeType == XmlNodeType.Element)
                        {
                            // Cleared for each element, although the first lookup below overwrites
                            // it straight away.
                            attributevalue = string.Empty;

                            // The else-if chain fixes a priority order: the first name found wins,
                            // and later names on the same element are ignored. For example, an
                            // element carrying both MainNodeParam03 and MainNodeParam10 stores
                            // only MainNodeParam03. The sync-mode names sit between
                            // MainNodeParam26 and MainNodeParam27, so they take precedence over 27
                            // to 50. If no name matches, the final else shows a warning. At that
                            // point attributevalue holds the null from the last lookup, so no name
                            // appears in the text, and the loop carries on.
                            if ((attributevalue = textReader.GetAttribute(MainNodeParam01)) != null)
                                ExportNodeParam[MainNodeParam01] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam02)) != null)
                                ExportNodeParam[MainNodeParam02] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam03)) != null)
                                ExportNodeParam[MainNodeParam03] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam04)) != null)
                                ExportNodeParam[MainNodeParam04] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam05)) != null)
                                ExportNodeParam[MainNodeParam05] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam06)) != null)
                                ExportNodeParam[MainNodeParam06] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam07)) != null)
                                ExportNodeParam[MainNodeParam07] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam08)) != null)
                                ExportNodeParam[MainNodeParam08] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam09)) != null)
                                ExportNodeParam[MainNodeParam09] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam10)) != null)
                                ExportNodeParam[MainNodeParam10] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam11)) != null)
                                ExportNodeParam[MainNodeParam11] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam12)) != null)
                                ExportNodeParam[MainNodeParam12] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam13)) != null)
                                ExportNodeParam[MainNodeParam13] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam14)) != null)
                                ExportNodeParam[MainNodeParam14] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam15)) != null)
                                ExportNodeParam[MainNodeParam15] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam16)) != null)
                                ExportNodeParam[MainNodeParam16] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam17)) != null)
                                ExportNodeParam[MainNodeParam17] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam18)) != null)
                                ExportNodeParam[MainNodeParam18] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam19)) != null)
                                ExportNodeParam[MainNodeParam19] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam20)) != null)
                                ExportNodeParam[MainNodeParam20] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam21)) != null)
                                ExportNodeParam[MainNodeParam21] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam22)) != null)
                                ExportNodeParam[MainNodeParam22] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam23)) != null)
                                ExportNodeParam[MainNodeParam23] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam24)) != null)
                                ExportNodeParam[MainNodeParam24] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam25)) != null)
                                ExportNodeParam[MainNodeParam25] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam26)) != null)
                                ExportNodeParam[MainNodeParam26] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(SyncModeParam1)) != null)
                            {
                                // The mode value is stored exactly as read, whatever its text.
                                // Only the exact strings TRUE and FALSE select companion
                                // attributes.
                                ExportNodeParam[SyncModeParam1] = attributevalue;
                                // The string comparison is ordinal and case-sensitive, so a value
                                // such as true or True stores the mode but no companion values.
                                if (attributevalue == "TRUE")
                                {
                                    // The companion attributes have fixed names shared by all four
                                    // sync modes and are read from the same element. If one is
                                    // absent, GetAttribute returns null and null is stored under
                                    // the key, so callers may find a key present with a null
                                    // value.
                                    ExportNodeParam[SyncSlotStartParam1] = textReader.GetAttribute("_SlotStart_");
                                    // _Lrclk_ is looked up independently of _SlotStart_, so one
                                    // may be stored as null while the other holds a value.
                                    ExportNodeParam[SyncLrclkParam1] = textReader.GetAttribute("_Lrclk_");
                                }
                                else if (attributevalue == "FALSE")
                                    ExportNodeParam[SyncDividerParam1] = textReader.GetAttribute("_Divider_");
                            }
                            else if ((attributevalue = textReader.GetAttribute(SyncModeParam2)) != null)
                            {
                                // Same handling as the first sync mode, using SyncModeParam2 and
                                // its own SlotStart, Lrclk and Divider keys. This branch is
                                // reached only when the element lacks SyncModeParam1.
                                ExportNodeParam[SyncModeParam2] = attributevalue;
                                if (attributevalue == "TRUE")
                                {
                                    ExportNodeParam[SyncSlotStartParam2] = textReader.GetAttribute("_SlotStart_");
                                    ExportNodeParam[SyncLrclkParam2] = textReader.GetAttribute("_Lrclk_");
                                }
                                else if (attributevalue == "FALSE")
                                    ExportNodeParam[SyncDividerParam2] = textReader.GetAttribute("_Divider_");
                            }
                            else if ((attributevalue = textReader.GetAttribute(SyncModeParam3)) != null)
                            {
                                // Same handling again, keyed to SyncModeParam3. It is reached only
                                // when neither of the first two sync-mode names is on the element.
                                ExportNodeParam[SyncModeParam3] = attributevalue;
                                if (attributevalue == "TRUE")
                                {
                                    ExportNodeParam[SyncSlotStartParam3] = textReader.GetAttribute("_SlotStart_");
                                    ExportNodeParam[SyncLrclkParam3] = textReader.GetAttribute("_Lrclk_");
                                }
                                else if (attributevalue == "FALSE")
                                    ExportNodeParam[SyncDividerParam3] = textReader.GetAttribute("_Divider_");
                            }
                            else if ((attributevalue = textReader.GetAttribute(SyncModeParam4)) != null)
                            {
                                // Last sync-mode variant, keyed to SyncModeParam4. It is checked
                                // only after the other three sync-mode names are absent.
                                ExportNodeParam[SyncModeParam4] = attributevalue;
                                if (attributevalue == "TRUE")
                                {
                                    ExportNodeParam[SyncSlotStartParam4] = textReader.GetAttribute("_SlotStart_");
                                    ExportNodeParam[SyncLrclkParam4] = textReader.GetAttribute("_Lrclk_");
                                }
                                else if (attributevalue == "FALSE")
                                    ExportNodeParam[SyncDividerParam4] = textReader.GetAttribute("_Divider_");
                            }
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam27)) != null)
                                ExportNodeParam[MainNodeParam27] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam28)) != null)
                                ExportNodeParam[MainNodeParam28] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam29)) != null)
                                ExportNodeParam[MainNodeParam29] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam30)) != null)
                                ExportNodeParam[MainNodeParam30] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam31)) != null)
                                ExportNodeParam[MainNodeParam31] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam32)) != null)
                                ExportNodeParam[MainNodeParam32] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam33)) != null)
                                ExportNodeParam[MainNodeParam33] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam34)) != null)
                                ExportNodeParam[MainNodeParam34] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam35)) != null)
                                ExportNodeParam[MainNodeParam35] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam36)) != null)
                                ExportNodeParam[MainNodeParam36] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam37)) != null)
                                ExportNodeParam[MainNodeParam37] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam38)) != null)
                                ExportNodeParam[MainNodeParam38] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam39)) != null)
                                ExportNodeParam[MainNodeParam39] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam40)) != null)
                                ExportNodeParam[MainNodeParam40] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam41)) != null)
                                ExportNodeParam[MainNodeParam41] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam42)) != null)
                                ExportNodeParam[MainNodeParam42] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam43)) != null)
                                ExportNodeParam[MainNodeParam43] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam44)) != null)
                                ExportNodeParam[MainNodeParam44] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam45)) != null)
                                ExportNodeParam[MainNodeParam45] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam46)) != null)
                                ExportNodeParam[MainNodeParam46] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam47)) != null)
                                ExportNodeParam[MainNodeParam47] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam48)) != null)
                                ExportNodeParam[MainNodeParam48] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam49)) != null)
                                ExportNodeParam[MainNodeParam49] = attributevalue;
                            else if ((attributevalue = textReader.GetAttribute(MainNodeParam50)) != null)
                            {
                                // MainNodeParam50 acts as the end marker for this section of the
                                // document. Its value is still recorded before the scan stops.
                                ExportNodeParam[MainNodeParam50] = attributevalue;
                                // Leaves the while loop without another Read, so the reader stays
                                // on this element and the caller continues from here. Matching
                                // elements that come later in the XML are not scanned by this
                                // method.
                                break;
                            }
                            else
                                MessageBox.Show("Invalid Mainnode Parameter "
                                                + attributevalue + " in xml file", "Error",
                                                MessageBoxButtons.OK, MessageBoxIcon.Warning, sdkEvents);
                        }
                    }
                }
            }
            catch
            {
                // The exception is swallowed. The message shows attributevalue as last set, which
                // may be empty, null or the value of the last attribute found, rather than the
                // exception's own text. The method then returns normally, and ExportNodeParam
                // keeps whatever it already held.
                MessageBox.Show("Exception " + attributevalue + " in xml file", "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation, sdkEvents);
            }
        }
    }
}
