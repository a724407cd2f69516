using System.Collections.Generic;
using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.TypeDefinitions.CodeGenerator;
using DortaTor.TypeDefinitions.CodeGenerator.CompileResult;

namespace DortaTor.Plugins.Channels.A2BChannelInternals
{
    /// <summary>
    /// One node of the channel's A2B chain as the network scan reports it: the device (node) label,
    /// the transceiver pin that joins it to the chain, its index on the bus (-1 for the main node,
    /// 0, 1, ... for the sub nodes in bus order) and the audio pins of its peripherals. Compile adds
    /// what the compile results tell about the node: its Uid, the transceiver plug-in and the
    /// peripherals (schematics) behind it.
    /// </summary>
    public class A2BChannelNode
    {
        private string nodeName = string.Empty;
        private string transceiverName = string.Empty;
        private string transceiverUid;
        private string uid;
        private int nodeIndex;
        private readonly List<TransceiverPinData> pinDataList = new List<TransceiverPinData>();
        private readonly List<A2BSchematic.SchematicEntry> schematics = new List<A2BSchematic.SchematicEntry>();

        /// <summary>
        /// The number by which the host addresses data to this node (DataResult.ChainId): the
        /// node's index on the bus.
        /// </summary>
        public int UpStreamNeighbourNetworkUid => nodeIndex;

        public void SetNodeName(string name)
        {
            nodeName = name ?? string.Empty;
        }

        public string GetNodeName()
        {
            return nodeName;
        }

        public void SetTransceiverName(string name)
        {
            transceiverName = name ?? string.Empty;
        }

        public string GetTransceiverName()
        {
            return transceiverName;
        }

        public void SetNodeIndex(int index)
        {
            nodeIndex = index;
        }

        public int GetNodeIndex()
        {
            return nodeIndex;
        }

        public List<TransceiverPinData> GetPinDataList()
        {
            return pinDataList;
        }

        /// <summary>The Uid of the node's platform compile result (null before Compile).</summary>
        public string GetUid()
        {
            return uid;
        }

        /// <summary>The link this node is joined by: the link end (transceiver pin) found in the scan.</summary>
        public string GetLinkUid()
        {
            return transceiverName;
        }

        /// <summary>The peripherals on this node, in the order the SDK numbers them.</summary>
        public List<A2BSchematic.SchematicEntry> GetSchematics()
        {
            return schematics;
        }

        /// <summary>
        /// The Uid of the transceiver plug-in of this node, the name the node's packets and messages
        /// carry. Until Compile has named it, the transceiver pin found in the scan stands for it.
        /// </summary>
        public string GetTransceiverUid()
        {
            return transceiverUid ?? transceiverName;
        }

        /// <summary>
        /// Takes the node's platform compile result: its Uid, the transceiver result among its
        /// children and every device or processor result as a peripheral of the node (numbered in
        /// the order they come). A peripheral already known by name keeps its entry.
        /// </summary>
        public void SetCompileResult(ICompileResult platformResult)
        {
            if (platformResult == null)
            {
                return;
            }

            uid = platformResult.Uid;
            var transceiver = platformResult.SubCompileResults.FirstOrDefault(r => r.PluginName != null && r.PluginName.Contains("Transceiver"));
            if (transceiver != null)
            {
                transceiverUid = transceiver.Uid;
            }

            foreach (var device in platformResult.SubCompileResults.Where(r => r is DeviceCompileResult || r is ProcessorCompileResult))
            {
                AddSchematic(device);
            }
        }

        /// <summary>Adds a peripheral result to the node unless one of that name is there already.</summary>
        public A2BSchematic.SchematicEntry AddSchematic(ICompileResult device)
        {
            var entry = schematics.FirstOrDefault(s => s.GetName() == device.Uid);
            if (entry == null)
            {
                entry = new A2BSchematic.SchematicEntry(device.Uid);
                entry.SetDeviceAddress(schematics.Count);
                schematics.Add(entry);
            }

            var child = device as IPlatformChildCompileResult;
            if (child != null)
            {
                entry.SetPeripheral(child.DeviceAddress, child.CommunicationProtocol, device.ExcludeDownload);
            }

            return entry;
        }
    }

    /// <summary>
    /// An audio pin of a peripheral on a node, from the scan: the peripheral it belongs to, the
    /// pin's data type, whether it carries audio and whether it is a voice (receiving) pin.
    /// </summary>
    public class TransceiverPinData
    {
        private readonly string peripheralUid;
        private readonly bool voicePin;

        public TransceiverPinData(string peripheralUid, string pinType, bool audioPin, bool voicePin)
        {
            this.peripheralUid = peripheralUid;
            this.voicePin = voicePin;
        }

        public string GetPeripheralUid()
        {
            return peripheralUid;
        }

        public bool IsVoicePin()
        {
            return voicePin;
        }
    }

    /// <summary>The peripherals (schematics) behind the nodes of the chain.</summary>
    public static class A2BSchematic
    {
        /// <summary>
        /// One peripheral on a node: its name (the Uid of its plug-in), its position on the node
        /// (the number the SDK addresses it by) and the peripheral settings handed to the SDK.
        /// </summary>
        public class SchematicEntry
        {
            private readonly string name;
            private int position;
            private PeriProp properties;
            private bool configured;
            private bool programDuringDiscovery;

            public SchematicEntry(string name)
            {
                this.name = name;
                properties = new PeriProp();
            }

            public string GetName()
            {
                return name;
            }

            /// <summary>The peripheral's position on its node.</summary>
            public int GetDeviceAddress()
            {
                return position;
            }

            public void SetDeviceAddress(int index)
            {
                position = index;
            }

            /// <summary>Whether the entry holds settings to hand to the SDK.</summary>
            public bool IsConfigured()
            {
                return configured;
            }

            public PeriProp GetPeriProperties()
            {
                return properties;
            }

            public bool GetProgramDuringDiscovery()
            {
                return programDuringDiscovery;
            }

            public bool GetEmbedXmlContent()
            {
                return properties.EmbedXmlContent;
            }

            /// <summary>
            /// The settings a device compile result gives: the 8-bit bus address (kept as the 7-bit
            /// I2C address), the interface, and programming during discovery unless the result is
            /// excluded from download.
            /// </summary>
            internal void SetPeripheral(int deviceAddress, TypeDefinitions.Package.EPartProtocol protocol, bool excludeDownload)
            {
                properties.I2CAddress = (ushort)(deviceAddress >> 1);
                properties.PeriDevInterface = protocol == TypeDefinitions.Package.EPartProtocol.SPI
                    ? ADI_A2B_PERI_DEVICE_INTERFACE.SPI
                    : ADI_A2B_PERI_DEVICE_INTERFACE.I2C;
                properties.DeviceName = name;
                programDuringDiscovery = !excludeDownload;
                configured = true;
            }
        }
    }
}
