// Stand-in for the host program: its own channel plug-ins, which the A2B plug-ins name on their pins
// (through PluginHelper.RegisterName) so that the host knows which channel joins two pins.
namespace DortaTor.Plugins.Channels
{
    public class ControlChannel
    {
    }

    public class ControlCommChannel
    {
    }

    public class AudioChannel
    {
    }

    public class USBChannel
    {
    }
}
