/*
 * Exposes SPI interrupt enables, SPI full-duplex and tunnel selections, slave-select enables and a
 * PWM table as bindable properties of the general view model. Most setters store the new value in
 * a backing field, pass a register field name and value to _notifyGenViewPropertyChanged, then
 * call _notifyPropertyChange with that field name rather than the property name. Combo-box setters
 * turn the selected string into a register value either by its position in a matching
 * ObservableCollection or by matching fixed strings. PopulatePWMData decodes register
 * address/value pairs into four PWMTable rows held in tablePWM. Update_selected then copies a
 * row's new pwmSelFreq into the first three rows whenever any row raises UpdateEvent.
 */
using DortaTor.A2bSdk.Api;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;


namespace A2bControls.Transceiver.BaseViewModels.GeneralView
{
    public partial class BaseGenViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Each checkbox property below works the same way: store the flag, send "1" or "0" under
        /// the register field name, then notify under that field name ("DTEN" here), not under the
        /// property name.
        /// </summary>
        public bool DTEN_chkbox
        {
            get
            {
                return _DTEN_chkbox;
            }

            set
            {
                _DTEN_chkbox = value;
                // The register layer is handed a string, so true becomes "1" and false becomes
                // "0".
                string regValue = (_DTEN_chkbox) ? "1" : "0";
                _notifyGenViewPropertyChanged("DTEN", regValue);
                _notifyPropertyChange("DTEN");
            }
        }

        public bool FIFOUIEN_chkbox
        {
            get
            {
                return _FIFOUIEN_chkbox;
            }

            set
            {
                _FIFOUIEN_chkbox = value;
                string regValue = (_FIFOUIEN_chkbox) ? "1" : "0";
                _notifyGenViewPropertyChanged("FIFOUIEN", regValue);
                _notifyPropertyChange("FIFOUIEN");
            }
        }

        public bool FIFOOIEN_chkbox
        {
            get
            {
                return _FIFOOIEN_chkbox;
            }

            set
            {
                _FIFOOIEN_chkbox = value;
                string regValue = (_FIFOOIEN_chkbox) ? "1" : "0";
                _notifyGenViewPropertyChanged("FIFOOIEN", regValue);
                _notifyPropertyChange("FIFOOIEN");
            }
        }

        public bool BADCMDIEN_chkbox
        {
            get
            {
                return _BADCMDIEN_chkbox;
            }

            set
            {
                _BADCMDIEN_chkbox = value;
                string regValue = (_BADCMDIEN_chkbox) ? "1" : "0";
                _notifyGenViewPropertyChanged("BADCMDIEN", regValue);
                _notifyPropertyChange("BADCMDIEN");
            }
        }

        public bool SPIDTIEN_chkbox
        {
            get
            {
                return _SPIDTIEN_chkbox;
            }

            set
            {
                _SPIDTIEN_chkbox = value;
                string regValue = (_SPIDTIEN_chkbox) ? "1" : "0";
                _notifyGenViewPropertyChanged("SPIDTIEN", regValue);
                _notifyPropertyChange("SPIDTIEN");
            }
        }

        public bool SPII2CIEN_chkbox
        {
            get
            {
                return _SPII2CIEN_chkbox;
            }

            set
            {
                _SPII2CIEN_chkbox = value;
                string regValue = (_SPII2CIEN_chkbox) ? "1" : "0";
                _notifyGenViewPropertyChanged("SPII2CIEN", regValue);
                _notifyPropertyChange("SPII2CIEN");
            }
        }
        public bool SPIREGIEN_chkbox
        {
            get
            {
                return _SPIREGIEN_chkbox;
            }

            set
            {
                _SPIREGIEN_chkbox = value;
                string regValue = (_SPIREGIEN_chkbox) ? "1" : "0";
                _notifyGenViewPropertyChanged("SPIREGIEN", regValue);
                _notifyPropertyChange("SPIREGIEN");
            }
        }

        public bool SPIDIEN_chkbox
        {
            get
            {
                return _SPIDIEN_chkbox;
            }

            set
            {
                _SPIDIEN_chkbox = value;
                string regValue = (_SPIDIEN_chkbox) ? "1" : "0";
                _notifyGenViewPropertyChanged("SPIDIEN", regValue);
                _notifyPropertyChange("SPIDIEN");
            }
        }

        /// <summary>
        /// The setter raises no notification, so replacing the collection goes unreported; only
        /// in-place changes are reported, through ObservableCollection's own events.
        /// </summary>
        public ObservableCollection<string> CmbFullDplx
        {
            get
            {
                return _CmbFullDplx;
            }
            set
            {
                _CmbFullDplx = value;
            }
        }

        public string SPIFDSS_cmbbox
        {
            get
            {
                return _SPIFDSS_cmbbox;
            }
            set
            {
                _SPIFDSS_cmbbox = value;
                // Only "0000", "0001" and "1001" are matched. For example, "1001" sends SPIFDACT
                // "1" and SPIFDTGT "[1-0]" and sets EnblFD true. Any other string sends nothing
                // and leaves EnblFD unchanged, but the SPIFDTGT notification after the switch
                // still fires.
                switch (_SPIFDSS_cmbbox)
                {
                    case "0000":
                        _notifyGenViewPropertyChanged("SPIFDACT", "0"); //Disable SpiFDACT[0]
                        _notifyGenViewPropertyChanged("SPIFDTGT", "[0-0]"); //Spi Full Duplex Target
                        EnblFD = false;
                        break;
                    case "0001":
                        _notifyGenViewPropertyChanged("SPIFDACT", "1"); //Enable SpiFDACT[0]
                        _notifyGenViewPropertyChanged("SPIFDTGT", "[0-1]"); //Spi Full Duplex Target
                        EnblFD = true;
                        break;
                    case "1001":
                        _notifyGenViewPropertyChanged("SPIFDACT", "1"); //Enable SpiFDACT[0]
                        _notifyGenViewPropertyChanged("SPIFDTGT", "[1-0]"); //Spi Full Duplex Target
                        EnblFD = true;
                        break;
                    default:
                        break;
                }

                _notifyPropertyChange("SPIFDTGT");
            }
        }

        public ObservableCollection<string> CmbFDTgt
        {
            get
            {
                return _CmbFDTgt;
            }
            set
            {
                _CmbFDTgt = value;
            }
        }

        public string Ssel_cmbbox
        {
            get
            {
                return _Ssel_cmbbox;
            }
            set
            {
                _Ssel_cmbbox = value;
                // IndexOf gives the zero-based position of the selection in CmbFDssel, so the
                // second entry sends 1; a string not in the list sends -1.
                _notifyGenViewPropertyChanged("SFDSEL", CmbFDssel.IndexOf(_Ssel_cmbbox));
                _notifyPropertyChange("SFDSEL");
            }
        }

        public ObservableCollection<string> CmbFDssel
        {
            get
            {
                return _CmbFDssel;
            }
            set
            {
                _CmbFDssel = value;
            }
        }

        public string spinode_cmbbox
        {
            get
            {
                return _spinode_cmbbox;
            }
            set
            {
                _spinode_cmbbox = value;
                // The position is shifted down by one, so the first entry of CmbFDTgt is treated
                // as a separate case. Index 2 sends 1, and index 1 sends 0. Index 0 gives -1 and
                // takes the else branch. A string not in the list gives -1 - 1 = -2, which is sent
                // as is.
                var temp = CmbFDTgt.IndexOf(_spinode_cmbbox) - 1;
                if (temp != -1)
                {
                    _notifyGenViewPropertyChanged("FDTGT", temp);
                }
                else
                {
                    // For the first entry, FDTGT receives 0x01 and then 0x00, in that order, so
                    // the last value sent is 0.
                    _notifyGenViewPropertyChanged("FDTGT", 0x01);
                    _notifyGenViewPropertyChanged("FDTGT", 0x00);
                }

                _notifyPropertyChange("FDTGT");
            }
        }

        public ObservableCollection<string> CmbTnlOwnsp
        {
            get
            {
                return _CmbTnlOwnsp;
            }
            set
            {
                _CmbTnlOwnsp = value;
            }
        }

        public string tnlowner_cmbbox
        {
            get
            {
                return _tnlowner_cmbbox;
            }
            set
            {
                _tnlowner_cmbbox = value;
                // Like SFDSEL, the register value is the selection's zero-based position in
                // CmbTnlOwnsp, or -1 when the string is absent.
                _notifyGenViewPropertyChanged("TNLOWNER", CmbTnlOwnsp.IndexOf(_tnlowner_cmbbox));
                _notifyPropertyChange("TNLOWNER");
            }
        }

        public ObservableCollection<string> CmbTnlPos
        {
            get
            {
                return _CmbTnlPos;
            }
            set
            {
                _CmbTnlPos = value;
            }
        }

        public string SItemTnlPos
        {
            get
            {
                return _SItemTnlPos;
            }
            set
            {
                _SItemTnlPos = value;
                // The setter only stores and notifies under its own name; nothing is sent to a
                // register.
                _notifyPropertyChange("SItemTnlPos");
            }
        }

        public ObservableCollection<string> CmbBusyIndEnbl
        {
            get
            {
                return _CmbBusyIndEnbl;
            }
            set
            {
                _CmbBusyIndEnbl = value;
            }
        }
        public string spigpiosel_cmbbox
        {
            get
            {
                return _spigpiosel_cmbbox;
            }
            set
            {
                _spigpiosel_cmbbox = value;
                // The selection is wrapped as a field reference: a selection of "3" sends
                // "GPIOSEL[3]" under REG_GPIO_05.
                string regValue = "GPIOSEL[" + _spigpiosel_cmbbox + "]";
                _notifyGenViewPropertyChanged("REG_GPIO_05", regValue); //Busy Indicator
                _notifyPropertyChange("REG_GPIO_05");
            }
        }
        /// <summary>
        /// The setter only stores the flag; it sends no register value and raises no notification.
        /// </summary>
        public bool EnblCondBusyInd
        {
            get
            {
                return _EnblCondBusyInd;
            }
            set
            {
                _EnblCondBusyInd = value;
            }
        }

        /// <summary>
        /// The slave-select flags are stored and announced under "SS0ACT", "SS1ACT" and "SS2ACT",
        /// but their setters send no register value themselves.
        /// </summary>
        public bool EnblSS0onADR1
        {
            get
            {
                return _EnblSS0onADR1;
            }
            set
            {
                _EnblSS0onADR1 = value;
                _notifyPropertyChange("SS0ACT");
            }
        }

        public bool EnblSS1onSIO2
        {
            get
            {
                return _EnblSS1onSIO2;
            }
            set
            {
                _EnblSS1onSIO2 = value;
                _notifyPropertyChange("SS1ACT");
            }
        }

        public bool EnblSS2onADR2
        {
            get
            {
                return _EnblSS2onADR2;
            }
            set
            {
                _EnblSS2onADR2 = value;
                _notifyPropertyChange("SS2ACT");
            }
        }

        public ObservableCollection<string> Countries
        {
            get
            {
                return _Countries;
            }
            set
            {
                _Countries = value;
            }
        }

        /// <summary>
        /// Builds the four-row PWM table from a register snapshot. Each needed address from 0x270
        /// to 0x27F is found with FirstOrDefault, and bit fields are extracted from its value.
        /// Four-bit fields index _CmbFrequency or _CmbBlinkRate, and 16-bit counter pairs become
        /// percentages. The finished collection replaces tablePWM, and each row's UpdateEvent is
        /// wired to Update_selected.
        /// </summary>
        public void PopulatePWMData(List<RegAddrValPair> regAddrValPair)
        {
            // 65536 is 2^16, so a 16-bit counter divided by it falls in the range 0 to just under
            // 1.
            double dataoffset = 65536;
            // The low nibble of 0x271 is an index from 0 to 15, so _CmbFrequency needs 16 entries
            // for every register value to resolve.
            string PWM0EN = _CmbFrequency[regAddrValPair.FirstOrDefault(regrel => regrel.RegAddr == 0x271).RegVal & 15];
            // Shifting right by 4 and masking with 1 keeps only bit 4 of 0x272; when that bit is
            // set, the frequency label is replaced by "Enabled".
            if ((((regAddrValPair.FirstOrDefault(regrel => regrel.RegAddr == 0x272).RegVal) >> 4) & 15 & 1) == 1) { PWM0EN = "Enabled"; }
            // Here the upper nibble of 0x273 selects the label, and bit 5 of 0x272 can override
            // it. For example, 0x272 = 0x30 sets bits 4 and 5, so both PWM0EN and PWM3EN become
            // "Enabled".
            string PWM3EN = _CmbFrequency[((regAddrValPair.FirstOrDefault(regrel => regrel.RegAddr == 0x273).RegVal) >> 4) & 15];
            if (((regAddrValPair.FirstOrDefault(regrel => regrel.RegAddr == 0x272).RegVal & (1 << 5)) >> 5) == 1) { PWM3EN = "Enabled"; }

            // Register 0x271 is read for two values: its low nibble indexes _CmbFrequency above,
            // and its high nibble indexes _CmbBlinkRate for PWM0_freqdiv.
            string PWM0_brightpercent = _CmbBlinkRate[regAddrValPair.FirstOrDefault(regrel => regrel.RegAddr == 0x270).RegVal & 15];
            string PWM0_freqdiv = _CmbBlinkRate[(((regAddrValPair.FirstOrDefault(regrel => regrel.RegAddr == 0x271).RegVal) >> 4) & 15)];

            string PWM1_brightpercent = _CmbBlinkRate[regAddrValPair.FirstOrDefault(regrel => regrel.RegAddr == 0x275).RegVal & 15];
            // Both nibbles of 0x275 are used: the low nibble gives PWM1_brightpercent and the high
            // nibble gives PWM1_MAX, each from _CmbBlinkRate.
            string PWM1_MAX = _CmbBlinkRate[((regAddrValPair.FirstOrDefault(regrel => regrel.RegAddr == 0x275).RegVal >> 4) & 15)];

            // The first address of each pair is the high byte, shifted left 8 and ORed with the
            // second. For example, 0x278 = 0x80 and 0x279 = 0x00 give 32768 / 65536 = 0.5.
            double PWM0ONTimer = (((((regAddrValPair.FirstOrDefault(regrel => regrel.RegAddr == 0x278).RegVal) << 8) | (regAddrValPair.FirstOrDefault(regrel => regrel.RegAddr == 0x279).RegVal))) / dataoffset);
            double PWM0OFFTimer = (((((regAddrValPair.FirstOrDefault(regrel => regrel.RegAddr == 0x27A).RegVal) << 8) | (regAddrValPair.FirstOrDefault(regrel => regrel.RegAddr == 0x27B).RegVal))) / dataoffset);
            double PWM1ONTimer = (((((regAddrValPair.FirstOrDefault(regrel => regrel.RegAddr == 0x27C).RegVal) << 8) | (regAddrValPair.FirstOrDefault(regrel => regrel.RegAddr == 0x27D).RegVal))) / dataoffset);
            double PWM1OFFTimer = (((((regAddrValPair.FirstOrDefault(regrel => regrel.RegAddr == 0x27E).RegVal) << 8) | (regAddrValPair.FirstOrDefault(regrel => regrel.RegAddr == 0x27F).RegVal))) / dataoffset);

            // The fraction is scaled to a percentage and rounded to 4 decimals. A count of 0x8000
            // gives "50", and a count of 0x0100 gives 0.390625, which rounds to "0.3906".
            string PWM0ON = Convert.ToString(Math.Round((PWM0ONTimer) * 100, 4));
            string PWM0OFF = Convert.ToString(Math.Round((PWM0OFFTimer) * 100, 4));
            string PWM1ON = Convert.ToString(Math.Round((PWM1ONTimer) * 100, 4));
            string PWM1OFF = Convert.ToString(Math.Round((PWM1OFFTimer) * 100, 4));

            ObservableCollection<PWMTable> tableRow = new ObservableCollection<PWMTable>();
            PWMTable row, row1, row2, row3;
            // The two part-number branches pass identical values; they differ only in the label
            // strings of rows 2 and 3.
            if ((NodeProp.Policy.ePartNum == PartsUnknownToSdk.PART_NUM_ADAU2500WBCPZ24) || (NodeProp.Policy.ePartNum == PartsUnknownToSdk.PART_NUM_ADAU2500WBCPZ20))
            {
                row = new PWMTable(this, 0, "PWM0_BRIGHT", "(0x270)PWM0_BRIGHT[3:0]", PWM0EN, PWM0_brightpercent, PWM0ON, "(0x278/27B)PWM0_BRTCT_H/PWM0_BRTCT_L", false);
                row1 = new PWMTable(this, 1, "PWM1_BRIGHT", "(0x275)PWM1_BRIGHT[3:0]", PWM0EN, PWM0_freqdiv, PWM0OFF, "(0x27C/27F)PWM1_BRTCT_H/PWM1_BRTCT_L", false);
                row2 = new PWMTable(this, 2, "PWM2_CNTRL", "(0x272)PWM2_CNTRL[4:0]", PWM0EN, PWM1_brightpercent, PWM1ON, "(0x0)PWM_FREQDIV[4:0]", false);
                row3 = new PWMTable(this, 3, "PWM3_CNTRL", "(0x272)PWM3_CNTRL[7:0]", PWM3EN, PWM1_MAX, PWM1OFF, "0", false);
            }
            else
            {
                row = new PWMTable(this, 0, "PWM0_BRIGHT", "(0x270)PWM0_BRIGHT[3:0]", PWM0EN, PWM0_brightpercent, PWM0ON, "(0x278/27B)PWM0_BRTCT_H/PWM0_BRTCT_L", false);
                row1 = new PWMTable(this, 1, "PWM1_BRIGHT", "(0x275)PWM1_BRIGHT[3:0]", PWM0EN, PWM0_freqdiv, PWM0OFF, "(0x27C/27F)PWM1_BRTCT_H/PWM1_BRTCT_L", false);
                row2 = new PWMTable(this, 2, "PWM2_CNTRL", "(0x273)PWM2_CNTRL[3:0]", PWM0EN, PWM1_brightpercent, PWM1ON, "(0x0)PWM_FREQDIV[4:0]", false);
                row3 = new PWMTable(this, 3, "PWM3_CNTRL", "(0x270)PWM0_BRIGHT[3:0]", PWM3EN, PWM1_MAX, PWM1OFF, "0", false);
            }
            // Update_selected reads tablePWM[0] to [3], so the table must hold these four rows in
            // this order before any row raises UpdateEvent.
            row.UpdateEvent += Update_selected;
            row1.UpdateEvent += Update_selected;
            row2.UpdateEvent += Update_selected;
            row3.UpdateEvent += Update_selected;
            tableRow.Add(row);
            tableRow.Add(row1);
            tableRow.Add(row2);
            tableRow.Add(row3);
            // Assigning through the property rather than the field raises the "tablePWM"
            // notification for the new table.
            tablePWM = tableRow;
        }

        void Update_selected(string value)
        {
            // All four handlers are removed first, so that assigning pwmSelFreq below cannot call
            // back into this handler if that setter raises UpdateEvent.
            tablePWM[0].UpdateEvent -= Update_selected;
            tablePWM[1].UpdateEvent -= Update_selected;
            tablePWM[2].UpdateEvent -= Update_selected;
            tablePWM[3].UpdateEvent -= Update_selected;
            // The chained assignment gives rows 0, 1 and 2 the same value; row 3 keeps its own
            // pwmSelFreq.
            tablePWM[0].pwmSelFreq = tablePWM[1].pwmSelFreq = tablePWM[2].pwmSelFreq = value;
            // Every row is subscribed again, so a later change on any row, row 3 included, still
            // reaches this handler.
            tablePWM[0].UpdateEvent += Update_selected;
            tablePWM[1].UpdateEvent += Update_selected;
            tablePWM[2].UpdateEvent += Update_selected;
            tablePWM[3].UpdateEvent += Update_selected;
            // Assigning the property to itself only re-runs the setter to raise a change
            // notification. The notification name it raises is "tablePWM".
            tablePWM = tablePWM;
        }


        /// <summary>
        /// The setter notifies under "tablePWM", the property name.
        /// </summary>
        public ObservableCollection<PWMTable> tablePWM
        {
            get
            {
                return _tablePWM;
            }
            set
            {
                _tablePWM = value;
                _notifyPropertyChange("tablePWM");
            }
        }

        /// <summary>
        /// PopulatePWMData indexes the backing list with four-bit register fields, so lookups need
        /// entries at positions 0 to 15. The setter raises no notification.
        /// </summary>
        public ObservableCollection<string> CmbFrequency
        {
            get
            {
                return _CmbFrequency;
            }
            set
            {
                _CmbFrequency = value;
            }
        }

        /// <summary>
        /// PopulatePWMData indexes this list with nibbles from 0x270, 0x271 and 0x275, so positions
        /// 0 to 15 are used. Replacing the list is not announced.
        /// </summary>
        public ObservableCollection<string> CmbBlinkRate
        {
            get
            {
                return _CmbBlinkRate;
            }
            set
            {
                _CmbBlinkRate = value;
            }
        }
    }
}
