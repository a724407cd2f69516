namespace DortaTor.A2bSdk.RegModel
{
    /// <summary>
    /// Bit-field access on a 16-bit register value. The mask is given in place (already shifted to
    /// the field), the position is the field's lowest bit: mask 0x70 with position 4 is bits 6..4.
    /// </summary>
    public class ADI_A2B_REG_UTILITY
    {
        public static ushort GetRegfield(ushort nRegVal, uint nMask, uint nPos)
        {
            return (ushort)((nRegVal & nMask) >> (int)nPos);
        }

        public static void SetRegField(ref ushort nRegVal, ushort nFieldVal, uint nMask, uint nPos)
        {
            nRegVal = (ushort)((nRegVal & ~nMask) | (((uint)nFieldVal << (int)nPos) & nMask));
        }
    }
}
