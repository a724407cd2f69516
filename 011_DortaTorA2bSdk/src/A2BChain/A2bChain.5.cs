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
using CQpNfDd3JQmTUCd6Xr;
using Newtonsoft.Json;
using oQrAHb2wOTTNbhmIyS;
namespace DortaTor.A2bSdk.A2BChain
{
	public partial class A2bChain : IA2bChainDataModel
	{
		internal bool ResetBerTest()
		{
			for (int i = 0; i < NumberofSubNodes; i++)
			{
				qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].fNRAgI8iOw = 0UL;
				qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].tKeAmc9lhZ = 0UL;
				qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].sa1AwiJX4q = 0UL;
				qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].hQJAt49w10 = 0UL;
				qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].OvCAS8V4uJ = 0UL;
				qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].s1RA4SZ9w1 = 0UL;
				qiQ3TfLOLq.GeWdQ5qD6j().BFodAOueX9[i] = 0;
				qiQ3TfLOLq.GeWdQ5qD6j().GesddPPJBk[i] = 0;
				qiQ3TfLOLq.GeWdQ5qD6j().uSQdWZiZUd[i] = 0;
				qiQ3TfLOLq.GeWdQ5qD6j().YhodJoFHx5[i] = 0;
			}
			bool initialized = InitializeBERTest(Convert.ToInt32(UcRHz6Ad6r()), MainNode.oProperties.nINTRegister.nREG_A2B_BECCTL, MainNode.oProperties.nPRBSRegister.nREG_A2B_TESTMODE, false);
			if (XYvHmOcQ87().bEnableLineFaultDiag && XYvHmOcQ87().bEnablePostDiscFaultDiag)
			{
				BecntLineFault(true);
			}
			return initialized;
		}

		internal bool RestartBerTest()
		{
			if (XYvHmOcQ87().bEnableLineFaultDiag && XYvHmOcQ87().bEnablePostDiscFaultDiag)
			{
				BecntLineFault(false);
			}
			OXX35mD1GN = false;
			return Hq7XZAiGY8(true);
		}

		internal void UpdateBerErrorCounts()
		{
			byte firstValue = 0;
			byte secondValue = 0;
			OddHFDkJdn().A2BRead(MainNode, Convert.ToUInt32(UcRHz6Ad6r()) << 1, 32u, ref firstValue);
			OddHFDkJdn().A2BRead(MainNode, Convert.ToUInt32(UcRHz6Ad6r()) << 1, 30u, ref secondValue);
			// When both main-node registers read zero, the counters are cleared and this poll does
			// nothing more.
			if (firstValue == 0 && secondValue == 0)
			{
				ResetBerTest();
				return;
			}
			// A pending restart flag is cleared first, so the reset and restart happen only once
			// per request.
			if (OXX35mD1GN)
			{
				OXX35mD1GN = false;
				ResetBerTest();
				RestartBerTest();
				if (XYvHmOcQ87().bEnableLineFaultDiag && XYvHmOcQ87().bEnablePostDiscFaultDiag)
				{
					BecntLineFault(false);
				}
			}
			byte nDEST_I2CADDR = (byte)(((int)MainNode.oProperties.nMainNodeI2CAddress) << 1);
			// Increments the poll counter. The auto-trigger and auto-reset intervals below are
			// taken modulo this count, so for example an interval of 5 fires on polls 5, 10, 15.
			qiQ3TfLOLq.GeWdQ5qD6j().pDedknBp1v(qiQ3TfLOLq.GeWdQ5qD6j().WFOAz0ZC2W() + 1);
			GraphUtility.UpdateSubNodesConnectedToMainNode(U7Q36Kmlph, true);
			// A zero AutoTriggerInterval would throw DivideByZeroException in this modulo, and so
			// would AutoResetInterval further down.
			if (qiQ3TfLOLq.ETedKCs0bd().EnableAutoTrigger && qiQ3TfLOLq.ETedKCs0bd().AutoTriggerType == 0 && (qiQ3TfLOLq.GeWdQ5qD6j().WFOAz0ZC2W() % qiQ3TfLOLq.ETedKCs0bd().AutoTriggerInterval == 0))
			{
				ApplyTriggerSettings((byte)MainNode.oProperties.nMainNodeI2CAddress, qiQ3TfLOLq.ETedKCs0bd().AutoTriggerSelNode, YPrXVTHWfe());
			}
			// Index 0 is the main node and index i (from 1) is sub-node i-1, so the loop covers
			// NumberofActiveSubNodes + 1 entries.
			for (int i = 0; i < (NumberofActiveSubNodes + 1); i++)
			{
				if (qiQ3TfLOLq.ETedKCs0bd().BertMode == ADI_A2B_BERT_MODE.AUDIO)
				{
					if (i == 0)
					{
						qiQ3TfLOLq.GeWdQ5qD6j().BFodAOueX9[i] = ReadBitErrorcount(nDEST_I2CADDR, MainNode.nID, true);
					}
					else
					{
						qiQ3TfLOLq.GeWdQ5qD6j().BFodAOueX9[i] = ReadBitErrorcount(nDEST_I2CADDR, MainNode.nID + i - 1, false);
					}
					if (qiQ3TfLOLq.ETedKCs0bd().CalcualteDiffErr)
					{
						int current = qiQ3TfLOLq.GeWdQ5qD6j().BFodAOueX9[i];
						// Differential mode reports only the errors counted since the previous
						// poll. If the hardware counter went down (for example, it was reset), the
						// difference is clamped to 0 rather than going negative.
						if (qiQ3TfLOLq.GeWdQ5qD6j().BFodAOueX9[i] >= qiQ3TfLOLq.GeWdQ5qD6j().uSQdWZiZUd[i])
						{
							qiQ3TfLOLq.GeWdQ5qD6j().BFodAOueX9[i] -= qiQ3TfLOLq.GeWdQ5qD6j().uSQdWZiZUd[i];
						}
						else
						{
							qiQ3TfLOLq.GeWdQ5qD6j().BFodAOueX9[i] = 0;
						}
						// The raw reading is kept, not the difference, so the next poll subtracts
						// from the true counter value.
						qiQ3TfLOLq.GeWdQ5qD6j().uSQdWZiZUd[i] = current;
					}
				}
				else
				{
					if (i == 0)
					{
						qiQ3TfLOLq.GeWdQ5qD6j().GesddPPJBk[i] = ReadPRBSErrorcount(nDEST_I2CADDR, MainNode.nID, true);
					}
					else if (qiQ3TfLOLq.ETedKCs0bd().EnablePrbsNode2Node || i == NumberofActiveSubNodes)
					{
						qiQ3TfLOLq.GeWdQ5qD6j().GesddPPJBk[i] = ReadPRBSErrorcount(nDEST_I2CADDR, MainNode.nID + i - 1, false);
					}
					if (qiQ3TfLOLq.ETedKCs0bd().CalcualteDiffErr)
					{
						int current = qiQ3TfLOLq.GeWdQ5qD6j().GesddPPJBk[i];
						// The same clamp-and-remember rule as in audio mode, applied to the PRBS
						// error counters.
						if (qiQ3TfLOLq.GeWdQ5qD6j().GesddPPJBk[i] >= qiQ3TfLOLq.GeWdQ5qD6j().YhodJoFHx5[i])
						{
							qiQ3TfLOLq.GeWdQ5qD6j().GesddPPJBk[i] -= qiQ3TfLOLq.GeWdQ5qD6j().YhodJoFHx5[i];
						}
						else
						{
							qiQ3TfLOLq.GeWdQ5qD6j().GesddPPJBk[i] = 0;
						}
						qiQ3TfLOLq.GeWdQ5qD6j().YhodJoFHx5[i] = current;
					}
				}
			}
			UpdateBerResults();
			if (qiQ3TfLOLq.ETedKCs0bd().EnableAutoReset && (qiQ3TfLOLq.GeWdQ5qD6j().WFOAz0ZC2W() % qiQ3TfLOLq.ETedKCs0bd().AutoResetInterval == 0))
			{
				// The test is stopped and then restarted, and the poll counter goes back to 0 so
				// that the intervals count again from the reset.
				Hq7XZAiGY8(false);
				Hq7XZAiGY8(true);
				qiQ3TfLOLq.GeWdQ5qD6j().pDedknBp1v(0);
			}
		}

		private void UpdateBerResults()
		{
			qiQ3TfLOLq.iG2d3NdhuJ().ClearResults();
			for (int i = 0; i < (NumberofActiveSubNodes + 1); i++)
			{
				string nodeName = "";
				if (i == 0)
				{
					nodeName = TOe19bUr8XLUW6WlCL.WdsulIFn5P(525110);
				}
				else if (i != 0)
				{
					// The name is left empty in PRBS mode for middle sub-nodes that are not
					// measured, and the check below then skips those entries.
					if (qiQ3TfLOLq.ETedKCs0bd().EnablePrbsNode2Node || i == NumberofActiveSubNodes || qiQ3TfLOLq.ETedKCs0bd().BertMode != 0)
					{
						nodeName = TOe19bUr8XLUW6WlCL.WdsulIFn5P(525134) + Convert.ToString(i - 1);
					}
				}
				if (!(nodeName == ""))
				{
					ulong analyzedBits = 0UL;
					int errorCount = 0;
					if (qiQ3TfLOLq.ETedKCs0bd().BertMode == 0)
					{
						// In this mode (BertMode 0) a zero analysed-bit count is read as 1 so that
						// the ratio below stays finite.
						analyzedBits = ((qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].jsPAxPM7c7 == 0UL) ? 1UL : qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].jsPAxPM7c7);
						errorCount = qiQ3TfLOLq.GeWdQ5qD6j().GesddPPJBk[i];
					}
					else
					{
						analyzedBits = ((qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].qLEAsuoNYx == 0UL) ? 1UL : qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].qLEAsuoNYx);
						errorCount = qiQ3TfLOLq.GeWdQ5qD6j().BFodAOueX9[i];
					}
					// analyzedBits is never zero here because a zero count was replaced by 1
					// above, so the division cannot fail; with no bits analysed the ratio equals
					// the raw error count.
					float errorRatio = (float)errorCount / (float)analyzedBits;
					// A count of exactly 1 is taken to mean that no bits were analysed, and the
					// value reported is reset to 0. A real count of one bit is reported as 0 as
					// well.
					bool noBitsAnalyzed = analyzedBits == 1UL;
					if (noBitsAnalyzed)
					{
						analyzedBits = 0UL;
					}
					qiQ3TfLOLq.iG2d3NdhuJ().NumNodes++;
					qiQ3TfLOLq.iG2d3NdhuJ().NodeName.Add(nodeName);
					qiQ3TfLOLq.iG2d3NdhuJ().Time.Add(DateTime.Now.ToString(TOe19bUr8XLUW6WlCL.WdsulIFn5P(525170)));
					qiQ3TfLOLq.iG2d3NdhuJ().AnalyzedBits.Add(analyzedBits);
					qiQ3TfLOLq.iG2d3NdhuJ().BitErrorCount.Add(errorCount);
					qiQ3TfLOLq.iG2d3NdhuJ().BitErrorRatio.Add(errorRatio);
				}
			}
		}

		private void UpdateAnalyzedBitCounts(ADI_A2B_BERT_PRBS_DIRECTION direction)
		{
			ulong sampleRate = 48000UL;
			int upStreamWidth = 0;
			int downStreamWidth = 0;
			double scale = 1.0;
			downStreamWidth = GraphUtility.GetDwnStreamDataWidth(U7Q36Kmlph);
			upStreamWidth = GraphUtility.GetUpStreamDataWidth(U7Q36Kmlph);
			MainNode.YXgP0MwB3y(false, GraphUtility.GetDwnStreamDataWidth(U7Q36Kmlph), GraphUtility.GetUpStreamDataWidth(U7Q36Kmlph));
			// Bit 2 of I2CCFG selects the frame rate: 0 gives 48000 and 1 gives 44100.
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
				qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].fNRAgI8iOw = 0UL;
				qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].tKeAmc9lhZ = 0UL;
				qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].sa1AwiJX4q = 0UL;
				qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].hQJAt49w10 = 0UL;
				qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].OvCAS8V4uJ = 0UL;
				qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].s1RA4SZ9w1 = 0UL;
				// The list holds the target properties at index 0 and the main node at index 1, so
				// chain position i maps to list index i + 1.
				ADI_A2B_NODE node = (ADI_A2B_NODE)U7Q36Kmlph[i + 1];
				if (node != null)
				{
					node.YXgP0MwB3y(GraphUtility.CheckForLastSubNode(node.nID, U7Q36Kmlph), GraphUtility.GetDwnStreamDataWidth(U7Q36Kmlph), GraphUtility.GetUpStreamDataWidth(U7Q36Kmlph));
					if (qiQ3TfLOLq.ETedKCs0bd().BertMode == ADI_A2B_BERT_MODE.AUDIO)
					{
						// Bits per second are slots times width times rate. For example, 4
						// downstream slots of 24 bits at 48000 give 4608000 bits.
						int downBits = node.BWInfo.nTotalDN_A * downStreamWidth;
						int upBits = node.BWInfo.nTotalUP_B * upStreamWidth;
						if (i == 0)
						{
							qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].fNRAgI8iOw += (ulong)(scale * (double)sampleRate * (double)qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].L4MAZ7r928);
						}
						else if (i == NumberofActiveSubNodes)
						{
							qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].fNRAgI8iOw += (ulong)(scale * (double)sampleRate * (double)qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].qLoAVg8SCx);
						}
						else
						{
							qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].fNRAgI8iOw += (ulong)(scale * (double)sampleRate * (double)(qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].qLoAVg8SCx + qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].L4MAZ7r928));
						}
						qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].tKeAmc9lhZ += (ulong)(scale * (double)sampleRate * (double)(downBits + upBits));
						qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].sa1AwiJX4q += (ulong)(scale * (double)sampleRate * (double)(qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].hQZAYZweAV));
						qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].hQJAt49w10 += (ulong)(scale * (double)sampleRate * (double)(downBits + upBits));
						byte enableDdErr = Convert.ToByte(qiQ3TfLOLq.ETedKCs0bd().EnableDDERR ? 1 : 0);
						byte enableDpErr = Convert.ToByte(qiQ3TfLOLq.ETedKCs0bd().EnableDPERR ? 1 : 0);
						byte enableDCrcErr = Convert.ToByte(qiQ3TfLOLq.ETedKCs0bd().EnableDCRCERR ? 1 : 0);
						byte enableICrcErr = Convert.ToByte(qiQ3TfLOLq.ETedKCs0bd().EnableICRCERR ? 1 : 0);
						// Each enabled error class adds its own bit count to the total. An enable
						// flag of 0 leaves that class out.
						qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].qLEAsuoNYx = qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].fNRAgI8iOw * (ulong)enableDCrcErr + qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].tKeAmc9lhZ * (ulong)enableDdErr + qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].sa1AwiJX4q * (ulong)enableICrcErr + qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].hQJAt49w10 * (ulong)enableDpErr;
					}
					else
					{
						int downSlots;
						if (direction == ADI_A2B_BERT_PRBS_DIRECTION.BOTH || direction == ADI_A2B_BERT_PRBS_DIRECTION.DOWNSTREAM)
						{
							downSlots = node.BWInfo.nTotalDN_A;
						}
						else
						{
							downSlots = 0;
						}
						int downBits = downSlots;
						// Slots in a direction that is not under test count as 0 bits.
						int upBits = ((direction == ADI_A2B_BERT_PRBS_DIRECTION.BOTH || direction == ADI_A2B_BERT_PRBS_DIRECTION.UPSTREAM) ? node.BWInfo.nTotalUP_B : 0);
						downBits *= downStreamWidth;
						upBits *= upStreamWidth;
						qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].s1RA4SZ9w1 += (ulong)(scale * (double)sampleRate * (double)downBits);
						qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].OvCAS8V4uJ += (ulong)(scale * (double)sampleRate * (double)upBits);
						qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].jsPAxPM7c7 = qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].s1RA4SZ9w1 + qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].OvCAS8V4uJ;
						// Stored as 1 rather than 0 so that the later ratio division is always by
						// a non-zero number.
						if (qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].jsPAxPM7c7 == 0UL)
						{
							qiQ3TfLOLq.GeWdQ5qD6j().tfvd6K26rw[i].jsPAxPM7c7 = 1UL;
						}
					}
				}
			}
		}

		internal void TriggerBerCapture()
		{
			byte triggerValue = YPrXVTHWfe();
			// A trigger value of 0 means there is nothing to apply, so the node graph is not
			// refreshed either.
			if (triggerValue == 0)
			{
				return;
			}
			GraphUtility.UpdateSubNodesConnectedToMainNode(U7Q36Kmlph, true);
			ApplyTriggerSettings((byte)MainNode.oProperties.nMainNodeI2CAddress, qiQ3TfLOLq.ETedKCs0bd().AutoTriggerSelNode, triggerValue);
		}

		private void ExportI2CCommandList()
		{
			List<bool> savedNodeIdFlags = new List<bool>();
			// The order matters in the steps below. Hardware access is switched off and custom
			// node IDs are suspended before the commands are generated, and every policy change is
			// undone afterwards in reverse order.
			WEO3PaBkEb.ReadyForMainNodeRunningInt = 1;
			St3HVfTIJ6().vdNo8H2YxJ = true;
			TwC3K9QuXZ.ClearCmds();
			r9EHxGT835().SetHwAccess(false);
			SuspendOrRestoreCustomNodeIds(ref U7Q36Kmlph, ref savedNodeIdFlags, true);
			GraphUtility.UpdateSubNodesConnectedToMainNode(U7Q36Kmlph, false);
			St3HVfTIJ6().CtDose5elo = (TwC3K9QuXZ.ExportPolicy.bI2CModifiedA2BRegOnly ? (byte)0 : (byte)1);
			St3HVfTIJ6().G3joxJk1rZ = (TwC3K9QuXZ.ExportPolicy.bI2CAddPeriI2Ccmmds ? 0 : 1) != 0;
			WEO3PaBkEb.NeedsInitialization = true;
			// Saved here so the user's self-discovery override comes back after the export changes
			// it.
			bool bOverrideSelfDisc = St3HVfTIJ6().NwPolicy.bOverrideSelfDisc;
			St3HVfTIJ6().NwPolicy.bOverrideSelfDisc = !TwC3K9QuXZ.ExportPolicy.bI2CForSelfDisc;
			Cn5X46k6WF(false);
			dsvXSgFJUN();
			WEO3PaBkEb.a2b_StopAppTick();
			St3HVfTIJ6().NwPolicy.bOverrideSelfDisc = bOverrideSelfDisc;
			St3HVfTIJ6().CtDose5elo = 0;
			St3HVfTIJ6().G3joxJk1rZ = false;
			TwC3K9QuXZ.saveI2ClistAsXMLandHfile(MDd3LKOyhh);
			r9EHxGT835().SetHwAccess(true);
			SuspendOrRestoreCustomNodeIds(ref U7Q36Kmlph, ref savedNodeIdFlags, false);
			St3HVfTIJ6().vdNo8H2YxJ = false;
		}

		private void ExportBranchingClf()
		{
			TwC3K9QuXZ.ExportBranchingCLF(MDd3LKOyhh);
		}

		private bool VerifyNodeIdentity(ref ADI_A2B_NODE node, ref string message)
		{
			byte vendorId = 0;
			byte productId = 0;
			byte versionId = 0;
			bool isValid = true;
			uint nDEST_I2CADDR = OddHFDkJdn().subNodeWritePrep(node, ref isValid);
			// Only the last of the three reads decides readOk. Failures on the vendor or product
			// reads are overwritten.
			bool readOk = OddHFDkJdn().A2BRead(node, nDEST_I2CADDR, 2u, ref vendorId);
			readOk = OddHFDkJdn().A2BRead(node, nDEST_I2CADDR, 3u, ref productId);
			readOk = OddHFDkJdn().A2BRead(node, nDEST_I2CADDR, 4u, ref versionId);
			// While the command-list export is running (flag set), the identity check is skipped
			// and the result is valid.
			if (!St3HVfTIJ6().vdNo8H2YxJ)
			{
				if (!readOk)
				{
					MessageBox.Show(TOe19bUr8XLUW6WlCL.WdsulIFn5P(525188), TOe19bUr8XLUW6WlCL.WdsulIFn5P(4846), MessageBoxButtons.OK, MessageBoxIcon.Error, MDd3LKOyhh);
				}
				// Only the low byte of each register is compared with the byte read from hardware.
				node.oProperties.nIDRegister.nREG_A2B_VENDOR &= byte.MaxValue;
				byte expectedVendor = (byte)node.oProperties.nIDRegister.nREG_A2B_VENDOR;
				node.oProperties.nIDRegister.nREG_A2B_PRODUCT &= byte.MaxValue;
				byte expectedProduct = (byte)node.oProperties.nIDRegister.nREG_A2B_PRODUCT;
				node.oProperties.nIDRegister.nREG_A2B_VERSION &= byte.MaxValue;
				byte expectedVersion = (byte)node.oProperties.nIDRegister.nREG_A2B_VERSION;
				message = TOe19bUr8XLUW6WlCL.WdsulIFn5P(525292);
				// Checks stop at the first mismatch, so the message describes only one field.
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
					if (productId == 41)
					{
						MessageBox.Show(TOe19bUr8XLUW6WlCL.WdsulIFn5P(525660) + expectedProduct.ToString(TOe19bUr8XLUW6WlCL.WdsulIFn5P(10368)), TOe19bUr8XLUW6WlCL.WdsulIFn5P(4846), MessageBoxButtons.OK, MessageBoxIcon.Error, MDd3LKOyhh);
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

		private void SuspendOrRestoreCustomNodeIds(ref ArrayList nodes, ref List<bool> savedFlags, bool suspend)
		{
			bool customIdDisabled = false;
			if (suspend)
			{
				// Starts at 1 to skip the target properties. Only sub-nodes are recorded, in list
				// order, and restore depends on the chain not changing in between.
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
							// Sub-nodes start at list index 2, so i - 2 gives the matching saved
							// flag. This assumes every entry from index 2 onwards is a sub-node.
							node.Policy.oCustomNodeID.bEnableNodeId = savedFlags[i - 2];
						}
					}
				}
			}
			// The notice appears only when suspending actually turned off at least one custom ID.
			if (customIdDisabled)
			{
				MessageBox.Show(TOe19bUr8XLUW6WlCL.WdsulIFn5P(525984), TOe19bUr8XLUW6WlCL.WdsulIFn5P(4846), MessageBoxButtons.OK, MessageBoxIcon.Information, MDd3LKOyhh);
			}
		}

		public A2bNwPolicy NwPolicy
		{
			get
			{
				return (U7Q36Kmlph[0] as ADI_A2B_TARGET_PROPERTIES).NwPolicy;
			}
			set
			{
				(U7Q36Kmlph[0] as ADI_A2B_TARGET_PROPERTIES).NwPolicy = value;
				// Setting the policy also refreshes the dependent view when one is attached. A
				// null view is skipped.
				kel3OGHnUW?.TxajgELa3K(U7Q36Kmlph, (U7Q36Kmlph[0] as ADI_A2B_TARGET_PROPERTIES).NwPolicy);
				kel3OGHnUW?.wnTjw4cVkd();
				kel3OGHnUW?.twmjSkaJ2E(MDd3LKOyhh);
			}
		}

		public void AddTP(ADI_A2B_TARGET_PROPERTIES tp)
		{
			// Index 0 is reserved for the target properties. An existing one is replaced,
			// otherwise the properties are appended.
			if (U7Q36Kmlph.Count > 0 && U7Q36Kmlph[0] is ADI_A2B_TARGET_PROPERTIES)
			{
				U7Q36Kmlph[0] = tp;
				return;
			}
			U7Q36Kmlph.Add(tp);
		}

		public void AddTP()
		{
			AddTP(new ADI_A2B_TARGET_PROPERTIES());
		}


		private void SetMainNode(ADI_A2B_NODE mainNode)
		{
			// Index 1 is reserved for the main node. Appending puts it at index 1 only if the
			// target properties were added first.
			if (U7Q36Kmlph.Count > 1 && U7Q36Kmlph[1] is ADI_A2B_NODE)
			{
				U7Q36Kmlph[1] = mainNode;
				return;
			}
			U7Q36Kmlph.Add(mainNode);
		}

		public NodeProp AddMainNode()
		{
			ADI_A2B_NODE node = new ADI_A2B_NODE();
			node.eType = ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE;
			node.nID = 0;
			// byte.MaxValue acts as the source ID for the main node, which has no upstream source.
			node.nA2BSrcNodeID = byte.MaxValue;
			SetMainNode(node);
			return GetNodeProp(-1);
		}

		public NodeProp AddSubNode()
		{
			ADI_A2B_NODE node = new ADI_A2B_NODE();
			node.eType = ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE;
			// Sub-node IDs start at 0 at list index 2, so the ID is Count - 2 before the node is
			// added.
			node.nID = (ushort)(U7Q36Kmlph.Count - 2);
			node.nA2BSrcNodeID = ((node.nID == 0) ? ((ushort)0) : node.nID);
			U7Q36Kmlph.Add(node);
			return GetNodeProp(node.nID);
		}

		public bool AddSubNode(NodeProp prop)
		{
			ADI_A2B_NODE node = new ADI_A2B_NODE();
			node.eType = ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE;
			node.nID = (ushort)(U7Q36Kmlph.Count - 2);
			node.nA2BSrcNodeID = ((node.nID == 0) ? ((ushort)0) : node.nID);
			U7Q36Kmlph.Add(node);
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

		public bool SetNodeProp(int nodeID, NodeProp prop)
		{
			SetNodePolicy(nodeID, prop.Policy);
			SetAllRegister(nodeID, prop.RegValue);
			// nodeID + 1 maps a node ID to its list position, in the same way as in GetNodeProp,
			// where -1 stands for the main node.
			new NodePropertyHelper(A2bNodes[nodeID + 1].eType)
			{
				NodeProperty = prop
			}.WrmKR8o1Zd();
			return true;
		}

		public bool RemoveSubNode(int nodeID)
		{
			// The offset XqE3aSGZUl maps a node ID to its list position, and the call that follows
			// runs after each structural change.
			U7Q36Kmlph.RemoveAt(nodeID + XqE3aSGZUl);
			bDgHo47UKA();
			return true;
		}

		public NodeProp InsertSubNode(int nodeID)
		{
			ADI_A2B_NODE sNode = new ADI_A2B_NODE
			{
				eType = ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE
			};
			return InsertSubNode(nodeID, sNode);
		}

		public bool RefreshNetworkStatus()
		{
			gLnX7dmTld();
			return true;
		}

		public NodeProp InsertSubNode(int nodeID, ADI_A2B_NODE sNode)
		{
			U7Q36Kmlph.Insert(nodeID + XqE3aSGZUl, sNode);
			bDgHo47UKA();
			return GetNodeProp(nodeID);
		}
	}
}
