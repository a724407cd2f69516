// Stand-in for the vendor's native A2B stack and its C# binding (they cannot be had). It keeps the
// PAL callbacks and the bus description the SDK hands it and discovers the bus through the PAL's
// I2C callbacks, the way an A2B main node discovers its sub nodes (public AD24xx register map).
using System;
using System.Threading;

/// <summary>How the stack treats a bit-error-count overflow (BECOVF) interrupt.</summary>
public enum TypeBECOVF
{
    BECOVF_NO_OVERRIDE,
    /// <summary>Clear the bit error counter and keep monitoring.</summary>
    BECOVF_CLEAR_WAIT
}

/// <summary>Monitoring flags the stack reports to the PC application.</summary>
public class PCApplicationRequisiteData
{
    public bool hasPostDiscoveryActiveFault;
    public bool hasBusDrop;

    public void Initialize()
    {
        hasPostDiscoveryActiveFault = false;
        hasBusDrop = false;
    }
}

public class StackCommunication
{
    // Registers (7-bit I2C access, main node at masterAddr, selected sub node at masterAddr + 1)
    private const byte NODEADR = 0x01, VENDOR = 0x02, SWCTL = 0x09, DISCVRY = 0x13;
    private const byte INTSRC = 0x16, INTTYPE = 0x17, BECNT = 0x1F;
    private const byte INTSRC_MSTINT = 0x80, INTSRC_SLVINT = 0x40, INTSRC_INODE = 0x0F;
    private const byte SWCTL_ENSW = 0x01;
    private const byte INTTYPE_SRFERR = 0x05, INTTYPE_BECOVF = 0x04, INTTYPE_DSCDONE = 0x18;
    // Discovery result codes as the SDK reads them (ProcessDiscRetCode)
    private const int ERR_NONE = 0, ERR_DISC_TIMEOUT = 0xF5, ERR_I2C = 0xFF;
    private const uint DiscoveryTimeoutMs = 100;

    private readonly object sync = new object();

    private bool initialized;
    private a2b_StackPal pal;
    private a2b_Ecb ecb;
    private a2b_AppEcbPal appEcb;
    private bdd_Network bdd;
    private IntPtr i2cHandle;

    private byte enableLineFaultDiag, enablePostDiscFaultDiag;
    private uint stackOverride;
    private TypeBECOVF becovfMode = TypeBECOVF.BECOVF_NO_OVERRIDE;

    // What the last discovery walk found
    private bool discoveryRan;
    private int nodesDiscovered, problemNode = -1, discErrorCode, discFaultIntrType = -1;

    // What monitoring (Tick) found since the last reset
    private bool activeFault, busDrop;
    private int issueNode = -1, issueFaultIntrType = -1, droppedNode;

    /// <summary>Connects to the stack library (nothing to load for the stand-in).</summary>
    public void Connection()
    {
    }

    /// <summary>Keeps the PAL, the bus description and opens the I2C interface.</summary>
    /// <param name="chkram">CP-node register pack; no CP node is modelled, so it is not used</param>
    public void InitializeStack(a2b_StackPal pal, a2b_Ecb ecb, bdd_Network bdd, byte[] chkram, a2b_AppEcbPal appEcb)
    {
        lock (sync)
        {
            this.pal = pal;
            this.ecb = ecb;
            this.appEcb = appEcb;
            this.bdd = bdd;
            pal.timerInit?.Invoke(ecb);
            pal.i2cInit?.Invoke(ecb);
            i2cHandle = new IntPtr(pal.i2cOpen?.Invoke(a2b_I2cAddrFmt.A2B_I2C_ADDR_FMT_7BIT, a2b_I2cBusSpeed.A2B_I2C_BUS_SPEED_400KHZ, ecb) ?? 0);
            initialized = true;
        }
    }

    public void UpdateBDD(bdd_Network bdd, byte[] chkram)
    {
        lock (sync)
            this.bdd = bdd;
    }

    /// <summary>Bit 0 set: line-fault information may be extracted.</summary>
    public void ApplyOverride(uint overrideStack)
    {
        lock (sync)
            stackOverride = overrideStack;
    }

    public void SetNwPolicy(byte discoveryMode, byte enableLineFaultDiag, byte autoDiscoveryOnPDFault, byte enablePostDiscFaultDiag, byte firstTimeDiscovery, byte partialDiscovery)
    {
        lock (sync)
        {
            this.enableLineFaultDiag = enableLineFaultDiag;
            this.enablePostDiscFaultDiag = enablePostDiscFaultDiag;
        }
    }

    /// <summary>Names the sub node carrying an RTM module (not modelled).</summary>
    public void SetRTMModule(byte subNode)
    {
    }

    public void ManageBECOVF(TypeBECOVF mode)
    {
        lock (sync)
            becovfMode = mode;
    }

    /// <summary>
    /// Discovers the sub nodes of the bus description one after the other and stops at the first
    /// that does not answer, then writes the discovered nodes' BDD register values.
    /// </summary>
    /// <returns>false when no stack is initialized; the walk's outcome is read with GetDiscStatus</returns>
    public bool NwDiscovery()
    {
        lock (sync)
        {
            if (!initialized || bdd == null || pal.i2cWrite == null || pal.i2cWriteRead == null)
                return false;

            discoveryRan = true;
            nodesDiscovered = 0;
            problemNode = -1;
            discErrorCode = ERR_NONE;
            discFaultIntrType = -1;

            ushort main = (ushort)bdd.masterAddr, bus = (ushort)(bdd.masterAddr + 1);
            int subCount = Math.Min((int)bdd.nodes_count, bdd.nodes.Length) - 1;

            // Main node: take a pending interrupt (main-node-running) out of the way.
            if (!ReadInterrupt(out _, out _))
                return Stop(0, ERR_I2C);

            for (int i = 0; i < subCount; i++)
            {
                // Switch on the link towards sub node i (main node's switch, or sub node i-1's),
                // then start discovery with the new node's response cycles.
                bool ok = (i == 0)
                    ? Write(main, SWCTL, (byte)(bdd.nodes[0].ctrlRegs.swctl | SWCTL_ENSW))
                    : Write(main, NODEADR, (byte)(i - 1)) && Write(bus, SWCTL, (byte)(bdd.nodes[i].ctrlRegs.swctl | SWCTL_ENSW));
                ok = ok && Write(main, DISCVRY, (byte)bdd.nodes[i + 1].ctrlRegs.respcycs);
                int result = ok ? WaitForDiscoveryDone() : ERR_I2C;

                // Identity of the new node: VENDOR, PRODUCT, VERSION at the bus address.
                byte[] id = new byte[3];
                if (result == ERR_NONE && (!Write(main, NODEADR, (byte)i) || !Read(bus, VENDOR, id)))
                    result = ERR_I2C;
                if (result != ERR_NONE)
                {
                    Stop(i + 1, result);
                    break;
                }
                nodesDiscovered = i + 1;
                appEcb.periConfigDuringDisc?.Invoke((byte)i);
            }

            // Configure every discovered node: main node (-1) first, then the sub nodes.
            for (int n = 0; n <= nodesDiscovered; n++)
            {
                if (!ApplyRegisters(n, main, bus))
                {
                    if (discErrorCode == ERR_NONE)
                        Stop(n, ERR_I2C);
                    break;
                }
                appEcb.PreCustomNodeConfig?.Invoke(n - 1);
                if (n > 0)
                    appEcb.periConfigPostDisc?.Invoke((byte)(n - 1));
                appEcb.PostCutsomNodeConfig?.Invoke(n - 1);
            }
            return true;
        }
    }

    /// <summary>Monitoring: polls the main node's interrupt source once and records faults.</summary>
    public void Tick()
    {
        lock (sync)
        {
            if (!initialized || !discoveryRan || bdd == null)
                return;
            if (!ReadInterrupt(out byte src, out int type))
                throw new InvalidOperationException("A2B stack: I2C access to the main node failed");
            if (type < 0)
                return;

            bool fromSub = (src & INTSRC_SLVINT) != 0;
            int node = src & INTSRC_INODE;
            bool powerFault = (type >= 0x09 && type <= 0x0F) || type == 0x29 || type == 0x2A;
            if (powerFault && enableLineFaultDiag != 0 && enablePostDiscFaultDiag != 0 && (stackOverride & 0x01) != 0)
            {
                activeFault = true;
                issueNode = fromSub ? node : -1;
                issueFaultIntrType = type;
            }
            else if (type == INTTYPE_SRFERR && fromSub)
            {
                // Reported one above the sub node number (0 would be the main node).
                busDrop = true;
                droppedNode = node + 1;
            }
            else if (type == INTTYPE_BECOVF && becovfMode == TypeBECOVF.BECOVF_CLEAR_WAIT)
            {
                ushort main = (ushort)bdd.masterAddr;
                if (fromSub)
                    Write(main, NODEADR, (byte)node);
                Write(fromSub ? (ushort)(main + 1) : main, BECNT, 0);
            }
        }
    }

    /// <summary>0 when the last discovery found every node of the bus description, else its error code.</summary>
    public int GetStackStatus()
    {
        lock (sync)
            return discErrorCode;
    }

    /// <summary>
    /// Outcome of the last discovery, in the order StackManager.ProcessDiscRetCode reads it:
    /// number of sub nodes discovered, BDD index of the failing node (0 = main node, i + 1 = sub
    /// node i; -1 when none), error code (0 = success, 0xF5 = discovery-done not seen in time,
    /// 0xFF = I2C failure), interrupt type seen last (-1 when none), error detail bytes.
    /// </summary>
    public void GetDiscStatus(out int nodesDiscovered, out int problemNode, out int errorCode, out int faultIntrType, out byte[] errorDetail)
    {
        lock (sync)
        {
            nodesDiscovered = this.nodesDiscovered;
            problemNode = this.problemNode;
            errorCode = discErrorCode;
            faultIntrType = discFaultIntrType;
            errorDetail = new byte[16];
        }
    }

    /// <summary>Post-discovery line fault: found, reporting sub node (-1 = main node), interrupt type.</summary>
    public void GetPostDiscStatus(out bool issueFound, out int issueNodeId, out int faultIntrType)
    {
        lock (sync)
        {
            issueFound = activeFault;
            issueNodeId = issueNode;
            faultIntrType = issueFaultIntrType;
        }
    }

    /// <summary>Bus drop: found, sub node number + 1 of the node that reported it.</summary>
    public void GetBusDropStatus(out bool hasBusDropped, out int droppedNode)
    {
        lock (sync)
        {
            hasBusDropped = busDrop;
            droppedNode = this.droppedNode;
        }
    }

    public void GetPCApplicationRequisiteData(PCApplicationRequisiteData data)
    {
        lock (sync)
        {
            data.hasPostDiscoveryActiveFault = activeFault;
            data.hasBusDrop = busDrop;
        }
    }

    public void ResetPCApplicationRequisiteData()
    {
        lock (sync)
        {
            activeFault = busDrop = false;
            issueNode = issueFaultIntrType = -1;
            droppedNode = 0;
        }
    }

    /// <summary>Closes the I2C interface and drops the PAL, the bus description and all results.</summary>
    public void ReleaseStackResource()
    {
        lock (sync)
        {
            if (initialized)
            {
                pal.i2cClose?.Invoke(i2cHandle);
                pal.i2cShutdown?.Invoke(ecb);
                pal.timerShutdown?.Invoke(ecb);
            }
            initialized = discoveryRan = false;
            pal = default(a2b_StackPal);
            appEcb = default(a2b_AppEcbPal);
            bdd = null;
            nodesDiscovered = 0;
            problemNode = discFaultIntrType = -1;
            discErrorCode = ERR_NONE;
            activeFault = busDrop = false;
            issueNode = issueFaultIntrType = -1;
            droppedNode = 0;
        }
    }

    /// <summary>Records where the walk ended (BDD index) and why; the walk itself ran, so true.</summary>
    private bool Stop(int node, int errorCode)
    {
        problemNode = node;
        discErrorCode = errorCode;
        return true;
    }

    /// <summary>Polls INTSRC/INTTYPE until discovery-done or the timeout (PAL timer).</summary>
    private int WaitForDiscoveryDone()
    {
        uint timeout = Math.Max(DiscoveryTimeoutMs, bdd.policy.has_discoveryStartDelay != 0 ? bdd.policy.discoveryStartDelay : 0);
        uint start = Now();
        while (true)
        {
            if (!ReadInterrupt(out byte src, out int type))
                return ERR_I2C;
            if (type == INTTYPE_DSCDONE)
                return ERR_NONE;
            if (type >= 0)
                discFaultIntrType = type;
            if (Now() - start >= timeout)
                return ERR_DISC_TIMEOUT;
            Thread.Sleep(1);
        }
    }

    private uint Now()
    {
        return pal.timerGetSysTime != null ? pal.timerGetSysTime() : (uint)Environment.TickCount;
    }

    /// <summary>Reads INTSRC and, when an interrupt is pending, INTTYPE (-1 when none).</summary>
    private bool ReadInterrupt(out byte src, out int type)
    {
        byte[] b = new byte[1];
        type = -1;
        src = 0;
        if (!Read((ushort)bdd.masterAddr, INTSRC, b))
            return false;
        src = b[0];
        if ((src & (INTSRC_MSTINT | INTSRC_SLVINT)) == 0)
            return true;
        if (!Read((ushort)bdd.masterAddr, INTTYPE, b))
            return false;
        type = b[0];
        return true;
    }

    /// <summary>Writes the BDD register values of node n (0 = main node, i + 1 = sub node i).</summary>
    private bool ApplyRegisters(int n, ushort main, ushort bus)
    {
        if (n > 0 && !Write(main, NODEADR, (byte)(n - 1)))
            return false;
        ushort addr = (n == 0) ? main : bus;
        bdd_Node node = bdd.nodes[n];
        foreach (object group in new object[] { node.ctrlRegs, node.i2cI2sRegs, node.pinIoRegs })
            foreach (var reg in bdd_RegAttribute.Of(group))
                if (reg.present && !Write(addr, reg.address, (byte)reg.value))
                    return false;
        return true;
    }

    private unsafe bool Write(ushort addr, byte reg, byte value)
    {
        byte* buf = stackalloc byte[2];
        buf[0] = reg;
        buf[1] = value;
        return pal.i2cWrite(i2cHandle, addr, 2, (IntPtr)buf) == 0;
    }

    private unsafe bool Read(ushort addr, byte reg, byte[] data)
    {
        byte* w = stackalloc byte[1];
        w[0] = reg;
        fixed (byte* r = data)
            return pal.i2cWriteRead(i2cHandle, addr, 1, (IntPtr)w, (ushort)data.Length, (IntPtr)r) == 0;
    }
}
