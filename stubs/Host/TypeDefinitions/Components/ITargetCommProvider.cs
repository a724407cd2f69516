// Stand-in for the host program: its connection to the target hardware, which it hands to the channel.
using System.Collections.Generic;
using DortaTor.TypeDefinitions.CodeGenerator;
using DortaTor.TypeDefinitions.Package;

namespace DortaTor.TypeDefinitions.Components
{
    public interface ITargetCommProvider
    {
        AdiError Send(ICollection<TargetPackage> packages);

        AdiError Send(ICollection<ICompileResult> compileResults);

        ICollection<TargetPackage> Receive(ICollection<TargetPackage> packages);

        bool IsDeviceConnected();
    }
}
