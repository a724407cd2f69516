/*
 * Holds nine routing flags and uses them to rewrite register bytes. Each of the I2S, PDM,
 * clock-out and PDM2 getters takes a current register value and returns it with only its own bits
 * set or cleared from the flags, so all other bits pass through. getGPIOMuxValue works the other
 * way, clearing in a GPIO register value the bit paired with each flag that is on. Results depend
 * only on the current flags and the argument, and clearAllMasks turns every flag off.
 */
namespace DortaTor.A2bSdk.RegModel
{
    public class GPIOMuxInfo
    {
        /// <summary>
        /// A flag counts as on only when it equals 1; 0 and any other value are treated alike as
        /// off.
        /// </summary>
        public byte Rx0Mask { get; set; }
        public byte Rx1Mask { get; set; }
        public byte Tx0Mask { get; set; }
        public byte Tx1Mask { get; set; }
        public byte PDM0Mask { get; set; }
        public byte PDM1Mask { get; set; }
        public byte ClkOut1Mask { get; set; }
        public byte ClkOut2Mask { get; set; }
        public byte PDMAltClkMask { get; set; }

        /// <summary>
        /// Starts from the register value and sets or clears bit 4 (Rx0), bit 5 (Rx1), bit 0 (Tx0)
        /// and bit 1 (Tx1). Example: input 0x00 with Rx0Mask and Tx1Mask at 1 and the rest off
        /// gives 0x10, then 0x12.
        /// </summary>
        public byte getI2SMuxValue(byte nI2SCFGRegVal)
        {
            byte result = 0;
            result = (byte)(result |
                ((Rx0Mask != 1) ? (nI2SCFGRegVal & (~0x10)) : (byte)(nI2SCFGRegVal |= 0x10)));
            result = (byte)(
                ((Rx1Mask != 1) ? (result & (~0x20)) : (byte)(result |= 0x20)));
            result = (byte)(
                ((Tx0Mask != 1) ? (result & (~0x01)) : (byte)(result |= 0x01)));
            result = (byte)(
                ((Tx1Mask != 1) ? (result & (~0x02)) : (byte)(result |= 0x02)));
            return result;
        }

        /// <summary>
        /// Same pattern on two bits: bit 0 follows PDM0Mask and bit 2 follows PDM1Mask, so 0x05
        /// with both flags off becomes 0x04, then 0x00.
        /// </summary>
        public byte getPDMMuxValue(byte nPDMCTLRegVal)
        {
            byte result = 0;
            result = (byte)(result |
                ((PDM0Mask != 1) ? (nPDMCTLRegVal & (~0x01)) : (byte)(nPDMCTLRegVal |= 0x01)));
            result = (byte)(
                ((PDM1Mask != 1) ? (result & (~0x04)) : (byte)(result |= 0x04)));
            return result;
        }

        /// <summary>
        /// Only bit 7 is touched, set when ClkOut1Mask is 1, so 0x03 becomes 0x83.
        /// </summary>
        public byte getCLK1MuxValue(byte nCLKOUT1RegVal)
        {
            int result = 0;
            result = (byte)(result |
                ((ClkOut1Mask != 1) ? (nCLKOUT1RegVal & (~0x80)) : (byte)(nCLKOUT1RegVal |= 0x80)));
            return (byte)result;
        }

        /// <summary>
        /// Same as getCLK1MuxValue, with bit 7 driven by ClkOut2Mask.
        /// </summary>
        public byte getCLK2MuxValue(byte nCLKOUT2RegVal)
        {
            int result = 0;
            result = (byte)(result |
                ((ClkOut2Mask != 1) ? (nCLKOUT2RegVal & (~0x80)) : (byte)(nCLKOUT2RegVal |= 0x80)));
            return (byte)result;
        }

        /// <summary>
        /// Only bit 4 follows PDMAltClkMask; the other seven bits are returned as given.
        /// </summary>
        public byte getPDM2MuxValue(byte nPDMCTL2RegVal)
        {
            int result = 0;
            result = (byte)(result |
                ((PDMAltClkMask != 1) ? (nPDMCTL2RegVal & (~0x10)) : (byte)(nPDMCTL2RegVal |= 0x10)));
            return (byte)result;
        }

        /// <summary>
        /// Each maskN stays 0xFF while its flag is off, so it drops out of the AND below; an on
        /// flag makes it the input with one bit cleared. Rx0 and PDM0 both clear bit 5, Rx1 and
        /// PDM1 both clear bit 6, and bit 0 is never cleared.
        /// </summary>
        public byte getGPIOMuxValue(byte nGPIORegVal)
        {
            byte gpioMask = 0xff;
            byte mask1 = 0xff;
            byte mask2 = 0xff;
            byte mask3 = 0xff;
            byte mask4 = 0xff;
            byte mask5 = 0xff;
            byte mask6 = 0xff;
            byte mask7 = 0xff;
            byte mask8 = 0xff;
            byte mask9 = 0xff;

            // from i2sxmuxval #define BIT_I2SCFG_GPIO_TX0       (1 << 3)
            if (Tx0Mask == 1)
                mask1 = (byte)(nGPIORegVal & ~(1 << 3));

            // from i2sxmuxval #define BIT_I2SCFG_GPIO_TX1       (1 << 4)
            if (Tx1Mask == 1)
                mask2 = (byte)(nGPIORegVal & ~(1 << 4));

            // from i2sxmuxval #define BIT_I2SCFG_GPIO_RX0       (1 << 5)
            if (Rx0Mask == 1)
                mask3 = (byte)(nGPIORegVal & ~(1 << 5));

            // from i2sxmuxval #define BIT_I2SCFG_GPIO_RX1       (1 << 6)
            if (Rx1Mask == 1)
                mask4 = (byte)(nGPIORegVal & ~(1 << 6));

            // from pdmmuxvals #define BIT_PDMCTL_GPIO_MIC0    5
            if (PDM0Mask == 1)
                mask5 = (byte)(nGPIORegVal & ~(1 << 5));

            // from pdmmuxvals #define BIT_PDMCTL_GPIO_MIC1    6
            if (PDM1Mask == 1)
                mask6 = (byte)(nGPIORegVal & ~(1 << 6));

            // from clkout1muxval #define nGPIO_ClockSource       (1 << 1)      //clock source from GPIO1
            if (ClkOut1Mask == 1)
                mask7 = (byte)(nGPIORegVal & ~(1 << 1));

            // from clkout2muxval #define nGPIO_ClockSource       (1 << 2)      //clock source from GPIO2
            if (ClkOut2Mask == 1)
                mask8 = (byte)(nGPIORegVal & ~(1 << 2));

            // from pdm2muxval #define BIT_PDM2CTL_GPIO_CLK  7
            if (PDMAltClkMask == 1)
                mask9 = (byte)(nGPIORegVal & ~(1 << 7));

            // With no flag on this is 0xFF and the input comes back unchanged. Example: input 0xFF
            // with Tx0Mask and ClkOut1Mask on gives 0xF7 & 0xFD = 0xF5, and 0xFF & 0xF5 returns
            // 0xF5.
            gpioMask = (byte)(mask1 & mask2 & mask3 & mask4 & mask5 & mask6 & mask7 & mask8 & mask9);
            return (byte)(nGPIORegVal & gpioMask);
        }

        /// <summary>
        /// Afterwards every getter above clears its bits and getGPIOMuxValue returns its input
        /// unchanged.
        /// </summary>
        public void clearAllMasks()
        {
            Rx0Mask = 0;
            Rx1Mask = 0;
            Tx0Mask = 0;
            Tx1Mask = 0;
            PDM0Mask = 0;
            PDM1Mask = 0;
            ClkOut1Mask = 0;
            ClkOut2Mask = 0;
            PDMAltClkMask = 0;
        }
    }
}
