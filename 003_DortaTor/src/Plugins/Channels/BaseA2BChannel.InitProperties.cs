/*
 * Builds the starting set of plugin properties for an A2B channel and offers two checks against
 * the sender table in hwComm.SenderIds. AddInitProperties appends 29 PluginProperty entries to
 * args.NewProperties. Each entry is owned by this channel's Uid and takes its name from
 * Strings.YViEh3bsYD. Its first value comes from networkFromHost(), defaultStream, MainTunnel,
 * TunnelInt, hwComm.SenderIds or a literal. Seven of those names are also appended to the
 * modeEditPropsList field, which outlives the call. IsExternalSenderAvailable and ContainsSenderId
 * read hwComm.SenderIds when they are called, so their answers follow whatever that table holds at
 * that moment.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.Channels.A2BChannelInternals;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using RestSharp.Deserializers;
using System;
using System.Collections.Generic;
using System.Linq;
using Strings = TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY;

namespace DortaTor.Plugins.Channels
{
    /// <summary>
    /// Base A2B channel
    /// </summary>
    /// <seealso cref="DortaTor.TypeDefinitions.Plugins.BaseChannel" />
    public abstract partial class BaseA2BChannel : BaseChannel
    {
        #region Private Methods

        /// <summary>
        /// Adds all init properties.
        /// </summary>
        /// <param name="args">The <see cref="PluginPropertyChangedEventArgs"/> instance containing the event data.</param>
        private void AddInitProperties(ref PluginPropertyChangedEventArgs args)
        {
            // The first entry takes its value from a call to networkFromHost(). Four later entries
            // also call it, and each one stores the result of its own call.
            args.NewProperties.Add(new PluginProperty()
            {
                Name = Strings.YViEh3bsYD(13582),
                OwnerUid = Uid,
                Value = networkFromHost(),
                PropertyType = EPluginPropertyType.Byte,
                PropertyUsage = EPropertyUsage.NoUi
            });
            // This entry and the next five all start from defaultStream. All of them are hidden
            // with NoUi except the fourth, which is marked ReadOnly instead.
            args.NewProperties.Add(new PluginProperty()
            {
                Name = Strings.YViEh3bsYD(13612),
                OwnerUid = Uid,
                Value = defaultStream,
                PropertyType = EPluginPropertyType.Byte,
                PropertyUsage = EPropertyUsage.NoUi
            });
            args.NewProperties.Add(new PluginProperty()
            {
                Name = Strings.YViEh3bsYD(13634),
                OwnerUid = Uid,
                Value = defaultStream,
                PropertyType = EPluginPropertyType.Byte,
                PropertyUsage = EPropertyUsage.NoUi
            });
            args.NewProperties.Add(new PluginProperty()
            {
                Name = Strings.YViEh3bsYD(13662),
                OwnerUid = Uid,
                Value = defaultStream,
                PropertyType = EPluginPropertyType.Byte,
                PropertyUsage = EPropertyUsage.NoUi
            });
            // Marked ReadOnly rather than NoUi. It is the first of only three ReadOnly entries
            // this method adds; the other two come at the very end.
            args.NewProperties.Add(new PluginProperty()
            {
                Name = Strings.YViEh3bsYD(13686),
                OwnerUid = Uid,
                Value = defaultStream,
                PropertyType = EPluginPropertyType.Byte,
                PropertyUsage = EPropertyUsage.ReadOnly
            });
            args.NewProperties.Add(new PluginProperty()
            {
                Name = Strings.YViEh3bsYD(13716),
                OwnerUid = Uid,
                Value = defaultStream,
                PropertyType = EPluginPropertyType.Byte,
                PropertyUsage = EPropertyUsage.NoUi
            });
            args.NewProperties.Add(new PluginProperty()
            {
                Name = Strings.YViEh3bsYD(13732),
                OwnerUid = Uid,
                Value = defaultStream,
                PropertyType = EPluginPropertyType.Byte,
                PropertyUsage = EPropertyUsage.NoUi
            });
            // This property and the next start as an empty string rather than the defaultStream value
            // used just above.
            args.NewProperties.Add(new PluginProperty()
            {
                Name = Strings.YViEh3bsYD(13752),
                OwnerUid = Uid,
                Value = string.Empty,
                PropertyType = EPluginPropertyType.Byte,
                PropertyUsage = EPropertyUsage.NoUi
            });
            // This is the second of the two empty-string entries. From here the values go back to
            // networkFromHost(), apart from the sender table next.
            args.NewProperties.Add(new PluginProperty()
            {
                Name = Strings.YViEh3bsYD(13780),
                OwnerUid = Uid,
                Value = string.Empty,
                PropertyType = EPluginPropertyType.Byte,
                PropertyUsage = EPropertyUsage.NoUi
            });
            args.NewProperties.Add(new PluginProperty()
            {
                Name = Strings.YViEh3bsYD(13808),
                OwnerUid = Uid,
                Value = networkFromHost(),
                PropertyType = EPluginPropertyType.Byte,
                PropertyUsage = EPropertyUsage.NoUi
            });
            // Holds whatever hwComm.SenderIds returns at this point, which is the same source both
            // helper methods below read. Unlike the later table-based checks, it is read here only
            // once, when the properties are built.
            args.NewProperties.Add(new PluginProperty()
            {
                Name = Strings.YViEh3bsYD(12296),
                OwnerUid = Uid,
                Value = hwComm.SenderIds,  // Dictionary<int, string> Key: streamer id, value: Sender Name
                PropertyType = EPluginPropertyType.Byte,
                PropertyUsage = EPropertyUsage.NoUi
            });
            // This entry and the two after it again get their own networkFromHost() call. That
            // makes five such calls in this method.
            args.NewProperties.Add(new PluginProperty()
            {
                Name = Strings.YViEh3bsYD(9606),
                OwnerUid = Uid,
                Value = networkFromHost(),
                PropertyType = EPluginPropertyType.Byte,
                PropertyUsage = EPropertyUsage.NoUi
            });
            args.NewProperties.Add(new PluginProperty()
            {
                Name = Strings.YViEh3bsYD(13852),
                OwnerUid = Uid,
                Value = networkFromHost(),
                PropertyType = EPluginPropertyType.Byte,
                PropertyUsage = EPropertyUsage.NoUi
            });
            args.NewProperties.Add(new PluginProperty()
            {
                Name = Strings.YViEh3bsYD(13894),
                OwnerUid = Uid,
                Value = networkFromHost(),
                PropertyType = EPluginPropertyType.Byte,
                PropertyUsage = EPropertyUsage.NoUi
            });
            // Starts at zero, while the surrounding properties start from networkFromHost() or a bool.
            args.NewProperties.Add(new PluginProperty()
            {
                Name = Strings.YViEh3bsYD(13932),
                OwnerUid = Uid,
                Value = 0,
                PropertyType = EPluginPropertyType.Byte,
                PropertyUsage = EPropertyUsage.NoUi
            });
            // This is the only entry seeded with true. The four that follow start from false.
            args.NewProperties.Add(new PluginProperty()
            {
                Name = Strings.YViEh3bsYD(9638),
                OwnerUid = Uid,
                Value = true,
                PropertyType = EPluginPropertyType.Byte,
                PropertyUsage = EPropertyUsage.NoUi
            });
            // This entry and the next are the only ones that combine Dynamic with NoUi. Every
            // other entry carries a single usage flag.
            args.NewProperties.Add(new PluginProperty()
            {
                Name = Strings.YViEh3bsYD(5742),
                OwnerUid = Uid,
                Value = false,
                PropertyType = EPluginPropertyType.Byte,
                PropertyUsage = EPropertyUsage.Dynamic | EPropertyUsage.NoUi
            });
            args.NewProperties.Add(new PluginProperty()
            {
                Name = Strings.YViEh3bsYD(13962),
                OwnerUid = Uid,
                Value = false,
                PropertyType = EPluginPropertyType.Byte,
                PropertyUsage = EPropertyUsage.Dynamic | EPropertyUsage.NoUi
            });
            // This entry and the next start false with plain NoUi, and neither name is recorded in
            // modeEditPropsList.
            args.NewProperties.Add(new PluginProperty()
            {
                Name = Strings.YViEh3bsYD(13986),
                OwnerUid = Uid,
                Value = false,
                PropertyType = EPluginPropertyType.Byte,
                PropertyUsage = EPropertyUsage.NoUi
            });
            args.NewProperties.Add(new PluginProperty()
            {
                Name = Strings.YViEh3bsYD(14006),
                OwnerUid = Uid,
                Value = false,
                PropertyType = EPluginPropertyType.Byte,
                PropertyUsage = EPropertyUsage.NoUi
            });
            // MainTunnel seeds this entry and the next two. It is the first entry whose name is
            // then copied into modeEditPropsList.
            args.NewProperties.Add(new PluginProperty()
            {
                Name = Strings.YViEh3bsYD(14040),
                OwnerUid = Uid,
                Value = MainTunnel,
                PropertyType = EPluginPropertyType.Byte,
                PropertyUsage = EPropertyUsage.NoUi
            });
            // Right after each of the following properties is added, its name is recorded in
            // modeEditPropsList. Only the properties paired with such an Add call are recorded.
            this.modeEditPropsList.Add(Strings.YViEh3bsYD(14040));
            args.NewProperties.Add(new PluginProperty()
            {
                Name = Strings.YViEh3bsYD(14062),
                OwnerUid = Uid,
                Value = MainTunnel,
                PropertyType = EPluginPropertyType.Byte,
                PropertyUsage = EPropertyUsage.NoUi
            });
            this.modeEditPropsList.Add(Strings.YViEh3bsYD(14062));
            args.NewProperties.Add(new PluginProperty()
            {
                Name = Strings.YViEh3bsYD(14086),
                OwnerUid = Uid,
                Value = MainTunnel,
                PropertyType = EPluginPropertyType.Byte,
                PropertyUsage = EPropertyUsage.NoUi
            });
            this.modeEditPropsList.Add(Strings.YViEh3bsYD(14086));
            // This is the only recorded entry that starts from a literal (false) instead of
            // MainTunnel or TunnelInt.
            args.NewProperties.Add(new PluginProperty()
            {
                Name = Strings.YViEh3bsYD(14114),
                OwnerUid = Uid,
                Value = false,
                PropertyType = EPluginPropertyType.Byte,
                PropertyUsage = EPropertyUsage.NoUi
            });
            this.modeEditPropsList.Add(Strings.YViEh3bsYD(14114));
            // TunnelInt seeds this entry and the next two. The names of all three end up in
            // modeEditPropsList.
            args.NewProperties.Add(new PluginProperty()
            {
                Name = Strings.YViEh3bsYD(14140),
                OwnerUid = Uid,
                Value = TunnelInt,
                PropertyType = EPluginPropertyType.Byte,
                PropertyUsage = EPropertyUsage.NoUi
            });
            this.modeEditPropsList.Add(Strings.YViEh3bsYD(14140));
            args.NewProperties.Add(new PluginProperty()
            {
                Name = Strings.YViEh3bsYD(14172),
                OwnerUid = Uid,
                Value = TunnelInt,
                PropertyType = EPluginPropertyType.Byte,
                PropertyUsage = EPropertyUsage.NoUi
            });
            this.modeEditPropsList.Add(Strings.YViEh3bsYD(14172));
            // This name is recorded at the end of the method, after the two ReadOnly entries below
            // have been added. So modeEditPropsList still receives it, just not right after its
            // own Add.
            args.NewProperties.Add(new PluginProperty()
            {
                Name = Strings.YViEh3bsYD(14224),
                OwnerUid = Uid,
                Value = TunnelInt,
                PropertyType = EPluginPropertyType.Byte,
                PropertyUsage = EPropertyUsage.NoUi
            });
            // This entry and the next start at 0 and are ReadOnly, and neither name goes into
            // modeEditPropsList. They are the last properties added.
            args.NewProperties.Add(new PluginProperty()
            {
                Name = Strings.YViEh3bsYD(14262),
                OwnerUid = Uid,
                Value = 0,
                PropertyType = EPluginPropertyType.Byte,
                PropertyUsage = EPropertyUsage.ReadOnly
            });
            args.NewProperties.Add(new PluginProperty()
            {
                Name = Strings.YViEh3bsYD(14294),
                OwnerUid = Uid,
                Value = 0,
                PropertyType = EPluginPropertyType.Byte,
                PropertyUsage = EPropertyUsage.ReadOnly
            });
            // This completes the seven recorded names. Nothing in this method clears
            // modeEditPropsList, so every call appends all seven again, even if they are already
            // present.
            this.modeEditPropsList.Add(Strings.YViEh3bsYD(14224));
        }
        /// <summary>
        /// check when external sender available, dictionary has senderName and streamerId
        /// </summary>
        /// <param name="stream">The stream.</param>
        private bool IsExternalSenderAvailable(ADI_A2B_STREAM stream)
        {
            // Sender table size must be at least the stream's source node ID plus 2. Example: with
            // 3 entries, node ID 1 gives 3 <= 3 and returns true, while node ID 2 gives 4 <= 3 and
            // returns false. Count() comes from System.Linq and counts the table's entries.
            return (stream.StreamSourceNodeID + 2) <= hwComm.SenderIds.Count();
        }

        /// <summary>
        /// Reports whether any key of hwComm.SenderIds also appears in ids. The result is false
        /// when either collection is empty.
        /// </summary>
        private bool ContainsSenderId(List<int> ids)
        {
            // Stays false unless the loop finds a match. So an empty sender table returns false
            // without ids ever being read.
            bool found = false;
            // Each key is checked against ids with List.Contains, a linear search. The total cost
            // grows with the number of keys times the length of ids.
            foreach (var item in hwComm.SenderIds.Keys)
            {
                // If ids is null, this throws as soon as the table has at least one key. With an
                // empty table it is never reached.
                if (ids.Contains(item))
                {
                    found = true;
                    // Stops at the first shared key, because one match is enough to decide the
                    // answer.
                    break;
                }
            }
            // Example: keys {1, 4} and ids [4, 7] match on 4 and return true. With ids [2, 3] no
            // key matches, so the result is false.
            return found;
        }
        #endregion
    }
}
