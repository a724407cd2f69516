/*
 * Keeps the register view state for one transceiver node and passes register edits and reads to
 * listeners through events. aA2BAddrRegValMap maps each register address to its name, current
 * value and reset value. Assigning nodeProp replays the node's register list through
 * regAddrValPairList, which raises updateView for each pair and copies its value into the map.
 * Setting regAddress and then regValue raises a single-register event, and assigning regToWrite or
 * regToRead raises a batch event. ExportRegisters writes a tab-separated text file, and
 * ImportRegisters reads that format back and reapplies its values by reassigning nodeProp.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.RegModel;
using A2B.A2bControls.Transceiver.BaseViewModels.ViewModelEvents;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using A2bControls.Transceiver.Main.AD242x.AD2428Config.viewModelHelper;
using System.Text.RegularExpressions;


namespace A2B.A2bControls.Transceiver.BaseViewModels.RegisterView
{
    /// <summary>
    /// Implements the base view model for the registers
    /// </summary>
    public class BaseRegViewModel : INotifyPropertyChanged
    {

        /// ///Begin///////////User Defined Variables and Properties / Functions/////////////////////////////
        public Dictionary<uint, A2BRegNameValMap> aA2BAddrRegValMap = new Dictionary<uint, A2BRegNameValMap>();
        
        /// <summary>
        /// Written into the export header and compared with the node type in an imported file's
        /// header.
        /// </summary>
        public string nodeType = String.Empty;
       
        /// <summary>
        /// Registers to be written as a list and raise event.
        /// </summary>
        private List<int> _regToWrite = new List<int>();
        /// <summary>
        /// Only assigning a new list raises registerWriteRead, with the read flag false. Adding to
        /// or removing from the current list raises nothing.
        /// </summary>
        public List<int> regToWrite
        {
            get { return _regToWrite; }
            set
            {
                _regToWrite = value;
                Raise_regPropertyChanged(_regToWrite, false);
            }
        }

        private List<int> _regToRead = new List<int>();

        /// <summary>
        /// Registers to be read as a list and raise event.
        /// </summary>
        public List<int> regToRead
        {
            get { return _regToRead; }
            // Same as regToWrite, except that the event carries the flag true to mark a read.
            set
            {
                _regToRead = value;
                Raise_regPropertyChanged(_regToRead, true);
            }
        }
        /// <summary>
        /// To be used by selfhalregmap.cs to notify for register write/read
        /// </summary>
        public event EventHandler<RegisterViewPropChangedEvent> regPropertyChanged;
        /// <summary>
        /// Raises the single-register event. Its only caller is the regValue setter, so it always
        /// pairs the value with whatever regAddress holds at that moment.
        /// </summary>
        void Raise_regPropertyChanged(int addr, int val)
        {
            if (regPropertyChanged != null)
            {
                RegisterViewPropChangedEvent regWR = new RegisterViewPropChangedEvent(addr, val);
                regPropertyChanged(this, regWR);
            }
        }

        /// <summary>
		/// To be used by selfhalregmap.cs to read and write bunch of registers
        /// </summary>
        public event EventHandler<RegisterViewPropChangedEvent> registerWriteRead;
        /// <summary>
        /// Batch overload: it carries the whole address list and a flag that is true for regToRead
        /// and false for regToWrite.
        /// </summary>
        void Raise_regPropertyChanged(List<int> value, Boolean isReadOrWrite)
        {
            if (registerWriteRead != null)
            {
                RegisterViewPropChangedEvent regWR = new RegisterViewPropChangedEvent(value, isReadOrWrite);
                registerWriteRead(this, regWR);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Called only by the enblbtnRead and enblbtnWrite setters, so none of the other properties
        /// here notify data binding.
        /// </summary>
        void Raise_PropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChangedEventArgs p = new PropertyChangedEventArgs(name);
                PropertyChanged(this, p);
            }
        }

        /// <summary>
        /// To be used by RegCtrl_Generic.xaml.cs a triggerder event , when write button is pressed
        /// </summary>
        private RegAddrValPair _regAddrValPair;
        /// <summary>
        /// A non-null pair raises updateView through updateViewVal. A null pair is stored but
        /// raises nothing.
        /// </summary>
        public RegAddrValPair regAddrValPair
        {
            get { return _regAddrValPair; }
            set
            {
                _regAddrValPair = value;
                if (_regAddrValPair != null)
                {
                    updateViewVal();
                }
            }
        }
        /// <summary>
        /// To hold the register address to be read or written
        /// </summary>
        private int _regAddress;
        /// <summary>
        /// Setting the address raises nothing; the event fires when regValue is set afterwards.
        /// </summary>
        public int regAddress
        {
            get { return _regAddress; }
            set
            {
                _regAddress = value;
            }
        }
        /// <summary>
        /// To hold the regiter value to be read or written
        /// </summary>
        private int _regValue;

        public int regValue
        {
            get { return _regValue; }
            set
            {
                _regValue = value;
                // Uses the current _regAddress, so callers must set regAddress before regValue, as
                // ImportRegisters does for each row.
                Raise_regPropertyChanged(_regAddress, _regValue);
            }
        }

        private List<RegAddrValPair> _regAddrValPairList;
        /// <summary>
        /// For each pair, it first raises updateView by assigning regAddrValPair. It then copies
        /// the value into nCurrRegVal if the address is a key in the map.
        /// </summary>
        public List<RegAddrValPair> regAddrValPairList
        {
            get { return _regAddrValPairList; }
            set
            {
                _regAddrValPairList = value;
                if (value != null)
                {

                    ////UPDTAE REGISTER UI FROM MODEL
                    foreach (RegAddrValPair list in _regAddrValPairList)
                    {
                        regAddrValPair = list;

                        if (aA2BAddrRegValMap.ContainsKey((uint)list.RegAddr))
                        {
                            // Values below 3 for the register named SlaveConfig are raised to 3,
                            // and the list item itself is changed. updateView for that pair has
                            // already fired with the old value, so a RegVal of 1 reaches the view
                            // as 1 but the map and the list as 3.
                            if (((long)GetKeyFromName("SlaveConfig") == list.RegAddr) && (list.RegVal < 3))
                            {
                                list.RegVal = 3;
                            }
                            aA2BAddrRegValMap[(uint)list.RegAddr].nCurrRegVal = (uint)list.RegVal;
                        }

                    }

                }
            }
        }
        public event EventHandler<ChangeRegisterview> updateView;
        public event EventHandler<ChangeRegisterview> updateAddrValMap;
        /// <summary>
        /// The address string is the master-register prefix followed by the decimal address; for
        /// example, RegAddr 26 becomes the prefix followed by "26". _regAddrValPair must be
        /// non-null, which the regAddrValPair setter checks before calling.
        /// </summary>
        public void updateViewVal()
        {
            ChangeRegisterview updateRegView = new ChangeRegisterview();
            updateRegView.regAddr = TransceiverConstants.MASTERREG_REGADDR + Convert.ToString(_regAddrValPair.RegAddr);
            updateRegView.regVal = _regAddrValPair.RegVal;

            updateView?.Invoke(this, updateRegView);


        }
        /// <summary>
        /// Updates the Register View when UI is updated
        /// </summary>
        public void _getGeneralViewModelUpdateNotification(object sender, A2BPropChangedEventHandlerArgs e)
        {

            /// Updates the Register View when UI is updated
            ChangeRegisterview updateRegView = new ChangeRegisterview();

            // Builds the address key the same way as updateViewVal so that listeners can match
            // both sources.
            updateRegView.regAddr = TransceiverConstants.MASTERREG_REGADDR + e.regAddr.ToString();
            updateRegView.regVal = e.regVal;

            // Updates sent by a ViewModelHelper go only to updateAddrValMap, and the method
            // returns. Any other sender goes to updateView.
            if (sender is ViewModelHelper)
            {
                updateAddrValMap?.Invoke(this, updateRegView);
                return;
            }
            
            updateView?.Invoke(this, updateRegView);


        }
        /// ///END///////////User Defined Variables and Properties / Functions/////////////////////////////

        /// ///Begin///////Node Prop: Defines NodeProp properties to hold Node related information /////////////
        private NodeProp _nodeProp;
        /// <summary>
        /// Assigning a non-null node replays its RegValue list into the view and the map.
        /// ImportRegisters assigns nodeProp to itself to trigger this replay.
        /// </summary>
        public NodeProp nodeProp
        {
            get { return _nodeProp; }
            set
            {
                _nodeProp = value;
                if (value != null)
                {
                    
                    regAddrValPairList = _nodeProp.RegValue;
                }

            }
        }
        /// ///END///////Node Prop: Defines NodeProp properties to hold Node related information /////////////

        /// ///Begin///////Variant TRXCTRL: Defines TRXCTRL property to hold change related to TRXCTRL /////////////
        private bool _enblbtnRead = true;
        public bool enblbtnRead
        {
            get { return _enblbtnRead; }
            set { _enblbtnRead = value; Raise_PropertyChanged("enblbtnRead"); }
        }
        private bool _enblbtnWrite = true;
        public bool enblbtnWrite
        {
            get { return _enblbtnWrite; }
            set { _enblbtnWrite = value; Raise_PropertyChanged("enblbtnWrite"); }
        }
        /// <summary>
        /// Defaults to "MSTR". Every assignment fires TrxTrig, even when the value is unchanged.
        /// </summary>
        private string _TrxVariant = "MSTR";
        public string TrxVariant
        {
            get { return _TrxVariant; }
            set
            {
                _TrxVariant = value;
                TrxTrig?.Invoke();
            }
        }

        public delegate void UpdateRegisters();

        public event UpdateRegisters TrxTrig;

        /// ///END///////Variant TRXCTRL: Defines TRXCTRL property to hold change related to TRXCTRL /////////////

        /// Begin Implementation- Register Import and Export

        /// <summary>
        ///      Get Key associated with name
        /// </summary>
        /// <param name="strName">Name</param>
        private UInt32 GetKeyFromName(String strName)
        {
            // Returns the key of the first entry whose name matches exactly. If no entry matches,
            // FirstOrDefault yields a default pair, whose key is 0.
            return aA2BAddrRegValMap.FirstOrDefault(kvp => kvp.Value.sRegName == strName).Key;            
        }
        /// <summary>
        /// Export all the register values
        /// </summary>
        public void ExportRegisters()
        {
            // The writer is declared outside the try block so that the catch block can close it.
            // Any exception, including a null nodeProp, ends the export.
            StreamWriter sWriter = null;
            try
            {
                SaveFileDialog sFileDialog = new SaveFileDialog();
                sFileDialog.AddExtension = true;
                sFileDialog.Filter = "All Files|*.*";
                sFileDialog.Title = "Export Registers";
                if (nodeProp.Policy.NodeName != null)
                { 
                    sFileDialog.FileName = nodeProp.Policy.NodeName + "_Registers";
                }

                if (sFileDialog.ShowDialog() == DialogResult.OK)
                {
                    sWriter = new StreamWriter(sFileDialog.FileName);
                    String sNodeType = nodeType;
                    // Header format: "Node Type = X", a tab, then "PartNO/Revision = Y".
                    // ImportRegisters splits this line on ':', '=' and tab.
                    sWriter.WriteLine("Node Type = " + sNodeType + "\tPartNO/Revision = " + nodeProp.Policy.ePartNum.ToString());
                    sWriter.WriteLine("Reg Addr\t\t Reg Name\t\t\t Reg Val\t Reset Regval");

                    // Rows follow the order of nodeProp.RegValue, and addresses missing from the
                    // map are skipped. Numbers are written as uppercase hex without padding; for
                    // example, address 26 with value 255 is written as "0x1A" and "0xFF".
                    foreach (RegAddrValPair regPair in nodeProp.RegValue)
                    {
                        int regAddr = regPair.RegAddr;
                        if (aA2BAddrRegValMap.ContainsKey((uint)regAddr))
                        {
                            String regName = aA2BAddrRegValMap[(uint)regAddr].sRegName;
                            int regVal = regPair.RegVal;
                            uint resetRegVal = aA2BAddrRegValMap[(uint)regAddr].nResetRegVal;
                            sWriter.WriteLine("\t" + String.Format("0x{0:X}", regAddr) + "\t\t" + regName + "\t\t" + String.Format("0x{0:X}", regVal) + "\t\t" + String.Format("0x{0:X}", resetRegVal));
                        }
                    }
                    sWriter.Close();
                }
            }
            catch (Exception e)
            {
                if (sWriter != null) sWriter.Close();
            }
        }
        /// <summary>
        /// Import all register values
        /// </summary>
        public void ImportRegisters()
        {
            StreamReader sReader = null;
            try
            {
                OpenFileDialog sFileDialog = new OpenFileDialog();
                sFileDialog.AddExtension = true;
                sFileDialog.Filter = "All Files|*.*";
                sFileDialog.Title = "Import Registers";
                if(sFileDialog.ShowDialog() == DialogResult.OK)
                {
                   
                    FileStream fileStream = new FileStream(sFileDialog.FileName,FileMode.Open, FileAccess.Read,FileShare.ReadWrite);
                    sReader = new StreamReader(fileStream);
                    String sLine = sReader.ReadLine();

                    // Splitting "Node Type = M", a tab, then "PartNO/Revision = P" gives "Node
                    // Type ", " M", "PartNO/Revision " and " P". After Trim, index 1 is the node
                    // type and index 3 is the part number.
                    Regex rgx = new Regex(":|=|\t");
                    String[] sTokens = rgx.Split(sLine);
                    String sNodeType = sTokens[1].Trim();
                    String sPartNo = sTokens[3].Trim();
                    
                    // The part number is checked only when the node types match. Answering No at
                    // either prompt returns before any register is changed.
                    if (nodeType != sNodeType)
                    {
                        if (MessageBox.Show("Node Types do not match. Please confirm." + sNodeType + " was exported and " + nodeType + " is in memory. Do you want to continue with the import",
                            "Node Type Mismatch", MessageBoxButtons.YesNo,
                            MessageBoxIcon.Warning) == DialogResult.No)
                        {
                            return;
                        }
                    }
                    else if(nodeProp.Policy.ePartNum.ToString() != sPartNo)
                    {
                        if (MessageBox.Show("Node Types do not match. Please confirm." + sPartNo + " was exported and " + nodeProp.Policy.ePartNum.ToString() + " is in memory. Do you want to continue with the import",
                            "Node Type Mismatch", MessageBoxButtons.YesNo,
                            MessageBoxIcon.Warning) == DialogResult.No)
                        {
                            return;
                        }

                    }
                        
                    // Skips the column-title line, so the loop sees only register rows.
                    sLine = sReader.ReadLine();
                    //Import the registers and update the AD242x view top
                    while ((sLine = sReader.ReadLine()) != null)
                    {
                        // Removing empty entries turns an exported row into address, name, value
                        // and reset value, so index 0 is the address and index 2 is the value.
                        // Convert.ToInt32 with base 16 accepts the "0x" prefix, so "0x1A" parses
                        // to 26.
                        sTokens = sLine.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
                        // Setting regAddress and then regValue raises regPropertyChanged for each
                        // row, and the regAddrValPair assignment below raises updateView.
                        regAddress = Convert.ToInt32(sTokens[0].Trim(), 16);                        
                        regValue = Convert.ToInt32(sTokens[2].Trim(), 16);
                        regAddrValPair = new RegAddrValPair(regAddress, regValue);
                       // Only addresses already present in the node's list are stored. Rows for
                       // other addresses still raise both events.
                       if(nodeProp.RegValue.Any(a => a.RegAddr == regAddress))
                        {
                            nodeProp.RegValue.FirstOrDefault(a => a.RegAddr == regAddress).RegVal = regValue;
                        }
                       
                    }
                    // The self-assignment runs the nodeProp setter, which replays every value to
                    // the view and the map and applies the SlaveConfig clamp.
                    nodeProp = nodeProp;
                   sReader.Close();
                }
            }
            catch (Exception e)
            {
                // Closing the reader also closes the file stream it wraps. Rows applied before the
                // failing line stay in nodeProp.
                if (sReader != null) sReader.Close();
            }
        }
        /// End Implementation- Register Import and Export
    }
}
