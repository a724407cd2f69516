/*
 * Exposes clock-output, interrupt-enable and GPIO0 settings of BaseGenViewModel as bindable
 * properties, all backed by fields of the same class. Most setters store the new value and then
 * either raise _notifyPropertyChange with the property's own name, pass the state to
 * _notifyGenViewPropertyChanged as a string such as "1" or "0", or only store it. The clock-2
 * pre-divider and post-divider setters each read the other's current selection, compute a divider
 * and write the quotient of 98304000 into txtclockoutput2. The GPIO0 selection setter updates row
 * 0 of tableGPIOOverDistance and switches which of the GPIO0 input and output visibilities is
 * shown.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace A2bControls.Transceiver.BaseViewModels.GeneralView
{
    public partial class BaseGenViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Enable flag for the clock-1 post-divider. The setter raises _notifyPropertyChange under
        /// its own name, so a bound control reads the new value; the other clock enable flags in
        /// this class follow the same pattern.
        /// </summary>
        public bool enblpostdivFactor1
        {
            get { return isPostDiv1Enabled; }
            set
            {
                isPostDiv1Enabled = value;
                _notifyPropertyChange("enblpostdivFactor1");
            }
        }
        /// <summary>
        /// Checkbox state for inverting clock 1. The setter raises no _notifyPropertyChange; the
        /// new state leaves this class only through _notifyGenViewPropertyChanged, under the name
        /// "clk1inv_chkbox", as "1" for checked and "0" for unchecked.
        /// </summary>
        public bool clk1inv_chkbox
        {
            get { return (bool)isClk1Inverted; }
            set
            {
                isClk1Inverted = value;
                if (value == true)
                {
                    _notifyGenViewPropertyChanged("clk1inv_chkbox", "1");
                }
                else
                {
                    _notifyGenViewPropertyChanged("clk1inv_chkbox", "0");
                }
            }
        }
        /// <summary>
        /// Enable flag for the clock-1 invert checkbox, kept separate from the checkbox state
        /// itself, so a control can be greyed out while it keeps its checked value.
        /// </summary>
        public bool enblclockinvert1
        {
            get { return isInvertClk1Enabled; }
            set
            {
                isInvertClk1Enabled = value;
                _notifyPropertyChange("enblclockinvert1");
            }
        }
        /// <summary>
        /// Enable flag for the clock-1 output text. It stores the value and notifies under its own
        /// name.
        /// </summary>
        public bool enblclockoutput1
        {
            get { return isClockOut1Enabled; }
            set { isClockOut1Enabled = value;
                _notifyPropertyChange("enblclockoutput1");
            }
        }
        /// <summary>
        /// Displayed clock-1 output text. The setter notifies, so any assignment refreshes a bound
        /// text box.
        /// </summary>
        public string txtclockoutput1
        {
            get { return selected_clockOut1; }
            set { selected_clockOut1 = value;
                _notifyPropertyChange("txtclockoutput1");
            }
        }
        /// <summary>
        /// Choices offered for the clock-2 pre-divider. Replacing the whole collection raises no
        /// notification, so a bound combo box picks up a new instance only when it reads the
        /// property again. Changes made inside the existing ObservableCollection raise its own
        /// collection-changed events.
        /// </summary>
        public ObservableCollection<string> cmbpredivFactor2
        {
            get { return cmbpredivFactorsrc2; }
            set { cmbpredivFactorsrc2 = value; }
        }
        /// <summary>
        /// Selected clock-2 pre-divider. The setter reads the current post-divider selection
        /// through clk2div_cmbbox, so its result depends on what was chosen there before.
        /// </summary>
        public string clk2pdiv_cmbbox
        {
            get { return selected_clk2preDiv; }
            set
            {
                selected_clk2preDiv = value;
                // Only the exact, case-sensitive string "512" takes the first branch. Any other
                // value, null included, sends "0" and uses a factor of 2.
                if (selected_clk2preDiv == "512")
                {
                    _notifyGenViewPropertyChanged("clk2pdiv_cmbbox", "1");
                    // With "512" the stored divider is 32 times the post-divider, so a
                    // post-divider of "8" gives 256.
                    final_prediv2_val = 32 * Convert.ToInt32(clk2div_cmbbox);
                }
                else
                {
                    _notifyGenViewPropertyChanged("clk2pdiv_cmbbox", "0");
                    // Any other pre-divider gives twice the post-divider, so a post-divider of "8"
                    // gives 16.
                    final_prediv2_val = 2 * Convert.ToInt32(clk2div_cmbbox);
                }
                
                // The frequency divides by the final_prediv2_val just computed above, as the
                // clock-1 handler does. Integer division truncates. Before any post-divider is
                // chosen the divider is 0, and the shown frequency is left as it is.
                if (final_prediv2_val != 0)
                {
                    // Traced example: 98304000 / 256 = 384000 for "512", and 98304000 / 16 =
                    // 6144000 otherwise. The result goes through txtclockoutput2, which raises the
                    // notification for the displayed text.
                    int clockout = (98304000 / final_prediv2_val);
                    txtclockoutput2 = clockout.ToString();
                }
            }
        }
        /// <summary>
        /// Enable flag for the clock-2 pre-divider combo box. It stores the value and notifies
        /// under its own name.
        /// </summary>
        public bool enblpredivFactor2
        {
            get { return isPreDiv2Enabled; }
            set
            {
                isPreDiv2Enabled = value;
                _notifyPropertyChange("enblpredivFactor2");
            }
        }
        /// <summary>
        /// Choices offered for the clock-2 post-divider. As with the pre-divider list, replacing
        /// the collection raises no property notification.
        /// </summary>
        public ObservableCollection<string> cmbpostdivFactor2
        {
            get { return cmbpostdivFactorsrc2; }
            set { cmbpostdivFactorsrc2 = value; }
        }
        /// <summary>
        /// Selected clock-2 post-divider. The value must be an integer string, because
        /// Convert.ToInt32 parses it before anything else happens; a non-numeric string throws
        /// FormatException before the frequency is updated.
        /// </summary>
        public string clk2div_cmbbox
        {
            get { return selected_clk2PostDiv; }
            set
            {
                selected_clk2PostDiv = value;
                // The value sent is half the divider minus one, using integer division. For
                // example, "8" sends "3", "2" sends "0" and "6" sends "2".
                _notifyGenViewPropertyChanged("clk2div_cmbbox", ((Convert.ToInt32(selected_clk2PostDiv) / 2) - 1).ToString());
                // Both choices must be integer strings. For example, pre-divider "512" and
                // post-divider "8" give 4096. If the pre-divider is still null, the product is 0
                // and the shown frequency is left as it is.
                final_div2_val = Convert.ToInt32(clk2pdiv_cmbbox) * Convert.ToInt32(clk2div_cmbbox);
                if (final_div2_val != 0)
                {
                    // Continuing the example in the comment above, 98304000 / 4096 = 24000, which
                    // is written into txtclockoutput2 as text.
                    int clockout = (98304000 / final_div2_val);
                    txtclockoutput2 = clockout.ToString();
                }
            }
        }
        /// <summary>
        /// Enable flag for the clock-2 post-divider combo box. It stores the value and notifies
        /// under its own name.
        /// </summary>
        public bool enblpostdivFactor2
        {
            get { return isPostDiv2Enabled; }
            set
            {
                isPostDiv2Enabled = value;
                _notifyPropertyChange("enblpostdivFactor2");
            }
        }
        /// <summary>
        /// Checkbox state for inverting clock 2. Like the clock-1 checkbox, it forwards "1" or "0"
        /// under its own name and raises no _notifyPropertyChange.
        /// </summary>
        public bool clk2inv_chkbox
        {
            get { return (bool)isClk2Inverted; }
            set
            {
                isClk2Inverted = value;
                if (value == true)
                {
                    _notifyGenViewPropertyChanged("clk2inv_chkbox", "1");
                }
                else
                {
                    _notifyGenViewPropertyChanged("clk2inv_chkbox", "0");
                }
            }
        }
        /// <summary>
        /// Enable flag for the clock-2 invert checkbox. It stores the value and notifies under its
        /// own name.
        /// </summary>
        public bool enblclockinvert2
        {
            get { return isInvertClk2Enabled; }
            set
            {
                isInvertClk2Enabled = value;
                _notifyPropertyChange("enblclockinvert2");
            }
        }
        /// <summary>
        /// Enable flag for the clock-2 output text. It stores the value and notifies under its own
        /// name.
        /// </summary>
        public bool enblclockoutput2
        {
            get { return isClockOut2Enabled; }
            set
            {
                isClockOut2Enabled = value;
                _notifyPropertyChange("enblclockoutput2");
            }
        }
        /// <summary>
        /// Displayed clock-2 frequency. Both divider setters write it whenever their divider is
        /// nonzero, and it raises the notification that refreshes the bound text.
        /// </summary>
        public string txtclockoutput2
        {
            get { return selected_clockOut2; }
            set
            {
                selected_clockOut2 = value;
                _notifyPropertyChange("txtclockoutput2");
            }
        }
        /// <summary>
        /// From here on, each interrupt source has an enable flag, a checkbox state and a
        /// visibility string. The enable-flag setters only store the value and raise no
        /// notification, so a bound view sees the new value only when it reads the property again.
        /// </summary>
        public bool enblcrcerror
        {
            get { return (bool)isCrcErrorEnabled; }
            set
            {
                isCrcErrorEnabled = value;
            }
        }
        /// <summary>
        /// Interrupt-enable checkbox. Like every *_chkbox setter below, it stores the state and
        /// passes "1" or "0" to _notifyGenViewPropertyChanged under its own property name.
        /// </summary>
        public bool crceien_chkbox
        {
            get { return (bool)isCrcErrorCheck; }
            set
            {
                isCrcErrorCheck = value;
                if (value == true)
                {
                    _notifyGenViewPropertyChanged("crceien_chkbox", "1");
                }
                else
                {
                    _notifyGenViewPropertyChanged("crceien_chkbox", "0");
                }
            }
        }
        /// <summary>
        /// Visibility text for the CRC-error row. Like every vis* property below, it is a plain
        /// string that is stored without any notification.
        /// </summary>
        public string viscrcerror
        {
            get { return visibilityCrcError; }
            set { visibilityCrcError = value; }
        }
        public bool enbldatadecode
        {
            get { return (bool)isAa25mDataDecodeEnabled; }
            set
            {
                isAa25mDataDecodeEnabled = value;
            }
        }
        /// <summary>
        /// Checkbox for the data-decode interrupt. It follows the same "1"/"0" forwarding under the
        /// name "ddeien_chkbox".
        /// </summary>
        public bool ddeien_chkbox
        {
            get { return (bool)isAa25mDataDecodCheck; }
            set
            {
                isAa25mDataDecodCheck = value;
                if (value == true)
                {
                    _notifyGenViewPropertyChanged("ddeien_chkbox", "1");
                }
                else
                {
                    _notifyGenViewPropertyChanged("ddeien_chkbox", "0");
                }
            }
        }
        public string visdatadecode
        {
            get { return visibilityDataDecode; }
            set { visibilityDataDecode = value; }
        }
        /// <summary>
        /// Enable flag for the power-error interrupt row. It only stores the value.
        /// </summary>
        public bool enblpwrerror
        {
            get { return (bool)isPowerErrorEnabled; }
            set
            {
                isPowerErrorEnabled = value;
            }
        }
        /// <summary>
        /// Checkbox for the power-error interrupt. It forwards "1" or "0" under "pwreien_chkbox".
        /// </summary>
        public bool pwreien_chkbox
        {
            get { return (bool)isPowerErrorCheck; }
            set
            {
                isPowerErrorCheck = value;
                if (value == true)
                {
                    _notifyGenViewPropertyChanged("pwreien_chkbox", "1");
                }
                else
                {
                    _notifyGenViewPropertyChanged("pwreien_chkbox", "0");
                }
            }
        }
        public string vispwrerror
        {
            get { return visibilityPwrErr; }
            set { visibilityPwrErr = value; }
        }
        public bool enbldataparityerror
        {
            get { return (bool)isDataParityErrorEnabled; }
            set
            {
                isDataParityErrorEnabled = value;
            }
        }
        /// <summary>
        /// Checkbox for the data-parity-error interrupt. It forwards "1" or "0" under
        /// "dpeien_chkbox".
        /// </summary>
        public bool dpeien_chkbox
        {
            get { return (bool)isDataParityErrorCheck; }
            set
            {
                isDataParityErrorCheck = value;
                if (value == true)
                {
                    _notifyGenViewPropertyChanged("dpeien_chkbox", "1");
                }
                else
                {
                    _notifyGenViewPropertyChanged("dpeien_chkbox", "0");
                }
            }
        }
        public string visdataparityerror
        {
            get { return visibilityDataParityErr; }
            set { visibilityDataParityErr = value; }
        }
        public bool enblheadercnterror
        {
            get { return (bool)isHeadrCntErrorEnabled; }
            set
            {
                isHeadrCntErrorEnabled = value;
            }
        }
        /// <summary>
        /// Checkbox for the header-count-error interrupt. It forwards "1" or "0" under
        /// "hceien_chkbox".
        /// </summary>
        public bool hceien_chkbox
        {
            get { return (bool)isHeadrCntErrorCheck; }
            set
            {
                isHeadrCntErrorCheck = value;
                if (value == true)
                {
                    _notifyGenViewPropertyChanged("hceien_chkbox", "1");
                }
                else
                {
                    _notifyGenViewPropertyChanged("hceien_chkbox", "0");
                }
            }
        }
        public string visheadercnterror
        {
            get { return visibilityHdrCntErr; }
            set { visibilityHdrCntErr = value; }
        }
        public bool enblbiterror
        {
            get { return (bool)isBitErrorEnabled; }
            set
            {
                isBitErrorEnabled = value;
            }
        }
        /// <summary>
        /// Checkbox for the bit-error interrupt. It forwards "1" or "0" under "becien_chkbox".
        /// </summary>
        public bool becien_chkbox
        {
            get { return (bool)isBitErrorCheck; }
            set
            {
                isBitErrorCheck = value;
                if (value == true)
                {
                    _notifyGenViewPropertyChanged("becien_chkbox", "1");
                }
                else
                {
                    _notifyGenViewPropertyChanged("becien_chkbox", "0");
                }
            }
        }
        public string visbiterror
        {
            get { return visibilityBitError; }
            set { visibilityBitError = value; }
        }
        public bool enblsrfmisserror
        {
            get { return (bool)isSuperFrameMissErrorEnabled; }
            set
            {
                isSuperFrameMissErrorEnabled = value;
            }
        }
        /// <summary>
        /// Checkbox for the superframe-miss interrupt. It forwards "1" or "0" under
        /// "srfeien_chkbox".
        /// </summary>
        public bool srfeien_chkbox
        {
            get { return (bool)isSuperFrameMissErrorCheck; }
            set
            {
                isSuperFrameMissErrorCheck = value;
                if (value == true)
                {
                    _notifyGenViewPropertyChanged("srfeien_chkbox", "1");
                }
                else
                {
                    _notifyGenViewPropertyChanged("srfeien_chkbox", "0");
                }
            }
        }
        public string vissrfmisserror
        {
            get { return visibilitySuperFrameMissError; }
            set { visibilitySuperFrameMissError = value; }
        }
        public bool enbli2cerror
        {
            get { return (bool)isI2CErrorEnabled; }
            set
            {
                isI2CErrorEnabled = value;
            }
        }
        /// <summary>
        /// Checkbox for the I2C-error interrupt. It forwards "1" or "0" under "i2ceien_chkbox".
        /// </summary>
        public bool i2ceien_chkbox
        {
            get { return (bool)isI2CErrorCheck; }
            set
            {
                isI2CErrorCheck = value;
                if (value == true)
                {
                    _notifyGenViewPropertyChanged("i2ceien_chkbox", "1");
                }
                else
                {
                    _notifyGenViewPropertyChanged("i2ceien_chkbox", "0");
                }
            }
        }
        public string visi2cerror
        {
            get { return visibilityI2CError; }
            set { visibilityI2CError = value; }
        }
        public bool enblsrfcrcerror
        {
            get { return (bool)isSuperFrameCrcErrorEnabled; }
            set
            {
                isSuperFrameCrcErrorEnabled = value;
            }
        }
        /// <summary>
        /// Checkbox for the superframe-CRC interrupt. It forwards "1" or "0" under
        /// "srfcrceien_chkbox".
        /// </summary>
        public bool srfcrceien_chkbox
        {
            get { return (bool)isSuperFrameCrcErrorCheck; }
            set
            {
                isSuperFrameCrcErrorCheck = value;
                if (value == true)
                {
                    _notifyGenViewPropertyChanged("srfcrceien_chkbox", "1");
                }
                else
                {
                    _notifyGenViewPropertyChanged("srfcrceien_chkbox", "0");
                }
            }
        }
        public string vissrfcrcerror
        {
            get { return visibilitySuperFrameCrcError; }
            set { visibilitySuperFrameCrcError = value; }
        }
        public bool enblinterruptfrmcrcerror
        {
            get { return (bool)isInterruptFrameCrcErrorEnabled; }
            set
            {
                isInterruptFrameCrcErrorEnabled = value;
            }
        }
        /// <summary>
        /// Checkbox for the interrupt-frame-CRC interrupt. It forwards "1" or "0" under
        /// "icrceien_chkbox".
        /// </summary>
        public bool icrceien_chkbox
        {
            get { return (bool)isInterruptFrameCrcErrorCheck; }
            set
            {
                isInterruptFrameCrcErrorCheck = value;
                if (value == true)
                {
                    _notifyGenViewPropertyChanged("icrceien_chkbox", "1");
                }
                else
                {
                    _notifyGenViewPropertyChanged("icrceien_chkbox", "0");
                }
            }
        }
        public string visinterruptfrmcrcerror
        {
            get { return visibilityInterruptFrameCrcError; }
            set { visibilityInterruptFrameCrcError = value; }
        }
        public bool enbldiscoverycompl
        {
            get { return (bool)isDiscoveryCompleteEnabled; }
            set
            {
                isDiscoveryCompleteEnabled = value;
            }
        }
        /// <summary>
        /// Checkbox for the discovery-complete interrupt. It forwards "1" or "0" under
        /// "dscdien_chkbox".
        /// </summary>
        public bool dscdien_chkbox
        {
            get { return (bool)isDiscoveryCompleteCheck; }
            set
            {
                isDiscoveryCompleteCheck = value;
                if (value == true)
                {
                    _notifyGenViewPropertyChanged("dscdien_chkbox", "1");
                }
                else
                {
                    _notifyGenViewPropertyChanged("dscdien_chkbox", "0");
                }
            }
        }
        public string visdiscoverycompl
        {
            get { return visibilityDiscoveryCompl; }
            set { visibilityDiscoveryCompl = value; }
        }
        /// <summary>
        /// The subnode-interrupt properties use backing fields named isSlaveIrqEnabled,
        /// isSlaveIrqCheck and visibilitySlaveIrq, so a search by the property names alone will not
        /// find their storage.
        /// </summary>
        public bool enblsubnodeinterrupt
        {
            get { return (bool)isSlaveIrqEnabled; }
            set
            {
                isSlaveIrqEnabled = value;
            }
        }
        /// <summary>
        /// Checkbox for the subnode interrupt. The name forwarded is "slvirqen_chkbox", not a name
        /// containing "subnode".
        /// </summary>
        public bool slvirqen_chkbox
        {
            get { return (bool)isSlaveIrqCheck; }
            set
            {
                isSlaveIrqCheck = value;
                if (value == true)
                {
                    _notifyGenViewPropertyChanged("slvirqen_chkbox", "1");
                }
                else
                {
                    _notifyGenViewPropertyChanged("slvirqen_chkbox", "0");
                }
            }
        }
        public string vissubnodeinterrupt
        {
            get { return visibilitySlaveIrq; }
            set { visibilitySlaveIrq = value; }
        }
        /// <summary>
        /// The eight triples io0 through io7 repeat the interrupt pattern, one for each index 0 to
        /// 7, with fields named isIgreqOut0 through isIgreqOut7.
        /// </summary>
        public bool enblio0
        {
            get { return (bool)isIgreqOut0Enabled; }
            set
            {
                isIgreqOut0Enabled = value;
            }
        }
        /// <summary>
        /// Checkbox for the io0 interrupt. It forwards "1" or "0" under "io0irqen_chkbox".
        /// </summary>
        public bool io0irqen_chkbox
        {
            get { return (bool)isIgreqOut0Check; }
            set
            {
                isIgreqOut0Check = value;
                if (value == true)
                {
                    _notifyGenViewPropertyChanged("io0irqen_chkbox", "1");
                }
                else
                {
                    _notifyGenViewPropertyChanged("io0irqen_chkbox", "0");
                }
            }
        }
        /// <summary>
        /// sItemgpio0_cmbbox sends the name "visio0" with "1" or "0" through
        /// _notifyGenViewPropertyChanged instead of assigning this property, so that call leaves
        /// this string unchanged.
        /// </summary>
        public string visio0
        {
            get { return visibilityIo0; }
            set { visibilityIo0 = value; }
        }
        public bool enblio1
        {
            get { return (bool)isIgreqOut1Enabled; }
            set
            {
                isIgreqOut1Enabled = value;
            }
        }
        public bool io1irqen_chkbox
        {
            get { return (bool)isIgreqOut1Check; }
            set
            {
                isIgreqOut1Check = value;
                if (value == true)
                {
                    _notifyGenViewPropertyChanged("io1irqen_chkbox", "1");
                }
                else
                {
                    _notifyGenViewPropertyChanged("io1irqen_chkbox", "0");
                }
            }
        }
        public string visio1
        {
            get { return visibilityIo1; }
            set { visibilityIo1 = value; }
        }
        public bool enblio2
        {
            get { return (bool)isIgreqOut2Enabled; }
            set
            {
                isIgreqOut2Enabled = value;
            }
        }
        public bool io2irqen_chkbox
        {
            get { return (bool)isIgreqOut2Check; }
            set
            {
                isIgreqOut2Check = value;
                if (value == true)
                {
                    _notifyGenViewPropertyChanged("io2irqen_chkbox", "1");
                }
                else
                {
                    _notifyGenViewPropertyChanged("io2irqen_chkbox", "0");
                }
            }
        }
        public string visio2
        {
            get { return visibilityIo2; }
            set { visibilityIo2 = value; }
        }
        public bool enblio3
        {
            get { return (bool)isIgreqOut3Enabled; }
            set
            {
                isIgreqOut3Enabled = value;
            }
        }
        public bool io3irqen_chkbox
        {
            get { return (bool)isIgreqOut3Check; }
            set
            {
                isIgreqOut3Check = value;
                if (value == true)
                {
                    _notifyGenViewPropertyChanged("io3irqen_chkbox", "1");
                }
                else
                {
                    _notifyGenViewPropertyChanged("io3irqen_chkbox", "0");
                }
            }
        }
        public string visio3
        {
            get { return visibilityIo3; }
            set { visibilityIo3 = value; }
        }
        public bool enblio4
        {
            get { return (bool)isIgreqOut4Enabled; }
            set
            {
                isIgreqOut4Enabled = value;
            }
        }
        public bool io4irqen_chkbox
        {
            get { return (bool)isIgreqOut4Check; }
            set
            {
                isIgreqOut4Check = value;
                if (value == true)
                {
                    _notifyGenViewPropertyChanged("io4irqen_chkbox", "1");
                }
                else
                {
                    _notifyGenViewPropertyChanged("io4irqen_chkbox", "0");
                }
            }
        }
        public string visio4
        {
            get { return visibilityIo4; }
            set { visibilityIo4 = value; }
        }
        public bool enblio5
        {
            get { return (bool)isIgreqOut5Enabled; }
            set
            {
                isIgreqOut5Enabled = value;
            }
        }
        public bool io5irqen_chkbox
        {
            get { return (bool)isIgreqOut5Check; }
            set
            {
                isIgreqOut5Check = value;
                if (value == true)
                {
                    _notifyGenViewPropertyChanged("io5irqen_chkbox", "1");
                }
                else
                {
                    _notifyGenViewPropertyChanged("io5irqen_chkbox", "0");
                }
            }
        }
        public string visio5
        {
            get { return visibilityIo5; }
            set { visibilityIo5 = value; }
        }
        public bool enblio6
        {
            get { return (bool)isIgreqOut6Enabled; }
            set
            {
                isIgreqOut6Enabled = value;
            }
        }
        public bool io6irqen_chkbox
        {
            get { return (bool)isIgreqOut6Check; }
            set
            {
                isIgreqOut6Check = value;
                if (value == true)
                {
                    _notifyGenViewPropertyChanged("io6irqen_chkbox", "1");
                }
                else
                {
                    _notifyGenViewPropertyChanged("io6irqen_chkbox", "0");
                }
            }
        }
        public string visio6
        {
            get { return visibilityIo6; }
            set { visibilityIo6 = value; }
        }
        public bool enblio7
        {
            get { return (bool)isIgreqOut7Enabled; }
            set
            {
                isIgreqOut7Enabled = value;
            }
        }
        /// <summary>
        /// Checkbox for the last IO interrupt, index 7. It forwards "1" or "0" under
        /// "io7irqen_chkbox".
        /// </summary>
        public bool io7irqen_chkbox
        {
            get { return (bool)isIgreqOut7Check; }
            set
            {
                isIgreqOut7Check = value;
                if (value == true)
                {
                    _notifyGenViewPropertyChanged("io7irqen_chkbox", "1");
                }
                else
                {
                    _notifyGenViewPropertyChanged("io7irqen_chkbox", "0");
                }
            }
        }
        public string visio7
        {
            get { return visibilityIo7; }
            set { visibilityIo7 = value; }
        }

        /// <summary>
        /// Choices offered for GPIO0. Unlike the divider lists, replacing this collection raises a
        /// notification, so a bound combo box reloads its items.
        /// </summary>
        public ObservableCollection<string> cmbgpio0
        {
            get { return cmbgpiosrc0; }
            set
            {
                cmbgpiosrc0 = value;
                _notifyPropertyChange("cmbgpio0");
            }
        }
        /// <summary>
        /// Selected GPIO0 function. Each assignment updates row 0 of tableGPIOOverDistance, sends
        /// the input and output-signal states, and switches the two GPIO0 visibilities.
        /// </summary>
        public string sItemgpio0_cmbbox
        {
            get { return selected_gpio0; }
            set
            {
                selected_gpio0 = value;
                // Writing to row 0 needs the table to already hold an entry at index 0. enblGPIO
                // is reset to true on every selection, so a false left by an earlier choice from
                // gpio_secO does not carry over.
                tableGPIOOverDistance[0].Function = selected_gpio0;
                tableGPIOOverDistance[0].enblGPIO = true;
                // The comparisons are exact and case-sensitive, so "input" or a null selection
                // falls through to the last branch.
                if (selected_gpio0 == "Input")
                {
                    // For "Input", "visio0" is sent as "1" and the output-signal checkbox as "0",
                    // and only the input visibility is made Visible.
                    _notifyGenViewPropertyChanged("visio0", "1");
                    _notifyGenViewPropertyChanged("gpio0_io_out_sig_chkbox", "0");
                    gpio0visinput = Visibility.Visible;
                    gpio0visoutput = Visibility.Collapsed;

                }
                else if (selected_gpio0 == "Output Signal")
                {
                    // For "Output Signal", the states are the reverse: the output-signal checkbox
                    // is sent as "1", "visio0" as "0", and only the output visibility is shown.
                    _notifyGenViewPropertyChanged("gpio0_io_out_sig_chkbox", "1");
                    _notifyGenViewPropertyChanged("visio0", "0");
                    gpio0visinput = Visibility.Collapsed;
                    gpio0visoutput = Visibility.Visible;
                }
                else
                {
                    // For any other choice, row 0 is disabled again if gpio_secO contains the
                    // selection. Both states are sent as "0" and both visibilities are collapsed.
                    if (gpio_secO.Contains(selected_gpio0))
                    {
                        tableGPIOOverDistance[0].enblGPIO = false;
                    }
                    _notifyGenViewPropertyChanged("visio0", "0");
                    _notifyGenViewPropertyChanged("gpio0_io_out_sig_chkbox", "0");
                    gpio0visinput = Visibility.Collapsed;
                    gpio0visoutput = Visibility.Collapsed;
                }
                // Raised after every branch, whichever function was selected.
                _notifyPropertyChange("dxgpio0visoutput");
            }
        }
        /// <summary>
        /// Visibility of the GPIO0 input controls. The selection setter always leaves at most one
        /// of this and gpio0visoutput Visible.
        /// </summary>
        public Visibility gpio0visinput
        {
            get { return gpio0visinputsrc; }
            set
            {
                gpio0visinputsrc = value;
                _notifyPropertyChange("gpio0visinput");
            }
        }
        /// <summary>
        /// Visibility of the GPIO0 output controls. It notifies under its own name, so the bound
        /// panel collapses or appears at once.
        /// </summary>
        public Visibility gpio0visoutput
        {
            get { return gpio0visoutputsrc; }
            set
            {
                gpio0visoutputsrc = value;
                _notifyPropertyChange("gpio0visoutput");
            }
        }
        /// <summary>
        /// Enable flag for the GPIO0 controls. It stores the value and notifies under its own name;
        /// the selection setter does not change it.
        /// </summary>
        public bool enblgpio0
        {
            get { return isgpio0Enabled; }
            set
            {
                isgpio0Enabled = value;
                _notifyPropertyChange("enblgpio0");
            }
        }
    }
}
