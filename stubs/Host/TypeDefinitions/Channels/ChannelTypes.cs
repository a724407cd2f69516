// Stand-in for the host program: the channel-side names plug-ins use to build property ids.
namespace DortaTor.TypeDefinitions.Channels
{
    public enum EPinDirection
    {
        Input,
        Output
    }

    public enum EChannelDestination
    {
        AppOperations
    }

    // Only its type is used, as a property id.
    public class SubNodeProperty
    {
    }
}
