// Stand-in for the host program: the message kinds its output window and toasts show.
namespace DortaTor.TypeDefinitions
{
    public enum EMessageType
    {
        None,
        Info,
        INFORMATION = Info,
        Success,
        Warning,
        Error,
        ERROR = Error,
        Failed,
        Critical,
        Base,
        ConfigA2B,
        ConfigA2B_Ana,
        CycleInfo,
        DiscoveryTab,
        EncoCyclic,
        MsgErrorType
    }
}
