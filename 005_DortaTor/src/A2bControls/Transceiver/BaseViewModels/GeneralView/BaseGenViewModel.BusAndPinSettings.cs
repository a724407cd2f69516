/*
 * Holds the bindable settings behind a transceiver's general view: bus and slot options, reduced
 * bus rate, spread spectrum, data and frame rate, PDM pin counts and pin-assignment combo boxes.
 * Most setters store the backing field and then report the change through
 * _notifyGenViewPropertyChanged (a name plus a value, usually "True"/"False" text) and/or
 * _notifyPropertyChange (the UI binding refresh). Several setters also change other settings: the
 * PDM setters rework the section-enable flags, the frame rate recomputes ClkFreqNum, and the slot
 * sizes are gated by the matching format flag. Because of that gating, the format checkboxes must
 * be set before the slot sizes they gate.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using DortaTor.A2bSdk.Api;
using DortaTor.TypeDefinitions;

namespace A2bControls.Transceiver.BaseViewModels.GeneralView
{
    public partial class BaseGenViewModel : INotifyPropertyChanged
    {
        #region Properties

        #region Condet_override

        /// <summary>
        /// Reports only to the general view as "True"/"False" text; no UI binding notification is
        /// raised, so a change made from code does not refresh the bound checkbox.
        /// </summary>
        public bool endsniff_chkbox
        {
            get { return _endsniff_chkbox; }
            set
            {
                _endsniff_chkbox = value;
                if (_endsniff_chkbox)
                    _notifyGenViewPropertyChanged("endsniff_chkbox", "True");
                else
                    _notifyGenViewPropertyChanged("endsniff_chkbox", "False");
            }
        }

        /// <summary>
        /// Plain enable flag with no change notification, like the other enbl...Toggle properties
        /// in this region: the UI only picks up a new value when it reads the property again.
        /// </summary>
        public bool enblOverrideSwConfigToggle
        {
            get { return _enblOverrideSwConfigToggle; }
            set { _enblOverrideSwConfigToggle = value; }
        }

        /// <summary>
        /// Unlike endsniff_chkbox, this setter raises both the general-view report and the binding
        /// notification, so the checkbox also refreshes when set from code.
        /// </summary>
        public bool cfgdetov_chkbox
        {
            get { return _cfgdetov_chkbox; }
            set
            {
                _cfgdetov_chkbox = value;
                var value1 = _cfgdetov_chkbox ? "True" : "False";
                _notifyGenViewPropertyChanged("cfgdetov_chkbox", value1);
                _notifyPropertyChange("cfgdetov_chkbox");
            }
        }

        public bool enblupstreamSlot
        {
            get { return _enblupstreamSlot; }
            set
            {
                _enblupstreamSlot = value;
                // The bool itself is passed here, not "True"/"False" text as the checkbox setters
                // pass.
                _notifyGenViewPropertyChanged("enblupstreamSlot", value);
            }
        }

        public ObservableCollection<string> cmbupstrslotsz
        {
            get { return _cmbupstrslotsz; }
            set { _cmbupstrslotsz = value; }
        }

        /// <summary>
        /// Selected upstream slot size, kept as the combo box text.
        /// </summary>
        public string upsize_cmbbox
        {
            get { return _upsize_cmbbox; }
            set
            {
                // Takes the text before the first space and parses it, so "24 bits" yields 24. The
                // text must start with an unsigned number, or uint.Parse throws; a null value
                // throws in Split before anything is stored.
                var val = uint.Parse(value.Split(' ').FirstOrDefault().Trim());
                // A size below NodeProp.Policy.MaxUpStreamSlotSize is accepted only when
                // upfmt_chkbox is on. Otherwise the old value is kept, an info message is shown
                // and nothing is reported. NodeProp must be set before this runs.
                if (val < NodeProp.Policy.MaxUpStreamSlotSize)
                {
                    if (!_upfmt_chkbox)
                    {
                        NotifyHelperMsg(EMessageType.Info.ToString(),
                            "Only Format2 Supports Upstream slot size greater than 56");
                        return;
                    }

                    _upsize_cmbbox = value;
                    _notifyGenViewPropertyChanged("upsize_cmbbox", value);
                }
                else
                {
                    // A size at or above the policy maximum is stored and reported with no format
                    // check.
                    _upsize_cmbbox = value;
                    _notifyGenViewPropertyChanged("upsize_cmbbox", value);
                }
            }
        }

        public bool enbldnstreamSlot
        {
            get { return _enbldnstreamSlot; }
            set
            {
                _enbldnstreamSlot = value;
                _notifyGenViewPropertyChanged("enbldnstreamSlot", value);
            }
        }

        public ObservableCollection<string> cmbdnstrslotsz
        {
            get { return _cmbdnstrslotsz; }
            set { _cmbdnstrslotsz = value; }
        }

        /// <summary>
        /// Mirror of upsize_cmbbox for downstream, gated by dnfmt_chkbox and
        /// NodeProp.Policy.MaxDownStreamSlotSize; the same parsing rules and exceptions apply.
        /// </summary>
        public string dnsize_cmbbox
        {
            get { return _dnsize_cmbbox; }
            set
            {
                var val = uint.Parse(value.Split(' ').FirstOrDefault().Trim());
                if (val < NodeProp.Policy.MaxDownStreamSlotSize)
                {
                    if (!_dnfmt_chkbox)
                    {
                        NotifyHelperMsg(EMessageType.Info.ToString(),
                            "Only Format2 Supports Downstream slot size greater than 56");
                        return;
                    }

                    _dnsize_cmbbox = value;
                    _notifyGenViewPropertyChanged("dnsize_cmbbox", value);
                }
                else
                {
                    _dnsize_cmbbox = value;
                    _notifyGenViewPropertyChanged("dnsize_cmbbox", value);
                }
            }
        }


        public bool enblUpStreamToggle
        {
            get { return _enblUpStreamToggle; }
            set { _enblUpStreamToggle = value; }
        }


        /// <summary>
        /// Turning this on reports both directions as "True". Turning it off reports upstream
        /// "False" but still reports downstream "True", while leaving the _dns_chkbox field itself
        /// unchanged.
        /// </summary>
        public bool ups_chkbox
        {
            get { return _ups_chkbox; }
            set
            {
                _ups_chkbox = value;
                if (_ups_chkbox)
                {
                    _notifyGenViewPropertyChanged("ups_chkbox", "True");
                    _notifyGenViewPropertyChanged("dns_chkbox", "True");
                }
                else
                {
                    // If downstream is already off, an info message warns that both cannot be
                    // disabled. The notifications below still run, so the upstream field stays
                    // false.
                    if (_dns_chkbox == false)
                        NotifyHelperMsg(EMessageType.Info.ToString(),
                            "User can only disable up or downstream but not both");
                    _notifyGenViewPropertyChanged("ups_chkbox", "False");
                    _notifyGenViewPropertyChanged("dns_chkbox", "True");
                }
            }
        }

        public bool enblDownStreamToggle
        {
            get { return _enblDownStreamToggle; }
            set { _enblDownStreamToggle = value; }
        }

        /// <summary>
        /// Mirror of ups_chkbox with the roles of the two directions swapped: turning it off always
        /// reports the other direction as "True", and warns when the other direction is already
        /// off.
        /// </summary>
        public bool dns_chkbox
        {
            get { return _dns_chkbox; }
            set
            {
                _dns_chkbox = value;
                if (_dns_chkbox)
                {
                    _notifyGenViewPropertyChanged("dns_chkbox", "True");
                    _notifyGenViewPropertyChanged("ups_chkbox", "True");
                }
                else
                {
                    if (_ups_chkbox == false)
                        NotifyHelperMsg(EMessageType.Info.ToString(),
                            "User can only disable up or downstream but not both");
                    _notifyGenViewPropertyChanged("dns_chkbox", "False");
                    _notifyGenViewPropertyChanged("ups_chkbox", "True");
                }
            }
        }

        public bool enblUpStreamCompToggle
        {
            get { return _enblUpStreamCompToggle; }
            set { _enblUpStreamCompToggle = value; }
        }

        /// <summary>
        /// Setting this before upsize_cmbbox decides whether a size below the upstream maximum is
        /// accepted.
        /// </summary>
        public bool upfmt_chkbox
        {
            get { return _upfmt_chkbox; }
            set
            {
                _upfmt_chkbox = value;
                if (_upfmt_chkbox)
                {
                    _notifyGenViewPropertyChanged("upfmt_chkbox", "True");
                }
                else
                {
                    _notifyGenViewPropertyChanged("upfmt_chkbox", "False");
                }
            }
        }

        public bool enblDownStreamCompToggle
        {
            get { return _enblDownStreamCompToggle; }
            set { _enblDownStreamCompToggle = value; }
        }

        /// <summary>
        /// Gates dnsize_cmbbox in the same way that upfmt_chkbox gates the upstream size.
        /// </summary>
        public bool dnfmt_chkbox
        {
            get { return _dnfmt_chkbox; }
            set
            {
                _dnfmt_chkbox = value;
                if (_dnfmt_chkbox)
                {
                    _notifyGenViewPropertyChanged("dnfmt_chkbox", "True");
                }
                else
                {
                    _notifyGenViewPropertyChanged("dnfmt_chkbox", "False");
                }
            }
        }

        public bool enblReducedBusRateToggle
        {
            get { return _enblReducedBusRateToggle; }
            set { _enblReducedBusRateToggle = value; }
        }

        /// <summary>
        /// Both branches raise the binding notification; only the reported "True"/"False" text
        /// differs.
        /// </summary>
        public bool rbus_chkbox
        {
            get { return _rbus_chkbox; }
            set
            {
                _rbus_chkbox = value;
                if (_rbus_chkbox)
                {
                    _notifyGenViewPropertyChanged("rbus_chkbox", "True");
                    _notifyPropertyChange("rbus_chkbox");
                }
                else
                {
                    _notifyGenViewPropertyChanged("rbus_chkbox", "False");
                    _notifyPropertyChange("rbus_chkbox");
                }
            }
        }

        public bool enblsysRateDivide
        {
            get { return _enblsysRateDivide; }
            set { _enblsysRateDivide = value; }
        }

        public ObservableCollection<string> cmbsysRateDivide
        {
            get { return _cmbsysRateDivide; }
            set { _cmbsysRateDivide = value; }
        }

        /// <summary>
        /// Selected system rate divider, kept as the combo box text.
        /// </summary>
        public string rrdiv_cmbbox
        {
            get { return _rrdiv_cmbbox; }
            set
            {
                _rrdiv_cmbbox = value;
                // Text without "4000" is reported as "True". Text containing it is reported as the
                // part after the first '/', so "4000/2" reports "2". Text that contains "4000" but
                // no '/' throws IndexOutOfRangeException after the field is already stored.
                if (!_rrdiv_cmbbox.Contains("4000"))
                    _notifyGenViewPropertyChanged("rrdiv_cmbbox", "True");
                else
                    _notifyGenViewPropertyChanged("rrdiv_cmbbox", _rrdiv_cmbbox.Split('/')[1]);
            }
        }

        public bool enblSpreadSpectrumMode
        {
            get { return _enblSpreadSpectrumMode; }
            set { _enblSpreadSpectrumMode = value; }
        }

        public ObservableCollection<string> cmbSpreadSpectrumMode
        {
            get { return _cmbSpreadSpectrumMode; }
            set { _cmbSpreadSpectrumMode = value; }
        }

        /// <summary>
        /// Virtual, like datarate_cmbbox, so a derived view model can supply its own data-rate list
        /// and selection handling.
        /// </summary>
        public virtual ObservableCollection<string> cmbDataRate
        {
            get { return _cmbDataRate; }
            set { _cmbDataRate = value; }
        }

        public ObservableCollection<string> cmbFrameRate
        {
            get { return _cmbFrameRate; }
            set { _cmbFrameRate = value; }
        }

        public string ssmode_cmbbox
        {
            get { return _ssmode_cmbbox; }
            set
            {
                _ssmode_cmbbox = value;
                _notifyGenViewPropertyChanged("ssmode_cmbbox", value);
            }
        }

        public virtual string datarate_cmbbox
        {
            get { return _datarate_cmbbox; }
            set
            {
                _datarate_cmbbox = value;
                _notifyGenViewPropertyChanged("datarate_cmbbox", value);
                _notifyPropertyChange("datarate_cmbbox");
            }
        }

        /// <summary>
        /// Selected frame rate; its text also drives the clock frequency shown as ClkFreqNum.
        /// </summary>
        public string framerate_cmbbox
        {
            get { return _framerate_cmbbox; }
            set
            {
                _framerate_cmbbox = value;
                ClkFreqNum = Convert.ToDouble((value.Split('k')[0])) * 1.024;
                _notifyGenViewPropertyChanged("framerate_cmbbox", value);
                _notifyPropertyChange("framerate_cmbbox");
                _notifyPropertyChange("ClkFreqNum");
                // Assigning ckdiv_cnt to itself runs again any setter logic it has, now with the
                // new ClkFreqNum. It has to come after ClkFreqNum is updated.
                ckdiv_cnt = ckdiv_cnt;
            }
        }

        public bool enblSpreadSpectrumFreq
        {
            get { return _enblSpreadSpectrumFreq; }
            set { _enblSpreadSpectrumFreq = value; }
        }

        public ObservableCollection<string> cmbSpreadSpectrumFreq
        {
            get { return _cmbSpreadSpectrumFreq; }
            set { _cmbSpreadSpectrumFreq = value; }
        }

        public string ssfreq_cmbbox
        {
            get { return _ssfreq_cmbbox; }
            set
            {
                _ssfreq_cmbbox = value;
                _notifyGenViewPropertyChanged("ssfreq_cmbbox", value);
            }
        }


        public bool enblOverrideSubNodeToggle
        {
            get { return _enblOverrideSubNodeToggle; }
            set { _enblOverrideSubNodeToggle = value; }
        }

        public bool chkOverrideSubNodeToggle
        {
            get { return _chkOverrideSubNodeToggle; }
            set { _chkOverrideSubNodeToggle = value; }
        }

        /// <summary>
        /// Backed by sindicatorPin and raises only the binding notification, not a general-view
        /// report.
        /// </summary>
        public bool indicatorPin
        {
            get { return sindicatorPin; }
            set
            {
                sindicatorPin = value;
                _notifyPropertyChange("indicatorPin");
            }
        }

        #endregion Condet_override

        #region PDM Setting

        /// <summary>
        /// Event declared for SIO combo box updates; it is not raised in the code shown.
        /// </summary>
        public event UpdateSIO UpdateSIOComboBox;

        /// <summary>
        /// Backed by _pdmNum. CntPdmPin sets it to Visible only when the pin count is exactly 1.
        /// </summary>
        public Visibility PdmVisibility
        {
            get { return _pdmNum; }
            set
            {
                _pdmNum = value;
                _notifyPropertyChange("PdmVisibility");
            }
        }


        /// <summary>
        /// updateSIOComboxes runs before the enable flags change, so it sees the new _pdm0 but the
        /// old section flags. This setter never changes _pdm1; it only sets the flags and the SIO
        /// check states.
        /// </summary>
        public bool pdm0
        {
            get { return _pdm0; }
            set
            {
                _pdm0 = value;
                updateSIOComboxes();
                if (_pdm0)
                {
                    _notifyGenViewPropertyChanged("pdm0", "True");
                    // PDM0 selected: slot 1 is disabled, the PDM section is enabled and PDM0 is
                    // marked on SIO0. When deselected the opposite holds, with PDM1 marked on
                    // SIO1. The general PDM section is enabled in both cases.
                    enblPdmSlots1 = false;
                    enblGenPDMSection = true;
                    enblPDMSection = true;
                    chkPDM0onSIO0 = true;
                    chkPDM1onSIO1 = false;
                }
                else
                {
                    _notifyGenViewPropertyChanged("pdm0", "False");
                    enblPdmSlots1 = true;
                    enblGenPDMSection = true;
                    enblPDMSection = false;
                    chkPDM0onSIO0 = false;
                    chkPDM1onSIO1 = true;
                }

                _notifyPropertyChange("pdm0");
            }
        }

        /// <summary>
        /// Mirror of pdm0: selecting PDM1 enables slot 1, disables the PDM section and marks PDM1
        /// on SIO1; deselecting it reverses this. _pdm0 is not touched.
        /// </summary>
        public bool pdm1
        {
            get { return _pdm1; }
            set
            {
                _pdm1 = value;
                updateSIOComboxes();
                if (_pdm1)
                {
                    _notifyGenViewPropertyChanged("pdm1", "True");
                    enblPdmSlots1 = true;
                    enblPDMSection = false;
                    enblGenPDMSection = true;
                    chkPDM1onSIO1 = true;
                    chkPDM0onSIO0 = false;
                }
                else
                {
                    _notifyGenViewPropertyChanged("pdm1", "False");
                    enblPdmSlots1 = false;
                    enblPDMSection = true;
                    enblGenPDMSection = true;
                    chkPDM1onSIO1 = false;
                    chkPDM0onSIO0 = true;
                }

                _notifyPropertyChange("pdm1");
            }
        }

        /// <summary>
        /// Every change runs ValidatePDMPins before notifying, as CntTxPin and CntPdmPin do. No
        /// check against CntRxPinMin or CntRxPinMax is made here.
        /// </summary>
        public uint CntRxPin
        {
            get { return _cntRxPin; }
            set
            {
                _cntRxPin = value;
                ValidatePDMPins();
                _notifyPropertyChange("CntRxPin");
            }
        }


        public uint CntRxPinMin
        {
            get { return _cntRxPinMin; }
            set { _cntRxPinMin = value; }
        }

        public uint CntRxPinMax
        {
            get { return _cntRxPinMax; }
            set { _cntRxPinMax = value; }
        }

        public uint CntTxPin
        {
            get { return _cntTxPin; }
            set
            {
                _cntTxPin = value;
                ValidatePDMPins();
                _notifyPropertyChange("CntTxPin");
            }
        }

        public uint CntTxPinMin
        {
            get { return _cntTxPinMin; }
            set { _cntTxPinMin = value; }
        }

        public uint CntTxPinMax
        {
            get { return _cntTxPinMax; }
            set { _cntTxPinMax = value; }
        }

        /// <summary>
        /// Number of PDM pins. It shows the PDM controls only when the count is 1, then sets the
        /// section flags from the current pdm0/pdm1 choice and the count.
        /// </summary>
        public uint CntPdmPin
        {
            get { return _cntPdmPin; }
            set
            {
                _cntPdmPin = value;
                if (_cntPdmPin == 1)
                    PdmVisibility = Visibility.Visible;
                else
                    PdmVisibility = Visibility.Hidden;
                // When either PDM is selected, the flags are first set from that choice, with pdm0
                // taking priority. The count checks below can still override them.
                if (_pdm0 || _pdm1)
                {
                    if (_pdm0)
                    {
                        enblPDMSection = true;
                        enblPdmSlots1 = false;
                    }
                    else
                    {
                        enblPdmSlots1 = true;
                        enblPDMSection = false;
                    }

                    enblGenPDMSection = true;
                }

                // A count of 0 disables every PDM section and a count of 2 enables all of them,
                // whatever pdm0/pdm1 say.
                if (_cntPdmPin == 0)
                {
                    enblPDMSection = false;
                    enblGenPDMSection = false;
                    enblPdmSlots1 = false;
                }
                else if (_cntPdmPin == 2)
                {
                    enblPDMSection = true;
                    enblGenPDMSection = true;
                    enblPdmSlots1 = true;
                }
                else
                {
                    // For any other count, including 1, assigning pdm0 and pdm1 to themselves runs
                    // both setters again. The pdm1 setter runs last, so where the two disagree its
                    // flags win: with both false the result is enblPDMSection true, enblPdmSlots1
                    // false and chkPDM0onSIO0 true.
                    pdm0 = pdm0;
                    pdm1 = pdm1;
                }

                // Pins are checked only after the section flags are settled.
                ValidatePDMPins();
                _notifyPropertyChange("CntPdmPin");
            }
        }

        public uint CntPdmPinMin
        {
            get { return _cntPdmPinMin; }
            set { _cntPdmPinMin = value; }
        }

        public uint CntPdmPinMax
        {
            get { return _cntPdmPinMax; }
            set { _cntPdmPinMax = value; }
        }

        /// <summary>
        /// Has effect only while SIO2 is assigned SSMode1 or SSMode2: then true switches it to
        /// SSMode2 and enables SS1 on SIO2, and false switches it to SSMode1 and disables it. For
        /// any other SIO2 assignment only the field changes, but the binding notification is raised
        /// in every case.
        /// </summary>
        public bool chkSSonSIO2
        {
            get { return _chkSSonSIO2; }
            set
            {
                _chkSSonSIO2 = value;

                if (SIO2assign_cmbbox == "SSMode1" || SIO2assign_cmbbox == "SSMode2")
                {
                    var value1 = _chkSSonSIO2 ? "True" : "False";
                    SIO2assign_cmbbox = _chkSSonSIO2 ? "SSMode2" : "SSMode1";
                    EnblSS1onSIO2 = _chkSSonSIO2 ? true : false;
                    _notifyGenViewPropertyChanged("chkSSonSIO2", value1);
                }

                _notifyPropertyChange("chkSSonSIO2");
            }
        }

        /// <summary>
        /// Property name and backing field name differ (chkApplyToNodes / _chkApplytoAllNodes), and
        /// there is no change notification.
        /// </summary>
        public bool chkApplyToNodes
        {
            get { return _chkApplytoAllNodes; }
            set { _chkApplytoAllNodes = value; }
        }

        #endregion

        #region Assignment Tab

        #region GPIO ON and Comboxes

        public bool enblgpioon
        {
            get { return benblgpioon; }
            set { benblgpioon = value; }
        }

        /// <summary>
        /// AD2430 and AD2438 parts get their own option list. With NodeProp null, or for any other
        /// part, _cmbgpioon is returned.
        /// </summary>
        public ObservableCollection<string> cmbgpioon
        {
            get
            {
                if (NodeProp == null)
                    return _cmbgpioon;
                if ((NodeProp.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430 ||
                     NodeProp.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2438))
                {
                    return _cmbgpioon2430_38;
                }

                return _cmbgpioon;
            }
            // The setter always writes _cmbgpioon, so it never replaces the AD2430/AD2438 list
            // that the getter returns for those parts.
            set
            {
                _cmbgpioon = value;
                _notifyPropertyChange("cmbgpioon");
            }
        }

        /// <summary>
        /// As with cmbgpioon, the selection is read from a separate field for AD2430/AD2438 parts.
        /// </summary>
        public string gpioon_cmbbox
        {
            get
            {
                if (NodeProp == null)
                {
                    return sItemgpioon;
                }

                if ((NodeProp.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430 ||
                     NodeProp.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2438))
                {
                    return sItemgpioon2430_38;
                }

                return sItemgpioon;
            }
            set
            {
                // sItemgpioon is written first in every case, so even for AD2430/AD2438 parts both
                // selection fields end up holding the value.
                sItemgpioon = value;
                // With NodeProp null only sItemgpioon is stored and ComboBoxOnClick is not called.
                // Otherwise ComboBoxOnClick gets the value, plus true for AD2430/AD2438 and false
                // for other parts.
                if (NodeProp != null)
                {
                    if (NodeProp.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430 ||
                        NodeProp.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2438)
                    {
                        sItemgpioon2430_38 = value;
                        ComboBoxOnClick(sItemgpioon2430_38, true);
                    }
                    else
                    {
                        sItemgpioon = value;
                        ComboBoxOnClick(sItemgpioon, false);
                    }
                }

                _notifyPropertyChange("gpioon_cmbbox");
            }
        }

        #endregion GPIO ON and Comboxes

        #region GPIO-0 Comboxes

        #region DTX1 Enable and Comboxes

        /// <summary>
        /// "DTx1En" turns Tx1En on and assigns DTx1/IO4 to AssForReptTdmDefClkDtx1. When the
        /// content equals AssForReptTdmDefClkDtx1, Tx1En is set from whether DTx1/IO4 already holds
        /// that value. Any other content is only stored.
        /// </summary>
        public string RxOnTx1_Content
        {
            get { return _rxOnTx1_content; }
            set
            {
                _rxOnTx1_content = value;

                if (_rxOnTx1_content == "DTx1En")
                {
                    Tx1En_chkbox = true;
                    DTx1IO4assign_cmbbox = AssForReptTdmDefClkDtx1;
                }
                else if (_rxOnTx1_content == AssForReptTdmDefClkDtx1)
                {
                    if (sItemDTx1IO4assign != AssForReptTdmDefClkDtx1)
                    {
                        Tx1En_chkbox = false;
                    }
                    else
                    {
                        Tx1En_chkbox = true;
                    }
                }

                _notifyPropertyChange("RxOnTx1_Content");
            }
        }

        #endregion

        #region GPIO0 Enable and Comboxes

        /// <summary>
        /// Choosing "None" switches GPIO0 to the child list, selects "None" and disables it. Any
        /// other choice enables GPIO0 with the parent list and takes its selection from
        /// UpdateGPIOTab(0).
        /// </summary>
        public string IO0assign_cmbbox
        {
            get { return sItemIO0assign; }
            set
            {
                sItemIO0assign = value;
                if (sItemIO0assign == "None")
                {
                    cmbgpio0 = _cmbgpio0_child;
                    sItemgpio0_cmbbox = "None";
                    enblgpio0 = false;
                }
                else
                {
                    enblgpio0 = true;
                    cmbgpio0 = _cmbgpio0_parent;
                    sItemgpio0_cmbbox = UpdateGPIOTab(0);
                }

                // AssignInfo is updated through the getter, so it holds the value just stored, and
                // then the whole AssignInfo is passed with the assign-tab notification.
                AssignInfo.IO0assign = IO0assign_cmbbox;
                _notifyAssignTabChanged("IO0assign_cmbbox", AssignInfo);
                _notifyPropertyChange("IO0assign_cmbbox");
            }
        }

        #endregion

        #endregion GPIO-0 Comboxes

        #region GPIO-1 Comboboxes

        #region SSModes for BJT and CLKENWrapper

        /// <summary>
        /// Set to true by ADR1IO1assign_cmbbox before the GPIO1 controls change, for the two
        /// wrapper/enhanced modes. It is never reset to false in this code.
        /// </summary>
        public bool sentfromassign1
        {
            get { return _sentfromassign1; }
            set
            {
                _sentfromassign1 = value;
                _notifyPropertyChange("sentfromassign1");
            }
        }

        /// <summary>
        /// Only "CLKENWrapperMode1WithREV" and "EnhanceSSModeWithClkWrp" reconfigure GPIO1. The
        /// wrapper mode fixes GPIO1 to that value on the parent list, disables it and checks CLK1
        /// enable. The enhanced mode enables GPIO1 on the child list, fills it from
        /// UpdateGPIOTab(1) and clears CLK1 enable.
        /// </summary>
        public string ADR1IO1assign_cmbbox
        {
            get { return sItemADR1IO1assign; }
            set
            {
                if (value == "CLKENWrapperMode1WithREV" || value == "EnhanceSSModeWithClkWrp")
                {
                    sItemADR1IO1assign = value;
                    sentfromassign1 = true;
                    if (sItemADR1IO1assign == "CLKENWrapperMode1WithREV")
                    {
                        clk1enwrapper_chkbox = true;
                        cmbgpio1 = _cmbgpio1_parent;
                        sItemgpio1_cmbbox = "CLKENWrapperMode1WithREV";
                        enblgpio1 = false;
                        clk1en_chkbox = true;
                    }
                    else
                    {
                        clk1enwrapper_chkbox = false;
                        enblgpio1 = true;
                        cmbgpio1 = _cmbgpio1_child;
                        sItemgpio1_cmbbox = UpdateGPIOTab(1);
                        clk1en_chkbox = false;
                    }
                }
                else
                {
                    // Any other value, null stored as "", only clears CLK1 enable. GPIO1 and
                    // sentfromassign1 are left as they were.
                    sItemADR1IO1assign = value??"";
                    clk1en_chkbox = false;
                }

                _notifyPropertyChange("ADR1IO1assign_cmbbox");
            }
        }

        #endregion SSModes for BJT and CLKENWrapper


        #region SSModes for EnhanceMode

        /// <summary>
        /// Flag with a binding notification for the enhanced SS mode; no code here sets or reads
        /// it.
        /// </summary>
        public bool sentfromassign2
        {
            get { return _sentfromassign2; }
            set
            {
                _sentfromassign2 = value;
                _notifyPropertyChange("sentfromassign2");
            }
        }
        #endregion SSModes for EnhanceMode

        #endregion GPIO-1 Comboboxes

        #endregion Assignment Tab
        #endregion Properties
    }
}
