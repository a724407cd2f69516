// Stand-in for the start-up hook of the obfuscator runtime that 012's CryptoHelper names
// (App.Startup.StartupHelper.Initialize); that runtime is not in the repository. It does nothing:
// nothing in the repository calls CryptoHelper, and no string or resource is decoded here.
namespace App.Startup
{
    internal static class StartupHelper
    {
        internal static void Initialize()
        {
        }
    }
}
