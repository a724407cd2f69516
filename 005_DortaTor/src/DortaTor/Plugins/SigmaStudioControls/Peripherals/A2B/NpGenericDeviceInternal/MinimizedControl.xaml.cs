namespace DortaTor.Plugins.SigmaStudioControls.Peripherals.A2B.NpGenericDeviceInternal
{
    using DortaTor.A2bSdk.Api;
using System.ComponentModel;

    /// <summary>
    /// Holds the state shown by the compact view. Most setters raise PropertyChanged, but the pin
    /// positions raise UpdatePos instead, and PeriStatus reports itself only through the colour
    /// change it causes. The constructor fills placeholder values directly into the fields, so no
    /// events fire during construction.
    /// </summary>
    public class MinimizedViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChange(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Always called with the current values of both flags, whichever of them changed.
        /// </summary>
        public delegate void UpdatePinPosition(bool rxpos, bool txpos);

        public event UpdatePinPosition UpdatePos;

        private string mAddr;

        public MinimizedViewModel()
        {
            mAddr = string.Empty;
            _peristatus = A2B_PERI_STATUS.A2B_PERI_STATUS_INIT;
            _periColor = "#b00000";
            _periname = "MXXXX (YY)";
            _nI2CAddress = "1";
            _rxPinPos = true;
            _txPinPos = true;
        }

        private string _periColor;
        public string A2BPeriColor
        {
            get { return _periColor; }
            set { _periColor = value; NotifyPropertyChange("A2BPeriColor"); }
        }


        private A2B_PERI_STATUS _peristatus;
        /// <summary>
        /// Assigning a status does not raise PropertyChanged for PeriStatus itself. Bindings see it
        /// only through A2BPeriColor.
        /// </summary>
        public A2B_PERI_STATUS PeriStatus
        {
            get { return _peristatus; }
            set 
            { 
                _peristatus = value;

                // Connected and discovered map to two shades of green. Every other status, INIT
                // included, gets the same red used as the constructor default.
                if (_peristatus == A2B_PERI_STATUS.A2B_PERI_STATUS_CONNECTED)
                {
                    A2BPeriColor = "#32CD32";
                }
                else if (_peristatus == A2B_PERI_STATUS.A2B_PERI_STATUS_DISCOVERED)
                {
                    A2BPeriColor = "#006400";
                }
                else
                {
                    A2BPeriColor = "#b00000";
                }
            }

        }

        private string _nI2CAddress;
        public string nI2CAddress
        {
            get { return _nI2CAddress; }
            set { _nI2CAddress = value; NotifyPropertyChange("nI2CAddress"); }
        }

        private bool _rxPinPos;
        public bool RxPinPos
        {
            get { return _rxPinPos; }
            // Fires on every assignment, even when the value is unchanged, so the view re-applies
            // its layout each time.
            set { _rxPinPos = value; UpdatePos?.Invoke(_rxPinPos, _txPinPos); }
        }

        private bool _txPinPos;
        public bool TxPinPos
        {
            get { return _txPinPos; }
            set { _txPinPos = value; UpdatePos?.Invoke(_rxPinPos, _txPinPos); }
        }




        private string _periname;
        public string PeriName
        {
            get { return _periname; }
            set { _periname = value; NotifyPropertyChange("PeriName"); }
        }
    }
}
