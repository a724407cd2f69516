using System;
using System.Collections.Generic;
using System.Linq;
using DortaTor.A2bSdk.A2bCrossbar;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Api.SingleMain;
using DortaTor.A2bSdk.Extension.TrxInfo;
using DortaTor.Plugins.Transceivers.Main;
using DortaTor.Plugins.Transceivers.SubNode;
using DortaTor.Tests.Sdk;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Hosting;
using DortaTor.TypeDefinitions.Plugins;
using Xunit;
using static DortaTor.Tests.Sdk.StreamTestNetwork;
using ScreenConstants = DortaTor.Plugins.SigmaStudioControls.Constants;
using WidgetViewModel = DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD243xMainInternals.MinimizedViewModel;

namespace DortaTor.Tests.Ui
{
    [Collection(StreamTestNetwork.Collection)]
    public class AD243xScreenTests
    {
        // The node-status widget of the AD243x main (005 AD243xMinimized) is handed the node's variant and
        // sends the part chosen in its combo box (a part of the SDK's AD243x variant list) under the name
        // the node publishes it, "ProductVariant". Once loaded, the node keeps its I2C control pin only for
        // its I2C variants, so a part from the widget's list leaves it the general control pin.
        [Fact]
        public void ThePartChosenOnTheMainsWidgetDecidesItsControlPin()
        {
            var host = new PluginHost();
            var main = (BaseTransceiver)host.Create(typeof(AD243xMain_V2_0_0_0), "Main0");
            var widget = host.AttachControl(new ScreenProbe(), "Main0");
            var part = A2bSdkInfo.VariantInfo.VariantList[A2bSdkInfo.VariantInfo.AD243xBasePartName].First();

            // The widget sends and takes the variant under its view model's property name.
            Assert.Contains(widget.Received, p => p.Name == nameof(WidgetViewModel.ProductVariant));
            Assert.True(widget.Set(nameof(WidgetViewModel.ProductVariant), part));
            host.FinishUpdates();

            Assert.Contains(main.PinDefinitions, p => p.Name == "GeneralControl");
            Assert.DoesNotContain(main.PinDefinitions, p => p.Name == "DeviceGenericControl");
            Assert.Equal(false, main.PluginProperties.Single(p => p.Name == "I2C").Value);
        }

        // The AD243x sub node's window (005 AD243xMaximizedSubNodeUI) takes the node's link state as
        // "LinkStatus" once the channel has linked the node, and its stream tab asks for the node's
        // streams ("NodeStreamList", raised by BaseA2BViewModel.GetStreamInfo); the node answers with the
        // streams the SDK holds for it as "StreamAggregator", the name the window hands its stream and
        // crossbar tabs.
        [Fact]
        public void TheSubNodesWindowGetsItsLinkAndTheStreamsItTakesOffTheBus()
        {
            var (window, client) = Linked(typeof(AD243xSubNode_V2_0_0_0), "Sub0", 0);

            Assert.True(window.Set("NodeStreamList", 1));

            var link = Assert.IsType<NodeLinkStatus>(window.Last("LinkStatus"));
            Assert.True(link.LinkDone);
            Assert.Equal(0, link.NodeID);
            var streams = Assert.IsType<StreamAggregator>(window.Last("StreamAggregator"));
            var front = Assert.Single(streams.SinkStreamListDown.Stream);
            Assert.Equal("Front", front.StreamName);
            Assert.Equal(2, front.nNumCh);
        }

        // The crossbar tab (005 BusStreamView, in the AD243x main's window) asks for the crossbar
        // ("CrossbarMat", raised by BaseA2BViewModel.GetCrossBarInfo) and draws the map the node sends as
        // "CrossbarMap": each entry is a slot named by a one-letter direction and the slot number, the form
        // of the tab's own slot names (Constants.Up/Constants.Down + number), which it reads back with
        // Substring(0, 1) and Substring(1). The main puts the two downstream slots of "Front" on the bus
        // from its RX pin.
        [Fact]
        public void TheCrossbarTabGetsTheSlotsOnTheMainsPinsAsItReadsThem()
        {
            var (window, client) = Linked(typeof(AD243xMain_V2_0_0_0), "Main0", -1);
            for (int node = -1; node < 2; node++)
            {
                client.A2bRegSet(node, I2SGCFG, 0x02);
                client.A2bRegSet(node, I2SCFG, 0x11);
            }
            Assert.True(client.A2bCompileCrossbar());

            Assert.True(window.Set("CrossbarMat", 1));

            var map = Assert.IsType<A2BCrossBar>(window.Last("CrossbarMap")).UpdatedCrossBarMap;
            var slots = map["RXSDAT0"].Take(2).ToList();
            Assert.Equal(new[] { ScreenConstants.Down, ScreenConstants.Down }, slots.Select(s => s.Substring(0, 1)));
            Assert.Equal(new[] { 0, 1 }, slots.Select(s => int.Parse(s.Substring(1))));
        }

        // An AD243x node with its window on a chain of a main and two sub nodes, whose main sends two
        // downstream channels ("Front") to both sub nodes, linked as the given node by the channel's
        // messages after a discovery: the SDK client with the nodes it is meant for, then the node's link
        // state.
        private static (ScreenProbe, A2bSdkClient) Linked(Type type, string uid, int nodeId)
        {
            A2bSdkClient client = Build(2, ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2435);
            var host = new PluginHost();
            host.Create(type, uid);
            var window = host.AttachControl(new ScreenProbe(), uid);
            var sdkClient = new InterPlugInMessage { Name = "SetSdkClient", Direction = EInterPlugInMessageDirection.Out };
            sdkClient.MessageInfo.Add("SdkClient", client);
            var nodes = new InterPlugInMessage { Name = "YesNoResponse", Direction = EInterPlugInMessageDirection.In };
            nodes.MessageInfo.Add("YesNoResponse", new List<string> { uid });
            var linked = new InterPlugInMessage { Name = "ChannelLinked", Direction = EInterPlugInMessageDirection.Out };
            linked.MessageInfo.Add("LinkDone", true);
            linked.MessageInfo.Add(uid, nodeId);
            var sink = (IPluginHostSink)host;
            sink.InterPlugInMessage(null, new InterPlugInMessageEventArgs { SenderUid = "Ch1", Messages = { sdkClient, nodes } });
            sink.InterPlugInMessage(null, new InterPlugInMessageEventArgs { SenderUid = "Ch1", Messages = { linked } });
            client.A2bAddStream(Stream(client, "Front", -1, 2, 24, 0, 1));
            client.A2bAutoSlotCalc();
            return (window, client);
        }
    }
}
