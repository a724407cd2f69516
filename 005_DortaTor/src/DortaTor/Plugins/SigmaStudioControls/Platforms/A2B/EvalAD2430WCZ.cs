/*
 * Plugin control that presents a Minimized view and writes one named property owned by its Uid
 * into the view model's nodeStatus. New properties are applied first and updated ones second, so
 * within a single Configure call an update replaces a new value.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2430WCZInternals;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using System;
using System.Linq;

namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B
{
  public sealed class EvalAD2430WCZ : BaseSigmaStudioControl
  {
    private Minimized viewInstance;

    private string controlUid;

    public EvalAD2430WCZ()
    {
      // This is called before the single view instance is built; that instance is reused for the
      // control's lifetime.
      CjCckDj4bRKAwY0YKG.ux87Kwm5QC0QkAf7Ly.ItDVBkWz8HmCX();
      this.viewInstance = new Minimized();
    }

    public override string Name => d48H9NOLkN9AyVhSvp.YuBeOxQLI85vKtxHgm.tmdtx6afYS(39804);

    public override Version VersionNumber => new Version(1, 0, 0, 0);

    /// <summary>
    /// The theme argument is unused, so each call gets the same view object.
    /// </summary>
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
      // Uid is read inside the lambda, so each element sees the current value, not a captured
      // copy. Only the properties owned by this control are applied.
      if (System.Linq.Enumerable.Any(args.NewProperties, c => c.OwnerUid == Uid))
      {
        foreach (PluginProperty newProperty in args.NewProperties)
        {
          // Values of another type are stored as null by the as cast. When several entries match,
          // the last one is kept.
          if (newProperty.OwnerUid == Uid && newProperty.Name == d48H9NOLkN9AyVhSvp.YuBeOxQLI85vKtxHgm.tmdtx6afYS(26286))
            viewInstance.ViewModel.nodeStatus = newProperty.Value as NodeDiscoveryStatus;
        }
      }
      // Returning here only ends the method early, because nothing follows the loop. A null Uid
      // matches only properties with a null OwnerUid.
      if (!System.Linq.Enumerable.Any(args.UpdatedProperties, c => c.OwnerUid == Uid))
        return;
      foreach (PluginProperty updatedProperty in args.UpdatedProperties)
      {
        if (updatedProperty.OwnerUid == Uid && updatedProperty.Name == d48H9NOLkN9AyVhSvp.YuBeOxQLI85vKtxHgm.tmdtx6afYS(26286))
          viewInstance.ViewModel.nodeStatus = updatedProperty.Value as NodeDiscoveryStatus;
      }
    }
  }
}
