/*
 * Reads and writes the registers of one A2B node through REST calls to an emulator service, and
 * works out that node's discovery state from a shared main-network discovery record. Each public
 * call first checks the communication-allowed flag. When it is cleared, reads return an empty
 * list, writes return false, and the status call returns false with a default status. The register
 * calls post a JSON body holding the power config, emulator "1" and the node ID. Only a reply
 * whose status is exactly "SUCCESS" counts as done.
 */
using DortaTor.A2bSdk.Api;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;

namespace DortaTor.TypeDefinitions.Plugins.A2BAInternals
{
    public class NodeUICommunicator : A2BTransceivers.INodeComm
    {
        /// <summary>
        /// Both register calls overwrite this and the response field, so after a call they hold
        /// only the latest exchange.
        /// </summary>
        IRestRequest request;
        IRestResponse response;
        private int agentID;
        /// <summary>
        /// WriteReg takes the values to write from this object's RegValue list, so it must be
        /// assigned before any write.
        /// </summary>
        public NodeProp NodeProp;

        public UICommClient uICommClient;
        /// <summary>
        /// Sent as the power field in both the read and the write request.
        /// </summary>
        public string MainNodePowerCfg;

        /// <summary>
        /// GetNodeStatus reads this record. The constructor creates it with default values, so its
        /// fields need filling before the status means anything.
        /// </summary>
        public A2BAMainNwDiscoveryStatus Status;
        /// <summary>
        /// GetNodeStatus treats -1 as the main node. Sub-node IDs are compared against the
        /// discovered count and the fault node number.
        /// </summary>
        public int NodeID { get => agentID; set => agentID = value; }
        public bool A2baUiCommAllowed { get => this.communicationAllowed; set => this.communicationAllowed = value; }

        private bool communicationAllowed;
        /// <summary>
        /// The result holds only the registers that the reply marks with status 0, in the reply's
        /// order. It can be shorter than regAddr, and it is empty when the flag is off or the reply
        /// is not "SUCCESS".
        /// </summary>
        public List<RegAddrValPair> ReadAndSetReg(List<int> regAddr)
        {
            List<RegAddrValPair> retValue = new List<RegAddrValPair>();
            List<int> regValue = new List<int>();

            if (A2baUiCommAllowed)
            {
                NodeRegisterReadParams nodeRegisters = new NodeRegisterReadParams();
                nodeRegisters.power = MainNodePowerCfg;
                nodeRegisters.emulator = "1";
                nodeRegisters.registers = new List<NodeRegRead>();
                nodeRegisters.nodeId = NodeID;

                // Each address becomes one entry, and duplicates are sent as they are. An empty
                // address list sends an empty register array.
                for (int regIndex = 0; regIndex < regAddr.Count; regIndex++)
                {
                    NodeRegRead eachRegister = new NodeRegRead();
                    eachRegister.address = regAddr[regIndex];
                    nodeRegisters.registers.Add(eachRegister);
                }

                string setNodeReadRegObj = JsonConvert.SerializeObject(nodeRegisters);
                request = new RestRequest(AnalyzerRestAPI.A2baEmulatorNodeRegsRead, Method.POST);
                request.AddJsonBody(setNodeReadRegObj);
                // The timeout is in milliseconds, so the call waits at most 10 seconds.
                request.Timeout = 10000;

                // Execute blocks until the service replies or the timeout expires.
                response = uICommClient.client.Execute(request);
                // If the request times out or fails, the content may be empty or not JSON, and a
                // null result leaves the list empty.
                ResponseStatusNodeRegReadWrite responseStatus = UICommClient.ParseReply<ResponseStatusNodeRegReadWrite>(response.Content);
                // The status string is compared case-sensitively, so "success" is treated as a
                // failure.
                if ((responseStatus != null) && (responseStatus.status != null) && (responseStatus.status.Equals("SUCCESS")))
                {
                    foreach (var info in responseStatus.nodeRegisters.regInfo)
                    {
                        // A non-zero per-register status means that register's read failed, so it
                        // is left out rather than returned with a stale value.
                        if (info.status == 0)
                        {
                            RegAddrValPair e = new RegAddrValPair();
                            e.RegAddr = info.regAddr;

                            e.RegVal = info.value;

                            retValue.Add(e);
                        }
                    }
                }
            }
            return retValue;
        }
        /// <summary>
        /// Returns true only when communication is allowed and the reply status is "SUCCESS". The
        /// per-register status in the reply is not checked here.
        /// </summary>
        public bool WriteReg(List<int> regAddr)
        {
            if (A2baUiCommAllowed)
            {
                NodeRegisterWriteParams nodeRegisters = new NodeRegisterWriteParams();
                nodeRegisters.registers = new List<NodeRegWrite>();
                nodeRegisters.power = MainNodePowerCfg;
                nodeRegisters.emulator = "1";

                nodeRegisters.nodeId = NodeID;

                nodeRegisters.registers.Clear();

                for (int regIndex = 0; regIndex < regAddr.Count; regIndex++)
                {
                    NodeRegWrite eachRegister = new NodeRegWrite();
                    eachRegister.address = regAddr[regIndex];
                    // The whole RegValue list is scanned for each address, so when several entries
                    // match, the last one wins. For example, with (0x10,5) then (0x10,7), register
                    // 0x10 is written as 7. With no match, the value keeps NodeRegWrite's default.
                    foreach (var reg in NodeProp.RegValue)
                    {
                        if (reg.RegAddr == regAddr[regIndex])
                        {
                            eachRegister.value = reg.RegVal;
                        }
                    }

                    nodeRegisters.registers.Add(eachRegister);
                }

                string setNodeWriteRegObj = JsonConvert.SerializeObject(nodeRegisters);
                request = new RestRequest(AnalyzerRestAPI.A2baEmulatorNodeRegsWrite, Method.POST);
                request.AddJsonBody(setNodeWriteRegObj);
                request.Timeout = 10000;
                response = uICommClient.client.Execute(request);
                ResponseStatusNodeRegReadWrite responseStatus = UICommClient.ParseReply<ResponseStatusNodeRegReadWrite>(response.Content);

                bool retVal = false;
                if ((responseStatus != null) && (responseStatus.status != null) && (responseStatus.status.Equals("SUCCESS")))
                    retVal = true;

                return retVal;
            }

            return false;
        }

        /// <summary>
        /// The return value is just the communication flag, and stat is always a fresh object. It
        /// is classified only when discovery has finished with success or failure; any other
        /// discovery state reports all three flags false.
        /// </summary>
        public bool GetNodeStatus(out NodeDiscoveryStatus stat)
        {
            stat = new NodeDiscoveryStatus();
            if (A2baUiCommAllowed)
            {
                // disc complete but errors
                if ((Status.DiscoveryStatus == (int)ADI_A2BA_DISCOVERY_STATUS.DISCVRY_SUCCESS) || (Status.DiscoveryStatus == (int)ADI_A2BA_DISCOVERY_STATUS.DISCVRY_FAILED))
                {
                    switch ((A2BAMainNwDiscoveryErrCodes)Status.ErrCode)
                    {
                        case A2BAMainNwDiscoveryErrCodes.A2BA_DISCOVERY_SUCCESS:
                            {
                                // With NumDiscSubNode 3 and TotalSubNodes 4, nodes -1, 0 and 1 are
                                // fully usable. Node 2 is the last discovered node; since 3 < 4 it
                                // gets HasAnyFailure set and read/write off. Node 3 is reported as
                                // not discovered.
                                if (NodeID < Status.NumDiscSubNode - 1)
                                {
                                    stat.HasAnyFailure = false;
                                    stat.NodeDiscovered = true;
                                    stat.ReadWriteEn = true;
                                }
                                // last node
                                else if (NodeID == Status.NumDiscSubNode - 1)
                                {
                                    stat.NodeDiscovered = true;
                                    if (Status.NumDiscSubNode < Status.TotalSubNodes)
                                    {
                                        stat.HasAnyFailure = true;
                                        stat.ReadWriteEn = false;
                                    }
                                    else
                                    {
                                        stat.HasAnyFailure = false;
                                        stat.ReadWriteEn = true;
                                    }
                                }
                                else
                                {
                                    stat.HasAnyFailure = false;
                                    stat.NodeDiscovered = false;
                                    stat.ReadWriteEn = false;
                                }
                                break;
                            }
                        // These error codes mark every node, including the main node, as
                        // undiscovered and without failure or read/write, whatever its position.
                        case A2BAMainNwDiscoveryErrCodes.A2BA_DISCOVERY_NODE_ADDR_PARITY_ERROR:
                        case A2BAMainNwDiscoveryErrCodes.A2BA_DISCOVERY_NODE_PROTO_ERROR:
                        case A2BAMainNwDiscoveryErrCodes.A2BA_DISCOVERY_X1_X2_SHORTED:
                        case A2BAMainNwDiscoveryErrCodes.A2BA_DISCOVERY_NODE_RESPONDING_TWICE:
                        case A2BAMainNwDiscoveryErrCodes.A2BA_DISCOVERY_LINKS_MAPPED_WRONGLY:
                            {
                                stat.HasAnyFailure = false;
                                stat.NodeDiscovered = false;
                                stat.ReadWriteEn = false;
                                break;
                            }
                        // With no node downstream, no node gets read/write. The main node alone is
                        // reported as discovered with a failure.
                        case A2BAMainNwDiscoveryErrCodes.A2BA_DISCOVERY_NO_NODE_DOWNSTREAM:
                            {
                                // main node
                                if (NodeID == -1)
                                {
                                    stat.HasAnyFailure = true;
                                    stat.NodeDiscovered = true;
                                }
                                else
                                {
                                    stat.HasAnyFailure = false;
                                    stat.NodeDiscovered = false;
                                }
                                stat.ReadWriteEn = false;
                                break;
                            }
                        case A2BAMainNwDiscoveryErrCodes.A2BA_DISCOVERY_NODE_NOT_RESPONDING:
                        case A2BAMainNwDiscoveryErrCodes.A2BA_DISCOVERY_NODE_NOT_RESPONDING_POST_PROTO_ERROR:
                        case A2BAMainNwDiscoveryErrCodes.A2BA_DISCOVERY_NODE_NOT_RESPONDING_POST_PARITY_ERROR:
                            {
                                // the last discovered node and below should have this error
                                if (NodeID < Status.FaultNodeNum) // Success
                                {
                                    stat.HasAnyFailure = false;
                                    stat.NodeDiscovered = true;
                                    stat.ReadWriteEn = true;
                                }
                                // last node
                                else if (NodeID == Status.FaultNodeNum)
                                {
                                    if (Status.ErrCode == (int)A2BAMainNwDiscoveryErrCodes.A2BA_DISCOVERY_NODE_NOT_RESPONDING_POST_PARITY_ERROR || (Status.ErrCode == (int)A2BAMainNwDiscoveryErrCodes.A2BA_DISCOVERY_NODE_NOT_RESPONDING_POST_PROTO_ERROR)) // last responded parity / prot error
                                    {
                                        stat.HasAnyFailure = true;
                                        stat.NodeDiscovered = true;
                                        stat.ReadWriteEn = true;
                                    }
                                    else if (NodeID == Status.FaultNodeNum && Status.ErrCode == (int)A2BAMainNwDiscoveryErrCodes.A2BA_DISCOVERY_NODE_NOT_RESPONDING)
                                    {
                                        stat.HasAnyFailure = true;
                                        stat.NodeDiscovered = true;
                                        stat.ReadWriteEn = false;
                                    }
                                    else
                                    {
                                        stat.HasAnyFailure = false;
                                        stat.NodeDiscovered = false;
                                        stat.ReadWriteEn = false;
                                    }
                                }
                                else
                                {
                                    stat.HasAnyFailure = false;
                                    stat.NodeDiscovered = false;
                                    stat.ReadWriteEn = false;
                                }
                                break;
                            }
                        // Any other error code leaves stat with the values it was constructed
                        // with.
                        default: break;
                    }
                }
                else
                {
                    stat.HasAnyFailure = false;
                    stat.NodeDiscovered = false;
                    stat.ReadWriteEn = false;
                }
            }
            return A2baUiCommAllowed;
        }

        /// <summary>
        /// communicationAllowed starts false, so every call does nothing until A2baUiCommAllowed is
        /// set to true.
        /// </summary>
        public NodeUICommunicator()
        {
            uICommClient = new UICommClient();
            Status = new A2BAMainNwDiscoveryStatus();
        }
    }
}
