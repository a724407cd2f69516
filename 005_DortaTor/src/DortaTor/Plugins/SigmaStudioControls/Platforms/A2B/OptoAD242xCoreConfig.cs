/*
 * Wraps a larger WPF view of the same device as a plugin control that copies no properties into
 * its view. Configure only hands the arguments to the base class. GetView ignores the theme and
 * returns the one view built in the constructor, so every caller shares that instance.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;

namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B
{
    public sealed class OptoAD242xCoreConfig : BaseSigmaStudioControl
    {
        private OptoAD242xInternals.Maximized _maxControl;
        private string _uid;

        public OptoAD242xCoreConfig()
        {
            _maxControl = new OptoAD242xInternals.Maximized();
        }

        public override string Name
        {
            get
            {
                return "OptoAD242xCoreConfig";
            }
        }

        public override System.Version VersionNumber
        {
            get
            {
                return new System.Version(1, 0, 0, 0);
            }
        }

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
        }

        public override object GetView(string theme)
        {
            return _maxControl;
        }

        public override string Uid { get => _uid; set => _uid = value; }
    }
}
