using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DortaTor.Plugins.Channels.A2BChannelInternals;
using DortaTor.TypeDefinitions.CodeGenerator;
using DortaTor.TypeDefinitions.CodeGenerator.CompileResult;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using Xunit;

namespace DortaTor.Tests.Channel
{
    [Collection("Channel")]
    public class ExportTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ChannelExport" + Guid.NewGuid().ToString("N"));

        public ExportTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void CompileWritesTheProgrammingFileOfAProcessorNextToTheDeviceFile()
        {
            var chain = new DrawnChain(2, 2);
            var schematic = new SchematicCompileResult("Filter", "Filter1");
            schematic.Registers.Add(new DataResult { Name = "Gain", Address = 0x21, Data = new List<byte> { 0x55 }, RegisterByteLength = 1, PacketSender = "Dsp1" });
            var device = new DeviceCompileResult("Core", "Core1");
            device.SubCompileResults.Add(schematic);
            var processor = new ProcessorCompileResult("Dsp", "Dsp1") { DeviceAddress = 0xA0, PeripheralAddressByteSize = 1, PluginName = "Processor" };
            processor.SubCompileResults.Add(device);
            chain.Devices["Sub0"] = new List<ICompileResult> { processor };
            chain.Scan();
            // The channel's device-file setting (a hidden name: the opaque token of its id).
            chain.Host.SetProperty("Ch1", "S6877", Path.Combine(folder, "amp.dspproj"));

            chain.Compile();

            string rom = Path.Combine(folder, "ROM", "amp", "Dsp1.xml");
            Assert.Contains("register=\"Gain\">55<", File.ReadAllText(rom));
        }

        // The bus configuration paths set through TxtFilePathBCxml / TxtFilePathBCc are published again as
        // set, not as the (still empty) secondary bus configuration paths.
        [Fact]
        public void PublishingAgainReportsTheBusConfigurationPathsSet()
        {
            var manager = new A2BExportManager(new NwSDKCommunicator());
            manager.UpdateExportProperty("TxtFilePathBCxml", "bus.xml");
            manager.UpdateExportProperty("TxtFilePathBCc", "bus.c");

            var args = new PluginPropertyChangedEventArgs();
            manager.AddExportProperties(ref args, "Ch1");

            Assert.Equal("bus.xml", args.NewProperties.Single(p => p.Name == "TxtFilePathBCxml").Value);
            Assert.Equal("bus.c", args.NewProperties.Single(p => p.Name == "TxtFilePathBCc").Value);
        }

        // The devices' configuration message writes the bus configuration C file into the folder it names.
        [Fact]
        public void ConfigDevicesWritesTheBusConfigurationCFileToTheFolderGiven()
        {
            var chain = new DrawnChain(2, 2);
            chain.Scan();
            chain.Compile();
            var message = new InterPlugInMessage { Name = "ConfigDevices" };
            message.MessageInfo["CSourcemdfFilesPath"] = folder;

            ((IPluginHostSink)chain.Host).InterPlugInMessage(null, new InterPlugInMessageEventArgs { Messages = { message } });

            Assert.True(File.Exists(Path.Combine(folder, "adi_a2b_busconfig.c")));
        }
    }
}
