// Stand-in for the bus-analyzer program (A2BAnalyzer.exe): its REST server on 127.0.0.1, answering on the
// simulated A2B bus of stubs/Device. Not the analyzer itself.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using A2bDevice;

namespace A2BAnalyzer
{
    /// <summary>
    /// Settings, from the environment (the platforms start the program with its port there; the other
    /// variables it inherits from the process that starts it):
    /// A2BA_API_PORT - the REST port (default 1880; a first command-line argument takes precedence);
    /// A2BA_BUS_SUBNODES - the sub nodes on the simulated bus (default 2);
    /// A2BA_BUS_PERIPHERALS - its I2C devices, "node:address[:addressBytes]" with a hex 7-bit address,
    /// comma-separated (node -1: on the main node's I2C bus), e.g. "1:50,-1:51:2".
    /// The program runs until it is ended (the platforms close it as they close the analyzer's window).
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            int port = int.Parse(args.Length > 0 ? args[0] : Setting("A2BA_API_PORT", "1880"), CultureInfo.InvariantCulture);
            var bus = new SimulatedBus(int.Parse(Setting("A2BA_BUS_SUBNODES", "2"), CultureInfo.InvariantCulture));
            foreach (string peripheral in Setting("A2BA_BUS_PERIPHERALS", "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = peripheral.Trim().Split(':');
                SimulatedNode node = parts[0].Trim() == "-1" ? bus.MainNode : bus.SubNodes[int.Parse(parts[0], CultureInfo.InvariantCulture)];
                node.AddPeripheral(byte.Parse(parts[1].Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture),
                    parts.Length > 2 ? int.Parse(parts[2], CultureInfo.InvariantCulture) : 1);
            }

            var window = new WindowTitle();
            var service = new AnalyzerService(bus, window);
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Prefixes.Add("http://localhost:" + port + "/");
            try
            {
                listener.Start();
            }
            catch (HttpListenerException e)
            {
                Console.Error.WriteLine("A2BAnalyzer: port " + port + ": " + e.Message);
                return 1;
            }

            window.Show(AnalyzerService.ProgramName);
            Console.WriteLine("A2BAnalyzer stand-in on 127.0.0.1:" + port + ", " + bus.SubNodes.Count + " sub nodes");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }

                string answer = service.Handle(context.Request.Url.AbsolutePath, body);
                context.Response.StatusCode = answer == null ? 404 : 200;
                context.Response.ContentType = "application/json";
                byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "");
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private static string Setting(string name, string defaultValue)
        {
            return Environment.GetEnvironmentVariable(name) ?? defaultValue;
        }
    }

    /// <summary>
    /// The title of the analyzer's main window, which the platforms watch to know the program is up and
    /// has opened its project. Without a window system the program keeps it in the file
    /// &lt;temp&gt;/A2BAnalyzer.&lt;process id&gt;.title, where the platforms read it (002 AnalyzerProcess.Title).
    /// </summary>
    internal sealed class WindowTitle
    {
        private readonly string file = Path.Combine(Path.GetTempPath(), "A2BAnalyzer." + Process.GetCurrentProcess().Id + ".title");

        public WindowTitle()
        {
            // No window yet; files left by analyzers that were ended are dropped.
            Show("");
            foreach (string other in Directory.GetFiles(Path.GetTempPath(), "A2BAnalyzer.*.title"))
            {
                int id;
                if (int.TryParse(Path.GetFileName(other).Split('.')[1], out id) && !IsRunning(id))
                {
                    File.Delete(other);
                }
            }
        }

        public void Show(string title)
        {
            File.WriteAllText(file, title);
        }

        private static bool IsRunning(int processId)
        {
            try
            {
                return !Process.GetProcessById(processId).HasExited;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }
    }
}
