/*
 * Holds four miscellaneous register values as UInt16 fields, all zero on a new instance.
 */
using System;

namespace DortaTor.A2bSdk.RegModel
{
    public class RALDAREN_A2B_MISC_REGISTERS
    {
        public UInt16 nREG_A2B_TERMCTL;
        public UInt16 nREG_A2B_LVDSTM;
        public UInt16 nREG_A2B_MMRPAGE;
        public UInt16 nREG_A2B_MMRPAGE1;

        public RALDAREN_A2B_MISC_REGISTERS()
        {
            /*
             * Initialize the register values to the power-on defaults
             */
            nREG_A2B_TERMCTL = 0x0000; ;
            nREG_A2B_LVDSTM = 0x0000;
            nREG_A2B_MMRPAGE = 0x0000;
            nREG_A2B_MMRPAGE1 = 0x0000;
        }
    }
}
