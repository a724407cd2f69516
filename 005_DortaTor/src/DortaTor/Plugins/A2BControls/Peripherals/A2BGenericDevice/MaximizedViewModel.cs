/*
 * Backs a device panel that edits I2C or SPI peripheral settings and programming options. The
 * settings are held as hex text fields and byte-width choices. Each hex field checks new text and
 * falls back to the last accepted value when the text is not hex. Choosing a width resets the
 * matching field to a zero template of that size. PackReadWrite turns the current fields into a
 * new ReadWritePacket and publishes it through WriteReadReg. PeriProperty loads the stored file
 * path and options, and the openWindow, SaveFile and seqView events let the host open, save and
 * show the sequence view.
 */
using A2BControlUtility;
using DortaTor.A2bSdk.Api;
using DortaTor.SigmaStudio.ViewModel.SequenceWindow;
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Windows.Interop;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Text.RegularExpressions;

namespace DortaTor.Plugins.A2BControls.Peripherals.A2BGenericDevice
{
    public class MaximizedViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// _protocol starts as "0", so this first SelectProtocol call enables I2C and disables SPI
        /// before any binding reads the flags.
        /// </summary>
        public MaximizedViewModel()
        {
            SelectProtocol();
            DefaultPacket = new ReadWritePacket();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The event is raised only when there are subscribers, and bindings match on the name
        /// string, so the name must equal the property name exactly.
        /// </summary>
        public void NotifyPropertyChange(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #region Interface to interact with host

        /// <summary>
        /// openWindow receives the absolute programming file path from the PeriProperty setter,
        /// SaveFile is raised by the Save command, and seqView is raised by the download command.
        /// </summary>
        public delegate void openSeqWindow(string file);

        public event openSeqWindow openWindow;

        public delegate void SaveSeqFile();

        public event SaveSeqFile SaveFile;

        public delegate void enableSeqView();

        public event enableSeqView seqView;

        /// <summary>
        /// The command is built on first access and cached in saveCommand, and it can run only
        /// while SeqViewModel reports unsaved changes.
        /// </summary>
        public ICommand Save
        {
            get { return saveCommand ?? (saveCommand = new RelayCommand(x => SaveCommandExecute(x), x => CanSaveCommandExecute(x))); }
        }

        /// <summary>
        /// The command is cached like Save, and it can run only when IsDwnldAllowed is true; that
        /// property raises no change notification of its own.
        /// </summary>
        public ICommand DownloadSeq
        {
            get { return downloadSEQCommand ?? (downloadSEQCommand = new RelayCommand(x => DownloadSEQCommandExecute(x), x => CanDownloadSEQCommandExecute(x))); }
        }

        /// <summary>
        /// IsDwnldAllowed is a plain auto-property, so the view learns of a change only when the
        /// DownloadSeq command's CanExecute is checked again.
        /// </summary>
        public bool IsDwnldAllowed { get; set; }
        public bool IsReadPeriEn
        {
            get { return isReadPeriEn; }
            set { isReadPeriEn = value; NotifyPropertyChange("IsReadPeriEn"); }
        }
        public bool IsWritePeriEn
        {
            get { return isWritePeriEn; }
            set { isWritePeriEn = value; NotifyPropertyChange("IsWritePeriEn"); }
        }
        public bool IsGenerateXmlEn
        {
            get { return isGenerateXmlEn; }
            set { isGenerateXmlEn = value; NotifyPropertyChange("IsGenerateXmlEn"); }
        }

        /// <summary>
        /// Copies the programming file text into Download, which raises IsProgramModified, lets the
        /// host show the sequence view, and then marks the sequence as modified so Save becomes
        /// enabled; SeqViewModel must be set before this runs.
        /// </summary>
        private void DownloadSEQCommandExecute(object c)
        {
            Download = Txtperipheralprogram;
            if (seqView != null)
                seqView.Invoke();
            SeqViewModel.IsModified = true;
        }

        private bool CanDownloadSEQCommandExecute(object c)
        {
            return IsDwnldAllowed;
        }

        /// <summary>
        /// The host saves first, and only then is the modified flag cleared, so Save turns off
        /// after the save has run.
        /// </summary>
        private void SaveCommandExecute(object c)
        {
            if (SaveFile != null)
                SaveFile.Invoke();
            NotifyPropertyChange("IsProgramModified");
            SeqViewModel.IsModified = false;
        }
        /// <summary>
        /// ProjectSavedPath is a file path, and its directory is the base for relative and absolute
        /// path handling in PeriProperty and ProjectPath; when it is empty, paths are used as
        /// given.
        /// </summary>
        public string ProjectSavedPath
        {
            get { return projectPath; }
            set { projectPath = value; }
        }

        private bool CanSaveCommandExecute(object c)
        {
            // A missing SeqViewModel counts as nothing to save.
            return SeqViewModel?.IsModified ?? false;
        }

        private ICommand saveCommand;
        private ICommand downloadSEQCommand;
        private string projectPath = string.Empty;
        #endregion

        #region IO ports and properties
        public bool EnblCmdWidth
        {
            get { return enblCmdWidth; }
            set { enblCmdWidth = value; NotifyPropertyChange("EnblCmdWidth"); }
        }

        public bool EnblSpiCmd
        {
            get { return enblSpiCmd; }
            set { enblSpiCmd = value; NotifyPropertyChange("EnblSpiCmd"); }
        }

        public ObservableCollection<string> CmbCmdWidth
        {
            get {return cmbCmdWidth;}
            set
            { cmbCmdWidth = value;  NotifyPropertyChange("CmbCmdWidth"); }
        }

        /// <summary>
        /// Choosing a command width replaces CntSPICmd with a zero template of that many bytes, so
        /// "2" gives "0x0000".
        /// </summary>
        public string SItemCmdWidth
        {
            get { return sItemCmdWidth; }
            set
            {
                sItemCmdWidth = value;
                SPICmdLengt(sItemCmdWidth);
                NotifyPropertyChange("SItemCmdWidth");
            }
        }

       public ObservableCollection<string> CmbAddrWidth
        {
            get {return cmbAddrWidth;}
            set
            { cmbAddrWidth = value;  NotifyPropertyChange("CmbAddrWidth"); }
        }

        /// <summary>
        /// MaxAddrLength counts the "0x" plus two digits per byte, so width "3" gives 3*2+2 = 8;
        /// CntAddress is also reset to the matching zero template, and text that is not a number
        /// makes Convert.ToInt32 throw.
        /// </summary>
        public string SItemAddrWidth
        {
            get { return sItemAddrWidth; }
            set
            {
                sItemAddrWidth = value;
                I2CAddressLength(SItemAddrWidth);
                int len = Convert.ToInt32(SItemAddrWidth) * 2 + 2;
                MaxAddrLength = len;
                NotifyPropertyChange("SItemAddrWidth");
            }
        }

        public ObservableCollection<string> CmbDataWidth
        {
            get {return cmbDataWidth;}
            set
            { cmbDataWidth = value;  NotifyPropertyChange("CmbDataWidth"); }
        }

        /// <summary>
        /// Data width "4" gives DataLength 4*2+2 = 10 and resets TxtData to "0x00000000".
        /// </summary>
        public string SItemDataWidth
        {
            get { return sItemDataWidth; }
            set
            {
                sItemDataWidth = value;
                I2CDataLength(SItemDataWidth);
                int newlength = Convert.ToInt32(SItemDataWidth) * 2 + 2;
                DataLength = newlength;
                NotifyPropertyChange("SItemDataWidth");
            }
        }



        public ObservableCollection<string> CmbSpiMode
        {
            get { return cmbSpiMode; }
            set { cmbSpiMode = value; NotifyPropertyChange("CmbSpiMode"); }
        }

        /// <summary>
        /// The position of the chosen text in CmbSpiMode becomes the enum value, so "Mode 2" gives
        /// 2, and text not in the list gives -1; only ProgMode raises a change, not SpiMode.
        /// </summary>
        public string SpiMode
        {
            get { return spiMode; }
            set
            {
                spiMode = value;
                int temp = CmbSpiMode.IndexOf(spiMode);
                ProgMode = ((ADI_A2B_PERI_PRM_MODE)Convert.ToInt32(temp));
            }
        }
        public ADI_A2B_PERI_PRM_MODE ProgMode
        {
            get { return progMode; }
            set { progMode = value; NotifyPropertyChange("ProgMode"); }
        }
        public bool EnblChkBox
        {
            get { return enblChkBox; }
            set { enblChkBox = value; NotifyPropertyChange("EnblChkBox"); }
        }
        public bool ProgramDuringDisc
        {
            get { return programDuringDisc; }
            set { programDuringDisc = value; NotifyPropertyChange("ProgramDuringDisc"); }
        }

        public bool EnblChkBox1
        {
            get { return enblChkBox1; }
            set { enblChkBox1 = value; NotifyPropertyChange("EnblChkBox1"); }
        }

        /// <summary>
        /// IsGenerateXmlEn always mirrors EmbedXml, and each change also raises IsProgramModified.
        /// </summary>
        public bool EmbedXml
        {
            get { return embedXml; }
            set { embedXml = value; 
                if(embedXml)
                {
                    IsGenerateXmlEn = true;
                }
                else
                {
                    IsGenerateXmlEn = false;
                }
                NotifyPropertyChange("EmbedXml");
                NotifyPropertyChange("IsProgramModified"); }
        }

        public string Visquestion
        {
            get { return visquestion; }
            set { visquestion = value; NotifyPropertyChange("Visquestion"); }
        }

        /// <summary>
        /// SelectProtocol reads only Protocol, so setting these radio flags raises a change but
        /// leaves bI2CEn and bSpiEn as Protocol decides.
        /// </summary>
        public bool RdoI2C
        {
            get { return rdoI2C; }
            set { rdoI2C = value; NotifyPropertyChange("RdoI2C"); SelectProtocol(); }
        }
        public bool RdoSPI
        {
            get { return rdoSPI; }
            set { rdoSPI = value; NotifyPropertyChange("RdoSPI"); SelectProtocol(); }
        }
        public string Visi2c
        {
            get { return visi2c; }
            set { visi2c = value; NotifyPropertyChange("Visi2c"); }
        }
        public string Visspi
        {
            get { return visSpi; }
            set { visSpi = value; NotifyPropertyChange("Visspi"); }
        }
        /// <summary>
        /// Only text that starts with a lowercase "0x" and is longer than two characters is
        /// checked: "0x5G" fails and brings back the last accepted address, for example the default
        /// "0x50". Any other text, such as "50" or "0x", is stored as it is, with no notification
        /// and no update of localI2CAddress.
        /// </summary>
        public string I2CAddress
        {
            get { return i2CAddress; }
            set
            {
                if (value.Length > 2 && value.StartsWith("0x"))
                {
                    if (isValidHex(value))
                    {
                        i2CAddress = value;
                        localI2CAddress = i2CAddress;
                        NotifyPropertyChange("I2CAddress");
                    }
                    else
                    {
                        i2CAddress = localI2CAddress;
                        NotifyPropertyChange("I2CAddress");
                    }
                }
                else
                {
                    i2CAddress = value;
                }
            }
        }

        /// <summary>
        /// Text made only of hex digits and x or X is kept and becomes the new fallback. Anything
        /// else, including an empty string, brings back localdata, and the change notice makes the
        /// bound box show the restored text.
        /// </summary>
        public string TxtData
        {
            get { return txtData; }
            set
            {
                if (isValidHex(value))
                {
                    txtData = value;
                    localdata = txtData;
                    NotifyPropertyChange("TxtData");
                }
                else
                {
                    txtData = localdata;
                    NotifyPropertyChange("TxtData");
                }
            }
        }
        /// <summary>
        /// DataLength is the largest length of the data text including "0x", and it is set from
        /// SItemDataWidth.
        /// </summary>
        public int DataLength
        {
            get { return dataLength; }
            set
            {
                dataLength = value;
                NotifyPropertyChange("DataLength");
            }
        }

        public int MaxAddrLength
        {
            get { return maxAddrLength; }
            set
            {
                maxAddrLength = value;
                NotifyPropertyChange("MaxAddrLength"); 
            }
        }
        /// <summary>
        /// CntSPICmd keeps the same rule as TxtData, with localSPICmd as its fallback.
        /// </summary>
        public string CntSPICmd
        {
            get { return cntSPICmd; }
            set
            {
                if (isValidHex(value))
                {
                    cntSPICmd = value;
                    localSPICmd = cntSPICmd;
                    NotifyPropertyChange("CntSPICmd");
                }
                else
                {
                    cntSPICmd = localSPICmd;
                    NotifyPropertyChange("CntSPICmd");
                }
            }
        }
        /// <summary>
        /// CntAddress keeps the same rule, with localAddress as its fallback; width changes and
        /// AddrValPair also write through this setter.
        /// </summary>
        public string CntAddress
        {
            get { return cntAddress; }
            set
            {
                if (isValidHex(value))
                {
                    cntAddress = value;
                    localAddress = cntAddress;
                    NotifyPropertyChange("CntAddress");
                }
                else
                {
                    cntAddress = localAddress;
                    NotifyPropertyChange("CntAddress");
                }
            }
        }
        /// <summary>
        /// These bounds start at 0 and 1000 and are only stored and announced here.
        /// </summary>
        public uint CntAddressMin
        {
            get { return cntAddressMin; }
            set
            {
                cntAddressMin = value;
                NotifyPropertyChange("CntAddressMin");
            }
        }
        public uint CntAddressMax
        {
            get { return cntAddressMax; }
            set
            {
                cntAddressMax = value;
                NotifyPropertyChange("CntAddressMax");
            }
        }
        /// <summary>
        /// The setter also writes the text into peripheralProp.ProgrammingFile, so PeriProperty
        /// must be set before this. A name ending in ".s19" or ".S19" enables both option boxes.
        /// Any other name, or an empty one, clears the two options and disables their boxes.
        /// </summary>
        public string Txtperipheralprogram
        {
            get { return txtperipheralprogram; }
            set
            {
                txtperipheralprogram = value;
                peripheralProp.ProgrammingFile = value;
                if (txtperipheralprogram != string.Empty)
                {
                    if ((txtperipheralprogram.EndsWith(".s19")) || (txtperipheralprogram.EndsWith(".S19")))
                    {
                        // Both check boxes are enabled here. The option values are left as
                        // they were.
                        EnblChkBox = true;
                        EnblChkBox1 = true;
                    }
                    else
                    {
                        ProgramDuringDisc = false;
                        EnblChkBox = false;
                        EmbedXml = false;
                        EnblChkBox1 = false;
                    }
                }
                else
                {
                    ProgramDuringDisc = false;
                    EnblChkBox = false;
                    EmbedXml = false;
                    EnblChkBox1 = false;
                }
                NotifyPropertyChange("Txtperipheralprogram");
            }
        }

        public ReadWritePacket Pack
        {
            get { return i2CReadWritePacket; }
            set { i2CReadWritePacket = value; NotifyPropertyChange("Pack"); }
        }
        /// <summary>
        /// Setting Download raises a change for IsProgramModified, not for Download.
        /// </summary>
        public string Download
        {
            get { return strDownload; }
            set { strDownload = value; NotifyPropertyChange("IsProgramModified"); }
        }
        /// <summary>
        /// With a non-empty file, the path is shown relative to the project directory when
        /// ProjectSavedPath is known. The Txtperipheralprogram setter runs first and only enables
        /// the boxes, so the stored options are applied after it. For any non-null value, the file
        /// is then resolved to an absolute path, written back and passed to openWindow.
        /// </summary>
        public PeriProp PeriProperty
        {
            get { return peripheralProp; }
            set
            {
                peripheralProp = value;
                if (peripheralProp != null)
                {
                    if (peripheralProp.ProgrammingFile != "")
                    {
                        if (!string.IsNullOrEmpty(ProjectSavedPath))
                        {
                            Txtperipheralprogram = GetRelativePath(peripheralProp.ProgrammingFile, Path.GetDirectoryName(ProjectSavedPath));
                        }
                        else {
                            Txtperipheralprogram = peripheralProp.ProgrammingFile;
                        }
                        if ((Txtperipheralprogram.EndsWith(".s19")) || (Txtperipheralprogram.EndsWith(".S19")))
                        {
                            ProgramDuringDisc = peripheralProp.ProgDuringDiscovery;
                            EnblChkBox = true;
                            EmbedXml = peripheralProp.EmbedXmlContent;
                            EnblChkBox1 = true;
                        }
                        else
                        {
                            ProgramDuringDisc = false;
                            EnblChkBox = false;
                            EmbedXml = false;
                            EnblChkBox1 = false;
                        }
                        // The number is formatted as uppercase hex with no padding, so 10 becomes
                        // "0xA" and 0x50 becomes "0x50"; both pass the I2CAddress check.
                        I2CAddress = "0x" + peripheralProp.I2CAddress.ToString("X");


                    }
                    // By this point ProgrammingFile may hold the relative text set through
                    // Txtperipheralprogram, and ProjectPath turns it back into an absolute path.
                    string projdir = ProjectPath(peripheralProp.ProgrammingFile);
                    PeriProperty.ProgrammingFile = projdir;
                    if (openWindow != null)
                        openWindow.Invoke(projdir);


                }


            }
        }
        /// <summary>
        /// The project directory becomes the process-wide current directory so that
        /// Path.GetFullPath resolves a relative file against it; this change outlasts the call. If
        /// the switch fails, the directory is created but not switched to. An empty
        /// ProjectSavedPath returns the file unchanged.
        /// </summary>
        private string ProjectPath(string file)
        {
            string absPath = file;
            if (!string.IsNullOrEmpty(ProjectSavedPath))
            {

                string librarypath = Path.GetDirectoryName(ProjectSavedPath);

                try
                {
                    System.IO.Directory.SetCurrentDirectory(librarypath);
                }
                catch
                {
                    System.IO.Directory.CreateDirectory(librarypath);
                }

                    // Convert the file to an absolute path.
                    if (!string.IsNullOrEmpty(file))
                    {
                        absPath = Path.GetFullPath(file);                                             
                }
            }
            return absPath;

        }
        /// <summary>
        /// The folder needs a trailing separator, or MakeRelativeUri treats its last part as a file
        /// and the result loses one level. For example, C:\proj\fw\a.s19 against C:\proj gives
        /// "fw/a.s19" with forward slashes, and UnescapeDataString turns "%20" back into spaces.
        /// Any exception, such as a filespec that cannot form a Uri, returns the filespec
        /// unchanged.
        /// </summary>
        public string GetRelativePath(string filespec, string folder)
        {
            try
            {
                Uri pathUri = new Uri(filespec);
                // Folders must end in a slash
                if (!folder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    folder += Path.DirectorySeparatorChar;
                }
                Uri folderUri = new Uri(folder);
                return Uri.UnescapeDataString(folderUri.MakeRelativeUri(pathUri).ToString());
            }
            catch (Exception ex)
            {
                return filespec;
            }
        }

        public ReadWritePacket WriteReadReg
        { 
            get { return writeReadReg; }
            set { writeReadReg = value; NotifyPropertyChange("WriteReadReg"); }
        }
        public bool GenerateXml
        { 
            get { return generateXml; }
            set { generateXml = value; NotifyPropertyChange("GenerateXml"); }
        }

        /// <summary>
        /// Loads a register pair into the text boxes, padded to the current widths. Data width "2"
        /// shows RegVal 0x1A as "0x001A", and address width "1" shows RegAddr 5 as "0x05". Address
        /// width 0 uses as few digits as needed, and the values go through the checking setters.
        /// </summary>
        public RegAddrValPair AddrValPair
        {
            get { return addrValPair; }
            set
            {
                addrValPair = value;
                if (addrValPair != null)
                {
                    int itemLength = Convert.ToInt32(SItemDataWidth) * 2;
                    string DataFormatString = itemLength.ToString();
                    TxtData = "0x" + addrValPair.RegVal.ToString("X" + DataFormatString);
                    int itemAddrLength = Convert.ToInt32(SItemAddrWidth) * 2;
                    string AddrFormatString = itemAddrLength.ToString();
                    if (Convert.ToInt32(SItemAddrWidth) != 0)
                    {
                        CntAddress = "0x" + addrValPair.RegAddr.ToString("X" + AddrFormatString);
                    }
                    else
                    {
                        CntAddress = "0x" + addrValPair.RegAddr.ToString("X");
                    }
                }
            }
        }
        public string PeripheralFile
        {
            get { return perip_file; }
            set { perip_file = value; NotifyPropertyChange("PeripheralFile"); }
        }
        public string PeripheralFileData
        {
            get { return perip_data; }
            set { perip_data = value; NotifyPropertyChange("PeripheralFileData"); }
        }

        /// <summary>
        /// Only the exact text "0" selects I2C; any other value, null included, selects SPI.
        /// </summary>
        public string Protocol
        {
            get { return _protocol; }
            set
            {
                _protocol = value; SelectProtocol();
            } //I2C 0 <--> SPI 1
        }
        public bool bI2CEn
        {
            get { return _i2cen; }
            set { _i2cen = value; NotifyPropertyChange("bI2CEn"); }
        }
        public bool bSpiEn
        {
            get { return _spien; }
            set { _spien = value; NotifyPropertyChange("bSpiEn"); }
        }
        /// <summary>
        /// Turns a byte count from "0" to "4" into "0x" plus two zeros per byte, so "3" gives
        /// "0x000000". Unknown text gives an empty string, which the hex setters reject, so the
        /// field keeps its last accepted value.
        /// </summary>
        private string GetCmdLength(string cmdlenghtstr)
        {
            string cmdlength = string.Empty;
            switch (cmdlenghtstr)
            {
                case "0":
                    cmdlength = ("0x");
                    break;
                case "1":
                    cmdlength = ("0x00");
                    break;
                case "2":
                    cmdlength = ("0x0000");
                    break;
                case "3":
                    cmdlength = ("0x000000");
                    break;
                case "4":
                    cmdlength = ("0x00000000");
                    break;
                default:
                    break;
            }
            return cmdlength;
        }
        private void SelectProtocol()
        {
            if (Protocol == "0")
            {
                bSpiEn = false;
                bI2CEn = true;
            }
            else
            {
                bSpiEn = true;
                bI2CEn = false;
            }
        }
        /// <summary>
        /// Only the characters are checked: hex digits and x in either case, at least one of them.
        /// The place of the x and the length are not checked, and null becomes an empty string
        /// through Convert.ToString, so it fails.
        /// </summary>
        private bool isValidHex(object o)
        {
            bool result = false;
            string hexstr = System.Convert.ToString(o);
            Regex hex = new Regex(@"^[0-9a-fA-FxX]+$");
            if (string.IsNullOrEmpty(hexstr))
            {
                result = false;
            }
            else
            {
                result = hex.IsMatch(hexstr);
            }
            return result;
        }
        /// <summary>
        /// The host sets SeqViewModel, and the Save and DownloadSeq commands read or change its
        /// IsModified flag.
        /// </summary>
        public SequenceViewModel SeqViewModel { get; internal set; }
        #endregion
        //internal fields
        private string i2CAddress = "0x50";
        /// <summary>
        /// These starting values equal the matching local* fallbacks, so the first invalid entry in
        /// a field brings back these defaults.
        /// </summary>
        private string txtData = "0x00";
        /// <summary>
        /// 4 equals the default data width "1" worked through 1*2+2.
        /// </summary>
        private int dataLength = 4;
        private int maxAddrLength = 6;
        private string cntSPICmd = "0x00";
        private string cntAddress = "0x00";
        /// <summary>
        /// Writing _protocol directly skips SelectProtocol, so the enable flags are not updated.
        /// </summary>
        public String _protocol = "0";
        public bool _i2cen = true;
        public bool _spien;

        /// <summary>
        /// Each hex field may carry an "0x" or "0X" prefix. The text after it is parsed as hex,
        /// and a field with no digits counts as zero.
        /// </summary>
        public void PackReadWrite(bool write)
        {
            ReadWritePacket packet;
            // Each call builds a new packet from the current text fields and widths and then
            // assigns it to WriteReadReg, so listeners on that property get a new object. For
            // example, I2CAddress "0x50" gives DevAddr 80 and TxtData "0x1A" gives Data 26.
            ReadWritePacket wrPack = new ReadWritePacket();
            wrPack.DevAddr = ParseHexField(I2CAddress);
            wrPack.SPICmd = ParseHexField(CntSPICmd);
            wrPack.SPICmdWidth = Convert.ToInt32(SItemCmdWidth);
            wrPack.AddrWidth = Convert.ToInt32(SItemAddrWidth);
            wrPack.Addr = ParseHexField(CntAddress);
            wrPack.DataWidth = Convert.ToInt32(SItemDataWidth);
            wrPack.Data = ParseHexField(TxtData);
            packet = wrPack;
            packet.PeriWrite = write;
            WriteReadReg = packet;
        }
        /// <summary>
        /// The text after the first x or X is parsed. When there is no x, IndexOfAny gives -1 and
        /// +1 gives 0, so "50" is read whole as 0x50 = 80. HexNumber reads "FFFFFFFF" as -1, and
        /// more than eight digits throw OverflowException.
        /// </summary>
        private static int ParseHexField(string text)
        {
            string digits = text.Substring(text.IndexOfAny(new[] { 'x', 'X' }) + 1);
            return digits.Length == 0 ? 0 : int.Parse(digits, NumberStyles.HexNumber);
        }
        private ReadWritePacket DefaultPacket { get; set; }
        private ReadWritePacket i2CReadWritePacket;
        private string strDownload;
        private ReadWritePacket writeReadReg;
        private bool generateXml;
        private RegAddrValPair addrValPair;
        private string perip_file;
        private string perip_data;
        private PeriProp peripheralProp;

        private string visquestion = "Visible";
        private bool rdoI2C = true;
        private bool rdoSPI;
        private string visi2c = "Visible";
        private string localI2CAddress = "0x50";
        private string localdata = "0x00";
        private string localSPICmd = "0x00";
        private string visSpi = "Visible";
        private string localAddress = "0x00";
        private uint cntAddressMin;
        private uint cntAddressMax = 1000u;
        private bool isReadPeriEn;
        private bool isWritePeriEn;
        private bool isGenerateXmlEn;
        /// <summary>
        /// These strings are byte counts, and the width setters parse the chosen one with
        /// Convert.ToInt32.
        /// </summary>
        private ObservableCollection<string> cmbCmdWidth =
            new ObservableCollection<string>(new string[] { "0", "1", "2", "3", "4" });

        /// <summary>
        /// The default widths are set on the fields, so the reset logic in the setters does not run
        /// at construction.
        /// </summary>
        private string sItemCmdWidth = "1";

        private ObservableCollection<string> cmbAddrWidth =
            new ObservableCollection<string>(new string[] { "0", "1", "2", "3", "4" });

        private string sItemAddrWidth = "1";

        private ObservableCollection<string> cmbDataWidth =
            new ObservableCollection<string>(new string[] { "1", "2", "4" });

        private string sItemDataWidth = "1";

        /// <summary>
        /// The order of these entries sets the enum value that SpiMode passes to ProgMode.
        /// </summary>
        private ObservableCollection<string> cmbSpiMode = new ObservableCollection<string>(
            new string[] { "Mode 0", "Mode 1", "Mode 2", "Mode 3" });

        private string spiMode = "Mode 0";

        private ADI_A2B_PERI_PRM_MODE progMode;

        private bool programDuringDisc = false;
        private bool enblChkBox = false;
        private bool enblCmdWidth = false;
        private bool enblSpiCmd = false;
        private bool enblChkBox1 = false;
        private bool embedXml = false;
        private string txtperipheralprogram = string.Empty;

        /// <summary>
        /// Each helper puts the zero template for the chosen width into one hex field through its
        /// checking setter, so a valid template also becomes that field's new fallback.
        /// </summary>
        private void I2CDataLength(string width)
        {
            TxtData = GetCmdLength(width);
        }

        private void I2CAddressLength(string width)
        {
            CntAddress = GetCmdLength(width);
        }

        private void SPICmdLengt(string width)
        {
            CntSPICmd = GetCmdLength(width);
        }
    }
}
