/*
 * Holds the A2B network policy and its defaults, and keeps the rediscovery wait time at or above a
 * minimum. The minimum is 250 when IsHighPowerRediscoveryWaitTime is true and 25 otherwise. The
 * check runs only when RediscoveryWaitTimeInMilliSeconds is assigned, so set the high-power flag
 * first; changing the flag later does not re-check a stored wait time. Each policy builds its own
 * line-fault and stack-debug settings objects in its constructor.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace DortaTor.A2bSdk.Api
{
    /// <summary>
    /// A2B Network Configuration Settings, such as discovery mode, high-power support etc.
    /// </summary>
    [DisplayName("A2B Network Policy")]
    public class A2bNwPolicy
    {
        /// <summary>
        /// Interface a new policy programs the network through.
        /// </summary>
        private const string ADI_A2B_BUS_POLICY_DEFAULT_DIRECT_PRM_INTERFACE = "I2C";

        /// <summary>
        /// Backing fields for the public properties below, which read and write them with no
        /// checks.
        /// </summary>
        private ADI_A2B_DISCOVERY_MODE muxDiscoveryMode;
        private ushort nDelayDscvryCompselfDscvry;
        private bool bSelfDiscover;
        private bool bEnXTalkPerfInvMsg;
        private int nStackExecTimeSliceUS;
        private bool bExternalStackTicker;

        /// <summary>
        /// The setter stores the value and then raises it to the minimum if needed. For example,
        /// with the high-power flag false, setting 10 stores 10, sees 10 &lt; 25 and ends at 25;
        /// with the flag true, setting 100 ends at 250.
        /// </summary>
        [DisplayName("Rediscovery Wait Time")]
        public uint                         RediscoveryWaitTimeInMilliSeconds
        {
            get 
            { 
                return nWaitTimeBeforeRediscovery; 
            }
            set
            {
                nWaitTimeBeforeRediscovery = value;
                ValidateRediscoveryWaitTime();
            }
        }

        /// <summary>
        /// Read-only. Each read recomputes the minimum from the high-power flag and caches it in
        /// nMinimumRediscoveryTime, so that field holds the result of the last read rather than
        /// tracking the flag.
        /// </summary>
        [DisplayName("Minimum Rediscovery Wait Time")]
        public uint                         MinimumRediscoveryWaitTimeInMilliSeconds
        {
            get
            {
                nMinimumRediscoveryTime = GetMiniumRediscoveryWaitTime();
                return nMinimumRediscoveryTime;
            }
        }

        /// <summary>
        /// Public fields created in the constructor; callers may replace or modify them directly.
        /// </summary>
        public ADI_A2B_LINE_FAULT_SETTINGS  oLineFaultDbSettings;
        public ADI_A2B_STACK_DEBUG_SETTINGS oStackDebug;

        /// <summary>
        /// Discovery Mode
        /// </summary>
        [DisplayName("Discovery Mode")]
        public ADI_A2B_DISCOVERY_MODE                       DsvryMode { get
            {
                return muxDiscoveryMode;
            } set
            {
                muxDiscoveryMode = value;
            } }
        [DisplayName("Discovery Start Delay")]
        public ushort nDiscoveryStartDelay { get
            {
                return nDelayDscvryCompselfDscvry;
            }
            set
            {
                this.nDelayDscvryCompselfDscvry = value;
            }
        }
        [DisplayName("Override Bus Self Discovery")]
        public bool bOverrideSelfDisc { get
            {
                return bSelfDiscover;
            }
            set
            {
                bSelfDiscover = value;
            }
        }
        [DisplayName("Enable Cross Talk Fix")]
        public bool bEnXtalkFix {
            get
            {
                return bEnXTalkPerfInvMsg;
            }
            set
            {
                bEnXTalkPerfInvMsg = value;
            }
        }

        [DisplayName("Stack Tick Interval")]
        public int StackTickInterval { get
            {
                return nStackExecTimeSliceUS;
            }
            set
            {
                nStackExecTimeSliceUS = value;
            }
        }

        [DisplayName("Stack Tick Interval")]
        public bool ExternalStackTick
        {
            get
            {
                return bExternalStackTicker;
            }
            set
            {
                bExternalStackTicker = value;
            }
        }

        /// <summary>
        /// Raw stored wait time; the constructor writes it directly, which bypasses validation.
        /// </summary>
        private uint    nWaitTimeBeforeRediscovery;
        private uint    nMinimumRediscoveryTime;

        /// <summary>
        /// Consulted only when the wait time is assigned or the minimum is read.
        /// </summary>
        [DisplayName("High-Power Rediscovery Wait Time flag")]
        public bool IsHighPowerRediscoveryWaitTime { get; set; }

        [DisplayName("First Time Discovery")]
        public bool bFrstTimeDisc
        {
            get;
            set;
        }

        /// <summary>
        /// Starts as "I2C" through the private constant above.
        /// </summary>
        public string DirectPrmInterface { get; set; }

        public A2bNwPolicy()
        {
            this.oLineFaultDbSettings   = new ADI_A2B_LINE_FAULT_SETTINGS();

            this.oStackDebug            = new ADI_A2B_STACK_DEBUG_SETTINGS();

            // Defaults go through the property setters, which for these properties only store the
            // value.
            bOverrideSelfDisc           = true;

            this.bEnXtalkFix            = false;

            this.nDiscoveryStartDelay  = 25;

            this.DsvryMode              = ADI_A2B_DISCOVERY_MODE.A2B_SIMPLE_DISCOVERY;

            this.StackTickInterval      = 25;

            this.ExternalStackTick      = false;

            // Assigns the field rather than the property, so ValidateRediscoveryWaitTime does not
            // run; 25 already equals the non-high-power minimum.
            this.nWaitTimeBeforeRediscovery = 25;

            this.nMinimumRediscoveryTime = 25;

            this.bFrstTimeDisc          = true;

            this.DirectPrmInterface     = ADI_A2B_BUS_POLICY_DEFAULT_DIRECT_PRM_INTERFACE;

            this.bNwContainsChiron = false;

            this.bNwContainsDemeter = false;

            this.bNwContainsPlutus = false;

            this.bNwContainsPlutusMain = false;

            this.bNwContainsDemeterMain = false;

            this.bNwContainsChironsMain = false;

            this.bNwLpsConnectedToMain = false;

            this.IsHighPowerRediscoveryWaitTime = false;

            this.UpSlotSize             = 24;

            this.DnSlotSize             = 24;

            this.PwrMainVin             = 6.5;

        }

        /// <summary>
        /// Plain public fields. bNwContainsCeres and bNwContainsCeresMain are not set by the
        /// constructor and keep the C# default of false.
        /// </summary>
        public bool                         bNwContainsDemeter;
        public bool                         bNwContainsCeres;
        public bool                         bNwContainsPlutus;
        public bool                         bNwContainsChiron;
        public bool                         bNwContainsPlutusMain;
        public bool                         bNwContainsDemeterMain;
        public bool                         bNwContainsCeresMain;
        public bool                         bNwContainsChironsMain;
        public bool                         bNwLpsConnectedToMain;

        /// <summary>
        /// UpSlotSize and DnSlotSize default to 24 and PwrMainVin to 6.5 in the constructor.
        /// </summary>
        public int                          UpSlotSize;

        public int                          DnSlotSize;

        public double                       PwrMainVin;

        /// <summary>
        /// The 250 and 25 here are the same values ValidateRediscoveryWaitTime assigns, so keep the
        /// two in step when changing either.
        /// </summary>
        private uint GetMiniumRediscoveryWaitTime()
        {
            if (this.IsHighPowerRediscoveryWaitTime)
                return 250;
            else
                return 25;
        }

        /// <summary>
        /// Both branches compare against the minimum property, which returns the value each branch
        /// assigns, so the effect is a clamp to the minimum. A value equal to the minimum is kept:
        /// with the flag true, 249 becomes 250 and 250 stays.
        /// </summary>
        private void ValidateRediscoveryWaitTime()
        {
            if (this.IsHighPowerRediscoveryWaitTime)
            {
                if (this.nWaitTimeBeforeRediscovery < this.MinimumRediscoveryWaitTimeInMilliSeconds)
                {
                    this.nWaitTimeBeforeRediscovery = 250;
                }
            }
            else
            {
                if (this.nWaitTimeBeforeRediscovery < this.MinimumRediscoveryWaitTimeInMilliSeconds)
                {
                    this.nWaitTimeBeforeRediscovery = 25;
                }
            }
        }
    }

    /// <summary>
    /// Line-diagnostic options: line diagnostics on by default, post-discovery diagnostics and
    /// auto-rediscovery off, register auto-calculation on.
    /// </summary>
    [DisplayName("A2B Line Diagnostic Settings")]
    public class ADI_A2B_LINE_FAULT_SETTINGS
    {
        [DisplayName("Enable Line Diagnostics")]
        public bool bEnableLineFaultDiag { get; set; }

        [DisplayName("Enable Post Discovery Diagnostics")]
        public bool bEnablePostDiscFaultDiag { get; set; }

        [DisplayName("Auto discovery upon post discovery fault")]
        public bool bAutoDiscoveryOnPDFault { get; set; }

        [DisplayName("Auto retry on critical Fault during discovery")]
        public bool bAutoDiscforInDiscFault { get; set; }

        [DisplayName("Partial Disccovery Flag")]
        public bool CanPerformPartialDiscovery { get; set; }

        /// <summary>
        /// Defaults to 0 in the constructor.
        /// </summary>
        [DisplayName("Number of re-tries")]
        public int nNumAttemptsCritical { get; set; }

        /// <summary>
        /// Defaults to 100 in the constructor.
        /// </summary>
        [DisplayName("Retry Interval")]
        public int RediscoveryInterval { get; set; }


        [DisplayName("Auto Calc register settings")]
        public bool bAutoApplySettings { get; set; }

        public ADI_A2B_LINE_FAULT_SETTINGS()
        {
            bEnableLineFaultDiag         = true;

            bEnablePostDiscFaultDiag     = false;

            bAutoDiscoveryOnPDFault      = false;

            bAutoDiscforInDiscFault      = false;

            this.CanPerformPartialDiscovery = false;

            this.bAutoApplySettings      = true;

            nNumAttemptsCritical         = 0;

            RediscoveryInterval          = 100;
        }
    }

    /// <summary>
    /// Stack trace and sequence-chart options, all off by default.
    /// </summary>
    [DisplayName("A2B Stack Settings")]
    public class ADI_A2B_STACK_DEBUG_SETTINGS
    {
        public bool     bTrace;

        public bool     bSeqChart;

        /// <summary>
        /// TraceLevel and TraceDomain each get 16 entries, all false, in the constructor.
        /// </summary>
        public bool[]   TraceLevel;

        public bool[]   TraceDomain;

        /// <summary>
        /// Not set by the constructor, so it stays null until assigned.
        /// </summary>
        public string FilePath;

        public ADI_A2B_STACK_DEBUG_SETTINGS()
        {
            bTrace = false;

            bSeqChart = false;

            TraceLevel = new bool[16];

            TraceDomain = new bool[16];
        }
    }
}
