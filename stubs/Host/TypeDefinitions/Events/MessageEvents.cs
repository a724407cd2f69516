// Stand-in for the host program: the messages it carries between plug-ins (inter), between a plug-in and
// its own controls (intra), and from plug-ins to its output window and application.
using System;
using System.Collections.Generic;
using DortaTor.TypeDefinitions.Plugins;

namespace DortaTor.TypeDefinitions.Events
{
    public class InterPlugInMessage
    {
        public string Name { get; set; }

        public EInterPlugInMessageDirection Direction { get; set; }

        // Receivers cast this to Dictionary<string, object>, so it is always one.
        public IDictionary<string, object> MessageInfo { get; set; } = new Dictionary<string, object>();
    }

    public class InterPlugInMessageEventArgs : EventArgs
    {
        public List<InterPlugInMessage> Messages { get; set; } = new List<InterPlugInMessage>();

        public string SenderUid { get; set; }
    }

    public class IntraPluginMessageEventArgs : EventArgs
    {
        public IntraPluginMessageEventArgs(string key, object value)
        {
            Messages = new Dictionary<string, object> { { key, value } };
        }

        public IntraPluginMessageEventArgs(IDictionary<string, object> messages)
        {
            Messages = messages ?? new Dictionary<string, object>();
        }

        public IDictionary<string, object> Messages { get; set; }
    }

    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(string source)
        {
            Source = source;
        }

        public string Source { get; set; }

        public ICollection<Message> Messages { get; set; } = new List<Message>();
    }

    public class NotifyPluginEventArgs : EventArgs
    {
        public bool IsApplicationOperation { get; set; }

        public EApplicationOperation Operation { get; set; }
    }

    public class ApplicationEventArgs : EventArgs
    {
        public ApplicationEventArgs(EApplicationEventType eventType, object payload)
        {
            EventType = eventType;
            Payload = payload;
        }

        public EApplicationEventType EventType { get; set; }

        public object Payload { get; set; }
    }

    public class NetworkScanEventArgs : EventArgs
    {
        public bool LinkStatus { get; set; }

        public List<string> OrderedDeviceList { get; set; } = new List<string>();

        public Dictionary<string, Dictionary<string, Type>> PlatformChildrenList { get; set; } = new Dictionary<string, Dictionary<string, Type>>();
    }
}
