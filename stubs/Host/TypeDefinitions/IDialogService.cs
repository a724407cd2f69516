// Stand-in for the host program: its service that shows a dialog for a view model.
using DortaTor.TypeDefinitions.PluginView;

namespace DortaTor.TypeDefinitions
{
    public interface IDialogService
    {
        bool? ShowDialog(DialogViewModel viewModel);
    }
}
