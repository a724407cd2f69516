using System;


using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using DortaTor.A2bSdk.Api;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using DortaTor.Plugins.SigmaStudioControls.Platforms.A2BAnalyzer.AnalyzerPlatformInternals;

namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B
{
    /// <summary>
    /// Represents the UI SigmaStudio control that gets added to Graph Surface
    /// </summary>
    public sealed class AnalyzerPlatform242xCoreConfig : BaseSigmaStudioControl
    {
        /// <summary>
        /// The configuration view is created once and returned for every theme.
        /// </summary>
        Maximized maxView;
        private string _uid;

        /// <summary>
        /// initializes new instances of the AnalyzerPlatform242xCoreConfig class
        /// </summary>
        public AnalyzerPlatform242xCoreConfig()
        {
            maxView = new Maximized();
        }

        /// <summary>
        /// Name of the control
        /// </summary>
        public override string Name
        {
            // This short name is the identity the host sees, distinct from the 243 version.
            get { return "CoreConfigUI242"; }
        }

        /// <summary>
        /// version Number
        /// </summary>
        public override Version VersionNumber
        {
            get { return new Version(1, 0, 0, 0); }
        }

        public override void Configure(Object sender, PluginPropertyChangedEventArgs args)
        {
            // Only the base handles property changes; the empty view holds nothing to update.
            base.Configure(sender, args);
        }

        /// <summary>
        /// default SigmaStudio view
        /// </summary>
        /// <param name="theme">theme of the SigmaStudio IDE</param>
        /// <returns>FrameworkElement (Control) representing view</returns>
        public override object GetView(string theme)
        {
            // The theme is ignored; the same view instance is always returned.
            return this.maxView;
        }

        /// <summary>
        /// unique identifier within the design
        /// </summary>        
        public override string Uid
        {
            // The host assigns this identifier; the control only stores it.
            get { return _uid; }
            set { _uid = value; }
        }
    }
}
