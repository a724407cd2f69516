/*
 * Loads a sub-node configuration XML file into the given node. The method scans for the first
 * subnode_config element, checks its version and part number, then passes the same reader to
 * ExtractSubNodeDataFrmXml to fill the dictionary prepared by CreateDictionary.
 * WriteSubNodesToGraphNodes then copies that dictionary onto the node. Text left in the shared
 * exceptions field after either step, or any thrown exception, is shown in a message box and makes
 * the method return false; the reader is closed on every path after it is created.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Serilog;

using System.IO;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Utility;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class SubNode_Imex
    {
        /// <summary>
        /// Import the sub_node config file.
        /// </summary>
        public virtual bool ImportSubNodeConfigFile(string xmlfile, ADI_A2B_NODE nNode, A2bSdkEvents sdkEvents)
        {
            List<string> arNodes = new List<string>();

            /*Open the selected XML file.*/
            XmlTextReader reader = new XmlTextReader(xmlfile);
            // With no resolver, the reader does not fetch external resources such as DTDs
            // referenced by the file.
            reader.XmlResolver = null;
            Dictionary<string, string> dicSubNode = new Dictionary<string, string>();
            try 
            {
                CreateDictionary(ref dicSubNode);
                /*Extract Data*/
                while (reader.Read())
                {
                    reader.MoveToElement();

                    if ((reader.Name == "subnode_config") && (reader.NodeType == XmlNodeType.Element))
                    {
                        /* Validate the configuration file version number. If the version number
                         * unmatch then stop.  */
                        string strVersion = reader.GetAttribute("subnode_version");
                        // The version must equal the SDK's sub-node version exactly as a string;
                        // on a mismatch the method returns before any node field is changed.
                        if(strVersion != SdkVersion.s_SUBNODE_VERSION)
                        {
                            MessageBox.Show("This configuration file is older, please import the corresponding capability file", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                            return false;
                        }
                        /* Check part number with NODE PART NUMBER & Set */
                        string p_num = reader.GetAttribute("p_num");
                        // Only the four listed part numbers are accepted; any other value,
                        // including a missing attribute, fails.
                        dicSubNode["p_num"] = p_num;
                        dicSubNode["eeprom_magic"] = reader.GetAttribute("eeprom_magic");
                        if (p_num == "AD2410")
                            nNode.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2410;
                        else if (p_num == "AD2401")
                            nNode.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2401;
                        else if (p_num == "AD2402")
                            nNode.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2402;
                        else if (p_num == "AD2403")
                            nNode.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2403;
                        else
                        {
                            MessageBox.Show(" Please check part number.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                            return false;
                        }
                        // This always equals the SDK's sub-node version, since the same attribute
                        // was checked above.
                        nNode.Policy.sVersionNum = reader.GetAttribute("subnode_version");
                        // Leaving the loop here keeps the reader on subnode_config, so extraction
                        // continues from that point; if no such element exists, the loop ends at
                        // the end of the file and no error is reported here.
                        break;
                    }
                }

                // Clearing the field first means only messages from this import can cause a
                // failure.
                exceptions = "";
                /* Extract data from xml and write in dictionary */
                ExtractSubNodeDataFrmXml(ref dicSubNode, ref reader, sdkEvents);
                if(exceptions != "")
                {
                    MessageBox.Show(exceptions, "Invalid File", MessageBoxButtons.OK, MessageBoxIcon.Stop, sdkEvents);
                    return false;
                }
                arNodes.ToArray();
                /* Write data of dictionary in graphnodes*/
                WriteSubNodesToGraphNodes(dicSubNode, ref nNode, false, sdkEvents);
                // A failure here returns false, but the node's part number and version have
                // already been set.
                if(exceptions != "")
                {
                    MessageBox.Show(exceptions, "Invalid File", MessageBoxButtons.OK, MessageBoxIcon.Stop, sdkEvents);
                    return false;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.ToString(), sdkEvents);
                return false;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return true;
        }
    }
}
