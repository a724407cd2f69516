/*
 * Writes and reads A2B stream configurations as XML, and saves or loads single-node configurations
 * by handing off to a handler for each chip family. Stream export first writes a root element with
 * a writer. It then reopens the file as an XmlDocument, adds version info and passes the document
 * to ExportStream before saving. Stream import reads the file in one forward pass into temporary
 * lists and resolves source and destination node IDs against the current graph. It then replaces
 * or appends to the caller's list and, when an AD243x-series node is present, reads the same file
 * again for tunnels. The helpers map node names to IDs with the main node under -1, copy the main
 * node I2C address to later subnodes, and detect AD243x nodes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Api.SdkFacadeHelpers;
using DortaTor.A2bSdk.Extensions;
using DortaTor.A2bSdk.ImportExport;
using DortaTor.A2bSdk.RegModel;

namespace DortaTor.A2bSdk.Utility
{
    /// <summary>
    /// Contains methods for saving various aspects of the SDK to an xml file,
    /// or using an already existing xml file to configure the SDK.
    /// </summary>
    public static partial class ExportImportUtility
    {
        /// <summary>
        /// Exports the stream config file.
        /// </summary>
        /// <param name="xmlFilename">filename.</param>
        /// <param name="StreamList">Stream list data.</param>
        /// <param name="SourceIDByName">Sources by Name</param>
        /// <param name="sdkEvents">sdk Messages to UI.</param>
        /// <param name="StreamSettings">Stream settings.</param>
        /// <param name="A2BGraph">complete graph data</param>
        /// <param name="TunnelList">Tunnel List</param>
        /// <returns>save file status.</returns>
        public static bool ExportStreamConfigFile(string xmlFilename, List<ADI_A2B_STREAM> StreamList,
            Dictionary<string, int> SourceIDByName,
            A2bSdkEvents sdkEvents,
            ADI_A2B_STREAM_SETTINGS StreamSettings,
            ArrayList A2BGraph,
            List<ADI_A2B_TUNNEL_STREAM> TunnelList)
        {
            XmlTextWriter myXmlTextWriter = null;

            // Each failed check clears this flag without returning early, so an empty name shows
            // both error messages, because it also fails the .xml extension check.
            bool exportStatus = true;

            if (string.Empty == xmlFilename)
            {
                MessageBox.Show("File of .xml format not selected, could not save config.",
                    "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                exportStatus = false;
            }

            if (!xmlFilename.EndsWith(".xml"))
            {
                MessageBox.Show("Specified filename is not of .xml format.",
                    "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                exportStatus = false;
            }

            // save
            if (exportStatus)
            {
                try
                {
                    string SDKVersion = string.Empty;
                    string SDKGuiVersion = string.Empty;
                    string SSPlusVersion = string.Empty;

                    SDKVersion = VersionInfo.SdkVersion;
                    SDKGuiVersion = VersionInfo.GetProductVersion("DortaTor.A2bSdk.Gui.UI.dll");
                    SSPlusVersion = VersionInfo.GetSSPlusFileVersion();

                    // Creating the writer with a file name creates the file or overwrites an
                    // existing one, so any earlier content is lost from here on.
                    myXmlTextWriter = new XmlTextWriter(xmlFilename, System.Text.Encoding.UTF8);

                    if (myXmlTextWriter == null)
                    {
                        MessageBox.Show("Failed to Save", sdkEvents);
                        exportStatus = false;
                    }

                    // Create the XML File

                    myXmlTextWriter.Formatting = Formatting.Indented;
                    // Write the Processing Instructions.
                    myXmlTextWriter.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");

                    // Write the Root element.
                    myXmlTextWriter.WriteStartElement("SigmaStudioStreamExport");

                    // Closing the writer also closes the still-open root element. This leaves a
                    // document with an empty root that XmlDocument can load. The rest of the
                    // export builds on that DOM rather than on the writer.
                    myXmlTextWriter.Close();

                    XmlDocument XmlDoc = new XmlDocument();
                    // This reloads the file that was just written, so that elements can be
                    // appended under the root.
                    XmlDoc.Load(xmlFilename);

                    // Add new node to root
                    XmlNode rootElement = XmlDoc.DocumentElement;

                    // The version block is appended before ExportStream runs, so it is always the
                    // first child under the root.
                    XmlElement xmlVersionInfo = XmlDoc.CreateElement("SigmaStudioVersionInfo");

                    rootElement.AppendChild(xmlVersionInfo);

                    XmlElement xmlSDKVersion = XmlDoc.CreateElement("ADICoreSDKVersion");

                    xmlVersionInfo.AppendChild(xmlSDKVersion);

                    xmlSDKVersion.SetAttribute("version", SDKVersion);

                    XmlElement xmlSDKGuiVersion = XmlDoc.CreateElement("ADIGuiVersion");

                    xmlVersionInfo.AppendChild(xmlSDKGuiVersion);

                    xmlSDKGuiVersion.SetAttribute("version", SDKGuiVersion);

                    XmlElement xmlSSPlusVersion = XmlDoc.CreateElement("SSPlusVersion");

                    xmlVersionInfo.AppendChild(xmlSSPlusVersion);

                    xmlSSPlusVersion.SetAttribute("version", SSPlusVersion);

                    // XmlDoc is passed by ref, and the stream, settings and tunnel data are added
                    // under the same root.
                    ExportStream(StreamList, SourceIDByName, ref XmlDoc, rootElement, StreamSettings, A2BGraph, TunnelList);
                    // Saving replaces the skeleton file with the full document. An exception
                    // anywhere above, including from ExportStream, falls to the catch below and
                    // makes the export report false.
                    XmlDoc.Save(xmlFilename);
                }
                catch (Exception exc)
                {
                    MessageBox.Show("A problem occured while saving to specified Xml file" + exc.Message, sdkEvents);
                    //all stream config file exceptions are fatal
                    exportStatus = false;
                }
            }

            return exportStatus;
        }

        /// <summary>
        /// update "MAIN" node I2C address to its subordinate nodes
        /// </summary>
        /// <param name="A2bGraph">A2B Graph</param>
        public static void UpdateMainNodeAddrToSubNodes(ArrayList A2bGraph)
        {
            // Stays 0 until the main node is reached, and 0 means "nothing to copy".
            int mainNodeAddr = 0;

            // The walk is in graph order, so only subnodes after the main node get its address.
            // For example, in [main with address 0x50, sub A, sub B], both A and B get 0x50, while
            // a subnode listed before the main node keeps its own value.
            for (int i = 0; i < A2bGraph.Count; i++)
            {
                if (A2bGraph[i] is ADI_A2B_NODE)
                {
                    var node = A2bGraph[i] as ADI_A2B_NODE;
                    if (node.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAIN_NODE)
                    {
                        mainNodeAddr = node.Policy.nMainNodeI2CAddr;
                    }
                    else
                    {
                        // applies to subnodes only except main node
                        if (mainNodeAddr != 0)
                        {
                            node.Policy.nMainNodeI2CAddr = mainNodeAddr;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Imports the stream config file.
        /// </summary>
        /// <param name="xmlFilename">filename</param>
        /// <param name="StreamList">Stream List</param>
        /// <param name="A2bGraph">A2B Graph</param>
        /// <param name="bClear">flag indicating to clear current streams</param>
        /// <param name="sdkEvents">sdk messages to UI</param>
        /// <param name="StreamSettings">Stream Settings</param>
        /// <param name="TunnelList">Tunnel List</param>
        /// <returns>operation status</returns>
        public static bool ImportStreamConfigFile(
            string xmlFilename,
            ref List<ADI_A2B_STREAM> StreamList,
            ArrayList A2bGraph,
            bool bClear,
            A2bSdkEvents sdkEvents,
            ref ADI_A2B_STREAM_SETTINGS StreamSettings,
            ref List<ADI_A2B_TUNNEL_STREAM> TunnelList)
        {
            //note: cannot use the flow where and if the doc is null - due to coverity code usage - need to check each time when parsed node is not null.
            bool successfulStreamparse = false;

            // Stays true until a STREAM_ELEMENT, or any node named STREAM, is read. Further down
            // it tells an empty but well-formed file apart from a file with no stream data.
            bool errorStream = true;
            bool fileErr = false;
            // Holds the source and destination records from STREAM_ELEMENT entries. Their data is
            // merged later, by position, into the STREAM entries in temp_list.
            List<ADI_A2B_STREAM> StreamListNew = new List<ADI_A2B_STREAM>();

            StreamPropertyHelper streamHelper = new StreamPropertyHelper();

            if (string.Empty == xmlFilename)
            {
                MessageBox.Show("File of .xml format not selected, could not load a config.",
                    "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                fileErr = true;
            }

            if (!xmlFilename.EndsWith(".xml"))
            {
                MessageBox.Show("Specified filename is not of .xml format.",
                    "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                fileErr = true;
            }

            if (!fileErr)
            {
                XmlTextReader xmlReadHwConfigFile = null;
                try
                {
                    xmlReadHwConfigFile = new XmlTextReader(xmlFilename);
                    // With no resolver, external DTDs and entities referenced by the file are not
                    // fetched.
                    xmlReadHwConfigFile.XmlResolver = null;
                }
                catch (Exception)
                {
                    MessageBox.Show("Failed to open file " + xmlFilename + ". File is busy or inaccessible.",
                        "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                    fileErr = true;
                }

                if (!fileErr && xmlReadHwConfigFile != null)
                {
                    try
                    {
                        // The user is asked for confirmation only when a replacing import would
                        // discard a non-empty list.
                        if (StreamList != null && StreamList.Count > 0)
                        {
                            if (bClear)
                            {
                                var answer = MessageBox.Show("Importing the configuration file will delete the existing system\r\n" +
                                                "configuration. Do you want to continue?", "ADI SigmaStudio",
                                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, sdkEvents);
                                if (answer == DialogResult.No)
                                {
                                    // Returning here still runs the finally block, which closes
                                    // the reader. The caller's lists and settings are left
                                    // unchanged.
                                    return false;
                                }
                            }
                        }

                        // Parsing goes into temporaries, so the caller's list and settings are not
                        // touched until the whole file has been read.
                        List<ADI_A2B_STREAM> temp_list = new List<ADI_A2B_STREAM>();
                        // If the file has no STREAM_SETTINGS element, this default-constructed
                        // object still replaces the caller's settings in replace mode.
                        ADI_A2B_STREAM_SETTINGS temp_streamsettings = new ADI_A2B_STREAM_SETTINGS();

                        // parse the config file
                        while (xmlReadHwConfigFile.Read())
                        {
                            // check for the STREAM start node
                            if (xmlReadHwConfigFile.NodeType == XmlNodeType.Element && xmlReadHwConfigFile.Name == "STREAM")
                            {
                                successfulStreamparse = true;
                                var stream = new ADI_A2B_STREAM();
                                // Convert.ToInt32 on a missing attribute (null) gives 0.
                                // Non-numeric text throws, is caught by the outer handler, and
                                // fails the whole import.
                                int stream_id = Convert.ToInt32(xmlReadHwConfigFile.GetAttribute("StreamID"));
                                stream.StreamID = stream_id;
                                string StreamName = xmlReadHwConfigFile.GetAttribute("StreamName");
                                stream.StreamName = StreamName;
                                string sampling_rate = xmlReadHwConfigFile.GetAttribute("SamplingRate");
                                stream.SamplingRate = Convert.ToInt32(sampling_rate);
                                string bit_size = xmlReadHwConfigFile.GetAttribute("BitSize");
                                stream.nWidth = Convert.ToInt32(bit_size);
                                string num_channels = xmlReadHwConfigFile.GetAttribute("NumChannels");
                                stream.nNumCh = Convert.ToInt32(num_channels);
                                string start_slot = xmlReadHwConfigFile.GetAttribute("ChannelsToSkip");
                                stream.ChannelsToSkip = start_slot.ToUInt32();


                                streamHelper.RecalculateMinAllocationSlots(stream);
                                streamHelper.RecalculateActualChannelAllocation();
                                streamHelper.RecalculateActualSlotAllocation();

                                temp_list.Add(stream);
                            }

                            // check for the STREAM_ELEMENT
                            if (xmlReadHwConfigFile.NodeType == XmlNodeType.Element && xmlReadHwConfigFile.Name == "STREAM_ELEMENT")
                            {
                                // This separate object only carries routing data. Its name and ID
                                // are read but not copied into temp_list.
                                ADI_A2B_STREAM node_stream = new ADI_A2B_STREAM();
                                errorStream = false;
                                successfulStreamparse = true;

                                int stream_id = Convert.ToInt32(xmlReadHwConfigFile.GetAttribute("StreamID"));
                                node_stream.StreamID = stream_id;
                                string StreamName = xmlReadHwConfigFile.GetAttribute("StreamName");
                                node_stream.StreamName = StreamName;
                                string StreamSource = xmlReadHwConfigFile.GetAttribute("StreamSource");
                                node_stream.StreamSource = StreamSource;
                                string StreamSourceNodeID = xmlReadHwConfigFile.GetAttribute("SourceNodeID");
                                node_stream.StreamSourceNodeID = Convert.ToInt32(StreamSourceNodeID);

                                int no_of_destnodes = Convert.ToInt32(xmlReadHwConfigFile.GetAttribute("NumDestinationNodes"));
                                // Destinations are stored as indexed attribute pairs. For example,
                                // NumDestinationNodes="2" means Dest_0/DestID_0 and
                                // Dest_1/DestID_1 are read.
                                for (int j = 0; j < no_of_destnodes; ++j)
                                {
                                    string dest_node_name = xmlReadHwConfigFile.GetAttribute("Dest_" + j.ToString());
                                    int nodeid = Convert.ToInt32(xmlReadHwConfigFile.GetAttribute("DestID_" + j.ToString()));
                                    node_stream.DestID.Add(nodeid);
                                    node_stream.DestNode.Add(dest_node_name, nodeid);
                                }

                                string source_node_name = xmlReadHwConfigFile.GetAttribute("StreamDirection");
                                StreamListNew.Add(node_stream);
                            }

                            if (xmlReadHwConfigFile.NodeType == XmlNodeType.Element && xmlReadHwConfigFile.Name == "STREAM_SETTINGS")
                            {
                                string bAutoSlotCalc = xmlReadHwConfigFile.GetAttribute("bAutoSlotCalc");
                                // Convert.ToBoolean accepts "True"/"False" in any case, and a
                                // missing attribute (null) gives false.
                                temp_streamsettings.bAutoSlotCalc = Convert.ToBoolean(bAutoSlotCalc);
                            }

                            // Node type is not checked here, so an end tag named STREAM also
                            // clears errorStream.
                            if (xmlReadHwConfigFile.Name == "STREAM")
                            {
                                errorStream = false;
                            }
                        }

                        // create dictionary of node IDs to node names - the main node is stored under ID -1
                        Dictionary<int, string> node_ids = new Dictionary<int, string>();
                        for (int i = 0; i < A2bGraph.Count; i++)
                        {
                            if (A2bGraph[i] is ADI_A2B_NODE)
                            {
                                var node = A2bGraph[i] as ADI_A2B_NODE;
                                // Nodes with no name are left out of the map, so streams that
                                // refer to them get no source or destinations below.
                                if (node.Policy.NodeName != null)
                                {
                                    if (node.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAIN_NODE)
                                    {
                                        node_ids[-1] = node.Policy.NodeName;
                                    }
                                    else
                                    {
                                        // Subnodes are keyed by their nID cast to int, which is
                                        // the same key GetStreamSourceIdByName uses for export.
                                        node_ids[(int)node.nID] = node.Policy.NodeName;
                                    }
                                }
                            }
                        }

                        // assign node names to temp stream's Dest nodes dictionary
                        for (int i = 0; i < StreamListNew.Count; i++)
                        {
                            try
                            {
                                // The names stored in the file are not used. The source and
                                // destination names are taken from the current graph by ID, so a
                                // renamed node still matches. A stream whose source ID is not in
                                // the graph keeps no source and no destinations.
                                if (node_ids.ContainsKey(StreamListNew[i].StreamSourceNodeID))
                                {
                                    temp_list[i].StreamSourceNodeID = StreamListNew[i].StreamSourceNodeID;
                                    temp_list[i].StreamSource = node_ids[temp_list[i].StreamSourceNodeID];

                                    for (int j = 0; j < StreamListNew[i].DestID.Count; j++)
                                    {
                                        var dest_id = StreamListNew[i].DestID[j];
                                        // verify node existence in a graph
                                        if (node_ids.ContainsKey(dest_id))
                                        {
                                            temp_list[i].DestID.Add(dest_id);
                                            string node_name = node_ids[dest_id];
                                            temp_list[i].DestNode.Add(node_name, dest_id);
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                //unknown parse error - silently ignore since we are eventually checking for context with nodes
                            }
                        }

                        // now initialize StreamList with parsed streams
                        if (bClear)
                        {
                            // Clear empties the caller's original list object before the ref
                            // parameter is pointed at temp_list. Any other holder of the old list
                            // will see it empty.
                            StreamList.Clear();
                            StreamList = temp_list;
                            // Settings are replaced only in replace mode. When appending, the
                            // existing settings stay and the file's bAutoSlotCalc is ignored.
                            StreamSettings = temp_streamsettings;
                        }
                        else
                        {
                            // append streams and adjust their IDs/Names appropriately
                            foreach (ADI_A2B_STREAM new_stream in temp_list)
                            {
                                if (StreamList.Any(x => x.StreamName == new_stream.StreamName))
                                {
                                    // check for duplicate, append counter to name
                                    // if duplicate found
                                    string stream_name = new_stream.StreamName;
                                    // Example: if "Mic" and "Mic(1)" already exist, the first
                                    // candidate "Mic(1)" is taken. The loop then tries "Mic(1)"
                                    // again with i=1 and then "Mic(2)" with i=2. "Mic(2)" is free,
                                    // so the loop ends with that name.
                                    Int32 i = 1;
                                    var append_num = stream_name + "(" + i.ToString() + ")";

                                    while (StreamList.Any(x => x.StreamName == append_num))
                                    {
                                        append_num = stream_name + "(" + i.ToString() + ")";
                                        i++;
                                    }

                                    new_stream.StreamName = append_num;
                                }

                                // Example: existing IDs are 0 and 3, and the imported stream has
                                // ID 3. It then gets 3+1 = 4. A free gap such as 1 or 2 is not
                                // reused.
                                if (StreamList.Any(x => x.StreamID == new_stream.StreamID))
                                {
                                    // duplicate ID found, assign the next free ID
                                    var id = StreamList.Max(x => x.StreamID);
                                    id++;
                                    new_stream.StreamID = id;
                                }

                                // Each stream is added at once, so later streams in this loop are
                                // checked against it for name and ID clashes.
                                StreamList.Add(new_stream);
                            }
                        }

                        // make sure we had some stream data, or full cleared data - otherwise we display error that format is invalid
                        if (temp_list.Count == 0)
                        {
                            if (!successfulStreamparse)
                            {
                                // if we were asked to clear, and no error occured - consider it valid
                                if (errorStream)
                                {
                                    successfulStreamparse = true;
                                }
                            }
                        }

                        // now, second pass, process Tunnels
                        if (CheckFor243xNodesPresent(A2bGraph))
                        {
                            // Tunnels are read in a separate pass over the same file, and only
                            // when the graph has an AD243x-series node. Otherwise the TunnelList
                            // is left as it was.
                            ImportTunnelConfigFile(xmlFilename, ref TunnelList, A2bGraph, false, sdkEvents, true);
                        }

                    }
                    catch (Exception)
                    {
                        // Any exception from parsing, merging or the tunnel pass ends up here.
                        // Depending on where it was thrown, the caller's StreamList may already
                        // have been changed.
                        MessageBox.Show("File of .xml format is not valid, could not load a config from " + xmlFilename + ". File is busy or inaccessible.", "ERROR",
                            MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                        successfulStreamparse = false;
                    }
                    // The file is released once read, so it can be written again in the same session.
                    finally { xmlReadHwConfigFile.Close(); }
                }
            }

            return successfulStreamparse;
        }

        /// <summary>
        /// Gets stream source node dictionary based on the name and its value is ID from the A2B Graph
        /// </summary>
        /// <param name="A2BGraph">A2B Graph</param>
        /// <returns>dictionary of name and ID for the nodes</returns>
        public static Dictionary<string, int> GetStreamSourceIdByName(ArrayList A2BGraph)
        {
            // The result maps node names to IDs, the reverse of the map built during import. This
            // table is what ExportStream receives.
            Dictionary<string, int> SourcesByName = new Dictionary<string, int>();
            for (int i = 0; i < A2BGraph.Count; i++)
            {
                if (A2BGraph[i] is ADI_A2B_NODE)
                {
                    var node = A2BGraph[i] as ADI_A2B_NODE;
                    if (node.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAIN_NODE)
                    {
                        // The main node is stored under -1, the same key that
                        // ImportStreamConfigFile uses for the main node.
                        SourcesByName[node.Policy.NodeName] = -1;
                    }
                    else
                    {
                        // If two nodes share a name, the later one in the graph overwrites the
                        // earlier one's ID.
                        SourcesByName[node.Policy.NodeName] = (int)node.nID;
                    }
                }
            }

            return SourcesByName;
        }

        /// <summary>
        /// Checks for 243x nodes presence (i.e Demeter, Plutus ...)
        /// </summary>
        /// <param name="A2BGraph">A2B complete graph</param>
        /// <returns>status</returns>
        public static bool CheckFor243xNodesPresent(ArrayList A2BGraph)
        {
            bool ret = false;
            // The loop stops at the first AD243x-series node, and a graph with no nodes returns
            // false.
            for (int i = 0; i < A2BGraph.Count; i++)
            {
                if (A2BGraph[i] is ADI_A2B_NODE)
                {
                    if (((ADI_A2B_NODE)A2BGraph[i]).eGen == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD243X_SERIES)
                    {
                        ret = true;
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Exports the node config file.
        /// </summary>
        /// <param name="xmlFileName">Name of the XML file.</param>
        /// <param name="version">The version.</param>
        /// <param name="node">The node.</param>
        /// <param name="a2bInterface">The A2B interface.</param>
        /// <param name="sdkEvents">The SDK events.</param>
        /// <returns>operation success</returns>
        public static bool ExportNodeConfigFile(string xmlFileName, string version, ADI_A2B_NODE node, string a2bInterface, A2bSdkEvents sdkEvents)
        {
            bool ret = true;

            if (string.IsNullOrEmpty(xmlFileName))
            {
                MessageBox.Show("Please browse for a valid xml file", sdkEvents);
                return false;
            }

            // Path.GetDirectoryName of a bare file name such as "a.xml" gives an empty string.
            // Directory.Exists returns false for that, so the file name must include an existing
            // directory.
            if ((!Directory.Exists(Path.GetDirectoryName(xmlFileName)) || !xmlFileName.EndsWith(".xml")))
            {
                MessageBox.Show("Please enter a valid hardware config xml file", sdkEvents);
                return false;
            }

            Dictionary<string, string> propertyDic = new Dictionary<string, string>();

            // The handler is chosen first by node type and then by chip family. The dictionary is
            // filled by the matching handler's CreateDictionary before that handler's export is
            // called.
            if (node.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAIN_NODE)
            {
                // 243x - Demeter, Plutus
                if (node.IsDemeter() || node.IsPlutus())
                {
                    // Only the AD243x main-node path passes the node to the dictionary builder and
                    // passes a2bInterface to the exporter.
                    MainNode_243x_Imex.CreateDictionary(ref propertyDic, node);
                    ret = MainNode_243x_Imex.ExportMainNodeConfigFile(xmlFileName, version, node, propertyDic, a2bInterface, sdkEvents);
                }
                else if (node.IsBalius() || node.IsChiron() || node.IsIris())
                {
                    MainNode_242x_Imex.CreateDictionary(ref propertyDic);
                    ret = MainNode_242x_Imex.ExportMainNodeConfigFile(xmlFileName, version, node, propertyDic, sdkEvents);
                }
                else if (GraphUtility.CheckIfPartNumIsAD241x(node.Policy.ePartNum))
                {
                    MainNode_Imex.CreateDictionary(ref propertyDic);
                    ret = MainNode_Imex.ExportMainNodeConfigFile(xmlFileName, version, node, propertyDic, sdkEvents);
                }
                else
                {
                    ret = false;
                }
            }
            else if (node.eType == ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE)
            {
                if (node.IsDemeter() || node.IsPlutus())
                {
                    SubNode_243x_Imex.CreateDictionary(ref propertyDic, node);
                    ret = SubNode_243x_Imex.ExportSubNodeConfigFile(xmlFileName, version, node, propertyDic, sdkEvents);
                }
                else if (node.IsBalius() || node.IsChiron() || node.IsIris())
                {
                    SubNode_242x_Imex.CreateDictionary(ref propertyDic);
                    ret = SubNode_242x_Imex.ExportSubNodeConfigFile(xmlFileName, version, node, propertyDic, sdkEvents);
                }
                else if (GraphUtility.CheckIfPartNumIsAD241x(node.Policy.ePartNum))
                {
                    SubNode_Imex.CreateDictionary(ref propertyDic);
                    ret = SubNode_Imex.ExportSubNodeConfigFile(xmlFileName, version, node, propertyDic, sdkEvents);
                }
                else
                {
                    ret = false;
                }
            }

            // The success or failure message is shown here, after the handler has returned.
            if (ret)
            {
                MessageBox.Show("Saved Config Settings successfully", "ADI SigmaStudio", sdkEvents);
            }
            else
            {
                MessageBox.Show("Failed while Saving Config Settings", sdkEvents);
            }

            return ret;
        }

        /// <param name="xmlFileName">
        /// The xml File Name
        /// </param>
        /// <param name="node">
        ///   The ADI A2B node.
        /// </param>
        /// <param name="a2BSdkEvents">
        /// The a 2 B SDK events.
        /// </param>
        public static bool ImportNodeConfigFile(
            string xmlFileName,  string version, ADI_A2B_NODE node, string a2bInterface, A2bSdkEvents a2BSdkEvents)
        {
            bool ret = true;

            if (string.IsNullOrEmpty(xmlFileName))
            {
                MessageBox.Show("Please browse for a valid xml file", a2BSdkEvents);
                return false;
            }

            // Unlike export, the import handler is chosen by eGen (product generation), so a node
            // of any other generation, including AD241x parts, gets false.
            if (node.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAIN_NODE)
            {
                if (node.eGen == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD242X_SERIES)
                {
                    ret = MainNode_242x_Imex.ImportMainNodeConfigFile(xmlFileName, node, a2BSdkEvents);
                }
                else if (node.eGen == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD243X_SERIES)
                {
                    ret = MainNode_243x_Imex.ImportMainNodeConfigFile(xmlFileName,  node, a2BSdkEvents);
                }
                else
                {
                    ret = false;
                }
            }
            else if (node.eType == ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE)
            {
                if (node.eGen == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD242X_SERIES)
                {
                    ret = SubNode_242x_Imex.ImportSubNodeConfigFile(xmlFileName,  node, a2BSdkEvents);
                }
                else if (node.eGen == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD243X_SERIES)
                {
                    ret = SubNode_243x_Imex.ImportSubNodeConfigFile(xmlFileName,  node, a2BSdkEvents);
                }
                else
                {
                    ret = false;
                }
            }
            else
            {
                // Nodes that are neither the main node nor a subnode cannot be imported and report
                // failure.
                ret = false;
            }

            if (ret)
            {
                MessageBox.Show("Successfully imported file", "ADI SigmaStudio", a2BSdkEvents);
            }
            else
            {
                MessageBox.Show("Failed to import file", a2BSdkEvents);
            }

            return ret;
        }
    }
}
