/*
 * Holds the bindable state behind the minimized main-node view: the selected part, free text, the
 * selector's enable flag, the variant item list and a discovery status shown as a colour. Each
 * string or bool setter stores its value and raises PropertyChanged under its own name. Assigning
 * nodeStatus raises nothing for itself and instead recomputes A2BTrxColor through updateStatus.
 * The event uses hand-written accessors that swap the delegate atomically.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension.TrxInfo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Media;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD2428MainInternals
{
    public class MinimizedViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        #region <<< Data >>>
        #region >>> Private <<<

        private string _selectedItem = string.Empty;
        private string _textItem = string.Empty;
        private NodeDiscoveryStatus _a2bNodeStatus = new NodeDiscoveryStatus();
        /// <summary>
        /// The colour is kept as the string form of a WPF Color and starts as the DarkGray that
        /// updateStatus uses for an undiscovered node.
        /// </summary>
        private string _a2bTrxColor = Colors.DarkGray.ToString();
        private bool _canEnableTransceiverPartComboBox = true;
        private System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
        private List<string> _itemList;

        #endregion

        #region >>> Public <<<

        public string A2BTrxColor
        {
            get { return _a2bTrxColor; }
            set 
            { 
                _a2bTrxColor = value;
                NotifyPropertyChanged(nameof(A2BTrxColor));
            }
        }

        public string SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                _selectedItem = value;
                NotifyPropertyChanged(nameof(SelectedItem));
            }
        }

        public bool CanEnableTransceiverPartComboBox
        {
            get { return _canEnableTransceiverPartComboBox; }
            set 
            { 
                _canEnableTransceiverPartComboBox = value;
                NotifyPropertyChanged(nameof(CanEnableTransceiverPartComboBox));
            }
        }

        public string TextItem
        {
            get { return _textItem; }
            set
            {
                _textItem = value;
                NotifyPropertyChanged(nameof(TextItem));
            }
        }

        /// <summary>
        /// The value must not be null, because updateStatus reads its members at once. Subscribers
        /// learn of the change only through the resulting A2BTrxColor notification.
        /// </summary>
        public NodeDiscoveryStatus nodeStatus
        {
            get { return _a2bNodeStatus; }
            set
            {
                _a2bNodeStatus = value; updateStatus();
            }
        }

        /// <summary>
        /// Setting this raises no PropertyChanged, so a list replaced after binding is not picked
        /// up by the view.
        /// </summary>
        public List<string> itemsList 
        { 
            get { return _itemList; }
            set { _itemList = value; }
         }
        #endregion

        #region >>> Events <<<

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // The loop reads the current delegate, builds the combined one and stores it only
                // if the field still holds what was read. If another thread changed the field in
                // the meantime, CompareExchange returns the newer value and the attempt repeats.
                System.ComponentModel.PropertyChangedEventHandler handler = _propertyChanged;
                System.ComponentModel.PropertyChangedEventHandler _handler;
                do
                {
                    _handler = handler;
                    System.ComponentModel.PropertyChangedEventHandler desired = (System.ComponentModel.PropertyChangedEventHandler)Delegate.Combine(_handler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, desired, _handler);
                }
                while ((object)handler != _handler);
            }
            remove
            {
                // Uses the same retry pattern as add, with Delegate.Remove building the reduced
                // delegate; removing a handler that was never added leaves the list unchanged.
                System.ComponentModel.PropertyChangedEventHandler handler = _propertyChanged;
                System.ComponentModel.PropertyChangedEventHandler _handler;
                do
                {
                    _handler = handler;
                    System.ComponentModel.PropertyChangedEventHandler desired = (System.ComponentModel.PropertyChangedEventHandler)Delegate.Remove(_handler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, desired, _handler);
                }
                while ((object)handler != _handler);
            }
        }

        #endregion
        #endregion <<< Data Ends >>>

        #region <<< Methods >>>

        #region >>> Protected <<<

        #endregion

        #region >>> Public <<<

        public MinimizedViewModel()
        {

            _selectedItem = string.Empty;
            _textItem = string.Empty;
            _a2bNodeStatus = new NodeDiscoveryStatus();
            _a2bTrxColor = Colors.DarkGray.ToString();
            _canEnableTransceiverPartComboBox = true;

            // The selector items come from the variant list registered under this key.
            itemsList = A2bSdkInfo.VariantInfo.VariantList["ADI_M_N3_EP"];
        }

        #endregion

        #region >>> Private <<<

        private void NotifyPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
                _propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Maps discovery state to a colour. Discovered with no failure gives LightGreen; not
        /// discovered gives DarkGray whatever HasAnyFailure says; discovered with a failure gives
        /// LightPink. The three branches cover every combination, so each call sets A2BTrxColor
        /// exactly once.
        /// </summary>
        private void updateStatus()
        {
            if (_a2bNodeStatus.NodeDiscovered && !_a2bNodeStatus.HasAnyFailure)
            {
                A2BTrxColor = Colors.LightGreen.ToString();
            }
            else if(!_a2bNodeStatus.NodeDiscovered)
            {
                A2BTrxColor = Colors.DarkGray.ToString();
            }
            else if (_a2bNodeStatus.NodeDiscovered && _a2bNodeStatus.HasAnyFailure)
            {
                A2BTrxColor = Colors.LightPink.ToString(); ;
            }
        }

        #endregion

        #endregion <<< Methods Ends >>>
    }
}
