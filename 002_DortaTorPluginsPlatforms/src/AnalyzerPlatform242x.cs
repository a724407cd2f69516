/*
 * Runs an external analyzer UI process for each channel and drives it over a local REST interface.
 * Property updates reset the parameter list and reshape the pins according to the linked analyzer
 * view. Inter-plugin messages supply the per-instance client and process lists, the feature flags
 * and the launch requests. LaunchUI picks a free port, starts the executable, waits for its window
 * and then posts project, view, connect and monitor requests. _qtInstncNum is the index that every
 * REST helper uses into both supplied lists, so those lists must be filled before a launch.
 * Project and application events delete the per-channel .ini project files in the Diagrams folder.
 */
namespace DortaTor.Plugins.Platforms
{
    using DortaTor.A2bSdk.Api;
    using DortaTor.A2bSdk.Extension.TrxInfo;
    using DortaTor.Plugins.Platforms.A2B;
    using DortaTor.Plugins.Channels;
    using DortaTor.TypeDefinitions;
    using DortaTor.TypeDefinitions.Events;
    using DortaTor.TypeDefinitions.Plugins;
    using DortaTor.TypeDefinitions.Plugins.A2BAInternals;
    using Newtonsoft.Json;
    using RestSharp;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net.NetworkInformation;
    using System.Runtime.InteropServices;
    using System.Threading;
    using static DortaTor.TypeDefinitions.Plugins.A2BAInternals.AnalyzerPlatformCommon;
    using static DortaTor.Plugins.Platforms.AnalyzerPlatform242xStrings;

    /// <summary>
    /// Platform plugin with one USB input pin. Depending on the linked view, it also has a data
    /// input pin and an A2B output pin, each named with the plugin Uid.
    /// </summary>
    public sealed class AnalyzerPlatform242x : BaseA2BMainNodePlatform, INotifyPlugin, IOutputMessageEventSource
    {
        /// <summary>
        /// Linked analyzer view taken from the STR_linkedAnalyzerpath property. LaunchUI passes it
        /// to HandleA2baUiLoadRestAPI, which matches it against the bus monitor and emulator view
        /// strings.
        /// </summary>
        private string _analyzerPath { get; set; }
        /// <summary>
        /// Published as the STR_paramsList property. Configure may replace it through an "as
        /// List&lt;string&gt;" cast, which gives null for any other value type, so later Clear
        /// calls check for null first.
        /// </summary>
        private List<string> _params = new List<string>();
        /// <summary>
        /// Folder that holds one project file per channel, named channel name plus STR_Ini. Several
        /// handlers delete every .ini file found here.
        /// </summary>
        private string _layoutPath = _appDataPath + @"\Diagrams\";
        /// <summary>
        /// Deleted when the application closes, if it exists.
        /// </summary>
        private string _layoutName = _appDataPath + @"\Parameters\layout.txt";
        /// <summary>
        /// When a feature update arrives while this equals STR_relaunchUiMode (case-insensitive),
        /// it is reset to STR_defaultUiMode and the UI is relaunched.
        /// </summary>
        private string _uImode = STR_defaultUiMode;

        /// <summary>
        /// Monitor and emulator flags. They are sent with every project request, and the monitor
        /// flag decides whether LaunchUI enables monitoring and starts capture.
        /// </summary>
        private ActiveFeatures _currentActiveFeatures = new TypeDefinitions.Plugins.A2BAInternals.ActiveFeatures();
        /// <summary>
        /// Per-sender feature flags keyed by sender Uid. Each STR_A2BUIParamSend message replaces
        /// the whole dictionary.
        /// </summary>
        private Dictionary<string, ActiveFeatures> _parsedFeaturesQueue = new Dictionary<string, ActiveFeatures>();
        /// <summary>
        /// Result of the most recent port probe in LaunchUI's port search loop.
        /// </summary>
        private bool _freePortAvailable = true;
        /// <summary>
        /// Instance index of the channel most recently launched. Every REST helper and the shutdown
        /// path in Notify index both lists below with it, so it must point to an existing entry.
        /// </summary>
        private int _qtInstncNum = 0;
        /// <summary>
        /// Replaced by the list carried in an STR_A2BAUICommClient message. LaunchUI stores a new
        /// base URL and RestClient in the entry at _qtInstncNum.
        /// </summary>
        private List<UICommClient> _communicationObjList = new List<UICommClient>();
        /// <summary>
        /// Replaced by an STR_StartPlatformCommon message and extended by one entry when the
        /// feature flags change. Each entry holds the started UI process and its create-project
        /// flag.
        /// </summary>
        private List<AnalyzerPlatformCommon> _analyzerPlatformCommonList = new List<AnalyzerPlatformCommon>();
        private Dictionary<string, List<String>> _channelPin = new Dictionary<string, List<string>>();

        protected override string DefaultTransceiverPartNumber => STR_DefaultTransceiverPartNumber;
        protected override List<RegAddrValPair> DefaultRegisterValueListOfMainNode => A2bSdkInfo.PlatfrmInfo.TypicalValues2428WD1BZMainNode;
        protected override List<RegAddrValPair> DefaultRegisterValueListOfSubNode => A2bSdkInfo.PlatfrmInfo.TypicalValues2428WD1BZSubNode;
        /// <summary>
        /// Each read builds a new PluginChild, so callers never share one instance. It has the same
        /// name and position as the child added in the constructor.
        /// </summary>
        protected override PluginChild DefaultMainNodePlatformTransceiverChild => new PluginChild()
        {
            Name = STR_Platform242xWD1Bz,
            Type = typeof(ITransceiver),
            Position = new Position(200, 300)
        };
        protected override PluginChild DefaultSubNodePlatformTransceiverChild => new PluginChild()
        {
            Name = STR_Platform242xWD1BzSubNode,
            Type = typeof(ITransceiver),
            Position = new Position(200, 300)
        };

        //Ctor
        public AnalyzerPlatform242x()
        {
            //create required pins
            //Transceiver pin
            this._pluginChildren.Add(new PluginChild()
            {
                Name = STR_Platform242xWD1Bz,
                Type = typeof(ITransceiver),
                Position = new Position(200, 300)
            });
            // The USB pin is an external target at the left edge, halfway down.
            this._pinDefinitions.Add(new PinDefinition()
            {
                PinType = EPinType.External,
                IsSource = false,
                IsTarget = true,
                Name = STR_USBPinName,
                RelativePosition = new Position(0, 0.5),
                IsEnabled = true,
                ChannelName = PluginHelper.RegisterName(new USBChannel()),
                type = typeof(IChannel)
            });
            // All properties here are receive-only. The status property is read-only, while the
            // others are marked for persistence, so they can be restored with the project.
            PluginPropertyChangedEventArgs args = new PluginPropertyChangedEventArgs();
            args.NewProperties.Add(new PluginProperty
            {
                Name = STR_linkedAnalyzerpath,
                Value = AnalyzerViews.BusMonitor,
                OwnerUid = this.Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ReceiveOnly,
                PropertyUsage = EPropertyUsage.IsForPersistence
            });
            args.NewProperties.Add(new PluginProperty
            {
                Name = STR_analyzerSerialNumber,
                Value = STR_defaultSerialNumber,
                OwnerUid = this.Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ReceiveOnly,
                PropertyUsage = EPropertyUsage.IsForPersistence
            });
            args.NewProperties.Add(new PluginProperty
            {
                Name = STR_paramsList,
                Value = _params,
                OwnerUid = this.Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ReceiveOnly,
                PropertyUsage = EPropertyUsage.IsForPersistence
            });
            args.NewProperties.Add(new PluginProperty
            {
                Name = STR_statusDetails,
                Value = Status,
                OwnerUid = this.Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ReceiveOnly,
                PropertyUsage = EPropertyUsage.IsReadOnly
            });
            args.NewProperties.Add(new PluginProperty
            {
                Name = STR_activeFeaturesObj,
                Value = _currentActiveFeatures,
                OwnerUid = this.Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ReceiveOnly,
                PropertyUsage = EPropertyUsage.IsForPersistence
            });
            // This property holds the UI mode. Configure copies its
            // updates into _uImode.
            args.NewProperties.Add(new PluginProperty
            {
                Name = STR_uiMode,
                Value = _uImode,
                OwnerUid = this.Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ReceiveOnly,
                PropertyUsage = EPropertyUsage.IsForPersistence
            });
            //Add persistent properties
            this.AddPluginProperties(ref args);

            // Only the NewProperties branches of Configure run for this call. Parameters, features
            // and the view path are taken over, and no .ini files are deleted at construction.
            this.Configure(this, args);

            // Reads back the linked view just registered. If no property with that name exists,
            // FirstOrDefault yields null and the .Value access throws.
            this.UpdateChildren(PluginProperties.FirstOrDefault(x => x.Name == STR_linkedAnalyzerpath).Value.ToString());
        }
        public override string Name => "DortaTor.Plugins.Platforms.AnalyzerPlatform242x";
        public override Version VersionNumber => new Version(1, 0, 0, 0);

        public override bool IsDownloadable => false;

        /// <summary>
        /// Handles three independent groups of operations. The returned AdiError is always freshly
        /// constructed and is not filled in here.
        /// </summary>
        public AdiError Notify(NotifyPluginEventArgs args)
        {
            AdiError error = new AdiError();
            if (args.Operation == EApplicationOperation.ProjectOpen || args.Operation == EApplicationOperation.ProjectNew)
            {
                // Only application-level project open or new clears the project files. A missing
                // Diagrams folder makes Directory.GetFiles throw.
                if (args.IsApplicationOperation)
                {
                    //clear .ini files in Diagrams folder
                    foreach (string item in Directory.GetFiles(_layoutPath, "*.ini").Where(item => item.EndsWith(".ini")))
                    {
                        File.Delete(item);
                    }
                }
            }
            if (args.Operation == EApplicationOperation.ApplicationClosed || args.Operation == EApplicationOperation.ApplicationClosing)
            {
                //disconnect and kill main process
                if (_analyzerPlatformCommonList.Count > 0 && _analyzerPlatformCommonList[_qtInstncNum]._newProcess != null)
                {
                    if (!_analyzerPlatformCommonList[_qtInstncNum]._newProcess.HasExited)
                    {
                        // The monitor-disable and disconnect requests go out before the window is
                        // closed, because they need the UI's REST server to still be running.
                        HandlePostMonitorDisable();
                        HandlePostCommonDisconnect();
                        // CloseMainWindow only asks the UI to close and does not wait for the
                        // process to exit.
                        _analyzerPlatformCommonList[_qtInstncNum]._newProcess.CloseMainWindow();
                    }    
                }
                //Cleanup Code
                if (File.Exists(_layoutName))
                {
                    File.Delete(_layoutName);
                }
            }
            // Closing all documents removes every pin and resets the A2B and data pin-definition
            // properties to empty lists and the status to a new NodeDiscoveryStatus. The change
            // then passes through Configure and is announced.
            if (args.IsApplicationOperation && args.Operation == EApplicationOperation.DocumentClosingAll)
            {
                this._pinDefinitions.Clear();
                PluginPropertyChangedEventArgs propertyArgs = new PluginPropertyChangedEventArgs();
                propertyArgs.UpdatedProperties.Add
                    (new PluginProperty
                    {
                        Name = STR_A2BPinDefination,
                        Value = new List<PinDefinition>(),
                        OwnerUid = this.Uid
                    }
                    );
                propertyArgs.UpdatedProperties.Add
                    (new PluginProperty
                    {
                        Name = STR_DATAPinDefination,
                        Value = new List<PinDefinition>(),
                        OwnerUid = this.Uid
                    }
                    );
                propertyArgs.UpdatedProperties.Add
                    (new PluginProperty
                    {
                        Name = STR_statusDetails,
                        Value = new NodeDiscoveryStatus(),
                        OwnerUid = this.Uid
                    }
                    );
                this.Configure(this, propertyArgs);
                this.NotifyPropertyChanged(propertyArgs);
            }
            return error;
        }
        public override string Caption => STR_platformCaption;
        public override string UiReference => STR_UiReference;
        public override string DefaultExpandedUiReference => STR_DefaultExpandedUiReference;
        public override string Documentation => STR_Documentation;
        public override string TreeHierarchy => STR_TreeHierarchy;
        /// <summary>
        /// Returns the live child list built in the constructor, not a copy.
        /// </summary>
        protected override List<PluginChild> FormChildDetails()
        {
            return this._pluginChildren;
        }
        public override bool IsEditable => false;
        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            // base.Configure runs first, so PluginProperties already holds the new values when
            // UpdatePinEnable reads the view from it below.
            base.Configure(sender, args);
            // A changed view invalidates the stored parameters and every project file, because the
            // next launch must build a new project for the new view. The empty list is then
            // published and the pins are reshaped for the view.
            if (args.UpdatedProperties.Any(x => x.Name == STR_linkedAnalyzerpath))
            {
                this._analyzerPath = args.UpdatedProperties.FirstOrDefault(x => x.Name == STR_linkedAnalyzerpath).Value.ToString();
                if (this._params != null)
                {
                    this._params.Clear();
                    foreach (string item in Directory.GetFiles(_layoutPath, "*.ini").Where(item => item.EndsWith(".ini")))
                    {
                        File.Delete(item);
                    }
                }
                UpdateParameterList(this._params);
                UpdatePinEnable(PluginProperties.FirstOrDefault(x => x.Name == STR_linkedAnalyzerpath).Value.ToString());
            }
            if (args.UpdatedProperties.Any(x => x.Name == STR_paramsList))
            {
                // If the value is not a List<string>, _params becomes null and null is published.
                this._params = args.UpdatedProperties.FirstOrDefault(x => x.Name == STR_paramsList).Value as List<string>;
                UpdateParameterList(this._params);
            }
            if (args.UpdatedProperties.Any(x => x.Name == STR_activeFeaturesObj))
            {
                // A direct cast: a value of another type throws InvalidCastException. Updated
                // properties are handled before new ones, so when both carry the same name the new
                // property's value is the one kept.
                this._currentActiveFeatures = (ActiveFeatures)args.UpdatedProperties.FirstOrDefault(x => x.Name == STR_activeFeaturesObj).Value;
            }
            if (args.NewProperties.Any(x => x.Name == STR_paramsList))
            {
                this._params = args.NewProperties.FirstOrDefault(x => x.Name == STR_paramsList).Value as List<string>;
                UpdateParameterList(this._params);
            }
            if (args.NewProperties.Any(x => x.Name == STR_activeFeaturesObj))
            {
                this._currentActiveFeatures = (ActiveFeatures)args.NewProperties.FirstOrDefault(x => x.Name == STR_activeFeaturesObj).Value;
            }
            // A new, as opposed to updated, view path only sets the field, without clearing
            // parameters or reshaping pins.
            if (args.NewProperties.Any(x => x.Name == STR_linkedAnalyzerpath))
            {
                this._analyzerPath = args.NewProperties.FirstOrDefault(x => x.Name == STR_linkedAnalyzerpath).Value.ToString();
            }
            // Only updates change _uImode. The UI mode property given at construction leaves it at
            // its initial value.
            if (args.UpdatedProperties.Any(x => x.Name == STR_uiMode))
            {
                this._uImode = (string)args.UpdatedProperties.FirstOrDefault(x => x.Name == STR_uiMode).Value;
            }
            // The incoming args are forwarded unchanged after the fields are taken over.
            this.NotifyPropertyChanged(args);
        }
        /// <summary>
        /// Picks the project mode from whether the channel's .ini file exists in the Diagrams
        /// folder: open mode if it does, new mode if not. Both branches send the same request with
        /// only the mode differing.
        /// </summary>
        private void HandleProjectRestAPI(string channelName)
        {
            string projectMode = STR_ProjectNewMode;
            if (File.Exists(_layoutPath + channelName + STR_Ini))
            {
                projectMode = STR_ProjectOpenMode;
                HandleProjNewSaveRestAPI(_layoutPath, projectMode, channelName);
                return;
            }
            HandleProjNewSaveRestAPI(_layoutPath, projectMode, channelName);
        }
        /// <summary>
        /// Starts the UI for one channel and steps it through project setup, view load and
        /// connection. It blocks the caller with sleeps and polling loops.
        /// </summary>
        public void LaunchUI(object sender, EventArgs args, string channelName)
        {
            //Get the unique instance number of the channel
            _qtInstncNum = BaseA2BChannel._analyzerChain[channelName];
            // Only instance 0 closes existing UI processes, then waits 10 seconds. Later instances
            // leave earlier UI processes running.
            if (_qtInstncNum == 0 && IsProcessOpen(STR_A2baUiProject))
            {
                CloseProcess(STR_A2baUiProject);
                Thread.Sleep(10000);
            }
            //To obtain valid port number which is not busy
            do
            {
                BaseA2BChannel.startA2BAPIportNumber = BaseA2BChannel.startA2BAPIportNumber + 1;
                _freePortAvailable = IsPortAvailable(BaseA2BChannel.startA2BAPIportNumber);
            }while (!_freePortAvailable);
            try
            {
                // Base URL is the localhost prefix, the port and a slash. A new RestClient
                // replaces any earlier one in that entry.
                _communicationObjList[_qtInstncNum].baseURL = STR_HTTP_LocalHost + Convert.ToString(BaseA2BChannel.startA2BAPIportNumber) + STR_slash;
                _communicationObjList[_qtInstncNum].client = new RestClient(_communicationObjList[_qtInstncNum].baseURL);

                // Sends the whole client list to the other plugins after the new client has been
                // stored in it.
                InitCommunicationObj();

                ProcessStartInfo pInfo = new ProcessStartInfo();
                // The child process receives its REST port and its project file path through
                // environment variables. SubProcessCloseHandler later reads the same STR_FileName
                // variable back. Setting these variables requires UseShellExecute to be false.
                pInfo.EnvironmentVariables[STR_A2BAPortNum] = Convert.ToString(BaseA2BChannel.startA2BAPIportNumber);
                pInfo.EnvironmentVariables.Add(STR_FileName, _appDataPath + @"\Diagrams\" + channelName + STR_Ini);
                pInfo.UseShellExecute = false;
                pInfo.FileName = AnalyzerProcess.Executable(STR_A2baUiProject_dotExe);

                _analyzerPlatformCommonList[_qtInstncNum]._newProcess = Process.Start(pInfo);
                // Exited is raised only when EnableRaisingEvents is true. The handler deletes the
                // project file when the UI exits.
                _analyzerPlatformCommonList[_qtInstncNum]._newProcess.EnableRaisingEvents = true;
                _analyzerPlatformCommonList[_qtInstncNum]._newProcess.Exited += SubProcessCloseHandler;

                // WaitForInputIdle throws if the process has no message loop. Any such failure
                // lands in the catch below.
                _analyzerPlatformCommonList[_qtInstncNum]._newProcess.WaitForInputIdle();
                Thread.Sleep(2000);

                while (!IsProcessOpen(STR_A2baUiProject)) ;

                Process p;
                // Re-reads the started process once per second until its window title contains
                // STR_A2baUiProject.
                do
                {
                    ShowMessages(channelName + STR_A2baUiLaunchFailed, STR_Error);
                    p = Process.GetProcessById(_analyzerPlatformCommonList[_qtInstncNum]._newProcess.Id);
                    Thread.Sleep(1000);
                } while (!AnalyzerProcess.Title(p).Contains(STR_A2baUiProject));

                // Re-sends the project request every 3 seconds until the title names the loaded
                // project. For channel "Ch1" the title must contain STR_A2baUiProject + " -
                // Ch1/Ch1" + STR_Ini. The mode is re-chosen on each pass, so open mode is used
                // once the .ini file exists.
                do
                {
                    HandleProjectRestAPI(channelName);
                    Thread.Sleep(3000);
                    p = Process.GetProcessById(_analyzerPlatformCommonList[_qtInstncNum]._newProcess.Id);
                } while (!AnalyzerProcess.Title(p).Contains(STR_A2baUiProject + " - " + channelName + "/" + channelName + STR_Ini));

                // The linked view path is passed as the view mode to load.
                HandleA2baUiLoadRestAPI(this._analyzerPath, channelName);

                // Monitoring is enabled and capture started only if the connect call returned true
                // and the monitor feature is set. The one-second pauses separate the requests.
                if (HandlePostCommonConnect(channelName))
                {
                    if (_currentActiveFeatures.monitor)
                    {
                        Thread.Sleep(1000);
                        HandlePostMonitorEnable();
                        Thread.Sleep(1000);
                        HandlePostMonitorStartCapture();
                    }                    
                }
                _analyzerPlatformCommonList[_qtInstncNum]._createA2baUiproj = false;     
            }
            catch (Exception)
            {
                ShowMessages(channelName + STR_A2baUiLaunchError, STR_MessageError);
            }

            CommunicateTransceiver();
        }
        /// <summary>
        /// Asks other plugins to refresh the platform toolbox, flagging that no parameter manager
        /// is needed.
        /// </summary>
        private void CommunicateTransceiver()
        {
            InterPlugInMessageEventArgs args = new InterPlugInMessageEventArgs();
            InterPlugInMessage message = new InterPlugInMessage()
            {
                Name = STR_RefreshToolboxPlatform,
                Direction = EInterPlugInMessageDirection.Send
            };
            message.MessageInfo.Add(STR_paramManagerNotRequired, true);
            args.Messages.Add(message);
            this.NotifyInterPlugInMessage(args);
        }
        /// <summary>
        /// Sends the whole client list, so other plugins use the same client objects for each
        /// instance.
        /// </summary>
        private void InitCommunicationObj()
        {
            InterPlugInMessageEventArgs args = new InterPlugInMessageEventArgs();
            InterPlugInMessage message = new InterPlugInMessage()
            {
                Name = STR_SetUICommClientObject,
                Direction = EInterPlugInMessageDirection.Send
            };
            message.MessageInfo.Add(STR_CommObj, _communicationObjList);
            args.Messages.Add(message);
            this.NotifyInterPlugInMessage(args);
        }
        /// <summary>
        /// Substring match on the process name, so any process whose name contains the text counts
        /// as open.
        /// </summary>
        private static bool IsProcessOpen(string name)
        {
            //here we're going to get a list of all running processes on
            //the computer
            foreach (Process clsProcess in Process.GetProcesses())
            {
                if (AnalyzerProcess.Name(clsProcess).Contains(name))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Asks every matching process to close its main window without waiting. The return value
        /// is always true.
        /// </summary>
        private static bool CloseProcess(string name)
        {
            //here we're going to get a list of all running processes on
            //the computer
            foreach (Process clsProcess in Process.GetProcesses())
            {
                if (AnalyzerProcess.Name(clsProcess).Contains(name))
                {
                    clsProcess.CloseMainWindow();
                }
            }
            return true;
        }
        /// <summary>
        /// Only local ports of active TCP connections are compared. A port that is only listening
        /// is not in this list and is reported as free.
        /// </summary>
        private static bool IsPortAvailable(int port)
        {
            bool isAvailable = true;
            IPGlobalProperties ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
            TcpConnectionInformation[] tcpConnInfoArray = ipGlobalProperties.GetActiveTcpConnections();
            foreach (TcpConnectionInformation tcpi in tcpConnInfoArray)
            {
                if (tcpi.LocalEndPoint.Port == port)
                {
                    isAvailable = false;
                    break;
                }
            }
            return isAvailable;
        }
        private void ShowMainWindow(string name)
        {
            var p = Process.GetProcessesByName(name).FirstOrDefault();
            if (p != null)
            {
                if (p.MainWindowHandle == IntPtr.Zero)
                {
                    SafeNativeMethods.ShowWindow(p.Handle, SafeNativeMethods.ShowWindowEnum.Restore);
                }
                SafeNativeMethods.SetForegroundWindow(p.MainWindowHandle);
            }
            else
            {
                Process.Start(name);
            }
        }
        /// <summary>
        /// The project path is the folder, the channel name and STR_Ini, the same file that
        /// HandleProjectRestAPI tests. Reply handling: a status of "success" in any letter case
        /// shows nothing, "failed" shows the exists error, any other status shows the open error,
        /// and an unparsable reply or a missing status shows the malformed-reply message.
        /// </summary>
        private void HandleProjNewSaveRestAPI(string projectDirectory, string projectMode, string linkedAnalyzerpath)
        {
            string json;
            UIProjectParams projParamsTosend = new UIProjectParams();
            projParamsTosend.projectPath = projectDirectory + linkedAnalyzerpath + STR_Ini;
            projParamsTosend.projectName = linkedAnalyzerpath;
            projParamsTosend.mode = projectMode;
            projParamsTosend.activeFeatures = _currentActiveFeatures;
            json = JsonConvert.SerializeObject(projParamsTosend);
            RestRequest requestcc = new RestRequest(AnalyzerRestAPI.A2baUiProject, Method.POST);
            requestcc.AddJsonBody(json);
            var contentproject = _communicationObjList[_qtInstncNum].client.Execute(requestcc).Content;
            var responseResult = UICommClient.ParseReply<ResponseStatusSuccess>(contentproject);
            if (responseResult != null && responseResult.status != null)
            {
                if (responseResult.status.Equals("success", StringComparison.InvariantCultureIgnoreCase))
                {
                }
                else if (responseResult.status.Equals("failed", StringComparison.InvariantCultureIgnoreCase))
                {
                    ShowMessages(linkedAnalyzerpath + STR_ProjectExistsError, STR_MessageError);
                }
                else
                {
                    ShowMessages(linkedAnalyzerpath + STR_ProjectOpenError, STR_MessageError);
                }
            }
            else
            {
                ShowMessages(linkedAnalyzerpath + STR_ProjectMalformedResponse, STR_Error);
            }
        }
        private void UpdateLinkedAnalyzerPath(string linkedAnalyzerpath)
        {
            PluginPropertyChangedEventArgs updateArgs = new PluginPropertyChangedEventArgs();
            updateArgs.UpdatedProperties.Add
                (new PluginProperty
                {
                    Name = STR_linkedAnalyzerpath,
                    Value = linkedAnalyzerpath,
                    OwnerUid = this.Uid,
                    PropertyType = EPluginPropertyType.String,
                    UpdateDirection = EPropertyUpdateDirection.ReceiveOnly,
                    PropertyUsage = EPropertyUsage.IsForPersistence
                }
                );

            base.Configure(this, updateArgs);
            this.NotifyPropertyChanged(updateArgs);
        }
        /// <summary>
        /// Goes through base.Configure rather than this.Configure. This.Configure calls this method
        /// when the parameter list updates, so routing the change back through it would recurse.
        /// </summary>
        private void UpdateParameterList(List<string> updateParamValues)
        {
            PluginPropertyChangedEventArgs updateArgs = new PluginPropertyChangedEventArgs();
            updateArgs.UpdatedProperties.Add
                (new PluginProperty
                {
                    Name = STR_paramsList,
                    Value = updateParamValues,
                    OwnerUid = this.Uid,
                    PropertyType = EPluginPropertyType.String,
                    UpdateDirection = EPropertyUpdateDirection.ReceiveOnly,
                    PropertyUsage = EPropertyUsage.IsForPersistence
                }
                );

            base.Configure(this, updateArgs);
            this.NotifyPropertyChanged(updateArgs);
        }
        /// <summary>
        /// A "success" status shows the success text, other statuses show nothing, and a missing or
        /// unparsable reply shows the failure text. The three monitor helpers below follow the same
        /// pattern.
        /// </summary>
        private void HandlePostCommonDisconnect()
        {
            RestRequest requestcc = new RestRequest(AnalyzerRestAPI.A2baCommonDisConnect, Method.POST);
            var contentproject = _communicationObjList[_qtInstncNum].client.Execute(requestcc).Content;
            var responseResult = UICommClient.ParseReply<ResponseStatusSuccess>(contentproject);
            if (responseResult != null && responseResult.status != null)
            {
                if (responseResult.status.Equals("success", StringComparison.InvariantCultureIgnoreCase))
                {
                    ShowMessages(STR_CommonDisconnectSuccess, STR_Error);
                }
            }
            else
            {
                ShowMessages(STR_CommonDisconnectFailed, STR_MessageError);
            }
        }
        private void HandlePostMonitorEnable()
        {
            RestRequest requestcc = new RestRequest(AnalyzerRestAPI.A2baMonitorEnable, Method.POST);
            var contentproject = _communicationObjList[_qtInstncNum].client.Execute(requestcc).Content;
            var responseResult = UICommClient.ParseReply<ResponseStatusSuccess>(contentproject);
            if (responseResult != null && responseResult.status != null)
            {
                if (responseResult.status.Equals("success", StringComparison.InvariantCultureIgnoreCase))
                {
                    ShowMessages(STR_MonitorEnableSuccess, STR_Error);
                }
            }
            else
            {
                ShowMessages(STR_MonitorEnableFailed, STR_MessageError);
            }
        }
        private void HandlePostMonitorStartCapture()
        {
            RestRequest requestcc = new RestRequest(AnalyzerRestAPI.A2baMonitorStartcapture, Method.POST);
            var contentproject = _communicationObjList[_qtInstncNum].client.Execute(requestcc).Content;
            var responseResult = UICommClient.ParseReply<ResponseStatusSuccess>(contentproject);
            if (responseResult != null && responseResult.status != null)
            {
                if (responseResult.status.Equals("success", StringComparison.InvariantCultureIgnoreCase))
                {
                    ShowMessages(STR_MonitorStartCaptureSuccess, STR_Error);
                }
            }
            else
            {
                ShowMessages(STR_MonitorStartCaptureFailed, STR_MessageError);
            }
        }
        private void HandlePostMonitorDisable()
        {
            RestRequest requestcc = new RestRequest(AnalyzerRestAPI.A2baMonitorDisable, Method.POST);
            var contentproject = _communicationObjList[_qtInstncNum].client.Execute(requestcc).Content;
            var responseResult = UICommClient.ParseReply<ResponseStatusSuccess>(contentproject);
            if (responseResult != null && responseResult.status != null)
            {
                if (responseResult.status.Equals("success", StringComparison.InvariantCultureIgnoreCase))
                {
                    ShowMessages(STR_MonitorDisableSuccess, STR_Error);
                }
            }
            else
            {
                ShowMessages(STR_MonitorDisableFailed, STR_MessageError);
            }
        }
        /// <summary>
        /// Returns true whenever the reply parses with a status, whatever its value. It returns
        /// false only for an unparsable reply or a missing status, and only "success" shows the
        /// success text.
        /// </summary>
        private bool HandlePostCommonConnect(string channelName)
        {
            string json = null;
            bool isConnected = false;
            UICommonConnect connectParamsTosend = new UICommonConnect();
            try
            {
                // The serial is taken from the serial-number property. SingleOrDefault throws when
                // more than one property has this name, and a missing property throws on .Value.
                // Both cases send an empty serial after a message.
                connectParamsTosend.serial = Convert.ToString(_pluginProperties.SingleOrDefault(t => t.Name == STR_analyzerSerialNumber).Value);
            }
            catch
            {
                connectParamsTosend.serial = "";
                ShowMessages(channelName + STR_SerialReadError, STR_Error);
                Thread.Sleep(1000);
            }
            // The serial is sent even when empty, so the connect request is always posted.
            json = JsonConvert.SerializeObject(connectParamsTosend);
            RestRequest requestcc = new RestRequest(AnalyzerRestAPI.A2baCommonConnect, Method.POST);
            requestcc.AddJsonBody(json);
            var contentproject = _communicationObjList[_qtInstncNum].client.Execute(requestcc).Content;
            var responseResult = UICommClient.ParseReply<ResponseStatusSuccess>(contentproject);
            if (responseResult != null && responseResult.status != null)
            {
                if (responseResult.status.Equals("success", StringComparison.InvariantCultureIgnoreCase))
                {
                    ShowMessages(channelName + STR_CommonConnectSuccess, STR_Error);
                }
                isConnected = true;
            }
            else
            {
                ShowMessages(channelName + STR_CommonConnectFailed, STR_MessageError);
                isConnected = false;
            }
            return isConnected;
        }
        /// <summary>
        /// Maps the view string to a UI id. A string matching none of the three views leaves id at
        /// the default of UIToLoadParams.
        /// </summary>
        private void HandleA2baUiLoadRestAPI(String UImode, string channelName)
        {
            string jsonUImode = null;
            UIToLoadParams uiToLoadParamsTosend = new UIToLoadParams();
            if (UImode == AnalyzerViews.BusMonitor)
            {
                uiToLoadParamsTosend.id = AnalyzerUIToLoad.BusMonitor;
            }
            else if (UImode == STR_Emulator1Text)
            {
                uiToLoadParamsTosend.id = AnalyzerUIToLoad.Emulator1;
            }
            else if (UImode == STR_Emulator2Text)
            {
                uiToLoadParamsTosend.id = AnalyzerUIToLoad.Emulator2;
            }
            jsonUImode = JsonConvert.SerializeObject(uiToLoadParamsTosend);
            RestRequest requestcc = new RestRequest(AnalyzerRestAPI.A2baUiLoad, Method.POST);

            requestcc.AddJsonBody(jsonUImode);
            var contentproject = _communicationObjList[_qtInstncNum].client.Execute(requestcc).Content;
            var responseResult = UICommClient.ParseReply<ResponseStatusSuccess>(contentproject);
            if (responseResult != null && responseResult.status != null)
            {
                if (responseResult.status.Equals("success", StringComparison.InvariantCultureIgnoreCase))
                {
                }
                else if (responseResult.status.Equals("failed", StringComparison.InvariantCultureIgnoreCase))
                {
                    ShowMessages(channelName + STR_ProjectExistsError, STR_MessageError);
                }
                else
                {
                    // The message names the channel and the view that could not be shown. The same
                    // text appears for an unrecognized status and for a missing reply.
                    ShowMessages(channelName + STR_nodeNotSelected + UImode + STR_uiNotLaunchedErr, STR_MessageError);
                }
            }
            else
            {
                ShowMessages(channelName + STR_nodeNotSelected + UImode + STR_uiNotLaunchedErr, STR_MessageError);
            }
        }
        /// <summary>
        /// Maps a type tag to a message severity. STR_Messages and STR_MessageError both give
        /// Error, STR_Error gives Success, and any other tag gives Info.
        /// </summary>
        private void ShowMessages(string messageStr, string type)
        {
            MessageEventArgs args = new MessageEventArgs(string.Empty);
            switch (type)
            {
                case STR_Messages:
                    args.Messages.Add(new Message(messageStr, EMessageType.Error));
                    break;
                case STR_MessageError:
                    args.Messages.Add(new Message(messageStr, EMessageType.Error));
                    break;
                case STR_Error:
                    args.Messages.Add(new Message(messageStr, EMessageType.Success));
                    break;
                default:
                    args.Messages.Add(new Message(messageStr, EMessageType.Info));
                    break;
            }
            OutputMessageReceived(this, args);
        }
        /// <summary>
        /// Deletes the project file named in the child's environment when the UI exits, so the next
        /// launch for that channel finds no .ini file and uses new mode.
        /// </summary>
        private void SubProcessCloseHandler(object senderProcess, EventArgs e)
        {
            string projectFile = (senderProcess as Process).StartInfo.EnvironmentVariables[STR_FileName];
            if (File.Exists(projectFile))
            {
                File.Delete(projectFile);
            }
        }
        /// <summary>
        /// Deletes the named pin. The pin must exist in both PinDefinitions and _pinDefinitions,
        /// and the deletion is sent immediately, separate from the caller's batch.
        /// </summary>
        private void NotifyA2BChannelAdd(string pinName)
        {
            var args = new PinChangedEventArgs();

            PinDefinition pin = this.PinDefinitions.FirstOrDefault(x => x.Name == pinName);
            if (pin != null)
            {
                //Once the node is selected delete A2B pin
                if (this._pinDefinitions.Any(x => x.Name == pinName))
                {
                    args.DeletedPins.Add(pin);
                    this.Configure(this, args);
                    this.NotifyPinChange(args);
                }
            }
        }
        /// <summary>
        /// Reshapes the pins for a view in one batch, sent through Configure and NotifyPinChange.
        /// For any other view string, an empty batch is still sent.
        /// </summary>
        private void UpdatePinEnable(string NodeUIType)
        {
            PinChangedEventArgs arg = new PinChangedEventArgs();
            switch (NodeUIType)
            {
                // Bus monitor replaces the USB pin with a data input on the left and an A2B output
                // on the right, both named with the full Uid. Each pin is added only if it is
                // missing.
                case AnalyzerViews.BusMonitor:
                    if (this._pinDefinitions.Any(x => x.Name == STR_USBPinName))
                    {
                        NotifyA2BChannelAdd(STR_USBPinName);
                    }

                    if (!this._pinDefinitions.Any(x => x.Name == STR_DataPinName + Uid + STR_PinNameSuffix))
                    {
                        arg.NewPins.Add(
                            new PinDefinition()
                            {
                                PinType = EPinType.Internal,
                                IsSource = false,
                                IsTarget = true,
                                Name = STR_DataPinName + Uid + STR_PinNameSuffix,
                                RelativePosition = new Position(0, 0.5),
                                IsEnabled = true,
                                ChannelName = PluginHelper.RegisterName(new A2BChannel_V2_0_0_0()),
                                type = typeof(IChannel)
                            });
                    }

                    if (!this._pinDefinitions.Any(x => x.Name == STR_A2BPinName + Uid + STR_PinNameSuffix))
                    {
                        arg.NewPins.Add(
                       new PinDefinition()
                       {
                           PinType = EPinType.Internal,
                           IsSource = true,
                           IsTarget = false,
                           Name = STR_A2BPinName + Uid + STR_PinNameSuffix,
                           RelativePosition = new Position(1, 0.5),
                           IsEnabled = true,
                           ChannelName = PluginHelper.RegisterName(new A2BChannel_V2_0_0_0()),
                           type = typeof(IChannel)
                       });
                    }
                    break;
                // Emulator 2 removes the USB, data and A2B pins.
                case STR_Emulator2Text:
                    if (this._pinDefinitions.Any(x => x.Name == STR_USBPinName))
                    {
                        NotifyA2BChannelAdd(STR_USBPinName);
                    }
                    if (this._pinDefinitions.Any(x => x.Name == STR_DataPinName + Uid + STR_PinNameSuffix))
                    {
                        arg.DeletedPins.Add(this._pinDefinitions.FirstOrDefault(x => x.Name == STR_DataPinName + Uid + STR_PinNameSuffix));
                    }
                    else if (this._pinDefinitions.Any(x => x.Name == STR_DataPinName + Uid.Split('_').LastOrDefault() + STR_PinNameSuffix))
                    {
                        arg.DeletedPins.Add(this._pinDefinitions.FirstOrDefault(x => x.Name == STR_DataPinName + Uid.Split('_').LastOrDefault() + STR_PinNameSuffix));
                    }

                    if (this._pinDefinitions.Any(x => x.Name == STR_A2BPinName + Uid + STR_PinNameSuffix))
                    {
                        arg.DeletedPins.Add(this._pinDefinitions.FirstOrDefault(x => x.Name == STR_A2BPinName + Uid + STR_PinNameSuffix));
                    }
                    else if (this._pinDefinitions.Any(x => x.Name == STR_A2BPinName + Uid.Split('_').LastOrDefault() + STR_PinNameSuffix))
                    {
                        arg.DeletedPins.Add(this._pinDefinitions.FirstOrDefault(x => x.Name == STR_A2BPinName + Uid.Split('_').LastOrDefault() + STR_PinNameSuffix));
                    }
                break;
                // Emulator 1 restores the USB pin if it is missing and deletes the data and A2B
                // pins, using the same full-Uid and last-segment names as above.
                case STR_Emulator1Text:
                    if (!this._pinDefinitions.Any(x => x.Name == STR_USBPinName))
                    {
                        PinDefinition syncPinDefinition = new PinDefinition()
                        {
                            PinType = EPinType.External,
                            IsSource = false,
                            IsTarget = true,
                            Name = STR_USBPinName,
                            RelativePosition = new Position(0, 0.5),
                            IsEnabled = true,
                            ChannelName = PluginHelper.RegisterName(new USBChannel()),
                            type = typeof(IChannel)
                        };
                        arg.NewPins.Add(syncPinDefinition);
                    }

                    if (this._pinDefinitions.Any(x => x.Name == STR_DataPinName + Uid + STR_PinNameSuffix))
                    {
                        arg.DeletedPins.Add(this._pinDefinitions.FirstOrDefault(x => x.Name == STR_DataPinName + Uid + STR_PinNameSuffix));
                    }
                    else if (this._pinDefinitions.Any(x => x.Name == STR_DataPinName + Uid.Split('_').LastOrDefault() + STR_PinNameSuffix))
                    {
                        arg.DeletedPins.Add(this._pinDefinitions.FirstOrDefault(x => x.Name == STR_DataPinName + Uid.Split('_').LastOrDefault() + STR_PinNameSuffix));
                    }

                    if (this._pinDefinitions.Any(x => x.Name == STR_A2BPinName + Uid + STR_PinNameSuffix))
                    {
                        arg.DeletedPins.Add(this._pinDefinitions.FirstOrDefault(x => x.Name == STR_A2BPinName + Uid + STR_PinNameSuffix));
                    }
                    else if (this._pinDefinitions.Any(x => x.Name == STR_A2BPinName + Uid.Split('_').LastOrDefault() + STR_PinNameSuffix))
                    {
                        arg.DeletedPins.Add(this._pinDefinitions.FirstOrDefault(x => x.Name == STR_A2BPinName + Uid.Split('_').LastOrDefault() + STR_PinNameSuffix));
                    }
                break;
            }
            this.Configure(this, arg);
            this.NotifyPinChange(arg);
        }
        private void OutputMessageReceived(object sender, MessageEventArgs e)
        {
            OutputMessagesEvent?.Invoke(sender, e);
        }
        public override void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args)
        {
            // Before base handling, add and remove node messages have their virtual pins stripped
            // from the carried list, which changes that list in place. Such a message is dropped
            // if no pins remain, and data add-node messages are always dropped.
            args.Messages.RemoveAll(i =>
            {
                bool removeMessage = false;
                if (i.Name == STR_AddNodeDigramPlatform || i.Name == STR_RemovePinDigramPlatform)
                {
                    if (i.MessageInfo.ContainsKey(STR_A2BPinDefinations))
                    {
                        var pinDefinitions = i.MessageInfo[STR_A2BPinDefinations] as List<PinDefinition>;
                        pinDefinitions.RemoveAll(t => t.PinType == EPinType.Virtual);
                        if (pinDefinitions.Count == 0)
                        {
                            removeMessage = true;
                        }
                    }
                }
                else if (i.Name == STR_DataAddNodeDigramPlatform)
                {
                    removeMessage = true;
                }
                return removeMessage;
            });

            base.ReceiveInterPlugInMessage(sender, args);

            if (args.Messages.Any(t => t.Name.Equals(STR_StartOrStopUIClient, StringComparison.InvariantCulture)))
            {
                // Single throws if two messages share this name. The sender Uid is used as the
                // channel name for the launch.
                var parametermanagerMessage = args.Messages.Single(t => t.Name.Equals(STR_StartOrStopUIClient, StringComparison.InvariantCulture));
                if ((bool)(parametermanagerMessage.MessageInfo as Dictionary<string, object>)[STR_LaunchUI])
                {
                    this.LaunchUI(null, null, args.SenderUid);
                }
                args.Messages.Remove(parametermanagerMessage);
            }
            if (args.Messages.Any(t => t.Name.Equals(STR_A2BAUICommClient, StringComparison.InvariantCulture)))
            {
                var message = args.Messages.Single(t => t.Name.Equals(STR_A2BAUICommClient, StringComparison.InvariantCulture));
                _communicationObjList = (message.MessageInfo as Dictionary<string, object>)[STR_UICommClientList] as List<UICommClient>;
                
                args.Messages.Remove(message);
            }
            if (args.Messages.Any(t => t.Name.Equals(STR_StartPlatformCommon, StringComparison.InvariantCulture)))
            {
                var message = args.Messages.Single(t => t.Name.Equals(STR_StartPlatformCommon, StringComparison.InvariantCulture));
                _analyzerPlatformCommonList = (message.MessageInfo as Dictionary<string, object>)[STR_PlatformCommonList] as List<AnalyzerPlatformCommon>;
                args.Messages.Remove(message);
            }
            if (args.Messages.Any(t => t.Name.Equals(STR_A2BUIParamSend, StringComparison.InvariantCulture)))
            {
                var message = args.Messages.Single(t => t.Name.Equals(STR_A2BUIParamSend, StringComparison.InvariantCulture));
                // The sender Uid must be a key, or the indexer throws.
                _parsedFeaturesQueue = (message.MessageInfo as Dictionary<string, object>)[STR_A2BUIObjectParams] as Dictionary<string, ActiveFeatures>;
                // If any flag differs, for example a current monitor of true against an incoming
                // false, a new common entry is appended and the entry at the current index is
                // marked for project creation. The parameters are cleared and the sender's .ini
                // file is deleted, so the next launch creates a new project.
                if (_parsedFeaturesQueue[args.SenderUid].monitor != _currentActiveFeatures.monitor ||
                    _parsedFeaturesQueue[args.SenderUid].emulator1 != _currentActiveFeatures.emulator1 ||
                    _parsedFeaturesQueue[args.SenderUid].emulator2 != _currentActiveFeatures.emulator2)
                {
                    _analyzerPlatformCommonList.Add(new AnalyzerPlatformCommon());
                    _analyzerPlatformCommonList[_qtInstncNum]._createA2baUiproj = true;
                    
                    if (_params != null)
                    {
                        this._params.Clear();
                        UpdateParameterList(_params);
                    }
                    if (File.Exists(_layoutPath + args.SenderUid + STR_Ini))
                        File.Delete(_layoutPath + args.SenderUid + STR_Ini);
                }
                // Flags are copied into the existing features object field by field rather than
                // replacing the object.
                _currentActiveFeatures.monitor = _parsedFeaturesQueue[args.SenderUid].monitor;
                _currentActiveFeatures.emulator1 = _parsedFeaturesQueue[args.SenderUid].emulator1;
                _currentActiveFeatures.emulator2 = _parsedFeaturesQueue[args.SenderUid].emulator2;
                if (this._uImode.Equals(STR_relaunchUiMode, StringComparison.InvariantCultureIgnoreCase))
                {
                    this._uImode = STR_defaultUiMode;
                    this.LaunchUI(null, null, args.SenderUid);
                }
            }
            // Node discovery status is forwarded if present. This message is left in the list,
            // unlike the ones handled above.
            if (args.Messages.Any(t => t.Name.Equals(STR_AgentTransfr, StringComparison.InvariantCulture)))
            {
                var message = args.Messages.Single(t => t.Name.Equals(STR_AgentTransfr, StringComparison.InvariantCulture));
                if (((IDictionary<string, object>)message.MessageInfo).ContainsKey(STR_nodeDiscoveryStatus))
                {
                    HandleAgentTransfer(((IDictionary<string, object>)message.MessageInfo)[STR_nodeDiscoveryStatus] as NodeDiscoveryStatus);
                }
            }
        }
        /// <summary>
        /// Publishes the status through NotifyPropertyChanged only, without passing it through
        /// Configure.
        /// </summary>
        private void HandleAgentTransfer(NodeDiscoveryStatus discoveryStatus)
        {
            PluginPropertyChangedEventArgs propertyChangedEventArgs = new PluginPropertyChangedEventArgs();
            propertyChangedEventArgs.UpdatedProperties.Add(
              new PluginProperty
              {
                  Name = STR_statusDetails,
                  Value = discoveryStatus,
                  OwnerUid = this.Uid,
                  PropertyType = EPluginPropertyType.String,
                  UpdateDirection = EPropertyUpdateDirection.ReceiveOnly,
                  PropertyUsage = EPropertyUsage.IsForPersistence
              });
            this.NotifyPropertyChanged(propertyChangedEventArgs);
        }

        public override void ReceiveIntraPluginMessage(IntraPluginMessageEventArgs args)
        {
            base.ReceiveIntraPluginMessage(args);
            foreach (var key in args.Messages)
            {
                switch (key.Key)
                {
                    // A view mode change reshapes the pins according to the view currently stored
                    // in the properties.
                    case STR_analyzerViewModeChanged:
                        UpdatePinEnable(PluginProperties.FirstOrDefault(x => x.Name == STR_linkedAnalyzerpath).Value.ToString()); 
                        break;
                }
            }
        }
        /// <summary>
        /// Deleting the plugin removes every .ini project file in the Diagrams folder, not only
        /// this plugin's.
        /// </summary>
        public override void HandleDelete()
        {
            foreach (string item in Directory.GetFiles(_layoutPath, "*.ini").Where(item => item.EndsWith(".ini")))
            {
                File.Delete(item);
            }
        }
        #region Public_Events
        /// <summary>
        /// Raised by ShowMessages. With no subscribers, the null-conditional invoke does nothing.
        /// </summary>
        public event EventHandler<MessageEventArgs> OutputMessagesEvent;
        #endregion
    }
}
