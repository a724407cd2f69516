/*
 * Carries register reads and writes for a peripheral on an A2B node as JSON POST requests through
 * the UI communication REST client, and reports the peripheral's status from the main network's
 * discovery result. Callers set the node number, peripheral address, power setting and discovery
 * status before use. Register calls send one transaction and treat the call as successful only
 * when the reply status is "SUCCESS". Every operation is refused until A2baUiCommAllowed is set to
 * true.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Api.SingleMain;
using DortaTor.TypeDefinitions.Plugins.A2BPeriDevice;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;

namespace DortaTor.TypeDefinitions.Plugins.A2BAInternals
{
    public class PeriUICommunicator : IPeriComm
    {
        /// <summary>
        /// Hold the most recent request and response; each register call replaces both.
        /// </summary>
        private IRestRequest request;
        private IRestResponse response;

        /// <summary>
        /// The node number, this address and MainNodePowerCfg are copied into the parameters of
        /// every register request.
        /// </summary>
        public int I2cAddress { get; set; }
        public int NodeID { get; set; }
        public int Pos { get; set; }

        public string MainNodePowerCfg;

        public UICommClient uICommClient;

        public A2BAMainNwDiscoveryStatus DiscStatus;

        /// <summary>
        /// Starts false, so RegWrite and RegRead return false and GetPeriStatus reports ERROR until
        /// a caller enables communication.
        /// </summary>
        private bool uiCommAllowed = false;

        public bool A2baUiCommAllowed
        {
            get
            {
                return uiCommAllowed;
            }

            set
            {
                uiCommAllowed = value;
            }
        }

        /// <summary>
        /// Sends the register address followed by the data in one write-only transaction and
        /// returns true only if the reply parses and its status equals "SUCCESS", ignoring case.
        /// </summary>
        public bool RegWrite(ReadWritePacket pack)
        {
            if (A2baUiCommAllowed == true)
            {

                List<PeriRegWriteReadInfo> wRList = new List<PeriRegWriteReadInfo>();

                PeriRegWriteReadParams peirRegWriteRdParams = new PeriRegWriteReadParams
                {
                    power = this.MainNodePowerCfg,
                    numTransactions = 1,
                    nodeNum = this.NodeID,
                    periAddress = this.I2cAddress,
                    transactions = wRList
                };
                PeriRegWriteReadInfo writeReadInfo = new PeriRegWriteReadInfo();

                // The address bytes and data bytes go out in one buffer, and nothing is read back.
                writeReadInfo.numWriteBytes = pack.AddrWidth + pack.DataWidth;
                writeReadInfo.numReadBytes = 0;
                int dataWidth = pack.DataWidth;
                int addrWidth = pack.AddrWidth;
                byte[] addrBytes = BitConverter.GetBytes(pack.Addr);
                byte[] dataBytes = BitConverter.GetBytes(pack.Data);

                if (BitConverter.IsLittleEndian == true)
                {
                    Array.Reverse(dataBytes);
                }

                byte[] tmpArray = new byte[addrWidth + dataWidth];

                // Takes the lowest addrWidth bytes of the address in reverse order, so on a
                // little-endian host the most significant byte goes first: Addr 0x1234 with
                // AddrWidth 2 gives 0x12, 0x34.
                for (int i = 0; i < addrWidth; i++)
                {
                    tmpArray[i] = addrBytes[(addrWidth - 1) - i];
                }
                // Copies the last dataWidth bytes of the reversed 4-byte data, which are its
                // low-order bytes, most significant first: Data 0xAB with DataWidth 1 yields the
                // buffer 0x12, 0x34, 0xAB in the example above.
                Array.Copy(dataBytes, 4 - dataWidth, tmpArray, addrWidth, dataWidth);
                writeReadInfo.writeBuffer = new List<byte>(tmpArray);
                wRList.Add(writeReadInfo);
           
                string json_value = JsonConvert.SerializeObject(peirRegWriteRdParams);
                request = new RestRequest(AnalyzerRestAPI.A2baEmulatorPeriWriteRead, Method.POST);
                request.AddJsonBody(json_value);
                // RestSharp takes this timeout in milliseconds, so the call waits up to 10
                // seconds.
                request.Timeout = 10000;
                response = uICommClient.client.Execute(request);
                RespPeriTransaction transactionResponse = UICommClient.ParseReply<RespPeriTransaction>(response.Content);
                bool retVal = false;
                // A reply that does not parse, or one with no status, counts as a failure.
                if (transactionResponse != null)
                {
                    if (transactionResponse.status != null && transactionResponse.status.Equals("SUCCESS", StringComparison.InvariantCultureIgnoreCase) == true)
                    {
                        retVal = true;
                    }
                }
                return retVal;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Writes only the register address and asks for DataWidth bytes back; on success it stores
        /// the value it reads in pack.Data, and on failure it leaves pack.Data unchanged.
        /// </summary>
        public bool RegRead(ReadWritePacket pack)
        {
            if (A2baUiCommAllowed == true)
            {
                List<PeriRegWriteReadInfo> wRList = new List<PeriRegWriteReadInfo>();

                PeriRegWriteReadParams peirRegWriteRdParams = new PeriRegWriteReadParams
                {
                    power = this.MainNodePowerCfg,
                    numTransactions = 1,
                    nodeNum = this.NodeID,
                    periAddress = this.I2cAddress,
                };
                PeriRegWriteReadInfo writeReadInfo = new PeriRegWriteReadInfo();
                peirRegWriteRdParams.transactions = wRList;
                int addrWidth = pack.AddrWidth;

                // Four bytes are assembled into an Int32, so a reply with more than four read
                // bytes would index past the end of this array.
                byte[] tmpArray = new byte[4];
                byte[] tmpAddr = new byte[addrWidth];

                byte[] addrBytes = BitConverter.GetBytes(pack.Addr);
                for (int i = 0; i < addrWidth; i++)
                {
                    tmpAddr[i] = addrBytes[(addrWidth - 1) - i];
                }
                writeReadInfo.numReadBytes = pack.DataWidth;
                writeReadInfo.numWriteBytes = pack.AddrWidth;
                writeReadInfo.writeBuffer = new List<byte>(tmpAddr);
                wRList.Add(writeReadInfo);

                string json_value = JsonConvert.SerializeObject(peirRegWriteRdParams);
                request = new RestRequest(AnalyzerRestAPI.A2baEmulatorPeriWriteRead, Method.POST);
                request.AddJsonBody(json_value);
                request.Timeout = 10000;
                response = uICommClient.client.Execute(request);
                RespPeriTransaction transactionResponse = UICommClient.ParseReply<RespPeriTransaction>(response.Content);
                bool retVal = false;
                if (transactionResponse != null)
                {
                    if (transactionResponse.status != null && transactionResponse.status.Equals("SUCCESS", StringComparison.InvariantCultureIgnoreCase) == true)
                    {
                        // The reply carries the transaction results as a JSON string, which is
                        // parsed again here; only the first transaction is used.
                        PeriOutTransaction outTransaction = JsonConvert.DeserializeObject<PeriOutTransaction>(transactionResponse.outTransactions);
                        retVal = true;
                        int numReadBytes = outTransaction.transactions[0].numReadBytes;
                        // Reverses the received bytes so that the last byte becomes the lowest
                        // byte: readData 0x12, 0x34 gives 0x34, 0x12, 0, 0, which ToInt32 reads as
                        // 0x1234 on a little-endian host.
                        for (int i = 0; i < numReadBytes; i++)
                        {
                            tmpArray[i] = outTransaction.transactions[0].readData[(numReadBytes - 1) - i];
                        }
                        pack.Data = (int)BitConverter.ToInt32(tmpArray, 0);
                    }
                }
                return retVal;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Sets stat from the discovery state and returns whether communication is allowed, so a
        /// true return says only that stat was computed and not that the peripheral is ready.
        /// </summary>
        public bool GetPeriStatus(out A2B_PERI_STATUS stat)
        {
            if (A2baUiCommAllowed == false)
            {
                stat = A2B_PERI_STATUS.ERROR;
            }
            else
            {
                // Discovery that is still in progress, or in any other state, gives ERROR.
                if (DiscStatus.DiscoveryStatus == A2B_DISC_STATUS.A2B_DISC_STATUS_DONE || DiscStatus.DiscoveryStatus == A2B_DISC_STATUS.A2B_DISC_STATUS_FAILED)
                {
                    switch (DiscStatus.ErrCode)
                    {
                        case (int)A2BA_DISC_ERROR.A2BA_DISC_NO_ERR:
                            // Example with 3 sub-nodes discovered out of 5: nodes 0 and 1 are
                            // DONE, node 2 (the last one found) is PENDING because discovery
                            // stopped short, and nodes 3 and above are NOT_CONFIGURED. Once every
                            // sub-node is found, the last one is DONE.
                            if (this.NodeID < DiscStatus.NumDiscSubNode - 1)
                            {
                                stat = A2B_PERI_STATUS.DONE;
                            }
                            else if (this.NodeID == DiscStatus.NumDiscSubNode - 1)
                            {
                                if (DiscStatus.NumDiscSubNode < DiscStatus.TotalSubNodes)
                                {
                                    stat = A2B_PERI_STATUS.PENDING;
                                }
                                else
                                {
                                    stat = A2B_PERI_STATUS.DONE;
                                }
                            }
                            else
                            {
                                stat = A2B_PERI_STATUS.NOT_CONFIGURED;
                            }
                            break;
                        case (int)A2BA_DISC_ERROR.A2BA_DISC_FAIL_NODE_JITT_NOT_WITHN_RANG:
                        case (int)A2BA_DISC_ERROR.A2BA_DISC_FAIL_NODE_JITT_OLD_PEREG_VAL:
                        case (int)A2BA_DISC_ERROR.A2BA_DISC_FAIL_NODE_ADDR_0x7D:
                        case (int)A2BA_DISC_ERROR.A2BA_DISC_FAIL_NODE_ADDR_0x7E:
                        case (int)A2BA_DISC_ERROR.A2BA_DISC_FAIL_BRDCST_NOT_RECD:
                            stat = A2B_PERI_STATUS.NOT_CONFIGURED;
                            break;
                        case (int)A2BA_DISC_ERROR.A2BA_DISC_FAIL_BUS_ERR:
                            // Node -1 is PENDING after a bus error, while every sub-node is
                            // NOT_CONFIGURED.
                            if (this.NodeID == -1)
                            {
                                stat = A2B_PERI_STATUS.PENDING;
                            }
                            else
                            {
                                stat = A2B_PERI_STATUS.NOT_CONFIGURED;
                            }
                            break;
                        case (int)A2BA_DISC_ERROR.A2BA_DISC_FAIL_NO_NODE_FLT:
                        case (int)A2BA_DISC_ERROR.A2BA_DISC_FAIL_NODE_INT:
                        case (int)A2BA_DISC_ERROR.A2BA_DISC_BRDCST_ADDR_NOT_FOUND:
                            // The fault node number splits the nodes: for fault node 2, nodes
                            // below it (0, 1 and -1) are DONE, node 2 is PENDING and higher nodes
                            // are NOT_CONFIGURED.
                            if (this.NodeID < DiscStatus.FaultNodeNum)
                            {
                                stat = A2B_PERI_STATUS.DONE;
                            }
                            else if (this.NodeID == DiscStatus.FaultNodeNum)
                            {
                                stat = A2B_PERI_STATUS.PENDING;
                            }
                            else
                            {
                                stat = A2B_PERI_STATUS.NOT_CONFIGURED;
                            }
                            break;
                        // Error codes not listed above give ERROR.
                        default:
                            stat = A2B_PERI_STATUS.ERROR;
                            break;

                    }
                }
                else
                {
                    stat = A2B_PERI_STATUS.ERROR;
                }
            }
            return this.A2baUiCommAllowed;
        }

        /// <summary>
        /// Creates a new client and a fresh discovery status; both fields are public, so callers
        /// may replace them, and communication stays disabled until A2baUiCommAllowed is set.
        /// </summary>
        public PeriUICommunicator()
        {
            uICommClient = new UICommClient();
            DiscStatus = new A2BAMainNwDiscoveryStatus();
        }
    }
}
