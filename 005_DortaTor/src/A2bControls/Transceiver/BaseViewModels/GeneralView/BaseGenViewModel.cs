/*
 * Holds the state behind a general settings view for a transceiver node as a large set of private
 * fields. The fields are unsigned integers, booleans, text values, Visibility values and
 * ObservableCollection<string> option lists, most of them paired with a string for the selected
 * entry. Four public properties expose bool fields under different names. Two of those setters
 * store the new value and then pass a fixed category and subcategory pair, chosen by whether the
 * value is true or false, to _notifyGenViewPropertyChanged. The other two only read and write
 * their field and raise no change notification.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension.TrxInfo;
using DortaTor.Plugins.Transceivers.A2BTransceivers;
using System.Windows.Threading;

namespace A2bControls.Transceiver.BaseViewModels.GeneralView
{
    public partial class BaseGenViewModel : INotifyPropertyChanged
    {
        #region Private properties

        /// <summary>
        /// Unsigned integer settings kept as raw uint values, so anything assigned here is taken
        /// whole, with no range check at the field level. _pwmoenPinMak and _pwmoenPinMak2 are
        /// separate fields and are not kept in step with each other.
        /// </summary>
        private uint _pwmControl;
        private uint _pwmControl2;
        private uint _pwmControl3;
        private uint _pwmPolarity;
        private uint _pwmoen;
        private uint _pwmoenPinMak;
        private uint _pwmoenPinMak2;
        private uint _pwmInverter;
        private uint _pwmAlternateMode;
        /// <summary>
        /// The bool fields from here on each hold one on/off state. Several of them are read and
        /// written only through the decorator properties below under names unrelated to their own.
        /// </summary>
        private bool _selEdge;
        private bool _adcatbusEn;
        private bool _adcatbusdly;
        private bool _saturateToggle;
        private bool _intrToggle;
        private uint _pinmask0;
        private uint _pinmask1;
        private uint _pinmask2;
        private bool _pinmask0Toggle;
        private bool _blendEnable;
        private bool _txToggle;
        private bool _sinewaveToggle;
        private bool _ampINvert;
        private bool _pinmask1Toggle;
        private bool _pinmask2Toggle;
        private bool _pwmOutToggle;
        private bool _pwmMaskToggle;
        /// <summary>
        /// Like the other pin groups below, this pairs an option list with a separately held
        /// selected string. Nothing at field level ties the selection to an entry that is actually
        /// in the list, so after the list is replaced the selected string may name an item that no
        /// longer exists.
        /// </summary>
        private ObservableCollection<string> _PWMOutPin;
        private string _selectedPWMOutPin;
        private bool _pwmen;
        private ObservableCollection<string> _frameCntRstClkPin;
        private string _selectedFrameCntRstClkPin;
        private bool _enlng;
        private bool _nonDisrupt;
        private bool _tslotToggle;
        private bool _frameCntRstMask;
        private bool _frameCntRstEdgeSel;
        private bool _schedLoad;
        private bool _contPerRead;
        private bool _schedRollOver;
        private bool _schedOneShot;
        private bool _schedTrigMask;
        private bool _schedEdgeSel;
        private ObservableCollection<string> _scheduleEnPin;
        private string _selectedScheduleEnPin;
        private bool _schedEnMask;
        private ObservableCollection<string> _pairiden_pin;
        private string _selectedpairiden_pin;
        private bool _pairidenMask;
        private ObservableCollection<string> _sigGenClkPin;
        private string _selectedsigGenClkPin;
        private bool _sigGenClkMask;
        private bool _sigGenClkEdgeSel;
        private string _scheddwnperiod;
        private ObservableCollection<string> _sigGenOutPin;
        private string _selectedSigGenOutPin;
        private ObservableCollection<string> _sigGenTrigPin;
        private string _selectedSigGenTrigPin;
        /// <summary>
        /// Table of assignment rows, kept alongside _assignEnable and _assignChanged. As an
        /// ObservableCollection it reports adding and removing rows, but changes inside a row are
        /// reported only if AssignTable reports them itself.
        /// </summary>
        private ObservableCollection<AssignTable> _dgeneralAssign;
        private bool _assignEnable;
        private bool _assignChanged;
        /// <summary>
        /// Public fields rather than properties. WPF data binding paths resolve properties only, so
        /// these cannot be bound directly, and assigning them raises no change notification.
        /// </summary>
        public FunctionAssignHelper Assignhelper;
        public List<FuncAssign> PinAssignStatic;
        public ObservableCollection<string> GpioOnSPI;
        public ObservableCollection<string> GpioOnI2CRx;
        public ObservableCollection<string> GpioOnI2CTx;
        public ObservableCollection<string> GPIO4OnADR1;
        public ObservableCollection<string> GPIO4OnSIO4;
        /// <summary>
        /// Collection of collections. Changes to an inner list are reported only through that inner
        /// collection's own CollectionChanged, not through the outer one.
        /// </summary>
        public ObservableCollection<ObservableCollection<string>> GpioSuperSet;
        /// <summary>
        /// Held privately as the node whose settings the view model currently reflects, together
        /// with _partName, _nodeType and _nodeName further down.
        /// </summary>
        private NodeProp activeNode;
        public bool sindicatorPin;
        /// <summary>
        /// Public although it carries an underscore prefix. Writing it directly bypasses any
        /// property notification.
        /// </summary>
        public Visibility _pdmNum;
        private bool _Sawltooth;
        private bool _PDMsettings;
        private UpdateSIO _si;
        public bool benblgpioon;
        /// <summary>
        /// The gpioon option lists come in plain and _2430_38 variants, each with its own assign
        /// list and public selected string, so a change to one variant does not update the other.
        /// </summary>
        private ObservableCollection<string> _gpioon;
        private ObservableCollection<string> _assigngpioOn;
        public string sItemgpioon;
        public string sItemgpioon2430_38;
        private string _Selectedgpioon;
        private ObservableCollection<string> _assigngpioOn2430_38;
        private ObservableCollection<string> _gpioon2430_38;
        /// <summary>
        /// GPIO 0 through 6 each get a public selected string, a private _assignGpio list and a
        /// private _listgpio list. Only GPIO 0 and 1 also have an enable flag (_enblg0, _enblg1).
        /// </summary>
        public string sItemIO0assign;
        private bool _enblg0;
        private ObservableCollection<string> _assignGpio0;
        private ObservableCollection<string> _listgpio0;
        public string sItemADR1IO1assign;
        private bool _enblg1;
        private ObservableCollection<string> _assignGpio1;
        private ObservableCollection<string> _listgpio1;
        public string sItemADR2IO2assign;
        private ObservableCollection<string> _assignGpio2;
        private ObservableCollection<string> _listgpio2;
        public string sItemDTx0IO3assign;
        private ObservableCollection<string> _assignGpio3;
        private ObservableCollection<string> _listgpio3;
        public string sItemDTx1IO4assign;
        private ObservableCollection<string> _assignGpio4;
        private ObservableCollection<string> _listgpio4;
        public string sItemDRx0IO5assign;
        private ObservableCollection<string> _assignGpio5;
        private ObservableCollection<string> _listgpio5;
        public string sItemDRx1IO6assign;
        private ObservableCollection<string> _assignGpio6;
        private ObservableCollection<string> _listgpio6;
        /// <summary>
        /// GPIO 7 has two distinct selected strings, this one and sItemgpio7assign further down,
        /// next to _assignGpio7. They are separate fields and are not synchronised.
        /// </summary>
        public string sItemIO7assign;
        private bool _enblSsButton;
        private bool _enblRst;
        private UpdateSSCmbBox _sscb;
        /// <summary>
        /// SIO0 and SIO1 each have only an assign list and a selected string. From SIO2 on, each
        /// pin also carries alternative option sets.
        /// </summary>
        private ObservableCollection<string> _assignSIO0;
        public string sItemSIO0assign;
        private ObservableCollection<string> _assignSIO1;
        public string sItemSIO1assign;
        /// <summary>
        /// SIO2, SIO3, SIO4, ADR1 and ADR2 each have two public option collections, suffixed _243x
        /// and _2430_38, plus a private _list field, a private _assign field and a public selected
        /// string. The public collections can be replaced by any holder of the view model without
        /// notification.
        /// </summary>
        public ObservableCollection<string> sItemSIO2_243x;
        public ObservableCollection<string> sItemSIO2_2430_38;
        private ObservableCollection<string> _listSIO2;
        private ObservableCollection<string> _assignSIO2;
        public string sItemSIO2assign;
        private bool _I2Ccntrl;
        private bool _I2SCntrl;
        public ObservableCollection<string> sItemSIO3_243x;
        public ObservableCollection<string> sItemSIO3_2430_38;
        private ObservableCollection<string> _listSIO3;
        private ObservableCollection<string> _assignSIO3;
        public string sItemSIO3assign;
        private bool _rxIntrB0;
        private bool _txIntrB0;
        public ObservableCollection<string> sItemSIO4_243x;
        public ObservableCollection<string> sItemSIO4_2430_38;
        private ObservableCollection<string> _listSIO4;
        private ObservableCollection<string> _assignSIO4;
        public string sItemSIO4assign;
        private bool _pdmcntrl;
        private bool _pcmcntrl;
        private ObservableCollection<string> _assignGpio7;
        public string sItemgpio7assign;
        /// <summary>
        /// I2C and SPI signal choices each pair an option list with a public selected string. The
        /// public strings can change without any property notification.
        /// </summary>
        private ObservableCollection<string> _SDA;
        public string sItemSDA;
        private ObservableCollection<string> _SCL;
        public string sItemSCL;
        private ObservableCollection<string> _listSPI;
        private ObservableCollection<string> _MISO;
        public string sItemMISO;
        private ObservableCollection<string> _MOSI;
        public string sItemMOSI;
        private ObservableCollection<string> _SCK;
        public string sItemSCK;
        public ObservableCollection<string> sItemADR1_243x;
        public ObservableCollection<string> sItemADR1_2430_38;
        private ObservableCollection<string> _listADR1;
        private ObservableCollection<string> _assignADR1;
        public string sItemADR1;
        public ObservableCollection<string> sItemADR2_243x;
        public ObservableCollection<string> sItemADR2_2430_38;
        private ObservableCollection<string> _listADR2;
        private ObservableCollection<string> _assignADR2;
        public string sItemADR2;
        private bool _tdmcntrl;
        private AssignTabInfo _atif;
        /// <summary>
        /// Two lists of part-number values held as public fields. Callers can add to or clear them
        /// in place, and every reference to the same list sees the change.
        /// </summary>
        public List<ADI_A2B_PART_NUM_TYPE> ad242xTrxList;
        public List<ADI_A2B_PART_NUM_TYPE> ad232xTrxList;
        /// <summary>
        /// Option lists with no paired selected string at field level.
        /// </summary>
        private ObservableCollection<string> _entCl;
        private ObservableCollection<string> _invCl;
        private ObservableCollection<string> _peselCl;
        private ObservableCollection<string> _tdEdSelCl;
        private ObservableCollection<string> _extOutCl;
        private ObservableCollection<string> _sweepOverOutCl;
        private ObservableCollection<string> _prescaleCl;
        private ObservableCollection<string> _sweepStepSizeCl;
        /// <summary>
        /// Blend settings mix unsigned values with _BlendPeriod, which is kept as text rather than
        /// a number.
        /// </summary>
        private uint _BlendMode;
        private uint _BlendInter;
        private uint _BlendMagPhase;
        private string _BlendPeriod;
        private bool _randon;
        private bool _granton;
        private bool _louton;
        private bool _loutanon;
        private bool _loutbnon;
        private bool _enOffset;
        private bool _micBias;
        private bool _adcPowerDown;
        /// <summary>
        /// The only double-typed field. Every other numeric setting here is a uint or an int.
        /// </summary>
        private double _adc_cfg_Freq;
        private uint _gmax;
        private uint _gmin;
        private uint _mask;
        private bool _extSchedTrig;
        private bool _droutb;
        private bool _droutan;
        private bool _droutbn;
        private bool _cloutn;
        private bool _cloutab;
        private bool _cloutbb;
        private bool _adcBypass;
        private bool _adc_clipToge;
        private bool _adc_mutestatus;
        private bool _adc_clipstick;
        private bool _adc_rectenable;
        private bool _adc_lookaheaden;
        private bool _adc_saturateToggle;
        private bool _adc_intrToggle;
        /// <summary>
        /// Transmit frame and data pin choices follow the list-plus-selected-string pattern, one
        /// pair per signal.
        /// </summary>
        private ObservableCollection<string> _txfs;
        private string _selectedtxfs;
        private ObservableCollection<string> _txbd1;
        private string _selectedtxbd1;
        private ObservableCollection<string> _txbd2;
        private string _selectedtxbd2;
        private ObservableCollection<string> _txbd3;
        private string _selectedtxbd3;
        private ObservableCollection<string> _txbd4;
        private string _selectedtxbd4;
        private ObservableCollection<string> _txbclkPin;
        private string _selectedtxbclkPin;
        private bool _adc_pinmaskToggle;
        private bool _adc_broadcastPPR;
        private bool _peout;
        private bool _extGenSychTrig;
        private ObservableCollection<string> _PWMMask;
        private string _selectedPWMMask;
        /// <summary>
        /// Rows of PWM settings. Row-level edits are reported only if PWMTable reports them itself.
        /// </summary>
        private ObservableCollection<PWMTable> _pwmTable;
        private ObservableCollection<string> _ReadWord;
        private ObservableCollection<string> _BlendGPIO;
        private ObservableCollection<string> _lrckpolmask;
        private ObservableCollection<string> _bclkpolmask;
        private string _rWord;
        private string _selectedBlendGPIO;
        private string _selectedlrckpolmask;
        private bool _tdmEn;
        private ObservableCollection<string> _txfsAes11;
        private ObservableCollection<string> _txclkpolmask;
        private string _selectedtxclkpolmask;
        private bool _txclkpolEnable;
        private ObservableCollection<string> _featsselmask;
        private string _selectedfeatsselmask;
        private bool _featsselEnable;
        private ObservableCollection<string> _pdmClkPin;
        private string _selectedPdmClkPin;
        private bool _sckTgl0;
        private bool _sckTgl1;
        private bool _tzCntrlSel;
        private bool _revBitOrder;
        private bool _halfClkMode;
        private bool _enblSDR;
        private bool _enblSpdif;
        private bool _enblmsDevice;
        private bool _pdmtrigen;
        private bool _pwmCntrlDecoratorTab;
        private bool _masterSrcSel;
        private bool _enblBclk;
        private bool _enblBclkAudioProf;
        private bool _enblAudioProfiles;
        private bool _enblAdcAudioProf;
        private bool _enblAdcMStartUp;
        private bool _enblAdcMSlotNum;
        private bool _enblAdcMCntrl;
        private bool _enblRsgPer;
        private bool _enblRsgAdcPer;
        private bool _enblAdcSlotNum;
        private bool _enblAdcInv;
        private ObservableCollection<string> _blendTrigPin;
        private string _selectedBlendTrigPin;
        private bool _blendTrigMask;
        private ObservableCollection<string> _modTriggerPin;
        private string _selectedModTriggerPin;
        private bool _modTriggerMask;
        private ObservableCollection<string> _adcTriggerPin;
        private string _selectedAdcTriggerPin;
        private bool _adcTriggerMask;
        private ObservableCollection<string> _adcGpioTrigPin;
        private string _selectedAdcGpioTrigPin;
        private bool _adcGpioTrigMask;
        private ObservableCollection<string> _pdmTrigPin;
        private string _selectedPdmTrigPin;
        /// <summary>
        /// ADC-related enable flags, each an independent bool with no relation to the others
        /// enforced at field level.
        /// </summary>
        private bool _enblAdcAudioPro;
        private bool _enblAdcSweepStepSize;
        private bool _enblAdcBlendStep;
        private bool _enblAdcPeDuration;
        private bool _enblAdcModTrigger;
        private bool _enblAdcPwr;
        private bool _enblAdcChOffset;
        private bool _enblAdcMicBias;
        private bool _enblAdcDrOutDly;
        private bool _enblAdcCloutDly;
        private bool _enblAdcCoutDly;
        private bool _enblAdcclipToggle;
        private bool _enblAdclookAhead;
        private bool _enblClockInv;
        private bool _enbltxClkInv;
        private bool _enbladcfsInv;
        private bool _enblamptest;
        private bool _enblmuteramp;
        private bool _mutStayLow;
        private bool _enblfsDetectAndClassD;
        private bool _enblSOFDetectAndFDX;
        private bool _enblgenProfileOneRadio;
        private bool _enblgenProfileFiveRadio;
        private bool _enbldatagenNon;
        private bool _enbldataGenOnly;
        private bool _enbldatagenIncAll;
        private bool _enbldatagenIncNone;
        private bool _enblintrPin0;
        private bool _enblintrPin1;
        private bool _enblsigGen;
        private bool _enblsigGenDiff;
        /// <summary>
        /// Distinct from _ampINvert above, which differs only in letter case. enblDataOutToggle
        /// reads and writes _ampINvert, not this field.
        /// </summary>
        private bool _ampInvert;
        private uint _peoutypical;
        private uint _peoutmin;
        private uint _peoutmax;
        private uint _sweepOverout;
        private uint _sweepStepSize;
        /// <summary>
        /// The prescale values use different types: _prescale is a uint, _prescaleAnalog and
        /// _prescaleDigital are ints, and _prescale2Analog further down is a string.
        /// </summary>
        private uint _prescale;
        private int _prescaleAnalog;
        private int _prescaleDigital;
        private int _blendGPIOStep;
        /// <summary>
        /// The generator period and ratio (_pingenratio) are held as text, so the fields place no
        /// numeric bounds on them.
        /// </summary>
        private string _pingenperiod;
        private bool _pingenEnable;
        private ObservableCollection<string> _pingenPin;
        private string _selectedPingenPin;
        private bool _pingenInvert;
        private bool _pingenMask;
        private bool _pingenSync;
        private bool _pingenDiff;
        private bool _pingenExtTrig;
        private ObservableCollection<string> _modClkPin;
        private string _selectedModClkPin;
        private bool _modClkMask;
        private ObservableCollection<string> _modClk2Pin;
        private string _selectedModClk2Pin;
        private bool _modClk2Mask;
        private bool _modClkInvert;
        private bool _modClk2Invert;
        private bool _modClkEnable;
        private ObservableCollection<string> _extOutPin;
        private string _selectedExtOutPin;
        private bool _extOutMask;
        private ObservableCollection<string> _peOutPin;
        private string _selectedPeOutPin;
        private bool _peOutMask;
        private bool _peOutInvert;
        private bool _peOutEnable;
        private string _pingenratio;
        private bool _sweepEnable;
        private ObservableCollection<string> _sweepPin;
        private string _selectedSweepPin;
        private bool _sweepMask;
        private ObservableCollection<string> _prescalePin;
        private string _selectedPrescalePin;
        private bool _prescaleMask;
        private bool _prescaleInvert;
        private bool _prescaleEnable;
        private string _prescale2Analog;
        private bool _pdmEnable;
        private bool _pdmInvert;
        private bool _pdmClkInvert;
        private bool _pdmStereo;
        private bool _pdmHighPass;
        private bool _pdmRateSel;
        private int _pdmclksel;
        private string _pdmRate;
        /// <summary>
        /// Twenty slots, numbered 0 to 19, each have an enable flag, an invert flag and a value
        /// held as text. That makes 60 fields with no shared collection, so code that works across
        /// all slots must name each one.
        /// </summary>
        private bool _slot0Enable;
        private bool _slot0Invert;
        private string _slot0Value;
        private bool _slot1Enable;
        private bool _slot1Invert;
        private string _slot1Value;
        private bool _slot2Enable;
        private bool _slot2Invert;
        private string _slot2Value;
        private bool _slot3Enable;
        private bool _slot3Invert;
        private string _slot3Value;
        private bool _slot4Enable;
        private bool _slot4Invert;
        private string _slot4Value;
        private bool _slot5Enable;
        private bool _slot5Invert;
        private string _slot5Value;
        private bool _slot6Enable;
        private bool _slot6Invert;
        private string _slot6Value;
        private bool _slot7Enable;
        private bool _slot7Invert;
        private string _slot7Value;
        private bool _slot8Enable;
        private bool _slot8Invert;
        private string _slot8Value;
        private bool _slot9Enable;
        private bool _slot9Invert;
        private string _slot9Value;
        private bool _slot10Enable;
        private bool _slot10Invert;
        private string _slot10Value;
        private bool _slot11Enable;
        private bool _slot11Invert;
        private string _slot11Value;
        private bool _slot12Enable;
        private bool _slot12Invert;
        private string _slot12Value;
        private bool _slot13Enable;
        private bool _slot13Invert;
        private string _slot13Value;
        private bool _slot14Enable;
        private bool _slot14Invert;
        private string _slot14Value;
        private bool _slot15Enable;
        private bool _slot15Invert;
        private string _slot15Value;
        private bool _slot16Enable;
        private bool _slot16Invert;
        private string _slot16Value;
        private bool _slot17Enable;
        private bool _slot17Invert;
        private string _slot17Value;
        private bool _slot18Enable;
        private bool _slot18Invert;
        private string _slot18Value;
        private bool _slot19Enable;
        private bool _slot19Invert;
        private string _slot19Value;
        /// <summary>
        /// Clock polarity and edge choices come as bool pairs, with matching string and Visibility
        /// fields declared separately further down.
        /// </summary>
        private bool _bclkInvert;
        private bool _bclkFallEdge;
        private bool _adcBclkInvert;
        private bool _adcBclkFallEdge;
        private bool _adcFspInvert;
        private bool _adcFsyncWdSel;
        private bool _txbclkInvert;
        private bool _txbclkFallEdge;
        private string _bclk;
        private string _bclkFall;
        private ObservableCollection<string> _adcBclkList;
        private ObservableCollection<string> _adcFspList;
        private ObservableCollection<string> _adcFsyncWdList;
        private Visibility _bclkVisibility;
        private Visibility _adcBclkVisibility;
        private Visibility _adcFspVisibility;
        private Visibility _adcFsyncWdVisibility;
        /// <summary>
        /// Data pins 0 to 6 each have enable, selected pin, invert, mask and edge fields. Only pin
        /// 0 adds an alternative list (_dataPin0AltList). Pins 0 to 5 carry two Visibility fields
        /// each, and pin 6 carries none.
        /// </summary>
        private bool _dataPin0Enable;
        private ObservableCollection<string> _dataPin0List;
        private ObservableCollection<string> _dataPin0AltList;
        private string _selectedDataPin0;
        private bool _dataPin0Invert;
        private bool _dataPin0Mask;
        private bool _dataPin0Edge;
        private Visibility _dataPin0Visibility;
        private Visibility _dataPin0MaskVisibility;
        private bool _dataPin1Enable;
        private ObservableCollection<string> _dataPin1List;
        private string _selectedDataPin1;
        private bool _dataPin1Invert;
        private bool _dataPin1Mask;
        private bool _dataPin1Edge;
        private Visibility _dataPin1Visibility;
        private Visibility _dataPin1MaskVisibility;
        private bool _dataPin2Enable;
        private ObservableCollection<string> _dataPin2List;
        private string _selectedDataPin2;
        private bool _dataPin2Invert;
        private bool _dataPin2Mask;
        private bool _dataPin2Edge;
        private Visibility _dataPin2Visibility;
        private Visibility _dataPin2MaskVisibility;
        private bool _dataPin3Enable;
        private ObservableCollection<string> _dataPin3List;
        private string _selectedDataPin3;
        private bool _dataPin3Invert;
        private bool _dataPin3Mask;
        private bool _dataPin3Edge;
        private Visibility _dataPin3Visibility;
        private Visibility _dataPin3MaskVisibility;
        private bool _dataPin4Enable;
        private ObservableCollection<string> _dataPin4List;
        private string _selectedDataPin4;
        private bool _dataPin4Invert;
        private bool _dataPin4Mask;
        private bool _dataPin4Edge;
        private Visibility _dataPin4Visibility;
        private Visibility _dataPin4MaskVisibility;
        private bool _dataPin5Enable;
        private ObservableCollection<string> _dataPin5List;
        private string _selectedDataPin5;
        private bool _dataPin5Invert;
        private bool _dataPin5Mask;
        private bool _dataPin5Edge;
        private Visibility _dataPin5Visibility;
        private Visibility _dataPin5MaskVisibility;
        private bool _dataPin6Enable;
        private ObservableCollection<string> _dataPin6List;
        private string _selectedDataPin6;
        private bool _dataPin6Invert;
        private bool _dataPin6Mask;
        private bool _dataPin6Edge;
        /// <summary>
        /// GPIO function flags kept beside a table of GPIOFuncTable rows. The four bools are
        /// independent, and nothing here stops, for example, changed being true while loaded is
        /// false.
        /// </summary>
        private bool _gpioFuncEnable;
        private bool _gpioFuncChanged;
        private bool _gpioFuncLoaded;
        private bool _gpioFuncLocked;
        private ObservableCollection<GPIOFuncTable> _gpioFuncTable;
        /// <summary>
        /// S/PDIF settings keep rate, channel and mode as text next to three separate enable flags.
        /// </summary>
        private bool _spdifEnable;
        private bool _spdifRxEnable;
        private bool _spdifTxEnable;
        private string _spdifRate;
        private string _spdifChannel;
        private string _spdifMode;
        private bool _msDeviceEnable;
        private string _msDeviceName;
        private bool _sdrEnable;
        private string _sdrMode;
        private bool _clkOutEnable;
        private string _clkOutDiv;
        private bool _clkOut2Enable;
        private string _clkOut2Div;
        private bool _tdmInvert;
        private bool _tdmMask;
        /// <summary>
        /// TDM slot choices, with slot size, offsets and slot number all kept as text.
        /// </summary>
        private ObservableCollection<string> _tdmSlots;
        private string _selectedTdmSlot;
        private bool _tdmAltMode;
        private bool _tdmEarly;
        private bool _tdmPacked;
        private bool _tdm16;
        private string _tdmSlotSize;
        private bool _rxOffsetEnable;
        private bool _txOffsetEnable;
        private string _rxOffset;
        private string _txOffset;
        private string _slotNum;
        private bool _rxEnable;
        private bool _txEnable;
        private bool _rxPolarity;
        private bool _txPolarity;
        private bool _rxInterleave;
        private bool _txInterleave;
        /// <summary>
        /// Sync mode option list with its selected string and a separate enable flag.
        /// </summary>
        private ObservableCollection<string> _syncModeList;
        private string _selectedSyncMode;
        private bool _syncEnable;
        /// <summary>
        /// More raw unsigned settings, covering trigger selects, rate halves and PWM period, duty
        /// and dead-time values. They are stored as given, with no check that duty values fit
        /// within the period.
        /// </summary>
        private uint _pwmIRenAdcGpioTrigSel1;
        private uint _pwmIRenAdcGpioTrigSel2;
        private uint _adcTsTrigal;
        private uint _generateRateHigh;
        private uint _generateRateLow;
        private uint _pwmPeriod;
        private uint _pwmDuty1;
        private uint _pwmDuty2;
        private uint _pwmDuty3;
        private uint _pwmDuty4;
        private uint _pwmDeadTime;
        private uint _pwmCount;
        /// <summary>
        /// Shared pin option list held beside a set of clock-related selections kept as text.
        /// </summary>
        private ObservableCollection<string> _pinList;
        private string _txbclk;
        private string _txbclkinv;
        private string _adcBclk;
        private string _adcBclkFall;
        private string _adcFsp;
        private string _adcFsyncWd;
        private string _modclk;
        private string _modclk2;
        /// <summary>
        /// Enable flags for whole feature groups, each a separate bool.
        /// </summary>
        private bool _enblPDM;
        private bool _enblTdm;
        private bool _enblSclk;
        private bool _enblAdc;
        private bool _enblpwmControl;
        private bool _enblpinval;
        private bool _enblpeStage;
        private bool _enblprescale;
        /// <summary>
        /// Private byte array. Because arrays are reference types, whoever supplies it keeps access
        /// to the same elements.
        /// </summary>
        private byte[] ID;
        private bool _readOnly;
        private bool _isLoaded;
        /// <summary>
        /// Public byte array field. Any holder of the view model can replace the array or overwrite
        /// its elements directly.
        /// </summary>
        public byte[] aGpioVal;
        private string _partName;
        private ADI_A2B_NODE_TYPE _nodeType;
        private string _nodeName;
        /// <summary>
        /// Section-level Visibility values. Because they are fields, setting them has no effect on
        /// a bound view unless a property exposing them raises a change.
        /// </summary>
        private Visibility _sdrVisibility;
        private Visibility _spdifVisibility;
        private Visibility _msDeviceVisibility;
        private Visibility _pwmVisibility;
        private Visibility _adcVisibility;
        #endregion

        #region Decorator properties for UI

        /// <summary>
        /// Pure pass-through to _blendEnable with no change notification. A binding on this name
        /// reads the new value only after PropertyChanged for it is raised by some other means.
        /// </summary>
        public bool enblEarlyClkToggle
        {
            get { return _blendEnable; }
            set { _blendEnable = value; }
        }

        /// <summary>
        /// Backed by _txToggle. Every set, including one that repeats the current value, calls
        /// _notifyGenViewPropertyChanged once, because there is no equality check.
        /// </summary>
        public bool eack_chkbox
        {
            get { return _txToggle; }
            set
            {
                // The field is stored before the notification so that anything the call triggers
                // reads the new value through the getter.
                _txToggle = value;
                // Both branches pass XcvrResetCategory, and only the subcategory differs. For
                // example, setting true sends XcvrResetSubCategory and setting false sends
                // XcvrNoResetSubCategory.
                if (_txToggle)
                {
                    _notifyGenViewPropertyChanged(GlobalStringConstants.XcvrResetCategory, GlobalStringConstants.XcvrResetSubCategory);
                }
                else
                {
                    _notifyGenViewPropertyChanged(GlobalStringConstants.XcvrResetCategory, GlobalStringConstants.XcvrNoResetSubCategory);
                }
            }
        }

        /// <summary>
        /// Backed by _sinewaveToggle. As with eack_chkbox, every set stores the value first and
        /// then makes exactly one notification call, even when the value does not change.
        /// </summary>
        public bool xcvrbinv_chkbox
        {
            get { return _sinewaveToggle; }
            set
            {
                _sinewaveToggle = value;
                // The category is TxRetryParityCategory in both cases. True selects
                // TxRetryParitySubCategory and false selects TxRetryParityNoSubCategory.
                if (_sinewaveToggle)
                {
                    _notifyGenViewPropertyChanged(GlobalStringConstants.TxRetryParityCategory, GlobalStringConstants.TxRetryParitySubCategory);
                }
                else
                {
                    _notifyGenViewPropertyChanged(GlobalStringConstants.TxRetryParityCategory, GlobalStringConstants.TxRetryParityNoSubCategory);
                }
            }
        }

        /// <summary>
        /// Plain get and set over _ampINvert with no notification, so bound controls are not
        /// refreshed when this is assigned from code.
        /// </summary>
        public bool enblDataOutToggle { get { return _ampINvert; } set { _ampINvert = value; } }

        #endregion
    }
}
