/*
 * Holds the state of a multi-main system configuration panel for data binding. That state covers
 * file paths, enable flags and check states for exporting bus configuration files, importing,
 * generating output, and dumping or programming an EEPROM. Each public property stores its backing
 * field and raises PropertyChanged through NotifyPropertyChange so bound controls refresh. A few
 * setters carry extra logic: NetworkPolicy derives BsdVisibility from two flags on the policy,
 * ChkOptimizeexprtfileBCF switches whether the compression option is enabled, and the two radio
 * properties recompute which of two sections is shown. The constructor seeds defaults, then calls
 * UpdateSectionVisibility and populateData in that order.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

using System.Windows;
using System.Windows.Controls;
using DortaTor.A2bSdk.Api;
namespace DortaTor.Plugins.SigmaStudioControls.Channels
{
    /// <summary>
    /// Most visibility values are exposed as the strings "Visible" or "Hidden", while LabelVis uses
    /// the Visibility enum. Property names passed to NotifyPropertyChange are literal strings, so
    /// renaming a property without updating its string stops bound controls from refreshing.
    /// </summary>
    public class MultiMainSystemConfigViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Set to "Hidden" by the constructor and to "Visible" or "Hidden" by the NetworkPolicy
        /// setter.
        /// </summary>
        private string bsdVisibility;
        private A2bNwPolicy networkPolicy;
        private bool linkStatus;
        private bool canEnableMultiMainExportButton;
        private string multiMainExportFileVersion;
        private bool export;
        private bool enblFilePathBCxml;
        private string txtFilePathBCxml;
        private bool enblFilePathBCc;
        private string txtFilePathBCc;
        private bool enblOptimizeexprtfileBCF;
        private bool chkOptimizeexprtfileBCF;
        private bool enblEnableCompressionBCF;
        private bool chkEnableCompressionBCF;
        /// <summary>
        /// This radio pair chooses between the two export sections, and UpdateSectionVisibility
        /// acts only when exactly one of them is true.
        /// </summary>
        private bool rdoSuperBCF;
        private bool rdoMultiMain;
        /// <summary>
        /// These two visibility strings are kept opposite to each other by UpdateSectionVisibility.
        /// </summary>
        private string visSuperBCFSec;
        private string visMultiMainSec;
        private bool enblFilePathSBCxml;
        private string txtFilePathSBCxml;
        private bool enbltFilePathSBCc;
        private string txtFilePathSBCc;
        private bool enblFilePathmmbcfxml;
        private string multiMainBusConfigurationFileXMLFilePath;
        private bool enblFilePathmmbcfc;
        private string multiMainBusConfigurationFileCFilePath;
        private bool enblOptimizeexprtfileBCFMerge;
        private bool canOptimizeExportedMultiMainFileForMemory;
        private bool enblEnableCompressionBCFMerge;
        private bool canCompressExportedMultiMainFile;
        /// <summary>
        /// Holds the merge table rows and is replaced with a fresh empty collection by populateData
        /// during construction.
        /// </summary>
        private ObservableCollection<BCFMergeTable> tableBCFMerge;
        private string importTxtFilePathBCxml;
        private bool import;
        private bool enblFilePathCLxml;
        private string txtFilePathCLxml;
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
        private bool enableEEPromDump;
        private string xmlDumpPath;
        private bool xmlDump;
        /// <summary>
        /// Holds the EEPROM address as text, defaulting to "A0", and it is stored without being
        /// parsed or checked.
        /// </summary>
        private string eePromAddr;
        private string dumpXML;
        private string multiMainDatDumpPath;
        private bool multiMainDatDump;
        private string multiMainDumpDat;
        private bool canIncludeMultiMainStreamInformationToDatFile;
        private bool eePromProgram;
        private bool enableEEPromProgBtn;
        private Visibility labelVis;

        /// <summary>
        /// Some defaults go straight into fields and others go through property setters. Both
        /// routes behave the same here, because no handler can be attached to PropertyChanged
        /// before the constructor returns, so every notification raised here finds no subscriber.
        /// Unassigned fields keep their language defaults: false for the bools and null for strings
        /// such as DumpXML and MultiMainDumpDat.
        /// </summary>
        public MultiMainSystemConfigViewModel()
        {
            this.BsdVisibility = "Hidden";
            this.canEnableMultiMainExportButton = true;

            this.MultiMainExportFileVersion = "2";
            this.enblFilePathBCxml = true;

            this.TxtFilePathBCxml = "";
            this.enblFilePathBCc = true;

            this.TxtFilePathBCc = "";
            this.enblOptimizeexprtfileBCF = true;

            // Multi-main is the starting choice, and rdoSuperBCF stays false.
            this.rdoMultiMain = true;

            this.VisSuperBCF_sec = "Hidden";

            // This is set to Hidden here but flipped to Visible by UpdateSectionVisibility at the
            // end of the constructor, since rdoMultiMain is true and rdoSuperBCF is false.
            this.VisMultiMain_sec = "Hidden";

            this.enblFilePathSBCxml = true;

            this.TxtFilePathSBCxml = "";
            this.enbltFilePathSBCc = true;

            this.TxtFilePathSBCc = "";
            this.enblFilePathmmbcfxml = true;

            this.MultiMainBusConfigurationFileXMLFilePath = "";
            this.enblFilePathmmbcfc = true;

            this.MultiMainBusConfigurationFileCFilePath = "";
            this.enblOptimizeexprtfileBCFMerge = true;

            this.ImportTxtFilePathBCxml = "";

            this.enblFilePathCLxml = true;
            this.TxtFilePathCLxml = "";
            this.enblFilePathCLh = true;
            this.TxtFilePathCLh = "";
            this.enblIncludeModA2BRegistersCL = true;
            this.enblIncludePeripeheralConfigCL = true;
            this.enblOptimizeexprtfileCL = true;
            this.enblGenerateforBusSelfCL = true;
            this.chkIncludeModA2BRegistersCL = true;
            this.chkIncludePeripeheralConfigCL = true;
            this.XMLDumpPath = string.Empty;
            this.EEPromAddr = "A0";
            this.MultiMainDatDumpPath = string.Empty;
            this.LabelVis = Visibility.Hidden;
            // Must run after rdoMultiMain is set above; if both flags were still false, neither
            // section would become visible.
            this.UpdateSectionVisibility();
            // Leaves TableBCFMerge as an empty collection rather than null, so bindings and code
            // adding rows have an object to work with.
            this.populateData();
        }
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the named property, and does nothing when there are no
        /// subscribers because the event is then null. The name is passed through unchanged, so it
        /// must match the public property exactly for bindings to pick it up.
        /// </summary>
        public void NotifyPropertyChange(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion INotifyPropertyChanged Members

        public string BsdVisibility { get { return bsdVisibility; } set { bsdVisibility = value; NotifyPropertyChange("BsdVisibility"); } }
        /// <summary>
        /// Assigning a policy recomputes BsdVisibility: it becomes Visible when the policy reports
        /// either bNwContainsPlutusMain or bNwContainsChironsMain, and Hidden otherwise. Assigning
        /// null stores null but leaves BsdVisibility as it was, so a section shown for an earlier
        /// policy stays shown.
        /// </summary>
        public A2bNwPolicy NetworkPolicy
        {
            get
            {
                return networkPolicy;
            }
            set
            {
                networkPolicy = value;

                if (networkPolicy != null)
                {
                    if ((networkPolicy.bNwContainsPlutusMain) || (networkPolicy.bNwContainsChironsMain))
                    {
                        this.BsdVisibility = "Visible";
                    }
                    else
                    {
                        this.BsdVisibility = "Hidden";
                    }

                }

            }
        }

        /// <summary>
        /// Version string for the multi-main export file, which is "2" after construction.
        /// </summary>
        public string MultiMainExportFileVersion { get { return multiMainExportFileVersion; } set { multiMainExportFileVersion = value; NotifyPropertyChange("MultiMainExportFileVersion"); } }

        /// <summary>
        /// A plain flag that raises its own notification, and nothing in this class reads it.
        /// </summary>
        public bool Export
        {
            get
            {
                return export;
            }
            set
            {
                export = value;
                NotifyPropertyChange("Export");
            }
        }

        public bool LinkStatus { get { return true; } set { linkStatus = value; NotifyPropertyChange("LinkStatus"); } }
        public bool CanEnableMultiMainExportButton { get { return canEnableMultiMainExportButton; } set { canEnableMultiMainExportButton = value; NotifyPropertyChange("CanEnableMultiMainExportButton"); } }

        public bool EnblFilePathBCxml { get { return enblFilePathBCxml; } set { enblFilePathBCxml = value; NotifyPropertyChange("EnblFilePathBCxml"); } }

        public string TxtFilePathBCxml { get { return txtFilePathBCxml; } set { txtFilePathBCxml = value; NotifyPropertyChange("TxtFilePathBCxml"); } }

        public bool EnblFilePathBCc { get { return enblFilePathBCc; } set { enblFilePathBCc = value; NotifyPropertyChange("EnblFilePathBCc"); } }

        public string TxtFilePathBCc { get { return txtFilePathBCc; } set { txtFilePathBCc = value; NotifyPropertyChange("TxtFilePathBCc"); } }

        public bool EnblOptimizeexprtfileBCF { get { return enblOptimizeexprtfileBCF; } set { enblOptimizeexprtfileBCF = value; NotifyPropertyChange("EnblOptimizeexprtfileBCF"); } }

        /// <summary>
        /// Checking optimisation also enables the compression checkbox, and unchecking it disables
        /// it. The enable field is written directly, so both notifications are raised here by hand.
        /// ChkEnableCompressionBCF itself is not cleared, so a compression choice made earlier is
        /// kept while its box is disabled. For example, after construction both flags are false,
        /// and setting this to true makes EnblEnableCompressionBCF true.
        /// </summary>
        public bool ChkOptimizeexprtfileBCF
        {
            get
            {
                return chkOptimizeexprtfileBCF;
            }
            set
            {
                chkOptimizeexprtfileBCF = value;
                this.enblEnableCompressionBCF = value;
                NotifyPropertyChange("EnblEnableCompressionBCF");
                NotifyPropertyChange("ChkOptimizeexprtfileBCF");
            }
        }

        public bool EnblEnableCompressionBCF { get { return enblEnableCompressionBCF; } set { enblEnableCompressionBCF = value; NotifyPropertyChange("EnblEnableCompressionBCF"); } }

        public bool ChkEnableCompressionBCF
        {
            get
            {
                return chkEnableCompressionBCF;
            }
            set
            {
                chkEnableCompressionBCF = value;
                NotifyPropertyChange("ChkEnableCompressionBCF");
            }
        }

        /// <summary>
        /// Setting either radio property re-runs UpdateSectionVisibility with the current pair of
        /// flags.
        /// </summary>
        public bool RdoSuperBCF { get { return rdoSuperBCF; } set { rdoSuperBCF = value; NotifyPropertyChange("RdoSuperBCF"); UpdateSectionVisibility(); } }

        public bool RdoMultiMain { get { return rdoMultiMain; } set { rdoMultiMain = value; NotifyPropertyChange("RdoMultiMain"); UpdateSectionVisibility(); } }

        public string VisSuperBCF_sec { get { return visSuperBCFSec; } set { visSuperBCFSec = value; NotifyPropertyChange("VisSuperBCF_sec"); } }

        public string VisMultiMain_sec { get { return visMultiMainSec; } set { visMultiMainSec = value; NotifyPropertyChange("VisMultiMain_sec"); } }

        /// <summary>
        /// Shows the Super BCF section when only rdoSuperBCF is true, and the multi-main section
        /// when only rdoMultiMain is true. When both are true or both are false, it returns without
        /// changing anything, so the previous visibility stays. For example, starting from
        /// rdoMultiMain true, setting RdoSuperBCF to true first leaves both flags true and nothing
        /// changes; only when RdoMultiMain then becomes false does the Super BCF section appear.
        /// The result therefore depends on the order in which the two radio properties are updated.
        /// </summary>
        private void UpdateSectionVisibility()
        {
            if ((rdoSuperBCF) && !(rdoMultiMain))
            {
                VisSuperBCF_sec = "Visible";
                VisMultiMain_sec = "Hidden";
                return;
            }

            if ((rdoMultiMain) && !rdoSuperBCF)
            {
                VisSuperBCF_sec = "Hidden";
                VisMultiMain_sec = "Visible";
                return;
            }
        }

        public bool EnblFilePathSBCxml { get { return enblFilePathSBCxml; } set { enblFilePathSBCxml = value; NotifyPropertyChange("EnblFilePathSBCxml"); } }

        public string TxtFilePathSBCxml { get { return txtFilePathSBCxml; } set { txtFilePathSBCxml = value; NotifyPropertyChange("TxtFilePathSBCxml"); } }

        public bool EnbltFilePathSBCc { get { return enbltFilePathSBCc; } set { enbltFilePathSBCc = value; NotifyPropertyChange("EnbltFilePathSBCc"); } }

        public string TxtFilePathSBCc { get { return txtFilePathSBCc; } set { txtFilePathSBCc = value; NotifyPropertyChange("TxtFilePathSBCc"); } }

        public bool EnblFilePathmmbcfxml { get { return enblFilePathmmbcfxml; } set { enblFilePathmmbcfxml = value; NotifyPropertyChange("EnblFilePathmmbcfxml"); } }

        public string MultiMainBusConfigurationFileXMLFilePath { get { return multiMainBusConfigurationFileXMLFilePath; } set { multiMainBusConfigurationFileXMLFilePath = value; NotifyPropertyChange("MultiMainBusConfigurationFileXMLFilePath"); } }

        public bool EnblFilePathmmbcfc { get { return enblFilePathmmbcfc; } set { enblFilePathmmbcfc = value; NotifyPropertyChange("EnblFilePathmmbcfc"); } }

        public string MultiMainBusConfigurationFileCFilePath { get { return multiMainBusConfigurationFileCFilePath; } set { multiMainBusConfigurationFileCFilePath = value; NotifyPropertyChange("MultiMainBusConfigurationFileCFilePath"); } }

        public bool EnblOptimizeexprtfileBCFMerge { get { return enblOptimizeexprtfileBCFMerge; } set { enblOptimizeexprtfileBCFMerge = value; NotifyPropertyChange("EnblOptimizeexprtfileBCFMerge"); } }

        /// <summary>
        /// Check state for memory optimisation of the merged export; unlike
        /// ChkOptimizeexprtfileBCF, its setter changes no other property.
        /// </summary>
        public bool CanOptimizeExportedMultiMainFileForMemory
        {
            get
            {
                return canOptimizeExportedMultiMainFileForMemory;
            }
            set
            {
                canOptimizeExportedMultiMainFileForMemory = value;
                NotifyPropertyChange("CanOptimizeExportedMultiMainFileForMemory");
            }
        }

        public bool EnblEnableCompressionBCFMerge { get { return enblEnableCompressionBCFMerge; } set { enblEnableCompressionBCFMerge = value; NotifyPropertyChange("EnblEnableCompressionBCFMerge"); } }

        public bool CanCompressExportedMultiMainFile
        {
            get
            {
                return canCompressExportedMultiMainFile;
            }
            set
            {
                canCompressExportedMultiMainFile = value;
                NotifyPropertyChange("CanCompressExportedMultiMainFile");
            }
        }

        /// <summary>
        /// Holds the rows shown in the merge table, and adding or removing rows raises the
        /// collection's own change events.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<BCFMergeTable> TableBCFMerge
        {
            get
            {
                return tableBCFMerge;
            }
            set
            {
                tableBCFMerge = value;
            }
        }

        /// <summary>
        /// Installs a new empty collection without loading any rows, so the table starts empty
        /// until rows are added.
        /// </summary>
        private void populateData()
        {
            var bCFMergesCollection = new ObservableCollection<BCFMergeTable>();
            this.TableBCFMerge = bCFMergesCollection;
        }

        /// <summary>
        /// Path text for the imported XML file, initialised to an empty string by the constructor.
        /// </summary>
        public string ImportTxtFilePathBCxml { get { return importTxtFilePathBCxml; } set { importTxtFilePathBCxml = value; NotifyPropertyChange("ImportTxtFilePathBCxml"); } }

        public bool Import { get { return import; } set { import = value; NotifyPropertyChange("Import"); } }

        /// <summary>
        /// These are the enable flags for the CL output options, and the constructor turns all six
        /// of them on.
        /// </summary>
        public bool EnblFilePathCLxml { get { return enblFilePathCLxml; } set { enblFilePathCLxml = value; NotifyPropertyChange("EnblFilePathCLxml"); } }

        public string TxtFilePathCLxml { get { return txtFilePathCLxml; } set { txtFilePathCLxml = value; NotifyPropertyChange("TxtFilePathCLxml"); } }

        public bool EnblFilePathCLh { get { return enblFilePathCLh; } set { enblFilePathCLh = value; NotifyPropertyChange("EnblFilePathCLh"); } }

        public string TxtFilePathCLh { get { return txtFilePathCLh; } set { txtFilePathCLh = value; NotifyPropertyChange("TxtFilePathCLh"); } }

        public bool EnblIncludeModA2BRegistersCL { get { return enblIncludeModA2BRegistersCL; } set { enblIncludeModA2BRegistersCL = value; NotifyPropertyChange("EnblIncludeModA2BRegistersCL"); } }

        public bool EnblIncludePeripeheralConfigCL { get { return enblIncludePeripeheralConfigCL; } set { enblIncludePeripeheralConfigCL = value; NotifyPropertyChange("EnblIncludePeripeheralConfigCL"); } }

        public bool EnblOptimizeexprtfileCL { get { return enblOptimizeexprtfileCL; } set { enblOptimizeexprtfileCL = value; NotifyPropertyChange("EnblOptimizeexprtfileCL"); } }

        public bool EnblGenerateforBusSelfCL { get { return enblGenerateforBusSelfCL; } set { enblGenerateforBusSelfCL = value; NotifyPropertyChange("EnblGenerateforBusSelfCL"); } }

        /// <summary>
        /// Of the four CL check states, the constructor checks only the two include options, so
        /// optimisation and bus-self generation start unchecked.
        /// </summary>
        public bool ChkIncludeModA2BRegistersCL { get { return chkIncludeModA2BRegistersCL; } set { chkIncludeModA2BRegistersCL = value; NotifyPropertyChange("ChkIncludeModA2BRegistersCL"); } }

        public bool ChkIncludePeripeheralConfigCL { get { return chkIncludePeripeheralConfigCL; } set { chkIncludePeripeheralConfigCL = value; NotifyPropertyChange("ChkIncludePeripeheralConfigCL"); } }

        public bool ChkOptimizeexprtfileCL { get { return chkOptimizeexprtfileCL; } set { chkOptimizeexprtfileCL = value; NotifyPropertyChange("ChkOptimizeexprtfileCL"); } }

        public bool ChkGenerateforBusSelfCL { get { return chkGenerateforBusSelfCL; } set { chkGenerateforBusSelfCL = value; NotifyPropertyChange("ChkGenerateforBusSelfCL"); } }

        /// <summary>
        /// The EEPROM dump and program flags all start false, and no setter here ties them to one
        /// another.
        /// </summary>
        public bool EnableEEPromDump { get { return enableEEPromDump; } set { enableEEPromDump = value; NotifyPropertyChange("EnableEEPromDump"); } }

        /// <summary>
        /// The dump path strings start empty, while DumpXML and MultiMainDumpDat start null because
        /// the constructor never sets them.
        /// </summary>
        public string XMLDumpPath { get { return xmlDumpPath; } set { xmlDumpPath = value; NotifyPropertyChange("XMLDumpPath"); } }

        public bool XMLDump { get { return xmlDump; } set { xmlDump = value; NotifyPropertyChange("XMLDump"); } }

        /// <summary>
        /// Holds the address text, which is "A0" after construction, and the value is stored as
        /// given without validation.
        /// </summary>
        public string EEPromAddr { get { return eePromAddr; } set { eePromAddr = value; NotifyPropertyChange("EEPromAddr"); } }

        public string DumpXML { get { return dumpXML; } set { dumpXML = value; NotifyPropertyChange("DumpXML"); } }

        public string MultiMainDatDumpPath { get { return multiMainDatDumpPath; } set { multiMainDatDumpPath = value; NotifyPropertyChange("MultiMainDatDumpPath"); } }

        public bool MultiMainDatDump { get { return multiMainDatDump; } set { multiMainDatDump = value; NotifyPropertyChange("MultiMainDatDump"); } }

        public string MultiMainDumpDat { get { return multiMainDumpDat; } set { multiMainDumpDat = value; NotifyPropertyChange("MultiMainDumpDat"); } }

        public bool CanIncludeMultiMainStreamInformationToDatFile
        {
            get
            {
                return canIncludeMultiMainStreamInformationToDatFile;
            }
            set
            {
                canIncludeMultiMainStreamInformationToDatFile = value;
                NotifyPropertyChange("CanIncludeMultiMainStreamInformationToDatFile");
            }
        }

        public bool EEPromProgram { get { return eePromProgram; } set { eePromProgram = value; NotifyPropertyChange("EEPromProgram"); } }

        public bool EnableEEPromProgBtn { get { return enableEEPromProgBtn; } set { enableEEPromProgBtn = value; NotifyPropertyChange("EnableEEPromProgBtn"); } }

        /// <summary>
        /// Uses the Visibility enum directly, unlike the string-valued visibility properties, and
        /// starts Hidden.
        /// </summary>
        public Visibility LabelVis { get { return labelVis; } set { labelVis = value; NotifyPropertyChange("LabelVis"); } }

        /// <summary>
        /// Row type for TableBCFMerge that pairs a file name with a default flag. Its properties
        /// raise no change notifications, so edits made in code after binding are not pushed to
        /// bound controls, though edits made through a two-way binding still reach the object.
        /// </summary>
        public class BCFMergeTable
        {
            private string fileName;
            private bool chkDefault;

            /// <summary>
            /// The file name is set once at construction through the setter, and ChkDefault starts
            /// false.
            /// </summary>
            public BCFMergeTable(string sFileName)
            {
                this.FileName = sFileName;
            }

            public string FileName { get { return fileName; } set { fileName = value; } }

            public bool ChkDefault { get { return chkDefault; } set { chkDefault = value; } }
        }
    }
}
