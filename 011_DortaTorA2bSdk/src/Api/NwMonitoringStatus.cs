namespace DortaTor.A2bSdk.Api
{
    /// <summary>
    /// IssueReportNode, FaultIntrType and NumberOfNodesDiscovered use -1 as "none". Note that
    /// FaultIntrType starts at 0 after construction and becomes -1 only after
    /// UpdateMonitoringStatus.
    /// </summary>
    public class NwMonitoringStatus
    {
        /// <summary>
        /// Flag indicating whether there has been any post discovery issue reported.
        /// </summary>
        public bool PostDiscIssueFound {get;set;}

        /// <summary>
        /// Indicated the type of Issue triggered as Post Discovery timelines.
        /// </summary>
        public A2bPostDiscFailureType PostDiscFailureType { get; set; }

        /// <summary>
        /// Indicates the Node index whic shows the Post Discovery issue.
        /// </summary>
        public int IssueReportNode { get; set; }

        /// <summary>
        /// Indicates if the node reporting the issue is localized.
        /// </summary>
        public bool PostDiscIssueLocalized { get; set; }

        /// <summary>
        /// Indicated which is the fault type - Node Failure or Link Failure.
        /// </summary>
        public int FaultIntrType { get; set; }

        /// <summary>
        /// Flag to indicate that re-discovery triggered.
        /// </summary>
        public bool ReDiscoveryTriggered { get; set; }


        public NwMonitoringStatus()
        {
            PostDiscIssueFound      = false;

            IssueReportNode         = -1;

            ReDiscoveryTriggered    = false;

            this.NumberOfNodesDiscovered = -1;
        }

        public int NumberOfNodesDiscovered { get; set; }

        /// <summary>
        /// Resets every field except PostDiscFailureType back to its "no issue" state before a new
        /// monitoring pass.
        /// </summary>
        internal void UpdateMonitoringStatus()
        {
            this.PostDiscIssueFound     = false;

            this.IssueReportNode        = -1;

            this.ReDiscoveryTriggered   = false;

            this.PostDiscIssueLocalized = false;

            this.FaultIntrType          = -1;

            this.NumberOfNodesDiscovered= -1;
        }
    }
}
