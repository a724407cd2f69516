/*
 * Holds the state shown for an A2B peripheral in a compact view and tells bound views when it
 * changes. Most setters store the value and raise PropertyChanged with the property's name.
 * PeriStatus instead picks a color through the shared converter and assigns A2BPeriColor. Addr
 * formats its number into nI2CAddress. The two pin flags raise UpdatePos rather than
 * PropertyChanged. No setter compares old and new values, so repeated assignments notify again.
 */
using A2BControlUtility;
using DortaTor.A2bSdk.Api;
using System.ComponentModel;

namespace DortaTor.Plugins.SigmaStudioControls.Peripherals.A2B.GenericDeviceInternal
{
    public class MinimizedViewModel : INotifyPropertyChanged
    {
        private bool _PrmInterfaceEnable;
        private string _SPINotification;
        private A2B_PERI_STATUS _PeriStatus;
        private string _A2BPeriColor;
        private string _PeriName;
        private bool _SpiEn;
        private bool _CanEnableSpiEnCheckBox;
        private bool _CanEditGenericName;
        private string _I2CAddress;
        private int _Address;
        private bool _RxPinPos;
        private bool _TxPinPos;

        /// <summary>
        /// Assigns through the properties, so setter side effects run; no UpdatePos handler can be
        /// attached yet, so the pin assignments raise nothing.
        /// </summary>
        public MinimizedViewModel()
        {
            PrmInterfaceEnable = true;
            _SPINotification = string.Empty;
            PeriStatus = A2B_PERI_STATUS.A2B_PERI_DETECTION_FAULT;
            // This runs after the PeriStatus setter has set the fault color, so it decides the
            // starting color: the just-discovered one, while PeriStatus stays at detection fault.
            A2BPeriColor = GetStateToColorConverter.GetInstance().GetColorForDevice(A2B_PERI_STATUS.A2B_PERI_JUST_DISCOVERED);
            PeriName = "LDC831x";
            CanEnableSpiEnCheckBox = true;
            CanEditPeriName = true;
            nI2CAddress = "0x00";
            RxPinPos = true;
            TxPinPos = true;

        }


        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Names are passed as string literals, so renaming a property means changing its string as
        /// well.
        /// </summary>
        public void NotifyPropertyChange(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Handlers always receive the full Rx/Tx pair, not just the flag that changed.
        /// </summary>
        public event UpdatePinPosition UpdatePos;

        public string A2BPeriColor
        {
            get => _A2BPeriColor;
            set
            {
                _A2BPeriColor = value;
                NotifyPropertyChange("A2BPeriColor");
            }
        }

        public bool PrmInterfaceEnable        {
            get => _PrmInterfaceEnable;
            set
            {
                _PrmInterfaceEnable = value;
                NotifyPropertyChange("PrmInterfaceEnable");
            }
        }

        /// <summary>
        /// Only the just-discovered and initialized states get their own color; any other value
        /// falls to the fault color. PeriStatus raises no notification of its own, only
        /// A2BPeriColor does.
        /// </summary>
        public A2B_PERI_STATUS PeriStatus
        {
            get => _PeriStatus;
            set
            {
                _PeriStatus = value;
                switch (_PeriStatus)
                {
                    case A2B_PERI_STATUS.A2B_PERI_JUST_DISCOVERED:
                        A2BPeriColor = GetStateToColorConverter.GetInstance().GetColorForDevice(A2B_PERI_STATUS.A2B_PERI_JUST_DISCOVERED);
                        break;
                    case A2B_PERI_STATUS.A2B_PERI_INITALIZED:
                        A2BPeriColor = GetStateToColorConverter.GetInstance().GetColorForDevice(A2B_PERI_STATUS.A2B_PERI_INITALIZED);
                        break;
                    default:
                        A2BPeriColor = GetStateToColorConverter.GetInstance().GetColorForDevice(A2B_PERI_STATUS.A2B_PERI_DETECTION_FAULT);
                        break;
                }
            }
        }

        public string nI2CAddress
        {
            get => _I2CAddress;
            set
            {
                _I2CAddress = value;
                NotifyPropertyChange("nI2CAddress");
            }
        }

        /// <summary>
        /// Rewrites nI2CAddress as unpadded uppercase hex, e.g. 26 gives "0x1A" and 5 gives "0x5";
        /// the notification comes from nI2CAddress. Setting nI2CAddress directly leaves this number
        /// unchanged.
        /// </summary>
        public int Addr
        {
            get => _Address;
            set
            {
                _Address = value;
                nI2CAddress = "0x" + _Address.ToString("X");
            }
        }

        /// <summary>
        /// Pairs the new Rx value with the current TxPinPos; no PropertyChanged is raised.
        /// </summary>
        public bool RxPinPos
        {
            get => _RxPinPos;
            set
            {
                _RxPinPos = value;
                // Invoke event here. 
                UpdatePos?.Invoke(_RxPinPos, TxPinPos);
            }
        }

        /// <summary>
        /// Pairs the current RxPinPos with the new Tx value; no PropertyChanged is raised.
        /// </summary>
        public bool TxPinPos
        {
            get => _TxPinPos;
            set
            {
                _TxPinPos = value;
                // Invoke event here. 
                UpdatePos?.Invoke(RxPinPos, _TxPinPos);
            }
        }

        public string PeriName
        {
            get => _PeriName;
            set
            {
                _PeriName = value;
                NotifyPropertyChange("PeriName");
            }
        }

        public bool SpiEn
        {
            get => _SpiEn;
            set
            {
                _SpiEn = value;
                NotifyPropertyChange("SpiEn");
            }
        }

        public bool CanEnableSpiEnCheckBox
        {
            get => _CanEnableSpiEnCheckBox;
            set
            {
                _CanEnableSpiEnCheckBox = value;
                NotifyPropertyChange("CanEnableSpiEnCheckBox");
            }
        }

        /// <summary>
        /// Backed by _CanEditGenericName, but notifies under CanEditPeriName, the name bindings
        /// use.
        /// </summary>
        public bool CanEditPeriName
        {
            get => _CanEditGenericName;
            set
            {
                _CanEditGenericName = value;
                NotifyPropertyChange("CanEditPeriName");
            }
        }

        public delegate void UpdatePinPosition(bool rxpos, bool txpos);
    }
}
