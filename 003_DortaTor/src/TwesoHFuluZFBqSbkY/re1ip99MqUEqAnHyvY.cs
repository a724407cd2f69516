// Stand-in for the hidden-string decoder the obfuscated channel sources call (its class is not in the
// repository). It decodes nothing: each id gives an opaque token, the same id always the same token.
namespace TwesoHFuluZFBqSbkY
{
    internal static class re1ip99MqUEqAnHyvY
    {
        internal static string YViEh3bsYD(int id)
        {
            return "S" + id;
        }
    }
}
