/*
 * Scans an XML reader to the end and copies main-node register settings into a string-to-string
 * dictionary keyed by attribute name. The settings are held as attributes on elements named by
 * either of two backward-compatibility tags. For each such start element, ReadMainNodeNCDFromXml
 * tests a fixed, ordered chain of attribute names and stores the first one present verbatim; the
 * LJCT channel attributes also pull offset and factor, or clear, companions from the same element.
 * Attributes outside that chain fall through to a search over LCC and VCMGEN names indexed by
 * master and stream 0 to 7, and an element with none of them produces a warning. The dictionary is
 * filled in place, the reader is left consumed, and any exception is caught and reported through
 * the SDK's MessageBox helper with the supplied sdkEvents rather than reaching the caller.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Utility;
using System.Xml;
using XmlTags = DortaTor.A2bSdk.Utility.XmlTags;
using NCD = DortaTor.A2bSdk.Utility.NCD;
using System.Collections.Generic;

namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// Represents the import and export operations related to the main node for the AD243x device category.
    /// </summary>
    public partial class MainNode_243x_Imex
    {
        /// <summary>
        /// Reads the main node from an XML file and populates the export node parameter dictionary.
        /// </summary>
        /// <param name="ExportNodeParam">The dictionary to populate with the export node parameters.</param>
        /// <param name="textReader">The XML text reader used to read the XML file.</param>
        /// <param name="sdkEvents">The SDK events used to report messages.</param>
        public static void ReadMainNodeNCDFromXml(ref Dictionary<string, string> ExportNodeParam, ref XmlTextReader textReader, A2bSdkEvents sdkEvents)
        {
            // ExportNodeParam and textReader are passed by ref but never reassigned here, so the
            // caller's dictionary is filled in place and the caller's reader is advanced. The
            // variable starts as an empty string so the catch handler has a defined value for its
            // message even if the first Read throws before any attribute is looked up. After that
            // it holds the result of the most recent GetAttribute call, which may be null.
            string strXmlTagContent = "";

            // The whole scan sits in one try block, so an exception stops reading at the point of
            // failure. Entries already written to ExportNodeParam stay, the rest of the document
            // is not read, and the method returns normally once the catch handler has reported the
            // problem.
            try
            {
                // Read walks every node in document order, descending into children, until it
                // returns false at end of input. The loop has no other exit, so after a normal run
                // the reader is at the end of the document and nothing further can be read from
                // it. Nodes that are not matching elements are simply passed over.
                while (textReader.Read())
                {
                    // Only elements whose Name equals one of the two backward-compatibility tags
                    // are examined, using an exact, case-sensitive string comparison. For an
                    // element, Name is the qualified name including any namespace prefix, so a
                    // prefixed element with the same local name does not match.
                    if (textReader.Name == XmlTags.TAG_REG_INIT_SEQ_FOR_MAIN_NODE_FOR_MAINTAINING_BACKWARD_COMPATIBILITY ||
                        textReader.Name == XmlTags.TAG_REG_INIT_SEQ_FOR_TWS_MAIN_NODE_FOR_MAINTAINING_BACKWARD_COMPATIBILITY)
                    {
                        // The closing tag of a non-empty element reports the same Name. Requiring
                        // XmlNodeType.Element keeps that end tag from being processed as a second
                        // occurrence.
                        if (textReader.NodeType == XmlNodeType.Element)
                        {
                            strXmlTagContent = "";
                            // The else-if chain is first-match: attributes are probed in the order
                            // below and only the first one found on the element is stored. For
                            // example, an element carrying both the CLK_CFG1 and CLK_CFG2
                            // attributes records only the CLK_CFG1 value, so where a new check is
                            // placed decides whether an earlier one can shadow it. GetAttribute
                            // returns null for an absent attribute, which is what every condition
                            // tests; an attribute present with an empty value is not null and is
                            // stored as an empty string.
                            if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_GLOBAL_CONFIG)) != null)
                            {
                                // Each value is stored as the raw attribute string without
                                // trimming or conversion, under a key equal to the attribute name.
                                // The indexer adds the key or replaces an existing value, so when
                                // several elements carry the same attribute, the last one in
                                // document order wins.
                                ExportNodeParam[XmlTags.TAG_GLOBAL_CONFIG] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_DEVICE_FAMILY)) != null)
                            {
                                // This method does no parsing of the values. The dictionary holds
                                // text only, and each key appears only if its attribute occurs
                                // somewhere in the document.
                                ExportNodeParam[XmlTags.TAG_DEVICE_FAMILY] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_CLK_CFG1)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_CLK_CFG1] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_CLK_CFG2)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_CLK_CFG2] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_FS_DUAL_BOOT_MODE)) != null)
                            {
                                // The two dual-boot attributes are separate keys and nothing here
                                // checks that both are present or consistent. A document may
                                // supply either, both (on different elements), or neither, leaving
                                // the missing keys absent from the dictionary.
                                ExportNodeParam[XmlTags.TAG_FS_DUAL_BOOT_MODE] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_FS_DUAL_BOOT_CONFIG)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_FS_DUAL_BOOT_CONFIG] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_SW_DIS_PULLDOWN)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_SW_DIS_PULLDOWN] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_PRG_FS_CONFIG_SAVE)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_PRG_FS_CONFIG_SAVE] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_DEVICE_CONFIG)) != null)
                            {
                                // Device configuration and the VIOPRST pair below follow the same
                                // copy-by-name rule. Because each element yields at most one plain
                                // key, a document has to spread these settings across separate
                                // compatibility elements to capture all of them.
                                ExportNodeParam[XmlTags.TAG_DEVICE_CONFIG] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_VIOPRST_POLARITY)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_VIOPRST_POLARITY] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_VIOPRST_GPIO_MODE)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_VIOPRST_GPIO_MODE] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_REG_NOISE_GAIN_I2C)) != null)
                            {
                                // The four I2C-suffixed attributes are copied like the rest.
                                // Consumers of the dictionary should expect these keys to be
                                // missing when the document lacks them, since no default value is
                                // inserted here.
                                ExportNodeParam[XmlTags.TAG_REG_NOISE_GAIN_I2C] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_REG_SLOPE_CNTRL_I2C)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_REG_SLOPE_CNTRL_I2C] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_REG_GENERAL_STATUS_I2C)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_REG_GENERAL_STATUS_I2C] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_REG_MST_IRQ_MASK_REG_I2C)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_REG_MST_IRQ_MASK_REG_I2C] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_DEVICE_POWER)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_DEVICE_POWER] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_TDM_SCTL)) != null)
                            {
                                // The TDM attributes from here down to TAG_TDM_GPIOCFG obey the
                                // same first-match and last-wins rules. An element holding, say,
                                // both TAG_TDM_SCTL and TAG_TDM_SCFG contributes only the SCTL
                                // entry.
                                ExportNodeParam[XmlTags.TAG_TDM_SCTL] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_TDM_SCFG)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_TDM_SCFG] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_TDM_SRESPDLY)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_TDM_SRESPDLY] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_TDM_S1PINCFG)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_TDM_S1PINCFG] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_TDM_S2PINCFG)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_TDM_S2PINCFG] = strXmlTagContent;

                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_TDM_GPIO2IRQ)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_TDM_GPIO2IRQ] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_TDM_GPIOCFG)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_TDM_GPIOCFG] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_LJCT)) != null)
                            {
                                // TAG_LJCT and its numbered forms are distinct attribute names
                                // from the TAG_LJCT_CHANn names further down. GetAttribute matches
                                // the full name, so a shared prefix never causes one to be taken
                                // for another.
                                ExportNodeParam[XmlTags.TAG_LJCT] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_LJCT1)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_LJCT1] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_LJCT2)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_LJCT2] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_LJCT3)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_LJCT3] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_01)) != null)
                            {
                                // The numbered main-node registers are split into two runs: 01 to
                                // 14 here, and 15 to 60 after the LJCT channel block. In the
                                // first-match chain, an element carrying both an LJCT channel
                                // attribute and one of registers 15 to 60 keeps only the channel
                                // data.
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_01] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_02)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_02] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_03)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_03] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_04)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_04] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_05)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_05] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_06)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_06] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_07)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_07] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_08)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_08] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_09)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_09] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_10)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_10] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_11)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_11] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_12)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_12] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_13)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_13] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_14)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_14] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_LJCT_CHAN0)) != null)
                            {
                                // Unlike the plain branches, each channel branch also reads
                                // companion attributes from the same element, chosen by the
                                // channel's own value.
                                ExportNodeParam[XmlTags.TAG_LJCT_CHAN0] = strXmlTagContent;

                                // The comparison with NCD.STRING_SET is ordinal and
                                // case-sensitive. For example, a TAG_LJCT_CHAN0 attribute equal to
                                // STRING_SET yields three entries: TAG_LJCT_CHAN0,
                                // TAG_LJCR0_LJCOFFSET_CHAN0 and TAG_LJCR0_LJCFACTOR_CHAN0.
                                if (strXmlTagContent == NCD.STRING_SET)
                                {
                                    // GetAttribute returns null when the companion attribute is
                                    // missing, and the dictionary accepts null as a value. A
                                    // STRING_SET channel without an offset attribute therefore
                                    // still gets an offset key whose value is null, and readers of
                                    // the dictionary must allow for that.
                                    ExportNodeParam[XmlTags.TAG_LJCR0_LJCOFFSET_CHAN0] = textReader.GetAttribute(XmlTags.TAG_LJCT_OFFSET);
                                    ExportNodeParam[XmlTags.TAG_LJCR0_LJCFACTOR_CHAN0] = textReader.GetAttribute(XmlTags.TAG_LJCT_FACTOR);
                                }
                                else if (strXmlTagContent == NCD.STRING_CLEAR)
                                {
                                    // When the value equals NCD.STRING_CLEAR only the clear
                                    // companion is copied. Offset and factor keys written earlier
                                    // for the same channel by another element are left in place,
                                    // not removed.
                                    ExportNodeParam[XmlTags.TAG_LJCR0_CLR_CHAN0] = textReader.GetAttribute(XmlTags.TAG_LJCT_CLR);
                                }
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_LJCT_CHAN1)) != null)
                            {
                                // Channels 1 to 7 repeat channel 0's logic and differ only in key
                                // names. Every channel reads the same shared attribute names
                                // (TAG_LJCT_OFFSET, TAG_LJCT_FACTOR, TAG_LJCT_CLR) and writes to
                                // its own LJCRn keys. A value that is neither STRING_SET nor
                                // STRING_CLEAR stores just the channel entry.
                                ExportNodeParam[XmlTags.TAG_LJCT_CHAN1] = strXmlTagContent;

                                if (strXmlTagContent == NCD.STRING_SET)
                                {
                                    // The channel number is carried only in the destination key,
                                    // so one element can describe just one channel. Its offset,
                                    // factor and clear attributes carry no index of their own.
                                    ExportNodeParam[XmlTags.TAG_LJCR1_LJCOFFSET_CHAN1] = textReader.GetAttribute(XmlTags.TAG_LJCT_OFFSET);
                                    ExportNodeParam[XmlTags.TAG_LJCR1_LJCFACTOR_CHAN1] = textReader.GetAttribute(XmlTags.TAG_LJCT_FACTOR);
                                }
                                else if (strXmlTagContent == NCD.STRING_CLEAR)
                                {
                                    ExportNodeParam[XmlTags.TAG_LJCR1_CLR_CHAN1] = textReader.GetAttribute(XmlTags.TAG_LJCT_CLR);
                                }
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_LJCT_CHAN2)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_LJCT_CHAN2] = strXmlTagContent;

                                if (strXmlTagContent == NCD.STRING_SET)
                                {
                                    ExportNodeParam[XmlTags.TAG_LJCR2_LJCOFFSET_CHAN2] = textReader.GetAttribute(XmlTags.TAG_LJCT_OFFSET);
                                    ExportNodeParam[XmlTags.TAG_LJCR2_LJCFACTOR_CHAN2] = textReader.GetAttribute(XmlTags.TAG_LJCT_FACTOR);
                                }
                                else if (strXmlTagContent == NCD.STRING_CLEAR)
                                {
                                    ExportNodeParam[XmlTags.TAG_LJCR2_CLR_CHAN2] = textReader.GetAttribute(XmlTags.TAG_LJCT_CLR);
                                }
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_LJCT_CHAN3)) != null)
                            {
                                // As with the other channels, the companion values are stored as
                                // the raw attribute strings, possibly null, with no check that
                                // they form a usable pair.
                                ExportNodeParam[XmlTags.TAG_LJCT_CHAN3] = strXmlTagContent;

                                if (strXmlTagContent == NCD.STRING_SET)
                                {
                                    ExportNodeParam[XmlTags.TAG_LJCR3_LJCOFFSET_CHAN3] = textReader.GetAttribute(XmlTags.TAG_LJCT_OFFSET);
                                    ExportNodeParam[XmlTags.TAG_LJCR3_LJCFACTOR_CHAN3] = textReader.GetAttribute(XmlTags.TAG_LJCT_FACTOR);
                                }
                                else if (strXmlTagContent == NCD.STRING_CLEAR)
                                {
                                    ExportNodeParam[XmlTags.TAG_LJCR3_CLR_CHAN3] = textReader.GetAttribute(XmlTags.TAG_LJCT_CLR);
                                }
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_LJCT_CHAN4)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_LJCT_CHAN4] = strXmlTagContent;

                                if (strXmlTagContent == NCD.STRING_SET)
                                {
                                    ExportNodeParam[XmlTags.TAG_LJCR4_LJCOFFSET_CHAN4] = textReader.GetAttribute(XmlTags.TAG_LJCT_OFFSET);
                                    ExportNodeParam[XmlTags.TAG_LJCR4_LJCFACTOR_CHAN4] = textReader.GetAttribute(XmlTags.TAG_LJCT_FACTOR);
                                }
                                else if (strXmlTagContent == NCD.STRING_CLEAR)
                                {
                                    ExportNodeParam[XmlTags.TAG_LJCR4_CLR_CHAN4] = textReader.GetAttribute(XmlTags.TAG_LJCT_CLR);
                                }
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_LJCT_CHAN5)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_LJCT_CHAN5] = strXmlTagContent;

                                if (strXmlTagContent == NCD.STRING_SET)
                                {
                                    ExportNodeParam[XmlTags.TAG_LJCR5_LJCOFFSET_CHAN5] = textReader.GetAttribute(XmlTags.TAG_LJCT_OFFSET);
                                    ExportNodeParam[XmlTags.TAG_LJCR5_LJCFACTOR_CHAN5] = textReader.GetAttribute(XmlTags.TAG_LJCT_FACTOR);
                                }
                                else if (strXmlTagContent == NCD.STRING_CLEAR)
                                {
                                    ExportNodeParam[XmlTags.TAG_LJCR5_CLR_CHAN5] = textReader.GetAttribute(XmlTags.TAG_LJCT_CLR);
                                }
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_LJCT_CHAN6)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_LJCT_CHAN6] = strXmlTagContent;

                                if (strXmlTagContent == NCD.STRING_SET)
                                {
                                    ExportNodeParam[XmlTags.TAG_LJCR6_LJCOFFSET_CHAN6] = textReader.GetAttribute(XmlTags.TAG_LJCT_OFFSET);
                                    ExportNodeParam[XmlTags.TAG_LJCR6_LJCFACTOR_CHAN6] = textReader.GetAttribute(XmlTags.TAG_LJCT_FACTOR);
                                }
                                else if (strXmlTagContent == NCD.STRING_CLEAR)
                                {
                                    ExportNodeParam[XmlTags.TAG_LJCR6_CLR_CHAN6] = textReader.GetAttribute(XmlTags.TAG_LJCT_CLR);
                                }
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_LJCT_CHAN7)) != null)
                            {
                                // Channel 7 is the last channel branch. An element with no channel
                                // attribute and none of the earlier attributes continues to
                                // register 15 and beyond.
                                ExportNodeParam[XmlTags.TAG_LJCT_CHAN7] = strXmlTagContent;

                                if (strXmlTagContent == NCD.STRING_SET)
                                {
                                    ExportNodeParam[XmlTags.TAG_LJCR7_LJCOFFSET_CHAN7] = textReader.GetAttribute(XmlTags.TAG_LJCT_OFFSET);
                                    ExportNodeParam[XmlTags.TAG_LJCR7_LJCFACTOR_CHAN7] = textReader.GetAttribute(XmlTags.TAG_LJCT_FACTOR);
                                }
                                else if (strXmlTagContent == NCD.STRING_CLEAR)
                                {
                                    ExportNodeParam[XmlTags.TAG_LJCR7_CLR_CHAN7] = textReader.GetAttribute(XmlTags.TAG_LJCT_CLR);
                                }
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_15)) != null)
                            {
                                // The second run of numbered registers continues the plain
                                // copy-by-name rule through register 60.
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_15] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_16)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_16] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_17)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_17] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_18)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_18] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_19)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_19] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_20)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_20] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_21)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_21] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_22)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_22] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_23)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_23] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_24)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_24] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_25)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_25] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_26)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_26] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_27)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_27] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_28)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_28] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_29)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_29] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_30)) != null)
                            {
                                // Registers 15 to 60 are probed one per branch in ascending order.
                                // An element with several of them keeps only the lowest-numbered
                                // one present.
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_30] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_31)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_31] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_32)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_32] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_33)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_33] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_34)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_34] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_35)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_35] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_36)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_36] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_37)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_37] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_38)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_38] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_39)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_39] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_40)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_40] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_41)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_41] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_42)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_42] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_43)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_43] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_44)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_44] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_45)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_45] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_46)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_46] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_47)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_47] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_48)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_48] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_49)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_49] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_50)) != null)
                            {
                                // Each numbered register is looked up under its own fixed
                                // constant, not a name built from a loop index, so a register
                                // beyond 60 is not found by this chain.
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_50] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_51)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_51] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_52)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_52] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_53)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_53] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_54)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_54] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_55)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_55] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_56)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_56] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_57)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_57] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_58)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_58] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_59)) != null)
                            {
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_59] = strXmlTagContent;
                            }
                            else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_MAIN_NODE_REG_60)) != null)
                            {
                                // Register 60 is the last fixed attribute. A new attribute check
                                // has to be placed before the else that follows, or the element
                                // will be treated as carrying no known fixed attribute.
                                ExportNodeParam[XmlTags.TAG_MAIN_NODE_REG_60] = strXmlTagContent;
                            }
                            else
                            {
                                // This branch is reached only when none of the fixed attributes is
                                // present. isFound records whether any indexed LCC or VCMGEN
                                // attribute matched, so the warning below appears only when this
                                // search also finds nothing.
                                bool isFound = false;
                                // Masters are numbered 0 to 7 and the index is appended as decimal
                                // text to build the attribute name; for example, master 3 gives
                                // TAG_LCC + "3". There is no break, so every master is tried and
                                // one element can contribute entries for several masters.
                                for (int master = 0; master < 8; master++)
                                {
                                    // For each master the plain LCC name is tried first, then the
                                    // same name with TAG_LCC1 appended. The two are mutually
                                    // exclusive for a given master, so if both are on the element
                                    // only the plain one is kept.
                                    if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_LCC + master.ToString())) != null)
                                    {
                                        // The key is rebuilt with the same concatenation used for
                                        // the lookup, so the lookup name and the dictionary key
                                        // are identical.
                                        ExportNodeParam[XmlTags.TAG_LCC + master.ToString()] = strXmlTagContent;
                                        isFound = true;
                                    }
                                    else if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_LCC + master.ToString() + XmlTags.TAG_LCC1)) != null)
                                    {
                                        // The suffixed form is stored under its full concatenated
                                        // name, for example TAG_LCC + "3" + TAG_LCC1, separate
                                        // from the plain TAG_LCC + "3" key.
                                        ExportNodeParam[XmlTags.TAG_LCC + master.ToString() + XmlTags.TAG_LCC1] = strXmlTagContent;
                                        isFound = true;
                                    }
                                    else
                                    {
                                        // A master's stream attributes are probed only when
                                        // neither LCC form for that master was found. For an
                                        // element matching nothing, the search makes 8 masters ×
                                        // (2 + 8) = 80 GetAttribute calls before giving up.
                                        for (int stream = 0; stream < 8; stream++)
                                        {
                                            // The name is built as TAG_VCMGEN, master index,
                                            // TAG_VCMGEN_VCM, stream index; for example, master 2
                                            // and stream 5 give TAG_VCMGEN + "2" + TAG_VCMGEN_VCM
                                            // + "5". All eight streams are checked without a
                                            // break, so one element can supply several VCM
                                            // entries.
                                            if ((strXmlTagContent = textReader.GetAttribute(XmlTags.TAG_VCMGEN + master.ToString() + XmlTags.TAG_VCMGEN_VCM + stream.ToString())) != null)
                                            {
                                                ExportNodeParam[XmlTags.TAG_VCMGEN + master.ToString() + XmlTags.TAG_VCMGEN_VCM + stream.ToString()] = strXmlTagContent;
                                                // The flag is set without leaving either loop, so
                                                // the remaining streams and masters are still
                                                // scanned and every match on the element is
                                                // recorded.
                                                isFound = true;
                                            }
                                        }
                                    }
                                }

                                // Only a miss across the fixed chain and every indexed name raises
                                // the warning. The element is then skipped and reading continues
                                // with the next node, so one unrecognised element does not end the
                                // import.
                                if (!isFound)
                                {
                                    // The warning goes through the SDK's own MessageBox helper
                                    // with the caller's sdkEvents, with an OK button and a warning
                                    // icon. Whatever the call returns is not used, and the loop
                                    // resumes right after it.
                                    DortaTor.A2bSdk.Utility.MessageBox.Show("Couldn't find " + strXmlTagContent + " register within framework. Hence skipping this register.", "Warning!",MessageBoxButtons.OK,MessageBoxIcon.Warning, sdkEvents);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                // The bare catch takes every exception type, including malformed-XML errors raised
                // by Read and any failure while writing to ExportNodeParam. The message includes
                // whatever strXmlTagContent last held: the most recent attribute value read, or
                // the initial empty string. The exception is not rethrown, so the caller receives
                // no exception and keeps a dictionary holding only the entries read before the
                // failure.
                DortaTor.A2bSdk.Utility.MessageBox.Show("There is some issue with the .xml file, at tag " + strXmlTagContent + ", Please check the xml file.", "Error parsing .ncd file !", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, sdkEvents);
            }
        }
    }
}
