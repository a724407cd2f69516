/*
 * Plain settable data holders for a node's discovery state, register traffic, crossbar and
 * measurement state, discovery policy and stream policy. They have no behavior, and each list,
 * crossbar or string property stays null until a caller assigns it.
 */
using DortaTor.A2bSdk.A2bCrossbar;
using DortaTor.A2bSdk.Api;
using System.Collections.Generic;

namespace DortaTor.TypeDefinitions.Plugins
{
    // The node data a transceiver's view model holds. VMCommunicator names the properties it
    // dispatches, and some it sends, after these types and members (nameof).

    public class A2bNodeDiscoveryStatus
    {
        public bool NodeBringUpStatus { get; set; }
    }

    public class A2bNodeRegInfo
    {
        /// <summary>
        /// Register traffic is split across separate lists: RegValue and WriteRegValue pair
        /// addresses with values, while WriteRegAddress and ReadRegAddress carry addresses only.
        /// </summary>
        public List<RegAddrValPair> RegValue { get; set; }

        public List<RegAddrValPair> WriteRegValue { get; set; }

        public List<int> WriteRegAddress { get; set; }

        public bool WriteRegStatus { get; set; }

        public List<int> ReadRegAddress { get; set; }
    }

    public class A2bNodeMeasurementStats
    {
        public A2BCrossBar NodeCBstatus { get; set; }

        public string NodePartNum { get; set; }

        public bool TxPassCB_SlotConfigureStatus { get; set; }

        public bool RxCB_SlotConfigureStatus { get; set; }

        public bool ResetCBStatus { get; set; }

        public bool TxCB_SlotConfigureStatus { get; set; }
    }

    public class A2bNodeDiscoveryPolicy
    {
        public string TopologyType { get; set; }
    }

    public class A2bNodeStreamPolicy
    {
        public bool PassThroughSlotStatus { get; set; }
    }
}
