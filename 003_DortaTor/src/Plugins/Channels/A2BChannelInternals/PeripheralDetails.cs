/*
 * Describes one peripheral: identifiers, name, configuration, enabled and remote flags, position
 * index and property set.
 */
using DortaTor.A2bSdk.Api;

namespace DortaTor.Plugins.Channels.A2BChannelInternals
{
    internal class PeripheralDetails
    {
        public string Uid { get; set; }

        public string Name { get; set; }

        public bool IsConfigured { get; set; }

        public bool IsEnabled { get; set; }

        public bool IsRemote { get; set; }

        public int Index { get; set; }

        public PeriProp Properties { get; set; }

        /// <summary>
        /// IsEnabled and Index keep false and 0 until set; Properties starts as a new PeriProp.
        /// </summary>
        public PeripheralDetails(string uid, string name, bool isConfigured, bool isRemote)
        {
            Properties = new PeriProp();
            Uid = uid;
            Name = name;
            IsConfigured = isConfigured;
            IsRemote = isRemote;
        }
    }
}
