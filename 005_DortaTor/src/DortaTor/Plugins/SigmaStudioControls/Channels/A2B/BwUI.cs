/*
 * Connects a plugin host's property events to a bandwidth-calculation view. Configure takes the
 * new and updated plugin properties whose OwnerUid matches this control's Uid and copies their
 * values onto the view's view model. bw_cal_PropertyChanged works the other way: it turns
 * view-model property changes into plugin property updates sent through NotifyPropertyChanged.
 * Configure detaches that handler before writing and reattaches it afterwards, so its own writes
 * are not sent back to the host.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.BWcalc;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace DortaTor.Plugins.SigmaStudioControls.Channels.A2B
{
    public sealed class BwUI : BaseSigmaStudioControl
    {
        A2BBwCal m_ViewPageInstance;

        string m_Uid;
        public BwUI()
        {
            // The view is created once, and its view model is the object that Configure writes to
            // and later listens on.
            m_ViewPageInstance = new A2BBwCal();
        }
        /// <summary>
        /// The theme argument is ignored, and every call returns the same view instance.
        /// </summary>
        public override object GetView(string theme)
        {
            return m_ViewPageInstance;
        }
        public override string Uid { get => m_Uid; set => m_Uid = value; }
        public override string Name => "DortaTor.Plugins.SigmaStudioControls.Channels.A2B.A2BBwCal";
        public override Version VersionNumber => new Version(1, 0, 0, 0);
        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);

            // Detaching here and attaching again at the end keeps a single subscription across
            // repeated Configure calls, for a standard event. It also means none of the
            // assignments below raise outgoing updates.
            m_ViewPageInstance.ViewModel.PropertyChanged -= bw_cal_PropertyChanged;

            // Only the properties that carry this control's Uid are matched by name.
            if (args.NewProperties.Any(s => s.OwnerUid == Uid))
            {
                foreach (PluginProperty _p in args.NewProperties.Where(s => s.OwnerUid == Uid))
                {
                    if (_p.Name == "DiscoveryStatus")
                    {
                        // A single discovery flag sets both the link status and whether the
                        // bandwidth section is enabled.
                        m_ViewPageInstance.ViewModel.BwLinkStatus = Convert.ToBoolean(_p.Value);
                        m_ViewPageInstance.ViewModel.EnblBandwidth_section = Convert.ToBoolean(_p.Value);
                    }
                    else if (_p.Name == "NetworkPolicy")
                        m_ViewPageInstance.ViewModel.NetworkPolicy = _p.Value as A2bNwPolicy;
                    else if (_p.Name == "NodeNames")
                        m_ViewPageInstance.ViewModel.NodeNames = _p.Value as Dictionary<int, string>;
                    else if (_p.Name == "BWCalInputData")
                    {
                        // The value may arrive as a BwParams object or in a serialized form. In
                        // the second case the as-casts give null, and the value is converted to a
                        // string and deserialized with Json.NET.
                        var nwParams = _p.Value as BwParams;
                        m_ViewPageInstance.ViewModel.BwCalcNwParams = _p.Value as BwParams;
                        if (m_ViewPageInstance.ViewModel.BwCalcNwParams == null)
                        {
                            m_ViewPageInstance.ViewModel.BwCalcNwParams = (BwParams)JsonConvert.DeserializeObject(Convert.ToString(_p.Value), typeof(BwParams));
                            // This second deserialization gives nwParams its own instance, with
                            // the same contents as BwCalcNwParams rather than the same object.
                            nwParams = (BwParams)JsonConvert.DeserializeObject(Convert.ToString(_p.Value), typeof(BwParams));
                        }
                        // Unlike the lines below it, this line reads the cable length from the
                        // view model's copy rather than from nwParams.
                        m_ViewPageInstance.ViewModel.OverallCableLength = m_ViewPageInstance.ViewModel.BwCalcNwParams.overAllCableLen;
                        m_ViewPageInstance.ViewModel.BwIsAccurate = nwParams.OptimizedRespCyc;
                        m_ViewPageInstance.ViewModel.ChkFormulaB = nwParams.bFormulaB;
                        m_ViewPageInstance.ViewModel.ChkFormulaA = nwParams.bFormulaA;
                        m_ViewPageInstance.ViewModel.ChkAutoCalculate = nwParams.bAutoCalcCheckbox;
                        m_ViewPageInstance.ViewModel.ChkEditRESPCYCS = nwParams.bManualRespCycleCalc;
                        m_ViewPageInstance.ViewModel.BwIsConservative = nwParams.ConservativeRespcyc;
                        m_ViewPageInstance.ViewModel.CntCableDelay = nwParams.cableDelayns;
                        // Only exactly 48000 shows "48 kHz". Any other rate, for example 96000, is
                        // displayed as "44.1 kHz".
                        m_ViewPageInstance.ViewModel.SampleRate = nwParams.SampleRateHz == 48000 ? "48 kHz" : "44.1 kHz";
                    }
                    else if (_p.Name == "RefreshRespTime")
                        m_ViewPageInstance.ViewModel.MainNodeRespCycle = Convert.ToUInt16(_p.Value);

                }
            }
            // Updated properties are applied after new ones. If one name appears in both lists,
            // the updated value is assigned last and wins.
            if (args.UpdatedProperties.Any(s => s.OwnerUid == Uid))
            {
                foreach (PluginProperty _p in args.UpdatedProperties.Where(s => s.OwnerUid == Uid))
                {
                    // The register and count readbacks are handled only here, not among the new
                    // properties.
                    if (_p.Name == "bw_cal_link_status_prop")
                        m_ViewPageInstance.ViewModel.BwCalcReadReg = Convert.ToInt32(_p.Value);
                    else if (_p.Name == "BWCalGettSubNodeCnt")
                        m_ViewPageInstance.ViewModel.BwCalcSubCnt = Convert.ToUInt32(_p.Value);
                    else if (_p.Name == "NodeNames")
                        m_ViewPageInstance.ViewModel.NodeNames = _p.Value as Dictionary<int, string>;
                    else if (_p.Name == "NetworkPolicy")
                        m_ViewPageInstance.ViewModel.NetworkPolicy = _p.Value as A2bNwPolicy;
                    else if (_p.Name == "DiscoveryStatus")
                    {
                        m_ViewPageInstance.ViewModel.BwLinkStatus = Convert.ToBoolean(_p.Value);
                        m_ViewPageInstance.ViewModel.EnblBandwidth_section = Convert.ToBoolean(_p.Value);
                    }
                    else if (_p.Name == "BWReadTotalDnA")
                        m_ViewPageInstance.ViewModel.BwCalcTotalDnA = Convert.ToInt32(_p.Value);
                    else if (_p.Name == "BWReadTotalUpB")
                        m_ViewPageInstance.ViewModel.BwCalcTotalUpB = Convert.ToInt32(_p.Value);
                    else if (_p.Name == "BWCalResultData")
                    {
                        // Chart breakdown is switched on whenever result data arrives, before the
                        // details are assigned.
                        m_ViewPageInstance.ViewModel.EnableChartBreakDown = true;
                        m_ViewPageInstance.ViewModel.BwDetails = _p.Value as BwCalc;
                    }
                    else if (_p.Name == "BWCalInputData")
                    {
                        // This is the same fallback as in the new-properties path. Here the cable
                        // length is taken from nwParams and set last.
                        var nwParams = _p.Value as BwParams;
                        m_ViewPageInstance.ViewModel.BwCalcNwParams = _p.Value as BwParams;
                        if (m_ViewPageInstance.ViewModel.BwCalcNwParams == null)
                        {
                            m_ViewPageInstance.ViewModel.BwCalcNwParams = (BwParams)JsonConvert.DeserializeObject(Convert.ToString(_p.Value), typeof(BwParams));
                            nwParams = (BwParams)JsonConvert.DeserializeObject(Convert.ToString(_p.Value), typeof(BwParams));
                        }
                        m_ViewPageInstance.ViewModel.BwIsAccurate = nwParams.OptimizedRespCyc;
                        m_ViewPageInstance.ViewModel.ChkFormulaB = nwParams.bFormulaB;
                        m_ViewPageInstance.ViewModel.ChkFormulaA = nwParams.bFormulaA;
                        m_ViewPageInstance.ViewModel.ChkAutoCalculate = nwParams.bAutoCalcCheckbox;
                        m_ViewPageInstance.ViewModel.ChkEditRESPCYCS = nwParams.bManualRespCycleCalc;
                        m_ViewPageInstance.ViewModel.BwIsConservative = nwParams.ConservativeRespcyc;
                        m_ViewPageInstance.ViewModel.CntCableDelay = nwParams.cableDelayns;
                        m_ViewPageInstance.ViewModel.SampleRate = nwParams.SampleRateHz == 48000 ? "48 kHz" : "44.1 kHz";
                        m_ViewPageInstance.ViewModel.OverallCableLength = nwParams.overAllCableLen;
                    }
                    else if (_p.Name == "RefreshRespTime")
                        m_ViewPageInstance.ViewModel.MainNodeRespCycle = Convert.ToUInt16(_p.Value);
                }
            }
            // The handler is reattached only after every assignment above, so later changes made
            // through the view are forwarded again.
            m_ViewPageInstance.ViewModel.PropertyChanged += bw_cal_PropertyChanged;
        }


        private void bw_cal_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Change notifications from any sender other than a BwCalViewModel are ignored.
            var s = sender as BwCalViewModel;
            if (s != null)
            {
                // Reflection looks up the changed property by its name so that its current value
                // can be read.
                var propertyInfo = s.GetType().GetProperty(e.PropertyName);
                PluginPropertyChangedEventArgs args = new PluginPropertyChangedEventArgs();

                if (propertyInfo != null)
                {
                    // A change is forwarded only if a registered plugin property has the same
                    // name. SingleOrDefault throws if two registered properties share that name.
                    var p_property = _pluginProperties.SingleOrDefault(t => t.Name == propertyInfo.Name);
                    if (p_property != null)
                    {
                        args = new PluginPropertyChangedEventArgs();
                        PluginProperty p = new PluginProperty()
                        {
                            Name = p_property.Name,
                            Value = propertyInfo.GetValue(s),
                            OwnerUid = Uid
                        };
                        args.UpdatedProperties.Add(p);
                    }
                }

                // This runs even when nothing matched. In that case the host receives arguments
                // with an empty UpdatedProperties list.
                NotifyPropertyChanged(args);
            }



        }
    }
}
