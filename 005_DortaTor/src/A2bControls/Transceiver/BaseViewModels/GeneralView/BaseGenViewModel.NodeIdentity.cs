/*
 * Holds the node-identity settings of a general-view WPF view model: checkboxes for custom node,
 * transceiver disable and two-step discovery, plus the identifier text, address width, device
 * counters, timeout, retry, GPIO choices and part number. Most setters store a backing field,
 * raise PropertyChanged through _notifyPropertyChange and forward the value under a string key
 * through _notifyIDTabValChanged. The identifier lives both as the text txtIdentifier and as the
 * byte array ID. Number mode parses that text as hex pairs, and string mode shows the bytes as
 * characters. The flags _identifierNotConverting, _hexParsingEnabled, _stringModeOn and
 * _hexEntryAllowed decide which branch the txtIdentifier setter takes while the conversion helpers
 * write back into it, and the part number chooses the silicon revision list and capability text.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using DortaTor.A2bSdk.Api;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows;
using DortaTor.TypeDefinitions;

namespace A2bControls.Transceiver.BaseViewModels.GeneralView
{
    public partial class BaseGenViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The setter refreshes the YES/NO text in IDCustomNodeChecked and forwards the flag before
        /// it raises its own change.
        /// </summary>
        public bool chkCustomNode
        {
            get
            {
                return _chkCustomNode;
            }

            set
            {
                _chkCustomNode = value;
                updateCustomNodeChecked();
                _notifyPropertyChange("chkCustomNode");
            }
        }

        /// <summary>
        /// The enable flags here only store their value and raise no PropertyChanged, so a bound
        /// control sees a new value only when something else refreshes the binding.
        /// </summary>
        public bool enblCustomNode
        {
            get
            {
                return _enblCustomNode;
            }

            set
            {
                _enblCustomNode = value;
            }
        }

        /// <summary>
        /// Raises its own change first; disableTransceiver then sets enblSiliconRev to the opposite
        /// of this flag and forwards it.
        /// </summary>
        public bool chkDisabletransceiver
        {
            get
            {
                return _chkDisabletransceiver;
            }

            set
            {
                _chkDisabletransceiver = value;
                _notifyPropertyChange("chkDisabletransceiver");
                disableTransceiver();
            }
        }

        public bool enblDisabletransceiver
        {
            get
            {
                return _enblDisabletransceiver;
            }

            set
            {
                _enblDisabletransceiver = value;
            }
        }

        /// <summary>
        /// After notifying, chkTwoStepDiscovery copies the flag into NodeProp.Policy and forwards
        /// it.
        /// </summary>
        public bool chkTwoStepDisc
        {
            get
            {
                return _chkTwoStepDisc;
            }

            set
            {
                _chkTwoStepDisc = value;
                _notifyPropertyChange("chkTwoStepDisc");
                chkTwoStepDiscovery();
            }
        }

        /// <summary>
        /// The enable flag is forwarded through enableTwoStepDiscovery under the "vTwoStepDisc"
        /// key.
        /// </summary>
        public bool enblTwoStepDisc
        {
            get
            {
                return _enblTwoStepDisc;
            }

            set
            {
                _enblTwoStepDisc = value;
                _notifyPropertyChange("enblTwoStepDisc");
                enableTwoStepDiscovery();
            }
        }

        /// <summary>
        /// Only notifies the view; nothing is forwarded to the identifier tab.
        /// </summary>
        public string vTwoStepDisc
        {
            get
            {
                return _vTwoStepDisc;
            }

            set
            {
                _vTwoStepDisc = value;
                _notifyPropertyChange("vTwoStepDisc");
            }
        }

        public string IDCustomNodeChecked
        {
            get
            {
                return _IDCustomNodeChecked;
            }

            set
            {
                _IDCustomNodeChecked = value;
                _notifyPropertyChange("IDCustomNodeChecked");
            }
        }

        public string txtIdentifier
        {
            get
            {
                return _txtIdentifier;
            }

            set
            {
                // The number-mode branch needs all three flags. hextostring clears
                // _hexParsingEnabled while it writes characters here, so those characters are not
                // read back as hex.
                if (_rdoIdentifierNumber && _hexEntryAllowed && _hexParsingEnabled)
                {
                    // Text that fails the hex check raises an error message and is not stored. The
                    // notification at the end still fires, so the view rereads the old value.
                    if (ValidStringRegex(value))
                    {
                        // _identifierNotConverting stays cleared while ID is recomputed. Any
                        // nested assignment to this property during that time skips both branches
                        // and only raises the change notification.
                        if (_identifierNotConverting)
                        {
                            _txtIdentifier = value;
                            _identifierNotConverting = false;
                            // Hex pairs become bytes, e.g. "4142" gives {0x41, 0x42}; with odd
                            // length the last character is dropped, so "41A" gives {0x41}.
                            ID = hextoByteArr(_txtIdentifier);
                            _notifyIDTabValChanged("identifierVID", ID);
                            _identifierNotConverting = true;
                        }
                    }
                }
                else if (_rdoIdentifierString && _stringModeOn && _identifierNotConverting)
                {
                    _txtIdentifier = value;
                    _identifierNotConverting = false;
                    StringHextoString(_txtIdentifier);
                    _identifierNotConverting = true;
                }
                // Raised on every assignment, including rejected ones.
                _notifyPropertyChange("txtIdentifier");
            }
        }

        /// <summary>
        /// Stores only; the mailbox text is read by rdoIdentifierMailboxString.
        /// </summary>
        public string txtIdentifierMailbox
        {
            get
            {
                return _txtIdentifierMailbox;
            }

            set
            {
                _txtIdentifierMailbox = value;
            }
        }

        public bool rdoIdentifierMailboxString
        {
            get
            {
                return _rdoIdentifierMailboxString;
            }

            // Runs on both true and false: the mailbox text is encoded into ID, and its hex form
            // is written into txtIdentifier, not into the mailbox text.
            set
            {
                _rdoIdentifierMailboxString = value;
                StringHextoString(_txtIdentifierMailbox);
            }
        }

        public bool rdoIdentifierMailboxNumber
        {
            get
            {
                return _rdoIdentifierMailboxNumber;
            }

            set
            {
                // Runs on both true and false: txtIdentifier is rebuilt as characters from the
                // current ID bytes.
                _rdoIdentifierMailboxNumber = value;
                hextostring(ID);
            }
        }

        public bool rdoIdentifierString
        {
            get
            {
                return _rdoIdentifierString;
            }

            set
            {
                // Only a change to true does any work. Setting false just stores the field without
                // notifying, and the other radio is cleared only by the setter that receives true.
                if (_rdoIdentifierString != value)
                {
                    _rdoIdentifierString = value;
                    if (_rdoIdentifierString)
                    {
                        // The policy flag and _stringModeOn are set before hextostring so that the
                        // txtIdentifier setter takes its string branch. The current hex text is
                        // parsed and then shown as characters, e.g. "4142" gives {0x41, 0x42} and
                        // then "AB".
                        NodeProp.Policy.oCustomNodeID.bStringNodeId = true;
                        _rdoIdentifierNumber = false;
                        _stringModeOn = true;
                        hextostring(hextoByteArr(_txtIdentifier));
                        _notifyPropertyChange("rdoIdentifierString");
                        _hexEntryAllowed = false;
                    }
                }
            }
        }

        public bool rdoIdentifierNumber
        {
            get
            {
                return _rdoIdentifierNumber;
            }

            set
            {
                if (_rdoIdentifierNumber != value)
                {
                    _rdoIdentifierNumber = value;
                    if (_rdoIdentifierNumber)
                    {
                        // _hexEntryAllowed is set and _rdoIdentifierString cleared before
                        // StringHextoString runs, so its hex write goes through the number branch
                        // when hex parsing is enabled. ASCII text "AB" becomes {0x41, 0x42} and
                        // then "4142". _stringModeOn being still true here has no effect, because
                        // the string branch also needs _rdoIdentifierString.
                        NodeProp.Policy.oCustomNodeID.bStringNodeId = false;
                        _rdoIdentifierString = false;
                        _hexEntryAllowed = true;
                        StringHextoString(_txtIdentifier);
                        _notifyPropertyChange("rdoIdentifierNumber");
                        _stringModeOn = false;
                    }
                }
            }
        }

        /// <summary>
        /// Accepts hex digits only, and the empty string passes because the pattern allows zero
        /// characters. Any other text shows the error message and returns false.
        /// </summary>
        private bool ValidStringRegex(string txt)
        {
            bool v = true;
            Regex r = new Regex("^[a-fA-F0-9]*$");
            if (!r.IsMatch(txt) && !string.IsNullOrEmpty(txt))
            {
                NotifyHelperMsg(EMessageType.Error.ToString(), "INVALID_STRING+");
                v = false;
            }
            return v;
        }

        public ObservableCollection<String> cmbAddrWidth
        {
            get
            {
                return _cmbAddrWidth;
            }

            set
            {
                _cmbAddrWidth = value;
            }
        }

        public String sItemAddrWidth
        {
            get
            {
                return _sItemAddrWidth;
            }

            set
            {
                // The width is the byte count as text. It is forwarded first, then restrictAddVal
                // recomputes CntDeviceMax and clamps CntDevice, and only then is the view
                // notified.
                _sItemAddrWidth = value;
                _notifyIDTabValChanged("AddrWidth", sItemAddrWidth);
                restrictAddVal();
                _notifyPropertyChange("sItemAddrWidth");
            }
        }

        public bool enblAddrWidth
        {
            get
            {
                return _enblAddrWidth;
            }

            set
            {
                _enblAddrWidth = value;
            }
        }

        public uint CntDeviceAddr
        {
            get
            {
                return _CntDeviceAddr;
            }

            set
            {
                // Forwarded under "slvDevStartAddr"; the setter does no range check against the
                // min and max.
                _CntDeviceAddr = value;
                _notifyIDTabValChanged("slvDevStartAddr", (object)CntDeviceAddr);
                _notifyPropertyChange("CntDeviceAddr");
            }

        }

        /// <summary>
        /// The min and max setters store only and raise nothing; restrictAddVal raises the
        /// CntDeviceMax change itself.
        /// </summary>
        public uint CntDeviceAddrMin
        {
            get
            {
                return _CntDeviceAddrMin;
            }

            set
            {
                _CntDeviceAddrMin = value;
            }

        }

        public uint CntDeviceAddrMax
        {
            get
            {
                return _CntDeviceAddrMax;
            }

            set
            {
                _CntDeviceAddrMax = value;
            }

        }

        public uint CntDevice
        {
            get
            {
                return _CntDevice;
            }

            set
            {
                // Forwarded under "slaveDeviceCount". Limiting to CntDeviceMax happens only in
                // restrictAddVal, not here.
                _CntDevice = value;
                _notifyIDTabValChanged("slaveDeviceCount", (object)CntDevice);
                _notifyPropertyChange("CntDevice");
            }

        }

        public uint CntDeviceMin
        {
            get
            {
                return _CntDeviceMin;
            }

            set
            {
                _CntDeviceMin = value;
            }

        }

        public uint CntDeviceMax
        {
            get
            {
                return _CntDeviceMax;
            }

            set
            {
                _CntDeviceMax = value;
            }

        }

        public uint CntTimeout
        {
            get
            {
                return _CntTimeout;
            }

            set
            {
                // The view is notified before the value is forwarded under "slaveNadTimer".
                _CntTimeout = value;
                _notifyPropertyChange("CntTimeout");
                _notifyIDTabValChanged("slaveNadTimer", (object)CntTimeout);
            }

        }

        public uint CntTimeoutMin
        {
            get
            {
                return _CntTimeoutMin;
            }

            set
            {
                _CntTimeoutMin = value;
            }

        }

        public uint CntTimeoutMax
        {
            get
            {
                return _CntTimeoutMax;
            }

            set
            {
                _CntTimeoutMax = value;
            }

        }

        public uint CntRetry
        {
            get
            {
                return _CntRetry;
            }

            set
            {
                // The view is notified before the value is forwarded under "scdNadRetryCnt".
                _CntRetry = value;
                _notifyPropertyChange("CntRetry");
                _notifyIDTabValChanged("scdNadRetryCnt", (object)CntRetry);
            }

        }

        public uint CntRetryMin
        {
            get
            {
                return _CntRetryMin;
            }

            set
            {
                _CntRetryMin = value;
            }

        }

        public uint CntRetryMax
        {
            get
            {
                return _CntRetryMax;
            }

            set
            {
                _CntRetryMax = value;
            }

        }

        /// <summary>
        /// The order of this list defines the byte stored for each GPIO, because uIDGpioChanged
        /// stores the selected item's position.
        /// </summary>
        public ObservableCollection<string> cmbIDgpio
        {
            get
            {
                return _cmbIDgpio;
            }

            set
            {
                _cmbIDgpio = value;
            }
        }

        public string sItemIDgpio0_cmbbox
        {
            get
            {
                return _sItemIDgpio0_cmbbox;
            }

            set
            {
                // Each GPIO combo setter notifies first and then stores the selected item's list
                // position in aGpioVal at its own GPIO number, 0 to 7.
                _sItemIDgpio0_cmbbox = value;
                _notifyPropertyChange("sItemIDgpio0_cmbbox");
                uIDGpioChanged(0, _sItemIDgpio0_cmbbox);
            }
        }

        public string sItemIDgpio1_cmbbox
        {
            get
            {
                return _sItemIDgpio1_cmbbox;
            }

            set
            {
                _sItemIDgpio1_cmbbox = value;
                _notifyPropertyChange("sItemIDgpio1_cmbbox");
                uIDGpioChanged(1, _sItemIDgpio1_cmbbox);
            }
        }

        public string sItemIDgpio2_cmbbox
        {
            get
            {
                return _sItemIDgpio2_cmbbox;
            }

            set
            {
                _sItemIDgpio2_cmbbox = value;
                _notifyPropertyChange("sItemIDgpio2_cmbbox");
                uIDGpioChanged(2, _sItemIDgpio2_cmbbox);
            }
        }

        public string sItemIDgpio3_cmbbox
        {
            get
            {
                return _sItemIDgpio3_cmbbox;
            }

            set
            {
                _sItemIDgpio3_cmbbox = value;
                _notifyPropertyChange("sItemIDgpio3_cmbbox");
                uIDGpioChanged(3, _sItemIDgpio3_cmbbox);
            }
        }

        public string sItemIDgpio4_cmbbox
        {
            get
            {
                return _sItemIDgpio4_cmbbox;
            }

            set
            {
                _sItemIDgpio4_cmbbox = value;
                _notifyPropertyChange("sItemIDgpio4_cmbbox");
                uIDGpioChanged(4, _sItemIDgpio4_cmbbox);
            }
        }

        public string sItemIDgpio5_cmbbox
        {
            get
            {
                return _sItemIDgpio5_cmbbox;
            }
            set
            {
                _sItemIDgpio5_cmbbox = value;
                _notifyPropertyChange("sItemIDgpio5_cmbbox");
                uIDGpioChanged(5, _sItemIDgpio5_cmbbox);
            }
        }

        public string sItemIDgpio7_cmbbox
        {
            get
            {
                return _sItemIDgpio7_cmbbox;
            }
            set
            {
                _sItemIDgpio7_cmbbox = value;
                _notifyPropertyChange("sItemIDgpio7_cmbbox");
                uIDGpioChanged(7, _sItemIDgpio7_cmbbox);
            }
        }

        public string sItemIDgpio6_cmbbox
        {
            get
            {
                return _sItemIDgpio6_cmbbox;
            }
            set
            {
                _sItemIDgpio6_cmbbox = value;
                _notifyPropertyChange("sItemIDgpio6_cmbbox");
                uIDGpioChanged(6, _sItemIDgpio6_cmbbox);
            }
        }

        public bool enblIDgpio0
        {
            get
            {
                return _enblIDgpio0;
            }
            set
            {
                // Stores only, like the other GPIO enable flags.
                _enblIDgpio0 = value;
            }
        }

        public bool enblIDgpio1
        {
            get
            {
                return _enblIDgpio1;
            }
            set
            {
                _enblIDgpio1 = value;
            }
        }

        public bool enblIDgpio2
        {
            get
            {
                return _enblIDgpio2;
            }
            set
            {
                _enblIDgpio2 = value;
            }
        }

        public bool enblIDgpio3
        {
            get
            {
                return _enblIDgpio3;
            }
            set
            {
                _enblIDgpio3 = value;
            }
        }

        public bool enblIDgpio4
        {
            get
            {
                return _enblIDgpio4;
            }
            set
            {
                _enblIDgpio4 = value;
            }
        }

        public bool enblIDgpio5
        {
            get
            {
                return _enblIDgpio5;
            }
            set
            {
                _enblIDgpio5 = value;
            }
        }

        public bool enblIDgpio6
        {
            get
            {
                return _enblIDgpio6;
            }
            set
            {
                _enblIDgpio6 = value;
            }
        }

        public bool enblIDgpio7
        {
            get
            {
                return _enblIDgpio7;
            }
            set
            {
                _enblIDgpio7 = value;
            }
        }

        public string PartNum
        {
            get
            {
                return _PartNum;
            }
            set
            {
                _PartNum = value;
                // A null or empty part number is stored but triggers nothing, so the previous
                // revision list and capability stay.
                if (!string.IsNullOrEmpty(_PartNum))
                {
                    PartNumChanged(_PartNum);
                }
            }
        }
        /// <summary>
        /// Only a six-character part number enters the switch, which branches on its last character
        /// and then compares the whole string with the constants. If no list is chosen (null,
        /// another length, or revList left at 0), the selection ends as "Rev.E" and cmbSiliconRev
        /// is left unchanged.
        /// </summary>
        private void getSiliconRevision(string partNo)
        {
            if (partNo != null)
            {
                const string ADAU2250 = "ADAU2250";
                const string ADAU2230 = "ADAU2230";
                const string ADAU2270 = "ADAU2270";
                int partlength = partNo.Length;
                if (partlength == 6)
                {
                    int revList = 0;
                    switch (partNo[5])
                    {
                        case '5':
                        case '1':
                        case '2':
                        case '0':
                        case '9':
                            if (partNo == ADAU2250)
                            {
                                revList = 1;
                            }
                            break;
                        case '6':
                            if (partNo == ADAU2250)
                            {
                                revList = 2;
                            }
                            break;
                        case '7':
                            if (partNo == ADAU2270)
                            {
                                revList = 2;
                            }
                            else if (partNo == ADAU2230)
                            {
                                revList = 3;
                            }
                            break;
                        case '8':
                            if (partNo == ADAU2250)
                            {
                                revList = 2;
                            }
                            else if (partNo == ADAU2230)
                            {
                                revList = 3;
                            }
                            break;
                    }
                    // Each chosen list replaces cmbSiliconRev and returns early, so the "Rev.E"
                    // fallback below does not override its selection.
                    if (revList == 1)
                    {
                        cmbSiliconRev = new ObservableCollection<string> { "Rev.A", "Rev.B", "Rev.C", "Undefined" };
                        sItemSiliconRev = "Rev.C";
                        return;
                    }
                    if (revList == 2)
                    {
                        cmbSiliconRev = new ObservableCollection<string> { "Rev.A", "Rev.B", "Rev.C", "Rev.E", "Undefined" };
                        sItemSiliconRev = "Rev.E";
                        return;
                    }
                    if (revList == 3)
                    {
                        cmbSiliconRev = new ObservableCollection<string> { "Rev.A", "Rev.B", "Rev.C", "Rev.D", "Undefined" };
                        sItemSiliconRev = "Rev.A";
                        return;
                    }
                }
            }
                // Reached for every part number that chose no revision list.
                sItemSiliconRev = "Rev.E";
        }

        /// <summary>
        /// Update the capability and Silicon revision based on partnumber.
        /// </summary>
        /// <param name="PartNum"></param>
        private void PartNumChanged(string PartNum)
        {
            const string TWO_TWO_SEVEN_ZERO = "ADAU2270";
            const string TWO_TWO_THREE_ZERO = "ADAU2230";
            const string TWO_TWO_FIVE_ZERO = "ADAU2250";
            const string TWO_TWO_FIVE_ONE = "ADAU2251";
            const string TWO_TWO_FIVE_ZERO_W = "ADAU2250W";

            // The comparisons are exact and case-sensitive. Any part number not listed falls to
            // the last branch with "Rev.D" and the shortest list, and only ADAU2250 and ADAU2251
            // get the 64/10 capability text.
            if (PartNum == TWO_TWO_SEVEN_ZERO)
            {
                sItemSiliconRev = "Rev.C";
                cmbSiliconRev = new ObservableCollection<string> { "Rev.A", "Rev.B", "Rev.C", "Undefined" };
                txtCapability = "CAPACITY_128_20_MBPS";
            }
            else if (PartNum == TWO_TWO_FIVE_ZERO || PartNum == TWO_TWO_FIVE_ONE)
            {
                sItemSiliconRev = "Rev.A";
                cmbSiliconRev = new ObservableCollection<string> { "Rev.C", "Rev.A", "Undefined" };
                txtCapability = "CAPACITY_64_10_MPBS";
            }
            else if (PartNum == TWO_TWO_THREE_ZERO || PartNum == TWO_TWO_FIVE_ZERO_W)
            {
                sItemSiliconRev = "Rev.D";
                cmbSiliconRev = new ObservableCollection<string> { "Rev.A", "Rev.B", "Rev.D", "Undefined" };
                txtCapability = "CAPACITY_128_20_MBPS";
            }
            else
            {
                sItemSiliconRev = "Rev.D";
                cmbSiliconRev = new ObservableCollection<string> { "Rev.A", "Rev.D", "Undefined" };
                txtCapability = "CAPACITY_128_20_MBPS";
            }
        }

        /// <summary>
        /// Method to update the value in cmb box in to GPIO array
        /// </summary>
        /// <param name="index"></param>
        /// <param name="SelectedReg"></param>
        private void uIDGpioChanged(int index, string SelectedReg)
        {
            // The stored value is the position in cmbIDgpio, e.g. the third item stores 2. The
            // whole array is forwarded after each change, so the receiver always gets all eight
            // entries.
            int iGPIO = cmbIDgpio.IndexOf(SelectedReg);
            aGpioVal[index] = (byte)iGPIO;
            _notifyIDTabValChanged("aGpioVal", aGpioVal);
        }
        #region Other method
        /// <summary>
        /// Restrict the counter maxvalue on change of address width
        /// </summary>
        public void restrictAddVal()
        {
            // Computes 2^(8 × width) − 1: width "1" gives 255 and width "2" gives 65535.
            // Convert.ToInt32 throws on non-numeric width text, and the CntDeviceMax setter raises
            // nothing, so the change is notified explicitly.
            CntDeviceMax = (uint)Math.Pow(2, (Convert.ToInt32(sItemAddrWidth) * 8)) - 1u;
            _notifyPropertyChange("CntDeviceMax");
            // CntDevice holds the memory address (nMemAddr) whose width this is, so it is clamped
            // to the new maximum and never stays above it.
            // Its setter then notifies the identifier tab.
            if (CntDevice > CntDeviceMax)
            {
                CntDevice = CntDeviceMax;
            }
        }

        /// <summary>
        /// Conversion to string to hex array
        /// </summary>
        /// <param name="txtIdentifier"></param>
        private void StringHextoString(string txtIdentifier)
        {
            // Uses the platform default encoding. BitConverter gives "41-42", and removing the
            // dashes gives "4142". ID is replaced before the text is set, so the number-mode
            // setter re-parses the same bytes.
            ID = System.Text.Encoding.Default.GetBytes(txtIdentifier);
            String hex = BitConverter.ToString(ID);
            hex = hex.Replace("-", "");
            this.txtIdentifier = hex;
            _notifyIDTabValChanged("identifierVID", ID);
        }

        /// <summary>
        /// Update the version id in nodeproperties 
        /// </summary>
        /// <param name="Str"></param>
        private void FillVersion(String Str)
        {
            // Expects a numeric "major.minor" string: "1.2" gives (1 << 4) | 2 = 18, with major in
            // the high nibble. Empty or "Undefined" forwards nothing, and parts that are not
            // numbers make Convert.ToInt32 throw.
            int v = 0;
            if (!string.IsNullOrEmpty(Str) && Str != "Undefined")
            {
                v = ((Convert.ToInt32(Str.Split('.')[0]) << 4) | Convert.ToInt32(Str.Split('.')[1]));
                _notifyGenViewPropertyChanged("chipVersion", (object)v);
            }
        }

        /// <summary>
        /// Method to convert array of bytes to hex values
        /// </summary>
        /// <param name="byteArr"></param>
        /// <returns></returns>
        public string hextostring(byte[] byteArr)
        {
            // Each nonzero byte becomes one character and zero bytes are skipped, e.g. {0x41,
            // 0x00, 0x42} gives "AB". Hex parsing is off during the write to txtIdentifier and is
            // restored afterwards, and the original bytes, zeros included, are forwarded.
            String Val = "";
            char ch = ' ';
            _hexParsingEnabled = false;
            for (int i = 0; i < byteArr.Length; i++)
            {
                if (byteArr[i] != 0)
                {
                    ch = Convert.ToChar(byteArr[i]);
                    Val = Val + ch.ToString();
                }
            }
            txtIdentifier = Val;
            _hexParsingEnabled = true;
            _notifyIDTabValChanged("identifierVID", byteArr);
            return Val;
        }

        /// <summary>
        /// Hexadecimal string to byte array
        /// </summary>
        /// <param name="txtIdentifier"></param>
        /// <returns></returns>
        private byte[] hextoByteArr(string txtIdentifier)
        {
            // Text that is not hex raises the error message (unless it is empty) and returns a
            // zero-filled array as long as the text.
            Regex r = new Regex("^[a-fA-F0-9]*$");
            if (!r.IsMatch(txtIdentifier))
            {
                if (!String.IsNullOrEmpty(txtIdentifier))
                {
                    NotifyHelperMsg(EMessageType.Error.ToString(), "INVALID_STRING+");
                }
                
                return byteInit(txtIdentifier.Length, 0);
            }
            else
            {
                try
                {
                    // With odd length the last character is ignored: "ABC" gives tmp 2, so only
                    // index 0 is read and the result is {0xAB}. Even indices take two-character
                    // slices.
                    int tmp = txtIdentifier.Length;
                    if (txtIdentifier.Length % 2 != 0)
                    {
                        tmp--;
                    }
                    return Enumerable.Range(0, tmp)
                                    .Where(x => x % 2 == 0)
                                    .Select(x => Convert
                                        .ToByte(txtIdentifier
                                                    .Substring(x, 2), 16)).ToArray();
                }
                catch (ArgumentOutOfRangeException)
                {
                    // A substring range failure returns the same zero-filled array as invalid text
                    // does.
                    NotifyHelperMsg(EMessageType.Error.ToString(), "INVALID_STRING+");
                    return byteInit(txtIdentifier.Length, 0);
                }
            }
        }

        /// <summary>
        /// Create byte array
        /// </summary>
        /// <param name="ArrayLength"></param>
        /// <param name="initVal"></param>
        /// <returns></returns>
        private byte[] byteInit(int ArrayLength, uint initVal)
        {
            // A zero length gives an empty array, and an initVal above 255 makes Convert.ToByte
            // throw OverflowException.
            byte[] retVal = new byte[ArrayLength];
            for (int i = 0; i < ArrayLength; i++)
            {
                retVal[i] = Convert.ToByte(initVal);
            }
            return retVal;
        }

        /// <summary>
        /// Generel view method on changing the custom node check box press.
        /// </summary>
        private void updateCustomNodeChecked()
        {
            // The YES/NO text is for display; the boolean itself is forwarded under
            // "bossNodeDiscovery".
            if (_chkCustomNode)
            {
                IDCustomNodeChecked = "YES";
            }
            else
            {
                IDCustomNodeChecked = "NO";
            }
            _notifyIDTabValChanged("bossNodeDiscovery", _chkCustomNode);
        }

        /// <summary>
        /// General view method on check or uncheck disable chipcheck box
        /// </summary>
        public void disableTransceiver()
        {
            // The silicon revision stays editable only while the transceiver is not disabled.
            if (_chkDisabletransceiver)
            {
                enblSiliconRev = false;
            }
            else
            {
                enblSiliconRev = true;
            }
            _notifyIDTabValChanged("disableTransceiver", _chkDisabletransceiver);
        }

        /// <summary>
        /// General view method for uncheck or uncheck the TwoStepDiscovery check box
        /// </summary>
        public void chkTwoStepDiscovery()
        {
            // The policy is written directly, and the flag is then forwarded under its full path
            // key.
            NodeProp.Policy.bChkTwoStepDisc = _chkTwoStepDisc;
            _notifyIDTabValChanged("NodeProp.Policy.bChkTwoStepDisc", _chkTwoStepDisc);
        }

        /// <summary>
        /// General view method foe setting the TwoStepDiscovery value in the node properties.
        /// </summary>
        public void enableTwoStepDiscovery()
        {
            // Forwards the enable flag, not the vTwoStepDisc text, under the "vTwoStepDisc" key.
            _notifyIDTabValChanged("vTwoStepDisc", _enblTwoStepDisc);
        }
        #endregion
    }
}
