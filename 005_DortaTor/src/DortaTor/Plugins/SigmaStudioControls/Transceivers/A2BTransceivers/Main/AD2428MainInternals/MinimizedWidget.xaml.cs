/*
 * Code-behind for the minimized control: it builds its own MinimizedViewModel and makes it the
 * DataContext, so the XAML bindings resolve against that instance.
 */
using DortaTor.A2bSdk.Api;
using System.Windows.Controls;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD2428MainInternals
{
    /// <summary>
    /// Interaction logic for MinimizedWidget.xaml
    /// </summary>
    public partial class Minimized : UserControl
    {
        private MinimizedViewModel _viewModel;
        public Minimized()
        {
            this.InitializeComponent();
            this.ViewModel = new MinimizedViewModel();
            this.DataContext = this.ViewModel;
        }

        public MinimizedViewModel ViewModel
        {
            get { return _viewModel; }
            // Assigning here does not update DataContext, so bindings stay on the model created in
            // the constructor.
            set
            {
                _viewModel = value;
            }
        }
    }
}
