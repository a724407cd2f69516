using System.Collections.Generic;
using System.Linq;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;

namespace DortaTor.Tests.Ui
{
    // Takes a screen's place on the host (no WPF): it sends what a control's code sends (an intra-plug-in
    // message or a forwarded view-model change) and keeps the properties the host hands the control, as
    // the control's Configure sees them.
    internal sealed class ScreenProbe : BaseSigmaStudioControl
    {
        public List<PluginProperty> Received { get; } = new List<PluginProperty>();

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
            Received.AddRange(args.NewProperties.Concat(args.UpdatedProperties));
        }

        public void Send(string key, object value)
        {
            NotifyIntraPlugInMessage(new IntraPluginMessageEventArgs(key, value));
        }

        // A view-model change as the controls forward it: only under a name the plug-in published (the
        // control holds it), as an updated property of the control's Uid. False when the name is not held.
        public bool Set(string name, object value)
        {
            var held = _pluginProperties.SingleOrDefault(p => p.Name == name);
            if (held == null)
            {
                return false;
            }

            var args = new PluginPropertyChangedEventArgs();
            args.UpdatedProperties.Add(new PluginProperty { Name = held.Name, Value = value, OwnerUid = Uid });
            NotifyPropertyChanged(args);
            return true;
        }

        public object Last(string name)
        {
            return Received.Last(p => p.Name == name).Value;
        }
    }
}
