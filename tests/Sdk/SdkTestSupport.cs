using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using A2bDevice;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Api.SingleMain;
using DortaTor.Plugins.Channels.A2BChannelInternals;

namespace DortaTor.Tests.Sdk
{
    /// <summary>A key table for the importers and writers that read many keys by name.</summary>
    internal static class KeyTable
    {
        /// <summary>
        /// Runs <paramref name="run"/> until it reads no missing key of <paramref name="table"/>: each key it
        /// misses is added as "0x0", or "0" or "False" where that doesn't parse.
        /// </summary>
        internal static void FillMissing(Dictionary<string, string> table, Action run)
        {
            string last = null;
            while (true)
            {
                try
                {
                    run();
                    return;
                }
                catch (KeyNotFoundException e) { last = e.Message.Split('\'')[1]; table.Add(last, "0x0"); }
                catch (FormatException) when (last != null && table[last] != "False") { table[last] = table[last] == "0x0" ? "0" : "False"; }
            }
        }
    }

    /// <summary>A hardware adapter that is never ready: the model-only jobs run without a device.</summary>
    internal sealed class NotReadyAdapter : IHwCommAdapter
    {
        public bool IsReady => false;

        public bool A2bWrite(A2bSdkPackage a2bPack) => false;

        public bool A2bRead(A2bSdkPackage a2bPack) => false;

        public bool A2bFDWriteRead(A2bSdkPackage a2bPack) => false;
    }

    /// <summary>An SDK client on the channel's adapter over a simulated bus: its main node and a sub node for each of the bus's, over I2C.</summary>
    internal static class BusClient
    {
        public static A2bSdkClient On(SimulatedBus bus)
        {
            var client = new A2bSdkClient();
            var senderIds = new Dictionary<int, string> { { -1, "Main" } };
            foreach (var index in Enumerable.Range(0, bus.SubNodes.Count))
            {
                senderIds.Add(index, "Sub" + index);
            }

            client.A2bSDKInit(new A2bChHwComm { CommProvider = new SimulatedCommProvider(bus), SenderIds = senderIds }, false);
            client.A2bAddMainNode();
            foreach (var unused in bus.SubNodes)
            {
                client.A2bAddSubNode();
            }

            client.A2bSetNwCommProtocol(A2bTransactProtocol.A2B_I2C);
            var policy = client.A2bGetNetworkPolicy();
            policy.oStackDebug.FilePath = Path.GetTempPath();
            client.A2bSetNetworkTracePath(policy);
            return client;
        }
    }
}
