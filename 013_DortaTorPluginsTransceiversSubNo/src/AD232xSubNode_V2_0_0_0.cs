using DortaTor.Plugins.Channels;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.Plugins;
using System;

namespace DortaTor.Plugins.Transceivers.SubNode
{
    public class AD232xSubNode_V2_0_0_0 : BaseAD232xSubNode
    {
        public AD232xSubNode_V2_0_0_0() : base()
        {
        }
        public override Version VersionNumber => new Version(2, 0, 0, 0);

        /// <summary>
        /// Fills the A2B pin's channel name that the base class leaves to the specific transceiver.
        /// </summary>
        protected override string ChannelName => PluginHelper.RegisterName(new A2BChannel_V2_0_0_0());

        public override EPluginUpgradeType UpgradeType => EPluginUpgradeType.eUpgradeDown;
    }

}
