/*
 * Provides a base for A2B sub-node platforms that keeps all BaseA2BPlatform behaviour except that
 * control pins are reported as not shown.
 */
using DortaTor.A2bSdk.Extension;
using DortaTor.TypeDefinitions.Channels;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;

namespace DortaTor.Plugins.Platforms.A2B
{
    public abstract class BaseA2BSubNodePlatform : BaseA2BPlatform
    {
        protected override bool CanShowControlPins => false;

        protected BaseA2BSubNodePlatform() : base()
        {
        }
    }
}
