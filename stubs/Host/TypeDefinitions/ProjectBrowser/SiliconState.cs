// Stand-in for the host program: whether a compiled part stands for real silicon or for a model.
namespace DortaTor.TypeDefinitions.DOM.ProjectBrowser
{
    public enum SiliconState
    {
        Silicon,
        Simulation
    }
}
