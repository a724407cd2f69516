/*
 * Imports an A2B bus configuration XML file into an in-memory node graph. If the graph already
 * holds main nodes, the file is checked against them and they are updated in place; if not, a new
 * topology is built from the file. One forward-only XmlTextReader walks the file in a fixed order:
 * the main node count, then for each main node its sub node count, its own data, its sub nodes and
 * its register properties, then the network policy, the peripheral count and one run of attributes
 * per peripheral. Register data for each node goes to a helper chosen by product generation (241x,
 * 242x or 243x), and all the helpers share one dictionary. The 243x helpers read from a separately
 * loaded XmlDocument instead of the reader. The target properties object is put back into the
 * graph last, the stream configuration is then imported from the same file, and failures come back
 * as appended error text, with a run that reaches the end returning it empty.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;

using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.ImportExport;
using DortaTor.A2bSdk.RegModel;
using System.Collections.Generic;
using System.Globalization;

namespace DortaTor.A2bSdk.Utility
{
    public static partial class ExportImportUtility
    {
        //get infor from xml, if success return "", if fail return string throw error information
        public static String ImportBusConfigFile(String xmlFilename, ref ArrayList A2BGraph,
            ref UInt32 nMainNodeI2CAddr, ref List<ADI_A2B_STREAM> StreamInfo, ref String a2bInterface, A2bSdkEvents sdkEvents,
            ref ADI_A2B_STREAM_SETTINGS StreamSettings, ref List<ADI_A2B_TUNNEL_STREAM> TunnelList)
        {
            // Selects the mode used throughout. False checks the file against the main and sub
            // nodes already in A2BGraph and edits them. True creates new node objects and inserts
            // each one into the graph once it is complete.
            Boolean bNewTopology = false; // Old/New Graph
            // Every failing check appends its message here and returns it at once, so the text
            // normally holds a single error plus any prefix gathered before it.
            String sErrorInUserCfg = String.Empty;
            // Shared by every node import below. Each generation helper's CreateDictionary
            // prepares it, the node's data is read into it, and then it is written into the node.
            // Whatever the last node import leaves in it is read again later for peripheral names.
            Dictionary<String, String> mNCDDictionary = new Dictionary<String, String>();
            // nFound counts the main nodes already in the graph.
            int nFound = 0;
            // Holds the graph positions of the existing main nodes in graph order. It has room for
            // four, so a fifth main node throws IndexOutOfRangeException during the scan, which
            // runs before the try block.
            int[] nFoundIndex = new int[4];
            // Search for index of Main node in queried graph
            if (A2BGraph == null)
            {
                // With no graph there is nothing to compare against or insert into, so the user
                // gets a message box and the method returns before the file is opened.
                MessageBox.Show("No Node in Graph", "Error in reading User configuration", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                return sErrorInUserCfg;
            }

            // This function relies on the graph to be initialized already .. which means there alteast should be 1 node present in the graph#

            sErrorInUserCfg = "";
            // Runs before the main nodes are scanned and before their sub node counts are compared
            // with the file, so any change it makes to the graph's nodes is already in place for
            // those checks.
            GraphUtility.UpdateSubNodesConnectedToMainNode(A2BGraph, false);

            for (int i = 0; i < A2BGraph.Count; i++)
            {
                // Only ADI_A2B_NODE entries of main node type are recorded. The is test skips
                // other graph entries, such as the target properties object.
                if (A2BGraph[i] is ADI_A2B_NODE && ((ADI_A2B_NODE)A2BGraph[i]).eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE)
                {
                    nFoundIndex[nFound++] = i;
                }
            }

            // A graph without any main node counts as empty, so the file defines a new topology
            // instead of being checked against one.
            if (nFound == 0)
            {
                bNewTopology = true;
            }

            // Create a new XmlTextReader based on the argument passed (in this case, pathname)
            byte bNumMainNodes = 0;
            // Advances through nFoundIndex as each main node element in the file is matched to the
            // next existing main node.
            int nTmp = 0;
            // Reset for every main node section. It sets both the sub node loop bound and the
            // count stored on the main node.
            byte bNumSubNodes = 0;
            // One forward-only reader serves the whole import. Each section below starts where the
            // previous one stopped, so reordering the reading loops would make them consume the
            // wrong elements.
            XmlTextReader reader = new XmlTextReader(xmlFilename);
            // With no resolver, the reader does not fetch external entities or DTDs that the file
            // references.
            reader.XmlResolver = null;
            // All file reading runs inside this try. Parse errors and missing attributes become
            // error text, and the finally closes the reader on every return below.
            try
            {
                // keep reading the Xml File
                while (reader.Read())
                {
                    // Returns the reader to the owning element if it sits on an attribute, so the
                    // name and type tests below see the element itself.
                    reader.MoveToElement();

                    // If we've found the NumMainNodes node, remember it and grab the next node (NumTotalNodes).
                    if (reader.Name == ADI_A2B_XML.sNUMMAINNODES && reader.NodeType == XmlNodeType.Element)
                    {
                        // The main node count comes from this element's count attribute.
                        // byte.Parse throws for text that is not a number from 0 to 255, and the
                        // outer catch reports it.
                        string attrib = reader.GetAttribute(ADI_A2B_XML.sCOUNT);

                        if (attrib == null)
                        {
                            sErrorInUserCfg += "Number Of Main nodes info not found in configuration file";
                            return sErrorInUserCfg;// Count not found
                        }

                        // Since we found it, set the nNumMainNodes

                        bNumMainNodes = byte.Parse(attrib);

                        // The IOR-enabled count must be present, but its value is not used here.
                        attrib = reader.GetAttribute(ADI_A2B_XML.sNUM_IOR_ENABLED_MAINNODES);
                        if (attrib == null)
                        {
                            sErrorInUserCfg += "Number Of IOR Enabled Main nodes attribute not found in configuration file";
                            return sErrorInUserCfg; // Count not found
                        }
                        // Stops at the first count element. If there is none, the reader reaches
                        // end of file with bNumMainNodes still 0: an existing graph then fails the
                        // check below, and a new topology reads no main nodes.
                        break;
                    }
                }

                // if existing graph, check main node numbers
                if (bNewTopology == false)
                {
                    // An existing graph needs a non-zero count in the file equal to the number of
                    // main nodes found. For example, a graph with 2 main nodes rejects a file that
                    // declares 1 or 0.
                    if (!((bNumMainNodes != 0) && (nFound == bNumMainNodes)))
                    {
                        sErrorInUserCfg += "Main node number is different with current graph main node number, please click topology and update \r\nTo know more about topology details, please use help";// Count doesn't match
                        return sErrorInUserCfg;
                    }
                }
                else
                {
                    // In new-topology mode the loop bound comes from the file rather than from the
                    // graph.
                    nFound = bNumMainNodes; /* if not gpMainNode, use bNumMainNodes as main node number */
                }

                // Each pass consumes one main node's section in file order: its sub node count,
                // its main node element, its sub nodes, then its register properties up to the bus
                // I2C address.
                for (int nMainNodeCount = 0; nMainNodeCount < nFound; nMainNodeCount++)
                {
                    // Next we have to read the SubNode Count
                    while (reader.Read())
                    {
                        // Only start elements match here. The scan stops at the first count
                        // element after the reader's current position.
                        if (reader.Name == ADI_A2B_XML.sNUMSUBNODES && reader.NodeType == XmlNodeType.Element)
                        {
                            // The sub node count is read from the sNUM_IOR_ENABLED_MAINNODES
                            // attribute of the sNUMSUBNODES element and parsed as a byte.
                            string attrib = reader.GetAttribute(ADI_A2B_XML.sNUM_IOR_ENABLED_MAINNODES);
                            if (attrib == null)
                            {
                                sErrorInUserCfg += "Number Of Sub nodes not found in configuration file";
                                return sErrorInUserCfg;// Count not found
                            }

                            bNumSubNodes = byte.Parse(attrib);
                            break;
                        }
                    }

                    // Cleared for each main node. In existing mode they are taken from the graph;
                    // in new mode they are created below.
                    ADI_A2B_NODE objMainNode = null;
                    ADI_A2B_NODE objSubNode = null;

                    // A new main node gets its type now and its ID when its element is read. It
                    // enters the graph only after its sub nodes and properties have been read.
                    if (bNewTopology == true)
                    {
                        // Complete creating the main node first before creating its subnodes
                        objMainNode = new ADI_A2B_NODE();
                        ((ADI_A2B_NODE)objMainNode).eType = ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE;
                    }

                    // Skips ahead to this section's main node element. The break after a
                    // successful import ends the scan, and an error returns from the method.
                    while (reader.Read())
                    {
                        // update main node general information
                        if (reader.Name == ADI_A2B_XML.sMAINNODE && reader.NodeType == XmlNodeType.Element)
                        {
                            // The generation decides which helper parses this node's data. For a
                            // new node it comes from the part string; for an existing node it
                            // comes from the node's own eGen.
                            ADI_A2B_PRODUCT_GEN eMainNodeGen;
                            if (bNewTopology == false)
                            {
                                // File main nodes map to graph main nodes by order: the k-th main
                                // node element in the file is paired with the k-th main node found
                                // in the graph scan.
                                objMainNode = (ADI_A2B_NODE)A2BGraph[nFoundIndex[nTmp++]];

                                // A missing part attribute, or one naming the codec
                                // sPART_ADAU1978 instead of a transceiver, is rejected.
                                if (reader.GetAttribute(ADI_A2B_XML.sATTR_PART) == null
                                    || reader.GetAttribute(ADI_A2B_XML.sATTR_PART) == ADI_A2B_XML.sPART_ADAU1978)
                                {
                                    sErrorInUserCfg = sErrorInUserCfg + "Incorrect Node Part Number specified with Node ID: " + ((ADI_A2B_NODE)objMainNode).nID.ToString() + ". Please check the configuration file.";
                                    return sErrorInUserCfg;
                                }

                                String sNodeName = "";
                                // The high byte of nID chooses the label used in the error
                                // message. For example, nID 0x0102 has high byte 1 and low byte 2,
                                // giving "Main Node 2 (sub bus)", while 0x0002 gives "Main Node
                                // 2".
                                if ((((ADI_A2B_NODE)objMainNode).nID & 0xFF00) >> 8 == 0)
                                {
                                    sNodeName = sNodeName + "Main Node " + (((ADI_A2B_NODE)objMainNode).nID & 0xFF).ToString();
                                }
                                else
                                {
                                    sNodeName = sNodeName + "Main Node " + (((ADI_A2B_NODE)objMainNode).nID & 0xFF).ToString() + " (sub bus)";
                                }

                                // An existing main node must already have exactly as many
                                // connected sub nodes as the file declares. A graph node with 3
                                // sub nodes rejects a file that lists 4.
                                if (((ADI_A2B_NODE)objMainNode).nNumSubNodesContdToMainNode != bNumSubNodes)
                                {
                                    // Error: Mismatch in the number of subnodes connect to main node ...
                                    sErrorInUserCfg += "Error occurred while extracting Connected SubNodes Information for " + sNodeName +
                                        ".\r\nNumber of SubNodes extracted from file is different from the number in the graph.";
                                    return sErrorInUserCfg;
                                }
                            }
                            else
                            {
                                // IDs are hex with a two-character prefix that Substring(2)
                                // removes, because AllowHexSpecifier accepts only bare hex digits:
                                // "0x0100" parses to 256. A missing attribute throws
                                // NullReferenceException, which the outer catch reports.
                                UInt16 nDevAddr = UInt16.Parse(reader.GetAttribute(ADI_A2B_XML.sATTR_ID).Substring(2), NumberStyles.AllowHexSpecifier);
                                ((ADI_A2B_NODE)objMainNode).nID = nDevAddr;

                                // The source ID is parsed the same way and stored as
                                // nA2BSrcNodeID.
                                UInt16 nSrcAddr = UInt16.Parse(reader.GetAttribute(ADI_A2B_XML.sATTR_SRCID).Substring(2), NumberStyles.AllowHexSpecifier);
                                ((ADI_A2B_NODE)objMainNode).nA2BSrcNodeID = nSrcAddr;
                            }

                            ((ADI_A2B_NODE)objMainNode).Policy.bLocalPowered = ((reader.GetAttribute(ADI_A2B_XML.sPOWERED) == ADI_A2B_XML.sTRUE) ? true : false);
                            ((ADI_A2B_NODE)objMainNode).Policy.nHighPwrSwitchCfg = Convert.ToUInt16(reader.GetAttribute(ADI_A2B_XML.sHIGH_PWR_SWITCH_CFG));

                            // In the lines above, a missing powered attribute, or any value other
                            // than sTRUE, leaves bLocalPowered false, and Convert.ToUInt16 turns a
                            // missing high-power switch attribute into 0. The part string is then
                            // read again for the capability check.
                            string sMainNodePartNum = reader.GetAttribute(ADI_A2B_XML.sATTR_PART);
                            // The ArgumentException catch at the end of this block turns such an
                            // exception, thrown anywhere inside it, into a part number error.
                            try
                            {
                                // A part that is not main-node capable is rejected before any
                                // register data is read.
                                if (GraphUtility.CheckIfMainNodeCapable(sMainNodePartNum) == true)
                                {
                                    ((ADI_A2B_NODE)objMainNode).Policy.ePartNum = GraphUtility.GetPartFromString(sMainNodePartNum);

                                    // Get Product Generation from Part String
                                    if (bNewTopology)
                                    {
                                        eMainNodeGen = GraphUtility.GetGenFromPartString(sMainNodePartNum);
                                    }
                                    else
                                    {
                                        // An existing node keeps its own generation, so the check
                                        // below rejects a file whose part belongs to another
                                        // generation. For a new node both values come from the
                                        // same string and always agree.
                                        eMainNodeGen = ((ADI_A2B_NODE)objMainNode).eGen;
                                    }
                                }
                                else
                                {
                                    sErrorInUserCfg += "Incorrect Main Node Part Number specified";
                                    return sErrorInUserCfg;
                                }

                                // the product generation of the node must match the part number imported
                                if (eMainNodeGen != GraphUtility.GetGenFromPartString(sMainNodePartNum))
                                {
                                    // if they are different, throw error will cause issues in other parts of the code
                                    sErrorInUserCfg += "Incorrect Main Node Part Number specified";
                                    return sErrorInUserCfg;
                                }

                                ((ADI_A2B_NODE)objMainNode).nNumSubNodesContdToMainNode = (byte)bNumSubNodes;

                                // Each case clears its helper's exception text, prepares the
                                // shared dictionary, reads the node's data and writes the
                                // dictionary into the node. A generation without a case reads
                                // nothing and leaves the dictionary as it was.
                                switch (eMainNodeGen)
                                {
                                    case ADI_A2B_PRODUCT_GEN.ADI_A2B_AD241X_SERIES:
                                        // The exception text is static, so it is cleared before
                                        // each read. Otherwise text left by an earlier node would
                                        // stop this one.
                                        MainNode_Imex.exceptions = "";
                                        MainNode_Imex.CreateDictionary(ref mNCDDictionary);
                                        // The helper gets this method's reader by ref, so it reads
                                        // from the reader's current position in the file.
                                        MainNode_Imex.ReadMainNodeNCDFromXml(ref mNCDDictionary, ref reader, sdkEvents);

                                        // Any text the helper records ends the import. That text
                                        // is returned after the error text gathered so far, and
                                        // the node is not updated.
                                        if (MainNode_Imex.exceptions != "")
                                        {
                                            return sErrorInUserCfg + MainNode_Imex.exceptions;
                                        }

                                        //write content to structure
                                        MainNode_Imex.UpdateMainNode(mNCDDictionary, ref objMainNode);
                                        break;

                                    case ADI_A2B_PRODUCT_GEN.ADI_A2B_AD242X_SERIES:
                                        MainNode_242x_Imex.exceptions = "";
                                        MainNode_242x_Imex.CreateDictionary(ref mNCDDictionary);
                                        MainNode_242x_Imex.ReadMainNodeNCDFromXml(ref mNCDDictionary, ref reader, sdkEvents);
                                        if (MainNode_242x_Imex.exceptions != "")
                                        {
                                            return sErrorInUserCfg + MainNode_242x_Imex.exceptions;
                                        }

                                        //write content to structure
                                        MainNode_242x_Imex.UpdateMainNode(mNCDDictionary, ref objMainNode, sdkEvents);
                                        break;

                                    case ADI_A2B_PRODUCT_GEN.ADI_A2B_AD243X_SERIES:
                                        MainNode_243x_Imex.exceptions = "";
                                        // The 243x dictionary is prepared with the node passed in,
                                        // unlike the older generations.
                                        MainNode_243x_Imex.CreateDictionary(ref mNCDDictionary, (ADI_A2B_NODE)objMainNode);

                                        // The 243x data is read from a second, fully loaded copy
                                        // of the file, not from the streaming reader, so the
                                        // reader does not move for this node.
                                        XmlDocument xmlDoc = new XmlDocument();
                                        // The resolver is cleared before Load, as for the reader,
                                        // so external references are not fetched.
                                        xmlDoc.XmlResolver = null;
                                        xmlDoc.Load(xmlFilename);
                                        // SelectSingleNode returns the first element that matches
                                        // the graph and main node path.
                                        XmlNode xMainNode = xmlDoc.SelectSingleNode(ADI_A2B_XML.sGRAPH + "/" + ADI_A2B_XML.sMAINNODE);

                                        MainNode_243x_Imex.ReadMainNodeNCDFromXmlNode(ref mNCDDictionary, xMainNode, sdkEvents);
                                        MainNode_243x_Imex.UpdateMainNode(mNCDDictionary, ref objMainNode, sdkEvents);
                                        break;
                                }

                                // update the register 0xE2 and 0xE3 based on main node version                            
                                if (mNCDDictionary[ADI_A2B_XML.sVERSION] == ADI_A2B_XML.sANY)
                                {
                                    ((ADI_A2B_NODE)objMainNode).Policy.sVersionNum = mNCDDictionary[ADI_A2B_XML.sVERSION];
                                }
                                else
                                {
                                    // Unless the version is sANY, it is hex with a two-character
                                    // prefix. The digits are parsed, formatted with sFORMAT_0 and
                                    // split after the first character with sDECIMAL_SEP. For
                                    // example, if "0x10" parses to 16 and formats as "16", the
                                    // stored version is "1", the separator, then "6". A missing
                                    // key throws KeyNotFoundException, which the outer catch
                                    // reports.
                                    String temp_str = mNCDDictionary[ADI_A2B_XML.sVERSION].Substring(2);

                                    // If the formatted value has one character, the part after the
                                    // separator is empty, because Substring(1) of a one-character
                                    // string is empty.
                                    temp_str = int.Parse(temp_str, NumberStyles.HexNumber).ToString(ADI_A2B_XML.sFORMAT_0);
                                    ((ADI_A2B_NODE)objMainNode).Policy.sVersionNum = temp_str.Substring(0, 1) + ADI_A2B_XML.sDECIMAL_SEP + temp_str.Substring(1);
                                }

                                // Ends the scan for the main node element. It is reached only
                                // after the node's data was imported without error.
                                break;
                            }
                            catch (ArgumentException e)
                            {
                                // Only ArgumentException is caught here. Other exceptions go to
                                // the outer catch, which returns their full text.
                                sErrorInUserCfg += "Incorrect Main Node Part Number specified. \n Details: " + e.Message;
                                return sErrorInUserCfg;
                            }
                        }
                    }

                    // Expecting SubNodes Now
                    for (int j = 0; j < bNumSubNodes; j++)
                    {
                        // Each pass handles one sub node. In new mode a new node is created every
                        // pass and appended to the graph at the end of that pass.
                        if (bNewTopology == true)
                        {
                            objSubNode = new ADI_A2B_NODE();
                            objSubNode.eType = ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE;
                        }

                        while (reader.Read())
                        {
                            // Sub node entries are recognised by the same element name as the main
                            // node, sMAINNODE, and are taken in file order.
                            if (reader.Name == ADI_A2B_XML.sMAINNODE && reader.NodeType == XmlNodeType.Element)
                            {
                                if (bNewTopology == false)
                                {
                                    int nIdxToSrcRegs;

                                    // In existing mode only the ID is read from the file. It picks
                                    // the matching graph sub node, whose stored source ID is kept.
                                    UInt16 nDevAddr = UInt16.Parse(reader.GetAttribute(ADI_A2B_XML.sATTR_ID).Substring(2), NumberStyles.AllowHexSpecifier);

                                    // An ID with no matching sub node in the graph ends the
                                    // import.
                                    if (GraphUtility.adi_a2b_getSubNodeIndex(A2BGraph, nDevAddr, out nIdxToSrcRegs))
                                    {
                                        objSubNode = (ADI_A2B_NODE)A2BGraph[nIdxToSrcRegs];
                                    }
                                    else
                                    {
                                        sErrorInUserCfg = sErrorInUserCfg + "Incorrect Node ID specified: " + nDevAddr.ToString() + ". Please check the configuration file.";
                                        return sErrorInUserCfg;
                                    }
                                }
                                else if (bNewTopology == true)
                                {
                                    // In new mode the ID and source ID are parsed from hex after
                                    // the two-character prefix is removed, as for the main node.
                                    UInt16 nDevAddr = UInt16.Parse(reader.GetAttribute(ADI_A2B_XML.sATTR_ID).Substring(2), NumberStyles.AllowHexSpecifier);
                                    objSubNode.nID = nDevAddr;

                                    UInt16 nSrcAddr = UInt16.Parse(reader.GetAttribute(ADI_A2B_XML.sATTR_SRCID).Substring(2), NumberStyles.AllowHexSpecifier);
                                    objSubNode.nA2BSrcNodeID = nSrcAddr;
                                }
                                // As for the main node, a missing powered attribute leaves
                                // bLocalPowered false and a missing high-power switch attribute
                                // gives 0.
                                objSubNode.Policy.bLocalPowered = ((reader.GetAttribute(ADI_A2B_XML.sPOWERED) == ADI_A2B_XML.sTRUE) ? true : false);
                                objSubNode.Policy.nHighPwrSwitchCfg = Convert.ToUInt16(reader.GetAttribute(ADI_A2B_XML.sHIGH_PWR_SWITCH_CFG));

                                // This part check runs after the ID and power fields are set, so a
                                // rejected part still leaves those fields changed on an existing
                                // sub node.
                                if ((reader.GetAttribute(ADI_A2B_XML.sATTR_PART) == null)
                                    || reader.GetAttribute(ADI_A2B_XML.sATTR_PART) == ADI_A2B_XML.sPART_ADAU1978)
                                {
                                    sErrorInUserCfg = sErrorInUserCfg + "Incorrect Node Part Number specified with Node ID: " + objSubNode.nID.ToString() + ". Please check the configuration file.";
                                    return sErrorInUserCfg;
                                }
                                else
                                {
                                    String spartnumber = reader.GetAttribute(ADI_A2B_XML.sATTR_PART);
                                    try
                                    {
                                        ADI_A2B_PRODUCT_GEN eSubNodeGen;
                                        // Unlike the main node path, there is no main-node-capable
                                        // check. The part only has to parse and, for an existing
                                        // node, match the node's generation.
                                        objSubNode.Policy.ePartNum = GraphUtility.GetPartFromString(spartnumber);

                                        // Get Product Generation from Part String
                                        if (bNewTopology)
                                        {
                                            eSubNodeGen = GraphUtility.GetGenFromPartString(spartnumber);
                                        }
                                        else
                                        {
                                            eSubNodeGen = objSubNode.eGen;
                                        }

                                        // An existing sub node's stored generation must equal the
                                        // part string's generation. For a new node both come from
                                        // the same string.
                                        if (eSubNodeGen != GraphUtility.GetGenFromPartString(spartnumber))
                                        {
                                            // if they are different, throw error will cause issues in other parts of the code
                                            sErrorInUserCfg += "Incorrect Main Node Part Number specified";
                                            return sErrorInUserCfg;
                                        }

                                        // Same pattern as the main node switch. The sub node
                                        // helpers also get bNewTopology when they write the
                                        // dictionary into the node.
                                        switch (eSubNodeGen)
                                        {
                                            case ADI_A2B_PRODUCT_GEN.ADI_A2B_AD241X_SERIES:
                                                SubNode_Imex.exceptions = "";
                                                SubNode_Imex.CreateDictionary(ref mNCDDictionary);
                                                // Reads from the shared reader at its current
                                                // position, right after this sub node's element.
                                                SubNode_Imex.ExtractSubNodeDataFrmXml(ref mNCDDictionary, ref reader, sdkEvents);
                                                if (SubNode_Imex.exceptions != "")
                                                {
                                                    return sErrorInUserCfg + SubNode_Imex.exceptions;
                                                }
                                                SubNode_Imex.WriteSubNodesToGraphNodes(mNCDDictionary, ref objSubNode, bNewTopology, sdkEvents);
                                                break;

                                            case ADI_A2B_PRODUCT_GEN.ADI_A2B_AD242X_SERIES:
                                                SubNode_242x_Imex.exceptions = "";
                                                SubNode_242x_Imex.CreateDictionary(ref mNCDDictionary);
                                                SubNode_242x_Imex.ExtractSubNodeDataFrmXml(ref mNCDDictionary, ref reader, sdkEvents);
                                                if (SubNode_242x_Imex.exceptions != "")
                                                {
                                                    return sErrorInUserCfg + SubNode_242x_Imex.exceptions;
                                                }
                                                SubNode_242x_Imex.WriteSubNodesToGraphNodes(mNCDDictionary, ref objSubNode, bNewTopology, sdkEvents);
                                                break;

                                            case ADI_A2B_PRODUCT_GEN.ADI_A2B_AD243X_SERIES:
                                                SubNode_243x_Imex.exceptions = "";
                                                // The 243x sub node dictionary is prepared with the
                                                // node itself.
                                                SubNode_243x_Imex.CreateDictionary(ref mNCDDictionary, objSubNode);

                                                // A full copy of the file is loaded again for every
                                                // 243x sub node, with its resolver cleared as well.
                                                XmlDocument xmlDoc = new XmlDocument();
                                                xmlDoc.XmlResolver = null;
                                                xmlDoc.Load(xmlFilename);
                                                // The 243x data is read from the document by
                                                // position j under the sub node list, not from the
                                                // streaming reader. XPath positions count from 1.
                                                XmlNode xSubNode = xmlDoc.SelectSingleNode(ADI_A2B_XML.sGRAPH + "/" + ADI_A2B_XML.sSUBNODELIST + "/" + ADI_A2B_XML.sSUBNODE + string.Format(@"[{0}]", j + 1) + "/" + ADI_A2B_XML.sNCD_CONFIG_DATA);

                                                SubNode_243x_Imex.ReadNCDFromXmlNode(ref mNCDDictionary, xSubNode, sdkEvents);
                                                SubNode_243x_Imex.WriteSubNodesToGraphNodes(mNCDDictionary, ref objSubNode, bNewTopology, sdkEvents);
                                                break;
                                        }

                                        if (mNCDDictionary[ADI_A2B_XML.sVERSION] == ADI_A2B_XML.sANY)
                                        {
                                            objSubNode.Policy.sVersionNum = mNCDDictionary[ADI_A2B_XML.sVERSION];
                                        }
                                        else
                                        {
                                            // Sub node versions use the same conversion as the
                                            // main node: sANY is kept, otherwise the hex digits
                                            // after the prefix are parsed, formatted with
                                            // sFORMAT_0 and split after the first character with
                                            // sDECIMAL_SEP.
                                            String temp_str = mNCDDictionary[ADI_A2B_XML.sVERSION].Substring(2);

                                            temp_str = int.Parse(temp_str, NumberStyles.HexNumber).ToString(ADI_A2B_XML.sFORMAT_0);
                                            objSubNode.Policy.sVersionNum = temp_str.Substring(0, 1) + ADI_A2B_XML.sDECIMAL_SEP + temp_str.Substring(1);
                                        }

                                        // Ends the scan once this sub node is imported, so the
                                        // next pass reads on from after it.
                                        break;
                                    }
                                    catch (ArgumentException e)
                                    {
                                        // An ArgumentException from the part lookups or the
                                        // helpers is reported with the same wording as in the main
                                        // node path.
                                        sErrorInUserCfg += "Incorrect Main Node Part Number specified. \n Details: " + e.Message;
                                        return sErrorInUserCfg;
                                    }
                                }
                            }
                        }

                        // New sub nodes are appended in file order. The main node is inserted
                        // ahead of them at index 0 after its properties are read.
                        if (bNewTopology == true)
                        {
                            A2BGraph.Add(objSubNode);
                        }
                    }

                    // Reads the main node's register properties from sPROP or sSUBNODE elements.
                    // Each element is tested for one attribute at a time in a fixed priority
                    // order, and the scan ends at the bus I2C address. Elements that carry none of
                    // the tested attributes are ignored here, unlike in the later loops.
                    while (reader.Read())
                    {
                        if (reader.Name == ADI_A2B_XML.sPROP || reader.Name == ADI_A2B_XML.sSUBNODE)
                        {
                            // End elements have the same names, so only start elements are
                            // processed.
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                string attrib;
                                if ((attrib = reader.GetAttribute(ADI_A2B_XML.sATTR_DNSLOT_SIZE)) != null)
                                {
                                    // The downstream slot size code goes into bits 0-2 of SLOTFMT
                                    // once those bits are cleared. Text that matches none of the
                                    // six constants leaves code 6. For example, SLOTFMT 0x35 with
                                    // code 2 clears to 0x30 and ends as 0x32.
                                    UInt16 nSlotSizeCode = 6;
                                    if (attrib == ADI_A2B_XML.sSLOT_SIZE_CODE0)
                                    {
                                        nSlotSizeCode = 0;
                                    }
                                    else if (attrib == ADI_A2B_XML.sSLOT_SIZE_CODE1)
                                    {
                                        nSlotSizeCode = 1;
                                    }
                                    else if (attrib == ADI_A2B_XML.sSLOT_SIZE_CODE2)
                                    {
                                        nSlotSizeCode = 2;
                                    }
                                    else if (attrib == ADI_A2B_XML.sSLOT_SIZE_CODE3)
                                    {
                                        nSlotSizeCode = 3;
                                    }
                                    else if (attrib == ADI_A2B_XML.sSLOT_SIZE_CODE4)
                                    {
                                        nSlotSizeCode = 4;
                                    }
                                    else if (attrib == ADI_A2B_XML.sSLOT_SIZE_CODE5)
                                    {
                                        nSlotSizeCode = 5;
                                    }
                                    ((ADI_A2B_NODE)objMainNode).oProperties.nCTLRegister.nREG_A2B_SLOTFMT &= unchecked((UInt16)~0x07);
                                    ((ADI_A2B_NODE)objMainNode).oProperties.nCTLRegister.nREG_A2B_SLOTFMT |= nSlotSizeCode;
                                }
                                else if ((attrib = reader.GetAttribute(ADI_A2B_XML.sATTR_UPSLOT_SIZE)) != null)
                                {
                                    // The upstream code goes into bits 4-6: they are cleared with
                                    // ~0x70 and then ORed with the code shifted left by 4. For
                                    // example, SLOTFMT 0x32 with code 5 clears to 0x02 and ends as
                                    // 0x52; unmatched text gives 6, which is 0x60 after the shift.
                                    UInt16 nSlotSizeCode = 6;
                                    if (attrib == ADI_A2B_XML.sSLOT_SIZE_CODE0)
                                    {
                                        nSlotSizeCode = 0;
                                    }
                                    else if (attrib == ADI_A2B_XML.sSLOT_SIZE_CODE1)
                                    {
                                        nSlotSizeCode = 1;
                                    }
                                    else if (attrib == ADI_A2B_XML.sSLOT_SIZE_CODE2)
                                    {
                                        nSlotSizeCode = 2;
                                    }
                                    else if (attrib == ADI_A2B_XML.sSLOT_SIZE_CODE3)
                                    {
                                        nSlotSizeCode = 3;
                                    }
                                    else if (attrib == ADI_A2B_XML.sSLOT_SIZE_CODE4)
                                    {
                                        nSlotSizeCode = 4;
                                    }
                                    else if (attrib == ADI_A2B_XML.sSLOT_SIZE_CODE5)
                                    {
                                        nSlotSizeCode = 5;
                                    }
                                    ((ADI_A2B_NODE)objMainNode).oProperties.nCTLRegister.nREG_A2B_SLOTFMT &= unchecked((UInt16)~0x70);
                                    ((ADI_A2B_NODE)objMainNode).oProperties.nCTLRegister.nREG_A2B_SLOTFMT |= (UInt16)(nSlotSizeCode << 4);
                                }
                                else if ((attrib = reader.GetAttribute(ADI_A2B_XML.sATTR_SLOT_INV)) != null)
                                {
                                    // Slot inversion is bit 7 (0x80) of SLOTFMT. Only the exact
                                    // sTRUE text sets it; any other value clears it.
                                    if (attrib == ADI_A2B_XML.sTRUE)
                                    {
                                        ((ADI_A2B_NODE)objMainNode).oProperties.nCTLRegister.nREG_A2B_SLOTFMT |= 0x80;
                                    }
                                    else
                                    {
                                        ((ADI_A2B_NODE)objMainNode).oProperties.nCTLRegister.nREG_A2B_SLOTFMT &= unchecked((UInt16)~0x80);
                                    }
                                }
                                else if ((attrib = reader.GetAttribute(ADI_A2B_XML.sATTR_LR_SWAP)) != null)
                                {
                                    // The left-right swap flag is bit 3 (0x08) of SLOTFMT. It is
                                    // set only for sTRUE and cleared otherwise.
                                    if (attrib == ADI_A2B_XML.sTRUE)
                                    {
                                        ((ADI_A2B_NODE)objMainNode).oProperties.nCTLRegister.nREG_A2B_SLOTFMT |= 0x08;
                                    }
                                    else
                                    {
                                        ((ADI_A2B_NODE)objMainNode).oProperties.nCTLRegister.nREG_A2B_SLOTFMT &= unchecked((UInt16)~0x08);
                                    }
                                }                            
                                else if ((attrib = reader.GetAttribute(ADI_A2B_XML.sATTR_MS)) != null)
                                {
                                    // The MS and TDM flags are in DATCTL, bit 1 (0x02) and bit 0
                                    // (0x01). Each attribute changes only its own bit.
                                    if (attrib == ADI_A2B_XML.sTRUE)
                                    {
                                        ((ADI_A2B_NODE)objMainNode).oProperties.nCTLRegister.nREG_A2B_DATCTL |= 0x02;
                                    }
                                    else
                                    {
                                        ((ADI_A2B_NODE)objMainNode).oProperties.nCTLRegister.nREG_A2B_DATCTL &= unchecked((UInt16)~0x02);
                                    }
                                }
                                else if ((attrib = reader.GetAttribute(ADI_A2B_XML.sATTR_TDM)) != null)
                                {
                                    if (attrib == ADI_A2B_XML.sTRUE)
                                    {
                                        ((ADI_A2B_NODE)objMainNode).oProperties.nCTLRegister.nREG_A2B_DATCTL |= 0x01;
                                    }
                                    else
                                    {
                                        ((ADI_A2B_NODE)objMainNode).oProperties.nCTLRegister.nREG_A2B_DATCTL &= unchecked((UInt16)~0x01);
                                    }
                                }
                                else if ((attrib = reader.GetAttribute(ADI_A2B_XML.sMAINNODEI2CADDR)) != null)
                                {
                                    ((ADI_A2B_NODE)objMainNode).oProperties.nMainNodeI2CAddress = UInt16.Parse(attrib.Substring(2), NumberStyles.AllowHexSpecifier);
                                    ((ADI_A2B_NODE)objMainNode).Policy.nMainNodeI2CAddr = ((ADI_A2B_NODE)objMainNode).oProperties.nMainNodeI2CAddress;
                                    // The main node I2C address is stored on the node's properties
                                    // and policy and copied to the ref parameter. With several
                                    // main nodes, the caller sees the value from the last one
                                    // processed.
                                    nMainNodeI2CAddr = ((ADI_A2B_NODE)objMainNode).oProperties.nMainNodeI2CAddress;
                                }
                                else if ((attrib = reader.GetAttribute(ADI_A2B_XML.sI2CADDR)) != null)
                                {
                                    ((ADI_A2B_NODE)objMainNode).oProperties.nBusI2CAddress = UInt16.Parse(attrib.Substring(2), NumberStyles.AllowHexSpecifier);
                                    // The bus I2C address ends this node's properties. After this
                                    // break, the rate and mode attributes are recognised only if
                                    // they appeared before it.
                                    break;
                                }
                                else if (GraphUtility.CheckIfPartTypeIsNotAD241x(((ADI_A2B_NODE)objMainNode).eGen))
                                {
                                    // The I2S mode and rate fields are handled only for parts
                                    // outside the 241x series. On a 241x main node these
                                    // attributes fall through and are ignored.
                                    if ((attrib = reader.GetAttribute(ADI_A2B_XML.sATTR_IS_MODE)) != null)
                                    {
                                        ((ADI_A2B_NODE)objMainNode).oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRATE &= 0x7F;

                                        // The mode is bit 7 of I2SRRATE. It is cleared first and
                                        // set only when the attribute equals sATTR_IS_MODE_VALUE;
                                        // bits 0-6 are not changed.
                                        if (attrib == ADI_A2B_XML.sATTR_IS_MODE_VALUE)
                                        {
                                            ((ADI_A2B_NODE)objMainNode).oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRATE |= 0x80;
                                        }
                                    }
                                    else if ((attrib = reader.GetAttribute(ADI_A2B_XML.sATTR_IS_RATE)) != null)
                                    {
                                        // The rate keeps bits 6-7 (mask 0xC0) and ORs in the
                                        // decimal value without a mask, so it must fit in bits 0-5
                                        // (0 to 63). For example, register 0x83 with rate 5 gives
                                        // 0x85, while a rate of 64 would also set bit 6.
                                        int temp = Convert.ToInt32(attrib);

                                        ((ADI_A2B_NODE)objMainNode).oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRATE &= 0xC0;
                                        ((ADI_A2B_NODE)objMainNode).oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRATE |= (UInt16)(temp);
                                    }
                                }

                            }
                        }
                    }

                    // Called once per main node, after its sub nodes are in the graph. In new mode
                    // this happens before the main node itself is inserted.
                    UpdateMainNodeAddrToSubNodes(A2BGraph);

                    // New main nodes get the file's sub node count and go to index 0. With main
                    // nodes M1 (sub S1) and M2 (sub S2), the graph grows to [M1, S1], then [M1,
                    // S1, S2], then [M2, M1, S1, S2]; the target is later inserted ahead of them
                    // all.
                    if (bNewTopology == true)
                    {
                        if (bNewTopology == true)
                        {
                            ((ADI_A2B_NODE)objMainNode).nNumSubNodesContdToMainNode = (byte)bNumSubNodes;
                            // Insert main node
                            A2BGraph.Insert(0, objMainNode);
                        }
                    }
                }

                Object target = null;
                int nTargetNodeIdx = 0;

                // In existing mode the first ADI_A2B_TARGET_PROPERTIES entry is edited, and its
                // index is kept so it can be put back. If the graph has none, target stays null
                // and the first use of it throws, which the outer catch reports.
                if (bNewTopology == false)
                {
                    for (int itr = 0; itr < A2BGraph.Count; itr++)
                    {
                        if (A2BGraph[itr] is ADI_A2B_TARGET_PROPERTIES)
                        {
                            target = (ADI_A2B_TARGET_PROPERTIES)A2BGraph[itr];
                            nTargetNodeIdx = itr;
                            break;
                        }
                    }
                }
                else if (bNewTopology == true)
                {
                    // In new mode a new target properties object is filled and inserted at the
                    // end.
                    target = new ADI_A2B_TARGET_PROPERTIES();
                }

                // Next we have to read the Connect to nodes
                UInt16 numPorts = 0;

                // Reads network policy attributes, one per sPROP or sSUBNODE start element, until
                // the element with sATTR_NONE gives the peripheral count. The delay, attempt,
                // interval and wait values are hex with a two-character prefix. An element with
                // none of the expected attributes ends the import.
                while (reader.Read())
                {
                    if (reader.Name == ADI_A2B_XML.sPROP || reader.Name == ADI_A2B_XML.sSUBNODE)
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            string attrib;
                            if ((attrib = reader.GetAttribute(ADI_A2B_XML.sATTR_DD)) != null)
                            {
                                // Any value that is not one of the three named modes falls back to
                                // simple discovery.
                                if (attrib == ADI_A2B_XML.sATTR_DD_ADVANCED_VALUE)
                                {
                                    ((ADI_A2B_TARGET_PROPERTIES)target).NwPolicy.DsvryMode = ADI_A2B_DISCOVERY_MODE.A2B_ADVANCED_DISCOVERY;
                                }
                                else if (attrib == ADI_A2B_XML.sATTR_DD_MODIFIED_VALUE)
                                {
                                    ((ADI_A2B_TARGET_PROPERTIES)target).NwPolicy.DsvryMode = ADI_A2B_DISCOVERY_MODE.A2B_MODIFIED_DISCOVERY;
                                }
                                else if (attrib == ADI_A2B_XML.sATTR_DD_OPTIMIZED_VALUE)
                                {
                                    ((ADI_A2B_TARGET_PROPERTIES)target).NwPolicy.DsvryMode = ADI_A2B_DISCOVERY_MODE.A2B_OPTIMIZED_DISCOVERY;
                                }
                                else
                                {
                                    ((ADI_A2B_TARGET_PROPERTIES)target).NwPolicy.DsvryMode = ADI_A2B_DISCOVERY_MODE.A2B_SIMPLE_DISCOVERY;
                                }
                            }
                            else if ((attrib = reader.GetAttribute(ADI_A2B_XML.sATTR_DSDRV)) != null)
                            {
                                ((ADI_A2B_TARGET_PROPERTIES)target).NwPolicy.nDiscoveryStartDelay = UInt16.Parse(attrib.Substring(2), NumberStyles.AllowHexSpecifier);
                            }
                            else if ((attrib = reader.GetAttribute(ADI_A2B_XML.sATTR_NFD)) != null)
                            {
                                // The Boolean policy attributes here store true only for the exact
                                // sTRUE text; anything else stores false.
                                if (attrib == ADI_A2B_XML.sTRUE)
                                {
                                    ((ADI_A2B_TARGET_PROPERTIES)target).NwPolicy.oLineFaultDbSettings.bEnablePostDiscFaultDiag = true;
                                }
                                else
                                {
                                    ((ADI_A2B_TARGET_PROPERTIES)target).NwPolicy.oLineFaultDbSettings.bEnablePostDiscFaultDiag = false;
                                }
                            }
                            else if ((attrib = reader.GetAttribute(ADI_A2B_XML.sATTR_ADR_A)) != null)
                            {
                                if (attrib == ADI_A2B_XML.sTRUE)
                                {
                                    ((ADI_A2B_TARGET_PROPERTIES)target).NwPolicy.oLineFaultDbSettings.bAutoDiscforInDiscFault = true;
                                }
                                else
                                {
                                    ((ADI_A2B_TARGET_PROPERTIES)target).NwPolicy.oLineFaultDbSettings.bAutoDiscforInDiscFault = false;
                                }
                            }
                            else if ((attrib = reader.GetAttribute(ADI_A2B_XML.sATTR_NFD_NA)) != null)
                            {
                                ((ADI_A2B_TARGET_PROPERTIES)target).NwPolicy.oLineFaultDbSettings.nNumAttemptsCritical = Int32.Parse(attrib.Substring(2), NumberStyles.AllowHexSpecifier);
                            }
                            else if ((attrib = reader.GetAttribute(ADI_A2B_XML.sATTR_ADR_P)) != null)
                            {
                                if (attrib == ADI_A2B_XML.sTRUE)
                                {
                                    ((ADI_A2B_TARGET_PROPERTIES)target).NwPolicy.oLineFaultDbSettings.bAutoDiscoveryOnPDFault = true;
                                }
                                else
                                {
                                    ((ADI_A2B_TARGET_PROPERTIES)target).NwPolicy.oLineFaultDbSettings.bAutoDiscoveryOnPDFault = false;
                                }
                            }
                            else if ((attrib = reader.GetAttribute(ADI_A2B_XML.sATTR_DSI)) != null)
                            {
                                ((ADI_A2B_TARGET_PROPERTIES)target).NwPolicy.oLineFaultDbSettings.RediscoveryInterval = Int32.Parse(attrib.Substring(2), NumberStyles.AllowHexSpecifier);
                            }
                            else if ((attrib = reader.GetAttribute(ADI_A2B_XML.sATTR_PDA)) != null)
                            {
                                if (attrib == ADI_A2B_XML.sTRUE)
                                {
                                    ((ADI_A2B_TARGET_PROPERTIES)target).NwPolicy.oLineFaultDbSettings.CanPerformPartialDiscovery = true;
                                }
                                else
                                {
                                    ((ADI_A2B_TARGET_PROPERTIES)target).NwPolicy.oLineFaultDbSettings.CanPerformPartialDiscovery = false;
                                }
                            }
                            else if ((attrib = reader.GetAttribute(ADI_A2B_XML.sATTR_I2CMAP)) != null)
                            {
                                ((ADI_A2B_TARGET_PROPERTIES)target).NwPolicy.DirectPrmInterface = attrib;
                                // The primary interface text is stored both in the policy and in
                                // the ref parameter for the caller.
                                a2bInterface = attrib;
                            }
                            else if ((attrib = reader.GetAttribute(ADI_A2B_XML.sATTR_NONE)) != null)
                            {
                                // The peripheral count uses the same hex format, so "0x03" gives
                                // 3. This attribute ends the policy scan, and any policy attribute
                                // placed after it reaches the peripheral loop, which rejects it.
                                numPorts = UInt16.Parse(attrib.Substring(2), NumberStyles.AllowHexSpecifier);
                                break;
                            }
                            else if ((attrib = reader.GetAttribute(ADI_A2B_XML.sATTR_PD)) != null)
                            {
                                ((ADI_A2B_TARGET_PROPERTIES)target).NwPolicy.RediscoveryWaitTimeInMilliSeconds = UInt16.Parse(attrib.Substring(2), NumberStyles.AllowHexSpecifier);
                            }
                            else if ((attrib = reader.GetAttribute(ADI_A2B_XML.sATTR_XTALK)) != null)
                            {
                                ((ADI_A2B_TARGET_PROPERTIES)target).NwPolicy.bEnXtalkFix = ((attrib == ADI_A2B_XML.sTRUE) ? true : false);
                            }
                            else
                            {
                                sErrorInUserCfg += "Error Reading Peripheral xml";
                                return sErrorInUserCfg;
                            }
                        }
                    }
                }

                if (bNewTopology == false)
                {
                    // In existing mode the peripheral list is not resized. The file must list
                    // exactly as many peripherals as the target already has, so a target with 2
                    // and a file with "0x03" is rejected.
                    if (((ADI_A2B_TARGET_PROPERTIES)target).nConnectedToCount != numPorts)
                    {
                        sErrorInUserCfg += "Number of peripherals present does not match the number specified in the file";
                        return sErrorInUserCfg;
                    }
                }
                else if (bNewTopology == true)
                {
                    // Setting the count empties the list, so one entry per peripheral is added
                    // for the loop below to fill.
                    ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedToCount = numPorts;
                    for (int i = 0; i < numPorts; i++)
                    {
                        ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedTo.Add(new RALDAREN_A2B_CONNECTED_DEVICE(new PeriProp()));
                    }
                }

                // Each pass reads one peripheral's attributes in file order, ending at its
                // programming file path. PrmInterfaceInUse starts at 0 and becomes 1 only if an
                // I2C or SPI flag equals sTRUE.
                for (int i = 0; i < (int)((ADI_A2B_TARGET_PROPERTIES)target).nConnectedToCount; i++)
                {
                    ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedTo[i].Prop.PrmInterfaceInUse = 0;

                    while (reader.Read())
                    {
                        if (reader.Name == ADI_A2B_XML.sPROP || reader.Name == ADI_A2B_XML.sSUBNODE)
                        {
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                string attrib;
                                // If both the I2C and SPI flags are sTRUE, whichever is read last
                                // sets PeriDevInterface.
                                if ((attrib = reader.GetAttribute(ADI_A2B_XML.sATTR_I2C)) != null)
                                {
                                    if (attrib == ADI_A2B_XML.sTRUE)
                                    {
                                        ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedTo[i].Prop.PrmInterfaceInUse = 1;
                                        ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedTo[i].Prop.PeriDevInterface = ADI_A2B_PERI_DEVICE_INTERFACE.I2C;
                                    }
                                }
                                else if ((attrib = reader.GetAttribute(ADI_A2B_XML.sATTR_I2C_ADDR)) != null)
                                {
                                    ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedTo[i].Prop.I2CAddress = UInt16.Parse(attrib.Substring(2), NumberStyles.AllowHexSpecifier);
                                }
                                else if ((attrib = reader.GetAttribute(ADI_A2B_XML.sATTR_SPI)) != null)
                                {
                                    // SPI uses the same fields as I2C: the chip-select value read
                                    // next is also stored in Prop.I2CAddress, parsed from hex
                                    // after the prefix.
                                    if (attrib == ADI_A2B_XML.sTRUE)
                                    {
                                        ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedTo[i].Prop.PrmInterfaceInUse = 1;
                                        ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedTo[i].Prop.PeriDevInterface = ADI_A2B_PERI_DEVICE_INTERFACE.SPI;
                                    }
                                }
                                else if ((attrib = reader.GetAttribute(ADI_A2B_XML.sATTR_SPICS)) != null)
                                {
                                    ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedTo[i].Prop.I2CAddress = UInt16.Parse(attrib.Substring(2), NumberStyles.AllowHexSpecifier);
                                }
                                else if ((attrib = reader.GetAttribute(ADI_A2B_XML.sATTR_PERIP)) != null)
                                {
                                    ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedTo[i].Prop.PeripheralName = mNCDDictionary[ADI_A2B_XML.sNCD + i.ToString() + ADI_A2B_XML.sNAME];

                                    // The name comes from mNCDDictionary under sNCD plus the
                                    // peripheral index plus sNAME, so it depends on what the last
                                    // node import left there; a missing key throws
                                    // KeyNotFoundException, which the outer catch reports. The
                                    // attribute itself chooses the device type, and any value not
                                    // listed is treated as a generic I2C device.
                                    if (attrib == ADI_A2B_XML.sATTR_PERIP_HOST)
                                    {
                                        ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedTo[i].eDeviceType = ADI_A2B_DEVICE_TYPE.A2B_AUDIO_HOST;
                                    }
                                    else if (attrib == ADI_A2B_XML.sATTR_PERIP_SOURCE)
                                    {
                                        ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedTo[i].eDeviceType = ADI_A2B_DEVICE_TYPE.A2B_AUDIO_SOURCE;
                                    }
                                    else if (attrib == ADI_A2B_XML.sATTR_PERIP_SINK)
                                    {
                                        ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedTo[i].eDeviceType = ADI_A2B_DEVICE_TYPE.A2B_AUDIO_SINK;
                                    }
                                    else if (attrib == ADI_A2B_XML.sATTR_PERIP_SOURCE_SINK)
                                    {
                                        ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedTo[i].eDeviceType = ADI_A2B_DEVICE_TYPE.A2B_AUDIO_SOURCE_SINK;
                                    }
                                    else if (attrib == ADI_A2B_XML.sATTR_PERIP_UNKNOWN)
                                    {
                                        ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedTo[i].eDeviceType = ADI_A2B_DEVICE_TYPE.A2B_AUDIO_UNKNOWN;
                                    }
                                    else
                                    {
                                        ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedTo[i].eDeviceType = ADI_A2B_DEVICE_TYPE.A2B_GENERIC_I2C_DEVICE;
                                    }
                                }
                                else if ((attrib = reader.GetAttribute(ADI_A2B_XML.sATTR_TX0)) != null)
                                {
                                    // Pin-use flags are stored as 1 for sTRUE and 0 for anything
                                    // else. Tx0, Rx0, Tx1 and Rx1 all follow this rule.
                                    if (attrib == ADI_A2B_XML.sTRUE)
                                    {
                                        ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedTo[i].bTx0PinInUse = 1;
                                    }
                                    else
                                    {
                                        ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedTo[i].bTx0PinInUse = 0;
                                    }
                                }
                                else if ((attrib = reader.GetAttribute(ADI_A2B_XML.sATTR_RX0)) != null)
                                {
                                    if (attrib == ADI_A2B_XML.sTRUE)
                                    {
                                        ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedTo[i].bRx0PinInUse = 1;
                                    }
                                    else
                                    {
                                        ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedTo[i].bRx0PinInUse = 0;
                                    }
                                }
                                else if ((attrib = reader.GetAttribute(ADI_A2B_XML.sATTR_TX1)) != null)
                                {
                                    if (attrib == ADI_A2B_XML.sTRUE)
                                    {
                                        ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedTo[i].bTx1PinInUse = 1;
                                    }
                                    else
                                    {
                                        ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedTo[i].bTx1PinInUse = 0;
                                    }
                                }
                                else if ((attrib = reader.GetAttribute(ADI_A2B_XML.sATTR_RX1)) != null)
                                {
                                    // The per-pin channel counts that follow are hex with a
                                    // two-character prefix, parsed after Substring(2).
                                    if (attrib == ADI_A2B_XML.sTRUE)
                                    {
                                        ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedTo[i].bRx1PinInUse = 1;
                                    }
                                    else
                                    {
                                        ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedTo[i].bRx1PinInUse = 0;
                                    }
                                }
                                else if ((attrib = reader.GetAttribute(ADI_A2B_XML.sTX0)) != null)
                                {
                                    ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedTo[i].nNumLocalTx0Chnls = UInt16.Parse(attrib.Substring(2), NumberStyles.AllowHexSpecifier);
                                }
                                else if ((attrib = reader.GetAttribute(ADI_A2B_XML.sRX0)) != null)
                                {
                                    ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedTo[i].nNumLocalRx0Chnls = UInt16.Parse(attrib.Substring(2), NumberStyles.AllowHexSpecifier);
                                }
                                else if ((attrib = reader.GetAttribute(ADI_A2B_XML.sTX1)) != null)
                                {
                                    ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedTo[i].nNumLocalTx1Chnls = UInt16.Parse(attrib.Substring(2), NumberStyles.AllowHexSpecifier);
                                }
                                else if ((attrib = reader.GetAttribute(ADI_A2B_XML.sRX1)) != null)
                                {
                                    ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedTo[i].nNumLocalRx1Chnls = UInt16.Parse(attrib.Substring(2), NumberStyles.AllowHexSpecifier);
                                }
                                else if ((attrib = reader.GetAttribute(ADI_A2B_XML.sATTR_PRG)) != null)
                                {
                                    // Only in existing mode does the programming flag also set
                                    // bActive. In new mode bActive stays as the new entry was
                                    // created.
                                    if (bNewTopology == false)
                                    {

                                        if (attrib == ADI_A2B_XML.sTRUE)
                                        {
                                            ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedTo[i].bActive = 1;
                                            ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedTo[i].Prop.ProgDuringDiscovery = true;
                                        }
                                        else
                                        {
                                            ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedTo[i].bActive = 0;
                                            ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedTo[i].Prop.ProgDuringDiscovery = false;
                                        }
                                    }
                                    else if (bNewTopology == true)
                                    {
                                        if (attrib == ADI_A2B_XML.sTRUE)
                                        {
                                            ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedTo[i].Prop.ProgDuringDiscovery = true;
                                        }
                                        else
                                        {
                                            ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedTo[i].Prop.ProgDuringDiscovery = false;
                                        }
                                    }
                                }
                                else if ((attrib = reader.GetAttribute(ADI_A2B_XML.sATTR_PRG_PATH)) != null)
                                {
                                    ((ADI_A2B_TARGET_PROPERTIES)target).nConnectedTo[i].Prop.ProgrammingFile = attrib;
                                    // The programming file path is the last attribute of a
                                    // peripheral. Breaking here moves on to the next peripheral,
                                    // so where this attribute sits in the file decides where one
                                    // peripheral's data ends.
                                    break;
                                }
                                else
                                {
                                    // Any attribute not handled above, including one from another
                                    // section, ends the import.
                                    sErrorInUserCfg += "Error Loading peripheral node Information";
                                    return sErrorInUserCfg;
                                }
                            }
                        }
                    }
                }

                // In existing mode the target goes back at its original index, keeping its place
                // in the graph. In new mode it goes to index 0, ahead of every main and sub node.
                // The stream configuration is then imported from the same file using the completed
                // graph.
                if (bNewTopology == false)
                {
                    A2BGraph.RemoveAt(nTargetNodeIdx);
                    A2BGraph.Insert(nTargetNodeIdx, target);
                }
                else if (bNewTopology == true)
                {
                    A2BGraph.Insert(0, target);
                }

                // Import User Stream Config
                ImportStreamConfigFile(xmlFilename, ref StreamInfo, A2BGraph, true, sdkEvents, ref StreamSettings, ref TunnelList);
            }
            // Catch exception if any
            catch (Exception excpt)
            {
                // Any exception, including parse failures and missing attributes, is added to
                // the error text and ends the import.
                sErrorInUserCfg += excpt.ToString();
                // excpt.ToString() includes the exception type, message and stack trace, so the
                // returned text can be long.
                return sErrorInUserCfg;
            }
            // close the Xml file reader
            finally
            {
                // Runs on every exit from the try, including the early error returns inside it, so
                // the file is closed even when the import stops partway.
                if (reader != null)
                    reader.Close();
            }


            // if success, return ""
            return sErrorInUserCfg;
        }
    }
}
