/*
 * Plugin control that shows a Minimized view and keeps the view model's nodeStatus in step with
 * one named property owned by its Uid. New properties are applied before updated ones, so an
 * update in the same call has the final say.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2433WBZInternals;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using System;
using System.Linq;

namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B
{
  public sealed class EvalAD2433WBZ : BaseSigmaStudioControl
  {
    private Minimized viewInstance;

    private string controlUid;

    public EvalAD2433WBZ()
    {
      // This runs first, and then the one view instance used for the whole lifetime is created.
      CjCckDj4bRKAwY0YKG.ux87Kwm5QC0QkAf7Ly.ItDVBkWz8HmCX();
      this.viewInstance = new Minimized();
    }

    public override string Name => d48H9NOLkN9AyVhSvp.YuBeOxQLI85vKtxHgm.tmdtx6afYS(40396);

    public override Version VersionNumber => new Version(1, 0, 0, 0);

    /// <summary>
    /// The theme is ignored and the same view object is returned each time.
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
      // Uid is read inside the lambda rather than copied. Once any property is owned here, names
      // are matched only for this owner.
      if (System.Linq.Enumerable.Any(args.NewProperties, c => c.OwnerUid == Uid))
      {
        foreach (PluginProperty newProperty in args.NewProperties)
        {
          // A value of another type becomes null through the as cast; among several matches the
          // last one wins.
          if (newProperty.OwnerUid == Uid && newProperty.Name == d48H9NOLkN9AyVhSvp.YuBeOxQLI85vKtxHgm.tmdtx6afYS(26286))
            viewInstance.ViewModel.nodeStatus = newProperty.Value as NodeDiscoveryStatus;
        }
      }
      // Returning here is only an early exit, since the loop is the last step. A null Uid matches
      // properties whose OwnerUid is null.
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
