using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2437B1NZInternals;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;

using System;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Controls;

namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B
{
    /// <summary>
    /// Controls for the A2B EvalAD2437B1NZ using Minimized view.
    /// </summary>
    public sealed class EvalAD2437B1NZ : BaseSigmaStudioControl
    {
        /// <summary>
        /// Created once in the constructor and returned by every GetView call, so all callers share
        /// one view instance.
        /// </summary>
        private Minimized _cpuModuleControl;
        // Property that returns name of the UI Control.
#pragma warning disable CS1591
        public override string Name => "DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2437B1NZ";

        // Version number of the A2B Sample Plugin
        public override Version VersionNumber { get => new Version(1, 0, 0, 0); }

        /// <summary>
        /// The theme argument is ignored; the same minimized view is returned for any theme.
        /// </summary>
        public override object GetView(string theme)
        {
            return this._cpuModuleControl;
        }

        public EvalAD2437B1NZ() : base()
        {
            this._cpuModuleControl = new Minimized();
        }
        private string _myViewUid;
        public override string Uid { get => _myViewUid; set => _myViewUid = value; }

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
            // The loop only runs if at least one property belongs to this control, and only
            // properties named nodeStatus that this control owns are applied.
            if (args.NewProperties.Any(c => c.OwnerUid == this.Uid))
            {

                foreach (var pluginProperty in args.NewProperties)
                {
                    if (pluginProperty.Name == "nodeStatus" && pluginProperty.OwnerUid == this.Uid)
                    {
                        // A value that is not a NodeDiscoveryStatus becomes null through the "as"
                        // cast.
                        this._cpuModuleControl.ViewModel.nodeStatus = pluginProperty.Value as NodeDiscoveryStatus;
                    }
                }
            }
            // Updated properties are handled after new ones, so the updated value wins within one
            // batch.
            if (args.UpdatedProperties.Any(c => c.OwnerUid == this.Uid))
            {
                foreach (var pluginProperty in args.UpdatedProperties)
                {
                    if (pluginProperty.Name == "nodeStatus" && pluginProperty.OwnerUid == this.Uid)
                    {
                        this._cpuModuleControl.ViewModel.nodeStatus = pluginProperty.Value as NodeDiscoveryStatus;
                    }

                }
            }
        }
    }
}
