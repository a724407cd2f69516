/*
 * Keeps the display state for one node's A2B streams: a table of stream rows, slot and bandwidth
 * texts for sides A and B, and the node's TDM settings and pin choices read from its registers.
 * Assigning a non-null aggregator to NodeStreamList drives everything. It rebuilds the row table
 * and raises PopulateTable, then reads the node's registers and raises PopulateNode. Last, it
 * fills the incoming, outgoing, added, used and bandwidth texts, in that order. IsMaster and
 * nodeProp are only read during that pass, so they must be set before the aggregator for them to
 * take effect. The txt properties and the row table raise PropertyChanged for bindings, the
 * crossbar map signals through UpdateGrid, and crossbar edits go out through
 * CrossBarViewPropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DortaTor.A2bSdk.A2bCrossbar;
using System.ComponentModel;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.Extension;
using System.Collections.ObjectModel;

namespace A2bControls.Transceiver.BaseViewModels
{
    public class BaseStreamViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Enable flags for the six display groups; their setters only store the value and raise no
        /// change notice.
        /// </summary>
        private bool _enblIncoming;
        private bool _enblUsed;
        private bool _enblOutgoing;
        private bool _enblAdded;
        private bool _enblIncomingBand;
        private bool _enblOutgoingBand;

        /// <summary>
        /// Display texts for sides A and B; "-" marks a value not yet filled, and GetUsed relies on
        /// that marker.
        /// </summary>
        private String _txtIncomingA;
        private String _txtIncomingB;
        private String _txtUsedA;
        private String _txtUsedB;
        private String _txtOutgoingA;
        private String _txtOutgoingB;
        private String _txtAddedA;
        private String _txtAddedB;

        /// <summary>
        /// Bandwidth texts for each side, filled by ViewBandwidth from the aggregator's raw
        /// bandwidth figures.
        /// </summary>
        private string _txtIncomingBandA;
        private string _txtIncomingBandB;
        private string _txtOutgoingBandA;
        private string _txtOutgoingBandB;

        private A2BCrossBar mCrossbarMap;
        public ResColorClass resColorMap;
        private bool _IsMaster;

        /// <summary>
        /// Backing values for UpSlotSize and DnSlotSize, both starting at 24.
        /// </summary>
        private int UpslotSize;
        private int DnslotSize;

        private NodeProp _NodeProp;

        //CROSSBAR
        public string TdmVal;
        /// <summary>
        /// TdmVal and this field are filled by UpdateNode from the node's "TDM" and "TDM Slots"
        /// fields; Txpin and Rxpin hold the pin choices it decodes from register 0x42.
        /// </summary>
        public string TdmChannelSize;
        public int Txpin;
        public int Rxpin;
        public string PartNum;
        
        private NodeLinkStatus LinkStatState;

        //act as delegates
        public delegate void PopulateGridResults();
        public delegate void PopulateNodeResults();
        public delegate void UpdateGridDetails();
        /// <summary>
        /// PopulateTable fires after the row table is rebuilt, PopulateNode after the
        /// register-derived fields are set, and UpdateGrid whenever CrossbarMap is replaced; none
        /// of them carry data, so handlers read this object's properties.
        /// </summary>
        public event PopulateGridResults PopulateTable;
        public event PopulateNodeResults PopulateNode;
        public event UpdateGridDetails UpdateGrid;


        /// <summary>
        /// Current aggregator; the NodeStreamList setter never stores null here, and the
        /// constructor starts it with a new instance.
        /// </summary>
        private StreamAggregator _StreamAggregator;

        /// <summary>
        /// Backing store for tableStream; it is null until populateDataStream first runs, and each
        /// run replaces it as a whole rather than editing it in place.
        /// </summary>
        private ObservableCollection<StreamTable> _StreamCollection;

        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler<StreamViewPropChangedEvent> StreamViewPropertyChanged;
        public event EventHandler<CrossBarViewPropChangedEventArgs> CrossBarViewPropertyChanged;

        /// <summary>
        /// Starts every text at the "-" placeholder and every flag off, so the view shows blanks
        /// until an aggregator is assigned.
        /// </summary>
        public BaseStreamViewModel()
        {
            _enblIncoming = false;
            _enblUsed = false;
            _enblOutgoing = false;
            _enblAdded = false;
            _enblIncomingBand = false;
            _enblOutgoingBand = false;

            _txtIncomingA = "-";
            _txtIncomingB = "-";
            _txtUsedA = "-";
            _txtUsedB = "-";
            _txtOutgoingA = "-";
            _txtOutgoingB = "-";
            _txtAddedA = "-";
            _txtAddedB = "-";

            _txtIncomingBandA = "-";
            _txtIncomingBandB = "-";
            _txtOutgoingBandA = "-";

            _txtOutgoingBandB = "-";
            mCrossbarMap = new A2BCrossBar();
            UpslotSize = 24;
            DnslotSize = 24;
            _NodeProp = new NodeProp();

            _StreamAggregator = new StreamAggregator();

            resColorMap = new ResColorClass();
            // InitializeComponent is called once here, before any view can read resColorMap.
            resColorMap.InitializeComponent();

        }
        
        /// <summary>
        /// Read by populateDataStream to decide how sink rows count channels; changing it neither
        /// rebuilds the table nor notifies, so set it before NodeStreamList.
        /// </summary>
        public bool IsMaster
        {
            get
            {
                
                return _IsMaster;
            }
            set
            {
                
                _IsMaster = value;
            }
        }

        public int UpSlotSize
        {
            get
            {
                
                return UpslotSize;
            }
            set
            {
                
                UpslotSize = value;
            }
        }

        public int DnSlotSize
        {
            get
            {
                
                return DnslotSize;
            }
            set
            {
                
                DnslotSize = value;
            }
        }

        /// <summary>
        /// Register values and policy that UpdateNode and GetRXXBarSlotPositionStatus decode;
        /// assign it before NodeStreamList so UpdateNode reads the right node.
        /// </summary>
        public NodeProp nodeProp
        {
            get
            {
                
                return _NodeProp;
            }
            set
            {
                
                _NodeProp = value;
            }
        }

        public NodeLinkStatus LinkStatus
        {
            get
            {
                
                return LinkStatState;
            }
            set
            {
                
                LinkStatState = value;
            }
        }

        //Stream Aggregator
        public StreamAggregator NodeStreamList
        {
            get
            {
                return _StreamAggregator;
            }
            set
            {
                // A null value is ignored, and the previous aggregator, table and texts stay as
                // they were.
                if (value != null)
                {
                    _StreamAggregator = value;
                    // The table must be rebuilt first, because GetUsed below sums the rows it
                    // leaves in tableStream.
                    populateDataStream();

                    //Call the delegate
                    PopulateTable?.Invoke();
                    UpdateNode();
                    _notifyPropertyChanged("NodeStreamList");

                    // The totals cross sides: A's incoming is the downstream A total and B's is
                    // the upstream B total, and outgoing is the reverse. These assignments must
                    // come before GetUsed, which writes a used text only once its incoming text is
                    // no longer "-".
                    txtIncomingA = _StreamAggregator.BwInfoView.nTotalDN_A.ToString();
                    txtIncomingB = _StreamAggregator.BwInfoView.nTotalUP_B.ToString();
                    txtOutgoingA = _StreamAggregator.BwInfoView.nTotalUP_A.ToString();
                    txtOutgoingB = _StreamAggregator.BwInfoView.nTotalDN_B.ToString();
                    GetAdded();
                    GetUsed();
                    ViewBandwidth();
                }

            }

        }

        /// <summary>
        /// Sums streamSlots over rows whose status is "Started", keeping "A&lt;-&gt;B" rows and
        /// "B&lt;-&gt;A" rows apart. The B&lt;-&gt;A sum goes to txtUsedA and the A&lt;-&gt;B sum
        /// to txtUsedB. Example: Started rows A&lt;-&gt;B with 2 slots and B&lt;-&gt;A with 4 give
        /// txtUsedA "4" and txtUsedB "2". Rows with any other direction or status text, including
        /// tunnel and "Skip" rows, add nothing. tableStream must already be built, since a null
        /// collection would throw.
        /// </summary>
        public void GetUsed()
        {
            int i = 0;
            int j = 0;
            foreach (StreamTable dataStream in tableStream)
            {
                if ((dataStream.streamDirection == "A<->B") && (dataStream.streamStatus == "Started"))
                {
                    i = i + dataStream.streamSlots;
                }
                if ((dataStream.streamDirection == "B<->A") && (dataStream.streamStatus == "Started"))
                {
                    j = j + dataStream.streamSlots;
                }
            }

            // A side whose incoming text is still the "-" placeholder keeps its used text
            // unchanged.
            if ((txtIncomingA != "-") || (txtIncomingB != "-"))
            {
                if (txtIncomingA != "-")
                {
                    txtUsedA = j.ToString();
                }
                if (txtIncomingB != "-")
                {
                    txtUsedB = i.ToString();
                }

            }
        }
        /// <summary>
        /// Copies the aggregator's contributed upstream count to side A and its contributed
        /// downstream count to side B.
        /// </summary>
        public void GetAdded()
        {
            txtAddedA = NodeStreamList.BwInfoView.nContributedUP.ToString();
            txtAddedB = NodeStreamList.BwInfoView.nContributedDwn.ToString();

        }
        /// <summary>
        /// Scales each raw bandwidth figure by 0.048 and rounds to two decimals, for example 125
        /// gives "6" and 37 gives "1.78" (from 1.776). Incoming A uses downstream A and incoming B
        /// uses upstream B, matching the totals. ToString follows the current culture, so the
        /// decimal separator depends on the locale.
        /// </summary>
        public void ViewBandwidth()
        {
            txtIncomingBandA = Math.Round(NodeStreamList.BwInfoView.nDwnBWA * 0.048, 2).ToString();
            txtIncomingBandB = Math.Round(NodeStreamList.BwInfoView.nUpBWB * 0.048, 2).ToString();
            txtOutgoingBandA = Math.Round(NodeStreamList.BwInfoView.nUpBWA * 0.048, 2).ToString();
            txtOutgoingBandB = Math.Round(NodeStreamList.BwInfoView.nDwnBWB * 0.048, 2).ToString();
        }

        /// <summary>
        /// Builds a fresh row list from the aggregator's six stream lists in a fixed order: source
        /// up, source down, sink up, sink down, pass-through up, pass-through down, then any
        /// tunnel. Each row's status and direction come from its list's StreamHelper, so all rows
        /// of one list share them. The type column is "Source" for every row from these lists. The
        /// finished list is assigned to tableStream once, so bindings get a single change notice
        /// per rebuild.
        /// </summary>
        public void populateDataStream()
        {
            var TempDataStream = new ObservableCollection<StreamTable>();
            // With no aggregator the table becomes an empty collection rather than null.
            if (NodeStreamList != null)
            {
                // Shared by every row; each branch below overwrites it before its row is added.
                string TempSloturl = "";
                for (int i = 0; i < NodeStreamList.SrcStreamListUp.Stream.Count<ADI_A2B_STREAM>(); i++)
                {
                    // The slot text is the stream's first bus slot, looked up in busSlotInfo by
                    // stream name, or a range when there are several channels: start 4 with 3
                    // channels gives "4 to 6", and one channel gives "4".
                    if (NodeStreamList.SrcStreamListUp.Stream[i].nNumCh == 1)
                    {
                        TempSloturl = (NodeStreamList.SrcStreamListUp.busSlotInfo[NodeStreamList.SrcStreamListUp.Stream[i].StreamName].ToString());
                    }
                    else
                    {
                        TempSloturl = (NodeStreamList.SrcStreamListUp.busSlotInfo[NodeStreamList.SrcStreamListUp.Stream[i].StreamName]).ToString() + " to " + (NodeStreamList.SrcStreamListUp.busSlotInfo[NodeStreamList.SrcStreamListUp.Stream[i].StreamName] + NodeStreamList.SrcStreamListUp.Stream[i].nNumCh - 1).ToString();
                    }
                    TempDataStream.Add(new StreamTable(
                    NodeStreamList.SrcStreamListUp.Stream[i].StreamID,
                    NodeStreamList.SrcStreamListUp.Stream[i].StreamName,
                    "Source",
                    NodeStreamList.SrcStreamListUp.StreamHelper.Status,
                    NodeStreamList.SrcStreamListUp.StreamHelper.Direction,
                    NodeStreamList.SrcStreamListUp.Stream[i].nNumCh,
                    TempSloturl));
                }
                for (int i = 0; i < NodeStreamList.SrcStreamListDown.Stream.Count<ADI_A2B_STREAM>(); i++)
                {

                    if (NodeStreamList.SrcStreamListDown.Stream[i].nNumCh == 1)
                    {
                        TempSloturl = (NodeStreamList.SrcStreamListDown.busSlotInfo[NodeStreamList.SrcStreamListDown.Stream[i].StreamName].ToString());
                    }
                    else
                    {
                        TempSloturl = (NodeStreamList.SrcStreamListDown.busSlotInfo[NodeStreamList.SrcStreamListDown.Stream[i].StreamName]).ToString() + " to " + (NodeStreamList.SrcStreamListDown.busSlotInfo[NodeStreamList.SrcStreamListDown.Stream[i].StreamName] + NodeStreamList.SrcStreamListDown.Stream[i].nNumCh - 1).ToString();
                    }
                    TempDataStream.Add(new StreamTable(
                    NodeStreamList.SrcStreamListDown.Stream[i].StreamID,
                    NodeStreamList.SrcStreamListDown.Stream[i].StreamName,
                    "Source",
                    NodeStreamList.SrcStreamListDown.StreamHelper.Status,
                    NodeStreamList.SrcStreamListDown.StreamHelper.Direction,
                    NodeStreamList.SrcStreamListDown.Stream[i].nNumCh,
                    TempSloturl));
                }
                for (int i = 0; i < NodeStreamList.SinkStreamListUp.Stream.Count<ADI_A2B_STREAM>(); i++)
                {
                    // On a non-master node the skipped channels are left out of the main row and
                    // shown in a separate "Skip" row; the master always uses the full channel
                    // count and never adds a skip row.
                    int temp = NodeStreamList.SinkStreamListUp.Stream[i].nNumCh - (int)NodeStreamList.SinkStreamListUp.Stream[i].ChannelsToSkip;
                    if (IsMaster)
                    {
                        temp = NodeStreamList.SinkStreamListUp.Stream[i].nNumCh;
                    }
                    if (temp == 1)
                    {
                        TempSloturl = (NodeStreamList.SinkStreamListUp.busSlotInfo[NodeStreamList.SinkStreamListUp.Stream[i].StreamName].ToString());
                    }
                    else
                    {
                        TempSloturl = (NodeStreamList.SinkStreamListUp.busSlotInfo[NodeStreamList.SinkStreamListUp.Stream[i].StreamName]).ToString() + " to " + (NodeStreamList.SinkStreamListUp.busSlotInfo[NodeStreamList.SinkStreamListUp.Stream[i].StreamName] + temp - 1).ToString();
                    }
                    TempDataStream.Add(new StreamTable(
                    NodeStreamList.SinkStreamListUp.Stream[i].StreamID,
                    NodeStreamList.SinkStreamListUp.Stream[i].StreamName,
                    "Source",
                    NodeStreamList.SinkStreamListUp.StreamHelper.Status,
                    NodeStreamList.SinkStreamListUp.StreamHelper.Direction,
                    temp,
                    TempSloturl));

                    // The skip row starts right after the active channels. Example: start 10, 6
                    // channels, 2 to skip gives a main row "10 to 13" with 4 slots and a skip row
                    // "14 to 15" with 2. With 1 to skip and 4 channels the rows are "10 to 12" and
                    // "13".
                    if (!IsMaster && NodeStreamList.SinkStreamListUp.Stream[i].ChannelsToSkip > 0)
                    {
                        TempSloturl = (NodeStreamList.SinkStreamListUp.busSlotInfo[NodeStreamList.SinkStreamListUp.Stream[i].StreamName] + temp).ToString() + " to " + (NodeStreamList.SinkStreamListUp.busSlotInfo[NodeStreamList.SinkStreamListUp.Stream[i].StreamName] + NodeStreamList.SinkStreamListUp.Stream[i].nNumCh - 1).ToString();
                        if(NodeStreamList.SinkStreamListUp.Stream[i].ChannelsToSkip == 1)
                        {
                            TempSloturl = (NodeStreamList.SinkStreamListUp.busSlotInfo[NodeStreamList.SinkStreamListUp.Stream[i].StreamName] + temp).ToString();
                        }
                        TempDataStream.Add(new StreamTable(
                        NodeStreamList.SinkStreamListUp.Stream[i].StreamID,
                        NodeStreamList.SinkStreamListUp.Stream[i].StreamName,
                        "Source",
                        "Skip",
                        NodeStreamList.SinkStreamListUp.StreamHelper.Direction,
                        (int)NodeStreamList.SinkStreamListUp.Stream[i].ChannelsToSkip,
                        TempSloturl));
                    }
                }
                // Same handling as the upstream sink list, applied to the downstream sinks.
                for (int i = 0; i < NodeStreamList.SinkStreamListDown.Stream.Count<ADI_A2B_STREAM>(); i++)
                {
                    int temp = NodeStreamList.SinkStreamListDown.Stream[i].nNumCh - (int)NodeStreamList.SinkStreamListDown.Stream[i].ChannelsToSkip;
                    if (IsMaster)
                    {
                        temp = NodeStreamList.SinkStreamListDown.Stream[i].nNumCh;
                    }
                    if (temp == 1)
                    {
                        TempSloturl = (NodeStreamList.SinkStreamListDown.busSlotInfo[NodeStreamList.SinkStreamListDown.Stream[i].StreamName].ToString());
                    }
                    else
                    {
                        TempSloturl = (NodeStreamList.SinkStreamListDown.busSlotInfo[NodeStreamList.SinkStreamListDown.Stream[i].StreamName]).ToString() + " to " + (NodeStreamList.SinkStreamListDown.busSlotInfo[NodeStreamList.SinkStreamListDown.Stream[i].StreamName] + temp - 1).ToString();
                    }
                    TempDataStream.Add(new StreamTable(
                    NodeStreamList.SinkStreamListDown.Stream[i].StreamID,
                    NodeStreamList.SinkStreamListDown.Stream[i].StreamName,
                    "Source",
                    NodeStreamList.SinkStreamListDown.StreamHelper.Status,
                    NodeStreamList.SinkStreamListDown.StreamHelper.Direction,
                    temp,
                    TempSloturl));

                    if (!IsMaster && NodeStreamList.SinkStreamListDown.Stream[i].ChannelsToSkip > 0)
                    {
                        TempSloturl = (NodeStreamList.SinkStreamListDown.busSlotInfo[NodeStreamList.SinkStreamListDown.Stream[i].StreamName] + temp).ToString() + " to " + (NodeStreamList.SinkStreamListDown.busSlotInfo[NodeStreamList.SinkStreamListDown.Stream[i].StreamName] + NodeStreamList.SinkStreamListDown.Stream[i].nNumCh - 1).ToString();
                        if (NodeStreamList.SinkStreamListDown.Stream[i].ChannelsToSkip == 1)
                        {
                            TempSloturl = (NodeStreamList.SinkStreamListDown.busSlotInfo[NodeStreamList.SinkStreamListDown.Stream[i].StreamName] + temp).ToString();
                        }
                        TempDataStream.Add(new StreamTable(
                        NodeStreamList.SinkStreamListDown.Stream[i].StreamID,
                        NodeStreamList.SinkStreamListDown.Stream[i].StreamName,
                        "Source",
                        "Skip",
                        NodeStreamList.SinkStreamListDown.StreamHelper.Direction,
                        (int)NodeStreamList.SinkStreamListDown.Stream[i].ChannelsToSkip,
                        TempSloturl));
                    }
                }
                // Pass-through streams are listed like source streams, with the full channel count
                // and no skip row.
                for (int i = 0; i < NodeStreamList.PassStreamListUp.Stream.Count<ADI_A2B_STREAM>(); i++)
                {
                    if (NodeStreamList.PassStreamListUp.Stream[i].nNumCh == 1)
                    {
                        TempSloturl = (NodeStreamList.PassStreamListUp.busSlotInfo[NodeStreamList.PassStreamListUp.Stream[i].StreamName].ToString());
                    }
                    else
                    {
                        TempSloturl = (NodeStreamList.PassStreamListUp.busSlotInfo[NodeStreamList.PassStreamListUp.Stream[i].StreamName]).ToString() + " to " + (NodeStreamList.PassStreamListUp.busSlotInfo[NodeStreamList.PassStreamListUp.Stream[i].StreamName] + NodeStreamList.PassStreamListUp.Stream[i].nNumCh - 1).ToString();
                    }
                    TempDataStream.Add(new StreamTable(
                    NodeStreamList.PassStreamListUp.Stream[i].StreamID,
                    NodeStreamList.PassStreamListUp.Stream[i].StreamName,
                    "Source",
                    NodeStreamList.PassStreamListUp.StreamHelper.Status,
                    NodeStreamList.PassStreamListUp.StreamHelper.Direction,
                    NodeStreamList.PassStreamListUp.Stream[i].nNumCh,
                    TempSloturl));
                }
                for (int i = 0; i < NodeStreamList.PassStreamListDown.Stream.Count<ADI_A2B_STREAM>(); i++)
                {
                    if (NodeStreamList.PassStreamListDown.Stream[i].nNumCh == 1)
                    {
                        TempSloturl = (NodeStreamList.PassStreamListDown.busSlotInfo[NodeStreamList.PassStreamListDown.Stream[i].StreamName].ToString());
                    }
                    else
                    {
                        TempSloturl = (NodeStreamList.PassStreamListDown.busSlotInfo[NodeStreamList.PassStreamListDown.Stream[i].StreamName]).ToString() + " to " + (NodeStreamList.PassStreamListDown.busSlotInfo[NodeStreamList.PassStreamListDown.Stream[i].StreamName] + NodeStreamList.PassStreamListDown.Stream[i].nNumCh - 1).ToString();
                    }
                    TempDataStream.Add(new StreamTable(
                    NodeStreamList.PassStreamListDown.Stream[i].StreamID,
                    NodeStreamList.PassStreamListDown.Stream[i].StreamName,
                    "Source",
                    NodeStreamList.PassStreamListDown.StreamHelper.Status,
                    NodeStreamList.PassStreamListDown.StreamHelper.Direction,
                    NodeStreamList.PassStreamListDown.Stream[i].nNumCh,
                    TempSloturl));
                }
                // A tunnel is shown only when the node has a tunnel stream with a non-empty name,
                // and it adds two rows after all stream rows.
                if (NodeStreamList.NodeTunnelInfo.tunnelInfo.tunnelstream != null && NodeStreamList.NodeTunnelInfo.tunnelInfo.tunnelstream.tunnelName != "")
                {
                    populateTunnelDataStream(ref TempDataStream, NodeStreamList.NodeTunnelInfo);
                }
            }
            tableStream = TempDataStream;
        }
        /// <summary>
        /// Reads the node's TDM settings through a NodePropertyHelper created for a target node,
        /// and decodes the Tx and Rx pin choices from register 0x42. It then raises PopulateNode so
        /// listeners read the new values. If no register 0x42 entry exists, Txpin and Rxpin keep
        /// their previous values.
        /// </summary>
        public void UpdateNode()
        {
            NodePropertyHelper NodePropAccess = new NodePropertyHelper(ADI_A2B_NODE_TYPE.NODE_TYPE_TARGET);
            NodePropAccess.NodeProperty = this.nodeProp;
            NodePropAccess.GetRegField("TDM", out TdmVal);
            NodePropAccess.GetRegField("TDM Slots", out TdmChannelSize);


            List<RegAddrValPair> CurrentNodeProp = this.nodeProp.RegValue;
            // The part name is the last '_' segment of the policy's part enum name with its final
            // character dropped, so "X_AB12Q" gives "AB12". An enum name ending in '_' leaves an
            // empty segment, and Remove then throws ArgumentOutOfRangeException.
            string sPart = this.nodeProp.Policy.ePartNum.ToString().Split('_').Last();
            string partNum = sPart.Remove(sPart.Length - 1, 1);
            if (CurrentNodeProp.Any(x => x.RegAddr == 0x42))
            {
                int temp = 0;
                // Parts whose name contains "88" keep the Tx choice in the low two bits and clamp
                // 3 to 2. Other parts use the low three bits and map only 7 to 2. Example: value
                // 0x23 on an "88" part gives Txpin 2, while 0x75 on another part gives Txpin 5.
                if (partNum.Contains("88") || partNum.Contains("88L"))
                {
                    temp = (int)(CurrentNodeProp.FirstOrDefault(x => x.RegAddr == 0x42).RegVal & 3);
                    if (temp > 2)
                    {
                        this.Txpin = 2;
                    }
                    else
                    {
                        this.Txpin = temp;
                    }
                }
                else
                {
                    temp = (int)(CurrentNodeProp.FirstOrDefault(x => x.RegAddr == 0x42).RegVal & 7);
                    if (temp == 7)
                    {
                        this.Txpin = 2;
                    }
                    else
                    {
                        this.Txpin = temp;
                    }
                }
            }
            // Rx uses the same rules on bits 4-5 or 4-6, shifted down by four. Example: 0x23 on an
            // "88" part gives Rxpin 2, and 0x75 on another part gives 7, which maps to Rxpin 2.
            if (CurrentNodeProp.Any(x => x.RegAddr == 0x42))
            {
                int temp = 0;
                if (partNum.Contains("88") || partNum.Contains("88L"))
                {
                    temp = (int)((CurrentNodeProp.FirstOrDefault(x => x.RegAddr == 0x42).RegVal & 0x30) >> 4);
                    if (temp > 2)
                    {
                        this.Rxpin = 2;
                    }
                    else
                    {
                        this.Rxpin = temp;
                    }
                }
                else
                {
                    temp = (int)((CurrentNodeProp.FirstOrDefault(x => x.RegAddr == 0x42).RegVal & 0x70) >> 4);
                    if (temp == 7)
                    {
                        this.Rxpin = 2;
                    }
                    else
                    {
                        this.Rxpin = temp;
                    }
                }

            }
            // Raised last so handlers see TdmVal, TdmChannelSize, Txpin and Rxpin already updated.
            PopulateNode?.Invoke();
        }
        

        /// <summary>
        /// Appends two rows for the node's tunnel: first one with the downstream slot count and
        /// slot text, then one with the upstream count and text. Following the StreamTable
        /// constructor's order, "Tunnel" fills the type column, the computed role text fills the
        /// status column, and "Source" or "Sink" fills the direction column.
        /// </summary>
        private void populateTunnelDataStream(ref ObservableCollection<StreamTable> tempDataStream, NodeLevelTunnelInfo nodeTunnelInfo)
        {
            // A node whose tunnel role is disabled shows its TunnelPosition text; any other role
            // shows "Master".
            string direction = (nodeTunnelInfo.tunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.ADI_A2B_TUNNEL_DISABLED) ? nodeTunnelInfo.TunnelPosition : "Master";
            tempDataStream.Add(new StreamTable(
            nodeTunnelInfo.tunnelInfo.tunnelstream.tunnelID,
            nodeTunnelInfo.tunnelInfo.tunnelstream.tunnelName,
            "Tunnel",
            direction,
            "Source",
            nodeTunnelInfo.tunnelInfo.tunnelstream.numDwnSlots,
            nodeTunnelInfo.DownstreamSlotsInfo));
            
            tempDataStream.Add(new StreamTable(
            nodeTunnelInfo.tunnelInfo.tunnelstream.tunnelID,
            nodeTunnelInfo.tunnelInfo.tunnelstream.tunnelName,
            "Tunnel",
            direction,
            "Sink",
            nodeTunnelInfo.tunnelInfo.tunnelstream.numUpSlots,
            nodeTunnelInfo.UpstreamSlotsInfo));
        }

        #region GUI PROPERTIES

        /// <summary>
        /// The enable flags below only store their value and raise no PropertyChanged, so a bound
        /// view does not see a change made after it has read them.
        /// </summary>
        public bool enblIncoming
        {
            get
            {
                return _enblIncoming;
            }
            set
            {
                _enblIncoming = value;
            }
        }
       
        public bool enblUsed
        {
            get
            {
                return _enblUsed;
            }
            set
            {
                _enblUsed = value;
            }
        }
        public bool enblOutgoing
        {
            get
            {
                return _enblOutgoing;
            }
            set
            {
                _enblOutgoing = value;
            }
        }
        public bool enblAdded
        {
            get
            {
                return _enblAdded;
            }
            set
            {
                _enblAdded = value;
            }
        }
        public bool enblIncomingBand
        {
            get
            {
                return _enblIncomingBand;
            }
            set
            {
                _enblIncomingBand = value;
            }
        }
        public bool enblOutgoingBand
        {
            get
            {
                return _enblOutgoingBand;
            }
            set
            {
                _enblOutgoingBand = value;
            }
        }
        /// <summary>
        /// Every txt setter raises PropertyChanged with its own name, even when the value is
        /// unchanged.
        /// </summary>
        public String txtIncomingA
        {
            get
            {
                return _txtIncomingA;
            }
            set
            {
                _txtIncomingA = value;
                _notifyPropertyChanged("txtIncomingA");
            }
        }
        public String txtIncomingB
        {
            get
            {
                return _txtIncomingB;
            }
            set
            {
                _txtIncomingB = value;
                _notifyPropertyChanged("txtIncomingB");
            }
        }
        public String txtUsedA
        {
            get
            {
                return _txtUsedA;
            }
            set
            {
                _txtUsedA = value;
                _notifyPropertyChanged("txtUsedA");
            }
        }
        public String txtUsedB
        {
            get
            {
                return _txtUsedB;
            }
            set
            {
                _txtUsedB = value;
                _notifyPropertyChanged("txtUsedB");
            }
        }
        public String txtOutgoingA
        {
            get
            {
                return _txtOutgoingA;
            }
            set
            {
                _txtOutgoingA = value;
                _notifyPropertyChanged("txtOutgoingA");
            }
        }
        public String txtOutgoingB
        {
            get
            {
                return _txtOutgoingB;
            }
            set
            {
                _txtOutgoingB = value;
                _notifyPropertyChanged("txtOutgoingB");
            }
        }
        public String txtAddedA
        {
            get
            {
                return _txtAddedA;
            }
            set
            {
                _txtAddedA = value;
                _notifyPropertyChanged("txtAddedA");
            }
        }

        public String txtAddedB
        {
            get
            {
                return _txtAddedB;
            }
            set
            {
                _txtAddedB = value;
                _notifyPropertyChanged("txtAddedB");
            }
        }
        public string txtIncomingBandA
        {
            get
            {
                return _txtIncomingBandA;
            }
            set
            {
                _txtIncomingBandA = value;
                _notifyPropertyChanged("txtIncomingBandA");
            }
        }
        public string txtIncomingBandB
        {
            get
            {
                return _txtIncomingBandB;
            }
            set
            {
                _txtIncomingBandB = value;
                _notifyPropertyChanged("txtIncomingBandB");
            }
        }
        public string txtOutgoingBandA
        {
            get
            {
                return _txtOutgoingBandA;
            }
            set
            {
                _txtOutgoingBandA = value;
                _notifyPropertyChanged("txtOutgoingBandA");
            }
        }
        public string txtOutgoingBandB
        {
            get
            {
                return _txtOutgoingBandB;
            }
            set
            {
                _txtOutgoingBandB = value;
                _notifyPropertyChanged("txtOutgoingBandB");
            }
        }
        /// <summary>
        /// Replacing the map raises UpdateGrid, not PropertyChanged, so grid views must handle that
        /// event to redraw.
        /// </summary>
        public A2BCrossBar CrossbarMap
        {
            get
            {
                return mCrossbarMap;
            }
            set
            {
                mCrossbarMap = value;
                UpdateGrid?.Invoke();
            }
        }
        /// <summary>
        /// populateDataStream assigns this as a whole, and the setter's notice lets a bound grid
        /// switch to the new collection.
        /// </summary>
        public ObservableCollection<StreamTable> tableStream
        {
            get
            {
                return _StreamCollection;
            }
            set
            {
                _StreamCollection = value;
                _notifyPropertyChanged("tableStream");
            }
        }

        #region OTHER METHODS

        /// <summary>
        /// Public, so callers outside the class can raise a change notice for any property name;
        /// with no subscribers it does nothing.
        /// </summary>
        public void _notifyPropertyChanged(String propertyName)
        {
            if(this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Passes a crossbar edit to CrossBarViewPropertyChanged subscribers with the four values
        /// unchanged and in the same order; nothing happens when there are no subscribers.
        /// </summary>
        public void NotifyCrossBarViewPropertyChanged(String sCbOp, String sSlotNo, uint nCrossbarPos, String sTxRxPin)
        {
            if (this.CrossBarViewPropertyChanged != null)
            {
                this.CrossBarViewPropertyChanged(this, new CrossBarViewPropChangedEventArgs(sCbOp, sSlotNo, nCrossbarPos, sTxRxPin));
            }
        }

        /// <summary>
        /// One row of the stream grid: id, name, type, status, direction, slot count and slot text,
        /// set in that order by the constructor. GetUsed matches on streamDirection and
        /// streamStatus, so those two strings decide whether a row counts as used.
        /// </summary>
        public class StreamTable
        {
            private int _streamId;
            private String _streamName;
            private String _streamType;
            private String _streamStatus;
            private String _streamDirection;
            private int _streamSlots;
            private String _streamBus;

            public int streamId
            {
                get { return _streamId; }
                set { _streamId = value; }
            } 
            
            public String streamName
            {
                get { return _streamName; }
                set { _streamName = value;}
            }
            public String streamType
            {
                get { return _streamType; }
                set { _streamType = value; }
            }
            public String streamStatus
            {
                get { return _streamStatus; }
                set { _streamStatus = value; }
            }
             public String streamDirection
            {
                get { return _streamDirection; }
                set { _streamDirection = value; }
            }

             public int streamSlots
             {
                 get { return _streamSlots; }
                 set { _streamSlots = value; }
             }

             public String streamBus
            {
                get { return _streamBus; }
                set { _streamBus = value; }
            }

             public StreamTable(int sstreamId, String sstreamName, String sstreamType, String sstreamStatus, String sstreamDirection, int sstreamSlots, String sstreamBus)
                    { 
                streamId = sstreamId;
                streamName = sstreamName;
                streamType = sstreamType;
                streamStatus = sstreamStatus;
                streamDirection = sstreamDirection;
            streamSlots = sstreamSlots;
                streamBus = sstreamBus;

            }
        }

        

        #endregion

        /// <summary>
        /// Tells whether an Rx crossbar position is enabled in RxMaskRegStatus. Only parts whose
        /// part enum name contains "88" look at the mask, and any other part returns true. currpin
        /// is a pin number given as text and parsed with Convert.ToInt32. The computed index must
        /// exist as a key in RxMaskRegStatus.
        /// </summary>
        public bool GetRXXBarSlotPositionStatus(String currpin, int tdm, int tdmslot, Dictionary<int, bool> RxMaskRegStatus)
        {
            bool bRegContentStatus = nodeProp.Policy.ePartNum.ToString().Contains("88")?true:false;
            bool status = false;
            if(bRegContentStatus)
            {
                int RegAddr = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr("NODE_TDM_CTL");
                // Checks whether bits 4-6 of NODE_TDM_CTL are all set (value 7), which picks one
                // of the two slot layouts below.
                bool bIsPriRight = ((nodeProp.RegValue.FirstOrDefault(x => x.RegAddr == (RegAddr)).RegVal & 0x70) >> 4) == 0x07 ? true : false;
                int TempRxCrossbarpos = 0;
                int rxpinpos = 0;
                if(bIsPriRight)
                {
                    // In this layout the two pins' slots interleave, so for pin 0 or 1 the final
                    // index is tdmslot*2 + pin. Example: tdmslot 5 with pin "1" gives position 1
                    // and pin position 3, so index 11.
                    TempRxCrossbarpos = tdmslot / 4;
                    rxpinpos = (tdmslot * 2 + Convert.ToInt32(currpin)) % 8;
                }
                else
                {
                    // In this layout pin 1's slots follow all tdm slots of pin 0. Example: tdm 8,
                    // tdmslot 5, pin "1" gives slot 13, position 1 and pin position 5, so index
                    // 13.
                    int sperf1slotpos = tdmslot + Convert.ToInt32(currpin) * Convert.ToInt32(tdm);
                    TempRxCrossbarpos = sperf1slotpos / 8;
                    rxpinpos = sperf1slotpos % 8;
                }
                // Each crossbar position covers eight mask entries, so the position and pin
                // position combine into a single key.
                int rxposmask1 = TempRxCrossbarpos * 8 + rxpinpos;
                status = RxMaskRegStatus[rxposmask1];
             }
            else
            {
                status = true;
            }
            return status;
        }
        #endregion
    }

}
