/*
 * Merges two I2C instruction-list XML files, a primary branch and a secondary branch, into one
 * command list and writes it out as a new XML file. ExportI2C checks that both files exist and
 * have an InstructionList root. It then parses the primary file with ParseMainBranchXml, which
 * also picks the device address, and the secondary file with ParseSubBranchXml. Both parsers build
 * each command through ParseCommandInfo and append to the shared mergedCommandList field. The
 * sub-branch parser rewrites device addresses and inserts generated WriteBytes blocks from the
 * three helper methods ahead of certain commands.
 */
namespace DortaTor.A2bSdk.ImportExport
{
    using DortaTor.A2bSdk.Api;
    using DortaTor.A2bSdk.Utility;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;

    public partial class A2bExportManager : IExportImportServices
    {
        /// <summary>
        /// Runs in two phases: validate both input paths, then parse and merge. Any validation
        /// failure shows an error and returns before mergedCommandList is touched; parse failures
        /// stop the merge and suppress the write.
        /// </summary>
        private void ExportI2C(A2bSystemExportPolicy policy, A2bSdkEvents events)
        {
            bool success = false;
            List<string> fileList = new List<string>();
            // Index 0 is always the primary file and index 1 the secondary, so fileList keeps that
            // order and the merge loop below can treat entry 0 as the main branch.
            for (int i = 0; i < 2; i++)
            {
                try
                {
                    string path = "";
                    if (i == 0)
                    {
                        path = policy.sPrimaryI2CList_XML_file;
                    }
                    else
                    {
                        path = policy.sSecondaryI2CList_XML_file;
                    }

                    if (File.Exists(path))
                    {
                        // Only the first content element is inspected, so a file whose root is
                        // InstructionList passes here even if its Command elements are malformed;
                        // those problems surface later in the parsers.
                        XmlReader reader = XmlReader.Create(path);
                        reader.MoveToContent();
                        if (reader.IsStartElement() && string.Equals(reader.Name, "InstructionList"))
                        {
                            fileList.Add(path);
                        }
                        else
                        {
                            MessageBox.Show("The xml file: " + path + " is not correct", "A2b XML exporter", MessageBoxButtons.OK, MessageBoxIcon.Error, events);
                            return;
                        }

                        if (reader != null)
                        {
                            reader.Close();
                        }
                    }
                    else
                    {
                        MessageBox.Show("The xml file: " + path + " doesn't exists.", "A2b XML exporter", MessageBoxButtons.OK, MessageBoxIcon.Error, events);
                        return;
                    }
                }
                catch (Exception exception)
                {
                    MessageBox.Show("There is error to parsing the A2B XML file. Error msg: " + exception.Message, "A2b XML exporter", MessageBoxButtons.OK, MessageBoxIcon.Error, events);
                    return;
                }
            }
            try
            {
                // Set to true up front so the first pass of the loop below is not skipped by the
                // !success check; each later pass runs only if the previous parse succeeded.
                success = true;
                ROMGenerate generate = new ROMGenerate();
                ROMGenerate.ROMInfo romInfo = new ROMGenerate.ROMInfo();
                // Initial value only; ParseMainBranchXml always assigns it through its out
                // parameter before the secondary file is parsed.
                uint device_address = 0x68;
                // A fresh list on every export, so commands from an earlier run never leak in;
                // both parsers append to this same list by ref, and the primary branch's commands
                // come first.
                this.mergedCommandList = new List<ROMGenerate.ROMInfo.CommandInfo>();
                for (int j = 0; j < fileList.Count; j++)
                {
                    if (!success)
                    {
                        break;
                    }

                    if (j == 0)
                    {
                        success = this.ParseMainBranchXml(fileList[j], ref this.mergedCommandList, out device_address, events);
                    }
                    else
                    {
                        // The secondary parser receives the address found in the primary file. The
                        // node address goes in as the string form of the policy value, and the
                        // helpers later parse that string with Convert.ToByte in base 16.
                        success = this.ParseSubBranchXml(fileList[j], ref this.mergedCommandList, device_address, policy.nPriBranchSubNodeID, policy.nSecBranchMainNodeAddress.ToString(), events);
                    }
                }

                // Because && short-circuits, nothing is written when a parse failed, for example a
                // SPI command or a file with no Command element.
                if (success && this.writeXml(policy.sMergeI2CList_XML_file, this.mergedCommandList, DortaTor.A2bSdk.Utility.VersionInfo.nGUIVerisionID.ToString(), "", "", events))
                {
                    MessageBox.Show("The I2C XML merged completed and exported.", "A2b XML exporter", MessageBoxButtons.OK, MessageBoxIcon.Information, events);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show("There is error to export the A2B XML file. Error msg: " + exception.Message, "A2b XML exporter", MessageBoxButtons.OK, MessageBoxIcon.Error, events);
            }
        }

        /// <summary>
        /// Fills one command from the attributes of the current Command element, substituting a
        /// default for most missing or unparsable values. It returns false only for an SPI
        /// interface. Exceptions from the Length, Address or DeviceAddress parses are not caught
        /// here and reach the catch in ExportI2C.
        /// </summary>
        private bool ParseCommandInfo(XmlTextReader reader, ref DortaTor.A2bSdk.Utility.ROMGenerate.ROMInfo.CommandInfo a2BusCmdInfo, string file_Name, A2bSdkEvents events)
        {
            if (reader.GetAttribute("CellName") != null)
            {
                a2BusCmdInfo.CellName = reader.GetAttribute("CellName");
            }

            if (reader.GetAttribute("ParamName") != null)
            {
                a2BusCmdInfo.ParamName = reader.GetAttribute("ParamName");
            }

            if (reader.GetAttribute("Interface") != null)
            {
                a2BusCmdInfo.CommInterface = reader.GetAttribute("Interface");
                // Rejecting SPI makes the calling parser stop and return false, which blocks the
                // merged file from being written.
                if (a2BusCmdInfo.CommInterface == "SPI")
                {
                    MessageBox.Show("The Command Info in file: " + file_Name + " is not supported currently." + "For the component of" + " it only supports the I2C interface.", "A2b XML exporter", MessageBoxButtons.OK, MessageBoxIcon.Error, events);
                    return false;
                }
            }
            else
            {
                // A missing Interface attribute is treated as I2C, so older files without the
                // attribute still merge.
                a2BusCmdInfo.CommInterface = "I2C";
            }

            try
            {
                // The width is parsed twice, once as int for the field and once as uint for the
                // SPI command object. A negative or non-numeric value throws and drops both to 0
                // in the catch.
                if (reader.GetAttribute("SpiCmdWidth") != null)
                {
                    a2BusCmdInfo.SpiCmdWidth = int.Parse(reader.GetAttribute("SpiCmdWidth"));
                    a2BusCmdInfo.SpiCmd.SetCmdWidth(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY, uint.Parse(reader.GetAttribute("SpiCmdWidth")));
                }
                else
                {
                    a2BusCmdInfo.SpiCmdWidth = 0;
                    a2BusCmdInfo.SpiCmd.SetCmdWidth(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY, 0);
                }
            }
            catch
            {
                a2BusCmdInfo.SpiCmdWidth = 0;
                a2BusCmdInfo.SpiCmd.SetCmdWidth(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY, 0);
            }

            try
            {
                if (reader.GetAttribute("SpiCmdValue") != null)
                {
                    a2BusCmdInfo.SpiCmd.SetCmdValue(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY, uint.Parse(reader.GetAttribute("SpiCmdValue")));
                }
                else
                {
                    a2BusCmdInfo.SpiCmd.SetCmdValue(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY, 0);
                }
            }
            catch
            {
                a2BusCmdInfo.SpiCmd.SetCmdValue(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY, 0);
            }

            try
            {
                if (reader.GetAttribute("AddressWidth") != null)
                {
                    a2BusCmdInfo.AddressWidth = int.Parse(reader.GetAttribute("AddressWidth"));
                }
                else
                {
                    // Defaults when absent or unparsable: address width 2 and data width 1.
                    a2BusCmdInfo.AddressWidth = 2;
                }
            }
            catch
            {
                a2BusCmdInfo.AddressWidth = 2;
            }

            try
            {
                if (reader.GetAttribute("DataWidth") != null)
                {
                    a2BusCmdInfo.DataWidth = int.Parse(reader.GetAttribute("DataWidth"));
                }
                else
                {
                    a2BusCmdInfo.DataWidth = 1;
                }
            }
            catch
            {
                a2BusCmdInfo.DataWidth = 1;
            }

            // Unlike the widths, Length and Address have no try/catch, so for example Length="abc"
            // throws out of this method and aborts the whole export with the generic error
            // message.
            if (reader.GetAttribute("Length") != null)
            {
                a2BusCmdInfo.ByteLength = int.Parse(reader.GetAttribute("Length"));
            }
            else
            {
                a2BusCmdInfo.ByteLength = 0;
            }

            if (reader.GetAttribute("Address") != null)
            {
                a2BusCmdInfo.Address = uint.Parse(reader.GetAttribute("Address"));
            }
            else
            {
                a2BusCmdInfo.Address = 0;
            }

            try
            {
                if (reader.GetAttribute("AddressIncrement") != null)
                {
                    a2BusCmdInfo.AddressIncrement = uint.Parse(reader.GetAttribute("AddressIncrement"));
                }
                else
                {
                    a2BusCmdInfo.AddressIncrement = 0;
                }
            }
            catch
            {
                a2BusCmdInfo.AddressIncrement = 0;
            }

            // With no DeviceAddress attribute, I2CAddress keeps whatever the CommandInfo
            // constructor set; the address checks in both parsers then work on that value.
            if (reader.GetAttribute("DeviceAddress") != null)
            {
                a2BusCmdInfo.I2CAddress = uint.Parse(reader.GetAttribute("DeviceAddress"));
            }

            // Data is resolved in this order: the Data attribute, then the element's text content,
            // then the parameter_data attribute.
            if (reader.GetAttribute("Data") != null)
            {
                string dataAttribute = reader.GetAttribute("Data");
                a2BusCmdInfo.Data = dataAttribute;
                return true;
            }

            // ReadString consumes the element's text, so it is reached only when no Data attribute
            // exists and the attribute reads above have already been done.
            string text = reader.ReadString();
            if (text.Length == 0)
            {
                a2BusCmdInfo.Data = reader.GetAttribute("parameter_data");
                return true;
            }

            a2BusCmdInfo.Data = text;
            return true;
        }

        /// <summary>
        /// Collects every Command element of the primary file into list unchanged, in document
        /// order. It returns true only if at least one Command was found and none was rejected, so
        /// a file with no Command elements yields false.
        /// </summary>
        private bool ParseMainBranchXml(string file_Name, ref List<DortaTor.A2bSdk.Utility.ROMGenerate.ROMInfo.CommandInfo> list, out uint device_address, A2bSdkEvents events)
        {
            bool result = false;
            // 0x68 is kept as device_address when no command targets one of the four addresses
            // checked below.
            device_address = 0x68;
            XmlTextReader reader;
            try
            {
                reader = new XmlTextReader(file_Name);
            }
            catch
            {
                MessageBox.Show("The xml file: " + file_Name + " has error format.", "A2b XML exporter", MessageBoxButtons.OK, MessageBoxIcon.Error, events);
                return result;
            }

            // With no resolver set, external DTDs and entities referenced by the file are not
            // fetched.
            reader.XmlResolver = null;
            while (reader.Read())
            {
                if ((reader.Name == "Command") && (reader.NodeType == XmlNodeType.Element))
                {
                    result = true;
                    DortaTor.A2bSdk.Utility.ROMGenerate.ROMInfo.CommandInfo a2BusCmdInfo = new DortaTor.A2bSdk.Utility.ROMGenerate.ROMInfo.CommandInfo(reader.GetAttribute("Command"));
                    result = this.ParseCommandInfo(reader, ref a2BusCmdInfo, file_Name, events);
                    if (!result)
                    {
                        result = false;
                        break;
                    }

                    // The last matching command wins; 110 is 0x6E. For example, commands at 0x68
                    // and then 0x6C leave device_address at 0x6C, and that value drives all
                    // address rewriting in the secondary branch.
                    if ((((a2BusCmdInfo.I2CAddress == 0x68) || (a2BusCmdInfo.I2CAddress == 0x6a)) || (a2BusCmdInfo.I2CAddress == 0x6c)) || (a2BusCmdInfo.I2CAddress == 110))
                    {
                        device_address = a2BusCmdInfo.I2CAddress;
                    }

                    list.Add(a2BusCmdInfo);
                }
            }

            return result;
        }

        /// <summary>
        /// Copies the secondary file's commands into list while redirecting their device addresses
        /// to main_device_address + 1. It inserts generated setup blocks before certain commands.
        /// The result follows the same rule as ParseMainBranchXml: false on no Command or a
        /// rejected command.
        /// </summary>
        private bool ParseSubBranchXml(string file_Name, ref List<DortaTor.A2bSdk.Utility.ROMGenerate.ROMInfo.CommandInfo> list, uint main_device_address, int nodeNo, string nodeAddr, A2bSdkEvents events)
        {
            bool result = false;
            // currentAddress tracks the last original device address seen, while needsAddressSetup
            // marks that a setup block is due. noMainNodeCommand stays true until a command
            // targets one of 0x68, 0x6A, 0x6C or 0x6E.
            uint currentAddress = main_device_address;
            bool needsAddressSetup = true;
            bool noMainNodeCommand = true;
            int commandCount = 0;
            XmlTextReader reader;
            try
            {
                reader = new XmlTextReader(file_Name);
            }
            catch
            {
                MessageBox.Show("The xml file: " + file_Name + " has error format.", "A2b XML exporter", MessageBoxButtons.OK, MessageBoxIcon.Error, events);
                return result;
            }

            reader.XmlResolver = null;
            while (reader.Read())
            {
                if ((reader.Name == "Command") && (reader.NodeType == XmlNodeType.Element))
                {
                    result = true;
                    DortaTor.A2bSdk.Utility.ROMGenerate.ROMInfo.CommandInfo a2BusCmdInfo = new DortaTor.A2bSdk.Utility.ROMGenerate.ROMInfo.CommandInfo(reader.GetAttribute("Command"));
                    result = this.ParseCommandInfo(reader, ref a2BusCmdInfo, file_Name, events);
                    if (!result)
                    {
                        result = false;
                        break;
                    }

                    // The first command only seeds currentAddress, since needsAddressSetup already
                    // starts true. Later commands re-arm the setup when their original address
                    // differs, comparing before any rewrite below. WaitMs commands are excluded so
                    // a delay does not force an extra block.
                    if (commandCount++ == 0)
                    {
                        currentAddress = a2BusCmdInfo.I2CAddress;
                    }
                    else if ((currentAddress != a2BusCmdInfo.I2CAddress) && (a2BusCmdInfo.Command != "WaitMs"))
                    {
                        needsAddressSetup = true;
                        currentAddress = a2BusCmdInfo.I2CAddress;
                    }

                    // The address is rewritten to main_device_address + 1 for these four
                    // addresses, as it is for the odd addresses below. For example, with a main
                    // address of 0x68 a command at 0x6C is emitted at 0x69.
                    if ((((a2BusCmdInfo.I2CAddress == 0x68) || (a2BusCmdInfo.I2CAddress == 0x6a)) || (a2BusCmdInfo.I2CAddress == 0x6c)) || (a2BusCmdInfo.I2CAddress == 110))
                    {
                        a2BusCmdInfo.I2CAddress = main_device_address + 1;
                        noMainNodeCommand = false;
                        // A command to register 1 is replaced entirely by the seven-command block,
                        // which carries its Data as the bus address. The continue skips list.Add,
                        // so the original command is not emitted, and needsAddressSetup is left
                        // unchanged.
                        if (a2BusCmdInfo.Address == 1)
                        {
                            this.ParsePrimaryBranchAddress(main_device_address, ref list, nodeNo, nodeAddr, a2BusCmdInfo.Data);
                            continue;
                        }
                        else if (needsAddressSetup)
                        {
                            this.ParsePrimaryBranchMainNodeAddress(main_device_address, ref list, nodeNo, nodeAddr);
                            needsAddressSetup = false;
                        }
                    }
                    else if ((((a2BusCmdInfo.I2CAddress == 0x69) || (a2BusCmdInfo.I2CAddress == 0x6b)) || (a2BusCmdInfo.I2CAddress == 0x6d)) || (a2BusCmdInfo.I2CAddress == 0x6f))
                    {
                        a2BusCmdInfo.I2CAddress = main_device_address + 1;
                    }
                    else if (noMainNodeCommand)
                    {
                        if (needsAddressSetup)
                        {
                            this.ParseSecondaryBranchMainAddress(main_device_address, ref list, nodeNo, a2BusCmdInfo.I2CAddress);
                            needsAddressSetup = false;
                        }

                        a2BusCmdInfo.I2CAddress = main_device_address + 1;
                    }

                    list.Add(a2BusCmdInfo);
                }
            }

            return result;
        }

        /// <summary>
        /// Appends three WriteBytes commands, each two bytes long. Register 1 at device_address
        /// gets nodeNo. Register 0 at device_address + 1 gets main_addr. Register 1 at
        /// device_address gets 0x20 + nodeNo. For example, with nodeNo 3, main_addr 0x50 and
        /// device_address 0x68, the Data values are "3", "50" and "23" at 0x68, 0x69 and 0x68.
        /// </summary>
        private void ParseSecondaryBranchMainAddress(uint device_address, ref List<DortaTor.A2bSdk.Utility.ROMGenerate.ROMInfo.CommandInfo> list, int nodeNo, uint main_addr)
        {
            // Formatted with "X" below, so nodeNo 3 gives 0x23 and the text "23"; nodeNo itself is
            // written in decimal.
            int pseudoNodeAddress = 0x20 + nodeNo;
            for (int i = 0; i < 3; i++)
            {
                DortaTor.A2bSdk.Utility.ROMGenerate.ROMInfo.CommandInfo item = new DortaTor.A2bSdk.Utility.ROMGenerate.ROMInfo.CommandInfo("WriteBytes");
                item.ByteLength = 2;
                item.CommInterface = "I2C";
                item.SpiCmd.SetCmdValue(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY, 0);
                item.SpiCmdWidth = 1;
                item.AddressIncrement = 0;
                item.AddressWidth = 1;
                item.DataWidth = 1;
                // Only the middle command targets device_address + 1 and register 0; the first and
                // third share register 1 on device_address.
                if (i == 1)
                {
                    item.ParamName = "Second node main address";
                    item.CellName = "Pseudo node control";
                    item.Address = 0;
                    item.I2CAddress = device_address + 1;
                    item.Data = main_addr.ToString("X");
                }
                else
                {
                    if (i == 0)
                    {
                        item.ParamName = "Primary node no";
                    }
                    else
                    {
                        item.ParamName = "Second node address";
                    }

                    item.CellName = "Pseudo node manuf";
                    item.Address = 1;
                    item.I2CAddress = device_address;
                    if (i == 0)
                    {
                        item.Data = nodeNo.ToString();
                    }
                    else
                    {
                        item.Data = pseudoNodeAddress.ToString("X");
                    }
                }

                list.Add(item);
            }
        }

        /// <summary>
        /// Has the same three-command shape as ParseSecondaryBranchMainAddress, but the middle
        /// command carries the secondary branch's node address instead of a device address.
        /// </summary>
        private void ParsePrimaryBranchMainNodeAddress(uint device_address, ref List<DortaTor.A2bSdk.Utility.ROMGenerate.ROMInfo.CommandInfo> list, int nodeNo, string nodeAddr)
        {
            int pseudoNodeAddress = 0x20 + nodeNo;
            // Base 16 means "40" becomes 0x40. A value above FF or a non-hex string throws here,
            // and the exception reaches ExportI2C's catch.
            int nodeAddress = Convert.ToByte(nodeAddr, 0x10);
            for (int i = 0; i < 3; i++)
            {
                DortaTor.A2bSdk.Utility.ROMGenerate.ROMInfo.CommandInfo item = new DortaTor.A2bSdk.Utility.ROMGenerate.ROMInfo.CommandInfo("WriteBytes");
                item.ByteLength = 2;
                item.CommInterface = "I2C";
                item.SpiCmd.SetCmdValue(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY, 0);
                item.SpiCmdWidth = 1;
                item.AddressIncrement = 0;
                item.AddressWidth = 1;
                item.DataWidth = 1;
                if (i == 1)
                {
                    item.ParamName = "Primary bus address value";
                    item.CellName = "Pseudo node control";
                    item.Address = 0;
                    item.I2CAddress = device_address + 1;
                    item.Data = nodeAddress.ToString("X");
                }
                else
                {
                    item.ParamName = "Primary bus address";
                    item.CellName = "Pseudo node manuf";
                    item.Address = 1;
                    item.I2CAddress = device_address;
                    if (i == 0)
                    {
                        item.Data = nodeNo.ToString();
                    }
                    else
                    {
                        item.Data = pseudoNodeAddress.ToString("X");
                    }
                }

                list.Add(item);
            }
        }

        /// <summary>
        /// Appends seven commands in place of a register-1 command. With nodeNo 2, nodeAddr "40",
        /// bus_addr "50" and device_address 0x68, the sequence is 0x68 "2", 0x69 reg0 "40", 0x68
        /// "22", 0x69 reg1 "50", 0x68 "2", 0x69 reg0 "41" and 0x68 "22". Every entry without a
        /// register note goes to register 1.
        /// </summary>
        private void ParsePrimaryBranchAddress(uint device_address, ref List<DortaTor.A2bSdk.Utility.ROMGenerate.ROMInfo.CommandInfo> list, int nodeNo, string nodeAddr, string bus_addr)
        {
            int pseudoNodeAddress = 0x20 + nodeNo;
            int nodeAddress = Convert.ToByte(nodeAddr, 0x10);
            for (int i = 0; i < 7; i++)
            {
                DortaTor.A2bSdk.Utility.ROMGenerate.ROMInfo.CommandInfo item = new DortaTor.A2bSdk.Utility.ROMGenerate.ROMInfo.CommandInfo("WriteBytes");
                item.ByteLength = 2;
                item.CommInterface = "I2C";
                item.SpiCmd.SetCmdValue(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY, 0);
                item.SpiCmdWidth = 1;
                item.AddressIncrement = 0;
                item.AddressWidth = 1;
                item.DataWidth = 1;
                if ((i == 1) || (i == 5))
                {
                    item.ParamName = "Primary bus address value";
                    item.CellName = "Pseudo node control";
                    item.Address = 0;
                    item.I2CAddress = device_address + 1;
                    item.Data = nodeAddress.ToString("X");
                    // Step 5 repeats step 1 with the node address plus one. The sum is not limited
                    // to a byte, so 0xFF becomes the text "100".
                    if (i == 5)
                    {
                        int nextNodeAddress = nodeAddress + 1;
                        item.Data = nextNodeAddress.ToString("X");
                    }
                }
                else
                {
                    item.ParamName = "Primary bus address";
                    item.CellName = "Pseudo node manuf";
                    item.Address = 1;
                    item.I2CAddress = device_address;
                    if ((i == 0) || (i == 4))
                    {
                        item.Data = nodeNo.ToString();
                    }
                    else if (i == 3)
                    {
                        // Step 3 keeps register 1 but moves to device_address + 1 and passes the
                        // replaced command's Data through unchanged.
                        item.I2CAddress = device_address + 1;
                        item.Data = bus_addr;
                    }
                    else
                    {
                        item.Data = pseudoNodeAddress.ToString("X");
                    }
                }

                list.Add(item);
            }
        }
    }
}
