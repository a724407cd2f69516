using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Api.SingleMain;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Package;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.TypeDefinitions.Plugins.A2BAInternals;
using DortaTor.TypeDefinitions.Plugins.A2BPeriDevice;
using Newtonsoft.Json;

namespace DortaTor.Plugins.Peripherals.A2BPeriDevice
{
    /// <summary>
    /// Base class for DortaTor A2B Peripheral plugins to inherit from.
    /// </summary>
    public abstract class BaseA2bPeriDevice : BaseGenericDevice
    {
        // Peripheral discovery handling starts
        private List<RegAddrValPair> regAddrValPairs;
        private RegAddrValPair writeReadResult;
        public ReadWritePacket pack;
        private List<string> mainNodesList;
        private PeriLinkStatus linkStatus;
        private A2B_PERI_STATUS status;
        private PeriSDKCommunicator sdkComm;
        private PeriUICommunicator a2baUiComm;
        private IPeriComm periComm;
        protected PeriProp _prop;
        private EProjectState eProjectState;
        protected PeriVMCommunicator _viewModelComm;
        // Peripheral discovery handling end

        /// <summary>
        /// The name under which a write result is sent to the views.
        /// </summary>
        public const string ReadWriteResult = nameof(ReadWriteResult);

        /// <summary>
        /// Creates the peripheral settings and the channels to the SDK, the analyzer UI and the views.
        /// The SDK and UI channels stay closed until the channel hands on a client and the link is done.
        /// </summary>
        protected BaseA2bPeriDevice()
        {
            _prop = new PeriProp();
            writeReadResult = new RegAddrValPair();
            mainNodesList = new List<string>();
            linkStatus = new PeriLinkStatus();
            sdkComm = new PeriSDKCommunicator();
            a2baUiComm = new PeriUICommunicator();
            _viewModelComm = new PeriVMCommunicator(NotifyPropertyChanged, ProcessVMEvents);
        }

        /// <summary>
        /// Function to Define the Pin Names and its index in the plugin
        /// </summary>
        public abstract void definePins();

        /// <summary>
        /// This function will decode the plugin property, which was saved in a file.
        /// </summary>
        /// <param name="args"></param>
        public void PropertyDeserialize(PluginPropertyChangedEventArgs args)
        {
            foreach (PluginProperty properties in args.NewProperties)
            {
                switch (properties.Name)
                {
                    case "PeriProp":
                        {
                            if (properties.Value is PeriProp)
                            {
                                _prop = properties.Value as PeriProp;
                            }
                            else
                            {
                                // A mismatched type leaves _prop unchanged.
                                AdiError error = new AdiError();
                            }
                            break;
                        }
                    case "LinkStatus":
                        LinkStatus = properties.Value as PeriLinkStatus;
                        break;
                    case "SdkComm":
                        SdkComm = properties.Value as PeriSDKCommunicator;
                        // The SDK channel becomes the active channel whenever it is restored.
                        PeriComm = SdkComm;
                        break;
                    case "PrmInterfaceInUse":
                        // This reads _prop, so it relies on "PeriProp" having been handled first
                        // in the same batch or on an earlier load.
                        _prop.PrmInterfaceInUse = Convert.ToByte(properties.Value);
                        HandlePrmInterfacePins(_prop.PrmInterfaceInUse > 0 ? true : false);
                        break;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the property of the plug-in can be edited by the user. 
        /// </summary>
        public override bool IsEditable
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether the plug-in has a custom user interface. 
        /// </summary>
        public override bool IsConfigurable
        {
            get { return true; }
        }

        /// <summary>
        /// Gets the documentation file for the plug-in.
        /// </summary>
        public override string Documentation
        {
            get { return "doc/blackfin_adaptor_overview.htm"; }
        }

        /// <summary>
        /// Gets a value indicating whether double click need to be handled.
        /// </summary>
        public override bool IsDoubleClickToConfigure
        {
            get { return true; }
        }


        /// <summary>
        /// Gets the version information for the plug-in.
        /// </summary>
        public override Version VersionNumber
        {
            get { return new Version(1, 0, 0, 0); }
        }

        /// <summary>
        /// Gets the device Address for peripheral device
        /// </summary>
        public override int DeviceAddress
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets the communication protocol type for this plugin.
        /// </summary>
        /// <seealso cref="EPartProtocol"/>
        public override EPartProtocol CommunicationProtocol
        {
            get { return EPartProtocol.Type1; }
        }

        /// <summary>
        /// Gets the plugin properties to be written to a sequence file. 
        /// </summary>
        /// <param name="args">A <see cref="PluginPropertyChangedEventArgs"/> that specifies the event arguments.</param>
        /// <remarks>You need also to update the <see cref="PropertyDeserialize"/> function so the system properly handles the new properties.</remarks>
        public void AddPluginProperties(ref PluginPropertyChangedEventArgs args)
        {
            args.NewProperties.Add(new PluginProperty
            {
                Name = "OutputFolder",
                Value = string.Empty,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ReadWrite,
                PropertyUsage = EPropertyUsage.Always | EPropertyUsage.Execute
            });

            args.NewProperties.Add(new PluginProperty
            {
                Name = "PrmInterfaceInUse",
                Value = _prop.PrmInterfaceInUse,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ReadWrite,
                PropertyUsage = EPropertyUsage.Configure
            });

            args.NewProperties.Add(new PluginProperty
            {
                Name = "I2CAddress",
                Value = _prop.I2CAddress.ToString(),
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ReadWrite,
                PropertyUsage = EPropertyUsage.Configure
            });

            args.NewProperties.Add(new PluginProperty
            {
                Name = "LinkStatus",
                Value = LinkStatus,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ReadWrite,
                PropertyUsage = EPropertyUsage.Configure | EPropertyUsage.Execute
            });

            args.NewProperties.Add(new PluginProperty
            {
                Name = "SdkComm",
                Value = SdkComm,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ReadWrite,
                PropertyUsage = EPropertyUsage.Configure
            });

            args.NewProperties.Add(new PluginProperty
            {
                Name = "Status",
                Value = Status,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ReadWrite,
                PropertyUsage = EPropertyUsage.Configure
            });

            args.NewProperties.Add(new PluginProperty
            {
                Name = "PeriWriteResult",
                Value = writeReadResult,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ReadWrite,
                PropertyUsage = EPropertyUsage.Configure
            });

            args.NewProperties.Add(new PluginProperty
            {
                Name = "WriteReadReg",
                Value = pack,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ReadWrite,
                PropertyUsage = EPropertyUsage.Configure
            });

            args.NewProperties.Add(new PluginProperty
            {
                Name = "PeriRead",
                Value = pack,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ReadWrite,
                PropertyUsage = EPropertyUsage.Configure
            });

            args.NewProperties.Add(new PluginProperty
            {
                Name = "PeripheralName",
                Value = "PlugInConfigured",
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ReadWrite,
                PropertyUsage = EPropertyUsage.Configure
            });

            args.NewProperties.Add(new PluginProperty
            {
                Name = "PeriReadResult",
                Value = pack,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ReadWrite,
                PropertyUsage = EPropertyUsage.Configure
            });

            args.NewProperties.Add(new PluginProperty
            {
                Name = "PeriSlaveAddress",
                Value = 0,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ReadWrite,
                PropertyUsage = EPropertyUsage.Configure
            });

            args.NewProperties.Add(new PluginProperty
            {
                Name = "PeriProp",
                Value = _prop,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ReadWrite,
                PropertyUsage = EPropertyUsage.Configure
            });

            args.NewProperties.Add(new PluginProperty
            {
                Name = "PeripheralFile",
                Value = string.Empty,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ReadWrite,
                PropertyUsage = EPropertyUsage.Configure | EPropertyUsage.Execute
            });

            args.NewProperties.Add(new PluginProperty
            {
                Name = "ProgrammingFileData",
                Value = string.Empty,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ReadWrite,
                PropertyUsage = EPropertyUsage.Always
            });

            args.NewProperties.Add(new PluginProperty
            {
                Name = "ProgramDuringDisc",
                Value = false,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ReadWrite,
                PropertyUsage = EPropertyUsage.Always
            });

            args.NewProperties.Add(new PluginProperty
            {
                Name = "GenerateXml",
                Value = false,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ReadWrite,
                PropertyUsage = EPropertyUsage.Always
            });

            args.NewProperties.Add(new PluginProperty
            {
                Name = "BulkProgram",
                Value = false,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ReadWrite,
                PropertyUsage = EPropertyUsage.Always
            });

            args.NewProperties.Add(new PluginProperty
            {
                Name = "SetBulkProgram",
                Value = string.Empty,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ReadWrite,
                PropertyUsage = EPropertyUsage.Always
            });

            args.NewProperties.Add(new PluginProperty
            {
                Name = "SdkStatus",
                Value = Status,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ReadWrite,
                PropertyUsage = EPropertyUsage.Configure | EPropertyUsage.Execute
            });

            args.NewProperties.Add(new PluginProperty
            {
                Name = "PeriDevEthernetSelect",
                Value = false,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ReadWrite,
                PropertyUsage = EPropertyUsage.Always
            });

            args.NewProperties.Add(new PluginProperty
            {
                Name = "ProgMode",
                Value = _prop.ProgMode,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ReadWrite,
                PropertyUsage = EPropertyUsage.Always
            });
        }

        /// <summary>
        /// Sets/Gets the value of member variable
        /// </summary>
        public PeriLinkStatus LinkStatus
        {
            get
            {
                return linkStatus;
            }

            set
            {
                linkStatus = value;
            }
        }

        /// <summary>
        /// Sets/Gets the value of member variable
        /// </summary>
        public A2B_PERI_STATUS Status
        {
            get
            {
                return status;
            }

            set
            {
                status = value;
            }
        }

        /// <summary>
        /// Sets/Gets the value of member variable
        /// </summary>
        public PeriSDKCommunicator SdkComm
        {
            get
            {
                return sdkComm;
            }

            set
            {
                sdkComm = value;
            }
        }

        /// <summary>
        /// Sets/Gets the value of member variable
        /// </summary>
        public PeriUICommunicator A2baUiComm
        {
            get
            {
                return a2baUiComm;
            }

            set
            {
                a2baUiComm = value;
            }
        }

        /// <summary>
        /// Sets/Gets the value of member variable
        /// </summary>
        public IPeriComm PeriComm
        {
            get
            {
                return periComm;
            }

            set
            {
                periComm = value;
            }
        }

        /// <summary>
        /// This function helps to receive the inter plug-in messages from other GUI block.
        /// </summary>
        /// <param name="sender">This is the UID of the sender</param>
        /// <param name="args">Holds the information about the messages.</param>
        public override void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args)
        {
            base.ReceiveInterPlugInMessage(sender, args);
            // Only the first message in the batch is handled; later messages in the same event are
            // not dispatched by this method.
            var msg = (args.Messages as List<InterPlugInMessage>)?.FirstOrDefault();


            if (msg != null)
            {
                string name = msg.Name;
                // This is to handle all the events from Main Node plugin
                switch (name)
                {
                    case PeriChannelConstants.PsdkCallbackGet:
                        {
                            // This will make sure that SDK Callback is given to GUI from other GUI only when the discovery phase is done.
                            if (IsRdWrSatusProcessedForPeri(args))
                            {
                                // Only the first value of the message is used; any further entries
                                // in MessageInfo are ignored.
                                object value = ((Dictionary<string, object>)msg.MessageInfo).Values.First();

                                ProcessChannelEvents(name, value as object);

                            }
                        }
                        break;
                    case PeriChannelConstants.PmainProcStatus:
                        {
                            object linkDone = ((Dictionary<string, object>)msg.MessageInfo)["LinkDone"];
                            // The peripheral Uid is taken by position: the second key of the
                            // message dictionary, after "LinkDone". This relies on the sender
                            // inserting keys in that order; Dictionary enumeration order is not
                            // guaranteed by contract, so adding or reordering keys on the sending
                            // side changes which key is read here.
                            string periUid = ((Dictionary<string, object>)msg.MessageInfo).Keys.ToList()[1];

                            if (periUid == Uid)
                            {
                                PeriLinkStatus linkStatus = new PeriLinkStatus();
                                linkStatus.LinkDone = (bool)linkDone;
                                // The NodeID is stored under this peripheral's own Uid as key, so
                                // the lookup only succeeds after the Uid check above has matched.
                                linkStatus.NodeID = (int)((Dictionary<string, object>)msg.MessageInfo)[Uid];
                                linkStatus.PeriPos = (int)((Dictionary<string, object>)msg.MessageInfo)["PeriPos"];

                                ProcessChannelEvents(name, linkStatus as object);
                            }
                        }
                        break;
                    case PeriChannelConstants.PeripheralDiscDone:
                        {
                            if (IsRdWrSatusProcessedForPeri(args))
                            {
                                ProcessChannelEvents(name, null);
                            }
                        }
                        break;
                    case PeriChannelConstants.GuiExecutePhase:
                        {
                            // The discovery result is erased before eProjectState is updated, so
                            // the reset runs on every entry into the Discovery phase, including a
                            // repeated one.
                            if ((EProjectState)((Dictionary<string, object>)msg.MessageInfo)["Phase"] == EProjectState.Discovery)
                            {
                                // Erase Node Disc Result
                                EreaseDiscoveryResultIfNsrExe();
                            }

                            eProjectState = (EProjectState)((Dictionary<string, object>)msg.MessageInfo)["Phase"];

                            // The phase is forwarded to the plugin's own views so they can follow
                            // the project state.
                            var e = new IntraPluginMessageEventArgs(new Dictionary<string, object> { { "PhaseStatus", (EProjectState)((Dictionary<string, object>)msg.MessageInfo)["Phase"] } });
                            NotifyIntraPlugInMessage(e);
                        }
                        break;
                    case PeriChannelConstants.SendProgProgress:
                        {
                            ReturnProgressStatus(Convert.ToString(((Dictionary<string, object>)msg.MessageInfo)["Value"], CultureInfo.InvariantCulture));
                        }
                        break;
                    case PeriChannelConstants.SendProgConfMsg:
                        {
                            ReturnProgressStatus(Convert.ToString(((Dictionary<string, object>)msg.MessageInfo)["Value"], CultureInfo.InvariantCulture));
                        }
                        break;
                    case PeriChannelConstants.PsdkDeInit:
                        {
                            // We want to check if this process is for this peripheral only.
                            if (Convert.ToString(((Dictionary<string, object>)msg.MessageInfo)["PeriUid"]) == Uid)
                            {
                                ProcessChannelEvents(name, null);
                            }
                        }
                        break;
                    case PeriChannelConstants.PereqGet:
                        {
                            if (IsRdWrSatusProcessedForPeri(args))
                            {
                                ProcessChannelEvents(name, null);
                            }
                        }
                        break;
                    case PeriChannelConstants.PsdkCallbackSet:
                        {
                            ProcessChannelEvents(name, null);
                        }
                        break;
                    case PeriChannelConstants.PReqFromNsr:
                        {
                            ProcessChannelEvents(name, null);
                        }
                        break;
                    case PeriChannelConstants.PCurrDivertSupport:
                        {
                            object value = ((Dictionary<string, object>)msg.MessageInfo).Values.First();
                            ProcessChannelEvents(name, value as object);
                        }
                        break;
                    case PeriChannelConstants.PNsrDiscResult:
                        {
                            object value = ((Dictionary<string, object>)msg.MessageInfo).Values.First();
                            ProcessChannelEvents(name, value as object);
                        }
                        break;
                    case PeriChannelConstants.PNsrUiClient:
                        {
                            object value = (UICommClient)((Dictionary<string, object>)msg.MessageInfo)["UICommClient"];
                            ProcessChannelEvents(name, value as object);
                        }
                        break;
                    case PeriChannelConstants.PersdkInit:
                        {
                            // The value is stored in a <List<string>>: string is the peripheral Uid
                            mainNodesList = (List<string>)((Dictionary<string, object>)msg.MessageInfo)["ListOfUids"];
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// This function helps received the intra peripheral messages
        /// </summary>
        /// <param name="args">Holds the information about the messages.</param>
        public override void ReceiveIntraPluginMessage(IntraPluginMessageEventArgs args)
        {
            foreach (KeyValuePair<string, object> message in args.Messages)
            {
                switch (message.Key)
                {
                    case "RequestClientStatus":
                        // Answers a view's request with the last phase seen from the main node;
                        // before any phase message arrives this is the enum's default value.
                        var sdkInitComplete = new IntraPluginMessageEventArgs("PhaseStatus", eProjectState);
                        NotifyIntraPlugInMessage(sdkInitComplete);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        ///  This function updates the output folder and makes the programming file path relative to it
        /// </summary>
        /// <param name="e"> This argument holds the output path</param>
        private void ReturnProgressStatus(string e)
        {
            PluginPropertyChangedEventArgs arg = new PluginPropertyChangedEventArgs();
            arg.UpdatedProperties.Add(new PluginProperty
            {
                Name = "OutputFolder",
                Value = e,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ReadWrite,
                PropertyUsage = EPropertyUsage.Configure
            });
            // Let the Graphical Block and the security layer know we updated the properties
            base.Configure(this, arg);
            NotifyPropertyChanged(arg);

            // The relative path is computed against the directory of the output file, not against
            // the output path itself. For example, with output "C:\proj\out.xml" and programming
            // file "C:\proj\cfg\p.xml", the stored path becomes "cfg\p.xml".
            if (!string.IsNullOrEmpty(_prop.ProgrammingFile) && !string.IsNullOrEmpty(e))
            {
                _prop.ProgrammingFile = GetRelativePath(_prop.ProgrammingFile, Path.GetDirectoryName(e));
                // The "PeriProp" property entry is refreshed so that the relative path is what
                // gets saved with the project.
                _pluginProperties.SingleOrDefault(t => t.Name == "PeriProp").Value = _prop;
                ReturnProgrammingFileToUi(_prop.ProgrammingFile);
            }
        }

        /// <summary>
        ///  This function will help to notify a changed programming file path
        /// </summary>
        /// <param name="e">It is the programming file path</param>
        private void ReturnProgrammingFileToUi(string e)
        {
            PluginPropertyChangedEventArgs arg = new PluginPropertyChangedEventArgs();
            arg.UpdatedProperties.Add(new PluginProperty
            {
                Name = "PeripheralFile",
                Value = e,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ReadWrite,
                PropertyUsage = EPropertyUsage.Configure
            });
            // Let the Graphical Block and the security layer know we updated the properties
            base.Configure(this, arg);
            NotifyPropertyChanged(arg);
        }

        /// <summary>
        ///  This function will help to notify changed in Xml File data
        /// </summary>
        /// <param name="e">It is the changed value (used as variable)</param>
        private void ReturnXmlDataToUi(string e)
        {
            PluginPropertyChangedEventArgs arg = new PluginPropertyChangedEventArgs();
            arg.UpdatedProperties.Add(new PluginProperty
            {
                Name = "ProgrammingFileData",
                Value = e,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ReadWrite,
                PropertyUsage = EPropertyUsage.Always
            });
            // Let the Graphical Block and the security layer know we updated the properties
            base.Configure(this, arg);
            NotifyPropertyChanged(arg);
        }

        /// <summary>
        ///  This function helps to change the PeriGUI status
        /// </summary>
        private void EreaseDiscoveryResultIfNsrExe()
        {
            // Disable SDK Comm - This will let SDK init again for other peripherals
            SdkComm.SdkCommAllowed = false;
            a2baUiComm.A2baUiCommAllowed = false;
            Status = A2B_PERI_STATUS.A2B_PERI_UNDISCOVERED;
            // Reset Perilink status
            LinkStatus = new PeriLinkStatus();
            _viewModelComm.SendLinkStatusToVM(LinkStatus);
            _viewModelComm.SendPeriDiscoveryStatusToVM(Status);
            // The "SdkStatus" property mirrors Status; it is written in every place Status changes
            // so the saved value matches.
            _pluginProperties.SingleOrDefault(t => t.Name == "SdkStatus").Value = Status;
        }

        /// <summary>
        /// This function helps to get the periperal device properties from GUI.
        /// </summary>
        /// <param name="sender">This is the UID of the sender</param>
        /// <param name="args">Holds the information about the messages.</param>
        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);

            // Properties are only taken when at least one of them belongs to this plugin, but
            // within the batch every "PeripheralName" is applied, whatever its owner.
            if (args.NewProperties.Any(e => e.OwnerUid == Uid))
            {
                foreach (var newPluginProperty in args.NewProperties)
                {
                    if (newPluginProperty.Name == "PeripheralName")
                    {
                        _prop.PeripheralName = newPluginProperty.Value.ToString();
                    }
                }
            }

            if (args.UpdatedProperties.Any(e => e.OwnerUid == Uid))
            {
                foreach (var newPluginProperty in args.UpdatedProperties)
                {
                    if (newPluginProperty.Name == "PeripheralName")
                    {
                        _prop.PeripheralName = newPluginProperty.Value.ToString();
                        // Only updates, not new properties, are pushed to the SDK channel.
                        SdkComm.SetPeriProperty(_prop);
                    }
                }
            }
        }
        // Peripheral discovery functions start

        /// <summary>
        /// This function handles all the events coming from Gui and passes onto logical block for execution
        /// </summary>
        /// <param name="nodeEvent">The Registered name for the event</param>
        /// <param name="args">argument of the message.</param>
        public void ProcessChannelEvents(string nodeEvent, object args)
        {
            // The view-model channel is stamped with this Uid before every event so its messages
            // are attributed to this peripheral.
            _viewModelComm.Uid = Uid;
            switch (nodeEvent)
            {
                // This is to handle all the events from Main Node plugin
                case PeriChannelConstants.PmainProcStatus:
                    {
                        PeriLinkStatus discoveryStatus = args as PeriLinkStatus;
                        // Only a completed link enables the SDK channel and pushes node id,
                        // position and settings; the status and view updates below run in either
                        // case.
                        if (discoveryStatus.LinkDone)
                        {
                            SdkComm.SdkCommAllowed = true;
                            SdkComm.NodeID = discoveryStatus.NodeID;
                            SdkComm.Pos = discoveryStatus.PeriPos;

                            A2baUiComm.NodeID = discoveryStatus.NodeID;
                            A2baUiComm.Pos = discoveryStatus.PeriPos;
                            A2baUiComm.I2cAddress = _prop.I2CAddress;

                            // Store settings when NSR was executing. We'll recover it after GUI import peripheral settings.
                            string prog = _prop.ProgrammingFile;
                            _prop.ProgrammingFile = AppPath(_prop.ProgrammingFile);
                            // Takes the name from the stored plugin property, which may have been
                            // changed by the GUI after _prop was loaded.
                            _prop.PeripheralName = _pluginProperties.SingleOrDefault(t => t.Name == "PeripheralName").Value.ToString();
                            SdkComm.SetPeriProperty(_prop);

                            SetModeStackProps(_prop.PeripheralName);
                            SetI2cAddressStackProps(_prop.I2CAddress);
                            SetInterfaceTypeStackProps(_prop.PeriDevInterface);
                            _prop.ProgrammingFile = prog;
                        }

                        LinkStatus = discoveryStatus;
                        _viewModelComm.SendLinkStatusToVM(discoveryStatus);
                        // The peripheral is reported undiscovered even when the link is done; the
                        // discovered state is only set later by the discovery-done event.
                        Status = A2B_PERI_STATUS.A2B_PERI_UNDISCOVERED;
                        _pluginProperties.SingleOrDefault(t => t.Name == "SdkStatus").Value = Status;
                        _viewModelComm.SendPeriDiscoveryStatusToVM(Status);
                    }
                    break;
                case PeriChannelConstants.PereqGet:
                    {
                        // When the read fails, _prop is kept but the out value is still sent to
                        // the view.
                        if (SdkComm.GetPeriProperty(out PeriProp temp))
                        {
                            _prop = temp;
                        }
                        _viewModelComm.SendPeriPropertyToVM(temp);
                        SetModeStackProps(_prop.PeripheralName);
                        SetI2cAddressStackProps(_prop.I2CAddress);
                        SetInterfaceTypeStackProps(_prop.PeriDevInterface);
                    }
                    break;
                case PeriChannelConstants.PeripheralDiscDone:
                    {
                        // As in the branch above, the view receives the out value whether or not
                        // the read succeeded.
                        if (PeriComm.GetPeriStatus(out A2B_PERI_STATUS status))
                        {
                            Status = status;
                            _pluginProperties.SingleOrDefault(t => t.Name == "SdkStatus").Value = Status;
                        }
                        _viewModelComm.SendPeriDiscoveryStatusToVM(status);
                    }
                    break;
                case PeriChannelConstants.PsdkCallbackGet:
                    {
                        SdkComm.SdkClient = args as A2bSdkClient;
                    }
                    break;
                case PeriChannelConstants.PsdkDeInit:
                    {
                        if (SdkComm != null)
                        {
                            SdkComm.SdkCommAllowed = false;
                        }
                    }
                    break;
                case PeriChannelConstants.PsdkCallbackSet:
                    {
                        a2baUiComm.A2baUiCommAllowed = true;
                        // Register access is routed through the UI channel from here on, until a
                        // request from the NSR switches it back to the SDK channel.
                        PeriComm = a2baUiComm;
                    }
                    break;
                case PeriChannelConstants.PReqFromNsr:
                    {
                        PeriComm = SdkComm;
                    }
                    break;
                case PeriChannelConstants.PCurrDivertSupport:
                    {
                        a2baUiComm.MainNodePowerCfg = args.ToString();
                    }
                    break;
                case PeriChannelConstants.PNsrDiscResult:
                    {
                        a2baUiComm.DiscStatus = args as A2BAMainNwDiscoveryStatus;
                    }
                    break;
                case PeriChannelConstants.PNsrUiClient:
                    {
                        a2baUiComm.uICommClient = args as UICommClient;
                    }
                    break;
            }
        }

        /// <summary>
        /// This function processes the events received from VM of Peripheral Gui view.
        /// </summary>
        /// <param name="periEvent">The Registered name for the event</param>
        /// <param name="args">argument of the message.</param>
        public void ProcessVMEvents(string periEvent, object args)
        {
            switch (periEvent)
            {
                case "WriteReadReg":
                    // The status request is sent before checking mainNodesList; the check relies
                    // on the list already received from an earlier init message.
                    RequestMainStatus();
                    if (!mainNodesList.Contains(Uid))
                    {
                        pack = args as ReadWritePacket;
                        if (pack == null)
                        {
                            // The packet may arrive either as an object or as JSON text; the text
                            // form is deserialized here.
                            pack = JsonConvert.DeserializeObject<ReadWritePacket>(Convert.ToString(args)) as ReadWritePacket;
                        }

                        if (pack.PeriWrite)
                        {
                            Write(pack);
                        }
                        else
                        {
                            Read(pack);
                        }

                        // The same packet object is kept as the "WriteReadReg" property after the
                        // read or write.
                        _pluginProperties.SingleOrDefault(t => t.Name == "WriteReadReg").Value = pack;
                    }
                    else
                    {
                        RequestReclaim();
                    }
                    break;
                case "PeriProp":   // When GUI needs PeriProp to update GUI
                    PeriProp temp = args as PeriProp;
                    _pluginProperties.SingleOrDefault(t => t.Name == "PeriProp").Value = temp;
                    // The incoming properties are stored as the plugin property, but the SDK is
                    // given the current _prop, not the incoming object.
                    SdkComm.SetPeriProperty(_prop);
                    break;
                case "PeripheralFile":
                    UpdateOutputWindow(Convert.ToString(args, CultureInfo.InvariantCulture));
                    EmbedXmlToUi(Convert.ToString(args, CultureInfo.InvariantCulture));
                    break;
                case "ProgramDuringDisc":
                    _prop.ProgDuringDiscovery = Convert.ToBoolean(args, CultureInfo.InvariantCulture);
                    // Disable Relative path checkbox
                    DisableRelativePath(_prop.ProgDuringDiscovery ? false : true);
                    _pluginProperties.SingleOrDefault(t => t.Name == "PeriProp").Value = _prop;
                    SdkComm.SetPeriProperty(_prop);
                    break;
                case "GenerateXml":
                    _prop.EmbedXmlContent = Convert.ToBoolean(args, CultureInfo.InvariantCulture);
                    EmbedXmlToUi(_prop.ProgrammingFile);
                    _pluginProperties.SingleOrDefault(t => t.Name == "PeriProp").Value = _prop;
                    SdkComm.SetPeriProperty(_prop);
                    ReturnXmlDataToUi(_prop.ProgrammingFileData);
                    break;
                case "BulkProgram":
                    if (Convert.ToBoolean(args, CultureInfo.InvariantCulture))
                    {
                        // The bulk-program file is written into a folder named after the output
                        // file without its extension. For example, output "C:\proj\net.xml" and
                        // programming file "dev.xml" give "C:\proj\net\dev.xml".
                        string programmingFilePath = Convert.ToString(_pluginProperties.SingleOrDefault(t => t.Name == "OutputFolder").Value);
                        if (programmingFilePath != "")
                        {
                            string fileName = Path.GetFileName(programmingFilePath);
                            string directoryName = Path.GetDirectoryName(programmingFilePath);
                            // Only the text before the first dot is used as the folder name, so
                            // "a.b.xml" gives folder "a".
                            string[] splitFile = fileName.Split('.');
                            if (!Directory.Exists(directoryName + "\\" + splitFile[0]))
                            {
                                Directory.CreateDirectory(directoryName + "\\" + splitFile[0]);
                            }

                            string existingPeripheralFilePath = Path.GetFileName(_prop.ProgrammingFile);
                            string newPeripheralFilePath = directoryName + "\\" + splitFile[0] + "\\" + existingPeripheralFilePath;
                            string fileContent = _prop.ProgrammingFileData;

                            //Save file on disk (overwrite if found)
                            File.WriteAllText(newPeripheralFilePath, fileContent);
                            //Update property return from plugin
                            UpdateOutputWindow(newPeripheralFilePath);
                            //Update Gui's ConfigView
                            ReturnProgrammingFileToUi(_prop.ProgrammingFile);
                        }
                    }

                    break;

                case "SetBulkProgram":
                    SdkComm.BulkProgram();
                    break;

                case "PrmInterfaceInUse":
                    // Any true value is stored as 1 and false as 0; deserialization treats any
                    // value above zero as in use.
                    _prop.PrmInterfaceInUse = Convert.ToBoolean(args) == true ? (byte)1 : (byte)0;
                    _pluginProperties.SingleOrDefault(t => t.Name == "PeriProp").Value = _prop;
                    SdkComm.SetPeriProperty(_prop);
                    HandlePrmInterfacePins(Convert.ToBoolean(args));
                    break;
                case "I2CAddress":  // This will help to set I2C Addr in 'prop' when user selects from dropdown
                    // The address text is parsed as hexadecimal. For example, "50" gives 0x50 =
                    // 80. Values above 0x7FFF do not fit in Int16 and throw.
                    _prop.I2CAddress = (ushort)Convert.ToInt16((string)args, 16);
                    _pluginProperties.SingleOrDefault(t => t.Name == "PeriProp").Value = _prop;
                    SdkComm.SetPeriProperty(_prop);
                    break;
                case "PeriSlaveAddress":    // This will help to set I2C Addr in 'prop' when user selects from dropdown
                    string i2cAddressString = Convert.ToString(args, CultureInfo.InvariantCulture);
                    if (i2cAddressString.Contains("0x"))
                    {
                        // The text after the first 'x' is parsed as hex, so "0x2A" gives 42. Text
                        // without "0x" is taken as a decimal number.
                        int i2cAddress = int.Parse(i2cAddressString.Split('x')[1], NumberStyles.HexNumber);
                        SetI2cAddressStackProps(i2cAddress);
                    }
                    else
                    {
                        SetI2cAddressStackProps(Convert.ToInt32(args, CultureInfo.InvariantCulture));
                    }
                    break;
                case "PeripheralName":
                    SetModeStackProps(Convert.ToString(args, CultureInfo.InvariantCulture));
                    _prop.PeripheralName = args.ToString();
                    SdkComm.SetPeriProperty(_prop);
                    break;
                case "ProgMode":
                    // This will help set the ProgMode in 'prop' when user selects a mode from GUI dropdown
                    _prop.ProgMode = (ADI_A2B_PERI_PRM_MODE)(Enum.Parse(typeof(ADI_A2B_PERI_PRM_MODE), Convert.ToString(args)));
                    SdkComm.SetPeriProperty(_prop);
                    _pluginProperties.SingleOrDefault(t => t.Name == "ProgMode").Value = _prop.ProgMode;
                    break;
                case "PeriDevEthernetSelect":
                    // True selects I2C and false selects SPI, despite the property name.
                    _prop.PeriDevInterface = Convert.ToBoolean(args) == true ? ADI_A2B_PERI_DEVICE_INTERFACE.I2C : ADI_A2B_PERI_DEVICE_INTERFACE.SPI;
                    SdkComm.SetPeriProperty(_prop);
                    break;
                case "SendProgrammerControlMode":
                    bool Selection = Convert.ToBoolean(args, CultureInfo.InvariantCulture);
                    // The incoming selection is inverted: true turns programming during discovery
                    // off.
                    _prop.ProgDuringDiscovery = Selection == true ? false : true;
                    _pluginProperties.SingleOrDefault(t => t.Name == "PeriProp").Value = _prop;
                    SdkComm.SetPeriProperty(_prop);
                    _viewModelComm.SendPeriPropertyToVM(_prop);
                    break;
            }
        }

        /// <summary>
        /// Sends the SDK the absolute form of the path, then keeps and reports the path as given.
        /// </summary>
        private void UpdateOutputWindow(string e)
        {
            string directory = AppPath(e);
            _prop.ProgrammingFile = directory;
            SdkComm.SetPeriProperty(_prop);
            _prop.ProgrammingFile = e;
            _pluginProperties.SingleOrDefault(t => t.Name == "PeriProp").Value = _prop;
            ReturnProgrammingFileToUi(_prop.ProgrammingFile);
        }

        /// <summary>
        /// When embedding is on, the whole file text is stored in the properties; any read failure
        /// leaves the data empty instead of throwing.
        /// </summary>
        private void EmbedXmlToUi(string e)
        {
            string directory = AppPath(e);
            if (_prop.EmbedXmlContent)
            {
                // Get and store content in Programming file data
                try
                {
                    string fileContent = File.ReadAllText(directory);
                    _prop.ProgrammingFileData = (fileContent);
                    // Return embedded XML data to UI
                    ReturnXmlDataToUi(_prop.ProgrammingFileData);
                }
                catch
                {
                    // Could not read programming file (maybe of wrong type?)
                    _prop.ProgrammingFileData = "";
                    ReturnXmlDataToUi(_prop.ProgrammingFileData);
                }
            }
            else
            {
                // Do not embed and get XML data
                _prop.ProgrammingFileData = ("");
            }
            // Store updated property in plugin
            _pluginProperties.SingleOrDefault(t => t.Name == "PeriProp").Value = _prop;
            // Update SDK comm channel with updated property
            SdkComm.SetPeriProperty(_prop);
        }

        /// <summary>
        /// This function sends message to other GUI block e.g., Main Node plugin
        /// </summary>
        private void RequestMainStatus()
        {
            InterPlugInMessageEventArgs arg = new InterPlugInMessageEventArgs();
            InterPlugInMessage msg = new InterPlugInMessage { Name = "SdkStatus", Direction = EInterPlugInMessageDirection.Sender };
            // The key name is used only as a marker in the request; the reply arrives later as an
            // init message carrying the list.
            msg.MessageInfo.Add("ListOfUids", true);

            arg.Messages.Add(msg);
            NotifyInterPlugInMessage(arg);
        }

        /// <summary>
        /// This function sends message to other GUI block e.g., Main Node plugin
        /// </summary>
        private void RequestReclaim()
        {
            InterPlugInMessageEventArgs arg = new InterPlugInMessageEventArgs();
            InterPlugInMessage msg = new InterPlugInMessage { Name = "PeriDeregisterToMain", Direction = EInterPlugInMessageDirection.Sender };

            arg.Messages.Add(msg);
            NotifyInterPlugInMessage(arg);
        }

        /// <summary>
        /// This function converts a path relative to the output folder to an absolute path
        /// </summary>
        /// <param name="e"> Takes File Path </param>
        /// <returns>returns the filepath</returns>
        private string AppPath(string e)
        {
            // With no output folder set, the path is returned unchanged.
            string directory = e;
            if (!string.IsNullOrEmpty(Convert.ToString(_pluginProperties.SingleOrDefault(t => t.Name == "OutputFolder").Value, CultureInfo.InvariantCulture)))
            {
                string appDirectory = Path.GetDirectoryName(Convert.ToString(_pluginProperties.SingleOrDefault(t => t.Name == "OutputFolder").Value, CultureInfo.InvariantCulture));
                try
                {
                    // Changes the process-wide working directory so that Path.GetFullPath below
                    // resolves relative paths against the output folder; this affects every other
                    // use of relative paths in the process.
                    Directory.SetCurrentDirectory(appDirectory);
                }
                catch
                {
                    // If the folder does not exist it is created, but the working directory is not
                    // changed on this call.
                    Directory.CreateDirectory(appDirectory);
                }

                if (!string.IsNullOrEmpty(e))
                {
                    // For example, with output "C:\proj\net.xml", "cfg\p.xml" becomes
                    // "C:\proj\cfg\p.xml". An absolute path is returned as is.
                    directory = Path.GetFullPath(e);
                }
            }

            return directory;
        }

        /// <summary>
        /// This function gets the relative path details
        /// </summary>
        /// <param name="filespec">-file path</param>
        /// <param name="folder">-folder</param>
        /// <returns></returns>
        public string GetRelativePath(string filespec, string folder)
        {
            try
            {
                Uri pathUri = new Uri(filespec, UriKind.RelativeOrAbsolute);
                // Folders must end in a slash
                if (!folder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    folder += Path.DirectorySeparatorChar;
                }

                Uri folderUri = new Uri(folder);
                // MakeRelativeUri escapes characters and uses '/', so the result is unescaped and
                // converted back to the platform separator.
                return Uri.UnescapeDataString(folderUri.MakeRelativeUri(pathUri).ToString().Replace('/', Path.DirectorySeparatorChar));
            }
            catch (Exception)
            {
                return filespec;
            }
        }

        /// <summary>
        /// This function handles the peripheral protocol type selection.
        /// </summary>
        /// <param name="PrmInterfaceEnable">This is bool state true or false</param>
        protected virtual void HandlePrmInterfacePins(bool PrmInterfaceEnable)
        {
            // Put your plugin's pin management handling here
        }

        /// <summary>
        /// This function helps to write the register value.
        /// </summary>
        /// <param name="pack">reference of read/write packet</param>
        public void Write(ReadWritePacket pack)
        {
            // The packet is sent through whichever channel is currently active, SDK or UI, as last
            // set by the channel events.
            PeriComm.RegWrite(pack);

            // writeReadResult is only assigned here, so its fields must already exist before these
            // lines run.
            writeReadResult.RegAddr = pack.Addr;
            writeReadResult.RegVal = pack.Data;
            _viewModelComm.SendWriteResultPropertyToVM(pack);
        }

        /// <summary>
        /// This function helps to read the register value.
        /// </summary>
        /// <param name="pack">reference of read/write packet</param>
        public void Read(ReadWritePacket pack)
        {
            PeriComm.RegRead(pack);

            writeReadResult.RegAddr = pack.Addr;
            writeReadResult.RegVal = pack.Data;
            _viewModelComm.SendReadResultPropertyToVM(pack);
        }
        // Peripheral discovery functions end

        /// <summary>
        /// Set stack properties and Peripheral I2C device address
        /// </summary>
        /// <param name="addr">I2C device addrwess of the Peripheral</param>
        private void SetI2cAddressStackProps(int addr)
        {
            // The address is truncated to 16 bits.
            _prop.I2CAddress = (ushort)addr;
            _pluginProperties.SingleOrDefault(t => t.Name == "PeriProp").Value = _prop;
            SdkComm.SetPeriProperty(_prop);
            // Important to update only I2CAddress. Update VM with new properties
            PluginPropertyChangedEventArgs arg = new PluginPropertyChangedEventArgs();
            arg.UpdatedProperties.Add(new PluginProperty
            {
                Name = "PeriSlaveAddress",
                Value = addr,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ReadWrite,
                PropertyUsage = EPropertyUsage.Configure
            });
            // Let the Graphical Block and the security layer know we updated the properties
            base.Configure(this, arg);
            NotifyPropertyChanged(arg);
        }

        /// <summary>
        /// Set stack properties and Host-interface type
        /// </summary>
        /// <param name="type">The interface type of the peripheral device</param>
        private void SetInterfaceTypeStackProps(ADI_A2B_PERI_DEVICE_INTERFACE type)
        {
            _prop.PeriDevInterface = type;
            // Only I2C passes true; every other interface type passes false.
            UpdatePins(type == ADI_A2B_PERI_DEVICE_INTERFACE.I2C ? true : false);

            // Store updated properties
            _pluginProperties.SingleOrDefault(t => t.Name == "PeriProp").Value = _prop;
            SdkComm.SetPeriProperty(_prop);
            // Important to update only interface type. Update VM with new properties
            PluginPropertyChangedEventArgs arg = new PluginPropertyChangedEventArgs();
            arg.UpdatedProperties.Add(new PluginProperty
            {
                Name = "PeriDevEthernetSelect",
                Value = type,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ReadWrite,
                PropertyUsage = EPropertyUsage.Always
            });
            // Let the Graphical Block and the security layer know we updated the properties
            base.Configure(this, arg);
            NotifyPropertyChanged(arg);
        }

        /// <summary>
        /// Update pins of peripheral based on interface selected
        /// </summary>
        /// <param name="ProtocolType">If true, SPI or I2C pins must be updated, If false, only SPI pins must be updated</param>
        protected virtual void UpdatePins(bool ProtocolType)
        {
            // Put Pin management code here
        }

        /// <summary>
        /// Set stack properties
        /// </summary>
        /// <param name="Name">The peripheral name</param>
        private void SetModeStackProps(string Name)
        {
            // Store updated properties
            PluginPropertyChangedEventArgs arg = new PluginPropertyChangedEventArgs();
            arg.UpdatedProperties.Add(new PluginProperty
            {
                Name = "PeripheralName",
                Value = Name,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ReadWrite,
                PropertyUsage = EPropertyUsage.Configure
            });
            // Let the Graphical Block and the security layer know we updated the properties
            base.Configure(this, arg);
            NotifyPropertyChanged(arg);
        }

        /// <summary>
        /// Set stack properties and UI settings
        /// </summary>
        /// <param name="disableRelPath">If true, disbaled, if false enabled</param>
        private void DisableRelativePath(bool disableRelPath)
        {
            PluginPropertyChangedEventArgs arg = new PluginPropertyChangedEventArgs();
            arg.UpdatedProperties.Add(new PluginProperty
            {
                Name = "SendProgrammerControlMode",
                Value = disableRelPath,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String
            });
            // Let the Graphical Block and the security layer know we updated the properties
            base.Configure(this, arg);
            NotifyPropertyChanged(arg);
        }

        /// <summary>
        /// This function helps to check the RdWrProcessStatus for event of Peri_MainNodeDiscoveryComplete from other GUI block e.g., Main Node plugin
        /// </summary>
        /// <param name="args">Holds the information about the messages.</param>
        /// <returns></returns>
        private bool IsRdWrSatusProcessedForPeri(InterPlugInMessageEventArgs args)
        {
            bool bRdWrProcess = false;
            var msg = args.Messages.FirstOrDefault(e => e.Name == "RequestRdWrStatus");
            if (msg != null && msg.MessageInfo != null && msg.MessageInfo.ContainsKey("RdWrProcessStatus"))
            {
                // Returns true only when the main node lists this Uid among the peripherals whose
                // read/write process is done; without that message, the event is ignored.
                bRdWrProcess = ((List<string>)msg.MessageInfo["RdWrProcessStatus"]).Any(e => e == Uid);
            }
            
            return bRdWrProcess;
        }
    }
}
