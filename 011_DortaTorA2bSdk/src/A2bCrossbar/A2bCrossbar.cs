using System;
using System.Collections.Generic;
using DortaTor.A2bSdk.Api;

namespace DortaTor.A2bSdk.A2bCrossbar
{
    [ObjectAttributes.ObjectName("A2B CrossBar")]
    public class A2BCrossBar
    {
        internal Dictionary<string, List<string>> TxCrosssBarMap { get; set; } = new Dictionary<string, List<string>>();

        public Dictionary<string, List<string>> UpdatedCrossBarMap { get; set; } = new Dictionary<string, List<string>>();

        internal Dictionary<string, List<string>> RxCrosssBarMap { get; set; } = new Dictionary<string, List<string>>();

        public Dictionary<int, bool> RxMaskRegStatus { get; set; } = new Dictionary<int, bool>();

        internal uint DevicesConnectedCount { get; set; }

        internal bool Supported { get; set; } = true;

        /// <summary>
        /// Default limits are the 32 Tx crossbar registers (TXXBAR0..31, one per serial data
        /// channel) and the 8 Rx mask registers (RXMASK0..7, 8 channels each). Both can be set per
        /// instance.
        /// </summary>
        internal int MaximumNumberOfSupportedNodes { get; set; } = 32;

        internal int MaximumNumberOfTdmSlots { get; set; } = 8;

        internal bool SignalInjected { get; set; }

        internal int NoOfSdataPinSupported()
        {
            return MaximumNumberOfSupportedNodes;
        }

        internal int NoOfCrossbarMaskRegister()
        {
            return MaximumNumberOfTdmSlots;
        }

        /// <summary>
        /// Marks whether the crossbar registers were programmed away from their defaults, so the
        /// mapping comes from the registers (RxCrosssBarMap) rather than the computed default.
        /// </summary>
        internal void SetGPIOXbarProgrammed(bool bProgrammed)
        {
            SignalInjected = bProgrammed;
        }

        internal bool IsRxMasterProgrammed()
        {
            return SignalInjected;
        }

        /// <summary>
        /// Cleared when a stream does not fit the TDM width of the pin being programmed.
        /// </summary>
        internal void SetCrossBarProgramming(bool bProgramming)
        {
            Supported = bProgramming;
        }
    }
}
