/*
 * Defines the INwComm contract for A2B network work, covering discovery, status queries,
 * monitoring and register access through CodeGenerator.DataResult packets. The file also holds an
 * attribute whose constructor calls a marker class, and a message-received callback.
 */
using DortaTor.Plugins.Channels.A2BChannelInternals;
using DortaTor.TypeDefinitions.Plugins.A2BAInternals;
using System;

namespace DortaTor.TypeDefinitions.Plugins.A2BChannel
{
    public interface INwComm
    {
        bool Discovery();
        /// <summary>
        /// The status is returned through the out parameter, separate from the bool result.
        /// </summary>
        bool GetNwDiscoveryStatus(out A2bSdk.Api.NwDiscvryStatus status);
        void NwMonitor(bool enable);
        /// <summary>
        /// Peripheral access takes a Pos argument in addition to NodeID, while the A2B read and
        /// write take only NodeID.
        /// </summary>
        bool PeriWrite(CodeGenerator.DataResult pack, int NodeID, int Pos);
        bool PeriRead(CodeGenerator.DataResult pack, int NodeID, int Pos);
        bool A2BWrite(CodeGenerator.DataResult pack, int NodeID);
        bool A2BRead(CodeGenerator.DataResult pack, int NodeID);
    }
}

namespace AssemblyProtection
{
    internal class ProtectionMarker
    {
        internal static void Initialize()
        {
        }

        private static bool initialized;
    }
}
namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class SuppressIldasmAttribute : Attribute
    {
        public SuppressIldasmAttribute()
        {
            // Every construction of this attribute runs ProtectionMarker.Initialize, whose body is
            // empty.
            AssemblyProtection.ProtectionMarker.Initialize();
        }
    }
}
namespace DortaTor.Plugins.Channels.A2BChannelInternals
{
    /// <summary>
    /// The message text and its type label arrive as two separate strings.
    /// </summary>
    public delegate void NotifyMessageRecvd(string message, string msgType);
}
