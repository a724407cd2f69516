/*
 * Handles view-model events for an A2B transceiver node by dispatching on the event name to
 * register set, write and read, node policy and cable updates, stream list, crossbar status and
 * plugin property changes. Arguments arrive either as typed objects or as values whose string form
 * is JSON or plain text, and most cases convert them before acting. Register and policy changes
 * are applied to `_propOperator` first, then passed to `SdkComm` or `NodeComm`, and the resulting
 * `NodeProperty` is copied into the "NodeProperty" plugin property. Several paths also push it
 * back to the view model. Stream list and crossbar requests do nothing until `LinkStatus.LinkDone`
 * is true.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension;
using DortaTor.A2bSdk.A2bCrossbar;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins.A2BTransceivers;
using DortaTor.TypeDefinitions.Plugins.A2BAInternals;
using DortaTor.Plugins.Channels;

namespace DortaTor.Plugins.Transceivers.A2BTransceivers
{
    public abstract partial class BaseA2BTransceiver : BaseTransceiver
    {
        ///
        /// ProcessVMEvents
        /// 

        public void ProcessVMEvents(string nodeEvent, Object args)
        {
            // `regAddr` and `regVal` are used only by `SetReg`. `lRegAddr` starts empty, so a
            // `WriteReg` whose argument type is not recognised passes an empty list.
            int regAddr, regVal;
            List<int> lRegAddr = new List<int>() { };
            
            switch (nodeEvent)
            {
                case Constants.SetReg:
                    {
                        // The pair is taken as the object itself, or else parsed from the JSON
                        // text of the argument.
                        RegAddrValPair arguments = new RegAddrValPair();
                        arguments = args as RegAddrValPair;
                        if (arguments == null)
                        {
                            arguments = (RegAddrValPair)JsonConvert.DeserializeObject(Convert.ToString(args), typeof(RegAddrValPair));
                        }
                        regAddr = arguments.RegAddr;
                        regVal = arguments.RegVal;
                        // `SetReg` updates both the local model and the SDK. The refreshed node
                        // property is then pushed to the view model and to `A2baUiComm`.
                        SetReg(regAddr, regVal);
                        _viewModelComm.SendNodePropertyToVM(_propOperator.NodeProperty);
                        A2baUiComm.NodeProp = _propOperator.NodeProperty;
                    }
                    break;

                case Constants.WriteReg:
                    {
                        if (BaseA2BChannel.isOptoA2B)
                        {
                            // On an opto A2B link, when this node's "SecondaryChain" property
                            // matches the channel's secondary-chain value, `break` leaves the
                            // switch after the critical message, so no write happens.
                            if (_pluginProperties.SingleOrDefault(p => p.Name == "SecondaryChain").Value.ToString() == BaseA2BChannel.optoA2BSecondaryChain)
                            {
                                PostOutputMessage("ERROR: Downstream nodes are unresponsive on secondary chain", EMessageType.Critical);
                                break;
                            }
                        }

                        // Double addresses are truncated by the int cast. For example, { 16.0,
                        // 17.9 } becomes { 16, 17 }.
                        if (args is List<int>)
                        {
                            lRegAddr = args as List<int>;
                        }
                        else if (args is List<double>)
                        {
                            lRegAddr = (args as List<double>).ConvertAll(delegate (double i) { return (int)i; });
                        }
                        else if (args is double[])
                        {
                            double[] regAddrTest = args as double[];
                            if (regAddrTest != null)
                            {
                                lRegAddr = (regAddrTest.ToList()).ConvertAll(delegate (double i) { return (int)i; });
                            }
                        }
                        else if (args is RegAddrValPair)
                        {
                            RegAddrValPair arguments = new RegAddrValPair();
                            arguments = args as RegAddrValPair;
                            // For a single pair, its RegAddr is the entry added to the write list.
                            lRegAddr.Add(arguments.RegAddr);
                        }
                        WriteReg(lRegAddr);
                    }
                    break;
                    
                case Constants.ReadReg:
                    {
                        // This applies the same secondary-chain guard as the write path, so a read
                        // is skipped on that chain.
                        if (BaseA2BChannel.isOptoA2B)
                        {
                            if (_pluginProperties.SingleOrDefault(p => p.Name == "SecondaryChain").Value.ToString() == BaseA2BChannel.optoA2BSecondaryChain)
                            {
                                PostOutputMessage("ERROR: Downstream nodes are unresponsive on secondary chain", EMessageType.Critical);
                                break;
                            }
                        }
                        // Only an int list, a list of doubles or a double array is accepted here;
                        // any other type makes the double-array conversion throw.
                        lRegAddr = args as List<int>;
                        if (args is List<double>)
                        {
                            lRegAddr = (args as List<double>).ConvertAll(delegate (double i) { return (int)i; });
                        }
                        else if (lRegAddr == null)
                        {
                            lRegAddr = ((args as double[]).ToList()).ConvertAll(delegate (double i) { return (int)i; });
                        }
                        // `ReadAndSetReg` reads the addresses, stores the read values in the model
                        // and reports them to the view model.
                        ReadAndSetReg(lRegAddr);
                    }
                    break;

                case "ProdCableLength":
                    {
                        // A full `NodeProp` is used directly. Otherwise the argument is first
                        // tried as a float length, and then as JSON for a custom node ID.
                        NodeProp arguments = args as NodeProp;
                        if (arguments == null)
                        {
                            try
                            {
                                float length = (float)JsonConvert.DeserializeObject(Convert.ToString(args), typeof(float));
                                // Zero and negative lengths are rejected with an error, and
                                // `CableLength` keeps its old value.
                                if (length > 0)
                                {

                                    // If the node property cannot be fetched, the length is not
                                    // stored at all. On the length path `arguments` stays null, so
                                    // no policy is sent here. The new `CableLength` only reaches
                                    // the SDK on a later `SetPolicy`.
                                    if (SdkComm.GetNodeProperty(out NodeProp Prop))
                                    {
                                        // The length is capped at the part's maximum A-side
                                        // length. If the table gives 15 for this part, entering 20
                                        // posts an error and stores 15.
                                        float maxAsideCableLngth = A2bSdk.Extension.TrxInfo.A2bSdkInfo.VariantInfo.AsideCableLengthMax[Prop.Policy.ePartNum];
                                        if (length > maxAsideCableLngth)
                                        {
                                            PostOutputMessage("Entered A-Side length does not match with the existing ADT1 node :" + Prop.Policy.NodeName +  "\r\nWill Assume Length is " + maxAsideCableLngth.ToString() +"m for Further Processing.",EMessageType.Error);
                                            CableLength = maxAsideCableLngth;
                                        }
                                        else
                                        {
                                            CableLength = length;
                                        }
                                    }
                                 
                                }
                                else
                                {
                                    PostOutputMessage("Length must be greater than 0!", EMessageType.Error);
                                }
                            }
                            catch
                            {
                                // Any exception in the try block lands here, including a failed
                                // float parse, the node-property fetch or the length-table lookup.
                                // The argument is then read as a custom node ID and merged into
                                // the current node property.
                                if (SdkComm.GetNodeProperty(out NodeProp Prop))
                                {
                                    ADI_A2B_CUSTOM_ID id = new ADI_A2B_CUSTOM_ID();
                                    // If this second parse fails, its exception leaves the catch
                                    // block and propagates out of `ProcessVMEvents`.
                                    id = (ADI_A2B_CUSTOM_ID)JsonConvert.DeserializeObject(Convert.ToString(args), typeof(ADI_A2B_CUSTOM_ID));
                                    Prop.Policy.oCustomNodeID = id;
                                    arguments = Prop;
                                }

                            }

                        }

                        if (this.Uid != null )
                        {
                            if (arguments != null)
                            {
                                arguments.Policy.NodeName = this.Uid;
                                bool isNodeIDFilled = false;

                                // The check runs only when a NodeId array exists and its stated
                                // length is non-zero. An all-zero array counts as not filled. For
                                // example, { 0, 0, 0 } with `bEnableNodeId` set is replaced by the
                                // bytes of `Uid`.
                                if (arguments.Policy.oCustomNodeID.NodeId != null && arguments.Policy.oCustomNodeID.nNodeIdLen != 0)
                                {
                                    foreach (var i in arguments.Policy.oCustomNodeID.NodeId)
                                    {
                                        if (i != 0)
                                            isNodeIDFilled = true;
                                    }
                                    if (!isNodeIDFilled)
                                    {
                                        if (arguments.Policy.oCustomNodeID.bEnableNodeId == true)
                                        {
                                            PostOutputMessage("NodeId in hexa-decimal is not configured.. Hence assigning ascii of node-name as NodeID", EMessageType.Error);
                                            // `Encoding.Default` produces the bytes of the node
                                            // name, one byte per ASCII character.
                                            arguments.Policy.oCustomNodeID.NodeId = Encoding.Default.GetBytes(this.Uid);
                                        }
                                    }
                                }
                                // `SetPolicy` overwrites `NodeName` and `nAsideCableLen` again
                                // before sending the policy to the SDK.
                                SetPolicy(arguments.Policy);
                                _viewModelComm.SendNodePropertyToVM(_propOperator.NodeProperty);
                            }
                        }
                    }
                    break;

                case Constants.NodeStreamList:
                    {
                        GetStreamList();
                    }
                    break;                    

                case Constants.AssignTabInfo:
                    {
                        // The `as` cast yields null for any other argument type, and that null is
                        // stored as the property value.
                        _pluginProperties.SingleOrDefault(p => p.Name == Constants.AssignTabInfo).Value = args as AssignTabInfo;
                    }
                    break;
                case "UpdateExpertView":
                    {
                        // With the invariant culture, strings such as "True" and "false" convert,
                        // and numeric values convert as non-zero means true.
                        _pluginProperties.SingleOrDefault(p => p.Name == "UpdateExpertView").Value = Convert.ToBoolean(args, CultureInfo.InvariantCulture);
                    }
                    break;
                case "ResetDevice":
                    {
                        // The argument is passed on in its string form.
                        SetMasterORSlave(Convert.ToString(args));
                    }
                    break;
                case "ExcludeNodeFromDiscovery":
                    {
                        ExcludeNodeFromDiscovery(Convert.ToBoolean(args));
                    }
                    break;
                case Constants.CrossbarMat:
                    {
                        // Crossbar status is gathered only after link setup is done. Before that,
                        // the event is ignored.
                        if (LinkStatus.LinkDone)
                        {
                            A2BCrossBar crossBarStatus = new A2BCrossBar();
                            // A "GetChannelData" message is sent toward the crossbar before the
                            // frame buffer is read and forwarded. The `A2BCrossBar` created above
                            // is replaced by the `out` value.
                            RaiseCrossbarUpdateMessage();
                            SdkComm.GetFrameBuffer(out crossBarStatus);
                            _viewModelComm.SendCBStatusToVM(crossBarStatus);
                        }
                    }
                    break;
                case "ClearRegisterWindow":
                    {
                        // The clear request is relayed to the crossbar as an inter-plugin message
                        // with the same name.
                        RaisePluginRefreshMessage();
                    }
                    break;
                
                default:

                    // A "CableLength" event maps only the strings "50", "20" and "0" to a cable
                    // type. Any other value, or a non-string argument, leaves `eCableType`
                    // unchanged.
                    if (nodeEvent == "CableLength")
                    {
                        if(args as string == "50")
                        {
                            _propOperator.Policy.eCableType = ADI_A2B_CABLE_TYPE.ADI_A2B_CABLE_STP_150OHM;
                        }
                        if (args as string == "20")
                        {
                            _propOperator.Policy.eCableType = ADI_A2B_CABLE_TYPE.ADI_A2B_CABLE_STP_120OHM;
                        }
                        if (args as string == "0")
                        {
                            _propOperator.Policy.eCableType = ADI_A2B_CABLE_TYPE.UNKNOWN;
                        }
                    }
                    break;

            }

        }

        /// <summary>
        /// This wraps a single named message with direction `ToCrossbar` in event args and raises
        /// it through the inter-plugin notifier.
        /// </summary>
        private void RaisePluginRefreshMessage()
        {
            InterPlugInMessageEventArgs eventArgs = new InterPlugInMessageEventArgs();
            InterPlugInMessage message = new InterPlugInMessage() { Name = "ClearRegisterWindow", Direction = EInterPlugInMessageDirection.ToCrossbar };
            eventArgs.Messages.Add(message);
            NotifyInterPlugInMessage(eventArgs);
            return;
        }
        private void RaiseCrossbarUpdateMessage()
        {
            InterPlugInMessageEventArgs eventArgs = new InterPlugInMessageEventArgs();
            InterPlugInMessage message = new InterPlugInMessage() { Name = "GetChannelData", Direction = EInterPlugInMessageDirection.ToCrossbar };
            eventArgs.Messages.Add(message);
            NotifyInterPlugInMessage(eventArgs);
        }
       
        ///
        /// Register read and write
        ///
        public void SetReg(int regAddr, int regVal)
        {
            // The model is updated before the SDK call, and the plugin property is copied from the
            // model afterwards, so both reflect the new value.
            _propOperator.SetReg(regAddr, regVal);
            SdkComm.RegSet(regAddr, regVal);

            _pluginProperties.SingleOrDefault(p => p.Name == "NodeProperty").Value = _propOperator.NodeProperty;
        }

        /// <summary>
        /// This keeps the same model-then-mirror update as `SetReg`, but mirrors before the SDK
        /// call and uses `SdkComm.SetAndWriteReg` instead of `RegSet`.
        /// </summary>
        public void SetAndWriteReg(int regAddr, int regVal)
        {
            _propOperator.SetReg(regAddr, regVal);
            _pluginProperties.SingleOrDefault(p => p.Name == "NodeProperty").Value = _propOperator.NodeProperty;

            SdkComm.SetAndWriteReg(regAddr, regVal);
        }

        public void WriteReg(List<int> regAddr)
        {
            // Only addresses are passed, with no values.
            NodeComm.WriteReg(regAddr);
        }

        public void ReadAndSetReg(List<int> regAddr)
        {

            List<RegAddrValPair> regList = new List<RegAddrValPair>() { };
            // The empty list is discarded, and the pairs returned by `NodeComm` are used instead.
            regList = NodeComm.ReadAndSetReg(regAddr);

            // The read pairs are applied to the model, mirrored to the plugin property and then
            // sent to the view model as the read result.
            _propOperator.SetReg(regList);

            _pluginProperties.SingleOrDefault(p => p.Name == "NodeProperty").Value = _propOperator.NodeProperty;
            _viewModelComm.SendReadResultPropertyToVM(regList);
        }

        public void SetPolicy(NodePolicy policy)
        {
            // The caller's policy object is modified in place. Its `NodeName` and A-side cable
            // length are always replaced by this node's `Uid` and `CableLength`.
            policy.NodeName = this.Uid;
            policy.nAsideCableLen = CableLength;
            _propOperator.Policy = policy;
            _pluginProperties.SingleOrDefault(p => p.Name == "NodeProperty").Value = _propOperator.NodeProperty;
            SdkComm.SetNodePolicy(policy);
        }

        public void GetStreamList()
        {
            if (LinkStatus.LinkDone)
            {
                // Stream info is fetched and sent only after link setup is done. Before that,
                // nothing is sent.
                A2bSdk.Api.StreamAggregator streamAggregator = SdkComm.GetStreamInfo();
                _viewModelComm.SendStreamListToVM(streamAggregator);
            }

        }
    }
}
