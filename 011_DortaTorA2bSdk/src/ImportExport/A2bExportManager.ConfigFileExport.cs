/*
 * Exports the A2B graph held in A2BGraphNodes to files. ExportA2BGraphNodeNames walks the graph in
 * order and writes one formatted text line per target, per node and per connected device.
 * ExportBusConfigFile builds bus-configuration parameters from ExportPolicy, writes the C file
 * when one is named, and then writes the XML file with a header name taken from the first target
 * entry's stack-debug path. Node ids and graph positions differ by two, both in the name labels
 * and when exporting a single node's config file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.Utility;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class A2bExportManager : IExportImportServices
    {
        /// <summary>
        /// Returns true once the loop completes; errors opening or writing the file surface as
        /// exceptions from StreamWriter rather than as a false result.
        /// </summary>
        public bool ExportA2BGraphNodeNames(string sFilename)
        {
            var bRet = true;
            //children are saved as -->>parent label(parent node id),child label(child node id),child device(child device name or parent node name)
            using (var sw = new StreamWriter(sFilename))
            {
                // Entries that are neither a target nor a node are skipped without writing
                // anything.
                for (var i = 0; i < A2BGraphNodes.Count; i++)
                {
                    // The target test comes first, so an entry that would match both branches is
                    // written as a target.
                    if (A2BGraphNodes[i] is ADI_A2B_TARGET_PROPERTIES)
                    {
                        var target = (ADI_A2B_TARGET_PROPERTIES) A2BGraphNodes[i];

                        // The first argument is the format string, and the remaining three values
                        // fill its placeholders; a target is always written with id 0.
                        sw.WriteLine(G8RKZaSRmO.RBp18Inn3I(4468), G8RKZaSRmO.RBp18Inn3I(4478), 0,
                            target.sDevicename);
                        // Each connected device gets its own line, with its index j appended to
                        // the label, so two connections give suffixes 0 and 1.
                        for (int j = 0; j < target.nConnectedToCount; j++)
                        {
                            var connectedDevice = target.nConnectedTo[j];
                            sw.WriteLine(G8RKZaSRmO.RBp18Inn3I(4468),
                                G8RKZaSRmO.RBp18Inn3I(4653) + j, 0, connectedDevice.Prop.DeviceName);
                        }
                    }
                    else if (A2BGraphNodes[i] is ADI_A2B_NODE)
                    {
                        var node = (ADI_A2B_NODE) A2BGraphNodes[i];
                        // A child node writes a single line with its own id and name and no
                        // connection lines.
                        if (node.eType == ADI_A2B_NODE_TYPE.ADI_A2B_CHILD_NODE)
                        {
                            sw.WriteLine(G8RKZaSRmO.RBp18Inn3I(4468), G8RKZaSRmO.RBp18Inn3I(5389),
                                node.nID, node.Policy.NodeName);
                        }
                        else
                        {
                            // The label number is the graph index minus two, so a node at i = 3
                            // gets suffix 1. Its connections append a separator string and j, e.g.
                            // suffix 1, then the separator, then 0 for the first connection.
                            sw.WriteLine(G8RKZaSRmO.RBp18Inn3I(4468), G8RKZaSRmO.RBp18Inn3I(5445) + (i - 2),
                                node.nID, node.Policy.NodeName);
                            for (int j = 0; j < node.nConnectedToCount; j++)
                            {
                                var connectedDevice = node.nConnectedTo[j];
                                sw.WriteLine(G8RKZaSRmO.RBp18Inn3I(4468),
                                    G8RKZaSRmO.RBp18Inn3I(5445) + (i - 2) + G8RKZaSRmO.RBp18Inn3I(943) + j,
                                    node.nID,
                                    connectedDevice.Prop.DeviceName);
                            }
                        }
                    }
                }
            }
            return bRet;
        }

        /// <summary>
        /// Returns false if neither output path is set; otherwise it returns the combined success
        /// of the C and XML exports that were attempted.
        /// </summary>
        public bool ExportBusConfigFile(A2bSdkEvents sdkEvents)
        {
            var exportBusConfigParams = new export_busconfig_params
            {
                A2BGraph = A2BGraphNodes,
                bCompressionEnable = ExportPolicy.BCFCompression,
                bSuperBCFEnable = false,
                bOptimizeForMem = ExportPolicy.bBCFOptimizeForMem,
                sCFileName = ExportPolicy.sBCF_C_file,
                ConfigDataNameArray = new Dictionary<string, string>(),
                sHFileName = ExportPolicy.sBCF_H_file,           
                sVersionNum = ExportPolicy.sBCFVersionNumber           
            };
     
            var bAllFilesDoExist = true;

            // With both the C path and the XML path empty, nothing is exported and false is
            // returned.
            if (string.IsNullOrEmpty(ExportPolicy.sBCF_C_file) &&
                string.IsNullOrEmpty(ExportPolicy.sBCF_XML_file))
            {
                bAllFilesDoExist = false;
            }

            if (bAllFilesDoExist)
            {
                if (!string.IsNullOrEmpty(exportBusConfigParams.sCFileName))
                {
                    // The C export result replaces the flag, and the XML result is then ANDed in,
                    // so a failure in either export yields false.
                    bAllFilesDoExist = ExportBusConfigCFile(exportBusConfigParams, sdkEvents);
                }

                // This single-element array is passed by ref to the XML exporter; its contents are
                // not read again in this method.
                var pbRetriggerRun = new string[1];
                if (!string.IsNullOrEmpty(ExportPolicy.sBCF_XML_file))
                {
                    var sHFileName = "";

                    //For now, we only have one master
                    //need to go thru each and find master and get the filename
                    var masterIndex = 0;
                    // GetType equality matches only entries whose exact runtime type is the target
                    // type, not subclasses; the first match wins. If none matches, index 0 is
                    // used.
                    for (var i = 0; i < A2BGraphNodes.Count; i++)
                    {
                        if (A2BGraphNodes[i].GetType() == typeof(ADI_A2B_TARGET_PROPERTIES))
                        {
                            masterIndex = i;
                            break;
                        }
                    }

                    if ((A2BGraphNodes[masterIndex] as ADI_A2B_TARGET_PROPERTIES)
                        .NwPolicy.oStackDebug.FilePath != ""
                        && (A2BGraphNodes[masterIndex] as ADI_A2B_TARGET_PROPERTIES)
                        .NwPolicy.oStackDebug.FilePath != null)
                    {
                        // The header name is the file-name part of the stack-debug path after a
                        // string replacement. The suffix is appended only when that name is
                        // non-empty; otherwise an empty name is passed on.
                        sHFileName = Path
                            .GetFileName((A2BGraphNodes[masterIndex] as ADI_A2B_TARGET_PROPERTIES)
                                .NwPolicy.oStackDebug.FilePath.Replace(G8RKZaSRmO.RBp18Inn3I(5467),
                                    G8RKZaSRmO.RBp18Inn3I(5502)));
                        if (sHFileName != "")
                            sHFileName += G8RKZaSRmO.RBp18Inn3I(5380);
                    }

                        bAllFilesDoExist &= ExportImportUtility.ExportBusConfigXMLFile(
                        sHFileName,
                        ExportPolicy.sBCF_XML_file,
                        ExportPolicy.sBCFVersionNumber,
                        A2BGraphNodes,
                        false,
                        0,
                        0,
                        -1,
                        ref pbRetriggerRun,
                        StreamInfo, sInterface,
                        sdkEvents,
                        StreamSettings, TunnelList);
                }
            }

            return bAllFilesDoExist;
        }

        /// <summary>
        /// Export .C and .H files for specified node
        /// </summary>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        public bool ExportNodeConfigFile(int nodeId, A2bSdkEvents sdkEvents)
        {
            // Node id 0 maps to graph index 2, matching the i - 2 numbering used for name labels.
            return (A2BGraphNodes[nodeId + 2] as ADI_A2B_NODE).ExportNodeConfigFile(sInterface, sdkEvents);
        }

        /// <summary>
        /// For Plutus nodes, address 0x00 becomes 0x10 and 0x10 becomes 0x11. Every other address,
        /// and every address on other nodes, is returned unchanged.
        /// </summary>
        private static byte GetI2cRegAddressFromActualAddress(ADI_A2B_NODE node, byte nRegAddress)
        {
            if (node.IsPlutus())
            {
                switch (nRegAddress)
                {
                    case 0x00:
                        return 0x10;
                    case 0x10:
                        return 0x11;
                }
            }

            return nRegAddress;
        }

        /// <summary>
        /// Add Label to dictionary
        /// </summary>
        /// <param name="_list"></param>
        public void AddNodeLabel(IDictionary<string, string> _list)
        {
            //Add Label to datamodel.
            ExportImportUtility.AddNodeLabel(_list);
        }

        /// <summary>
        /// Pairs a label name with an address; the parameterless constructor gives an empty name
        /// and address 0.
        /// </summary>
        private class LabelInfo
        {
            public string Name { get; set; }

            public uint Addr { get; set; }

            public LabelInfo()
            {
                Name = "";
                Addr = 0;
            }

            public LabelInfo(string name, uint addr)
            {
                Name = name;
                Addr = addr;
            }
        }
    }
}
