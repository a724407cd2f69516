/*
 * Code-behind for the compact view: it builds the XAML, then creates a view model and makes it the
 * data context so bindings read from it.
 */
using System.Windows.Controls;

namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.OptoAD242xInternals
{
    public partial class Minimized : UserControl
    {
        private MinimizedViewModel _viewModel;

        public MinimizedViewModel ViewModel
        {
            get { return _viewModel; }
            set { _viewModel = value; }
        }

        public Minimized()
        {

            InitializeComponent();

            _viewModel = new MinimizedViewModel();

            DataContext = _viewModel;
        }
    }
}
