/*
 * Holds the state bound by the minimized AD2328 transceiver view: the selected and typed text,
 * whether the part combo box is enabled, the part list, and a colour string for the link state.
 * Each settable property raises PropertyChanged with its own name, except nodeStatus, which
 * instead recomputes A2BTrxColor and so notifies through that property.
 */
using DortaTor.A2bSdk.Extension.TrxInfo;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD2328MainInternals
{
    public partial class MinimizedViewModel : INotifyPropertyChanged
    {
        string selITem;
        string txtItem;
        A2bSdk.Api.NodeDiscoveryStatus _nodeLinkStatus;
        string _A2BTrxColor = DefaultColor;
        bool _canEnableTransceiverPartComboBox;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Starts with empty strings, a fresh discovery status and the combo box enabled; the part
        /// list is the AD2328 entry of the SDK's variant table.
        /// </summary>
        public MinimizedViewModel()
        {
            selITem = string.Empty;
            txtItem = string.Empty;
            _nodeLinkStatus = new A2bSdk.Api.NodeDiscoveryStatus();
            _canEnableTransceiverPartComboBox = true;
            itemsList = A2bSdkInfo.VariantInfo.VariantList["AD2328"];
        }
        public string A2BTrxColor
        {
            get { return _A2BTrxColor; }
            set
            {
                _A2BTrxColor = value;
                OnPropertyChanged("A2BTrxColor");
            }
        }
        public string SelectedItem
        {
            get { return selITem; }
            set
            {
                selITem = value;
                OnPropertyChanged("SelectedItem");
            }
        }
        public bool CanEnableTransceiverPartComboBox
        {
            get { return _canEnableTransceiverPartComboBox; }
            set
            {
                _canEnableTransceiverPartComboBox = value;
                OnPropertyChanged("CanEnableTransceiverPartComboBox");
            }
        }
        public string TextItem
        {
            get { return txtItem; }
            set
            {
                txtItem = value;
                OnPropertyChanged("TextItem");
            }
        }
        public A2bSdk.Api.NodeDiscoveryStatus nodeStatus
        {
            get { return _nodeLinkStatus; }
            set
            {
                _nodeLinkStatus = value;
                setStatus();
            }
        }
        void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Not discovered gives the default colour whatever the failure flag says; discovered with
        /// no failure gives GoodLink and discovered with any failure gives ErrorLink, so the three
        /// branches cover every case.
        /// </summary>
        void setStatus()
        {
            if (nodeStatus.NodeDiscovered && !nodeStatus.HasAnyFailure)
            {
                A2BTrxColor = GoodLink;
            }
            else if (!nodeStatus.NodeDiscovered){ A2BTrxColor = DefaultColor; }
            else if (nodeStatus.NodeDiscovered && nodeStatus.HasAnyFailure){ A2BTrxColor = ErrorLink; }
        }
        /// <summary>
        /// Plain auto-property: replacing the list raises no PropertyChanged.
        /// </summary>
        public List<string> itemsList { get; set; }
    }
}
