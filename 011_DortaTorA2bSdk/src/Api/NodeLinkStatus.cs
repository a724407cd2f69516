/*
 * Plain holder pairing a node ID with a flag for whether its link is done; a new instance starts
 * at ID 0 and not done.
 */
namespace DortaTor.A2bSdk.Api
{
    public class NodeLinkStatus
    {
        private bool linkdone;
        private int nodeID;

        public bool LinkDone
        {
            get
            {
                return linkdone;
            }

            set
            {
                linkdone = value;
            }
        }

        public int NodeID
        {
            get
            {
                return nodeID;
            }

            set
            {
                nodeID = value;
            }
        }
    }
}
