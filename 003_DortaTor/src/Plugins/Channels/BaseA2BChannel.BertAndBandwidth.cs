/*
 * Connects plugin properties to the A2B SDK communicator for BERT testing and bandwidth
 * calculation. On the way in, UpdateBertConfiguration copies named entries from _pluginProperties
 * into an A2bBertProp, and UpdateBwProperty sends a changed bandwidth property, chosen by name, to
 * a matching sdkCommunicator call. On the way out, each sender wraps one value in a ViewOnly,
 * Global PluginProperty, passes that event to Configure and then to NotifyPropertyChanged. The
 * fields nwBwInfo, bwParams and mainNodeRespCycle hold the shared state. They are filled from the
 * SDK and then published, so a refresh has to come before the matching send.
 */
namespace DortaTor.Plugins.Channels
{
    using DortaTor.Plugins.Channels.A2BChannelInternals;
    using DortaTor.TypeDefinitions.Events;
    using DortaTor.TypeDefinitions.Plugins;
    using Newtonsoft.Json;
    using RestSharp;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Security.Cryptography;
    using A2bSdk;
    using A2bSdk.Api;
    using A2bSdk.BWcalc;

    public abstract partial class BaseA2BChannel : BaseChannel
    {
        #region Properties
        /// <summary>
        /// These private accessors wrap their backing fields and add no logic, so using them is the
        /// same as using the fields directly.
        /// </summary>
        private List<ADI_A2B_STREAM> MainIntBw { get => mainIntBw; set => mainIntBw = value; }

        private bool IsStreamCleared { get => isStreamCleared; set => isStreamCleared = value; }

        private List<ADI_A2B_TUNNEL_STREAM> TunnelInt { get => tunnelInt; set => tunnelInt = value; }

        private List<bool[]> PeripheralGpioSettings { get => peripheralGpioSettings; set => peripheralGpioSettings = value; }

        private ADI_A2B_TUNNEL_STREAM MainTunnel { get => mainTunnel; set => mainTunnel = value; }
        #endregion

        #region BERT

        /// <summary>
        /// To update the BERT properties
        /// </summary>
        private void UpdateBertConfiguration()
        {
            // A new settings object is built on every call, so every field below is read again
            // from _pluginProperties rather than patched. Each name looked up must be present,
            // because .Value is read straight from the Find result.
            A2bBertProp bertInst = new A2bBertProp();
            bertInst.AutoResetInterval = Convert.ToInt32(_pluginProperties.Find(p => p.Name == "BertAutoTestResetInterval").Value, CultureInfo.InvariantCulture);
            bertInst.AutoTriggerInterval = Convert.ToInt32(_pluginProperties.Find(p => p.Name == "BertAutoTestInterval").Value, CultureInfo.InvariantCulture);
            // A stored interval of 0 reaches the SDK as 1. Any other value, including a negative
            // one, passes through unchanged.
            if (bertInst.AutoTriggerInterval == 0)
            {
                bertInst.AutoTriggerInterval = 1;
            }
            // The stored value is lowered by one before it is sent. A setting of 3 reaches the SDK
            // as 2, and a setting of 0 reaches it as -1.
            bertInst.AutoTriggerSelNode = Convert.ToInt32(_pluginProperties.Find(p => p.Name == "BertAutoTestSelNode").Value, CultureInfo.InvariantCulture) - 1;
            // NoDataMode chooses the mode: true selects PRBS and false selects AUDIO.
            bertInst.BertMode = Convert.ToBoolean(_pluginProperties.Find(p => p.Name == "NoDataMode").Value, CultureInfo.InvariantCulture) ? ADI_A2B_BERT_MODE.PRBS : ADI_A2B_BERT_MODE.AUDIO;
            bertInst.CalcualteDiffErr = Convert.ToBoolean(_pluginProperties.Find(p => p.Name == "DiffErr").Value, CultureInfo.InvariantCulture);
            bertInst.EnableAutoReset = Convert.ToBoolean(_pluginProperties.Find(p => p.Name == "BertAutoTestReset").Value, CultureInfo.InvariantCulture);
            bertInst.EnableAutoTrigger = Convert.ToBoolean(_pluginProperties.Find(p => p.Name == "BertAutoTest").Value, CultureInfo.InvariantCulture);
            bertInst.EnableDCRCERR = Convert.ToBoolean(_pluginProperties.Find(p => p.Name == "DcrcError").Value, CultureInfo.InvariantCulture);
            bertInst.EnableDDERR = Convert.ToBoolean(_pluginProperties.Find(p => p.Name == "DdError").Value, CultureInfo.InvariantCulture);
            bertInst.EnableDPERR = Convert.ToBoolean(_pluginProperties.Find(p => p.Name == "DpError").Value, CultureInfo.InvariantCulture);
            bertInst.EnableICRCERR = Convert.ToBoolean(_pluginProperties.Find(p => p.Name == "IcrcError").Value, CultureInfo.InvariantCulture);
            bertInst.EnablePrbsNode2Node = Convert.ToBoolean(_pluginProperties.Find(p => p.Name == "PrbsNode2Node").Value, CultureInfo.InvariantCulture);
            bertInst.GenDCRCERR = Convert.ToBoolean(_pluginProperties.Find(p => p.Name == "GenDCRCERR").Value, CultureInfo.InvariantCulture);
            bertInst.GenDDERR = Convert.ToBoolean(_pluginProperties.Find(p => p.Name == "GenDDERR").Value, CultureInfo.InvariantCulture);
            bertInst.GenDPERR = Convert.ToBoolean(_pluginProperties.Find(p => p.Name == "GenDPERR").Value, CultureInfo.InvariantCulture);
            bertInst.GenICRCERR = Convert.ToBoolean(_pluginProperties.Find(p => p.Name == "GenICRCERR").Value, CultureInfo.InvariantCulture);
            // The object is handed to the SDK in one call, after all of its fields are filled.
            sdkCommunicator.UpdateBertProperties(bertInst);
        }

        /// <summary>
        /// Publishes BertStart as false only when BertStart and ExecutionStatus both read true. For
        /// example, BertStart true with ExecutionStatus false changes nothing. First throws
        /// InvalidOperationException if either property is missing.
        /// </summary>
        public void CheckBertStart()
        {
            if(Convert.ToBoolean(_pluginProperties.First(p => p.Name == "BertStart").Value, CultureInfo.InvariantCulture) == true)
            {
                if(Convert.ToBoolean(_pluginProperties.First(p => p.Name == "ExecutionStatus").Value, CultureInfo.InvariantCulture) == true)
                {
                    SendBertStopToVM();
                }
            }
        }

        /// <summary>
        /// To send the ProcessorSlave address to VM
        /// </summary>
        public void GetMainAddr(int nVal)
        {
            // Publishes nVal unchanged under ProcessorSlaveAddr. Nothing is read from the SDK
            // here.
            PluginPropertyChangedEventArgs cEvent = new PluginPropertyChangedEventArgs();

            cEvent.UpdatedProperties.Add(new PluginProperty()
            {
                Name = "ProcessorSlaveAddr",
                OwnerUid = Uid,
                Value = nVal,
                PropertyType = EPluginPropertyType.ViewOnly,
                PropertyUsage = EPropertyUsage.Global
            });
            // Configure runs before NotifyPropertyChanged with the same event, which is the order
            // every sender in this file uses.
            Configure(this, cEvent);
            NotifyPropertyChanged(cEvent);
        }

        /// <summary>
        /// To send Updated BERT Result to VM
        /// </summary>
        public void SendBertResultToVM()
        {
            PluginPropertyChangedEventArgs cEvent = new PluginPropertyChangedEventArgs();

            // Results are fetched from the SDK on every call. The returned object itself becomes
            // the property value and is not kept in a field.
            A2bBertResults bertResult = sdkCommunicator.GetBertResults();

            cEvent.UpdatedProperties.Add(new PluginProperty()
            {
                Name = "BertCalcResult",
                OwnerUid = Uid,
                Value = bertResult,
                PropertyType = EPluginPropertyType.ViewOnly,
                PropertyUsage = EPropertyUsage.Global
            });
            Configure(this, cEvent);
            NotifyPropertyChanged(cEvent);
        }

        /// <summary>
        /// To update Bert status to VM
        /// </summary>
        public void SendBertStopToVM()
        {
            PluginPropertyChangedEventArgs cEvent = new PluginPropertyChangedEventArgs();

            // Only the BertStart flag is published as false. No SDK call is made here.
            cEvent.UpdatedProperties.Add(new PluginProperty()
            {
                Name = "BertStart",
                OwnerUid = Uid,
                Value = false,
                PropertyType = EPluginPropertyType.ViewOnly,
                PropertyUsage = EPropertyUsage.Global
            });
            Configure(this, cEvent);
            NotifyPropertyChanged(cEvent);

        }

        #endregion

        #region Bandwidth Calculation

        #region BWPropertys

        /// <summary>
        ///  To Add Bandwidth Property.
        /// </summary>
        /// <param name="args"></param>
        public void AddBwCalProperties(ref PluginPropertyChangedEventArgs args)
        {
            // Adds to the caller's NewProperties list. Each value is taken from its field at the
            // moment of the call, so nwBwInfo, bwParams and mainNodeRespCycle should already hold
            // the intended values. BWCalStatus always starts as true.
            args.NewProperties.Add(new PluginProperty()
            {
                Name = "BWCalResultData",
                OwnerUid = Uid,
                Value = nwBwInfo,
                PropertyType = EPluginPropertyType.ViewOnly,
                PropertyUsage = EPropertyUsage.Global
            });

            args.NewProperties.Add(new PluginProperty()
            {
                Name = "BWCalStatus",
                OwnerUid = Uid,
                Value = true,
                PropertyType = EPluginPropertyType.ViewOnly,
                PropertyUsage = EPropertyUsage.Global
            });

            args.NewProperties.Add(new PluginProperty()
            {
                Name = "BWGetRespTime",
                OwnerUid = Uid,
                Value = mainNodeRespCycle,
                PropertyType = EPluginPropertyType.ViewOnly,
                PropertyUsage = EPropertyUsage.Global
            });


            args.NewProperties.Add(new PluginProperty()
            {
                Name = "BWCalInputData",
                OwnerUid = Uid,
                Value = bwParams,
                PropertyType = EPluginPropertyType.ViewOnly,
                PropertyUsage = EPropertyUsage.Global
            });
            // This is the second property seeded from mainNodeRespCycle. Later refreshes publish
            // only this name, through UpdateNwRespCycle.
            args.NewProperties.Add(new PluginProperty()
            {
                Name = "RefreshRespTime",
                OwnerUid = Uid,
                Value = mainNodeRespCycle,
                PropertyType = EPluginPropertyType.ViewOnly,
                PropertyUsage = EPropertyUsage.Global
            });


        }


        #endregion

        /// <summary>
        ///  To Update Bandwidth
        /// </summary>
        /// <param name="propName"></param>
        /// <param name="propVal"></param>
        public void UpdateBwProperty(string propName, object propVal)
        {
            A2bSdk.Api.NodeBwInfo nodeBwInfo = new NodeBwInfo();
            // Chooses the action by property name. A name that matches no case falls through to
            // default and is ignored without an error.
            switch (propName)
            {
                case string n when n == "BWCalResultData":
                    // propVal is not used here. The result is read again from the SDK into
                    // nwBwInfo and then published.
                    sdkCommunicator.GetNwBwInfo(out nwBwInfo);
                    SendNwBandwidthInfoToVM();
                    break;
                case string n when n == "BWCalStatus":
                    // The flag goes to the SDK first. Then the main-node response cycle is read
                    // again and published as RefreshRespTime.
                    sdkCommunicator.MainRespCycleUpdate(Convert.ToBoolean(propVal, CultureInfo.InvariantCulture));
                    GetNwRespCycle();
                    break;
                case string n when n == "BWGetRespTime":
                    // The value is only passed to the SDK. Nothing is read back or published for
                    // this case.
                    sdkCommunicator.SubNodeRespCycleUpdate(Convert.ToInt32(propVal, CultureInfo.InvariantCulture));
                    break;
                case string n when n == "BWCalInputData":
                    // Accepts either a BwParams instance or a value whose string form is JSON for
                    // one. For any other type the as cast gives null, which triggers
                    // deserialization.
                    bwParams = propVal as BwParams;
                    if (bwParams == null)
                    {
                        bwParams = (BwParams)JsonConvert.DeserializeObject(Convert.ToString(propVal, CultureInfo.InvariantCulture), typeof(BwParams));
                    }
                    // The parameters go to the SDK first and are then sent back to listeners under
                    // BWCalInputData.
                    sdkCommunicator.SetBwParams(bwParams);
                    UpdateBWInputValue();
                    break;


                case string n when n == "RefreshRespTime":
                    // Convert.ToUInt32 throws OverflowException for a negative value such as -1,
                    // so only non-negative cycle values reach the SDK.
                    sdkCommunicator.MainRespCycleManualUpdate(Convert.ToUInt32(propVal, CultureInfo.InvariantCulture));
                    GetNwRespCycle();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        ///To send Updated NwSetting to VM
        /// </summary>
        private void UpdateBWInputValue()
        {
            // Sends bwParams as it stands, so callers must assign it first.
            PluginPropertyChangedEventArgs cEvent = new PluginPropertyChangedEventArgs();

            cEvent.UpdatedProperties.Add(new PluginProperty()
            {
                Name = "BWCalInputData",
                OwnerUid = Uid,
                Value = bwParams,
                PropertyType = EPluginPropertyType.ViewOnly,
                PropertyUsage = EPropertyUsage.Global
            });
            Configure(this, cEvent);
            NotifyPropertyChanged(cEvent);
        }

        /// <summary>
        ///  To Send NwBandwidth Info.
        /// </summary>
        public void SendNwBandwidthInfoToVM()
        {
            PluginPropertyChangedEventArgs cEvent = new PluginPropertyChangedEventArgs();

            // Publishes nwBwInfo as it is stored and does not refresh it from the SDK. The
            // BWCalResultData case refreshes it before calling here.
            cEvent.UpdatedProperties.Add(new PluginProperty()
            {
                Name = "BWCalResultData",
                OwnerUid = Uid,
                Value = nwBwInfo,
                PropertyType = EPluginPropertyType.ViewOnly,
                PropertyUsage = EPropertyUsage.Global
            });
            Configure(this, cEvent);
            NotifyPropertyChanged(cEvent);
        }

        /// <summary>
        ///  To Send Total DnA used in BW calc.
        /// </summary>
        public void BwReadTotalDnA(int nTotalDnA)
        {
            PluginPropertyChangedEventArgs cEvent = new PluginPropertyChangedEventArgs();

            // The count is published exactly as passed in and is not stored in any field.
            cEvent.UpdatedProperties.Add(new PluginProperty()
            {
                Name = "BWReadTotalDnA",
                OwnerUid = Uid,
                Value = nTotalDnA,
                PropertyType = EPluginPropertyType.ViewOnly,
                PropertyUsage = EPropertyUsage.Global
            });
            Configure(this, cEvent);
            NotifyPropertyChanged(cEvent);
        }

        /// <summary>
        ///  To Send Total UpB used in BW calc.
        /// </summary>
        public void BwReadTotalUpB(int nTotalUpB)
        {
            // Same pattern as the DnA sender: the argument is published unchanged under
            // BWReadTotalUpB.
            PluginPropertyChangedEventArgs cEvent = new PluginPropertyChangedEventArgs();

            cEvent.UpdatedProperties.Add(new PluginProperty()
            {
                Name = "BWReadTotalUpB",
                OwnerUid = Uid,
                Value = nTotalUpB,
                PropertyType = EPluginPropertyType.ViewOnly,
                PropertyUsage = EPropertyUsage.Global
            });
            Configure(this, cEvent);
            NotifyPropertyChanged(cEvent);
        }

        /// <summary>
        ///  To Send Bandwidth used for calc.
        /// </summary>
        public void GetSetBw(int nVal)
        {
            PluginPropertyChangedEventArgs cEvent = new PluginPropertyChangedEventArgs();

            // nVal is only published under BWCalGetSetBw. It is neither stored nor sent to the
            // SDK.
            cEvent.UpdatedProperties.Add(new PluginProperty()
            {
                Name = "BWCalGetSetBw",
                OwnerUid = Uid,
                Value = nVal,
                PropertyType = EPluginPropertyType.ViewOnly,
                PropertyUsage = EPropertyUsage.Global
            });
            Configure(this, cEvent);
            NotifyPropertyChanged(cEvent);
        }

        /// <summary>
        /// To Send Total number of SubNodes.
        /// </summary>
        public void GetNoofSubNodeBw(int nCnt)
        {
            PluginPropertyChangedEventArgs cEvent = new PluginPropertyChangedEventArgs();

            // The count is published under the name BWCalGettSubNodeCnt, spelled exactly as
            // written here.
            cEvent.UpdatedProperties.Add(new PluginProperty()
            {
                Name = "BWCalGettSubNodeCnt",
                OwnerUid = Uid,
                Value = nCnt,
                PropertyType = EPluginPropertyType.ViewOnly,
                PropertyUsage = EPropertyUsage.Global
            });
            Configure(this, cEvent);
            NotifyPropertyChanged(cEvent);
        }

        /// <summary>
        /// To update VM about network response cycle update
        /// </summary>
        private void UpdateNwRespCycle()
        {
            PluginPropertyChangedEventArgs cEvent = new PluginPropertyChangedEventArgs();

            // Publishes the cached mainNodeRespCycle. GetNwRespCycle refreshes that field just
            // before calling here.
            cEvent.UpdatedProperties.Add(new PluginProperty()
            {
                Name = "RefreshRespTime",
                OwnerUid = Uid,
                Value = mainNodeRespCycle,
                PropertyType = EPluginPropertyType.ViewOnly,
                PropertyUsage = EPropertyUsage.Global
            });
            Configure(this, cEvent);
            NotifyPropertyChanged(cEvent);
        }
        /// <summary>
        /// To read the overall cable length and send the bandwidth inputs to VM.
        /// </summary>
        private void GetNwOveralCableLength()
        {
            // The cable length is read first because it is written into the parameters after they
            // are fetched.
            overallCableLength = sdkCommunicator.GetOverAllCableLength();
            // bwParams is overwritten here even when the call reports the data as invalid.
            bool valid = sdkCommunicator.GetBwInfoForCalc(out bwParams);

            // The overAllCableLen returned by the SDK is replaced with the value read separately
            // above.
            bwParams.overAllCableLen = overallCableLength;
            
            // When the data is invalid, bwParams still holds the new values, but nothing is
            // published.
            if (valid) {
                UpdateBWInputValue();
            }
        }


        /// <summary>
        /// To send & receive Network Response cycle time.
        /// </summary>
        void GetNwRespCycle()
        {
            // Updates the field from the SDK first, so that UpdateNwRespCycle sends the current
            // value. The BWCalStatus and RefreshRespTime cases both rely on this
            // refresh-then-publish order.
            mainNodeRespCycle = sdkCommunicator.GetMainNodeRespCycle();
            UpdateNwRespCycle();
        }
        #endregion
    }
}
