/*
 * Builds the byte images for two kinds of EEPROM and writes them in 64-byte pages, either through
 * a hardware-access object or only into command logs for export. The first image is the network
 * EEPROM holding a header, per-main node-info blocks, peripheral configuration, optional
 * stream/tunnel tables and custom-identifier data. The second is the EEPROM attached as a
 * peripheral of one node. E2PromPreCfg or ExportPreConfig must first store the access object,
 * network model or node list and EEPROM address in fields; the programming methods then build
 * lists of byte blocks, patch addresses and CRC-8 bytes into earlier blocks once later sizes are
 * known, and pass each region to EeepromWrite. ParsePeripheralConfigToConfigBlocks turns
 * peripheral XML or CSV scripts into tagged blocks, every write is logged in a
 * ROMGenerate.ROMInfo, and SaveToXML or SaveToDat turn the collected logs into files.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.AccessMgmt;
using DortaTor.A2bSdk.A2BChain;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.StackMgmt;
using DortaTor.A2bSdk.Utility;
namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// Holds state that the pre-config methods and the property setters provide and that the
    /// programming methods read. EeepromWrite dereferences _hwAccess on every write that is not
    /// skipped, and ProgramE2Prom reads _nwModel from its first statements. Call E2PromPreCfg (and
    /// ExportPreConfig for the multi-main path) before any programming call; otherwise those fields
    /// are still null.
    /// </summary>
    public class EepromExportManager
    {
        /// <summary>
        /// Optional progress callback taking a percentage. The chain methods call it with per-main
        /// steps up to 50 and then with 75 and 99; it is skipped when null, and its bool result is
        /// ignored.
        /// </summary>
        Func<int, bool> _progressUpdateFunc;

        //General Private members
        IHwAccess _hwAccess;
        /// <summary>
        /// Network model that ProgramE2Prom walks through SysNodes and that ProgramModuleInfo reads
        /// through A2bNodes and MainNode. ProgramE2PromMultiMain also looks up subnodes in it while
        /// building custom-identifier data. Only E2PromPreCfg sets it.
        /// </summary>
        IA2bChainDataModel _nwModel;
        /// <summary>
        /// Device address of the target EEPROM before the one-bit left shift applied in the chain
        /// writes, so the default 0x50 becomes deviceAddress 0xA0. E2PromPreCfg and ExportPreConfig
        /// replace it.
        /// </summary>
        int _i2cAddress = 0x50;
        /// <summary>
        /// Mode flag read by ParsePeripheralConfigToConfigBlocks. When false, each write block
        /// carries four extra descriptor bytes and its length counts them; when true, both are left
        /// out. The value persists between calls, so every caller sets it immediately before
        /// parsing.
        /// </summary>
        bool _isPresetsRelatedSerialize = false;
        /// <summary>
        /// Node list that ProgramE2PromMultiMain uses where ProgramE2Prom uses _nwModel.SysNodes;
        /// ExportPreConfig sets it, and its indices are the values that getAlltheMainNodes puts in
        /// mainIndex.
        /// </summary>
        ArrayList _a2bNodesPresetList;
        string _busType;
        /// <summary>
        /// Export policy. CanIncludeStreamInformationToDatFile decides whether stream/tunnel tables
        /// are built, what the header's flag byte says and whether their log is returned;
        /// sDatXmlVersionNumber goes into the XML export.
        /// </summary>
        A2bSystemExportPolicy _a2bSystemExportPolicy = new A2bSystemExportPolicy();
        /// <summary>
        /// Streams serialised into every stream table. Each StreamID keys a dictionary while the
        /// table is built, so a repeated ID makes Dictionary.Add throw.
        /// </summary>
        List<ADI_A2B_STREAM>  _streamInformationList  = new List<ADI_A2B_STREAM>();
        /// <summary>
        /// Tunnels serialised into every tunnel table and scanned to find the subnodes that each
        /// tunnel passes through; tunnelID keys a dictionary in the same way as StreamID does.
        /// </summary>
        List<ADI_A2B_TUNNEL_STREAM> _streamTunnelList = new List<ADI_A2B_TUNNEL_STREAM>();

        /// <summary>
        /// Leaves a default export policy in place; everything else comes from the pre-config
        /// methods and the property setters.
        /// </summary>
        public EepromExportManager()
        {
            _a2bSystemExportPolicy = new A2bSystemExportPolicy();
        }

        /// <summary>
        /// Setter-only from outside: the getter is private, so callers can assign the policy but
        /// not read it back through this property.
        /// </summary>
        public A2bSystemExportPolicy A2BSystemExportPolicy { private get => _a2bSystemExportPolicy; set => _a2bSystemExportPolicy = value; }
        /// <summary>
        /// Assignable stream list; the programming methods read it privately when they emit the
        /// stream table of each main.
        /// </summary>
        public List<ADI_A2B_STREAM> StreamInformationList { private get => _streamInformationList; set => _streamInformationList = value; }
        /// <summary>
        /// Assignable tunnel list; read privately to emit tunnel tables and to count the tunnels
        /// that pass through each subnode.
        /// </summary>
        public List<ADI_A2B_TUNNEL_STREAM> TunnelStreamList { private get => _streamTunnelList; set => _streamTunnelList = value; }

        #region Single Main E2Prom Support

        /// <summary>
        /// To Initialize the EEPROM Export Setting by sending the nw Model and IO interval access Model
        /// </summary>
        /// <param name="hwAccess"></param>
        /// <param name="nwModel"></param>
        /// <param name="i2cAddr"></param>
        public void E2PromPreCfg(IHwAccess hwAccess, IA2bChainDataModel nwModel, int i2cAddr, Func<int, bool> progressUpdateFunc)
        {
            // Stores what ProgramE2Prom and ProgramModuleInfo need. The stored hwAccess performs
            // every real write in EeepromWrite, so this call is also needed before a non-skipped
            // multi-main export, and i2cAddr replaces the 0x50 default.
            _progressUpdateFunc = progressUpdateFunc;
            _hwAccess = hwAccess;
            _nwModel = nwModel;
            _i2cAddress = i2cAddr;
        }
        #endregion



        #region New Multi Main Support
        /// <summary>
        /// Prepares the multi-main path. It stores the stream list, the node list that
        /// ProgramE2PromMultiMain walks, the interface string and the EEPROM address. It does not
        /// set the hardware access or the network model, so E2PromPreCfg is still needed for those.
        /// </summary>
        public void ExportPreConfig(List<ADI_A2B_STREAM> stream, ArrayList a2bNodes, uint mainNodeAddr, string prmInterface)
        {
            _busType = prmInterface;
            StreamInformationList = stream;
            _a2bNodesPresetList = a2bNodes;
            // mainNodeAddr becomes the EEPROM device address used for the chain writes, converted
            // from uint to int before the shift applied at write time.
            _i2cAddress = (int)mainNodeAddr;
        }

        #endregion

        #region Common E2Prom Methods

        /// <summary>
        /// Appends one block for each I2CWRITE, I2CWRITEDONE or I2CDELAY command in a peripheral
        /// script to nPackValuesList, starting at index nNoOfBlks + 1. It increments nNoOfBlks once
        /// per block, so the caller's count ends equal to the index of the last block. Other
        /// command names add nothing. Returns 0 after the loop or 1 when the reader reports
        /// failure. The caller must allocate enough slots, because each block is stored by direct
        /// index.
        /// </summary>
        public UInt32 ParsePeripheralConfigToConfigBlocks(string sProgrmgFileName, ref List<byte>[] nPackValuesList, uint nI2CAddress, bool bCRCEnabled, ref byte nNoOfBlks, A2bSdkEvents sdkEvents)
        {
            bool function_status = true;
            bool result = true;

            // The extension is compared in upper case, so ".xml" and ".XML" both choose the XML
            // reader. Any extension other than XML or CSV runs no reader and leaves
            // function_status true.
            FileInfo fInfo = new FileInfo(sProgrmgFileName);
            string sFileext = fInfo.Extension.ToUpper();

            ROMGenerate ConfigInfo = new ROMGenerate();
            // Slot nNoOfBlks is the caller's header block or the last block already added, so new
            // blocks start one slot after it.
            int nBlk = nNoOfBlks + 1;

            if (sFileext == ".XML")
            {
                // nI2CAddress is passed both to the reader and, further down, into every write
                // block.
                function_status = ConfigInfo.ReadXmlFile(sProgrmgFileName, nI2CAddress, ref result, sdkEvents);
            }
            else if (sFileext == ".CSV")
            {
                function_status = ConfigInfo.ReadCsvFile(sProgrmgFileName, nI2CAddress, sdkEvents);
            }

            // A false status from either reader skips all block building and makes the method
            // return 1; the caller only shows a message and carries on with the blocks it already
            // has.
            if (function_status)
            {
                foreach (ROMGenerate.ROMInfo curVal in ConfigInfo.Filvals)
                {
                    foreach (ROMGenerate.ROMInfo.CommandInfo curCmd in curVal.Commands)
                    {
                        // Only these three commands produce blocks; every other command in the
                        // script is skipped without advancing the block count.
                        if (curCmd.Command == "I2CWRITE" || curCmd.Command == "I2CDELAY" || curCmd.Command == "I2CWRITEDONE")
                        {
                            string[] parData = new string[0];
                            // Data is a list of hexadecimal tokens separated by spaces;
                            // RemoveEmptyEntries lets several spaces act as a single separator.
                            parData = curCmd.Data.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                            // Register address for write commands. The next statement gives each
                            // command a fresh list, replacing whatever was in that slot.
                            uint tAddr = curCmd.Address;

                            //Create a New Network Script
                            nPackValuesList[nBlk] = new List<byte>();

                            if (curCmd.Command == "I2CWRITE")
                            {
                                int blockLength;
                                if (!_isPresetsRelatedSerialize)
                                {
                                    // The length counts the register-address bytes, the data bytes
                                    // and, outside preset mode, the four descriptor bytes added
                                    // below. Example: AddressWidth 1, ByteLength 3, DataWidth 2
                                    // gives 1 + (3 - 1) * 2 + 4 = 9.
                                    blockLength = curCmd.AddressWidth + (curCmd.ByteLength - curCmd.AddressWidth) * curCmd.DataWidth + 4;
                                }
                                else
                                {
                                    // In preset mode the descriptor bytes are not written, so they
                                    // are not counted: the same command gives 5.
                                    blockLength = curCmd.AddressWidth + (curCmd.ByteLength - curCmd.AddressWidth) * curCmd.DataWidth;
                                }

                                // With CRC enabled the trailing CRC byte is counted, and the tag
                                // in the high nibble becomes 0x10. Only bits 8-11 of the length
                                // fit beside the tag. Example: length 9 becomes 10 and is written
                                // as 0x10, 0x0A.
                                if (bCRCEnabled)
                                {
                                    blockLength++;
                                    byte msb = (byte)((blockLength & 0xF00) >> 8);
                                    byte lsb = (byte)(blockLength & 0xFF);
                                    nPackValuesList[nBlk].Add((byte)(0x10 | msb));
                                    nPackValuesList[nBlk].Add(lsb);
                                }
                                else
                                {
                                    // Without CRC the first byte is bits 8-11 of the length with a
                                    // zero tag, so length 9 is written as 0x00, 0x09.
                                    byte msb = (byte)((blockLength & 0xF00) >> 8);
                                    byte lsb = (byte)(blockLength & 0xFF);
                                    nPackValuesList[nBlk].Add((byte)(0x00 | msb));
                                    nPackValuesList[nBlk].Add(lsb);
                                }
                            }
                            else if (curCmd.Command == "I2CWRITEDONE")
                            {
                                // Uses the same length rule as I2CWRITE, with tag 0x70 in the high
                                // nibble of the first byte.
                                int blockLength;
                                if (!_isPresetsRelatedSerialize)
                                {
                                    blockLength = curCmd.AddressWidth + (curCmd.ByteLength - curCmd.AddressWidth) * curCmd.DataWidth + 4;
                                }
                                else
                                {
                                    blockLength = curCmd.AddressWidth + (curCmd.ByteLength - curCmd.AddressWidth) * curCmd.DataWidth;
                                }

                                byte msb = (byte)((blockLength & 0xF00) >> 8);
                                byte lsb = (byte)(blockLength & 0xFF);
                                nPackValuesList[nBlk].Add((byte)(0x70 | msb));
                                nPackValuesList[nBlk].Add(lsb);
                            }
                            else if (curCmd.Command == "I2CDELAY")
                            {
                                // A delay is handled as four data items with no address, so the
                                // loop below parses four tokens into commandData. This changes the
                                // command object itself, not a copy.
                                curCmd.ByteLength = 4;
                                curCmd.AddressWidth = 0;
                            }

                            // Scratch buffer used only by delays; write commands stream their
                            // bytes straight into the block. Its size is DataWidth times the
                            // number of data items.
                            byte[] commandData = new byte[curCmd.DataWidth * (curCmd.ByteLength - curCmd.AddressWidth)];

                            if (curCmd.Command == "I2CWRITE" || curCmd.Command == "I2CWRITEDONE")
                            {
                                // The peripheral address, or the SPI control value that callers
                                // compose, is stored as a single byte after the two length bytes.
                                nPackValuesList[nBlk].Add((byte)(nI2CAddress));
                                // Outside preset mode, four descriptor bytes follow: SPI command
                                // width, a zero, address width and address increment, each cast to
                                // a byte.
                                if (!_isPresetsRelatedSerialize)
                                {
                                    nPackValuesList[nBlk].Add((byte)curCmd.SpiCmdWidth);
                                    nPackValuesList[nBlk].Add((byte)0);
                                    nPackValuesList[nBlk].Add((byte)curCmd.AddressWidth);
                                    nPackValuesList[nBlk].Add((byte)curCmd.AddressIncrement);
                                }

                                // The register address is written most significant byte first:
                                // AddressWidth 2 with address 0x1234 gives 0x12, 0x34.
                                for (uint addrIndex = 0; addrIndex < curCmd.AddressWidth; addrIndex++)
                                {
                                    byte shift = (byte)((curCmd.AddressWidth - addrIndex - 1) * 8);
                                    byte data = (byte)((tAddr >> shift) & 0xFF);
                                    nPackValuesList[nBlk].Add(data);
                                }
                            }

                            // One pass per data item, ByteLength - AddressWidth in all, which is
                            // four for a delay.
                            for (int dataIndex = 0; dataIndex < curCmd.ByteLength - curCmd.AddressWidth; dataIndex++)
                            {
                                string sData;
                                uint tData = 0x0;
                                try
                                {
                                    // A missing token reads as "00": indexing past the array
                                    // throws, and the catch substitutes the value, so short data
                                    // lines are padded with zeros.
                                    sData = parData[dataIndex];
                                }
                                catch
                                {
                                    sData = "00";
                                }

                                try
                                {
                                    // The width picks the parser. Widths 3 and 4 both parse as
                                    // 32-bit, and any other width leaves tData at 0. A token that
                                    // is not valid hex, or that is too large for the width, lands
                                    // in the catch and becomes 0.
                                    if (curCmd.DataWidth == 1)
                                    {
                                        tData = Convert.ToByte(sData, 16);
                                    }
                                    else if (curCmd.DataWidth == 2)
                                    {
                                        tData = Convert.ToUInt16(sData, 16);
                                    }
                                    else if (curCmd.DataWidth == 3)
                                    {
                                        tData = Convert.ToUInt32(sData, 16);
                                    }
                                    else if (curCmd.DataWidth == 4)
                                    {
                                        tData = Convert.ToUInt32(sData, 16);
                                    }
                                }
                                catch
                                {
                                    tData = 0x0;
                                }

                                // Write commands emit each item big-endian over DataWidth bytes:
                                // width 2 and value 0x01F4 give 0x01, 0xF4.
                                for (int byteIndex = 0; byteIndex < curCmd.DataWidth; byteIndex++)
                                {
                                    if (curCmd.Command == "I2CWRITE" || curCmd.Command == "I2CWRITEDONE")
                                    {
                                        byte shift = (byte)(((curCmd.DataWidth) - byteIndex - 1) * 8);
                                        byte data = (byte)((tData >> shift) & 0xFF);
                                        nPackValuesList[nBlk].Add(data);
                                    }
                                    else
                                    {
                                        // Delays fill commandData big-endian from the last byte of
                                        // each item backwards, taking one byte off tData per step.
                                        commandData[dataIndex * curCmd.DataWidth + (curCmd.DataWidth) - byteIndex - 1] = (byte)((tData) & 0xFF);
                                        tData = tData >> 8;
                                    }
                                }
                            }

                            if (curCmd.Command == "I2CDELAY")
                            {
                                // The delay value comes from the first two bytes of commandData.
                                // With DataWidth 1, the tokens "01 F4" give 0x01F4. Only bits 0-11
                                // are kept, under tag 0x20, giving 0x21, 0xF4; a delay block has
                                // no address or descriptor bytes.
                                ushort delaytempval = (ushort)((commandData[0] << 8) | commandData[1]);
                                byte msb = (byte)((delaytempval & 0xF00) >> 8);
                                byte lsb = (byte)((delaytempval) & 0xFF);
                                nPackValuesList[nBlk].Add((byte)(0x20 | msb));
                                nPackValuesList[nBlk].Add(lsb);
                            }

                            // Delay blocks always end in a CRC, while write blocks get one only
                            // when bCRCEnabled is set. The CRC starts from 0xFF and covers every
                            // byte already in the block, including the length bytes.
                            if ((bCRCEnabled) || curCmd.Command == "I2CDELAY")
                            {
                                byte CRCval0 = 0xFF;
                                for (int CRCIndex = 0; CRCIndex < nPackValuesList[nBlk].Count; CRCIndex++)
                                {
                                    CRCval0 = (byte)CalculateCRC8(CRCval0, nPackValuesList[nBlk].ElementAt(CRCIndex));
                                }
                                nPackValuesList[nBlk].Add(CRCval0);
                            }

                            // nNoOfBlks is a byte, so counting past 255 wraps, while nBlk keeps
                            // pointing one slot past the last block.
                            nNoOfBlks++;
                            nBlk++;
                        }
                    }
                }

                // Success is 0 and failure is 1, the opposite of the bool convention used by the
                // other methods in this class.
                return 0;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Feeds one byte into a bitwise CRC-8, most significant bit first, and returns the new
        /// state. Callers seed it with 0xFF and chain the result through each byte. Example: 0xFF
        /// followed by data 0x00 gives 0xF1, 0xED, 0xD5, 0xA5, 0x45, 0x8A, 0x1B and finally 0x36.
        /// </summary>
        public int CalculateCRC8(int nCRCIn, int nData)
        {
            int nCRCOut = nCRCIn;
            int lsBit;
            for (int nLoopData = 0; nLoopData < 8; nLoopData++)
            {
                int nShift = 7 - nLoopData;
                // The feedback bit is the CRC's top bit XOR the current data bit; only bits 0-7 of
                // nData are ever examined.
                lsBit = (((nCRCOut & 0x80) >> 7) ^ ((nData >> nShift) & 0x01));
                // These two ORs spread a feedback of 1 into 0x0F and leave 0 as 0, so the XOR
                // below applies the polynomial bits only when the feedback is set.
                lsBit |= lsBit << 1;
                lsBit |= lsBit << 2;
                // Shift left within eight bits, then XOR: state 0xFF with data bit 0 becomes 0xFE
                // ^ 0x0F = 0xF1.
                nCRCOut = ((nCRCOut << 1) & 0xFF)
                    ^ lsBit;
            }
            return nCRCOut;
        }

        /// <summary>
        /// function to convert a 2D jagged array to 1D jagged array.
        /// Updates lvl5 address as well.
        /// </summary>
        /// <param name="CustomIdList">2D jagged arr</param>
        /// <param name="lvl5addr">2D addr arr</param>
        /// <returns></returns>
        public List<byte>[] Flatten2DArrList(List<byte>[][] CustomIdList, ref int[][] lvl5addr)
        {
            // initializing the lists
            int totalMainNodes = CustomIdList.Length; //the first level count to get the main node count.
            // Entry count per main; each inner array holds the main's own entry followed by one
            // entry per subnode.
            int[] totalNodes = new int[totalMainNodes]; //array of node[i] to keep track of the nodecount for each main.
            for (int i = 0; i < totalMainNodes; i++)
            {
                totalNodes[i] = CustomIdList[i].Length; //assign the lvl3addr array size
            }

            // The output holds the inner lists themselves, main by main, so EeepromWrite
            // concatenates them in exactly this order.
            int totalLvl4Count = totalNodes.Sum(); // the summation of all the nodes to give the final number of lvl4 scripts needed.
            int packCounter = 0; //counter to pack the lvl4 script
            List<byte>[] lvl4out = new List<byte>[totalLvl4Count];

            // squash 2D lvl 4 into an 1D 
            for (int i = 0; i < totalMainNodes; i++)
            {
                for (int j = 0; j < totalNodes[i]; j++)
                {
                    lvl4out[packCounter] = CustomIdList[i][j];
                    // Addresses chain within one main: each following entry starts where the
                    // previous one ends. Only each row's first address has to be set beforehand;
                    // the rest are overwritten here.
                    if (j + 1 < totalNodes[i])
                    {
                        lvl5addr[i][j + 1] = lvl5addr[i][j] + lvl4out[packCounter].Count;
                    }
                    packCounter++;
                }
                // After a row is chained, its first address moves one byte on, past the 0xAB that
                // the callers place at the start of each main's first list. Example: start 0x300
                // and lists of 3, 5 and 1 bytes give 0x300, 0x303, 0x308, and then 0x301 for the
                // first.
                lvl5addr[i][0]++; //count for the null consumption
            }

            return lvl4out;
        }

        /// <summary>
        /// Appends one node's custom-identifier record to CustomIdList[nChainIndex][nDevIndex] and
        /// adds its size to L5TotalBytes. The record is a length byte plus the whole file when the
        /// node's policy names a .dat file and bIncDat allows it; otherwise it is the single byte
        /// 0x23.
        /// </summary>
        public void UpdateCustomIdList(List<byte>[][] CustomIdList, ADI_A2B_NODE pNode, int nChainIndex, int nDevIndex, ref int L5TotalBytes, A2bSdkEvents sdkEvents)
        {
            string filepath = pNode.Policy.sCustomIdentifer;
            try
            {
                // The path must be non-empty, inclusion must be enabled, and the extension must be
                // .dat in any letter case; failing any of these three tests gives the one-byte
                // fallback.
                if (filepath != "" && pNode.Policy.bIncDat && Path.GetExtension(filepath).Equals(".dat", StringComparison.OrdinalIgnoreCase)) // validFile
                {
                    // The whole file is read at once before anything is added, so a read error
                    // adds nothing but the fallback byte in the catch.
                    byte[] fileByteArray = File.ReadAllBytes(filepath); // 1 step conv to byte arr.
                    int numBytes = fileByteArray.Length; //get filelength.
                    // L5TotalBytes counts the length byte plus the data: a 20-byte file adds 21
                    // and writes 0x14 followed by its 20 bytes. The length itself is cast to a
                    // single byte.
                    L5TotalBytes += numBytes + 1;
                    CustomIdList[nChainIndex][nDevIndex].Add((byte)numBytes); //len
                    foreach (byte curVal in fileByteArray)
                    {
                        CustomIdList[nChainIndex][nDevIndex].Add(curVal); //dumps all the data.
                    }
                }
                else
                {
                    // invalid file, either not included, not permitted or does not end with .dat file.
                    byte defaultConsum = 0x23;
                    // The fallback record is one byte and is counted once, so every node
                    // contributes at least one byte.
                    L5TotalBytes += 1;
                    CustomIdList[nChainIndex][nDevIndex].Add(defaultConsum);
                }
            }
            catch (Exception)
            {
                // invalid file.
                byte defaultConsum = 0x23;
                // A failed read falls back the same way and reports through sdkEvents instead of
                // stopping the export.
                L5TotalBytes += 1;
                CustomIdList[nChainIndex][nDevIndex].Add(defaultConsum);
                MessageBox.Show("ERROR: Failed To Read Caution File \n Caution File Is Skipped From Being Exported", "A2B", MessageBoxButtons.OK, MessageBoxIcon.Information, sdkEvents);
            }
        }

        /// <summary>
        /// Recomputes a block's CRC-8 over every byte except the last, starting from 0xFF, and
        /// overwrites that last byte, which callers reserve as the CRC slot. An empty list makes
        /// the final index -1 and throws.
        /// </summary>
        public void UpdateCRC8(List<byte> Block)
        {
            int CRCval0 = 0xFF;

            // The last byte is excluded so that any old CRC value in it does not affect the new
            // one.
            for (int CRCIndex = 0; CRCIndex < Block.Count - 1; CRCIndex++)
            {
                CRCval0 = CalculateCRC8(CRCval0, Block.ElementAt(CRCIndex));
            }
            Block[Block.Count - 1] = (byte)CRCval0;
        }

        /// <summary>
        /// Concatenates blocks 0 to nNoOfBlks and sends them from packWrite.address in 64-byte page
        /// writes. Each packet is logged as an I2CWRITEDONE command in EEPROMCommandInfo. With
        /// WriteSkip nothing reaches the hardware and there are no sleeps, but the log is filled
        /// the same way. Returns false after the first failed write; every block up to nNoOfBlks
        /// must be non-null.
        /// </summary>
        public bool EeepromWrite(ref List<byte>[] nPackValuesList, ref A2bSdkPackage packWrite, ref ROMGenerate.ROMInfo EEPROMCommandInfo, int nNoOfBlks, A2bSdkEvents sdkEvents,bool WriteSkip=false)
        {


            int RetVal = 0;

            // nNoOfBlks is the last index, so the number of blocks is one more.
            int TotalPacketCount = nNoOfBlks + 1;
            // Page size: every full packet is exactly 64 bytes and advances the EEPROM address by
            // 64.
            int Bufsize = 64;

            //Get total command length
            int TotalCommandLength = 0;
            // The total length decides between the single-packet path and the paged path, and sets
            // how many full pages there are.
            for (int i = 0; i < TotalPacketCount; i++)
            {
                TotalCommandLength += nPackValuesList[i].Count;
            }

            // A 64-byte staging buffer that is reused for every page and filled across block
            // boundaries.
            Array DataToBeWritten = Array.CreateInstance(typeof(byte), Bufsize);

            int PackSize = Bufsize;
            int FullPacketOffset = 0;
            int PacketCount = 0;
            int CmdOffset = 0;

            // Example: 150 bytes give TotalPacketNumber 2 full pages and RemainOffset 22 for the
            // final packet.
            int RemainOffset = TotalCommandLength % Bufsize;
            int TotalPacketNumber = TotalCommandLength / Bufsize;
            // Pause after each full page and after each region in the callers; it is zero when
            // writes are skipped.
            int sleepTime = 50;

            if (WriteSkip)
                sleepTime = 0;

            // An image of 64 bytes or less goes out as one packet sized to the data, and the
            // address is not advanced in this branch.
            if (TotalCommandLength <= Bufsize)
            {
                // Just one packet
                int OverAllIndex = 0;
                packWrite.values = new byte[TotalCommandLength];
                for (int i = 0; i < TotalPacketCount; i++)
                {
                    Array.Copy(nPackValuesList[i].ToArray(), 0, packWrite.values, OverAllIndex, nPackValuesList[i].Count);
                    OverAllIndex += nPackValuesList[i].Count;
                }

                // The command is logged before the write is tried, so a failed write still appears
                // in the log.
                EEPROMCommandInfo.AddCommand("I2CWRITEDONE", packWrite, 1, "", "ADuC");

                if ((!WriteSkip) && (!_hwAccess.Write(packWrite)))
                {
                    //Error: I2C write failed!
                    MessageBox.Show("Failed To Write, Check Board or Revert to Non Optmized Export", "A2B", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                    RetVal = -1;
                    return false;
                }
            }
            else
            {
                // The loop stops early once RetVal is -1. PackSize is the room left in the staging
                // buffer and FullPacketOffset is where the next bytes go.
                for (int i = 0; (i < TotalPacketCount) && (RetVal != -1); i++)
                {
                    // CmdOffset is reset for each block; it tracks how much of this block has
                    // already been staged.
                    int tmpCmdLen = nPackValuesList[i].Count;
                    CmdOffset = 0;
                    while (tmpCmdLen != 0)
                    {
                        // there is data available remained to send
                        if (tmpCmdLen >= PackSize)
                        {
                            // When the block holds at least as many bytes as the room left, it
                            // fills the buffer to the end; PackSize then drops to 0, which
                            // triggers a send below.
                            Array.Copy(nPackValuesList[i].GetRange(CmdOffset, PackSize).ToArray(), 0, DataToBeWritten, FullPacketOffset, PackSize);
                            CmdOffset += PackSize;
                            tmpCmdLen -= PackSize;
                            PackSize = 0;
                        }
                        else
                        {
                            // Otherwise the rest of the block fits; it is appended and the room
                            // shrinks, so the next block continues in the same packet.
                            Array.Copy(nPackValuesList[i].GetRange(CmdOffset, tmpCmdLen).ToArray(), 0, DataToBeWritten, FullPacketOffset, tmpCmdLen);
                            PackSize -= tmpCmdLen;
                            FullPacketOffset += tmpCmdLen;
                            tmpCmdLen = 0;
                        }

                        // A full buffer is sent as a page while full pages remain; otherwise it is
                        // the shorter final packet.
                        if (PackSize == 0)
                        {
                            // found a blank slot to send out pack

                            if (PacketCount < TotalPacketNumber)
                            {
                                // Room and position are reset before sending, because the staged
                                // bytes are copied out into packWrite.values first.
                                PackSize = Bufsize; // reset the pack size
                                FullPacketOffset = 0;

                                // construct package

                                packWrite.values = new byte[Bufsize];
                                Array.Copy(DataToBeWritten, packWrite.values, Bufsize);
                                EEPROMCommandInfo.AddCommand("I2CWRITEDONE", packWrite, 1, "", "ADuC");
                                if ((!WriteSkip) && (!_hwAccess.Write(packWrite)))
                                {
                                    //Error: I2C write failed!
                                    MessageBox.Show("Failed To Write, Check Board or Revert to Non Optmized Export", "A2B", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                                    RetVal = -1;
                                    break;
                                }
                                // Each full page advances the EEPROM address by 64, so the next
                                // packet continues where this one ended.
                                packWrite.address += (UInt32)Bufsize;
                                PacketCount++;
                                // After the last full page, the room is cut to the remainder, so
                                // the buffer fills again exactly when all data has been staged.
                                // With 150 bytes the room becomes 22. With an exact multiple of 64
                                // the remainder is 0 and no final packet is sent.
                                if (PacketCount == TotalPacketNumber)
                                {
                                    //Do the remaining part
                                    PackSize = RemainOffset;
                                }
                                //Sleep For EEprom Write
                                Thread.Sleep(sleepTime);
                            }
                            else
                            {
                                //Send out the Final Packet
                                packWrite.values = new byte[RemainOffset];
                                // Only the first RemainOffset staged bytes are sent, and the
                                // address is not advanced after this last packet.
                                Array.Copy(DataToBeWritten, packWrite.values, RemainOffset);


                                EEPROMCommandInfo.AddCommand("I2CWRITEDONE", packWrite, 1, "", "ADuC");

                                // On success the break that follows ends this block's loop, and
                                // the outer loop then finishes because no data is left.
                                if ((WriteSkip) || (_hwAccess.Write(packWrite)))
                                {
                                    //success!
                                }
                                else
                                {
                                    //Error: I2C write failed!
                                    MessageBox.Show("Failed To Write, Check Board or Revert to Non Optmized Export", "A2B", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                                    RetVal = -1;
                                }
                                break;
                            }
                        }
                    }
                }
            }

            // RetVal 0 means every packet that was tried succeeded, or that writes were skipped.
            if (RetVal != 0)
            {
                return false;
            }
            else
            {
                return true;
            }

        }

        /// <summary>
        /// Builds and writes the network EEPROM image for the mains in _nwModel. The image holds a
        /// header at 0, node-info blocks from 64, 64-byte-aligned configuration regions for each
        /// subnode and for the mains, optional stream/tunnel tables and custom-identifier data.
        /// Addresses of later regions are patched into earlier blocks, so node-info and the header
        /// are written last. Returns false on the first failed region write. The logs go into
        /// EEPROMFile when one is given.
        /// </summary>
        public bool ProgramE2Prom(bool bSkipWrite, IA2bAccess a2bAccess, A2bSdkEvents sdkEvents, ArrayList EEPROMFile = null)
        {
            // Fixed 256-slot arrays: the header uses slot 0, node-info one slot per main,
            // configuration one slot per script block, and stream tables one slot per main.
            List<byte>[] nPackValuesList = new List<byte>[256];
            List<byte>[] nPackValuesList1 = new List<byte>[256];
            List<byte>[] nPackValuesList2 = new List<byte>[256];
            List<byte>[] nPackValuesList3 = new List<byte>[256];
            int nIndex = 0;
            int sleepTime = 50;
            // Indices of the mains in SysNodes, filled by getAlltheMainNodes; there is room for
            // four.
            uint[] mainIndex = new uint[4];
            nPackValuesList[nIndex] = new List<byte>();

            int[] sladdrOffset = new int[4];
            // Start addresses of configuration regions, with rows per main and columns per subnode
            // position. The extra row and column hold the address that follows the last region.
            int[,] sladdrOffsetIndividual = new int[5, 18]; // 5 mains, 17 subnodes.
            int[] streamInfoBaseAddr = new int[4];
            int mainCfgAddr;
            // CTYPEIndex, SubNodeAddrOffset, crcStartIndex and nPackValuesListxMainOffset record
            // positions inside a node-info block while it is built and are used again when its
            // placeholders are patched. Because they are single variables, they keep the values of
            // the last main built.
            int CTYPEIndex = 0, SubNodeAddrOffset = 0, tmpIdxTablesize = 0, crcStartIndex = 0, nPackValuesListxMainOffset = 0;

            int CRCval0 = 0xFF;
            bool function_status = true;

            if (bSkipWrite)
                sleepTime = 0;


            // Target properties supply the fault-diagnosis settings and the main's own
            // peripherals. The second call comes before any nNumSubNodesContdToMainNode is read.
            ADI_A2B_TARGET_PROPERTIES targetProperties = GraphUtility.getTargetPropertiesObj(_nwModel.SysNodes);
            GraphUtility.UpdateSubNodesConnectedToMainNode(_nwModel.SysNodes, false);

            int mainCount = 0;
            mainCount = SharedGraphUtility.getAlltheMainNodes(_nwModel.SysNodes, ref mainIndex);

            /* Update header to Scratchpad */
            nPackValuesList[nIndex].Add(0xAB);
            // Header: the fixed bytes 0xAB, 0x04 and 0xAD, the product and version register values
            // of the first main, the stream-table flag, the main count, a fixed byte, four address
            // pairs, a CRC slot and three more bytes.
            nPackValuesList[nIndex].Add(0x04);

            nPackValuesList[nIndex].Add(0xAD);
            // The IDs come from mainIndex.FirstOrDefault(), which on this four-element array is
            // element 0, the first main found.
            byte val = (byte)((ADI_A2B_NODE)_nwModel.SysNodes[(int)(mainIndex.FirstOrDefault())]).oProperties.nIDRegister.nREG_A2B_PRODUCT;
            nPackValuesList[nIndex].Add(val);
            val = (byte)((ADI_A2B_NODE)_nwModel.SysNodes[(int)(mainIndex.FirstOrDefault())]).oProperties.nIDRegister.nREG_A2B_VERSION;
            nPackValuesList[nIndex].Add(val);

            // 1 when stream tables are exported, otherwise 0.
            nPackValuesList[nIndex].Add((byte)((A2BSystemExportPolicy.CanIncludeStreamInformationToDatFile) ? 0x01 : 0x00));

            // Main count in one byte; at most four mains fit the fixed arrays above.
            nPackValuesList[nIndex].Add((byte)mainCount);

            nPackValuesList[nIndex].Add(0x35);

            //compute sub-nodes addresses within nPackValues1
            int nodeInfoAddrOffsetIndex = nPackValuesList[nIndex].Count;
            // Four big-endian address pairs, one per possible main; the first mainCount pairs are
            // overwritten with node-info addresses, and the rest keep these values. The ninth byte
            // receives the first header CRC at the end.
            nPackValuesList[nIndex].Add((byte)0); nPackValuesList[nIndex].Add((byte)0x11);
            nPackValuesList[nIndex].Add((byte)0); nPackValuesList[nIndex].Add((byte)0x00);
            nPackValuesList[nIndex].Add((byte)0); nPackValuesList[nIndex].Add((byte)0x00);
            nPackValuesList[nIndex].Add((byte)0); nPackValuesList[nIndex].Add((byte)0x00);
            nPackValuesList[nIndex].Add((byte)0x00);

            // Three trailing bytes. When streams are exported, the stream-table base address goes
            // into the last two.
            tmpIdxTablesize = nPackValuesList[nIndex].Count;
            nPackValuesList[nIndex].Add((byte)0x00); nPackValuesList[nIndex].Add((byte)0x00);
            nPackValuesList[nIndex].Add((byte)0x00);

            // Node-info blocks start at byte 64, leaving the first 64 bytes to the header.
            sladdrOffset[0] = 64; //64 bytes reserved for Header

            //Calc all the Other Nodes Main Node data address
            UInt16[] nodeinfoSubnodecount = new UInt16[mainCount];
            // nPackValuesList1Offset accumulates each main's total of custom-identifier bytes
            // through UpdateCustomIdList; nodeinfoSubnodecount keeps each main's subnode count for
            // sizing the later tables.
            int[] nPackValuesList1Offset = new int[mainCount];

            // Builds each main's node-info block with zeroed placeholders for addresses and CRCs
            // that are only known after later regions are laid out.
            for (int iterMain = 0; iterMain < mainCount; iterMain++)
            {
                nPackValuesList1[iterMain] = new List<byte>();

                //Node ID in Chain Index
                uint tempIndex = mainIndex[iterMain];
                // mainIndex holds positions in SysNodes, which are cast to the node type.
                ADI_A2B_NODE pMainNode = (ADI_A2B_NODE)(_nwModel.SysNodes[(int)tempIndex]);

                //indicate its a logical Node
                nPackValuesList1[iterMain].Add(0xAB);

                //write out its I2C address
                nPackValuesList1[iterMain].Add((byte)pMainNode.oProperties.nMainNodeI2CAddress);

                //Fault diag
                byte faultInfo = 0, nNumAttempts = 0, uRetryIntervalLSB = 0, uRetryIntervalMSB = 0;

                // Fault byte: bit 0 mirrors bEnablePostDiscFaultDiag, bit 1
                // bAutoDiscforInDiscFault and bit 2 bAutoDiscoveryOnPDFault; with the first and
                // third set it is 0x05.
                if (targetProperties.NwPolicy.oLineFaultDbSettings.bEnablePostDiscFaultDiag)
                {
                    faultInfo |= 1;
                }
                if (targetProperties.NwPolicy.oLineFaultDbSettings.bAutoDiscforInDiscFault)
                {
                    faultInfo |= 1 << 1;
                }
                if (targetProperties.NwPolicy.oLineFaultDbSettings.bAutoDiscoveryOnPDFault)
                {
                    faultInfo |= 1 << 2;
                }

                nNumAttempts = (byte)targetProperties.NwPolicy.oLineFaultDbSettings.nNumAttemptsCritical;
                // RediscoveryInterval is split into a low byte and a high byte and written low
                // byte first, unlike the big-endian addresses in the rest of the image.
                uRetryIntervalLSB = (byte)(targetProperties.NwPolicy.oLineFaultDbSettings.RediscoveryInterval & 0xFF); //convert to byte
                uRetryIntervalMSB = (byte)(targetProperties.NwPolicy.oLineFaultDbSettings.RediscoveryInterval >> 8); //convert to byte

                nPackValuesList1[iterMain].Add(faultInfo);
                nPackValuesList1[iterMain].Add(nNumAttempts);
                nPackValuesList1[iterMain].Add(uRetryIntervalLSB);
                nPackValuesList1[iterMain].Add(uRetryIntervalMSB);

                // Subnode count in one byte; it also sets how many address pairs follow.
                nPackValuesList1[iterMain].Add((byte)pMainNode.nNumSubNodesContdToMainNode);

                //register the index of the main node configuration pointer
                CTYPEIndex = nPackValuesList1[iterMain].Count;
                nPackValuesList1[iterMain].Add(0x00);
                nPackValuesList1[iterMain].Add(0x00);

                //we need to reserve space for the pointers to the other subnodes data
                nodeinfoSubnodecount[iterMain] = pMainNode.nNumSubNodesContdToMainNode;
                for (int iterSub = 0; iterSub < pMainNode.nNumSubNodesContdToMainNode; iterSub++)
                {
                    nPackValuesList1[iterMain].Add(0x00);
                    nPackValuesList1[iterMain].Add(0x00);
                }

                // 4096-byte scratch buffer for the native encoder; ppLen reports how many bytes it
                // used.
                byte[] powerBuffer = new byte[4096]; // alloc bufs

                int ppLen = 0;
                bdd_Network provisionalInfo = new bdd_Network();
                // Fills provisionalInfo from this main's part of the model, the target properties
                // and the access interface, then encodes it into powerBuffer.
                GraphUtility.PopulateBDD(ref provisionalInfo, _nwModel.SysNodes, (int)tempIndex, targetProperties, a2bAccess.a2bInterface); // connect to provisional data

                UnsafeNativeA2BStackMethods.a2b_network_pb2_encode(provisionalInfo, powerBuffer, ref ppLen);

                // info about the buffer lengths for provisional options
                nPackValuesList1[iterMain].Add(ShortToByte.GetMsb(ppLen));
                // The encoded length is stored most significant byte first, and only the bytes
                // actually used are copied into the block.
                nPackValuesList1[iterMain].Add(ShortToByte.GetLsb(ppLen));

                byte[] powerBufferTrunc = new byte[ppLen];
                Array.Copy(powerBuffer, powerBufferTrunc, ppLen);
                nPackValuesList1[iterMain].AddRange(powerBufferTrunc); // add to pack

                // Placeholder for the first CRC, which covers every earlier byte of this block.
                nPackValuesList1[iterMain].Add(0x00);

                //reserve the pointers to the custom identifier data of all the nodes
                crcStartIndex = SubNodeAddrOffset = nPackValuesList1[iterMain].Count;

                // Marks the first of N+1 address pairs for custom-identifier data, the main first
                // and then its subnodes; the second CRC covers from here to the end.
                for (int iterSub = 0; iterSub < pMainNode.nNumSubNodesContdToMainNode + 1; iterSub++)
                {
                    nPackValuesList1[iterMain].Add(0x00); nPackValuesList1[iterMain].Add(0x00);
                }
                // Two final bytes: the custom-identifier byte total plus one, and the second CRC.
                nPackValuesListxMainOffset = nPackValuesList1[iterMain].Count;
                nPackValuesList1[iterMain].Add(0x00); nPackValuesList1[iterMain].Add(0x00);
            }

            // Node-info blocks are packed back to back: with sizes 40 and 50, the two mains start
            // at 64 and 104.
            for (int iter = 1; iter < mainCount; iter++)
            {
                sladdrOffset[iter] = sladdrOffset[iter - 1] + nPackValuesList1[iter - 1].Count;
            }

            // Configuration data starts at the first 64-byte boundary beyond the node-info blocks.
            // Adding 0x40 and clearing the low six bits turns an end of 154 into 192, and an end
            // of 128 also into 192, so an end already on a boundary moves on a full page.
            sladdrOffsetIndividual[0, 0] = (int)((sladdrOffset[mainCount - 1] + nPackValuesList1[mainCount - 1].Count + 0x40L) & 0xFFFFFFC0L);
            // Writes each main's node-info address into the header's pairs, most significant byte
            // first.
            for (int index = 0; index < mainCount; index++)
            {
                /* Update NodeInfo */
                nPackValuesList[0][nodeInfoAddrOffsetIndex++] = ShortToByte.GetMsb(sladdrOffset[index]);
                nPackValuesList[0][nodeInfoAddrOffsetIndex++] = ShortToByte.GetLsb(sladdrOffset[index]);
            }

            A2bSdkPackage packWrite = new A2bSdkPackage();

            ROMGenerate.ROMInfo EEPROMCommandInfo3 = new ROMGenerate.ROMInfo(); //EEPROM Lvl3.

            //programEEPROM for mainAddresses
            packWrite.deviceAddress = _i2cAddress << 1;
            // Chain writes use two-byte EEPROM addresses and one-byte values, addressed at
            // _i2cAddress shifted left by one.
            packWrite.AddrByteLength = 2;
            packWrite.RegByteLength = 1;
            packWrite.SplitDealy = 50;


            byte nNoOfBlks = 0x0;
            // Lays out each main's subnode configuration regions in turn, each on a 64-byte
            // boundary after the previous one.
            for (int index = 0; index < mainCount; index++)
            {
                uint tempIndex = mainIndex[index];
                ADI_A2B_NODE pMainNode = (ADI_A2B_NODE)(_nwModel.SysNodes[(int)tempIndex]);
                //MainNode then Subnode
                int subIndex;
                for (subIndex = 0; subIndex < pMainNode.nNumSubNodesContdToMainNode; subIndex++)
                {
                    // Subnodes are looked up by consecutive IDs starting at the main's nID; an ID
                    // that is not found writes nothing for that position.
                    ushort shSubNodeAddr = (ushort)(pMainNode.nID + subIndex);
                    int subnodeNumIndex;
                    if (GraphUtility.adi_a2b_getSubNodeIndex(_nwModel.SysNodes, shSubNodeAddr, out subnodeNumIndex))
                    {
                        ADI_A2B_NODE pSubNode = (ADI_A2B_NODE)(_nwModel.SysNodes[subnodeNumIndex]);
                        // Each subnode gets a fresh block array whose block 0 is a four-byte
                        // header: 0xAB, the node ID big-endian, and the block count that is filled
                        // in after parsing.
                        nNoOfBlks = 0x0;
                        nPackValuesList2 = new List<byte>[256];
                        nPackValuesList2[nNoOfBlks] = new List<byte>();
                        nPackValuesList2[nNoOfBlks].Add(0xAB);
                        nPackValuesList2[nNoOfBlks].Add((byte)((pSubNode.nID & 0xFF00) >> 8));
                        nPackValuesList2[nNoOfBlks].Add((byte)(pSubNode.nID & 0x00FF));

                        {
                            //Configure Peripheral IC Address
                            nPackValuesList2[nNoOfBlks].Add(0x00); //Node Start Address
                            for (int periIndex = 0; periIndex < pSubNode.nConnectedToCount; periIndex++)
                            {
                                if (pSubNode.nConnectedTo[periIndex].Prop.ProgDuringDiscovery == true)
                                {
                                    // SPI peripherals are left out for one specific
                                    // access-interface string; every other peripheral with
                                    // ProgDuringDiscovery set is parsed.
                                    if (!((pSubNode.nConnectedTo[periIndex].Prop.PeriDevInterface == ADI_A2B_PERI_DEVICE_INTERFACE.SPI) && (a2bAccess.a2bInterface == "ADuC")))
                                    {
                                        try
                                        {
                                            ushort REG_GENERAL_CTL_VAL_IN_ROM;
                                            //Initialize Register Values
                                            if (pSubNode.nConnectedTo[periIndex].Prop.PeriDevInterface == ADI_A2B_PERI_DEVICE_INTERFACE.SPI)
                                            {
                                                // For SPI, the control byte puts bits 0-2 of
                                                // I2CAddress into bits 4-6, the mode into bits 0-3,
                                                // and sets bit 7: address 2 with mode 1 gives 0xA1.
                                                // For I2C it is the address itself.
                                                ushort SPIMode = (ushort)pSubNode.nConnectedTo[periIndex].Prop.ProgMode;
                                                REG_GENERAL_CTL_VAL_IN_ROM = (ushort)(((pSubNode.nConnectedTo[periIndex].Prop.I2CAddress << 4) & 0x70) | (SPIMode & 0x0F) | 0x80);
                                            }
                                            else
                                            {
                                                REG_GENERAL_CTL_VAL_IN_ROM = pSubNode.nConnectedTo[periIndex].Prop.I2CAddress;
                                            }

                                            // Subnode scripts use the full write format, with
                                            // descriptor bytes, and CRC off.
                                            _isPresetsRelatedSerialize = false;
                                            // A parse failure or an exception only shows a
                                            // message; the export continues with whatever blocks
                                            // were added.
                                            if (ParsePeripheralConfigToConfigBlocks(pSubNode.nConnectedTo[periIndex].Prop.ProgrammingFile, ref nPackValuesList2, REG_GENERAL_CTL_VAL_IN_ROM, false, ref nNoOfBlks, sdkEvents) == 1)
                                            {
                                                MessageBox.Show("Could Not Open The Peridevice.dat File", "A2B", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                                            }
                                        }
                                        catch
                                        {
                                            MessageBox.Show("Could Not Open The Peridevice.dat File", "A2B", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                                        }
                                    }
                                }
                            }

                            // The block count goes into the header's fourth byte once all scripts
                            // are parsed.
                            nPackValuesList2[0][3] = nNoOfBlks;
                            packWrite.SetDescription("Programming Subnode CFG " + pSubNode.nID.ToString());
                            // The region address computed for this position, either from the
                            // previous region or, for the first subnode, from the node-info end.
                            packWrite.address = (UInt32)sladdrOffsetIndividual[index, subIndex];

                            // Writes blocks 0 to nNoOfBlks; EEPROMCommandInfo3 collects the
                            // configuration regions of every node.
                            function_status = EeepromWrite(ref nPackValuesList2, ref packWrite, ref EEPROMCommandInfo3, nNoOfBlks, sdkEvents, bSkipWrite);
                            Thread.Sleep(sleepTime);

                            if (!function_status)
                            {
                                return false;
                            }

                            {
                                // The next region starts on the 64-byte boundary after this one,
                                // measured over every non-null block of this fresh array.
                                int SubNodeTotalBytes = 0;
                                foreach (List<byte> block in nPackValuesList2)
                                {
                                    if (block != null)
                                    {
                                        SubNodeTotalBytes += block.Count;
                                    }
                                }
                                sladdrOffsetIndividual[index, subIndex + 1] = (int)((sladdrOffsetIndividual[index, subIndex] + SubNodeTotalBytes + 0x40L) & 0xFFFFFFC0L);
                            }
                        }
                    }
                }
                // The next main's first region follows this main's last one; after the loop, row
                // mainCount holds where the mains' own configuration goes.
                sladdrOffsetIndividual[index + 1, 0] = sladdrOffsetIndividual[index, subIndex];
                //progressBar update

                if (_progressUpdateFunc != null)
                {
                    // Integer progress up to 50: with three mains it reports 16, 32 and 48.
                    _progressUpdateFunc((50 / mainCount) * (index + 1));
                }
            }

            //Config All the Main Nodes Main
            mainCfgAddr = sladdrOffsetIndividual[mainCount, 0];
            // The mains' configuration goes after the last subnode region; block 0 of
            // nPackValuesList2 is rebuilt as its header: 0xAB, 0x00, 0xFF and the block count.
            nNoOfBlks = 0x0;
            nPackValuesList2[nNoOfBlks] = new List<byte>();
            nPackValuesList2[nNoOfBlks].Add(0xAB);
            nPackValuesList2[nNoOfBlks].Add(0x00);
            nPackValuesList2[nNoOfBlks].Add(0xFF);
            nPackValuesList2[nNoOfBlks].Add(0x00);

            // Target peripherals with ProgDuringDiscovery set are parsed in preset mode, so their
            // write blocks leave out the descriptor bytes.
            for (int periIndex = 0; periIndex < targetProperties.nConnectedToCount; periIndex++)
            {
                if (targetProperties.nConnectedTo[periIndex].Prop.ProgDuringDiscovery)
                {
                    try
                    {
                        _isPresetsRelatedSerialize = true;
                        if (ParsePeripheralConfigToConfigBlocks(targetProperties.nConnectedTo[periIndex].Prop.ProgrammingFile, ref nPackValuesList2, targetProperties.nConnectedTo[periIndex].Prop.I2CAddress, false, ref nNoOfBlks, sdkEvents) == 1)
                        {
                            MessageBox.Show("Could Not Open The Peridevice.dat File", "A2B", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                        }
                    }
                    catch
                    {
                        MessageBox.Show("Could Not Open The Peridevice.dat File", "A2B", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                    }
                }
            }

            // The block count is filled in after parsing, as for the subnode headers.
            nPackValuesList2[0][3] = nNoOfBlks;
            packWrite.SetDescription("Programming Main Node Setting");
            packWrite.address = (UInt32)mainCfgAddr;
            // Written with the same page logic and logged in EEPROMCommandInfo3 after the subnode
            // regions.
            function_status = EeepromWrite(ref nPackValuesList2, ref packWrite, ref EEPROMCommandInfo3, nNoOfBlks, sdkEvents, bSkipWrite);
            Thread.Sleep(sleepTime);

            if (!function_status)
            {
                return false;
            }

            // One address per node of each main: the main's own custom-identifier entry plus one
            // per subnode.
            int[][] customIdListAddr = new int[mainCount][];
            for (int i = 0; i < mainCount; i++)
            {
                customIdListAddr[i] = new int[nodeinfoSubnodecount[i] + 1]; //need to init the nodecount size, +1 for lvl5 addr of null consumption
            }

            // Sums every non-null slot of nPackValuesList2 to find where the mains' configuration
            // region ends.
            int mainCfgTotalBytes = 0;
            foreach (List<byte> block in nPackValuesList2)
            {
                if (block != null)
                {
                    mainCfgTotalBytes += block.Count;
                }
            }

            int L5EEPROMInitialAddress = 0;
            // The next 64-byte boundary after that sum is where custom-identifier data starts when
            // no stream tables are written.
            L5EEPROMInitialAddress = (int)((mainCfgAddr + mainCfgTotalBytes + 0x40L) & 0xFFFFFFC0L);

            ROMGenerate.ROMInfo EEPROMCommandInfoL4 = new ROMGenerate.ROMInfo();
            // When exported, stream tables take the space at that boundary and push the
            // custom-identifier data to just after them.
            if (A2BSystemExportPolicy.CanIncludeStreamInformationToDatFile)
            {
                int SumBytesStreamInformation = 0;
                foreach (List<byte> block in nPackValuesList2)
                {
                    if (block != null)
                    {
                        SumBytesStreamInformation += block.Count;
                    }
                }
                // The same boundary as L5EEPROMInitialAddress, computed from the same sum.
                int sladdrOffsetL5Base = (int)((mainCfgAddr + SumBytesStreamInformation + 0x40L) & 0xFFFFFFC0L);

                // The base is written big-endian into the header's last two bytes.
                int index_helper = nPackValuesList[nIndex].Count;
                nPackValuesList[0][index_helper - 2] = (byte)((sladdrOffsetL5Base & 0xFF00) >> 8);
                nPackValuesList[0][index_helper - 1] = (byte)(sladdrOffsetL5Base & 0xFF);

                // Positions of table entries relative to the start of the table being built, keyed
                // by stream ID, tunnel ID and node (-1 for the main, nID for subnodes); Add throws
                // on a repeated key.
                Dictionary<int, int> StreamIDOffsetDict = new Dictionary<int, int>();
                Dictionary<int, int> TunnelIDOffsetDict = new Dictionary<int, int>();
                Dictionary<int, int> DeviceAddrOffsetDict = new Dictionary<int, int>();

                // One table per main; each starts where the previous one ended, with no alignment.
                for (int index = 0; index < mainCount; index++)
                {
                    streamInfoBaseAddr[index] = sladdrOffsetL5Base;
                    nPackValuesList3[index] = new List<byte>();
                    uint tempIndex = mainIndex[index];
                    ADI_A2B_NODE pMainNode = (ADI_A2B_NODE)(_nwModel.SysNodes[(int)tempIndex]);

                    // Table header: 0xAB, 0x00, then placeholders for the table length, the
                    // stream-table address and the tunnel-table address, the node count N+1 and
                    // one address pair per node. All of them are filled in after the body is
                    // built.
                    nPackValuesList3[index].Add(0xAB);
                    nPackValuesList3[index].Add(0x00);

                    int lenIndexTSR, layout1Index, layout10Index, layout15Index;
                    lenIndexTSR = nPackValuesList3[index].Count; nPackValuesList3[index].AddRange(new byte[2]); // Length of the table.
                    layout1Index = nPackValuesList3[index].Count; nPackValuesList3[index].AddRange(new byte[2]); // Stream table offset.
                    layout10Index = nPackValuesList3[index].Count; nPackValuesList3[index].AddRange(new byte[2]); // Tunnel table offset.
                    int N_subnodes = pMainNode.nNumSubNodesContdToMainNode + 1;
                    nPackValuesList3[index].Add((byte)N_subnodes); // # Nodes
                    layout15Index = nPackValuesList3[index].Count; nPackValuesList3[index].AddRange(new byte[2 * N_subnodes]); //initialize for node offset.

                    // Stream table: 0xAB, a count byte, then one record per stream.
                    int StreamTableAddr = nPackValuesList3[index].Count;
                    nPackValuesList3[index].Add(0xAB);
                    int totalstreamcount = StreamInformationList.Count;
                    nPackValuesList3[index].Add((byte)totalstreamcount); // Stream count

                    for (int i = 0; i < totalstreamcount; i++)
                    {
                        ADI_A2B_STREAM streamProp = StreamInformationList[i];

                        // The record's position is kept so that node records can point at it.
                        StreamIDOffsetDict.Add(streamProp.StreamID, nPackValuesList3[index].Count);
                        nPackValuesList3[index].Add(0xAB);
                        nPackValuesList3[index].Add((byte)streamProp.StreamID);

                        // Names are ASCII, padded with zeros to 64 bytes; a longer name makes
                        // Array.Copy throw.
                        byte[] emptyBytes = new byte[64];
                        byte[] bytes = Encoding.ASCII.GetBytes(streamProp.StreamName);
                        int bytesLength = bytes.Count();
                        Array.Copy(bytes, emptyBytes, bytesLength);
                        nPackValuesList3[index].AddRange(emptyBytes);
                        //Sampling Rate
                        int samplingRate = streamProp.SamplingRate * 1000;
                        // SamplingRate times 1000 in three big-endian bytes: 48 becomes 48000,
                        // written as 0x00, 0xBB, 0x80.
                        byte[] tempSamplingRate = new byte[3];
                        tempSamplingRate[0] = (byte)(((samplingRate) & 0xFF0000) >> 16);
                        tempSamplingRate[1] = (byte)(((samplingRate) & 0xFF00) >> 8);
                        tempSamplingRate[2] = (byte)((samplingRate) & 0xFF);
                        nPackValuesList3[index].AddRange(tempSamplingRate);

                        // Width, channel count, channels to skip and source node ID, each cast to
                        // one byte, followed by the destination IDs with their count first.
                        nPackValuesList3[index].Add((byte)streamProp.nWidth);
                        nPackValuesList3[index].Add((byte)streamProp.nNumCh);
                        nPackValuesList3[index].Add((byte)streamProp.ChannelsToSkip);

                        //stream source node information
                        nPackValuesList3[index].Add((byte)streamProp.StreamSourceNodeID);

                        int total_dest_id = streamProp.DestID.Count;
                        nPackValuesList3[index].Add((byte)total_dest_id);

                        for (int id_index = 0; id_index < total_dest_id; id_index++)
                        {
                            nPackValuesList3[index].Add((byte)streamProp.DestID[id_index]);
                        }
                    }


                    // The tunnel table follows: 0xAB, a count, then for each tunnel its ID, a
                    // 64-byte name, the down and up slot counts, and the member IDs with their
                    // count first.
                    int DataTunnelAddr = nPackValuesList3[index].Count;
                    nPackValuesList3[index].Add(0xAB);
                    int totalTunnelCount = TunnelStreamList.Count;
                    nPackValuesList3[index].Add((byte)totalTunnelCount);
                    for (int i = 0; i < totalTunnelCount; i++)
                    {
                        ADI_A2B_TUNNEL_STREAM tunnelProp = TunnelStreamList[i];

                        TunnelIDOffsetDict.Add(tunnelProp.tunnelID, nPackValuesList3[index].Count);

                        nPackValuesList3[index].Add(0xAB);
                        nPackValuesList3[index].Add((byte)tunnelProp.tunnelID);

                        byte[] emptyBytes = new byte[64];
                        byte[] bytes = Encoding.ASCII.GetBytes(tunnelProp.tunnelName);
                        int bytesLength = bytes.Count();
                        Array.Copy(bytes, emptyBytes, bytesLength);
                        nPackValuesList3[index].AddRange(emptyBytes);

                        nPackValuesList3[index].Add((byte)tunnelProp.numDwnSlots);
                        nPackValuesList3[index].Add((byte)tunnelProp.numUpSlots);

                        // The member count comes from memberNode, while the IDs are read from
                        // memberNodeID index by index up to that count.
                        byte nodeCount = (byte)tunnelProp.memberNode.Count;
                        nPackValuesList3[index].Add((byte)nodeCount);
                        for (int member_index = 0; member_index < nodeCount; member_index++)
                        {
                            nPackValuesList3[index].Add((byte)tunnelProp.memberNodeID[member_index]);
                        }
                    }


                    // Main node record: 0xAB, fault flag, role byte 0xFF, a 64-byte name, then the
                    // consume, produce, pass-through and tunnel lists.
                    DeviceAddrOffsetDict.Add(-1, nPackValuesList3[index].Count);
                    nPackValuesList3[index].Add(0xAB);
                    // The flag is 1 when either leak list has entries, otherwise 0.
                    byte n_fault = (byte)((pMainNode.TunnelInfo.dwnstreamLeak.Count + pMainNode.TunnelInfo.UpstreamLeak.Count == 0) ? 0x00 : 0x01); // Indicator Of Limp Mode
                    nPackValuesList3[index].Add((byte)n_fault);
                    nPackValuesList3[index].Add((byte)(0xFF)); // NodeRole: Main
                    byte[] nodeNameBytes = new byte[64];
                    byte[] MainbytesName = Encoding.ASCII.GetBytes(pMainNode.Policy.NodeName);
                    Array.Copy(MainbytesName, nodeNameBytes, MainbytesName.Count());
                    nPackValuesList3[index].AddRange(nodeNameBytes);

                    // CONSUME channels
                    nPackValuesList3[index].Add((byte)(pMainNode.DwnSinkStreamList.Count + pMainNode.UpSinkStreamList.Count)); // consume channel count

                    // Each stream reference is four bytes: the stream record's address (base plus
                    // table offset, low 16 bits, big-endian), the node's slot index for that
                    // stream name, and a direction byte. A stream missing from the stream list or
                    // from the slot map throws KeyNotFoundException.
                    for (int AllDwnSink_index = 0; AllDwnSink_index < pMainNode.DwnSinkStreamList.Count; AllDwnSink_index++)
                    {
                        ADI_A2B_STREAM currInterval = pMainNode.DwnSinkStreamList[AllDwnSink_index];
                        byte[] tempstreamOffset = new byte[2];
                        // Example: base 0x0400 and record offset 0x0012 give 0x04, 0x12.
                        tempstreamOffset[0] = (byte)(((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF00) >> 8);
                        tempstreamOffset[1] = (byte)((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF);
                        nPackValuesList3[index].AddRange(tempstreamOffset);
                        int counter = pMainNode.DwnConsumeSlotIndexByName[currInterval.StreamName];

                        nPackValuesList3[index].Add((byte)counter);
                        nPackValuesList3[index].Add((byte)0x0); // dir 0x0(dwn).
                    }
                    // Upstream sinks follow with direction 1, all under the single count byte
                    // written before the downstream ones.
                    for (int AllUpSink_index = 0; AllUpSink_index < pMainNode.UpSinkStreamList.Count; AllUpSink_index++)
                    {
                        ADI_A2B_STREAM currInterval = pMainNode.UpSinkStreamList[AllUpSink_index];
                        byte[] tempstreamOffset = new byte[2];
                        tempstreamOffset[0] = (byte)(((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF00) >> 8);
                        tempstreamOffset[1] = (byte)((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF);
                        nPackValuesList3[index].AddRange(tempstreamOffset);
                        int counter = pMainNode.UpConsumeSlotIndexByName[currInterval.StreamName];

                        nPackValuesList3[index].Add((byte)counter);
                        nPackValuesList3[index].Add((byte)0x1); // dir 0x1(up).
                    }

                    // PRODUCE channels
                    nPackValuesList3[index].Add((byte)(pMainNode.DwnSourceStreamList.Count + pMainNode.UpSourceStreamList.Count));

                    // Produced streams use the contribute slot maps instead of the consume ones.
                    for (int AllDwnSource_index = 0; AllDwnSource_index < pMainNode.DwnSourceStreamList.Count; AllDwnSource_index++)
                    {
                        ADI_A2B_STREAM currInterval = pMainNode.DwnSourceStreamList[AllDwnSource_index];
                        byte[] tempstreamOffset = new byte[2];
                        tempstreamOffset[0] = (byte)(((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF00) >> 8);
                        tempstreamOffset[1] = (byte)((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF);
                        nPackValuesList3[index].AddRange(tempstreamOffset);
                        int counter = pMainNode.DwnContributeSlotIndexByName[currInterval.StreamName];

                        nPackValuesList3[index].Add((byte)counter);
                        nPackValuesList3[index].Add((byte)0x00); // dir 0x0(dwn).
                    }
                    for (int AllUpSource_index = 0; AllUpSource_index < pMainNode.UpSourceStreamList.Count; AllUpSource_index++)
                    {
                        ADI_A2B_STREAM currInterval = pMainNode.UpSourceStreamList[AllUpSource_index];
                        byte[] tempstreamOffset = new byte[2];
                        tempstreamOffset[0] = (byte)(((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF00) >> 8);
                        tempstreamOffset[1] = (byte)((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF);
                        nPackValuesList3[index].AddRange(tempstreamOffset);
                        int counter = pMainNode.UpContributeSlotIndexByName[currInterval.StreamName];

                        nPackValuesList3[index].Add((byte)counter);
                        nPackValuesList3[index].Add((byte)0x01); // dir 0x1(up).
                    }

                    // PASSTHROUGH
                    nPackValuesList3[index].Add((byte)pMainNode.PassDNStreamList.Count);

                    // The main lists only its downstream pass-through streams, under a count that
                    // covers only them.
                    for (int i_pass = 0; i_pass < pMainNode.PassDNStreamList.Count; i_pass++)
                    {
                        ADI_A2B_STREAM currInterval = pMainNode.PassDNStreamList[i_pass];
                        byte[] tempstreamOffset = new byte[2];
                        tempstreamOffset[0] = (byte)(((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF00) >> 8);
                        tempstreamOffset[1] = (byte)((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF);
                        nPackValuesList3[index].AddRange(tempstreamOffset);
                        int counter = pMainNode.PassDwnSlotIndexByName[currInterval.StreamName];

                        nPackValuesList3[index].Add((byte)counter);
                        nPackValuesList3[index].Add((byte)0x0); // dir 0x0(dwn).
                    }

                    //TUNNEL
                    if (pMainNode.TunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.ACTIVE && TunnelIDOffsetDict.Count > 0)
                    {
                        // The main records its tunnel only when it is an active participant and at
                        // least one tunnel was added to the table. The entry is the tunnel
                        // record's address plus the down and up start offsets.
                        nPackValuesList3[index].Add((byte)0x1); // number of data tunnel

                        ADI_A2B_TUNNEL_STREAM currInterval = pMainNode.TunnelInfo.tunnelstream;
                        byte[] tunnelidinfoOffset = new byte[2];
                        tunnelidinfoOffset[0] = (byte)(((sladdrOffsetL5Base + TunnelIDOffsetDict[currInterval.tunnelID]) & 0xFF00) >> 8);
                        tunnelidinfoOffset[1] = (byte)((sladdrOffsetL5Base + TunnelIDOffsetDict[currInterval.tunnelID]) & 0xFF);
                        nPackValuesList3[index].AddRange(tunnelidinfoOffset);

                        int counter = pMainNode.TunnelInfo.tunnelstream.dwnOffset;// Index of the data sample first starting slot in tunnel.
                        nPackValuesList3[index].Add((byte)counter); // tunnelslot
                        counter = pMainNode.TunnelInfo.tunnelstream.upOffset;// Index of the data sample first starting slot in tunnel.
                        nPackValuesList3[index].Add((byte)counter); // tunnelslot
                    }
                    else
                    {
                        // No tunnel is written as a single zero count.
                        nPackValuesList3[index].Add((byte)0x0); // number of data tunnel
                    }

                    // IRQ Binding
                    nPackValuesList3[index].Add((byte)0x0);

                    // Subnode records follow the main's, one per consecutive ID from the main's
                    // nID, and each is registered in DeviceAddrOffsetDict under its nID.
                    for (int subIndex = 0; subIndex < pMainNode.nNumSubNodesContdToMainNode; subIndex++)
                    {
                        ushort shSubNodeAddr = (ushort)(pMainNode.nID + subIndex);
                        int subnodeNumIndex;
                        if (GraphUtility.adi_a2b_getSubNodeIndex(_nwModel.SysNodes, shSubNodeAddr, out subnodeNumIndex))
                        {
                            ADI_A2B_NODE pSubNode = (ADI_A2B_NODE)(_nwModel.SysNodes[subnodeNumIndex]);

                            //Device Address
                            DeviceAddrOffsetDict.Add((int)pSubNode.nID, nPackValuesList3[index].Count);

                            // A subnode record has the main's layout, with the node ID in place of
                            // the role byte.
                            nPackValuesList3[index].Add(0xAB);
                            n_fault = (byte)((pSubNode.TunnelInfo.dwnstreamLeak.Count + pSubNode.TunnelInfo.UpstreamLeak.Count == 0) ? 0x00 : 0x01); // Indicator Of Limp Mode
                            nPackValuesList3[index].Add((byte)n_fault);
                            nPackValuesList3[index].Add((byte)(pSubNode.nID));
                            nodeNameBytes = new byte[64];
                            MainbytesName = Encoding.ASCII.GetBytes(pSubNode.Policy.NodeName);
                            Array.Copy(MainbytesName, nodeNameBytes, MainbytesName.Count());
                            nPackValuesList3[index].AddRange(nodeNameBytes);

                            // CONSUME CHANNELS SUBNODE
                            nPackValuesList3[index].Add((byte)(pSubNode.DwnSinkStreamList.Count + pSubNode.UpSinkStreamList.Count)); // consume channel count

                            for (int AllDwnSink_index = 0; AllDwnSink_index < pSubNode.DwnSinkStreamList.Count; AllDwnSink_index++)
                            {
                                ADI_A2B_STREAM currInterval = pSubNode.DwnSinkStreamList[AllDwnSink_index];
                                byte[] tempstreamOffset = new byte[2];
                                tempstreamOffset[0] = (byte)(((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF00) >> 8);
                                tempstreamOffset[1] = (byte)((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF);
                                nPackValuesList3[index].AddRange(tempstreamOffset);
                                int counter = pSubNode.DwnConsumeSlotIndexByName[currInterval.StreamName];

                                nPackValuesList3[index].Add((byte)counter);
                                nPackValuesList3[index].Add((byte)0x0); // dir 0x0(dwn).
                            }
                            for (int AllUpSink_index = 0; AllUpSink_index < pSubNode.UpSinkStreamList.Count; AllUpSink_index++)
                            {
                                ADI_A2B_STREAM currInterval = pSubNode.UpSinkStreamList[AllUpSink_index];
                                byte[] tempstreamOffset = new byte[2];
                                tempstreamOffset[0] = (byte)(((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF00) >> 8);
                                tempstreamOffset[1] = (byte)((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF);
                                nPackValuesList3[index].AddRange(tempstreamOffset);
                                int counter = pSubNode.UpConsumeSlotIndexByName[currInterval.StreamName];

                                nPackValuesList3[index].Add((byte)counter);
                                nPackValuesList3[index].Add((byte)0x1); // dir 0x1(up).
                            }

                            // PRODUCE channels Subnode
                            nPackValuesList3[index].Add((byte)(pSubNode.DwnSourceStreamList.Count + pSubNode.UpSourceStreamList.Count));
                            for (int AllDwnSource_index = 0; AllDwnSource_index < pSubNode.DwnSourceStreamList.Count; AllDwnSource_index++)
                            {
                                ADI_A2B_STREAM currInterval = pSubNode.DwnSourceStreamList[AllDwnSource_index];
                                byte[] tempstreamOffset = new byte[2];
                                tempstreamOffset[0] = (byte)(((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF00) >> 8);
                                tempstreamOffset[1] = (byte)((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF);
                                nPackValuesList3[index].AddRange(tempstreamOffset);
                                int counter = pSubNode.DwnContributeSlotIndexByName[currInterval.StreamName];

                                nPackValuesList3[index].Add((byte)counter);
                                nPackValuesList3[index].Add((byte)0x00); // dir 0x0(dwn).
                            }
                            for (int AllUpSource_index = 0; AllUpSource_index < pSubNode.UpSourceStreamList.Count; AllUpSource_index++)
                            {
                                ADI_A2B_STREAM currInterval = pSubNode.UpSourceStreamList[AllUpSource_index];
                                byte[] tempstreamOffset = new byte[2];
                                tempstreamOffset[0] = (byte)(((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF00) >> 8);
                                tempstreamOffset[1] = (byte)((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF);
                                nPackValuesList3[index].AddRange(tempstreamOffset);
                                int counter = pSubNode.UpContributeSlotIndexByName[currInterval.StreamName];

                                nPackValuesList3[index].Add((byte)counter);
                                nPackValuesList3[index].Add((byte)0x01); // dir 0x1(up).
                            }

                            // PASSTHROUGH
                            nPackValuesList3[index].Add((byte)(pSubNode.PassDNStreamList.Count + pSubNode.PassUPStreamList.Count));  // pass through

                            // Subnodes list downstream and then upstream pass-through streams
                            // under one count.
                            for (int i_pass = 0; i_pass < pSubNode.PassDNStreamList.Count; i_pass++)
                            {
                                ADI_A2B_STREAM currInterval = pSubNode.PassDNStreamList[i_pass];
                                byte[] tempstreamOffset = new byte[2];
                                tempstreamOffset[0] = (byte)(((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF00) >> 8);
                                tempstreamOffset[1] = (byte)((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF);
                                nPackValuesList3[index].AddRange(tempstreamOffset);
                                int counter = pSubNode.PassDwnSlotIndexByName[currInterval.StreamName];

                                nPackValuesList3[index].Add((byte)counter);
                                nPackValuesList3[index].Add((byte)0x0); // dir 0x0(dwn).
                            }
                            for (int i_pass = 0; i_pass < pSubNode.PassUPStreamList.Count; i_pass++)
                            {
                                ADI_A2B_STREAM currInterval = pSubNode.PassUPStreamList[i_pass];
                                byte[] tempstreamOffset = new byte[2];
                                tempstreamOffset[0] = (byte)(((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF00) >> 8);
                                tempstreamOffset[1] = (byte)((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF);
                                nPackValuesList3[index].AddRange(tempstreamOffset);
                                int counter = pSubNode.PassUpSlotIndexByName[currInterval.StreamName];

                                nPackValuesList3[index].Add((byte)counter);
                                nPackValuesList3[index].Add((byte)0x1); // dir 0x1(up).
                            }

                            //TUNNEL
                            if (pSubNode.TunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.ACTIVE)
                            {
                                // An active subnode records its tunnel; the tunnel's ID must be in
                                // the tunnel table, or the lookup throws.
                                nPackValuesList3[index].Add((byte)0x1); // number of data tunnel

                                ADI_A2B_TUNNEL_STREAM currInterval = pSubNode.TunnelInfo.tunnelstream;
                                byte[] tunnelidinfoOffset = new byte[2];
                                tunnelidinfoOffset[0] = (byte)(((sladdrOffsetL5Base + TunnelIDOffsetDict[currInterval.tunnelID]) & 0xFF00) >> 8);
                                tunnelidinfoOffset[1] = (byte)((sladdrOffsetL5Base + TunnelIDOffsetDict[currInterval.tunnelID]) & 0xFF);
                                nPackValuesList3[index].AddRange(tunnelidinfoOffset);

                                int counter = pSubNode.TunnelInfo.tunnelstream.dwnOffset;// Index of the data sample first starting slot in tunnel.
                                nPackValuesList3[index].Add((byte)counter); // tunnelslot
                                counter = pSubNode.TunnelInfo.tunnelstream.upOffset;// Index of the data sample first starting slot in tunnel.
                                nPackValuesList3[index].Add((byte)counter); // tunnelslot
                            }
                            else
                            {
                                nPackValuesList3[index].Add((byte)0x0); // number of data tunnel
                            }

                            // Counts the tunnels that pass through this subnode: the tunnel has
                            // members, this node is not one of them, and its ID lies strictly
                            // between the first and last member IDs. With members 1 and 4, nodes 2
                            // and 3 count it.
                            byte nbroftunnels = 0x00;
                            foreach (ADI_A2B_TUNNEL_STREAM curTunnel in TunnelStreamList)
                            {
                                if ((curTunnel.memberNode.Count != 0) &&
                                    (!(curTunnel.memberNode.ContainsValue((int)pSubNode.nID))))
                                {
                                    if ((pSubNode.nID > curTunnel.memberNodeID[0]) && (pSubNode.nID < curTunnel.memberNodeID[(curTunnel.memberNode.Count) - 1]))
                                    {
                                        nbroftunnels++;
                                    }
                                }
                            }
                            // Count of pass-through tunnels, written before the entries.
                            nPackValuesList3[index].Add(nbroftunnels);

                            // The second pass uses the same test, so the entries match the count
                            // just written; each entry is the tunnel record's address plus its
                            // down and up offsets.
                            foreach (ADI_A2B_TUNNEL_STREAM curTunnel in TunnelStreamList)
                            {
                                if ((curTunnel.memberNode.Count != 0) &&
                                    (!(curTunnel.memberNode.ContainsValue((int)pSubNode.nID))))
                                {
                                    if ((pSubNode.nID > curTunnel.memberNodeID[0]) && (pSubNode.nID < curTunnel.memberNodeID[(curTunnel.memberNode.Count) - 1]))
                                    {
                                        byte[] tunnelidinfoOffset = new byte[2];
                                        tunnelidinfoOffset[0] = (byte)(((sladdrOffsetL5Base + TunnelIDOffsetDict[curTunnel.tunnelID]) & 0xFF00) >> 8);
                                        tunnelidinfoOffset[1] = (byte)((sladdrOffsetL5Base + TunnelIDOffsetDict[curTunnel.tunnelID]) & 0xFF);
                                        nPackValuesList3[index].AddRange(tunnelidinfoOffset);

                                        var counter = curTunnel.dwnOffset;// Index of the data sample first starting slot in tunnel.
                                        nPackValuesList3[index].Add((byte)counter); // tunnelslot
                                        counter = curTunnel.upOffset;// Index of the data sample first starting slot in tunnel.
                                        nPackValuesList3[index].Add((byte)counter); // tunnelslot
                                    }
                                }
                            }
                        }
                    }

                    // write back
                    // [0] length
                    nPackValuesList3[index][lenIndexTSR] = (byte)(((nPackValuesList3[index].Count) & 0xFF00) >> 8);
                    // The length field is the whole table's byte count, big-endian, written only
                    // now that the table is complete.
                    nPackValuesList3[index][lenIndexTSR + 1] = (byte)((nPackValuesList3[index].Count) & 0xFF);

                    // node information offsets
                    nPackValuesList3[index][layout15Index] = (byte)(((DeviceAddrOffsetDict[-1] + sladdrOffsetL5Base) & 0xFF00) >> 8);
                    // Node addresses become absolute, the main's record first and then each
                    // subnode's, read from DeviceAddrOffsetDict by subIndex.
                    nPackValuesList3[index][layout15Index + 1] = (byte)((DeviceAddrOffsetDict[-1] + sladdrOffsetL5Base) & 0xFF);
                    for (int subIndex = 0; subIndex < pMainNode.nNumSubNodesContdToMainNode; subIndex++)
                    {
                        nPackValuesList3[index][layout15Index + 2 + 2 * subIndex] = (byte)(((DeviceAddrOffsetDict[subIndex] + sladdrOffsetL5Base) & 0xFF00) >> 8);
                        nPackValuesList3[index][layout15Index + 2 + 2 * subIndex + 1] = (byte)((DeviceAddrOffsetDict[subIndex] + sladdrOffsetL5Base) & 0xFF);
                    }

                    // [1] stream table
                    nPackValuesList3[index][layout1Index] = (byte)(((sladdrOffsetL5Base + StreamTableAddr) & 0xFF00) >> 8);
                    // The stream-table and tunnel-table addresses are absolute as well.
                    nPackValuesList3[index][layout1Index + 1] = (byte)((sladdrOffsetL5Base + StreamTableAddr) & 0xFF);

                    // [2] tunnel table
                    nPackValuesList3[index][layout10Index] = (byte)(((sladdrOffsetL5Base + DataTunnelAddr) & 0xFF00) >> 8);
                    nPackValuesList3[index][layout10Index + 1] = (byte)((sladdrOffsetL5Base + DataTunnelAddr) & 0xFF);

                    //increment for subsequent writes.
                    sladdrOffsetL5Base += nPackValuesList3[index].Count;
                    // The next table, and the custom-identifier data, start directly after this
                    // table.
                    L5EEPROMInitialAddress = sladdrOffsetL5Base;
                }

                packWrite.SetDescription("Programming Stream Tunnel Information");
                // All tables are written as one run from the first table's address; mainCount - 1
                // is the index of the last block.
                packWrite.address = (UInt32)streamInfoBaseAddr[0];
                function_status = EeepromWrite(ref nPackValuesList3, ref packWrite, ref EEPROMCommandInfoL4, mainCount - 1, sdkEvents, bSkipWrite);
                Thread.Sleep(sleepTime);
            }

            // The first main's custom-identifier chain starts at the default boundary or right
            // after the stream tables.
            customIdListAddr[0][0] = L5EEPROMInitialAddress;

            // handle watchdog & caution file.
            List<byte>[][] CustomIdList = new List<byte>[mainCount][];

            // initialize the CustomIdList appropriately
            for (int i = 0; i < mainCount; i++)
            {
                // One list per node of each main, with the main's entry first.
                CustomIdList[i] = new List<byte>[nodeinfoSubnodecount[i] + 1];
                for (int j = 0; j < (nodeinfoSubnodecount[i] + 1); j++)
                {
                    CustomIdList[i][j] = new List<byte>();
                }
            }


            for (int i = 0; i < mainCount; i++)
            {
                uint tempIndex = mainIndex[i];
                ADI_A2B_NODE pMainNode = (ADI_A2B_NODE)(_nwModel.SysNodes[(int)tempIndex]);
                // Each main's entry starts with 0xAB before its record; Flatten2DArrList later
                // moves that entry's address past this byte.
                CustomIdList[i][0].Add(0xAB);
                // Each main's byte total accumulates in nPackValuesList1Offset[i].
                UpdateCustomIdList(CustomIdList, pMainNode, i, 0, ref nPackValuesList1Offset[i], sdkEvents);
                for (int j = 0; j < pMainNode.nNumSubNodesContdToMainNode; j++)
                {
                    ushort shSubNodeAddr = (ushort)(pMainNode.nID + j);
                    int subnodeNumIndex;
                    if (GraphUtility.adi_a2b_getSubNodeIndex(_nwModel.SysNodes, shSubNodeAddr, out subnodeNumIndex))
                    {
                        ADI_A2B_NODE pSubNode = (ADI_A2B_NODE)(_nwModel.SysNodes[subnodeNumIndex]);
                        UpdateCustomIdList(CustomIdList, pSubNode, i, (j + 1), ref nPackValuesList1Offset[i], sdkEvents);
                    }
                }
            }

            // Flattening also fills each row's addresses by chaining from its first entry.
            List<byte>[] nPackValuesList3Squash = Flatten2DArrList(CustomIdList, ref customIdListAddr); // squash them all to be allocated to 1D lvl 4 packs and addr

            // copy the custom identifier offsets
            for (int i = 0; i < mainCount; i++)
            {
                for (int j = 0; j < nodeinfoSubnodecount[i] + 1; j++)
                {
                    // SubNodeAddrOffset walks the custom-identifier address pairs of the node-info
                    // block, writing the most significant byte first.
                    nPackValuesList1[i][SubNodeAddrOffset++] = ShortToByte.GetMsb(customIdListAddr[i][j]);
                    nPackValuesList1[i][SubNodeAddrOffset++] = ShortToByte.GetLsb(customIdListAddr[i][j]);
                }

                // Total custom-identifier bytes plus one, cast to one byte.
                nPackValuesList1[i][nPackValuesListxMainOffset] = (byte)(nPackValuesList1Offset[i] + 1);
            }

            // copy the main and subnode configuration offsets
            int pos;
            for (int index = 0; index < mainCount; index++)
            {
                uint tempIndex = mainIndex[index];
                ADI_A2B_NODE pMainNode = (ADI_A2B_NODE)(_nwModel.SysNodes[(int)tempIndex]);
                // The mains' configuration address and each subnode's region address fill the
                // pairs reserved at CTYPEIndex.
                nPackValuesList1[index][CTYPEIndex] = ShortToByte.GetMsb(mainCfgAddr);
                nPackValuesList1[index][CTYPEIndex + 1] = ShortToByte.GetLsb(mainCfgAddr);
                for (int j = 0; j < pMainNode.nNumSubNodesContdToMainNode; j++)
                {
                    nPackValuesList1[index][2 * (j + 1) + CTYPEIndex] = ShortToByte.GetMsb(sladdrOffsetIndividual[index, j]);
                    nPackValuesList1[index][2 * (j + 1) + CTYPEIndex + 1] = ShortToByte.GetLsb(sladdrOffsetIndividual[index, j]);
                }

                CRCval0 = 0xFF;
                // pos steps back over the N+1 address pairs, the CRC slot itself and the final two
                // bytes, landing on the placeholder after the encoded data; the CRC covers every
                // byte before it.
                pos = nPackValuesList1[index].Count - ((pMainNode.nNumSubNodesContdToMainNode + 1) * 2 + 1) - 2;
                for (int CRCIndex = 0; CRCIndex < pos; CRCIndex++)
                {
                    CRCval0 = CalculateCRC8(CRCval0, nPackValuesList1[index].ElementAt(CRCIndex));
                }
                nPackValuesList1[index][pos] = (byte)CRCval0;

                CRCval0 = 0xFF;
                // The second CRC covers the custom-identifier pairs and the count byte and goes
                // into the last byte.
                for (int CRCIndex = crcStartIndex; CRCIndex < nPackValuesList1[index].Count - 1; CRCIndex++)
                {
                    CRCval0 = CalculateCRC8(CRCval0, nPackValuesList1[index].ElementAt(CRCIndex));
                }

                pos = nPackValuesList1[index].Count - 1;
                nPackValuesList1[index][pos] = (byte)CRCval0;
            }

            ROMGenerate.ROMInfo EEPROMCommandInfo = new ROMGenerate.ROMInfo();

            packWrite.SetDescription("Programming Main Node Scratchpad 1");
            // Custom-identifier data is written from one byte before the flattened first address,
            // which is where the leading 0xAB sits.
            packWrite.address = (uint)(customIdListAddr[0][0] - 1);
            // Every flattened list is one block; Length - 1 is the index of the last one.
            function_status = EeepromWrite(ref nPackValuesList3Squash, ref packWrite, ref EEPROMCommandInfo, nPackValuesList3Squash.Length - 1, sdkEvents, bSkipWrite);
            Thread.Sleep(sleepTime);

            if (!function_status)
            {
                return false;
            }

            ROMGenerate.ROMInfo EEPROMCommandInfo1 = new ROMGenerate.ROMInfo();
            packWrite.SetDescription("Programming Write Main Nodes CFG Offset");
            // Node-info blocks are written back to back from 64, now that all their addresses and
            // CRCs are filled in.
            packWrite.address = (uint)sladdrOffset[0];

            function_status = EeepromWrite(ref nPackValuesList1, ref packWrite, ref EEPROMCommandInfo1, mainCount - 1, sdkEvents, bSkipWrite);
            Thread.Sleep(sleepTime);

            if (!function_status)
            {
                return false;
            }

            if (_progressUpdateFunc != null)
            {
                //progressBar update
                _progressUpdateFunc(75);
            }

            ROMGenerate.ROMInfo EEPROMCommandInfo2 = new ROMGenerate.ROMInfo();

            //Figure out the check sum of the header
            CRCval0 = 0xFF;
            // The header CRC covers the first Count - 4 bytes and is stored in the single byte
            // after the address pairs.
            for (int index = 0; index < nPackValuesList[0].Count - 4; index++)
            {
                CRCval0 = CalculateCRC8(CRCval0, nPackValuesList[0].ElementAt(index));
            }
            nPackValuesList[0][nPackValuesList[0].Count - 4] = (byte)CRCval0;

            CRCval0 = 0xFF;
            // A second CRC covers the two bytes at tmpIdxTablesize and is stored in the header's
            // final byte.
            for (int index = tmpIdxTablesize; index < tmpIdxTablesize + 2; index++)
            {
                CRCval0 = CalculateCRC8(CRCval0, nPackValuesList[0].ElementAt(index));
            }
            nPackValuesList[0][nPackValuesList[0].Count - 1] = (byte)CRCval0;

            packWrite.SetDescription("Programming Main Node Scratchpad ");
            // The header goes to address 0 last, so it is written only after every region it
            // points to has been written successfully.
            packWrite.address = 0;
            function_status = EeepromWrite(ref nPackValuesList, ref packWrite, ref EEPROMCommandInfo2, 0, sdkEvents, bSkipWrite);
            Thread.Sleep(sleepTime);

            if (!function_status)
            {
                return false;
            }

            if (_progressUpdateFunc != null)
            {
                //progressBar update
                _progressUpdateFunc(99);
            }

            // Logs are collected in the order header, node-info, configuration and
            // custom-identifier, then the stream tables when they are exported.
            if (EEPROMFile != null)
            {
                EEPROMFile.Add(EEPROMCommandInfo2);
                EEPROMFile.Add(EEPROMCommandInfo1);
                EEPROMFile.Add(EEPROMCommandInfo3);
                EEPROMFile.Add(EEPROMCommandInfo);

                if (A2BSystemExportPolicy.CanIncludeStreamInformationToDatFile)
                {
                    EEPROMFile.Add(EEPROMCommandInfoL4);
                }
            }

            return function_status;
        }

        /// <summary>
        /// Same image layout as ProgramE2Prom, but the nodes come from _a2bNodesPresetList and each
        /// main has its own target-properties entry. The header's second byte is 0x03, and
        /// positions inside each node-info block are kept per main. Subnode lookups for
        /// custom-identifier data still read _nwModel, and real writes still go through the
        /// hardware access that E2PromPreCfg stores.
        /// </summary>
        public bool ProgramE2PromMultiMain(bool bSkipWrite, IA2bAccess a2bAccess, A2bSdkEvents sdkEvents, ArrayList EEPROMFile = null, bool bMultiMainExport = false)
        {
            List<byte>[] nPackValuesList = new List<byte>[256];
            List<byte>[] nPackValuesList1 = new List<byte>[256];
            List<byte>[] nPackValuesList2 = new List<byte>[256];
            List<byte>[] nPackValuesList3 = new List<byte>[256];
            int nIndex = 0;
            int sleepTime = 50;
            // Indices of the mains in _a2bNodesPresetList; there is room for four.
            uint[] mainIndex = new uint[4];
            nPackValuesList[nIndex] = new List<byte>();

            int[] sladdrOffset = new int[4];
            int[,] sladdrOffsetIndividual = new int[5, 18]; // 5 mains, 17 subnodes.
            int[] streamInfoBaseAddr = new int[4];
            int mainCfgAddr;
            int CTYPEIndex = 0, tmpIdxTablesize = 0;

            int CRCval0 = 0xFF;
            bool function_status = true;

            if (bSkipWrite)
                sleepTime = 0;


            ADI_A2B_TARGET_PROPERTIES[] targetProperties;

            // One target-properties object per main, indexed in the same order as mainIndex.
            GraphUtility.getTargetPropertiesObj(_a2bNodesPresetList, out targetProperties);
            GraphUtility.UpdateSubNodesConnectedToMainNode(_a2bNodesPresetList, false);

            int mainCount = 0;
            mainCount = SharedGraphUtility.getAlltheMainNodes(_a2bNodesPresetList, ref mainIndex);

            /* Update header to Scratchpad */
            nPackValuesList[nIndex].Add(0xAB);
            // The header differs from the single-main layout only in this second byte.
            nPackValuesList[nIndex].Add(0x03);

            nPackValuesList[nIndex].Add(0xAD);
            // Product and version IDs come from the first main found in the preset list.
            byte val = (byte)((ADI_A2B_NODE)_a2bNodesPresetList[(int)(mainIndex.FirstOrDefault())]).oProperties.nIDRegister.nREG_A2B_PRODUCT;
            nPackValuesList[nIndex].Add(val);
            val = (byte)((ADI_A2B_NODE)_a2bNodesPresetList[(int)(mainIndex.FirstOrDefault())]).oProperties.nIDRegister.nREG_A2B_VERSION;
            nPackValuesList[nIndex].Add(val);

            nPackValuesList[nIndex].Add((byte)((A2BSystemExportPolicy.CanIncludeStreamInformationToDatFile) ? 0x01 : 0x00));

            nPackValuesList[nIndex].Add((byte)mainCount);

            nPackValuesList[nIndex].Add(0x35);

            //compute sub-nodes addresses within nPackValues1
            int nodeInfoAddrOffsetIndex = nPackValuesList[nIndex].Count;
            nPackValuesList[nIndex].Add((byte)0); nPackValuesList[nIndex].Add((byte)0x11);
            nPackValuesList[nIndex].Add((byte)0); nPackValuesList[nIndex].Add((byte)0x00);
            nPackValuesList[nIndex].Add((byte)0); nPackValuesList[nIndex].Add((byte)0x00);
            nPackValuesList[nIndex].Add((byte)0); nPackValuesList[nIndex].Add((byte)0x00);
            nPackValuesList[nIndex].Add((byte)0x00);

            tmpIdxTablesize = nPackValuesList[nIndex].Count;
            nPackValuesList[nIndex].Add((byte)0x00); nPackValuesList[nIndex].Add((byte)0x00);
            nPackValuesList[nIndex].Add((byte)0x00);

            // Node-info blocks start at byte 64, as in the single-main layout.
            sladdrOffset[0] = 64; //64 bytes reserved for Header

            //Calc all the Other Nodes Main Node data address
            UInt16[] nodeinfoSubnodecount = new UInt16[mainCount];
            int[] nPackValuesList1Offset = new int[mainCount];
            // Per-main copies of the positions that the single-main path keeps in shared
            // variables, so each main's placeholders are filled in at that main's own positions.
            int[] SubNodeAddrOffset = new int[mainCount];
            int[] crcStartIndex = new int[mainCount];
            int[] nPackValuesListxMainOffset = new int[mainCount];

            // Builds each main's node-info block with placeholders, in the same layout as the
            // single-main path.
            for (int iterMain = 0; iterMain < mainCount; iterMain++)
            {
                nPackValuesList1[iterMain] = new List<byte>();

                //Node ID in Chain Index
                uint tempIndex = mainIndex[iterMain];
                ADI_A2B_NODE pMainNode = (ADI_A2B_NODE)(_a2bNodesPresetList[(int)tempIndex]);

                //indicate its a logical Node
                nPackValuesList1[iterMain].Add(0xAB);

                //write out its I2C address
                nPackValuesList1[iterMain].Add((byte)pMainNode.oProperties.nMainNodeI2CAddress);

                //Fault diag
                byte faultInfo = 0, nNumAttempts = 0, uRetryIntervalLSB = 0, uRetryIntervalMSB = 0;

                // The fault settings come from this main's own target properties.
                if (targetProperties[iterMain].NwPolicy.oLineFaultDbSettings.bEnablePostDiscFaultDiag)
                {
                    faultInfo |= 1;
                }
                if (targetProperties[iterMain].NwPolicy.oLineFaultDbSettings.bAutoDiscforInDiscFault)
                {
                    faultInfo |= 1 << 1;
                }
                if (targetProperties[iterMain].NwPolicy.oLineFaultDbSettings.bAutoDiscoveryOnPDFault)
                {
                    faultInfo |= 1 << 2;
                }

                nNumAttempts = (byte)targetProperties[iterMain].NwPolicy.oLineFaultDbSettings.nNumAttemptsCritical;
                uRetryIntervalLSB = (byte)(targetProperties[iterMain].NwPolicy.oLineFaultDbSettings.RediscoveryInterval & 0xFF); //convert to byte
                uRetryIntervalMSB = (byte)(targetProperties[iterMain].NwPolicy.oLineFaultDbSettings.RediscoveryInterval >> 8); //convert to byte

                nPackValuesList1[iterMain].Add(faultInfo);
                nPackValuesList1[iterMain].Add(nNumAttempts);
                nPackValuesList1[iterMain].Add(uRetryIntervalLSB);
                nPackValuesList1[iterMain].Add(uRetryIntervalMSB);

                nPackValuesList1[iterMain].Add((byte)pMainNode.nNumSubNodesContdToMainNode);

                //register the index of the main node configuration pointer
                CTYPEIndex = nPackValuesList1[iterMain].Count;
                nPackValuesList1[iterMain].Add(0x00);
                nPackValuesList1[iterMain].Add(0x00);

                //we need to reserve space for the pointers to the other subnodes data
                nodeinfoSubnodecount[iterMain] = pMainNode.nNumSubNodesContdToMainNode;
                for (int iterSub = 0; iterSub < pMainNode.nNumSubNodesContdToMainNode; iterSub++)
                {
                    nPackValuesList1[iterMain].Add(0x00);
                    nPackValuesList1[iterMain].Add(0x00);
                }

                byte[] powerBuffer = new byte[4096]; // alloc bufs

                int ppLen = 0;
                bdd_Network provisionalInfo = new bdd_Network();
                // Encodes from this main's own target properties and its part of the preset list.
                GraphUtility.PopulateBDD(ref provisionalInfo, _a2bNodesPresetList, (int)tempIndex, targetProperties[iterMain], a2bAccess.a2bInterface); // connect to provisional data

                UnsafeNativeA2BStackMethods.a2b_network_pb2_encode(provisionalInfo, powerBuffer, ref ppLen);

                // info about the buffer lengths for provisional options
                nPackValuesList1[iterMain].Add(ShortToByte.GetMsb(ppLen));
                nPackValuesList1[iterMain].Add(ShortToByte.GetLsb(ppLen));

                byte[] powerBufferTrunc = new byte[ppLen];
                Array.Copy(powerBuffer, powerBufferTrunc, ppLen);
                nPackValuesList1[iterMain].AddRange(powerBufferTrunc); // add to pack

                nPackValuesList1[iterMain].Add(0x00);

                //reserve the pointers to the custom identifier data of all the nodes
                SubNodeAddrOffset[iterMain] = crcStartIndex[iterMain] = nPackValuesList1[iterMain].Count;

                for (int iterSub = 0; iterSub < pMainNode.nNumSubNodesContdToMainNode + 1; iterSub++)
                {
                    nPackValuesList1[iterMain].Add(0x00); nPackValuesList1[iterMain].Add(0x00);
                }
                nPackValuesListxMainOffset[iterMain] = nPackValuesList1[iterMain].Count;
                nPackValuesList1[iterMain].Add(0x00); nPackValuesList1[iterMain].Add(0x00);
            }

            for (int iter = 1; iter < mainCount; iter++)
            {
                sladdrOffset[iter] = sladdrOffset[iter - 1] + nPackValuesList1[iter - 1].Count;
            }

            // Configuration data starts at the first 64-byte boundary beyond the last node-info
            // block.
            sladdrOffsetIndividual[0, 0] = (int)((sladdrOffset[mainCount - 1] + nPackValuesList1[mainCount - 1].Count + 0x40L) & 0xFFFFFFC0L);
            for (int index = 0; index < mainCount; index++)
            {
                /* Update NodeInfo */
                nPackValuesList[0][nodeInfoAddrOffsetIndex++] = ShortToByte.GetMsb(sladdrOffset[index]);
                nPackValuesList[0][nodeInfoAddrOffsetIndex++] = ShortToByte.GetLsb(sladdrOffset[index]);
            }

            A2bSdkPackage packWrite = new A2bSdkPackage();

            ROMGenerate.ROMInfo EEPROMCommandInfo3 = new ROMGenerate.ROMInfo(); //EEPROM Lvl3.

            //programEEPROM for mainAddresses
            packWrite.deviceAddress = _i2cAddress << 1;
            // Same page-write settings as the single-main path.
            packWrite.AddrByteLength = 2;
            packWrite.RegByteLength = 1;
            packWrite.SplitDealy = 50;


            byte nNoOfBlks = 0x0;
            // Lays out each main's subnode configuration regions, each on a 64-byte boundary after
            // the previous one.
            for (int index = 0; index < mainCount; index++)
            {
                uint tempIndex = mainIndex[index];
                ADI_A2B_NODE pMainNode = (ADI_A2B_NODE)(_a2bNodesPresetList[(int)tempIndex]);
                //MainNode then Subnode
                int subIndex;
                for (subIndex = 0; subIndex < pMainNode.nNumSubNodesContdToMainNode; subIndex++)
                {
                    // Subnodes are found by consecutive IDs from the main's nID in the preset
                    // list.
                    ushort shSubNodeAddr = (ushort)(pMainNode.nID + subIndex);
                    int subnodeNumIndex;
                    if (GraphUtility.adi_a2b_getSubNodeIndex(_a2bNodesPresetList, shSubNodeAddr, out subnodeNumIndex))
                    {
                        ADI_A2B_NODE pSubNode = (ADI_A2B_NODE)(_a2bNodesPresetList[subnodeNumIndex]);
                        nNoOfBlks = 0x0;
                        nPackValuesList2 = new List<byte>[256];
                        nPackValuesList2[nNoOfBlks] = new List<byte>();
                        nPackValuesList2[nNoOfBlks].Add(0xAB);
                        nPackValuesList2[nNoOfBlks].Add((byte)((pSubNode.nID & 0xFF00) >> 8));
                        nPackValuesList2[nNoOfBlks].Add((byte)(pSubNode.nID & 0x00FF));

                        {
                            //Configure Peripheral IC Address
                            nPackValuesList2[nNoOfBlks].Add(0x00); //Node Start Address
                            // Every peripheral with ProgDuringDiscovery set is parsed here, with
                            // no interface-based exclusion.
                            for (int periIndex = 0; periIndex < pSubNode.nConnectedToCount; periIndex++)
                            {
                                if (pSubNode.nConnectedTo[periIndex].Prop.ProgDuringDiscovery == true)
                                {
                                    {
                                        try
                                        {
                                            ushort GeneralCtlValInROM;
                                            //Initialize Register Values
                                            if (pSubNode.nConnectedTo[periIndex].Prop.PeriDevInterface == ADI_A2B_PERI_DEVICE_INTERFACE.SPI)
                                            {
                                                ushort SPIMode = (ushort)pSubNode.nConnectedTo[periIndex].Prop.ProgMode;
                                                // SPI control byte: address bits 0-2 moved into bits
                                                // 4-6, the mode in bits 0-3, and bit 7 set.
                                                GeneralCtlValInROM = (ushort)(((pSubNode.nConnectedTo[periIndex].Prop.I2CAddress << 4) & 0x70) | (SPIMode & 0x0F) | 0x80);
                                            }
                                            else
                                            {
                                                GeneralCtlValInROM = pSubNode.nConnectedTo[periIndex].Prop.I2CAddress;
                                            }

                                            // Subnode scripts use the full format with descriptor
                                            // bytes, and CRC off.
                                            _isPresetsRelatedSerialize = false;
                                            if (ParsePeripheralConfigToConfigBlocks(pSubNode.nConnectedTo[periIndex].Prop.ProgrammingFile, ref nPackValuesList2, GeneralCtlValInROM, false, ref nNoOfBlks, sdkEvents) == 1)
                                            {
                                                MessageBox.Show("Could Not Open The Peridevice.dat File", "A2B", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                                            }
                                        }
                                        catch
                                        {
                                            MessageBox.Show("Could Not Open The Peridevice.dat File", "A2B", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                                        }
                                    }
                                }
                            }

                            nPackValuesList2[0][3] = nNoOfBlks;
                            packWrite.SetDescription("Programming Subnode CFG " + pSubNode.nID.ToString());
                            packWrite.address = (UInt32)sladdrOffsetIndividual[index, subIndex];

                            function_status = EeepromWrite(ref nPackValuesList2, ref packWrite, ref EEPROMCommandInfo3, nNoOfBlks, sdkEvents, bSkipWrite);
                            Thread.Sleep(sleepTime);

                            if (!function_status)
                            {
                                return false;
                            }

                            {
                                int SubNodeTotalBytes = 0;
                                foreach (List<byte> block in nPackValuesList2)
                                {
                                    if (block != null)
                                    {
                                        SubNodeTotalBytes += block.Count;
                                    }
                                }
                                // The next region starts on the 64-byte boundary after this
                                // region's bytes.
                                sladdrOffsetIndividual[index, subIndex + 1] = (int)((sladdrOffsetIndividual[index, subIndex] + SubNodeTotalBytes + 0x40L) & 0xFFFFFFC0L);
                            }
                        }
                    }
                }
                // The next main's first region follows this main's last.
                sladdrOffsetIndividual[index + 1, 0] = sladdrOffsetIndividual[index, subIndex];
                //progressBar update

                if (_progressUpdateFunc != null)
                {
                    // Integer progress up to 50, divided evenly among the mains.
                    _progressUpdateFunc((50 / mainCount) * (index + 1));
                }
            }

            //Config All the Main Nodes Main
            mainCfgAddr = sladdrOffsetIndividual[mainCount, 0];
            // The mains' configuration header is rebuilt in block 0, after the last subnode
            // region.
            nNoOfBlks = 0x0;
            nPackValuesList2[nNoOfBlks] = new List<byte>();
            nPackValuesList2[nNoOfBlks].Add(0xAB);
            nPackValuesList2[nNoOfBlks].Add(0x00);
            nPackValuesList2[nNoOfBlks].Add(0xFF);
            nPackValuesList2[nNoOfBlks].Add(0x00);

            // The mains' configuration parses only the first target's peripherals, in preset mode.
            for (int periIndex = 0; periIndex < targetProperties[0].nConnectedToCount; periIndex++)
            {
                if (targetProperties[0].nConnectedTo[periIndex].Prop.ProgDuringDiscovery)
                {
                    try
                    {
                        _isPresetsRelatedSerialize = true;
                        if (ParsePeripheralConfigToConfigBlocks(targetProperties[0].nConnectedTo[periIndex].Prop.ProgrammingFile, ref nPackValuesList2, targetProperties[0].nConnectedTo[periIndex].Prop.I2CAddress, false, ref nNoOfBlks, sdkEvents) == 1)
                        {
                            MessageBox.Show("Could Not Open The Peridevice.dat File", "A2B", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                        }
                    }
                    catch
                    {
                        MessageBox.Show("Could Not Open The Peridevice.dat File", "A2B", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                    }
                }
            }

            nPackValuesList2[0][3] = nNoOfBlks;
            packWrite.SetDescription("Programming Main Node Setting");
            packWrite.address = (UInt32)mainCfgAddr;
            // Logged in EEPROMCommandInfo3 together with the subnode regions.
            function_status = EeepromWrite(ref nPackValuesList2, ref packWrite, ref EEPROMCommandInfo3, nNoOfBlks, sdkEvents, bSkipWrite);
            Thread.Sleep(sleepTime);

            if (!function_status)
            {
                return false;
            }

            // One custom-identifier address per node of each main.
            int[][] customIdListAddr = new int[mainCount][];
            for (int i = 0; i < mainCount; i++)
            {
                customIdListAddr[i] = new int[nodeinfoSubnodecount[i] + 1]; //need to init the nodecount size, +1 for lvl5 addr of null consumption
            }

            int mainCfgTotalBytes = 0;
            foreach (List<byte> block in nPackValuesList2)
            {
                if (block != null)
                {
                    mainCfgTotalBytes += block.Count;
                }
            }

            int L5EEPROMInitialAddress = 0;
            // The next 64-byte boundary after the mains' configuration.
            L5EEPROMInitialAddress = (int)((mainCfgAddr + mainCfgTotalBytes + 0x40L) & 0xFFFFFFC0L);

            ROMGenerate.ROMInfo EEPROMCommandInfoL4 = new ROMGenerate.ROMInfo();
            // Stream tables follow the single-main layout and are chained one after another from
            // the aligned base.
            if (A2BSystemExportPolicy.CanIncludeStreamInformationToDatFile)
            {
                int SumBytesStreamInformation = 0;
                foreach (List<byte> block in nPackValuesList2)
                {
                    if (block != null)
                    {
                        SumBytesStreamInformation += block.Count;
                    }
                }
                // The same boundary as L5EEPROMInitialAddress.
                int sladdrOffsetL5Base = (int)((mainCfgAddr + SumBytesStreamInformation + 0x40L) & 0xFFFFFFC0L);

                int index_helper = nPackValuesList[nIndex].Count;
                // The base goes into the header's last two bytes.
                nPackValuesList[0][index_helper - 2] = (byte)((sladdrOffsetL5Base & 0xFF00) >> 8);
                nPackValuesList[0][index_helper - 1] = (byte)(sladdrOffsetL5Base & 0xFF);

                // Positions of table entries keyed by stream ID, tunnel ID and node; Add throws on
                // a repeated key.
                Dictionary<int, int> StreamIDOffsetDict = new Dictionary<int, int>();
                Dictionary<int, int> TunnelIDOffsetDict = new Dictionary<int, int>();
                Dictionary<int, int> DeviceAddrOffsetDict = new Dictionary<int, int>();

                // One table per main, placed back to back.
                for (int index = 0; index < mainCount; index++)
                {
                    streamInfoBaseAddr[index] = sladdrOffsetL5Base;
                    nPackValuesList3[index] = new List<byte>();
                    uint tempIndex = mainIndex[index];
                    ADI_A2B_NODE pMainNode = (ADI_A2B_NODE)(_a2bNodesPresetList[(int)tempIndex]);

                    nPackValuesList3[index].Add(0xAB);
                    nPackValuesList3[index].Add(0x00);

                    int lenIndexTSR, layout1Index, layout10Index, layout15Index;
                    lenIndexTSR = nPackValuesList3[index].Count; nPackValuesList3[index].AddRange(new byte[2]); // Length of the table.
                    layout1Index = nPackValuesList3[index].Count; nPackValuesList3[index].AddRange(new byte[2]); // Stream table offset.
                    layout10Index = nPackValuesList3[index].Count; nPackValuesList3[index].AddRange(new byte[2]); // Tunnel table offset.
                    int N_subnodes = pMainNode.nNumSubNodesContdToMainNode + 1;
                    nPackValuesList3[index].Add((byte)N_subnodes); // # Nodes
                    // Placeholder address pairs, one per node, filled in once the node records
                    // exist.
                    layout15Index = nPackValuesList3[index].Count; nPackValuesList3[index].AddRange(new byte[2 * N_subnodes]); //initialize for node offset.

                    int StreamTableAddr = nPackValuesList3[index].Count;
                    nPackValuesList3[index].Add(0xAB);
                    int totalstreamcount = StreamInformationList.Count;
                    nPackValuesList3[index].Add((byte)totalstreamcount); // Stream count

                    for (int i = 0; i < totalstreamcount; i++)
                    {
                        ADI_A2B_STREAM streamProp = StreamInformationList[i];

                        // The record's position, kept for the node references.
                        StreamIDOffsetDict.Add(streamProp.StreamID, nPackValuesList3[index].Count);
                        nPackValuesList3[index].Add(0xAB);
                        nPackValuesList3[index].Add((byte)streamProp.StreamID);

                        byte[] emptyBytes = new byte[64];
                        byte[] bytes = Encoding.ASCII.GetBytes(streamProp.StreamName);
                        int bytesLength = bytes.Count();
                        Array.Copy(bytes, emptyBytes, bytesLength);
                        nPackValuesList3[index].AddRange(emptyBytes);
                        //Sampling Rate
                        int samplingRate = streamProp.SamplingRate * 1000;
                        byte[] tempSamplingRate = new byte[3];
                        tempSamplingRate[0] = (byte)(((samplingRate) & 0xFF0000) >> 16);
                        tempSamplingRate[1] = (byte)(((samplingRate) & 0xFF00) >> 8);
                        tempSamplingRate[2] = (byte)((samplingRate) & 0xFF);
                        nPackValuesList3[index].AddRange(tempSamplingRate);

                        nPackValuesList3[index].Add((byte)streamProp.nWidth);
                        nPackValuesList3[index].Add((byte)streamProp.nNumCh);
                        nPackValuesList3[index].Add((byte)streamProp.ChannelsToSkip);

                        //stream source node information
                        nPackValuesList3[index].Add((byte)streamProp.StreamSourceNodeID);

                        int total_dest_id = streamProp.DestID.Count;
                        nPackValuesList3[index].Add((byte)total_dest_id);

                        for (int id_index = 0; id_index < total_dest_id; id_index++)
                        {
                            nPackValuesList3[index].Add((byte)streamProp.DestID[id_index]);
                        }
                    }


                    // The tunnel table follows the stream table.
                    int DataTunnelAddr = nPackValuesList3[index].Count;
                    nPackValuesList3[index].Add(0xAB);
                    int totalTunnelCount = TunnelStreamList.Count;
                    nPackValuesList3[index].Add((byte)totalTunnelCount);
                    for (int i = 0; i < totalTunnelCount; i++)
                    {
                        ADI_A2B_TUNNEL_STREAM tunnelProp = TunnelStreamList[i];

                        TunnelIDOffsetDict.Add(tunnelProp.tunnelID, nPackValuesList3[index].Count);

                        nPackValuesList3[index].Add(0xAB);
                        nPackValuesList3[index].Add((byte)tunnelProp.tunnelID);

                        byte[] emptyBytes = new byte[64];
                        byte[] bytes = Encoding.ASCII.GetBytes(tunnelProp.tunnelName);
                        int bytesLength = bytes.Count();
                        Array.Copy(bytes, emptyBytes, bytesLength);
                        nPackValuesList3[index].AddRange(emptyBytes);

                        nPackValuesList3[index].Add((byte)tunnelProp.numDwnSlots);
                        nPackValuesList3[index].Add((byte)tunnelProp.numUpSlots);

                        byte nodeCount = (byte)tunnelProp.memberNode.Count;
                        nPackValuesList3[index].Add((byte)nodeCount);
                        for (int member_index = 0; member_index < nodeCount; member_index++)
                        {
                            nPackValuesList3[index].Add((byte)tunnelProp.memberNodeID[member_index]);
                        }
                    }


                    // The main's record is registered under key -1.
                    DeviceAddrOffsetDict.Add(-1, nPackValuesList3[index].Count);
                    nPackValuesList3[index].Add(0xAB);
                    byte n_fault = (byte)((pMainNode.TunnelInfo.dwnstreamLeak.Count + pMainNode.TunnelInfo.UpstreamLeak.Count == 0) ? 0x00 : 0x01); // Indicator Of Limp Mode
                    nPackValuesList3[index].Add((byte)n_fault);
                    nPackValuesList3[index].Add((byte)(0xFF)); // NodeRole: Main
                    byte[] nodeNameBytes = new byte[64];
                    byte[] MainbytesName = Encoding.ASCII.GetBytes(pMainNode.Policy.NodeName);
                    Array.Copy(MainbytesName, nodeNameBytes, MainbytesName.Count());
                    nPackValuesList3[index].AddRange(nodeNameBytes);

                    // CONSUME channels
                    nPackValuesList3[index].Add((byte)(pMainNode.DwnSinkStreamList.Count + pMainNode.UpSinkStreamList.Count)); // consume channel count

                    for (int AllDwnSink_index = 0; AllDwnSink_index < pMainNode.DwnSinkStreamList.Count; AllDwnSink_index++)
                    {
                        ADI_A2B_STREAM currInterval = pMainNode.DwnSinkStreamList[AllDwnSink_index];
                        byte[] tempstreamOffset = new byte[2];
                        tempstreamOffset[0] = (byte)(((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF00) >> 8);
                        tempstreamOffset[1] = (byte)((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF);
                        nPackValuesList3[index].AddRange(tempstreamOffset);
                        int counter = pMainNode.DwnConsumeSlotIndexByName[currInterval.StreamName];

                        nPackValuesList3[index].Add((byte)counter);
                        nPackValuesList3[index].Add((byte)0x0); // dir 0x0(dwn).
                    }
                    for (int AllUpSink_index = 0; AllUpSink_index < pMainNode.UpSinkStreamList.Count; AllUpSink_index++)
                    {
                        ADI_A2B_STREAM currInterval = pMainNode.UpSinkStreamList[AllUpSink_index];
                        byte[] tempstreamOffset = new byte[2];
                        tempstreamOffset[0] = (byte)(((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF00) >> 8);
                        tempstreamOffset[1] = (byte)((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF);
                        nPackValuesList3[index].AddRange(tempstreamOffset);
                        int counter = pMainNode.UpConsumeSlotIndexByName[currInterval.StreamName];

                        nPackValuesList3[index].Add((byte)counter);
                        nPackValuesList3[index].Add((byte)0x1); // dir 0x1(up).
                    }

                    // PRODUCE channels
                    nPackValuesList3[index].Add((byte)(pMainNode.DwnSourceStreamList.Count + pMainNode.UpSourceStreamList.Count));

                    for (int AllDwnSource_index = 0; AllDwnSource_index < pMainNode.DwnSourceStreamList.Count; AllDwnSource_index++)
                    {
                        ADI_A2B_STREAM currInterval = pMainNode.DwnSourceStreamList[AllDwnSource_index];
                        byte[] tempstreamOffset = new byte[2];
                        tempstreamOffset[0] = (byte)(((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF00) >> 8);
                        tempstreamOffset[1] = (byte)((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF);
                        nPackValuesList3[index].AddRange(tempstreamOffset);
                        int counter = pMainNode.DwnContributeSlotIndexByName[currInterval.StreamName];

                        nPackValuesList3[index].Add((byte)counter);
                        nPackValuesList3[index].Add((byte)0x00); // dir 0x0(dwn).
                    }
                    for (int AllUpSource_index = 0; AllUpSource_index < pMainNode.UpSourceStreamList.Count; AllUpSource_index++)
                    {
                        ADI_A2B_STREAM currInterval = pMainNode.UpSourceStreamList[AllUpSource_index];
                        byte[] tempstreamOffset = new byte[2];
                        tempstreamOffset[0] = (byte)(((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF00) >> 8);
                        tempstreamOffset[1] = (byte)((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF);
                        nPackValuesList3[index].AddRange(tempstreamOffset);
                        int counter = pMainNode.UpContributeSlotIndexByName[currInterval.StreamName];

                        nPackValuesList3[index].Add((byte)counter);
                        nPackValuesList3[index].Add((byte)0x01); // dir 0x1(up).
                    }

                    // PASSTHROUGH
                    nPackValuesList3[index].Add((byte)pMainNode.PassDNStreamList.Count);

                    for (int i_pass = 0; i_pass < pMainNode.PassDNStreamList.Count; i_pass++)
                    {
                        ADI_A2B_STREAM currInterval = pMainNode.PassDNStreamList[i_pass];
                        byte[] tempstreamOffset = new byte[2];
                        tempstreamOffset[0] = (byte)(((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF00) >> 8);
                        tempstreamOffset[1] = (byte)((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF);
                        nPackValuesList3[index].AddRange(tempstreamOffset);
                        int counter = pMainNode.PassDwnSlotIndexByName[currInterval.StreamName];

                        nPackValuesList3[index].Add((byte)counter);
                        nPackValuesList3[index].Add((byte)0x0); // dir 0x0(dwn).
                    }

                    //TUNNEL
                    if (pMainNode.TunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.ACTIVE)
                    {
                        // An active main records its tunnel here even when no tunnels were added
                        // to the table, so its tunnelID must be present or the lookup throws.
                        nPackValuesList3[index].Add((byte)0x1); // number of data tunnel

                        ADI_A2B_TUNNEL_STREAM currInterval = pMainNode.TunnelInfo.tunnelstream;
                        byte[] tunnelidinfoOffset = new byte[2];
                        tunnelidinfoOffset[0] = (byte)(((sladdrOffsetL5Base + TunnelIDOffsetDict[currInterval.tunnelID]) & 0xFF00) >> 8);
                        tunnelidinfoOffset[1] = (byte)((sladdrOffsetL5Base + TunnelIDOffsetDict[currInterval.tunnelID]) & 0xFF);
                        nPackValuesList3[index].AddRange(tunnelidinfoOffset);

                        int counter = pMainNode.TunnelInfo.tunnelstream.dwnOffset;// Index of the data sample first starting slot in tunnel.
                        nPackValuesList3[index].Add((byte)counter); // tunnelslot
                        counter = pMainNode.TunnelInfo.tunnelstream.upOffset;// Index of the data sample first starting slot in tunnel.
                        nPackValuesList3[index].Add((byte)counter); // tunnelslot
                    }
                    else
                    {
                        nPackValuesList3[index].Add((byte)0x0); // number of data tunnel
                    }

                    // IRQ Binding
                    nPackValuesList3[index].Add((byte)0x0);

                    // Subnode records, one per consecutive ID from the main's nID.
                    for (int subIndex = 0; subIndex < pMainNode.nNumSubNodesContdToMainNode; subIndex++)
                    {
                        ushort shSubNodeAddr = (ushort)(pMainNode.nID + subIndex);
                        int subnodeNumIndex;
                        if (GraphUtility.adi_a2b_getSubNodeIndex(_a2bNodesPresetList, shSubNodeAddr, out subnodeNumIndex))
                        {
                            ADI_A2B_NODE pSubNode = (ADI_A2B_NODE)(_a2bNodesPresetList[subnodeNumIndex]);

                            //Device Address
                            DeviceAddrOffsetDict.Add((int)pSubNode.nID, nPackValuesList3[index].Count);

                            nPackValuesList3[index].Add(0xAB);
                            n_fault = (byte)((pSubNode.TunnelInfo.dwnstreamLeak.Count + pSubNode.TunnelInfo.UpstreamLeak.Count == 0) ? 0x00 : 0x01); // Indicator Of Limp Mode
                            nPackValuesList3[index].Add((byte)n_fault);
                            nPackValuesList3[index].Add((byte)(pSubNode.nID));
                            nodeNameBytes = new byte[64];
                            MainbytesName = Encoding.ASCII.GetBytes(pSubNode.Policy.NodeName);
                            Array.Copy(MainbytesName, nodeNameBytes, MainbytesName.Count());
                            nPackValuesList3[index].AddRange(nodeNameBytes);

                            // CONSUME CHANNELS SUBNODE
                            nPackValuesList3[index].Add((byte)(pSubNode.DwnSinkStreamList.Count + pSubNode.UpSinkStreamList.Count)); // consume channel count

                            for (int AllDwnSink_index = 0; AllDwnSink_index < pSubNode.DwnSinkStreamList.Count; AllDwnSink_index++)
                            {
                                ADI_A2B_STREAM currInterval = pSubNode.DwnSinkStreamList[AllDwnSink_index];
                                byte[] tempstreamOffset = new byte[2];
                                tempstreamOffset[0] = (byte)(((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF00) >> 8);
                                tempstreamOffset[1] = (byte)((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF);
                                nPackValuesList3[index].AddRange(tempstreamOffset);
                                int counter = pSubNode.DwnConsumeSlotIndexByName[currInterval.StreamName];

                                nPackValuesList3[index].Add((byte)counter);
                                nPackValuesList3[index].Add((byte)0x0); // dir 0x0(dwn).
                            }
                            for (int AllUpSink_index = 0; AllUpSink_index < pSubNode.UpSinkStreamList.Count; AllUpSink_index++)
                            {
                                ADI_A2B_STREAM currInterval = pSubNode.UpSinkStreamList[AllUpSink_index];
                                byte[] tempstreamOffset = new byte[2];
                                tempstreamOffset[0] = (byte)(((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF00) >> 8);
                                tempstreamOffset[1] = (byte)((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF);
                                nPackValuesList3[index].AddRange(tempstreamOffset);
                                int counter = pSubNode.UpConsumeSlotIndexByName[currInterval.StreamName];

                                nPackValuesList3[index].Add((byte)counter);
                                nPackValuesList3[index].Add((byte)0x1); // dir 0x1(up).
                            }

                            // PRODUCE channels Subnode
                            nPackValuesList3[index].Add((byte)(pSubNode.DwnSourceStreamList.Count + pSubNode.UpSourceStreamList.Count));
                            for (int AllDwnSource_index = 0; AllDwnSource_index < pSubNode.DwnSourceStreamList.Count; AllDwnSource_index++)
                            {
                                ADI_A2B_STREAM currInterval = pSubNode.DwnSourceStreamList[AllDwnSource_index];
                                byte[] tempstreamOffset = new byte[2];
                                tempstreamOffset[0] = (byte)(((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF00) >> 8);
                                tempstreamOffset[1] = (byte)((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF);
                                nPackValuesList3[index].AddRange(tempstreamOffset);
                                int counter = pSubNode.DwnContributeSlotIndexByName[currInterval.StreamName];

                                nPackValuesList3[index].Add((byte)counter);
                                nPackValuesList3[index].Add((byte)0x00); // dir 0x0(dwn).
                            }
                            for (int AllUpSource_index = 0; AllUpSource_index < pSubNode.UpSourceStreamList.Count; AllUpSource_index++)
                            {
                                ADI_A2B_STREAM currInterval = pSubNode.UpSourceStreamList[AllUpSource_index];
                                byte[] tempstreamOffset = new byte[2];
                                tempstreamOffset[0] = (byte)(((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF00) >> 8);
                                tempstreamOffset[1] = (byte)((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF);
                                nPackValuesList3[index].AddRange(tempstreamOffset);
                                int counter = pSubNode.UpContributeSlotIndexByName[currInterval.StreamName];

                                nPackValuesList3[index].Add((byte)counter);
                                nPackValuesList3[index].Add((byte)0x01); // dir 0x1(up).
                            }

                            // PASSTHROUGH
                            nPackValuesList3[index].Add((byte)(pSubNode.PassDNStreamList.Count + pSubNode.PassUPStreamList.Count));  // pass through

                            for (int i_pass = 0; i_pass < pSubNode.PassDNStreamList.Count; i_pass++)
                            {
                                ADI_A2B_STREAM currInterval = pSubNode.PassDNStreamList[i_pass];
                                byte[] tempstreamOffset = new byte[2];
                                tempstreamOffset[0] = (byte)(((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF00) >> 8);
                                tempstreamOffset[1] = (byte)((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF);
                                nPackValuesList3[index].AddRange(tempstreamOffset);
                                int counter = pSubNode.PassDwnSlotIndexByName[currInterval.StreamName];

                                nPackValuesList3[index].Add((byte)counter);
                                nPackValuesList3[index].Add((byte)0x0); // dir 0x0(dwn).
                            }
                            for (int i_pass = 0; i_pass < pSubNode.PassUPStreamList.Count; i_pass++)
                            {
                                ADI_A2B_STREAM currInterval = pSubNode.PassUPStreamList[i_pass];
                                byte[] tempstreamOffset = new byte[2];
                                tempstreamOffset[0] = (byte)(((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF00) >> 8);
                                tempstreamOffset[1] = (byte)((sladdrOffsetL5Base + StreamIDOffsetDict[currInterval.StreamID]) & 0xFF);
                                nPackValuesList3[index].AddRange(tempstreamOffset);
                                int counter = pSubNode.PassUpSlotIndexByName[currInterval.StreamName];

                                nPackValuesList3[index].Add((byte)counter);
                                nPackValuesList3[index].Add((byte)0x1); // dir 0x1(up).
                            }

                            //TUNNEL
                            if (pSubNode.TunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.ACTIVE)
                            {
                                nPackValuesList3[index].Add((byte)0x1); // number of data tunnel

                                ADI_A2B_TUNNEL_STREAM currInterval = pSubNode.TunnelInfo.tunnelstream;
                                byte[] tunnelidinfoOffset = new byte[2];
                                tunnelidinfoOffset[0] = (byte)(((sladdrOffsetL5Base + TunnelIDOffsetDict[currInterval.tunnelID]) & 0xFF00) >> 8);
                                tunnelidinfoOffset[1] = (byte)((sladdrOffsetL5Base + TunnelIDOffsetDict[currInterval.tunnelID]) & 0xFF);
                                nPackValuesList3[index].AddRange(tunnelidinfoOffset);

                                int counter = pSubNode.TunnelInfo.tunnelstream.dwnOffset;// Index of the data sample first starting slot in tunnel.
                                nPackValuesList3[index].Add((byte)counter); // tunnelslot
                                counter = pSubNode.TunnelInfo.tunnelstream.upOffset;// Index of the data sample first starting slot in tunnel.
                                nPackValuesList3[index].Add((byte)counter); // tunnelslot
                            }
                            else
                            {
                                nPackValuesList3[index].Add((byte)0x0); // number of data tunnel
                            }

                            // The same pass-through tunnel test as the single-main path; the count
                            // and the entries use identical conditions.
                            byte nbroftunnels = 0x00;
                            foreach (ADI_A2B_TUNNEL_STREAM curTunnel in TunnelStreamList)
                            {
                                if ((curTunnel.memberNode.Count != 0) &&
                                    (!(curTunnel.memberNode.ContainsValue((int)pSubNode.nID))))
                                {
                                    if ((pSubNode.nID > curTunnel.memberNodeID[0]) && (pSubNode.nID < curTunnel.memberNodeID[(curTunnel.memberNode.Count) - 1]))
                                    {
                                        nbroftunnels++;
                                    }
                                }
                            }
                            nPackValuesList3[index].Add(nbroftunnels);

                            foreach (ADI_A2B_TUNNEL_STREAM curTunnel in TunnelStreamList)
                            {
                                if ((curTunnel.memberNode.Count != 0) &&
                                    (!(curTunnel.memberNode.ContainsValue((int)pSubNode.nID))))
                                {
                                    if ((pSubNode.nID > curTunnel.memberNodeID[0]) && (pSubNode.nID < curTunnel.memberNodeID[(curTunnel.memberNode.Count) - 1]))
                                    {
                                        byte[] tunnelidinfoOffset = new byte[2];
                                        tunnelidinfoOffset[0] = (byte)(((sladdrOffsetL5Base + TunnelIDOffsetDict[curTunnel.tunnelID]) & 0xFF00) >> 8);
                                        tunnelidinfoOffset[1] = (byte)((sladdrOffsetL5Base + TunnelIDOffsetDict[curTunnel.tunnelID]) & 0xFF);
                                        nPackValuesList3[index].AddRange(tunnelidinfoOffset);

                                        var counter = curTunnel.dwnOffset;// Index of the data sample first starting slot in tunnel.
                                        nPackValuesList3[index].Add((byte)counter); // tunnelslot
                                        counter = curTunnel.upOffset;// Index of the data sample first starting slot in tunnel.
                                        nPackValuesList3[index].Add((byte)counter); // tunnelslot
                                    }
                                }
                            }
                        }
                    }

                    // write back
                    // [0] length
                    nPackValuesList3[index][lenIndexTSR] = (byte)(((nPackValuesList3[index].Count) & 0xFF00) >> 8);
                    // The table length is written once the body is complete.
                    nPackValuesList3[index][lenIndexTSR + 1] = (byte)((nPackValuesList3[index].Count) & 0xFF);

                    // node information offsets
                    nPackValuesList3[index][layout15Index] = (byte)(((DeviceAddrOffsetDict[-1] + sladdrOffsetL5Base) & 0xFF00) >> 8);
                    nPackValuesList3[index][layout15Index + 1] = (byte)((DeviceAddrOffsetDict[-1] + sladdrOffsetL5Base) & 0xFF);
                    // Node addresses are made absolute using the dictionary positions.
                    for (int subIndex = 0; subIndex < pMainNode.nNumSubNodesContdToMainNode; subIndex++)
                    {
                        nPackValuesList3[index][layout15Index + 2 + 2 * subIndex] = (byte)(((DeviceAddrOffsetDict[subIndex] + sladdrOffsetL5Base) & 0xFF00) >> 8);
                        nPackValuesList3[index][layout15Index + 2 + 2 * subIndex + 1] = (byte)((DeviceAddrOffsetDict[subIndex] + sladdrOffsetL5Base) & 0xFF);
                    }

                    // [1] stream table
                    nPackValuesList3[index][layout1Index] = (byte)(((sladdrOffsetL5Base + StreamTableAddr) & 0xFF00) >> 8);
                    nPackValuesList3[index][layout1Index + 1] = (byte)((sladdrOffsetL5Base + StreamTableAddr) & 0xFF);

                    // [2] tunnel table
                    nPackValuesList3[index][layout10Index] = (byte)(((sladdrOffsetL5Base + DataTunnelAddr) & 0xFF00) >> 8);
                    nPackValuesList3[index][layout10Index + 1] = (byte)((sladdrOffsetL5Base + DataTunnelAddr) & 0xFF);

                    //increment for subsequent writes.
                    sladdrOffsetL5Base += nPackValuesList3[index].Count;
                    // The next table and the custom-identifier data start directly after this
                    // table.
                    L5EEPROMInitialAddress = sladdrOffsetL5Base;
                }

                packWrite.SetDescription("Programming Stream Tunnel Information");
                packWrite.address = (UInt32)streamInfoBaseAddr[0];
                // All tables are written as one run from the first table's address.
                function_status = EeepromWrite(ref nPackValuesList3, ref packWrite, ref EEPROMCommandInfoL4, mainCount - 1, sdkEvents, bSkipWrite);
                Thread.Sleep(sleepTime);
            }

            // The first main's custom-identifier chain starts here.
            customIdListAddr[0][0] = L5EEPROMInitialAddress;

            // handle caution file.
            List<byte>[][] CustomIdList = new List<byte>[mainCount][];

            // initialize the CustomIdList appropriately
            for (int i = 0; i < mainCount; i++)
            {
                CustomIdList[i] = new List<byte>[nodeinfoSubnodecount[i] + 1];
                for (int j = 0; j < (nodeinfoSubnodecount[i] + 1); j++)
                {
                    CustomIdList[i][j] = new List<byte>();
                }
            }

            for (int i = 0; i < mainCount; i++)
            {
                uint tempIndex = mainIndex[i];
                ADI_A2B_NODE pMainNode = (ADI_A2B_NODE)(_a2bNodesPresetList[(int)tempIndex]);
                CustomIdList[i][0].Add(0xAB);
                UpdateCustomIdList(CustomIdList, pMainNode, i, 0, ref nPackValuesList1Offset[i], sdkEvents);
                for (int j = 0; j < pMainNode.nNumSubNodesContdToMainNode; j++)
                {
                    ushort shSubNodeAddr = (ushort)(pMainNode.nID + j);
                    int subnodeNumIndex;
                    // Subnodes for the custom-identifier records are found in _nwModel.SysNodes,
                    // not in _a2bNodesPresetList.
                    if (GraphUtility.adi_a2b_getSubNodeIndex(_nwModel.SysNodes, shSubNodeAddr, out subnodeNumIndex))
                    {
                        ADI_A2B_NODE pSubNode = (ADI_A2B_NODE)(_nwModel.SysNodes[subnodeNumIndex]);
                        UpdateCustomIdList(CustomIdList, pSubNode, i, (j + 1), ref nPackValuesList1Offset[i], sdkEvents);
                    }
                }
            }

            // Flattening fills each row's addresses and moves each first address on by one byte.
            List<byte>[] nPackValuesList3Squash = Flatten2DArrList(CustomIdList, ref customIdListAddr); // squash them all to be allocated to 1D lvl 4 packs and addr

            // copy the custom identifier offsets
            for (int i = 0; i < mainCount; i++)
            {
                for (int j = 0; j < nodeinfoSubnodecount[i] + 1; j++)
                {
                    // Each main's own SubNodeAddrOffset walks its custom-identifier address pairs.
                    nPackValuesList1[i][SubNodeAddrOffset[i]++] = ShortToByte.GetMsb(customIdListAddr[i][j]);
                    nPackValuesList1[i][SubNodeAddrOffset[i]++] = ShortToByte.GetLsb(customIdListAddr[i][j]);
                }

                // Total custom-identifier bytes plus one, cast to one byte.
                nPackValuesList1[i][nPackValuesListxMainOffset[i]] = (byte)(nPackValuesList1Offset[i] + 1);
            }

            // copy the main and subnode configuration offsets
            int pos;
            for (int index = 0; index < mainCount; index++)
            {
                uint tempIndex = mainIndex[index];
                ADI_A2B_NODE pMainNode = (ADI_A2B_NODE)(_a2bNodesPresetList[(int)tempIndex]);
                // Configuration addresses fill the pairs reserved at CTYPEIndex.
                nPackValuesList1[index][CTYPEIndex] = ShortToByte.GetMsb(mainCfgAddr);
                nPackValuesList1[index][CTYPEIndex + 1] = ShortToByte.GetLsb(mainCfgAddr);
                for (int j = 0; j < pMainNode.nNumSubNodesContdToMainNode; j++)
                {
                    nPackValuesList1[index][2 * (j + 1) + CTYPEIndex] = ShortToByte.GetMsb(sladdrOffsetIndividual[index, j]);
                    nPackValuesList1[index][2 * (j + 1) + CTYPEIndex + 1] = ShortToByte.GetLsb(sladdrOffsetIndividual[index, j]);
                }

                CRCval0 = 0xFF;
                // The first CRC goes 11 bytes before the end of the block and covers every byte
                // before that position.
                pos = nPackValuesList1[index].Count - 11;
                for (int CRCIndex = 0; CRCIndex < pos; CRCIndex++)
                {
                    CRCval0 = CalculateCRC8(CRCval0, nPackValuesList1[index].ElementAt(CRCIndex));
                }
                nPackValuesList1[index][pos] = (byte)CRCval0;

                CRCval0 = 0xFF;
                // The second CRC starts from this main's own crcStartIndex.
                for (int CRCIndex = crcStartIndex[index]; CRCIndex < nPackValuesList1[index].Count - 1; CRCIndex++)
                {
                    CRCval0 = CalculateCRC8(CRCval0, nPackValuesList1[index].ElementAt(CRCIndex));
                }

                pos = nPackValuesList1[index].Count - 1;
                nPackValuesList1[index][pos] = (byte)CRCval0;
            }

            ROMGenerate.ROMInfo EEPROMCommandInfo = new ROMGenerate.ROMInfo();

            packWrite.SetDescription("Programming Main Node Scratchpad 1");
            // Written from customIdListAddr[0][0] itself, the address after Flatten2DArrList's
            // one-byte increment.
            packWrite.address = (uint)customIdListAddr[0][0];
            function_status = EeepromWrite(ref nPackValuesList3Squash, ref packWrite, ref EEPROMCommandInfo, nPackValuesList3Squash.Length - 1, sdkEvents, bSkipWrite);
            Thread.Sleep(sleepTime);

            if (!function_status)
            {
                return false;
            }

            //program node information scratchpad.
            ROMGenerate.ROMInfo EEPROMCommandInfo1 = new ROMGenerate.ROMInfo();
            packWrite.SetDescription("Programming Write Main Nodes CFG Offset");
            packWrite.address = (UInt32)sladdrOffset[0];

            // Node-info blocks are written from 64 once they are complete.
            function_status = EeepromWrite(ref nPackValuesList1, ref packWrite, ref EEPROMCommandInfo1, mainCount - 1, sdkEvents, bSkipWrite);
            Thread.Sleep(sleepTime);

            if (!function_status)
            {
                return false;
            }

            if (_progressUpdateFunc != null)
            {
                //progressBar update
                _progressUpdateFunc(75);
            }

            ROMGenerate.ROMInfo EEPROMCommandInfo2 = new ROMGenerate.ROMInfo();

            //Figure out the check sum of the header
            CRCval0 = 0xFF;
            // The header CRC covers the first Count - 4 bytes.
            for (int index = 0; index < nPackValuesList[0].Count - 4; index++)
            {
                CRCval0 = CalculateCRC8(CRCval0, nPackValuesList[0].ElementAt(index));
            }
            nPackValuesList[0][nPackValuesList[0].Count - 4] = (byte)CRCval0;

            CRCval0 = 0xFF;
            // A second CRC over the two bytes at tmpIdxTablesize goes into the final byte.
            for (int index = tmpIdxTablesize; index < tmpIdxTablesize + 2; index++)
            {
                CRCval0 = CalculateCRC8(CRCval0, nPackValuesList[0].ElementAt(index));
            }
            nPackValuesList[0][nPackValuesList[0].Count - 1] = (byte)CRCval0;

            packWrite.SetDescription("Programming Main Node Scratchpad ");
            packWrite.address = 0;
            // The header is written last, at address 0.
            function_status = EeepromWrite(ref nPackValuesList, ref packWrite, ref EEPROMCommandInfo2, 0, sdkEvents, bSkipWrite);
            Thread.Sleep(sleepTime);

            if (!function_status)
            {
                return false;
            }

            if (_progressUpdateFunc != null)
            {
                //progressBar update
                _progressUpdateFunc(99);
            }

            // Logs are collected in the same order as in the single-main path.
            if (EEPROMFile != null)
            {
                EEPROMFile.Add(EEPROMCommandInfo2);
                EEPROMFile.Add(EEPROMCommandInfo1);
                EEPROMFile.Add(EEPROMCommandInfo3);
                EEPROMFile.Add(EEPROMCommandInfo);

                if (A2BSystemExportPolicy.CanIncludeStreamInformationToDatFile)
                {
                    EEPROMFile.Add(EEPROMCommandInfoL4);
                }
            }

            return function_status;
        }

        /// <summary>
        /// Builds the image for an EEPROM attached as a peripheral of one node: a 32-byte header, a
        /// device-info block padded so the two together fill 768 bytes, a 256-byte function block,
        /// and a 1024-byte vendor block with tune space. An identity block of pointers follows,
        /// then one record per named peripheral with that peripheral's parsed configuration. The
        /// image is written through EeepromWrite at the address that peripheral preparation
        /// provides. An exception after the early checks shows a message, and the method returns
        /// whatever function_status held.
        /// </summary>
        public bool ProgramModuleInfo(int nodeID, IA2bAccess a2bAccess, A2BModuleInfoPolicy policy, bool bSkipWrite, A2bSdkEvents sdkEvents, ArrayList EEPROMFile = null)
        {
            #region Variables
            ushort Addr;
            bool function_status = true;
            // The node is taken from position nodeID + 1 in A2bNodes.
            ADI_A2B_NODE pNode = _nwModel.A2bNodes[nodeID + 1];
            ADI_A2B_NODE mNode = _nwModel.MainNode;
            #endregion

            #region Calculate EEPROM Addr
            if (policy.EepromAddr == null)
            {
                // There is an error since user did not specify the addr, no need to write
                MessageBox.Show("User Should Specify EEPRom Addr", "A2B", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                return false;
            }
            // EepromAddr is a hex string with a two-character prefix: "0x50" becomes 0x50. This
            // parse runs before the try, so a malformed string throws to the caller.
            Addr = (ushort)Int32.Parse(policy.EepromAddr.Substring(2), NumberStyles.HexNumber);

            // The target EEPROM must be one of the node's connected peripherals at that address;
            // later it is left out of the peripherals whose scripts are copied in.
            var periDevice = pNode.nConnectedTo.FirstOrDefault(t => t.Prop.I2CAddress == Addr);
            if (periDevice == null)
            {
                // We cannot find this peripheral device, need to return Error.
                MessageBox.Show("Can Not find the perpherial device configuration file", "A2B", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                return false;
            }
            #endregion

            uint masterEEPROMAddress = 0;

            int mainNodeAddr;
            // Subnodes are addressed by their ID and the main by 0xFF in the peripheral access
            // calls.
            if (pNode.eType != ADI_A2B_NODE_TYPE.MAIN_NODE)
            {
                mainNodeAddr = pNode.nID;
            }
            else
            {
                mainNodeAddr = 0xFF;
            }

            uint nodeAddr = (uint)mainNodeAddr;

            try
            {
                #region Initialize EEPROM
                List<byte>[] nPackValuesList = new List<byte>[256];
                List<int> indexOffset = new List<int>();
                byte nIndex = 0;
                int nOffset = 0;
                byte CTYPE = 0;
                int calcPos = 0;
                int blockType;
                int eepromSize, tmpEEPROMSize;
                nPackValuesList[nIndex] = new List<byte>();
                #endregion

                #region peri_dev_IC_Header_dat
                // Header block of 32 bytes: 0xAA, then the vendor and product IDs each followed by
                // 0, fixed bytes, a four-byte version, fixed and zero fill, and CTYPE as the CRC
                // slot.
                nPackValuesList[nIndex].Add(0xAA);
                nPackValuesList[nIndex].Add((byte)pNode.oProperties.nIDRegister.nREG_A2B_VENDOR);
                nPackValuesList[nIndex].Add(0x00);
                nPackValuesList[nIndex].Add((byte)pNode.oProperties.nIDRegister.nREG_A2B_PRODUCT);
                nPackValuesList[nIndex].Add(0x00);
                nPackValuesList[nIndex].Add(0x10);
                nPackValuesList[nIndex].Add(0x00);
                nPackValuesList[nIndex].AddRange(new byte[2]);

                // Version "a.b.c" gives the bytes a, b, c, 0, each part cast to a byte; more than
                // four parts overflow versionInfo and end in the catch.
                string[] spltProdKey = policy.Version.Split('.');
                int[] myInts = Array.ConvertAll(spltProdKey, int.Parse);
                var versionInfo = new byte[4];
                for (int i = 0; i < myInts.Count(); i++)
                {
                    versionInfo[i] = (byte)myInts[i];
                }
                for (int i = myInts.Count(); i < 4; i++)
                {
                    versionInfo[i] = 0;
                }
                nPackValuesList[nIndex].AddRange(versionInfo);

                nPackValuesList[nIndex].Add(0x20);
                nPackValuesList[nIndex].Add(0x00);
                nPackValuesList[nIndex].Add(0x00);
                nPackValuesList[nIndex].Add(0x00);
                nPackValuesList[nIndex].Add(0x00);
                nPackValuesList[nIndex].Add(0x00);
                nPackValuesList[nIndex].Add(0x00);
                nPackValuesList[nIndex].Add(0x00);
                nPackValuesList[nIndex].AddRange(new byte[10]);
                nPackValuesList[nIndex].Add(CTYPE);
                // CTYPE (0) is the last byte, which UpdateCRC8 overwrites with the checksum.
                UpdateCRC8(nPackValuesList[nIndex]);
                #endregion

                #region peri_dev_IC_DevInfo_dat
                nIndex++;
                // blockType goes into the high nibble of the block's first byte once its length is
                // known.
                blockType = 3;

                nPackValuesList[nIndex] = new List<byte>();
                // Three header bytes, filled in later with the type and length.
                nPackValuesList[nIndex].Add(0x00); nPackValuesList[nIndex].Add(0x00); nPackValuesList[nIndex].Add(0x00); // 0x0 + BlockLent + BlockInfo

                // GPO: bit 0 for local power, and the high-power switch setting from bit 4
                // upwards; bits shifted past bit 7 are lost in the byte cast.
                byte GPO = 0;
                if (pNode.Policy.bLocalPowered)
                {
                    GPO |= 1;
                }

                GPO |= (byte)(pNode.Policy.nHighPwrSwitchCfg << 4);

                nPackValuesList[nIndex].Add(GPO);

                // Power and current values are 16-bit little-endian; Convert.ToUInt16 throws on
                // text that is not numeric or is out of range, ending in the catch.
                UInt16 PwrReq_Current = Convert.ToUInt16(policy.MaxPowerReq);
                nPackValuesList[nIndex].Add((byte)(PwrReq_Current));
                nPackValuesList[nIndex].Add((byte)(PwrReq_Current >> 8));

                PwrReq_Current = Convert.ToUInt16(policy.MinPowerReq);
                nPackValuesList[nIndex].Add((byte)(PwrReq_Current));
                nPackValuesList[nIndex].Add((byte)(PwrReq_Current >> 8));

                // Cable type: 0 for XLR, 1 for RJ45, 2 for UNKNOWN; any other value leaves 0.
                byte CableType = 0;
                if (pNode.Policy.eCableType == ADI_A2B_CABLE_TYPE.XLR)
                {
                    CableType = 0x00;
                }
                else if (pNode.Policy.eCableType == ADI_A2B_CABLE_TYPE.RJ45)
                {
                    CableType = 0x01;
                }
                else if (pNode.Policy.eCableType == ADI_A2B_CABLE_TYPE.UNKNOWN)
                {
                    CableType = 0x02;
                }
                nPackValuesList[nIndex].Add((byte)CableType);

                PwrReq_Current = Convert.ToUInt16(policy.CurrentReq);
                nPackValuesList[nIndex].Add((byte)(PwrReq_Current));
                nPackValuesList[nIndex].Add((byte)(PwrReq_Current >> 8));

                // The device name is required; it fills a 60-byte field padded with zeros, and a
                // longer name throws.
                if (policy.DeviceName == "" || policy.DeviceName == null)
                {
                    MessageBox.Show("Need to set the Device Name", "A2B", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                    return false;
                }

                var DevName = new byte[60];
                //Copy Device Name
                byte[] nameStr = Encoding.ASCII.GetBytes(policy.DeviceName);
                int nameCount = nameStr.Count();
                Array.Copy(nameStr, DevName, nameCount);
                nPackValuesList[nIndex].AddRange(DevName);

                //Generate Data byte
                var PortGroup = new List<string>();
                var ChanDatMsk = new Dictionary<int, int>();
                var OpDataType = new Dictionary<int, string>();
                var ChanDatMskRX = new Dictionary<int, int>();
                var OpDataTypeRX = new Dictionary<int, string>();

                // Collects the distinct device types from both channel maps, in the order first
                // seen.
                foreach (var curTXMap in policy.TxChanneMap)
                {
                    if (!(PortGroup.Contains(curTXMap.Devicetype)))
                    {
                        PortGroup.Add(curTXMap.Devicetype);
                    }
                }
                foreach (var curRXMap in policy.RxChanneMap)
                {
                    if (!(PortGroup.Contains(curRXMap.Devicetype)))
                    {
                        PortGroup.Add(curRXMap.Devicetype);
                    }
                }
                var numDataType = 0;
                // Each type sets the bit given by the lookup table. A type missing from the table
                // gets the default entry, whose Value 0 sets bit 0. The mask is stored
                // little-endian in four bytes.
                foreach (var curDataType in PortGroup)
                {
                    numDataType |= 1 << DortaTor.A2bSdk.Extension.TrxInfo.A2bSdkInfo.ModueInfo.DeviceType.FirstOrDefault(x => x.Key == curDataType).Value;
                }

                //DevType 
                var DevTypeBytes = new byte[4];
                DevTypeBytes[0] = (byte)((numDataType & 0xFF));
                DevTypeBytes[1] = (byte)((numDataType & 0xFF00) >> 8);
                DevTypeBytes[2] = (byte)((numDataType & 0xFF0000) >> 16);
                DevTypeBytes[3] = (byte)((numDataType & 0xFF000000) >> 24);

                nPackValuesList[nIndex].AddRange(DevTypeBytes);

                //Lanes
                nPackValuesList[nIndex].Add((byte)(0x00));

                //Aside Cable Length
                var asideLen = new byte[2];
                // Only the low byte of the A-side cable length is written; the second byte stays
                // 0.
                asideLen[0] = (byte)(pNode.Policy.nAsideCableLen);
                nPackValuesList[nIndex].AddRange(asideLen);

                //Current Load
                var currLoad = new byte[4];
                currLoad[0] = (byte)0x00;
                currLoad[1] = (byte)0x08;
                currLoad[2] = (byte)0x00;
                currLoad[3] = (byte)0x00;
                nPackValuesList[nIndex].AddRange(currLoad);

                //I2S/PDM slots.
                var SumDatLane = 0;
                // SumDatLane counts PDMCTL bits 0 and 2, giving 0 to 2; it offsets the input-lane
                // bits in each peripheral record.
                if ((pNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & 0x01) != 0)
                {
                    SumDatLane += 1;
                }
                if ((pNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & 0x04) != 0)
                {
                    SumDatLane += 1;
                }

                nPackValuesList[nIndex].Add((byte)(0x00));
                nPackValuesList[nIndex].Add((byte)(0x00));
                nPackValuesList[nIndex].Add((byte)(0x00));
                nPackValuesList[nIndex].Add((byte)(0x00));
                nPackValuesList[nIndex].Add((byte)(0x00));
                nPackValuesList[nIndex].Add((byte)(0x03));
                nPackValuesList[nIndex].Add((byte)(0x00));

                nPackValuesList[nIndex].Add((byte)(0x00));
                nPackValuesList[nIndex].Add((byte)(0x00));
                // Index of the byte that is later set to the number of peripheral records.
                int SumDatLaneIndex = nPackValuesList[nIndex].Count - 1;

                // I2SCFG bits 0-2 and 4-6 give the output and input lane counts used in the
                // peripheral records.
                var OpDatLaneCtrlMain = pNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0x07;
                var IpDatLaneCtrlMain = (pNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0x70) >> 4;
                var tdm_channels = pNode.GetTDMCh();

                nPackValuesList[nIndex].Add((byte)(0x00));
                nPackValuesList[nIndex].Add((byte)(0x00));

                // Slot-format fields come from the main node: bits 0-2 and 4-6 of SLOTFMT.
                nPackValuesList[nIndex].Add((byte)(mNode.oProperties.nCTLRegister.nREG_A2B_SLOTFMT & 0x07));
                nPackValuesList[nIndex].Add((byte)((mNode.oProperties.nCTLRegister.nREG_A2B_SLOTFMT & 0x70) >> 4));

                // A snapshot of the node's interface and pin registers, one byte each.
                nPackValuesList[nIndex].Add((byte)(pNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG));
                nPackValuesList[nIndex].Add((byte)(pNode.oProperties.nSpiRegister.nREG_A2B_SPICFG));
                nPackValuesList[nIndex].Add((byte)(pNode.oProperties.nSpiRegister.nREG_A2B_SPICKDIV));
                nPackValuesList[nIndex].Add((byte)(pNode.oProperties.nSpiRegister.nREG_A2B_SPIPINCFG));
                nPackValuesList[nIndex].Add((byte)(pNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG));
                nPackValuesList[nIndex].Add((byte)(pNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG));
                nPackValuesList[nIndex].Add((byte)(pNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE));
                nPackValuesList[nIndex].Add((byte)(pNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL));
                nPackValuesList[nIndex].Add((byte)(pNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2));
                nPackValuesList[nIndex].Add((byte)(pNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG));
                nPackValuesList[nIndex].Add((byte)(pNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG));
                nPackValuesList[nIndex].Add((byte)(pNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN));
                nPackValuesList[nIndex].Add((byte)(pNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN));
                nPackValuesList[nIndex].Add((byte)(pNode.oProperties.nPINIORegister.nREG_A2B_PINTEN));
                nPackValuesList[nIndex].Add((byte)(pNode.oProperties.nPINIORegister.nREG_A2B_PINTINV));
                nPackValuesList[nIndex].Add((byte)(pNode.oProperties.nPINIORegister.nREG_A2B_PINCFG));
                nPackValuesList[nIndex].Add((byte)(pNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT));

                //DTXSLOT
                //DTX OP 1
                nPackValuesList[nIndex].Add((byte)(pNode.oProperties.nDataTunlRegister.nREG_A2B_DTCFG & 0x01));
                // The DTSLOTS low nibble is written for both first entries, and its high nibble
                // for both second entries.
                nPackValuesList[nIndex].Add((byte)(pNode.oProperties.nDataTunlRegister.nREG_A2B_DTSLOTS & 0x0F));
                //DTX IP 1
                nPackValuesList[nIndex].Add((byte)(pNode.oProperties.nDataTunlRegister.nREG_A2B_DTSLOTS & 0x0F));
                //DTX OP 2
                nPackValuesList[nIndex].Add((byte)((pNode.oProperties.nDataTunlRegister.nREG_A2B_DTSLOTS & 0xF0) >> 4));
                //DTX IP 2
                nPackValuesList[nIndex].Add((byte)((pNode.oProperties.nDataTunlRegister.nREG_A2B_DTSLOTS & 0xF0) >> 4));
                nPackValuesList[nIndex].Add((byte)(0x00));
                nPackValuesList[nIndex].Add((byte)(0x00));
                nPackValuesList[nIndex].Add((byte)(0x00));
                nPackValuesList[nIndex].Add((byte)(0x00));
                nPackValuesList[nIndex].Add((byte)(0x00));
                nPackValuesList[nIndex].Add((byte)(0x04));
                nPackValuesList[nIndex].Add((byte)(0x00));
                nPackValuesList[nIndex].Add((byte)(0x00));

                // 99 reserved zero bytes before the port lists.
                var RevBufPad = new byte[99];
                nPackValuesList[nIndex].AddRange(RevBufPad);

                //Append Port information
                foreach (var curTXMap in policy.TxChanneMap)
                {
                    // Empty group IDs are skipped. The pattern checks only that the first
                    // character is 0-7, so "12" passes it, and the range check below then rejects
                    // values above 15.
                    if (curTXMap.GroupId != "")
                    {
                        Regex regex = new Regex("^[0-7]{1}");
                        if (!(regex.IsMatch(curTXMap.GroupId)))
                        {
                            MessageBox.Show("Invalid Group ID is Specified", "A2B", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                            return false;
                        }

                        int tempIndex = Convert.ToInt16(curTXMap.GroupId);
                        if (tempIndex > 15)
                        {
                            MessageBox.Show("Group ID is Out of Range", "A2B", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                            return false;
                        }

                        // Masks accumulate per group: channels 0 and 2 in group 0 give 0b101 = 5.
                        // The first map entry of a group fixes its peripheral type.
                        if (ChanDatMsk.ContainsKey(Convert.ToInt16(curTXMap.GroupId)))
                        {
                            var data = ChanDatMsk.FirstOrDefault(x => x.Key == Convert.ToInt16(curTXMap.GroupId));
                            tempIndex = data.Value;
                            tempIndex |= (1 << Convert.ToInt32(curTXMap.Channelid));
                            ChanDatMsk[Convert.ToInt16(curTXMap.GroupId)] = tempIndex;
                        }
                        else
                        {
                            ChanDatMsk.Add(Convert.ToInt16(curTXMap.GroupId), 1 << Convert.ToInt32(curTXMap.Channelid));
                            OpDataType.Add(Convert.ToInt16(curTXMap.GroupId), curTXMap.Peritype);
                        }
                    }
                }
                foreach (var curRXMap in policy.RxChanneMap)
                {
                    if (curRXMap.GroupId != "")
                    {
                        Regex regex = new Regex("^[0-7]{1}");
                        if (!(regex.IsMatch(curRXMap.GroupId)))
                        {
                            MessageBox.Show("Invalid Group ID is Specified", "A2B", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                            return false;
                        }

                        int tempIndex = Convert.ToInt16(curRXMap.GroupId);
                        if (tempIndex > 15)
                        {
                            MessageBox.Show("Group ID is Out of Range", "A2B", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                            return false;
                        }

                        if (ChanDatMskRX.ContainsKey(Convert.ToInt16(curRXMap.GroupId)))
                        {
                            var data = ChanDatMskRX.FirstOrDefault(x => x.Key == Convert.ToInt16(curRXMap.GroupId));
                            tempIndex = data.Value;
                            tempIndex |= (1 << Convert.ToInt32(curRXMap.Channelid));
                            ChanDatMskRX[Convert.ToInt16(curRXMap.GroupId)] = tempIndex;
                        }
                        else
                        {
                            ChanDatMskRX.Add(Convert.ToInt16(curRXMap.GroupId), 1 << Convert.ToInt32(curRXMap.Channelid));
                            OpDataTypeRX.Add(Convert.ToInt16(curRXMap.GroupId), curRXMap.Peritype);
                        }
                    }
                }

                // TX port list: a count, then for each group its ID, a 32-byte type name and a
                // four-byte little-endian channel mask.
                nPackValuesList[nIndex].Add((byte)(ChanDatMsk.Count));

                foreach (var curPort in ChanDatMsk.Keys)
                {
                    var bytesool = new byte[32];

                    nPackValuesList[nIndex].Add((byte)curPort);

                    int groupValue = ChanDatMsk.FirstOrDefault(x => x.Key == curPort).Value;
                    var Port = OpDataType.FirstOrDefault(x => x.Key == curPort).Value;

                    try
                    {
                        // A null or overlong type name throws and is reported as an invalid device
                        // type.
                        byte[] nameStrPre = Encoding.ASCII.GetBytes(Port);
                        int PreCount = nameStrPre.Count();
                        Array.Copy(nameStrPre, bytesool, PreCount);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Invalid device type is Specified", "A2B", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                        return false;
                    }

                    nPackValuesList[nIndex].AddRange(bytesool);
                    nPackValuesList[nIndex].Add((byte)(groupValue & 0xFF));
                    nPackValuesList[nIndex].Add((byte)((groupValue & 0xFF00) >> 8));
                    nPackValuesList[nIndex].Add((byte)((groupValue & 0xFF0000) >> 16));
                    nPackValuesList[nIndex].Add((byte)((groupValue & 0xFF000000) >> 24));
                }

                //Append Port information
                nPackValuesList[nIndex].Add((byte)(ChanDatMskRX.Count));

                // RX port list, in the same layout as the TX list.
                foreach (var curPort in ChanDatMskRX.Keys)
                {
                    var bytesool = new byte[32];

                    nPackValuesList[nIndex].Add((byte)curPort);

                    int groupValue = ChanDatMskRX.FirstOrDefault(x => x.Key == curPort).Value;
                    var Port = OpDataTypeRX.FirstOrDefault(x => x.Key == curPort).Value;

                    try
                    {
                        byte[] nameStrPre = Encoding.ASCII.GetBytes(Port);
                        int PreCount = nameStrPre.Count();
                        Array.Copy(nameStrPre, bytesool, PreCount);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Invalid device type is Specified", "A2B", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                        return false;
                    }

                    nPackValuesList[nIndex].AddRange(bytesool);
                    nPackValuesList[nIndex].Add((byte)(groupValue & 0xFF));
                    nPackValuesList[nIndex].Add((byte)((groupValue & 0xFF00) >> 8));
                    nPackValuesList[nIndex].Add((byte)((groupValue & 0xFF0000) >> 16));
                    nPackValuesList[nIndex].Add((byte)((groupValue & 0xFF000000) >> 24));
                }

                nPackValuesList[nIndex].Add(CTYPE);
                // The length leaves out the three header bytes and is split as a 12-bit value: a
                // 300-byte block has length 297 = 0x129, giving a first byte of 0x31 (type 3, high
                // bits 1) and a second of 0x29.
                calcPos = nPackValuesList[nIndex].Count - 3;
                tmpEEPROMSize = (calcPos & 0xFFF) >> 8;
                eepromSize = calcPos & 0xFF;

                nPackValuesList[nIndex][0] = (byte)(blockType << 4 | tmpEEPROMSize & 0x0F);
                nPackValuesList[nIndex][1] = (byte)eepromSize;

                #endregion

                #region peri_dev_IC_Func_dat

                nIndex++;

                // The function block is 256 bytes: 3 header bytes, up to 252 script bytes, CTYPE
                // and zero padding; more than 252 script bytes is rejected.
                if ((policy.DevFuncInfo != null) && (policy.DevFuncInfo.Count() != 0))
                {
                    int tempCount = policy.DevFuncInfo.Count();
                    // The length counts the script plus CTYPE.
                    tempCount = tempCount + 1;

                    if (tempCount > 253)
                    {
                        MessageBox.Show("Device Functionality Scripts Exceeded 252 Bytes and it is Out of Boundary", "A2B", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                        return false;
                    }

                    nPackValuesList[nIndex] = new List<byte>();
                    nPackValuesList[nIndex].Add((byte)(0x70 | ((tempCount >> 8) & 0x0F)));
                    nPackValuesList[nIndex].Add((byte)(tempCount & 0xFF)); nPackValuesList[nIndex].Add((byte)0x00); // 0x0 + BlockLent + BlockInfo

                    for (int i = 0; i < tempCount - 1; i++)
                    {
                        nPackValuesList[nIndex].Add(policy.DevFuncInfo[i]);
                    }

                    nPackValuesList[nIndex].Add(CTYPE);

                    // The CRC is computed before padding is added, so it sits right after the
                    // script.
                    UpdateCRC8(nPackValuesList[nIndex]);

                    int tempSize = 253 - tempCount;
                    var BufPadding = new byte[tempSize];
                    nPackValuesList[nIndex].AddRange(BufPadding);
                }
                else
                {
                    //Both the Dev Func Info and Device Supervisor Info are Optional
                    nPackValuesList[nIndex] = new List<byte>();
                    // An empty function block has zero length, 252 zero bytes and a CRC.
                    nPackValuesList[nIndex].Add(0x70); nPackValuesList[nIndex].Add(0x00); nPackValuesList[nIndex].Add((byte)0x00); // 0x0 + BlockLent + BlockInfo
                    var BufPadding = new byte[252];
                    nPackValuesList[nIndex].AddRange(BufPadding);
                    nPackValuesList[nIndex].Add(CTYPE);

                    UpdateCRC8(nPackValuesList[nIndex]);
                }

                #endregion

                #region peri_dev_IC_VendorSupInfo_dat

                nIndex++;

                // The vendor header is exactly eight ASCII bytes: a shorter ID is rejected, and a
                // longer one makes Array.Copy throw into the catch.
                var Header = new byte[8];
                var nodename = new byte[32];

                var vendorbytes = Encoding.ASCII.GetBytes(policy.VendorID);
                var vendorcnt = vendorbytes.Count();
                if (vendorcnt < 8)
                {
                    MessageBox.Show("Vendor ID is Invalid", "A2B", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                    return false;
                }
                Array.Copy(vendorbytes, Header, vendorcnt);

                for (int i = 0; i < 32; i++)
                {
                    nodename[i] = 0x00;
                }

                // Supplementary block: the length counts the 8-byte header, the 32-byte name, the
                // data and CTYPE, up to 253, so the data is limited to 212 bytes; padding brings
                // the block to 256 bytes.
                if ((policy.SupInfo != null) && (policy.SupInfo.Count() != 0))
                {
                    int tempCount = policy.SupInfo.Count();
                    tempCount = tempCount + 1;
                    tempCount = tempCount + 8 + 32;
                    if (tempCount > 253)
                    {
                        MessageBox.Show("SupInfo File Exceeded 252 Bytes and it is Out of Boundary", "A2B", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                        return false;
                    }

                    nPackValuesList[nIndex] = new List<byte>();
                    nPackValuesList[nIndex].Add((byte)(0x80 | (((tempCount) >> 8) & 0x0F)));
                    nPackValuesList[nIndex].Add((byte)((tempCount) & 0xFF)); nPackValuesList[nIndex].Add(0x00); // 0x0 + BlockLent + BlockInfo

                    nPackValuesList[nIndex].AddRange(Header);
                    nPackValuesList[nIndex].AddRange(nodename);

                    for (int i = 0; i < policy.SupInfo.Count(); i++)
                    {
                        nPackValuesList[nIndex].Add(policy.SupInfo[i]);
                    }

                    nPackValuesList[nIndex].Add(CTYPE);

                    UpdateCRC8(nPackValuesList[nIndex]);

                    int tempSize = 253 - tempCount;
                    var BufPadding = new byte[tempSize];
                    nPackValuesList[nIndex].AddRange(BufPadding);
                }
                else
                {
                    nPackValuesList[nIndex] = new List<byte>();
                    // Without data the length is 41 = 8 + 32 + 1, encoded as 0x80, 0x29.
                    nPackValuesList[nIndex].Add(0x80); nPackValuesList[nIndex].Add(0x29); nPackValuesList[nIndex].Add(0x00); // 0x0 + BlockLent + BlockInfo

                    nPackValuesList[nIndex].AddRange(Header);

                    nPackValuesList[nIndex].AddRange(nodename);
                    var BufPadding = new byte[212];
                    nPackValuesList[nIndex].AddRange(BufPadding);

                    nPackValuesList[nIndex].Add(CTYPE);

                    UpdateCRC8(nPackValuesList[nIndex]);
                }

                #endregion

                #region peri_dev_IC_tune_dat

                // 768 zero bytes added to the same block bring it to 1024; once block 1 is padded,
                // the fixed blocks total 2048 bytes.
                byte[] tuneval = new byte[768];
                nPackValuesList[nIndex].AddRange(tuneval);

                #endregion

                #region Main Device Identity
                nIndex++;
                // The identity block holds a four-byte pointer per peripheral record; its size is
                // filled in after those records exist.
                byte mainIdentityIndex = nIndex;

                nPackValuesList[nIndex] = new List<byte>();
                nPackValuesList[nIndex].Add((byte)(0x00)); // 0x0 + BlockLent + BlockInfo
                nPackValuesList[nIndex].Add((byte)(0x00));
                nPackValuesList[nIndex].Add((byte)(0x00));

                for (int i = 0; i < pNode.nConnectedToCount; i++)
                {
                    RALDAREN_A2B_CONNECTED_DEVICE connDev = pNode.nConnectedTo[i];

                    // Peripherals named "DONT CARE" get no record and are not counted.
                    if (connDev.Prop.PeripheralName != "DONT CARE")
                    {
                        nIndex++;
                        int pAddrWidth = 0;
                        int pDataWidth = 0;
                        int pSpiCmdWidth = 0;

                        nOffset += 1;

                        // Only peripherals that have a script, are programmed during discovery and
                        // are not the target EEPROM have their widths read, from the first command
                        // of their XML script.
                        if (connDev.Prop.ProgrammingFile != null && connDev.Prop.ProgDuringDiscovery && connDev.Prop.I2CAddress != Addr)
                        {
                            ROMGenerate ConfigInfo = new ROMGenerate();
                            bool result = false;
                            ConfigInfo.ReadXmlFile(connDev.Prop.ProgrammingFile, pNode.nConnectedTo[i].Prop.I2CAddress, ref result, sdkEvents);

                            ROMGenerate.ROMInfo.CommandInfo curCmd = ((ROMGenerate.ROMInfo)(ConfigInfo.Filvals[0])).Commands[0];
                            pAddrWidth = curCmd.AddressWidth;
                            pDataWidth = curCmd.DataWidth;
                            pSpiCmdWidth = curCmd.SpiCmdWidth;
                        }

                        // indexOffset keeps the block index of each peripheral record so that
                        // pointers and block counts can be filled in later.
                        indexOffset.Add(nIndex);
                        blockType = 5;

                        nPackValuesList[nIndex] = new List<byte>();
                        // Four leading bytes; the first two get type 5 and the length.
                        nPackValuesList[nIndex].Add((byte)(0x00)); nPackValuesList[nIndex].Add((byte)(0x00)); nPackValuesList[nIndex].Add((byte)(0x00)); nPackValuesList[nIndex].Add((byte)(0x00));// 0x0 + BlockLent + BlockInfo

                        var devNameBytes = new byte[64];
                        byte[] BytesName = Encoding.ASCII.GetBytes(connDev.Prop.PeripheralName);
                        nameCount = BytesName.Count();
                        Array.Copy(BytesName, devNameBytes, nameCount);

                        nPackValuesList[nIndex].AddRange(devNameBytes);

                        UInt32 AllReg = 0;
                        UInt32 AllRegRX = 0;

                        // Peripheral address, then which TX and RX groups name this peripheral as
                        // their type, as 16-bit little-endian bitmasks.
                        nPackValuesList[nIndex].Add((byte)(connDev.Prop.I2CAddress));

                        //Append Port information 
                        foreach (KeyValuePair<int, string> entry in OpDataType)
                        {
                            if (entry.Value == connDev.Prop.PeripheralName)
                            {
                                AllReg |= 1u << entry.Key;
                            }
                        }

                        foreach (KeyValuePair<int, string> entry in OpDataTypeRX)
                        {
                            if (entry.Value == connDev.Prop.PeripheralName)
                            {
                                AllRegRX |= 1u << entry.Key;
                            }
                        }

                        nPackValuesList[nIndex].Add((byte)(AllReg));
                        nPackValuesList[nIndex].Add((byte)(AllReg >> 8));
                        nPackValuesList[nIndex].Add((byte)(AllRegRX));
                        nPackValuesList[nIndex].Add((byte)(AllRegRX >> 8));

                        byte OppTempConfigSrc = 0;
                        byte tempChkByte = 0;
                        // Input-lane byte: one bit per input lane from bit SumDatLane upwards,
                        // plus the lane count in bits 5-7. SumDatLane 1 and two lanes give 0x06 |
                        // 0x40 = 0x46.
                        for (byte lane = 0; lane < (byte)IpDatLaneCtrlMain; lane++)
                        {
                            tempChkByte |= (byte)(1 << (lane + (byte)SumDatLane));
                        }
                        tempChkByte = (byte)(tempChkByte | ((byte)IpDatLaneCtrlMain << 5));
                        // Output-lane byte: one bit per output lane from bit 4 downwards, plus the
                        // count in bits 5-7; two lanes give 0x18 | 0x40 = 0x58.
                        for (byte lane = 0; lane < (byte)OpDatLaneCtrlMain; lane++)
                        {
                            OppTempConfigSrc |= (byte)(1 << (4 - lane));
                        }
                        OppTempConfigSrc = (byte)(OppTempConfigSrc | ((byte)OpDatLaneCtrlMain << 5));

                        nPackValuesList[nIndex].Add(tempChkByte);
                        nPackValuesList[nIndex].Add((byte)(0x00));
                        nPackValuesList[nIndex].Add(OppTempConfigSrc);
                        nPackValuesList[nIndex].Add((byte)(0x00));

                        // The two bytes after the widths are later set to the number of
                        // configuration blocks that follow this record.
                        var BufPadding = new byte[2];
                        if (connDev.Prop.ProgrammingFile != null && connDev.Prop.ProgDuringDiscovery && connDev.Prop.I2CAddress != Addr)
                        {
                            nPackValuesList[nIndex].Add((byte)(pAddrWidth));
                            nPackValuesList[nIndex].Add((byte)(pDataWidth));
                            nPackValuesList[nIndex].Add((byte)(pSpiCmdWidth));
                            nPackValuesList[nIndex].AddRange(BufPadding);
                        }
                        else
                        {
                            nPackValuesList[nIndex].Add((byte)(0x00));
                            nPackValuesList[nIndex].Add((byte)(0x00));
                            nPackValuesList[nIndex].Add((byte)(0x00));
                            nPackValuesList[nIndex].AddRange(BufPadding);
                        }
                        nPackValuesList[nIndex].Add(CTYPE);

                        // The length leaves out the first three bytes, as for the device-info
                        // block.
                        var dataLength = nPackValuesList[nIndex].Count - 3;
                        tmpEEPROMSize = (dataLength & 0xFFF) >> 8;
                        eepromSize = dataLength & 0xFF;

                        nPackValuesList[nIndex][0] = (byte)(blockType << 4 | tmpEEPROMSize & 0x0F);
                        nPackValuesList[nIndex][1] = (byte)eepromSize;

                        if (connDev.Prop.ProgrammingFile != null && connDev.Prop.ProgDuringDiscovery && connDev.Prop.I2CAddress != Addr)
                        {
                            try
                            {
                                // Configuration blocks go right after this record, with CRC on and
                                // in preset mode; nIndex advances past them.
                                _isPresetsRelatedSerialize = true;
                                //Program the Peri EEPROM.
                                if (ParsePeripheralConfigToConfigBlocks(connDev.Prop.ProgrammingFile, ref nPackValuesList, pNode.nConnectedTo[i].Prop.I2CAddress, true, ref nIndex, sdkEvents) == 1)
                                {
                                    MessageBox.Show("Could Not Open The Peridevice.dat File", "A2B", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                                }
                            }
                            catch
                            {
                                MessageBox.Show("Could Not Open The Peridevice.dat File", "A2B", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                            }
                        }
                    }
                }

                #region Update EEPROM
                // The peripheral record count goes into device-info, whose CRC is then refreshed.
                nPackValuesList[1][SumDatLaneIndex] = (byte)(nOffset);
                UpdateCRC8(nPackValuesList[1]);

                // Byte address of the first peripheral record: 2048 for the fixed blocks, 3
                // identity header bytes, four per pointer, and CTYPE. With two records it is 2060.
                int adjustOffset = (2051 + 4 * indexOffset.Count + 1);
                for (int i = 0; i < indexOffset.Count; i++)
                {
                    var byte1 = (byte)(adjustOffset & 0xFF);
                    var byte2 = (byte)((adjustOffset & 0xFF00) >> 8);
                    var byte3 = (byte)((adjustOffset & 0xFF0000) >> 16);
                    var byte4 = (byte)(0x00);

                    nPackValuesList[mainIdentityIndex].Add(byte1);
                    nPackValuesList[mainIdentityIndex].Add(byte2);
                    nPackValuesList[mainIdentityIndex].Add(byte3);
                    nPackValuesList[mainIdentityIndex].Add(byte4);

                    // Each pointer advances over its record and the configuration blocks up to the
                    // next record; for the last record, only over the record itself.
                    int tempIndex = indexOffset[i];

                    if (i < indexOffset.Count - 1)
                    {
                        while (tempIndex < indexOffset[i + 1])
                        {
                            adjustOffset += nPackValuesList[tempIndex].Count;
                            tempIndex++;
                        }
                    }
                    else
                    {
                        adjustOffset += nPackValuesList[tempIndex].Count;
                    }
                }

                nPackValuesList[mainIdentityIndex].Add(CTYPE);

                blockType = 4;
                // Type 4 length and CRC, once all the pointers are in place.
                int identityLength = nPackValuesList[mainIdentityIndex].Count - 3;
                tmpEEPROMSize = (identityLength & 0xFFF) >> 8;
                eepromSize = identityLength & 0xFF;

                nPackValuesList[mainIdentityIndex][0] = (byte)(blockType << 4 | tmpEEPROMSize & 0x0F);
                nPackValuesList[mainIdentityIndex][1] = (byte)eepromSize;

                UpdateCRC8(nPackValuesList[mainIdentityIndex]);

                if (indexOffset.Count > 0)
                {
                    int diff, index;

                    for (int i = 0; i < indexOffset.Count - 1; i++)
                    {
                        // Number of configuration blocks between consecutive records, written
                        // big-endian into the reserved pair, after which the record's CRC is
                        // refreshed.
                        diff = indexOffset[i + 1] - indexOffset[i] - 1;
                        tmpEEPROMSize = (diff & 0xFF00) >> 8;
                        eepromSize = diff & 0xFF;

                        index = indexOffset[i];
                        calcPos = nPackValuesList[index].Count;

                        nPackValuesList[index][calcPos - 3] = (byte)tmpEEPROMSize;
                        nPackValuesList[index][calcPos - 2] = (byte)eepromSize;

                        UpdateCRC8(nPackValuesList[index]);
                    }

                    // For the last record, the number of blocks from it up to nIndex.
                    int diff2 = nIndex - indexOffset[indexOffset.Count - 1];
                    tmpEEPROMSize = (diff2 & 0xFF00) >> 8;
                    eepromSize = diff2 & 0xFF;

                    index = indexOffset[indexOffset.Count - 1];
                    calcPos = nPackValuesList[index].Count;
                    nPackValuesList[index][calcPos - 3] = (byte)tmpEEPROMSize;
                    nPackValuesList[index][calcPos - 2] = (byte)eepromSize;

                    UpdateCRC8(nPackValuesList[index]);
                }

                // Pads block 1 so that header and device-info fill exactly 768 bytes; if they
                // already exceed it, the negative array size throws into the catch.
                var BufPadding1 = new byte[768 - nPackValuesList[0].Count - nPackValuesList[1].Count];
                nPackValuesList[1].AddRange(BufPadding1);
                #endregion
                #endregion

                #region Start Programming EEPROM
                if (!bSkipWrite)
                {
                    // Preparation fills masterEEPROMAddress for the transaction; when writes are
                    // skipped it stays 0.
                    function_status = a2bAccess.A2BPeriWritePrep(pNode, periDevice, ref masterEEPROMAddress, nodeAddr);
                }

                A2bSdkPackage pkg = new A2bSdkPackage(new A2bTransactMetaInfo { NodeId = pNode.nID, NodeName = pNode.Policy.NodeName, ParamName = "DummyRead_ForTransact", TransactType = A2bTransactionType.A2bRemotePeri });
                ROMGenerate.ROMInfo EEPROMCommandInfo1 = new ROMGenerate.ROMInfo();
                pkg.deviceAddress = (int)(masterEEPROMAddress);
                pkg.AddrByteLength = 2;
                pkg.address = 0;
                pkg.RegByteLength = 1;
                pkg.SplitDealy = 50;
                pkg.values = new byte[1];
                pkg.SetDescription("DummyRead_ForTransact");

                if (!bSkipWrite)
                {
                    //First read from EEPROM to make sure device is ready for write transaction
                    function_status = a2bAccess.A2BPeriRead(pkg, periDevice.Prop.PeriDevInterface, nodeAddr, (byte)periDevice.Prop.I2CAddress, periDevice.Prop.ProgMode, null);
                    function_status = a2bAccess.A2BPeriWritePrep(pNode, periDevice, ref masterEEPROMAddress, nodeAddr);
                }

                pkg = new A2bSdkPackage(new A2bTransactMetaInfo { NodeId = pNode.nID, NodeName = pNode.Policy.NodeName, ParamName = "DummyRead_ForTransact", TransactType = A2bTransactionType.A2bRemotePeri });
                EEPROMCommandInfo1 = new ROMGenerate.ROMInfo();
                pkg.deviceAddress = (int)(masterEEPROMAddress);
                pkg.AddrByteLength = 2;
                pkg.address = 0;
                pkg.RegByteLength = 1;
                pkg.SplitDealy = 50;
                pkg.values = new byte[1];
                pkg.SetDescription("DummyRead_ForTransact");
                pkg.MetaInfo.TransactionSender = policy.NodeName;
                // Written from EEPROM address 0 through _hwAccess by EeepromWrite, covering blocks
                // 0 to nIndex; TransactionSender is set from policy.NodeName.
                function_status = EeepromWrite(ref nPackValuesList, ref pkg, ref EEPROMCommandInfo1, nIndex, sdkEvents, bSkipWrite);
                // The write's log is added when a list is given.
                EEPROMFile?.Add(EEPROMCommandInfo1);
                #endregion
            }
            catch (Exception)
            {
                // Any exception in the build or the write shows a message with empty text, and the
                // method still returns function_status.
                MessageBox.Show("", "A2B", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
            }

            return function_status;
        }

        /// <summary>
        /// Serialises the collected ROMInfo logs to XML together with the SDK, product and file
        /// version strings and the policy's version number. An empty name returns false without
        /// writing anything.
        /// </summary>
        public bool SaveToXML(ArrayList EEPROMFile, string sXMLfilename)
        {
            bool returnvertion = false;
            string DatXmlVersionNumber = _a2bSystemExportPolicy.sDatXmlVersionNumber;

            ROMGenerate chainGen = new ROMGenerate(EEPROMFile);

            if ((sXMLfilename != "") && (sXMLfilename.Length > 0))
            {
                returnvertion = chainGen.WriteXmlFile(sXMLfilename, VersionInfo.SdkVersion, VersionInfo.GetProductVersion("name"), VersionInfo.GetSSPlusFileVersion(), DatXmlVersionNumber, true);
            }
            return returnvertion;

        }

        /// <summary>
        /// Writes the same logs as a binary file; an empty name returns false.
        /// </summary>
        public bool SaveToDat(ArrayList EEPROMFile, string sDatfilename)
        {
            bool returnvertion = false;
            ROMGenerate chainGen = new ROMGenerate(EEPROMFile);
            if ((sDatfilename != "") && (sDatfilename.Length > 0))
            {
                returnvertion = chainGen.WriteBinaryFile(sDatfilename);
            }
            return returnvertion;
        }

        #endregion
    }
}
