/*
 * Publishes the channel's power-calculation and target-discovery settings as plugin properties,
 * and applies incoming changes to them. AddPwrCalProperties and AddTPConfigProperties seed the
 * property set with starting values. UpdatePwrProperty and UpdateTPProperty route an incoming
 * property, by name, to calls on sdkCommunicator. The private update_ helpers and GetSetPolicy
 * republish a value by building a PluginPropertyChangedEventArgs, passing it to Configure and then
 * to NotifyPropertyChanged. Fields such as pwrOpParams, aSideCableLen, nodePowerMode,
 * _powerParamsForCalc and networkPolicy are filled by SDK calls and read by those helpers. The
 * static constructor sets up class-wide per-channel maps and counters.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Collections.Concurrent;
using System.Xml.Serialization;
using System.Resources;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.TypeDefinitions.Plugins.A2BAInternals;
using DortaTor.Plugins.Channels.A2BChannelInternals;
using DortaTor.A2bSdk.Api;

using RestSharp;
using RestSharp.Authenticators;
using RestSharp.Deserializers;
using Newtonsoft.Json;

using A2BPluginExtensions;

namespace DortaTor.Plugins.Channels
{
    public abstract partial class BaseA2BChannel : BaseChannel, IDisposable
    {
        /// <summary>
        /// Each property takes the current value of its backing field at call time, so calling this
        /// before the fields are filled publishes whatever they hold then; PwrCalcRun and
        /// RefreshPowerCalc start as true.
        /// </summary>
        public void AddPwrCalProperties(ref PluginPropertyChangedEventArgs args)
        {
            // Starts at 0 and is replaced with the SDK's count only when a "PwrCalcSubNodeCnt"
            // change comes back through UpdatePwrProperty.
            args.NewProperties.Add(new PluginProperty { Name = "PwrCalcSubNodeCnt", OwnerUid = this.Uid, Value = 0, PropertyType = EPluginPropertyType.STRING, PropertyUsage = EPropertyUsage.Output });
            args.NewProperties.Add(new PluginProperty { Name = "PwrOpParams", OwnerUid = this.Uid, Value = pwrOpParams, PropertyType = EPluginPropertyType.STRING, PropertyUsage = EPropertyUsage.Output });
            args.NewProperties.Add(new PluginProperty { Name = "ASideCableLen", OwnerUid = this.Uid, Value = aSideCableLen, PropertyType = EPluginPropertyType.STRING, PropertyUsage = EPropertyUsage.Output });
            args.NewProperties.Add(new PluginProperty { Name = "NodePowerMode", OwnerUid = this.Uid, Value = nodePowerMode, PropertyType = EPluginPropertyType.STRING, PropertyUsage = EPropertyUsage.Output });
            args.NewProperties.Add(new PluginProperty { Name = "PowerRailConfigProfiles", OwnerUid = this.Uid, Value = powerRailConfigProfiles, PropertyType = EPluginPropertyType.STRING, PropertyUsage = EPropertyUsage.Output });
            args.NewProperties.Add(new PluginProperty { Name = "PwrCalcRun", OwnerUid = this.Uid, Value = true, PropertyType = EPluginPropertyType.STRING, PropertyUsage = EPropertyUsage.Output });
            args.NewProperties.Add(new PluginProperty { Name = "RefreshPowerCalc", OwnerUid = this.Uid, Value = true, PropertyType = EPluginPropertyType.STRING, PropertyUsage = EPropertyUsage.Output });
            args.NewProperties.Add(new PluginProperty { Name = "PwrCalcProp", OwnerUid = this.Uid, Value = _powerParamsForCalc, PropertyType = EPluginPropertyType.STRING, PropertyUsage = EPropertyUsage.Output });
        }

        /// <summary>
        /// Routes a power-calculation property change by name; names not listed fall to default and
        /// are ignored, and what propVal must hold differs per case.
        /// </summary>
        public void UpdatePwrProperty(string propName, object propVal)
        {
            switch (propName)
            {
                case "PwrCalcSubNodeCnt":
                    // propVal is not used here; the count is read fresh from the SDK and then
                    // republished.
                    update_NoOfSubnode(sdkCommunicator.GetNumberOfSubNode());
                    break;
                case "PwrCalcProp":
                    // propVal may arrive as a PowerParamForCalc object or as JSON text; for
                    // anything that is not the object, the as cast gives null and the string form
                    // is deserialized instead.
                    _powerParamsForCalc = (propVal as PowerParamForCalc);
                    if (_powerParamsForCalc == null)
                    {
                        _powerParamsForCalc = (PowerParamForCalc)JsonConvert.DeserializeObject(Convert.ToString(propVal, CultureInfo.InvariantCulture), typeof(PowerParamForCalc));
                    }
                    // The SDK is handed the same instance kept in _powerParamsForCalc, which a
                    // later "PwrCalcRun" reads its settings and standby flag from.
                    sdkCommunicator.SetNodesPowerParamsForCalc(_powerParamsForCalc);
                    break;
                case "PwrCalcRun":
                    // A false value does nothing; Convert.ToBoolean accepts a bool or the strings
                    // "True"/"False" in any case and throws FormatException on text such as "1".
                    if (System.Convert.ToBoolean(propVal, CultureInfo.CurrentCulture))//if apply power calc is true
                    {
                        // This reads _powerParamsForCalc, so "PwrCalcProp" must have been
                        // set before "PwrCalcRun" is sent. The results are written straight
                        // into the field that update_PowerCalcResults publishes.
                        sdkCommunicator.PowerOutputComputation(out pwrOpParams, _powerParamsForCalc.PowerCalcSettings, _powerParamsForCalc.bStandbyMode);
                        // Results are published before the policy, and update_NwPolicy republishes
                        // networkPolicy as already held without querying the SDK again.
                        update_PowerCalcResults();
                        update_NwPolicy();
                    }
                    break;
                case "RefreshPowerCalc":
                    if (System.Convert.ToBoolean(propVal, CultureInfo.CurrentCulture))
                    {
                        // Rediscovery is requested through an intra-plugin message rather than a
                        // direct SDK call, and a false value sends nothing.
                        NotifyIntraPlugInMessage(new IntraPluginMessageEventArgs("REDISCOVERY", true));
                    }
                    break;
                default:
                    break;
            }
        }

        private void update_NodePowerModeInfo()
        {
            DortaTor.TypeDefinitions.Events.PluginPropertyChangedEventArgs args = new DortaTor.TypeDefinitions.Events.PluginPropertyChangedEventArgs();
            args.UpdatedProperties.Add(new DortaTor.TypeDefinitions.Plugins.PluginProperty { Name = "NodePowerMode", OwnerUid = this.Uid, Value = nodePowerMode, PropertyType = DortaTor.TypeDefinitions.Plugins.EPluginPropertyType.STRING, PropertyUsage = DortaTor.TypeDefinitions.Plugins.EPropertyUsage.Output });
            // Configure applies the update to this channel before NotifyPropertyChanged broadcasts
            // it; every publishing helper in this class and GetSetPolicy follow that same order.
            this.Configure(this, args);
            this.NotifyPropertyChanged(args);
        }

        private void update_PwrParamsForCalc()
        {
            DortaTor.TypeDefinitions.Events.PluginPropertyChangedEventArgs args = new DortaTor.TypeDefinitions.Events.PluginPropertyChangedEventArgs();
            // The whole _powerParamsForCalc object is published as the value, not a string,
            // despite the STRING property type.
            args.UpdatedProperties.Add(new DortaTor.TypeDefinitions.Plugins.PluginProperty { Name = "PwrCalcProp", OwnerUid = this.Uid, Value = _powerParamsForCalc, PropertyType = DortaTor.TypeDefinitions.Plugins.EPluginPropertyType.STRING, PropertyUsage = DortaTor.TypeDefinitions.Plugins.EPropertyUsage.Output });
            this.Configure(this, args);
            this.NotifyPropertyChanged(args);
        }

        private void update_CableLen_PerNode()
        {
            DortaTor.TypeDefinitions.Events.PluginPropertyChangedEventArgs args = new DortaTor.TypeDefinitions.Events.PluginPropertyChangedEventArgs();
            // The whole array is published; update_cable_len changes single elements and relies on
            // this method to make them visible.
            args.UpdatedProperties.Add(new DortaTor.TypeDefinitions.Plugins.PluginProperty { Name = "ASideCableLen", OwnerUid = this.Uid, Value = aSideCableLen, PropertyType = DortaTor.TypeDefinitions.Plugins.EPluginPropertyType.STRING, PropertyUsage = DortaTor.TypeDefinitions.Plugins.EPropertyUsage.Output });
            this.Configure(this, args);
            this.NotifyPropertyChanged(args);
        }

        /// <summary>
        /// Only the local array changes and nothing is published. The index must lie within
        /// aSideCableLen, and a caller needs update_CableLen_PerNode to make the change visible.
        /// </summary>
        private void update_cable_len(int index, float lenValue)
        {
            aSideCableLen[index] = lenValue;
        }

        private void update_PowerCalcResults()
        {
            DortaTor.TypeDefinitions.Events.PluginPropertyChangedEventArgs args = new DortaTor.TypeDefinitions.Events.PluginPropertyChangedEventArgs();
            // pwrOpParams holds what PowerOutputComputation last wrote through its out parameter.
            args.UpdatedProperties.Add(new DortaTor.TypeDefinitions.Plugins.PluginProperty { Name = "PwrOpParams", OwnerUid = this.Uid, Value = pwrOpParams, PropertyType = DortaTor.TypeDefinitions.Plugins.EPluginPropertyType.STRING, PropertyUsage = DortaTor.TypeDefinitions.Plugins.EPropertyUsage.Output });
            this.Configure(this, args);
            this.NotifyPropertyChanged(args);
        }


        private void update_NwPolicy()
        {
            DortaTor.TypeDefinitions.Events.PluginPropertyChangedEventArgs args = new DortaTor.TypeDefinitions.Events.PluginPropertyChangedEventArgs();
            // Publishes networkPolicy as it stands; GetSetPolicy is the variant that re-reads it
            // from the SDK first.
            args.UpdatedProperties.Add(new DortaTor.TypeDefinitions.Plugins.PluginProperty { Name = "NetworkPolicy", OwnerUid = this.Uid, Value = networkPolicy, PropertyType = DortaTor.TypeDefinitions.Plugins.EPluginPropertyType.STRING, PropertyUsage = DortaTor.TypeDefinitions.Plugins.EPropertyUsage.Output });
            this.Configure(this, args);
            this.NotifyPropertyChanged(args);
        }

        private void update_NoOfSubnode(int nSubtNodes)
        {
            PluginPropertyChangedEventArgs args = new PluginPropertyChangedEventArgs();
            // The count is published as an int value even though the property type is STRING.
            args.UpdatedProperties.Add(new PluginProperty { Name = "PwrCalcSubNodeCnt", OwnerUid = this.Uid, Value = nSubtNodes, PropertyType = EPluginPropertyType.STRING, PropertyUsage = EPropertyUsage.Output });
            this.Configure(this, args);
            this.NotifyPropertyChanged(args);
        }

        private void get_PSCBmask()
        {
            // Because these are out arguments, each field is overwritten by the SDK call even when
            // it returns false; a false result only skips the matching publish, and the three
            // reads are independent of each other.
            if (sdkCommunicator.GetNodeCableLen(out aSideCableLen))
            {
                update_CableLen_PerNode();
            }
            if (sdkCommunicator.GetNodePowerModeInfo(out nodePowerMode))
            {
                update_NodePowerModeInfo();
            }
            // The SDK writes PowerCalcSettings in place inside powerParamsForCalc, and the publish
            // runs only if the SDK reports success.
            if (sdkCommunicator.GetNodesPowerParamsForCalc(out powerParamsForCalc.PowerCalcSettings))
            {
                update_PwrParamsForCalc();
            }
        }

        private void update_pdCompParams()
        {
            PluginPropertyChangedEventArgs args = new PluginPropertyChangedEventArgs();
            // Any earlier entries are discarded, so after this call the map holds exactly one
            // entry, with key 1 and value 1.
            powerRailConfigProfiles.Clear();
            powerRailConfigProfiles.Add(1, 1);
            args.UpdatedProperties.Add(new DortaTor.TypeDefinitions.Plugins.PluginProperty { Name = "PowerRailConfigProfiles", OwnerUid = this.Uid, Value = powerRailConfigProfiles, PropertyType = DortaTor.TypeDefinitions.Plugins.EPluginPropertyType.STRING, PropertyUsage = DortaTor.TypeDefinitions.Plugins.EPropertyUsage.Output });
            this.Configure(this, args);
            this.NotifyPropertyChanged(args);
        }

        /// <summary>
        /// These values are only published; none reaches the SDK here, and a setting such as the
        /// start delay of 25 or the 2 attempts is applied only when its name comes back through
        /// UpdateTPProperty.
        /// </summary>
        public void AddTPConfigProperties(ref PluginPropertyChangedEventArgs args)
        {
            args.NewProperties.Add(new PluginProperty { Name = "TargetPropCntDiscoveryStartDelay", OwnerUid = this.Uid, Value = 25, PropertyType = EPluginPropertyType.STRING, PropertyUsage = EPropertyUsage.Output });
            args.NewProperties.Add(new PluginProperty { Name = "TargetPropChkEnableLineFaultDiagnostics", OwnerUid = this.Uid, Value= false, PropertyType=EPluginPropertyType.STRING, PropertyUsage=EPropertyUsage.Output });
            args.NewProperties.Add(new PluginProperty { Name = "TargetPropChkAutoRediscoveryuponFaults", OwnerUid = this.Uid, Value = false, PropertyType = EPluginPropertyType.STRING, PropertyUsage = EPropertyUsage.Output });
            args.NewProperties.Add(new PluginProperty { Name = "TargetPropCntNoofAttempts", OwnerUid = this.Uid, Value = 2, PropertyType = EPluginPropertyType.STRING, PropertyUsage = EPropertyUsage.Output });
            args.NewProperties.Add(new PluginProperty { Name = "TargetPropCntDiscoveryInterval", OwnerUid = this.Uid, Value = 100, PropertyType = EPluginPropertyType.STRING, PropertyUsage = EPropertyUsage.Output });
            args.NewProperties.Add(new PluginProperty { Name = "TargetPropLevelList", OwnerUid = this.Uid, Value = targetLevelList, PropertyType = EPluginPropertyType.STRING, PropertyUsage = EPropertyUsage.Output });
            args.NewProperties.Add(new PluginProperty { Name = "TargetPropDomainList", OwnerUid = this.Uid, Value = targetDomainList, PropertyType = EPluginPropertyType.STRING, PropertyUsage = EPropertyUsage.Output });
            args.NewProperties.Add(new PluginProperty { Name = "NetworkPolicy", OwnerUid = this.Uid, Value = networkPolicy, PropertyType = EPluginPropertyType.STRING, PropertyUsage = EPropertyUsage.Output });
            args.NewProperties.Add(new PluginProperty { Name = "TargetPropChkTrace", OwnerUid = this.Uid, Value = false, PropertyType = EPluginPropertyType.STRING, PropertyUsage = EPropertyUsage.Output });
            args.NewProperties.Add(new PluginProperty { Name = "TargetPropChkChart", OwnerUid = this.Uid, Value = false, PropertyType = EPluginPropertyType.STRING, PropertyUsage = EPropertyUsage.Output });
            args.NewProperties.Add(new PluginProperty { Name = "TargetPropRefreshButton", Value = string.Empty, OwnerUid = this.Uid, PropertyType = EPluginPropertyType.STRING, UpdateDirection = EPropertyUpdateDirection.Readonly, PropertyUsage = EPropertyUsage.Input | EPropertyUsage.Display });
            args.NewProperties.Add(new PluginProperty { Name = "TargetPropPartialDiscoveryCheckBoxState", OwnerUid = this.Uid, Value = false, PropertyType = EPluginPropertyType.STRING, PropertyUsage = EPropertyUsage.Output });
            args.NewProperties.Add(new PluginProperty { Name = "TargetPropRediscoveryWaitTimeInMilliSeconds", OwnerUid = this.Uid, Value = 0, PropertyType = EPluginPropertyType.STRING, PropertyUsage = EPropertyUsage.Output });
            args.NewProperties.Add(new PluginProperty { Name = "TargetPropRefreshButton", OwnerUid = this.Uid, Value = 0, PropertyType = EPluginPropertyType.STRING, PropertyUsage = EPropertyUsage.Output });
            args.NewProperties.Add(new PluginProperty { Name = "TargetPropOverrideBusSelfDisc", OwnerUid = this.Uid, Value = false, PropertyType = EPluginPropertyType.STRING, PropertyUsage = EPropertyUsage.Output });
        }

        /// <summary>
        /// Routes a target-discovery property change to the matching SDK setter, then always
        /// refreshes the policy; a conversion that throws leaves the switch early, so the policy
        /// refresh is skipped.
        /// </summary>
        public void UpdateTPProperty(string propName, object propVal)
        {
            switch (propName)
            {
                case "TargetPropCntDiscoveryStartDelay":
                    // Example: "25" converts to 25; Convert.ToUInt16 throws OverflowException
                    // above 65535 or below zero, and FormatException on non-numeric text.
                    sdkCommunicator.TPDiscoveryStartDelay(System.Convert.ToUInt16(propVal, CultureInfo.InvariantCulture));
                    break;
                case "TargetPropChkEnableLineFaultDiagnostics":
                    sdkCommunicator.TPEnableLFD(System.Convert.ToBoolean(propVal, CultureInfo.InvariantCulture));
                    break;
                case "TargetPropChkAutoRediscoveryuponFaults":
                    sdkCommunicator.TPAutoRedisonFaults(System.Convert.ToBoolean(propVal, CultureInfo.InvariantCulture));
                    break;
                case "TargetPropPartialDiscoveryCheckBoxState":
                    sdkCommunicator.TPSetCanPerformPartialDiscovery(System.Convert.ToBoolean(propVal, CultureInfo.InvariantCulture));
                    break;
                case "TargetPropCntNoofAttempts":
                    // propVal.ToString() throws on a null value, and int.Parse with
                    // InvariantCulture rejects text such as "2.0" with FormatException; "2" gives
                    // 2.
                    sdkCommunicator.TPSetNoOfAttempts(int.Parse(propVal.ToString(), CultureInfo.InvariantCulture));
                    break;
                case "TargetPropCntDiscoveryInterval":
                    sdkCommunicator.TPSetRediscoveryInterval(int.Parse(propVal.ToString(), CultureInfo.InvariantCulture));
                    break;
                case "TargetPropChkTrace":
                    sdkCommunicator.TPCheckTrace(System.Convert.ToBoolean(propVal, CultureInfo.InvariantCulture));
                    break;
                case "TargetPropChkChart":
                    sdkCommunicator.TPCheckSeqChart(System.Convert.ToBoolean(propVal, CultureInfo.InvariantCulture));
                    break;
                case "TargetPropLevelList":
                    // The same object-or-JSON fallback as "PwrCalcProp": a LevelListSent instance
                    // is used directly, and anything else is deserialized from its string form.
                    A2BChannelInternals.LevelListSent ltl = propVal as A2BChannelInternals.LevelListSent;
                    if (ltl == null)
                    {
                        ltl = (A2BChannelInternals.LevelListSent)JsonConvert.DeserializeObject(Convert.ToString(propVal, CultureInfo.InvariantCulture), typeof(A2BChannelInternals.LevelListSent));
                    }
                    sdkCommunicator.TPLevelSelect(ltl);
                    break;
                case "TargetPropDomainList":
                    // Same fallback as the level list, producing a DomainListSent from JSON text
                    // when propVal is not already one.
                    A2BChannelInternals.DomainListSent dmn = propVal as A2BChannelInternals.DomainListSent;
                    if (dmn == null)
                    {
                       dmn = (A2BChannelInternals.DomainListSent)JsonConvert.DeserializeObject(Convert.ToString(propVal, CultureInfo.InvariantCulture), typeof(A2BChannelInternals.DomainListSent));
                    }
                    sdkCommunicator.TPDomainSelect(dmn);
                    break;
                case "TargetPropRediscoveryWaitTimeInMilliSeconds":
                    // Convert.ToUInt32 throws OverflowException for a negative value such as -1,
                    // so the wait time must be zero or more.
                    sdkCommunicator.TPSetRediscoveryWaitTimeInMilliSeconds(Convert.ToUInt32(propVal, CultureInfo.InvariantCulture));
                    break;
                case "TargetPropOverrideBusSelfDisc":
                    // Whether discovery overrides the bus's self discovery.
                    sdkCommunicator.SetOverrideSelfDisc(System.Convert.ToBoolean(propVal, CultureInfo.InvariantCulture));
                    break;
                case "TargetPropRefreshButton":
                    // When mlbValid() is false, no refresh is sent to the SDK and the REDISCOVERY
                    // activity is reported as failed with DONE_WITH_ERRORS instead.
                    if (mlbValid())
                        sdkCommunicator.TPRefreshButtonSelect();
                    else
                        activityFailed("REDISCOVERY", "DONE_WITH_ERRORS");
                    break;
                default:
                    break;
            }
            // This runs after the default case too, so even an unknown name re-reads the network
            // policy from the SDK and republishes it.
            GetSetPolicy();
        }

        /// <summary>
        /// Refreshes networkPolicy from the SDK before publishing it, so later update_NwPolicy
        /// calls republish this latest value.
        /// </summary>
        public void GetSetPolicy()
        {
            networkPolicy = sdkCommunicator.TPGetNwPolicy();
            PluginPropertyChangedEventArgs args = new PluginPropertyChangedEventArgs();
            args.UpdatedProperties.Add(new PluginProperty { Name = "NetworkPolicy", OwnerUid = this.Uid, Value = networkPolicy, PropertyType = EPluginPropertyType.STRING, PropertyUsage = EPropertyUsage.Output });
            this.Configure(this, args);
            this.NotifyPropertyChanged(args);
        }

        /// <summary>
        /// Prepares a trace folder next to the given file and points the SDK's trace and
        /// sequence-chart output at a subfolder named after that file.
        /// </summary>
        private void TestTracePath(string curFilePath)
        {
            // Example: for "C:\proj\cfg.v2.xml" this gives "C:\proj/Trace/", and the next line
            // gives "cfg".
            string traceFolderPath = Path.GetDirectoryName(curFilePath) + "/Trace/";
            // Only the text before the first dot is kept, so "cfg.v2.xml" and "cfg.xml" share the
            // same subfolder, and a name with no dot is used whole.
            string reqFileName = Path.GetFileName(curFilePath).Split(new string[]{"."}, StringSplitOptions.None)[0];
            if (!Directory.Exists(traceFolderPath))
            {
                Directory.CreateDirectory(traceFolderPath);
                // SetCurrentDirectory changes the working directory for the whole process, which
                // is why the relative CreateDirectory on the next line lands inside the trace
                // folder; other relative paths in the process resolve from there afterwards.
                Directory.SetCurrentDirectory(traceFolderPath);
                Directory.CreateDirectory(reqFileName);
            }
            else
            {
                // The working directory is switched here as well, so the relative existence check
                // and create look inside the trace folder in both branches.
                Directory.SetCurrentDirectory(traceFolderPath);
                if (!Directory.Exists(reqFileName))
                    Directory.CreateDirectory(reqFileName);
            }

            // Continuing the example, the SDK receives "C:\proj/Trace//cfg", since traceFolderPath
            // already ends in a slash before another is added.
            sdkCommunicator.SetTraceAndSeqChartPath(traceFolderPath + "/" + reqFileName);
        }

        private void LP_EnabledOutput(bool state)
        {
            sdkCommunicator.LPEnableOutput(state);
        }

        /// <summary>
        /// Runs once before the class is first used, so these maps, lists and counters are shared
        /// by every channel instance rather than held per object.
        /// </summary>
        static BaseA2BChannel()
        {
            // The per-channel maps are keyed by string, one entry per channel.
            activeFeaturesByChannel = new Dictionary<string, ActiveFeatures>();
            emulatorConfigsByChannel = new Dictionary<string, List<A2BAEmulatorConfig>>();
            powerEstimatesByChannel = new Dictionary<string, Dictionary<int, string>>();
            uiStreamConfigs = new List<A2BAUIStreamConfig>();
            hasOptoControlNode = new Dictionary<string, bool>();
            analyzerchannelcount = 0;
            startA2BAPIportNumber = 1879;
            isOptoA2B = false;
            optoA2BSubNodeNum = 0;
            optoA2BSecondaryChain = "";
            channelsPeriUidLists = new Dictionary<string, List<string>>();
            _analyzerChain = new Dictionary<string, int>();
            processorBuildsPending = true;
        }
    }
}
