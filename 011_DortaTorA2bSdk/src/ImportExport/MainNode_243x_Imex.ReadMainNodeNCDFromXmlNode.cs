/*
 * Flattens the attribute values found under a Main_node element into the caller's string
 * dictionary, keyed by attribute name. Each element child of Main_node is matched by name, and a
 * case decides how deep to look: only the element itself, its children, or its children and
 * grandchildren. Writes use the dictionary indexer, so a repeated attribute name overwrites the
 * earlier value and the one last in document order wins. Only KeyNotFoundException is caught and
 * shown to the user; any other exception reaches the caller.
 */
using System;
using System.Collections.Generic;
using DortaTor.A2bSdk.Utility;
using DortaTor.A2bSdk.Api;
using System.IO.Compression;
using System.Xml;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class MainNode_243x_Imex
    {
            #region ReadMainNodeNCDFromXmlNode
        /// <summary>
        /// Read the different nodes and their values inside the xmlnode provided and modifies ExportNodeParam dictionary
        /// </summary>
        /// <param name="ExportNodeParam">Dictionary containing node information.</param>
        /// <param name="xmlNode">XmlNode node containing  node information.</param>
        /// <param name="sdkEvents">Delegates to be used for adding errors to event log.</param>
         public static void ReadMainNodeNCDFromXmlNode(ref Dictionary<string, string> ExportNodeParam, XmlNode xmlNode, A2bSdkEvents sdkEvents)
        {

            try
            {
                // The path is relative to xmlNode and '*' matches elements only; nodelist, codec
                // and graph1 children and their subtrees are never read here.
                var innerXmlNodes = xmlNode.SelectNodes("Main_node/*[not(self::nodelist) and not(self::codec) and not(self::graph1)]");
                foreach (XmlNode node in innerXmlNodes)
                {
                    // Element names with no matching case add nothing to the dictionary.
                    switch (node.Name)
                    {
                        case "main_identification":
                            foreach (XmlAttribute attribute in node.Attributes)
                            {
                                // Only these three names get a prefixed key; every other attribute
                                // is stored under its bare name.
                                if (attribute.Name == "name1" || attribute.Name == "name2" || attribute.Name == "name3")
                                {
                                    char[] separator = new char[] { '_' };
                                    // The prefix comes from the element's first attribute, not the
                                    // current one, and that name must split into at least three
                                    // underscore-separated parts. For example, with a first
                                    // attribute "a_b_c_d", name2 is stored as "a_b_c_name2" and
                                    // "_d" is dropped.
                                    string[] parts = node.Attributes[0].Name.Split(separator);
                                    ExportNodeParam[parts[0] + "_" + parts[1] + "_" + parts[2] + "_" + attribute.Name] = attribute.Value;
                                }
                                else
                                {
                                    ExportNodeParam[attribute.Name] = attribute.Value;
                                }
                            }
                            break;
                        case "SIMULATION_ALLOCATION":
                        case "a2b_param":
                        case "Physical":
                            // Attributes of the element itself are skipped; only its direct
                            // children are read, and grandchildren are ignored.
                            if (node.HasChildNodes)
                            {
                                for (int i = 0; i < node.ChildNodes.Count; i++)
                                {
                                    // A text or comment child has null Attributes and is skipped.
                                    if (node.ChildNodes[i].Attributes == null)
                                        continue;
                                    foreach (XmlAttribute attribute in node.ChildNodes[i].Attributes)
                                    {
                                        ExportNodeParam[attribute.Name] = attribute.Value;
                                    }
                                }
                            }
                            break;
                        // Only this element's own attributes are copied; any child elements are
                        // ignored.
                        case "subordinate_status":
                            foreach (XmlAttribute attribute in node.Attributes)
                            {
                                ExportNodeParam[attribute.Name] = attribute.Value;
                            }
                            break;
                        // Same one-level copy as subordinate_status: child elements are not read.
                        case "discovery":
                            foreach (XmlAttribute attribute in node.Attributes)
                            {
                                ExportNodeParam[attribute.Name] = attribute.Value;
                            }
                            break;
                        case "TDM_param":
                        case "config":
                        case "csdd":
                        case "tdm2_config":
                        case "mp":
                        case "tdm4_config":
                        case "tdm8_config":
                        case "tdm16_config":
                            // These sections are read two levels down: each child's attributes,
                            // then its children's; anything deeper is ignored.
                            if (node.HasChildNodes)
                            {
                                for (int i = 0; i < node.ChildNodes.Count; i++)
                                {
                                    XmlNode child = node.ChildNodes[i];
                                    if (child.Attributes == null)
                                        continue;

                                    foreach (XmlAttribute attribute in child.Attributes)
                                    {
                                        ExportNodeParam[attribute.Name] = attribute.Value;
                                    }

                                    // Grandchild attributes go into the same flat key space, so a
                                    // grandchild attribute can overwrite one of the same name from
                                    // its parent.
                                    if (child.HasChildNodes)
                                    {
                                        for (int j = 0; j < child.ChildNodes.Count; j++)
                                        {
                                            if (child.ChildNodes[j].Attributes == null)
                                                continue;
                                            foreach (XmlAttribute attribute in child.ChildNodes[j].Attributes)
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
            catch (KeyNotFoundException ex)
            {
                // Entries written before the exception stay in the dictionary, so the caller is
                // left with a partial result after this message.
                MessageBox.Show("Masterime Reader: " + ex.Message + ". Set a valid node or add node information below structure information in xml.", "Message",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, sdkEvents);
            }
        }
        #endregion
    }
}
