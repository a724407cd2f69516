using System.ComponentModel;
using DortaTor.A2bSdk.Api;
using System.Windows;


namespace A2bControls.Transceiver.BaseViewModels.GeneralView
{
    public partial class BaseGenViewModel : INotifyPropertyChanged
    {
        void GenViewHelperVis()
        {
            // The three branches are exclusive and checked in order, so when both flags are set
            // only this first branch runs.
            if (TkWOdfJskp)
            {
                // The section fields hold the strings "Visible" or "Hidden", not Visibility
                // values; each branch leaves exactly one of the three sections hidden.
                visrdoi2csec = "Hidden";
                visrdgpiopinssec = "Visible";
                vismailboxsec = "Visible";
                // These events carry bool values, not Visibility, so handlers on the
                // identification tab must read the value as a flag.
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
        /// Assigning this raises no change notification and does not re-evaluate the variant-based
        /// visibility.
        /// </summary>
        public ADI_A2B_NODE_TYPE _type
        {
            get
            {
                return KG3Iaa0afT;
            }
            set
            {
                KG3Iaa0afT = value;
            }
        }

        public string TrxVariant
        {
            get
            {
                return QFUISlP9cI;
            }
            set
            {
                QFUISlP9cI = value;
                // On null or empty, the value is stored but no variant handling runs, so
                // visibility stays as it was before.
                if (!string.IsNullOrEmpty(QFUISlP9cI))
                {
                    // The visibility update runs before the TDM-mode handling for the same
                    // variant.
                    TrxVariantChanged(QFUISlP9cI);
                    TrxVariant_TDMMode(QFUISlP9cI);
                }
            }
        }

        public Visibility SpreadSpecVis
        {
            get
            {
                return this.SZsIgCU1T1;
            }
            set
            {
                this.SZsIgCU1T1 = value;
                _notifyPropertyChange(nameof(SpreadSpecVis));
            }
        }

        public Visibility I2SSecView
        {
            get
            {
                return this.Th5IsnEb6m;
            }
            set
            {
                this.Th5IsnEb6m = value;
                _notifyPropertyChange(nameof(I2SSecView));
            }
        }

        public Visibility PDMDataOutVis
        {
            get
            {
                return this.wAMI3krOW7;
            }
            set
            {
                this.wAMI3krOW7 = value;
                _notifyPropertyChange(nameof(PDMDataOutVis));
            }
        }

        public Visibility ClkOnIO7Vis
        {
            get
            {
                return this.zokInnRjrp;
            }
            set
            {
                this.zokInnRjrp = value;
                _notifyPropertyChange(nameof(ClkOnIO7Vis));
            }
        }

        public Visibility PDMViewVis
        {
            get
            {
                return this.VxGIEQRXJw;
            }
            set
            {
                this.VxGIEQRXJw = value;
                _notifyPropertyChange(nameof(PDMViewVis));
            }
        }
        void TrxVariantChanged(string TrxVariant)
        {
            // Each branch only collapses sections and never sets one back to Visible, so switching
            // variants does not restore sections collapsed by an earlier variant.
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
                // The result depends on _type as it is when TrxVariant is set; changing _type
                // afterwards does not re-run this check.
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

        public event PropertyChangedEventHandler PropertyChanged
        {
            // Handlers go into a private delegate, so _notifyPropertyChange and
            // _notifyGenViewPropertyChanged are the ways shown here to raise PropertyChanged.
            add { ee += value; }
            remove { ee -= value; }
        }
        public event System.EventHandler<GeneralViewPropChangedEvent> GenViewPropertyChanged
        {
            add { IA4I5MfWXh += value; }
            remove { IA4I5MfWXh -= value; }
        }
        public event System.EventHandler<GeneralViewPropChangedEvent> IDTabChanged
        {
            add { DM1IM9net0 += value; }
            remove { DM1IM9net0 -= value; }
        }
        public event System.EventHandler<GeneralViewPropChangedEvent> AssignTabChanged
        {
            add { uYlIURhuyo += value; }
            remove { uYlIURhuyo -= value; }
        }
        public event System.EventHandler<GeneralViewPropChangedEvent> SlotTabChanged
        {
            add { CnpIZK1WoY += value; }
            remove { CnpIZK1WoY -= value; }
        }
        public event System.EventHandler<GeneralViewPropChangedEvent> ControlTabChanged
        {
            add { YhcIwn27Vc += value; }
            remove { YhcIwn27Vc -= value; }
        }
        public event System.EventHandler<GeneralViewPropChangedEvent> HelperMsgChange
        {
            add { JAlIrwIM3N += value; }
            remove { JAlIrwIM3N -= value; }
        }


        /// <summary>
        /// The null-conditional call makes this a no-op while no handler is attached.
        /// </summary>
        public void _notifyPropertyChange(string propertyName)
        {
            ee?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises PropertyChanged first, then GenViewPropertyChanged with the new value, so
        /// bindings refresh before the general-view listeners run.
        /// </summary>
        public void _notifyGenViewPropertyChanged(string propertyName, object Val) {
            ee?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            IA4I5MfWXh?.Invoke(this,
                new GeneralViewPropChangedEvent(propertyName, Val));
        }

        /// <summary>
        /// Unlike _notifyGenViewPropertyChanged, this and the other tab notifiers leave
        /// PropertyChanged unraised, so WPF bindings do not refresh from them.
        /// </summary>
        public void _notifyIDTabValChanged(string propertyName, object val)
        {
            DM1IM9net0?.Invoke(this, new GeneralViewPropChangedEvent(propertyName, val));
        }

        public void _notifyAssignTabChanged(string propertyName, object val)
        {
            uYlIURhuyo?.Invoke(this, new GeneralViewPropChangedEvent(propertyName, val));
        }

        public void _notifySlotTabChanged(string propertyName, object val)
        {
            CnpIZK1WoY?.Invoke(this, new GeneralViewPropChangedEvent(propertyName, val));
        }

        public void _notifyControlTabChanged(string propertyName, object val)
        {
            YhcIwn27Vc?.Invoke(this, new GeneralViewPropChangedEvent(propertyName, val));
        }
        /// <summary>
        /// Only string values can be sent here, unlike the tab notifiers, which take any object.
        /// </summary>
        public void NotifyHelperMsg(string propertyName, string val)
        {
            JAlIrwIM3N?.Invoke(this, new GeneralViewPropChangedEvent(propertyName, val));
        }
        #endregion
    }
}
