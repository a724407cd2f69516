/*
 * Lists public string names for the 241x main-node settings file, each value identical to its
 * identifier, so code can use the constant wherever the raw tag or attribute text would go. The
 * names appear in ordinal, case-sensitive order: uppercase letters sort before lowercase, so
 * CTL_Drv comes before Cdu and MSD0 before MsClkSrc.
 */
namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// Element and attribute names of the 241x main-node settings file (MainNode_Imex.ReadMainNodeNCDFromXml).
    /// </summary>
    public static partial class ParamNames
    {
        /// <summary>
        /// Seven numbered names, Ack0Dis to Ack6Dis; the index starts at 0, unlike NTW1 to NTW6
        /// below, which start at 1.
        /// </summary>
        public const string Ack0Dis = "Ack0Dis";
        public const string Ack1Dis = "Ack1Dis";
        public const string Ack2Dis = "Ack2Dis";
        public const string Ack3Dis = "Ack3Dis";
        public const string Ack4Dis = "Ack4Dis";
        public const string Ack5Dis = "Ack5Dis";
        public const string Ack6Dis = "Ack6Dis";
        public const string AverageClockDeviation = "AverageClockDeviation";
        public const string BackoffCycle = "BackoffCycle";
        public const string BusMonNcFr = "BusMonNcFr";
        public const string BusTimeOutEn = "BusTimeOutEn";
        public const string CLK_Drv = "CLK_Drv";
        public const string CTL_Drv = "CTL_Drv";
        public const string Cdu = "Cdu";
        public const string ClkEma = "ClkEma";
        public const string Configuration = "Configuration";
        public const string DCCNodesPre = "DCCNodesPre";
        public const string Diag = "Diag";
        public const string Gated_TSD_RTSD_MSD = "Gated_TSD_RTSD_MSD";
        public const string MSD0 = "MSD0";
        public const string MsClkSrc = "MsClkSrc";
        /// <summary>
        /// Six names, NTW1 to NTW6, numbered from 1; there is no NTW0.
        /// </summary>
        public const string NTW1 = "NTW1";
        public const string NTW2 = "NTW2";
        public const string NTW3 = "NTW3";
        public const string NTW4 = "NTW4";
        public const string NTW5 = "NTW5";
        public const string NTW6 = "NTW6";
        public const string NodeDAD = "NodeDAD";
        public const string NodeDiscStgMode = "NodeDiscStgMode";
        public const string NodeNAD = "NodeNAD";
        public const string NodeRRQEnable = "NodeRRQEnable";
        public const string NongatedTSD_RTSD_MSD = "NongatedTSD_RTSD_MSD";
        public const string PL_Drv = "PL_Drv";
        public const string PeriodTD0 = "PeriodTD0";
        public const string Ping_Cnt = "Ping_Cnt";
        public const string Power = "Power";
        public const string PriM = "PriM";
        public const string Properties = "Properties";
        /// <summary>
        /// RD04Dmc to RD07Dmc stand alone, while RD24Dmc, RD25Dmc, RD30Dmc and RD31Dmc each come
        /// with CustomMask, CustomValue and SwitchW10ToSDNValue names formed by appending those
        /// suffixes to the base name.
        /// </summary>
        public const string RD04Dmc = "RD04Dmc";
        public const string RD05Dmc = "RD05Dmc";
        public const string RD06Dmc = "RD06Dmc";
        public const string RD07Dmc = "RD07Dmc";
        public const string RD24Dmc = "RD24Dmc";
        /// <summary>
        /// For a base such as RD24Dmc the companions are RD24DmcCustomMask, RD24DmcCustomValue and
        /// RD24DmcSwitchW10ToSDNValue; a lookup for one of them must use the full suffixed name,
        /// not the base.
        /// </summary>
        public const string RD24DmcCustomMask = "RD24DmcCustomMask";
        public const string RD24DmcCustomValue = "RD24DmcCustomValue";
        public const string RD24DmcSwitchW10ToSDNValue = "RD24DmcSwitchW10ToSDNValue";
        public const string RD25Dmc = "RD25Dmc";
        public const string RD25DmcCustomMask = "RD25DmcCustomMask";
        public const string RD25DmcCustomValue = "RD25DmcCustomValue";
        public const string RD25DmcSwitchW10ToSDNValue = "RD25DmcSwitchW10ToSDNValue";
        /// <summary>
        /// The RD30Dmc and RD31Dmc groups repeat the same three-suffix pattern, so the four
        /// suffixed groups give twelve companion names besides their four bases.
        /// </summary>
        public const string RD30Dmc = "RD30Dmc";
        public const string RD30DmcCustomMask = "RD30DmcCustomMask";
        public const string RD30DmcCustomValue = "RD30DmcCustomValue";
        public const string RD30DmcSwitchW10ToSDNValue = "RD30DmcSwitchW10ToSDNValue";
        public const string RD31Dmc = "RD31Dmc";
        public const string RD31DmcCustomMask = "RD31DmcCustomMask";
        public const string RD31DmcCustomValue = "RD31DmcCustomValue";
        public const string RD31DmcSwitchW10ToSDNValue = "RD31DmcSwitchW10ToSDNValue";
        public const string RTSD0 = "RTSD0";
        public const string ReceivePhase = "ReceivePhase";
        public const string Reset = "Reset";
        public const string SuperFrameFormat = "SuperFrameFormat";
        public const string SwitchPAsSD_N = "SwitchPAsSD_N";
        public const string SysCfg_SyncFramePinInterruptMode = "SysCfg_SyncFramePinInterruptMode";
        public const string SysCfg_Xcvr_Enable = "SysCfg_Xcvr_Enable";
        /// <summary>
        /// TD0_In, TPD0 and TSD0 come before TestMode because the uppercase D, P and S sort before
        /// the lowercase e.
        /// </summary>
        public const string TD0_In = "TD0_In";
        public const string TPD0 = "TPD0";
        public const string TSD0 = "TSD0";
        public const string TestMode = "TestMode";
        /// <summary>
        /// Seven names start with Tone and sort together through that shared prefix, from
        /// ToneCtl_RegProg to ToneSCycleModSel.
        /// </summary>
        public const string ToneCtl_RegProg = "ToneCtl_RegProg";
        public const string ToneGenFreqExpMax = "ToneGenFreqExpMax";
        public const string ToneGenMode = "ToneGenMode";
        public const string ToneGenModuleDirVal = "ToneGenModuleDirVal";
        public const string ToneLev4_0 = "ToneLev4_0";
        public const string TonePllClkSrc = "TonePllClkSrc";
        public const string ToneSCycleModSel = "ToneSCycleModSel";
        public const string TransmitPhase = "TransmitPhase";
    }
}
