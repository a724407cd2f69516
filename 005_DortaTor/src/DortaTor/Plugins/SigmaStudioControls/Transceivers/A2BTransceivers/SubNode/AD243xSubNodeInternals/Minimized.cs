/*
 * Creates the minimized subnode user control and binds it to a new MinimizedViewModel. DataContext
 * is set once in the constructor and the ViewModel setter never touches it, so a model assigned
 * later leaves the XAML bindings on the first one.
 */
using System.CodeDom;
using DortaTor.A2bSdk.Extension;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DortaTor.A2bSdk.Extension.TrxInfo;
using DortaTor.A2bSdk.Api;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD243xSubNodeInternals;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD243xSubNodeInternals
{
    /// <summary>
    /// Interaction logic for Minimized.xaml
    /// </summary>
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
            ViewModel = new MinimizedViewModel();
            DataContext = ViewModel;
        }
    }
}
