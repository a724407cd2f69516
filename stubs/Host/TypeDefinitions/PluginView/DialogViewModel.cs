// Stand-in for the host program: the view model of its message dialog.
namespace DortaTor.TypeDefinitions.PluginView
{
    public class DialogViewModel
    {
        public DialogViewModel(string message, string title)
        {
            Message = message;
            Title = title;
        }

        public string Message { get; }

        public string Title { get; }
    }
}
