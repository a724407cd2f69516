using System;

using DortaTor.A2bSdk.Api;

using DortaTor.Plugins.Channels;

using DortaTor.TypeDefinitions;

using DortaTor.TypeDefinitions.CodeGenerator;
using DortaTor.TypeDefinitions.Plugins;

namespace DortaTor.Plugins.Transceivers.Main
{
    public class AD232xMain_V2_0_0_0 : BaseAD232xMain
    {
        public AD232xMain_V2_0_0_0() : base()
        {
        }

        public override Version VersionNumber => new Version(2, 0, 0, 0);

        protected override string ChannelName => PluginHelper.RegisterName(new A2BChannel_V2_0_0_0());

        /// <summary>
        /// None means there is no upgrade path defined from this version.
        /// </summary>
        public override EPluginUpgradeType UpgradeType => EPluginUpgradeType.None;
    }
}
