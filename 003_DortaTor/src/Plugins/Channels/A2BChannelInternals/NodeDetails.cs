/*
 * Holds one node's identifiers, numeric id and peripherals; the list starts empty, so callers can
 * add without a null check.
 */
using System.Collections.Generic;

namespace DortaTor.Plugins.Channels.A2BChannelInternals
{
    internal class NodeDetails
    {
        public string Uid { get; set; }

        public string NodeUid { get; set; }

        public List<PeripheralDetails> Peripherals { get; set; }

        public int NodeId { get; set; }

        public NodeDetails()
        {
            Peripherals = new List<PeripheralDetails>();
        }
    }
}
