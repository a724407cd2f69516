/*
 * Turns a node's register address/value pairs into the pin-assignment choices shown by the general
 * view model. Setting AssignInfo starts the flow. Parts in the AD242x or AD232x transceiver lists
 * get PopulateAD242xAssign alone. Other parts get PopulateAD243xAssign and then
 * ReadRegisterAssignments, which runs the helper readers in a fixed order. Each reader looks up a
 * register by address in the list and extracts bit fields into combo-box strings, counts and check
 * flags.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.Transceivers.A2BTransceivers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace A2bControls.Transceiver.BaseViewModels.GeneralView
{
    public partial class BaseGenViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Fills the eight IO pin combos from PinAssignStatic entries 0 to 7, so that array must
        /// hold at least eight entries. Only IO0 gets a new ObservableCollection built from its
        /// options.
        /// </summary>
        private void FillAD242xIOCombos()
        {
            ad242xIO0Cmb = new ObservableCollection<string>(PinAssignStatic[0].Options);
            ad242xIO1Cmb = PinAssignStatic[1].Options;
            ad242xIO2Cmb = PinAssignStatic[2].Options;
            ad242xIO3Cmb = PinAssignStatic[3].Options;
            ad242xIO4Cmb = PinAssignStatic[4].Options;
            ad242xIO5Cmb = PinAssignStatic[5].Options;
            ad242xIO6Cmb = PinAssignStatic[6].Options;
            ad242xIO7Cmb = PinAssignStatic[7].Options;
        }

        /// <summary>
        /// The setter stores the value before calling UpdateAssignments, because the I2C and SPI
        /// readers read AssignInfo during that call. A null value is stored but triggers no
        /// refresh.
        /// </summary>
        public AssignTabInfo AssignInfo
        {
            get
            {
                return _AssignInfo;
            }
            set
            {
                _AssignInfo = value;
                if (_AssignInfo != null)
                {
                    UpdateAssignments();
                }
            }
        }

        private void UpdateAssignments()
        {
            bool isAD2425 = false;
            // AD242x and AD232x parts return after populating their assignments and skip every
            // register read below.
            if (ad242xTrxList.Contains(NodeProp.Policy.ePartNum) || ad232xTrxList.Contains(NodeProp.Policy.ePartNum))
            {
                PopulateAD242xAssign();
                return;
            }
            if (NodeProp.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425 || NodeProp.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425)
            {
                isAD2425 = true;
            }
            else
                isAD2425 = false;
            // The AD243x options must be populated before the registers are read, because
            // ReadRegisterAssignments indexes cmbgpioon.
            PopulateAD243xAssign(isAD2425);

            ReadRegisterAssignments(NodeProp.RegValue, isAD2425);
            // For isAD2425, the gpioon combo and its selection are replaced here after
            // ReadRegisterAssignments, so the selection computed from register 28 there is
            // overwritten.
            if (isAD2425)
            {
                gpioon_cmbbox = sItemgpioon2430_38;
                cmbgpioon = SWqWO4AC6F;
                Clk1Content = "CLK0 (GPIO3/4/5)";
                Clk2Content = "CLK1 (GPIO1/2/5)";
                RrstrbContent = "RRSTRB (GPIO8)";
                PdmclkContent = "PDMCLK (GPIO1/2/14)";
            }
        }

        private void ReadRegisterAssignments(List<RegAddrValPair> list, bool isAD2425)
        {
            int num1, num4;
            if (!isAD2425)
            {
                // Bit 5 of register 82 sets the SS-on-SIO2 check. For example, 0x20 gives 1, which
                // checks it.
                int num2 = list.FirstOrDefault(x => x.RegAddr == 82).RegVal >> 5 & 1;
                chkSSonSIO2 = (num2 == 1);
            }
            ReadGpio7Assignment(list, isAD2425);
            ReadI2cAssignments();
            if (isAD2425)
            {
                ReadPwmAndPdmClk(list);
            }
            ReadTxPins(list);
            ReadRxAndPdmPins(list);
            if (!isAD2425)
            {
                ReadSpiAssignments(list);
            }
            // The helpers run in this order, and the gpioon selection is made last from bits 6 and
            // 7 of register 28.
            UpdateSpiComboBoxes(list, isAD2425);
            if (!isAD2425)
            {
                num1 = list.FirstOrDefault(x => x.RegAddr == 28).RegVal >> 6 & 3;//0x1C
                if (num1 <= 3)
                {
                    // The two-bit field maps 0 and 1 to index 0, 2 to index 1 and 3 to index 2.
                    // For example, 0xC0 gives 3, which selects cmbgpioon[2].
                    gpioon_cmbbox = ((num1 == 0) ? cmbgpioon[0] : cmbgpioon[num1 - 1]);
                }
                else
                {
                    gpioon_cmbbox = cmbgpioon[0];
                }
            }
            else
            {
                num4 = list.FirstOrDefault(x => x.RegAddr == 28).RegVal >> 6 & 3;
                // On this path, a field of 0 selects index 0 and any other value selects index 1.
                gpioon_cmbbox = ((num4 == 0) ? cmbgpioon[0] : cmbgpioon[1]);
            }
        }

        private void ReadSpiAssignments(List<RegAddrValPair> list)
        {
            // When the low two bits of register 20 are 0 or 1, MOSI, MISO and SCK all get the same
            // string, chosen by bit 0.
            if ((list.FirstOrDefault(x => x.RegAddr == 20).RegVal & 3) < 2)
            {// 0x14
                string mOSI_cmbbox = MISO_cmbbox = SCK_cmbbox = (((list.FirstOrDefault(x => x.RegAddr == 20).RegVal & 1) != 0) ? "GPIO1/3/14" : "GPIO2/4");  
                MOSI_cmbbox = mOSI_cmbbox;
                return;
            }
            // The AssignInfo rows are written first, but each if/else below assigns all three
            // again from bits 0, 1 and 2 of register 29.
            MOSI_cmbbox = AssignInfo.mosi_row;
            MISO_cmbbox = AssignInfo.miso_row;
            SCK_cmbbox = AssignInfo.sck_row;
            if ((list.FirstOrDefault(x => x.RegAddr == 29).RegVal & 1) == 1)
            {//0x1D
                MISO_cmbbox = "GPIO2/4/8";
            }
            else
            {
                MISO_cmbbox = "N/C";
            }
            if ((list.FirstOrDefault(x => x.RegAddr == 29).RegVal >> 1 & 1) == 1)
            {
                MOSI_cmbbox = "GPIO2/4/15";
            }
            else
            {
                MOSI_cmbbox = "N/C";
            }
            if ((list.FirstOrDefault(x => x.RegAddr == 29).RegVal >> 2 & 1) == 1)
            {
                SCK_cmbbox = "GPIO3/5/7";
            }
            else
            {
                SCK_cmbbox = "N/C";
            }
        }

        private void ReadI2cAssignments()
        {
            SDA_cmbbox = AssignInfo.sda_row;
            SCL_cmbbox = AssignInfo.scl_row;
        }

        private void ReadGpio7Assignment(List<RegAddrValPair> list, bool isAD2425)
        {
            if (!isAD2425)
            {
                // The block runs only when register 86 is in the list, yet the level itself comes
                // from bit 4 of register 82.
                if (list.Any(x => x.RegAddr == 86))
                {//0x56
                    // The masked bit is 0 or 1, so the result is HIGH or LOW.
                    if ((list.FirstOrDefault(x => x.RegAddr == 82).RegVal >> 4 & 1) == 1)
                    {
                        GPIO7assign_cmbbox = "GPIO7 HIGH";
                    }
                    else if ((list.FirstOrDefault(x => x.RegAddr == 82).RegVal >> 4 & 1) == 0)
                    {
                        GPIO7assign_cmbbox = "GPIO7 LOW";
                    }
                    else
                    {
                        GPIO7assign_cmbbox = "N/C";
                    }
                }
            }
            else
            {
                GPIO7assign_cmbbox = "N/C";
            }
        }

        private void ReadRxAndPdmPins(List<RegAddrValPair> list)
        {
            if (list.Any(x => x.RegAddr == 95))
            {//0x5F
                // Bits 4 to 6 of register 95 give 0 to 7, and values above 4 are shown as two RX
                // pins. For example, 0x70 gives 7, so the count is 2 and interleave is checked.
                if ((list.FirstOrDefault(x => x.RegAddr == 95).RegVal & 0x70) >> 4 > 4)
                {
                    CntRxPin = 2u;
                }
                else
                {
                    CntRxPin = ((uint)(((list.FirstOrDefault(x => x.RegAddr == 95).RegVal & 0x70) >> 4)));
                }
                RX2PINTL_chkRxInterleave = (((list.FirstOrDefault(x => x.RegAddr == 95).RegVal & 0x70) >> 4) == 7);
                // This adds bit 0 and bit 2 of register 97, giving 0 to 2 PDM pins. For example,
                // 0x05 gives 2 and 0x04 gives 1.
                int num = (list.FirstOrDefault(x => x.RegAddr == 97).RegVal & 1) + ((list.FirstOrDefault(x => x.RegAddr == 97).RegVal & 4) >> 2); //0x61
                // Only with exactly one PDM pin are pdm0 and pdm1 read from bits 0 and 2 of
                // register 94.
                if (num == 1)
                {
                    pdm0 = ((list.FirstOrDefault(x => x.RegAddr == 94).RegVal & 1) == 1);//0x5E
                    pdm1 = ((list.FirstOrDefault(x => x.RegAddr == 94).RegVal & 4) >> 2 == 1);
                }
                CntPdmPin = ((uint)num);
            }
        }

        private void ReadTxPins(List<RegAddrValPair> list)
        {
            if (list.Any(x => x.RegAddr == 93))
            {//0x5D
                // This uses the low three bits of register 93, with the same mapping as RX. For
                // example, 0x07 gives a count of 2 with interleave, and 0x03 gives a count of 3.
                if ((list.FirstOrDefault(x => x.RegAddr == 93).RegVal & 7) > 4)
                {
                    CntTxPin = 2u;
                }
                else
                {
                    CntTxPin = ((uint)(list.FirstOrDefault(x => x.RegAddr == 93).RegVal & 7));
                }
                TX2PINTL_chkTxInterleave = (list.FirstOrDefault(x => x.RegAddr == 93).RegVal & 7) == 7;
            }
        }

        private void ReadPwmAndPdmClk(List<RegAddrValPair> list)
        {
            // Register 82 is reused with a different meaning here: bit 3 enables PWM channel 0,
            // bit 2 enables channel 3, and bit 4 enables PDMCLK.
            EnChkpwmch0 = ((list.FirstOrDefault(x => x.RegAddr == 82).RegVal >> 3 & 1) == 1);
            EnChkpwmch3 = ((list.FirstOrDefault(x => x.RegAddr == 82).RegVal >> 2 & 1) == 1);
            EnChkpdmclk = ((list.FirstOrDefault(x => x.RegAddr == 82).RegVal >> 4 & 1) == 1);
        }
    }
}
