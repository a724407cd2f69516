using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using A2bDevice;
using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.Channels.A2BChannelInternals;
using DortaTor.Tests.Sdk;
using DortaTor.TypeDefinitions.CodeGenerator;
using DortaTor.TypeDefinitions.Package;
using DortaTor.TypeDefinitions.Plugins.A2BAInternals;
using Newtonsoft.Json;
using Xunit;

namespace DortaTor.Tests.Channel
{
    [Collection("Channel")]
    public class DownloadTests
    {
        [Fact]
        public void TheDeviceHoldsTheNodeSettingsMadeBeforeTheDownload()
        {
            var chain = new DrawnChain(2, 2);
            chain.Scan();
            var compiled = chain.Compile();
            // Node settings made through the transceivers' communicators (as their views do)
            // between compile and download.
            Assert.True(chain.Transceiver("Sub0").SdkComm.RegSet(0x42, 0x12));
            Assert.True(chain.Transceiver("Sub1").SdkComm.RegSet(0x4D, 0x06));
            Assert.True(chain.Transceiver("Main").SdkComm.RegSet(0x41, 0x20));

            Assert.Empty(chain.Channel.ProcessCompileResults(chain.Target, compiled).Errors);

            Assert.Equal(0x12, chain.Bus.SubNodes[0][0x42]);
            Assert.Equal(0x06, chain.Bus.SubNodes[1][0x4D]);
            Assert.Equal(0x20, chain.Bus.MainNode[0x41]);
            Assert.Equal(0x00, chain.Bus.SubNodes[1][0x42]);
        }

        // A peripheral register read on the analyzer path: the channel's UI communicator hands the bytes the
        // analyzer read (answered as its stand-in, stubs/Analyzer, answers) back in the request's Data.
        [Fact]
        public void APeripheralReadThroughTheAnalyzerHandsTheBytesReadBack()
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            var serving = Task.Run(() =>
            {
                // Emulator disconnect and connect, then the peripheral transaction.
                for (int i = 0; i < 3; i++)
                {
                    var context = listener.GetContext();
                    string answer = context.Request.Url.AbsolutePath != AnalyzerRestAPI.A2baEmulatorPeriWriteRead ? "{\"status\":\"0\"}"
                        : JsonConvert.SerializeObject(new
                        {
                            status = "SUCCESS",
                            outTransactions = JsonConvert.SerializeObject(new
                            {
                                retcode = 0, nodeNum = 0, numTransactions = 1,
                                transactions = new[] { new { status = 0, numReadBytes = 2, readData = new byte[] { 0x12, 0x34 } } }
                            })
                        });
                    byte[] bytes = Encoding.UTF8.GetBytes(answer);
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            });
            var analyzer = new NwUICommunicator();
            analyzer.a2b_analyzer_bus_config(new A2BAEmulatorConfig { power = "ActivePeripheral" }, new List<UICommClient> { new UICommClient("http://127.0.0.1:" + port) }, 0);
            var read = new DataResult { Name = "Gain", Address = 0x21, AddressByteLength = 1, RegisterByteLength = 2, DeviceID = 0x50, Mode = EPackageMode.Read };

            Assert.True(analyzer.PeriRead(read, 0, 0x50));
            serving.Wait();
            listener.Stop();

            Assert.Equal(new byte[] { 0x12, 0x34 }, read.Data);
        }

        // A peripheral register read through the SDK: the channel's SDK communicator hands the bytes read
        // back in the request's Data.
        [Fact]
        public void APeripheralReadThroughTheSdkHandsTheBytesReadBack()
        {
            var bus = new SimulatedBus(2);
            var amp = bus.SubNodes[0].AddPeripheral(0x50);
            amp[0x21] = 0x12;
            amp[0x22] = 0x34;
            var client = BusClient.On(bus);
            client.A2bAddPeriConfig(0, new PeriProp { I2CAddress = 0x50, DeviceName = "Amp" });
            Assert.True(client.A2bDiscover(false));
            var sdk = new NwSDKCommunicator { SdkClient = client, SdkCommAllowed = true };
            var read = new DataResult { Name = "Gain", Address = 0x21, AddressByteLength = 1, RegisterByteLength = 2, Mode = EPackageMode.Read, PacketSender = "Amp" };

            Assert.True(sdk.PeriRead(read, 0, 0));

            Assert.Equal(new byte[] { 0x12, 0x34 }, read.Data);
        }

        // A node register read through the SDK hands the register's value back in the request's Data.
        [Fact]
        public void ANodeRegisterReadThroughTheSdkHandsTheValueBack()
        {
            var client = BusClient.On(new SimulatedBus(2));
            Assert.True(client.A2bRegSet(0, 0x41, 0x55));
            var sdk = new NwSDKCommunicator { SdkClient = client, SdkCommAllowed = true };
            var read = new DataResult { Address = 0x41, RegisterByteLength = 1, Mode = EPackageMode.Read };

            Assert.True(sdk.A2BRead(read, 0));

            Assert.Equal(new byte[] { 0x55 }, read.Data);
        }
    }
}
