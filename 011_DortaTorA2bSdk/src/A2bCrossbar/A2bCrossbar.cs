using System;
using System.Collections.Generic;
using DortaTor.A2bSdk.Api;

namespace DortaTor.A2bSdk.A2bCrossbar
{
    [ObjectAttributes.ObjectName("A2B CrossBar")]
    public class A2BCrossBar
    {
        internal Dictionary<string, List<string>> CrossBarMap { get; set; } = new Dictionary<string, List<string>>();

        public Dictionary<string, List<string>> UpdatedCrossBarMap { get; set; } = new Dictionary<string, List<string>>();

        internal Dictionary<string, List<string>> RxPortPinMap { get; set; } = new Dictionary<string, List<string>>();

        public Dictionary<int, bool> RxMaskRegStatus { get; set; } = new Dictionary<int, bool>();

        internal uint DevicesConnectedCount { get; set; }

        internal bool Supported { get; set; } = true;

        /// <summary>
        /// Default limits are 32 nodes and 8 TDM slots per instance. Both can be set per instance.
        /// </summary>
        internal int MaximumNumberOfSupportedNodes { get; set; } = 32;

        internal int MaximumNumberOfTdmSlots { get; set; } = 8;

        internal bool SignalInjected { get; set; }
    }
}
