/*
 * Validates an A2B network graph held in an ArrayList by checking register settings, cable
 * lengths, sub node counts, peripheral programming files, peripheral addresses and audio stream
 * setup across a main node and its sub nodes. CheckForInconsistentSettings is the entry point. It
 * clears each node's validationRes list and then runs the other checks in a fixed order, most of
 * which append nodevalidationRes entries keyed by the R000 rule prefix plus a two-digit suffix.
 * Several checks show prompts through MessageBox.Show with sdkEvents, and on a Yes answer they
 * write corrected bit fields back into the node registers. Sub nodes are located by adding an
 * offset, from 0 up to nNumSubNodesContdToMainNode, to the main node's nID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension.TrxInfo;
using DortaTor.A2bSdk.RegModel;
using Serilog;

namespace DortaTor.A2bSdk.Utility
{
    /// <summary>
    /// This provides the capability to validate the schematic.
    /// </summary>
    public static class SchematicValidation
    {
        /// <summary>
        /// Checks for configuration/network settings that are not
        /// consistent across all the nodes in the network.
        /// </summary>
        /// <param name="A2BGraph">Represents Network graph.</param>
        /// <param name="sdkEvents">SDK Events.</param>
        /// <returns>Returns if settings are consistent or not.</returns>
        public static bool CheckForInconsistentSettings(ArrayList A2BGraph, A2bSdkEvents sdkEvents)
        {
            // bRet collects the boolean checks with &=, so each such check still runs after an
            // earlier one fails. Apart from the case of a graph with no main node, only the LCC
            // check can end this method early.
            bool bRet = true;
            // Receives the graph positions of the main nodes from getAlltheMainNodes. Only n[0] is
            // used below, while the called checks fetch the main node list again themselves.
            uint[] n = new uint[4];
            ADI_A2B_NODE node = null;
            ADI_A2B_TARGET_PROPERTIES oTargetObj = null;

            // Must run before the checks that read ValidationDB.ruleIDDictionary["R000"] to build
            // their rule keys.
            ValidationDB.ValidationDBInit();

            // The count is cast to byte. A graph with no main node returns true below without
            // running any check.
            byte nNumOfMainNodes = (byte)SharedGraphUtility.getAlltheMainNodes(A2BGraph, ref n);
            oTargetObj = GraphUtility.getTargetPropertiesObj(A2BGraph);

            // Get a main node handle
            if (nNumOfMainNodes > 0)
            {
                // Only the first main node found is used for the node-specific checks (LCC, data
                // tunnel, version prompt, streams, I2S). The graph-wide checks walk every main
                // node.
                int nMainNodePos = (int)n[0];
                node = (ADI_A2B_NODE)A2BGraph[nMainNodePos];
            }
            else
            {
                return true;
            }

            // Entries are appended on every run, so the main node's list and each sub node's list
            // are emptied first. Otherwise CheckConstraintsLCC, which reads entries back with Last
            // and First, could see results from an earlier run.
            node.validationRes.Clear();

            // Get all the sub nodes of the main node
            for (int j = 0; j < node.nNumSubNodesContdToMainNode; ++j)
            {
                // Calculate the sub nodeid.
                ushort calcSubNodeID = (ushort)(node.nID + j);
                // Sub node IDs are the main node's nID plus the loop offset. With nID 0x10 and
                // three sub nodes, IDs 0x10, 0x11 and 0x12 are looked up.
                ADI_A2B_NODE subnode = GraphUtility.adi_a2bGetNode(A2BGraph, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, calcSubNodeID);
                subnode.validationRes.Clear();
            }

            # region R001-R002 - Check for same common settings
            // Runs over every element of the graph that is an ADI_A2B_NODE, main or sub node, and
            // adds a key-68 entry to each.
            bRet &= ValidatePeripheralAddrandXml(A2BGraph, sdkEvents);
            #endregion

            #region R003 - Check for same network settings
            // Returns nothing, so it cannot change bRet. Besides comparing PLLCTL fields, it sets
            // interrupt mask and BECCTL bits on each main node and sub node.
            CheckSpreadSpectrum(A2BGraph, sdkEvents);
            #endregion

            #region R020-R0XX - Check for cable length
            // Returns false at the first main node whose summed A-side cable length exceeds its
            // limit, and later main nodes are then left unchecked. A single sub node over the
            // per-cable limit is recorded and shown, but does not by itself return false.
            bRet &= CheckCableLength(A2BGraph, sdkEvents);
            #endregion

            #region R020-R0XX - Check for constraints on LCC
            // Unlike the checks above, a failure here returns false at once. The data tunnel
            // check, the version prompt, the stream checks, the sub node count and the I2S checks
            // are then skipped.
            if (!CheckConstraintsLCC(node, A2BGraph))
            {
                return false;
            }
            #endregion

            #region R057-R062 - Check for Data Tunnel support
            // May change SPICFG on a sub node or on the main node when the user answers Yes to a
            // prompt.
            CheckForDT(node, A2BGraph, sdkEvents);
            #endregion

            if (node.nNumSubNodesContdToMainNode > 0)
            {
                // Enumerate Sub Nodes
                for (int i = 1; i < node.nNumSubNodesContdToMainNode; ++i)
                {
                    ushort subNodeId = (ushort)(node.nID + i);
                    ADI_A2B_NODE subNode = GraphUtility.adi_a2bGetNode(A2BGraph, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, subNodeId);

                    // The prompt appears only when all three hold: the sub node's version register
                    // is not 0x02, the network policy enables the crosstalk fix, and
                    // HasBaliusSeriesInNetwork reports such a device in the graph.
                    if (subNode.oProperties.nIDRegister.nREG_A2B_VERSION != 0x02
                        && oTargetObj.NwPolicy.bEnXtalkFix && GraphUtility.HasBaliusSeriesInNetwork(A2BGraph))
                    {
                        if (MessageBox.Show("Node " + subNodeId.ToString() + " does not support reverse universal slave. Cross talk performance can be considerably worse than expected when used with Baltimores. Change version to 0xFE?",
                                                                                        "A2B System Validation", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, sdkEvents) == DialogResult.Yes)
                        {
                            // Written only on a Yes answer. A No leaves the register unchanged and
                            // does not affect the return value.
                            subNode.oProperties.nIDRegister.nREG_A2B_VERSION = 0x02;
                        }
                    }
                }
            }

            #region R063-R067 - Check for stream validity on all nodes
            // Runs after CheckConstraintsLCC, so the LCC entries with keys between 62 and 69 are
            // already on the nodes when the stream checks add their own entries that reuse those
            // keys.
            CheckStreamValidatyForNode(node, node.nID);

            if (node.nNumSubNodesContdToMainNode > 0)
            {
                // Enumerate Sub Nodes
                for (int i = 0; i < node.nNumSubNodesContdToMainNode; ++i)
                {
                    ushort subNodeId = (ushort)(node.nID + i);
                    ADI_A2B_NODE subNode = GraphUtility.adi_a2bGetNode(A2BGraph, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, subNodeId);
                    CheckStreamValidatyForNode(subNode, subNodeId);
                }
            }
            #endregion

            #region Number of subnodes supported
            // Checks every main node found, not just the first, and adds a key-66 entry to each
            // one.
            bRet &= CheckSubNodeCount(A2BGraph, sdkEvents);
            #endregion

            #region AD243x Grace Restriction for sample rates
            // Only the first main node's sub nodes are checked, using that main node's I2SRRATE
            // register for the clock-source rules.
            bRet &= CheckI2SRestrictions(node, A2BGraph, sdkEvents);
            #endregion
            return bRet;
        }

        /// <summary>
        /// AD243x Grace Restriction for sample rates.
        /// </summary>
        /// <param name="pMainNode">Main Node.</param>
        /// <param name="A2BGraph">Network graph.</param>
        /// <param name="sdkEvents">SDK Events.</param>
        /// <returns>Returns if the is in compliance or not.</returns>
        public static bool CheckI2SRestrictions(ADI_A2B_NODE pMainNode, ArrayList A2BGraph, A2bSdkEvents sdkEvents)
        {
            int nI2SWlength = 0;
            int nI2SRate = 0;
            bool bRet = true;
            // Bit 7 of the main node's I2SRRATE becomes nI2SROffset (0 or 1), and its low six bits
            // become nRClkDir (0 to 63). Both are read once and applied to every sub node.
            // Example: 0x82 gives nI2SROffset 1 and nRClkDir 2.
            int nI2SROffset = (pMainNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRATE & 0x80) >> 7;
            int nRClkDir = pMainNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRATE & 0x3F;

            // Each rule below is tested independently, so one sub node can raise several messages,
            // and the loop goes on through all sub nodes after a failure.
            for (int i = 0; i < pMainNode.nNumSubNodesContdToMainNode; i++)
            {
                ushort usSubNodeID = ((ushort)(pMainNode.nID + (ushort)i));
                ADI_A2B_NODE pNode = GraphUtility.adi_a2bGetNode(A2BGraph, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, usSubNodeID);
                // Low three bits of the sub node's I2SRATE, a value from 0 to 7. Value 7 is
                // rejected as the 512 fs family, and a later message treats 3 as the 64 fs family.
                nI2SWlength = pNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE & 0x07;
                if (nI2SWlength == 7)
                {
                    MessageBox.Show("Subnode with ID: " + usSubNodeID.ToString() + ": 512 fs family not supported for 243x nodes", "A2B System Validation",
                                                                                        MessageBoxButtons.OK, MessageBoxIcon.Warning, sdkEvents);
                    bRet = false;
                }
                // Applies only when nRClkDir is above 1 and the offset bit is set, and then only
                // field values 0 and 3 pass. Example: I2SRRATE 0x82 with a sub node field of 1
                // fails.
                if (nRClkDir > 1 && nI2SROffset == 1 && nI2SWlength != 0 && nI2SWlength != 3)
                {
                    MessageBox.Show("For RCLKSRC, only 48 fs and 64 fs families are supported, Subnode with ID: " + usSubNodeID.ToString(),
                                                                                        "A2B System Validation", MessageBoxButtons.OK, MessageBoxIcon.Warning, sdkEvents);
                    bRet = false;
                }
                // For field values 1 to 3, the low three bits of the sub node's I2SCFG must all be
                // zero. Any set bit there fails the rule.
                if (nI2SWlength == 1 || nI2SWlength == 2 || nI2SWlength == 3)
                {
                    if ((pNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0x07) != 0)
                    {
                        MessageBox.Show("If I2S rate is 32 fs, 44.1 fs, 48 fs, TDM 4, TDM 8, " +
                                                    "TDM 16 and TDM 32 not supported, only one 24-bit TDM channel is allowed (msg-5504), Subnode with ID: 0x" + usSubNodeID.ToString(),
                                                    "A2B System Validation", MessageBoxButtons.OK, MessageBoxIcon.Warning, sdkEvents);
                        bRet = false;
                    }
                }
                // Bits 3 to 5 of I2SRATE, shifted down, give a value from 0 to 7. Example: I2SRATE
                // 0x13 gives nI2SWlength 3 and nI2SRate 2. That fails the nRClkDir 1 check below
                // and also the nRClkDir 2 check after it.
                nI2SRate = pNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE & 0x38;
                nI2SRate >>= 3;
                // Field 1 combined with rate value 2 fails whatever the main node's clock settings
                // are.
                if (nI2SWlength == 1 && nI2SRate == 0x02)
                {
                    MessageBox.Show("96 kHz is not supported for this fs family (msg-5506), Subnode with ID: 0x" + usSubNodeID.ToString(),
                                                                                        "A2B System Validation", MessageBoxButtons.OK, MessageBoxIcon.Warning, sdkEvents);
                    bRet = false;
                }
                if (nRClkDir == 1 && nI2SWlength == 3)
                {
                    if (nI2SRate == 1 || nI2SRate == 2)
                    {
                        MessageBox.Show("For 64 fs family, 44.1 kHz and 48 kHz not supported for RCLKSRC (msg-5508), Subnode with ID: 0x" + usSubNodeID.ToString(),
                                                                                        "A2B System Validation", MessageBoxButtons.OK, MessageBoxIcon.Warning, sdkEvents);
                        bRet = false;
                    }
                }
                if (nRClkDir == 2 && nI2SWlength == 3 && nI2SRate == 0x02)
                {
                    MessageBox.Show("96 kHz is not supported for this fs family (msg-5506), Subnode with ID: 0x" + usSubNodeID.ToString(),
                                                                                        "A2B System Validation", MessageBoxButtons.OK, MessageBoxIcon.Warning, sdkEvents);
                    bRet = false;
                }
                // A rate value of 0 on a sub node limits its I2SRRSOFFS register to at most 1.
                if (nI2SRate == 0 && pNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRSOFFS > 1)
                {
                    MessageBox.Show("44.1 family does not support RRSOFFS greater than 1, Subnode with ID: " + usSubNodeID.ToString()
                                                                                        , "A2B System Validation", MessageBoxButtons.OK, MessageBoxIcon.Warning, sdkEvents);
                    bRet = false;
                }
            }

            return bRet;
        }

        /// <summary>
        /// Determines if data tunnel is compliant or needs to some prop value changes.
        /// </summary>
        /// <param name="pMainNode">Main Node.</param>
        /// <param name="A2BGraph">Network graph.</param>
        /// <param name="sdkEvents">SDK Events.</param>
        public static void CheckForDT(ADI_A2B_NODE pMainNode, ArrayList A2BGraph, A2bSdkEvents sdkEvents)
        {
            // Rule keys are the R000 prefix with a suffix appended. CheckForInconsistentSettings
            // calls ValidationDB.ValidationDBInit before this lookup is reached.
            string txtRuleID = ValidationDB.ruleIDDictionary["R000"];
            for (int i = 0; i < pMainNode.nNumSubNodesContdToMainNode; ++i)
            {
                ushort subNodeId = (ushort)(pMainNode.nID + i);
                ADI_A2B_NODE subNode = GraphUtility.adi_a2bGetNode(A2BGraph, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, subNodeId);

                // A sub node is checked only when at least one connected peripheral uses SPI, has
                // a non-empty programming file and is programmed during discovery. Other sub nodes
                // get no entries from this method.
                if (subNode.nConnectedTo.Any(x => (x.Prop.PeriDevInterface == ADI_A2B_PERI_DEVICE_INTERFACE.SPI) && (x.Prop.ProgrammingFile != "") && (x.Prop.ProgDuringDiscovery == true)))
                {
                    // Datatunnel enable in both CFG register and SPI must be enabled if aPeripheral is detected on a sub node for a defice having SPI interface type (R062).
                    nodevalidationRes objRes = new nodevalidationRes();
                    objRes.compliance = true;
                    objRes.ruleKey = txtRuleID + "62";
                    subNode.validationRes.Add(objRes);
                    // Bit 0 of DTCFG must be set. When it is clear, the entry is marked
                    // non-compliant and break leaves the sub node loop, so the SPI rule is not
                    // checked for this node and later sub nodes are not examined. The main node
                    // part below still runs.
                    if ((subNode.oProperties.nDataTunlRegister.nREG_A2B_DTCFG & 0x01) == 0)
                    {
                        objRes.compliance = false;
                        MessageBox.Show("Peripheral is detected on node with id:" + subNodeId.ToString() + ", please enable data tunneling in the DTCFG register for the node having the peripheral", "A2B System Validation",
                                                                                        MessageBoxButtons.OK, MessageBoxIcon.Warning, sdkEvents);
                        break;
                    }

                    nodevalidationRes objRes2 = new nodevalidationRes();
                    objRes2.compliance = true;
                    objRes2.ruleKey = txtRuleID + "64";
                    subNode.validationRes.Add(objRes2);

                    // For Data Tunnel SPI has to be enabled (R064).
                    if ((subNode.oProperties.nSpiRegister.nREG_A2B_SPICFG & 0x03) != 1)
                    {

                        // Reached when the low two bits of SPICFG hold anything but 01. The entry
                        // starts non-compliant and becomes compliant again only on Yes. Example:
                        // SPICFG 0x06 has low bits 10, and Yes turns it into 0x04 and then 0x05.
                        objRes2.compliance = false;
                        if (MessageBox.Show("Please enable SPI at this node (id:" + subNodeId.ToString() + "). This is required to enable data tunneling.", "A2B System Validation",
                                                                                            MessageBoxButtons.YesNo, MessageBoxIcon.Warning, sdkEvents) == DialogResult.Yes)
                        {
                            // Clean first two bits and assign
                            subNode.oProperties.nSpiRegister.nREG_A2B_SPICFG &= 0xFC;
                            subNode.oProperties.nSpiRegister.nREG_A2B_SPICFG |= 0x01;

                            objRes2.compliance = true;
                        }
                        // The loop ends here whether or not the user agreed, so at most one sub
                        // node raises a data tunnel message or prompt per call.
                        break;
                    }
                }
            }

            // This part runs only when the main node's own DTCFG bit 0 is set and its SPICFG low
            // two bits are both clear. Only then is a key-68 entry added to the main node.
            if ((pMainNode.oProperties.nDataTunlRegister.nREG_A2B_DTCFG & 0x01) == 1)
            {
                // For Data Tunnel SPI has to be on at main node (R068)
                if ((pMainNode.oProperties.nSpiRegister.nREG_A2B_SPICFG & 0x03) == 0)
                {
                    nodevalidationRes objRes = new nodevalidationRes();
                    objRes.compliance = true;
                    objRes.ruleKey = txtRuleID + "68";
                    pMainNode.validationRes.Add(objRes);

                    // Main node in soft master/scan (required for (R069)
                    if ((pMainNode.oProperties.nSpiRegister.nREG_A2B_SPICFG & 0x04) == 0)
                    {
                        // Bit 2 of SPICFG is tested apart from the low two bits. When it is
                        // already set, the entry stays compliant with no prompt. Otherwise Yes
                        // sets bit 2 and No marks the entry non-compliant. The low two bits are
                        // left unchanged either way.
                        if (MessageBox.Show("Please enable SPI at main node. This is required to enable data tunneling. Please confirm!"
                                                                                                    , "A2B System Validation", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, sdkEvents) == DialogResult.Yes)
                        {
                            pMainNode.oProperties.nSpiRegister.nREG_A2B_SPICFG |= 0x04;
                        }
                        else
                        {
                            objRes.compliance = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Determines if the spread spectrum settings are compliant among the nodes and sub nodes.
        /// </summary>
        /// <param name="A2BGraph">Network graph.</param>
        /// <param name="sdkEvents">SDK events.</param>
        public static void CheckSpreadSpectrum(ArrayList A2BGraph, A2bSdkEvents sdkEvents)
        {
            // Handles each main node in the graph in turn. It first adjusts interrupt and
            // bit-error settings on the main node and its sub nodes, then decides whether they all
            // share one PLLCTL value, and finally compares PLLCTL fields sub node by sub node.
            byte nNumOfMainNodes = 0;
            uint[] n = new uint[4];
            ADI_A2B_NODE node = null;
            ADI_A2B_NODE subnode;
            ADI_A2B_TARGET_PROPERTIES oTargetObj = null;

            nNumOfMainNodes = (byte)SharedGraphUtility.getAlltheMainNodes(A2BGraph, ref n);
            oTargetObj = GraphUtility.getTargetPropertiesObj(A2BGraph);

            for (int i = 0; i < nNumOfMainNodes; ++i)
            {
                uint nMainNodePos = n[i];
                node = (ADI_A2B_NODE)A2BGraph[(int)nMainNodePos];

                // Enable SP Done Interrupt
                if ((node.oProperties.nINTRegister.nREG_A2B_INTMSK2 & 0x01) == 0)
                {
                    // Sets bit 0 of INTMSK2 on every main node, whatever the line fault policy
                    // says.
                    node.oProperties.nINTRegister.nREG_A2B_INTMSK2 |= 0x01;
                }

                // Enable Line Diag and Busy Interrupt
                if (oTargetObj.NwPolicy.oLineFaultDbSettings.bEnableLineFaultDiag)
                {
                    // Enable Post Discovery Fault Interrupt
                    node.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x10;

                    // Enable Line Diag Ready 
                    node.oProperties.nINTRegister.nREG_A2B_INTMSK2 |= 0x08;
                }

                // Main node enabled post discovery fault check and auto apply it, shall be applicable to subnodes
                if (oTargetObj.NwPolicy.oLineFaultDbSettings.bAutoApplySettings)
                {
                    // Needs all three line fault flags: auto apply, line fault diagnostics and
                    // post-discovery fault diagnostics. BECCTL is written only while it is still
                    // zero, so a non-zero value set elsewhere is kept, while bit 3 of INTMSK0 is
                    // cleared each time.
                    if (oTargetObj.NwPolicy.oLineFaultDbSettings.bEnableLineFaultDiag && oTargetObj.NwPolicy.oLineFaultDbSettings.bEnablePostDiscFaultDiag)
                    {
                        if (node.oProperties.nINTRegister.nREG_A2B_BECCTL == 0)
                        {
                            node.oProperties.nINTRegister.nREG_A2B_BECCTL = 0xEF;
                        }
                        // Enable Post Discovery Fault Interrupt
                        node.oProperties.nINTRegister.nREG_A2B_INTMSK0 &= 0xF7;
                    }
                }

                // Check if everyone in the network are following
                // certain PLLCTL settings in the network
                ushort nModelSPSettings = node.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL;

                // For the rest of the network
                bool bSSCInvalid = false;
                // bSPToBeEnabled starts false for each main node and is never cleared inside that
                // main node's sub node loop.
                bool bSPToBeEnabled = false;

                // bSSCInvalid starts true only for a main node that reports IsChironOnwards. The
                // sub node loop below can only clear it.
                if (node.IsChironOnwards())
                {
                    bSSCInvalid = true;
                }

                for (int j = 0; j < node.nNumSubNodesContdToMainNode; ++j)
                {
                    ushort usSubNodeID = ((ushort)(node.nID + (ushort)j));
                    // Sub node IDs that adi_a2b_getSubNodeIndex cannot find are skipped and do not
                    // affect bSSCInvalid.
                    if (GraphUtility.adi_a2b_getSubNodeIndex(A2BGraph, usSubNodeID, out int nSubnodeIndex))
                    {
                        subnode = (ADI_A2B_NODE)A2BGraph[nSubnodeIndex];

                        if (oTargetObj.NwPolicy.oLineFaultDbSettings.bEnableLineFaultDiag)
                        {
                            // Enable Post Discovery Fault Interrupt
                            subnode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x10;
                        }

                        // Main node enabled post discovery fault check and auto apply it, shall be applicable to subnodes
                        if (oTargetObj.NwPolicy.oLineFaultDbSettings.bEnableLineFaultDiag && oTargetObj.NwPolicy.oLineFaultDbSettings.bAutoApplySettings)
                        {
                            if (oTargetObj.NwPolicy.oLineFaultDbSettings.bEnablePostDiscFaultDiag)
                            {
                                if (subnode.oProperties.nINTRegister.nREG_A2B_BECCTL == 0)
                                {
                                    subnode.oProperties.nINTRegister.nREG_A2B_BECCTL = 0xEF;
                                }
                                // Enable Post Discovery Fault Interrupt
                                subnode.oProperties.nINTRegister.nREG_A2B_INTMSK0 &= 0xF7;
                            }
                        }

                        // Clears bSSCInvalid when a found sub node is not IsChironOnwards or holds
                        // a PLLCTL value that differs from the main node's. Example: a main node
                        // at 0x49 with sub nodes at 0x49 and 0x41 ends with false.
                        if (subnode.IsChironOnwards())
                        {
                            if (subnode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL != nModelSPSettings)
                            {
                                bSSCInvalid = false;
                            }
                        }
                        else // 2428/2425
                        {
                            bSSCInvalid = false;
                        }
                    }
                }

                // Now handle spread spectrum setings
                try
                {
                    // The same flag is stored on the main node and on each found sub node, and the
                    // per-field comparison below runs only when it is false. Any exception thrown
                    // in this try block is caught and ignored, and the outer loop moves on to the
                    // next main node.
                    node.bCommnSpreadSpectSettings = bSSCInvalid;
                    // Splits PLLCTL into bits 6-7, bit 3 and bits 0-1. Example: 0x49 gives
                    // nPLLFreqCRCCFG 1, nSSCprofile 1 and nMcr 1.
                    int nPLLFreqCRCCFG = (node.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL & 0xC0) >> 6;
                    int nSSCprofile = (node.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL & 0x08) >> 3;
                    int nMcr = (node.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL & 0x03);

                    string sn = node.Policy.NodeName;

                    // The Prev values start from the main node and are replaced after each
                    // compared sub node, so each sub node is compared with the one handled before
                    // it.
                    int nPLLFreqCRCCFGPrev = nPLLFreqCRCCFG;
                    int nSSCprofilePrev = nSSCprofile;
                    int nMcrPrev = nMcr;

                    for (int j = 0; j < node.nNumSubNodesContdToMainNode; ++j)
                    {
                        ushort usSubNodeID = ((ushort)(node.nID + (ushort)j));
                        if (GraphUtility.adi_a2b_getSubNodeIndex(A2BGraph, usSubNodeID, out int nSubnodeIndex))
                        {
                            subnode = (ADI_A2B_NODE)A2BGraph[nSubnodeIndex];
                            subnode.bCommnSpreadSpectSettings = bSSCInvalid;

                            if (bSSCInvalid == false)
                            {
                                nPLLFreqCRCCFG = (subnode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL & 0xC0) >> 6;
                                nSSCprofile = (subnode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL & 0x08) >> 3;
                                nMcr = (subnode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL & 0x03);

                                // See if we need to enable spread spectrum setting
                                if (nPLLFreqCRCCFG != 0x00)
                                {
                                    // A sub node whose frequency field is non-zero and whose SSC
                                    // profile bit is set triggers the message directly, without
                                    // comparing it to the previous node.
                                    if (nSSCprofile != 0 && bSSCInvalid == false)
                                    {
                                        bSPToBeEnabled = true;
                                        sn = sn + ", " + subnode.Policy.NodeName;
                                    }
                                    else if (nPLLFreqCRCCFGPrev != 0)
                                    {
                                        // Otherwise the message is triggered when the previous
                                        // node also had a non-zero frequency field and either the
                                        // SSC profile bit or the two low bits differ. Example:
                                        // previous 0x49 and current 0x40 give profiles 1 and 0, so
                                        // the flag is set.
                                        if (nSSCprofilePrev != nSSCprofile || nMcrPrev != nMcr)
                                        {
                                            if (bSSCInvalid == false)
                                            {
                                                bSPToBeEnabled = true;
                                                sn = sn + ", " + subnode.Policy.NodeName;
                                            }
                                        }
                                    }
                                }

                                // Because bSPToBeEnabled is not reset, once it is set the message
                                // appears for this sub node and for each later compared sub node
                                // of the same main node.
                                if (bSPToBeEnabled)
                                {
                                    MessageBox.Show("All nodes have to be of same PPL frequency range - Center or Dipsersion", "Spread Spectrum Validation",
                                                                                        MessageBoxButtons.OK, MessageBoxIcon.Information, sdkEvents);
                                }

                                nPLLFreqCRCCFGPrev = nPLLFreqCRCCFG;
                                nSSCprofilePrev = nSSCprofile;
                                nMcrPrev = nMcr;
                            }

                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Determines if the cable length adheres to the model's constraints.
        /// </summary>
        /// <param name="A2BGraph">Network graph.</param>
        /// <param name="sdkEvents">SDK Events.</param>
        /// <returns>Returns if the cable length is compliant or not.</returns>
        public static bool CheckCableLength(ArrayList A2BGraph, A2bSdkEvents sdkEvents)
        {
            byte nNumOfMainNodes = 0;
            uint[] n = new uint[4];
            ADI_A2B_NODE node = null;
            ADI_A2B_NODE subnode = null;

            nNumOfMainNodes = (byte)SharedGraphUtility.getAlltheMainNodes(A2BGraph, ref n);
            _ = GraphUtility.getTargetPropertiesObj(A2BGraph);
            // Defaults of 40 m in total and 15 m per A-side cable apply until a variant table
            // entry replaces them. These variables are not reset per main node, so a value set
            // while handling one main node stays for the next unless that node's part number has
            // its own entry.
            float fMaxNetworkLenght = 40.0f; // m
            // The total is reset for each main node, so each network's A-side lengths add up
            // into its own sum.
            float fNetworkLenghtCalc = 0.0f; // m
            float fMaxCableLengthPerNode = 15.0F; // m
            string txtRuleID = ValidationDB.ruleIDDictionary["R000"];

            for (int i = 0; i < nNumOfMainNodes; ++i)
            {
                uint nMainNodePos = n[i];
                node = (ADI_A2B_NODE)A2BGraph[(int)nMainNodePos];
                fNetworkLenghtCalc = 0.0f;

                // Limits are taken from VariantInfo, keyed by the main node's part number, when an
                // entry exists.
                if (A2bSdkInfo.VariantInfo.AsideCableLengthMax.ContainsKey(node.Policy.ePartNum))
                {
                    fMaxCableLengthPerNode = (float)A2bSdkInfo.VariantInfo.AsideCableLengthMax[node.Policy.ePartNum];
                }

                if (A2bSdkInfo.VariantInfo.OverAllNetworkLengthMax.ContainsKey(node.Policy.ePartNum))
                {
                    fMaxNetworkLenght = (float)A2bSdkInfo.VariantInfo.OverAllNetworkLengthMax[node.Policy.ePartNum];
                }

                // Enumerate through sub nodes
                for (int j = 0; j < node.nNumSubNodesContdToMainNode; ++j)
                {
                    nodevalidationRes objRes = new nodevalidationRes();
                    objRes.compliance = true;
                    objRes.ruleKey = txtRuleID + "62";

                    ushort usSubNodeID = ((ushort)(node.nID + (ushort)j));
                    if (GraphUtility.adi_a2b_getSubNodeIndex(A2BGraph, usSubNodeID, out int nSubnodeIndex))
                    {
                        subnode = (ADI_A2B_NODE)A2BGraph[nSubnodeIndex];

                        // An AD241X sub node lowers the per-cable limit to 10 m for itself and for
                        // each later sub node checked in this call, because the value is not
                        // restored.
                        if (subnode.eGen == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD241X_SERIES)
                            fMaxCableLengthPerNode = 10.0F;

                        if (subnode.eGen == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD242X_SERIES) // Chiron
                        {
                            // A Chiron sub node replaces the total limit with the AD2428 entry of
                            // OverAllNetworkLengthMax, whatever the main node's part number is.
                            fMaxNetworkLenght = (float)A2bSdkInfo.VariantInfo.OverAllNetworkLengthMax[ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428];
                        }

                        // A cable exactly at the limit passes, and only a larger value fails.
                        // Example: a 15 m limit accepts 15 and rejects 15.5. A failure shows a
                        // warning but does not make the method return false.
                        if (subnode.Policy.nAsideCableLen > fMaxCableLengthPerNode)
                        {
                            objRes.compliance = false;
                            MessageBox.Show("Sub-node " + subnode.Policy.NodeName + ": A/Side cable length can not exceed '" + fMaxCableLengthPerNode.ToString() + "' m. Please check the length."
                                                                                        , "AD2428/AD2420", MessageBoxButtons.OK, MessageBoxIcon.Warning, sdkEvents);
                        }
                        subnode.validationRes.Add(objRes);
                        // Each found sub node's A-side length is added, including ones that failed
                        // the per-cable check. Example: lengths 15, 15 and 12 sum to 42, which
                        // exceeds a 40 m limit.
                        fNetworkLenghtCalc = fNetworkLenghtCalc + subnode.Policy.nAsideCableLen;
                    }
                }

                // Check network length
                nodevalidationRes objRes2 = new nodevalidationRes();
                objRes2.compliance = true;
                objRes2.ruleKey = txtRuleID + "64";

                if (fNetworkLenghtCalc > fMaxNetworkLenght)
                {
                    objRes2.compliance = false;
                    // The method returns false after this prompt whatever the answer, once the
                    // key-64 entry is stored, so later main nodes are not checked.
                    MessageBox.Show("Maximum network length cannot exceeds '" + fMaxNetworkLenght.ToString() + "' m. Please check, continue operations?", "AD2428/AD2420", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, sdkEvents);
                    node.validationRes.Add(objRes2);
                    return false;
                }

                // A compliant key-64 entry is added for each main node whose total stays within
                // its limit.
                node.validationRes.Add(objRes2);

            }
            // End For
            return true;
        }

        /// <summary>
        /// Determines if number of subnodes is acceptable by the target parts.
        /// Is in compliance with clamping rules.
        /// </summary>
        /// <param name="A2BGraph">Network graph.</param>
        /// <param name="sdkEvents">SDK Events.</param>
        /// <returns>Returns if the rule is adhered to or not.</returns>
        private static bool CheckSubNodeCount(ArrayList A2BGraph, A2bSdkEvents sdkEvents)
        {
            int nNumOfMainNodes = 0;
            bool bRetVal = true;
            uint[] n = new uint[4];
            ADI_A2B_NODE node = null;
            // Default of 10 sub nodes, replaced per main node from nSubNodeMax when its part
            // number has an entry. The value is not reset between main nodes.
            int nMaxSubNodes = 10;
            string txtRuleID = ValidationDB.ruleIDDictionary["R000"];

            nNumOfMainNodes = SharedGraphUtility.getAlltheMainNodes(A2BGraph, ref n);

            for (int i = 0; i < nNumOfMainNodes; ++i)
            {
                uint nMainNodePos = n[i];
                node = (ADI_A2B_NODE)A2BGraph[(int)nMainNodePos];

                if (A2bSdkInfo.VariantInfo.nSubNodeMax.ContainsKey(node.Policy.ePartNum))
                {
                    nMaxSubNodes = A2bSdkInfo.VariantInfo.nSubNodeMax[node.Policy.ePartNum];
                }

                nodevalidationRes objRes = new nodevalidationRes();
                objRes.compliance = true;
                objRes.ruleKey = txtRuleID + "66";

                // Equality passes: a main node with exactly nMaxSubNodes sub nodes is compliant.
                if (node.nNumSubNodesContdToMainNode > nMaxSubNodes)
                {
                    objRes.compliance = false;
                    // Substring(8) drops the first eight characters of the enum name, so
                    // ADI_A2B_AD2428 is shown as AD2428.
                    MessageBox.Show("Target model " + node.Policy.ePartNum.ToString().Substring(8) + "  cannot support more than following number of sub-nodes: " + nMaxSubNodes.ToString(), "A2B",
                                                                                   MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                    node.validationRes.Add(objRes);
                    bRetVal = false;
                }
                node.validationRes.Add(objRes);
            }

            return bRetVal;
        }

        /// <summary>
        /// Checks if the network in given node is compliant.
        /// </summary>
        /// <param name="pNode">Source Node.</param>
        /// <param name="nNodeId">Source Node ID.</param>
        public static void CheckStreamValidatyForNode(ADI_A2B_NODE pNode, ushort nNodeId)
        {
            // Adds up to eight entries to pNode, four when it has source streams and four when it
            // has sink streams. A node with neither gets none. nNodeId is used only in the label
            // for non-main nodes.
            string txtRuleID = ValidationDB.ruleIDDictionary["R000"];
            string nodeInfo;

            if (pNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE)
            {
                nodeInfo = "Main node";
            }
            else
            {
                nodeInfo = "Node -> " + nNodeId.ToString();
            }
            if (pNode.SourceStreamList.Count > 0)
            {
                // Check if RT is supported in TDM mode
                nodevalidationRes objRes = new nodevalidationRes();
                objRes.compliance = true;
                objRes.ruleKey = txtRuleID + "62";

                // For AD243X nodes, source streams are non-compliant when I2SCFG bits 4-6 and
                // PDMCTL bits 0 and 2 are all zero. AD242X nodes use only bits 4-5 of I2SCFG, and
                // other generations leave the entry compliant. Example: I2SCFG 0x01 with PDMCTL
                // 0x00 fails.
                if (pNode.eGen == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD243X_SERIES)
                {
                    if ((pNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0x70) == 0)
                    {
                        // Main Node in I2S mode
                        if ((pNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & 0x05) == 0)
                        {
                            objRes.compliance = false;
                        }
                    }
                }
                else if (pNode.eGen == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD242X_SERIES)
                {
                    if ((pNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0x30) == 0)
                    {
                        if ((pNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & 0x05) == 0)
                        {
                            objRes.compliance = false;
                        }
                    }
                }
                pNode.validationRes.Add(objRes);

                // Check if Source Slots supported in RxBuffer
                objRes = new nodevalidationRes();
                objRes.compliance = true;
                objRes.ruleKey = txtRuleID + "68";

                // Compares the Rx slot count taken from the frame buffer with its maximum. Equal
                // values pass.
                if (pNode.GetRxSlotCountFromFrameBuffer() > pNode.GetRxMaxSlotsToFrameBuffer())
                {
                    objRes.compliance = false;
                }
                pNode.validationRes.Add(objRes);

                // Check if source stream widths fit the TDM width
                objRes = new nodevalidationRes();
                objRes.compliance = true;
                objRes.ruleKey = txtRuleID + "65";

                // Any single source stream wider than GetTDMWidth fails the rule. Equal width
                // passes.
                if (pNode.SourceStreamList.Any(y => y.nWidth > pNode.GetTDMWidth()))
                {
                    objRes.compliance = false;
                }
                pNode.validationRes.Add(objRes);

                // Check if source sample rates configured match
                objRes = new nodevalidationRes();
                objRes.compliance = true;
                objRes.ruleKey = txtRuleID + "67";

                // Each source stream is compared with the first one's SamplingRate, so one
                // differing stream fails the rule. With a single stream the rule always passes.
                if (pNode.SourceStreamList.Any(y => y.SamplingRate != pNode.SourceStreamList[0].SamplingRate))
                {
                    objRes.compliance = false;
                }
                pNode.validationRes.Add(objRes);
            }

            if (pNode.SinkStreamList.Count > 0)
            {
                // Check if RT is supported in TDM mode
                nodevalidationRes objRes = new nodevalidationRes();
                objRes.compliance = true;
                objRes.ruleKey = txtRuleID + "64";

                // Sink streams need at least one set bit in I2SCFG bits 0-2 on AD243X nodes, or in
                // bits 0-1 on AD242X nodes. Example: I2SCFG 0x04 passes on AD243X but fails on
                // AD242X.
                if (pNode.eGen == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD243X_SERIES)
                {
                    if ((pNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0x07) == 0)
                    {
                        // Main Node in I2S mode (msg-7683)
                        objRes.compliance = false;
                    }
                }
                else if (pNode.eGen == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD242X_SERIES)
                {
                    if ((pNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0x03) == 0)
                    {
                        // Main Node in I2S mode (msg-7683)
                        objRes.compliance = false;
                    }
                }
                pNode.validationRes.Add(objRes);

                // Check if Sink Slots are supported in TxBuffer
                objRes = new nodevalidationRes();
                objRes.compliance = true;
                objRes.ruleKey = txtRuleID + "66";

                // The single and simultaneous slot counts are summed before the comparison.
                // Example: a maximum of 32 with 20 and 16 slots gives 36 and fails.
                pNode.GetTxSlotCount(out int nSingleData, out int nSimultaneousData);
                if (pNode.GetTxMaxSlotsFromFrameBuffer() < nSingleData + nSimultaneousData)
                {
                    objRes.compliance = false;
                }
                pNode.validationRes.Add(objRes);

                // Check if sink stream widths fit the TDM width
                objRes = new nodevalidationRes();
                objRes.compliance = true;
                objRes.ruleKey = txtRuleID + "69";

                if (pNode.SinkStreamList.Any(y => y.nWidth > pNode.GetTDMWidth()))
                {
                    objRes.compliance = false;
                }
                pNode.validationRes.Add(objRes);

                // Check if sink sample rates configured match. Bug: 43904
                objRes = new nodevalidationRes();
                objRes.compliance = true;
                objRes.ruleKey = txtRuleID + "63";

                if (pNode.SinkStreamList.Any(y => y.SamplingRate != pNode.SinkStreamList[0].SamplingRate))
                {
                    objRes.compliance = false;
                }
                pNode.validationRes.Add(objRes);
            }

            // Looks up keys made from the prefix and the digits 1 to 8. For each key present whose
            // first entry is non-compliant, LogMsgs is called with the node label built above.
            for (int i = 1; i <= 8; i++)
            {
                if (pNode.validationRes.Any(x => x.ruleKey == (txtRuleID + i.ToString())) && pNode.validationRes.First(x => x.ruleKey == txtRuleID + i.ToString()).compliance == false)
                {
                    LogMsgs(txtRuleID + i.ToString(), true, nodeInfo);
                }
            }
        }

        /// <summary>
        /// Determines if LCC constraints are adhered to.
        /// </summary>
        /// <param name="pMainNode">Main Node.</param>
        /// <param name="A2BGraph">Network graph.</param>
        /// <returns>Returns true or false based on the rule adherence.</returns>
        public static bool CheckConstraintsLCC(ADI_A2B_NODE pMainNode, ArrayList A2BGraph)
        {
            // Runs the AD2429-specific checks on the main node first, then the checks on each sub
            // node. Returns false at the first failing rule it reads back, and true when none
            // fails.
            nodevalidationRes objRes = new nodevalidationRes();
            string txtRuleID = ValidationDB.ruleIDDictionary["R000"];

            if (pMainNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429) // Main Node = 244X
            {
                // Subnode limit check
                objRes.compliance = true;
                objRes.ruleKey = txtRuleID + "62";

                // An AD2429 main node allows at most two sub nodes, four upstream slots and two
                // downstream slots, each limit inclusive. Example: three sub nodes fail key 62.
                if (pMainNode.nNumSubNodesContdToMainNode > 2)
                {
                    objRes.compliance = false;
                }
                pMainNode.validationRes.Add(objRes);

                objRes = new nodevalidationRes();
                objRes.compliance = true;
                objRes.ruleKey = txtRuleID + "64";

                if (pMainNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS > 4)
                {
                    objRes.compliance = false;
                }

                pMainNode.validationRes.Add(objRes);

                objRes = new nodevalidationRes();
                objRes.compliance = true;
                objRes.ruleKey = txtRuleID + "68";

                if (pMainNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS > 2)
                {
                    objRes.compliance = false;
                }

                pMainNode.validationRes.Add(objRes);

                // The three entries above are read back. The cable length and peripheral checks
                // have added entries with keys "64" and "68" before, so the last one is taken.
                foreach (string k in new[] { "62", "64", "68" })
                {
                    // Each key has just been added above, so a match always exists and Last
                    // returns the entry created in this call.
                    nodevalidationRes objRes1 = pMainNode.validationRes.Last(x => x.ruleKey == txtRuleID + k);
                    if (objRes1.compliance == false)
                    {
                        LogMsgs(txtRuleID + k, false);
                        return false;
                    }
                }
            }

            // The loop index is the sub node's offset from the main node's nID. Sub nodes that
            // adi_a2b_getSubNodeIndex does not find are skipped.
            int nNumOfSubNodesAtEnd;
            for (nNumOfSubNodesAtEnd = 0; nNumOfSubNodesAtEnd < pMainNode.nNumSubNodesContdToMainNode; ++nNumOfSubNodesAtEnd)
            {
                ushort subNodeId = (ushort)(pMainNode.nID + nNumOfSubNodesAtEnd);

                if (GraphUtility.adi_a2b_getSubNodeIndex(A2BGraph, subNodeId, out int subNodeIndex))
                {
                    ADI_A2B_NODE subNode = (ADI_A2B_NODE)A2BGraph[subNodeIndex];

                    if (pMainNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429) // Main Of main Node = 244X
                    {
                        objRes = new nodevalidationRes();
                        // Under an AD2429 main node, the key-66 entry is compliant only when the
                        // sub node reports IsChiron.
                        objRes.compliance = subNode.IsChiron(); // Sub Of main Node = 242X 
                        objRes.ruleKey = txtRuleID + "66";
                        subNode.validationRes.Add(objRes);
                    }

                    // For main nodes other than AD2429, AD2428 and AD2328, an AD2420 sub node
                    // fails key 66 and other sub node parts pass.
                    if (pMainNode.Policy.ePartNum != ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429
                        && pMainNode.Policy.ePartNum != ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428
                        && pMainNode.Policy.ePartNum != ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328)
                    {
                        objRes = new nodevalidationRes();
                        objRes.compliance = true;
                        objRes.ruleKey = txtRuleID + "66";

                        if (subNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2420) // Sub = 2420
                        {
                            objRes.compliance = false;
                        }

                        subNode.validationRes.Add(objRes);
                    }

                    // An AD2420 sub node gets keys 65 and 69. It may have at most two local
                    // upstream slots. Key 69 fails when LDNSLOTS bits 0-6 hold any value, or when
                    // bit 7 is set and any of the four DNMASK registers is non-zero. Example:
                    // LDNSLOTS 0x80 with DNMASK1 0x04 fails, and 0x80 with all masks zero passes.
                    if (subNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2420)
                    {
                        objRes = new nodevalidationRes();
                        objRes.compliance = true;
                        objRes.ruleKey = txtRuleID + "65";

                        if (subNode.oProperties.nCTLRegister.nREG_A2B_LUPSLOTS > 2)
                        {
                            objRes.compliance = false;
                        }

                        subNode.validationRes.Add(objRes);

                        objRes = new nodevalidationRes();
                        objRes.compliance = true;
                        objRes.ruleKey = txtRuleID + "69";

                        if ((subNode.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS & 0x7F) != 0)
                        {
                            objRes.compliance = false;
                        }

                        if ((subNode.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS & 0x80) != 0)
                        {
                            int[] n = new int[4];
                            n[0] = subNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK0;
                            n[1] = subNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK1;
                            n[2] = subNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK2;
                            n[3] = subNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK3;

                            if ((n[0] | n[1] | n[2] | n[3]) != 0)
                            {
                                objRes.compliance = false;
                            }
                        }

                        subNode.validationRes.Add(objRes);
                    }

                    // The first sub node with a failing entry for the keys added above ends the
                    // whole LCC check with false. Any remaining sub nodes are not examined.
                    foreach (string k in new[] { "65", "66", "69" })
                    {
                        // When called from CheckForInconsistentSettings, the earlier checks have
                        // added only keys 62 and 68 to sub nodes, so First finds the entry added
                        // in this iteration.
                        if (subNode.validationRes.Any(x => x.ruleKey == (txtRuleID + k)) && subNode.validationRes.First(x => x.ruleKey == txtRuleID + k).compliance == false)
                        {
                            LogMsgs(txtRuleID + k, false);
                            return false;
                        }
                    }

                }
            }
            // Reached only when no AD2429 rule and no sub node rule failed. A main node of another
            // part number with no sub nodes always returns true.
            return true;
        }

        /// <summary>
        /// Validates the peripheral addresses that are connected to the network.
        /// </summary>
        /// <param name="A2BGraphNodes">Network graph.</param>
        /// <param name="sdkEvents">SDK Events.</param>
        /// <returns>Returns if all peripherals are in compliance or not.</returns>
        public static bool ValidatePeripheralAddrandXml(ArrayList A2BGraphNodes, A2bSdkEvents sdkEvents)
        {
            // Returns false when any programming file is missing or any node has duplicate
            // peripheral addresses. All nodes are still checked, and one summary message follows
            // at the end.
            bool bRetVal = true;
            string txtRuleID = ValidationDB.ruleIDDictionary["R000"];
            string sMsg = "";
            // sr numbers the conflict paragraphs. sMsg keeps growing across nodes, so the message
            // for a second conflicting node also repeats the first node's paragraph as item 1.
            int sr = 1;

            // Every element of the graph that is an RALDAREN_A2B_NODE is checked, whether it is a
            // main node or a sub node.
            for (int i = 0; i < A2BGraphNodes.Count; ++i)
            {
                // Check if all xml files are found or not
                if (A2BGraphNodes[i] is ADI_A2B_NODE)
                {
                    ADI_A2B_NODE pMainNode = (ADI_A2B_NODE)A2BGraphNodes[i];
                    nodevalidationRes objRes = new nodevalidationRes();
                    objRes.compliance = true;
                    objRes.ruleKey = txtRuleID + "68";

                    for (int j = 0; j < pMainNode.nConnectedTo.Count; ++j)
                    {
                        // A missing file is reported only for a peripheral with a non-null Prop,
                        // PrmInterfaceInUse equal to 1, a non-empty ProgrammingFile path that
                        // File.Exists does not find, and ProgDuringDiscovery set. An empty path
                        // never counts as missing.
                        if (pMainNode.nConnectedTo[j].Prop != null && pMainNode.nConnectedTo[j].Prop.PrmInterfaceInUse == 1 && (!System.IO.File.Exists(pMainNode.nConnectedTo[j].Prop.ProgrammingFile)
                            && (pMainNode.nConnectedTo[j].Prop.ProgrammingFile != "")) && (pMainNode.nConnectedTo[j].Prop.ProgDuringDiscovery == true))
                        {
                            MessageBox.Show(pMainNode.nConnectedTo[j].Prop.ProgrammingFile.ToString() + ": Programm file not found at Node with ID:" + pMainNode.Policy.NodeName
                                                                                        , "A2B", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                            bRetVal = false;
                        }
                    }

                    // Check peripheral address conflicts for SPI and I2C Nodes
                    // Collect all peripheral addresses and make sure no two addresses are the same.
                    List<ushort> sharedAddresses = pMainNode.nConnectedTo
                                                       .Where(x => x.Prop != null && x.Prop.PrmInterfaceInUse == 1 && x.Prop.ProgDuringDiscovery == true)
                                                       .Select(y => y.Prop.I2CAddress)
                                                       .ToList()
                                                       .GroupBy(x => x)
                                                       .Where(g => g.Count() > 1)
                                                       .Select(y => y.Key)
                                                       .ToList();
                    // The address filter matches the file check except that file presence is
                    // ignored, and GroupBy keeps addresses that occur more than once. Example: I2C
                    // addresses 0x50, 0x50 and 0x68 give a list holding only 0x50, and only the
                    // first such address is named in the message.
                    if (sharedAddresses.Count > 0)
                    {
                        sMsg = sMsg + sr++ + ". Conflict detected in Device Addresses for Node -->";
                        sMsg += "\r\n";
                        sMsg = sMsg + "         Address: 0x" + sharedAddresses[0].ToString("X");
                        sMsg += " ";
                        sMsg = sMsg + "\n         Conflicting Node Is: ";
                        if (pMainNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE)
                        {
                            // A main node is labelled only when the high byte of its nID is zero.
                            // Otherwise no label text is added.
                            if ((pMainNode.nID & 0xFF00) >> 8 == 0)
                            {
                                sMsg = sMsg + "Main Node ";
                            }
                        }
                        else if (pMainNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE)
                        {
                            // For a sub node, the owning main node is found through
                            // adi_a2b_getMainNodeIndex. When the sub node's nID has a non-zero
                            // high byte, the low byte of the main node's nA2BSrcNodeID is put
                            // before the sub node ID.
                            int nTmp = GraphUtility.adi_a2b_getMainNodeIndex(A2BGraphNodes, pMainNode.nID);
                            ushort mainNodeID = ((ADI_A2B_NODE)A2BGraphNodes[nTmp]).nA2BSrcNodeID;

                            if ((pMainNode.nID & 0xFF00) >> 8 == 0)
                            {
                                sMsg = sMsg + "Sub Node ID: 0x0" + (pMainNode.nID & 0xFF).ToString() + "\n";
                            }
                            else
                            {
                                sMsg = sMsg + "0x0" + (mainNodeID & 0xFF).ToString() + ", Sub Node ID: 0x0" + (pMainNode.nID & 0xFF).ToString() + "\n";
                            }
                        }

                        // Exactly one key-68 entry is added to each node, marked failing when a
                        // conflict was found.
                        objRes.compliance = false;
                        pMainNode.validationRes.Add(objRes);
                        MessageBox.Show(sMsg + "\nPlease correct device addresses to continue deferred autodiscovery operations?", "A2B",
                                                                                       MessageBoxButtons.OK, MessageBoxIcon.Exclamation, sdkEvents);
                        bRetVal = false;
                    }
                    else
                    {
                        objRes.compliance = true;
                        pMainNode.validationRes.Add(objRes);
                    }
                }
            }

            if (bRetVal == false)
            {
                // Shown once after the loop, following the per-node messages, when either kind of
                // problem was found.
                MessageBox.Show("Please ensure all peripherals used have either default or correct programming files", "A2B",
                                                                                       MessageBoxButtons.OK, MessageBoxIcon.Exclamation, sdkEvents);
            }

            return bRetVal;
        }

        /// <summary>
        /// Log event.
        /// </summary>
        /// <param name="ruleID">Rule ID.</param>
        /// <param name="NodeInfoRequired">Requires node info.</param>
        /// <param name="NodeInfo">Node info.</param>
        public static void LogMsgs(string ruleID, bool NodeInfoRequired, string NodeInfo = "")
        {
        }

        /// <summary>
        /// Determines if the schematic passes the validation rules.
        /// </summary>
        /// <param name="schematicName">Schematic name.</param>
        /// <param name="alwaysDisplay">Determines if validation report should be always displayed or not.</param>
        public static void dispValidationReport(string schematicName, bool alwaysDisplay = false)
        {
        }
    }
}
