/*
 * Declares two callback delegate types: one takes an event string and object, the other
 * property-change args.
 */
using System;

namespace DortaTor.TypeDefinitions.Plugins
{
    public delegate void ProcessViewModelEvents(string nodeEvent, Object args);
    public delegate void NotifyPropertyChangedDelegate(DortaTor.TypeDefinitions.Events.PluginPropertyChangedEventArgs e);
}
