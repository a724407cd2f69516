/*
 * Adapts a minimized WPF control for an optical A2B node to the plugin property system, in one
 * direction only. Configure copies incoming "nodeStatus" values owned by this control's Uid into
 * the view model. No handler is attached to the view model, so changes made in the view are never
 * reported back as plugin updates.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DortaTor.A2bSdk.Api;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.TypeDefinitions.Controls;

namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B
{
    public sealed class OptoAD242x : BaseSigmaStudioControl
    {
        private OptoAD242xInternals.Minimized _minControl;
        private string _uid;

        public OptoAD242x()
        {
            _minControl = new OptoAD242xInternals.Minimized();
        }

        public override string Name
        {
            get
            {
                return "OptoAD242x";
            }
        }

        public override Version VersionNumber
        {
            get
            {
                return new Version(1, 0, 0, 0);
            }
        }

        /// <summary>
        /// The theme is ignored, and every call returns the same control instance that was created
        /// in the constructor.
        /// </summary>
        public override object GetView(string theme)
        {
            return _minControl;
        }

        public override string Uid { get => _uid; set => _uid = value; }

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);

            // A batch is applied only if at least one of its properties belongs to this control's
            // Uid; once it qualifies, only the nodeStatus owned by this Uid is applied.
            if (args.NewProperties.Any(c => (c.OwnerUid == Uid)))
            {                
                // The loop walks the whole batch, so the owner check is repeated below for each
                // property.
                foreach (PluginProperty property in args.NewProperties)
                {
                    if (property.Name == "nodeStatus" && property.OwnerUid == Uid)
                    {
                        // A value that is not a NodeDiscoveryStatus becomes null here instead of
                        // throwing.
                        _minControl.ViewModel.nodeStatus = property.Value as NodeDiscoveryStatus;
                    }
                }
            }

            if (args.UpdatedProperties.Any(c => (c.OwnerUid == Uid)))
            {
                foreach (PluginProperty property in args.UpdatedProperties)
                {
                    if (property.Name == "nodeStatus" && property.OwnerUid == Uid)
                    {
                        // When a batch holds several owned "nodeStatus" entries, the last one
                        // wins.
                        _minControl.ViewModel.nodeStatus = property.Value as NodeDiscoveryStatus;
                    }
                }
            }
        }
    }
}
