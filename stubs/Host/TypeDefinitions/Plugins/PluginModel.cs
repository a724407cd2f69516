// Stand-in for the host program: the data a plug-in gives it (properties, pins, children) and the plug-in
// kinds it knows.
using System;
using System.Collections.Generic;
using DortaTor.TypeDefinitions.Channels;

namespace DortaTor.TypeDefinitions.Plugins
{
    public class PluginProperty
    {
        public string Name { get; set; }

        public object Value { get; set; }

        public string OwnerUid { get; set; }

        public EPluginPropertyType PropertyType { get; set; }

        public EPropertyUpdateDirection UpdateDirection { get; set; }

        public EPropertyUsage PropertyUsage { get; set; }

        // The choices a list property offers.
        public IEnumerable<object> ItemSource { get; set; }

        // The property's id, which is its name.
        public string UID => Name;

        public bool IsPluginProperty(string name)
        {
            return Name == name;
        }

        public static string CreatePropertyId(Type type)
        {
            return type.FullName;
        }

        public static string CreatePropertyId(Type type, EChannelDestination destination, EPinDirection direction)
        {
            return type.FullName + "." + destination + "." + direction;
        }
    }

    public class PinDefinition
    {
        public string Name { get; set; }

        public EPinType PinType { get; set; }

        public bool IsSource { get; set; }

        public bool IsTarget { get; set; }

        public bool IsEnabled { get; set; }

        public Position RelativePosition { get; set; }

        // The name of the channel that connects this pin (see PluginHelper.RegisterName).
        public string ChannelName { get; set; }

        // The plug-ins write both spellings; they are one value.
        public Type type { get; set; }

        public Type Type
        {
            get { return type; }
            set { type = value; }
        }

        public object DataType { get; set; }

        public object TransferFunction { get; set; }
    }

    public class PluginChild
    {
        // The type name of the plug-in to create.
        public string Name { get; set; }

        public Position Position { get; set; }

        // ITransceiver, IGenericDevice, IProcessor or IChannel.
        public Type Type { get; set; }

        // For channel children: the sibling indexes and pin names the channel joins.
        public int SourceIndex { get; set; }

        public string SourcePin { get; set; }

        public EPinType SourcePinType { get; set; }

        public int TargetIndex { get; set; }

        public string TargetPin { get; set; }

        public ICollection<PluginProperty> UpdatedChildProperties { get; set; } = new List<PluginProperty>();
    }

    public class PluginActionHandlerArgs : EventArgs
    {
    }

    public interface IPlugin
    {
    }

    public interface IDiagramPlugin
    {
    }

    public interface IChannel
    {
    }

    public interface ITransceiver
    {
    }

    public interface IGenericDevice
    {
    }

    public interface IProcessor
    {
    }

    public interface IPinReplacePlugin
    {
        IDictionary<string, string> PinReplacements { get; }

        IDictionary<string, string> PinReplacementSearches { get; }

        ICollection<PinDefinition> DeletedPins { get; }
    }

    public interface IYesNoPopupEventSource
    {
    }
}
