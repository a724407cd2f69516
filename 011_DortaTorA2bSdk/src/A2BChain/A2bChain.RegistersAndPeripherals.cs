/*
 * Works on the chain's node list by public node ID. Each ID is shifted by SUB_NODE_ID_POS to find
 * the node, and then that node's register model, policy, peripheral list or status is read or
 * changed. Hardware access goes through A2bInstanceObj, which first prepares a device address for
 * the node or peripheral and then does the byte read or write, so model values and hardware values
 * stay apart until a method copies one into the other. Power and bandwidth helpers gather per-node
 * settings into parameter objects, run the calculators and store results back, with Nodes[0]
 * holding the target properties and Nodes[1] the main node. Response-cycle methods pick a
 * calculation routine from the product generation and the stored BwParams flags.
 */
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.BWcalc;
using DortaTor.A2bSdk.Pwrcalc;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.Utility;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DortaTor.A2bSdk.A2BChain
{
    public partial class A2bChain : IA2bChainDataModel
    {
        #region Public methods

        /// <summary>
        /// Public node IDs are offset by SUB_NODE_ID_POS to get the list index; the entry at index 0 is
        /// the target properties, not a node. The new sub node is renumbered, so any nID it carried
        /// in is overwritten.
        /// </summary>
        public void ReplaceSubNode(int nodeID,ADI_A2B_NODE sNode)
        {
            Nodes[nodeID + SUB_NODE_ID_POS] = sNode;
            // This must follow the assignment, because renumbering reads list positions, so the
            // new node only gets its nID and source ID once it is in the list.
            UpdateNodeIds();                                                          
        }
        /// <summary>
        /// Renumbers nodes from their list position so nID and nA2BSrcNodeID stay consistent after
        /// a replacement, and recounts the sub nodes of the main node.
        /// </summary>
        private void UpdateNodeIds()
        {
            GraphUtility.UpdateSubNodesConnectedToMainNode(Nodes, false);
            for (int i = SUB_NODE_ID_POS; i < Nodes.Count; i++)
            {
                ADI_A2B_NODE pNode = (Nodes[i] as ADI_A2B_NODE);
                // Example: the entry at SUB_NODE_ID_POS gets nID 0 and source 0, the next gets nID
                // 1 and source 0, and the one after gets nID 2 and source 1. Each node's source is
                // the node just before it, and the first node's source equals its own ID.
                pNode.nID = (ushort)(i - SUB_NODE_ID_POS);
                pNode.nA2BSrcNodeID = (pNode.nID == 0) ? (ushort)0 : (ushort)(pNode.nID - 1);
            }
        }

        /// <summary>
        /// Like every ID-based accessor here, the public ID is offset by SUB_NODE_ID_POS, so an ID
        /// outside the list throws from the list indexer.
        /// </summary>
        public List<RegAddrValPair> GetAllRegister(int nodeID) =>
            (Nodes[nodeID + SUB_NODE_ID_POS] as ADI_A2B_NODE).GetAllRegisters();

        /// <summary>
        /// Returns true whatever the node does with the list.
        /// </summary>
        public bool SetAllRegister(int nodeID, List<RegAddrValPair> regList)
        {
            (Nodes[nodeID + SUB_NODE_ID_POS] as ADI_A2B_NODE).SetAllRegisters(regList);
            return true;
        }

        public NodePolicy GetNodePolicy(int nodeID) =>
            (Nodes[nodeID + SUB_NODE_ID_POS] as ADI_A2B_NODE).Policy;

        /// <summary>
        /// Besides storing the policy, this copies the policy's main-node I2C address into the node
        /// properties and sets the bus address one above it, so 104 gives 105. Convert.ToUInt16
        /// throws OverflowException if either value is outside 0 to 65535, and by then the policy
        /// has already been assigned.
        /// </summary>
        public bool SetNodePolicy(int nodeID, NodePolicy policy)
        {
            (Nodes[nodeID + SUB_NODE_ID_POS] as ADI_A2B_NODE).Policy = policy;
            (Nodes[nodeID + SUB_NODE_ID_POS] as ADI_A2B_NODE).oProperties.nMainNodeI2CAddress = Convert.ToUInt16(policy.nMainNodeI2CAddr);
            (Nodes[nodeID + SUB_NODE_ID_POS] as ADI_A2B_NODE).oProperties.nBusI2CAddress = Convert.ToUInt16(policy.nMainNodeI2CAddr + 1);
            return true;
        }

        /// <summary>
        /// Copies the main node's I2C address at Nodes[1] into the policy of every later entry.
        /// Only Policy changes; the oProperties addresses that SetNodePolicy fills are left as they
        /// were.
        /// </summary>
        public bool SetNodeI2CAddr()
        {
            for (int index=2; index < Nodes.Count; index++)
            {
                (Nodes[index] as ADI_A2B_NODE).Policy.nMainNodeI2CAddr = (Nodes[1] as ADI_A2B_NODE).Policy.nMainNodeI2CAddr;
            }

            return true;
        }

        /// <summary>
        /// Stores the value in the node's register model, the same store that ReadAndSetReg
        /// updates. Nothing is sent to hardware here, and the result is always true.
        /// </summary>
        public bool SetReg(int nodeID,int addr,int val)
        {
            (Nodes[nodeID + SUB_NODE_ID_POS] as ADI_A2B_NODE).a2b_setRegval((uint)addr, (uint)val, 0u);
            return true;
        }
        public bool GetReg(int nodeID, int addr, out int val)
        {
            // Reads the model value back and casts the uint result to int; the method always
            // returns true.
            val = (int)((Nodes[nodeID + SUB_NODE_ID_POS] as ADI_A2B_NODE).a2b_getRegval((uint)addr));
            return true;
        }
        /// <summary>
        /// Mask and position are passed to the node unchanged; how they combine is decided by
        /// a2b_setRegfield and a2b_getRegfield.
        /// </summary>
        public bool SetRegField(int nodeID, int addr, int val, int mask, int position)
        {
            (Nodes[nodeID + SUB_NODE_ID_POS] as ADI_A2B_NODE).a2b_setRegfield((uint)addr, val, mask, position);
            return true;
        }
        public int GetRegField(int nodeID, int addr, int mask, int position) =>
             (Nodes[nodeID + SUB_NODE_ID_POS] as ADI_A2B_NODE).a2b_getRegfield((uint)addr, mask, position);

        /// <summary>
        /// Writes one byte to hardware at the address prepared for this node. The value is cut to
        /// its low byte, so 511 is sent as 255. The return value is the write result, because it
        /// replaces the status from preparation.
        /// </summary>
        public bool RegWr(int nodeID, int regAddr, int val)
        {
            ADI_A2B_NODE node = Nodes[nodeID + SUB_NODE_ID_POS] as ADI_A2B_NODE;
            bool status = true;
            uint deviceAddress = A2bInstanceObj.subNodeWritePrep(node, ref status);
            status = A2bInstanceObj.A2BWrite(node, deviceAddress, (uint)regAddr, (byte)val);
            return status;
        }

        /// <summary>
        /// Pushes the model's current value for regAddr to hardware, so SetReg followed by this
        /// call does the same as SetAndWriteReg.
        /// </summary>
        public bool RegWr(int nodeID, int regAddr)
        {
            int val;
            GetReg(nodeID, regAddr, out val);
            return RegWr(nodeID, regAddr, val);
        }

        public bool RegWr(int nodeID, List<int> regAddrList)
        {
            ADI_A2B_NODE node = Nodes[nodeID + SUB_NODE_ID_POS] as ADI_A2B_NODE;
            bool status = true;
            // The device address is prepared once and reused for every register in the list, and
            // each value comes from the model. Writes go on after a failure, and the result is
            // that of the last write. An empty list returns the preparation status.
            uint deviceAddress = A2bInstanceObj.subNodeWritePrep(node, ref status);
            foreach (int regAddr in regAddrList)
            {
                int val;
                GetReg(nodeID, regAddr, out val);
                status = A2bInstanceObj.A2BWrite(node, deviceAddress, (uint)regAddr, (byte)val);
            }
            return status;
        }

        /// <summary>
        /// Returns the result of the read; a failed read yields 0 in val.
        /// </summary>
        public bool RegRd(int nodeID, int regAddr, out int val)
        {
            ADI_A2B_NODE node = Nodes[nodeID + SUB_NODE_ID_POS] as ADI_A2B_NODE;
            bool status = true;
            uint deviceAddress = A2bInstanceObj.subNodeWritePrep(node, ref status);
            byte value = 0;
            status = A2bInstanceObj.A2BRead(node, deviceAddress, (uint)regAddr, ref value);
            // The byte is widened to int, so val is always in the range 0 to 255.
            val = value;
            return status;
        }

        public bool SetAndWriteReg(int nodeID, int regAddr, int val)
        {
            // The model is updated first and the same value is then written, so the model holds it
            // even if the hardware write fails.
            SetReg(nodeID, regAddr, val);
            return RegWr(nodeID, regAddr, val);
        }

        /// <summary>
        /// The value read from hardware is stored in the model only when the read succeeds; a
        /// failed read returns false with 0 in val and leaves the model unchanged.
        /// </summary>
        public bool ReadAndSetReg(int nodeID, int regAddr, out int val)
        {
            return RegRd(nodeID, regAddr, out val) && SetReg(nodeID, regAddr, val);
        }

        /// <summary>
        /// On a failed read the user is warned and 0 is still added, so val always has one entry
        /// per requested address, but the model keeps its value. Status reflects only the last read.
        /// </summary>
        public bool ReadAndSetReg(int nodeID, List<int> regAddrList, out List<int> val)
        {
            ADI_A2B_NODE node = Nodes[nodeID + SUB_NODE_ID_POS] as ADI_A2B_NODE;
            bool status = true;
            // The address is prepared once for the whole list. Its status is replaced by the first
            // read, so an empty list returns the preparation result with an empty val.
            uint deviceAddress = A2bInstanceObj.subNodeWritePrep(node, ref status);
            val = new List<int>();
            foreach (int i in regAddrList)
            {
                uint regAddr = (uint)i;
                byte value = 0;
                status = A2bInstanceObj.A2BRead(node, deviceAddress, regAddr, ref value);
                if (!status)
                {
                    // The warning appears once for each failed address, and the loop goes on with
                    // the next one.
                    MessageBox.Show(StringLibrary.A2bSdk_Hardware_0, GraphEvents);
                }

                val.Add((int)value);
                if (status)
                    SetReg(nodeID, i, value);
            }
            return status;
        }

        internal bool IsNodeReady(int nodeID)
        {
            // Reports the ReadWriteEn flag from the node's discovery status; there is no hardware
            // access.
            return (Nodes[nodeID + SUB_NODE_ID_POS] as ADI_A2B_NODE).Status.ReadWriteEn;
        }

        #region SetGet_PeriConfigParam

        /// <summary>
        /// Each peripheral method forwards to the node and returns its result unchanged; pos
        /// indexes the node's list of peripheral settings.
        /// </summary>
        public bool SetPeriConfig(int nodeID, List<PeriProp> periCfg)
        {
            return (Nodes[nodeID + SUB_NODE_ID_POS] as ADI_A2B_NODE).SetPeriConfig(periCfg);
        }

        public bool AddPeriConfig(int nodeID, PeriProp periCfg)
        {
            return (Nodes[nodeID + SUB_NODE_ID_POS] as ADI_A2B_NODE).AddPeriConfig(periCfg);
        }

        public bool AddPeriConfig(int nodeID, int numDevices)
        {
            return (Nodes[nodeID + SUB_NODE_ID_POS] as ADI_A2B_NODE).AddPeriConfig(numDevices);
        }

        public bool RemovePeriConfig(int nodeID, int pos)
        {
            return (Nodes[nodeID + SUB_NODE_ID_POS] as ADI_A2B_NODE).RemovePeriConfig(pos);
        }

        public bool SetPeriConfig(int nodeID, int pos, PeriProp periCfg)
        {
            return (Nodes[nodeID + SUB_NODE_ID_POS] as ADI_A2B_NODE).SetPeriConfig(pos, periCfg);
        }

        public bool GetPeriConfig(int nodeID, int pos, out PeriProp periCfg)
        {
            return (Nodes[nodeID + SUB_NODE_ID_POS] as ADI_A2B_NODE).GetPeriConfig(pos, out periCfg);
        }

        public bool GetPeriConfig(int nodeID, int pos, out List<PeriProp> periCfg)
        {
            return (Nodes[nodeID + SUB_NODE_ID_POS] as ADI_A2B_NODE).GetPeriConfig(pos, out periCfg);
        }
        #endregion SetGet_PeriConfigParam

        public bool GetNodeSDiscvrytatus(int nodeID, out NodeDiscoveryStatus status)
        {
            // Returns the node's Status; the result is always true.
            status = (Nodes[nodeID + SUB_NODE_ID_POS] as ADI_A2B_NODE).Status;
            return true;
        }
        internal bool ProgramPeripheral(int nodeID, int pos)
        {
            ADI_A2B_NODE node = Nodes[nodeID + SUB_NODE_ID_POS] as ADI_A2B_NODE;
            RALDAREN_A2B_CONNECTED_DEVICE periNode = node.nConnectedTo[pos];

            UInt32 deviceAddress = 0;
            // The main node passes 255 as its address argument, and any other node passes its nID.
            UInt32 subNodeAddr = (uint)((ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE != node.eType) ? node.nID : 255);
            A2bInstanceObj.A2BPeriWritePrep(node, periNode, ref deviceAddress, subNodeAddr);

            // ProgrammingFile is split on ';' with empty parts dropped, and only the first name is
            // used. The string must therefore hold at least one non-empty name, or the index on
            // the next line throws.
            string[] programmingFiles = periNode.Prop.ProgrammingFile.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            // The prepared device address is shifted right by one bit before it is passed on, so
            // 0x50 becomes 0x28.
            return PeriPheralCfgObj.ProgramPeripheral(programmingFiles[0],
                deviceAddress >> 1, periNode.Prop.DeviceName, GraphEvents, (int)subNodeAddr, periNode.Prop.PeriDevInterface,
                periNode.Prop.ProgMode, (byte)periNode.Prop.I2CAddress);
        }

        /// <summary>
        /// Performs one atomic peripheral read through A2bInstanceObj, taking the read length from
        /// the count of periOpInfo.DataBytes and replacing DataBytes with the bytes received. If
        /// address preparation fails, nothing is read, DataBytes stays as given and false is
        /// returned.
        /// </summary>
        internal bool RemotePeripheralReadWrite(int nodeID, int pos, PeriOpInfo periOpInfo)
        {
            bool status = true;

            ADI_A2B_NODE node = Nodes[nodeID + SUB_NODE_ID_POS] as ADI_A2B_NODE;
            RALDAREN_A2B_CONNECTED_DEVICE periNode = node.nConnectedTo[pos];

            uint deviceAddress = 0;
            uint subNodeAddr = (uint)((ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE != node.eType) ? node.nID : 255);
            status = A2bInstanceObj.A2BPeriWritePrep(node, periNode, ref deviceAddress, subNodeAddr);

            if (status)
            {
                A2bTransactMetaInfo metaInfo = new A2bTransactMetaInfo();
                metaInfo.NodeId = node.nID;
                metaInfo.NodeName = node.Policy.NodeName;
                metaInfo.ParamName = periOpInfo.ParamName;
                metaInfo.TransactType = A2bTransactionType.A2bRemotePeri;
                metaInfo.TransactionSender = periOpInfo.PacketSender;
                // Without a named sender, the transaction is credited to the node's policy name.
                if (periOpInfo.PacketSender == null)
                {
                    metaInfo.TransactionSender = node.Policy.NodeName;
                }

                A2bSdkPackage _a2_sdk_packet = new A2bSdkPackage(metaInfo);
                _a2_sdk_packet.deviceAddress = (int)deviceAddress;
                _a2_sdk_packet.AddrByteLength = periOpInfo.AddrWidth;
                _a2_sdk_packet.address = (uint)periOpInfo.Addr;
                _a2_sdk_packet.RegByteLength = periOpInfo.DataBytes.Count();
                _a2_sdk_packet.spiCmdWidth = periOpInfo.SpiCmdWidth;
                _a2_sdk_packet.spiCmd = (uint)periOpInfo.SpiCmd;
                // This is a fresh zeroed buffer sized from DataBytes. Only its length matters,
                // because the incoming bytes are not copied into it.
                _a2_sdk_packet.values = new byte[periOpInfo.DataBytes.Count];
                _a2_sdk_packet.AddLogEntry(StringLibrary.PackageLogger_RemotePeriReadDataAdded);
                _a2_sdk_packet.MetaInfo.Notes = periOpInfo.Notes;

                status = A2bInstanceObj.A2BPeriRead(_a2_sdk_packet, periNode.Prop.PeriDevInterface,
                    subNodeAddr, (byte)periNode.Prop.I2CAddress, ADI_A2B_PERI_PRM_MODE.ATOMIC, null);

                periOpInfo.DataBytes = _a2_sdk_packet.values.ToList();
            }

            return status;
        }

        public bool GetBandwidth(int nodeID, out NodeBwInfo bwInfo)
        {
            var node = Nodes[nodeID + SUB_NODE_ID_POS] as ADI_A2B_NODE;
            // The bandwidth is recomputed before it is returned: the node is told whether it is
            // last in the chain and given both chain-wide data widths, and BWInfo is read only
            // after CalcBandwidth has run.
            bool bIsLastSubNode =
                GraphUtility.CheckForLastSubNode(node.nID,Nodes);
            int nDwnStreamBusWidth = GraphUtility.GetDwnStreamDataWidth(Nodes);
            int nUpStreamBusWidth = GraphUtility.GetUpStreamDataWidth(Nodes);
            node.CalcBandwidth(bIsLastSubNode, nDwnStreamBusWidth, nUpStreamBusWidth);

            bwInfo = node.BWInfo;
            return true;
        }
        public bool GetNodePowerInfo(out Dictionary<int, bool> isLocalPoweredNode)
        {
            isLocalPoweredNode = new Dictionary<int, bool>();
            for (int i = 1; i < Nodes.Count; i++)
            {
                // Keys are the list index minus two, so the main node at index 1 gets key -1 and
                // the sub nodes follow as 0, 1, 2 and so on; Nodes[0] is left out.
                isLocalPoweredNode.Add((i - 2), (Nodes[i] as ADI_A2B_NODE).Policy.bLocalPowered);
            }
            return true;
        }
        
        public bool GetNodesPowerParams(out List<PowerCalcParams> powerCalcParams)
        {
            powerCalcParams = new List<PowerCalcParams>();
            // Builds one entry per node from index 1 on, copying that node's stored PWRInfo
            // fields. nodeId uses the same minus-two numbering as GetNodePowerInfo.
            for (int index = 1; index < Nodes.Count; index++)
            {
                PowerCalcParams powerParam = new PowerCalcParams();
                //the Main node is always self power.
                powerParam.Selfpwr = (index == 1) || ((Nodes[index] as ADI_A2B_NODE).Policy.bLocalPowered);
                powerParam.InductorDcR = (Nodes[index] as ADI_A2B_NODE).PWRInfo.InductorDcR;
                powerParam.PosBiasPmosSwitchOnR = (Nodes[index] as ADI_A2B_NODE).PWRInfo.PosBiasPmosSwitchOnR;
                powerParam.NegBiasPmosSwitchOnR = (Nodes[index] as ADI_A2B_NODE).PWRInfo.NegBiasPmosSwitchOnR;
                powerParam.ShortCircuitProtectR = (Nodes[index] as ADI_A2B_NODE).PWRInfo.ShortCircuitProtectR;
                powerParam.ConnectionR = (Nodes[index] as ADI_A2B_NODE).PWRInfo.ConnectionR;
                powerParam.CableR = (Nodes[index] as ADI_A2B_NODE).PWRInfo.CableR;
                powerParam.VDoide1 = (Nodes[index] as ADI_A2B_NODE).PWRInfo.VDoide1;
                powerParam.VDoide3 = (Nodes[index] as ADI_A2B_NODE).PWRInfo.VDoide3;
                powerParam.VReg = (Nodes[index] as ADI_A2B_NODE).PWRInfo.VReg;
                powerParam.IvRegPeri = (Nodes[index] as ADI_A2B_NODE).PWRInfo.IvRegPeri;
                powerParam.Iiovdd_vout1 = (Nodes[index] as ADI_A2B_NODE).PWRInfo.Iiovdd_vout1;
                powerParam.Iiovdd_vout2 = (Nodes[index] as ADI_A2B_NODE).PWRInfo.Iiovdd_vout2;
                powerParam.Ivext1 = (Nodes[index] as ADI_A2B_NODE).PWRInfo.Ivext1;
                powerParam.Ivext2 = (Nodes[index] as ADI_A2B_NODE).PWRInfo.Ivext2;
                powerParam.nodeId = index-2;
                // The main node gets its own label, and a sub node gets the prefix plus its
                // number, so index 3 gives the prefix followed by 1.
                powerParam.nodeName = index==1?StringLibrary.A2bSdk_Playground_Debugger_Nodes_1:StringLibrary.A2bSdk_Playground_Debugger_Nodes_ + (index - 2).ToString();
                powerParam.LVIMode = (Nodes[index] as ADI_A2B_NODE).PWRInfo.LVIMode;
                powerParam.LVIVin = (Nodes[index] as ADI_A2B_NODE).PWRInfo.LVIVin ;
                powerCalcParams.Add(powerParam);
            }

            return true;
        }
        public bool GetNodesBwParams(out BwParams BwCalcParams)
        {
            // Returns a new BwParams holding copies of nine fields of the stored BwParams. Changes
            // to the returned object therefore reach the chain only if it is passed to
            // SetBwParameters.
            BwParams calcParam = new BwParams();
            calcParam.bFormulaB = BwParams.bFormulaB;
            calcParam.bFormulaA = BwParams.bFormulaA;
            calcParam.OptimizedRespCyc = BwParams.OptimizedRespCyc;
            calcParam.ConservativeRespcyc = BwParams.ConservativeRespcyc;
            calcParam.bAutoCalcCheckbox = BwParams.bAutoCalcCheckbox;
            calcParam.bManualRespCycleCalc = BwParams.bManualRespCycleCalc;
            calcParam.cableDelayns = BwParams.cableDelayns;
            calcParam.CableType = BwParams.CableType;
            calcParam.SampleRateHz = BwParams.SampleRateHz;

            BwCalcParams = calcParam;
            return true;
        }

        public bool SetNodesPowerParams(List<PowerCalcParams> powerCalcParams)
        {
            // List position 0 goes to Nodes[1], the main node, which matches GetNodesPowerParams,
            // so a list read there can be edited and written back. Entries beyond the node list
            // are ignored, and a shorter list leaves later nodes untouched.
            for (int index = 0; index < powerCalcParams.Count; index++)
            {
                if (Nodes.Count <= (index + 1)) break;
                (Nodes[index + 1] as ADI_A2B_NODE).PWRInfo = powerCalcParams[index];
            }

            return true;
        }
        public bool GetNodeCableLen(out Dictionary<int, float> CableLen)
        {
            // Uses the same keys as GetNodePowerInfo, with the main node at -1 and sub nodes from
            // 0; each value is the node's A-side cable length.
            CableLen = new Dictionary<int, float>();
            for (int i = 1; i < Nodes.Count; i++)
            {
                CableLen.Add((i - 2), (Nodes[i] as ADI_A2B_NODE).Policy.nAsideCableLen);
            }
            return true;
        }
        public bool GetOverAllCableLen(out double OverAllCableLen)
        {
            Dictionary<int, float> cableLen = new Dictionary<int, float>();
            // Sums sub node cable lengths: ix runs from 1 to Count-1 and looks up key ix-1, which
            // covers keys 0 upward and leaves out key -1. Example: five list entries give keys -1
            // to 2 and Count 4, so keys 0, 1 and 2 are added. With no sub nodes the total is 0,
            // and the method always returns true.
            bool status = GetNodeCableLen(out cableLen);

            OverAllCableLen = 0;
            if (status)
            {
                float value = 0.0f;
                // skip the mainnode
                for (int ix = 1; ix < cableLen.Count; ix++)
                {
                    if (cableLen.TryGetValue((ix - 1), out value))
                        OverAllCableLen += value;
                }
            }

            return true;
        }

        public bool GetNwBwInfo()
        {
            // Needs more than two list entries, meaning the target properties, the main node and
            // at least one more. Otherwise nothing is computed and false is returned.
            if (Nodes.Count > 2)
            {
                CalculatedBandwidth.ComputeBw(Nodes, MainNode);
                return true;
            }
            return false;
        }

        public bool SetBwParameters(BwParams Params)
        {
            // Delay and sample rate are passed on first and then the full set. Params is then kept
            // as the chain's BwParams, which both response-cycle methods read to choose a branch.
            CalculatedBandwidth.SetBwParams(Params.cableDelayns, Params.SampleRateHz);
            CalculatedBandwidth.SetBwParamsInfo(Params);
            BwParams = Params;

            return true;
        }

        /// <summary>
        /// Picks a routine only when the main node's policy asks for automatic calculation;
        /// otherwise nothing changes. AD241x parts always use the 241x routine. For other parts
        /// with auto calc checked, formula A uses the 242x routine for a small enough chain,
        /// passing ConservativeRespcyc as its flag, and the 243x routine otherwise. With auto calc
        /// unchecked and manual calc off, 243x runs and a notice is shown. Manual mode leaves the
        /// registers alone, and the method always returns true.
        /// </summary>
        public bool MainNodeRespCycleUpdate(bool bConservative)
        {
            ADI_A2B_NODE node = null;
            float nCableTotalLen = 0;

            //Apply Main Node Resp Cycles calc only when auto calc is selected.
            if (MainNode.Policy.bAutoCalcMainNodeRespcycs)
            {
                //Calc Total Cable Length
                for (ushort id = 0; id < MainNode.nNumSubNodesContdToMainNode; id++)
                {
                    // A sub node that is not found adds no length.
                    int index, nextNodeID = (MainNode.nID + id);
                    if (GraphUtility.adi_a2b_getSubNodeIndex(Nodes, (ushort)nextNodeID, out index))
                    {
                        node = (Nodes[index] as ADI_A2B_NODE);
                        nCableTotalLen += node.Policy.nAsideCableLen;
                    }
                }

                if (ADI_A2B_PRODUCT_GEN.ADI_A2B_AD241X_SERIES == MainNode.eGen)
                {
                    GraphUtility.AutoCalcMainNodeRespCycs_241x(MainNode, Nodes, GraphEvents);
                }
                else
                {
                    if (BwParams.bAutoCalcCheckbox)
                    {
                        if (BwParams.bFormulaA)
                        {
                            // Example: 10 sub nodes count as 11, which is not above 11, and a
                            // total length of 30 is not above 40, so the 242x routine runs. An
                            // 11th sub node or a total of 41 switches to 243x after a warning.
                            if ((MainNode.nNumSubNodesContdToMainNode + 1) > 11 || nCableTotalLen > 40)
                            {
                                MessageBox.Show(StringLibrary.RALDAREN_A2B_GRAPH_MainNodeRespCyclesWarning, StringLibrary.RALDAREN_A2B_GRAPH_MainNodeRespCyclesTitle, MessageBoxButtons.OK, MessageBoxIcon.Information, GraphEvents);
                                GraphUtility.AutoCalcMainNodeRespCycs_243x(MainNode, Nodes, GraphEvents);
                            }
                            else
                            {
                                if (BwParams.ConservativeRespcyc)
                                {
                                    GraphUtility.AutoCalcMainNodeRespCycs_242x(MainNode, Nodes, GraphEvents, true);
                                }
                                else
                                {
                                    GraphUtility.AutoCalcMainNodeRespCycs_242x(MainNode, Nodes, GraphEvents, false);

                                }
                            }
                        }
                        else
                        {
                            GraphUtility.AutoCalcMainNodeRespCycs_243x(MainNode, Nodes, GraphEvents);
                        }
                    }
                    else if (!BwParams.bManualRespCycleCalc)
                    {
                        GraphUtility.AutoCalcMainNodeRespCycs_243x(MainNode, Nodes, GraphEvents);

                        MessageBox.Show(StringLibrary.RALDAREN_A2B_GRAPH_DEFAULT_CALC_MAINNODE_RESPCYCS, StringLibrary.RALDAREN_A2B_GRAPH_MainNodeRespCyclesTitle, MessageBoxButtons.OK, MessageBoxIcon.Information, GraphEvents);
                    }
                }
            }
            return true;
        }

        public bool MainNodeRespCycleUpdateManual(uint nRespCycles)
        {
            // Stores the value in the main node's RESPCYCS field, with only the OverflowException
            // that Convert.ToUInt16 throws above 65535; sub node values are not recalculated here.
            MainNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS = Convert.ToUInt16(nRespCycles);
            return true;
        }

        public bool GetMainNodeRespCycles(out uint nRespCycles)
        {
            // Reads back the same field that the manual and auto updates write.
            nRespCycles=Convert.ToUInt32(MainNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS);
            return true;
        }


        /// <summary>
        /// This function applies RespCycles for Main node after users input applied.
        /// </summary>
        /// <returns>The i32 apply main node respcycles to sub node.</returns>
        public bool ApplyRespCyclesToSubNode(int nMainNodeRespCycs)
        {
            bool bStatus = true;

            ADI_A2B_NODE node = null;
            float nNwCableLen = 0;
            // Only values 17 through 254 are applied. A value of 16 or 255 leaves everything
            // unchanged and returns true.
            if (nMainNodeRespCycs > 16 && nMainNodeRespCycs < 255)
            {
                //Calc Total Cable Length
                for (ushort nNodeIndex = 0; nNodeIndex < MainNode.nNumSubNodesContdToMainNode; nNodeIndex++)
                {
                    int index, id = (MainNode.nID + nNodeIndex);
                    if (GraphUtility.adi_a2b_getSubNodeIndex(Nodes, (ushort)id, out index))
                    {
                        node = (Nodes[index] as ADI_A2B_NODE);
                        nNwCableLen += node.Policy.nAsideCableLen;
                    }
                }

                // The main node register is set before any sub node routine is called, and each of
                // those routines receives MainNode.
                MainNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS = (ushort)nMainNodeRespCycs;

                // This base calculation always runs, and the branches below may run another
                // routine after it. The returned status is that of the last routine called, so in
                // manual mode it is this one's.
                bStatus = GraphUtility.AutoCalculateSubNodeRespCycs(MainNode, Nodes, GraphEvents);

                if (BwParams.bAutoCalcCheckbox)
                {
                    if (BwParams.bFormulaA)
                    {
                        // Uses the same size test as MainNodeRespCycleUpdate, applied to the
                        // length summed above.
                        if ((MainNode.nNumSubNodesContdToMainNode + 1) > 11 || nNwCableLen > 40)
                        {
                            MessageBox.Show(StringLibrary.RALDAREN_A2B_GRAPH_MainNodeRespCyclesWarning, StringLibrary.RALDAREN_A2B_GRAPH_MainNodeRespCyclesTitle, MessageBoxButtons.OK, MessageBoxIcon.Information, GraphEvents);
                            bStatus = GraphUtility.AutoCalculateSubNodeRespCycs_243x(MainNode, Nodes, GraphEvents);
                        }
                        else
                        {
                            bStatus = GraphUtility.AutoCalculateSubNodeRespCycs(MainNode, Nodes, GraphEvents);
                        }
                    }
                    else
                    {
                        bStatus = GraphUtility.AutoCalculateSubNodeRespCycs_243x(MainNode, Nodes, GraphEvents);
                    }
                }
                else if (!BwParams.bManualRespCycleCalc)
                {
                    bStatus = GraphUtility.AutoCalculateSubNodeRespCycs_243x(MainNode, Nodes, GraphEvents);
                    MessageBox.Show(StringLibrary.RALDAREN_A2B_GRAPH_DEFAULT_CALC_MAINNODE_RESPCYCS, StringLibrary.RALDAREN_A2B_GRAPH_MainNodeRespCyclesTitle, MessageBoxButtons.OK, MessageBoxIcon.Information, GraphEvents);
                }
            }

            return bStatus;
        }

        public void PowerCompute(List<PowerCalcParams> PowerCalcSettings, bool bStandbyMode)
        {
            // The network computation runs before the summary is built, and the summary's VinMin
            // is then copied into the target properties at Nodes[0].
            PwrCalcParam.ComputeNwPwr(Nodes, MainNode, PowerCalcSettings, bStandbyMode);
            PwrCalcParam.PwrAnalysisSummary();
            (Nodes[0] as ADI_A2B_TARGET_PROPERTIES).NwPolicy.PwrMainVin =  PwrCalcParam.pwrSummary.VinMin;
        }

        #endregion Public methods
    }
}
