using DortaTor.Plugins.Channels;
using System;
using DortaTor.TypeDefinitions.Plugins;

namespace DortaTor.Plugins.Transceivers.Main
{
    /// <summary>
    /// This class is responsible for the AD243x.
    /// </summary>
    public class AD243xMain : BaseAD243xMain
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AD243xMain"/> class.
        /// </summary>
        public AD243xMain()
        {
        }

        /// <summary>
        /// Gets the version number.
        /// </summary>
        /// <value>
        /// The version number.
        /// </value>
        public override Version VersionNumber => new Version(1, 0, 0, 0);

        /// <summary>
        /// Gets the name of the channel.
        /// </summary>
        /// <value>
        /// The name of the channel.
        /// </value>
        protected override string ChannelName => PluginHelper.RegisterName(new A2BChannel());

        /// <summary>
        /// Gets the type of the upgrade.
        /// </summary>
        /// <value>
        /// The type of the upgrade.
        /// </value>
        public override EPluginUpgradeType UpgradeType => EPluginUpgradeType.AvailableButOptional;
    }
}
