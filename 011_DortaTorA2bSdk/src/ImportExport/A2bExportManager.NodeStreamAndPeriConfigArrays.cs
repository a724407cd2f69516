/*
 * Appends the text of a .dat export for one node's stream settings and sub-node peripheral lists
 * onto a string passed by reference. AddNodeStreamSetting writes a nodeStreamSetting block. Its
 * opening tag depends on compressed versus uncompressed output and on super BCF versus plain BCF.
 * It then writes a transmit (source) section, a receive (sink) section and, for sub-nodes only, a
 * pass-through section. Each section's entries come from an AddNodeStreamConfigArray overload,
 * which writes 32 slots: named entries for the first StreamsCount and "<disabled" for the rest.
 * AddSubNodePeriConfigArray does the same for 16 peripheral slots. Since every method only
 * concatenates onto the shared string, the order of calls fixes the order of the output, and
 * compressed output also collects matching extern declarations in ExternDec.
 */
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Utility;
using Serilog;
using System;
using System.Linq;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class A2bExportManager : IExportImportServices
    {

        /// <summary>
        /// This function Add node all streams status and source sink counts in .dat file s.
        /// this is common code for comparssed and uncompressed .dat formats
        /// </summary>
        /// <param name="pNode"></param>
        public static void AddNodeStreamSetting(ADI_A2B_NODE pNode, bool IsSuperBCF, ref string datContent, int nChainIndex, int nBCFIndex, string sNodeType, ref string ExternDec, bool bCompressed, A2bSdkEvents sdkEvents)
        {

            //.............. Find ECI File declarations code starts here.......... 

            if (!bCompressed)
            {
                // Uncompressed output uses one fixed tag name with empty transmit and receive
                // attributes, and ExternDec is left untouched in this form.
                datContent = datContent + "<nodeStreamSetting transmit=\"\" receive=\"\" \r\n";
            }
            else
            {

                // In compressed output the tag name carries the chain and node identity, and the
                // same name is appended to ExternDec as an extern declaration so the two stay in
                // step.
                if (!IsSuperBCF)
                {
                    if (sNodeType == "subnode")
                    {
                        // Only the low byte of nID is used: nID 0x0103 on chain 2 gives
                        // "<nodeStreamSetting_2_node_3 ". Any sNodeType other than "subnode" takes
                        // the master branch below.
                        datContent = datContent + "<nodeStreamSetting_" + nChainIndex + "_node_" + (pNode.nID & 0xFF) + " ";

                        ExternDec = ExternDec + " extern <nodeStreamSetting_" + nChainIndex + "_node_" + (pNode.nID & 0xFF) + ">";
                    }
                    else
                    {
                        // The master is named master_0 whatever pNode.nID holds.
                        datContent = datContent + "<nodeStreamSetting_" + nChainIndex + "_master_0" + " ";
                        ExternDec = ExternDec + " extern <nodeStreamSetting_" + nChainIndex + "_master_0>";
                    }

                }
                else
                {
                    // Add BCF file and Chain file specific data..
                    if (sNodeType == "subnode")
                    {
                        // Super BCF names put the BCF index before the chain index: BCF 1, chain
                        // 0, node 2 gives "<nodeStreamSetting_1_0_node_2 ".
                        datContent = datContent + "<nodeStreamSetting_" + nBCFIndex + "_" + nChainIndex + "_node_" + (pNode.nID & 0xFF) + " ";
                        ExternDec = ExternDec + " extern <nodeStreamSetting_" + nBCFIndex + "_" + nChainIndex + "_node_" + (pNode.nID & 0xFF) + ">";
                    }
                    else
                    {
                        datContent = datContent + "<nodeStreamSetting_" + nBCFIndex + "_" + nChainIndex + "_master_0" + " ";
                        ExternDec = ExternDec + " extern <nodeStreamSetting_" + nBCFIndex + "_" + nChainIndex + "_master_0>";
                    }
                }
            }

            // Every branch above leaves the tag open so this attribute closes it. The value is
            // fixed at 32, matching the 32 slots each config array writes, not the node's real
            // stream count.
            datContent = datContent + "totalStreamCount=\"32\">\r\n";

            //...............Find ECI File declarations code ends here............<.

            datContent = datContent + "<transmitStreamSettings defStatus=\"disabled\">" + "\r\n";

            // Source count is downstream plus upstream source lists, e.g. 3 + 2 gives 5. The same
            // sum is passed to the array below, so the count and the number of named entries
            // agree. InvariantCulture keeps the number free of culture-specific formatting.
            datContent = datContent + "<sourceStreamCount>" + (pNode.DwnSourceStreamList.Count + pNode.UpSourceStreamList.Count).ToString(System.Globalization.CultureInfo.InvariantCulture) + "</sourceStreamCount>" + "\r\n";
            datContent = datContent + "<sStreamStatus>" + "\r\n";


            // Super BCF picks the overload that takes nBCFIndex so entry names include the BCF
            // index; both overloads write 32 slots with the named ones marked "enabled".
            if (IsSuperBCF)
            {
                // Fill Status of all Source Streams of this node.
                // ECI File Source Status for super BCF
                AddNodeStreamConfigArray(ref datContent, (pNode.DwnSourceStreamList.Count + pNode.UpSourceStreamList.Count), nChainIndex, (pNode.nID & 0xFF), nBCFIndex, "enabled", sNodeType, sdkEvents);

            }
            else
            {
                // Fill Status of all Source Streams of this node.
                // ECI File Source Status for BCF.dat file
                AddNodeStreamConfigArray(ref datContent, (pNode.DwnSourceStreamList.Count + pNode.UpSourceStreamList.Count), nChainIndex, (pNode.nID & 0xFF), "enabled", sNodeType, sdkEvents);
            }

            // The array already ends with a line break, so this adds an empty line before the
            // closing tag.
            datContent = datContent + "\r\n" + "</sStreamStatus>";
            datContent = datContent + "\r\n" + "<sourceStreamIndices />";
            datContent = datContent + "\r\n" + "</transmitStreamSettings>" + "\r\n";

            datContent = datContent + "<receiveStreamSettings defStatus=\"disabled\">" + "\r\n";
            // Sink count sums the upstream and downstream sink lists, the same sum handed to the
            // sink array below.
            datContent = datContent + "<sinkStreamCount>" + (pNode.UpSinkStreamList.Count + pNode.DwnSinkStreamList.Count).ToString(System.Globalization.CultureInfo.InvariantCulture) + "</sinkStreamCount>" + "\r\n";
            datContent = datContent + "<sinkStreamStatus>" + "\r\n";
            if (IsSuperBCF)
            {
                // Fill Status of all Sink Streams of this node.
                AddNodeStreamConfigArray(ref datContent, (pNode.UpSinkStreamList.Count + pNode.DwnSinkStreamList.Count), nChainIndex, (pNode.nID & 0xFF), nBCFIndex, "enabled", sNodeType, sdkEvents);

            }
            else
            {
                // Fill Status of all Sink Streams of this node.
                AddNodeStreamConfigArray(ref datContent, (pNode.UpSinkStreamList.Count + pNode.DwnSinkStreamList.Count), nChainIndex, (pNode.nID & 0xFF), "enabled", sNodeType, sdkEvents);
            }
            datContent = datContent + "</sinkStreamStatus>" + "\r\n";


            // Only a node typed "subnode" gets the pass-through count and status; the master
            // branch writes neither.
            if (sNodeType == "subnode")
            {
                //Pass Streams
                // The pass count is the sum of both pass-through lists and sets how many
                // pass-through slots are named.
                datContent = datContent + "<passStreamCount>" + (pNode.PassDNStreamList.Count + pNode.PassUPStreamList.Count).ToString(System.Globalization.CultureInfo.InvariantCulture) + "</passStreamCount>" + "\r\n";
                datContent = datContent + "<passthroughStreamStatus>" + "\r\n";

                if (IsSuperBCF)
                {
                    // Fill Status of all Passthrough Streams of this node.
                    // ECI File Passthrough Status for super BCF
                    AddNodeStreamConfigArray(ref datContent, (pNode.PassDNStreamList.Count + pNode.PassUPStreamList.Count), nChainIndex, (pNode.nID & 0xFF), nBCFIndex, "enabled", sNodeType, sdkEvents);
                }
                else
                {
                    // Fill Status of all Passthrough Streams of this node.
                    // ECI File Passthrough Status for BCF.dat file
                    AddNodeStreamConfigArray(ref datContent, (pNode.PassDNStreamList.Count + pNode.PassUPStreamList.Count), nChainIndex, (pNode.nID & 0xFF), "enabled", sNodeType, sdkEvents);
                }
            }

            // The closing tags differ between uncompressed and compressed output. Only the
            // uncompressed form emits a closing passthroughStreamStatus tag here, and only for a
            // sub-node, the one type that opened it above.
            if (!bCompressed)
            {
                datContent = datContent + (sNodeType == "subnode" ? "</passthroughStreamStatus>" + "\r\n" : "") + "</receiveStreamSettings>" + "\r\n" + "</nodeStreamSetting>" + "\r\n";
            }
            else
            {
                datContent = datContent + "</receiveStreamSettings>" + "\r\n" + "</nodeStreamSetting>" + "\r\n";

            }

        }

        /// <summary>
        /// This function Generate ECI files for streams status.
        /// </summary>
        /// <param name="StreamsCount"></param>
        /// <param name="sStatus"></param>
        /// <param name="sNodeType"></param>
        public static void AddNodeStreamConfigArray(ref string datContent, int StreamsCount, int nChainIndex, int nNodeIndex, int nBCFIndex, string sStatus, string sNodeType, A2bSdkEvents sdkEvents)
        {
            // A count above 32 only raises a warning dialog routed through sdkEvents; the method
            // carries on, and since the loop stops at index 31, only the first 32 entries are
            // written.
            if (32 < StreamsCount)
            {
                MessageBox.Show("Maximum number of Streams which can flow on a single node is "
                                            + 32.ToString()
                                            + ". The Source Streams count at node "
                                            + sNodeType + nNodeIndex.ToString()
                                            + " is more than "
                                            + 32.ToString() + ".", "Message", MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning, sdkEvents);
            }

            string sSinkStreams = "";
            // The slot count is fixed, so the array length never depends on the input:
            // StreamsCount 3 gives named entries 0 to 2 and 29 "<disabled" entries, while zero or
            // a negative count gives all disabled.
            for (int i = 0; i < 32; i++)
            {
                if (i < StreamsCount)
                {
                    // Node type and node index join with no separator: BCF 1, chain 0, "subnode",
                    // node 4, status "enabled", slot 2 gives "<nodeSource_1_0_subnode4_enabled_2".
                    sSinkStreams = sSinkStreams + "<nodeSource_" + nBCFIndex + "_" + nChainIndex + "_" + sNodeType + nNodeIndex + "_" + sStatus + "_" + i;
                }
                else
                {
                    sSinkStreams = sSinkStreams + "<disabled";
                }
                // The separator goes only between entries, so slot 31 has none and the line break
                // appended after the loop ends the array.
                if (i != 31)
                {
                    sSinkStreams = sSinkStreams + "   \r\n";
                }
            }
            datContent = datContent + sSinkStreams + "\r\n";
        }

        /// <summary>
        /// This function Generate ECI files for streams status.
        /// </summary>
        /// <param name="StreamsCount"></param>
        /// <param name="sStatus"></param>
        /// <param name="sNodeType"></param>
        public static void AddNodeStreamConfigArray(ref string datContent, int StreamsCount, int nChainIndex, int nNodeIndex, string sStatus, string sNodeType, A2bSdkEvents sdkEvents)
        {

            // Same warn-and-continue check as the BCF overload.
            if (32 < StreamsCount)
            {
                MessageBox.Show("Maximum number of Streams which can flow on a single node is " 
                                            + 32.ToString()
                                            + ". The Source Streams count at node "
                                            + sNodeType + nNodeIndex.ToString()
                                            + " is more than "
                                            + 32.ToString() + ".", "Message", MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning, sdkEvents);
            }

            string sSinkStreams = "";
            for (int i = 0; i < 32; i++)
            {
                if (i < StreamsCount)
                {
                    // Without a BCF index the name starts at the chain: chain 2, type "node", node
                    // 0, slot 5 gives "<nodeSource_2_node0_enabled_5".
                    sSinkStreams = sSinkStreams + "<nodeSource_" + nChainIndex + "_" + sNodeType + nNodeIndex + "_" + sStatus + "_" + i;
                }
                else
                {
                    sSinkStreams = sSinkStreams + "<disabled";
                }
                if (i != 31)
                {
                    sSinkStreams = sSinkStreams + "   \r\n";
                }
            }
            datContent = datContent + sSinkStreams + "\r\n";
        }

        /// <summary>
        /// Writes 16 peripheral slots for a sub-node inside a super BCF. The first
        /// nPeriConnectedToCount are named connected entries and the rest are disabled. There is no
        /// limit check, so a count of 16 or more simply names all 16.
        /// </summary>
        public static void AddSubNodePeriConfigArray(ref string datContent, ushort nPeriConnectedToCount, int nChainIndex, int nSubNodeIndex, int nBCFIndex)
        {
            string periArray = "";
            for (int i = 0; i < 16; i++)
            {
                if (i < nPeriConnectedToCount)
                {
                    // BCF 0, chain 1, sub-node 3, slot 0 gives
                    // "<subNodePeripheral_0_1_node_3_connected_0".
                    periArray = periArray + "<subNodePeripheral_" + nBCFIndex + "_" + nChainIndex + "_" + "node_" + nSubNodeIndex + "_connected_" + i;
                }
                else
                {
                    periArray = periArray + "<disabled";
                }
                // The separator goes between slots only, leaving slot 15 to be ended by the
                // trailing line break.
                if (i != 15)
                {
                    periArray = periArray + "   \r\n";
                }
            }
            datContent = datContent + periArray + "\r\n";
        }

        /// <summary>
        /// Plain-BCF overload: same 16-slot layout, with names that leave out the BCF index.
        /// </summary>
        public static void AddSubNodePeriConfigArray(ref string datContent, ushort nPeriConnectedToCount, int nChainIndex, int nSubNodeIndex)
        {
            string periArray = "";
            for (int i = 0; i < 16; i++)
            {
                if (i < nPeriConnectedToCount)
                {
                    // Chain 1, sub-node 3, slot 2 gives "<subNodePeripheral_1_node_3_connected_2".
                    periArray = periArray + "<subNodePeripheral_" + nChainIndex + "_" + "node_" + nSubNodeIndex + "_connected_" + i;
                }
                else
                {
                    periArray = periArray + "<disabled";
                }
                if (i != 15)
                {
                    periArray = periArray + "   \r\n";
                }
            }
            datContent = datContent + periArray + "\r\n";
        }
    }
}
