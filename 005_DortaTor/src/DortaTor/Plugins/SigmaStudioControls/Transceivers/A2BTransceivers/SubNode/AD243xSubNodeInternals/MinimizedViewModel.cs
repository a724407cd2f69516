/*
 * Holds the bindable state of the minimized subnode view: the selected part variant, the variant
 * list, discovery status and color, and visibility strings for the pin labels. Selecting a variant
 * copies its field flags from the SDK product info and recomputes pin visibility from them, and
 * setting a discovery status recomputes the color. Each bound property raises PropertyChanged
 * under its own name, which AD243xMinimizedUI uses to forward matching properties to the host.
 */
using System;
using System.Collections.Generic;
using System.CodeDom;
using DortaTor.A2bSdk.Extension;
using DortaTor.A2bSdk.Extension.TrxInfo;
using DortaTor.A2bSdk.Api;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD243xSubNodeInternals
{
    public class MinimizedViewModel : INotifyPropertyChanged
    {
        private string _selectedItem;
        private string _textItem;
        private NodeDiscoveryStatus _nodeStatus;
        private string _a2BTrxColor;
        private string _pinName_I2CMaster_Visibility;
        private string _pinName_SPIMaster_Visibility;
        private string _pinName_Tx_Visibility;
        private string _pinName_Rx_Visibility;
        private string _pinName_B_Visibility;

        private Dictionary<string, bool> _fieldStatusList;
        private bool _canEnableTransceiverPartComboBox;

        public MinimizedViewModel()
        {
            // A new model starts as not discovered, with only the B pin label visible and the part
            // combo box enabled.
            _selectedItem = string.Empty;
            _textItem = string.Empty;
            _nodeStatus = new NodeDiscoveryStatus();
            _a2BTrxColor = A2bPluginColors.A2bTransceiverNotDiscovered;
            _pinName_I2CMaster_Visibility = StringTable.VisibilityHidden;
            _pinName_SPIMaster_Visibility = StringTable.VisibilityHidden;
            _pinName_Tx_Visibility = StringTable.VisibilityHidden;
            _pinName_Rx_Visibility = StringTable.VisibilityHidden;
            _pinName_B_Visibility = StringTable.VisibilityVisible;
            _canEnableTransceiverPartComboBox = true;
            // Read once from the "Subnode" entry; itemsList raises no change notification, so
            // bindings only see this initial list.
            itemsList = A2bSdkInfo.VariantInfo.VariantList["Subnode"];
        }

        private Dictionary<string, bool> fieldStatusList
        {
            get { return _fieldStatusList; }
            set { _fieldStatusList = value; }
        }

        public string A2BTrxColor
        {
            get { return _a2BTrxColor; }
            set
            {
                _a2BTrxColor = value;
                OnPropertyChanged("A2BTrxColor");
            }
        }

        public string SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                _selectedItem = value;
                // _selectedItem is assigned before this check because ModifyPinVisibility compares
                // SelectedItem with "ADXL1002". A value missing from the product info keeps the
                // previous flags and pin visibilities.
                if (A2bSdkInfo.VariantInfo.ProdInfoAD243x.ContainsKey(value))
                {
                    // Copying the flags into a new dictionary means later changes to this map
                    // leave the SDK's shared entry unchanged.
                    fieldStatusList = new Dictionary<string, bool>(A2bSdkInfo.VariantInfo.ProdInfoAD243x[value]);
                    ModifyPinVisibility(fieldStatusList);
                }
                // Raised after any pin-visibility notifications from ModifyPinVisibility, so
                // listeners get SelectedItem last.
                OnPropertyChanged("SelectedItem");
            }
        }

        public bool CanEnableTransceiverPartComboBox
        {
            get { return _canEnableTransceiverPartComboBox; }
            set { _canEnableTransceiverPartComboBox = value;
                OnPropertyChanged("CanEnableTransceiverPartComboBox");
            }
        }

        public string TextItem
        {
            get { return _textItem; }
            set
            {
                _textItem = value;
                OnPropertyChanged("TextItem");
            }
        }

        /// <summary>
        /// This setter raises no PropertyChanged for nodeStatus itself; listeners are notified only
        /// through A2BTrxColor, which OnNodeStatusChanged always reassigns.
        /// </summary>
        public NodeDiscoveryStatus nodeStatus
        {
            get { return _nodeStatus; }
            set
            {
                _nodeStatus = value;
                OnNodeStatusChanged();
            }
        }

        public string PinName_I2CMaster_Visibility
        {
            get { return _pinName_I2CMaster_Visibility; }
            set
            {
                _pinName_I2CMaster_Visibility = value;
                OnPropertyChanged("PinName_I2CMaster_Visibility");
            }
        }

        public string PinName_SPIMaster_Visibility
        {
            get { return _pinName_SPIMaster_Visibility; }
            set
            {
                _pinName_SPIMaster_Visibility = value;
                OnPropertyChanged("PinName_SPIMaster_Visibility");
            }
        }

        public string PinName_Tx_Visibility
        {
            get { return _pinName_Tx_Visibility; }
            set
            {
                _pinName_Tx_Visibility = value;
                OnPropertyChanged("PinName_Tx_Visibility");
            }
        }

        public string PinName_Rx_Visibility
        {
            get { return _pinName_Rx_Visibility; }
            set
            {
                _pinName_Rx_Visibility = value;
                OnPropertyChanged("PinName_Rx_Visibility");
            }
        }

        public string PinName_B_Visibility
        {
            get { return _pinName_B_Visibility; }
            set
            {
                _pinName_B_Visibility = value;
                OnPropertyChanged("PinName_B_Visibility");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public List<string> itemsList
        {
            get;set;
        }

        /// <summary>
        /// Copying the delegate to a local keeps the null check and the call on the same handler
        /// list if a subscriber detaches in between.
        /// </summary>
        private void OnPropertyChanged(string name)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }

        private void OnNodeStatusChanged()
        {
            // The three branches cover every case. Discovered with no failure gives the discovered
            // color, not discovered gives the not-discovered color whatever HasAnyFailure holds,
            // and discovered with a failure gives the failed color. nodeStatus must not be null,
            // or reading NodeDiscovered throws NullReferenceException.
            if (nodeStatus.NodeDiscovered && !nodeStatus.HasAnyFailure)
            {
                A2BTrxColor = A2bPluginColors.A2bTransceiverDiscovered;
            }
            else if (!nodeStatus.NodeDiscovered)
            {
                A2BTrxColor = A2bPluginColors.A2bTransceiverNotDiscovered;
            }
            else if (nodeStatus.NodeDiscovered && nodeStatus.HasAnyFailure)
            {
                A2BTrxColor = A2bPluginColors.A2bTransceiverDiscoveryFailed;
            }
        }
        /// <summary>
        /// Maps each flag of the selected variant to one pin label, and for most flags true hides
        /// the label. Example: {IS_I2C_MASTER: true, IS_SPI_MASTER: false} hides the I2C master
        /// label and shows the SPI master label. Keys not tested here change nothing.
        /// </summary>
        private void ModifyPinVisibility(Dictionary<string, bool> fieldStatusList)
        {
            //Get variant list
            //Get variant Info
            foreach (var field in fieldStatusList)
            {
                Dictionary<string, List<string>> variantList = new Dictionary<string, List<string>>(A2bSdkInfo.VariantInfo.VariantList);
                Dictionary<string, Dictionary<string, bool>> prodInfoAD243x = new Dictionary<string, Dictionary<string, bool>>(A2bSdkInfo.VariantInfo.ProdInfoAD243x);
                foreach (var variant in variantList)
                {
                    // Only the "Subnode" entry can pass, and only while both SDK tables contain
                    // "ADXL1002". Because dictionary keys are unique, each flag is applied at most
                    // once per call; if this test fails, no label changes.
                    if(variant.Key == "Subnode" && variant.Value.Contains("ADXL1002") && prodInfoAD243x.ContainsKey("ADXL1002") )
                    {
                        // IS_GPIO_INPUT is the one flag that depends on the selection: with
                        // "ADXL1002" selected, true shows the B label, and with any other variant
                        // true hides it.
                        if (field.Key == "IS_GPIO_INPUT")
                        {
                            if (SelectedItem == "ADXL1002")
                            {
                                PinName_B_Visibility = field.Value ? StringTable.VisibilityVisible : StringTable.VisibilityHidden;
                            }
                            else
                            {
                                PinName_B_Visibility = field.Value ? StringTable.VisibilityHidden : StringTable.VisibilityVisible;
                            }
                        }
                        else if (field.Key == "IS_I2C_MASTER")
                        {
                            PinName_I2CMaster_Visibility = field.Value ? StringTable.VisibilityHidden : StringTable.VisibilityVisible;
                        }
                        else if (field.Key == "IS_SPI_MASTER")
                        {
                            PinName_SPIMaster_Visibility = field.Value ? StringTable.VisibilityHidden : StringTable.VisibilityVisible;
                        }
                        else if (field.Key == "IS_TDM_TX")
                        {
                            // IS_TDM_TX sets the Rx label here, and IS_TDM_RX below sets the Tx
                            // label.
                            PinName_Rx_Visibility = field.Value ? StringTable.VisibilityHidden : StringTable.VisibilityVisible;
                        }
                        else if (field.Key == "IS_TDM_RX")
                        {
                            PinName_Tx_Visibility = field.Value ? StringTable.VisibilityHidden : StringTable.VisibilityVisible;
                        }
                    }
                }
            }
        }
    }
}
