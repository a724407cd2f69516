using DortaTor.Plugins.Channels;
using DortaTor.TypeDefinitions.Plugins;
using System;

namespace DortaTor.Plugins.Transceivers.SubNode
{
    #region Current Version

    /// <summary>
    /// Summary description for AD243xSubNode
    /// </summary>
    public class AD243xSubNode : BaseAD243xSubNode
    {
        /// <summary>
        /// Initializes a new instance of the AD243xSubNode class.
        /// </summary>
        public AD243xSubNode()
            : base()
        { }

        /// <summary>
        /// Gets the VersionNumber property. Version of the instantiated plugin.
        /// </summary>
        public override Version VersionNumber
        {
            get
            {
                // A fresh Version object is returned on each read, so callers cannot alter a
                // shared value.
                return new Version(1, 0, 0, 0);
            }
        }

        /// <summary>
        /// Gets the ChannelName property. The plugin names of the A2B channel
        /// </summary>
        protected override String ChannelName
        {
            get
            {
                // A new channel instance is built on every read so the name comes from the channel
                // plugin's own registration, and this sub-node stays paired with the current A2B
                // channel rather than a hard-coded string.
                return PluginHelper.RegisterName(new A2BChannel());
            }
        }

        /// <summary>
        /// Gets the UpgradeType property. The plugin upgrade type.
        /// </summary>
        public override EPluginUpgradeType UpgradeType
        {
            get
            {
                // The current version reports a minor upgrade.
                return EPluginUpgradeType.Minor;
            }
        }
    }
    #endregion

    #region Version 2.0.0.0

    /// <summary>
    /// Summary description for AD243xSubNode_V2_0_0_0
    /// </summary>
    public class AD243xSubNode_V2_0_0_0 : BaseAD243xSubNode
    {
        /// <summary>
        /// Initializes a new instance of the AD243xSubNode_V2_0_0_0 class.
        /// </summary>
        public AD243xSubNode_V2_0_0_0()
            : base()
        { }

        /// <summary>
        /// Gets the VersionNumber property. Version of the instantiated plugin.
        /// </summary>
        public override Version VersionNumber
        {
            get
            {
                return new Version(2, 0, 0, 0);
            }
        }

        /// <summary>
        /// Gets the ChannelName property. The plugin names of the A2B channel
        /// </summary>
        protected override String ChannelName
        {
            get
            {
                return PluginHelper.RegisterName(new A2BChannel_V2_0_0_0());
            }
        }

        /// <summary>
        /// Gets the UpgradeType property. The plugin upgrade type.
        /// </summary>
        public override EPluginUpgradeType UpgradeType
        {
            get
            {
                return EPluginUpgradeType.NoChange;
            }
        }
    }
    #endregion
}
