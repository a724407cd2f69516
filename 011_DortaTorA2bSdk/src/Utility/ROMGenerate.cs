/*
 * Converts ROM command lists between CSV, XML and raw binary files and an in-memory list of modes,
 * where each mode is a ROMInfo holding ordered CommandInfo entries. ReadCsvFile and ReadXmlFile
 * append modes to m_ROMFilVals, which is exposed as Filvals. WriteCsvFile, both WriteXmlFile
 * overloads and WriteBinaryFile walk that same list, so several reads into one instance accumulate
 * and the writers then see all of them. While reading XML, the class also builds a flat list of
 * byte tokens through SplitHex and SplitPaddedHex, pads each mode to a multiple of three tokens,
 * and uses the running counts to give each new mode a start and end ROM address.
 * ROMInfo.AddCommand is a separate way to fill a mode: it packs raw package bytes into the same
 * comma-separated hex Data text that the writers expect.
 */
namespace DortaTor.A2bSdk.Utility
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Text.RegularExpressions;
    using Serilog;
    using System.Linq;
    using DortaTor.A2bSdk.Api;

    /// <summary>
    /// Instance state is not reset between reads: each read appends modes, so reading two files
    /// into one instance gives the writers the commands of both.
    /// </summary>
    public class ROMGenerate
    {
        #region Attributes
        /// <summary>
        /// ROMInfo entries in the order they were added. ReadCsvFile appends one per call and
        /// ReadXmlFile appends one per closed Mode element.
        /// </summary>
        private ArrayList m_ROMFilVals;
        /// <summary>
        /// Filled by ReadXmlFile with the mode count right after each mode is appended.
        /// </summary>
        private ArrayList m_ROMLUTVals;
        private Hashtable m_CellInfo;
        /// <summary>
        /// The mode being built between a Mode start element and its end element in ReadXmlFile.
        /// </summary>
        private ROMInfo m_ModeInfo;
        /// <summary>
        /// Token list for one ReadXmlFile call, recreated at the start of each call. It is not
        /// cleared between modes, so its count keeps growing across a file.
        /// </summary>
        private List<string> strROMList;
        /// <summary>
        /// Cumulative, padded token count recorded at each Mode end. Index 0 is the first mode
        /// added by the current ReadXmlFile call.
        /// </summary>
        public List<int> Bytes_per_Page;
        /// <summary>
        /// Index within the current mode's Commands of the next command to be added. It is reset at
        /// each Mode start.
        /// </summary>
        private int cmdcount = 0;
        #endregion Attributes

        #region Properties
        /// <summary>
        /// Returns the live list, not a copy. Changes made by a caller are seen by every writer,
        /// since they all iterate this property.
        /// </summary>
        public ArrayList Filvals
        {
            get
            {
                return m_ROMFilVals;
            }
        }

        /// <summary>
        /// One entry per mode closed by ReadXmlFile. Reading a two-mode file into an empty instance
        /// yields 1 and 2.
        /// </summary>
        public ArrayList LUTValues
        {
            get
            {
                return m_ROMLUTVals;
            }
        }

        public Hashtable CellInfo
        {
            get
            {
                return m_CellInfo;
            }
            set
            {
                m_CellInfo = value;
            }
        }
        #endregion Properties

        #region Constructors
        /// <summary>
        /// Starts with empty mode and LUT lists; CellInfo stays null until it is set.
        /// </summary>
        public ROMGenerate()
        {
            m_ROMFilVals = new ArrayList();
            m_ROMLUTVals = new ArrayList();
        }

        /// <summary>
        /// Uses the caller's list object itself as the mode list. Modes read later are appended to
        /// that same list, and the list created on the line before is discarded.
        /// </summary>
        public ROMGenerate(ArrayList theModes)
        {
            m_ROMFilVals = new ArrayList();
            m_ROMLUTVals = new ArrayList();
            this.m_ROMFilVals = theModes;
        }
        #endregion Constructors

        #region Methods
        #region ROM Creators
        /// <summary>
        /// Reads one CSV file into a single mode of type "IO ROM". The first line is taken as a
        /// header and skipped. Columns 0 to 6 are always read, column 7 only for rows other than
        /// I2C_WRITE_LOOP, and column 8 is optional. When a row cannot be parsed it shows a
        /// message, stops and returns false, keeping the rows before it.
        /// </summary>
        public bool ReadCsvFile(string csvfile, uint nPeriI2CAddr, A2bSdkEvents sdkEvents)
        {
            bool retval = true;

            StreamReader read_file = new StreamReader(@csvfile);
            ROMInfo mInfo = new ROMInfo();
            mInfo.ModeType = "IO ROM";
            string line = read_file.ReadLine();
            // Splits on commas followed by an even number of double quotes up to the end of the
            // line, which means commas outside quoted fields. For a,"b,c",d this gives three
            // fields, with the quotes kept.
            Regex csvRegExp = new Regex(",(?=(?:[^\\\"]*\\\"[^\\\"]*\\\")*(?![^\\\"]*\\\"))");
            // The header row is split only to be overwritten by the first data row.
            string[] sResult = csvRegExp.Split(line);
            try
            {
                while ((line = read_file.ReadLine()) != null)
                {
                    sResult = csvRegExp.Split(line);

                    String sCMD = "";
                    // Column 1 picks the command. Any value other than the two loop names,
                    // including the UNDEFINED written by WriteCsvFile, becomes PP_WRITE.
                    if (sResult[1] == "I2C_WRITE_LOOP")
                    {
                        sCMD = "I2C_WRITE";
                    }
                    else if (sResult[1] == "SPI_SHORT_WRITE_LOOP")
                    {
                        sCMD = "SPI_WRITE";
                    }
                    else
                    {
                        sCMD = "PP_WRITE";
                    }
                    ROMInfo.CommandInfo cInfo = new ROMInfo.CommandInfo(sCMD);

                    // 255 means no override, so the node address comes from column 0 of each row;
                    // any other value is used for every row.
                    if (nPeriI2CAddr != 255)
                    {
                        cInfo.I2CAddress = nPeriI2CAddr;
                    }
                    else
                    {
                        // Values containing "0x" are parsed as base 16 and others as decimal, so
                        // 0x20 and 32 give the same value. A bare hex value such as 1F fails the
                        // decimal parse and ends the read.
                        if (sResult[0].Contains("0x"))
                            cInfo.I2CAddress = System.Convert.ToUInt32(sResult[0], 16);
                        else
                            cInfo.I2CAddress = uint.Parse(sResult[0]);
                    }

                    if (sResult[2].Contains("0x"))
                        cInfo.AddressWidth = System.Convert.ToInt32(sResult[2], 16);
                    else
                        cInfo.AddressWidth = Int32.Parse(sResult[2]);

                    if (sResult[3].Contains("0x"))
                        cInfo.Address = System.Convert.ToUInt32(sResult[3], 16);
                    else
                        cInfo.Address = uint.Parse(sResult[3]);

                    cInfo.ParamName = sResult[4];

                    if (sResult[5].Contains("0x"))
                        cInfo.DataWidth = System.Convert.ToInt32(sResult[5], 16);
                    else
                        cInfo.DataWidth = Int32.Parse(sResult[5]);

                    int length;
                    if (sResult[6].Contains("0x"))
                        length = System.Convert.ToInt32(sResult[6], 16);
                    else
                        length = Int32.Parse(sResult[6]);
                    // The stored length counts address bytes as well as data bytes. A row with
                    // address width 2 and length 4 gives ByteLength 6, which WriteCsvFile turns
                    // back into 4 when the data width is 1.
                    cInfo.ByteLength = length + cInfo.AddressWidth;

                    // I2C_WRITE_LOOP rows keep the empty Data from the constructor. For other rows
                    // the "0x" prefixes are stripped and runs of whitespace become commas, so
                    // "0x12 0x34" becomes "12,34".
                    if (sResult[1] != "I2C_WRITE_LOOP")
                    {
                        string sStr = sResult[7].Replace("0x", "");
                        cInfo.Data = System.Text.RegularExpressions.Regex.Replace(sStr, @"\s+", ",", System.Text.RegularExpressions.RegexOptions.Compiled);
                    }

                    // A missing column 8 or an unparsable value leaves the increment at 0 instead
                    // of failing the row.
                    try
                    {
                        if (sResult[8].Contains("0x"))
                            cInfo.AddressIncrement = System.Convert.ToUInt32(sResult[8], 16);
                        else
                            cInfo.AddressIncrement = uint.Parse(sResult[8]);
                    }
                    catch
                    {
                        cInfo.AddressIncrement = 0;
                    }

                    mInfo.Commands.Add(cInfo);
                }
            }
            catch (Exception e1)
            {
                retval = false;
                // Count + 2 is the file line of the failing row: one for the header and one
                // because Count is zero-based. A failure on the first data row reports Packet #2.
                MessageBox.Show("Error while reading CSV ROM file in Packet #" + (mInfo.Commands.Count + 2).ToString() + ".\n\nException: " + e1.Message, sdkEvents);
            }

            // The mode is appended even after a failure, holding the rows read before it.
            m_ROMFilVals.Add(mInfo);
            read_file.Close();
            return retval;
        }

        /// <summary>
        /// Reads a ROM XML file and appends one ROMInfo per Mode element. Each Command element's
        /// attributes become a CommandInfo, and each command is turned into byte tokens in
        /// strROMList. An nPeriI2CAddr other than 255 overrides every command's node address, while
        /// commInterface and ReadCommInterfaceFieldFromXml decide each CommInterface. The finally
        /// block settles addrIncrAvailable. If parsing throws, it returns false after a message,
        /// and modes closed before the error stay in the list.
        /// </summary>
        public bool ReadXmlFile(string xmlfile, uint nPeriI2CAddr, ref bool addrIncrAvailable, A2bSdkEvents sdkEvents, string commInterface = "", bool ReadCommInterfaceFieldFromXml = false)
        {
            bool retval = true;
            XmlTextReader reader = new XmlTextReader(@xmlfile);
            // With no resolver set, external entities and DTDs referenced by the file are not
            // fetched.
            reader.XmlResolver = null;
            // Fallback node address for commands that have neither a caller override nor a ceAddr
            // attribute. It is set from the ROM element.
            uint nPeriBaseAddr = 0;
            // Address width for commands without discWidth, and the base of the default
            // I2C_ADDR_SET length. The ROM element's disc_mode can change it.
            int nDefaultAddrWidth = 2;
            // Stays 0. It is the SpiCmdWidth given to commands without a cmdWidth attribute.
            int nRomStartAddr = 0;
            addrIncrAvailable = true;
            // Set once any command's length exceeds 64. The finally block checks it to decide
            // whether addrIncrAvailable is forced back to true.
            bool bOversizeCmd = false;

            try
            {
                if (reader == null)
                {
                    MessageBox.Show("Error accessing ROM file.", sdkEvents);
                }
            }
            catch
            {
                MessageBox.Show("Error accessing ROM file.", sdkEvents);
            }

            try
            {
                string[] ReadData = new string[2];
                strROMList = new List<string>();
                // Both lists are new for each call, so Bytes_per_Page is indexed from this call's
                // first mode, not from the start of m_ROMFilVals.
                Bytes_per_Page = new List<int>();
                // Index in m_ROMFilVals of the first mode this call adds. Modes from earlier reads
                // come before it and keep their addresses.
                int nFirstMode = m_ROMFilVals.Count;
                // Token count of the current mode, reset at each Mode start.
                int nCnt = 0;
                try
                {
                    while (reader.Read())
                    {
                        reader.MoveToElement();
                        //Block for ROM:
                        if ((reader.Name == "ROM") && (reader.NodeType == XmlNodeType.Element))
                        {
                            if (reader.GetAttribute("I2CBaseAddr") != null)
                            {
                                // I2CBaseAddr is parsed as decimal and shifted right one bit, so
                                // 160 becomes 80.
                                nPeriBaseAddr = uint.Parse(reader.GetAttribute("I2CBaseAddr")) >> 1;
                            }
                            if (reader.GetAttribute("disc_mode") != null)
                            {
                                nDefaultAddrWidth = int.Parse(reader.GetAttribute("disc_mode"));
                            }
                        }
                        // A new Mode starts a fresh ROMInfo and resets the per-mode counters.
                        // strROMList is not cleared here, so the token list keeps growing over all
                        // modes of the file.
                        if ((reader.Name == "Mode") && (reader.NodeType == XmlNodeType.Element))
                        {
                            m_ModeInfo = new ROMInfo();
                            m_ModeInfo.ModeType = reader.GetAttribute("type");
                            cmdcount = 0;
                            nCnt = 0;
                        }

                        // Reset on every node, so cInfo is non-null only on the iteration that
                        // handled a Command element.
                        ROMInfo.CommandInfo cInfo = null;
                        if ((reader.Name == "Command") && (reader.NodeType == XmlNodeType.Element))
                        {
                            cInfo = new ROMInfo.CommandInfo(reader.GetAttribute("operation"));
                            // Added to the mode before its fields are set; cmdcount later finds
                            // this same object at Commands[cmdcount].
                            m_ModeInfo.Commands.Add(cInfo);

                            if (reader.GetAttribute("length") != null)
                            {
                                cInfo.ByteLength = int.Parse(reader.GetAttribute("length"));
                            }
                            else
                            {
                                // for I2C_ADDR_SET command, length is set 0 when writing a new addr to secondary node, implies an exception,
                                // set a default value in this case.
                                if (cInfo.Command == "I2C_ADDR_SET")
                                {
                                    cInfo.ByteLength = nDefaultAddrWidth + 1;//I2c sec addr
                                }
                                else
                                {
                                    cInfo.ByteLength = 0;
                                }
                            }

                            // Only records the fact; the command is still read normally.
                            if (cInfo.ByteLength > 64)
                            {
                                bOversizeCmd = true;
                            }

                            try
                            {
                                if (reader.GetAttribute("incr") != null)
                                {
                                    cInfo.AddressIncrement = uint.Parse(reader.GetAttribute("incr"));
                                }
                                else
                                {
                                    cInfo.AddressIncrement = 0;
                                    // A missing incr is accepted for commands whose name contains
                                    // SPI_WRITE, but marks increments as unavailable for any other
                                    // command. An unparsable incr marks them unavailable for any
                                    // command.
                                    if (!(cInfo.Command.Contains("SPI_WRITE")))
                                    {
                                        addrIncrAvailable = false;
                                    }
                                }
                            }
                            catch
                            {
                                cInfo.AddressIncrement = 0;
                                addrIncrAvailable = false;
                            }

                            try
                            {
                                // The ceil attribute is honoured only when
                                // ReadCommInterfaceFieldFromXml is set. Otherwise, and when ceil
                                // is absent, any commInterface other than "SPI", including the
                                // empty default, gives "I2C".
                                if (ReadCommInterfaceFieldFromXml)
                                {
                                    if (reader.GetAttribute("ceil") != null)
                                    {
                                        cInfo.CommInterface = reader.GetAttribute("ceil");
                                    }
                                    else
                                    {
                                        cInfo.CommInterface = (commInterface == "SPI") ? "SPI" : "I2C";
                                    }
                                }
                                else
                                {
                                    cInfo.CommInterface = (commInterface == "SPI") ? "SPI" : "I2C";
                                }
                            }
                            catch
                            {
                            }

                            try
                            {
                                // cmdWidth feeds both the plain SpiCmdWidth field and the
                                // custom-only width in SpiCmd. A missing or unparsable value sets
                                // both to 0.
                                if (reader.GetAttribute("cmdWidth") != null)
                                {
                                    cInfo.SpiCmdWidth = int.Parse(reader.GetAttribute("cmdWidth"));
                                    cInfo.SpiCmd.SetCmdWidth(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY, uint.Parse(reader.GetAttribute("cmdWidth")));
                                }
                                else
                                {
                                    cInfo.SpiCmdWidth = nRomStartAddr;
                                    cInfo.SpiCmd.SetCmdWidth(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY, 0);
                                }
                            }
                            catch
                            {
                                cInfo.SpiCmdWidth = 0;
                                cInfo.SpiCmd.SetCmdWidth(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY, 0);
                            }

                            try
                            {
                                // The decimal spiCmd attribute becomes the custom-only command
                                // value; it is 0 when absent or unparsable.
                                if (reader.GetAttribute("spiCmd") != null)
                                {
                                    cInfo.SpiCmd.SetCmdValue(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY, uint.Parse(reader.GetAttribute("spiCmd")));
                                }
                                else
                                {
                                    cInfo.SpiCmd.SetCmdValue(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY, 0);
                                }
                            }
                            catch
                            {
                                cInfo.SpiCmd.SetCmdValue(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY, 0);
                            }

                            try
                            {
                                // A missing discWidth uses the ROM default, which is 2 unless
                                // disc_mode changes it. An unparsable discWidth uses 2 regardless
                                // of disc_mode.
                                if (reader.GetAttribute("discWidth") != null)
                                {
                                    cInfo.AddressWidth = int.Parse(reader.GetAttribute("discWidth"));
                                }
                                else
                                {
                                    cInfo.AddressWidth = nDefaultAddrWidth;
                                }
                            }
                            catch
                            {
                                cInfo.AddressWidth = 2;
                            }

                            try
                            {
                                // Data width defaults to 1 when dataWidth is absent or unparsable.
                                if (reader.GetAttribute("dataWidth") != null)
                                {
                                    cInfo.DataWidth = int.Parse(reader.GetAttribute("dataWidth"));
                                }
                                else
                                {
                                    cInfo.DataWidth = 1;
                                }
                            }
                            catch
                            {
                                cInfo.DataWidth = 1;
                            }

                            // Node address priority: the caller's override (anything but 255),
                            // then the command's decimal ceAddr, then the ROM's shifted
                            // I2CBaseAddr.
                            if (nPeriI2CAddr != 255)
                            {
                                cInfo.I2CAddress = nPeriI2CAddr;
                            }
                            else if (reader.GetAttribute("ceAddr") != null)
                            {
                                cInfo.I2CAddress = uint.Parse(reader.GetAttribute("ceAddr"));
                            }
                            else
                            {
                                cInfo.I2CAddress = nPeriBaseAddr;
                            }

                            // discAddr is decimal unless format="hex". The hex parse takes bare
                            // digits such as 1A2B; a "0x" prefix makes it throw and ends the read.
                            // A missing discAddr gives 0.
                            if (reader.GetAttribute("discAddr") != null)
                            {
                                if (reader.GetAttribute("format") != null && reader.GetAttribute("format").Equals("hex", StringComparison.InvariantCulture))
                                {
                                    cInfo.Address = uint.Parse(reader.GetAttribute("discAddr"), System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                                }
                                else
                                {
                                    cInfo.Address = uint.Parse(reader.GetAttribute("discAddr"), CultureInfo.InvariantCulture);
                                }

                            }
                            else
                            {
                                cInfo.Address = 0;
                            }
                            if (reader.GetAttribute("cellname") != null)
                            {
                                cInfo.CellName = reader.GetAttribute("cellname");
                            }

                            if (reader.GetAttribute("register") != null)
                            {
                                cInfo.ParamName = reader.GetAttribute("register");
                            }

                            // Data comes from the data attribute, otherwise from the element's
                            // text. Empty text becomes "0", so the length and token steps below
                            // see one item.
                            if (reader.GetAttribute("data") != null)
                            {
                                cInfo.Data = reader.GetAttribute("data");
                            }
                            else
                            {
                                // ReadString consumes the element's text content, moving the
                                // reader past it.
                                string sStr = reader.ReadString();
                                if (sStr.Length == 0)
                                    cInfo.Data = "0";
                                else
                                    cInfo.Data = sStr;
                            }

                            // handling of commands where the command length is not in the XML
                            if (cInfo.ByteLength == 0)
                            {
                                // Example: Data "01,02,03" with AddressWidth 2 gives ByteLength 5.
                                // An I2C_ADDR_SET without length never gets here, because it
                                // already has nDefaultAddrWidth + 1.
                                string[] datastr = cInfo.Data.Split(new string[] { ",", ", " }, StringSplitOptions.None);
                                cInfo.ByteLength = cInfo.AddressWidth + datastr.Length;
                            }

                            // Fetches the command just added. cmdcount equals its index because it
                            // is reset at each Mode start and incremented once per Command
                            // element.
                            cInfo = m_ModeInfo.Commands[cmdcount];
                            // Each case appends the command's tokens to strROMList and adds their
                            // number to nCnt. Operations not listed add nothing but still advance
                            // cmdcount.
                            switch (cInfo.Command)
                            {
                                case "NOP":
                                    strROMList.Add("00");
                                    nCnt += 1;
                                    break;

                                case "PP_WRITE":
                                    // After the PP_WRITE token come the node address (2 tokens),
                                    // the register address, AddressWidth (2 tokens), the address
                                    // again, DataWidth (2 tokens), ByteLength (2 tokens) and the
                                    // data. Example: node 0x68 and address 0x1234 with width 2
                                    // give 00 68, 12 34, 00 02, 12 34.
                                    strROMList.Add("PP_WRITE");
                                    nCnt += 1;
                                    ReadData = SplitHex((int)(cInfo.I2CAddress), sdkEvents);
                                    strROMList.Add(ReadData[0]);
                                    strROMList.Add(ReadData[1]);
                                    nCnt += 2;
                                    // Widths 1 and 2 both yield two tokens, because the value is
                                    // padded to two hex digits per byte and up to four digits
                                    // split into two. Widths 3 and 4 add the third and fourth
                                    // tokens below.
                                    ReadData = SplitPaddedHex((int)cInfo.Address, cInfo.AddressWidth, sdkEvents);
                                    strROMList.Add(ReadData[0]);
                                    strROMList.Add(ReadData[1]);
                                    nCnt += 2;
                                    if (((cInfo.AddressWidth) == 3))
                                    {
                                        strROMList.Add(ReadData[2]);
                                        nCnt += 1;
                                    }
                                    else if (((cInfo.AddressWidth) == 4))
                                    {
                                        strROMList.Add(ReadData[2]);
                                        strROMList.Add(ReadData[3]);
                                        nCnt += 2;
                                    }

                                    ReadData = SplitHex(cInfo.AddressWidth, sdkEvents);
                                    strROMList.Add(ReadData[0]);
                                    strROMList.Add(ReadData[1]);
                                    nCnt += 2;
                                    ReadData = SplitPaddedHex((int)(cInfo.Address), cInfo.AddressWidth, sdkEvents);
                                    strROMList.Add(ReadData[0]);
                                    strROMList.Add(ReadData[1]);
                                    nCnt += 2;
                                    if ((cInfo.AddressWidth) == 3)
                                    {
                                        strROMList.Add(ReadData[2]);
                                        nCnt += 1;
                                    }
                                    else if ((cInfo.AddressWidth) == 4)
                                    {
                                        strROMList.Add(ReadData[2]);
                                        strROMList.Add(ReadData[3]);
                                        nCnt += 2;
                                    }

                                    ReadData = SplitHex(cInfo.DataWidth, sdkEvents);
                                    strROMList.Add(ReadData[0]);
                                    strROMList.Add(ReadData[1]);
                                    nCnt += 2;
                                    ReadData = SplitHex(cInfo.ByteLength, sdkEvents);
                                    strROMList.Add(ReadData[0]);
                                    strROMList.Add(ReadData[1]);
                                    nCnt += 2;

                                    // Each comma-separated item is one data element. Empty items,
                                    // such as those from a trailing comma, are skipped.
                                    foreach (string s in (cInfo.Data).Split(new string[] { ",", ", " }, StringSplitOptions.None))
                                    {
                                        if (s != "")
                                        {
                                            // if data length is not 1, then array/list value and need to split each element
                                            if (cInfo.DataWidth != 1)
                                            {
                                                // The item is read as hex. With DataWidth 2, "1234"
                                                // gives tokens 12 and 34, and "12" is padded to 00
                                                // and 12.
                                                int _data = (Convert.ToInt32(("0x" + s), 16));
                                                ReadData = SplitPaddedHex(_data, cInfo.DataWidth, sdkEvents);

                                                if (cInfo.DataWidth == 2)
                                                {
                                                    strROMList.Add(ReadData[0]);
                                                    strROMList.Add(ReadData[1]);
                                                    nCnt += 2;
                                                }
                                                else if (cInfo.DataWidth == 3)
                                                {
                                                    strROMList.Add(ReadData[0]);
                                                    strROMList.Add(ReadData[1]);
                                                    strROMList.Add(ReadData[2]);
                                                    nCnt += 3;
                                                }
                                                else if (cInfo.DataWidth == 4)
                                                {
                                                    strROMList.Add(ReadData[0]);
                                                    strROMList.Add(ReadData[1]);
                                                    strROMList.Add(ReadData[2]);
                                                    strROMList.Add(ReadData[3]);
                                                    nCnt += 4;
                                                }
                                            }
                                            else
                                            {
                                                // With DataWidth 1 the item text is stored as it is,
                                                // without checking or padding.
                                                strROMList.Add(s);
                                                nCnt += 1;
                                            }
                                        }
                                    }
                                    break;

                                case "SPI_WRITE":
                                    // SPI_WRITE emits a PP_READ token followed by each
                                    // comma-separated item as it stands, empty items included.
                                    strROMList.Add("PP_READ");
                                    nCnt += 1;
                                    foreach (string s in (cInfo.Data).Split(new string[] { "," }, StringSplitOptions.None))
                                    {
                                        strROMList.Add(s);
                                        nCnt += 1;
                                    }
                                    break;

                                case "PD":
                                    strROMList.Add("PD");
                                    nCnt += 1;
                                    break;

                                case "END":
                                    strROMList.Add("END");
                                    nCnt += 1;
                                    break;

                                case "I2C_ADDR_SET":
                                    strROMList.Add("I2CADDRSET");
                                    // I2C_ADDR_SET emits its token, the register address as two
                                    // tokens and the whole data text as one token, four in all.
                                    ReadData = SplitHex((int)(cInfo.Address), sdkEvents);
                                    strROMList.Add(ReadData[0]);
                                    strROMList.Add(ReadData[1]);
                                    strROMList.Add(cInfo.Data);
                                    nCnt += 4;
                                    // The stored command is renamed, so the writers later output
                                    // this entry as PP_WRITE.
                                    cInfo.Command = "PP_WRITE";
                                    break;
                            }
                            // Advanced for every Command element, including unrecognised
                            // operations, which keeps it equal to the next index in Commands.
                            cmdcount++;
                        }

                        if ((reader.Name == "Mode") && (reader.NodeType == XmlNodeType.EndElement))
                        {
                            // Pads the running token list to a multiple of three with "00": a
                            // count of 10 gets two pads and a count of 11 gets one, both reaching
                            // 12. After the first pad the count is already a multiple of three, so
                            // the second test does not also fire.
                            if (strROMList.Count != 0)
                            {
                                if ((strROMList.Count % 3) == 1)
                                {
                                    strROMList.Add("00");
                                    strROMList.Add("00");
                                    nCnt += 2;
                                }
                                if ((strROMList.Count % 3) == 2)
                                {
                                    strROMList.Add("00");
                                    nCnt += 1;
                                }
                            }
                            // Records the cumulative, padded count, not this mode's own size; the
                            // address loop below relies on that.
                            Bytes_per_Page.Add(strROMList.Count);
                            if (cInfo != null)
                            {
                                cInfo.PageBytes = nCnt;
                            }
                            m_ROMFilVals.Add(m_ModeInfo);

                            if (m_ROMFilVals.Count != 0)
                            {
                                // The LUT entry is the mode count after the append, which is the
                                // 1-based position of this mode in m_ROMFilVals.
                                m_ROMLUTVals.Add((m_ROMFilVals.Count));
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // Any parse error ends the whole read. A Mode still open is not appended,
                    // while closed ones stay.
                    MessageBox.Show("ROM file, '" + xmlfile + "', could not be read from.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                    retval = false;
                }

                // Assigns ROM addresses only to the modes added by this call. The first
                // m_ROMFilVals.Count * 3 addresses are left free, three per mode in the list.
                // Example with two modes read into an empty list and cumulative counts 9 and 21:
                // mode 0 runs from 6 to (3 + 1) * 3 + 2 = 14, and mode 1 starts at (3 + 1) * 3 + 3
                // = 15 and, being last, ends at (7 + 1) * 3 + 3 = 27.
                for (int i = nFirstMode; i < m_ROMFilVals.Count; i++)
                {
                    // Each later mode starts one past the end computed for the previous mode,
                    // because both formulas use the previous mode's cumulative count.
                    if (i == nFirstMode)
                    {
                        ((ROMInfo)m_ROMFilVals[i]).StartRomAddress = (m_ROMFilVals.Count) * 3;
                        ((ROMInfo)m_ROMFilVals[i]).EndRomAddress = (((Bytes_per_Page[i - nFirstMode] / 3) + (m_ROMFilVals.Count) - 1) * 3) + 2;
                    }
                    else
                    {
                        ((ROMInfo)m_ROMFilVals[i]).StartRomAddress = (((Bytes_per_Page[i - 1 - nFirstMode] / 3) + (m_ROMFilVals.Count) - 1) * 3) + 3;
                        if (i == m_ROMFilVals.Count - 1) // Last Entry ends with 3 extra bytes
                            ((ROMInfo)m_ROMFilVals[i]).EndRomAddress = (((Bytes_per_Page[i - nFirstMode] / 3) + (m_ROMFilVals.Count) - 1) * 3) + 3;
                        else
                            ((ROMInfo)m_ROMFilVals[i]).EndRomAddress = (((Bytes_per_Page[i - nFirstMode] / 3) + (m_ROMFilVals.Count) - 1) * 3) + 2;
                    }
                }
            }
            finally
            {
                // addrIncrAvailable keeps a false value only if some command was over 64 bytes.
                // Otherwise it is reported true, whatever the incr attributes were.
                if (bOversizeCmd == false)
                {
                    addrIncrAvailable = true;
                }
                // Runs on the normal path and after a caught parse error alike.
                reader.Close();
            }
            return retval;
        }

        /// <summary>
        /// Writes every command of every mode as one CSV row under a fixed header, in the column
        /// order ReadCsvFile expects, so the file can be read back. The file is created or
        /// overwritten. If writing fails it shows a message and returns false.
        /// </summary>
        public bool WriteCsvFile(string csvfile, A2bSdkEvents sdkEvents)
        {
            bool retval = true;
            StreamWriter write_file = new StreamWriter(@csvfile);
            try
            {
                write_file.WriteLine("NODEADDR,CMD,DISCWIDTH,DISCADDR,REGISTER,DATAWIDTH,LENGTH,DATA,INCREMENT");
                foreach (ROMInfo mInfo in Filvals)
                {
                    foreach (ROMInfo.CommandInfo cInfo in mInfo.Commands)
                    {
                        uint uiNodeAddr = cInfo.I2CAddress;
                        uint uiAddrWidth = (uint)cInfo.AddressWidth;
                        // The address is written as 0x-prefixed hex, which the reader parses as
                        // base 16.
                        string strAddr = string.Format("0x{0:X}", cInfo.Address);
                        uint uiDataWidth = (uint)cInfo.DataWidth;
                        // Converts ByteLength back to a data length: DataWidth 1, ByteLength 6 and
                        // AddressWidth 2 give 4, while DataWidth 2 would give 8.
                        uint uiLength = (uint)(cInfo.DataWidth * (cInfo.ByteLength - cInfo.AddressWidth));
                        uint uiIncrement = cInfo.AddressIncrement;
                        string strParamName = cInfo.ParamName;
                        string strType = "";
                        // Only I2C_WRITE and SPI_WRITE get loop names. Every other command becomes
                        // UNDEFINED, which ReadCsvFile reads back as PP_WRITE.
                        if (cInfo.Command == "I2C_WRITE")
                        {
                            strType = "I2C_WRITE_LOOP";
                        }
                        else if (cInfo.Command == "SPI_WRITE")
                        {
                            // SPI rows never report a length above 4.
                            if (uiLength > 4)
                                uiLength = 4;

                            strType = "SPI_SHORT_WRITE_LOOP";
                        }
                        else
                        {
                            strType = "UNDEFINED";
                        }
                        // Data is a string, so the X format given to string.Format does not apply
                        // to it. The text is written after the "0x" prefix with its commas turned
                        // into spaces, which the reader turns back into commas.
                        write_file.WriteLine("0x" + uiNodeAddr.ToString("X") + "," + strType + "," + uiAddrWidth.ToString() + "," + strAddr + "," + strParamName + "," + uiDataWidth.ToString() + "," + uiLength.ToString() + "," + string.Format("0x{0:X" + uiDataWidth.ToString() + "}", cInfo.Data.Replace(",", " ")) + "," + uiIncrement.ToString());
                    }
                }
                write_file.Close();
            }
            catch (Exception e1)
            {
                write_file.Close();
                retval = false;
                MessageBox.Show("Error while writing CSV file.\n\nException: " + e1.Message, sdkEvents);
            }
            return retval;
        }

        /// <summary>
        /// Writes all modes to an XML file that ReadXmlFile can read: one Mode per ROMInfo with its
        /// type, and one Command per CommandInfo with the attributes its operation uses. Numbers
        /// are written in decimal, which is how ReadXmlFile parses them when no format attribute is
        /// present. Returns true once saved and false on any exception.
        /// </summary>
        public bool WriteXmlFile(string xmlfile)
        {
            XmlTextWriter xmltw = null;
            try
            {
                xmltw = new XmlTextWriter(xmlfile, Encoding.UTF8);
                if (xmltw == null)
                {
                    return false;
                }
                xmltw.Formatting = Formatting.Indented;
                // A text writer creates the file with the stylesheet instruction and an empty ROM
                // root. Closing it ends the open element, and the file is then reloaded as an
                // XmlDocument so the rest can be built as a tree.
                xmltw.WriteProcessingInstruction("xml-stylesheet", "type='text/xsl' href='ROM.xsl'");
                xmltw.WriteStartElement("ROM");
                xmltw.Close();
                XmlDocument doc = new XmlDocument();
                doc.Load(@xmlfile);
                XmlNode romNode = doc.DocumentElement;
                foreach (ROMInfo mInfo in Filvals)
                {
                    XmlElement modeNode = doc.CreateElement("Mode");
                    romNode.AppendChild(modeNode);

                    modeNode.SetAttribute("type", mInfo.ModeType);


                    foreach (ROMInfo.CommandInfo cInfo in mInfo.Commands)
                    {
                        XmlElement cmdNode = doc.CreateElement("Command");
                        modeNode.AppendChild(cmdNode);
                        cmdNode.SetAttribute("operation", cInfo.Command);

                        string sData;
                        // The data text loses its "0x" prefixes and spaces, so "0x12, 0x34" is
                        // written as "12,34".
                        sData = cInfo.Data.Replace("0x", "");
                        sData = sData.Replace(" ", "");
                        sData = sData.Replace(",", ",");

                        // Only custom-only SPI values are written here, matching the type
                        // ReadXmlFile stores them as. Operations with no case, such as NOP or END,
                        // keep just the operation attribute and any names below.
                        switch (cInfo.Command)
                        {
                            case "SPI_WRITE":
                                cmdNode.AppendChild(doc.CreateTextNode(sData));
                                break;

                            case "PP_READ":
                                cmdNode.SetAttribute("spiCmd", cInfo.SpiCmd.GetCmdValue(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY).ToString());
                                cmdNode.SetAttribute("cmdWidth", cInfo.SpiCmd.GetCmdWidth(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY).ToString());
                                cmdNode.SetAttribute("dataWidth", cInfo.DataWidth.ToString());
                                cmdNode.SetAttribute("length", cInfo.ByteLength.ToString());
                                cmdNode.SetAttribute("discAddr", cInfo.Address.ToString());
                                cmdNode.SetAttribute("ceAddr", cInfo.I2CAddress.ToString());
                                cmdNode.SetAttribute("incr", cInfo.AddressIncrement.ToString());
                                cmdNode.SetAttribute("ceil", cInfo.CommInterface);
                                cmdNode.AppendChild(doc.CreateTextNode(sData));
                                break;

                            case "PP_WRITE":
                            case "SPI_READ":
                                cmdNode.SetAttribute("spiCmd", cInfo.SpiCmd.GetCmdValue(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY).ToString());
                                cmdNode.SetAttribute("cmdWidth", cInfo.SpiCmd.GetCmdWidth(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY).ToString());
                                cmdNode.SetAttribute("discWidth", cInfo.AddressWidth.ToString());
                                cmdNode.SetAttribute("dataWidth", cInfo.DataWidth.ToString());
                                cmdNode.SetAttribute("length", cInfo.ByteLength.ToString());
                                cmdNode.SetAttribute("discAddr", cInfo.Address.ToString());
                                cmdNode.SetAttribute("ceAddr", cInfo.I2CAddress.ToString());
                                cmdNode.SetAttribute("incr", cInfo.AddressIncrement.ToString());
                                cmdNode.SetAttribute("ceil", cInfo.CommInterface);
                                cmdNode.AppendChild(doc.CreateTextNode(sData));
                                break;

                            case "I2C_ADDR_SET":
                                cmdNode.SetAttribute("discAddr", cInfo.Address.ToString());
                                cmdNode.SetAttribute("ceAddr", cInfo.I2CAddress.ToString());
                                cmdNode.AppendChild(doc.CreateTextNode(sData));
                                break;

                            case "I2C_WRITE":
                                cmdNode.SetAttribute("spiCmd", cInfo.SpiCmd.GetCmdValue(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY).ToString());
                                cmdNode.SetAttribute("cmdWidth", cInfo.SpiCmd.GetCmdWidth(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY).ToString());
                                cmdNode.SetAttribute("discWidth", cInfo.AddressWidth.ToString());
                                cmdNode.SetAttribute("dataWidth", cInfo.DataWidth.ToString());
                                cmdNode.SetAttribute("length", cInfo.ByteLength.ToString());
                                cmdNode.SetAttribute("discAddr", cInfo.Address.ToString());
                                cmdNode.SetAttribute("ceAddr", cInfo.I2CAddress.ToString());
                                cmdNode.SetAttribute("incr", cInfo.AddressIncrement.ToString());
                                cmdNode.SetAttribute("ceil", cInfo.CommInterface);
                                break;
                        }

                        // Cell and register names are written only when non-empty; otherwise the
                        // reader leaves them at their empty defaults.
                        if (cInfo.CellName != null && cInfo.CellName.Length > 0)
                        {
                            cmdNode.SetAttribute("cellname", cInfo.CellName.ToString());
                        }

                        if (cInfo.ParamName != null && cInfo.ParamName.Length > 0)
                        {
                            cmdNode.SetAttribute("register", cInfo.ParamName.ToString());
                        }
                    }

                }
                doc.Save(@xmlfile);
                return true;
            }
            catch
            {
            }
            finally
            {
                if (xmltw != null)
                    xmltw.Close();
            }
            return false;
        }

        /// <summary>
        /// Writes the same commands, but flattened into one Mode of type "IO ROM" after a version
        /// block, and with SPI values of the combined type. The path must end in ".xml"
        /// (case-sensitive), or nothing is written and false is returned. bIsDatXmlExport decides
        /// whether VersionNum goes under STR_ODR_VERSION_PARENT_NODE or
        /// STR_CONFIG_VERSION_PARENT_NODE.
        /// </summary>
        public bool WriteXmlFile(string xmlfile, string sA2BDllVersion, string sA2BStackDllVersion, string sSigmaStudioExeVersion, string VersionNum, bool bIsDatXmlExport)
        { 
            XmlTextWriter xmltw = null;

            // The schema version written is always "2.0".
            string xsdVersionNum = new Version(2, 0).ToString();
            try
            {
                if(!xmlfile.EndsWith(".xml"))
                {
                    return false;
                }

                xmltw = new XmlTextWriter(xmlfile, Encoding.UTF8);
                if (xmltw == null)
                {
                    return false;
                }
                xmltw.Formatting = Formatting.Indented;
                xmltw.WriteProcessingInstruction("xml-stylesheet", "type='text/xsl' href='ROM.xsl'");
                xmltw.WriteStartElement("ROM");
                xmltw.Close();
                XmlDocument doc = new XmlDocument();
                doc.Load(@xmlfile);
                XmlElement romNode = doc.DocumentElement;
                // The version block is the first child of ROM, before the Mode. Each version is
                // stored in a STR_VALUE attribute of its own element.
                XmlElement ExportVersionNode = doc.CreateElement(AppConstants.STR_XML_VERSION_NODE);
                romNode.AppendChild(ExportVersionNode);
                XmlElement sDllVersionNode = doc.CreateElement(AppConstants.STR_DLL_VERSION_PARENT_NODE);
                ExportVersionNode.AppendChild(sDllVersionNode);
                sDllVersionNode.SetAttribute(AppConstants.STR_VALUE, sA2BDllVersion);
                XmlElement sigmaStudioExeVersionNode = doc.CreateElement(AppConstants.STR_SIGMA_STUDIO_PARENT_NODE);
                ExportVersionNode.AppendChild(sigmaStudioExeVersionNode);
                sigmaStudioExeVersionNode.SetAttribute(AppConstants.STR_VALUE, sSigmaStudioExeVersion);
                XmlElement sA2BXsdVersionNode = doc.CreateElement(AppConstants.STR_XSD_VERSION_PARENT_NODE);
                ExportVersionNode.AppendChild(sA2BXsdVersionNode);
                sA2BXsdVersionNode.SetAttribute(AppConstants.STR_VALUE, xsdVersionNum);
                if (bIsDatXmlExport)
                {
                    XmlElement datVersionNode = doc.CreateElement(AppConstants.STR_ODR_VERSION_PARENT_NODE);
                    ExportVersionNode.AppendChild(datVersionNode);
                    datVersionNode.SetAttribute(AppConstants.STR_VALUE, VersionNum);
                }
                else
                {
                    XmlElement sXmlVersionNode = doc.CreateElement(AppConstants.STR_CONFIG_VERSION_PARENT_NODE);
                    ExportVersionNode.AppendChild(sXmlVersionNode);
                    sXmlVersionNode.SetAttribute(AppConstants.STR_VALUE, VersionNum);
                }
                // A single Mode receives every command, so this format does not keep the mode
                // boundaries or mode types of Filvals.
                XmlElement modeNode = doc.CreateElement("Mode");
                romNode.AppendChild(modeNode);
                modeNode.SetAttribute("type", "IO ROM");


                foreach (ROMInfo mInfo in Filvals)
                {
                    foreach (ROMInfo.CommandInfo cInfo in mInfo.Commands)
                    {
                        XmlElement cmdNode = doc.CreateElement("Command");
                        modeNode.AppendChild(cmdNode);
                        cmdNode.SetAttribute("operation", cInfo.Command);

                        string sData;
                        sData = cInfo.Data.Replace("0x", "");
                        sData = sData.Replace(" ", "");
                        sData = sData.Replace(",", ",");

                        // Unlike the other overload, PP_READ here shares the full attribute set
                        // with PP_WRITE and SPI_READ, and I2C_ADDR_SET also carries the SPI
                        // command, increment and interface.
                        switch (cInfo.Command)
                        {
                            case "SPI_WRITE":
                                cmdNode.AppendChild(doc.CreateTextNode(sData));
                                break;

                            case "PP_READ":
                            case "PP_WRITE":
                            case "SPI_READ":
                                cmdNode.SetAttribute("spiCmd", cInfo.SpiCmd.GetCmdValue(ADI_A2B_SPICMD_TYPE.CMD_TYPE_COMBINED).ToString());
                                cmdNode.SetAttribute("cmdWidth", cInfo.SpiCmd.GetCmdWidth(ADI_A2B_SPICMD_TYPE.CMD_TYPE_COMBINED).ToString());
                                cmdNode.SetAttribute("discWidth", cInfo.AddressWidth.ToString());
                                cmdNode.SetAttribute("dataWidth", cInfo.DataWidth.ToString());
                                cmdNode.SetAttribute("length", cInfo.ByteLength.ToString());
                                cmdNode.SetAttribute("discAddr", cInfo.Address.ToString());
                                cmdNode.SetAttribute("ceAddr", cInfo.I2CAddress.ToString());
                                cmdNode.SetAttribute("incr", cInfo.AddressIncrement.ToString());
                                cmdNode.SetAttribute("ceil", cInfo.CommInterface);
                                cmdNode.AppendChild(doc.CreateTextNode(sData));
                                break;

                            case "I2C_ADDR_SET":
                                cmdNode.SetAttribute("spiCmd", cInfo.SpiCmd.GetCmdValue(ADI_A2B_SPICMD_TYPE.CMD_TYPE_COMBINED).ToString());
                                cmdNode.SetAttribute("cmdWidth", cInfo.SpiCmd.GetCmdWidth(ADI_A2B_SPICMD_TYPE.CMD_TYPE_COMBINED).ToString());
                                cmdNode.SetAttribute("discAddr", cInfo.Address.ToString());
                                cmdNode.SetAttribute("ceAddr", cInfo.I2CAddress.ToString());
                                cmdNode.SetAttribute("incr", cInfo.AddressIncrement.ToString());
                                cmdNode.SetAttribute("ceil", cInfo.CommInterface);
                                cmdNode.AppendChild(doc.CreateTextNode(sData));
                                break;

                            case "I2C_WRITE":
                                cmdNode.SetAttribute("spiCmd", cInfo.SpiCmd.GetCmdValue(ADI_A2B_SPICMD_TYPE.CMD_TYPE_COMBINED).ToString());
                                cmdNode.SetAttribute("cmdWidth", cInfo.SpiCmd.GetCmdWidth(ADI_A2B_SPICMD_TYPE.CMD_TYPE_COMBINED).ToString());
                                cmdNode.SetAttribute("discWidth", cInfo.AddressWidth.ToString());
                                cmdNode.SetAttribute("dataWidth", cInfo.DataWidth.ToString());
                                cmdNode.SetAttribute("length", cInfo.ByteLength.ToString());
                                cmdNode.SetAttribute("discAddr", cInfo.Address.ToString());
                                cmdNode.SetAttribute("ceAddr", cInfo.I2CAddress.ToString());
                                cmdNode.SetAttribute("incr", cInfo.AddressIncrement.ToString());
                                cmdNode.SetAttribute("ceil", cInfo.CommInterface);
                                break;
                        }

                        if (cInfo.CellName != null && cInfo.CellName.Length > 0)
                        {
                            cmdNode.SetAttribute("cellname", cInfo.CellName.ToString());
                        }

                        if (cInfo.ParamName != null && cInfo.ParamName.Length > 0)
                        {
                            cmdNode.SetAttribute("register", cInfo.ParamName.ToString());
                        }
                    }

                }
                doc.Save(@xmlfile);
                return true;
            }
            catch
            {
            }
            finally
            {
                if (xmltw != null)
                    xmltw.Close();
            }
            return false;
        }

        /// <summary>
        /// Builds a raw image, creating or truncating the file first. For each PP_WRITE command,
        /// the Data bytes are written at the file offset equal to its Address, and later commands
        /// overwrite earlier ones where their ranges overlap. Returns false on any exception.
        /// </summary>
        public bool WriteBinaryFile(string datfile)
        {
            try
            {
                BinaryWriter writer = new BinaryWriter(File.Open(@datfile, FileMode.Create));
                foreach (ROMInfo mInfo in Filvals)
                {
                    foreach (ROMInfo.CommandInfo cInfo in mInfo.Commands)
                    {
                        byte[] data = new byte[0];
                        // Items are split on spaces and commas and each is parsed as one base-16
                        // byte, for every command before the operation is checked. An item that
                        // does not fit a byte, such as 1234 from a DataWidth 2 command, makes
                        // ToByte throw, and the call returns false.
                        string[] stringValues = cInfo.Data.Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                        data = stringValues.Select(s => Convert.ToByte(s, 16)).ToArray();

                        switch (cInfo.Command)
                        {
                            case "PP_WRITE":
                                {
                                    // Example: Address 256 with Data "12,34" puts 0x12 at offset
                                    // 256 and 0x34 at 257.
                                    writer.Seek((int)cInfo.Address, SeekOrigin.Begin);
                                    writer.Write(data);
                                    break;
                                }
                        }
                    }

                }
                writer.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion ROM Creators

        /// <summary>
        /// Turns value into big-endian strings of two hex digits, after padding its hex form with
        /// zeros to byteWidth * 2 digits; an odd digit count gets a leading "0" on the first group.
        /// Results have two to four entries: (0x1234, 3) gives 00, 12, 34; (0xABC, 2) gives 0A, BC;
        /// width 1 still gives two entries, 00 and the byte. More than 8 digits shows a message and
        /// returns two empty strings.
        /// </summary>
        private string[] SplitPaddedHex(int value, int byteWidth, A2bSdkEvents sdkEvents)
        {
            string str = "";
            string str1 = "";
            string str2 = "";
            string str3 = "";
            // A negative value formats as eight digits of its two's complement, so -1 gives four
            // FF entries.
            string str4 = value.ToString("X");
            while (str4.Length < byteWidth * 2)
            {
                str4 = "0" + str4;
            }
            int length = str4.Length;
            switch (length)
            {
                case 0:
                    {
                        break;
                    }
                case 1:
                    {
                        str = "00";
                        str1 = "0" + str4;
                        return new string[] { str, str1 };
                    }
                case 2:
                    {
                        str = "00";
                        str1 = str4;
                        return new string[] { str, str1 };
                    }
                case 3:
                    {
                        str = "0" + str4.Substring(0, 1);
                        str1 = str4.Substring(1, 2);
                        return new string[] { str, str1 };
                    }
                case 4:
                    {
                        str = str4.Substring(0, 2);
                        str1 = str4.Substring(2, 2);
                        return new string[] { str, str1 };
                    }
                case 5:
                    {
                        str = "0" + str4.Substring(0, 1);
                        str1 = str4.Substring(1, 2);
                        str2 = str4.Substring(3, 2);
                        return new string[] { str, str1, str2 };
                    }
                case 6:
                    {
                        str = str4.Substring(0, 2);
                        str1 = str4.Substring(2, 2);
                        str2 = str4.Substring(4, 2);
                        return new string[] { str, str1, str2 };
                    }
                case 7:
                    {
                        str = "0" + str4.Substring(0, 1);
                        str1 = str4.Substring(1, 2);
                        str2 = str4.Substring(3, 2);
                        str3 = str4.Substring(5, 2);
                        return new string[] { str, str1, str2, str3 };
                    }
                default:
                    {
                        if (length != 8)
                        {
                            str = "";
                            str1 = "";
                            MessageBox.Show(str4.ToString() + " - This size is not supported for ADI_B2_DATAWIDTH.", sdkEvents);
                            return new string[] { str, str1 };
                        }
                        str = str4.Substring(0, 2);
                        str1 = str4.Substring(2, 2);
                        str2 = str4.Substring(4, 2);
                        str3 = str4.Substring(6, 2);
                        return new string[] { str, str1, str2, str3 };
                    }
            }
            return new string[] { str, str1, str2, str3 };
        }

        /// <summary>
        /// Splits like SplitPaddedHex but without padding, so the entry count follows the value's
        /// size: 5 gives 00, 05; 0x1234 gives 12, 34; 0x12345 gives 01, 23, 45. The callers in this
        /// class read only the first two entries.
        /// </summary>
        private string[] SplitHex(int value, A2bSdkEvents sdkEvents)
        {
            string str = "";
            string str1 = "";
            string str2 = "";
            string str3 = "";
            string str4 = value.ToString("X");
            int length = str4.Length;
            switch (length)
            {
                case 0:
                    {
                        break;
                    }
                case 1:
                    {
                        str = "00";
                        str1 = "0" + str4;
                        return new string[] { str, str1 };
                    }
                case 2:
                    {
                        str = "00";
                        str1 = str4;
                        return new string[] { str, str1 };
                    }
                case 3:
                    {
                        str = "0" + str4.Substring(0, 1);
                        str1 = str4.Substring(1, 2);
                        return new string[] { str, str1 };
                    }
                case 4:
                    {
                        str = str4.Substring(0, 2);
                        str1 = str4.Substring(2, 2);
                        return new string[] { str, str1 };
                    }
                case 5:
                    {
                        str = "0" + str4.Substring(0, 1);
                        str1 = str4.Substring(1, 2);
                        str2 = str4.Substring(3, 2);
                        return new string[] { str, str1, str2 };
                    }
                case 6:
                    {
                        str = str4.Substring(0, 2);
                        str1 = str4.Substring(2, 2);
                        str2 = str4.Substring(4, 2);
                        return new string[] { str, str1, str2 };
                    }
                case 7:
                    {
                        str = "0" + str4.Substring(0, 1);
                        str1 = str4.Substring(1, 2);
                        str2 = str4.Substring(3, 2);
                        str3 = str4.Substring(5, 2);
                        return new string[] { str, str1, str2, str3 };
                    }
                default:
                    {
                        if (length != 8)
                        {
                            str = "";
                            str1 = "";
                            MessageBox.Show(str4.ToString() + " - This size is not supported for ADI_B2_DATAWIDTH.", sdkEvents);
                            return new string[] { str, str1 };
                        }
                        str = str4.Substring(0, 2);
                        str1 = str4.Substring(2, 2);
                        str2 = str4.Substring(4, 2);
                        str3 = str4.Substring(6, 2);
                        return new string[] { str, str1, str2, str3 };
                    }
            }
            return new string[] { str, str1, str2, str3 };
        }
        #endregion Methods

        #region classes
        /// <summary>
        /// One mode: its type, its ordered commands, and the ROM address range ReadXmlFile assigns.
        /// The CSV reader and AddCommand leave the range at 0.
        /// </summary>
        public class ROMInfo
        {
            #region Attributes
            public string ModeType;
            public int StartRomAddress;
            public int EndRomAddress;
            public List<CommandInfo> Commands;
            #endregion Attributes

            #region Constructors
            public ROMInfo()
            {
                Commands = new List<CommandInfo>();
            }
            #endregion Constructors

            #region Methods

            /// <summary>
            /// Appends a command built from a package. The device address is shifted right one bit,
            /// the byte values are packed into Data, and the operation name is mapped below. Values
            /// are read in groups of nDataWidth bytes, so values.Length has to be a multiple of a
            /// non-zero nDataWidth.
            /// </summary>
            public void AddCommand(string Operation, A2bSdkPackage Pack, int nDataWidth, string cellName, string CommInterface = "I2C")
            {
                ROMInfo.CommandInfo cmd_info = new ROMInfo.CommandInfo(Operation);
                cmd_info.I2CAddress = (uint)(Pack.deviceAddress >> 1);
                cmd_info.SpiCmd.SetCmdValue(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY, Pack.spiCmd);
                cmd_info.SpiCmd.SetCmdWidth(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY, (uint)Pack.spiCmdWidth);
                cmd_info.Address = Pack.address;
                cmd_info.AddressWidth = Pack.AddrByteLength;
                // ByteLength counts raw bytes, not elements: 4 values of width 2 plus an address
                // width of 2 give 6.
                cmd_info.ByteLength = Pack.values.Length + cmd_info.AddressWidth;
                cmd_info.CellName = cellName;
                cmd_info.DataWidth = nDataWidth;
                cmd_info.ParamName = Pack.MetaInfo.ParamName;
                cmd_info.AddressIncrement = (uint)Pack.RegByteLength;
                cmd_info.CommInterface = (CommInterface == "SPI") ? "SPI" : "I2C";

                // Each group of nDataWidth bytes is combined most significant byte first and
                // formatted with 2 * nDataWidth hex digits. Example: values 12 34 56 78 with width
                // 2 give "0x1234,0x5678".
                for (int i = 0; i < Pack.values.Length; i += nDataWidth)
                {
                    uint data = 0;
                    for (int j = 0; j < nDataWidth; j++)
                    {
                        byte d = Pack.values[i + j];
                        data |= d;
                        if (j < (nDataWidth - 1))
                            data <<= 8;
                    }
                    // The test holds for every group except the last, so only the last group has
                    // no trailing comma.
                    if (i < Pack.values.Length - nDataWidth)
                        cmd_info.Data += String.Format("0x{0:X" + (nDataWidth * 2).ToString() + "}", data) + ",";
                    else
                        cmd_info.Data += String.Format("0x{0:X" + (nDataWidth * 2).ToString() + "}", data);
                }
                // CSV-style operation names, and the names the stack manager and the EEPROM
                // writer hand in ("a2b_I2CWrite", "a2b_I2CRead", "I2CWRITEDONE"), are mapped to
                // internal ones. Names not listed keep the name they were given.
                switch (Operation)
                {
                    case "UNDEFINED":
                    case "I2CWRITEDONE":
                        cmd_info.Command = "PP_WRITE";
                        break;
                    case "I2C_WRITE_LOOP":
                    case "a2b_I2CWrite":
                        cmd_info.Command = "I2C_WRITE";
                        break;
                    case "SPI_SHORT_WRITE_LOOP":
                        cmd_info.Command = "SPI_WRITE";
                        break;
                    case "I2C_READ":
                    case "a2b_I2CRead":
                        cmd_info.Command = "PP_READ";
                        break;
                }

                Commands.Add(cmd_info);
            }
            #endregion

            #region CommandInfo Class
            /// <summary>
            /// One ROM command with its target addresses, widths, data text and SPI settings. Data
            /// holds hex items separated by commas or spaces.
            /// </summary>
            public class CommandInfo
            {
                public string Command;
                /// <summary>
                /// Address bytes plus data bytes; WriteCsvFile subtracts AddressWidth to get the
                /// data length back.
                /// </summary>
                public int ByteLength;
                public uint Address;
                public uint I2CAddress;
                public int AddressWidth;
                public int DataWidth;
                public string Data;
                public int PageBytes;
                public string CellName;
                public string ParamName;
                public uint AddressIncrement;
                public string CommInterface;
                public SPICmd SpiCmd;
                /// <summary>
                /// A plain copy that the XML reader keeps alongside the width stored in SpiCmd; the
                /// writers read only SpiCmd.
                /// </summary>
                public int SpiCmdWidth;

                /// <summary>
                /// The readers and AddCommand overwrite the fields they parse. The other defaults
                /// stay: address width 2, increment 1, empty strings and a fresh SpiCmd.
                /// </summary>
                public CommandInfo(string cmdName)
                {
                    Command = "";
                    AddressWidth = 2;
                    Data = "";
                    CellName = "";
                    ParamName = "";
                    // Survives only for commands not built by the readers or by AddCommand. The
                    // readers set 0 when no increment is given, and AddCommand copies
                    // RegByteLength.
                    AddressIncrement = 1;
                    CommInterface = "";
                    SpiCmd = new SPICmd();
                    Command = cmdName;
                }
            }
            #endregion CommandInfo Class
        }
        #endregion
    }
}
