/*
 * Builds text fragments for a bus configuration export and converts small register values to and
 * from display strings. Most builders append to caller-owned strings passed by ref.
 * GetNodeStreamsDataContent wraps one node in an opening and closing tag. Between those tags it
 * calls GetStreamDataContent for the slot entries and, when bCompressed is set,
 * AddNodeStreamSetting. Every slot tag written also appends a matching "extern unsigned short"
 * declaration to ExternDec. The interface members hand bus and stream import and export to
 * ExportImportUtility, passing the instance's graph, stream info, settings and tunnel fields,
 * which the imports replace by ref.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.Utility;
namespace DortaTor.A2bSdk.ImportExport
{
	public partial class A2bExportManager : IExportImportServices
	{
		/// <summary>
		/// Collects the node's stream lists as list, direction and status triples, then writes one
		/// entry per stream. A "TARGET" node contributes only downstream sources and upstream
		/// sinks. Any other node type contributes six lists in this order: downstream source,
		/// upstream source, downstream sink, upstream sink, downstream passthrough, upstream
		/// passthrough.
		/// </summary>
		public static void GetStreamDataContent(ADI_A2B_NODE pNode, ref string datContent, ref string ExternDec, int nChainIndex, int nNodeIndex, bool isBcfFlg, bool isSuperBCF, int nBCFIndex, string sNodeType)
		{
			List<ADI_A2B_STREAM_LIST_INFO> listStreamList = new List<ADI_A2B_STREAM_LIST_INFO>();
			if (sNodeType == "TARGET")//ADI_A2B_STREAM_LIST_INFO
			{
				// ADI_A2B_STREAM_LIST_INFO
				ADI_A2B_STREAM_LIST_INFO s1CStreamInfo = new ADI_A2B_STREAM_LIST_INFO();
				s1CStreamInfo.StreamList = pNode.DwnSourceStreamList;
				s1CStreamInfo.sDirection = "Downstream";
				s1CStreamInfo.sStatus = "Source";
				listStreamList.Add(s1CStreamInfo);

				// ADI_A2B_STREAM_LIST_INFO
				ADI_A2B_STREAM_LIST_INFO sUPCStreamInfo = new ADI_A2B_STREAM_LIST_INFO();
				sUPCStreamInfo.StreamList = pNode.UpSinkStreamList;
				sUPCStreamInfo.sDirection = "Upstream";
				sUPCStreamInfo.sStatus = "Sink";
				listStreamList.Add(sUPCStreamInfo);
			}
			else
			{
				// ADI_A2B_STREAM_LIST_INFO
				ADI_A2B_STREAM_LIST_INFO sDnRxStreamInfo = new ADI_A2B_STREAM_LIST_INFO();
				sDnRxStreamInfo.StreamList = pNode.DwnSourceStreamList;
				sDnRxStreamInfo.sDirection = "Downstream";
				sDnRxStreamInfo.sStatus = "Source";
				listStreamList.Add(sDnRxStreamInfo);

				// ADI_A2B_STREAM_LIST_INFO
				ADI_A2B_STREAM_LIST_INFO sUPRxStreamInfo = new ADI_A2B_STREAM_LIST_INFO();
				sUPRxStreamInfo.StreamList = pNode.UpSourceStreamList;
				sUPRxStreamInfo.sDirection = "Upstream";
				sUPRxStreamInfo.sStatus = "Source";
				listStreamList.Add(sUPRxStreamInfo);

				// ADI_A2B_STREAM_LIST_INFO
				ADI_A2B_STREAM_LIST_INFO sDnCStreamInfo = new ADI_A2B_STREAM_LIST_INFO();
				sDnCStreamInfo.StreamList = pNode.DwnSinkStreamList;
				sDnCStreamInfo.sDirection = "Downstream";
				sDnCStreamInfo.sStatus = "Sink";
				listStreamList.Add(sDnCStreamInfo);

				// ADI_A2B_STREAM_LIST_INFO
				ADI_A2B_STREAM_LIST_INFO sUPCStreamInfo = new ADI_A2B_STREAM_LIST_INFO();
				sUPCStreamInfo.StreamList = pNode.UpSinkStreamList;
				sUPCStreamInfo.sDirection = "Upstream";
				sUPCStreamInfo.sStatus = "Sink";
				listStreamList.Add(sUPCStreamInfo);

				// ADI_A2B_STREAM_LIST_INFO
				ADI_A2B_STREAM_LIST_INFO sDNPStreamInfo = new ADI_A2B_STREAM_LIST_INFO();
				sDNPStreamInfo.StreamList = pNode.PassDNStreamList;
				sDNPStreamInfo.sDirection = "Downstream";
				sDNPStreamInfo.sStatus = "Passthrough";
				listStreamList.Add(sDNPStreamInfo);

				// ADI_A2B_STREAM_LIST_INFO
				ADI_A2B_STREAM_LIST_INFO sUPPStreamInfo = new ADI_A2B_STREAM_LIST_INFO();
				sUPPStreamInfo.StreamList = pNode.PassUPStreamList;
				sUPPStreamInfo.sDirection = "Upstream";
				sUPPStreamInfo.sStatus = "Passthrough";
				listStreamList.Add(sUPPStreamInfo);
			}
			// for loop -----------------------------------------
			int slotNumberInSourcePort = 0;
			string sStreamDir = "";
			string sStreamStatus = "";
			// Starts empty, so the first non-empty list always opens a group header.
			string sStreamStatusOld = "";
			for (int nList = 0; nList < listStreamList.Count; nList++)
			{
				ADI_A2B_STREAM_LIST_INFO obj = listStreamList[nList];
				List<ADI_A2B_STREAM> streamList = obj.StreamList;
				sStreamDir = obj.sDirection;
				sStreamStatus = obj.sStatus;
				// Empty lists are skipped entirely, so they neither open a header nor reset the
				// slot counter.
				if (streamList.Count > 0)
				{
					// A header opens only when the status differs from the last non-empty list,
					// and the counter restarts there. For example, a non-target node with two
					// downstream sources and one upstream source gets one "<SourceTXSlots>" header
					// with Slot0, Slot1 and Slot2. The next non-empty sink list then opens
					// "<SinkRXSlots>" and restarts at Slot0.
					if (sStreamStatus != sStreamStatusOld)
					{
						string sTag;
						// Passthrough gets an empty suffix, so its header is just "<Passthrough>".
						if (sStreamStatus == "Passthrough")
							sTag = "";
						else if (sStreamStatus == "Source")
							sTag = "TXSlots";
						else
							sTag = "RXSlots";
						datContent += "\n		<" + sStreamStatus + sTag + ">";
						slotNumberInSourcePort = 0;
					}
					for (int iStreamList = 0; iStreamList < streamList.Count; iStreamList++)
					{
						ADI_A2B_STREAM stream = streamList[iStreamList];
						int slotIndex = 0;
						// The slot index comes from the node map that matches both direction and
						// status, keyed by the stream's name. It stays 0 for any unmatched
						// combination.
						if (sStreamDir == "Downstream")
						{
							if (sStreamStatus == "Source")
								slotIndex = pNode.DwnContributeSlotIndexByName[stream.StreamName];
							else if (sStreamStatus == "Sink")
								slotIndex = pNode.DwnConsumeSlotIndexByName[stream.StreamName];
							else if (sStreamStatus == "Passthrough")
								slotIndex = pNode.PassDwnSlotIndexByName[stream.StreamName];
						}
						else if (sStreamDir == "Upstream")
						{
							if (sStreamStatus == "Source")
								slotIndex = pNode.UpContributeSlotIndexByName[stream.StreamName];
							else if (sStreamStatus == "Sink")
								slotIndex = pNode.UpConsumeSlotIndexByName[stream.StreamName];
							else if (sStreamStatus == "Passthrough")
								slotIndex = pNode.PassUpSlotIndexByName[stream.StreamName];
						}
						// The BCF form starts each slot tag at column zero; otherwise the tag is
						// indented two tabs.
						if (isBcfFlg)
						{
							datContent += "\n";
						}
						else
						{
							datContent += "\n		";
						}
						// The super-BCF form adds a "p" plus BCF index prefix to both the tag and
						// the extern name. For example, BCF 2, chain 0, type "SUB", node 3, status
						// "Sink" and counter 1 give "<p2_Node0_SUB3_SinkSlot1>" and "extern
						// unsigned short p2_Node0_SUB3_SinkSlot1;".
						if (isSuperBCF)
						{
							datContent += "<p" + nBCFIndex.ToString() + "_Node" + nChainIndex.ToString() + "_" + sNodeType + nNodeIndex.ToString() + "_" + sStreamStatus + "Slot" + slotNumberInSourcePort.ToString() + ">";
							ExternDec += "extern unsigned short p" + nBCFIndex.ToString() + "_Node" + nChainIndex.ToString() + "_" + sNodeType + nNodeIndex.ToString() + "_" + sStreamStatus + "Slot" + slotNumberInSourcePort.ToString() + ";\n";
						}
						else
						{
							datContent += "<Node" + nChainIndex.ToString() + "_" + sNodeType + nNodeIndex.ToString() + "_" + sStreamStatus + "Slot" + slotNumberInSourcePort.ToString() + ">";
							ExternDec += "extern unsigned short Node" + nChainIndex.ToString() + "_" + sNodeType + nNodeIndex.ToString() + "_" + sStreamStatus + "Slot" + slotNumberInSourcePort.ToString() + ";\n";
						}
						datContent += "\n			";
						datContent += "<StreamID>" + stream.StreamID.ToString() + "</StreamID>";
						datContent += "\n		";
						datContent += "\n			<StreamName>" + stream.StreamName + "</StreamName>";
						datContent += "\n			";
						datContent += "\n			<StreamWitdth>" + stream.nWidth.ToString() + "</StreamWitdth>";
						datContent += "\n			";
						datContent += "\n			<StreamNumChans>" + stream.nNumCh.ToString() + "</StreamNumChans>";
						datContent += "\n			";
						datContent += "\n			<StreamNumSlots>" + stream.nNumSlots.ToString() + "</StreamNumSlots>";
						datContent += "\n			";
						datContent += "\n			<StreamRate>" + stream.SamplingRate.ToString() + "</StreamRate>";
						datContent += "\n			";
						// This is the bus slot index looked up above, unlike the running counter
						// used in the tag name.
						datContent += "\n 			<StreamSlotIndex>" + slotIndex.ToString() + "</StreamSlotIndex>";
						datContent += "\n			";
						datContent += "\n			<StreamDirId>" + sStreamDir + "</StreamDirId>";
						// The counter keeps running across consecutive lists that share a status,
						// so tag names stay unique within one header group.
						slotNumberInSourcePort++;
					}
					// Updated only after a non-empty list, so an empty list between two lists of
					// the same status does not break the group.
					sStreamStatusOld = sStreamStatus;
				}
			}
		}
		/// <summary>
		/// Wraps the node's slot entries in a tag that uses the upper-cased node type, while the
		/// inner slot names keep sNodeType as passed. For example, chain 1, type "Sub" and node 2
		/// give "&lt;1_SUB_2&gt;" … "&lt;/1_SUB_2&gt;" around names like "Node1_Sub2_SourceSlot0".
		/// </summary>
		public static void GetNodeStreamsDataContent(ADI_A2B_NODE pNode, ref string datContent, ref string ExternDec, int nChainIndex, int nNodeIndex, bool isBcfFlg, bool isSuperBCF, int nBCFIndex, string sNodeType, bool bCompressed, A2bSdkEvents sdkEvents)
		{
			string sNode = sNodeType.ToUpper();
			datContent += "\n	<" + nChainIndex.ToString() + "_" + sNode + "_" + nNodeIndex.ToString() + ">";
			GetStreamDataContent(pNode, ref datContent, ref ExternDec, nChainIndex, nNodeIndex, isBcfFlg, isSuperBCF, nBCFIndex, sNodeType);
			if (bCompressed)
			{
				AddNodeStreamSetting(pNode, isSuperBCF, ref datContent, nChainIndex, nBCFIndex, sNodeType, ref ExternDec, bCompressed, sdkEvents);
			}
			// Written last, so any compressed stream settings land inside the node's block.
			datContent += "\n	</" + nChainIndex.ToString() + "_" + sNode + "_" + nNodeIndex.ToString() + ">";
		}
		/// <summary>
		/// Handles each connected peripheral that has a non-empty programming file and is flagged
		/// for programming during discovery. It converts that peripheral's config into a named data
		/// unit, appends a Peripheraldata entry and increments the caller's running count.
		/// Peripherals not meeting both conditions are skipped without affecting the count.
		/// </summary>
		public static void GetSubNodePeripheralConfigUnits(ADI_A2B_NODE pNode, ref string sSaveFilename, ref string sConfigContent, ref uint nPeripheralCount, bool isSuperBCF, int nBCFIndex, bool bOptimizeForMem, ref Dictionary<string, string> ConfigDataNameArray, A2bSdkEvents sdkEvents)
		{
			for (int i = 0; i < pNode.nConnectedToCount; i++)
			{
				if (pNode.nConnectedTo[i].Prop.ProgrammingFile != "" && pNode.nConnectedTo[i].Prop.ProgDuringDiscovery)
				{
					uint nDataCount = 0;
					string sConfigUnitName;
					// The unit name combines node ID and I2C address. For example, node 4 with an
					// address that prints as 80 gives "p1_Node4_80" under super-BCF index 1, and
					// "pNode4_80" otherwise.
					if (isSuperBCF)
						sConfigUnitName = "p" + nBCFIndex.ToString() + "_Node" + pNode.nID.ToString() + "_" + pNode.nConnectedTo[i].Prop.I2CAddress.ToString();
					else
						sConfigUnitName = "p" + "Node" + pNode.nID.ToString() + "_" + pNode.nConnectedTo[i].Prop.I2CAddress.ToString();
					// The field can list several files separated by ';'; empty pieces are dropped
					// and only the first remaining file is converted.
					String[] TempConfigFiles = pNode.nConnectedTo[i].Prop.ProgrammingFile.Split(new Char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
					// The returned count is what the entry records as DataCount, so conversion
					// must finish before the entry is written.
					nDataCount = ConvertFromXMLToConfigFile(TempConfigFiles[0], sConfigUnitName, sSaveFilename, pNode.nConnectedTo[i].Prop.I2CAddress, true, bOptimizeForMem, ref ConfigDataNameArray, sdkEvents);

					sConfigContent += "\n		<Peripheraldata" + pNode.nConnectedTo[i].Prop.I2CAddress.ToString() + ">";
					sConfigContent += "\n			<NodeId>" + pNode.nID.ToString() + "</NodeId>";
					sConfigContent += "\n			<DataCount>" + nDataCount.ToString() + "</DataCount>";
					sConfigContent += "\n			<DataVariable>" + sConfigUnitName + "</DataVariable>";
					nPeripheralCount++;
				}
			}
		}
		#region "Enable Disable Function"
		/// <summary>
		/// function
		/// </summary>
		public static string function_EnableDisable(byte Value)
		{
			// Only 0 reads as enabled; any other byte, not just 1, reads as "Disable".
			if (Value == 0)
				return "Enable";
			return "Disable";
		}
		/// <summary>
		/// ENABLE_DISABLE_WITHOUT_A2B_FUNCTION
		/// </summary>
		public static string function_EnableDisableWithoutA2B(byte Value)
		{
			if (Value == 0)
				return "Enable Without A2B";
			return "Disable";
		}
		/// <summary>
		/// Reverse lookup
		/// </summary>
		public static byte function_ReverseEnableDisable(string s)
		{
			// Both enable spellings map back to 0, so output from either forward function
			// round-trips. Any other text, including unknown strings, yields 1.
			if (s == "Enable" || s == "Enable Without A2B")
				return 0;
			return 1;
		}
		#endregion
		#region "High Low Function"
		public static string function_RisisngFallingEdge(byte Value)
		{
			// 0 is rising edge; every non-zero value is falling edge.
			if (Value == 0)
				return "Rising Edge";
			return "Falling Edge";
		}
		public static string function_HighLow(byte Value)
		{
			if (Value == 0)// LOW
				return "Low";
			else if (Value == 1)//HIGH
				return "High";
			// Every value other than 0 and 1 reads as tri-state, for example 2 or 255.
			return "High-Z Tri-state";
		}
		/// <summary>
		/// Reverse lookup
		/// </summary>
		public static byte function_ReverseHighLow(string s)
		{
			if (s == "Low")
				return 0;
			if (s == "High")
				return 1;
			// Unrecognised text falls to 2, so "High-Z Tri-state" round-trips to 2 along with any
			// other string.
			return 2;
		}
		#endregion
		#region "Spi Functions"
		public static string function_SpiMode(ADI_A2B_PERI_PRM_MODE eMode)
		{
			string sMode = "";
			// Only BULK, FULL_DUPLEX_CMD and FULL_DUPLEX_REG map to modes 1, 2 and 3. Every other
			// value, listed or not, reads as "Mode 0".
			switch (eMode)
			{
				case ADI_A2B_PERI_PRM_MODE.ATOMIC:
					{
						sMode = "Mode 0";
						break;
					}
				case ADI_A2B_PERI_PRM_MODE.BULK:
					{
						sMode = "Mode 1";
						break;
					}
				case ADI_A2B_PERI_PRM_MODE.FULL_DUPLEX_CMD:
					{
						sMode = "Mode 2";
						break;
					}
				case ADI_A2B_PERI_PRM_MODE.FULL_DUPLEX_REG:
					{
						sMode = "Mode 3";
						break;
					}
				case ADI_A2B_PERI_PRM_MODE.NON_A2B_LOCAL:
					{
						sMode = "Mode 0";
						break;
					}
				case ADI_A2B_PERI_PRM_MODE.SPI_TO_I2C:
					{
						sMode = "Mode 0";
						break;
					}
				default:
					{
						sMode = "Mode 0";
						break;
					}
			}
			return sMode;
		}
		#endregion
		#region "SelfDisc OverRide"
		/// <summary>
		/// Reads the override flag from the first target-properties entry in the graph and ignores
		/// any later ones. A graph with no such entry reports true.
		/// </summary>
		public static bool GetSelfDiscOverrideStatus(ArrayList A2BGraph)
		{
			ADI_A2B_TARGET_PROPERTIES objMainTargetSelfdiscOverride = null;
			for (int iGraphNode = 0; iGraphNode < A2BGraph.Count; iGraphNode++)
			{
				if ((A2BGraph[iGraphNode] is ADI_A2B_TARGET_PROPERTIES))
				{
					objMainTargetSelfdiscOverride = (A2BGraph[iGraphNode] as ADI_A2B_TARGET_PROPERTIES);
					break;
				}
			}
			if (objMainTargetSelfdiscOverride != null)
				return objMainTargetSelfdiscOverride.NwPolicy.bOverrideSelfDisc;
			return true;
		}

		/// <summary>
		/// Writes to the same first target-properties entry the getter reads. With no such entry
		/// nothing is stored, and the getter keeps returning true.
		/// </summary>
		public static void SetSelfDiscOverrideStatus(ArrayList A2BGraph, bool bOverrideSelfDisc)
		{
			ADI_A2B_TARGET_PROPERTIES objMainTargetSelfdiscOverride = null;
			for (int iGraphNode = 0; iGraphNode < A2BGraph.Count; iGraphNode++)
			{
				if ((A2BGraph[iGraphNode] is ADI_A2B_TARGET_PROPERTIES))
				{
					objMainTargetSelfdiscOverride = (A2BGraph[iGraphNode] as ADI_A2B_TARGET_PROPERTIES);
					break;
				}
			}
			if (objMainTargetSelfdiscOverride != null)
			{
				objMainTargetSelfdiscOverride.NwPolicy.bOverrideSelfDisc = bOverrideSelfDisc;
			}
		}
		#endregion
		public static void GetSpiSettingsToC(ADI_A2B_NODE pNode, ref string datContent)
		{
			return;
		}
		#region IExportImportServices Members
		public bool ImportBusConfigFile(string file, bool ignoreSign, A2bSdkEvents sdkEvents)
		{
			// The main-node address goes through a local because a property or field may not be
			// passed by ref. It is copied back before the error check, so it holds whatever the
			// import left even on failure.
			uint nMainI2CaddressInXml = nA2BMainNodeI2CAddress;
			// Both branches run the same import and report errors the same way.
			if (ignoreSign)
			{
				// On this unsigned path only the signature check is skipped.
				string sErrorMsg = ExportImportUtility.ImportBusConfigFile(file, ref A2BGraphNodes, ref nMainI2CaddressInXml, ref StreamInfo, ref sInterface, sdkEvents, ref StreamSettings, ref TunnelList);
				nA2BMainNodeI2CAddress = nMainI2CaddressInXml;
				if (!string.IsNullOrEmpty(sErrorMsg))
				{
					MessageBox.Show(sErrorMsg, ResourcesNotes.Caption_MessageBoxA2BConfigure, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, sdkEvents);
					return false;
				}
			}
			else
			{
				// On the signed path the import only runs once the XML signature verifies.
				if (XmlSign.VerifyXml(file))
				{
					string sXmlErrorMsg = ExportImportUtility.ImportBusConfigFile(file, ref A2BGraphNodes, ref nMainI2CaddressInXml, ref StreamInfo, ref sInterface, sdkEvents, ref StreamSettings, ref TunnelList);
					nA2BMainNodeI2CAddress = nMainI2CaddressInXml;
					if (!string.IsNullOrEmpty(sXmlErrorMsg))
					{
						MessageBox.Show(sXmlErrorMsg, ResourcesNotes.Caption_MessageBoxA2BConfigure, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, sdkEvents);
						return false;
					}
				}
				else
				{
					// A bad signature stops before the import call, so the graph, streams and
					// address are untouched.
					MessageBox.Show(ResourcesNotes.Message_BusConfigSignInvalid, ResourcesNotes.Caption_MessageBoxA2BConfigure, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, sdkEvents);
					return false;
				}
			}
			return true;
		}
		public bool ExportBusConfigXMLFile(string sProjectname, string xmlFileName, string sVersion, bool bSuperBCFEnable, int nMaxBCF, int nCurrBCFIndex, int nDefaultIndex, A2bSdkEvents sdkEvents)
		{
			bool bExportResult = true;
			string[] UpdatedBCFName = new string[1];
			// The result of the utility call is the method's result; the initial true is always
			// overwritten.
			bExportResult = ExportImportUtility.ExportBusConfigXMLFile(sProjectname, xmlFileName, sVersion, A2BGraphNodes,
															  bSuperBCFEnable, nMaxBCF, nCurrBCFIndex, nDefaultIndex, ref UpdatedBCFName,
															  StreamInfo, sInterface, sdkEvents, StreamSettings, TunnelList);
			return bExportResult;
		}
		public bool ImportStreamConfigFile(string xmlFilename, A2bSdkEvents sdkEvents)
		{
			// StreamInfo, StreamSettings and TunnelList are replaced by ref, while the graph is
			// passed only to resolve streams against the current nodes.
			return ExportImportUtility.ImportStreamConfigFile(xmlFilename, ref StreamInfo, A2BGraphNodes, false, sdkEvents, ref StreamSettings, ref TunnelList);
		}
		public bool ExportStreamConfigFile(string xmlFilename, A2bSdkEvents sdkEvents)
		{
			// Source IDs are derived from the graph at call time, so the export reflects the nodes
			// as they are now.
			bool bExportResult = ExportImportUtility.ExportStreamConfigFile(xmlFilename, StreamInfo, ExportImportUtility.GetStreamSourceIdByName(A2BGraphNodes), sdkEvents, StreamSettings, A2BGraphNodes, TunnelList);
			return bExportResult;
		}
		#endregion
	}
}
