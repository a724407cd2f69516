// Stand-in for the host program: its schematic manager. The host passes it as the sender when it hands a
// plug-in properties of its own (loaded from a project, or set on the plug-in's controls).
namespace DortaTor.Components.SsMangagerInternals
{
    public class SsManager
    {
    }
}
