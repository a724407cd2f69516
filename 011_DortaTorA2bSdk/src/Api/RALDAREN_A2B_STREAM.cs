/*
 * Describes one stream on the bus: name, ID, sampling rate, channel counts, slot width, source
 * node and destination nodes. Each public property carries a Description that UpdatePropByAttr
 * uses to find and set it by display name. Changing nNumCh or ChannelsToSkip raises the internal
 * PropertyChanged event, and DeepCopy hands callers such as NetworkStreamConfig an instance with
 * its own destination list.
 */
using Newtonsoft.Json;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;

namespace DortaTor.A2bSdk.Api
{
    [JsonObject("A2B Stream")]
    public partial class ADI_A2B_STREAM
    {
        [Description("Name")]
        public string StreamName { get; set; }
        [Description("ID")]
        public int StreamID { get; set; }
        [Description("Sampling Rate")]
        public int SamplingRate { get; set; }
        /// <summary>
        /// number of channels per bus
        /// </summary>
        private int _nNumCh;
        [Description("Number of Channels")]
        public int nNumCh { get { return _nNumCh; } set { _nNumCh = value; RaisePropertyChanged("nNumCh");  } }
        private uint _ChannelsToSkip;
        [Description("Channels to skip")]
        public uint ChannelsToSkip { get { return _ChannelsToSkip; } set { _ChannelsToSkip = value; RaisePropertyChanged("ChannelsToSkip"); } }
        /// <summary>
        /// width of stream in slots
        /// </summary>
        [Description("Width")]
        public int nWidth { get; set; }

        public string StreamSource;

        /// <summary>
        /// Stream Source NodeID(aka Transmitter)
        /// </summary>
        [Description("Stream Source NodeID")]
        public int StreamSourceNodeID { get; set; }
        public Dictionary<string, int> DestNode;
        /// <summary>
        /// node numbers that are destined to receive this stream
        /// </summary>
        [Description("Destination ID")]
        public List<int> DestID { get; set; }
        public int nNumSlots;
        internal Color selectedColor = Color.Transparent;

        /// <summary>
        /// Event declaration
        /// </summary>
        internal event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Constructor
        /// </summary>
        public ADI_A2B_STREAM()
        {
            // Defaults are 2 slots, sampling rate 48, width 24, 2 channels, no skipped channels
            // and source node -1; backing fields are set directly, so no PropertyChanged fires
            // during construction.
            DestID = new List<int>();
            DestNode = new Dictionary<string, int>();
            StreamSource = "";
            nNumSlots = 2;
            SamplingRate = 48;
            nWidth = 24;
            _nNumCh = 2;
            _ChannelsToSkip = 0;
            StreamName = "";
            StreamSourceNodeID = -1;
            StreamID = 0;
            selectedColor = Color.Transparent;
        }
        /// <summary>
        /// UpdatePropByAttr
        /// </summary>
        public bool UpdatePropByAttr(string attribute, object val)
        {
            // First throws if no property has the given Description, and SetValue throws if val is
            // not the property's type, such as a long for an int property, so the result is always
            // true and failures arrive as exceptions. Every public property needs a Description,
            // because a null attribute throws here. Example: ("Sampling Rate", 44) sets
            // SamplingRate to 44.
            typeof(ADI_A2B_STREAM)
                .GetProperties()
                .First(x => x.GetCustomAttribute<DescriptionAttribute>().Description == attribute)
                .SetValue(this, val);
            return true;
        }
        /// <summary>
        /// DeepCopy
        /// </summary>
        public ADI_A2B_STREAM DeepCopy()
        {
            // MemberwiseClone copies value and string fields and also the PropertyChanged
            // handlers; DestID then gets its own list while DestNode starts as a new empty
            // dictionary.
            ADI_A2B_STREAM other = (ADI_A2B_STREAM)this.MemberwiseClone();

            other.DestID = new List<int>(this.DestID);
            other.DestNode = new Dictionary<string, int>();
            return other;
        }

        private void RaisePropertyChanged(string s)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(s));
        }
    }
}
