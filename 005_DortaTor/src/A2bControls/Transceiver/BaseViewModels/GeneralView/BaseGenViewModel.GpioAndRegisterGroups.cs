using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using System.Collections.ObjectModel;
using A2BControlUtility;


namespace A2bControls.Transceiver.BaseViewModels.GeneralView
{
    /// <summary>
    /// Provides access to the Form Base View Model data.
    /// </summary>
    public partial class BaseGenViewModel : INotifyPropertyChanged
    {
        #region GPIO5
        /// <summary>
        /// Gets or sets the GPIO5 combo box selected item.
        /// </summary>
        public string sItemgpio5_cmbbox
        {
            get
            {
                return _gpio5cmbbox;
            }
            set
            {
                _gpio5cmbbox = value;
                // tableGPIOOverDistance is indexed by GPIO number, so it must hold at least 6 rows
                // here and 8 for GPIO7. A shorter table makes this setter throw.
                tableGPIOOverDistance[5].Function = _gpio5cmbbox;
                // Every selection first re-enables the row, so a row disabled by an earlier
                // Rx-related function does not stay disabled. Only the Rx branch below turns it
                // off again.
                tableGPIOOverDistance[5].enblGPIO = true;

                // The comparison is exact and case-sensitive. Only "Three-Level Input" shows the
                // input options and only "Basic Output" shows the output options. Every other
                // function, including null, hides both.
                if (_gpio5cmbbox == "Three-Level Input")
                {
                    // The general view gets the visibility as a string name, while the bound
                    // property below gets the Visibility value. Both must be kept in step when a
                    // branch changes.
                    _notifyGenViewPropertyChanged("gpio5visinput", "Visible");
                    _notifyGenViewPropertyChanged("gpio5visoutput", "Collapsed");
                    gpio5visinput = Visibility.Visible;
                    gpio5visoutput = Visibility.Collapsed;
                }
                else if (_gpio5cmbbox == "Basic Output")
                {
                    _notifyGenViewPropertyChanged("gpio5visoutput", "Visible");
                    _notifyGenViewPropertyChanged("gpio5visinput", "Collapsed");
                    gpio5visinput = Visibility.Collapsed;
                    gpio5visoutput = Visibility.Visible;
                }
                else
                {
                    // Functions listed in nRxRelatedFuncNameList leave the table row disabled. All
                    // other functions keep the row enabled, as set above.
                    if (nRxRelatedFuncNameList.Contains(_gpio5cmbbox))
                    {
                        tableGPIOOverDistance[5].enblGPIO = false;
                    }
                    _notifyGenViewPropertyChanged("gpio5visinput", "Collapsed");
                    _notifyGenViewPropertyChanged("gpio5visoutput", "Collapsed");
                    gpio5visinput = Visibility.Collapsed;
                    gpio5visoutput = Visibility.Collapsed;
                }
                // The selection is announced last, so bindings that react to it see the table row
                // and both visibilities already updated.
                _notifyPropertyChange("sItemgpio5_cmbbox");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the GPIO5 of IO controls are enabled.
        /// </summary>
        public bool enblgpio5
        {
            get
            {
                return _enblgpio5;
            }
            set
            {
                _enblgpio5 = value;
                _notifyPropertyChange("enblgpio5");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the GPIO5 input enable field should be set.
        /// </summary>
        public bool io5ie_chkbox
        {
            get
            {
                return _piu5m_ie_chkbox;
            }
            set
            {
                _piu5m_ie_chkbox = value;

                // Both branches pass the stored value on to the general view, so it always
                // receives the same bool that was stored.
                if (_piu5m_ie_chkbox == true)
                {
                    _notifyGenViewPropertyChanged("io5ie_chkbox", true);
                }
                else
                {
                    _notifyGenViewPropertyChanged("io5ie_chkbox", false);
                }
                _notifyPropertyChange("io5ie_chkbox");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the GPIO5 polarity inverted checkbox is checked.
        /// </summary>
        public bool io5inv_chkbox
        {
            get
            {
                return _piu5m_inv_chkbox;
            }
            set
            {
                _piu5m_inv_chkbox = value;

                if (_piu5m_inv_chkbox == true)
                {
                    _notifyGenViewPropertyChanged("io5inv_chkbox", true);
                }
                else
                {
                    _notifyGenViewPropertyChanged("io5inv_chkbox", false);
                }
                _notifyPropertyChange("io5inv_chkbox");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the GPIO5 data output (low or high) should be set.
        /// </summary>
        public bool io5dat_chkbox
        {
            get
            {
                return _piu5m_dat_chkbox;
            }
            set
            {
                _piu5m_dat_chkbox = value;

                if (_piu5m_dat_chkbox == true)
                {
                    _notifyGenViewPropertyChanged("io5dat_chkbox", true);
                }
                else
                {
                    _notifyGenViewPropertyChanged("io5dat_chkbox", false);
                }
                _notifyPropertyChange("io5dat_chkbox");
            }
        }
        #endregion

        #region GPIO6
        /// <summary>
        /// Gets or sets a visibility property for the GPIO6 input setting.
        /// </summary>
        public Visibility gpio6visinput
        {
            get
            {
                return _gpio6visinput;
            }
            set
            {
                _gpio6visinput = value;
                _notifyPropertyChange("gpio6visinput");
            }
        }

        /// <summary>
        /// Gets or sets a visibility property for the GPIO6 output setting.
        /// </summary>
        public Visibility gpio6visoutput
        {
            get
            {
                return _gpio6visoutput;
            }
            set
            {
                _gpio6visoutput = value;
                _notifyPropertyChange("gpio6visoutput");
            }
        }
        
        /// <summary>
        ///  Gets or sets the GPIO6 combo box items.
        /// </summary>
        public ObservableCollection<string> cmbgpio6
        {
            get
            {
                return _gpio6cmbbox;
            }
            set
            {
                _gpio6cmbbox = value;
                _notifyPropertyChange("cmbgpio6");
            }
        }
        
        /// <summary>
        /// Gets or sets the GPIO6 combo box selected item.
        /// </summary>
        public string sItemgpio6_cmbbox
        {
            get
            {
                return _sItemgpio6_cmbbox;
            }
            set
            {
                _sItemgpio6_cmbbox = value;
                // Row 6 of the table follows this selection. The row is re-enabled here and
                // disabled below only for Rx-related functions.
                tableGPIOOverDistance[6].Function = _sItemgpio6_cmbbox;
                tableGPIOOverDistance[6].enblGPIO = true;

                // Only the two exact names show a panel. Any other value collapses both the input
                // and output panels.
                if (_sItemgpio6_cmbbox == "Three-Level Input")
                {
                    _notifyGenViewPropertyChanged("gpio6visinput", "Visible");
                    _notifyGenViewPropertyChanged("gpio6visoutput", "Collapsed");
                    gpio6visinput = Visibility.Visible;
                    gpio6visoutput = Visibility.Collapsed;
                }
                else if (_sItemgpio6_cmbbox == "Basic Output")
                {
                    _notifyGenViewPropertyChanged("gpio6visoutput", "Visible");
                    _notifyGenViewPropertyChanged("gpio6visinput", "Collapsed");
                    gpio6visinput = Visibility.Collapsed;
                    gpio6visoutput = Visibility.Visible;
                }
                else
                {
                    // Rx-related functions turn the GPIO6 row off in the function table.
                    if (nRxRelatedFuncNameList.Contains(_sItemgpio6_cmbbox))
                    {
                        tableGPIOOverDistance[6].enblGPIO = false;
                    }
                    _notifyGenViewPropertyChanged("gpio6visinput", "Collapsed");
                    _notifyGenViewPropertyChanged("gpio6visoutput", "Collapsed");
                    gpio6visinput = Visibility.Collapsed;
                    gpio6visoutput = Visibility.Collapsed;
                }
                // Sent after the table and visibility updates, so dependent bindings read
                // consistent state.
                _notifyPropertyChange("sItemgpio6_cmbbox");
            }
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether the GPIO6 of IO controls are enabled.
        /// </summary>
        public bool enblgpio6
        {
            get
            {
                return _enblgpio6;
            }
            set
            {
                _enblgpio6 = value;
                _notifyPropertyChange("enblgpio6");
            }
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether the GPIO6 input enable field should be set.
        /// </summary>
        public bool io6ie_chkbox
        {
            get
            {
                return _piu6m_ie_chkbox;
            }
            set
            {
                _piu6m_ie_chkbox = value;

                if (_piu6m_ie_chkbox == true)
                {
                    _notifyGenViewPropertyChanged("io6ie_chkbox", true);
                }
                else
                {
                    _notifyGenViewPropertyChanged("io6ie_chkbox", false);
                }
                _notifyPropertyChange("io6ie_chkbox");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the GPIO6 polarity inverted checkbox is checked.
        /// </summary>
        public bool io6inv_chkbox
        {
            get
            {
                return _piu6m_inv_chkbox;
            }
            set
            {
                _piu6m_inv_chkbox = value;

                if (_piu6m_inv_chkbox == true)
                {
                    _notifyGenViewPropertyChanged("io6inv_chkbox", true);
                }
                else
                {
                    _notifyGenViewPropertyChanged("io6inv_chkbox", false);
                }
                _notifyPropertyChange("io6inv_chkbox");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the GPIO6 data output (low or high) should be set.
        /// </summary>
        public bool io6dat_chkbox
        {
            get
            {
                return _piu6m_dat_chkbox;
            }
            set
            {
                _piu6m_dat_chkbox = value;

                if (_piu6m_dat_chkbox == true)
                {
                    _notifyGenViewPropertyChanged("io6dat_chkbox", true);
                }
                else
                {
                    _notifyGenViewPropertyChanged("io6dat_chkbox", false);
                }
                _notifyPropertyChange("io6dat_chkbox");
            }
        }
        #endregion

        //GPIO7
        #region GPIO7
        /// <summary>
        /// Gets or sets a visibility property for the GPIO7 input setting.
        /// </summary>
        public Visibility gpio7visinput
        {
            get
            {
                return _gpio7visinput;
            }
            set
            {
                _gpio7visinput = value;
                _notifyPropertyChange("gpio7visinput");
            }
        }

        /// <summary>
        /// Gets or sets a visibility property for the GPIO7 output setting.
        /// </summary>
        public Visibility gpio7visoutput
        {
            get
            {
                return _gpio7visoutput;
            }
            set
            {
                _gpio7visoutput = value;
                _notifyPropertyChange("gpio7visoutput");
            }
        }

        /// <summary>
        ///  Gets or sets the GPIO7 combo box items.
        /// </summary>
        public ObservableCollection<string> cmbgpio7
        {
            get
            {
                return _gpio7cmbbox;
            }
            set
            {
                _gpio7cmbbox = value;
                _notifyPropertyChange("cmbgpio7");
            }
        }

        /// <summary>
        /// Gets or sets the GPIO7 combo box selected item.
        /// </summary>
        public string sItemgpio7_cmbbox
        {
            get
            {
                return _sItemgpio7_cmbbox;
            }
            set
            {
                _sItemgpio7_cmbbox = value;
                // Row 7 must exist, so the table needs at least 8 rows.
                tableGPIOOverDistance[7].Function = _sItemgpio7_cmbbox;
                tableGPIOOverDistance[7].enblGPIO = true;

                if (_sItemgpio7_cmbbox == "Three-Level Input")
                {
                    _notifyGenViewPropertyChanged("gpio7visinput", "Visible");
                    _notifyGenViewPropertyChanged("gpio7visoutput", "Collapsed");
                    gpio7visinput = Visibility.Visible;
                    gpio7visoutput = Visibility.Collapsed;
                }
                else if (_sItemgpio7_cmbbox == "Basic Output")
                {
                    _notifyGenViewPropertyChanged("gpio7visoutput", "Visible");
                    _notifyGenViewPropertyChanged("gpio7visinput", "Collapsed");
                    gpio7visinput = Visibility.Collapsed;
                    gpio7visoutput = Visibility.Visible;
                }
                else
                {
                    // Rx-related functions turn the GPIO7 row off in the function table.
                    if (nRxRelatedFuncNameList.Contains(_sItemgpio7_cmbbox))
                    {
                        tableGPIOOverDistance[7].enblGPIO = false;
                    }
                    _notifyGenViewPropertyChanged("gpio7visinput", "Collapsed");
                    _notifyGenViewPropertyChanged("gpio7visoutput", "Collapsed");
                    gpio7visinput = Visibility.Collapsed;
                    gpio7visoutput = Visibility.Collapsed;
                }
                // Sent after the table and visibility updates, so dependent bindings read
                // consistent state.
                _notifyPropertyChange("sItemgpio7_cmbbox");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the GPIO7 of IO controls are enabled.
        /// </summary>
        public bool enblgpio7
        {
            get
            {
                return _enblgpio7;
            }
            set
            {
                _enblgpio7 = value;
                _notifyPropertyChange("enblgpio7");
            }
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether the GPIO7 input enable field should be set.
        /// </summary>
        public bool io7ie_chkbox
        {
            get
            {
                return _piu7m_ie_chkbox;
            }
            set
            {
                _piu7m_ie_chkbox = value;

                if (_piu7m_ie_chkbox == true)
                {
                    _notifyGenViewPropertyChanged("io7ie_chkbox", true);
                }
                else
                {
                    _notifyGenViewPropertyChanged("io7ie_chkbox", false);
                }
                _notifyPropertyChange("io7ie_chkbox");
            }
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether the GPIO7 polarity inverted checkbox is checked.
        /// </summary>
        public bool io7inv_chkbox
        {
            get
            {
                return _piu7m_inv_chkbox;
            }
            set
            {
                _piu7m_inv_chkbox = value;

                if (_piu7m_inv_chkbox == true)
                {
                    _notifyGenViewPropertyChanged("io7inv_chkbox", true);
                }
                else
                {
                    _notifyGenViewPropertyChanged("io7inv_chkbox", false);
                }
                _notifyPropertyChange("io7inv_chkbox");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the GPIO7 data output (low or high) should be set.
        /// </summary>
        public bool io7dat_chkbox
        {
            get
            {
                return _piu7m_dat_chkbox;
            }
            set
            {
                _piu7m_dat_chkbox = value;

                if (_piu7m_dat_chkbox == true)
                {
                    _notifyGenViewPropertyChanged("io7dat_chkbox", true);
                }
                else
                {
                    _notifyGenViewPropertyChanged("io7dat_chkbox", false);
                }
                _notifyPropertyChange("io7dat_chkbox");
            }
        }
        #endregion

        //SustainPLL
        #region SustainPLL
        /// <summary>
        /// Gets or sets the Sustain PLL combo box items.
        /// </summary>
        public ObservableCollection<string> cmbSustainPll
        {
            get
            {
                return _cmbSustainPll;
            }
            set
            {
                // This setter raises no change notification. A screen already bound to the old
                // collection keeps showing it until something else refreshes the binding.
                _cmbSustainPll = value;
            }
        }

        /// <summary>
        /// Gets or sets the sussel combo box selected item.
        /// </summary>
        public string sussel_cmbbox
        {
            get
            {
                return _sussel_cmbbox;
            }
            set
            {
                _sussel_cmbbox = value;
                // Only the general view is told of this change, and it receives the raw selected
                // string. The screen binding gets no property notification from here.
                _notifyGenViewPropertyChanged("sussel_cmbbox", value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the sussel of IO controls are enabled.
        /// </summary>
        public bool enblSustainPll
        {
            get
            {
                return _enblSustainPll;
            }
            set
            {
                _enblSustainPll = value;
                _notifyPropertyChange("enblSustainPll");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Sustain On Error enable field should be set.
        /// </summary>
        public bool susoe_chkbox
        {
            get
            {
                return _susoe_chkbox;
            }
            set
            {
                _susoe_chkbox = value;

                // Sustain on error drives enblSustainPll, so checking this box is what makes the
                // sussel selection usable. Unchecking it disables the selection but keeps the last
                // sussel value.
                if (_susoe_chkbox == true)
                {
                    enblSustainPll = true;
                    // The sustain-on-error value is reported as a visibility name, not as a bool.
                    _notifyGenViewPropertyChanged("PLLM_SUSONERR_VAL", "Visible");

                }
                else
                {
                    enblSustainPll = false;
                    _notifyGenViewPropertyChanged("PLLM_SUSONERR_VAL", "Collapsed");
                }
            }
        }
        #endregion

        //IRQ0
        #region IRQ
        /// <summary>
        /// Gets or sets a value indicating whether the irqinv_chkbox checked property should be set.
        /// </summary>
        public bool irqinv_chkbox
        {
            get
            {
                return _irqinv_chkbox;
            }
            set
            {
                _irqinv_chkbox = value;

                // The IRQ and drive-strength checkboxes report "Visible" or "Collapsed" strings to
                // the general view, whereas the GPIO checkboxes report a bool. Listeners must read
                // each key in its own form.
                if (_irqinv_chkbox == true)
                {
                    _notifyGenViewPropertyChanged("irqinv_chkbox", "Visible");
                }
                else
                {
                    _notifyGenViewPropertyChanged("irqinv_chkbox", "Collapsed");
                }
                _notifyPropertyChange("irqinv_chkbox");
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether the edge enable field should be set.
        /// </summary>
        public bool enblirqedge
        {
            get
            {
                return _enblirqedge;
            }
            set
            {
                // Setting this flag raises no notification, so it only reaches the screen when the
                // screen reads the flag again.
                _enblirqedge = value;

            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the irqts_chkbox checked property should be set.
        /// </summary>
        public bool irqts_chkbox
        {
            get
            {
                return _irqts_chkbox;
            }
            set
            {
                _irqts_chkbox = value;

                if (_irqts_chkbox == true)
                {
                    _notifyGenViewPropertyChanged("irqts_chkbox", "Visible");
                }
                else
                {
                    _notifyGenViewPropertyChanged("irqts_chkbox", "Collapsed");
                }
                _notifyPropertyChange("irqts_chkbox");
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether the tristate enable field should be set.
        /// </summary>
        public bool enblirqtristate
        {
            get
            {
                return _enblirqtristate;
            }
            set
            {
                // Setting this flag raises no notification, so it only reaches the screen when the
                // screen reads the flag again.
                _enblirqtristate = value;

            }
        }

        #endregion

        //DrvStr
        #region DrvStrength
        /// <summary>
        /// Gets or sets a value indicating whether the drvstr_chkbox checked property should be set.
        /// </summary>
        public bool drvstr_chkbox
        {
            get
            {
                return _drvstr_chkbox;
            }
            set
            {
                _drvstr_chkbox = value;

                if (_drvstr_chkbox == true)
                {
                    _notifyGenViewPropertyChanged("drvstr_chkbox", "Visible");
                }
                else
                {
                    _notifyGenViewPropertyChanged("drvstr_chkbox", "Collapsed");
                }
                _notifyPropertyChange("drvstr_chkbox");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the digital pin enable field should be set.
        /// </summary>
        public bool enbldigitalpin
        {
            get
            {
                return _enbldigitalpin;
            }
            set
            {
                // Setting this flag raises no notification, so it only reaches the screen when the
                // screen reads the flag again.
                _enbldigitalpin = value;

            }
        }
        #endregion

        //GPIO Function Table
        #region GPIO Function Table
        /// <summary>
        /// Gets or sets the GPIO Function Table for the GPIO Tab's Data Grid
        /// </summary>
        public ObservableCollection<GPIOFuncTable> tableGPIOOverDistance
        {
            get
            {
                return _tableGPIOOverDistance;
            }
            set
            {
                // Replacing the collection raises no notification. The GPIO setters index
                // whichever collection is current, so a replacement needs at least 8 rows.
                _tableGPIOOverDistance = value;
            }
        }
        #endregion

        //Registers Group Selection - Radio Buttons
        #region Registers Group Radio Buttons
        /// <summary>
        /// This is a radio button used to denote if an I2C device is present.
        /// </summary>
        public bool rdoI2Cdevice
        {
            get
            {
                return _idtabcheck;
            }
            set
            {
                // The stored value always equals the incoming value.
                if (value)
                {
                    _idtabcheck = true;
                }
                else
                {
                    _idtabcheck = false;
                }
                _notifyPropertyChange("rdoI2Cdevice");
                // The ID tab key is "idtabcheck", not the property name, so listeners must match
                // that key.
                _notifyIDTabValChanged("idtabcheck", value);
            }
        }

        /// <summary>
        /// This is a radio button used to denote if this target is using GPIO pins.
        /// </summary>
        public bool rdoGPIOpins
        {
            get
            {
                return _gpiotabcheck;
            }
            set
            {
                if (value)
                {
                    _gpiotabcheck = true;
                }
                else
                {
                    _gpiotabcheck = false;
                }
                _notifyPropertyChange("rdoGPIOpins");
                // The ID tab key is "gpiotabcheck", not the property name.
                _notifyIDTabValChanged("gpiotabcheck", value);
            }
        }

        /// <summary>
        /// This is a radio button used to denote if this target is using Mailbox Messaging.
        /// </summary>
        public bool rdoMailbox
        {
            get
            {
                return _mailboxtabcheck;
            }
            set
            {
                if (value)
                {
                    _mailboxtabcheck = true;
                }
                else
                {
                    _mailboxtabcheck = false;
                }
                _notifyPropertyChange("rdoMailbox");
                // The ID tab key is "mailboxtabcheck", not the property name.
                _notifyIDTabValChanged("mailboxtabcheck", value);
            }
        }

        /// <summary>
        /// This is a visibility property for ID settings group.
        /// </summary>
        public string visrdoi2csec
        {
            get
            {
                return _visrdoi2csec;
            }
            set
            {
                // The section visibility is held as a string, such as "Visible" or "Collapsed",
                // rather than as a Visibility value.
                _visrdoi2csec = value;
                _notifyPropertyChange("visrdoi2csec");
            }
        }

        /// <summary>
        /// This is a visibility property for GPIO settings group.
        /// </summary>
        public string visrdgpiopinssec
        {
            get
            {
                return _visrdgpiopinssec;
            }
            set
            {
                _visrdgpiopinssec = value;
                _notifyPropertyChange("visrdgpiopinssec");
            }
        }

        /// <summary>
        /// This is a visibility property for Mailbox Messaging settings group.
        /// </summary>
        public string vismailboxsec
        {
            get
            {
                return _vismailboxsec;
            }
            set
            {
                _vismailboxsec = value;
                _notifyPropertyChange("vismailboxsec");
            }
        }
        #endregion

        //Vector
        #region Vector
        /// <summary>
        /// The enable property of the Vector Section.
        /// </summary>
        public bool enblVector
        {
            get
            {
                return _enblVector;
            }
            set
            {
                // Changing this flag raises no notification.
                _enblVector = value;
            }
        }

        /// <summary>
        /// The Vector text box text
        /// </summary>
        public string txtVector
        {
            get
            {
                return _txtVector;
            }
            set
            {
                // Changing this text raises no notification, unlike txtProduct and txtCapability.
                _txtVector = value;
            }
        }
        #endregion

        //Product
        #region Product
        /// <summary>
        /// The enable property of the Product Section.
        /// </summary>
        public bool enblProduct
        {
            get
            {
                return _enblProduct;
            }
            set
            {
                _enblProduct = value;
            }
        }

        /// <summary>
        /// The Product text box text
        /// </summary>
        public string txtProduct
        {
            get
            {
                return _txtProduct;
            }
            set
            {
                _txtProduct = value;
                _notifyPropertyChange("txtProduct");
            }
        }
        #endregion

        //Capability
        #region Capability
        /// <summary>
        /// The enable property for the Capability section
        /// </summary>
        public bool enblCapability
        {
            get
            {
                return _enblCapability;
            }
            set
            {
                _enblCapability = value;
            }
        }

        /// <summary>
        /// The Capability text box text
        /// </summary>
        public string txtCapability
        {
            get
            {
                return _txtCapability;
            }
            set
            {
                _txtCapability = value;
                _notifyPropertyChange("txtCapability");
            }
        }
        #endregion

        // Include ID Tab 
        #region Include ID Tab and Custom File
        /// <summary>
        /// Gets or sets a value indicating whether the include checkbox is enabled.
        /// </summary>
        public bool EnableChkBox
        {
            get
            {
                return _enableChk;
            }
            set
            {
                // This flag is mostly driven by CustomFilePath, which resets it on every path
                // change.
                _enableChk = value;
                _notifyPropertyChange("EnableChkBox");
            }
        }
        
        /// <summary>
        /// Gets or sets the custom file path.
        /// </summary>
        public string CustomFilePath
        {
            get
            {
                return _customFilePath;
            }
            set
            {
                _customFilePath = value;
                // The ID tab gets the new path before the screen does, and before IncInDat may be
                // cleared below. Listeners therefore see the new path paired with the old IncInDat
                // for a moment, followed by a separate IncInDat notification.
                _notifyIDTabValChanged("customFilePath", _customFilePath);
                _notifyPropertyChange("CustomFilePath");
                // An exact bare name of "UPDATE.xml" or "UPDATE_DSX.xml" clears IncInDat and
                // disables the include checkbox. A longer path ending in either name, such as
                // "C:\cfg\UPDATE.xml", only enables the checkbox and leaves IncInDat as it was.
                // The match is case-sensitive and also accepts names like "MyUPDATE.xml". Any
                // other path clears IncInDat and disables the checkbox.
                if (_customFilePath == @"UPDATE.xml" | _customFilePath == @"UPDATE_DSX.xml")
                {
                    IncInDat = false;
                    EnableChkBox = false;
                }
                else if (_customFilePath.EndsWith("UPDATE.xml") | _customFilePath.EndsWith("UPDATE_DSX.xml"))
                {
                    EnableChkBox = true;
                }
                else
                {
                    IncInDat = false;
                    EnableChkBox = false;
                }
            }
        }
        
        /// <summary>
        /// Gets or sets whether a custom xml should be included in the .dat
        /// </summary>
        public bool IncInDat
        {
            get
            {
                return _incInDat;
            }
            set
            {
                // The ID tab is told before the screen. CustomFilePath can force this to false,
                // which raises both notifications again.
                _incInDat = value;
                _notifyIDTabValChanged("IncInDat", _incInDat);
                _notifyPropertyChange("IncInDat");
            }
        }
        #endregion

        //Silicon Rev
        #region Silicon Rev
        /// <summary>
        /// Gets or sets the Silicon Rev combo box items.
        /// </summary>
        public ObservableCollection<string> cmbSiliconRev
        {
            get
            {
                return _cmbSiliconRev;
            }
            set
            {
                _cmbSiliconRev = value;
                _notifyPropertyChange("cmbSiliconRev");
            }
        }

        /// <summary>
        /// Gets or sets the Silicon Rev combo box selected item.
        /// </summary>
        public string sItemSiliconRev
        {
            get
            {
                return _sItemSiliconRev;
            }
            set
            {
                _sItemSiliconRev = value;
                _notifyIDTabValChanged("sItemSiliconRev", _sItemSiliconRev);
                // Listeners get the new revision first. The register offsets are then rebuilt for
                // it, and only after that is the screen notified, so bindings read offsets that
                // already match the selection.
                insertSildicon_CBitsRegOffset(_sItemSiliconRev);
                _notifyPropertyChange("sItemSiliconRev");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Silicon Rev selection is enabled.
        /// </summary>
        public bool enblSiliconRev
        {
            get
            {
                return _enblSiliconRev;
            }
            set
            {
                _enblSiliconRev = value;
                _notifyPropertyChange("enblSiliconRev");
            }
        }
        #endregion
    }
}
