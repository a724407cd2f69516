using Serilog;
using System;
using System.Collections.Generic;

namespace DortaTor.A2bSdk.Api
{
#pragma warning disable 1591
  /// <summary>
  /// Names the files and versions for a system export; the fields carry no checks, so any value,
  /// null included, is stored as given.
  /// </summary>
  public class A2bSystemExportPolicy
  {
    private List<string> inputBCFFileNames;

    /// <summary>
    /// List of input binary configuration file for merging.
    /// </summary>

    public List<string> sInputBCFFileNames
    {
      get { return this.inputBCFFileNames; }
      set { this.inputBCFFileNames = value; }
    }

    private byte defaultBCFIndex;

    /// <summary>
    /// To Store the default BCF index.
    /// </summary>
    public byte nDefaultBCFIndex
    {
      get { return this.defaultBCFIndex; }
      set { this.defaultBCFIndex = value; }
    }

    private byte priBranchSubNodeID;
    /// <summary>
    /// The secondary branch main node address is kept as a string despite its "n" prefix, unlike
    /// the byte sub node ID beside it.
    /// </summary>
    private string secBranchMainNodeAddress; public byte nPriBranchSubNodeID { get { return priBranchSubNodeID; } set { priBranchSubNodeID = value; } }
    /// <summary>
    /// Store the secondary branch main node address
    /// </summary>

    public string nSecBranchMainNodeAddress { get { return secBranchMainNodeAddress; } set { secBranchMainNodeAddress = value; } }

    private string bcfVersionNumber;

    /// <summary>
    /// Set the BCF file version number.
    /// </summary>
    public string sBCFVersionNumber
    {
      get { return this.bcfVersionNumber; }
      set { this.bcfVersionNumber = value; }
    }

    private string datXmlVersionNumber;

    /// <summary>
    /// Set the DAT XML file version number.
    /// </summary>
    public string sDatXmlVersionNumber
    {
      get { return this.datXmlVersionNumber; }
      set { this.datXmlVersionNumber = value; }
    }

    private string sbcfVersionNumber;

    /// <summary>
    /// Set the SBCF file version number.
    /// </summary>
    public string sSBCFVersionNumber
    {
      get { return this.sbcfVersionNumber; }
      set { this.sbcfVersionNumber = value; }
    }

    private string i2cListVersionNumber;

    /// <summary>
     /// Set the A2B I2C list file version number.
     /// </summary>
    public string sI2ClistVersionNumber { get { return i2cListVersionNumber; } set { i2cListVersionNumber = value; } }

    private bool i2cModifiedA2BRegOnly; public bool bI2CModifiedA2BRegOnly { get { return i2cModifiedA2BRegOnly; } set { i2cModifiedA2BRegOnly = value; } }

    private bool i2cAddPeriI2Ccmmds; public bool bI2CAddPeriI2Ccmmds { get { return i2cAddPeriI2Ccmmds; } set { i2cAddPeriI2Ccmmds = value; } }
    /// <summary>
    /// To optimize I2C command for memory usage. 
    /// </summary>

    private bool i2cOptimizeForMem; public bool bI2COptimizeForMem { get { return i2cOptimizeForMem; } set { i2cOptimizeForMem = value; } }

    private bool bcfOptimizeForMem;

    /// <summary>
    /// To optimize BCF for memory usage. 
    /// </summary>
    public bool bBCFOptimizeForMem
    {
      get { return this.bcfOptimizeForMem; }
      set { this.bcfOptimizeForMem = value; }
    }

    private bool sbcfOptimizeForMem;

    /// <summary>
    /// To optimize SBCF for memory usage. 
    /// </summary>
    public bool bSBCFOptimizeForMem
    {
      get { return this.sbcfOptimizeForMem; }
      set { this.sbcfOptimizeForMem = value; }
    }

    private string bcfXmlFile;

    public string sBCF_XML_file
    {
      get { return this.bcfXmlFile; }
      set { this.bcfXmlFile = value; }
    }


    private string bcfDatFile;

    public string sBCF_Dat_file
    {
      get { return this.bcfDatFile; }
      set { this.bcfDatFile = value; }
    }

    private string bcfCFile;

    public string sBCF_C_file
    {
      get { return this.bcfCFile; }
      set { this.bcfCFile = value; }
    }

    private string bcfHFile;

    public string sBCF_H_file
    {
      get { return this.bcfHFile; }
      set { this.bcfHFile = value; }
    }

    /// <summary>
    /// These internal fields have no public property, so only code in this assembly can read or set
    /// them.
    /// </summary>
    internal string sAuxOutputFile1;

    internal string sAuxOutputFile2;

    internal string sAuxVersionNumber1;

    private string sbcfCFile;

    public string sSBCF_C_file
    {
      get { return this.sbcfCFile; }
      set { this.sbcfCFile = value; }
    }

    private string sbcfXmlFile;

    public string sSBCF_XML_file
    {
      get { return this.sbcfXmlFile; }
      set { this.sbcfXmlFile = value; }
    }

    internal string sSBCF_H_file;

    internal string sI2CList_C_file;

    internal string sAuxVersionNumber2;

    private string i2cListHFile;
    /// <summary>
    /// Set the I2C list H file path
    /// </summary>

    public string sI2CList_H_file { get { return i2cListHFile; } set { i2cListHFile = value; } }

    private string i2cListXmlFile; public string sI2CList_XML_file { get { return i2cListXmlFile; } set { i2cListXmlFile = value; } }
    /// <summary>
    /// Set the Primary I2C list XML file path
    /// </summary>

    private string primaryI2CListXmlFile; public string sPrimaryI2CList_XML_file { get { return primaryI2CListXmlFile; } set { primaryI2CListXmlFile = value; } }
    /// <summary>
    /// Set the secondary I2C list XML file path
    /// </summary>

    private string secondaryI2CListXmlFile; public string sSecondaryI2CList_XML_file { get { return secondaryI2CListXmlFile; } set { secondaryI2CListXmlFile = value; } }
    /// <summary>
    /// Set the merged I2C list XML file path
    /// </summary>

    private string mergeI2CListXmlFile; public string sMergeI2CList_XML_file { get { return mergeI2CListXmlFile; } set { mergeI2CListXmlFile = value; } }

    private bool bcfCompression;

    public bool BCFCompression
    {
      get { return this.bcfCompression; }
      set { this.bcfCompression = value; }
    }

    /// <summary>
    /// A public field, not a property, so it is set straight and has no accessor of its own.
    /// </summary>
    public bool bI2CForSelfDisc;
    private bool canIncludeStreamInformationToDatFile;

    public bool CanIncludeStreamInformationToDatFile
    {
      get { return this.canIncludeStreamInformationToDatFile; }
      set { this.canIncludeStreamInformationToDatFile = value; }
    }

    public A2bSystemExportPolicy()
    {
    }
    /// <summary>
    /// Only this overload fills the policy; the parameterless one leaves the strings and the input
    /// list null, the flags false and the default index zero.
    /// </summary>
    public A2bSystemExportPolicy(bool optimize)
    {
      {
        this.sInputBCFFileNames = new List<string>();
        // The default index starts at 0xFF, the top of the byte range, not 0, so it differs from
        // the first slot of the input list.
        this.nDefaultBCFIndex = 0xFF;
        this.sBCFVersionNumber = "";
        this.sSBCFVersionNumber = "";
        this.sI2ClistVersionNumber = "";
        this.sDatXmlVersionNumber = "";
        this.sAuxVersionNumber1 = "";
        this.sAuxVersionNumber2 = "";
        // Starts true while I2C memory optimisation starts false, so a fresh policy does not use
        // the default of the field type for every flag.
        this.bI2CModifiedA2BRegOnly = true;
        this.bI2COptimizeForMem = false;
        // The flag sets only the BCF and SBCF memory options; I2C memory optimisation stays false
        // whichever value is passed.
        if(optimize)
        {
          this.bBCFOptimizeForMem = true;
          this.bSBCFOptimizeForMem = true;
        }
        else
        {
          this.bBCFOptimizeForMem = false;
          this.bSBCFOptimizeForMem = false;
        }
        // Peripheral I2C commands start included, unlike the other I2C options, which start off.
        this.bI2CAddPeriI2Ccmmds = true;
        this.CanIncludeStreamInformationToDatFile = false;
        // The BCF DAT file path is never set here and stays null, while the other output paths
        // start as empty strings.
        this.sBCF_XML_file = "";
        this.sBCF_C_file = "";
        this.sBCF_H_file = "";
        this.sSBCF_C_file = "";
        this.sSBCF_XML_file = "";
        this.sSBCF_H_file = "";
        this.sI2CList_C_file = "";
        this.sI2CList_H_file = "";
        this.sI2CList_XML_file = "";
        this.sPrimaryI2CList_XML_file = "";
        this.sSecondaryI2CList_XML_file = "";
        this.sMergeI2CList_XML_file = "";
        // With optimize passed, the primary branch sub node starts at 0 and the secondary branch
        // main node address at an empty string.
        this.nPriBranchSubNodeID = 0x00;
        this.nSecBranchMainNodeAddress = "";
        this.bI2CForSelfDisc = false;
        this.sAuxOutputFile1 = "";
        this.sAuxOutputFile2 = "";
      }
    }
  }
  /// <summary>
  /// Every field starts as an empty string, so export code never sees null unless a caller assigns
  /// it.
  /// </summary>
  public class A2bNodeExportPolicy
  {
    private string version;

    public string Version { get { return this.version; } set { this.version = value; } }
    private string xmlFilePath;

    public string XmlFilePath
    {
      get { return this.xmlFilePath; }
      set { this.xmlFilePath = value; }
    }

    public A2bNodeExportPolicy()
    {
      this.Version = "";
      this.XmlFilePath = "";
    }
  }
  /// <summary>
  /// Same shape and defaults as the export policy, kept as its own type for the import direction.
  /// </summary>
  public class A2bNodeImportPolicy
  {
    private string version;

    public string Version { get { return this.version; } set { this.version = value; } }
    private string xmlFilePath;

    public string XmlFilePath
    {
      get { return this.xmlFilePath; }
      set { this.xmlFilePath = value; }
    }

    public A2bNodeImportPolicy()
    {
      Version = "";
      this.XmlFilePath = "";
    }
  }
#pragma warning restore 1591

#pragma warning disable 1591
  /// <summary>
  /// What a module declares about itself; the constructor sets every string but NodeName and
  /// EepromAddr to empty, so those two start null.
  /// </summary>
  public class A2BModuleInfoPolicy
  {
    private string version;

    public string Version { get { return this.version; } set { this.version = value; } }
    private string nodeName;
    public string NodeName { get { return this.nodeName; } set { this.nodeName = value; } }

    private string deviceName; public string DeviceName { get { return deviceName; } set { deviceName = value; } }
    private string eepromAddr; public string EepromAddr { get { return eepromAddr; } set { eepromAddr = value; } }
    private string vendorID;

    /// <summary>
    /// A struct, so reading an item from a channel map list gives a copy, and changing that copy
    /// leaves the list unchanged until the item is stored back.
    /// </summary>
    public struct ChannelMap
    {
      private string channelid;

      public string Channelid { get { return this.channelid; } set { this.channelid = value; } }
      private string groupName;

      public string GroupName { get { return this.groupName; } set { this.groupName = value; } }
      private string groupId;

      public string GroupId { get { return this.groupId; } set { this.groupId = value; } }
      private string devicetype;

      public string Devicetype { get { return this.devicetype; } set { this.devicetype = value; } }
      private string peritype;

      public string Peritype { get { return this.peritype; } set { this.peritype = value; } }
    }
    public string VendorID { get { return vendorID; } set { vendorID = value; } }
    private string moduleInfoDatDumpPath;

    /// <summary>
    /// Path for module information DAT file
    /// </summary>
    public string ModuleInfoDatDumpPath
    {
      get { return this.moduleInfoDatDumpPath; }
      set { this.moduleInfoDatDumpPath = value; }
    }

    private string importTxtFilePathModuleInfoDAT;
    /// <summary>
    /// Path for module information file
    /// </summary>
    public string ImportTxtFilePathModuleInfoDAT { get { return importTxtFilePathModuleInfoDAT; } set { importTxtFilePathModuleInfoDAT = value; } }
    /// <summary>
    /// Path for device information file
    /// </summary>

    private string importTxtFilePathDeviceInfoDAT; public string ImportTxtFilePathDeviceInfoDAT { get { return importTxtFilePathDeviceInfoDAT; } set { importTxtFilePathDeviceInfoDAT = value; } }

    private string action;

    /// <summary>
    /// Module Info operation - Program/ Unprogram
    /// </summary>
    public string Action
    {
      get { return this.action; }
      set { this.action = value; }
    }

    /// <summary>
    /// Nothing ties this count to the length of TxChanneMap; they are set apart and can differ.
    /// </summary>
    private int txChannelCnt;

    /// <summary>
    /// Count for Tx Channel information
    /// </summary>
    public int TxChannelCnt
    {
      get { return this.txChannelCnt; }
      set { this.txChannelCnt = value; }
    }

    /// <summary>
    /// Nothing ties this count to the length of RxChanneMap; they are set apart and can differ.
    /// </summary>
    private int rxChannelCnt;

    /// <summary>
    /// Count for Rx Channel information
    /// </summary>
    public int RxChannelCnt
    {
      get { return this.rxChannelCnt; }
      set { this.rxChannelCnt = value; }
    }

    /// <summary>
    /// Tx Channel map information
    /// </summary>
    public List<ChannelMap> TxChanneMap;

    /// <summary>
    /// Rx Channel map information
    /// </summary>
    public List<ChannelMap> RxChanneMap;

    /// <summary>
    /// Module supported information
    /// </summary>
    public byte[] SupInfo;

    /// <summary>
    /// Device and Function information
    /// </summary>
    public byte[] DevFuncInfo;

    /// <summary>
    /// Power requirements of the device
    /// </summary>
    public int MinPowerReq;

    /// <summary>
    /// Power requirements of the device
    /// </summary>
    public int MaxPowerReq;

    /// <summary>
    /// Current requirement of the device
    /// </summary>
    public int CurrentReq;

    /// <summary>
    /// Maximum data rate requirement of SPI in up direction
    /// </summary>
    public int SPIMaxUpDTReq;

    /// <summary>
    /// Maximum data rate requirement of SPI in down direction
    /// </summary>
    public int SPIMaxDownDTReq;

    /// <summary>
    /// Minimum data rate requirement of SPI in up direction
    /// </summary>
    public int SPIMinUpDTReq;

    /// <summary>
    /// Minimum data rate requirement of SPI in down direction
    /// </summary>
    public int SPIMinDownDTReq;

    /// <summary>
    /// The two byte arrays are never set here and stay null, while both channel map lists start
    /// empty.
    /// </summary>
    public A2BModuleInfoPolicy()
    {
      this.Version = "";
      this.DeviceName = "";
      this.VendorID = "";
      this.ModuleInfoDatDumpPath = "";
      this.ImportTxtFilePathDeviceInfoDAT = "";
      this.ImportTxtFilePathModuleInfoDAT = "";
      this.Action = "";
      // Counts, power and SPI rate values all start at zero, so a zero read later may mean the
      // value was never filled.
      this.TxChannelCnt = 0;
      this.RxChannelCnt = 0;
      this.MinPowerReq = 0;
      this.MaxPowerReq = 0;
      this.CurrentReq = 0;
      this.SPIMaxUpDTReq = 0;
      this.SPIMaxDownDTReq = 0;
      this.SPIMinUpDTReq = 0;
      this.SPIMinDownDTReq = 0;
      this.TxChanneMap = new List<ChannelMap>();
      this.RxChanneMap = new List<ChannelMap>();
    }
  }
#pragma warning restore 1591
}
