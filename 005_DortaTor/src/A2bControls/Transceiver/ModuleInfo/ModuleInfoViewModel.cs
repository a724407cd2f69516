/*
 * Holds the editable state of a transceiver's module-info page: module detail strings, Tx and Rx
 * channel-map rows, a table of dat rows, file paths and a PnP I2C address choice.
 * UpdateChannelMaps resizes the two row collections in place to given counts, while
 * CreateChannelMaps rebuilds them from scratch. Both attach each row's PropertyChanged to a
 * handler that re-raises the change from this object. Most setters go through
 * NotifyPropertyChange, which raises under the fixed name "MainViewModel", so listeners see one
 * generic change. The path properties and ModulePropertyChange use NotifyModuleInfoPropertyChange,
 * which raises under the real name. The device-type list comes from the keys of
 * A2bSdkInfo.ModueInfo.DeviceType, which must hold at least one entry when the object is built.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.ComponentModel;
using DortaTor.A2bSdk.Extension.TrxInfo;
using DortaTor.A2bSdk.Api;


namespace A2bControls.Transceiver.ModuleInfo
{
    /// <summary>
    /// Subscribers to PropertyChanged must treat "MainViewModel" as a catch-all, since row edits,
    /// detail fields and collection swaps all arrive under that one name.
    /// </summary>
    public class ModuleInfoViewModel : INotifyPropertyChanged
    {
        #region ModuleInfoVariables

        public bool _bEnModuleLinkRequest;

        /// <summary>
        /// Rows for Tx channels, where the row at index k carries Channel "k"; UpdateChannelMaps
        /// keeps its length equal to the requested count.
        /// </summary>
        private ObservableCollection<ChannelMapViewModel> _txchannelmap;
        private ObservableCollection<ChannelMapViewModel> _rxchannelmap;
        private ObservableCollection<datROWDefntn> _tableDatModuleInfoDefntn;
        /// <summary>
        /// Starts as the first DeviceType key; its setter raises no change event.
        /// </summary>
        private string _selectedItem;
        private string _moduleinfodatdumppath;
        private string _importtxtfilepathmoduleinfodat;
        private string _importtxtfilepathdeviceinfodat;
        /// <summary>
        /// One list instance reused by itemsList; each read clears and refills it, so a reference a
        /// caller keeps is rebuilt on the next read.
        /// </summary>
        private List<string> _itemsList;
        private string _deviceName;
        private string _vendorId;
        private string _version;
        private string _minPowerReq;
        private string _maxPowerReq;
        private string _currentReq;
        private string _spiMaxUpDTReq;
        private string _spiMaxDownDTReq;
        private string _spiMinUpDTReq;
        private string _spiMinDownDTReq;
        private bool _linkStatus;
        private string _cellName;
        private A2BModuleInfoPolicy _moduleInfoPolicy;
        /// <summary>
        /// Same reuse as _itemsList: PnpI2CAddressList refills this instance on every read.
        /// </summary>
        private List<String> _pnpI2CAddressList;
        /// <summary>
        /// The default "0x20" is the first entry PnpI2CAddressList produces.
        /// </summary>
        private String _selectedPnpI2CAddress;
        #endregion ModuleInfoVariables
        public ModuleInfoViewModel()
        {
            // Copying the keys into a list and taking index 0 throws ArgumentOutOfRangeException
            // when DeviceType is empty, so construction needs at least one device type.
            _selectedItem = new List<string>(A2bSdkInfo.ModueInfo.DeviceType.Keys)[0];
            _itemsList = new List<string>();
            _deviceName = string.Empty;
            _vendorId = "0x00_95";
            _version = "1.3";
            _minPowerReq = "0";
            _maxPowerReq = "0";
            _currentReq = "0";
            _spiMaxUpDTReq = "0";
            _spiMaxDownDTReq = "0";
            _spiMinUpDTReq = "0";
            _spiMinDownDTReq = "0";
            _cellName = string.Empty;

            _pnpI2CAddressList = new List<string>();
            _selectedPnpI2CAddress = "0x20";

            // Assigning through the properties raises change events, but no subscriber can exist
            // yet inside the constructor.
            TableDatModuleInfoDefntn = new ObservableCollection<datROWDefntn>();

            Txchannelmap = new ObservableCollection<ChannelMapViewModel>();
            Rxchannelmap = new ObservableCollection<ChannelMapViewModel>();
        }
        public ObservableCollection<ChannelMapViewModel> Txchannelmap
        {
            get { return _txchannelmap; }
            set
            {
                // Only a different instance replaces the collection and notifies; the event goes
                // out as "MainViewModel" because NotifyPropertyChange ignores the name.
                if (this._txchannelmap != value)
                {
                    this._txchannelmap = value;
                    NotifyPropertyChange("Txchannelmap");
                }
            }
        }
        public ObservableCollection<ChannelMapViewModel> Rxchannelmap
        {
            get { return _rxchannelmap; }
            set
            {
                if (this._rxchannelmap != value)
                {
                    this._rxchannelmap = value;
                    NotifyPropertyChange("Rxchannelmap");
                }
            }
        }

        /// <summary>
        /// Brings Txchannelmap to txCount rows and Rxchannelmap to rxCount rows while keeping
        /// existing rows and their values. It then refreshes every row's peripheral-type list if
        /// that list no longer matches peripheralTypes. New rows are numbered by index, so growing
        /// from 2 to 4 Tx rows adds channels "2" and "3". peripheralTypes must be non-null whenever
        /// rows are added or the Tx map is not empty.
        /// </summary>
        internal void UpdateChannelMaps(uint txCount, uint rxCount, List<string> peripheralTypes)
        {
            bool updatePeritype = false;
            if (this.Txchannelmap.Count < txCount)
            {
                for (int k = Txchannelmap.Count; k < txCount; k++)
                {
                    // Properties are set in the initializer before the handler is attached, so
                    // creating a row raises no "MainViewModel" event; Groupid set to empty fails
                    // validation, so the row starts with Groupid "0".
                    var viewModel = new ChannelMapViewModel()
                    {
                        Channel = k.ToString(),
                        Groupid = string.Empty,
                        Peritype = new ObservableCollection<string>(peripheralTypes),
                        Devtype = new ObservableCollection<string>(this.itemsList)
                    };
                    this.Txchannelmap.Add(viewModel);
                    // Removing before adding keeps at most one subscription per row; on a freshly
                    // created row the removal does nothing.
                    viewModel.PropertyChanged -= SomePropertyEventHandler;
                    viewModel.PropertyChanged += SomePropertyEventHandler;
                }
            }
            else if (Txchannelmap.Count > txCount)
            {
                // Removes from the end down to txCount, e.g. with 5 rows and txCount 2 it removes
                // indexes 4, 3 and 2 in that order.
                for (int k = Txchannelmap.Count; k > txCount; k--)
                {
                    // While the index being removed is not 0, row 0 still exists and is re-hooked
                    // after each removal; only a txCount of 0 lets the loop reach index 0 and
                    // remove the last row.
                    if ((k - 1) != 0)
                    {
                        this.Txchannelmap.Remove(this.Txchannelmap.ElementAt(k - 1));
                        Txchannelmap[0].PropertyChanged -= SomePropertyEventHandler;
                        Txchannelmap[0].PropertyChanged += SomePropertyEventHandler;
                    }
                    else
                    {
                        this.Txchannelmap.Remove(this.Txchannelmap.ElementAt(0));
                    }
                }
            }
            else
            {
                // Counts already match: every row is unhooked and re-hooked so each holds exactly
                // one subscription to this object's handler.
                for (int k = 0; k < Txchannelmap.Count; k++)
                {
                    Txchannelmap[k].PropertyChanged -= SomePropertyEventHandler;
                    Txchannelmap[k].PropertyChanged += SomePropertyEventHandler;
                }

            }

            // Same resizing and hooking rules as for the Tx map, applied to Rxchannelmap and
            // rxCount.
            if (this.Rxchannelmap.Count < rxCount)
            {
                for (int k = Rxchannelmap.Count; k < rxCount; k++)
                {
                    var viewModel = new ChannelMapViewModel()
                    {
                        Channel = k.ToString(),
                        Groupid = string.Empty,
                        Peritype = new ObservableCollection<string>(peripheralTypes),
                        Devtype = new ObservableCollection<string>(this.itemsList)
                    };
                    this.Rxchannelmap.Add(viewModel);
                    viewModel.PropertyChanged -= SomePropertyEventHandler;
                    viewModel.PropertyChanged += SomePropertyEventHandler;
                }
            }
            else if (Rxchannelmap.Count > rxCount)
            {
                for (int k = Rxchannelmap.Count; k > rxCount; k--)
                {
                    if ((k - 1) != 0)
                    {
                        this.Rxchannelmap.Remove(this.Rxchannelmap.ElementAt(k - 1));
                        Rxchannelmap[0].PropertyChanged -= SomePropertyEventHandler;
                        Rxchannelmap[0].PropertyChanged += SomePropertyEventHandler;
                    }
                    else
                    {
                        this.Rxchannelmap.Remove(this.Rxchannelmap.ElementAt(0));
                    }
                }
            }
            else
            {
                for (int k = 0; k < Rxchannelmap.Count; k++)
                {
                    Rxchannelmap[k].PropertyChanged -= SomePropertyEventHandler;
                    Rxchannelmap[k].PropertyChanged += SomePropertyEventHandler;
                }

            }
            // Only the first Tx row's list is compared with peripheralTypes, first by count and
            // then element by element in order; an empty Tx map leaves updatePeritype false, so
            // neither map is refreshed.
            if (Txchannelmap.Count != 0)
            {
                if (peripheralTypes.Count != Txchannelmap[0].Peritype.Count)
                    updatePeritype = true;
                else
                {
                    for (int z = 0; z < Txchannelmap[0].Peritype.Count; z++)
                    {
                        if (peripheralTypes[z] != Txchannelmap[0].Peritype[z])
                        {
                            updatePeritype = true;
                            break;
                        }
                    }
                }
            }
            // Each row gets its own copy, so later changes to peripheralTypes or to one row's list
            // don't reach the others; each assignment raises the row's "Peritype" change, which is
            // forwarded here as "MainViewModel".
            if (updatePeritype)
            {
                if (Txchannelmap.Count != 0)
                    for (int k = 0; k < Txchannelmap.Count; k++)
                    {
                        Txchannelmap[k].Peritype = new ObservableCollection<string>(peripheralTypes);
                    }
                if (Rxchannelmap.Count != 0)
                    for (int k = 0; k < Rxchannelmap.Count; k++)
                    {
                        Rxchannelmap[k].Peritype = new ObservableCollection<string>(peripheralTypes);
                    }
            }
        }
        /// <summary>
        /// Discards both maps and builds new ones of txCount and rxCount rows numbered from "0", so
        /// earlier Groupid and selection values are lost, unlike with UpdateChannelMaps. Replacing
        /// the two collections raises two "MainViewModel" events before any row is added.
        /// </summary>
        internal void CreateChannelMaps(uint txCount, uint rxCount, List<string> peripheralTypes)
        {
            this.Txchannelmap = new ObservableCollection<ChannelMapViewModel>();
            this.Rxchannelmap = new ObservableCollection<ChannelMapViewModel>();
            for (int k = 0; k < txCount; k++)
            {
                // Each row takes its own copies of peripheralTypes and of the current device-type
                // keys; reading itemsList rebuilds the shared list for every row, but the copy is
                // taken at once.
                var viewModel = new ChannelMapViewModel()
                {
                    Channel = k.ToString(),
                    Groupid = string.Empty,
                    Peritype = new ObservableCollection<string>(peripheralTypes),
                    Devtype = new ObservableCollection<string>(itemsList)
                };
                Txchannelmap.Add(viewModel);
                viewModel.PropertyChanged -= SomePropertyEventHandler;
                viewModel.PropertyChanged += SomePropertyEventHandler;
            }
            for (int k = 0; k < rxCount; k++)
            {
                var viewModel = new ChannelMapViewModel()
                {
                    Channel = k.ToString(),
                    Groupid = string.Empty,
                    Peritype = new ObservableCollection<string>(peripheralTypes),
                    Devtype = new ObservableCollection<string>(this.itemsList)
                };
                this.Rxchannelmap.Add(viewModel);
                viewModel.PropertyChanged -= SomePropertyEventHandler;
                viewModel.PropertyChanged += SomePropertyEventHandler;
            }

        }

        /// <summary>
        /// A plain row of four strings for the dat table; it raises no change events, so edits to a
        /// row's fields reach a bound view only when the view reads the row again.
        /// </summary>
        public class datROWDefntn
        {
            private string _address;
            private string _content;
            private string _size;
            private string _values;

            public datROWDefntn(string address, string Content, string size, string values)
            {
                this.Address = address;
                this.Content = Content;
                this.Size = size;
                this.Values = values;
            }

            public string Address
            {
                get { return _address; }
                set { _address = value; }
            }

            public string Content
            {
                get { return _content; }
                set { _content = value; }
            }

            public string Size
            {
                get { return _size; }
                set { _size = value; }
            }

            public string Values
            {
                get { return _values; }
                set { _values = value; }
            }
        }

        /// <summary>
        /// Channel mapping page view model
        /// </summary>
        public class ChannelMapViewModel
        {
            private string _channel;
            private string _groupid;
            ObservableCollection<string> _devtype;
            ObservableCollection<string> _peritype;
            /// <summary>
            /// Last accepted Groupid, restored when a new value fails validation; it starts at "0",
            /// so a row whose first value is rejected shows "0".
            /// </summary>
            private string _groupidprev = "0";
            private string _selectedDevType;
            private string _selectedPeriType;

            public event PropertyChangedEventHandler PropertyChanged;
            public string Channel
            {
                get { return _channel; }
                set
                {
                    if (_channel != value)
                    {
                        _channel = value;
                        NotifyPropertyChange("Channel");
                    }
                }
            }
            public string Groupid
            {
                get { return _groupid; }
                set
                {
                    // An accepted value becomes the new fallback, and a rejected one puts back the
                    // last accepted value. The event fires in both cases so a bound editor shows
                    // the restored text; e.g. "7" followed by "20" leaves "7".
                    if (_groupid != value)
                    {
                        if (validateEmpInput(value))
                        {
                            _groupid = value;
                            _groupidprev = _groupid;
                        }
                        else
                        {
                            _groupid = _groupidprev;
                        }
                        NotifyPropertyChange("Groupid");
                    }
                }
            }

            /// <summary>
            /// Accepts any text int.Parse can read that is at most 15; empty, non-numeric or
            /// out-of-Int32-range text fails through the caught exception. Negative numbers and
            /// surrounding whitespace pass, so "-3" or " 5" is stored exactly as typed.
            /// </summary>
            private bool validateEmpInput(object o)
            {
                bool flag = true;
                int val = 0;
                string str = Convert.ToString(o);
                try
                {
                    val = int.Parse(str);
                }
                catch (Exception)
                {
                    return false;
                }
                if (val > 15)
                {
                    flag = false;
                }
                return flag;
            }


            public ObservableCollection<string> Peritype
            {
                get { return _peritype; }
                set
                {
                    if (this._peritype != value)
                    {
                        this._peritype = value;
                        NotifyPropertyChange("Peritype");
                    }
                }
            }
            public ObservableCollection<string> Devtype
            {
                get { return _devtype; }
                set
                {
                    if (this._devtype != value)
                    {
                        this._devtype = value;
                        NotifyPropertyChange("Devtype");
                    }
                }
            }
            public string SelectedDevType
            {
                get { return _selectedDevType; }
                set
                {
                    if (_selectedDevType != value)
                    {
                        _selectedDevType = value;
                        NotifyPropertyChange("SelectedDevType");
                    }
                }
            }
            public string SelectedPeriType
            {
                get { return _selectedPeriType; }
                set
                {

                    if (_selectedPeriType != value)
                    {
                        _selectedPeriType = value;
                        NotifyPropertyChange("SelectedPeriType");
                    }
                }
            }

            /// <summary>
            /// Starts with empty lists; no subscriber exists yet, so these assignments raise
            /// nothing.
            /// </summary>
            public ChannelMapViewModel()
            {
                Devtype = new ObservableCollection<string>();
                Peritype = new ObservableCollection<string>();
            }

            /// <summary>
            /// Unlike the outer class, this raises under the property's own name, which
            /// SomePropertyEventHandler then replaces with "MainViewModel".
            /// </summary>
            public void NotifyPropertyChange(string propertyName)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        /// <summary>
        /// The setter raises no change event, so a view bound to it won't learn of changes made in
        /// code.
        /// </summary>
        public string SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                _selectedItem = value;
            }
        }

        /// <summary>
        /// Replaces the table on every set, even with the same instance, and notifies as
        /// "MainViewModel" rather than under this property's name.
        /// </summary>
        public ObservableCollection<datROWDefntn> TableDatModuleInfoDefntn
        {
            get { return _tableDatModuleInfoDefntn; }
            set
            {
                this._tableDatModuleInfoDefntn = value;
                NotifyPropertyChange("TableDatModuleInfoDefntn");
            }
        }

        /// <summary>
        /// These path properties notify under their own names through
        /// NotifyModuleInfoPropertyChange, so a view can bind to each one separately.
        /// </summary>
        public string ModuleInfoDatDumpPath
        {
            get { return _moduleinfodatdumppath; }
            set
            {
                this._moduleinfodatdumppath = value;
                NotifyModuleInfoPropertyChange("ModuleInfoDatDumpPath");
            }
        }
        public string ImportTxtFilePathModuleInfoDAT
        {
            get { return _importtxtfilepathmoduleinfodat; }
            set
            {
                this._importtxtfilepathmoduleinfodat = value;
                NotifyModuleInfoPropertyChange("ImportTxtFilePathModuleInfoDAT");
            }
        }
        public string ImportTxtFilePathDeviceInfoDAT
        {
            get { return _importtxtfilepathdeviceinfodat; }
            set
            {
                this._importtxtfilepathdeviceinfodat = value;
                NotifyModuleInfoPropertyChange("ImportTxtFilePathDeviceInfoDAT");
            }
        }
        /// <summary>
        /// Rebuilt from the DeviceType keys, in the dictionary's enumeration order, on every read,
        /// and the same list instance is returned each time.
        /// </summary>
        public List<string> itemsList
        {
            get
            {
                _itemsList.Clear();
                foreach (var s in A2bSdkInfo.ModueInfo.DeviceType)
                {
                    _itemsList.Add(s.Key);
                }
                return _itemsList;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// propertyName is not used: every call raises "MainViewModel", so a handler can't tell
        /// from the event which property changed.
        /// </summary>
        public void NotifyPropertyChange(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("MainViewModel"));
            }
        }
        /// <summary>
        /// Raises under the given name, for bindings that need the specific property.
        /// </summary>
        public void NotifyModuleInfoPropertyChange(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Forwards any change of any hooked Tx or Rx row as "MainViewModel", dropping both the
        /// sender and the row's property name.
        /// </summary>
        private void SomePropertyEventHandler(object s, PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("MainViewModel"));
            }
        }

        //Module Detail Request
        public string DeviceName
        {
            get { return _deviceName; }
            // These module-detail setters notify on every assignment, even when the value is
            // unchanged, and all of them under "MainViewModel".
            set
            {
                _deviceName = value;
                NotifyPropertyChange("DeviceName");
            }
        }
        public string VendorID
        {
            get { return _vendorId; }
            set
            {
                _vendorId = value;
                NotifyPropertyChange("VendorID");
            }
        }
        public string Version
        {
            get { return _version; }
            set
            {
                _version = value;
                NotifyPropertyChange("Version");
            }
        }
        public string MinPowerReq
        {
            get { return _minPowerReq; }
            set
            {
                _minPowerReq = value;
                NotifyPropertyChange("MinPowerReq");
            }
        }
        public string MaxPowerReq
        {
            get { return _maxPowerReq; }
            set
            {
                _maxPowerReq = value;
                NotifyPropertyChange("MaxPowerReq");
            }
        }
        public string CurrentReq
        {
            get { return _currentReq; }
            set
            {
                _currentReq = value;
                NotifyPropertyChange("CurrentReq");
            }
        }
        public string SPIMaxUpDTReq
        {
            get { return _spiMaxUpDTReq; }
            set
            {
                _spiMaxUpDTReq = value;
                NotifyPropertyChange("SPIMaxUpDTReq");
            }
        }
        public string SPIMaxDownDTReq
        {
            get { return _spiMaxDownDTReq; }
            set
            {
                _spiMaxDownDTReq = value;
                NotifyPropertyChange("SPIMaxDownDTReq");
            }
        }
        public string SPIMinUpDTReq
        {
            get { return _spiMinUpDTReq; }
            set
            {
                _spiMinUpDTReq = value;
                NotifyPropertyChange("SPIMinUpDTReq");
            }
        }
        public string SPIMinDownDTReq
        {
            get { return _spiMinDownDTReq; }
            set
            {
                _spiMinDownDTReq = value;
                NotifyPropertyChange("SPIMinDownDTReq");
            }
        }
        public Boolean LinkStatus
        {
            get { return _linkStatus; }
            set
            {
                _linkStatus = value;
                NotifyPropertyChange("LinkStatus");
            }
        }
        public string CellName
        {
            get { return _cellName; }
            set
            {
                _cellName = value;
                NotifyPropertyChange("CellName");
            }
        }

        #region A2BMODULEINFOPOLICY
        /// <summary>
        /// Setting the policy raises nothing; listeners learn of a new policy only when
        /// ModulePropertyChange is called afterwards.
        /// </summary>
        public A2BModuleInfoPolicy ModuleInfoPolicy
        {
            get { return _moduleInfoPolicy; }
            set
            {
                _moduleInfoPolicy = value;
            }
        }

        /// <summary>
        /// Represents the PNP I2C addresses selectable for the Main controller.
        /// </summary>
        public List<String> PnpI2CAddressList
        {
            // Cleared and refilled with the same five addresses on each read, so the list never
            // holds duplicates or other entries.
            get
            {
                _pnpI2CAddressList.Clear();
                _pnpI2CAddressList.Add("0x20");
                _pnpI2CAddressList.Add("0x21");
                _pnpI2CAddressList.Add("0x22");
                _pnpI2CAddressList.Add("0x23");
                _pnpI2CAddressList.Add("0x24");

                return _pnpI2CAddressList;
            }
        }

        public string SelectedPnpI2CAddress
        {
            get { return _selectedPnpI2CAddress; }
            set
            {
                // Notifies only on a real change, as "MainViewModel"; the value is not checked
                // against PnpI2CAddressList.
                if (_selectedPnpI2CAddress != value)
                {
                    _selectedPnpI2CAddress = value;
                    NotifyPropertyChange("SelectedPnpI2CAddress");
                }

            }
        }
        #endregion
        /// <summary>
        /// Raises "ModuleInfoPolicy" by name, the name under which the node takes the policy the
        /// Test and Dump buttons built and writes the module info through its SDK communicator.
        /// </summary>
        public void ModulePropertyChange()
        {
            NotifyModuleInfoPropertyChange("ModuleInfoPolicy");
        }

    }
}
