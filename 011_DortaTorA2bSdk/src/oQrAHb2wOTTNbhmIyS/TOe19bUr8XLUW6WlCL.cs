// Stand-in for the hidden-string decoder the obfuscated sources call (its class is not in the
// repository). It decodes nothing: each id gives an opaque token, the same id always the same token.
namespace oQrAHb2wOTTNbhmIyS
{
    internal static class TOe19bUr8XLUW6WlCL
    {
        internal static string WdsulIFn5P(int id)
        {
            return "S" + id;
        }
    }
}
