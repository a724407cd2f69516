using System;
using System.Collections.Generic;
using DortaTor.A2bSdk.Api;


namespace DortaTor.A2bSdk.RegModel
{
    /// <summary>
    /// Settings and results for one target: network policy, monitoring status, connected devices
    /// and programming options.
    /// </summary>
    public partial class ADI_A2B_TARGET_PROPERTIES
    {
        /// <summary>
        /// A2b network policy
        /// </summary>
        public A2bNwPolicy            NwPolicy;

        /// <summary>
        /// network status
        /// </summary>
        public NwMonitoringStatus     NwMonitorStat;

        public String sDeviceName;

        /// <summary>
        /// Same device name; the BCF writer reads it under this spelling.
        /// </summary>
        public String sDevicename { get => sDeviceName; set => sDeviceName = value; }

        public byte BddOptions;

        public bool bisEval;

        public bool bisGenConfig;

        /// <summary>
        /// target is configured remotely (host without direct access to the bus)
        /// </summary>
        public bool RemoteConfig;

        /// <summary>
        /// skip peripheral configuration during discovery
        /// </summary>
        public bool SkipPeripheralConfig;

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
            sDeviceName = "";
            BddOptions = 0;
            bisEval = false;
            bisGenConfig = false;
        }
    }
}
