/*
 * Keeps the state of a compact transceiver card: the chosen part variant, the SPI enable checkbox
 * value and whether it can be changed, a status colour, and the list of selectable variants.
 * Choosing a variant reads that variant's feature flags and sets the SPI state from them, while
 * assigning a node discovery status turns it into a colour. Most setters raise PropertyChanged,
 * and the hosting plugin matches those names against its plugin properties. The view model is
 * created and bound as DataContext by the Minimized control, so callers reach it through that
 * control's ViewModel.
 */
using System.Windows.Controls;
using DortaTor.A2bSdk.Api;
using System.ComponentModel;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Plugins;
using System.Collections.Generic;
using DortaTor.A2bSdk.Extension;
using TrxInfo = DortaTor.A2bSdk.Extension.TrxInfo;
using DortaTor.A2bSdk.Extension.TrxInfo;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD243xMainInternals
{
    public partial class Minimized : UserControl
    {
        public MinimizedViewModel ViewModel { get; set; }

        public Minimized()
        {
            InitializeComponent();
            // Created after InitializeComponent and set as DataContext, so the XAML bindings
            // resolve against this instance.
            this.ViewModel = new MinimizedViewModel();
            this.DataContext = this.ViewModel;

        }
    }

    public class MinimizedViewModel : INotifyPropertyChanged
    {
        private string _SelectedItem;
        private string _TextItem;
        private NodeDiscoveryStatus _nodeStatus;
        private string _A2BTrxcolor;
        private bool _SpiEn;
        private bool _SpiEnIsEnabled;
        private bool _CanEnableTransceiverPartComboBox;
        public event PropertyChangedEventHandler PropertyChanged;

        private List<string> _itemsList;

        public MinimizedViewModel()
        {
            this._SelectedItem = string.Empty;
            this._TextItem = string.Empty;
            this._nodeStatus = new NodeDiscoveryStatus();
            // Starts gray, the same colour SetTransceiverStatus uses for a node that has not been
            // discovered.
            _A2BTrxcolor = A2bSdkInfo.UIColorInfo.Gray;
            _SpiEnIsEnabled = true;
            _CanEnableTransceiverPartComboBox = true;
            itemsList = A2bSdkInfo.VariantInfo.VariantList[TrxInfo.A2bSdkInfo.VariantInfo.AD243xBasePartName];
        }
        private void NotifyPropertyChanged(string property)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }

        #region Properties
        public string A2BTrxColor
        {
            get { return _A2BTrxcolor; }
            set
            {
                _A2BTrxcolor = value;
                // The event name comes from a TrxInfo constant instead of nameof, and the plugin
                // uses this name both to find its plugin property and to read the value back by
                // reflection.
                NotifyPropertyChanged(TrxInfo.A2bSdkInfo.Property.A2BTrxColor);
            }
        }



        public string ProductVariant
        {
            get
            {
                return _SelectedItem;
            }
            set
            {
                // The previous value is kept so a switch between two of the three listed parts can
                // be told apart from any other change.
                var tempSelectedItem = _SelectedItem;
                _SelectedItem = value;
                // Example: AD2430 to AD2433 only forces SpiEn on, leaves SpiEnIsEnabled as it was
                // and skips the feature table. A first selection from the empty starting value
                // always falls to the next branch. A variant missing from ProdInfoAD243x leaves
                // the SPI state unchanged.
                if ((_SelectedItem == A2bSdkInfo.VariantInfo.AD2430PartName || _SelectedItem == A2bSdkInfo.VariantInfo.AD2431PartName || _SelectedItem == A2bSdkInfo.VariantInfo.AD2433PartName) && (tempSelectedItem == A2bSdkInfo.VariantInfo.AD2430PartName || tempSelectedItem == A2bSdkInfo.VariantInfo.AD2431PartName || tempSelectedItem == A2bSdkInfo.VariantInfo.AD2433PartName))
                {
                    if (SpiEn == false)
                    {
                        SpiEn = true;
                    }
                }
                else if (TrxInfo.A2bSdkInfo.VariantInfo.ProdInfoAD243x.ContainsKey(value))
                {
                    // The flags are copied into a new dictionary, so the shared table entry is not
                    // the stored instance.
                    SupportedFieldList = new Dictionary<string, bool>(TrxInfo.A2bSdkInfo.VariantInfo.ProdInfoAD243x[value]);
                    HandleSPISupport(SupportedFieldList);
                    
                }
                // Raised after HandleSPISupport, so any SpiEn and SpiEnIsEnabled notifications are
                // sent before the variant's own.
                NotifyPropertyChanged(nameof(ProductVariant));
            }
        }

        public bool CanEnableTransceiverPartComboBox
        {
            get { return _CanEnableTransceiverPartComboBox; }
            set
            {
                _CanEnableTransceiverPartComboBox = value;
                NotifyPropertyChanged("CanEnableTransceiverPartComboBox");
            }
        }
 
       

        public string TextItem
        {
            get
            {
                return _TextItem;
            }
            set
            {
                _TextItem = value;
                NotifyPropertyChanged("TextItem");
            }
        }


        /// <summary>
        /// Assigning null stores null but keeps the current colour, and this setter raises no
        /// PropertyChanged of its own.
        /// </summary>
        public NodeDiscoveryStatus nodeStatus
        {
            get { return _nodeStatus; }
            set
            {
                _nodeStatus = value;
                if(_nodeStatus != null)
                {
                    SetTransceiverStatus();
                }
               
            }
        }

 

        Dictionary<string, bool> _SupportedfieldList;
        /// <summary>
        /// Written only by the ProductVariant setter.
        /// </summary>
        private Dictionary<string, bool> SupportedFieldList
        {
            get { return _SupportedfieldList; }
            set
            {
                _SupportedfieldList = value;
            }
        }

        public bool SpiEn
        {
            get { return _SpiEn; }
            set
            {
                _SpiEn = value;
                NotifyPropertyChanged(TrxInfo.A2bSdkInfo.Property.SPIEnable); }
        }

        public bool SpiEnIsEnabled
        {
            get { return _SpiEnIsEnabled; }
            set
            {
                _SpiEnIsEnabled = value;
                NotifyPropertyChanged(TrxInfo.A2bSdkInfo.Property.SPIEnablePresent);
            }
        }

        /// <summary>
        /// The setter raises no notification, so replacing the list after binding does not refresh
        /// the view.
        /// </summary>
        public List<string> itemsList
        {
            get { return _itemsList; }
            set
            {
                _itemsList = value;
            }
        }

        /// <summary>
        /// Discovered with no failure gives green, not discovered gives gray, and discovered with a
        /// failure gives red. Together the three branches cover every combination of the two flags.
        /// </summary>
        void SetTransceiverStatus()
        {
            if (_nodeStatus.NodeDiscovered && !_nodeStatus.HasAnyFailure)
            {
                A2BTrxColor = A2bSdkInfo.UIColorInfo.Green;
            }
            else if( _nodeStatus.NodeDiscovered == false)
            {
                A2BTrxColor = A2bSdkInfo.UIColorInfo.Gray;
            }
            else if(_nodeStatus.NodeDiscovered && _nodeStatus.HasAnyFailure)
            {
                A2BTrxColor = A2bSdkInfo.UIColorInfo.Red;
            }
        }

        /// <summary>
        /// Every flag is visited and later matches overwrite earlier ones. With SPIInterrupt true
        /// and SPIEnablePresent true, the result depends on which key the dictionary enumerates
        /// last.
        /// </summary>
        private void HandleSPISupport(Dictionary<string, bool> supportList)
        {
            foreach (KeyValuePair<string, bool> kvp in supportList)
            {
                var key = kvp.Key;

                switch (key)
                {
                    case A2bSdkInfo.Property.SPIInterrupt:
                        // A false SPIInterrupt flag leaves the SPI state untouched.
                        if (kvp.Value == true)
                        {
                            SpiEn = false;
                            SpiEnIsEnabled = false;
                        }
                        break;
                    case A2bSdkInfo.Property.SPIEnablePresent:
                        if (kvp.Value == true)
                        {
                            SpiEn = true;
                            SpiEnIsEnabled = true;
                        }
                        else
                        {
                            // When the variant reports no SPI enable, the checkbox is cleared and
                            // locked.
                            SpiEn = false;
                            SpiEnIsEnabled = false;
                        }
                        break;
                    default:
                        break;
                }

            }
        }
        #endregion Properties


    }



}
