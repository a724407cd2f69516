/*
 * Implements the platform plugin for an A2B analyzer board. The plugin publishes profile, serial,
 * config-file, status, analyzer-feature and baud-rate properties, and swaps its pins between one
 * USB pin and a pair of A2B pins when the profile changes. It also drives a separate analyzer UI
 * process over a local REST API. Inter-plugin messages supply the shared per-analyzer lists: the
 * REST clients, the process records and the feature sets. AnalyzerNumber, looked up from
 * BaseA2BChannel._analyzerChain for a channel name, indexes into those lists. LaunchUI picks a
 * free TCP port, starts the UI with that port in its environment, and waits for the window title
 * to show the project before it sends the load, connect and monitor requests in that order.
 */
using DortaTor.Plugins.Platforms.A2B;
using DortaTor.Plugins.Channels;
using System;
using System.Linq;
using System.Collections.Generic;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions;
using System.IO;
using System.Diagnostics;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension.TrxInfo;
using DortaTor.TypeDefinitions.Plugins.A2BAInternals;
using System.Threading;
using System.Net.NetworkInformation;
using RestSharp;
using Newtonsoft.Json;
using A2BAInternals = DortaTor.TypeDefinitions.Plugins.A2BAInternals;

namespace DortaTor.Plugins.Platforms
{
    /// <summary>
    /// Defines an A2B Analyzer Platform, EVAL-ID243x.
    /// </summary>
    /// <seealso cref="BaseA2BMainNodePlatform" />
    public sealed class AnalyzerPlatform243x : BaseA2BMainNodePlatform, INotifyPlugin, IOutputMessageEventSource
    {
        /// <summary>
        /// Holds the current profile name, copied from the Profile property in Configure. LaunchUI
        /// passes it to LoadSpecified to choose which analyzer view the UI loads.
        /// </summary>
        private string _mode { get; set; }
        /// <summary>
        /// Backs the config-file property. The constructor stores this very list object as that
        /// property's Value, so clearing it in place also empties the published value until
        /// Configure swaps in a list taken from event args.
        /// </summary>
        private List<string> platformConfigList;
        /// <summary>
        /// Baud-rate string that LoadSpecified compares against the baud-rate constants to choose
        /// between the two emulator views. It is set from the BaudRate property and from
        /// data-interpreter messages.
        /// </summary>
        private string _baudRate;
        /// <summary>
        /// Flag string that is either BaudRateChanged or BaudRateNotChanged. When a configuration
        /// dictionary arrives and it reads BaudRateChanged, it is reset to BaudRateNotChanged and
        /// the UI is launched again.
        /// </summary>
        private string _baudRateHasChanged;
        /// <summary>
        /// Workspace folder for the per-channel project files, each named channel + X86 suffix.
        /// File names are appended by plain string concatenation, not Path.Combine.
        /// </summary>
        private string adrProjPath;
        /// <summary>
        /// A single file path that is deleted on save if it exists.
        /// </summary>
        private string adiCfgProjPath;
        /// <summary>
        /// Monitor, emulator1 and emulator2 flags for this platform. The object goes out with every
        /// project request, and its monitor flag decides whether LaunchUI starts capture after
        /// connecting.
        /// </summary>
        private ActiveFeatures _activeFeatureConfig;
        /// <summary>
        /// Keyed by sender Uid. The whole dictionary is replaced by each ADIConfigurationDictionary
        /// message.
        /// </summary>
        private Dictionary<string, ActiveFeatures> _activeFeatureList;
        /// <summary>
        /// Result of the most recent port probe in LaunchUI's search loop.
        /// </summary>
        private bool _freeUIPortExists;
        /// <summary>
        /// Index into uicommClients and programName. LaunchUI sets it, and every REST helper and
        /// the save handler reuse it, so they all address the analyzer of the most recent launch.
        /// </summary>
        private int AnalyzerNumber;
        /// <summary>
        /// One REST client per analyzer. The whole list comes from a PortDetails message, and
        /// LaunchUI overwrites the base URL and client of the entry at AnalyzerNumber.
        /// </summary>
        private List<UICommClient> uicommClients;
        /// <summary>
        /// Per-analyzer records holding the started UI process and a create-project flag. The whole
        /// list comes from a ProcessRef message, and the ADIConfigurationDictionary handler may
        /// append to it.
        /// </summary>
        private List<AnalyzerPlatformCommon> programName;
        private Dictionary<string, List<string>> _analyzerPlatformDict;

        /// <summary>
        /// The default transceiver part number reuses the default baud-rate string constant.
        /// </summary>
        protected override string DefaultTransceiverPartNumber => Strings.baudRate12_288Mbps;

        /// <summary>
        /// Main-node and sub-node register defaults come from the SDK's 243x typical-value tables.
        /// </summary>
        protected override List<RegAddrValPair> DefaultRegisterValueListOfMainNode => A2bSdkInfo.PlatfrmInfo.TypicalValues243xWAZMainNode;

        protected override List<RegAddrValPair> DefaultRegisterValueListOfSubNode => A2bSdkInfo.PlatfrmInfo.TypicalValues243xWAZSubNode;

        /// <summary>
        /// Gets the child transceiver representing the transceiver on the platform.
        /// </summary>
        /// <value>The transceiver child.</value>
        protected override PluginChild DefaultMainNodePlatformTransceiverChild => new PluginChild
        {
            Name = Strings.MainNodeChild,
            Type = typeof(ITransceiver),
            Position = new Position(200, 300),
        };

        /// <summary>
        /// Gets the child transceiver representing the transceiver on the platform.
        /// </summary>
        /// <value>The transceiver child.</value>
        protected override PluginChild DefaultSubNodePlatformTransceiverChild => new PluginChild {
            Name = "Icon243x_TYPICAL.png",
            Type = typeof(ITransceiver),
            Position = new Position(200, 300)
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyzerPlatform243x" /> class.
        /// </summary>
        public AnalyzerPlatform243x()
        {
            // The fields are set before the property list is built, because several properties
            // take these objects directly as their values.
            platformConfigList = new List<string>();
            _baudRate = Strings.baudRate12_288Mbps;
            _baudRateHasChanged = Strings.BaudRateNotChanged;
            // Both paths are the app-data root concatenated with a folder constant.
            adrProjPath = A2BAInternals.AnalyzerPlatformCommon._appDataPath + Strings.A2BWorkSpace;
            adiCfgProjPath = A2BAInternals.AnalyzerPlatformCommon._appDataPath + Strings.A2BConfigsFolder;

            _activeFeatureConfig = new A2BAInternals.ActiveFeatures();
            _activeFeatureList = new Dictionary<string, A2BAInternals.ActiveFeatures>();
            _freeUIPortExists = true;
            uicommClients = new List<UICommClient>();
            programName = new List<AnalyzerPlatformCommon>();

            _analyzerPlatformDict = new Dictionary<string, List<string>>();

            // Adds the main-node transceiver child up front, so FormChildDetails returns it from
            // the start.
            _pluginChildren.Add(
                new PluginChild
                {
                    Name = Strings.MainNodeChild,
                    Type = typeof(ITransceiver),
                    Position = new Position(200, 300),
                }
            );

            // The starting pin is a single USB analog target at the left edge midpoint (x 0, y
            // 0.5). UpdatePins later replaces it with A2B in and out pins for the bus-monitor
            // profile.
            _pinDefinitions.Add(
                new PinDefinition
                {
                    PinType = EPinType.Analog,
                    IsSource = false,
                    IsTarget = true,
                    Name = Strings.USBPin,
                    RelativePosition = new Position(0, (1.0 / 2.0)),
                    IsEnabled = true,
                    ChannelName = PluginHelper.RegisterName(new USBChannel()),
                    type = typeof(IChannel)
                }
            );

            // All seven properties go into the NewProperties of one event args, so registration
            // and Configure handle them together.
            var ars = new PluginPropertyChangedEventArgs();

            // Profile starts as bus monitor, which the final UpdateChildren call reads back.
            ars.NewProperties.Add(
                new PluginProperty
                {
                    Name = Strings.PropertyProfile,
                    Value = Strings.ProfileBusMonitor,
                    OwnerUid = Uid,
                    PropertyType = EPluginPropertyType.Enum,
                    UpdateDirection = EPropertyUpdateDirection.DeviceToHost,
                    PropertyUsage = EPropertyUsage.Local
                }
            );
            ars.NewProperties.Add(
                new PluginProperty
                {
                    Name = Strings.PropertySerial,
                    Value = Strings.DefaultSerial,
                    OwnerUid = Uid,
                    PropertyType = EPluginPropertyType.Enum,
                    UpdateDirection = EPropertyUpdateDirection.DeviceToHost,
                    PropertyUsage = EPropertyUsage.Local
                }
            );
            // The Value is the platformConfigList object itself, so later in-place clears of the
            // list show through this property.
            ars.NewProperties.Add(
                new PluginProperty
                {
                    Name = Strings.PropertyConfigFile,
                    Value = platformConfigList,
                    OwnerUid = Uid,
                    PropertyType = EPluginPropertyType.Enum,
                    UpdateDirection = EPropertyUpdateDirection.DeviceToHost,
                    PropertyUsage = EPropertyUsage.Local
                }
            );
            // Status is the only property that is also marked Browsable.
            ars.NewProperties.Add(
                new PluginProperty
                {
                    Name = Strings.PropertyStatus,
                    Value = Status,
                    OwnerUid = Uid,
                    PropertyType = EPluginPropertyType.Enum,
                    UpdateDirection = EPropertyUpdateDirection.DeviceToHost,
                    PropertyUsage = EPropertyUsage.Local | EPropertyUsage.Browsable
                }
            );
            // The Value is the _activeFeatureConfig object. The configuration-dictionary handler
            // later changes its flags field by field, keeping this same reference.
            ars.NewProperties.Add(
                new PluginProperty
                {
                    Name = Strings.PropertyAnalyzer,
                    Value = _activeFeatureConfig,
                    OwnerUid = Uid,
                    PropertyType = EPluginPropertyType.Enum,
                    UpdateDirection = EPropertyUpdateDirection.DeviceToHost,
                    PropertyUsage = EPropertyUsage.Local
                }
            );
            ars.NewProperties.Add(
                new PluginProperty
                {
                    Name = Strings.PropertyBaudRate,
                    Value = _baudRate,
                    OwnerUid = Uid,
                    PropertyType = EPluginPropertyType.Enum,
                    UpdateDirection = EPropertyUpdateDirection.DeviceToHost,
                    PropertyUsage = EPropertyUsage.Local
                }
            );
            ars.NewProperties.Add(
                new PluginProperty
                {
                    Name = Strings.PropertyBaudRateSetValue,
                    Value = _baudRateHasChanged,
                    OwnerUid = Uid,
                    PropertyType = EPluginPropertyType.Enum,
                    UpdateDirection = EPropertyUpdateDirection.DeviceToHost,
                    PropertyUsage = EPropertyUsage.Local
                }
            );
            // Registration comes first. Configure then walks the NewProperties and copies the
            // config list, features, baud rate and profile into the fields, republishing the
            // config list and baud rate. Last, UpdateChildren reads the profile back from
            // _pluginProperties, where FirstOrDefault would give null and .Value would throw if no
            // Profile entry were present.
            AddPluginProperties(ref ars);
            this.Configure(this, ars);
            UpdateChildren(_pluginProperties.FirstOrDefault(x => x.Name == Strings.PropertyProfile).Value.ToString());
        }

        /// <summary>
        /// Gets the name of the plugin object.
        /// </summary>
        /// <value>The name.</value>
        public override string Name
        { get { return "DortaTor.Plugins.Platforms.AnalyzerPlatform243x"; } }

        /// <summary>
        /// Gets the version number of the plugin.
        /// </summary>
        /// <value>The version number.</value>
        public override Version VersionNumber
        { get { return new Version(1, 0, 0, 0); } }

        /// <summary>
        /// Gets a value indicating whether it is downloadable.
        /// </summary>
        /// <value><c>true</c> if this instance is downloadable; otherwise, <c>false</c>.</value>
        public override bool IsDownloadable
        { get { return false; } }

        /// <summary>
        /// Called when [on notify plugin].
        /// </summary>
        /// <param name="args">The <see cref="NotifyPluginEventArgs"/> instance containing the event data.</param>
        /// <returns></returns>
        public AdiError Notify(NotifyPluginEventArgs args)
        {
            // Nothing in this method sets the error, so callers always get a fresh AdiError.
            var error = new AdiError();
            // When the application creates or opens a project, every workspace file matching the
            // search pattern and ending with the X86 extension is removed. SetTitleBarIDOnUi then
            // finds no file and asks the UI to create each project afresh.
            if (args.Operation == EApplicationOperation.New || args.Operation == EApplicationOperation.Open)
            {
                if (args.IsApplicationOperation)
                {
                    var files = Directory.GetFiles(adrProjPath, Strings.SearchPattern).Where(item => item.EndsWith(Strings.X86Extension));
                    foreach (var file in files)
                        File.Delete(file);
                }
            }
            if (args.Operation == EApplicationOperation.Save || args.Operation == EApplicationOperation.SaveAs)
            {
                // On save, the analyzer for the current AnalyzerNumber stops monitoring, is
                // disconnected and its window is asked to close. This is only a request, and the
                // process may keep running. If programName is
                // shorter than AnalyzerNumber + 1 the indexer throws.
                if(programName.Count> 0)
                { 
                    if (programName[AnalyzerNumber]._newProcess != null)
                        if(!programName[AnalyzerNumber]._newProcess.HasExited)
                        {
                            DisableMonitor();
                            StopAnalyzerConnection();
                            programName[AnalyzerNumber]._newProcess.CloseMainWindow();
                        }
                }
                // Besides stopping the analyzer, a save removes the file at adiCfgProjPath when it
                // is present.
                if(File.Exists(adiCfgProjPath))
                    File.Delete(adiCfgProjPath);
            }
            if (args.IsApplicationOperation && args.Operation == EApplicationOperation.Removed)
            {
                // When the application removes the plugin, it clears the pins locally, then pushes
                // empty lists for pins and children and a fresh NodeDiscoveryStatus. Configure
                // applies these before they are raised to listeners.
                _pinDefinitions.Clear();
                var eventArgsInner = new PluginPropertyChangedEventArgs();

                eventArgsInner.UpdatedProperties.Add(
                    new PluginProperty
                    {
                        Name = Strings.PropertyPinDefinitions,
                        Value = new List<PinDefinition>(),
                        OwnerUid = Uid
                    }
                );
                eventArgsInner.UpdatedProperties.Add(
                   new PluginProperty
                   {
                       Name = Strings.PropertyPluginChildren,
                       Value = new List<PinDefinition>(),
                       OwnerUid = Uid
                   }
               );
                eventArgsInner.UpdatedProperties.Add(
                    new PluginProperty
                    {
                        Name = Strings.PropertyStatus,
                        Value = new NodeDiscoveryStatus(),
                        OwnerUid = Uid
                    }
                );
                Configure(this, eventArgsInner);
                NotifyPropertyChanged(eventArgsInner);
            }
            return error;
        }

        /// <summary>
        /// Gets the caption.
        /// </summary>
        /// <value>The caption.</value>
        public override string Caption { get { return Strings.ADSP243xCaption; } }
        /// <summary>
        /// Gets the user interface reference.
        /// </summary>
        /// <value>The user interface reference.</value>
        public override string UiReference { get { return Strings.ADSP243xUiReference; } }

        /// <summary>
        /// Gets the user interface reference.
        /// </summary>
        /// <value>The user interface reference.</value>
        public override string DefaultExpandedUiReference { get { return Strings.ADSP243xDefaultExpandedReference; } }

        /// <summary>
        /// Gets the documentation.
        /// </summary>
        /// <value>The documentation.</value>
        public override string Documentation { get { return Strings.ADSP243xDocumentation; } }
        /// <summary>
        /// Gets the tree hierarchy.
        /// </summary>
        /// <value>The tree hierarchy.</value>
        public override string TreeHierarchy { get { return Strings.ADSP243xTree; } }
        /// <summary>
        /// Forms the child details.
        /// </summary>
        /// <returns></returns>
        protected override List<PluginChild> FormChildDetails()
        {
            // Returns the live _pluginChildren list, not a copy, so callers see later additions.
            return _pluginChildren;
        }
        /// <summary>
        /// Gets a value indicating whether this instance is editable.
        /// </summary>
        /// <value><c>true</c> if this instance is editable; otherwise, <c>false</c>.</value>
        public override bool IsEditable { get { return false; } }
        /// <summary>
        /// Configures the specified sender.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="PluginPropertyChangedEventArgs"/> instance containing the event data.</param>
        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            // The base class is configured first. Each recognised property is then copied from
            // UpdatedProperties and NewProperties into its field, and at the end the original args
            // are raised again.
            base.Configure(sender, args);
            var argsInner = new PluginPropertyChangedEventArgs();
            // A profile change clears the config list in place and deletes every workspace project
            // file, so the next launch creates projects for the new profile instead of opening old
            // ones.
            if (args.UpdatedProperties.Any(x => x.Name == Strings.PropertyProfile))
            {
                _mode = args.UpdatedProperties.FirstOrDefault(x => x.Name == Strings.PropertyProfile).Value.ToString();
                if (platformConfigList != null )
                {
                    platformConfigList.Clear();
                    foreach (var file in Directory.GetFiles(adrProjPath, Strings.SearchPattern).Where(item => item.EndsWith(Strings.X86Extension)))
                        File.Delete(file);
                }
                UpdatePropertyConfiglist(platformConfigList);
                // UpdatePins reads the profile from _pluginProperties rather than from args, so it
                // uses whatever base.Configure stored.
                UpdatePins(_pluginProperties.FirstOrDefault(x => x.Name == Strings.PropertyProfile).Value.ToString());
            }
            if (args.UpdatedProperties.Any(x => x.Name == Strings.PropertyConfigFile))
            {
                // The list in the args replaces the field's reference with an unchecked cast, and
                // the helper then publishes it as an update.
                platformConfigList = (List<string>)args.UpdatedProperties.FirstOrDefault(x => x.Name == Strings.PropertyConfigFile).Value;
                UpdatePropertyConfiglist(platformConfigList);
            }
            if (args.UpdatedProperties.Any(x => x.Name == Strings.PropertyAnalyzer))
            {
                // The incoming object replaces the field, so later flag copies go into this new
                // object rather than the one created in the constructor.
                _activeFeatureConfig = (ActiveFeatures)args.UpdatedProperties.FirstOrDefault(x => x.Name == Strings.PropertyAnalyzer).Value;
            }
            if (args.UpdatedProperties.Any(x => x.Name == Strings.PropertyBaudRate))
            {
                _baudRate = (string)args.UpdatedProperties.FirstOrDefault(x => x.Name == Strings.PropertyBaudRate).Value;
                UpdatePropertyBaudRate(_baudRate);
            }
            // NewProperties get the same handling as updates. At construction these branches give
            // the fields their values, which are the same objects they already held.
            if (args.NewProperties.Any(x => x.Name == Strings.PropertyConfigFile))
            {
                platformConfigList = (List<string>)args.NewProperties.FirstOrDefault(x => x.Name == Strings.PropertyConfigFile).Value;
                UpdatePropertyConfiglist(platformConfigList);
            }
            if (args.NewProperties.Any(x => x.Name == Strings.PropertyAnalyzer))
            {
                _activeFeatureConfig = (ActiveFeatures)args.NewProperties.FirstOrDefault(x => x.Name == Strings.PropertyAnalyzer).Value;
            }
            if (args.NewProperties.Any(x => x.Name == Strings.PropertyBaudRate))
            {
                _baudRate = (string)args.NewProperties.FirstOrDefault(x => x.Name == Strings.PropertyBaudRate).Value;
                UpdatePropertyBaudRate(_baudRate);
            }
            if (args.NewProperties.Any(x => x.Name == Strings.PropertyProfile))
            {
                // A new Profile only sets _mode. Unlike an updated Profile, it neither clears
                // files nor updates pins.
                _mode = args.NewProperties.FirstOrDefault(x => x.Name == Strings.PropertyProfile).Value.ToString();
            }
            // The baud-rate-set flag is only taken from UpdatedProperties.
            if (args.UpdatedProperties.Any(x => x.Name == Strings.PropertyBaudRateSetValue))
            {
                _baudRateHasChanged = (string)args.UpdatedProperties.FirstOrDefault(x => x.Name == Strings.PropertyBaudRateSetValue).Value;
            } 
                
            // The original args are raised last, after any nested notifications from the helper
            // calls above.
            this.NotifyPropertyChanged(args);
        }

        #region Analyzer

        /// <summary>
        /// Creates or opens the analyzer project of the given channel on the UI.
        /// </summary>
        /// <param name="A2BFileNameX86">The project name.</param>
        void SetTitleBarIDOnUi(string A2BFileNameX86)
        {
            // Chooses Open when adrProjPath + name + X86 already exists, and Create otherwise.
            // Both branches send the same folder and name; only the mode differs.
            string state = Strings.ModeCreate;
            if (File.Exists(adrProjPath + A2BFileNameX86 + Strings.X86))
            {
                state = Strings.ModeOpen;
                SendProjectToUi(adrProjPath, state, A2BFileNameX86);
                return;
            }
            state = Strings.ModeCreate;
            SendProjectToUi(adrProjPath, state, A2BFileNameX86);
        }

        /// <summary>
        /// launch UI from plugin/client
        /// </summary>
        public void LaunchUI(object sender, EventArgs args, string channelName)
        {

            // The channel name must be a key of the shared _analyzerChain. This lookup sits
            // outside the try, so a missing key escapes LaunchUI.
            AnalyzerNumber = BaseA2BChannel._analyzerChain[channelName];
            // Only for analyzer 0, any running process whose name contains the analyzer name is
            // asked to close. A fixed 10-second sleep then gives it time to exit before a new one
            // starts.
            if (AnalyzerNumber == 0 && CheckIfProcessRunning(Strings.appadi))
            {
                CloseProcess(Strings.appadi);
                Thread.Sleep(10000);
            }
                
            // The shared static counter is incremented before each probe, so the search starts one
            // above the last port handed out. Example: counter 5000, 5001 in use, 5002 free: the
            // loop ends with port 5002 and the counter left at 5002.
            do
            {
                BaseA2BChannel.startA2BAPIportNumber++;
                _freeUIPortExists = IsPortNumberAvailable(BaseA2BChannel.startA2BAPIportNumber);
            } while (_freeUIPortExists != true);
            try
            {
                // The client URL and the UI process's environment use the same port number, so the
                // plugin's REST calls reach this UI instance.
                uicommClients[AnalyzerNumber].baseURL = Strings.http + Convert.ToString(BaseA2BChannel.startA2BAPIportNumber) + Strings.restPath;
                uicommClients[AnalyzerNumber].client = new RestClient(uicommClients[AnalyzerNumber].baseURL);

                // The data interpreter receives the client list with the new entry before the
                // process is started.
                SendMessageToDataInterpreter();
                var startInfo = new ProcessStartInfo();
                // The temp-file variable holds workspace + channel + X86. OnExited reads it back
                // from StartInfo to delete that project file.
                startInfo.EnvironmentVariables[Strings.apiPort] = Convert.ToString(BaseA2BChannel.startA2BAPIportNumber);
                startInfo.EnvironmentVariables.Add(Strings.tempFile, A2BAInternals.AnalyzerPlatformCommon._appDataPath + Strings.A2BWorkSpace + channelName + Strings.X86);
                // Process.Start applies EnvironmentVariables only when UseShellExecute is false.
                startInfo.UseShellExecute = false;
                startInfo.FileName = AnalyzerProcess.Executable(Strings.A2BAnalyzerUiPath);
                programName[AnalyzerNumber]._newProcess = Process.Start(startInfo);
                // Exited is raised only when EnableRaisingEvents is true. The handler is attached
                // right after the start.
                programName[AnalyzerNumber]._newProcess.EnableRaisingEvents = true;
                programName[AnalyzerNumber]._newProcess.Exited += OnExited;
                // WaitForInputIdle returns once the new process's message loop is idle. A 2-second
                // pause and a poll of the process list follow, and the poll repeats until a
                // process with the analyzer name shows up.
                programName[AnalyzerNumber]._newProcess.WaitForInputIdle();
                //Wait for A2B Analyzer is launched
                Thread.Sleep(2000);
                while (CheckIfProcessRunning(Strings.appadi) != true) ;

                // Polls the started process every second, logging each try, until its window title
                // contains the analyzer name, which shows the UI window is up.
                Process runningAnalyzer;
                do
                {
                    LogRequestResultsOnUi(channelName+Strings.processI, Strings.normalLog);
                    runningAnalyzer = Process.GetProcessById(programName[AnalyzerNumber]._newProcess.Id);
                    Thread.Sleep(1000);
                } while (!AnalyzerProcess.Title(runningAnalyzer).Contains(Strings.appadi));
                // Sends the create-or-open project request every 3 seconds until the title reads
                // prefix + channel + space + channel + X86. A new request goes out on each pass,
                // not just the first.
                do
                {
                    SetTitleBarIDOnUi(channelName);
                    Thread.Sleep(3000);
                    runningAnalyzer = Process.GetProcessById(programName[AnalyzerNumber]._newProcess.Id);
                } while (!AnalyzerProcess.Title(runningAnalyzer).Contains(Strings.A2BAnalyzerPrefix + channelName + Strings.EmptySpace + channelName + Strings.X86));
                // Runs only once the project is open. The UI loads the view for _mode and connects
                // to the probe. If the connect reports true and the monitor feature is on,
                // monitoring is enabled and capture started, with one-second pauses between the
                // steps.
                LoadSpecified(_mode, channelName);
                if (ConnectToAnalyzer(channelName) && _activeFeatureConfig.monitor)
                {
                    Thread.Sleep(1000);
                    EnableMonitor();
                    Thread.Sleep(1000);
                    StartCaptureMonitor();
                }
                // The create-project flag for this analyzer is cleared only when the whole
                // sequence finishes without an exception.
                programName[AnalyzerNumber]._createA2baUiproj = false;
            }
            catch
            {
                // Any exception in the sequence, whether from indexing, process calls or REST
                // calls, ends up here and is logged only as the channel not responding.
                LogRequestResultsOnUi(channelName + Strings.NotResponse, Strings.fail);
            }
            // Listeners are told the UI launched whether or not the sequence above succeeded.
            SendMessageA2bUILaunched();

        }
        private void SendMessageA2bUILaunched()
        {
            // A response-direction message whose only entry is IsA2BUILaunched set to true.
            var argsInner = new InterPlugInMessageEventArgs();
            var operation = new InterPlugInMessage
            {
                Name = Strings.A2BUILaunched,
                Direction = EInterPlugInMessageDirection.Response
            };
            operation.MessageInfo.Add(Strings.IsA2BUILaunched, true);
            argsInner.Messages.Add(operation);
            NotifyInterPlugInMessage(argsInner);
        }

        private void SendMessageToDataInterpreter()
        {
            // The list itself goes out by reference, so the receiver sees later changes made to
            // its entries.
            var argsInner = new InterPlugInMessageEventArgs();
            var operation = new InterPlugInMessage
            {
                Name = Strings.UICommClientforDI,
                Direction = EInterPlugInMessageDirection.Response
            };
            operation.MessageInfo.Add(Strings.UICommClients, uicommClients);
            argsInner.Messages.Add(operation);
            NotifyInterPlugInMessage(argsInner);
        }

        /// <summary>
        /// Check if Process Exists
        /// </summary>
        /// <param name="ProcessName">Pass the Process Name</param>
        bool CheckIfProcessRunning(string ProcessName)
        {
            // Matching is by substring of AnalyzerProcess.Name, so any process whose name contains
            // the text counts. The scan stops at the first match.
            var ProcessExist = false;

            // Getting array of all processes available
            var processes = Process.GetProcesses();
            foreach (var i in processes)
            {
                if (AnalyzerProcess.Name(i).Contains(ProcessName))
                {
                    ProcessExist = true;
                    break;
                }
            }

            return ProcessExist;
        }

        /// <summary>
        /// Close Process
        /// </summary>
        /// <param name="ProcessName">Pass the Process Name</param>
        bool CloseProcess(string ProcessName)
        {
            // Getting array of all processes available
            var processes = Process.GetProcesses();
            // Sends a close request to the main window of every matching process. It neither waits
            // for them to exit nor checks the result, and returns true in every case.
            foreach (var i in processes)
            {
                if (AnalyzerProcess.Name(i).Contains(ProcessName))
                {
                    i.CloseMainWindow();
                }
            }

            return true;
        }

        bool IsPortNumberAvailable(int iPortNumberName)
        {
            // The port counts as free unless some entry from GetActiveTcpConnections has it as its
            // local port.
            bool isAvailable = true;

            // Evaluate current system tcp connections.
            IPGlobalProperties ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
            TcpConnectionInformation[] tcpConnInfoArray = ipGlobalProperties.GetActiveTcpConnections();

            foreach (TcpConnectionInformation tcpInfo in tcpConnInfoArray)
            {
                if (tcpInfo.LocalEndPoint.Port == iPortNumberName)
                {
                    isAvailable = false;
                    break;
                }
            }
            return isAvailable;
        }

        /// <summary>
        /// Load The UI
        /// </summary>
        /// <param name="processname"></param>
        void LoadUI(string processname)
        {
            var process = Process.GetProcessesByName(processname).FirstOrDefault();
            if (process != null)
            {
                if (process.MainWindowHandle == IntPtr.Zero)
                {
                    SafeNativeMethods.ShowWindow(process.Handle, SafeNativeMethods.ShowWindowEnum.Restore);
                }
                SafeNativeMethods.SetForegroundWindow(process.MainWindowHandle);
            }
            else
            {
                Process.Start(processname);
            }
        }

        /// <summary>
        /// Sends the project parameters to the UI
        /// </summary>
        /// <param name="projectFolder">The folder of the project file.</param>
        /// <param name="mode">The project mode.</param>
        /// <param name="projectName">The project name.</param>
        void SendProjectToUi(string projectFolder, string mode, string projectName)
        {
            // The request body carries the full project path (folder + name + X86), the name, the
            // Create or Open mode and the current feature flags.
            string strJson = JsonConvert.SerializeObject(new UIProjectParams
            {
                projectPath = projectFolder + projectName + Strings.X86,
                projectName = projectName,
                mode = mode,
                activeFeatures = _activeFeatureConfig
            });

            IRestRequest req = new RestRequest(AnalyzerRestAPI.A2baUiProject, Method.POST);
            req.AddJsonBody(strJson);
            IRestResponse resN32 = uicommClients[AnalyzerNumber].client.Execute(req);

            // A missing reply or status is logged at info level as a missing project file, and
            // success is silent. Already-exists and any other status are logged as failures.
            ResponseStatusSuccess aResponse = UICommClient.ParseReply<ResponseStatusSuccess>(resN32.Content);
            if (aResponse is null || aResponse.status is null)
            {
                LogRequestResultsOnUi(Strings.ProjectFile + Strings.NotExist, Strings.normalLog);
                return;
            }

            if (aResponse.status.Equals(Strings.success, StringComparison.InvariantCultureIgnoreCase))
                return;

            if (aResponse.status.Equals(Strings.already_exists, StringComparison.InvariantCultureIgnoreCase))
            {
                LogRequestResultsOnUi(projectName + Strings.already_exists_, Strings.fail);
                return;
            }

            LogRequestResultsOnUi(projectName + Strings.Error_Creating_Project , Strings.fail);
        }

        void UpdatePropertyFilePathOn(string profile)
        {
            var eventArgs = new PluginPropertyChangedEventArgs();

            eventArgs.UpdatedProperties.Add(
                new PluginProperty
                {
                    Name = Strings.PropertyProfile,
                    Value = profile,
                    OwnerUid = Uid,
                    PropertyType = EPluginPropertyType.Enum,
                    UpdateDirection = EPropertyUpdateDirection.DeviceToHost,
                    PropertyUsage = EPropertyUsage.Local
                }
            );
            base.Configure(this, eventArgs);
            this.NotifyPropertyChanged(eventArgs);
        }

        private void UpdatePropertyConfiglist(List<string> args)
        {
            var eventArgs = new PluginPropertyChangedEventArgs();

            eventArgs.UpdatedProperties.Add(
                new PluginProperty
                {
                    Name = Strings.PropertyConfigFile,
                    Value = args,
                    OwnerUid = Uid,
                    PropertyType = EPluginPropertyType.Enum,
                    UpdateDirection = EPropertyUpdateDirection.DeviceToHost,
                    PropertyUsage = EPropertyUsage.Local
                }
            );
            base.Configure(this, eventArgs);
            this.NotifyPropertyChanged(eventArgs);
        }

        void UpdatePropertyBaudRate(string baudrate)
        {
            var eventArgs = new PluginPropertyChangedEventArgs();

            eventArgs.UpdatedProperties.Add(
                new PluginProperty
                {
                    Name = Strings.PropertyBaudRate,
                    Value = baudrate,
                    OwnerUid = Uid,
                    PropertyType = EPluginPropertyType.Enum,
                    UpdateDirection = EPropertyUpdateDirection.DeviceToHost,
                    PropertyUsage = EPropertyUsage.Local
                });
            base.Configure(this, eventArgs);
            this.NotifyPropertyChanged(eventArgs);
        }

        /// <summary>
        /// ChangeConfiguration with Configuration
        /// and load the configuration from a given path
        /// </summary>
        /// <param name="loadId"></param>
        /// <param name="project"></param>
        void LoadSpecified(string loadId, string project)
        {
            string projectPath = null;
            var state = new UIToLoadParams();
            // Maps the profile to a view id. Bus monitor gives BusMonitor. The USB emulator gives
            // Emulator1 for the three 12.288 variants (plain, 0Per, 4Per) and Emulator2 otherwise.
            // The A2B emulator gives Emulator1 only for plain and 0Per, so a 4Per rate yields
            // Emulator1 under USB but Emulator2 under A2B.
            if (loadId != null)
            {
                if (loadId == Strings.ProfileBusMonitor)
                {
                    state.id = AnalyzerUIToLoad.BusMonitor;
                }
                else if (loadId == Strings.ProfileEmulatorUsb)
                {
                    if (_baudRate.Equals(Strings.baudRate12_288Mbps, StringComparison.InvariantCultureIgnoreCase)
                        || _baudRate.Equals(Strings.baudRate12_288Mbps0Per, StringComparison.InvariantCultureIgnoreCase)
                        || _baudRate.Equals(Strings.baudRate12_288Mbps4Per, StringComparison.InvariantCultureIgnoreCase))
                    {
                        state.id = AnalyzerUIToLoad.Emulator1;
                    }
                    else
                    {
                        state.id = AnalyzerUIToLoad.Emulator2;
                    }
                }
                else if (loadId == Strings.ProfileEmulatorA2B)
                {
                    if (_baudRate.Equals(Strings.baudRate12_288Mbps, StringComparison.InvariantCultureIgnoreCase)
                        || _baudRate.Equals(Strings.baudRate12_288Mbps0Per, StringComparison.InvariantCultureIgnoreCase))
                    {
                        state.id = AnalyzerUIToLoad.Emulator1;
                    }
                    else
                    {
                        state.id = AnalyzerUIToLoad.Emulator2;
                    }
                }
            }
            // Despite the variable's name, it holds the serialized view-load parameters. For a
            // null or unknown profile, id keeps the default that UIToLoadParams gives it.
            projectPath = JsonConvert.SerializeObject(state);

            IRestRequest req = new RestRequest(AnalyzerRestAPI.A2baUiLoad, Method.POST);
            req.AddJsonBody(projectPath);
            IRestResponse resM32 = uicommClients[AnalyzerNumber].client.Execute(req);

            // A missing reply and any unrecognised status both log the same failed-to-load text.
            // Success is silent.
            ResponseStatusSuccess aResponse = UICommClient.ParseReply<ResponseStatusSuccess>(resM32.Content);
            if (aResponse is null || aResponse.status is null)
            {
                LogRequestResultsOnUi(project + Strings.Failed_To_Load_ + loadId + Strings.UI, Strings.fail);
                return;
            }

            if (aResponse.status.Equals(Strings.success, StringComparison.InvariantCultureIgnoreCase))
                return;

            if (aResponse.status.Equals(Strings.already_exists, StringComparison.InvariantCultureIgnoreCase))
            {
                LogRequestResultsOnUi(project + Strings.already_exists_, Strings.fail);
                return;
            }

            LogRequestResultsOnUi(project + Strings.Failed_To_Load_ + loadId + Strings.UI, Strings.fail);
        }
        void LogRequestResultsOnUi(string status, string showDialog)
        {
            // Maps the level string to a message type: warn and fail both give Warning, normalLog
            // gives Info, and anything else gives None. Each call raises one message through
            // OutMessageEvent.
            MessageEventArgs msg = new MessageEventArgs(string.Empty);
            switch (showDialog)
            {
                case Strings.warn:
                    {
                        msg.Messages.Add(new Message(status, EMessageType.Warning));
                        break;
                    }
                case Strings.fail:
                    {
                        msg.Messages.Add(new Message(status, EMessageType.Warning));
                        break;
                    }
                case Strings.normalLog:
                    {
                        msg.Messages.Add(new Message(status, EMessageType.Info));
                        break;
                    }
                default:
                    {
                        msg.Messages.Add(new Message(status, EMessageType.None));
                        break;
                    }
            }
            OutMessageEvent(this, msg);

        }

        /// <summary>
        /// Event to take post exited phase
        /// of the process
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnExited(object sender, EventArgs e)
        {
            // Raised when a UI process started by LaunchUI exits. It deletes the project file
            // named in that process's environment, so the next launch for the channel creates the
            // project again.
            var process = sender as Process;
            var file = process.StartInfo.EnvironmentVariables[Strings.tempFile];
            if (File.Exists(file))
                File.Delete(file);
        }

        /// <summary>
        /// Removes the pin with the given name.
        /// </summary>
        /// <param name="pinName">The pin name.</param>
        void RemovePin(string pinName)
        {
            // The pin must appear both in PinDefinitions and in _pinDefinitions. The deletion is
            // applied through Configure before it is raised, as its own change, separate from the
            // batch in UpdatePins.
            var pinArgs = new PinChangedEventArgs();
            var pin = PinDefinitions.FirstOrDefault(x => x.Name == pinName);
            if (pin != null && _pinDefinitions.Any(x => x.Name == pinName))
            {
                pinArgs.DeletedPins.Add(pin);
                Configure(this, pinArgs);
                NotifyPinChange(pinArgs);
            }
        }

        /// <summary>
        /// Updates the pins for the selected profile.
        /// </summary>
        /// <param name="profile">The profile.</param>
        void UpdatePins(string profile)
        {
            var pinArgs = new PinChangedEventArgs();
            // The bus-monitor profile swaps the USB pin for A2B in and out pins named with the
            // full Uid. The existence checks test the same names as the ones added.
            if (profile == Strings.ProfileBusMonitor)
            {
                if (_pinDefinitions.Any(x => x.Name == Strings.USBPin))
                    RemovePin(Strings.USBPin);
                if (!_pinDefinitions.Any(x => x.Name == Strings.A2BInPinPrefix + Uid + Strings.A2BPinSuffix))
                {
                    pinArgs.NewPins.Add(
                        new PinDefinition
                        {
                            PinType = EPinType.A2B,
                            IsSource = false,
                            IsTarget = true,
                            Name = Strings.A2BInPinPrefix + Uid + Strings.A2BPinSuffix,
                            RelativePosition = new Position(0, (1.0 / 2.0)),
                            IsEnabled = true,
                            ChannelName = PluginHelper.RegisterName(new A2BChannel_V2_0_0_0()),
                            type = typeof(IChannel)
                        }
                    );
                }
                if (!_pinDefinitions.Any(x => x.Name == Strings.A2BOutPinPrefix + Uid + Strings.A2BPinSuffix))
                {
                    pinArgs.NewPins.Add(
                        new PinDefinition
                        {
                            PinType = EPinType.A2B,
                            IsSource = true,
                            IsTarget = false,
                            Name = Strings.A2BOutPinPrefix + Uid + Strings.A2BPinSuffix,
                            RelativePosition = new Position(1, (1.0 / 2.0)),
                            IsEnabled = true,
                            ChannelName = PluginHelper.RegisterName(new A2BChannel_V2_0_0_0()),
                            type = typeof(IChannel)
                        }
                    );
                }
            }
            else if (profile == Strings.ProfileEmulatorA2B)
            {
                // The short Uid is the text after the last underscore, so Uid "Platform_7" gives
                // "7", and a Uid without underscores is used whole. The A2B emulator profile
                // removes the USB pin and deletes each A2B pin, trying the full-Uid name first and
                // the short-Uid name second.
                var shortUid = Uid.Split(new[] { '_' }).LastOrDefault();
                if (_pinDefinitions.Any(x => x.Name == Strings.USBPin))
                    RemovePin(Strings.USBPin);
                if (_pinDefinitions.Any(x => x.Name == Strings.A2BInPinPrefix + Uid + Strings.A2BPinSuffix))
                    pinArgs.DeletedPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name == Strings.A2BInPinPrefix + Uid + Strings.A2BPinSuffix));
                else if (_pinDefinitions.Any(x => x.Name == Strings.A2BInPinPrefix + shortUid + Strings.A2BPinSuffix))
                    pinArgs.DeletedPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name == Strings.A2BInPinPrefix + shortUid + Strings.A2BPinSuffix));
                if (_pinDefinitions.Any(x => x.Name == Strings.A2BOutPinPrefix + Uid + Strings.A2BPinSuffix))
                    pinArgs.DeletedPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name == Strings.A2BOutPinPrefix + Uid + Strings.A2BPinSuffix));
                else if (_pinDefinitions.Any(x => x.Name == Strings.A2BOutPinPrefix + shortUid + Strings.A2BPinSuffix))
                    pinArgs.DeletedPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name == Strings.A2BOutPinPrefix + shortUid + Strings.A2BPinSuffix));
            }
            else if (profile == Strings.ProfileEmulatorUsb)
            {
                // The USB emulator profile adds the USB pin back if it is absent, and queues
                // deletion of the A2B pins under either naming.
                var shortUid = Uid.Split(new[] { '_' }).LastOrDefault();
                if (!_pinDefinitions.Any(x => x.Name == Strings.USBPin))
                {
                    pinArgs.NewPins.Add(
                        new PinDefinition
                        {
                            PinType = EPinType.Analog,
                            IsSource = false,
                            IsTarget = true,
                            Name = Strings.USBPin,
                            RelativePosition = new Position(0, (1.0 / 2.0)),
                            IsEnabled = true,
                            ChannelName = PluginHelper.RegisterName(new USBChannel()),
                            type = typeof(IChannel)
                        }
                    );
                }
                if (_pinDefinitions.Any(x => x.Name == Strings.A2BInPinPrefix + Uid + Strings.A2BPinSuffix))
                    pinArgs.DeletedPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name == Strings.A2BInPinPrefix + Uid + Strings.A2BPinSuffix));
                else if (_pinDefinitions.Any(x => x.Name == Strings.A2BInPinPrefix + shortUid + Strings.A2BPinSuffix))
                    pinArgs.DeletedPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name == Strings.A2BInPinPrefix + shortUid + Strings.A2BPinSuffix));
                if (_pinDefinitions.Any(x => x.Name == Strings.A2BOutPinPrefix + Uid + Strings.A2BPinSuffix))
                    pinArgs.DeletedPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name == Strings.A2BOutPinPrefix + Uid + Strings.A2BPinSuffix));
                if (_pinDefinitions.Any(x => x.Name == Strings.A2BOutPinPrefix + shortUid + Strings.A2BPinSuffix))
                    pinArgs.DeletedPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name == Strings.A2BOutPinPrefix + shortUid + Strings.A2BPinSuffix));
            }
            // All queued additions and deletions go through Configure and then out as one
            // notification. This happens even when nothing was queued, such as for an unknown
            // profile.
            Configure(this, pinArgs);
            NotifyPinChange(pinArgs);
        }

        /// <summary>
        /// Http request to the REST server to kill.
        /// </summary>
        /// <returns></returns>
        void StopAnalyzerConnection()
        {
            // Posts a disconnect to the client of the current analyzer. A missing reply is logged
            // as a failure, and success at info level. Other statuses log nothing.
            IRestRequest req = new RestRequest(AnalyzerRestAPI.A2baCommonDisConnect, Method.POST);
            ResponseStatusSuccess aResponse = UICommClient.ParseReply<ResponseStatusSuccess>(uicommClients[AnalyzerNumber].client.Execute(req).Content);
            if (aResponse is null || aResponse.status is null)
            {
                LogRequestResultsOnUi(Strings.FAILED2Dconnect, Strings.fail);
                return;
            }

            if (aResponse.status.Equals(Strings.success, StringComparison.InvariantCultureIgnoreCase))
            {
                LogRequestResultsOnUi(Strings.Debug2Dconnect, Strings.normalLog);
                return;
            }
        }
        void EnableMonitor()
        {
            // Same pattern as the disconnect: posts monitor-enable, logs a failure when there is
            // no reply and info on success, and stays quiet otherwise.
            IRestRequest req = new RestRequest(AnalyzerRestAPI.A2baMonitorEnable, Method.POST);
            ResponseStatusSuccess aResponse = UICommClient.ParseReply<ResponseStatusSuccess>(uicommClients[AnalyzerNumber].client.Execute(req).Content);

            if (aResponse is null || aResponse.status is null)
            {
                LogRequestResultsOnUi(Strings.EnableMonitorFailed, Strings.fail);
                return;
            }

            if (aResponse.status.Equals(Strings.success, StringComparison.InvariantCultureIgnoreCase))
            {
                LogRequestResultsOnUi(Strings.EnableMonitorSuccess, Strings.normalLog);
                return;
            }

        }

        void StartCaptureMonitor()
        {
            // Starts capture. LaunchUI calls it only after EnableMonitor, with a pause between
            // them, and the reply handling matches EnableMonitor.
            IRestRequest req = new RestRequest(AnalyzerRestAPI.A2baMonitorStartcapture, Method.POST);
            ResponseStatusSuccess aResponse = UICommClient.ParseReply<ResponseStatusSuccess>(uicommClients[AnalyzerNumber].client.Execute(req).Content);

            if (aResponse is null || aResponse.status is null)
            {
                LogRequestResultsOnUi(Strings.EnableCaptureFailed, Strings.fail);
                return;
            }

            if (aResponse.status.Equals(Strings.success, StringComparison.InvariantCultureIgnoreCase))
            {
                LogRequestResultsOnUi(Strings.EnableCaptureSuccess, Strings.normalLog);
                return;
            }
        }

        /// <summary>
        /// Http request to the REST server to disable capture monitoring.
        /// </summary>
        /// <returns></returns>
        void DisableMonitor()
        {
            // Called on save before the disconnect. A missing reply logs a failure, success logs
            // info, and other statuses log nothing.
            IRestRequest req = new RestRequest(AnalyzerRestAPI.A2baMonitorDisable, Method.POST);
            ResponseStatusSuccess aResponse = UICommClient.ParseReply<ResponseStatusSuccess>(uicommClients[AnalyzerNumber].client.Execute(req).Content);

            if (aResponse is null || aResponse.status is null)
            {
                LogRequestResultsOnUi(Strings.DisableMonitorFailed, Strings.fail);
                return;
            }

            if (aResponse.status.Equals(Strings.success, StringComparison.InvariantCultureIgnoreCase))
            {
                LogRequestResultsOnUi(Strings.DisableMonitorSuccess, Strings.normalLog);
                return;
            }

        }
        #endregion
        #region ConnectAnalyzer
        /// <summary>
        /// Http request to the REST server to connect.
        /// </summary>
        /// <returns></returns>
        bool ConnectToAnalyzer(string channelName)
        {
            string restPostResponse = null;
            bool status = false;

            // Creating serial structure which will be used to parse into JSON
            var requestConnectAnalyzerParams = new UICommonConnect();
            try
            {
                // SingleOrDefault throws if two properties share the serial name, and .Value
                // throws if none exists. Either case falls to the catch, which sends an empty
                // serial after logging and a one-second pause.
                requestConnectAnalyzerParams.serial = Convert.ToString(_pluginProperties.SingleOrDefault(t => t.Name == Strings.PropertySerial).Value);
            }
            catch
            {
                requestConnectAnalyzerParams.serial = Strings.EmptyString;
                LogRequestResultsOnUi(channelName + Strings.probeNotMapped, Strings.normalLog);
                Thread.Sleep(1000);
            }
            // Gets  saved in serial variable for the connect function to pass as JSON
            restPostResponse = JsonConvert.SerializeObject(requestConnectAnalyzerParams);
            IRestRequest req = new RestRequest(AnalyzerRestAPI.A2baCommonConnect, Method.POST);
            req.AddJsonBody(restPostResponse);
            ResponseStatusSuccess aResponse = UICommClient.ParseReply<ResponseStatusSuccess>(uicommClients[AnalyzerNumber].client.Execute(req).Content);

            // Returns true for any reply that carries a status, even a non-success one, and only
            // success is logged as connected. A missing reply or status logs a failure and returns
            // false, which keeps LaunchUI from starting monitoring.
            if (aResponse != null && aResponse.status != null)
            {
                if (aResponse.status.Equals(Strings.success, StringComparison.InvariantCultureIgnoreCase))
                {
                    LogRequestResultsOnUi(channelName + Strings.ProbeConnected, Strings.normalLog);
                }
                status = true;
            }
            else
            {
                LogRequestResultsOnUi(channelName + Strings.ProbeNotConnected, Strings.fail);
                status = false;
            }
            return status;
        }
        #endregion

        #region IIntraPluginMessageTarget Members

        /// <summary>
        /// Receives the intra plugin message.
        /// </summary>
        /// <param name="args">The <see cref="IntraPluginMessageEventArgs"/> instance containing the event data.</param>
        public override void ReceiveIntraPluginMessage(IntraPluginMessageEventArgs args)
        {
            // After the base handling, each PinsUpdated key rebuilds the pins from the stored
            // profile. Other keys are ignored here.
            base.ReceiveIntraPluginMessage(args);
            foreach (KeyValuePair<string, object> message in args.Messages)
            {

                switch (message.Key)
                {
                    case Strings.PinsUpdated:
                        {
                            UpdatePins(PluginProperties.FirstOrDefault(x => x.Name == Strings.PropertyProfile).Value.ToString());
                            break;
                        }
                }
            }
        }

        #endregion

        #region IInterPlugInMessageMessageTarget Members

        /// <summary>
        /// Receives the inter plug in message.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="InterPlugInMessageEventArgs"/> instance containing the event data.</param>
        public override void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args)
        {
            // Filters before the base sees the messages. Child-node pin messages lose their
            // digital and I2S pins from a list that is edited in place, and are dropped when none
            // are left. Delete-data-interpreter messages are always dropped.
            args.Messages.RemoveAll(i =>
                {
                    var rc = false;
                    if ((i.Name == Strings.MessageChildNodeAddedPinInfo) || (i.Name == Strings.MessageChildNodeRemovedPinInfo))
                    {
                        if (i.MessageInfo.ContainsKey(Strings.ActivePin))
                        {
                            List<PinDefinition> temp = i.MessageInfo[Strings.ActivePin] as List<PinDefinition>;
                            temp.RemoveAll(t => (t.PinType == EPinType.Digital) || (t.PinType == EPinType.I2S));
                            if (temp.Count == 0)
                                rc = true;
                        }
                    }
                    else if (i.Name == Strings.MessageDeleteDataInterpreter)
                    {
                        rc = true;
                    }
                    return rc;
                });

            // The base handler receives only the filtered messages. The checks below look for the
            // remaining ones by exact name.
            base.ReceiveInterPlugInMessage(sender, args);


            if (args.Messages.Any(t => t.Name.Equals(Strings.AnalyzerRunning, StringComparison.InvariantCulture)))
            {
                // Single expects exactly one message with this name. The message is removed after
                // it is handled, whether or not the analyzer is running.
                var temp = args.Messages.Single(t => t.Name.Equals(Strings.AnalyzerRunning, StringComparison.InvariantCulture));
                if ((bool)((Dictionary<string, object>)temp.MessageInfo)[Strings.IsAnalyzerRunning])
                {
                    // The sender's Uid serves as the channel name, so it must be a key in
                    // _analyzerChain.
                    LaunchUI(null, null, args.SenderUid);
                }
                args.Messages.Remove(temp);
            }
            if (args.Messages.Any(t => t.Name.Equals(Strings.PortDetails, StringComparison.InvariantCulture)))
            {
                var temp = args.Messages.Single(t => t.Name.Equals(Strings.PortDetails, StringComparison.InvariantCulture));
                // PortDetails and ProcessRef replace the list references wholesale. Later LaunchUI
                // and REST calls index into the new lists.
                uicommClients = (List<UICommClient>)((Dictionary<string, object>)temp.MessageInfo)[Strings.PortDetailsList];
                args.Messages.Remove(temp);
            }
            if (args.Messages.Any(t => t.Name.Equals(Strings.ProcessRef, StringComparison.InvariantCulture)))
            {
                var temp = args.Messages.Single(t => t.Name.Equals(Strings.ProcessRef, StringComparison.InvariantCulture));
                programName = (List<AnalyzerPlatformCommon>)((Dictionary<string, object>)temp.MessageInfo)[Strings.ProcessRefList];
                args.Messages.Remove(temp);
            }
            if (args.Messages.Any(t => t.Name.Equals(Strings.ADIConfigurationDictionary, StringComparison.InvariantCulture)))
            {
                var temp = args.Messages.Single(t => t.Name.Equals(Strings.ADIConfigurationDictionary, StringComparison.InvariantCulture));
                // The sender's Uid must be a key of the new dictionary. If any of its three flags
                // differs from the current ones, a new process record is appended, the create flag
                // is set at AnalyzerNumber, the config list is cleared and republished, and the
                // sender's project file is deleted so the next launch creates it again.
                _activeFeatureList = (Dictionary<string, ActiveFeatures>)((Dictionary<string, object>)temp.MessageInfo)[Strings.ActiveFeatureList];

                if (_activeFeatureList[args.SenderUid].monitor != _activeFeatureConfig.monitor
                    || _activeFeatureList[args.SenderUid].emulator1 != _activeFeatureConfig.emulator1
                    || _activeFeatureList[args.SenderUid].emulator2 != _activeFeatureConfig.emulator2)
                {
                    programName.Add(new AnalyzerPlatformCommon());
                    programName[AnalyzerNumber]._createA2baUiproj = true;
                    if (platformConfigList != null)
                    {
                        platformConfigList.Clear();
                        UpdatePropertyConfiglist(platformConfigList);
                    }
                    if (File.Exists(adrProjPath + args.SenderUid + Strings.X86))
                        File.Delete(adrProjPath + args.SenderUid + Strings.X86);
                }
                // Flags are copied field by field into the existing object, which is also the
                // Analyzer property's value. Example: current monitor true and incoming false
                // makes the branch above run, then monitor becomes false here.
                _activeFeatureConfig.monitor = _activeFeatureList[args.SenderUid].monitor;
                _activeFeatureConfig.emulator1 = _activeFeatureList[args.SenderUid].emulator1;
                _activeFeatureConfig.emulator2 = _activeFeatureList[args.SenderUid].emulator2;
                // A pending baud-rate change triggers a relaunch for the sender once the new flags
                // are in place. The flag is reset first, so only one relaunch follows each change.
                if (_baudRateHasChanged.Equals(Strings.BaudRateChanged, StringComparison.InvariantCultureIgnoreCase))
                {
                    _baudRateHasChanged = Strings.BaudRateNotChanged;
                    LaunchUI(null, null, args.SenderUid);
                }
            }
            if (args.Messages.Any(t => t.Name.Equals(Strings.MessagePropertySerial, StringComparison.InvariantCulture)))
            {
                var temp = args.Messages.Single(t => t.Name.Equals(Strings.MessagePropertySerial, StringComparison.InvariantCulture));
                // The serial-status entry becomes the new Status property. Unlike the earlier
                // messages, this one is not removed from the list.
                if (((Dictionary<string, object>)temp.MessageInfo).ContainsKey(Strings.SerialStatus))
                {
                    UpdateDictionaryWithETBs(((Dictionary<string, object>)temp.MessageInfo)[Strings.SerialStatus] as NodeDiscoveryStatus);

                }
            }
            if (args.Messages.Any(t => t.Name.Equals(Strings.fromDI, StringComparison.InvariantCulture)))
            {
                var temp = args.Messages.Single(t => t.Name.Equals(Strings.fromDI, StringComparison.InvariantCulture));
                // The baud rate from the data interpreter goes into the field and is republished.
                // The as-cast gives null for a value that is not a string.
                if (((Dictionary<string, object>)temp.MessageInfo).ContainsKey(Strings.BaudRate))
                {
                    string baud = ((Dictionary<string, object>)temp.MessageInfo)[Strings.BaudRate] as string;
                    _baudRate = baud;
                    UpdatePropertyBaudRate(baud);
                }
            }

        }

        /// <summary>
        /// Updates the status property with the node discovery status.
        /// </summary>
        /// <param name="status">The status.</param>
        private void UpdateDictionaryWithETBs(NodeDiscoveryStatus status)
        {
            // Unlike the other update helpers, this one only raises NotifyPropertyChanged and does
            // not call base.Configure.
            var eventArgs = new PluginPropertyChangedEventArgs();

            eventArgs.UpdatedProperties.Add(
                new PluginProperty
                {
                    Name = Strings.PropertyStatus,
                    Value = status,
                    OwnerUid = Uid,
                    PropertyType = EPluginPropertyType.Enum,
                    UpdateDirection = EPropertyUpdateDirection.DeviceToHost,
                    PropertyUsage = EPropertyUsage.Local
                }
            );
            this.NotifyPropertyChanged(eventArgs);
        }
        #endregion
        #region INotifyPlugin
        /// <summary>
        /// Class to identify the event
        /// so as to raise it to the main application 
        /// the error in the output window
        /// </summary>
        public event EventHandler<MessageEventArgs> OutputMessagesEvent;

        #endregion
        #region locals
        /// <summary>
        /// Method to Raise the Output Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="outMessage">message to the event handler</param>
        void OutMessageEvent(object sender, MessageEventArgs outMessage)
        {
            // The null-conditional call skips raising when nothing is subscribed, so the message
            // is dropped.
            OutputMessagesEvent?.Invoke(sender, outMessage);
        }
        #endregion
        /// <summary>
        /// Handle Delete Event
        /// </summary>
        public override void HandleDelete()
        {
            // Uses the same filter as Notify and the profile change. It deletes every matching
            // project file in the workspace folder, not only the ones for this platform's
            // channels.
            var files = Directory.GetFiles(adrProjPath, Strings.SearchPattern).Where(item => item.EndsWith(Strings.X86Extension));
            foreach (var file in files)
                File.Delete(file);
        }
    }
}
