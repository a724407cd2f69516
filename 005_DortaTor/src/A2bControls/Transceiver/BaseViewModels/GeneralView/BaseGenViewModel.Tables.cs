/*
 * Row models for the transceiver's general view tables, nested in BaseGenViewModel: PWM/beep
 * channel rows, pin assignment rows and per-GPIO function rows. Setting a PWM or GPIO property
 * turns the new value into one or more keyed writes through the parent view model's
 * _notifyGenViewPropertyChanged. Those keys are built from RowIndex+1 or gpioNum, and the PWM keys
 * are chosen by the channel name, so these must be set before the value properties. Some setters
 * also raise PropertyChanged for bindings, while others only forward to the parent. AssignTable
 * instead reports comment edits through its own AssignCommentChanged event.
 */
using LiveCharts;
using LiveCharts.Wpf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace A2bControls.Transceiver.BaseViewModels.GeneralView
{
    public partial class BaseGenViewModel : INotifyPropertyChanged
    {
      
        /// <summary>
        /// One PWM output row holding a back reference to its owning view model. Every forwarded
        /// write branches on pwmCh: "AWG" and "AWG1" go to fixed PGA_ keys, and any other channel
        /// goes to BEEP keys indexed by RowIndex+1.
        /// </summary>
        public class PWMTable : INotifyPropertyChanged
        {
            /// <summary>
            /// Receives every keyed write from this row, so it must be non-null before any
            /// forwarding setter runs, which is why the constructor assigns it first.
            /// </summary>
            BaseGenViewModel _ViewModel;
            /// <summary>
            /// Signature of UpdateEvent, which passes the newly selected frequency string; it is
            /// raised only from the non-AWG branch of pwmSelFreq.
            /// </summary>
            public delegate void UpdateCoboBoxValues(string freq);
            public event UpdateCoboBoxValues UpdateEvent;
            public event PropertyChangedEventHandler PropertyChanged;
            int _Index;
            string _pwmCh;
            string _pwmPin;
            string _pwmDutyCylce;

            string _pwmSelFreq;

            string _pwmSelBlinkRate;

            bool _pwmStatus;

            string _pwmPhase;
            /// <summary>
            /// Converts a duty-cycle percentage to a 0–255 value, rounding halves away from zero:
            /// 50 gives 127.5, which becomes 128, and 100 gives 255. Inputs outside 0–100 are not
            /// clamped.
            /// </summary>
            int LowerByte(float Duty_Cyle)
            {
                float val = 0.0f;
                val = (Duty_Cyle * 255) / 100;
                return (int)Math.Round(val, MidpointRounding.AwayFromZero);
            }
            /// <summary>
            /// Takes the exact fraction minus the lower value's share of 256, rounds that to five
            /// decimals, scales it by 65536, subtracts the lower value and multiplies by 256. For
            /// 50: 0.5 - 127.5/256 = 0.001953125, which rounds to 0.00195; times 65536 is about
            /// 127.795; minus 127.5 is about 0.295; times 256 is about 75.57, which rounds to 76.
            /// </summary>
            int UpperByte(float Duty_Cyle)
            {
                float val = 0.0f;
                val = ((Duty_Cyle * 255) / 100);
                return (int)Math.Round((Math.Round(((Duty_Cyle / 100) - (val / 256)), 5) * 65536 - val) * 256, MidpointRounding.AwayFromZero);
            }

            /// <summary>
            /// _ViewModel, RowIndex and pwmCh are assigned before frequency, blink rate and duty
            /// cycle, because those setters forward at once using the parent, the row number and
            /// the channel branch. Building a row therefore already pushes BEEP or PGA writes to
            /// the parent, and spwmdutycylce must parse as a float or construction throws.
            /// </summary>
            public PWMTable(BaseGenViewModel ViewModel, int index, string spwmchannel, string spwmpin, string spwmselfreq, string spwmselblinkrate, string spwmdutycylce, string spwmphase, bool bpwmstatus = false)
            {
                _ViewModel = ViewModel;
                RowIndex = index;
                pwmCh = spwmchannel;
                pwmPin = spwmpin;
                pwmSelFreq = spwmselfreq;
                pwmSelBlinkRate = spwmselblinkrate;
                pwmDutyCylce = spwmdutycylce;
                pwmPhase = spwmphase;
                pwmStatus = bpwmstatus;
            }

            public int RowIndex
            {
                get { return _Index; }
                set
                {
                    _Index = value;
                }
            }
            public string pwmCh
            {
                get
                {
                    return _pwmCh;
                }
                set
                {
                    _pwmCh = value;
                }
            }
            public string pwmPin
            {
                get
                {
                    return _pwmPin;
                }
                set
                {
                    _pwmPin = value;
                }
            }
            /// <summary>
            /// Stored as text. The setter parses it and sends the upper value as the on time and
            /// the lower value as the off time. It raises no PropertyChanged, so bindings reading
            /// this property back are not notified.
            /// </summary>
            public string pwmDutyCylce
            {
                get
                {
                    return _pwmDutyCylce;
                }
                set
                {
                    _pwmDutyCylce = value;
                    // float.Parse throws on null or non-numeric text and follows the current
                    // culture's decimal separator.
                    float FY_iDuty_Cycle = float.Parse(_pwmDutyCylce);
                    int Lower_Byte = LowerByte(FY_iDuty_Cycle);
                    int Upper_Byte = UpperByte(FY_iDuty_Cycle);
                    // Non-AWG rows address their own BEEP slot, so row 0 writes BEEP{1}.ON_TIME
                    // and BEEP{1}.OFF_TIME.
                    if (pwmCh != "AWG" && pwmCh != "AWG1")
                    {
                        _ViewModel._notifyGenViewPropertyChanged("BEEP{" + (RowIndex + 1).ToString() + "}.ON_TIME", (int)Upper_Byte);
                        _ViewModel._notifyGenViewPropertyChanged("BEEP{" + (RowIndex + 1).ToString() + "}.OFF_TIME", (int)Lower_Byte);
                    }
                    else
                    {
                        // Both AWG channel names write these same fixed PGA keys, whatever the row
                        // index.
                        _ViewModel._notifyGenViewPropertyChanged("PGA_Param_Def12_on_time", (int)Upper_Byte);
                        _ViewModel._notifyGenViewPropertyChanged("PGA_Param_Def12_off_time", (int)Lower_Byte);
                    }
                }
            }

            public string pwmPhase
            {
                get
                {
                    return _pwmPhase;
                }
                set
                {
                    _pwmPhase = value;
                }
            }
            /// <summary>
            /// Only notifies bindings; nothing is forwarded to the parent.
            /// </summary>
            public bool pwmStatus
            {
                get
                {
                    return _pwmStatus;
                }
                set
                {
                    _pwmStatus = value;
                    OnPropertyChanged("pwmStatus");
                }
            }
            /// <summary>
            /// "HZ_1875" works as a mode switch rather than an indexed frequency. Selecting it
            /// turns BEEP_MODE or PGA_ENABLE ON without sending a frequency. Any other value turns
            /// the mode OFF and sends that value's position in CmbFrequency.
            /// </summary>
            public string pwmSelFreq
            {
                get
                {
                    return _pwmSelFreq;
                }
                set
                {
                    _pwmSelFreq = value;
                    if (pwmCh != "AWG" && pwmCh != "AWG1")
                    {
                        if (_pwmSelFreq != "HZ_1875")
                        {
                            _ViewModel._notifyGenViewPropertyChanged("BEEP_MODE", "OFF");
                            // BEEP_FREQ carries no row index, so every non-AWG row writes the same
                            // key and the most recent selection is the one sent last.
                            _ViewModel._notifyGenViewPropertyChanged("BEEP_FREQ", _ViewModel.CmbFrequency.IndexOf(_pwmSelFreq));
                        }
                        else
                        {
                            _ViewModel._notifyGenViewPropertyChanged("BEEP_MODE", "ON");
                        }

                        // Only the non-AWG branch raises PropertyChanged and UpdateEvent before
                        // returning. The AWG branch below ends without either notification.
                        OnPropertyChanged("pwmSelFreq");
                        UpdateEvent?.Invoke(_pwmSelFreq);
                        return;
                    }
                    if (_pwmSelFreq != "HZ_1875")
                    {
                        _ViewModel._notifyGenViewPropertyChanged("PGA_ENABLE", "OFF");
                        _ViewModel._notifyGenViewPropertyChanged("PGA_Param_Def8_freq", _ViewModel.CmbFrequency.IndexOf(_pwmSelFreq));
                    }
                    else
                    {
                        _ViewModel._notifyGenViewPropertyChanged("PGA_ENABLE", "ON");
                    }
                }
            }

            private void OnPropertyChanged(string prpName)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(prpName));
            }

            /// <summary>
            /// The selected blink-rate string is forwarded unchanged as the mode value: per row for
            /// BEEP channels, or to the single PGA_MODE key for AWG channels.
            /// </summary>
            public string pwmSelBlinkRate
            {
                get
                {
                    return _pwmSelBlinkRate;
                }
                set
                {
                    _pwmSelBlinkRate = value;
                    if (pwmCh != "AWG" && pwmCh != "AWG1")
                    {
                        _ViewModel._notifyGenViewPropertyChanged("BEEP{" + (RowIndex + 1).ToString() + "}.MODE", _pwmSelBlinkRate);
                    }
                    else
                    {
                        _ViewModel._notifyGenViewPropertyChanged("PGA_MODE", _pwmSelBlinkRate);
                    }
                }
            }
        }

        /// <summary>
        /// Pin assignment row. Only io and comments notify anyone: io through PropertyChanged, and
        /// comments through AssignCommentChanged.
        /// </summary>
        public class AssignTable : INotifyPropertyChanged
        {
            /// <summary>
            /// Handlers receive the IO number, the comment text and the pin name, in the order the
            /// comments setter passes them.
            /// </summary>
            public delegate void NotifyAssignTableChanged(string IoNum, string Comment, string pinName);//{0} = IONumber {1} = Comment
            public event NotifyAssignTableChanged AssignCommentChanged;
            public event PropertyChangedEventHandler PropertyChanged;
            string _comment;
            string _io;
            string _pinName;
            string _pinNumber;
            string _pinFunc;
            /// <summary>
            /// comments is assigned last, so io and pinName already hold values when the comment
            /// event fires. No handler can be attached during construction, so that first firing
            /// does nothing.
            /// </summary>
            public AssignTable(string spinName, string spinNumber, string sio, string scomments, string spinFunc = "")
            {
                pinName = spinName;
                pinNumber = spinNumber;
                pinFunc = spinFunc;
                io = sio;
                comments = scomments;
            }


            public string pinName
            {
                get
                {
                    return _pinName;
                }
                set
                {
                    _pinName = value;
                }
            }
            public string pinNumber
            {
                get
                {
                    return _pinNumber;
                }
                set
                {
                    _pinNumber = value;
                }
            }
            public string pinFunc
            {
                get
                {
                    return _pinFunc;
                }
                set
                {
                    _pinFunc = value;
                }
            }

            public string io
            {
                get
                {
                    return _io;
                }
                set
                {
                    _io = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("io"));
                }
            }
            public string comments
            {
                get
                {
                    return _comment;
                }
                set
                {
                    _comment = value;
                    // Sends the current io and pinName along with the new comment, so a handler
                    // can tell which pin the edit belongs to.
                    AssignCommentChanged?.Invoke(io, _comment, pinName);
                }
            }
        }

        public partial class GPIOFuncTable : BaseGenViewModel
        {

            private bool _checked;

            /// <summary>
            /// Enables or disables one GPIO's port function. Enabling writes GPIO_VAL_PORTS{n} =
            /// GPIO_FUNC{n}.GPIO_EN and sets gpioenblvirports; for gpioNum 3 the key is
            /// GPIO_VAL_PORTS{3}. Every key here depends on gpioNum, so gpioNum must be set before
            /// toggling.
            /// </summary>
            public bool Checked
            {
                get
                {
                    return _checked;
                }
                set
                {

                    _checked = value;
                    if (_checked)
                    {
                        gpioenblvirports = true;
                        _ViewModel._notifyGenViewPropertyChanged("GPIO_VAL_PORTS{" + this.gpioNum.ToString() + "}", "GPIO_FUNC{" + this.gpioNum.ToString() + "}.GPIO_EN");
                    }
                    else
                    {
                        gpioenblvirports = false;
                        // Clearing all eight virtual-port flags runs each chkVP setter, so
                        // UpdateVirtualPort is called eight times with a false state. The disable,
                        // zero-mask and non-inverted writes below therefore come after anything
                        // those calls send.
                        chkVP0 = chkVP1 = chkVP2 = chkVP3 = chkVP4 = chkVP5 = chkVP6 = chkVP7 = false;
                        _ViewModel._notifyGenViewPropertyChanged("GPIO_VAL_PORTS{" + this.gpioNum.ToString() + "}", "GPIO_FUNC{" + this.gpioNum.ToString() + "}.GPIO_DIS");
                        _ViewModel._notifyGenViewPropertyChanged("GPIO_VAL_PORTS{" + this.gpioNum.ToString() + "}.MASK", 0);
                        _ViewModel._notifyGenViewPropertyChanged("GPIO_VAL_PORTS{" + this.gpioNum.ToString() + "}.INV", Convert.ToString(0));
                    }
                    _notifyPropertyChange("Checked");
                }
            }
            private bool _IsInverted;

            /// <summary>
            /// Inversion is sent as the string "1" or "0", whereas MASK is sent as an int.
            /// </summary>
            public bool IsInverted
            {
                get
                {
                    return _IsInverted;
                }
                set
                {
                    _IsInverted = value;
                    if (_IsInverted)
                    {
                        _ViewModel._notifyGenViewPropertyChanged("GPIO_VAL_PORTS{" + this.gpioNum.ToString() + "}.INV", Convert.ToString(1));
                    }
                    else
                    {
                        _ViewModel._notifyGenViewPropertyChanged("GPIO_VAL_PORTS{" + this.gpioNum.ToString() + "}.INV", Convert.ToString(0));
                    }
                    _notifyPropertyChange("IsInverted");
                }
            }

            private int _gpiomask0;

            /// <summary>
            /// All eight gpiodmask properties write the same GPIO_VAL_PORTS{n}.MASK key with their
            /// own value, so whichever one was set last is what the parent received last. None of
            /// them raises PropertyChanged.
            /// </summary>
            public int gpiodmask0
            {
                get { return _gpiomask0; }
                set { _gpiomask0 = value; _ViewModel._notifyGenViewPropertyChanged("GPIO_VAL_PORTS{" + this.gpioNum.ToString() + "}.MASK", value); }

            }
            private int _gpiomask1;
            public int gpiodmask1
            {
                get { return _gpiomask1; }
                set { _gpiomask1 = value; _ViewModel._notifyGenViewPropertyChanged("GPIO_VAL_PORTS{" + this.gpioNum.ToString() + "}.MASK", value); }

            }
            private int _gpiomask2;
            public int gpiodmask2
            {
                get { return _gpiomask2; }
                set { _gpiomask2 = value; _ViewModel._notifyGenViewPropertyChanged("GPIO_VAL_PORTS{" + this.gpioNum.ToString() + "}.MASK", value); }

            }
            private int _gpiomask3;
            public int gpiodmask3
            {
                get { return _gpiomask3; }
                set { _gpiomask3 = value; _ViewModel._notifyGenViewPropertyChanged("GPIO_VAL_PORTS{" + this.gpioNum.ToString() + "}.MASK", value); }

            }
            private int _gpiomask4;
            public int gpiodmask4
            {
                get { return _gpiomask4; }
                set { _gpiomask4 = value; _ViewModel._notifyGenViewPropertyChanged("GPIO_VAL_PORTS{" + this.gpioNum.ToString() + "}.MASK", value); }
            }
            private int _gpiomask7;
            public int gpiodmask7
            {
                get { return _gpiomask7; }
                set { _gpiomask7 = value; _ViewModel._notifyGenViewPropertyChanged("GPIO_VAL_PORTS{" + this.gpioNum.ToString() + "}.MASK", value); }
            }
            private int _gpiomask5;
            public int gpiodmask5
            {
                get { return _gpiomask5; }
                set { _gpiomask5 = value; _ViewModel._notifyGenViewPropertyChanged("GPIO_VAL_PORTS{" + this.gpioNum.ToString() + "}.MASK", value); }

            }
            private int _gpiomask6;
            public int gpiodmask6
            {
                get { return _gpiomask6; }
                set { _gpiomask6 = value; _ViewModel._notifyGenViewPropertyChanged("GPIO_VAL_PORTS{" + this.gpioNum.ToString() + "}.MASK", value); }
            }

            private bool _chkVP0;
            /// <summary>
            /// Each chkVP property maps virtual port k to bit weight 2^k (chkVP0 to 1, chkVP7 to
            /// 128). It passes that weight, the GPIO number and the new state to UpdateVirtualPort,
            /// then notifies bindings.
            /// </summary>
            public bool chkVP0
            {
                get { return _chkVP0; }
                set { _chkVP0 = value; UpdateVirtualPort(this.gpioNum, 1, _chkVP0); _notifyPropertyChange("chkVP0"); }


            }
            private bool _chkVP1;
            public bool chkVP1
            {
                get { return _chkVP1; }
                set { _chkVP1 = value; UpdateVirtualPort(this.gpioNum, 2, _chkVP1); _notifyPropertyChange("chkVP1"); }

            }
            private bool _chkVP2;
            public bool chkVP2
            {
                get { return _chkVP2; }
                set { _chkVP2 = value; UpdateVirtualPort(this.gpioNum, 4, _chkVP2); _notifyPropertyChange("chkVP2"); }

            }
            private bool _chkVP3;
            public bool chkVP3
            {
                get { return _chkVP3; }
                set { _chkVP3 = value; UpdateVirtualPort(this.gpioNum, 8, _chkVP3); _notifyPropertyChange("chkVP3"); }

            }
            private bool _chkVP4;
            public bool chkVP4
            {
                get { return _chkVP4; }
                set { _chkVP4 = value; UpdateVirtualPort(this.gpioNum, 16, _chkVP4); _notifyPropertyChange("chkVP4"); }

            }
            private bool _chkVP5;
            public bool chkVP5
            {
                get { return _chkVP5; }
                set { _chkVP5 = value; UpdateVirtualPort(this.gpioNum, 32, _chkVP5); _notifyPropertyChange("chkVP5"); }

            }
            private bool _chkVP6;
            public bool chkVP6
            {
                get { return _chkVP6; }
                set { _chkVP6 = value; UpdateVirtualPort(this.gpioNum, 64, _chkVP6); _notifyPropertyChange("chkVP6"); }
            }
            private bool _chkVP7;
            public bool chkVP7
            {
                get { return _chkVP7; }
                set { _chkVP7 = value; UpdateVirtualPort(this.gpioNum, 128, _chkVP7); _notifyPropertyChange("chkVP7"); }
            }

            /// <summary>
            /// All GPIO writes go through this reference, so it must be non-null before Checked,
            /// IsInverted or any gpiodmask property is set.
            /// </summary>
            private BaseGenViewModel _ViewModel;

            private bool _enblGPIO;

            /// <summary>
            /// Only notifies bindings. Unlike gpioenblvirports, it is not driven by Checked.
            /// </summary>
            public bool enblGPIO
            {
                get
                {
                    return _enblGPIO;
                }
                set
                {
                    _enblGPIO = value;
                    _notifyPropertyChange("enblGPIO");
                }

            }
            private bool _gpioenblvirports;
            /// <summary>
            /// Only notifies bindings. Checked sets it true when enabling and false when disabling.
            /// </summary>
            public bool gpioenblvirports
            {
                get
                {
                    return _gpioenblvirports;
                }

                set
                {
                    _gpioenblvirports = value;
                    _notifyPropertyChange("gpioenblvirports");
                }
            }
            string _PinName;
            /// <summary>
            /// Does not raise PropertyChanged, unlike Function.
            /// </summary>
            public string PinName
            {
                get
                {
                    return _PinName;
                }
                set
                {
                    _PinName = value;

                }
            }
            string _Function;
            public string Function
            {
                get
                {
                    return _Function;
                }
                set
                {
                    _Function = value;
                    _notifyPropertyChange("Function");
                }
            }
            int _gpioNum;
            /// <summary>
            /// Forms the {n} in every GPIO_VAL_PORTS key and is passed to UpdateVirtualPort; it
            /// raises no change notification.
            /// </summary>
            public int gpioNum
            {
                get
                {
                    return _gpioNum;
                }
                set
                {
                    _gpioNum = value;
                }
            }
            int _mask;
            /// <summary>
            /// Only stored here; the gpiodmask properties neither read nor update it.
            /// </summary>
            public int mask
            {
                get
                {
                    return _mask;
                }
                set
                {
                    _mask = value;
                }
            }
            List<bool> _GPIOPortIED1 = null;
            List<bool> _GPIOPortIED2 = null;
        }
    }
}
