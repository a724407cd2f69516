/*
 * Imports a sub node configuration XML file into a node object and reports success as a bool. The
 * reader is advanced to the first A2B_BUS element, whose attributes are checked and copied into a
 * string dictionary and onto the node's policy. The same reader then continues through the rest of
 * the file with one of two extractors, chosen by node name, and the gathered dictionary is written
 * into the node by the matching writer. A shared exceptions string is cleared before extraction
 * and checked after each stage. A bad header, a non-empty exceptions value or a thrown exception
 * shows a message and returns false, and the finally block closes the reader.
 */
using System;
using System.Collections.Generic;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using System.Xml;
using DortaTor.A2bSdk.Utility;
using MessageBox = DortaTor.A2bSdk.Utility.MessageBox;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class SubNode_242x_Imex
    {

        public static bool ImportSubNodeConfigFile(String xmlfile, ADI_A2B_NODE nNode, A2bSdkEvents sdkEvents)
        {
            List<string> list_ImportedFiles = new List<string>();
            //Xml fromat
            XmlTextReader xmlreader = new XmlTextReader(xmlfile);
            // Setting the resolver to null stops external resources referenced by the document
            // from being resolved.
            xmlreader.XmlResolver = null;

            string nodename = null;
            Dictionary<string, string> xmlparserDict = new Dictionary<string, string>();
            try
            {
                // The dictionary is filled before any value is read from the file; the header
                // values below add or overwrite entries by key through the indexer.
                CreateDictionary(ref xmlparserDict);

                // import the xml
                while (xmlreader.Read())
                {
                    xmlreader.MoveToElement();
                    // Only the first A2B_BUS element is handled; the break leaves the reader there
                    // so extraction resumes from that point in the file.
                    if (xmlreader.Name == "A2B_BUS" && xmlreader.NodeType == XmlNodeType.Element)
                    {
                        // GetAttribute returns null for a missing attribute, so a file without
                        // MASTER_MODEL is rejected here too.
                        if (xmlreader.GetAttribute("MASTER_MODEL") != "AD242X_AD243X_SUBNODE")
                        {
                            MessageBox.Show("Invalid sub node configuration file ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                            return false;
                        }

                        nodename = xmlreader.GetAttribute("NODE");
                        xmlparserDict["NODE"] = nodename;
                        xmlparserDict["DISCOVERY_ADDR"] = xmlreader.GetAttribute("DISCOVERY_ADDR");
                        string  s_LocalPowered = xmlreader.GetAttribute("LOCAL_POWERED");
                        // An absent or empty attribute leaves the existing flag unchanged; the
                        // comparison is case sensitive, so "yes" sets it to false.
                        if (!string.IsNullOrEmpty(s_LocalPowered))
                            nNode.Policy.bLocalPowered = s_LocalPowered == "YES";

                        // Several 28xx names share a part number with their 24xx counterpart; for
                        // example, "AD2821N" sets AD2421. A missing NODE attribute or an unknown
                        // name falls through to the rejection at the end.
                        if (nodename == "AD2425W" || nodename == "AD2825W")
                            nNode.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425;
                        else if (nodename == "AD2421N" || nodename == "AD2821N")
                            nNode.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2421;
                        else if (nodename == "AD2422W" || nodename == "AD2822W")
                            nNode.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2422;
                        else if (nodename == "AD2423W")
                            nNode.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2423;
                        else if (nodename == "AD2428W")
                            nNode.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428;
                        else if (nodename == "AD2426W")
                            nNode.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2426;
                        else if (nodename == "AD2427N")
                            nNode.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2427;
                        else if (nodename == "AD2420N")
                            nNode.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2420;
                        else if (nodename == "AD2327W")
                            nNode.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2327;
                        else if (nodename == "AD2328N")
                            nNode.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328;
                        else
                        {
                            MessageBox.Show("Invalid node ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                            return false;
                        }
                        nNode.Policy.sVersionNum = xmlreader.GetAttribute("VERSION");
                        break;
                    }
                }

                // Still null here only when the file contained no A2B_BUS element.
                if (nodename == null)
                {
                    MessageBox.Show("Invalid sub node configuration file ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                    return false;
                }

                // Cleared before extraction because the extract and write steps report problems
                // through this field; a value left over from an earlier import would otherwise
                // fail this one.
                exceptions = "";
                // Only "AD2825W" takes the AD241x path; every other accepted name, including
                // "AD2425W", uses the general extractor.
                if (nodename == "AD2825W")
                {
                    ExtractSubNodeDataFrm_AD241x_Xml(ref xmlparserDict, ref xmlreader, sdkEvents);
                }
                else
                {
                    ExtractSubNodeDataFrmXml(ref xmlparserDict, ref xmlreader, sdkEvents);
                }

                if (exceptions != "")
                {
                    MessageBox.Show(exceptions, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Stop, sdkEvents);
                    return false;
                }

                list_ImportedFiles.ToArray();

                if (nodename == "AD2825W")
                {
                    MessageBox.Show("In the current release,\nI2S/TDM mapping registers read from AD241x-AD282x Target subnode configuration files are saved in the configuration C files (under .\\src\\build\\app or .\\src\\build\\platform\\common).\nUsing section 9.8(Multi-channel mapping via control register) of the 'AD2428 A2B Transceiver' as reference, the to-be-updated I2S/TDM mapping registers can be manually set in the configuration file.", "Info", MessageBoxButtons.OK, MessageBoxIcon.Warning, sdkEvents);
                    WriteSubNodesToGraphNodesFromAD241x(xmlparserDict, ref nNode, sdkEvents);
                }
                else
                {
                    WriteSubNodesToGraphNodes(xmlparserDict, ref nNode, false, sdkEvents);
                }
                // A failure here comes after the header step and the writer have already changed
                // nNode, so false does not mean the node is untouched.
                if (exceptions != "")
                {
                    MessageBox.Show(exceptions, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Stop, sdkEvents);
                    return false;
                }
            }
            catch (Exception ex)
            {
                // ex.ToString() includes the exception type and stack trace, not just the message.
                MessageBox.Show(ex.ToString(), sdkEvents);
                return false;
            }
            finally
            {
                if (xmlreader != null)
                    xmlreader.Close();
            }

            // Reached only when the header was valid and both stages left exceptions empty.
            return true;
        }
    }
}
