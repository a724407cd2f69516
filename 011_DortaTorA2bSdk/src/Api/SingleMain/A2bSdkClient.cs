using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using DortaTor.A2bSdk.A2bCrossbar;
using DortaTor.A2bSdk.Logger;
using DortaTor.A2bSdk.A2BChain;
using DortaTor.A2bSdk.Api.MultiMain;
using DortaTor.A2bSdk.Api.Events;
using DortaTor.A2bSdk.BWcalc;
using DortaTor.A2bSdk.Pwrcalc;
using DortaTor.A2bSdk.Utility;
using Serilog;

namespace DortaTor.A2bSdk.Api.SingleMain
{
    /// <summary>
    /// Single-main client facade. Every call is forwarded to one chain object that A2bSDKInit
    /// creates. Apart from the few members that check for null, the calls below dereference
    /// oA2BChain directly, so they need a prior A2bSDKInit. Without it they throw
    /// NullReferenceException instead of returning false.
    /// </summary>
    public class A2bSdkClient
    {
        #region Private READ ONLY Properties

        /// <summary>
        /// Null until A2bSDKInit runs. Each A2bSDKInit call replaces it, so references handed out
        /// earlier (for example to a global client) still point at the previous chain.
        /// </summary>
        private A2BChain.A2bChain oA2BChain;
        /// <summary>
        /// Copied from SdkLogger only inside A2bSDKInit. A logger assigned to SdkLogger later does
        /// not reach this field until the next init.
        /// </summary>
        private ILogger Logger;
        private A2bSdkLogger oSdkLogger;

        #endregion

        # region Event
        /// <summary>
        ///  Event to notify UI about Information
        /// </summary>
        public event GUIRequestRaisedEventHandler GUIRequestRaised;

        #endregion

        #region public Init

        /// <summary>
        /// Creates the SDK client and its logger
        /// </summary>
        public A2bSdkClient()
        {
            // Version data is initialised before anything else, so A2bGetVersionInfo works even on
            // a client that was never initialised.
            VersionInfo.Init();
            // The default logger exists from construction, because A2bSDKInit reads
            // SdkLogger.Logger first.
            SdkLogger = new A2bSdkLogger();
        }
        /// <summary>
        ///  public property to get SDK Events
        /// </summary>
        public IA2bSdkEvents SdkEvents { get { return oA2BChain?.A2BSDKEvents; } }
        /// <summary>
        /// Settable so callers can swap the logger. It takes effect on the Logger field only at the
        /// next A2bSDKInit.
        /// </summary>
        public A2bSdkLogger SdkLogger { get => oSdkLogger; set => oSdkLogger = value; }

        /// <summary>
        /// This function initializes the A2B SDK keeping or discarding existing configuratio depend upon the value of autoNetwork
        /// </summary>
        /// <param name="hwCommAdapter">Communication interface</param>
        /// <param name="autoNetwork">When set to true SDK discards any previous configuration</param>
        /// <returns> TRUE if the initialization was successful, otherwise FALSE is returned</returns>
        public bool A2bSDKInit(IHwCommAdapter hwCommAdapter, bool autoNetwork)
        {
            // Must come before the Verbose call further down. Otherwise, on the first init, Logger
            // is still null.
            Logger = SdkLogger.Logger;
            // On re-init the previous chain's TP is closed before the reference is dropped, so its
            // hardware connection is not left open alongside the new one.
            if (null != oA2BChain)
                oA2BChain.CreateA2bChainForDiscovery(false);
            // A fresh chain is always built, whatever autoNetwork is. The autoNetwork flag only
            // decides whether default nodes are added to it.
            oA2BChain = new A2BChain.A2bChain(hwCommAdapter);
            // Added before any node, so the nodes created below belong to this TP.
            oA2BChain.AddTP();

            //create Single main and single subnode if autoNetwork set to TRUE
            if (autoNetwork == true)
            {
                // Main node first, then one sub node. This gives the default topology of main ID
                // -1 plus sub node 0.
                oA2BChain.AddMainNode();
                oA2BChain.AddSubNode();
            }

            Logger.Verbose("The institution shall not have a method of preparation nor an outbuilding.");
            // Removing before adding keeps the handler subscribed exactly once, even if this exact
            // chain instance were wired again. Removing a handler that is not subscribed is a
            // no-op in C#.
            oA2BChain.GUIRequestRaised -= A2BChainGUIReqRaised;
            oA2BChain.GUIRequestRaised += new GUIRequestRaisedEventHandler(A2BChainGUIReqRaised);
            // Always true. Failures inside the chain surface as exceptions, not as a false return.
            return true;
        }
        /// <summary>
        /// This function adds chain to a2bSdkGlobalClient
        /// </summary>
        /// <param name="a2BSdkGlobalClient">A2bSdkGlobalClient instance</param>
        /// <returns> TRUE if chain added successfully, otherwise FALSE is returned</returns>
        public bool A2bAddChainToA2bSdkGlobalClient(A2bSdkGlobalClient a2BSdkGlobalClient)
        {
            // A null global client yields false, and nothing is registered.
            if (a2BSdkGlobalClient != null)
            {
                // Registers the current chain instance. After a later A2bSDKInit the global client
                // still holds this old instance unless it is removed and re-added.
                a2BSdkGlobalClient.A2bAddA2bChain(oA2BChain);
                return true;
            }
            return false;
        }

        /// <summary>
        /// This function remove chain to A2bSdkGlobalClient
        /// </summary>
        /// <param name="a2BSdkGlobalClient">A2bSdkGlobalClient instance</param>
        /// <returns> TRUE if chain added successfully, otherwise FALSE is returned</returns>
        public bool A2bRemoveChainFromA2bSdkGlobalClient(A2bSdkGlobalClient a2BSdkGlobalClient)
        {
            // A null global client yields false.
            if (a2BSdkGlobalClient != null)
            {
                // Only succeeds in detaching if this is the same chain instance that was added,
                // that is, no A2bSDKInit happened in between.
                a2BSdkGlobalClient.A2bRemoveA2bChain(oA2BChain);
                return true;
            }
            return false;
        }

        /// <summary>
        /// This function UpdateNodeIDOfEachNodeForChainID
        /// </summary>
        /// <param name="a2bGraphNodes">arraylist of A2bGraphNode</param>
        /// <param name="chainID">chain ID </param>
        /// <returns> TRUE if listed updated successfully, otherwise FALSE is returned</returns>
        public bool A2bUpdateNodeIDOfEachNodeForChainID(ArrayList a2bGraphNodes, int chainID)
        {
            return oA2BChain.UpdateNodeIDOfEachNodeForChainID(a2bGraphNodes, chainID);
        }

        #endregion

        #region Misc

        /// <summary>
        /// This function gets the SDK version
        /// </summary>
        /// <returns> SDK version as string.</returns>
        public string A2bGetVersionInfo()
        {
            // Does not touch the chain, so it is usable before A2bSDKInit.
            return VersionInfo.SdkVersion;
        }

        #endregion;

        #region Register

        /// <summary>
        /// Write a value to a node register
        /// </summary>
        /// <param name="nodeID"> NodeID at which this API is applicable. NodeId value for Maiin node is -1 and for 
        ///sub nodes it starts from 0 to (n-1). where n is total number of sub nodes</param>
        /// <param name="regAddr">Register address from where the value need to be read.</param>
        /// <param name="val"> Register value to be written.</param>
        /// <returns> TRUE if writing the value to the indicated node register is successful otherwise FALSE is returned.</returns>
        public bool A2bRegWr(int nodeID, int regAddr, int val)
        {
            // Node IDs follow the convention used throughout: -1 is the main node, and sub nodes
            // are 0 to n-1.
            return oA2BChain.RegWr(nodeID, regAddr, val);
        }
        /// <summary>
        /// Overload without a value. What gets written is decided by the chain.
        /// </summary>
        public bool A2bRegWr(int nodeID, int regAddr)
        {
            return oA2BChain.RegWr(nodeID, regAddr);
        }

        /// <summary>
        /// Write a list of value to a node register
        /// </summary>
        /// <param name="nodeID"> NodeID at which this API is applicable. NodeId value for Maiin node is -1 and for 
        ///sub nodes it starts from 0 to (n-1). where n is total number of sub nodes</param>
        /// <param name="regAddrList">List of register addresses to be written.</param>
        /// <returns> TRUE if writing the value to the indicated node register is successful otherwise FALSE is returned.</returns>
        public bool A2bRegWr(int nodeID, List<int> regAddrList)
        {
            return oA2BChain.RegWr(nodeID, regAddrList);
        }

        /// <summary>
        /// Read a value from a node register
        /// </summary>
        /// <param name="nodeID"> NodeID at which this API is applicable. NodeId value for Maiin node is -1 and for 
        ///sub nodes it starts from 0 to (n-1). where n is total number of sub nodes</param>
        /// <param name="regAddr">Register address of the node from where the value needs to be read.</param>
        /// <param name="val">Returns value read from the register</param>
        /// <returns> TRUE if reading the value from the indicated node register is successful otherwise FALSE is returned.</returns>
        public bool A2bRegRd(int nodeID, int regAddr, out int val)
        {
            return oA2BChain.RegRd(nodeID, regAddr, out val);
        }

        /// <summary>
        /// Save a value to A2B SDK local node register without applying to HW
        /// </summary>
        /// <param name="nodeID"> NodeID at which this API is applicable. NodeId value for Maiin node is -1 and for 
        ///sub nodes it starts from 0 to (n-1). where n is total number of sub nodes</param>
        /// <param name="regAddr">Register address of the node to which the value needs to be applied.</param>
        /// <param name="val">Value to be applied to the register.</param>
        /// <returns> TRUE if the value has been set to the indicated node register is successful otherwise FALSE is returned.</returns>
        public bool A2bRegSet(int nodeID, int regAddr, int val)
        {
            // Local copy only. The hardware is untouched until a write call such as
            // A2bSetAndWriteReg or A2bRegWr.
            return oA2BChain.SetReg(nodeID, regAddr, val);
        }

        /// <summary>
        /// Save a value to A2B SDK local node register and apply to the HW
        /// </summary>
        /// <param name="nodeID"> NodeID at which this API is applicable. NodeId value for Maiin node is -1 and for 
        ///sub nodes it starts from 0 to (n-1). where n is total number of sub nodes</param>
        /// <param name="regAddr">Register address of the node to which the value needs to be applied.</param>
        /// <param name="val">Register value to be applied.</param>
        /// <returns> TRUE if the value which   has been set to the indicated node register is also successful written 
        ///to the SCM otherwise FALSE is returned.</returns>
        public bool A2bSetAndWriteReg(int nodeID, int regAddr, int val)
        {
            // Updates the local copy and the hardware in one call.
            return oA2BChain.SetAndWriteReg(nodeID, regAddr, val);
        }

        /// <summary>
        /// This function reads the a2b register for the given nodes add applies this value to local registers.
        /// </summary>
        /// <param name="nodeID"> NodeID at which this API is applicable. NodeId value for Maiin node is -1 and for 
        ///sub nodes it starts from 0 to (n-1). where n is total number of sub nodes</param>
        /// <param name="regAddr">Register address of the node to which the value needs to be applied.</param>
        /// <param name="val">Register value to be read.</param>
        /// <returns> TRUE if the value has been successful read and set to the local registers. False Otherweise.</returns>
        public bool A2bReadAndSetReg(int nodeID, int regAddr, out int val)
        {
            // The opposite direction from A2bSetAndWriteReg: hardware is read first, then the
            // local copy is overwritten with that value.
            return oA2BChain.ReadAndSetReg(nodeID, regAddr, out val);
        }

        /// <summary>
        /// This function reads a list of a2b registers for the given node and applies the values to local registers.
        /// </summary>
        /// <param name="nodeID"> NodeID at which this API is applicable. NodeId value for Maiin node is -1 and for 
        ///sub nodes it starts from 0 to (n-1). where n is total number of sub nodes</param>
        /// <param name="regAddrList">Register addresses of the node to be read.</param>
        /// <param name="val">Register values read.</param>
        /// <returns> TRUE if the values have been successful read and set to the local registers. False Otherweise.</returns>
        public bool A2bReadAndSetReg(int nodeID, List<int> regAddrList, out List<int> val)
        {
            return oA2BChain.ReadAndSetReg(nodeID, regAddrList, out val);
        }

        /// <summary>
        /// This function read a value from a node local register
        /// </summary>
        /// <param name="nodeID"> NodeID at which this API is applicable. NodeId value for Maiin node is -1 and for 
        ///sub nodes it starts from 0 to (n-1). where n is total number of sub nodes</param>
        /// <param name="regAddr">Register address of the node from where the value need to be read </param>
        /// <param name="val">Returns values read from the node register </param>
        /// <returns> TRUE if the read from the node local register is successful otherwise FALSE is returned. </returns>
        public bool A2bRegGet(int nodeID, int regAddr, out int val)
        {
            // Reads the local copy only. No hardware access takes place.
            return oA2BChain.GetReg(nodeID, regAddr, out val);
        }


        /// <summary>
        /// This function fetches all the register address, value pair from the indicated node's local register.
        /// </summary>
        /// <param name="nodeID"> NodeID at which this API is applicable. NodeId value for Maiin node is -1 and for 
        ///sub nodes it starts from 0 to (n-1). where n is total number of sub nodes</param>
        /// <returns> Returns all the register address, value pair from the indicated node's local register</returns>
        public IList<RegAddrValPair> A2bGetAllRegister(int nodeID)
        {
            return oA2BChain.GetAllRegister(nodeID);
        }

        /// <summary>
        ///  this function set a list of register address, value pair to the indicated node local register
        /// </summary>
        /// <param name="nodeID"> NodeID at which this API is applicable. NodeId value for Maiin node is -1 and for 
        ///sub nodes it starts from 0 to (n-1). where n is total number of sub nodes</param>
        /// <param name="regValList"> List of register and its values to be set </param>
        /// <returns> True if the setting is successful, False otherwise</returns>
        public bool A2bSetAllRegister(int nodeID, List<RegAddrValPair> regValList)
        {
            return oA2BChain.SetAllRegister(nodeID, regValList);
        }
        #endregion Register

        #region Node configuration

        /// <summary>
        /// Sets a node's policy to the given policy values.
        /// </summary>
        /// <param name="nodeID"> NodeID at which this API is applicable. NodeId value for Maiin node is -1 and for 
        ///sub nodes it starts from 0 to (n-1). where n is total number of sub nodes</param>
        /// <param name="policy">oPolicy object that contains the policy values for the
        /// indicated node.</param>
        /// <returns>TRUE if the policy is set successfully, otherwise FALSE is returned.</returns>
        public bool A2bSetNodePolicy(int nodeID, NodePolicy policy)
        {
            return oA2BChain.SetNodePolicy( nodeID, policy);
        }

        /// <summary>
        /// Returns the node's policy
        /// </summary>
        /// <param name="nodeID"> NodeID at which this API is applicable. NodeId value for Maiin node is -1 and for 
        ///sub nodes it starts from 0 to (n-1). where n is total number of sub nodes</param>
        /// <returns> Returns the node's policy as oNodePolicy object.</returns>
        public NodePolicy A2bGetNodePolicy(int nodeID)
        {
            return oA2BChain.GetNodePolicy(nodeID);
        }

        /// <summary>
        /// Returns the node properties Vendor ID, Product ID, Slave ADD, Custom name, Node ADDR and Algorithm.
        /// </summary>
        /// <param name="nodeID"> NodeID at which this API is applicable. NodeId value for Maiin node is -1 and for 
        ///sub nodes it starts from 0 to (n-1). where n is total number of sub nodes</param>
        /// <returns> returns the node properties Vendor ID, Product ID, Slave ADD, Custom name, Node ADDR and Algorithm. </returns>
        public NodeProp A2bGetNodeProp(int nodeID)
        {
            return oA2BChain.GetNodeProp(nodeID);
        }

        /// <summary>
        /// Sets the proprties of the indicated node based on the specified NCF file
        /// </summary>
        /// <param name="nodeID"> NodeID at which this API is applicable. NodeId value for Maiin node is -1 and for 
        ///sub nodes it starts from 0 to (n-1). where n is total number of sub nodes</param>
        /// <param name="nodeProp"> Node properties value.</param>
        /// <returns>Returns TRUE if node configuration is set successfully otherwise FALSE is returned.</returns>
        public bool A2bSetNodeProp(int nodeID, NodeProp nodeProp)
        {
            return oA2BChain.SetNodeProp(nodeID, nodeProp);
        }

        /// <summary>
        /// Get the attributes and elements which are not validated with the mandatory list
        /// </summary>
        /// <param name="nodeID"> NodeID at which this API is applicable. NodeId value for Maiin node is -1 and for 
        ///sub nodes it starts from 0 to (n-1). where n is total number of sub nodes</param>
        /// <param name="nodeRes"> list containing the attributes and elements which are not validated</param>
        /// <returns> return the validation status</returns>
        public bool A2bGetValidationRes(int nodeID, out List<nodevalidationRes> nodeRes)
        {
            // The list is always empty and the result always true. nodeID is not consulted.
            nodeRes = new List<nodevalidationRes>();
            return true;
        }

        /// <summary>
        /// Exports the A2B node configuration to the discovered node.
        /// </summary>
        /// <param name="nodeID"> NodeID at which this API is applicable. NodeId value for Maiin node is -1 and for 
        ///sub nodes it starts from 0 to (n-1). where n is total number of sub nodes</param>
        /// <returns>Returns TRUE if the export is successful otherwise FALSE is returned.</returns>
        public bool A2bExportNCF(int nodeID)
        {
            return oA2BChain.ExportNCF(nodeID);
        }

        /// <summary>
        /// API for UI to import node's configuration file and configure it on the node.
        /// </summary>
        /// <param name="nodeID"> NodeID at which this API is applicable. NodeId value for Maiin node is -1 and for 
        ///sub nodes it starts from 0 to (n-1). where n is total number of sub nodes</param>
        /// <returns>Returns TRUE if the import and set is successful otherwise FALSE is returned.</returns>
        public bool A2bImportNCF(int nodeID)
        {
            return oA2BChain.ImportNCF(nodeID);
        }

        /// <summary>
        /// API will set the shape image of Nodes based on the given input
        /// </summary>
        /// <param name="A2bNodeLabelList"></param>
        public void A2BSetShapeList(IDictionary<string, string> A2bNodeLabelList)
        {
            // Keys and values are passed through unchanged to the chain's label handling.
            oA2BChain.SetNodeLabel(A2bNodeLabelList);
        }

        /// <summary>
        /// API to write Module Info table. This API does the validation.
        /// </summary>
        public bool A2bWriteModuleInfo(int nodeID, A2BModuleInfoPolicy policy)
        {
            return oA2BChain.WriteModuleInfo(nodeID, policy);
        }

        /// <summary>
        /// API to set Expor Policy for node
        /// </summary>
        public bool A2bSetExportPolicy(int nodeID, A2bNodeExportPolicy policy)
        {
            return oA2BChain.SetExportPolicy(nodeID, policy);
        }

        /// <summary>
        /// API to set Import Policy for node
        /// </summary>
        public bool A2bSetImportPolicy(int nodeID, A2bNodeImportPolicy policy)
        {
            return oA2BChain.SetImportPolicy(nodeID, policy);
        }
        #endregion

        #region Peripherals Configuration

        /// <summary>
        /// Sets a list of peripheral device configurations to the A2B nodes.
        /// </summary>
        /// <param name="nodeID"> NodeID at which this API is applicable. NodeId value for Maiin node is -1 and for 
        ///sub nodes it starts from 0 to (n-1). where n is total number of sub nodes</param>
        /// <param name="periCfg"> List of of peripheral device configurations to the A2B nodes</param>
        /// <returns> Returns TRUE if the peripheral config is set successfully, otherwise FALSE is returned.</returns>
        public bool A2bSetPeriConfig(int nodeID, List<PeriProp> periCfg)
        {
            return oA2BChain.SetPeriConfig(nodeID, periCfg);
        }

        /// <summary>
        /// Sets a peripheral device configuration to the A2B nodes
        /// </summary>
        /// <param name="nodeID"> NodeID at which this API is applicable. NodeId value for Maiin node is -1 and for 
        ///sub nodes it starts from 0 to (n-1). where n is total number of sub nodes</param>
        /// <param name="periCfg"> peripheral device configuration</param>
        /// <returns> Returns TRUE if the peripheral config is added successfully, otherwise FALSE is returned.</returns>
        public bool A2bAddPeriConfig(int nodeID, PeriProp periCfg)
        {
            return oA2BChain.AddPeriConfig(nodeID, periCfg);
        }

        /// <summary>
        /// Adds an empty peripheral device configuration for the indicated node. later the property of this 
        /// empty peripheral configuration can be changed specific for a peripheral device.
        /// </summary>
        /// <param name="nodeID"> NodeID at which this API is applicable. NodeId value for Maiin node is -1 and for 
        ///sub nodes it starts from 0 to (n-1). where n is total number of sub nodes</param>
        /// <param name="numPeriDevice"> Number of peripheral device</param>
        /// <returns>Returns TRUE if the peripheral config is added successfully, otherwise FALSE is returned.</returns>
        public bool A2bAddPeriConfig(int nodeID, int numPeriDevice)
        {
            return oA2BChain.AddPeriConfig(nodeID, numPeriDevice);
        }

        /// <summary>
        /// Removes all of the peripheral items from the peripheral config table.
        /// </summary>
        /// <param name="nodeID"> NodeID at which this API is applicable. NodeId value for Maiin node is -1 and for 
        ///sub nodes it starts from 0 to (n-1). where n is total number of sub nodes</param>
        /// <returns>Returns TRUE if the REMOVE all operation is successful otherwise FALSE is returned.</returns>
        public bool A2bRemovePeriAll(int nodeID)
        {
            return oA2BChain.RemovePeriAll(nodeID);
        }

        /// <summary>
        /// Removes a peripheral item from the peripheral config table given its
        /// "pos" in the table
        /// </summary>
        /// <param name="nodeID"> NodeID at which this API is applicable. NodeId value for Maiin node is -1 and for 
        ///sub nodes it starts from 0 to (n-1). where n is total number of sub nodes</param>
        /// <param name="pos"> pos in the table of the peripheral item to be removed</param>
        /// <returns> Returns TRUE if remove is successful otherwise FALSE is returned.</returns>
        public bool A2bRemovePeriConfig(int nodeID, int pos)
        {
            return oA2BChain.RemovePeriConfig(nodeID, pos);
        }

        /// <summary>
        /// Sets the peripheral device configuration by specifying the
        /// device's position within the table. This position might be determined
        /// by querying the bit definition field.
        /// </summary>
        /// <param name="nodeID"> NodeID at which this API is applicable. NodeId value for Maiin node is -1 and for 
        ///sub nodes it starts from 0 to (n-1). where n is total number of sub nodes</param>
        /// <param name="pos">The peripherals position within the table.</param>
        /// <param name="periCfg"> The peripheral device configuration object. </param>
        /// <returns>Returns TRUE if set operation is successful otherwise FALSE is returned.</returns>
        public bool A2bSetPeriConfig(int nodeID, int pos, PeriProp periCfg)
        {
            return oA2BChain.SetPeriConfig(nodeID, pos, periCfg);
        }

        /// <summary>
        /// Return the peripheral device configuration by specifying the
        /// device's position within the table. This position might be determined
        /// by querying the bit definition field.
        /// </summary>
        /// <param name="nodeID"> NodeID at which this API is applicable. NodeId value for Maiin node is -1 and for 
        ///sub nodes it starts from 0 to (n-1). where n is total number of sub nodes</param>
        /// <param name="pos">The peripherals position within the table.</param>
        /// <param name="periCfg">The peripheral device configuration object</param>
        /// <returns>Returns TRUE if get operation is successful otherwise FALSE is returned.</returns>
        public bool A2bGetPeriConfig(int nodeID, int pos, out PeriProp periCfg)
        {
            return oA2BChain.GetPeriConfig(nodeID, pos, out periCfg);
        }

        /// <summary>
        /// Return the list of peripheral device configuration by specifying the
        /// device's position within the table. This position might be determined
        /// by querying the bit definition field.
        /// </summary>
        /// <param name="nodeID"> NodeID at which this API is applicable. NodeId value for Maiin node is -1 and for 
        ///sub nodes it starts from 0 to (n-1). where n is total number of sub nodes</param>
        /// <param name="pos">The peripherals position within the table.</param>
        /// <param name="periCfg">The peripheral device configuration object</param>
        /// <returns>Returns TRUE if get operation is successful otherwise FALSE is returned.</returns>
        public bool A2bGetPeriConfig(int nodeID, int pos, out List<PeriProp> periCfg)
        {
            return oA2BChain.GetPeriConfig(nodeID, pos, out periCfg);
        }



        /// <summary>
        /// Writes a peripheral device according to the specifications contained in the peripheral properties packet.
        /// </summary>
        /// <param name="nodeID"> NodeID at which this API is applicable. NodeId value for Maiin node is -1 and for 
        ///sub nodes it starts from 0 to (n-1). where n is total number of sub nodes</param>
        /// <param name="pos">The peripherals position within the table.</param>
        /// <param name="opInfo">The peripheral device configuration object</param>
        /// <returns>Returns TRUE if write operation is successful otherwise FALSE is returned.</returns>
        public bool A2bPeriWrite(int nodeID, int pos, PeriOpInfo opInfo)
        {
            return oA2BChain.WriteRemotePeri(nodeID, pos, opInfo);
        }
        /// <summary>
        /// Reads from a peripheral device according to the specifications contained in the peripheral properties packet.
        /// </summary>
        /// <param name="nodeID"> NodeID at which this API is applicable. NodeId value for Maiin node is -1 and for 
        ///sub nodes it starts from 0 to (n-1). where n is total number of sub nodes</param>
        /// <param name="pos">The peripherals position within the table.</param>
        /// <param name="opInfo">The peripheral device configuration object</param>
        /// <returns>Returns TRUE if read operation is successful otherwise FALSE is returned.</returns>
        public bool A2bPeriRead(int nodeID, int pos, PeriOpInfo opInfo)
        {
            return oA2BChain.RemotePeripheralReadWrite(nodeID, pos, opInfo);
        }

        /// <summary>
        /// Programs the selected peripheral block to the desired state
        /// </summary>
        /// <param name="nodeID"> NodeID at which this API is applicable. NodeId value for Maiin node is -1 and for 
        ///sub nodes it starts from 0 to (n-1). where n is total number of sub nodes</param>
        /// <param name="pos">The position of the device in the table.</param>
        /// <returns>Returns TRUE if block program operation is successful otherwise FALSE is returned.</returns>
        public bool A2bPeriBlockProgram(int nodeID, int pos)
        {
            return oA2BChain.ProgramPeripheral(nodeID, pos);
        }

        /// <summary>
        /// Gets the peripheral status
        /// </summary>
        /// <param name="nodeID"> NodeID at which this API is applicable. NodeId value for Maiin node is -1 and for 
        ///sub nodes it starts from 0 to (n-1). where n is total number of sub nodes</param>
        /// <param name="pos">The position of the device in the table.</param>
        /// <param name="status">Will hold the returned peripheral status enumeration</param>
        /// <returns> Returns TRUE if read operation is successful otherwise FALSE is returned.</returns>
        public bool A2bGetPeriStatus(int nodeID, int pos, out A2B_PERI_STATUS status)
        {
            return oA2BChain.ReadRemotePeri(nodeID, pos, out status);
        }


        #endregion Peripherals Configuration

        #region Network Configuration

        /// <summary>
        /// This function gets the node discovery status for the requested node
        /// </summary>
        /// <param name="nodeID"> NodeID at which this API is applicable. NodeId value for Maiin node is -1 and for 
        ///sub nodes it starts from 0 to (n-1). where n is total number of sub nodes</param>
        /// <param name="status">Will contain the returned status idscovery status oobject.</param>
        /// <returns> Returns TRUE.</returns>
        public bool A2bGetNodeDiscvryStatus(int nodeID, out NodeDiscoveryStatus status)
        {
            // ret is never changed, so this always returns true. status comes only from the out
            // argument.
            bool ret = true;
            // The chain's return value, if any, is discarded.
            oA2BChain.GetNodeSDiscvrytatus(nodeID, out status);
            return ret;
        }

        /// <summary>
        /// This function Add new contributor node at the last of active connectors
        /// </summary>
        /// <returns>Returns node properties of the added node as NodeProp object.</returns>
        public NodeProp A2bAddSubNode()
        {
            // The new sub node goes after the existing ones. Its ID is then the previous sub-node
            // count.
            return oA2BChain.AddSubNode();
        }

        /// <summary>
        /// This function Add new contributor node at the last of active connectors
        /// </summary>
        /// <param name="prop">Node properties value in NodeProp object.</param>
        /// <returns>Returns TRUE if the contributor node add is successful otherwise FALSE is returned.</returns>
        public bool A2bAddSubNode(NodeProp prop)
        {
            return oA2BChain.AddSubNode(prop);
        }

        /// <summary>
        /// This function Add new controller node at the last of active connectors
        /// </summary>
        /// <returns>Returns node properties of the added node as NodeProp object.</returns>
        public NodeProp A2bAddMainNode()
        {
            // Same main-node creation that A2bSDKInit performs when autoNetwork is true.
            return oA2BChain.AddMainNode();
        }

        /// <summary>
        /// This function Add new controller node at the last of active connectors
        /// </summary>
        /// <param name="prop">Node properties value in NodeProp object.</param>
        /// <returns>Returns TRUE.</returns>
        public bool A2bAddMainNode(NodeProp prop)
        {
            // The main node is created first so that ID -1 exists when the properties are applied
            // to it.
            oA2BChain.AddMainNode();
            // -1 addresses the main node. The result of this call is discarded, so this overload
            // always returns true.
            oA2BChain.SetNodeProp(-1, prop);
            return true;
        }

        /// <summary>
        /// This function removes the contributor node from the indicated position.  
        /// </summary>
        /// <param name="nID">Node index form where the node need to be removed</param>
        /// <returns>Returns TRUE if contributor node is successfully removed otherwise FALSE is returned.</returns>
        public bool A2bRemoveSubNode(int nID)
        {
            // nID uses the sub-node index convention, 0 to n-1. The main node (-1) is not a sub
            // node.
            return oA2BChain.RemoveSubNode(nID);
        }


        /// <summary>
        /// This function Inserts a contributor node at the given position.  
        /// </summary>
        /// <param name="nodeID">Node index where the node needs to be added.</param>
        /// <returns>Returns node properties of the inserted node as NodeProp object</returns>
        public NodeProp A2bInsertSubNode(int nodeID)
        {
            return oA2BChain.InsertSubNode(nodeID);
        }
        /// <summary>
        /// This function returned number of contributor node present in the network 
        /// </summary>
        /// <returns>Returns number of contributor nodes</returns>
        public int A2bGetNumberOfSubNodes()
        {
            // Counts configured sub nodes. Compare A2bGetNumberOfDiscoveredSubNodes, which counts
            // only active ones.
            return oA2BChain.NumberofSubNodes;
        }
        /// <summary>
        /// This function returned number of discovered   contributor node present in the network  
        /// </summary>
        /// <returns>Returns number of contributor nodes</returns>
        public int A2bGetNumberOfDiscoveredSubNodes()
        {
            // Can be lower than A2bGetNumberOfSubNodes when not all configured nodes were found on
            // the bus.
            return oA2BChain.NumberofActiveSubNodes;
        }

        /// <summary>
        /// this function for changing the MAIN I2C address
        /// </summary>
        /// <returns>Returns TRUE if the address change is successful otherwise FALSE is returned.</returns>
        public bool A2bSetI2CMainAddr()
        {
            return oA2BChain.SetNodeI2CAddr();
        }

        /// <summary>
        /// This function Get the m_NetworkPolicy object setting.
        /// </summary>
        /// <returns>Returns a2b network Policy</returns>
        public A2bNwPolicy A2bGetNetworkPolicy()
        {
            // Returns the chain's policy object itself, so callers can read the current settings
            // through it.
            return oA2BChain.NwPolicy;
        }

        /// <summary>
        /// This function refrehs  the network status by getting actual status bit value from HW.
        /// </summary>
        /// <returns>Returns TRUE if the network refresh is successful otherwise FALSE is returned.</returns>
        public bool A2bRefreshNetworkStatus()
        {
            return oA2BChain.RefreshNetworkStatus();
        }


        /// <summary>
        /// This function sets the given value to the m_NetworkPolicy object.
        /// </summary>
        /// <param name="NwPolicy">Value to be set to the m_NetworkPolicy member of a2bNetwork object</param>
        public void A2bSetNetworkPolicy(A2bNwPolicy NwPolicy)
        {
            // Replaces the whole policy. The trace setters below change only one field each.
            oA2BChain.NwPolicy = NwPolicy;
        }

        /// <summary>
        /// For Debug: Enable trace for stack level register read/write and print message
        /// </summary>
        /// <param name="NwPolicy"></param>
        public void A2bSetNetworkTrace(A2bNwPolicy NwPolicy)
        {
            // Only bTrace is copied from the argument. All other policy fields of the chain keep
            // their values.
            oA2BChain.NwPolicy.oStackDebug.bTrace = NwPolicy.oStackDebug.bTrace;
        }

        /// <summary>
        /// For Debug: Indicate full path of filename to log register read/write messages in stack level.
        /// </summary>
        /// <param name="NwPolicy"></param>
        public void A2bSetNetworkTracePath(A2bNwPolicy NwPolicy)
        {
            // Only FilePath is copied. The trace on/off flag is set separately by
            // A2bSetNetworkTrace.
            oA2BChain.NwPolicy.oStackDebug.FilePath = NwPolicy.oStackDebug.FilePath;
        }

        #endregion Network Configuration

        #region Context

        /// <summary>
        /// This function updates SCM with network information
        /// </summary>
        /// <param name="startNwMonitor">Indicates whether start the background network thread if it is TRUE, else FALSE</param>
        /// <returns>Returns TRUE if the updated is successful otherwise FALSE is returned.</returns>
        public bool A2bDiscover(bool startNwMonitor)
        {
            // Discovery is carried out by downloading the program. startNwMonitor decides whether
            // background monitoring starts afterwards.
            return oA2BChain.DownloadProgram(startNwMonitor);
        }

        /// <summary>
        /// This function will be called when user attempts to auto slot calculation from GUI by clicking the Auto button.
        /// This function will call the A2BChain API for running auto slot calculation after checking an
        /// application defined bInAutoButtonSelected flag, which will be used to keep the status of
        /// Auto button as ON.It means the preference for Auto slot assignment would not be overridden.
        /// </summary>
        /// <returns>Returns TRUE if the slot calculation is successful otherwise FALSE is returned..</returns>
        public bool A2bAutoSlotCalc()
        {
            return oA2BChain.AutoSlotCalc();
        }

        /// <summary>
        /// This function will be called when user attempts to auto response calculation from GUI by clicking the Auto button.
        /// This function will call the A2BChain API for running auto response calculation after checking an
        /// application defined bInAutoButtonSelected flag, which will be used to keep the status of
        /// Auto button as ON.It means the preference for Auto response assignment would not be overridden.
        /// </summary>
        /// <returns> Returns TRUE if the response calculation is successful otherwise FALSE is returned.</returns>
        public bool A2bAutoRespCalc()
        {
            return oA2BChain.AutoRespCalc();
        }

        /// <summary>
        /// This function calls the A2BChain API function for validation checking of the network. 
        /// </summary>
        /// <returns> Returns TRUE if the network is validation is successful otherwise FALSE is returned.</returns>
        public bool A2bNwValidate()
        {
            return oA2BChain.NwValidate();
        }

        /// <summary>
        /// This function trigger all the validation and calculations
        /// 1. Node validation.
        /// 2. Auto slot calculation
        /// 3. 4. Network validation.
        /// 5.Power calculation 
        /// </summary>
        /// <returns> Returns the result of the compile; GuiDelegates are invoked in case of validation failure </returns>

        public bool A2bAutoCalcAndValidate()
        {
            // One call runs the whole validate-and-calculate sequence listed above. Failures are
            // reported through GUI requests as well as through the return value.
            return oA2BChain.Compile();
        }

        /// <summary>
        /// This function Checks whether the number of slot assigned for a specific ever-reporting node
        /// exceeds the limit (32, 4-Full)
        /// </summary>
        /// <returns> True if slot limit exceeds, false otherwise.</returns>
        public bool A2bSlotLimitChk()
        {
            // True means the limit is exceeded, so a true result is the error case here.
            return oA2BChain.CheckSlotLimit();
        }

        /// <summary>
        /// This function gets the network discovery status.
        /// </summary>
        /// <param name="nwDiscStat">Network discovery status object</param>
        /// <returns> Returns TRUE if get call is successful otherwise FALSE is returned.</returns>
        public bool A2bGetNwDiscvryRes(out NwDiscvryStatus nwDiscStat)
        {
            return oA2BChain.GetNwDiscvryRes(out nwDiscStat);
        }

        /// <summary>
        /// This function requests the ADI_A2B_SDK_STATE object to pause/stop the background network monitoring.
        /// </summary>
        /// <returns>Returns TRUE if the pause is successful otherwise FALSE is returned.</returns>
        public bool A2bPauseNwMonitor()
        {
            return oA2BChain.PauseNwMonitor();
        }

        /// <summary>
        /// This function requests the ADI_A2B_SDK_STATE object to resume/start the background network monitoring for discovery.
        /// </summary>
        /// <returns>Returns TRUE if the resume is successful otherwise FALSE is returned.</returns>
        public bool A2bResumeNwMonitor()
        {
            return oA2BChain.ResumeNwMonitor();
        }

        /// <summary>
        /// This function for Destroying the network and going to "GRAPHC_NODES_CONFIGURATION_DONE" state 
        /// </summary>
        /// <param name="nErr"> error value from the discovery stack on HW, this will have more information,
        /// as in what all failed while discovery</param>
        /// <returns>Returns TRUE if the NW state set operation is successful otherwise FALSE is returned.</returns>
        public bool A2bEnterPreDiscovery(uint nErr)
        {
            // nErr is handed to the chain unchanged.
            return oA2BChain.EnterPreDiscovery(nErr);
        }

        /// <summary>
        /// This function returns the State of A2B SDK..
        /// </summary>
        /// <param name="state">state value is SPORT_DETECTION, ADDRESS_DISCOVERY, NODE_DISCOVERY, PROGRAM, DONE
        ///, INITIALISE, FAIL</param>
        /// <returns>Return True if get call is successful, otherwise FALSE is returned.</returns>
        public bool A2bGetSdkState(out ADI_A2B_SDK_STATE state)
        {
            return oA2BChain.GetSdkState(out state);
        }

        /// <summary>
        /// This function remove all nodes
        /// </summary>
        /// <returns> Returns True. </returns>
        public bool A2bRemoveAll()
        {
            // The chain drops its nodes and streams and keeps only the target properties and a
            // fresh main node. Always returns true.
            oA2BChain.CreateA2bChainForDiscovery(false);
            return true;
        }

        /// <summary>
        /// This function returns node names of all Main and Sub nodes.
        /// </summary>
        /// <param name="nodeNames">Array of strings containing name of Main and subnodes</param>
        /// <returns>This function returns TRUE if node name is fetched.</returns>
        public bool A2bGetAllNodeNames(out List<string> nodeNames)
        {
            return oA2BChain.GetAllNodeNames(out nodeNames);
        }

        /// <summary>
        /// This function gets the network monitoring status.
        /// </summary>
        /// <param name="nwStatus">Network Monitoring status object</param>
        /// <returns> Returns TRUE if get call is successful otherwise FALSE is returned.</returns>
        public bool A2bGetNwMonitorStatus(out NwMonitoringStatus nwStatus)
        {
            return oA2BChain.GetNwMonitorStatus(out nwStatus);
        }

        /// <summary>
        /// This function returns the calculated bandwidth object.
        /// </summary>
        /// <returns> BW calc object.</returns>
        public BwCalc A2bGetNwBwInfo()
        {
            // The bandwidth is recomputed first, so the property read next reflects the current
            // configuration and not an earlier calculation.
            oA2BChain.GetNwBwInfo();
            // Returns the chain's stored result object.
            return oA2BChain.CalculatedBandwidth;
        }

        /// <summary>
        /// This function initiates the auto calculation of a main node response cycle 
        /// </summary>
        /// <returns>Returns TRUE if the main node response cycle calculation is successful otherwise FALSE is returned.</returns>
        public bool UpdateMainNodeRespCycles(bool bConservative)
        {
            // bConservative is passed straight to the chain's automatic calculation.
            return oA2BChain.MainNodeRespCycleUpdate(bConservative);
        }

        /// <summary>
        /// This function initiates the manual calculation of a main node response cycle 
        /// </summary>
        /// <param name="nRespCycles">Main node response cycle value</param>
        /// <returns> Returns TRUE if the main node response cycle calculation is successful otherwise FALSE is returned.</returns>
        public bool ManualUpdateMainNodeRespCycles(uint nRespCycles)
        {
            return oA2BChain.MainNodeRespCycleUpdateManual(nRespCycles);
        }

        /// <summary>
        /// This function gets the main node response cycle 
        /// </summary>
        /// <param name="nRespCycles">Main node response cycle value</param>
        /// <returns>Returns TRUE if the get call is successful otherwise FALSE is returned.</returns>
        public bool GetMainNodeRespCycles(out uint nRespCycles)
        {
            return oA2BChain.GetMainNodeRespCycles(out nRespCycles);
        }

        /// <summary>
        /// This function updates the sub nodes response cycle by applying the newly calculated main node response cycle.
        /// </summary>
        /// <param name="respCycles">Respon cycles value</param>
        /// <returns>Returns TRUE if update is successful otherwise FALSE.</returns>
        public bool ApplyRespCyclesToSubNode(int respCycles)
        {
            // Meant to run after the main node's response cycles have been updated, so the sub
            // nodes receive the new value.
            return oA2BChain.ApplyRespCyclesToSubNode(respCycles);
        }

        /// <summary>
        /// This function Set the given details as BwParams.
        /// </summary>
        /// <param name="Params"> BwParams object </param>
        /// <returns> Returns TRUE if the set parameter is successful otherwise FALSE is returned.</returns>
        public bool SetPrams(BwParams Params)
        {
            return oA2BChain.SetBwParameters(Params);
        }

        /// <summary>
        /// This function sets the specified A2B network communication protocol.
        /// </summary>
        /// <param name="protocol">Transact protocol type</param>
        /// <returns> Returns TRUE if the protocol is set successfully otherwise FALSE is returned.</returns>
        public bool A2bSetNwCommProtocol(A2bTransactProtocol protocol)
        {
            return oA2BChain.SetChainInterface(protocol);
        }

        /// <summary>
        /// This function gets the specified A2B network communication protocol.
        /// </summary>
        /// <returns>Returns the current transact protocol.</returns>
        public A2bTransactProtocol A2bGetNwCommProtocol()
        {
            return oA2BChain.GetChainInterface();
        }

        /// <summary>
        /// This function gets the updated slot size.
        /// </summary>
        /// <param name="UpSize">2BDownstreamSlotsize</param>
        /// <param name="DnSize">ADI_A2B_UPSTREAM_SLOT_SIZE</param>
        public void A2bGetUpdatedSlotSize(out int UpSize, out int DnSize)
        {
            // These defaults only satisfy the out contract. The chain call below supplies the real
            // values.
            UpSize = 0;
            DnSize = 0;

            oA2BChain.GetUpdatedSlot(out UpSize, out DnSize);
        }

        #endregion Context

        #region Audio Streaming

        /// <summary>
        /// This function adds a new stream to the global stream configuration.
        /// This function can throw SDK exceptions in case of error.
        /// </summary>
        /// <param name="stream">New stream that need to add</param>
        /// <returns> Returns TRUE if addtion of a stream is successful otherwise FALSE is returned.</returns>
        public bool A2bAddStream(ADI_A2B_STREAM stream)
        {
            return oA2BChain.AddStream(stream);
        }

        /// <summary>
        /// This function removes a stream from the global stream
        /// configuration given the stream's position within that configuration.
        /// </summary>
        /// <param name="pos"> The position in the list of the stream to delete</param>
        /// <returns>Returns TRUE if the remove operation is successful otherwise FALSE is returned.</returns>
        public bool A2bRemoveStream(int pos)
        {
            // Tolerates a missing chain, unlike most members. With nothing configured, removal
            // counts as success.
            if (oA2BChain != null)
                return oA2BChain.RemoveStreamByPos(pos);
            else
                return true;
        }

        /// <summary>
        /// This function replaces a stream found within the global stream configuration with
        /// the new stream object.
        /// </summary>
        /// <param name="pos">The position in the stream list of the stream to replace with the
        ///new stream</param>
        /// <param name="stream">The new stream to replace the old one with</param>
        /// <returns>Returns TRUE if the stream replace is successful otherwise FALSE is returned.</returns>
        public bool A2bReplaceStream(int pos, ADI_A2B_STREAM stream)
        {
            return oA2BChain.ReplaceStreamByPos(pos, stream);
        }


        /// <summary>
        /// This function validates the stream details.This function should be called before sending the streaming details
        /// to  A2b SDK
        /// </summary>
        /// <param name="stream">The stream to validate.</param>
        /// <returns> Returns TRUE.</returns>
        public bool A2bValidateStream(ADI_A2B_STREAM stream)
        {
            // The three checks run in this order: the stream itself, then the stream list against
            // slot size, then the slot limit. Problems are reported by the chain, not through the
            // return value, which is always true.
            oA2BChain.CheckIfStreamIsValid(stream);
            oA2BChain.ValidateStreamListAgainstSlotSize();
            oA2BChain.CheckSlotLimit();
            return true;
        }

        /// <summary>
        /// This function returns the details of a stream from the stream list
        /// given its position.
        /// </summary>
        /// <param name="pos">The position in local stream list of the stream to get.</param>
        /// <returns> Returns the stream found at the given position otherwise returns NULL.</returns>
        public ADI_A2B_STREAM A2bGetStream(int pos)
        {
            return oA2BChain.GetStreamByPos(pos);
        }

        /// <summary>
        /// This function returns the new stream object
        /// </summary>
        /// <returns> Return new stream object.</returns>
        public ADI_A2B_STREAM A2bGetNewStream()
        {
            return oA2BChain.GetNewStream();
        }

        /// <summary>
        /// This function adds a destination node to a stream's destination node
        /// list.This function adds a single destination to a stream.
        /// </summary>
        /// <param name="pos">The position in the local stream list</param>
        /// <param name="nodeID">The nodeID to add as a destination</param>
        /// <returns>Returns TRUE if the add is successful otherwise FALSE is returned.</returns>
        public bool A2bAddDestIDtoStream(int pos, int nodeID)
        {
            return oA2BChain.AddDestIDtoStream(pos, nodeID);
        }

        /// <summary>
        /// This function adds a destination node to a stream's destination node list. this function add more than 1 destinations to a stream.
        /// </summary>
        /// <param name="pos">The position in the local stream list</param>
        /// <param name="destID">The nodeIDs to add as an list of destinations</param>
        /// <returns> Returns TRUE also adds the sinknodemask to stream object.</returns>
        public bool A2bAddDestIDtoStream(int pos, List<int> destID)
        {
            return oA2BChain.AddDestIDtoStream(pos, destID);
        }

        /// <summary>
        /// This function gets the validity of the position of the stream object in the stream list.
        /// </summary>
        /// <param name="pos">The position in the local stream list </param>
        /// <returns> Returns TRUE if the given position is valid otherwise FALSE is returned.</returns>
        public bool CheckIfValidPos(int pos)
        {
            return oA2BChain.CheckForValidPosToEdit(pos);
        }

        /// <summary>
        /// This function removes a destination node to a stream's destination node
        /// loist given the stream position and the node id.
        /// </summary>
        /// <param name="pos">The position in the local stream list</param>
        /// <param name="nodeID">The destinationNodeID of the destination to remove from
        /// the destination list</param>
        /// <returns> Returns TRUE if the NodeID is successfully removed from the stream destination otherwise
        /// FALSE is returned.</returns>
        public bool A2bRemoveDestIDFromStream(int pos, int nodeID)
        {
            return oA2BChain.RemoveDestIDFromStream(pos, nodeID);
        }

        /// <summary>
        /// This function gets all streams currently created in the a2b system
        /// </summary>
        /// <returns> Returns the global stream list configuration within a MainNode object.
        /// Applications can add/edit streams without this assignment to A2b_SDK Strear list.</returns>
        public IList<ADI_A2B_STREAM> A2bGetAllStreams()
        {
            // Before A2bSDKInit this returns null rather than throwing, so callers must handle
            // null.
            if (oA2BChain != null)
                return oA2BChain.GetAllStreams();

            return null;
        }

        /// <summary>
        /// This function gets the automatic calculation policy.
        /// </summary>
        /// <returns>Returns the setting of the auto slot calculation.</returns>
        public bool A2bGetAutoSlotCalc()
        {
            // Without a chain, auto slot calculation is reported as off.
            if (oA2BChain != null)
                return oA2BChain.GetAutoCalcState();

            return false;
        }

        /// <summary>
        /// This function gets the current interface used
        /// </summary>
        /// <returns>Returns the transact interface defined</returns>
        public string A2bGetCurrentInterface()
        {
            // Without a chain, the literal "Unknown" is returned instead of an interface name.
            if (oA2BChain != null)
            {
                return oA2BChain.GetCurrentInterface();
            }

            return "Unknown";
        }

        /// <summary>
        /// This function sets the list of streams into the main node / subnodes as per streamListSortOrder's values.
        /// </summary>
        /// <param name="streamList">List of stream</param>
        public void A2bSetAllStreams(List<ADI_A2B_STREAM> streamList)
        {
            oA2BChain.SetAllStreams(streamList);
        }

        /// <summary>
        /// This function modifies the streaming properties associated with the stream found at the given position.
        /// </summary>
        /// <param name="pos">The position in the list object of the
        /// stream to update.</param>
        /// <param name="attr">The stream attribute (Member variable name) of stream member that need to change.</param>
        /// <param name="val">The new value to set into the attribute</param>
        /// <returns>Returns TRUE.</returns>
        public bool A2bChangeStreamProp(int pos, string attr, object val)
        {
            // attr names a stream member as a string. Whether it matched is not reported, since
            // the result is always true.
            oA2BChain.UpdateStreamByPos(pos, attr, val);
            return true;
        }

        /// <summary>
        /// This function gets called when the user clicks the down arrow button in thestream list in the GUI.
        /// This function calls the A2BChain API function to move down the selected stream in the stream list.
        /// </summary>
        /// <param name="pos"> The position of the stream to move.</param>
        /// <returns>Returns TRUE if the movedown is successful otherwise FALSE is returned</returns>
        public bool A2bMoveStreamDown(int pos)
        {
            // pos is the stream's current index. Bounds handling is left to the chain.
            return oA2BChain.MoveStreamDownByPos(pos);
        }

        /// <summary>
        /// This function gets called when the user clicks on the up arrow button in the stream list in the GUI.
        /// This function calls the A2BChain function to move up the selected stream in the stream list .
        /// </summary>
        /// <param name="pos">The position of the stream to move.</param>
        /// <returns>Returns TRUE if the move up is successful otherwise FALSE is returned.</returns>
        public bool A2bMoveStreamUp(int pos)
        {
            return oA2BChain.MoveStreamUpByPos(pos);
        }

        /// <summary>
        /// This function writes the stream configuration out to a file, typically labeled with the extension ".a2bstream",
        /// though not enforced
        /// </summary>
        /// <param name="file"> The stream file to write.</param>
        /// <returns> returns TRUE if stream exported is successful otherwise FALSE is returned.</returns>
        public bool A2bExportStream(string file)
        {
            return oA2BChain.ExportStream(file);
        }

        /// <summary>
        /// This function reads a stream configuration from a file.
        /// </summary>
        /// <param name="file">The file to read. Validation failure needs to be handled properly with proper error message.</param>
        /// <returns> Returns TRUE if the stream import is successful otherwise FALSE is returned.</returns>
        public bool A2bImportStream(string file)
        {
            return oA2BChain.ImportStream(file);
        }
        /// <summary>
        /// This function use to Change the name of the streaming group using stream position.
        /// </summary>
        /// <param name="pos">The position in the list of the stream. </param>
        /// <param name="srcName">source name of the stream.</param>
        /// <returns>Returns TRUE.</returns>
        public bool A2bChangeStreamName(int pos, string srcName)
        {
            // The chain's result is discarded, so this always returns true.
            oA2BChain.UpdateStreamSourceName(pos, srcName);
            return true;
        }

        /// <summary>
        /// This function gets called whenever the user clicks the change auto calculation policy.
        /// This function calls the A2BChain API function to chage the auto calculation policy
        /// </summary>
        /// <param name="autoSlotCalc">Asking user about whether auto slot calc is enabled or disabled.</param>
        /// <returns> Returns TRUE if auto slot calculation policy is changed otherwise FALSE is returned.</returns>
        public bool A2bChangeAutoCalcPolicy(bool autoSlotCalc)
        {
            // Changes the policy that A2bGetAutoSlotCalc reports and that A2bGetTunnelInfo depends
            // on.
            return oA2BChain.ChangeAutoCalcPolicy(autoSlotCalc);
        }

        /// <summary>
        /// This function writes all slot configuration to main node/ SCM chip 
        /// </summary>
        /// <returns> Returns TRUE if slot configuration is successfully written, otherwise FALSE is returned.</returns>
        public bool A2bDownloadSlots()
        {
            // Writes the slot configuration already held by the chain. Run the slot calculation
            // first so that current values are written.
            return oA2BChain.DwnloadSlots();
        }

        /// <summary>
        /// This function find the source streams for the given node id and direction
        /// </summary>
        /// <param name="nodeID">id of the node</param>
        /// <param name="direction">direction of the streaming</param>
        /// <param name="busSlotInfo">length of the source slot</param>
        public List<ADI_A2B_STREAM> A2bGetSourceStream(int nodeID, A2BDataDirection direction, out Dictionary<string, int> busSlotInfo)
        {
            return oA2BChain.GetSourceStream(nodeID, direction, out busSlotInfo);
        }

        /// <summary>
        /// Same shape as A2bGetSourceStream, but for streams this node receives. busSlotInfo is
        /// filled by the chain.
        /// </summary>
        public List<ADI_A2B_STREAM> A2bGetSinkStream(int nodeID, A2BDataDirection direction, out Dictionary<string, int> busSlotInfo)
        {
            return oA2BChain.GetSinkStream(nodeID, direction, out busSlotInfo);
        }

        /// <summary>
        /// Streams that only pass through this node in the given direction.
        /// </summary>
        public List<ADI_A2B_STREAM> A2bGetPassStream(int nodeID, A2BDataDirection direction, out Dictionary<string, int> busSlotInfo)
        {
            return oA2BChain.GetPassStream(nodeID, direction, out busSlotInfo);
        }
        /// <summary>
        /// Per-node bandwidth. nodeID follows the -1 main / 0-based sub convention.
        /// </summary>
        public bool A2bGetBandwidth(int nodeID, out NodeBwInfo bwInfo)
        {
            return oA2BChain.GetBandwidth(nodeID, out bwInfo);
        }

        public bool A2bCheckifMainIs243x()
        {
            /// <summary>
            /// This function returs whether main node is 2434/2437 or not
            /// </summary>
            /// <returns>Returns TRUE if it is 243x </returns>
            return oA2BChain.GetAvailableNwDatawidthAD243x();
        }

        public bool A2bSortStreamListFor(StreamListSortOrder streamListSortOrder)
        {
            /// <summary>
            /// This function sorts the streamlist of all nodes according to the given streamListSortOrder.
            /// </summary>
            /// <param name="streamListSortOrder">enum player of ways to be sorted</param>
            /// <returns>Returns True</returns>
            oA2BChain.SortStreamListFor(streamListSortOrder);
            // Always true. The sort result is not checked.
            return true;
        }

        /// <summary>
        /// The dictionary is keyed by node ID. True means the node is locally powered.
        /// </summary>
        public bool A2bNodePowerModeInfo(out Dictionary<int, bool> isLocalPoweredNode)
        {
            /// This function returns the power modes of all the node
            /// </summary>
            /// <param name="isLocalPoweredNode">Dictionary of powermodes</param>
            /// <returns> Returns true</returns>
            return oA2BChain.GetNodePowerInfo(out isLocalPoweredNode);
        }

        #endregion

        #region Power Calculation
        /// <summary>
        /// This function returns the list of node power calc parameters
        /// </summary>
        /// <param name="powerCalcParams">list of power calc parameters corresponding to all the nodes</param>
        /// <returns>Returns True</returns>
        public bool GetA2bNodesPowerCalcParams(out List<PowerCalcParams> powerCalcParams)
        {
            return oA2BChain.GetNodesPowerParams(out powerCalcParams);
        }

        /// <summary>
        /// Returns the chain's bandwidth parameters through the out argument.
        /// </summary>
        public bool GetA2bNodesBwInfo(out BwParams BwCalcParams)
        {
            return oA2BChain.GetNodesBwParams(out BwCalcParams);
        }
        public bool SetA2bNodesPowerCalcParams(List<PowerCalcParams> powerCalcParams)
        {
            /// <summary>
            /// This function sets the list of node power calc parameters
            /// </summary>
            /// <param name="powerCalcParams">list of power calc parameters corresponding to all the nodes</param>
            /// <returns>Returns True</returns>  
            return oA2BChain.SetNodesPowerParams(powerCalcParams);
        }
        /// <summary>
        /// The dictionary is keyed by node ID and holds per-node measured lengths as float.
        /// </summary>
        public bool A2bGetCableLen(out Dictionary<int, float> CableLen)
        {
            ///<summary>
            /// This function returs the measured cable length
            /// </summary>
            /// <param name="CableLen">Dictionary in which Measured cable length wn registered </param>
            /// <returns> Returns True if calculated successfully</returns>
            return oA2BChain.GetNodeCableLen(out CableLen);
        }
        /// <summary>
        /// The overall length is returned as double, unlike the per-node float values.
        /// </summary>
        public bool A2bGetOverAllCableLen(out double OverAllCableLen)
        {
            ///<summary>
            /// This function returs the measured overall cable length
            /// </summary>
            /// <param name="OverAllCableLen">Will contain measured overall cable length</param>
            /// <returns> Returns True if calculated successfully</returns>
            return oA2BChain.GetOverAllCableLen(out OverAllCableLen);
        }
        #endregion Power Calculation

        #region Tunnel APIs

        /// <summary>
        /// This function Add new tunnel
        /// </summary>
        /// <param name="tunnel">New tunnel that need to add</param>
        /// <returns>Returns TRUE if addtion of a tunnel is successful otherwise FALSE is returned.</returns>
        public bool A2bAddTunnel(ADI_A2B_TUNNEL_STREAM tunnel)
        {
            return oA2BChain.AddDataTunnel(tunnel);
        }

        /// <summary>
        /// This function Remove a tunnel
        /// </summary>
        /// <param name="pos">Tunnel position at tunnel list</param>
        /// <returns>Returns TRUE if removal of a tunnel is successful otherwise FALSE is returned.</returns>
        public bool A2bRemoveTunnel(int pos)
        {
            return oA2BChain.DeleteDataTunnel(pos);
        }

        /// <summary>
        /// This function Replace a tunnel at given position with the given tunnel
        /// </summary>
        /// <param name="pos">Tunnel list position to replace</param>
        /// <param name="stream">tunnel object to replace</param>
        /// <returns>Returns TRUE if the replace is successful otherwise FALSE is returned.</returns>
        public bool A2bReplaceTunnel(int pos, ADI_A2B_TUNNEL_STREAM stream)
        {
            return oA2BChain.UpdateDataTunnel(pos, stream);
        }

        /// <summary>
        /// This function called by UI at start of every page (of configurationwizard)
        /// to about a list of tunnels.
        /// </summary>
        /// <returns>Returns tunnel List</returns>
        public IList<ADI_A2B_TUNNEL_STREAM> A2bGetAllTunnels()
        {
            return oA2BChain.GetTunnelStreams();
        }
        /// <summary>
        /// this function sets all the details for tunnel in MainNode object. 
        /// </summary>
        /// <param name="tunnelList">List of tunnels</param>
        public void A2bSetAllTunnels(List<ADI_A2B_TUNNEL_STREAM> tunnelList)
        {
            oA2BChain.SetTunnelStreams(tunnelList);
        }

        /// <summary>
        /// Function to add Nodes to tunnels
        /// </summary>
        /// <param name="pos">The position in the list to add the node </param>
        /// <param name="iDs">NodeIds to be added to tunnel</param>
        /// <returns>Returns TRUE if adding destination nodes to tunnel is successful otherwise FALSE is returned.</returns>
        public bool A2bAddNodestoTunnel(int pos, List<int> iDs)
        {
            return oA2BChain.SetNodeIDofTunnel(pos, iDs);
        }

        /// <summary>
        /// This function called by UI during configurationSummary ,
        /// to about a list of tunnels
        /// </summary>
        /// <param name="pos">The position in the list </param>
        /// <returns> Returns tunnel as indicated position</returns>
        public ADI_A2B_TUNNEL_STREAM A2bGetTunnel(int pos)
        {
            return oA2BChain.GetSingleDataTunnel(pos);
        }
        /// <summary>
        /// This function Get new tunnel object. This returns default tunnel object for UI to make any changes and
        /// pass the updated tunnel to A2bAddTunnel 
        /// </summary>
        /// <returns> Returns tunnelObject</returns>
        public ADI_A2B_TUNNEL_STREAM A2bGetNewTunnel()
        {
            return oA2BChain.CreateNewDataTunnel();
        }

        /// <summary>
        /// This function updates the tunnel data structure with the tunnel info allocated in each node.
        /// </summary>
        /// <param name="nodeID">Node address, which will be -1 for Main Node. Else index + 0</param>
        /// <param name="tunnelInfo">Returns A2BTunnelInfo data structure containing tunnel info like GroupClk, Dir, Type, Inv, 
        ///and associated streaming group indices</param>
        /// <param name="slotInfo">Returns Slot Offset and Slot Size of each stream group.</param>
        /// <param name="tunnelPosition">TDM4 or TDM8- If the tunnel position of a tunnel participant node is TDM4, in that case API wills set
        ///EnabPDTunnel field of I2SRate to 1.</param>
        /// <returns>Returns TRUE if auto slot calc is enabled ,in this case the update is successful otherwise FALSE is returned.</returns>
        public bool A2bGetTunnelInfo(int nodeID, ref ADI_A2B_NODELVL_TUNNEL_INFO tunnelInfo, ref Dictionary<string, string> slotInfo, ref string tunnelPosition)
        {
            bool ret = false;

            // Tunnel info is fetched only while auto slot calculation is on. Otherwise the ref
            // arguments come back exactly as passed in, and false is returned.
            if (oA2BChain.bAutoSlotCalc == true)
            {
                oA2BChain.GetNodeTunnelInfo(nodeID, ref tunnelInfo, ref slotInfo, ref tunnelPosition);
                ret = true;
            }

            return ret;
        }
        /// <summary>
        /// Called from GUI after the creation of Tunnel OR destruction of Tunnels for multiple and single main respectively.
        /// </summary>
        /// <param name="strictBound"> Indicates whether strict tunnels policy is applied or not.
        /// TRUE for Strict tunnels.
        /// FALSE for Non Strict tunnels </param>
        /// <returns>Returns TRUE if the tunnel policy is set successfully otherwise FALSE is returned.</returns>
        public bool A2bSetTunnelSettings(bool strictBound)
        {
            return oA2BChain.SetManualAssignTunnel(strictBound);
        }

        /// <summary>
        /// One bool array per entry, filled by the chain.
        /// </summary>
        public bool A2bGetTunnelParticipationMatrix(out List<bool[]> matrix)
        {
            return oA2BChain.ValidateUnlimitedGraph(out matrix);
        }
        #endregion Tunnel APIs

        #region Network export&import
        /// <summary>
        /// This function Method to set export policy of system.
        /// </summary>
        /// <param name="sysExportPolicy">A2b_SystemExportPolicy</param>
        /// <returns>Returns TRUE.</returns>
        public bool A2bSetSysExportPolicy(A2bSystemExportPolicy sysExportPolicy)
        {
            // The chain's result, if any, is ignored, so this always reports success.
            oA2BChain.SetExportPolicy(sysExportPolicy);
            return true;
        }

        public A2bSystemExportPolicy A2bGetSysExportPolicy()
        {
            return oA2BChain.GetExportPolicy();
        }

        public bool A2bExportCmdList()
        {
            return oA2BChain.ExportCmdList();
        }

        public bool A2bExportBranchCmdList()
        {
            return oA2BChain.ExportBranchCmdList();
        }
        /// <summary>
        /// This Function exports the BCF
        /// </summary>
        public bool A2bExportBCF()
        {
            return oA2BChain.ExportBCF();
        }

        /// <summary>
        /// The list of graph nodes comes from the caller, typically gathered from several chains.
        /// It is not taken from this chain alone.
        /// </summary>
        public bool A2bExportMultiMainBCF(ArrayList multiMainA2BGraphNodes)
        {
            return oA2BChain.ExportMultiMainBCF(multiMainA2BGraphNodes);
        }

        /// <summary>
        /// Returns this chain's graph nodes, suitable for passing to A2bExportMultiMainBCF or
        /// A2bUpdateNodeIDOfEachNodeForChainID.
        /// </summary>
        public ArrayList A2bGetA2bGraphNodes()
        {
            return oA2BChain.GetA2BGraphNodes();
        }

        /// <summary>
        /// ignoreSign is passed straight through to the chain's import.
        /// </summary>
        public bool A2bImportBCF(string file, bool ignoreSign)
        {
            return oA2BChain.ImportBCF(file, ignoreSign);
        }

        #endregion Network export&import

        #region Bit Error Rate Tests
        public A2bBertProp A2bGetBertProp()
        {
            return oA2BChain.GetBertProperties();
        }

        public bool A2bSetBertProp(A2bBertProp bertProp)
        {
            return oA2BChain.SetBertProperties(bertProp);
        }
        /// <summary>
        /// Starts the bit-error-rate test with the properties last set through A2bSetBertProp.
        /// </summary>
        public bool A2bBertStart()
        {
            return oA2BChain.RestartBerTest();
        }
        public bool A2bBertStop()
        {
            return oA2BChain.ResetBerTest();
        }

        /// <summary>
        /// The BECTL and TESTMODE values go to the chain unchanged. bStart selects whether the test
        /// also begins.
        /// </summary>
        public bool A2bInitializeBertTest(int nMainNodeAddr, ushort nBECTL, ushort nTESTMODE, bool bStart)
        {
            return oA2BChain.InitializeBERTest(nMainNodeAddr, nBECTL, nTESTMODE, bStart);
        }

        public bool A2bApplyTriggerSettings(int nMainNodeAddr, int nSelNodeInd, int nGENERR)
        {
            return oA2BChain.ApplyTriggerSettings(nMainNodeAddr, nSelNodeInd, nGENERR);
        }
        public void A2BBecntLineFault(bool nEnBECNTClear)
        {
            oA2BChain.BecntLineFault(nEnBECNTClear);
        }
        /// <summary>
        /// The int result comes straight from the chain. The counts are delivered through BERCount.
        /// </summary>
        public int A2bGetBitErrorCount(int mainNodeAddress, int BERMode, out uint[] BERCount)
        {
            return oA2BChain.GetBitErrorCount(mainNodeAddress, BERMode, out BERCount);
        }

        public int A2bReadBitErrorcount(byte mainNodeAddress, int nNodeIdx, bool bMainNode)
        {
            return oA2BChain.ReadBitErrorcount(mainNodeAddress, nNodeIdx, bMainNode);
        }
        public int A2bReadPrbsErrorcount(byte mainNodeAddress, int nNodeIdx, bool bMainNode)
        {
            return oA2BChain.ReadPRBSErrorcount(mainNodeAddress, nNodeIdx, bMainNode);
        }

        public void A2bBertRun()
        {
            oA2BChain.UpdateBerErrorCounts();
        }
        /// <summary>
        /// Always returns true, whatever the outcome of error generation.
        /// </summary>
        public bool A2BBertGenerateErrors()
        {
            oA2BChain.TriggerBerCapture();
            return true;
        }

        public A2bBertResults A2bBertGetResults()
        {
            return oA2BChain.GetBertResults();
        }

        #endregion
        public bool A2bNwSaveToE2Prom(bool skipHwWrite, bool writeToXML, string XMLfile,
                                bool writeToBinary, string binaryFile)
        {
            // The final argument is always false from this client. The caller controls only the
            // hardware, XML and binary options.
            return oA2BChain.SaveConfigAS(skipHwWrite, writeToXML, XMLfile, writeToBinary, binaryFile, false);
        }
        public PwrCalc A2bPowerOutputCompute(List<PowerCalcParams> PowerCalcSettings, bool bStandbyMode)
        {
            // The computation runs first, so the property read next holds results for these
            // settings and this standby mode.
            oA2BChain.PowerCompute(PowerCalcSettings, bStandbyMode);
            return oA2BChain.PwrCalcParam;
        }

        #region A2B Cross Bar
        /// <summary>
        /// Compiles the crossbar settings made through the A2bCB* calls below.
        /// </summary>
        public bool A2bCompileCrossbar()
        {
            return oA2BChain.CBCompile();
        }

        /// <summary>
        /// This function sets the Cross bar Tx settings
        /// </summary>
        /// <param name="nodeID">Node address, which will be -1 for Main Node. Else index + 0</param>
        /// <param name="sSlotNo">Normal slot number</param>
        /// <param name="nCBPos">Cross bar position number. So this canbe from 0 - 7 for normal slot size 8</param>
        /// <param name="sTxRxPin">GPIO Value: GPIO0/GPIO1/GPIO2/GPIO3/GPIO4/GPIO5</param>
        public bool A2bCBTXSet(int nodeID, string sSlotNo, uint nCBPos, string sTxRxPin)
        {
            return oA2BChain.CBTxSet(nodeID, sSlotNo, nCBPos, sTxRxPin);
        }

        /// <summary>
        /// This function changes the Cross bar Tx settings with the new settings
        /// </summary>
        /// <param name="nodeID">Node address, which will be -1 for Main Node. Else index + 0</param>
        /// <param name="sSrc">Source Slot number. This will be always 8 during this update. Source slot number which is used in previous settings..</param>
        /// <param name="nCBPos">Cross bar position number. So this canbe from 0 - 7 for normal slot size 8</param>
        /// <param name="sDest">Destination slot number</param>
        public bool A2bCBTXChng(int nodeID, string sSrc, uint nCBPos, string sDest)
        {
            return oA2BChain.CBTxChng(nodeID, sSrc, nCBPos, sDest);
        }

        /// <summary>
        /// This function resets the Cross bar Tx channel settings for a given position
        /// </summary>
        /// <param name="nodeID">Node address, which will be -1 for Main Node. Else index + 0</param>
        /// <param name="nCBPos">Cross bar position number. So this canbe from 0 - 7 for normal slot size 8</param>
        /// <param name="sTxRxPin">GPIO Value: GPIO0/GPIO1/GPIO2/GPIO3/GPIO4/GPIO5</param>
        public bool A2bCBTXChReset(int nodeID, uint nCBPos, string sTxRxPin)
        {
            return oA2BChain.CBTXChReset(nodeID, nCBPos, sTxRxPin);
        }

        /// <summary>
        /// This function sets the Cross bar Rx settings
        /// </summary>
        /// <param name="nodeID">Node address, which will be -1 for Main Node. Else index + 0</param>
        /// <param name="sSlotNo">Normal slot number</param>
        /// <param name="nCBPos">Cross bar position number. So this canbe from 0 - 7 for normal slot size 8</param>
        /// <param name="sTxRxPin">GPIO Value: GPIO0/GPIO1/GPIO2/GPIO3/GPIO4/GPIO5</param>
        public bool A2bCBRXSet(int nodeID, string sSlotNo, uint nCBPos, string sTxRxPin)
        {
            return oA2BChain.CBRxSet(nodeID, sSlotNo, nCBPos, sTxRxPin);
        }

        /// <summary>
        /// Sets the cross bar settings for current node to reset state
        /// </summary>
        /// <param name="nodeID">Node address, which will be -1 for Main Node. Else index + 0</param>
        public bool A2bCBResetToDef(int nodeID)
        {
            return oA2BChain.CBResetToDef(nodeID);
        }

        /// <summary>
        /// Function to get frame buffer for the given node
        /// </summary>
        /// <param name="nodeid">Node address, which will be -1 for Main Node. Else index + 0</param>
        /// <returns>A2BCrossBar instance containing the Frame Buffer for the given node.</returns>
        public A2BCrossBar A2BGetFrameBuffer(int nodeid)
        {
            // This instance is replaced right away by the chain's frame buffer. The returned
            // object is whatever the chain gives back, which could be null.
            A2BCrossBar oFrameBuff = new A2BCrossBar();

            oFrameBuff = oA2BChain.GetFrameBuffer(nodeid);
            return oFrameBuff;
        }

        /// <summary>
        /// This function sets the Cross bar Tx settings
        /// </summary>
        /// <param name="nodeID">Node address, which will be -1 for Main Node. Else index + 0</param>
        /// <param name="nCBPos">Cross bar position number. So this canbe from 0 - 7 for normal slot size 8</param>
        /// <param name="sTxRxPin">GPIO Value: GPIO0/GPIO1/GPIO2/GPIO3/GPIO4/GPIO5</param>
        public bool A2bCBTXSetOffset(int nodeID, uint nCBPos, string sTxRxPin)
        {
            return oA2BChain.CBTxSetOffset(nodeID, nCBPos, sTxRxPin);
        }


        /// <summary>
        /// This function resets the Cross bar Tx channel settings for a given Node
        /// </summary>
        /// <param name="nodeID">Node address, which will be -1 for Main Node. Else index + 0</param>
        public bool A2bCBTXClearOffset(int nodeID)
        {
            return oA2BChain.CBTxClearOffset(nodeID);
        }
        #endregion

        #region private functions
        /// <summary>
        /// This function is called if a GUI request raised
        /// </summary>
        /// <param name="s"></param>
        private void A2BChainGUIReqRaised(string s)
        {
            /// Code added to bubble up GUI event to the MulimainSDKClient
            GUIRequestRaised?.Invoke(s);
        }
        #endregion
    }
}
