/*
 * Backs a WPF editor for audio streams and data tunnels. It holds the values the add-stream and
 * add-tunnel forms bind to, and builds the definition, assignment and tunnel grids from stream,
 * tunnel and node lists handed in through property setters. User edits go back out by raising
 * PropertyChanged with a property name that listeners then read. The form setters write straight
 * into streamdef and _tunnelConfig, so those objects carry whatever the form last set. Stream,
 * Tunnel and source changes reuse one shared NwStreamConfig, while destination and
 * tunnel-membership changes each build a new NetworkStreamConfig. Grid sizes come from the node
 * lists built from NodeNames, so NodeNames should be set before the stream or tunnel lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using System.Windows.Input;
using DortaTor.A2bSdk.Api;
using DortaTor.SSPlus.A2BPluginExtensions;
using System.ComponentModel;

namespace DortaTor.Plugins.SigmaStudioControls.Channels
{
    /// <summary>
    /// View model for the stream and tunnel configuration screen. It raises its own PropertyChanged
    /// through NotifyPropertyChange and also subscribes to that event to keep dependent counters in
    /// step.
    /// </summary>
    public class StreamConfigViewModel : INotifyPropertyChanged
    {
        private ADI_A2B_STREAM streamdefvar;
        /// <summary>
        /// Stream being composed by the add-stream form. The TxtAddID, TxtAddName, SItemSampleRate,
        /// SItemDataWidth, CntNoofChannels and ChannelsToSkipValue setters each write one field of
        /// it. Replacing it from outside raises no notification.
        /// </summary>
        public ADI_A2B_STREAM streamdef
        {
            get { return this.streamdefvar; }
            set { this.streamdefvar = value; }
        }

        private NetworkStreamConfig NwStreamConfigvar;
        /// <summary>
        /// One NetworkStreamConfig created in the constructor. The Stream and Tunnel setters and
        /// UpdateStreamSourceConfig overwrite its position and contents and then publish this same
        /// instance.
        /// </summary>
        private NetworkStreamConfig NwStreamConfig
        {
            get { return this.NwStreamConfigvar; }
            set { this.NwStreamConfigvar = value; }
        }

        private ADI_A2B_STREAM StreamTemplatevar;
        /// <summary>
        /// Empty stream handed to the NwStreamConfig constructor; nothing else in this class reads
        /// it.
        /// </summary>
        private ADI_A2B_STREAM StreamTemplate
        {
            get { return this.StreamTemplatevar; }
            set { this.StreamTemplatevar = value; }
        }

        private ADI_A2B_TUNNEL_STREAM _tunnelConfigvar;
        /// <summary>
        /// Tunnel being composed by the add-tunnel form. TxtTunnelAddID, TxtAddTunnelName,
        /// CntNoofDownslots and CntNoofUpslots write into it. It is also passed to NwStreamConfig
        /// and to each NetworkStreamConfig built by UpdateParticipatingNodes.
        /// </summary>
        public ADI_A2B_TUNNEL_STREAM _tunnelConfig
        {
            get { return this._tunnelConfigvar; }
            set { this._tunnelConfigvar = value; }
        }

        #region Variables
        bool AutoCalculateChkvar;
        bool EnblbtnCalculateNowvar;
        bool EnblbtnDownloadvar;
        bool EnableStreamCfgvar;
        bool DiscStatus_var;

        /// <summary>
        /// Rows of the stream definition grid. Create_TableAudioStreamDefntn replaces the whole
        /// collection; RefreshStreamDefinitionRow edits single rows in place.
        /// </summary>
        ObservableCollection<AudioStreamDefntnTable> _TableAudioStreamDefntn;
        uint TxtAddIDVar;
        bool EnblAddIDvar;
        string TxtAddNameVar;

        /// <summary>
        /// Sample rates are kept as strings for the combo; SItemSampleRate converts the chosen one
        /// to an int for streamdef.
        /// </summary>
        ObservableCollection<string> CmbSampleRatevar;
        string SItemSampleRatevar;

        ObservableCollection<string> CmbDataWidthvar;
        string SItemDataWidthvar;

        /// <summary>
        /// Channel count is kept as text for the bound counter. CntNoofChannels parses it, and
        /// UpdateReliantControls uses it as the new skip maximum.
        /// </summary>
        string CntNoofChannelsvar;
        uint CntNoofChannelsMinvar;
        uint CntNoofChannelsMaxvar;

        uint ChannelsToSkipMinimumvar;
        uint ChannelsToSkipMaximumvar;
        uint ChannelsToSkipValuevar;

        string Txtstreamaddbtnvar;


        ADI_A2B_STREAM AddStreamvar;
        int RemoveStreamvar;
        int MoveUpvar;
        int MoveDownvar;


        ADI_A2B_STREAM Streamvar;
        NetworkStreamConfig EditStreamvar;
        List<ADI_A2B_STREAM> NwStreamInfolistvar;
        string ExportStreamvar;
        string ImportStreamvar;

        Dictionary<int, string> NodeNamesvar;
        int Positionvar;
        NetworkStreamConfig StreamSourceChangedvar;
        NetworkStreamConfig StreamDestChangedvar;
        List<ADI_A2B_STREAM> StreamListvar;


        string VisViewByNameUnChkvar;
        string VisViewByNameChkvar;
        /// <summary>
        /// Rows of the assignment grid, one per stream whose source node index fits inside the
        /// source lists.
        /// </summary>
        ObservableCollection<AudioStreamAssngmntTable> _TableAudioStreamAssngmnt;
        bool ChkViewByNameAssignmentvar;
        /// <summary>
        /// Two parallel source lists built in one pass by CreateCmbStreamSource. CmbStreamSource
        /// holds ID labels and CmbStreamSourceMain holds node names at the same indices; switching
        /// the view relies on that index match.
        /// </summary>
        ObservableCollection<string> CmbStreamSourcevar;
        ObservableCollection<string> CmbStreamSourceMainvar;


        string EnDtVisibilityvar;
        ObservableCollection<DataTunnelConfigTable> _TableDataTunnelConfig;
        bool ChkViewByNameDataTunnelvar;
        bool StrictBoundvar;


        A2bNwPolicy NetworkPolicyvar;
        uint TxtTunnelAddIDVar;
        bool EnblAddTunnelIDvar;
        string TxtAddTunnelNameVar;
        string CntNoofDownslotsvar;
        uint CntNoofDownslotsMinvar;
        uint CntNoofDownslotsMaxvar;
        string CntNoofUpslotsvar;
        uint CntNoofUpslotsMinvar;
        uint CntNoofUpslotsMaxvar;
        string Txttunneladdbtnvar;

        ADI_A2B_TUNNEL_STREAM AddTunnelvar;
        List<ADI_A2B_TUNNEL_STREAM> DataTunnelListvar;
        int DeleteTunnelvar;

        ADI_A2B_TUNNEL_STREAM Tunnelvar;
        NetworkStreamConfig EditTunnelvar;
        NetworkStreamConfig TunnelParticipantChangedvar;
        /// <summary>
        /// One bool array per tunnel row, where flag j goes to grid column j+4.
        /// </summary>
        List<bool[]> ValidTunnelConfigLsitvar;
        #endregion

        /// <summary>
        /// The defaults below are written to backing fields, not through the setters. They raise no
        /// notifications and are not copied into streamdef or _tunnelConfig, which are created
        /// afterwards and get values only from later property sets.
        /// </summary>
        public StreamConfigViewModel()
        {
            AutoCalculateChkvar = true;
            TxtAddIDVar = 0;

            EnblAddIDvar = true;
            TxtAddNameVar = "New Stream";
            CmbSampleRatevar = new ObservableCollection<string> { "48000", "96000","192000" };
            SItemSampleRatevar = "48000";
            CmbDataWidthvar = new ObservableCollection<string> { "8", "16" ,"24","32"};
            SItemDataWidthvar = "24";
            CntNoofChannelsvar = "1";

            CntNoofChannelsMinvar = 1;
            CntNoofChannelsMaxvar = 32;
            ChannelsToSkipMinimumvar = 0;
            ChannelsToSkipMaximumvar = 32;
            ChannelsToSkipValuevar = 0;
            Txtstreamaddbtnvar = "Add Stream";

            VisViewByNameUnChkvar = "Hidden";
            VisViewByNameChkvar = "Hidden";

            CmbStreamSourcevar = new ObservableCollection<string>();
            CmbStreamSourceMainvar = new ObservableCollection<string>();

            ChkViewByNameAssignmentvar = false;
            EnDtVisibilityvar = "Hidden";

            EnblAddTunnelIDvar = true;
            TxtAddTunnelNameVar = "New Tunnel";

            CntNoofDownslotsvar = "1";
            CntNoofDownslotsMinvar = 1;
            CntNoofDownslotsMaxvar = 12;
            CntNoofUpslotsvar = "1";
            CntNoofUpslotsMinvar = 1;
            CntNoofUpslotsMaxvar = 12;
            Txttunneladdbtnvar = "Add Stream";
            // Starts the definition and assignment grids as empty collections, so they are not
            // null when first bound or iterated.
            Create_TableAudioStreamDefntn();
            New_CreateTableAudiSssngmnt();
            // Runs after the assignment table exists because it iterates that table. With the
            // checkbox false and both visibility strings at Hidden, it leaves VisViewByNameUnChk
            // Visible and VisViewByNameChk Hidden over an empty table.
            fnViewByNameAssignment();

            streamdef = new ADI_A2B_STREAM();
            StreamTemplate = new ADI_A2B_STREAM();
            _tunnelConfig = new ADI_A2B_TUNNEL_STREAM();
            // Position 0 here is overwritten by the Stream, Tunnel and UpdateStreamSourceConfig
            // paths before each publish.
            NwStreamConfig = new NetworkStreamConfig(0, StreamTemplate, _tunnelConfig);
            CreateTableDataTunnelConfig();
            // Subscribed last, so the notifications raised while the constructor fills the tables
            // do not reach UpdateReliantControls.
            PropertyChanged += UpdateReliantControls;
        }

        #region Auto Calculate

        /// <summary>
        /// The setter raises its notification first and then syncs EnblbtnCalculateNow to the new
        /// value. For example, unchecking the box disables the calculate button.
        /// </summary>
        public bool AutoCalculateChk
        {
            get
            {
                return this.AutoCalculateChkvar;
            }
            set
            {
                this.AutoCalculateChkvar = value;
                NotifyPropertyChange("AutoCalculateChk");
                clickAutoSlotCalc();
            }
        }

        public bool EnblbtnCalculateNow
        {
            get
            {
                return this.EnblbtnCalculateNowvar;
            }
            set
            {
                this.EnblbtnCalculateNowvar = value;
                NotifyPropertyChange("EnblbtnCalculateNow");
            }
        }

        public bool EnblbtnDownload
        {
            get
            {
                return this.EnblbtnDownloadvar;
            }
            set
            {
                this.EnblbtnDownloadvar = value;
                NotifyPropertyChange("EnblbtnDownload");
            }
        }

        /// <summary>
        /// Copies AutoCalculateChk into EnblbtnCalculateNow, whose setter raises its own
        /// notification.
        /// </summary>
        public void clickAutoSlotCalc()
        {
            if (AutoCalculateChk == true)
            {
                EnblbtnCalculateNow = true;
            }
            else
            {
                EnblbtnCalculateNow = false;
            }
        }

        #endregion

        #region Button Styles

        /// <summary>
        /// Signal-only property: the getter is fixed at 1 and the setter discards the value.
        /// Writing any number just raises ButtonOptimize for listeners.
        /// </summary>
        public int ButtonOptimize
        {
            get
            {
                return 1;

            }
            set
            {
                this.NotifyPropertyChange("ButtonOptimize");
            }
        }

        /// <summary>
        /// Same signal pattern as ButtonOptimize, under the name ButtonDefault.
        /// </summary>
        public int ButtonDefault
        {
            get
            {
                return 1;
            }
            set
            {
                this.NotifyPropertyChange("ButtonDefault");
            }
        }

        public bool EnableStreamCfg
        {
            get
            {
                return this.EnableStreamCfgvar;
            }
            set
            {
                this.EnableStreamCfgvar = value;
                NotifyPropertyChange("EnableStreamCfg");
            }
        }

        /// <summary>
        /// Mirrors the value into EnblbtnDownload, which raises the notification. DiscStatus itself
        /// raises none, so a binding on it is not refreshed by this setter.
        /// </summary>
        public bool DiscStatus
        {
            get
            {
                return this.DiscStatus_var;
            }
            set
            {
                DiscStatus_var = value;
                if (DiscStatus_var == true)
                    EnblbtnDownload = true;
                else
                    EnblbtnDownload = false;
            }
        }

        /// <summary>
        /// Same signal pattern; CalculateNow raises this name without going through the setter.
        /// </summary>
        public int AutoCalculate
        {
            get
            {
                return 1;
            }
            set
            {
                this.NotifyPropertyChange("AutoCalculate");
            }
        }
        /// <summary>
        /// Same signal pattern; DownloadNow raises this name directly.
        /// </summary>
        public int Download
        {
            get
            {
                return 1;
            }
            set
            {
                this.NotifyPropertyChange("Download");
            }
        }

        #endregion

        #region Table Header Creation

        public ObservableCollection<AudioStreamDefntnTable> TableAudioStreamDefntn
        {
            get
            {
                return this._TableAudioStreamDefntn;
            }
            set
            {
                this._TableAudioStreamDefntn = value;
                NotifyPropertyChange("TableAudioStreamDefntn");
            }
        }

        /// <summary>
        /// Parameterless overload used at construction. Assigning through the property raises
        /// TableAudioStreamDefntn, so bound grids pick up the empty collection.
        /// </summary>
        private void Create_TableAudioStreamDefntn()
        {
            ObservableCollection<AudioStreamDefntnTable> tempTable = new ObservableCollection<AudioStreamDefntnTable>();
           
            this.TableAudioStreamDefntn = tempTable;
        }

        #endregion

        #region Add Button
        public string Txtstreamaddbtn
        {
            get
            {
                return this.Txtstreamaddbtnvar;
            }
            set
            {
                this.Txtstreamaddbtnvar = value;
                NotifyPropertyChange("Txtstreamaddbtn");
            }
        }

        public uint TxtAddID
        {
            get
            {
                return this.TxtAddIDVar;
            }
            set
            {
                this.TxtAddIDVar = value;
                // In an unchecked context the cast wraps, so a uint above int.MaxValue such as
                // 4294967295 becomes StreamID -1.
                streamdef.StreamID = (int)TxtAddIDVar;
                NotifyPropertyChange("TxtAddID");
            }
        }

        public bool EnblAddID
        {
            get
            {
                return this.EnblAddIDvar;
            }
            set
            {
                this.EnblAddIDvar = value;
                NotifyPropertyChange("EnblAddID");
            }
        }

        public string TxtAddName
        {
            get
            {
                return this.TxtAddNameVar;
            }
            set
            {
                this.TxtAddNameVar = value;
                // Copied before the notification, so listeners that read streamdef on TxtAddName
                // already see the new name.
                streamdef.StreamName = TxtAddName;
                NotifyPropertyChange("TxtAddName");
            }
        }

        public ObservableCollection<string> CmbSampleRate
        {
            get
            {
                return this.CmbSampleRatevar;
            }
            set
            {
                this.CmbSampleRatevar = value;
                NotifyPropertyChange("CmbSampleRate");

            }
        }

        public string SItemSampleRate
        {
            get
            {
                return this.SItemSampleRatevar;
            }
            set
            {
                this.SItemSampleRatevar = value;
                // Convert.ToInt32 throws FormatException for non-numeric text and returns 0 for
                // null, both before the notification is raised. For example, "96000" sets
                // SamplingRate to 96000.
                streamdef.SamplingRate = Convert.ToInt32(SItemSampleRatevar);
                NotifyPropertyChange("SItemSampleRate");

            }
        }

        public ObservableCollection<string> CmbDataWidth
         {
            get
            {
                return this.CmbDataWidthvar;
            }
            set
            {
                this.CmbDataWidthvar = value;
                NotifyPropertyChange("CmbDataWidth");

            }
        }

        public string SItemDataWidth
        {
            get
            {
                return this.SItemDataWidthvar;
            }
            set
            {
                this.SItemDataWidthvar = value;
                // Same conversion rules as the sample rate: "24" sets nWidth to 24, and a
                // non-numeric value throws before any notification.
                streamdef.nWidth = Convert.ToInt32(SItemDataWidthvar);
                NotifyPropertyChange("SItemDataWidth");

            }
        }

        public string CntNoofChannels
        {
            get
            {
                return this.CntNoofChannelsvar;
            }
            set
            {
                this.CntNoofChannelsvar = value;
                // A parse failure throws before NotifyPropertyChange runs, so
                // UpdateReliantControls is not run for that value and the skip bounds stay as they
                // were.
                streamdef.nNumCh = Convert.ToInt32(CntNoofChannelsvar);
                NotifyPropertyChange("CntNoofChannels");

            }
        }

        /// <summary>
        /// Lower and upper bounds for the channel counter, 1 and 32 by default. The count setter
        /// does not check against them.
        /// </summary>
        public uint CntNoofChannelsMin
        {
            get
            {
                return this.CntNoofChannelsMinvar;
            }
            set
            {
                this.CntNoofChannelsMinvar = value;
                NotifyPropertyChange("CntNoofChannelsMin");
            }
        }

        public uint CntNoofChannelsMax
        {

            get
            {
                return this.CntNoofChannelsMaxvar;
            }
            set
            {
                this.CntNoofChannelsMaxvar = value;
                NotifyPropertyChange("CntNoofChannelsMax");
            }
        }

        public uint ChannelsToSkipMinimum
        {
            get
            {
                return this.ChannelsToSkipMinimumvar;
            }
            set
            {
                this.ChannelsToSkipMinimumvar = value;
                NotifyPropertyChange("ChannelsToSkipMinimum");
            }
        }

        public uint ChannelsToSkipMaximum
        {
            get
            {
                return this.ChannelsToSkipMaximumvar;
            }
            set
            {
                this.ChannelsToSkipMaximumvar = value;
                NotifyPropertyChange("ChannelsToSkipMaximum");
            }
        }

        /// <summary>
        /// Stored both in the backing field and in streamdef, so the re-check in
        /// UpdateReliantControls also reaches the stream under construction.
        /// </summary>
        public uint ChannelsToSkipValue
        {
            get
            {
                return this.ChannelsToSkipValuevar;
            }
            set
            {
                this.ChannelsToSkipValuevar = value;
                streamdef.ChannelsToSkip = value;
                NotifyPropertyChange("ChannelsToSkipValue");
            }
        }

        private void UpdateReliantControls(object sender, PropertyChangedEventArgs e)
        {
            //This is dedicated to simple variable updates from eachother to prevent several
            //variables having to subscribe to the same logic and event through the GUI while 
            //maintaining decoupling from other parts of the code which may not leverage this
            //logic.

            //unsubscribe from the event to prevent obvious infinite recursion when we change other varialbes within the eent handler
            PropertyChanged -= UpdateReliantControls;

            // Only the channel count has dependents here; every other property name passes through
            // untouched.
            if (e.PropertyName == nameof(CntNoofChannels))
            {

                // Example: entering 4 channels makes the skip maximum 4, and a skip value of 6 is
                // then run through ValidateAgainstMaximumIncluding against 4. Both setters raise
                // notifications while this handler is detached.
                ChannelsToSkipMaximum = CntNoofChannels.ToUInt32();

                ChannelsToSkipValue = ChannelsToSkipValue.ValidateAgainstMaximumIncluding(ChannelsToSkipMaximum);

            }


            PropertyChanged += UpdateReliantControls;
        }
        #endregion

        #region Streams Edit
        /// <summary>
        /// Stores the stream and announces it. No list or table in this class changes here;
        /// listeners for AddStream receive the value.
        /// </summary>
        public ADI_A2B_STREAM AddStream
        {
            get
            {
                return this.AddStreamvar;
            }
            set
            {
                this.AddStreamvar = value;
                NotifyPropertyChange("AddStream");
            }
        }

        /// <summary>
        /// Same pattern as AddStream: it stores an index and raises the notification, with no
        /// change to the tables here.
        /// </summary>
        public int RemoveStream
        {
            get
            {
                return this.RemoveStreamvar;
            }
            set
            {
                this.RemoveStreamvar = value;
                NotifyPropertyChange("RemoveStream");
            }
        }

        public int MoveUp
         {
            get
            {
                return this.MoveUpvar;
            }
            set
            {
                this.MoveUpvar = value;
                NotifyPropertyChange("MoveUp");
            }
        }

        public int MoveDown
        {
            get
            {
                return this.MoveDownvar;
            }
            set
            {
                this.MoveDownvar = value;
                NotifyPropertyChange("MoveDown");
            }
        }

        /// <summary>
        /// Raises no notification. Set it before Stream or Tunnel, because their setters copy it
        /// into NwStreamConfig.
        /// </summary>
        public int Position
        {
            get
            {
                return this.Positionvar;
            }
            set
            {
                this.Positionvar = value;

            }
        }

        /// <summary>
        /// Fills the shared NwStreamConfig with the current Position and this stream, then
        /// publishes it through EditStream, which raises EditStream.
        /// </summary>
        public ADI_A2B_STREAM Stream
        {
            get
            {
                return this.Streamvar;
            }
            set
            {
                this.Streamvar = value;
                NwStreamConfig.Position = Position;
                NwStreamConfig.Stream = Streamvar;
                EditStream = NwStreamConfig;
            }
        }

        public NetworkStreamConfig EditStream
        {
            get
            {
                return this.EditStreamvar;
            }
            set
            {
                this.EditStreamvar = value;
                NotifyPropertyChange("EditStream");

            }
        }

        /// <summary>
        /// Null is ignored and the previous list kept. A non-null list rebuilds both the definition
        /// and the assignment tables.
        /// </summary>
        public List<ADI_A2B_STREAM> NwStreamInfo
        {
            get
            {
                return this.NwStreamInfolistvar;
            }
            set
            {
                if (value != null)
                {
                    this.NwStreamInfolistvar = value;
                    Create_TableAudioStreamDefntn(NwStreamInfolistvar);
                }
            }
        }

        /// <summary>
        /// Store-and-notify carrier; the text is interpreted by listeners, not in this class.
        /// </summary>
        public string ExportStream
        {
            get
            {
                return this.ExportStreamvar;
            }
            set
            {
                ExportStreamvar = value;
                NotifyPropertyChange("ExportStream");
            }
        }

        public string ImportStream
        {
            get
            {
                return this.ImportStreamvar;
            }
            set
            {
                ImportStreamvar = value;
                NotifyPropertyChange("ImportStream");
            }
        }
        #endregion

        #region Streams Assignment
        /// <summary>
        /// A null value is stored but does not rebuild the combos, so the previous source lists
        /// stay in place.
        /// </summary>
        public Dictionary<int, string> NodeNames
        {
            get
            {
                return this.NodeNamesvar;
            }
            set
            {
                this.NodeNamesvar = value;
                if(NodeNamesvar != null)
                    CreateCmbStreamSource();
            }
        }

        /// <summary>
        /// Published by UpdateStreamSourceConfig once the shared config holds the new source.
        /// </summary>
        public NetworkStreamConfig StreamSourceChanged
        {
            get
            {
                return this.StreamSourceChangedvar;
            }
            set
            {
                this.StreamSourceChangedvar = value;
                NotifyPropertyChange("StreamSourceChanged");
            }
        }

        /// <summary>
        /// Published by updateStreamDest with a freshly built config for one row.
        /// </summary>
        public NetworkStreamConfig StreamDestChanged
        {
            get
            {
                return this.StreamDestChangedvar;
            }
            set
            {
                this.StreamDestChangedvar = value;
                NotifyPropertyChange("StreamDestChanged");
            }
        }

        /// <summary>
        /// Same rebuild as NwStreamInfo but stored in its own field; the two lists are not kept in
        /// step with each other.
        /// </summary>
        public List<ADI_A2B_STREAM> StreamList
        {
            get
            {
                return this.StreamListvar;
            }
            set
            {
                if (value != null)
                {
                    this.StreamListvar = value;
                    Create_TableAudioStreamDefntn(StreamList);
                }
            }
        }

        /// <summary>
        /// Compared as the exact strings "Visible" and "Hidden" in fnViewByNameAssignment and
        /// Create_TableAudioStreamDefntn, so any other spelling counts as not visible.
        /// </summary>
        public string VisViewByNameUnChk
        {
            get
            {
                return this.VisViewByNameUnChkvar;
            }
            set
            {
                this.VisViewByNameUnChkvar = value;
                NotifyPropertyChange("VisViewByNameUnChk");
            }
        }
        public string VisViewByNameChk
        {
            get
            {
                return this.VisViewByNameChkvar;
            }
            set
            {
                this.VisViewByNameChkvar = value;
                NotifyPropertyChange("VisViewByNameChk");
            }
        }

        public ObservableCollection<AudioStreamAssngmntTable> TableAudioStreamAssngmnt
        {
            get
            {
                return this._TableAudioStreamAssngmnt;
            }
            set
            {
                this._TableAudioStreamAssngmnt = value;
                NotifyPropertyChange("TableAudioStreamAssngmnt");
            }
        }

        /// <summary>
        /// The setter notifies and then translates every row's source text to the newly chosen
        /// view.
        /// </summary>
        public bool ChkViewByNameAssignment
        {
            get
            {

                return this.ChkViewByNameAssignmentvar;
            }
            set
            {
                this.ChkViewByNameAssignmentvar = value;
                NotifyPropertyChange("ChkViewByNameAssignment");
                fnViewByNameAssignment();
            }
        }

        /// <summary>
        /// Gives the assignment grid an empty collection, raising TableAudioStreamAssngmnt.
        /// </summary>
        private void New_CreateTableAudiSssngmnt()
        {
            ObservableCollection<AudioStreamAssngmntTable> tempTable = new ObservableCollection<AudioStreamAssngmntTable>();
            this.TableAudioStreamAssngmnt = tempTable;
        }
    
        public ObservableCollection<string> CmbStreamSource
        {
            get
            {
                return this.CmbStreamSourcevar;
            }
            set
            {
                this.CmbStreamSourcevar = value;
                NotifyPropertyChange("CmbStreamSource");
            }
        }

        public ObservableCollection<string> CmbStreamSourceMain
        {
            get
            {
                return this.CmbStreamSourceMainvar;
            }
            set
            {
                this.CmbStreamSourceMainvar = value;
                // Raises the notice for CmbStreamSourceMain.
                NotifyPropertyChange("CmbStreamSourceMain");
            }
        }

        /// <summary>
        /// Switches the assignment grid between ID labels and node names. The visibility checks
        /// make a repeated call with the same checkbox state do nothing, so each row's source is
        /// translated once per switch.
        /// </summary>
        public void fnViewByNameAssignment()
        {

            if (ChkViewByNameAssignment)
            {
                if (VisViewByNameChk != "Visible")
                {
                    VisViewByNameUnChk = "Hidden";
                    VisViewByNameChk = "Visible";
                    for (int row = 0; row < TableAudioStreamAssngmnt.Count(); row++)
                    {
                        // Translates by position: a row showing "Node 2" at index 1 of
                        // CmbStreamSource becomes CmbStreamSourceMain[1]. This needs both lists to
                        // come from the same CreateCmbStreamSource pass.
                        int index = this.CmbStreamSource.IndexOf(TableAudioStreamAssngmnt[row].streamSource);
                        TableAudioStreamAssngmnt[row].streamSource = CmbStreamSourceMain[index];
                    }
                } 
            }
            else
            {
                if (VisViewByNameUnChk != "Visible")
                {
                    VisViewByNameChk = "Hidden";
                    VisViewByNameUnChk = "Visible";
                    for (int row = 0; row < TableAudioStreamAssngmnt.Count(); row++)
                    {
                        // Reverse translation, from the name list back to the ID label at the same
                        // index.
                        int index = this.CmbStreamSourceMain.IndexOf(TableAudioStreamAssngmnt[row].streamSource);
                        TableAudioStreamAssngmnt[row].streamSource = CmbStreamSource[index];
                    }
                }
                   
            }
        }
        
        /// <summary>
        /// Walks NodeNames once, adding the name to one list and an ID label to the other at the
        /// same index. Example: entries {-1: "Main", 2: "Amp"} give names ["Main", "Amp"] and
        /// labels ["Loopback", "Node 2"].
        /// </summary>
        private void CreateCmbStreamSource()
        {
            ObservableCollection<string> tempTableViewByName = new ObservableCollection<string>();
            ObservableCollection<string> tempTableViewByID = new ObservableCollection<string>();
            foreach (KeyValuePair<int, string> item in NodeNames)
            {
                tempTableViewByName.Add(item.Value);
                if (item.Key == -1)
                {
                    tempTableViewByID.Add("Loopback");
                }
                else
                {
                    tempTableViewByID.Add("Node " + item.Key.ToString());
                }
            }
            // Assigns new collections rather than clearing and refilling, so each setter raises
            // one notification for the whole list.
            CmbStreamSourceMain = new ObservableCollection<string>(tempTableViewByName);
            CmbStreamSource = new ObservableCollection<string>(tempTableViewByID);
        }

        /// <summary>
        /// sourceIndex indexes whichever combo list the view shows. The row's text is taken from
        /// that list, its matching enable flag is cleared, and the change is then published with
        /// the ID label.
        /// </summary>
        public void updateStreamSource(int tableIndex, int sourceIndex)
        {
            // Rejects a negative or too-large row and a negative source, so a -1 from an
            // unselected combo is dropped.
            if (tableIndex >= 0 && tableIndex < TableAudioStreamAssngmnt.Count() && sourceIndex >= 0)
            {
                if (ChkViewByNameAssignment)
                {
                    TableAudioStreamAssngmnt[tableIndex].streamSource = CmbStreamSourceMain[sourceIndex];

                    // IndexOf returns the first match, which is sourceIndex itself unless an
                    // earlier entry has the same text.
                    int index = this.CmbStreamSourceMain.IndexOf(TableAudioStreamAssngmnt[tableIndex].streamSource);
                    TableAudioStreamAssngmnt[tableIndex].Enblcheckboxvalues[index] = false;

                }
                else
                {
                    TableAudioStreamAssngmnt[tableIndex].streamSource = CmbStreamSource[sourceIndex];

                 int index = this.CmbStreamSource.IndexOf(TableAudioStreamAssngmnt[tableIndex].streamSource);
                    TableAudioStreamAssngmnt[tableIndex].Enblcheckboxvalues[index] = false;
                }
                UpdateStreamSourceConfig(tableIndex, sourceIndex);
            }
        }

        /// <summary>
        /// Combo index and node ID differ by one: index 0 becomes node ID -1 and index 3 becomes
        /// node ID 2. StreamSource is always set from the ID label list, whichever view is active.
        /// </summary>
        private void UpdateStreamSourceConfig(int tableIndex, int sourceIndex)
        {
            NwStreamConfig.Position = tableIndex;
            NwStreamConfig.Stream.StreamSourceNodeID = sourceIndex - 1;
            NwStreamConfig.Stream.StreamSource = CmbStreamSource[sourceIndex];
            StreamSourceChanged = NwStreamConfig;
        }

        /// <summary>
        /// Builds a new config from the current checkboxes of one assignment row. streamPosition
        /// must be a valid row index in TableAudioStreamAssngmnt.
        /// </summary>
        public void updateStreamDest(int streamPosition)
        {
            NetworkStreamConfig tempStreamDestChanged = new NetworkStreamConfig(0, NwStreamConfig.Stream, null);
            // DestID is emptied first so the published list holds only the boxes ticked now.
            tempStreamDestChanged.DestID.Clear();
            tempStreamDestChanged.Position = streamPosition;
          
            for (int sourceIndex = 0; sourceIndex < TableAudioStreamAssngmnt[streamPosition].checkboxvalues.Count(); sourceIndex++)
            {
                if (TableAudioStreamAssngmnt[streamPosition].checkboxvalues[sourceIndex] == true)
                {
                    // Checkbox column c maps to destination ID c-1, so ticks [true, false, true]
                    // publish DestID [-1, 1].
                    tempStreamDestChanged.DestID.Add(sourceIndex - 1);
                }
            }
            StreamDestChanged = tempStreamDestChanged;
        }

        /// <summary>
        /// Rebuilds both grids from a stream list. The first pass makes one definition row per
        /// stream. The second pass builds each assignment row's destination and enable flags, one
        /// per entry in CmbStreamSourceMain.
        /// </summary>
        private void Create_TableAudioStreamDefntn(List<ADI_A2B_STREAM> StrmInfo)
        {
            ObservableCollection<AudioStreamDefntnTable> defnTable = new ObservableCollection<AudioStreamDefntnTable>();
            ObservableCollection<AudioStreamAssngmntTable> assgnTable = new ObservableCollection<AudioStreamAssngmntTable>();
            ObservableCollection<string> CmbStreamSourcs = new ObservableCollection<string>();

            foreach (ADI_A2B_STREAM item in StrmInfo)
            {
                defnTable.Add(new AudioStreamDefntnTable((uint)item.StreamID, item.StreamName, item.SamplingRate.ToString(),
                    item.nWidth.ToString(), item.nNumCh.ToString(), item.ChannelsToSkip));
                CmbStreamSourcs.Add(item.StreamSource);
            }

            foreach (ADI_A2B_STREAM item in StrmInfo)
            {
                List<bool> valueDr = new List<bool>();
                List<bool> EnblvalueDr = new List<bool>();
                // If NodeNames has not been set, this list is empty and the row gets no flags.
                for (int AddeditemMem = 0; AddeditemMem < CmbStreamSourceMain.Count; AddeditemMem++)
                {
                    valueDr.Add(false);
                    EnblvalueDr.Add(true);

                }

                // Destination IDs shift by one to become column indices, and IDs at or past the
                // column count are skipped. For example, three columns and DestID [0, 5] give
                // [false, true, false].
                for (int aStreamDtIdx = 0; aStreamDtIdx < item.DestID.Count; aStreamDtIdx++)

                {
                    if ((item.DestID[aStreamDtIdx] + 1 < valueDr.Count()))
                        valueDr[item.DestID[aStreamDtIdx] + 1] = true;
                }

                // Disables the column of the stream's own source; for example, source node -1
                // disables column 0.
                if ((item.StreamSourceNodeID + 1) < EnblvalueDr.Count())
                    EnblvalueDr[(item.StreamSourceNodeID + 1)] = false;

                // A stream whose source index falls outside the source list gets a definition row
                // but no assignment row. The two grids can then differ in row count, so a row
                // index in one need not match the other.
                if (item.StreamSourceNodeID + 1 < CmbStreamSource.Count())
                    assgnTable.Add(new AudioStreamAssngmntTable((uint)item.StreamID, item.StreamName,(VisViewByNameChk == "Visible" ? CmbStreamSourceMain : CmbStreamSource)[(item.StreamSourceNodeID + 1)],
                        new List<bool>(valueDr), new List<bool>(EnblvalueDr)));
            }

            // Subscribers remove the generated columns before the new tables are assigned.
            delTrigEvent?.Invoke();
            TableAudioStreamDefntn = new ObservableCollection<AudioStreamDefntnTable>(defnTable);
            TableAudioStreamAssngmnt = new ObservableCollection<AudioStreamAssngmntTable>(assgnTable);

        }

        /// <summary>
        /// Looks the row up by both ID and name, so a stream whose name has changed finds no row
        /// and nothing is updated. A matching row is changed in place.
        /// </summary>
        public void RefreshStreamDefinitionRow(ADI_A2B_STREAM stream)
        {
            AudioStreamDefntnTable row = TableAudioStreamDefntn.FirstOrDefault(item => item.streamId == stream.StreamID.ToUInt32() && item.streamName == stream.StreamName);
            if (row != null)
            {
                row.streamId = stream.StreamID.ToUInt32();
                row.streamName = stream.StreamName;
                row.streamFs = stream.SamplingRate.ToString();
                row.streamDataWidth = stream.nWidth.ToString();
                row.streamNoChannels = stream.nNumCh.ToString();
                row.ChannelsToSkip = stream.ChannelsToSkip;
            }
        }
        #endregion

        #region Class
        /// <summary>
        /// One row of the definition grid, with numbers kept as display text. It raises no change
        /// notifications.
        /// </summary>
        public class AudioStreamDefntnTable
        {
            uint streamIdvar;
            string streamNamevar;
            string streamFsvar;
            string streamDataWidthvar;
            string streamNoChannelsvar;
            uint ChannelsToSkipvar;
            public AudioStreamDefntnTable(uint sstreamId, string sstreamName, string sstreamFs, string sstreamDataWidth, string sstreamNoChannels, uint channelsToSkip)
            {
                streamId = sstreamId;
                streamName = sstreamName;
                streamFs = sstreamFs;
                streamDataWidth = sstreamDataWidth;
                streamNoChannels = sstreamNoChannels;
                ChannelsToSkip = channelsToSkip;
            }
            public uint streamId
            {
                get
                {
                    return streamIdvar;
                }
                set
                {
                    this.streamIdvar = value;
                }
            }

            public string streamName
            {
                get
                {
                    return streamNamevar;
                }
                set
                {
                    this.streamNamevar = value;
                }
            }

            public string streamFs
            {
                get
                {
                    return streamFsvar;
                }
                set
                {
                    this.streamFsvar = value;
                }
            }
            public string streamDataWidth
            {
                get
                {
                    return streamDataWidthvar;
                }
                set
                {
                    this.streamDataWidthvar = value;
                }
            }
            public string streamNoChannels
            {
                get
                {
                    return streamNoChannelsvar;
                }
                set
                {
                    this.streamNoChannelsvar = value;
                }
            }

            public uint ChannelsToSkip
            {
                get
                {
                    return ChannelsToSkipvar;
                }
                set
                {
                    this.ChannelsToSkipvar = value;
                }
            }

        }
        /// <summary>
        /// Assignment row with two parallel flag lists: the checked state and the enabled state of
        /// each source column. Replacing a list or the source text raises a notification; changing
        /// one element inside a list does not.
        /// </summary>
        public class AudioStreamAssngmntTable : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;
            public void NotifyPropertyChange(string propertyName)
            {
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
            List<bool> checkboxvaluesvar;
            List<bool> Enblcheckboxvaluesvar;
            uint streamIdvar;
            string streamNamevar;
            string streamSourcevar;
            /// <summary>
            /// Takes the lists as given; Create_TableAudioStreamDefntn passes copies so rows never
            /// share a list.
            /// </summary>
            public AudioStreamAssngmntTable(uint sstreamId, string sstreamName, string sstreamSource, List<bool> bcheckboxvalues, List<bool> bEnblcheckboxvalues)
            {
                streamId = sstreamId;
                streamName = sstreamName;
                streamSource = sstreamSource;
                checkboxvalues = bcheckboxvalues;
                Enblcheckboxvalues = bEnblcheckboxvalues;
            }

            public List<bool> checkboxvalues
            {
                get
                {
                    return checkboxvaluesvar;
                }
                set
                {
                    this.checkboxvaluesvar = value;
                    NotifyPropertyChange("checkboxvalues");
                }
            }
            public List<bool> Enblcheckboxvalues
            {
                get
                {
                    return Enblcheckboxvaluesvar;
                }
                set
                {
                    this.Enblcheckboxvaluesvar = value;
                    NotifyPropertyChange("Enblcheckboxvalues");
                }
            }
            public uint streamId
            {
                get
                {
                    return streamIdvar;
                }
                set
                {
                    this.streamIdvar = value;
                }
            }
            public string streamName
            {
                get
                {
                    return streamNamevar;
                }
                set
                {
                    this.streamNamevar = value;
                }
            }
            public string streamSource
            {
                get
                {
                    return streamSourcevar;
                }
                set
                {
                    this.streamSourcevar = value;
                    NotifyPropertyChange("streamSource");
                }
            }
        }
        #endregion

        #region Network Stream Configuration

        /// <summary>
        /// Same effect as setting AutoCalculate, whose setter does nothing else.
        /// </summary>
        public void CalculateNow()
        {
            NotifyPropertyChange("AutoCalculate");
        }


        /// <summary>
        /// Same effect as setting Download.
        /// </summary>
        public void DownloadNow()
        {
            NotifyPropertyChange("Download");
        }
        #endregion

        #region Data Tunnel ConfigTB
        /// <summary>
        /// Holds "Hidden" until NetworkPolicy switches it to "Visible".
        /// </summary>
        public string EnDtVisibility
        {
            get { return this.EnDtVisibilityvar; }
            set { this.EnDtVisibilityvar = value;
                NotifyPropertyChange("EnDtVisibility");
            }
        }

        public ObservableCollection<DataTunnelConfigTable> TableDataTunnelConfig
        {
            get
            {
                return this._TableDataTunnelConfig;
            }
            set
            {
                this._TableDataTunnelConfig = value;
                NotifyPropertyChange("TableDataTunnelConfig");
            }
        }

        public bool ChkViewByNameDataTunnel
        {
            get
            {
                return this.ChkViewByNameDataTunnelvar;
            }
            set
            {
                this.ChkViewByNameDataTunnelvar = value;
                NotifyPropertyChange("ChkViewByNameDataTunnel");
            }
        }

        public bool StrictBound
        {
            set
            {
                this.StrictBoundvar = value;
                NotifyPropertyChange("StrictBound");
            }
            get
            {
                return this.StrictBoundvar;
            }
        }
        /// <summary>
        /// Gives the tunnel grid an empty collection, raising TableDataTunnelConfig.
        /// </summary>
        private void CreateTableDataTunnelConfig()
        {
            ObservableCollection<DataTunnelConfigTable> tempTable = new ObservableCollection<DataTunnelConfigTable>();
            this.TableDataTunnelConfig = tempTable;
        }
        #endregion
        
        #region Tunnel Config

        #region Properties
        /// <summary>
        /// Only ever turns the tunnel area Visible. A null policy, or one without
        /// bNwContainsDemeter, leaves EnDtVisibility as it was, and this setter raises no
        /// notification of its own.
        /// </summary>
        public A2bNwPolicy NetworkPolicy
        {
            get { return NetworkPolicyvar; }
            set
            {
                NetworkPolicyvar = value;
                // Casting to object makes the null test a plain reference comparison that ignores
                // any == operator on A2bNwPolicy.
                if (((object)NetworkPolicyvar != null) && (NetworkPolicyvar.bNwContainsDemeter == true))
                {
                    EnDtVisibility = "Visible";
                }
            }
        }
        public uint TxtTunnelAddID
        {
            get
            {
                return this.TxtTunnelAddIDVar;
            }
            set
            {
                this.TxtTunnelAddIDVar = value;
                // Convert.ToInt32 on a uint throws OverflowException above int.MaxValue. When it
                // throws, the backing field is already updated and no notification is raised.
                _tunnelConfig.tunnelID = Convert.ToInt32(TxtTunnelAddIDVar);
                NotifyPropertyChange("TxtTunnelAddID");
            }
        }

        public bool EnblAddTunnelID
        {
            get
            {
                return this.EnblAddTunnelIDvar;
            }
            set
            {
                this.EnblAddTunnelIDvar = value;
                NotifyPropertyChange("EnblAddTunnelID");
            }
        }

        public string TxtAddTunnelName
        {
            get
            {
                return this.TxtAddTunnelNameVar;
            }
            set
            {
                this.TxtAddTunnelNameVar = value;
                _tunnelConfig.tunnelName = TxtAddTunnelName;
                NotifyPropertyChange("TxtAddTunnelName");
            }
        }
       
        public string CntNoofDownslots
        {
            get
            {
                return this.CntNoofDownslotsvar;
            }
            set
            {
                this.CntNoofDownslotsvar = value;
                // Same conversion rules as the stream counters: "3" sets numDwnSlots to 3, and
                // non-numeric text throws before the notification.
                _tunnelConfig.numDwnSlots = Convert.ToInt32(CntNoofDownslotsvar);
                NotifyPropertyChange("CntNoofDownslots");
                
            }
        }

        /// <summary>
        /// Bounds for the slot counters, 1 to 12 by default. The slot-count setters do not check
        /// against them.
        /// </summary>
        public uint CntNoofDownslotsMin
        {
            get
            {
                return this.CntNoofDownslotsMinvar;
            }
            set
            {
                this.CntNoofDownslotsMinvar = value;
                NotifyPropertyChange("CntNoofDownslotsMin");
            }
        }

        public uint CntNoofDownslotsMax
        {
            get
            {
                return this.CntNoofDownslotsMaxvar;
            }
            set
            {
                this.CntNoofDownslotsMaxvar = value;
                NotifyPropertyChange("CntNoofDownslotsMax");
            }
        }

        public string CntNoofUpslots
        {
            get
            {
                return this.CntNoofUpslotsvar;
            }
            set
            {
                this.CntNoofUpslotsvar = value;
                _tunnelConfig.numUpSlots = Convert.ToInt32(CntNoofUpslotsvar);
                NotifyPropertyChange("CntNoofUpslots");
            }
        }

        public uint CntNoofUpslotsMin
        {
            get
            {
                return this.CntNoofUpslotsMinvar;
            }
            set
            {
                this.CntNoofUpslotsMinvar = value;
                NotifyPropertyChange("CntNoofUpslotsMin");
            }
        }

        public uint CntNoofUpslotsMax
        {
            get
            {
                return this.CntNoofUpslotsMaxvar;
            }
            set
            {
                this.CntNoofUpslotsMaxvar = value;
                NotifyPropertyChange("CntNoofUpslotsMax");
            }
        }

        public string Txttunneladdbtn
        {
            get
            {
                return this.Txttunneladdbtnvar;
            }
            set
            {
                this.Txttunneladdbtnvar = value;
                NotifyPropertyChange("Txttunneladdbtn");
            }
        }
        #endregion

        #region Tunnel Edit

        public ADI_A2B_TUNNEL_STREAM AddTunnel
        {
            get
            {
                return this.AddTunnelvar;
            }
            set
            {
                this.AddTunnelvar = value;
                NotifyPropertyChange("AddTunnel");
            }
        }

        /// <summary>
        /// Null is stored but triggers no rebuild. A non-null list rebuilds the tunnel grid on the
        /// UI thread.
        /// </summary>
        public List<ADI_A2B_TUNNEL_STREAM> DataTunnelList
        {
            get
            {
                return this.DataTunnelListvar;
            }
            set
            {
                this.DataTunnelListvar = value;
                if (DataTunnelListvar != null)
                {
                    Create_TableDataTunnelConfig(DataTunnelListvar);
                }
            }
        }

        public int DeleteTunnel
        {
            get
            {
                return this.DeleteTunnelvar;
            }
            set
            {
                this.DeleteTunnelvar = value;
                NotifyPropertyChange("DeleteTunnel");
            }
        }

        /// <summary>
        /// Mirrors the Stream setter: it puts Position and this tunnel into NwStreamConfig and
        /// publishes that as EditTunnel.
        /// </summary>
        public ADI_A2B_TUNNEL_STREAM Tunnel
        {
            get
            {
                return this.Tunnelvar;
            }
            set
            {
                this.Tunnelvar = value;
                NwStreamConfig.Position = Position;
                NwStreamConfig.Tunnels = Tunnelvar;
                EditTunnel = NwStreamConfig;
            }
        }

        public NetworkStreamConfig EditTunnel
        {
            get
            {
                return this.EditTunnelvar;
            }
            set
            {
                this.EditTunnelvar = value;
                NotifyPropertyChange("EditTunnel");

            }

        }
        #endregion

        #region Tunnel Participant
        public NetworkStreamConfig TunnelParticipantChanged
        {
            get
            {
                return this.TunnelParticipantChangedvar;
            }
            set
            {
                this.TunnelParticipantChangedvar = value;
                NotifyPropertyChange("TunnelParticipantChanged");
            }
        }

        public List<bool[]> ValidTunnelConfigLsit
        {
            get
            {
                return this.ValidTunnelConfigLsitvar;
            }
            set
            {
                this.ValidTunnelConfigLsitvar = value;
                if (ValidTunnelConfigLsitvar != null)
                    Application.Current.Dispatcher.Invoke(new Action(() => LoadTunnelList(ValidTunnelConfigLsitvar)));

            }
        }
        #endregion

        #region custom functions
        /// <summary>
        /// The whole rebuild runs synchronously on the UI thread through the dispatcher, so
        /// subscribers to the column events are called on that thread.
        /// </summary>
        private void Create_TableDataTunnelConfig(List<ADI_A2B_TUNNEL_STREAM> StrmInfo)
        {
            Application.Current.Dispatcher.Invoke(new Action(delegate ()
            {
                ObservableCollection<DataTunnelConfigTable> defnTable = new ObservableCollection<DataTunnelConfigTable>();
                // One buffer is reused across tunnels: it is filled, copied into the row, and then
                // cleared.
                List<bool> valueDr = new List<bool>();
                foreach (ADI_A2B_TUNNEL_STREAM item in StrmInfo)
                {
                    for (int AddeditemMem = 0; AddeditemMem < CmbStreamSourceMain.Count; AddeditemMem++)
                    {
                        valueDr.Add(false);
                    }
                    // The count check skips marking when there is at most one column. Each member
                    // ID m ticks column m+1, so three columns and members [0] give [false, true,
                    // false].
                    for (int aStreamDtIdx = 0; (aStreamDtIdx < item.memberNodeID.Count) && (valueDr.Count > 1); aStreamDtIdx++)

                    {
                        valueDr[item.memberNodeID[aStreamDtIdx] + 1] = true;
                    }
                    defnTable.Add(new DataTunnelConfigTable((uint)item.tunnelID, item.tunnelName, item.numDwnSlots.ToString(),
                        item.numUpSlots.ToString(), new List<bool>(valueDr)));
                    valueDr.Clear();
                }
                // Subscribers remove the tunnel columns before the new table is assigned.
                delTunnelColumnTrigEvent?.Invoke();
                TableDataTunnelConfig = new ObservableCollection<DataTunnelConfigTable>(defnTable);
               
                foreach (ADI_A2B_TUNNEL_STREAM item in StrmInfo)
                {
                    for (int aStreamDtIdx = 0; (aStreamDtIdx < item.memberNodeID.Count) && (valueDr.Count > 1); aStreamDtIdx++)

                    {
                            UpdateDataTunnelColumns?.Invoke(StrmInfo.IndexOf(item), item.memberNodeID[aStreamDtIdx] + 5, true);
                    }
                }
            }));
        }

        /// <summary>
        /// Sends every flag of every row to UpdateDataTunnelColumns, placing flag j at column j+4.
        /// For example, row 1 with [true, false] sends (1, 4, true) and (1, 5, false). Nothing
        /// happens if no handler is attached.
        /// </summary>
        public void LoadTunnelList(List<bool[]> validConfigList)
        {
            for(int i=0; i < validConfigList.Count; i++)
            {
                for(int j = 0; j< validConfigList[i].Length; j++)
                {                   
                   UpdateDataTunnelColumns?.Invoke(i,j+4, validConfigList[i][j]);
                }
            }
        }

        /// <summary>
        /// Publishes the ticked member nodes of a tunnel row, where column c becomes ID c-1.
        /// Each call works on its own copy of _tunnelConfig (whose member list stays empty), so it
        /// publishes exactly the ticked columns.
        /// </summary>
        public void UpdateParticipatingNodes(int row)
        {
            NetworkStreamConfig tempTunnelParticipantChanged = new NetworkStreamConfig(0, NwStreamConfig.Stream, _tunnelConfig);
            tempTunnelParticipantChanged.Position = row;
            for (int sourceIndex = 0; sourceIndex < TableDataTunnelConfig[row].checkboxvaluest.Count(); sourceIndex++)
            {
                if (TableDataTunnelConfig[row].checkboxvaluest[sourceIndex] == true)
                {
                    tempTunnelParticipantChanged.Tunnels.memberNodeID.Add(sourceIndex - 1);
                }
            }
            // Raises TunnelParticipantChanged with the config built for this row.
            TunnelParticipantChanged = tempTunnelParticipantChanged;
        }

        /// <summary>
        /// Replays the stored list with the same j+4 column mapping as LoadTunnelList. It runs on
        /// the caller's thread rather than through the dispatcher, and a null list does nothing.
        /// </summary>
        public void UpdateTunnelColumns()
        { 
            if (ValidTunnelConfigLsit != null)
            {               
                for (int i = 0; i < ValidTunnelConfigLsit.Count; i++)
                {
                    for (int j = 0; j < ValidTunnelConfigLsit[i].Length; j++)
                    {                        
                        UpdateDataTunnelColumns?.Invoke(i, j + 4, ValidTunnelConfigLsit[i][j]);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Tunnel grid row holding slot counts as text and one membership flag per node column.
        /// Only replacing checkboxvaluest raises a notification.
        /// </summary>
        public class DataTunnelConfigTable : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;
            private void NotifyPropertyChange(string propertname)
            {
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertname));
                }
            }
            List<bool> checkboxvaluestvar;
            uint tunnelIDvar;
            string tunnelNamevar;
            string downslotsvar;
            string upslotsvar;
            string testvar;
            public DataTunnelConfigTable(uint stunnelID, string stunnelName, string sdownslots, string supslots, List<bool> bcheckboxvaluest)
            {
                tunnelID = stunnelID;
                tunnelName = stunnelName;
                downslots = sdownslots;
                upslots = supslots;
                checkboxvaluest = bcheckboxvaluest;
            }

            public List<bool> checkboxvaluest
            {
                get
                {
                    return checkboxvaluestvar;
                }
                set
                {
                    this.checkboxvaluestvar = value;
                    NotifyPropertyChange("checkboxvaluest");
                }
            }
            public uint tunnelID
            {
                get
                {
                    return tunnelIDvar;
                }
                set
                {
                    this.tunnelIDvar = value;
                }
            }
            public string tunnelName
            {
                get
                {
                    return tunnelNamevar;
                }
                set
                {
                    this.tunnelNamevar = value;
                }
            }
            public string downslots
            {
                get
                {
                    return downslotsvar;
                }
                set
                {
                    this.downslotsvar = value;
                }
            }
            public string upslots
            {
                get
                {
                    return upslotsvar;
                }
                set
                {
                    this.upslotsvar = value;
                }
            }
            public string test
            {
                get
                {
                    return testvar;
                }
                set
                {
                    this.testvar = value;
                }
            }

        }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every notifying setter and the signal methods go through here. Handlers run
        /// synchronously inside the setter that raised them, including this class's own
        /// UpdateReliantControls.
        /// </summary>
        public void NotifyPropertyChange(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
     
        public delegate void AddColumnOnLink();
        public event AddColumnOnLink AddEvent;
        /// <summary>
        /// Column-edit requests as (row, column, value), raised by LoadTunnelList,
        /// UpdateTunnelColumns and Create_TableDataTunnelConfig. The column number already includes
        /// the offset added by the caller.
        /// </summary>
        public delegate void EnableDisableColumns(int row, int col, bool value);
        public event EnableDisableColumns UpdateDataTunnelColumns;
        /// <summary>
        /// Parameterless signal raised just before the assignment grid (delTrigEvent) or the tunnel
        /// grid (delTunnelColumnTrigEvent) is replaced.
        /// </summary>
        public delegate void deleteExistingColumns();
        public event deleteExistingColumns delTrigEvent;
        public event deleteExistingColumns delTunnelColumnTrigEvent;
        public event deleteExistingColumns DisableTunnelConfigWithAD242x;
    }
}
