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
    /// Usage: DortaTor.Start.exe &lt;schematic.json&gt; &lt;action&gt;
    /// </summary>
    public static class Program
    {
        // The actions the plug-ins answer to, by their command-line name.
        private static readonly Dictionary<string, Action<Session>> Actions = new Dictionary<string, Action<Session>>
        {
            { "compile", Compile }
        };

        public static int Main(string[] args)
        {
            return Run(args, Console.Out);
        }

        public static int Run(string[] args, TextWriter output)
        {
            Action<Session> action;
            if (args.Length != 2 || !Actions.TryGetValue(args[1], out action))
            {
                output.WriteLine("Usage: DortaTor.Start.exe <schematic.json> <action>; actions: " + string.Join(", ", Actions.Keys));
                return 2;
            }

            Session session = null;
            try
            {
                session = new Session(Schematic.Load(args[0]), output);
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
                    ResultPrinter.PrintMessages(output, session.Host.OutputMessages);
                }
            }
        }

        // Compiles the schematic leaves first (devices, transceivers, then platforms and channels) and
        // prints each top-level result with the results nested in it.
        private static void Compile(Session session)
        {
            var host = session.Host;
            var channelResults = host.Compile();
            foreach (var plugin in host.Plugins.Where(p => host.ParentOf(p.Uid) == null && !(p is BaseChannel)))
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
