/*
 * Flattens one node's exported XML settings into a string dictionary, keyed by attribute name, so
 * that later entries with the same key replace earlier ones. Each child of the `__ENSNodes`
 * element is handled by its element name: unknown names are skipped, and the rest contribute
 * attributes from themselves or from their children and grandchildren. The `NodeSpiMapping` table
 * is then copied with per-stack key prefixes. Missing mapping data sets the class's `exceptions`
 * message instead of throwing. A clock-polarity entry is defaulted afterwards if the XML had none.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Utility;
using System;
using System.Collections.Generic;
using System.Xml;

namespace DortaTor.A2bSdk.ImportExport
{

    public partial class SubNode_243x_Imex
    {

        public static void ReadNCDFromXmlNode(ref Dictionary<string, string> ExportNodeParam, XmlNode xmlNode, A2bSdkEvents sdkEvents)
        {
            try
            {
                // Records whether the polarity element appeared, so the default after the loop is
                // written only when the XML lacks it.
                bool clkoPolarityFound = false;
                // Get all nodes and generate Nodes exportable param dict
                foreach (XmlNode itemNode in xmlNode.SelectNodes("__ENSNodes/*"))
                {
                    switch (itemNode.Name)
                    {
                        // These elements keep nothing in their own attributes: values are taken
                        // from the attributes of their direct children and of those children's
                        // children, and anything nested deeper is ignored.
                        case "n__ENSVersionInfo":
                        case "n__ENSNodeResetTime":
                        case "n__ENSGPIODelayPrescaler":
                        case "n__ENSMSTRPDMClockDelay":
                        case "n__ENSGPIOInterruptMask0":
                        case "n__ENSGPIOInterruptMask1":
                        case "n__ENSGPIOInterruptMask2":
                        case "n__ENSGPIOInterruptMask3":
                        case "n__ENSMessageEnableControl":
                        {
                                if (itemNode.HasChildNodes)
                                {
                                    for (int i = 0; i < itemNode.ChildNodes.Count; i++)
                                    {
                                        XmlNode item = itemNode.ChildNodes[i];
                                        // Text, comment and whitespace nodes have null
                                        // `Attributes`, so they are skipped rather than
                                        // enumerated.
                                        if (item.Attributes == null)
                                            continue;
                                        foreach (XmlAttribute attribute in item.Attributes)
                                        {
                                            // Indexer assignment rather than Add, so a name
                                            // already present, from an earlier element or a
                                            // repeated child, is overwritten instead of raising an
                                            // exception.
                                            ExportNodeParam[attribute.Name] = attribute.Value;
                                        }
                                        if (item.HasChildNodes)
                                        {
                                            for (int iii = 0; iii < item.ChildNodes.Count; iii++)
                                            {
                                                if (item.ChildNodes[iii].Attributes == null)
                                                    continue;
                                                foreach (XmlAttribute attribute in item.ChildNodes[iii].Attributes)
                                                {
                                                    ExportNodeParam[attribute.Name] = attribute.Value;
                                                }

                                            }
                                        }

                                    }
                                }
                                break;
                        }
                        case "p__ENSNodes":
                        {

                                // Attributes go in under their own names, except the three generic
                                // names, which would collide between elements and so get a prefix.
                                foreach (XmlAttribute attrib in itemNode.Attributes)
                                {
                                    if (attrib.Name == "ATTR_A" || attrib.Name == "ATTR_B" || attrib.Name == "ATTR_C")
                                    {
                                        // The prefix comes from the element's first attribute, not
                                        // from the current one; for example, a first attribute
                                        // `AB_CD_EF_GH` turns `ATTR_A` into the key
                                        // `AB_CD_EF_ATTR_A`.
                                        string[] nameParts = itemNode.Attributes[0].Name.Split(new char[] { '_' });
                                        ExportNodeParam[nameParts[0] + "_" + nameParts[1] + "_" + nameParts[2] + "_" + attrib.Name] = attrib.Value;
                                    }
                                    else
                                    {
                                        ExportNodeParam[attrib.Name] = attrib.Value;
                                    }
                                }
                            break;
                        }
                        case "PM_CLKO_DELAY_CLKO_POLARITY":
                        {
                                clkoPolarityFound = true;
                                // The value is stored under the fixed element name whatever the
                                // attribute is called, so with several attributes the last one
                                // enumerated wins.
                                foreach (XmlAttribute attrib in itemNode.Attributes)
                                {
                                    ExportNodeParam["PM_CLKO_DELAY_CLKO_POLARITY"] = attrib.Value;
                                }
                            break;
                        }
                        // Handled exactly like the version and interrupt-mask group above: child
                        // and grandchild attributes are merged and the element's own attributes
                        // are not.
                        case "n_p_ENSPDMMasterConfig": //Master DPM (PDM From DAC)
                        case "n_p_ENSPDMSlaveConfig": //Slave DPM (PDM To DAC)
                        {
                                if (itemNode.HasChildNodes)
                                {
                                    for (int i = 0; i < itemNode.ChildNodes.Count; i++)
                                    {
                                        XmlNode item = itemNode.ChildNodes[i];
                                        if (item.Attributes == null)
                                            continue;
                                        foreach (XmlAttribute attribute in item.Attributes)
                                        {
                                            ExportNodeParam[attribute.Name] = attribute.Value;
                                        }
                                        if (item.HasChildNodes)
                                        {
                                            for (int iii = 0; iii < item.ChildNodes.Count; iii++)
                                            {
                                                if (item.ChildNodes[iii].Attributes == null)
                                                    continue;
                                                foreach (XmlAttribute attribute in item.ChildNodes[iii].Attributes)
                                                {
                                                    ExportNodeParam[attribute.Name] = attribute.Value;
                                                }

                                            }
                                        }

                                    }
                                }
                                break;
                        }
                        // Unlike the nested groups, the TDM port configs carry their values
                        // directly on the element, so only its own attributes are read.
                        case "n_p_ENSI2SPortTDMM0Config":
                        {
                            foreach (XmlAttribute attribute in itemNode.Attributes)
                                {
                                    ExportNodeParam[attribute.Name] = attribute.Value;
                                }
                                break;
                        }
                        case "n_p_ENSI2SPortTDMS0Config":
                        {
                            foreach (XmlAttribute attribute in itemNode.Attributes)
                                {
                                    ExportNodeParam[attribute.Name] = attribute.Value;
                                }
                                break;
                        }
                        // Slot counts are nested like the version group, so the same two-level
                        // child scan applies.
                        case "n_s_number_of_slots":
                        {
                                if (itemNode.HasChildNodes)
                                {
                                    for (int i = 0; i < itemNode.ChildNodes.Count; i++)
                                    {
                                        XmlNode item = itemNode.ChildNodes[i];
                                        if (item.Attributes == null)
                                            continue;
                                        foreach (XmlAttribute attribute in item.Attributes)
                                        {
                                            ExportNodeParam[attribute.Name] = attribute.Value;
                                        }
                                        if (item.HasChildNodes)
                                        {
                                            for (int iii = 0; iii < item.ChildNodes.Count; iii++)
                                            {
                                                if (item.ChildNodes[iii].Attributes == null)
                                                    continue;
                                                foreach (XmlAttribute attribute in item.ChildNodes[iii].Attributes)
                                                {
                                                    ExportNodeParam[attribute.Name] = attribute.Value;
                                                }

                                            }
                                        }

                                    }
                                }
                                break;
                        }
                    }
                }

                //Get NodeSpiMapping table
                XmlNode NodeSpiMappingNode = xmlNode.SelectSingleNode("NodeSpiMapping");
                // When the mapping table is absent, no STACK keys are added and only the shared
                // error message is set.
                if (NodeSpiMappingNode != null)
                {
                    // The raw attribute text is stored unchanged, so the dictionary keeps its
                    // original prefix.
                    ExportNodeParam["StackCount"] = NodeSpiMappingNode.Attributes["StackCount"].Value;
                    // The first two characters are dropped before a decimal parse; for example,
                    // `0x3` becomes `3`, giving stacks 0, 1 and 2. A count of zero skips the loop.
                    int stackcount = int.Parse(ExportNodeParam["StackCount"].Substring(2));
                    for (int i = 0; i < stackcount; i++)
                    {
                        // Each stack is expected as a child named `STACK<i>_ADDRESS`; for example,
                        // i = 1 looks up `STACK1_ADDRESS`.
                        XmlNode StackNode = NodeSpiMappingNode.SelectSingleNode("STACK" + i.ToString() + "_ADDRESS");
                        if (StackNode != null)
                        {

                            // Every `NodeSpiMap` under the stack writes keys such as
                            // `STACK1_<attribute>`, so a later map with the same attribute names
                            // overwrites an earlier one.
                            foreach (XmlNode item in StackNode.SelectNodes("NodeSpiMap"))
                            {
                                foreach (XmlAttribute attribute in item.Attributes)
                                {
                                    ExportNodeParam["STACK" + i.ToString() + "_" + attribute.Name] = attribute.Value;
                                }
                            }
                        }
                        else
                        {
                            // A missing stack does not stop the import: the message is set and the
                            // remaining stack indices are still tried.
                            exceptions = "NodeSpiMapping Import Failed, Version Mismatch";
                            continue;                          
                        }
                    }
                }
                else
                    {
                    exceptions = "NodeSpiMapping Import Failed, Version Mismatch";
                    
                }

                // Runs after the loop, so it cannot replace a value that was read from the XML.
                if (!clkoPolarityFound)
                {
                    ExportNodeParam["PM_CLKO_DELAY_CLKO_POLARITY"] = "0x0";
                }

            }
            catch (KeyNotFoundException ex)
            {
                // Only KeyNotFoundException is caught here; the user is told to reload the file,
                // `sdkEvents` is passed along to the message call, and other exception types
                // propagate to the caller.
                MessageBox.Show("Please Reload XML File \r\nError: " + ex.Message + "\r\nTarget Node Does Not Exist in XML File",
                    "Exception", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, sdkEvents);
            }
        }

    }
}
