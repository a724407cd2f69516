// Stand-in for the host program: the base of a plug-in's UI control. The host creates the control for a
// plug-in, gives it the plug-in's Uid and properties (Configure), asks it for its view (GetView, which
// returns the WPF element) and routes what it reports (Notify*) to the plug-in with the same Uid.
using System;
using System.Collections.Generic;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;

namespace DortaTor.TypeDefinitions.Controls
{
    public abstract class BaseSigmaStudioControl
    {
        private string uid;

        protected List<PluginProperty> _pluginProperties = new List<PluginProperty>();

        internal IPluginHostSink Host { get; set; }

        public virtual string Name => GetType().FullName;

        public virtual string Uid
        {
            get { return uid; }
            set { uid = value; }
        }

        public virtual Version VersionNumber => new Version(1, 0, 0, 0);

        public virtual object GetView(string theme)
        {
            return null;
        }

        // Keeps the plug-in's properties the host hands the control (see PropertyStore.Apply).
        public virtual void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            PropertyStore.Apply(_pluginProperties, args);
        }

        // Called once the initial load is complete.
        public virtual void FinishUpdates()
        {
        }

        public virtual void ReceiveIntraPluginMessage(IntraPluginMessageEventArgs args)
        {
        }

        protected void NotifyPropertyChanged(PluginPropertyChangedEventArgs args)
        {
            Host?.PropertyChanged(this, args);
        }

        protected void NotifyIntraPlugInMessage(IntraPluginMessageEventArgs args)
        {
            Host?.IntraPlugInMessage(this, args);
        }

        protected void NotifyInterPlugInMessage(InterPlugInMessageEventArgs args)
        {
            Host?.InterPlugInMessage(this, args);
        }

        protected void NotifyMessageEvent(MessageEventArgs args)
        {
            Host?.OutputMessage(this, this, args);
        }
    }
}
