// Stand-in for the vendor's native A2B stack binding (it cannot be had): the bus description (BDD)
// the SDK fills and hands the stack. Protobuf-style: a has_X byte marks an optional field X as
// present; nodes_count says how many entries of nodes are used. Register fields carry their
// transceiver register address (public AD24xx register map) so the stack can write them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

public enum bdd_NodeType
{
    bdd_NODE_TYPE_MASTER,
    bdd_NODE_TYPE_SLAVE
}

public enum bdd_A2bDeviceInterface
{
    bdd_A2bDeviceInterface_I2C,
    bdd_A2bDeviceInterface_SPI
}

public enum bdd_ConfigMethod
{
    bdd_CONFIG_METHOD_HYBRID
}

public enum bdd_ConfigPriority
{
    bdd_CONFIG_PRIORITY_BDD
}

public enum bdd_ConfigErrPolicy
{
    bdd_CONFIG_ERR_POLICY_FATAL
}

/// <summary>Values are the SDK's discovery modes, cast.</summary>
public enum bdd_DiscoveryMode
{
}

/// <summary>Values are the SDK's cable types, cast.</summary>
public enum _bdd_A2bCableType
{
}

/// <summary>Marks a BDD register field with its transceiver register address.</summary>
[AttributeUsage(AttributeTargets.Field)]
internal sealed class bdd_RegAttribute : Attribute
{
    public readonly byte Address;
    public bdd_RegAttribute(byte address) { Address = address; }

    /// <summary>The register fields of a register group in declaration order: presence flag, value, address.</summary>
    internal static IEnumerable<(bool present, uint value, byte address)> Of(object group)
    {
        Type t = group.GetType();
        foreach (FieldInfo f in t.GetFields().OrderBy(x => x.MetadataToken))
        {
            var reg = f.GetCustomAttribute<bdd_RegAttribute>();
            if (reg != null)
                yield return ((byte)t.GetField("has_" + f.Name).GetValue(group) != 0, (uint)f.GetValue(group), reg.Address);
        }
    }
}

[StructLayout(LayoutKind.Sequential)]
public struct bdd_CtrlRegs
{
    public byte has_swctl; [bdd_Reg(0x09)] public uint swctl;
    public byte has_bcdnslots; [bdd_Reg(0x0A)] public uint bcdnslots;
    public byte has_ldnslots; [bdd_Reg(0x0B)] public uint ldnslots;
    public byte has_lupslots; [bdd_Reg(0x0C)] public uint lupslots;
    /// <summary>Response cycles; a sub node's value is also what the main node's DISCVRY gets when discovering it.</summary>
    public byte has_respcycs; [bdd_Reg(0x0F)] public uint respcycs;
}

[StructLayout(LayoutKind.Sequential)]
public struct bdd_I2cI2sRegs
{
    public byte has_i2ccfg; [bdd_Reg(0x3F)] public uint i2ccfg;
    public byte has_pllctl; [bdd_Reg(0x40)] public uint pllctl;
    public byte has_i2sgcfg; [bdd_Reg(0x41)] public uint i2sgcfg;
    public byte has_i2scfg; [bdd_Reg(0x42)] public uint i2scfg;
    public byte has_i2srate; [bdd_Reg(0x43)] public uint i2srate;
    public byte has_i2stxoffset; [bdd_Reg(0x44)] public uint i2stxoffset;
    public byte has_i2srxoffset; [bdd_Reg(0x45)] public uint i2srxoffset;
    public byte has_syncoffset; [bdd_Reg(0x46)] public uint syncoffset;
    public byte has_pdmctl; [bdd_Reg(0x47)] public uint pdmctl;
    public byte has_errmgmt; [bdd_Reg(0x48)] public uint errmgmt;
    public byte has_i2stest; [bdd_Reg(0x53)] public uint i2stest;
}

[StructLayout(LayoutKind.Sequential)]
public struct bdd_PinIoRegs
{
    public byte has_gpiodat; [bdd_Reg(0x4A)] public uint gpiodat;
    public byte has_gpiooen; [bdd_Reg(0x4D)] public uint gpiooen;
    public byte has_gpioien; [bdd_Reg(0x4E)] public uint gpioien;
    public byte has_pinten; [bdd_Reg(0x50)] public uint pinten;
    public byte has_pintinv; [bdd_Reg(0x51)] public uint pintinv;
    public byte has_pincfg; [bdd_Reg(0x52)] public uint pincfg;
}

[StructLayout(LayoutKind.Sequential)]
public struct bdd_Node
{
    public bdd_NodeType nodeType;
    public bdd_CtrlRegs ctrlRegs;
    public bdd_I2cI2sRegs i2cI2sRegs;
    public bdd_PinIoRegs pinIoRegs;
}

[StructLayout(LayoutKind.Sequential)]
public struct bdd_NetworkPolicy
{
    public bdd_DiscoveryMode discoveryMode;
    public bdd_ConfigPriority cfgPriority;
    public bdd_ConfigMethod cfgMethod;
    public bdd_ConfigErrPolicy cfgErrPolicy;
    public byte has_has_common_SSSettings; public byte has_common_SSSettings;
    public byte has_bCrossTalkFixApply; public byte bCrossTalkFixApply;
    public byte has_PartialDiscovery; public byte bPartialDiscovery;
    public byte has_bOverrideSelfDisc; public byte bOverrideSelfDsic;
    public byte has_nRediscWaitTime; public uint nRediscWaitTime;
    public byte has_eA2bDeviceInterface; public bdd_A2bDeviceInterface eA2bDeviceInterface;
    public byte has_discoveryStartDelay; public uint discoveryStartDelay;
    public byte has_eCableType; public _bdd_A2bCableType eCableType;
}

/// <summary>Bus description: nodes[0] is the main node, nodes[1..] the sub nodes in bus order.</summary>
[StructLayout(LayoutKind.Sequential)]
public class bdd_Network
{
    /// <summary>Main node plus up to 16 sub nodes (NODEADR holds a 4-bit sub node number).</summary>
    internal const int MaxNodes = 17;

    public ushort nodes_count;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxNodes)]
    public bdd_Node[] nodes = new bdd_Node[MaxNodes];
    /// <summary>7-bit I2C address of the main node; the bus (sub node) address is the next one.</summary>
    public uint masterAddr;
    public bdd_NetworkPolicy policy;
}
