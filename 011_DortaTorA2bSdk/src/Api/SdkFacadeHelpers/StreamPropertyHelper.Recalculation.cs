using System;

namespace DortaTor.A2bSdk.Api.SdkFacadeHelpers
{
    /// <summary>
    /// Slot arithmetic of the current stream: a bus slot carries one channel sample per A2B
    /// superframe (48 kHz), so a channel sampled at a higher rate takes one slot per 48 kHz it
    /// needs (96 kHz two slots, 192 kHz four); a channel at 48 kHz or below takes one slot.
    /// </summary>
    public partial class StreamPropertyHelper
    {
        /// <summary>
        /// First bus slot of the current stream inside its TDM frame: the skipped channels,
        /// counted in slots at the stream's sample rate.
        /// </summary>
        internal int StartSlot { get; private set; }

        private int SlotsPerChannel
        {
            get { return Math.Max(1, (_oCurrentStream.SamplingRate + 47) / 48); }
        }

        /// <summary>
        /// Makes stream the current stream and gives it the fewest slots it can run on: one per
        /// channel.
        /// </summary>
        internal void RecalculateMinAllocationSlots(ADI_A2B_STREAM stream)
        {
            _oCurrentStream = stream;
            _oCurrentStream.nNumSlots = Math.Max(1, _oCurrentStream.nNumCh);
        }

        /// <summary>
        /// Keeps the channels to skip within the channel count.
        /// </summary>
        internal void RecalculateActualChannelAllocation()
        {
            ValidateChannelsToSkip();
        }

        /// <summary>
        /// Gives the current stream one slot per channel and per 48 kHz of its sample rate.
        /// </summary>
        internal void RecalculateActualSlotAllocation()
        {
            _oCurrentStream.nNumSlots = Math.Max(1, _oCurrentStream.nNumCh) * SlotsPerChannel;
        }

        /// <summary>
        /// Brings the derived values of the current stream in line with its channels and rate.
        /// </summary>
        internal void updateEquations()
        {
            RecalculateActualChannelAllocation();
            RecalculateActualSlotAllocation();
        }

        internal void CalculateStartSlotUsingSampleRate()
        {
            StartSlot = (int)_oCurrentStream.ChannelsToSkip * SlotsPerChannel;
        }
    }
}
