using System.ComponentModel;
using Newtonsoft.Json;

namespace DortaTor.A2bSdk.Api
{
    /// <summary>
    /// Slot width, sink and change notification of a stream as A2bChain and StreamPropertyHelper
    /// use them. Each property carries a Description like the others, which UpdatePropByAttr reads
    /// on every property it scans.
    /// </summary>
    public partial class ADI_A2B_STREAM
    {
        /// <summary>
        /// Width in bits of the bus slot the stream needs: its sample width rounded up to the next
        /// slot size the bus offers (8, 12, 16, 20, 24, 28 or 32 bits). For example, 18 gives 20.
        /// </summary>
        [JsonIgnore]
        [Description("Slot Requirement")]
        public int SlotReq
        {
            get { return nWidth <= 8 ? 8 : ((nWidth + 3) / 4) * 4; }
        }

        /// <summary>
        /// The destination node IDs, comma separated, so that two streams to the same nodes compare
        /// equal (the counterpart of StreamSource).
        /// </summary>
        [JsonIgnore]
        [Description("Stream Sink")]
        public string StreamSink
        {
            get { return string.Join(",", DestID); }
        }

        internal void AddPropertyChangedHandler(PropertyChangedEventHandler handler)
        {
            PropertyChanged += handler;
        }

        internal void RemovePropertyChangedHandler(PropertyChangedEventHandler handler)
        {
            PropertyChanged -= handler;
        }
    }
}
