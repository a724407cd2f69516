// Stand-in for the vendor's native A2B stack binding (it cannot be had): the platform abstraction
// layer (PAL) the SDK hands the stack. Delegate signatures are those of the StackManager methods
// assigned to them.
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Sets out the shapes of the stack's platform abstraction layer: a2b_StackPal groups memory, I2C,
/// SPI and timer callbacks, and a2b_AppEcbPal groups application hooks with trace and interface
/// settings. StackCommunication.InitializeStack receives both, and of the PAL, StackCommunication
/// calls only the I2C and timer callbacks.
/// </summary>
public enum a2b_I2cAddrFmt
{
    A2B_I2C_ADDR_FMT_7BIT
}

public enum a2b_I2cBusSpeed
{
    A2B_I2C_BUS_SPEED_400KHZ
}

[StructLayout(LayoutKind.Sequential)]
public struct a2b_BaseEcb
{
    public uint heapSize;
}

/// <summary>Environment control block handed to the PAL init/shutdown callbacks.</summary>
[StructLayout(LayoutKind.Sequential)]
public struct a2b_Ecb
{
    public a2b_BaseEcb baseEcb;
}

// Memory manager
public delegate uint a2b_MemMgrInitFunc(ref a2b_Ecb ecb);
public delegate uint a2b_MemMgrOpenFunc(byte heapptr, uint heapSize);
public delegate IntPtr a2b_MemMgrMallocFunc(IntPtr hnd, uint size);
public delegate void a2b_MemMgrFreeFunc(IntPtr hnd, IntPtr p);
public delegate uint a2b_MemMgrCloseFunc(IntPtr hnd);
public delegate uint a2b_MemMgrShutdown(a2b_Ecb ecb);

// I2C (addresses are 7-bit; for writes the first buffer byte is the register)
public delegate uint a2b_I2cInitFunc(a2b_Ecb ecb);
public delegate uint a2b_I2cOpenFunc(a2b_I2cAddrFmt fmt, a2b_I2cBusSpeed speed, a2b_Ecb ecb);
public delegate uint a2b_I2cCloseFunc(IntPtr hnd);
public delegate uint a2b_I2cReadFunc(IntPtr hnd, ushort addr, ushort nRead, IntPtr rBuf);
public delegate uint a2b_I2cWriteFunc(IntPtr hnd, ushort addr, ushort nWrite, IntPtr wBuf);
public delegate uint a2b_I2cWriteReadFunc(IntPtr hnd, ushort addr, ushort nWrite, IntPtr wBuf, ushort nRead, IntPtr rBuf);
public delegate uint a2b_I2cShutdownFunc(a2b_Ecb ecb);

// SPI
public delegate uint a2b_SpiInitFunc(a2b_Ecb ecb);
public delegate uint a2b_SpiOpenFunc(a2b_Ecb ecb);
public delegate uint a2b_SpiCloseFunc(IntPtr hnd);
public delegate uint a2b_SpiReadFunc(IntPtr hnd, ushort addr, ushort nRead, IntPtr rBuf);
public delegate uint a2b_SpiWriteFunc(IntPtr hnd, ushort addr, ushort nWrite, IntPtr wBuf);
public delegate uint a2b_SpiWriteReadFunc(IntPtr hnd, ushort addr, ushort nWrite, IntPtr wBuf, ushort nRead, IntPtr rBuf);
public delegate uint a2b_SpiFullDuplexFunc(IntPtr hnd, ushort addr, ushort nBytes, IntPtr wBuf, IntPtr rBuf);
public delegate uint a2b_SpiShutdownFunc(a2b_Ecb ecb);

// Timer
public delegate uint a2b_TimerGetSysTimeFunc();
public delegate uint a2b_TimerInitFunc(a2b_Ecb ecb);
public delegate uint a2b_TimerShutdownFunc(a2b_Ecb ecb);

// Application hooks (node ID -1 = main node for the custom-node hooks)
public delegate uint a2b_DuringDiscPeriConfigFunc(byte nNodeID);
public delegate uint a2b_PostDiscPeriConfigFunc(byte nNodeID);
public delegate uint a2b_CustomNodeConfigBeforePeriFunc(int nNodeID);
public delegate uint a2b_CustomNodeConfigAfterPeriFunc(int nNodeID);
public delegate uint a2b_DelayLogFunc(int Time, int nodeAdr, int scenario);
public delegate uint a2b_cpSpiWriteFunc(IntPtr hnd, ushort addr, ushort nWrite, IntPtr wBuf);

[StructLayout(LayoutKind.Sequential)]
public struct a2b_StackPal
{
    public a2b_MemMgrInitFunc memMgrInit;
    public a2b_MemMgrOpenFunc memMgrOpen;
    public a2b_MemMgrMallocFunc memMgrMalloc;
    public a2b_MemMgrFreeFunc memMgrFree;
    public a2b_MemMgrCloseFunc memMgrClose;
    public a2b_MemMgrShutdown memMgrShutdown;

    public a2b_I2cInitFunc i2cInit;
    public a2b_I2cOpenFunc i2cOpen;
    public a2b_I2cCloseFunc i2cClose;
    public a2b_I2cReadFunc i2cRead;
    public a2b_I2cWriteFunc i2cWrite;
    public a2b_I2cWriteReadFunc i2cWriteRead;
    public a2b_I2cShutdownFunc i2cShutdown;

    public a2b_SpiInitFunc spiInit;
    public a2b_SpiOpenFunc spiOpen;
    public a2b_SpiCloseFunc spiClose;
    public a2b_SpiReadFunc spiRead;
    public a2b_SpiWriteFunc spiWrite;
    public a2b_SpiWriteReadFunc spiWriteRead;
    public a2b_SpiFullDuplexFunc spiFullDuplex;
    public a2b_SpiShutdownFunc spiShutdown;

    public a2b_TimerGetSysTimeFunc timerGetSysTime;
    public a2b_TimerInitFunc timerInit;
    public a2b_TimerShutdownFunc timerShutdown;
}

[StructLayout(LayoutKind.Sequential)]
public struct a2b_AppEcbPal
{
    public a2b_DuringDiscPeriConfigFunc periConfigDuringDisc;
    public a2b_PostDiscPeriConfigFunc periConfigPostDisc;
    public a2b_CustomNodeConfigBeforePeriFunc PreCustomNodeConfig;
    public a2b_CustomNodeConfigAfterPeriFunc PostCutsomNodeConfig;
    public a2b_DelayLogFunc DelayLogFunc;
    public a2b_cpSpiWriteFunc cpSpiWrite;
    public uint bSeqChart;
    public uint bTrace;
    /// <summary>0 = I2C, 1 = SPI.</summary>
    public uint HwInterface;
    public uint nTraceConfig;
    public string FilePathTrace;
    public string FilePathSeq;
}
