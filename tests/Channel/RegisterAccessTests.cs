using System.Collections.Generic;
using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.Peripherals.A2BPeriDevice;
using DortaTor.TypeDefinitions.CodeGenerator;
using DortaTor.TypeDefinitions.CodeGenerator.CompileResult;
using Xunit;

namespace DortaTor.Tests.Channel
{
    [Collection("Channel")]
    public class RegisterAccessTests
    {
        [Fact]
        public void ATransceiverWritesAndReadsItsNodeThroughTheHandedOnCommunicator()
        {
            var chain = DrawnChain.Downloaded();
            var sub1 = chain.Transceiver("Sub1");

            sub1.SdkComm.RegSet(0x4A, 0x05);
            Assert.True(sub1.NodeComm.WriteReg(new List<int> { 0x4A }));
            Assert.Equal(0x05, chain.Bus.SubNodes[1][0x4A]);

            chain.Bus.SubNodes[1][0x4B] = 0x07;
            Assert.Equal(0x07, sub1.NodeComm.ReadAndSetReg(new List<int> { 0x4B }).Single().RegVal);
        }

        [Fact]
        public void APeripheralWritesAndReadsItsDeviceThroughTheHandedOnCommunicator()
        {
            var chain = new DrawnChain(2, 2);
            var amp = chain.Bus.SubNodes[0].AddPeripheral(0x50);
            var device = (A2bGenericDevice)chain.Host.Create(typeof(A2bGenericDevice), "Amp1");
            chain.Host.SetProperty("Amp1", "PeripheralName", "Amp");
            chain.Host.SetProperty("Amp1", "I2CAddress", "50");
            chain.Devices["Sub0"] = new List<ICompileResult> { new DeviceCompileResult("Amp", "Amp1") { DeviceAddress = 0xA0, PluginName = typeof(A2bGenericDevice).FullName } };
            chain.Scan();
            chain.Download();

            Assert.True(device.LinkStatus.LinkDone);
            Assert.Equal(0, device.LinkStatus.NodeID);
            Assert.True(device.PeriComm.RegWrite(new ReadWritePacket { Addr = 0x10, AddrWidth = 1, DataWidth = 1, Data = 0x5A }));
            Assert.Equal(0x5A, amp[0x10]);

            amp[0x11] = 0x33;
            var read = new ReadWritePacket { Addr = 0x11, AddrWidth = 1, DataWidth = 1 };
            Assert.True(device.PeriComm.RegRead(read));
            Assert.Equal(0x33, read.Data);
        }
    }
}
