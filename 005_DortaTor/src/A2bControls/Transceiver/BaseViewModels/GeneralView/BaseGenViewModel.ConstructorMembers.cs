using DortaTor.A2b.A2bControlUtils;
using DortaTor.A2b.A2bControlUtils.TransceiverPropViewModels;
using DortaTor.A2bSdk.Api;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows;

namespace A2bControls.Transceiver.BaseViewModels.GeneralView
{
    /// <summary>
    /// The members the parameterless constructor (BaseGenViewModel.Constructor.cs) initialises and no other piece declares,
    /// each with the type its initial value gives it, as fields (the derived view models list their public
    /// properties by reflection to look up register fields, so these stay out of that list), and the methods the
    /// other pieces call and none declares.
    /// </summary>
    public partial class BaseGenViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Used by the derived views' constructors: the parameterless set-up, then the node type they pass.
        /// </summary>
        public BaseGenViewModel(ADI_A2B_NODE_TYPE type) : this()
        {
            _type = type;
        }

        public bool ACK_DSG_23xx;
        public string AD2428WVerInfo;
        public string AD2428WVerInfoCopy;
        public string AD242BSVerInfo;
        public string AD242BSVerInfoCopy;
        public int addUpdateNodeId;
        public int addUpdateNodeIdChosen;
        public DelegateCommand adi242DictionaryCmd;
        public bool adiEnabled;
        public bool AdiNodeMonitorDisplayVisibility;
        public bool AllowTwiSdoA2BData;
        public string APIInputStr;
        public string APIOutputStr;
        public bool AudioCheck;
        public string AuthorizeVendorIDStatus;
        public string AverageVBBVoltage;
        public string BusVoltageTh;
        public ObservableCollection<string> cableLengthList;
        public string cableLengthSelected;
        public string ChosenFs_DwnSlot;
        public string ChosenFs_DwnSlotCtrlSimulat;
        public bool DataCorruptionCheck;
        public ObservableCollection<string> decNoDetectTime;
        public string decNoDetTimeChosen;
        public bool DecouplingThreshold;
        public bool Disable5122FSupport;
        public bool Disable56HzFs;
        public bool DisableSlotProgramIdforDnUp;
        public List<int> DiscoverMasterNodeList;
        public DelegateCommand discoverSlaveCmd;
        public int discoverSlaveDefaultNum;
        public bool discoverTwoSlavesButtonIsVisible;
        public int DiscoveryIndex;
        public bool DownSlotSliderColorChanged;
        public bool DownSlotSliderColorChanged2;
        public bool DownstreamControl80bit;
        public int DownstreamControlLabelSliderNo;
        public string DwnSlotSliderBarColor;
        public int DwnSlotSliderMax;
        public int DwnSlotSliderMin;
        public int DwnSlotSliderWidth;
        public bool ErrorsCorrupedCheck;
        public bool EventsCorrupedCheck;
        public bool FaultLogDisplayVisibility;
        public bool FaultyNodeInformationDisplayVisibility;
        public string FileDescriptionsForeColor;
        public string FileDescriptionsPlaceHolder;
        public string FileDescriptionsTxt;
        public int goldenNodeChosen;
        public int goldenNodeId;
        public int GPIO5DriveVal;
        public ObservableCollection<GPIOFuncTable> GPIOConfigurations;
        public ObservableCollection<GPIOFuncTable> GPIOConfigurationsDeepCopy;
        public ObservableCollection<string> gpioOnModel;
        public ObservableCollection<string> gpioOnModelForSIO;
        public bool HasAuthorized;
        public bool hasDefault;
        public int iLim;
        public int IMonitorVoltageDropErrorFlag;
        public string Instances;
        public bool InverterFlagChecked;
        public bool IsReadyAPICallBack;
        public string IsShowOrHideA2BDataBase;
        public bool isVisibility;
        public bool ItemADR1;
        public bool ItemADR1IO1assign;
        public bool ItemADR2;
        public bool ItemADR2IO2assign;
        public bool ItemDRx0IO5assign;
        public bool ItemDRx1IO6assign;
        public bool ItemDTx0IO3assign;
        public bool ItemDTx1IO4assign;
        public bool ItemGpio7assign;
        public bool ItemGpiosOn;
        public bool ItemIO0assign;
        public bool ItemIO7assign;
        public bool ItemMISO;
        public bool ItemMOSI;
        public bool ItemSCK;
        public bool ItemSCL;
        public bool ItemSDA;
        public bool ItemSIO0assign;
        public bool ItemSIO1assign;
        public bool ItemSIO2assign;
        public bool ItemSIO3assign;
        public bool ItemSIO4assign;
        public string J21Visibility;
        public string JsonParentFolderAux;
        public bool KeyCheck;
        public string LastDiscoveryResult;
        public string LastResetType;
        public ObservableCollection<string> LDBreakPeriod;
        public ObservableCollection<string> LDGThHigh;
        public ObservableCollection<string> LDGThLow;
        public ObservableCollection<string> LDNumofLines;
        public ObservableCollection<string> LDOffPeriod;
        public ObservableCollection<string> LDOnPeriod;
        public ObservableCollection<string> LDVThHigh;
        public ObservableCollection<string> LDVThLow;
        public string LineDiagnostics_AttackEnergyLogMode;
        public string LineDiagnostics_OpenFaultOrNodeFailure;
        public bool LineDiagnosticsJsonDisplayVisibility;
        public string Link;
        public bool LoopDetection;
        public double MaxVoltageBattery;
        public bool MClkEnable;
        public int MinSlaveNode;
        public byte[] ModArray;
        public bool Muted;
        public string MutedWireMapping;
        public string MutedWireMappingCommon;
        public byte[] MuteWireMappingList;
        public byte[] MuteWireMappingListCopy;
        public string myPrivilege;
        public ObservableCollection<string> myPrivilegeOptions;
        public string NodeAddrChangeForeColor;
        public string NodeDescription242;
        public string NodeDescription2428;
        public string NodeDescription2428Copy;
        public string NodeDescription242Copy;
        public bool NodeResponseJsonDisplayVisibility;
        public bool NodeScanDisable;
        public int PdmMicrophoneCountChosen;
        public int PERIODIC_TDC_SLOT;
        public ObservableCollection<string> PhaseCompNoConnect;
        public string PhaseCompNoConnectChosen;
        public PinAssignViewModel PinAssignModel;
        public bool PolarityReversed;
        public bool PowerModeChecks;
        public NodeProp prop;
        public string RegisterValue;
        public bool RequestsCorruped;
        public bool scanDownstreamChecked;
        public bool scanUpstreamChecked;
        public int selectedDownstreamPWD;
        public string SelectedTheme;
        public bool selfpolldisable;
        public bool SimulationMode;
        public int SincRateChosen;
        public ObservableCollection<string> sItemADR1IO1Model;
        public ObservableCollection<string> sItemADR1model;
        public ObservableCollection<string> sItemADR2IO2Model;
        public ObservableCollection<string> sItemADR2model;
        public ObservableCollection<string> sItemDRx0IO5Model;
        public ObservableCollection<string> sItemDRx1IO6Model;
        public ObservableCollection<string> sItemDTx0IO3Model;
        public ObservableCollection<string> sItemDTx1IO4Model;
        public ObservableCollection<string> sItemgpio7assignmodel;
        public ObservableCollection<string> sItemIO0assignmodel;
        public ObservableCollection<string> sItemIO7assignmodel;
        public ObservableCollection<string> sItemSCKmodel;
        public ObservableCollection<string> sItemSCLmodel;
        public ObservableCollection<string> sItemSDAmodel;
        public ObservableCollection<string> sItemSIO0assignmodel;
        public ObservableCollection<string> sItemSIO0Model;
        public ObservableCollection<string> sItemSIO1assignmodel;
        public ObservableCollection<string> sItemSIO2assignmodel;
        public ObservableCollection<string> sItemSIO2assignmodel2430_38;
        public ObservableCollection<string> sItemSIO3assignmodel;
        public ObservableCollection<string> sItemSIO3assignmodel2430_38;
        public ObservableCollection<string> sItemSIO4assignmodel;
        public ObservableCollection<string> sItemSIO4assignmodel2430_38;
        public int slaveScanNodeListChoose;
        public DelegateCommand slaveScanSingleNodeCmd;
        public bool SlotFormatDisable;
        public string SlotSyncTimeOutSliderRanges;
        public string SlotSyncTimeOutSliderRangesForeColor;
        public string SlotSyncTimeOutSliderRangesListColor;
        public string SlotSyncTimeOutValue;
        public DelegateCommand softResetAdiCmd;
        public string Starter;
        public int TargetDropVoltage;
        public bool TDCResultsDisplayVisibility;
        public bool testbenColorChange;
        public ObservableCollection<string> themeCorW;
        public DelegateCommand thresBiasToGPIO234Cmd;
        public int Transmitter;
        public string TuneClockChosen;
        public ObservableCollection<string> TuneClockList;
        public bool UpdateMuteWireMappingCopy;
        public string UpSlotSliderBarColor;
        public int UpSlotSliderMax;
        public int UpSlotSliderMin;
        public int UpSlotSliderWidth;
        public ObservableCollection<string> UpStreamAnnouncement;
        public string UpStreamAnnouncementChose;
        public bool UpstreamControl80bit;
        public int UpstreamControlLabelSliderNo;
        public Visibility upStreamLabel;
        public int VoltageResultsPollTimeSec;
        public bool WcLocal;
        public int WebAppIndex;
        public int xactMaster;

        // The constructor's commands. Like every other setting of this view, each goes to the plug-in as a
        // general-view change under its own name, carrying the command parameter.
        private void DiscoverSlave(object param) => _notifyGenViewPropertyChanged(nameof(DiscoverSlave), param);
        private void SoftResetAdiCmdFunc(object param) => _notifyGenViewPropertyChanged(nameof(SoftResetAdiCmdFunc), param);
        private void ThresBiasToGPIO234CmdFunc(object param) => _notifyGenViewPropertyChanged(nameof(ThresBiasToGPIO234CmdFunc), param);
        private void Adi242DictionaryFunc(object param) => _notifyGenViewPropertyChanged(nameof(Adi242DictionaryFunc), param);
        private void SlaveScanSingleNode(object param) => _notifyGenViewPropertyChanged(nameof(SlaveScanSingleNode), param);

        /// <summary>
        /// Runs when sItemSiliconRev changes. A revision given as "major.minor" (the node policy's version number) is
        /// written as the chip version, as FillVersion does; revision names such as "Rev.C" and "Undefined" carry no
        /// register value.
        /// </summary>
        private void insertSildicon_CBitsRegOffset(string siliconRev)
        {
            if (siliconRev != null && Regex.IsMatch(siliconRev, @"^\d+\.\d+$"))
            {
                FillVersion(siliconRev);
            }
        }

        /// <summary>
        /// Runs after TrxVariantChanged for the same variant. A variant whose I2S section that method collapsed has no
        /// TDM interface, so its TDM mode choice is disabled; like TrxVariantChanged, nothing is restored here.
        /// </summary>
        private void TrxVariant_TDMMode(string trxVariant)
        {
            if (I2SSecView == Visibility.Collapsed)
            {
                enblTdmMode = false;
                _notifyPropertyChange(nameof(enblTdmMode));
            }
        }

        public partial class GPIOFuncTable : BaseGenViewModel
        {
            /// <summary>
            /// The virtual-port flags unpacked from the constructor's mask, bit 0 first.
            /// </summary>
            private List<bool> _virtualPortFlags = new List<bool>();

            /// <summary>
            /// Sets or clears one virtual-port bit in this pin's mask and writes the whole mask as the pin's
            /// GPIO_VAL_PORTS MASK value.
            /// </summary>
            private void UpdateVirtualPort(int gpio, int portBit, bool isSet)
            {
                mask = isSet ? (mask | portBit) : (mask & ~portBit);
                _ViewModel._notifyGenViewPropertyChanged("GPIO_VAL_PORTS{" + gpio.ToString() + "}.MASK", mask);
            }
        }
    }
}
