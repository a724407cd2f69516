/*
 * Works out time-slot counts, slot masks, receive offsets and tunnel slot positions for the nodes
 * in an A2B graph, and writes them into each node's register and policy objects in place. It finds
 * the main node entries in the ArrayList and processes only the first one. Its subnodes are
 * reached by ID as the main node's nID plus an offset. Downstream pass-through lists are built
 * walking away from the main node and upstream ones walking back, and per-node registers are
 * derived from those lists. Tunnels are then ranked by first and last member and checked for
 * overlap, and either path sets their slots before masks are applied.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.A2bNode;
using ADI_A2B_STREAM_TRANSFERTYPE = DortaTor.A2bSdk.Api.A2BDataDirection;

namespace DortaTor.A2bSdk.Utility
{
	public static partial class GraphUtility
	{
		#region "Public methods"

		/// <summary>
		/// <para>Purpose : This function will calculate node slot size and update node structure present inside A2BGraph list </para>
		/// </summary>
		public static void AutoSlotCalcFromStream(ArrayList A2BGraph, List<ADI_A2B_TUNNEL_STREAM> tunnelList, ADI_A2B_STREAM_SETTINGS StreamSettings, A2bSdkEvents sdkEvents, bool bApplyConfig = true)
		{
			// The three variables are reused as cursors over the graph. A failed lookup leaves a
			// cursor holding whatever node it last pointed to, and later steps depend on that.
			ADI_A2B_NODE CurNode, PrevNode, NextNode;
			CurNode = new ADI_A2B_NODE();
			PrevNode = new ADI_A2B_NODE();
			NextNode = new ADI_A2B_NODE();

			// Find main nodes index in A2BGraph list

			System.UInt32[] MainNodeIndex = new System.UInt32[4];
			byte mainNodeCount = 0;
			for (int idx = 0; idx < (System.UInt16)A2BGraph.Count; idx++)
			{
				if (idx < A2BGraph.Count && A2BGraph[idx] is ADI_A2B_NODE)
				{
					CurNode = (ADI_A2B_NODE)A2BGraph[idx];
					if (CurNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE)
					{
						MainNodeIndex[mainNodeCount] = (System.UInt32)idx;
						mainNodeCount++;
					}
				}
			}

			// check if the number of main nodes is supported
			if (ValidateA2BGraph(ref A2BGraph, ref MainNodeIndex, ref mainNodeCount))
			{
				MessageBox.Show("There are more than two masters, system is not supported", "Slot calculation", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
				return;
			}
			if (mainNodeCount > 1)
			{
				mainNodeCount = 1; // only the first main node is processed
			}
			for (int iCount = 0; iCount < (int)mainNodeCount; iCount++)
			{

				// Process for main node
				uint k;
				// k is the ArrayList position of the main node, not its node ID.
				k = MainNodeIndex[iCount];
				ushort nodeid;

				CurNode = (ADI_A2B_NODE)A2BGraph[(System.Int32)k];

				// Calculate number of upstream and dowstream contribution from sources
				CurNode.SourceStreamList.Sum(c => c.NumberOfSlot);
				CurNode.SinkStreamList.Sum(c => c.NumberOfSlot);

				// array to store number of slots contributed by each node
				List<int> numDwnSlotNode = new List<int>();
				List<int> numDwnSlotNodeSource = new List<int>();
				List<int> numUpSlotNode = new List<int>();
				List<int> numUpSlotNodeSource = new List<int>();

				List<int> numCTLDwnSlotNode = new List<int>();
				List<int> numCTLUpSlotNode = new List<int>();

				List<uint> numDwnCumulativSlotNode = new List<uint>();
				List<uint> numUpCumulativSlotNode = new List<uint>();

				// check if there are any subnodes
				if (CurNode.nNumSubNodesContdToMainNode != 0)
				{

					int indexTemp;

					// These are the main node's upstream sinks and downstream sources.
					// DwnSourceStreamList is what the first subnode receives as its pass-down
					// list.
					CurNode.UpSinkStreamList = CurNode.SinkStreamList.Where(p => p.TransferType == ADI_A2B_STREAM_TRANSFERTYPE.ADI_A2B_STREAM_DIRECTION_UPSTREAM).ToList();
					CurNode.DwnSourceStreamList = CurNode.SourceStreamList.Where(p => p.TransferType == ADI_A2B_STREAM_TRANSFERTYPE.ADI_A2B_STREAM_DIRECTION_DOWNSTREAM).ToList();

					// Main node calculation. There is no subnode up of main node.
					int iSubNode;
					// Splits each subnode's sinks and sources into four per-direction lists on the
					// node and records the slot totals. For example, downstream sources of 2 and 4
					// slots add 6 to numDwnSlotNodeSource.
					for (iSubNode = 0; iSubNode < CurNode.nNumSubNodesContdToMainNode; iSubNode++)
					{
						// Calculate slot from sink and source streams
						nodeid = (ushort)(CurNode.nID + (ushort)iSubNode);
						if (adi_a2b_getSubNodeIndex(A2BGraph, nodeid, out indexTemp))
						{
							NextNode = (ADI_A2B_NODE)A2BGraph[indexTemp];

							// Get number of upstream and dowstream contribution from sinks and sources
							numDwnSlotNode.Add(NextNode.SinkStreamList.Where(c => c.TransferType == ADI_A2B_STREAM_TRANSFERTYPE.ADI_A2B_STREAM_DIRECTION_DOWNSTREAM).Sum(c => c.NumberOfSlot));

							NextNode.DwnSinkStreamList = NextNode.SinkStreamList.Where(c => c.TransferType == ADI_A2B_STREAM_TRANSFERTYPE.ADI_A2B_STREAM_DIRECTION_DOWNSTREAM).ToList();

							numUpSlotNode.Add(NextNode.SinkStreamList.Where(c => c.TransferType == ADI_A2B_STREAM_TRANSFERTYPE.ADI_A2B_STREAM_DIRECTION_UPSTREAM).Sum(c => c.NumberOfSlot));

							NextNode.UpSinkStreamList = NextNode.SinkStreamList.Where(c => c.TransferType == ADI_A2B_STREAM_TRANSFERTYPE.ADI_A2B_STREAM_DIRECTION_UPSTREAM).ToList();

							numDwnSlotNodeSource.Add(NextNode.SourceStreamList.Where(c => c.TransferType == ADI_A2B_STREAM_TRANSFERTYPE.ADI_A2B_STREAM_DIRECTION_DOWNSTREAM).Sum(c => c.NumberOfSlot));

							NextNode.DwnSourceStreamList = NextNode.SourceStreamList.Where(c => c.TransferType == ADI_A2B_STREAM_TRANSFERTYPE.ADI_A2B_STREAM_DIRECTION_DOWNSTREAM).ToList();

							numUpSlotNodeSource.Add(NextNode.SourceStreamList.Where(c => c.TransferType == ADI_A2B_STREAM_TRANSFERTYPE.ADI_A2B_STREAM_DIRECTION_UPSTREAM).Sum(c => c.NumberOfSlot));

							NextNode.UpSourceStreamList = NextNode.SourceStreamList.Where(c => c.TransferType == ADI_A2B_STREAM_TRANSFERTYPE.ADI_A2B_STREAM_DIRECTION_UPSTREAM).ToList();
						}
					}

					// Despite its name, this holds a node ID. It starts at the main node's nID,
					// which is subnode offset 0, the one nearest the main node.
					ushort num_SubNodesContdToMainNode = CurNode.nID;

					if (adi_a2b_getSubNodeIndex(A2BGraph, num_SubNodesContdToMainNode, out indexTemp))
					{
						NextNode = (ADI_A2B_NODE)A2BGraph[indexTemp];
						NextNode.PassDNStreamList = DeepCopier.Duplicate(CurNode.DwnSourceStreamList);
						// CalculateCumulativeDnSlotMask receives the list by ref. It is called for
						// offset 0 here and once per later subnode in the forward walk, so the
						// list is filled in subnode order.
						CalculateCumulativeDnSlotMask(NextNode, ref numDwnCumulativSlotNode);
					}

					// Forward walk: subnode i passes down everything subnode i-1 passed plus
					// subnode i-1's own downstream sources. For example, if the main node sends 2
					// slots and subnode 0 adds 3, subnode 1's pass list totals 5 slots.
					for (int iSubNodes = 1; iSubNodes < CurNode.nNumSubNodesContdToMainNode; iSubNodes++)
					{
						bool next = false;
						bool previous = false;

						num_SubNodesContdToMainNode = (ushort)(CurNode.nID + (ushort)iSubNodes);
						if (adi_a2b_getSubNodeIndex(A2BGraph, num_SubNodesContdToMainNode, out indexTemp))
						{
							NextNode = (ADI_A2B_NODE)A2BGraph[indexTemp];
							next = true;
						}

						num_SubNodesContdToMainNode = (ushort)(CurNode.nID + (ushort)iSubNodes - 1);
						if (adi_a2b_getSubNodeIndex(A2BGraph, num_SubNodesContdToMainNode, out indexTemp))
						{
							PrevNode = (ADI_A2B_NODE)A2BGraph[indexTemp];
							previous = true;
						}

						// Both the node and its predecessor must be found. Otherwise the node
						// keeps its old PassDNStreamList and no cumulative entry is added for it.
						if (next)
						{
							if (previous)
							{
								NextNode.PassDNStreamList = DeepCopier.Duplicate(PrevNode.PassDNStreamList);
								NextNode.PassDNStreamList.AddRange(PrevNode.SourceStreamList.Where(p => p.TransferType == ADI_A2B_STREAM_TRANSFERTYPE.ADI_A2B_STREAM_DIRECTION_DOWNSTREAM));
								CalculateCumulativeDnSlotMask(NextNode, ref numDwnCumulativSlotNode);
							}
						}
					}

					// Seeds the upstream cumulative list with a single 0 before the reverse walk
					// adds its entries. SetUPMask below reads this list by subnode offset.
					numUpCumulativSlotNode.Insert(0, 0);
					// The last subnode has no subnode beyond it to forward upstream data, so its
					// pass-up list is emptied.
					int iStart = CurNode.nNumSubNodesContdToMainNode - 1;
					num_SubNodesContdToMainNode = (ushort)(CurNode.nID + (ushort)iStart);
					if (adi_a2b_getSubNodeIndex(A2BGraph, num_SubNodesContdToMainNode, out indexTemp))
					{
						NextNode = (ADI_A2B_NODE)A2BGraph[indexTemp];
						NextNode.PassUPStreamList.Clear();
					}

					// Reverse walk: subnode i passes up everything subnode i+1 passed plus subnode
					// i+1's upstream sources. With three subnodes the loop visits offsets 1 then
					// 0.
					for (int iSubNodes = CurNode.nNumSubNodesContdToMainNode - 2; iSubNodes >= 0; iSubNodes--)
					{
						bool current = false;
						bool previous = false;

						num_SubNodesContdToMainNode = (ushort)(CurNode.nID + (ushort)iSubNodes);
						if (adi_a2b_getSubNodeIndex(A2BGraph, num_SubNodesContdToMainNode, out indexTemp))
						{
							NextNode = (ADI_A2B_NODE)A2BGraph[indexTemp];
							current = true;
						}

						num_SubNodesContdToMainNode = (ushort)(CurNode.nID + (ushort)iSubNodes + 1);
						if (adi_a2b_getSubNodeIndex(A2BGraph, num_SubNodesContdToMainNode, out indexTemp))
						{
							PrevNode = (ADI_A2B_NODE)A2BGraph[indexTemp];
							previous = true;
						}

						if (current)
						{
							if (previous)
							{
								NextNode.PassUPStreamList = DeepCopier.Duplicate(PrevNode.PassUPStreamList);
								NextNode.PassUPStreamList.AddRange(PrevNode.SourceStreamList.Where(p => p.TransferType == ADI_A2B_STREAM_TRANSFERTYPE.ADI_A2B_STREAM_DIRECTION_UPSTREAM));
								CalculateCumulativeUpSlotMask(NextNode, ref numUpCumulativSlotNode);
							}
						}
					}

					// After the reverse loop, NextNode is the subnode at offset 0, whether the
					// loop ran or was skipped (one subnode, set by the lookup above). The main
					// node therefore receives that node's pass-up list plus its upstream sources.
					CurNode.PassUPStreamList = DeepCopier.Duplicate(NextNode.PassUPStreamList);
					CurNode.PassUPStreamList.AddRange(NextNode.SourceStreamList.Where(p => p.TransferType == ADI_A2B_STREAM_TRANSFERTYPE.ADI_A2B_STREAM_DIRECTION_UPSTREAM));

					// Totals the slots each subnode forwards in each direction. These become its
					// DNSLOTS and UPSLOTS values below.
					for (int iSubNodes = 0; iSubNodes < (int)CurNode.nNumSubNodesContdToMainNode; iSubNodes++)
					{
						num_SubNodesContdToMainNode = (ushort)(CurNode.nID + (ushort)iSubNodes);
						if (adi_a2b_getSubNodeIndex(A2BGraph, num_SubNodesContdToMainNode, out indexTemp))
						{
							NextNode = (ADI_A2B_NODE)A2BGraph[indexTemp];

							numCTLDwnSlotNode.Add(NextNode.PassDNStreamList.Sum(c => c.NumberOfSlot));
							numCTLUpSlotNode.Add(NextNode.PassUPStreamList.Sum(c => c.NumberOfSlot));
						}
					}


					for (int iSubNodes = 0; iSubNodes < (int)CurNode.nNumSubNodesContdToMainNode; iSubNodes++)
					{
						num_SubNodesContdToMainNode = (ushort)(CurNode.nID + (ushort)iSubNodes);
						if (adi_a2b_getSubNodeIndex(A2BGraph, num_SubNodesContdToMainNode, out indexTemp))
						{
							NextNode = (ADI_A2B_NODE)A2BGraph[indexTemp];

							// DNSLOTS and UPSLOTS are written only when something passes through
							// in that direction. Otherwise the existing register value is left as
							// is.
							if (NextNode.PassDNStreamList.Count > 0)
							{
								NextNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS = (System.UInt16)(numCTLDwnSlotNode[iSubNodes]);
							}

							if (NextNode.PassUPStreamList.Count > 0)
							{
								NextNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS = (System.UInt16)(numCTLUpSlotNode[iSubNodes]);
							}

							// Local slot counts are set whenever the node has any source. LDNSLOTS
							// has 0x80 ORed into the count, so 3 slots gives 131.
							if (NextNode.SourceStreamList.Count > 0)
							{
								NextNode.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS = (System.UInt16)(numDwnSlotNodeSource[iSubNodes] | 0x80);
								NextNode.oProperties.nCTLRegister.nREG_A2B_LUPSLOTS = (System.UInt16)(numUpSlotNodeSource[iSubNodes]);
							}

							// Masks are set for every subnode found, reading the cumulative lists
							// at this subnode's offset.
							NextNode.SetDNMask(numDwnCumulativSlotNode[iSubNodes]);
							NextNode.SetUPMask(numUpCumulativSlotNode[iSubNodes]);

							// This block runs only when the node already has a
							// DwnContributeSlotIndexByName dictionary. It rewrites all four slot
							// registers and both masks even when the pass lists are empty.
							if (NextNode.DwnContributeSlotIndexByName != null)
							{
								NextNode = (ADI_A2B_NODE)A2BGraph[indexTemp];
								NextNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS = (System.UInt16)(numCTLDwnSlotNode[iSubNodes]);
								NextNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS = (System.UInt16)(numCTLUpSlotNode[iSubNodes]);

								NextNode.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS = (System.UInt16)(numDwnSlotNodeSource[iSubNodes] | 0x80);
								NextNode.oProperties.nCTLRegister.nREG_A2B_LUPSLOTS = (System.UInt16)(numUpSlotNodeSource[iSubNodes]);

								NextNode.SetDNMask(numDwnCumulativSlotNode[iSubNodes]);
								NextNode.SetUPMask(numUpCumulativSlotNode[iSubNodes]);

								if (NextNode.DwnContributeSlotIndexByName != null)
								{
									NextNode.DwnContributeSlotIndexByName.Clear();
									NextNode.UpContributeSlotIndexByName.Clear();
								}
								else
								{
									NextNode.DwnContributeSlotIndexByName = new Dictionary<string, int>();
									NextNode.UpContributeSlotIndexByName = new Dictionary<string, int>();
								}

								// Maps each downstream source stream name to its starting slot.
								// The first starts after the passed-through slots, and each later
								// one is shifted by the slots of the streams before it. With 5
								// passed through and streams A(2), B(3), C(1), this gives A=5,
								// B=7, C=10. A repeated stream name makes Dictionary.Add throw.
								if (NextNode.DwnSourceStreamList != null && NextNode.DwnSourceStreamList.Count > 0)
								{
									NextNode.DwnContributeSlotIndexByName.Add(NextNode.DwnSourceStreamList[0].StreamName, numCTLDwnSlotNode[iSubNodes]);

									for (int j = 1; j < NextNode.DwnSourceStreamList.Count; j++)
									{
										int dnOffset = NextNode.DwnSourceStreamList.Take(j).Sum(c => c.NumberOfSlot);
										NextNode.DwnContributeSlotIndexByName.Add(NextNode.DwnSourceStreamList[j].StreamName, dnOffset + numCTLDwnSlotNode[iSubNodes]);
									}
								}

								// Does the same for upstream sources, starting after the slots
								// passed up through this node.
								if (NextNode.UpSourceStreamList != null && NextNode.UpSourceStreamList.Count > 0)
								{
									NextNode.UpContributeSlotIndexByName.Add(NextNode.UpSourceStreamList[0].StreamName, numCTLUpSlotNode[iSubNodes]);

									for (int j = 1; j < NextNode.UpSourceStreamList.Count; j++)
									{
										int upOffset = NextNode.UpSourceStreamList.Take(j).Sum(c => c.NumberOfSlot);
										NextNode.UpContributeSlotIndexByName.Add(NextNode.UpSourceStreamList[j].StreamName, upOffset + numCTLUpSlotNode[iSubNodes]);
									}
								}

								// The auto upstream offset is the slot total of all
								// SourceStreamList entries before the first upstream one, in list
								// order. For sources [down 2, down 3, up 4] the index is 2 and the
								// offset is 5. That value is kept in Policy, then the user's
								// additional offset is added to the register. The allowed
								// additional maximum becomes 31 minus the auto value, here 26.
								if (NextNode.UpSourceStreamList != null && NextNode.UpSourceStreamList.Count > 0)
								{
									int _nREG_AD242X0_UPOFFSET = 0;
									int neediIndex = NextNode.SourceStreamList.FindIndex(c => c.TransferType == ADI_A2B_STREAM_TRANSFERTYPE.ADI_A2B_STREAM_DIRECTION_UPSTREAM);

									if (neediIndex != -1 && neediIndex != 0)
									{
										_nREG_AD242X0_UPOFFSET = NextNode.SourceStreamList.Take(neediIndex).Sum(c => c.NumberOfSlot);
									}

									NextNode.oProperties.nCTLRegister.nREG_AD242X0_UPOFFSET = (UInt16)_nREG_AD242X0_UPOFFSET;
									NextNode.Policy.AutoCalculatedUpstreamReceiveOffset = NextNode.oProperties.nCTLRegister.nREG_AD242X0_UPOFFSET;
									NextNode.oProperties.nCTLRegister.nREG_AD242X0_UPOFFSET = (UInt16)(NextNode.oProperties.nCTLRegister.nREG_AD242X0_UPOFFSET + NextNode.Policy.UpstreamAdditionalReceiveOffset);
									NextNode.Policy.UpstreamAdditionalReceiveOffsetMaximum = 31u - NextNode.Policy.AutoCalculatedUpstreamReceiveOffset;
								}

								// Mirrors the upstream case for downstream sources, writing
								// DNOFFSET and the downstream Policy fields.
								if (NextNode.DwnSourceStreamList != null && NextNode.DwnSourceStreamList.Count > 0)
								{
									int _nREG_AD242X0_DNOFFSET = 0;
									int neediIndex = NextNode.SourceStreamList.FindIndex(c => c.TransferType == ADI_A2B_STREAM_TRANSFERTYPE.ADI_A2B_STREAM_DIRECTION_DOWNSTREAM);
									if (neediIndex != -1 && neediIndex != 0)
									{
										_nREG_AD242X0_DNOFFSET = NextNode.SourceStreamList.Take(neediIndex).Sum(c => c.NumberOfSlot);
									}

									NextNode.oProperties.nCTLRegister.nREG_AD242X0_DNOFFSET = (UInt16)_nREG_AD242X0_DNOFFSET;
									NextNode.Policy.AutoCalculatedDownstreamReceiveOffset = NextNode.oProperties.nCTLRegister.nREG_AD242X0_DNOFFSET;
									NextNode.oProperties.nCTLRegister.nREG_AD242X0_DNOFFSET = (UInt16)(NextNode.oProperties.nCTLRegister.nREG_AD242X0_DNOFFSET + NextNode.Policy.DownstreamAdditionalReceiveOffset);
									NextNode.Policy.DownstreamAdditionalReceiveOffsetMaximum = 31u - NextNode.Policy.AutoCalculatedDownstreamReceiveOffset;
								}

							}
						}
					}

					// Runs after every subnode's registers are set.
					CalculateSlotIndexForMainNode(CurNode);

					// Tunnel calculation
					if (tunnelList != null)
					{
						bool IsTunnelOverlap = false;
						// Flags are indexed by sorted position, not by position in tunnelList.
						// They mark tunnels found overlapping another in the first or second
						// ordering.
						bool[] continuousTunnelBoolArrayFirstSort = new bool[tunnelList.Count];
						bool[] continuousTunnelBoolArraySecondSort = new bool[tunnelList.Count];

						ADI_A2B_TUNNEL_STREAM[] tunnelListSortByFirst = new ADI_A2B_TUNNEL_STREAM[tunnelList.Count];
						ADI_A2B_TUNNEL_STREAM[] tunnelListSortBySecond = new ADI_A2B_TUNNEL_STREAM[tunnelList.Count];

						// Sanity checks
						foreach (ADI_A2B_TUNNEL_STREAM tunnel in tunnelList)
						{
							if (tunnel.memberNodeID.Count < 2)
							{
								MessageBox.Show("Tunnel: " + tunnel.tunnelID.ToString() + " has less than 2 members, please remove it before completing graph analyzing", "Slot calculation", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
								return;
							}
						}

						for (int i = 0; i < tunnelList.Count; i++)
						{
							int cnt = 0;
							for (int j = 0; j < tunnelList.Count; j++)
							{
								// This is a rank sort by first member: the rank is the count of
								// tunnels that start earlier. Tunnels with equal first members are
								// ranked by their position in the list.
								if (tunnelList[i].memberNodeID.First() > tunnelList[j].memberNodeID.First() || (tunnelList[i].memberNodeID.First() == tunnelList[j].memberNodeID.First() && j < i))
								{
									cnt++;
								}
							}
							tunnelListSortByFirst[cnt] = tunnelList[i];
						}

						// Rank sort by last member in descending order: the rank counts tunnels
						// that end later, and ties go by list position. Last members [3,5,5] give
						// ranks 2, 0 and 1, so every rank is distinct and the array is filled.
						for (int i = 0; i < tunnelList.Count; i++)
						{
							int cnt = 0;
							for (int j = 0; j < tunnelList.Count; j++)
							{
								if (tunnelList[i].memberNodeID.Last() < tunnelList[j].memberNodeID.Last() || (tunnelList[i].memberNodeID.Last() == tunnelList[j].memberNodeID.Last() && j < i))
								{
									cnt++;
								}
							}
							tunnelListSortBySecond[cnt] = tunnelList[i];
						}

						// for tunnels that aren't one of the first
						for (int i = 1; i < tunnelList.Count; i++)
						{
							// for the rest of the tunnels
							for (int j = 0; j < tunnelList.Count; j++)
							{
								// if not the same
								if (j != i)
								{
									// does it overlap by first
									if (tunnelListSortByFirst[i].memberNodeID.First() > tunnelListSortByFirst[j].memberNodeID.First() && tunnelListSortByFirst[i].memberNodeID.First() < tunnelListSortByFirst[j].memberNodeID.Last())
									{
										IsTunnelOverlap = true;
										continuousTunnelBoolArrayFirstSort[j] = true;
										continuousTunnelBoolArrayFirstSort[i] = true;
									}

									// In the by-last order, this flags a tunnel whose last member
									// lies strictly inside another tunnel's span.
									if (tunnelListSortBySecond[i].memberNodeID.Last() > tunnelListSortBySecond[j].memberNodeID.First() && tunnelListSortBySecond[i].memberNodeID.Last() < tunnelListSortBySecond[j].memberNodeID.Last())
									{
										IsTunnelOverlap = true;
										continuousTunnelBoolArraySecondSort[j] = true;
										continuousTunnelBoolArraySecondSort[i] = true;
									}
								}
							}
						}

						// if there is overlapped tunnel, handle it
						if (IsTunnelOverlap)
						{
							// The first pass walks tunnels in by-first order. Flagged tunnels get
							// downstream slot lists built here, and the rest are filled by
							// FindTunnelNodes.
							for (int i = 0; i < tunnelList.Count; i++)
							{
								int lastID1 = tunnelListSortByFirst[i].memberNodeID.Last();
								int firstID1 = tunnelListSortByFirst[i].memberNodeID.First();
								int tunnelID1 = tunnelListSortByFirst[i].tunnelID;
								ADI_A2B_NODE Node1 = null;
								ADI_A2B_NODE Node2 = null;

								List<int> availableSlots1 = new List<int>();
								List<int> utilizedSlots1 = new List<int>();
								List<int> availableSlots2 = new List<int>();
								List<int> utilizedSlots2 = new List<int>();

								bool numDwnTotalSlot1 = false;
								bool numUpTotalSlot1 = false;

								if (continuousTunnelBoolArrayFirstSort[i])
								{
									int downOffset = 0;

									// get downoffset of previouse node from node id or tunnel id
									if (i != 0)
									{
										if (continuousTunnelBoolArrayFirstSort[i - 1])
										{
											if (tunnelListSortByFirst[i - 1].memberNodeID.First() == -1)
											{
												downOffset = CurNode.TunnelInfo.tunnelstream.numDwnSlots;
											}
											else
											{
												nodeid = (ushort)(CurNode.nID + (ushort)tunnelListSortByFirst[i - 1].memberNodeID.First());

												Node1 = adi_a2bGetNode(A2BGraph, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, nodeid);

												bool flag = false;
												for (int j = 0; j < i; j++)
												{
													if (firstID1 < tunnelListSortByFirst[j].memberNodeID.Last())
													{
														flag = true;
														break;
													}
												}

												if (flag)
												{
													// If the previous tunnel ends before this one
													// starts, only its DTDNOFFS is used. Otherwise its
													// slots are added, so a previous tunnel with
													// DTDNOFFS 4 and 2 downstream slots gives 6.
													if (tunnelListSortByFirst[i - 1].memberNodeID.Last() < firstID1)
													{
														downOffset = Node1.oProperties.nDataTunlRegister.nREG_A2B_DTDNOFFS;
													}
													else
													{
														downOffset = (Node1.TunnelInfo.tunnelstream.numDwnSlots) + Node1.oProperties.nDataTunlRegister.nREG_A2B_DTDNOFFS;
													}
												}
												else
												{
													// No earlier tunnel is still open where this one
													// starts, so its downstream slots begin at zero
													// offset.
													downOffset = 0;
												}
											}
										}
									}

									// set node for first node ctl, nearest one
									if (firstID1 == -1)
									{
										Node1 = CurNode;
										availableSlots1.Add(0);
										utilizedSlots1.Add(CurNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS);
									}
									else
									{
										nodeid = (ushort)(CurNode.nID + (ushort)firstID1);
										Node1 = adi_a2bGetNode(A2BGraph, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, nodeid);

										availableSlots1.Add(Node1.oProperties.nCTLRegister.nREG_A2B_DNSLOTS + downOffset);
										int size41 = GetDnPortSlotsUptoNode(Node1, A2BGraph);
										int numSlot22 = size41 + downOffset;
										utilizedSlots1.Add(numSlot22);
									}

									// set available slots and utilized slots for rest in between tunnel
									for (int j = firstID1 + 1; j < lastID1; j++)
									{
										nodeid = (ushort)(CurNode.nID + (ushort)j);

										NextNode = adi_a2bGetNode(A2BGraph, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, nodeid);

										if (NextNode.TunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.PASSIVE || NextNode.TunnelInfo.tunnelstream.tunnelID != tunnelListSortByFirst[i].tunnelID)
										{
											utilizedSlots1.Add(NextNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS + downOffset);
										}
										else
										{
											availableSlots1.Add(downOffset);
											int num222 = GetDnPortSlotsUptoNode(NextNode, A2BGraph);
											int size22 = num222 + downOffset;
											int num23 = GetDnStreamBase(NextNode, A2BGraph) + downOffset;
											utilizedSlots1.Add(size22);
											utilizedSlots1.Add(num23);
										}
									}

									// set available and utilized slots for the last node of the tunnel
									nodeid = (ushort)(CurNode.nID + (ushort)lastID1);
									Node2 = adi_a2bGetNode(A2BGraph, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, nodeid);
									// The last member contributes its DNSLOTS as available and its
									// downstream stream base as used, both shifted by downOffset.
									availableSlots1.Add(Node2.oProperties.nCTLRegister.nREG_A2B_DNSLOTS + downOffset);
									int num24 = GetDnStreamBase(Node2, A2BGraph) + downOffset;
									utilizedSlots1.Add(num24);
								}
								else
								{
									FindTunnelNodes(A2BGraph, ref availableSlots1, ref utilizedSlots1, ref availableSlots2, ref utilizedSlots2, ref Node1, ref Node2, CurNode, firstID1, lastID1);
								}

								// configure slots of the tunnel
								int updatedValue2 = 0;
								int updatedValue1 = 0;

								// ConfigureNodeDownSlotTDM returns its results through the ref
								// arguments updatedValue1 and numDwnTotalSlot1. The mask calls
								// below consume those values.
								ConfigureNodeDownSlotTDM(StreamSettings, availableSlots1, utilizedSlots1, ref updatedValue1, ref numDwnTotalSlot1, tunnelList[i].tunnelName, Node1, sdkEvents);

								// Only non-flagged tunnels, whose upstream lists came from
								// FindTunnelNodes, are configured upstream here. For flagged
								// tunnels, updatedValue2 stays 0 in this pass, and their upstream
								// slots are set in the second pass.
								if (!continuousTunnelBoolArrayFirstSort[i])
								{
									ConfigureNodeUpSlotTDM(StreamSettings, availableSlots2, utilizedSlots2, ref updatedValue2, ref numUpTotalSlot1, tunnelList[i].tunnelName, Node2, sdkEvents);
								}

								// configure mask
								if (bApplyConfig)
								{
									ConfigureMask(Node1, updatedValue1, updatedValue2, tunnelID1, "Rx");
									for (int j = firstID1 + 1; j < lastID1; j++)
									{
										nodeid = (ushort)(CurNode.nID + (ushort)j);

										NextNode = adi_a2bGetNode(A2BGraph, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, nodeid);

										ConfigureMask(NextNode, updatedValue1, updatedValue2, tunnelID1, "subNode");
									}
									ConfigureMask(Node2, updatedValue1, updatedValue2, tunnelID1, "Tx");
								}
								updatedValueMask(A2BGraph, numDwnTotalSlot1, CurNode, Node2, lastID1, updatedValue1);
								updatedValueMask2(A2BGraph, numUpTotalSlot1, CurNode, Node2, firstID1, updatedValue2);

								// finally mark the tunnel as processed
								tunnelList[i].schedule = true;

							} //endoffor

							// The second pass walks tunnels in by-last order and handles only
							// tunnels flagged in that order. It builds upstream lists as the
							// mirror of the first pass.
							for (int i = 0; i < tunnelList.Count; i++)
							{
								int firstID1 = tunnelListSortBySecond[i].memberNodeID.First();
								int lastID1 = tunnelListSortBySecond[i].memberNodeID.Last();
								int tunnelID1 = tunnelListSortBySecond[i].tunnelID;
								ADI_A2B_NODE Node1;
								ADI_A2B_NODE Node2;



								List<int> availableSlots1 = new List<int>();
								List<int> utilizedSlots1 = new List<int>();

								bool numUpTotalSlot1 = false;

								if (continuousTunnelBoolArraySecondSort[i])
								{
									int upOffset = 0;

									if (i != 0)
									{
										// If the previous tunnel in this order starts beyond where
										// this one ends, only its DTUPOFFS is used. Otherwise its
										// upstream slots are added as well.
										if (continuousTunnelBoolArraySecondSort[i - 1])
										{
											nodeid = (ushort)(CurNode.nID + (ushort)tunnelListSortBySecond[i - 1].memberNodeID.Last());

											Node2 = adi_a2bGetNode(A2BGraph, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, nodeid);

											bool flag = false;

											for (int j = 0; j < i; j++)
											{
												if (lastID1 > tunnelListSortBySecond[j].memberNodeID.First())
												{
													flag = true;
													break;
												}
											}

											if (flag)
											{
												if (tunnelListSortBySecond[i - 1].memberNodeID.First() > lastID1)
												{
													upOffset = Node2.oProperties.nDataTunlRegister.nREG_A2B_DTUPOFFS;
												}
												else
												{
													upOffset = (Node2.TunnelInfo.tunnelstream.numUpSlots) + Node2.oProperties.nDataTunlRegister.nREG_A2B_DTUPOFFS;
												}
											}
											else
											{
												upOffset = 0;
											}
										}
									}

									if (firstID1 == -1)
									{
										Node1 = CurNode;
										availableSlots1.Add(0);
										utilizedSlots1.Add(CurNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS + upOffset);
									}
									else
									{
										nodeid = (ushort)(CurNode.nID + (ushort)firstID1);
										Node1 = adi_a2bGetNode(A2BGraph, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, nodeid);

										availableSlots1.Add(Node1.oProperties.nCTLRegister.nREG_A2B_UPSLOTS + upOffset);
										int numSlot1 = GetUpStreamBase(Node1, A2BGraph) + upOffset;
										utilizedSlots1.Add(numSlot1);
									}

									for (int j = firstID1 + 1; j < lastID1; j++)
									{
										nodeid = (ushort)(CurNode.nID + (ushort)j);
										NextNode = adi_a2bGetNode(A2BGraph, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, nodeid);

										if (NextNode.TunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.PASSIVE || NextNode.TunnelInfo.tunnelstream.tunnelID != tunnelListSortBySecond[i].tunnelID)
										{
											utilizedSlots1.Add(NextNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS + upOffset);
										}
										else
										{
											availableSlots1.Add(upOffset);
											int num1 = GetUpStreamBase(NextNode, A2BGraph) + upOffset;
											int num2 = GetUpPortSlotsUptoNode(NextNode, A2BGraph) + upOffset;
											utilizedSlots1.Add(num1);
											utilizedSlots1.Add(num2);
										}
									}

									nodeid = (ushort)(CurNode.nID + (ushort)lastID1);
									Node2 = adi_a2bGetNode(A2BGraph, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, nodeid);
									availableSlots1.Add(Node2.oProperties.nCTLRegister.nREG_A2B_UPSLOTS + upOffset);
									int num3 = GetUpPortSlotsUptoNode(Node2, A2BGraph) + upOffset;
									utilizedSlots1.Add(num3);

									int updatedNumSlot1 = 0;
									ConfigureNodeUpSlotTDM(StreamSettings, availableSlots1, utilizedSlots1, ref updatedNumSlot1, ref numUpTotalSlot1, tunnelListSortBySecond[i].tunnelName, Node2, sdkEvents);

									if (bApplyConfig)
									{
										// The downstream argument to ConfigureMask is read back
										// from each node's DTDNOFFS. It is therefore the register
										// value left by the first pass.
										int updatedValue = Node1.oProperties.nDataTunlRegister.nREG_A2B_DTDNOFFS;
										ConfigureMask(Node1, updatedValue, updatedNumSlot1, tunnelID1, "Rx");
										for (int j = firstID1 + 1; j < lastID1; j++)
										{
											nodeid = (ushort)(CurNode.nID + (ushort)j);
											NextNode = adi_a2bGetNode(A2BGraph, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, nodeid);

											updatedValue = NextNode.oProperties.nDataTunlRegister.nREG_A2B_DTDNOFFS;
											ConfigureMask(NextNode, updatedValue, updatedNumSlot1, tunnelID1, "subNode");
										}
										updatedValue = Node2.oProperties.nDataTunlRegister.nREG_A2B_DTDNOFFS;
										ConfigureMask(Node2, updatedValue, updatedNumSlot1, tunnelID1, "Tx");
									}
									updatedValueMask2(A2BGraph, numUpTotalSlot1, CurNode, Node2, firstID1, updatedNumSlot1);
								}
							}

							ArrayList sortarraylist1 = new ArrayList();
							ArrayList sortarraylist3 = new ArrayList();

							// The arrays are sized from the latest-ending tunnel's last member and
							// indexed at j+1, so the main node (-1) maps to 0. A last member of 4
							// gives offsetUp indices 0 to 4 for j from -1 to 3.
							int[] offsetUp = new int[tunnelListSortBySecond[0].memberNodeID.Last() + 1];
							int[] offsetDn = new int[tunnelListSortBySecond[0].memberNodeID.Last() + 2];

							// The earliest-starting tunnel's ID goes to the upward offset
							// calculation. The latest-ending tunnel's ID goes to the downward one.
							int tunnelIDTemp = tunnelListSortByFirst[0].tunnelID;

							CollectTunnelNodesByLast(A2BGraph, tunnelList, tunnelListSortBySecond, ref sortarraylist1, CurNode, tunnelListSortByFirst[0].memberNodeID.First());


							CollectTunnelNodesByFirst(A2BGraph, tunnelList, tunnelListSortByFirst, ref sortarraylist3, CurNode, tunnelListSortBySecond[0].memberNodeID.Last());

							CalculateTunnelOffsetUp(A2BGraph, ref offsetUp, sortarraylist1, CurNode, tunnelListSortByFirst[0].memberNodeID.First(), tunnelListSortBySecond[0].memberNodeID.Last(), tunnelIDTemp);

							tunnelIDTemp = tunnelListSortBySecond[0].tunnelID;

							CalculateTunnelOffsetDown(A2BGraph, ref offsetDn, sortarraylist3, CurNode, tunnelListSortByFirst[0].memberNodeID.First(), tunnelListSortBySecond[0].memberNodeID.Last(), tunnelIDTemp);

							if (bApplyConfig)
							{
								// Offsets are added with += onto the values set earlier, so
								// running this block twice would add them twice. A j of -1 selects
								// the main node.
								for (int j = tunnelListSortByFirst[0].memberNodeID.First(); j < tunnelListSortBySecond[0].memberNodeID.Last(); j++)
								{
									ADI_A2B_NODE Node;
									if (j == -1)
									{
										Node = CurNode;
									}
									else
									{
										Node = adi_a2bGetNode(A2BGraph, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, (ushort)(CurNode.nID + (ushort)j));
									}

									Node.oProperties.nCTLRegister.nREG_A2B_DNSLOTS += (ushort)offsetUp[j + 1];
									Node.oProperties.nCTLRegister.nREG_A2B_UPSLOTS += (ushort)offsetDn[j + 1];
								}
							}
						}
						else
						{
							// With no overlap, each tunnel is handled on its own in list order.
							// FindTunnelNodes fills both directions' slot lists and the end nodes.
							for (int i = 0; i < tunnelList.Count; i++)
							{
								int lastID = tunnelList[i].memberNodeID.Last();
								int firstID = tunnelList[i].memberNodeID.First();
								ADI_A2B_NODE nodeFirst = null;
								ADI_A2B_NODE nodeLast = null;

								List<int> availableSlots = new List<int>();
								List<int> utilizedSlots = new List<int>();
								List<int> availableSlotsInverted = new List<int>();
								List<int> utilizedSlotsInverted = new List<int>();

								bool numUpTotalSlot = false;
								bool numDwnTotalSlot = false;


								FindTunnelNodes(A2BGraph, ref availableSlots, ref utilizedSlots, ref availableSlotsInverted, ref utilizedSlotsInverted, ref nodeFirst, ref nodeLast, CurNode, firstID, lastID);

								// Both values start at 2 and are passed by ref into the TDM
								// configuration calls, which write them back.
								int updatedNumSlot = 2;
								int updatedNumSlotInverter = 2;

								ConfigureNodeDownSlotTDM(StreamSettings, availableSlots, utilizedSlots, ref updatedNumSlot, ref numDwnTotalSlot, tunnelList[i].tunnelName, nodeFirst, sdkEvents);
								ConfigureNodeUpSlotTDM(StreamSettings, availableSlotsInverted, utilizedSlotsInverted, ref updatedNumSlotInverter, ref numUpTotalSlot, tunnelList[i].tunnelName, nodeLast, sdkEvents);

								if (bApplyConfig)
								{
									// The first member is tagged with ConstantData.uptunneltype,
									// the last with dwntunneltype, and the members in between with
									// "subNode".
									SetTunnelMask(nodeFirst, updatedNumSlot, updatedNumSlotInverter, ConstantData.uptunneltype);

									for (int j = firstID + 1; j < lastID; j++)
									{
										nodeid = (ushort)(CurNode.nID + (ushort)j);
										NextNode = adi_a2bGetNode(A2BGraph, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, nodeid);
										SetTunnelMask(NextNode, updatedNumSlot, updatedNumSlotInverter, "subNode");
									}

									SetTunnelMask(nodeLast, updatedNumSlot, updatedNumSlotInverter, ConstantData.dwntunneltype);
								}

								// These run whether or not bApplyConfig is set, using the slot
								// values and flags returned by the TDM calls.
								updatedValueMask(A2BGraph, numDwnTotalSlot, CurNode, nodeLast, lastID, updatedNumSlot);
								updatedValueMask2(A2BGraph, numUpTotalSlot, CurNode, nodeLast, firstID, updatedNumSlotInverter);

								tunnelList[i].schedule = true;
							} // endoffor
						}
					}
				}
			}
		}

		#endregion "Public methods"
	}
}
