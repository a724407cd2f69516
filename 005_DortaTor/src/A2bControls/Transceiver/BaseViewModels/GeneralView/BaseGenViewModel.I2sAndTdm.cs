using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using Microsoft.Win32;

namespace A2bControls.Transceiver.BaseViewModels.GeneralView
{
    /// <summary>
    /// Base class for General (Main Window) Tab ViewModel
    /// </summary>
    /// <seealso cref="System.ComponentModel.INotifyPropertyChanged" />
    public partial class BaseGenViewModel : INotifyPropertyChanged
    {

		/// <summary>
		/// Handles changes of P IO pin names and assignments and sets customized pin naming if it differs from default name
		/// </summary>
		public void UpdateAssignComments(string IONum, string Comment, string pinName)
        {
			// Without an assignment tab view model nothing is stored and no notification is sent,
			// so the comment is dropped.
			if (AssignInfo != null)
			{
				//Update the assignment tab settings with the new IO pin assignment id and comments
				switch (IONum) //sets the properties based on the Port (IO0, IO1)
				{
					// Only IO0 also copies the current combo box selection into the assignment
					// tab. The other IO ports pass on just the comment.
					case nameof(ViewStrings.IO0):
						AssignInfo.IO0assign = IO0assign_cmbbox;
						AssignInfo.IO0assignComment = Comment;
						break;
					case nameof(ViewStrings.IO1):
						AssignInfo.ADR1IO1assignComment = Comment;
						break;
					case nameof(ViewStrings.IO2):
						AssignInfo.ADR2IO2assignComment = Comment;
						break;
					case nameof(ViewStrings.IO3):
						AssignInfo.DTx0IO3assignComment = Comment;
						break;
					case nameof(ViewStrings.IO4):
						AssignInfo.DTx1IO4assignComment = Comment;
						break;
					case nameof(ViewStrings.IO5):
						AssignInfo.DRx0IO5assignComment = Comment;
						break;
					case nameof(ViewStrings.IO6):
						AssignInfo.DRx1IO6assignComment = Comment;
						break;
					case nameof(ViewStrings.IO7):
						AssignInfo.IO7assignComment = Comment;
						break;
				}
				// The pin name is switched on separately from IONum, so a single call can update
				// both an IO comment and a named pin comment. A name that no case in the active
				// set handles is ignored without notice.
				if (_limitedPinSet)
				{
					// The limited pin set has no GPIO7, MISO, MOSI or SCK cases, so comments for
					// those pins are not stored here.
					switch (pinName)
					{
						case nameof(ViewStrings.GPIO0):
							AssignInfo.SIO0assignComment = Comment;
							break;
						case nameof(ViewStrings.GPIO1):
							AssignInfo.SIO1assignComment = Comment;
							break;
						case nameof(ViewStrings.GPIO2):
							AssignInfo.SIO2assignComment = Comment;
							break;
						case nameof(ViewStrings.GPIO3):
							AssignInfo.SIO3assignComment = Comment;
							break;
						case nameof(ViewStrings.GPIO4):
							AssignInfo.SIO4assignComment = Comment;
							break;
						case nameof(ViewStrings.SDA):
							AssignInfo.SDAassignComment = Comment;
							break;
						case nameof(ViewStrings.SCL):
							AssignInfo.SCLassignComment = Comment;
							break;
						case nameof(ViewStrings.ADR1):
							AssignInfo.ADR1assignComment = Comment;
							break;
						case nameof(ViewStrings.ADR2):
							AssignInfo.ADR2assignComment = Comment;
							break;
					}
				}
				else
				{
					// The full pin set adds GPIO7 and the SPI pins (MISO, MOSI, SCK) to the
					// limited set.
					switch (pinName)
					{
						case nameof(ViewStrings.GPIO0):
							AssignInfo.SIO0assignComment = Comment;
							break;
						case nameof(ViewStrings.GPIO1):
							AssignInfo.SIO1assignComment = Comment;
							break;
						case nameof(ViewStrings.GPIO2):
							AssignInfo.SIO2assignComment = Comment;
							break;
						case nameof(ViewStrings.GPIO3):
							AssignInfo.SIO3assignComment = Comment;
							break;
						case nameof(ViewStrings.GPIO4):
							AssignInfo.SIO4assignComment = Comment;
							break;
						case nameof(ViewStrings.GPIO7):
							AssignInfo.GPIO7assignComment = Comment;
							break;
						case nameof(ViewStrings.SDA):
							AssignInfo.SDAassignComment = Comment;
							break;
						case nameof(ViewStrings.SCL):
							AssignInfo.SCLassignComment = Comment;
							break;
						case nameof(ViewStrings.MISO):
							AssignInfo.MISOassignComment = Comment;
							break;
						case nameof(ViewStrings.MOSI):
							AssignInfo.MOSIassignComment = Comment;
							break;
						case nameof(ViewStrings.SCK):
							AssignInfo.SCKassignComment = Comment;
							break;
						case nameof(ViewStrings.ADR1):
							AssignInfo.ADR1assignComment = Comment;
							break;
						case nameof(ViewStrings.ADR2):
							AssignInfo.ADR2assignComment = Comment;
							break;
					}
				}
				//After we are done setting our values we can send the updated info to the Assign tab
				_notifyAssignTabChanged(propConst.strGenViewChanged, AssignInfo);
			}
		}

        /// <summary>
        /// Gets or sets the CLK1EN wrapper chk box.
        /// if CLK1EN checkbox is not checked, then ADR1 should be available.
        /// if CLK1EN checkbox is checked, then ADR1 should not be chaned.
        /// </summary>
        /// <value>
        /// The clk1enwrapper chk box.
        /// </value>
        public bool clk1enwrapper_chkbox
        {
            get
            {
                return clk1en_chkbox;
            }
            set
            {

                clk1en_chkbox = value;

                // sentfromassign1 is set when this change came from the assignment tab. In that
                // case the ADR1/IO1 combo box is left as the tab set it, so the two views do not
                // keep overwriting each other.
                if (!sentfromassign1)
                {
                    if (clk1en_chkbox)
                    {
                        //if clk1en is checked, we should set ADR1IO1assign_cmbbox as CLK1
                        ADR1IO1assign_cmbbox = ViewStrings.CLK1;
                    }
                    else
                    {
                        //if clk1en is uncheked, we should set ADR1IO1assign_cmbbox as ADR1
                        ADR1IO1assign_cmbbox = ViewStrings.ADR1;
                    }
                }
                // Clear the flag after every set, so that only the one change from the assignment
                // tab skips the combo box update. The next change made here drives ADR1/IO1 again.
                sentfromassign1 = false;
                _notifyPropertyChange(nameof(clk1enwrapper_chkbox));
            }
        }
        /// <summary>
        /// Gets or sets the CLK2EN wrapper chk box.
        /// if CLK2EN checkbox is not checked, then ADR2 should be available.
        /// if CLK2EN checkbox is checked, then ADR2 should not be chaned.
        /// </summary>
        /// <value>
        /// The clk2enwrapper chk box.
        /// </value>
        public bool clk2enwrapper_chkbox
        {
            get
            {
                return clk2en_chkbox;
            }
            set
            {

                clk2en_chkbox = value;

                // Same rule as clk1enwrapper_chkbox. A change that came from the assignment tab
                // leaves the ADR2/IO2 combo box alone.
                if (!sentfromassign2)
                {
                    if (clk2en_chkbox)
                    {
                        //if clk2en is checked, we should set ADR2IO2assign_cmbbox as CLK2
                        ADR2IO2assign_cmbbox = ViewStrings.CLK2;
                    }
                    else
                    {
                        //if clk2en is uncheked, we should set ADR2IO2assign_cmbbox as ADR2
                        ADR2IO2assign_cmbbox = ViewStrings.ADR2;
                    }
                }
                // Clear the flag so that it only covers the single change from the assignment tab.
                sentfromassign2 = false;
                _notifyPropertyChange(nameof(clk2enwrapper_chkbox));
            }
        }
        /// <summary>
        /// Gets or sets the CLK1 text in the CSR.
        /// </summary>
        /// <value>
        /// The value of the CLK1 in the CSR
        /// </value>
        public string Clk1Content
        {
            get => _clk1Content;
            set
            {
                _clk1Content = value;
                _notifyPropertyChange(nameof(Clk1Content));
            }
        }
        /// <summary>
        /// Gets or sets the CLK2 text in the CSR.
        /// </summary>
        /// <value>
        /// The value of the CLK2 in the CSR
        /// </value>
		public string Clk2Content
        {
            get => _clk2Content;
            set
            {
                _clk2Content = value;
                _notifyPropertyChange(nameof(Clk2Content));
            }
        }
        /// <summary>
        /// Gets or sets the RRSTRB text in the CSR.
        /// </summary>
        /// <value>
        /// The value of the RRSTRB in the CSR
        /// </value>
		public string RrstrbContent
        {
            get => _rrstrbContent;
            set
            {
                _rrstrbContent = value;
                _notifyPropertyChange(nameof(RrstrbContent));
            }
        }

        /// <summary>
        /// Rx interleave is available only when both Rx0 and Rx1 are on. Any other mix turns it
        /// off, and the enblRxInterleave setter raises the change that greys out the checkbox.
        /// </summary>
        public void CheckRxInterleaveGrayout(bool Rx0status, bool Rx1status)
        {
            if (Rx0status && Rx1status)
            {
                enblRxInterleave = true;
            }
            else
            {
                enblRxInterleave = false;
            }
        }

        /// <summary>
        /// Tx interleave is available only when both Tx0 and Tx1 are on. Any other mix turns it off
        /// through the enblTxInterleave setter.
        /// </summary>
        public void CheckTxInterleaveGrayout(bool Tx0status, bool Tx1status)
        {
            if (Tx0status && Tx1status)
            {
                enblTxInterleave = true;
            }
            else
            {
                enblTxInterleave = false;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enbl rx0].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enbl rx0]; otherwise, <c>false</c>.
        /// </value>
		public bool enblRx0
        {
            // The enable flags below are plain fields with no change notification. Setting one
            // after binding does not refresh the view until some other notification re-reads it.
            get => _enblRx0;
            set => _enblRx0 = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enbl rx1].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enbl rx1]; otherwise, <c>false</c>.
        /// </value>
		public bool enblRx1
        {
            get => _enblRx1;
            set => _enblRx1 = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enbl rx2].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enbl rx2]; otherwise, <c>false</c>.
        /// </value>
		public bool enblRx2
        {
            get => _enblRx2;
            set => _enblRx2 = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enbl rx3].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enbl rx3]; otherwise, <c>false</c>.
        /// </value>
		public bool enblRx3
        {
            get => _enblRx3;
            set => _enblRx3 = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enbl tx0].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enbl tx0]; otherwise, <c>false</c>.
        /// </value>
		public bool enblTx0
        {
            get => _enblTx0;
            set => _enblTx0 = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enbl tx1].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enbl tx1]; otherwise, <c>false</c>.
        /// </value>
		public bool enblTx1
        {
            get => _enblTx1;
            set => _enblTx1 = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enbl tx2].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enbl tx2]; otherwise, <c>false</c>.
        /// </value>
		public bool enblTx2
        {
            get => _enblTx2;
            set => _enblTx2 = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enbl tx3].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enbl tx3]; otherwise, <c>false</c>.
        /// </value>
		public bool enblTx3
        {
            get => _enblTx3;
            set => _enblTx3 = value;
        }

		/// <summary>
		/// Gets or sets a value indicating whether [Rx0 en chk box].
		/// </summary>
		/// <value>
		///   <c>true</c> if [Rx0 en chk box]; otherwise, <c>false</c>.
		/// </value>
		public bool Rx0En_chkBox
        {
            get => _rx0En_chkBox;
            set
            {
                _rx0En_chkBox = value;
				// The register view gets checkOn or checkOff, and the bound control gets a normal
				// property change. Both must fire so the register view and the UI stay in step.
				if (_rx0En_chkBox)
				{//checked
					_notifyGenViewPropertyChanged(nameof(Rx0En_chkBox), propConst.checkOn);
				}
				else
				{//unchecked
					_notifyGenViewPropertyChanged(nameof(Rx0En_chkBox), propConst.checkOff);
				}
								
				//Change interleave checkbox availability
				CheckRxInterleaveGrayout(_rx0En_chkBox, Rx1En_chkBox);

				//notify property changes
				_notifyPropertyChange(nameof(Rx0En_chkBox));
			}
        }

        /// <summary>
        /// Gets or sets a value indicating whether [Rx1 en chk box].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [Rx1 en chk box]; otherwise, <c>false</c>.
        /// </value>
		public bool Rx1En_chkBox
        {
            get => _rx1En_chkBox;
            set
            {
                _rx1En_chkBox = value;
				if (_rx1En_chkBox)
				{//checked
					_notifyGenViewPropertyChanged(nameof(Rx1En_chkBox), propConst.checkOn);
				}
				else
				{//unchecked
					_notifyGenViewPropertyChanged(nameof(Rx1En_chkBox), propConst.checkOff);
				}

				//Change interleave checkbox availability
				CheckRxInterleaveGrayout(Rx0En_chkBox, _rx1En_chkBox);

				//notify property changes
				_notifyPropertyChange(nameof(Rx1En_chkBox));
			}
        }

        /// <summary>
        /// Gets or sets a value indicating whether [Rx2 chk box].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [Rx2 chk box]; otherwise, <c>false</c>.
        /// </value>
		public bool chkRx2
        {
            get => _chkRx2;
            set
            {
                _chkRx2 = value;
                _notifyPropertyChange(nameof(chkRx2));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [Rx3 chk box].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [Rx3 chk box]; otherwise, <c>false</c>.
        /// </value>
		public bool chkRx3
        {
            get => _chkRx3;
            set
            {
                _chkRx3 = value;
                _notifyPropertyChange(nameof(chkRx3));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [Tx0 en chkbox].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [Tx0 en chkbox]; otherwise, <c>false</c>.
        /// </value>
		public bool Tx0En_chkbox
        {
            get => _tx0En_chkbox;
            set
            {
                _tx0En_chkbox = value;
                if (_tx0En_chkbox)
                {//checked
					_notifyGenViewPropertyChanged(nameof(Tx0En_chkbox), propConst.checkOn);
				}
                else
                {//unchecked
					_notifyGenViewPropertyChanged(nameof(Tx0En_chkbox), propConst.checkOff);
				}

				//Change interleave checkbox avaialability
				CheckTxInterleaveGrayout(_tx0En_chkbox, Tx1En_chkbox);

				//notify property changes
				_notifyPropertyChange(nameof(Tx0En_chkbox));
			}
        }

        /// <summary>
        /// Gets or sets a value indicating whether [Tx1 en chkbox].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [Tx1 en chkbox]; otherwise, <c>false</c>.
        /// </value>
		public bool Tx1En_chkbox
        {
            get => _tx1En_chkbox;
            set
            {
                _tx1En_chkbox = value;
                if (_tx1En_chkbox)
                {//checked
					_notifyGenViewPropertyChanged(nameof(Tx1En_chkbox), propConst.checkOn);
				}
                else
                {//unchecked
					_notifyGenViewPropertyChanged(nameof(Tx1En_chkbox), propConst.checkOff);
				}

				//Change interleave checkbox avaialability
				CheckTxInterleaveGrayout(Tx0En_chkbox, _tx1En_chkbox);

				//notify property changes
				_notifyPropertyChange(nameof(Tx1En_chkbox));
			}
        }

        /// <summary>
        /// Gets or sets a value indicating whether [Tx2 chk box].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [Tx2 chk box]; otherwise, <c>false</c>.
        /// </value>
		public bool chkTx2
        {
            get => _chkTx2;
            set
            {
                _chkTx2 = value;
                _notifyPropertyChange(nameof(chkTx2));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [Tx3 chk box].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [Tx3 chk box]; otherwise, <c>false</c>.
        /// </value>
		public bool chkTx3
        {
            get => _chkTx3;
            set
            {
                _chkTx3 = value;
                _notifyPropertyChange(nameof(chkTx3));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enbl PD m0 on S i o0].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enbl PD m0 on S i o0]; otherwise, <c>false</c>.
        /// </value>
		public bool enblPDM0onSIO0
        {
            get => _enblPDM0onSIO0;
            set => _enblPDM0onSIO0 = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enbl PD m1 on S i o1].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enbl PD m1 on S i o1]; otherwise, <c>false</c>.
        /// </value>
		public bool enblPDM1onSIO1
        {
            get => _enblPDM1onSIO1;
            set => _enblPDM1onSIO1 = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enbl clk on io7].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enbl clk on io7]; otherwise, <c>false</c>.
        /// </value>
		public bool enblClkOnIO7
        {
            get => _enblClkOnIO7;
            set => _enblClkOnIO7 = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [PD m0 onS io0].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [PD m0 onS io0]; otherwise, <c>false</c>.
        /// </value>
		public bool chkPDM0onSIO0
        {
            get => _chkPDM0onSIO0;
            set
            {
                _chkPDM0onSIO0 = value;
                _notifyPropertyChange(nameof(chkPDM0onSIO0));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [PD m1 on S i o1].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [PD m1 on S i o1]; otherwise, <c>false</c>.
        /// </value>
		public bool chkPDM1onSIO1
        {
            get => _chkPDM1onSIO1;
            set
            {
                _chkPDM1onSIO1 = value;
                _notifyPropertyChange(nameof(chkPDM1onSIO1));
            }
        }

        /// <summary>
        /// Gets or sets the content of the PDM CLK.
        /// </summary>
        /// <value>
        /// The content of the PDM CLK.
        /// </value>
        public string PdmclkContent
        {
            get => _pdmclkContent;
            set
            {
                _pdmclkContent = value;
                _notifyPropertyChange(nameof(PdmclkContent));
            }
        }

		/// <summary>
		/// Gets or sets a value indicating whether [PDM alt clk chkbox].
		/// </summary>
		/// <value>
		///   <c>true</c> if [PDM alt clk chkbox]; otherwise, <c>false</c>.
		/// </value>
		public bool PdmAltClk_chkbox
		{
			get => _pdmAltClk_chkbox;
			set
			{
				_pdmAltClk_chkbox = value;
				if (_pdmAltClk_chkbox)
				{//checked
					_notifyGenViewPropertyChanged(nameof(PdmAltClk_chkbox), propConst.checkOn);
				}
				else
				{//unchecked
					_notifyGenViewPropertyChanged(nameof(PdmAltClk_chkbox), propConst.checkOff);
				}
				_notifyPropertyChange(nameof(PdmAltClk_chkbox));
			}
		}

        /// <summary>
        /// Gets or sets the CMB TDM mode.
        /// </summary>
        /// <value>
        /// The CMB TDM mode.
        /// </value>
        public ObservableCollection<string> cmbTdmMode
        {
            // The lists behind the combo boxes are exposed directly. Replacing a collection raises
            // no property change, so the items should be edited in place.
            get => _cmbTdmMode;
            set => _cmbTdmMode = value;
        }

        /// <summary>
        /// Gets or sets the CMB TDM mode slave.
        /// </summary>
        /// <value>
        /// The CMB TDM mode slave.
        /// </value>
        public ObservableCollection<string> cmbTdmModeSlave
        {
            get => _cmbTdmModeSlave;
            set => _cmbTdmModeSlave = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enbl TDM mode].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enbl TDM mode]; otherwise, <c>false</c>.
        /// </value>
		public bool enblTdmMode
        {
            get => _enblTdmMode;
            set => _enblTdmMode = value;
        }

        /// <summary>
        /// Gets or sets the content of the TDM mode cmobobox.
        /// </summary>
        /// <value>
        /// The content of the TDM mode cmobobox.
        /// </value>
		public string tdmmode_cmbbox
        {
            get => _tdmmode_cmbbox;
            set
            {
                // The bound control is notified first. The register view then gets the raw
                // selected mode string for its port-specific displays.
                _tdmmode_cmbbox = value;
                _notifyPropertyChange(nameof(tdmmode_cmbbox));

				//For port specific displays
                _notifyGenViewPropertyChanged(nameof(tdmmode_cmbbox), value);
            }
        }

        /// <summary>
        /// Gets or sets the CMB TDM chnl.
        /// </summary>
        /// <value>
        /// The CMB TDM chnl.
        /// </value>
        public ObservableCollection<string> cmbTdmChnl
        {
            get => _cmbTdmChnl;
            set => _cmbTdmChnl = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enbl TDM chnl].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enbl TDM chnl]; otherwise, <c>false</c>.
        /// </value>
		public bool enblTdmChnl
        {
            get => _enblTdmChnl;
            set => _enblTdmChnl = value;
        }

        /// <summary>
        /// Gets or sets the content of the TDM ss cmbbox.
        /// </summary>
        /// <value>
        /// The content of the TDM ss cmbbox.
        /// </value>
		public string tdmss_cmbbox
        {
            get => _tdmss_cmbbox;
            set
            {
                // Only the register view is notified here. No property change is raised for the
                // bound control.
                _tdmss_cmbbox = value;
				//For port specific displays
				_notifyGenViewPropertyChanged(nameof(tdmss_cmbbox), value);
            }
        }

        /// <summary>
        /// Gets or sets the CMB TDM interf.
        /// </summary>
        /// <value>
        /// The CMB TDM interf.
        /// </value>
        public ObservableCollection<string> cmbTdmInterf
        {
            get => _cmbTdmInterf;
            set => _cmbTdmInterf = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enbl TDM interf].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enbl TDM interf]; otherwise, <c>false</c>.
        /// </value>
		public bool enblTdmInterf
        {
            get => _enblTdmInterf;
            set => _enblTdmInterf = value;
        }

        /// <summary>
        /// Gets or sets the s item TDM interf.
        /// </summary>
        /// <value>
        /// The s item TDM interf.
        /// </value>
		public string sItemTdmInterf
        {
            get => _sItemTdmInterf;
            set
            {
                // The register view gets the index of the selection within cmbTdmInterf, not the
                // text. A value that is not in the list is sent as -1.
                _sItemTdmInterf = value;

				//For port specific displays
				_notifyGenViewPropertyChanged(nameof(sItemTdmInterf), cmbTdmInterf.IndexOf(_sItemTdmInterf));
				_notifyPropertyChange(nameof(sItemTdmInterf));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enbl sync mode].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enbl sync mode]; otherwise, <c>false</c>.
        /// </value>
		public bool enblSyncMode
        {
            get => _enblSyncMode;
            set => _enblSyncMode = value;
        }

		/// <summary>
		/// Gets or sets a value indicating whether [alt checkbox].
		/// </summary>
		/// <value>
		///   <c>true</c> if [alt checkbox]; otherwise, <c>false</c>.
		/// </value>
		public bool alt_checkbox
        {
            get => _alt_checkbox;
            set
            {
                _alt_checkbox = value;
				// Only the register view is notified of this change. No property change is raised
				// for the UI.
				if (_alt_checkbox)
				{//checked
					_notifyGenViewPropertyChanged(nameof(alt_checkbox), propConst.checkOn);
				}
				else
				{//unchecked
					_notifyGenViewPropertyChanged(nameof(alt_checkbox), propConst.checkOff);
				}
			}
        }

		/// <summary>
		/// Gets or sets a value indicating whether [enbl sync pol].
		/// </summary>
		/// <value>
		///   <c>true</c> if [enbl sync pol]; otherwise, <c>false</c>.
		/// </value>
		public bool enblSyncPol
        {
            get => _enblSyncPol;
            set => _enblSyncPol = value;
        }

		/// <summary>
		/// Gets or sets a value indicating whether [inv chk sync pol].
		/// </summary>
		/// <value>
		///   <c>true</c> if [inv chk sync pol]; otherwise, <c>false</c>.
		/// </value>
		public bool inv_chkSyncPol
        {
            get => _inv_chkSyncPol;
            set
            {
                _inv_chkSyncPol = value;
                // Only the register view hears about sync polarity changes.
                if (_inv_chkSyncPol)
                {//checked
					_notifyGenViewPropertyChanged(nameof(inv_chkSyncPol), propConst.checkOn);
				}
                else
                {//unchecked
					_notifyGenViewPropertyChanged(nameof(inv_chkSyncPol), propConst.checkOff);
				}
			}
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enbl drx].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enbl drx]; otherwise, <c>false</c>.
        /// </value>
		public bool enblDRX
        {
            get => _enblDRX;
            set => _enblDRX = value;
        }

		/// <summary>
		/// Gets or sets a value indicating whether [RXBCLKINV chkbox].
		/// </summary>
		/// <value>
		///   <c>true</c> if [RXBCLKINV chkbox]; otherwise, <c>false</c>.
		/// </value>
		public bool RXBCLKINV_chkbox
        {
            get => _rxbclkinv_chkbox;
            set
            {
                _rxbclkinv_chkbox = value;
                // Only the register view is notified of the receive bit clock inversion setting.
                if (_rxbclkinv_chkbox)
                {//checked
					_notifyGenViewPropertyChanged(nameof(RXBCLKINV_chkbox), propConst.checkOn);
				}
                else
                {//unchecked
					_notifyGenViewPropertyChanged(nameof(RXBCLKINV_chkbox), propConst.checkOff);
				}
			}
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enbl DTX].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enbl DTX]; otherwise, <c>false</c>.
        /// </value>
		public bool enblDTX
        {
            get => _enblDTX;
            set => _enblDTX = value;
        }

		/// <summary>
		/// Gets or sets a value indicating whether [TXBCLKINV chkbox].
		/// </summary>
		/// <value>
		///   <c>true</c> if [TXBCLKINV chkbox]; otherwise, <c>false</c>.
		/// </value>
		public bool TXBCLKINV_chkbox
        {
            get => _txbclkinv_chkbox;
            set
            {
                _txbclkinv_chkbox = value;
                // Only the register view is notified of the transmit bit clock inversion setting.
                if (_txbclkinv_chkbox)
                {//checked
					_notifyGenViewPropertyChanged(nameof(TXBCLKINV_chkbox), propConst.checkOn);
				}
                else
                {//unchecked
					_notifyGenViewPropertyChanged(nameof(TXBCLKINV_chkbox), propConst.checkOff);
				}
			}
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enbl sync].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enbl sync]; otherwise, <c>false</c>.
        /// </value>
		public bool enblSync
        {
            get => _enblSync;
            set => _enblSync = value;
        }

		/// <summary>
		/// Gets or sets a value indicating whether [syncdis checkbox].
		/// </summary>
		/// <value>
		///   <c>true</c> if [syncdis checkbox]; otherwise, <c>false</c>.
		/// </value>
		public bool syncdis_chkbox
        {
            get => _syncdis_chkbox;
            set
            {
                _syncdis_chkbox = value;
				// A checked box sends checkOn to the register view and an unchecked box sends
				// checkOff, then the bound control is notified.
				_notifyGenViewPropertyChanged(nameof(syncdis_chkbox), _syncdis_chkbox ? propConst.checkOn : propConst.checkOff);
				_notifyPropertyChange(nameof(syncdis_chkbox));
			}
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enbl early sync].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enbl early sync]; otherwise, <c>false</c>.
        /// </value>
		public bool enblEarlySync
        {
            get => _enblEarlySync;
            set => _enblEarlySync = value;
        }

		/// <summary>
		/// Gets or sets a value indicating whether [early syncchk].
		/// </summary>
		/// <value>
		///   <c>true</c> if [early syncchk]; otherwise, <c>false</c>.
		/// </value>
		public bool Early_Syncchk
        {
            get => _early_Syncchk;
            set
            {
                _early_Syncchk = value;
                // Only the register view is notified of the early sync setting.
                if (_early_Syncchk)
                {//checked
					_notifyGenViewPropertyChanged(nameof(Early_Syncchk),propConst.checkOn);
				}
                else
                {//unchecked
					_notifyGenViewPropertyChanged(nameof(Early_Syncchk), propConst.checkOff);
				}
			}
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enbl Rx interleave].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enbl Rx interleave]; otherwise, <c>false</c>.
        /// </value>
		public bool enblRxInterleave
        {
            get => _enblRxInterleave;
            // This setter raises a change so that the interleave checkbox greys out or comes back
            // whenever CheckRxInterleaveGrayout runs.
            set
            {
                _enblRxInterleave = value;
                _notifyPropertyChange(nameof(enblRxInterleave));
            }
        }

		/// <summary>
		/// Gets or sets a value indicating whether [2p intl CHK rx interleave].
		/// </summary>
		/// <value>
		///   <c>true</c> if [2p intl CHK rx interleave]; otherwise, <c>false</c>.
		/// </value>
		public bool RX2PINTL_chkRxInterleave
        {
            get => _rx2pintl_chkRxInterleave;
            set
            {
                _rx2pintl_chkRxInterleave = value;
                // Turning on Rx two-port interleave also tells the register view to disable the
                // TDM channel setting, and turning it off enables it again. The two are kept
                // mutually exclusive.
                if (_rx2pintl_chkRxInterleave)
                {//checked
					_notifyGenViewPropertyChanged(nameof(RX2PINTL_chkRxInterleave), propConst.checkOn);
					_notifyGenViewPropertyChanged(nameof(enblTdmChnl), propConst.checkOff);
                }
                else
                {//unchecked
					_notifyGenViewPropertyChanged(nameof(RX2PINTL_chkRxInterleave), propConst.checkOff);
					_notifyGenViewPropertyChanged(nameof(enblTdmChnl), propConst.checkOn);
				}
				_notifyPropertyChange(nameof(RX2PINTL_chkRxInterleave));
			}
        }
    }
}
