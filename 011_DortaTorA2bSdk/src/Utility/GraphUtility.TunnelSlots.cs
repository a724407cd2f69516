/*
 * Plans where a data tunnel's slots sit on a chain made of one main node and subnodes, where each
 * subnode is looked up by the main node's nID plus its index. FindTunnelNodes collects slot counts
 * for a tunnel's start node, the nodes in between and its end node into four lists.
 * ConfigureNodeDownSlotTDM and ConfigureNodeUpSlotTDM compare those lists to pick a slot position
 * or report that no position fits. The Collect and CalculateTunnelOffset methods choose end
 * positions and fill a per-node offset array by walking the chain. SetTunnelMask and
 * updatedValueMask2 then change node registers, masks and slot indexes in place, so every node
 * object in aAllNodes is shared, mutable state.
 */
using DortaTor.A2bSdk;
using DortaTor.A2bSdk.Api;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace DortaTor.A2bSdk.Utility
{
    public static partial class GraphUtility

    {   
        /// <summary>
        /// Gets the slot intervals.
        /// </summary>
        /// <param name="aAllNodes">a all nodes.</param>
        /// <param name="iDwnSlots">The i dwn slots.</param>
        /// <param name="jDwnSlots">The j dwn slots.</param>
        /// <param name="iUpSlots">The i up slots.</param>
        /// <param name="jUpSlots">The j up slots.</param>
        /// <param name="ainode">The i node.</param>
        /// <param name="ajnode">The j node.</param>
        /// <param name="aMainNode">a main node.</param>
        /// <param name="subNodeindex">The sub node index.</param>
        /// <param name="nNumOfSubNodes">The n num of sub nodes.</param>
        private static void FindTunnelNodes(ArrayList aAllNodes, ref List<int> iDwnSlots, ref List<int> jDwnSlots, ref List<int> iUpSlots, ref List<int> jUpSlots, ref A2bNode.ADI_A2B_NODE ainode, ref A2bNode.ADI_A2B_NODE ajnode, A2bNode.ADI_A2B_NODE aMainNode, int subNodeindex, int nNumOfSubNodes)
        {
            // Appends to the four lists and never clears them, so the caller controls what they
            // already hold. The i lists get start-side counts: the start node's own slots, 0 for
            // each active middle node, and the end node's own slots. The j lists get counts seen
            // from the far side. The slot-TDM methods below later compare these lists by their
            // maximum and minimum.
            int nTmp2;
            int nTmp3;
            int nTmp4;
            int nTmp5;
            ushort iNodeID;
            // Index -1 stands for the main node itself, which contributes 0 to both i lists.
            if (subNodeindex == -1)
            {
                ainode = aMainNode;
                iDwnSlots.Add(0);
                iUpSlots.Add(0);
                // For the main node, its own UPSLOTS and DNSLOTS go straight into the j lists;
                // GetUpStreamBase and the port helpers are not used here.
                jUpSlots.Add(aMainNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS);
                jDwnSlots.Add(aMainNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS);
            }
            else
            {
                // Subnode IDs are the main node's nID plus an index: with nID 0 and subNodeindex 1
                // the start is subnode 1.
                iNodeID = (ushort)(aMainNode.nID + (ushort)subNodeindex);
                ainode = adi_a2bGetNode(aAllNodes, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, iNodeID);
                iDwnSlots.Add(ainode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS);
                iUpSlots.Add(ainode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS);
                // jUp gets the next subnode's UPSLOTS + LUPSLOTS, or 0 when CheckForLastSubNode
                // reports this node as the last one; jDwn gets this node's DNSLOTS + (LDNSLOTS &
                // 0x7F).
                nTmp2 = GetUpStreamBase(ainode, aAllNodes);
                nTmp3 = GetDnPortSlotsUptoNode(ainode, aAllNodes);
                jDwnSlots.Add(nTmp3);
                jUpSlots.Add(nTmp2);

            }
            //For Subnodes contributed to Tunnel
            for (int i = subNodeindex + 1; i < nNumOfSubNodes; i++)
            {
                // Visits the nodes strictly between the start index and index nNumOfSubNodes. With
                // subNodeindex 1 and nNumOfSubNodes 3, only subnode 2 is visited.
                iNodeID = (ushort)(aMainNode.nID + (ushort)i);
                A2bNode.ADI_A2B_NODE oSubNodeInfo = adi_a2bGetNode(aAllNodes, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, iNodeID);
                // A passive middle node adds only its own register counts, and only to the j
                // lists.
                if (oSubNodeInfo.TunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.PASSIVE)
                {
                    jUpSlots.Add(oSubNodeInfo.oProperties.nCTLRegister.nREG_A2B_UPSLOTS);
                    jDwnSlots.Add(oSubNodeInfo.oProperties.nCTLRegister.nREG_A2B_DNSLOTS);
                }
                else
                {
                    // Any non-passive middle node adds 0 to both i lists and two values to each j
                    // list: its upstream and downstream base plus its own port totals.
                    iDwnSlots.Add(0);
                    iUpSlots.Add(0);
                   
                    nTmp2 = GetUpStreamBase(oSubNodeInfo, aAllNodes);
                    nTmp3 = GetDnPortSlotsUptoNode(oSubNodeInfo, aAllNodes);
                    nTmp4 = GetUpPortSlotsUptoNode(oSubNodeInfo, aAllNodes);
                    nTmp5 = GetDnStreamBase(oSubNodeInfo, aAllNodes);
                    jUpSlots.Add(nTmp2);
                    jUpSlots.Add(nTmp4);
                    jDwnSlots.Add(nTmp3);
                    jDwnSlots.Add(nTmp5);
                }

            }
            // The end node is the subnode at index nNumOfSubNodes, so that index must name an
            // existing subnode.
            iNodeID = (ushort)(aMainNode.nID + (ushort)nNumOfSubNodes);
            ajnode = adi_a2bGetNode(aAllNodes, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, iNodeID);
            iDwnSlots.Add(ajnode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS);
            iUpSlots.Add(ajnode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS);
            // jUp gets the end node's UPSLOTS + LUPSLOTS. jDwn gets the previous subnode's DNSLOTS
            // + (LDNSLOTS & 0x7F), or the main node's DNSLOTS when the end node's nID is 0.
            nTmp4 = GetUpPortSlotsUptoNode(ajnode, aAllNodes);
            nTmp5 = GetDnStreamBase(ajnode, aAllNodes);
            jUpSlots.Add(nTmp4);
            jDwnSlots.Add(nTmp5);
        }

        /// <summary>
        /// Validates the downstream slots for clash.
        /// </summary>
        /// <param name="oStreamSettings">The o stream settings.</param>
        /// <param name="iDwnSlots">The i dwn slots.</param>
        /// <param name="jDwnSlots">The j dwn slots.</param>
        /// <param name="DwnVar">The dwn var.</param>
        /// <param name="ClashExists">If true, clash exists.</param>
        /// <param name="sNextNode">The s next node.</param>
        /// <param name="jNode">The j node.</param>
        /// <param name="sEvents">The s events.</param>
        private static void ConfigureNodeDownSlotTDM(ADI_A2B_STREAM_SETTINGS oStreamSettings, List<int> iDwnSlots, List<int> jDwnSlots, ref int DwnVar, ref bool ClashExists, string sNextNode, A2bNode.ADI_A2B_NODE jNode, A2bSdkEvents sEvents)
        {
            // Max and Min throw on an empty list, so both lists need at least one entry, which
            // FindTunnelNodes always adds. Example: iDwnSlots {0, 4} and jDwnSlots {6, 8} give 4
            // <= 6, so DwnVar becomes 4 and ClashExists is left as it was.
            int VarFirst_lastDwnSlots = iDwnSlots.Max();
            int VarSecond_FirstDwnSlots = jDwnSlots.Min();

            // The case where the start side ends at or before where the far side begins.
            if (VarFirst_lastDwnSlots <= VarSecond_FirstDwnSlots)
            {
                DwnVar = VarFirst_lastDwnSlots;
                return;
            }
            else if (oStreamSettings.bApplyTunnelWorkAround == false)
            {
                // Without the workaround flag, the error is reported through MessageBox.Show with
                // sEvents, and both DwnVar and ClashExists keep their incoming values.
                MessageBox.Show("Unable to create " + sNextNode + " Tunnel as the Node is reaching Limit of slot Utilization.Increase the SlotSize to work with this Tunnel", "IDE", MessageBoxButtons.OK, MessageBoxIcon.Error, sEvents);
                
                return;

            }
            else if (VarSecond_FirstDwnSlots >= jNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS)
            {
                // With the workaround flag set, the far side's first slot is used when it is not
                // below jNode's DNSLOTS. Example: iDwnSlots {0, 7}, jDwnSlots {6, 8}, DNSLOTS 5
                // gives 6 >= 5, so DwnVar is 6.
                DwnVar = VarSecond_FirstDwnSlots;
                
            }

            else
            {
                // Reached only with the workaround on when the far side's minimum is below jNode's
                // DNSLOTS; outputs stay unchanged.
                MessageBox.Show("Unable to create " + sNextNode + " Tunnel as the Node is reaching Limit of slot Utilization.Increase the SlotSize to work with this Tunnel", "IDE", MessageBoxButtons.OK, MessageBoxIcon.Error, sEvents);
                
                return;
            }

            // Only the workaround branch that assigns DwnVar reaches this line, so ClashExists
            // becomes true only when the far side's minimum was chosen.
            ClashExists = true;
        }

        /// <summary>
        /// Validates the upstream slots for clash.
        /// </summary>
        /// <param name="oStreamSettings">The o stream settings.</param>
        /// <param name="iUpSlots">The i up slots.</param>
        /// <param name="jUpSlots">The j up slots.</param>
        /// <param name="UpVar">The up var.</param>
        /// <param name="ClashExists">If true, clash exists.</param>
        /// <param name="sNextNode">The s next node.</param>
        /// <param name="jNode">The j node.</param>
        /// <param name="sEvents">The s events.</param>
        private static void ConfigureNodeUpSlotTDM(ADI_A2B_STREAM_SETTINGS oStreamSettings, List<int> iUpSlots, List<int> jUpSlots, ref int UpVar, ref bool ClashExists, string sNextNode, A2bNode.ADI_A2B_NODE jNode, A2bSdkEvents sEvents)
        {
            // Mirrors ConfigureNodeDownSlotTDM for the up lists, checking against jNode's UPSLOTS.
            // Max and Min throw on an empty list.
            int iNodeLastUpSlots = iUpSlots.Max();
            int jNodeFirstUpSlots = jUpSlots.Min();
            // Example: iUpSlots {0, 2} and jUpSlots {3, 5} give 2 <= 3, so UpVar is 2 and no clash
            // is flagged.
            if (iNodeLastUpSlots <= jNodeFirstUpSlots)
            {
                UpVar = iNodeLastUpSlots;
                return;
            }
            else if (oStreamSettings.bApplyTunnelWorkAround == false)
            {
                // Without the workaround flag, the error is reported and both UpVar and
                // ClashExists keep their incoming values.
                MessageBox.Show("Unable to create " + sNextNode + " Tunnel as the Node is reaching Limit of slot Utilization.Increase the SlotSize to work with this Tunnel", "IDE", MessageBoxButtons.OK, MessageBoxIcon.Error, sEvents);
                
                return;

            }
            else if (jNodeFirstUpSlots >= jNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS)
            {
                // Example: iUpSlots {0, 6}, jUpSlots {4, 9}, with jNode UPSLOTS 4, gives 4 >= 4,
                // so UpVar is 4 and the method falls through to flag a clash.
                UpVar = jNodeFirstUpSlots;
                
            }
            else
            {
            // Workaround on, but the far side's minimum is below jNode's UPSLOTS; outputs stay
            // unchanged.
            MessageBox.Show("Unable to create " + sNextNode + " Tunnel as the Node is reaching Limit of slot Utilization.Increase the SlotSize to work with this Tunnel", "IDE", MessageBoxButtons.OK, MessageBoxIcon.Error , sEvents);
            
                return;
            }

            // Reached only after UpVar took the far side's minimum under the workaround.
            ClashExists = true;
        }

        /// <summary>
        /// Marks the cascading effect mainnode.
        /// </summary>
        /// <param name="aAllNodes">a all nodes.</param>
        /// <param name="IsNextMainNode">If true, is next main node.</param>
        /// <param name="aMainNode">a main node.</param>
        /// <param name="newNode">The new node.</param>
        /// <param name="iNnodePos">The i nnode pos.</param>
        /// <param name="subnodepos">The subnodepos.</param>
        private static void updatedValueMask(ArrayList aAllNodes, bool IsNextMainNode, A2bNode.ADI_A2B_NODE aMainNode, A2bNode.ADI_A2B_NODE newNode, int iNnodePos, int subnodepos)
        {
            // Does nothing unless IsNextMainNode is true. aMainNode and newNode are modified in
            // place through their shared objects.
            if (IsNextMainNode)
            {

                ushort nPreviousSubNodeId;
                // Visits the subnodes after iNnodePos up to nNumSubNodesContdToMainNode - 1; the
                // loop does not run when iNnodePos + 1 reaches that count.
                for (int i = iNnodePos + 1; i < aMainNode.nNumSubNodesContdToMainNode; i++)
                {
                    nPreviousSubNodeId = (ushort)(aMainNode.nID + (ushort)i);
                    A2bNode.ADI_A2B_NODE PreviousSubNode = adi_a2bGetNode(aAllNodes, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, nPreviousSubNodeId);
                    // The leak entry is added before the helper is asked whether to stop, so the
                    // node where the walk stops also receives it.
                    PreviousSubNode.TunnelInfo.dwnstreamLeak.Add(newNode.TunnelInfo.tunnelstream);
                    bool shouldWeBreak = CalculateLatencyDwnStreamMarkPos(PreviousSubNode, subnodepos, newNode.TunnelInfo.tunnelstream);
                    if (shouldWeBreak)
                        break;
                }
            }
        }

        /// <summary>
        /// Marks the effect mainnode.
        /// </summary>
        /// <param name="aAllNodes">a all nodes.</param>
        /// <param name="IsPreviousMainNode">If true, is previous main node.</param>
        /// <param name="aMainNode">a main node.</param>
        /// <param name="newNode">The new node.</param>
        /// <param name="iNnodePos">The i nnode pos.</param>
        /// <param name="subnodepos">The subnodepos.</param>
        private static void updatedValueMask2(ArrayList aAllNodes, bool IsPreviousMainNode, A2bNode.ADI_A2B_NODE aMainNode, A2bNode.ADI_A2B_NODE newNode, int iNnodePos, int subnodepos)
        {
            // Does nothing unless IsPreviousMainNode is true. Otherwise it adds newNode's tunnel
            // stream to subnodes before iNnodePos, and possibly to the main node, as an upstream
            // leak.
            ushort nPreviousSubNodeId;
            bool addToLeakList = true;
            if (IsPreviousMainNode)
            {
                bool terminated = false;
                // Walks back toward the main node, down to index 0, and records the tunnel as
                // an upstream leak on each subnode until the helper reports an end.
                for (int i = iNnodePos - 1; i >= 0; i--)
                {
                    nPreviousSubNodeId = (ushort)(aMainNode.nID + (ushort)i);
                    A2bNode.ADI_A2B_NODE PreviousSubNode = adi_a2bGetNode(aAllNodes, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, nPreviousSubNodeId);
                    PreviousSubNode.TunnelInfo.UpstreamLeak.Add(newNode.TunnelInfo.tunnelstream);
                    terminated = CalculateLatencyUpMarkPos(PreviousSubNode, subnodepos, newNode.TunnelInfo.tunnelstream);
                    if (terminated)
                        break;
                   
                }
                // Also true when the loop never ran, for example when iNnodePos is 0, so the main
                // node is then always updated.
                if (!terminated)
                {
                    // Stops the same tunnel from being listed twice on the main node: if any entry
                    // already has newNode's tunnelID, nothing is added. An empty list adds it
                    // directly.
                    if (aMainNode.TunnelInfo.UpstreamLeak.Count != 0)
                    {
                        foreach (ADI_A2B_TUNNEL_STREAM x in aMainNode.TunnelInfo.UpstreamLeak)
                        {
                            if (x.tunnelID == newNode.TunnelInfo.tunnelstream.tunnelID)
                            {
                                addToLeakList = false;
                            }
                        }
                    }
                    if (addToLeakList)
                        aMainNode.TunnelInfo.UpstreamLeak.Add(newNode.TunnelInfo.tunnelstream);

                    // The main node's UPSLOTS grows by the tunnel's up-slot count only when it is
                    // above subnodepos. Example: UPSLOTS 6, subnodepos 2 and numUpSlots 3 give 9.
                    if (aMainNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS > subnodepos)
                            aMainNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS +=(ushort) newNode.TunnelInfo.tunnelstream.numUpSlots;
                        
                        // Runs whenever the walk did not stop early, whether or not UPSLOTS grew,
                        // shifting the main node's up-consume indexes by numUpSlots at subnodepos.
                        UpdateSlotIndexes(ref aMainNode.UpConsumeSlotIndexByName, subnodepos, newNode.TunnelInfo.tunnelstream.numUpSlots);
                    
                }
            }
        }

        /// <summary>
        /// Farthest up stream tunnel.
        /// </summary>
        /// <param name="aAllNodes">a all nodes.</param>
        /// <param name="jUpStreamList">The j up stream list.</param>
        /// <param name="sortedUpStreamTunnelList">The sorted up stream tunnel list.</param>
        /// <param name="aSubNodeTunInfo">The a sub node tun info.</param>
        /// <param name="aMainNode">a main node.</param>
        /// <param name="subnodepos">The subnodepos.</param>
        private static void CollectTunnelNodesByLast(ArrayList aAllNodes, List<ADI_A2B_TUNNEL_STREAM> jUpStreamList, ADI_A2B_TUNNEL_STREAM[] sortedUpStreamTunnelList, ref ArrayList aSubNodeTunInfo, A2bNode.ADI_A2B_NODE aMainNode, int subnodepos)
        {
            // Walks the sorted tunnels from last to first. It appends a tunnel's last member ID to
            // aSubNodeTunInfo unless another up-type tunnel node lies between that end and
            // subnodepos and the end-position test fails.
            for (int i = sortedUpStreamTunnelList.Length - 1; i >= 0; i--)
            {   
                bool bFarthest = true;
                  // Last throws on an empty sequence, so every tunnel must list at least one
                  // member node.
                  int nEndPos = sortedUpStreamTunnelList[i].memberNodeID.Last();
                  int nLocalTunnelID = sortedUpStreamTunnelList[i].tunnelID;
                  // Steps back from just before the end toward subnodepos; when subnodepos is -1,
                  // the final step is j == -1, which maps to the main node.
                  for (int j = nEndPos - 1; j >= subnodepos; j--)
                   {
                    A2bNode.ADI_A2B_NODE anode;
                    if (j == -1)
                        anode = aMainNode;
                    else
                        anode = adi_a2bGetNode(aAllNodes, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, (ushort)(aMainNode.nID + (ushort)j));
                   int nAnodeTUClockId = anode.TunnelInfo.tunnelstream.tunnelID;
                
                    // Only nodes in an up-type tunnel position whose tunnel ID differs from the
                    // one being checked can clear the flag; nodes of the same tunnel are ignored.
                    if (anode.GetTunnelPosition() == ConstantData.uptunneltype && nAnodeTUClockId!= nLocalTunnelID)
                    {
                        // jUpStreamList is indexed with the same i as the sorted array, so it must
                        // be at least as long. Once bFarthest is false it stays false, because the
                        // test requires it to be true already. Example: end 4 against a list entry
                        // whose last member is 4 gives 4 > 4 false, so 4 is not added.
                        if (nEndPos > jUpStreamList[i].memberNodeID.Last() && bFarthest)
                        {
                            bFarthest = true;
                        }
                        else
                        {
                            bFarthest = false;
                        }
                    }
                 
                }//for j

                if (bFarthest)
                {
                    // Positions are stored as boxed ints; ArrayList.Contains compares with Equals,
                    // so later checks with int indexes match them.
                    aSubNodeTunInfo.Add(nEndPos);
                }
            }//for i
        }

        /// <summary>
        /// Farthest down stream tunnel.
        /// </summary>
        /// <param name="aAllNodes">a all nodes.</param>
        /// <param name="jDwnStreamList">The j dwn stream list.</param>
        /// <param name="sortedDpwnstreamTunnelList">The sorted dpwnstream tunnel list.</param>
        /// <param name="aSubNodeTunInfo">The a sub node tun info.</param>
        /// <param name="aMainNode">a main node.</param>
        /// <param name="subnodepos">The subnodepos.</param>
        private static void CollectTunnelNodesByFirst(ArrayList aAllNodes, List<ADI_A2B_TUNNEL_STREAM> jDwnStreamList, ADI_A2B_TUNNEL_STREAM[] sortedDpwnstreamTunnelList, ref ArrayList aSubNodeTunInfo, A2bNode.ADI_A2B_NODE aMainNode, int subnodepos)
        {
            // Mirrors CollectTunnelNodesByLast for downstream tunnels. It walks the sorted array
            // from first to last, uses each tunnel's first member, and looks forward toward
            // subnodepos.
            for (int i = 0; i <= sortedDpwnstreamTunnelList.Length - 1; i++)
            {
                bool bFarthest = true;
              
                  // First throws on an empty sequence, so each tunnel needs at least one member.
                  int nEndPos = sortedDpwnstreamTunnelList[i].memberNodeID.First();
                    int nLocalTunnelID = sortedDpwnstreamTunnelList[i].tunnelID;
                    // Walks from the node after the tunnel's first member up to and including
                    // subnodepos; if the first member is at or beyond subnodepos, nothing is
                    // checked and the position is kept.
                    for (int j = nEndPos + 1; j <= subnodepos; j++)
                    {
                        A2bNode.ADI_A2B_NODE anode = adi_a2bGetNode(aAllNodes, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, (ushort)(aMainNode.nID + (ushort)j));
                       int nAnodeTUClockId = anode.TunnelInfo.tunnelstream.tunnelID;
                    
                        // Only down-type tunnel nodes of a different tunnel are tested;
                        // jDwnStreamList[i] must exist for every i in the sorted array.
                        if (anode.GetTunnelPosition() == ConstantData.dwntunneltype && nAnodeTUClockId != nLocalTunnelID)
                        {

                            // The flag survives only while the start lies before the listed
                            // tunnel's first member, for example 1 < 3. A single failure clears it
                            // for good.
                            if (nEndPos < jDwnStreamList[i].memberNodeID.First() && bFarthest)
                            {
                                bFarthest = true;
                            }
                            else
                            {
                                bFarthest = false;
                            }


                        }
                   
                }//for j

                if (bFarthest)
                {
                        // Adds the tunnel's first member ID as a boxed int, which later Contains
                        // checks match against loop indexes.
                        aSubNodeTunInfo.Add(nEndPos);
                }

            }
        }

        /// <summary>
        /// Calculates the latency up mark position.
        /// </summary>
        /// <param name="aAllNodes">a all nodes.</param>
        /// <param name="nFrameMarkDataArray">The n frame mark data array.</param>
        /// <param name="aSubNodeTunInfo">The a sub node tun info.</param>
        /// <param name="aMainNode">a main node.</param>
        /// <param name="nMainNodePos">The n main node pos.</param>
        /// <param name="joinPos">The join pos.</param>
        /// <param name="txtFormat">The tunnel id of the previously visited node.</param>
        private static void CalculateTunnelOffsetUp(ArrayList aAllNodes, ref int[] nFrameMarkDataArray, ArrayList aSubNodeTunInfo, A2bNode.ADI_A2B_NODE aMainNode, int nMainNodePos, int joinPos, int txtFormat)
        {
            // Fills nFrameMarkDataArray forward: slot i + 1 holds the value for the node at index
            // i, and it builds on slot i. So the array needs at least joinPos + 1 entries, and
            // subnode nMainNodePos + 1 through joinPos must exist, because the node after i is
            // read too.
            for (int i = nMainNodePos; i < joinPos; i++)
            {
                 A2bNode.ADI_A2B_NODE aNode;
                
                // Index -1 is the main node; it only seeds slot 0 with 0 and does not change
                // txtFormat.
                if (i == -1)
                {
                    aNode = aMainNode;
                   
                    nFrameMarkDataArray[0] = 0;
                }
                else
                {
                    // The node after i is read on every pass, including the last one at joinPos -
                    // 1, so subnode joinPos must exist.
                    A2bNode.ADI_A2B_NODE aNextNode = adi_a2bGetNode(aAllNodes, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, (ushort)(aMainNode.nID + (ushort)(i+1)));
                    A2bNode.ADI_A2B_NODE aPreviousNode;
                    if (i - 1 == -1)
                    {
                        aPreviousNode = aMainNode;
                    }
                    else
                    {
                        aPreviousNode = adi_a2bGetNode(aAllNodes, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, (ushort)(aMainNode.nID + (ushort)(i - 1)));
                    }
                     aNode = adi_a2bGetNode(aAllNodes, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, (ushort)(aMainNode.nID + (ushort)i));
                    
                    int nValueAccumulated = 0;
                    // A position listed in aSubNodeTunInfo restarts the running value from 0
                    // instead of carrying slot i forward.
                    if (!aSubNodeTunInfo.Contains(i))
                    {
                        nValueAccumulated = nFrameMarkDataArray[i];
                    }
                    // Only the first matching branch applies. The low nibble of DTSLOTS is where
                    // SetTunnelMask stores the tunnel's down-slot count. Example: slot i = 0, and
                    // a previous node with DTSLOTS 0x23 in an up-type position gives 0 + 3 = 3 for
                    // an active node of another tunnel.
                    if (aNode.TunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.ACTIVE && txtFormat != aNode.TunnelInfo.tunnelstream.tunnelID
                        && aPreviousNode.GetTunnelPosition() == ConstantData.uptunneltype
                        && aPreviousNode.oProperties.nDataTunlRegister.nREG_A2B_DTDNOFFS != aNode.oProperties.nDataTunlRegister.nREG_A2B_DTDNOFFS)
                    {
                        nValueAccumulated += aPreviousNode.oProperties.nDataTunlRegister.nREG_A2B_DTSLOTS & 0xF;
                    }
                    else if (aNode.TunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.PASSIVE && aPreviousNode.GetTunnelPosition() == ConstantData.uptunneltype)
                    {
                        // A passive node behind an up-type node adds the previous node's
                        // low-nibble count whatever the tunnel IDs are.
                        nValueAccumulated += aPreviousNode.oProperties.nDataTunlRegister.nREG_A2B_DTSLOTS & 0xF;
                    }                    
                    else if (aPreviousNode.TunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.PASSIVE && aNode.GetTunnelPosition() == ConstantData.dwntunneltype && txtFormat == aNode.TunnelInfo.tunnelstream.tunnelID)
                        {
                        // When the previous node is passive and this down-type node continues the
                        // same tunnel, the previous node's down-slot count is taken off again.
                        nValueAccumulated -= aPreviousNode.TunnelInfo.tunnelstream.numDwnSlots;
                    }
                    else if (aNode.TunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.ACTIVE && txtFormat == aNode.TunnelInfo.tunnelstream.tunnelID
                        && aPreviousNode.GetTunnelPosition() == ConstantData.uptunneltype
                        && aNode.GetTunnelPosition()!= ConstantData.dwntunneltype)
                    {
                        // An active node continuing the same tunnel, behind an up-type node and
                        // not itself in a down-type position, adds the low-nibble count.
                        nValueAccumulated += aPreviousNode.oProperties.nDataTunlRegister.nREG_A2B_DTSLOTS & 0xF;
                    }
                    else if (aNode.TunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.ACTIVE && aNextNode.oProperties.nDataTunlRegister.nREG_A2B_DTDNOFFS < aNode.oProperties.nDataTunlRegister.nREG_A2B_DTDNOFFS
                        && txtFormat != aNode.TunnelInfo.tunnelstream.tunnelID  
                        && !aSubNodeTunInfo.Contains(i)) 
                    {
                        // Replaces rather than adds: the value becomes the next node's DTDNOFFS
                        // plus its low-nibble count. Example: DTDNOFFS 5 with DTSLOTS 0x12 gives
                        // 7.
                        nValueAccumulated = aNextNode.oProperties.nDataTunlRegister.nREG_A2B_DTDNOFFS +
                            (aNextNode.oProperties.nDataTunlRegister.nREG_A2B_DTSLOTS & 0xF);
                    }                   
                    // Carries this node's tunnel ID into the next pass, so the same-tunnel tests
                    // compare neighbouring nodes.
                    txtFormat = aNode.TunnelInfo.tunnelstream.tunnelID;
                    nFrameMarkDataArray[i + 1] = nValueAccumulated;
                }
            }
        }

        /// <summary>
        /// Calculates the latency dwn stream mark position.
        /// </summary>
        /// <param name="aAllNodes">a all nodes.</param>
        /// <param name="nFrameMarkDataArray">The n frame mark data array.</param>
        /// <param name="aSubNodeTunInfo">The a sub node tun info.</param>
        /// <param name="aMainNode">a main node.</param>
        /// <param name="dwnSlotPos">The dwn slot pos.</param>
        /// <param name="joinPos">The join pos.</param>
        /// <param name="txtFormat">The tunnel id of the previously visited node.</param>
        private static void  CalculateTunnelOffsetDown(ArrayList aAllNodes, ref int[] nFrameMarkDataArray, ArrayList aSubNodeTunInfo, A2bNode.ADI_A2B_NODE aMainNode, int dwnSlotPos, int joinPos, int txtFormat)
        {
            // Walks backward from joinPos - 1 down to dwnSlotPos + 1. Slot i + 1 holds node i's
            // value and starts from slot i + 2, so the array needs at least joinPos + 2 entries,
            // and the last pass reads slot joinPos + 1.
            for (int i = joinPos - 1; i > dwnSlotPos; i--)
            {
                A2bNode.ADI_A2B_NODE aNode;
                
                A2bNode.ADI_A2B_NODE aPreviousNode;
                // When the previous node is the main node, slot 0 is seeded with the main node's
                // DTUPOFFS.
                if (i - 1 == -1)
                {
                    aPreviousNode = aMainNode;
                   
                    nFrameMarkDataArray[0] = aMainNode.oProperties.nDataTunlRegister.nREG_A2B_DTUPOFFS; 
                }
                else
                {
                    aPreviousNode = adi_a2bGetNode(aAllNodes, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, (ushort)(aMainNode.nID + (ushort)(i-1)));
                   
                }
                aNode = adi_a2bGetNode(aAllNodes, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, (ushort)(aMainNode.nID + (ushort)i));
                A2bNode.ADI_A2B_NODE aNextNode = adi_a2bGetNode(aAllNodes, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, (ushort)(aMainNode.nID + (ushort)(i+1)));

                int nValueAccumulated = 0;
                // The value carries forward from slot i + 2 only when neither i nor i + 1 is a
                // listed end position; otherwise it restarts at 0.
                if (!aSubNodeTunInfo.Contains(i) && !aSubNodeTunInfo.Contains(i+1))
                {
                    nValueAccumulated = nFrameMarkDataArray[i+2];
                }
                // Only the first matching branch applies. (DTSLOTS >> 4) & 0xF reads the high
                // nibble, where SetTunnelMask stores the up-slot count; for DTSLOTS 0x23 that is
                // 2.
                if (aNode.TunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.ACTIVE && txtFormat != aNode.TunnelInfo.tunnelstream.tunnelID && aNextNode.GetTunnelPosition() == ConstantData.dwntunneltype
                    && aNextNode.oProperties.nDataTunlRegister.nREG_A2B_DTUPOFFS != aNode.oProperties.nDataTunlRegister.nREG_A2B_DTUPOFFS)
                {
                    nValueAccumulated += (aNextNode.oProperties.nDataTunlRegister.nREG_A2B_DTSLOTS>>4) & 0xF;
                }
                else if (aNode.TunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.PASSIVE && aNextNode.GetTunnelPosition() == ConstantData.dwntunneltype)
                {
                    // A passive node ahead of a down-type node adds that node's high-nibble count
                    // whatever the tunnel IDs are.
                    nValueAccumulated += (aNextNode.oProperties.nDataTunlRegister.nREG_A2B_DTSLOTS >> 4) & 0xF;
                }
                else if (aNextNode.TunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.PASSIVE && aNode.GetTunnelPosition() == ConstantData.uptunneltype && txtFormat == aNode.TunnelInfo.tunnelstream.tunnelID)
                {
                    // When the next node is passive and this up-type node continues the same
                    // tunnel, the next node's up-slot count is taken off.
                    nValueAccumulated -= aNextNode.TunnelInfo.tunnelstream.numUpSlots;
                }
                else if (aNode.TunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.ACTIVE && txtFormat == aNode.TunnelInfo.tunnelstream.tunnelID
                    &&  aNextNode.GetTunnelPosition() == ConstantData.dwntunneltype
                    && aNode.GetTunnelPosition() != ConstantData.uptunneltype)
                {
                    // An active node continuing the same tunnel, before a down-type node and not
                    // itself in an up-type position, adds the high-nibble count.
                    nValueAccumulated += (aNextNode.oProperties.nDataTunlRegister.nREG_A2B_DTSLOTS >> 4) & 0xF;
                }
                else if ( aNode.TunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.ACTIVE && aPreviousNode.oProperties.nDataTunlRegister.nREG_A2B_DTUPOFFS < aNode.oProperties.nDataTunlRegister.nREG_A2B_DTUPOFFS
                    &&txtFormat != aNode.TunnelInfo.tunnelstream.tunnelID)
                {
                    // Replaces the value with the previous node's DTUPOFFS plus its high-nibble
                    // count. Example: DTUPOFFS 4 with DTSLOTS 0x30 gives 7.
                    nValueAccumulated = aPreviousNode.oProperties.nDataTunlRegister.nREG_A2B_DTUPOFFS +
                        ((aPreviousNode.oProperties.nDataTunlRegister.nREG_A2B_DTSLOTS>>4) & 0xF) ;
                }
                // Stores this node's tunnel ID for the same-tunnel tests on the next pass, which
                // moves toward the main node.
                txtFormat = aNode.TunnelInfo.tunnelstream.tunnelID;
                nFrameMarkDataArray[i+1] = nValueAccumulated;
          
            }
            
        }

        /// <summary>
        /// and the get a2b downstream base.
        /// </summary>
        /// <param name="aNode">a node.</param>
        /// <param name="aAllNodes">a all nodes.</param>
        /// <returns>The int.</returns>
        private static int GetDnStreamBase(A2bNode.ADI_A2B_NODE aNode, ArrayList aAllNodes)
        {
            // A main node's downstream base is 0; a subnode's base comes from the node just
            // upstream of it.
            if (aNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE)
            {
                return 0;
            }
            else
            {
                ushort nodeId = aNode.nID;
                if (nodeId != 0)
                {
                    // Example: the previous subnode has DNSLOTS 4 and LDNSLOTS 0x83, so 0x83 &
                    // 0x7F = 3 and the base is 7.
                    A2bNode.ADI_A2B_NODE aTempNode = adi_a2bGetNode(aAllNodes, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, (ushort)(nodeId - 1));
                    return (aTempNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS + (aTempNode.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS & 0x7F));
                }
                else
                {
                    // The subnode with nID 0 sits directly after the main node, so it uses the
                    // main node's DNSLOTS, fetched with ID 0, without any LDNSLOTS term.
                    return adi_a2bGetNode(aAllNodes, ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE, nodeId).oProperties.nCTLRegister.nREG_A2B_DNSLOTS;
                }
            }
        }

        /// <summary>
        /// and the get a2b downstream port slots upto node.
        /// </summary>
        /// <param name="aNode">a node.</param>
        /// <param name="aAllNodes">a all nodes.</param>
        /// <returns>The int.</returns>
        private static int GetDnPortSlotsUptoNode(A2bNode.ADI_A2B_NODE aNode, ArrayList aAllNodes)
        {
            // Returns the slots passing through this node: for a main node just DNSLOTS, for a
            // subnode DNSLOTS plus the low seven bits of LDNSLOTS.
            if (aNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE)
            {
                return aNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS;
            }
            else
            {
                // Only bit 7 of LDNSLOTS is masked off; for example DNSLOTS 2 with LDNSLOTS 0x85
                // gives 7.
                return (aNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS + (aNode.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS & 0x7F));
            }
        }

        /// <summary>
        /// and the get a2b upstream port slots upto node.
        /// </summary>
        /// <param name="aNode">a node.</param>
        /// <param name="aAllNodes">a all nodes.</param>
        /// <returns>The int.</returns>
        private static int GetUpPortSlotsUptoNode(A2bNode.ADI_A2B_NODE aNode, ArrayList aAllNodes)
        {
            // A main node counts 0 upstream port slots; a subnode counts UPSLOTS + LUPSLOTS.
            if (aNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE)
            {
                return 0;
            }
            else
            {
                // Unlike the downstream helper, LUPSLOTS is added without a mask.
                return (aNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS + aNode.oProperties.nCTLRegister.nREG_A2B_LUPSLOTS);
            }
        }

        /// <summary>
        /// and the get a2b upstream base.
        /// </summary>
        /// <param name="aNode">a node.</param>
        /// <param name="aAllNodes">a all nodes.</param>
        /// <returns>The int.</returns>
        private static int GetUpStreamBase(A2bNode.ADI_A2B_NODE aNode, ArrayList aAllNodes)
        {
            // Returns the upstream slot total of the node after aNode; the node's own nID is used
            // as the index passed to CheckForLastSubNode.
            ushort mainNodeIndex = aNode.nID;
            if (CheckForLastSubNode(mainNodeIndex, aAllNodes)) // If NextNode is not subnode return 0;
                return 0;
            // Example: the next subnode has UPSLOTS 3 and LUPSLOTS 2, giving 5.
            A2bNode.ADI_A2B_NODE aNextNode = adi_a2bGetNode(aAllNodes, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, (ushort)(mainNodeIndex + 1));
            return (aNextNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS + aNextNode.oProperties.nCTLRegister.nREG_A2B_LUPSLOTS);
        }
      
        /// <summary>
        /// and the mark consume slot text.
        /// </summary>
        /// <param name="aNode">a node.</param>
        /// <param name="nDnOffset">The n dn offset.</param>
        /// <param name="nUpOffset">The n up offset.</param>
        /// <param name="txtFormat">The txt format.</param>
        private static void SetTunnelMask(A2bNode.ADI_A2B_NODE aNode, int nDnOffset, int nUpOffset, string txtFormat)
        {
            // Records the offsets on the tunnel stream, then opens room for the tunnel in the
            // node's slot masks. It writes tunnel registers and shifts all six slot-index
            // collections. txtFormat is compared with ConstantData.uptunneltype and dwntunneltype;
            // any other value shifts both masks and sets no direction bit.
            uint nSourceMask = 0;
            aNode.TunnelInfo.tunnelstream.dwnOffset = nDnOffset;
            aNode.TunnelInfo.tunnelstream.upOffset = nUpOffset;
            uint upMask;
            ADI_A2B_TUNNEL_STREAM tunnelinfo = aNode.TunnelInfo.tunnelstream;
            if (txtFormat != ConstantData.uptunneltype)
            {
                nSourceMask = aNode.GetDNMask();
                // Keeps the bits below nDnOffset as they are; Math.Pow(2, 0) - 1 is 0, so an
                // offset of 0 keeps none.
                uint nSourceLeastMask = nSourceMask & (uint)(Math.Pow(2, (double)nDnOffset) - 1);
                // Shift binds tighter than |, so bits at or above the offset move up by
                // numDwnSlots, leaving a gap of zeros. Example: mask 0b1111, offset 2 and 3 slots
                // give 0b1100011.
                nSourceMask = (nSourceMask - nSourceLeastMask) << tunnelinfo.numDwnSlots | nSourceLeastMask;
                aNode.SetDNMask(nSourceMask);

            }
            if (txtFormat != ConstantData.dwntunneltype)
            {
                upMask = aNode.GetUPMask();
                uint nMask = upMask & (uint)(Math.Pow(2, (double)nUpOffset) - 1);
                // Same gap-opening on the up mask. Example: mask 0b0111, offset 1 and 2 slots give
                // 0b11001.
                upMask = (upMask - nMask) << tunnelinfo.numUpSlots | nMask;
                aNode.SetUPMask(upMask);

            }
            if (txtFormat == ConstantData.uptunneltype)
            {
                // For an up-type tunnel, DTCFG is overwritten to 0x03 before the active branch ORs
                // in 0x01 again.
                aNode.oProperties.nDataTunlRegister.nREG_A2B_DTCFG = 0x01;
                aNode.oProperties.nDataTunlRegister.nREG_A2B_DTCFG |= 0x02;
                // Only subnodes grow UPSLOTS here, and only when their current count is above the
                // up offset.
                if (aNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS > nUpOffset && aNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE)
                {
                    aNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS += (ushort)tunnelinfo.numUpSlots;
                }
            }
            if (txtFormat == ConstantData.dwntunneltype)
            {
                aNode.oProperties.nDataTunlRegister.nREG_A2B_DTCFG = 0x01;
                // For a down-type tunnel, DTCFG becomes 0x05; here DNSLOTS grows for any node type
                // whose count is above the down offset.
                aNode.oProperties.nDataTunlRegister.nREG_A2B_DTCFG |= 0x04;
                if (aNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS > nDnOffset)
                {
                    aNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS += (ushort)tunnelinfo.numDwnSlots;
                }
            }
            // A passive node grows both slot counts by the tunnel's sizes, in addition to any
            // growth applied above. An active node instead gets its tunnel offset and size
            // registers written.
            if (aNode.TunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.PASSIVE)
            {
                aNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS += (ushort)tunnelinfo.numDwnSlots;
                aNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS += (ushort)tunnelinfo.numUpSlots;

            }
            else
            {
                aNode.oProperties.nDataTunlRegister.nREG_A2B_DTCFG |= 0x01;
                aNode.oProperties.nDataTunlRegister.nREG_A2B_DTDNOFFS = (ushort)nDnOffset;
                aNode.oProperties.nDataTunlRegister.nREG_A2B_DTUPOFFS = (ushort)nUpOffset;
                // Packs the down count into the low nibble and the up count into the high nibble;
                // for example 2 down and 3 up give 0x32. The CalculateTunnelOffset methods read it
                // back in this form.
                aNode.oProperties.nDataTunlRegister.nREG_A2B_DTSLOTS = (ushort)(tunnelinfo.numDwnSlots | (tunnelinfo.numUpSlots << 4));

            }

            // The three downstream index collections are shifted with the same offset and count as
            // the down mask.
            UpdateSlotIndexes(ref aNode.DwnConsumeSlotIndexByName, nDnOffset, tunnelinfo.numDwnSlots);
            UpdateSlotIndexes(ref aNode.PassDwnSlotIndexByName, nDnOffset, tunnelinfo.numDwnSlots);
            UpdateSlotIndexes(ref aNode.DwnContributeSlotIndexByName, nDnOffset, tunnelinfo.numDwnSlots);

            // The three upstream index collections are shifted with the up offset and up-slot
            // count.
            UpdateSlotIndexes(ref aNode.UpConsumeSlotIndexByName, nUpOffset, tunnelinfo.numUpSlots);
            UpdateSlotIndexes(ref aNode.PassUpSlotIndexByName, nUpOffset, tunnelinfo.numUpSlots);
            UpdateSlotIndexes(ref aNode.UpContributeSlotIndexByName, nUpOffset, tunnelinfo.numUpSlots);
        }

    }
}
