/*
 * Provides the full-size configuration control for its board by wrapping one Maximized view.
 * GetView ignores the theme and returns that view, and Name and VersionNumber are fixed values.
 */
using System;
using System.Windows;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2428WCZInternals;
using DortaTor.Plugins.SigmaStudioControls.Properties;

namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B
{
    // The transceiver plug-ins (referenced for AssignTabInfo) declare the namespace DortaTor.Plugins.Resources, which
    // would otherwise hide this assembly's own table.
    using Resources = DortaTor.Plugins.SigmaStudioControls.Properties.Resources;

    public sealed class EvalAD2428WCZCoreConfig : BaseSigmaStudioControl
    {
        private Maximized _view;
        private string _uid;

        /// <summary>
        /// Building the view here means every GetView call shares one instance and whatever state
        /// it holds.
        /// </summary>
        public EvalAD2428WCZCoreConfig()
        {
            _view = new Maximized();
        }

        public override string Name => Resources.EVAL_AD2428_CONFIG_NAME;

        public override Version VersionNumber => new Version(1, 0, 0, 0);

        /// <summary>
        /// Only forwards to the base class, so incoming properties never reach the view from here.
        /// </summary>
        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
        }

        public override object GetView(string theme)
        {
            return _view;
        }

        public override string Uid { get => _uid; set => _uid = value; }
    }
}
