using System;
using System.Collections.Generic;

namespace DortaTor.A2bSdk.Api
{
    /// <summary>
    /// Per-node discovery result. A new instance reports not-discovered with an empty ErrIDInfo
    /// list, never null. FailureType and the integer codes keep their type defaults until set.
    /// </summary>
    public class NodeDiscoveryStatus
    {
        /// <summary>
        /// Indicates whether the Node is discovered and reported as Node Discovery Success.
        /// In case if the Node is not reported as Node Discovery Success, then need to check for the reason for failure in FaultIntrType field.
        /// </summary>
        public bool NodeDiscovered { get; set; }

        /// <summary>
        /// Indicates the interrupt which points to the reason for node discovery failure.
        /// Must be checked only if the NodeDiscovered is false.
        /// </summary>
        public int FaultIntrType { get; set; }

        /// <summary>
        /// Indicates the diagnosis failure code that is read from the Discovery Faults register. 
        /// This indicates the reason for diagnosis failure in case of Node Discovery Failure due to 
        /// Diagnosis issues.
        /// </summary>
        public int DiagnosisFailureCode { get; set; }

        /// <summary>
        /// Indicates the Error Code which identifies the reason for Node Discovery Failure.
        /// Possible enum values for Error Code are 
        /// Critical faults with Error IDs 3000 to 3999
        /// Element Faults with Error IDs 4000 to 4999
        /// otherwise Node responded discovery incorrectly is used to represent the following error conditions
        /// Incorrect Node responded for a Node Attribute command.
        /// Timeout for receiving a response for a Node Attribue command.
        /// Invalid payload received for a Node Attribute command, Discovery Fault code is treated as Invalid payload by default.
        /// Incorrect command response received for a Node Attribute Command.
        /// </summary>
        public List<Int32>  ErrIDInfo { get; set; }

        /// <summary>
        /// If there is any Node Attribute failure.
        /// </summary>
        public bool HasAnyFailure { get; set; }

        /// <summary>
        /// If failure is due to Diagnosis, this field rperesents the faults and mismatch register values.
        /// </summary>
        public NodeDiscoveryFailureType FailureType { get; set; }

        /// <summary>
        /// Indicates whether the Node is discovered and reported as Node Discovery Success.
        /// In case if the Node is not reported as Node Discovery Success, then need to check for the reason for failure.
        /// </summary>
        public bool ReadWriteEn
        {
            get;
            set;
        }

        public NodeDiscoveryStatus()
        {
            NodeDiscovered  = false;

            ErrIDInfo       = new List<int>();

            ReadWriteEn     = false;
        }
    }
}
