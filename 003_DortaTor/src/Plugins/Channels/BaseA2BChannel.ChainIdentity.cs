using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;

namespace DortaTor.Plugins.Channels
{
    /// <summary>
    /// The channel as one chain of a multi-main network: asked by the network plug-in for the chain
    /// ids (EEPROMChainIdSend), it answers with its name (A2bCoreIdResponse) and hands on its SDK
    /// client (A2bSubordinateCoreNumberResponse), which the network joins to its global client.
    /// </summary>
    public abstract partial class BaseA2BChannel : BaseChannel
    {
        private const string MsgChainIdSend = "EEPROMChainIdSend";
        private const string MsgCoreIdResponse = "A2bCoreIdResponse";
        private const string MsgSubordinateCoreNumberResponse = "A2bSubordinateCoreNumberResponse";
        private const string KeyChainName = "EEPROMChainName";
        private const string KeyToSubordinateNumber = "A2bToSubordinateNumber";

        /// <summary>The chain's name (the channel's Uid) first, then its SDK client, in one batch.</summary>
        private void SendChainIdentity()
        {
            var args = new InterPlugInMessageEventArgs();
            var coreId = new InterPlugInMessage { Name = MsgCoreIdResponse, Direction = EInterPlugInMessageDirection.Send };
            coreId.MessageInfo.Add(KeyChainName, Uid);
            args.Messages.Add(coreId);
            var chain = new InterPlugInMessage { Name = MsgSubordinateCoreNumberResponse, Direction = EInterPlugInMessageDirection.Send };
            chain.MessageInfo.Add(KeyChainName, Uid);
            chain.MessageInfo.Add(KeyToSubordinateNumber, sdkCommunicator.SdkClient);
            args.Messages.Add(chain);
            NotifyInterPlugInMessage(args);
        }
    }
}
