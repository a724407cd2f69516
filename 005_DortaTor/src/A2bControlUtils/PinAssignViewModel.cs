// The pin-assignment view model the general view model creates (BaseGenViewModel.Constructor.cs) and no file declares; nothing
// reads a member of it, so it holds none.
namespace DortaTor.A2b.A2bControlUtils.TransceiverPropViewModels
{
    public class PinAssignViewModel
    {
    }
}
