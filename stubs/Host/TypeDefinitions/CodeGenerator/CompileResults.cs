// Stand-in for the host program: the results of compiling a schematic, one per plug-in, nested as the
// plug-ins are nested (channel -> platforms -> transceiver and devices).
using System.Collections.Generic;
using DortaTor.TypeDefinitions.DOM.ProjectBrowser;
using DortaTor.TypeDefinitions.Package;

namespace DortaTor.TypeDefinitions.CodeGenerator
{
    public interface ICompileResult
    {
        string Name { get; set; }

        string Uid { get; set; }

        string PluginName { get; set; }

        ICollection<ICompileResult> SubCompileResults { get; }

        AdiError CompileErrors { get; }

        bool ExcludeDownload { get; set; }

        SiliconState SiliconState { get; set; }
    }

    public interface ILinkResult
    {
        AdiError LinkErrors { get; }

        IEnumerable<string> OrderedList { get; }

        string Protocol { get; set; }
    }

    public class DataResult
    {
        public string Name { get; set; }

        public uint Address { get; set; }

        public int AddressByteLength { get; set; }

        public int RegisterByteLength { get; set; }

        public int DeviceID { get; set; }

        public int ChainId { get; set; }

        public ICollection<byte> Data { get; set; } = new List<byte>();

        public EPackageMode Mode { get; set; }

        public string PacketSender { get; set; }

        public EPartProtocol Protocol { get; set; }

        public IDictionary<string, object> Properties { get; set; } = new Dictionary<string, object>();
    }
}

namespace DortaTor.TypeDefinitions.CodeGenerator.CompileResult
{
    public abstract class BaseCompileResult : ICompileResult
    {
        protected BaseCompileResult()
        {
        }

        protected BaseCompileResult(string name, string uid)
        {
            Name = name;
            Uid = uid;
        }

        public string Name { get; set; }

        public string Uid { get; set; }

        public string PluginName { get; set; }

        public ICollection<ICompileResult> SubCompileResults { get; } = new List<ICompileResult>();

        public AdiError CompileErrors { get; } = new AdiError();

        public bool ExcludeDownload { get; set; }

        public SiliconState SiliconState { get; set; }
    }

    public interface IPlatformChildCompileResult : ICompileResult
    {
        EPartProtocol CommunicationProtocol { get; set; }

        int DeviceAddress { get; set; }
    }

    public class PlatformCompileResult : BaseCompileResult
    {
        public PlatformCompileResult(string name, string uid) : base(name, uid)
        {
        }
    }

    public class TransceiverCompileResult : BaseCompileResult, IPlatformChildCompileResult
    {
        public TransceiverCompileResult(string name, string uid) : base(name, uid)
        {
        }

        public string TypeIdentifier { get; set; }

        public EPartProtocol CommunicationProtocol { get; set; }

        public int DeviceAddress { get; set; }

        public IDictionary<string, object> ConfigData { get; set; } = new Dictionary<string, object>();
    }

    public class DeviceCompileResult : BaseCompileResult, IPlatformChildCompileResult
    {
        public DeviceCompileResult(string name, string uid) : base(name, uid)
        {
        }

        public string TypeIdentifier { get; set; }

        public EPartProtocol CommunicationProtocol { get; set; }

        public int DeviceAddress { get; set; }

        public IDictionary<string, object> ConfigData { get; set; } = new Dictionary<string, object>();
    }

    public class ProcessorCompileResult : BaseCompileResult, IPlatformChildCompileResult
    {
        public ProcessorCompileResult(string name, string uid) : base(name, uid)
        {
        }

        public EPartProtocol CommunicationProtocol { get; set; }

        public int DeviceAddress { get; set; }

        public int PeripheralAddressByteSize { get; set; }
    }

    public class ChannelCompileResult : BaseCompileResult
    {
        public ChannelCompileResult(string name, string uid) : base(name, uid)
        {
        }

        public bool ProcessedByPlugIn { get; set; }
    }

    public class SchematicCompileResult : BaseCompileResult
    {
        public SchematicCompileResult(string name, string uid) : base(name, uid)
        {
        }

        public ICollection<DataResult> Registers { get; } = new List<DataResult>();

        public ICollection<DataResult> ProgramBuffers { get; } = new List<DataResult>();

        public ICollection<DataResult> DataBuffers { get; } = new List<DataResult>();

        public ICollection<DataResult> MuteRegisters { get; } = new List<DataResult>();

        public ICollection<DataResult> UnmuteRegisters { get; } = new List<DataResult>();
    }
}
