/*
 * Reacts to node SDK events and clipboard actions for an A2B transceiver plugin, all working on
 * the shared _propOperator state. Each SDK event string refreshes the node property from SdkComm.
 * It then selects a part number and, when some register holds 0x01, writes fixed register values
 * and a high-power switch setting. A version string is derived from register 0x18, the policy is
 * pushed back to the SDK, and the event is forwarded to the system as an inter-plugin message.
 * Copy serializes the operator to the clipboard under the "PropValue" format; paste deserializes
 * it, checks device class and part number, then applies the register values.
 */
using System;
using System.Linq;
using DortaTor.A2bSdk.Extension;
using DortaTor.A2bSdk.Api;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.TypeDefinitions.Events;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace DortaTor.Plugins.Transceivers.A2BTransceivers
{
    public abstract partial class BaseA2BTransceiver : BaseTransceiver, IYesNoPopupEventSource
    {
        // handle communications notifications
        private void NodeSDK_OnNodeSdkEventHandler(string e)
        {
            // Fresh properties are fetched only when the SDK call succeeds; otherwise the previous
            // NodeProperty stays in _propOperator and everything below works on it.
            // SingleOrDefault expects exactly one plugin property named "NodeProperties".
            NodeProp nodeProperty;
            if (SdkComm.GetNodeProperty(out nodeProperty))
            {
                _propOperator.NodeProperty = nodeProperty;
                _pluginProperties.SingleOrDefault(t => t.Name == "NodeProperties").Value = nodeProperty;
            }

            /* Storing PartNum and Version Num in pluginProperty */
            switch (e)
            {
                // Every case follows one shape: set the part number, and only if any register in
                // RegValue holds 0x01, write registers 0x03 and 0x04 and the high-power switch
                // setting. The value written to 0x03 repeats the last two digits of the part
                // number chosen, e.g. AD2431 gives 0x31.
                case "Update ADI_A2B_PART_NUM_TYPE_ADAU2777":
                    _propOperator.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2431;

                    // Any() scans register values, not addresses, so the writes happen as soon as
                    // a single register of any address equals 0x01; with no match only ePartNum
                    // changes.
                    if (_propOperator.NodeProperty.RegValue.Any(t => t.RegVal == 0x01))
                    {
                        _propOperator.SetReg(0x03, 0x31);
                        _propOperator.SetReg(0x04, 0x21);
                        _propOperator.Policy.nHighPwrSwitchCfg = 4;
                    }

                    break;

                // This part and the ones up to the ADAU2790 case set nHighPwrSwitchCfg to 4; all
                // later cases set it to 0.
                case "Update ADI_A2B_PART_NUM_TYPE_ADAU2778S":
                    _propOperator.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2432;

                    if (_propOperator.NodeProperty.RegValue.Any(t => t.RegVal == 0x01))
                    {
                        _propOperator.SetReg(0x03, 0x32);
                        _propOperator.SetReg(0x04, 0x21);
                        _propOperator.Policy.nHighPwrSwitchCfg = 4;
                    }

                    break;

                case "Update ADI_A2B_PART_NUM_TYPE_ADAU2787":
                    _propOperator.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2435;

                    if (_propOperator.NodeProperty.RegValue.Any(t => t.RegVal == 0x01))
                    {
                        _propOperator.SetReg(0x03, 0x35);
                        _propOperator.SetReg(0x04, 0x21);
                        _propOperator.Policy.nHighPwrSwitchCfg = 4;
                    }

                    break;

                case "Update ADI_A2B_PART_NUM_TYPE_ADAU2790":
                    _propOperator.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2437;

                    // Unlike the other cases, this one also writes register 0x09 inside the 0x01
                    // check.
                    if (_propOperator.NodeProperty.RegValue.Any(t => t.RegVal == 0x01))
                    {
                        _propOperator.SetReg(0x03, 0x37);
                        _propOperator.SetReg(0x04, 0x21);
                        _propOperator.SetReg(0x09, 0x11);
                        _propOperator.Policy.nHighPwrSwitchCfg = 4;
                    }

                    // This write sits outside the 0x01 check, so register 0x12 is set for this
                    // part on every such event: 0x10 for industrial cable, 0x00 for any other
                    // cable type.
                    if (_propOperator.Policy.eCableType == ADI_A2B_CABLE_TYPE.ADI_A2B_CABLE_INDUSTRIAL)
                        _propOperator.SetReg(0x12, 0x10);
                    else
                        _propOperator.SetReg(0x12, 0x00);

                    break;

                // From here on, nHighPwrSwitchCfg is 0, and register 0x04 gets 0x20, 0x11, 0x02 or
                // 0x80 depending on the part.
                case "Update ADI_A2B_PART_NUM_TYPE_ADAU2781":
                    _propOperator.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2433;

                    if (_propOperator.NodeProperty.RegValue.Any(t => t.RegVal == 0x01))
                    {
                        _propOperator.SetReg(0x03, 0x33);
                        _propOperator.SetReg(0x04, 0x20);
                        _propOperator.Policy.nHighPwrSwitchCfg = 0;
                    }

                    break;

                case "Update ADI_A2B_PART_NUM_TYPE_ADAU2782":
                    _propOperator.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430;

                    if (_propOperator.NodeProperty.RegValue.Any(t => t.RegVal == 0x01))
                    {
                        _propOperator.SetReg(0x03, 0x30);
                        _propOperator.SetReg(0x04, 0x11);
                        _propOperator.Policy.nHighPwrSwitchCfg = 0;
                    }

                    break;

                case "Update ADI_A2B_PART_NUM_TYPE_ADAU2783":
                    _propOperator.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2438;

                    if (_propOperator.NodeProperty.RegValue.Any(t => t.RegVal == 0x01))
                    {
                        _propOperator.SetReg(0x03, 0x38);
                        _propOperator.SetReg(0x04, 0x11);
                        _propOperator.Policy.nHighPwrSwitchCfg = 0;
                    }

                    break;

                case "Update ADI_A2B_PART_NUM_TYPE_ADAU1772":
                    _propOperator.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425;

                    if (_propOperator.NodeProperty.RegValue.Any(t => t.RegVal == 0x01))
                    {
                        _propOperator.SetReg(0x03, 0x25);
                        _propOperator.SetReg(0x04, 0x02);
                        _propOperator.Policy.nHighPwrSwitchCfg = 0;
                    }

                    break;

                case "Update ADI_A2B_PART_NUM_TYPE_ADAU1773":
                    _propOperator.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2421;

                    if (_propOperator.NodeProperty.RegValue.Any(t => t.RegVal == 0x01))
                    {
                        _propOperator.SetReg(0x03, 0x21);
                        _propOperator.SetReg(0x04, 0x02);
                        _propOperator.Policy.nHighPwrSwitchCfg = 0;
                    }

                    break;

                case "Update ADI_A2B_PART_NUM_TYPE_ADAU1061":
                    _propOperator.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2422;

                    if (_propOperator.NodeProperty.RegValue.Any(t => t.RegVal == 0x01))
                    {
                        _propOperator.SetReg(0x03, 0x22);
                        _propOperator.SetReg(0x04, 0x02);
                        _propOperator.Policy.nHighPwrSwitchCfg = 0;
                    }

                    break;

                case "Update ADI_A2B_PART_NUM_TYPE_ADAU1067":
                    _propOperator.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428;

                    if (_propOperator.NodeProperty.RegValue.Any(t => t.RegVal == 0x01))
                    {
                        _propOperator.SetReg(0x03, 0x28);
                        _propOperator.SetReg(0x04, 0x02);
                        _propOperator.Policy.nHighPwrSwitchCfg = 0;
                    }

                    break;

                case "Update ADI_A2B_PART_NUM_TYPE_ADAU1045":
                    _propOperator.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2427;

                    if (_propOperator.NodeProperty.RegValue.Any(t => t.RegVal == 0x01))
                    {
                        _propOperator.SetReg(0x03, 0x27);
                        _propOperator.SetReg(0x04, 0x02);
                        _propOperator.Policy.nHighPwrSwitchCfg = 0;
                    }

                    break;

                case "Update ADI_A2B_PART_NUM_TYPE_ADAU1046":
                    _propOperator.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2426;

                    if (_propOperator.NodeProperty.RegValue.Any(t => t.RegVal == 0x01))
                    {
                        _propOperator.SetReg(0x03, 0x26);
                        _propOperator.SetReg(0x04, 0x02);
                        _propOperator.Policy.nHighPwrSwitchCfg = 0;
                    }

                    break;

                case "Update ADI_A2B_PART_NUM_TYPE_ADAU1051":
                    _propOperator.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429;

                    if (_propOperator.NodeProperty.RegValue.Any(t => t.RegVal == 0x01))
                    {
                        _propOperator.SetReg(0x03, 0x29);
                        _propOperator.SetReg(0x04, 0x02);
                        _propOperator.Policy.nHighPwrSwitchCfg = 0;
                    }

                    break;

                case "Update ADI_A2B_PART_NUM_TYPE_ADAU1041":
                    _propOperator.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2420;

                    if (_propOperator.NodeProperty.RegValue.Any(t => t.RegVal == 0x01))
                    {
                        _propOperator.SetReg(0x03, 0x20);
                        _propOperator.SetReg(0x04, 0x02);
                        _propOperator.Policy.nHighPwrSwitchCfg = 0;
                    }

                    break;

                case "Update ADI_A2B_PART_NUM_TYPE_ADG2188":
                    _propOperator.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328;

                    if (_propOperator.NodeProperty.RegValue.Any(t => t.RegVal == 0x01))
                    {
                        _propOperator.SetReg(0x03, 0x28);
                        _propOperator.SetReg(0x04, 0x80);
                        _propOperator.Policy.nHighPwrSwitchCfg = 0;
                    }

                    break;

                case "Update ADI_A2B_PART_NUM_TYPE_ADAU1049":
                    _propOperator.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2327;

                    if (_propOperator.NodeProperty.RegValue.Any(t => t.RegVal == 0x01))
                    {
                        _propOperator.SetReg(0x03, 0x27);
                        _propOperator.SetReg(0x04, 0x80);
                        _propOperator.Policy.nHighPwrSwitchCfg = 0;
                    }

                    break;
                // Unrecognized event strings leave the part number and registers untouched, but
                // still go through the version update, policy push and forwarding below.
                default:
                    break;
            }

            // Expects RegValue to contain a register at address 0x18. Its value as two lowercase
            // hex digits is split after the first digit, e.g. 0x12 gives "12" and then "1.2", and
            // 0x3a gives "3.a".
            var ver = _propOperator.NodeProperty.RegValue.Find(t => t.RegAddr == 0x18).RegVal.ToString("x2");
            _propOperator.Policy.sVersionNum = ver.Substring(0, 1) + "." + ver.Substring(1);

            // The policy goes back to the SDK only after the part number, switch setting and
            // version are all updated, so the SDK receives them together.
            SdkComm.SetNodePolicy(_propOperator.Policy);
            // The property is published again so the plugin property shows the state after the
            // switch and version update, not just the snapshot taken at the top.
            _pluginProperties.SingleOrDefault(t => t.Name == "NodeProperties").Value = _propOperator.NodeProperty;

            // Every event string is forwarded whatever case it matched, including unknown ones.
            SendNamedMessage(e);
        }

        /// <summary>
        /// Wraps the raw event string under the "Event" key of one message named "NodeSDKMessage"
        /// and raises it toward the system.
        /// </summary>
        private void SendNamedMessage(string e)
        {
            InterPlugInMessageEventArgs eArgs = new InterPlugInMessageEventArgs();

            InterPlugInMessage message = new InterPlugInMessage();
            message.Name = "NodeSDKMessage";
            message.Direction = EInterPlugInMessageDirection.PlugInToSystem;
            message.MessageInfo.Add("Event", e);
            eArgs.Messages.Add(message);
            NotifyInterPlugInMessage(eArgs);
        }

        /// <summary>
        /// Sends two messages in one notification: the full status object under
        /// "NodeDiscoveryInfo", and a short text under "RegisterResponse". Discovered with no
        /// failure gives "Node in discovery", discovered with a failure gives "Node Discovery
        /// failed", and not discovered gives "Unknown Error" whatever the failure flag says.
        /// </summary>
        private void NotifyDiscoveryStatus(NodeDiscoveryStatus e)
        {
            InterPlugInMessageEventArgs eArgs = new InterPlugInMessageEventArgs();

            InterPlugInMessage message = new InterPlugInMessage();
            message.Name = "NodeDiscoveryInfo";
            message.Direction = EInterPlugInMessageDirection.PlugInToSystem;
            message.MessageInfo.Add("Event", e);
            eArgs.Messages.Add(message);

            InterPlugInMessage message1 = new InterPlugInMessage();
            message1.Name = "RegisterResponse";
            message1.Direction = EInterPlugInMessageDirection.PlugInToSystem;
            string evt = "Unknown Error";

            if (e.NodeDiscovered && !e.HasAnyFailure)
            {
                evt = "Node in discovery";
            }
            else if (e.NodeDiscovered && e.HasAnyFailure)
            {
                evt = "Node Discovery failed";
            }
            else
            {
                evt = "Unknown Error";
            }
            message1.MessageInfo.Add("Event", evt);

            eArgs.Messages.Add(message1);
            NotifyInterPlugInMessage(eArgs);
        }

        #region copy-paste events

        /// <summary>
        /// The whole property operator is serialized with jsonSettings, so paste must deserialize
        /// with the same settings.
        /// </summary>
        private void OnCopyClicked(object sender, EventArgs e)
        {
            Clipboard.Clear();
            string objData = JsonConvert.SerializeObject(_propOperator, jsonSettings);
            DataObject dataObj = new DataObject();
            dataObj.SetData("PropValue", objData);
            // With copy set to true, the data stays on the clipboard after the application exits;
            // the call retries up to 100 times, 10 ms apart, if the clipboard is busy.
            Clipboard.SetDataObject(dataObj, true, 100, 10);
            enablePaste = true;
        }

        private void OnPasteClicked(object sender, EventArgs e)
        {
            string reg_data = string.Empty;
            IDataObject iData = Clipboard.GetDataObject();

            // With no clipboard data, the method returns before enablePaste is reset.
            if (iData == null)
            {
                PostOutputMessage("The clipboard does not contain data.", EMessageType.Error);
                return;
            }

            // Clipboard content in any other format is ignored without a message, but enablePaste
            // is still cleared below.
            if (iData.GetDataPresent("PropValue"))
            {
                // The JSON is read back as NodePropertyHelper, the type whose _type and
                // NodeProperty the checks below compare.
                var copyProp = JsonConvert.DeserializeObject<NodePropertyHelper>(Convert.ToString(iData.GetData("PropValue")), jsonSettings);
                ValidatePastedProperty(reg_data, copyProp);
            }

            enablePaste = false;
        }

        private void ValidatePastedProperty(string data, NodePropertyHelper prop)
        {
            // The pasted NodeProperty is stored in NodeProperties before any check, and the part
            // number comparison below reads it from there; a null stops the paste with no message.
            NodeProperties = prop.NodeProperty;

            if (NodeProperties == null)
                return;
            
            // A different device class ends the paste with an error and no register values are
            // applied.
            if (_propOperator._type != prop._type)
            {
                PostOutputMessage("Copied file is of wrong device class. Copied File Class : " + Convert.ToString(prop._type) + " and Current Device Class :" + Convert.ToString(_propOperator._type), EMessageType.Error);
                return;
            }

            if (_propOperator.NodeProperty.Policy.ePartNum != NodeProperties.Policy.ePartNum)
            {
                // ShowViewModelDialog returns a nullable result: Yes applies with true and No with
                // false, and a closed dialog with no answer is treated like No.
                var result = ShowViewModelDialog("Informative", "Received file is of device " + Convert.ToString(NodeProperties.Policy.ePartNum) + " but current device is of type " + Convert.ToString(_propOperator.NodeProperty.Policy.ePartNum) + ", So there can be address and value overlaps. Are you sure you want to continue?");
                if (result.HasValue)
                {
                    ApplyRegisterValues(result.Value);
                }
                else
                {
                    ApplyRegisterValues(false);
                }
            }
            else
            {
                // Matching part numbers apply the register values without asking.
                ApplyRegisterValues(true);
            }
        }
        #endregion copy-paste events


    }
}
