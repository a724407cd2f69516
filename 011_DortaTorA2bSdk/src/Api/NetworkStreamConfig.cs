/*
 * Pairs a stream and an optional tunnel with a position and its own list of destination IDs,
 * taking private copies so later edits to the caller's objects do not reach this configuration.
 */
using System.Collections.Generic;

namespace DortaTor.A2bSdk.Api
{
    public class NetworkStreamConfig
    {
        private ADI_A2B_STREAM stream;
        private int position;
        private ADI_A2B_TUNNEL_STREAM tunnels;
        public List<int> DestID;

        public int Position { get { return position; } set { position = value; } }
        public ADI_A2B_STREAM Stream { get { return stream; } set { stream = value; } }
        public ADI_A2B_TUNNEL_STREAM Tunnels { get { return tunnels; } set { tunnels = value; } }

        public NetworkStreamConfig(int pos, ADI_A2B_STREAM stream, ADI_A2B_TUNNEL_STREAM tunnels = null)
        {
            DestID = new List<int>();
            Position = pos;
            // Null inputs stay null; DestID starts empty and is separate from Stream.DestID.
            Stream = stream?.DeepCopy();
            Tunnels = tunnels?.DeepCopy();
        }
    }
}
