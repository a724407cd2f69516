// Stand-in for the A2B device: the host's connection to the target (ITargetCommProvider), answered by the simulated bus.
using System.Collections.Generic;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.CodeGenerator;
using DortaTor.TypeDefinitions.Components;
using DortaTor.TypeDefinitions.Package;

namespace A2bDevice
{
    /// <summary>
    /// Carries the channel's <see cref="TargetPackage"/>s (as A2bChHwComm fills them from the SDK's
    /// packages) onto a <see cref="SimulatedBus"/>: Send writes, Receive reads into the package's
    /// Values. I2C packages address DeviceID (8-bit form) with Address sent as AddressByteLength
    /// bytes; SPI packages carry their command bytes in Command.
    /// </summary>
    public class SimulatedCommProvider : ITargetCommProvider
    {
        public SimulatedCommProvider(SimulatedBus bus)
        {
            Bus = bus;
        }

        public SimulatedBus Bus { get; }

        /// <summary>Whether the device is plugged in; when false every transfer fails.</summary>
        public bool Connected { get; set; } = true;

        public bool IsDeviceConnected()
        {
            return Connected;
        }

        public AdiError Send(ICollection<TargetPackage> packages)
        {
            var error = new AdiError();
            foreach (var package in packages)
            {
                byte[] data = package.Values ?? new byte[0];
                bool ok = Connected && (IsSpi(package)
                    ? Bus.SpiWrite(package.Command.ToArray(), package.Address, package.AddressByteLength, data)
                    : Bus.Write(package.DeviceID, package.Address, data, package.AddressByteLength));
                package.Status = ok ? EPackageState.Ok : EPackageState.CommError;
                if (!ok)
                    error.AddError(Key(package), "write not acknowledged");
            }
            return error;
        }

        /// <summary>The simulated bus holds no processor, so processor builds have nothing to program.</summary>
        public AdiError Send(ICollection<ICompileResult> compileResults)
        {
            return new AdiError();
        }

        public ICollection<TargetPackage> Receive(ICollection<TargetPackage> packages)
        {
            foreach (var package in packages)
            {
                if (package.Values == null)
                    package.Values = new byte[package.RegisterByteLength];
                bool ok = Connected && (IsSpi(package)
                    ? Bus.SpiRead(package.Command.ToArray(), package.Address, package.AddressByteLength, package.Values)
                    : Bus.Read(package.DeviceID, package.Address, package.Values, package.AddressByteLength));
                package.Status = ok ? EPackageState.Ok : EPackageState.CommError;
            }
            return packages;
        }

        private static bool IsSpi(TargetPackage package)
        {
            return package.Protocol == EPartProtocol.SPI && package.Command.Count > 0;
        }

        private static string Key(TargetPackage package)
        {
            return (package.Name ?? "") + "@0x" + package.DeviceID.ToString("X2") + ":0x" + package.Address.ToString("X");
        }
    }
}
