/*
 * Works out which function each serial pin SIO0 to SIO4 shows, and which enable and check flags
 * are set, from the counts of receive, transmit and PDM pins. The work happens in two passes in a
 * fixed order. The receive pass picks a layout from CntRxPin and CntPdmPin and fills in the pin
 * labels and the Rx checkboxes. The transmit pass then reads those labels and keeps some or
 * replaces them according to CntTxPin, and sets the Tx checkboxes. The AD2430Prsnt flag picks
 * between two variants of most layouts, and the last step sets EnblSS1onSIO2 from the final SIO2
 * label.
 */
using System.ComponentModel;

namespace A2bControls.Transceiver.BaseViewModels.GeneralView
{
    public partial class BaseGenViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Only counts 0 to 4 for CntRxPin and CntTxPin, and 0 to 2 for CntPdmPin, match a branch.
        /// Any other value leaves that part of the state as it was before the call. In the AD2430
        /// variant, the Enpdmclk, Enpwmch0 and Enpwmch3 flags follow whether SIO2, SIO4 and SIO3
        /// are still free for a PDM clock or a PWM output.
        /// </summary>
        private void UpdateNodConfigBasedOnRxPinVal()
        {
            // With no receive pins, all four Rx checkboxes are cleared whatever the PDM count is.
            // SIO3 and SIO4 are not assigned in this branch, so their labels come only from the
            // transmit pass.
            if (CntRxPin == 0)
            {
                Rx0En_chkBox = false;
                Rx1En_chkBox = false;
                chkRx2 = false;
                chkRx3 = false;

                // With no PDM pins, SIO0 and SIO1 have nothing to carry, so both go to Power Save
                // Mode.
                if (CntPdmPin == 0)
                {
                    SIO0assign_cmbbox = "SIO0 - Power Save Mode";
                    SIO1assign_cmbbox = "SIO1 - Power Save Mode";
                    // SIO2 is the one free pin here. Without the AD2430 it can carry the secondary
                    // superframe sync if chkSSonSIO2 is set. With the AD2430 it can carry the PDM
                    // clock if EnChkpdmclk is set, and Enpdmclk stays true because the pin is
                    // free.
                    if (!AD2430Prsnt)
                    {
                        SIO2assign_cmbbox = (chkSSonSIO2) ? "SIO2 - Secondary Superframe Sync" : "SIO2 - Power Save Mode";
                    }
                    else
                    {
                        SIO2assign_cmbbox = (EnChkpdmclk) ? "SIO2 - PDM Clock Output" : "SIO2 - Power Save Mode";
                        Enpdmclk = true;
                    }
                }

                if (CntPdmPin == 1)
                {
                    // With one PDM pin, pdm0 and pdm1 choose which of SIO0 and SIO1 carries the
                    // PDM data, and the other pin sleeps. For example, pdm0 true and pdm1 false
                    // gives SIO0 PDM0 RDATA and SIO1 Power Save Mode.
                    SIO0assign_cmbbox = (pdm0 == true) ? "SIO0 - PDM0 RDATA" : "SIO0 - Power Save Mode";
                    SIO1assign_cmbbox = (pdm1 == true) ? "SIO1 - PDM1 RDATA" : "SIO1 - Power Save Mode";
                    if (!AD2430Prsnt)
                    {
                        SIO2assign_cmbbox = (chkSSonSIO2) ? "SIO2 - Secondary Superframe Sync" : "SIO2 - Power Save Mode";
                    }
                    else
                    {
                        SIO2assign_cmbbox = (EnChkpdmclk) ? "SIO2 - PDM Clock Output" : "SIO2 - Power Save Mode";
                        Enpdmclk = true;
                    }
                }

                // When CntTxPin is 4, the TX pass later replaces SIO1 and SIO2 itself; SIO0 keeps
                // the PDM0 data set here.
                if (CntPdmPin == 2)
                {
                    // Two PDM pins always take both SIO0 and SIO1, so the pdm0 and pdm1 flags are
                    // not read.
                    SIO0assign_cmbbox = "SIO0 - PDM0 RDATA";
                    SIO1assign_cmbbox = "SIO1 - PDM1 RDATA";
                    if (!AD2430Prsnt)
                    {
                        SIO2assign_cmbbox = (chkSSonSIO2) ? "SIO2 - Secondary Superframe Sync" : "SIO2 - Power Save Mode";
                    }
                    else
                    {
                        SIO2assign_cmbbox = (EnChkpdmclk) ? "SIO2 - PDM Clock Output" : "SIO2 - Power Save Mode";
                        Enpdmclk = true;
                    }
                }
            }
            else if (CntRxPin == 1)
            {
                if (CntPdmPin == 0)
                {
                    // With one receive pin and no PDM pins, the single receive line goes on SIO0
                    // and only Rx0 is enabled.
                    SIO0assign_cmbbox = "SIO0 - I2SRX Data Output";
                    SIO1assign_cmbbox = "SIO1 - Power Save Mode";
                    if (!AD2430Prsnt)
                    {
                        SIO2assign_cmbbox = (chkSSonSIO2) ? "SIO2 - Secondary Superframe Sync" : "SIO2 - Power Save Mode";
                        SIO3assign_cmbbox = "SIO3 - Power Save Mode";
                    }
                    else
                    {
                        SIO2assign_cmbbox = (EnChkpdmclk) ? "SIO2 - PDM Clock Output" : "SIO2 - Power Save Mode";
                        // In the AD2430 variant SIO3 is still free here, so it shows PWM Output
                        // when EnChkpwmch3 is set, and Enpwmch3 stays true.
                        SIO3assign_cmbbox = (EnChkpwmch3) ? "SIO3 - PWM Output" : "SIO3 - Power Save Mode";
                        Enpdmclk = true;
                        Enpwmch3 = true;
                    }
                    Rx0En_chkBox = true;
                    Rx1En_chkBox = false;
                    chkRx2 = false;
                    chkRx3 = false;
                }

                if (CntPdmPin == 1)
                {
                    // The pin not chosen for PDM carries the receive data instead of sleeping. For
                    // example, pdm0 false and pdm1 true gives SIO0 I2SRX Data Output and SIO1 PDM1
                    // RDATA.
                    SIO0assign_cmbbox = (pdm0 == true) ? "SIO0 - PDM0 RDATA" : "SIO0 - I2SRX Data Output";
                    SIO1assign_cmbbox = (pdm1 == true) ? "SIO1 - PDM1 RDATA" : "SIO1 - I2SRX Data Output";
                    if (!AD2430Prsnt)
                    {
                        SIO2assign_cmbbox = (chkSSonSIO2) ? "SIO2 - Secondary Superframe Sync" : "SIO2 - Power Save Mode";
                        SIO3assign_cmbbox = "SIO3 - Power Save Mode";
                    }
                    else
                    {
                        SIO2assign_cmbbox = (EnChkpdmclk) ? "SIO2 - PDM Clock Output" : "SIO2 - Power Save Mode";
                        SIO3assign_cmbbox = (EnChkpwmch3) ? "SIO3 - PWM Output" : "SIO3 - Power Save Mode";
                        Enpdmclk = true;
                        Enpwmch3 = true;
                    }
                    Rx0En_chkBox = true;
                    Rx1En_chkBox = false;
                    chkRx2 = false;
                    chkRx3 = false;
                }

                if (CntPdmPin == 2)
                {
                    SIO0assign_cmbbox = "SIO0 - PDM0 RDATA";
                    SIO1assign_cmbbox = "SIO1 - PDM1 RDATA";
                    if (!AD2430Prsnt)
                    {
                        // With both PDM pins in use, the receive line moves to SIO2.
                        SIO2assign_cmbbox = "SIO2 - I2SRX Data Output";
                        SIO3assign_cmbbox = "SIO3 - Power Save Mode";
                    }
                    else
                    {
                        // SIO2 now carries receive data, so the PDM clock check is cleared and its
                        // enable is turned off in this variant.
                        EnChkpdmclk=false; 
                        SIO2assign_cmbbox = "SIO2 - I2SRX Data Output";
                        SIO3assign_cmbbox = (EnChkpwmch3) ? "SIO3 - PWM Output" : "SIO3 - Power Save Mode";
                        Enpdmclk = false;
                        Enpwmch3 = true;
                    }
                    Rx0En_chkBox = true;
                    Rx1En_chkBox = false;
                    chkRx2 = false;
                    chkRx3 = false;
                }
            }
            else if (CntRxPin == 2)
            {
                if (CntPdmPin == 0)
                {
                    // Two receive pins and no PDM use SIO0 for data output and SIO1 for data
                    // input. From here on the receive pass also sets SIO4.
                    SIO0assign_cmbbox = "SIO0 - I2SRX Data Output";
                    SIO1assign_cmbbox = "SIO1 - I2SRX Data Input";
                    if (!AD2430Prsnt)
                    {
                        SIO2assign_cmbbox = (chkSSonSIO2) ? "SIO2 - Secondary Superframe Sync" : "SIO2 - Power Save Mode";
                        SIO3assign_cmbbox = "SIO3 - Power Save Mode";
                        SIO4assign_cmbbox = "SIO4 - Power Save Mode";
                    }
                    else
                    {
                        SIO2assign_cmbbox = (EnChkpdmclk) ? "SIO2 - PDM Clock Output" : "SIO2 - Power Save Mode";
                        SIO3assign_cmbbox = (EnChkpwmch3) ? "SIO3 - PWM Output" : "SIO3 - Power Save Mode";
                        // SIO4 is free in this layout, so the AD2430 variant can show a PWM output
                        // on it when EnChkpwmch0 is set.
                        SIO4assign_cmbbox = (EnChkpwmch0) ? "SIO4 - PWM Output" : "SIO4 - Power Save Mode";
                        Enpdmclk = true;
                        Enpwmch0 = true;
                        Enpwmch3 = true;
                    }
                    Rx0En_chkBox = true;
                    Rx1En_chkBox = true;
                    chkRx2 = false;
                    chkRx3 = false;
                }

                if (CntPdmPin == 1)
                {
                    SIO0assign_cmbbox = (pdm0 == true) ? "SIO0 - PDM0 RDATA" : "SIO0 - I2SRX Data Output";
                    SIO1assign_cmbbox = (pdm1 == true) ? "SIO1 - PDM1 RDATA" : "SIO1 - I2SRX Data Output";
                    if (!AD2430Prsnt)
                    {
                        // With one PDM pin taking SIO0 or SIO1, the data input line moves to SIO2,
                        // which takes the PDM clock option away from that pin.
                        SIO2assign_cmbbox = "SIO2 - I2SRX Data Input";
                        SIO3assign_cmbbox = "SIO3 - Power Save Mode";
                        SIO4assign_cmbbox = "SIO4 - Power Save Mode";
                    }
                    else
                    {
                        EnChkpdmclk=false;
                        SIO2assign_cmbbox = "SIO2 - I2SRX Data Input";
                        SIO3assign_cmbbox = (EnChkpwmch3) ? "SIO3 - PWM Output" : "SIO3 - Power Save Mode";
                        SIO4assign_cmbbox = (EnChkpwmch0) ? "SIO4 - PWM Output" : "SIO4 - Power Save Mode";
                        Enpdmclk = false;
                        Enpwmch0 = true;
                        Enpwmch3 = true;
                    }
                    Rx0En_chkBox = true;
                    Rx1En_chkBox = true;
                    chkRx2 = false;
                    chkRx3 = false;
                }

                if (CntPdmPin == 2)
                {
                    // With both PDM pins in use, the data output moves to SIO2 and the data input
                    // to SIO3.
                    SIO0assign_cmbbox = "SIO0 - PDM0 RDATA";
                    SIO1assign_cmbbox = "SIO1 - PDM1 RDATA";
                    if (!AD2430Prsnt)
                    {
                        SIO2assign_cmbbox = "SIO2 - I2SRX Data Output";
                        SIO3assign_cmbbox = "SIO3 - I2SRX Data Input";
                        SIO4assign_cmbbox = "SIO4 - Power Save Mode";
                    }
                    else
                    {
                        // SIO2 and SIO3 both carry receive data now, so their PDM clock and PWM
                        // checks are cleared. Only SIO4 is left for PWM.
                        EnChkpwmch3=false;
                        EnChkpdmclk=false;
                        SIO2assign_cmbbox = "SIO2 - I2SRX Data Output";
                        SIO3assign_cmbbox = "SIO3 - I2SRX Data Input";
                        SIO4assign_cmbbox = "SIO4 - Power Save Mode";
                        SIO4assign_cmbbox = (EnChkpwmch0) ? "SIO4 - PWM Output" : "SIO4 - Power Save Mode";
                        Enpdmclk = false;
                        Enpwmch3 = false;
                        Enpwmch0 = true;
                    }
                    Rx0En_chkBox = true;
                    Rx1En_chkBox = true;
                    chkRx2 = false;
                    chkRx3 = false;
                }
            }
            else if (CntRxPin == 3)
            {
                if (CntPdmPin == 0)
                {
                    SIO0assign_cmbbox = "SIO0 - I2SRX Data Output";
                    SIO1assign_cmbbox = "SIO1 - I2SRX Data Input";
                    if (!AD2430Prsnt)
                    {
                        // Three receive pins without PDM put the third data line on SIO2 and turn
                        // on chkRx2.
                        SIO2assign_cmbbox = "SIO2 - I2SRX Data 2";
                        SIO3assign_cmbbox = "SIO3 - Power Save Mode";
                        SIO4assign_cmbbox = "SIO4 - Power Save Mode";
                    }
                    else
                    {
                        EnChkpdmclk=false;
                        SIO2assign_cmbbox = "SIO2 - I2SRX Data 2";
                        SIO3assign_cmbbox = (EnChkpwmch3) ? "SIO3 - PWM Output" : "SIO3 - Power Save Mode";
                        SIO4assign_cmbbox = (EnChkpwmch0) ? "SIO4 - PWM Output" : "SIO4 - Power Save Mode";
                        Enpdmclk = false;
                        Enpwmch3 = true;
                        Enpwmch0 = true;
                    }
                    Rx0En_chkBox = true;
                    Rx1En_chkBox = true;
                    chkRx2 = true;
                    chkRx3 = false;
                }

                if (CntPdmPin == 1)
                {
                    // With one PDM pin, SIO3 is set to the secondary superframe sync in both chip
                    // variants. The AD2430 variant therefore also clears and disables the SIO3 PWM
                    // option.
                    SIO0assign_cmbbox = (pdm0 == true) ? "SIO0 - PDM0 RDATA" : "SIO0 - I2SRX Data Output";
                    SIO1assign_cmbbox = (pdm1 == true) ? "SIO1 - PDM1 RDATA" : "SIO1 - I2SRX Data Output";
                    if (!AD2430Prsnt)
                    {
                        SIO2assign_cmbbox = "SIO2 - I2SRX Data Input";
                        SIO3assign_cmbbox = "SIO3 - Secondary Superframe Sync";
                        SIO4assign_cmbbox = "SIO4 - Power Save Mode";
                    }
                    else
                    {
                        EnChkpwmch3=false;
                        EnChkpdmclk = false;
                        SIO2assign_cmbbox = "SIO2 - I2SRX Data Input";
                        SIO3assign_cmbbox = "SIO3 - Secondary Superframe Sync";
                        SIO4assign_cmbbox = (EnChkpwmch0) ? "SIO4 - PWM Output" : "SIO4 - Power Save Mode";
                        Enpdmclk = false;
                        Enpwmch3 = false;
                        Enpwmch0 = true;
                    }
                    Rx0En_chkBox = true;
                    Rx1En_chkBox = true;
                    chkRx2 = true;
                    chkRx3 = false;
                }

                // With three receive pins and two PDM pins, the SIO layout is the same as for two
                // receive pins. chkRx2 is left off in this combination.
                if (CntPdmPin == 2)
                {
                    SIO0assign_cmbbox = "SIO0 - PDM0 RDATA";
                    SIO1assign_cmbbox = "SIO1 - PDM1 RDATA";
                    if (!AD2430Prsnt)
                    {
                        SIO2assign_cmbbox = "SIO2 - I2SRX Data Output";
                        SIO3assign_cmbbox = "SIO3 - I2SRX Data Input";
                        SIO4assign_cmbbox = "SIO4 - Power Save Mode";
                    }
                    else
                    {
                        EnChkpwmch3=false;
                        EnChkpdmclk=false;
                        SIO2assign_cmbbox = "SIO2 - I2SRX Data Output";
                        SIO3assign_cmbbox = "SIO3 - I2SRX Data Input";
                        SIO4assign_cmbbox = (EnChkpwmch0) ? "SIO4 - PWM Output" : "SIO4 - Power Save Mode";
                        Enpdmclk = false;
                        Enpwmch3 = false;
                        Enpwmch0 = true;
                    }
                    Rx0En_chkBox = true;
                    Rx1En_chkBox = true;
                    chkRx2 = false;
                    chkRx3 = false;
                }
            }
            else if (CntRxPin == 4)
            {
                if (CntPdmPin == 0)
                {
                    SIO0assign_cmbbox = "SIO0 - I2SRX Data Output";
                    SIO1assign_cmbbox = "SIO1 - I2SRX Data Input";
                    if (!AD2430Prsnt)
                    {
                        SIO2assign_cmbbox = "SIO2 - I2SRX Data 2";
                        SIO3assign_cmbbox = "SIO3 - I2SRX Data 3";
                        SIO4assign_cmbbox = "SIO4 - Power Save Mode";
                    }
                    else
                    {
                        EnChkpwmch3=false;
                        EnChkpdmclk=false;
                        SIO2assign_cmbbox = "SIO2 - I2SRX Data 2";
                        SIO3assign_cmbbox = "SIO3 - I2SRX Data 3";
                        SIO4assign_cmbbox = (EnChkpwmch0) ? "SIO4 - PWM Output" : "SIO4 - Power Save Mode";
                        Enpdmclk = false;
                        Enpwmch3 = false;
                        Enpwmch0 = true;
                    }
                    Rx0En_chkBox = true;
                    Rx1En_chkBox = true;
                    chkRx2 = true;
                    chkRx3 = true;
                }

                if (CntPdmPin == 1)
                {
                    // With one PDM pin, the layout and checkbox states match the
                    // three-receive-pin, one-PDM case, with chkRx3 left off.
                    SIO0assign_cmbbox = (pdm0 == true) ? "SIO0 - PDM0 RDATA" : "SIO0 - I2SRX Data Output";
                    SIO1assign_cmbbox = (pdm1 == true) ? "SIO1 - PDM1 RDATA" : "SIO1 - I2SRX Data Output";
                    if (!AD2430Prsnt)
                    {
                        SIO2assign_cmbbox = "SIO2 - I2SRX Data Input";
                        SIO3assign_cmbbox = "SIO3 - Secondary Superframe Sync";
                        SIO4assign_cmbbox = "SIO4 - Power Save Mode";
                    }
                    else
                    {
                        EnChkpwmch3=false;
                        EnChkpdmclk=false;
                        SIO2assign_cmbbox = "SIO2 - I2SRX Data Input";
                        SIO3assign_cmbbox = "SIO3 - Secondary Superframe Sync";
                        SIO4assign_cmbbox = (EnChkpwmch0) ? "SIO4 - PWM Output" : "SIO4 - Power Save Mode";
                        Enpdmclk = false;
                        Enpwmch3 = false;
                        Enpwmch0 = true;
                    }
                    Rx0En_chkBox = true;
                    Rx1En_chkBox = true;
                    chkRx2 = true;
                    chkRx3 = false;
                }

                // With two PDM pins, the layout matches the two-receive-pin, two-PDM case, and
                // only Rx0 and Rx1 are enabled.
                if (CntPdmPin == 2)
                {
                    SIO0assign_cmbbox = "SIO0 - PDM0 RDATA";
                    SIO1assign_cmbbox = "SIO1 - PDM1 RDATA";
                    if (!AD2430Prsnt)
                    {
                        SIO2assign_cmbbox = "SIO2 - I2SRX Data Output";
                        SIO3assign_cmbbox = "SIO3 - I2SRX Data Input";
                        SIO4assign_cmbbox = "SIO4 - Power Save Mode";
                    }
                    else
                    {
                        EnChkpwmch3=false;
                        EnChkpdmclk=false;
                        SIO2assign_cmbbox = "SIO2 - I2SRX Data Output";
                        SIO3assign_cmbbox = "SIO3 - I2SRX Data Input";
                        SIO4assign_cmbbox = (EnChkpwmch0) ? "SIO4 - PWM Output" : "SIO4 - Power Save Mode";
                        Enpdmclk = false;
                        Enpwmch3 = false;
                        Enpwmch0 = true;
                    }
                    Rx0En_chkBox = true;
                    Rx1En_chkBox = true;
                    chkRx2 = false;
                    chkRx3 = false;
                }
            }

            // The transmit pass reads the labels left by the receive pass and chooses for each one
            // whether to keep it. That is why it must run after the receive pass.
            if (CntTxPin == 0)
            {
                Tx0En_chkbox = false;
                Tx1En_chkbox = false;
                chkTx2 = false;
                chkTx3 = false;

                if (!AD2430Prsnt)
                {
                    SIO4assign_cmbbox =  "SIO4 - Power Save Mode";
                    // SIO3 keeps its receive-pass label only when two to four receive pins were
                    // set. Otherwise it goes to Power Save Mode.
                    SIO3assign_cmbbox =  ((CntRxPin != 2)&&(CntRxPin != 3)&&(CntRxPin != 4)) ? "SIO3 - Power Save Mode" : SIO3assign_cmbbox;
                    // SIO2 goes to Power Save Mode only when there are no receive pins and the
                    // superframe sync is not requested. In every other case its receive-pass label
                    // stays.
                    SIO2assign_cmbbox =  ((CntRxPin == 0)&&(chkSSonSIO2==false)) ?"SIO2 - Power Save Mode" : SIO2assign_cmbbox;                   
                }
                else
                {
                     // With no transmit pins, SIO4 is free in the AD2430 variant, so its PWM
                     // option follows EnChkpwmch0 and Enpwmch0 is set true.
                     if (EnChkpwmch0==false)
                     {
                         SIO4assign_cmbbox =  "SIO4 - Power Save Mode";
                     }
                     else
                     {
                         SIO4assign_cmbbox = "SIO4 - PWM Output";
                     }
                    // A receive label on SIO3 is kept. Otherwise SIO3 shows PWM Output or Power
                    // Save Mode according to EnChkpwmch3.
                    SIO3assign_cmbbox =  ((CntRxPin == 2)||(CntRxPin == 3)||(CntRxPin == 4)) ? SIO3assign_cmbbox : (EnChkpwmch3 == true)?"SIO3 - PWM Output":"SIO3 - Power Save Mode";
                    SIO2assign_cmbbox = (CntRxPin!=0)? SIO2assign_cmbbox :(EnChkpdmclk == true)? "SIO2 - PDM Clock Output" :"SIO2 - Power Save Mode";
                    Enpwmch0 = true;
                        
                    // Enpwmch3 is worked out from the final label by exact string match. For
                    // example, two receive pins and two PDM pins leave "SIO3 - I2SRX Data Input",
                    // which disables it. Renaming these labels would change this result.
                    if((SIO3assign_cmbbox!= "SIO3 - PWM Output") && (SIO3assign_cmbbox!= "SIO3 - Power Save Mode"))
                    {
                        Enpwmch3 = false;
                    }
                    else { Enpwmch3 = true; }
                    
                    // Enpdmclk is true only while SIO2 shows the PDM clock or Power Save Mode. For
                    // example, one receive pin and two PDM pins leave "SIO2 - I2SRX Data Output",
                    // so Enpdmclk becomes false.
                    if((SIO2assign_cmbbox != "SIO2 - PDM Clock Output") && (SIO2assign_cmbbox != "SIO2 - Power Save Mode"))
                    {
                        Enpdmclk = false;
                    }
                    else { Enpdmclk = true; }
                }
                
                // SIO1 is forced to sleep only when there are no receive pins, no PDM pins and
                // pdm1 is false. Any of these three conditions keeps the receive-pass label.
                SIO1assign_cmbbox = ((CntRxPin != 0)||(CntPdmPin != 0)||pdm1) ? SIO1assign_cmbbox: "SIO1 - Power Save Mode";
            }

            else if (CntTxPin == 1)
            {
                if (!AD2430Prsnt)
                {
                    // One transmit pin always puts the data input on SIO4, replacing any
                    // receive-pass label. For example, two receive pins and no PDM would otherwise
                    // leave SIO4 at PWM Output or Power Save Mode.
                    SIO4assign_cmbbox =  "SIO4 - I2SRX Data Input";
                    SIO3assign_cmbbox =  (CntRxPin != 0) ? SIO3assign_cmbbox :"SIO3 - Power Save Mode";
                    SIO2assign_cmbbox =  ((CntRxPin != 0)||chkSSonSIO2)?SIO2assign_cmbbox :"SIO2 - Power Save Mode";                    
                }
                else
                {
                    // This method never sets EnChkpwmch0 back to true. A later call with no
                    // transmit pins therefore reads it as false and shows SIO4 Power Save Mode
                    // unless the flag is set again.
                    EnChkpwmch0=false;
                    SIO4assign_cmbbox =  "SIO4 - I2SRX Data Input";
                    SIO3assign_cmbbox =  (CntRxPin != 0) ? SIO3assign_cmbbox : (EnChkpwmch3 == true)?"SIO3 - PWM Output":"SIO3 - Power Save Mode";
                    SIO2assign_cmbbox =  (CntRxPin != 0) ? SIO2assign_cmbbox : (EnChkpdmclk == true)? "SIO2 - PDM Clock Output" :"SIO2 - Power Save Mode";
                    Enpwmch0=false;
                            
                    if((SIO3assign_cmbbox != "SIO3 - PWM Output") && (SIO3assign_cmbbox != "SIO3 - Power Save Mode"))
                    {
                        Enpwmch3 = false;
                    }
                    else { Enpwmch3 = true; }
                    
                    if((SIO2assign_cmbbox != "SIO2 - PDM Clock Output") && (SIO2assign_cmbbox != "SIO2 - Power Save Mode"))
                    {
                        Enpdmclk = false;
                    }
                    else { Enpdmclk = true; }
                }
                
                // Unlike the no-transmit case, having one PDM pin does not keep SIO1 here: only
                // receive pins, two PDM pins or pdm1 do.
                SIO1assign_cmbbox = ((CntRxPin != 0)||(CntPdmPin == 2)||pdm1) ? SIO1assign_cmbbox:"SIO1 - Power Save Mode";
                Tx0En_chkbox = true;
                Tx1En_chkbox = false;
                chkTx2 = false;
                chkTx3 = false;
            }

            else if (CntTxPin == 2)
            {
                if (!AD2430Prsnt)
                {
                    // Two transmit pins take SIO3 for data output and SIO4 for data input. This
                    // overrides any receive-pass label on SIO3, for example "SIO3 - I2SRX Data
                    // Input" when there are two receive pins and two PDM pins.
                    SIO3assign_cmbbox =  "SIO3 - I2SRX Data Output";
                    SIO4assign_cmbbox =  "SIO4 - I2SRX Data Input";
                    SIO2assign_cmbbox =  (CntRxPin != 0||chkSSonSIO2) ? SIO2assign_cmbbox :"SIO2 - Power Save Mode";
                   
                }
                else
                {
                    // With SIO3 and SIO4 both taken, neither PWM option is available in the AD2430
                    // variant. Only the PDM clock on SIO2 can remain, and its enable is taken from
                    // the final SIO2 label.
                    EnChkpwmch3=false;
                    EnChkpwmch0=false;
                    SIO3assign_cmbbox =  "SIO3 - I2SRX Data Output";
                    SIO4assign_cmbbox =  "SIO4 - I2SRX Data Input";
                    SIO2assign_cmbbox =  (CntRxPin != 0) ? SIO2assign_cmbbox : (EnChkpdmclk == true)? "SIO2 - PDM Clock Output" :"SIO2 - Power Save Mode";
                    Enpwmch0=false;
                    Enpwmch3=false;
                    if((SIO2assign_cmbbox != "SIO2 - PDM Clock Output") && (SIO2assign_cmbbox != "SIO2 - Power Save Mode"))
                    {
                        Enpdmclk = false;
                    }
                    else { Enpdmclk = true; }
                }
                // The rule for keeping SIO1 is the same as for one transmit pin.
                SIO1assign_cmbbox = ((CntRxPin != 0)||(CntPdmPin == 2)||pdm1) ? SIO1assign_cmbbox:"SIO1 - Power Save Mode";
                          
                Tx0En_chkbox = true;
                Tx1En_chkbox = true;
                chkTx2 = false;
                chkTx3 = false;
            }

            else if (CntTxPin == 3)
            {
                // Three transmit pins fill SIO2, SIO3 and SIO4, so all three AD2430 PWM and PDM
                // clock checks are cleared before the fixed labels are written.
                if(AD2430Prsnt)
                {
                    EnChkpwmch3=false;
                    EnChkpwmch0=false;
                    EnChkpdmclk=false;
                }
                // SIO2 is assigned regardless of the receive pass, which removes any receive line,
                // superframe sync or PDM clock that was placed there.
                SIO2assign_cmbbox =  "SIO2 - I2STX Data 2";
                SIO3assign_cmbbox =  "SIO3 - I2SRX Data Output";
                SIO4assign_cmbbox =  "SIO4 - I2SRX Data Input";
                SIO1assign_cmbbox = ((CntRxPin != 0)||(CntPdmPin == 2)||pdm1) ? SIO1assign_cmbbox:"SIO1 - Power Save Mode";
                Tx0En_chkbox = true;
                Tx1En_chkbox = true;
                chkTx2 = true;
                chkTx3 = false;
                 // The enables are turned off last, after the labels are set, for the same reason
                 // the checks were cleared.
                 if(AD2430Prsnt)
                 {
                     Enpwmch0=false;
                     Enpwmch3=false;
                     Enpdmclk=false; 
                 }
            }
           
            else if (CntTxPin == 4)
            {
                // Four transmit pins take SIO1 through SIO4 whatever the receive and PDM counts
                // are. Only SIO0 keeps its receive-pass label.
                if(AD2430Prsnt)
                {
                    EnChkpwmch3=false;
                    EnChkpwmch0=false;
                    EnChkpdmclk=false;
                }
                SIO1assign_cmbbox =  "SIO1 - PWM Output";
                SIO2assign_cmbbox =  "SIO2 - I2STX Data 2";
                SIO3assign_cmbbox =  "SIO3 - I2SRX Data Output";
                SIO4assign_cmbbox =  "SIO4 - I2SRX Data Input";
                Tx0En_chkbox = true;
                Tx1En_chkbox = true;
                chkTx2 = true;
                chkTx3 = true;
                if(AD2430Prsnt)
                {
                    Enpwmch0=false;
                    Enpwmch3=false;
                    Enpdmclk=false; 
                 }
            }
            // Only without the AD2430 is the superframe sync flag taken from the final SIO2 label,
            // by exact string match. For example, no receive pins, no transmit pins and
            // chkSSonSIO2 set leave the sync label, so the flag becomes true. Three transmit pins
            // replace the label with "SIO2 - I2STX Data 2", so the flag becomes false.
            if(!AD2430Prsnt)
            {
                EnblSS1onSIO2 = (SIO2assign_cmbbox == "SIO2 - Secondary Superframe Sync")? true:false;
            }
        }
    }
}
