using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.Utility;

namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// Helpers of the exporters: the I2C command list header and merge file, the peripheral
    /// programming data written into the bus configuration C file, and the version values of the
    /// node configuration data.
    /// </summary>
    public partial class A2bExportManager : IExportImportServices
    {
        #region Command list (SPI script) text pieces
        // File extensions as FileInfo.Extension.ToUpper() gives them.
        private const string DORTATOR_A2B_ROMGEN_XML_FILE_EXTENSION = ".XML";
        private const string DORTATOR_A2B_ROMGEN_CSV_FILE_EXTENSION = ".CSV";
        // A transaction's bytes are written as a C array initialiser: "{ 0x01, 0x02 }".
        private const string DORTATOR_A2B_ROMGEN_HEX_CPP_START = "\r\n{ ";
        private const string DORTATOR_A2B_ROMGEN_HEX_CPP_COMMA_START = ", ";
        private const string DORTATOR_A2B_ROMGEN_HEX_END = " }";
        // Ends the count line of the script summary.
        private const string DORTATOR_A2B_ROMGEN_FILTER1 = "\r\n";
        // Characters trimmed from the end of the data before the closing brace.
        private const string DORTATOR_A2B_ROMGEN_FILTER = ", \r\n";
        #endregion

        /// <summary>
        /// Commands of the merged (main branch + sub branch) I2C command list, filled by
        /// ExportI2C and written by writeXml.
        /// </summary>
        private List<ROMGenerate.ROMInfo.CommandInfo> mergedCommandList;

        #region I2C command list header (ExportCSlistROMtoHfile)
        /// <summary>
        /// Byte offset the next command of a parameter continues at: the length recorded for that
        /// parameter name, or 0 when the name was not seen yet.
        /// </summary>
        private static uint GetLengthOfParameterCommandSequence(string paramName, ArrayList cellParamList)
        {
            foreach (ArrayCheckParam param in cellParamList)
            {
                if (param.Name == paramName)
                {
                    return param.Length;
                }
            }
            return 0;
        }

        /// <summary>
        /// Records how far the commands of a parameter have got, so that a later command of the
        /// same parameter continues after them.
        /// </summary>
        private static void WritePadding(string paramName, uint length, ArrayList cellParamList)
        {
            foreach (ArrayCheckParam param in cellParamList)
            {
                if (param.Name == paramName)
                {
                    param.Length = length;
                    return;
                }
            }
            cellParamList.Add(new ArrayCheckParam(paramName, length));
        }

        /// <summary>
        /// Whether a command belongs in the list as the export policy asks: commands for the
        /// transceivers always do, peripheral commands only when the policy adds them.
        /// </summary>
        private bool OnlyRequestedCells(ROMGenerate.ROMInfo.CommandInfo info)
        {
            if (info.I2CAddress == nA2BMainNodeI2CAddress || info.I2CAddress == subNodeI2CAddress)
            {
                return true;
            }
            return ExportPolicy.bI2CAddPeriI2Ccmmds;
        }
        #endregion

        #region Merged I2C command list
        /// <summary>
        /// Writes commands as an I2C command list in the form ExportI2C reads back: an
        /// InstructionList root with one Command element per command.
        /// </summary>
        private bool writeXml(string fileName, List<ROMGenerate.ROMInfo.CommandInfo> commands, string sdkVersion,
            string productVersion, string listVersion, A2bSdkEvents events)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
                XmlElement root = doc.CreateElement("InstructionList");
                doc.AppendChild(root);
                root.SetAttribute("SdkVersion", sdkVersion);
                root.SetAttribute("ProductVersion", productVersion);
                root.SetAttribute("Version", listVersion);

                foreach (ROMGenerate.ROMInfo.CommandInfo cmd in commands)
                {
                    XmlElement element = doc.CreateElement("Command");
                    root.AppendChild(element);
                    element.SetAttribute("Command", cmd.Command);
                    element.SetAttribute("CellName", cmd.CellName);
                    element.SetAttribute("ParamName", cmd.ParamName);
                    element.SetAttribute("Interface", cmd.CommInterface);
                    element.SetAttribute("SpiCmdWidth", cmd.SpiCmdWidth.ToString(CultureInfo.InvariantCulture));
                    element.SetAttribute("SpiCmdValue", cmd.SpiCmd.GetCmdValue(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY).ToString(CultureInfo.InvariantCulture));
                    element.SetAttribute("AddressWidth", cmd.AddressWidth.ToString(CultureInfo.InvariantCulture));
                    element.SetAttribute("DataWidth", cmd.DataWidth.ToString(CultureInfo.InvariantCulture));
                    element.SetAttribute("Length", cmd.ByteLength.ToString(CultureInfo.InvariantCulture));
                    element.SetAttribute("Address", cmd.Address.ToString(CultureInfo.InvariantCulture));
                    element.SetAttribute("AddressIncrement", cmd.AddressIncrement.ToString(CultureInfo.InvariantCulture));
                    element.SetAttribute("DeviceAddress", cmd.I2CAddress.ToString(CultureInfo.InvariantCulture));
                    element.SetAttribute("Data", cmd.Data);
                }

                doc.Save(fileName);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Writing the I2C XML file " + fileName + " failed: " + ex.Message, "A2b XML exporter", MessageBoxButtons.OK, MessageBoxIcon.Error, events);
                return false;
            }
        }
        #endregion

        #region Peripheral programming data
        /// <summary>
        /// Reads a peripheral programming file (XML or CSV) into its commands. Addresses in the
        /// file are replaced by nPeriI2CAddr unless it is 255.
        /// </summary>
        private static List<ROMGenerate.ROMInfo.CommandInfo> ReadProgrammingFile(string programmingFile, uint nPeriI2CAddr, A2bSdkEvents sdkEvents)
        {
            List<ROMGenerate.ROMInfo.CommandInfo> commands = new List<ROMGenerate.ROMInfo.CommandInfo>();
            ROMGenerate reader = new ROMGenerate();
            string extension = new FileInfo(programmingFile).Extension.ToUpper();
            bool addrIncrAvailable = true;
            bool valid;
            if (extension == DORTATOR_A2B_ROMGEN_CSV_FILE_EXTENSION)
            {
                valid = reader.ReadCsvFile(programmingFile, nPeriI2CAddr, sdkEvents);
            }
            else
            {
                valid = reader.ReadXmlFile(programmingFile, nPeriI2CAddr, ref addrIncrAvailable, sdkEvents);
            }

            if (valid)
            {
                foreach (ROMGenerate.ROMInfo mode in reader.Filvals)
                {
                    commands.AddRange(mode.Commands);
                }
            }
            return commands;
        }

        /// <summary>
        /// The data bytes of a command: each comma or space separated hex item ("0x" optional)
        /// gives DataWidth bytes, most significant first.
        /// </summary>
        private static byte[] GetCommandBytes(ROMGenerate.ROMInfo.CommandInfo cmd)
        {
            List<byte> bytes = new List<byte>();
            int width = cmd.DataWidth < 1 ? 1 : cmd.DataWidth;
            string data = cmd.Data ?? "";
            foreach (string item in data.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string hex = item.Trim();
                if (hex.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                {
                    hex = hex.Substring(2);
                }
                uint value;
                if (!uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
                {
                    value = 0;
                }
                for (int j = width - 1; j >= 0; j--)
                {
                    bytes.Add((byte)((value >> (8 * j)) & 0xFF));
                }
            }
            return bytes.ToArray();
        }

        /// <summary>
        /// C operation name of a programming command.
        /// </summary>
        private static string GetPeripheralOpCode(string command)
        {
            switch (command)
            {
                case "PP_READ":
                case "SPI_READ":
                    return "A2B_READ_OP";
                case "I2C_ADDR_SET":
                    return "A2B_ADDR_SET_OP";
                default:
                    return "A2B_WRITE_OP";
            }
        }

        /// <summary>
        /// Writes the programming data of a peripheral into the C file saveFile as one data array
        /// per command and a config table named configUnitName that lists them. With
        /// bOptimizeForMem, a command whose data was already written (by this call or an earlier
        /// one of the same export, kept in ConfigDataNameArray) points at that array instead of a
        /// new one. Returns the number of commands; byteCount receives the data bytes written.
        /// </summary>
        private static uint WritePeripheralConfigData(string programmingFile, string configUnitName, string saveFile,
            uint nI2CAddress, bool bAppend, bool bOptimizeForMem, ref Dictionary<string, string> ConfigDataNameArray,
            A2bSdkEvents sdkEvents, out uint byteCount)
        {
            byteCount = 0;
            List<ROMGenerate.ROMInfo.CommandInfo> commands = ReadProgrammingFile(programmingFile, nI2CAddress, sdkEvents);
            if (ConfigDataNameArray == null)
            {
                ConfigDataNameArray = new Dictionary<string, string>();
            }

            StringBuilder arrays = new StringBuilder();
            StringBuilder table = new StringBuilder();
            arrays.Append("\r\n/* Programming data of the peripheral at I2C address 0x" + nI2CAddress.ToString("X2") + " (" + Path.GetFileName(programmingFile) + ") */\r\n");
            table.Append("const ADI_A2B_PERIPHERAL_CONFIG " + configUnitName + "[" + commands.Count + "] =\r\n{\r\n");
            table.Append("\t/* operation, device address, address width, address, data width, data count, data */\r\n");

            for (int i = 0; i < commands.Count; i++)
            {
                ROMGenerate.ROMInfo.CommandInfo cmd = commands[i];
                byte[] data = GetCommandBytes(cmd);
                string dataText = BitConverter.ToString(data);
                string dataName;
                if (data.Length == 0)
                {
                    dataName = "NULL";
                }
                else if (bOptimizeForMem && ConfigDataNameArray.ContainsKey(dataText))
                {
                    dataName = ConfigDataNameArray[dataText];
                }
                else
                {
                    dataName = configUnitName + "_Data" + i;
                    ConfigDataNameArray[dataText] = dataName;
                    arrays.Append("static const uint8_t " + dataName + "[" + data.Length + "] = {");
                    for (int b = 0; b < data.Length; b++)
                    {
                        if (b % 10 == 0)
                        {
                            arrays.Append("\r\n\t");
                        }
                        arrays.Append("0x" + data[b].ToString("X2"));
                        if (b != data.Length - 1)
                        {
                            arrays.Append(", ");
                        }
                    }
                    arrays.Append("\r\n};\r\n");
                }
                byteCount += (uint)data.Length;

                table.Append("\t{ " + GetPeripheralOpCode(cmd.Command) + ", 0x" + cmd.I2CAddress.ToString("X2") + ", " + cmd.AddressWidth +
                    ", 0x" + cmd.Address.ToString("X4") + ", " + (cmd.DataWidth < 1 ? 1 : cmd.DataWidth) + ", " + data.Length + ", " + dataName + " }" +
                    (i != commands.Count - 1 ? "," : "") + "\r\n");
            }
            table.Append("};\r\n");

            string content = arrays.ToString() + "\r\n" + table.ToString();
            if (bAppend)
            {
                File.AppendAllText(saveFile, content);
            }
            else
            {
                File.WriteAllText(saveFile, content);
            }
            return (uint)commands.Count;
        }

        /// <summary>
        /// Writes a sub-node peripheral's programming file into the C file sSaveFilename as the
        /// config table sConfigUnitName. Returns the number of commands it holds.
        /// </summary>
        public static uint ConvertFromXMLToConfigFile(string sProgrammingFile, string sConfigUnitName, string sSaveFilename,
            uint nI2CAddress, bool bAppend, bool bOptimizeForMem, ref Dictionary<string, string> ConfigDataNameArray, A2bSdkEvents sdkEvents)
        {
            uint byteCount;
            return WritePeripheralConfigData(sProgrammingFile, sConfigUnitName, sSaveFilename, nI2CAddress, bAppend,
                bOptimizeForMem, ref ConfigDataNameArray, sdkEvents, out byteCount);
        }

        /// <summary>
        /// Writes a target peripheral's programming file into the C file sSaveFilename as the
        /// config table "prCfg_" + sAddr, the name the bus description refers to. Returns the
        /// number of commands it holds.
        /// </summary>
        public static uint GetDeviceCFileData(string sProgrammingFile, string sAddr, string sSaveFilename, uint nI2CAddress,
            bool bAppend, bool bOptimizeForMem, ref Dictionary<string, string> ConfigDataNameArray, A2bSdkEvents sdkEvents)
        {
            return ConvertFromXMLToConfigFile(sProgrammingFile, "prCfg_" + sAddr, sSaveFilename, nI2CAddress, bAppend,
                bOptimizeForMem, ref ConfigDataNameArray, sdkEvents);
        }

        /// <summary>
        /// Program ID of a target peripheral's programming file: the CRC-32 of the file, so a
        /// changed file gets another ID.
        /// </summary>
        public static uint GetDeviceCFileData(string sProgrammingFile, string sAddr, uint nI2CAddress, A2bSdkEvents sdkEvents)
        {
            return GetFileCrc32(sProgrammingFile, sdkEvents);
        }

        /// <summary>
        /// CRC-32 of a target peripheral's programming file (written as its in-system
        /// programming value).
        /// </summary>
        public uint export_GetFileCRC_Value(string sProgrammingFile, string sBCFName, uint nI2CAddress, A2bSdkEvents sdkEvents)
        {
            return GetFileCrc32(sProgrammingFile, sdkEvents);
        }

        /// <summary>
        /// Writes a target peripheral's programming file into the C file sSaveFilename as the
        /// config table "ConfigData" + sBCFName, the name the header lists. Returns the number of
        /// data bytes written.
        /// </summary>
        public uint export_WriteBCFData_NewFormat(string sProgrammingFile, string sBCFName, string sSaveFilename, uint nI2CAddress,
            bool bAppend, bool bOptimizeForMem, ref Dictionary<string, string> ConfigDataNameArray, A2bSdkEvents sdkEvents)
        {
            uint byteCount;
            WritePeripheralConfigData(sProgrammingFile, "ConfigData" + sBCFName, sSaveFilename, nI2CAddress, bAppend,
                bOptimizeForMem, ref ConfigDataNameArray, sdkEvents, out byteCount);
            return byteCount;
        }

        /// <summary>
        /// Size in bytes of the data a sub-node peripheral's programming file writes to the
        /// device; the peripheral entry named sDeviceInstanceName declares its data with this size.
        /// </summary>
        public static uint ProgramDeviceNew(string sProgrammingFile, string sDeviceInstanceName, uint nI2CAddress, A2bSdkEvents sdkEvents)
        {
            uint size = 0;
            foreach (ROMGenerate.ROMInfo.CommandInfo cmd in ReadProgrammingFile(sProgrammingFile, nI2CAddress, sdkEvents))
            {
                if (GetPeripheralOpCode(cmd.Command) == "A2B_WRITE_OP")
                {
                    size += (uint)GetCommandBytes(cmd).Length;
                }
            }
            return size;
        }

        /// <summary>
        /// Standard CRC-32 (polynomial 0xEDB88320) of a file's bytes; 0 when the file cannot be
        /// read (the user is told).
        /// </summary>
        private static uint GetFileCrc32(string fileName, A2bSdkEvents sdkEvents)
        {
            byte[] bytes;
            try
            {
                bytes = File.ReadAllBytes(fileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Reading the programming file " + fileName + " failed: " + ex.Message, sdkEvents);
                return 0;
            }

            uint crc = 0xFFFFFFFF;
            foreach (byte b in bytes)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            return ~crc;
        }
        #endregion

        #region Compressed bus description
        /// <summary>
        /// The compressed form of a main node's chain for the BCF: its bus description, encoded,
        /// as a C byte array. nEntryCount receives the number of bytes in the array.
        /// </summary>
        private string GetSubNodeArrayEntries(ArrayList A2BGraph, int nMainNodeGraphIndex, string sBCFIndex, ref int nEntryCount,
            int nMain, ADI_A2B_TARGET_PROPERTIES oTargetNodeProperty)
        {
            int size = 0;
            string sNodeName = "A2B_BCD_" + (sBCFIndex != "" ? sBCFIndex + "_" : "") + nMain;
            string entries = GenerateBCFToolArray(A2BGraph, nMainNodeGraphIndex, sNodeName, ref size, 4096, oTargetNodeProperty);
            nEntryCount = size;
            return entries;
        }
        #endregion

        #region Version values
        /// <summary>
        /// Version ID written for a node: the version the node's policy names, when it names one
        /// as a hex number ("0x12" or "12"); otherwise the ID read from the node.
        /// </summary>
        public static byte ConvertVersionToHex(ADI_A2B_NODE pNode, byte nVersionID)
        {
            string sVersion = pNode.Policy.sVersionNum;
            if (!string.IsNullOrEmpty(sVersion))
            {
                string hex = sVersion.Trim();
                if (hex.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                {
                    hex = hex.Substring(2);
                }
                byte value;
                if (hex.Length > 0 && byte.TryParse(hex, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value))
                {
                    return value;
                }
            }
            return nVersionID;
        }

        /// <summary>
        /// The OTP password (version ID) to write for a sub node: the latest one its policy gives,
        /// else the one read from the node.
        /// </summary>
        public static byte GetLatestOtpPasswordIfAvailable(ADI_A2B_NODE pSubNode, byte nVersionID)
        {
            return ConvertVersionToHex(pSubNode, nVersionID);
        }
        #endregion
    }
}
