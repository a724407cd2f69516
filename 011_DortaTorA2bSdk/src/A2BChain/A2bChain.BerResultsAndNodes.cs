/*
 * Runs the bit-error-rate test for the chain's nodes and keeps the node list that the rest of the
 * chain uses. UpdateBerErrorCounts is the polling step: it checks two main-node registers, reads
 * raw error counts per node, can turn them into deltas, and then rebuilds the result rows through
 * UpdateBerResults. UpdateAnalyzedBitCounts fills the per-node counters that UpdateBerResults
 * divides by. BertContext.LinkInfo holds per-node arrays indexed 0 for the main node and i for
 * subnode i-1. Nodes keeps target properties at slot 0, the main node at slot 1 and subnodes after
 * them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension;
using DortaTor.A2bSdk.ImportExport;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.StackMgmt;
using DortaTor.A2bSdk.Utility;
using Newtonsoft.Json;
using oQrAHb2wOTTNbhmIyS;
namespace DortaTor.A2bSdk.A2BChain
{
	public partial class A2bChain : IA2bChainDataModel
	{
		/// <summary>
		/// Clears counters 1 to 6 and all four data arrays for NumberofSubNodes entries, leaving
		/// Counter7 and Counter8 untouched, then reinitialises the test on the main node through
		/// its BECCTL and TESTMODE registers. Line-fault counting is started only when both
		/// line-fault settings are on. The result is the initialisation result.
		/// </summary>
		internal bool ResetBerTest()
		{
			for (int i = 0; i < NumberofSubNodes; i++)
			{
				BertContext.LinkInfo.NodeCounters[i].Counter1 = 0UL;
				BertContext.LinkInfo.NodeCounters[i].Counter2 = 0UL;
				BertContext.LinkInfo.NodeCounters[i].Counter3 = 0UL;
				BertContext.LinkInfo.NodeCounters[i].Counter4 = 0UL;
				BertContext.LinkInfo.NodeCounters[i].Counter5 = 0UL;
				BertContext.LinkInfo.NodeCounters[i].Counter6 = 0UL;
				BertContext.LinkInfo.NodeData1[i] = 0;
				BertContext.LinkInfo.NodeData2[i] = 0;
				BertContext.LinkInfo.NodeData3[i] = 0;
				BertContext.LinkInfo.NodeData4[i] = 0;
			}
			bool initialized = InitializeBERTest(Convert.ToInt32(MainNodeI2CAddr), MainNode.oProperties.nINTRegister.nREG_A2B_BECCTL, MainNode.oProperties.nPRBSRegister.nREG_A2B_TESTMODE, false);
			if (LineFaultDbSettings.bEnableLineFaultDiag && LineFaultDbSettings.bEnablePostDiscFaultDiag)
			{
				BecntLineFault(true);
			}
			return initialized;
		}

		/// <summary>
		/// Clears stateFlag and re-enables the BER signal, returning that call's result; line-fault
		/// counting is stopped first under the same two settings ResetBerTest checks.
		/// </summary>
		internal bool RestartBerTest()
		{
			if (LineFaultDbSettings.bEnableLineFaultDiag && LineFaultDbSettings.bEnablePostDiscFaultDiag)
			{
				BecntLineFault(false);
			}
			stateFlag = false;
			return EnableBERSignal(true);
		}

		/// <summary>
		/// If both main-node registers 32 and 30 read zero, the test is reset and no counts are
		/// read on this pass.
		/// </summary>
		internal void UpdateBerErrorCounts()
		{
			byte firstValue = 0;
			byte secondValue = 0;
			A2bInstanceObj.A2BRead(MainNode, Convert.ToUInt32(MainNodeI2CAddr) << 1, 32u, ref firstValue);
			A2bInstanceObj.A2BRead(MainNode, Convert.ToUInt32(MainNodeI2CAddr) << 1, 30u, ref secondValue);
			if (firstValue == 0 && secondValue == 0)
			{
				ResetBerTest();
				return;
			}
			// A set stateFlag forces a full reset and restart before counting resumes, and is
			// cleared so this happens once.
			if (stateFlag)
			{
				stateFlag = false;
				ResetBerTest();
				RestartBerTest();
				if (LineFaultDbSettings.bEnableLineFaultDiag && LineFaultDbSettings.bEnablePostDiscFaultDiag)
				{
					BecntLineFault(false);
				}
			}
			// The main node's I2C address is shifted left one bit, the 8-bit form used by both
			// error-count reads.
			byte nDEST_I2CADDR = (byte)(((int)MainNode.oProperties.nMainNodeI2CAddress) << 1);
			// Value counts polls and drives both the auto-trigger and auto-reset intervals;
			// because of the short-circuit, the modulo only runs when auto-triggering with type 0
			// is on, and the interval must then be nonzero.
			BertContext.LinkInfo.Value++;
			GraphUtility.UpdateSubNodesConnectedToMainNode(Nodes, true);
			if (BertContext.BertProperties.EnableAutoTrigger && BertContext.BertProperties.AutoTriggerType == 0 && (BertContext.LinkInfo.Value % BertContext.BertProperties.AutoTriggerInterval == 0))
			{
				ApplyTriggerSettings((byte)MainNode.oProperties.nMainNodeI2CAddress, BertContext.BertProperties.AutoTriggerSelNode, createBERSignalConfigForSubnode2());
			}
			// The loop runs NumberofActiveSubNodes + 1 times: index 0 reads the main node, index i
			// reads the node with ID MainNode.nID + i - 1.
			for (int i = 0; i < (NumberofActiveSubNodes + 1); i++)
			{
				if (BertContext.BertProperties.BertMode == ADI_A2B_BERT_MODE.AUDIO)
				{
					if (i == 0)
					{
						BertContext.LinkInfo.NodeData1[i] = ReadBitErrorcount(nDEST_I2CADDR, MainNode.nID, true);
					}
					else
					{
						BertContext.LinkInfo.NodeData1[i] = ReadBitErrorcount(nDEST_I2CADDR, MainNode.nID + i - 1, false);
					}
					// In difference mode NodeData3 keeps the last raw count and NodeData1 becomes
					// the change since then. Example: previous 10, raw 15 gives 5 and stores 15; a
					// later raw 3, below the stored value, gives 0 and stores 3.
					if (BertContext.BertProperties.CalcualteDiffErr)
					{
						int current = BertContext.LinkInfo.NodeData1[i];
						if (BertContext.LinkInfo.NodeData1[i] >= BertContext.LinkInfo.NodeData3[i])
						{
							BertContext.LinkInfo.NodeData1[i] -= BertContext.LinkInfo.NodeData3[i];
						}
						else
						{
							BertContext.LinkInfo.NodeData1[i] = 0;
						}
						BertContext.LinkInfo.NodeData3[i] = current;
					}
				}
				else
				{
					// In this branch subnodes are read only when node-to-node PRBS is on or for
					// the last active subnode; otherwise NodeData2 keeps its earlier value.
					if (i == 0)
					{
						BertContext.LinkInfo.NodeData2[i] = ReadPRBSErrorcount(nDEST_I2CADDR, MainNode.nID, true);
					}
					else if (BertContext.BertProperties.EnablePrbsNode2Node || i == NumberofActiveSubNodes)
					{
						BertContext.LinkInfo.NodeData2[i] = ReadPRBSErrorcount(nDEST_I2CADDR, MainNode.nID + i - 1, false);
					}
					// Same delta scheme as above, with NodeData4 holding the previous raw PRBS
					// count.
					if (BertContext.BertProperties.CalcualteDiffErr)
					{
						int current = BertContext.LinkInfo.NodeData2[i];
						if (BertContext.LinkInfo.NodeData2[i] >= BertContext.LinkInfo.NodeData4[i])
						{
							BertContext.LinkInfo.NodeData2[i] -= BertContext.LinkInfo.NodeData4[i];
						}
						else
						{
							BertContext.LinkInfo.NodeData2[i] = 0;
						}
						BertContext.LinkInfo.NodeData4[i] = current;
					}
				}
			}
			UpdateBerResults();
			// At each multiple of AutoResetInterval the BER signal is switched off and on again
			// and the poll count restarts from zero.
			if (BertContext.BertProperties.EnableAutoReset && (BertContext.LinkInfo.Value % BertContext.BertProperties.AutoResetInterval == 0))
			{
				EnableBERSignal(false);
				EnableBERSignal(true);
				BertContext.LinkInfo.Value = 0;
			}
		}

		/// <summary>
		/// Rebuilds BertResults from scratch with one row per reported node: name, timestamp,
		/// analysed bits, error count and ratio. Rows appear in node order, so the result lists
		/// stay aligned by position.
		/// </summary>
		private void UpdateBerResults()
		{
			BertContext.BertResults.ClearResults();
			for (int i = 0; i < (NumberofActiveSubNodes + 1); i++)
			{
				string nodeName = "";
				if (i == 0)
				{
					nodeName = TOe19bUr8XLUW6WlCL.WdsulIFn5P(525110);
				}
				else if (i != 0)
				{
					// A subnode row is added when node-to-node PRBS is on, for the last active
					// subnode, or in any mode other than 0; a node left with an empty name gets no
					// row.
					if (BertContext.BertProperties.EnablePrbsNode2Node || i == NumberofActiveSubNodes || BertContext.BertProperties.BertMode != 0)
					{
						nodeName = TOe19bUr8XLUW6WlCL.WdsulIFn5P(525134) + Convert.ToString(i - 1);
					}
				}
				if (!(nodeName == ""))
				{
					ulong analyzedBits = 0UL;
					int errorCount = 0;
					// Mode 0 reads Counter7 and NodeData2, the pair the non-AUDIO branches fill;
					// any other mode reads Counter8 and NodeData1.
					if (BertContext.BertProperties.BertMode == 0)
					{
						analyzedBits = ((BertContext.LinkInfo.NodeCounters[i].Counter7 == 0UL) ? 1UL : BertContext.LinkInfo.NodeCounters[i].Counter7);
						errorCount = BertContext.LinkInfo.NodeData2[i];
					}
					else
					{
						analyzedBits = ((BertContext.LinkInfo.NodeCounters[i].Counter8 == 0UL) ? 1UL : BertContext.LinkInfo.NodeCounters[i].Counter8);
						errorCount = BertContext.LinkInfo.NodeData1[i];
					}
					// A zero bit count was replaced by 1 so the division cannot fail. Example: 3
					// errors and 0 bits give a ratio of 3.0 with 0 reported bits. A genuine count
					// of exactly 1 is also reported as 0.
					float errorRatio = (float)errorCount / (float)analyzedBits;
					bool noBitsAnalyzed = analyzedBits == 1UL;
					if (noBitsAnalyzed)
					{
						analyzedBits = 0UL;
					}
					BertContext.BertResults.NumNodes++;
					BertContext.BertResults.NodeName.Add(nodeName);
					BertContext.BertResults.Time.Add(DateTime.Now.ToString(TOe19bUr8XLUW6WlCL.WdsulIFn5P(525170)));
					BertContext.BertResults.AnalyzedBits.Add(analyzedBits);
					BertContext.BertResults.BitErrorCount.Add(errorCount);
					BertContext.BertResults.BitErrorRatio.Add(errorRatio);
				}
			}
		}

		/// <summary>
		/// Recomputes each node's analysed-bit counters from the current slot bandwidth. Each
		/// counter is sample rate times a bit or setting count. Counters 1 to 6 are zeroed first,
		/// so the += below acts as an assignment; Counter7 and Counter8 are overwritten.
		/// </summary>
		private void UpdateAnalyzedBitCounts(ADI_A2B_BERT_PRBS_DIRECTION direction)
		{
			ulong sampleRate = 48000UL;
			int upStreamWidth = 0;
			int downStreamWidth = 0;
			double scale = 1.0;
			downStreamWidth = GraphUtility.GetDwnStreamDataWidth(Nodes);
			upStreamWidth = GraphUtility.GetUpStreamDataWidth(Nodes);
			MainNode.CalcBandwidth(false, GraphUtility.GetDwnStreamDataWidth(Nodes), GraphUtility.GetUpStreamDataWidth(Nodes));
			// Bit 2 of the main node's I2CCFG selects 44.1 kHz when set and 48 kHz when clear.
			if (((MainNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG & 4) >> 2) == 0)
			{
				sampleRate = 48000UL;
			}
			else
			{
				sampleRate = 44100UL;
			}
			for (int i = 0; i <= NumberofActiveSubNodes; i++)
			{
				BertContext.LinkInfo.NodeCounters[i].Counter1 = 0UL;
				BertContext.LinkInfo.NodeCounters[i].Counter2 = 0UL;
				BertContext.LinkInfo.NodeCounters[i].Counter3 = 0UL;
				BertContext.LinkInfo.NodeCounters[i].Counter4 = 0UL;
				BertContext.LinkInfo.NodeCounters[i].Counter5 = 0UL;
				BertContext.LinkInfo.NodeCounters[i].Counter6 = 0UL;
				// Counter index i maps to Nodes[i + 1] because slot 0 of Nodes holds the target
				// properties; the counters are cleared even when the node entry is null.
				ADI_A2B_NODE node = (ADI_A2B_NODE)Nodes[i + 1];
				if (node != null)
				{
					node.CalcBandwidth(GraphUtility.CheckForLastSubNode(node.nID, Nodes), GraphUtility.GetDwnStreamDataWidth(Nodes), GraphUtility.GetUpStreamDataWidth(Nodes));
					// Down bits are downstream slots times downstream width. Example at 48 kHz: 2
					// down slots of 32 bits and 1 up slot of 24 bits give 88 bits and Counter2 =
					// 4,224,000.
					if (BertContext.BertProperties.BertMode == ADI_A2B_BERT_MODE.AUDIO)
					{
						int downBits = node.BWInfo.nTotalDN_A * downStreamWidth;
						int upBits = node.BWInfo.nTotalUP_B * upStreamWidth;
						// Counter1 uses Setting1 for the main node, Setting2 for the last active
						// subnode and the sum of both for nodes in between.
						if (i == 0)
						{
							BertContext.LinkInfo.NodeCounters[i].Counter1 += (ulong)(scale * (double)sampleRate * (double)BertContext.LinkInfo.NodeCounters[i].Setting1);
						}
						else if (i == NumberofActiveSubNodes)
						{
							BertContext.LinkInfo.NodeCounters[i].Counter1 += (ulong)(scale * (double)sampleRate * (double)BertContext.LinkInfo.NodeCounters[i].Setting2);
						}
						else
						{
							BertContext.LinkInfo.NodeCounters[i].Counter1 += (ulong)(scale * (double)sampleRate * (double)(BertContext.LinkInfo.NodeCounters[i].Setting2 + BertContext.LinkInfo.NodeCounters[i].Setting1));
						}
						BertContext.LinkInfo.NodeCounters[i].Counter2 += (ulong)(scale * (double)sampleRate * (double)(downBits + upBits));
						BertContext.LinkInfo.NodeCounters[i].Counter3 += (ulong)(scale * (double)sampleRate * (double)(BertContext.LinkInfo.NodeCounters[i].Setting3));
						BertContext.LinkInfo.NodeCounters[i].Counter4 += (ulong)(scale * (double)sampleRate * (double)(downBits + upBits));
						byte enableDdErr = Convert.ToByte(BertContext.BertProperties.EnableDDERR ? 1 : 0);
						byte enableDpErr = Convert.ToByte(BertContext.BertProperties.EnableDPERR ? 1 : 0);
						byte enableDCrcErr = Convert.ToByte(BertContext.BertProperties.EnableDCRCERR ? 1 : 0);
						byte enableICrcErr = Convert.ToByte(BertContext.BertProperties.EnableICRCERR ? 1 : 0);
						// Counter8 adds only the counters whose error type is enabled: DCRC
						// weights Counter1, DD Counter2, ICRC Counter3 and DP Counter4, each flag
						// being 0 or 1.
						BertContext.LinkInfo.NodeCounters[i].Counter8 = BertContext.LinkInfo.NodeCounters[i].Counter1 * (ulong)enableDCrcErr + BertContext.LinkInfo.NodeCounters[i].Counter2 * (ulong)enableDdErr + BertContext.LinkInfo.NodeCounters[i].Counter3 * (ulong)enableICrcErr + BertContext.LinkInfo.NodeCounters[i].Counter4 * (ulong)enableDpErr;
					}
					else
					{
						int downSlots;
						// Only the directions covered by the PRBS direction count: downstream bits
						// go into Counter6, upstream into Counter5.
						if (direction == ADI_A2B_BERT_PRBS_DIRECTION.BOTH || direction == ADI_A2B_BERT_PRBS_DIRECTION.DOWNSTREAM)
						{
							downSlots = node.BWInfo.nTotalDN_A;
						}
						else
						{
							downSlots = 0;
						}
						int downBits = downSlots;
						int upBits = ((direction == ADI_A2B_BERT_PRBS_DIRECTION.BOTH || direction == ADI_A2B_BERT_PRBS_DIRECTION.UPSTREAM) ? node.BWInfo.nTotalUP_B : 0);
						downBits *= downStreamWidth;
						upBits *= upStreamWidth;
						BertContext.LinkInfo.NodeCounters[i].Counter6 += (ulong)(scale * (double)sampleRate * (double)downBits);
						BertContext.LinkInfo.NodeCounters[i].Counter5 += (ulong)(scale * (double)sampleRate * (double)upBits);
						BertContext.LinkInfo.NodeCounters[i].Counter7 = BertContext.LinkInfo.NodeCounters[i].Counter6 + BertContext.LinkInfo.NodeCounters[i].Counter5;
						// A zero total is stored as 1 so later ratios never divide by zero.
						if (BertContext.LinkInfo.NodeCounters[i].Counter7 == 0UL)
						{
							BertContext.LinkInfo.NodeCounters[i].Counter7 = 1UL;
						}
					}
				}
			}
		}

		/// <summary>
		/// A zero configuration byte means nothing to trigger, so no settings are applied.
		/// </summary>
		internal void TriggerBerCapture()
		{
			byte triggerValue = createBERSignalConfigForSubnode2();
			if (triggerValue == 0)
			{
				return;
			}
			GraphUtility.UpdateSubNodesConnectedToMainNode(Nodes, true);
			ApplyTriggerSettings((byte)MainNode.oProperties.nMainNodeI2CAddress, BertContext.BertProperties.AutoTriggerSelNode, triggerValue);
		}

		/// <summary>
		/// Runs discovery with hardware access off to build and save the I2C command list, then
		/// restores every setting it changed. Custom node IDs are suspended before discovery and
		/// restored from the same flag list afterwards.
		/// </summary>
		private void ExportI2CCommandList()
		{
			List<bool> savedNodeIdFlags = new List<bool>();
			StackMgr.ReadyForMainNodeRunningInt = 1;
			TargetData.RemoteConfig = true;
			ImpExpMgr.ClearCmds();
			HwInstanceObj.SetHwAccess(false);
			SuspendOrRestoreCustomNodeIds(ref Nodes, ref savedNodeIdFlags, true);
			GraphUtility.UpdateSubNodesConnectedToMainNode(Nodes, false);
			// BddOptions is 0 when only modified A2B registers are exported and 1 otherwise;
			// peripheral configuration is skipped unless peripheral commands are requested.
			TargetData.BddOptions = (ImpExpMgr.ExportPolicy.bI2CModifiedA2BRegOnly ? (byte)0 : (byte)1);
			TargetData.SkipPeripheralConfig = (ImpExpMgr.ExportPolicy.bI2CAddPeriI2Ccmmds ? 0 : 1) != 0;
			StackMgr.NeedsInitialization = true;
			// The self-discovery override is saved here and put back right after discovery, so the
			// export policy affects only this run.
			bool bOverrideSelfDisc = TargetData.NwPolicy.bOverrideSelfDisc;
			TargetData.NwPolicy.bOverrideSelfDisc = !ImpExpMgr.ExportPolicy.bI2CForSelfDisc;
			performNetworkDiscoveryFirstPass(false);
			performDiscoveryResetPll();
			StackMgr.a2b_StopAppTick();
			TargetData.NwPolicy.bOverrideSelfDisc = bOverrideSelfDisc;
			TargetData.BddOptions = 0;
			TargetData.SkipPeripheralConfig = false;
			ImpExpMgr.saveI2ClistAsXMLandHfile(GraphEvents);
			HwInstanceObj.SetHwAccess(true);
			SuspendOrRestoreCustomNodeIds(ref Nodes, ref savedNodeIdFlags, false);
			TargetData.RemoteConfig = false;
		}

		private void ExportBranchingClf()
		{
			ImpExpMgr.ExportBranchingCLF(GraphEvents);
		}

		/// <summary>
		/// Reads vendor, product and version IDs from registers 2, 3 and 4 and compares each with
		/// the node's stored value. The first mismatch adds to message and returns false. In remote
		/// configuration no comparison is made and the result is whatever subNodeWritePrep left in
		/// isValid.
		/// </summary>
		private bool VerifyNodeIdentity(ref ADI_A2B_NODE node, ref string message)
		{
			byte vendorId = 0;
			byte productId = 0;
			byte versionId = 0;
			bool isValid = true;
			uint nDEST_I2CADDR = A2bInstanceObj.subNodeWritePrep(node, ref isValid);
			// Each read overwrites readOk, so the error box below depends on the third read.
			bool readOk = A2bInstanceObj.A2BRead(node, nDEST_I2CADDR, 2u, ref vendorId);
			readOk = A2bInstanceObj.A2BRead(node, nDEST_I2CADDR, 3u, ref productId);
			readOk = A2bInstanceObj.A2BRead(node, nDEST_I2CADDR, 4u, ref versionId);
			if (!TargetData.RemoteConfig)
			{
				if (!readOk)
				{
					MessageBox.Show(TOe19bUr8XLUW6WlCL.WdsulIFn5P(525188), TOe19bUr8XLUW6WlCL.WdsulIFn5P(4846), MessageBoxButtons.OK, MessageBoxIcon.Error, GraphEvents);
				}
				// The stored IDs are cut to their low byte in place before being compared with the
				// bytes read.
				node.oProperties.nIDRegister.nREG_A2B_VENDOR &= byte.MaxValue;
				byte expectedVendor = (byte)node.oProperties.nIDRegister.nREG_A2B_VENDOR;
				node.oProperties.nIDRegister.nREG_A2B_PRODUCT &= byte.MaxValue;
				byte expectedProduct = (byte)node.oProperties.nIDRegister.nREG_A2B_PRODUCT;
				node.oProperties.nIDRegister.nREG_A2B_VERSION &= byte.MaxValue;
				byte expectedVersion = (byte)node.oProperties.nIDRegister.nREG_A2B_VERSION;
				message = TOe19bUr8XLUW6WlCL.WdsulIFn5P(525292);
				if (vendorId != expectedVendor)
				{
					message = message + TOe19bUr8XLUW6WlCL.WdsulIFn5P(525342) + expectedVendor.ToString(TOe19bUr8XLUW6WlCL.WdsulIFn5P(10368)) + TOe19bUr8XLUW6WlCL.WdsulIFn5P(525456) + vendorId.ToString(TOe19bUr8XLUW6WlCL.WdsulIFn5P(10368));
					isValid = false;
					return isValid;
				}
				if (productId != expectedProduct)
				{
					message = message + TOe19bUr8XLUW6WlCL.WdsulIFn5P(525498) + expectedProduct.ToString(TOe19bUr8XLUW6WlCL.WdsulIFn5P(10368)) + TOe19bUr8XLUW6WlCL.WdsulIFn5P(525616) + productId.ToString(TOe19bUr8XLUW6WlCL.WdsulIFn5P(10368));
					isValid = false;
					// A read product ID of 41 also shows an extra error box along with the
					// message.
					if (productId == 41)
					{
						MessageBox.Show(TOe19bUr8XLUW6WlCL.WdsulIFn5P(525660) + expectedProduct.ToString(TOe19bUr8XLUW6WlCL.WdsulIFn5P(10368)), TOe19bUr8XLUW6WlCL.WdsulIFn5P(4846), MessageBoxButtons.OK, MessageBoxIcon.Error, GraphEvents);
					}
					return isValid;
				}
				if (versionId != expectedVersion)
				{
					message = message + TOe19bUr8XLUW6WlCL.WdsulIFn5P(525820) + expectedVersion.ToString(TOe19bUr8XLUW6WlCL.WdsulIFn5P(10368)) + TOe19bUr8XLUW6WlCL.WdsulIFn5P(525936) + versionId.ToString(TOe19bUr8XLUW6WlCL.WdsulIFn5P(10368));
					isValid = false;
					return isValid;
				}
			}
			return isValid;
		}

		/// <summary>
		/// With suspend true, records each subnode's custom-ID flag in order and switches it off.
		/// With suspend false, writes the flags back, taking the first subnode at Nodes index 2 as
		/// savedFlags[0]. The information box can only appear while suspending, when any subnode
		/// had the flag on.
		/// </summary>
		private void SuspendOrRestoreCustomNodeIds(ref ArrayList nodes, ref List<bool> savedFlags, bool suspend)
		{
			bool customIdDisabled = false;
			if (suspend)
			{
				for (int i = 1; i < nodes.Count; i++)
				{
					if (nodes[i] is ADI_A2B_NODE)
					{
						ADI_A2B_NODE node = nodes[i] as ADI_A2B_NODE;
						if (node.eType == ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE)
						{
							if (node.Policy.oCustomNodeID.bEnableNodeId)
							{
								customIdDisabled = true;
							}
							savedFlags.Add(node.Policy.oCustomNodeID.bEnableNodeId);
							node.Policy.oCustomNodeID.bEnableNodeId = false;
						}
					}
				}
			}
			else
			{
				for (int i = 1; i < nodes.Count; i++)
				{
					if (nodes[i] is ADI_A2B_NODE)
					{
						ADI_A2B_NODE node = nodes[i] as ADI_A2B_NODE;
						if (node.eType == ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE)
						{
							node.Policy.oCustomNodeID.bEnableNodeId = savedFlags[i - 2];
						}
					}
				}
			}
			if (customIdDisabled)
			{
				MessageBox.Show(TOe19bUr8XLUW6WlCL.WdsulIFn5P(525984), TOe19bUr8XLUW6WlCL.WdsulIFn5P(4846), MessageBoxButtons.OK, MessageBoxIcon.Information, GraphEvents);
			}
		}

		/// <summary>
		/// The policy is stored on the target-properties object at Nodes[0].
		/// </summary>
		public A2bNwPolicy NwPolicy
		{
			get
			{
				return (Nodes[0] as ADI_A2B_TARGET_PROPERTIES).NwPolicy;
			}
			set
			{
				(Nodes[0] as ADI_A2B_TARGET_PROPERTIES).NwPolicy = value;
				// Setting the policy also hands it to the scan settings, which then recount the
				// chain; the calls are skipped while the settings are null.
				A2bSdkSetting?.Compile(Nodes, (Nodes[0] as ADI_A2B_TARGET_PROPERTIES).NwPolicy);
				A2bSdkSetting?.RecalculateBK();
				A2bSdkSetting?.Validate(GraphEvents);
			}
		}

		/// <summary>
		/// Replaces slot 0 when it already holds target properties; otherwise appends, which puts
		/// it at slot 0 only when the list is empty.
		/// </summary>
		public void AddTP(ADI_A2B_TARGET_PROPERTIES tp)
		{
			if (Nodes.Count > 0 && Nodes[0] is ADI_A2B_TARGET_PROPERTIES)
			{
				Nodes[0] = tp;
				return;
			}
			Nodes.Add(tp);
		}

		public void AddTP()
		{
			AddTP(new ADI_A2B_TARGET_PROPERTIES());
		}


		/// <summary>
		/// Replaces slot 1 when it holds a node; otherwise appends, so target properties should
		/// already be in slot 0.
		/// </summary>
		private void SetMainNode(ADI_A2B_NODE mainNode)
		{
			if (Nodes.Count > 1 && Nodes[1] is ADI_A2B_NODE)
			{
				Nodes[1] = mainNode;
				return;
			}
			Nodes.Add(mainNode);
		}

		/// <summary>
		/// The main node gets ID 0 and source ID 255; its properties are fetched with node ID -1.
		/// </summary>
		public NodeProp AddMainNode()
		{
			ADI_A2B_NODE node = new ADI_A2B_NODE();
			node.eType = ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE;
			node.nID = 0;
			node.nA2BSrcNodeID = byte.MaxValue;
			SetMainNode(node);
			return GetNodeProp(-1);
		}

		/// <summary>
		/// The new ID is Nodes.Count - 2, which assumes slots 0 and 1 are filled. Example: with
		/// four entries the new subnode gets ID 2 and source 1; the first subnode gets source 0.
		/// </summary>
		public NodeProp AddSubNode()
		{
			ADI_A2B_NODE node = new ADI_A2B_NODE();
			node.eType = ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE;
			node.nID = (ushort)(Nodes.Count - 2);
			node.nA2BSrcNodeID = ((node.nID == 0) ? ((ushort)0) : (ushort)(node.nID - 1));
			Nodes.Add(node);
			GraphUtility.UpdateSubNodesConnectedToMainNode(Nodes, false);
			return GetNodeProp(node.nID);
		}

		/// <summary>
		/// Same construction as the overload above; returns SetNodeProp's result for the new ID.
		/// </summary>
		public bool AddSubNode(NodeProp prop)
		{
			ADI_A2B_NODE node = new ADI_A2B_NODE();
			node.eType = ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE;
			node.nID = (ushort)(Nodes.Count - 2);
			node.nA2BSrcNodeID = ((node.nID == 0) ? ((ushort)0) : (ushort)(node.nID - 1));
			Nodes.Add(node);
			GraphUtility.UpdateSubNodesConnectedToMainNode(Nodes, false);
			return SetNodeProp(node.nID, prop);
		}

		public NodeProp GetNodeProp(int nodeID)
		{
			return new NodeProp
			{
				Policy = GetNodePolicy(nodeID),
				RegValue = GetAllRegister(nodeID)
			};
		}

		/// <summary>
		/// Applies policy and registers, then passes the properties to a helper built for the type
		/// of A2bNodes[nodeID + 1]; always returns true.
		/// </summary>
		public bool SetNodeProp(int nodeID, NodeProp prop)
		{
			SetNodePolicy(nodeID, prop.Policy);
			SetAllRegister(nodeID, prop.RegValue);
			new NodePropertyHelper(A2bNodes[nodeID + 1].eType)
			{
				NodeProperty = prop
			}.ADSCbackUpdate();
			return true;
		}

		public bool RemoveSubNode(int nodeID)
		{
			// The offset SUB_NODE_ID_POS maps a node ID to its list position, and the call that follows
			// runs after each structural change.
			Nodes.RemoveAt(nodeID + SUB_NODE_ID_POS);
			UpdateNodeIds();
			return true;
		}

		/// <summary>
		/// Builds a bare subnode with only its type set and inserts it at the given ID.
		/// </summary>
		public NodeProp InsertSubNode(int nodeID)
		{
			ADI_A2B_NODE sNode = new ADI_A2B_NODE
			{
				eType = ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE
			};
			return InsertSubNode(nodeID, sNode);
		}

		/// <summary>
		/// Marks every node for read/write and always returns true.
		/// </summary>
		public bool RefreshNetworkStatus()
		{
			MarkAllNodesEnRW();
			return true;
		}

		/// <summary>
		/// Inserts at nodeID + SUB_NODE_ID_POS, renumbers, and returns the properties found at
		/// nodeID.
		/// </summary>
		public NodeProp InsertSubNode(int nodeID, ADI_A2B_NODE sNode)
		{
			Nodes.Insert(nodeID + SUB_NODE_ID_POS, sNode);
			UpdateNodeIds();
			return GetNodeProp(nodeID);
		}
	}
}
