using System;
using System.Collections.Generic;
using DortaTor.A2bSdk.Api;


namespace DortaTor.A2bSdk.RegModel
{
    /// <summary>
    /// Settings and results for one target: network policy, monitoring status, connected devices
    /// and programming options.
    /// </summary>
    public class ADI_A2B_TARGET_PROPERTIES
    {
        /// <summary>
        /// A2b network policy
        /// </summary>
        public A2bNwPolicy            NwPolicy;

        /// <summary>
        /// network status
        /// </summary>
        public NwMonitoringStatus     NwMonitorStat;

        internal String sTargetDetails;

        internal byte nTargetValue;

        internal bool bTargetFlag1;

        internal bool bTargetFlag2;

        /// <summary>
        /// A2B_OPCODE_TARGET_CONNECT command response
        /// </summary>
        public List<RALDAREN_A2B_CONNECTED_DEVICE> nConnectedTo;

        /// <summary>
        /// number of A2b connected devices
        /// </summary>
        public uint nConnectedToCount
        {
            // Reports the list's current count, and throws if nConnectedTo has been set to null.
            get
            {
                return (uint)nConnectedTo.Count;
            }
            set
            {
                // Assigning a count replaces the list with a new empty one of that capacity.
                // Existing entries are dropped and the count reads 0 afterwards.
                nConnectedTo = new List<RALDAREN_A2B_CONNECTED_DEVICE>((int)value);
            }
        }

        /// <summary>
        /// programming file
        /// </summary>
        public string sProgrammingFile;

        /// <summary>
        /// indication for programming during discovery
        /// </summary>
        public bool    bProgDuringDiscovery; 

        /// <summary>
        /// constructor of the target properties
        /// </summary>
        public ADI_A2B_TARGET_PROPERTIES()
        {
            NwPolicy = new A2bNwPolicy();
            NwMonitorStat = new NwMonitoringStatus();
            nConnectedTo = new List<RALDAREN_A2B_CONNECTED_DEVICE>();
            sProgrammingFile = "";
            bProgDuringDiscovery = false;
            sTargetDetails = "";
            nTargetValue = 0;
            bTargetFlag1 = false;
            bTargetFlag2 = false;
        }
    }
}
