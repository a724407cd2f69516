/*
 * Maps bits of the values read for registers 69 and 71 onto the ADR1 and ADR2 combo box
 * selections, and keeps the SPI and SIO combo boxes in step through two event handlers.
 * UpdateSpiComboBoxes picks ADR1 from register 69 and ADR2 from register 71, letting a stored
 * AssignInfo row win in some cases and, for a non-master, also reading the current MISO, MOSI and
 * SCK selections that updateSlaveSelComboxes sets. The two public handlers detach themselves from
 * their own event while they run, so that if their work raises that event they are not re-entered.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using A2BControlUtility;

using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.Transceivers.A2BTransceivers;
namespace A2bControls.Transceiver.BaseViewModels.GeneralView
{
    public partial class BaseGenViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// this method is use to update spi combo boxes
        /// </summary>
        /// <param name="registerValueList"></param>
        /// <param name="isMaster"></param>
        private void UpdateSpiComboBoxes(List<RegAddrValPair> registerValueList, bool isMaster)
        {
            // ADR1 is only touched when register 69 is in the list; otherwise it keeps its current
            // value.
            if (registerValueList.Any(h => h.RegAddr == 69))
            {
                // For a master the tests run in order and the first match wins: a stored 0x28 row,
                // then bit 7, bit 0, bit 4, else 0x1F. For RegVal 0x91, bits 7, 4 and 0 are all
                // set, so bit 7 wins and ADR1 becomes 0x20.
                if (isMaster)
                {
                    if (AssignInfo.adr1_row == "0x28")
                    {
                        ADR1_cmbbox = AssignInfo.adr1_row;
                    }
                    else
                    if (((registerValueList.FirstOrDefault(b => b.RegAddr == 69).RegVal >> 7) & 1) == 1)
                    {
                        ADR1_cmbbox = "0x20";
                    }
                    else
                    if ((registerValueList.FirstOrDefault(b => b.RegAddr == 69).RegVal & 1) == 1)
                    {
                        ADR1_cmbbox = "0x26";
                    }
                    else
                    if (((registerValueList.FirstOrDefault(b => b.RegAddr == 69).RegVal >> 4) & 1) == 1)
                    {
                        ADR1_cmbbox = "0x22";
                    }
                    else
                    {
                        ADR1_cmbbox = "0x1F";
                    }
                }
                else
                {
                    // When all three SPI boxes are 0x26, bit 4 is checked first and gives 0x28.
                    // Here the stored 0x28 row is only a fallback after bits 7 and 3, unlike the
                    // master branch, where it is checked first.
                    if (MISO_cmbbox == "0x26" && MOSI_cmbbox == "0x26" && SCK_cmbbox == "0x26")
                    {
                        if (((registerValueList.FirstOrDefault(b => b.RegAddr == 69).RegVal >> 4) & 1) == 1)
                        {
                            ADR1_cmbbox = "0x28";
                        }
                        else
                        if (((registerValueList.FirstOrDefault(b => b.RegAddr == 69).RegVal >> 7) & 1) == 1)
                        {
                            ADR1_cmbbox = "0x20";
                        }
                        else
                        if (((registerValueList.FirstOrDefault(b => b.RegAddr == 69).RegVal >> 3) & 1) == 1)
                        {
                            ADR1_cmbbox = "0x27";
                        }
                        else
                        if (AssignInfo.adr1_row == "0x28")
                        {
                            ADR1_cmbbox = AssignInfo.adr1_row;
                        }
                        else
                        {
                            ADR1_cmbbox = "0x1F";
                        }
                    }
                    else
                    {
                        // Without the shared 0x26 setting, bit 4 is not examined here, so only bit
                        // 7, bit 3 or the stored row decide ADR1.
                        if (((registerValueList.FirstOrDefault(b => b.RegAddr == 69).RegVal >> 7) & 1) == 1)
                        {
                            ADR1_cmbbox = "0x20";
                        }
                        else
                         if (((registerValueList.FirstOrDefault(b => b.RegAddr == 69).RegVal >> 3) & 1) == 1)
                        {
                            ADR1_cmbbox = "0x27";
                        }
                        else
                        if (AssignInfo.adr1_row == "0x28")
                        {
                            ADR1_cmbbox = AssignInfo.adr1_row;
                        }
                        else
                        {
                            ADR1_cmbbox = "0x1F";
                        }
                    }
                    // RegVal >> 4 is zero only when bits 4 and up are all clear, that is, when
                    // RegVal is below 0x10. With all SPI boxes at 0x26 this overrides the choice
                    // made above. For RegVal 0x08, the branch above picked 0x27 from bit 3, but
                    // here ADR1 becomes 0x28.
                    if ((registerValueList.FirstOrDefault(b => b.RegAddr == 69).RegVal >> 4) == 0)
                    {
                        if (MISO_cmbbox == "0x26" && MOSI_cmbbox == "0x26" && SCK_cmbbox == "0x26")
                        {
                            ADR1_cmbbox = "0x28";
                            // Writes 0x10 into the list entry itself, so the caller's list now has
                            // bit 4 set, which matches what the bit 4 test above maps to 0x28.
                            registerValueList.FirstOrDefault(a => a.RegAddr == 69).RegVal = 0x10;
                        }
                    }
                }
            }
            // ADR2 is decided from register 71 independently of the ADR1 result. Each return below
            // just ends the method, since nothing follows this block.
            if (registerValueList.Any(a => a.RegAddr == 71))
            {
                if (isMaster)
                {
                    // Master order: a stored 0x30 row, then bit 7 to 0x41, bit 1 to 0x4E, else
                    // 0x1F.
                    if (AssignInfo.adr2_row == "0x30")
                    {
                        ADR2_cmbbox = AssignInfo.adr2_row;
                        return;
                    }
                    else
                    if (((registerValueList.FirstOrDefault(a => a.RegAddr == 71).RegVal >> 7) & 1) == 1)
                    {
                        ADR2_cmbbox = "0x41";
                        return;
                    }
                    else
                    if (((registerValueList.FirstOrDefault(a => a.RegAddr == 71).RegVal >> 1) & 1) == 1)
                    {
                        ADR2_cmbbox = "0x4E";
                        return;
                    }
                    else
                    {
                        ADR2_cmbbox = "0x1F";
                        return;
                    }
                }

                else
                {
                    // A non-master also keeps a stored 0x28 row and tests bit 6 before bit 7, so
                    // RegVal 0xC0 gives 0x3D rather than 0x41.
                    if (AssignInfo.adr2_row == "0x30" || AssignInfo.adr2_row == "0x28")
                    {
                        ADR2_cmbbox = AssignInfo.adr2_row;
                        return;
                    }
                    else
                    if (((registerValueList.FirstOrDefault(a => a.RegAddr == 71).RegVal >> 6) & 1) == 1)
                    {
                        ADR2_cmbbox = "0x3D";
                        return;
                    }
                    else
                    if (((registerValueList.FirstOrDefault(a => a.RegAddr == 71).RegVal >> 7) & 1) == 1)
                    {
                        ADR2_cmbbox = "0x41";
                        return;
                    }
                    else
                    {
                        ADR2_cmbbox = "0x1F";
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// event handler for SIO combo box
        /// </summary>
        public void updateSIOComboxes()
        {
            // Detaching first means that if UpdateNodConfigBasedOnRxPinVal raises
            // UpdateSIOComboBox, this handler does not run again inside itself. Reattaching
            // afterwards restores it, or adds it if it was not attached.
            UpdateSIOComboBox -= updateSIOComboxes;
            UpdateNodConfigBasedOnRxPinVal();
            UpdateSIOComboBox += updateSIOComboxes;
        }
        /// <summary>
        /// event handler for SPI combo box
        /// </summary>
        /// <param name="SpiMode"></param>
        public void updateSlaveSelComboxes(string SpiMode)
        {
            // Detached for the same reason while the three setters run. Passing 0x26 makes the
            // non-master ADR1 logic in UpdateSpiComboBoxes take its all-0x26 branch.
            UpdateSlaveSel -= updateSlaveSelComboxes;
            MOSI_cmbbox = SCK_cmbbox = SpiMode;
            MISO_cmbbox = SpiMode;
            UpdateSlaveSel += updateSlaveSelComboxes;
        }
    }
}
