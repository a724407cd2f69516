using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.IO;
using DortaTor.A2bSdk.Api;
using System.Collections.ObjectModel;

namespace DortaTor.Plugins.SigmaStudioControls.Channels
{
    #region SYSTEM CONFIG
    /// <summary>
    /// This class defines the UI members, for the UI elements representing the paths for all the files to be exported/imported
    /// </summary>
    public class SystemConfigViewModel : INotifyPropertyChanged
    {
        private string bsdVisibility;
        private A2bNwPolicy networkPolicy;
        private bool linkStatus;
        private string txtExportFileVersion;
        private bool export;
        private bool enblFilePathBCxml;
        private string txtFilePathBCxml;
        private bool enblFilePathBCc;
        private string txtFilePathBCc;
        private bool enblOptimizeexprtfileBCF;
        private bool chkOptimizeexprtfileBCF;
        private bool enblEnableCompressionBCF;
        private bool chkEnableCompressionBCF;
        private bool rdoSuperBCF;
        private bool rdoMultiMain;
        private string visSuperBCFSec;
        private string visMultiMainSec;
        private bool enblFilePathSBCxml;
        private string txtFilePathSBCxml;
        private bool enbltFilePathSBCc;
        private string txtFilePathSBCc;
        private bool enblFilePathmmbcfxml;
        private string txtFilePathmmbcfxml;
        private bool enblFilePathmmbcfc;
        private string txtFilePathmmbcfc;
        private bool enblOptimizeexprtfileBCFMerge;
        private bool chkOptimizeexprtfileBCFMerge;
        private bool enblEnableCompressionBCFMerge;
        private bool chkEnableCompressionBCFMerge;
        private ObservableCollection<BCFMergeTable> tableBCFMerge;
        private string importTxtFilePathBCxml;
        private bool import;
        private bool enblFilePathCLxml;
        private string txtFilePathCLxml;
        private string primaryBranchxml;
        private string secondaryBranchxml;
        private string mergedBranchxml;
        private bool enblFilePathCLh;
        private string txtFilePathCLh;
        private bool enblIncludeModA2BRegistersCL;
        private bool enblIncludePeripeheralConfigCL;
        private bool enblOptimizeexprtfileCL;
        private bool enblGenerateforBusSelfCL;
        private bool chkIncludeModA2BRegistersCL;
        private bool chkIncludePeripeheralConfigCL;
        private bool chkOptimizeexprtfileCL;
        private bool chkGenerateforBusSelfCL;
        private List<string> mainI2CAddressList;
        private string mainI2CAddress;
        private uint cntSubNodeIdMin;
        private uint cntSubNodeIdMax;
        private long cntSubNodeId;
        private bool enableEEPromDump;
        private string xmlDumpPath;
        private bool xmlDump;
        private string eepromAddr;
        private string dumpXML;
        private string datDumpPath;
        private bool datDump;
        private string dumpDat;
        private bool canIncludeStreamInformationToDatFile;
        private bool eepromProgram;
        private bool enableEEPromProgBtn;
        private Visibility labelVis;

        public SystemConfigViewModel()
        {
            // Visibility values are kept as strings such as "Hidden", "Collapsed" and "Visible" so
            // they can bind straight to a WPF Visibility property, which converts them; any other
            // spelling fails that conversion.
            bsdVisibility = "Hidden";
            txtExportFileVersion = "Collapsed";
            enblFilePathBCxml = true;
            txtFilePathBCxml = "";
            enblFilePathBCc = true;
            txtFilePathBCc = "";
            enblOptimizeexprtfileBCF = true;
            rdoSuperBCF = true;
            visSuperBCFSec = "Collapsed";
            visMultiMainSec = "Collapsed";
            enblFilePathSBCxml = true;
            txtFilePathSBCxml = "";
            enbltFilePathSBCc = true;
            txtFilePathSBCc = "";
            enblFilePathmmbcfxml = true;
            txtFilePathmmbcfxml = "";
            enblFilePathmmbcfc = true;
            txtFilePathmmbcfc = "";
            enblOptimizeexprtfileBCFMerge = true;
            importTxtFilePathBCxml = "";
            enblFilePathCLxml = true;
            txtFilePathCLxml = "";
            primaryBranchxml = "";
            secondaryBranchxml = "";
            mergedBranchxml = "";
            enblFilePathCLh = true;
            txtFilePathCLh = "";
            enblIncludeModA2BRegistersCL = true;
            enblIncludePeripeheralConfigCL = true;
            enblOptimizeexprtfileCL = true;
            enblGenerateforBusSelfCL = true;
            chkIncludeModA2BRegistersCL = true;
            chkIncludePeripeheralConfigCL = true;
            mainI2CAddressList = new List<string>();
            // The default main address is also the first entry of the list filled below, so the
            // selection matches an item in the list from the start.
            mainI2CAddress = "0x78";
            // The sub-node id range defaults to 0..15, with the minimum left at its default of
            // zero; the id itself is a long while the bounds are uint, so a bound control has to
            // keep it within that range.
            cntSubNodeIdMax = 15;
            xmlDumpPath = string.Empty;
            // The EEPROM address is kept as a hex string in the same style as the controller
            // addresses.
            eepromAddr = "0xB0";
            datDumpPath = string.Empty;
            // Hidden keeps the import page labels' layout space while they are not shown.
            labelVis = Visibility.Hidden;
            // The list is filled only here and has no setter and no change notice, so any entries
            // added later will not appear in a bound list.
            mainI2CAddressList.Add("0x78");
            mainI2CAddressList.Add("0x79");
            mainI2CAddressList.Add("0x7A");
            mainI2CAddressList.Add("0x7B");
            // Runs after the fields are set; with rdoSuperBCF true and rdoMultiMain false this
            // makes the super section "Visible" and leaves the multi-main section "Collapsed",
            // overriding the values set above.
            UpdateSubnetworkVisibility();
            // The table must exist before any binding reads it; the property setter raises no
            // change notice, so replacing the collection later will not rebind the UI, and rows
            // should be added to or removed from the existing collection instead.
            InitializeTable();
        }
        #region Propery Changed
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public so other code can raise a change notice for a property whose field it changed by
        /// other means. The handler is copied by the null-conditional call, so a handler removed at
        /// the same moment does not cause a null reference.
        /// </summary>
        public void NotifyPropertyChange(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
        

        /// <summary>
        /// To set the Bus Structure Map Visibliity Collapsed or Visible
        /// </summary>
        public string BsdVisibility
        {
            get { return bsdVisibility; }
            set { bsdVisibility = value; NotifyPropertyChange("BsdVisibility"); }
        }
        /// <summary>
        /// Network Policy of the Plugin
        /// </summary>
        public A2bNwPolicy NetworkPolicy
        {
            get { return networkPolicy; }
            // The structure map visibility follows the policy only when a non-null policy is
            // assigned; assigning null keeps the previous visibility. This property raises no
            // change notice of its own, only through BsdVisibility.
            set { networkPolicy = value; if (networkPolicy != null) { if (networkPolicy.bNwContainsPlutusMain || networkPolicy.bNwContainsChironsMain) { this.BsdVisibility = "Visible"; } else { this.BsdVisibility = "Hidden"; } } }
        }
        /// <summary>
        /// used to store the BCF File version value
        /// </summary>
        public string TxtExportFileVersion
        {
            get { return txtExportFileVersion; }
            set { txtExportFileVersion = value; NotifyPropertyChange("TxtExportFileVersion"); }
        }
        /// <summary>
        /// used to provide the export state
        /// </summary>
        public bool Export
        {
            get { return export; }
            set { export = value; NotifyPropertyChange("Export"); }
        }
        /// <summary>
        /// used to provide the link up status checkbox for the A2B nodes
        /// </summary>
        public bool LinkStatus
        {
            get { return linkStatus; }
            // A plain stored flag; setting it raises the notice and has no other effect.
            set
            {
                linkStatus = value; NotifyPropertyChange("LinkStatus");
            }
        }
        /// <summary>
        /// used to enable/disable the BCF exports file path setting text box
        /// </summary>
        public bool EnblFilePathBCxml
        {
            get { return enblFilePathBCxml; }
            set { enblFilePathBCxml = value; NotifyPropertyChange("EnblFilePathBCxml"); }
        }
        /// <summary>
        /// used to provide the directory path for the A2B BCF XML files
        /// </summary>
        public string TxtFilePathBCxml
        {
            get { return txtFilePathBCxml; }
            set { txtFilePathBCxml = value; NotifyPropertyChange("TxtFilePathBCxml"); }
        }
        /// <summary>
        /// used to enable/disable the BCF export file path setting text box
        /// </summary>
        public bool EnblFilePathBCc
        {
            get { return enblFilePathBCc; }
            set { enblFilePathBCc = value; NotifyPropertyChange("EnblFilePathBCc"); }
        }
        /// <summary>
        /// used to provide the directory path for the A2B BCF C files
        /// </summary>
        public string TxtFilePathBCc
        {
            get { return txtFilePathBCc; }
            set { txtFilePathBCc = value; NotifyPropertyChange("TxtFilePathBCc"); }
        }
        /// <summary>
        /// used to enable/disable the Optimized Format In Export BCF checkbox
        /// </summary>
        public bool EnblOptimizeexprtfileBCF
        {
            get { return enblOptimizeexprtfileBCF; }
            set { enblOptimizeexprtfileBCF = value; NotifyPropertyChange("EnblOptimizeexprtfileBCF"); }
        }
        /// <summary>
        /// used to trigger the optimization of BCF file which helps to select the below EnableCompression state
        /// </summary>
        public bool ChkOptimizeexprtfileBCF
        {
            get { return chkOptimizeexprtfileBCF; }
            // Optimisation gates compression: the compression enable flag is set through its
            // property, so the change notice for EnblEnableCompressionBCF is raised here,
            // and a bound control sees the new enabled state at once.
            // Clearing optimisation also clears compression through the property, so
            // compression can never stay checked while optimisation is off.
            set { chkOptimizeexprtfileBCF = value; EnblEnableCompressionBCF = value; if (false == value) { ChkEnableCompressionBCF = false; } NotifyPropertyChange("ChkOptimizeexprtfileBCF"); }
        }
        /// <summary>
        /// used to enable/disable the Enable Compression In Export BCF checkbox
        /// </summary>
        public bool EnblEnableCompressionBCF
        {
            get { return enblEnableCompressionBCF; }
            set { enblEnableCompressionBCF = value; NotifyPropertyChange("EnblEnableCompressionBCF"); }
        }
        /// <summary>
        /// used to provide the compression state for the BCF file
        /// </summary>
        public bool ChkEnableCompressionBCF
        {
            get { return chkEnableCompressionBCF; }
            // Compression can only be turned on while optimisation is checked; any attempt to set
            // it true while optimisation is off stores false and still raises the change notice,
            // so a bound checkbox snaps back unchecked.
            set { if (ChkOptimizeexprtfileBCF) { chkEnableCompressionBCF = value; } else { chkEnableCompressionBCF = false; } NotifyPropertyChange("ChkEnableCompressionBCF"); }
        }
        /// <summary>
        /// used to trigger the Super Slave BCF export type
        /// </summary>
        public bool RdoSuperBCF
        {
            get { return rdoSuperBCF; }
            // The notice is raised before the section visibility is recomputed, so listeners see
            // the new radio value first and then the visibility changes.
            set { rdoSuperBCF = value; NotifyPropertyChange("RdoSuperBCF"); UpdateSubnetworkVisibility(); }
        }
        /// <summary>
        /// used to trigger the MultiMain BCF export type
        /// </summary>
        public bool RdoMultiMain
        {
            get { return rdoMultiMain; }
            // Same order as the super mode: the notice first, then the section visibility update.
            set { rdoMultiMain = value; NotifyPropertyChange("RdoMultiMain"); UpdateSubnetworkVisibility(); }
        }
        /// <summary>
        /// used to provide the visibility of the Subnetwork_NAme sections with respect to the super slave export option slection
        /// </summary>
        public string VisSuperBCF_sec
        {
            get { return visSuperBCFSec; }
            set { visSuperBCFSec = value; NotifyPropertyChange("VisSuperBCF_sec"); }
        }
        /// <summary>
        /// used to provide the visibility of the Subnetwork_NAme sections with respect to the multimain export option slection
        /// </summary>
        public string VisMultiMain_sec
        {
            get { return visMultiMainSec; }
            set { visMultiMainSec = value; NotifyPropertyChange("VisMultiMain_sec"); }
        }

        /// <summary>
        /// TO make the Subnetwork_name visible or hidden basedon the radio button selection
        /// </summary>
        private void UpdateSubnetworkVisibility()
        {
            // Only the two exclusive states change the sections: super selected alone, or
            // multi-main selected alone. When both flags are true or both false, the current
            // visibility strings are left as they are, so a radio group that briefly sets both or
            // neither during a switch leaves the sections unchanged.
            if (rdoSuperBCF && (false == rdoMultiMain))
                {
                    // The selected mode's section becomes "Visible", while the other becomes
                    // "Collapsed" and gives its space up.
                    VisSuperBCF_sec = "Visible";
                    VisMultiMain_sec = "Collapsed";
                }
            else if (rdoMultiMain && (false == rdoSuperBCF))
                {
                    VisSuperBCF_sec = "Collapsed";
                    VisMultiMain_sec = "Visible";
                }
            }
        /// <summary>
        /// used to enable/disable the BCF Supernetwork_name export file path setting text box
        /// </summary>
        public bool EnblFilePathSBCxml
        {
            get { return enblFilePathSBCxml; }
            set { enblFilePathSBCxml = value; NotifyPropertyChange("EnblFilePathSBCxml"); }
        }
        /// <summary>
        /// used to provide the directory path for the A2B BCF Supernetwork_name XML files
        /// </summary>
        public string TxtFilePathSBCxml
        {
            get { return txtFilePathSBCxml; }
            set { txtFilePathSBCxml = value; NotifyPropertyChange("TxtFilePathSBCxml"); }
        }
        /// <summary>
        /// used to enable/disable the BCF Supernetwork_name file path setting text box
        /// </summary>
        public bool EnbltFilePathSBCc
        {
            get { return enbltFilePathSBCc; }
            set { enbltFilePathSBCc = value; NotifyPropertyChange("EnbltFilePathSBCc"); }
        }
        /// <summary>
        /// used to provide the directory path for the A2B BCF Supernetwork_name c files
        /// </summary>
        public string TxtFilePathSBCc
        {
            get { return txtFilePathSBCc; }
            set { txtFilePathSBCc = value; NotifyPropertyChange("TxtFilePathSBCc"); }
        }
        /// <summary>
        /// used to enable/disable the BCF Myfile.bcf export file path setting text box
        /// </summary>
        public bool EnblFilePathmmbcfxml
        {
            get { return enblFilePathmmbcfxml; }
            set { enblFilePathmmbcfxml = value; NotifyPropertyChange("EnblFilePathmmbcfxml"); }
        }
        /// <summary>
        /// used to provide the directory path for the A2B BCF Myfile.bcf XML files
        /// </summary>
        public string TxtFilePathmmbcfxml
        {
            get { return txtFilePathmmbcfxml; }
            set { txtFilePathmmbcfxml = value; NotifyPropertyChange("TxtFilePathmmbcfxml"); }
        }
        /// <summary>
        /// used to enable/disable the BCF Myfile.bcf export file path setting text box
        /// </summary>
        public bool EnblFilePathmmbcfc
        {
            get { return enblFilePathmmbcfc; }
            set { enblFilePathmmbcfc = value; NotifyPropertyChange("EnblFilePathmmbcfc"); }
        }
        /// <summary>
        /// used to provide the directory path for the A2B BCF Myfile.bcf C files
        /// </summary>
        public string TxtFilePathmmbcfc
        {
            get { return txtFilePathmmbcfc; }
            set { txtFilePathmmbcfc = value; NotifyPropertyChange("TxtFilePathmmbcfc"); }
        }
        /// <summary>
        /// used to enable/disable the Optimized Format In BCF Merge checkbox
        /// </summary>
        public bool EnblOptimizeexprtfileBCFMerge
        {
            get { return enblOptimizeexprtfileBCFMerge; }
            set { enblOptimizeexprtfileBCFMerge = value; NotifyPropertyChange("EnblOptimizeexprtfileBCFMerge"); }
        }
        /// <summary>
        /// used to provide the optimization state of the BCF merge file
        /// </summary>
        public bool ChkOptimizeexprtfileBCFMerge
        {
            get { return chkOptimizeexprtfileBCFMerge; }
            set { chkOptimizeexprtfileBCFMerge = value; NotifyPropertyChange("ChkOptimizeexprtfileBCFMerge"); }
        }
        /// <summary>
        /// used to enable/disable the Enable Compression In BCF Merge checkbox
        /// </summary>
        public bool EnblEnableCompressionBCFMerge
        {
            get { return enblEnableCompressionBCFMerge; }
            set { enblEnableCompressionBCFMerge = value; NotifyPropertyChange("EnblEnableCompressionBCFMerge"); }
        }
        /// <summary>
        /// used to provide the compression state for the BCF merge file
        /// </summary>
        public bool ChkEnableCompressionBCFMerge
        {
            get { return chkEnableCompressionBCFMerge; }
            set { chkEnableCompressionBCFMerge = value; NotifyPropertyChange("ChkEnableCompressionBCFMerge"); }
        }
        /// <summary>
        /// Main list of the BCF Merge UI table members
        /// </summary>
        public ObservableCollection<BCFMergeTable> TableBCFMerge
        {
            get { return tableBCFMerge; }
            // Plain assignment with no change notice; the constructor sets it once through
            // InitializeTable.
            set { tableBCFMerge = value; }
        }
        /// <summary>
        /// Initializes the table
        /// </summary>
        private void InitializeTable()
        {
            // Starts with no rows; file rows are added to this collection, which raises its own
            // change notices.
            var table = new ObservableCollection<BCFMergeTable>();
            TableBCFMerge = table;
        }

        /// <summary>
        /// used to provide the file path of the XML file to import
        /// </summary>
        public string ImportTxtFilePathBCxml
        {
            get { return importTxtFilePathBCxml; }
            set { importTxtFilePathBCxml = value; NotifyPropertyChange("ImportTxtFilePathBCxml"); }
        }

        /// <summary>
        /// used to enable/disable the Import XML file Path textbox and import button
        /// </summary>
        public bool Import
        {
            get { return import; }
            set { import = value; NotifyPropertyChange("Import"); }
        }

        /// <summary>
        /// The current sub-node id. Nothing here keeps it within CntSubNodeIdMin and
        /// CntSubNodeIdMax; that check is left to the bound control or the caller.
        /// </summary>
        public long CntSubNodeId
        {
            get { return cntSubNodeId; }
            set { cntSubNodeId = value; NotifyPropertyChange("CntSubNodeId"); }
        }
        /// <summary>
        /// Lower bound for the sub-node id, zero by default; raises no change notice, so it should
        /// be set before the bound control reads it.
        /// </summary>
        public uint CntSubNodeIdMin
        {
            get { return cntSubNodeIdMin; }
            set { cntSubNodeIdMin = value; }
        }
        /// <summary>
        /// Upper bound for the sub-node id, 15 by default; like the minimum it raises no change
        /// notice.
        /// </summary>
        public uint CntSubNodeIdMax
        {
            get { return cntSubNodeIdMax; }
            set { cntSubNodeIdMax = value; }
        }
        /// <summary>
        /// Returns the list itself, so callers share it and can change its contents without any
        /// notice being raised.
        /// </summary>
        public List<string> MainI2CAddressList
        {
            get { return mainI2CAddressList; }
        }
        /// <summary>
        /// Not checked against the list; any string, such as "0x79", is stored and passed on as it
        /// is.
        /// </summary>
        public string MainI2CAddress
        {
            get { return mainI2CAddress; }
            set { mainI2CAddress = value; NotifyPropertyChange("MainI2CAddress"); }
        }

        /// <summary>
        /// used to provide the Primary Branch data to display in UI
        /// </summary>
        public string PrimaryBranchxml
        {
            get { return primaryBranchxml; }
            set { primaryBranchxml = value; NotifyPropertyChange("PrimaryBranchxml"); }
        }
        /// <summary>
        /// used to provide the Secondary Branch data to display in UI
        /// </summary>
        public string SecondaryBranchxml
        {
            get { return secondaryBranchxml; }
            set { secondaryBranchxml = value; NotifyPropertyChange("SecondaryBranchxml"); }
        }
        /// <summary>
        /// used to provide the Merged Branch data to display in UI
        /// </summary>
        public string MergedBranchxml
        {
            get { return mergedBranchxml; }
            set { mergedBranchxml = value; NotifyPropertyChange("MergedBranchxml"); }
        }
        /// <summary>
        /// used to enable/disable the CL xml export file path setting text box
        /// </summary>
        public bool EnblFilePathCLxml
        {
            get { return enblFilePathCLxml; }
            set { enblFilePathCLxml = value; NotifyPropertyChange("EnblFilePathCLxml"); }
        }
        /// <summary>
        /// used to provide the directory path for the CL XML file
        /// </summary>
        public string TxtFilePathCLxml
        {
            get { return txtFilePathCLxml; }
            set { txtFilePathCLxml = value; NotifyPropertyChange("TxtFilePathCLxml"); }
        }
        /// <summary>
        /// used to enable/disable the CL h export file path setting text box
        /// </summary>
        public bool EnblFilePathCLh
        {
            get { return enblFilePathCLh; }
            set { enblFilePathCLh = value; NotifyPropertyChange("EnblFilePathCLh"); }
        }
        /// <summary>
        /// used to provide the directory path for the CL .h file
        /// </summary>
        public string TxtFilePathCLh
        {
            get { return txtFilePathCLh; }
            set { txtFilePathCLh = value; NotifyPropertyChange("TxtFilePathCLh"); }
        }
        /// <summary>
        /// used to enable/disable the Include A2B Registers In Export CL checkbox
        /// </summary>
        public bool EnblIncludeModA2BRegistersCL
        {
            get { return enblIncludeModA2BRegistersCL; }
            set { enblIncludeModA2BRegistersCL = value; NotifyPropertyChange("EnblIncludeModA2BRegistersCL"); }
        }
        /// <summary>
        /// used to enable/disable the Include Peripherals Registers In  Export CL checkbox
        /// </summary>
        public bool EnblIncludePeripeheralConfigCL
        {
            get { return enblIncludePeripeheralConfigCL; }
            set { enblIncludePeripeheralConfigCL = value; NotifyPropertyChange("EnblIncludePeripeheralConfigCL"); }
        }
        /// <summary>
        /// used to enable/disable the Optimized Format In Export CL checkbox
        /// </summary>
        public bool EnblOptimizeexprtfileCL
        {
            get { return enblOptimizeexprtfileCL; }
            set { enblOptimizeexprtfileCL = value; NotifyPropertyChange("EnblOptimizeexprtfileCL"); }
        }
        /// <summary>
        /// used to enable/disable the Generate for Self Bus button
        /// </summary>
        public bool EnblGenerateforBusSelfCL
        {
            get { return enblGenerateforBusSelfCL; }
            set { enblGenerateforBusSelfCL = value; NotifyPropertyChange("EnblGenerateforBusSelfCL"); }
        }
        /// <summary>
        /// used to provide the state of the Include A2B Registers In Export CL checkbox
        /// </summary>
        public bool ChkIncludeModA2BRegistersCL
        {
            get { return chkIncludeModA2BRegistersCL; }
            set { chkIncludeModA2BRegistersCL = value; NotifyPropertyChange("ChkIncludeModA2BRegistersCL"); }
        }
        /// <summary>
        /// used to provide the state of the Include Peripherals Registers In  Export CL checkbox
        /// </summary>
        public bool ChkIncludePeripeheralConfigCL
        {
            get { return chkIncludePeripeheralConfigCL; }
            set { chkIncludePeripeheralConfigCL = value; NotifyPropertyChange("ChkIncludePeripeheralConfigCL"); }
        }
        /// <summary>
        /// used to provide the state of the Optimized Format In Export CL checkbox
        /// </summary>
        public bool ChkOptimizeexprtfileCL
        {
            get { return chkOptimizeexprtfileCL; }
            set { chkOptimizeexprtfileCL = value; NotifyPropertyChange("ChkOptimizeexprtfileCL"); }
        }
        /// <summary>
        /// used to provide the state of the Generate for Self Bus option
        /// </summary>
        public bool ChkGenerateforBusSelfCL
        {
            get { return chkGenerateforBusSelfCL; }
            set { chkGenerateforBusSelfCL = value; NotifyPropertyChange("ChkGenerateforBusSelfCL"); }
        }
        /// <summary>
        /// used to enable/disable the eeprom dump checkbox
        /// </summary>
        public bool EnableEEPromDump
        {
            get { return enableEEPromDump; }
            set { enableEEPromDump = value; NotifyPropertyChange("EnableEEPromDump"); }
        }
        /// <summary>
        /// used to provide the directory path for eeprom xml dump
        /// </summary>
        public string XMLDumpPath
        {
            get { return xmlDumpPath; }
            set { xmlDumpPath = value;NotifyPropertyChange("XMLDumpPath"); }
        }
        /// <summary>
        /// used to provide the state of the xml dump checkbox
        /// </summary>
        public bool XMLDump
        {
            get { return xmlDump; }
            set { xmlDump = value; NotifyPropertyChange("XMLDump"); }
        }
        /// <summary>
        /// used to provide the eeprom xml dump address
        /// </summary>
        public string EEPromAddr
        {
            get { return eepromAddr; }
            set { eepromAddr = value; NotifyPropertyChange("EEPromAddr"); }
        }
        /// <summary>
        /// used to provide the xml dump label data
        /// </summary>
        public string DumpXML
        {
            get { return dumpXML; }
            set { dumpXML = value; NotifyPropertyChange("DumpXML"); }
        }
        /// <summary>
        /// used to provide the directory path for the dat file dump
        /// </summary>
        public string DatDumpPath
        {
            get { return datDumpPath; }
            set { datDumpPath = value; NotifyPropertyChange("DatDumpPath"); }
        }
        /// <summary>
        /// used to enable/disable the dat dump checkbox
        /// </summary>
        public bool DatDump
        {
            get { return datDump; }
            set { datDump = value; NotifyPropertyChange("DatDump"); }
        }
        /// <summary>
        /// used to provide the dat dump label data
        /// </summary>
        public string DumpDat
        {
            get { return dumpDat; }
            set { dumpDat = value; NotifyPropertyChange("DumpDat"); }
        }
        /// <summary>
        /// used to enable/disable the include streaming information checkbox
        /// </summary>
        public bool CanIncludeStreamInformationToDatFile
        {
            get { return canIncludeStreamInformationToDatFile; }
            set { canIncludeStreamInformationToDatFile = value; NotifyPropertyChange("CanIncludeStreamInformationToDatFile"); }
        }
        /// <summary>
        /// used to provide the eeprom program state
        /// </summary>
        public bool EEPromProgram
        {
            get { return eepromProgram; }
            set { eepromProgram = value; NotifyPropertyChange("EEPromProgram"); }
        }
        /// <summary>
        /// used to enable/disable the eeprom program button
        /// </summary>
        public bool EnableEEPromProgBtn
        {
            get { return enableEEPromProgBtn; }
            set { enableEEPromProgBtn = value; NotifyPropertyChange("EnableEEPromProgBtn"); }
        }
        /// <summary>
        /// used to hide the label controls in the import settings page
        /// </summary>
        public Visibility LabelVis
        {
            get { return labelVis; }
            set { labelVis = value; NotifyPropertyChange("LabelVis"); }
        }
        /// <summary>
        /// Main class for the BCF Merge table elements
        /// </summary>
        public class BCFMergeTable
        {
            private string fileName;
            private bool chkDefault;

            /// <summary>
            /// The file name is stored as given; the default flag starts false. Neither property
            /// raises change notices, so edits made from code after binding will not refresh the
            /// row.
            /// </summary>
            public BCFMergeTable(string sFileName)
            {
                FileName = sFileName;
            }
            /// <summary>
            /// used to provide the filename for the BCF Merge file
            /// </summary>
            public string FileName
            {
                get { return fileName; }
                set { fileName = value; }
            }
            /// <summary>
            /// used to provide the default selection state
            /// </summary>
            public bool ChkDefault
            {
                get { return chkDefault; }
                set { chkDefault = value; }
            }
        }
    }
    #endregion

}
