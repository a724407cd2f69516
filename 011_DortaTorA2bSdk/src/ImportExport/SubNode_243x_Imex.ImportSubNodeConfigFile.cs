/*
 * Imports a sub node configuration from an XML file into an A2B node object. The method loads the
 * document and seeds a string dictionary from the node. It then copies the part number, node name,
 * version and power settings from the bit-field root element into the dictionary and the node
 * policy. It passes the dictionary to the reader and then to the writer for the node. Failures are
 * shown in message boxes routed through the SDK events object, and the method returns false
 * instead of throwing. The shared exceptions field gathers reader and writer errors.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Newtonsoft.Json;
using DortaTor.A2bSdk.Utility;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.A2bNode;


namespace DortaTor.A2bSdk.ImportExport
{
    public partial class SubNode_243x_Imex
    {
        public static Boolean ImportSubNodeConfigFile(String xmlfile, ADI_A2B_NODE nNode, A2bSdkEvents sdkEvents)
        {
            XmlDocument doc = new XmlDocument();
            // A null resolver keeps the loader from fetching external DTDs or entities named in
            // the file.
            doc.XmlResolver = null;
            // A missing or malformed file is reported rather than thrown to the caller.
            try
            {
                doc.Load(xmlfile);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString(), sdkEvents);
                return false;
            }
            XmlNode nAllBitFields;
            String partString=null;
            Dictionary<string, string> dictSchRegAttTable = new Dictionary<string, string>();
            try
            {
                CreateDictionary(ref dictSchRegAttTable, nNode);
                nAllBitFields = doc.SelectSingleNode(SchemaConstants.ALL_BITFIELDS);
                if (nAllBitFields != null)
                {
                    partString = nAllBitFields.Attributes[SchemaConstants.DEVICEPARTNUMBER].Value;
                    dictSchRegAttTable[SchemaConstants.DEVICEPARTNUMBER] = partString;
                    dictSchRegAttTable[SchemaConstants.NODENAME] = nAllBitFields.Attributes[SchemaConstants.NODENAME].Value;
                    // Only AD243x series part strings are accepted; for any other generation the
                    // file is rejected before any node policy field is set.
                    if (GraphUtility.GetGenFromPartString(partString) == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD243X_SERIES)
                    {
                        nNode.Policy.ePartNum = GraphUtility.GetPartFromString(partString);
                    }
                    else
                    {
                        MessageBox.Show("This file is not a Sub Node Configuration file." +
                            " Select a master file and try again","Import Error", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents); 
                        return false;
                    }
                    nNode.Policy.sVersionNum = nAllBitFields.Attributes[SchemaConstants.VERSION].Value;
                    dictSchRegAttTable[SchemaConstants.VERSION] = nNode.Policy.sVersionNum;
                    String LocalPowered = nAllBitFields.Attributes[SchemaConstants.LOCALPOWERED].Value;
                    if (LocalPowered != null)
                    {
                        // Any value other than the TRUE constant, for example "false" or "1", sets
                        // local power off.
                        nNode.Policy.bLocalPowered = (LocalPowered == SchemaConstants.TRUE) ? true : false;
                    }
                    // Convert.ToUInt16 throws on text that is not a number or lies outside 0 to
                    // 65535, such as "70000"; the outer catch reports it.
                    nNode.Policy.nHighPwrSwitchCfg = Convert.ToUInt16(
                        nAllBitFields.Attributes[SchemaConstants.HIGHPOWERCFG].Value);
                }

                // The field is cleared here so that both checks below see only errors from this
                // import.
                exceptions = "";
                ReadNCDFromXmlNode(ref dictSchRegAttTable, nAllBitFields, sdkEvents);
                if (exceptions != "")
                {
                    MessageBox.Show(exceptions, "Import Error", MessageBoxButtons.OK,
                        MessageBoxIcon.Stop, sdkEvents);
                    return false;
                }
                // The node is written only after reading raised no errors, and the second check
                // catches errors added while writing.
                WriteSubNodesToGraphNodes(dictSchRegAttTable, ref nNode, false, sdkEvents);
                if (exceptions != "")
                {
                    MessageBox.Show(exceptions, "Import Error", MessageBoxButtons.OK,
                        MessageBoxIcon.Stop, sdkEvents);
                    return false;
                }

            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString(), sdkEvents);
                return false;
            }
            return true;

        }
        
        
    }
}
