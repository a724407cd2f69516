/*
 * Hosts a stream-configuration view as a plugin and keeps its view model in step with the host's
 * plugin properties and with messages from other plugins. Configure copies properties owned by
 * this plugin's Uid into the view model, and ViewModel_PropertyChanged sends view model changes
 * back to the host. ReceiveIntraPluginMessage sets the enable flag or edits rows of the definition
 * and assignment tables on the UI thread. Text output from the view is forwarded to other plugins.
 * When the view loads while stream configuration is disabled, a warning dialog runs, and
 * confirming it asks the host to enable it.
 */
namespace DortaTor.Plugins.SigmaStudioControls.Channels.A2B
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using A2BControlUtility;
    using DortaTor.A2bSdk.Api;
    using DortaTor.TypeDefinitions.Controls;
    using DortaTor.TypeDefinitions.Events;
    using DortaTor.TypeDefinitions.Plugins;

    public sealed class A2BConfigUI : BaseSigmaStudioControl
    {

        /// <summary>
        /// Created once in the constructor and returned by GetView for every theme. Its ViewModel
        /// is the target of all property and message updates below.
        /// </summary>
        private StreamConfiguration strmCfg; //Steam Configuration Controller.
        private Dictionary<string, Action> IntraPluginMessageHandlers;
        private string uID; //String variable to hold unique ID of the plugin for identifying it in the broadcast messages. 
        /// <summary>
        /// The view is created once here, so its Loaded and output handlers are attached once for
        /// each plugin instance.
        /// </summary>
        public A2BConfigUI() : base()
        {
            IntraPluginMessageHandlers = new Dictionary<string, Action>();
            strmCfg = new StreamConfiguration();
            this.strmCfg.Loaded += this.StreamConfg_Loaded;
            strmCfg.OnOutputMessageReceived += StrmCfg_OnOutputMessageReceived;
        }

        /// <summary>
        /// Wraps each output string from the view in an intra-plugin message under the
        /// OUTPUTMESSAGE key.
        /// </summary>
        private void StrmCfg_OnOutputMessageReceived (string message)
        {
            this.NotifyIntraPlugInMessage(new IntraPluginMessageEventArgs(A2BConfigPluginMessageStrings.OUTPUTMESSAGE, message));
        }

        /// <summary>
        /// WPF can raise Loaded more than once, for example when the view is reattached, so the
        /// dialog can appear again. A true result only sends a request to the host; the view
        /// model's flag is not set here.
        /// </summary>
        private void StreamConfg_Loaded (object sender, RoutedEventArgs e)
        {
            if (!strmCfg.ViewModel.EnableStreamCfg)
            {
                CustomMessagePopUp popUp = new CustomMessagePopUp("Warning", "Please click Discover before making stream configuration.");
                popUp.ShowDialog();
                if (popUp.Result)
                {
                    this.updateEnableStreamCfg();
                }
            }
        }

        /// <summary>
        /// The theme is ignored; the same view instance is returned each time.
        /// </summary>
        public override object GetView (string theme)
        {
            return strmCfg;
        }

        /// <summary>
        /// Set by the host. Configure filters incoming properties by this value, and outgoing
        /// properties are stamped with it.
        /// </summary>
        public override string Uid
        {
            get { return this.uID; }
            set { this.uID = value; }
        }

        public override string Name { get { return "Stream Configuration"; } }

        public override Version VersionNumber { get { return new Version(1, 0, 0, 0); } }


        /// <summary>
        /// Runs the base handling first, then applies matching properties. The new and updated
        /// passes accept different name sets: only the new pass handles AutoCalc, NetworkPolicy and
        /// DiscoveryStreamList, and only the updated pass handles NetworkStreamInfo. Names are
        /// compared case-sensitively. Values cast with "as" become null if they have another type.
        /// Convert.ToBoolean turns null into false and throws FormatException on text it cannot
        /// parse.
        /// </summary>
        public override void Configure (object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);

            // Detaching first stops the assignments below from echoing back to the host as
            // property changes. Because removing a handler that is not attached is a no-op, the
            // matching += at the end keeps exactly one subscription however often Configure runs.
            strmCfg.ViewModel.PropertyChanged -= this.ViewModel_PropertyChanged;

            // Only the properties owned by this plugin's Uid are applied.
            if (args.NewProperties.Any(x => x.OwnerUid == Uid))
            {
                foreach (PluginProperty pluginProperty in args.NewProperties.Where(x => x.OwnerUid == Uid))
                {
                    if (pluginProperty.Name == "NodeNames")
                    {
                        strmCfg.ViewModel.NodeNames = pluginProperty.Value as Dictionary<int, string>;
                    }
                    if (pluginProperty.Name == "StreamList")
                    {
                        strmCfg.ViewModel.StreamList = pluginProperty.Value as List<ADI_A2B_STREAM>;
                    }
                    // Writes the same StreamList as the previous property, so when both are
                    // present the one later in the list wins.
                    if (pluginProperty.Name == "DiscoveryStreamList")
                    {
                        strmCfg.ViewModel.StreamList = pluginProperty.Value as List<ADI_A2B_STREAM>;
                    }
                    if (pluginProperty.Name == "AutoCalc")
                    {
                        strmCfg.ViewModel.AutoCalculateChk = Convert.ToBoolean(pluginProperty.Value);
                    }
                    if (pluginProperty.Name == "DiscoveryStatus")
                    {
                        strmCfg.ViewModel.DiscStatus = Convert.ToBoolean(pluginProperty.Value);
                    }
                    if (pluginProperty.Name == "EnableStreamCfg")
                    {
                        strmCfg.ViewModel.EnableStreamCfg = Convert.ToBoolean(pluginProperty.Value);
                    }
                    if (pluginProperty.Name == "DataTunnelList")
                    {
                        strmCfg.ViewModel.DataTunnelList = pluginProperty.Value as List<ADI_A2B_TUNNEL_STREAM>;
                    }
                    if (pluginProperty.Name == "StrictBound")
                    {
                        strmCfg.ViewModel.StrictBound = Convert.ToBoolean(pluginProperty.Value);
                    }
                    if (pluginProperty.Name == "ValidTunnelConfigLsit")
                    {
                        strmCfg.ViewModel.ValidTunnelConfigLsit = pluginProperty.Value as List<bool[]>;
                    }
                    if (pluginProperty.Name == "NetworkPolicy")
                    {
                        strmCfg.ViewModel.NetworkPolicy = pluginProperty.Value as A2bNwPolicy;
                    }
                    // Triggers a row refresh in the view model rather than storing a value.
                    if (pluginProperty.Name == "refreshStreamDefinitionTable")
                    {
                        strmCfg.ViewModel.RefreshStreamDefinitionRow(pluginProperty.Value as ADI_A2B_STREAM);
                    }
                }
            }

            // Runs after the new-properties pass, so a name present in both collections ends with
            // the updated value.
            if (args.UpdatedProperties.Any(x => x.OwnerUid == Uid))
            {
                foreach (PluginProperty pluginProperty in args.UpdatedProperties.Where(x => x.OwnerUid == Uid))
                {
                    if (pluginProperty.Name == "NetworkStreamInfo")
                    {
                        strmCfg.ViewModel.NwStreamInfo = pluginProperty.Value as List<ADI_A2B_STREAM>;
                    }
                    if (pluginProperty.Name == "NodeNames")
                    {
                        strmCfg.ViewModel.NodeNames = pluginProperty.Value as Dictionary<int, string>;
                    }
                    if (pluginProperty.Name == "StreamList")
                    {
                        strmCfg.ViewModel.StreamList = pluginProperty.Value as List<ADI_A2B_STREAM>;
                    }
                    if (pluginProperty.Name == "EnableStreamCfg")
                    {
                        strmCfg.ViewModel.EnableStreamCfg = Convert.ToBoolean(pluginProperty.Value);
                    }
                    if (pluginProperty.Name == "DiscoveryStatus")
                    {
                        strmCfg.ViewModel.DiscStatus = Convert.ToBoolean(pluginProperty.Value);
                    }
                    if (pluginProperty.Name == "DataTunnelList")
                    {
                        strmCfg.ViewModel.DataTunnelList = pluginProperty.Value as List<ADI_A2B_TUNNEL_STREAM>;
                    }
                    if (pluginProperty.Name == "StrictBound")
                    {
                        strmCfg.ViewModel.StrictBound = Convert.ToBoolean(pluginProperty.Value);
                    }
                    if (pluginProperty.Name == "ValidTunnelConfigLsit")
                    {
                        strmCfg.ViewModel.ValidTunnelConfigLsit = pluginProperty.Value as List<bool[]>;
                    }
                    if (pluginProperty.Name == "refreshStreamDefinitionTable")
                    {
                        strmCfg.ViewModel.RefreshStreamDefinitionRow(pluginProperty.Value as ADI_A2B_STREAM);
                    }
                }
            }
            // Reattached only after every assignment above, so host-driven changes are not
            // reported back.
            strmCfg.ViewModel.PropertyChanged += this.ViewModel_PropertyChanged;
        }

        /// <summary>
        /// Maps a view model change back to the host by reflection. It looks up the public property
        /// named in the event and its current value. The change is forwarded only if
        /// _pluginProperties has an entry with that name; SingleOrDefault throws if two entries
        /// share the name. For example, a "StreamList" change with a registered "StreamList" entry
        /// sends the current list, tagged with this Uid.
        /// </summary>
        private void ViewModel_PropertyChanged (object sender, PropertyChangedEventArgs e)
        {
            var sctVM = sender as StreamConfigViewModel;
            if (sctVM != null)
            {
                var eventInfo = sctVM.GetType().GetProperty(e.PropertyName);
                PluginProperty eventProperty = null;
                var args = new PluginPropertyChangedEventArgs();
                if (eventInfo != null)
                {
                    eventProperty = _pluginProperties.SingleOrDefault(t => t.Name == eventInfo.Name);
                    if (eventProperty != null)
                    {
                        args = new PluginPropertyChangedEventArgs();
                        var prop = new PluginProperty
                        {
                            Name = eventProperty.Name,
                            Value = eventInfo.GetValue(sctVM, null ),
                            OwnerUid = this.Uid,
                        };
                        args.UpdatedProperties.Add(prop);
                    }
                }
                // Called even when no property matched, in which case the host receives args with
                // no updated properties.
                this.NotifyPropertyChanged(args);
            }
        }

        /// <summary>
        /// Sends a single BOOLEAN value property named "enableStreamCfg" set to true. Its first
        /// letter is lower case, unlike the "EnableStreamCfg" names matched in Configure and in
        /// messages.
        /// </summary>
        private void updateEnableStreamCfg ()
        {
            var args = new PluginPropertyChangedEventArgs();

            args.UpdatedProperties.Add(new PluginProperty()
            {
                Name = "enableStreamCfg",
                OwnerUid = this.Uid,
                Value = true,
                PropertyType = EPluginPropertyType.BOOLEAN,
                PropertyUsage = EPropertyUsage.Value,
            });
            this.NotifyPropertyChanged(args);
        }

        /// <summary>
        /// An "EnableStreamCfg" key takes priority. Otherwise only the first of enableDest,
        /// enableRsrcDest and enableRsrcSource present is handled. Payloads use direct casts, so a
        /// wrong type throws InvalidCastException. Table edits run through Dispatcher.Invoke on the
        /// application's UI thread, and this method blocks until they finish.
        /// </summary>
        public override void ReceiveIntraPluginMessage (IntraPluginMessageEventArgs args)
        {
            base.ReceiveIntraPluginMessage(args);

            if ((args.Messages).Any(x => x.Key == "EnableStreamCfg"))
            {
                // Unboxing cast: a value that is not a bool throws.
                strmCfg.ViewModel.EnableStreamCfg = (bool)args.Messages["EnableStreamCfg"];
            }
            else
            {
                /* enable and disable table elemnts */
                if ((args.Messages).Any(x => x.Key == "enableDest"))
                {
                    // enableDest appends a new row for the stream to both the definition table and
                    // the assignment table.
                    ADI_A2B_STREAM streamData = (ADI_A2B_STREAM)args.Messages["enableDest"];
                    List<bool> checkboxvalues = new List<bool>();
                    List<bool> Enblcheckboxvalues = new List<bool>();
                    // One checkbox per entry of CmbStreamSourceMain, all unchecked and enabled.
                    // With 4 entries the lists are [false,false,false,false] and
                    // [true,true,true,true].
                    for (int i = 0; i < strmCfg.ViewModel.CmbStreamSourceMain.Count; i++)
                    {
                        checkboxvalues.Add(false);
                        Enblcheckboxvalues.Add(true);
                    }
                    Application.Current.Dispatcher.Invoke(delegate
                    {
                        strmCfg.ViewModel.TableAudioStreamDefntn.Add(new StreamConfigViewModel.AudioStreamDefntnTable((uint)streamData.StreamID,
                       streamData.StreamName, streamData.SamplingRate.ToString(),
                       streamData.nNumSlots.ToString(), streamData.nNumCh.ToString(),
                       streamData.ChannelsToSkip));

                        // Each row gets its own copies of the lists, so later edits to one row do
                        // not affect another. The source column starts as "--".
                        strmCfg.ViewModel.TableAudioStreamAssngmnt.Add(new StreamConfigViewModel.AudioStreamAssngmntTable((uint)streamData.StreamID,
                                   streamData.StreamName, "--", new List<bool>(checkboxvalues), new List<bool>(Enblcheckboxvalues)));
                    });
                    return;
                }

                else if ((args.Messages).Any(x => x.Key == "enableRsrcDest"))
                {
                    // enableRsrcDest replaces the checkbox lists of the existing assignment row at
                    // Position.
                    NetworkStreamConfig streamData = (NetworkStreamConfig)args.Messages["enableRsrcDest"];
                    List<bool> checkboxvalues = new List<bool>();
                    List<bool> Enblcheckboxvalues = new List<bool>();

                    for (int i = 0; i < strmCfg.ViewModel.CmbStreamSourceMain.Count; i++)
                    {
                        checkboxvalues.Add(false);
                        Enblcheckboxvalues.Add(true);
                    }

                    // Checkbox index is node ID plus one, so index 0 stands for ID -1. With 4
                    // entries and DestID {0, 2}, indexes 1 and 3 become checked and disabled. An
                    // ID of Count-1 or more throws ArgumentOutOfRangeException.
                    foreach (int val in streamData.DestID)
                    {
                        checkboxvalues[val + 1] = true;
                        Enblcheckboxvalues[val + 1] = false;
                    }
                    Application.Current.Dispatcher.Invoke(delegate
                    {
                        strmCfg.ViewModel.TableAudioStreamAssngmnt[streamData.Position].checkboxvalues = checkboxvalues;
                        strmCfg.ViewModel.TableAudioStreamAssngmnt[streamData.Position].Enblcheckboxvalues = Enblcheckboxvalues;
                        // Called after both lists are assigned, so updateStreamDest receives the
                        // row with its final values.
                        strmCfg.ViewModel.updateStreamDest(streamData.Position);
                    });
                    return;
                }
                else if ((args.Messages).Any(x => x.Key == "enableRsrcSource"))
                {
                    // enableRsrcSource sets the source of an existing assignment row.
                    List<bool> checkboxvalues = new List<bool>();
                    List<bool> Enblcheckboxvalues = new List<bool>();
                    NetworkStreamConfig streamData = (NetworkStreamConfig)args.Messages["enableRsrcSource"];

                    if (streamData.Stream.StreamSource != null || streamData.Stream.StreamSource != "")
                    {
                        // An ID of -1 is accepted and maps to checkbox index 0.
                        if (streamData.Stream.StreamSourceNodeID >= -1)
                        {
                            for (int i = 0; i < strmCfg.ViewModel.CmbStreamSourceMain.Count; i++)
                            {
                                checkboxvalues.Add(false);
                                Enblcheckboxvalues.Add(true);
                            }
                            // Only the source node's checkbox is disabled and none are checked.
                            // For example, source node 1 disables index 2.
                            Enblcheckboxvalues[streamData.Stream.StreamSourceNodeID + 1] = false;
                            Application.Current.Dispatcher.Invoke(delegate
                            {
                                // The selected index is updated before the row's fields are
                                // replaced.
                                strmCfg.UpdateSelectedIndex(streamData.Position);
                                strmCfg.ViewModel.TableAudioStreamAssngmnt[streamData.Position].streamSource = streamData.Stream.StreamSource;
                                strmCfg.ViewModel.TableAudioStreamAssngmnt[streamData.Position].checkboxvalues = checkboxvalues;
                                strmCfg.ViewModel.TableAudioStreamAssngmnt[streamData.Position].Enblcheckboxvalues = Enblcheckboxvalues;
                                // Receives the same plus-one index used for the checkbox lists.
                                strmCfg.ViewModel.updateStreamSource(streamData.Position, streamData.Stream.StreamSourceNodeID + 1);
                            });
                        }
                    }
                    return;
                }
            }
        }

    }
}
