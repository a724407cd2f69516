/*
 * Converts a dictionary of exported main-node settings, keyed by parameter name with text values,
 * into register values on a new properties object attached to the node passed by reference. Text
 * choices are matched exactly against fixed strings and turned into single bits or small bit
 * fields, which are set or cleared in the I2S, PLL, I2C, pin I/O and interrupt mask registers. Hex
 * strings are parsed after their first two characters are dropped, then either stored whole or
 * masked into a field. The node's part number gates two steps, and for three parts a later
 * whole-register assignment to PDMCTL overrides the pin bits written to it earlier. Any exception
 * inside the update stops it part way and is caught and reported, and the method returns 1 in
 * every case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Utility;
namespace DortaTor.A2bSdk.ImportExport
{
    public static partial class MainNode_242x_Imex
    {
        /// <summary>
        ///  Function to update the Main Node properties from the exported node parameters
        /// </summary>
        /// <param name="ExportNodeParam">Exported node parameter Dictionary Object</param>
        /// <param name="nNode">Main_Node</param>
        /// <param name="sdkEvents">Buffer to Log SDK Events</param>
        ///  <returns>1</returns>
        public static int UpdateMainNodeFromAD241x(Dictionary<string, string> ExportNodeParam, ref ADI_A2B_NODE nNode, A2bSdkEvents sdkEvents)
        {
            // Replacing oProperties with a fresh object means every register field written below
            // starts from that object's initial values, not from settings the node held before.
            // Because nNode is passed by ref, the caller's variable sees the replacement. Many of
            // the steps below use |= and only add bits, so their result also depends on those
            // initial values.
            nNode.oProperties = new ADI_A2B_NODE_PROPERTIES();
            // Every dictionary lookup below uses the indexer, so a missing key throws. Hex parsing
            // throws on null text, on text with no digits after its first two characters, on
            // non-hex digits, and on values above 0xFFFF. Any such exception ends the remaining
            // steps at once: fields written so far keep their new values, and the rest keep the
            // fresh object's initial values.
            try
            {
                // The enum name of the policy's part number is compared later against literal part
                // strings. Only AD2410WBCPZ gets the MIC clock bit in PINCFG, and three AD2410
                // variants take PDMCTL whole from the exported TDM port word.
                string sMainNodePartName = nNode.Policy.ePartNum.ToString();
                //Setup Transmitter and Receiver Mode for I2S Port
                if (ExportNodeParam["I2S_Tx_Rx_Mode"] == "Both TX and RX Enabled")
                {
                    // The chain maps eight transmit/receive mode strings to values 0 through 7 in
                    // the low three bits of I2SGCFG. Choosing 0 ORs nothing, so this case leaves
                    // those bits as the fresh properties object holds them. Matching is exact and
                    // case sensitive, so any text not listed, including a misspelled mode, falls
                    // to the final branch and yields 7.
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0;
                }
                else if (ExportNodeParam["I2S_Tx_Rx_Mode"] == "One TX, Two RXs")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 1;
                }
                else if (ExportNodeParam["I2S_Tx_Rx_Mode"] == "One TX, One RX")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 2;
                }
                else if (ExportNodeParam["I2S_Tx_Rx_Mode"] == "One RX, Two TXs")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 3;
                }
                else if (ExportNodeParam["I2S_Tx_Rx_Mode"] == "Only TX Enabled")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 4;
                }
                else if (ExportNodeParam["I2S_Tx_Rx_Mode"] == "Only RX Enabled")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 5;
                }
                else if (ExportNodeParam["I2S_Tx_Rx_Mode"] == "One TX, Four RXs")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 6;
                }
                else //All RX Enabled
                {
                    // Reached for "All RX Enabled" and for every unrecognised mode string. Because
                    // 7 sets all three low bits, no other mode value can stay visible underneath
                    // it.
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 7;
                }

                //Setup 2-Channel or 8-Channel Mode
                if (ExportNodeParam["Num_Data_Channels"] == "8")
                {
                    // Bit 4 (16) of I2SGCFG is set only by the exact string "8". Example: mode
                    // "One TX, Four RXs" gives 6, and with "8" channels the register becomes 6 |
                    // 16 = 22 (0x16), assuming the other bits started clear.
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 16;
                }
                else
                {
                    // Any other channel count, such as "2", ORs zero and leaves bit 4 as it was
                    // rather than clearing it.
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0;
                }

                //Setup Data arrangement to [L0 L1][R0 R1] mode
                if (ExportNodeParam["I2S_Tx_Data_Order"] == "Tx Ch[3:0] = [L0, L1, R0, R1]")
                {
                    // Bit 5 (32) is cleared only for this exact ordering text, and any other text
                    // sets it in the else branch. The complement ~32 is an int, so the AND yields
                    // an int and needs the cast back to ushort; the same cast appears in every
                    // clearing step below.
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & ~(Convert.ToUInt16("00100000", 2)));
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 32;
                }

                if (ExportNodeParam["I2S_Rx_Data_Order"] == "Active Low")
                {
                    // Bit 7 (128) of I2SGCFG is cleared only when the Rx data order value reads
                    // exactly "Active Low"; any other value sets it.
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & ~(Convert.ToUInt16("10000000", 2)));
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 128;
                }

                //Setup I2S/TDM Data MSB first or Right Justified
                if (ExportNodeParam["TX_I2S_Tx_EN"] == "Enabled")
                {
                    // Bit 6 (64) of I2SGCFG is set when the TX_I2S_Tx_EN key is exactly "Enabled"
                    // and cleared for anything else. After this step, bits 0-2 and 4-7 of I2SGCFG
                    // have all been decided by the export, while bit 3 is never touched here.
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 64;
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & ~(Convert.ToUInt16("01000000", 2)));
                }
                

                //Setup BCLK Edge for Transmitter driven and Receiver sampling data and SWITCH control
                if (ExportNodeParam["I2S_Port_BCLK_Edge"] == "Active Low")
                {
                    // I2SCFG bit 3 (8) is cleared for "Active Low" and set otherwise. This block
                    // and the next three decide bits 3, 7, 2 and 6, which do not overlap bits 0,
                    // 1, 4 and 5 written by the pin sections further down. The two groups
                    // therefore give the same result in either order.
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & ~(Convert.ToUInt16("00001000", 2)));
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 8;
                }

                // Bit 7 (128) of I2SCFG is cleared for "Active Low" on the switch-control polarity
                // key and set for any other value.
                if (ExportNodeParam["I2S_POL_SWCNTL"] == "Active Low")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & ~(Convert.ToUInt16("10000000", 2)));
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 128;
                }
                // Bit 2 (4) of I2SCFG is set only for "Enabled" on the Rx LSB-first key, and
                // cleared otherwise.
                if (ExportNodeParam["I2S_Rx_LSB_in_first_after_LRCLK_Edge"] == "Enabled")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 4;
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & ~(Convert.ToUInt16("00000100", 2)));
                }

                // Bit 6 (64) of I2SCFG follows the Tx LSB-first key the same way bit 2 follows the
                // Rx key.
                if (ExportNodeParam["I2S_Tx_LSB_in_first_after_LRCLK_Edge"] == "Enabled")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 64;
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & ~(Convert.ToUInt16("01000000", 2)));
                }

                //Setup for Offset of Tx Data w.r.t LRCLK
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET |= (ushort)(Convert.ToUInt16((ExportNodeParam["I2S_Tx_LSB_Offset"]).Substring(2), 16) & Convert.ToUInt16("00111111", 2));
                //Setup for Offset of Rx Data w.r.t LRCLK
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRXOFFSET |= (ushort)(Convert.ToUInt16((ExportNodeParam["I2S_Rx_LSB_Offset"]).Substring(2), 16) & Convert.ToUInt16("00111111", 2));
                //Bit field indicates the polarity of Bit 6
                if (ExportNodeParam["I2S_Tx_LSB_Offset_Polarity"] == "Enabled")
                {
                    // Just before this, the Tx and Rx offset texts are parsed as hex after
                    // dropping their first two characters, then masked with 63 to keep bits 0-5.
                    // For "0x45" that is 69 & 63 = 5. The mask keeps the offset clear of bit 7,
                    // set here, and of bit 6, set by the factor key, so those two flags depend
                    // only on their own keys. The Rx offset register gets no such flag bits.
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET |= (ushort)Convert.ToUInt16("10000000", 2);
                }
                else
                {
                    // ANDing with the complement of 128 clears only bit 7 and leaves the masked
                    // offset bits intact.
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET & ~(Convert.ToUInt16("10000000", 2)));
                }

                if (ExportNodeParam["I2S_Tx_LSB_Offset_Factor"] == "Enabled")
                {
                    // Bit 6 (64) of I2STXOFFSET is the factor flag. Like bit 7, it is never
                    // reached by the masked offset, which stops at bit 5.
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET |= (ushort)Convert.ToUInt16("01000000", 2);
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET & ~(Convert.ToUInt16("01000000", 2)));
                }

                //Setup for Response Cycles
                nNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS = (ushort)Convert.ToUInt16((ExportNodeParam["Response_Cycles"]).Substring(2), 16);

                //Setup for TDM Slot Format
                nNode.oProperties.nCTLRegister.nREG_A2B_SLOTFMT = (ushort)Convert.ToUInt16((ExportNodeParam["TDM_Data_Slot_Format"]).Substring(2), 16);

                //Setup for PLL Control
                if (ExportNodeParam["BCLK_Clock_Sources"] == "PDM Data Clock or From External BCLK")
                {
                    // PLLCTL bit 2 (4) is cleared only for the external BCLK/PDM clock source text
                    // and set for any other source. The response-cycle and slot-format values
                    // assigned just before are stored whole and unmasked, so any value up to
                    // 0xFFFF is kept as given; "0x0A" becomes 10.
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL & ~(Convert.ToUInt16("00000100", 2)));
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL |= 4;
                }

                // Bits 0-1 of PLLCTL select the input rate: 0 for "12.288 MHz", 1 for "24.576 MHz"
                // and 2 for any other text. As in the mode chain, these ORs only add bits and
                // never clear a bit already held.
                if (ExportNodeParam["PLL_Clock_Input_Rate_Selection"] == "12.288 MHz")
                {
                    // ORing zero changes nothing, so this rate depends on bits 0-1 already being
                    // clear in the fresh object.
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL |= Convert.ToUInt16("00000000", 2);
                }
                else if (ExportNodeParam["PLL_Clock_Input_Rate_Selection"] == "24.576 MHz")
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL |= Convert.ToUInt16("00000001", 2);
                }
                else
                {
                    // Any rate string other than the two above lands here, including an empty or
                    // misspelled one.
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL |= Convert.ToUInt16("00000010", 2);
                }

                //Setup for Number of Slots available in Upstream Direction
                nNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS = (ushort)Convert.ToUInt16((ExportNodeParam["Num_UP_Slots"]).Substring(2), 16);

                //Setup for Number of Slots available in Downstream Direction
                nNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS = (ushort)Convert.ToUInt16((ExportNodeParam["Num_DOWN_Slots"]).Substring(2), 16);

                //set Speed of I2C communication
                if (ExportNodeParam["I2C_Fast_Mode"] == "Enabled")
                {
                    // I2CCFG bit 1 (2) is set for "Enabled" on the fast-mode key and cleared for
                    // anything else. The upstream and downstream slot counts parsed just before
                    // are stored whole, so "0x20" becomes 32.
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG |= Convert.ToUInt16("00000010", 2);
                }
                else
                {
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG & ~(Convert.ToUInt16("00000010", 2)));
                }

                //Setup Datapath feed in the upstream
                nNode.oProperties.nCTLRegister.nREG_A2B_DATCTL = (ushort)Convert.ToUInt16((ExportNodeParam["Upstream_Datapath_Source_Selection"]).Substring(2), 16);
                //Setup if Node GPP1_TWEET_L/GPIO_INTRSM_TWEET_R pin is Unused/INTRSM_L/INTRSM_R/I2S_DATA0 as input/output
                if (ExportNodeParam["GPP1_TWEET_L_or_GPIO_INTRSM_TWEET_R"] == "Unused")
                {
                    // Each GPP pin section uses one bit shared by GPIOIEN, GPIOOEN, PINTEN,
                    // PINTINV and GPIODAT, plus one I2SCFG bit; for this pin those are bit 3 (8)
                    // and I2SCFG bit 0. "Unused" clears input enable, output enable and the I2SCFG
                    // bit, and leaves the interrupt and data bits as they were. DATCTL, assigned
                    // just before, is stored whole from its hex string.
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & ~(Convert.ToUInt16("00001000", 2)));
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & ~(Convert.ToUInt16("00001000", 2)));
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & ~(Convert.ToUInt16("00000001", 2)));
                }
                else if (ExportNodeParam["GPP1_TWEET_L_or_GPIO_INTRSM_TWEET_R"] == "As INTRSM_L/INTRSM_R")
                {
                    // Input mode sets the input-enable bit, clears output enable and I2SCFG bit 0,
                    // then takes the interrupt enable and polarity bits from two further keys.
                    // Those keys are read only in this branch, so they may be absent when another
                    // mode is chosen without causing an exception.
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= Convert.ToUInt16("00001000", 2);
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & ~(Convert.ToUInt16("00001000", 2)));
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & ~(Convert.ToUInt16("00000001", 2)));
                    if (ExportNodeParam["GPP1_TWEET_L_or_GPIO_INTRSM_TWEET_R_Interrupt_Enable"] == "Enabled")
                    {
                        // PINTEN bit 3 is set only for "Enabled"; any other text clears it.
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= Convert.ToUInt16("00001000", 2);
                    }
                    else{
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & ~(Convert.ToUInt16("00001000", 2)));
                    }
                    if (ExportNodeParam["GPP1_TWEET_L_or_GPIO_INTRSM_TWEET_R_Interrupt_Polarity"] == "Active Low")
                    {
                        // PINTINV bit 3 is cleared for "Active Low" and set for any other value,
                        // so unexpected text gives the non-inverted-low setting.
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & ~(Convert.ToUInt16("00001000", 2)));
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= Convert.ToUInt16("00001000", 2);
                    }
                }
                else if (ExportNodeParam["GPP1_TWEET_L_or_GPIO_INTRSM_TWEET_R"] == "As Output")
                {
                    // Output mode sets output enable and clears I2SCFG bit 0 but does not touch
                    // GPIOIEN, so the input-enable bit keeps the fresh object's value. The
                    // initial-output key is read only here.
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= Convert.ToUInt16("00001000", 2);
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & ~(Convert.ToUInt16("00000001", 2)));
                    if (ExportNodeParam["GPP1_TWEET_L_or_GPIO_INTRSM_TWEET_R_Initialize_Output"] == "HIGH")
                    {
                        // GPIODAT bit 3 gives the pin's starting level: set for "HIGH", and
                        // cleared for any other text such as "LOW".
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= Convert.ToUInt16("00001000", 2);
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & ~(Convert.ToUInt16("00001000", 2)));
                    }
                }
                else
                {
                    // Every other value, meaning the I2S data choice or any unlisted text, sets
                    // I2SCFG bit 0 and leaves bit 3 of all the GPIO registers untouched.
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= Convert.ToUInt16("00000001", 2);
                }

                //Setup if Node GPP2_TFSA_L/GPIO_INTFL_TFSA_R pin is Unused/INTFL_L/INTFL_R/I2S_DATA1 as input/output
                if (ExportNodeParam["GPP2_TFSA_L_or_GPIO_INTFL_TFSA_R"] == "Unused")
                {
                    // Same pattern as the previous pin, using bit 4 (16) in the GPIO registers and
                    // bit 1 (2) in I2SCFG.
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & ~(Convert.ToUInt16("00010000", 2)));
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & ~(Convert.ToUInt16("00010000", 2)));
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & ~(Convert.ToUInt16("00000010", 2)));
                }
                else if (ExportNodeParam["GPP2_TFSA_L_or_GPIO_INTFL_TFSA_R"] == "As INTRSM_L/INTRSM_R")
                {
                    // The input-mode text compared here is the same literal used for the first
                    // pin, and only an exact match picks this branch.
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= Convert.ToUInt16("00010000", 2);
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & ~(Convert.ToUInt16("00010000", 2)));
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & ~(Convert.ToUInt16("00000010", 2)));
                    if (ExportNodeParam["GPP2_TFSA_L_or_GPIO_INTFL_TFSA_R_Interrupt_Enable"] == "Enabled")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= Convert.ToUInt16("00010000", 2);
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & ~(Convert.ToUInt16("00010000", 2)));
                    }
                    if (ExportNodeParam["GPP2_TFSA_L_or_GPIO_INTFL_TFSA_R_Interrupt_Polarity"] == "Active Low")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & ~(Convert.ToUInt16("00010000", 2)));
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= Convert.ToUInt16("00010000", 2);
                    }
                }
                else if (ExportNodeParam["GPP2_TFSA_L_or_GPIO_INTFL_TFSA_R"] == "As Output")
                {
                    // Output mode here also leaves GPIOIEN bit 4 unchanged and reads the
                    // initial-level key only in this branch.
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= Convert.ToUInt16("00010000", 2);
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & ~(Convert.ToUInt16("00000010", 2)));
                    if (ExportNodeParam["GPP2_TFSA_L_or_GPIO_INTFL_TFSA_R_Initialize_Output"] == "HIGH")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= Convert.ToUInt16("00010000", 2);
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & ~(Convert.ToUInt16("00010000", 2)));
                    }
                }
                else
                {
                    // Any unmatched value sets I2SCFG bit 1, the data-pin choice for this pin, and
                    // leaves the GPIO bits alone.
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= Convert.ToUInt16("00000010", 2);
                }

                //Setup if Node GPP3_TFSB_L/GPIO_INTFR_TFSB_R pin is Unused/INTFR_L/INTFR_R/I2S_DATA2 as input/output
                if (ExportNodeParam["GPP3_TFSB_L_or_GPIO_INTFR_TFSB_R"] == "Unused")
                {
                    // This pin uses bit 5 (32) in the GPIO registers, bit 4 (16) in I2SCFG and
                    // also bit 0 of PDMCTL, giving five modes instead of four. Each of the first
                    // four branches clears PDMCTL bit 0.
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & ~(Convert.ToUInt16("00100000", 2)));
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & ~(Convert.ToUInt16("00100000", 2)));
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & ~(Convert.ToUInt16("00010000", 2)));
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & ~(Convert.ToUInt16("00000001", 2)));
                }
                else if (ExportNodeParam["GPP3_TFSB_L_or_GPIO_INTFR_TFSB_R"] == "As INTRSM_L/INTRSM_R")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= Convert.ToUInt16("00100000", 2);
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & ~(Convert.ToUInt16("00100000", 2)));
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & ~(Convert.ToUInt16("00010000", 2)));
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & ~(Convert.ToUInt16("00000001", 2)));
                    if (ExportNodeParam["GPP3_TFSB_L_or_GPIO_INTFR_TFSB_R_Interrupt_Enable"] == "Enabled")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= Convert.ToUInt16("00100000", 2);
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & ~(Convert.ToUInt16("00100000", 2)));
                    }
                    if (ExportNodeParam["GPP3_TFSB_L_or_GPIO_INTFR_TFSB_R_Interrupt_Polarity"] == "Active Low")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & ~(Convert.ToUInt16("00100000", 2)));
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= Convert.ToUInt16("00100000", 2);
                    }
                }
                else if (ExportNodeParam["GPP3_TFSB_L_or_GPIO_INTFR_TFSB_R"] == "As Output")
                {
                    // As for the other pins, output mode leaves GPIOIEN bit 5 unchanged.
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= Convert.ToUInt16("00100000", 2);
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & ~(Convert.ToUInt16("00010000", 2)));
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & ~(Convert.ToUInt16("00000001", 2)));
                    if (ExportNodeParam["GPP3_TFSB_L_or_GPIO_INTFR_TFSB_R_Initialize_Output"] == "HIGH")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= Convert.ToUInt16("00100000", 2);
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & ~(Convert.ToUInt16("00100000", 2)));
                    }
                }
                else if (ExportNodeParam["GPP3_TFSB_L_or_GPIO_INTFR_TFSB_R"] == "Set as L channel for dual channel PDM mic dataflow")
                {
                    // For the PDM left-channel choice, I2SCFG bit 4 is set and PDMCTL bit 0
                    // cleared, while the GPIO enable bits for this pin are left as they were.
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= Convert.ToUInt16("00010000", 2);
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & ~(Convert.ToUInt16("00000001", 2)));
                }
                else
                {
                    // Any remaining value sets PDMCTL bit 0 without clearing I2SCFG bit 4, so that
                    // bit keeps whatever the fresh object held.
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= Convert.ToUInt16("00000001", 2);
                }

                //Setup if Node GPP4_TSCLKA_L/GPIO_INTRSP_TSCLKA_R pin is Unused/INTRSP_L/INTRSP_R/I2S_DATA3/Port_B_OUT/PDM_CLK as input/output
                if (ExportNodeParam["GPP4_TSCLKA_L_or_GPIO_INTRSP_TSCLKA_R"] == "Unused")
                {
                    // This pin uses bit 6 (64) in the GPIO registers, bit 5 (32) in I2SCFG and bit
                    // 2 (4) in PDMCTL, following the same five-way pattern as the previous pin.
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & ~(Convert.ToUInt16("01000000", 2)));
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & ~(Convert.ToUInt16("01000000", 2)));
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & ~(Convert.ToUInt16("00100000", 2)));
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & ~(Convert.ToUInt16("00000100", 2)));
                }
                else if (ExportNodeParam["GPP4_TSCLKA_L_or_GPIO_INTRSP_TSCLKA_R"] == "As INTRSM_L/INTRSM_R")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= Convert.ToUInt16("01000000", 2);
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & ~(Convert.ToUInt16("01000000", 2)));
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & ~(Convert.ToUInt16("00100000", 2)));
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & ~(Convert.ToUInt16("00000100", 2)));
                    if (ExportNodeParam["GPP4_TSCLKA_L_or_GPIO_INTRSP_TSCLKA_R_Interrupt_Enable"] == "Enabled")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= Convert.ToUInt16("01000000", 2);
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & ~(Convert.ToUInt16("01000000", 2)));
                    }
                    if (ExportNodeParam["GPP4_TSCLKA_L_or_GPIO_INTRSP_TSCLKA_R_Interrupt_Polarity"] == "Active Low")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & ~(Convert.ToUInt16("01000000", 2)));
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= Convert.ToUInt16("01000000", 2);
                    }
                }
                else if (ExportNodeParam["GPP4_TSCLKA_L_or_GPIO_INTRSP_TSCLKA_R"] == "As Output")
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= Convert.ToUInt16("01000000", 2);
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & ~(Convert.ToUInt16("00100000", 2)));
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & ~(Convert.ToUInt16("00000100", 2)));
                    if (ExportNodeParam["GPP4_TSCLKA_L_or_GPIO_INTRSP_TSCLKA_R_Initialize_Output"] == "HIGH")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= Convert.ToUInt16("01000000", 2);
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & ~(Convert.ToUInt16("01000000", 2)));
                    }
                }
                else if (ExportNodeParam["GPP4_TSCLKA_L_or_GPIO_INTRSP_TSCLKA_R"] == "Set as Port B data output for TDM mode")
                {
                    // Port B data output sets I2SCFG bit 5 and clears PDMCTL bit 2; the GPIO
                    // enable bits for this pin are not changed.
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= Convert.ToUInt16("00100000", 2);
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & ~(Convert.ToUInt16("00000100", 2)));
                }
                else
                {
                    // Any other value, such as the PDM clock choice or unlisted text, sets PDMCTL
                    // bit 2. These PDMCTL bits survive only for part numbers not covered by the
                    // whole-register assignment further down.
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= Convert.ToUInt16("00000100", 2);
                }

                //Setup Pin I/O Registers if the Node is Main Node
               if (ExportNodeParam["MRST_TEST_OUT_HIZ_Control"] == "HIGH")
                {
                    // PINCFG bit 0 is set for "HIGH" and cleared for anything else, and this step
                    // runs for every part number.
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG |= Convert.ToUInt16("00000001", 2);
                }
                else
                {
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG & ~(Convert.ToUInt16("00000001", 2)));
                }
                // The MIC clock key is read only for the AD2410WBCPZ part, so other parts may omit
                // it without an exception. For them, bit 3 (8) of PINCFG is left untouched.
                if (sMainNodePartName == "AD2410WBCPZ")
                {
                    if (ExportNodeParam["MIC_CLK_CTL_Enable"] == "HIGH")
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG |= Convert.ToUInt16("00001000", 2);
                    }
                    else
                    {
                        nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG & ~(Convert.ToUInt16("00001000", 2)));
                    }
                }

                //Setup if Discovery interrupt should be enabled 
                if (ExportNodeParam["MSTR_DISVDONE_HOSTINT_Discovery"] == "Enabled")
                {
                    // INTMSK0 bits 0 through 6 are each set for "Enabled" on their own key and
                    // cleared for any other text, starting here with bit 0 (1). Each of these
                    // seven keys is read unconditionally, so all must be present.
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= Convert.ToUInt16("00000001", 2);
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & ~(Convert.ToUInt16("00000001", 2)));
                }

                //Setup if Slave Sync interrupt should be enabled
                if (ExportNodeParam["MSTR_SLVNSYNCDET_HOSTINT_Sync"] == "Enabled")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= Convert.ToUInt16("00000010", 2);
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & ~(Convert.ToUInt16("00000010", 2)));
                }

                //Setup if Undervoltage interrupt should be enabled 
                if (ExportNodeParam["MSTR_UNDERVOLTAGE-DET_HOSTINT_Undervoltage"] == "Enabled")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= Convert.ToUInt16("00000100", 2);
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & ~(Convert.ToUInt16("00000100", 2)));
                }

                //Setup if Short Circuit interrupt should be enabled
                if (ExportNodeParam["MSTR_SHORT_SOFTERR_HOSTINT_Short-Circuit"] == "Enabled")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= Convert.ToUInt16("00001000", 2);
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & ~(Convert.ToUInt16("00001000", 2)));
                }

                //Setup if Controlbus interrupt should be enabled
                if (ExportNodeParam["MSTR_CBHOSTINT_Controlbus_Zero"] == "Enabled")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= Convert.ToUInt16("00010000", 2);
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & ~(Convert.ToUInt16("00010000", 2)));
                }

                //Setup if Standby interrupt should be enabled 
                if (ExportNodeParam["MSTR_STANDBYINT_Standby"] == "Enabled")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= Convert.ToUInt16("00100000", 2);
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & ~(Convert.ToUInt16("00100000", 2)));
                }

                //Setup if Controlbus Error interrupt should be enabled
                if (ExportNodeParam["MSTR_CBERR_HOSTINT_Controlbus"] == "Enabled")
                {
                    // Bit 6 (64) is the last INTMSK0 bit written, and bit 7 is not touched here.
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= Convert.ToUInt16("01000000", 2);
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & ~(Convert.ToUInt16("01000000", 2)));
                }

                //Setup if Main Node Open Wire/Parity-1 interrupt should be enabled 
                if (ExportNodeParam["MSTR_OWFOUND_PFOWF_HOSTINT_Open_Wire/Parity-1"] == "Enabled")
                {
                    // INTMSK1 is written only in bits 3 through 6 here; bits 0-2 and 7 keep the
                    // fresh object's values.
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= Convert.ToUInt16("00001000", 2);
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & ~(Convert.ToUInt16("00001000", 2)));
                }

                //Setup if Main Node Frame Error interrupt should be enabled 
                if (ExportNodeParam["MSTR_XCVRERR_HOSTINT_Framing_Error"] == "Enabled")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= Convert.ToUInt16("00010000", 2);
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & ~(Convert.ToUInt16("00010000", 2)));
                }

                //Setup if Main Node Frame Error interrupt should be enabled 
                if (ExportNodeParam["MSTR_XCVRERR_HOSTINT_Framing_Error"] == "Enabled")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= Convert.ToUInt16("00100000", 2);
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & ~(Convert.ToUInt16("00100000", 2)));
                }

                //Setup if Main Node CRC Error interrupt should be enabled 
                if (ExportNodeParam["MSTR_PWRERR_CRCERR_HOSTINT_CRC_Error"] == "Enabled")
                {
                    // Bit 6 (64) of INTMSK1 is set or cleared by the CRC error key alone.
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= Convert.ToUInt16("01000000", 2);
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & ~(Convert.ToUInt16("01000000", 2)));
                }

                //Setup if Main Node Miss Detect interrupt should be enabled 
                if (ExportNodeParam["MSTR_MISSDET_HOSTINT_Missed_Sync"] == "Enabled")
                {
                    // INTMSK2 bits 0-3 come next. Bit 1 (2) is written before bit 0 (1), which
                    // changes nothing because each step touches only its own bit.
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 |= Convert.ToUInt16("00000010", 2);
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 & ~(Convert.ToUInt16("00000010", 2)));
                }

                //Setup if Space Detect interrupt should be enabled
                if (ExportNodeParam["MSTR_SPACEDET_HOSTINT_Mark/Space_Frame"] == "Enabled")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 |= Convert.ToUInt16("00000001", 2);
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 & ~(Convert.ToUInt16("00000001", 2)));
                }

                //Setup if Multiple Sync interrupt should be enabled
                if (ExportNodeParam["MSTR_MULTSYNC_HOSTINT_Multiple_Sync"] == "Enabled")
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 |= Convert.ToUInt16("00000100", 2);
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 & ~(Convert.ToUInt16("00000100", 2)));
                }

                //Setup if 1st/2nd Downstream fault detect interrupt should be enabled 
                if (ExportNodeParam["MSTR_DNFAUL_1STDNFAULT_HOSTINT_Dnstream_Fault"] == "Enabled")
                {
                    // Bit 3 (8) is the highest INTMSK2 bit written here.
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 |= Convert.ToUInt16("00001000", 2);
                }
                else
                {
                    nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 & ~(Convert.ToUInt16("00001000", 2)));
                }

                //Setup Switch Control Register
                nNode.oProperties.nCTLRegister.nREG_A2B_SWCTL = (ushort)Convert.ToUInt16((ExportNodeParam["SWCNTL_Port_Control"]).Substring(2), 16);

                //Setup TDM master and slave Port Control Register
                if (sMainNodePartName == "AD2410WBCPZ" || sMainNodePartName == "AD2410LKC3Z" || sMainNodePartName == "AD2410LKCPZ")
                {
                    // For these three part numbers, PDMCTL is replaced whole by the parsed TDM
                    // port word. This discards bits 0 and 2 chosen by the GPP3 and GPP4 sections
                    // unless the exported word carries them, while other parts keep those bits.
                    // Example: "0x05" becomes 5, which sets bits 0 and 2. SWCTL, just before, was
                    // likewise stored whole from its hex string.
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)Convert.ToUInt16((ExportNodeParam["TDM_PortA_B_Control"]).Substring(2), 16);
                }

                //Setup BIST Control Register
                nNode.oProperties.nPRBSRegister.nREG_A2B_TESTMODE = (ushort)Convert.ToUInt16((ExportNodeParam["BIST_Control"]).Substring(2), 16);

                //Setup BEC Control Register
                nNode.oProperties.nINTRegister.nREG_A2B_BECCTL = (ushort)Convert.ToUInt16((ExportNodeParam["BEC_Control"]).Substring(2), 16);

                //Setup Error Management Register
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_ERRMGMT = (ushort)Convert.ToUInt16((ExportNodeParam["I2C_I2S_Error_Management_Control"]).Substring(2), 16);

                //Setup I2S Mailbox Control Register
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STEST = (ushort)Convert.ToUInt16((ExportNodeParam["I2S_TX_Mailbox_Data"]).Substring(2), 16);

                //Setup General Error Register
                nNode.oProperties.nINTRegister.nREG_A2B_GENERR = (ushort)Convert.ToUInt16((ExportNodeParam["Microcontroller_Error_Count"]).Substring(2), 16);

                //Setup GPIO Platform nRaise Register
                nNode.oProperties.nINTRegister.nREG_A2B_RAISE = (ushort)Convert.ToUInt16((ExportNodeParam["General_Purpose_Datapath_Raise_Register"]).Substring(2), 16);
                

            }
            catch
            {
                // The catch takes every exception type, reports one fixed message through
                // MessageBox.Show together with sdkEvents, and does not rethrow, so the caller
                // receives no exception. The whole-register assignments after PDMCTL (TESTMODE,
                // BECCTL, ERRMGMT, I2STEST, GENERR, RAISE) are the last steps, so a failure
                // anywhere earlier leaves all of them at their initial values.
                MessageBox.Show("Error Updating Main Node from AD_CONFIG Dictionary.", "Main Node Update Failure", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, sdkEvents);
            }
            // 1 is returned both after a complete update and after a caught failure, so the return
            // value carries no success information.
            return 1;
        }

    }
}
