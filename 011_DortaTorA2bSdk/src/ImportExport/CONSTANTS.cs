/*
 * Named int masks for register bit tests: the powers of two from 1 to 128 each pick one bit of a
 * byte, while 3, 7, 63 and 255 pick its low 2, 3, 6 and 8 bits.
 */
namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// Register bit masks: A2B_BIT_MASK_n is the mask value n.
    /// </summary>
    public static partial class CONSTANTS
    {
        public const int A2B_BIT_MASK_1 = 1;
        public const int A2B_BIT_MASK_2 = 2;
        public const int A2B_BIT_MASK_3 = 3;
        public const int A2B_BIT_MASK_4 = 4;
        public const int A2B_BIT_MASK_7 = 7;
        public const int A2B_BIT_MASK_8 = 8;
        public const int A2B_BIT_MASK_16 = 16;
        public const int A2B_BIT_MASK_32 = 32;
        public const int A2B_BIT_MASK_63 = 63;
        public const int A2B_BIT_MASK_64 = 64;
        public const int A2B_BIT_MASK_128 = 128;
        public const int A2B_BIT_MASK_255 = 255;
    }
}
