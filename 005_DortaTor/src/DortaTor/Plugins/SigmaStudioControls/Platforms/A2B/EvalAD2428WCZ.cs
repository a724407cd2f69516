using System;
using System.Linq;
using System.Windows;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2428WCZInternals;
using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.SigmaStudioControls.Properties;

namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B
{
    // The transceiver plug-ins (referenced for AssignTabInfo) declare the namespace DortaTor.Plugins.Resources, which
    // would otherwise hide this assembly's own table.
    using Resources = DortaTor.Plugins.SigmaStudioControls.Properties.Resources;

    /// <summary>
    /// Compact panel for this board. It shows only the node discovery status and sends nothing back
    /// to the host.
    /// </summary>
    public sealed class EvalAD2428WCZ : BaseSigmaStudioControl
    {
        private Minimized _view;
        private string _uid;

        public EvalAD2428WCZ()
        {
            _view = new Minimized();
        }

        public override string Name => Resources.EVAL_AD2428_NAME;

        public override Version VersionNumber => new Version(1, 0, 0, 0);

        public override object GetView(string theme)
        {
            return _view;
        }

        public override string Uid { get => _uid; set => _uid = value; }

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);

            // The block runs only when at least one new property belongs to this control. Once it
            // runs, only the NODE_STATUS entries owned by this control are applied.
            if (args.NewProperties.Any(c => c.OwnerUid == Uid))
            {
                foreach (var prop in args.NewProperties)
                {
                    if (prop.Name == Resources.NODE_STATUS && prop.OwnerUid == Uid)
                    {
                        // A value that is not a NodeDiscoveryStatus is set as null rather than
                        // throwing.
                        _view.ViewModel.nodeStatus = prop.Value as NodeDiscoveryStatus;
                    }
                }
            }

            // Updated properties are applied after new ones, so in a batch holding both, the
            // updated status wins.
            if (args.UpdatedProperties.Any(c => c.OwnerUid == Uid))
            {
                foreach (var prop in args.UpdatedProperties)
                {
                    if (prop.Name == Resources.NODE_STATUS && prop.OwnerUid == Uid)
                    {
                        _view.ViewModel.nodeStatus = prop.Value as NodeDiscoveryStatus;
                    }
                }
            }
        }
    }
}
