/*
 * Turns the entries of commandInfo.Commands into a C header of I2C register commands and writes it
 * to the .h path named by the export policy. One pass over the commands fills several text buffers
 * side by side: the psI2cRegList entries, a byte array for each command's data, #define aliases
 * for repeated data, and a command count. Commands are grouped by cell. A per-cell name plus a
 * running offset, tracked in cellParamList through GetLengthOfParameterCommandSequence and
 * WritePadding, gives each data array its own name. After the loop the fixed banner, union
 * declaration, arrays, aliases and list are joined in a set order and written in a single call.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Utility;
using static DortaTor.A2bSdk.Utility.ROMGenerate;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class A2bExportManager : IExportImportServices
    {
        /// <summary>
        /// Returns false without writing when the file name does not end in ".h" or when
        /// File.WriteAllText throws; otherwise returns true once the whole header text has been
        /// written.
        /// </summary>
        private bool ExportCSlistROMtoHfile(A2bSystemExportPolicy myPolicy )
        {
            // Policy values are read once: the target path, the revision text for the banner, and
            // whether identical data blocks share one array through #define aliases.
            string szFilename = myPolicy.sI2CList_H_file;
            string thisI2CListVersion = myPolicy.sI2ClistVersionNumber;
            bool fExportCSlist = true;
            bool fOptimizeMemory = myPolicy.bI2COptimizeForMem;

            // sI2cList gathers the psI2cRegList entry text, I2Clist_command_count counts entries
            // other than delays, and lastCellName detects when the cell changes between
            // consecutive commands.
            string sI2cList = "";
            uint I2Clist_command_count = 0;
            string lastCellName = "";
            string lastParamName = "";
            string szParamArray = "";
            // Running offset of the next command within the current cell's parameter sequence; it
            // becomes part of each array name and is passed to WritePadding.
            uint I2Ccommand_total_byte_size = 0;
            string szParameterArrays = "";
            // Holds one ArrayCheckParam per parameter name, created with count 0 the first time
            // the length lookup for that name returns 0.
            ArrayList cellParamList = new ArrayList();

            // Get product and driver version
            DortaTor.A2bSdk.Utility.VersionInfo.GetProductVersion(A2bStackProductName.PRODUCT_NAME);
            // The driver version and year go into the banner, and the $Date line uses the clock at
            // export time, so the output text differs between runs.
            string strDriverVersion = VersionInfo.GetSSPlusFileVersion();
            string Year = DateTime.Now.Year.ToString();

            // The check is case-sensitive, so a path ending in ".H" is rejected too.
            if (szFilename.EndsWith(".h") == false)
            {          
                // No Log event needed here
                return false;
            }

            // The banner opens the include guard and an extern "C" block; both are closed by text
            // appended to sI2cList after the loop, so sI2cList has to stay last in the joined
            // output.
            string szCopyright = "/**\r\n";
            szCopyright += " *********************************************************************************\r\n";
            szCopyright += "\r\n";
            szCopyright += " Copyright (C) " + Year + " DortaTor Inc. All Rights Reserved.\r\n";
            szCopyright += "\r\n";
            szCopyright += " This software is proprietary and confidential to DortaTor, Inc. and\r\n";
            szCopyright += " its licensors.\r\n";
            szCopyright += "\r\n";
            szCopyright += " *********************************************************************************\r\n";
            szCopyright += "\r\n";
            szCopyright += " $File:   $\r\n";
            szCopyright += " $Date: " + DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString() + "\r\n";
            szCopyright += " $Revision: " + thisI2CListVersion + "\r\n";
            szCopyright += " $Product Version: " + VersionInfo.SdkVersion + "\r\n";
            szCopyright += " $Driver Version: " + strDriverVersion + "\r\n";
            szCopyright += "\r\n";
            szCopyright += "**/\r\n";
            szCopyright += "#ifndef _A2B_I2C_LIST_H_\r\n";
            szCopyright += "#define _A2B_I2C_LIST_H_\r\n\r\n";
            szCopyright += "#ifdef __cplusplus\r\n";
            szCopyright += "extern \"C\" {\r\n";
            szCopyright += "#endif\r\n\r\n";
            
            // Add A2B ROM Array information
            Dictionary<string, string> parametersRef = new Dictionary<string, string>();
            string sParameterReferenceList = "";
            // Set for a cell at one of the four TDM addresses and never cleared inside the loop,
            // so after that every empty-name fallback uses tdmNodeName.
            bool isTDMhw = false;
            string tdmNodeName = "";

            // Elements are changed in place while exporting: I2CAddress for C24A16D16 commands,
            // ByteLength when it is 0, and Data, which has its spaces removed.
            foreach (ROMInfo.CommandInfo ldi in commandInfo.Commands)
            {
                // Only these four command strings produce entries; any other command gets no entry
                // but still reaches the WritePadding call at the end of the loop body.
                if (ldi.Command == "A2B_I2C_TxCmdD16A16" ||
                   ldi.Command == "A2B_I2C_DELAY" ||
                   ldi.Command == "A2B_I2C_TxCmdD24A16" ||
                   ldi.Command == "A2B_I2C_TxCmdC24A16D16")
                {
                    if (fExportCSlist)
                    {
                        // Runs once per run of consecutive commands with the same CellName, so a
                        // cell name that comes back after another cell is handled as a new cell.
                        if (lastCellName != ldi.CellName)
                        {
                            lastParamName = "";
                            try
                            {
                                // Deletes every '_' or '!' that follows an '_' and every one that
                                // precedes an '_'. So "Slave__Node1" becomes "SlaveNode1" and
                                // "A_!B" becomes "A_B", while a single '_' between letters stays.
                                // If Regex.Replace throws (for example on a null CellName), the
                                // catch leaves the name empty.
                                lastParamName = Regex.Replace(ldi.CellName,
                                               @"((?<=_)[_!])|((?<=_)[_!])(?=_)|[_!](?=_)", "",
                                               RegexOptions.Compiled);
                            }
                            catch (Exception)
                            {
                                lastParamName = "";
                            }

                            if (ldi.CellName != "")
                            {
                                // The four addresses marked TDM HW; a non-empty cell at one of
                                // them sets tdmNodeName from that cell's stripped name.
                                if (ldi.I2CAddress == 0x69 || // TDM HW
                                   ldi.I2CAddress == 0x6B ||	// TDM HW
                                   ldi.I2CAddress == 0x6D ||	// TDM HW
                                   ldi.I2CAddress == 0x6F)		// TDM HW
                                {
                                    isTDMhw = true;
                                    tdmNodeName = Regex.Replace(ldi.CellName,
                                               @"((?<=_)[_!])|((?<=_)[_!])(?=_)|[_!](?=_)", "",
                                               RegexOptions.Compiled);
                                }
                            }

                            // An empty name means the cell name was empty or the regex threw. The
                            // name then falls back to the previous cell's stripped name, or to
                            // tdmNodeName once a TDM cell has been seen, and the commands continue
                            // that name's offsets.
                            if (lastParamName == "")
                            {
                                if (!isTDMhw)
                                {
                                    // strip '_' "predecessor" chars from cell names to form optimized param name
                                    lastParamName = Regex.Replace(lastCellName,
                                        @"((?<=_)[_!])|((?<=_)[_!])(?=_)|[_!](?=_)", "",
                                        RegexOptions.Compiled);
                                }
                                else
                                {
                                    lastParamName = tdmNodeName;
                                }
                            }

                            // Starts the offset at the length returned for this name; a result of
                            // 0 is taken as a name not yet listed, which gets a new entry with
                            // count 0.
                            I2Ccommand_total_byte_size = GetLengthOfParameterCommandSequence(lastParamName, cellParamList);

                            if (I2Ccommand_total_byte_size == 0) // new ControlParameter? add it to cellParamList 
                            {
                                ArrayCheckParam cellParam = new ArrayCheckParam(lastParamName, 0);
                                cellParamList.Add(cellParam);
                            }
                            lastCellName = ldi.CellName;
                            // The node comment is written once per cell, before that cell's first
                            // entry.
                            sI2cList += "\t// Node: " + ldi.CellName + "\n";
                        }
                    }
                    else if (!OnlyRequestedCells(ldi))
                    {
                        continue;
                    }
                    
                    if (ldi.Command == "A2B_I2C_DELAY")
                    {
                        sI2cList += "\n\n\t// I2C_SetReloadDelay\n";
                    }

                    // C24A16D16 commands are always written with I2C address 0, and the value is
                    // overwritten on the command object itself.
                    if (ldi.Command == "A2B_I2C_TxCmdC24A16D16")
                        ldi.I2CAddress = 0;

                    sI2cList += "\t}," + string.Format("{0}", ldi.I2CAddress) + ",";

                    if (ldi.Command == "A2B_I2C_TxCmdD16A16" || ldi.Command == "A2B_I2C_DELAY")
                    {
                        sI2cList += "I2C_CMDTYPE_D16A16,";
                    } 
                    else if (ldi.Command == "A2B_I2C_TxCmdD24A16")
                    {
                        sI2cList += "I2C_CMDTYPE_D24A16,";
                    }
                    else if (ldi.Command == "A2B_I2C_TxCmdC24A16D16")
                    {
                        // When no byte length was supplied, it is derived from Data: spaces are
                        // removed, the hex text is cut into two-character groups, and AddressWidth
                        // is added. For Data "01 02 03" and AddressWidth 2 there are three groups,
                        // so ByteLength is 5. An odd trailing character counts as a group of its
                        // own.
                        if (ldi.ByteLength == 0)
                        {
                            string[] sBytes = new string[0];

                            ldi.Data = ldi.Data.Replace(" ", "");
                            sBytes = Regex.Replace(ldi.Data, @".{2}", "$0 ", RegexOptions.Compiled).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                            ldi.ByteLength = sBytes.Length + ldi.AddressWidth;
                        }
                        sI2cList += "I2C_CMDTYPE_C24A16D16,";
                    }
                    else
                    {
                        sI2cList += "unknown_command" + ",";
                    }

                    if (fExportCSlist)
                    {
                        // Field order for each entry: combined SPI command width and value,
                        // address width, register address, data width, then the number of data
                        // units, which is ByteLength minus AddressWidth (5 − 2 = 3 in the example
                        // above).
                        sI2cList += " " + string.Format("{0}", ldi.SpiCmd.GetCmdWidth(ADI_A2B_SPICMD_TYPE.CMD_TYPE_COMBINED)) + ",";
                        sI2cList += " " + string.Format("{0}", ldi.SpiCmd.GetCmdValue(ADI_A2B_SPICMD_TYPE.CMD_TYPE_COMBINED)) + ",";
                        sI2cList += " " + string.Format("{0}", ldi.AddressWidth) + ",";
                        sI2cList += " " + string.Format("{0}", ldi.Address) + ",";
                        sI2cList += " " + string.Format("{0}", ldi.DataWidth) + ",";
                        sI2cList += " " + string.Format("{0}", ldi.ByteLength - ldi.AddressWidth) + ",";

                        bool fSave_Data = true;
                        string Register = ldi.ParamName.Replace("AD24FW_CERTIFIED_", "");

                        // The register text is cut into two-character pieces, split again at
                        // spaces, dots and dashes, and its first two pieces are joined. For
                        // "AD2428.REG" the pieces are "AD", "24", "28", "R", "EG", so strRegister
                        // is "AD24".
                        string[] RegSplit = Regex.Replace(Register, @".{2}", "$0 ", RegexOptions.Compiled)
                            .Split(new char[] { ' ', '.', '-' }, StringSplitOptions.RemoveEmptyEntries);

                        // Stays empty when the register text gives no pieces, as with an empty
                        // parameter name.
                        string strRegister = "";
                        if (RegSplit.Length != 0)
                        {
                            if (RegSplit[0] == "AD242xx")
                            {
                                Register = Register.Remove(0, 7);
                                strRegister = Register.Replace("$0 ", String.Empty);
                            }
                            else
                            {
                                strRegister = RegSplit[0] + (RegSplit.Length > 1 ? RegSplit[1] : "");
                            }
                        }

                        // The array name joins Constants.I2C_ARRAY_TOKEN, the cell's parameter
                        // name, the register piece and the current offset, separated by
                        // Constants.UNDERSCORE. The offset keeps names distinct when one cell
                        // writes the same register twice.
                        var parameterCommandName = string.Concat(Constants.I2C_ARRAY_TOKEN, lastParamName,
                            Constants.UNDERSCORE, strRegister, Constants.UNDERSCORE, I2Ccommand_total_byte_size);
                        sI2cList += "{" + parameterCommandName + ", 1}";

                        sI2cList += ldi.CommInterface == "" ? "//," : ldi.CommInterface + ",";

                        // The offset advances by one per command, not by bytes, so the next
                        // command of the same cell gets the next number.
                        ++I2Ccommand_total_byte_size; // point to next command offset within array

                        // With memory optimisation, a Data text already seen under another name
                        // becomes a #define alias to that first array, and no new array is
                        // emitted. Matching is on the exact text, so the same bytes with different
                        // spacing count as different data.
                        if (fOptimizeMemory)
                        {
                            // Add to param ref list
                            string val = "";
                            try
                            {
                                // TryGetValue sets val to null when the key is missing. A null
                                // Data key makes it throw, and val then keeps "". Both cases fall
                                // through to saving the data.
                                parametersRef.TryGetValue(ldi.Data, out val);
                            }
                            catch (Exception)
                            {

                            }

                            if (val != null && val != "")
                            {
                                sParameterReferenceList += "#define " + parameterCommandName + " " + val + " //Duplicate of " + val + "\r\n";
                                fSave_Data = false;
                            }
                        }

                        if (fSave_Data)
                        {
                            // The name is recorded under Data before its spaces are removed below,
                            // so the key is the text as it was when this step was reached.
                            parametersRef[ldi.Data] = parameterCommandName;


                            string[] sBuffers = new string[0];

                            ldi.Data = ldi.Data.Replace(" ", "");
                            // Data becomes a list of two-hex-digit tokens, one per data unit.
                            // data2Write holds ByteLength − AddressWidth units of DataWidth bytes
                            // each.
                            sBuffers = Regex.Replace(ldi.Data, @".{2}", "$0 ", RegexOptions.Compiled).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                            byte[] data2Write = new byte[ldi.DataWidth * (ldi.ByteLength - ldi.AddressWidth)];
                            // Add data bytes based on data width
                            for (int k = 0; k < ldi.ByteLength - ldi.AddressWidth; k++)
                            {
                                uint val1 = 0;
                                string dataByte;
                                try
                                {
                                    // Reading past the last token throws and yields "0", so short
                                    // Data is padded with zero units; tokens beyond the unit count
                                    // are ignored.
                                    dataByte = sBuffers[k];
                                }
                                catch (Exception)
                                {
                                    dataByte = "0";
                                }

                                try
                                {
                                    // Each token has two hex digits, so the parsed value never
                                    // exceeds 0xFF whatever the width. Unparseable text gives 0,
                                    // and a width outside 1–4 also leaves 0.
                                    if (ldi.DataWidth == 1)
                                    {
                                        val1 = Convert.ToByte(dataByte, 16);
                                    }
                                    else if (ldi.DataWidth == 2)
                                    {
                                        val1 = Convert.ToUInt16(dataByte, 16);
                                    }
                                    else if (ldi.DataWidth == 3)
                                    {
                                        val1 = Convert.ToUInt32(dataByte, 16);
                                    }
                                    else if (ldi.DataWidth == 4)
                                    {
                                        val1 = Convert.ToUInt32(dataByte, 16);
                                    }
                                }
                                catch (Exception)
                                {
                                    val1 = 0;
                                }

                                // Stores each value high byte first: for DataWidth 2 and token
                                // "1F", index k*2+1 gets 0x1F and index k*2 gets 0x00.
                                for (int j = 0; j < ldi.DataWidth; j++)
                                {
                                    data2Write[(k * ldi.DataWidth) + ((ldi.DataWidth - j) - 1)] = ((byte)(val1 & 0x00ff));
                                    val1 >>= 8;
                                }

                            }

                            // Writes the bytes as decimal numbers separated by commas, with a line
                            // break after every tenth value. cnt ends equal to iDatalength, the
                            // byte count placed in the array's header.
                            uint cnt = 0;
                            szParamArray = "{ ";
                            int iDatalength = (ldi.DataWidth * (ldi.ByteLength - ldi.AddressWidth));
                            for (int j = 0; j < iDatalength; j++)
                            {
                                if (j == iDatalength - 1)
                                {
                                    szParamArray += " " + string.Format("{0}", data2Write[j]) + " \r\n";
                                }
                                else
                                {
                                    szParamArray += " " + string.Format("{0}", data2Write[j]) + ",";
                                }
                                ++cnt;

                                if (cnt % 10 == 0) 
                                {
                                    szParamArray += "\r\n";
                                }
                            }
                            szParamArray += "};\r\n\r\n";

                            // Emits the A2B_PARAM_COMMAND_ARRAY declaration carrying the byte
                            // count, followed by the brace list built above.
                            szParameterArrays += "const A2B_PARAM_COMMAND_ARRAY " + parameterCommandName + " = { " + cnt + ", 1 };" + "\r\n";
                            szParameterArrays += szParamArray;
                        }
                    }
                    else
                    {
                        sI2cList += " " + string.Format("{0}", ldi.Address) + ",";
                        int returnValue = Convert.ToInt32(ldi.Data, 16);
                        sI2cList += " " + string.Format("{0}", returnValue) + ",";
                    }

                    // Delays still get a list entry but are not counted in I2Ccmd_count.
                    if (ldi.Command == "A2B_I2C_DELAY")
                    {
                        sI2cList += "";
                    }
                    else
                        I2Clist_command_count++;

                    // Every entry ends with two zero fields and, as a string pointer, the
                    // parameter name without the "AD24FW_CERTIFIED_" prefix.
                    sI2cList += "0x00, 0x00, (void *)\"" + ldi.ParamName.Replace("AD24FW_CERTIFIED_", "");
                    
                    sI2cList += "\", },\n";
                }
                if (fExportCSlist)
                {
                    // Runs after every element of commandInfo.Commands, including elements the
                    // command filter skipped, with the current name, offset and cellParamList.
                    WritePadding(lastParamName, I2Ccommand_total_byte_size, cellParamList);
                }
            }

            // postamble for RALDAREN_A2B_REG_CMDLIST
            string sRALDAREN_A2B_REG_CMDLIST_HEADER = "";
            // This macro and union text is fixed and does not depend on the commands that were
            // read.
            sRALDAREN_A2B_REG_CMDLIST_HEADER += "#define _A2B_ADDR_WIDTH(cmd)    (((cmd) & BITM_A2B_ADDR_WIDTH) >> BITP_A2B_ADDR_WIDTH)\n"; // 20:19
            sRALDAREN_A2B_REG_CMDLIST_HEADER += "#define _A2B_DATA_WIDTH(cmd)    (((cmd) & BITM_A2B_DATA_WIDTH) >> BITP_A2B_DATA_WIDTH)\n\n";  // 18:17
            sRALDAREN_A2B_REG_CMDLIST_HEADER += "#define RALDAREN_A2B_REG_ADDR_SIZE       1u\n";// 1u is minimum
            sRALDAREN_A2B_REG_CMDLIST_HEADER += "#define RALDAREN_A2B_REG_DATA_SIZE       1u\n"; // 1u is minimum
            sRALDAREN_A2B_REG_CMDLIST_HEADER += "#define RALDAREN_A2B_REG_DATA8_SIZE      1u\n\n"; // 1u is minimum
            sRALDAREN_A2B_REG_CMDLIST_HEADER += "static const union _RALDAREN_A2B_REG_CMDLIST\n";
            sRALDAREN_A2B_REG_CMDLIST_HEADER += "{\n";
            sRALDAREN_A2B_REG_CMDLIST_HEADER += "\tstruct A2BlistCmdDelay\n";
            sRALDAREN_A2B_REG_CMDLIST_HEADER += "\t{\n";
            sRALDAREN_A2B_REG_CMDLIST_HEADER += "\t\tuint32_t CMD:1;\n";
            sRALDAREN_A2B_REG_CMDLIST_HEADER += "\t\tuint32_t PAD:18;\n";
            sRALDAREN_A2B_REG_CMDLIST_HEADER += "\t\tuint32_t DELAY_MILLIS:13;\n";
            sRALDAREN_A2B_REG_CMDLIST_HEADER += "\t} DELAY;\n\n";
            sRALDAREN_A2B_REG_CMDLIST_HEADER += "\tstruct A2BlistCmdIo\n";
            sRALDAREN_A2B_REG_CMDLIST_HEADER += "\t{\n";
            sRALDAREN_A2B_REG_CMDLIST_HEADER += "\t\tuint32_t CMD:1; /*22:22*/\n";
            sRALDAREN_A2B_REG_CMDLIST_HEADER += "\t\tuint32_t ADDR_WIDTH:2; /*20:19*/\n" ;  
            sRALDAREN_A2B_REG_CMDLIST_HEADER += "\t\tuint32_t DATA_WIDTH:2; /*18:17*/\n"; 
            sRALDAREN_A2B_REG_CMDLIST_HEADER += "\t\tuint32_t NUM_BYTES:8; /*16:9*/\n";
            sRALDAREN_A2B_REG_CMDLIST_HEADER += "\t\tuint32_t PAD:8; /*8:1*/\n";
            sRALDAREN_A2B_REG_CMDLIST_HEADER += "\t} IO;\n\n";
            sRALDAREN_A2B_REG_CMDLIST_HEADER += "\tuint8_t	 _ALIGNMENT_BYTES[1];\n";//sizeof(uint8_t)=1
            sRALDAREN_A2B_REG_CMDLIST_HEADER += "} RALDAREN_A2B_REG_CMDLIST = { { 0u } };\n\n";

            string datalist; 
            datalist = "";

            datalist += "#define A2B_REVID __COMBINE2( A2B_REVID_ , A2B_CHIPREV )\n";
            datalist += "extern const struct RALDAREN_I2C_CMD" + " " + "psI2cRegList[];\n";
            datalist += "extern const int I2Ccmd_count;\n";
            datalist += "__INIT_ARRAY( psI2cRegList_init ) = psI2cRegList;\n";
            datalist += "__INIT_ARRAY( I2Ccmd_count_init ) = I2Ccmd_count;\n\n";   
            datalist += "//<psI2cRegList & I2Ccmd_count defined at the file scope at the bottom>//\n\n";
            // The count comes from the loop, so this text can only be built after it.
            datalist += "const int I2Ccmd_count = " + I2Clist_command_count + ";\n\n";

            // Drops the comma and newline after the last entry's closing brace before the array,
            // the extern "C" block and the include guard are closed.
            sI2cList = sI2cList.TrimEnd(", \n".ToCharArray());
            sI2cList += "\t}\n};\n";
            sI2cList += "#ifdef __cplusplus\n}\n#endif\n\n#endif\n";

            string datamore = "const struct RALDAREN_I2C_CMD psI2cRegList[I2C_REG_COUNT] =\n{\n\t{\n";

            // Assembly order: banner, union declaration, count and extern declarations, parameter
            // arrays, then the aliases when optimising (they name arrays defined above them), then
            // the psI2cRegList opening and its entries, which end with the closing guards.
            szCopyright += sRALDAREN_A2B_REG_CMDLIST_HEADER;
            szCopyright += datalist;
            if (fExportCSlist)
            {
                szCopyright += szParameterArrays;
            }
            if (fOptimizeMemory) {
                szCopyright += "\r\n" + sParameterReferenceList + "\r\n"; 
            }
            szCopyright += datamore;
            szCopyright += sI2cList;

            try
            {
                // Any exception from the write, such as a missing folder or a locked file, makes
                // the method return false without logging.
                File.WriteAllText(szFilename, szCopyright);
                // No Log event needed here
                return true;

            }
            catch 
            {
                // No Log event needed here
                return false;
            }
        }
    }
}
