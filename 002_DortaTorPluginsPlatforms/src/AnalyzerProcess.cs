using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace DortaTor.Plugins.Platforms
{
    /// <summary>
    /// The analyzer program as the analyzer platforms start and watch it. Its executable is a setting: the
    /// environment variable A2BA_ANALYZER_PATH, else the program's own name. A running analyzer is known by
    /// its process name and its main window's title. Under Mono, which has no window system here, a managed
    /// program's process carries the runtime's name and shows no window: its name is then that of the
    /// program file on its command line, and the title of a process without a window is the text the
    /// program keeps in the file &lt;temp&gt;/A2BAnalyzer.&lt;process id&gt;.title (none: empty).
    /// </summary>
    internal static class AnalyzerProcess
    {
        internal const string ExecutableSetting = "A2BA_ANALYZER_PATH";

        internal static string Executable(string defaultPath)
        {
            return Environment.GetEnvironmentVariable(ExecutableSetting) ?? defaultPath;
        }

        internal static string Name(Process process)
        {
            string name;
            try
            {
                name = process.ProcessName;
            }
            catch (InvalidOperationException)
            {
                // Mono reads the name when asked, not with the list: a process that has exited since has none.
                return string.Empty;
            }

            if (!name.StartsWith("mono", StringComparison.Ordinal))
            {
                return name;
            }

            try
            {
                string program = File.ReadAllText("/proc/" + process.Id + "/cmdline").Split('\0').Skip(1)
                    .FirstOrDefault(argument => argument.Length > 0 && !argument.StartsWith("-", StringComparison.Ordinal));
                return program == null ? name : Path.GetFileNameWithoutExtension(program);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return name;
            }
        }

        internal static string Title(Process process)
        {
            string file = Path.Combine(Path.GetTempPath(), "A2BAnalyzer." + process.Id + ".title");
            if (process.MainWindowHandle != IntPtr.Zero)
            {
                return process.MainWindowTitle;
            }

            // No window (Mono answers MainWindowTitle with the text "null" then).
            return File.Exists(file) ? File.ReadAllText(file) : string.Empty;
        }
    }
}
