/*
 * Supplies three fixed UI name strings through static read-only properties, each returning a
 * constant literal.
 */
namespace DortaTor.Plugins.Platforms
{
    public static class AnalyzerUIToLoad
    {
        public static string BusMonitor => "BusMonitorUI";
        public static string Emulator1 => "ErrorGeneratorUI";
        public static string Emulator2 => "ErrorGeneratorUI2";
    }
}
