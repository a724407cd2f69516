/*
 * Code-behind for a WPF user control that creates its own MinimizedViewModel and makes it the data
 * context for the XAML bindings.
 */
using System.Windows.Controls;


namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2425WDZInternals
{
    /// <summary>
    /// Interaction logic for Minimized.xaml
    /// </summary>
    public partial class Minimized : UserControl
    {
        private MinimizedViewModel viewModel;

        public MinimizedViewModel ViewModel
        {
            get
            {
                return this.viewModel;
            }
            set
            {
                this.viewModel = value;
            }
        }
        
        public Minimized()
        {
            InitializeComponent();

            this.ViewModel = new MinimizedViewModel();
            // The ViewModel setter only stores the field, so if ViewModel is replaced later,
            // bindings stay on this first instance.
            DataContext = this.ViewModel;
        }
    }
}
