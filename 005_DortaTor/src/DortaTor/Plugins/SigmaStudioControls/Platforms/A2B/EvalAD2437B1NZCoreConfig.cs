/*
 * Wraps a maximized view as a plugin control. The view is built in the constructor and returned by
 * every GetView call. Configure only calls the base class, so no incoming property is written into
 * the view here.
 */
using DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2437B1NZInternals;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;


using DortaTor.TypeDefinitions.Plugins;
using Newtonsoft.Json;
using System;


namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B
{
    /// <summary>
    /// Core configuration control for the A2B EvalAD2437B1NZ using maximized view.
    /// </summary>

    public sealed class EvalAD2437B1NZCoreConfig : BaseSigmaStudioControl
    {
        /// <summary>
        /// A single instance whichever theme GetView is given.
        /// </summary>
        private Maximized _cpuModuleControlMax;
        public override string Name => "DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2437B1NZCoreConfig";

        // Version number of the A2B Sample Plugin
        public override Version VersionNumber { get => new Version(1, 0, 0, 0); }

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
        }
        public override object GetView(string theme)
        {
            return this._cpuModuleControlMax;
        }

        public EvalAD2437B1NZCoreConfig() : base()
        {
            this._cpuModuleControlMax = new Maximized();
        }
        private string _myViewUid;
        /// <summary>
        /// Null until it is assigned; only stored and returned in this class.
        /// </summary>
        public override string Uid { get => _myViewUid; set => _myViewUid = value; }
    }
}
