/*
 * Drives the visibility settings and change notifications of a transceiver general-view model.
 * Setting TrxVariant to a non-empty string runs TrxVariantChanged, which collapses Visibility
 * properties for certain variant strings. Each of those property setters raises PropertyChanged so
 * bound controls update. GenViewHelperVis picks one of three section layouts from two flags and
 * uses IDTabChanged to report which of three views is shown. Every event stores its handlers in a
 * private delegate field. The _notify methods raise these events with a
 * GeneralViewPropChangedEvent carrying a property name and value.
 */
using System.ComponentModel;
using DortaTor.A2bSdk.Api;
using System.Windows;


namespace A2bControls.Transceiver.BaseViewModels.GeneralView
{
    public partial class BaseGenViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Chooses a layout from TkWOdfJskp and T94OuepM3f, checked in that order, so TkWOdfJskp
        /// wins when both are true; with neither set, the last branch applies. Each branch hides
        /// exactly one of the three sections and sends IDTabChanged with true for one view name and
        /// false for the other two. For example, TkWOdfJskp false and T94OuepM3f true gives
        /// I2SSecView true, PDMViewVis false and SpreadSpecVis false.
        /// </summary>
        void GenViewHelperVis()
        {
            if (TkWOdfJskp)
            {
                visrdoi2csec = "Hidden";
                visrdgpiopinssec = "Visible";
                vismailboxsec = "Visible";
                _notifyIDTabValChanged(nameof(SpreadSpecVis), true);
                _notifyIDTabValChanged(nameof(I2SSecView), false);
                _notifyIDTabValChanged(nameof(PDMViewVis), false);
            }
            else if (T94OuepM3f)
            {
                visrdoi2csec = "Visible";
                visrdgpiopinssec = "Hidden";
                vismailboxsec = "Visible";
                _notifyIDTabValChanged(nameof(I2SSecView), true);
                _notifyIDTabValChanged(nameof(PDMViewVis), false);
                _notifyIDTabValChanged(nameof(SpreadSpecVis), false);
            }
            else
            {
                visrdoi2csec = "Visible";
                visrdgpiopinssec = "Visible";
                vismailboxsec = "Hidden";
                _notifyIDTabValChanged(nameof(PDMViewVis), true);
                _notifyIDTabValChanged(nameof(I2SSecView), false);
                _notifyIDTabValChanged(nameof(SpreadSpecVis), false);
            }
        }

        /// <summary>
        /// Plain pass-through to _typeValue that raises no notification. TrxVariantChanged reads
        /// it, so it must be set before TrxVariant for the node-type branch to see the intended
        /// node type.
        /// </summary>
        public ADI_A2B_NODE_TYPE _type
        {
            get
            {
                return _typeValue;
            }
            set
            {
                _typeValue = value;
            }
        }

        public string TrxVariant
        {
            get
            {
                return _TrxVariant;
            }
            set
            {
                // The value is stored even when it is null or empty, but the two handlers run only
                // for a non-empty string, with TrxVariantChanged before TrxVariant_TDMMode.
                _TrxVariant = value;
                if (!string.IsNullOrEmpty(_TrxVariant))
                {
                    TrxVariantChanged(_TrxVariant);
                    TrxVariant_TDMMode(_TrxVariant);
                }
            }
        }

        /// <summary>
        /// Like the other Visibility properties below, the setter raises PropertyChanged on every
        /// assignment, even when the value is unchanged.
        /// </summary>
        public Visibility SpreadSpecVis
        {
            get
            {
                return this._SpreadSpecVis;
            }
            set
            {
                this._SpreadSpecVis = value;
                _notifyPropertyChange(nameof(SpreadSpecVis));
            }
        }

        public Visibility I2SSecView
        {
            get
            {
                return this._I2SSecView;
            }
            set
            {
                this._I2SSecView = value;
                _notifyPropertyChange(nameof(I2SSecView));
            }
        }

        public Visibility PDMDataOutVis
        {
            get
            {
                return this._PDMDataOutVis;
            }
            set
            {
                this._PDMDataOutVis = value;
                _notifyPropertyChange(nameof(PDMDataOutVis));
            }
        }

        public Visibility ClkOnIO7Vis
        {
            get
            {
                return this._ClkOnIO7Vis;
            }
            set
            {
                this._ClkOnIO7Vis = value;
                _notifyPropertyChange(nameof(ClkOnIO7Vis));
            }
        }

        public Visibility PDMViewVis
        {
            get
            {
                return this._PDMViewVis;
            }
            set
            {
                this._PDMViewVis = value;
                _notifyPropertyChange(nameof(PDMViewVis));
            }
        }
        /// <summary>
        /// Matches the variant by exact, case-sensitive string equality and only ever assigns
        /// Collapsed. A variant in none of the three groups changes nothing, and nothing here sets
        /// a property back to Visible.
        /// </summary>
        void TrxVariantChanged(string TrxVariant)
        {
            if (TrxVariant == "ADAU1761PASTERYA" || TrxVariant == "ADAU1761PASTERYC")
            {
                SpreadSpecVis = Visibility.Collapsed;
                I2SSecView = Visibility.Collapsed;
                PDMDataOutVis = Visibility.Collapsed;
                ClkOnIO7Vis = Visibility.Collapsed;
            }

            else if (TrxVariant == "ADAU1787ARY" || TrxVariant == "ADAU1787WCBZ" || TrxVariant == "ADAU1787CPZ")
            {
                I2SSecView = Visibility.Collapsed;
            }

            else if (TrxVariant == "ADAU1452ABCPZ")
            {
                SpreadSpecVis = Visibility.Collapsed;
                // For this group the result depends on _type. A slave node collapses PDMDataOutVis
                // and ClkOnIO7Vis but leaves PDMViewVis alone, while any other node type collapses
                // PDMViewVis instead.
                if (this._type == ADI_A2B_NODE_TYPE.ADI_A2B_NODE_TYPE_SLAVE)
                {
                    PDMDataOutVis = Visibility.Collapsed;
                    ClkOnIO7Vis = Visibility.Collapsed;
                }
                else
                {
                    PDMViewVis = Visibility.Collapsed;
                }
            }
        }

        #region NotifyPropertyEvent

        /// <summary>
        /// Each event keeps its handlers in a private delegate field through explicit add and
        /// remove accessors. PropertyChanged is the INotifyPropertyChanged event that bindings
        /// subscribe to.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _PropertyChanged += value; }
            remove { _PropertyChanged -= value; }
        }
        public event System.EventHandler<GeneralViewPropChangedEvent> GenViewPropertyChanged
        {
            add { _GenViewPropertyChanged += value; }
            remove { _GenViewPropertyChanged -= value; }
        }
        public event System.EventHandler<GeneralViewPropChangedEvent> IDTabChanged
        {
            add { _IDTabChanged += value; }
            remove { _IDTabChanged -= value; }
        }
        public event System.EventHandler<GeneralViewPropChangedEvent> AssignTabChanged
        {
            add { _AssignTabChanged += value; }
            remove { _AssignTabChanged -= value; }
        }
        public event System.EventHandler<GeneralViewPropChangedEvent> SlotTabChanged
        {
            add { _SlotTabChanged += value; }
            remove { _SlotTabChanged -= value; }
        }
        public event System.EventHandler<GeneralViewPropChangedEvent> ControlTabChanged
        {
            add { _ControlTabChanged += value; }
            remove { _ControlTabChanged -= value; }
        }
        public event System.EventHandler<GeneralViewPropChangedEvent> HelperMsgChange
        {
            add { _HelperMsgChange += value; }
            remove { _HelperMsgChange -= value; }
        }


        /// <summary>
        /// The null-conditional invoke makes this and every other notify method do nothing when the
        /// matching event has no subscribers.
        /// </summary>
        public void _notifyPropertyChange(string propertyName)
        {
            _PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises PropertyChanged first, so bindings refresh, then GenViewPropertyChanged with the
        /// new value attached. The remaining notify methods raise only their own event and never
        /// PropertyChanged.
        /// </summary>
        public void _notifyGenViewPropertyChanged(string propertyName, object Val) {
            _PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            _GenViewPropertyChanged?.Invoke(this,
                new GeneralViewPropChangedEvent(propertyName, Val));
        }

        public void _notifyIDTabValChanged(string propertyName, object val)
        {
            _IDTabChanged?.Invoke(this, new GeneralViewPropChangedEvent(propertyName, val));
        }

        public void _notifyAssignTabChanged(string propertyName, object val)
        {
            _AssignTabChanged?.Invoke(this, new GeneralViewPropChangedEvent(propertyName, val));
        }

        public void _notifySlotTabChanged(string propertyName, object val)
        {
            _SlotTabChanged?.Invoke(this, new GeneralViewPropChangedEvent(propertyName, val));
        }

        public void _notifyControlTabChanged(string propertyName, object val)
        {
            _ControlTabChanged?.Invoke(this, new GeneralViewPropChangedEvent(propertyName, val));
        }
        /// <summary>
        /// Unlike the other notifiers, this one takes its value as a string rather than an object.
        /// </summary>
        public void NotifyHelperMsg(string propertyName, string val)
        {
            _HelperMsgChange?.Invoke(this, new GeneralViewPropChangedEvent(propertyName, val));
        }
        #endregion
    }
}
