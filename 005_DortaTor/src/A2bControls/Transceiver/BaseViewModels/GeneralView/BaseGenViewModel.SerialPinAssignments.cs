/*
 * Keeps the serial-pin function selections of the general view in step with the GPIO tab, the PWM
 * table and the assignment summary. Each string setter stores the chosen function first. Then,
 * depending on AD2430Prsnt or on the mode held in gpioon_cmbbox, it swaps the option list,
 * selected text and enabled flag of the matching GPIO pin, and sets pwmStatus on one tablePWM
 * entry. MISO and MOSI contend for PWM0 and PWM2 with each other and with SCK, and reset the
 * others to "GPIO" through their own setters, so one assignment can cascade into others. Most
 * setters finish by re-sending AssignInfo to the assignment tab and raising a change key for the
 * bound combo box.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using DortaTor.Plugins.Transceivers.A2BTransceivers;

namespace A2bControls.Transceiver.BaseViewModels.GeneralView
{
    public partial class BaseGenViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// With AD2430Prsnt true, the SIO4 function is mirrored onto GPIO4. Otherwise it goes to
        /// GPIO0, but only while gpioon_cmbbox is "GPIO All". In any other case only the stored
        /// value and the closing notifications change.
        /// </summary>
        public string SIO4assign_cmbbox
        {
            get => sItemSIO4assign;
            set
            {
                // The field is stored first because the getter returns it and every branch below
                // reads it.
                sItemSIO4assign = value;
                if (AD2430Prsnt)
                {
                    // reset the PWM0
                    if (sItemSIO4assign == "Protocol")
                    {
                        // "Protocol" hands the pin over. PWM channel 0 is switched off, GPIO4
                        // shows "Protocol" and is locked, tablePWM entry 3 is marked inactive, and
                        // "0" is sent with GPIO4SetClearAll.
                        Enpwmch0 = false;
                        sItemgpio4_cmbbox = "Protocol";
                        _notifyGenViewPropertyChanged("GPIO4SetClearAll", "0");
                        tablePWM[3].pwmStatus = false;
                        enblgpio4 = false;
                        cmbgpio4 = gleQ2FZUaT;
                    }
                    else if (sItemSIO4assign == "PWM0")
                    {
                        // "PWM0" also locks GPIO4, but it marks tablePWM[3] active, sends "1" with
                        // GPIO4SetClearAll and turns Enpwmch0 on.
                        cmbgpio4 = gleQ2FZUaT;
                        sItemgpio4_cmbbox = "PWM0";
                        enblgpio4 = false;
                        _notifyGenViewPropertyChanged("GPIO4SetClearAll", "1");
                        tablePWM[3].pwmStatus = true;
                        Enpwmch0 = true;
                    }
                    else
                    {
                        // Any other value, such as the "GPIO" sent when EnChkpwmch0 is cleared,
                        // frees GPIO4. Its list becomes cmbSIO4assign and its selection comes from
                        // UpdateGPIOTab(4). Enpwmch0 stays true here, unlike the "Protocol" case.
                        enblgpio4 = true;
                        cmbgpio4 = cmbSIO4assign;
                        sItemgpio4_cmbbox = UpdateGPIOTab(4);
                        _notifyGenViewPropertyChanged("GPIO4SetClearAll", "0");
                        tablePWM[3].pwmStatus = false;
                        Enpwmch0 = true;
                    }
                }
                else if (gpioon_cmbbox == "GPIO All")
                {
                    // Example: "GPIO" gives GPIO0 the cmbSIO4assign list, a selection from
                    // UpdateGPIOTab(0) and an enabled state. "PWM0" gives it list gleQ2FZUaT, the
                    // label "PWM0" and a disabled state.
                    cmbgpio0 = (sItemSIO4assign == "GPIO") ? cmbSIO4assign : gleQ2FZUaT;
                    sItemgpio0_cmbbox = (sItemSIO4assign == "GPIO") ? UpdateGPIOTab(0) : sItemSIO4assign;
                    enblgpio0 = (sItemSIO4assign == "GPIO") ? true : false;
                }


                // This runs on every path, including when neither branch above applied.
                _notifyAssignTabChanged("AssignInfo", AssignInfo);
                _notifyPropertyChange("Pwm0Checkbox");
            }
        }

        /// <summary>
        /// Each change of the PWM channel 0 flag also raises EnableSlaveAck, so that bound control
        /// re-reads its state.
        /// </summary>
        public bool Enpwmch0 { get => _Enpwmch0; set { _Enpwmch0 = value; _notifyAssignTabChanged("AssignInfo", AssignInfo); _notifyPropertyChange("EnableSlaveAck"); } }

        /// <summary>
        /// The checkbox does not set PWM state itself. It routes through SIO4assign_cmbbox: true
        /// becomes "PWM0" and false becomes "GPIO". With AD2430Prsnt set, checking therefore marks
        /// tablePWM[3] active and unchecking frees GPIO4. The field is stored before the if,
        /// because the test reads it back through the getter.
        /// </summary>
        public bool EnChkpwmch0 { get => _EnChkpwmch0; set { _EnChkpwmch0 = value; if (EnChkpwmch0) { SIO4assign_cmbbox = "PWM0"; } else { SIO4assign_cmbbox = "GPIO"; } _notifyAssignTabChanged("AssignInfo", AssignInfo); _notifyPropertyChange("PWMCheckBox"); } }
        /// <summary>
        /// Replacing the GPIO7 option list raises the "gpio7_cmbbox" key, not this property's own
        /// name.
        /// </summary>
        public ObservableCollection<string> cmbGPIO7assign { get => _cmbGPIO7assign; set { _cmbGPIO7assign = value; _notifyPropertyChange("gpio7_cmbbox"); } }

        /// <summary>
        /// The GPIO7 function drives PdmAltClk_chkbox and Enstrb_chkbox so that at most one of them
        /// is true. Unlike the other pin setters, this one does not touch AssignInfo.
        /// </summary>
        public string GPIO7assign_cmbbox
        {
            get => sItemgpio7assign;
            set
            {
                sItemgpio7assign = value;
                if (sItemgpio7assign == "Protocol assist")
                {
                    // "Protocol assist" and "Strobe" both lock GPIO7 on list G9gWaE2iS5, showing
                    // the chosen name.
                    PdmAltClk_chkbox = true;
                    Enstrb_chkbox = false;
                    cmbgpio7 = G9gWaE2iS5;
                    sItemgpio7_cmbbox = "Protocol assist";
                    enblgpio7 = false;
                    Enstrb_chkbox = false;
                }
                else if (sItemgpio7assign == "Strobe")
                {
                    PdmAltClk_chkbox = false;
                    Enstrb_chkbox = true;
                    cmbgpio7 = G9gWaE2iS5;
                    sItemgpio7_cmbbox = sItemgpio7assign;
                    enblgpio7 = false;
                    Enstrb_chkbox = true;
                }
                else
                {
                    // Any other value clears both checkboxes and frees GPIO7. Its list becomes
                    // jexWjLHYcj and its selection comes from UpdateGPIOTab(7).
                    PdmAltClk_chkbox = false;
                    Enstrb_chkbox = false;
                    enblgpio7 = true;
                    cmbgpio7 = jexWjLHYcj;
                    sItemgpio7_cmbbox = UpdateGPIOTab(7);
                    Enstrb_chkbox = false;
                }
                _notifyPropertyChange("gpio7_cmbbox");
            }
        }
        public ObservableCollection<string> cmbSDA { get => _cmbSDA; set { _cmbSDA = value; _notifyPropertyChange("sda_cmbbox"); } }

        /// <summary>
        /// SDA is mirrored onto GPIO6 only in the four plain GPIO modes. MOSI_cmbbox writes the
        /// same pin only in modes containing "Assign", and none of the four contains it, so in any
        /// one mode only one of the two setters writes GPIO6.
        /// </summary>
        public string SDA_cmbbox
        {
            get => sItemSDA;
            set
            {
                sItemSDA = value;
                if (gpioon_cmbbox == "GPIO All" || gpioon_cmbbox == "GPIO Off" || gpioon_cmbbox == "GPIO in" || gpioon_cmbbox == "GPIO out")
                {
                    // "GPIO" enables GPIO6 with the SDA list and a selection from
                    // UpdateGPIOTab(6). Any other value is shown on a disabled GPIO6 that uses
                    // list gleQ2FZUaT.
                    cmbgpio6 = (sItemSDA == "GPIO") ? cmbSDA : gleQ2FZUaT;
                    sItemgpio6_cmbbox = (sItemSDA == "GPIO") ? UpdateGPIOTab(6) : sItemSDA;
                    enblgpio6 = (sItemSDA == "GPIO") ? true : false;
                }

                // The row is written before the notification so the assignment tab receives the
                // new SDA value.
                AssignInfo.sda_row = sItemSDA;
                _notifyAssignTabChanged("AssignInfo", AssignInfo);
                _notifyPropertyChange("sda_cmbbox");
            }
        }
        public ObservableCollection<string> cmbSCL { get => _cmbSCL; set { _cmbSCL = value; _notifyPropertyChange("scl_cmbbox"); } }

        /// <summary>
        /// SCL follows the same pattern on GPIO5, a pin it shares with MISO_cmbbox in "Assign"
        /// modes.
        /// </summary>
        public string SCL_cmbbox
        {
            get => sItemSCL;
            set
            {
                sItemSCL = value;
                if (gpioon_cmbbox == "GPIO All" || gpioon_cmbbox == "GPIO Off" || gpioon_cmbbox == "GPIO in"
                || gpioon_cmbbox == "GPIO out")
                {
                    cmbgpio5 = (sItemSCL == "GPIO") ? cmbSCL : gleQ2FZUaT;
                    sItemgpio5_cmbbox = (sItemSCL == "GPIO") ? UpdateGPIOTab(5) : sItemSCL;
                    enblgpio5 = (sItemSCL == "GPIO") ? true : false;
                }

                // As with SDA, the row is filled in before AssignInfo is sent.
                AssignInfo.scl_row = sItemSCL;
                _notifyAssignTabChanged("AssignInfo", AssignInfo);
                _notifyPropertyChange("scl_cmbbox");
            }
        }
        public ObservableCollection<string> cmbMISO { get => _cmbMISO; set { _cmbMISO = value; _notifyPropertyChange("miso_cmbbox"); } }

        /// <summary>
        /// MISO drives GPIO5 in "Assign" modes and sets pwmStatus on tablePWM entry 0.
        /// </summary>
        public string MISO_cmbbox
        {
            get => sItemMISO;
            set
            {
                sItemMISO = value;
                // For PWM0 or PWM2, Pwm0Label gets "0" or "1" respectively, and
                // PwmAssignmentChanged receives the chosen name. tablePWM[0] is left inactive.
                if (sItemMISO == "PWM0" || sItemMISO == "PWM2")
                {
                    _notifyGenViewPropertyChanged("AssignPwmCheckbox", "0");
                    if (sItemMISO == "PWM0")
                    {
                        _notifyGenViewPropertyChanged("Pwm0Label", "0");
                    }
                    else
                    {
                        _notifyGenViewPropertyChanged("Pwm0Label", "1");
                    }
                    if (PwmAssignmentChanged != null)
                    {
                        PwmAssignmentChanged?.Invoke(sItemMISO);
                    }
                    if (gpioon_cmbbox.Contains("Assign"))
                    {
                        cmbgpio5 = LT9WXf7WNR;
                        sItemgpio5_cmbbox = sItemMISO;
                        enblgpio5 = false;
                    }
                    tablePWM[0].pwmStatus = false;
                }
                else
                {
                    // Values other than "Protocol" and "GPIO" fall through the switch. They change
                    // no notifications, no GPIO5 state and no tablePWM[0] state.
                    switch (sItemMISO)
                    {
                        // "Protocol" is the only MISO choice that marks tablePWM[0] active.
                        case "Protocol":
                            _notifyGenViewPropertyChanged("AssignPwmCheckbox", "1");
                            _notifyGenViewPropertyChanged("PwmChkBox", "0");
                            _notifyGenViewPropertyChanged("Pwm0Label", "Hidden");
                            tablePWM[0].pwmStatus = true;
                            if (gpioon_cmbbox.Contains("Assign"))
                            {
                                cmbgpio5 = LT9WXf7WNR;
                                sItemgpio5_cmbbox = sItemMISO;
                                enblgpio5 = false;
                            }
                            break;

                        case "GPIO":
                            _notifyGenViewPropertyChanged("AssignPwmCheckbox", "0");
                            _notifyGenViewPropertyChanged("PwmChkBox", "0");
                            _notifyGenViewPropertyChanged("Pwm0Label", "Hidden");
                            tablePWM[0].pwmStatus = false;
                            if (gpioon_cmbbox.Contains("Assign"))
                            {
                                enblgpio5 = true;
                                cmbgpio5 = bXsWxFqyFQ;
                                sItemgpio5_cmbbox = UpdateGPIOTab(5);
                            }
                            break;
                    }
                    // Once MISO is "GPIO" or "Protocol", any MOSI or SCK still holding PWM0 or
                    // PWM2 is reset to "GPIO" through its own setter. Example: MOSI is "PWM2" and
                    // MISO is set to "GPIO". The MOSI setter then runs with "GPIO", its own check
                    // finds MISO already "GPIO", and it does not call back, so the cascade stops
                    // after one level.
                    if (MISO_cmbbox == "GPIO" || MISO_cmbbox == "Protocol")
                    {
                        if (MOSI_cmbbox == "PWM2" || MOSI_cmbbox == "PWM0")
                        {
                            MOSI_cmbbox = "GPIO";
                        }
                        if (SCK_cmbbox == "PWM2" || SCK_cmbbox == "PWM0")
                        {
                            SCK_cmbbox = "GPIO";
                        }
                    }
                }
                // This runs on all paths, including values the switch ignores.
                AssignInfo.miso_row = sItemMISO;
                _notifyAssignTabChanged("AssignInfo", AssignInfo);
                _notifyPropertyChange("miso_cmbbox");
            }
        }
        public ObservableCollection<string> cmbMOSI { get => _cmbMOSI; set { _cmbMOSI = value; _notifyPropertyChange("mosi_cmbbox"); } }

        /// <summary>
        /// MOSI drives GPIO6 in "Assign" modes and sets pwmStatus on tablePWM entry 1. Its checkbox
        /// notifications use the MOSIPwmCheckbox key.
        /// </summary>
        public string MOSI_cmbbox
        {
            get => sItemMOSI;
            set
            {
                sItemMOSI = value;

                // For PWM0 or PWM2, PwmAssignmentChanged is raised before the notifications. GPIO6
                // is then locked with cmbMOSI as its list, and tablePWM[1] is left inactive.
                if (sItemMOSI == "PWM0" || sItemMOSI == "PWM2")
                {
                    if (PwmAssignmentChanged != null)
                    {
                        PwmAssignmentChanged?.Invoke(sItemMOSI);
                    }
                    _notifyGenViewPropertyChanged("MOSIPwmCheckbox", "0");
                    _notifyGenViewPropertyChanged("PwmChkBox", "0");
                    if (sItemMOSI == "PWM0")
                    {
                        _notifyGenViewPropertyChanged("Pwm0Label", "0");
                    }
                    else
                    {
                        _notifyGenViewPropertyChanged("Pwm0Label", "1");
                    }
                    if (gpioon_cmbbox.Contains("Assign"))
                    {
                        cmbgpio6 = cmbMOSI;
                        sItemgpio6_cmbbox = sItemMOSI;
                        enblgpio6 = false;
                    }
                    tablePWM[1].pwmStatus = false;
                }
                else
                {
                    switch (sItemMOSI)
                    {

                        // "PWM1" is the only MOSI choice that marks tablePWM[1] active. GPIO6
                        // still stays locked.
                        case "PWM1":
                            _notifyGenViewPropertyChanged("MOSIPwmCheckbox", "1");
                            _notifyGenViewPropertyChanged("PwmChkBox", "0");
                            _notifyGenViewPropertyChanged("Pwm0Label", "Hidden");
                            if (gpioon_cmbbox.Contains("Assign"))
                            {
                                cmbgpio6 = cmbMOSI;
                                sItemgpio6_cmbbox = sItemMOSI;
                                enblgpio6 = false;
                            }
                            tablePWM[1].pwmStatus = true;
                            break;

                        case "GPIO":
                            _notifyGenViewPropertyChanged("MOSIPwmCheckbox", "0");
                            _notifyGenViewPropertyChanged("PwmChkBox", "0");
                            _notifyGenViewPropertyChanged("Pwm0Label", "Hidden");
                            if (gpioon_cmbbox.Contains("Assign"))
                            {
                                // "GPIO" frees GPIO6 with list ko4W9KHFlI and a selection from
                                // UpdateGPIOTab(6).
                                cmbgpio6 = ko4W9KHFlI;
                                sItemgpio6_cmbbox = UpdateGPIOTab(6);
                                enblgpio6 = true;
                            }
                            tablePWM[1].pwmStatus = false;
                            break;
                    }
                    // This mirrors the MISO release. It cannot loop: the MISO setter's check only
                    // reacts to MOSI holding PWM0 or PWM2, and here MOSI is "GPIO" or "PWM1".
                    if (sItemMOSI == "GPIO" || sItemMOSI == "PWM1")
                    {
                        if (SCK_cmbbox == "PWM2" || SCK_cmbbox == "PWM0")
                        {
                            SCK_cmbbox = "GPIO";
                        }
                        if (MISO_cmbbox == "PWM2" || MISO_cmbbox == "PWM0")
                        {
                            MISO_cmbbox = "GPIO";
                        }
                    }
                }
                AssignInfo.mosi_row = sItemMOSI;
                _notifyAssignTabChanged("AssignInfo", AssignInfo);
                _notifyPropertyChange("mosi_cmbbox");
            }
        }
        /// <summary>
        /// Replacing the SCK option list raises the "sck_cmbbox" key.
        /// </summary>
        public ObservableCollection<string> cmbSCK { get => _cmbSCK; set { _cmbSCK = value; _notifyPropertyChange("sck_cmbbox"); } }
    }
}
