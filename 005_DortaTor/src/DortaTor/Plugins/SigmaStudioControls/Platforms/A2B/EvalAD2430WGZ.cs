/*
 * Plugin control with a Minimized view whose Configure applies properties owned by this control's
 * Uid. From new properties it fills both nodeStatus and NodeProperty. From updated properties it
 * refreshes only nodeStatus.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2430WGZInternals;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using System;
using System.Linq;

namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B
{
  public sealed class EvalAD2430WGZ : BaseSigmaStudioControl
  {
    private Minimized viewInstance;

    private string controlUid;

    public EvalAD2430WGZ()
    {
      // This is called before the view is created; the single view instance lives as long as the
      // control.
      CjCckDj4bRKAwY0YKG.ux87Kwm5QC0QkAf7Ly.ItDVBkWz8HmCX();
      this.viewInstance = new Minimized();
    }

    public override string Name => d48H9NOLkN9AyVhSvp.YuBeOxQLI85vKtxHgm.tmdtx6afYS(40100);

    public override Version VersionNumber => new Version(1, 0, 0, 0);

    /// <summary>
    /// The theme is not used, so callers always receive the same view.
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
      if (System.Linq.Enumerable.Any(args.NewProperties, c => c.OwnerUid == uid))
      {
        foreach (PluginProperty newProperty in args.NewProperties)
        {
          // Properties owned by other controls are skipped before any name is compared.
          if (newProperty.OwnerUid != uid)
            continue;
          if (newProperty.Name == d48H9NOLkN9AyVhSvp.YuBeOxQLI85vKtxHgm.tmdtx6afYS(26286))
            viewInstance.ViewModel.nodeStatus = newProperty.Value as NodeDiscoveryStatus;
          // NodeProperty is set only from new properties, since the updated pass below checks just
          // the nodeStatus name. A value that is not a NodeProp becomes null.
          if (newProperty.Name == d48H9NOLkN9AyVhSvp.YuBeOxQLI85vKtxHgm.tmdtx6afYS(3364))
            viewInstance.ViewModel.NodeProperty = newProperty.Value as NodeProp;
        }
      }
      string uid2 = Uid;
      // While Uid is null, only properties with a null OwnerUid are treated as owned.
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
