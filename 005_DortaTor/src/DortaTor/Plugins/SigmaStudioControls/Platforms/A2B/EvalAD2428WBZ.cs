/*
 * Plugin control that shows a Minimized view and copies one named property, addressed to this
 * control's Uid, into the view model's nodeStatus. Configure is the only input path. It first lets
 * the base class handle the arguments, then applies matching new properties, then matching updated
 * ones. An updated value therefore overrides a new value that arrives in the same call.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2428WBZInternals;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using System;
using System.Linq;

namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B
{
  public sealed class EvalAD2428WBZ : BaseSigmaStudioControl
  {
    private Minimized viewInstance;

    private string controlUid;

    public EvalAD2428WBZ()
    {
      // This runs before the view is created; the view is built once here and kept for the
      // control's lifetime.
      CjCckDj4bRKAwY0YKG.ux87Kwm5QC0QkAf7Ly.ItDVBkWz8HmCX();
      this.viewInstance = new Minimized();
    }

    public override string Name => d48H9NOLkN9AyVhSvp.YuBeOxQLI85vKtxHgm.tmdtx6afYS(39220);

    public override Version VersionNumber => new Version(1, 0, 0, 0);

    /// <summary>
    /// The theme is ignored, so every call returns the same view instance.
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
      string uid = Uid;
      // Uid is copied to a local so the lambda captures the value read at this point. The whole
      // list is scanned once any property is owned here, and names are matched only for this
      // owner.
      if (System.Linq.Enumerable.Any(args.NewProperties, c => c.OwnerUid == uid))
      {
        foreach (PluginProperty newProperty in args.NewProperties)
        {
          // A value that is not a NodeDiscoveryStatus becomes null through the as cast. If several
          // properties match, the last one in the list wins.
          if (newProperty.OwnerUid == uid && newProperty.Name == d48H9NOLkN9AyVhSvp.YuBeOxQLI85vKtxHgm.tmdtx6afYS(26286))
            viewInstance.ViewModel.nodeStatus = newProperty.Value as NodeDiscoveryStatus;
        }
      }
      string uid2 = Uid;
      // While Uid is null, only properties whose OwnerUid is also null count as owned.
      if (!System.Linq.Enumerable.Any(args.UpdatedProperties, c => c.OwnerUid == uid2))
        return;
      foreach (PluginProperty updatedProperty in args.UpdatedProperties)
      {
        if (updatedProperty.OwnerUid == uid2 && updatedProperty.Name == d48H9NOLkN9AyVhSvp.YuBeOxQLI85vKtxHgm.tmdtx6afYS(26286))
          viewInstance.ViewModel.nodeStatus = updatedProperty.Value as NodeDiscoveryStatus;
      }
    }
  }
}
