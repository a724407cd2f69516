/*
 * Code-behind for a WPF user control that creates its own view model and binds to it, together
 * with that view model, which turns a node discovery status into one of three status colors.
 * Assigning nodeStatus runs updateDiscoveryStatus. That method sets A2BTrxColor, and the
 * A2BTrxColor setter raises PropertyChanged so the bound view refreshes.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2437B1MZInternals
{
    /// <summary>
    /// Interaction logic for Minimized.xaml
    /// </summary>
    public partial class Minimized : UserControl
    {
        #region Properties & Fields

        MinimizedViewModel viewModel;
        /// <summary>
        /// Replacing this after construction does not change DataContext, so bindings keep using
        /// the instance made in the constructor.
        /// </summary>
        public MinimizedViewModel ViewModel
        {
            get
            {
                return viewModel;
            }
            set
            {
                viewModel = value;
            }
        }

        #endregion

        #region Constructor
        public Minimized()
        {
            InitializeComponent();

            // DataContext with view model binding
            ViewModel = new MinimizedViewModel();

            // Set the DataContext for Data Bindings to Work
            this.DataContext = ViewModel;
        }
        #endregion
    }

    /// <summary>
    /// ViewModel for Minimized
    /// </summary>        
    public class MinimizedViewModel : INotifyPropertyChanged
    {
        #region Constructor
        public MinimizedViewModel()
        {
            nodeStatusInternal = new A2bSdk.Api.NodeDiscoveryStatus();
            // The control starts with the off color, because updateDiscoveryStatus is not run for
            // the default status created above.
            A2BTrxColorInternal = new string(Constants.A2BOffStatusColor.ToCharArray());
        }
        #endregion
        #region Properties & INotifyPropertyChanged Event

        A2bSdk.Api.NodeDiscoveryStatus nodeStatusInternal;
        string A2BTrxColorInternal;

        public string A2BTrxColor
        {
            get
            {
                return A2BTrxColorInternal;
            }
            set
            {
                A2BTrxColorInternal = value;
                // Raised on every assignment, even when the new string equals the old one.
                onPropertyChanged("A2BTrxColor");
            }
        }

        public A2bSdk.Api.NodeDiscoveryStatus nodeStatus
        {
            get
            {
                return nodeStatusInternal;
            }
            set
            {
                nodeStatusInternal = value;
                // A null status is stored but leaves the color unchanged. No notification is
                // raised for nodeStatus itself, only for A2BTrxColor.
                if (nodeStatusInternal != null)
                    updateDiscoveryStatus();

            }
        }
        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// INotifyPropertyChanged Notify Helper
        /// </summary>
        /// <param name="propertyName"></param>
        void onPropertyChanged(string propertyName)
        {
            // Skips raising the event when no handler is attached.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
        /// <summary>
        /// Example: discovered with no failure gives the on color; not discovered gives the off
        /// color whatever the failure flag is; discovered with a failure gives the error color.
        /// </summary>
        private void updateDiscoveryStatus()
        {
           if(nodeStatusInternal.NodeDiscovered == true && nodeStatusInternal.HasAnyFailure == false)
                A2BTrxColor = new string(Constants.A2BOnStatusColor.ToCharArray());/*diplays green LED only when node is discovered without errors*/
            else if(nodeStatusInternal.NodeDiscovered == false)
                A2BTrxColor = new string(Constants.A2BOffStatusColor.ToCharArray());/*Indicates node is not discovered*/
            else if (nodeStatusInternal.NodeDiscovered == true && nodeStatusInternal.HasAnyFailure == true)
                A2BTrxColor = new string(Constants.A2BErrorStatusColor.ToCharArray());/* Indicates node is discovered but has errors during discovery */
        }
    }
}
