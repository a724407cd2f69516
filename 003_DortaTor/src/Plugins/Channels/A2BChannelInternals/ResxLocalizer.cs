// Stand-in for the hidden-string lookup the channel calls with the ids of its display-string table
// (the localizer and its resources are not in the repository). It decodes nothing: each id gives an
// opaque token, the same id always the same token.
namespace DortaTor.Plugins.Channels.A2BChannelInternals
{
    internal sealed class ResxLocalizer
    {
        internal static ResxLocalizer Localizer { get; } = new ResxLocalizer();

        internal string GetString(int id)
        {
            return "S" + id;
        }
    }
}

namespace DortaTor.Plugins.Channels.A2BChannelInternals.Resources
{
    /// <summary>The ids of the channel's display strings the localizer is asked for.</summary>
    internal static class A2BChannelPlugin
    {
        internal enum displayString
        {
            A2B_WRITE_ERROR_MESSAGE,
            A2B_WRITE_ERROR_MESSAGE_HEADER
        }
    }
}
