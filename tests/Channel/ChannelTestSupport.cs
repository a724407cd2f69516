using System;
using System.Collections.Generic;
using System.Linq;
using A2bDevice;
using DortaTor.Plugins.Channels;
using DortaTor.Plugins.Transceivers.A2BTransceivers;
using DortaTor.Plugins.Transceivers.Main;
using DortaTor.Plugins.Transceivers.SubNode;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.CodeGenerator;
using DortaTor.TypeDefinitions.CodeGenerator.CompileResult;
using DortaTor.TypeDefinitions.Dom.SsprjDom;
using DortaTor.TypeDefinitions.Dom.SsprjDom.Internals;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Hosting;
using DortaTor.TypeDefinitions.Package;
using DortaTor.TypeDefinitions.Plugins;

namespace DortaTor.Tests.Channel
{
    /// <summary>
    /// A drawn A2B chain as the host hands it to the channel: a main node "Main" and sub nodes
    /// "Sub0", "Sub1", ... linked pin to pin ("Node:A2B"), each node a platform whose compile
    /// result holds its transceiver (and, on the main node, the host interface).
    /// </summary>
    internal sealed class DrawnChain
    {
        /// <param name="subNodes">Sub nodes drawn.</param>
        /// <param name="busSubNodes">Sub nodes on the (simulated) bus.</param>
        public DrawnChain(int subNodes, int busSubNodes)
        {
            Host = new PluginHost();
            Channel = (A2BChannel)Host.Create(typeof(A2BChannel), "Ch1");
            Nodes = new[] { "Main" }.Concat(Enumerable.Range(0, subNodes).Select(i => "Sub" + i)).ToList();
            Bus = new SimulatedBus(busSubNodes);
            Target = new SimulatedCommProvider(Bus);

            var links = new List<ILinkModel>();
            for (int i = 1; i < Nodes.Count; i++)
            {
                links.Add(new LinkModel
                {
                    Uid = "Link" + i,
                    SourceUid = Nodes[i - 1],
                    SourcePinName = Nodes[i - 1] + ":A2B",
                    TargetUid = Nodes[i],
                    TargetPinName = Nodes[i] + ":A2B"
                });
            }

            Host.SetProperty("Ch1", "LinkModelsFormA2BPlugin", links);

            // The nodes' transceiver plug-ins (AD232x, Uid "<node>_0").
            foreach (var node in Nodes)
            {
                Host.Create(node == "Main" ? typeof(AD232xMain_V2_0_0_0) : typeof(AD232xSubNode_V2_0_0_0), node + "_0");
            }
        }

        public BaseA2BTransceiver Transceiver(string node)
        {
            return (BaseA2BTransceiver)Host.Find(node + "_0");
        }

        public PluginHost Host { get; }

        public A2BChannel Channel { get; }

        public List<string> Nodes { get; }

        public SimulatedBus Bus { get; }

        public SimulatedCommProvider Target { get; }

        /// <summary>Peripheral results placed on a node (by node name), as a device compile result.</summary>
        public Dictionary<string, List<ICompileResult>> Devices { get; } = new Dictionary<string, List<ICompileResult>>();

        /// <summary>The scan of the drawn chain: the nodes in bus order and each node's link pin.</summary>
        public AdiError Scan()
        {
            var scan = new NetworkScanEventArgs { LinkStatus = true };
            foreach (var node in Nodes)
            {
                scan.OrderedDeviceList.Add(node);
                scan.PlatformChildrenList[node] = new Dictionary<string, Type> { { node + ":A2B", typeof(object) } };
            }

            return Channel.NetworkScanResult(scan);
        }

        /// <summary>Compiles the chain the way the host does: one platform result per node, then the channel.</summary>
        public ChannelCompileResult Compile()
        {
            var results = new List<ICompileResult>();
            foreach (var node in Nodes)
            {
                var platform = new PlatformCompileResult(node, node) { PluginName = "DortaTor.Plugins.Platforms." + node };
                var transceiver = new TransceiverCompileResult(node == "Main" ? "AD2428 Platform interface" : "AD2428", node + "_0")
                {
                    PluginName = "DortaTor.Plugins.Transceivers.AD2428Transceiver",
                    CommunicationProtocol = EPartProtocol.I2C
                };
                platform.SubCompileResults.Add(transceiver);
                if (Devices.TryGetValue(node, out var devices))
                {
                    devices.ForEach(platform.SubCompileResults.Add);
                }

                results.Add(platform);
            }

            var linkResults = new List<ILinkResult>();
            return Channel.Compile(linkResults, results, "Ch1", Channel.PluginProperties);
        }

        public AdiError Download()
        {
            return Channel.ProcessCompileResults(Target, Compile());
        }

        /// <summary>The drawn chain scanned, compiled and downloaded to the bus.</summary>
        public static DrawnChain Downloaded(int subNodes = 2)
        {
            var chain = new DrawnChain(subNodes, subNodes);
            chain.Scan();
            chain.Download();
            return chain;
        }
    }
}
