// Stand-in for the hidden-string decoder the obfuscated sources call (its class is not in the
// repository). It decodes nothing: each id gives an opaque token, the same id always the same token.
namespace DortaTor.A2bSdk.ImportExport
{
    internal static class StringPool
    {
        internal static class Table
        {
            internal static string Get(int id)
            {
                return "S" + id;
            }
        }
    }
}
