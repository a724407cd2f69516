/*
 * Holds a node's voltage-monitor register values as 33 UInt16 fields. Nine are control and status
 * fields, followed by a VLTG, VMAX and VMIN triple for each of the eight channels 0 to 7.
 */
using System;

namespace DortaTor.A2bSdk.RegModel
{
    public class RALDAREN_A2B_VMTR_REGISTERS
    {
        public UInt16 nREG_A2B_VMTR_VEN;
        public UInt16 nREG_A2B_VMTR_INTEN;
        public UInt16 nREG_A2B_VMTR_MXSTAT;
        public UInt16 nREG_A2B_VMTR_MNSTAT;
        public UInt16 nREG_A2B_VMTR_CHP1L;
        public UInt16 nREG_A2B_VMTR_CHP1H;
        public UInt16 nREG_A2B_VMTR_CHP0L;
        public UInt16 nREG_A2B_VMTR_CHP0H;
        public UInt16 nREG_A2B_VMTR_ENG;
        public UInt16 nREG_A2B_VMTR_VLTG0;
        public UInt16 nREG_A2B_VMTR_VMAX0;
        public UInt16 nREG_A2B_VMTR_VMIN0;
        public UInt16 nREG_A2B_VMTR_VLTG1;
        public UInt16 nREG_A2B_VMTR_VMAX1;
        public UInt16 nREG_A2B_VMTR_VMIN1;
        public UInt16 nREG_A2B_VMTR_VLTG2;
        public UInt16 nREG_A2B_VMTR_VMAX2;
        public UInt16 nREG_A2B_VMTR_VMIN2;
        public UInt16 nREG_A2B_VMTR_VLTG3;
        public UInt16 nREG_A2B_VMTR_VMAX3;
        public UInt16 nREG_A2B_VMTR_VMIN3;
        public UInt16 nREG_A2B_VMTR_VLTG4;
        public UInt16 nREG_A2B_VMTR_VMAX4;
        public UInt16 nREG_A2B_VMTR_VMIN4;
        public UInt16 nREG_A2B_VMTR_VLTG5;
        public UInt16 nREG_A2B_VMTR_VMAX5;
        public UInt16 nREG_A2B_VMTR_VMIN5;
        public UInt16 nREG_A2B_VMTR_VLTG6;
        public UInt16 nREG_A2B_VMTR_VMAX6;
        public UInt16 nREG_A2B_VMTR_VMIN6;
        public UInt16 nREG_A2B_VMTR_VLTG7;
        public UInt16 nREG_A2B_VMTR_VMAX7;
        public UInt16 nREG_A2B_VMTR_VMIN7;

        public RALDAREN_A2B_VMTR_REGISTERS()
        {
            /*
             * Initialize the VMTR Register values to the power-on defaults
             */
            nREG_A2B_VMTR_VEN = 0x0000;
            // The control and status fields, including the CHP0 and CHP1 L/H pairs, all start at
            // zero.
            nREG_A2B_VMTR_INTEN = 0x0000;
            nREG_A2B_VMTR_MXSTAT = 0x0000;
            nREG_A2B_VMTR_MNSTAT = 0x0000;
            nREG_A2B_VMTR_CHP1L = 0x0000;
            nREG_A2B_VMTR_CHP1H = 0x0000;
            nREG_A2B_VMTR_CHP0L = 0x0000;
            nREG_A2B_VMTR_CHP0H = 0x0000;
            nREG_A2B_VMTR_ENG = 0x0000;
            nREG_A2B_VMTR_VLTG0 = 0x0000;
            // Each VMAXn field starts at 0x00FF and each VMINn and VLTGn field at 0. On a new
            // instance every channel's max is therefore the largest 8-bit value and its min the
            // smallest, though as UInt16 fields they accept wider values.
            nREG_A2B_VMTR_VMAX0 = 0x00FF;
            nREG_A2B_VMTR_VMIN0 = 0x0000;
            nREG_A2B_VMTR_VLTG1 = 0x0000;
            nREG_A2B_VMTR_VMAX1 = 0x00FF;
            nREG_A2B_VMTR_VMIN1 = 0x0000;
            nREG_A2B_VMTR_VLTG2 = 0x0000;
            nREG_A2B_VMTR_VMAX2 = 0x00FF;
            nREG_A2B_VMTR_VMIN2 = 0x0000;
            nREG_A2B_VMTR_VLTG3 = 0x0000;
            nREG_A2B_VMTR_VMAX3 = 0x00FF;
            nREG_A2B_VMTR_VMIN3 = 0x0000;
            nREG_A2B_VMTR_VLTG4 = 0x0000;
            nREG_A2B_VMTR_VMAX4 = 0x00FF;
            nREG_A2B_VMTR_VMIN4 = 0x0000;
            nREG_A2B_VMTR_VLTG5 = 0x0000;
            nREG_A2B_VMTR_VMAX5 = 0x00FF;
            nREG_A2B_VMTR_VMIN5 = 0x0000;
            nREG_A2B_VMTR_VLTG6 = 0x0000;
            nREG_A2B_VMTR_VMAX6 = 0x00FF;
            nREG_A2B_VMTR_VMIN6 = 0x0000;
            nREG_A2B_VMTR_VLTG7 = 0x0000;
            nREG_A2B_VMTR_VMAX7 = 0x00FF;
            nREG_A2B_VMTR_VMIN7 = 0x0000;
        }
    }
}
