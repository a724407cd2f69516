using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Reflection;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.ImportExport;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.StackMgmt;
using DortaTor.A2bSdk.Utility;
using DortaTor.A2bSdk.AccessMgmt;
using DortaTor.A2bSdk.BWcalc;
using DortaTor.A2bSdk.Pwrcalc;
using DortaTor.A2bSdk.A2bCrossbar;
using DortaTor.A2bSdk.Api.Events;
using DortaTor.A2bSdk.Extension.TrxInfo;
using DortaTor.A2bSdk.Api.SdkFacadeHelpers;


namespace DortaTor.A2bSdk.A2BChain
{
    /// <summary>
    /// Represents an A2BChain when describing an A2B Compatible System with custom settings
    /// Declarations of the methods and properties are in the IA2bChainDataModel interface that also 
    /// contain the events of the SDK Data Model.
    /// </summary>
    public partial class A2bChain: IA2bChainDataModel
    {

        public event GUIRequestRaisedEventHandler GUIRequestRaised;

        #region Private_Variables
        private ArrayList Nodes;
        private BwParams BwParams;
        private ArrayList CP00Nodes;
        private List<ADI_A2B_STREAM> STREAMS_2_ADSP;
        private List<ADI_A2B_TUNNEL_STREAM> TUNNELS_2_ADSP;
        private ADI_A2B_STREAM_SETTINGS StreamsBW;
        private A2bExportManager ImpExpMgr;
        private EepromExportManager eepromExpManager;
        private StackManager StackMgr;
        private A2bHwAcessManager AccessMgr;
        private List<string> statusMessages;
        private BackgroundWorker backgroundWorker;
        private ADI_A2B_SDK_STATE CompilationState;
        private EepromExportManager eeproomExpMgr;
        private NodeIndexTracker LastNodeIndex;
        private bool stateFlag;
        public BwCalc CalculatedBandwidth;
        public PwrCalc PwrCalcParam;
        private A2bCrossbarInt a2bCrossBar;
        private ScanSetting A2bSdkSetting;
        private TdmBufferingHelper tdmHelper;
        private StreamPropertyHelper propertyHelper;
        private A2bSdkEvents GraphEvents;
        private object syncRoot;
        private readonly int SUB_NODE_ID_POS;
        private readonly int MAIN_NODE_ID;
        private byte nodeAddrByte;
        private byte regAddrByte;
        #endregion Private_Variables

        #region Constructor
        /// <summary>
        /// Initialises the internal members of the A2bChain object.
        /// Each of the major functions of the A2bChain has their asspciated Module assoicated with it.
        /// The Module is represented as a separate class.
        /// </summary>
        public A2bChain(IHwCommAdapter hwCommAdapter)
        {            
            BwParams = new BwParams();            
            CalculatedBandwidth = new BwCalc();
            PwrCalcParam = new PwrCalc();

            syncRoot = new object();

            MAIN_NODE_ID = 1;
            SUB_NODE_ID_POS = 2;

            Nodes = new ArrayList();

            GraphEvents = new A2bSdkEvents();

            CP00Nodes = new ArrayList();
            STREAMS_2_ADSP = new List<ADI_A2B_STREAM>();
            TUNNELS_2_ADSP = new List<ADI_A2B_TUNNEL_STREAM>();
            
            ImpExpMgr = new A2bExportManager();
            eepromExpManager = new EepromExportManager();
            // ImpExpMgr must already exist here, because ExpImpSrvsObj returns it and the access
            // manager receives that value.
            AccessMgr = new A2bHwAcessManager(this, ExpImpSrvsObj, hwCommAdapter);

            // The access manager must be built first, because PeriPheralCfgObj, HwInstanceObj and
            // A2bInstanceObj all return it.
            StackMgr = new StackManager(this, PeriPheralCfgObj, ExpImpSrvsObj, HwInstanceObj, A2bInstanceObj, GraphEvents);
                        
            CompilationState = ADI_A2B_SDK_STATE.PRE_DISCOVERY;
            StreamsBW = new DortaTor.A2bSdk.Api.ADI_A2B_STREAM_SETTINGS();
            eeproomExpMgr = new EepromExportManager();
            LastNodeIndex = new NodeIndexTracker();

            a2bCrossBar = new A2bCrossbarInt(this);
            A2bSdkSetting = new ScanSetting();
            propertyHelper = new StreamPropertyHelper();
            tdmHelper = new TdmBufferingHelper();
            // The field is set directly, outside the lock the property setter takes, because no
            // other thread can reach the object during construction.
            isRTFrameRegistered = true;
        }
        #endregion Constructor

        #region Public_Variables
        /// <summary>
        /// An ArrayList to which the nodes of a A2B Chain will be connected.
        /// The index value identifies the number of hops, to reach the specified node, from the main node
        /// Main Node will be present in the array at index 1, sub nodes next to it.
        /// </summary>
        public ArrayList SysNodes { get { return Nodes; } }
        public ArrayList A2bCPTrxNodes { get { return CP00Nodes; } }

        public int NumberofActiveSubNodes { get { return A2bNodes.OfType<ADI_A2B_NODE>().ToList().Where(x => x.eType == ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE && x.bActive != 0).Count(); } }
        /// <summary>
        /// 
        /// This method returns the count of connected subnodes excluding the main node
        /// </summary>
        public int NumberofSubNodes {
            // Reading this property has a side effect: it recounts the sub nodes attached to the
            // main node first. When the list holds only the target entry, it returns 0.
            get { GraphUtility.UpdateSubNodesConnectedToMainNode(Nodes, false); return Nodes.Count>1 ? (((ADI_A2B_NODE)Nodes[1]).nNumSubNodesContdToMainNode) :0; }
        }


        /// <summary>
        /// 
        /// This value is equal to true if SDK has automatically calculated Main Node TDM Slot Size
        /// This value is equal to false if user has specified Main Node TDM Slot Size manually
        /// The default value is true.
        /// </summary>
        public bool bAutoSlotCalc { get { if(StreamsBW == null) { return false;} return StreamsBW.bAutoSlotCalc; } }

        /// <summary>
        /// This function returns the Main Node of A2B Chain
        /// </summary>
        public ADI_A2B_NODE MainNode { get { if (Nodes.Count > 1) { return Nodes[1] as ADI_A2B_NODE; } else { return new ADI_A2B_NODE(); } } }

        /// <summary>
        /// This function returns a list of Sub Nodes of A2B Chain
        /// </summary>        
        public List<ADI_A2B_NODE> A2bNodes { get { return Nodes.OfType<ADI_A2B_NODE>().ToList(); } }

        /// <summary>
        /// Returns the events object of the SDK
        /// </summary>
        public A2bSdkEvents A2BSDKEvents { get { return GraphEvents; } }
        
        
        #endregion Public_Variables

        #region Methods

        /// <summary>
        /// Depending on the node properties compiles the required register programming
        /// data and populates the lower level A2Bnodes
        /// This function optimizes and calulates the best possible settings given the chain topology.
        /// </summary>
        /// <returns>True if the sequence building is successful. False if there is error in building sequence data</returns>
        public bool Compile()
        {
            // Compile fills this list again from scratch, so clearing it first keeps transceiver
            // nodes from earlier compiles out of the result.
            CP00Nodes = new ArrayList();
            bool bSuccess = PopulateA2BGraphInfo();
            // Bandwidth is computed after the graph info is populated and before the response
            // cycle is applied, because each step reads what the one before it wrote.
            CalcBandwidthGraph();
            
            bool broadcastConfig = ApplyRespCycleToAllNode();

            // The sub node count must be current before the tunnel check and before it is passed
            // to the crossbar.
            GraphUtility.UpdateSubNodesConnectedToMainNode(Nodes, false);
            foreach (ADI_A2B_TUNNEL_STREAM adi_a2B_STREAM in TUNNELS_2_ADSP)
            {
                // A tunnel with exactly one member node cannot carry anything, so its members are
                // dropped and the user is warned through the events object.
                if(adi_a2B_STREAM.memberNodeID.Count() == 1)
                {
                    adi_a2B_STREAM.memberNodeID.Clear();
                    MessageBox.Show(A2bSdkResStrings.information_single_member_tunnel_removed, A2bSdkResStrings.DialogHeader_WARNING, MessageBoxButtons.OK, MessageBoxIcon.Information, GraphEvents);
                }
            }

            // The crossbar is compiled only when the response cycle reached all nodes, but the
            // slot, power and scan steps below still run either way.
            if (broadcastConfig)
            {
                a2bCrossBar.Compile(this.NumberofSubNodes, STREAMS_2_ADSP, GraphEvents);
            }

            // This runs after the crossbar compile so the slot sizes stored in the network policy
            // come from the final stream layout.
            SetMinSlotSizeNRespCycle();

            CheckPowerCompatibility(Nodes);//check power connection compatibility

            A2bSdkSetting.Compile(this.Nodes, NwPolicy);//check CP pitch counter
            A2bSdkSetting.RecalculateBK();

            // Compile succeeds only when both the graph population and the response cycle step
            // succeeded.
            if (bSuccess && (broadcastConfig==true))
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// These values are written by SetMinSlotSizeNRespCycle, so they are only current after
        /// Compile has run.
        /// </summary>
        public void GetUpdatedSlot(out int UpSize, out int DnSize)
        {
            
            DnSize = ((ADI_A2B_TARGET_PROPERTIES)Nodes[0]).NwPolicy.DnSlotSize;
            UpSize = ((ADI_A2B_TARGET_PROPERTIES)Nodes[0]).NwPolicy.UpSlotSize;
        }
        /// <summary>
        /// This function is used to populate Crossbar info to all nodes for save project.
        /// </summary>
        /// <returns></returns>
        public bool CBCompile()
        {
            // The result of populating the graph is ignored here and the method always returns
            // true.
            PopulateA2BGraphInfo();
            a2bCrossBar.Compile(this.NumberofSubNodes, STREAMS_2_ADSP, GraphEvents);
            return true;
        }
        /// <summary>
        /// Check if the up and down slot consumption is within the limit of each node
        /// </summary>
        /// <returns></returns>
        public bool CheckSlotLimit()
        {
            bool retVal = true;


            // Position 0 of the loop is the main node, and later positions are sub nodes. The
            // check stops and reports at the first node that is over its limit.
            for (int i = 0; i < this.NumberofSubNodes + 1; i++)
            {
                var partNumber = ((ADI_A2B_NODE)Nodes[i + 1]).Policy.ePartNum;
                NodeBwInfo nodeBwInfo = new NodeBwInfo { };
                GetBandwidth(i - 1, out nodeBwInfo);
                // The larger of the A and B side totals is the one tested against the limits for
                // the node's part number.
                var up = Math.Max(nodeBwInfo.nTotalUP_A, nodeBwInfo.nTotalUP_B);
                var dn = Math.Max(nodeBwInfo.nTotalDN_A, nodeBwInfo.nTotalDN_B);

                // All three limits must hold, upstream, downstream, and their sum, for the node to
                // pass.
                if ( up <= A2bSdkInfo.VariantInfo.UpDirectionSlotLimitMax[partNumber] &&
                    dn <= A2bSdkInfo.VariantInfo.DnDirectionSlotLimitMax[partNumber] &&
                    (up + dn) <= A2bSdkInfo.VariantInfo.TotalSlotLimitMax[partNumber])
                {
                    retVal = true;
                }
                else
                {
                    retVal = false;
                    if (i == 0)
                    {
                        MessageBox.Show(A2bSdkResStrings.information_main_node_slot_exceed_limit,
                        A2bSdkResStrings.information_slot_exceed_limit_header, MessageBoxButtons.OK, MessageBoxIcon.Error, GraphEvents);
                        break;
                    }
                    else
                    {
                        MessageBox.Show(A2bSdkResStrings.information_node_slot_exceed_limit1 + (i - 1),
                        A2bSdkResStrings.information_slot_exceed_limit_header, MessageBoxButtons.OK, MessageBoxIcon.Error, GraphEvents);
                        break;
                    }
                    
                }

            }
            return retVal;
        }

        /// <summary>
        /// Checks which node families are present in the network and
        /// stores the result and the slot sizes in the network policy.
        /// </summary>
        void SetMinSlotSizeNRespCycle()
        {
            int nNodes = 0;

            bool bChironPresentFlag = false;
            bool bChironExistsAsMainFlag = false;

            bool bPlutusPresentFlag = false;
            bool bPlutusExistsAsMainFlag = false;

            bool bCeresPresentFlag = false;
            bool bCeresExistsAsMainFlag = false;

            bool bDemeterPresentFlag = false;
            bool bDemeterExistAsMainFlag = false;

            nNodes = A2bNodes.Count;

            // check for presence of Chiron visitors
            for (int i = 1; i <= nNodes; i++)
            {

                // An AD2425 part counts as a Chiron for this flag, just like Chiron and Iris
                // nodes.
                bChironPresentFlag = ((ADI_A2B_NODE)Nodes[i]).IsChiron() || ((ADI_A2B_NODE)Nodes[i]).IsIris() || ((ADI_A2B_NODE)Nodes[i]).Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425;
                bChironExistsAsMainFlag = (((ADI_A2B_NODE)Nodes[i]).IsChiron() || ((ADI_A2B_NODE)Nodes[i]).IsIris() || ((ADI_A2B_NODE)Nodes[i]).Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425) && ((ADI_A2B_NODE)Nodes[i]).eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE;


                if (bChironPresentFlag || bChironExistsAsMainFlag)
                {
                    break;
                }
            }

            // check for presence of Demeter visitors
            for (int i = 1; i <= nNodes; i++)
            {
                bDemeterPresentFlag = ((ADI_A2B_NODE)Nodes[i]).IsDemeter();
                bDemeterExistAsMainFlag = ((ADI_A2B_NODE)Nodes[i]).IsDemeter() && ((ADI_A2B_NODE)Nodes[i]).eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE;


                if (bDemeterPresentFlag || bDemeterExistAsMainFlag)
                {
                    break;
                }
            }

            // check for presence of Plutus visitors
            for (int i = 1; i <= nNodes; i++)
            {
                bPlutusPresentFlag = ((ADI_A2B_NODE)Nodes[i]).IsPlutus();
                bPlutusExistsAsMainFlag = ((ADI_A2B_NODE)Nodes[i]).IsPlutus() && ((ADI_A2B_NODE)Nodes[i]).eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE;


                if (bPlutusPresentFlag || bPlutusExistsAsMainFlag)
                {
                    break;
                }
            }

            // Check for presnece of Ceres Visitor
            for (int i = 1; i <= nNodes; i++)
            {

                bCeresPresentFlag = ((ADI_A2B_NODE)Nodes[i]).IsCeres();
                bCeresExistsAsMainFlag = ((ADI_A2B_NODE)Nodes[i]).IsCeres() && ((ADI_A2B_NODE)Nodes[i]).eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE;

                if (bCeresPresentFlag || bCeresExistsAsMainFlag)
                {
                    break;
                }
            }

            // Nodes[2] is the first sub node after the main node, so this is read only when a sub
            // node exists.
            if (nNodes > 1)
            {
                ((ADI_A2B_TARGET_PROPERTIES)Nodes[0]).NwPolicy.bNwLpsConnectedToMain = ((ADI_A2B_NODE)Nodes[2]).Policy.bLocalPowered;
            }


            ((ADI_A2B_TARGET_PROPERTIES)Nodes[0]).NwPolicy.bNwContainsChiron = bChironPresentFlag;
            ((ADI_A2B_TARGET_PROPERTIES)Nodes[0]).NwPolicy.bNwContainsDemeter = bDemeterPresentFlag;
            ((ADI_A2B_TARGET_PROPERTIES)Nodes[0]).NwPolicy.bNwContainsCeres = bCeresPresentFlag;
            ((ADI_A2B_TARGET_PROPERTIES)Nodes[0]).NwPolicy.bNwContainsPlutus = bPlutusPresentFlag;

            ((ADI_A2B_TARGET_PROPERTIES)Nodes[0]).NwPolicy.bNwContainsChironsMain = bChironExistsAsMainFlag;
            ((ADI_A2B_TARGET_PROPERTIES)Nodes[0]).NwPolicy.bNwContainsDemeterMain = bDemeterExistAsMainFlag;
            ((ADI_A2B_TARGET_PROPERTIES)Nodes[0]).NwPolicy.bNwContainsPlutusMain = bPlutusExistsAsMainFlag;
            ((ADI_A2B_TARGET_PROPERTIES)Nodes[0]).NwPolicy.bNwContainsCeresMain = bCeresExistsAsMainFlag;

            ((ADI_A2B_TARGET_PROPERTIES)Nodes[0]).NwPolicy.DnSlotSize = GraphUtility.GetDwnStreamDataWidth(Nodes);
            ((ADI_A2B_TARGET_PROPERTIES)Nodes[0]).NwPolicy.UpSlotSize = GraphUtility.GetUpStreamDataWidth(Nodes);
        }

        /// <summary>
        /// Checks the power connection between neighbouring nodes and warns about incompatible settings
        /// </summary>
        /// <returns></returns>
        public bool CheckPowerCompatibility(ArrayList graphNodes)
        {
            bool retVal = true;

            // The loop stops one entry early because each node is compared with the node after it.
            // Pairs where the current entry is not an ADI_A2B_NODE are skipped.
            for (int i = 0; i < graphNodes.Count - 1; i++)
            {
                if (graphNodes[i] is ADI_A2B_NODE)
                {
                    ADI_A2B_NODE currentNode = (ADI_A2B_NODE)graphNodes[i];
                    ADI_A2B_NODE nextNode = (ADI_A2B_NODE)graphNodes[i + 1];

                    // A node with switch setting 4 followed by one with setting 0 shows a warning.
                    // Which warning call is made depends on whether the next node is locally
                    // powered.
                    if (currentNode.Policy.nHighPwrSwitchCfg == 4 && currentNode.Policy.NodeName.StartsWith("") && nextNode.Policy.nHighPwrSwitchCfg == 0)
                    {
                        if (!nextNode.Policy.bLocalPowered)
                        {
                            if (MessageBox.Show("", A2bSdkResStrings.DialogHeader_WARNING, MessageBoxButtons.OK, MessageBoxIcon.Warning, GraphEvents) == DialogResult.No)
                            {
                                retVal = false;
                            }
                        }
                        else if (MessageBox.Show("", A2bSdkResStrings.DialogHeader_WARNING, MessageBoxButtons.OK, MessageBoxIcon.Warning, GraphEvents) == DialogResult.No)
                        {
                            retVal = false;
                        }
                    }

                    // This is the reverse case: a setting 0 node feeding a setting 4 node that is
                    // not locally powered gets a warning only, and it never changes the result.
                    if (currentNode.Policy.nHighPwrSwitchCfg == 0 && nextNode.Policy.nHighPwrSwitchCfg == 4 && nextNode.Policy.NodeName.StartsWith("") && !nextNode.Policy.bLocalPowered)
                    {
                        MessageBox.Show("", A2bSdkResStrings.DialogHeader_WARNING, MessageBoxButtons.OK, MessageBoxIcon.Warning, GraphEvents);
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Calculates the bandwidth of every node of the chain
        /// </summary>
        public void CalcBandwidthGraph()
        {
            // A2bNodes builds a new list on every access, so it is rebuilt on each pass of this
            // loop.
            for (int i = 0; i < A2bNodes.Count; i++)
            {
                ADI_A2B_NODE node = A2bNodes[i];
                CalcBandwidthNode(node);
            }
        }

        /// <summary>
        /// Calculates the bandwidth of the given node
        /// </summary>
        public void CalcBandwidthNode(ADI_A2B_NODE pnode)
        {
            // The chain-wide data widths are recomputed for every node, so each node sees the
            // widths of the chain as it is now.
            bool bLastSubNode = GraphUtility.CheckForLastSubNode(pnode.nID, Nodes);
            int nDnWidth = GraphUtility.GetDwnStreamDataWidth(Nodes);
            int nUpWidth = GraphUtility.GetUpStreamDataWidth(Nodes);
            pnode.CalcBandwidth(bLastSubNode, nDnWidth, nUpWidth);
        }

        /// <summary>
        /// Discovers the network and programs the nodes
        /// </summary>
        /// <returns></returns>
        public bool DownloadProgram(bool startNwMonitor)
        {

            bool retVal = true;
            
            // The stack manager is flagged to reinitialise before every download, so each
            // discovery starts from a fresh stack.
            StackMgr.NeedsInitialization = true;
            NwDiscvryStatus status = new NwDiscvryStatus();
            try {
                // The state is moved to IN_DISCOVERY before hardware access and moves to
                // POST_DISCOVERY only on success.
                changeSdkStateTo(ADI_A2B_SDK_STATE.IN_DISCOVERY);
                retVal = performNetworkDiscovery(startNwMonitor);
                if (retVal == true)
                    changeSdkStateTo(ADI_A2B_SDK_STATE.POST_DISCOVERY);
                else
                    MessageBox.Show(A2bSdkResStrings.information_invalid_network_information,A2bSdkResStrings.error_header_error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, GraphEvents);
            }
            catch {
                retVal = false;
                MessageBox.Show(A2bSdkResStrings.information_discover_network_operational_error,A2bSdkResStrings.error_header_error, MessageBoxButtons.OK, MessageBoxIcon.Error, GraphEvents);
            }
            // Discovery results are fetched and processed on every path, including after a failure
            // or an exception.
            GetNwDiscvryRes(out status);
            HandleNodeDiscoveryFailure(status, true);
            return retVal;
        }

        #endregion Methods
    }/// A2BChain class

    /// <summary>
    /// Partial classes of A2B Chain
    /// In each partial class, the respective member declarations, methods and properties are present.
    /// </summary>
    #region Partial_Classes
    public partial class A2bChain
    {

        #region Internal_SDK_Facade_Interfaces_Methods
        internal StreamPropertyHelper GetStreamPropertyHelper()
        {
            return propertyHelper;
        }
        internal TdmBufferingHelper GetTdmBufferHelper()
        {
            return tdmHelper;
        }
        #endregion Internal_SDK_Facade_Interfaces_Methods

        private bool isRTFrameRegistered ;

        private bool IsRTFrameRegistered {
            get { return isRTFrameRegistered; }
            // Only the setter takes syncRoot, so writes are serialised against each other but
            // reads are not locked.
            set { lock (syncRoot) { isRTFrameRegistered = value; } }
        }

        private ADI_A2B_LINE_FAULT_SETTINGS LineFaultDbSettings {
            get { return TargetData.NwPolicy.oLineFaultDbSettings; } }

        private IPeriConfigServices PeriPheralCfgObj {
            get { return AccessMgr; }
        }
        private IExportImportServices ExpImpSrvsObj {
            get { return ImpExpMgr; }
        }
        private IHwAccess HwInstanceObj {
            get { return AccessMgr; }
        }
        private IA2bAccess A2bInstanceObj {
            get { return AccessMgr; }
        }

        /// <summary>
        /// Entry 0 of the node list always holds the target properties, so the setter replaces that
        /// entry rather than adding one.
        /// </summary>
        private ADI_A2B_TARGET_PROPERTIES TargetData { get { return Nodes[0] as ADI_A2B_TARGET_PROPERTIES; } set { Nodes[0] = value; } }


        /// <summary>
        /// Returns the I2C Address of Main Node after Discovery
        /// </summary>
        private uint MainNodeI2CAddr { get { return Nodes.Count >= 2 ? (((ADI_A2B_NODE)Nodes[MAIN_NODE_ID]).oProperties.nMainNodeI2CAddress) : 106u; } }

    }
    #endregion Partial_Classes
}/// namespace
