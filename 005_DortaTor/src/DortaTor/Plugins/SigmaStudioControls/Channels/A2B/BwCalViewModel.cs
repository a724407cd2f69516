using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.BWcalc;

namespace DortaTor.Plugins.SigmaStudioControls.Channels.A2B
{
    /// <summary>
    /// View model of the bandwidth calculation window (A2BBwCal). BwUI copies the channel's bandwidth
    /// properties into it and forwards its changes (BWCalResultData, BWGetRespTime, the formula and
    /// response-cycle settings) to the channel under the same names.
    /// </summary>
    public class BwCalViewModel : INotifyPropertyChanged
    {
        private bool bwLinkStatus;
        private bool enblBandwidthSection;
        private A2bNwPolicy networkPolicy;
        private Dictionary<int, string> nodeNames;
        private BwParams bwCalcNwParams;
        private double overallCableLength;
        private bool bwIsAccurate;
        private bool bwIsConservative;
        private bool chkFormulaA;
        private bool chkFormulaB;
        private bool chkAutoCalculate;
        private bool chkEditRespCycs;
        private double cntCableDelay;
        private double cntDelayABNode;
        private string sampleRate;
        private ushort mainNodeRespCycle;
        private string mainRespCycle = "0x";
        private int bwCalcReadReg;
        private uint bwCalcSubCnt;
        private int bwCalcTotalDnA;
        private int bwCalcTotalUpB;
        private bool enableChartBreakDown;
        private BwCalc bwDetails;
        private bool bwCalResultData;
        private int bwGetRespTime;
        private string txtBandwidthResults;
        private DataTable bwDetailsTable;

        public BwCalViewModel()
        {
            // The frame lengths shown in the saved summary are the bus constants.
            TxtSCFLength = BwCalcConsts.Scf.ToString();
            TxtSRFLength = BwCalcConsts.Srf.ToString();
            TxtSuperFrameLength = BwCalcConsts.SF.ToString();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised when new bandwidth results (BwDetails) arrive, so the view writes its summary text.
        /// </summary>
        public event Action PopulateTextField;

        public void NotifyPropertyChange(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public bool BwLinkStatus { get => bwLinkStatus; set { bwLinkStatus = value; NotifyPropertyChange(nameof(BwLinkStatus)); } }

        public bool EnblBandwidth_section { get => enblBandwidthSection; set { enblBandwidthSection = value; NotifyPropertyChange(nameof(EnblBandwidth_section)); } }

        public A2bNwPolicy NetworkPolicy { get => networkPolicy; set { networkPolicy = value; NotifyPropertyChange(nameof(NetworkPolicy)); } }

        public Dictionary<int, string> NodeNames { get => nodeNames; set { nodeNames = value; NotifyPropertyChange(nameof(NodeNames)); } }

        public BwParams BwCalcNwParams { get => bwCalcNwParams; set { bwCalcNwParams = value; NotifyPropertyChange(nameof(BwCalcNwParams)); } }

        public double OverallCableLength { get => overallCableLength; set { overallCableLength = value; NotifyPropertyChange(nameof(OverallCableLength)); } }

        /// <summary>The overall cable length, as the saved summary's "Max Network Length".</summary>
        public double CntOverallCable => OverallCableLength;

        public bool BwIsAccurate { get => bwIsAccurate; set { bwIsAccurate = value; NotifyPropertyChange(nameof(BwIsAccurate)); } }

        public bool BwIsConservative { get => bwIsConservative; set { bwIsConservative = value; NotifyPropertyChange(nameof(BwIsConservative)); } }

        public bool ChkFormulaA { get => chkFormulaA; set { chkFormulaA = value; NotifyPropertyChange(nameof(ChkFormulaA)); } }

        public bool ChkFormulaB { get => chkFormulaB; set { chkFormulaB = value; NotifyPropertyChange(nameof(ChkFormulaB)); } }

        public bool ChkAutoCalculate { get => chkAutoCalculate; set { chkAutoCalculate = value; NotifyPropertyChange(nameof(ChkAutoCalculate)); } }

        public bool ChkEditRESPCYCS { get => chkEditRespCycs; set { chkEditRespCycs = value; NotifyPropertyChange(nameof(ChkEditRESPCYCS)); } }

        public double CntCableDelay { get => cntCableDelay; set { cntCableDelay = value; NotifyPropertyChange(nameof(CntCableDelay)); } }

        public double CntDelayABNode { get => cntDelayABNode; set { cntDelayABNode = value; NotifyPropertyChange(nameof(CntDelayABNode)); } }

        public string SampleRate { get => sampleRate; set { sampleRate = value; NotifyPropertyChange(nameof(SampleRate)); } }

        /// <summary>
        /// The main node's response cycle; it is also shown, as "0x" and hex digits, in the box the
        /// user edits before applying it to the sub nodes.
        /// </summary>
        public ushort MainNodeRespCycle
        {
            get => mainNodeRespCycle;
            set
            {
                mainNodeRespCycle = value;
                NotifyPropertyChange(nameof(MainNodeRespCycle));
                MainRespCycle = "0x" + value.ToString("X2");
            }
        }

        public string MainRespCycle { get => mainRespCycle; set { mainRespCycle = value; NotifyPropertyChange(nameof(MainRespCycle)); } }

        public int BwCalcReadReg { get => bwCalcReadReg; set { bwCalcReadReg = value; NotifyPropertyChange(nameof(BwCalcReadReg)); } }

        public uint BwCalcSubCnt { get => bwCalcSubCnt; set { bwCalcSubCnt = value; NotifyPropertyChange(nameof(BwCalcSubCnt)); } }

        public int BwCalcTotalDnA { get => bwCalcTotalDnA; set { bwCalcTotalDnA = value; NotifyPropertyChange(nameof(BwCalcTotalDnA)); } }

        public int BwCalcTotalUpB { get => bwCalcTotalUpB; set { bwCalcTotalUpB = value; NotifyPropertyChange(nameof(BwCalcTotalUpB)); } }

        public bool EnableChartBreakDown { get => enableChartBreakDown; set { enableChartBreakDown = value; NotifyPropertyChange(nameof(EnableChartBreakDown)); } }

        /// <summary>
        /// The channel's bandwidth results; new results fill the summary text and the details table.
        /// </summary>
        public BwCalc BwDetails
        {
            get => bwDetails;
            set
            {
                bwDetails = value;
                NotifyPropertyChange(nameof(BwDetails));
                if (bwDetails != null)
                {
                    PopulateTextField?.Invoke();
                }
            }
        }

        /// <summary>Trigger: asks the channel to run the bandwidth calculation (its results come back under this name).</summary>
        public bool BWCalResultData { get => bwCalResultData; set { bwCalResultData = value; NotifyPropertyChange(nameof(BWCalResultData)); } }

        /// <summary>Trigger: the response cycle the channel writes to the sub nodes.</summary>
        public int BWGetRespTime { get => bwGetRespTime; set { bwGetRespTime = value; NotifyPropertyChange(nameof(BWGetRespTime)); } }

        public string TxtBandwidthResults { get => txtBandwidthResults; set { txtBandwidthResults = value; NotifyPropertyChange(nameof(TxtBandwidthResults)); } }

        public string TxtSCFLength { get; set; }

        public string TxtSRFLength { get; set; }

        public string TxtSuperFrameLength { get; set; }

        /// <summary>Per-node frame positions and margins shown in the details grid.</summary>
        public DataTable BwDetailsTable { get => bwDetailsTable; set { bwDetailsTable = value; NotifyPropertyChange(nameof(BwDetailsTable)); } }

        // Frame break-down labels: the values shown and whether each label is shown.
        public string lb_UpOverlapValue { get; set; }
        public string lb_DwnOverlapValue { get; set; }
        public string lb_SCFValue { get; set; }
        public string lb_DwnSltsValue { get; set; }
        public string lb_DwnDelayValue { get; set; }
        public string lb_DwnLeftValue { get; set; }
        public string lb_SRFValue { get; set; }
        public string lb_UpSltsValue { get; set; }
        public string lb_UpDelayValue { get; set; }
        public string lb_UpLeftValue { get; set; }
        public bool lb_superframe { get; set; }
        public bool lb_SCF { get; set; }
        public bool lb_DwnSlts { get; set; }
        public bool lb_DwnDelay { get; set; }
        public bool lb_Dwnleft { get; set; }
        public bool lb_SRF { get; set; }
        public bool lb_UpSlots { get; set; }
        public bool lb_UpDelay { get; set; }
        public bool lb_UpLeft { get; set; }
        public bool lb_dnstreamframe { get; set; }
        public bool lb_DwnOverlap { get; set; }
        public bool lb_UpOverlap { get; set; }

        /// <summary>
        /// Fills the details table: one row per node and port (A, then B) with the frame positions,
        /// then the network's minimum margins and where they occur.
        /// </summary>
        public void DataGridDetails(List<NodeBwDetail> nodeInfoA, List<NodeBwDetail> nodeInfoB, NwBwResDetails resDetails)
        {
            var table = new DataTable();
            foreach (var column in new[] { "Node", "Port", "DsDelay", "Scf", "DsData", "DsTT", "DsIdle", "Srf", "UsData", "UsTT", "UsIdle" })
            {
                table.Columns.Add(column);
            }

            AddRows(table, nodeInfoA, "A");
            AddRows(table, nodeInfoB, "B");
            if (resDetails != null)
            {
                table.Rows.Add("Min DS margin " + resDetails.MinDSMargin, resDetails.MinDSMarginVerbose);
                table.Rows.Add("Min US margin " + resDetails.MinUSMargin, resDetails.MinUSMarginVerbose);
                table.Rows.Add("Max bus activity", resDetails.MaxBusActivityVerbose);
            }

            BwDetailsTable = table;
        }

        private void AddRows(DataTable table, List<NodeBwDetail> nodes, string port)
        {
            if (nodes == null)
            {
                return;
            }

            for (int i = 0; i < nodes.Count; i++)
            {
                var n = nodes[i];
                var name = NodeNames != null && NodeNames.ContainsKey(i) ? NodeNames[i] : i.ToString();
                table.Rows.Add(name, port, n.DsDelay, n.Scf, n.DsData, n.DsTT, n.DsIdle, n.Srf, n.UsData, n.UsTT, n.UsIdle);
            }
        }
    }
}
