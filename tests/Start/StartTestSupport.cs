using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace DortaTor.Tests.Start
{
    /// <summary>Runs the start on a schematic of the repository's start/ folder and returns the lines it printed.</summary>
    internal static class StartRun
    {
        public static List<string> Lines(string schematic, params string[] arguments)
        {
            var output = new StringWriter();
            // The start hands the analyzer program its bus through the process's environment; the other
            // tests in this process launch analyzers of their own, so it is put back afterwards.
            var environment = new[] { "A2BA_ANALYZER_PATH", "A2BA_BUS_SUBNODES", "A2BA_BUS_PERIPHERALS" }.ToDictionary(n => n, Environment.GetEnvironmentVariable);
            int code;
            try
            {
                code = DortaTor.Start.Program.Run(new[] { Example(schematic) }.Concat(arguments).ToArray(), output);
            }
            finally
            {
                foreach (var variable in environment)
                {
                    Environment.SetEnvironmentVariable(variable.Key, variable.Value);
                }
            }

            Assert.True(code == 0, output.ToString());
            return output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None).ToList();
        }

        public static string TempDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "start_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // start/<name> of the repository.
        private static string Example(string name)
        {
            return Path.Combine(Folder(), name);
        }

        // The repository's start/ folder.
        public static string Folder()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "start", "example.json")))
            {
                dir = dir.Parent;
            }

            return Path.Combine(dir.FullName, "start");
        }
    }
}
