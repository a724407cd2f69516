/*
 * Runs discovery for the A2B chain held in Nodes and sets up and reads bit error rate (BER) tests
 * on it. Discovery brackets the stack's pre-download, download and post-download steps with
 * peripheral hooks, then queries discovery status. changeSdkStateTo moves CompilationState and
 * stops, pauses or restarts network monitoring and the node flags. A BER test is set up by
 * EnableBERSignal through InitializeBERTest, which stores BECCTL and TESTMODE on the main node.
 * Counts are read per node by GetBitErrorCount or A2BGetBitErrorCount. A failed read either resets
 * the main node's test through reconfigureBERTest or marks the subnode inactive.
 */
using System;
using System.Threading;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.StackMgmt;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.Utility;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DortaTor.A2bSdk.A2BChain
{
    /// <summary>
    /// This class stores A2B chain graph. It consists of arraylist  which exposes interfaces 
    /// which can be used to configure A2B chain in discovery mode or normal runtime mode.
    /// </summary>
    public partial class A2bChain : IA2bChainDataModel
    {
        /// <summary>
        /// Shows the configuration error that belongs to the given error code.
        /// </summary>
        /// <param name="logMsg">Text inserted into the error message</param>
        private void adi_a2bIfError(uint errCode, uint bIsError, uint eReason, string logMsg)
        {
           // bIsError 1 covers codes 1 and 2, and bIsError 0 covers codes 3 to 10 and 245. Any
           // other bIsError, or a code its branch does not list, shows nothing.
           if (bIsError == 1)
            {
                // Code 1 is a main node setting and code 2 a subnode setting. In both, eReason 0
                // reports the DualPurpose bit and any other eReason reports the nodeID.
                if(errCode == 1)
                {
                    if(eReason == 0)
                    {
                        MessageBox.Show("Ignoring controller DualPurpose bit specification - " + logMsg + " Invalid paramater!!", "Configuration XML Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error, GraphEvents);
                    }
                    else
                    {
                        MessageBox.Show("Ignoring controller nodeID specification - " + logMsg + " Invalid paramater!!", "Configuration XML Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error, GraphEvents);                        
                    }
                }
                else if(errCode == 2)
                {
                    if(eReason == 0)
                    {
                        MessageBox.Show("Ignoring sublaveNode DualPurpose bit specification - " + logMsg + " Invalid paramater!!", "Configuration XML Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error, GraphEvents);                        
                    }
                    else
                    {
                        MessageBox.Show("Ignoring sublaveNode nodeID specification - " + logMsg + " Invalid paramater!!", "Configuration XML Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error, GraphEvents);                        
                    }
                }
            }
            else if (bIsError == 0)
            {
                // Codes 3 to 5 each name one ignored subnode attribute, and logMsg is put into the
                // text.
                if(errCode == 3)
                {
                    MessageBox.Show("Ignoring  sublaveNode dataPath specification - " + logMsg + " Invalid paramater!!", "Configuration XML Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error, GraphEvents);                   
                }
                else if(errCode == 4)
                {
                    MessageBox.Show("Ignoring sublaveNode chainDirection specification - " + logMsg + " Invalid paramater!!", "Configuration XML Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error, GraphEvents);                    
                }
                else if(errCode == 5)
                {
                    MessageBox.Show("Ignoring sublaveNode positionInChain specification - " + logMsg + " Invalid paramater!!", "Configuration XML Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error, GraphEvents);                   
                }
                else if(errCode == 245) 
                {
                
                    // Code 245 shows the mismatch heading with a second line that depends on the
                    // chain's interface. For an interface other than I2C or AUXI2C no message is
                    // shown.
                    string m_errmsg = "Controller nodeId and interface mismatch" + System.Environment.NewLine;
                    if(A2bInstanceObj.a2bInterface == "I2C")
                    {
                         MessageBox.Show(m_errmsg + "controller nodeID - " + logMsg + System.Environment.NewLine  + "Invalid paramater for I2C Interface!!", "Configuration XML Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error, GraphEvents);
                    }
                    else if(A2bInstanceObj.a2bInterface == "AUXI2C")
                    {
                        MessageBox.Show(m_errmsg + "controller ADDR  - " + logMsg + System.Environment.NewLine + "Invalid paramater for AUXI2C Interface!!", "Configuration XML Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error, GraphEvents);
                    }
                   
                }
                else if(errCode == 7)
                {
                    MessageBox.Show("Unable to be Mapped - " + logMsg + " subNode nodeID file element missing!!", "Configuration XML Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error, GraphEvents);                    
                }
                else if(errCode == 8)
                {
                    MessageBox.Show("Unable to be Mapped - " + logMsg + " subNode dataPath specification missing(Tx/Rx)!!", "Configuration XML Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error, GraphEvents);                    
                }
                else if(errCode == 9) 
                {
                    // Code 9 does not use logMsg.
                    MessageBox.Show("Increase A2B_MAXNODES and rebuild the SDK!!", "Configuration XML Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error, GraphEvents);                    
                }
                else if(errCode == 10)
                {   
                    MessageBox.Show("Unable to be Mapped - " + logMsg + " subNode dataPath specified doesnt match the mapped subnodes!!", "Configuration XML Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error, GraphEvents);
                }
                
            }
        }

        /// <summary>
        /// Returns true as soon as any ADI_A2B_NODE in Nodes is of a generation other than GEN1.
        /// Entries of other types are skipped, and an empty list or an all-GEN1 chain gives false.
        /// </summary>
        private bool getAdjSubNodeFeatureSupport()
        {
            for(int i=0; i< Nodes.Count ; i++)
            {
                if(Nodes[i] is ADI_A2B_NODE)
                {
                    ADI_A2B_NODE node = (ADI_A2B_NODE)Nodes[i];
                    if(checkGen2Feature(node.eGen) == true)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        
        /// <summary>
        /// Only GEN1 returns false, so every other enum value counts as supporting the feature.
        /// </summary>
        private bool checkGen2Feature(ADI_A2B_PRODUCT_GEN prod)
        {
            if(prod != ADI_A2B_PRODUCT_GEN.GEN1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The status query runs only after a successful first pass. The first pass's result is
        /// returned unchanged.
        /// </summary>
        private bool performNetworkDiscovery(bool a2b_skipResetAndTopologyConfig)
        {
           bool retvalue = performNetworkDiscoveryFirstPass(a2b_skipResetAndTopologyConfig);
           if(retvalue == true)
           {
                performDiscoveryResetPll();
           }
           return retvalue;
        }

        /// <summary>
        /// Initiates discovery sequence and downloads the configuration to the A2B chain
        /// </summary>
        private bool performNetworkDiscoveryFirstPass(bool nExecFlags)
        {
            // The hook order is fixed: before-config hook, stack pre-download, after-config hook,
            // download, then post-download or tick stop, then after-discovery hook.
            bool ret = false;
            PeriPheralCfgObj.BeforeHostPeripheralConfigXML(Nodes, GraphEvents);
            // A pre-download failure returns here, so none of the later hooks run and the download
            // is not tried.
            ret = StackMgr.Stack_PreDownload(this.Nodes, this.CP00Nodes);
            if(ret == false)
            {
                return ret;
            }
            PeriPheralCfgObj.AfterHostPeripheralConfigXML(Nodes, GraphEvents);
            // On success, post-download runs with the caller's nExecFlags. On failure the
            // application tick is stopped instead.
            ret = StackMgr.Stack_Download();
            if(ret == true)
            {
                StackMgr.Stack_PostDownload(this.Nodes, nExecFlags);
            }
            else
            {
                StackMgr.a2b_StopAppTick();
            }
            // This runs after both a successful and a failed download, so the hook always follows
            // a download attempt.
            PeriPheralCfgObj.AfterNetworkDiscoveryXML(this.Nodes, GraphEvents);            
            return ret;
        }

        private void performDiscoveryResetPll()
        {
           // Only asks the stack manager for discovery status. Nothing is returned or stored here.
           StackMgr.GetDiscvryStatus();
        }

        /// <summary>
        /// This function resets the BECNT line fault to start bit error monitoring after the line fault.
        /// </summary>
        public void BecntLineFault(bool nEnBECNTClear)
        {
            // Passes the flag straight to the stack manager.
            StackMgr.A2BBecntLineFault(nEnBECNTClear);
        }

        /// <summary>
        /// Changes the SDK State.
        /// </summary>
        private void changeSdkStateTo(ADI_A2B_SDK_STATE State, object o = null, uint errValue = 0)
        {
            // PRE_DISCOVERY stops monitoring and the tick and releases stack resources.
            // IN_DISCOVERY stops them but keeps the stack and always resets node flags.
            // REDISCOVERY pauses monitoring and leaves CompilationState unchanged. Other states do
            // nothing.
            switch(State)
            {
                case ADI_A2B_SDK_STATE.PRE_DISCOVERY:
                {
                    TerminateNwMonitor();
                    StackMgr.a2b_StopAppTick();
                    StackMgr.ReleaseStackResource();
                    // A nonzero errValue skips the node reset, so discovery results and flags from
                    // the last run stay on the nodes.
                    if(errValue == 0)
                        resetAllA2BNodesModel();
                    CompilationState = ADI_A2B_SDK_STATE.PRE_DISCOVERY;
                }
                break;
                case ADI_A2B_SDK_STATE.IN_DISCOVERY:
                {
                    TerminateNwMonitor();
                    StackMgr.a2b_StopAppTick();
                    resetAllA2BNodesModel();
                    CompilationState = ADI_A2B_SDK_STATE.IN_DISCOVERY;
                }
                break;
                case ADI_A2B_SDK_STATE.POST_DISCOVERY:
                {
                    if(State != ADI_A2B_SDK_STATE.IN_DISCOVERY || State != ADI_A2B_SDK_STATE.PRE_DISCOVERY)
                    {
                        // The monitoring status is refreshed before CompilationState changes and
                        // the post-discovery monitor starts.
                        TargetData.NwMonitorStat.UpdateMonitoringStatus();
                        CompilationState = ADI_A2B_SDK_STATE.POST_DISCOVERY;
                        PerformPostDiscoveryNwMonitor();
                        break;
                    }
                    else
                    {
                        break;
                    }
                }
                case ADI_A2B_SDK_STATE.REDISCOVERY:
                {
                    // Node flags are cleared first and then every node is marked active, so the
                    // following rediscovery starts with all nodes counted. The monitor is paused
                    // rather than terminated.
                    resetAllA2BNodesModel();
                    MarkAllNodesActive();
                    PauseNwMonitor();
                }
                break;
                default:
                    break;
            }
        }
        /// <summary>
        /// This function clears the existing chain and
        /// configures a root controller node for discovery mode
        /// </summary>
        /// <param name="bDefaultSettings">true to also add a default subnode</param>
        internal void CreateA2bChainForDiscovery(bool bDefaultSettings)
        {
            // The state change comes first, so monitoring and the stack tick are stopped and
            // resources released before the node lists are emptied. errValue 0 also resets the
            // node flags.
            changeSdkStateTo( ADI_A2B_SDK_STATE.PRE_DISCOVERY, null, 0);
            Nodes.Clear();
            A2bCPTrxNodes.Clear();
            // The stream list and bandwidth settings are replaced with new objects rather than
            // cleared in place.
            STREAMS_2_ADSP = new List<ADI_A2B_STREAM>();
            StreamsBW = new ADI_A2B_STREAM_SETTINGS();
               // Both branches add TP and then the main node, in that order. Default settings add
               // one subnode after them.
               if(bDefaultSettings == true)
               {
                   AddTP();
                   AddMainNode();
                   AddSubNode();
               }
               else
               {
                   AddTP();
                   AddMainNode();
               }
        }
    
        /// <summary>
        /// Clears the discovery result text and the reset-and-config flag on every main node and
        /// subnode in A2bNodes. bNetworkActive is cleared only on subnodes. Nodes of other types
        /// are left as they are.
        /// </summary>
        private void resetAllA2BNodesModel()
        {
            A2bNodes.ForEach((node) => {
                if(node.eType == ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE)
                {
                    node.LatestCorrelativeDiscvryResult ="";
                    node.bNetworkActive = 0;
                    node.bResetAndConfigDone = 0;
                }
                else if(node.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE)
                {
                    node.LatestCorrelativeDiscvryResult = "";
                    node.bResetAndConfigDone = 0;
                }                
            });
        }

        /// <summary>
        /// Calls InitializeBERTest with the main node's stored BECCTL and TESTMODE and bStart
        /// false. In that mode the stored TESTMODE still chooses the PRBS path, but BECCTL,
        /// TESTMODE and BECNT on the node are zeroed and those zeros are written out. The test is
        /// therefore switched off rather than restarted.
        /// </summary>
        private bool reconfigureBERTest(int nMainNodeAddr)
        {
            int i1 = GraphUtility.adi_a2b_getMainNodeIndexByI2CAddr(Nodes, nMainNodeAddr);
            bool retValue = true;
            // The lookup is outside the try. An exception from the indexing, the cast or the
            // register writes gives false.
            try
            {
                ADI_A2B_NODE ctrNode = (ADI_A2B_NODE)Nodes[i1];
                retValue = InitializeBERTest(nMainNodeAddr, ctrNode.oProperties.nINTRegister.nREG_A2B_BECCTL, ctrNode.oProperties.nPRBSRegister.nREG_A2B_TESTMODE, false);
            }
            catch
            {
                retValue = false;
            }
            return retValue;
        }

        /// <summary>
        /// This function writes the error generation value to the selected node or nodes.
        /// </summary>
        public bool ApplyTriggerSettings(int nMainNodeAddr, int nSelNodeInd, int nGENERR)
        {
            byte mstrAddrToUse;
            byte bcstAddr;
            A2bSdkPackage ctrNodePacket = new A2bSdkPackage();
            int i1;
            string nName, snName;
            ADI_A2B_NODE pNodeLocal;
            uint subNodeI2C;
            // The 7-bit main node address is shifted into 8-bit form, and the broadcast address is
            // the next 7-bit address shifted the same way. For example, 0x68 gives 0xD0 and 0xD2.
            mstrAddrToUse = (byte)(nMainNodeAddr << 1);
            bcstAddr = (byte)((nMainNodeAddr + 1) << 1);
            i1 = GraphUtility.adi_a2b_getMainNodeIndexByI2CAddr(Nodes, nMainNodeAddr);
            ADI_A2B_NODE ctrNode = (ADI_A2B_NODE)Nodes[i1];
            nName = GraphUtility.getNodeNameFromID(Nodes, ctrNode.nID, ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE);
            snName =  GraphUtility.getNodeNameFromID(Nodes, ctrNode.nID, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE);

            // nSelNodeInd -1 broadcasts to the subnodes, 0 writes the main node, and a positive n
            // selects subnode n-1.
            bool selMain = nSelNodeInd == -1 ? true : false;
            bool selCtrl = nSelNodeInd == 0 ? true : false;
            // For example, nSelNodeInd 3 gives targNodeInd 2. The cast gives 0xFF for values of 0
            // or less, and the first two branches do not use that value.
            int targNodeInd = (byte)(nSelNodeInd > 0 ? nSelNodeInd - 1 : 0xFF);

            if (selMain)
            {
                // nGENERR is truncated to its low byte before it is written to register 0x55, here
                // and in the other branches.
                A2bInstanceObj.A2BWriteBroadcast(ctrNode, bcstAddr, 0x55, (byte)nGENERR);
            }
            else if(selCtrl)
            {
                A2bInstanceObj.A2BWrite(ctrNode, mstrAddrToUse, 0x55, (byte)nGENERR);
            }
            else
            {
               int numLoop = 1;
               byte targInd = (byte)targNodeInd;
               // An index equal to the number of active subnodes selects them all, and the loop
               // then writes each one in turn from position 0. For example, with 3 active subnodes
               // nSelNodeInd 4 gives targNodeInd 3, so subnodes 0, 1 and 2 are written.
               if(targNodeInd == NumberofActiveSubNodes)
               {
                   numLoop = NumberofActiveSubNodes;
                   targInd = 0;
               }

               for(int i=0; i< numLoop; i++)
               {
                   // Subnode positions are offset into the graph list by SUB_NODE_ID_POS.
                   pNodeLocal = Nodes[(targInd + SUB_NODE_ID_POS)] as ADI_A2B_NODE;
                   bool retPass = true;
                   // The write address for each subnode comes from subNodeWritePrep, and retPass
                   // is reset to true for each one.
                   subNodeI2C = A2bInstanceObj.subNodeWritePrep(pNodeLocal, ref retPass);
                   A2bInstanceObj.A2BWrite(pNodeLocal, subNodeI2C, 0x55, (byte)nGENERR);    
                   targInd++;

               }
            }
            // Returns true whatever the writes returned.
            return true;
        }

        /// <summary>
        /// This function allows the userapplicaiton to drop subnode from network discovery view.
        /// </summary>
        public bool DropSubNodeFromNetwork(int nNodeIdx)
        {
            // Only the first subnode whose nID equals nNodeIdx is marked inactive. It stays in
            // Nodes, and the result is true whether or not a match was found.
            bool Ret = true;
            for(int i=0; i<Nodes.Count; i++)
            {
                if(Nodes[i] is ADI_A2B_NODE)
                {
                    ADI_A2B_NODE pSubnode =(ADI_A2B_NODE)Nodes[i];
                    if(pSubnode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE && pSubnode.nID == nNodeIdx)
                    {
                        pSubnode.bActive = 0;
                        break;
                    }
                }
            }
            return Ret;
        }

        /// <summary>
        /// This function reads the bit error counter of the given node.
        /// </summary>
        public int ReadBitErrorcount(byte mainNodeAddress, int nNodeIdx, bool bMainNode)
        {
            int NumSubNodes;
            byte mstrAddrToUse;
            A2bSdkPackage ctrNodePacket = new A2bSdkPackage();
            bool retPass = true;
            string nName, snName;
            NumSubNodes = NumberofActiveSubNodes;
            // The addresses come from MainNodeI2CAddr, not from the mainNodeAddress argument. The
            // subnode bus address is the next 7-bit address, shifted in the same way.
            mstrAddrToUse = (byte)(MainNodeI2CAddr << 1);
            byte subnodeAddress = (byte)(MainNodeI2CAddr + 1 << 1);
            nName =  GraphUtility.getNodeNameFromID(Nodes, MainNode.nID, ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE);
            snName =  GraphUtility.getNodeNameFromID(Nodes, (UInt16)(MainNode.nID + nNodeIdx), ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE);

            ADI_A2B_NODE_TYPE eType = (ADI_A2B_NODE_TYPE)(bMainNode == true?ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE: ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE);
            // The node is looked up by type and by MainNode.nID plus nNodeIdx. This offset is used
            // both for the main node and for subnodes.
            ADI_A2B_NODE ctrNode = GraphUtility.adi_a2bGetNode(Nodes, eType, (UInt16)(MainNode.nID + nNodeIdx));
            // subNodeWritePrep sets retPass. If it is false the read is skipped and the recovery
            // below runs.
            A2bInstanceObj.subNodeWritePrep(ctrNode, ref retPass);

            byte buf = 0;
            if(retPass == true)
            {
                if (bMainNode == true)
                {
                    // A main node read uses the main address. A subnode read uses the next bus
                    // address, not an address of its own.
                    retPass = A2bInstanceObj.A2BRead(ctrNode, (byte)(mstrAddrToUse), 0x1F, ref buf);
                }
                else
                {
                    retPass = A2bInstanceObj.A2BRead(ctrNode, (byte)(subnodeAddress), 0x1F, ref buf);
                }
            }
            // On failure a main node has its BER test switched off through reconfigureBERTest, and
            // a subnode is marked inactive so that later rounds skip it.
            if(!retPass)
            {
                if (bMainNode == true)
                {
                   // Shifting right recovers the 7-bit address, for example 0xD0 back to 0x68.
                   reconfigureBERTest(mstrAddrToUse >> 1);
                }
                else
                {
                    DropSubNodeFromNetwork((int)(MainNode.nID + nNodeIdx));
                }
            }
            // buf stays 0 when the read was skipped.
            return buf;
        }

        /// <summary>
        /// This function reads the PRBS error counter of the given node.
        /// </summary>
        public int ReadPRBSErrorcount(byte mainNodeAddress, int nNodeIdx, bool bMainNode)
        {
            int NumSubNodes;
            byte mstrAddrToUse;
            bool retPass = true;
            NumSubNodes = NumberofActiveSubNodes;
            mstrAddrToUse = (byte)(MainNodeI2CAddr << 1);
            byte subnodeAddress = (byte)(MainNodeI2CAddr + 1 << 1);
            int retBuf = 0;

            ADI_A2B_NODE_TYPE eType = (ADI_A2B_NODE_TYPE)(bMainNode == true?ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE: ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE);
            ADI_A2B_NODE ctrNode = GraphUtility.adi_a2bGetNode(Nodes, eType, (UInt16)(MainNode.nID + nNodeIdx));
            A2bInstanceObj.subNodeWritePrep(ctrNode, ref retPass);

            // There are four counter bytes, ERRCNT0 to ERRCNT3 at registers 0x21 to 0x24. Reading
            // stops at the first failure.
            byte[] retbuffer = new byte[4];
            if (retPass == true)
            {
                for(int i=0; i< 4; i++)
                {
                    int PRBERR = 0x21 + i;
                    if(bMainNode == true)
                    {
                        retPass = A2bInstanceObj.A2BRead(ctrNode, mstrAddrToUse, (UInt32)PRBERR, ref retbuffer[i]);
                    }
                    else
                    {
                        retPass = A2bInstanceObj.A2BRead(ctrNode, subnodeAddress, (UInt32)PRBERR, ref retbuffer[i]);
                    }
                    if(!retPass)
                    {
                        break;
                    }
                }
            }
            // The count is used only if all four reads passed. On any failure retBuf stays 0 and
            // the same recovery as the bit error read runs.
            if(retPass == true)
            {
                // The bytes are put together little-endian with ERRCNT0 as the lowest byte. For
                // example, bytes 01 02 00 00 give 0x201, which is 513. If the top bit of ERRCNT3
                // is set the int is negative, and callers casting to uint get the raw 32-bit count
                // back.
                retBuf = (int)(((retbuffer[3] << 24) | (retbuffer[2] << 16) | (retbuffer[1] << 8) | retbuffer[0]));
            }
            else if(bMainNode == true)
            {
                reconfigureBERTest(mstrAddrToUse >> 1);
            }
            else
            {
                DropSubNodeFromNetwork((int)(MainNode.nID + nNodeIdx));
            }
            return retBuf;
        }
        /// <summary>
        /// This function reads the error counts of the main node and of all active subnodes.
        /// </summary>
        public int GetBitErrorCount(int mainNodeAddress, int BERMode, out uint[] BERCount)
        {
            int NumSubNodes;
            byte mstrAddrToUse;
            int i;
            int i1 = GraphUtility.adi_a2b_getMainNodeIndexByI2CAddr(Nodes, mainNodeAddress);
            ADI_A2B_NODE ctrNode = (ADI_A2B_NODE)Nodes[i1];
            NumSubNodes = NumberofActiveSubNodes;
            // These addresses are passed to the readers as mainNodeAddress.
            mstrAddrToUse = (byte)(ctrNode.oProperties.nMainNodeI2CAddress << 1);
            byte subnodeAddress = (byte)(ctrNode.oProperties.nBusI2CAddress << 1);
            // The result is the array length: one slot for the main node plus one for each active
            // subnode. For example, 3 active subnodes give 4.
            int retNumSubNodes = NumSubNodes + 1;
            BERCount = new uint[NumSubNodes+1];
            for (i = 0; i < NumSubNodes + 1; i++)
            {
                BERCount[i] = 0;
            }
            // Slot 0 passes ctrNode.nID as nNodeIdx, and slot i passes ctrNode.nID + i - 1. The
            // reader adds MainNode.nID again. For example, with both nIDs 0, slot 0 looks up nID 0
            // as the main node and slot 2 looks up nID 1 as a subnode.
            for (i = 0; i < NumSubNodes + 1; i++)
            {
                // A nonzero BERMode reads bit error counters, and 0 reads the 32-bit PRBS
                // counters.
                if (BERMode != 0)
                {
                    if (i == 0)
                        BERCount[i] = (uint)ReadBitErrorcount(mstrAddrToUse, ctrNode.nID, true);
                    else if (i != 0)
                        BERCount[i] = (uint)ReadBitErrorcount(mstrAddrToUse, (int)ctrNode.nID + i - 1, false);
                }
                else
                {
                    if (i == 0)
                        BERCount[i] = (uint)ReadPRBSErrorcount(mstrAddrToUse, ctrNode.nID, true);
                    else if (i != 0)
                        BERCount[i] = (uint)ReadPRBSErrorcount(mstrAddrToUse, (int)ctrNode.nID + i - 1, false);
                }
            }
            return retNumSubNodes;
        }

        /// <summary>
        /// This function reads the error counts of the main node and of all active subnodes,
        /// using the PRBS counters when PRBS test mode is set.
        /// </summary>
        private int A2BGetBitErrorCount(int mainNodeAddress, out int[] BERCount)
        {
            int NumSubNodes;
            byte mstrAddrToUse;
            int i1 = GraphUtility.adi_a2b_getMainNodeIndexByI2CAddr(Nodes, mainNodeAddress);
            ADI_A2B_NODE ctrNode = (ADI_A2B_NODE)Nodes[i1];
            NumSubNodes = NumberofActiveSubNodes;
            bool is_PRBS = false;
            // The mode comes from the low two bits of the TESTMODE that InitializeBERTest stored.
            // For example, 0x7 selects PRBS, while 0x4 (node-to-node alone) reads bit error
            // counters.
            if ((ctrNode.oProperties.nPRBSRegister.nREG_A2B_TESTMODE & 0x3) != 0)
            {
                is_PRBS = true;
            }
            mstrAddrToUse = (byte)(ctrNode.oProperties.nMainNodeI2CAddress << 1);
            byte subnodeAddress = (byte)(ctrNode.oProperties.nBusI2CAddress << 1);
            // The return value and the slot layout match GetBitErrorCount, including the nID
            // offsets passed to the readers.
            int NumSubNodes_Local = NumSubNodes + 1;
            BERCount = new int[NumSubNodes + 1];
            int i;
            for (i = 0; i < NumSubNodes + 1; i++)
            {
                BERCount[i] = 0;
            }
            for (i = 0; i < NumSubNodes + 1; i++)
            {
                if (is_PRBS == false)
                {
                    if (i == 0)
                        BERCount[i] = ReadBitErrorcount(mstrAddrToUse, ctrNode.nID, true);
                    else if (i != 0)
                        BERCount[i] = ReadBitErrorcount(mstrAddrToUse, (int)ctrNode.nID + i - 1, false);
                }
                else
                {
                    if (i == 0)
                        BERCount[i] = ReadPRBSErrorcount(mstrAddrToUse, ctrNode.nID, true);
                    else if (i != 0)
                        BERCount[i] = ReadPRBSErrorcount(mstrAddrToUse, (int)ctrNode.nID + i - 1, false);
                }
            }
            return NumSubNodes_Local;
        }

        /// <summary>
        /// Stores either the requested or zeroed BECCTL and TESTMODE on the main node, then runs a
        /// fixed write sequence at the main and broadcast addresses. The two low bits of nTESTMODE
        /// choose the PRBS path or the bit error path. retValue gates only some of the steps.
        /// </summary>
        public bool InitializeBERTest(int nMainNodeAddr, ushort nBECTL, ushort nTESTMODE, bool bStart)
        {
            byte mstrAddrToUse;
            byte bcstAddr;
            byte dat1;
            bool retValue = true;
            A2bSdkPackage ctrNodePacket = new A2bSdkPackage();
            String nName, snName;

            int i1 = GraphUtility.adi_a2b_getMainNodeIndexByI2CAddr(Nodes, nMainNodeAddr);
            ADI_A2B_NODE ctrNode = (ADI_A2B_NODE)Nodes[i1];
            nName = GraphUtility.getNodeNameFromID(Nodes, ctrNode.nID, ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE);
            snName =  GraphUtility.getNodeNameFromID(Nodes, ctrNode.nID, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE);
            mstrAddrToUse = (byte)(nMainNodeAddr << 1);
            bcstAddr = (byte)((nMainNodeAddr + 1) << 1);
            bool is_PRBS = false;
            if ((nTESTMODE & 0x3) != 0)
            {
                is_PRBS = true;
            }
            if (bStart == true)
            {
                ctrNode.oProperties.nINTRegister.nREG_A2B_BECCTL = nBECTL;
                ctrNode.oProperties.nPRBSRegister.nREG_A2B_TESTMODE = nTESTMODE;
            }
            else
            {
                // Stopping also clears the stored bit error count.
                ctrNode.oProperties.nINTRegister.nREG_A2B_BECCTL = 0x0;
                ctrNode.oProperties.nPRBSRegister.nREG_A2B_TESTMODE = 0x0;
                ctrNode.oProperties.nINTRegister.nREG_A2B_BECNT = 0x00;
            }
            // Register 0x01 and then DATCTL (0x11) are zeroed, and after that CONTROL (0x12) is
            // written. Each step runs only if the write before it passed.
            retValue = A2bInstanceObj.A2BWrite(ctrNode, mstrAddrToUse, 0x01, 0x0);
            if (retValue == true)
                retValue = A2bInstanceObj.A2BWrite(ctrNode, mstrAddrToUse, 0x11, 0x0);
            if (retValue == true)
            {
                dat1 = (byte)0x1;
                // Bit 0 is set and bits 3 and 4 are kept from the stored CONTROL. For example, a
                // stored 0x9C gives 0x18 | 0x1, which is 0x19.
                dat1 |= (byte)(ctrNode.oProperties.nCTLRegister.nREG_A2B_CONTROL & 0x18);
                A2bInstanceObj.A2BWrite(ctrNode, mstrAddrToUse, 0x12, (byte)(dat1));
                System.Threading.Thread.Sleep(10);
            }

            if (is_PRBS)
            {
                byte val = 0;
                // Walks Nodes from the end and writes register 0x42 on every ADI_A2B_NODE. There
                // is no type check, so the main node is included.
                for (int j = Nodes.Count - 1; j >= 0; j--)
                {
                    if (Nodes[j] is ADI_A2B_NODE)
                    {
                        // retValue is set to false before each subNodeWritePrep call. The
                        // broadcast write below overwrites it, so a failure in this loop does not
                        // stop the sequence.
                        retValue = false;
                        ADI_A2B_NODE pSubnode = (ADI_A2B_NODE)Nodes[j];
                        // Stopping writes back the stored I2SCFG. Starting clears its three low
                        // bits, so for example 0x2F becomes 0x28.
                        if (bStart == false)
                            val = (byte)pSubnode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG;
                        else
                            val = (byte)(pSubnode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0xF8);
                        uint addr = A2bInstanceObj.subNodeWritePrep(pSubnode, ref retValue);
                        A2bInstanceObj.A2BWrite(pSubnode, addr, 0x42, val);
                    }
                }
            }

            if (is_PRBS)
            {
                // In PRBS mode TESTMODE is written to the main node and broadcast to the sub
                // nodes (a broadcast reaches sub nodes only). Otherwise BECCTL is, and the
                // counter is written with 0xFF, which is the same register the bit error read
                // uses.
                A2bInstanceObj.A2BWrite(ctrNode, mstrAddrToUse, 0x20, (byte)ctrNode.oProperties.nPRBSRegister.nREG_A2B_TESTMODE);
                retValue = A2bInstanceObj.A2BWriteBroadcast(ctrNode, bcstAddr, 0x20, (byte)ctrNode.oProperties.nPRBSRegister.nREG_A2B_TESTMODE);
            }
            else
            {
                //reset BECT and BECNT
                A2bInstanceObj.A2BWrite(ctrNode, mstrAddrToUse, 0x1E, (byte)ctrNode.oProperties.nINTRegister.nREG_A2B_BECCTL);
                retValue = A2bInstanceObj.A2BWriteBroadcast(ctrNode, bcstAddr, 0x1E, (byte)ctrNode.oProperties.nINTRegister.nREG_A2B_BECCTL);
                // Only this last broadcast decides retValue on this path. The results of the main
                // node write and the BECCTL broadcast are replaced.
                retValue = A2bInstanceObj.A2BWriteBroadcast(ctrNode, bcstAddr, 0x1F, 0xFF);
            }


            byte versionInfo;
            versionInfo = 0;
            versionInfo = (byte)(ctrNode.oProperties.nIDRegister.nREG_A2B_VERSION & 0xF0);
            int piMapInfo = (int)ctrNode.oProperties.nIDRegister.nREG_A2B_VERSION;
            // For GEN1 nodes DATCTL is set to 0x1, and CONTROL is written again with bit 0 and the
            // kept bits 3 and 4, followed by a 10 ms pause.
            if (ctrNode.eGen == ADI_A2B_PRODUCT_GEN.GEN1 && versionInfo != 0x2)
            {
                if (retValue == true)
                {
                    retValue = A2bInstanceObj.A2BWrite(ctrNode, mstrAddrToUse, 0x11, 0x1);
                }

                if (retValue == true)
                {
                    dat1 = (byte)(1);
                    dat1 |= (byte)(ctrNode.oProperties.nCTLRegister.nREG_A2B_CONTROL & 0x18);
                    A2bInstanceObj.A2BWrite(ctrNode, mstrAddrToUse, 0x12, (byte)(dat1));
                    System.Threading.Thread.Sleep(10);
                }
            }

            if (retValue == true)
            {
                // The stored DATCTL is restored last, followed by one more CONTROL write and
                // pause. Both run only if retValue is still true.
                A2bInstanceObj.A2BWrite(ctrNode, mstrAddrToUse, 0x11, (byte)(ctrNode.oProperties.nCTLRegister.nREG_A2B_DATCTL));
            }
            if (retValue == true)
            {
                dat1 = (byte)1;
                dat1 |= (byte)(ctrNode.oProperties.nCTLRegister.nREG_A2B_CONTROL & 0x18);
                ctrNodePacket.address = 0x12;
                A2bInstanceObj.A2BWrite(ctrNode, mstrAddrToUse, 0x12, (byte)(dat1));
                System.Threading.Thread.Sleep(10);
            }
         
            // The results of the final DATCTL and CONTROL writes are not part of the returned
            // status.
            return retValue;
        }

        /// <summary>
        /// Packs the four Gen* flags into bits 1 to 4: DDERR is bit 1, DCRCERR bit 2, DPERR bit 3
        /// and ICRCERR bit 4. Bits 0 and 5 to 7 stay 0, so for example DDERR with ICRCERR gives
        /// 0x12.
        /// </summary>
        private byte createBERSignalConfigForSubnode2()
        {
            byte bBECNDLower = System.Convert.ToByte((BertContext.BertProperties.GenDDERR == true) ? 1 : 0);
            byte bBECPCLower = System.Convert.ToByte((BertContext.BertProperties.GenDPERR == true) ? 1 : 0);
            byte bBECNTLLower = System.Convert.ToByte((BertContext.BertProperties.GenDCRCERR == true) ? 1 : 0);
            byte bBECPCNUpper = System.Convert.ToByte((BertContext.BertProperties.GenICRCERR == true) ? 1 : 0);
            return (byte)((bBECPCNUpper << 4) | (bBECPCLower << 3) | (bBECNTLLower << 2) | (bBECNDLower << 1));
        }
        /// <summary>
        /// Builds the BECCTL and TESTMODE bytes from BertContext, records analysed bit counts for
        /// PrbsDir, then starts or stops the test on MainNodeI2CAddr.
        /// </summary>
        private bool EnableBERSignal(bool bStart)
        {
            byte rtemPortVal = 0;
            byte ctlRegVal = 0;
            byte bENDDErrSignal = System.Convert.ToByte((BertContext.BertProperties.EnableDDERR == true) ? 1 : 0);
            byte bENDPErrSignal = System.Convert.ToByte((BertContext.BertProperties.EnableDPERR == true) ? 1 : 0);
            byte bENDCErrSignal = System.Convert.ToByte((BertContext.BertProperties.EnableDCRCERR == true) ? 1 : 0);
            byte bENICErrSignal = System.Convert.ToByte((BertContext.BertProperties.EnableICRCERR == true) ? 1 : 0);
            // Outside PRBS mode this is 0. In PRBS mode a bidirectional PrbsDir becomes 0x3,
            // and any other direction passes through as its own value.
            byte bTstDIR = System.Convert.ToByte((BertContext.BertProperties.BertMode == ADI_A2B_BERT_MODE.PRBS) ? (byte)BertContext.BertProperties.PrbsDir == (byte)ADI_A2B_BERT_PRBS_DIRECTION.BOTH ? 0x3 : (byte)BertContext.BertProperties.PrbsDir : 0);
            byte prbsN2N = System.Convert.ToByte((BertContext.BertProperties.EnablePrbsNode2Node == true) ? 1 : 0);
            // In PRBS mode the BECCTL argument is 0 and the TESTMODE argument carries the
            // direction bits, so a nonzero direction takes the PRBS path. Otherwise the top bits
            // 0xE0 are always set. For example, with only DDERR enabled the value is 0xE2.
            if (BertContext.BertProperties.BertMode == ADI_A2B_BERT_MODE.PRBS)
            {
                // Node-to-node is bit 2 and the direction is in the low bits. For example,
                // node-to-node with direction BOTH gives 0x4 | 0x3, which is 0x7.
                ctlRegVal = (byte)((prbsN2N << 2) | bTstDIR);
                rtemPortVal = 0;
            }
            else
            {
                // Each enabled error type adds one bit. With all four enabled the value is 0xFE.
                rtemPortVal = (byte)((bENICErrSignal << 4) | (bENDPErrSignal << 3) | (bENDCErrSignal << 2) | (bENDDErrSignal << 1) | 0xE0);
                ctlRegVal = 0;
            }
            // This runs in both modes and uses PrbsDir even when the mode is not PRBS.
            UpdateAnalyzedBitCounts(BertContext.BertProperties.PrbsDir);
            // rtemPortVal goes in as the BECCTL argument and ctlRegVal as the TESTMODE argument.
            return InitializeBERTest(System.Convert.ToInt32(MainNodeI2CAddr), rtemPortVal, ctlRegVal, bStart);
        }
    }
}
