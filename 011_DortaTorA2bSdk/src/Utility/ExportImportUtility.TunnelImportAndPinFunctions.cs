/*
 * Reads tunnel definitions from an XML file into a tunnel list, keeps only members that match
 * nodes in the current graph, and either replaces the caller's list or merges into it, renaming
 * and renumbering clashing tunnels. It also writes a chain ID into the upper byte of the node IDs
 * along one main node's chain of sub nodes. Two switch tables convert pin functions between enum
 * values and short text names, and they are inverses for the 28 named functions. Import problems
 * are shown through MessageBox with the SDK events object and reported as a false return, not
 * thrown to the caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.RegModel;

namespace DortaTor.A2bSdk.Utility
{
    /// <summary>
    /// Utility class which deals the Import and export of the saved .xml files related to tunnel, mailbox or schematic.
    /// </summary>
    public static partial class ExportImportUtility
    {
        #region Public Methods

        /// <summary>
        /// Imports the tunnel  MetaData.
        /// </summary>
        /// <param name="xmlFilename">xml file location</param>
        /// <param name="TunnelList">Tunnel list</param>
        /// <param name="A2bGraph">A2B graph</param>
        /// <param name="popUp">Whether to display the pop up or not</param>
        /// <param name="bClear">whether to clear the current tunnel list</param>
        /// <returns>Returns true if tunnel import was successful.</returns>
        public static bool ImportTunnelConfigFile(
            string xmlFilename,
            ref List<ADI_A2B_TUNNEL_STREAM> TunnelList,
            ArrayList A2bGraph,
            bool popUp,
            A2bSdkEvents sdkEvents,
            bool bClear = true)
        {
            // Parsed tunnels are collected here, and the caller's list is not touched until the
            // whole file has been read. If a conversion fails partway through, the method returns
            // false and TunnelList keeps its earlier contents.
            List<ADI_A2B_TUNNEL_STREAM> importedList = new List<ADI_A2B_TUNNEL_STREAM>();
            // This becomes true only once a "tunnel" element has been seen. A file with no such
            // element returns false, yet when bClear is set the caller's list is still replaced by
            // the empty imported list.
            bool bStatus = false;
            if (xmlFilename == "")
            {
                MessageBox.Show("Filename is not specified", strMsg, MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
            }

            XmlTextReader reader;
            try
            {
                reader = new XmlTextReader(xmlFilename);
                // With no resolver, the reader does not fetch external DTDs or entities that the
                // file refers to.
                reader.XmlResolver = null;
            }
            catch (Exception)
            {
                MessageBox.Show("Unable to open tunnel file " + xmlFilename + " for reading.", strMsg, MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                return false;
            }

            try
            {
                // The overwrite note appears only when pop-ups are requested, the existing list
                // has entries and bClear is set. A merge gives no notice.
                if (TunnelList != null)
                {
                    if (popUp && TunnelList.Count > 0)
                    {
                        if (bClear)
                        {
                            MessageBox.Show("Note: Overwriting the existing tunnel list with loaded tunnels.", strMsg, MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                        }
                    }
                }

                // Lookup of the nodes now in the graph, used only to decide which tunnel members
                // are kept. The main node is stored under key -1 rather than its nID, and sub
                // nodes under their nID. Entries that are not nodes, or nodes with no name, are
                // left out, and a later node with the same ID overwrites an earlier one.
                Dictionary<int, string> nodeIDtoName = new Dictionary<int, string>();
                for(int i=0;i<A2bGraph.Count;i++)
                {
                    if(A2bGraph[i] is ADI_A2B_NODE)
                    {
                        ADI_A2B_NODE node2 = (ADI_A2B_NODE)A2bGraph[i];
                        if(node2.Policy.NodeName != null)
                        {
                            if(node2.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE)
                            {
                                nodeIDtoName[-1] = node2.Policy.NodeName;
                            }
                            else
                            {
                                nodeIDtoName[node2.nID] = node2.Policy.NodeName;
                            }
                        }

                    }
                }

                while (reader.Read())
                {
                    // This matches start elements by name only, so any element named "tunnel" at
                    // any depth is treated as a tunnel record.
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "tunnel")
                    {
                        ADI_A2B_TUNNEL_STREAM newTunnelNode = new ADI_A2B_TUNNEL_STREAM();
                        bStatus = true;
                        // Convert.ToInt32 turns a missing attribute (null) into 0. Non-numeric
                        // text throws FormatException, which the outer catch reports as an invalid
                        // file.
                        int id = Convert.ToInt32(reader.GetAttribute("id"));
                        newTunnelNode.tunnelID = id;
                        string s1 = reader.GetAttribute("name");
                        newTunnelNode.tunnelName = s1;
                        string s2 = reader.GetAttribute("upslot");
                        newTunnelNode.numUpSlots = Convert.ToInt32(s2);
                        string s3 = reader.GetAttribute("downslot");
                        newTunnelNode.numDwnSlots = Convert.ToInt32(s3);
                        // Member attributes are numbered from 0. For example, numMembers="2" reads
                        // memberNodeName0/memberNode0 and then memberNodeName1/memberNode1. A
                        // missing numMembers gives 0, so the tunnel is imported with no members.
                        int numMembers = Convert.ToInt32(reader.GetAttribute("numMembers"));
                        for (int i = 0; i < numMembers; i++)
                        {
                            string memberName = reader.GetAttribute("memberNodeName" + i.ToString());
                            int memberID = Convert.ToInt32(reader.GetAttribute("memberNode" + i.ToString()));
                            // Members whose ID is not in the lookup are dropped without notice. A
                            // stored ID of -1 therefore refers to the main node, and a missing
                            // memberNodeN attribute becomes 0, which is kept only if a sub node
                            // has nID 0.
                            if(nodeIDtoName.ContainsKey(memberID))
                            {
                                newTunnelNode.memberNodeID.Add(memberID);
                                newTunnelNode.memberNode.Add(memberName, memberID);
                            }

                        }
                        // The tunnel is added even when every member was dropped.
                        importedList.Add(newTunnelNode);
                    }
                }
                if (bClear)
                {
                    // Clear empties the caller's old list object, so any other reference to it
                    // also sees no tunnels. The ref parameter is then pointed at the newly built
                    // list.
                    TunnelList.Clear();
                    TunnelList = importedList;
                }
                else
                {
                    foreach (var node in importedList)
                    {
                        // Worked example: the list holds "A" and "A (1 )", and an imported "A"
                        // arrives. The first candidate "A (1 )" exists, so it is rebuilt with i=1
                        // and i becomes 2. "A (1 )" still exists, so the next candidate is "A (2
                        // )". That name is free, so the tunnel becomes "A (2 )", with the space
                        // before the closing bracket.
                        if (TunnelList.Any((node2) => node2.tunnelName == node.tunnelName))
                        {
                            string str = node.tunnelName + " (" + 1 + " )";
                            int i = 1;
                            while (TunnelList.Any((node2) => node2.tunnelName == str))
                            {
                                str = node.tunnelName + " (" + i + " )";
                                i++;

                            }
                            node.tunnelName = str;
                        }

                        // A clashing ID is replaced by the largest ID in the list plus one. For
                        // example, existing IDs 0, 1 and 3 with an imported ID of 1 give 4. Any()
                        // has just found a match, so the list is not empty when Max() runs.
                        if (TunnelList.Any((node2) => node2.tunnelID == node.tunnelID))
                        {
                            int nMaxID = TunnelList.Select((node2) => node2.tunnelID).Max();
                            nMaxID++;
                            node.tunnelID = nMaxID;
                        }

                        // Each tunnel is appended before the next one is checked. Later imported
                        // tunnels are therefore compared with earlier imported ones, and two
                        // imported tunnels that share a name or ID are separated too.
                        TunnelList.Add(node);
                    }
                }
            }
            catch (Exception)
            {
                // Any failure while reading or merging ends up here, including bad numbers and
                // malformed XML.
                MessageBox.Show("Invalid tunnel file " + xmlFilename + " for reading.", strMsg, MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                return false;
            }
            // The file is released once read, so it can be written again in the same session.
            finally { reader.Close(); }
            // A successful read with no tunnel elements still returns false.
            return bStatus;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Updates the Chain ID of the A2B Nodes.
        /// </summary>
        /// <param name="A2BGraph">A2B topology nodes</param>
        /// <param name="nChainID">Chain ID</param>
        /// <returns>Returns true when Chain ID is updated in all nodes.</returns>
        public static bool UpdateChainID(
            ref ArrayList A2BGraph,
            int nChainID)
        {
            // The helper fills this buffer with graph indices of main nodes. Only element 0 is
            // read below.
            uint[] arrMainNodeIDs = new uint[4];
            // With fewer than two graph entries there is no sub node to update, so nothing is
            // changed.
            if (A2BGraph.Count < 2)
            {
                return false;
            }
            // get all the MainNodes from the graph
            if (SharedGraphUtility.getAlltheMainNodes(A2BGraph, ref arrMainNodeIDs) > 1)
            {
                /*
                * Error : Node IDs and Slave IDs are not matching
                */
                return false;
            }

            /*
               * Operation is complete when all of the MainNodeIDs matches, 
               * now the operation needs to be propagated through all the subnodes associated so far
               */
            int parentNodeIndex = (int)arrMainNodeIDs[0];
            // Element 0 of the buffer is used as an index into the graph, not as a node ID.
            ADI_A2B_NODE parentNode1 = (ADI_A2B_NODE)A2BGraph[parentNodeIndex];
            ushort nNodeID;

            // Sub nodes are looked up by their plain IDs parent.nID+1 up to parent.nID+N-1, where
            // N is nNumSubNodesContdToMainNode. The sub node that shares the parent's own nID is
            // handled after the loop. With N of 1 or less the loop does not run.
            for (int i = parentNode1.nNumSubNodesContdToMainNode - 1; i > 0; i--)
            {
                int nNodeIndex;
                // The lookup needs unprefixed IDs, which is why the parent's nID is changed only
                // after this loop has finished.
                nNodeID = (ushort)(parentNode1.nID + i);
                if (GraphUtility.adi_a2b_getSubNodeIndex(A2BGraph, nNodeID, out nNodeIndex))
                {

                    ADI_A2B_NODE childNode = (ADI_A2B_NODE)A2BGraph[nNodeIndex];
                    // Worked example with chain 2, parent nID 0 and N=3: i=2 finds node 2, which
                    // becomes 0x202 with source 0x201. Then i=1 finds node 1, which becomes 0x201
                    // with source 0x200. Each source is the prefixed ID of the node before it, as
                    // long as the low byte does not wrap. The cast to ushort keeps only the low 8
                    // bits of the chain ID.
                    childNode.nID = (ushort)((nChainID << 8) | childNode.nID);
                    childNode.nA2BSrcNodeID = (ushort)(childNode.nID - 1);
                }

            }
            // The first sub node carries the same plain nID as the main node, so it is found with
            // the main node's unchanged ID.
            nNodeID = parentNode1.nID;
            if (GraphUtility.adi_a2b_getSubNodeIndex(A2BGraph, nNodeID, out int nodeIndex1))
            {
                /* 
                  * Update Child Node
                  */
                ADI_A2B_NODE childNode = (ADI_A2B_NODE)A2BGraph[nodeIndex1];
                // The sub node is updated first and the main node second, and then the sub node's
                // source is set to the main node's new ID. In the example both become 0x200, and
                // the source of node 0x201 set in the loop now matches the main node.
                childNode.nID |= (ushort)(nChainID << 8);
                parentNode1.nID |= (ushort)(nChainID << 8);
                childNode.nA2BSrcNodeID = parentNode1.nID;
            }
            // A sub node that the lookup does not find is skipped, and the method still returns
            // true.
            return true;
        }

        /// <summary>
        /// Gets the pin function enumeration from the provided function name.
        /// </summary>
        /// <param name="func">Function name</param>
        /// <returns>Pin function enumeration.</returns>
        public static A2B_PIN_FUNCTION GetFuncEnumFromName(string func)
        {
            // Matching is exact and case-sensitive, so "rx0" or a string with spaces gives
            // FUNC_NA. A null string also falls through to the default branch.
            A2B_PIN_FUNCTION eFunc = A2B_PIN_FUNCTION.FUNC_NA;
            switch (func)
            {
                case "RX0":
                    {
                        eFunc = A2B_PIN_FUNCTION.FUNC_RX0;
                        break;
                    }
                case "RX1":
                    {
                        eFunc = A2B_PIN_FUNCTION.FUNC_RX1;
                        break;
                    }
                case "RX2":
                    {
                        eFunc = A2B_PIN_FUNCTION.FUNC_RX2;
                        break;
                    }
                case "RX3":
                    {
                        eFunc = A2B_PIN_FUNCTION.FUNC_RX3;
                        break;
                    }
                case "TX0":
                    {
                        eFunc = A2B_PIN_FUNCTION.FUNC_TX0;
                        break;
                    }
                case "TX1":
                    {
                        eFunc = A2B_PIN_FUNCTION.FUNC_TX1;
                        break;
                    }
                case "TX2":
                    {
                        eFunc = A2B_PIN_FUNCTION.FUNC_TX2;
                        break;
                    }
                case "TX3":
                    {
                        eFunc = A2B_PIN_FUNCTION.FUNC_TX3;
                        break;
                    }
                case "PDM0":
                    {
                        eFunc = A2B_PIN_FUNCTION.FUNC_PDM0;
                        break;
                    }
                case "PDM1":
                    {
                        eFunc = A2B_PIN_FUNCTION.FUNC_PDM1;
                        break;
                    }
                case "GPIO":
                    {
                        eFunc = A2B_PIN_FUNCTION.FUNC_GPIO;
                        break;
                    }
                case "I2C":
                    {
                        eFunc = A2B_PIN_FUNCTION.FUNC_I2C;
                        break;
                    }
                // The text names drop the underscores of the enum names, for example "SPISLAVE"
                // for FUNC_SPI_SLAVE and "RRSTRB" for FUNC_RR_STRB.
                case "SPISLAVE":
                    {
                        eFunc = A2B_PIN_FUNCTION.FUNC_SPI_SLAVE;
                        break;
                    }
                case "SPIMASTER":
                    {
                        eFunc = A2B_PIN_FUNCTION.FUNC_SPI_MASTER;
                        break;
                    }
                case "SS0":
                    {
                        eFunc = A2B_PIN_FUNCTION.FUNC_SS0;
                        break;
                    }
                case "SS1":
                    {
                        eFunc = A2B_PIN_FUNCTION.FUNC_SS1;
                        break;
                    }
                case "SS2":
                    {
                        eFunc = A2B_PIN_FUNCTION.FUNC_SS2;
                        break;
                    }
                case "RRSTRB":
                    {
                        eFunc = A2B_PIN_FUNCTION.FUNC_RR_STRB;
                        break;
                    }
                case "PDMCLK":
                    {
                        eFunc = A2B_PIN_FUNCTION.FUNC_PDM_CLK;
                        break;
                    }
                case "MCLKIN":
                    {
                        eFunc = A2B_PIN_FUNCTION.FUNC_MCLK_IN;
                        break;
                    }
                case "I2CADDR1":
                    {
                        eFunc = A2B_PIN_FUNCTION.FUNC_I2C_ADDR1;
                        break;
                    }
                case "I2CADDR2":
                    {
                        eFunc = A2B_PIN_FUNCTION.FUNC_I2C_ADDR2;
                        break;
                    }
                case "I2CCLKOUT1":
                    {
                        eFunc = A2B_PIN_FUNCTION.FUNC_I2C_CLKOUT1;
                        break;
                    }
                case "I2CCLKOUT2":
                    {
                        eFunc = A2B_PIN_FUNCTION.FUNC_I2C_CLKOUT2;
                        break;
                    }
                case "PWMCH1":
                    {
                        eFunc = A2B_PIN_FUNCTION.FUNC_PWM_CH1;
                        break;
                    }
                case "PWMCH2":
                    {
                        eFunc = A2B_PIN_FUNCTION.FUNC_PWM_CH2;
                        break;
                    }
                case "PWMCH3":
                    {
                        eFunc = A2B_PIN_FUNCTION.FUNC_PWM_CH3;
                        break;
                    }
                case "PWMOE":
                    {
                        eFunc = A2B_PIN_FUNCTION.FUNC_PWM_OE;
                        break;
                    }
                // Unknown names, including "NA", map to FUNC_NA, so "NA" survives a round trip
                // through both methods.
                default:
                    {
                        eFunc = A2B_PIN_FUNCTION.FUNC_NA;
                        break;
                    }
            }
            return eFunc;
        }

        /// <summary>
        /// Gets the function name for the provided function enumeration.
        /// </summary>
        /// <param name="eFunc">Function enumeration</param>
        /// <returns>Function name.</returns>
        public static string GetNameFromFuncEnum(A2B_PIN_FUNCTION eFunc)
        {
            // Each name returned here is accepted by GetFuncEnumFromName and gives back the same
            // enum value. Any value without a case, including FUNC_NA, becomes "NA".
            string strFuncName = "NA";
            switch (eFunc)
            {
                case A2B_PIN_FUNCTION.FUNC_RX0:
                    {
                        strFuncName = "RX0";
                        break;
                    }
                case A2B_PIN_FUNCTION.FUNC_RX1:
                    {
                        strFuncName = "RX1";
                        break;
                    }
                case A2B_PIN_FUNCTION.FUNC_RX2:
                    {
                        strFuncName = "RX2";
                        break;
                    }
                case A2B_PIN_FUNCTION.FUNC_RX3:
                    {
                        strFuncName = "RX3";
                        break;
                    }
                case A2B_PIN_FUNCTION.FUNC_TX0:
                    {
                        strFuncName = "TX0";
                        break;
                    }
                case A2B_PIN_FUNCTION.FUNC_TX1:
                    {
                        strFuncName = "TX1";
                        break;
                    }
                case A2B_PIN_FUNCTION.FUNC_TX2:
                    {
                        strFuncName = "TX2";
                        break;
                    }
                case A2B_PIN_FUNCTION.FUNC_TX3:
                    {
                        strFuncName = "TX3";
                        break;
                    }
                case A2B_PIN_FUNCTION.FUNC_PDM0:
                    {
                        strFuncName = "PDM0";
                        break;
                    }
                case A2B_PIN_FUNCTION.FUNC_PDM1:
                    {
                        strFuncName = "PDM1";
                        break;
                    }
                case A2B_PIN_FUNCTION.FUNC_GPIO:
                    {
                        strFuncName = "GPIO";
                        break;
                    }
                case A2B_PIN_FUNCTION.FUNC_I2C:
                    {
                        strFuncName = "I2C";
                        break;
                    }
                // These names must stay identical to the case labels in GetFuncEnumFromName, or a
                // saved name would read back as FUNC_NA.
                case A2B_PIN_FUNCTION.FUNC_SPI_SLAVE:
                    {
                        strFuncName = "SPISLAVE";
                        break;
                    }
                case A2B_PIN_FUNCTION.FUNC_SPI_MASTER:
                    {
                        strFuncName = "SPIMASTER";
                        break;
                    }
                case A2B_PIN_FUNCTION.FUNC_SS0:
                    {
                        strFuncName = "SS0";
                        break;
                    }
                case A2B_PIN_FUNCTION.FUNC_SS1:
                    {
                        strFuncName = "SS1";
                        break;
                    }
                case A2B_PIN_FUNCTION.FUNC_SS2:
                    {
                        strFuncName = "SS2";
                        break;
                    }
                case A2B_PIN_FUNCTION.FUNC_RR_STRB:
                    {
                        strFuncName = "RRSTRB";
                        break;
                    }
                case A2B_PIN_FUNCTION.FUNC_PDM_CLK:
                    {
                        strFuncName = "PDMCLK";
                        break;
                    }
                case A2B_PIN_FUNCTION.FUNC_MCLK_IN:
                    {
                        strFuncName = "MCLKIN";
                        break;
                    }
                case A2B_PIN_FUNCTION.FUNC_I2C_ADDR1:
                    {
                        strFuncName = "I2CADDR1";
                        break;
                    }
                case A2B_PIN_FUNCTION.FUNC_I2C_ADDR2:
                    {
                        strFuncName = "I2CADDR2";
                        break;
                    }
                case A2B_PIN_FUNCTION.FUNC_I2C_CLKOUT1:
                    {
                        strFuncName = "I2CCLKOUT1";
                        break;
                    }
                case A2B_PIN_FUNCTION.FUNC_I2C_CLKOUT2:
                    {
                        strFuncName = "I2CCLKOUT2";
                        break;
                    }
                case A2B_PIN_FUNCTION.FUNC_PWM_CH1:
                    {
                        strFuncName = "PWMCH1";
                        break;
                    }
                case A2B_PIN_FUNCTION.FUNC_PWM_CH2:
                    {
                        strFuncName = "PWMCH2";
                        break;
                    }
                case A2B_PIN_FUNCTION.FUNC_PWM_CH3:
                    {
                        strFuncName = "PWMCH3";
                        break;
                    }
                case A2B_PIN_FUNCTION.FUNC_PWM_OE:
                    {
                        strFuncName = "PWMOE";
                        break;
                    }
                // Enum values without a case of their own fall here. Their text form is "NA",
                // which reads back as FUNC_NA, not as the original value.
                default:
                    {
                        strFuncName = "NA";
                        break;
                    }
            }
            return strFuncName;
        }
        #endregion
    }
}
