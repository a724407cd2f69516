/*
 * Compiles a chain whose Sub0 carries a processor with one register, and checks that the channel
 * writes that processor's programming file into a ROM folder named after the device file. Each
 * test gets its own temporary folder, which the constructor creates and Dispose removes with
 * everything in it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DortaTor.TypeDefinitions.CodeGenerator;
using DortaTor.TypeDefinitions.CodeGenerator.CompileResult;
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
            // Register Gain at address 0x21 holds the single byte 0x55, so the exported file must
            // show 55 for that register.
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

            // With the device file at folder/amp.dspproj, the expected path is
            // folder/ROM/amp/Dsp1.xml: the device file's name without its extension, then the
            // processor's id Dsp1.
            string rom = Path.Combine(folder, "ROM", "amp", "Dsp1.xml");
            Assert.Contains("register=\"Gain\">55<", File.ReadAllText(rom));
        }
    }
}
