// Stand-in for the hidden-string resources ChannelNameMatcher reads by number
// (StringResources.Instance.GetString(n)); they are not in the repository. It decodes nothing:
// each id gives an opaque token, the same id always the same token.
namespace ChannelFilters
{
    internal sealed class StringResources
    {
        internal static StringResources Instance { get; } = new StringResources();

        internal string GetString(int id)
        {
            return "S" + id;
        }
    }
}
