using System.Linq;
using DortaTor.TypeDefinitions.Dom.SsprjDom;
using DortaTor.TypeDefinitions.Hosting;
using DortaTor.TypeDefinitions.Plugins;

namespace DortaTor.Tests.Network
{
    /// <summary>A node board of the schematic: the network reads only its Uid and the names of its pins.</summary>
    public sealed class NodeBoard : BasePlatform
    {
    }

    internal static class NetworkTestSupport
    {
        public static IShapeModel Shape(this PluginHost host, string uid)
        {
            return host.Diagram.GetShapes().First(s => s.Uid == uid);
        }
    }
}
