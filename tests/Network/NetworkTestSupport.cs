using System.Linq;
using DortaTor.A2bSdk.Api.SingleMain;
using DortaTor.TypeDefinitions.Dom.SsprjDom;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Hosting;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.Utilities;

namespace DortaTor.Tests.Network
{
    /// <summary>A node board of the schematic: the network reads only its Uid and the names of its pins.</summary>
    public sealed class NodeBoard : BasePlatform
    {
    }

    /// <summary>
    /// A chain's channel: it carries the chain's links and, asked for its chain id, answers with its
    /// name and its SDK client, as the chains answer the network.
    /// </summary>
    public sealed class ChainChannel : BaseChannel
    {
        public A2bSdkClient Client { get; set; }

        public override void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args)
        {
            if (Client == null || !args.Messages.Any(m => m.Name == InterPlugInMessageEvents.EEPROMChainIdSend))
            {
                return;
            }

            var answer = new InterPlugInMessageEventArgs();
            var coreId = new InterPlugInMessage { Name = "A2bCoreIdResponse", Direction = EInterPlugInMessageDirection.Send };
            coreId.MessageInfo.Add(InterPlugInMessageEvents.EEPROMChainName, Uid);
            answer.Messages.Add(coreId);
            var chain = new InterPlugInMessage { Name = A2bSubordinateCoreNumberResponse.MessageName, Direction = EInterPlugInMessageDirection.Send };
            chain.MessageInfo.Add(InterPlugInMessageEvents.EEPROMChainName, Uid);
            chain.MessageInfo.Add("A2bToSubordinateNumber", Client);
            answer.Messages.Add(chain);
            NotifyInterPlugInMessage(answer);
        }
    }

    internal static class NetworkTestSupport
    {
        public static IShapeModel Shape(this PluginHost host, string uid)
        {
            return host.Diagram.GetShapes().First(s => s.Uid == uid);
        }
    }
}
