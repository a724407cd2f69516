/*
 * Exposes an A2BPwrCal power calculator view as a plugin control and keeps its PowerCalViewModel
 * in step with the framework. Configure sends each new or updated property owned by this control's
 * Uid to the matching view model member, sometimes followed by refresh calls. Changes raised by
 * the view model go back out through PowerCal_PropertyChanged as updated plugin properties.
 * Configure detaches that handler while it writes and reattaches it at the end, so the values it
 * applies are not echoed back. An intra-plugin message keyed as a slave removal clears the power
 * breakdown data.
 */
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using DortaTor.Plugins.Channels;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.A2bSdk.Pwrcalc;
using System.Collections.Generic;
using System.ComponentModel;
using DortaTor.TypeDefinitions;
using Newtonsoft.Json;
using System;
using System.Linq;
using DortaTor.Plugins.SigmaStudioControls.Properties;

namespace DortaTor.Plugins.SigmaStudioControls.Channels.A2B
{
    // The transceiver plug-ins (referenced for AssignTabInfo) declare the namespace DortaTor.Plugins.Resources, which
    // would otherwise hide this assembly's own table.
    using Resources = DortaTor.Plugins.SigmaStudioControls.Properties.Resources;

    public sealed class PwrUI : BaseSigmaStudioControl
    {
        #region  Class Members
        /// <summary>
        /// Created once in the constructor. GetView hands out this same instance, so every caller
        /// shares one view and its ViewModel.
        /// </summary>
        A2BPwrCal pwrCal;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates an instance of this class
        /// </summary>
        public PwrUI()
        {
            pwrCal = new A2BPwrCal();
        }
        #endregion

        #region Methods
        public override object GetView(string theme)
        {
            // The theme argument is ignored.
            return pwrCal;
        }
        #endregion

        #region Overrides
        string uid;
        public override string Uid { get { return uid; } set { uid = value; } }

        /// <summary>
        /// Gets the plugin name
        /// </summary>
        public override string Name
        {
            get
            {
                // A fixed name string that names the calculator type, not this class.
                return "DortaTor.Plugins.SigmaStudioControls.Channels.A2B.A2BPwrCal";
            }
        }

        /// <summary>
        /// Gets the version of this plugin.
        /// </summary>
        public override Version VersionNumber
        {
            get
            {
                return new Version(1, 0, 0, 0);
            }
        }

        /// <summary>
        /// Configures the UI for this plugin.
        /// </summary>
        /// <param name="sender">Framework instance</param>
        /// <param name="args">List of properties updates that can be consumed by this plugin</param>
        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
            // Unsubscribing first, together with the matching subscribe at the end, keeps repeated
            // Configure calls from attaching the handler more than once.
            pwrCal.ViewModel.PropertyChanged -= PowerCal_PropertyChanged;
            // The whole batch is processed only if at least one property belongs to this plugin's
            // Uid. After that, each property owned by this Uid is matched by name.
            if (args.NewProperties.Any(c => c.OwnerUid == Uid))
            {
                foreach (var prop in args.NewProperties.Where(c => c.OwnerUid == Uid))
                {
                    if (prop.Name == nameof(PowerCalViewModel.EnblPowerSection))
                    {
                        // Convert.ToBoolean maps a null value to false and throws on text it
                        // cannot parse. Likewise, the ToUInt32 conversions give 0 for null and
                        // throw on negative or out-of-range values.
                        pwrCal.ViewModel.EnblPowerSection = System.Convert.ToBoolean(prop.Value);
                    }
                    else if (prop.Name == nameof(PowerCalViewModel.NodeNames))
                    {
                        // The as cast yields null when the value is not this exact dictionary
                        // type, so a mismatched value clears NodeNames instead of throwing.
                        pwrCal.ViewModel.NodeNames = prop.Value as Dictionary<int, string>;
                    }
                    else if (prop.Name == nameof(PowerCalViewModel.PwrCalcSubNodeCnt))
                    {
                        pwrCal.ViewModel.PwrCalcSubNodeCnt = System.Convert.ToUInt32(prop.Value);
                    }
                    else if (prop.Name == nameof(PowerCalViewModel.PowerParams))
                    {
                        pwrCal.ViewModel.PowerParams = prop.Value as PowerCalcParams;
                    }
                    else if (prop.Name == nameof(PowerCalViewModel.NodePowerMode))
                    {
                        // Modes are assigned before both refreshes so that the power parameters
                        // and cable lengths are recomputed from the new modes.
                        pwrCal.ViewModel.NodePowerMode = prop.Value as Dictionary<int, bool>;
                        pwrCal.ViewModel.UpdateUIPowerParamProperties();
                        pwrCal.ViewModel.UpdateCableLenParams();
                    }
                    else if (prop.Name == nameof(PowerCalViewModel.ASideCableLen))
                    {
                        pwrCal.ViewModel.ASideCableLen = prop.Value as Dictionary<int, float>;
                    }
                    else if (prop.Name == nameof(PowerCalViewModel.SelectedIndex))
                    {
                        // The incoming value is never read. Any SelectedIndex entry clears the
                        // breakdown, disables it and forces the index back to 0.
                        pwrCal.ViewModel.ClrPwrBreakDwnData();
                        pwrCal.ViewModel.EnablePowerBreakDown = false;
                        pwrCal.ViewModel.SelectedIndex = 0;
                    }
                    else if (prop.Name == nameof(PowerCalViewModel.PwrCalcProp))
                    {
                        pwrCal.ViewModel.PwrCalcProp = prop.Value as PowerParamForCalc;
                        if (pwrCal.ViewModel.PwrCalcProp == null)
                        {
                            // Used when the value is not already a PowerParamForCalc object. The
                            // value is turned into a string and parsed as JSON, so a JSON text
                            // value still produces an object, while text that is not valid JSON
                            // throws.
                            pwrCal.ViewModel.PwrCalcProp = (PowerParamForCalc)JsonConvert.DeserializeObject(System.Convert.ToString(prop.Value), typeof(PowerParamForCalc));
                        }

                        pwrCal.ViewModel.UpdateUIPowerParamProperties();
                    }
                }
            }
            // Updated properties follow their own table. PwrOpParams is handled only here. An
            // NodePowerMode update refreshes only the power parameters, and an ASideCableLen
            // update refreshes the cable lengths.
            if (args.UpdatedProperties.Any(c => c.OwnerUid == Uid))
            {
                foreach (var prop in args.UpdatedProperties.Where(c => c.OwnerUid == Uid))
                {
                    if (prop.Name == nameof(PowerCalViewModel.EnblPowerSection))
                    {
                        pwrCal.ViewModel.EnblPowerSection = System.Convert.ToBoolean(prop.Value);
                    }
                    else if (prop.Name == nameof(PowerCalViewModel.PwrCalcSubNodeCnt))
                    {
                        pwrCal.ViewModel.PwrCalcSubNodeCnt = System.Convert.ToUInt32(prop.Value);
                    }
                    else if (prop.Name == nameof(PowerCalViewModel.NodeNames))
                    {
                        pwrCal.ViewModel.NodeNames = prop.Value as Dictionary<int, string>;
                    }
                    else if (prop.Name == nameof(PowerCalViewModel.PwrOpParams))
                    {
                        // The breakdown is enabled before the new calculation results are
                        // assigned.
                        pwrCal.ViewModel.EnablePowerBreakDown = true;
                        pwrCal.ViewModel.PwrOpParams = prop.Value as DortaTor.A2bSdk.Pwrcalc.PwrCalc;
                    }
                    else if (prop.Name == nameof(PowerCalViewModel.NodePowerMode))
                    {
                        pwrCal.ViewModel.NodePowerMode = prop.Value as Dictionary<int, bool>;
                        pwrCal.ViewModel.UpdateUIPowerParamProperties();
                    }
                    else if (prop.Name == nameof(PowerCalViewModel.ASideCableLen))
                    {
                        pwrCal.ViewModel.ASideCableLen = prop.Value as Dictionary<int, float>;
                        pwrCal.ViewModel.UpdateCableLenParams();
                    }
                    else if (prop.Name == nameof(PowerCalViewModel.SelectedIndex))
                    {
                        pwrCal.ViewModel.ClrPwrBreakDwnData();
                        pwrCal.ViewModel.EnablePowerBreakDown = false;
                        pwrCal.ViewModel.SelectedIndex = 0;
                    }
                    else if (prop.Name == nameof(PowerCalViewModel.PwrCalcProp))
                    {
                        // The update value is not read here. The view model only recomputes its
                        // power parameter properties from the state it already holds.
                        pwrCal.ViewModel.UpdatePowerParamProperies();
                    }
                }
            }
            // Reattached only after every property is applied, so view model changes made from now
            // on are reported again.
            pwrCal.ViewModel.PropertyChanged += PowerCal_PropertyChanged;
        }

        public override void ReceiveIntraPluginMessage(IntraPluginMessageEventArgs args)
        {
            base.ReceiveIntraPluginMessage(args);
            // The check looks only at the message key, so any message carrying the slave-removal
            // key clears the breakdown whatever its value.
            if (args.Messages.Any(t => t.Key == Resources.Strings.A2BMaster_Control_OnSlaveRemove))
            {
                pwrCal.ViewModel.ClrPwrBreakDwnData();
            }
        }
        #endregion

        #region Private Methods
        private void PowerCal_PropertyChanged(object c, PropertyChangedEventArgs e)
        {
            var viewModel = c as PowerCalViewModel;
            if (viewModel != null)
            {
                // Reflection looks up the raised name as a property of the view model. A name that
                // matches no public property gives null, and nothing is copied.
                var pi = viewModel.GetType().GetProperty(e.PropertyName);
                PluginProperty prop = null;
                var args = new PluginPropertyChangedEventArgs();
                if (pi != null)
                {
                    // Only names registered as plugin properties are sent out. SingleOrDefault
                    // throws if two registered properties share the name.
                    prop = _pluginProperties.SingleOrDefault(t => t.Name == pi.Name);
                    if (prop != null)
                    {
                        args = new PluginPropertyChangedEventArgs();
                        // The current value is read back from the view model by reflection and
                        // stamped with this control's Uid.
                        var pluginProp = new PluginProperty { Name = prop.Name, Value = pi.GetValue(viewModel), OwnerUid = Uid };
                        args.UpdatedProperties.Add(pluginProp);
                    }
                }
                // This is called even when nothing matched. In that case it passes args that hold
                // no updated property.
                NotifyPropertyChanged(args);
            }
        }
        #endregion
    }
}
