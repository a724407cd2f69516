/*
 * Groups streams six ways, by role (Source, Sink, Pass) and direction (Up, Down), each in a
 * StreamList that holds its streams, a string-to-int slot dictionary and a StreamListpopulator
 * carrying the two labels. NodeLevelTunnelInfo bundles a node-level tunnel record with three text
 * fields. The constructors create every member empty, except BwInfoView, which they leave unset.
 */
using System.Collections.Generic;

namespace DortaTor.A2bSdk.Api
{
    public class StreamAggregator
    {
        public StreamList SrcStreamListUp;
        public StreamList SrcStreamListDown;
        public StreamList SinkStreamListUp;
        public StreamList SinkStreamListDown;
        public StreamList PassStreamListUp;
        public StreamList PassStreamListDown;
        public NodeLevelTunnelInfo NodeTunnelInfo;
        private NodeBwInfo bwInfoView;
        /// <summary>
        /// Each list gets its role and direction strings, which its StreamHelper stores as Status
        /// and Direction.
        /// </summary>
        public StreamAggregator()
        {

            
            SrcStreamListUp = new StreamList("Source", "Up");
            SrcStreamListDown = new StreamList("Source", "Down");


            SinkStreamListUp = new StreamList("Sink", "Up");
            SinkStreamListDown = new StreamList("Sink", "Down");

            
            PassStreamListUp = new StreamList("Pass", "Up");
            PassStreamListDown = new StreamList("Pass", "Down");

            NodeTunnelInfo = new NodeLevelTunnelInfo();
        }
        /// <summary>
        /// The constructor never assigns this, so it stays null until set.
        /// </summary>
        public NodeBwInfo BwInfoView { get => bwInfoView; set => bwInfoView = value; }
    }

    public class StreamList
    {
        public Dictionary<string, int> busSlotInfo;

        public StreamListpopulator StreamHelper { get => streamHelper; set => streamHelper = value; }
        public List<ADI_A2B_STREAM> Stream { get => stream; set => stream = value; }

        private StreamListpopulator streamHelper;
        private List<ADI_A2B_STREAM> stream;
        public StreamList(string streamstatus,string streamdirection)
        {
            // Stream and busSlotInfo start empty; the helper only records the two labels.
            Stream = new List<ADI_A2B_STREAM>();
            busSlotInfo = new Dictionary<string, int>();
            StreamHelper = new StreamListpopulator(streamstatus, streamdirection);
        }
    }
    public class StreamListpopulator
    {
        public StreamListpopulator(string streamstatus,string streamdirection)
        {
            Status = streamstatus;
            Direction = streamdirection;
        }

        private string status;
        private string direction;

        public string Status { get => status; set => status = value; }
        public string Direction { get => direction; set => direction = value; }
    } 


    public class NodeLevelTunnelInfo
    {
        public ADI_A2B_NODELVL_TUNNEL_INFO tunnelInfo;
        public string DownstreamSlotsInfo; 
        public string UpstreamSlotsInfo;
        public string TunnelPosition;
        /// <summary>
        /// All three text fields start as empty strings rather than null, and tunnelInfo comes with
        /// empty leak lists.
        /// </summary>
        public NodeLevelTunnelInfo()
        {
            tunnelInfo = new ADI_A2B_NODELVL_TUNNEL_INFO();
            DownstreamSlotsInfo = "";
            UpstreamSlotsInfo = "";
            TunnelPosition = "";
        }
    }
}
