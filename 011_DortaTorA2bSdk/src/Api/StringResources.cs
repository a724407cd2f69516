// Stand-in for the hidden-string table NodeBwInfo reads by number (StringResources.Table.Get(n));
// the table is not in the repository. It decodes nothing: each id gives an opaque token, the same
// id always the same token.
namespace DortaTor.A2bSdk.Api
{
    internal static class StringResources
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
