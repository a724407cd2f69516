/*
 * Holds a node's PWM register values as twelve UInt16 fields, all zero on a new instance.
 */
using System;

namespace DortaTor.A2bSdk.RegModel
{
    public class RALDAREN_A2B_PWM_REGISTERS
    {
        public UInt16 nREG_A2B_PWMCFG;
        public UInt16 nREG_A2B_PWMFREQ;
        public UInt16 nREG_A2B_PWMBLINK1;
        public UInt16 nREG_A2B_PWMBLINK2;
        public UInt16 nREG_A2B_PWM1VALL;
        public UInt16 nREG_A2B_PWM1VALH;
        public UInt16 nREG_A2B_PWM2VALL;
        public UInt16 nREG_A2B_PWM2VALH;
        public UInt16 nREG_A2B_PWM3VALL;
        public UInt16 nREG_A2B_PWM3VALH;
        public UInt16 nREG_A2B_PWMOEVALL;
        public UInt16 nREG_A2B_PWMOEVALH;

        public RALDAREN_A2B_PWM_REGISTERS()
        {
            /*
             * Initialize the PWM Register values to the power-on defaults
             */
            nREG_A2B_PWMCFG = 0x0000;
            nREG_A2B_PWMFREQ = 0x0000;
            nREG_A2B_PWMBLINK1 = 0x0000;
            nREG_A2B_PWMBLINK2 = 0x0000;
            // PWM1 to PWM3 and the output-enable value are each kept as a separate L and H field
            // pair. Setting one full value therefore means assigning both fields of its pair.
            nREG_A2B_PWM1VALL = 0x0000;
            nREG_A2B_PWM1VALH = 0x0000;
            nREG_A2B_PWM2VALL = 0x0000;
            nREG_A2B_PWM2VALH = 0x0000;
            nREG_A2B_PWM3VALL = 0x0000;
            nREG_A2B_PWM3VALH = 0x0000;
            nREG_A2B_PWMOEVALL = 0x0000;
            nREG_A2B_PWMOEVALH = 0x0000;
        }
    }
}
