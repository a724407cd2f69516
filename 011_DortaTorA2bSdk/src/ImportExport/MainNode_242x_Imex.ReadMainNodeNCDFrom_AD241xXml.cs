/*
 * Pulls main-node configuration values out of an XML import stream and stores them in a string
 * dictionary keyed by attribute name. The reader moves forward node by node. On each start element
 * named ADIMasterChip or ADAU2770, a fixed, ordered chain of attribute lookups picks the first
 * listed attribute present and copies its value into the dictionary. The four GPIO clock-select
 * attributes also pull companion pin, drive or word-clock attributes from the same element into
 * GPIO-numbered keys. Reading stops after the element carrying SYSCFG_ECBEC or at the end of the
 * stream, leaving both the reader and the dictionary changed for the caller.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Utility;
using System.Collections.Generic;
using System.Xml.Serialization;
using System;
using System.Xml;

namespace DortaTor.A2bSdk.ImportExport
{
    public static partial class MainNode_242x_Imex
    {
        /// <summary>
        /// Fills ExportNodeParam in place and advances textReader. Neither reference is reassigned,
        /// so the caller sees the new entries and the reader positioned where reading stopped.
        /// Values are written through the indexer, so an existing key is overwritten; when several
        /// matching elements carry the same attribute, the last one read wins. Nothing is returned
        /// and no exception escapes. Failures are reported only through the message box in the
        /// catch block, with sdkEvents passed along to it.
        /// </summary>
        public static void ReadMainNodeNCDFrom_AD241xXml(ref Dictionary<String, String> ExportNodeParam, ref XmlTextReader textReader, A2bSdkEvents sdkEvents)
        {
            // Declared outside the try block so the catch handler can still quote it. It holds
            // whatever the most recent GetAttribute call returned, which may be null.
            String sAttribute = "";

            // Any exception thrown while reading ends the whole loop, for example an XmlException
            // from malformed input. Entries already written to the dictionary stay in place.
            try
            {
                // Read returns false at the end of the stream. A file with no SYSCFG_ECBEC element
                // is therefore consumed entirely, and the method then returns normally.
                while (textReader.Read())
                {
                    // The name test is a case-sensitive string comparison that matches both the
                    // start and end tags of these two elements. Elements with any other name,
                    // including children of these two, are skipped without looking at their
                    // attributes.
                    if ((textReader.Name == "ADIMasterChip") || (textReader.Name == "ADAU2770"))
                    {
                        // Filters out the EndElement node that Read also reports for the same
                        // name, so each matching element is examined only once. A self-closing
                        // element produces only this Element node.
                        if (textReader.NodeType == XmlNodeType.Element)
                        {
                            // BI23 - using a bunch of if StatementEnd rather than switch becuase need to use textReader.GetAttribute
                            sAttribute = "";
                            // Because of the else-if chain, each element contributes at most one
                            // top-level attribute: the first one in this order that exists. For
                            // example, an element carrying both Processor and SYSCFG_SOFTSEQ
                            // stores only Processor. Assigning inside the condition leaves the
                            // found value in sAttribute for the branch body to store.
                            if ((sAttribute = textReader.GetAttribute("SENSOR_RESET_ENABLE")) != null)
                            {
                                // Dictionary keys are the XML attribute names unchanged, so code
                                // reading ExportNodeParam looks them up by these exact spellings.
                                ExportNodeParam["SENSOR_RESET_ENABLE"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("Processor")) != null)
                            {
                                ExportNodeParam["Processor"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("SYSCFG_PDNPCFGOVR")) != null)
                            {
                                ExportNodeParam["SYSCFG_PDNPCFGOVR"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("SYSCFG_INTVREN")) != null)
                            {
                                ExportNodeParam["SYSCFG_INTVREN"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("SYSCFG_SOFTSEQ")) != null)
                            {
                                ExportNodeParam["SYSCFG_SOFTSEQ"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("SYSCFG_SQEXIT")) != null)
                            {
                                ExportNodeParam["SYSCFG_SQEXIT"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("SYSCFG_SQINIT")) != null)
                            {
                                ExportNodeParam["SYSCFG_SQINIT"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("SYSCFG_I2CSRCSEL")) != null)
                            {
                                ExportNodeParam["SYSCFG_I2CSRCSEL"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("SYSCFG_G0DIS3IO")) != null)
                            {
                                ExportNodeParam["SYSCFG_G0DIS3IO"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("SYSCFG_ABREFDIS")) != null)
                            {
                                ExportNodeParam["SYSCFG_ABREFDIS"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("SYSCFG_NYQCLKINV")) != null)
                            {
                                ExportNodeParam["SYSCFG_NYQCLKINV"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("MAIN_NODE_ATTR_12")) != null)
                            {
                                // The numbered MAIN_NODE_ATTR entries are stored like every other
                                // plain attribute, with no check on their value or format.
                                ExportNodeParam["MAIN_NODE_ATTR_12"] = sAttribute;
                            }
                            // BI-99 Start
                            else if ((sAttribute = textReader.GetAttribute("SYSCFG_CLK25DRV")) != null)
                            {
                                ExportNodeParam["SYSCFG_CLK25DRV"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("SYSCFG_CLK24DRV")) != null)
                            {
                                ExportNodeParam["SYSCFG_CLK24DRV"] = sAttribute;
                            }
                            // BI-99 End
                            else if ((sAttribute = textReader.GetAttribute("SYSCFG_PDNPRGP")) != null)
                            {
                                ExportNodeParam["SYSCFG_PDNPRGP"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("SYSCFG_PDNPRGAP")) != null)
                            {
                                ExportNodeParam["SYSCFG_PDNPRGAP"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("SYSCFG_CLKIN50HZ")) != null)
                            {
                                ExportNodeParam["SYSCFG_CLKIN50HZ"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("SYSCFG_NYQSCLKEN")) != null)
                            {
                                ExportNodeParam["SYSCFG_NYQSCLKEN"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("MAIN_NODE_ATTR_19")) != null)
                            {
                                ExportNodeParam["MAIN_NODE_ATTR_19"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("MAIN_NODE_ATTR_20")) != null)
                            {
                                ExportNodeParam["MAIN_NODE_ATTR_20"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("MAIN_NODE_ATTR_21")) != null)
                            {
                                ExportNodeParam["MAIN_NODE_ATTR_21"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("MAIN_NODE_ATTR_22")) != null)
                            {
                                ExportNodeParam["MAIN_NODE_ATTR_22"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("MAIN_NODE_ATTR_23")) != null)
                            {
                                ExportNodeParam["MAIN_NODE_ATTR_23"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("MAIN_NODE_ATTR_24")) != null)
                            {
                                ExportNodeParam["MAIN_NODE_ATTR_24"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("MAIN_NODE_ATTR_25")) != null)
                            {
                                ExportNodeParam["MAIN_NODE_ATTR_25"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("MAIN_NODE_ATTR_26")) != null)
                            {
                                ExportNodeParam["MAIN_NODE_ATTR_26"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("GPIO1_CLKSEL")) != null)
                            {
                                ExportNodeParam["GPIO1_CLKSEL"] = sAttribute;
                                // The value check is an exact, case-sensitive match. Any other
                                // value stores only GPIO1_CLKSEL and leaves the pin, drive and
                                // word-clock keys untouched.
                                if (sAttribute == "GPIO_CLOCK_OUT")
                                {
                                    // GPIO_PIN and GPIO_DRIVE have the same attribute names for
                                    // all four GPIOs. The GPIO number in the destination key comes
                                    // from which CLKSEL attribute matched. If either companion
                                    // attribute is absent, GetAttribute returns null and null is
                                    // stored under the key. The pin key puts the number after
                                    // GPIO, while the drive key puts it at the end.
                                    ExportNodeParam["GPIO1_PIN"] = textReader.GetAttribute("GPIO_PIN");
                                    ExportNodeParam["GPIO_DRIVE1"] = textReader.GetAttribute("GPIO_DRIVE");
                                }
                                else if (sAttribute == "GPIO_CLOCK_IN")
                                {
                                    // A clock-in selection records only the word-clock attribute.
                                    // The pin and drive keys are not written, so any values left
                                    // by an earlier element remain in the dictionary.
                                    ExportNodeParam["GPIO1_WORDCLOCK"] = textReader.GetAttribute("GPIO_WORD_CLK");
                                }
                            }
                            else if ((sAttribute = textReader.GetAttribute("GPIO2_CLKSEL")) != null)
                            {
                                // Checked only when no earlier attribute in the chain exists on
                                // the element, so a GPIO1_CLKSEL on the same element would take
                                // this element's turn instead.
                                ExportNodeParam["GPIO2_CLKSEL"] = sAttribute;
                                if (sAttribute == "GPIO_CLOCK_OUT")
                                {
                                    // For example, an element with GPIO2_CLKSEL="GPIO_CLOCK_OUT"
                                    // and GPIO_PIN="7" stores "7" under GPIO2_PIN. The same two
                                    // attributes with GPIO4_CLKSEL would land under GPIO4_PIN
                                    // instead.
                                    ExportNodeParam["GPIO2_PIN"] = textReader.GetAttribute("GPIO_PIN");
                                    ExportNodeParam["GPIO_DRIVE2"] = textReader.GetAttribute("GPIO_DRIVE");
                                }
                                else if (sAttribute == "GPIO_CLOCK_IN")
                                {
                                    ExportNodeParam["GPIO2_WORDCLOCK"] = textReader.GetAttribute("GPIO_WORD_CLK");
                                }
                            }
                            else if ((sAttribute = textReader.GetAttribute("GPIO3_CLKSEL")) != null)
                            {
                                ExportNodeParam["GPIO3_CLKSEL"] = sAttribute;
                                if (sAttribute == "GPIO_CLOCK_OUT")
                                {
                                    ExportNodeParam["GPIO3_PIN"] = textReader.GetAttribute("GPIO_PIN");
                                    ExportNodeParam["GPIO_DRIVE3"] = textReader.GetAttribute("GPIO_DRIVE");
                                }
                                else if (sAttribute == "GPIO_CLOCK_IN")
                                {
                                    ExportNodeParam["GPIO3_WORDCLOCK"] = textReader.GetAttribute("GPIO_WORD_CLK");
                                }
                            }
                            else if ((sAttribute = textReader.GetAttribute("GPIO4_CLKSEL")) != null)
                            {
                                ExportNodeParam["GPIO4_CLKSEL"] = sAttribute;
                                if (sAttribute == "GPIO_CLOCK_OUT")
                                {
                                    ExportNodeParam["GPIO4_PIN"] = textReader.GetAttribute("GPIO_PIN");
                                    ExportNodeParam["GPIO_DRIVE4"] = textReader.GetAttribute("GPIO_DRIVE");
                                }
                                else if (sAttribute == "GPIO_CLOCK_IN")
                                {
                                    ExportNodeParam["GPIO4_WORDCLOCK"] = textReader.GetAttribute("GPIO_WORD_CLK");
                                }
                            }
                            else if ((sAttribute = textReader.GetAttribute("SYSCFG_SPIMISOQSP")) != null)
                            {
                                // The one-attribute-per-element rule still applies here. An
                                // element holding both a GPIO clock-select and this attribute
                                // stores only the GPIO entry and its companions.
                                ExportNodeParam["SYSCFG_SPIMISOQSP"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("CFBMASTER")) != null)
                            {
                                ExportNodeParam["CFBMASTER"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("A2B_TRIGGER")) != null)
                            {
                                ExportNodeParam["A2B_TRIGGER"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("TRIGGER_MASTER_SEL")) != null)
                            {
                                ExportNodeParam["TRIGGER_MASTER_SEL"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("A2B_TRIGGER_MASTER_EN")) != null)
                            {
                                ExportNodeParam["A2B_TRIGGER_MASTER_EN"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("SYSCFG_ABSDIST")) != null)
                            {
                                ExportNodeParam["SYSCFG_ABSDIST"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("SYSCFG_BECSEL")) != null)
                            {
                                ExportNodeParam["SYSCFG_BECSEL"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("MAIN_NODE_ATTR_38")) != null)
                            {
                                ExportNodeParam["MAIN_NODE_ATTR_38"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("MAIN_NODE_ATTR_39")) != null)
                            {
                                ExportNodeParam["MAIN_NODE_ATTR_39"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("MAIN_NODE_ATTR_40")) != null)
                            {
                                ExportNodeParam["MAIN_NODE_ATTR_40"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("MAIN_NODE_ATTR_41")) != null)
                            {
                                ExportNodeParam["MAIN_NODE_ATTR_41"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("MAIN_NODE_ATTR_42")) != null)
                            {
                                ExportNodeParam["MAIN_NODE_ATTR_42"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("MAIN_NODE_ATTR_43")) != null)
                            {
                                ExportNodeParam["MAIN_NODE_ATTR_43"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("MAIN_NODE_ATTR_44")) != null)
                            {
                                ExportNodeParam["MAIN_NODE_ATTR_44"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("MAIN_NODE_ATTR_45")) != null)
                            {
                                ExportNodeParam["MAIN_NODE_ATTR_45"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("MAIN_NODE_ATTR_46")) != null)
                            {
                                ExportNodeParam["MAIN_NODE_ATTR_46"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("MAIN_NODE_ATTR_47")) != null)
                            {
                                ExportNodeParam["MAIN_NODE_ATTR_47"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("MAIN_NODE_ATTR_48")) != null)
                            {
                                ExportNodeParam["MAIN_NODE_ATTR_48"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("MAIN_NODE_ATTR_49")) != null)
                            {
                                ExportNodeParam["MAIN_NODE_ATTR_49"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("MAIN_NODE_ATTR_50")) != null)
                            {
                                ExportNodeParam["MAIN_NODE_ATTR_50"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("MAIN_NODE_ATTR_51")) != null)
                            {
                                ExportNodeParam["MAIN_NODE_ATTR_51"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("MAIN_NODE_ATTR_52")) != null)
                            {
                                ExportNodeParam["MAIN_NODE_ATTR_52"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("MAIN_NODE_ATTR_53")) != null)
                            {
                                ExportNodeParam["MAIN_NODE_ATTR_53"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("MAIN_NODE_ATTR_54")) != null)
                            {
                                ExportNodeParam["MAIN_NODE_ATTR_54"] = sAttribute;
                            }
                            else if ((sAttribute = textReader.GetAttribute("SYSCFG_ECBEC")) != null)
                            {
                                ExportNodeParam["SYSCFG_ECBEC"] = sAttribute;
                                // SYSCFG_ECBEC is the last attribute in the chain and the only one
                                // that ends the loop. The reader is left on this element, so the
                                // caller continues from here. Any ADIMasterChip or ADAU2770
                                // elements after it are not read by this method.
                                break;
                            }
                            else
                            {
                                // Reached when a matching element carries none of the listed
                                // attributes, for example one whose attributes all have other
                                // names, or one with no attributes at all. After the warning the
                                // loop goes on to the next node rather than stopping.
                                MessageBox.Show("Unknown attribute '" + sAttribute + "' found. Please check the reference import file", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, sdkEvents);
                            }
                        } // end of (textReader.NodeType == XmlNodeType.Element)
                    }
                }
            }
            catch
            {
                // The exception itself is discarded. The message quotes the last value looked up
                // rather than an attribute name; it is empty when the failure happens before the
                // first matching element, and blank when the last lookup found nothing. Control
                // then leaves the method with the reader wherever the failure left it.
                MessageBox.Show("Failed to read '" + sAttribute + "', Parameter. Please check the reference import file", "Information", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, sdkEvents);
            }

        }
    }
}
