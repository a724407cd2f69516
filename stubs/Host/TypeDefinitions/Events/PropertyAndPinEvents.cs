// Stand-in for the host program: the change sets it passes between plug-ins, their controls and itself.
using System;
using System.Collections.Generic;
using DortaTor.TypeDefinitions.Plugins;

namespace DortaTor.TypeDefinitions.Events
{
    public class PluginPropertyChangedEventArgs : EventArgs
    {
        public ICollection<PluginProperty> NewProperties { get; set; } = new List<PluginProperty>();

        public ICollection<PluginProperty> UpdatedProperties { get; set; } = new List<PluginProperty>();

        public ICollection<PluginProperty> DeletedProperties { get; set; } = new List<PluginProperty>();
    }

    public class PinChangedEventArgs : EventArgs
    {
        public ICollection<PinDefinition> NewPins { get; set; } = new List<PinDefinition>();

        public ICollection<PinDefinition> DeletedPins { get; set; } = new List<PinDefinition>();

        public ICollection<PinDefinition> UpdatedPins { get; set; } = new List<PinDefinition>();
    }

    public class PluginChildChangedEventArgs : EventArgs
    {
        public ICollection<PluginChild> NewChildren { get; set; } = new List<PluginChild>();

        public ICollection<PluginChild> DeletedChildren { get; set; } = new List<PluginChild>();
    }
}
