// Stand-in for the host program: its schematic model (shapes, links and channels) as plug-ins see it.
using System.Collections.Generic;
using DortaTor.TypeDefinitions.Plugins;

namespace DortaTor.TypeDefinitions.Dom.SsprjDom
{
    public interface IBaseShapeModel
    {
        string Uid { get; }

        IEnumerable<IShapeModel> GetShapes();
    }

    public interface IShapeModel : IBaseShapeModel
    {
        // The type name of the plug-in behind the shape.
        string InterfaceType { get; }

        string Label { get; }

        IEnumerable<PluginProperty> GetPluginProperties();
    }

    public interface ILinkModel
    {
        string Uid { get; set; }

        string SourceUid { get; set; }

        string SourcePinName { get; set; }

        string TargetUid { get; set; }

        string TargetPinName { get; set; }

        string LinkType { get; set; }
    }

    public interface IChannelModel
    {
        string Name { get; }

        string Uid { get; }

        // The Uids of the links the channel carries.
        IEnumerable<string> LinkReference { get; }
    }

    public interface ICommChannelModel : IChannelModel
    {
    }

    public interface ISystemShapeModel : IShapeModel
    {
        IEnumerable<ILinkModel> GetLinks();

        IEnumerable<IChannelModel> GetChannels();

        IEnumerable<ICommChannelModel> GetCommChannels();
    }
}

namespace DortaTor.TypeDefinitions.Dom.SsprjDom.Internals
{
    public class LinkModel : ILinkModel
    {
        public string Uid { get; set; }

        public string SourceUid { get; set; }

        public string SourcePinName { get; set; }

        public string TargetUid { get; set; }

        public string TargetPinName { get; set; }

        public string LinkType { get; set; }

        public ILinkModel Copy()
        {
            return (LinkModel)MemberwiseClone();
        }
    }
}
