/*
 * Builds and fills InterPlugInMessageEventArgs, an envelope that holds a sender id and a list of
 * messages. Each message has a name and a direction, and its MessageInfo holds key-value data. Two
 * overloads start a new envelope with one message, taken either from a plugin property's value or
 * from another message's name and data under a new direction. Two more methods add to an existing
 * envelope: one always appends a new message, and the other merges into the first message with the
 * same name and direction.
 */
using System;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;

namespace DortaTor.SSPlus.A2BPluginExtensions
{
    public static class InterPluginMessageExtensions
    {
        public static InterPlugInMessageEventArgs ToInterPluginMessageEventArgs(this PluginProperty sourcePluginProperty, string senderUid,
            string name, EInterPlugInMessageDirection messageDirection)
        {
            InterPlugInMessageEventArgs interPlugInMessageEventArgs = new InterPlugInMessageEventArgs();
            var newInterPluginMessage = new InterPlugInMessage { Name = name, Direction = messageDirection };
            // The data key is the message name, not the property's own Name. For example, name
            // "Gain" with property value 3 gives the single entry Gain=3.
            newInterPluginMessage.MessageInfo.Add(name, sourcePluginProperty.Value);
            interPlugInMessageEventArgs.SenderUid = senderUid;
            interPlugInMessageEventArgs.Messages.Add(newInterPluginMessage);

            return interPlugInMessageEventArgs;
        }

        public static InterPlugInMessageEventArgs ToInterPluginMessageEventArgs(this InterPlugInMessage sourceMessage, string senderUid, EInterPlugInMessageDirection messageDirection)
        {
            InterPlugInMessageEventArgs interPlugInMessageEventArgs = new InterPlugInMessageEventArgs();
            var newInterPluginMessage = new InterPlugInMessage { Name = sourceMessage.Name, Direction = messageDirection };
            // CopyTo clears the new message's MessageInfo and then adds each source entry, so the
            // copy holds the same entries with the same value objects.
            sourceMessage.MessageInfo.CopyTo(newInterPluginMessage.MessageInfo);
            interPlugInMessageEventArgs.SenderUid = senderUid;
            interPlugInMessageEventArgs.Messages.Add(newInterPluginMessage);

            return interPlugInMessageEventArgs;
        }

        public static void AddInterPluginMessage(this InterPlugInMessageEventArgs sourceInterPluginMessageEventArgs, string name,
            EInterPlugInMessageDirection messageDirection, string messageKey, object messageValue)
        {
            // A null envelope is silently ignored. The new message is appended even when one with
            // the same name and direction already exists.
            if (sourceInterPluginMessageEventArgs != null)
            {
                var newInterPluginMessage = new InterPlugInMessage { Name = name, Direction = messageDirection };
                newInterPluginMessage.MessageInfo.Add(messageKey, messageValue);
                sourceInterPluginMessageEventArgs.Messages.Add(newInterPluginMessage);
            }
        }

        public static void AddToInterPluginMessageByNameAndDirection(this InterPlugInMessageEventArgs sourceInterPluginMessageEventArgs,
         string name, EInterPlugInMessageDirection messageDirection, string messageInfoKey, object messageInfoValue)
        {
            if (sourceInterPluginMessageEventArgs != null)
            {
                InterPlugInMessage interplugInMessage = new InterPlugInMessage();
                bool found = false;
                foreach (InterPlugInMessage message in sourceInterPluginMessageEventArgs.Messages)
                {
                    // The name comparison is ordinal and case-sensitive. The first match wins, and
                    // later messages with the same name and direction are never changed.
                    if (message.Name == name && message.Direction == messageDirection)
                    {
                        found = true;
                        interplugInMessage = message;
                        break;
                    }
                }

                // When nothing matches, the message created above is named, given the entry and
                // appended, so each call adds at most one message.
                if (found)
                {
                    interplugInMessage.MessageInfo.Add(messageInfoKey, messageInfoValue);
                }
                else
                {
                    interplugInMessage.Name = name;
                    interplugInMessage.Direction = messageDirection;
                    interplugInMessage.MessageInfo.Add(messageInfoKey, messageInfoValue);
                    sourceInterPluginMessageEventArgs.Messages.Add(interplugInMessage);
                }
            }
        }
    }
}
