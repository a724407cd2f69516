using System;
using System.Collections.Generic;
using System.Threading;


using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DortaTor.A2bSdk.Api;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;


namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2BAnalyzer.AnalyzerPlatformInternals
{
    /// <summary>
    /// Interaction logic for Minimized.xaml
    /// </summary>
    public partial class Minimized : UserControl
    {
        public MinimizedViewModel ViewModel { get; set; }

        /// <summary>
        /// Initializes a new instance of the Minimized class.
        /// </summary>
        public Minimized()
        {
            this.InitializeComponent();

            this.ViewModel = new MinimizedViewModel();
            // Bindings in the XAML resolve against this view model, so replacing ViewModel later
            // does not rebind the view.
            this.DataContext = this.ViewModel;
        }        

        /// <summary>
        /// Handles the event where a key is pressed inside the text box.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Args</param>
        private void flrSerialNumberBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Return commits the typed serial number; the setter may reject it and restore
            // the last accepted value.
            if (e.Key == Key.Return)
            {
                //update serial number at line 
                ViewModel.analyzerSerialNumber = (sender as TextBox).Text;
            }
        }

        /// <summary>
        /// Handles the event where serial number has been double-clicked.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Args</param>
        private void flrSerialNumberBox_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Marking the event handled stops the box's own double-click handling, leaving the
            // whole number selected.
            e.Handled = true;
            (sender as TextBox).SelectAll();
        }
    }

    /// <summary>
    /// View model of the A2BAnalyzer Modules
    /// </summary>
    public class MinimizedViewModel : INotifyPropertyChanged
    {
        private PropertyChangedEventHandler propertyChanged;

        List<string> _itemsList = new List<string>();
        private string pSelectedItem;
        /// <summary>
        /// oldSerialNum holds the last accepted serial number, used to undo an invalid entry.
        /// </summary>
        private string pAnalyzerSerialNumber, oldSerialNum;
        private string pA2BTrxColor;
        NodeDiscoveryStatus pnodeStatus = new NodeDiscoveryStatus();

        /// <summary>
        /// Initializes a new instance of the MinimizedViewModel class.
        /// </summary>
        public MinimizedViewModel()
        {
            this.pSelectedItem = string.Empty;
            this.pAnalyzerSerialNumber = "00000000";
            this.oldSerialNum = "00000000";
            this.pA2BTrxColor = "Green";
            // These strings are compared literally in SelectedItem and UpdateNodeTransceiver, so
            // the texts must change together.
            itemsList.Add("Post-Analysis-Mode");
            itemsList.Add("PassThrough-Mode");
            itemsList.Add("PassThroughMaster-Mode");
        }

        /// <summary>
        /// Event to fire if object properties are updated
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Lock-free add: retries until no other thread has swapped the delegate between
                // the read and the exchange.
                PropertyChangedEventHandler handler = this.propertyChanged;
                PropertyChangedEventHandler compare;
                do
                {
                    compare = handler;
                    PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Combine(compare, value);
                    handler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChanged, newHandler, compare);
                }
                while (handler != compare);
            }

            remove
            {
                // Same retry loop for removal; removing a handler that is not attached leaves the
                // list unchanged.
                PropertyChangedEventHandler handler = this.propertyChanged;
                PropertyChangedEventHandler compare;
                do
                {
                    compare = handler;
                    PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Remove(compare, value);
                    handler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChanged, newHandler, compare);
                }
                while (handler != compare);
            }
        }

        /// <summary>
        /// Property Changed Propagation
        /// </summary>
        private void NotifyPropertyChanged(String info)
        {
            // The null check guards against raising the event with no subscribers.
            if (propertyChanged != null)
            {                
                this.propertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Gets or sets itemsList.
        /// This will hold all list of items 
        /// </summary>
        public List<string> itemsList { get => _itemsList; set => _itemsList = value; }

        /// <summary>
        /// Gets or sets SelectedItem.
        /// This will tell to configue the plugin either in PassThrough mode/PassThroughMaster/Post Analysis Mode
        /// </summary>
        public string SelectedItem {
            get => pSelectedItem;
            set {
                pSelectedItem = value;               
                // Any value other than Post-Analysis-Mode, including empty or null, gives
                // GreenYellow.
                if (SelectedItem == "Post-Analysis-Mode")
                {
                    this.A2BTrxColor = "Green";
                }
                else
                {
                    this.A2BTrxColor = "GreenYellow";
                }                
                NotifyPropertyChanged("SelectedItem");
            }
        }

        /// <summary>
        /// Gets or sets analyzerSerialNumber.
        /// This will hold value of serial number
        /// </summary>
        public string analyzerSerialNumber {
            get => pAnalyzerSerialNumber;
            set {
                // Accepts one to eight hex digits; for example "1A2B" is kept, while "12345G" or
                // nine digits restore the previous number.
                if (IsSerialNumber(value))
                {
                    pAnalyzerSerialNumber = value;
                    oldSerialNum = pAnalyzerSerialNumber;
                    // The name raised here differs from the property name in case, so bindings on
                    // analyzerSerialNumber do not refresh from it.
                    NotifyPropertyChanged("AnalyzerSerialNumber");
                }
                else
                {
                    pAnalyzerSerialNumber = oldSerialNum;
                    // The rejected entry is still announced, so listeners see the restored value.
                    NotifyPropertyChanged("AnalyzerSerialNumber");
                }
            }
        }

        /// <summary>
        /// Checks whether the value is a valid serial number
        /// </summary>
        private bool IsSerialNumber(object value)
        {
            bool matched = false;
            string str = Convert.ToString(value);
            // Anchors make the whole string match, so padding or a 0x prefix is rejected.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"^[A-Fa-f0-9]{1,8}$");
            if(string.IsNullOrEmpty(str))
            {
                matched = false;
            }
            else
            {
                matched = regex.IsMatch(str);
            }            
            return matched;
        }

        /// <summary>
        /// Gets or sets A2BTrxColor.
        /// </summary>
        public string A2BTrxColor { get => pA2BTrxColor; set { pA2BTrxColor = value; NotifyPropertyChanged("A2BTrxColor"); } }

        /// <summary>
        /// Gets or sets  nodeStatus. This is node discovery status
        /// </summary>
        public NodeDiscoveryStatus nodeStatus { get => pnodeStatus; set
            {
                pnodeStatus = value;
                // A null status is stored but leaves the colour as it was.
                if (this.pnodeStatus != null)
                {
                    this.UpdateNodeTransceiver();
                }
            }
        }

        /// <summary>
        /// Updates A2B path depending on nodeDiscovery/Failure Status
        /// </summary>
        private void UpdateNodeTransceiver()
        {
            // A discovered node with no failures only turns Green in the two pass-through modes;
            // in Post-Analysis-Mode the colour is left unchanged.
            if (this.pnodeStatus.NodeDiscovered == true && this.pnodeStatus.HasAnyFailure == false)
            {
                if(this.SelectedItem == "PassThrough-Mode" || this.SelectedItem == "PassThroughMaster-Mode")
                {
                    this.A2BTrxColor = "Green";
                }
            }
            else if (this.pnodeStatus.NodeDiscovered == false)
            {
                // An undiscovered node shows GreenYellow whatever its failure flag.
                this.A2BTrxColor = "GreenYellow";
            }
            else if(this.pnodeStatus.NodeDiscovered == true && this.pnodeStatus.HasAnyFailure == true)
            {
                this.A2BTrxColor = "Red";
            }

        }
    }
}
