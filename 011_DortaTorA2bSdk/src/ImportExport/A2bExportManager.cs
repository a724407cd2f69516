/*
 * Collects an ordered list of register commands in a ROMInfo set up for CLF generation, together
 * with the stream, tunnel, node and main-node address settings passed to ExportPreConfig, and
 * writes that list out as XML and header files. Commands are added through the AddCmd and AddRange
 * helpers. The two filter routines prune READ, WRITE, SETSPI and TUNE_DELAY entries using the
 * main-node I2C address and the address one above it. saveI2ClistAsXMLandHfile reports each
 * output's result through MessageBox with the supplied events object, and turns any exception into
 * a failure message instead of letting it propagate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Utility;
using static DortaTor.A2bSdk.Utility.ROMGenerate;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class A2bExportManager : IExportImportServices
    {
        #region Export Policy

        public A2bSystemExportPolicy ExportPolicy { get; set; }
        #endregion

        public List<A2bNodeExportPolicy> NodeExportPolicy { get; set; }
        /// <summary>
        /// Untyped node list; the slice-safe helpers act only on entries that are A2bGraphNode and
        /// pass over anything else.
        /// </summary>
        public ArrayList A2BGraphNodes;

        #region ExportPreConfig Variables

        private string sInterface; //CommunicationInterface;
        public List<ADI_A2B_STREAM> StreamInfo;
        public ADI_A2B_STREAM_SETTINGS StreamSettings;
        public List<ADI_A2B_TUNNEL_STREAM> TunnelList;

        #endregion

        #region Export CLF file
        #region ROMInfo
        private List<ROMInfo.CommandInfo> ROM_CommandInfoList;
        #endregion

        #region export command list
        /// <summary>
        /// Command list used by AddCmd, the filters and the export routines; the constructor
        /// creates it and only the commandInfo setter replaces it.
        /// </summary>
        private ROMInfo _commandInfo;

        public ROMInfo commandInfo
        {
            get { return _commandInfo; }
            set { _commandInfo = value; }
        }
        #endregion
        #endregion

        private uint _mainNodeI2CAddress;

        public uint nA2BMainNodeI2CAddress
        {
            get { return _mainNodeI2CAddress; }
            set { _mainNodeI2CAddress = value; }
        }

        /// <summary>
        /// Computed on each read rather than stored: a main address of 0x68 gives 0x69, so
        /// filterRemoveFlag matches commands sent to either address.
        /// </summary>
        private uint subNodeI2CAddress
        {
            get { return nA2BMainNodeI2CAddress + 1; }
        }
        /// <summary>
        /// Stores the caller's objects by reference without copying or validating them, so later
        /// changes the caller makes to these lists are seen here.
        /// </summary>
        public void ExportPreConfig(List<ADI_A2B_STREAM> stream, ArrayList a2bNodes,
            uint mainNodeAddr, string prmInterface, ADI_A2B_STREAM_SETTINGS _streamSettings,
            List<ADI_A2B_TUNNEL_STREAM> _tunnelList
            )
        {
            this.sInterface = prmInterface;
            this.StreamInfo = stream;
            this.StreamSettings = _streamSettings;
            this.A2BGraphNodes = a2bNodes;
            this.nA2BMainNodeI2CAddress = mainNodeAddr;
            this.TunnelList = _tunnelList;
        }

        public A2bExportManager()
        {
            // ModeType is set before any command is added; NodeExportPolicy, streams and tunnels
            // stay null until they are assigned or ExportPreConfig runs.
            _commandInfo = new ROMInfo() {ModeType = "CLFGenerate"};
            ExportPolicy = new A2bSystemExportPolicy();
        }

        #region AddCommand
        /// <summary>
        /// ROMInfo builds the command entry from the package; the interface defaults to I2C when
        /// the caller does not give one.
        /// </summary>
        public void AddCmd(String Operation, A2bSdkPackage Pack, int nDataWidth,
            string cellName, string CommInterface = "I2C")
        {
            _commandInfo.AddCommand(Operation, Pack, nDataWidth, cellName, CommInterface);
        }
        public void AddCmd(ROMInfo.CommandInfo cmd)
        {
            _commandInfo.Commands.Add(cmd);
        }
        public void AddRange(List<ROMInfo.CommandInfo> cmds)
        {
            _commandInfo.Commands.AddRange(cmds);
        }
        /// <summary>
        /// Empties the list but keeps the same ROMInfo, so ModeType and any reference obtained
        /// through commandInfo remain usable.
        /// </summary>
        public void ClearCmds()
        {
            _commandInfo.Commands.Clear();
        }
        #endregion
        /// <summary>
        /// Returns the value of the first A2bGraphNode whose Name matches exactly, or 0 when no
        /// node matches, which looks the same as a real zero.
        /// </summary>
        private uint getSliceSafeValue(String nodeName, ArrayList NodeList)
        {
            uint val = 0;
            for (int i = 0; i < NodeList.Count; i++)
            {
                if (NodeList[i] is A2bGraphNode)
                {
                    A2bGraphNode node = (A2bGraphNode)NodeList[i];
                    if (node.Name == nodeName)
                    {
                        return node.getSliceSafeRegValue();
                    }
                }
            }
            return val;
        }

        /// <summary>
        /// Unlike the getter, keeps scanning after a match, so every node with that name receives
        /// val.
        /// </summary>
        private void setNodeSliceSafeValue(String str, uint val, ArrayList NodeList)
        {
            for (int i = 0; i < NodeList.Count; i++)
            {
                if (NodeList[i] is A2bGraphNode)
                {
                    if (((A2bGraphNode)NodeList[i]).Name == str)
                    {
                        ((A2bGraphNode)NodeList[i]).setSliceSafeRegValue(val);
                    }
                }
            }
        }

        /// <summary>
        /// 20150421: skip the command for master and remote
        /// </summary>
        private void filterRemove(ref ROMInfo _cmdInfo)
        {
            // Reads through commandInfo but removes from _cmdInfo; after each removal the scan
            // restarts at index 0 with the new count, so entries shifted down by Remove are not
            // skipped when both refer to the same list.
            int n = commandInfo.Commands.Count;
            int i = 0;

            while (i < n)
            {
                ROMInfo.CommandInfo curR = commandInfo.Commands[i++];

                if (curR.Command == "READ" || curR.Command == "WRITE" ||
                    curR.Command == "SETSPI" || curR.Command == "TUNE_DELAY")
                {
                    // True only for single-byte READs to the main or sub address whose expected
                    // data equals the register's reset value.
                    bool b = filterRemove1Flag(curR);
                    if (b)
                    {
                        _cmdInfo.Commands.Remove(curR);
                        n = _cmdInfo.Commands.Count;
                        i = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the opposite set: READ, WRITE, SETSPI and TUNE_DELAY entries that filterRemoveFlag
        /// does not flag are removed, and commands of other kinds are left in place.
        /// </summary>
        private void filterRemove_1(ref ROMInfo _cmdInfo)
        {
            int n = commandInfo.Commands.Count;
            int i = 0;

            while (i < n)
            {
                ROMInfo.CommandInfo curR = commandInfo.Commands[i++];

                if (curR.Command == "READ" || curR.Command == "WRITE" ||
                    curR.Command == "SETSPI" || curR.Command == "TUNE_DELAY")
                {
                    bool b = filterRemoveFlag(curR);
                    if (!b)
                    {
                        _cmdInfo.Commands.Remove(curR);
                        n = _cmdInfo.Commands.Count;
                        i = 0;
                    }
                }
            }
        }

        public void saveI2ClistAsXMLandHfile(A2bSdkEvents sdkEvents)
        {
            string sXmlFilePath = ExportPolicy.sI2CList_XML_file;
            string sHFilePath = ExportPolicy.sI2CList_H_file;
            string sVersionNumber = ExportPolicy.sI2ClistVersionNumber;
            try
            {
                // The generator gets a one-element list holding the current command list, so the
                // XML contains the commands added up to this call.
                ROMGenerate rg = new ROMGenerate(new ArrayList { commandInfo });
                // An empty path skips that output; a null path fails at Length inside the try and
                // is reported through the catch message.
                if (sXmlFilePath != "" && sXmlFilePath.Length > 0)
                {
                    if (!rg.WriteXmlFile(sXmlFilePath,
                        DortaTor.A2bSdk.Utility.VersionInfo.SdkVersion,
                        VersionInfo.GetProductVersion("JALDEREL"),
                        VersionInfo.GetSSPlusFileVersion(), sVersionNumber, false))
                    {
                        MessageBox.Show("Export failed!", sdkEvents);
                    }
                    else
                    {
                        MessageBox.Show("Export successfully!", "I2C list Export",
                            MessageBoxButtons.OK, MessageBoxIcon.Information, sdkEvents);
                    }
                }

                if (sHFilePath != "" && sHFilePath.Length > 0)
                {
                    // The header is written by ExportCSlistROMtoHfile, which receives the whole
                    // policy rather than only the path.
                    if (!ExportCSlistROMtoHfile(ExportPolicy))
                    {
                        MessageBox.Show("Export failed!", sdkEvents);
                    }
                    else
                    {
                        MessageBox.Show("Export successfully!", "I2C list Export",
                            MessageBoxButtons.OK, MessageBoxIcon.Information, sdkEvents);
                    }
                }
            } catch (Exception ex)
            {
                MessageBox.Show("Failed to export with error: " + ex.Message, sdkEvents);
            }
        }
        public void ExportBranchingCLF(A2bSdkEvents sdkEvents)
        {
            ExportI2C(ExportPolicy, sdkEvents);
        }

        private bool filterRemoveFlag(ROMInfo.CommandInfo info)
        {
            bool flag = false;
            // ACTID_COLDP is flagged whatever its address, before the address check runs.
            if (info.ParamName == "ACTID_COLDP")
            {
                flag = true;
                return flag;
            }

            if (info.I2CAddress == nA2BMainNodeI2CAddress || info.I2CAddress == subNodeI2CAddress)
            {

                string paramNameWithoutCommentAnnotation = "";
                if (info.ParamName != "")
                {
                    paramNameWithoutCommentAnnotation = Regex.Replace(info.ParamName, 
                        @"/\*(.+?)\*/(\n)", "");
                }

                if (paramNameWithoutCommentAnnotation.Contains("INT_ABSDET")
                    || paramNameWithoutCommentAnnotation.Contains("INT_SELFDET")
                    || paramNameWithoutCommentAnnotation.Contains("INT_NEIGHDET")
                    )
                {
                    return true;
                }
            }

            return flag;
        }

        private bool filterRemove1Flag(ROMInfo.CommandInfo info)
        {
            bool flag = false;
            uint nRstVal = 0;
            // Bytes left after the address; with ByteLength 3 and AddressWidth 2 this is 1, so the
            // command still counts as single-byte.
            uint cmdDataWidth = (uint)(info.ByteLength - info.AddressWidth);
            if (info.DataWidth > 1 || cmdDataWidth > 1)
            {
                return flag;
            }

            try
            {
                // Data is parsed as hex; text that is not a valid single byte falls back to 0,
                // which can still match a reset value of zero.
                nRstVal = Convert.ToByte(info.Data, 16);
            } catch
            {
                nRstVal = 0;
            }

            if (filterRemoveFlag(info) && info.Command == "READ")
            {
                uint addr = info.Address;
                // Example: a READ at address 0x1B with Data "00" is flagged when the main node's
                // reset value at 0x1B is 0; addresses 0x01 and 0xE0 are never flagged.
                if (DortaTor.A2bSdk.Extension.TrxInfo.A2bSdkInfo.AD243xMainNode.GetResetValByAddr(addr) == nRstVal &&
                    addr != 0x01 && addr != 0xe0)
                {
                    flag = true;
                }
            }
            return flag;
        }
    }
}
