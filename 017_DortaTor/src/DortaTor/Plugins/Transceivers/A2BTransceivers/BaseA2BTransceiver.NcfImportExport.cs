/*
 * Keeps this transceiver's node in step with NCF files and with the rest of the host. Register
 * values are pushed into the property operator and published. Exclude and re-include requests go
 * out as inter-plugin messages, and yes/no replies are matched against this node's Uid. View
 * properties are offered through the Add* methods and written back through the Update* methods or
 * HandleImportPathChanged, which hand policies to SdkComm. Both import routes build a policy with
 * CreateImportPolicy, call SdkComm.ImportNCF and, on success, refresh node properties and re-send
 * the channel reference. All feedback to the user goes through PostOutputMessage.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.TypeDefinitions.PluginView;
using A2BControlUtility;

namespace DortaTor.Plugins.Transceivers.A2BTransceivers
{

    public abstract partial class BaseA2BTransceiver : BaseTransceiver, IYesNoPopupEventSource
    {
        /// <summary>
        /// When eventVal is true, copies register values from NodeProperties into the property
        /// operator and publishes the result; when false, it only posts a sync failure error.
        /// </summary>
        private void ApplyRegisterValues(bool eventVal)
        {
            PluginPropertyChangedEventArgs documentDirtyEventArgs = new PluginPropertyChangedEventArgs();
            // The copy is taken before any SetReg call, so the membership test below uses the
            // address set as it stood on entry.
            List<RegAddrValPair> oldList = new List<RegAddrValPair>(_propOperator.NodeProperty.RegValue);

            if (eventVal) //Document dirty event
            {
                foreach (RegAddrValPair newRegPair in NodeProperties.RegValue)
                {
                    int newRegVal = newRegPair.RegVal;

                    // Only addresses the operator already holds are written; new addresses are
                    // skipped. Example: old addresses {0x10, 0x20} and incoming {0x20, 0x30} set
                    // only 0x20.
                    if (oldList.Any(r => r.RegAddr == newRegPair.RegAddr))
                    {
                        _propOperator.SetReg(newRegPair.RegAddr, newRegVal);
                    }
                }

                // The outbound property carries the operator's NodeProperty object, so listeners
                // see the values just written by SetReg.
                documentDirtyEventArgs.UpdatedProperties.Add(new PluginProperty()
                {
                    Name = DortaTor.Plugins.Resources.StringResources.NODEPROP,
                    Value = _propOperator.NodeProperty, OwnerUid = Uid,
                    PropertyType = EPluginPropertyType.CUSTOM,
                    UpdateDirection = EPropertyUpdateDirection.OUTBOUND,
                    PropertyUsage = EPropertyUsage.WRITABLE
                });

                // Configure gets the same event args before NotifyPropertyChanged raises them to
                // listeners, and the success message is posted last.
                Configure(this, documentDirtyEventArgs);
                NotifyPropertyChanged(documentDirtyEventArgs);
                PostOutputMessage(Plugins.Resources.StringResources.SYNC_SUCCESSMSG, EMessageType.INFORMATION);
            }
            else //Import failure event
            {
                PostOutputMessage(Plugins.Resources.StringResources.SYNC_FAILURE, EMessageType.ERROR);
            }

        }

        /// <summary>
        /// Posts a message on to message event handler
        /// </summary>
        /// <param name="msgValue"></param>
        /// <param name="msgType"></param>
        private void PostOutputMessage(string msgValue, EMessageType msgType)
        {
            // Messages are tagged with this plugin's Uid so the receiver can tell which node
            // produced them.
            MessageEventArgs eventArgs = new MessageEventArgs(Uid);
            eventArgs.Messages.Add(new Message(msgValue, msgType));
            OutputMessageEventHandler(this, eventArgs);
        }

        /// <summary>
        /// Handles the event of exclude node from discovery
        /// </summary>
        /// <param name="bExclude">Boolean which states whether node should be excluded or not</param>
        private void ExcludeNodeFromDiscovery(bool bExclude)
        {
            InterPlugInMessageEventArgs e = new InterPlugInMessageEventArgs();
            Dictionary<int, string> requestData = new Dictionary<int, string>();
            InterPlugInMessage message = new InterPlugInMessage()
            {
                Name = Plugins.Resources.StringResources.EXCLUDENODEMMSG,
                Direction = EInterPlugInMessageDirection.OUTGOINGPLUGINOUT
            };

            // The exclude or re-include key is added only when SdkComm is set. With a null SdkComm
            // the outgoing message carries only the channel reference.
            if (bExclude)
            {
                if (SdkComm != null)
                {
                    requestData.Add(SdkComm.NodeID, Uid);
                    message.MessageInfo.Add(Plugins.Resources.StringResources.EXCLUDENODE, Uid);
                }
            }
            else
            {
                if (SdkComm != null)
                {
                    requestData.Add(SdkComm.NodeID, Uid);
                    message.MessageInfo.Add(Plugins.Resources.StringResources.REINCLUDENODE, Uid);
                }
            }
            // The channel reference is attached in every case, whichever way bExclude points.
            message.MessageInfo.Add(Plugins.Resources.StringResources.CHANNELREFERENCE, ChannelReference);
            e.Messages.Add(message);
            
            NotifyInterPlugInMessage(e);

        }

        /// <summary>
        /// Handles the on popup yes/no event
        /// </summary>
        /// <param name="e">Variable holds popup response</param>
        /// <returns>Popup response</returns>
        private bool IsNodeExcluded(InterPlugInMessageEventArgs e)
        {
            // Stays false unless an incoming message holds a YESNORESPONSE entry that lists this
            // node's Uid.
            bool bResponse = false;
            //Getting the response message from main
            InterPlugInMessage msg = e.Messages.FirstOrDefault(r => r.Direction == EInterPlugInMessageDirection.INCOMINGPLUGININ);

            if (msg != null && msg.MessageInfo != null && msg.MessageInfo.ContainsKey(Plugins.Resources.StringResources.YESNORESPONSE))
            {
                // The entry must be a List<string>, otherwise the cast throws. Example: a list
                // {"N1","N2"} with Uid "N2" gives true.
                bResponse = ((List<string>)msg.MessageInfo[Plugins.Resources.StringResources.YESNORESPONSE]).Any(IsOwnUid);
            }

            return bResponse;
        }

        /// <summary>
        /// Reads and writes MessageDialogService; this has no effect on DialogServiceInstance,
        /// which ShowViewModelDialog uses.
        /// </summary>
        public DortaTor.TypeDefinitions.IDialogService DialogService
        {
            get
            {
                return MessageDialogService;
            }
            set
            {
                MessageDialogService = value;
            }
        }

        public void SetDialogServiceInstance(DortaTor.TypeDefinitions.IDialogService dialogService)
        {
            DialogServiceInstance = dialogService;
        }

        /// <summary>
        /// Uses DialogServiceInstance, which is set only through SetDialogServiceInstance and is separate
        /// from the DialogService property.
        /// </summary>
        private bool? ShowViewModelDialog(string title, string message)
        {
            DialogViewModel msgDialog = new DialogViewModel(message, title);
            // The nullable result is passed through unchanged from the dialog service.
            return DialogServiceInstance.ShowDialog(msgDialog);
        }
        
        /// <summary>
        /// Adds context menu items based on the view / tab that was clicked
        /// </summary>
        /// <param name="item">Key is context menu name and value is plugin action handler arguments 
        /// to fire on selection of context menu item</param>
        public void AddContextMenuItems(ref Dictionary<string, PluginActionHandlerArgs> item)
        {

        }

        /// <summary>
        /// Publishes three export properties. The policy entry starts at 0, while the path and
        /// version entries are taken from the current exportPolicy, so exportPolicy must be set
        /// before this runs.
        /// </summary>
        public void AddExportNcfViewProperties(ref PluginPropertyChangedEventArgs args)
        {
            args.NewProperties.Add(new PluginProperty()
            {
                Name = DortaTor.Plugins.Resources.StringResources.EXPORTNCFPOLICY,
                OwnerUid = Uid,
                Value = 0,
                PropertyType = EPluginPropertyType.CUSTOM,
                PropertyUsage = EPropertyUsage.WRITABLE
            });


            args.NewProperties.Add(new PluginProperty()
            {
                Name = DortaTor.Plugins.Resources.StringResources.EXPORTNCF,
                OwnerUid = Uid,
                Value = exportPolicy.XmlFilePath,
                PropertyType = EPluginPropertyType.CUSTOM,
                PropertyUsage = EPropertyUsage.WRITABLE
            });

            args.NewProperties.Add(new PluginProperty()
            {
                Name = DortaTor.Plugins.Resources.StringResources.VERSION,
                OwnerUid = Uid,
                Value = exportPolicy.Version,
                PropertyType = EPluginPropertyType.CUSTOM,
                PropertyUsage = EPropertyUsage.WRITABLE
            });            

        }

       
        /// <summary>
        /// Property names that match none of the cases are ignored.
        /// </summary>
        public void UpdateExportNcfViewProperty(string propName, object propVal)
        {                        
            switch (propName)
            {
                case DortaTor.Plugins.Resources.StringResources.EXPORTNCFPOLICY:
                {
                    // A value that is not an A2bNodeExportPolicy becomes null through "as".
                    // Assigning a policy starts the export at once through SdkComm.
                    exportPolicy = propVal as A2bNodeExportPolicy;
                    SdkComm.ExportNCF(exportPolicy);                    
                    break;
                }                
                case DortaTor.Plugins.Resources.StringResources.EXPORTNCF:
                {
                    // The path and version cases change only the stored exportPolicy, so they need
                    // an earlier policy assignment and do not trigger an export themselves.
                    exportPolicy.XmlFilePath = Convert.ToString(propVal, CultureInfo.CurrentCulture);
                    break;
                }
                case DortaTor.Plugins.Resources.StringResources.VERSION:
                {
                    exportPolicy.Version = Convert.ToString(propVal, CultureInfo.CurrentCulture);
                    break;
                }
            }
        }

        public void AddImportNcfViewProperties(ref PluginPropertyChangedEventArgs args)
        {                                                      
            // The import path starts empty; a later change to it is handled by
            // HandleImportPathChanged.
            args.NewProperties.Add(new PluginProperty()
            {
                Name = DortaTor.Plugins.Resources.StringResources.IMPORTPATH,
                OwnerUid = Uid,
                Value = string.Empty,
                PropertyType = EPluginPropertyType.CUSTOM,
                PropertyUsage = EPropertyUsage.WRITABLE
            });
        }

        private void HandleImportPathChanged(PluginProperty prop)
        {
            if (prop.Name == DortaTor.Plugins.Resources.StringResources.IMPORTPATH)
            {
                // The stored property is cleared right after its value is read, so the property is
                // back at its initial empty state whatever happens next.
                string filePath = ((object)prop.Value).ToString();
                _pluginProperties.FirstOrDefault(r => r.Name == DortaTor.Plugins.Resources.StringResources.IMPORTPATH).Value = string.Empty;

                // The file must exist, and its lower-cased extension must contain the XML resource
                // text; this is a substring test, not an exact match. Anything else is reported as
                // an invalid path.
                if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath) && Path.GetExtension(filePath).ToLower().Contains(Plugins.Resources.StringResources.XML))
                {
                    ImportNcfFile(filePath);
                }
                else
                {
                    PostOutputMessage(DortaTor.Plugins.Resources.StringResources.INVALIDPATHNCF, EMessageType.ERROR);
                }
            }
        }

        /// <summary>
        /// Read NCF xml based on path given
        /// </summary>
        /// <param name="filePath"> File Paths</param>
        private void ImportNcfFile(string filePath)
        {
            // The channel reference is sent before the link check and again after a successful
            // import. A failed ImportNCF on this route posts no message.
            NotifyChannelReference();

            if (LinkStatus.LinkDone)
            {
                A2bNodeImportPolicy args = CreateImportPolicy(filePath);

                if (SdkComm.ImportNCF(args))
                {
                    RefreshNodeProperties();
                    NotifyChannelReference();
                }
            }
            else
            {
                PostOutputMessage(Plugins.Resources.StringResources.LINK_NOTDONE, EMessageType.ERROR);
            }
        }

        /// <summary>
        /// Handles the browser event for Import 
        /// </summary>
        /// <param name="sender"> Variable to hold Object</param>
        /// <param name="e">Variable to hold event Arguments</param>
        private void OnImportBrowseRequested(object sender, EventArgs e)
        {
            // Proceeds when the link is done or the user agrees in the popup; otherwise a link
            // error is posted.
            if (ConfirmUnlinkedImport())
            {
                // An empty ChannelTag is passed through as-is; otherwise the dialog opens in the
                // folder of the previously chosen file.
                string initialDirectory = string.IsNullOrEmpty(ChannelTag) ? ChannelTag : Path.GetDirectoryName(ChannelTag);
                // ChannelTag is overwritten with whatever the dialog returns, so it always holds
                // the latest selection.
                ChannelTag = BrowseForNcfFile(initialDirectory);

                // An empty selection ends the operation with no message. Unlike ImportNcfFile, a
                // parse failure here posts INVALIDNCFPARSE.
                if (!string.IsNullOrEmpty(ChannelTag))
                {
                    A2bNodeImportPolicy args = CreateImportPolicy(ChannelTag);

                    if (SdkComm.ImportNCF(args))
                    {
                        RefreshNodeProperties();
                        NotifyChannelReference();
                    }
                    else
                    {
                        PostOutputMessage(Plugins.Resources.StringResources.INVALIDNCFPARSE, EMessageType.ERROR);
                    }
                }
            }
            else
            {
                PostOutputMessage(Plugins.Resources.StringResources.LINK_NOTDONE, EMessageType.ERROR);
            }
        }

        /// <summary>
        /// Opens the file dialog to select an NCF file
        /// </summary>
        /// <param name="filePath"></param>
        private string BrowseForNcfFile(string filePath)
        {
            FileDialogHelper fileDialog = new FileDialogHelper();
            // Returns the path produced by the open-file dialog, filtered by the NCF file type and
            // pattern resources, starting in filePath.
            return fileDialog.FireFileOpenDialog(Plugins.Resources.StringResources.OPEN_FILE_TYPE, Plugins.Resources.StringResources.FILE_FORMAT_PATTERN, Plugins.Resources.StringResources.FILE_TYPE_DESCRIPTION, filePath);
        }
        
        /// <summary>
        /// Creates the import policy for an NCF file
        /// </summary>
        /// <param name="filepath">NCF file Paths</param>
        /// <returns>Import policy for the file</returns>
        private A2bNodeImportPolicy CreateImportPolicy(String filepath)
        {
            // The version is always the NCFVERSION resource, whatever the file contains.
            A2bNodeImportPolicy args = new A2bNodeImportPolicy()
            {
                Version = Plugins.Resources.StringResources.NCFVERSION,
                XmlFilePath = filepath
            };

            return args;
        }

        /// <summary>
        /// Handles the popup action for Import and Browse Operation
        /// </summary>
        /// <returns>Boolean</returns>
        private bool ConfirmUnlinkedImport()
        {
            // Defaults to true, so a linked node skips the popup entirely.
            bool actionResponse = true;

            if (!LinkStatus.LinkDone)
            {
                actionResponse = new GenericPopupHelper().FireYesNoPopup(Plugins.Resources.StringResources.LINK_AVAILABLE, Plugins.Resources.StringResources.NCFIMPORTPOPUP);

                // The channel reference is sent only when the user confirms importing without a
                // link.
                if (actionResponse)
                {
                    NotifyChannelReference();
                }
            }

            return actionResponse;
        }

        #region Nodeinfo

        public void AddModuleInfoViewProperties(ref PluginPropertyChangedEventArgs args)
        {
            // The module info property is a placeholder with value 0; the real policy arrives
            // through UpdateModuleInfoViewProperty.
            args.NewProperties.Add(new PluginProperty()
            {
                Name = DortaTor.Plugins.Resources.StringResources.MODULEINFO,
                OwnerUid = Uid,
                Value = 0,
                PropertyType = EPluginPropertyType.CUSTOM,
                PropertyUsage = EPropertyUsage.WRITABLE
            });
        }

        public void UpdateModuleInfoViewProperty(string propName, object propVal)
        {
            if (propName == DortaTor.Plugins.Resources.StringResources.MODULEINFO)
            {
                // The incoming policy must be an A2BModuleInfoPolicy. Its NodeName is replaced
                // with this node's Uid, so any name set by the caller is overwritten before the
                // write.
                A2BModuleInfoPolicy modInfo = propVal as A2BModuleInfoPolicy;
                modInfo.NodeName = Uid; //Setting Node name
                SdkComm.WriteModuleInfo(modInfo);//Writing the moduleinfo to the communicator
            }
        }

        #endregion

        /// <summary>
        /// Used as the predicate in IsNodeExcluded; it is an exact, case-sensitive string
        /// comparison with Uid.
        /// </summary>
        private bool IsOwnUid(string e)
        {
            return e == Uid;
        }
    }
}
