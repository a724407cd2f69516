/*
 * View-model state for the PDM, I2S, offset and clock-output settings of a transceiver node, in
 * the partial BaseGenViewModel class. The properties come in pairs: an enbl* flag that says
 * whether a control may be used, and a value property. The value setter stores the UI value and
 * passes an encoded form to _notifyGenViewPropertyChanged under a key: "1"/"0", a list index, or a
 * divider code. Some setters also change other properties: the high-pass enable sets the
 * corner-frequency flag, each clock enable sets four divider/output flags, and the clock-1 divider
 * setters recompute txtclockoutput1. ComputeSyncOffsetMinValue sets the sync-offset lower bound
 * from the digits in the node name.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xaml;
using System;
using A2BControlUtility;
using System.Text.RegularExpressions;

namespace A2bControls.Transceiver.BaseViewModels.GeneralView
{
	public partial class BaseGenViewModel : INotifyPropertyChanged
	{
		/// <summary>
		/// One of the few enbl* flags here whose setter also calls _notifyPropertyChange. Most of
		/// the others only store the value.
		/// </summary>
		public bool enblTxInterleave
		{
			get { return _enblTxInterleave; }
			set
			{
				_enblTxInterleave = value;
				_notifyPropertyChange("enblTxInterleave");
			}
		}

		/// <summary>
		/// Besides the "1"/"0" value, this passes a new slider maximum under the key
		/// "txoffset_sliderMax": 0xF (15) while interleave is on, 0x3F (63) while it is off.
		/// TxOffset_sliderMax itself is not assigned here.
		/// </summary>
		public bool TX2PINTL_chkTxInterleave
		{
			get { return _txInterleave; }
			set
			{
				_txInterleave = value;
				if (_txInterleave)
				{
					_notifyGenViewPropertyChanged("TX2PINTL_chkTxInterleave", "1");
					_notifyGenViewPropertyChanged("txoffset_sliderMax", "0xF");
				}
				else
				{
					_notifyGenViewPropertyChanged("TX2PINTL_chkTxInterleave", "0");
					_notifyGenViewPropertyChanged("txoffset_sliderMax", "0x3F");
				}
				_notifyPropertyChange("TX2PINTL_chkTxInterleave");
			}
		}

		/// <summary>
		/// No notification is raised from this setter, so a bound control only sees the new value
		/// when something else triggers a refresh.
		/// </summary>
		public bool enblTristateBefore
		{
			get { return _enblTristateBefore; }
			set
			{
				_enblTristateBefore = value;
			}
		}

		/// <summary>
		/// Forwards "1"/"0" but does not call _notifyPropertyChange, unlike TSAfter's neighbours
		/// that do.
		/// </summary>
		public bool TSBefore_chkbox
		{
			get { return _tsBefore; }
			set
			{
				_tsBefore = value;
				if (_tsBefore)
				{
					_notifyGenViewPropertyChanged("TSBefore_chkbox", "1");
				}
				else
				{
					_notifyGenViewPropertyChanged("TSBefore_chkbox", "0");
				}
			}
		}

		public bool enblTristateAfter
		{
			get { return _enblTristateAfter; }
			set
			{
				_enblTristateAfter = value;
			}
		}

		public bool TSAfter_chkbox
		{
			get { return _tsAfter; }
			set
			{
				_tsAfter = value;
				if (_tsAfter)
				{
					_notifyGenViewPropertyChanged("TSAfter_chkbox", "1");
				}
				else
				{
					_notifyGenViewPropertyChanged("TSAfter_chkbox", "0");
				}
			}
		}

		public bool enblClockSustain
		{
			get { return _enblClockSustain; }
			set
			{
				_enblClockSustain = value;
			}
		}

		/// <summary>
		/// The encoding is inverted: a checked box (sustain disabled) sends "0", and an unchecked
		/// box sends "1".
		/// </summary>
		public bool susdis_chkClockSustain
		{
			get { return _clockSustainDisabled; }
			set
			{
				_clockSustainDisabled = value;
				if (_clockSustainDisabled)
				{
					_notifyGenViewPropertyChanged("susdis_chkClockSustain", "0");
				}
				else
				{
					_notifyGenViewPropertyChanged("susdis_chkClockSustain", "1");
				}
			}
		}

		/// <summary>
		/// The list setter only swaps the reference and raises no notification. A binding sees a
		/// new list only if it was assigned before the binding read it.
		/// </summary>
		public ObservableCollection<string> cmbPdmRate
		{
			get { return _pdmRateItems; }
			set { _pdmRateItems = value; }
		}

		public bool enblPdmRate
		{
			get { return _enblPdmRate; }
			set
			{
				_enblPdmRate = value;
			}
		}

		/// <summary>
		/// The selected rate text is forwarded unchanged as the value.
		/// </summary>
		public string pdmRate_cmbbox
		{
			get { return _pdmRate; }
			set
			{
				_pdmRate = value;
				_notifyGenViewPropertyChanged("pdmRate_cmbbox", value);
				_notifyPropertyChange("pdmRate_cmbbox");
			}
		}

		public ObservableCollection<string> cmbPdmSlots0
		{
			get { return _pdmSlots0Items; }
			set { _pdmSlots0Items = value; }
		}

		/// <summary>
		/// Reads back through the getter, which returns the field just assigned, so the branch
		/// follows the new value.
		/// </summary>
		public bool PDM0EN_chkbox
		{
			get { return _pdm0Enabled; }
			set
			{
				_pdm0Enabled = value;
				if (PDM0EN_chkbox)
					_notifyGenViewPropertyChanged("PDM0EN_chkbox", "1");
				else
					_notifyGenViewPropertyChanged("PDM0EN_chkbox", "0");
				_notifyPropertyChange("PDM0EN_chkbox");
			}
		}

		/// <summary>
		/// Forwarding depends on _enblPdmSection. While the PDM section is off, the value is stored
		/// and _notifyPropertyChange still runs, but nothing goes to _notifyGenViewPropertyChanged.
		/// </summary>
		public string Pdm0Slots_cmbbox
		{
			get { return _pdm0Slots; }
			set
			{
				_pdm0Slots = value;
				if (_enblPdmSection)
				{
					// This is an exact string match. "MSB first" sends "0"; any other text, null
					// included, sends "1".
					if (_pdm0Slots == "MSB first")
						_notifyGenViewPropertyChanged("Pdm0Slots_cmbbox", "0");
					else
						_notifyGenViewPropertyChanged("Pdm0Slots_cmbbox", "1");
				}
				_notifyPropertyChange("Pdm0Slots_cmbbox");
			}
		}

		public ObservableCollection<string> cmbPdmSlots1
		{
			get { return _pdmSlots1Items; }
			set { _pdmSlots1Items = value; }
		}

		public bool PDM1EN_chkbox
		{
			get { return _pdm1Enabled; }
			set
			{
				_pdm1Enabled = value;
				if (PDM1EN_chkbox)
					_notifyGenViewPropertyChanged("PDM1EN_chkbox", "1");
				else
					_notifyGenViewPropertyChanged("PDM1EN_chkbox", "0");
				_notifyPropertyChange("PDM1EN_chkbox");
			}
		}

		/// <summary>
		/// The gate reads enblPdmSlots1, which returns _pdm1Enabled, the same field as
		/// PDM1EN_chkbox. So slot changes are forwarded only while PDM1 is checked, unlike PDM0,
		/// which is gated on the section flag.
		/// </summary>
		public string Pdm1Slots_cmbbox
		{
			get { return _pdm1Slots; }
			set
			{
				_pdm1Slots = value;
				if (enblPdmSlots1)
				{
					if (_pdm1Slots == "MSB first")
						_notifyGenViewPropertyChanged("Pdm1Slots_cmbbox", "0");
					else
						_notifyGenViewPropertyChanged("Pdm1Slots_cmbbox", "1");
				}
				_notifyPropertyChange("Pdm1Slots_cmbbox");
			}
		}

		public ObservableCollection<string> cmbPdmData
		{
			get { return _pdmDataItems; }
			set { _pdmDataItems = value; }
		}

		public bool enblPdmData
		{
			get { return _enblPdmData; }
			set
			{
				_enblPdmData = value;
			}
		}

		/// <summary>
		/// Forwards the text but calls no _notifyPropertyChange, so the UI is not told of changes
		/// made from code.
		/// </summary>
		public string PdmDest_cmbbox
		{
			get { return _pdmDest; }
			set
			{
				_pdmDest = value;
				_notifyGenViewPropertyChanged("PdmDest_cmbbox", value);
			}
		}

		public ObservableCollection<string> cmbCornerFreq
		{
			get { return _cornerFreqItems; }
			set { _cornerFreqItems = value; }
		}

		/// <summary>
		/// Raises a notification because hpfen_chkbox assigns it from code and the bound control
		/// must update.
		/// </summary>
		public bool enblCornerFreq
		{
			get { return _enblCornerFreq; }
			set
			{
				_enblCornerFreq = value;
				_notifyPropertyChange("enblCornerFreq");
			}
		}

		/// <summary>
		/// The value sent is the position of the selected text in cmbCornerFreq, not the text
		/// itself. The third item sends 2; text not in the list sends -1, the result IndexOf gives
		/// for a missing item.
		/// </summary>
		public string hpfcorner_cmbbox
		{
			get { return _hpfCorner; }
			set
			{
				_hpfCorner = value;
				_notifyGenViewPropertyChanged("hpfcorner_cmbbox", cmbCornerFreq.IndexOf(_hpfCorner));
				_notifyPropertyChange("hpfcorner_cmbbox");
			}
		}

		public bool enblPDMSlots0
		{
			get { return _enblPdmSlots0; }
			set
			{
				_enblPdmSlots0 = value;
			}
		}

		/// <summary>
		/// Same "1"/"0" pattern as PDM0EN_chkbox, and it also notifies the UI.
		/// </summary>
		public bool PDM0FFRST_chkbox
		{
			get { return _pdm0FifoReset; }
			set
			{
				_pdm0FifoReset = value;
				if (_pdm0FifoReset)
				{
					_notifyGenViewPropertyChanged("PDM0FFRST_chkbox", "1");
				}
				else
				{
					_notifyGenViewPropertyChanged("PDM0FFRST_chkbox", "0");
				}
				_notifyPropertyChange("PDM0FFRST_chkbox");
			}
		}

		public bool PDM1FFRST_chkbox
		{
			get { return _pdm1FifoReset; }
			set
			{
				_pdm1FifoReset = value;
				if (_pdm1FifoReset)
				{
					_notifyGenViewPropertyChanged("PDM1FFRST_chkbox", "1");
				}
				else
				{
					_notifyGenViewPropertyChanged("PDM1FFRST_chkbox", "0");
				}
				_notifyPropertyChange("PDM1FFRST_chkbox");
			}
		}

		public bool enblHighPassFilter
		{
			get { return _enblHighPassFilter; }
			set
			{
				_enblHighPassFilter = value;
			}
		}

		/// <summary>
		/// Forwarding and the corner-frequency enable are both skipped while _enblPdmSection is
		/// false. In that case only the stored value and the notification change, and
		/// enblCornerFreq keeps its old state.
		/// </summary>
		public bool hpfen_chkbox
		{
			get { return _hpfEnabled; }
			set
			{
				_hpfEnabled = value;
				if (_enblPdmSection)
				{
					if (_hpfEnabled)
					{
						_notifyGenViewPropertyChanged("hpfen_chkbox", "1");
						// Turning the filter on also enables the corner-frequency combo box, and
						// turning it off disables it.
						enblCornerFreq = true;
					}
					else
					{
						_notifyGenViewPropertyChanged("hpfen_chkbox", "0");
						enblCornerFreq = false;
					}
				}
				_notifyPropertyChange("hpfen_chkbox");
			}
		}

		public bool enblInvClk
		{
			get { return _enblInvClk; }
			set
			{
				_enblInvClk = value;
			}
		}

		/// <summary>
		/// Only stores the value. No key is sent to _notifyGenViewPropertyChanged for clock
		/// inversion from this setter.
		/// </summary>
		public bool chkInvClk
		{
			get { return _invClk; }
			set
			{
				_invClk = value;
			}
		}

		/// <summary>
		/// Separate from enblPDMSection below: this flag is only stored and notified, and no setter
		/// here reads it.
		/// </summary>
		public bool enblGenPDMSection
		{
			get { return _enblGenPdmSection; }
			set
			{
				_enblGenPdmSection = value;
				_notifyPropertyChange("enblGenPDMSection");
			}
		}

		/// <summary>
		/// Read by Pdm0Slots_cmbbox and hpfen_chkbox to decide whether their values are forwarded,
		/// so set it before those values for them to take effect.
		/// </summary>
		public bool enblPDMSection
		{
			get { return _enblPdmSection; }
			set
			{
				_enblPdmSection = value;
				_notifyPropertyChange("enblPDMSection");
			}
		}

		/// <summary>
		/// Shares _pdm1Enabled with PDM1EN_chkbox. Setting either one changes what the other
		/// returns, but this setter forwards nothing and notifies only under its own name.
		/// </summary>
		public bool enblPdmSlots1
		{
			get { return _pdm1Enabled; }
			set
			{
				_pdm1Enabled = value;
				_notifyPropertyChange("enblPdmSlots1");
			}
		}

		/// <summary>
		/// The slider position is passed as a uint, not as a string like the checkbox values.
		/// </summary>
		public uint TxOffset_slider
		{
			get { return _txoffset_slider; }
			set
			{
				_txoffset_slider = value;
				_notifyGenViewPropertyChanged("TxOffset_slider", value);
				_notifyPropertyChange("TxOffset_slider");
			}
		}

		/// <summary>
		/// The Min and Max setters for the Tx and Rx sliders store the bound without any
		/// notification.
		/// </summary>
		public uint TxOffset_sliderMin
		{
			get { return _txoffset_sliderMin; }
			set
			{
				_txoffset_sliderMin = value;
			}
		}

		public uint TxOffset_sliderMax
		{
			get { return _txoffset_sliderMax; }
			set
			{
				_txoffset_sliderMax = value;
			}
		}

		public uint RxOffset_slider
		{
			get { return _rxoffset_slider; }
			set
			{
				_rxoffset_slider = value;
				_notifyGenViewPropertyChanged("RxOffset_slider", value);
				_notifyPropertyChange("RxOffset_slider");
			}
		}

		public uint RxOffset_sliderMin
		{
			get { return _rxoffset_sliderMin; }
			set
			{
				_rxoffset_sliderMin = value;
			}
		}

		public uint RxOffset_sliderMax
		{
			get { return _rxoffset_sliderMax; }
			set
			{
				_rxoffset_sliderMax = value;
			}
		}

		/// <summary>
		/// Signed, because ComputeSyncOffsetMinValue gives a negative lower bound.
		/// </summary>
		public int SyncOffset_slider
		{
			get { return _syncoffset_slider; }
			set
			{
				_syncoffset_slider = value;
				_notifyGenViewPropertyChanged("SyncOffset_slider", value);
				_notifyPropertyChange("SyncOffset_slider");
			}
		}

		/// <summary>
		/// Unlike SyncOffset_sliderMax, this setter notifies, so a bound slider picks up the
		/// minimum computed from the node number.
		/// </summary>
		public int SyncOffset_sliderMin
		{
			get { return _syncoffset_sliderMin; }
			set
			{
				_syncoffset_sliderMin = value;
				_notifyPropertyChange("SyncOffset_sliderMin");
			}
		}

		public int SyncOffset_sliderMax
		{
			get { return _syncoffset_sliderMax; }
			set
			{
				_syncoffset_sliderMax = value;
			}
		}

		/// <summary>
		/// Does nothing for a null or empty node name.
		/// </summary>
		public void ComputeSyncOffsetMinValue()
		{
			string nodeName = oNodeProp.Policy.NodeName;
			if (nodeName == "" || nodeName == null)
				return;
			// For a name such as "Node3" the number is 3, so the minimum becomes -32 - 8*3 = -56.
			// Node 15 gives -152, and node 0 gives -32.
			int nodenum = ParseNodeNumFromName(nodeName);
			// Numbers outside 0..15, and the -1 returned when no number is found, leave the
			// previous minimum unchanged.
			if (nodenum >= 0 && nodenum <= 0xF)
				this.SyncOffset_sliderMin = -32 - 8 * nodenum;
		}

		/// <summary>
		/// Returns the first run of decimal digits in the name as an int, or -1 if there are none.
		/// For "Slave12A4" that is 12.
		/// </summary>
		public int ParseNodeNumFromName(string sNodeName)
		{
			Match s = Regex.Match(sNodeName, @"[0-9]+");
			int n = -1;
			// A digit run too long for an int makes TryParse fail, and the method falls back to
			// -1.
			if (s.Success)
				if (!int.TryParse(s.Value, out n))
					n = -1;
			return n;
		}

		public bool enblStrobeInIO7
		{
			get { return _enblStrobeInIO7; }
			set
			{
				_enblStrobeInIO7 = value;
			}
		}

		/// <summary>
		/// Same "1"/"0" forwarding as the other checkboxes, followed by a UI notification.
		/// </summary>
		public bool Enstrb_chkbox
		{
			get { return _enstrb; }
			set
			{
				_enstrb = value;
				if (_enstrb)
				{
					_notifyGenViewPropertyChanged("Enstrb_chkbox", "1");
				}
				else
				{
					_notifyGenViewPropertyChanged("Enstrb_chkbox", "0");
				}
				_notifyPropertyChange("Enstrb_chkbox");
			}
		}

		public bool enblClkOutOnADR1
		{
			get { return _enblClkOutOnADR1; }
			set
			{
				_enblClkOutOnADR1 = value;
			}
		}

		public bool enblClkOutOnADR2
		{
			get { return _enblClkOutOnADR2; }
			set
			{
				_enblClkOutOnADR2 = value;
			}
		}

		/// <summary>
		/// The notification for this property is raised first, then the four clock-1 enable flags
		/// are set to match the checkbox, and only then is the value forwarded.
		/// </summary>
		public bool clk1en_chkbox
		{
			get { return _clk1Enabled; }
			set
			{
				_clk1Enabled = value;
				_notifyPropertyChange("clk1en_chkbox");
				if (_clk1Enabled)
				{
					enblpredivFactor1 = true;
					enblpostdivFactor1 = true;
					enblclockoutput1 = true;
					enblclockinvert1 = true;
					_notifyGenViewPropertyChanged("clk1en_chkbox", "1");
				}
				else
				{
					enblpredivFactor1 = false;
					enblpostdivFactor1 = false;
					enblclockoutput1 = false;
					enblclockinvert1 = false;
					_notifyGenViewPropertyChanged("clk1en_chkbox", "0");
				}
			}
		}

		/// <summary>
		/// Same effect as clk1en_chkbox, written with chained assignments.
		/// </summary>
		public bool clk2en_chkbox
		{
			get { return _clk2Enabled; }
			set
			{
				_clk2Enabled = value;
				_notifyPropertyChange("clk2en_chkbox");
				bool b;
				if (_clk2Enabled)
				{
					// The chain sets enblclockinvert2, then b, then enblclockoutput2 to the same
					// value, and the next line copies b to both divider flags. So all four take
					// the checkbox state.
					enblclockoutput2 = b = enblclockinvert2 = true;
					enblpredivFactor2 = enblpostdivFactor2 = b;
					_notifyGenViewPropertyChanged("clk2en_chkbox", "1");
				}
				else
				{
					enblclockoutput2 = b = enblclockinvert2 = false;
					enblpredivFactor2 = enblpostdivFactor2 = b;
					_notifyGenViewPropertyChanged("clk2en_chkbox", "0");
				}
			}
		}

		public ObservableCollection<string> cmbI2SRate
		{
			get { return _i2sRateItems; }
			set { _i2sRateItems = value; }
		}

		/// <summary>
		/// Forwards the rate text unchanged, then notifies.
		/// </summary>
		public string i2srate_cmbbox
		{
			get { return _i2sRate; }
			set
			{
				_i2sRate = value;
				_notifyGenViewPropertyChanged("i2srate_cmbbox", value);
				_notifyPropertyChange("i2srate_cmbbox");
			}
		}

		public bool enblI2SRate
		{
			get { return _enblI2SRate; }
			set
			{
				_enblI2SRate = value;
			}
		}

		public bool enblshareSlots
		{
			get { return _enblShareSlots; }
			set
			{
				_enblShareSlots = value;
			}
		}

		/// <summary>
		/// Forwards "1"/"0" without a UI notification.
		/// </summary>
		public bool Share_chkbox
		{
			get { return _share; }
			set
			{
				_share = value;
				if (_share)
				{
					_notifyGenViewPropertyChanged("Share_chkbox", "1");
				}
				else
				{
					_notifyGenViewPropertyChanged("Share_chkbox", "0");
				}
			}
		}

		public bool enblreduceRetranmit
		{
			get { return _enblReduceRetransmit; }
			set
			{
				_enblReduceRetransmit = value;
			}
		}

		/// <summary>
		/// The key sent is "Reduce_Retranmit", not the property name, so the receiver must match
		/// that key.
		/// </summary>
		public bool reduce_Retranmitchkbox
		{
			get { return _reduceRetransmit; }
			set
			{
				_reduceRetransmit = value;
				if (_reduceRetransmit)
				{
					_notifyGenViewPropertyChanged("Reduce_Retranmit", "1");
				}
				else
				{
					_notifyGenViewPropertyChanged("Reduce_Retranmit", "0");
				}
			}
		}

		public ObservableCollection<string> cmbstrobeDirtn
		{
			get { return _strobeDirtnItems; }
			set { _strobeDirtnItems = value; }
		}

		/// <summary>
		/// Despite the chkbox name this holds a combo-box item text. It forwards under the key
		/// "Strbdir".
		/// </summary>
		public string strbdir_strobeDirtnchkbox
		{
			get { return _strobeDirtn; }
			set
			{
				_strobeDirtn = value;
				// Only this exact text, trailing period included, sends "1". Any other item, or
				// null, sends "0".
				if (_strobeDirtn == "Latch I2S data on falling edge.")
				{
					_notifyGenViewPropertyChanged("Strbdir", "1");
				}
				else
				{
					_notifyGenViewPropertyChanged("Strbdir", "0");
				}
			}
		}

		public bool enblstrobeDirtn
		{
			get { return _enblStrobeDirtn; }
			set
			{
				_enblStrobeDirtn = value;
			}
		}

		public ObservableCollection<string> cmbsyncOff
		{
			get { return _syncOffItems; }
			set { _syncOffItems = value; }
		}

		/// <summary>
		/// Forwards the selected text under the key "RRSOFFSET_rrsoffset_cmbbox" with no UI
		/// notification.
		/// </summary>
		public string rrsoffset_cmbbox
		{
			get { return _rrsOffset; }
			set
			{
				_rrsOffset = value;
				_notifyGenViewPropertyChanged("RRSOFFSET_rrsoffset_cmbbox", value);
			}
		}

		public bool enblsyncOff
		{
			get { return _enblSyncOff; }
			set
			{
				_enblSyncOff = value;
			}
		}

		/// <summary>
		/// Same forward-then-notify pattern as enxbit_chkbox below.
		/// </summary>
		public bool envlsb_chkbox
		{
			get { return _envlsb; }
			set
			{
				_envlsb = value;
				if (_envlsb)
					_notifyGenViewPropertyChanged("envlsb_chkbox", "1");
				else
					_notifyGenViewPropertyChanged("envlsb_chkbox", "0");
				_notifyPropertyChange("envlsb_chkbox");
			}
		}

		public bool enxbit_chkbox
		{
			get { return _enxbit; }
			set
			{
				_enxbit = value;
				if (_enxbit)
					_notifyGenViewPropertyChanged("enxbit_chkbox", "1");
				else
					_notifyGenViewPropertyChanged("enxbit_chkbox", "0");
				_notifyPropertyChange("enxbit_chkbox");
			}
		}

		public bool enblreducedRatebits
		{
			get { return _enblReducedRateBits; }
			set
			{
				_enblReducedRateBits = value;
			}
		}

		public ObservableCollection<string> cmbpredivFactor1
		{
			get { return _predivFactor1Items; }
			set { _predivFactor1Items = value; }
		}

		/// <summary>
		/// Stores the pre-divide choice, forwards a code for it, and recomputes _clk1TotalDivider
		/// using the current post-divide text in clk1div_cmbbox.
		/// </summary>
		public string clk1pdiv_cmbbox
		{
			get { return _clk1PreDiv; }
			set
			{
				_clk1PreDiv = value;
				// The bypass item sends "2" and multiplies the post-divide by 32; every other item
				// sends "32" and multiplies by 2. A post-divide that Convert.ToInt32 cannot parse
				// throws FormatException, while a null one converts to 0.
				if (_clk1PreDiv == "Pre-divide Bypassed")
				{
					_notifyGenViewPropertyChanged("clk1pdiv_cmbbox", "2");
					_clk1TotalDivider = 32 * Convert.ToInt32(clk1div_cmbbox);
				}
				else
				{
					_notifyGenViewPropertyChanged("clk1pdiv_cmbbox", "32");
					_clk1TotalDivider = 2 * Convert.ToInt32(clk1div_cmbbox);
				}
				// Output frequency is 98304000 divided by the total divider; with the bypass item
				// and a post-divide of "4" the divider is 32 * 4 = 128, giving 768000. Before any
				// post-divide is chosen the divider is 0, and the shown frequency is left as it is.
				if (_clk1TotalDivider != 0)
				{
					int val = 98304000 / _clk1TotalDivider;
					txtclockoutput1 = val.ToString();
				}
			}
		}

		public bool enblpredivFactor1
		{
			get { return _enblPredivFactor1; }
			set
			{
				_enblPredivFactor1 = value;
				_notifyPropertyChange("enblpredivFactor1");
			}
		}

		public ObservableCollection<string> cmbpostdivFactor1
		{
			get { return _postdivFactor1Items; }
			set { _postdivFactor1Items = value; }
		}

		/// <summary>
		/// Sets the post-divide, forwards its register code, then recomputes the total divider and
		/// the shown frequency.
		/// </summary>
		public string clk1div_cmbbox
		{
			get { return _clk1Div; }
			set
			{
				_clk1Div = value;
				// The code is value/2 - 1: "4" sends "1" and "8" sends "3". A null value converts
				// to 0 and sends "-1".
				_notifyGenViewPropertyChanged("CLK1DIV_clk1div_cmbbox", (Convert.ToInt32(_clk1Div) / 2 - 1).ToString());
				// Recomputes the total divider from the current pre-divide selection, in the same
				// way as clk1pdiv_cmbbox.
				_clk1TotalDivider = (_clk1PreDiv == "Pre-divide Bypassed" ? 32 : 2) * Convert.ToInt32(clk1div_cmbbox);
				// With pre-divide not bypassed and "4" selected, the divider is 2*4 = 8, giving
				// 12288000. A value that converts to 0 makes the divider 0, and this division
				// throws DivideByZeroException.
				int val = 98304000 / _clk1TotalDivider;
				txtclockoutput1 = val.ToString();
			}
		}
	}
}
