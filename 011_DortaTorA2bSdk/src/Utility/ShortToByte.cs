/*
 * Splits the low 16 bits of a value into bytes, e.g. 0x1234 gives MSB 0x12 and LSB 0x34; higher
 * int bits are dropped.
 */
namespace DortaTor.A2bSdk.Utility
{
    public static class ShortToByte
    {
        public static byte GetMsb(short val)
        {
            return (byte)((val & 0xFF00) >> 8);
        }

        public static byte GetLsb(short val)
        {
            return (byte)(val & 0xFF);
        }

        public static byte GetMsb(int val)
        {
            return (byte)((val & 0xFF00) >> 8);
        }

        public static byte GetLsb(int val)
        {
            return (byte)(val & 0xFF);
        }
    }
}
