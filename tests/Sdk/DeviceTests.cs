using System.Collections.Generic;
using System.IO;
using A2bDevice;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Api.SingleMain;
using DortaTor.Plugins.Channels.A2BChannelInternals;
using Xunit;

namespace DortaTor.Tests.Sdk
{
    /// <summary>The SDK's hardware jobs through its client, on the device stand-in (a main node and two sub nodes, discovered).</summary>
    [Collection("Channel")]
    public class DeviceTests
    {
        private readonly SimulatedBus bus = new SimulatedBus(2);
        private readonly A2bSdkClient client = new A2bSdkClient();

        public DeviceTests()
        {
            client.A2bSDKInit(new A2bChHwComm
            {
                CommProvider = new SimulatedCommProvider(bus),
                SenderIds = new Dictionary<int, string> { { -1, "Main" }, { 0, "Sub0" }, { 1, "Sub1" } }
            }, false);
            client.A2bAddMainNode();
            client.A2bAddSubNode();
            client.A2bAddSubNode();
            client.A2bSetNwCommProtocol(A2bTransactProtocol.A2B_I2C);
            var policy = client.A2bGetNetworkPolicy();
            policy.oStackDebug.FilePath = Path.GetTempPath();
            client.A2bSetNetworkTracePath(policy);
            Assert.True(client.A2bDiscover(false));
        }

        [Fact]
        public void ABertRunCollectsTheErrorCountsOfEveryNode()
        {
            A2bBertProp properties = client.A2bGetBertProp();
            properties.BertMode = ADI_A2B_BERT_MODE.AUDIO;
            properties.EnableDDERR = true;
            properties.GenDDERR = true;
            properties.AutoTriggerSelNode = 1; // sub node 0
            client.A2bSetBertProp(properties);

            Assert.True(client.A2bBertStart());
            Assert.True(client.A2BBertGenerateErrors());
            client.A2bBertRun();

            A2bBertResults results = client.A2bBertGetResults();
            Assert.Equal(3, results.NumNodes); // the main node and both sub nodes
            Assert.Equal(new[] { 0, 1, 0 }, results.BitErrorCount);
        }

        [Fact]
        public void RegistersReadFromTheDeviceAreStoredInTheNode()
        {
            bus.SubNodes[1][0x41] = 0x55;

            Assert.True(client.A2bReadAndSetReg(1, new List<int> { 0x41 }, out List<int> values));

            Assert.Equal(new[] { 0x55 }, values);
            Assert.True(client.A2bRegGet(1, 0x41, out int stored));
            Assert.Equal(0x55, stored);
        }
    }
}
