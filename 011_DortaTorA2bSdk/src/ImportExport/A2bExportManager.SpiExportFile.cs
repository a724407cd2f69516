/*
 * Exports A2B command lists in two forms. CreateExportFile writes an XML file with a
 * DORTATOR_A2B_TRANSACTIONS root holding one COMMAND element per entry, with attributes chosen by
 * command type. GenerateA2bSpi reads an XML or CSV file through ROMGenerate and keeps only
 * PHYRQSTEP, EXTINTRMSK and CUSTOM commands. It turns their data words into big-endian byte
 * listings and appends those, then a comment summary, to a text file. getA2bSpiCount reads the
 * input the same way and only counts those three types. The commandMap dictionary is passed by
 * ref, so callers that reuse it let script mode spot data strings already emitted.
 */
namespace DortaTor.A2bSdk.ImportExport
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Xml;
    using DortaTor.A2bSdk.Api;
    using DortaTor.A2bSdk.Utility;
    using static DortaTor.A2bSdk.Utility.ROMGenerate;

    /// <summary>
    /// Implementation of the IExportImportServices interface.
    /// </summary>
    public partial class A2bExportManager : IExportImportServices
    {
        /// <summary>
        /// Creates the export file.
        /// </summary>
        /// <param name="exportFName">Export file name.</param>
        /// <param name="commandList">List of commands.</param>
        /// <param name="productName">A2B product name.</param>
        /// <param name="productVersion">A2B product version.</param>
        /// <param name="exportVersion">Export version.</param>
        /// <param name="a2bSdkEvent">A2b SDK Events.</param>
        /// <returns>true if successful.</returns>
        private bool CreateExportFile(string exportFName, List<ROMInfo.CommandInfo> commandList, string productName, string productVersion, string exportVersion, A2bSdkEvents a2bSdkEvent)
        {
            // Declared outside the try so the finally block can close it if an exception is thrown
            // before the explicit Close.
            XmlTextWriter writer = null;

            int cmdCount = 0;

            try
            {
                // Opening by path creates or truncates the file, so an earlier export with the
                // same name is replaced.
                writer = new XmlTextWriter(exportFName, Encoding.UTF8);

                if (writer == null)
                {
                    MessageBox.Show("Internal error - XmlTextWriter is null", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, a2bSdkEvent);
                    return false;
                }

                // Indentation applies only to the skeleton written through this writer; the final
                // file is produced by doc.Save.
                writer.Formatting = Formatting.Indented;

                // Add the UTF-8 declaration.
                writer.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
                // The root element is left open here; Close ends it, so the file holds an empty
                // root element that the DOM load below can parse.
                writer.WriteStartElement("DORTATOR_A2B_TRANSACTIONS");
                writer.Close();

                // Add more required lines.
                XmlDocument doc = new XmlDocument();
                // The skeleton must already be closed so the file contains a complete document;
                // after this, all content is added through the DOM.
                doc.Load(exportFName);

                XmlElement root = doc.DocumentElement;
                XmlElement commandsElement = doc.CreateElement("COMMANDS");
                root.AppendChild(commandsElement);
                // Count is the full size of commandList, including entries whose type hits the
                // default branch and gets only a type attribute.
                commandsElement.SetAttribute("Count", commandList.Count.ToString());

                foreach (ROMInfo.CommandInfo ci in commandList)
                {
                    XmlElement commandElement = doc.CreateElement("COMMAND");
                    commandsElement.AppendChild(commandElement);
                    // Every entry gets a type attribute, whatever branch the switch takes below.
                    commandElement.SetAttribute("type", ci.Command);

                    // CUSTOM keeps an empty data string; its branch writes no text node anyway.
                    string data = "";
                    if (ci.Command != ADI_A2B_COMMANDS.CUSTOM)
                    {
                        // The bracketed, comma-separated list becomes a space-separated one, e.g.
                        // "[0x01,0x02]" becomes "0x01 0x02" (any spaces already there remain).
                        data = ci.Data.Replace("[", "");
                        data = data.Replace("]", "");
                        data = data.Replace(",", " ");
                    }

                    cmdCount++;

                    // Attribute sets differ by type. EXTINTRMSK gets only text. PHYRQSTEP, GENPROG
                    // and I2CTIMING get the full set plus text. I2CADDR omits the three width
                    // attributes. CUSTOM gets the full set without text. Other types get only
                    // type.
                    switch (ci.Command)
                    {
                        case ADI_A2B_COMMANDS.EXTINTRMSK:
                            commandElement.AppendChild(doc.CreateTextNode(data));
                            break;
                        case ADI_A2B_COMMANDS.PHYRQSTEP:
                        case ADI_A2B_COMMANDS.GENPROG:
                        case ADI_A2B_COMMANDS.I2CTIMING:
                            // The export uses the CMD_TYPE_COMBINED value and width, while
                            // GenerateA2bSpi's comment header uses CMD_TYPE_CUSTOM_ONLY.
                            commandElement.SetAttribute("value", ci.SpiCmd.GetCmdValue(ADI_A2B_SPICMD_TYPE.CMD_TYPE_COMBINED).ToString());
                            commandElement.SetAttribute("width", ci.SpiCmd.GetCmdWidth(ADI_A2B_SPICMD_TYPE.CMD_TYPE_COMBINED).ToString());
                            commandElement.SetAttribute("addr_width", ci.AddressWidth.ToString());
                            commandElement.SetAttribute("data_width", ci.DataWidth.ToString());
                            commandElement.SetAttribute("register_width", ci.ByteLength.ToString());
                            commandElement.SetAttribute("address", ci.Address.ToString());
                            commandElement.SetAttribute("devAddress", ci.I2CAddress.ToString());
                            commandElement.SetAttribute("addrInc", ci.AddressIncrement.ToString());
                            commandElement.SetAttribute("dev", ci.CommInterface);
                            commandElement.AppendChild(doc.CreateTextNode(data));
                            break;
                        case ADI_A2B_COMMANDS.I2CADDR:
                            commandElement.SetAttribute("value", ci.SpiCmd.GetCmdValue(ADI_A2B_SPICMD_TYPE.CMD_TYPE_COMBINED).ToString());
                            commandElement.SetAttribute("width", ci.SpiCmd.GetCmdWidth(ADI_A2B_SPICMD_TYPE.CMD_TYPE_COMBINED).ToString());
                            commandElement.SetAttribute("address", ci.Address.ToString());
                            commandElement.SetAttribute("devAddress", ci.I2CAddress.ToString());
                            commandElement.SetAttribute("addrInc", ci.AddressIncrement.ToString());
                            commandElement.SetAttribute("dev", ci.CommInterface);
                            commandElement.AppendChild(doc.CreateTextNode(data));
                            break;
                        case ADI_A2B_COMMANDS.CUSTOM:
                            commandElement.SetAttribute("value", ci.SpiCmd.GetCmdValue(ADI_A2B_SPICMD_TYPE.CMD_TYPE_COMBINED).ToString());
                            commandElement.SetAttribute("width", ci.SpiCmd.GetCmdWidth(ADI_A2B_SPICMD_TYPE.CMD_TYPE_COMBINED).ToString());
                            commandElement.SetAttribute("addr_width", ci.AddressWidth.ToString());
                            commandElement.SetAttribute("data_width", ci.DataWidth.ToString());
                            commandElement.SetAttribute("register_width", ci.ByteLength.ToString());
                            commandElement.SetAttribute("address", ci.Address.ToString());
                            commandElement.SetAttribute("devAddress", ci.I2CAddress.ToString());
                            commandElement.SetAttribute("addrInc", ci.AddressIncrement.ToString());
                            commandElement.SetAttribute("dev", ci.CommInterface);
                            break;
                        default:
                            break;
                    }

                    // cell_name and param_name are written only when non-empty, so a reader of the
                    // file must treat a missing attribute as empty.
                    if (ci.CellName != null && ci.CellName.Length > 0)
                    {
                        commandElement.SetAttribute("cell_name", ci.CellName.ToString());
                    }

                    if (ci.ParamName != null && ci.ParamName.Length > 0)
                    {
                        commandElement.SetAttribute("param_name", ci.ParamName.ToString());
                    }
                }

                // Saving over the same path replaces the skeleton with the complete document.
                doc.Save(exportFName);
                return true;
            }
            catch (Exception)
            {
                // Any exception gives false with no message. If it came after the skeleton was
                // written, the file is left holding just the empty root.
                return false;
            }
            finally
            {
                // On the normal path the writer was already closed after the skeleton; this covers
                // exceptions thrown before that point.
                if (writer != null)
                {
                    writer.Close();
                }
            }
        }

        /// <summary>
        /// Generates A2B write SPI for import export.
        /// </summary>
        /// <param name="ioFileName">File name.</param>
        /// <param name="configTxtFileName">Config txt file name.</param>
        /// <param name="suffix">Suffix for each SPI write commented.</param>
        /// <param name="formatType">Format type uint 0..5.</param>
        /// <param name="addComments">Comments for export.</param>
        /// <param name="scriptMode">Script Mode.</param>
        /// <param name="commandMap">Comments for each line.</param>
        /// <param name="a2bSdkEvent">A2B sdk events.</param>
        /// <returns>0 on success.</returns>
        private static uint GenerateA2bSpi(string ioFileName, string configTxtFileName, string suffix, uint formatType, bool addComments, bool scriptMode, ref Dictionary<string, string> commandMap, A2bSdkEvents a2bSdkEvent)
        {
            // If the extension matches neither constant, no reader runs and validInfile stays
            // true. The loop then walks the Filvals of a ROMGenerate that has read nothing.
            bool validInfile = true;
            bool addAllComments = true;

            FileInfo ioFile = new FileInfo(ioFileName);
            // Upper-casing makes the file side case-insensitive; the comparison against each
            // constant is exact.
            string extension = ioFile.Extension.ToUpper();

            ROMGenerate sblGenerate = new ROMGenerate();

            if (extension == DORTATOR_A2B_ROMGEN_XML_FILE_EXTENSION)
            {
                // formatType is forwarded to the reader; the empty string and false are fixed
                // arguments.
                validInfile = sblGenerate.ReadXmlFile(ioFileName, (uint)formatType, ref addAllComments, a2bSdkEvent, "", false);
            }
            else if (extension == DORTATOR_A2B_ROMGEN_CSV_FILE_EXTENSION)
            {
                validInfile = sblGenerate.ReadCsvFile(ioFileName, (uint)formatType, a2bSdkEvent);
            }

            // Read CSV file with commints and reformat to A2B SPI writes.
            string configComment = "";
            string configSpi = "";
            uint spiCount = 0;
            string outBuffer = "";

            if (validInfile)
            {
                // Commands of any type other than the three below are skipped entirely and add
                // nothing to spiCount or the output.
                foreach (ROMInfo info in sblGenerate.Filvals)
                {
                    foreach (ROMInfo.CommandInfo ci in info.Commands)
                    {
                        if (ci.Command == ADI_A2B_COMMANDS.PHYRQSTEP ||
                            ci.Command == ADI_A2B_COMMANDS.EXTINTRMSK ||
                            ci.Command == ADI_A2B_COMMANDS.CUSTOM)
                        {
                            if (ci.Command == ADI_A2B_COMMANDS.EXTINTRMSK)
                            {
                                // We want the original 4 byte register value.
                                ci.ByteLength = 4;
                                // Forcing ByteLength 4 and AddressWidth 0 makes the buffer
                                // DataWidth*4 bytes and the word loop run 4 times. It changes the
                                // command object held by this local ROMGenerate.
                                ci.AddressWidth = 0;
                            }

                            string[] datas = new string[0];
                            // Data is expected as space-separated hex tokens; repeated spaces
                            // yield no empty tokens.
                            datas = ci.Data.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                            int addressWidth = ci.AddressWidth;
                            uint address = ci.Address;

                            // One slot per data byte: DataWidth bytes for each of (ByteLength -
                            // AddressWidth) words. E.g. DataWidth 1, ByteLength 3, AddressWidth 1
                            // gives 2 bytes.
                            byte[] buffer = new byte[ci.DataWidth * (ci.ByteLength - ci.AddressWidth)];

                            // With addComments each header starts with "# Transaction <command>,
                            // <label>, <suffix>"; without it only the bare label is written.
                            if (addComments)
                            {
                                if (ci.Command == ADI_A2B_COMMANDS.PHYRQSTEP)
                                {
                                    configComment += "# Transaction " + ci.Command + ", PHY_EN, " + suffix;
                                }
                                else if (ci.Command == ADI_A2B_COMMANDS.EXTINTRMSK)
                                {
                                    configComment += "# Transaction " + ci.Command + ", CFG_CRC_CHK, " + suffix;
                                }
                                else if (ci.Command == ADI_A2B_COMMANDS.CUSTOM)
                                {
                                    configComment += "# Transaction " + ci.Command + ", PLL_UNLOCK, " + suffix;
                                }
                                else
                                {
                                    configComment += "# Transaction " + ci.Command + ", " + suffix;
                                }
                            }
                            else
                            {
                                if (ci.Command == ADI_A2B_COMMANDS.PHYRQSTEP)
                                {
                                    configComment += "PHY_EN";
                                }
                                else if (ci.Command == ADI_A2B_COMMANDS.EXTINTRMSK)
                                {
                                    configComment += "CFG_CRC_CHK]";
                                }
                                else if (ci.Command == ADI_A2B_COMMANDS.CUSTOM)
                                {
                                    configComment += "PLL_UNLOCK";
                                }
                                else
                                {
                                    configComment += "Unknown";
                                }
                            }

                            // Header fields are written with "x2": width and value
                            // (CMD_TYPE_CUSTOM_ONLY), address width, address, data width and word
                            // count. x2 pads to at least two hex digits, so 0x1A prints "1a" and
                            // 0x1234 prints "1234". addressWidth was captured after the EXTINTRMSK
                            // override, so it prints 00 for that command.
                            configComment += ", Width:" + ci.SpiCmd.GetCmdWidth(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY).ToString("x2") + ", 0x";
                            configComment += ci.SpiCmd.GetCmdValue(ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY).ToString("x2") + ", 0x";
                            configComment += addressWidth.ToString("x2") + ", 0x";
                            configComment += address.ToString("x2") + ", 0x";
                            configComment += ci.DataWidth.ToString("x2") + ", 0x";
                            configComment += (ci.ByteLength - ci.AddressWidth).ToString("x2") + ", Data In:";

                            // The header numbers SPIs from 0 because spiCount is read before the
                            // increment, while commandMap stores the value after it, starting at
                            // 1.
                            string suffix2 = "*** SPI #" + spiCount.ToString() + " () assert, send header bytes.";
                            configComment += suffix2 + Environment.NewLine;

                            configComment += "# SPI addressWidth, 0x" + ci.AddressIncrement.ToString("x2") + Environment.NewLine;

                            spiCount++;

                            bool processCommand = true;
                            // In script mode, a data string already in commandMap adds a
                            // back-reference line to outBuffer and skips the byte listing.
                            // spiCount has already been incremented either way.
                            if (scriptMode)
                            {
                                string value = "";
                                try
                                {
                                    // On a miss TryGetValue sets value to null. A null key throws,
                                    // the catch swallows it, and value is then null or "", so the
                                    // check below treats it as a miss.
                                    commandMap.TryGetValue(ci.Data, out value);
                                }
                                catch
                                {
                                    // Nothing.
                                }

                                if (value != null && value != "")
                                {
                                    // The stored SPI number is used for both numbers in the line.
                                    outBuffer = String.Concat(outBuffer, "Transaction ", ci.Command, ", SPI #", value, " was transaction #", value, Environment.NewLine);
                                    processCommand = false;
                                }
                            }

                            if (processCommand)
                            {
                                // The entry is set or overwritten for every processed command, in
                                // script mode or not, keyed by the raw Data string. Because the
                                // dictionary is passed by ref, entries carry over to later calls
                                // that pass the same dictionary.
                                commandMap[ci.Data] = spiCount.ToString();

                                // configSpi only ever holds this marker, or stays empty when
                                // nothing is processed; it is what gets appended after the
                                // summary.
                                configSpi = "# Data In:";

                                // Tokens past the end of datas become "0x00" through the caught
                                // index exception. E.g. 2 tokens and 4 words give zero for the
                                // last two words.
                                for (int i = 0; i < (ci.ByteLength - ci.AddressWidth); i++)
                                {
                                    uint value32;
                                    string value;

                                    try
                                    {
                                        value = datas[i];
                                    }
                                    catch
                                    {
                                        value = "0x00";
                                    }

                                    try
                                    {
                                        // Base-16 Convert accepts an optional "0x" prefix. A
                                        // malformed token or one too large for the width (e.g.
                                        // "0x1FF" with width 1) becomes 0, and so does any width
                                        // outside 1 to 4.
                                        if (ci.DataWidth == 1)
                                        {
                                            value32 = Convert.ToByte(value, 16);
                                        }
                                        else if (ci.DataWidth == 2)
                                        {
                                            value32 = Convert.ToUInt16(value, 16);
                                        }
                                        else if (ci.DataWidth == 3)
                                        {
                                            value32 = Convert.ToUInt32(value, 16);
                                        }
                                        else if (ci.DataWidth == 4)
                                        {
                                            value32 = Convert.ToUInt32(value, 16);
                                        }
                                        else
                                        {
                                            value32 = 0;
                                        }
                                    }
                                    catch
                                    {
                                        value32 = 0;
                                    }

                                    // Writes each word big-endian: j = 0 puts the low byte in the
                                    // last slot. E.g. DataWidth 2 and 0x1234 at i = 0 give
                                    // buffer[0] = 0x12, buffer[1] = 0x34. For width 3 only the low
                                    // 24 bits are kept.
                                    for (int j = 0; j < ci.DataWidth; j++)
                                    {
                                        buffer[(i * ci.DataWidth) + (ci.DataWidth - j - 1)] = (byte)(value32 & 0xff);
                                        value32 >>= 8;
                                    }
                                }

                                // For EXTINTRMSK with fewer than 4 tokens, the indices here treat
                                // each token as one byte. Trace with DataWidth 1 and "0x12 0x34":
                                // [12,34,00,00] becomes [12,34,12,34] after the shift, then
                                // [00,00,12,34] after zeroing, then [34,12,00,00] after the
                                // reverse.
                                if (ci.Command == ADI_A2B_COMMANDS.EXTINTRMSK && datas.Length < 4)
                                {
                                    int adjustment = 4 - datas.Length;
                                    for (int i = 0; i < datas.Length; i++)
                                    {
                                        // The copy runs from the last token down to the first, so
                                        // no source byte is overwritten before it is read.
                                        buffer[datas.Length + adjustment - i - 1] = buffer[datas.Length - i - 1];
                                    }

                                    for (int i = 0; i < adjustment; i++)
                                    {
                                        buffer[i] = 0;
                                    }

                                    Array.Reverse(buffer);
                                }

                                uint byteCount = 0;
                                // Each byte is "0x" plus two hex digits followed by
                                // HEX_CPP_COMMA_START, and the last is followed by HEX_END. A
                                // newline follows every tenth byte, including after the final byte
                                // when the total is a multiple of ten.
                                string configSpiWithCommas = DORTATOR_A2B_ROMGEN_HEX_CPP_START;
                                string outputEachByte = "";

                                // Output each value, 10 per line.
                                int bufferLength = ci.DataWidth * (ci.ByteLength - ci.AddressWidth);
                                for (int i = 0; i < bufferLength; i++)
                                {
                                    if (i == bufferLength - 1)
                                    {
                                        configSpiWithCommas += "0x" + buffer[i].ToString("x2") + DORTATOR_A2B_ROMGEN_HEX_END;
                                    }
                                    else
                                    {
                                        configSpiWithCommas += "0x" + buffer[i].ToString("x2") + DORTATOR_A2B_ROMGEN_HEX_CPP_COMMA_START;
                                    }

                                    byteCount++;

                                    if (byteCount % 10 == 0)
                                    {
                                        configSpiWithCommas += Environment.NewLine;
                                    }
                                }

                                configSpiWithCommas += Environment.NewLine + Environment.NewLine;

                                // Both numbers here are byteCount, the bytes in this listing, not
                                // spiCount; e.g. 4 bytes give "SPI #4 was SPI #4".
                                outputEachByte = "# Transaction " + ci.Command + ", SPI #" + byteCount.ToString() + " was SPI #" + byteCount.ToString();
                                outputEachByte += configSpiWithCommas;

                                // Each listing is appended as soon as it is built, so it comes
                                // before the summary written at the end. Appending keeps whatever
                                // the file already holds.
                                File.AppendAllText(configTxtFileName, outputEachByte);
                            }
                        }

                        if (!validInfile)
                        {
                            break;
                        }
                    }

                    if (!validInfile)
                    {
                        break;
                    }
                }

                if (scriptMode)
                {
                    // Script-mode back-references follow all per-command header comments.
                    configComment += Environment.NewLine + outBuffer + Environment.NewLine;
                }

                // Count is spiCount, which includes commands skipped as duplicates in script mode.
                string writeMsg = String.Concat(
                                    configComment,
                                    "# Target " + suffix,
                                    " SPI Base Commands:",
                                    " Count:",
                                    spiCount.ToString(),
                                    DORTATOR_A2B_ROMGEN_FILTER1);

                string filter = DORTATOR_A2B_ROMGEN_FILTER;
                char[] filterChars = filter.ToCharArray();
                // TrimEnd strips any trailing characters found in the FILTER constant, not that
                // string as a whole.
                configSpi = configSpi.TrimEnd(filterChars);

                writeMsg += configSpi;
                writeMsg += DORTATOR_A2B_ROMGEN_HEX_END;

                // The summary lands after every per-command listing this call appended.
                File.AppendAllText(configTxtFileName, writeMsg);
            }

            // Returns the number of selected commands, duplicates included. It is 0 when reading
            // fails or no PHYRQSTEP, EXTINTRMSK or CUSTOM command is present.
            return spiCount;
        }

        /// <summary>
        /// Gets the number of SPI writes performed.
        /// </summary>
        /// <param name="ioFileName">Input file name.</param>
        /// <param name="suffix">Suffix on output.</param>
        /// <param name="formatType">Format type uint 0..5.</param>
        /// <param name="a2bSdkEvent">A2B sdk events.</param>
        /// <returns>SPI write count.</returns>
        private static uint getA2bSpiCount(string ioFileName, string suffix, uint formatType, A2bSdkEvents a2bSdkEvent)
        {
            // Uses the same reader calls and the same three-type filter as GenerateA2bSpi, but
            // writes nothing, so it gives the count of SPI writes without producing output.
            bool validInfile = true;
            uint cmdCount = 0;
            bool addAllComments = true;

            FileInfo ioFile = new FileInfo(ioFileName);
            string extension = ioFile.Extension.ToUpper();

            ROMGenerate sblGenerate = new ROMGenerate();

            // With an unrecognised extension, no reader runs and the count comes from an unread
            // ROMGenerate.
            if (extension == DORTATOR_A2B_ROMGEN_XML_FILE_EXTENSION)
            {
                validInfile = sblGenerate.ReadXmlFile(ioFileName, (uint)formatType, ref addAllComments, a2bSdkEvent, "", false);
            }
            else if (extension == DORTATOR_A2B_ROMGEN_CSV_FILE_EXTENSION)
            {
                validInfile = sblGenerate.ReadCsvFile(ioFileName, (uint)formatType, a2bSdkEvent);
            }

            if (validInfile)
            {
                foreach (ROMInfo info in sblGenerate.Filvals)
                {
                    foreach (ROMInfo.CommandInfo ci in info.Commands)
                    {
                        if (ci.Command == ADI_A2B_COMMANDS.PHYRQSTEP ||
                            ci.Command == ADI_A2B_COMMANDS.EXTINTRMSK ||
                            ci.Command == ADI_A2B_COMMANDS.CUSTOM)
                        {
                            cmdCount++;
                        }
                    }
                }
            }

            // 0 when the reader reports failure or no matching command exists.
            return cmdCount;
        }
    }
}
