/*
 * Turns one 243x subordinate-node configuration into text lines and appends them to a list, one or
 * more lines per setting, in a fixed order. The order is: identity and authentication bytes,
 * I2S/TDM settings, slot configuration, GPIO pin usage, PDM, interrupt reporting, GPIOD masks,
 * clock outputs, raw register bytes and then each peripheral. Numeric fields become hex strings
 * after the shared "Customize Name = " prefix. Flags and enum codes become fixed words such as
 * "Yes", "True" or "Rising Edge". No line names its field, so a line's meaning comes only from its
 * position, and some sections vary in length as noted below.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DortaTor.A2bSdk.ImportExport
{
    using RegModel;

    public partial class SubNode_243x_Imex
    {

        /// <summary>
        /// Appends to data without clearing it, so lines already in the list stay ahead of this
        /// node's block. Both parameters are passed by ref, but neither is reassigned: the list is
        /// only added to and gView is only read. A null list fails on the first Add. If an array
        /// inside gView is shorter than a loop below expects, the exception leaves the lines added
        /// so far in the list, giving a truncated block.
        /// </summary>
        public static void FormatSubNodeNCD(ref List<string> data, ref ADI_A2B_SUBNODE_NCD gView)
        {


            // The block opens with this header line. It is added exactly as written, because it
            // does not go through String.Format.
            data.Add("# Node {n} 243x Registers");
            // X2 pads to at least two uppercase hex digits: 10 gives "0x0A" and 255 gives "0xFF".
            // It never truncates, so 300 would give "0x12C". Every "Customize Name = " line below
            // uses this same format.
            data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.nNodeID));
            data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.nSrcNodeID));
            // Enum ToString gives the member name, or the number as text when the value matches no
            // named member. This line has no prefix, unlike its neighbours.
            data.Add(gView.ePartNum.ToString());
            // The four authentication bytes follow in the order vendor, version, product,
            // capability.
            data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.sAuthSettings.nVendorID));
            data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.sAuthSettings.nVersionID));
            data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.sAuthSettings.nProductID));
            data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.sAuthSettings.nCapability));

            // The TDM mode byte is compared against each format constant in turn, and exactly one
            // line is emitted. Any value matching none of the six constants is written as "Raw",
            // including out-of-range bytes.
            if (gView.sI2SSettings.nTDMMode == (byte)AD243X_TDM_MODE.AD243X_TDM_MODE_I2S)
            {
                data.Add("I2S");
            }
            else if (gView.sI2SSettings.nTDMMode == (byte)AD243X_TDM_MODE.AD243X_TDM_MODE_LJ)
            {
                data.Add("Left-Justified");
            }
            else if (gView.sI2SSettings.nTDMMode == (byte)AD243X_TDM_MODE.AD243X_TDM_MODE_RJ16)
            {
                data.Add("Right-Justified, 16-bit");
            }
            else if (gView.sI2SSettings.nTDMMode == (byte)AD243X_TDM_MODE.AD243X_TDM_MODE_RJ18)
            {
                data.Add("Right-Justified, 18-bit");
            }
            else if (gView.sI2SSettings.nTDMMode == (byte)AD243X_TDM_MODE.AD243X_TDM_MODE_RJ20)
            {
                data.Add("Right-Justified, 20-bit");
            }
            else if (gView.sI2SSettings.nTDMMode == (byte)AD243X_TDM_MODE.AD243X_TDM_MODE_RJ24)
            {
                data.Add("Right-Justified, 24-bit");
            }
            else if (gView.sI2SSettings.nTDMMode == (byte)AD243X_TDM_MODE.AD243X_TDM_MODE_RJ32)
            {
                data.Add("Right-Justified, 32-bit");
            }
            else
            {
                data.Add("Raw");
            }

            // Only the 16-bit constant is checked, so every other size code is reported as
            // "32-bit".
            if (gView.sI2SSettings.nTDMChSize == (byte)AD243X_TDM_CHANNEL.AD243X_TDM_CHANNEL_SIZE_16)
            {
                data.Add("16-bit");
            }
            else
            {
                data.Add("32-bit");
            }

            // Any sync mode other than the fixed-frequency constant is written as the variable
            // option.
            if (gView.sI2SSettings.nSyncMode == (byte)AD243X_I2S_FS_MODE.AD243X_I2S_FS_FIXEDREQUENCY)
            {
                data.Add("Fixed Sync Frequency");
            }
            else
            {
                data.Add("Variable Sync Freqency");
            }

            // Only the high-polarity constant maps to "Rising Edge"; every other value reads
            // "Falling Edge".
            if (gView.sI2SSettings.nSyncPolarity == (byte)AD243X_I2S_FS_POLARITY.AD243X_I2S_FS_POLARITY_HIGH)
            {
                data.Add("Rising Edge");
            }
            else
            {
                data.Add("Falling Edge");
            }

            // This flag counts as set only when it is exactly 1, so a stored value of 2 prints
            // "No".
            if (gView.sI2SSettings.bEarlySync == 1)
            {
                data.Add("Yes");
            }
            else
            {
                data.Add("No");
            }

            // The sync offset is printed as a raw hex byte rather than translated into a word.
            data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.sI2SSettings.nSyncOffset));

            // Transmit and receive bit-clock edges are reported separately, transmit first. Any
            // value other than the rising constant prints "Falling Edge".
            if (gView.sI2SSettings.nBclkTxPolarity == (byte)AD243X_I2S_EDGE.AD243X_I2S_EDGE_RISING)
            {
                data.Add("Rising Edge");
            }
            else
            {
                data.Add("Falling Edge");
            }

            if (gView.sI2SSettings.nBclkRxPolarity == (byte)AD243X_I2S_EDGE.AD243X_I2S_EDGE_RISING)
            {
                data.Add("Rising Edge");
            }
            else
            {
                data.Add("Falling Edge");
            }




            // Transmit interleave comes before receive interleave. Both use the exact-1 test, so
            // any other value prints "No".
            if (gView.sI2SSettings.bTXInterleave == 1)
            {
                data.Add("Yes");
            }
            else
            {
                data.Add("No");
            }

            if (gView.sI2SSettings.bRXInterleave == 1)
            {
                data.Add("Yes");
            }
            else
            {
                data.Add("No");
            }

            // Five clock-mode constants each map to a phrase. Any other value, not only a
            // PDM-related code, is written as "Derived from PDM Interface (BCLK Input)".
            if (gView.sI2SSettings.sI2SRateConfig.nSamplingRate == (byte)AD243X_I2S_I2SRATE.AD243X_CLKMODE_PLL)
            {
                data.Add("Internal PLL");
            }
            else if (gView.sI2SSettings.sI2SRateConfig.nSamplingRate == (byte)AD243X_I2S_I2SRATE.AD243X_CLKMODE_PLL_SYNC)
            {
                data.Add("Internal PLL Synced");
            }
            else if (gView.sI2SSettings.sI2SRateConfig.nSamplingRate == (byte)AD243X_I2S_I2SRATE.AD243X_CLKMODE_DERIVED)
            {
                data.Add("Recovered from RBCLK");
            }
            else if (gView.sI2SSettings.sI2SRateConfig.nSamplingRate == (byte)AD243X_I2S_I2SRATE.AD243X_CLKMODE_DERIVED_SYNC)
            {
                data.Add("Recovered from RBCLK Synced");
            }
            else if (gView.sI2SSettings.sI2SRateConfig.nSamplingRate == (byte)AD243X_I2S_I2SRATE.AD243X_CLKMODE_EXT_LJR)
            {
                data.Add("Fed By External Clock");
            }
            else
            {
                data.Add("Derived from PDM Interface (BCLK Input)");
            }

            // The reduce flag uses the exact-1 test like the other Yes/No lines.
            if (gView.sI2SSettings.sI2SRateConfig.bReduce == 1)
            {
                data.Add("Yes");
            }
            else
            {
                data.Add("No");
            }

            // The written label does not repeat the constant name: the divide-by-4 constant yields
            // "BCLK" and divide-by-32 yields "BCLK/8". Values matching none of the five constants
            // give "Not Used". Changing a label therefore means checking it against its constant
            // here.
            if (gView.sI2SSettings.sI2SRateConfig.nRBCLKRate == (byte)AD243X_I2S_RBCLK.AD243X_RECOVERED_BCLKDIV2)
            {
                data.Add("BCLKx2");
            }
            else if (gView.sI2SSettings.sI2SRateConfig.nRBCLKRate == (byte)AD243X_I2S_RBCLK.AD243X_RECOVERED_BCLKDIV4)
            {
                data.Add("BCLK");
            }
            else if (gView.sI2SSettings.sI2SRateConfig.nRBCLKRate == (byte)AD243X_I2S_RBCLK.AD243X_RECOVERED_BCLKDIV8)
            {
                data.Add("BCLK/2");
            }
            else if (gView.sI2SSettings.sI2SRateConfig.nRBCLKRate == (byte)AD243X_I2S_RBCLK.AD243X_RECOVERED_BCLKDIV32)
            {
                data.Add("BCLK/8");
            }
            else if (gView.sI2SSettings.sI2SRateConfig.nRBCLKRate == (byte)AD243X_I2S_RBCLK.AD243X_RECOVERED_BCLKDIV64)
            {
                data.Add("BCLK/16");
            }
            else
            {
                data.Add("Not Used");
            }




            // From here the flags use the opposite test, comparing against 0, and print lowercase
            // "true"/"false". So any nonzero value, 1 or 2 alike, prints "true". Six flags in this
            // form follow in a fixed order.
            if (gView.sI2SSettings.sI2SRateConfig.bShareBusSlot == 0)
            {
                data.Add("false");
            }
            else
            {
                data.Add("true");
            }

            if (gView.sI2SSettings.sI2SRateConfig.bRRValidBitLSB == 0)
            {
                data.Add("false");
            }
            else
            {
                data.Add("true");
            }

            if (gView.sI2SSettings.sI2SRateConfig.bRRValidBitExtraCh == 0)
            {
                data.Add("false");
            }
            else
            {
                data.Add("true");
            }

            if (gView.sI2SSettings.sI2SRateConfig.bRRValidBitExtraBit == 0)
            {
                data.Add("false");
            }
            else
            {
                data.Add("true");
            }

            if (gView.sI2SSettings.sI2SRateConfig.bRRStrobe == 0)
            {
                data.Add("false");
            }
            else
            {
                data.Add("true");
            }

            if (gView.sI2SSettings.sI2SRateConfig.bRRStrobeDirection == 0)
            {
                data.Add("false");
            }
            else
            {
                data.Add("true");
            }


            // The {0:d} specifier prints the offset as plain decimal with no prefix or padding,
            // for example 5 gives "5". It only accepts integral values.
            data.Add(String.Format("{0:d}", gView.sI2SSettings.sI2SRateConfig.nRROffset));


            // The configuration-control settings begin here, with the response-cycle byte.
            data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.sConfigCtrlSettings.nRespCycle));
            // Only the fast constant gives "Fast"; any other frequency code is reported as
            // "Standard".
            if (gView.sConfigCtrlSettings.nI2CFrequency == (byte)AD243X_SYS_I2C_FREQ.AD243X_SYS_I2C_FREQ_FAST)
            {
                data.Add("Fast");
            }
            else
            {
                data.Add("Standard");
            }

            // Only the 4x TDM32 superframe constant prints "512"; every other code prints "128".
            if (gView.sConfigCtrlSettings.nSuperFrameRate == (byte)AD243X_SYS_SFR.AD243X_SFR_TDM32_4X)
            {
                data.Add("512");
            }
            else
            {
                data.Add("128");
            }

            // The pass-up and pass-down slot counts come first, then the downstream contribute
            // count and offset, then the local upstream consume count, all in hex.
            data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.sConfigCtrlSettings.nPassUpSlots));
            data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.sConfigCtrlSettings.nPassDwnSlots));

            data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.sConfigCtrlSettings.nSlotsforDwnstrmContribute));
            data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.sConfigCtrlSettings.nOffsetDwnstrmContribute));

            data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.sConfigCtrlSettings.nLocalUpSlotsConsume));


            // Exactly 32 lines are emitted, one per array entry in index order, whatever
            // nLocalUpSlotsConsume holds. The array must hold at least 32 entries, or an
            // IndexOutOfRangeException stops the output partway. All 32 lines share one label, so
            // only position identifies the slot.
            for (int i = 0; i < 32; i++)
            {
                if (gView.sConfigCtrlSettings.anUpstreamConsumeSlots[i] == 0)
                {
                    // Concatenating the label with " true" or " false" leaves two spaces before
                    // the word, since the label already ends in a space.
                    data.Add("Upstream Local Consumed Slots " + " false");
                }
                else
                {
                    data.Add("Upstream Local Consumed Slots " + " true");
                }
            }


            // The broadcast slot count and local downstream consume count follow, both in hex.
            data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.sConfigCtrlSettings.nBroadCastSlots));

            data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.sConfigCtrlSettings.nLocalDwnSlotsConsume));

            // Any nonzero mask flag prints "Yes"; only 0 prints "No".
            if (gView.sConfigCtrlSettings.bUseDwnslotConsumeMasks == 0)
            {
                data.Add("No");
            }
            else
            {
                data.Add("Yes");
            }

            // The downstream consume array goes through the same 32-entry loop and produces the
            // same line text as the upstream one. The two runs of 32 lines differ only in where
            // they sit in the list.
            for (int i = 0; i < 32; i++)
            {
                if (gView.sConfigCtrlSettings.anDwnstreamConsumeSlots[i] == 0)
                {
                    data.Add("Upstream Local Consumed Slots " + " false");
                }
                else
                {
                    data.Add("Upstream Local Consumed Slots " + " true");
                }
            }


            // The upstream contribute count and offset close the slot section.
            data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.sConfigCtrlSettings.nLocalUpSlotsContribute));
            data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.sConfigCtrlSettings.nOffsetUpstrmContribute));


            // Each GPIO pin emits three lines when used as an interrupt (usage, enable, edge), two
            // as an output (usage, level) and one otherwise. The usage codes mean different things
            // on different pins, so each switch below carries its own mapping.
            switch (gView.sGPIOSettings.sPinMuxSettings.bGPIO0PinUsage)
            {
                case 0:
                    data.Add("Interrupt");
                    if (gView.sGPIOSettings.sPinIntConfig.bGPIO0Interrupt == 1)
                    {
                        data.Add("Emits Interrupts");
                    }
                    else
                    {
                        data.Add("Does Not Emit Interrupts");
                    }
                    // There is no final else here: a polarity equal to neither constant adds no
                    // line, which leaves GPIO0 with two lines instead of three.
                    if (gView.sGPIOSettings.sPinIntConfig.bGPIO0IntPolarity == (byte)AD243X_GPIO_INT_POLARITY.AD243X_GPIO_ACTIVE_HIGH)
                    {
                        data.Add("Rising Edge");
                    }
                    else if (gView.sGPIOSettings.sPinIntConfig.bGPIO0IntPolarity == (byte)AD243X_GPIO_INT_POLARITY.AD243X_GPIO_ACTIVE_LOW)
                    {
                        data.Add("Falling Edge");
                    }
                    break;
                case 1:
                    data.Add("Output");
                    if (gView.sGPIOSettings.sOutPinVal.bGPIO0Val == 1)
                    {
                        data.Add("High");
                    }
                    else
                    {
                        data.Add("Low");
                    }
                    break;
                // GPIO0 maps every code other than 0 and 1 to "Input".
                default:
                    data.Add("Input");
                    break;
            }

            switch (gView.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage)
            {
                case 0:
                    data.Add("Interrupt");
                    if (gView.sGPIOSettings.sPinIntConfig.bGPIO1Interrupt == 1)
                    {
                        data.Add("Emits Interrupts");
                    }
                    else
                    {
                        data.Add("Does Not Emit Interrupts");
                    }
                    if (gView.sGPIOSettings.sPinIntConfig.bGPIO1IntPolarity == (byte)AD243X_GPIO_INT_POLARITY.AD243X_GPIO_ACTIVE_HIGH)
                    {
                        data.Add("Rising Edge");
                    }
                    else
                    {
                        data.Add("Falling Edge");
                    }
                    break;
                case 1:
                    data.Add("Output");
                    if (gView.sGPIOSettings.sOutPinVal.bGPIO1Val == 1)
                    {
                        data.Add("High");
                    }
                    else
                    {
                        data.Add("Low");
                    }
                    break;
                // On GPIO1, code 3 selects the reset output; code 2 and codes above 3 fall through
                // to "Input".
                case 3:
                    data.Add("RESET_OUT");
                    break;
                default:
                    data.Add("Input");
                    break;
            }


            // GPIO2 lists code 2 explicitly as "Input" and sends every other code, including 3, to
            // "RESET_OUT" through the default.
            switch (gView.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage)
            {
                case 0:
                    data.Add("Interrupt");
                    if (gView.sGPIOSettings.sPinIntConfig.bGPIO2Interrupt == 1)
                    {
                        data.Add("Emits Interrupts");
                    }
                    else
                    {
                        data.Add("Does Not Emit Interrupts");
                    }
                    if (gView.sGPIOSettings.sPinIntConfig.bGPIO2IntPolarity == (byte)AD243X_GPIO_INT_POLARITY.AD243X_GPIO_ACTIVE_HIGH)
                    {
                        data.Add("Rising Edge");
                    }
                    else
                    {
                        data.Add("Falling Edge");
                    }
                    break;
                case 1:
                    data.Add("Output");
                    if (gView.sGPIOSettings.sOutPinVal.bGPIO2Val == 1)
                    {
                        data.Add("High");
                    }
                    else
                    {
                        data.Add("Low");
                    }
                    break;
                case 2:
                    data.Add("Input");
                    break;
                default:
                    data.Add("RESET_OUT");
                    break;
            }

            // GPIO3 prints "Input" both for code 2 and for any unlisted code, so its default never
            // yields another word; GPIO4 below behaves the same.
            switch (gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage)
            {
                case 0:
                    data.Add("Interrupt");
                    if (gView.sGPIOSettings.sPinIntConfig.bGPIO3Interrupt == 1)
                    {
                        data.Add("Emits Interrupts");
                    }
                    else
                    {
                        data.Add("Does Not Emit Interrupts");
                    }
                    if (gView.sGPIOSettings.sPinIntConfig.bGPIO3IntPolarity == (byte)AD243X_GPIO_INT_POLARITY.AD243X_GPIO_ACTIVE_HIGH)
                    {
                        data.Add("Rising Edge");
                    }
                    else
                    {
                        data.Add("Falling Edge");
                    }
                    break;
                case 1:
                    data.Add("Output");
                    if (gView.sGPIOSettings.sOutPinVal.bGPIO3Val == 1)
                    {
                        data.Add("High");
                    }
                    else
                    {
                        data.Add("Low");
                    }
                    break;
                case 2:
                    data.Add("Input");
                    break;
                default:
                    data.Add("Input");
                    break;
            }

            switch (gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage)
            {
                case 0:
                    data.Add("Interrupt");
                    if (gView.sGPIOSettings.sPinIntConfig.bGPIO4Interrupt == 1)
                    {
                        data.Add("Emits Interrupts");
                    }
                    else
                    {
                        data.Add("Does Not Emit Interrupts");
                    }
                    if (gView.sGPIOSettings.sPinIntConfig.bGPIO4IntPolarity == (byte)AD243X_GPIO_INT_POLARITY.AD243X_GPIO_ACTIVE_HIGH)
                    {
                        data.Add("Rising Edge");
                    }
                    else
                    {
                        data.Add("Falling Edge");
                    }
                    break;
                case 1:
                    data.Add("Output");
                    if (gView.sGPIOSettings.sOutPinVal.bGPIO4Val == 1)
                    {
                        data.Add("High");
                    }
                    else
                    {
                        data.Add("Low");
                    }
                    break;
                case 2:
                    data.Add("Input");
                    break;
                default:
                    data.Add("Input");
                    break;
            }

            // GPIO5 maps code 3 to the interrupt-request output, and codes above 3 print
            // "Unknown".
            switch (gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage)
            {
                case 0:
                    data.Add("Interrupt");
                    if (gView.sGPIOSettings.sPinIntConfig.bGPIO5Interrupt == 1)
                    {
                        data.Add("Emits Interrupts");
                    }
                    else
                    {
                        data.Add("Does Not Emit Interrupts");
                    }
                    if (gView.sGPIOSettings.sPinIntConfig.bGPIO5IntPolarity == (byte)AD243X_GPIO_INT_POLARITY.AD243X_GPIO_ACTIVE_HIGH)
                    {
                        data.Add("Rising Edge");
                    }
                    else
                    {
                        data.Add("Falling Edge");
                    }
                    break;
                case 1:
                    data.Add("Output");
                    if (gView.sGPIOSettings.sOutPinVal.bGPIO5Val == 1)
                    {
                        data.Add("High");
                    }
                    else
                    {
                        data.Add("Low");
                    }
                    break;
                case 2:
                    data.Add("Input");
                    break;
                case 3:
                    data.Add("IRQ_OUT");
                    break;
                default:
                    data.Add("Unknown");
                    break;
            }

            // GPIO6 maps code 3 to the interrupt-request input, and codes above 3 print "Unknown".
            switch (gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage)
            {
                case 0:
                    data.Add("Interrupt");
                    if (gView.sGPIOSettings.sPinIntConfig.bGPIO6Interrupt == 1)
                    {
                        data.Add("Emits Interrupts");
                    }
                    else
                    {
                        data.Add("Does Not Emit Interrupts");
                    }
                    if (gView.sGPIOSettings.sPinIntConfig.bGPIO6IntPolarity == (byte)AD243X_GPIO_INT_POLARITY.AD243X_GPIO_ACTIVE_HIGH)
                    {
                        data.Add("Rising Edge");
                    }
                    else
                    {
                        data.Add("Falling Edge");
                    }
                    break;
                case 1:
                    data.Add("Output");
                    if (gView.sGPIOSettings.sOutPinVal.bGPIO6Val == 1)
                    {
                        data.Add("High");
                    }
                    else
                    {
                        data.Add("Low");
                    }
                    break;
                case 2:
                    data.Add("Input");
                    break;
                case 3:
                    data.Add("IRQ_IN");
                    break;
                default:
                    data.Add("Unknown");
                    break;
            }

            switch (gView.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage)
            {
                case 0:
                    data.Add("Interrupt");
                    if (gView.sGPIOSettings.sPinIntConfig.bGPIO7Interrupt == 1)
                    {
                        data.Add("Emits Interrupts");
                    }
                    else
                    {
                        data.Add("Does Not Emit Interrupts");
                    }
                    // Like GPIO0, GPIO7 adds its edge line only for the two named polarity values.
                    // Its default maps codes 2 and above to "Input".
                    if (gView.sGPIOSettings.sPinIntConfig.bGPIO7IntPolarity == (byte)AD243X_GPIO_INT_POLARITY.AD243X_GPIO_ACTIVE_HIGH)
                    {
                        data.Add("Rising Edge");
                    }
                    else if (gView.sGPIOSettings.sPinIntConfig.bGPIO7IntPolarity == (byte)AD243X_GPIO_INT_POLARITY.AD243X_GPIO_ACTIVE_LOW)
                    {
                        data.Add("Falling Edge");
                    }
                    break;
                case 1:
                    data.Add("Output");
                    if (gView.sGPIOSettings.sOutPinVal.bGPIO7Val == 1)
                    {
                        data.Add("High");
                    }
                    else
                    {
                        data.Add("Low");
                    }
                    break;
                default:
                    data.Add("Input");
                    break;
            }



            // The pin-wide settings follow in this order: drive strength, IRQ inversion, IRQ
            // tri-state. Drive strength is "High" only when exactly 1, while the other two test
            // against 0.
            if (gView.sGPIOSettings.bHighDriveStrength == 1)
            {
                data.Add("High");
            }
            else
            {
                data.Add("Low");
            }

            if (gView.sGPIOSettings.bIRQInv == 0)
            {
                data.Add("Rising Edge");
            }
            else
            {
                data.Add("Falling Edge");
            }

            if (gView.sGPIOSettings.bIRQTriState == 0)
            {
                data.Add("Input");
            }
            else
            {
                data.Add("Tri-State When Inactive");
            }

            // PDM0 and then PDM1 slot counts follow. Only the 4-slot constant prints "4 Channels";
            // every other code prints "8 Channels".
            if (gView.sPDMSettings.nNumSlotsPDM0 == (byte)AD243X_PDMSLOTS.AD243X_PDMSLOT_4)
            {
                data.Add("4 Channels");
            }
            else
            {
                data.Add("8 Channels");
            }

            if (gView.sPDMSettings.nNumSlotsPDM1 == (byte)AD243X_PDMSLOTS.AD243X_PDMSLOT_4)
            {
                data.Add("4 Channels");
            }
            else
            {
                data.Add("8 Channels");
            }



            // The high-pass filter flag prints "Yes" only when exactly 1.
            if (gView.sPDMSettings.bHPFUse == 1)
            {
                data.Add("Yes");
            }
            else
            {
                data.Add("No");
            }

            // Any code other than the two named PDM rates is reported as "6.144 MHz".
            if (gView.sPDMSettings.nPDMrate == (byte)AD243X_PDM_RATE.AD243X_PDM_RATE_2822KHz)
            {
                data.Add("2.822 MHz");
            }
            else if (gView.sPDMSettings.nPDMrate == (byte)AD243X_PDM_RATE.AD243X_PDM_RATE_3072KHz)
            {
                data.Add("3.072 MHz");
            }
            else
            {
                data.Add("6.144 MHz");
            }

            // Sixteen report flags follow in fixed order: eight error kinds, then GPIO0 through
            // GPIO7. Each prints "True" only when the field is exactly 1, and they are
            // capitalised, unlike the slot flags above.
            if (gView.sInterruptSettings.bReportHDCNTErr == 1)
            {
                data.Add("True");
            }
            else
            {
                data.Add("False");
            }

            if (gView.sInterruptSettings.bReportDDErr == 1)
            {
                data.Add("True");
            }
            else
            {
                data.Add("False");
            }

            if (gView.sInterruptSettings.bReportCRCErr == 1)
            {
                data.Add("True");
            }
            else
            {
                data.Add("False");
            }

            if (gView.sInterruptSettings.bReportDataParityErr == 1)
            {
                data.Add("True");
            }
            else
            {
                data.Add("False");
            }

            if (gView.sInterruptSettings.bReportPwrErr == 1)
            {
                data.Add("True");
            }
            else
            {
                data.Add("False");
            }

            if (gView.sInterruptSettings.bReportErrCntOverFlow == 1)
            {
                data.Add("True");
            }
            else
            {
                data.Add("False");
            }

            if (gView.sInterruptSettings.bReportSRFMissErr == 1)
            {
                data.Add("True");
            }
            else
            {
                data.Add("False");
            }

            if (gView.sInterruptSettings.bReportSRFCrcErr == 1)
            {
                data.Add("True");
            }
            else
            {
                data.Add("False");
            }

            if (gView.sInterruptSettings.bReportGPIO0 == 1)
            {
                data.Add("True");
            }
            else
            {
                data.Add("False");
            }

            if (gView.sInterruptSettings.bReportGPIO1 == 1)
            {
                data.Add("True");
            }
            else
            {
                data.Add("False");
            }

            if (gView.sInterruptSettings.bReportGPIO2 == 1)
            {
                data.Add("True");
            }
            else
            {
                data.Add("False");
            }

            if (gView.sInterruptSettings.bReportGPIO3 == 1)
            {
                data.Add("True");
            }
            else
            {
                data.Add("False");
            }

            if (gView.sInterruptSettings.bReportGPIO4 == 1)
            {
                data.Add("True");
            }
            else
            {
                data.Add("False");
            }

            if (gView.sInterruptSettings.bReportGPIO5 == 1)
            {
                data.Add("True");
            }
            else
            {
                data.Add("False");
            }

            if (gView.sInterruptSettings.bReportGPIO6 == 1)
            {
                data.Add("True");
            }
            else
            {
                data.Add("False");
            }

            if (gView.sInterruptSettings.bReportGPIO7 == 1)
            {
                data.Add("True");
            }
            else
            {
                data.Add("False");
            }

            // The eight GPIOD configurations are gathered into one array so a single loop can
            // write them in pin order 0 to 7.
            A2B_GPIOD_PIN_CONFIG[] bs = new A2B_GPIOD_PIN_CONFIG[8];

            bs[0] = gView.sGPIODSettings.sGPIOD0Config;
            bs[1] = gView.sGPIODSettings.sGPIOD1Config;
            bs[2] = gView.sGPIODSettings.sGPIOD2Config;
            bs[3] = gView.sGPIODSettings.sGPIOD3Config;
            bs[4] = gView.sGPIODSettings.sGPIOD4Config;
            bs[5] = gView.sGPIODSettings.sGPIOD5Config;
            bs[6] = gView.sGPIODSettings.sGPIOD6Config;
            bs[7] = gView.sGPIODSettings.sGPIOD7Config;

            // Each GPIOD pin writes 10 lines, two for its flags and eight for its bus-port mask,
            // so this section always holds 80 lines.
            for (int i = 0; i < 8; i++)
            {
                // Both GPIOD flags test against 0, and any nonzero value prints the second phrase.
                if (bs[i].bGPIODistance == 0)
                {
                    data.Add("Input");
                }
                else
                {
                    data.Add("Tri-State When Inactive");
                }

                if (bs[i].bGPIOSignalInv == 0)
                {
                    data.Add("Input");
                }
                else
                {
                    data.Add("Tri-State When Inactive");
                }

                // Each bus-port mask is read at indices 0 to 7, so it must hold at least eight
                // entries. A nonzero entry prints the " true" line.
                for (int j = 0; j < 8; j++)
                {
                    if (bs[i].abBusPortMask[j] == 0)
                    {
                        data.Add("Upstream Local Consumed Slots " + " false");
                    }
                    else
                    {
                        data.Add("Upstream Local Consumed Slots " + " true");
                    }
                }
            }

            // Clock output 1 writes three lines: predivider flag, divider, inversion. Clock output
            // 2 then repeats the same three.
            if (gView.sClkOutSettings.bClk1PreDiv == 0)
            {
                data.Add("No Pre-division");
            }
            else
            {
                data.Add("3-bit Counter");
            }

            // The divider is written as the effective ratio 2 * (field + 1) in decimal, not as the
            // raw field: 0 gives "2", 3 gives "8" and 15 gives "32".
            data.Add(String.Format("{0:d}", 2 * (gView.sClkOutSettings.bClk1Div + 1)));

            // Any nonzero inversion flag prints "Yes".
            if (gView.sClkOutSettings.bClk1Inv == 0)
            {
                data.Add("No");
            }
            else
            {
                data.Add("Yes");
            }


            if (gView.sClkOutSettings.bClk2PreDiv == 0)
            {
                data.Add("No Pre-division");
            }
            else
            {
                data.Add("3-bit Counter");
            }

            // Clock output 2 uses the same ratio formula, so a field of 7 prints "16".
            data.Add(String.Format("{0:d}", 2 * (gView.sClkOutSettings.bClk2Div + 1)));

            if (gView.sClkOutSettings.bClk2Inv == 0)
            {
                data.Add("No");
            }
            else
            {
                data.Add("Yes");
            }



            // Fourteen register bytes are written raw in hex, in this fixed order and without any
            // decoding.
            data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.sRegSettings.nSWCTL));
            data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.sRegSettings.nTESTMODE));
            data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.sRegSettings.nBECCTL));
            data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.sRegSettings.nERRMGMT));
            data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.sRegSettings.nPLLCTL));
            data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.sRegSettings.nI2STEST));
            data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.sRegSettings.nGENERR));
            data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.sRegSettings.nRAISE));
            data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.sRegSettings.nBMMCFG));
            data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.sRegSettings.nSUSCFG));
            data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.sRegSettings.nMBOX0CTL));
            data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.sRegSettings.nMBOX1CTL));
            data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.sRegSettings.nTXACTL));
            data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.sRegSettings.nTXBCTL));

            // The peripheral count precedes the peripheral blocks and equals how many follow. A
            // count of zero emits no blocks. apPeriConfig must hold at least this many entries.
            data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.nNumPeriDevice));

            // Each peripheral writes 12 lines, or 13 when discovery programming is on. The lines
            // are: in-use flag, I2C address, device type, four interface flags, four channel
            // counts, the discovery flag and the optional file name.
            for (int i = 0; i < gView.nNumPeriDevice; i++)
            {
                if (gView.apPeriConfig[i].bI2CInterfaceInUse == 1)
                {
                    data.Add("True");
                }
                else
                {
                    data.Add("False");
                }

                data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.apPeriConfig[i].nI2Caddr));
                // The device type is compared against the enum members in turn; any other value
                // prints "Undefined Peripheral".
                if (gView.apPeriConfig[i].eDeviceType == AD243X_PeriDeviceType.AD243X_Speaker_Driver)
                {
                    data.Add("Speaker Driver");
                }
                else if (gView.apPeriConfig[i].eDeviceType == AD243X_PeriDeviceType.AD243X_Speaker_Driver_Tweeter)
                {
                    data.Add("Speaker Driver (tweeter)");
                }
                else if (gView.apPeriConfig[i].eDeviceType == AD243X_PeriDeviceType.AD243X_Amplifier)
                {
                    data.Add("Amplifier");
                }
                else if (gView.apPeriConfig[i].eDeviceType == AD243X_PeriDeviceType.AD243X_Data_Converter)
                {
                    data.Add("Data Converter");
                }
                else if (gView.apPeriConfig[i].eDeviceType == AD243X_PeriDeviceType.AD243X_Generic_Periferal)
                {
                    data.Add("Generic Peripheral");
                }
                else
                {
                    data.Add("Undefined Peripheral");
                }

                // The interface flags follow in the order Tx0, Rx0, Tx1, Rx1, each "True" only
                // when exactly 1.
                if (gView.apPeriConfig[i].bUseTx0 == 1)
                {
                    data.Add("True");
                }
                else
                {
                    data.Add("False");
                }

                if (gView.apPeriConfig[i].bUseRx0 == 1)
                {
                    data.Add("True");
                }
                else
                {
                    data.Add("False");
                }

                if (gView.apPeriConfig[i].bUseTx1 == 1)
                {
                    data.Add("True");
                }
                else
                {
                    data.Add("False");
                }

                if (gView.apPeriConfig[i].bUseRx1 == 1)
                {
                    data.Add("True");
                }
                else
                {
                    data.Add("False");
                }

                // The channel counts follow in the same Tx0, Rx0, Tx1, Rx1 order, in hex.
                data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.apPeriConfig[i].nChTx0));
                data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.apPeriConfig[i].nChRx0));
                data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.apPeriConfig[i].nChTx1));
                data.Add("Customize Name = " + String.Format("0x{0:X2}", gView.apPeriConfig[i].nChRx1));


                // Unlike the other peripheral flags, this one tests for nonzero, so any nonzero
                // value prints "True" and adds the file-name line.
                if (gView.apPeriConfig[i].bPgmDiscovery != 0)
                {
                    data.Add("True");
                    // This is the only optional line in a peripheral block, and the flag line just
                    // before it shows whether it is present. A null name is added as a null entry,
                    // which List<T> accepts.
                    data.Add(gView.apPeriConfig[i].sPeriConfigFileName);
                }
                else
                {
                    data.Add("False");
                }
            }

        }

    }
}
