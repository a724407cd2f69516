/*
 * Presents an A2B network policy's discovery, line-fault diagnostics, rediscovery timing and
 * stack-debug trace settings as bindable properties, each setter raising PropertyChanged by name.
 * Assigning NetworkPolicy copies the policy's values into these properties and rebuilds the trace
 * level and domain lists. WindowMode then uses the policy's bNwContains flags to decide which
 * discovery-mode radios are enabled and how opaque they are. Selecting a mode radio writes that
 * mode back into NetworkPolicy.DsvryMode. The nested LevelList and DomainList items report
 * checkbox changes to the parent, which turns each change into an index-and-state pair.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.Channels.A2BChannelInternals;

namespace DortaTor.Plugins.SigmaStudioControls.Channels
{
    /// <summary>
    /// Setters store first and notify afterwards, and several then call helpers that set further
    /// properties, so one assignment can raise a chain of notifications.
    /// </summary>
    public class TargetProcessorViewModel : INotifyPropertyChanged
    {
        #region TABLE TRANSLATIONS
        #endregion

        #region NOTIFY_PROPERTY
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Callers pass the property name as a string literal; a string that does not match a
        /// public property name leaves bindings to that property without a refresh.
        /// </summary>
        public void NotifyPropertyChange(string propertyName)
        {
            // ReSharper disable once ExplicitCallerInfoArgument
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion /* NOTIFY_PROPERTY */

        #region TARGET_PROPERTIES

        #region PROPERTIES

        #region CHARCTERIZATION
        /// <summary>
        /// The discovery start delay defaults to 25, inside the 10 to 255 bounds that the Min and
        /// Max properties expose to the view; no setter here clamps against them.
        /// </summary>
        private uint m_u32TargetPropCntDiscoveryStartDelay = 25;
        private uint m_u32CntDiscoveryStartDelayMin = 10;
        private uint m_u32CntDiscoveryStartDelayMax = 255;

        /// <summary>
        /// Mirrors the override-self-discovery checkbox; its setter also drives EnblMode, which
        /// gates the whole group of mode radios.
        /// </summary>
        private bool m_bOverrideBusSelfDiscCheckbox;
        private bool m_bEnbbtnOverrideBusSelfDisc = true;

        private bool m_bEnblMode;

        /// <summary>
        /// Radio selection; Simple starts selected, and SetMode leaves exactly one of the four true
        /// when a policy is loaded.
        /// </summary>
        private bool m_bRdoModeSimple = true;
        private bool m_bRdoModeModified;
        private bool m_bRdoModeOptimized;
        private bool m_bRdoModeAdvanced;

        /// <summary>
        /// Radio enable states; only Simple starts enabled until WindowMode runs for a loaded
        /// policy.
        /// </summary>
        private bool m_bEnRdoModeSimple = true;
        private bool m_bEnRdoModeModified;
        private bool m_bEnRdoModeOptimized;
        private bool m_bEnRdoModeAdvanced;

        /// <summary>
        /// WindowMode sets 0.5 for a disabled mode and 1 for an enabled one.
        /// </summary>
        private double m_bSimpleModeOpacity = 1d;
        private double m_bModifiedModeOpacity = 1d;
        private double m_bOptimizedModeOpacity = 1d;
        private double m_bAdvModeOpacity = 1d;
        #endregion

        #region FAULT_DIAGNOSTICS
        /// <summary>
        /// Enable states of the two fault-diagnostics checkboxes, kept apart from their checked
        /// states below.
        /// </summary>
        private bool m_bEnbChkPostDiscFaultDiag = true;
        private bool m_bEnbChkAutoDiscoveryOnPDFault = true;
        private bool m_bTargetPropChkPostDiscFaultDiag;
        private bool m_bTargetPropChkAutoDiscoveryOnPDFault;
        private bool m_bTargetPropPartialDiscoveryCheckBoxState;
        /// <summary>
        /// Filled once by the constructor through PartialDiscoveryCheckbox.
        /// </summary>
        private string m_strPartialDiscoveryCheckboxToolTipText = "";
        private bool m_bEnbNumCntFaultSetting = true;
        /// <summary>
        /// Drives the partial-discovery checkbox; EnblFaultDiagnostics and the mode radio setters
        /// recompute it.
        /// </summary>
        private bool m_bPDEnable;
        #endregion

        #region FAULT_RANGING
        /// <summary>
        /// Retry count and its bounds, then the rediscovery interval with bounds 50 to 5000; as
        /// with the start delay, values are stored without checking them against the bounds.
        /// </summary>
        private int m_u32TargetPropCntNoofAttempts = 2;
        private int m_u32CntNoofAttemptsMin = -1;
        private uint m_u32CntNoofAttemptsMax = 100;
        private uint m_u32TargetPropCntDiscoveryInterval = 100;
        private uint m_u32CntDiscoveryInternalMin = 50;
        private uint m_u32CntDiscoveryInternalMax = 5000;
        /// <summary>
        /// Starts collapsed; only a policy with bNwContainsDemeterMain set makes the override
        /// control visible.
        /// </summary>
        private string winOverrideBusSelfDiscState = Common.VisibilityCollapsed;

        /// <summary>
        /// The wait time and its minimum come from the policy in SetRedicoveryWaitTime; the maximum
        /// keeps its 999 default because nothing here assigns it from the policy.
        /// </summary>
        private uint u32TargetPropRediscoveryWaitTimeInMilliSeconds;
        private uint u32TargetPropMinRediscoveryWaitTimeInMilliSeconds;
        private uint u32TargetPropMaxRediscoveryWaitTimeInMilliSeconds = 999;
        /// <summary>
        /// Starts at the enum's default member, Visible, until a policy is loaded.
        /// </summary>
        private System.Windows.Visibility RediscoveryWaitTimeNumericUpDownState;
        #endregion

        #region STACK_DEBUG
        private bool m_bTargetPropChkTrace;
        private bool m_bEnblbtnTrackingView;
        private bool m_bTargetPropChkChart;
        private bool m_bEnblbtnChartView;
        private bool m_bListleveldomain;
        /// <summary>
        /// Both lists stay null until a policy is assigned and SetListLevel and SetListDomain build
        /// them.
        /// </summary>
        private ObservableCollection<LevelList> m_ListLevel;
        private ObservableCollection<DomainList> m_ListDomain;
        /// <summary>
        /// Last index-and-state pair built from a level item change; the view reads it through
        /// TargetPropLevelList.
        /// </summary>
        private LevelListSent _levelListSent;
        /// <summary>
        /// Checked state of the level item that changed most recently; read by NotifyDbgLevels.
        /// </summary>
        private bool _checked;

        private string _traceName = string.Empty;

        private DomainListSent _domainListSent;
        private bool _domainChecked;
        private string _domainName = string.Empty;
        #endregion

        #region TARGETPORPERTY
        private string m_strProjectSavedPath = string.Empty;
        private A2bNwPolicy m_networkPolicy;
        private bool m_bLinkDone;
        #endregion
        #endregion /* PROPERTIES */

        /// <summary>
        /// NetworkPolicy is still null here, so OverrideBusSelfDiscChecked only sets EnblMode to
        /// true and skips WindowMode. Both fault checkboxes default to false, so
        /// EnblFaultDiagnostics(false) turns off auto-rediscovery, the fault numerics and PDEnable.
        /// The trace checkbox is false, so the tracking button and the level and domain lists start
        /// disabled.
        /// </summary>
        public TargetProcessorViewModel()
        {
            #region INIT_PROPERTIES
            OverrideBusSelfDiscChecked(true);
            EnblFaultDiagnostics(m_bTargetPropChkPostDiscFaultDiag);
            EnableTraceTrackingViewButton();
            PartialDiscoveryCheckbox();
            #endregion /* INIT_PROPERTIES */
        }

        /// <summary>
        /// Changing the trace checkbox re-evaluates the tracking button and list enables, which
        /// also need a saved project path.
        /// </summary>
        public bool TargetPropChkTrace
        {
            get { return m_bTargetPropChkTrace; }
            set
            {
                m_bTargetPropChkTrace = value;
                NotifyPropertyChange("TargetPropChkTrace");
                EnableTraceTrackingViewButton();
            }
        }

        /// <summary>
        /// Set in this class only by EnableTraceTrackingViewButton.
        /// </summary>
        public bool EnblbtnTrackingView
        {
            get { return m_bEnblbtnTrackingView; }
            set
            {
                m_bEnblbtnTrackingView = value;
                NotifyPropertyChange("EnblbtnTrackingView");
            }
        }

        /// <summary>
        /// Changing the chart checkbox re-evaluates the chart button, which also needs a saved
        /// project path.
        /// </summary>
        public bool TargetPropChkChart
        {
            get { return m_bTargetPropChkChart; }
            set
            {
                m_bTargetPropChkChart = value;
                NotifyPropertyChange("TargetPropChkChart");
                enablechartview();
            }
        }

        public bool EnblbtnChartView
        {
            get { return m_bEnblbtnChartView; }
            set
            {
                m_bEnblbtnChartView = value;
                NotifyPropertyChange("EnblbtnChartView");
            }
        }

        /// <summary>
        /// Enables the level and domain lists; EnableTraceTrackingViewButton keeps it equal to
        /// EnblbtnTrackingView.
        /// </summary>
        public bool Listleveldomain
        {
            get { return m_bListleveldomain; }
            set
            {
                m_bListleveldomain = value;
                NotifyPropertyChange("Listleveldomain");
            }
        }

        public int TargetPropCntNoofAttempts
        {
            get { return m_u32TargetPropCntNoofAttempts; }
            set
            {
                m_u32TargetPropCntNoofAttempts = value;
                NotifyPropertyChange("TargetPropCntNoofAttempts");
            }
        }

        public int CntNoofAttemptsMin
        {
            get { return m_u32CntNoofAttemptsMin; }
            set
            {
                m_u32CntNoofAttemptsMin = value;
                NotifyPropertyChange("CntNoofAttemptsMin");
            }
        }

        public uint CntNoofAttemptsMax
        {
            get { return m_u32CntNoofAttemptsMax; }
            set
            {
                m_u32CntNoofAttemptsMax = value;
                NotifyPropertyChange("CntNoofAttemptsMax");
            }
        }

        public uint TargetPropCntDiscoveryInterval
        {
            get { return m_u32TargetPropCntDiscoveryInterval; }
            set
            {
                m_u32TargetPropCntDiscoveryInterval = value;
                NotifyPropertyChange("TargetPropCntDiscoveryInterval");
            }
        }

        public uint CntDiscoveryInternalMin
        {
            get { return m_u32CntDiscoveryInternalMin; }
            set
            {
                m_u32CntDiscoveryInternalMin = value;
                NotifyPropertyChange("CntDiscoveryInternalMin");
            }
        }

        public uint CntDiscoveryInternalMax
        {
            get { return m_u32CntDiscoveryInternalMax; }
            set
            {
                m_u32CntDiscoveryInternalMax = value;
                NotifyPropertyChange("CntDiscoveryInternalMax");
            }
        }

        public uint TargetPropCntDiscoveryStartDelay
        {
            get { return m_u32TargetPropCntDiscoveryStartDelay; }
            set
            {
                m_u32TargetPropCntDiscoveryStartDelay = value;
                NotifyPropertyChange("TargetPropCntDiscoveryStartDelay");
            }
        }

        public uint CntDiscoveryStartDelayMin
        {
            get { return m_u32CntDiscoveryStartDelayMin; }
            set
            {
                m_u32CntDiscoveryStartDelayMin = value;
                NotifyPropertyChange("CntDiscoveryStartDelayMin");
            }
        }

        public uint CntDiscoveryStartDelayMax
        {
            get { return m_u32CntDiscoveryStartDelayMax; }
            set
            {
                m_u32CntDiscoveryStartDelayMax = value;
                NotifyPropertyChange("CntDiscoveryStartDelayMax");
            }
        }

        /// <summary>
        /// Disabling the override control forces the override checkbox on, which sets EnblMode and,
        /// with a policy loaded, reruns WindowMode; re-enabling leaves the checkbox as it is.
        /// </summary>
        public bool EnblOverrideBusSelfDisc
        {
            get { return m_bEnbbtnOverrideBusSelfDisc; }
            set
            {
                m_bEnbbtnOverrideBusSelfDisc = value;
                NotifyPropertyChange("EnblOverrideBusSelfDisc");
                if (!value)
                {
                    TargetPropOverrideBusSelfDisc = true;
                }
            }
        }

        /// <summary>
        /// The checked value becomes EnblMode, so clearing it disables the whole mode group;
        /// setting it with a policy loaded recomputes which modes are available.
        /// </summary>
        public bool TargetPropOverrideBusSelfDisc
        {
            get { return m_bOverrideBusSelfDiscCheckbox; }
            set
            {
                m_bOverrideBusSelfDiscCheckbox = value;
                NotifyPropertyChange("TargetPropOverrideBusSelfDisc");
                OverrideBusSelfDiscChecked(value);
            }
        }

        public bool EnblMode
        {
            get { return m_bEnblMode; }
            set
            {
                m_bEnblMode = value;
                NotifyPropertyChange("EnblMode");
            }
        }

        /// <summary>
        /// Each mode setter dereferences NetworkPolicy when given true, so selecting a mode expects
        /// a policy to be assigned. Only Simple turns PDEnable on, and only when auto-rediscovery
        /// is both enabled and checked. Setting false just stores the field and leaves the policy
        /// alone.
        /// </summary>
        public bool RdoModeSimple
        {
            get { return m_bRdoModeSimple; }
            set
            {
                m_bRdoModeSimple = value;
                if (value)
                {
                    NetworkPolicy.DsvryMode = ADI_A2B_DISCOVERY_MODE.A2B_SIMPLE_DISCOVERY;
                    NotifyPropertyChange("NetworkPolicy");
                    if (EnblAutoRediscoveryuponFaults && TargetPropChkAutoRediscoveryuponFaults)
                    {
                        PDEnable = true;
                    }
                }
                NotifyPropertyChange("RdoModeSimple");
            }
        }

        /// <summary>
        /// Choosing Modified, and likewise Optimized or Advanced, clears the partial-discovery
        /// checkbox and PDEnable when auto-rediscovery is enabled and checked; otherwise both keep
        /// their values.
        /// </summary>
        public bool RdoModeModified
        {
            get { return m_bRdoModeModified; }
            set
            {
                m_bRdoModeModified = value;
                if (value)
                {
                    NetworkPolicy.DsvryMode = ADI_A2B_DISCOVERY_MODE.A2B_MODIFIED_DISCOVERY;
                    NotifyPropertyChange("NetworkPolicy");
                    if (EnblAutoRediscoveryuponFaults && TargetPropChkAutoRediscoveryuponFaults)
                    {
                        TargetPropPartialDiscoveryCheckBoxState = false;
                        PDEnable = false;
                    }
                }
                NotifyPropertyChange("RdoModeModified");
            }
        }

        public bool RdoModeOptimized
        {
            get { return m_bRdoModeOptimized; }
            set
            {
                m_bRdoModeOptimized = value;
                if (value)
                {
                    NetworkPolicy.DsvryMode = ADI_A2B_DISCOVERY_MODE.A2B_OPTIMIZED_DISCOVERY;
                    NotifyPropertyChange("NetworkPolicy");
                    if (EnblAutoRediscoveryuponFaults && TargetPropChkAutoRediscoveryuponFaults)
                    {
                        TargetPropPartialDiscoveryCheckBoxState = false;
                        PDEnable = false;
                    }
                }
                NotifyPropertyChange("RdoModeOptimized");
            }
        }

        public bool RdoModeAdvanced
        {
            get { return m_bRdoModeAdvanced; }
            set
            {
                m_bRdoModeAdvanced = value;
                if (value)
                {
                    NetworkPolicy.DsvryMode = ADI_A2B_DISCOVERY_MODE.A2B_ADVANCED_DISCOVERY;
                    NotifyPropertyChange("NetworkPolicy");
                    if (EnblAutoRediscoveryuponFaults && TargetPropChkAutoRediscoveryuponFaults)
                    {
                        TargetPropPartialDiscoveryCheckBoxState = false;
                        PDEnable = false;
                    }
                }
                NotifyPropertyChange("RdoModeAdvanced");
            }
        }

        public bool EnRdoModeSimple
        {
            get { return m_bEnRdoModeSimple; }
            set
            {
                m_bEnRdoModeSimple = value;
                NotifyPropertyChange("EnRdoModeSimple");
            }
        }

        public bool EnRdoModeModified
        {
            get { return m_bEnRdoModeModified; }
            set
            {
                m_bEnRdoModeModified = value;
                NotifyPropertyChange("EnRdoModeModified");
            }
        }

        public bool EnRdoModeOptimized
        {
            get { return m_bEnRdoModeOptimized; }
            set
            {
                m_bEnRdoModeOptimized = value;
                NotifyPropertyChange("EnRdoModeOptimized");
            }
        }

        public bool EnRdoModeAdvanced
        {
            get { return m_bEnRdoModeAdvanced; }
            set
            {
                m_bEnRdoModeAdvanced = value;
                NotifyPropertyChange("EnRdoModeAdvanced");
            }
        }

        public double SimpleModeOpacity
        {
            get { return m_bSimpleModeOpacity; }
            set
            {
                m_bSimpleModeOpacity = value;
                NotifyPropertyChange("SimpleModeOpacity");
            }
        }

        public double ModifiedModeOpacity
        {
            get { return m_bModifiedModeOpacity; }
            set
            {
                m_bModifiedModeOpacity = value;
                NotifyPropertyChange("ModifiedModeOpacity");
            }
        }

        public double OptimizedModeOpacity
        {
            get { return m_bOptimizedModeOpacity; }
            set
            {
                m_bOptimizedModeOpacity = value;
                NotifyPropertyChange("OptimizedModeOpacity");
            }
        }

        public double AdvModeOpacity
        {
            get { return m_bAdvModeOpacity; }
            set
            {
                m_bAdvModeOpacity = value;
                NotifyPropertyChange("AdvModeOpacity");
            }
        }

        public bool EnblEnableLineFaultDiagnostics
        {
            get { return m_bEnbChkPostDiscFaultDiag; }
            set
            {
                m_bEnbChkPostDiscFaultDiag = value;
                NotifyPropertyChange("EnblEnableLineFaultDiagnostics");
            }
        }

        /// <summary>
        /// Enable state of the auto-rediscovery checkbox; EnblFaultDiagnostics ties it to the
        /// line-fault diagnostics checkbox.
        /// </summary>
        public bool EnblAutoRediscoveryuponFaults
        {
            get { return m_bEnbChkAutoDiscoveryOnPDFault; }
            set
            {
                m_bEnbChkAutoDiscoveryOnPDFault = value;
                NotifyPropertyChange("EnblAutoRediscoveryuponFaults");
            }
        }

        /// <summary>
        /// Both fault checkboxes call EnblFaultDiagnostics with the line-fault value, so changing
        /// either one recomputes the auto-rediscovery enable, the fault numerics and PDEnable.
        /// </summary>
        public bool TargetPropChkEnableLineFaultDiagnostics
        {
            get { return m_bTargetPropChkPostDiscFaultDiag; }
            set
            {
                m_bTargetPropChkPostDiscFaultDiag = value;
                NotifyPropertyChange("TargetPropChkEnableLineFaultDiagnostics");
                EnblFaultDiagnostics(m_bTargetPropChkPostDiscFaultDiag);
            }
        }

        public bool TargetPropChkAutoRediscoveryuponFaults
        {
            get { return m_bTargetPropChkAutoDiscoveryOnPDFault; }
            set
            {
                m_bTargetPropChkAutoDiscoveryOnPDFault = value;
                NotifyPropertyChange("TargetPropChkAutoRediscoveryuponFaults");
                EnblFaultDiagnostics(m_bTargetPropChkPostDiscFaultDiag);
            }
        }

        public bool TargetPropPartialDiscoveryCheckBoxState
        {
            get { return m_bTargetPropPartialDiscoveryCheckBoxState; }
            set
            {
                m_bTargetPropPartialDiscoveryCheckBoxState = value;
                NotifyPropertyChange("TargetPropPartialDiscoveryCheckBoxState");
            }
        }

        /// <summary>
        /// The getter is constant and the setter ignores its value; any assignment just re-raises
        /// notifications for this property and NetworkPolicy so bindings re-read the policy.
        /// </summary>
        public int TargetPropRefreshButton //for refresh button to update the UI
        {
            get { return 1; }
            set
            {
                NotifyPropertyChange("TargetPropRefreshButton");
                NotifyPropertyChange("NetworkPolicy");
            }
        }

        /// <summary>
        /// Read-only and never notified, so the view sees the text the constructor set.
        /// </summary>
        public string PartialDiscoveryCheckboxToolTipText
        {
            get { return m_strPartialDiscoveryCheckboxToolTipText; }
        }

        public bool EnblFaultNumerics
        {
            get { return m_bEnbNumCntFaultSetting; }
            set
            {
                m_bEnbNumCntFaultSetting = value;
                NotifyPropertyChange("EnblFaultNumerics");
            }
        }

        public bool PDEnable
        {
            get { return m_bPDEnable; }
            set
            {
                m_bPDEnable = value;
                NotifyPropertyChange("PDEnable");
            }
        }

        /// <summary>
        /// Holds a visibility string from Common rather than a Visibility value.
        /// </summary>
        public string OverrideBusSelfDiscVisibility
        {
            get { return winOverrideBusSelfDiscState; }
            set
            {
                winOverrideBusSelfDiscState = value;
                NotifyPropertyChange("OverrideBusSelfDiscVisibility");
            }
        }

        public uint TargetPropRediscoveryWaitTimeInMilliSeconds
        {
            get { return u32TargetPropRediscoveryWaitTimeInMilliSeconds; }
            set
            {
                u32TargetPropRediscoveryWaitTimeInMilliSeconds = value;
                NotifyPropertyChange("TargetPropRediscoveryWaitTimeInMilliSeconds");
            }
        }

        public uint TargetPropMinimumRediscoveryWaitTimeInMilliSeconds
        {
            get { return u32TargetPropMinRediscoveryWaitTimeInMilliSeconds; }
            set
            {
                u32TargetPropMinRediscoveryWaitTimeInMilliSeconds = value;
                NotifyPropertyChange("TargetPropMinimumRediscoveryWaitTimeInMilliSeconds");
            }
        }

        public uint TargetPropMaximumRediscoveryWaitTimeInMilliSeconds
        {
            get { return u32TargetPropMaxRediscoveryWaitTimeInMilliSeconds; }
            set
            {
                u32TargetPropMaxRediscoveryWaitTimeInMilliSeconds = value;
                NotifyPropertyChange("TargetPropMaximumRediscoveryWaitTimeInMilliSeconds");
            }
        }

        /// <summary>
        /// Hidden keeps the control's layout space while not drawing it, unlike Collapsed.
        /// </summary>
        public System.Windows.Visibility RediscoveryWaitTimeNumericUpDownVisibility
        {
            get { return RediscoveryWaitTimeNumericUpDownState; }
            set
            {
                RediscoveryWaitTimeNumericUpDownState = value;
                NotifyPropertyChange("RediscoveryWaitTimeNumericUpDownVisibility");
            }
        }

        /// <summary>
        /// SetListLevel replaces the whole collection on each policy load, so item objects do not
        /// carry over from one policy to the next.
        /// </summary>
        public ObservableCollection<LevelList> ListLevel
        {
            get { return m_ListLevel; }
            set
            {
                m_ListLevel = value;
                NotifyPropertyChange("ListLevel");
            }
        }

        /// <summary>
        /// Expects at least eight flags from the policy's TraceLevel array, mapped by position to
        /// fixed level names, the last for all levels; a shorter array throws
        /// IndexOutOfRangeException. Each item's constructor sets Checked before its name, so the
        /// parent gets a null TraceName and NotifyDbgLevels returns before reading ListLevel, which
        /// still holds the old list at that point. TraceChecked ends up holding the last flag.
        /// </summary>
        private void SetListLevel(bool[] bLevels)
        {
            ObservableCollection<LevelList> collection = new ObservableCollection<LevelList>
                                            {
                                             new LevelList(this, @bLevels[0], Common.Error),
                                             new LevelList(this, @bLevels[1], Common.Events),
                                             new LevelList(this, @bLevels[2], Common.Warning),
                                             new LevelList(this, @bLevels[3], Common.GeneralInfo),
                                             new LevelList(this, @bLevels[4], Common.Fsm),
                                             new LevelList(this, @bLevels[5], Common.StackVerbose),
                                             new LevelList(this, @bLevels[6], Common.Frame),
                                             new LevelList(this, @bLevels[7], Common.AllLevels)
                                            };

            // The ListLevel setter raises a change notification, so a bound view sees the new
            // list.
            ListLevel = collection;
        }

        public ObservableCollection<DomainList> ListDomain
        {
            get { return m_ListDomain; }
            set
            {
                m_ListDomain = value;
                NotifyPropertyChange("ListDomain");
            }
        }

        /// <summary>
        /// Same scheme as SetListLevel with seven domain flags, the last for all domains; building
        /// the items leaves DomainName null and DomainChecked equal to the last flag without
        /// raising TargetPropDomainList.
        /// </summary>
        private void SetListDomain(bool[] bDomains)
        {
            ObservableCollection<DomainList> collection = new ObservableCollection<DomainList>
                                            {
                                             new DomainList(this, @bDomains[0], Common.Boot),
                                             new DomainList(this, @bDomains[1], Common.Discovery),
                                             new DomainList(this, @bDomains[2], Common.RegDownload),
                                             new DomainList(this, @bDomains[3], Common.Services),
                                             new DomainList(this, @bDomains[4], Common.DiagAfterDisc),
                                             new DomainList(this, @bDomains[5], Common.Gpio),
                                             new DomainList(this, @bDomains[6], Common.AllDomains)
                                            };

            ListDomain = collection;
        }

        /// <summary>
        /// Index-and-state pair for the most recently toggled level item, rebuilt by
        /// NotifyDbgLevels each time TraceName is set to a non-empty name.
        /// </summary>
        public LevelListSent TargetPropLevelList
        {
            get { return _levelListSent; }
            set
            {
                _levelListSent = value;
                NotifyPropertyChange("TargetPropLevelList");
            }
        }

        /// <summary>
        /// Plain field without notification; LevelList.Checked sets it before TraceName so that
        /// NotifyDbgLevels, which TraceName triggers, reads the new state.
        /// </summary>
        public bool TraceChecked
        {
            get { return _checked; }
            set { _checked = value; }
        }

        /// <summary>
        /// Any assignment, even the same name again, rebuilds TargetPropLevelList; a null or empty
        /// name changes nothing else.
        /// </summary>
        public string TraceName
        {
            get { return _traceName; }
            set
            {
                _traceName = value;
                NotifyDbgLevels();
            }
        }

        public DomainListSent TargetPropDomainList
        {
            get { return _domainListSent; }
            set
            {
                _domainListSent = value;
                NotifyPropertyChange("TargetPropDomainList");
            }
        }

        /// <summary>
        /// Same role as TraceChecked for the domain list: set before DomainName so NotifyDbgDomains
        /// reads the new state.
        /// </summary>
        public bool DomainChecked
        {
            get { return _domainChecked; }
            set { _domainChecked = value; }
        }

        public string DomainName
        {
            get { return _domainName; }
            set
            {
                _domainName = value;
                NotifyDbgDomains();
            }
        }

        /// <summary>
        /// A null or empty path returns early, so the trace and chart buttons keep whatever enable
        /// state they had; a non-empty path re-evaluates both.
        /// </summary>
        public string ProjectSavedPath
        {
            get { return m_strProjectSavedPath; }
            set
            {
                m_strProjectSavedPath = value;
                if (string.IsNullOrEmpty(m_strProjectSavedPath)) return;
                EnableTraceTrackingViewButton();
                enablechartview();
            }
        }

        /// <summary>
        /// A null policy is stored with no notification or recomputation. Otherwise the values are
        /// copied in first, and only then is the override control's visibility decided: a network
        /// with a Demeter main shows it and applies the checkbox value just loaded, while any other
        /// network hides it and passes true to OverrideBusSelfDiscChecked, which reruns WindowMode.
        /// </summary>
        public A2bNwPolicy NetworkPolicy
        {
            get { return m_networkPolicy; }
            set
            {
                m_networkPolicy = value;
                if (m_networkPolicy == null) return;
                SetNetworkPolicy();
                if (NetworkPolicy.bNwContainsDemeterMain)
                {
                    OverrideBusSelfDiscVisibility = Common.VisibilityVisible;
                    OverrideBusSelfDiscChecked(TargetPropOverrideBusSelfDisc);
                }
                else if(NetworkPolicy.bNwContainsPlutusMain)
                {
                    OverrideBusSelfDiscVisibility = Common.VisibilityCollapsed;
                    OverrideBusSelfDiscChecked(true);
                }
                else
                {
                    OverrideBusSelfDiscVisibility = Common.VisibilityCollapsed;
                    OverrideBusSelfDiscChecked(true);
                }

                NotifyPropertyChange("NetworkPolicy");
            }
        }

        public bool LinkDone
        {
            get { return m_bLinkDone; }
            set
            {
                m_bLinkDone = value;
                NotifyPropertyChange("LinkDone");
            }
        }
        #endregion /* TARGET_PROPERTIES */

        #region METHODS
        /// <summary>
        /// The tracking button and the level and domain lists need both the trace checkbox and a
        /// non-empty saved project path; without either one they are disabled.
        /// </summary>
        private void EnableTraceTrackingViewButton()
        {
            if (TargetPropChkTrace && !string.IsNullOrEmpty(ProjectSavedPath))
            {
                EnblbtnTrackingView = true;
                Listleveldomain = true;
            }
            else
            {
                EnblbtnTrackingView = false;
                Listleveldomain = false;
            }
        }

        /// <summary>
        /// The chart button follows the same rule with the chart checkbox.
        /// </summary>
        public void enablechartview()
        {
            if (TargetPropChkChart && !string.IsNullOrEmpty(ProjectSavedPath))
            {
                EnblbtnChartView = true;
            }
            else
            {
                EnblbtnChartView = false;
            }
        }

        /// <summary>
        /// The argument is the line-fault diagnostics state. Example: line-fault on and
        /// auto-rediscovery checked enable the numerics, and PDEnable is true only while Simple is
        /// the selected radio. With line-fault off, auto-rediscovery, the numerics and PDEnable are
        /// all disabled whatever the auto checkbox holds.
        /// </summary>
        private void EnblFaultDiagnostics(bool bEnblFaultDiagnostics)
        {
            EnblAutoRediscoveryuponFaults = bEnblFaultDiagnostics;
            EnblFaultNumerics = bEnblFaultDiagnostics ? TargetPropChkAutoRediscoveryuponFaults : false;
            
            if (RdoModeSimple)
            {
                PDEnable = EnblFaultNumerics ? true : false;
            }
            else
            {
                PDEnable = false;
            }
        }

        /// <summary>
        /// The argument becomes EnblMode; mode availability is recalculated only when it is true
        /// and a policy is present, so passing false leaves the radio enable states as they were.
        /// </summary>
        private void OverrideBusSelfDiscChecked(bool selectVal)
        {
            EnblMode = selectVal;
            if (EnblMode && NetworkPolicy != null)
            {
                WindowMode();
            }

        }

        /// <summary>
        /// Branches are tested in order and the first match wins, so a network flagged with both
        /// Chiron and Ceres but neither Demeter nor Plutus gets all four modes from the first
        /// branch. Only enable states and opacity change here; the radio selection changes only in
        /// the Plutus-main case that falls through to Simple.
        /// </summary>
        private void WindowMode()
        {
            if (((NetworkPolicy.bNwContainsChiron && !NetworkPolicy.bNwContainsDemeter) &&
                  !NetworkPolicy.bNwContainsPlutus))
            {
                EnblMode = true;
                EnRdoModeSimple = true;
                EnRdoModeOptimized = true;
                EnRdoModeAdvanced = true;
                EnRdoModeModified = true;

                SimpleModeOpacity = 1d;
                OptimizedModeOpacity = 1d;
                ModifiedModeOpacity = 1d;
                AdvModeOpacity = 1d;
            }

            else if (NetworkPolicy.bNwContainsCeres || NetworkPolicy.bNwContainsCeresMain)
            {
                // Ceres networks allow Simple only.
                EnblMode = true;
                EnRdoModeSimple = true;
                SimpleModeOpacity = 1d;
                EnRdoModeOptimized = false;
                OptimizedModeOpacity = 0.5;
                EnRdoModeAdvanced = false;
                AdvModeOpacity = 0.5;
                EnRdoModeModified = false;
                ModifiedModeOpacity = 0.5;
            }

            else if (NetworkPolicy.bNwContainsDemeter && (NetworkPolicy.bNwContainsPlutus != true))
            {
                // Demeter without Plutus allows every mode except Advanced.
                EnblMode = true;
                EnRdoModeSimple = true;
                EnRdoModeOptimized = true;
                EnRdoModeAdvanced = false;
                EnRdoModeModified = true;

                SimpleModeOpacity = 1d;
                OptimizedModeOpacity = 1d;
                ModifiedModeOpacity = 1d;
                AdvModeOpacity = 0.5;
            }

            else if (NetworkPolicy.bNwContainsPlutusMain)
            {
                // With a Plutus main, Advanced is off. Optimized and Modified need either
                // bNwLpsConnectedToMain or a PwrMainVin of at least 6.5, so 6.5 itself qualifies
                // and 6.4 without that connection does not.
                EnblMode = true;
                EnRdoModeSimple = true;
                EnRdoModeAdvanced = false;
                SimpleModeOpacity = 1d;
                AdvModeOpacity = 0.5;

                if ((NetworkPolicy.bNwLpsConnectedToMain))
                {
                    EnRdoModeOptimized = true;
                    EnRdoModeModified = true;
                    OptimizedModeOpacity = 1d;
                    ModifiedModeOpacity = 1d;
                }

                else if ((NetworkPolicy.PwrMainVin >= 6.5))
                {
                    EnRdoModeOptimized = true;
                    EnRdoModeModified = true;
                    OptimizedModeOpacity = 1d;
                    ModifiedModeOpacity = 1d;
                }
                else
                {
                    EnRdoModeOptimized = false;
                    EnRdoModeModified = false;
                    // Setting the Simple radio through its property writes A2B_SIMPLE_DISCOVERY
                    // into NetworkPolicy.DsvryMode, replacing whatever mode the policy held.
                    RdoModeSimple = true;
                    OptimizedModeOpacity = 0.5;
                    ModifiedModeOpacity = 0.5;
                    SimpleModeOpacity = 1d;
                }

                OverrideBusSelfDiscVisibility = Common.VisibilityCollapsed;
            }
            
            else
            {
                // Any other network offers Simple and Modified only.
                EnblMode = true;
                EnRdoModeSimple = true;
                EnRdoModeOptimized = false;
                EnRdoModeAdvanced = false;
                EnRdoModeModified = true;

                SimpleModeOpacity = 1d;
                OptimizedModeOpacity = 0.5;
                ModifiedModeOpacity = 1d;
                AdvModeOpacity = 0.5;
            }
        }

        /// <summary>
        /// Finds the position of the first level item whose name equals TraceName; if none matches,
        /// the index stays 0. Example: checking the third item, named Common.Warning, sets
        /// TraceChecked to true and TraceName to that name, which yields LevelListSent(true, 2).
        /// </summary>
        private void NotifyDbgLevels()
        {
            int iCounter = 0;
            if (!string.IsNullOrEmpty(TraceName))
            {

                if (ListLevel.Any(c => c.LevelName == TraceName))
                {
                    iCounter = ListLevel.IndexOf(ListLevel.First(c => c.LevelName == TraceName));
                }
                TargetPropLevelList = new LevelListSent(TraceChecked, iCounter);
            }
        }

        /// <summary>
        /// Same lookup over ListDomain; checking the second item, Common.Discovery, yields
        /// DomainListSent(true, 1), and an unmatched name maps to index 0.
        /// </summary>
        private void NotifyDbgDomains()
        {
            int iCounter = 0;
            if (!string.IsNullOrEmpty(DomainName))
            {
                if (ListDomain.Any(c => c.DomainName == DomainName))
                {
                    iCounter = ListDomain.IndexOf(ListDomain.First(c => c.DomainName == DomainName));
                }               
                TargetPropDomainList = new DomainListSent(DomainChecked, iCounter);
            }
        }

        /// <summary>
        /// Sets only the radio and enable fields for the given mode, and sets them directly, so no
        /// change notification is raised and NetworkPolicy.DsvryMode is not written back. The other
        /// modes' radio fields are cleared; their enable fields keep whatever values they had.
        /// Unknown values fall back to Simple.
        /// </summary>
        private void SetMode(ADI_A2B_DISCOVERY_MODE eMode)
        {
            m_bRdoModeSimple = m_bRdoModeModified = m_bRdoModeOptimized = m_bRdoModeAdvanced = false;
            switch (eMode)
            {
                case ADI_A2B_DISCOVERY_MODE.A2B_SIMPLE_DISCOVERY:
                    m_bRdoModeSimple = true;
                    m_bEnRdoModeSimple = true;
                    break;
                case ADI_A2B_DISCOVERY_MODE.A2B_MODIFIED_DISCOVERY:
                    m_bRdoModeModified = true;
                    m_bEnRdoModeModified = true;
                    break;
                case ADI_A2B_DISCOVERY_MODE.A2B_OPTIMIZED_DISCOVERY:
                    m_bRdoModeOptimized = true;
                    m_bEnRdoModeOptimized = true;
                    break;
                case ADI_A2B_DISCOVERY_MODE.A2B_ADVANCED_DISCOVERY:
                    m_bRdoModeAdvanced = true;
                    m_bEnRdoModeAdvanced = true;
                    break;
                default:
                    m_bRdoModeSimple = true;
                    m_bEnRdoModeSimple = true;
                    break;
            }
        }

        /// <summary>
        /// Copy order matters. The fault checkboxes run EnblFaultDiagnostics before SetMode, so
        /// PDEnable is computed from the radio state held before this policy's mode is applied. The
        /// override checkbox may run WindowMode, and with it a write to DsvryMode, before SetMode
        /// reads DsvryMode.
        /// </summary>
        private void SetNetworkPolicy()
        {
            TargetPropCntDiscoveryStartDelay = NetworkPolicy.nDiscoveryStartDelay;
            TargetPropChkEnableLineFaultDiagnostics = NetworkPolicy.oLineFaultDbSettings.bEnablePostDiscFaultDiag;
            TargetPropChkAutoRediscoveryuponFaults = NetworkPolicy.oLineFaultDbSettings.bAutoDiscoveryOnPDFault;
            TargetPropPartialDiscoveryCheckBoxState = NetworkPolicy.oLineFaultDbSettings.CanPerformPartialDiscovery;
            TargetPropCntNoofAttempts = NetworkPolicy.oLineFaultDbSettings.nNumAttemptsCritical;
            TargetPropCntDiscoveryInterval = (uint)NetworkPolicy.oLineFaultDbSettings.RediscoveryInterval;
            TargetPropChkTrace = NetworkPolicy.oStackDebug.bTrace;
            TargetPropChkChart = NetworkPolicy.oStackDebug.bSeqChart;
            TargetPropOverrideBusSelfDisc = NetworkPolicy.bOverrideSelfDisc;
            SetMode(NetworkPolicy.DsvryMode);
            SetListLevel(NetworkPolicy.oStackDebug.TraceLevel);
            SetListDomain(NetworkPolicy.oStackDebug.TraceDomain);
            SetRedicoveryWaitTime();
        }

        /// <summary>
        /// Sets the fields directly, so no notification is raised; it runs only from the
        /// constructor.
        /// </summary>
        private void PartialDiscoveryCheckbox()
        {
            m_bTargetPropPartialDiscoveryCheckBoxState = false;
            m_strPartialDiscoveryCheckboxToolTipText = Common.PartialDiscoveryCheckBoxTooltip;
        }

        private void SetRedicoveryWaitTime()
        {
            TargetPropRediscoveryWaitTimeInMilliSeconds = NetworkPolicy.RediscoveryWaitTimeInMilliSeconds;
            TargetPropMinimumRediscoveryWaitTimeInMilliSeconds = NetworkPolicy.MinimumRediscoveryWaitTimeInMilliSeconds;
            SetRediscoveryWaitTimeVisibility();
        }

        /// <summary>
        /// Networks with Chiron but neither Demeter nor Plutus hide the wait-time control, using
        /// the same test as WindowMode's first branch; every other network shows it.
        /// </summary>
        private void SetRediscoveryWaitTimeVisibility()
        {
            if (NetworkPolicy.bNwContainsChiron &&
                !NetworkPolicy.bNwContainsDemeter &&
                !NetworkPolicy.bNwContainsPlutus)
            {
                RediscoveryWaitTimeNumericUpDownVisibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                RediscoveryWaitTimeNumericUpDownVisibility = System.Windows.Visibility.Visible;
            }
        }
        #endregion /* METHODS */
    
        #region CLASS LevelList
        /// <summary>
        /// One row of the trace-level list. Each change to Checked, including the one in the
        /// constructor, pushes this row's state and name to the parent view model. Because the
        /// constructor sets Checked before LevelName, that first push carries a null name and
        /// triggers nothing further.
        /// </summary>
        public class LevelList
        {
            private TargetProcessorViewModel tpVm;
            public LevelList(TargetProcessorViewModel tpVm, bool bchecked, string sLevelName)
            {
                this.tpVm = tpVm;
                Checked = bchecked;
                LevelName = sLevelName;
            }

            private bool _checked;
            public bool Checked
            {
                get { return _checked; }
                set
                {
                    _checked = value;
                    tpVm.TraceChecked = _checked;
                    tpVm.TraceName = LevelName;
                }
            }

            private string _LevelName;
            public string LevelName
            {
                get { return _LevelName; }
                set
                {
                    _LevelName = value;
                }
            }
        }
        #endregion

        #region CLASS DomainList
        /// <summary>
        /// Domain counterpart of LevelList, reporting to DomainChecked and then DomainName in the
        /// same order, with the same null name during construction.
        /// </summary>
        public class DomainList
        {
            private TargetProcessorViewModel tpVm;
            public DomainList(TargetProcessorViewModel tpVm, bool bchecked, string sDomainName)
            {
                this.tpVm = tpVm;
                Checked = bchecked;
                DomainName = sDomainName;
            }

            private bool _checked;
            public bool Checked
            {
                get { return _checked; }
                set
                {
                    _checked = value;
                    tpVm.DomainChecked = _checked;
                    tpVm.DomainName = DomainName;
                }
            }

            private string _DomainName;
            public string DomainName
            {
                get { return _DomainName; }
                set
                {
                    _DomainName = value;
                }
            }
        }
        #endregion
    }
}
