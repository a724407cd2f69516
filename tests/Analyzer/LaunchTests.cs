using System;
using System.Collections.Generic;
using System.Linq;
using DortaTor.Plugins.Channels;
using DortaTor.Plugins.Platforms;
using DortaTor.Plugins.Transceivers.SubNode;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Hosting;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.TypeDefinitions.Plugins.A2BAInternals;
using Xunit;

namespace DortaTor.Tests.Analyzer
{
    public class LaunchTests
    {
        private static readonly string Channel = "Ch" + System.Diagnostics.Process.GetCurrentProcess().Id;

        // What the A2B channel does as it downloads to an analyzer platform: it registers its analyzer
        // index and REST start port, then sends its UI client list, its process list and the launch request.
        private static AnalyzerPlatformCommon Download(BasePlugin analyzer, UICommClient client)
        {
            Environment.SetEnvironmentVariable("A2BA_ANALYZER_PATH", AnalyzerStandIn.Executable);
            BaseA2BChannel._analyzerChain[Channel] = 0;
            BaseA2BChannel.startA2BAPIportNumber = AnalyzerStandIn.FreePort() - 1;
            var program = new AnalyzerPlatformCommon();
            Messages.Deliver(analyzer, Channel, "APLC_StartUIClient",
                new Dictionary<string, object> { { "StartUIClient", new List<UICommClient> { client } } });
            Messages.Deliver(analyzer, Channel, "APLC_StartPlatformCommon",
                new Dictionary<string, object> { { "StartPlatformCommon", new List<AnalyzerPlatformCommon> { program } } });
            Messages.Deliver(analyzer, Channel, "APLC_StartOrStopUIClient", new Dictionary<string, object> { { "EnableA2BAUi", true } });
            return program;
        }

        // The 243x platform launches through the channel's download in the start (tests/Start/AnalyzerTests).
        [Fact]
        public void Platform242xLaunchesTheAnalyzerConnectsAndMonitorsAndDisconnectsAsTheApplicationCloses()
        {
            // The transceiver an analyzer carries in its bus-monitor view: a sub node.
            var host = new PluginHost(new Dictionary<string, Type> { { "AnalyzerPlatform242x.SubNode", typeof(AD232xSubNode_V2_0_0_0) } });
            var analyzer = host.Create(typeof(AnalyzerPlatform242x), "Analyzer");
            host.SetProperty("Analyzer", "ActiveFeatures", new ActiveFeatures { monitor = true });
            var client = new UICommClient();
            var program = Download(analyzer, client);
            try
            {
                // The analyzer runs on the port after the channel's start port, connected and monitoring.
                Assert.False(program._newProcess.HasExited, string.Join(Environment.NewLine, host.OutputMessages.Select(m => m.Text)));
                Assert.Equal("http://localhost:" + BaseA2BChannel.startA2BAPIportNumber + "/", client.baseURL);
                Assert.DoesNotContain(host.OutputMessages, m => m.MessageType == EMessageType.Error || m.MessageType == EMessageType.Warning);
                var texts = host.OutputMessages.Select(m => m.Text).ToList();
                Assert.Equal(new[] { Channel + ": connected to the analyzer", "Bus monitor enabled", "Bus monitor capture started" }, texts.Skip(texts.Count - 3));

                host.OutputMessages.Clear();
                host.Notify(EApplicationOperation.ApplicationClosing);

                Assert.Equal(new[] { "Bus monitor disabled", "Disconnected from the analyzer" }, host.OutputMessages.Select(m => m.Text));
                Assert.True(program._newProcess.WaitForExit(5000));
            }
            finally
            {
                if (program._newProcess != null && !program._newProcess.HasExited)
                {
                    program._newProcess.Kill();
                }
            }
        }
    }
}
