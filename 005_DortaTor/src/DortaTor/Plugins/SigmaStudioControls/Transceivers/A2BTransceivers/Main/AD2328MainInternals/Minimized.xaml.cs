using System.Windows;
using System.Windows.Controls;
using A2bControls.Transceiver.BaseViewModels;
using A2bControls.Transceiver.Main.AD242x.AD2428Config.viewModelHelper;
using A2B.A2bControls.Transceiver.BaseViewModels;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD2328MainInternals
{
    /// <summary>
    /// Interaction logic for Minimized.xaml
    /// Compact view of the transceiver showing its pins and the main/sub selection.
    /// </summary>
    public partial class Minimized : UserControl
    {
        /// <summary>
        /// ViewModel for the complete UI.
        /// </summary>
        private MinimizedViewModel _viewModel;

        /// <summary>
        /// Controller's iViewModel.
        /// </summary>
        public MinimizedViewModel ViewModel
        {
            set { _viewModel = value; }
            get { return _viewModel; }
        }
       

        /// <summary>
        /// Constructor with initializations of root A2B Transceiver.  
        /// </summary>
        
        public Minimized()
        {
            // The view model is created after InitializeComponent and set as DataContext so
            // bindings in the XAML resolve against it.
            InitializeComponent();
            // AD2328MinimizedUI subscribes to this view model's PropertyChanged, so replacing it
            // through the setter leaves that subscription on the old instance.
            ViewModel = new MinimizedViewModel();
            DataContext = ViewModel;
        }

       
    }
}
