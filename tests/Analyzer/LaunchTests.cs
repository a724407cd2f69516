using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using DortaTor.Plugins.Platforms;
using DortaTor.Tests.Start;
using DortaTor.TypeDefinitions.Hosting;
using DortaTor.TypeDefinitions.Plugins.A2BAInternals;
using Xunit;

namespace DortaTor.Tests.Analyzer
{
    public class LaunchTests
    {
        // The analyzer example with the 242x analyzer platform at the head of the chain (its features
        // property and its sub-node child type): the channel's download launches the analyzer through it,
        // which connects, enables the monitor and starts a capture; as the host closes, it stops
        // monitoring and disconnects. (The 243x platform: tests/Start/AnalyzerTests; the channel is named
        // apart from that test's, whose analyzer chain the channel keeps in a static table.)
        [Fact]
        public void Platform242xLaunchesTheAnalyzerConnectsAndMonitorsAndDisconnectsAsTheApplicationCloses()
        {
            var example = File.ReadAllText(Path.Combine(StartRun.Folder(), "example-analyzer.json"))
                .Replace("AnalyzerPlatform243x", "AnalyzerPlatform242x").Replace("\"Analyzer\": {", "\"ActiveFeatures\": {")
                .Replace("Icon243x_TYPICAL.png", "AnalyzerPlatform242x.SubNode").Replace("AD243xSubNode_V2_0_0_0", "AD232xSubNode_V2_0_0_0")
                .Replace("\"Ch1\"", "\"Ch242\"");
            var file = Path.Combine(StartRun.TempDir(), "analyzer242x.json");
            File.WriteAllText(file, example);

            var lines = StartRun.Lines(file, "analyze");

            Assert.Contains("[Success] Ch242: connected to the analyzer", lines);
            Assert.Contains("[Success] Bus monitor capture started", lines);
            Assert.Contains("[Success] Disconnected from the analyzer", lines);
        }

        // The 242x platform's load request names the view of the linked emulator mode: the pass-through
        // mode the first emulator view, the pass-through main mode the second.
        [Fact]
        public void Platform242xLoadsTheEmulatorViewOfItsLinkedMode()
        {
            var platform = new PluginHost(new Dictionary<string, Type>()).Create(typeof(AnalyzerPlatform242x), "Analyzer242");
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            var flags = BindingFlags.NonPublic | BindingFlags.Instance;
            ((List<UICommClient>)typeof(AnalyzerPlatform242x).GetField("_communicationObjList", flags).GetValue(platform)).Add(new UICommClient(url));
            var load = typeof(AnalyzerPlatform242x).GetMethod("HandleA2baUiLoadRestAPI", flags);
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            try
            {
                Func<string, string> request = mode =>
                {
                    var call = Task.Run(() => load.Invoke(platform, new object[] { mode, "Ch242" }));
                    var context = listener.GetContext();
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    var answer = System.Text.Encoding.UTF8.GetBytes("{\"status\":\"success\"}");
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                    call.Wait();
                    return body;
                };

                Assert.Contains("ErrorGeneratorUI2", request("PassThroughMaster-Mode"));
                var first = request("PassThrough-Mode");
                Assert.Contains("ErrorGeneratorUI", first);
                Assert.DoesNotContain("ErrorGeneratorUI2", first);
            }
            finally
            {
                listener.Close();
            }
        }
    }
}
