/*
 * Flattens one main node's register settings into an ordered list of text lines by appending to
 * the caller's list; nothing in the list is cleared or rewritten first. Each setting becomes
 * either the shared NODEID prefix plus a number formatted with NUMBERFORMAT, or one fixed RESOURCE
 * string chosen by testing the field's value. Many different settings emit the same strings, such
 * as EARLYSYNC/NOEARLYSYNC or MASK/UNMASK, so only a line's position tells which setting it came
 * from, and the append order here is the layout. The number of lines is not fixed: each GPIO pin
 * adds one to three lines depending on its pin usage, so later entries shift with those values.
 */
namespace DortaTor.A2bSdk.ImportExport
{
    using System.Collections.Generic;
    using DortaTor.A2bSdk.RegModel;

    /// <summary>
    /// Class that handles file import and export of the MainNode_242x Registers.
    /// </summary>
    public static partial class MainNode_242x_Imex
    {
        /// <summary>
        /// This will format the document the node given
        /// </summary>
        /// <param name="data">this is the string that will get written</param>
        /// <param name="gView">this is the register settings for mainNode.</param>
        public static void FormatMainNodeNCD(ref List<string> data, ref ADI_A2B_MAINNODE_NCD gView)
        {
            // The header line goes first, ahead of every value. The caller's list must already
            // exist, because this method only appends to it.
            data.Add(RESOURCE.MAINNODE);
            // Each numeric field is written as the same NODEID prefix followed by the value
            // formatted by the NUMBERFORMAT resource. The source node ID on the next line and the
            // authentication fields after it use the same prefix, so position alone tells them
            // apart.
            data.Add(RESOURCE.NODEID + string.Format(RESOURCE.NUMBERFORMAT, gView.nNodeID));
            data.Add(RESOURCE.NODEID + string.Format(RESOURCE.NUMBERFORMAT, gView.nSrcNodeID));
            // The part number is written with its own ToString and no prefix, unlike the numeric
            // fields around it.
            data.Add(gView.ePartNum.ToString());
            data.Add(RESOURCE.NODEID + string.Format(RESOURCE.NUMBERFORMAT, gView.sAuthSettings.nVendorID));
            data.Add(RESOURCE.NODEID + string.Format(RESOURCE.NUMBERFORMAT, gView.sAuthSettings.nVersionID));
            data.Add(RESOURCE.NODEID + string.Format(RESOURCE.NUMBERFORMAT, gView.sAuthSettings.nProductID));
            data.Add(RESOURCE.NODEID + string.Format(RESOURCE.NUMBERFORMAT, gView.sAuthSettings.nCapability));

            // TDM mode values 0 through 6 each map to their own string. Any other value, such as
            // 7, a negative number or something larger, falls to the final branch and writes
            // TDM15.
            if (gView.sI2SSettings.nTDMMode == 0)
            {
                data.Add(RESOURCE.TDM2);
            }
            else if (gView.sI2SSettings.nTDMMode == 1)
            {
                data.Add(RESOURCE.TDM4);
            }
            else if (gView.sI2SSettings.nTDMMode == 2)
            {
                data.Add(RESOURCE.TDM8);
            }
            else if (gView.sI2SSettings.nTDMMode == 3)
            {
                data.Add(RESOURCE.TDM12);
            }
            else if (gView.sI2SSettings.nTDMMode == 4)
            {
                data.Add(RESOURCE.TDM14);
            }
            else if (gView.sI2SSettings.nTDMMode == 5)
            {
                data.Add(RESOURCE.TDM16);
            }
            else if (gView.sI2SSettings.nTDMMode == 6)
            {
                data.Add(RESOURCE.TDM24);
            }
            else
            {
                data.Add(RESOURCE.TDM15);
            }

            // Only a channel size of exactly 16 writes _16B. Any other value, for example 24, 32
            // or 0, writes _24B.
            if (gView.sI2SSettings.nTDMChSize == 16)
            {
                data.Add(RESOURCE._16B);
            }
            else
            {
                data.Add(RESOURCE._24B);
            }

            // Sync mode and sync polarity are tested against 0, so 0 selects the first string and
            // any nonzero value selects the second.
            if (gView.sI2SSettings.nSyncMode == 0)
            {
                data.Add(RESOURCE.SYNCMODE_INPUT);
            }
            else
            {
                data.Add(RESOURCE.SYNCMODE_OUTPUT);
            }

            if (gView.sI2SSettings.nSyncPolarity == 0)
            {
                data.Add(RESOURCE.SYNCPOLARITY_RISING);
            }
            else
            {
                data.Add(RESOURCE.SYNCPOLARITY_FAIL);
            }

            // This flag and the ones like it are tested against exactly 1, unlike the fields
            // tested against 0 above. A value of 2 therefore writes NOEARLYSYNC here, while the
            // same 2 in a field tested against 0 would take that field's second string.
            if (gView.sI2SSettings.bEarlySync == 1)
            {
                data.Add(RESOURCE.EARLYSYNC);
            }
            else
            {
                data.Add(RESOURCE.NOEARLYSYNC);
            }

            // The serial receive flag reuses the EARLYSYNC/NOEARLYSYNC pair, so its line is
            // identical in form to the early sync line before it.
            if (gView.sI2SSettings.bSerialRxOnDTx1 == 1)
            {
                data.Add(RESOURCE.EARLYSYNC);
            }
            else
            {
                data.Add(RESOURCE.NOEARLYSYNC);
            }

            // The transmit and receive bit clock polarities reuse the sync polarity strings: 0
            // writes the rising string and any nonzero value writes the other one.
            if (gView.sI2SSettings.nBclkTxPolarity == 0)
            {
                data.Add(RESOURCE.SYNCPOLARITY_RISING);
            }
            else
            {
                data.Add(RESOURCE.SYNCPOLARITY_FAIL);
            }

            if (gView.sI2SSettings.nBclkRxPolarity == 0)
            {
                data.Add(RESOURCE.SYNCPOLARITY_RISING);
            }
            else
            {
                data.Add(RESOURCE.SYNCPOLARITY_FAIL);
            }

            // The transmit and receive interleave flags also emit EARLYSYNC/NOEARLYSYNC. Only the
            // value 1 selects EARLYSYNC.
            if (gView.sI2SSettings.bTXInterleave == 1)
            {
                data.Add(RESOURCE.EARLYSYNC);
            }
            else
            {
                data.Add(RESOURCE.NOEARLYSYNC);
            }

            if (gView.sI2SSettings.bRXInterleave == 1)
            {
                data.Add(RESOURCE.EARLYSYNC);
            }
            else
            {
                data.Add(RESOURCE.NOEARLYSYNC);
            }

            // The transmit and receive offsets are written as raw numbers with the shared prefix,
            // with no range check at this point.
            data.Add(RESOURCE.NODEID + string.Format(RESOURCE.NUMBERFORMAT, gView.sI2SSettings.nTxOffset));
            data.Add(RESOURCE.NODEID + string.Format(RESOURCE.NUMBERFORMAT, gView.sI2SSettings.nRxOffset));
            // The tri-state before and after transmit flags emit the same two-string pair. Only
            // the value 1 selects EARLYSYNC.
            if (gView.sI2SSettings.bTriStateBeforeTx == 1)
            {
                data.Add(RESOURCE.EARLYSYNC);
            }
            else
            {
                data.Add(RESOURCE.NOEARLYSYNC);
            }

            if (gView.sI2SSettings.bTriStateAfterTx == 1)
            {
                data.Add(RESOURCE.EARLYSYNC);
            }
            else
            {
                data.Add(RESOURCE.NOEARLYSYNC);
            }

            // The five rate configuration flags are tested against 0, so any nonzero value writes
            // RRVALIDBITLSBIN. All five share one string pair and differ only by position.
            if (gView.sI2SSettings.sI2SRateConfig.bRRValidBitLSB == 0)
            {
                data.Add(RESOURCE.RRVALIDBITLSBOUT);
            }
            else
            {
                data.Add(RESOURCE.RRVALIDBITLSBIN);
            }

            if (gView.sI2SSettings.sI2SRateConfig.bRRValidBitExtraCh == 0)
            {
                data.Add(RESOURCE.RRVALIDBITLSBOUT);
            }
            else
            {
                data.Add(RESOURCE.RRVALIDBITLSBIN);
            }

            if (gView.sI2SSettings.sI2SRateConfig.bRRValidBitExtraBit == 0)
            {
                data.Add(RESOURCE.RRVALIDBITLSBOUT);
            }
            else
            {
                data.Add(RESOURCE.RRVALIDBITLSBIN);
            }

            if (gView.sI2SSettings.sI2SRateConfig.bRRStrobe == 0)
            {
                data.Add(RESOURCE.RRVALIDBITLSBOUT);
            }
            else
            {
                data.Add(RESOURCE.RRVALIDBITLSBIN);
            }

            if (gView.sI2SSettings.sI2SRateConfig.bRRStrobeDirection == 0)
            {
                data.Add(RESOURCE.RRVALIDBITLSBOUT);
            }
            else
            {
                data.Add(RESOURCE.RRVALIDBITLSBIN);
            }

            // The response cycle is written as a plain number, placed before the PLL time base and
            // bit clock rate choices.
            data.Add(RESOURCE.NODEID + string.Format(RESOURCE.NUMBERFORMAT, gView.sConfigCtrlSettings.nRespCycle));

            // A PLL time base of 0 writes PLL_PDM. Every other value writes PLL_I2S.
            if (gView.sConfigCtrlSettings.nPLLTimeBase == 0)
            {
                data.Add(RESOURCE.PLL_PDM);
            }
            else
            {
                data.Add(RESOURCE.PLL_I2S);
            }

            // A bit clock rate of 0 writes BCLK64 and 1 writes BCLK512. Any other value, including
            // 2 or out-of-range numbers, writes BCLK1024.
            if (gView.sConfigCtrlSettings.nBCLKRate == 0)
            {
                data.Add(RESOURCE.BCLK64);
            }
            else if (gView.sConfigCtrlSettings.nBCLKRate == 1)
            {
                data.Add(RESOURCE.BCLK512);
            }
            else
            {
                data.Add(RESOURCE.BCLK1024);
            }

            // The pass-up and pass-down slot counts are written as plain numbers, in that order.
            data.Add(RESOURCE.NODEID + string.Format(RESOURCE.NUMBERFORMAT, gView.sConfigCtrlSettings.nPassUpSlots));
            data.Add(RESOURCE.NODEID + string.Format(RESOURCE.NUMBERFORMAT, gView.sConfigCtrlSettings.nPassDwnSlots));
            // The I2C early acknowledge flag is tested against 1 and reuses the EARLYSYNC pair.
            if (gView.sConfigCtrlSettings.bI2CEarlyAck == 1)
            {
                data.Add(RESOURCE.EARLYSYNC);
            }
            else
            {
                data.Add(RESOURCE.NOEARLYSYNC);
            }

            // The data control value closes the configuration control group, before the per-pin
            // GPIO sections begin.
            data.Add(RESOURCE.NODEID + string.Format(RESOURCE.NUMBERFORMAT, gView.sConfigCtrlSettings.nDatctrl));

            // GPIO1
            if (gView.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage == 0)
            {
                // Pin usage 0 writes three lines: the mux string, then interrupt enabled or
                // disabled (enabled only when the flag is exactly 1), then polarity (rising only
                // when the polarity is 0). Usage 1 writes two lines instead, and the remaining
                // cases write one line.
                data.Add(RESOURCE.GPIO1_PINMUX1_OUT);
                if (gView.sGPIOSettings.sPinIntConfig.bGPIO1Interrupt == 1)
                {
                    data.Add(RESOURCE.GPIO1_INTERRUPT_EN);
                }
                else
                {
                    data.Add(RESOURCE.GPIO1_INTERRUPT_DI);
                }

                if (gView.sGPIOSettings.sPinIntConfig.bGPIO1IntPolarity == 0)
                {
                    data.Add(RESOURCE.SYNCPOLARITY_RISING);
                }
                else
                {
                    data.Add(RESOURCE.SYNCPOLARITY_FAIL);
                }
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage == 1)
            {
                // In GPIO mode the output level comes from the output value field. Only the value
                // 1 writes the high string; any other value writes the low one.
                data.Add(RESOURCE.GPIO1_GPIO_OUT);
                if (gView.sGPIOSettings.sOutPinVal.bGPIO1Val == 1)
                {
                    data.Add(RESOURCE.GPIO1_LVL_HI);
                }
                else
                {
                    data.Add(RESOURCE.GPIO1_LVL_LO);
                }
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage == 3)
            {
                data.Add(RESOURCE.GPIO1_PINMUX2_OUT);
            }
            else
            {
                data.Add(RESOURCE.GPIO1_PINMUX0_OUT);
            }

            // GPIO2
            if (gView.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage == 0)
            {
                // GPIO2 follows the same three-way line pattern as GPIO1 and writes the same
                // GPIO1-named strings, so its lines differ from GPIO1's only by position and by
                // the values read from the GPIO2 fields.
                data.Add(RESOURCE.GPIO1_PINMUX1_OUT);
                if (gView.sGPIOSettings.sPinIntConfig.bGPIO2Interrupt == 1)
                {
                    data.Add(RESOURCE.GPIO1_INTERRUPT_EN);
                }
                else
                {
                    data.Add(RESOURCE.GPIO1_INTERRUPT_DI);
                }

                if (gView.sGPIOSettings.sPinIntConfig.bGPIO2IntPolarity == 0)
                {
                    data.Add(RESOURCE.SYNCPOLARITY_RISING);
                }
                else
                {
                    data.Add(RESOURCE.SYNCPOLARITY_FAIL);
                }
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage == 1)
            {
                data.Add(RESOURCE.GPIO1_GPIO_OUT);
                if (gView.sGPIOSettings.sOutPinVal.bGPIO2Val == 1)
                {
                    data.Add(RESOURCE.GPIO1_LVL_HI);
                }
                else
                {
                    data.Add(RESOURCE.GPIO1_LVL_LO);
                }
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage == 3)
            {
                data.Add(RESOURCE.GPIO1_PINMUX2_OUT);
            }
            else
            {
                data.Add(RESOURCE.GPIO1_PINMUX0_OUT);
            }

            // GPIO3
            if (gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage == 0)
            {
                // For GPIO3 the mapping changes from the first two pins: usage 2 writes PINMUX0,
                // and every value other than 0, 1 or 2 writes the pin-specific GPIO3 PINMUX3
                // string.
                data.Add(RESOURCE.GPIO1_PINMUX1_OUT);
                if (gView.sGPIOSettings.sPinIntConfig.bGPIO3Interrupt == 1)
                {
                    data.Add(RESOURCE.GPIO1_INTERRUPT_EN);
                }
                else
                {
                    data.Add(RESOURCE.GPIO1_INTERRUPT_DI);
                }

                if (gView.sGPIOSettings.sPinIntConfig.bGPIO3IntPolarity == 0)
                {
                    data.Add(RESOURCE.SYNCPOLARITY_RISING);
                }
                else
                {
                    data.Add(RESOURCE.SYNCPOLARITY_FAIL);
                }
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage == 1)
            {
                data.Add(RESOURCE.GPIO1_GPIO_OUT);
                if (gView.sGPIOSettings.sOutPinVal.bGPIO3Val == 1)
                {
                    data.Add(RESOURCE.GPIO1_LVL_HI);
                }
                else
                {
                    data.Add(RESOURCE.GPIO1_LVL_LO);
                }
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage == 2)
            {
                data.Add(RESOURCE.GPIO1_PINMUX0_OUT);
            }
            else
            {
                data.Add(RESOURCE.GPIO3_PINMUX3_OUT);
            }

            // GPIO4
            if (gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage == 0)
            {
                // GPIO4 follows the GPIO3 mapping: usage 2 writes PINMUX0, and any value above 2
                // writes its own GPIO4 PINMUX3 string.
                data.Add(RESOURCE.GPIO1_PINMUX1_OUT);
                if (gView.sGPIOSettings.sPinIntConfig.bGPIO4Interrupt == 1)
                {
                    data.Add(RESOURCE.GPIO1_INTERRUPT_EN);
                }
                else
                {
                    data.Add(RESOURCE.GPIO1_INTERRUPT_DI);
                }

                if (gView.sGPIOSettings.sPinIntConfig.bGPIO4IntPolarity == 0)
                {
                    data.Add(RESOURCE.SYNCPOLARITY_RISING);
                }
                else
                {
                    data.Add(RESOURCE.SYNCPOLARITY_FAIL);
                }
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage == 1)
            {
                data.Add(RESOURCE.GPIO1_GPIO_OUT);
                if (gView.sGPIOSettings.sOutPinVal.bGPIO4Val == 1)
                {
                    data.Add(RESOURCE.GPIO1_LVL_HI);
                }
                else
                {
                    data.Add(RESOURCE.GPIO1_LVL_LO);
                }
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage == 2)
            {
                data.Add(RESOURCE.GPIO1_PINMUX0_OUT);
            }
            else
            {
                data.Add(RESOURCE.GPIO4_PINMUX3_OUT);
            }

            // GPIO5
            if (gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage == 0)
            {
                // GPIO5 has five outcomes. Usages 0 through 3 are matched explicitly, and any
                // other value, such as 4 or higher, writes the PINMUX4 string.
                data.Add(RESOURCE.GPIO1_PINMUX1_OUT);
                if (gView.sGPIOSettings.sPinIntConfig.bGPIO5Interrupt == 1)
                {
                    data.Add(RESOURCE.GPIO1_INTERRUPT_EN);
                }
                else
                {
                    data.Add(RESOURCE.GPIO1_INTERRUPT_DI);
                }

                if (gView.sGPIOSettings.sPinIntConfig.bGPIO5IntPolarity == 0)
                {
                    data.Add(RESOURCE.SYNCPOLARITY_RISING);
                }
                else
                {
                    data.Add(RESOURCE.SYNCPOLARITY_FAIL);
                }
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage == 1)
            {
                data.Add(RESOURCE.GPIO1_GPIO_OUT);
                if (gView.sGPIOSettings.sOutPinVal.bGPIO5Val == 1)
                {
                    data.Add(RESOURCE.GPIO1_LVL_HI);
                }
                else
                {
                    data.Add(RESOURCE.GPIO1_LVL_LO);
                }
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage == 2)
            {
                data.Add(RESOURCE.GPIO1_PINMUX0_OUT);
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage == 3)
            {
                // Usage 3 on GPIO5 writes the shared GPIO1-named PINMUX3 string, not a
                // GPIO5-specific one.
                data.Add(RESOURCE.GPIO1_PINMUX3_OUT);
            }
            else
            {
                data.Add(RESOURCE.GPIO1_PINMUX4_OUT);
            }

            // GPIO6
            if (gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage == 0)
            {
                // GPIO6 matches usages 0 through 3 like GPIO5, but its usage 3 and fallback cases
                // write GPIO6-specific PINMUX3 and PINMUX4 strings.
                data.Add(RESOURCE.GPIO1_PINMUX1_OUT);
                if (gView.sGPIOSettings.sPinIntConfig.bGPIO6Interrupt == 1)
                {
                    data.Add(RESOURCE.GPIO1_INTERRUPT_EN);
                }
                else
                {
                    data.Add(RESOURCE.GPIO1_INTERRUPT_DI);
                }

                if (gView.sGPIOSettings.sPinIntConfig.bGPIO6IntPolarity == 0)
                {
                    data.Add(RESOURCE.SYNCPOLARITY_RISING);
                }
                else
                {
                    data.Add(RESOURCE.SYNCPOLARITY_FAIL);
                }
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage == 1)
            {
                data.Add(RESOURCE.GPIO1_GPIO_OUT);
                if (gView.sGPIOSettings.sOutPinVal.bGPIO6Val == 1)
                {
                    data.Add(RESOURCE.GPIO1_LVL_HI);
                }
                else
                {
                    data.Add(RESOURCE.GPIO1_LVL_LO);
                }
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage == 2)
            {
                data.Add(RESOURCE.GPIO1_PINMUX0_OUT);
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage == 3)
            {
                data.Add(RESOURCE.GPIO6_PINMUX3_OUT);
            }
            else
            {
                data.Add(RESOURCE.GPIO6_PINMUX4_OUT);
            }

            // GPIO7
            if (gView.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage == 0)
            {
                // GPIO7 only distinguishes usages 0 and 1. Every other value, including 2 and 3,
                // writes PINMUX0.
                data.Add(RESOURCE.GPIO1_PINMUX1_OUT);
                if (gView.sGPIOSettings.sPinIntConfig.bGPIO7Interrupt == 1)
                {
                    data.Add(RESOURCE.GPIO1_INTERRUPT_EN);
                }
                else
                {
                    data.Add(RESOURCE.GPIO1_INTERRUPT_DI);
                }

                if (gView.sGPIOSettings.sPinIntConfig.bGPIO7IntPolarity == 0)
                {
                    data.Add(RESOURCE.SYNCPOLARITY_RISING);
                }
                else
                {
                    data.Add(RESOURCE.SYNCPOLARITY_FAIL);
                }
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage == 1)
            {
                data.Add(RESOURCE.GPIO1_GPIO_OUT);
                if (gView.sGPIOSettings.sOutPinVal.bGPIO7Val == 1)
                {
                    data.Add(RESOURCE.GPIO1_LVL_HI);
                }
                else
                {
                    data.Add(RESOURCE.GPIO1_LVL_LO);
                }
            }
            else
            {
                data.Add(RESOURCE.GPIO1_PINMUX0_OUT);
            }

            // After the seven pins come three pin-wide settings. High drive strength writes the
            // level strings, with only the value 1 giving the high one.
            if (gView.sGPIOSettings.bHighDriveStrength == 1)
            {
                data.Add(RESOURCE.GPIO1_LVL_HI);
            }
            else
            {
                data.Add(RESOURCE.GPIO1_LVL_LO);
            }

            // IRQ inversion 0 writes the rising string. IRQ tri-state 0 writes PINMUX0 and any
            // nonzero value writes PINTRI.
            if (gView.sGPIOSettings.bIRQInv == 0)
            {
                data.Add(RESOURCE.SYNCPOLARITY_RISING);
            }
            else
            {
                data.Add(RESOURCE.SYNCPOLARITY_FAIL);
            }

            if (gView.sGPIOSettings.bIRQTriState == 0)
            {
                data.Add(RESOURCE.GPIO1_PINMUX0_OUT);
            }
            else
            {
                data.Add(RESOURCE.PINTRI);
            }

            // Eighteen interrupt flags follow, each writing UNMASK only when it equals exactly 1
            // and MASK for 0 or any other value. All eighteen lines use the same two strings, so
            // their fixed order is what identifies each flag.
            if (gView.sInterruptSettings.bReportHDCNTErr == 1)
            {
                data.Add(RESOURCE.UNMASK);
            }
            else
            {
                data.Add(RESOURCE.MASK);
            }

            if (gView.sInterruptSettings.bReportDDErr == 1)
            {
                data.Add(RESOURCE.UNMASK);
            }
            else
            {
                data.Add(RESOURCE.MASK);
            }

            if (gView.sInterruptSettings.bReportCRCErr == 1)
            {
                data.Add(RESOURCE.UNMASK);
            }
            else
            {
                data.Add(RESOURCE.MASK);
            }

            if (gView.sInterruptSettings.bReportDataParityErr == 1)
            {
                data.Add(RESOURCE.UNMASK);
            }
            else
            {
                data.Add(RESOURCE.MASK);
            }

            if (gView.sInterruptSettings.bReportPwrErr == 1)
            {
                data.Add(RESOURCE.UNMASK);
            }
            else
            {
                data.Add(RESOURCE.MASK);
            }

            if (gView.sInterruptSettings.bReportErrCntOverFlow == 1)
            {
                data.Add(RESOURCE.UNMASK);
            }
            else
            {
                data.Add(RESOURCE.MASK);
            }

            if (gView.sInterruptSettings.bReportSRFMissErr == 1)
            {
                data.Add(RESOURCE.UNMASK);
            }
            else
            {
                data.Add(RESOURCE.MASK);
            }

            // The seven GPIO interrupt report flags run in pin order 1 through 7, between the SRF
            // miss flag and the I2C error flag.
            if (gView.sInterruptSettings.bReportGPIO1 == 1)
            {
                data.Add(RESOURCE.UNMASK);
            }
            else
            {
                data.Add(RESOURCE.MASK);
            }

            if (gView.sInterruptSettings.bReportGPIO2 == 1)
            {
                data.Add(RESOURCE.UNMASK);
            }
            else
            {
                data.Add(RESOURCE.MASK);
            }

            if (gView.sInterruptSettings.bReportGPIO3 == 1)
            {
                data.Add(RESOURCE.UNMASK);
            }
            else
            {
                data.Add(RESOURCE.MASK);
            }

            if (gView.sInterruptSettings.bReportGPIO4 == 1)
            {
                data.Add(RESOURCE.UNMASK);
            }
            else
            {
                data.Add(RESOURCE.MASK);
            }

            if (gView.sInterruptSettings.bReportGPIO5 == 1)
            {
                data.Add(RESOURCE.UNMASK);
            }
            else
            {
                data.Add(RESOURCE.MASK);
            }

            if (gView.sInterruptSettings.bReportGPIO6 == 1)
            {
                data.Add(RESOURCE.UNMASK);
            }
            else
            {
                data.Add(RESOURCE.MASK);
            }

            if (gView.sInterruptSettings.bReportGPIO7 == 1)
            {
                data.Add(RESOURCE.UNMASK);
            }
            else
            {
                data.Add(RESOURCE.MASK);
            }

            if (gView.sInterruptSettings.bReportI2CErr == 1)
            {
                data.Add(RESOURCE.UNMASK);
            }
            else
            {
                data.Add(RESOURCE.MASK);
            }

            // The discovery complete, interrupt frame CRC and sub node request flags close the
            // interrupt group, using the same UNMASK/MASK rule.
            if (gView.sInterruptSettings.bDiscComplete == 1)
            {
                data.Add(RESOURCE.UNMASK);
            }
            else
            {
                data.Add(RESOURCE.MASK);
            }

            if (gView.sInterruptSettings.bIntFrameCRCErr == 1)
            {
                data.Add(RESOURCE.UNMASK);
            }
            else
            {
                data.Add(RESOURCE.MASK);
            }

            if (gView.sInterruptSettings.bSubNodeIntReq == 1)
            {
                data.Add(RESOURCE.UNMASK);
            }
            else
            {
                data.Add(RESOURCE.MASK);
            }

            // Index 0 of this eight-slot array is never filled or read. Slots 1 through 7 hold the
            // seven GPIOD configurations, so the loop index equals the GPIOD number.
            A2B_GPIOD_PIN_CONFIG[] gpiod = new A2B_GPIOD_PIN_CONFIG[8];

            gpiod[1] = gView.sGPIODSettings.sGPIOD1Config;
            gpiod[2] = gView.sGPIODSettings.sGPIOD2Config;
            gpiod[3] = gView.sGPIODSettings.sGPIOD3Config;
            gpiod[4] = gView.sGPIODSettings.sGPIOD4Config;
            gpiod[5] = gView.sGPIODSettings.sGPIOD5Config;
            gpiod[6] = gView.sGPIODSettings.sGPIOD6Config;
            gpiod[7] = gView.sGPIODSettings.sGPIOD7Config;
            // Each of the seven GPIOD entries writes ten lines: distance, signal inversion, then
            // eight bus port mask lines. That is seventy lines in total, always in GPIOD order 1
            // through 7.
            for (int i = 1; i < 8; i++)
            {
                // Distance and signal inversion both write PINMUX0 when zero and PINTRI for any
                // nonzero value.
                if (gpiod[i].bGPIODistance == 0)
                {
                    data.Add(RESOURCE.GPIO1_PINMUX0_OUT);
                }
                else
                {
                    data.Add(RESOURCE.PINTRI);
                }

                if (gpiod[i].bGPIOSignalInv == 0)
                {
                    data.Add(RESOURCE.GPIO1_PINMUX0_OUT);
                }
                else
                {
                    data.Add(RESOURCE.PINTRI);
                }

                // Each configuration's bus port mask is read at indices 0 through 7, so the array
                // must have at least eight elements or an IndexOutOfRangeException is thrown. A
                // zero entry writes GPIODRXMASK; any nonzero entry writes the set form.
                for (int j = 0; j < 8; j++)
                {
                    if (gpiod[i].abBusPortMask[j] == 0)
                    {
                        data.Add(RESOURCE.GPIODRXMASK);
                    }
                    else
                    {
                        data.Add(RESOURCE.GPIODRXMASK_SET);
                    }
                }
            }

            // The clock 1 pre-divide flag 0 writes NOCLK1PREDIV2, and any nonzero value writes
            // CLK1PREDIV2. Clock 2 below uses the same strings.
            if (gView.sClkOutSettings.bClk1PreDiv == 0)
            {
                data.Add(RESOURCE.NOCLK1PREDIV2);
            }
            else
            {
                data.Add(RESOURCE.CLK1PREDIV2);
            }

            // The divider is written as a computed value, not the raw field: 2 × (field + 1), with
            // no prefix. For example, a field of 0 writes "2" and a field of 3 writes "8".
            data.Add((2 * (gView.sClkOutSettings.bClk1Div + 1)).ToString());
            // Clock inversion reverses the usual order of the if-branches, writing NOEARLYSYNC for
            // 0 and EARLYSYNC for any nonzero value.
            if (gView.sClkOutSettings.bClk1Inv == 0)
            {
                data.Add(RESOURCE.NOEARLYSYNC);
            }
            else
            {
                data.Add(RESOURCE.EARLYSYNC);
            }

            // Clock 2 repeats the clock 1 sequence: pre-divide string, computed divider 2 × (field
            // + 1), then inversion string.
            if (gView.sClkOutSettings.bClk2PreDiv == 0)
            {
                data.Add(RESOURCE.NOCLK1PREDIV2);
            }
            else
            {
                data.Add(RESOURCE.CLK1PREDIV2);
            }

            data.Add((2 * (gView.sClkOutSettings.bClk2Div + 1)).ToString());
            if (gView.sClkOutSettings.bClk2Inv == 0)
            {
                data.Add(RESOURCE.NOEARLYSYNC);
            }
            else
            {
                data.Add(RESOURCE.EARLYSYNC);
            }

            // Fourteen raw register values end the output, each with the shared prefix and numeric
            // format. Their fixed order, ending with the control register, is the only thing
            // separating them.
            data.Add(RESOURCE.NODEID + string.Format(RESOURCE.NUMBERFORMAT, gView.sRegSettings.nSWCTL));
            data.Add(RESOURCE.NODEID + string.Format(RESOURCE.NUMBERFORMAT, gView.sRegSettings.nPDMCTL));
            data.Add(RESOURCE.NODEID + string.Format(RESOURCE.NUMBERFORMAT, gView.sRegSettings.nTESTMODE));
            data.Add(RESOURCE.NODEID + string.Format(RESOURCE.NUMBERFORMAT, gView.sRegSettings.nBECCTL));
            data.Add(RESOURCE.NODEID + string.Format(RESOURCE.NUMBERFORMAT, gView.sRegSettings.nERRMGMT));
            data.Add(RESOURCE.NODEID + string.Format(RESOURCE.NUMBERFORMAT, gView.sRegSettings.nI2STEST));
            data.Add(RESOURCE.NODEID + string.Format(RESOURCE.NUMBERFORMAT, gView.sRegSettings.nGENERR));
            data.Add(RESOURCE.NODEID + string.Format(RESOURCE.NUMBERFORMAT, gView.sRegSettings.nRAISE));
            data.Add(RESOURCE.NODEID + string.Format(RESOURCE.NUMBERFORMAT, gView.sRegSettings.nBMMCFG));
            data.Add(RESOURCE.NODEID + string.Format(RESOURCE.NUMBERFORMAT, gView.sRegSettings.nPDMCTL2));
            data.Add(RESOURCE.NODEID + string.Format(RESOURCE.NUMBERFORMAT, gView.sRegSettings.nPLLCTL));
            data.Add(RESOURCE.NODEID + string.Format(RESOURCE.NUMBERFORMAT, gView.sRegSettings.nTXACTL));
            data.Add(RESOURCE.NODEID + string.Format(RESOURCE.NUMBERFORMAT, gView.sRegSettings.nTXBCTL));
            data.Add(RESOURCE.NODEID + string.Format(RESOURCE.NUMBERFORMAT, gView.sRegSettings.nCONTROL));
        }
    }
}
