// Stand-in for the hidden-string table NetworkTopology reads by number
// (Resources.StringTable.DbrCmPqvsd(n)); the table is not in the repository. It decodes nothing:
// each id gives an opaque token, the same id always the same token.
namespace Resources
{
    internal static class StringTable
    {
        internal static string DbrCmPqvsd(int id)
        {
            return "S" + id;
        }
    }
}
