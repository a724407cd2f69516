using System.IO;

namespace A2BPluginExtensions
{
    /// <summary>
    /// Where the plug-in library lives on disk, for the data files shipped beside it.
    /// </summary>
    internal static class LibraryUtils
    {
        /// <summary>The folder of the plug-in assembly (no trailing separator).</summary>
        internal static string LibraryAssemblyFilePath()
        {
            return Path.GetDirectoryName(typeof(LibraryUtils).Assembly.Location);
        }
    }
}
