// Stand-in for the hidden-string decoder the obfuscated sources call (its class is not in the
// repository). It decodes nothing: each id gives an opaque token, the same id always the same token.
namespace StringProtection
{
    internal static class StringDecoder
    {
        internal static string DecodeString(int id)
        {
            return "S" + id;
        }
    }
}
