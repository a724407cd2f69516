using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2435WJZInternals;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using System;

using System.Linq;

namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B
{
    /// <summary>
    /// Controls for the A2B EvalAD2435WJZ Using minimized view.
    /// </summary>
    public sealed class EvalAD2435WJZ : BaseSigmaStudioControl
    {
        /// <summary>
        /// Created once in the constructor and returned by every GetView call, so all callers share
        /// one view instance.
        /// </summary>
        private Minimized _cpuModuleControl;
        // Property that returns name of the UI Control.
#pragma warning disable CS1591
        public override string Name => "DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2435WJZ";

        // Version number of the A2B Sample Plugin
        public override Version VersionNumber { get => new Version(1, 0, 0, 0); }

        /// <summary>
        /// The theme argument is ignored; the same minimized view is returned for any theme.
        /// </summary>
        public override object GetView(string theme)
        {
            return this._cpuModuleControl;
        }

        public EvalAD2435WJZ() : base()
        {
            this._cpuModuleControl = new Minimized();
        }
        private string _myViewUid;
        public override string Uid { get => _myViewUid; set => _myViewUid = value; }

        /// <summary>
        /// Configure of the AD2435_JZ control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            // Base handling runs first so the base class sees the properties before this control
            // reads them.
            base.Configure(sender, args);

            // The loop only runs if at least one new property belongs to this control, and once it
            // runs, only properties owned by this control whose name matches are applied.
            if (args.NewProperties.Any(c => c.OwnerUid == this.Uid))
            {

                foreach (var pluginProperty in args.NewProperties)
                {
                    if (pluginProperty.OwnerUid == this.Uid && pluginProperty.Name == "nodeStatus")
                    {
                        // A value that is not a NodeDiscoveryStatus becomes null through the "as"
                        // cast and clears the status instead of throwing.
                        this._cpuModuleControl.ViewModel.nodeStatus = pluginProperty.Value as NodeDiscoveryStatus;
                    }
                }
            }
            // Updated properties are handled after new ones, so if a batch carries both, the
            // updated value is the one left in place.
            if (args.UpdatedProperties.Any(c => c.OwnerUid == this.Uid))
            {
                foreach (var pluginProperty in args.UpdatedProperties)
                {
                    if (pluginProperty.OwnerUid == this.Uid && pluginProperty.Name == "nodeStatus")
                    {
                        this._cpuModuleControl.ViewModel.nodeStatus = pluginProperty.Value as NodeDiscoveryStatus;
                    }

                }
            }
        }
    }
}
