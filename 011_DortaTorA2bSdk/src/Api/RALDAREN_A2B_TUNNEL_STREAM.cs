/*
 * Holds one tunnel stream's settings: name, id, slot counts, member nodes, color, offsets and a
 * schedule flag. It can also copy itself without sharing member collections, and can replace a
 * null name or null collections with empty ones. The constructor and InitializeNullMembers leave
 * the same non-null starting name and collections.
 */
using System.Collections.Generic;
using System.Drawing;

namespace DortaTor.A2bSdk.Api
{
    public class ADI_A2B_TUNNEL_STREAM
    {
        public string tunnelName { get; set; }
        public int tunnelID { get; set; }
        public int numDwnSlots;
        public int numUpSlots;
        public List<int> memberNodeID;
        public Dictionary<string, int> memberNode;
        public Color tunnelColor;
        public int upOffset;
        public int dwnOffset;
        public bool schedule;

        /// <summary>
        /// The slot counts and offsets are not set here and keep their default of zero.
        /// </summary>
        public ADI_A2B_TUNNEL_STREAM()
        {
            memberNodeID = new List<int>();
            memberNode = new Dictionary<string, int>();
            tunnelName = "";
            tunnelColor = Color.Transparent;
            schedule = false;
        }

        public ADI_A2B_TUNNEL_STREAM DeepCopy()
        {
            // MemberwiseClone copies the value fields; memberNodeID gets a fresh list, which is
            // empty when the source list is null, and memberNode a fresh dictionary.
            var other = (ADI_A2B_TUNNEL_STREAM)this.MemberwiseClone();
            if (memberNodeID == null)
            {
                other.memberNodeID = new List<int>();
            }
            else
            {
                other.memberNodeID = new List<int>(this.memberNodeID);
            }
            // When memberNode is null, the copy keeps the null from MemberwiseClone rather than
            // getting a dictionary.
            if (memberNode != null)
            {
                other.memberNode = new Dictionary<string, int>(this.memberNode);
            }
            return other;
        }
        /// <summary>
        /// Only null members are replaced, so existing lists, dictionaries and names keep their
        /// contents; the value-type fields never need filling.
        /// </summary>
        public void InitializeNullMembers()
        {
            if (memberNodeID == null)
            {
                memberNodeID = new List<int>();
            }
            if (memberNode == null)
            {
                memberNode = new Dictionary<string, int>();
            }
            if (tunnelName == null)
            {
                tunnelName = string.Empty;
            }
        }

    }
}
