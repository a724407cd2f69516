// Stand-ins for the hidden-string decoders the obfuscated sources call (their classes are not in the
// repository). They decode nothing: each id gives an opaque token, the same id always the same token.
namespace d48H9NOLkN9AyVhSvp
{
    internal static class YuBeOxQLI85vKtxHgm
    {
        internal static string tmdtx6afYS(int id)
        {
            return "S" + id;
        }
    }
}

namespace CjCckDj4bRKAwY0YKG
{
    // The obfuscator's start-up hook, called first in the platform controls' constructors: nothing to do.
    internal static class ux87Kwm5QC0QkAf7Ly
    {
        internal static void ItDVBkWz8HmCX()
        {
        }
    }
}

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD2428ConfigInternals
{
    // Groups of hidden display strings of the register view; each group decodes ids to tokens.
    internal static class DisplayStrings
    {
        private static T Token<T>(int id)
        {
            return (T)(object)("S" + id);
        }

        internal static class Misc
        {
            internal static T tmdtx6afYS<T>(int id) => Token<T>(id);
        }

        internal static class NodeTypes
        {
            internal static T tmdtx6afYS<T>(int id) => Token<T>(id);
        }

        internal static class TrxVariants
        {
            internal static T tmdtx6afYS<T>(int id) => Token<T>(id);
        }

        internal static class registerGroups
        {
            internal static T tmdtx6afYS<T>(int id) => Token<T>(id);
        }
    }
}

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers
{
    internal static class StringTable
    {
        // Plain visibility names the views bind to.
        internal const string VisibilityHidden = "Hidden";
        internal const string VisibilityVisible = "Visible";

        internal static string StringResource(int id)
        {
            return "S" + id;
        }
    }
}
