// Stand-in for the host program: the optional interfaces a plug-in implements to hear from the host or
// to send it output messages.
using System;
using DortaTor.TypeDefinitions.Events;

namespace DortaTor.TypeDefinitions.Plugins
{
    public interface INotifyPlugin
    {
        AdiError Notify(NotifyPluginEventArgs args);
    }

    public interface IOutputMessageEventSource
    {
        event EventHandler<MessageEventArgs> OutputMessagesEvent;
    }
}
