/*
 * Routes register, peripheral and node-configuration transfers for an A2B network model either to
 * a hardware adapter or, when the target properties' bisEval flag is set, into the export/import
 * service as recorded commands. Callers name nodes by ID. The class finds them in the model's
 * SysNodes list, steers the bus to the right node or peripheral with writes on the main node and
 * any sub node it is reached through, then sends single-byte I2C transfers or framed SPI commands
 * depending on a2bInterface. Configuration files are parsed into command lists, reshaped for the
 * active interface, split into size-limited SPI subcommands and replayed in order. SysNodes must
 * hold the target properties at index 0 before any transfer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.A2BChain;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.ImportExport;
using DortaTor.A2bSdk.PlatformComm;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.Utility;
using Newtonsoft.Json;
using Serilog;

namespace DortaTor.A2bSdk.AccessMgmt
{
    public class A2bHwAcessManager : IPeriConfigServices, IA2bAccess, IHwAccess
    {
        /// <summary>
        /// Shared network model. Every lookup in this class reads its SysNodes list afresh, so
        /// nodes added or removed later are seen on the next call.
        /// </summary>
        private IA2bChainDataModel chainDataModel;
        /// <summary>
        /// Receives recorded commands whenever a path records transfers instead of sending them:
        /// either bisEval is set, or a logging override built from this service's commandInfo is in
        /// use.
        /// </summary>
        private IExportImportServices exportImportServices;
        /// <summary>
        /// Wrapper around the adapter given to the constructor. Every transfer that actually
        /// reaches hardware goes through it.
        /// </summary>
        private PalComm palComm;
        /// <summary>
        /// Interface of the network itself. Branches throughout compare it against the exact
        /// strings "I2C" and "SPI".
        /// </summary>
        private string _a2bInterface = "I2C";
        /// <summary>
        /// Interface currently selected on the adapter. Host-local peripheral paths set it to the
        /// peripheral's own interface, and most network paths set it back to a2bInterface before
        /// transferring.
        /// </summary>
        private string _currentInterface = "I2C";

        /// <summary>
        /// Live view of the model's node list. Index 0 is expected to be the target properties
        /// object read by tgtProps.
        /// </summary>
        private ArrayList aA2BGraph
        {
            get { return chainDataModel.SysNodes; }
        }

        /// <summary>
        /// Wraps the adapter in a new PalComm and keeps the model and export service. Nothing is
        /// sent here, and the "I2C" defaults of the two interface fields are not pushed to the
        /// adapter until one of their setters runs.
        /// </summary>
        public A2bHwAcessManager(IA2bChainDataModel nwModel, IExportImportServices exportsrv, IHwCommAdapter hwComm)
        {            
            
            Log.Information("SDK : Started : A2bHwAcessManager");
            
            palComm = new PalComm(hwComm);
            exportImportServices = exportsrv;
            chainDataModel = nwModel;
        }

        public void SetHwAccess(bool enable)
        {
        }

        /// <summary>
        /// Reads the first SysNodes entry on every access. If that entry is of another type, the as
        /// cast yields null and every member that reads bisEval or bisGenConfig throws a
        /// NullReferenceException.
        /// </summary>
        private ADI_A2B_TARGET_PROPERTIES tgtProps { get { return aA2BGraph[0] as ADI_A2B_TARGET_PROPERTIES; } }

        /// <summary>
        /// Network interface. Setting it also switches the adapter to the same interface.
        /// </summary>
        public string a2bInterface
        {
            get
            {
                return _a2bInterface;
            }

            set
            {
                _a2bInterface = value;
                if (palComm != null)
                {
                    palComm.setHardwareInterface(value);
                }
            }
        }

        /// <summary>
        /// Interface for the next transfer. The setter reconfigures PalComm on every assignment,
        /// even when the value is unchanged.
        /// </summary>
        public string currentInterface
        {
            get
            {
                return _currentInterface;
            }

            set
            {
                _currentInterface = value;
                if (palComm != null)
                {
                    palComm.setHardwareInterface(value);
                }
            }
        }

        /// <summary>
        /// Readiness comes straight from PalComm.
        /// </summary>
        public bool IsReady
        {
            get
            {
                return palComm.IsReady;
            }
        }


        /// <summary>
        /// Writes a A2BPacakge via the the appropriate HwComm
        /// </summary>
        /// <param name="pack"></param>
        /// <returns></returns>
        public bool Write(A2bSdkPackage pack, bool forceAllowCommunication)
        {
            // With bisEval set, || stops before palComm.Write, so nothing is sent and true is
            // returned. Otherwise the adapter's result is returned.
            return tgtProps.bisEval || palComm.Write(pack);
        }
        
        /// <summary>
        /// Writes a A2BPacakge via the the appropriate HwComm (No SDK flags)
        /// </summary>
        /// <param name="pack"></param>
        /// <returns></returns>
        public bool Write(A2bSdkPackage pack)
        {
            // Same short-circuit as the overload above: with bisEval set the call succeeds without
            // touching the adapter.
            return tgtProps.bisEval || palComm.Write(pack);
        }

        /// <summary>
        /// Passed straight to PalComm. ReadConfigFile turns the workaround off when the user
        /// chooses to continue.
        /// </summary>
        public void EnableUsbiWorkaround(bool bEnable)
        {
            palComm.EnableUsbiWorkaround(bEnable);
        }

        public bool CheckForUsbiWorkaround()
        {
            // Queried by ReadConfigFile before it decides whether to prompt the user.
            return palComm.CheckForUsbiWorkaround();
        }

        /// <summary>
        /// Writes multiple A2BPackages in the order of the array via the proper HwComm
        /// </summary>
        /// <param name="packs"></param>
        /// <returns></returns>
        public bool Write(A2bSdkPackage[] packs, bool forceAllowCommunication)
        {
            // The whole array goes to PalComm in one call, in array order. With bisEval set
            // nothing is sent and true is returned.
            return tgtProps.bisEval || palComm.Write(packs);
        }

        /// <summary>
        /// Reads a A2BPacakge via the the appropriate HwComm (No Flags)
        /// </summary>
        /// <param name="pack"></param>
        /// <returns></returns>
        public A2bSdkPackageReturn Read(A2bSdkPackage pack)
        {
            // Callers treat null as failure. With bisEval set the result is always null, and the
            // package's values stay as the caller filled them.
            return tgtProps.bisEval ? null : palComm.Read(pack);
        }

        public A2bSdkPackageReturn read(A2bSdkPackage pack, bool bUpdateCapture)
        {
            // Unlike Read, this skips the bisEval check, always goes to PalComm and passes the
            // capture flag along.
            return palComm.Read(pack, bUpdateCapture);
        }

        /// <summary>
        /// Reads a A2BPacakge via the the appropriate HwComm
        /// </summary>
        /// <param name="pack"></param>
        /// <param name="forceAllowCommunication">Ignored</param>
        /// <returns></returns>
        public bool Read(A2bSdkPackage pack, bool forceAllowCommunication)
        {
            // Delegates to the single-argument Read. Any data read comes back through pack.values.
            Read(pack);
            return true;
        }

        /// <summary>
        /// Returns the 8-bit I2C address at which lclNode's registers can be reached, steering the
        /// bus there first when needed. In SPI mode nothing is sent and 0 is returned with stat
        /// true. Main nodes go through SetMainNodeAddressForDiscovery. Sub nodes whose main node
        /// has a source sub node go through SetSubNodeAddressForDiscovery. Any other sub node gets
        /// its low ID byte written to its main node's register 1 and is then reached at its own bus
        /// address.
        /// </summary>
        public uint subNodeWritePrep(ADI_A2B_NODE lclNode, ref bool stat)
        {
            ushort I2Caddr = 0;
            // The main node's name labels the routing transaction built below.
            string NodeName = GraphUtility.getNodeNameFromID(aA2BGraph, lclNode.nID,
                ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE);
            string SubNodeName = GraphUtility.getNodeNameFromID(aA2BGraph, lclNode.nID,
                ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE);
            A2bSdkPackage pack;
            A2bTransactMetaInfo metaInfo = new A2bTransactMetaInfo();
            metaInfo.ParamName = "nREG_I2CSWCTL";
            metaInfo.TransactType = A2bTransactionType.A2bTrx;
            metaInfo.NodeId = -1;
            metaInfo.NodeName = NodeName;
            // SPI networks carry the node number inside each SPI command (see A2BWriteSPI), so no
            // I2C routing is needed here.
            if (a2bInterface == "SPI")
            {
                stat = true;
                return I2Caddr;
            }            
            if (lclNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE)
            {
                I2Caddr = SetMainNodeAddressForDiscovery(ref lclNode, aA2BGraph);
                // The address helpers return 7-bit addresses. Shifting left by one gives the 8-bit
                // form used for deviceAddress throughout, e.g. 0x68 becomes 0xD0.
                I2Caddr = (ushort)(I2Caddr << 1);
                stat = true;
            }
            else
            {
                // The upper byte of an ID names its main node, e.g. ID 0x0102 belongs to main node
                // 0x0100.
                var nMainID = lclNode.nID & 0xFF00;
                int iMainNodeIndex = GraphUtility.adi_a2b_getMainNodeIndex(aA2BGraph, (ushort)nMainID);                
                // nA2BSrcNodeID holds the ID of a sub node that this main node is reached through.
                // 0xFF means there is none, so the main node is addressed directly.
                if (((ADI_A2B_NODE)aA2BGraph[iMainNodeIndex]).nA2BSrcNodeID != 0xFF)
                {
                    stat = true;
                    I2Caddr = SetSubNodeAddressForDiscovery(ref lclNode, aA2BGraph);
                    I2Caddr = (ushort)(I2Caddr << 1);
                }
                else
                {
                     stat = true;
                    // Direct case: the sub node answers at its own stored bus address, shifted to
                    // 8-bit form.
                    I2Caddr = (ushort)((lclNode.oProperties.nBusI2CAddress) << 1);
                    
                    pack = new A2bSdkPackage(metaInfo);
                    // The main node's register 1 receives the sub node's low ID byte before the
                    // bus address is used, e.g. ID 0x0102 writes 0x02.
                    pack.deviceAddress = (lclNode.oProperties.nMainNodeI2CAddress << 1);
                    pack.AddrByteLength = 1;
                    pack.address = 1;
                    pack.UpdateMetaInfo(metaInfo.ParamName);
                    pack.values = new byte[1];
                    pack.values[0] = (byte)(lclNode.nID & 0xFF);
                    // stat carries the result of this routing write back to the caller.
                    stat = this.Write(pack);
                }
            }
            return I2Caddr;
        }

        /// <summary>
        /// Prepares access to a peripheral on pNode and reports the 8-bit address to use in
        /// I2Caddr. Node 0xFF means a host-local peripheral: the adapter is switched to the
        /// peripheral's interface, its own address is returned shifted, and nothing is written. An
        /// I2C peripheral on an I2C network gets three writes: the node's low ID byte to main
        /// register 1, the peripheral address to the sub node's register 0, then the ID with bit 5
        /// set to main register 1. An I2C peripheral on an SPI network gets one SPI write. Other
        /// combinations return true with I2Caddr unchanged.
        /// </summary>
        public bool A2BPeriWritePrep(ADI_A2B_NODE pNode, RALDAREN_A2B_CONNECTED_DEVICE peridev, ref uint I2Caddr, uint nConnectedNodeID)
        {
            string MainNodeName = "";
            string SubNodeName = "";

            ushort loadCapReg;
            A2bSdkPackage pack = new A2bSdkPackage();
            ushort MainNodeAddr = 0, SubNodeAddr;
            bool stat = true;

            if (pNode != null)
            {
                MainNodeName = GraphUtility.getNodeNameFromID(aA2BGraph, pNode.nID,
                    ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE);
                SubNodeName = GraphUtility.getNodeNameFromID(aA2BGraph, pNode.nID,
                    ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE);
            }
            if (nConnectedNodeID == 0xFF)
            {
                    // Switching the adapter here makes later transfers use the peripheral's
                    // interface until something assigns currentInterface again.
                    currentInterface = peridev.Prop.PeriDevInterface.ToString();
                    I2Caddr = (uint)(peridev.Prop.I2CAddress << 1);
                    return true;
            }
            else if ((a2bInterface == "I2C")
                && ((int)peridev.Prop.PeriDevInterface == (int)ADI_A2B_PERI_DEVICE_INTERFACE.I2C))
            {
                // Puts the adapter back on the network interface in case a host-local peripheral
                // switched it earlier.
                currentInterface = a2bInterface;
                /////////////////////////////////main node/////////////////////////////////////////////
                //Write main node I2C address                 
                A2bTransactMetaInfo metaInfo = new A2bTransactMetaInfo();
                metaInfo.NodeId = -1;
                metaInfo.NodeName = MainNodeName;
                metaInfo.TransactType = A2bTransactionType.A2bTrx;
                metaInfo.ParamName = "nREG_I2CSWCTL";
                // When the main node is relayed, this may send its own routing writes. The address
                // it returns is 7-bit and is shifted below.
                MainNodeAddr = SetMainNodeAddressForDiscovery(ref pNode, aA2BGraph);
                pack.AddMetaInfo(metaInfo);
                pack.deviceAddress = (MainNodeAddr << 1);
                pack.AddrByteLength = 1;
                pack.values = new byte[1];
                // The byte cast keeps only the low ID byte, e.g. 0x0102 sends 0x02.
                pack.values[0] = (byte)pNode.nID;
                pack.address = 1;
                pack.UpdateMetaInfo(metaInfo.ParamName);
                // With bisEval set, the write is recorded as a discovery SetBus command instead of
                // being sent. The same choice repeats for each write below.
                if (tgtProps.bisEval == true)
                {
                    pack.UpdateMetaInfo("Discovery");
                    exportImportServices.AddCmd("SetBus", pack, 1, MainNodeName, peridev.Prop.PeriDevInterface.ToString());
                }
                else
                {
                    stat = this.Write(pack);
                }

                ///////////////////////////////sub node/////////////////////////////////////////////

                //Write sub node I2C address
                metaInfo.NodeId = pNode.nID;
                metaInfo.NodeName = SubNodeName;
                metaInfo.TransactType = A2bTransactionType.A2bTrx;
                metaInfo.ParamName = "nREG_I2CADDR";                
                // Sub node address. SetSubNodeAddressForDiscovery may send its own three routing
                // writes before returning it.
                SubNodeAddr = SetSubNodeAddressForDiscovery(ref pNode, aA2BGraph);
                pack.AddMetaInfo(metaInfo);
                pack.deviceAddress = (SubNodeAddr << 1);
                pack.AddrByteLength = 1;
                pack.values = new byte[1];
                // The sub node's register 0 receives the peripheral's unshifted address.
                pack.values[0] = (byte)peridev.Prop.I2CAddress;
                pack.address = 0;
                pack.UpdateMetaInfo(metaInfo.ParamName);
                if (tgtProps.bisEval == true)
                {
                    pack.UpdateMetaInfo("Discovery");
                    exportImportServices.AddCmd("SetBus", pack, 1, SubNodeName, peridev.Prop.PeriDevInterface.ToString());
                }
                else
                {
                    stat = this.Write(pack);
                    // A failure here stops the sequence before the main node's register 1 is
                    // written again.
                    if (!stat)
                    {                        
                        return stat;
                    }
                }

                if (stat)
                { 
                    ////////////////////Write load capacitor value in main node////////////////
                    metaInfo.NodeId = -1;
                    metaInfo.NodeName = MainNodeName;
                    metaInfo.TransactType = A2bTransactionType.A2bTrx;
                    metaInfo.ParamName = "nREG_I2CSWCTL";
                    // Sets bit 5 on top of the node ID. The byte cast below keeps the low eight
                    // bits, so ID 0x0102 gives 0x22.
                    loadCapReg = (ushort)(pNode.nID | 0x20);
                    MainNodeAddr = SetMainNodeAddressForDiscovery(ref pNode, aA2BGraph);
                    pack.AddMetaInfo(metaInfo);
                    pack.deviceAddress = (MainNodeAddr << 1);
                    pack.AddrByteLength = 1;
                    pack.values = new byte[1];
                    pack.values[0] = (byte)loadCapReg;
                    pack.address = 1;
                    pack.UpdateMetaInfo("SetBusCLoad - " + MainNodeName + " CLOAD : " + "0x11");
                    if (tgtProps.bisEval == true)
                    {
                        pack.UpdateMetaInfo("Discovery");
                        exportImportServices.AddCmd("SetBus", pack, 1, MainNodeName, peridev.Prop.PeriDevInterface.ToString());
                    }
                    else
                    {
                        stat = this.Write(pack);
                        if (!stat)
                        {                            
                            return stat;
                        }
                    }
                }
                // Callers then address the peripheral through the sub node's bus address in 8-bit
                // form.
                I2Caddr = (uint)(SubNodeAddr << 1);
            }
            else if ((a2bInterface == "SPI")
                 && ((int)peridev.Prop.PeriDevInterface == (int)ADI_A2B_PERI_DEVICE_INTERFACE.I2C)
                 )
            {
                currentInterface = a2bInterface;
                // On SPI networks, a single SPI write to the sub node's register 0 carries the
                // peripheral's unshifted address. I2Caddr is left as passed in.
                stat = A2BWriteSPI(ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, pNode.nID,
                    0, (byte)peridev.Prop.I2CAddress, "SetBus - " + SubNodeName + " 0x" + ((byte)peridev.Prop.I2CAddress).ToString("x2"), SubNodeName);
                return stat;
            }
            return stat;
        }

        /// <summary>
        /// Routing step for a control-port device whose address the caller passes in I2Caddr. Node
        /// 0xFF only doubles the address (e.g. 0x34 becomes 0x68) and sends nothing. Any other node
        /// gets an SPI write of the address's low byte to the sub node's register 0, whatever
        /// a2bInterface holds.
        /// </summary>
        public bool CPWritePrep(ADI_A2B_NODE pNode, ref uint I2Caddr, uint nConnectedNodeID)
        {
            string MainNodeName = "";
            string SubNodeName = "";

            A2bSdkPackage pack = new A2bSdkPackage();
            if (pNode != null)
            {
                MainNodeName = GraphUtility.getNodeNameFromID(aA2BGraph, pNode.nID,
                    ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE);
                SubNodeName = GraphUtility.getNodeNameFromID(aA2BGraph, pNode.nID,
                    ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE);
            }
            if (nConnectedNodeID == 0xFF)
            {
                I2Caddr = (uint)(I2Caddr << 1);
                return true;
            }
            else
            {
                currentInterface = a2bInterface;
                return A2BWriteSPI(ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, pNode.nID, 0, (byte)I2Caddr, "SetBus - " + SubNodeName + " 0x" + ((byte)I2Caddr).ToString("x2"), SubNodeName);
            }
        }

        /// <summary>
        /// Sends a prepared peripheral write, wrapped in the SPI framing its route needs. Node 0xFF
        /// and an I2C peripheral on an I2C network send the package as it is. An I2C peripheral on
        /// an SPI network gets a two-byte command. An SPI peripheral on an SPI network gets a
        /// command chosen by prmMode. Other combinations return true without sending.
        /// </summary>
        public bool A2BPeriWrite(A2bSdkPackage packWrite, ADI_A2B_PERI_DEVICE_INTERFACE ePeriDevInterface, uint nConnectedNodeID, byte SS = 0, ADI_A2B_PERI_PRM_MODE prmMode = ADI_A2B_PERI_PRM_MODE.ATOMIC, a2bOpOverride Settings = null)
        {
            bool stat = true;
            if (Settings == null)
            {
                // The default override is built from the bisEval flag and the export service's
                // command info. Its bLogCmd decides below whether SPI-to-I2C writes are logged or
                // sent.
                Settings = new a2bOpOverride(tgtProps.bisEval, exportImportServices.commandInfo);
            }

            if (nConnectedNodeID == 0xFF)
            {
                // Host-local device: the package is sent unchanged and the interface is not
                // switched.
                stat = Write(packWrite);
                return (stat);
            }

            else if ((a2bInterface == "I2C")
                    && ((int)ePeriDevInterface == (int)ADI_A2B_PERI_DEVICE_INTERFACE.I2C)
                    )
            {
                currentInterface = a2bInterface;
                stat = Write(packWrite);
                return (stat);
            }
            else if (a2bInterface == "SPI" && ePeriDevInterface == ADI_A2B_PERI_DEVICE_INTERFACE.I2C)//USBi & SPI                
            {
                currentInterface = a2bInterface;
                uint spiCmd;

                // The node byte sits in the low eight bits, e.g. node 3 gives 0x703, sent as a
                // two-byte command. Any spiCmd already in the package is replaced.
                spiCmd = (uint)(0x700 | ((uint)nConnectedNodeID & 0xFF));
                packWrite.spiCmd = spiCmd;
                packWrite.spiCmdWidth = 2;
                packWrite.Protocol = A2bTransactProtocol.A2B_SPI;
                // When the override's bLogCmd is set, the framed write is appended to its cmdInfo
                // as a SetBus command for "MASTER" instead of being sent.
                if (Settings.bLogCmd == false)
                {
                    stat = Write(packWrite);
                }
                else
                {
                    Settings.cmdInfo.AddCommand("SetBus", packWrite, 1, "MASTER", "SPI");
                }
                return (stat);
            }
            else if (a2bInterface == "SPI" && ePeriDevInterface == ADI_A2B_PERI_DEVICE_INTERFACE.SPI)//SPI
            {
                currentInterface = a2bInterface;
                packWrite.Protocol = A2bTransactProtocol.A2B_SPI;
                // The low four node bits are ORed with SS shifted left by six, e.g. node 3 with SS
                // 1 gives 0x43.
                byte spi_cmd_use = (byte)((nConnectedNodeID & 0x0F) | (SS << 6));
                // Address bytes plus data bytes minus one, e.g. a two-byte address and four data
                // bytes give 5.
                byte spi_cmd_read_cnt = (byte)(packWrite.AddrByteLength + packWrite.values.Length - 1);
                if (prmMode == ADI_A2B_PERI_PRM_MODE.ATOMIC)
                {
                    // Atomic mode puts two bytes, 0x0C00 ORed with the node byte, above the
                    // existing command. With node byte 0x43 and an existing one-byte command 0xAB
                    // the result is 0x0C43AB with width 3. The value is a 32-bit uint, so the
                    // total width must stay within four bytes.
                    uint spiCmdln = (uint)(0x0C00 | (spi_cmd_use));
                    packWrite.spiCmd = (uint)((uint)((spiCmdln) << (8 * packWrite.spiCmdWidth))) | packWrite.spiCmd;
                    packWrite.spiCmdWidth = 2 + packWrite.spiCmdWidth;
                }
                else if (prmMode == ADI_A2B_PERI_PRM_MODE.BULK)
                {
                    // Bulk mode puts three bytes above the existing command: 0x06, the node byte,
                    // then the count. Node byte 0x43 with count 5 gives 0x064305, and the width
                    // grows by three.
                    UInt32 spiCmdln = (UInt32)(0x060000L | (spi_cmd_use << 8) | spi_cmd_read_cnt);
                    packWrite.spiCmd = (UInt32)(spiCmdln << 8 * packWrite.spiCmdWidth | packWrite.spiCmd);
                    packWrite.spiCmdWidth += 3;
                }
                else if (prmMode == ADI_A2B_PERI_PRM_MODE.FULL_DUPLEX_CMD)
                {
                    // Full-duplex command mode uses the same layout as bulk, with 0x09 as the
                    // leading byte.
                    UInt32 spiCmdln = (UInt32)(0x090000L | (spi_cmd_use << 8) | spi_cmd_read_cnt);
                    packWrite.spiCmd = (UInt32)(spiCmdln << 8 * packWrite.spiCmdWidth | packWrite.spiCmd);
                    packWrite.spiCmdWidth += 3;
                }
                else if (prmMode == ADI_A2B_PERI_PRM_MODE.FULL_DUPLEX_REG)
                {
                    // Full-duplex register mode sends nothing: it clears the command, sets
                    // deviceAddress to 3 and returns false.
                    packWrite.spiCmd = 0;
                    packWrite.spiCmdWidth = 0;
                    packWrite.deviceAddress = 3;
                    stat = false;// dummy write not required
                    return stat;
                }
                stat = Write(packWrite);
                return (stat);
            }                        
            return (stat);
        }

        /// <summary>
        /// Reads from a peripheral into packWrite.values, choosing the route as A2BPeriWrite does.
        /// Node 0xFF and an I2C peripheral on an I2C network do a plain read and return false on
        /// failure. The SPI routes run several steps: send the register address, wait for the busy
        /// bit to clear, send the length if needed, wait again, then read back with a one-byte
        /// opcode and copy the bytes into packWrite.values. On those routes the result reflects the
        /// command writes, not the final read.
        /// </summary>
        public bool A2BPeriRead(A2bSdkPackage packWrite, ADI_A2B_PERI_DEVICE_INTERFACE ePeriDevInterface, uint nConnectedNodeID, byte SS = 0, ADI_A2B_PERI_PRM_MODE prmMode = ADI_A2B_PERI_PRM_MODE.ATOMIC, a2bOpOverride Settings = null)
        {
            bool stat = true;
            // Same node/SS packing as in A2BPeriWrite.
            byte spi_cmd_use = (byte)((nConnectedNodeID & 0x0F) | (SS << 6));

            if (Settings == null)
            {
                Settings = new a2bOpOverride(tgtProps.bisEval, exportImportServices.commandInfo);
            }

            if (nConnectedNodeID == 0xFF)
            {
                // A null result, from a failed read or with bisEval set, returns false so a
                // command sequence can stop.
                if (Read(packWrite) != null)
                {
                    stat = true;
                }
                else
                {                    
                    stat = false;//Break sequence
                }
                return (stat);
            }

            else if ((a2bInterface == "I2C")
                    && ((int)ePeriDevInterface == (int)ADI_A2B_PERI_DEVICE_INTERFACE.I2C)
                    )
            {
                currentInterface = a2bInterface;
                if (Read(packWrite) != null)
                {                    
                    stat = true;
                }
                else
                {                    
                    stat = false; //Break sequence
                }
                return (stat);
            }
            else if (a2bInterface == "SPI" && ePeriDevInterface == ADI_A2B_PERI_DEVICE_INTERFACE.I2C)//USBi & SPI
            {
                currentInterface = a2bInterface;
                //////////////////////////////////////////////////////////////
                //Reset's the cmd string with register address as data and deviceAddress as 0, address as 0
                A2bSdkPackage packSPICMDREG = new A2bSdkPackage();
                packSPICMDREG.deviceAddress = 0;
                packSPICMDREG.AddrByteLength = packWrite.AddrByteLength;
                packSPICMDREG.address = packWrite.address;
                // This step carries no data, only the register address. A2BPeriWrite frames it
                // with the SPI-to-I2C command for this node.
                packSPICMDREG.values = new byte[0];
                packSPICMDREG.UpdateMetaInfo(CmdString.SPIREGADDR_WRITE_CMD4I2C);
                packSPICMDREG.MetaInfo.ParamName = packSPICMDREG.GetCellName();
                packSPICMDREG.Protocol = A2bTransactProtocol.A2B_SPI;
                this.A2BPeriWrite(packSPICMDREG, ePeriDevInterface, nConnectedNodeID, SS, prmMode, Settings);
                //Break loop if busy bit is not set to 1
                do
                {
                } while (A2BCheckSpiBusy(Settings, CmdString.I2CSPI_BUSYWAIT_CMD));
                //Gets read command length (A2B_SPICMD_REG) from A2B_SPICMD_REG register
                packSPICMDREG = new A2bSdkPackage();
                // & binds tighter than |, so this is 0x800 | (node & 0xFF). Node 2 gives 0x802.
                uint cmdData = (uint)(0x800 | ((uint)nConnectedNodeID) & 0xFF);
                packSPICMDREG.deviceAddress = 0;
                packSPICMDREG.spiCmd = cmdData;
                packSPICMDREG.spiCmdWidth = 2;
                packSPICMDREG.address = 0;
                packSPICMDREG.AddrByteLength = 0;
                packSPICMDREG.values = new byte[1];
                // The length byte is the data count minus one, e.g. a four-byte read sends 3.
                packSPICMDREG.values[0] = (byte)((UInt32)packWrite.values.Length - 1);
                packSPICMDREG.UpdateMetaInfo(CmdString.SPIREGADDR_WRITE_CMD4I2C_L);
                packSPICMDREG.MetaInfo.ParamName = packSPICMDREG.GetCellName();
                packSPICMDREG.Protocol = A2bTransactProtocol.A2B_SPI;
                if (Settings.bLogCmd == false)
                {
                    stat = this.Write(packSPICMDREG);
                }
                else
                {
                    Settings.cmdInfo.AddCommand("SetBus", packSPICMDREG, 1, "MASTER", "SPI");
                }
                //Break loop if busy bit is not set to 1
                do
                {
                } while (A2BCheckSpiBusy(Settings, CmdString.I2CSPI_BUSYWAIT_CMD));
                //Reset's the cmd string to perform the read. Device address is high, hence read and clears register.
                packSPICMDREG = new A2bSdkPackage();
                packSPICMDREG.deviceAddress = 0;
                packSPICMDREG.spiCmdWidth = 1;
                // Opcode 0x05 with no address reads values.Length bytes back into this fresh
                // buffer.
                packSPICMDREG.spiCmd = 0x05;
                packSPICMDREG.AddrByteLength = 0;
                packSPICMDREG.address = 0;
                packSPICMDREG.values = new byte[(packWrite.values.Length)];
                packSPICMDREG.UpdateMetaInfo(CmdString.SPIREGADDR_WRITE_CMD4I2C_RD);
                packSPICMDREG.UpdateMetaInfo(packWrite.GetCellName());
                packSPICMDREG.MetaInfo.ParamName = packSPICMDREG.GetCellName();
                packSPICMDREG.Protocol = A2bTransactProtocol.A2B_SPI;
                if (Settings.bLogCmd == false)
                {
                    if (Read(packSPICMDREG) !=null)
                    {
                        // The bytes are copied into the caller's existing array. Lengths match
                        // because this buffer was sized from it.
                        packSPICMDREG.values.CopyTo(packWrite.values, 0);
                    }
                }
                else
                {
                    // In logging mode the read is only recorded, and packWrite.values keep their
                    // earlier contents.
                    Settings.cmdInfo.AddCommand("GetBus", packSPICMDREG, 1, "MASTER", "SPI");
                }

                return (stat);
            }

            else if (a2bInterface == "SPI" && ePeriDevInterface == ADI_A2B_PERI_DEVICE_INTERFACE.SPI) //SPI
            {
                currentInterface = a2bInterface;
                //////////////////////////////////////////////////////////////
                //Reset's the cmd string with register address as data and deviceAddress as 0, address as 0
                A2bSdkPackage packSPICMDREG = new A2bSdkPackage();

                packSPICMDREG = new A2bSdkPackage();
                // Three bytes: 0x0D, the node/SS byte, then count minus one. Node byte 0x43 with
                // four data bytes gives 0x0D4303, placed above packWrite's own command bytes.
                uint cmdData = (uint)(0x0D0000 | (uint)spi_cmd_use << 8 | (uint)(packWrite.values.Length - 1));
                packSPICMDREG.deviceAddress = 0;
                packSPICMDREG.spiCmd = (uint)((uint)((cmdData) << (8 * packWrite.spiCmdWidth))) | packWrite.spiCmd;
                packSPICMDREG.spiCmdWidth = 3 + packWrite.spiCmdWidth;
                packSPICMDREG.address = packWrite.address;
                packSPICMDREG.AddrByteLength = packWrite.AddrByteLength;
                // Only the command and address go out here; the data comes back in the read below.
                packSPICMDREG.values = new byte[0];

                packSPICMDREG.UpdateMetaInfo(CmdString.SPIREGADDR_WRITE_CMD4SPI);
                packSPICMDREG.MetaInfo.ParamName = packSPICMDREG.GetCellName();
                packSPICMDREG.Protocol = A2bTransactProtocol.A2B_SPI;
                if (Settings.bLogCmd == false)
                {
                    stat = this.Write(packSPICMDREG);
                }
                else
                {
                    Settings.cmdInfo.AddCommand("SetBus", packSPICMDREG, 1, "MASTER", "SPI");
                }

                do
                {
                } while (A2BCheckSpiBusy(Settings, CmdString.I2CSPI_BUSYWAIT_CMD));

                packSPICMDREG = new A2bSdkPackage();
                // Continue Reading SPI_READ command
                packSPICMDREG.deviceAddress = 0;
                packSPICMDREG.spiCmdWidth = 1;
                // Opcode 0x0B reads values.Length bytes back into the new buffer.
                packSPICMDREG.spiCmd = 0x0B;
                packSPICMDREG.AddrByteLength = 0;
                packSPICMDREG.address = 0;
                packSPICMDREG.values = new byte[(packWrite.values.Length)];
                packSPICMDREG.UpdateMetaInfo(CmdString.SPIREGADDR_WRITE_CMD4SPI_RD);
                packSPICMDREG.UpdateMetaInfo(packWrite.GetCellName());
                packSPICMDREG.MetaInfo.ParamName = packSPICMDREG.GetCellName();
                packSPICMDREG.Protocol = A2bTransactProtocol.A2B_SPI;

                if (Settings.bLogCmd == false)
                {
                    if (Read(packSPICMDREG) != null)
                    {
                        packSPICMDREG.values.CopyTo(packWrite.values, 0);
                    }
                }
                else
                {
                    Settings.cmdInfo.AddCommand("GetBus", packSPICMDREG, 1, "MASTER", "SPI");
                }
                return (stat);
            }
            return (stat);
        }

        /// <summary>
        /// Writes one byte to one register at a one-byte register address and an 8-bit device
        /// address. With bisEval set it records a SetBus command labelled with CellName and returns
        /// true instead.
        /// </summary>
        public bool A2BWriteI2C(
           uint nI2CAddress,
           uint nRegAddr,
           byte nRegVal,
           string sParamName,
           string CellName)
        {
            A2bTransactMetaInfo metaInfo = new A2bTransactMetaInfo();
            metaInfo.ParamName = sParamName;
            metaInfo.NodeName = CellName;
            metaInfo.TransactType = A2bTransactionType.A2bTrx;
            metaInfo.NodeId = -1;

            A2bSdkPackage pack = new A2bSdkPackage();
            pack.deviceAddress = (int)nI2CAddress;
            pack.AddrByteLength = 1;
            pack.address = nRegAddr;
            pack.values = new byte[1];
            pack.values[0] = nRegVal;
            pack.UpdateMetaInfo(sParamName);
            if (tgtProps.bisEval == false)
            {
                return Write(pack, true);
            }
            exportImportServices.AddCmd("SetBus", pack, 1, CellName, ADI_A2B_PERI_DEVICE_INTERFACE.I2C.ToString());
            return true;
        }

        /// <summary>
        /// Same single-byte write, but the caller supplies the metadata, so the recorded command
        /// carries its node name.
        /// </summary>
        public bool A2BWriteI2C(
           uint nI2CAddress,
           uint nRegAddr,
           byte nRegVal,
           A2bTransactMetaInfo metaInfo)
        {
            A2bSdkPackage pack = new A2bSdkPackage(metaInfo);
            pack.deviceAddress = (int)nI2CAddress;
            pack.AddrByteLength = 1;
            pack.address = nRegAddr;
            pack.values = new byte[1];
            pack.values[0] = nRegVal;
            pack.UpdateMetaInfo(metaInfo.ParamName);
            if (tgtProps.bisEval == false)
            {
                return Write(pack, true);
            }
            exportImportServices.AddCmd("SetBus", pack, 1, metaInfo.NodeName, ADI_A2B_PERI_DEVICE_INTERFACE.I2C.ToString());
            return true;
        }        

        /// <summary>
        /// Reads one byte. On success nRegVal receives it. On failure false is returned and nRegVal
        /// keeps its input. With bisEval set the read is only recorded as GetBus and true is
        /// returned.
        /// </summary>
        public bool A2BReadI2C(
            uint nI2CAddress,
            uint nRegAddr,
            ref byte nRegVal,
            A2bTransactMetaInfo metaInfo)
        {            
            A2bSdkPackage pack = new A2bSdkPackage(metaInfo);
            pack.deviceAddress = (int)nI2CAddress;
            pack.AddrByteLength = 1;
            pack.address = nRegAddr;
            pack.values = new byte[1];
            pack.values[0] = nRegVal;
            pack.UpdateMetaInfo(metaInfo.ParamName);
            if (tgtProps.bisEval == false)
            {
                if (Read(pack) !=null)
                {
                    nRegVal = pack.values[0];
                    return true;
                }
                return false;
            }
            exportImportServices.AddCmd("GetBus", pack, 1, metaInfo.NodeName, ADI_A2B_PERI_DEVICE_INTERFACE.I2C.ToString());
            return true;
        }

        /// <summary>
        /// Writes an Spi Command to the hwCommAdapter i.e., USBi
        /// </summary>
        /// <param name="eType"></param>
        /// <param name="nNodeNum"></param>
        /// <param name="nRegAddr"></param>
        /// <param name="nRegVal"></param>
        /// <returns></returns>
        public bool A2BWriteSPI(
            ADI_A2B_NODE_TYPE eType,
            uint nNodeNum,
            uint nRegAddr,
            byte nRegVal,
            string sParamName,
            string CellName)
        {
            A2bSdkPackage pack = new A2bSdkPackage();
            pack.Protocol = A2bTransactProtocol.A2B_SPI;
            pack.deviceAddress = 0;
            pack.MetaInfo.ParamName = sParamName;
            //Write main node I2C address
            if (eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE)
            {
                // Main node: one-byte opcode 0x00, then the register byte and the value.
                pack.spiCmdWidth = 1;
                pack.spiCmd = 0x00;
                pack.AddrByteLength = 1;
                pack.address = nRegAddr & 0xFF;
                pack.values = new byte[1];
                pack.values[0] = nRegVal;
                pack.UpdateMetaInfo(sParamName);
            }
            else
            {
                // Sub node: two-byte command 0x0200 ORed with the node number, e.g. broadcast node
                // 0x80 gives 0x0280. The register is masked to its low byte.
                pack.spiCmdWidth = 2;
                pack.spiCmd = 0x0200 | nNodeNum;
                pack.AddrByteLength = 1;
                pack.address = (nRegAddr & 0xFF);
                pack.values = new byte[1];
                pack.values[0] = nRegVal;
                pack.UpdateMetaInfo(sParamName);
                // Waits for the busy bit to clear before each sub-node write. With bisEval set no
                // value is read back, nRegVal stays 0, and the loop ends after one pass.
                do
                {
                } while (A2BCheckSpiBusy(null, CmdString.I2CSPI_BUSYWAIT_CMD));
            }
            // Sends the framed write, or records it as SPI when bisEval is set.
            if (tgtProps.bisEval == false)
            {
                return Write(pack, true);
            }
            exportImportServices.AddCmd("SetBus", pack, 1, CellName, ADI_A2B_PERI_DEVICE_INTERFACE.SPI.ToString());
            return true;
        }

        /// <summary>
        /// Generic Read function with an optional overriding flag attribute
        /// </summary>
        /// <param name="eType"></param>
        /// <param name="nNodeNum"></param>
        /// <param name="nRegAddr"></param>
        /// <param name="nRegVal"></param>
        /// <param name="sParamName"></param>
        /// <param name="CellName"></param>
        /// <param name="Settings"></param>
        /// <returns></returns>
        public bool A2BReadSPI(
            ADI_A2B_NODE_TYPE eType,
            uint nNodeNum,
            uint nRegAddr,
            ref byte nRegVal,
            string sParamName,
            string CellName,
            a2bOpOverride Settings = null)
        {
            if (Settings == null)
            {
                Settings = new a2bOpOverride(tgtProps.bisEval, exportImportServices.commandInfo);
            }

            A2bSdkPackage packWrite = new A2bSdkPackage();
            packWrite.deviceAddress = 0;
            packWrite.Protocol = A2bTransactProtocol.A2B_SPI;
            A2bSdkPackageReturn ret = null;
            packWrite.MetaInfo.ParamName = sParamName;

            // Main node: opcode 0x01 with a two-byte address that puts the register in the high
            // byte, e.g. register 0xB1 becomes 0xB100. One byte is then read.
            if (eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE)
            {
                packWrite.spiCmdWidth = 1;
                packWrite.spiCmd = 0x01;
                packWrite.AddrByteLength = 2;
                packWrite.address = (nRegAddr << 8) | (0x00);
                packWrite.values = new byte[1];
                packWrite.values[0] = 0;
                packWrite.UpdateMetaInfo(sParamName);
                if (Settings.bLogCmd == false)
                {
                    ret = Read(packWrite);
                    if (ret != null)
                    {
                        nRegVal = packWrite.values[0];
                    }

                }
                else
                {
                    Settings.cmdInfo.AddCommand("GetBus", packWrite, 1, CellName, "SPI");
                }
            }
            else
            {
                packWrite.spiCmdWidth = 2;
                // Sub node: a two-byte 0xC000 | node command carries the register with no data.
                // After a busy wait, opcode 0x05 reads the byte.
                packWrite.spiCmd = 0xC000 | nNodeNum;
                packWrite.AddrByteLength = 1;
                packWrite.address = (byte)nRegAddr;
                packWrite.values = new byte[0];
                packWrite.UpdateMetaInfo(sParamName);
                if (Settings.bLogCmd == false)
                {
                    Write(packWrite);
                }
                else
                {
                    Settings.cmdInfo.AddCommand("SetBus", packWrite, 1, CellName, "SPI");
                }
                do
                {

                } while (A2BCheckSpiBusy(null, CmdString.I2CSPI_BUSYWAIT_CMD));
                //Spi_read_command - Continue Reading SPI_READ command
                packWrite.spiCmdWidth = 1;
                packWrite.spiCmd = 0x05;
                packWrite.AddrByteLength = 0;
                packWrite.address = 0;
                packWrite.values = new byte[1];
                packWrite.values[0] = 0;
                packWrite.UpdateMetaInfo(sParamName);
                if (Settings.bLogCmd == false)
                {
                    ret = Read(packWrite);
                    if (ret != null)
                    {
                        nRegVal = packWrite.values[0];                        
                    }
                }
                else
                {
                    Settings.cmdInfo.AddCommand("GetBus", packWrite, 1, CellName, "SPI");
                    return true;
                }
            }
            // True only when a read actually ran and returned data; otherwise nRegVal is
            // untouched.
            return (ret != null);
        }

        /// <summary>
        /// Writes one node register, over SPI or I2C depending on a2bInterface. Registers with bit
        /// 8 set, such as 0x1A3, are extended: register 0xE0 is set to 1 before the write and back
        /// to 0 after. Only the result of that final write is returned.
        /// </summary>
        public bool A2BWrite(
            ADI_A2B_NODE lclNode,
            uint DevAddr,
            uint nRegAddr,
            byte nRegVal)
        {
            string NodeName = GraphUtility.getNodeNameFromID(aA2BGraph, lclNode.nID, ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE);//NodeName is used only for logging otherwise is redundant
            string NodeAlias = GraphUtility.getNodeNameFromID(aA2BGraph, lclNode.nID, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE);

            string selectedNodeName = lclNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE ? NodeName : NodeAlias;

            // The register name for labels is taken from the full address, including bit 8.
            string CellName = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegName((int)nRegAddr);

            // Puts the adapter back on the network interface in case a host-local peripheral
            // changed it.
            currentInterface = a2bInterface;            

            A2bTransactMetaInfo metaInfo = new A2bTransactMetaInfo();
            // In metadata, main nodes are tagged -1 and sub nodes carry their ID.
            metaInfo.NodeId = (lclNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE ? -1 : lclNode.nID);
            metaInfo.NodeName = selectedNodeName;
            metaInfo.TransactType = A2bTransactionType.A2bTrx;

            if (a2bInterface == "SPI")
            {
                // A2BWriteSPI masks the register address to its low byte, so 0x1A3 goes out as
                // 0xA3 between the two 0xE0 writes.
                if ((nRegAddr & 0x100) != 0)//Extended register address read
                {
                    A2BWriteSPI(lclNode.eType, lclNode.nID, 0xE0, 0x01, "Blockadr - " + selectedNodeName + " 0x" + ((byte)0x01).ToString("x2"), selectedNodeName);
                    A2BWriteSPI(lclNode.eType, lclNode.nID, nRegAddr, nRegVal, CellName, selectedNodeName);
                    return A2BWriteSPI(lclNode.eType, lclNode.nID, 0xE0, 0x00, "Blockadr - " + selectedNodeName + " 0x" + ((byte)0x00).ToString("x2"), selectedNodeName);
                }
                else
                {
                    return A2BWriteSPI(lclNode.eType, lclNode.nID, nRegAddr, nRegVal, CellName, selectedNodeName);
                }
            }
            else
            {
                if ((nRegAddr & 0x100) != 0)//Extended register address read
                {
                    metaInfo.ParamName = "nREG_AD2425X_BLKADR";
                    // I2C path: the same 0xE0 bracketing, sent to DevAddr with the caller's
                    // metadata.
                    A2BWriteI2C(DevAddr, 0xE0, (byte)1, metaInfo);
                    metaInfo.ParamName = CellName;
                    A2BWriteI2C(DevAddr, nRegAddr, nRegVal, metaInfo);

                    metaInfo.ParamName = "nREG_AD2425X_BLKADR";
                    return A2BWriteI2C(DevAddr, 0xE0, (byte)0, "Blockadr - " + selectedNodeName + " 0x" + ((byte)0x00).ToString("x2"), selectedNodeName);
                }
                else
                {
                    metaInfo.ParamName = CellName;
                    return A2BWriteI2C(DevAddr, nRegAddr, nRegVal, metaInfo);
                }
            }
        }

        /// <summary>
        /// Writes to all the nodes in the graph with nOperation=1 positions
        /// </summary>
        /// <param name="lclNode"></param>
        /// <param name="DevAddr"></param>
        /// <param name="nRegAddr"></param>
        /// <param name="nRegVal"></param>
        /// <returns></returns>
        public bool A2BWriteBroadcast(
            ADI_A2B_NODE lclNode,
            uint DevAddr,
            uint nRegAddr,
            byte nRegVal)
        {
            string NodeName = GraphUtility.getNodeNameFromID(aA2BGraph, lclNode.nID, ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE);//NodeName is used only for logging otherwise is redundant
            string NodeAlias = GraphUtility.getNodeNameFromID(aA2BGraph, lclNode.nID, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE);

            string selectedNodeName = lclNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE ? NodeName : NodeAlias;

            // The label combines the register name, node name and value, e.g. register name, " -
            // ", node name and " 0x3f".
            string CellName = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegName((int)nRegAddr) + " - " + selectedNodeName + " 0x" + (nRegVal).ToString("x2");
            currentInterface = a2bInterface;
            if (a2bInterface == "SPI")
            {
                if ((nRegAddr & 0x100) != 0)//Extended register address read
                {
                    // SPI path: each write goes to sub-node number 0x80 instead of a specific
                    // node.
                    A2BWriteSPI(ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, 0x80, 0xE0, 0x01, "Blockadr - " + selectedNodeName + " 0x" + ((byte)0x01).ToString("x2"), selectedNodeName);
                    A2BWriteSPI(ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, 0x80, nRegAddr, nRegVal, CellName, selectedNodeName);
                    return A2BWriteSPI(ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, 0x80, 0xE0, 0x00, "Blockadr - " + selectedNodeName + " 0x" + ((byte)0x00).ToString("x2"), selectedNodeName);
                }
                else
                {
                    return A2BWriteSPI(ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, 0x80, nRegAddr, nRegVal, CellName, selectedNodeName);
                }
            }
            else
            {
                // I2C path: register 1 at DevAddr with its two low bits cleared gets 0x80 before
                // the write and 0x00 after, e.g. DevAddr 0xD3 becomes 0xD0. Only the last write's
                // result is returned.
                A2BWriteI2C(DevAddr & 0xFC, 0x01, 0x80, "FTDI Bus Addr - " + selectedNodeName + " 0x" + ((byte)0x80).ToString("x2"), selectedNodeName);
                if ((nRegAddr & 0x100) != 0)//Extended register address read
                {
                    A2BWriteI2C(DevAddr, 0xE0, (byte)1, "Blockadr - " + selectedNodeName + " 0x" + ((byte)0x01).ToString("x2"), selectedNodeName);
                    A2BWriteI2C(DevAddr, nRegAddr, nRegVal, CellName, selectedNodeName);
                    A2BWriteI2C(DevAddr, 0xE0, (byte)0, "Blockadr - " + selectedNodeName + " 0x" + ((byte)0x00).ToString("x2"), selectedNodeName);
                    return A2BWriteI2C(DevAddr & 0xFC, 0x01, 0x00, "FTDI Bus Addr - " + selectedNodeName + " 0x" + ((byte)0x00).ToString("x2"), selectedNodeName);
                }
                else
                {
                    A2BWriteI2C(DevAddr, nRegAddr, nRegVal, CellName, selectedNodeName);
                    return A2BWriteI2C(DevAddr & 0xFC, 0x01, 0x00, "FTDI Bus Addr - " + selectedNodeName + " 0x" + ((byte)0x00).ToString("x2"), selectedNodeName);
                }
            }
        }

        /// <summary>
        /// Same structure as A2BWrite. For extended registers, the read succeeds only when both the
        /// read and the BLKADR restore write do.
        /// </summary>
        public bool A2BRead(
            ADI_A2B_NODE lclNode,
            uint DevAddr,
            uint nRegAddr,
            ref byte nRegVal)
        {
            string NodeName = GraphUtility.getNodeNameFromID(aA2BGraph, lclNode.nID, ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE);//NodeName is used only for logging otherwise is redundant
            string NodeAlias = GraphUtility.getNodeNameFromID(aA2BGraph, lclNode.nID, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE);
            string selectedNodeName = lclNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE ? NodeName : NodeAlias;

            string CellName = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegName((int)nRegAddr);

            A2bTransactMetaInfo metaInfo = new A2bTransactMetaInfo();
            metaInfo.NodeId = (lclNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE ? -1 : lclNode.nID);
            metaInfo.NodeName = selectedNodeName;
            metaInfo.TransactType = A2bTransactionType.A2bTrx;

            currentInterface = a2bInterface;
            if (a2bInterface == "SPI")
            {
                // The read runs between the two 0xE0 writes and its result is kept in bRead, so
                // the restore write still happens when the read fails.
                if ((nRegAddr & 0x100) != 0)//Extended register address read
                {
                    A2BWriteSPI(lclNode.eType, lclNode.nID, 0xE0, 0x01, "Blockadr - " + selectedNodeName + " 0x" + ((byte)0x01).ToString("x2"), selectedNodeName);
                    bool bRead = A2BReadSPI(lclNode.eType, lclNode.nID, nRegAddr, ref nRegVal, CellName, selectedNodeName);
                    return A2BWriteSPI(lclNode.eType, lclNode.nID, 0xE0, 0x00, "Blockadr - " + selectedNodeName + " 0x" + ((byte)0x00).ToString("x2"), selectedNodeName) && bRead;
                }
                else
                {
                    return A2BReadSPI(lclNode.eType, lclNode.nID, nRegAddr, ref nRegVal, CellName, selectedNodeName);
                }
            }
            else
            {
                if ((nRegAddr & 0x100) != 0)//Extended register address read
                {

                    metaInfo.ParamName = "nREG_AD2425X_BLKADR";
                    A2BWriteI2C(DevAddr, 0xE0, (byte)1, metaInfo);
                    metaInfo.ParamName = CellName;
                    bool bRead = A2BReadI2C(DevAddr, nRegAddr, ref nRegVal, metaInfo);

                    metaInfo.ParamName = "nREG_AD2425X_BLKADR";
                    return
                    A2BWriteI2C(DevAddr, 0xE0, (byte)0, "Blockadr - " + selectedNodeName + " 0x" + ((byte)0x00).ToString("x2"), selectedNodeName) && bRead;
                }
                else
                {
                    metaInfo.ParamName = CellName;
                    return A2BReadI2C(DevAddr, nRegAddr, ref nRegVal, metaInfo);
                }
            }
        }

        /// <summary>
        /// Returns true while bit 0 of the status is set. The default method polls with SPI opcode
        /// 0x04, and the busy-wait method reads main node register 0xB1 directly. Callers loop on this.
        /// </summary>
        public bool A2BCheckSpiBusy(a2bOpOverride Settings = null, string method = "cmd")
        {
            byte nRegVal = 0;
            if (Settings == null)
            {
                Settings = new a2bOpOverride(tgtProps.bisEval, exportImportServices.commandInfo);
            }
            if (method == CmdString.I2CSPI_BUSYWAIT_CMD)
            {
                // Seeded with 0, as in the 0x04 branch: in logging mode, or when the read fails,
                // A2BReadSPI leaves it unchanged, and the callers' loops exit at once.
                nRegVal = 0;
                A2BReadSPI(ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE, 0, 0xB1,
                                        ref nRegVal, "I2CSPI_BUSYWAIT", "MASTER", Settings);
                // Bit 0 clear means not busy, e.g. 0x81 keeps callers waiting and 0x80 releases
                // them.
                if ((nRegVal & 0x01) != 1)
                {
                    return false;
                }
            }
            else
            {
                A2bSdkPackage packet = new A2bSdkPackage();
                packet.deviceAddress = 0;
                packet.Protocol = A2bTransactProtocol.A2B_SPI;
                packet.spiCmdWidth = 1;
                packet.spiCmd = 0x04;
                packet.AddrByteLength = 0;
                packet.address = 0;
                packet.values = new byte[1];
                packet.values[0] = 0;
                packet.UpdateMetaInfo(CmdString.I2CSPI_BUSYWAIT);
                packet.MetaInfo.ParamName = packet.GetCellName();
                // With bLogCmd set the poll is only recorded. nRegVal stays 0, so the method
                // reports not busy.
                if (Settings.bLogCmd == false)
                {
                    if (Read(packet)!=null)
                    {
                        nRegVal = packet.values[0];
                    }
                }
                else
                {
                    Settings.cmdInfo.AddCommand("GetBus", packet, 1, "MASTER", "SPI");
                }

                if ((nRegVal & 0x01) != 1)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Reads a control-port register with two-byte register addressing through CPReadSPI or
        /// CPReadI2C. The value comes back in a uint although one byte is read. Main nodes are
        /// labelled "MASTER", the text the SPI helper checks for to take its main-node path.
        /// </summary>
        public bool CPRegRead(
            ADI_A2B_NODE lclNode,
            uint DevAddr,
            uint nRegAddr,
            ref uint nRegVal,
            string sParamName)
        {
            string NodeName = GraphUtility.getNodeNameFromID(aA2BGraph, lclNode.nID, ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE);
            string NodeAlias = GraphUtility.getNodeNameFromID(aA2BGraph, lclNode.nID, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE);

            string selectedNodeName = lclNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE ? "MASTER" : NodeAlias;

            currentInterface = a2bInterface;
            if (a2bInterface == "SPI")
            {
                return CPReadSPI(lclNode, DevAddr, nRegAddr, ref nRegVal, sParamName, selectedNodeName);
            }
            else
            {
                return CPReadI2C(lclNode, DevAddr, nRegAddr, ref nRegVal, sParamName, selectedNodeName);
            }
        }

        /// <summary>
        /// Write counterpart of CPRegRead, with the same "MASTER" routing label for main nodes.
        /// </summary>
        public bool CPRegWrite(
            ADI_A2B_NODE lclNode,
            uint DevAddr,
            uint nRegAddr,
            ref uint nRegVal,
            string sParamName)
        {
            string NodeName = GraphUtility.getNodeNameFromID(aA2BGraph, lclNode.nID, ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE);
            string NodeAlias = GraphUtility.getNodeNameFromID(aA2BGraph, lclNode.nID, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE);

            string selectedNodeName = lclNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE ? "MASTER" : NodeAlias;

            currentInterface = a2bInterface;
            if (a2bInterface == "SPI")
            {
                return CPWriteSPI(lclNode, DevAddr, nRegAddr, ref nRegVal, sParamName, selectedNodeName);
            }
            else
            {
                return CPWriteI2C(lclNode, DevAddr, nRegAddr, ref nRegVal, sParamName, selectedNodeName);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="lclNode"></param>
        /// <param name="nI2CAddress"></param>
        /// <param name="nRegAddr"></param>
        /// <param name="nRegVal"></param>
        /// <param name="sParamName"></param>
        /// <param name="CellName"></param>
        /// <returns></returns>
        public bool CPReadI2C(
            ADI_A2B_NODE lclNode,
            uint nI2CAddress,
            uint nRegAddr,
            ref uint nRegVal,
            string sParamName,
            string CellName)
        {
            // One-byte read at a two-byte register address, e.g. 0x1234, from nI2CAddress.
            A2bSdkPackage pack = new A2bSdkPackage();

            pack.deviceAddress = (int)nI2CAddress;
            pack.AddrByteLength = 2;
            pack.address = nRegAddr;
            pack.values = new byte[1];
            pack.UpdateMetaInfo(sParamName);

            // Pauses 20 ms before every read, so each call pays this delay.
            System.Threading.Thread.Sleep(20);

            A2bSdkPackageReturn ret = Read(pack);
            nRegVal = pack.values[0];

            if (ret != null)
            {
                nRegVal = pack.values[0];
                return true;
            }
            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="lclNode"></param>
        /// <param name="nI2CAddress"></param>
        /// <param name="nRegAddr"></param>
        /// <param name="nRegVal"></param>
        /// <param name="sParamName"></param>
        /// <param name="CellName"></param>
        /// <returns></returns>
        public bool CPReadSPI(
            ADI_A2B_NODE lclNode,
            uint nI2CAddress,
            uint nRegAddr,
            ref uint nRegVal,
            string sParamName,
            string CellName)
        {
            bool stat = false;
            A2bSdkPackage pack = new A2bSdkPackage();

            // Main-node control port: deviceAddress 6 and two steps, a write carrying the register
            // address, then a read.
            if (CellName.Contains("MASTER"))
            {
                pack.deviceAddress = 6;
                pack.AddrByteLength = 2;
                // Address word 0x100 ORed with the high register byte; data is the low byte then
                // 0. Register 0x1234 gives address 0x112 and data {0x34, 0x00}.
                pack.address = 0x100 | (((nRegAddr & 0xFF00) >> 8));
                pack.values = new byte[2];
                pack.values[0] = (byte)(nRegAddr & 0xFF);
                pack.values[1] = 0;

                System.Threading.Thread.Sleep(20);

                pack.UpdateMetaInfo(sParamName);
                stat = Write(pack);

                pack.spiCmdWidth = 1;
                pack.spiCmd = 0x00;
                pack.AddrByteLength = 2;
                // Read step: opcode 0x00, address 0x0200, one byte returned.
                pack.address = 0x0200;
                pack.values = new byte[1];
                pack.values[0] = 0;

                // Returns true when this read succeeds. A failed read falls through and returns
                // the status of the write above.
                if (Read(pack) != null)
                {
                    nRegVal = (UInt32)pack.values[0];
                    return true;
                }
            }
            else
            {

                // Sub-node control port: the address is routed to the sub node over SPI, then read
                // through the SPI-to-I2C path of A2BPeriRead.
                stat = CPWritePrep(lclNode, ref nI2CAddress, lclNode.nID);
                pack.deviceAddress = 0;
                pack.AddrByteLength = 2;
                pack.address = nRegAddr;
                pack.values = new byte[1];
                pack.values[0] = 0;
                pack.spiCmdWidth = 1;
                pack.UpdateMetaInfo(sParamName);
                stat = A2BPeriRead(pack, ADI_A2B_PERI_DEVICE_INTERFACE.I2C, lclNode.nID);

                // Takes whatever the buffer holds. On failure that is the 0 it was filled with.
                nRegVal = pack.values[0];
            }
            return stat;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="lclNode"></param>
        /// <param name="nI2CAddress"></param>
        /// <param name="nRegAddr"></param>
        /// <param name="nRegVal"></param>
        /// <param name="sParamName"></param>
        /// <param name="CellName"></param>
        /// <returns></returns>
        public bool CPWriteI2C(
            ADI_A2B_NODE lclNode,
            uint nI2CAddress,
            uint nRegAddr,
            ref uint nRegVal,
            string sParamName,
            string CellName)
        {
            // One-byte write at a two-byte register address. The value is cut to its low byte,
            // e.g. 0x1FF sends 0xFF.
            A2bSdkPackage pack = new A2bSdkPackage();

            pack.deviceAddress = (int)nI2CAddress;
            pack.AddrByteLength = 2;
            pack.address = nRegAddr;
            pack.values = new byte[1];
            pack.values[0] = (byte)nRegVal;
            pack.UpdateMetaInfo(sParamName);

            return Write(pack);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="lclNode"></param>
        /// <param name="nI2CAddress"></param>
        /// <param name="nRegAddr"></param>
        /// <param name="nRegVal"></param>
        /// <param name="sParamName"></param>
        /// <param name="CellName"></param>
        /// <returns></returns>
        public bool CPWriteSPI(
            ADI_A2B_NODE lclNode,
            uint nI2CAddress,
            uint nRegAddr,
            ref uint nRegVal,
            string sParamName,
            string CellName)
        {
            bool stat = false;
            A2bSdkPackage pack = new A2bSdkPackage();
            // The node's policy name labels the recorded command when bisEval is set.
            string NodeAlias = lclNode.Policy.NodeName;

            //Main Node CP -  SPI_TO_SPI
            //spiCmd - used, AddrByteLength, address, values[0]
            if (CellName.Contains("MASTER"))
            {
                pack.deviceAddress = 6;
                pack.AddrByteLength = 3;
                // Equals nRegAddr & 0xFFFF, sent as a three-byte address with deviceAddress 6, so
                // 0x1234 stays 0x1234.
                pack.address = 0 | ((nRegAddr & 0xFF00) >> 8) << 8 | nRegAddr & 0xFF;
                pack.values = new byte[1];
                pack.values[0] = (byte)nRegVal;
                pack.UpdateMetaInfo(sParamName);
                System.Threading.Thread.Sleep(20);
                stat = Write(pack);
            }
            //Child Node CP - SPI_TO_I2C
            //spiCmd - not used, AddrByteLength, address, values[0]
            else
            {
                // Sub node: the address is routed over SPI, then the value is written through
                // A2BPeriWrite's SPI-to-I2C framing.
                stat = CPWritePrep(lclNode, ref nI2CAddress, lclNode.nID);
                pack.deviceAddress = 0;
                pack.spiCmdWidth = 1;
                pack.AddrByteLength = 2;
                pack.address = nRegAddr;
                pack.values = new byte[1];
                pack.values[0] = (byte)nRegVal;
                pack.UpdateMetaInfo(sParamName);
                stat = A2BPeriWrite(pack, ADI_A2B_PERI_DEVICE_INTERFACE.I2C, lclNode.nID);
                nRegVal = pack.values[0];
            }
            // With bisEval set, the final package is also recorded, labelled with the node's
            // policy name and the current interface.
            if (tgtProps.bisEval == true)
            {
                exportImportServices.AddCmd("SetBus", pack, 1, NodeAlias, currentInterface);
            }
            return stat;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="eType"></param>
        /// <param name="nID"></param>
        /// <param name="DevAddr"></param>
        /// <param name="nRegAddr"></param>
        /// <param name="nRegVal"></param>
        /// <returns></returns>
        public bool A2BWrite(
          ADI_A2B_NODE_TYPE eType,
          ushort nID,
          uint DevAddr,
          uint nRegAddr,
          byte nRegVal)
        {
            // Resolves the node from the graph by type and full ID, then delegates.
            ADI_A2B_NODE lclNode = GraphUtility.adi_a2bGetNode(aA2BGraph, eType, nID);
            return A2BWrite(lclNode, DevAddr, nRegAddr, nRegVal);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="eType"></param>
        /// <param name="nID"></param>
        /// <param name="DevAddr"></param>
        /// <param name="nRegAddr"></param>
        /// <param name="nRegVal"></param>
        /// <returns></returns>
        public bool A2BRead(
          ADI_A2B_NODE_TYPE eType,
          ushort nID,
          uint DevAddr,
          uint nRegAddr,
          ref byte nRegVal)
        {
            // Same lookup as the write overload above, then delegates to the node-based read.
            ADI_A2B_NODE lclNode = GraphUtility.adi_a2bGetNode(aA2BGraph, eType, nID);
            return A2BRead(lclNode, DevAddr, nRegAddr, ref nRegVal);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sProgrmgFileName"></param>
        /// <param name="nPeripheralI2CAddr"></param>
        /// <param name="sPeripheralName"></param>
        /// <param name="nNodenum"></param>
        /// <param name="eInterface"></param>
        /// <param name="ss"></param>
        /// <returns></returns>
        public bool ProgramPeripheral(
            string sProgrmgFileName,
            uint nPeripheralI2CAddr,
            string sPeripheralName,
            A2bSdkEvents sdkEvents,
            int nNodenum = -1,
            ADI_A2B_PERI_DEVICE_INTERFACE eInterface = ADI_A2B_PERI_DEVICE_INTERFACE.I2C,
            ADI_A2B_PERI_PRM_MODE prgmode = ADI_A2B_PERI_PRM_MODE.ATOMIC, byte ss = 0)
        {
            // Parses a configuration file, turns it into commands for the current route and runs
            // or records them in order, stopping at the first failure. A parse failure leaves stat
            // false, so no command runs.
            bool stat = true;
            ROMGenerate xmlROMimage = new ROMGenerate();
            // The parser receives the unshifted peripheral address.
            stat = ReadConfigFile(sProgrmgFileName, nPeripheralI2CAddr, sPeripheralName, eInterface.ToString(), ref xmlROMimage, sdkEvents);

            A2bTransactMetaInfo metaInfo = new A2bTransactMetaInfo();
            // nNodenum -1 marks a host-local device, which changes how the command list is built.
            metaInfo.NodeId = nNodenum;
            metaInfo.PeriDevName = sPeripheralName;

            if (stat)
            {                
                // The list builder receives the address shifted to 8-bit form, e.g. 0x34 becomes
                // 0x68.
                foreach (ROMGenerate.ROMInfo.CommandInfo cmd in GetInterfaceSpecificCmdList(xmlROMimage, (nPeripheralI2CAddr << 1), nNodenum, sdkEvents, prgmode, ss).Commands)
                {
                    stat = GenerateCmdLstAndPgmPeripheral(cmd, sPeripheralName, nNodenum, metaInfo);
                    if (stat == false)
                    {
                        break;
                    }
                }
            }            
            return stat;
        }

        /// <summary>
        /// Finds file type and calls appropriate read function
        /// </summary>
        /// <param name="sProgrmgFileName"></param>
        /// <param name="nPeripheralI2CAddr"></param>
        /// <param name="sPeripheralName"></param>
        /// <param name="einterface"></param>
        /// <param name="xmlROMimage"></param>        
        /// <returns></returns>
        public bool ReadConfigFile(string sProgrmgFileName, uint nPeripheralI2CAddr, string sPeripheralName, string einterface, ref ROMGenerate xmlROMimage, A2bSdkEvents sdkEvents)
        {
            bool stat = false;
            FileInfo finfo = new FileInfo(sProgrmgFileName);
            string dataFilePath = finfo.FullName;
            // The extension check ignores case. Any extension other than .XML or .CSV leaves stat
            // false and parses nothing.
            string sExtn = finfo.Extension.ToUpper();
            // Only the XML reader can clear this flag, so CSV files never trigger the prompt
            // below.
            bool bDataChannel = true;
            if (sExtn == ".XML")
            {                
                //Python readroutine modifies Reg address based on Interface. so this readfile routine is also modified accordingly
                stat = xmlROMimage.ReadXmlFile(finfo.FullName, nPeripheralI2CAddr, ref bDataChannel, sdkEvents, einterface, false);
            }
            else if (sExtn == ".CSV")
            {
                stat = xmlROMimage.ReadCsvFile(dataFilePath, nPeripheralI2CAddr, sdkEvents);
            }

            // When the USBi workaround is active and the XML reader cleared bDataChannel, the user
            // decides. Yes turns the workaround off and continues. No returns false. Any other
            // answer returns the parse result.
            if (CheckForUsbiWorkaround() && !bDataChannel)
            {
                DialogResult dlgRes = DialogResult.Cancel;
                dlgRes = MessageBox.Show("Additional Configuration in Configuration File " + sPeripheralName + ", continue with programming in next cycle?", "Platform Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, sdkEvents);
                if (dlgRes == DialogResult.Yes)
                {
                    EnableUsbiWorkaround(false);
                }
                else if (dlgRes == DialogResult.No)
                {
                    return false;
                }
            }
            return stat;
        }

   

        /// <summary>
        /// 
        /// </summary>
        /// <param name="xmlROMimage"></param>
        /// <param name="nPeripheralI2CAddr"></param>
        /// <param name="ss"></param>
        /// <param name="prmMode"></param>
        /// <returns></returns>        
        public ROMGenerate.ROMInfo GetInterfaceSpecificCmdList(ROMGenerate xmlROMimage, uint nPeripheralI2CAddr, int nNodenum, A2bSdkEvents sdkEvents, ADI_A2B_PERI_PRM_MODE prmMode = ADI_A2B_PERI_PRM_MODE.ATOMIC, byte ss = 0)
        {
            // Filter List of commands to valid special commands only
            ROMGenerate.ROMInfo pgCmd = new ROMGenerate.ROMInfo();

            // Each raw command goes to the first case that matches: SPI network with an I2C
            // command on a node, SPI network with an SPI command on a node, a host-local node
            // (-1), or I2C network with an I2C command on a node. Commands that match none of
            // these, such as an SPI command on an I2C network for a node, are dropped.
            foreach (var item in xmlROMimage.Filvals)
            {
                foreach (ROMGenerate.ROMInfo.CommandInfo rawCmd in ((ROMGenerate.ROMInfo)item).Commands)
                {

                    if ((a2bInterface == "SPI") && rawCmd.CommInterface == "I2C" && nNodenum >= 0)
                    {
                        switch (rawCmd.Command)
                        {
                            case "Write":
                                List<ROMGenerate.ROMInfo.CommandInfo> SubRdCommands = new List<ROMGenerate.ROMInfo.CommandInfo>();
                                // Writes are split into SPI-to-I2C subcommands of at most 32
                                // bytes, with the node number as the command's low byte.
                                List<ROMGenerate.ROMInfo.CommandInfo> subCmds = GenerateSpiSubCmds(rawCmd, (byte)nNodenum, ADI_A2B_PERI_PRM_MODE.SPI_TO_I2C, sdkEvents);
                                foreach (ROMGenerate.ROMInfo.CommandInfo ChCmd in subCmds)
                                {
                                    pgCmd.Commands.Add(ChCmd);
                                }
                                break;
                            case "Delay":
                                // Delays pass through unchanged.
                                pgCmd.Commands.Add(rawCmd);
                                break;
                            case "Read":
                                {
                                    A2bSdkPackage pack = new A2bSdkPackage();
                                    pack.deviceAddress = (int)rawCmd.I2CAddress;
                                    pack.AddrByteLength = rawCmd.AddressWidth;
                                    pack.address = rawCmd.Address;
                                    // The buffer holds DataWidth bytes per item, e.g. ByteLength
                                    // 5, AddressWidth 1 and DataWidth 2 give 8 bytes.
                                    pack.values = new byte[rawCmd.DataWidth * (rawCmd.ByteLength - rawCmd.AddressWidth)];
                                    pack.UpdateMetaInfo(rawCmd.ParamName);
                                    pack.spiCmd = rawCmd.SpiCmd.GetCmdValue(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY);
                                    pack.spiCmdWidth = (int)rawCmd.SpiCmd.GetCmdWidth(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY);
                                    // The read is not run here. pgCmd is given as the override's
                                    // command sink, so when that override logs, A2BPeriRead
                                    // appends its write, poll and read steps to the list being
                                    // built.
                                    a2bOpOverride local_override = new a2bOpOverride(true, pgCmd);
                                    A2BPeriRead(pack, ADI_A2B_PERI_DEVICE_INTERFACE.I2C, (uint)nNodenum, 0, ADI_A2B_PERI_PRM_MODE.ATOMIC, local_override);
                                    break;
                                }
                            default:
                                break;
                        }
                    }
                    else if ((a2bInterface == "SPI") && rawCmd.CommInterface == "SPI" && nNodenum >= 0)
                    {
                        switch (rawCmd.Command)
                        {
                            case "Write":

                                List<ROMGenerate.ROMInfo.CommandInfo> SubRdCommands = new List<ROMGenerate.ROMInfo.CommandInfo>();
                                // Node/SS packing as in A2BPeriWrite, e.g. node 3 with ss 1 gives
                                // 0x43.
                                byte spi_cmd_use = (byte)((nNodenum & 0x0F) | (ss << 6));
                                List<ROMGenerate.ROMInfo.CommandInfo> subCmds = GenerateSpiSubCmds(rawCmd, spi_cmd_use, prmMode, sdkEvents);
                                foreach (ROMGenerate.ROMInfo.CommandInfo ChCmd in subCmds)
                                {
                                    pgCmd.Commands.Add(ChCmd);
                                }
                                break;
                            case "Delay":
                                pgCmd.Commands.Add(rawCmd);
                                break;
                            case "Read":
                                {
                                    
                                    A2bSdkPackage pack = new A2bSdkPackage();
                                    pack.deviceAddress = (int)rawCmd.I2CAddress;
                                    pack.AddrByteLength = rawCmd.AddressWidth;
                                    pack.address = rawCmd.Address;
                                    pack.values = new byte[rawCmd.DataWidth * (rawCmd.ByteLength - rawCmd.AddressWidth)];
                                    pack.UpdateMetaInfo(rawCmd.ParamName);
                                    pack.spiCmd = rawCmd.SpiCmd.GetCmdValue(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY);
                                    pack.spiCmdWidth = (int)rawCmd.SpiCmd.GetCmdWidth(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY);
                                    a2bOpOverride local_override = new a2bOpOverride(true, pgCmd);
                                    A2BPeriRead(pack, ADI_A2B_PERI_DEVICE_INTERFACE.SPI, (uint)nNodenum, 0, ADI_A2B_PERI_PRM_MODE.ATOMIC, local_override);
                                    break;
                                }
                            default:
                                break;
                        }
                    }
                    else if ((nNodenum == -1))
                    {
                        // Host-local commands keep their own address, shifted to 8-bit form. The
                        // command object is changed in place, so the loaded image holds the
                        // shifted value afterwards.
                        rawCmd.I2CAddress = rawCmd.I2CAddress << 1;
                        pgCmd.Commands.Add(rawCmd);
                    }
                    else if ((a2bInterface == "I2C") && rawCmd.CommInterface == "I2C" && nNodenum >= 0)
                    {
                        // Node commands on an I2C network are redirected to the address the caller
                        // passed, already in 8-bit form.
                        rawCmd.I2CAddress = (uint)nPeripheralI2CAddr;
                        pgCmd.Commands.Add(rawCmd);
                    }

                }

            }
            return pgCmd;
        }

        /// <summary>
        /// Generates command list that are programmed to peripheral
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="sPeripheralName"></param>
        /// <param name="nNodenum"></param>
        /// <param name="metaInfo"></param>  
        /// <returns></returns>
        public bool GenerateCmdLstAndPgmPeripheral(ROMGenerate.ROMInfo.CommandInfo cmd, string sPeripheralName, int nNodenum, A2bTransactMetaInfo metaInfo)
        {
            bool stat = true;
            // Every command is labelled with the peripheral name, whether it is recorded or sent.
            cmd.CellName = sPeripheralName;
            if (tgtProps.bisEval == true)
            {
                // Undoes the left shift applied while building the list, e.g. 0xD2 back to 0x69,
                // so recorded commands hold 7-bit addresses.
                cmd.I2CAddress = cmd.I2CAddress >> 1;
                exportImportServices.AddCmd(cmd);
            }
            else
            {
                string formated_data = "";
                // Runs the command now. Its result decides whether ProgramPeripheral goes on to
                // the next one.
                stat = ProgramPeripheralXMLCommand(cmd, out formated_data, metaInfo);

                // On SPI networks, each node command is followed by up to 256 busy polls, ending
                // early once the busy bit is clear. Polling does not change stat.
                if (nNodenum != -1 && a2bInterface == "SPI")
                {
                    uint ii = 0;
                    do
                    {
                        if (!A2BCheckSpiBusy(null, CmdString.I2CSPI_BUSYWAIT_CMD))
                        {
                            break;
                        }
                    } while ((ii++) < 255);
                }
            }

            return stat;
        }

        /// <summary>
        /// Generate spi case SUB - commands for atomic transaction write/read. 
        /// Single command is split into multiple subcommands based on mode.
        /// Atomic - single subcommand.
        /// Bulk - multiple subcommands based on the transfer limit.
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="nodeinfo"></param>
        /// <param name="prmMode"></param>
        /// <returns> List of subcommands. In case of write expects fill all bytes to BulkWriteMaxLen - 3 - DeviceAddress, 1 - Address width, 1 - Node Info, 1 - Address </returns>
        public List<ROMGenerate.ROMInfo.CommandInfo> GenerateSpiSubCmds(ROMGenerate.ROMInfo.CommandInfo cmd, byte nodeinfo, ADI_A2B_PERI_PRM_MODE prmMode, A2bSdkEvents sdkEvents)
        {
            List<ROMGenerate.ROMInfo.CommandInfo> ltRdCommands = new List<ROMGenerate.ROMInfo.CommandInfo>();
            uint max_data_per_cmd = 0;
            uint num_wr_trans = 0;
            uint remaining_data_per_cmd = 0, dt_idx, cmd_idx;
            string[] str_vals = new string[0];
            string values = cmd.Data;
            uint subCmd_data_length = 0;
            // Every mode below overwrites this limit, so 32 is never used as is.
            uint bulkWriteMaxLen = 32; //32-> SPI USBi I2C // 256-> SPI - MPSSE;
            byte dblWordByte = 2;
            bool b_useDblWord = false;
            uint _a2bSpiDevCmd = 0;
            int a2bSpiCmdWidth = (int)dblWordByte;

            // The mode sets the byte limit, whether the peripheral's own SPI command is kept
            // (b_useDblWord), the command template and its byte width.
            switch (prmMode)
            {
                case ADI_A2B_PERI_PRM_MODE.ATOMIC:
                    bulkWriteMaxLen = 256;
                    b_useDblWord = true;
                    // Atomic template: 0x0C00 ORed with the node byte, two bytes wide. Node byte
                    // 0x43 gives 0x0C43.
                    _a2bSpiDevCmd = (UInt32)(0x0C00 | (Int32)nodeinfo );
                    a2bSpiCmdWidth = (int)dblWordByte;
                    break;
                case ADI_A2B_PERI_PRM_MODE.BULK:
                    bulkWriteMaxLen = 256;
                    b_useDblWord = true;
                    // Bulk template: 0x06 and the node byte, with a length byte added for each
                    // subcommand below. Three bytes wide.
                    _a2bSpiDevCmd = (UInt32)(0x060000L | (nodeinfo << 8) | 0x000000L);
                    a2bSpiCmdWidth = 3;
                    break;
                case ADI_A2B_PERI_PRM_MODE.FULL_DUPLEX_CMD:
                    bulkWriteMaxLen = 256;
                    b_useDblWord = true;
                    _a2bSpiDevCmd = (UInt32)(0x090000L | (nodeinfo << 8) | 0x000000L);
                    a2bSpiCmdWidth = 3;
                    break;
                case ADI_A2B_PERI_PRM_MODE.SPI_TO_I2C:
                    {
                        bulkWriteMaxLen = 32;
                        // SPI-to-I2C keeps the 32-byte limit and drops the peripheral's own SPI
                        // command.
                        _a2bSpiDevCmd = (UInt32)(0x0700 | nodeinfo);     // node address high and device address high
                        b_useDblWord = false;
                        a2bSpiCmdWidth = (int)dblWordByte;
                        break;
                    }
                default:
                    {
                        // Other modes use a 256-byte limit, no own command, template 0 and width
                        // 2.
                        bulkWriteMaxLen = 256;
                        break;
                    }
            }
            try
            {
                int _a2bSpicmdLnth;
                if (b_useDblWord)
                {
                    // Header bytes counted against the limit are the address plus the kept
                    // command. AddressWidth 1 with SpiCmdWidth 0 leaves (256 - 1) / 1 = 255 data
                    // items.
                    _a2bSpicmdLnth = cmd.AddressWidth + cmd.SpiCmdWidth;
                    max_data_per_cmd = (uint)((bulkWriteMaxLen - _a2bSpicmdLnth) / cmd.DataWidth);
                }
                else
                {
                    // Without the own command only the address counts, so an SPI-to-I2C subcommand
                    // holds (32 - 1) / 1 = 31 one-byte items.
                    _a2bSpicmdLnth = 0 + cmd.AddressWidth;
                    max_data_per_cmd = (uint)((bulkWriteMaxLen - _a2bSpicmdLnth) / cmd.DataWidth);
                }

                // A zero increment is treated as one item per address step.
                if (cmd.AddressIncrement == 0)
                {
                    cmd.AddressIncrement = (uint)cmd.DataWidth;
                }

                uint numAddrPerWr = (uint)(cmd.AddressIncrement / cmd.DataWidth);
                // The per-subcommand count is rounded down to a multiple of numAddrPerWr, e.g. 127
                // items with numAddrPerWr 2 gives 126.
                uint remainder = max_data_per_cmd % numAddrPerWr;
                // Data tokens may be separated by spaces or commas. Empty tokens are dropped.
                str_vals = values.Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);

                subCmd_data_length = max_data_per_cmd - remainder;

                var cmd_data_length = (cmd.ByteLength - cmd.AddressWidth);

                // Full subcommands and leftover items, e.g. 600 items at 255 per subcommand give 2
                // full ones and 90 left over.
                num_wr_trans = (uint)cmd_data_length / subCmd_data_length;
                remaining_data_per_cmd = (uint)cmd_data_length % subCmd_data_length;

                // How far the address moves per subcommand. At one item per address step, 255
                // items move it by 255.
                var addrDataFrameratio = subCmd_data_length / numAddrPerWr;

                //Splits command with data bulk to multiple subcommands
                for (dt_idx = 0; dt_idx < num_wr_trans; dt_idx++)
                {
                    ROMGenerate.ROMInfo.CommandInfo ChCmd = new ROMGenerate.ROMInfo.CommandInfo(null);
                    copyCmdMembrsToSubCmdMembrs(ref cmd, ref ChCmd, subCmd_data_length, a2bSpiCmdWidth, b_useDblWord);
                    // Subcommand addresses follow on from the original: base, base+255 and
                    // base+510 in the example above.
                    ChCmd.Address = (uint)(cmd.Address + dt_idx * addrDataFrameratio);
                    var a2bSpiDevCmd_local = _a2bSpiDevCmd;
                    if (prmMode == ADI_A2B_PERI_PRM_MODE.BULK || prmMode == ADI_A2B_PERI_PRM_MODE.FULL_DUPLEX_CMD)
                    {
                        // Bulk and full-duplex templates get their length byte: data bytes plus
                        // header bytes minus one, e.g. 255 + 1 - 1 = 255, so node byte 0x43 gives
                        // 0x0643FF.
                        a2bSpiDevCmd_local += (UInt32)(subCmd_data_length * cmd.DataWidth + _a2bSpicmdLnth - 1);
                    }
                    if (b_useDblWord) //Set SPI CMD for USB interface
                    {
                        // When the peripheral's own SPI command is kept, it is copied as the
                        // custom part of the subcommand's command.
                        ChCmd.SpiCmd.SetCmdValue(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY, cmd.SpiCmd.GetCmdValue(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY));
                        ChCmd.SpiCmd.SetCmdWidth(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY, cmd.SpiCmd.GetCmdWidth(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY));
                    }
                    //Set SPI CMD for Embedded- CMD is not Used, this field is used instead internally in SDK as a part of value/data                
                    ChCmd.SpiCmd.SetCmdValue(ADI_A2B_SPICMD_TYPE.CMD_TYPE_A2B_ONLY, a2bSpiDevCmd_local);
                    ChCmd.SpiCmd.SetCmdWidth(ADI_A2B_SPICMD_TYPE.CMD_TYPE_A2B_ONLY, (uint)a2bSpiCmdWidth);

                    for (cmd_idx = 0; cmd_idx < subCmd_data_length; cmd_idx++)
                    {
                        // Takes tokens from dt_idx*len through dt_idx*len+len-1, each followed by
                        // a space.
                        ChCmd.Data += str_vals[(uint)(dt_idx * subCmd_data_length) + cmd_idx].ToString();
                        ChCmd.Data += " ";
                    }
                    ltRdCommands.Add(ChCmd);
                }
                // A final, shorter subcommand carries the leftover items at the next address in
                // the sequence.
                if (remaining_data_per_cmd != 0)
                {
                    ROMGenerate.ROMInfo.CommandInfo ChCmd = new ROMGenerate.ROMInfo.CommandInfo(null);
                    copyCmdMembrsToSubCmdMembrs(ref cmd, ref ChCmd, remaining_data_per_cmd, a2bSpiCmdWidth, b_useDblWord);
                    ChCmd.Address = (uint)(cmd.Address + dt_idx * addrDataFrameratio);
                    var a2bSpiDevCmd_local = _a2bSpiDevCmd;
                    if (prmMode == ADI_A2B_PERI_PRM_MODE.BULK || prmMode == ADI_A2B_PERI_PRM_MODE.FULL_DUPLEX_CMD)
                    {
                        a2bSpiDevCmd_local += (UInt32)(remaining_data_per_cmd * cmd.DataWidth + _a2bSpicmdLnth - 1);
                    }
                    if (b_useDblWord) //Set SPI CMD for USB interface
                    {
                        ChCmd.SpiCmd.SetCmdValue(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY, cmd.SpiCmd.GetCmdValue(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY));
                        ChCmd.SpiCmd.SetCmdWidth(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY, cmd.SpiCmd.GetCmdWidth(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY));
                    }
                    //Set SPI CMD for Embedded- CMD is not Used, this field is used instead internally in SDK as a part of value/data                
                    ChCmd.SpiCmd.SetCmdValue(ADI_A2B_SPICMD_TYPE.CMD_TYPE_A2B_ONLY, a2bSpiDevCmd_local);
                    ChCmd.SpiCmd.SetCmdWidth(ADI_A2B_SPICMD_TYPE.CMD_TYPE_A2B_ONLY, (uint)a2bSpiCmdWidth);

                    for (cmd_idx = 0; cmd_idx < remaining_data_per_cmd; cmd_idx++)
                    {
                        uint reqIndex = num_wr_trans * subCmd_data_length + cmd_idx;
                        if (str_vals.Length <= reqIndex)
                        {
                            MessageBox.Show("Review Configuration Data", sdkEvents);
                        }
                        ChCmd.Data += str_vals[(uint)(num_wr_trans * subCmd_data_length) + cmd_idx].ToString();
                        ChCmd.Data += " ";
                    }
                    ltRdCommands.Add(ChCmd);
                }
            }
            catch
            {

            }
            // Any exception inside the try, such as a zero DataWidth dividing by zero or data with
            // fewer tokens than ByteLength implies, ends the splitting. The subcommands built so
            // far are returned.
            return ltRdCommands;
        }

        /// <summary>
        /// Copies the shape of cmd into subCmd for a subcommand holding dataOffsetInBytes data
        /// items. The caller sets the address, data and SPI command values afterwards.
        /// </summary>
        public void copyCmdMembrsToSubCmdMembrs(ref ROMGenerate.ROMInfo.CommandInfo cmd, ref ROMGenerate.ROMInfo.CommandInfo subCmd, 
            uint dataOffsetInBytes, int A2bSpiCmdWidth, bool useSpiCmd)
        {
            subCmd.Command = cmd.Command;
            subCmd.I2CAddress = 0;
            subCmd.DataWidth = cmd.DataWidth;
            subCmd.PageBytes = cmd.PageBytes;
            subCmd.CellName = cmd.CellName;
            subCmd.ParamName = cmd.ParamName;
            subCmd.AddressIncrement = cmd.AddressIncrement;
            // Subcommands carry the network interface, not the peripheral's.
            subCmd.CommInterface = a2bInterface;

            if (useSpiCmd)
            {
                // The width includes the peripheral's own command bytes when that command is kept.
                subCmd.SpiCmdWidth = cmd.SpiCmdWidth + A2bSpiCmdWidth;
            }
            else
            {
                subCmd.SpiCmdWidth = A2bSpiCmdWidth;
            }
            subCmd.AddressWidth = cmd.AddressWidth;
            // E.g. AddressWidth 1 with 255 items gives ByteLength 256.
            subCmd.ByteLength = subCmd.AddressWidth + (int)dataOffsetInBytes;
        }

        public List<ROMGenerate.ROMInfo.CommandInfo> GenerateSpiReadSubCmds(ROMGenerate.ROMInfo.CommandInfo cmd)
        {
            List<ROMGenerate.ROMInfo.CommandInfo> ltRdCommands = new List<ROMGenerate.ROMInfo.CommandInfo>();
            return ltRdCommands;
        }
        #region Discovery

        /// <summary>
        /// Programs the peripherals attached to one node during discovery, in connection order,
        /// marking each as active or failed.
        /// </summary>
        public bool PeriheralConfig(ref ADI_A2B_NODE pNode, string configCtx, A2bSdkEvents sdkEvents)
        {
            bool stat = true;
            A2bSdkPackage pack = new A2bSdkPackage();
            string MainNodeName = GraphUtility.getNodeNameFromID(aA2BGraph, pNode.nID,
                ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE);
            string SubNodeName = GraphUtility.getNodeNameFromID(aA2BGraph, pNode.nID,
                ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE);
            // stat is reset for each device, and a failed programming run is turned back into true
            // after the warning, so only a preparation failure on the last eligible device makes
            // the result false.
            for (int i = 0; i < pNode.nConnectedToCount; i++)
            {
                stat = true;
                // Only devices with a programming file and ProgDuringDiscovery are programmed; the
                // others are marked active (0x01) at once. Devices that qualify but fail the mode
                // check keep their bActive value.
                if (pNode.nConnectedTo[i].Prop.ProgrammingFile != "" && pNode.nConnectedTo[i].Prop.ProgDuringDiscovery)
                {
                    if (checkPeriValidInConfigMode(pNode.nConnectedTo[i], a2bInterface, configCtx, sdkEvents))
                    {
                        uint I2Caddr = 0;
                        // Steers the bus to the peripheral before its file is replayed.
                        stat = A2BPeriWritePrep(pNode, pNode.nConnectedTo[i], ref I2Caddr, pNode.nID);
                        if (stat == true)
                        {
                            // Called again to get the sub node's 7-bit address for
                            // ProgramPeripheral. For relayed nodes this sends the routing writes
                            // again.
                            var nSubNode_I2CAddr = SetSubNodeAddressForDiscovery(ref pNode, aA2BGraph);
                            // Only the first file of the semicolon-separated list is used here,
                            // after empty entries are removed.
                            string[] files = pNode.nConnectedTo[i].Prop.ProgrammingFile.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            stat = ProgramPeripheral(files[0], nSubNode_I2CAddr, pNode.nConnectedTo[i].Prop.DeviceName, sdkEvents, (int)pNode.nID,
                                pNode.nConnectedTo[i].Prop.PeriDevInterface, (ADI_A2B_PERI_PRM_MODE)pNode.nConnectedTo[i].Prop.ProgMode, (byte)pNode.nConnectedTo[i].Prop.I2CAddress);
                            // 0x01 marks success, 0xFF failure.
                            pNode.nConnectedTo[i].bActive = (ushort)(stat ? 0x01 : 0xFF);
                            if (pNode.nConnectedTo[i].bActive == 0xFF)
                            {
                                string addrString = "";
                                string sAddrStr = "0x" + string.Format("{0:x2}", pNode.nConnectedTo[i].Prop.I2CAddress);
                                if ((int)pNode.nConnectedTo[i].Prop.PeriDevInterface == (int)ADI_A2B_PERI_DEVICE_INTERFACE.I2C)
                                {
                                    addrString = "Peripheral " + sAddrStr + " on I2C filed to program on Node" + " " + pNode.nID.ToString() + ".";
                                }
                                else
                                {
                                    addrString = "Peripheral " + sAddrStr + " on SPI filed to program on Node" + " " + pNode.nID.ToString() + ".";
                                }
                                MessageBox.Show(addrString, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, sdkEvents);
                                stat = true;//sdkEvents skip functionality                                
                            }
                        }
                    }
                }

                else
                {
                    pNode.nConnectedTo[i].bActive = 0x01;
                }
            }
            return stat;
        }

        /// <summary>
        /// Allows programming in three cases only: an I2C peripheral on an I2C network in
        /// "Configuration_Mode", an SPI peripheral on an SPI network outside that mode, and an I2C
        /// peripheral on an SPI network in that mode. An SPI peripheral on an I2C network in that
        /// mode also shows a warning. Every other case returns false without a message.
        /// </summary>
        private bool checkPeriValidInConfigMode(RALDAREN_A2B_CONNECTED_DEVICE pPeri, string HWInterface, string CapContext, A2bSdkEvents sdkEvents)
        {
            if (pPeri.Prop.PeriDevInterface == ADI_A2B_PERI_DEVICE_INTERFACE.I2C &&
                HWInterface == "I2C" && CapContext == "Configuration_Mode")
            {
                return true;
            }
            else if (pPeri.Prop.PeriDevInterface == ADI_A2B_PERI_DEVICE_INTERFACE.I2C && HWInterface == "I2C" &&
                      CapContext != "Configuration_Mode")
            {
                return false;
            }
            else if (pPeri.Prop.PeriDevInterface == ADI_A2B_PERI_DEVICE_INTERFACE.SPI && HWInterface == "I2C" &&
                     CapContext == "Configuration_Mode")
            {
                MessageBox.Show("Peripheral " + pPeri.Prop.DeviceName + " on SPI cannot be configured on USBi based I2C connection", "Platform Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, sdkEvents);
                return false;
            }
            else if (pPeri.Prop.PeriDevInterface == ADI_A2B_PERI_DEVICE_INTERFACE.SPI && HWInterface == "I2C" &&
                     CapContext != "Configuration_Mode")
            {
                return false;
            }
            else if (pPeri.Prop.PeriDevInterface == ADI_A2B_PERI_DEVICE_INTERFACE.SPI && HWInterface == "SPI" &&
                     CapContext == "Configuration_Mode")
            {
                return false;
            }
            else if (pPeri.Prop.PeriDevInterface == ADI_A2B_PERI_DEVICE_INTERFACE.SPI && HWInterface == "SPI" &&
                     CapContext != "Configuration_Mode")
            {
                return true;
            }
            else if (pPeri.Prop.PeriDevInterface == ADI_A2B_PERI_DEVICE_INTERFACE.I2C && HWInterface == "SPI" &&
                     CapContext == "Configuration_Mode")
            {
                return true;
            }
            else if (pPeri.Prop.PeriDevInterface == ADI_A2B_PERI_DEVICE_INTERFACE.I2C && HWInterface == "SPI" &&
                     CapContext != "Configuration_Mode")
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Reads the main node status registers to validate the state of an I2C or SPI peripheral behind the node.
        /// A failed node clears its status and returns false.
        /// </summary>
        /// <param name="pPeri"></param>
        /// <param name="HWInterface"></param>
        /// <param name="CapContext"></param>
        /// <param name="pNode"></param>
        /// <returns></returns>
        private bool ParallelPeripheralChk(RALDAREN_A2B_CONNECTED_DEVICE pPeri, string HWInterface, string CapContext, ADI_A2B_NODE pNode)
        {
            if (pPeri.Prop.PeriDevInterface == ADI_A2B_PERI_DEVICE_INTERFACE.SPI && HWInterface == "SPI" &&
                CapContext != "Configuration_Mode")
            {
                byte nRegVal = 0;
                byte nRegVal2 = 0;
                // pNode's main node comes from the upper ID byte, e.g. 0x0102 gives 0x0100.
                ADI_A2B_NODE mainNode = GraphUtility.adi_a2bGetNode(aA2BGraph, ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE, (ushort)(pNode.nID & 0xFF00));
                A2BRead(mainNode, 0, 0xB6, ref nRegVal);
                A2BRead(mainNode, 0, 0xB1, ref nRegVal2);
                uint extra_msk = 0xE0;
                uint msk = 0x78;
                // Any of bits 3-6 of register 0xB6 or bits 5-7 of 0xB1 counts as failure, e.g.
                // 0xB6 reading 0x08 matches mask 0x78.
                if ((nRegVal & msk) > 0 || (nRegVal2 & extra_msk) > 0)//You are trying to communicate with a failed node.
                {
                    A2BWrite(mainNode, 0, 0xB6, nRegVal);
                    return false;//Failed node found, break.
                }
            }
            if (pPeri.Prop.PeriDevInterface == ADI_A2B_PERI_DEVICE_INTERFACE.I2C && HWInterface == "SPI" &&
                CapContext == "Configuration_Mode")
            {
                byte nRegVal = 0;
                ADI_A2B_NODE mainNode = GraphUtility.adi_a2bGetNode(aA2BGraph, ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE, (ushort)(pNode.nID & 0xFF00));
                A2BRead(mainNode, 0, 0xB6, ref nRegVal);
                // In configuration mode the mask is 0x74 and 0xB1 is not read.
                uint msk = 0x74;
                if ((nRegVal & msk) > 0)//You are trying to communicate with a failed node.
                {
                    A2BWrite(mainNode, 0, 0xB6, nRegVal);
                    return false;//Failed node found, break.
                }
            }
            return true;
        }

        /// <summary>
        /// Programs each device connected to the host target in connection order, stopping at the
        /// first failure. With bisGenConfig set, nothing is done and true is returned.
        /// </summary>
        public bool AudioHostInit(ref ADI_A2B_TARGET_PROPERTIES tprop, A2bSdkEvents sdkEvents)
        {

            bool stat = true;
            if (tgtProps.bisGenConfig == true)
            {
                stat = true;
            }
            else
            {                
                for (var i = 0; i < tprop.nConnectedToCount; i++)
                {
                    // && binds tighter than ||. A device qualifies if it has a file,
                    // ProgDuringDiscovery and no "Codec" in its name, or if its name contains
                    // "Codec", bisEval is set and ProgDuringDiscovery is on.
                    if ((tprop.nConnectedTo[i].Prop.ProgrammingFile != "" && tprop.nConnectedTo[i].Prop.ProgDuringDiscovery) &&
                        (!tprop.nConnectedTo[i].Prop.DeviceName.Contains("Codec")) ||
                        (tprop.nConnectedTo[i].Prop.DeviceName.Contains("Codec") && tgtProps.bisEval && tprop.nConnectedTo[i].Prop.ProgDuringDiscovery))
                    {
                        // Devices flagged CfgAfterBusSetup are left for PostDiscoveryHostConfig
                        // and keep their bActive value.
                        if (tprop.nConnectedTo[i].Prop.CfgAfterBusSetup)
                            continue;
                        // The adapter switches to each device's own interface and is not switched
                        // back here.
                        currentInterface = tprop.nConnectedTo[i].Prop.PeriDevInterface == ADI_A2B_PERI_DEVICE_INTERFACE.SPI ? "SPI" : "I2C";
                        string[] files = tprop.nConnectedTo[i].Prop.ProgrammingFile.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                        // Node -1 sends every command through the host-local branch of
                        // GetInterfaceSpecificCmdList. The device address is also passed as the
                        // final byte argument.
                        stat = ProgramPeripheral(files[0], (uint)tprop.nConnectedTo[i].Prop.I2CAddress, tprop.nConnectedTo[i].Prop.DeviceName, sdkEvents, -1,
                                    tprop.nConnectedTo[i].Prop.PeriDevInterface, ADI_A2B_PERI_PRM_MODE.NON_A2B_LOCAL, (byte)tprop.nConnectedTo[i].Prop.I2CAddress);
                        tprop.nConnectedTo[i].bActive = (ushort)(stat ? 0x01 : 0xFF);
                        if (stat == false)
                        {
                            MessageBox.Show("Failed to program attached device at address : " + tprop.nConnectedTo[i].Prop.I2CAddress.ToString(), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                            // Devices after a failure are neither programmed nor marked.
                            break;
                        }
                    }
                    else
                    {
                        tprop.nConnectedTo[i].bActive = 0x01;
                    }

                }
            }
            return stat;
        }
        #endregion

        #region PostNetworkWriteSlots

        /// <summary>
        /// Writes each node's slot and mask registers from its stored properties, starting with the
        /// main node and then each of its sub nodes in ID order.
        /// </summary>
        public void WriteCurrentSlots(ArrayList A2BGraph, bool bTunnel)
        {
            uint[] iMainNode = new uint[4];
            SharedGraphUtility.getAlltheMainNodes(A2BGraph, ref iMainNode); //Gets absolute index of only main nodes in the list
            // Only the first main node found is configured, although iMainNode has room for four.
            ADI_A2B_NODE pNode1 = (ADI_A2B_NODE)A2BGraph[(int)iMainNode[0]];

            ADI_A2B_NODE lclNode;
            uint I2Caddr;
            UInt16 NodeI2CAddr;

            //Write Master Node - 
            bool stat = false;
            // Main node address in 8-bit form, after any routing writes it needs.
            I2Caddr = subNodeWritePrep(pNode1, ref stat);
            // Tunnel registers 0x7C-0x7F are written only when bTunnel is set and the node reports
            // IsDemeter. On the main node, 0x7C is cleared first and gets its configuration value
            // last.
            if (bTunnel && pNode1.IsDemeter())
            {
                var nREG = 0x7C;
                NodeI2CAddr = (ushort)(0 & 0xFF);
                A2BWrite(pNode1, I2Caddr, (uint)(nREG), (byte)NodeI2CAddr);
                nREG = 0x7D;
                NodeI2CAddr = (ushort)(pNode1.oProperties.nDataTunlRegister.nREG_A2B_DTSLOTS & 0xFF);
                A2BWrite(pNode1, I2Caddr, (uint)(nREG), (byte)NodeI2CAddr);
                nREG = 0x7E;
                NodeI2CAddr = (ushort)(pNode1.oProperties.nDataTunlRegister.nREG_A2B_DTDNOFFS & 0xFF);
                A2BWrite(pNode1, I2Caddr, (uint)(nREG), (byte)NodeI2CAddr);
                nREG = 0x7F;
                NodeI2CAddr = (ushort)(pNode1.oProperties.nDataTunlRegister.nREG_A2B_DTUPOFFS & 0xFF);
                A2BWrite(pNode1, I2Caddr, (uint)(nREG), (byte)NodeI2CAddr);
                nREG = 0x7C;
                NodeI2CAddr = (ushort)(pNode1.oProperties.nDataTunlRegister.nREG_A2B_DTCFG & 0xFF);
                A2BWrite(pNode1, I2Caddr, (uint)(nREG), (byte)NodeI2CAddr);
            }
            // Downstream then upstream slot counts, low byte only.
            var nReg = 0xD;
            var nRegVal = (UInt16)(pNode1.oProperties.nCTLRegister.nREG_A2B_DNSLOTS & 0xFF);
            A2BWrite(pNode1, I2Caddr, (uint)nReg, (byte)nRegVal);
            nReg = 0xE;
            nRegVal = (UInt16)(pNode1.oProperties.nCTLRegister.nREG_A2B_UPSLOTS & 0xFF);
            A2BWrite(pNode1, I2Caddr, (uint)nReg, (byte)nRegVal);

            //Write Slave Nodes Node - 
            for (int k = 0; k < pNode1.nNumSubNodesContdToMainNode; k++)
            {
                // Sub node IDs are the main ID plus k, e.g. main 0x0100 gives 0x0100, 0x0101 and
                // so on for k from 0.
                ushort Nodeaddr = (ushort)(pNode1.nID + k);
                lclNode = GraphUtility.adi_a2bGetNode(A2BGraph, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, Nodeaddr);

                // Steers the bus to this sub node and returns its 8-bit address.
                uint subI2Caddr = subNodeWritePrep(lclNode, ref stat);

                // On sub nodes, the tunnel configuration value goes to 0x7C first, before the slot
                // and offset registers.
                if (bTunnel && lclNode.IsDemeter())
                {
                    nReg = 0x7C;
                    nRegVal = (ushort)(lclNode.oProperties.nDataTunlRegister.nREG_A2B_DTCFG & 0xFF);
                    A2BWrite(lclNode, subI2Caddr, (uint)(nReg), (byte)nRegVal);
                    nReg = 0x7D;
                    nRegVal = (ushort)(lclNode.oProperties.nDataTunlRegister.nREG_A2B_DTSLOTS & 0xFF);
                    A2BWrite(lclNode, subI2Caddr, (uint)(nReg), (byte)nRegVal);
                    nReg = 0x7E;
                    nRegVal = (ushort)(lclNode.oProperties.nDataTunlRegister.nREG_A2B_DTDNOFFS & 0xFF);
                    A2BWrite(lclNode, subI2Caddr, (uint)(nReg), (byte)nRegVal);
                    nReg = 0x7F;
                    nRegVal = (ushort)(lclNode.oProperties.nDataTunlRegister.nREG_A2B_DTUPOFFS & 0xFF);
                    A2BWrite(lclNode, subI2Caddr, (uint)(nReg), (byte)nRegVal);
                }
                nReg = 0xD;
                nRegVal = (ushort)(lclNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS & 0xFF);
                A2BWrite(lclNode, subI2Caddr, (uint)nReg, (byte)nRegVal);
                nReg = 0xE;
                nRegVal = (ushort)(lclNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS & 0xFF);
                A2BWrite(lclNode, subI2Caddr, (uint)nReg, (byte)nRegVal);

                // Local slot counts, then four downstream and four upstream mask registers, each
                // taking the low byte of its stored field.
                nReg = 0xB;
                nRegVal = (ushort)(lclNode.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS & 0xFF);
                A2BWrite(lclNode, subI2Caddr, (uint)nReg, (byte)nRegVal);
                nReg = 0xC;
                nRegVal = (ushort)(lclNode.oProperties.nCTLRegister.nREG_A2B_LUPSLOTS & 0xFF);
                A2BWrite(lclNode, subI2Caddr, (uint)nReg, (byte)nRegVal);

                nReg = 0x65;
                nRegVal = (ushort)(lclNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK0 & 0xFF);
                A2BWrite(lclNode, subI2Caddr, (uint)nReg, (byte)nRegVal);

                nReg = 0x66;
                nRegVal = (ushort)(lclNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK1 & 0xFF);
                A2BWrite(lclNode, subI2Caddr, (uint)nReg, (byte)nRegVal);

                nReg = 0x67;
                nRegVal = (ushort)(lclNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK2 & 0xFF);
                A2BWrite(lclNode, subI2Caddr, (uint)nReg, (byte)nRegVal);

                nReg = 0x68;
                nRegVal = (ushort)(lclNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK3 & 0xFF);
                A2BWrite(lclNode, subI2Caddr, (uint)nReg, (byte)nRegVal);

                nReg = 0x60;
                nRegVal = (ushort)(lclNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK0 & 0xFF);
                A2BWrite(lclNode, subI2Caddr, (uint)nReg, (byte)nRegVal);

                nReg = 0x61;
                nRegVal = (ushort)(lclNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK1 & 0xFF);
                A2BWrite(lclNode, subI2Caddr, (uint)nReg, (byte)nRegVal);

                nReg = 0x62;
                nRegVal = (ushort)(lclNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK2 & 0xFF);
                A2BWrite(lclNode, subI2Caddr, (uint)nReg, (byte)nRegVal);

                nReg = 0x63;
                nRegVal = (ushort)(lclNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK3 & 0xFF);
                A2BWrite(lclNode, subI2Caddr, (uint)nReg, (byte)nRegVal);
            }
            //put I2C in configuration mode after setting up all the slots. 
            //I2C, In discovery mode the nodes will not communicate to master. 
            //Hence this command should be issued at end of network slot config step.
            A2BWrite(pNode1, I2Caddr, 0x01, (byte)0x00);
            //Enable tunnel mode for at all nodes
            A2BWrite(pNode1, I2Caddr, 0x12, (byte)0x01);
        }

        #endregion

        #region XML Gen Before Discovery/MSD
        /// <summary>
        /// Programs the host's third configuration file (index 2) unless bisGenConfig is set. Empty
        /// entries are kept when splitting, so positions hold, e.g. ";;pre.xml" uses "pre.xml".
        /// </summary>
        public bool BeforeHostPeripheralConfigXML(ArrayList A2BNetwrkNodes, A2bSdkEvents sdkEvents)
        {
            if (tgtProps.bisGenConfig == true)
            {
                return true;
            }

            bool stat = true;
            ADI_A2B_TARGET_PROPERTIES pMainNode = GraphUtility.getTargetPropertiesObj(A2BNetwrkNodes);
            if (pMainNode != null)
            {
                // Needs at least one connected device as well as a file and ProgDuringDiscovery.
                if (pMainNode.sProgrammingFile != null && pMainNode.nConnectedToCount > 0 && pMainNode.sProgrammingFile != "" && pMainNode.bProgDuringDiscovery)
                {

                    string[] files = pMainNode.sProgrammingFile.Split(new char[] { ';' }, StringSplitOptions.None);
                    if (files.Length > 2 && files[2].TrimEnd(' ') != "")
                    {                        
                        // 0xFF is passed as the peripheral address. With the default node of -1,
                        // each command keeps its own address instead.
                        stat = ProgramPeripheral(files[2].TrimStart(' '), 0xFF, pMainNode.sDeviceName, sdkEvents);
                    }
                }
            }
            return stat;
        }

        /// <summary>
        /// Same as the method above, for the host's second file (index 1).
        /// </summary>
        public bool AfterHostPeripheralConfigXML(ArrayList A2BNetwrkNodes, A2bSdkEvents sdkEvents)
        {
            if (tgtProps.bisGenConfig == true)
            {
                return true;
            }

            bool stat = true;
            ADI_A2B_TARGET_PROPERTIES pMainNode = GraphUtility.getTargetPropertiesObj(A2BNetwrkNodes);
            if (pMainNode != null)
            {
                if (pMainNode.nConnectedToCount > 0 && pMainNode.sProgrammingFile != "" && pMainNode.bProgDuringDiscovery)
                {
                    string[] files = pMainNode.sProgrammingFile.Split(new char[] { ';' }, StringSplitOptions.None);

                    if (files.Length > 1 && files[1].TrimEnd(' ') != "")
                    {
                        stat = ProgramPeripheral(files[1].TrimStart(' '), 0xFF, pMainNode.sDeviceName, sdkEvents);
                    }
                }
            }
            return stat;
        }

        /// <summary>
        /// For any node pre discovers, this writes the commands for that node followed by the 
        /// commands written after xml creation i.e. for complete xml generation.
        /// </summary>
        /// <param name="A2BNetwrkNodes"></param>
        /// <returns></returns>        
        public bool AfterNetworkDiscoveryXML(ArrayList A2BNetwrkNodes, A2bSdkEvents sdkEvents)
        {
            for (int j = 0; j < A2BNetwrkNodes.Count; j++)
            {
                if (A2BNetwrkNodes[j] is ADI_A2B_NODE)
                {
                    ADI_A2B_NODE pCurNode = (ADI_A2B_NODE)A2BNetwrkNodes[j];
                    // Only nodes marked active (bActive 1) get their first file. Their results are
                    // not combined into the return value, which comes from the host step.
                    if (pCurNode.bActive == 1)
                    {
                        afterNetworkDiscoverySubXML(pCurNode, sdkEvents);
                    }
                }
            }
            return HostAfterNetworkDiscoveryXML(A2BNetwrkNodes, sdkEvents);
        }

        /// <summary>
        /// Host's first file (index 0), under the same conditions as the other host steps.
        /// </summary>
        private bool HostAfterNetworkDiscoveryXML(ArrayList A2BNetwrkNodes, A2bSdkEvents sdkEvents)
        {
            if (tgtProps.bisGenConfig == true)
            {
                return true;
            }

            bool stat = true;
            ADI_A2B_TARGET_PROPERTIES pMainNode = GraphUtility.getTargetPropertiesObj(A2BNetwrkNodes);
            if (pMainNode != null)
            {
                if (pMainNode.nConnectedToCount > 0 && pMainNode.sProgrammingFile != "" && pMainNode.bProgDuringDiscovery)
                {
                    string[] files = pMainNode.sProgrammingFile.Split(new char[] { ';' }, StringSplitOptions.None);

                    if (files.Length > 0 && files[0].TrimEnd(' ') != "")
                    {
                        stat = ProgramPeripheral(files[0].TrimStart(' '), 0xFF, pMainNode.sDeviceName, sdkEvents);
                    }
                }
            }
            return stat;
        }

        /// <summary>
        /// Node counterpart for file index 2, replayed into the node's own registers.
        /// </summary>
        private bool afterNodeDiscoverySubXML(ADI_A2B_NODE pSubNode, A2bSdkEvents sdkEvents)
        {
            bool stat = true;
            if (pSubNode != null)
            {
                if (pSubNode.sProgrammingFile != "" && pSubNode.bProgDuringDiscovery)
                {
                    string[] files = pSubNode.sProgrammingFile.Split(new char[] { ';' }, StringSplitOptions.None);

                    if (files.Length > 2 && files[2].TrimEnd(' ') != "")
                    {
                        stat = ProgramNodeConfigFile(files[2].TrimStart(' '), pSubNode, sdkEvents);
                    }
                }
            }
            return stat;
        }

        /// <summary>
        /// Node counterpart for file index 1.
        /// </summary>
        private bool afterPeripheralConfigSubXML(ADI_A2B_NODE pSubNode, A2bSdkEvents sdkEvents)
        {
            bool stat = true;
            if (pSubNode != null)
            {
                if (pSubNode.sProgrammingFile != "" && pSubNode.bProgDuringDiscovery)
                {
                    string[] files = pSubNode.sProgrammingFile.Split(new char[] { ';' }, StringSplitOptions.None);

                    if (files.Length > 1 && files[1].TrimEnd(' ') != "")
                    {
                        stat = ProgramNodeConfigFile(files[1].TrimStart(' '), pSubNode, sdkEvents);
                    }
                }
            }
            return stat;
        }

        /// <summary>
        /// Node counterpart for file index 0.
        /// </summary>
        private bool afterNetworkDiscoverySubXML(ADI_A2B_NODE pSubNode, A2bSdkEvents sdkEvents)
        {
            bool stat = true;
            A2bSdkPackage pack = new A2bSdkPackage();
            string MainNodeName = GraphUtility.getNodeNameFromID(aA2BGraph, pSubNode.nID,
                ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE);
            if (pSubNode != null)
            {
                if (pSubNode.sProgrammingFile != "" && pSubNode.bProgDuringDiscovery)
                {
                    string[] files = pSubNode.sProgrammingFile.Split(new char[] { ';' }, StringSplitOptions.None);

                    if (files.Length > 0 && files[0].TrimEnd(' ') != "")
                    {
                        stat = ProgramNodeConfigFile(files[0].TrimStart(' '), pSubNode, sdkEvents);
                    }
                }
            }
            return stat;
        }

        /// <summary>
        /// Programs the register writes and delays of a configuration file into the node itself
        /// </summary>
        /// <param name="sProgrmgFileName"></param>
        /// <param name="pNode"></param>
        /// <param name="sdkEvents"></param>
        /// <returns></returns>
        private bool ProgramNodeConfigFile(string sProgrmgFileName, ADI_A2B_NODE pNode, A2bSdkEvents sdkEvents)
        {
            bool stat = true;
            ROMGenerate xmlROMimage = new ROMGenerate();
            uint nNodeI2CAddr = 0;
            if (pNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE)
            {
                // Main nodes use their stored address as is. Sub nodes get their 8-bit address
                // from subNodeWritePrep, which also steers the bus.
                nNodeI2CAddr = pNode.oProperties.nMainNodeI2CAddress;
            }
            else
            {
                nNodeI2CAddr = subNodeWritePrep(pNode, ref stat);
            }
            // The node address goes to the parser, and the node's policy name labels the file.
            stat = ReadConfigFile(sProgrmgFileName, nNodeI2CAddr, pNode.Policy.NodeName, a2bInterface, ref xmlROMimage, sdkEvents);

            foreach (var item in xmlROMimage.Filvals)
            {
                foreach (ROMGenerate.ROMInfo.CommandInfo cmd in ((ROMGenerate.ROMInfo)item).Commands)
                {
                    string[] str_vals = new string[0];
                    str_vals = cmd.Data.Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                    byte nRegVal = 0;
                    // Only the first data token is used, parsed as hex, e.g. "3F" gives 0x3F.
                    if (cmd.DataWidth == 1)
                    {
                        nRegVal = Convert.ToByte(str_vals[0], 16);
                    }
                    switch (cmd.Command)
                    {
                        case "Write":
                            // Writes of other widths are skipped. An exception from a write is
                            // caught and leaves stat as it was.
                            if (cmd.DataWidth == 1)
                            {
                                try
                                {
                                    // Each write goes through A2BWrite, which handles extended
                                    // registers and SPI framing. stat keeps only the last write's
                                    // result.
                                    stat = A2BWrite(pNode, nNodeI2CAddr, cmd.Address, nRegVal);
                                }
                                catch
                                {
                                }
                            }
                            break;
                        case "Delay":
                            {
                                // Delay data is hex once the repeat keyword is removed, so "0A"
                                // sleeps 10 ms. The same delay is also passed to Write as a
                                // PackDelay package.
                                String data_str = cmd.Data.Replace(CmdString.IT_REPEAT_KEYWORD_1, "");
                                try
                                {
                                    int delay_val = Convert.ToInt32(data_str, 16);
                                    if (delay_val > 0)
                                    {
                                        Thread.Sleep(delay_val);
                                        PackDelay sidePackage = new PackDelay(cmd.ParamName, delay_val);
                                        this.Write(sidePackage);
                                    }
                                }
                                catch { }
                                break;
                            }
                        default:
                            break;
                    }
                }
            }
            return stat;
        }

        /// <summary>
        /// Finds the first node of the given type whose low ID byte equals nNodeID, marks it active
        /// and replays its index-2 file. Returns true when none matches.
        /// </summary>
        public bool AfterNodeDiscoveryBeforePeripheralConfigXML(ADI_A2B_NODE_TYPE eNodeType, uint nNodeID, A2bSdkEvents sdkEvents)
        {
            bool stat = true;
            for (int j = 0; j < chainDataModel.SysNodes.Count; j++)
            {
                if (chainDataModel.SysNodes[j] is ADI_A2B_NODE)
                {
                    ADI_A2B_NODE lclNode = (ADI_A2B_NODE)chainDataModel.SysNodes[j];
                    // Matching on the low byte means node 2 matches both ID 0x0102 and ID 0x0002.
                    // Only the first match is used here.
                    if (lclNode.eType == eNodeType && (lclNode.nID & 0xFF) == nNodeID)
                    {
                        lclNode.bActive = 1;
                        stat = afterNodeDiscoverySubXML(lclNode, sdkEvents);
                        break;
                    }
                }
            }
            return stat;
        }

        /// <summary>
        /// Replays the index-1 file for every matching node without changing bActive. The result is
        /// that of the last match.
        /// </summary>
        public bool AfterNodeDiscoveryAfterPeripheralConfigXML(ADI_A2B_NODE_TYPE eNodeType, uint nNodeID, A2bSdkEvents sdkEvents)
        {
            bool stat = true;
            for (int j = 0; j < chainDataModel.SysNodes.Count; j++)
            {
                if (chainDataModel.SysNodes[j] is ADI_A2B_NODE)
                {
                    ADI_A2B_NODE lclNode = (ADI_A2B_NODE)chainDataModel.SysNodes[j];
                    if (lclNode.eType == eNodeType && (lclNode.nID & 0xFF) == nNodeID)
                    {
                        stat = afterPeripheralConfigSubXML(lclNode, sdkEvents);
                    }
                }
            }
            return stat;
        }
        #endregion
        #region XML Command Programming
        /// <summary>
        /// 
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="formated_data"></param>
        /// <returns></returns>
        public bool ProgramPeripheralXMLCommand(
            ROMGenerate.ROMInfo.CommandInfo cmd,
            out string formated_data,
            string prmInterface,
            A2bTransactMetaInfo metaInfo
            )
        {
            // Selecting the interface reconfigures the adapter before the command runs, and it
            // stays selected afterwards.
            currentInterface = prmInterface;
            return ProgramPeripheralXMLCommand(cmd, out formated_data, metaInfo);
        }

        /// <summary>
        /// Runs one parsed command. Write/PP_WRITE builds and sends a package. Delay sleeps and
        /// forwards a PackDelay. Read fills formated_data with the values read, as space-separated
        /// hex, or with "Read Failed". Other commands do nothing. Only writes can return false.
        /// </summary>
        public bool ProgramPeripheralXMLCommand(
            ROMGenerate.ROMInfo.CommandInfo cmd,
            out string formated_data,
            A2bTransactMetaInfo metaInfo
            )
        {
            bool stat = true;
            formated_data = "";

            A2bSdkPackage pack = new A2bSdkPackage(metaInfo);
            uint nI2CAddress = cmd.I2CAddress;
            
            // Protocol is I2C only for the exact string "I2C"; any other interface value means
            // SPI.
            pack.Protocol = (cmd.CommInterface == "I2C" ? A2bTransactProtocol.A2B_I2C : A2bTransactProtocol.A2B_SPI);

            if (cmd.Command == "Write" || cmd.Command == "PP_WRITE")
            {                
                string[] str_vals = new string[0];
                str_vals = cmd.Data.Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                pack.deviceAddress = (int)nI2CAddress;
                pack.AddrByteLength = cmd.AddressWidth;
                // RegByteLength takes the address increment.
                pack.RegByteLength = (int)cmd.AddressIncrement;
                pack.spiCmd = cmd.SpiCmd.GetCmdValue(ADI_A2B_SPICMD_TYPE.CMD_TYPE_COMBINED);
                pack.spiCmdWidth = (int)cmd.SpiCmd.GetCmdWidth(ADI_A2B_SPICMD_TYPE.CMD_TYPE_COMBINED);
                pack.Protocol = (cmd.CommInterface == "I2C" ? A2bTransactProtocol.A2B_I2C : A2bTransactProtocol.A2B_SPI);
                pack.address = cmd.Address;

                pack.UpdateMetaInfo(cmd.ParamName);
                pack.MetaInfo.ParamName = cmd.ParamName;                
                
                // DataWidth bytes per item, e.g. ByteLength 3, AddressWidth 1 and DataWidth 2 give
                // four bytes for two items.
                pack.values = new byte[cmd.DataWidth * (cmd.ByteLength - cmd.AddressWidth)];
                for (int i = 0; i < (cmd.ByteLength - cmd.AddressWidth); i++)
                {
                    string data_val;
                    uint temp = 0;
                    try
                    {
                        // When the data has fewer tokens than items, the extra items get "XX".
                        // That fails to parse, so the item is sent as zero and adds no digits to
                        // formated_data.
                        data_val = str_vals[i];
                    }
                    catch
                    {
                        data_val = "XX";
                    }
                    try
                    {
                        // Widths 1 to 4 parse the token as hex of that size. Width 1 prints two
                        // lowercase digits; wider values print 4, 6 or 8 uppercase digits.
                        if (cmd.DataWidth == 1)
                        {
                            temp = Convert.ToByte(data_val, 16);
                            formated_data += string.Format("{0:x2}", temp);
                        }
                        else if (cmd.DataWidth == 2)
                        {
                            temp = Convert.ToUInt16(data_val, 16);
                            formated_data += string.Format("{0:X4}", temp);
                        }
                        else if (cmd.DataWidth == 3)
                        {
                            temp = Convert.ToUInt32(data_val, 16);
                            formated_data += string.Format("{0:X6}", temp);
                        }
                        else if (cmd.DataWidth == 4)
                        {
                            temp = Convert.ToUInt32(data_val, 16);
                            formated_data += string.Format("{0:X8}", temp);
                        }
                        else
                        {
                            formated_data += string.Format("{0:x2}", temp);
                        }
                    }
                    catch
                    {
                        // Parse failures, including values too large for the width, send zero.
                        temp = 0;
                    }
                    if (i != (cmd.ByteLength - cmd.AddressWidth - 1))
                    {
                        formated_data += " ";
                    }
                    // Stores each item big-endian: at width 2, "1234" fills 0x12 then 0x34; at
                    // width 3, "ABCDEF" fills AB, CD, EF.
                    for (int j = 0; j < cmd.DataWidth; j++)
                    {
                        pack.values[(i + 1) * cmd.DataWidth - (j + 1)] = (byte)(temp & 0xFF);
                        temp = temp >> 8;
                    }
                }
                stat = Write(pack);
            }
            else if (cmd.Command == "Delay")
            {
                // Same hex delay handling as ProgramNodeConfigFile.
                String data_str = cmd.Data.Replace(CmdString.IT_REPEAT_KEYWORD_1, "");
                try
                {
                    int delay_val = Convert.ToInt32(data_str, 16);
                    if (delay_val > 0)
                    {
                        Thread.Sleep(delay_val);
                        //logic to programme sleep
                        PackDelay sidePackage = new PackDelay(cmd.ParamName, delay_val);
                        this.Write(sidePackage);
                    }

                }
                catch { }
            }
            else if (cmd.Command == "Read")
            {
                // Reads use a fresh package that does not carry the caller's metadata.
                pack = new A2bSdkPackage();
                pack.deviceAddress = (int)nI2CAddress;
                pack.AddrByteLength = cmd.AddressWidth;
                
                pack.spiCmd = cmd.SpiCmd.GetCmdValue(ADI_A2B_SPICMD_TYPE.CMD_TYPE_COMBINED);
                pack.spiCmdWidth = (int)cmd.SpiCmd.GetCmdWidth(ADI_A2B_SPICMD_TYPE.CMD_TYPE_COMBINED);
                pack.address = cmd.Address;                
                pack.values = new byte[cmd.DataWidth * (cmd.ByteLength - cmd.AddressWidth)];
                pack.UpdateMetaInfo(cmd.ParamName);
                pack.Protocol = (cmd.CommInterface == "I2C" ? A2bTransactProtocol.A2B_I2C : A2bTransactProtocol.A2B_SPI);

                var ret = Read(pack);
                uint temp = 0;

                // Both a result and its ReturnData must be present. With bisEval set, Read returns
                // null and this reports "Read Failed".
                if (ret != null && (ret.ReturnData != null))
                {
                    formated_data = "";
                    for (int i = 0; i < (cmd.ByteLength - cmd.AddressWidth); i++)
                    {
                        temp = 0;
                        for (byte j = 0; j < cmd.DataWidth; j++)
                        {
                            // Rebuilds each item big-endian from the buffer, e.g. bytes 0x12 0x34
                            // at width 2 give 0x1234, printed as "1234".
                            temp |= (uint)pack.values[i * cmd.DataWidth + j] << ((byte)cmd.DataWidth - (j+1))*8;
                        }
                        if (cmd.DataWidth == 1)
                        {
                            formated_data += string.Format("{0:x2}", temp);
                        }
                        else if (cmd.DataWidth == 2)
                        {
                            formated_data += string.Format("{0:X4}", temp);
                        }
                        else if (cmd.DataWidth == 3)
                        {
                            formated_data += string.Format("{0:X6}", temp);
                        }
                        else if (cmd.DataWidth == 4)
                        {
                            formated_data += string.Format("{0:X8}", temp);
                        }
                        else
                        {
                            formated_data += string.Format("{0:x2}", temp);
                        }
                        if (i < (cmd.ByteLength - cmd.AddressWidth - 1))
                        {
                            formated_data += " ";
                        }
                    }
                }
                else
                {
                    formated_data = "Read Failed";
                }
            }
            return stat;
        }
        #endregion

        /// <summary>
        /// Second host pass. Devices not flagged CfgAfterBusSetup get their second file if there is
        /// one; flagged devices, which AudioHostInit skipped, get their first. Results are not
        /// collected. Nothing is done with bisGenConfig set.
        /// </summary>
        public void PostDiscoveryHostConfig(ref ADI_A2B_TARGET_PROPERTIES tprop, A2bSdkEvents sdkEvents)
        {
            if (tgtProps.bisGenConfig == true)
                return;
            if (tprop != null)
            {
                for (var i = 0; i < tprop.nConnectedToCount; i++)
                {
                    if (tprop.nConnectedTo[i].Prop.ProgrammingFile != "" && tprop.nConnectedTo[i].Prop.ProgDuringDiscovery)
                    {
                        // Empty entries are removed here, so "a.xml;;b.xml" yields two files and
                        // "b.xml" counts as the second.
                        string[] files = tprop.nConnectedTo[i].Prop.ProgrammingFile.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                        if (!tprop.nConnectedTo[i].Prop.CfgAfterBusSetup)
                        {
                            if (files.Length > 1)
                            {
                                // Always programmed as I2C at node -1 in atomic mode, whatever the
                                // device's own interface setting.
                                ProgramPeripheral(files[1], (uint)tprop.nConnectedTo[i].Prop.I2CAddress, tprop.nConnectedTo[i].Prop.DeviceName,
                                    sdkEvents, -1, ADI_A2B_PERI_DEVICE_INTERFACE.I2C);
                            }
                        }
                        else
                        {
                            ProgramPeripheral(files[0], (uint)tprop.nConnectedTo[i].Prop.I2CAddress, tprop.nConnectedTo[i].Prop.DeviceName,
                                sdkEvents, -1, ADI_A2B_PERI_DEVICE_INTERFACE.I2C);
                        }
                    }
                }
            }
        }

        #region MPINGetAddr

        /// <summary>
        /// Routes the bus to pNode and returns the 7-bit address to use. If pNode's main node, or
        /// pNode itself when it is a main node, has no source sub node, nothing is sent and the
        /// stored bus address is returned. Otherwise three writes go through the source sub node:
        /// its low ID byte to its main node's register 1, pNode's bus address to the source's
        /// register 0, then the ID with bit 5 set to register 1. The source's bus address is
        /// returned, early if the first or second write fails.
        /// </summary>
        public ushort SetSubNodeAddressForDiscovery(ref ADI_A2B_NODE pNode, ArrayList aA2BGraph)
        {
            A2bSdkPackage pack = new A2bSdkPackage();
            ADI_A2B_NODE lclNode = null;//Indiciates ref to the target node in the graph being valid or not 
            ushort MainNode_I2CAddr = 0, Node_LCLaddr = 0, SubNode_I2CAddr = 0;
            // Names come from the class's graph, while the lookups below use the list passed in,
            // which hides the property inside this method.
            string MainNodeName = GraphUtility.getNodeNameFromID(this.aA2BGraph, pNode.nID,
                ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE);
            string SubNodeName = GraphUtility.getNodeNameFromID(this.aA2BGraph, pNode.nID,
                ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE);
            bool set = false;
            if (pNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE) //Within subnode find the parent busaddress and subnode localaddress to
            {                                                   //send to the SubNode and the subnode busaddress to Main node selectively (only if necessary)

                var nMainID = pNode.nID & 0xFF00;
                int iMainNodeIndex = GraphUtility.adi_a2b_getMainNodeIndex(aA2BGraph, (ushort)nMainID);
                if (((ADI_A2B_NODE)aA2BGraph[iMainNodeIndex]).nA2BSrcNodeID == 0xFF)
                {
                    MainNode_I2CAddr = ((ADI_A2B_NODE)aA2BGraph[iMainNodeIndex]).oProperties.nMainNodeI2CAddress;
                    SubNode_I2CAddr = ((ADI_A2B_NODE)aA2BGraph[iMainNodeIndex]).oProperties.nBusI2CAddress;
                    lclNode = pNode;
                }
                else
                {                    
                    int index;
                    // If the source sub node is not found, no writes are sent and 0 is returned.
                    if (GraphUtility.adi_a2b_getSubNodeIndex(
                        aA2BGraph,
                        ((ADI_A2B_NODE)aA2BGraph[iMainNodeIndex]).nA2BSrcNodeID,
                        out index))
                    {
                        lclNode = (ADI_A2B_NODE)aA2BGraph[index];
                        MainNode_I2CAddr = lclNode.oProperties.nMainNodeI2CAddress;
                        SubNode_I2CAddr = lclNode.oProperties.nBusI2CAddress;
                        Node_LCLaddr = pNode.oProperties.nBusI2CAddress;
                        set = true;
                    }
                }
            }
            else if (pNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE)
            {
                if (pNode.nA2BSrcNodeID == 0xFF)
                {
                    MainNode_I2CAddr = pNode.oProperties.nMainNodeI2CAddress;
                    SubNode_I2CAddr = pNode.oProperties.nBusI2CAddress;
                    lclNode = pNode;
                }
                else
                {
                    int index;
                    if (GraphUtility.adi_a2b_getSubNodeIndex(
                        aA2BGraph,
                        pNode.nA2BSrcNodeID,
                        out index))
                    {
                        lclNode = (ADI_A2B_NODE)aA2BGraph[index];
                        MainNode_I2CAddr = lclNode.oProperties.nMainNodeI2CAddress;
                        SubNode_I2CAddr = lclNode.oProperties.nBusI2CAddress;
                        Node_LCLaddr = pNode.oProperties.nBusI2CAddress;
                        set = true;
                    }
                }
            }
            if (set)
            {
                pack.AddrByteLength = 1;
                pack.values = new byte[1];
                pack.deviceAddress = (MainNode_I2CAddr << 1);
                // E.g. source ID 0x0003 writes 0x03 here and 0x23 in the third write.
                pack.values[0] = (byte)(lclNode.nID & 0xFF);
                pack.address = 1;
                pack.UpdateMetaInfo("Set Bus - " + MainNodeName);
                if (this.tgtProps.bisEval == false)
                {
                    if (Write(pack) == false)
                    {
                        return SubNode_I2CAddr;
                    }
                }
                else
                {
                    // With bisEval set, each write is recorded as a discovery SetBus command on
                    // the current interface instead.
                    pack.UpdateMetaInfo("Discovery");
                    exportImportServices.AddCmd("SetBus", pack, 1, MainNodeName, currentInterface);
                }

                pack.deviceAddress = (SubNode_I2CAddr << 1);
                // The source node's register 0 receives the low byte of pNode's bus address.
                pack.values[0] = (byte)Node_LCLaddr;
                pack.address = 0;
                pack.UpdateMetaInfo("Set Bus - " + SubNodeName);
                if (this.tgtProps.bisEval == false)
                {
                    if (Write(pack) == false)
                    {
                        return SubNode_I2CAddr;
                    }
                }
                else
                {
                    pack.UpdateMetaInfo("Discovery");
                    exportImportServices.AddCmd("SetBus", pack, 1, SubNodeName, currentInterface);
                }

                pack.deviceAddress = (MainNode_I2CAddr << 1);
                pack.values[0] = (byte)((lclNode.nID & 0xFF) | (1 << 5));
                pack.address = 1;
                pack.UpdateMetaInfo("Set Bus - " + MainNodeName );
                if (this.tgtProps.bisEval == false)
                {
                    if (Write(pack) == false)
                    {
                    }
                }
                else
                {
                    pack.UpdateMetaInfo("Discovery");
                    exportImportServices.AddCmd("SetBus", pack, 1, MainNodeName, currentInterface);
                }
            }

            return SubNode_I2CAddr;
        }

        /// <summary>
        /// Main-node counterpart: returns the 7-bit address at which the main node answers. A
        /// directly attached main node returns its stored main-node address and nothing is sent. A
        /// relayed one gets the same three writes through its source sub node, with pNode's
        /// main-node address as the value for register 0, and the source's bus address is returned.
        /// </summary>
        public ushort SetMainNodeAddressForDiscovery(ref ADI_A2B_NODE pNode, ArrayList aA2BGraph)
        {
            ADI_A2B_NODE lclNode = null;//Indiciates ref to the target node in the graph being valid or not 
            ushort MainNode_I2CAddr = 0, Node_I2CAddr = 0, Node_LCLAddr = 0;
            string MainNodeName = GraphUtility.getNodeNameFromID(this.aA2BGraph, pNode.nID,
                ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE);
            string SubNodeName = GraphUtility.getNodeNameFromID(this.aA2BGraph, pNode.nID,
                ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE);
            bool set = false;
            if (pNode != null)
            {
                if (pNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE)
                {
                    if (pNode.nA2BSrcNodeID == 0xFF)
                    {
                        MainNode_I2CAddr = pNode.oProperties.nMainNodeI2CAddress;
                        lclNode = pNode;
                    }
                    else
                    {
                        // Starts true and is cleared if the source sub node cannot be found, in
                        // which case no writes are sent and 0 is returned.
                        set = true;
                        int index;
                        //Checks if pNode is added in the graph or is newly added pNode
                        if (GraphUtility.adi_a2b_getSubNodeIndex(
                            aA2BGraph,
                            pNode.nA2BSrcNodeID,
                            out index))
                        {
                            lclNode = (ADI_A2B_NODE)aA2BGraph[index];
                            MainNode_I2CAddr = lclNode.oProperties.nMainNodeI2CAddress;
                            Node_I2CAddr = lclNode.oProperties.nBusI2CAddress;
                            Node_LCLAddr = pNode.oProperties.nMainNodeI2CAddress;
                        }
                        else
                        {
                            set = false;
                        }
                    }
                }
                else if (pNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE)
                {
                    var nMainID = pNode.nID & 0xFF00;
                    int iMainNodeIndex = GraphUtility.adi_a2b_getMainNodeIndex(aA2BGraph, (ushort)nMainID);
                    ADI_A2B_NODE lclMainNode = (ADI_A2B_NODE)aA2BGraph[iMainNodeIndex];
                    if (lclMainNode.nA2BSrcNodeID == 0xFF)
                    {
                        MainNode_I2CAddr = lclMainNode.oProperties.nMainNodeI2CAddress;
                        Node_I2CAddr = lclMainNode.oProperties.nBusI2CAddress;
                        lclNode = pNode;
                    }
                    else
                    {
                        set = true;
                        int index;
                        //Checks if pNode is added in the graph or is newly added pNode
                        if (GraphUtility.adi_a2b_getSubNodeIndex(
                            aA2BGraph,
                            lclMainNode.nA2BSrcNodeID,
                            out index))
                        {
                            lclNode = (ADI_A2B_NODE)aA2BGraph[index];
                            MainNode_I2CAddr = lclNode.oProperties.nMainNodeI2CAddress;
                            Node_I2CAddr = lclNode.oProperties.nBusI2CAddress;
                            Node_LCLAddr = pNode.oProperties.nMainNodeI2CAddress;
                        }
                        else
                        {
                            set = false;
                        }
                    }
                }
                if (set)
                {
                    A2bSdkPackage pack = new A2bSdkPackage();
                    pack.AddrByteLength = 1;
                    pack.values = new byte[1];
                    pack.deviceAddress = MainNode_I2CAddr << 1;
                    pack.values[0] = (byte)(lclNode.nID & 0xFF);
                    pack.address = 1;
                    pack.UpdateMetaInfo("Set Bus - " + MainNodeName);
                    if (this.tgtProps.bisEval == false)
                    {
                        if (this.Write(pack) == false)
                        {
                            return Node_I2CAddr;
                        }
                    }
                    else
                    {
                        pack.UpdateMetaInfo("Discovery");
                        exportImportServices.AddCmd("SetBus", pack, 1, MainNodeName, currentInterface);
                    }

                    pack.deviceAddress = Node_I2CAddr << 1;
                    pack.values[0] = (byte)Node_LCLAddr;
                    pack.address = 0;
                    pack.UpdateMetaInfo("Set Bus - " + SubNodeName);
                    if (this.tgtProps.bisEval == false)
                    {
                        if (this.Write(pack) == false)
                        {
                            return Node_I2CAddr;
                        }
                    }
                    else
                    {
                        pack.UpdateMetaInfo("Discovery");
                        exportImportServices.AddCmd("SetBus", pack, 1, SubNodeName, currentInterface);
                    }

                    pack.deviceAddress = MainNode_I2CAddr << 1;
                    pack.values[0] = (byte)((lclNode.nID & 0xFF) | (1 << 5));
                    pack.address = 1;
                    pack.UpdateMetaInfo("Set Bus - " + MainNodeName);
                    if (this.tgtProps.bisEval == false)
                    {
                        if (this.Write(pack) == false)
                        {
                        }
                    }
                    else
                    {
                        pack.UpdateMetaInfo("Discovery");
                        exportImportServices.AddCmd("SetBus", pack, 1, MainNodeName, currentInterface);
                    }
                    // From here on, the caller reaches the main node through the source node's bus
                    // address.
                    MainNode_I2CAddr = Node_I2CAddr;
                }
            }
            return MainNode_I2CAddr;
        }

        #endregion
    }
}
