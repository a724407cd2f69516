/*
 * Plugin control that binds two ways with its Minimized view model. Configure pushes two named
 * properties owned by this control into the view model: SelectedItem as a string, and nodeStatus.
 * ViewInstance_PropertyChanged sends view-model changes back out through NotifyPropertyChanged.
 * The handler is detached while incoming values are applied and attached again at the end, so
 * values coming from Configure are not echoed back as updates. Changes made in the view before the
 * first Configure call are not reported, because that is where the handler is first attached.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2430WD1BZInternals;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B
{
  public sealed class EvalAD2430WD1BZ : BaseSigmaStudioControl
  {
    private Minimized viewInstance;

    private string controlUid;

    public EvalAD2430WD1BZ()
    {
      CjCckDj4bRKAwY0YKG.ux87Kwm5QC0QkAf7Ly.ItDVBkWz8HmCX();
      this.viewInstance = new Minimized();
    }

    public override string Name => d48H9NOLkN9AyVhSvp.YuBeOxQLI85vKtxHgm.tmdtx6afYS(39508);

    public override Version VersionNumber => new Version(1, 0, 0, 0);

    public override object GetView(string theme)
    {
      return this.viewInstance;
    }

    public override string Uid
    {
      get
      {
        return controlUid;
      }
      set
      {
        controlUid = value;
      }
    }

    public override void Configure(object sender, PluginPropertyChangedEventArgs args)
    {
      base.Configure(sender, args);
      // Removing first also stops repeated Configure calls from attaching the handler twice;
      // removing a handler that is not attached does nothing.
      viewInstance.ViewModel.PropertyChanged -= ViewInstance_PropertyChanged;
      string uid = Uid;
      if (System.Linq.Enumerable.Any(args.NewProperties, c => c.OwnerUid == uid))
      {
        foreach (PluginProperty newProperty in args.NewProperties)
        {
          // Convert.ToString turns a null value into an empty string rather than null.
          if (newProperty.OwnerUid == uid && newProperty.Name == d48H9NOLkN9AyVhSvp.YuBeOxQLI85vKtxHgm.tmdtx6afYS(26328))
            viewInstance.ViewModel.SelectedItem = Convert.ToString(newProperty.Value);
          if (newProperty.OwnerUid == uid && newProperty.Name == d48H9NOLkN9AyVhSvp.YuBeOxQLI85vKtxHgm.tmdtx6afYS(26286))
            viewInstance.ViewModel.nodeStatus = newProperty.Value as NodeDiscoveryStatus;
        }
      }
      string uid2 = Uid;
      if (System.Linq.Enumerable.Any(args.UpdatedProperties, c => c.OwnerUid == uid2))
      {
        foreach (PluginProperty updatedProperty in args.UpdatedProperties)
        {
          if (updatedProperty.OwnerUid == uid2 && updatedProperty.Name == d48H9NOLkN9AyVhSvp.YuBeOxQLI85vKtxHgm.tmdtx6afYS(26328))
            viewInstance.ViewModel.SelectedItem = Convert.ToString(updatedProperty.Value);
          if (updatedProperty.OwnerUid == uid2 && updatedProperty.Name == d48H9NOLkN9AyVhSvp.YuBeOxQLI85vKtxHgm.tmdtx6afYS(26286))
            viewInstance.ViewModel.nodeStatus = updatedProperty.Value as NodeDiscoveryStatus;
        }
      }
      // From here on, each change the view model raises reaches ViewInstance_PropertyChanged.
      viewInstance.ViewModel.PropertyChanged += ViewInstance_PropertyChanged;
    }

    private void ViewInstance_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      PluginPropertyChangedEventArgs pluginPropertyChangedEventArgs = null;
      MinimizedViewModel minimizedViewModel = sender as MinimizedViewModel;
      if (minimizedViewModel == null)
        return;
      // SingleOrDefault returns null when no stored property has the raised name, and it throws if
      // more than one has it.
      PluginProperty pluginProperty = System.Linq.Enumerable.SingleOrDefault(_pluginProperties, t => t.Name == e.PropertyName);
      if ((object)pluginProperty == null)
        return;
      // The view-model property is found by the raised name through reflection, so a stored plugin
      // property's name must equal the view-model property's name.
      PropertyInfo property = minimizedViewModel.GetType().GetProperty(e.PropertyName);
      // Both the stored entry and the outgoing copy get the value. For example, a change to a
      // view-model property matching one stored entry with owner X sends one updated property
      // carrying that name, the new value and owner X.
      pluginProperty.Value = property.GetValue(minimizedViewModel);
      PluginProperty pluginProperty2 = new PluginProperty()
      {
        Name = pluginProperty.Name,
        Value = property.GetValue(minimizedViewModel),
        OwnerUid = pluginProperty.OwnerUid
      };
      pluginPropertyChangedEventArgs = new PluginPropertyChangedEventArgs();
      pluginPropertyChangedEventArgs.UpdatedProperties.Add(pluginProperty2);
      NotifyPropertyChanged(pluginPropertyChangedEventArgs);
    }
  }
}
