// Stand-in for the host program: the base of every plug-in. It keeps the plug-in's properties and pins
// (Configure applies the change sets the host or the plug-in passes in) and hands what the plug-in
// reports (Notify*) to the host runtime that created it.
using System;
using System.Collections.Generic;
using System.Linq;
using DortaTor.TypeDefinitions.Events;

namespace DortaTor.TypeDefinitions.Plugins
{
    // What a plug-in or control reports to the host; the host runtime implements it.
    public interface IPluginHostSink
    {
        void PropertyChanged(object source, PluginPropertyChangedEventArgs args);

        void InterPlugInMessage(object source, InterPlugInMessageEventArgs args);

        void IntraPlugInMessage(object source, IntraPluginMessageEventArgs args);

        void PinChanged(object source, PinChangedEventArgs args);

        void ChildChanged(object source, PluginChildChangedEventArgs args);

        void ApplicationOperation(object source, object sender, ApplicationEventArgs args);

        void OutputMessage(object source, object sender, MessageEventArgs args);
    }

    public abstract class BasePlugin : IPlugin
    {
        // Names of properties the host keeps for every plug-in.
        public const string PROPERTY_PLUGININSTANCENAME = "PluginInstanceName";
        public const string PROPERTY_PLUGINHIERARCHY = "PluginHierarchy";
        public const string PROPERTY_DISCOVERYstatus = "DiscoveryStatus";
        public const string PROPERTY_PLUGINPINDEFINITIONS_INPUT = "PluginPinDefinitionsInput";
        public const string PROPERTY_PLUGINPINDEFINITIONS_OUTPUT = "PluginPinDefinitionsOutput";

        // Set by the host runtime just before it constructs a plug-in, so that the plug-in has its Uid
        // and its host while its constructor runs. A plug-in constructed by other code gets neither.
        [ThreadStatic]
        internal static IPluginHostSink PendingHost;

        [ThreadStatic]
        internal static string PendingUid;

        [ThreadStatic]
        internal static Type PendingType;

        protected List<PluginProperty> _pluginProperties = new List<PluginProperty>();

        protected List<PinDefinition> _pinDefinitions = new List<PinDefinition>();

        protected BasePlugin()
        {
            if (PendingHost != null && PendingType == GetType())
            {
                Host = PendingHost;
                Uid = PendingUid;
                PendingHost = null;
                PendingUid = null;
                PendingType = null;
            }
        }

        internal IPluginHostSink Host { get; set; }

        public string Uid { get; set; }

        public IReadOnlyCollection<PluginProperty> PluginProperties => _pluginProperties;

        public IReadOnlyCollection<PinDefinition> PinDefinitions => _pinDefinitions;

        public virtual string Name => GetType().FullName;

        public virtual string Caption => Name;

        public virtual string UiReference => null;

        public virtual string DefaultExpandedUiReference => null;

        public virtual string Documentation => null;

        public virtual string TreeHierarchy => null;

        public virtual Version VersionNumber => new Version(1, 0, 0, 0);

        public virtual bool IsDownloadable => false;

        public virtual bool IsEditable => false;

        public virtual bool IsConfigurable => false;

        public virtual bool IsViewable => false;

        public virtual bool IsControlsActiveInViewableMode => false;

        public virtual bool IsDoubleClickToConfigure => false;

        public virtual EPluginUpgradeType UpgradeType => EPluginUpgradeType.None;

        public virtual IDictionary<string, string> AdditionalConfigViews => new Dictionary<string, string>();

        // Applies a change set to the property store (see PropertyStore.Apply).
        public virtual void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            PropertyStore.Apply(_pluginProperties, args);
        }

        // Applies a pin change set to the pin list: new pins are added (replacing one of the same name),
        // updated ones replace the pin of that name, deleted ones are removed by name.
        public void Configure(object sender, PinChangedEventArgs args)
        {
            if (args == null)
            {
                return;
            }

            foreach (var pin in args.NewPins.Where(p => p != null).ToList())
            {
                var index = _pinDefinitions.FindIndex(p => p.Name == pin.Name);
                if (index >= 0)
                {
                    _pinDefinitions[index] = pin;
                }
                else
                {
                    _pinDefinitions.Add(pin);
                }
            }

            foreach (var pin in args.UpdatedPins.Where(p => p != null).ToList())
            {
                var index = _pinDefinitions.FindIndex(p => p.Name == pin.Name);
                if (index >= 0)
                {
                    _pinDefinitions[index] = pin;
                }
            }

            foreach (var pin in args.DeletedPins.Where(p => p != null).ToList())
            {
                _pinDefinitions.RemoveAll(p => p.Name == pin.Name);
            }
        }

        public virtual void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args)
        {
        }

        public virtual void ReceiveIntraPluginMessage(IntraPluginMessageEventArgs args)
        {
        }

        // Called once after the plug-in is created or loaded.
        public virtual void PostPluginInitialize()
        {
        }

        // Called once the initial load is complete.
        public virtual void FinishUpdates()
        {
        }

        public virtual void HandleDelete()
        {
        }

        protected virtual void CalculateAndUpdatePinPositions()
        {
        }

        protected void NotifyPropertyChanged(PluginPropertyChangedEventArgs args)
        {
            Host?.PropertyChanged(this, args);
        }

        protected void NotifyInterPlugInMessage(InterPlugInMessageEventArgs args)
        {
            Host?.InterPlugInMessage(this, args);
        }

        protected void NotifyIntraPlugInMessage(IntraPluginMessageEventArgs args)
        {
            Host?.IntraPlugInMessage(this, args);
        }

        protected void NotifyPinChange(PinChangedEventArgs args)
        {
            Host?.PinChanged(this, args);
        }

        protected void NotifyChildChanged(PluginChildChangedEventArgs args)
        {
            Host?.ChildChanged(this, args);
        }

        protected void NotifyApplicationOperationEvent(object sender, ApplicationEventArgs args)
        {
            Host?.ApplicationOperation(this, sender, args);
        }

        // Lines for the host's output window.
        protected void OutputMessageEventHandler(object sender, MessageEventArgs args)
        {
            Host?.OutputMessage(this, sender, args);
        }
    }

    // The host's property store behind _pluginProperties, shared by plug-ins and their controls.
    internal static class PropertyStore
    {
        // New properties are added (replacing one of the same name), updated ones set the stored value
        // (or are added when not stored yet), deleted ones are removed by name.
        internal static void Apply(List<PluginProperty> store, PluginPropertyChangedEventArgs args)
        {
            if (args == null)
            {
                return;
            }

            foreach (var property in args.NewProperties.ToList())
            {
                var index = store.FindIndex(p => p.Name == property.Name);
                if (index >= 0)
                {
                    store[index] = property;
                }
                else
                {
                    store.Add(property);
                }
            }

            foreach (var property in args.UpdatedProperties.ToList())
            {
                var stored = store.Find(p => p.Name == property.Name);
                if (stored == null)
                {
                    store.Add(property);
                }
                else if (!ReferenceEquals(stored, property))
                {
                    stored.Value = property.Value;
                }
            }

            foreach (var property in args.DeletedProperties.ToList())
            {
                store.RemoveAll(p => p.Name == property.Name);
            }
        }
    }
}
