/*
 * Hosts the minimized sub-node view and binds it to a fresh MinimizedViewModel, which
 * AD2328MinimizedUI reaches through ViewModel.
 */
using System.Windows.Controls;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD2328SubNodeInternals
{
    /// <summary>
    /// Interaction logic for Minimized.xaml
    /// </summary>
    public partial class Minimized : UserControl
    {
        public MinimizedViewModel ViewModel { get; set; }

        public Minimized()
        {
            this.InitializeComponent();
            this.ViewModel = new MinimizedViewModel();
            this.DataContext = this.ViewModel;
        }
    }
}
