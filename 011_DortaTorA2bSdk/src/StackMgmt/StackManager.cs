/*
 * Bridges the A2B stack and the SDK models and services. Stack_PreDownload fills two callback
 * tables with delegates to the pal_* methods and hands them, with a bdd_Network built from the
 * nodes and packed CP register bytes, to StackCommunication. Stack_Download then starts discovery,
 * and the stack calls back here for I2C, SPI, memory, timer and configuration work. With
 * RemoteConfig set, writes are recorded through the export service and many reads are answered
 * from the node model; otherwise both go to hardware access. The callbacks share page, subnode and
 * ready-flag state, so earlier writes steer later calls. A one-shot timer then drives ticks and
 * monitoring until a2b_StopAppTick.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Timers;

using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.AccessMgmt;
using DortaTor.A2bSdk.Utility;
using DortaTor.A2bSdk.ImportExport;
using DortaTor.A2bSdk.A2BChain;
using static DortaTor.A2bSdk.Utility.ROMGenerate;

namespace DortaTor.A2bSdk.StackMgmt
{
    /// <summary>
    /// Contains Stack related data to communicate between SDK and Network controller
    /// </summary>
    public class StackManager
    {
        /// <summary>
        /// True until the first Stack_PreDownload gets past its trace path checks. While it is
        /// true, that method creates the timer, builds the callback tables and initializes the
        /// stack; afterwards it only rebuilds the bdd_Network and CP bytes. The NeedsInitialization
        /// setter can force the full path again.
        /// </summary>
        private bool needsInitialization = true;

        /// <summary>
        /// One-shot timer: AutoReset is false, so each Elapsed run must set Enabled again to get
        /// another tick. A stop request disposes it and sets this field to null.
        /// </summary>
        private Timer targetApptick;
        /// <summary>
        /// a2b_StackPal table for memory, I2C, SPI and timer callbacks. It is held in a field, so
        /// its delegates stay reachable for as long as this manager is.
        /// </summary>
        private a2b_StackPal stackPal;
        private a2b_Ecb stackPalEcb;
        /// <summary>
        /// Application callbacks for peripheral and custom node configuration, delay logging and CP
        /// SPI writes, plus the trace settings packed in Stack_PreDownload.
        /// </summary>
        private a2b_AppEcbPal stackAppEcbPal;
        private ADI_A2B_STACK_DEBUG_SETTINGS config;
        private bdd_Network bdd;
        /// <summary>
        /// Stopwatch timestamp taken in pal_TimerInitFunc; pal_TimerGetSysTimeFunc measures elapsed
        /// milliseconds from it.
        /// </summary>
        private long timerInitFuncStartTimestamp;

        /// <summary>
        /// Gates stack ticking and monitoring in aApp_Tick, and the line-fault read path in the
        /// write-read callbacks. It is volatile because the timer's Elapsed handler reads and
        /// writes it on a thread-pool thread.
        /// </summary>
        public volatile bool bAppTickEnabled = false;
        /// <summary>
        /// Counts ticks while the app tick runs and wraps to 0 on reaching 100, so the read
        /// callbacks see 0 once every 100 ticks. a2b_StopAppTick also resets it.
        /// </summary>
        private int timerExpireCount = 0;

        private StackCommunication stackCommunication;

        //Instance Variables
        private IPeriConfigServices targetCfgSvc = null;
        private IExportImportServices exportImportSvc = null;
        private IHwAccess hwAccessSvc = null;
        private IA2bAccess a2bAccessSvc = null;
        private IA2bChainDataModel chainDataModel = null;

        /// <summary>
        /// Milliseconds between ticks. The default of 25 is replaced by NwPolicy.StackTickInterval
        /// at the start of every Stack_PreDownload.
        /// </summary>
        private int StackTickInterval = 25;
        /// <summary>
        /// Set by a2b_StopAppTick and passed to aApp_Tick by the Elapsed handler. The teardown
        /// branch clears it, which ends the stop method's wait loop.
        /// </summary>
        private bool stopAppTickRequested = false;
        private A2bSdkEvents projectEvents;
        private bool isStackTimerDisposed = false;

        /// <summary>
        /// Entry 0 of the system node list is read as the target properties and entry 1 as a node;
        /// the properties below depend on this layout.
        /// </summary>
        private ArrayList targetInfoSvc
        {
            get { return chainDataModel.SysNodes; }
        }

        private ADI_A2B_TARGET_PROPERTIES targetInfoDto
        {
            get { return targetInfoSvc[0] as ADI_A2B_TARGET_PROPERTIES; }
        }

        private ADI_A2B_LINE_FAULT_SETTINGS LineFaultSettings
        {
            get { return targetInfoDto.NwPolicy.oLineFaultDbSettings; }
        }
        /// <summary>
        /// Takes the main-node I2C address from the node at entry 1 of the system node list.
        /// </summary>
        private ushort MainnodeI2cAddr
        {
            get
            {
                return (targetInfoSvc[1] as ADI_A2B_NODE).oProperties.nMainNodeI2CAddress;
            }
        }
        /// <summary>
        /// Subnode the callbacks currently address. It is set from the low four bits of an I2C
        /// SWNTFCTL write or from the second byte of a subnode SPI command. It is used as index
        /// CurrentSubNodeID + 1 into A2bNodes and in subnode name lookups. Example: a SWNTFCTL
        /// value of 0x23 gives 3, so odd-address I2C traffic goes to A2bNodes[4].
        /// </summary>
        public int CurrentSubNodeID = 0;
        /// <summary>
        /// Set to 1 when a SWCNFG write is exported in remote mode. While set, emulated one-byte
        /// reads of 0x16 return 128. The next emulated one-byte read of 0x17 returns 0x18 and
        /// clears it.
        /// </summary>
        public int ReadyforDiscovery = 0;
        /// <summary>
        /// Register page, 0 or 1, combined with the low address byte as (MMRpage &lt;&lt; 8) |
        /// address for name lookups. It is updated from bit 0 of the value written to a register
        /// whose name contains MMR1PG. Example: page 1 and address 0x20 give lookup key 0x120.
        /// </summary>
        public int MMRpage = 0;
        /// <summary>
        /// Register address parsed from the last SPI command; pal_SpiWriteRead keys its emulated
        /// replies on it. The SPI_INT and SPI_ASERT commands leave it as the previous call set it.
        /// </summary>
        public int regAddr = 0;
        private string SpiCmdName;
        /// <summary>
        /// When 1, emulated one-byte reads of 0x16 return 128, and the next emulated read of 0x17
        /// returns 0xFF and clears it. It is checked before ReadyforDiscovery, so it takes
        /// precedence.
        /// </summary>
        public int ReadyForMainNodeRunningInt = 0;
        /// <summary>
        /// Fixed value returned by pal_MemMgrOpenFunc as the memory manager handle; the other
        /// memory callbacks ignore the handle.
        /// </summary>
        private static uint memMgrHandle = 1751474544;

        /// <summary>
        /// Creates the stack manager and connects to the stack
        /// </summary>
        /// <param name="nwModel">chain data model</param>
        /// <param name="periCfgSvc">peripheral configuration service</param>
        /// <param name="exportImportSvc">export/import service</param>
        /// <param name="hwAccess">hardware access service</param>
        /// <param name="a2bAccess">A2B access service</param>
        /// <param name="a2BSdkEvents">SDK events</param>
        public StackManager(IA2bChainDataModel nwModel, IPeriConfigServices periCfgSvc, IExportImportServices exportImportSvc, IHwAccess hwAccess, IA2bAccess a2bAccess, A2bSdkEvents a2BSdkEvents)
        {
            // Connects to the stack before any service is stored; every later stack call relies on
            // this connection.
            stackCommunication = new StackCommunication();
            stackCommunication.Connection();
            targetCfgSvc = periCfgSvc;
            this.exportImportSvc = exportImportSvc;
            hwAccessSvc = hwAccess;
            a2bAccessSvc = a2bAccess;
            chainDataModel = nwModel;
            projectEvents = a2BSdkEvents;
        }

        /// <summary>
        /// Packs CP node registers into the byte buffer given to the stack. candpNodestx holds
        /// pairs: an ID stored as a uint, then its CPRegModel. Byte 0 gets the pair count. Each
        /// pair then adds its ID byte, its I2C address and the values of its writable registers in
        /// groups with isTabReq set. Any exception ends packing with the bytes written so far kept,
        /// and the method returns true in every case.
        /// </summary>
        private bool PackCPNodeRegisters(ref byte[] candpNodesrx, ArrayList candpNodestx)
        {
            int i = 1;
            CPRegModel SelectedRxCPregs;
            // Integer division ignores an odd trailing entry, e.g. 5 entries give a count of 2.
            candpNodesrx[0] = (byte)(candpNodestx.Count / 2);
            try
            {
                for (int x = 0; x < candpNodestx.Count; x += 2)
                {
                    // The ID is unboxed as uint, then converted to a byte. Convert.ToByte throws
                    // for values above 255, which ends packing through the catch below.
                    candpNodesrx[i++] = Convert.ToByte(((uint)(candpNodestx[x])));
                    SelectedRxCPregs = ((CPRegModel)(candpNodestx[x + 1]));

                    candpNodesrx[i++] = SelectedRxCPregs.nI2CAddr;

                    for (int y = 0; y < SelectedRxCPregs.RegDB.Count<aCPRegDB>(); y++)
                    {
                        if (SelectedRxCPregs.RegDB[y].isTabReq == true)
                        {
                            // Port tables are written once per port, with nRxPort or nTxPort
                            // repetitions depending on the group name. Every other group is packed
                            // from port 0 only.
                            if ((SelectedRxCPregs.RegDB[y].aGrpName.Contains(SelectedRxCPregs.sRxPortTab)) || (SelectedRxCPregs.RegDB[y].aGrpName.Contains(SelectedRxCPregs.sTxPortTab)))
                            {
                                // Port tables are packed for nRxPort ports for Rx groups and for
                                // nTxPort ports for Tx groups.
                                for (int port = 0; port < (SelectedRxCPregs.RegDB[y].aGrpName.Contains(SelectedRxCPregs.sRxPortTab) ? SelectedRxCPregs.nRxPort : SelectedRxCPregs.nTxPort); port++)
                                {
                                    for (int z = 0; z < SelectedRxCPregs.RegDB[y].aRegisters[port].Count; z++)
                                    {
                                        // Read-only flags come from port 0's register list and
                                        // apply to the same index in every port. Every port must
                                        // therefore list its registers in the same order.
                                        if (SelectedRxCPregs.RegDB[y].aRegisters[0][z].isReadOnly == false)
                                        {
                                            candpNodesrx[i++] = (byte)((SelectedRxCPregs.RegDB[y].aRegisters[port][z]).nRegVal);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                int port = 0;
                                for (int z = 0; z < SelectedRxCPregs.RegDB[y].aRegisters[port].Count; z++)
                                {
                                    if (SelectedRxCPregs.RegDB[y].aRegisters[0][z].isReadOnly == false)
                                    {
                                        candpNodesrx[i++] = (byte)((SelectedRxCPregs.RegDB[y].aRegisters[port][z]).nRegVal);
                                    }
                                }
                            }
                        }
                    }

                }
            }
            catch (System.Exception ex)
            {

            }
            return true;
        }

        /// <summary>
        /// Adds the writes of the writable registers of a CP node to the exported commands
        /// </summary>
        /// <param name="sCPRegsProp">register model of the CP node</param>
        /// <param name="nI2CAddr">I2C address of the CP node</param>
        /// <param name="CellName">name of the node</param>
        public void AddCPNodeCmd(CPRegModel sCPRegsProp, uint nI2CAddr, string CellName)
        {
            // Builds a CP-mode command list and appends it to the export service in one AddRange
            // call, after the CPEnd terminator has been added.
            ROMInfo romInfo = new ROMInfo();
            romInfo.ModeType = "CP";
            ROMInfo.CommandInfo command;
            // Groups, and below them registers, are walked from last to first, so exported writes
            // appear in reverse of their order in RegDB.
            for (int grp = sCPRegsProp.RegDB.Count<aCPRegDB>() - 1; grp >= 0; grp--)
            {
                uint portCount = 1;
                uint portOffset = 0;
                int skipValue = 0;
                // In the four CP_GROUP groups, registers holding 0xFF are left out. In every other
                // group skipValue stays 0, so registers holding 0 are left out there.
                if (sCPRegsProp.RegDB[grp].aGrpName.Contains("CP_GROUP_1") || sCPRegsProp.RegDB[grp].aGrpName.Contains("CP_GROUP_2") || sCPRegsProp.RegDB[grp].aGrpName.Contains("CP_GROUP_3") || sCPRegsProp.RegDB[grp].aGrpName.Contains("CP_GROUP_4"))
                {
                    skipValue = 0xFF;
                }
                // A group matching the Tx tab gets nTxPort ports numbered from 0. One matching the
                // Rx tab gets nRxPort ports numbered after the Tx ports, and the Rx check wins
                // when both match. Example: nTxPort 2 and nRxPort 3 give Tx suffixes _0 and _1,
                // and Rx suffixes _2, _3 and _4.
                if (sCPRegsProp.RegDB[grp].aGrpName.Contains(sCPRegsProp.sTxPortTab))
                {
                    portCount = sCPRegsProp.nTxPort;
                }
                if (sCPRegsProp.RegDB[grp].aGrpName.Contains(sCPRegsProp.sRxPortTab))
                {
                    portCount = sCPRegsProp.nRxPort;
                    portOffset += sCPRegsProp.nTxPort;
                }
                for (int port = 0; port < portCount; port++)
                {
                    for (int reg = sCPRegsProp.RegDB[grp].aRegisters[port].Count - 1; reg >= 0; reg--)
                    {
                        var register = sCPRegsProp.RegDB[grp].aRegisters[port][reg];
                        if (!register.isReadOnly && register.nRegVal != skipValue)
                        {
                            string regName = register.aReg;
                            // Only multi-port groups get a port suffix; single-port registers keep
                            // their plain names.
                            if (portCount > 1)
                            {
                                regName = regName + "_" + (portOffset + port).ToString();
                            }
                            command = new ROMInfo.CommandInfo(regName);
                            command.Address = register.nRegAddr;
                            command.AddressWidth = 2;
                            command.Command = "CPRegWrite";
                            command.DataWidth = 1;
                            command.I2CAddress = nI2CAddr;
                            // Two address bytes plus one data byte give a length of 3 for each CP
                            // register write.
                            command.ByteLength = command.AddressWidth + command.DataWidth;
                            command.ParamName = regName;
                            command.CellName = CellName;
                            command.Data = string.Format("0x{0:X2}", register.nRegVal);
                            romInfo.Commands.Add(command);
                        }
                    }
                }
            }
            // Terminating entry that closes the CP section; it has no address and a fixed length
            // of 4.
            command = new ROMInfo.CommandInfo("CPConfigEnd");
            command.Command = "CPEnd";
            command.ByteLength = 4;
            command.AddressWidth = 0;
            command.Data = "0";
            command.ParamName = "CPConfigEnd";
            romInfo.Commands.Add(command);
            exportImportSvc.AddRange(romInfo.Commands);
        }

        /// <summary>
        /// Decides whether pal_i2cWrite treats a write as one with a two-byte register address. The
        /// addresses 0x60, 0x62, 0x64 and 0x66 always qualify. 0x69, 0x6B, 0x6D and 0x6F qualify
        /// only for a 3-byte write whose first byte is not 0x1B. Example: addr 0x69 with data
        /// {0x1B, 0x00, 0x05} returns false and takes the one-byte path.
        /// </summary>
        private bool specialCommandWrite(ushort addr, ushort nWrite, byte[] data)
        {
            if ((addr == 0x60) || (addr == 0x62) || (addr == 0x64) || (addr == 0x66))
            {
                return true;
            }
            if (((addr == 0x69) || (addr == 0x6B) || (addr == 0x6D) || (addr == 0x6F)) && (nWrite == 3) && (data[0] != 0x1B))
            {
                return true;
            }
            return false;
        }

        #region PUBLIC PROPERTIES TO MANAGE STACK MANAGER

        /// <summary>
        /// Sets to enable the initialization function to be called
        /// </summary>
        /// <value>true or false </value>
        public bool NeedsInitialization
        {
            // Setting this to true makes the next Stack_PreDownload run the full initialization
            // again; the timer is kept if it still exists.
            set
            {
                needsInitialization = value;
            }
        }

        /// <summary>
        /// Retrieves if the stack apptick is enabled
        /// </summary>
        /// <value>true or false </value>
        public bool IsStackTickEnabled
        {
            // Reads the timer directly, so it throws NullReferenceException before the first
            // Stack_PreDownload or after a stop request has set the timer to null.
            get { return targetApptick.Enabled; }
        }


        /// <summary>
        /// Set the current PC application requisite data.
        /// </summary>
        public PCApplicationRequisiteData PcApplicationRequisiteData { get; } = new PCApplicationRequisiteData();

        #endregion

        #region SUPPORT FUNCTIONS

        /// <summary>
        /// Sets PC application requisite data to its default values.(Overall )
        /// </summary>
        public void ResetPCApplicationRequisiteData()
        {
            // Resets the local copy first, then the stack's copy, so both start from defaults.
            PcApplicationRequisiteData.Initialize();
            ResetPCApplicationRequisiteDataInStack();
        }

        /// <summary>
        /// Releases stack dependencies
        /// </summary>
        public void ReleaseStackResource()
        {
            stackCommunication.ReleaseStackResource();
        }

        /// <summary>
        /// Runs one tick of the stack
        /// </summary>
        public void Tick()
        {
            // Runs one stack tick on the caller's thread, apart from the timer.
            stackCommunication.Tick();
        }
        public void GetDiscvryStatus()
        {
            int gProblemNode, gDiscoveryStatus, gFaultType, FaultIntrType;
            byte[] BasicAuthErr;
            // Fetches the discovery result, then passes all five values to ProcessDiscRetCode.
            // Before that, it shows an access error message if byte 3 of the error details is
            // 0x37, the low byte of the fault type is 0xED, 0xEA or 0xEB, and RemoteConfig is set;
            // processing runs either way. The details array needs at least four bytes.
            stackCommunication.GetDiscStatus(out gProblemNode, out gDiscoveryStatus, out gFaultType, out FaultIntrType, out BasicAuthErr);
            if (BasicAuthErr[3] == 0x37)
            {
                if ((gFaultType & 0xFF) == 0xED || (gFaultType & 0xFF) == 0xEA || (gFaultType & 0xFF) == 0xEB)
                {
                    if (targetInfoDto.RemoteConfig)
                    {
                        MessageBox.Show("Host doesn't have access to write/read from target", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, this.projectEvents);
                    }
                }
            }
                ProcessDiscRetCode(gProblemNode, gDiscoveryStatus, gFaultType, FaultIntrType, BasicAuthErr);
        }

        /// <summary>
        /// Gets the part of discovery bus drop status
        /// </summary>
        /// <param name="hasBusDropped">true if bus drop is detected</param>
        /// <param name="droppedNode">Node number where bus drop happened</param>
        public void GetBusDropStatus(out bool hasBusDropped, out int droppedNode)
        {
            stackCommunication.GetBusDropStatus(out hasBusDropped, out droppedNode);
        }

        /// <summary>
        /// Gets the PC application requisite data from stack
        /// </summary>
        public void GetPCApplicationRequisiteData()
        {

            stackCommunication.GetPCApplicationRequisiteData(PcApplicationRequisiteData);

        }

        /// <summary>
        /// Resets the PC application requisite data in stack.
        /// </summary>
        public void ResetPCApplicationRequisiteDataInStack()
        {
            stackCommunication.ResetPCApplicationRequisiteData();
        }

        /// <summary>
        /// Process Stack return code
        /// </summary>
        /// <param name="a">Number of discovered nodes</param>
        /// <param name="problemnode">Index of the problem node</param>
        /// <param name="errstr">Error code</param>
        /// <param name="FaultIntrType">FaultIntrType</param>
        /// <param name="BasicAuthErr">Error details</param>
        private void ProcessDiscRetCode(int a, int problemnode, int errstr, int FaultIntrType, byte[] BasicAuthErr)
        {
            int Nodescomplete = a;
            // The first argument is stored as the number of discovered nodes before any node
            // status changes.
            this.targetInfoDto.NwMonitorStat.NumberOfNodesDiscovered = Nodescomplete;
            // A zero error code reinitializes every node whose nID is below the discovered count
            // and marks nothing as failed.
            if (errstr == 0)
            {
                chainDataModel.A2bNodes.Where(x => x.nID < Nodescomplete).ToList().ForEach(x => x.Initialize());
            }
            else if (problemnode >= 0)
            {
                // Nodes ahead of the problem node, A2bNodes[0] to problemnode - 1, are
                // reinitialized. The call is skipped for problemnode 0, where the range is empty.
                // A nonzero code with a negative problem node changes nothing but the count.
                if (problemnode != 0)
                {
                    chainDataModel.A2bNodes.GetRange(0, problemnode).ForEach(x => x.Initialize());
                }
                ADI_A2B_NODE problemNode = chainDataModel.A2bNodes[problemnode];
                // The problem node is marked as failed but discovered and readable. The line-fault
                // cases below that carry detail byte 3 clear ReadWriteEn again.
                problemNode.Status.HasAnyFailure = true;
                problemNode.Status.NodeDiscovered = true;
                problemNode.Status.ReadWriteEn = true;

                // Cases are tested in order and the first match wins. Enumerable.Range(start,
                // count) yields count values, so Range(3, 6) covers 3 to 8 and Range(48, 51)
                // covers 48 to 98. The masked cases compare only the low byte, e.g. 0x1F0 also
                // maps to BasicAuthFail.
                switch (errstr)
                {
                    case 9:
                        problemNode.Status.FailureType = NodeDiscoveryFailureType.DiagnosisFailure;
                        problemNode.Status.DiagnosisFailureCode = errstr;
                        break;
                    case var _ when Enumerable.Range(3, 6).Contains(errstr):
                        problemNode.Status.FailureType = NodeDiscoveryFailureType.LineFault;
                        problemNode.Status.FaultIntrType = FaultIntrType;

                        break;
                    case var _ when (errstr == 1 || errstr == 2 || errstr == 7):
                        problemNode.Status.FailureType = NodeDiscoveryFailureType.LineFault;
                        problemNode.Status.FaultIntrType = FaultIntrType;
                        problemNode.Status.ReadWriteEn = false;
                        problemNode.Status.ErrIDInfo.Add(BasicAuthErr[3]);
                        // GetRange(1, problemnode) covers problemnode entries starting at index 1.
                        // For example, problemnode 3 clears ReadWriteEn on A2bNodes[1] to
                        // A2bNodes[3].
                        chainDataModel.A2bNodes.GetRange(1, problemnode).ForEach(x => x.Status.ReadWriteEn = false);
                        break;
                    case var _ when Enumerable.Range(48, 51).Contains(errstr):
                        problemNode.Status.FailureType = NodeDiscoveryFailureType.LineFault;
                        problemNode.Status.FaultIntrType = FaultIntrType;
                        problemNode.Status.ReadWriteEn = false;
                        problemNode.Status.ErrIDInfo.Add(BasicAuthErr[3]);
                        chainDataModel.A2bNodes.GetRange(1, problemnode).ForEach(x => x.Status.ReadWriteEn = false);
                        break;
                    case var _ when (errstr & 0xFF) == 0xF0:
                        problemNode.Status.FailureType = NodeDiscoveryFailureType.BasicAuthFail;
                        problemNode.Status.ErrIDInfo.Add(BasicAuthErr[0]);
                        problemNode.Status.ErrIDInfo.Add(BasicAuthErr[1]);
                        problemNode.Status.ErrIDInfo.Add(BasicAuthErr[2]);
                        break;
                    case var _ when ((errstr & 0xFF) == 0xF1):
                        problemNode.Status.FailureType = NodeDiscoveryFailureType.SiliconAuthFailure;
                        problemNode.Status.ErrIDInfo.Add(BasicAuthErr[0]);
                        break;
                    case var _ when ((errstr & 0xFF) == 0xEF):
                        problemNode.Status.FailureType = NodeDiscoveryFailureType.CustomAuthFail;
                        // Byte 5 of the details gives the number of bytes copied from index 4 on.
                        // For example, a count of 2 adds bytes 4 and 5.
                        for (int Length = 0; Length < BasicAuthErr[5]; Length++)
                        {
                            problemNode.Status.ErrIDInfo.Add(BasicAuthErr[Length + 4]);
                        }
                        break;
                    case var _ when ((errstr & 0xFF) == 0xF5):
                        problemNode.Status.FailureType = NodeDiscoveryFailureType.DiscTimeout;
                        break;
                    case var _ when ((errstr & 0xFF) == 0xF6):
                        problemNode.Status.FailureType = NodeDiscoveryFailureType.MainNodeRunningInterruptNotFound;
                        break;
                    case var _ when ((errstr & 0xFF) == 0xED):
                        problemNode.Status.FailureType = NodeDiscoveryFailureType.TwoStepDiscFailed;
                        break;
                    case var _ when ((errstr & 0xFF) == 0xEB):
                        problemNode.Status.FailureType = NodeDiscoveryFailureType.TwoStepDiscCritfault;
                        break;
                    case var _ when ((errstr & 0xFF) == 0xEA):
                        problemNode.Status.FailureType = NodeDiscoveryFailureType.TwoStepDisc24VMissing;
                        break;
                    case var _ when ((errstr & 0xFF) == 0xFF):
                        problemNode.Status.FailureType = NodeDiscoveryFailureType.I2CError;
                        break;
                    // Any other code is stored as a diagnosis failure with the raw code, the
                    // interrupt type and detail byte 3.
                    default:
                        problemNode.Status.FailureType = NodeDiscoveryFailureType.DiagnosisFailure;
                        problemNode.Status.FaultIntrType = FaultIntrType;
                        problemNode.Status.DiagnosisFailureCode = errstr;
                        problemNode.Status.ErrIDInfo.Add(BasicAuthErr[3]);
                        break;
                }


            }
        }



        /// <summary>
        /// Tells stack from BECNT clear going to enable or disable
        /// </summary>
        /// <param name="EnableBECNTClear">true: Enable BECNT Clear and retry if line fault is detected during discovery</param>
        public void A2BBecntLineFault(bool EnableBECNTClear)
        {
            // Enabling runs one stack tick before asking for the clear-and-wait mode; disabling
            // only removes the override.
            if (EnableBECNTClear)
            {
                stackCommunication.Tick();
                stackCommunication.ManageBECOVF(TypeBECOVF.BECOVF_CLEAR_WAIT);
            }
            else
            {
                stackCommunication.ManageBECOVF(TypeBECOVF.BECOVF_NO_OVERRIDE);
            }
        }
        #endregion

        #region STACK SPECIFIC CALLBACK FUNCTIONS START
        /// <summary>
        /// setting up of register to required values before discovery
        /// </summary>
        /// <param name="nNodeID"> Subnode id</param>
        /// <returns> uint non zero = Fail,0 for success</returns>

        public uint pal_PeriConfigDuringDisc(byte nNodeID)
        {

            // When peripheral configuration is skipped, the method reports success without
            // touching any node.
            if (this.targetInfoDto.SkipPeripheralConfig)
            {
                return 0;
            }

            uint retval = 0;

            // Each subnode whose ID matches gets the "preperi" configuration. retval is never
            // changed, so the method returns 0 even when no node matches.
            for (int i = 0; i < targetInfoSvc.Count; i++)
            {
                if (targetInfoSvc[i] is ADI_A2B_NODE)
                {
                    ADI_A2B_NODE node = (ADI_A2B_NODE)targetInfoSvc[i];
                    if ((node.eType == ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE) && (node.nID == (uint)nNodeID))
                    {
                        targetCfgSvc.PeriheralConfig(ref node, "preperi", this.projectEvents);
                    }
                }
            }

            return retval;
        }


        /// <summary>
        /// setting up of register to required values after discovery
        /// </summary>
        /// <param name="nNodeID"> Subnode id</param>
        /// <returns> uint non zero = Fail,0 for success</returns>
        public uint pal_PericonfigPostDisc(byte nNodeID)
        {  
            if (this.targetInfoDto.SkipPeripheralConfig)
            {
                return 0;
            }
            uint retval = 0;

            // Same walk as pal_PeriConfigDuringDisc, but applies the "postperi" configuration; it
            // also always returns 0.
            for (int i = 0; i < targetInfoSvc.Count; i++)
            {
                if (targetInfoSvc[i] is ADI_A2B_NODE)
                {
                    ADI_A2B_NODE node = (ADI_A2B_NODE)targetInfoSvc[i];
                    if ((node.eType == ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE) && (node.nID == (uint)nNodeID))
                    {
                        targetCfgSvc.PeriheralConfig(ref node, "postperi", this.projectEvents);
                    }
                }
            }

            return retval;
        }
        
        /// <summary>
        /// setting up of register to required values before discovery
        /// </summary>
        /// <param name="nNodeID"> Node id -1 to indicate main node</param>        
        /// <returns> uint non zero = Fail,0 for success</returns>
        public uint pal_PreCustomNodeconfig(int nNodeID)
        {
            uint retval = 0;
            // -1 selects the main node, which is passed on as ID 0; any other value is passed on
            // as a subnode ID. The result is always 0.
            if (nNodeID == -1)
            {
                targetCfgSvc.AfterNodeDiscoveryBeforePeripheralConfigXML(ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE, 0, this.projectEvents);

            }
            else
            {
                targetCfgSvc.AfterNodeDiscoveryBeforePeripheralConfigXML(ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, (uint)nNodeID, this.projectEvents);

            }
            return retval;
        }

        /// <summary>
        /// setting up of register to required values after discovery
        /// </summary>
        /// <param name="nNodeID"> Node id -1 to indicate main node</param>
        /// <returns> uint non zero = Fail,0 for success</returns>
        public uint pal_PostCustomNodeconfig(int nNodeID)
        {
            uint retval = 0;
            // Same main-or-subnode choice as pal_PreCustomNodeconfig, for the configuration step
            // after peripherals; the result is always 0.
            if (nNodeID == -1)
            {
                targetCfgSvc.AfterNodeDiscoveryAfterPeripheralConfigXML(ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE, 0, this.projectEvents);

            }
            else
            {
                targetCfgSvc.AfterNodeDiscoveryAfterPeripheralConfigXML(ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, (uint)nNodeID, this.projectEvents);

            }
            return retval;
        }
      
       /// <summary>
        /// function interface implementation
        /// </summary>
        /// <param name="ecb">ecb</param>
        /// <returns>0</returns>
        public uint pal_I2cInitFunc(a2b_Ecb ecb)
        {
            // Reports success without any I2C setup.
            return 0;
        }

        /// <summary>
        /// function interface implementation
        /// </summary>
        /// <param name="fmt">fmt</param>
        /// <param name="speed">speed</param>
        /// <param name="ecb">ecb</param>
        /// <returns>1</returns>
        public uint pal_I2cOpenFunc(a2b_I2cAddrFmt fmt, a2b_I2cBusSpeed speed, a2b_Ecb ecb)
        {
            // Returns the fixed value 1 to the stack; the handle arguments of the I2C callbacks
            // are not used by this class.
            return 1;
        }

        /// <summary>
        /// function interface implementation
        /// </summary>
        /// <param name="hnd">hnd</param>
        /// <returns>0</returns>
        public uint pal_I2cCloseFunc(IntPtr hnd)
        {
            return 0;
        }


        /// <summary>
        /// function interface implementation
        /// </summary>
        /// <param name="hnd">hnd</param>
        /// <param name="addr">addr</param>
        /// <param name="nWrite">nWrite</param>
        /// <param name="wBuf">wBuf</param>
        /// <returns>unsigned integer</returns>

        public uint pal_i2cWrite(IntPtr hnd, ushort addr, ushort nWrite, IntPtr wBuf)
        {
            // Stays true unless a local hardware write fails twice. In remote mode nothing clears
            // it, so recording always reports success.
            bool commandstatus = true;

            string CellName = "";
            ushort mainnodeI2cADdr = MainnodeI2cAddr;
            // The array sizes below assume at least 1 byte on the one-byte path and 2 on the
            // two-byte path; fewer bytes give a negative size and the allocation throws.
            byte[] data = new byte[nWrite];



            Marshal.Copy(wBuf, data, 0, nWrite);

            bool isEnableADISpecialComd = false;
            bool sendCommand = true;
            // Picks between the one-byte-address path below and the two-byte-address path in the
            // else branch.
            bool isreset1 = specialCommandWrite(addr, nWrite, data);
            if (isreset1 == false)
            {
                // One-byte-address path: data[0] is the register address and data[1] onward are
                // the values.
                A2bSdkPackage request = new A2bSdkPackage();
                // The stack passes a 7-bit device address; the package stores it shifted left by
                // one, e.g. 0x68 becomes 0xD0.
                request.deviceAddress = addr << 1;
                request.AddrByteLength = 1;
                request.values = new byte[nWrite - 1];

                request.address = data[0];
                // Bit 8 of the lookup key carries the current page, so page-1 registers resolve to
                // their own names.
                int regAddr = (this.MMRpage << 8) | (byte)(request.address);
                String GetReg = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegName(regAddr);
                request.SetRegName(GetReg);

                // This write switches the page used for the name lookups of later writes in
                // pal_i2cWrite and pal_SpiWrite.
                if (GetReg.Contains("MMR1PG"))
                {
                    if (((data[1]) & 0x01) == 1)
                    {
                        this.MMRpage = 1;
                    }
                    else
                    {
                        this.MMRpage = 0;
                    }
                }

                for (int i = 1; i < nWrite; i++)
                {
                    request.values[i - 1] = data[i];
                }
                
                // Remembers which subnode later odd-address traffic targets. Only the low four
                // bits count, so this path can select subnodes 0 to 15.
                if(GetReg == "SWNTFCTL")
                {
                    CurrentSubNodeID = (request.values[0] & 0x0F);
                }

                // An odd device address routes to the current subnode and an even one to the main
                // node. For example, addr 0x69 selects A2bNodes[CurrentSubNodeID + 1].
                if ((addr & 0x01) != 0)
                {
                    isEnableADISpecialComd = true;
                }

                ADI_A2B_NODE Node = isEnableADISpecialComd ? chainDataModel.A2bNodes[CurrentSubNodeID + 1] : chainDataModel.MainNode;

                CellName = Node.Policy.NodeName;

                request.MetaInfo = Node.Get_a2b_API_Parameter_Info(GetReg);

                // Remote mode records commands for export instead of writing to hardware.
                if (this.targetInfoDto.RemoteConfig)
                {
                    // A write to address 0xFFFF is not exported as a write; the else branch
                    // records only a delay entry that carries its payload.
                    if (addr == 0xFFFF)
                        sendCommand = false;

                    if (sendCommand)
                    {
                        // This filter decides which writes are exported. It compares the CP
                        // register names (CPa2b_ prefix) against GetReg and the plain names
                        // against MetaInfo.ParamName; a write to any of them is not exported.
                        if (!((GetReg == "CPa2b_SWNTFCTL") || (GetReg == "CPa2b_SWCNFG") || (GetReg == "CPa2b_STDNTL") || (GetReg == "CPa2b_INTTYPE")) && (!((request.MetaInfo.ParamName == "SWNTFCTL") ||
                            (request.MetaInfo.ParamName == "SWCNFG") || (request.MetaInfo.ParamName == "STDNTL"))))
                        {
                            exportImportSvc.AddCmd("a2b_I2CWrite", request, 1, CellName, hwAccessSvc.currentInterface);
                        }

                        // A SWCNFG write arms ReadyforDiscovery for the emulated 0x17 read. It
                        // then exports a delay of at least 100, cast to a byte: a configured 40
                        // gives 100 and 150 stays 150. A RINGOBSVn read at address 0x17 follows.
                        if (GetReg == "SWCNFG")
                        {
                            ReadyforDiscovery = 1;
                            request.SetRegName("UseBusDelayForDiscoveryStart");
                            request.MetaInfo.ParamName = "UseBusDelayForDiscoveryStart";
                            request.values[0] = (byte)(((GraphUtility.getTargetPropertiesObj(targetInfoSvc).NwPolicy.nDiscoveryStartDelay) <= 100) ? 100 : GraphUtility.getTargetPropertiesObj(targetInfoSvc).NwPolicy.nDiscoveryStartDelay);

                            exportImportSvc.AddCmd(StackConstants.A2B_ALGO_INIT_REG_WRITE, request, 1, CellName, hwAccessSvc.currentInterface);
                            // The same package is reused for the read; its address, name and meta
                            // info are replaced after the delay entry is added.
                            request.address = 0x17;
                            request.SetRegName("RINGOBSVn");
                            request.MetaInfo = Node.Get_a2b_API_Parameter_Info(request.GetRegName());
                            exportImportSvc.AddCmd("a2b_I2CRead", request, 1, CellName, hwAccessSvc.currentInterface);
                        }
                        else if ((GetReg == "NODEADR") && (data[1] & 0x04) == 0x04)
                        {
                            request.SetRegName("UseBusDelayForDiscoveryStart");
                            request.MetaInfo.ParamName = "UseBusDelayForDiscoveryStart";
                            request.values[0] = (byte)(GraphUtility.getTargetPropertiesObj(targetInfoSvc).NwPolicy.nDiscoveryStartDelay);
                            exportImportSvc.AddCmd(StackConstants.A2B_ALGO_INIT_REG_WRITE, request, 1, CellName, hwAccessSvc.currentInterface);
                            request.address = 0x17;
                            request.SetRegName("RINGOBSVn");
                            request.MetaInfo = Node.Get_a2b_API_Parameter_Info(request.GetRegName());
                            exportImportSvc.AddCmd("a2b_I2CRead", request, 1, CellName, hwAccessSvc.currentInterface);
                        }
                    }
                    else
                    {
                        request.SetRegName("UseBusDelayForDiscoveryStart");
                        request.MetaInfo.ParamName = "UseBusDelayForDiscoveryStart";
                        exportImportSvc.AddCmd(StackConstants.A2B_ALGO_INIT_REG_WRITE, request, 1, CellName, hwAccessSvc.currentInterface);
                    }

                }
                else
                {
                    
                    // Local mode tags the register name with the node name and retries a failed
                    // write once.
                    request.SetRegName(request.GetRegName() + "(0x" + CellName + ")");
                    commandstatus = hwAccessSvc.Write(request);
                    if(commandstatus == false)
                    {
                        commandstatus = hwAccessSvc.Write(request);
                    }
                    
                    
                }
            }
            else
            {

                
                // Two-byte-address path for the addresses chosen by specialCommandWrite. data[0]
                // and data[1] form a big-endian address and the rest are values; for example,
                // {0x01, 0x23, 0x7F} gives address 0x0123 with value 0x7F. CellName stays empty on
                // this path.
                A2bSdkPackage request = new A2bSdkPackage();
                request.deviceAddress = addr << 1;
                request.AddrByteLength = 2;
                request.values = new byte[nWrite - 2];

                request.address = (uint)(data[0] << 8);
                request.address |= data[1];
                request.SetRegName(ADI_A2B_CPREG_NAME_ADDRESS.CPa2b_getRegName((int)request.address));

                for (int i = 2; i < nWrite; i++)
                {
                    request.values[i - 2] = data[i];
                }

                if (this.targetInfoDto.RemoteConfig)
                {
                    // The remote export on this path is always tagged as I2C, whatever the current
                    // interface is.
                    exportImportSvc.AddCmd("a2b_I2CWrite", request, 1, CellName, StringRes.I2C);
                }
                else
                {
                    commandstatus = hwAccessSvc.Write(request);
                    if (commandstatus == false)
                    {
                        commandstatus = hwAccessSvc.Write(request);
                    }
                }



            }

            // 255 reports a failed local write to the stack, and 0 reports success.
            if (!commandstatus)
            {
                return 255;
            }

            return 0;
        }

        /// <summary>
        /// function writes the command and a value
        /// using an internal data structure and return the result of read
        /// </summary>
        /// <param name="hnd">hnd</param>
        /// <param name="addr">addr</param>
        /// <param name="nWrite">nWrite</param>
        /// <param name="wBuf">wBuf</param>
        /// <param name="nRead">nRead</param>
        /// <param name="rBuf">rBuf</param>
        /// <returns>error if failed</returns>
        public uint pal_i2cWriteRead(IntPtr hnd, ushort addr, ushort nWrite, IntPtr wBuf, ushort nRead, IntPtr rBuf)
        {
            // 0 reports success; 1 is returned when a local read gives no response.
            uint status = 0;


            bool isEnableADISpecialComd = false;

            byte[] data = new byte[nWrite];

            Marshal.Copy(wBuf, data, 0, nWrite);

            A2bSdkPackage request = new A2bSdkPackage();

            request.deviceAddress = addr << 1;
            request.AddrByteLength = nWrite;
            // All nWrite bytes form a big-endian address, e.g. {0x01, 0x02} gives 0x0102; no MMR
            // page is applied here.
            for (int i = 0; i < nWrite; i++)
            {
                request.address = (request.address) << 8;
                request.address |= (uint)(data[i]);
            }

            request.values = new byte[nRead];
            
            request.SetRegName(ADI_A2B_REG_NAME_ADDRESS.a2b_getRegName((int)(request.address)));

            if ((addr & 0x01) != 0)
            {
                isEnableADISpecialComd = true;
            }

            // Uses the same odd-or-even device address routing as pal_i2cWrite.
            ADI_A2B_NODE Node = isEnableADISpecialComd ? chainDataModel.A2bNodes[CurrentSubNodeID + 1] : chainDataModel.MainNode;

            string CellName = Node.Policy.NodeName;
            request.MetaInfo = Node.Get_a2b_API_Parameter_Info(request.GetRegName());

            // Remote mode fills rBuf from the ready flags and the node model instead of reading
            // hardware, keyed on data[0] and nRead. Any other read leaves rBuf untouched and
            // returns 0.
            if (this.targetInfoDto.RemoteConfig)
            {
                
                

                // One-byte reads of 0x16 report 128 while either ready flag is set, and 0
                // otherwise; nothing is exported for them.
                if ((data[0] == 0x16) && (nRead == 1))
                {
                    if ((this.ReadyForMainNodeRunningInt == 1) || (this.ReadyforDiscovery == 1))
                    {
                        request.values[0] = 128;
                    }
                    else
                    {
                        request.values[0] = 0x00;
                    }
                    Marshal.Copy(request.values, 0, rBuf, (int)(nRead));
                }
                else if ((data[0] == 0x17) && (nRead == 1))
                {
                    // The ready flags are consumed here. The main-node-running flag gives 0xFF and
                    // the discovery flag gives 0x18, each clearing itself, so each armed flag
                    // answers exactly one read.
                    if (this.ReadyForMainNodeRunningInt == 1)
                    {
                        request.values[0] = 0xff;
                        this.ReadyForMainNodeRunningInt = 0;
                    }
                    else if (this.ReadyforDiscovery == 1)
                    {
                        request.values[0] = 0x18;
                        this.ReadyforDiscovery = 0;
                    }
                    else
                    {
                        request.values[0] = 0x00;
                    }
                    Marshal.Copy(request.values, 0, rBuf, (int)(nRead));
                }
                else if ((data[0] == 2) && (nRead == 2))
                {
                    // Reads from address 2 return the node's ID registers from the model. Two
                    // bytes give vendor and product, three add version, and four add capability.
                    // The read is also exported.
                    request.values[0] = (byte)Node.oProperties.nIDRegister.nREG_A2B_VENDOR;
                    request.values[1] = (byte)Node.oProperties.nIDRegister.nREG_A2B_PRODUCT;
                    Marshal.Copy(request.values, 0, rBuf, (int)(nRead));
                    exportImportSvc.AddCmd("a2b_I2CRead", request, 1, CellName, hwAccessSvc.currentInterface);
                }
                else if ((data[0] == 2) && (nRead == 3))
                {
                    request.values[0] = (byte)Node.oProperties.nIDRegister.nREG_A2B_VENDOR;
                    request.values[1] = (byte)Node.oProperties.nIDRegister.nREG_A2B_PRODUCT;
                    request.values[2] = (byte)Node.oProperties.nIDRegister.nREG_A2B_VERSION;
                    Marshal.Copy(request.values, 0, rBuf, (int)(nRead));
                    exportImportSvc.AddCmd("a2b_I2CRead", request, 1, CellName, hwAccessSvc.currentInterface);
                }
                else if ((data[0] == 2) && (nRead == 4))
                {
                    request.values[0] = (byte)Node.oProperties.nIDRegister.nREG_A2B_VENDOR;
                    request.values[1] = (byte)Node.oProperties.nIDRegister.nREG_A2B_PRODUCT;
                    request.values[2] = (byte)Node.oProperties.nIDRegister.nREG_A2B_VERSION;
                    request.values[3] = (byte)Node.oProperties.nIDRegister.nREG_A2B_CAPABILITY;
                    Marshal.Copy(request.values, 0, rBuf, (int)(nRead));
                    exportImportSvc.AddCmd("a2b_I2CRead", request, 1, CellName, hwAccessSvc.currentInterface);
                }
                else if ((data[0] == 0xa5) && (nRead == 1))
                {
                    // Maps the policy's high-power switch setting to a byte: 0 gives 0x00, 1 gives
                    // 0x08, 4 gives 0x20, and any other value gives 0x00.
                    switch (Node.Policy.nHighPwrSwitchCfg)
                    {
                        case 0:
                            request.values[0] = 0x00;
                            break;

                        case 1:
                            request.values[0] = 0x08;
                            break;

                        case 4:
                            request.values[0] = 0x20;
                            break;

                        default:
                            request.values[0] = 0x00;
                            break;
                    }
                    Marshal.Copy(request.values, 0, rBuf, (int)(nRead));
                    exportImportSvc.AddCmd("a2b_I2CRead", request, 1, CellName, hwAccessSvc.currentInterface);
                }
                else if ((data[0] == 0xa6) && (nRead == 1))
                {
                    request.values[0] = 0x00;
                    Marshal.Copy(request.values, 0, rBuf, (int)(nRead));
                    exportImportSvc.AddCmd("a2b_I2CRead", request, 1, CellName, hwAccessSvc.currentInterface);
                }
                else if ((data[0] == 0x5e) && (nRead == 1))
                {
                    // ORs 0xB0 with the connected-subnode count minus one; for example, 3 subnodes
                    // give 0xB2.
                    request.values[0] = (byte)(0xb0 | (ushort)(Node.nNumSubNodesContdToMainNode - 1));
                    Marshal.Copy(request.values, 0, rBuf, (int)(nRead));
                    exportImportSvc.AddCmd("a2b_I2CRead", request, 1, CellName, hwAccessSvc.currentInterface);
                }
                else if ((data[0] == 0x2b) && (nRead == 1) && (Node.oProperties.nIDRegister.nREG_A2B_PRODUCT == 0x35) && (Node.oProperties.nIDRegister.nREG_A2B_VERSION == 0))
                {
                    // Answered only for nodes with product 0x35 and version 0: returns the
                    // connected-subnode count as a byte.
                    request.values[0] = (byte)Node.nNumSubNodesContdToMainNode;
                    Marshal.Copy(request.values, 0, rBuf, (int)(nRead));
                    exportImportSvc.AddCmd("a2b_I2CRead", request, 1, CellName, hwAccessSvc.currentInterface);
                }
            }
            else
            {
                A2bSdkPackageReturn response;
                // With the app tick running and both line-fault diagnosis settings on, reads use
                // the overload that takes a flag. The flag is true only for 0x16 or 0x17 when
                // timerExpireCount is 0, which happens once every 100 ticks. The name is not
                // tagged with the node on this path.
                if (bAppTickEnabled && LineFaultSettings.bEnableLineFaultDiag && LineFaultSettings.bEnablePostDiscFaultDiag)
                {
                    if ((timerExpireCount == 0) && ((data[0] == 0x16) || (data[0] == 0x17)))
                    {
                        response = hwAccessSvc.read(request, true);
                    }
                    else
                    {
                        response = hwAccessSvc.read(request, false);
                    }
                }
                else
                {
                    request.SetRegName(request.GetRegName() + "(0x" + CellName + ")");
                    response = hwAccessSvc.Read(request);
                }

                // rBuf receives request.values, the buffer handed to the read, for its full nRead
                // length.
                if (response != null)
                {
                    Marshal.Copy(request.values, 0, rBuf, request.values.Length);
                }
                else
                {
                    status = 1;
                }
            }
            return status;
        }

        /// <summary>
        /// function interface implementation
        /// </summary>
        /// <param name="hnd">hnd</param>
        /// <param name="addr">addr</param>
        /// <param name="nRead">nRead</param>
        /// <param name="rBuf">rBuf</param>
        /// <returns>unsigned integer</returns>
        public uint pal_i2cRead(IntPtr hnd, ushort addr, ushort nRead, IntPtr rBuf)
        {
            uint status = 0;

            // Reads nRead bytes from register 0 of the device, with the address shifted left like
            // the other I2C paths. It goes to hardware access whatever RemoteConfig says, and
            // returns 1 when there is no response.
            A2bSdkPackage request = new A2bSdkPackage();

            request.deviceAddress = addr << 1;
            request.AddrByteLength = 1;
            request.values = new byte[nRead];
            request.address = 0x00;
            request.SetRegName("OFFSET_SLAVE_MODE_ADDRESS");

            A2bSdkPackageReturn response = hwAccessSvc.Read(request);
            if (response != null)
            {
                Marshal.Copy(request.values, 0, rBuf, request.values.Length);
            }
            else
            {
                status = 1;
            }

            return status;
        }

        /// <summary>
        /// function interface implementation
        /// </summary>
        /// <param name="ecb">ecb</param>
        /// <returns>0</returns>
        public uint pal_i2cShutdown(a2b_Ecb ecb)
        {
            return 0;
        }

        /// <summary>
        /// Reports success without any SPI setup.
        /// </summary>
        public uint pal_SpiInitFunc(a2b_Ecb ecb)
        {
            return 0;
        }

        /// <summary>
        /// function interface implementation
        /// </summary>
        /// <param name="ecb">ecb</param>
        /// <returns>1</returns>
        public uint pal_SpiOpenFunc(a2b_Ecb ecb)
        {
            return 1;
        }

        /// <summary>
        /// function interface implementation
        /// </summary>
        /// <param name="hnd">hnd</param>
        /// <returns>0</returns>
        public uint pal_SpiCloseFunc(IntPtr hnd)
        {
            return 0;

        }

        /// <summary>
        /// Turns on both the flag that aApp_Tick checks and the timer. The timer must exist, so
        /// this belongs after Stack_PreDownload.
        /// </summary>
        internal void targetApptick_Enable()
        {
            bAppTickEnabled = true;
            targetApptick.Enabled = true;
        }
        /// <summary>
        /// Turns off both the flag and the timer; the read callbacks then leave the line-fault read
        /// path.
        /// </summary>
        internal void targetApptick_Disable()
        {
            bAppTickEnabled = false;
            targetApptick.Enabled = false;
        }

        /// <summary>
        /// function interface implementation
        /// </summary>
        /// <param name="hnd">hnd</param>
        /// <param name="addr">addr</param>
        /// <param name="nWrite">nWrite</param>
        /// <param name="wBuf">wBuf</param>
        /// <returns>unsigned integer</returns>
        public uint pal_SpiWrite(IntPtr hnd, ushort addr, ushort nWrite, IntPtr wBuf)
        {
            // Stays true unless a local write fails twice, so remote recording always reports
            // success.
            bool commandstatus = true;
            ushort mainnodeI2cADdr = MainnodeI2cAddr;
            string NodeName;
            byte[] data = new byte[nWrite];
            Marshal.Copy(wBuf, data, 0, nWrite);

            // Widths default to one byte each. A command byte that matches none of the cases below
            // keeps these defaults and leaves regAddr and isreset as the previous call set them.
            ushort nSpiCmdWidth = 1;
            ushort nSpiAddressWidth = 1;
            ushort nDataWidth = 0;

            // Command 0x00 addresses the main node: data[1] is the register, and data[2] is kept
            // in nDataWidth for the NODEADR check below.
            if (data[0] == 0x00)
            {
                this.SpiCmdName = "SPI-2Mbps";
                nSpiCmdWidth = 1;
                this.regAddr = data[1];
                isreset = false;
                nDataWidth = data[2];
                nSpiAddressWidth = 1;
            }
            else if (data[0] == 0x01)
            {
                this.SpiCmdName = "SPI-4Mbps";
                nSpiCmdWidth = 1;
                nSpiAddressWidth = 1;
                this.regAddr = data[1];
                isreset = false;
            }
            else if (data[0] == 0x02)
            {
                // Command 0x02 uses a two-byte command whose second byte holds the subnode ID in
                // its low seven bits. For example, {0x02, 0x85, 0x40} gives subnode 5 and register
                // 0x40.
                this.SpiCmdName = "SPI-8Mbps";
                nSpiCmdWidth = 2;
                nSpiAddressWidth = 1;
                this.CurrentSubNodeID = (ushort)(data[1] & 0x7F);
                this.regAddr = data[2];
                isreset = true;
            }
            else if ((data[0] & 0xC0) == 0xC0)
            {
                // Any command byte with both top bits set also targets a subnode and takes the
                // whole second byte as its ID.
                this.SpiCmdName = "SPI-Multislot";
                nSpiCmdWidth = 2;
                nSpiAddressWidth = 1;
                this.CurrentSubNodeID = (data[1]);
                this.regAddr = data[2];
                isreset = true;
            }

            A2bSdkPackage request = new A2bSdkPackage();
            request.Protocol = A2bTransactProtocol.A2B_SPI;
            request.deviceAddress = addr;
            request.AddrByteLength = nSpiAddressWidth;
            request.spiCmdWidth = nSpiCmdWidth;
            request.spiCmd = 0x00;

            // Values are the bytes after the command and address. For example, nWrite 4 with
            // command 0x02 leaves one value byte; fewer bytes than the two widths give a negative
            // size.
            request.values = new byte[nWrite - (nSpiAddressWidth + nSpiCmdWidth)];
            // The first nSpiCmdWidth bytes form spiCmd big-endian, e.g. {0x02, 0x05} gives 0x0205.
            // The next nSpiAddressWidth bytes form the address the same way.
            for (int i = 0; i < nSpiCmdWidth; i++)
            {
                request.spiCmd = (request.spiCmd) << 8;
                request.spiCmd |= (uint)(data[i]);
            }

            for (int i = nSpiCmdWidth; i < (nSpiCmdWidth + nSpiAddressWidth); i++)
            {
                request.address = (request.address) << 8;
                request.address |= (uint)(data[i]);
            }


            // The name lookup combines regAddr with the current MMR page, as pal_i2cWrite does.
            request.SetRegName(ADI_A2B_REG_NAME_ADDRESS.a2b_getRegName((MMRpage << 8) | regAddr));

            if (request.GetRegName().Contains("MMR1PG"))
            {
                // Tests bit 0 of data[2]; which byte sits there depends on the command width
                // decoded above.
                if (((data[2]) & 0x01) == 1)
                {
                    this.MMRpage = 1;
                }
                else
                {
                    this.MMRpage = 0;
                }
            }

            for (int i = (nSpiAddressWidth + nSpiCmdWidth); i < nWrite; i++)
            {
                request.values[i - (nSpiAddressWidth + nSpiCmdWidth)] = data[i];
            }

            String mainNodeName = GraphUtility.getNodeNameFromID(targetInfoSvc, 0, ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE);
            String subNodeName = GraphUtility.getNodeNameFromID(targetInfoSvc, (ushort)(CurrentSubNodeID + 1), ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE);

            NodeName = isreset ? subNodeName : mainNodeName;
            // If the subnode index lookup fails, Node stays a newly constructed node and the meta
            // info is taken from it.
            ADI_A2B_NODE Node = new ADI_A2B_NODE();

            if (isreset == true)
            {
                int index;
                if (GraphUtility.adi_a2b_getSubNodeIndex(targetInfoSvc, (ushort)CurrentSubNodeID, out index))
                {
                    Node = (ADI_A2B_NODE)targetInfoSvc[index];
                }
            }
            else
            {
                int index = GraphUtility.adi_a2b_getMainNodeIndex(targetInfoSvc, 0);
                Node = (ADI_A2B_NODE)targetInfoSvc[index];
            }

            request.MetaInfo = Node.Get_a2b_API_Parameter_Info(request.GetRegName());

            // Remote mode exports the write. SWCNFG arms ReadyforDiscovery and records a fixed
            // delay of 100 plus a RINGOBSVn read through the SPI access service. NODEADR with bit
            // 2 of nDataWidth set records a delay of 0x25 and the same read; nDataWidth is nonzero
            // only after a 0x00 command.
            if (this.targetInfoDto.RemoteConfig)
            {
                
                exportImportSvc.AddCmd("a2b_I2CWrite", request, 1, NodeName, hwAccessSvc.currentInterface);


                if (request.GetRegName() == "SWCNFG")
                {
                    ReadyforDiscovery = 1;
                    request.SetRegName("UseBusDelayForDiscoveryStart");
                    request.MetaInfo.ParamName = "UseBusDelayForDiscoveryStart";
                    request.values[0] = 100;
                    exportImportSvc.AddCmd(StackConstants.A2B_ALGO_INIT_REG_WRITE, request, 1, NodeName, hwAccessSvc.currentInterface);
                    byte data1 = 0;
                    a2bAccessSvc.A2BReadSPI(Node.eType, (uint)this.CurrentSubNodeID, 0x17, ref data1, "RINGOBSVn", NodeName, null);
                }
                else if ((request.GetRegName() == "NODEADR") && (nDataWidth & 0x04) == 0x04)
                {
                    request.SetRegName("UseBusDelayForDiscoveryStart");
                    request.MetaInfo.ParamName = "UseBusDelayForDiscoveryStart";
                    request.values[0] = (0x25);
                    exportImportSvc.AddCmd(StackConstants.A2B_ALGO_INIT_REG_WRITE, request, 1, NodeName, hwAccessSvc.currentInterface);
                    byte data1 = 0;
                    a2bAccessSvc.A2BReadSPI(Node.eType, (uint)this.CurrentSubNodeID, 0x17, ref data1, "RINGOBSVn", NodeName, null);
                }
            }
            else
            {
                // Local mode tags the register name with the node name and retries a failed write
                // once.
                request.SetRegName(request.GetRegName() + "(0x" + NodeName + ")");
                commandstatus = hwAccessSvc.Write(request);
                if (commandstatus == false)
                {
                    commandstatus = hwAccessSvc.Write(request);
                }
            }

            if (!commandstatus)
            {
                return 255;
            }

            return 0;
        }

        /// <summary>
        /// write, then read, then return it
        /// </summary>
        /// <param name="hnd">hnd</param>
        /// <param name="addr">addr</param>
        /// <param name="nWrite">nWrite</param>
        /// <param name="wBuf">wBuf</param>
        /// <param name="nRead">nRead</param>
        /// <param name="rBuf">rBuf</param>
        /// <returns>unsigned integer</returns>
        public uint pal_SpiWriteRead(IntPtr hnd, ushort addr, ushort nWrite, IntPtr wBuf, ushort nRead, IntPtr rBuf)
        {
            // 0 reports success; 1 is returned when a local read gives no response.
            uint status = 0;
            string NodeName;

            ushort nSpiCmdWidth = 1;
            ushort nSpiAddressWidth = 1;

            byte[] data = new byte[nWrite];

            Marshal.Copy(wBuf, data, 0, nWrite);

            // Decodes the command as pal_SpiWrite does, except that 0x01 here takes a two-byte
            // address and two more commands follow.
            if (data[0] == 0x00)
            {
                this.SpiCmdName = "SPI-2Mbps";
                nSpiCmdWidth = 1;
                this.regAddr = data[1];
                isreset = false;
                nSpiAddressWidth = 1;
            }
            else if (data[0] == 0x01)
            {
                this.SpiCmdName = "SPI-4Mbps";
                nSpiCmdWidth = 1;
                nSpiAddressWidth = 2;
                this.regAddr = data[1];
                isreset = false;
            }
            else if (data[0] == 0x02)
            {
                this.SpiCmdName = "SPI-8Mbps";
                nSpiCmdWidth = 2;
                nSpiAddressWidth = 1;
                this.CurrentSubNodeID = (ushort)(data[1] & 0x7F);
                this.regAddr = data[2];
                isreset = true;
            }
            else if ((data[0] & 0xC0) == 0xC0)
            {
                this.SpiCmdName = "SPI-Multislot";
                nSpiCmdWidth = 2;
                nSpiAddressWidth = 1;
                this.CurrentSubNodeID = (data[1]);
                this.regAddr = data[2];
                isreset = true;
            }
            else if (data[0] == 0x05)
            {
                // 0x05 (SPI_INT) has no address bytes and targets the current subnode. 0x04
                // (SPI_ASERT) also has none and keeps isreset from the previous call.
                this.SpiCmdName = "SPI_INT";
                nSpiAddressWidth = 0;
                nSpiCmdWidth = 1;
                isreset = true;
            }
            else if (data[0] == 0x04)
            {
                this.SpiCmdName = "SPI_ASERT";
                nSpiAddressWidth = 0;
                nSpiCmdWidth = 1;
            }

            A2bSdkPackage request = new A2bSdkPackage();
            request.Protocol = A2bTransactProtocol.A2B_SPI;
            request.deviceAddress = addr;
            request.AddrByteLength = nSpiAddressWidth;
            request.spiCmdWidth = nSpiCmdWidth;

            request.spiCmd = 0x00;
            for (int i = 0; i < nSpiCmdWidth; i++)
            {
                request.spiCmd = (request.spiCmd) << 8;
                request.spiCmd |= (uint)(data[i]);
            }

            for (int i = nSpiCmdWidth; i < (nSpiCmdWidth + nSpiAddressWidth); i++)
            {
                request.address = (request.address) << 8;
                request.address |= (uint)(data[i]);
            }

            request.values = new byte[nRead];
            // Names come from regAddr alone, without the MMR page that pal_SpiWrite applies.
            // SPI_ASERT instead gets the algorithm-init register name.
            if (this.SpiCmdName != "SPI_ASERT")
            {
                request.SetRegName(ADI_A2B_REG_NAME_ADDRESS.a2b_getRegName(regAddr));
            }
            else
            {
                request.SetRegName(StackConstants.A2B_ALGO_INIT_REG_WRITE);
            }

            ADI_A2B_NODE Node = new ADI_A2B_NODE();

            if (isreset == true)
            {
                int index;
                if (GraphUtility.adi_a2b_getSubNodeIndex(targetInfoSvc, (ushort)CurrentSubNodeID, out index))
                {
                    Node = (ADI_A2B_NODE)targetInfoSvc[index];
                }
            }
            else
            {
                int index = GraphUtility.adi_a2b_getMainNodeIndex(targetInfoSvc, 0);
                Node = (ADI_A2B_NODE)targetInfoSvc[index];
            }

            request.MetaInfo = Node.Get_a2b_API_Parameter_Info(request.GetRegName());

            String mainNodeName = GraphUtility.getNodeNameFromID(targetInfoSvc, 0, ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE);
            String subNodeName = GraphUtility.getNodeNameFromID(targetInfoSvc, (ushort)(CurrentSubNodeID + 1), ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE);

            NodeName = isreset ? subNodeName : mainNodeName;

            if (this.targetInfoDto.RemoteConfig)
            {

                // In remote mode, SPI_ASERT exports a read and returns at once, leaving rBuf
                // untouched.
                if (this.SpiCmdName == "SPI_ASERT")
                {
                    exportImportSvc.AddCmd("a2b_I2CRead", request, 1, NodeName, hwAccessSvc.currentInterface);
                    return status;
                }

                // The emulated replies below match those of pal_i2cWriteRead, but they key on
                // regAddr from the command rather than on the first byte.
                if ((regAddr == 0x16) && (nRead == 1))
                {
                    if ((this.ReadyForMainNodeRunningInt == 1) || (this.ReadyforDiscovery == 1))
                    {
                        request.values[0] = 128;
                    }
                    else
                    {
                        request.values[0] = 0x00;
                    }
                    Marshal.Copy(request.values, 0, rBuf, (int)(nRead));
                }
                else if ((regAddr == 0x17) && (nRead == 1))
                {
                    if (this.ReadyForMainNodeRunningInt == 1)
                    {
                        request.values[0] = 0xff;
                        this.ReadyForMainNodeRunningInt = 0;
                    }
                    else if (this.ReadyforDiscovery == 1)
                    {
                        request.values[0] = 0x18;
                        this.ReadyforDiscovery = 0;
                    }
                    else
                    {
                        request.values[0] = 0x00;
                    }
                    Marshal.Copy(request.values, 0, rBuf, (int)(nRead));
                }
                else if ((regAddr == 0x02) && (nRead == 2))
                {
                    request.values[0] = (byte)Node.oProperties.nIDRegister.nREG_A2B_VENDOR;
                    request.values[1] = (byte)Node.oProperties.nIDRegister.nREG_A2B_PRODUCT;
                    Marshal.Copy(request.values, 0, rBuf, (int)(nRead));
                    exportImportSvc.AddCmd("a2b_I2CRead", request, 1, NodeName, hwAccessSvc.currentInterface);
                }
                else if ((regAddr == 0x02) && (nRead == 3))
                {
                    request.values[0] = (byte)Node.oProperties.nIDRegister.nREG_A2B_VENDOR;
                    request.values[1] = (byte)Node.oProperties.nIDRegister.nREG_A2B_PRODUCT;
                    request.values[2] = (byte)Node.oProperties.nIDRegister.nREG_A2B_VERSION;
                    Marshal.Copy(request.values, 0, rBuf, (int)(nRead));
                    exportImportSvc.AddCmd("a2b_I2CRead", request, 1, NodeName, hwAccessSvc.currentInterface);
                }
                else if ((regAddr == 0x02) && (nRead == 4))
                {
                    request.values[0] = (byte)Node.oProperties.nIDRegister.nREG_A2B_VENDOR;
                    request.values[1] = (byte)Node.oProperties.nIDRegister.nREG_A2B_PRODUCT;
                    request.values[2] = (byte)Node.oProperties.nIDRegister.nREG_A2B_VERSION;
                    request.values[3] = (byte)Node.oProperties.nIDRegister.nREG_A2B_CAPABILITY;
                    Marshal.Copy(request.values, 0, rBuf, (int)(nRead));
                    exportImportSvc.AddCmd("a2b_I2CRead", request, 1, NodeName, hwAccessSvc.currentInterface);
                }
                else if ((regAddr == 0xa5) && (nRead == 1))
                {
                    switch (Node.Policy.nHighPwrSwitchCfg)
                    {
                        case 0:
                            request.values[0] = 0x00;
                            break;

                        case 1:
                            request.values[0] = 0x08;
                            break;

                        case 4:
                            request.values[0] = 0x20;
                            break;

                        default:
                            request.values[0] = 0x00;
                            break;
                    }
                    Marshal.Copy(request.values, 0, rBuf, (int)(nRead));
                    exportImportSvc.AddCmd("a2b_I2CRead", request, 1, NodeName, hwAccessSvc.currentInterface);
                }
                else if ((regAddr == 0xa6) && (nRead == 1))
                {
                    request.values[0] = 0x00;
                    Marshal.Copy(request.values, 0, rBuf, (int)(nRead));
                    exportImportSvc.AddCmd("a2b_I2CRead", request, 1, NodeName, hwAccessSvc.currentInterface);
                }
                else if ((regAddr == 0x5e) && (nRead == 1))
                {
                    request.values[0] = (byte)(0xb0 | (ushort)(Node.nNumSubNodesContdToMainNode - 1));
                    Marshal.Copy(request.values, 0, rBuf, (int)(nRead));
                    exportImportSvc.AddCmd("a2b_I2CRead", request, 1, NodeName, hwAccessSvc.currentInterface);
                }
                else if ((regAddr == 0x2b) && (nRead == 1) && (Node.oProperties.nIDRegister.nREG_A2B_PRODUCT == 0x35) && (Node.oProperties.nIDRegister.nREG_A2B_VERSION == 0))
                {
                    request.values[0] = (byte)Node.nNumSubNodesContdToMainNode;
                    Marshal.Copy(request.values, 0, rBuf, (int)(nRead));
                    exportImportSvc.AddCmd("a2b_I2CRead", request, 1, NodeName, hwAccessSvc.currentInterface);
                }
            }
            else
            {
                A2bSdkPackageReturn response;
                // Chooses the read overload the same way pal_i2cWriteRead does, keyed on regAddr.
                if (bAppTickEnabled && LineFaultSettings.bEnableLineFaultDiag && LineFaultSettings.bEnablePostDiscFaultDiag)
                {
                    if ((timerExpireCount == 0) && ((regAddr == 0x16) || (regAddr == 0x17)))
                    {
                        response = hwAccessSvc.read(request, true);
                    }
                    else
                    {
                        response = hwAccessSvc.read(request, false);
                    }
                }
                else
                {
                    request.SetRegName(request.GetRegName() + "(0x" + NodeName + ")");
                    response = hwAccessSvc.Read(request);
                }

                if (response != null)
                {
                    Marshal.Copy(request.values, 0, rBuf, request.values.Length);
                }
                else
                {
                    status = 1;
                }
            }
            return status;
        }

        /// <summary>
        /// function interface implementation
        /// </summary>
        /// <param name="hnd">hnd</param>
        /// <param name="addr">addr</param>
        /// <param name="nRead">nRead</param>
        /// <param name="rBuf">rBuf</param>
        /// <returns>unsigned integer</returns>
        public uint pal_SpiRead(IntPtr hnd, ushort addr, ushort nRead, IntPtr rBuf)
        {
            uint status = 0;

            // Same request as pal_i2cRead: the address is shifted left, register 0 is read, and no
            // SPI fields are set here, unlike the other SPI callbacks.
            A2bSdkPackage request = new A2bSdkPackage();

            request.deviceAddress = addr << 1;
            request.AddrByteLength = 1;
            request.values = new byte[nRead];
            request.address = 0x00;
            request.SetRegName("OFFSET_SLAVE_MODE_ADDRESS");

            A2bSdkPackageReturn response = hwAccessSvc.Read(request);
            if (response != null)
            {
                Marshal.Copy(request.values, 0, rBuf, request.values.Length);
            }
            else
            {
                status = 1;
            }

            return status;
        }

        /// <summary>
        /// function interface implementation
        /// </summary>
        /// <param name="ecb">ecb</param>
        /// <returns>0</returns>
        public uint pal_SpiShutdown(a2b_Ecb ecb)
        {
            return 0;
        }

        /// <summary>
        /// function interface implementation
        /// </summary>
        /// <param name="ecb">ecb</param>
        /// <returns>unsigned integer</returns>
        public uint pal_MemMgrInitFunc(ref a2b_Ecb ecb)
        {
            return 0;
        }

        /// <summary>
        /// function interface implementation
        /// </summary>
        /// <param name="heapptr">heapptr</param>
        /// <param name="heapSize">heapSize</param>
        /// <returns>unsigned integer</returns>
        public uint pal_MemMgrOpenFunc(byte heapptr, uint heapSize)
        {
            // heapptr and heapSize are ignored, and every open returns the same static handle.
            return memMgrHandle;
        }

        /// <summary>
        /// function interface implementation
        /// </summary>
        /// <param name="hnd">hnd</param>
        /// <param name="size">size</param>
        /// <returns>pointer</returns>
        public IntPtr pal_MemMgrMallocFunc(IntPtr hnd, uint size)
        {
            // The returned block is unmanaged memory that stays in place for the stack.
            return Marshal.AllocHGlobal((int)size);
        }

        /// <summary>
        /// function interface implementation
        /// </summary>
        /// <param name="hnd">hnd</param>
        /// <param name="p">p</param>
        public void pal_MemMgrFreeFunc(IntPtr hnd, IntPtr p)
        {
            // Frees a block from pal_MemMgrMallocFunc; each such block must be freed exactly once
            // through this call.
            Marshal.FreeHGlobal(p);
        }

        /// <summary>
        /// function interface implementation
        /// </summary>
        /// <param name="hnd">hnd</param>
        /// <returns>unsigned integer</returns>
        public uint pal_MemMgrCloseFunc(IntPtr hnd)
        {
            return 0;
        }

        /// <summary>
        /// function interface implementation
        /// </summary>
        /// <param name="ecb">ecb</param>
        /// <returns>unsigned integer</returns>
        public uint pal_MemMgrShutdown(a2b_Ecb ecb)
        {
            return 0;
        }


        public uint pal_TimerInitFunc(a2b_Ecb ecb)
        {
            int retcode = 0;
            // Sets the zero point for pal_TimerGetSysTimeFunc, so the stack's time starts at this
            // call.
            timerInitFuncStartTimestamp = Stopwatch.GetTimestamp();
            return ((uint)retcode);
        }

        /// <summary>
        /// function interface implementation
        /// </summary>
        /// <returns>milliseconds since timer init</returns>
        public uint pal_TimerGetSysTimeFunc()
        {
            // Converts Stopwatch ticks to milliseconds as ticks / Frequency * 1000, truncated to
            // uint. Example: a Frequency of 10,000,000 and 25,000,000 elapsed ticks give 2500 ms.
            double convertToMs = 1 / (double)Stopwatch.Frequency;
            uint gap = (uint)((Stopwatch.GetTimestamp() - timerInitFuncStartTimestamp) * convertToMs * 1000);
            return (gap);
        }

        /// <summary>
        /// function interface implementation
        /// </summary>
        /// <param name="ecb">ecb</param>
        /// <returns>0</returns>
        public uint pal_TimerShutdownFunc(a2b_Ecb ecb)
        {
            return 0;
        }

        public uint pal_cpSpiWrite(IntPtr hnd, ushort addr, ushort nWrite, IntPtr wBuf)
        {
            // Starts false; the subnode forwarding write and the final hardware write set it.
            bool commandstatus = false;
            ushort mainnodeI2cADdr = MainnodeI2cAddr;

            string NodeName;
            byte[] data = new byte[nWrite];
            Marshal.Copy(wBuf, data, 0, nWrite);

            String mainNodeName = GraphUtility.getNodeNameFromID(targetInfoSvc, 0, ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE);
            String subNodeName = GraphUtility.getNodeNameFromID(targetInfoSvc, (ushort)(CurrentSubNodeID + 1), ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE);
            string regName = "";

            ADI_A2B_NODE Node = new ADI_A2B_NODE();
            ushort index = 0;

            uint address;
            uint data1;
            uint deviceAdd = addr;
            // isreset from the last decoded SPI command decides whether this CP write goes to the
            // current subnode or to the main node.
            if (isreset == true)
            {
                int subIndex;
                if (GraphUtility.adi_a2b_getSubNodeIndex(targetInfoSvc, (ushort)CurrentSubNodeID, out subIndex))
                {
                    Node = (ADI_A2B_NODE)targetInfoSvc[subIndex];
                }
                NodeName = "SubNodeCP";
            }
            else
            {
                int mainIndex = GraphUtility.adi_a2b_getMainNodeIndex(targetInfoSvc, index);
                Node = (ADI_A2B_NODE)targetInfoSvc[mainIndex];
                NodeName = "SPI";
            }
            A2bSdkPackage request = new A2bSdkPackage();
            // data[0] and data[1] form a big-endian CP address, and data[2] is the value. For
            // example, {0x01, 0x23, 0x05} writes 0x05 to 0x0123.
            address = ((uint)(data[0])) << 8;
            address |= data[1];
            data1 = data[2];
            regName = ADI_A2B_CPREG_NAME_ADDRESS.CPa2b_getRegName((int)address);


            // The main-node path uses device address 0x06 and a 3-byte address length.
            if (NodeName.Contains("SPI"))
            {
                request.deviceAddress = 0x06;
                request.AddrByteLength = 3;
                request.address = (0x00 << 8) | address;
                request.values = new byte[1];
                request.values[0] = (byte)data1;
                request.SetRegName(regName);
            }
            else
            {
                // The subnode path first forwards deviceAdd to the subnode through the SPI access
                // service, returning 255 on failure. It then sends the CP write with device
                // address 0 and spiCmd 0x07.
                commandstatus = a2bAccessSvc.A2BWriteSPI(ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, Node.nID, 0x00, (byte)(deviceAdd), "(0x" + subNodeName + ")", subNodeName);
               
                
                if (!commandstatus)
                {
                    return 255;
                }

                request.deviceAddress = 0x00;
                request.AddrByteLength = 3;
                request.address = address;
                request.values = new byte[1];
                request.values[0] = (byte)data1;
                request.spiCmdWidth = 1;
                request.SetRegName(regName);
                request.spiCmd = 0x07;

                data1 = request.values[0];
            }

            // The hardware write runs in both modes; remote mode also exports it below.
            commandstatus = hwAccessSvc.Write(request);
            request.SetRegName(ADI_A2B_CPREG_NAME_ADDRESS.CPa2b_getRegName((int)request.address));
            // The exported entry uses the node name instead of the "SubNodeCP" or "SPI" label
            // chosen above.
            NodeName = isreset ? subNodeName : mainNodeName;

            if (this.targetInfoDto.RemoteConfig)
            {
                exportImportSvc.AddCmd("a2b_I2CWrite", request, 1, NodeName, hwAccessSvc.currentInterface);
            }

            if (!commandstatus)
            {
                return 255;
            }

            return 0;

        }

        #endregion

        #region NETWORK MONITOR

        /// <summary>
        /// Logs the delay of a stack service to the exported commands
        /// </summary>
        /// <param name="Time"> Value of the delay</param>
        /// <param name="nodeAdr"> Node address for log, -1 for the main node</param>
        /// <param name="scenario"> Service value the tick function performance is logged for</param>
        public uint pal_DelayLog(int Time, int nodeAdr, int scenario)
        {
            // Records only in remote mode; the method always returns 0.
            if (this.targetInfoDto.RemoteConfig)
            {
                A2bSdkPackage request = new A2bSdkPackage();
                string nodeName = "";
                // Node is the main node in both branches, so a subnode entry gets the main node's
                // bus I2C address with the subnode's name.
                int index = GraphUtility.adi_a2b_getMainNodeIndex(targetInfoSvc, 0);
                ADI_A2B_NODE Node = (ADI_A2B_NODE)targetInfoSvc[index];
                if (nodeAdr == -1)
                {
                    nodeName = GraphUtility.getNodeNameFromID(targetInfoSvc, 0, ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE);
                    request.deviceAddress = Node.oProperties.nMainNodeI2CAddress << 1;
                }
                else
                {
                    nodeName = GraphUtility.getNodeNameFromID(targetInfoSvc, (ushort)nodeAdr, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE);
                    request.deviceAddress = Node.oProperties.nBusI2CAddress << 1;
                }

                request.SetRegName("UseBusDelayForDiscoveryStart");
                request.MetaInfo.ParamName = "UseBusDelayForDiscoveryStart";
                request.values = new byte[1];
                // Time is cast to a single byte.
                request.values[0] = (byte)(Time);
                exportImportSvc.AddCmd(StackConstants.A2B_ALGO_INIT_REG_WRITE, request, 1, nodeName, hwAccessSvc.currentInterface);

                // Scenarios 1, 2, 4 and 5 also record a RINGOBSVn read from the main node at
                // address 23, which is 0x17. It is an I2C read on the I2C interface and goes
                // through the SPI access service otherwise.
                switch (scenario)
                {
                    case 1:
                    case 2:
                    case 4:
                    case 5:

                        nodeName = GraphUtility.getNodeNameFromID(targetInfoSvc, 0, ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE);
                        request.deviceAddress = Node.oProperties.nMainNodeI2CAddress << 1;
                        request.AddrByteLength = 1;


                        if (hwAccessSvc.currentInterface == StringRes.I2C)
                        {
                            request.address = 23;

                            request.SetRegName("RINGOBSVn");

                            exportImportSvc.AddCmd("a2b_I2CRead", request, 1, nodeName, hwAccessSvc.currentInterface);
                        }
                        else
                        {
                            byte data = 0;
                            a2bAccessSvc.A2BReadSPI(Node.eType, (uint)this.CurrentSubNodeID, 0x17, ref data, "RINGOBSVn", nodeName, null);

                        }
                        break;
                    default: break;
                }
            }

            return 0;
        }
        #endregion
        #region STACK MANAGEMENT
        /// <summary>
        /// Prepares the stack before discovery. The first call, or one after NeedsInitialization is
        /// set to true, creates the timer, initializes host peripherals, builds both callback
        /// tables and the trace settings, and initializes the stack. Later calls only rebuild the
        /// bdd_Network and CP bytes and reapply the override. It returns false when a trace folder
        /// is missing or the stack calls throw.
        /// </summary>
        public bool Stack_PreDownload(ArrayList A2BNodes, ArrayList CPRegGraph)
        {


            bool status = true;

            ADI_A2B_TARGET_PROPERTIES targetProperties = null;

            // Read on every call, but it is only applied to a timer created in this call.
            StackTickInterval = targetInfoDto.NwPolicy.StackTickInterval;

            if (needsInitialization)
            {
                // The timer is created once, wired to both handlers, and starts enabled. Later
                // initializations keep it unless a stop request has disposed it.
                if (targetApptick == null)
                {
                    isStackTimerDisposed = false;
                    targetApptick = new Timer();
                    targetApptick.Elapsed += TargetApptick_Elapsed;
                    targetApptick.Disposed += TargetApptick_Disposed;
                    targetApptick.Interval = StackTickInterval;
                    targetApptick.AutoReset = false;
                    targetApptick.Enabled = true;
                }

                targetProperties = GraphUtility.getTargetPropertiesObj(A2BNodes);

                // Initialize the host service before running stack discovery. Do not change the sequence as wrong sequence will cause issues during discovery.
                status = targetCfgSvc.AudioHostInit(ref targetProperties, this.projectEvents);
                // A failed host init only shows an error; initialization continues.
                if (!status)
                {
                    MessageBox.Show("Initialization of Audio Host Peripherals Failed", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, this.projectEvents);
                }

                // Hardware access follows the interface chosen for A2B access.
                hwAccessSvc.currentInterface = a2bAccessSvc.a2bInterface;

                stackPal = new a2b_StackPal();
                stackPalEcb = new a2b_Ecb();
                stackPalEcb.baseEcb.heapSize = 100;
                stackAppEcbPal = new a2b_AppEcbPal();

                // Each delegate lives in stackAppEcbPal, which this manager holds in a field, so
                // the callbacks stay reachable while the stack can call them.
                stackAppEcbPal.periConfigDuringDisc = new a2b_DuringDiscPeriConfigFunc(pal_PeriConfigDuringDisc);
                stackAppEcbPal.periConfigPostDisc = new a2b_PostDiscPeriConfigFunc(pal_PericonfigPostDisc);
                stackAppEcbPal.PreCustomNodeConfig = new a2b_CustomNodeConfigBeforePeriFunc(pal_PreCustomNodeconfig);
                stackAppEcbPal.PostCutsomNodeConfig = new a2b_CustomNodeConfigAfterPeriFunc(pal_PostCustomNodeconfig);
                stackAppEcbPal.DelayLogFunc = new a2b_DelayLogFunc(pal_DelayLog);

                stackAppEcbPal.bSeqChart = Convert.ToUInt32(targetProperties.NwPolicy.oStackDebug.bSeqChart);
                stackAppEcbPal.bTrace = Convert.ToUInt32(targetProperties.NwPolicy.oStackDebug.bTrace);
                // 0 for I2C and 1 for any other interface.
                stackAppEcbPal.HwInterface = (uint)((a2bAccessSvc.a2bInterface == StringRes.I2C) ? 0 : 1);
                stackAppEcbPal.cpSpiWrite = new a2b_cpSpiWriteFunc(pal_cpSpiWrite);
                // With tracing on, the trace file is ImportTraceData.txt in the debug folder;
                // otherwise it is ExportTraceLog.txt when a folder is set. An empty folder returns
                // false before needsInitialization is cleared, so the next call takes the full
                // path again.
                if (targetProperties.NwPolicy.oStackDebug.bTrace == true)
                {
                    stackAppEcbPal.FilePathTrace = targetProperties.NwPolicy.oStackDebug.FilePath + "\\" + "ImportTraceData.txt";
                }
                else if ((targetProperties.NwPolicy.oStackDebug.FilePath != null) && (targetProperties.NwPolicy.oStackDebug.FilePath != ""))
                {
                    stackAppEcbPal.FilePathTrace = targetProperties.NwPolicy.oStackDebug.FilePath + "\\" + "ExportTraceLog.txt";
                }
                else
                {
                    MessageBox.Show("File path is empty, please correct in EEPROM tab", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, this.projectEvents);
                    return false;
                }

                // The sequence chart file also needs the folder; an empty folder returns false.
                if ((targetProperties.NwPolicy.oStackDebug.FilePath != null) && (targetProperties.NwPolicy.oStackDebug.FilePath != ""))
                {
                    stackAppEcbPal.FilePathSeq = targetProperties.NwPolicy.oStackDebug.FilePath + "\\" + "StackSeqChar.mmd";
                }
                else
                {
                    stackAppEcbPal.FilePathSeq = "StackSeqChar.mmd";
                    MessageBox.Show("File path is empty, please correct in EEPROM tab", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, this.projectEvents);
                    return false;
                }


                config = targetProperties.NwPolicy.oStackDebug;

                // Bits 0 to 7 of nTraceConfig come from TraceLevel[0..7] and bits 12 to 18 from
                // TraceDomain[0..6]; bits 8 to 11 stay clear. Example: levels 0 and 2 and domain 1
                // set give 0x1 | 0x4 | 0x2000 = 0x2005.
                for (int i = 0; i < 8; i++)
                {
                    stackAppEcbPal.nTraceConfig |= Convert.ToUInt32(targetProperties.NwPolicy.oStackDebug.TraceLevel[i]) << i;
                }

                for (int j = 0; j < 7; j++)
                {
                    stackAppEcbPal.nTraceConfig |= Convert.ToUInt32(targetProperties.NwPolicy.oStackDebug.TraceDomain[j]) << (j + 12);
                }

                #region STACK PAL DIS INIT
                stackPal.memMgrInit = new a2b_MemMgrInitFunc(pal_MemMgrInitFunc);
                stackPal.memMgrOpen = new a2b_MemMgrOpenFunc(pal_MemMgrOpenFunc);
                stackPal.memMgrMalloc = new a2b_MemMgrMallocFunc(pal_MemMgrMallocFunc);
                stackPal.memMgrFree = new a2b_MemMgrFreeFunc(pal_MemMgrFreeFunc);
                stackPal.memMgrClose = new a2b_MemMgrCloseFunc(pal_MemMgrCloseFunc);
                stackPal.memMgrShutdown = new a2b_MemMgrShutdown(pal_MemMgrShutdown);

                stackPal.i2cInit = new a2b_I2cInitFunc(pal_I2cInitFunc);
                stackPal.i2cOpen = new a2b_I2cOpenFunc(pal_I2cOpenFunc);
                stackPal.i2cClose = new a2b_I2cCloseFunc(pal_I2cCloseFunc);
                stackPal.i2cRead = new a2b_I2cReadFunc(pal_i2cRead);
                stackPal.i2cWrite = new a2b_I2cWriteFunc(pal_i2cWrite);
                stackPal.i2cWriteRead = new a2b_I2cWriteReadFunc(pal_i2cWriteRead);
                stackPal.i2cShutdown = new a2b_I2cShutdownFunc(pal_i2cShutdown);

                stackPal.spiInit = new a2b_SpiInitFunc(pal_SpiInitFunc);
                stackPal.spiOpen = new a2b_SpiOpenFunc(pal_SpiOpenFunc);
                stackPal.spiClose = new a2b_SpiCloseFunc(pal_SpiCloseFunc);
                stackPal.spiRead = new a2b_SpiReadFunc(pal_SpiRead);
                stackPal.spiWrite = new a2b_SpiWriteFunc(pal_SpiWrite);
                stackPal.spiWriteRead = new a2b_SpiWriteReadFunc(pal_SpiWriteRead);
                // No full-duplex SPI callback is provided.
                stackPal.spiFullDuplex = null;
                stackPal.spiShutdown = new a2b_SpiShutdownFunc(pal_SpiShutdown);

                stackPal.timerGetSysTime = new a2b_TimerGetSysTimeFunc(pal_TimerGetSysTimeFunc);
                stackPal.timerInit = new a2b_TimerInitFunc(pal_TimerInitFunc);
                stackPal.timerShutdown = new a2b_TimerShutdownFunc(pal_TimerShutdownFunc);
                #endregion

                // Subnode tracking restarts at 0 for the new run.
                CurrentSubNodeID = 0;

                ResetPCApplicationRequisiteDataInStack();

                // Cleared before the stack is initialized, so if an exception is thrown below, the
                // next call still takes the update-only path.
                needsInitialization = false;

                try
                {
                    bdd = new bdd_Network();

                    // Fixed 9350-byte buffer that PackCPNodeRegisters writes into; it stays all
                    // zero when there is no CP register graph.
                    byte[] chkram = new byte[9350];

                    GraphUtility.PopulateBDD(ref bdd, A2BNodes, a2bAccessSvc.a2bInterface, targetInfoDto.BddOptions);
                    if (CPRegGraph != null)
                    {
                        PackCPNodeRegisters(ref chkram, CPRegGraph);
                    }
                    // The stack receives the callback tables, the bdd_Network and the CP bytes,
                    // then the same network again through UpdateBDD. Next comes the override from
                    // GetStackOverride, which also sets the line-fault diagnosis flag in the
                    // target properties.
                    stackCommunication.InitializeStack(stackPal, stackPalEcb, bdd, chkram, stackAppEcbPal);
                    stackCommunication.UpdateBDD(bdd, chkram);
                    uint override_stack = GetStackOverride(A2BNodes);
                    stackCommunication.ApplyOverride(override_stack);

                    // Resets both the local copy and the stack's copy of the requisite data once
                    // the stack is initialized.
                    ResetPCApplicationRequisiteData();
                }
                catch (System.Exception ex)
                {
                    Debug.Write(ex);
                    status = false;
                }
            }
            else
            {
                // Update-only path: no new callbacks, no timer and no stack initialization.
                try
                {
                    bdd = new bdd_Network();

                    byte[] chkram = new byte[9350];

                    GraphUtility.PopulateBDD(ref bdd, A2BNodes, a2bAccessSvc.a2bInterface, targetInfoDto.BddOptions);
                    if (CPRegGraph != null)
                    {
                        PackCPNodeRegisters(ref chkram, CPRegGraph);
                    }
                    stackCommunication.UpdateBDD(bdd, chkram);
                    uint override_stack = GetStackOverride(A2BNodes);
                    stackCommunication.ApplyOverride(override_stack);
                }
                catch (System.Exception ex)
                {
                    Debug.Write(ex);
                    status = false;
                }
            }
            return status;
        }
        /// <summary>
        /// Passes i - 2 to SetRTMModule for the first node, from list entry 1 on, whose policy sets
        /// bChkRTMModule. For example, a match at entry 3 gives 1. Later matches are ignored, and
        /// no call is made when none match.
        /// </summary>
        private void workaround_STD_1700()
        {
            ADI_A2B_NODE TDNode;
            for (int i = 1; i < targetInfoSvc.Count; i++)
            {
                TDNode = targetInfoSvc[i] as ADI_A2B_NODE;
                if (TDNode.Policy.bChkRTMModule)
                {
                    stackCommunication.SetRTMModule(Convert.ToByte(i - 2));
                    break;
                }
            }
        }
        /// <summary>
        /// Runs post-discovery host configuration in both modes. In local mode it queries the stack
        /// status, returns false if that throws, and then turns app ticking on or off from
        /// NwMonitor. Remote mode always returns true.
        /// </summary>
        public bool Stack_PostDownload(ArrayList A2BNodes, bool NwMonitor)
        {
            ADI_A2B_TARGET_PROPERTIES targetProperties;
            targetProperties = GraphUtility.getTargetPropertiesObj(A2BNodes);

            targetCfgSvc.PostDiscoveryHostConfig(ref targetProperties, this.projectEvents);
            if (!targetInfoDto.RemoteConfig)
            {
                try
                {
                    stackCommunication.GetStackStatus();
                }
                catch
                {
                    return false;
                }
                bAppTickEnabled = NwMonitor;
            }

            return true;
        }
        /// <summary>
        /// Sends the discovery mode and the line-fault flags as bytes, with true as 1. It then
        /// applies the SetRTMModule choice and returns the result of the network discovery.
        /// </summary>
        public bool Stack_Download()
        {
            stackCommunication.SetNwPolicy(
            (byte)(targetInfoDto.NwPolicy.DsvryMode),
            Convert.ToByte(LineFaultSettings.bEnableLineFaultDiag),
            Convert.ToByte(LineFaultSettings.bAutoDiscoveryOnPDFault),
            Convert.ToByte(LineFaultSettings.bEnablePostDiscFaultDiag),
            Convert.ToByte(targetInfoDto.NwPolicy.bFrstTimeDisc),
            Convert.ToByte(targetInfoDto.NwPolicy.oLineFaultDbSettings.CanPerformPartialDiscovery));

            workaround_STD_1700();

            return stackCommunication.NwDiscovery();
        }

        #endregion
        #region NETWORK MONITOR
        /// <summary>
        /// Body of each timer run. With a stop request in local mode, it tears down the timer and
        /// stack resources. Otherwise, while the app tick is enabled, it runs one stack tick,
        /// checks post-discovery status, and re-arms the one-shot timer unless a fault was found.
        /// In remote mode a stop request falls through to the tick branch.
        /// </summary>
        private void aApp_Tick(bool isTimerExpired) 
        {
            try
            {
                if (isTimerExpired && (!this.targetInfoDto.RemoteConfig))
                {
                    // Teardown order: disable, stop and dispose the timer, null it, release the
                    // stack, then clear the flag that a2b_StopAppTick polls.
                    bAppTickEnabled = false;
                    targetApptick.Enabled = false;
                    targetApptick.Stop();
                    targetApptick.Dispose();
                    targetApptick = null;



                    stackCommunication.ReleaseStackResource();
                    stopAppTickRequested = false;
                }
                else
                {
                    if (bAppTickEnabled == true)
                    {
                        try
                        {
                            stackCommunication.Tick();
                        }
                        catch
                        {
                            // A failed tick turns the app tick off, so the status check below is
                            // skipped and the timer is not re-armed.
                            bAppTickEnabled = false;
                            MessageBox.Show("Network communication lost, Please reconnect to target.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, this.projectEvents);
                        }
                        // The counter runs from 0 to 99 and then wraps, giving the read callbacks
                        // a 0 once every 100 ticks.
                        timerExpireCount++;
                        if (timerExpireCount == 100)
                    {
                        timerExpireCount = 0;
                    }
                }

                #region NETWORK MONITOR STATUS
                if (bAppTickEnabled == true)
                {
                    bool monitoringdone;
                    UpdatePostDiscoveryNetworkMonitorStatuses(out monitoringdone);

                    // stop network monitoring timer if monitor error found
                    if (monitoringdone)
                    {
                        // Because AutoReset is false, leaving Enabled false stops further ticks
                        // until something enables the timer again.
                        targetApptick.Enabled = false;
                    }
                    else
                    {
                        targetApptick.Enabled = true; // If no errors then enable it again and keep monitoring..
                    }
                    // Waits one more tick interval on the timer's thread-pool thread after
                    // re-arming.
                    System.Threading.Thread.Sleep(StackTickInterval);
                }
                #endregion
                }
                
            }
            catch (System.Exception exp)
            {
                // Any other exception only shows the connection-lost message.
                MessageBox.Show("Network communication lost, Please reconnect to target.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, this.projectEvents);
            }
        }
        /// <summary>
        /// True when the last decoded SPI command targets a subnode. pal_SpiWrite, pal_SpiWriteRead
        /// and pal_cpSpiWrite use it to pick the node and its name.
        /// </summary>
        private bool isreset = false;
        #endregion
        /// <summary>
        /// Updates the post-discovery Network Monitorr status
        /// </summary>
        public void UpdatePostDiscoveryNetworkMonitorStatuses(out bool hasPostDiscoveryFault)
        {
            // Refreshes the requisite data first, because both branches below test its flags.
            stackCommunication.GetPCApplicationRequisiteData(PcApplicationRequisiteData);

            bool postDiscIssueFound;
            int postDiscIssueNodeId, gFaultIntrType;
            stackCommunication.GetPostDiscStatus(out postDiscIssueFound, out postDiscIssueNodeId, out gFaultIntrType);

            // An active fault is checked before a bus drop. Its node, interrupt type and
            // line-fault type are recorded and marked as localized.
            if (PcApplicationRequisiteData.hasPostDiscoveryActiveFault == true)
            {
                this.targetInfoDto.NwMonitorStat.PostDiscIssueFound = postDiscIssueFound;
                this.targetInfoDto.NwMonitorStat.FaultIntrType = gFaultIntrType;
                this.targetInfoDto.NwMonitorStat.IssueReportNode = postDiscIssueNodeId;
                this.targetInfoDto.NwMonitorStat.PostDiscFailureType = A2bPostDiscFailureType.LineFault;
                this.targetInfoDto.NwMonitorStat.PostDiscIssueLocalized = true;
            }
            else if (PcApplicationRequisiteData.hasBusDrop)
            {
                bool hasBusDropped;
                int droppedNode;
                stackCommunication.GetBusDropStatus(out hasBusDropped, out droppedNode);
                this.targetInfoDto.NwMonitorStat.PostDiscIssueFound = hasBusDropped;
                this.targetInfoDto.NwMonitorStat.PostDiscFailureType = A2bPostDiscFailureType.BusDrop;
                // Bus-drop node numbers are one higher than IssueReportNode; for example, dropped
                // node 3 is reported as 2.
                this.targetInfoDto.NwMonitorStat.IssueReportNode = droppedNode - 1;
            }

            // if post-discovery fault found then stop app tick
            hasPostDiscoveryFault = PcApplicationRequisiteData.hasPostDiscoveryActiveFault;
        }
        /// <summary>
        /// Runs the same update and discards the fault result.
        /// </summary>
        public void UpdatePostDiscoveryNetworkMonitorStatuses()
        {
            bool needsAppTickDisable;
            UpdatePostDiscoveryNetworkMonitorStatuses(out needsAppTickDisable);
        }
        /// <summary>
        /// Stops the app tick immediately so that processor doesnt stall.
        /// </summary>
        public void a2b_StopAppTick()
        {
            try
            {
                // Arms teardown: the flag plus a re-enabled timer make the next Elapsed run take
                // the teardown branch. The method then polls up to 4 times at 25 ms, about 100 ms,
                // and returns whether or not the flag was cleared.
                if (targetApptick != null)
                {
                    //Disble app tick using function
                    stopAppTickRequested = true;
                    // Resets the tick counter so the next cycle starts at 0.
                    timerExpireCount = 0;
                    targetApptick.Enabled = true;
                    for (int i = 0; (stopAppTickRequested && (i < 4)); i++) // flag will be cleared upon timer expire AND stack release resource
                    {
                        System.Threading.Thread.Sleep(25);
                    }
                }
            }
            catch (System.Exception ex)
            {


                Debug.Write(ex);
            }
        }
        #region FUNCTION TO HELP EXTRACT LINE FAULT DIAG STATUS
        private uint GetStackOverride(ArrayList nodes)
        {
            // Starts with bit 0 set. Any node whose SWCTL value has bit 7 set clears that bit and
            // turns line-fault diagnosis off; for example, SWCTL 0x80 gives an override of 0.
            // Entries that are not nodes are skipped.
            uint override_stack = 0x01;
            bool EnableLineFaultExtract = true;
            foreach (object a in nodes)
            {
                if (a is ADI_A2B_NODE)
                {
                    if (((a as ADI_A2B_NODE).oProperties.nCTLRegister.nREG_A2B_SWCTL & 0x80) >> 7 == 1)
                    {
                        override_stack = override_stack & (uint)0xFFFFFFFE;
                        EnableLineFaultExtract = false;
                    }
                }
            }
            // The line-fault diagnosis flag in the target properties is overwritten on every call,
            // and is true when no node has bit 7 set.
            SetLineFaultDiagEnable(nodes, EnableLineFaultExtract);
            return override_stack;
        }
        private void SetLineFaultDiagEnable(ArrayList nodes, bool status)
        {
            GraphUtility.getTargetPropertiesObj(nodes).NwPolicy.oLineFaultDbSettings.bEnableLineFaultDiag = status;
        }
        #endregion
        /* Event Handler for TICK function*/
         private void TargetApptick_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Passes the stop flag as isTimerExpired. No SynchronizingObject is set, so this runs
            // on a thread-pool thread.
            aApp_Tick(stopAppTickRequested);
          
        }
        /* Event Handler for Releasing the Resource*/
        private void TargetApptick_Disposed(object sender, EventArgs e)
        {
            // Records that the timer has been disposed.
            isStackTimerDisposed = true;
        }
    }
}
