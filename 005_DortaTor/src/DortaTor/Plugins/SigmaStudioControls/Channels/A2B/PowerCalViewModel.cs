/*
 * Holds the state behind a power-calculation screen for a chain of nodes: a master at tab index 0,
 * followed by sub-nodes numbered from 0. Node names, power modes and cable lengths set from
 * outside build one PowerTabName per node, and each tab holds editable values together with their
 * slider ranges. Each edit to a tab value rebuilds PwrCalcProp, the per-node parameter set that
 * callers read back. Results arrive as a list of PowerCalcOutPuts and become formatted grid rows
 * plus, unless a node name marks an attached interface, a strip of images chosen by part number
 * and power source. Two parameterless events let views clear or fill their text results.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using DortaTor.Plugins.Channels;
using DortaTor.A2bSdk.Pwrcalc;
using DortaTor.A2bSdk.Api;

namespace DortaTor.Plugins.SigmaStudioControls.Channels.A2B
{
    /// <summary>
    /// ViewModel for Power UI features and controls
    /// </summary>
    public class PowerCalViewModel : INotifyPropertyChanged
    {
        #region Fields
        private bool _enablePowerBreakDown;
        private bool _isipcallocal;
        private int _SelectedIndx;
        private PropertyChangedEventHandler _powerProperty;
        /// <summary>
        /// Tab list that every internal method indexes: index 0 is the master and index i is
        /// sub-node i-1. It is created once in the constructor and afterwards only cleared and
        /// refilled, never replaced.
        /// </summary>
        private ObservableCollection<PowerTabName> _tabnamelstpwr;
        /// <summary>
        /// Node id to name. Its Count decides how many tabs are built and how many entries
        /// UpdatePowerParamProperies emits, and CheckNetworkInfo scans its values.
        /// </summary>
        private Dictionary<int, string> nodenames;
        private PowerCalcParams _powerparams;
        /// <summary>
        /// Backing delegates for PopulateClrEvent and PopulateTextField. They stay null until
        /// something subscribes, so each raise goes through ?.Invoke.
        /// </summary>
        private ClrPwrResults ClrResultsEvent;
        private PopulatePwrResults PopulateResultsEvent;
        private PwrCalc pwroptparams;
        /// <summary>
        /// Power mode per sub-node, keyed 0, 1, 2 and so on; true becomes the "Self" label and
        /// false becomes "Bus".
        /// </summary>
        private Dictionary<int, bool> nodepowermode;
        /// <summary>
        /// A-side cable length per sub-node, keyed from 0. LoadValuesPowerbreakdown and
        /// UpdateCableLenParams read key i-1 for tab i and append " m".
        /// </summary>
        private Dictionary<int, float> asidecablelen;
        private string _pwrcalctext;
        private bool _rdonormal;
        private bool _rdostandbymode;
        /// <summary>
        /// Backing values for the CntASideLength group: _hirangeC1C holds the current value,
        /// _lorangeC1C the minimum, _step the maximum and _valC1C the resolution, as the getters
        /// below map them.
        /// </summary>
        private double _hirangeC1C;
        private double _lorangeC1C;
        private double _step;
        private double _valC1C;
        private bool _pwrenablesub;
        private ObservableCollection<ImageList> imgdg;
        private ObservableCollection<PowerDetails> grdpowerlist;
        /// <summary>
        /// Backing field for PwrTabNameList. It stays null until LoadValuesPowerbreakdown assigns
        /// it the same instance as _tabnamelstpwr.
        /// </summary>
        private ObservableCollection<PowerTabName> tabnamelstpwr;
        private uint pwrcalcsubnodecnt;
        private PowerParamForCalc pwrcalcprop;
        private bool _updatepara;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the PowerCalViewModel class.
        /// </summary>
        public PowerCalViewModel()
        {
            // Every dictionary and collection is created here, so NodeNames, NodePowerMode and
            // ASideCableLen are empty rather than null until outside code replaces them.
            _tabnamelstpwr = new ObservableCollection<PowerTabName>();
            nodenames = new Dictionary<int, string>();
            nodepowermode = new Dictionary<int, bool>();
            asidecablelen = new Dictionary<int, float>();

            // Defaults: normal mode on, standby off, and the cable-length control at 5 within 0 to
            // 15 in 0.1 steps.
            _pwrcalctext = " ";
            _rdonormal = true;
            _hirangeC1C = 5;
            _step = 15;
            _valC1C = 0.1;
            imgdg = new ObservableCollection<ImageList>();
            grdpowerlist = new ObservableCollection<PowerDetails>();
            // An empty parameter set keeps PwrCalcProp non-null until UpdatePowerParamProperies
            // builds a real one.
            pwrcalcprop = new PowerParamForCalc();
        }

        #endregion

        #region public Properties
        /// <summary>
        /// Setting the flag only stores it and raises the change; no other member of this class
        /// reads it.
        /// </summary>
        public bool EnablePowerBreakDown
        {
            get
            {
                return _enablePowerBreakDown;
            }
            set
            {
                _enablePowerBreakDown = value;
                NotifyPropertyChange(nameof(EnablePowerBreakDown));
            }
        }

        /// <summary>
        /// Stored and announced only; nothing else in this class reads this flag or SelectedIndex
        /// below.
        /// </summary>
        public bool IsPwrCalcIsLocalPowered
        {
            get
            {
                return _isipcallocal;
            }
            set
            {
                _isipcallocal = value;
                NotifyPropertyChange(nameof(IsPwrCalcIsLocalPowered));
            }
        }
        public int SelectedIndex
        {
            get
            {
                return _SelectedIndx;
            }
            set
            {
                _SelectedIndx = value;
                NotifyPropertyChange(nameof(SelectedIndex));
            }
        }

        /// <summary>
        /// Clear Power Break down
        /// </summary>
        public void ClrPwrBreakDwnData()
        {
            // Raises PopulateClrEvent so subscribers can clear their result display. Without
            // subscribers nothing happens.
            ClrResultsEvent?.Invoke();
        }

        /// <summary>
        /// Property changed event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Handlers are kept in _powerProperty so NotifyPropertyChange can raise them. The
            // range setters of PowerTabName also report through here, so their property names are
            // announced from this object rather than from the tab.
            add { _powerProperty += value; }
            remove { _powerProperty -= value; }
        }
        /// <summary>
        /// Public so nested PowerTabName instances can announce changes through this object. The
        /// name is passed on as given and is not checked against real properties.
        /// </summary>
        public void NotifyPropertyChange(string propertyName)
        {
            _powerProperty?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Node Id and node names information
        /// </summary>
        public Dictionary<int, string> NodeNames
        {
            // The setter swaps the whole dictionary without a notification and without rebuilding
            // tabs; only the NodePowerMode setter rebuilds the tab set from the names.
            get { return nodenames; }
            set { nodenames = value; }
        }
        /// <summary>
        /// Stored and announced only; nothing else in this class reads it.
        /// </summary>
        public PowerCalcParams PowerParams
        {
            get
            {
                return _powerparams;
            }
            set
            {
                _powerparams = value;
                NotifyPropertyChange(nameof(PowerParams));
            }
        }

        /// <summary>
        /// Events for clear and populate results
        /// </summary>
        public event ClrPwrResults PopulateClrEvent
        {
            // Subscribers are stored in ClrResultsEvent and raised by ClrPwrBreakDwnData.
            add { ClrResultsEvent += value; }
            remove { ClrResultsEvent -= value; }
        }
        public event PopulatePwrResults PopulateTextField
        {
            // Subscribers are stored in PopulateResultsEvent and raised when PwrOpParams receives
            // a non-null value.
            add { PopulateResultsEvent += value; }
            remove { PopulateResultsEvent -= value; }
        }

        public PwrCalc PwrOpParams
        {
            get
            {
                return pwroptparams;
            }
            set
            {
                pwroptparams = value;
                // Assigning results asks subscribers to fill their text fields. Assigning null
                // just stores it and raises nothing.
                if (value != null)
                {
                    PopulateResultsEvent?.Invoke();
                }
            }
        }
        public Dictionary<int, bool> NodePowerMode
        {
            get
            {
                return nodepowermode;
            }
            set
            {
                nodepowermode = value;
                // The tab list is rebuilt only when the new map is non-empty and its count differs
                // from the current tab count. For example, three tabs and a three-entry map keep
                // the tabs and only relabel them, while a four-entry map triggers a rebuild from
                // NodeNames.
                if (value != null && nodepowermode.Count != 0 && nodepowermode.Count != _tabnamelstpwr.Count)
                {
                    LoadValuesPowerbreakdown();
                }
                // Relabels tabs 1 through Count-1 from keys 0 through Count-2, so tab i takes the
                // mode of key i-1; with three entries, tabs 1 and 2 take keys 0 and 1. A missing
                // key throws KeyNotFoundException, and too few tabs throws
                // ArgumentOutOfRangeException.
                for (int i = 1; nodepowermode != null && i < nodepowermode.Count; i++)
                {
                    _tabnamelstpwr[i].NodePowerMode = NodePowerMode[i - 1] ? "Self" : "Bus";
                }
                NotifyPropertyChange(nameof(NodePowerMode));
            }
        }
        /// <summary>
        /// Empties both result collections. Bound views update through the collections' own change
        /// events.
        /// </summary>
        public void ClrPwrDataGrid()
        {
            grdpowerlist.Clear();
            imgdg.Clear();
        }
        /// <summary>
        /// Rebuilds the grid rows and the image strip from calculator results, where element 0 is
        /// the master and element i is sub-node i-1. The list must hold at least one element,
        /// because index 0 is read unconditionally.
        /// </summary>
        public void UpdateDataGridPower(List<PowerCalcOutPuts> pwrResList)
        {
            grdpowerlist.Clear();
            imgdg.Clear();
            // Position label passed to FillRowDgPwrInfo. The master and the first sub-node both
            // get "First", the last element gets "Last", and the rest get "Middle". With four
            // results: Master First, Node 0 First, Node 1 Middle, Node 2 Last; with two results,
            // Node 0 gets Last.
            string sNodePos = "First";
            FillRowDgPwrInfo(pwrResList[0], "Master", sNodePos);
            for (int i = 1; i < pwrResList.Count; i++)
            {
                // Outside network mode, an image entry with blank labels is added before each
                // sub-node's own image, so the strip alternates between it and node images.
                if (!CheckNetworkInfo())
                {
                    imgdg.Add(new ImageList("/ADI;component/Controls/Channels/A2B_Controls_New/Images/master.jpg", " ", " "));
                }
                if (i == pwrResList.Count - 1)
                {
                    sNodePos = "Last";
                }
                FillRowDgPwrInfo(pwrResList[i], "Node " + (i - 1).ToString(), sNodePos);
                // Reset after each row so that only the first sub-node keeps "First".
                sNodePos = "Middle";
            }
        }
        /// <summary>
        /// Appends one formatted grid row and, when CheckNetworkInfo is false, one image entry for
        /// the given result. The label "Master" selects master artwork. For other nodes, the image
        /// depends on power source, on whether the position is "First", and on the part number.
        /// </summary>
        public void FillRowDgPwrInfo(PowerCalcOutPuts pwrRes, string node, string position)
        {
            PowerDetails pwrDetails = new PowerDetails();
            pwrDetails.Node = node;
            // The source label comes from the input Selfpwr flag; the Bus power and Isum columns
            // further down depend on the same flag.
            pwrDetails.Sourc = pwrRes.InParams.Selfpwr ? "Local" : "Bus";
            if (!CheckNetworkInfo())
            {
                if (node.Equals("Master"))
                {
                    if(pwrRes.PartNum == PartsUnknownToSdk.ADI_PART_NUM_US2)
                    {
                        // The third argument is the text after the last underscore of the part
                        // number's enum name; for a name shaped A_B_C it is C.
                        imgdg.Add(new ImageList("/ADI;component/Controls/Channels/A2B_Controls_New/Images/master1.jpg", "Master", pwrRes.PartNum.ToString().Split('_').Last()));
                    }
                    else if(pwrRes.PartNum == PartsUnknownToSdk.ADI_PART_NUM_CS2 || pwrRes.PartNum == PartsUnknownToSdk.ADI_PART_NUM_SS2)
                    {
                        imgdg.Add(new ImageList("/ADI;component/Controls/Channels/A2B_Controls_New/Images/mastercsss.jpg", "Master", pwrRes.PartNum.ToString().Split('_').Last()));
                    }      
                    else
                    {
                        imgdg.Add(new ImageList("/ADI;component/Controls/Channels/A2B_Controls_New/Images/master2.jpg", "Master", pwrRes.PartNum.ToString().Split('_').Last()));
                    }
                }
                else
                {
                    // Sub-node image choice. In the "First" position, US2 gets its own picture and
                    // every other part shares one. In other positions, US2, the CS2/SS2 pair and
                    // any other part each get a separate picture. The node label gets a "_Local"
                    // suffix.
                    if (pwrDetails.Sourc.Equals("Local"))
                    {
                        if (position.Equals("First"))
                        {
                            if (pwrRes.PartNum == PartsUnknownToSdk.ADI_PART_NUM_US2)
                            {
                                imgdg.Add(new ImageList("/ADI;component/Controls/Channels/A2B_Controls_New/Images/FNodeusSl3.jpg", node + "_Local", pwrRes.PartNum.ToString().Split('_').Last()));
                            }
                            else
                            {
                                imgdg.Add(new ImageList("/ADI;component/Controls/Channels/A2B_Controls_New/Images/FNodecsssSl3.jpg", node + "_Local", pwrRes.PartNum.ToString().Split('_').Last()));
                            }
                        }
                        else if (pwrRes.PartNum == PartsUnknownToSdk.ADI_PART_NUM_US2)
                        {
                            imgdg.Add(new ImageList("/ADI;component/Controls/Channels/A2B_Controls_New/Images/NodeusSlave.jpg", node + "_Local", pwrRes.PartNum.ToString().Split('_').Last()));
                        }
                        else if (pwrRes.PartNum == PartsUnknownToSdk.ADI_PART_NUM_CS2 || pwrRes.PartNum == PartsUnknownToSdk.ADI_PART_NUM_SS2)
                        {
                            imgdg.Add(new ImageList("/ADI;component/Controls/Channels/A2B_Controls_New/Images/NodecsssSl3.jpg", node + "_Local", pwrRes.PartNum.ToString().Split('_').Last()));
                        }
                        else
                        {
                            imgdg.Add(new ImageList("/ADI;component/Controls/Channels/A2B_Controls_New/Images/NodecsssSl2.jpg", node + "_Local", pwrRes.PartNum.ToString().Split('_').Last()));
                        }
                    }
                    else if (pwrDetails.Sourc.Equals("Bus"))
                    {
                        // Same structure as the Local branch, with bus-powered artwork and a
                        // "_Bus" suffix on the node label.
                        if (position.Equals("First"))
                        {
                            if (pwrRes.PartNum == PartsUnknownToSdk.ADI_PART_NUM_US2)
                            {
                                imgdg.Add(new ImageList("/ADI;component/Controls/Channels/A2B_Controls_New/Images/FNodeusSl3.jpg", node + "_Bus", pwrRes.PartNum.ToString().Split('_').Last()));
                            }
                            else
                            {
                                imgdg.Add(new ImageList("/ADI;component/Controls/Channels/A2B_Controls_New/Images/FNodecsssSl1.jpg", node + "_Bus", pwrRes.PartNum.ToString().Split('_').Last()));
                            }
                        }
                        else if (pwrRes.PartNum == PartsUnknownToSdk.ADI_PART_NUM_US2)
                        {
                            imgdg.Add(new ImageList("/ADI;component/Controls/Channels/A2B_Controls_New/Images/NodeusSlave1.jpg", node + "_Bus", pwrRes.PartNum.ToString().Split('_').Last()));
                        }
                        else if (pwrRes.PartNum == PartsUnknownToSdk.ADI_PART_NUM_CS2 || pwrRes.PartNum == PartsUnknownToSdk.ADI_PART_NUM_SS2)
                        {
                            imgdg.Add(new ImageList("/ADI;component/Controls/Channels/A2B_Controls_New/Images/NodecsssSl1.jpg", node + "_Bus", pwrRes.PartNum.ToString().Split('_').Last()));
                        }
                        else
                        {
                            imgdg.Add(new ImageList("/ADI;component/Controls/Channels/A2B_Controls_New/Images/NodecsssSl.jpg", node + "_Bus", pwrRes.PartNum.ToString().Split('_').Last()));
                        }
                    }
                }
            }
            // Numbers are rendered with three decimals in the current culture's format. Bus power
            // is shown only for self-powered nodes; every other node shows "0".
            pwrDetails.BusPower = (pwrRes.InParams.Selfpwr == true) ? pwrRes.BusPower.ToString("f3") : "0";
            pwrDetails.NodePower = pwrRes.NodePowerDis.ToString("f3");
            pwrDetails.Vin = pwrRes.Vin.ToString("f3");
            // In LVI mode the shown input current subtracts Ivout2. For example, Ivin 0.5 with
            // Ivout2 0.2 is shown as "0.300"; outside LVI mode, Ivin is shown as is.
            pwrDetails.Ivin = (pwrRes.InParams.LVIMode == true) ? (pwrRes.Ivin - pwrRes.Ivout2).ToString("f3") : pwrRes.Ivin.ToString("f3");
            pwrDetails.Vnode = pwrRes.Vnode.ToString("f3");
            pwrDetails.Rbetween = pwrRes.Rbetween.ToString("f3");
            pwrDetails.Ia = pwrRes.Ia.ToString("f3");
            pwrDetails.Ib = pwrRes.Ib.ToString("f3");
            // Isum shows IMaxInrush for self-powered nodes and "0" otherwise.
            pwrDetails.Isum = (pwrRes.InParams.Selfpwr == true) ? pwrRes.IMaxInrush.ToString("f3") : "0";
            grdpowerlist.Add(pwrDetails);
        }

        /// <summary>
        /// Returns true as soon as any node name contains one of four fixed substrings, and false
        /// for an empty map; the match is case-sensitive. A true result suppresses every image in
        /// the results strip.
        /// </summary>
        public bool CheckNetworkInfo()
        {
            bool isnetwork = false;

            foreach(string name in NodeNames.Values)
            {
                if(name.Contains("SCB_USB") || name.Contains("CANXCVR") || name.Contains("A2BXCVR") || name.Contains("LINXCVR"))
                {
                    isnetwork = true;
                    break;
                }
            }
            return isnetwork;
        }

        /// <summary>
        /// The setter only stores and announces the map. Existing tabs pick up new lengths through
        /// UpdateCableLenParams or a rebuild.
        /// </summary>
        public Dictionary<int, float> ASideCableLen
        {
            get
            {
                return asidecablelen;
            }
            set
            {
                asidecablelen = value;
                NotifyPropertyChange(nameof(ASideCableLen));
            }
        }

        /// <summary>
        /// Load control values for power breakdown
        /// </summary>
        private void LoadValuesPowerbreakdown()
        {
            // Each change to the collection is marshalled to the UI thread with the synchronous
            // Dispatcher.Invoke, so a caller on another thread never touches the bound collection
            // directly. Application.Current must be non-null.
            Application.Current.Dispatcher.Invoke(() => { _tabnamelstpwr.Clear(); });
            // One tab per node name. Index 0 is the master, always self-powered with cable text
            // "0". Index i reads key i-1 from NodePowerMode and ASideCableLen, so both must hold
            // that key. A length of 1.5 becomes "1.50 m".
            for (int i = 0; i < NodeNames.Count; i++)
            {
                if (i == 0)
                    Application.Current.Dispatcher.Invoke(() => { _tabnamelstpwr.Add(new PowerTabName(this, "Master", true, "0")); });
                else
                    Application.Current.Dispatcher.Invoke(() => { _tabnamelstpwr.Add(new PowerTabName(this, "Node " + (i - 1).ToString(), NodePowerMode[i - 1], ASideCableLen[i - 1].ToString("F2") + " m")); });
            }
            // Publishes the same collection instance through PwrTabNameList, so the view receives
            // a change for it.
            PwrTabNameList = _tabnamelstpwr;
        }
        public bool EnblPowerSection
        {
            get
            {
                return _pwrenablesub;
            }
            set
            {
                _pwrenablesub = value;
                NotifyPropertyChange(nameof(EnblPowerSection));
            }
        }
        /// <summary>
        /// Current cable-length value, stored in _hirangeC1C and defaulting to 5.
        /// </summary>
        public double CntASideLength
        {
            get
            {
                return _hirangeC1C;
            }
            set
            {
                _hirangeC1C = value;
                NotifyPropertyChange(nameof(CntASideLength));
            }
        }
        /// <summary>
        /// Minimum, stored in _lorangeC1C and defaulting to 0.
        /// </summary>
        public double CntASideLengthMin
        {
            get
            {
                return _lorangeC1C;
            }
            set
            {
                _lorangeC1C = value;
                NotifyPropertyChange(nameof(CntASideLengthMin));
            }
        }
        /// <summary>
        /// Maximum, stored in _step and defaulting to 15.
        /// </summary>
        public double CntASideLengthMax
        {
            get
            {
                return _step;
            }
            set
            {
                _step = value;
                NotifyPropertyChange(nameof(CntASideLengthMax));
            }
        }
        /// <summary>
        /// Resolution, stored in _valC1C and defaulting to 0.1.
        /// </summary>
        public double CntASideLengthRes
        {
            get
            {
                return _valC1C;
            }
            set
            {
                _valC1C = value;
                NotifyPropertyChange(nameof(CntASideLengthRes));
            }
        }
        /// <summary>
        /// Starts as a single space rather than an empty string.
        /// </summary>
        public string TxtPowerResults
        {
            get
            {
                return _pwrcalctext;
            }
            set
            {
                _pwrcalctext = value;
                NotifyPropertyChange(nameof(TxtPowerResults));
            }
        }
        /// <summary>
        /// The two radio flags are independent fields, so setting one does not clear the other.
        /// UpdatePowerParamProperies reads only RdoStandbyMode.
        /// </summary>
        public bool RdoNormalMode
        {
            get
            {
                return _rdonormal;
            }
            set
            {
                _rdonormal = value;
                NotifyPropertyChange(nameof(RdoNormalMode));
            }
        }
        public bool RdoStandbyMode
        {
            get
            {
                return _rdostandbymode;
            }
            set
            {
                _rdostandbymode = value;
                NotifyPropertyChange(nameof(RdoStandbyMode));
            }
        }
        /// <summary>
        /// The setter replaces the collection without a notification; a view sees a new instance
        /// only if it rebinds.
        /// </summary>
        public ObservableCollection<ImageList> ImgLst
        {
            get { return imgdg; }
            set { imgdg = value; }
        }
        public ObservableCollection<PowerDetails> GrdPower
        {
            get
            {
                return grdpowerlist;
            }
            set { grdpowerlist = value; }
        }

        public ObservableCollection<PowerTabName> PwrTabNameList
        {
            get
            {
                return tabnamelstpwr;
            }
            set
            {
                tabnamelstpwr = value;
                NotifyPropertyChange(nameof(PwrTabNameList));
            }
        }
        /// <summary>
        /// Stored without a notification. SubNodeCount raises a change under its own method name
        /// and returns this value.
        /// </summary>
        public uint PwrCalcSubNodeCnt
        {
            get
            {
                return pwrcalcsubnodecnt;
            }
            set
            {
                pwrcalcsubnodecnt = value;
            }
        }
        public uint SubNodeCount()
        {
            NotifyPropertyChange(nameof(SubNodeCount));
            return this.PwrCalcSubNodeCnt;
        }

        /// <summary>
        /// Assigning a new parameter set raises a change; UpdatePowerParamProperies assigns here
        /// after each edit of a tab value.
        /// </summary>
        public PowerParamForCalc PwrCalcProp
        {
            get
            {
                return pwrcalcprop;
            }
            set
            {
                pwrcalcprop = value;
                NotifyPropertyChange(nameof(PwrCalcProp));
            }
        }

        /// <summary>
        /// Pushes a stored parameter set back into the tabs so the controls show saved values. It
        /// runs only when PwrCalcProp has settings and tabs exist, and it stops at the shorter of
        /// the settings list and NodeNames.
        /// </summary>
        public void UpdateUIPowerParamProperties()
        {
            PowerParamForCalc UiPwrParam = new PowerParamForCalc();
            List<KeyValuePair<int, string>> nodeNames = this.nodenames.ToList();
            // UiPwrParam keeps a reference to the set present at entry. Each tab setter below
            // calls UpdatePowerParamProperies, which assigns a new set built from the tabs to
            // PwrCalcProp. The loop keeps reading from the original object, so fields not yet
            // copied are not overwritten by half-updated tab values.
            UiPwrParam = this.PwrCalcProp;
            if (PwrCalcProp.PowerCalcSettings.Count > 0 && _tabnamelstpwr.Count > 0)
            {
                for (int i = 0; i < UiPwrParam.PowerCalcSettings.Count; i++)
                {
                    // Stops at NodeNames.Count, so a settings list longer than the node map leaves
                    // its extra entries unused.
                    if (i == NodeNames.Count)
                        break;

                    var nodename = nodeNames[i];
                    // Each assignment below goes through a tab setter; most of them rebuild the
                    // whole parameter set, so one pass costs many rebuilds.
                    _tabnamelstpwr[i].CntInductorDC = UiPwrParam.PowerCalcSettings[i].InductorDcR;
                    _tabnamelstpwr[i].CntBiasPos = UiPwrParam.PowerCalcSettings[i].PosBiasPmosSwitchOnR;
                    _tabnamelstpwr[i].CntBiasNeg = UiPwrParam.PowerCalcSettings[i].NegBiasPmosSwitchOnR;
                    _tabnamelstpwr[i].CntCurrProtect = UiPwrParam.PowerCalcSettings[i].ShortCircuitProtectR;
                    _tabnamelstpwr[i].CntConnections = UiPwrParam.PowerCalcSettings[i].ConnectionR;
                    _tabnamelstpwr[i].CntCableResistance = UiPwrParam.PowerCalcSettings[i].CableR;
                    _tabnamelstpwr[i].CntDiode1 = UiPwrParam.PowerCalcSettings[i].VDoide1;
                    // The regulator voltage is kept only for self-powered tabs with a value above
                    // 3.7; otherwise 9 is used. For example, 3.5 on a self-powered tab, or any
                    // value on a bus-powered tab, shows 9.
                    _tabnamelstpwr[i].CntRegBias = (_tabnamelstpwr[i].NodePowerMode == "Self" && UiPwrParam.PowerCalcSettings[i].VReg > 3.7f) ? UiPwrParam.PowerCalcSettings[i].VReg : 9;
                    // The second diode voltage follows the same rule, with a 0.1 threshold and a
                    // 0.45 fallback.
                    _tabnamelstpwr[i].CntDiode2 = (_tabnamelstpwr[i].NodePowerMode == "Self" && UiPwrParam.PowerCalcSettings[i].VDoide3 > 0.1f) ? UiPwrParam.PowerCalcSettings[i].VDoide3 : 0.45f;
                    // nodeId -1 marks the master entry, because UpdatePowerParamProperies writes
                    // i-1 and index 0 gets -1; its regulated-peripheral control is disabled.
                    // Disabling zeroes the stored value, and the next line assigns it again.
                    _tabnamelstpwr[i].isCntRegPeriValEn = (UiPwrParam.PowerCalcSettings[i].nodeId == -1 ? false : true);
                    _tabnamelstpwr[i].CntRegPeriVal = UiPwrParam.PowerCalcSettings[i].IvRegPeri;
                    _tabnamelstpwr[i].CntIOVDD1 = UiPwrParam.PowerCalcSettings[i].Iiovdd_vout1;
                    _tabnamelstpwr[i].CntIOVDD2 = UiPwrParam.PowerCalcSettings[i].Iiovdd_vout2;
                    _tabnamelstpwr[i].CntPeripheral1 = UiPwrParam.PowerCalcSettings[i].Ivext1;
                    _tabnamelstpwr[i].CntPeripheral2 = UiPwrParam.PowerCalcSettings[i].Ivext2;
                    // These three enable flags follow the tab's Self/Bus label, set earlier by
                    // NodePowerMode, not the stored Selfpwr flag.
                    _tabnamelstpwr[i].IsDiode2En = (_tabnamelstpwr[i].NodePowerMode == "Self") ? true : false;
                    _tabnamelstpwr[i].IsCurrentProtectEn = (_tabnamelstpwr[i].NodePowerMode == "Self") ? true : false;
                    _tabnamelstpwr[i].IsRegBiasEn = (_tabnamelstpwr[i].NodePowerMode == "Self") ? true : false;
                    _tabnamelstpwr[i].IsLVIModeEnabled = false;
                    // EnLviMode also sets isLVIVinEn, and when it is true it disables the
                    // regulated-peripheral control, which zeroes the CntRegPeriVal assigned above.
                    // An LVI-mode entry therefore ends with that value at 0.
                    _tabnamelstpwr[i].EnLviMode = UiPwrParam.PowerCalcSettings[i].LVIMode;
                    _tabnamelstpwr[i].CntLVIVin = UiPwrParam.PowerCalcSettings[i].LVIVin;
                    // Reassigns the flag that EnLviMode already set, which triggers one more
                    // rebuild.
                    _tabnamelstpwr[i].isLVIVinEn = UiPwrParam.PowerCalcSettings[i].LVIMode;
                }
            }
        }

        /// <summary>
        /// Refreshes the cable-length text of existing tabs without rebuilding them. Tab 0 gets "0"
        /// with no unit, and tab i gets key i-1 of ASideCableLen with two decimals and " m". It
        /// requires at least NodeNames.Count tabs.
        /// </summary>
        public void UpdateCableLenParams()
        {
            for (int i = 0; i < NodeNames.Count; i++)
            {
                if (i == 0)
                    _tabnamelstpwr[i].ASideCableLength = 0.ToString();
                else
                    _tabnamelstpwr[i].ASideCableLength = (this.ASideCableLen[i - 1].ToString("F2")) + " m";
            }
        }

        /// <summary>
        /// Builds a fresh parameter set from the current tab values, one entry per node name, and
        /// replaces PwrCalcProp with it. Each value setter of PowerTabName calls this, so
        /// PwrCalcProp is rebuilt after every value edit. It requires at least NodeNames.Count
        /// tabs.
        /// </summary>
        public void UpdatePowerParamProperies()
        {
            PowerParamForCalc pwrparam = new PowerParamForCalc();
            pwrparam.bStandbyMode = RdoStandbyMode;
            for (int i = 0; i < NodeNames.Count; i++)
            {
                PowerCalcParams param = new PowerCalcParams();
                param.InductorDcR = _tabnamelstpwr[i].CntInductorDC;
                param.PosBiasPmosSwitchOnR = _tabnamelstpwr[i].CntBiasPos;
                param.NegBiasPmosSwitchOnR = _tabnamelstpwr[i].CntBiasNeg;
                param.ShortCircuitProtectR = _tabnamelstpwr[i].CntCurrProtect;
                param.ConnectionR = _tabnamelstpwr[i].CntConnections;
                param.CableR = _tabnamelstpwr[i].CntCableResistance;
                param.VDoide1 = _tabnamelstpwr[i].CntDiode1;
                param.VDoide3 = _tabnamelstpwr[i].CntDiode2;
                param.VReg = _tabnamelstpwr[i].CntRegBias;
                param.IvRegPeri = _tabnamelstpwr[i].CntRegPeriVal;
                param.Iiovdd_vout1 = _tabnamelstpwr[i].CntIOVDD1;
                param.Iiovdd_vout2 = _tabnamelstpwr[i].CntIOVDD2;
                param.Ivext1 = _tabnamelstpwr[i].CntPeripheral1;
                param.Ivext2 = _tabnamelstpwr[i].CntPeripheral2;
                // nodeId and nodeName both shift by one: index 0 becomes -1 and "Master", and
                // index 2 becomes 1 and "Node_1". UpdateUIPowerParamProperies relies on -1 to
                // recognise the master.
                param.nodeId = i - 1;
                // Selfpwr is derived from the tab's "Self"/"Bus" label.
                param.Selfpwr = (_tabnamelstpwr[i].NodePowerMode == "Self") ? true : false;
                param.nodeName = (i == 0) ? "Master" : "Node_" + (i - 1).ToString();
                param.LVIMode = _tabnamelstpwr[i].EnLviMode;
                param.LVIVin = _tabnamelstpwr[i].CntLVIVin;
                pwrparam.PowerCalcSettings.Add(param);
            }
            // Assigning through the property raises the PwrCalcProp change.
            PwrCalcProp = pwrparam;
        }
        /// <summary>
        /// Power Calculator Enable
        /// </summary>
        public bool PwrCalcRun
        {
            get
            {
                return _updatepara;
            }
            set
            {
                // Every assignment, true or false, rebuilds PwrCalcProp before the change is
                // announced, so listeners see the fresh set.
                _updatepara = value;
                UpdatePowerParamProperies();
                NotifyPropertyChange(nameof(PwrCalcRun));

            }
        }



        #endregion

        #region PowerTabname controls

        /// <summary>
        /// Parameterless signatures for the clear and populate events; a raise carries no data.
        /// </summary>
        public delegate void ClrPwrResults();
        public delegate void PopulatePwrResults();
        /// <summary>
        /// Editable parameters for one node tab. Each value property has matching Min, Max and Res
        /// properties for its control range. Value setters rebuild the owner's PwrCalcProp, while
        /// range setters only announce the change through the owner's event.
        /// </summary>
        public class PowerTabName : INotifyPropertyChanged
        {
            /// <summary>
            /// Owning view model. Value setters call back into it and index its tab list, so it
            /// must already list enough tabs when a value is set.
            /// </summary>
            PowerCalViewModel _pwrCalc;

            #region Fields

            /// <summary>
            /// Public fields behind ASideCableLength and NodePowerMode.
            /// </summary>
            public string _asidecablelenpwrtab;
            public string _nodepowermode;

            /// <summary>
            /// Choices offered for both regulator selectors; both selections start at the first
            /// item.
            /// </summary>
            private ObservableCollection<string> CmbSupReg1;
            private string _sItem_subnodeSupReg1;
            private string _sItem_SupReg;
            private float _Val1PeripheralPwrC1C;
            private float _Rge1LoPeripheralPwrC1C;
            private float _Rge1HiPeripheralPwrC1C;
            private float _Rge1StepPeripheralPwrC1C;
            private float _Val1PeripheralPwrC2C;
            private float _Rge1LoPeripheralPwrC2C;
            private float _Rge1HiPeripheralPwrC2C;
            private float _Rge1StepPeripheralPwrC2C;
            private float _Val1IOVDDPwrC;
            private float _Val1IOVDDPwrC2;
            private float _Rge1LoIOVDDPwrC1C;
            private float _Rge1HiIOVDDPwrC1C;
            private float _Rge1StepIOVDDPwrC1C;
            private float _Val1ExtRegPeriPwrC;
            private float _Rge1LoExtRegPeriPwrC;
            private float _Rge1HiExtRegPeriPwrC;
            private float _Rge1StepExtRegPeriPwrC;
            private bool _isRegPeriCheckPwr;
            private float _Val1InductorDCPwrC;
            private float _Rge1LoInductorDCPwrC;
            private float _Rge1HiInductorDCPwrC;
            private float _Rge1StepInductorDCPwrC;
            private float _Val1CurrProtectPwrC;
            private float _Rge1LoCurrProtectPwrC;
            private float _Rge1HiCurrProtectPwrC;
            private float _Rge1StepCurrProtectPwrC;
            private bool _IsCurrProtectCheckPwr;
            private float _Val1BiasPosPwrC;
            private float _Rge1LoBiasPosPwrC;
            private float _Rge1HiBiasPosPwrC;
            private float _Rge1StepBiasPosPwrC;
            private float _Val1BiasNegPwrC;
            private float _Rge1LoBiasNegPwrC;
            private float _Rge1HiBiasNegPwrC;
            private float _Rge1StepBiasNegPwrC;
            private float _Val1ConnectionPwrC;
            private float _Rge1LoConnectionPwrC;
            private float _Rge1HiConnectionPwrC;
            private float _Rge1StepConnectionPwrC;
            private float _Val1CableResistancePwrC;
            private float _Rge1LoCableResistancePwrC;
            private float _Rge1HiCableResistancePwrC;
            private float _Rge1StepCableResistancePwrC;
            private float _Val1RegBiasPwrC;
            private float _Rge1LoRegBiasPwrC;
            private float _Rge1HiRegBiasPwrC;
            private float _Rge1StepRegBiasPwrC;
            private bool _IsRegBiasCheckPwr;
            private float _Val1Diode1PwrC;
            private float _Rge1LoDiode1PwrC;
            private float _Rge1HiDiode1PwrC;
            private float _Rge1ValStepDiode1PwrC;
            private float _Val1Diode2PwrC;
            private float _Rge1LoDiode2PwrC;
            private float _Rge1HiDiode2PwrC;
            private float _Rge1StepDiode2PwrC;
            private bool _isDiode2CheckPwr;
            private bool _enblLviModePwr;
            private float _Val1LVIVinPwrC;
            private float _Rge1LoLVIVinPwrC;
            private float _Rge1HiLVIVinPwrC;
            #endregion

            #region Constructors

            /// <summary>
            /// Initializes a new instance of the PowerTabName class.
            /// </summary>
            /// <param name="sName">Node Name</param>
            public PowerTabName(PowerCalViewModel viewModel, string sName, bool nodePowerMode, string cableLength)
            {
                // Defaults are written to fields directly, so no parameter rebuild runs while tabs
                // are still being added one by one. Ranges not set here start at 0.
                _asidecablelenpwrtab = "0";
                _nodepowermode = "Self";
                CmbSupReg1 = new ObservableCollection<string>() { "SupplyReg1", "SupplyReg2" };
                _sItem_subnodeSupReg1 = "SupplyReg1";
                _sItem_SupReg = "SupplyReg1";
                _Val1PeripheralPwrC1C = 10;
                _Rge1HiPeripheralPwrC1C = 100;
                _Rge1StepPeripheralPwrC1C = 0.1f;
                _Rge1HiPeripheralPwrC2C = 100;
                _Rge1StepPeripheralPwrC2C = 0.1f;
                _Val1IOVDDPwrC = 0.2f;
                _Rge1HiIOVDDPwrC1C = 7;
                _Rge1StepIOVDDPwrC1C = 0.1f;
                _Rge1HiExtRegPeriPwrC = 250;
                _Rge1StepExtRegPeriPwrC = 0.1f;
                _isRegPeriCheckPwr = true;
                _Val1InductorDCPwrC = 0.26f;
                _Rge1HiInductorDCPwrC = 5;
                _Rge1StepInductorDCPwrC = 0.01f;
                _Val1CurrProtectPwrC = 1.05f;
                _Rge1HiCurrProtectPwrC = 5;
                _Rge1StepCurrProtectPwrC = 0.01f;
                _Val1BiasPosPwrC = 0.11f;
                _Rge1HiBiasPosPwrC = 7;
                _Rge1StepBiasPosPwrC = 0.01f;
                _Val1BiasNegPwrC = 1.2f;
                _Rge1HiBiasNegPwrC = 10;
                _Rge1StepBiasNegPwrC = 0.01f;
                _Val1ConnectionPwrC = 0.01f;
                _Rge1HiConnectionPwrC = 10;
                _Rge1StepConnectionPwrC = 0.01f;
                _Val1CableResistancePwrC = 0.055f;
                _Rge1HiCableResistancePwrC = 5;
                _Rge1StepCableResistancePwrC = 0.001f;
                _Val1RegBiasPwrC = 9;
                _Rge1LoRegBiasPwrC = 3.7f;
                _Rge1HiRegBiasPwrC = 9;
                _Rge1StepRegBiasPwrC = 0.01f;
                _IsRegBiasCheckPwr = true;
                _Val1Diode1PwrC = 0.4f;
                _Rge1LoDiode1PwrC = 0.1f;
                _Rge1HiDiode1PwrC = 9;
                _Rge1ValStepDiode1PwrC = 0.01f;
                _Val1Diode2PwrC = 0.45f;
                _Rge1LoDiode2PwrC = 0.1f;
                _Rge1HiDiode2PwrC = 9;
                _Rge1StepDiode2PwrC = 0.01f;
                _isDiode2CheckPwr = true;
                _Val1LVIVinPwrC = 3.17f;
                _Rge1LoLVIVinPwrC = 3.17f;
                _Rge1HiLVIVinPwrC = 3.45f;
                // The two properties set below raise notifications only on this tab's own event,
                // which has no subscribers yet, and they do not rebuild.
                this._pwrCalc = viewModel;
                PwrTabName = sName;
                // The boolean mode is stored as the label "Self" or "Bus", and other code compares
                // those strings.
                NodePowerMode = (nodePowerMode == true) ? "Self" : "Bus";
                ASideCableLength = cableLength;
            }

            #endregion

            #region Properties
            private string _pwrTabName;
            /// <summary>
            /// Plain property with no notification; the name is fixed at construction.
            /// </summary>
            public string PwrTabName
            {
                get { return _pwrTabName; }
                set { _pwrTabName = value; }
            }
            /// <summary>
            /// Setting the label raises this tab's own change but does not rebuild the owner's
            /// parameters. The next rebuild picks it up as Selfpwr.
            /// </summary>
            public string NodePowerMode
            {
                get { return _nodepowermode; }
                set
                {
                    _nodepowermode = value;
                    NotifyPropertyChange(nameof(NodePowerMode));
                }
            }
            public string ASideCableLength
            {
                get { return _asidecablelenpwrtab; }
                set
                {
                    _asidecablelenpwrtab = value;
                    NotifyPropertyChange(nameof(ASideCableLength));
                }
            }
            /// <summary>
            /// The selector properties store without a notification or a rebuild.
            /// </summary>
            public ObservableCollection<string> CmbSupplyRegulator
            {
                get { return CmbSupReg1; }
                set { CmbSupReg1 = value; }
            }
            public string SItemSubNodeSupplyRegulator
            {
                get { return _sItem_subnodeSupReg1; }
                set { _sItem_subnodeSupReg1 = value; }
            }
            public string SItemMainSupplyRegulator
            {
                get { return _sItem_SupReg; }
                set { _sItem_SupReg = value; }
            }

            /// <summary>
            /// Like every value setter here, it stores the value and rebuilds the owner's whole
            /// parameter set without raising a change of its own. It maps to Ivext1, defaults to 10
            /// and ranges from 0 to 100 in 0.1 steps.
            /// </summary>
            public float CntPeripheral1
            {
                get
                {
                    return this._Val1PeripheralPwrC1C;
                }
                set
                {
                    _Val1PeripheralPwrC1C = value;
                    _pwrCalc.UpdatePowerParamProperies();
                }
            }

            /// <summary>
            /// Range properties raise their change on the owner's event, not on this tab's
            /// PropertyChanged.
            /// </summary>
            public float CntPeripheral1Min
            {
                get
                {
                    return _Rge1LoPeripheralPwrC1C;
                }
                set
                {
                    this._Rge1LoPeripheralPwrC1C = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntPeripheral1Min));
                }
            }

            public float CntPeripheral1Max
            {
                get
                {
                    return _Rge1HiPeripheralPwrC1C;
                }
                set
                {
                    _Rge1HiPeripheralPwrC1C = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntPeripheral1Max));
                }
            }
            public float CntPeripheral1Res
            {
                get
                {
                    return _Rge1StepPeripheralPwrC1C;
                }
                set
                {
                    _Rge1StepPeripheralPwrC1C = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntPeripheral1Res));
                }
            }
            /// <summary>
            /// Maps to Ivext2; it starts at 0 with the same 0 to 100 range in 0.1 steps.
            /// </summary>
            public float CntPeripheral2
            {
                get
                {
                    return this._Val1PeripheralPwrC2C;
                }
                set
                {
                    _Val1PeripheralPwrC2C = value;
                    _pwrCalc.UpdatePowerParamProperies();
                }
            }


            public float CntPeripheral2Min
            {
                get
                {
                    return _Rge1LoPeripheralPwrC2C;
                }
                set
                {
                    this._Rge1LoPeripheralPwrC2C = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntPeripheral2Min));
                }
            }

            public float CntPeripheral2Max
            {
                get
                {
                    return _Rge1HiPeripheralPwrC2C;
                }
                set
                {
                    _Rge1HiPeripheralPwrC2C = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntPeripheral2Max));
                }
            }
            public float CntPeripheral2Res
            {
                get
                {
                    return this._Rge1StepPeripheralPwrC2C;
                }
                set
                {
                    _Rge1StepPeripheralPwrC2C = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntPeripheral2Res));
                }
            }
            /// <summary>
            /// The two IOVDD currents exclude each other: a non-zero value here zeroes CntIOVDD2.
            /// Setting 0.3 calls CntIOVDD2's setter with 0, which skips its own zeroing, rebuilds
            /// once and returns; this setter then rebuilds again.
            /// </summary>
            public float CntIOVDD1
            {
                get
                {
                    return this._Val1IOVDDPwrC;
                }
                set
                {
                    _Val1IOVDDPwrC = value;
                    if (_Val1IOVDDPwrC != 0)
                    {
                        (_Val1IOVDDPwrC2) = (0);
                        // Going through the setter with 0 cannot recurse back here, because the
                        // zero check in that setter fails.
                        CntIOVDD2 = 0;
                        NotifyPropertyChange(nameof(CntIOVDD2));
                    }
                    _pwrCalc.UpdatePowerParamProperies();
                }
            }
            /// <summary>
            /// Mirror of CntIOVDD1: a non-zero value zeroes CntIOVDD1, and setting 0 leaves
            /// CntIOVDD1 untouched.
            /// </summary>
            public float CntIOVDD2
            {
                get
                {
                    return this._Val1IOVDDPwrC2;
                }
                set
                {
                    _Val1IOVDDPwrC2 = value;
                    if (_Val1IOVDDPwrC2 != 0)
                    {
                        (_Val1IOVDDPwrC) = (0);
                        CntIOVDD1 = 0;
                        NotifyPropertyChange(nameof(CntIOVDD1));
                    }
                    _pwrCalc.UpdatePowerParamProperies();
                }
            }
            /// <summary>
            /// One range serves both IOVDD controls: 0 to 7 in 0.1 steps.
            /// </summary>
            public float CntIOVDDMin
            {
                get
                {
                    return this._Rge1LoIOVDDPwrC1C;
                }
                set
                {
                    this._Rge1LoIOVDDPwrC1C = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntIOVDDMin));
                }
            }
            public float CntIOVDDMax
            {
                get
                {
                    return this._Rge1HiIOVDDPwrC1C;
                }
                set
                {
                    _Rge1HiIOVDDPwrC1C = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntIOVDDMax));
                }
            }
            public float CntIOVDDRes
            {
                get
                {
                    return this._Rge1StepIOVDDPwrC1C;
                }
                set
                {
                    _Rge1StepIOVDDPwrC1C = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntIOVDDRes));
                }
            }
            /// <summary>
            /// Maps to IvRegPeri. It starts at 0 with a 0 to 250 range in 0.1 steps.
            /// </summary>
            public float CntRegPeriVal
            {
                get
                {
                    return this._Val1ExtRegPeriPwrC;
                }
                set
                {
                    _Val1ExtRegPeriPwrC = value;
                    _pwrCalc.UpdatePowerParamProperies();
                }
            }
            public float CntRegPeriMin
            {
                get { return this._Rge1LoExtRegPeriPwrC; }
                set
                {
                    _Rge1LoExtRegPeriPwrC = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntRegPeriMin));
                }
            }

            public float CntRegPeriMax
            {
                get
                {
                    return this._Rge1HiExtRegPeriPwrC;
                }
                set
                {
                    _Rge1HiExtRegPeriPwrC = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntRegPeriMax));
                }
            }
            public float CntExtRegPeriRes
            {
                get { return this._Rge1StepExtRegPeriPwrC; }
                set
                {
                    _Rge1StepExtRegPeriPwrC = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntExtRegPeriRes));
                }
            }
            /// <summary>
            /// Clearing this flag also zeroes the regulated-peripheral value before the rebuild, so
            /// a disabled control contributes 0 to IvRegPeri. Setting it back to true does not
            /// restore the old value.
            /// </summary>
            public bool isCntRegPeriValEn
            {
                get
                {
                    return this._isRegPeriCheckPwr;
                }
                set
                {
                    _isRegPeriCheckPwr = value;
                    if (_isRegPeriCheckPwr == false)
                        _Val1ExtRegPeriPwrC = 0;
                    _pwrCalc.UpdatePowerParamProperies();
                }
            }
            /// <summary>
            /// Maps to InductorDcR; default 0.26 within 0 to 5 in 0.01 steps.
            /// </summary>
            public float CntInductorDC
            {
                get { return this._Val1InductorDCPwrC; }
                set
                {
                    _Val1InductorDCPwrC = value;
                    _pwrCalc.UpdatePowerParamProperies();
                }
            }
            public float CntInductorDCMin
            {
                get { return this._Rge1LoInductorDCPwrC; }
                set
                {
                    _Rge1LoInductorDCPwrC = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntInductorDCMin));
                }
            }
            public float CntInductorDCMax
            {
                get { return this._Rge1HiInductorDCPwrC; }
                set
                {
                    _Rge1HiInductorDCPwrC = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntInductorDCMax));
                }
            }
            public float CntInductorDCRes
            {
                get { return this._Rge1StepInductorDCPwrC; }
                set
                {
                    _Rge1StepInductorDCPwrC = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntInductorDCRes));
                }
            }
            /// <summary>
            /// Maps to ShortCircuitProtectR; default 1.05 within 0 to 5 in 0.01 steps.
            /// </summary>
            public float CntCurrProtect
            {
                get { return this._Val1CurrProtectPwrC; }
                set
                {
                    _Val1CurrProtectPwrC = value;
                    _pwrCalc.UpdatePowerParamProperies();
                }
            }
            public float CntCurrProtectMin
            {
                get
                {
                    return this._Rge1LoCurrProtectPwrC;
                }
                set
                {
                    _Rge1LoCurrProtectPwrC = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntCurrProtectMin));
                }
            }
            public float CntCurrProtectMax
            {
                get { return this._Rge1HiCurrProtectPwrC; }
                set
                {
                    _Rge1HiCurrProtectPwrC = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntCurrProtectMax));
                }
            }
            public float CntCurrProtectRes
            {
                get { return this._Rge1StepCurrProtectPwrC; }
                set
                {
                    _Rge1StepCurrProtectPwrC = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntCurrProtectRes));
                }
            }
            /// <summary>
            /// The enable flags for current protection, regulator bias and the second diode only
            /// store: they raise no notification and cause no rebuild, and none of them is copied
            /// into the parameter set.
            /// </summary>
            public bool IsCurrentProtectEn
            {
                get { return this._IsCurrProtectCheckPwr; }
                set
                {
                    _IsCurrProtectCheckPwr = value;
                }
            }
            /// <summary>
            /// Maps to PosBiasPmosSwitchOnR; default 0.11 within 0 to 7.
            /// </summary>
            public float CntBiasPos
            {
                get { return this._Val1BiasPosPwrC; }
                set
                {
                    _Val1BiasPosPwrC = value;
                    _pwrCalc.UpdatePowerParamProperies();
                }
            }
            public float CntBiasPosMin
            {
                get
                {
                    return this._Rge1LoBiasPosPwrC;
                }
                set
                {
                    _Rge1LoBiasPosPwrC = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntBiasPosMin));
                }
            }
            public float CntBiasPosMax
            {
                get
                {
                    return this._Rge1HiBiasPosPwrC;
                }
                set
                {
                    _Rge1HiBiasPosPwrC = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntBiasPosMax));
                }
            }
            public float CntBiasPosRes
            {
                get
                {
                    return this._Rge1StepBiasPosPwrC;
                }
                set
                {
                    _Rge1StepBiasPosPwrC = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntBiasPosRes));
                }
            }
            /// <summary>
            /// Maps to NegBiasPmosSwitchOnR; default 1.2 within 0 to 10.
            /// </summary>
            public float CntBiasNeg
            {
                get
                {
                    return this._Val1BiasNegPwrC;
                }
                set
                {
                    _Val1BiasNegPwrC = value;
                    _pwrCalc.UpdatePowerParamProperies();
                }
            }
            public float CntBiasNegMin
            {
                get
                {
                    return this._Rge1LoBiasNegPwrC;
                }
                set
                {
                    _Rge1LoBiasNegPwrC = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntBiasNegMin));
                }
            }
            public float CntBiasNegMax
            {
                get
                {
                    return this._Rge1HiBiasNegPwrC;
                }
                set
                {
                    _Rge1HiBiasNegPwrC = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntBiasNegMax));
                }
            }
            public float CntBiasNegRes
            {
                get
                {
                    return this._Rge1StepBiasNegPwrC;
                }
                set
                {
                    _Rge1StepBiasNegPwrC = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntBiasNegRes));
                }
            }
            /// <summary>
            /// Maps to ConnectionR; default 0.01 within 0 to 10.
            /// </summary>
            public float CntConnections
            {
                get { return this._Val1ConnectionPwrC; }
                set
                {
                    _Val1ConnectionPwrC = value;
                    _pwrCalc.UpdatePowerParamProperies();
                }
            }
            public float CntConnectionsMin
            {
                get
                {
                    return this._Rge1LoConnectionPwrC;
                }
                set
                {
                    _Rge1LoConnectionPwrC = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntConnectionsMin));
                }
            }
            public float CntConnectionsMax
            {
                get
                {
                    return this._Rge1HiConnectionPwrC;
                }
                set
                {
                    _Rge1HiConnectionPwrC = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntConnectionsMax));
                }
            }
            public float CntConnectionsRes
            {
                get
                {
                    return this._Rge1StepConnectionPwrC;
                }
                set
                {
                    _Rge1StepConnectionPwrC = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntConnectionsRes));
                }
            }
            /// <summary>
            /// Maps to CableR; default 0.055 within 0 to 5 in 0.001 steps.
            /// </summary>
            public float CntCableResistance
            {
                get
                {
                    return this._Val1CableResistancePwrC;
                }
                set
                {
                    _Val1CableResistancePwrC = value;
                    _pwrCalc.UpdatePowerParamProperies();
                }
            }
            public float CntCableResistanceMin
            {
                get
                {
                    return this._Rge1LoCableResistancePwrC;
                }
                set
                {
                    _Rge1LoCableResistancePwrC = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntCableResistanceMin));
                }
            }
            public float CntCableResistanceMax
            {
                get
                {
                    return this._Rge1HiCableResistancePwrC;
                }
                set
                {
                    _Rge1HiCableResistancePwrC = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntCableResistanceMax));
                }
            }
            public float CntCableResistanceRes
            {
                get
                {
                    return this._Rge1StepCableResistancePwrC;
                }
                set
                {
                    _Rge1StepCableResistancePwrC = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntCableResistanceRes));
                }
            }
            /// <summary>
            /// This tab's own change event, raised for NodePowerMode, ASideCableLength, the IOVDD
            /// pair, EnLviMode and isLVIVinEn.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged;
            public void NotifyPropertyChange(string propertyName)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
            /// <summary>
            /// Maps to VReg; default 9 within 3.7 to 9. UpdateUIPowerParamProperies replaces loaded
            /// values at or below 3.7, and all values on bus-powered tabs, with 9.
            /// </summary>
            public float CntRegBias
            {
                get
                {
                    return this._Val1RegBiasPwrC;
                }
                set
                {
                    _Val1RegBiasPwrC = value;
                    _pwrCalc.UpdatePowerParamProperies();
                }
            }
            public float CntRegBiasMin
            {
                get
                {
                    return this._Rge1LoRegBiasPwrC;
                }
                set
                {
                    _Rge1LoRegBiasPwrC = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntRegBiasMin));
                }
            }
            public float CntRegBiasMax
            {
                get
                {
                    return this._Rge1HiRegBiasPwrC;
                }
                set
                {
                    _Rge1HiRegBiasPwrC = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntRegBiasMax));
                }
            }
            public float CntRegBiasRes
            {
                get
                {
                    return this._Rge1StepRegBiasPwrC;
                }
                set
                {
                    _Rge1StepRegBiasPwrC = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntRegBiasRes));
                }
            }
            

            public bool IsRegBiasEn
            {
                get { return this._IsRegBiasCheckPwr; }
                set
                {
                    _IsRegBiasCheckPwr = value;
                }
            }
            /// <summary>
            /// Maps to VDoide1; default 0.4 within 0.1 to 9.
            /// </summary>
            public float CntDiode1
            {
                get
                {
                    return this._Val1Diode1PwrC;
                }
                set
                {
                    _Val1Diode1PwrC = value;
                    _pwrCalc.UpdatePowerParamProperies();
                }
            }

            public float CntDiode1Min
            {
                get
                {
                    return this._Rge1LoDiode1PwrC;
                }
                set
                {
                    _Rge1LoDiode1PwrC = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntDiode1Min));
                }
            }

            public float CntDiode1Max
            {
                get
                {
                    return this._Rge1HiDiode1PwrC;
                }
                set
                {
                    _Rge1HiDiode1PwrC = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntDiode1Max));
                }
            }
            public float CntDiode1Res
            {
                get
                {
                    return this._Rge1ValStepDiode1PwrC;
                }
                set
                {
                    _Rge1ValStepDiode1PwrC = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntDiode1Res));
                }
            }
            /// <summary>
            /// Maps to VDoide3; default 0.45 within 0.1 to 9. UpdateUIPowerParamProperies falls
            /// back to 0.45 when a loaded value is at or below 0.1 or the tab is bus-powered.
            /// </summary>
            public float CntDiode2
            {
                get
                {
                    return this._Val1Diode2PwrC;
                }
                set
                {
                    _Val1Diode2PwrC = value;
                    _pwrCalc.UpdatePowerParamProperies();
                }
            }

            public float CntDiode2Min
            {
                get
                {
                    return this._Rge1LoDiode2PwrC;
                }
                set
                {
                    _Rge1LoDiode2PwrC = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntDiode2Min));
                }
            }

            public float CntDiode2Max
            {
                get
                {
                    return this._Rge1HiDiode2PwrC;
                }
                set
                {
                    _Rge1HiDiode2PwrC = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntDiode2Max));
                }
            }
            public float CntDiode2Res
            {
                get
                {
                    return this._Rge1StepDiode2PwrC;
                }
                set
                {
                    _Rge1StepDiode2PwrC = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntDiode2Res));
                }
            }
            public bool IsDiode2En
            {
                get
                {
                    return this._isDiode2CheckPwr;
                }
                set
                {
                    _isDiode2CheckPwr = value;
                }
            }
            /// <summary>
            /// Turning LVI mode on or off also sets isLVIVinEn to match, and turning it on disables
            /// the regulated-peripheral control, which zeroes its value. Each nested setter
            /// rebuilds the owner's parameters, so one change causes several rebuilds.
            /// </summary>
            public bool EnLviMode
            {
                get
                {
                    return _enblLviModePwr;
                }
                set
                {
                    _enblLviModePwr = value;
                    // The field is written first; the property setter on the next line writes it
                    // again and triggers a rebuild.
                    _isLVIVinEnPwr = value;
                    isLVIVinEn = value;
                    if (_enblLviModePwr)
                    {
                        isCntRegPeriValEn = false;
                    }
                    NotifyPropertyChange(nameof(EnLviMode));
                    NotifyPropertyChange(nameof(isLVIVinEn));
                }
            }
            /// <summary>
            /// Maps to LVIVin; it is sent along with the LVIMode flag whether or not LVI mode is
            /// on.
            /// </summary>
            public float CntLVIVin
            {
                get
                {
                    return this._Val1LVIVinPwrC;
                }
                set
                {
                    _Val1LVIVinPwrC = value;
                    _pwrCalc.UpdatePowerParamProperies();
                }
            }

            /// <summary>
            /// Range defaults set in the constructor are 3.17 to 3.45, and the value starts at the
            /// minimum. This control has no resolution property.
            /// </summary>
            public float CntLVIVinMin
            {
                get
                {
                    return this._Rge1LoLVIVinPwrC;
                }
                set
                {
                    _Rge1LoLVIVinPwrC = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntLVIVinMin));
                }
            }

            public float CntLVIVinMax
            {
                get
                {
                    return this._Rge1HiLVIVinPwrC;
                }
                set
                {
                    _Rge1HiLVIVinPwrC = value;
                    _pwrCalc.NotifyPropertyChange(nameof(CntLVIVinMax));
                }
            }
            private bool _isLVIVinEnPwr;
            /// <summary>
            /// Stores the LVI input-voltage enable and rebuilds. The flag itself is not copied into
            /// the parameter set.
            /// </summary>
            public bool isLVIVinEn
            {
                get
                {
                    return this._isLVIVinEnPwr;
                }
                set
                {
                    _isLVIVinEnPwr = value;
                    _pwrCalc.UpdatePowerParamProperies();
                }
            }

            private bool _IsLVIModeEnabledPwr;
            /// <summary>
            /// Forced to false by UpdateUIPowerParamProperies. It is not copied into the parameter
            /// set, but its setter still rebuilds.
            /// </summary>
            public bool IsLVIModeEnabled
            {
                get { return _IsLVIModeEnabledPwr; }
                set
                {
                    _IsLVIModeEnabledPwr = value;
                    _pwrCalc.UpdatePowerParamProperies();
                }
            }
            #endregion Properties



        }
        #endregion

        #region PowerBreakDown Data
        /// <summary>
        /// One grid row. Every column is preformatted text, so the grid shows values exactly as
        /// FillRowDgPwrInfo rendered them.
        /// </summary>
        public class PowerDetails
        {
            public string Node { get; set; }
            public string Sourc { get; set; }
            public string BusPower { get; set; }
            public string NodePower { get; set; }
            public string Vin { get; set; }
            public string Ivin { get; set; }
            public string Vnode { get; set; }
            public string Rbetween { get; set; }
            public string Ia { get; set; }
            public string Ib { get; set; }
            public string Isum { get; set; }
        }
        /// <summary>
        /// One picture in the results strip: an image path, a node label such as "Node 1_Local",
        /// and the part-number suffix shown with it. Separator entries carry a single space in both
        /// labels.
        /// </summary>
        public class ImageList
        {
            public ImageList(string imageSourcePath, string nodeDetails, string trxPartNum)
            {
                this.ImageSourcePath = imageSourcePath;
                this.NodeDetails = nodeDetails;
                this.TrxPartNum = trxPartNum;
            }
            public string ImageSourcePath { get; set; }
            public string NodeDetails { get; set; }

            public string TrxPartNum { get; set; }
        }
        #endregion
    }
}
