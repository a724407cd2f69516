/*
 * Turns a main node's NCD settings object into readable text lines and appends them, in a fixed
 * order, to the list the caller passes in. Register values are written as a tag, a tab and a
 * lowercase hexadecimal number, while flag and mode fields go through if/else chains that pick one
 * fixed descriptive string. The GPIO pin sections add a different number of lines depending on
 * each pin's usage value, so the total length of the output depends on the configuration. The
 * method only appends: it never clears, removes or reorders what is already in the list.
 */
using DortaTor.A2bSdk.RegModel;
using System.Collections.Generic;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class MainNode_243x_Imex
    {
        /// <summary>
        /// The caller must supply a non-null list, because every step calls Add on it. Although
        /// both parameters are passed by ref, the body never assigns to either one; it only reads
        /// fields of gView and appends to data. The output runs in this order: header, node
        /// identity, I2S settings, configuration and control, GPIO pins, GPIO drive, interrupt
        /// reporting, GPIOD pins, clock outputs, and finally the raw register values.
        /// </summary>
        public static void FormatMainNodeNCD(ref List<string> data, ref ADI_A2B_MAINNODE_NCD gView)
        {
            // This header is the first line of each block. Calling the method twice on the same
            // list gives two blocks one after the other, each starting with this line.
            data.Add("Configuration fields of Main Node initialized with database");

            // The "0x{0:x}" format gives lowercase hex with no zero padding, so the width varies
            // with the value. For example, nNodeID 10 gives "NODEADDR\t0xa" and nNodeID 255 gives
            // "NODEADDR\t0xff".
            data.Add("NODEADDR" + "\t" + string.Format("0x{0:x}", gView.nNodeID));
            data.Add("RT1" + "\t" + string.Format("0x{0:x}", gView.nSrcNodeID));
            // This line holds only the part number's own ToString text, with no tag and no tab.
            // Its shape is therefore unlike the tagged lines around it.
            data.Add(gView.ePartNum.ToString());
            // The four authentication settings that follow are written in the same tag, tab, hex
            // form as the node address.
            data.Add("SLAVESADDR" + "\t" + string.Format("0x{0:x}", gView.sAuthSettings.nVendorID));
            data.Add("VERSIONR" + "\t" + string.Format("0x{0:x}", gView.sAuthSettings.nVersionID));
            data.Add("PRODUCTR" + "\t" + string.Format("0x{0:x}", gView.sAuthSettings.nProductID));
            data.Add("HOSTRESP" + "\t" + string.Format("0x{0:x}", gView.sAuthSettings.nCapability));

            // Modes 0 through 6 each map to a named TDM width. Any other value, such as 7, a
            // larger number or a negative one, falls through to the final else and prints TDM256.
            // For example, nTDMMode 3 gives "BCTRL1 2 TDM16 TDM Mode".
            if (gView.sI2SSettings.nTDMMode == 0)
                data.Add("BCTRL1 2 TDM2 TDM Mode");
            else if (gView.sI2SSettings.nTDMMode == 1)
                data.Add("BCTRL1 2 TDM4 TDM Mode");
            else if (gView.sI2SSettings.nTDMMode == 2)
                data.Add("BCTRL1 2 TDM8 TDM Mode");
            else if (gView.sI2SSettings.nTDMMode == 3)
                data.Add("BCTRL1 2 TDM16 TDM Mode");
            else if (gView.sI2SSettings.nTDMMode == 4)
                data.Add("BCTRL1 2 TDM32 TDM Mode");
            else if (gView.sI2SSettings.nTDMMode == 5)
                data.Add("BCTRL1 2 TDM64 TDM Mode");
            else if (gView.sI2SSettings.nTDMMode == 6)
                data.Add("BCTRL1 2 TDM128 TDM Mode");
            else
                data.Add("BCTRL1 2 TDM256 TDM Mode");

            // Only exactly 16 prints 16 bits per channel. Every other value, 24 and 0 included,
            // prints 32.
            if (gView.sI2SSettings.nTDMChSize == 16)
                data.Add("BCTRL1 3 16 TDM Bits/Channel");
            else
                data.Add("BCTRL1 3 32 TDM Bits/Channel");

            // A sync mode of zero prints FSYNC. Any nonzero value prints BLOCKMODE.
            if (gView.sI2SSettings.nSyncMode == 0)
                data.Add("BCTRL1 4 FSYNC Frame Sync Mode");
            else
                data.Add("BCTRL1 4 BLOCKMODE Frame Sync Mode");

            if (gView.sI2SSettings.nSyncPolarity == 0)
                data.Add("BCTRL1 5 LO Frame Sync Polarity");
            else
                data.Add("BCTRL1 5 HI Frame Sync Polarity");

            // Flags tested with == 1 treat only 1 as set, so a stored 2 prints DISABLED. Fields
            // tested with == 0 do the opposite and treat any nonzero value as the second case.
            if (gView.sI2SSettings.bEarlySync == 1)
                data.Add("BCTRL1 6 ENABLED EARLY SYNC CYCLE");
            else
                data.Add("BCTRL1 6 DISABLED EARLY SYNC CYCLE");

            // Transmit and receive bit-clock polarity are each written on their own line. Zero
            // gives LO and any other value gives HI.
            if (gView.sI2SSettings.nBclkTxPolarity == 0)
                data.Add("BTCRL1 3 LO BCLK Transmit Polarity");
            else
                data.Add("BTCRL1 3 HI BCLK Transmit Polarity");

            if (gView.sI2SSettings.nBclkRxPolarity == 0)
                data.Add("BRCRL1 3 LO BCLK Receive Polarity");
            else
                data.Add("BRCRL1 3 HI BCLK Receive Polarity");

            // The interleave flags count as enabled only when they equal 1. Any other value writes
            // the DISABLE line.
            if (gView.sI2SSettings.bTXInterleave == 1)
                data.Add("BTCTRL1 4 ENABLE Transmit Data Interleave");
            else
                data.Add("BTCTRL1 4 DISABLE Transmit Data Interleave");

            if (gView.sI2SSettings.bRXInterleave == 1)
                data.Add("BRCTRL1 4 ENABLE Receive Data Interleave");
            else
                data.Add("BRCTRL1 4 DISABLE Receive Data Interleave");

            // The transmit and receive offsets go out as hex after a bit-range tag. For example,
            // nTxOffset 5 gives "BTCTRL1 5-7\t0x5".
            data.Add("BTCTRL1 5-7" + "\t" + string.Format("0x{0:x}", gView.sI2SSettings.nTxOffset));
            data.Add("BRCTRL1 5-7" + "\t" + string.Format("0x{0:x}", gView.sI2SSettings.nRxOffset));

            // The tristate-before and tristate-after flags each add one line, and only a value of
            // 1 counts as enabled.
            if (gView.sI2SSettings.bTriStateBeforeTx == 1)
                data.Add("BTCTRL2 0-4 ENABLED TRISTATE BEFORE TX");
            else
                data.Add("BTCTRL2 0-4 DISABLED TRISTATE BEFORE TX");

            if (gView.sI2SSettings.bTriStateAfterTx == 1)
                data.Add("BTCTRL2 5-7 ENABLED TRISTATE AFTER TX");
            else
                data.Add("BTCTRL2 5-7 DISABLED TRISTATE AFTER TX");

            // These five lines come from the nested rate-configuration settings inside the I2S
            // settings. For each one, zero selects the LO text and any other value selects HI.
            if (gView.sI2SSettings.sI2SRateConfig.bRRValidBitLSB == 0)
                data.Add("BRRRL3 0 LO RX Sample on Valid Bit LSB");
            else
                data.Add("BRRRL3 0 HI RX Sample on Valid Bit LSB");

            if (gView.sI2SSettings.sI2SRateConfig.bRRValidBitExtraCh == 0)
                data.Add("BRRRL3 1 LO RX Sample on Valid Bit Extra Channel");
            else
                data.Add("BRRRL3 1 HI RX Sample on Valid Bit Extra Channel");

            if (gView.sI2SSettings.sI2SRateConfig.bRRValidBitExtraBit == 0)
                data.Add("BRRRL3 2 LO RX Sample on Valid Bit Extra Bit");
            else
                data.Add("BRRRL3 2 HI RX Sample on Valid Bit Extra Bit");

            // Zero prints the line about the strobe being used for sampling. Any other value
            // prints the BCLK/2 line instead, so the wording of the line changes as well as its
            // level.
            if (gView.sI2SSettings.sI2SRateConfig.bRRStrobe == 0)
                data.Add("BRRRL3 3 LO RX Strobe is Used For Sampling Data");
            else
                data.Add("BRRRL3 3 HI RX BCLK/2 is Used For Sampling Data");

            // For the strobe direction, zero gives the Rise text and any nonzero value gives Fall.
            if (gView.sI2SSettings.sI2SRateConfig.bRRStrobeDirection == 0)
                data.Add("BRRRL3 4 LO Rise");
            else
                data.Add("BRRRL3 4 HI Fall");

            // The tag string already ends in a space, so this line holds a space followed by a tab
            // before the hex value. For example, nRespCycle 12 gives "CONFIG 0-3 \t0xc".
            data.Add("CONFIG 0-3 " + "\t" + string.Format("0x{0:x}", gView.sConfigCtrlSettings.nRespCycle));


            // A PLL time base of zero prints the 25.6MHz text. Any other value prints the
            // 24.576MHz text.
            if (gView.sConfigCtrlSettings.nPLLTimeBase == 0)
                data.Add("CONFIG 5 LO 25.6MHz");
            else
                data.Add("CONFIG 5 HI 24.576MHz");

            // This is a three-way choice: 0 and 1 each have their own text, and every other value,
            // such as 2 or 3, takes the last branch.
            if (gView.sConfigCtrlSettings.nBCLKRate == 0)
                data.Add("CONFIG 6-7 LO LO BCLK");
            else if (gView.sConfigCtrlSettings.nBCLKRate == 1)
                data.Add("CONFIG 6-7 HI Medium BCLK");
            else
                data.Add("CONFIG 6-7 HIHIGH BCLK");

            // The pass-up and pass-down slot counts are written as hex in the same tag, space, tab
            // form as the response cycle. For example, 8 slots gives "0x8".
            data.Add("SWCTL 0-4 " + "\t" + string.Format("0x{0:x}", gView.sConfigCtrlSettings.nPassUpSlots));
            data.Add("SWCTL 5-7 " + "\t" + string.Format("0x{0:x}", gView.sConfigCtrlSettings.nPassDwnSlots));

            // Only a value of 1 writes the HI early-ACK line. Zero and every other value write LO.
            if (gView.sConfigCtrlSettings.bI2CEarlyAck == 1)
                data.Add("CONFIG4 0 HI I2C Early ACK");
            else
                data.Add("CONFIG4 0 LO I2C Early ACK");

            // The data control value is copied as one hex byte field with no decoding into
            // separate bits.
            data.Add("DATCTL 0-7 " + "\t" + string.Format("0x{0:x}", gView.sConfigCtrlSettings.nDatctrl));

            // Usage 0 (IRQ) adds three lines, usage 1 (output) adds two, usage 3 adds the CLK1
            // line, and any other value, 2 included, adds a single GPIO_NO line. Because of this,
            // the lines after this point do not sit at fixed positions in the list.
            if (gView.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage == 0)
            {
                data.Add("GPIOCFG 0 GPIO_IRQ");

                // The interrupt enable and polarity are written only in IRQ mode, and the output
                // level only in output mode. A pin's settings for its other modes are left out of
                // the output.
                if (gView.sGPIOSettings.sPinIntConfig.bGPIO1Interrupt == 1)
                    data.Add("GPIODAT1 0 GPIO1IRQ ENABLED");
                else
                    data.Add("GPIODAT1 0 GPIO1IRQ DISABLED");

                if (gView.sGPIOSettings.sPinIntConfig.bGPIO1IntPolarity == 0)
                    data.Add("GPIODAT1 1 LO GPIO1IRQ Polarity (ACTIVE LOW)");
                else
                    data.Add("GPIODAT1 1 HI GPIO1IRQ Polarity (ACTIVE HIGH)");
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage == 1)
            {
                data.Add("GPIOCFG 0 GPIO_OUT");

                if (gView.sGPIOSettings.sOutPinVal.bGPIO1Val == 1)
                    data.Add("GPIODAT1 2 GPIO1 Out HIGH");
                else
                    data.Add("GPIODAT1 2 GPIO1 Out LOW");
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage == 3)
                data.Add("GPIOCFG 0 CLK1");
            else
                data.Add("GPIOCFG 0 GPIO_NO");


            // GPIO2 follows the same shape as GPIO1, with its alternate function CLK2 chosen by
            // usage 3.
            if (gView.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage == 0)
            {
                data.Add("GPIOCFG 1 GPIO_IRQ");

                if (gView.sGPIOSettings.sPinIntConfig.bGPIO2Interrupt == 1)
                    data.Add("GPIODAT3 0 GPIO2IRQ ENABLED");
                else
                    data.Add("GPIODAT3 0 GPIO2IRQ DISABLED");

                if (gView.sGPIOSettings.sPinIntConfig.bGPIO2IntPolarity == 0)
                    data.Add("GPIODAT3 1 LO GPIO2IRQ Polarity (ACTIVE LOW)");
                else
                    data.Add("GPIODAT3 1 HI GPIO2IRQ Polarity (ACTIVE HIGH)");
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage == 1)
            {
                data.Add("GPIOCFG 1 GPIO_OUT");

                if (gView.sGPIOSettings.sOutPinVal.bGPIO2Val == 1)
                    data.Add("GPIODAT3 2 GPIO2 Out HIGH");
                else
                    data.Add("GPIODAT3 2 GPIO2 Out LOW");
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage == 3)
                data.Add("GPIOCFG 1 CLK2");
            else
                data.Add("GPIOCFG 1 GPIO_NO");

            // For GPIO3 the alternate function IRQ1 is chosen by usage 2, so a usage of 3 here
            // prints GPIO_NO.
            if (gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage == 0)
            {
                data.Add("GPIOCFG 2 GPIO_IRQ");

                if (gView.sGPIOSettings.sPinIntConfig.bGPIO3Interrupt == 1)
                    data.Add("GPIODAT5 0 GPIO3IRQ ENABLED");
                else
                    data.Add("GPIODAT5 0 GPIO3IRQ DISABLED");

                if (gView.sGPIOSettings.sPinIntConfig.bGPIO3IntPolarity == 0)
                    data.Add("GPIODAT5 1 LO GPIO3IRQ Polarity (ACTIVE LOW)");
                else
                    data.Add("GPIODAT5 1 HI GPIO3IRQ Polarity (ACTIVE HIGH)");
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage == 1)
            {
                data.Add("GPIOCFG 2 GPIO_OUT");

                if (gView.sGPIOSettings.sOutPinVal.bGPIO3Val == 1)
                    data.Add("GPIODAT5 2 GPIO3 Out HIGH");
                else
                    data.Add("GPIODAT5 2 GPIO3 Out LOW");
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage == 2)
                data.Add("GPIOCFG 2 IRQ1");
            else
                data.Add("GPIOCFG 2 GPIO_NO");

            // GPIO4 works like GPIO3: usage 2 selects IRQ2, and 3 or higher prints GPIO_NO.
            if (gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage == 0)
            {
                data.Add("GPIOCFG 3 GPIO_IRQ");

                if (gView.sGPIOSettings.sPinIntConfig.bGPIO4Interrupt == 1)
                    data.Add("7 GPIODAT7 0 GPIO4IRQ ENABLED");
                else
                    data.Add("7 GPIODAT7 0 GPIO4IRQ DISABLED");

                if (gView.sGPIOSettings.sPinIntConfig.bGPIO4IntPolarity == 0)
                    data.Add("7 GPIODAT7 1 LO GPIO4IRQ Polarity (ACTIVE LOW)");
                else
                    data.Add("7 GPIODAT7 1 HI GPIO4IRQ Polarity (ACTIVE HIGH)");
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage == 1)
            {
                data.Add("GPIOCFG 3 GPIO_OUT");

                if (gView.sGPIOSettings.sOutPinVal.bGPIO4Val == 1)
                    data.Add("GPIODAT7 2 GPIO4 Out HIGH");
                else
                    data.Add("GPIODAT7 2 GPIO4 Out LOW");
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage == 2)
                data.Add("GPIOCFG 3 IRQ2");
            else
                data.Add("GPIOCFG 3 GPIO_NO");

            // GPIO5 has two alternate functions, SWFS at usage 2 and DONE at usage 3. Only values
            // outside 0 through 3 print GPIO_NO.
            if (gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage == 0)
            {
                data.Add("GPIOCFG 4 GPIO_IRQ");

                if (gView.sGPIOSettings.sPinIntConfig.bGPIO5Interrupt == 1)
                    data.Add("GPIODAT9 0 GPIO5IRQ ENABLED");
                else
                    data.Add("GPIODAT9 0 GPIO5IRQ DISABLED");

                if (gView.sGPIOSettings.sPinIntConfig.bGPIO5IntPolarity == 0)
                    data.Add("GPIODAT9 1 LO GPIO5IRQ Polarity (ACTIVE LOW)");
                else
                    data.Add("GPIODAT9 1 HI GPIO5IRQ Polarity (ACTIVE HIGH)");
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage == 1)
            {
                data.Add("GPIOCFG 4 GPIO_OUT");

                if (gView.sGPIOSettings.sOutPinVal.bGPIO5Val == 1)
                    data.Add("GPIODAT9 2 GPIO5 Out HIGH");
                else
                    data.Add("GPIODAT9 2 GPIO5 Out LOW");
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage == 2)
                data.Add("GPIOCFG 4 SWFS");
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage == 3)
                data.Add("GPIOCFG 4 DONE");
            else
                data.Add("GPIOCFG 4 GPIO_NO");

            // GPIO6 also has two alternate functions, GPIO_LOCK at 2 and DONE_OD at 3.
            if (gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage == 0)
            {
                data.Add("GPIOCFG 5 GPIO_IRQ");

                if (gView.sGPIOSettings.sPinIntConfig.bGPIO6Interrupt == 1)
                    data.Add("GPIODAT10 0 GPIO6IRQ ENABLED");
                else
                    data.Add("GPIODAT10 0 GPIO6IRQ DISABLED");

                if (gView.sGPIOSettings.sPinIntConfig.bGPIO6IntPolarity == 0)
                    data.Add("GPIODAT10 1 LO GPIO6IRQ Polarity (ACTIVE LOW)");
                else
                    data.Add("GPIODAT10 1 HI GPIO6IRQ Polarity (ACTIVE HIGH)");
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage == 1)
            {
                data.Add("GPIOCFG 5 GPIO_OUT");

                if (gView.sGPIOSettings.sOutPinVal.bGPIO6Val == 1)
                    data.Add("GPIODAT10 2 GPIO6 Out HIGH");
                else
                    data.Add("GPIODAT10 2 GPIO6 Out LOW");
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage == 2)
                data.Add("GPIOCFG 5 GPIO_LOCK");
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage == 3)
                data.Add("GPIOCFG 5 DONE_OD");
            else
                data.Add("GPIOCFG 5 GPIO_NO");

            // GPIO7 has no alternate function, so any usage other than 0 or 1 prints GPIO_NO.
            if (gView.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage == 0)
            {
                data.Add("GPIOCFG 6 GPIO_IRQ");

                if (gView.sGPIOSettings.sPinIntConfig.bGPIO7Interrupt == 1)
                    data.Add("GPIODAT12 0 GPIO7IRQ ENABLED");
                else
                    data.Add("GPIODAT12 0 GPIO7IRQ DISABLED");

                if (gView.sGPIOSettings.sPinIntConfig.bGPIO7IntPolarity == 0)
                    data.Add("GPIODAT12 1 LO GPIO7IRQ Polarity (ACTIVE LOW)");
                else
                    data.Add("GPIODAT12 1 HI GPIO7IRQ Polarity (ACTIVE HIGH)");
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage == 1)
            {
                data.Add("GPIOCFG 6 GPIO_OUT");

                if (gView.sGPIOSettings.sOutPinVal.bGPIO7Val == 1)
                    data.Add("GPIODAT12 2 GPIO7 Out HIGH");
                else
                    data.Add("GPIODAT12 2 GPIO7 Out LOW");
            }
            else
                data.Add("GPIOCFG 6 GPIO_NO");

            // The drive-strength line is chosen only by whether the value equals 1.
            if (gView.sGPIOSettings.bHighDriveStrength == 1)
                data.Add("GPIODRV 2 GPIO_OUT");
            else
                data.Add("GPIODRV 2 GPIO_LOW");

            // An IRQ-invert value of zero writes the INVERTED text. Any nonzero value writes the
            // NOT INVERTED text.
            if (gView.sGPIOSettings.bIRQInv == 0)
                data.Add("GPIODRV 4 LO GPIOIRQ Signal Polarity (INVERTED)");
            else
                data.Add("GPIODRV 4 HI GPIOIRQ Signal Polarity (NOT INVERTED)");

            // An IRQ tristate value of zero prints GPIO_NO. Any other value prints GPIO_OD.
            if (gView.sGPIOSettings.bIRQTriState == 0)
                data.Add("GPIODRV 5 GPIO_NO");
            else
                data.Add("GPIODRV 5 GPIO_OD");

            // Each interrupt-report flag always adds exactly one line: OCCURED when it equals 1,
            // and NOT_RPTD otherwise.
            if (gView.sInterruptSettings.bReportHDCNTErr == 1)
                data.Add("INTTYPE 0 HDCNTERR OCCURED");
            else
                data.Add("INTTYPE 0 HDCNTERR NOT_RPTD");

            if (gView.sInterruptSettings.bReportDDErr == 1)
                data.Add("INTTYPE 1 DDERR OCCURED");
            else
                data.Add("INTTYPE 1 DDERR NOT_RPTD");

            if (gView.sInterruptSettings.bReportCRCErr == 1)
                data.Add("INTTYPE 2 CRCERR OCCURED");
            else
                data.Add("INTTYPE 2 CRCERR NOT_RPTD");

            if (gView.sInterruptSettings.bReportDataParityErr == 1)
                data.Add("INTTYPE 3 DPERR OCCURED");
            else
                data.Add("INTTYPE 3 DPERR NOT_RPTD");

            if (gView.sInterruptSettings.bReportPwrErr == 1)
                data.Add("INTTYPE 4 PWERR OCCURED");
            else
                data.Add("INTTYPE 4 PWERR NOT_RPTD");

            if (gView.sInterruptSettings.bReportErrCntOverFlow == 1)
                data.Add("INTTYPE 5 SFERR OCCURED");
            else
                data.Add("INTTYPE 5 SFERR NOT_RPTD");

            if (gView.sInterruptSettings.bReportSRFMissErr == 1)
                data.Add("INTTYPE 6 SRFERR OCCURED");
            else
                data.Add("INTTYPE 6 SRFERR NOT_RPTD");

            if (gView.sInterruptSettings.bReportGPIO1 == 1)
                data.Add("INTTYPE 0 DDERR OCCURED");
            else
                data.Add("INTTYPE 0 DDERR NOT_RPTD");

            if (gView.sInterruptSettings.bReportGPIO2 == 1)
                data.Add("INTTYPE 1 CRCERR OCCURED");
            else
                data.Add("INTTYPE 1 CRCERR NOT_RPTD");

            if (gView.sInterruptSettings.bReportGPIO3 == 1)
                data.Add("INTTYPE 2 DPERR OCCURED");
            else
                data.Add("INTTYPE 2 DPERR NOT_RPTD");

            if (gView.sInterruptSettings.bReportGPIO4 == 1)
                data.Add("INTTYPE 3 PWERR OCCURED");
            else
                data.Add("INTTYPE 3 PWERR NOT_RPTD");

            if (gView.sInterruptSettings.bReportGPIO5 == 1)
                data.Add("INTTYPE 4 SFERR OCCURED");
            else
                data.Add("INTTYPE 4 SFERR NOT_RPTD");

            if (gView.sInterruptSettings.bReportGPIO6 == 1)
                data.Add("INTTYPE 5 SRFERR OCCURED");
            else
                data.Add("INTTYPE 5 SRFERR NOT_RPTD");

            if (gView.sInterruptSettings.bReportGPIO7 == 1)
                data.Add("INTTYPE 6 SFERR OCCURED");
            else
                data.Add("INTTYPE 6 SFERR NOT_RPTD");

            // The I2C error, discovery-done, frame CRC error and sub-node request flags follow the
            // same pattern, each one adding one line.
            if (gView.sInterruptSettings.bReportI2CErr == 1)
                data.Add("INTTYPE 8 I2CERR OCCURED");
            else
                data.Add("INTTYPE 8 I2CERR NOT_RPTD");

            if (gView.sInterruptSettings.bDiscComplete == 1)
                data.Add("INTTYPE 9 DSCDONE OCCURED");
            else
                data.Add("INTTYPE 9 DSCDONE NOT_RPTD");

            if (gView.sInterruptSettings.bIntFrameCRCErr == 1)
                data.Add("INTTYPE 10 INTFMERR OCCURED");
            else
                data.Add("INTTYPE 10 INTFMERR NOT_RPTD");

            if (gView.sInterruptSettings.bSubNodeIntReq == 1)
                data.Add("INTTYPE 11 SNACK OCCURED");
            else
                data.Add("INTTYPE 11 SNACK NOT_RPTD");

            // The array has eight slots, but slot 0 is left at its default and never read. Pins 1
            // to 7 are placed at matching indices so that the loop counter equals the pin number.
            A2B_GPIOD_PIN_CONFIG[] pinConfigArray = new A2B_GPIOD_PIN_CONFIG[8];
            pinConfigArray[1] = gView.sGPIODSettings.sGPIOD1Config;
            pinConfigArray[2] = gView.sGPIODSettings.sGPIOD2Config;
            pinConfigArray[3] = gView.sGPIODSettings.sGPIOD3Config;
            pinConfigArray[4] = gView.sGPIODSettings.sGPIOD4Config;
            pinConfigArray[5] = gView.sGPIODSettings.sGPIOD5Config;
            pinConfigArray[6] = gView.sGPIODSettings.sGPIOD6Config;
            pinConfigArray[7] = gView.sGPIODSettings.sGPIOD7Config;

            // Each pin adds 2 lines plus 8 mask lines, so 10 lines per pin and 70 lines for the
            // seven pins. The text holds no pin number, so the pins can be told apart only by
            // their position in the list.
            for (int i = 1; i < 8; i++)
            {
                // A distance flag of zero prints SND_LO. Any other value prints SND_HI.
                if (pinConfigArray[i].bGPIODistance == 0)
                    data.Add("GPIODAT1 4 SND_LO GPIOD Transmit Phase");
                else
                    data.Add("GPIODAT1 4 SND_HI GPIOD Transmit Phase");

                // A signal-invert flag of zero writes the Not Inverted line. Any nonzero value
                // writes the Inverted line.
                if (pinConfigArray[i].bGPIOSignalInv == 0)
                    data.Add("GPIODAT1 6 LO GPIODx_IN Signal Not Inverted");
                else
                    data.Add("GPIODAT1 6 HI GPIODx_IN Signal Inverted");

                // Exactly eight mask entries are read. If abBusPortMask holds fewer than eight,
                // the indexing throws IndexOutOfRangeException, and any entries after the eighth
                // are ignored. A zero entry prints the OUTPUT/DISABLED line and any nonzero entry
                // prints the INPUT/ENABLED line.
                for (int j = 0; j < 8; j++)
                {
                    if (pinConfigArray[i].abBusPortMask[j] == 0)
                        data.Add("GPIODATx CONFIGURED As OUTPUT and DISABLED");
                    else
                        data.Add("GPIODATx CONFIGURED As INPUT and ENABLED");
                }
            }

            // A pre-divider flag of zero writes the divide-by-1 text. Any other value writes the
            // divide-by-2 text.
            if (gView.sClkOutSettings.bClk1PreDiv == 0)
                data.Add("CLKOCFG1 0 LO CLK1 Pre Dividor 1");
            else
                data.Add("GCLKOCFG1 0 HI CLK1 Pre Dividor 2");

            // This adds the derived CLK1 divider as a bare decimal number with no tag, worked out
            // as 2 * (bClk1Div + 1). For example, 0 gives "2" and 3 gives "8".
            data.Add((2 * (gView.sClkOutSettings.bClk1Div + 1)).ToString());

            // The CLK1 invert flag is zero for the Not Inverted line and nonzero for the Inverted
            // line.
            if (gView.sClkOutSettings.bClk1Inv == 0)
                data.Add("CLKOCFG1 6 LO CLK1 Signal Not Inverted");
            else
                data.Add("CLKOCFG1 6 HI CLK1 Signal Inverted");

            // The CLK2 settings follow the same three-line pattern as CLK1: pre-divider text, bare
            // divider number, then invert text.
            if (gView.sClkOutSettings.bClk2PreDiv == 0)
                data.Add("CLKOCFG2 0 LO CLK2 Pre Dividor 1");
            else
                data.Add("CLKOCFG2 0 HI CLK2 Pre Dividor 2");

            // The same formula applies as for CLK1. For example, bClk2Div 7 gives 2 * 8 = "16".
            data.Add((2 * (gView.sClkOutSettings.bClk2Div + 1)).ToString());

            if (gView.sClkOutSettings.bClk2Inv == 0)
                data.Add("CLKOCFG2 6 LO CLK2 Signal Not Inverted");
            else
                data.Add("CLKOCFG2 6 HI CLK2 Signal Inverted");

            // The raw register values close the block, each written under its plain register name
            // in the tag, tab, hex form. For example, nSWCTL 1 gives "SWCTL\t0x1". BMMCFG is
            // always the last line added.
            data.Add("SWCTL" + "\t" + string.Format("0x{0:x}", gView.sRegSettings.nSWCTL));
            data.Add("PDMCTL" + "\t" + string.Format("0x{0:x}", gView.sRegSettings.nPDMCTL));
            data.Add("TESTMODE" + "\t" + string.Format("0x{0:x}", gView.sRegSettings.nTESTMODE));
            data.Add("BECCTL" + "\t" + string.Format("0x{0:x}", gView.sRegSettings.nBECCTL));
            data.Add("ERRMGMT" + "\t" + string.Format("0x{0:x}", gView.sRegSettings.nERRMGMT));
            data.Add("I2STEST" + "\t" + string.Format("0x{0:x}", gView.sRegSettings.nI2STEST));
            data.Add("GENERR" + "\t" + string.Format("0x{0:x}", gView.sRegSettings.nGENERR));
            data.Add("RAISE" + "\t" + string.Format("0x{0:x}", gView.sRegSettings.nRAISE));
            data.Add("BMMCFG" + "\t" + string.Format("0x{0:x}", gView.sRegSettings.nBMMCFG));
        }
    }
}
