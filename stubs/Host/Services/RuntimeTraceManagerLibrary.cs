// Stand-in for the host program: the names of the runtime events its trace manager reports.
namespace DortaTor.Services
{
    public static class RuntimeTraceManagerLibrary
    {
        public static class Constants
        {
            public static class RuntimeLogEventIdentifiers
            {
                // The channel reports discovery to the platforms under this message name.
                public const string DeviceDiscoveryMessage = "Discovery";
            }
        }
    }
}
