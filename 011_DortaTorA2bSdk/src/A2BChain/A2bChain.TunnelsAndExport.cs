/*
 * Manages the chain's EEPROM output, its list of data tunnels, network status queries, automatic
 * slot sizing and crossbar programming. The shared tunnel list TUNNELS_2_ADSP is read and changed
 * by the add, update, membership and validation methods. ValidateUnlimitedGraph turns that list
 * plus A2bNodes into one validity row per tunnel, which ValidateDataTunnel and SetNodeIDofTunnel
 * then index by member ID plus one. EEPROM work switches HwInstanceObj to I2C and calls
 * E2PromPreCfg before any programming call. Results and errors reach the user through MessageBox
 * calls that carry GraphEvents.
 */
using DortaTor.A2bSdk.A2bCrossbar;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.ImportExport;
using DortaTor.A2bSdk.StackMgmt;
using DortaTor.A2bSdk.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace DortaTor.A2bSdk.A2BChain
{
    public partial class A2bChain : IA2bChainDataModel
    {
        #region EEPROM

        /// <summary>
        /// Writes Module information to EEPROM
        /// </summary>
        /// <param name="nodeID">Integer id of node. 0 for main node. 1 - 15 for subnodes </param>
        public bool WriteModuleInfo(int nodeID, A2BModuleInfoPolicy policy)
        {
            // EEPROM access goes over I2C, so the interface is switched first. The interface stays
            // I2C when this method returns.
            HwInstanceObj.currentInterface = AdiConstants.kCHipID_I2C;

            // With no address given, the method fails before any EEPROM configuration happens.
            if (policy.EepromAddr == null)
            {
                return false;
            }

            // The first two characters are dropped and the rest is read as hex; for example "0x50"
            // becomes "50", which is 80. A string of two characters or fewer, or one with non-hex
            // digits, makes Substring or Int32.Parse throw.
            int e2promAddress = Int32.Parse(policy.EepromAddr.Substring(2), NumberStyles.HexNumber);
            // Pre-configuration with the parsed address must come before ProgramModuleInfo, which
            // relies on the manager being set up.
            eepromExpManager.E2PromPreCfg(HwInstanceObj, this, e2promAddress, null);

            // ProgramModuleInfo fills this list with bytes. In action "3" the list is then written
            // to the dat dump path.
            ArrayList e2promInfoBytes = new ArrayList();
            // Action "1" returns whatever ProgramModuleInfo reports. Action "3" calls it with the
            // flag set to true, saves the collected bytes and returns true no matter what either
            // call reported. Any other action value returns false.
            if (policy.Action == "1")
            {
                // Get Current Values from prompt and configure the register values
                return eepromExpManager.ProgramModuleInfo(nodeID, A2bInstanceObj, policy, false, GraphEvents, e2promInfoBytes);
            }
            else if (policy.Action == "3")
            {
                eepromExpManager.ProgramModuleInfo(nodeID, A2bInstanceObj, policy, true, GraphEvents, e2promInfoBytes);
                eepromExpManager.SaveToDat(e2promInfoBytes, policy.ModuleInfoDatDumpPath);
                return true;
            }

            return false;
        }

        public bool ImportNCF(int nodeID)
        {
            // The discovered-node list is refreshed first so the index below points into current
            // data.
            UpdateDiscoveredNodeList();
            // This uses MAIN_NODE_ID to offset into A2bNodes, while the policy and tunnel
            // methods use SUB_NODE_ID_POS into Nodes. The two lists are indexed differently.
            return A2bNodes[nodeID + MAIN_NODE_ID].ImportNCF(string.Empty, GraphEvents);
        }

        /// <summary>
        /// nodeID is offset by SUB_NODE_ID_POS into Nodes. The method returns true whenever
        /// UpdateExportPolicy returns.
        /// </summary>
        public bool SetExportPolicy(int nodeID, A2bNodeExportPolicy policy)
        {
            var node = Nodes[nodeID + SUB_NODE_ID_POS] as ADI_A2B_NODE;
            node.UpdateExportPolicy(policy);
            return true;
        }

        /// <summary>
        /// Uses the same SUB_NODE_ID_POS offset into Nodes as SetExportPolicy and returns true
        /// whenever UpdateImportPolicy returns.
        /// </summary>
        public bool SetImportPolicy(int nodeID, A2bNodeImportPolicy policy)
        {
            var node = Nodes[nodeID + SUB_NODE_ID_POS] as ADI_A2B_NODE;
            node.UpdateImportPolicy(policy);
            return true;
        }
        #endregion

        #region Data tunnel functions
        /// <summary>
        /// Add a data tunnel to current A2B chain
        /// </summary>
        /// <param name="tunnelInfo"></param>
        internal bool AddDataTunnel(ADI_A2B_TUNNEL_STREAM tunnelInfo)
        {
            // Called before validation, which reads memberNodeID and tunnelID from the same
            // object.
            tunnelInfo.InitializeNullMembers();

            // Only a tunnel that passes validation is stored, as the result of Duplicate rather
            // than the caller's reference.
            if (ValidateDataTunnel(ref tunnelInfo))
            {
                TUNNELS_2_ADSP.Add(tunnelInfo.Duplicate<ADI_A2B_TUNNEL_STREAM>());
            }

            // Returns true even when validation rejects the tunnel. Rejection shows up only as a
            // message box, as no new entry, or as the caller's memberNodeID being cleared.
            return true;
        }

        /// <summary>
        /// update a data tunnel to current A2B chain
        /// </summary>
        /// <param name="tunnelInfo"></param>
        internal bool UpdateDataTunnel(int index, ADI_A2B_TUNNEL_STREAM tunnelInfo)
        {
            tunnelInfo.InitializeNullMembers();

            // The stored entry is taken out while validation runs. Otherwise
            // CheckTunnelIDUniqueness would reject the tunnel's own ID, and the member scan would
            // match the tunnel's own members. ValidateUnlimitedGraph also sees one fewer row.
            var storedTunnel = TUNNELS_2_ADSP[index];
            TUNNELS_2_ADSP.RemoveAt(index);
            try
            {
                ValidateDataTunnel(ref tunnelInfo);
            }
            finally
            {
                // The finally block puts the old entry back at the same position even if
                // validation throws, so the list keeps its order and length.
                TUNNELS_2_ADSP.Insert(index, storedTunnel);
            }
            // The entry is overwritten whatever validation returned. A rejected selection is
            // stored with an empty memberNodeID, because validation clears it in place through the
            // ref parameter.
            TUNNELS_2_ADSP[index] = tunnelInfo.Duplicate<ADI_A2B_TUNNEL_STREAM>();

            // The graph is rebuilt from the whole tunnel list with automatic slot calculation off,
            // so the edited tunnel's slots are not recomputed.
            GraphUtility.GraphUpdateFromTunnelInfo(ref TUNNELS_2_ADSP, ref Nodes, bAutoSlotCalc: false);
            return true;
        }

        /// <summary>
        /// check if Tunnel ID is unique to the chain
        /// </summary>
        /// <param name="tunnelIndex"></param>
        /// <returns></returns>
        internal bool CheckTunnelIDUniqueness(int tunnelIndex)
        {
            // An empty list gives true. The loop stops at the first tunnel whose tunnelID matches.
            bool isUnique = true;
            // This is a linear scan comparing against every tunnel currently in the list.
            foreach (var item in TUNNELS_2_ADSP)
            {
                if (item.tunnelID == tunnelIndex)
                {
                    isUnique = false;
                    break;
                }
            }

            return isUnique;
        }

        /// <summary>
        /// validate a data tunnel to current A2B chain
        /// </summary>
        /// <param name="tunnelInfo"></param>
        internal bool ValidateDataTunnel(ref ADI_A2B_TUNNEL_STREAM tunnelInfo)
        {
            // ValidateUnlimitedGraph overwrites this value and always returns true. So every path
            // that gets past the two early returns ends with true.
            bool isValid = true;
            List<bool[]> validResult = new List<bool[]>();

            // A tunnel needs at least two members. A single member is cleared and rejected, while
            // zero members passes this check.
            if (tunnelInfo.memberNodeID.Count() == 1)
            {
                tunnelInfo.memberNodeID.Clear();
                MessageBox.Show(Constants.kstrErrDTMenu_Discard, Constants.kMsgBoxTitle_IO, MessageBoxButtons.OK,
                    MessageBoxIcon.Information, GraphEvents);
                return false;
            }

            // A repeated ID rejects the tunnel but leaves its member list as it is.
            if (!CheckTunnelIDUniqueness(tunnelInfo.tunnelID))
            {
                MessageBox.Show(Constants.kstrErrDTMenu_RepeatCreate, Constants.kMsgBoxTitle_IO, MessageBoxButtons.OK,
                    MessageBoxIcon.Information, GraphEvents);
                return false;
            }

            // validResult has one row per stored tunnel, so it is empty when no tunnels are
            // stored. In that case the member check below is skipped.
            isValid = ValidateUnlimitedGraph(out validResult);

            // if a selected tunnel member is not valid in the graph, discard the selection.
            if (validResult.Count() != 0)
            {
                // Members are checked against the last row for device validity and against the
                // members of every stored tunnel. Each column is the member ID plus one, and an ID
                // outside the node count throws.
                foreach (int memberID in tunnelInfo.memberNodeID)
                    if (!validResult[validResult.Count() - 1][memberID + 1]
                        || TUNNELS_2_ADSP.Any(stored => stored.memberNodeID.Contains(memberID)))
                    {
                        // One bad member discards the whole selection, not just that ID. The
                        // method still returns isValid.
                        tunnelInfo.memberNodeID.Clear();
                        break;
                    }
            }

            return isValid;
        }

        internal IList<ADI_A2B_TUNNEL_STREAM> GetTunnelStreams()
        {
            // Callers get the result of Duplicate, not the list field itself.
            return TUNNELS_2_ADSP.Duplicate<List<ADI_A2B_TUNNEL_STREAM>>();
        }

        internal void SetTunnelStreams(List<ADI_A2B_TUNNEL_STREAM> value)
        {
            // Replaces the whole list. No graph update runs here, unlike in UpdateDataTunnel.
            TUNNELS_2_ADSP = value.Duplicate<List<ADI_A2B_TUNNEL_STREAM>>();
        }

        internal bool DeleteDataTunnel(int index)
        {
            // An index outside the list throws. The graph is not rebuilt after removal.
            TUNNELS_2_ADSP.RemoveAt(index);
            return true;
        }

        internal bool SetNodeIDofTunnel(int index, List<int> memberIDs)
        {
            // An index at or past Count returns false with no change. A negative index passes this
            // check and then throws at a later list index.
            if (TUNNELS_2_ADSP.Count() > index)
            {
                if (memberIDs == null)
                {
                    // A null list is treated as empty, so the tunnel's membership is cleared.
                    memberIDs = new List<int>();
                }

                // A single member only triggers a warning. Unlike in ValidateDataTunnel,
                // processing goes on and the member can still be stored.
                if (memberIDs.Count() == 1)
                {
                    MessageBox.Show(Constants.kstrErrDTMenu_Discard, Constants.kMsgBoxTitle_IO, MessageBoxButtons.OK,
                        MessageBoxIcon.Information, GraphEvents);
                }
                List<bool[]> validResult = new List<bool[]>();
                // Row index belongs to this tunnel. ValidateUnlimitedGraph has already cleared, in
                // this row, the columns of members held by other tunnels. For example, if tunnel 0
                // holds nodes {1, 2}, row 1 has columns 2 and 3 false, so tunnel 1 cannot take
                // node 1 or 2.
                ValidateUnlimitedGraph(out validResult);

                foreach (int memberID in memberIDs)
                {
                    // The first member that is not allowed aborts with a message, and nothing is
                    // stored.
                    if (!validResult[index][memberID + 1])
                    {
                        MessageBox.Show(Constants.kstrErrDTMenu_InvalidMember, Constants.kMsgBoxTitle_IO, MessageBoxButtons.OK,
                        MessageBoxIcon.Information, GraphEvents);
                        return false;
                    }
                }
                // Membership is stored as the result of Duplicate. The graph is then rebuilt with
                // automatic slot calculation off, as in UpdateDataTunnel.
                TUNNELS_2_ADSP[index].memberNodeID = memberIDs.Duplicate<List<int>>();

                GraphUtility.GraphUpdateFromTunnelInfo(ref TUNNELS_2_ADSP, ref Nodes, bAutoSlotCalc: false);
                return true;
            }

            return false;
        }

        internal ADI_A2B_TUNNEL_STREAM GetSingleDataTunnel(int index)
        {
            return TUNNELS_2_ADSP[index].Duplicate<ADI_A2B_TUNNEL_STREAM>();
        }

        internal ADI_A2B_TUNNEL_STREAM CreateNewDataTunnel()
        {
            return new ADI_A2B_TUNNEL_STREAM();
        }

        internal bool SetManualAssignTunnel(bool value)
        {
            StreamsBW.bApplyTunnelWorkAround = !value;
            return true;
        }

        internal bool GetNodeTunnelInfo(int nodeID, ref ADI_A2B_NODELVL_TUNNEL_INFO nodeTunnelInfo, 
            ref Dictionary<string, string> writeInfo, ref string tunnelOptions)
        {
            // Node lookup uses the same SUB_NODE_ID_POS offset as the policy methods.
            var node = Nodes[nodeID + SUB_NODE_ID_POS] as ADI_A2B_NODE;
            // writeInfo must be non-null. When the node has no tunnel info, neither map key is
            // written, but tunnelOptions is still evaluated.
            nodeTunnelInfo = node.TunnelInfo.Duplicate<ADI_A2B_NODELVL_TUNNEL_INFO>();

            if (nodeTunnelInfo != null)
            {
                writeInfo[Constants.kstrKeyTxMapHex] = GetSlotAllocString(nodeTunnelInfo, Constants.kstrWriteTx);
                writeInfo[Constants.kstrKeyRxMapHex] = GetSlotAllocString(nodeTunnelInfo, Constants.kstrWriteRx);
            }
  
            // tunnelOptions is left as the caller passed it when neither configuration bit is set.
            GetNodeTunnelOptions(ref tunnelOptions, node);
            return true;
        }

        /// <summary>
        /// get the list of slots used by a node's tunnel in the given direction
        /// </summary>
        /// <param name="tunnelInfo"></param>
        /// <param name="direction"></param>
        /// <returns></returns>
        private string GetSlotAllocString(ADI_A2B_NODELVL_TUNNEL_INFO tunnelInfo, string direction)
        {
            // With no tunnel stream, numSlots stays 0, the loop does not run and no slots are
            // listed.
            string slotAlloc = "";
            int numSlots = 0;
            int slotOffset = 0;

            if (tunnelInfo.tunnelstream != null)
            {
                // kstrWriteTx picks the downstream count and offset. Any other direction string
                // picks upstream.
                numSlots = direction == Constants.kstrWriteTx ? tunnelInfo.tunnelstream.numDwnSlots : tunnelInfo.tunnelstream.numUpSlots;
                slotOffset = direction == Constants.kstrWriteTx ? tunnelInfo.tunnelstream.dwnOffset : tunnelInfo.tunnelstream.upOffset;
            }

            // Lists consecutive slot numbers from the offset. For example, offset 5 and 3 slots
            // gives 5, 6 and 7, with kstrSlotSeparator between them but not after the last one.
            for (int slotIndex = 0; slotIndex < numSlots; slotIndex++)
            {
                slotAlloc += (slotOffset + slotIndex).ToString();
                if (slotIndex != numSlots - 1)
                {
                    slotAlloc += Constants.kstrSlotSeparator;
                }
            }

            return slotAlloc;
        }

        /// <summary>
        /// get A2B_DTCFG
        /// </summary>
        /// <param name="tunnelOptions"></param>
        /// <param name="targetNode"></param>
        private void GetNodeTunnelOptions(ref string tunnelOptions, ADI_A2B_NODE targetNode)
        {
            try
            {
                // Bit 0x02 selects the 20-bit option. Bit 0x04 is tested after it, so when both
                // are set the 64-bit option wins.
                if ((targetNode.oProperties.nDataTunlRegister.nREG_A2B_DTCFG & 0x02) != 0)
                {
                    tunnelOptions = Constants.kstrA2BDTCFG_ParityMode_Size20Bit;
                }

                if ((targetNode.oProperties.nDataTunlRegister.nREG_A2B_DTCFG & 0x04) != 0)
                {
                    tunnelOptions = Constants.kstrA2BDTCFG_ParityMode_Size64Bit;
                }
            }
            catch
            {
                // Any exception while reading the node's register properties reports the disabled
                // option.
                tunnelOptions = Constants.kstrA2BDTCFG_ParityMode_Disable;
            }
        }
        #endregion

        #region Save and Export Configuration
        /// <summary>
        /// Save Current Configuration
        /// </summary>
        /// <param name="isSave"></param>
        /// <param name="isExport"></param>
        /// <param name="exportPath"></param>
        /// <param name="isNCFDatExport"></param>
        /// <param name="ncfDatFilePath"></param>
        /// <returns></returns>
        internal bool SaveConfigAS(bool isSave, bool isExport, string exportPath, bool isNCFDatExport,
            string ncfDatFilePath, bool isMultiMain = false)
        {
            bool hasOperationResult;
            // The current interface is saved here so it can be put back after EEPROM programming
            // over I2C.
            string currentInterface = HwInstanceObj.currentInterface;
            HwInstanceObj.currentInterface = AdiConstants.kCHipID_I2C;

            // Set ExportPolicy and stream/tunnel list information
            eepromExpManager.A2BSystemExportPolicy = ImpExpMgr.ExportPolicy;
            // The stream and tunnel lists are handed over by reference before programming, so the
            // manager reads the chain's live lists.
            eepromExpManager.StreamInformationList = STREAMS_2_ADSP;
            eepromExpManager.TunnelStreamList = TUNNELS_2_ADSP;

            // Sequence configure E2PROM
            eepromExpManager.E2PromPreCfg(HwInstanceObj, this, 0x50, null);

            // Program E2Prom: get the return data.
            ArrayList e2promtInfoBytes = new ArrayList();
            // The multi-main path goes to ProgramE2PromMultiMain. In that branch isMultiMain is
            // always true.
            if (!isMultiMain)
            {
                hasOperationResult = eepromExpManager.ProgramE2Prom(isSave, A2bInstanceObj, GraphEvents, e2promtInfoBytes);
            }
            else
            {
                hasOperationResult = eepromExpManager.ProgramE2PromMultiMain(isSave, A2bInstanceObj, GraphEvents, e2promtInfoBytes, isMultiMain);
            }

            // Compose NCF xml and dat file
            if (hasOperationResult)
            {
                // When no export is asked for, only the EEPROM success message is shown.
                if (!isExport && !isNCFDatExport)
                {
                    MessageBox.Show(Constants.kstrSuccessProgrameE2promOnly, Constants.kMsgBoxTitle_Info, MessageBoxButtons.OK, MessageBoxIcon.Information, GraphEvents);
                }

                // XML and dat exports can both run. hasOperationResult then holds the outcome of
                // the last one, so a failed XML export followed by a successful dat export returns
                // true.
                if (isExport)
                {
                    hasOperationResult = eepromExpManager.SaveToXML(e2promtInfoBytes, exportPath);
                    if (hasOperationResult)
                    {
                        MessageBox.Show(Constants.kstrSuccessProgrameE2prom, Constants.kMsgBoxTitle_Info, MessageBoxButtons.OK, MessageBoxIcon.Information, GraphEvents);
                    }
                    else
                    {
                        MessageBox.Show(Constants.kstrErrExportNCF, Constants.kMsgBoxTitle_Info, MessageBoxButtons.OK, MessageBoxIcon.Information, GraphEvents);
                    }
                }

                // The dat export reuses the same byte list that was filled by programming.
                if (isNCFDatExport)
                {
                    hasOperationResult = eepromExpManager.SaveToDat(e2promtInfoBytes, ncfDatFilePath);
                    if (hasOperationResult)
                    {
                        MessageBox.Show(Constants.kstrSuccessProgrameE2promNCFDat, Constants.kMsgBoxTitle_Info, MessageBoxButtons.OK, MessageBoxIcon.Information, GraphEvents);
                    }
                    else
                    {
                        MessageBox.Show(Constants.kstrErrExportNCFDat, Constants.kMsgBoxTitle_Info, MessageBoxButtons.OK, MessageBoxIcon.Information, GraphEvents);
                    }
                }
            }
            else
            {
                // On a programming failure exactly one message is shown, with priority dat export,
                // then XML export, then plain EEPROM programming.
                if (isNCFDatExport)
                {
                    MessageBox.Show(Constants.kstrErrExportNCFDat, Constants.kMsgBoxTitle_Info, MessageBoxButtons.OK, MessageBoxIcon.Information, GraphEvents);
                }
                else if (isExport)
                {
                    MessageBox.Show(Constants.kstrErrExportNCF, Constants.kMsgBoxTitle_Info, MessageBoxButtons.OK, MessageBoxIcon.Information, GraphEvents);
                }
                else
                {
                    MessageBox.Show(Constants.kstrErrProgramE2prom, Constants.kMsgBoxTitle_Info, MessageBoxButtons.OK, MessageBoxIcon.Information, GraphEvents);
                }
            }

            // Restore original interface setting.
            HwInstanceObj.currentInterface = currentInterface;
            // Returns the programming result, or the outcome of the last export that ran.
            return hasOperationResult;
        }
        #endregion

        #region Discovery related Functions

        /// <summary>
        /// Function to validate the unlimited A2B graph and output the valid result as list of array
        /// </summary>
        /// <param name="validResult"></param>
        internal bool ValidateUnlimitedGraph(out List<bool[]> validResult)
        {
            // Builds one row per stored tunnel, with one column per entry in A2bNodes. The callers
            // read a member ID's column at that ID plus one.
            validResult = new List<bool[]>();

            for (int tunnelIndex = 0; tunnelIndex < TUNNELS_2_ADSP.Count; tunnelIndex++)
            {
                bool[] graphArrayCurrentTunnel = new bool[A2bNodes.Count];

                for (int graphIndex = 0; graphIndex < A2bNodes.Count; graphIndex++)
                {
                    // A column starts true only for a Demeter device whose part number is one of
                    // the three listed. Every other node starts false.
                    if (A2bNodes[graphIndex].IsDemeter())
                    {
                        // Demeter32 device is valid only as AD2435, AD2433 or AD2437
                        if (A2bNodes[graphIndex].Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2435
                            || A2bNodes[graphIndex].Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2433
                            || A2bNodes[graphIndex].Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2437)
                        {
                            graphArrayCurrentTunnel[graphIndex] = true;
                        }
                        else
                        {
                            graphArrayCurrentTunnel[graphIndex] = false;
                        }
                    }
                    else
                    {
                        graphArrayCurrentTunnel[graphIndex] = false;
                    }
                }
                validResult.Add(graphArrayCurrentTunnel);
            }

            // Second pass: for each tunnel that has members, the columns of those members are
            // cleared in every other tunnel's row. A node held by one tunnel is therefore
            // unavailable to the others.
            for (int tunnelIndex = 0; tunnelIndex < TUNNELS_2_ADSP.Count; tunnelIndex++)
            {
                if (TUNNELS_2_ADSP[tunnelIndex].memberNodeID.Count != 0)
                {
                    foreach (var node in validResult)
                    {
                        // Rows are arrays, so IndexOf compares by reference and finds the row's
                        // own position, which lets a tunnel skip its own row.
                        if (tunnelIndex != validResult.IndexOf(node))
                        {
                            // The scan runs from the first member plus one to the last member plus
                            // one and clears only the columns that match a member. For members {2,
                            // 5} it visits columns 3 to 6 and clears 3 and 6.
                            for (int invalidIndex = TUNNELS_2_ADSP[tunnelIndex].memberNodeID.First() + 1;
                                invalidIndex <= TUNNELS_2_ADSP[tunnelIndex].memberNodeID.Last() + 1; invalidIndex++)
                            {
                                for (var memberIndex = 0; memberIndex < TUNNELS_2_ADSP[tunnelIndex].memberNodeID.Count; memberIndex++)
                                {
                                    if (invalidIndex == TUNNELS_2_ADSP[tunnelIndex].memberNodeID[memberIndex] + 1)
                                    {
                                        // A member ID plus one that is not below A2bNodes.Count
                                        // throws here.
                                        node[invalidIndex] = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Always true. Callers learn the outcome only from validResult.
            return true;
        }

        /// <summary>
        /// A2BIOInfoMgmt GetNwMonitorStatus method wrapper
        /// </summary>
        /// <param name="nwStatus"></param>
        /// <returns></returns>
        public bool GetNwMonitorStatus(out NwMonitoringStatus nwStatus)
        {
            // Returns the value TargetData currently holds. No new reading is made here.
            nwStatus = TargetData.NwMonitorStat;
            return true;
        }

        /// <summary>
        /// A2bStackMgmt PauseNetworkMonitor method wrapper
        /// </summary>
        /// <returns></returns>
        public bool PauseNwMonitor()
        {
            // Pause and resume call targetApptick_Disable and targetApptick_Enable on StackMgr.
            StackMgr.targetApptick_Disable();
            return true;
        }

        /// <summary>
        /// A2bStackMgmt ResumeNetworkMonitor method wrapper
        /// </summary>
        /// <returns></returns>
        public bool ResumeNwMonitor()
        {
            StackMgr.targetApptick_Enable();
            return true;
        }

        /// <summary>
        /// Discovery wrapper
        /// </summary>
        /// <returns></returns>
        public bool EnterPreDiscovery(uint nErr)
        {
            // Moves the SDK to PRE_DISCOVERY, passing nErr and a null second argument.
            changeSdkStateTo(ADI_A2B_SDK_STATE.PRE_DISCOVERY, null, nErr);
            return true;
        }

        /// <summary>
        /// Getter for stack SDK state
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public bool GetSdkState(out ADI_A2B_SDK_STATE state)
        {
            // Reports CompilationState as the SDK state.
            state = CompilationState;
            return true;
        }

        /// <summary>
        /// Auto slot calculation method wrapper
        /// </summary>
        /// <returns></returns>
        public bool AutoSlotCalc()
        {
            // The graph is rebuilt from the streams, with destination nodes cleared, before slot
            // calculation runs with the configuration applied. The register read below depends on
            // that order.
            GraphUtility.GraphUpdateFromStreamInfo(ref STREAMS_2_ADSP, ref Nodes, bClrDstNodes: true);
            GraphUtility.AutoSlotCalcFromStream(Nodes, TUNNELS_2_ADSP, StreamsBW, 
                GraphEvents, bApplyConfig: true);

            List<ADI_A2B_NODE> listA2BNodes = Nodes.OfType<ADI_A2B_NODE>().ToList();
            // A fresh node stands in if no main node is found in Nodes. If more than one main node
            // is present, the last one wins.
            ADI_A2B_NODE mainNode = new ADI_A2B_NODE();

            byte bUpSlotSize;
            byte bDwnSlotSize;
            bool bUpTDM4Pin;
            bool bDwnTDM4Pin;

            foreach (var node in listA2BNodes)
            {
                if (node.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE)
                {
                    mainNode = node;
                }

                // GetMaxStreamDataWidth runs for every node before mabyMaxDwnSlotSize and
                // mabyMaxUpSlotSize are read below.
                GetMaxStreamDataWidth(node);
            }

            // SLOTFMT layout as used here: bits 6 to 4 are the upstream size code, bits 2 to 0 the
            // downstream code, bit 7 the upstream TDM4 flag and bit 3 the downstream one. For
            // example, 0x24 gives up code 2, down code 4 and neither flag.
            bUpSlotSize = (byte)((mainNode.oProperties.nCTLRegister.nREG_A2B_SLOTFMT & 0x70) >> 4);
            bDwnSlotSize = (byte)(mainNode.oProperties.nCTLRegister.nREG_A2B_SLOTFMT & 0x07);

            bUpTDM4Pin = ((mainNode.oProperties.nCTLRegister.nREG_A2B_SLOTFMT & 0x80) >> 7 == 1) ? true : false;
            bDwnTDM4Pin = ((mainNode.oProperties.nCTLRegister.nREG_A2B_SLOTFMT & 0x08) >> 3 == 1) ? true : false;

            // The maximum sizes are stored in the main node's policy even when no register write
            // follows.
            mainNode.Policy.MaxDownStreamSlotSize = mabyMaxDwnSlotSize;
            mainNode.Policy.MaxUpStreamSlotSize = mabyMaxUpSlotSize;

            // Only one warning is shown, the combined one when both flags are set.
            if (bUpTDM4Pin && bDwnTDM4Pin)
            {
                MessageBox.Show(Constants.kstrAutoSlotSize_bUpDwnTDM4, Constants.kMsgBoxTitle_IO, MessageBoxButtons.OK, MessageBoxIcon.Warning, GraphEvents);
            }
            else if (bDwnTDM4Pin)
            {
                MessageBox.Show(Constants.kstrAutoSlotSize_bDwnTDM4, Constants.kMsgBoxTitle_IO, MessageBoxButtons.OK, MessageBoxIcon.Warning, GraphEvents);
            }
            else if (bUpTDM4Pin)
            {
                MessageBox.Show(Constants.kstrAutoSlotSize_bUpTDM4, Constants.kMsgBoxTitle_IO, MessageBoxButtons.OK, MessageBoxIcon.Warning, GraphEvents);
            }

            // The size is turned into a code with (size - 8) >> 2; for example, 24 gives 4. The
            // field is only raised, never lowered, and only when the TDM4 flag is clear. A size
            // that is not a key of downSizeSlotDict throws.
            if ((mabyMaxDwnSlotSize != 0) && !bDwnTDM4Pin && ((byte)((mabyMaxDwnSlotSize - 8) >> 2) > bDwnSlotSize))
            {
                SetRegField(-1, 0x10,
                        (int)RegModel.ADI_A2B_PropertyConstants.downSizeSlotDict[mabyMaxDwnSlotSize], 0x07, 0);
            }

            // Same rule for upstream, writing the 0x70 field shifted by 4 using upSizeSlotDict.
            if ((mabyMaxUpSlotSize != 0) && !bUpTDM4Pin && ((byte)((mabyMaxUpSlotSize - 8) >> 2) > bUpSlotSize))
            {
                SetRegField(-1, 0x10, 
                    (int)RegModel.ADI_A2B_PropertyConstants.upSizeSlotDict[mabyMaxUpSlotSize], 0x70, 4);
            }

            return true;
        }

        /// <summary>
        /// Auto response calculation method wrapper
        /// </summary>
        /// <returns></returns>
        public bool AutoRespCalc()
        {
            // Does no calculation and always returns true.
            return true;
        }

        public bool NwValidate()
        {
            // Performs no checks and always returns true.
            return true;
        }

        public bool GetNwDiscvryRes(out NwDiscvryStatus nwDiscStat)
        {
            nwDiscStat = new NwDiscvryStatus();
            nwDiscStat.NumDiscSubNodes = NumberofActiveSubNodes;
            // A2bNodes holds the main node plus the subnodes, so a count of active subnodes one
            // less than that count means success. For example, 4 entries with 2 active subnodes is
            // a failure.
            nwDiscStat.HasAnyFailure = !(A2bNodes.Count - 1 == NumberofActiveSubNodes);

            if (nwDiscStat.HasAnyFailure)
            {
                // Which failure is reported: a failing main node gives -1 with its status.
                // Otherwise the first failing node in A2bNodes order gives its nID and status.
                // With no flagged node, -2 and a null detail are given. On success these fields
                // keep their defaults.
                if (!MainNode.Status.HasAnyFailure)
                {
                    if (A2bNodes.Any(node => node.Status.HasAnyFailure))
                    {
                        nwDiscStat.IssueReportedNodeId =
                            A2bNodes.Where(node => node.Status.HasAnyFailure).FirstOrDefault().nID;
                        nwDiscStat.IssueDetail = A2bNodes.Where(node => node.Status.HasAnyFailure)
                            .FirstOrDefault().Status;
                    }
                    else
                    {
                        nwDiscStat.IssueReportedNodeId = -2;
                        nwDiscStat.IssueDetail = null;
                    }
                }
                else
                {
                    nwDiscStat.IssueReportedNodeId = -1;
                    nwDiscStat.IssueDetail = MainNode.Status;
                }
            }

            return true;
        }

        /// <summary>
        /// Method to get all the node names in the A2B Network. This method can be used 
        /// as the starting point for accessing individual nodes in the network, and their 
        /// details.
        /// </summary>
        /// <param name="nodeNames"></param>
        public bool GetAllNodeNames(out List<string> nodeNames)
        {
            // Names are listed in A2bNodes order, which is the same order ValidateUnlimitedGraph
            // uses for its columns.
            nodeNames = A2bNodes.Select(node => node.Policy.NodeName).ToList();
            return true;
        }
        #endregion

        /// <summary>
        /// Protocol value 0 selects I2C and any other value selects SPI.
        /// </summary>
        internal bool SetChainInterface(A2bTransactProtocol protocol)
        {
            // Update the Transaction mode for updating the register access
            A2bInstanceObj.a2bInterface = (int)protocol == 0 ? AdiConstants.kCHipID_I2C : AdiConstants.kCHipID_SPI;
            return true;
        }

        internal A2bTransactProtocol GetChainInterface()
        {
            // Any interface value other than I2C is reported as SPI.
            A2bTransactProtocol activeInterface = (A2bInstanceObj.a2bInterface == AdiConstants.kCHipID_I2C) 
                ? A2bTransactProtocol.A2B_I2C : A2bTransactProtocol.A2B_SPI;

            return activeInterface;
        }

        #region BERT related

        // Bert Config function
        internal A2bBertProp GetBertProperties()
        {
            // The context's properties are returned as held, without Duplicate, while
            // SetBertProperties stores the result of Duplicate.
            return BertContext.BertProperties;
        }

        internal bool SetBertProperties(A2bBertProp property)
        {
            BertContext.BertProperties = property.Duplicate<A2bBertProp>();
            return true;
        }

        internal A2bBertResults GetBertResults()
        {
            return BertContext.BertResults;
        }
        #endregion

        #region Crossbar related
        public A2BCrossBar GetFrameBuffer(int nodeID)
        {
            var retFB = new A2BCrossBar();
            // A direct cast is used here, so a non-ADI_A2B_NODE entry throws. The policy methods
            // use "as" instead.
            var tmpNode = (ADI_A2B_NODE)Nodes[nodeID + SUB_NODE_ID_POS];

            // The node's own crossbar is returned, not the chain-level a2bCrossBar used by the
            // programming methods.
            return tmpNode.a2bCrossBar;
        }

        public bool CBTxSet(int nodeID, String sSlotNo, uint nCBPos, String sTxRxPin)
        {
            bool retVal = false;
            var tmpNode = (ADI_A2B_NODE)Nodes[nodeID + SUB_NODE_ID_POS];

            // The node's TDM channel value is passed along so the crossbar call can work with it.
            int tdmCh = tmpNode.GetTDMCh();

            // Only pins starting with the TX prefix are programmed. Any other pin returns false
            // and nothing changes.
            if (sTxRxPin.StartsWith(Constants.kstrCB_Tx)) // TX
            {
                retVal = a2bCrossBar.ProgramTxCrossbar(nodeID, sSlotNo, nCBPos, sTxRxPin, tdmCh, GraphEvents);
            }

            return retVal;
        }

        public bool CBTxChng(int nodeID, String sSrc, uint nCBPos, String sDest)
        {
            var tmpNode = (ADI_A2B_NODE)Nodes[nodeID + SUB_NODE_ID_POS];
            int tdmCh = tmpNode.GetTDMCh();

            // Uses the same node lookup and TDM channel as CBTxSet, with no TX-prefix check.
            return a2bCrossBar._ChngTxCrossbar(nodeID, sSrc, nCBPos, sDest, tdmCh, GraphEvents);
        }

        public bool CBTXChReset(int nodeID, uint nCBPos, string sTxRxPin)
        {
            // Unlike the set and change calls, the reset does no node lookup and passes no TDM
            // channel.
            return a2bCrossBar.ChannelReset(nodeID, nCBPos, sTxRxPin, GraphEvents);
        }
        #endregion
    }
}
