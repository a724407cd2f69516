using System;
using System.Collections.Generic;
using DortaTor.A2bSdk.Api;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.TypeDefinitions.Plugins.A2BAInternals;
using Newtonsoft.Json;

namespace DortaTor.Plugins.Transceivers.A2BTransceivers
{
    public abstract partial class BaseA2BTransceiver : BaseTransceiver, IYesNoPopupEventSource
    {
        /// <summary>
        /// Creates the node's state and its channels to the SDK, the analyzer UI and the views. The
        /// SDK and UI channels stay closed until the channel hands on a client and the link is done;
        /// register access goes through the SDK channel until told otherwise.
        /// </summary>
        protected BaseA2BTransceiver()
        {
            RegisterPairs = new List<RegAddrValPair>();
            TabInfo = new AssignTabInfo();
            PendingRegisterPair = new RegAddrValPair(0, 0);
            jsonSettings = new JsonSerializerSettings();
            linkStatus = new NodeLinkStatus();
            discoveryStatus = new NodeDiscoveryStatus();
            exportPolicy = new A2bNodeExportPolicy();
            sdkCommunicator = new NodeSDKCommunicator();
            uiCommunicator = new NodeUICommunicator();
            nodeComm = sdkCommunicator;
            _viewModelComm = new VMCommunicator(NotifyPropertyChanged, ProcessVMEvents);
        }

        /// <summary>
        /// The views have loaded the SDK: they get the node's current property, link and discovery
        /// status.
        /// </summary>
        private void InitializeControlOnSdkLoaded()
        {
            _viewModelComm.Uid = Uid;
            _viewModelComm.SendNodePropertyToVM(_propOperator.NodeProperty);
            _viewModelComm.SendLinkStatusToVM(LinkStatus);
            _viewModelComm.SendNodeDiscoveryStatusToVM(Status);
        }

        /// <summary>
        /// A view asks for the node: it gets the node's current property.
        /// </summary>
        private void HandleNodeRequest()
        {
            _viewModelComm.Uid = Uid;
            _viewModelComm.SendNodePropertyToVM(_propOperator.NodeProperty);
        }

        /// <summary>
        /// The node at the given address has no version yet: its version register (0x18) is read
        /// through the SDK, and the version is kept as major.minor ("2.1" for 0x21). Nothing is read
        /// while the SDK channel is closed.
        /// </summary>
        private void HandleDownLoadFlashVersion(string address)
        {
            if (SdkComm != null && SdkComm.ReadReg(0x18, out int version))
            {
                var ver = version.ToString("x2");
                _propOperator.Policy.sVersionNum = ver.Substring(0, 1) + "." + ver.Substring(1);
            }
        }

        /// <summary>
        /// Resets the node as a main or a sub node: the value names the node type (its name or its
        /// number, as nodeType holds it).
        /// </summary>
        private void SetMasterORSlave(string value)
        {
            nodeType = value;
            if (Enum.TryParse(value, out ADI_A2B_NODE_TYPE type))
            {
                _propOperator._type = type;
            }
        }
    }
}
