/*
 * Sets the starting state of a view model that raises property-change notifications. It wires five
 * command objects to their handler methods, fills the option lists that selection controls read,
 * and picks an initial value for each. Five pin selections (SIO2, SIO3, SIO4, ADR1, ADR2) keep
 * fixed per-variant option lists next to an active list that starts empty, so what those pins
 * offer depends on entries added to the active list later. Flags, thresholds, slider bounds,
 * status strings and byte arrays get fixed defaults. Several values have a twin "Copy" member that
 * starts equal to them.
 */
using DortaTor.A2b.A2bControlUtils;
using DortaTor.A2b.A2bControlUtils.TransceiverPropViewModels;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension.TrxInfo;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;

namespace A2bControls.Transceiver.BaseViewModels.GeneralView
{
    public partial class BaseGenViewModel : INotifyPropertyChanged
    {
        #region Constructor

        /// <summary>
        /// Every value assigned here is either a literal or a newly constructed object, so each
        /// instance gets its own collections, arrays and helper objects rather than sharing them
        /// with other instances.
        /// </summary>
        public BaseGenViewModel()
        {
            // Each lambda passes its object argument through unchanged and captures this, so the
            // handler works on the state of the instance that owns the command.
            this.discoverSlaveCmd = new DelegateCommand((object param) => this.DiscoverSlave(param));
            this.softResetAdiCmd = new DelegateCommand((object param) => this.SoftResetAdiCmdFunc(param));
            this.thresBiasToGPIO234Cmd = new DelegateCommand((object param) => this.ThresBiasToGPIO234CmdFunc(param));
            this.adi242DictionaryCmd = new DelegateCommand((object param) => this.Adi242DictionaryFunc(param));
            this.slaveScanSingleNodeCmd = new DelegateCommand((object param) => this.SlaveScanSingleNode(param));

            // The default discovery count of 2 goes with the two-slaves button being visible from
            // the start.
            this.discoverSlaveDefaultNum = 2;
            // The golden node id and its chosen value are separate members: the id starts at 4 and
            // the chosen value at 0. The add/update pair below starts with both set to 4.
            this.goldenNodeId = 4;
            this.addUpdateNodeId = 4;
            this.discoverTwoSlavesButtonIsVisible = true;
            this.goldenNodeChosen = 0;
            this.addUpdateNodeIdChosen = 4;
            // These two flags act as a direction choice, and the default is downstream only.
            this.scanDownstreamChecked = true;
            this.scanUpstreamChecked = false;
            this.selectedDownstreamPWD = 3;
            this.PdmMicrophoneCountChosen = 1;
            this.SincRateChosen = 9;
            this.MClkEnable = true;

            // assignment        
            this.WcLocal = true;
            // Every assign flag from here to the DRx1/IO6 flag starts true.
            this.ItemGpiosOn = true;
            this.ItemIO0assign = true;
            this.ItemIO7assign = true;

            this.ItemSIO0assign = true;
            this.ItemSIO1assign = true;
            this.ItemSIO2assign = true;
            this.ItemSIO3assign = true;
            this.ItemSIO4assign = true;
            this.ItemGpio7assign = true;
            this.ItemSDA = true;
            this.ItemSCL = true;
            this.ItemSCK = true;
            this.ItemADR1 = true;
            this.ItemMISO = true;
            this.ItemADR2 = true;
            this.ItemMOSI = true;
            this.ItemADR1IO1assign = true;
            this.ItemADR2IO2assign = true;
            this.ItemDTx0IO3assign = true;
            this.ItemDTx1IO4assign = true;
            this.ItemDRx0IO5assign = true;
            this.ItemDRx1IO6assign = true;

            // The selected theme "Dark" is the first entry of the list, so the initial selection
            // matches an item exactly.
            this.themeCorW = new ObservableCollection<string> {
                "Dark",
                "Light"
            };
            this.SelectedTheme = "Dark";

            // The options are strings in numeric order, not lexical order. The default "20" is the
            // fifth entry and matches only as an exact string.
            this.myPrivilegeOptions = new ObservableCollection<string> {
                "2",
                "3",
                "5",
                "10",
                "20",
                "50",
                "100"
            };
            this.myPrivilege = "20";

            this.hasDefault = true;

            this.adiEnabled = true;

            this.xactMaster = 0xFF;
            this.selfpolldisable = true;
            this.Transmitter = 1;

            // The helper, the pin-assignment view model and the static assignment list are new per
            // instance. The static assignment list starts with no entries.
            this.Assignhelper = new FunctionAssignHelper();
            this.PinAssignModel = new PinAssignViewModel();
            this.PinAssignStatic = new List<FuncAssign>();
            this.slaveScanNodeListChoose = 1;

            // All five GPIO option lists start empty.
            this.GpioOnSPI = new ObservableCollection<string>();
            this.GpioOnI2CRx = new ObservableCollection<string>();
            this.GpioOnI2CTx = new ObservableCollection<string>();
            this.GPIO4OnADR1 = new ObservableCollection<string>();
            this.GPIO4OnSIO4 = new ObservableCollection<string>();

            this.prop = new NodeProp();
            // This label's visibility is held as the Visibility enum, while J21Visibility further
            // down is a plain string.
            this.upStreamLabel = Visibility.Hidden;

            //constructor of pdm
            this.testbenColorChange = true;
            this.benblgpioon = true;

            // The SIO on/off list uses "Standard" where the general list uses "On". Both
            // selections below start at "Off", which exists in both lists.
            this.gpioOnModel = new ObservableCollection<string>
            {
                "Off",
                "On"
            };

            this.gpioOnModelForSIO = new ObservableCollection<string>
            {
                "Off",
                "Standard"
            };

            this.sItemgpioon = "Off";
            this.sItemgpioon2430_38 = "Off";

            this.J21Visibility = "Hidden";

            this.sItemIO0assignmodel = new ObservableCollection<string>
            {
                "Off",
                "IO0",
                "Events"
            };

            this.sItemIO0assign = "Off";

            // This list differs from the SIO0 list assigned further down only by its extra
            // "TestMode" entry. No selection is paired with it here.
            this.sItemSIO0Model = new ObservableCollection<string>
            {
                "IO0",
                "SIO0",
                "TDM",
                "Mask",
                "TestMode",
                "Off",
                "Standard"
            };

            // Each of the ADR/DTx/DRx/IO7 pins below defaults to its own IO function. The
            // exception is the ADR2/IO2 pin, which defaults to "Interrupt".
            this.sItemADR1IO1Model = new ObservableCollection<string>
            {
                "IO1",
                "SIO1",
                "Events",
                "Off",
                "Standard"
            };

            this.sItemADR1IO1assign = "IO1";

            this.sItemADR2IO2Model = new ObservableCollection<string>
            {
                "Off",
                "IO2",
                "Interrupt",
                "Standard"
            };

            this.sItemADR2IO2assign = "Interrupt";

            this.sItemDTx0IO3Model = new ObservableCollection<string>
            {
                "IO3",
                "Bus Error",
                "Off",
                "Standard"
            };

            this.sItemDTx0IO3assign = "IO3";

            this.sItemDTx1IO4Model = new ObservableCollection<string>
            {
                "IO4",
                "Off",
                "Standard"
            };

            this.sItemDTx1IO4assign = "IO4";

            this.sItemDRx0IO5Model = new ObservableCollection<string>
            {
                "IO5",
                "Slave Request",
                "Wake Carrier Err",
                "Off",
                "Standard"
            };

            this.sItemDRx0IO5assign = "IO5";

            this.sItemDRx1IO6Model = new ObservableCollection<string>
            {
                "IO6",
                "Off",
                "Standard"
            };

            this.sItemDRx1IO6assign = "IO6";

            this.sItemIO7assignmodel = new ObservableCollection<string>
            {
                "IO7",
                "SPI_SDO",
                "Forward Error",
                "Off",
                "Standard"
            };

            this.sItemIO7assign = "IO7";

            this.isVisibility = true;
            // The default "Off" is the fifth of the six entries in this list.
            this.sItemSIO0assignmodel = new ObservableCollection<string>
            {
                "IO0",
                "SIO0",
                "TDM",
                "Mask",
                "Off",
                "Standard"
            };

            this.sItemSIO0assign = "Off";

            this.sItemSIO1assignmodel = new ObservableCollection<string>
            {
                "IO0",
                "IO1",
                "SIO1",
                "Events",
                "TDM",
                "Off",
                "Standard"
            };

            this.sItemSIO1assign = "Off";

            // This list and sItemSIO2_2430_38 hold the same seven entries but are separate
            // instances, so changing one does not change the other. The _243x variant has the same
            // entries minus "Interrupt".
            this.sItemSIO2assignmodel2430_38 = new ObservableCollection<string>
            {
                "IO0",
                "IO1",
                "IO2",
                "Events",
                "Interrupt",
                "Off",
                "Standard"
            };

            this.sItemSIO2_243x = new ObservableCollection<string>
            {
                "IO0",
                "IO1",
                "IO2",
                "Events",
                "Off",
                "Standard"
            };

            this.sItemSIO2_2430_38 = new ObservableCollection<string>
            {
                "IO0",
                "IO1",
                "IO2",
                "Events",
                "Interrupt",
                "Off",
                "Standard"
            };

            // The active SIO2 list starts empty, yet the selection is set to "Off". That value is
            // an entry of all three variant lists but not of this one until entries are added.
            this.sItemSIO2assignmodel = new ObservableCollection<string>();

            this.sItemSIO2assign = "Off";

            // As with SIO2, the _243x variant is the 2430_38 set without "Interrupt", and the
            // active list starts empty with its selection set to "Off".
            this.sItemSIO3assignmodel2430_38 = new ObservableCollection<string>
            {
                "IO0",
                "IO1",
                "IO2",
                "IO3",
                "Events",
                "Interrupt",
                "Bus Error",
                "Off",
                "Standard"
            };

            this.sItemSIO3_243x = new ObservableCollection<string>
            {
                "IO0",
                "IO1",
                "IO2",
                "IO3",
                "Events",
                "Bus Error",
                "Off",
                "Standard"
            };

            this.sItemSIO3_2430_38 = new ObservableCollection<string>
            {
                "IO0",
                "IO1",
                "IO2",
                "IO3",
                "Events",
                "Interrupt",
                "Bus Error",
                "Off",
                "Standard"
            };

            this.sItemSIO3assignmodel = new ObservableCollection<string>();

            this.sItemSIO3assign = "Off";

            // Unlike SIO2 and SIO3, the two 2430_38 lists for SIO4 differ:
            // sItemSIO4assignmodel2430_38 offers IO0 through IO4, while sItemSIO4_2430_38 offers
            // only IO0, IO3 and IO4. The _243x variant also drops IO4.
            this.sItemSIO4assignmodel2430_38 = new ObservableCollection<string>
            {
                "IO0",
                "IO1",
                "IO2",
                "IO3",
                "IO4",
                "Off",
                "Standard"
            };

            this.sItemSIO4_243x = new ObservableCollection<string>
            {
                "IO0",
                "IO3",
                "Off",
                "Standard"
            };

            this.sItemSIO4_2430_38 = new ObservableCollection<string>
            {
                "IO0",
                "IO3",
                "IO4",
                "Off",
                "Standard"
            };

            this.sItemSIO4assignmodel = new ObservableCollection<string>();

            this.sItemSIO4assign = "Off";

            // The GPIO7 selection starts at "Off", the second-to-last entry.
            this.sItemgpio7assignmodel = new ObservableCollection<string>
            {
                "IO0",
                "IO1",
                "IO2",
                "IO3",
                "IO4",
                "IO7",
                "Off",
                "Standard"
            };

            this.sItemgpio7assign = "Off";

            // The SDA and SCL lists are identical. They differ from the SCK list only by "RSVD" in
            // place of "SPI", and each default picks that distinguishing entry.
            this.sItemSDAmodel = new ObservableCollection<string>
            {
                "IO0",
                "IO1",
                "IO2",
                "IO3",
                "IO4",
                "IO5",
                "IO6",
                "IO7",
                "RSVD",
                "Off",
                "Standard"
            };

            this.sItemSDA = "RSVD";

            this.sItemSCLmodel = new ObservableCollection<string>
            {
                "IO0",
                "IO1",
                "IO2",
                "IO3",
                "IO4",
                "IO5",
                "IO6",
                "IO7",
                "RSVD",
                "Off",
                "Standard"
            };

            this.sItemSCL = "RSVD";

            // MISO and MOSI get the "SPI" value with no option list assigned in this constructor.
            this.sItemMISO = "SPI";
            this.sItemMOSI = "SPI";

            this.sItemSCKmodel = new ObservableCollection<string>
            {
                "IO0",
                "IO1",
                "IO2",
                "IO3",
                "IO4",
                "IO5",
                "IO6",
                "IO7",
                "SPI",
                "Off",
                "Standard"
            };

            this.sItemSCK = "SPI";

            // The 2430_38 variant adds "SIO4" before "Off"; otherwise the two ADR1 lists match.
            // The default "Off" is an entry of both.
            this.sItemADR1_243x = new ObservableCollection<string>
            {
                "IO0",
                "IO1",
                "SPI",
                "Events",
                "Off",
                "Standard"
            };

            this.sItemADR1_2430_38 = new ObservableCollection<string>
            {
                "IO0",
                "IO1",
                "SPI",
                "Events",
                "SIO4",
                "Off",
                "Standard"
            };

            this.sItemADR1model = new ObservableCollection<string>();

            this.sItemADR1 = "Off";

            // The 2430_38 variant adds "IO3" after "Interrupt"; otherwise the two ADR2 lists
            // match.
            this.sItemADR2_243x = new ObservableCollection<string>
            {
                "IO0",
                "IO2",
                "SPI",
                "Interrupt",
                "Standard"
            };

            this.sItemADR2_2430_38 = new ObservableCollection<string>
            {
                "IO0",
                "IO2",
                "SPI",
                "Interrupt",
                "IO3",
                "Standard"
            };

            this.sItemADR2model = new ObservableCollection<string>();

            this.sItemADR2 = "Off";
            // These are two fixed groups of part-number enum values, eight in the first and two in
            // the second.
            this.ad242xTrxList = new List<ADI_A2B_PART_NUM_TYPE>
            {
                ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2420,
                ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2421,
                ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2422,
                ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2423,
                ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2426,
                ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2427,
                ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428,
                ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429
            };

            this.ad232xTrxList = new List<ADI_A2B_PART_NUM_TYPE>
            {
                ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2327,
                ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328
            };

            // All eight line-diagnostic option lists start empty.
            this.LDNumofLines = new ObservableCollection<string>();

            this.LDBreakPeriod = new ObservableCollection<string>();

            this.LDOnPeriod = new ObservableCollection<string>();

            this.LDOffPeriod = new ObservableCollection<string>();

            this.LDGThLow = new ObservableCollection<string>();

            this.LDGThHigh = new ObservableCollection<string>();

            this.LDVThLow = new ObservableCollection<string>();

            this.LDVThHigh = new ObservableCollection<string>();

            this.IMonitorVoltageDropErrorFlag = 4;

            this.MinSlaveNode = 4;

            this.VoltageResultsPollTimeSec = 64;

            this.AverageVBBVoltage = "33.5 (0x157)";
            // All six display-visibility flags start true, so every one of these displays begins
            // shown.
            this.FaultyNodeInformationDisplayVisibility = true;
            this.AdiNodeMonitorDisplayVisibility = true;
            this.FaultLogDisplayVisibility = true;
            this.TDCResultsDisplayVisibility = true;
            this.LineDiagnosticsJsonDisplayVisibility = true;
            this.NodeResponseJsonDisplayVisibility = true;

            this.MaxVoltageBattery = 49.152;

            this.TargetDropVoltage = 4;

            this.iLim = 1;

            this.PERIODIC_TDC_SLOT = 256;

            // All eight check flags start enabled.
            this.DataCorruptionCheck = true;
            this.ErrorsCorrupedCheck = true;
            this.EventsCorrupedCheck = true;
            this.RequestsCorruped = true;
            this.PowerModeChecks = true;
            this.AudioCheck = true;
            this.KeyCheck = true;
            this.LoopDetection = true;

            // This selection and the ones for the next four lists each default to the first entry
            // of their list. The string must match exactly, including the space and unit, as in
            // "25 MHz".
            this.TuneClockList = new ObservableCollection<string>
            {
                "25 MHz",
                "50 MHz",
                "100 MHz"
            };

            this.TuneClockChosen = "25 MHz";

            this.decNoDetectTime = new ObservableCollection<string>
            {
                "2s",
                "5s",
                "10s"
            };

            this.decNoDetTimeChosen = "2s";

            this.cableLengthList = new ObservableCollection<string>
            {
                "Other",
                "5m",
                "10m",
                "15m",
                "30m"
            };

            this.cableLengthSelected = "Other";

            this.PolarityReversed = true;
            this.InverterFlagChecked = true;

            this.PhaseCompNoConnect = new ObservableCollection<string>
            {
                "Auto",
                "Manual"
            };

            this.PhaseCompNoConnectChosen = "Auto";

            this.UpStreamAnnouncement = new ObservableCollection<string>
            {
                "Phase-locked Loop",
                "Reserved v1",
                "Reserved v2",
                "Reserved v3"
            };

            this.UpStreamAnnouncementChose = "Phase-locked Loop";
            this.DecouplingThreshold = true;

            // The deep-copy collection is a distinct instance from GPIOConfigurations, so changes
            // to one leave the other unchanged. Both start empty.
            this.GPIOConfigurations = new ObservableCollection<GPIOFuncTable>();
            this.GPIOConfigurationsDeepCopy = new ObservableCollection<GPIOFuncTable>();

            // Discovery starts with scanning enabled, index 0, an empty master-node list and "N/A"
            // status text.
            this.NodeScanDisable = false;
            this.LastDiscoveryResult = "N/A";
            this.Instances = "N/A";
            this.DiscoveryIndex = 0;
            this.DiscoverMasterNodeList = new List<int> { };
            this.SlotFormatDisable = false;
            this.LineDiagnostics_AttackEnergyLogMode = "N/A";
            this.LineDiagnostics_OpenFaultOrNodeFailure = "N/A";
            this.BusVoltageTh = "0AB2";
            this.LastResetType = "N/A";
            // The description starts with empty text, placeholder wording and a gray foreground,
            // which together form the initial placeholder look.
            this.FileDescriptionsTxt = string.Empty;
            this.FileDescriptionsPlaceHolder = "Please enter the description what you already have done with configuration file and what you will do next.";
            this.FileDescriptionsForeColor = "Gray";

            this.NodeAddrChangeForeColor = "Red";

            this.Muted = true;
            // Each of these three arrays is a separate eight-byte array filled with 2. The copy
            // array is eight zero bytes, so at start it does not equal MuteWireMappingList, and
            // the update flag for the copy starts false.
            this.ModArray = new byte[] { 2, 2, 2, 2, 2, 2, 2, 2 };
            this.aGpioVal = new byte[] { 2, 2, 2, 2, 2, 2, 2, 2 };
            this.MuteWireMappingList = new byte[] { 2, 2, 2, 2, 2, 2, 2, 2, };
            this.MuteWireMappingListCopy = new byte[8];
            this.UpdateMuteWireMappingCopy = false;
            // Both mapping strings are eight characters long, one character per entry of the
            // eight-byte arrays above.
            this.MutedWireMapping = "88888888";
            this.MutedWireMappingCommon = "34567812";
            this.APIInputStr = string.Empty;
            this.APIOutputStr = string.Empty;
            this.AuthorizeVendorIDStatus = "N/A";
            // The range label's text colour and list colour start as the same hex colour string,
            // and the timeout value starts at the string "0".
            this.SlotSyncTimeOutSliderRanges = "Too Fast or Too Slow";
            this.SlotSyncTimeOutSliderRangesForeColor = "#FFF1DB31";
            this.SlotSyncTimeOutSliderRangesListColor = "#FFF1DB31";
            this.SlotSyncTimeOutValue = "0";
            // Each version and description string starts empty together with its Copy twin, so
            // each pair is equal at start.
            this.AD242BSVerInfo = string.Empty;
            this.AD242BSVerInfoCopy = string.Empty;
            this.AD2428WVerInfo = string.Empty;
            this.AD2428WVerInfoCopy = string.Empty;
            this.WebAppIndex = 0;
            this.JsonParentFolderAux = string.Empty;
            this.Link = string.Empty;
            this.Starter = string.Empty;
            this.NodeDescription242 = string.Empty;
            this.NodeDescription242Copy = string.Empty;
            this.NodeDescription2428 = string.Empty;
            this.NodeDescription2428Copy = string.Empty;
            this.RegisterValue = string.Empty;
            // Each slider starts with minimum 0 and maximum 1, giving a non-empty range, and with
            // zero width.
            this.DwnSlotSliderMin = 0;
            this.DwnSlotSliderMax = 1;
            this.UpSlotSliderMin = 0;
            this.UpSlotSliderMax = 1;
            this.DownSlotSliderColorChanged = false;
            this.DownSlotSliderColorChanged2 = false;
            this.IsShowOrHideA2BDataBase = "Show";
            this.Disable56HzFs = true;
            this.GPIO5DriveVal = 0;
            this.DwnSlotSliderWidth = 0;
            this.UpSlotSliderWidth = 0;
            this.DownstreamControlLabelSliderNo = 0;
            this.UpstreamControlLabelSliderNo = 0;
            this.ACK_DSG_23xx = true;
            // Both slot slider bars start with the same hex colour string.
            this.DwnSlotSliderBarColor = "#FF1AD285";
            this.UpSlotSliderBarColor = "#FF1AD285";
            // Both 80-bit control flags start false, along with the two Disable flags that follow.
            this.DownstreamControl80bit = false;
            this.UpstreamControl80bit = false;
            this.Disable5122FSupport = false;
            this.DisableSlotProgramIdforDnUp = false;
            // Simulation mode is off, and both chosen-rate strings start as "N/A".
            this.SimulationMode = false;
            this.ChosenFs_DwnSlotCtrlSimulat = "N/A";
            this.ChosenFs_DwnSlot = "N/A";
            this.AllowTwiSdoA2BData = true;
            // The instance starts unauthorized and not ready for API callbacks.
            this.HasAuthorized = false;
            this.IsReadyAPICallBack = false;
        }

        #endregion Constructor
    }
}
