using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Linq;


using DortaTor.A2bSdk.Api;

using Newtonsoft.Json;

namespace DortaTor.A2bSdk.Utility
{
    /// <summary>
    /// Provides API for converting Master/Slave Topology info to file for persistence and Reading from persisted file at later phase
    /// This API can be used for example to save configuration in evaluation phase, and later used in software
    /// CXML Export Support
    /// </summary>
    public static partial class ExportImportUtility
    {
        /// <summary>
        /// Writes one tunnel element per entry under BusDiscovery, in list order. An empty list
        /// adds nothing, and xmlDoc is only used to create elements.
        /// </summary>
        private static void PopulateConnectedCodecInfo(List<ADI_A2B_TUNNEL_STREAM> Tunnel_details, ref XmlDocument xmlDoc, XmlNode BusDiscovery)
        {
            for (int i = 0; i < Tunnel_details.Count; i++)
            {
                XmlElement Tunnel = xmlDoc.CreateElement("tunnel");
                BusDiscovery.AppendChild(Tunnel);
                Tunnel.SetAttribute("id", Tunnel_details[i].tunnelID.ToString());
                Tunnel.SetAttribute("name", Tunnel_details[i].tunnelName);
                Tunnel.SetAttribute("downslot", Tunnel_details[i].numDwnSlots.ToString());
                Tunnel.SetAttribute("upslot", Tunnel_details[i].numUpSlots.ToString());
                // The member count comes from memberNodeID, so memberNode must hold at least as
                // many keys or ElementAt throws.
                Tunnel.SetAttribute("numMembers", Tunnel_details[i].memberNodeID.Count.ToString());
                for (int j = 0; j < Tunnel_details[i].memberNodeID.Count; j++)
                {
                    // Name j is the j-th key in memberNode's enumeration order, paired with
                    // address j from memberNodeID; the two collections must list members in the
                    // same order.
                    string currentNodeAliasName = Tunnel_details[i].memberNode.Keys.ElementAt(j);
                    // Members become numbered attributes, e.g. three members give
                    // memberNodeName0..memberNodeName2 and memberNode0..memberNode2.
                    Tunnel.SetAttribute("memberNodeName" + j.ToString(), currentNodeAliasName);
                    Tunnel.SetAttribute("memberNode" + j.ToString(), Tunnel_details[i].memberNodeID[j].ToString());
                }
            }
        }
    }
}
