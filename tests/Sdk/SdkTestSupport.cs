using DortaTor.A2bSdk.Api;

namespace DortaTor.Tests.Sdk
{
    /// <summary>A hardware adapter that is never ready: the model-only jobs run without a device.</summary>
    internal sealed class NotReadyAdapter : IHwCommAdapter
    {
        public bool IsReady => false;

        public bool A2bWrite(A2bSdkPackage a2bPack) => false;

        public bool A2bRead(A2bSdkPackage a2bPack) => false;

        public bool A2bFDWriteRead(A2bSdkPackage a2bPack) => false;
    }
}
