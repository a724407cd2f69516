using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DortaTor.TypeDefinitions.Plugins;

namespace DortaTor.Start
{
    /// <summary>
    /// The start: does the host program's part on a schematic file and runs the action named on the
    /// command line, printing what the plug-ins hand back.
    /// Usage: DortaTor.Start.exe &lt;schematic.json&gt; &lt;action&gt; [arguments] [--sub-nodes &lt;n&gt;]
    /// </summary>
    public static partial class Program
    {
        // The actions the plug-ins answer to, by their command-line name.
        private static readonly Dictionary<string, Action<Session>> Actions = new Dictionary<string, Action<Session>>
        {
            { "compile", Compile },
            { "discover", Discover },
            { "download", Download },
            { "export", Export },
            { "bandwidth", Bandwidth },
            { "power", Power },
            { "bert", Bert },
            { "regread", RegisterRead },
            { "regwrite", RegisterWrite },
            { "periread", PeripheralRead },
            { "periwrite", PeripheralWrite },
            { "multiexport", MultiMainExport },
            { "analyze", Analyze }
        };

        public static int Main(string[] args)
        {
            return Run(args, Console.Out);
        }

        public static int Run(string[] args, TextWriter output)
        {
            Action<Session> action;
            var arguments = args.Skip(2).ToList();
            var subNodes = arguments.IndexOf("--sub-nodes");
            if (args.Length < 2 || !Actions.TryGetValue(args[1], out action) || (subNodes >= 0 && subNodes + 1 >= arguments.Count))
            {
                output.WriteLine("Usage: DortaTor.Start.exe <schematic.json> <action> [arguments] [--sub-nodes <n>]; actions: " + string.Join(", ", Actions.Keys));
                return 2;
            }

            Session session = null;
            try
            {
                var schematic = Schematic.Load(args[0]);
                if (subNodes >= 0)
                {
                    schematic.Bus.SubNodes = int.Parse(arguments[subNodes + 1]);
                    arguments.RemoveRange(subNodes, 2);
                }

                session = new Session(schematic, output) { Arguments = arguments };
                session.Open();
                action(session);
                return 0;
            }
            catch (Exception e)
            {
                output.WriteLine("error: " + e);
                return 1;
            }
            finally
            {
                if (session != null)
                {
                    foreach (var scanErrors in session.Host.ScanErrors.Values)
                    {
                        ResultPrinter.PrintErrors(output, scanErrors);
                    }

                    ResultPrinter.PrintMessages(output, session.Host.OutputMessages);
                }
            }
        }

        // Compiles the schematic leaves first (devices, transceivers, then platforms and channels) and
        // prints each top-level result with the results nested in it (a channel's result nests the
        // boards of its chain).
        private static void Compile(Session session)
        {
            var host = session.Host;
            var channelResults = host.Compile();
            var carried = channelResults.SelectMany(r => r.SubCompileResults).Select(r => r?.Uid).ToList();
            foreach (var plugin in host.Plugins.Where(p => host.ParentOf(p.Uid) == null && !(p is BaseChannel) && !carried.Contains(p.Uid)))
            {
                if (host.CompileResults.TryGetValue(plugin.Uid, out var result) && result != null)
                {
                    ResultPrinter.Print(session.Output, result);
                }
            }

            foreach (var result in channelResults)
            {
                ResultPrinter.Print(session.Output, result);
            }
        }
    }
}
