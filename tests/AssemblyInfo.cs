using Xunit;

// The SDK keeps its validation rules and bandwidth constants in static tables that every compile rebuilds, so
// tests that compile networks must not run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DortaTor.Tests
{
    internal static class ThreadPoolSetup
    {
        // The plug-ins of earlier tests stay alive with their timers, which block pool threads while they
        // wait; the REST calls to the analyzer need pool threads to complete, so the pool starts larger.
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Grow()
        {
            System.Threading.ThreadPool.SetMinThreads(64, 64);
        }
    }
}

namespace System.Runtime.CompilerServices
{
    // Not in .NET Framework 4.8; the compiler only needs the attribute's name.
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}
