// Stand-in for the host program: the packets it sends to and reads from the target hardware.
using System.Collections.Generic;

namespace DortaTor.TypeDefinitions.Package
{
    public enum EPartProtocol
    {
        I2C,
        SPI,
        I2S,
        A2B210,
        ADDRESS,
        Type1
    }

    public enum EPackageMode
    {
        Write,
        Read,
        Burst,
        DiscSetup
    }

    public enum EPackageState
    {
        Ok,
        CommError
    }

    public enum EPayloadType
    {
        Byte
    }

    public class TargetPackage
    {
        public string Name { get; set; }

        public uint Address { get; set; }

        public int AddressByteLength { get; set; }

        public int RegisterByteLength { get; set; }

        public int DeviceID { get; set; }

        public int SplitDelay { get; set; }

        public List<byte> Command { get; set; } = new List<byte>();

        public byte[] Values { get; set; }

        public EPackageMode Mode { get; set; }

        public EPayloadType PayloadType { get; set; }

        public EPartProtocol Protocol { get; set; }

        public object PacketSender { get; set; }

        public bool SkipCaptureWindowUpdate { get; set; }

        public EPackageState Status { get; set; }
    }
}
