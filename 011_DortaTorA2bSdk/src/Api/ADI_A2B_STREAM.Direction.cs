using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;

namespace DortaTor.A2bSdk.Api
{
    /// <summary>
    /// Direction and slot counts of a stream as the slot calculation (GraphUtility) reads them.
    /// A stream runs downstream when the main node (-1) sends it or any destination lies further
    /// from the main node than the source; otherwise it runs upstream. Derived on each read, so
    /// they are not serialized. Each carries a Description like the other properties, which
    /// UpdatePropByAttr reads on every property it scans.
    /// </summary>
    public partial class ADI_A2B_STREAM
    {
        [JsonIgnore]
        [Description("Transfer Type")]
        public A2BDataDirection TransferType
        {
            get { return (StreamSourceNodeID == -1 || DestID.Any(t => t > StreamSourceNodeID)) ? A2BDataDirection.Downsteam : A2BDataDirection.UpStream; }
        }

        [JsonIgnore]
        [Description("Data Flow")]
        public A2BDataDirection eDataFlow
        {
            get { return TransferType; }
        }

        /// <summary>
        /// Slots the stream takes on the bus.
        /// </summary>
        [JsonIgnore]
        [Description("Number Of Slot")]
        public int NumberOfSlot
        {
            get { return nNumSlots; }
        }

        [JsonIgnore]
        [Description("Downstream Slots")]
        public int numDwnSlots
        {
            get { return TransferType == A2BDataDirection.Downsteam ? nNumSlots : 0; }
        }

        [JsonIgnore]
        [Description("Upstream Slots")]
        public int numUpSlots
        {
            get { return TransferType == A2BDataDirection.UpStream ? nNumSlots : 0; }
        }
    }
}
