/*
 * Exposes the settings of GPIO pins 0 to 5 as bindable properties on the partial BaseGenViewModel.
 * Each setter writes a backing member first and then raises notifications, so every handler reads
 * the new value. The checkbox setters call _notifyGenViewPropertyChanged with a string chosen from
 * the new bool, then raise _notifyPropertyChange under their own name. The function selectors for
 * pins 1 to 4 also update that pin's entry in the shared tableGPIOOverDistance, check the shared
 * GpioPullups list, and switch the pin's input and output Visibility properties through their
 * setters, so those raise their own notifications.
 */
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Management.Instrumentation;
using System.Windows;


namespace A2bControls.Transceiver.BaseViewModels.GeneralView
{
    public partial class BaseGenViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Reads and writes GPIO0_IE. Setting true sends "PU_EN" and setting false sends "PD_EN".
        /// There is no equality check, so assigning the same value again repeats both
        /// notifications.
        /// </summary>
        public bool io0ie_chkbox
        {
            get
            {
                return GPIO0_IE;
            }
            set
            {
                GPIO0_IE = value;
                // The tag is chosen from the stored field, not from value. Both are the same at
                // this point because the field was just written.
                if (GPIO0_IE)
                {
                    _notifyGenViewPropertyChanged("io0ie_chkbox", "PU_EN");
                }
                else
                {
                    _notifyGenViewPropertyChanged("io0ie_chkbox", "PD_EN");
                }
                // Raised after the general-view notification, so bindings refresh only once the
                // tag has been sent.
                _notifyPropertyChange("io0ie_chkbox");
            }
        }

        /// <summary>
        /// Wraps GPIO0_INV. A true value sends "OUT" with the property's own name, and false sends
        /// "IN".
        /// </summary>
        public bool io0inv_chkbox
        {
            get
            {
                return GPIO0_INV;
            }
            set
            {
                GPIO0_INV = value;
                if (GPIO0_INV)
                {
                    _notifyGenViewPropertyChanged("io0inv_chkbox", "OUT");
                }
                else
                {
                    _notifyGenViewPropertyChanged("io0inv_chkbox", "IN");
                }
                _notifyPropertyChange("io0inv_chkbox");
            }
        }

        /// <summary>
        /// Wraps GPIO0_DAT. A true value sends "HIGH" and false sends "LOW", then the binding
        /// itself is refreshed.
        /// </summary>
        public bool io0dat_chkbox
        {
            get
            {
                return GPIO0_DAT;
            }
            set
            {
                GPIO0_DAT = value;
                if (GPIO0_DAT)
                {
                    _notifyGenViewPropertyChanged("io0dat_chkbox", "HIGH");
                }
                else
                {
                    _notifyGenViewPropertyChanged("io0dat_chkbox", "LOW");
                }
                _notifyPropertyChange("io0dat_chkbox");
            }
        }

        /// <summary>
        /// Shows or hides the input-side controls of GPIO1. sItemgpio1_cmbbox writes it through
        /// this setter, so every function change raises "gpio1visinput".
        /// </summary>
        public Visibility gpio1visinput
        {
            get
            {
                return GPIO1_visInput;
            }
            set
            {
                GPIO1_visInput = value;
                _notifyPropertyChange("gpio1visinput");
            }
        }

        /// <summary>
        /// The output-side counterpart of gpio1visinput. For "GPIO" and "GPO" the function selector
        /// sets exactly one of the two to Visible, and for any other function it collapses both.
        /// </summary>
        public Visibility gpio1visoutput
        {
            get
            {
                return GPIO1_visOutput;
            }
            set
            {
                GPIO1_visOutput = value;
                _notifyPropertyChange("gpio1visoutput");
            }
        }

        /// <summary>
        /// Holds the choices for the GPIO1 function combo box. Only replacing the whole collection
        /// raises "cmbgpio1". Adding or removing items relies on the ObservableCollection's own
        /// collection-changed events.
        /// </summary>
        public ObservableCollection<string> cmbgpio1
        {
            get
            {
                return _cmbgpio1;
            }
            set
            {
                _cmbgpio1 = value;
                _notifyPropertyChange("cmbgpio1");
            }
        }
        /// <summary>
        /// The selected function of GPIO1, which drives the rest of the pin's state. For example,
        /// choosing "GPO" stores it in GPIO1_FUNC and tableGPIOOverDistance[1].Function, sends
        /// ("GPIO1_DAT","GPCTL") then ("GPIO1_FUNC","x"), collapses the input controls and shows
        /// the output controls. Choosing "GPIO" sends "GPCTL" for GPIO1_FUNC and "x" for GPIO1_DAT
        /// instead, and shows the input controls.
        /// </summary>
        public string sItemgpio1_cmbbox
        {
            get
            {
                return GPIO1_FUNC;
            }
            set
            {
                GPIO1_FUNC = value;
                // Index 1 is GPIO1's entry, so an entry at that index must already exist when this
                // setter runs.
                tableGPIOOverDistance[1].Function = GPIO1_FUNC;
                // Reset to true on every selection, so only the pull-up check below can leave it
                // false. Without this reset, a pin moved from a pull-up function back to "GPIO"
                // would stay disabled.
                tableGPIOOverDistance[1].enblGPIO = true;
                // Plain string equality is case-sensitive, so a value such as "gpio" falls through
                // to the final else branch.
                if (GPIO1_FUNC == "GPIO")
                {
                    _notifyGenViewPropertyChanged("GPIO1_FUNC", "GPCTL");
                    _notifyGenViewPropertyChanged("GPIO1_DAT", "x");
                    gpio1visinput = Visibility.Visible;
                    gpio1visoutput = Visibility.Collapsed;
                }

                else if (GPIO1_FUNC == "GPO")
                {
                    // The "GPCTL" tag goes to GPIO1_DAT here, the reverse of the "GPIO" branch.
                    // This pair is sent before the visibility switches.
                    _notifyGenViewPropertyChanged("GPIO1_DAT", "GPCTL");
                    _notifyGenViewPropertyChanged("GPIO1_FUNC", "x");
                    gpio1visinput = Visibility.Collapsed;
                    gpio1visoutput = Visibility.Visible;
                }

                else
                {
                    // Any function listed in GpioPullups disables the pin's table entry. Other
                    // functions that are neither "GPIO" nor "GPO" keep the true set above.
                    if (GpioPullups.Contains(GPIO1_FUNC))
                    {
                        tableGPIOOverDistance[1].enblGPIO = false;
                    }
                    // Every function other than "GPIO" and "GPO" sends "x" for both GPIO1_FUNC and
                    // GPIO1_DAT and hides both control groups.
                    _notifyGenViewPropertyChanged("GPIO1_FUNC", "x");
                    _notifyGenViewPropertyChanged("GPIO1_DAT", "x");
                    gpio1visinput = Visibility.Collapsed;
                    gpio1visoutput = Visibility.Collapsed;
                }
                // The setter raises the change for enblgpio1, not for its own name, so controls
                // bound to enblgpio1 re-read GPIO1_ENBL after a selection.
                _notifyPropertyChange("enblgpio1");
            }
        }



        /// <summary>
        /// Wraps GPIO1_ENBL. Writing it raises only "enblgpio1" and sends nothing to the general
        /// view.
        /// </summary>
        public bool enblgpio1
        {
            get
            {
                return GPIO1_ENBL;
            }
            set
            {
                GPIO1_ENBL = value;
                _notifyPropertyChange("enblgpio1");
            }
        }

        /// <summary>
        /// The same pattern as io0ie_chkbox, over GPIO1_IE: true sends "PU_EN", false sends
        /// "PD_EN".
        /// </summary>
        public bool io1ie_chkbox
        {
            get
            {
                return GPIO1_IE;
            }
            set
            {
                GPIO1_IE = value;
                if (GPIO1_IE)
                {
                    _notifyGenViewPropertyChanged("io1ie_chkbox", "PU_EN");
                }
                else
                {
                    _notifyGenViewPropertyChanged("io1ie_chkbox", "PD_EN");
                }
                _notifyPropertyChange("io1ie_chkbox");
            }
        }

        /// <summary>
        /// Wraps GPIO1_INV. True sends "OUT" and false sends "IN" under "io1inv_chkbox".
        /// </summary>
        public bool io1inv_chkbox
        {
            get
            {
                return GPIO1_INV;
            }
            set
            {
                GPIO1_INV = value;
                if (GPIO1_INV)
                {
                    _notifyGenViewPropertyChanged("io1inv_chkbox", "OUT");
                }
                else
                {
                    _notifyGenViewPropertyChanged("io1inv_chkbox", "IN");
                }
                _notifyPropertyChange("io1inv_chkbox");
            }
        }

        /// <summary>
        /// Wraps GPIO1_DAT. True sends "HIGH" and false sends "LOW" under "io1dat_chkbox".
        /// </summary>
        public bool io1dat_chkbox
        {
            get
            {
                return GPIO1_DAT;
            }
            set
            {
                GPIO1_DAT = value;
                if (GPIO1_DAT)
                {
                    _notifyGenViewPropertyChanged("io1dat_chkbox", "HIGH");
                }
                else
                {
                    _notifyGenViewPropertyChanged("io1dat_chkbox", "LOW");
                }
                _notifyPropertyChange("io1dat_chkbox");
            }
        }

        /// <summary>
        /// The GPIO2 input-controls visibility. It is written by sItemgpio2_cmbbox, and each write
        /// raises "gpio2visinput".
        /// </summary>
        public Visibility gpio2visinput
        {
            get
            {
                return GPIO2_visInput;
            }
            set
            {
                GPIO2_visInput = value;
                _notifyPropertyChange("gpio2visinput");
            }
        }

        /// <summary>
        /// The GPIO2 output-controls visibility. It is Visible only while the GPIO2 function is
        /// "GPO".
        /// </summary>
        public Visibility gpio2visoutput
        {
            get
            {
                return GPIO2_visOutput;
            }
            set
            {
                GPIO2_visOutput = value;
                _notifyPropertyChange("gpio2visoutput");
            }
        }

        /// <summary>
        /// The GPIO2 function choices. Only replacing the collection raises "cmbgpio2".
        /// </summary>
        public ObservableCollection<string> cmbgpio2
        {
            get
            {
                return _cmbgpio2;
            }
            set
            {
                _cmbgpio2 = value;
                _notifyPropertyChange("cmbgpio2");
            }
        }

        /// <summary>
        /// Follows the same steps as sItemgpio1_cmbbox, using index 2 of tableGPIOOverDistance and
        /// the GPIO2_FUNC and GPIO2_DAT tags. For example, a function found in GpioPullups ends
        /// with enblGPIO false, both tags "x", and both control groups collapsed.
        /// </summary>
        public string sItemgpio2_cmbbox
        {
            get
            {
                return GPIO2_FUNC;
            }
            set
            {
                GPIO2_FUNC = value;
                tableGPIOOverDistance[2].Function = GPIO2_FUNC;
                // Cleared again below only when the new function is in GpioPullups.
                tableGPIOOverDistance[2].enblGPIO = true;
                if (GPIO2_FUNC == "GPIO")
                {
                    _notifyGenViewPropertyChanged("GPIO2_FUNC", "GPCTL");
                    _notifyGenViewPropertyChanged("GPIO2_DAT", "x");
                    gpio2visinput = Visibility.Visible;
                    gpio2visoutput = Visibility.Collapsed;
                }

                else if (GPIO2_FUNC == "GPO")
                {
                    // In the "GPO" branch, GPIO2_DAT takes the "GPCTL" tag and GPIO2_FUNC takes
                    // "x".
                    _notifyGenViewPropertyChanged("GPIO2_DAT", "GPCTL");
                    _notifyGenViewPropertyChanged("GPIO2_FUNC", "x");
                    gpio2visinput = Visibility.Collapsed;
                    gpio2visoutput = Visibility.Visible;
                }

                else
                {
                    if (GpioPullups.Contains(GPIO2_FUNC))
                    {
                        tableGPIOOverDistance[2].enblGPIO = false;
                    }
                    _notifyGenViewPropertyChanged("GPIO2_FUNC", "x");
                    _notifyGenViewPropertyChanged("GPIO2_DAT", "x");
                    gpio2visinput = Visibility.Collapsed;
                    gpio2visoutput = Visibility.Collapsed;
                }
                // Refreshes the enblgpio2 binding rather than this property's own name.
                _notifyPropertyChange("enblgpio2");
            }
        }



        /// <summary>
        /// Wraps GPIO2_ENBL. Writing it raises "enblgpio2" only.
        /// </summary>
        public bool enblgpio2
        {
            get
            {
                return GPIO2_ENBL;
            }
            set
            {
                GPIO2_ENBL = value;
                _notifyPropertyChange("enblgpio2");
            }
        }

        /// <summary>
        /// Wraps GPIO2_IE. True sends "PU_EN" and false sends "PD_EN".
        /// </summary>
        public bool io2ie_chkbox
        {
            get
            {
                return GPIO2_IE;
            }
            set
            {
                GPIO2_IE = value;
                if (GPIO2_IE)
                {
                    _notifyGenViewPropertyChanged("io2ie_chkbox", "PU_EN");
                }
                else
                {
                    _notifyGenViewPropertyChanged("io2ie_chkbox", "PD_EN");
                }
                _notifyPropertyChange("io2ie_chkbox");
            }
        }

        /// <summary>
        /// Wraps GPIO2_INV. True sends "OUT" and false sends "IN".
        /// </summary>
        public bool io2inv_chkbox
        {
            get
            {
                return GPIO2_INV;
            }
            set
            {
                GPIO2_INV = value;
                if (GPIO2_INV)
                {
                    _notifyGenViewPropertyChanged("io2inv_chkbox", "OUT");
                }
                else
                {
                    _notifyGenViewPropertyChanged("io2inv_chkbox", "IN");
                }
                _notifyPropertyChange("io2inv_chkbox");
            }
        }

        /// <summary>
        /// Wraps GPIO2_DAT. True sends "HIGH" and false sends "LOW".
        /// </summary>
        public bool io2dat_chkbox
        {
            get
            {
                return GPIO2_DAT;
            }
            set
            {
                GPIO2_DAT = value;
                if (GPIO2_DAT)
                {
                    _notifyGenViewPropertyChanged("io2dat_chkbox", "HIGH");
                }
                else
                {
                    _notifyGenViewPropertyChanged("io2dat_chkbox", "LOW");
                }
                _notifyPropertyChange("io2dat_chkbox");
            }
        }

        /// <summary>
        /// The GPIO3 input-controls visibility. It is Visible only after "GPIO" is selected in
        /// sItemgpio3_cmbbox.
        /// </summary>
        public Visibility gpio3visinput
        {
            get
            {
                return GPIO3_visInput;
            }
            set
            {
                GPIO3_visInput = value;
                _notifyPropertyChange("gpio3visinput");
            }
        }

        /// <summary>
        /// The GPIO3 output-controls visibility. It is Visible only after "GPO" is selected.
        /// </summary>
        public Visibility gpio3visoutput
        {
            get
            {
                return GPIO3_visOutput;
            }
            set
            {
                GPIO3_visOutput = value;
                _notifyPropertyChange("gpio3visoutput");
            }
        }

        /// <summary>
        /// The GPIO3 function choices. Only replacing the collection raises "cmbgpio3".
        /// </summary>
        public ObservableCollection<string> cmbgpio3
        {
            get
            {
                return _cmbgpio3;
            }
            set
            {
                _cmbgpio3 = value;
                _notifyPropertyChange("cmbgpio3");
            }
        }

        /// <summary>
        /// Follows the same steps as sItemgpio1_cmbbox, using index 3 of tableGPIOOverDistance and
        /// the GPIO3_FUNC and GPIO3_DAT tags.
        /// </summary>
        public string sItemgpio3_cmbbox
        {
            get
            {
                return GPIO3_FUNC;
            }
            set
            {
                GPIO3_FUNC = value;
                tableGPIOOverDistance[3].Function = GPIO3_FUNC;
                // Set before branching, so a pin that leaves a pull-up function becomes enabled
                // again.
                tableGPIOOverDistance[3].enblGPIO = true;
                if (GPIO3_FUNC == "GPIO")
                {
                    _notifyGenViewPropertyChanged("GPIO3_FUNC", "GPCTL");
                    _notifyGenViewPropertyChanged("GPIO3_DAT", "x");
                    gpio3visinput = Visibility.Visible;
                    gpio3visoutput = Visibility.Collapsed;
                }

                else if (GPIO3_FUNC == "GPO")
                {
                    _notifyGenViewPropertyChanged("GPIO3_DAT", "GPCTL");
                    _notifyGenViewPropertyChanged("GPIO3_FUNC", "x");
                    gpio3visinput = Visibility.Collapsed;
                    gpio3visoutput = Visibility.Visible;
                }

                else
                {
                    // Only functions listed in GpioPullups disable entry 3. Both tags still become
                    // "x" for every function other than "GPIO" and "GPO".
                    if (GpioPullups.Contains(GPIO3_FUNC))
                    {
                        tableGPIOOverDistance[3].enblGPIO = false;
                    }
                    _notifyGenViewPropertyChanged("GPIO3_FUNC", "x");
                    _notifyGenViewPropertyChanged("GPIO3_DAT", "x");
                    gpio3visinput = Visibility.Collapsed;
                    gpio3visoutput = Visibility.Collapsed;
                }
                // Raises enblgpio3, so its binding re-reads GPIO3_ENBL.
                _notifyPropertyChange("enblgpio3");
            }
        }


        /// <summary>
        /// Wraps GPIO3_ENBL. Writing it raises "enblgpio3" only.
        /// </summary>
        public bool enblgpio3
        {
            get
            {
                return GPIO3_ENBL;
            }
            set
            {
                GPIO3_ENBL = value;
                _notifyPropertyChange("enblgpio3");
            }
        }

        /// <summary>
        /// Wraps GPIO3_IE. True sends "PU_EN" and false sends "PD_EN".
        /// </summary>
        public bool io3ie_chkbox
        {
            get
            {
                return GPIO3_IE;
            }
            set
            {
                GPIO3_IE = value;
                if (GPIO3_IE)
                {
                    _notifyGenViewPropertyChanged("io3ie_chkbox", "PU_EN");
                }
                else
                {
                    _notifyGenViewPropertyChanged("io3ie_chkbox", "PD_EN");
                }
                _notifyPropertyChange("io3ie_chkbox");
            }
        }

        /// <summary>
        /// Wraps GPIO3_INV. True sends "OUT" and false sends "IN".
        /// </summary>
        public bool io3inv_chkbox
        {
            get
            {
                return GPIO3_INV;
            }
            set
            {
                GPIO3_INV = value;
                if (GPIO3_INV)
                {
                    _notifyGenViewPropertyChanged("io3inv_chkbox", "OUT");
                }
                else
                {
                    _notifyGenViewPropertyChanged("io3inv_chkbox", "IN");
                }
                _notifyPropertyChange("io3inv_chkbox");
            }
        }

        /// <summary>
        /// Wraps GPIO3_DAT. True sends "HIGH" and false sends "LOW".
        /// </summary>
        public bool io3dat_chkbox
        {
            get
            {
                return GPIO3_DAT;
            }
            set
            {
                GPIO3_DAT = value;
                if (GPIO3_DAT)
                {
                    _notifyGenViewPropertyChanged("io3dat_chkbox", "HIGH");
                }
                else
                {
                    _notifyGenViewPropertyChanged("io3dat_chkbox", "LOW");
                }
                _notifyPropertyChange("io3dat_chkbox");
            }
        }

        /// <summary>
        /// The GPIO4 input-controls visibility, driven by sItemgpio4_cmbbox.
        /// </summary>
        public Visibility gpio4visinput
        {
            get
            {
                return GPIO4_visInput;
            }
            set
            {
                GPIO4_visInput = value;
                _notifyPropertyChange("gpio4visinput");
            }
        }

        /// <summary>
        /// The GPIO4 output-controls visibility. It is shown only for the "GPO" function.
        /// </summary>
        public Visibility gpio4visoutput
        {
            get
            {
                return GPIO4_visOutput;
            }
            set
            {
                GPIO4_visOutput = value;
                _notifyPropertyChange("gpio4visoutput");
            }
        }


        /// <summary>
        /// The GPIO4 function choices. Only replacing the collection raises "cmbgpio4".
        /// </summary>
        public ObservableCollection<string> cmbgpio4
        {
            get
            {
                return _cmbgpio4;
            }
            set
            {
                _cmbgpio4 = value;
                _notifyPropertyChange("cmbgpio4");
            }
        }


        /// <summary>
        /// Follows the same steps as sItemgpio1_cmbbox, using index 4 of tableGPIOOverDistance. For
        /// example, "GPIO" sends ("GPIO4_FUNC","GPCTL") and ("GPIO4_DAT","x"), shows the input
        /// controls and hides the output controls.
        /// </summary>
        public string sItemgpio4_cmbbox
        {
            get
            {
                return GPIO4_FUNC;
            }
            set
            {
                GPIO4_FUNC = value;
                tableGPIOOverDistance[4].Function = GPIO4_FUNC;
                // Reset to true so that only the GpioPullups check can disable entry 4.
                tableGPIOOverDistance[4].enblGPIO = true;
                if (GPIO4_FUNC == "GPIO")
                {
                    _notifyGenViewPropertyChanged("GPIO4_FUNC", "GPCTL");
                    _notifyGenViewPropertyChanged("GPIO4_DAT", "x");
                    gpio4visinput = Visibility.Visible;
                    gpio4visoutput = Visibility.Collapsed;
                }

                else if (GPIO4_FUNC == "GPO")
                {
                    // As for the other pins, "GPO" moves the "GPCTL" tag to GPIO4_DAT.
                    _notifyGenViewPropertyChanged("GPIO4_DAT", "GPCTL");
                    _notifyGenViewPropertyChanged("GPIO4_FUNC", "x");
                    gpio4visinput = Visibility.Collapsed;
                    gpio4visoutput = Visibility.Visible;
                }

                else
                {
                    if (GpioPullups.Contains(GPIO4_FUNC))
                    {
                        tableGPIOOverDistance[4].enblGPIO = false;
                    }
                    _notifyGenViewPropertyChanged("GPIO4_FUNC", "x");
                    _notifyGenViewPropertyChanged("GPIO4_DAT", "x");
                    gpio4visinput = Visibility.Collapsed;
                    gpio4visoutput = Visibility.Collapsed;
                }
                // Raises enblgpio4 after whichever branch ran.
                _notifyPropertyChange("enblgpio4");
            }
        }


        /// <summary>
        /// Wraps GPIO4_ENBL. Writing it raises "enblgpio4" only.
        /// </summary>
        public bool enblgpio4
        {
            get
            {
                return GPIO4_ENBL;
            }
            set
            {
                GPIO4_ENBL = value;
                _notifyPropertyChange("enblgpio4");
            }
        }

        /// <summary>
        /// Wraps GPIO4_IE. True sends "PU_EN" and false sends "PD_EN".
        /// </summary>
        public bool io4ie_chkbox
        {
            get
            {
                return GPIO4_IE;
            }
            set
            {
                GPIO4_IE = value;
                if (GPIO4_IE)
                {
                    _notifyGenViewPropertyChanged("io4ie_chkbox", "PU_EN");
                }
                else
                {
                    _notifyGenViewPropertyChanged("io4ie_chkbox", "PD_EN");
                }
                _notifyPropertyChange("io4ie_chkbox");
            }
        }

        /// <summary>
        /// Wraps GPIO4_INV. True sends "OUT" and false sends "IN".
        /// </summary>
        public bool io4inv_chkbox
        {
            get
            {
                return GPIO4_INV;
            }
            set
            {
                GPIO4_INV = value;
                if (GPIO4_INV)
                {
                    _notifyGenViewPropertyChanged("io4inv_chkbox", "OUT");
                }
                else
                {
                    _notifyGenViewPropertyChanged("io4inv_chkbox", "IN");
                }
                _notifyPropertyChange("io4inv_chkbox");
            }
        }

        /// <summary>
        /// Wraps GPIO4_DAT. True sends "HIGH" and false sends "LOW".
        /// </summary>
        public bool io4dat_chkbox
        {
            get
            {
                return GPIO4_DAT;
            }
            set
            {
                GPIO4_DAT = value;
                if (GPIO4_DAT)
                {
                    _notifyGenViewPropertyChanged("io4dat_chkbox", "HIGH");
                }
                else
                {
                    _notifyGenViewPropertyChanged("io4dat_chkbox", "LOW");
                }
                _notifyPropertyChange("io4dat_chkbox");
            }
        }

        /// <summary>
        /// The GPIO5 input-controls visibility. Each write raises "gpio5visinput".
        /// </summary>
        public Visibility gpio5visinput
        {
            get
            {
                return GPIO5_visInput;
            }
            set
            {
                GPIO5_visInput = value;
                _notifyPropertyChange("gpio5visinput");
            }
        }

        /// <summary>
        /// The GPIO5 output-controls visibility. Each write raises "gpio5visoutput".
        /// </summary>
        public Visibility gpio5visoutput
        {
            get
            {
                return GPIO5_visOutput;
            }
            set
            {
                GPIO5_visOutput = value;
                _notifyPropertyChange("gpio5visoutput");
            }
        }

        /// <summary>
        /// The GPIO5 function choices. Only replacing the collection raises "cmbgpio5".
        /// </summary>
        public ObservableCollection<string> cmbgpio5
        {
            get
            {
                return _cmbgpio5;
            }
            set
            {
                _cmbgpio5 = value;
                _notifyPropertyChange("cmbgpio5");
            }
        }
    }
}
