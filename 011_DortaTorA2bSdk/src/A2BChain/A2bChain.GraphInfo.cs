/*
 * Part of the A2bChain class that turns discovery results and node settings into user messages and
 * register values. HandleNodeDiscoveryFailure builds one message from a NwDiscvryStatus, choosing
 * the text by failure type, node part number and cable type, and shows it with GraphEvents.
 * PopulateA2BGraphInfo syncs the shared Nodes, STREAMS_2_ADSP and TUNNELS_2_ADSP collections,
 * derives each main node's slot registers from its sub nodes, and ends with SchematicValidation.
 * ApplyRespCycleToAllNode picks a GraphUtility response-cycle routine first for the main node,
 * then for the sub nodes. CheckAndTriggerNWRediscover only sets a rediscovery flag, which
 * manualDiscWkr_RunWorkerCompleted later consumes and clears.
 */
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.StackMgmt;
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using DortaTor.A2bSdk.Utility;

namespace DortaTor.A2bSdk.A2BChain
{
    /// <summary>
    /// A2bChain Data Model
    /// </summary>
    public partial class A2bChain : IA2bChainDataModel
    {
        /// <summary>
        /// Builds at most one message box for a discovery status; nothing is shown when
        /// HasAnyFailure is false or when IssueReportedNodeId is -2.
        /// </summary>
        private void HandleNodeDiscoveryFailure(NwDiscvryStatus issue, bool showMsg=true)
        {

            // showMsg does not suppress the message box; it only chooses which of two caption
            // texts is used.
            string errCap = showMsg ? Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(4846) : Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(518566);
            if (issue.HasAnyFailure)
            {
                // Starts empty, so a failure type with no matching case below is still shown, with
                // empty text.
                string errMsg = "";
                string causeTxt = "";
                // Id -1 gets a fixed text with no number, while any other id gets a prefix
                // followed by the id, so -1 stands apart from the numbered sub nodes.
                string nodeTxt = issue.IssueReportedNodeId == -1 ? 
                    Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(518596) : Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(513690) + issue.IssueReportedNodeId.ToString();
                // The suffix is appended in both cases, so every message that ends in nodeTxt gets
                // it.
                nodeTxt = nodeTxt + Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(24958);
                if (issue.IssueDetail != null)
                {
                    // The reported id is shifted by one to index A2bNodes: -1 selects entry 0 and
                    // sub node 0 selects entry 1, and nd feeds the part-number checks below.
                    ADI_A2B_NODE nd = A2bNodes[issue.IssueReportedNodeId + 1];
                    switch (issue.IssueDetail.FailureType)
                    {
                        case NodeDiscoveryFailureType.LineFault:
                            // Declared in this case but assigned and read only in the DiscTimeout
                            // case; all sections of a switch share one scope, which makes that
                            // legal.
                            ADI_A2B_CABLE_TYPE ct;
                            {
                                // GetLineFaultMsg returns the cause text and sets found, which
                                // decides below whether the special-code branch may use the
                                // part-specific wording.
                                causeTxt = Extension.TrxInfo.A2bSdkInfo.MiscInfo.GetLineFaultMsg(issue.IssueDetail.FaultIntrType, out bool found);
                                // An empty ErrIDInfo skips the code check, and the default wording
                                // is used.
                                if(issue.IssueDetail.ErrIDInfo.Count > 0)
                                {
                                    // Only these four first codes, and only when found is true,
                                    // reach the part-specific wording; every other path ends in
                                    // the same default text with the 518774 joiner.
                                    if (issue.IssueDetail.ErrIDInfo[0] == 48 ||
                                        issue.IssueDetail.ErrIDInfo[0] == 56 ||
                                        issue.IssueDetail.ErrIDInfo[0] == 53 ||
                                        issue.IssueDetail.ErrIDInfo[0] == 55)
                                    {
                                        if (found)
                                        {
                                            // For the AD2437 the cause text is left out and a
                                            // different joiner is used.
                                            if (nd.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2437)
                                            {
                                                // The fault interrupt type is formatted with the
                                                // format string from key 10368, the same one used
                                                // for every numeric value in these messages.
                                                errMsg = Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(518616) + issue.IssueDetail.FaultIntrType.ToString(Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(10368)) + Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(518646) + nodeTxt;
                                            }
                                            else
                                            {
                                                // Unlike the default text, this one includes
                                                // causeTxt and joins it to nodeTxt with key 518714
                                                // rather than 518774.
                                                errMsg = Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(518616) + issue.IssueDetail.FaultIntrType.ToString(Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(10368)) + Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(518704) + causeTxt + Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(518714) + nodeTxt;
                                            }
                                        }
                                        else
                                        {
                                            // Code matched but no cause was found, so the default
                                            // wording is used.
                                            errMsg = Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(518616) + issue.IssueDetail.FaultIntrType.ToString(Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(10368)) + Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(518704) + causeTxt + Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(518774) + nodeTxt;
                                        }
                                    }
                                    else
                                    {
                                        // Default wording for a first code outside the four
                                        // special ones.
                                        errMsg = Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(518616) + issue.IssueDetail.FaultIntrType.ToString(Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(10368)) + Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(518704) + causeTxt + Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(518774) + nodeTxt;
                                    }
                                }
                                else
                                {
                                    // Default wording when ErrIDInfo holds no code.
                                    errMsg = Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(518616) + issue.IssueDetail.FaultIntrType.ToString(Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(10368)) + Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(518704) + causeTxt + Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(518774) + nodeTxt;
                                }
                            }
                            break;
                        case NodeDiscoveryFailureType.DiscTimeout:
                            // The cable type matters only for an AD2437 node; other parts get one
                            // fixed timeout text.
                            if (nd.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2437)
                            {
                                // With id -1, nd is entry 0. The cable type is then read from
                                // entry 1 when the list has more than one entry, and from entry 0
                                // otherwise.
                                if(issue.IssueReportedNodeId == -1)
                                {
                                    // Count() is the LINQ extension here, so it works on whatever
                                    // enumerable A2bNodes is.
                                    if(A2bNodes.Count() > 1)
                                        ct = A2bNodes[1].Policy.eCableType;
                                    else
                                        ct = A2bNodes[0].Policy.eCableType;

                                }
                                else
                                {
                                    // For a numbered node, its own cable type is used.
                                    ct = nd.Policy.eCableType;
                                }
                                    
                                // Only STP gets its own cause text and the 518774 joiner.
                                if (ct == ADI_A2B_CABLE_TYPE.STP)
                                {
                                    causeTxt = Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(518798);
                                    errMsg = causeTxt + Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(518774) + nodeTxt;
                                }
                                else if (ct == ADI_A2B_CABLE_TYPE.XLR)
                                {
                                    // XLR and every other cable type share the same cause text and
                                    // the 519068 joiner.
                                    causeTxt = Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(519038);
                                    errMsg = causeTxt + Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(519068) + nodeTxt;
                                }
                                else
                                {
                                    causeTxt = Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(519038);
                                    errMsg = causeTxt + Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(519068) + nodeTxt;
                                }
                            }
                            else
                            {
                                // Non-AD2437 timeout message; its cause text differs from both
                                // cable-based texts.
                                causeTxt = Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(519082);
                                errMsg = causeTxt + Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(518774) + nodeTxt;
                            }
                            break;
                        case NodeDiscoveryFailureType.DiagnosisFailure:
                            // Diagnosis codes 12 and 13 produce the same messages as the
                            // line-fault special-code branch.
                            if (issue.IssueDetail.DiagnosisFailureCode == 12 || issue.IssueDetail.DiagnosisFailureCode == 13)
                            {
                                if (nd.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2437)
                                {
                                    errMsg = Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(518616) + issue.IssueDetail.FaultIntrType.ToString(Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(10368)) + Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(518646) + nodeTxt;
                                }
                                else
                                {
                                    // found is not read here; the cause text is always included
                                    // for non-AD2437 parts.
                                    causeTxt = Extension.TrxInfo.A2bSdkInfo.MiscInfo.GetLineFaultMsg(issue.IssueDetail.FaultIntrType, out bool found);
                                    errMsg = Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(518616) + issue.IssueDetail.FaultIntrType.ToString(Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(10368)) + Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(518704) + causeTxt + Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(518714) + nodeTxt;
                                }
                            }
                            else if (issue.IssueDetail.DiagnosisFailureCode == 11)
                            {

                                // For code 11 the AD2437 gets the same text as the
                                // TwoStepDiscCritfault case.
                                if (nd.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2437)
                                {
                                    errMsg = Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(519334) + nodeTxt;
                                }
                                else
                                {
                                    // found is not read here either.
                                    causeTxt = Extension.TrxInfo.A2bSdkInfo.MiscInfo.GetLineFaultMsg(issue.IssueDetail.FaultIntrType, out bool found);
                                    // This is the only line-fault style message that does not end
                                    // with nodeTxt; key 519386 closes it.
                                    errMsg = Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(518616) + issue.IssueDetail.FaultIntrType.ToString(Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(10368)) + Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(518704) + causeTxt + Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(519386);
                                }
                            }
                            else
                            {
                                // Any other diagnosis code gets a generic text with the node
                                // description.
                                errMsg = Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(519480) + nodeTxt;
                            }
                            break;
                        case NodeDiscoveryFailureType.BasicAuthFail:
                            // Basic and silicon authentication failures each have a fixed text
                            // plus the node description.
                            errMsg = Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(519538) + nodeTxt;
                            break;
                        case NodeDiscoveryFailureType.SiliconAuthFailure:
                            errMsg = Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(519618) + nodeTxt;
                            break;
                        case NodeDiscoveryFailureType.CustomAuthFail:
                            {
                                // Built from ErrIDInfo. Entry 0 chooses between character text and
                                // a single formatted value.
                                string authErr = "";
                                // Any first entry other than 1 means entries from index 2 are read
                                // as character codes.
                                if(issue.IssueDetail.ErrIDInfo[0] != 1)
                                {
                                    // ErrIDInfo[1] acts as an exclusive end index, not a length:
                                    // with ErrIDInfo[1] = 5, entries 2, 3 and 4 give three
                                    // characters.
                                    for (int zh = 2; zh < issue.IssueDetail.ErrIDInfo[1]; zh++)
                                    {
                                        // Each entry goes through Convert.ToChar, so a value
                                        // outside the char range makes it throw.
                                        authErr += Convert.ToChar(issue.IssueDetail.ErrIDInfo[zh]).ToString();
                                    }
                                    errMsg = Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(519702) + nodeTxt + Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(519784) + authErr;
                                }
                                else
                                {
                                    // With first entry 1, only entry 2 is shown, formatted with
                                    // the format string from key 10368.
                                    authErr = issue.IssueDetail.ErrIDInfo[2].ToString(Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(10368));
                                    errMsg = Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(519702) + nodeTxt + Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(519836) + authErr;
                                }
                            }
                            break;
                        case NodeDiscoveryFailureType.MainNodeRunningInterruptNotFound:
                            // This message carries no node description.
                            errMsg = Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(519892);
                            break;
                        case NodeDiscoveryFailureType.TwoStepDiscFailed:
                            // Shows the raw id plus one instead of nodeTxt, so id -1 prints as 0
                            // and sub node 0 as 1.
                            errMsg = Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(519966) + (issue.IssueReportedNodeId + 1).ToString();
                            break;
                        case NodeDiscoveryFailureType.TwoStepDiscCritfault:
                            // Shares its text with the AD2437 branch of diagnosis code 11.
                            errMsg = Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(519334) + nodeTxt;
                            break;
                        case NodeDiscoveryFailureType.TwoStepDisc24VMissing:
                            errMsg = Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(520072) + nodeTxt;
                            break;
                        case NodeDiscoveryFailureType.I2CError:
                            // Like nodeTxt, -1 gets a text with no number and any other id gets
                            // the id appended; nodeTxt itself is not used.
                            if(issue.IssueReportedNodeId == -1)
                            {
                                errMsg = Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(520120);
                            }
                            else
                            {
                                errMsg = Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(520192) + issue.IssueReportedNodeId.ToString();
                            }
                            break;
                        default:            
                            break;
                    }
                }
                else
                {
                    // A status with no detail gets one generic text unless the id is -2.
                    if (issue.IssueReportedNodeId != -2)
                        errMsg = Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(520264);
                }

                // -2 is the only id that suppresses the box, both with and without IssueDetail.
                if (issue.IssueReportedNodeId != -2)
                    MessageBox.Show(errMsg, errCap, GraphEvents);
            }
        }

        /// <summary>
        /// Returns the class's own Nodes ArrayList reference, so changes made by the caller change
        /// the chain's graph.
        /// </summary>
        public ArrayList GetA2BGraphnodes()
        {
            return Nodes;
        }

        /// <summary>
        /// ret is never set to false before the final check, so the result is just the outcome of
        /// CheckForInconsistentSettings.
        /// </summary>
        public bool PopulateA2BGraphInfo()
        {
            bool ret = true;
            // Any exception in these four sync steps is swallowed, and slot calculation goes on
            // with whatever state they left.
            try
            {
                // Refreshes the sub-node counts first, so the stream and tunnel steps see current
                // main-to-sub links.
                GraphUtility.UpdateSubNodesConnectedToMainNode(Nodes, false);
                GraphUtility.StreamGraphSync(ref STREAMS_2_ADSP, ref Nodes, ref TUNNELS_2_ADSP);
                GraphUtility.GraphUpdateFromStreamInfo(ref STREAMS_2_ADSP, ref Nodes, true);
                // The last argument enables the tunnel step's slot handling only when there is no
                // AD241x node and auto slot calculation is on, the same test used just below.
                GraphUtility.GraphUpdateFromTunnelInfo(ref TUNNELS_2_ADSP, ref Nodes, !GraphUtility.CheckIfNetworkHasAD241x(Nodes) && bAutoSlotCalc);
            }
            catch (Exception) { }
            if (!GraphUtility.CheckIfNetworkHasAD241x(Nodes) && bAutoSlotCalc)
            {
                // Runs outside the try block, so an exception here is not caught by this method.
                GraphUtility.AutoSlotCalcFromStream(Nodes, TUNNELS_2_ADSP, StreamsBW, GraphEvents, true);
            }
            // Declared once, outside the node loop, so a second main node starts from the maximum
            // already found for an earlier one.
            int TopSlotsMax = 0;
            for (int i = 0; i < Nodes.Count; i++)
            {
                // Entries that are not ADI_A2B_NODE are skipped in this loop.
                if (Nodes[i] is ADI_A2B_NODE)
                {
                    ADI_A2B_NODE node = (ADI_A2B_NODE)Nodes[i];
                #region Network Slots
                // Called again for every node entry, so nNumSubNodesContdToMainNode is refreshed
                // before it is read below.
                GraphUtility.UpdateSubNodesConnectedToMainNode(Nodes, false);

                    UInt16 u16ndId;
                    int subNodeIdx;
                    ADI_A2B_NODE subNoode;
                    // Both flags are computed for every node but read only for main nodes.
                    bool kk01 = getAdjSubNodeFeatureSupport();
                    bool kk02 = GraphUtility.CheckIfNetworkHasDataTunnels(Nodes) && bAutoSlotCalc;
                    // With streams present, this branch runs only when adjacent sub-node support
                    // is on and the network is not doing tunnel-based auto slot calculation; in
                    // that case the main node's registers are left as they are.
                    if (node.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE && kk01 && !kk02 && STREAMS_2_ADSP.Count > 0)
                    {
                        // Sub node ids run from nID to nID plus the count minus one; the largest
                        // BCDNSLOTS among those found is kept in TopSlotsMax.
                        for (int chldCount = 0; chldCount < node.nNumSubNodesContdToMainNode; chldCount++)
                        {
                            u16ndId = (UInt16)(node.nID + chldCount);
                            if (GraphUtility.adi_a2b_getSubNodeIndex(Nodes, u16ndId, out subNodeIdx))
                            {
                                subNoode = (ADI_A2B_NODE)Nodes[subNodeIdx];
                                if(TopSlotsMax < subNoode.oProperties.nCTLRegister.nREG_A2B_BCDNSLOTS)
                                {
                                    TopSlotsMax = subNoode.oProperties.nCTLRegister.nREG_A2B_BCDNSLOTS;
                                }
                            }
                        }
                        // With no sub nodes, both slot registers and the validation step below are
                        // skipped.
                        if (node.nNumSubNodesContdToMainNode > 0)
                        {
                            // The sub node whose id equals the main node's nID, the first one in
                            // the loop above, supplies the slot counts.
                            u16ndId = node.nID;
                            if (GraphUtility.adi_a2b_getSubNodeIndex(Nodes, u16ndId, out subNodeIdx))
                            {
                                subNoode = (ADI_A2B_NODE)Nodes[subNodeIdx];
                                bool IsDemeter = subNoode.IsDemeter();
                                int SndSlots = subNoode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS;
                                int secupslots = subNoode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS;
                                int lupslots = subNoode.oProperties.nCTLRegister.nREG_A2B_LUPSLOTS;
                                // Main-node upstream slots are that sub node's UPSLOTS plus
                                // LUPSLOTS, for example 4 + 2 = 6.
                                node.oProperties.nCTLRegister.nREG_A2B_UPSLOTS = (UInt16)(secupslots + lupslots);
                                // Bit 7 of LDNSLOTS chooses the formula: clear means a plain
                                // count, set means the downstream count comes from the node's
                                // mask.
                                if((subNoode.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS & 0x80) == 0)
                                {
                                    // For example, TopSlotsMax 4, LDNSLOTS 2 and DNSLOTS 6 give
                                    // 12. This sum is not capped at 32.
                                    int dnslots = TopSlotsMax + subNoode.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS + subNoode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS;
                                    node.oProperties.nCTLRegister.nREG_A2B_DNSLOTS = (UInt16)dnslots;
                                }
                                else
                                {
                                    int LtDwnSlots = 0;
                                    // The mask result is raised to at least the sub node's own
                                    // DNSLOTS; for example, a mask value of 5 with DNSLOTS 8 gives
                                    // 8.
                                    int dn_value = subNoode.GetMaxDwnSlotsFromMask(ref LtDwnSlots);
                                    if(dn_value < SndSlots)
                                    {
                                        dn_value = SndSlots;
                                    }

                                    // When auto slot calculation is on and the main node's
                                    // current DNSLOTS is already above 32, the register is left
                                    // unchanged. Otherwise dn_value is written, capped at 32.
                                    if (node.oProperties.nCTLRegister.nREG_A2B_DNSLOTS <= 0x20 || !bAutoSlotCalc)
                                    {
                                        if (dn_value > 0x20) // 32 slots   
                                        {
                                            // The cap is applied and an information box reports
                                            // it.
                                            node.oProperties.nCTLRegister.nREG_A2B_DNSLOTS = 32;

                                            MessageBox.Show(Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(520406), Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(17356), MessageBoxButtons.OK, MessageBoxIcon.Information, GraphEvents);
                                        }
                                        else
                                        {
                                            node.oProperties.nCTLRegister.nREG_A2B_DNSLOTS = (UInt16)dn_value;
                                        }
                                    }
                                }
                                    
                            }
                            try
                            {//Schematic Validatation
                                // Runs only for the auto-slot, non-AD241x setup, and compares the
                                // main node's source stream count with its downstream source
                                // stream count.
                                if (!GraphUtility.CheckIfNetworkHasAD241x(Nodes) && bAutoSlotCalc)
                                {
                                    if (node.SourceStreamList.Count != node.DwnSourceStreamList.Count)
                                    {
                                        // A new list replaces statusMessages, so it then holds
                                        // only this message.
                                        statusMessages = new List<string>();
                                        string str = Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(520542);
                                        statusMessages.Add(str);
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    else if(node.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE)
                    {
                        // Without streams, the registers are first zeroed, so they stay 0 when
                        // there are no sub nodes or the lookup below fails.
                        if (kk01 && STREAMS_2_ADSP.Count == 0)
                        {
                            node.oProperties.nCTLRegister.nREG_A2B_DNSLOTS = 0;
                            node.oProperties.nCTLRegister.nREG_A2B_UPSLOTS = 0;
                            
                            if (node.nNumSubNodesContdToMainNode > 0)
                            {
                                // Same maximum search as in the stream branch.
                                for (int chldCount = 0; chldCount < node.nNumSubNodesContdToMainNode; chldCount++)
                                {
                                    u16ndId = (UInt16)(node.nID + chldCount);
                                    if (GraphUtility.adi_a2b_getSubNodeIndex(Nodes, u16ndId, out subNodeIdx))
                                    {
                                        subNoode = (ADI_A2B_NODE)Nodes[subNodeIdx];
                                        if (TopSlotsMax < subNoode.oProperties.nCTLRegister.nREG_A2B_BCDNSLOTS)
                                        {
                                            TopSlotsMax = subNoode.oProperties.nCTLRegister.nREG_A2B_BCDNSLOTS;
                                        }
                                    }
                                }

                                u16ndId = node.nID;
                                if (GraphUtility.adi_a2b_getSubNodeIndex(Nodes, u16ndId, out subNodeIdx))
                                {
                                    subNoode = (ADI_A2B_NODE)Nodes[subNodeIdx];
                                    int secupslots = subNoode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS;
                                    int lupslots = subNoode.oProperties.nCTLRegister.nREG_A2B_LUPSLOTS;
                                    int SndSlots = subNoode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS;
                                    // Same upstream sum as in the stream branch.
                                    node.oProperties.nCTLRegister.nREG_A2B_UPSLOTS = (UInt16)(secupslots + lupslots);
                                    if ((subNoode.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS & 0x80) == 0)
                                    {
                                        // Same plain-count sum as in the stream branch.
                                        int dnslots = TopSlotsMax + subNoode.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS + subNoode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS;
                                        node.oProperties.nCTLRegister.nREG_A2B_DNSLOTS = (UInt16)dnslots;
                                    }
                                    else
                                    {
                                        int LtDwnSlots = 0;
                                        // Unlike the stream branch, the 32-slot cap here applies
                                        // whatever the current DNSLOTS and bAutoSlotCalc are.
                                        int dn_value = subNoode.GetMaxDwnSlotsFromMask(ref LtDwnSlots);
                                        if(dn_value < SndSlots)
                                        {
                                            dn_value = SndSlots;
                                        }
                                        if (dn_value > 32)
                                        {
                                            node.oProperties.nCTLRegister.nREG_A2B_DNSLOTS = 32;
                                            MessageBox.Show(Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(520406), Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(17356), MessageBoxButtons.OK, MessageBoxIcon.Information, GraphEvents);
                                        }
                                        else
                                        {
                                            node.oProperties.nCTLRegister.nREG_A2B_DNSLOTS = (UInt16)dn_value;
                                        }
                                    }
                                    // DTSLOTS packs the low four bits of the upstream count into
                                    // bits 4 to 7 and the low four bits of the downstream count
                                    // into bits 0 to 3. For example, upstream 3 and downstream 5
                                    // give 0x35.
                                    node.oProperties.nDataTunlRegister.nREG_A2B_DTSLOTS = (UInt16)((secupslots & 0xf) << 4);
                                    // Uses the sub node's own upstream and downstream counts, not
                                    // the sums written to the main node's registers.
                                    node.oProperties.nDataTunlRegister.nREG_A2B_DTSLOTS |= (UInt16)(SndSlots & 0xf);
                                }
                            }
                        }
                    }
                    #endregion         
                }
            }

            // TargetData.nConnectedTo is copied from MainNode after the slot registers have been
            // set.
            TargetData.nConnectedTo = MainNode.nConnectedTo;

            // Sets bit 0 of SWCTL on every entry after index 0. Every such entry is cast to
            // ADI_A2B_NODE, so a non-node entry there would throw.
            for (int i = 1; i < Nodes.Count; i++)
            {
                ((ADI_A2B_NODE)Nodes[i]).oProperties.nCTLRegister.nREG_A2B_SWCTL |= 1;
            }

            // ret is always true here, so schematic validation always runs.
            if (ret)
            {            
                ret = SchematicValidation.CheckForInconsistentSettings(Nodes, GraphEvents);
            }
            return ret;
        }
        /// <summary>
        /// Updates reponse cycles.
        /// </summary>
        /// <returns></returns>
        public bool ApplyRespCycleToAllNode()
        {
            // Starts true, so when neither policy flag is set, or manual calculation is chosen,
            // the method returns true and calls no routine.
            bool retVal = true;
            // Filled only inside the first block; when main-node auto calculation is off, the
            // sub-node threshold check below sees 0.
            float tAsideCalbeLen = 0f;
            ADI_A2B_NODE cNode = null;
            // Phase one computes main-node response cycles; phase two, below, computes sub-node
            // response cycles.
            if (MainNode.Policy.bAutoCalcMainNodeRespcycs)
            {
                UInt16 nodId;
                int ndIdx;
                for (int subndCount = 0; subndCount < MainNode.nNumSubNodesContdToMainNode; subndCount++)
                {
                    nodId = (UInt16)(MainNode.nID + (UInt16)subndCount);
                    // A sub node that is not found adds no length.
                    if (GraphUtility.adi_a2b_getSubNodeIndex(Nodes, nodId, out ndIdx))
                    {
                        cNode = (ADI_A2B_NODE)Nodes[ndIdx];
                        tAsideCalbeLen += cNode.Policy.nAsideCableLen;
                    }
                }

                // AD241x-series main nodes always use the 241x routine, whatever the BwParams
                // choices.
                if (MainNode.eGen == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD241X_SERIES)
                {
                    retVal = GraphUtility.AutoCalcMainNodeRespCycs_241x(MainNode, Nodes, GraphEvents);
                }
                else if (BwParams.bAutoCalcCheckbox)
                {
                    if (BwParams.bFormulaA)
                    {
                        // Counting the main node, more than 11 nodes (11 or more sub nodes) or
                        // more than 40 in total A-side cable length switches formula A to the 243x
                        // routine, with an information box first. For example, 10 sub nodes and
                        // length 30 stay on 242x.
                        if (MainNode.nNumSubNodesContdToMainNode + 1 > 11 || tAsideCalbeLen > 40)
                        {
                            MessageBox.Show(Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(520668), Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(17356), MessageBoxButtons.OK, MessageBoxIcon.Information, GraphEvents);
                            retVal = GraphUtility.AutoCalcMainNodeRespCycs_243x(MainNode, Nodes, GraphEvents);
                        }
                        else
                        {
                            // ConservativeRespcyc only sets the flag passed to the 242x routine;
                            // phase two has no matching option.
                            if (BwParams.ConservativeRespcyc)
                                retVal = GraphUtility.AutoCalcMainNodeRespCycs_242x(MainNode, Nodes, GraphEvents, true);
                            else
                                retVal = GraphUtility.AutoCalcMainNodeRespCycs_242x(MainNode, Nodes, GraphEvents, false);
                        }
                    }
                    else
                    {
                        // Without formula A, the 243x routine is always used.
                        retVal = GraphUtility.AutoCalcMainNodeRespCycs_243x(MainNode, Nodes, GraphEvents);
                    }
                }
                else if (!BwParams.bManualRespCycleCalc)
                {
                    // When neither auto calculation nor manual calculation is chosen, the 243x
                    // routine runs and an information box follows; in manual mode nothing runs.
                    retVal = GraphUtility.AutoCalcMainNodeRespCycs_243x(MainNode, Nodes, GraphEvents);
                    MessageBox.Show(Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(520976), Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(17356), MessageBoxButtons.OK, MessageBoxIcon.Information, GraphEvents);
                }
            }
            // Phase two runs only if phase one succeeded or was skipped, and it has no AD241x
            // branch.
            if (MainNode.Policy.bUpdateRespCycs)
            {
                if (retVal)
                {
                    if (BwParams.bAutoCalcCheckbox)
                    {
                        if (BwParams.bFormulaA)
                        {
                            // Same threshold as phase one, using the cable length gathered there.
                            if (MainNode.nNumSubNodesContdToMainNode + 1 > 11 || tAsideCalbeLen > 40)
                            {
                                MessageBox.Show(Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(520668), Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(17356), MessageBoxButtons.OK, MessageBoxIcon.Information, GraphEvents);
                                retVal = GraphUtility.AutoCalculateSubNodeRespCycs_243x(MainNode, Nodes, GraphEvents);
                            }
                            else
                            {
                                // Below the threshold, formula A uses the sub-node routine with no
                                // part suffix.
                                retVal = GraphUtility.AutoCalculateSubNodeRespCycs(MainNode, Nodes, GraphEvents);
                            }
                        }
                        else
                        {
                            retVal = GraphUtility.AutoCalculateSubNodeRespCycs_243x(MainNode, Nodes, GraphEvents);
                        }
                    }
                    else if (!BwParams.bManualRespCycleCalc)
                    {
                        // Same fallback as phase one, with its own information text.
                        retVal = GraphUtility.AutoCalculateSubNodeRespCycs_243x(MainNode, Nodes, GraphEvents);
                        MessageBox.Show(Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(521172), Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(17356), MessageBoxButtons.OK, MessageBoxIcon.Information, GraphEvents);
                    }               
                }
            }
            return retVal;
        }

        /// <summary>
        /// Checks each sub node of prNode by id from nID onward and returns true at the first one
        /// found for which IsDemeter() is false; returns false if none is found or all are.
        /// </summary>
        private bool HasDemterInPrimaryList(ADI_A2B_NODE prNode, ArrayList graphnodes)
        {
            int subNodeIdx;
            UInt16 u16ndId;
            ADI_A2B_NODE subNode;
            int chldCount = prNode.nNumSubNodesContdToMainNode;
            for(int z=0;z < chldCount; z++)
            {
                u16ndId = (UInt16)(prNode.nID + z);
                if (GraphUtility.adi_a2b_getSubNodeIndex(graphnodes, u16ndId, out subNodeIdx))
                {
                    subNode = (ADI_A2B_NODE)graphnodes[subNodeIdx];
                    if(!subNode.IsDemeter())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Monitoring is paused by turning off the stack manager's application tick, and resumed by
        /// turning it back on.
        /// </summary>
        public void PauseNetworkMonitoring(bool pause)
        {
            StackMgr.bAppTickEnabled = !pause;
        }

        /// <summary>
        /// Raises GUIRequestRaised until one call completes without an exception, showing a warning
        /// box after each failure.
        /// </summary>
        private void RiseGUIRequestRaisedEvent()
        {
            // cnt is decremented before each try and checked after it; continue in a do-while
            // jumps to that check, so there are at most six attempts (cnt 4 down to -1).
            int cnt = 5;
            do
            {
                cnt--;
                try
                {
                    GUIRequestRaised(Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(521364));
                }
                catch (Exception)
                {
                    MessageBox.Show(Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(521426), Constants.TOe19bUr8XLUW6WlCL.WdsulIFn5P(4846), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, GraphEvents);
                    continue;
                }
                // Reached only when the call did not throw, which ends the retries.
                break;
            }
            while (cnt >= 0);
        }
        
        /// <summary>
        /// Completion handler for the discovery worker; it does not read e, so the worker's result
        /// or error plays no part.
        /// </summary>
        private void manualDiscWkr_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            bool ret = false;
            // The rediscovery flag is cleared after one attempt, whatever the result. If no
            // rediscovery was pending, or the attempt returned false, PauseNetworkMonitoring(true) is called.
            if (TargetData.NwMonitorStat.ReDiscoveryTriggered)
            {
                // The result of the requested discovery decides whether monitoring stays on.
                ret = PerformRequestedDiscovery();
                TargetData.NwMonitorStat.ReDiscoveryTriggered = false;
            }
            
            if(!ret)
            {
                PauseNetworkMonitoring(true);
            }
        }

        /// <summary>
        /// Only sets the flag; manualDiscWkr_RunWorkerCompleted acts on it and clears it. This
        /// method never clears it.
        /// </summary>
        private void CheckAndTriggerNWRediscover()
        {
            // A post-discovery active fault or a bus drop is required first.
            if(StackMgr.PcApplicationRequisiteData.hasPostDiscoveryActiveFault || StackMgr.PcApplicationRequisiteData.hasBusDrop)
            {
                // All four settings must hold: a post-discovery issue was found, line-fault
                // diagnosis is enabled, post-discovery fault diagnosis is enabled, and auto
                // discovery on such faults is enabled.
                if(TargetData.NwMonitorStat.PostDiscIssueFound && LineFaultDbSettings.bEnableLineFaultDiag
                && LineFaultDbSettings.bEnablePostDiscFaultDiag && LineFaultDbSettings.bAutoDiscoveryOnPDFault)
                {
                    TargetData.NwMonitorStat.ReDiscoveryTriggered = true;
                }
            }
        }

    }
}
