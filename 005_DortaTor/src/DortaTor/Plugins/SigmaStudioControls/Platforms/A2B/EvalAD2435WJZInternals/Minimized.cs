/*
 * Code-behind for a WPF user control that creates its own MinimizedViewModel and makes it the data
 * context for the XAML bindings.
 */
using System.Windows;
using System.Windows.Controls;

namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2435WJZInternals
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
            // Replacing ViewModel afterwards leaves DataContext on this first instance, because
            // the setter only stores the field.
            this.ViewModel = new MinimizedViewModel();
            DataContext = this.ViewModel;
        }
    }
}
