using System;
using System.Collections.Generic;
using System.Linq;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;

namespace DortaTor.Start
{
    /// <summary>
    /// A plug-in's window as the host attaches it (no WPF here): it forwards a change of its view model as
    /// the controls do, under a name the plug-in published, and keeps what the plug-in publishes back.
    /// </summary>
    internal sealed class View : BaseSigmaStudioControl
    {
        private readonly List<PluginProperty> published = new List<PluginProperty>();

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
            if (sender is BasePlugin)
            {
                published.AddRange(args.NewProperties.Concat(args.UpdatedProperties));
            }
        }

        /// <summary>Forwards a view-model change to the plug-in, as an updated property of its Uid.</summary>
        public void Set(string name, object value)
        {
            if (_pluginProperties.All(p => p.Name != name))
            {
                throw new ArgumentException("The plug-in " + Uid + " published no property " + name + " for its window to set.");
            }

            var args = new PluginPropertyChangedEventArgs();
            args.UpdatedProperties.Add(new PluginProperty { Name = name, Value = value, OwnerUid = Uid });
            NotifyPropertyChanged(args);
        }

        /// <summary>The values the plug-in published under the name since <paramref name="from"/> (see <see cref="Count"/>).</summary>
        public IEnumerable<T> Published<T>(string name, int from = 0)
        {
            return published.Skip(from).Where(p => p.Name == name).Select(p => p.Value).OfType<T>().ToList();
        }

        /// <summary>How many properties the plug-in has published to the window.</summary>
        public int Count => published.Count;
    }
}
