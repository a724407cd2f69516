// Stand-in for the host program: the plug-in kinds it knows, with the members the host calls on each.
using System.Collections.Generic;
using DortaTor.TypeDefinitions.CodeGenerator;
using DortaTor.TypeDefinitions.CodeGenerator.CompileResult;
using DortaTor.TypeDefinitions.Components;
using DortaTor.TypeDefinitions.Dom.SsprjDom;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Package;

namespace DortaTor.TypeDefinitions.Plugins
{
    public abstract class BasePlatform : BasePlugin
    {
        // The children the host creates inside the platform, and the channels that join them.
        protected virtual List<PluginChild> FormChildDetails()
        {
            return new List<PluginChild>();
        }

        internal List<PluginChild> GetChildDetails()
        {
            return FormChildDetails() ?? new List<PluginChild>();
        }

        public virtual PlatformCompileResult Compile(ICollection<ICompileResult> results)
        {
            var result = new PlatformCompileResult(Name, Uid);
            foreach (var child in results)
            {
                result.SubCompileResults.Add(child);
            }

            return result;
        }
    }

    public abstract class BaseTransceiver : BasePlugin, ITransceiver
    {
        public virtual TransceiverCompileResult Compile(string uid)
        {
            return new TransceiverCompileResult(Name, uid);
        }

        public virtual ICollection<DataResult> Registers => new List<DataResult>();

        public virtual IDictionary<string, PluginActionHandlerArgs> PluginActions => new Dictionary<string, PluginActionHandlerArgs>();

        protected virtual int AddressByteLength => 1;

        public virtual int DeviceAddress => 0;

        public virtual EPartProtocol CommunicationProtocol => EPartProtocol.I2C;

        public virtual float CableLength { get; set; }

        public virtual float MaxCableLength { get; set; }

        // The sender a transceiver passes when it configures itself on its own behalf.
        protected object ControlObject => this;
    }

    public abstract class BaseGenericDevice : BasePlugin, IGenericDevice
    {
        public virtual DeviceCompileResult Compile(string uid)
        {
            return new DeviceCompileResult(Name, uid);
        }

        protected virtual int AddressByteLength => 1;

        public virtual int DeviceAddress => 0;

        public virtual EPartProtocol CommunicationProtocol => EPartProtocol.I2C;
    }

    public abstract class BaseChannel : BasePlugin, IChannel
    {
        public virtual string NetworkReference => string.Empty;

        public virtual ChannelCompileResult Compile(ICollection<ILinkResult> linkResults, ICollection<ICompileResult> compileResults,
            string uid, IReadOnlyCollection<PluginProperty> pluginProperties)
        {
            var result = new ChannelCompileResult(Name, uid);
            foreach (var child in compileResults)
            {
                result.SubCompileResults.Add(child);
            }

            return result;
        }

        // Downloads a compile result through the host's connection to the target; the plug-in does the work.
        public virtual AdiError ProcessCompileResults(ITargetCommProvider targetCommProvider, ICompileResult compileResult)
        {
            return new AdiError();
        }

        public virtual AdiError ProcessCompileRefreshResult(ITargetCommProvider targetCommProvider, ICompileResult compileResult)
        {
            return new AdiError();
        }

        // Data read back from the target; the base hands it on unchanged.
        public virtual ICollection<DataResult> ProcessDataResult(ICollection<DataResult> dataResults)
        {
            return dataResults;
        }

        public virtual AdiError NetworkScanResult(NetworkScanEventArgs scanResults)
        {
            return new AdiError();
        }
    }

    public abstract class BaseNetwork : BasePlugin
    {
        // Asked by the host when a link is drawn between two pins.
        public virtual NetworkReturnData GetReuseableChannel(ISystemShapeModel diagram, IShapeModel source, string sourcePinName,
            IShapeModel target, string targetPinName)
        {
            return new NetworkReturnData();
        }
    }
}
