// Stand-in for the vendor's native A2B stack binding (it cannot be had): the BDD protobuf encoder.
// Plain protobuf wire format (varints, wire type 0; nested messages, wire type 2). Field numbers
// follow declaration order in Bdd.cs; has_X flags and nodes_count are not fields (an optional
// field is written only when its has_X is set, nodes repeats nodes_count times).
using System;
using System.IO;

public static class UnsafeNativeA2BStackMethods
{
    /// <summary>Encodes the bus description into buffer; size receives the encoded length.</summary>
    /// <returns>false when there is nothing to encode or the buffer is too small</returns>
    public static bool a2b_network_pb2_encode(bdd_Network network, byte[] buffer, ref int size)
    {
        size = 0;
        if (network == null || buffer == null)
            return false;

        var w = new PbWriter();
        int count = Math.Min((int)network.nodes_count, network.nodes.Length);
        for (int i = 0; i < count; i++)
            w.Message(1, EncodeNode(network.nodes[i]));
        w.Varint(2, network.masterAddr);
        w.Message(3, EncodePolicy(network.policy));

        byte[] bytes = w.ToArray();
        if (bytes.Length > buffer.Length)
            return false;
        Array.Copy(bytes, buffer, bytes.Length);
        size = bytes.Length;
        return true;
    }

    private static byte[] EncodeNode(bdd_Node node)
    {
        var w = new PbWriter();
        w.Varint(1, (ulong)node.nodeType);
        w.Message(2, EncodeRegs(node.ctrlRegs));
        w.Message(3, EncodeRegs(node.i2cI2sRegs));
        w.Message(4, EncodeRegs(node.pinIoRegs));
        return w.ToArray();
    }

    private static byte[] EncodeRegs(object group)
    {
        var w = new PbWriter();
        int field = 0;
        foreach (var reg in bdd_RegAttribute.Of(group))
        {
            field++;
            if (reg.present)
                w.Varint(field, reg.value);
        }
        return w.ToArray();
    }

    private static byte[] EncodePolicy(bdd_NetworkPolicy p)
    {
        var w = new PbWriter();
        w.Varint(1, (ulong)p.discoveryMode);
        w.Varint(2, (ulong)p.cfgPriority);
        w.Varint(3, (ulong)p.cfgMethod);
        w.Varint(4, (ulong)p.cfgErrPolicy);
        w.Optional(5, p.has_has_common_SSSettings, p.has_common_SSSettings);
        w.Optional(6, p.has_bCrossTalkFixApply, p.bCrossTalkFixApply);
        w.Optional(7, p.has_PartialDiscovery, p.bPartialDiscovery);
        w.Optional(8, p.has_bOverrideSelfDisc, p.bOverrideSelfDsic);
        w.Optional(9, p.has_nRediscWaitTime, p.nRediscWaitTime);
        w.Optional(10, p.has_eA2bDeviceInterface, (ulong)p.eA2bDeviceInterface);
        w.Optional(11, p.has_discoveryStartDelay, p.discoveryStartDelay);
        w.Optional(12, p.has_eCableType, (ulong)p.eCableType);
        return w.ToArray();
    }

    private sealed class PbWriter
    {
        private readonly MemoryStream stream = new MemoryStream();

        public void Varint(int field, ulong value)
        {
            Raw((ulong)(field << 3));
            Raw(value);
        }

        public void Optional(int field, byte has, ulong value)
        {
            if (has != 0)
                Varint(field, value);
        }

        public void Message(int field, byte[] body)
        {
            Raw((ulong)((field << 3) | 2));
            Raw((ulong)body.Length);
            stream.Write(body, 0, body.Length);
        }

        private void Raw(ulong value)
        {
            while (value >= 0x80)
            {
                stream.WriteByte((byte)(value | 0x80));
                value >>= 7;
            }
            stream.WriteByte((byte)value);
        }

        public byte[] ToArray() => stream.ToArray();
    }
}
