using System;

namespace DortaTor.A2bSdk.Api
{
    /// <summary>
    /// Network discovery summary. The constructor sets nothing, so IssueDetail starts null and must
    /// be checked before it is dereferenced. NumDiscSubNodes and IssueReportedNodeId start at 0.
    /// </summary>
    public class NwDiscvryStatus
    {
        /// <summary>
        /// Number of nodes discovered by the Primary.
        /// </summary>
        public int NumDiscSubNodes {get; set;}

        /// <summary>
        /// Flag indicating if there is any node Attribute failure or device specific failure during the Network discovery.
        /// </summary>
        public bool HasAnyFailure { get; set; }

        /// <summary>
        /// Indicates the Node index for which the failure is indicated in "Nodes with failure".
        /// </summary>
        public int IssueReportedNodeId { get; set; }

        /// <summary>
        /// Node Discovery Status which gives the information regarding the node discovery.
        /// </summary>
        public NodeDiscoveryStatus IssueDetail { get; set; }

        public NwDiscvryStatus()
        {

        }

    }
}
