/*
 * Connects link-model changes and cross-plugin messages to this channel's refresh, and maps BERT
 * settings in both directions between plugin properties and the SDK communicator. When a link
 * changes, HandleLinkModelUpdates takes the bracketed part of each pin name with
 * GetBracketedPinName and sends it to other plugins as an inbound TakeUpdate message. When a
 * message arrives, HandleIPMs refreshes this channel only if the message is addressed to it.
 * AddBertCalProperties publishes the BERT properties with their starting values.
 * UpdateBertProperty later applies each change of those properties to the SDK, either by rewriting
 * the stored BERT settings or by starting an action.
 */
using Newtonsoft.Json;
using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.Channels.A2BChannelInternals;
using DortaTor.TypeDefinitions.Dom.SsprjDom;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace DortaTor.Plugins.Channels
{
    public abstract partial class BaseA2BChannel : BaseChannel
    {
        #region Event Handlers

        /// <summary>
        /// Sends one notification that holds two messages, first for the source pin and then for
        /// the target pin, so receivers see both ends of the link in a single event.
        /// </summary>
        private void HandleLinkModelUpdates(ILinkModel linkModel)
        {

            // A null model sends nothing, so no empty notification is raised.
            if (linkModel == null) { return; }

            // The list keeps the order source then target, and that order carries into the message
            // list.
            List<string> pins = new List<string>();

            // A pin name with no bracketed part gives an empty string here, which the loop below
            // reports as "Add Attempt".
            pins.Add(GetBracketedPinName(linkModel.SourcePinName));

            pins.Add(GetBracketedPinName(linkModel.TargetPinName));

            // One event args object collects the messages from every pass of the loop, so
            // NotifyInterPlugInMessage is called once, not once per pin.
            var e = new InterPlugInMessageEventArgs();

            // Each message gets its own instance, so its MessageInfo entries stay separate from
            // the other pin's.
            foreach (var pin in pins)
            {
                var ipm = new InterPlugInMessage()
                {
                    Name = Consts.TakeUpdate,
                    Direction = EInterPlugInMessageDirection.IN,
                };
                // An empty name means the link end had no bracketed pin, for example when a link
                // is still being added, so the fixed text "Add Attempt" is sent instead of a
                // blank.
                if (string.IsNullOrEmpty(pin))
                {
                    ipm.MessageInfo.Add("change", "Add Attempt");
                }
                else
                {
                    ipm.MessageInfo.Add("change", pin);
                }
                // Uid marks this channel as the sender. HandleIPMs on a receiving channel compares
                // the "change" entry, not this entry, to its own Uid.
                ipm.MessageInfo.Add("UID", Uid);
                e.Messages.Add(ipm);
            }
                // The event is raised even when both pins were empty, in which case it carries two
                // "Add Attempt" messages.
                NotifyInterPlugInMessage(e);

        }

        /// <summary>
        /// Returns the text between the first "[" and the last "]" of the name, or an empty string
        /// when there is no match. Because ".*" is greedy, "Tx[1]Rx[2]" gives "1]Rx[2", and "Pin[]"
        /// gives an empty string.
        /// </summary>
        private static string GetBracketedPinName(string sourcePinName)
        {
            string pinOfNote = string.Empty;
            // The pattern is built on every call, and the closing "]" needs no escape outside a
            // character class.
            var pinNamRegex = new Regex(@"\[(.*)]");
            Match match = pinNamRegex.Match(sourcePinName);
            // Group 1 is the captured text inside the brackets. Group 0 would include the brackets
            // themselves.
            if (match.Success)
            {
                pinOfNote = match.Groups[1].Value;
            }
            return pinOfNote;
        }
        /// <summary>
        /// Refreshes links and devices only for messages whose "change" entry is this channel's Uid
        /// or the word "All". Any other value, or a message without that key, is ignored.
        /// </summary>
        private void HandleIPMs(InterPlugInMessage ipm)
        {
            // The value is compared as a string through ToString, so a boxed non-string value that
            // formats to the Uid also matches.
            if (ipm.MessageInfo.TryGetValue("change", out object infor) && (infor.ToString() == this.Uid || infor.ToString() == "All"))
            {
                // The false argument is passed on every refresh this handler starts.
                LinksUpdatedOrDevicesnew(false);
            }

        }

        /// <summary>
        /// Appends the BERT properties with their starting values to the caller's event args. Every
        /// entry is owned by this channel's Uid and marked EPropertyUsage.Other. The names must
        /// match the case labels in UpdateBertProperty for a later change to reach the SDK.
        /// A2bBertCustomMode, A2bBertSenderIds, A2bBertPrbsAutoReset and A2bBertGetResult have no
        /// case there, so changes to them do nothing in that method.
        /// </summary>
        public void AddBertCalProperties(ref PluginPropertyChangedEventArgs args)
        {
            // Starts as false, and it is the first entry added to NewProperties.
            args.NewProperties.Add(new PluginProperty() 
            { 
                Name = "A2bBertCustomMode",
                OwnerUid = Uid,
                Value = false,
                PropertyType = EPluginPropertyType.BOOL,
                PropertyUsage = EPropertyUsage.Other
            });

            // Unlike the other entries, the value is read from hwComm when this method runs, not
            // set to a constant.
            args.NewProperties.Add(new PluginProperty()
            {
                Name = "A2bBertSenderIds",
                OwnerUid = Uid,
                Value = hwComm.SenderIds,
                PropertyType = EPluginPropertyType.BOOL,
                PropertyUsage = EPropertyUsage.Other
            });

            // True here matches PRBS mode, because UpdateBertProperty maps true to
            // ADI_A2B_BERT_MODE.PRBS and false to AUDIO.
            args.NewProperties.Add(new PluginProperty()
            {
                Name = "BertCalcRdoPseudoRandom",
                OwnerUid = Uid,
                Value = true,
                PropertyType = EPluginPropertyType.BOOL,
                PropertyUsage = EPropertyUsage.Other
            });

            args.NewProperties.Add(new PluginProperty()
            {
                Name = "A2bBertPrbsAutoReset",
                OwnerUid = Uid,
                Value = false,
                PropertyType = EPluginPropertyType.BOOL,
                PropertyUsage = EPropertyUsage.Other
            });

            args.NewProperties.Add(new PluginProperty()
            {
                Name = "BertCalcEnablePrbsNodetoNodeChecking",
                OwnerUid = Uid,
                Value = true,
                PropertyType = EPluginPropertyType.BOOL,
                PropertyUsage = EPropertyUsage.Other
            });

            args.NewProperties.Add(new PluginProperty()
            {
                Name = "BertCalcEnableDCRCERR",
                OwnerUid = Uid,
                Value = false,
                PropertyType = EPluginPropertyType.BOOL,
                PropertyUsage = EPropertyUsage.Other
            });

            args.NewProperties.Add(new PluginProperty()
            {
                Name = "BertCalcEnableICRCERR",
                OwnerUid = Uid,
                Value = false,
                PropertyType = EPluginPropertyType.BOOL,
                PropertyUsage = EPropertyUsage.Other
            });

            args.NewProperties.Add(new PluginProperty()
            {
                Name = "BertCalcEnableDDERR",
                OwnerUid = Uid,
                Value = false,
                PropertyType = EPluginPropertyType.BOOL,
                PropertyUsage = EPropertyUsage.Other
            });

            args.NewProperties.Add(new PluginProperty()
            {
                Name = "BertCalcEnableDPERR",
                OwnerUid = Uid,
                Value = false,
                PropertyType = EPluginPropertyType.BOOL,
                PropertyUsage = EPropertyUsage.Other
            });

            args.NewProperties.Add(new PluginProperty()
            {
                Name = "BertCalcEnableAutoReset",
                OwnerUid = Uid,
                Value = false,
                PropertyType = EPluginPropertyType.BOOL,
                PropertyUsage = EPropertyUsage.Other
            });

            // The value is the integer 0, which UpdateBertProperty reads with Convert.ToInt32 into
            // AutoResetInterval.
            args.NewProperties.Add(new PluginProperty()
            {
                Name = "BertCalcAutoResetInterval",
                OwnerUid = Uid,
                Value = 0,
                PropertyType = EPluginPropertyType.BOOL,
                PropertyUsage = EPropertyUsage.Other
            });

            args.NewProperties.Add(new PluginProperty()
            {
                Name = "BertCalcEnableShowErrorDiff",
                OwnerUid = Uid,
                Value = false,
                PropertyType = EPluginPropertyType.BOOL,
                PropertyUsage = EPropertyUsage.Other
            });

            args.NewProperties.Add(new PluginProperty()
            {
                Name = "BertCalcAutoGenerateBusErrors",
                OwnerUid = Uid,
                Value = false,
                PropertyType = EPluginPropertyType.BOOL,
                PropertyUsage = EPropertyUsage.Other
            });

            // Starts at 1, which UpdateBertProperty reads with Convert.ToInt32 into
            // AutoTriggerInterval.
            args.NewProperties.Add(new PluginProperty()
            {
                Name = "BertCalcTriggerTimeInterval",
                OwnerUid = Uid,
                Value = 1,
                PropertyType = EPluginPropertyType.BOOL,
                PropertyUsage = EPropertyUsage.Other
            });

            // The view counts nodes from 1, and UpdateBertProperty subtracts one before storing,
            // so a value of 3 selects SDK node index 2.
            args.NewProperties.Add(new PluginProperty()
            {
                Name = "BertCalcGenErrSelNode",
                OwnerUid = Uid,
                Value = 0,
                PropertyType = EPluginPropertyType.BOOL,
                PropertyUsage = EPropertyUsage.Other
            });

            args.NewProperties.Add(new PluginProperty()
            {
                Name = "BertCalcGenDCRCERR",
                OwnerUid = Uid,
                Value = false,
                PropertyType = EPluginPropertyType.BOOL,
                PropertyUsage = EPropertyUsage.Other
            });

            args.NewProperties.Add(new PluginProperty()
            {
                Name = "BertCalcGenICRCERR",
                OwnerUid = Uid,
                Value = false,
                PropertyType = EPluginPropertyType.BOOL,
                PropertyUsage = EPropertyUsage.Other
            });

            args.NewProperties.Add(new PluginProperty()
            {
                Name = "BertCalcGenDDERR",
                OwnerUid = Uid,
                Value = false,
                PropertyType = EPluginPropertyType.BOOL,
                PropertyUsage = EPropertyUsage.Other
            });

            args.NewProperties.Add(new PluginProperty()
            {
                Name = "BertCalcGenDPERR",
                OwnerUid = Uid,
                Value = false,
                PropertyType = EPluginPropertyType.BOOL,
                PropertyUsage = EPropertyUsage.Other
            });

            // The view's Generate button: a true value generates the errors chosen above once.
            args.NewProperties.Add(new PluginProperty()
            {
                Name = "BertCalcGenerateError",
                OwnerUid = Uid,
                Value = false,
                PropertyType = EPluginPropertyType.BOOL,
                PropertyUsage = EPropertyUsage.Other
            });

            args.NewProperties.Add(new PluginProperty()
            {
                Name = "BertCalcStart",
                OwnerUid = Uid,
                Value = false,
                PropertyType = EPluginPropertyType.BOOL,
                PropertyUsage = EPropertyUsage.Other
            });

            args.NewProperties.Add(new PluginProperty()
            {
                Name = "BertCalcRun",
                OwnerUid = Uid,
                Value = false,
                PropertyType = EPluginPropertyType.BOOL,
                PropertyUsage = EPropertyUsage.Other
            });

            args.NewProperties.Add(new PluginProperty()
            {
                Name = "A2bBertClear",
                OwnerUid = Uid,
                Value = false,
                PropertyType = EPluginPropertyType.BOOL,
                PropertyUsage = EPropertyUsage.Other
            });

            // This is the only entry that starts with a null value instead of a bool or an
            // integer.
            args.NewProperties.Add(new PluginProperty()
            {
                Name = "A2bBertGetResult",
                OwnerUid = Uid,
                Value = null,
                PropertyType = EPluginPropertyType.BOOL,
                PropertyUsage = EPropertyUsage.Other
            });
        }

        /// <inheritdoc />
        public void UpdateBertProperty(string propName, object propVal)
        {
            // Setting properties use read-modify-write: the current A2bBertProp is fetched, one
            // field is changed, and the whole object is written back, so the other settings keep
            // their stored values. If the SDK returns null settings, that case stops without
            // writing. Action properties act only on true. A name with no case label falls through
            // the switch and nothing happens.
            A2bBertProp properties = null;

            // Convert.ToBoolean with InvariantCulture accepts a bool, the strings "True" or
            // "False" in any letter case, or a number, where any nonzero number is true.
            // Convert.ToBoolean and Convert.ToInt32 both return false or 0 for a null value.
            switch (propName)
            {
                case "BertCalcRdoPseudoRandom":
                    properties = sdkCommunicator.GetBertProperties();
                    if (properties == null) { break; }
                    // Only the mode field changes. True selects PRBS and false selects AUDIO.
                    properties.BertMode = Convert.ToBoolean(propVal, CultureInfo.InvariantCulture) ? ADI_A2B_BERT_MODE.PRBS : ADI_A2B_BERT_MODE.AUDIO;
                    sdkCommunicator.UpdateBertProperties(properties);
                    break;

                case "BertCalcEnablePrbsNodetoNodeChecking":
                    properties = sdkCommunicator.GetBertProperties();
                    if (properties == null) { break; }
                    properties.EnablePrbsNode2Node = Convert.ToBoolean(propVal, CultureInfo.InvariantCulture);
                    sdkCommunicator.UpdateBertProperties(properties);
                    break;

                case "BertCalcEnableDCRCERR":
                    properties = sdkCommunicator.GetBertProperties();
                    if (properties == null) { break; }
                    properties.EnableDCRCERR = Convert.ToBoolean(propVal, CultureInfo.InvariantCulture);
                    sdkCommunicator.UpdateBertProperties(properties);
                    break;

                case "BertCalcEnableICRCERR":
                    properties = sdkCommunicator.GetBertProperties();
                    if (properties == null) { break; }
                    properties.EnableICRCERR = Convert.ToBoolean(propVal, CultureInfo.InvariantCulture);
                    sdkCommunicator.UpdateBertProperties(properties);
                    break;

                case "BertCalcEnableDDERR":
                    properties = sdkCommunicator.GetBertProperties();
                    if (properties == null) { break; }
                    properties.EnableDDERR = Convert.ToBoolean(propVal, CultureInfo.InvariantCulture);
                    sdkCommunicator.UpdateBertProperties(properties);
                    break;

                case "BertCalcEnableDPERR":
                    properties = sdkCommunicator.GetBertProperties();
                    if (properties == null) { break; }
                    properties.EnableDPERR = Convert.ToBoolean(propVal, CultureInfo.InvariantCulture);
                    sdkCommunicator.UpdateBertProperties(properties);
                    break;

                case "BertCalcEnableAutoReset":
                    properties = sdkCommunicator.GetBertProperties();
                    if (properties == null) { break; }
                    properties.EnableAutoReset = Convert.ToBoolean(propVal, CultureInfo.InvariantCulture);
                    sdkCommunicator.UpdateBertProperties(properties);
                    break;

                // The interval is stored as whatever integer Convert.ToInt32 gives. A string such
                // as "5" becomes 5.
                case "BertCalcAutoResetInterval":
                    properties = sdkCommunicator.GetBertProperties();
                    if (properties == null) { break; }
                    // A string that is not an integer, such as "1.5", makes Convert.ToInt32 throw
                    // a FormatException before UpdateBertProperties is called, so the stored
                    // settings stay unchanged.
                    properties.AutoResetInterval = Convert.ToInt32(propVal, CultureInfo.InvariantCulture);
                    sdkCommunicator.UpdateBertProperties(properties);
                    break;

                case "BertCalcEnableShowErrorDiff":
                    properties = sdkCommunicator.GetBertProperties();
                    if (properties == null) { break; }
                    properties.CalcualteDiffErr = Convert.ToBoolean(propVal, CultureInfo.InvariantCulture);
                    sdkCommunicator.UpdateBertProperties(properties);
                    break;

                case "BertCalcAutoGenerateBusErrors":
                    properties = sdkCommunicator.GetBertProperties();
                    if (properties == null) { break; }
                    properties.EnableAutoTrigger = Convert.ToBoolean(propVal, CultureInfo.InvariantCulture);
                    sdkCommunicator.UpdateBertProperties(properties);
                    break;

                case "BertCalcTriggerTimeInterval":
                    properties = sdkCommunicator.GetBertProperties();
                    if (properties == null) { break; }
                    properties.AutoTriggerInterval = Convert.ToInt32(propVal, CultureInfo.InvariantCulture);
                    sdkCommunicator.UpdateBertProperties(properties);
                    break;

                // Converts the view's 1-based node number to the SDK's 0-based AutoTriggerSelNode.
                case "BertCalcGenErrSelNode":
                    properties = sdkCommunicator.GetBertProperties();
                    if (properties == null) { break; }
                    // Example: a view value of 1 gives index 0, and a value of 4 gives index 3.
                    properties.AutoTriggerSelNode = Convert.ToInt32(propVal, CultureInfo.InvariantCulture) - 1;
                    sdkCommunicator.UpdateBertProperties(properties);
                    break;

                case "BertCalcGenDCRCERR":
                    properties = sdkCommunicator.GetBertProperties();
                    if (properties == null) { break; }
                    properties.GenDCRCERR = Convert.ToBoolean(propVal, CultureInfo.InvariantCulture);
                    sdkCommunicator.UpdateBertProperties(properties);
                    break;

                case "BertCalcGenICRCERR":
                    properties = sdkCommunicator.GetBertProperties();
                    if (properties == null) { break; }
                    properties.GenICRCERR = Convert.ToBoolean(propVal, CultureInfo.InvariantCulture);
                    sdkCommunicator.UpdateBertProperties(properties);
                    break;

                case "BertCalcGenDDERR":
                    properties = sdkCommunicator.GetBertProperties();
                    if (properties == null) { break; }
                    properties.GenDDERR = Convert.ToBoolean(propVal, CultureInfo.InvariantCulture);
                    sdkCommunicator.UpdateBertProperties(properties);
                    break;

                case "BertCalcGenDPERR":
                    properties = sdkCommunicator.GetBertProperties();
                    if (properties == null) { break; }
                    properties.GenDPERR = Convert.ToBoolean(propVal, CultureInfo.InvariantCulture);
                    sdkCommunicator.UpdateBertProperties(properties);
                    break;

                case "BertCalcGenerateError":
                    // The chosen error kinds are generated once on the chosen node; false does
                    // nothing.
                    if (Convert.ToBoolean(propVal, CultureInfo.InvariantCulture))
                    {
                        sdkCommunicator.GenerateBertErrors();
                    }
                    break;

                // Starts the nodes only on true, and false is ignored. The property's stored value
                // does not change here.
                case "BertCalcStart":
                    if (Convert.ToBoolean(propVal, CultureInfo.InvariantCulture))
                    {
                        sdkCommunicator.StartNodes();
                    }
                    break;

                // Clears the node counts on the SDK and then sends results at once, so the view
                // shows the cleared counts without waiting for the next poll.
                case "A2bBertClear":
                    if (Convert.ToBoolean(propVal, CultureInfo.InvariantCulture))
                    {
                        sdkCommunicator.ClearNodes();
                        SendBertResultToVM();
                    }
                    break;

                // The only action property where false also acts: true starts result polling and
                // false stops it.
                case "BertCalcRun":
                    if (Convert.ToBoolean(propVal, CultureInfo.InvariantCulture))
                    {
                        // Results are prepared before polling starts and before SendBertResultToVM
                        // runs, so the send that follows uses prepared results.
                        PrepareBertResults();
                        sdkCommunicator.StartGetResults();
                        // The counts of this poll go to the view, one entry per node.
                        SendBertResultToVM();
                    }
                    else
                    {
                        // Stops polling, and nothing is sent to the view on this path.
                        sdkCommunicator.StopGetResults();
                    }
                    break;
            }
        }
        #endregion
    }
}
