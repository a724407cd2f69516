/*
 * Gathers the A2B peripheral plugin's callback delegate types and its register-access interface
 * into one file, with missing-XML-doc warnings silenced and the assembly hidden from COM.
 */
#pragma warning disable 1591
using System.Runtime.InteropServices;

[assembly: ComVisible(false)]

#region BaseA2bPeriDevice\NotifyPropertyChangedDelegate.cs
namespace DortaTor.Plugins.Peripherals.A2BPeriDevice
{
    using DortaTor;
    using DortaTor.TypeDefinitions.Events;

    public delegate void NotifyPropertyChangedDelegate(PluginPropertyChangedEventArgs e);
}
#endregion
#region BaseA2bPeriDevice\Peripherals.cs
namespace DortaTor.TypeDefinitions.Plugins.A2BPeriDevice
{
    using DortaTor.A2bSdk.Api;

    /// <summary>
    /// Register access for one peripheral, addressed by its NodeID and Pos; the peripheral status
    /// comes back through an out parameter.
    /// </summary>
    public interface IPeriComm
    {
        int NodeID{get;set;}
        int Pos{get;set;}
        bool RegWrite(ReadWritePacket pack);
        bool RegRead(ReadWritePacket pack);
        bool GetPeriStatus(out A2B_PERI_STATUS stat);
    }
}
#endregion
#region BaseA2bPeriDevice\ProcessViewModelEvents.cs
namespace DortaTor.Plugins.Peripherals.A2BPeriDevice
{
    using DortaTor;

    public delegate void ProcessViewModelEvents(string nodeEvent, object args);
}
#endregion
#region BaseA2bPeriDevice\Properties\AssemblyInfo.cs
#endregion
