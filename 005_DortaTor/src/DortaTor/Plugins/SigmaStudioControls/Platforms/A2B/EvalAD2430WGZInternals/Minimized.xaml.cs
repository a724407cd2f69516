/*
 * Code-behind for the compact view; it creates a MinimizedViewModel and makes it the data context
 * for the XAML bindings.
 */
using DortaTor.A2bSdk.Api;

namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2430WGZInternals
{
    public partial class Minimized
    {
        public MinimizedViewModel ViewModel { get; set; }
        public Minimized()
        {
            InitializeComponent();
            ViewModel = new MinimizedViewModel();
            this.DataContext = ViewModel;
        }
    }
}
