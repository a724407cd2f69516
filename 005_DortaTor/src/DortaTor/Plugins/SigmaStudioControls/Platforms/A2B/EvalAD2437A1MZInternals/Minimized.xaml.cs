using System.ComponentModel;
using System.Collections.Generic;

using System.Windows.Controls;

using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Documents;

namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2437A1MZInternals
{
    #region Minimized View
    /// <summary>
    /// Interaction logic for Minimized.xaml
    /// </summary>
    public partial class Minimized : UserControl
    {
        #region Properties & Fields

        /// <summary>
        /// Holds the view model created in the constructor; the setter does not reset DataContext,
        /// so a replacement is not seen by the bindings.
        /// </summary>
        MinimizedViewModel viewModel;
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
        /// <summary>
        /// InitializeComponent must run first so the named elements exist before DataContext is
        /// set.
        /// </summary>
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
        #region Properties & INotifyPropertyChanged Event


        /// <summary>
        /// The ComboBox gets exactly two entries, in this order. SelectedItem starts as an empty
        /// string that matches neither entry, so nothing is shown as selected at first.
        /// </summary>
        public MinimizedViewModel()
        {
            itemsList = new List<string>();
            selectedItemInternal = string.Empty;
            A2BTrxColorInternal = new string(Constants.A2BOffStatusColor.ToCharArray());
            nodeStatusInternal = new A2bSdk.Api.NodeDiscoveryStatus();
            // The list is a plain List, so entries added after binding do not raise change
            // notifications and would not show in the ComboBox.
            itemsList.Add("1 ST");
            itemsList.Add("2 PN");
        }
        /// <summary>
        /// INotifyPropertyChanged Implementation
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// PropertyChanged events trigger helper
        /// </summary>
        /// <param name="propertyName">Name of the prperty</param>
        void onPropertyChanged(string propertyName)
        {
            // Without subscribers, such as before the binding attaches, there is nothing to
            // notify.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Items offered in the selection list.
        /// </summary>
        public List<string> itemsList { get; set; }
        string selectedItemInternal;

        /// <summary>
        /// Selected item of the list.
        /// </summary>
        public string SelectedItem
        {
            get
            {
                return selectedItemInternal;
            }
            // Takes whatever the ComboBox writes back, including null when the selection is
            // cleared; the value is not checked against itemsList.
            set
            {
                selectedItemInternal = value;
                onPropertyChanged("SelectedItem");
            }
        }
        string A2BTrxColorInternal;

        /// <summary>
        /// Brush name or colour text bound to the TextBlock Background; every set raises
        /// PropertyChanged, even when the value is unchanged.
        /// </summary>
        public string A2BTrxColor
        {
            get
            {
                return A2BTrxColorInternal;
            }
            set
            {
                A2BTrxColorInternal = value;
                onPropertyChanged("A2BTrxColor");
            }
        }

        A2bSdk.Api.NodeDiscoveryStatus nodeStatusInternal;

        /// <summary>
        /// Assigning null stores null but leaves the colour as it was; any other value recomputes
        /// the colour immediately.
        /// </summary>
        public A2bSdk.Api.NodeDiscoveryStatus NodeStatus
        {
            get
            {
                return nodeStatusInternal;
            }
            set
            {
                nodeStatusInternal = value;
                if (nodeStatusInternal != null)
                    updateDiscoveryStatus();
            }
        }
        #endregion
        /// <summary>
        /// Maps discovered and no failure to on, not discovered to off, and discovered with a
        /// failure to error. Since the branches are tested in this order, HasAnyFailure is ignored
        /// when the node is not discovered.
        /// </summary>
        private void updateDiscoveryStatus()
        {
            if (nodeStatusInternal.NodeDiscovered == true && nodeStatusInternal.HasAnyFailure == false)
                A2BTrxColor = new string(Constants.A2BOnStatusColor.ToCharArray());/*diplays green LED only when node is discovered without errors*/
            else if (nodeStatusInternal.NodeDiscovered == false)
                A2BTrxColor = new string(Constants.A2BOffStatusColor.ToCharArray());/*Indicates node is not discovered*/
            else if (nodeStatusInternal.NodeDiscovered == true && nodeStatusInternal.HasAnyFailure == true)
                A2BTrxColor = new string(Constants.A2BErrorStatusColor.ToCharArray());/* Indicates node is discovered but has errors during discovery */
        }
    }

    #endregion
}
