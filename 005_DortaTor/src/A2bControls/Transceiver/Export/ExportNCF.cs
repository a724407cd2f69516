/*
 * Hosts an ExportNcfView as a plugin control and keeps its view model in step with the host's
 * plugin properties in both directions. Configure copies incoming new and updated properties owned
 * by this control's Uid into the view model. ViewModel_PropertyChanged sends view-model edits back
 * out as updated properties. When the view loads with no link established, the control broadcasts
 * an intra-plugin link-check request and posts a status message. Which message it posts depends on
 * the Uid and on _entryFlag, a flag that ReceiveIntraPluginMessage sets from incoming intra-plugin
 * messages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using A2bControls.Transceiver.Export;
using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.SigmaStudioControls.Channels.A2B;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;

namespace A2bControls.Transceiver.Export
{
    public sealed class ExportNcf : BaseSigmaStudioControl
    {
        /// <summary>
        /// Set only by ReceiveIntraPluginMessage and read in ExportNcfView_Loaded to choose the
        /// status message; starts false until a message arrives.
        /// </summary>
        private bool _entryFlag = false;
        /// <summary>
        /// Created once in the constructor; every GetView call returns this same instance whatever
        /// theme is passed.
        /// </summary>
        private readonly ExportNcfView _exportNcfView = null;
        private string _uid;

        public ExportNcf()
        {
            _exportNcfView = new ExportNcfView();
            // Subscribed once here, so the handler runs every time WPF raises Loaded for the view,
            // not just the first time.
            _exportNcfView.Loaded += ExportNcfView_Loaded;
        }

        public override object GetView(string theme)
        {
            return _exportNcfView;
        }

        /// <summary>
        /// Filters incoming properties and stamps outgoing ones, so it must be set before Configure
        /// or any view-model change is handled.
        /// </summary>
        public override string Uid
        {
            get
            {
                return _uid;
            }
            set
            {
                _uid = value;
            }
        }

        public override string Name
        {
            get
            {
                return "A2bControls.Transceiver.Export.ExportNcfView";
            }
        }

        public override Version VersionNumber
        {
            get
            {
                return new Version(1, 0, 0, 0);
            }
        }

        /// <summary>
        /// Detaching the handler first keeps the view-model assignments below from echoing back to
        /// the host as updates; since -= is harmless when not subscribed, repeated calls still
        /// leave exactly one subscription after the reattach at the end.
        /// </summary>
        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
            // remove the listener for UI elements
            _exportNcfView.ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
            // listener for new properties
            if (args.NewProperties.Any(m => m.OwnerUid == Uid))
            {
                // property must be of ours
                foreach (var propertyItem in args.NewProperties.Where(m => m.OwnerUid == Uid))
                {
                    // Only properties carrying this Uid are applied. A LinkStatus value that is not
                    // a NodeLinkStatus makes the as-cast yield null and the next line throw.
                    if (propertyItem.Name == "LinkStatus")
                    {
                        NodeLinkStatus nodeLinkStatus = new NodeLinkStatus();
                        nodeLinkStatus = propertyItem.Value as NodeLinkStatus;
                        _exportNcfView.ViewModel.LinkStatus = nodeLinkStatus.LinkDone;
                        // Only new properties set CellName, and because of the Uid filter above it
                        // always equals this control's Uid as text.
                        _exportNcfView.ViewModel.CellName = Convert.ToString(propertyItem.OwnerUid);
                    }

                    if (propertyItem.Name == "ExportNcfPolicy")
                    {
                        // The as-cast means a value of another type sets ExportNcfPolicy to null
                        // instead of throwing.
                        _exportNcfView.ViewModel.ExportNcfPolicy = propertyItem.Value as A2bNodeExportPolicy;
                    }

                    if (propertyItem.Name == "TxtNcfXmlFile")
                    {
                        // Convert.ToString maps a null value to an empty string.
                        _exportNcfView.ViewModel.TxtNcfXmlFile = Convert.ToString(propertyItem.Value);
                    }

                    if (propertyItem.Name == "TxtNCFExportXmlFileVersion")
                    {
                        _exportNcfView.ViewModel.TxtNCFExportXmlFileVersion = Convert.ToString(propertyItem.Value);
                    }
                }
            }

            // listener for updated properties
            if (args.UpdatedProperties.Any(m => m.OwnerUid == Uid))
            {
                // property must be of ours
                foreach (var propertyItem in args.UpdatedProperties.Where(m => m.OwnerUid == Uid))
                {
                    // An updated LinkStatus refreshes only LinkStatus; CellName keeps the value it
                    // got when the property was new.
                    if (propertyItem.Name == "LinkStatus")
                    {
                        NodeLinkStatus nodeLinkStatus = new NodeLinkStatus();
                        nodeLinkStatus = propertyItem.Value as NodeLinkStatus;
                        _exportNcfView.ViewModel.LinkStatus = nodeLinkStatus.LinkDone;
                    }

                    if (propertyItem.Name == "ExportNcfPolicy")
                    {
                        _exportNcfView.ViewModel.ExportNcfPolicy = propertyItem.Value as A2bNodeExportPolicy;
                    }

                    if (propertyItem.Name == "TxtNcfXmlFile")
                    {
                        _exportNcfView.ViewModel.TxtNcfXmlFile = Convert.ToString(propertyItem.Value);
                    }

                    if (propertyItem.Name == "TxtNCFExportXmlFileVersion")
                    {
                        _exportNcfView.ViewModel.TxtNCFExportXmlFileVersion = Convert.ToString(propertyItem.Value);
                    }
                }
            }
            _exportNcfView.ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        /// <summary>
        /// Reflection maps the changed view-model property name to the same-named registered plugin
        /// property. For example, a change to TxtNcfXmlFile with a matching entry in
        /// _pluginProperties sends the current value as an update owned by Uid. SingleOrDefault
        /// throws if two registered properties share that name.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var data = sender as ExportNcfViewModel;
            if (data != null)
            {
                var propInfo = data.GetType().GetProperty(e.PropertyName);
                PluginProperty item = null;
                PluginPropertyChangedEventArgs arg = new PluginPropertyChangedEventArgs();
                if (propInfo != null)
                {
                    item = _pluginProperties.SingleOrDefault(t => t.Name == propInfo.Name);
                    if (item != null)
                    {
                        arg = new PluginPropertyChangedEventArgs();
                        var data3 = new PluginProperty
                        {
                            Name = item.Name,
                            Value = propInfo.GetValue(data),
                            OwnerUid = Uid
                        };

                        arg.UpdatedProperties.Add(data3);
                    }
                }

                // Raised even when nothing matched, in which case UpdatedProperties is empty.
                NotifyPropertyChanged(arg);
            }
        }

        /// <summary>
        /// Wraps one message, tagged with this Uid, in MessageEventArgs and raises it through
        /// NotifyMessageEvent.
        /// </summary>
        private void SetStatus(string status, EMessageType type)
        {
            MessageEventArgs args = new MessageEventArgs(Uid);
            args.Messages.Add(new Message(status, type));
            NotifyMessageEvent(args);
            return;
        }

        private void ExportNcfView_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs only while the view model reports no link; once LinkStatus is true, loading the
            // view does nothing.
            if (_exportNcfView.ViewModel.LinkStatus == false)
            {
                SendLinkStatusCheckRequest();

                // Which of the two messages is posted depends on the Uid containing the main-node
                // marker string and on _entryFlag still being false.
                if (Uid.Contains(constantStrings.TranceiverMainNode) && _entryFlag == false)
                {
                    SetStatus(constantStrings.ExportNCFLinkStatusSuccessMessage, EMessageType.MsgErrorType);
                }
                else
                {
                    SetStatus(constantStrings.exportNCFLinkStatusErrorMessage, EMessageType.MsgErrorType);
                }
            }
        }

        public override void ReceiveIntraPluginMessage(IntraPluginMessageEventArgs IntraArgs)
        {
            object data;
            // A null value converts to false, while a value Convert.ToBoolean cannot handle
            // throws.
            if (IntraArgs.Messages.Any(x => x.Key == constantStrings.Message) && IntraArgs.Messages.TryGetValue(constantStrings.Message, out data))
            {
                _entryFlag = Convert.ToBoolean(data);
            }
        }

        private void SendLinkStatusCheckRequest()
        {
            // A single entry whose key is the same one ReceiveIntraPluginMessage reads to set
            // _entryFlag, with the value true.
            IntraPluginMessageEventArgs args = new IntraPluginMessageEventArgs(new Dictionary<string, object>
            {
                { constantStrings.Message, true }
            });
            NotifyIntraPlugInMessage(args);
        }
    }
}
