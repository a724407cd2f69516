using System.Collections.Generic;
using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Api.SingleMain;

namespace DortaTor.Tests.Sdk
{
    /// <summary>
    /// Builds the networks the stream, bandwidth, power, tunnel and crossbar tests draw: a main node
    /// and sub nodes, named as a plug-in names them ("MainNode", "SubNode0", ...), on an adapter
    /// that is never ready.
    /// </summary>
    internal static class StreamTestNetwork
    {
        /// <summary>
        /// The SDK keeps its validation rules and bandwidth constants in static tables that a
        /// compile rebuilds, so tests that compile a chain run one after another in this collection.
        /// </summary>
        internal const string Collection = "A2B SDK chain compile";

        // Register addresses of the A2B transceivers.
        internal const int BCDNSLOTS = 0x0A, LDNSLOTS = 0x0B, LUPSLOTS = 0x0C, DNSLOTS = 0x0D, UPSLOTS = 0x0E,
            RESPCYCS = 0x0F, SLOTFMT = 0x10, I2SGCFG = 0x41, I2SCFG = 0x42, UPMASK0 = 0x60, DNMASK0 = 0x65,
            DTCFG = 0x7C, DTSLOTS = 0x7D, DTDNOFFS = 0x7E, DTUPOFFS = 0x7F, RXMASK0 = 0xB8, TXXBAR0 = 0xC0;

        internal static A2bSdkClient Build(int subNodes, ADI_A2B_PART_NUM_TYPE part = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428)
        {
            var client = new A2bSdkClient();
            client.A2bSDKInit(new NotReadyAdapter(), false);
            client.A2bAddMainNode();
            for (int i = 0; i < subNodes; i++)
            {
                client.A2bAddSubNode();
            }
            for (int node = -1; node < subNodes; node++)
            {
                NodeProp prop = client.A2bGetNodeProp(node);
                prop.Policy.NodeName = node < 0 ? "MainNode" : "SubNode" + node;
                prop.Policy.ePartNum = part;
                client.A2bSetNodeProp(node, prop);
            }
            return client;
        }

        internal static ADI_A2B_STREAM Stream(A2bSdkClient client, string name, int source, int channels, int width, params int[] destinations)
        {
            ADI_A2B_STREAM stream = client.A2bGetNewStream();
            stream.StreamName = name;
            stream.StreamSourceNodeID = source;
            stream.nNumCh = channels;
            stream.nWidth = width;
            stream.DestID.AddRange(destinations);
            return stream;
        }

        /// <summary>The register value the node's model holds.</summary>
        internal static int Reg(A2bSdkClient client, int node, int address)
        {
            return client.A2bGetNodeProp(node).RegValue.First(r => r.RegAddr == address).RegVal;
        }

        /// <summary>Collects the messages the SDK sends while the test runs.</summary>
        internal static List<string> Messages(A2bSdkClient client)
        {
            var messages = new List<string>();
            client.SdkEvents.MessageEvent += (sender, e) => messages.Add(e.MessageInfo);
            return messages;
        }
    }
}
