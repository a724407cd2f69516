/*
 * Turns pin-function selections in a transceiver's general view into GPIO combo-box contents, PWM
 * table flags, clock-enable flags and visibility notifications, and builds the pin-assignment
 * table. The SCK, ADR1 and ADR2 setters each store the new string and branch on it; ADR1 and ADR2
 * also branch on AD2430Prsnt. Each branch either makes a GPIO slot mirror the chosen function or
 * hands the slot back to GPIO use through UpdateGPIOTab. It also sets a tablePWM entry's status,
 * then writes the choice into AssignInfo and raises notifications for AssignInfo and one
 * pin-assign table. PopulateAD242xAssign rebuilds PinAssignStatic for TrxVariant, while
 * PopulateAD243xAssign reuses whatever PinAssignStatic already holds; both restore saved comments
 * by fixed row index and assign tablePinAssign last.
 */
using DortaTor.A2bSdk.Extension.TrxInfo;
using DortaTor.Plugins.Transceivers.A2BTransceivers;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;

namespace A2bControls.Transceiver.BaseViewModels.GeneralView
{
    // Implementation of interface INotifyPropertyChanged needed for two way updates between the UI and the model

    public partial class BaseGenViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// The setter runs on every assignment, even when the value is unchanged, and never looks
        /// at the previous selection. "SS" and "PU" share one path, while "IO8-SCK" and "SCK" each
        /// have their own. Any other string, null included, matches no branch and only updates the
        /// AssignInfo row and the notifications.
        /// </summary>
        public string SCK_cmbbox
        {
            get
            {
                return this.sItemSCK;
            }
            set
            {
                sItemSCK = value;

                if (sItemSCK == "SS" || sItemSCK == "PU")
                {
                    // The event is raised only for "SS" and "PU", and only when a handler is
                    // attached.
                    if (IoFunctionSelectionChanged != null)
                    {
                        IoFunctionSelectionChanged(sItemSCK);
                    }

                    _notifyGenViewPropertyChanged("IO8MOSIVisible", "false");
                    _notifyGenViewPropertyChanged("IO8SCKVisible", "false");

                    // "SS" and "PU" differ only here: "SS" hides MISOSOEN, while "PU" keeps it
                    // visible.
                    if (sItemSCK == "SS")
                    {
                        _notifyGenViewPropertyChanged("MISOSOENVisible", "false");
                    }
                    else
                    {
                        _notifyGenViewPropertyChanged("MISOSOENVisible", "true");
                    }

                    // Check if gpios are present before update with respective selection
                    if (this.gpioon_cmbbox.Contains("GPIOState"))
                    {
                        // Here gpio0 mirrors the SCK function: it gets the cmbSCK list and the
                        // same selected string, and enblgpio0 is cleared. This happens only when
                        // gpioon_cmbbox contains "GPIOState".
                        cmbgpio0 = cmbSCK;
                        this.sItemgpio0_cmbbox = this.sItemSCK;
                        this.enblgpio0 = false;
                    }
                    // Index 2 of tablePWM stands for gpio8, per the inline comments, and it is
                    // cleared in both the "SS" and "PU" cases.
                    tablePWM[2].pwmStatus = false; // PWM function deselected for gpio8
                }
                else
                {
                    if (sItemSCK == "IO8-SCK")
                    {
                        // "IO8-SCK" is the only SCK choice that shows IO8MOSI and sets tablePWM
                        // index 2 to true.
                        _notifyGenViewPropertyChanged("IO8MOSIVisible", "true");
                        _notifyGenViewPropertyChanged("IO8SCKVisible", "false");
                        _notifyGenViewPropertyChanged("MISOSOENVisible", "true");

                        if (this.gpioon_cmbbox.Contains("GPIOState"))
                        {
                            cmbgpio0 = this.cmbSCK;
                            this.sItemgpio0_cmbbox = this.sItemSCK;
                            this.enblgpio0 = false;
                        }
                        tablePWM[2].pwmStatus = true; // PWM function selected for gpio8
                    }
                    else if (sItemSCK == "SCK")
                    {
                        _notifyGenViewPropertyChanged("IO8MOSIVisible", "false");
                        _notifyGenViewPropertyChanged("IO8SCKVisible", "false");
                        _notifyGenViewPropertyChanged("MISOSOENVisible", "true");

                        // Check if gpios are present before update with respective selection
                        if (this.gpioon_cmbbox.Contains("GPIOState"))
                        {
                            // For plain "SCK", gpio0 is given back to GPIO use: it gets the
                            // cmbSIO0assign list, a selection from UpdateGPIOTab(0), and is
                            // re-enabled.
                            cmbgpio0 = this.cmbSIO0assign;
                            this.sItemgpio0_cmbbox = this.UpdateGPIOTab(0);
                            this.enblgpio0 = true;
                        }
                        tablePWM[2].pwmStatus = false; // PWM function deselected for gpio8
                    }

                    // This reads back through the getter, so it sees the value stored above. For
                    // example, choosing "SCK" while MOSI_cmbbox holds "MOSI" rewrites MOSI_cmbbox
                    // to "IO8-MOSI", and a MISO_cmbbox of "MISO" or "SCK" is likewise set to
                    // "IO8-MOSI". Other MOSI or MISO values are left as they are.
                    if (SCK_cmbbox == "SCK" || SCK_cmbbox == "IO8-SCK")
                    {
                        if (MOSI_cmbbox == "MOSI" || MOSI_cmbbox == "SCK")
                        {
                            MOSI_cmbbox = "IO8-MOSI";
                        }
                        if (MISO_cmbbox == "MISO" || MISO_cmbbox == "SCK")
                        {
                            MISO_cmbbox = "IO8-MOSI";
                        }
                    }
                }

                // Every path, recognised or not, reaches this point, so the stored row always
                // matches the getter before listeners are notified.
                AssignInfo.sck_row = this.sItemSCK;
                _notifyAssignTabChanged("AssignInfo", AssignInfo);
                // Notify tables 
                this._notifyPropertyChange("tablePinAssign1");
            }
        }

        /// <summary>
        /// Replacing this list raises a change notification for "ADR1En" only.
        /// </summary>
        public ObservableCollection<string> cmbADR1List
        {
            get
            {
                return this.addrEntries;
            }

            set
            {
                this.addrEntries = value;
                this._notifyPropertyChange("ADR1En");
            }
        }

        /// <summary>
        /// This list (addrPwmEntries) is what gpio4 shows whenever it mirrors an ADR1 function.
        /// Replacing it notifies "ADR1ReadOnly".
        /// </summary>
        public ObservableCollection<string> cmbADR1
        {
            get
            {
                return this.addrPwmEntries;
            }

            set
            {
                this.addrPwmEntries = value;
                this._notifyPropertyChange("ADR1ReadOnly");
            }
        }

        /// <summary>
        /// The branch depends on AD2430Prsnt. When it is true, the PWM flag is tablePWM index 0 and
        /// gpio4 is updated on every recognised value. When it is false, the flag is index 3 and
        /// gpio4 is touched only when gpioon_cmbbox contains "GPIOState". A value not listed in the
        /// active switch changes nothing except the AssignInfo row.
        /// </summary>
        public string ADR1_cmbbox
        {
            get
            {
                return this.sItemADR1;
            }
            set
            {
                this.sItemADR1 = value;

                if (AD2430Prsnt)
                {
                    switch (sItemADR1)
                    {
                        // "ADDR0" and "ADDR1" differ only in clk1en_chkbox, which "ADDR1" sets to
                        // true. In both, gpio4 mirrors ADR1: it gets the cmbADR1 list and the ADR1
                        // string, and is disabled.
                        case "ADDR0":
                            {
                                Enstrb_chkbox = false;
                                _notifyGenViewPropertyChanged("Enstrb_chkbox", "false");
                                clk1en_chkbox = false;
                                tablePWM[0].pwmStatus = false;
                                this.enblgpio4 = false;
                                this.cmbgpio4 = cmbADR1;
                                this.sItemgpio4_cmbbox = this.sItemADR1;
                                break;
                            }

                        case "ADDR1":
                            {
                                Enstrb_chkbox = false;
                                _notifyGenViewPropertyChanged("Enstrb_chkbox", "false");
                                clk1en_chkbox = true;
                                tablePWM[0].pwmStatus = false;
                                this.enblgpio4 = false;
                                this.cmbgpio4 = cmbADR1;
                                this.sItemgpio4_cmbbox = this.sItemADR1;
                                break;
                            }

                        // "PWMOUT" is the only AD2430 choice that turns tablePWM index 0 on.
                        case "PWMOUT":
                            {
                                Enstrb_chkbox = false;
                                // For PWMOUT the checkbox is cleared and the notification passes
                                // "false". The UI handler receives the same value as the
                                // property.
                                _notifyGenViewPropertyChanged("Enstrb_chkbox", "false");
                                clk1en_chkbox = false;
                                tablePWM[0].pwmStatus = true;
                                this.enblgpio4 = false;
                                this.cmbgpio4 = cmbADR1;
                                this.sItemgpio4_cmbbox = this.sItemADR1;
                                break;
                            }
                        // "STROBE" raises no Enstrb_chkbox notification and leaves clk1en_chkbox
                        // and tablePWM index 0 at their earlier values. gpio4 keeps the cmbSIO4
                        // list with "STROBE" selected but stays disabled.
                        case "STROBE":
                            {
                                Enstrb_chkbox = true;
                                this.enblgpio4 = false;
                                this.cmbgpio4 = cmbSIO4;
                                this.sItemgpio4_cmbbox = "STROBE";
                                Enstrb_chkbox = true;
                                break;
                            }

                        // "SCK" hands gpio4 back to GPIO use: it gets the cmbSIO4 list, a
                        // selection from UpdateGPIOTab(4), and is re-enabled.
                        case "SCK":
                            {
                                Enstrb_chkbox = false;
                                _notifyGenViewPropertyChanged("Enstrb_chkbox", "false");
                                clk1en_chkbox = false;
                                this.enblgpio4 = true;
                                this.cmbgpio4 = cmbSIO4;
                                this.sItemgpio4_cmbbox = this.UpdateGPIOTab(4);
                                tablePWM[0].pwmStatus = false;

                                break;
                            }
                    }
                }
                else
                {
                    switch (sItemADR1)
                    {
                        // "UART" is the only case here that leaves EnblSS0onADR1 at its earlier
                        // value.
                        case "UART":
                            {
                                _notifyGenViewPropertyChanged("ADR1ReadOnly", "false");
                                _notifyGenViewPropertyChanged("ADR1StrobeVisible", "false");
                                clk1en_chkbox = false;
                                // Check if gpios are present
                                if (this.gpioon_cmbbox.Contains("GPIOState"))
                                {
                                    this.enblgpio4 = false;
                                    this.cmbgpio4 = cmbADR1;
                                    this.sItemgpio4_cmbbox = this.sItemADR1;
                                }
                                tablePWM[3].pwmStatus = false;   // PWM function deselected for gpio9
                                break;
                            }
                        // "ADDR0" is the only value that marks ADR1 read-only and sets
                        // EnblSS0onADR1 to true.
                        case "ADDR0":
                            {
                                _notifyGenViewPropertyChanged("ADR1ReadOnly", "true");
                                _notifyGenViewPropertyChanged("ADR1StrobeVisible", "false");
                                clk1en_chkbox = false;
                                // Check if gpios are present
                                if (this.gpioon_cmbbox.Contains("GPIOState"))
                                {
                                    this.enblgpio4 = false;
                                    this.cmbgpio4 = cmbADR1;
                                    this.sItemgpio4_cmbbox = this.sItemADR1;
                                }
                                tablePWM[3].pwmStatus = false;   // PWM function deselected for gpio9
                                this.EnblSS0onADR1 = true;
                                break;
                            }

                        case "ADDR1":
                            {
                                _notifyGenViewPropertyChanged("ADR1ReadOnly", "false");
                                _notifyGenViewPropertyChanged("ADR1StrobeVisible", "false");
                                clk1en_chkbox = true;
                                // Check if gpios are present
                                if (this.gpioon_cmbbox.Contains("GPIOState"))
                                {
                                    this.enblgpio4 = false;
                                    this.cmbgpio4 = cmbADR1;
                                    this.sItemgpio4_cmbbox = this.sItemADR1;
                                }
                                tablePWM[3].pwmStatus = false;   // PWM function deselected for gpio9
                                this.EnblSS0onADR1 = false;
                                break;
                            }

                        // "STROBE" is the only value that shows ADR1StrobeVisible and turns
                        // tablePWM index 3 on.
                        case "STROBE":
                            {
                                _notifyGenViewPropertyChanged("ADR1StrobeVisible", "true");
                                _notifyGenViewPropertyChanged("ADR1ReadOnly", "false");
                                clk1en_chkbox = false;
                                // Check if gpios are present
                                if (this.gpioon_cmbbox.Contains("GPIOState"))
                                {
                                    this.enblgpio4 = false;
                                    this.cmbgpio4 = cmbADR1;
                                    this.sItemgpio4_cmbbox = this.sItemADR1;
                                }
                                tablePWM[3].pwmStatus = true;   // PWM function selected for gpio9
                                this.EnblSS0onADR1 = false;
                                break;
                            }

                        // "SCK" restores gpio4 to GPIO use, and only when gpioon_cmbbox contains
                        // "GPIOState".
                        case "SCK":
                            {
                                _notifyGenViewPropertyChanged("ADR1StrobeVisible", "false");
                                _notifyGenViewPropertyChanged("ADR1ReadOnly", "false");
                                clk1en_chkbox = false;
                                // Check if gpios are present
                                if (this.gpioon_cmbbox.Contains("GPIOState"))
                                {
                                    this.enblgpio4 = true;
                                    this.cmbgpio4 = cmbSIO4;
                                    this.sItemgpio4_cmbbox = this.UpdateGPIOTab(4);
                                }
                                tablePWM[3].pwmStatus = false;   // PWM function deselected for gpio9
                                this.EnblSS0onADR1 = false;
                                break;
                            }
                    }
                }

                // The ADR1 row is written whatever branch ran, so the table shows even
                // unrecognised strings.
                AssignInfo.adr1_row = this.sItemADR1;
                _notifyAssignTabChanged("AssignInfo", AssignInfo);
                // Notify tables 
                this._notifyPropertyChange("tablePinAssign2");
            }
        }

        /// <summary>
        /// Replacing this list notifies "ADR2En" only.
        /// </summary>
        public ObservableCollection<string> cmbADR2List
        {
            get
            {
                return this.addrStrbEntries;
            }

            set
            {
                this.addrStrbEntries = value;
                this._notifyPropertyChange("ADR2En");
            }
        }

        /// <summary>
        /// This list (addrStrbPwmEntries) is what the mirrored GPIO slot shows for ADR2. Replacing
        /// it notifies "ADR2ReadOnly".
        /// </summary>
        public ObservableCollection<string> cmbADR2
        {
            get
            {
                return this.addrStrbPwmEntries;
            }

            set
            {
                this.addrStrbPwmEntries = value;
                this._notifyPropertyChange("ADR2ReadOnly");
            }
        }

        /// <summary>
        /// As with ADR1, the branch depends on AD2430Prsnt. The AD2430 path drives gpio7 and
        /// tablePWM index 1. The other path drives gpio4, and only when gpioon_cmbbox contains
        /// "GPIOCCtrl".
        /// </summary>
        public string ADR2_cmbbox
        {
            get
            {
                return this.sItemADR2;
            }
            set
            {
                this.sItemADR2 = value;

                if (AD2430Prsnt)
                {

                    // With a switch on a string, a null value also falls to default, so null
                    // restores gpio7 to GPIO use.
                    switch (sItemADR2)
                    {
                        case "ADDR2":
                            {
                                _notifyGenViewPropertyChanged("ADR2PWMVisible", "false");
                                this.tablePWM[1].pwmStatus = false;     // PWM function deselected for gpio6
                                clk2en_chkbox = false;
                                this.enblgpio7 = false;
                                this.cmbgpio7 = cmbADR2;
                                this.sItemgpio7_cmbbox = this.sItemADR2;
                                break;
                            }

                        case "ADDR3":
                            {
                                _notifyGenViewPropertyChanged("ADR2PWMVisible", "false");
                                this.tablePWM[1].pwmStatus = false;     // PWM function deselected for gpio6
                                // "ADDR3" is the only AD2430 value that sets clk2en_chkbox to
                                // true.
                                clk2en_chkbox = true;
                                this.enblgpio7 = false;
                                this.cmbgpio7 = cmbADR2;
                                this.sItemgpio7_cmbbox = this.sItemADR2;
                                break;
                            }

                        case "PWMOUT":
                            {
                                _notifyGenViewPropertyChanged("ADR2PWMVisible", "true");
                                clk2en_chkbox = false;
                                this.enblgpio7 = false;
                                this.cmbgpio7 = cmbADR2;
                                this.sItemgpio7_cmbbox = this.sItemADR2;
                                this.tablePWM[1].pwmStatus = true;     // PWM function selected for gpio6
                                break;
                            }

                        // Any value other than "ADDR2", "ADDR3" or "PWMOUT" re-enables gpio7 with
                        // the cmbSIO7 list and a selection from UpdateGPIOTab(7).
                        default:
                            {
                                _notifyGenViewPropertyChanged("ADR2PWMVisible", "false");
                                this.tablePWM[1].pwmStatus = false;     // PWM function deselected for gpio6
                                clk2en_chkbox = false;
                                this.enblgpio7 = true;
                                this.cmbgpio7 = cmbSIO7;
                                this.sItemgpio7_cmbbox = this.UpdateGPIOTab(7);
                                break;
                            }
                    }
                }
                else    // AD243x Functions
                {
                    // On this path ADR2 writes the same gpio4 slot that ADR1's non-AD2430 path
                    // writes. Whichever setter runs last decides gpio4's list, selection and
                    // enabled state.
                    if (sItemADR2 == "ADDR2")
                    {
                        clk2en_chkbox = false;
                        _notifyGenViewPropertyChanged("ADR2strbVisible", "false");

                        // Check if gpios are present
                        if (this.gpioon_cmbbox.Contains("GPIOCCtrl"))
                        {
                            this.enblgpio4 = false;
                            this.cmbgpio4 = cmbADR2;
                            this.sItemgpio4_cmbbox = this.sItemADR2;
                        }
                        this.EnblSS2onADR2 = false;
                    }
                    else if (sItemADR2 == "ADDR3")
                    {
                        clk2en_chkbox = true;
                        _notifyGenViewPropertyChanged("ADR2strbVisible", "false");

                        // Check if gpios are present
                        if (this.gpioon_cmbbox.Contains("GPIOCCtrl"))
                        {
                            this.enblgpio4 = false;
                            this.cmbgpio4 = cmbADR2;
                            this.sItemgpio4_cmbbox = this.sItemADR2;
                        }
                        this.EnblSS2onADR2 = false;
                    }
                    else if (sItemADR2 == "SS-ADDR2")
                    {
                        clk2en_chkbox = false;
                        _notifyGenViewPropertyChanged("ADR2strbVisible", "false");


                        // Check if gpios are present
                        if (this.gpioon_cmbbox.Contains("GPIOCCtrl"))
                        {
                            this.enblgpio4 = false;
                            this.cmbgpio4 = cmbADR2;
                            this.sItemgpio4_cmbbox = this.sItemADR2;
                        }
                        this.EnblSS2onADR2 = false;
                    }
                    else if (sItemADR2 == "SS-ADDR2_STRB")
                    {
                        // "SS-ADDR2_STRB" is the only value that shows ADR2strbVisible and sets
                        // EnblSS2onADR2 to true.
                        clk2en_chkbox = false;
                        _notifyGenViewPropertyChanged("ADR2strbVisible", "true");

                        // Check if gpios are present
                        if (this.gpioon_cmbbox.Contains("GPIOCCtrl"))
                        {
                            this.enblgpio4 = false;
                            this.cmbgpio4 = cmbADR2;
                            this.sItemgpio4_cmbbox = this.sItemADR2;
                        }
                        this.EnblSS2onADR2 = true;
                    }
                    else
                    {
                        // The fallback leaves EnblSS2onADR2 unchanged and, when "GPIOCCtrl" is
                        // present, hands gpio4 back to GPIO use through UpdateGPIOTab(4).
                        clk2en_chkbox = false;
                        _notifyGenViewPropertyChanged("ADR2strbVisible", "false");

                        // Check if gpios are present
                        if (this.gpioon_cmbbox.Contains("GPIOCCtrl"))
                        {
                            this.enblgpio4 = true;
                            this.cmbgpio4 = cmbSIO4;
                            this.sItemgpio4_cmbbox = this.UpdateGPIOTab(4);
                        }
                    }
                }

                // The ADR2 row is written on every path before AssignInfo and tablePinAssign3 are
                // notified.
                AssignInfo.adr2_row = this.sItemADR2;
                _notifyAssignTabChanged("AssignInfo", AssignInfo);
                // Notify tables 
                this._notifyPropertyChange("tablePinAssign3");
            }
        }

        /// <summary>
        /// Methods to populate and Edit table AD242x PinAssign
        /// </summary>
        public void PopulateAD242xAssign()
        {
            // PinAssignStatic is replaced here for the current TrxVariant. PopulateAD243xAssign
            // later iterates this same field without rebuilding it.
            PinAssignStatic = Assignhelper.CreateFuncAssignInfoAD242x(this.TrxVariant);
            ObservableCollection<AssignTable> pins = new ObservableCollection<AssignTable>();
            foreach (FuncAssign data in PinAssignStatic)
            {
                // Each row starts as "Non-Assigned" with an empty comment. Every row subscribes
                // UpdateAssignComments to its AssignCommentChanged event, so comment edits flow
                // back through that handler.
                AssignTable assignTable = new AssignTable(data.pinname, data.pinNumber, data.IONumber, "Non-Assigned", "");
                assignTable.AssignCommentChanged += UpdateAssignComments;
                pins.Add(assignTable);
            }

            // The IO combos are filled before the saved IO0 selection is assigned below.
            FillAD242xIOCombos();

            if (AssignInfo != null)
            {
                AssignTabInfo assignInfo = AssignInfo.Copy();
             
                        // The rows are addressed by fixed indexes 0 to 7. The helper list must
                        // therefore hold at least eight entries, or the ObservableCollection
                        // indexer throws ArgumentOutOfRangeException.
                        pins[0].comments = assignInfo.IO0assignComment;
                        pins[1].comments = assignInfo.ADR1IO1assignComment;
                        pins[2].comments = assignInfo.ADR2IO2assignComment;
                        pins[3].comments = assignInfo.DTx0IO3assignComment;
                        pins[4].comments = assignInfo.DTx1IO4assignComment;
                        pins[5].comments = assignInfo.DRx0IO5assignComment;
                        pins[6].comments = assignInfo.DRx1IO6assignComment;
                        pins[7].comments = assignInfo.IO7assignComment;

                 
                // Assigning through IO0assign_cmbbox runs that member's logic with the saved
                // value. This is skipped when AssignInfo is null, which leaves the selection
                // unchanged.
                IO0assign_cmbbox = assignInfo.IO0assign; // IO0
            }

            // The collection is assigned only after every row and comment is set, so bindings see
            // the finished table in one change.
            tablePinAssign = pins;
        }

        /// <summary>
        /// The setter notifies on every assignment, even when the value is unchanged. Both ADR
        /// setters read this flag to choose their branch.
        /// </summary>
        public bool AD2430Prsnt
        {
            get
            {
                return this._AD2430Prsnt;
            }
            set
            {
               this._AD2430Prsnt = value;
                this._notifyPropertyChange("AD2430Prsnt");
            }
        }

        /// <summary>
        /// Methods to populate and Edit table AD243x PinAssign
        /// </summary>
        public void PopulateAD243xAssign(bool bAD2430_38_Present)
        {
            // The flag is set first, so any later ADR1 or ADR2 assignment takes the matching
            // branch.
            AD2430Prsnt = bAD2430_38_Present;
            ObservableCollection<AssignTable> pins = new ObservableCollection<AssignTable>();
            // This uses PinAssignStatic as it currently stands. If nothing has filled it yet and
            // it is null, foreach throws NullReferenceException.
            foreach (FuncAssign data in PinAssignStatic)
            {
                AssignTable assignTable = new AssignTable(data.pinname, data.pinNumber, data.IONumber, "Non-Assigned", "");
                assignTable.AssignCommentChanged += UpdateAssignComments;
                pins.Add(assignTable);
            }

            //Update SIO table register comments
            if (AssignInfo != null)
            {
                AssignTabInfo assignInfo = AssignInfo.Copy();
                // The row layout depends on the flag. With AD2430 present, 9 rows are addressed
                // (indexes 0 to 8); otherwise 13 (0 to 12), and PinAssignStatic must hold at least
                // that many. For example, row 5 gets the SDA comment with AD2430 but the GPIO7
                // comment without it.
                if (bAD2430_38_Present)
                {
                    pins[0].comments = assignInfo.SIO0assignComment;
                    pins[1].comments = assignInfo.SIO1assignComment;
                    pins[2].comments = assignInfo.SIO2assignComment;
                    pins[3].comments = assignInfo.SIO3assignComment;
                    pins[4].comments = assignInfo.SIO4assignComment;
                    pins[5].comments = assignInfo.SDAassignComment;
                    pins[6].comments = assignInfo.SCLassignComment;
                    pins[7].comments = assignInfo.ADR1assignComment;
                    pins[8].comments = assignInfo.ADR2assignComment;
                }
                else
                {
                    pins[0].comments = assignInfo.SIO0assignComment;
                    pins[1].comments = assignInfo.SIO1assignComment;
                    pins[2].comments = assignInfo.SIO2assignComment;
                    pins[3].comments = assignInfo.SIO3assignComment;
                    pins[4].comments = assignInfo.SIO4assignComment;
                    pins[5].comments = assignInfo.GPIO7assignComment;
                    pins[6].comments = assignInfo.SDAassignComment;
                    pins[7].comments = assignInfo.SCLassignComment;
                    pins[8].comments = assignInfo.MISOassignComment;
                    pins[9].comments = assignInfo.MOSIassignComment;
                    pins[10].comments = assignInfo.SCKassignComment;
                    pins[11].comments = assignInfo.ADR1assignComment;
                    pins[12].comments = assignInfo.ADR2assignComment;
                }
            }

            // The finished collection replaces tablePinAssign in one assignment, as in
            // PopulateAD242xAssign.
            tablePinAssign = pins;
        }

    }
}
