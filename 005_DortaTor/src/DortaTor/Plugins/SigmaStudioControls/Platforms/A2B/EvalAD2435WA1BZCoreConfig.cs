/*
 * Provides the full-size configuration control for its board around a single Maximized view.
 * GetView hands back that same instance regardless of theme, and Name and VersionNumber are fixed
 * values.
 */
using System;
using System.Windows;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2435WA1BZInternals;
using DortaTor.Plugins.SigmaStudioControls.Properties;

namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B
{
    // The transceiver plug-ins (referenced for AssignTabInfo) declare the namespace DortaTor.Plugins.Resources, which
    // would otherwise hide this assembly's own table.
    using Resources = DortaTor.Plugins.SigmaStudioControls.Properties.Resources;

    public sealed class EvalAD2435WA1BZCoreConfig : BaseSigmaStudioControl
    {
        private Maximized _view;
        private string _uid;

        /// <summary>
        /// Creating the view here means one instance serves every GetView call.
        /// </summary>
        public EvalAD2435WA1BZCoreConfig()
        {
            _view = new Maximized();
        }

        public override string Name => Resources.EVAL_AD2435_CONFIG_NAME;

        public override Version VersionNumber => new Version(1, 0, 0, 0);

        /// <summary>
        /// Passes straight to the base class; the view receives no property values from here.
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
