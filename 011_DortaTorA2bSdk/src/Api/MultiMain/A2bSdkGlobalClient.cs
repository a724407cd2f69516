using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using DortaTor.A2bSdk.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using DortaTor.A2bSdk.A2BChain;
using DortaTor.A2bSdk.BWcalc;

namespace DortaTor.A2bSdk.Api.MultiMain
{
    /// <summary>
    /// Holds several A2B chains and exports them together as one multi-main configuration. Chain
    /// order in the list sets each chain's index, and index 0 does the export.
    /// </summary>
    public class A2bSdkGlobalClient
    {
        /// <summary>
        ///  Stores the list of A2B chains.
        /// </summary>
        private List<A2bChain> _a2bChainList;

        private A2bSdkEvents _sdkEventHandlers;

        /// <summary>
        /// Constructor
        /// </summary>
        public A2bSdkGlobalClient()
        {
            _a2bChainList = new List<A2bChain>();
            this._sdkEventHandlers = new A2bSdkEvents();
        }

        public bool ClearClientList()
        {
            _a2bChainList.Clear();
            return true;
        }


        /// <summary>
        /// Adds A2B Chain to A2B Client List
        /// </summary>
        /// <param name="a2BChain">A2B Chain</param>
        /// <returns>Returns true if A2B Chain is added to the A2b Client List Otherwise false</returns>
        public bool A2bAddA2bChain(A2bChain a2BChain)
        {
            // The list is created in the constructor and never set to null, so the false return
            // does not occur here.
            if (_a2bChainList != null)
            {
                _a2bChainList.Add(a2BChain);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removes A2B Chain from the A2B Client List
        /// </summary>
        /// <param name="a2BChain">A2B Chain</param>
        /// <returns>Returns true if A2B Chain is removed from the A2B Client List Otherwise false</returns>
        public bool A2bRemoveA2bChain(A2bChain a2BChain)
        {
            if (_a2bChainList != null)
            {
                // Returns true even when the chain was not in the list, because the result of
                // Remove is ignored.
                _a2bChainList.Remove(a2BChain);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Exports the BCF for all the A2B chains
        /// </summary>
        /// <param name="a2BSystemExportPolicy">A2B Chain Export Policy</param>
        /// <returns>Returns true if BCF is exported successfully for chain Otherwise false</returns>
        public bool A2bExportMultiMainBCF(A2bSystemExportPolicy a2BSystemExportPolicy,out string message)
        {
            bool result = true;
            ArrayList graphObjForAllChains = new ArrayList() { };
            message = "";
            uint activeChainsHavingDevices = 0;
            
            /* Update node id for each node based on chain index */
            foreach (A2bChain chain in _a2bChainList)
            {
                // The node IDs are renumbered in place by chain index. Every path below, including
                // the error paths, runs the reset loop at the end to restore them.
                ArrayList backUpChainNodeIds = chain.GetA2BGraphNodes();
                // IndexOf finds the first matching reference, so the same chain added twice takes
                // the index of its first entry.
                chain.UpdateNodeIDOfEachNodeForChainID(backUpChainNodeIds, _a2bChainList.IndexOf(chain));

                // A chain that holds only one graph node counts as having no devices and is left
                // out of both the limit and the combined node list.
                if (chain.GetA2BGraphNodes().Count > 1)
                {
                    activeChainsHavingDevices++;

                    // The renumbering was already applied to this chain before the check. After
                    // the break, the remaining chains are not renumbered, but the reset loop still
                    // runs over every chain.
                    if (activeChainsHavingDevices > 4)
                    {
                        message = $"Multi-Main configuration Shouldn't Exceed from 4 Chains. Please refer user-guide.";
                        result = false;
                        break;
                    }

                    graphObjForAllChains.AddRange(backUpChainNodeIds);
                }
            }

            // graphObjForAllChains is never null here, so only the count matters. When no chain
            // has devices, the count is zero and the export still goes ahead with an empty
            // combined list.
            if (graphObjForAllChains != null && activeChainsHavingDevices == 1)
            {
                message = $"Only Single Chain has Devices. Please refer single-main export if you want to export single chain";
                result = false;
            }
            else if (result && _a2bChainList.Count == 0)
            {
                message = $"No A2B chains are added. Please add chains before multi-main export";
                result = false;
            }
            else if (result)
            {
                // Only chain 0 takes the export policy. The other chains are put into
                // pre-discovery, and chain 0 then exports the combined nodes of all active chains.
                for (int index = 0; index < _a2bChainList.Count; index++)
                {
                    if (index == 0)
                    {
                        _a2bChainList[index].SetExportPolicy(a2BSystemExportPolicy);
                    }
                    else
                    {
                        _a2bChainList[index].EnterPreDiscovery(0);
                    }
     
                }

                // FirstOrDefault returns null on an empty chain list; that case is stopped above,
                // so the list holds at least one chain here.
                result = _a2bChainList.FirstOrDefault().ExportMultiMainBCF(graphObjForAllChains);
            }
            /* Reset node id for each node based on chain index to initial node id */
            foreach (A2bChain chain in _a2bChainList)
            {
                ArrayList backUpChainNodeIds = chain.GetA2BGraphNodes();

                chain.ResetNodeIDOfEachNodeAccordingToChain0(backUpChainNodeIds);
            }

            graphObjForAllChains = null;

            return result;
        }


        /// <summary>
        /// Export Multi-Main for All A2B Chains
        /// </summary>
        /// <param name="a2BSystemExportPolicy">A2B Chain System Export Policy</param>
        /// <param name="sDATFilePath">DAT File Path</param>
        /// <returns>Returns true if Multi-Main configuration is successful for all A2B Chains Otherwise false</returns>
        public bool A2bExportMultiMainDATFile(A2bSystemExportPolicy a2BSystemExportPolicy, string sDATFilePath,out string message)
        {
            bool result = true;

            ArrayList graphObjForAllChains = new ArrayList() { };

            message = "";
            uint activeChainsHavingDevices = 0;

            /* Update node id for each node based on chain index */
            foreach (A2bChain chain in _a2bChainList)
            {
                // Same sequence as the BCF export: renumber by chain index, count only chains that
                // have more than one node, and allow at most 4.
                ArrayList backUpChainNodeIds = chain.GetA2BGraphNodes();
                chain.UpdateNodeIDOfEachNodeForChainID(backUpChainNodeIds, _a2bChainList.IndexOf(chain));

                if (chain.GetA2BGraphNodes().Count > 1)
                {
                    activeChainsHavingDevices++;

                    if (activeChainsHavingDevices > 4)
                    {
                        message = $"Multi-Main configuration Shouldn't Exceed from 4 Chains. Please refer user-guide.";
                        result = false;
                        break;
                    }
                    graphObjForAllChains.AddRange(backUpChainNodeIds);
                }
            }

            // This rejects the single-chain case, and the next branch an empty chain list. Chains
            // that have no devices still reach the export below.
            if (graphObjForAllChains != null && activeChainsHavingDevices == 1)
            {
                message = $"Only Single Chain has Devices. Please refer single-main export if you want to export single chain";
                result = false;
            }
            else if (result && _a2bChainList.Count == 0)
            {
                message = $"No A2B chains are added. Please add chains before multi-main export";
                result = false;
            }
            else if (result)
            {
                // Chain 0 carries the policy and writes the DAT file with the combined nodes. The
                // other chains enter pre-discovery first.
                for(int index = 0; index < _a2bChainList.Count; index++)
                {
                    if (index == 0)
                    {
                        _a2bChainList[index].SetExportPolicy(a2BSystemExportPolicy);
                    }
                    else
                    {
                        _a2bChainList[index].EnterPreDiscovery(0);
                    }
     
                }

                result = _a2bChainList.FirstOrDefault().ExportMultiMainDATFile(graphObjForAllChains, sDATFilePath);
            }

            /* Reset node id for each node based on chain index to initial node id */
            foreach (A2bChain chain in _a2bChainList)
            {
                ArrayList backUpChainNodeIds = chain.GetA2BGraphNodes();

                chain.ResetNodeIDOfEachNodeAccordingToChain0(backUpChainNodeIds);
            }

            graphObjForAllChains = null;

            return result;
        }
        /// <summary>
        /// Transceiver Set SHADOW
        /// </summary>
        /// <param name="nwID">Network ID</param>
        /// <param name="nodeID">Node ID</param>
        /// <param name="regAddr">Register addr</param>
        /// <param name="val">Register value</param>
        /// <param name="hwUpdate">If the register written should update the HW or just the SHADOW</param>
        /// <returns>True if the request was sent to driver else false.</returns>
        public bool A2bTrxSet(int nwID, int nodeID, int regAddr, int val, bool hwUpdate)
        {
            // nwID is the chain's position in the list, the index the multi-main export gives it.
            return hwUpdate ? _a2bChainList[nwID].SetAndWriteReg(nodeID, regAddr, val) : _a2bChainList[nwID].SetReg(nodeID, regAddr, val);
        }

        /// <summary>
        /// Transceiver Write
        /// </summary>
        /// <param name="nwID"> network  ID</param>
        /// <param name="nodeID">Node ID</param>
        /// <param name="regAddr">Register addr</param>
        /// <param name="val">Register value</param>
        /// <returns>True if the request was sent to driver else false.</returns>

        public bool A2bTrxWr(int nwID, int nodeID, int regAddr, int val)
        {
            return _a2bChainList[nwID].RegWr(nodeID, regAddr, val);
        }

        /// <summary>
        /// Transceiver Read 
        /// </summary>
        /// <param name="nwID">network ID</param>
        /// <param name="nodeID">Node ID</param>
        /// <param name="regAddr">Register addr</param>
        /// <param name="val">Register value</param>
        /// <returns>True if the request was sent to driver else false.</returns>
        public bool A2bTrxRd(int nwID, int nodeID, int regAddr, out int val)
        {
            return _a2bChainList[nwID].RegRd(nodeID, regAddr, out val);
        }

        /// <summary>
        /// API to add sub nodes 
        /// </summary>
        /// <param name="nwID">network ID </param>
        public bool AddSubNode(int nwID)
        {
            return _a2bChainList[nwID].AddSubNode() != null;
        }

        public int GetNumberOfSubNodes(int nwID)
        {
            return _a2bChainList[nwID].NumberofSubNodes;
        }

        /// <summary>
        /// Adds a new stream, numbered after the chain's existing ones, to the chain.
        /// </summary>
        public bool A2bAddStream(int nwID)
        {
            return _a2bChainList[nwID].AddStream(_a2bChainList[nwID].GetNewStream());
        }

        public bool A2bSetNetworkPolicy()
        {
            return true;
        }

        /// <summary>
        ///  This API will start discover.
        /// </summary>
        /// <param name="nwID">Network Id to be discoverd</param>
        /// <returns>True if the request was sent to driver successfully.</returns>
        public bool A2bDiscover(int nwID)
        {
            return _a2bChainList[nwID].DownloadProgram(false);
        }

        /// <summary>
        ///  This API will discover all networks in the system.
        /// </summary>
        /// <returns>True if the request was sent to driver successfully.</returns>
        public bool A2bDiscover()
        {
            bool result = true;
            foreach (A2bChain chain in _a2bChainList)
            {
                result &= chain.DownloadProgram(false);
            }
            return result;
        }
       

        /// <summary>
        /// This API will start AutoSlot Calc.
        /// </summary>
        /// <returns>True if the request was sent to driver successfully.</returns>
        public bool AutoslotCalc()
        {
            bool result = true;
            foreach (A2bChain chain in _a2bChainList)
            {
                result &= chain.AutoSlotCalc();
            }
            return result;
        }

        /// <summary>
        /// This API will start Link.
        /// </summary>
        /// <returns>True if the request was sent to driver successfully.</returns>
        public bool Link()
        {
            return true;
        }

        public bool changeProperty()
        {
            return true;
        }

        public bool changeStreamPosition()
        {
            return true;
        }

        public void Export()
        {
            // Each chain exports its own BCF with the system export policy set on it.
            foreach (A2bChain chain in _a2bChainList)
            {
                chain.ExportBCF();
            }
        }
    }
}
