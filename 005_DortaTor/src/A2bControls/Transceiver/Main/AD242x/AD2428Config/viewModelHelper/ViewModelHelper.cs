/*
 * Pushes view-model property edits into a NodePropertyHelper and re-raises them as register
 * address/value events. SetNodePropHelperInstance must run first: it stores the helper and
 * subscribes _nodeHelperPropertyUpdate, which records the helper's last updated address and value.
 * _handleA2BViewModelNotification writes the field to the helper and then raises PropertyChanged
 * with those recorded numbers.
 */
using System;
using A2bControls.Transceiver.BaseViewModels.GeneralView;

namespace A2bControls.Transceiver.Main.AD242x.AD2428Config.viewModelHelper
{
    public class ViewModelHelper
    {
        private DortaTor.A2bSdk.Extension.NodePropertyHelper _nodePropertyHelper;
        private DortaTor.A2bSdk.Api.NodeProp _localNodeProp;
        private int _RegAddress;
        private int _RegVal;
        public event EventHandler<A2BPropChangedEventHandlerArgs> PropertyChanged;

        public ViewModelHelper()
        {

        }
        
        /// <summary>
        /// Only the text before the first underscore names the register field, so "Gain_L" becomes
        /// "Gain", and a name with no underscore is passed whole; the value is sent as its ToString
        /// text.
        /// </summary>
        void _SetNodepropertyAndNotifyTransceiver(string variable, object value)

        {
            string[] _PropName = variable.Split('_');

            _nodePropertyHelper.SetRegField(_PropName[0], value.ToString());
        }

        public void SetNodePropHelperInstance(DortaTor.A2bSdk.Extension.NodePropertyHelper helper)
        {
            _nodePropertyHelper = helper;
            _nodePropertyHelper.PropertyChanged += _nodeHelperPropertyUpdate;

        }

        public void _handleA2BViewModelNotification(object sender, GeneralViewPropChangedEvent e)
        {
            A2BPropChangedEventHandlerArgs _eventArgs = new A2BPropChangedEventHandlerArgs();

            _SetNodepropertyAndNotifyTransceiver(e.PropertyName, e.Value);
            // These are the values last recorded by _nodeHelperPropertyUpdate, and they stay zero
            // until the helper has raised its event.
            _eventArgs.regAddr = _RegAddress;
            _eventArgs.regVal = _RegVal;
            _OnPropertyChanged(_eventArgs);
        }
        private void _OnPropertyChanged(A2BPropChangedEventHandlerArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        private void _nodeHelperPropertyUpdate(object sender, DortaTor.A2bSdk.Extension.NodeHelperPropertyChangedEvent e)
        {
            _RegAddress=(int)e.updatedAddr;
            _RegVal=( int)e.updatedVal ;
        }
    }

    public class A2BPropChangedEventHandlerArgs : EventArgs
    {

        private int _regAddr;
        private int _regVal;
        public int regAddr
        {
            get { return _regAddr; }
            set { _regAddr = value; }
        }
        public int regVal
        {
            get { return _regVal; }
            set { _regVal = value; }
        }


    }


}
