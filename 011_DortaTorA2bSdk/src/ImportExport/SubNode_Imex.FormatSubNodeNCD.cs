/*
 * Appends a fixed-order, line-per-setting text rendering of one sub-node configuration to a string
 * list. Numeric fields are written as labelled "Name = 0xNN" hex lines. Mode fields are turned
 * into a single keyword chosen by comparing the field with fixed values, and any value that
 * matches no listed case falls into the final else branch. No line carries a section header except
 * the leading dashes, so each keyword's meaning depends on where it sits, and the layout is set
 * purely by the order of the Add calls. After the device-wide settings, one block of lines is
 * written for each peripheral counted in nNumPeriDevice.
 */
using System;
using System.Collections.Generic;
using DortaTor.A2bSdk.RegModel;
using Newtonsoft.Json;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class SubNode_Imex
    {
        /// <summary>
        /// Only reads gView and only appends to data; neither argument is reassigned, so the ref
        /// modifiers have no visible effect here. Existing entries in data are kept, so several
        /// nodes can be formatted into one list by calling this repeatedly. A null data list throws
        /// a NullReferenceException on the first Add, before anything is written. The number of
        /// lines added is not constant: it depends on the GPIO pin usages, on the peripheral count
        /// and on each peripheral's discovery flag, so a consumer has to parse the output in order
        /// rather than by fixed offsets.
        /// </summary>
        public static void FormatSubNodeNCD(ref List<string> data, ref ADI_A2B_SUBNODE_NCD gView)
        {
            // Start of node
            data.Add("------------------");
            // Node address
            data.Add("NodeID = " + string.Format("0x{0:X2}", gView.nNodeID));
            // The format "0x{0:X2}" gives uppercase hex padded to at least two digits, for example
            // 5 becomes "0x05" and 171 becomes "0xAB". Wider values are not truncated: 300 becomes
            // "0x12C". Every labelled numeric line in this method uses the same format.
            data.Add("SrcNodeID = " + string.Format("0x{0:X2}", gView.nSrcNodeID));
            // part number
            data.Add(gView.ePartNum.ToString());
            // device auth settings
            data.Add("VendorID = " + string.Format("0x{0:X2}", gView.sAuthSettings.nVendorID));
            // The four identification values are written one per line in the fixed order vendor,
            // version, product, capability, each in the same padded hex form as the node addresses
            // above.
            data.Add("VersionID = " + string.Format("0x{0:X2}", gView.sAuthSettings.nVersionID));
            data.Add("ProductID = " + string.Format("0x{0:X2}", gView.sAuthSettings.nProductID));
            data.Add("Capability = " + string.Format("0x{0:X2}", gView.sAuthSettings.nCapability));

            // Device I2S settings
            // TDM mode and Sample Rate, Channel size
            if (gView.sI2SSettings.nTDMMode == 0)
            {
                // TDM mode is matched against the exact values 0 through 6, each giving its own
                // keyword, for example 3 gives "TDM8_8Ch".
                data.Add("I2S_2Ch");
            }
            else if (gView.sI2SSettings.nTDMMode == 1)
            {
                data.Add("TDM2_2Ch");
            }
            else if (gView.sI2SSettings.nTDMMode == 2)
            {
                data.Add("TDM4_4Ch");
            }
            else if (gView.sI2SSettings.nTDMMode == 3)
            {
                data.Add("TDM8_8Ch");
            }
            else if (gView.sI2SSettings.nTDMMode == 4)
            {
                data.Add("TDM12_12Ch");
            }
            else if (gView.sI2SSettings.nTDMMode == 5)
            {
                data.Add("TDM16_16Ch");
            }
            else if (gView.sI2SSettings.nTDMMode == 6)
            {
                data.Add("TDM20_20Ch");
            }
            else
            {
                // Any TDM mode not in 0..6, such as 7, 9 or a negative number, falls through to
                // this keyword, so an out-of-range value is written out as the 24-channel mode.
                data.Add("TDM24_24Ch");
            }

            // Only 6 and 5 get their own keywords; every other sampling-rate code, for example 0
            // or 4, is written as "SamplingRate_48k".
            if (gView.sI2SSettings.sI2SRateConfig.nSamplingRate == 6)
            {
                data.Add("SamplingRate_384k");
            }
            else if (gView.sI2SSettings.sI2SRateConfig.nSamplingRate == 5)
            {
                data.Add("SamplingRate_192k");
            }
            else
            {
                data.Add("SamplingRate_48k");
            }

            // Only a channel size of exactly 16 gives the 16-bit keyword; any other size,
            // including 24 or 0, is written as "DataChannel_32bits".
            if (gView.sI2SSettings.nTDMChSize == 16)
            {
                data.Add("DataChannel_16bits");
            }
            else
            {
                data.Add("DataChannel_32bits");
            }

            // Sync mode and the sync polarity check below both test for 0 and treat every other
            // value alike, so 1 and 2 produce the same keyword.
            if (gView.sI2SSettings.nSyncMode == 0)
            {
                data.Add("SyncMode_FrameSync");
            }
            else
            {
                data.Add("SyncMode_BlockStart");
            }

            if (gView.sI2SSettings.nSyncPolarity == 0)
            {
                data.Add("FrameSync_Normal");
            }
            else
            {
                data.Add("FrameSync_Invert");
            }

            //early sync enable
            if (gView.sI2SSettings.bEarlySync == 1)
            {
                // Early sync counts as enabled only when the flag equals exactly 1; a value of 2
                // or any other non-1 value writes "EarlySync_Disable".
                data.Add("EarlySync_Enable");
            }
            else
            {
                data.Add("EarlySync_Disable");
            }

            // frame sync offset
            data.Add("FrameSyncOffset = " + string.Format("0x{0:X2}", gView.sI2SSettings.nSyncOffset));

            //BCLK Polarity
            if (gView.sI2SSettings.nBclkTxPolarity == 0)
            {
                // The transmit bit-clock polarity is written first, using the same two keywords as
                // the receive polarity that follows, so the two lines are told apart only by their
                // order.
                data.Add("BCLK_Normal");
            }
            else
            {
                data.Add("BCLK_Invert");
            }

            // The receive bit-clock polarity occupies the line right after the transmit one;
            // swapping these two blocks would silently swap the meaning of the two lines.
            if (gView.sI2SSettings.nBclkRxPolarity == 0)
            {
                data.Add("BCLK_Normal");
            }
            else
            {
                data.Add("BCLK_Invert");
            }

            // interleave mode
            if (gView.sI2SSettings.bTXInterleave == 1)
            {
                // Interleaving is reported only for a flag of exactly 1; any other value is
                // written as pooled. The Tx line always comes before the Rx line.
                data.Add("Tx_Interleave");
            }
            else
            {
                data.Add("Tx_Pooled");
            }

            if (gView.sI2SSettings.bRXInterleave == 1)
            {
                data.Add("Rx_Interleave");
            }
            else
            {
                data.Add("Rx_Pooled");
            }

            // Sample rate reduction
            if (gView.sI2SSettings.sI2SRateConfig.bReduce == 1)
            {
                // The reduced-rate keyword appears only when bReduce is exactly 1. This flag is
                // written separately from the sampling-rate keyword earlier, at its own position
                // later in the list.
                data.Add("Rate_Reduced");
            }
            else
            {
                data.Add("Rate_BaseRate");
            }

            // Codec Clock rate
            if (gView.sI2SSettings.nCodecClkRate == 0)
            {
                // A codec clock value of 0 maps to the 24 MHz keyword; every non-zero value, not
                // only 1, maps to 12 MHz.
                data.Add("CodecClock_24Mhz");
            }
            else
            {
                data.Add("CodecClock_12Mhz");
            }

            // responder cycle
            data.Add("RespCycle = " + string.Format("0x{0:X2}", gView.sConfigCtrlSettings.nRespCycle));

            // pass-Up/down rate
            data.Add("BP_UpSlot = " + string.Format("0x{0:X2}", gView.sConfigCtrlSettings.nPassUpSlots));
            // The pass-up and pass-down slot counts are written as raw hex numbers, for example 2
            // becomes "0x02", with up always before down.
            data.Add("BP_DownSlot = " + string.Format("0x{0:X2}", gView.sConfigCtrlSettings.nPassDwnSlots));

            // I2C clock rate
            if (gView.sConfigCtrlSettings.nI2CFrequency == 0)
            {
                // An I2C frequency code of 0 writes the 100 kHz keyword and any other code writes
                // 400 kHz.
                data.Add("I2C_100Khz");
            }
            else
            {
                data.Add("I2C_400Khz");
            }

            // Superframe rate
            if (gView.sConfigCtrlSettings.nSuperFrameRate == 4)
            {
                // Only a superframe rate value of exactly 4 writes "SuperFrame_16"; every other
                // value, for example 5, writes "SuperFrame_32".
                data.Add("SuperFrame_16");
            }
            else
            {
                data.Add("SuperFrame_32");
            }

            // Broadcast slots
            data.Add("BroadcastSlots = " + string.Format("0x{0:X2}", gView.sConfigCtrlSettings.nBroadCastSlots));
            // The broadcast, consumed-downstream and contributed-upstream slot counts follow one
            // another in this fixed order as hex values.
            data.Add("Slots_ConsumeDown = " + string.Format("0x{0:X2}", gView.sConfigCtrlSettings.nLocalDwnSlotsConsume));
            data.Add("Slots_Contribute = " + string.Format("0x{0:X2}", gView.sConfigCtrlSettings.nLocalUpSlotsContribute));

            // pin configuration
            // gpio0
            if (gView.sGPIOSettings.sPinMuxSettings.bGPIO0PinUsage == 0)
            {
                data.Add("GPIO0_Input");
                if (gView.sGPIOSettings.sPinIntConfig.bGPIO0Interrupt == 1)
                {
                    data.Add("GPIO0_Noninterrupt");
                }
                else
                {
                    data.Add("GPIO0_Interrupt");
                }
                if (gView.sGPIOSettings.sPinIntConfig.bGPIO0IntPolarity == 0)
                {
                    data.Add("GPIO0_RisingEdge");
                }
                else if (gView.sGPIOSettings.sPinIntConfig.bGPIO0IntPolarity == 1)
                {
                    data.Add("GPIO0_FallingEdge");
                }
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO0PinUsage == 1)
            {
                // An output pin writes two lines: the usage keyword, then its level. The level is
                // "High" only when the stored value equals 1, and "Low" otherwise.
                data.Add("GPIO0_Output");
                if (gView.sGPIOSettings.sOutPinVal.bGPIO0Val == 1)
                {
                    data.Add("GPIO0_High");
                }
                else
                    data.Add("GPIO0_Low");
            }
            else
            {
                // Default value
                data.Add("GPIO0_HighImp");
            }

            // gpio1
            if (gView.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage == 0)
            {
                // For GPIO1 through GPIO6, an input pin writes three lines (usage, interrupt
                // keyword, edge keyword), an output pin writes two, and every other usage writes
                // one. The count of lines each pin contributes therefore depends on its usage
                // code.
                data.Add("GPIO1_Input");
                if (gView.sGPIOSettings.sPinIntConfig.bGPIO1Interrupt == 1)
                {
                    data.Add("GPIO1_Noninterrupt");
                }
                else
                {
                    data.Add("GPIO1_Interrupt");
                }
                // The edge keyword is chosen by testing the polarity for 0; any non-zero polarity
                // is written as falling edge.
                if (gView.sGPIOSettings.sPinIntConfig.bGPIO1IntPolarity == 0)
                {
                    data.Add("GPIO1_RisingEdge");
                }
                else
                {
                    data.Add("GPIO1_FallingEdge");
                }
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage == 1)
            {
                data.Add("GPIO1_Output");
                if (gView.sGPIOSettings.sOutPinVal.bGPIO1Val == 1)
                {
                    data.Add("GPIO1_High");
                }
                else
                    data.Add("GPIO1_Low");
            }
            else
            {
                // Default value
                data.Add("GPIO1_HighImp");
            }

            // gpio2
            if (gView.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage == 0)
            {
                // From GPIO2 onward, a usage code of 2 gets its own "LowImp" keyword. Codes above
                // 2 still fall through to the high-impedance default.
                data.Add("GPIO2_Input");
                if (gView.sGPIOSettings.sPinIntConfig.bGPIO2Interrupt == 1)
                {
                    data.Add("GPIO2_Noninterrupt");
                }
                else
                {
                    data.Add("GPIO2_Interrupt");
                }
                if (gView.sGPIOSettings.sPinIntConfig.bGPIO2IntPolarity == 0)
                {
                    data.Add("GPIO2_RisingEdge");
                }
                else
                {
                    data.Add("GPIO2_FallingEdge");
                }
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage == 1)
            {
                data.Add("GPIO2_Output");
                if (gView.sGPIOSettings.sOutPinVal.bGPIO2Val == 1)
                {
                    data.Add("GPIO2_High");
                }
                else
                    data.Add("GPIO2_Low");
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage == 2)
            {
                // This branch is reached only for a usage code of exactly 2 and writes a single
                // line with no level or interrupt details.
                data.Add("GPIO2_LowImp");
            }
            else
            {
                // Default value
                data.Add("GPIO2_HighImp");
            }

            // gpio3
            if (gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage == 0)
            {
                data.Add("GPIO3_Input");
                if (gView.sGPIOSettings.sPinIntConfig.bGPIO3Interrupt == 1)
                {
                    data.Add("GPIO3_Noninterrupt");
                }
                else
                {
                    data.Add("GPIO3_Interrupt");
                }
                if (gView.sGPIOSettings.sPinIntConfig.bGPIO3IntPolarity == 0)
                {
                    data.Add("GPIO3_RisingEdge");
                }
                else
                {
                    data.Add("GPIO3_FallingEdge");
                }
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage == 1)
            {
                data.Add("GPIO3_Output");
                if (gView.sGPIOSettings.sOutPinVal.bGPIO3Val == 1)
                {
                    data.Add("GPIO3_High");
                }
                else
                    data.Add("GPIO3_Low");
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage == 2)
            {
                data.Add("GPIO3_LowImp");
            }
            else
            {
                // Default value
                data.Add("GPIO3_HighImp");
            }

            // gpio4
            if (gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage == 0)
            {
                data.Add("GPIO4_Input");
                if (gView.sGPIOSettings.sPinIntConfig.bGPIO4Interrupt == 1)
                {
                    data.Add("GPIO4_Noninterrupt");
                }
                else
                {
                    data.Add("GPIO4_Interrupt");
                }
                if (gView.sGPIOSettings.sPinIntConfig.bGPIO4IntPolarity == 0)
                {
                    data.Add("GPIO4_RisingEdge");
                }
                else
                {
                    data.Add("GPIO4_FallingEdge");
                }
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage == 1)
            {
                data.Add("GPIO4_Output");
                if (gView.sGPIOSettings.sOutPinVal.bGPIO4Val == 1)
                {
                    data.Add("GPIO4_High");
                }
                else
                    data.Add("GPIO4_Low");
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage == 2)
            {
                data.Add("GPIO4_LowImp");
            }
            else
            {
                // Default value
                data.Add("GPIO4_HighImp");
            }

            // gpio5
            if (gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage == 0)
            {
                data.Add("GPIO5_Input");
                if (gView.sGPIOSettings.sPinIntConfig.bGPIO5Interrupt == 1)
                {
                    data.Add("GPIO5_Noninterrupt");
                }
                else
                {
                    data.Add("GPIO5_Interrupt");
                }
                if (gView.sGPIOSettings.sPinIntConfig.bGPIO5IntPolarity == 0)
                {
                    data.Add("GPIO5_RisingEdge");
                }
                else
                {
                    data.Add("GPIO5_FallingEdge");
                }
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage == 1)
            {
                data.Add("GPIO5_Output");
                if (gView.sGPIOSettings.sOutPinVal.bGPIO5Val == 1)
                {
                    data.Add("GPIO5_High");
                }
                else
                    data.Add("GPIO5_Low");
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage == 2)
            {
                data.Add("GPIO5_LowImp");
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage == 3)
            {
                // GPIO5 also recognises usage code 3 with its own keyword; codes of 4 or more
                // still end up as "GPIO5_HighImp".
                data.Add("GPIO5_PULSE_MAX");
            }
            else
            {
                // Default value
                data.Add("GPIO5_HighImp");
            }

            // gpio6
            if (gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage == 0)
            {
                data.Add("GPIO6_Input");
                if (gView.sGPIOSettings.sPinIntConfig.bGPIO6Interrupt == 1)
                {
                    data.Add("GPIO6_Noninterrupt");
                }
                else
                {
                    data.Add("GPIO6_Interrupt");
                }
                if (gView.sGPIOSettings.sPinIntConfig.bGPIO6IntPolarity == 0)
                {
                    data.Add("GPIO6_RisingEdge");
                }
                else
                {
                    data.Add("GPIO6_FallingEdge");
                }
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage == 1)
            {
                data.Add("GPIO6_Output");
                if (gView.sGPIOSettings.sOutPinVal.bGPIO6Val == 1)
                {
                    data.Add("GPIO6_High");
                }
                else
                    data.Add("GPIO6_Low");
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage == 2)
            {
                data.Add("GPIO6_LowImp");
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage == 3)
            {
                // GPIO6 likewise gives usage code 3 its own single-line keyword, distinct from the
                // GPIO5 one; any higher code falls to the high-impedance default below.
                data.Add("GPIO6_PULSE_MAX1");
            }
            else
            {
                // Default value
                data.Add("GPIO6_HighImp");
            }

            // High drive strength
            if (gView.sGPIOSettings.bHighDriveStrength == 1)
            {
                // Driven by the drive-strength flag rather than by GPIO6's usage, and written
                // immediately after the GPIO6 block, so its position follows the pin lines.
                data.Add("GPIO6_Output");
            }
            else
            {
                data.Add("GPIO6_Low");
            }

            // number of pdm PDM_CTL0
            if (gView.sPDMSettings.nNumSlotsPDM0 == 0)
            {
                // The slot counts for the two PDM controls use the same two keywords: 0 gives two
                // slots and any non-zero value gives four. The line for PDM0 always comes before
                // the line for PDM1.
                data.Add("PDM_2Slots");
            }
            else
            {
                data.Add("PDM_4Slots");
            }

            // number of pdm - PDM_CTL1
            if (gView.sPDMSettings.nNumSlotsPDM1 == 0)
            {
                // The second PDM slot keyword is identified only by its position after the first,
                // because the text itself is the same as for PDM0.
                data.Add("PDM_2Slots");
            }
            else
            {
                data.Add("PDM_4Slots");
            }

            // HPF - PDM_CTL0 & 1
            if (gView.sPDMSettings.bHPFUse == 1)
            {
                // HPF use is reported as enabled only when the flag is exactly 1; any other value
                // writes "HPF_Bypassed".
                data.Add("HPF_Enabled");
            }
            else
            {
                data.Add("HPF_Bypassed");
            }

            // hpf cut off
            if (gView.sPDMSettings.nHPFCutOff == 0)
            {
                // The cutoff is matched exactly against 0, 32, 64, 96, 128 and 160, giving LowPass
                // through LowPass5 in that order. For example 96 writes "HPF_LowPass3".
                data.Add("HPF_LowPass");
            }
            else if (gView.sPDMSettings.nHPFCutOff == 32)
            {
                data.Add("HPF_LowPass1");
            }
            else if (gView.sPDMSettings.nHPFCutOff == 64)
            {
                data.Add("HPF_LowPass2");
            }
            else if (gView.sPDMSettings.nHPFCutOff == 96)
            {
                data.Add("HPF_LowPass3");
            }
            else if (gView.sPDMSettings.nHPFCutOff == 128)
            {
                data.Add("HPF_LowPass4");
            }
            else if (gView.sPDMSettings.nHPFCutOff == 160)
            {
                data.Add("HPF_LowPass5");
            }
            else
            {
                // Every cutoff value that is not one of the listed multiples of 32, such as 192 or
                // 33, is written as "HPF_LowPass6".
                data.Add("HPF_LowPass6");
            }

            // interrupt configuration
            if (gView.sInterruptSettings.bReportHDCNTErr == 1)
            {
                // Fourteen interrupt-report lines follow in a fixed order: seven error sources,
                // then GPIO0 through GPIO6. Each line reads Report only when its flag equals
                // exactly 1, and Ignore for any other value.
                data.Add("Report_HDCNT");
            }
            else
            {
                data.Add("Ignore_HDCNT");
            }

            if (gView.sInterruptSettings.bReportDDErr == 1)
            {
                data.Add("Report_DD");
            }
            else
            {
                data.Add("Ignore_DD");
            }

            if (gView.sInterruptSettings.bReportCRCErr == 1)
            {
                data.Add("Report_CRC");
            }
            else
            {
                data.Add("Ignore_CRC");
            }

            if (gView.sInterruptSettings.bReportDataParityErr == 1)
            {
                data.Add("Report_DataParity");
            }
            else
            {
                data.Add("Ignore_DataParity");
            }

            if (gView.sInterruptSettings.bReportPwrErr == 1)
            {
                data.Add("Report_PWRERR");
            }
            else
            {
                data.Add("Ignore_PWRERR");
            }

            if (gView.sInterruptSettings.bReportErrCntOverFlow == 1)
            {
                data.Add("Report_LERROVF");
            }
            else
            {
                data.Add("Ignore_LERROVF");
            }

            if (gView.sInterruptSettings.bReportSRFMissErr == 1)
            {
                data.Add("Report_SRFMiss");
            }
            else
            {
                data.Add("Ignore_SRFMiss");
            }

            // The GPIO report flags are written for all seven pins whatever each pin's usage was
            // above, so an output pin still gets a Report or Ignore line here.
            if (gView.sInterruptSettings.bReportGPIO0 == 1)
            {
                data.Add("Report_GPIO0");
            }
            else
            {
                data.Add("Ignore_GPIO0");
            }

            if (gView.sInterruptSettings.bReportGPIO1 == 1)
            {
                data.Add("Report_GPIO1");
            }
            else
            {
                data.Add("Ignore_GPIO1");
            }

            if (gView.sInterruptSettings.bReportGPIO2 == 1)
            {
                data.Add("Report_GPIO2");
            }
            else
            {
                data.Add("Ignore_GPIO2");
            }

            if (gView.sInterruptSettings.bReportGPIO3 == 1)
            {
                data.Add("Report_GPIO3");
            }
            else
            {
                data.Add("Ignore_GPIO3");
            }

            if (gView.sInterruptSettings.bReportGPIO4 == 1)
            {
                data.Add("Report_GPIO4");
            }
            else
            {
                data.Add("Ignore_GPIO4");
            }

            if (gView.sInterruptSettings.bReportGPIO5 == 1)
            {
                data.Add("Report_GPIO5");
            }
            else
            {
                data.Add("Ignore_GPIO5");
            }

            if (gView.sInterruptSettings.bReportGPIO6 == 1)
            {
                data.Add("Report_GPIO6");
            }
            else
            {
                data.Add("Ignore_GPIO6");
            }

            // hardware settings
            data.Add("SWCTL = " + string.Format("0x{0:X2}", gView.sRegSettings.nSWCTL));
            // The eight register values are written without interpretation, each as a labelled hex
            // line, in the fixed order SWCTL through RAISE.
            data.Add("TESTMODE = " + string.Format("0x{0:X2}", gView.sRegSettings.nTESTMODE));
            data.Add("BECCTL = " + string.Format("0x{0:X2}", gView.sRegSettings.nBECCTL));
            data.Add("ERRMGMT = " + string.Format("0x{0:X2}", gView.sRegSettings.nERRMGMT));
            data.Add("PLLCTL = " + string.Format("0x{0:X2}", gView.sRegSettings.nPLLCTL));
            data.Add("I2STEST = " + string.Format("0x{0:X2}", gView.sRegSettings.nI2STEST));
            data.Add("GENERR = " + string.Format("0x{0:X2}", gView.sRegSettings.nGENERR));
            data.Add("RAISE = " + string.Format("0x{0:X2}", gView.sRegSettings.nRAISE));


            // Peripheral Config
            data.Add("NumPeripheral = " + string.Format("0x{0:X2}", gView.nNumPeriDevice));

            // The count line just written tells how many peripheral blocks follow. The loop reads
            // apPeriConfig at indexes 0 to nNumPeriDevice minus 1, so a count of 0 or less writes
            // no blocks, and a count larger than the collection throws before it finishes. Each
            // block also writes the address in hex and a device-type keyword, for codes 0 to 4 or
            // "Unknown" for any other code; these are exact matches, so the order in which the
            // codes are checked does not affect the result.
            for (int k = 0; k < gView.nNumPeriDevice; k++)
            {
                // I2C bus enable
                if (gView.apPeriConfig[k].bI2CInterfaceInUse == 1)
                {
                    // The I2C interface is reported as present only when the flag is exactly 1;
                    // any other value writes "Peri_no_I2C".
                    data.Add("Peri_have_I2C");
                }
                else
                {
                    data.Add("Peri_no_I2C");
                }

                // I2C slave addr
                data.Add("perisAddr = " + string.Format("0x{0:X2}", gView.apPeriConfig[k].nI2Caddr));

                // Peripheral Device Type
                if (gView.apPeriConfig[k].eDeviceType == 0)
                    data.Add("HANDSFREE_MIC");
                else if (gView.apPeriConfig[k].eDeviceType == 1)
                    data.Add("ADAU1761");
                else if (gView.apPeriConfig[k].eDeviceType == 3)
                    data.Add("HANDSFREE_W_REF");
                else if (gView.apPeriConfig[k].eDeviceType == 4)
                    data.Add("Amplifier");
                else if (gView.apPeriConfig[k].eDeviceType == 2)
                    data.Add("CONFIGURABLE");
                else
                    data.Add("Unknown");

                // use peri Tx0
                if (gView.apPeriConfig[k].bUseTx0 == 1)
                {
                    // The four Tx/Rx usage flags are written in the order Tx0, Rx0, Tx1, Rx1. Each
                    // reads "use" only when it equals 1.
                    data.Add("Peri_use_Tx0");
                }
                else
                {
                    data.Add("Peri_no_Tx0");
                }

                // use peri RX0
                if (gView.apPeriConfig[k].bUseRx0 == 1)
                {
                    data.Add("Peri_use_Rx0");
                }
                else
                {
                    data.Add("Peri_no_Rx0");
                }

                // use peri Tx1
                if (gView.apPeriConfig[k].bUseTx1 == 1)
                {
                    // This third usage line is for the second transmit channel; its position is
                    // fixed between the Rx0 and Rx1 lines.
                    data.Add("Peri_use_Tx1");
                }
                else
                {
                    data.Add("Peri_no_Tx1");
                }

                // use peri RX1
                if (gView.apPeriConfig[k].bUseRx1 == 1)
                {
                    // The Rx1 line closes the four usage flags. It is followed by four hex channel
                    // counts in the same Tx0, Rx0, Tx1, Rx1 order.
                    data.Add("Peri_use_Rx1");
                }
                else
                {
                    data.Add("Peri_no_Rx1");
                }

                // number of Tx0 slots in use
                data.Add("Num_of_Tx0Slot = " + string.Format("0x{0:X2}", gView.apPeriConfig[k].nChTx0));

                // number of Rx0 slots in use
                data.Add("Num_of_Rx0Slot = " + string.Format("0x{0:X2}", gView.apPeriConfig[k].nChRx0));

                // number of Tx1 slots in use
                data.Add("Num_of_Tx1Slot = " + string.Format("0x{0:X2}", gView.apPeriConfig[k].nChTx1));

                // number of Rx1 slots in use
                data.Add("Num_of_RX1Slot = " + string.Format("0x{0:X2}", gView.apPeriConfig[k].nChRx1));

                // peri program discovery file
                if (gView.apPeriConfig[k].bPgmDiscovery != 0)
                {
                    // Any non-zero discovery flag, not only 1, selects this branch. It writes two
                    // lines, so such a block has one more line than a block without discovery.
                    data.Add("program_discovery");
                    // The file name is added exactly as stored, with no label or quoting, on the
                    // line after "program_discovery"; if the name is null, a null entry is added
                    // to the list.
                    data.Add(gView.apPeriConfig[k].sPeriConfigFileName);
                }
                else
                {
                    // Without discovery the block ends after this single keyword, so each
                    // peripheral contributes either 12 or 13 lines in total.
                    data.Add("no_program_discovery");
                }
            }
        }
    }
}
