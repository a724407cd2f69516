using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;

namespace DortaTor.Tests.Analyzer
{
    /// <summary>
    /// The analyzer program's stand-in (stubs/Analyzer, copied beside the tests), started as the analyzer
    /// platforms start it: with its REST port in A2BA_API_PORT, here with the simulated bus it is to have.
    /// </summary>
    internal sealed class AnalyzerStandIn : IDisposable
    {
        private readonly Process process;

        public AnalyzerStandIn(string peripherals = "")
        {
            Port = FreePort();
            var start = new ProcessStartInfo { FileName = Executable, UseShellExecute = false };
            start.EnvironmentVariables["A2BA_API_PORT"] = Port.ToString();
            start.EnvironmentVariables["A2BA_BUS_SUBNODES"] = "2";
            start.EnvironmentVariables["A2BA_BUS_PERIPHERALS"] = peripherals;
            process = Process.Start(start);
            for (int i = 0; i < 100 && !Listening(Port); i++)
            {
                Thread.Sleep(100);
            }
        }

        public static string Executable => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "A2BAnalyzer.exe");

        public int Port { get; }

        // The address the platforms give their UI clients.
        public string BaseUrl => "http://localhost:" + Port + "/";

        public void Dispose()
        {
            if (!process.HasExited)
            {
                process.Kill();
                process.WaitForExit(5000);
            }
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static bool Listening(int port)
        {
            try
            {
                using (new TcpClient("127.0.0.1", port))
                {
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }

    internal static class Messages
    {
        // One inter-plug-in message from the plug-in with the given Uid.
        public static InterPlugInMessageEventArgs From(string senderUid, string name, Dictionary<string, object> info)
        {
            var args = new InterPlugInMessageEventArgs { SenderUid = senderUid };
            args.Messages.Add(new InterPlugInMessage { Name = name, MessageInfo = info });
            return args;
        }

        public static void Deliver(BasePlugin plugin, string senderUid, string name, Dictionary<string, object> info)
        {
            plugin.ReceiveInterPlugInMessage(null, From(senderUid, name, info));
        }
    }
}
