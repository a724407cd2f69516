using System.Collections.Generic;
using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.Transceivers.A2BTransceivers;
using DortaTor.Tests.Platforms;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using Xunit;
using BoardWidgetViewModel = DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2430WGZInternals.MinimizedViewModel;

namespace DortaTor.Tests.Ui
{
    public class NodeStatusTests
    {
        // When the channel reports a node linked ("ChannelLinked"), the node's windows and widgets get its
        // link and discovery status ("LinkStatus", "nodeStatus"), and so does the widget of the board the
        // node sits on (005 Eval* widgets compare "nodeStatus"): the node tells its board
        // ("NodeDiscoveryInfo"), which publishes the status.
        [Fact]
        public void ALinkedNodesStatusReachesItsWidgetsAndItsBoardsWidget()
        {
            var host = Boards.WithMainAndSubBoard();
            var node = host.ChildrenOf(Boards.Main).OfType<BaseA2BTransceiver>().Single();
            var nodeWidget = host.AttachControl(new ScreenProbe(), node.Uid);
            var boardWidget = host.AttachControl(new ScreenProbe(), Boards.Main);
            var linked = new InterPlugInMessage { Name = "ChannelLinked" };
            linked.MessageInfo.Add("LinkDone", false);
            linked.MessageInfo.Add(node.Uid, -1);

            ((IPluginHostSink)host).InterPlugInMessage(null, new InterPlugInMessageEventArgs { SenderUid = "Channel", Messages = { linked } });

            // The node's link status is read from the channel's entry under the node's Uid.
            var link = Assert.IsType<NodeLinkStatus>(nodeWidget.Last("LinkStatus"));
            Assert.Equal((false, -1), (link.LinkDone, link.NodeID));
            // The board's widget gets the discovery status the node published.
            Assert.Same(nodeWidget.Last("nodeStatus"), boardWidget.Last("nodeStatus"));
        }

        // The board widget's view model (005 EvalAD2430WGZ) announces a new node property under the name of
        // its public property, the name a bound view listens for and reads the value by.
        [Fact]
        public void ABoardWidgetAnnouncesItsNodePropertyUnderThePropertysName()
        {
            var viewModel = new BoardWidgetViewModel();
            var announced = new List<string>();
            viewModel.PropertyChanged += (sender, e) => announced.Add(e.PropertyName);
            var nodeProp = new NodeProp();

            viewModel.NodeProperty = nodeProp;

            var property = typeof(BoardWidgetViewModel).GetProperty(announced.Single());
            Assert.NotNull(property);
            Assert.Same(nodeProp, property.GetValue(viewModel));
        }
    }
}
