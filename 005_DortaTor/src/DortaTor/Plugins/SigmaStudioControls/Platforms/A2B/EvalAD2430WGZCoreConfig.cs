/*
 * Provides a plugin control backed by one Maximized view. The constructor builds it after the
 * static call on CjCckDj4bRKAwY0YKG, and GetView always returns that same object, ignoring the
 * theme. Configure contributes nothing beyond the base handling. Uid is a stored string, null
 * until assigned.
 */
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using System;

namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B
{
  using DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2430WGZInternals;

  public sealed class EvalAD2430WGZCoreConfig : BaseSigmaStudioControl
  {
    private Maximized viewInstance;

    private string controlUid;

    public EvalAD2430WGZCoreConfig()
    {
      CjCckDj4bRKAwY0YKG.ux87Kwm5QC0QkAf7Ly.ItDVBkWz8HmCX();
      this.viewInstance = new Maximized();
    }

    public override string Name => d48H9NOLkN9AyVhSvp.YuBeOxQLI85vKtxHgm.tmdtx6afYS(40238);

    public override Version VersionNumber => new Version(1, 0, 0, 0);

    public override void Configure(object sender, PluginPropertyChangedEventArgs args)
    {
      base.Configure(sender, args);
    }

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
  }
}
