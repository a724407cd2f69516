/*
 * Holds a node's four data-tunnel register values as UInt16 fields, each set to 0x0000 by the
 * constructor.
 */
using System;

namespace DortaTor.A2bSdk.RegModel
{
    public class RALDAREN_A2B_DATATUNL_REGISTERS
    {
        public UInt16 nREG_A2B_DTCFG;
        public UInt16 nREG_A2B_DTSLOTS;
        public UInt16 nREG_A2B_DTDNOFFS;
        public UInt16 nREG_A2B_DTUPOFFS;

        public RALDAREN_A2B_DATATUNL_REGISTERS()
        {
            /*
             * Initialize the data tunnel register values to the power-on defaults
             */
            nREG_A2B_DTCFG = 0x0000;
            nREG_A2B_DTSLOTS = 0x0000;
            nREG_A2B_DTDNOFFS = 0x0000;
            nREG_A2B_DTUPOFFS = 0x0000;
        }
    }
}
