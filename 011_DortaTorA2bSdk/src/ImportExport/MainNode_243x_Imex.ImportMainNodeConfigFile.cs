/*
 * Imports a main node's settings from an XML file into an ADI_A2B_NODE. It loads the document,
 * seeds a string dictionary from the node with CreateDictionary, and then overwrites entries from
 * attributes of the first Node/NodesMainInfo element, writing some values straight into
 * nNode.Policy. The part number must be main-node capable and in the AD243x series, or the import
 * stops. ReadMainNodeNCDFromXmlNode then adds more entries, and UpdateMainNode applies the
 * dictionary to the node. Both can leave text in the class-level exceptions string, which is
 * checked after each call. Every failure is shown through MessageBox with sdkEvents and returns
 * false.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Utility;
using DortaTor.A2bSdk.A2bNode;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class MainNode_243x_Imex
    {

        public static bool ImportMainNodeConfigFile(string xmlfile, ADI_A2B_NODE nNode, A2bSdkEvents sdkEvents)
        {
            List<string> errors = new List<string>();
            XmlDocument xmlDoc = new XmlDocument();

            XmlNode xnRootNodesMainInfo;
            string sPartNum = null;

            Dictionary<string, string> dictionary = new Dictionary<string, string>();

            try
            {
                // A missing or malformed file is reported by the catch below.
                xmlDoc.Load(xmlfile);
                // The dictionary starts from the node's current values, so the assignments below
                // add or replace only the keys read from the file.
                CreateDictionary(ref dictionary, nNode);

                // The XPath matches NodesMainInfo under a Node element at any depth, and only the
                // first match is used; if none exists, the NONODESINFO message is shown.
                xnRootNodesMainInfo = xmlDoc.SelectSingleNode("//Node/NodesMainInfo");
                if (xnRootNodesMainInfo != null)
                {
                    // Part number
                    sPartNum = xnRootNodesMainInfo.Attributes["PartNum"].Value;
                    dictionary["PartNum"] = sPartNum;

                    // Node Name
                    nNode.Policy.NodeName = xnRootNodesMainInfo.Attributes["NodeName"].Value;
                    dictionary["NodeName"] = nNode.Policy.NodeName;

                    // Check if the Main Node part selected is indeed a Main Node and extract the part no.
                    ADI_A2B_PRODUCT_GEN genOfpartString = GraphUtility.GetGenFromPartString(sPartNum);
                    // Both tests must pass; the else branch uses the generation alone to pick
                    // between a wrong-series message and a not-main-node message.
                    if (GraphUtility.CheckIfMainNodeCapable(sPartNum) && (genOfpartString == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD243X_SERIES))
                    {
                        nNode.Policy.ePartNum = GraphUtility.GetPartFromString(sPartNum);
                        switch (nNode.Policy.ePartNum)
                        {
                            case ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2435:
                                break;

                            case ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2433:
                                break;

                            case ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2431:
                                break;

                            case ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2432:
                                break;

                            case ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430:
                                break;

                            case ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2438:
                                break;

                            case ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2437:
                                break;

                            default:
                                break;
                        }
                    }
                    else
                    {
                        if (genOfpartString != ADI_A2B_PRODUCT_GEN.ADI_A2B_AD243X_SERIES)
                        {
                            MessageBox.Show(Resource.PVTNODEIMPORT, Resource.IMPORT, MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                        }
                        else
                        {
                            MessageBox.Show(Resource.IMPORTPRODUCTERROR, Resource.IMPORT, MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                        }
                        return false;
                    }

                    // Node Firmware Version
                    nNode.Policy.sVersionNum = xnRootNodesMainInfo.Attributes["FirmwareVersion"].Value;
                    dictionary["FirmwareVersion"] = nNode.Policy.sVersionNum;

                    // Node Bus Downstream Power Type (local or full power)
                    exceptions = "";
                    // The exceptions string is cleared just above, so text left from an earlier
                    // run cannot abort this import.
                    string strFullPowered = xnRootNodesMainInfo.Attributes["UpstreamPower"].Value;
                    if (strFullPowered != null)
                    {
                        // Only the exact, case-sensitive text "Full" sets bLocalPowered to true;
                        // any other value, such as "Local", sets it to false.
                        nNode.Policy.bLocalPowered = (strFullPowered == "Full") ? true : false;
                    }

                    // Non-numeric text, or a value outside 0 to 65535, throws here and is reported
                    // by the catch.
                    nNode.Policy.nHighPwrSwitchCfg = Convert.ToUInt16(xnRootNodesMainInfo.Attributes["PwrSwitch"].Value);

                    ReadMainNodeNCDFromXmlNode(ref dictionary, xnRootNodesMainInfo, sdkEvents);
                    // Now show the user all the Exceptions accumulated
                    if (exceptions != "")
                    {
                        // Returning here skips UpdateMainNode, but the fields already written to
                        // nNode.Policy above keep their new values.
                        MessageBox.Show(exceptions, Resource.IMPORTCONFIG, MessageBoxButtons.OK, MessageBoxIcon.Stop, sdkEvents);
                        return false;
                    }

                    string[] errArray = errors.ToArray();

                    // UpdateMainNode receives nNode by reference and applies the merged dictionary
                    // to it.
                    UpdateMainNode(dictionary, ref nNode, sdkEvents);
                    // Now show the user all the Exceptions accumulated
                    if (exceptions != "")
                    {
                        MessageBox.Show(exceptions, Resource.IMPORT, MessageBoxButtons.OK, MessageBoxIcon.Stop, sdkEvents);
                        return false;
                    }
                }
                else
                {
                    MessageBox.Show(Resource.NONODESINFO, Resource.IMPORT, MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                    return false;
                }
            }
            catch (Exception ex)
            {
                // ex.ToString() shows the exception type, message and stack trace.
                MessageBox.Show(ex.ToString(), sdkEvents);
                return false;
            }
            // True is reached only after the part check and both exceptions checks have passed.
            return true;
        }

    }
}
