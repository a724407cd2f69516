/*
 * Pushes stream and tunnel definitions onto the node graph, maps node names and IDs in both
 * directions, and reads slot widths from node registers. GraphUpdateFromStreamInfo and
 * GraphUpdateFromTunnelInfo rebuild each node's stream lists and tunnel roles from ID-based
 * definitions, and fill name maps on the streams and tunnels. StreamGraphSync goes the other way:
 * it turns stored names back into IDs and drops tunnels whose names no longer match. All three use
 * a single main node and address sub nodes as the main node's nID plus an offset, with -1 standing
 * for the main node. The two width getters decode the slot-format register of the first node entry
 * in the graph.
 */
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DortaTor.A2bSdk.Utility
{
  public static partial class GraphUtility
  {
    /// <summary>
    /// Rebuilds every node's source and sink stream lists from the stream IDs and writes node names
    /// back onto the streams. Every source and destination ID must be a key of the name map built
    /// here, because Dictionary indexing throws otherwise. With bClrDstNodes false, existing
    /// DestNode entries are kept and no names are added.
    /// </summary>
    public static void GraphUpdateFromStreamInfo(
      ref List<ADI_A2B_STREAM> StreamList,
      ref ArrayList A2BGraph,
      bool bClrDstNodes = true)
    {
      byte mainNodeCount = 0;
      uint[] mainNodeIndices = new uint[4];
      ADI_A2B_NODE mainNode = (ADI_A2B_NODE) null;
      // Maps node ID to name. The main node is keyed nID - 1 and each sub node by its own nID, so
      // with a main nID of 0 the main node lands on -1, the ID that streams use for it.
      Dictionary<int, string> nodeNames = new Dictionary<int, string>();
      if (StreamList == null)
        return;
      for (int index = 0; index < (ushort) A2BGraph.Count; ++index)
      {
        if (A2BGraph[index] is ADI_A2B_NODE && ((ADI_A2B_NODE) A2BGraph[index]).eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE)
        {
          mainNodeIndices[(int) mainNodeCount] = (uint) index;
          ++mainNodeCount;
        }
      }
      // Only the first main node found in graph order is processed.
      if (mainNodeCount > (byte) 1)
        mainNodeCount = (byte) 1;
      if (mainNodeCount == (byte) 0)
        return;
      for (int mainIndex = 0; mainIndex < (int) mainNodeCount; ++mainIndex)
      {
        uint graphIndex = mainNodeIndices[mainIndex];
        mainNode = (ADI_A2B_NODE) A2BGraph[(int) graphIndex];
        nodeNames.Add((int) mainNode.nID - 1, mainNode.Policy.NodeName);
        // Lists are cleared before being refilled, so repeated calls do not pile up duplicate
        // stream references.
        mainNode.SourceStreamList.Clear();
        mainNode.SinkStreamList.Clear();
        // Sub node IDs are probed as main nID + 0 up to count - 1. An ID the lookup cannot find
        // gets no name entry, and a stream naming it then throws at the name lookup below.
        for (int subIndex = 0; subIndex < (int) mainNode.nNumSubNodesContdToMainNode; ++subIndex)
        {
          ushort subNodeID = (ushort) ((uint) mainNode.nID + (uint) (ushort) subIndex);
          int nodeIndx;
          if (GraphUtility.adi_a2b_getSubNodeIndex(A2BGraph, subNodeID, out nodeIndx))
          {
            ADI_A2B_NODE subNode = (ADI_A2B_NODE) A2BGraph[nodeIndx];
            nodeNames.Add((int) subNode.nID, subNode.Policy.NodeName);
            subNode.SourceStreamList.Clear();
            subNode.SinkStreamList.Clear();
          }
        }
      }
      for (int streamIndex = 0; streamIndex < StreamList.Count; ++streamIndex)
      {
        if (StreamList[streamIndex].StreamSourceNodeID == -1)
        {
          mainNode.SourceStreamList.Add(StreamList[streamIndex]);
        }
        else
        {
          int nodeIndx;
          // A non-negative source ID is masked to its low byte and added to the main nID. For
          // example, main nID 0 and source 1 give sub node ID 1, whose SourceStreamList gets the
          // stream. A sub node missing from the graph is skipped silently.
          if (GraphUtility.adi_a2b_getSubNodeIndex(A2BGraph, (ushort) ((uint) mainNode.nID + (uint) (ushort) ((uint) StreamList[streamIndex].StreamSourceNodeID & (uint) byte.MaxValue)), out nodeIndx))
            ((ADI_A2B_NODE) A2BGraph[nodeIndx]).SourceStreamList.Add(StreamList[streamIndex]);
        }
        // The name lookup uses the unmasked ID, so it throws for an ID with no map entry even when
        // the list step above was skipped.
        StreamList[streamIndex].StreamSource = nodeNames[StreamList[streamIndex].StreamSourceNodeID];
        // A null DestNode is always replaced with an empty map; an existing one is emptied only
        // when bClrDstNodes is set.
        if (StreamList[streamIndex].DestNode != null)
        {
          if (bClrDstNodes)
            StreamList[streamIndex].DestNode.Clear();
        }
        else
          StreamList[streamIndex].DestNode = new Dictionary<string, int>();
        for (int destIndex = 0; destIndex < StreamList[streamIndex].DestID.Count; ++destIndex)
        {
          // The stream joins a sink list once per listed destination ID, so a repeated ID adds it
          // twice.
          if (StreamList[streamIndex].DestID[destIndex] == -1)
          {
            mainNode.SinkStreamList.Add(StreamList[streamIndex]);
          }
          else
          {
            int nodeIndx;
            if (GraphUtility.adi_a2b_getSubNodeIndex(A2BGraph, (ushort) ((uint) mainNode.nID + (uint) (ushort) ((uint) StreamList[streamIndex].DestID[destIndex] & (uint) byte.MaxValue)), out nodeIndx))
              ((ADI_A2B_NODE) A2BGraph[nodeIndx]).SinkStreamList.Add(StreamList[streamIndex]);
          }
          // Names are added only when the map was cleared above, which keeps DestNode a name-to-ID
          // mirror of DestID. A duplicate destination ID makes Add throw.
          if (bClrDstNodes)
          {
            string key = nodeNames[StreamList[streamIndex].DestID[destIndex]];
            StreamList[streamIndex].DestNode.Add(key, StreamList[streamIndex].DestID[destIndex]);
          }
        }
      }
    }

    /// <summary>
    /// Resets every node's tunnel data, then assigns roles. Listed members become ACTIVE, and nodes
    /// lying between a tunnel's lowest and highest member that belong to no tunnel become PASSIVE.
    /// The reset runs even when tunnelList is null.
    /// </summary>
    public static void GraphUpdateFromTunnelInfo(
      ref List<ADI_A2B_TUNNEL_STREAM> tunnelList,
      ref ArrayList A2BGraph,
      bool bAutoSlotCalc)
    {
      uint[] mainNodeIndices = new uint[4];
      int mainNodes = SharedGraphUtility.getAlltheMainNodes(A2BGraph, ref mainNodeIndices);
      ADI_A2B_NODE mainNode = (ADI_A2B_NODE) null;
      Dictionary<int, string> nodeNames = new Dictionary<int, string>();
      // Only the first index reported by getAlltheMainNodes is used.
      if (mainNodes > 1)
        mainNodes = 1;
      if (mainNodes == 0)
        return;
      for (int mainIndex = 0; mainIndex < mainNodes; ++mainIndex)
      {
        uint graphIndex = mainNodeIndices[mainIndex];
        mainNode = (ADI_A2B_NODE) A2BGraph[(int) graphIndex];
        // The main node is keyed nID - 1, matching the -1 member ID checked further down.
        nodeNames.Add((int) mainNode.nID - 1, mainNode.Policy.NodeName);
        mainNode.TunnelInfo.tunnelstream = (ADI_A2B_TUNNEL_STREAM) null;
        mainNode.TunnelInfo.role = ADI_A2B_TUNNEL_PARICIPENT.NON_PARTICIPATION;
        mainNode.TunnelInfo.dwnstreamLeak.Clear();
        mainNode.TunnelInfo.UpstreamLeak.Clear();
        // The four data-tunnel registers are zeroed only when automatic slot calculation is
        // requested; otherwise their current values are kept.
        if (bAutoSlotCalc)
        {
          mainNode.oProperties.nDataTunlRegister.nREG_A2B_DTSLOTS = (byte) 0;
          mainNode.oProperties.nDataTunlRegister.nREG_A2B_DTCFG = (byte) 0;
          mainNode.oProperties.nDataTunlRegister.nREG_A2B_DTDNOFFS = (byte) 0;
          mainNode.oProperties.nDataTunlRegister.nREG_A2B_DTUPOFFS = (byte) 0;
        }
        for (int subIndex = 0; subIndex < (int) mainNode.nNumSubNodesContdToMainNode; ++subIndex)
        {
          ushort subNodeID = (ushort) ((uint) mainNode.nID + (uint) (ushort) subIndex);
          int nodeIndx;
          if (GraphUtility.adi_a2b_getSubNodeIndex(A2BGraph, subNodeID, out nodeIndx))
          {
            ADI_A2B_NODE subNode = (ADI_A2B_NODE) A2BGraph[nodeIndx];
            if (bAutoSlotCalc)
            {
              subNode.oProperties.nDataTunlRegister.nREG_A2B_DTSLOTS = (byte) 0;
              subNode.oProperties.nDataTunlRegister.nREG_A2B_DTCFG = (byte) 0;
              subNode.oProperties.nDataTunlRegister.nREG_A2B_DTDNOFFS = (byte) 0;
              subNode.oProperties.nDataTunlRegister.nREG_A2B_DTUPOFFS = (byte) 0;
            }
            nodeNames.Add((int) subNode.nID, subNode.Policy.NodeName);
            subNode.TunnelInfo.tunnelstream = (ADI_A2B_TUNNEL_STREAM) null;
            subNode.TunnelInfo.role = ADI_A2B_TUNNEL_PARICIPENT.NON_PARTICIPATION;
            subNode.TunnelInfo.dwnstreamLeak.Clear();
            subNode.TunnelInfo.UpstreamLeak.Clear();
          }
        }
      }
      if (tunnelList == null)
        return;
      for (int tunnelIndex = 0; tunnelIndex < tunnelList.Count; ++tunnelIndex)
      {
        // memberNode is rebuilt from memberNodeID on every call.
        if (tunnelList[tunnelIndex].memberNode != null)
          tunnelList[tunnelIndex].memberNode.Clear();
        else
          tunnelList[tunnelIndex].memberNode = new Dictionary<string, int>();
        if (tunnelList[tunnelIndex].memberNodeID.Count != 0)
        {
          // Sorting is in place, so memberNodeID stays sorted, and memberNode is filled in
          // ascending ID order.
          tunnelList[tunnelIndex].memberNodeID.Sort();
          // Walks every ID from the lowest to the highest member, inclusive. For members {-1, 2},
          // -1 makes the main node ACTIVE, 0 and 1 become PASSIVE if no tunnel lists them, and 2
          // becomes ACTIVE.
          for (int memberID = tunnelList[tunnelIndex].memberNodeID.First<int>(); memberID <= tunnelList[tunnelIndex].memberNodeID.Last<int>(); ++memberID)
          {
            // schedule ends up false for every tunnel that has at least one member.
            tunnelList[tunnelIndex].schedule = false;
            if (tunnelList[tunnelIndex].memberNodeID.Contains(memberID) && memberID == -1)
            {
              mainNode.TunnelInfo.tunnelstream = tunnelList[tunnelIndex];
              mainNode.TunnelInfo.role = ADI_A2B_TUNNEL_PARICIPENT.ACTIVE;
              string key = nodeNames[memberID];
              tunnelList[tunnelIndex].memberNode.Add(key, memberID);
            }
            else if (tunnelList[tunnelIndex].memberNodeID.Contains(memberID))
            {
              ushort subNodeID = (ushort) ((uint) mainNode.nID + (uint) (ushort) memberID);
              // The returned node is used without a null check, so each member ID must name an
              // existing sub node.
              ADI_A2B_NODE subNode = GraphUtility.adi_a2bGetNode(A2BGraph, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, subNodeID);
              subNode.TunnelInfo.tunnelstream = tunnelList[tunnelIndex];
              subNode.TunnelInfo.role = ADI_A2B_TUNNEL_PARICIPENT.ACTIVE;
              string key = nodeNames[memberID];
              tunnelList[tunnelIndex].memberNode.Add(key, memberID);
            }
            else
            {
              // A gap ID is checked against all tunnels, this one included, so a node that belongs
              // to any tunnel is not made PASSIVE here. When gaps of two tunnels overlap on a
              // non-member, the later tunnel wins.
              bool isMemberElsewhere = false;
              for (int otherIndex = 0; otherIndex < tunnelList.Count; ++otherIndex)
              {
                if (tunnelList[otherIndex].memberNodeID.Contains(memberID))
                  isMemberElsewhere = true;
              }
              if (!isMemberElsewhere)
              {
                ushort subNodeID = (ushort) ((uint) mainNode.nID + (uint) (ushort) memberID);
                ADI_A2B_NODE subNode = GraphUtility.adi_a2bGetNode(A2BGraph, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, subNodeID);
                subNode.TunnelInfo.tunnelstream = tunnelList[tunnelIndex];
                subNode.TunnelInfo.role = ADI_A2B_TUNNEL_PARICIPENT.PASSIVE;
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Turns the names stored on streams and tunnels back into node IDs and removes tunnels whose
    /// names no longer resolve to the same IDs. Every node name needs at least six characters, and
    /// no two keys, short forms included, may coincide, because Substring and Dictionary.Add throw
    /// otherwise.
    /// </summary>
    public static void StreamGraphSync(
      ref List<ADI_A2B_STREAM> StreamList,
      ref ArrayList A2BGraph,
      ref List<ADI_A2B_TUNNEL_STREAM> tunnelList)
    {
      byte mainNodeCount = 0;
      uint[] mainNodeIndices = new uint[4];
      // Name-to-ID map. Each node goes in under its full name and under a short form: the name's
      // first six characters plus "Main", or plus "Sub" and the nID, as in prefix + "Sub2" for nID
      // 2.
      Dictionary<string, int> nodeIDs = new Dictionary<string, int>();
      if (StreamList == null)
        return;
      for (int index = 0; index < (ushort) A2BGraph.Count; ++index)
      {
        if (A2BGraph[index] is ADI_A2B_NODE && ((ADI_A2B_NODE) A2BGraph[index]).eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE)
        {
          mainNodeIndices[(int) mainNodeCount] = (uint) index;
          ++mainNodeCount;
        }
      }
      if (mainNodeCount > (byte) 1)
        mainNodeCount = (byte) 1;
      if (mainNodeCount == (byte) 0)
        return;
      for (int mainIndex = 0; mainIndex < (int) mainNodeCount; ++mainIndex)
      {
        uint graphIndex = mainNodeIndices[mainIndex];
        ADI_A2B_NODE mainNode = (ADI_A2B_NODE) A2BGraph[(int) graphIndex];
        nodeIDs.Add(mainNode.Policy.NodeName, (int) mainNode.nID - 1);
        nodeIDs.Add(mainNode.Policy.NodeName.Substring(0, 6) + "Main", (int) mainNode.nID - 1);
        for (int subIndex = 0; subIndex < (int) mainNode.nNumSubNodesContdToMainNode; ++subIndex)
        {
          ushort subNodeID = (ushort) ((uint) mainNode.nID + (uint) (ushort) subIndex);
          int nodeIndx;
          if (GraphUtility.adi_a2b_getSubNodeIndex(A2BGraph, subNodeID, out nodeIndx))
          {
            ADI_A2B_NODE subNode = (ADI_A2B_NODE) A2BGraph[nodeIndx];
            nodeIDs.Add(subNode.Policy.NodeName, (int) subNode.nID);
            nodeIDs.Add(subNode.Policy.NodeName.Substring(0, 6) + "Sub" + subNode.nID.ToString(), (int) subNode.nID);
          }
        }
      }
      for (int streamIndex = 0; streamIndex < StreamList.Count; ++streamIndex)
      {
        // Streams with no source name are left untouched.
        if (StreamList[streamIndex].StreamSource != null)
        {
          StreamList[streamIndex].DestID.Clear();
          if (nodeIDs.ContainsKey(StreamList[streamIndex].StreamSource))
            StreamList[streamIndex].StreamSourceNodeID = nodeIDs[StreamList[streamIndex].StreamSource];
          else
          {
            // For an unknown source, the stream is reset to the main-node ID and to the first key
            // the map enumerates. continue then skips the destination rebuild, which leaves DestID
            // empty.
            StreamList[streamIndex].StreamSourceNodeID = -1;
            StreamList[streamIndex].StreamSource = nodeIDs.ElementAt<KeyValuePair<string, int>>(0).Key;
            continue;
          }
          // Destination names missing from the map are dropped from DestID but stay in DestNode.
          List<string> destNames = new List<string>((IEnumerable<string>) StreamList[streamIndex].DestNode.Keys);
          for (int destIndex = 0; destIndex < destNames.Count; ++destIndex)
          {
            if (nodeIDs.ContainsKey(destNames[destIndex]))
              StreamList[streamIndex].DestID.Add(nodeIDs[destNames[destIndex]]);
          }
        }
      }
      if (tunnelList == null)
        return;
      GraphUtility.InvalidTunnelFilter invalidTunnels = new GraphUtility.InvalidTunnelFilter();
      invalidTunnels.Tunnels = new List<ADI_A2B_TUNNEL_STREAM>();
      for (int tunnelIndex = 0; tunnelIndex < tunnelList.Count; ++tunnelIndex)
      {
        // Tunnels without member IDs are neither checked nor removed.
        if (tunnelList[tunnelIndex].memberNodeID.Count >= 1)
        {
          // Names and IDs are compared by position. The positions correspond when memberNode was
          // filled by GraphUpdateFromTunnelInfo, which adds names in the order of the sorted IDs.
          // For example, names [A, B] with IDs [-1, 1] stay valid only while A still maps to -1
          // and B to 1.
          List<string> memberNames = new List<string>((IEnumerable<string>) tunnelList[tunnelIndex].memberNode.Keys);
          for (int memberIndex = 0; memberIndex < memberNames.Count; ++memberIndex)
          {
            if (nodeIDs.ContainsKey(memberNames[memberIndex]))
            {
              if (nodeIDs[memberNames[memberIndex]] != tunnelList[tunnelIndex].memberNodeID[memberIndex])
              {
                invalidTunnels.Tunnels.Add(tunnelList[tunnelIndex]);
                break;
              }
            }
            else
            {
              // An unknown name marks the tunnel without leaving the loop, so one tunnel can be
              // collected more than once.
              invalidTunnels.Tunnels.Add(tunnelList[tunnelIndex]);
            }
          }
          // A tunnel with IDs but no names has its IDs cleared rather than being collected.
          if (tunnelList[tunnelIndex].memberNode.Count == 0 && tunnelList[tunnelIndex].memberNodeID.Count != 0)
            tunnelList[tunnelIndex].memberNodeID.Clear();
        }
      }
      // Removal is decided by the filter's IsInvalid predicate over the collected Tunnels list,
      // and tunnelList is changed in place.
      tunnelList.RemoveAll(new Predicate<ADI_A2B_TUNNEL_STREAM>(invalidTunnels.IsInvalid));
    }

    /// <summary>
    /// Returns the upstream width for the first ADI_A2B_NODE among the graph's first 24 entries.
    /// SLOTFMT bits 6..4 give a size code and bit 7 a format flag. Codes 0 to 6 give 8, 12, 16, 20,
    /// 24, 28 or 32 plus one, except that with bit 7 set code 4 gives 30 and code 6 gives 39. Code
    /// 7, a null graph, no node entry or any exception yields 24.
    /// </summary>
    public static int GetUpStreamDataWidth(ArrayList A2BGraph)
    {
      int width = 24;
      try
      {
        if (A2BGraph != null)
        {
          for (int index = 0; index < 24; ++index)
          {
            if (index < A2BGraph.Count && A2BGraph[index] is ADI_A2B_NODE)
            {
              ADI_A2B_NODE node = (ADI_A2B_NODE) A2BGraph[index];
              // For example, SLOTFMT 0x40 gives (0x40 & 112) >> 4 = 4 and a width of 25, while
              // 0xC0 gives code 4 with the flag set, and so 30.
              ushort slotSize = (ushort) (((int) node.oProperties.nCTLRegister.nREG_A2B_SLOTFMT & 112) >> 4);
              bool formatBitClear = ((int) node.oProperties.nCTLRegister.nREG_A2B_SLOTFMT & 128) == 0;
              if (slotSize == (ushort) 0)
              {
                width = 8;
                ++width;
              }
              else if (slotSize == (ushort) 1)
              {
                width = 12;
                ++width;
              }
              else if (slotSize == (ushort) 2)
              {
                width = 16;
                ++width;
              }
              else if (slotSize == (ushort) 3)
              {
                width = 20;
                ++width;
              }
              else if (slotSize == (ushort) 4)
              {
                width = 24;
                if (formatBitClear)
                  ++width;
                else
                  width += 6;
              }
              else if (slotSize == (ushort) 5)
              {
                width = 28;
                ++width;
              }
              else if (slotSize == (ushort) 6)
              {
                width = 32;
                if (formatBitClear)
                  ++width;
                else
                  width += 7;
              }
              // Returns on the first node found; later entries are never examined.
              return width;
            }
          }
        }
      }
      catch
      {
      }
      return width;
    }

    /// <summary>
    /// Downstream counterpart of GetUpStreamDataWidth, using the same table but taking the size
    /// code from SLOTFMT bits 2..0 and the format flag from bit 3.
    /// </summary>
    public static int GetDwnStreamDataWidth(ArrayList A2BGraph)
    {
      int width = 24;
      try
      {
        if (A2BGraph != null)
        {
          for (int index = 0; index < 24; ++index)
          {
            if (index < A2BGraph.Count && A2BGraph[index] is ADI_A2B_NODE)
            {
              ADI_A2B_NODE node = (ADI_A2B_NODE) A2BGraph[index];
              // For example, SLOTFMT 0x06 gives code 6 with bit 3 clear, and so 33, while 0x0E
              // sets bit 3 and gives 39.
              ushort slotSize = (ushort) ((uint) node.oProperties.nCTLRegister.nREG_A2B_SLOTFMT & 7U);
              bool formatBitClear = ((int) node.oProperties.nCTLRegister.nREG_A2B_SLOTFMT & 8) == 0;
              if (slotSize == (ushort) 0)
              {
                width = 8;
                ++width;
              }
              else if (slotSize == (ushort) 1)
              {
                width = 12;
                ++width;
              }
              else if (slotSize == (ushort) 2)
              {
                width = 16;
                ++width;
              }
              else if (slotSize == (ushort) 3)
              {
                width = 20;
                ++width;
              }
              else if (slotSize == (ushort) 4)
              {
                width = 24;
                if (formatBitClear)
                  ++width;
                else
                  width += 6;
              }
              else if (slotSize == (ushort) 5)
              {
                width = 28;
                ++width;
              }
              else if (slotSize == (ushort) 6)
              {
                width = 32;
                if (formatBitClear)
                  ++width;
                else
                  width += 7;
              }
              return width;
            }
          }
        }
      }
      catch
      {
      }
      // Reached with 24 when the graph is null, holds no node entry in its first 24 entries, or an
      // exception was swallowed.
      return width;
    }
  }
}
