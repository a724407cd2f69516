using System;
using System.Collections.Generic;
using System.Text;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Utility;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.RegModel;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class SubNode_243x_Imex
    {
        /////////////////////////////////////////////////////////////////////////////
        // Main 'subnode' I/O routine
        /////////////////////////////////////////////////////////////////////////////
        public static void WriteSubNodesToGraphNodes(Dictionary<string, string> ExportNodeParam, ref ADI_A2B_NODE nNode, bool isNewImport, A2bSdkEvents sdkEvents)
        {
            // The property object is replaced before anything else, so every |= and &= below acts
            // on the new object's initial register values rather than on registers left by an
            // earlier import, and a bit that no branch touches keeps whatever the constructor
            // gives it. Policy is not replaced, so policy fields skipped below keep their previous
            // values, for example the custom node ID settings when that feature is off.
            nNode.oProperties = new ADI_A2B_NODE_PROPERTIES();
            // The part enum's name is what GraphUtility.GetGenFromPartString takes further down to
            // pick the product generation that gates the INTFS, WLSWAP and FSALIGN bits.
            string nPart = nNode.Policy.ePartNum.ToString();

            // Substring(2) drops the first two characters and the rest is parsed as hex, e.g.
            // "0x0456" stores 0x456 (1110). A string shorter than two characters makes Substring
            // throw, a non-hex remainder throws FormatException and a value above 0xFFFF throws
            // OverflowException. None of these is caught here, so a bad field leaves the node
            // partly written. The same pattern holds for every hex field below.
            nNode.oProperties.nIDRegister.nREG_A2B_VENDOR = (UInt16)UInt16.Parse(ExportNodeParam["nREG_A2B_VENDOR"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            // The version field can hold the marker text "Feature Disable" instead of a number,
            // and that text has to be tested first because parsing it as hex would throw.
            if (ExportNodeParam["nVersionReg_RevID"] == "Feature Disable") 
            {
                // Keeps only the low byte of the version value the new property object starts
                // with, and records the marker in the policy, so the disabled state is carried by
                // sVersionNum rather than by the register.
                nNode.oProperties.nIDRegister.nREG_A2B_VERSION &= 0xFF;
                nNode.Policy.sVersionNum = "Feature Disable";
            }
            else 
            {
                // Any text other than the marker must be a hex version value with a two-character
                // prefix; it is assigned whole, replacing the initial value.
                nNode.oProperties.nIDRegister.nREG_A2B_VERSION = (UInt16)UInt16.Parse(ExportNodeParam["nVersionReg_RevID"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            }
            // Product and capability IDs are assigned whole from hex text, e.g. "0x21" stores 33.
            nNode.oProperties.nIDRegister.nREG_A2B_PRODUCT = (UInt16)UInt16.Parse(ExportNodeParam["nREG_A2B_PRODUCT"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            nNode.oProperties.nIDRegister.nREG_A2B_CAPABILITY = (UInt16)UInt16.Parse(ExportNodeParam["nREG_A2B_CAPABILITY"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            // The text is passed through A2bExportManager.function_ReverseEnableDisable and the
            // result converted with Convert.ToBoolean. The policy stores the negation, so a true
            // result means authentication is not ignored.
            nNode.Policy.bIgnoreNodeAuthentication = (!Convert.ToBoolean(A2bExportManager.function_ReverseEnableDisable(ExportNodeParam["oVerifyNodeIDonboot"])));
            // bool.Parse is used directly here, so this field must read "True" or "False"
            // (case-insensitive, surrounding white space allowed). Any other text, such as
            // "Enable", throws FormatException.
            nNode.Policy.bChkTwoStepDisc = bool.Parse(ExportNodeParam["oEnableTwoStepDiscovery"]);
            // This flag is read whether or not the feature is on, and its result decides whether
            // the custom node ID block below reads any of its keys.
            nNode.Policy.oCustomNodeID.bEnableNodeId = Convert.ToBoolean(A2bExportManager.function_ReverseEnableDisable(ExportNodeParam["oEnableCustomeNodeId"])); // enable-disable under NODE settings

            // When the custom node ID is off, none of the keys in this block are read, so they
            // need not be in the dictionary, and the previous values in oCustomNodeID are left as
            // they were.
            if (nNode.Policy.oCustomNodeID.bEnableNodeId) // under custom node ID
            {
                // nmemDevAddress is parsed as a single hex byte, so a value above 0xFF after the
                // prefix throws OverflowException.
                nNode.Policy.oCustomNodeID.nMemDevAddr = (byte)Byte.Parse(ExportNodeParam["nmemDevAddress"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
                // The node ID text is stored as ASCII bytes, and Encoding.ASCII turns characters
                // outside ASCII into '?'. The byte count is not checked against nNodeIdLen, which
                // is read separately from its own key.
                nNode.Policy.oCustomNodeID.NodeId = Encoding.ASCII.GetBytes(ExportNodeParam["cnodeId"]);
                // Length, address width, memory address, timeout and retry count are all hex with
                // the same two-character prefix, e.g. a timeout of "0x64" gives 100.
                // nnodeIdMemAddr is parsed as UInt32 and may reach 0xFFFFFFFF, while the others
                // are parsed as int.
                nNode.Policy.oCustomNodeID.nNodeIdLen = (int)int.Parse(ExportNodeParam["nnodeIdLength"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
                nNode.Policy.oCustomNodeID.nMemDevAddrWidth = (int)int.Parse(ExportNodeParam["nnodeIdMemDevAddrWidth"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
                nNode.Policy.oCustomNodeID.nMemAddr = (uint)UInt32.Parse(ExportNodeParam["nnodeIdMemAddr"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
                nNode.Policy.oCustomNodeID.nMaxTimeOut = (int)int.Parse(ExportNodeParam["nmaxTimeoutVal"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
                nNode.Policy.oCustomNodeID.nRetryCnt = (int)int.Parse(ExportNodeParam["nRetryCount"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
                // Only the exact string "Enable" turns memory reading on. Any other text,
                // including a different letter case, leaves it off.
                if(ExportNodeParam["oReadFromMemSettings"] == "Enable")//under RUN TIME read custom node id
                {
                    nNode.Policy.oCustomNodeID.bReadFromMem = true;
                }
                else
                {
                    nNode.Policy.oCustomNodeID.bReadFromMem = false;
                }
                // Uses the same exact-match rule as the memory flag: only "Enable" sets
                // bReadFromGpio.
                if (ExportNodeParam["oReadFromGpioSettings"] == "Enable") // under RUN TIME read custom node id
                {
                    nNode.Policy.oCustomNodeID.bReadFromGpio = true;
                }
                else
                {
                    nNode.Policy.oCustomNodeID.bReadFromGpio = false;
                }
                // Reads the eight keys nGpio0GpioBitValue through nGpio7GpioBitValue whether or
                // not GPIO reading is enabled, and stores each converted value cast to a byte.
                // aGpioVal must already hold at least eight entries.
                for (int gpio = 0; gpio < 8; gpio++)
                {
                    nNode.Policy.oCustomNodeID.aGpioVal[gpio] = (Byte)A2bExportManager.function_ReverseHighLow(ExportNodeParam["nGpio" + gpio.ToString() + "GpioBitValue"]);
                }
                // Only "Enable" sets mailbox reading. The three read-source flags are set
                // independently, so more than one can be true at once.
                if(ExportNodeParam["oReadFromMailboxSettings"] == "Enable") // under RUN TIME read custom node id
                {
                    nNode.Policy.oCustomNodeID.bReadFromMailbox = true;
                }
                else
                {
                    nNode.Policy.oCustomNodeID.bReadFromMailbox = false;
                }
            }
  
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nI2SReg"] == "Skip Programming")
                nNode.oSubNodePrgRegSettings.nI2SReg = 0;
            else
                nNode.oSubNodePrgRegSettings.nI2SReg = 1;
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nPinConfigReg"] == "Skip Programming")
                nNode.oSubNodePrgRegSettings.nPinConfigReg = 0;
            else
                nNode.oSubNodePrgRegSettings.nPinConfigReg = 1;
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nRateReg"] == "Skip Programming")
                nNode.oSubNodePrgRegSettings.nRateReg = 0;
            else
                nNode.oSubNodePrgRegSettings.nRateReg = 1;
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nGpioDConfigReg"] == "Skip Programming")
                nNode.oSubNodePrgRegSettings.nGpioDConfigReg = 0;
            else
                nNode.oSubNodePrgRegSettings.nGpioDConfigReg = 1;
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_A2B_I2SGCFG_TDMMODE"] == "2-channel (I2S)") 
            {
                // The TDM mode text picks a 3-bit code that is ORed into the low bits of I2SGCFG:
                // I2S 0, TDM4 1, TDM8 2, TDM12 3, TDM16 4, TDM20 5, TDM24 6, and any other text 7.
                // Because the code is ORed rather than assigned, it combines with the new object's
                // initial value; e.g. TDM8 gives 0x02 when those bits start clear.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= (0);
            }
            else if (ExportNodeParam["nREG_A2B_I2SGCFG_TDMMODE"] == "4-channel (TDM4)") 
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= (1);
            }
            else if (ExportNodeParam["nREG_A2B_I2SGCFG_TDMMODE"] == "8-channel (TDM8)")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= (2);

            }
            else if (ExportNodeParam["nREG_A2B_I2SGCFG_TDMMODE"] == "12-channel (TDM12)") 
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= (3);

            }
            else if (ExportNodeParam["nREG_A2B_I2SGCFG_TDMMODE"] == "16-channel (TDM16)") 
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= (4);
            }
            else if (ExportNodeParam["nREG_A2B_I2SGCFG_TDMMODE"] == "20-channel (TDM20)") 
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= (5);

            }
            else if (ExportNodeParam["nREG_A2B_I2SGCFG_TDMMODE"] == "24-channel (TDM24)") 
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= (6);
            }
            else 
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= (7);
            }

            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_A2B_I2SGCFG_FSDURATION"] == "1 bit"){
                // Only the exact text "1 bit" sets 0x10. Any other text leaves that bit as the new
                // object holds it.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= (0x10);
            }
            else {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= (0x00);
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_A2B_I2SGCFG_ALT"] == "Disable"){
                // ~0x20 is an int, so the AND yields an int and must be cast back to ushort. The
                // same pattern clears single bits throughout this method.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & (~0x20));
            }
            else {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= (0x20);
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_A2B_I2SGCFG_EARLYDN"] == "Disable"){
                // For EARLYDN, "Disable" clears 0x80 and any other text sets it.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & (~0x80));
            }
            else{
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= (0x80);
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_A2B_I2SGCFG_EARLYUP"] == "Disable"){
                // EARLYUP has the opposite sense to the flags around it: "Disable" sets 0x40 and
                // any other text clears it.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= (0x40);
            }
            else{
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & (~0x40));
            }
            /////////////////////////////////////////////////////////////////////////////
            if (GraphUtility.GetGenFromPartString(nPart) == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD242X_SERIES || GraphUtility.GetGenFromPartString(nPart) == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD232X_SERIES)
            {
                /////////////////////////////////////////////////////////////////////////////
                if (ExportNodeParam["nREG_A2B_I2SGCFG_INTFS"] == "Enable"){
                    // INTFS (0x08) is written only for AD242X and AD232X parts. For any other
                    // generation the key is not read and the bit keeps the new object's initial
                    // value. GetGenFromPartString is evaluated separately for each comparison in
                    // the condition above.
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= (0x08);
                }
                else{
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & (~0x08));
                }
                /////////////////////////////////////////////////////////////////////////////
            }

            // The value from nRptFieldDHigh is ORed into SYNCOFFSET rather than assigned, so it
            // combines with whatever bits the new object starts with; e.g. "0x10" ORs in 16.
            nNode.oProperties.nI2CI2SRegister.nREG_A2B_SYNCOFFSET |= (UInt16)UInt16.Parse(ExportNodeParam["nRptFieldDHigh"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_A2B_I2SCFG_XFERMODE"] == "Transmitter"){
                // Only "Transmitter" clears 0x08 in I2SCFG; any other text sets it.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (~0x08));
            }
            else{
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= (0x08);
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_A2B_I2SCFG_SLOTWIDTH"] == "Dynamic"){
                // Only "Dynamic" clears 0x80; any other text sets it. The I2SCFG bits written here
                // and in the generation check below (0x04, 0x08, 0x40, 0x80) do not overlap the
                // 0x01, 0x02, 0x10 and 0x20 bits that the GPIO3 to GPIO6 sections clear later.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (~0x80));
            }
            else{
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= (0x80);
            }
            /////////////////////////////////////////////////////////////////////////////
            if (GraphUtility.GetGenFromPartString(nPart) == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD242X_SERIES)
            {
                // WLSWAP (0x04) and FSALIGN (0x40) are written only for AD242X parts. This check
                // is narrower than the INTFS one above, which also admits AD232X, and for other
                // parts these keys are not read.
                if (ExportNodeParam["nREG_AD242X0_I2SCFG_WLSWAP"] == "Enable"){
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= (0x04);
                }
                else{
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (~0x04));
                }
                /////////////////////////////////////////////////////////////////////////////
                if (ExportNodeParam["nREG_AD242X0_I2SCFG_FSALIGN"] == "Enable"){
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= (0x40);
                }
                else{
                    nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (~0x40));
                }
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_A2B_I2SRATE_RATE"] == "0.0 - 24.576 MHz") 
            {
                // The rate text selects a code in the low three bits of I2SRATE: "0.0 - 24.576
                // MHz" gives 0x05, "25.600 - 49.152 MHz" 0x06, "12.288 - 24.576 MHz" 0x01, "24.800
                // - 39.200 MHz" 0x02 and "35.840 - 49.560 MHz" 0x03, while any other text adds
                // nothing. The strings must match exactly, spaces included.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= (0x05);
            }
            else if (ExportNodeParam["nREG_A2B_I2SRATE_RATE"] == "25.600 - 49.152 MHz") 
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= (0x06);
            }
            else if(ExportNodeParam["nREG_A2B_I2SRATE_RATE"] == "12.288 - 24.576 MHz")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= (0x01);
            }
            else if(ExportNodeParam["nREG_A2B_I2SRATE_RATE"] == "24.800 - 39.200 MHz")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= (0x02);
            }
            else if(ExportNodeParam["nREG_A2B_I2SRATE_RATE"] == "35.840 - 49.560 MHz")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= (0x03);
            }
            else
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= (0x00);
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_A2B_I2SRATE_EARLY48"] == "Enable"){
                // EARLY48 uses 0x40, which is clear of both the rate code below 0x08 and the frame
                // rate bits from 0x08 to 0x30.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= (0x40);
            }
            else{
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE & (~0x40));
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_A2B_I2SRATE_FS"] == "8 kHz") 
            {
                // The frame rate text adds bits 3 to 5: 8 kHz adds none, 16 kHz 0x08, 32 kHz 0x10,
                // 64 kHz 0x20, 128 kHz 0x28, and any other text 0x30. For example, with rate
                // "25.600 - 49.152 MHz", "32 kHz", EARLY48 "Enable", SELFCLK "Disable" and those
                // bits starting clear, I2SRATE ends as 0x06 | 0x10 | 0x40 = 0x56.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= (0x00);
            }
            else if (ExportNodeParam["nREG_A2B_I2SRATE_FS"] == "16 kHz") 
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= (0x08);
            }
            else if (ExportNodeParam["nREG_A2B_I2SRATE_FS"] == "32 kHz")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= (0x10);

            }
            else if (ExportNodeParam["nREG_A2B_I2SRATE_FS"] == "64 kHz") 
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= (0x20);

            }
            else if (ExportNodeParam["nREG_A2B_I2SRATE_FS"] == "128 kHz") 
            {
                // 128 kHz is 0x20 | 0x08, so it shares the 0x20 bit with 64 kHz and the 0x08 bit
                // with 16 kHz.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= (0x28);
            }
            else 
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= (0x30);
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_A2B_I2SRATE_SELFCLK"] == "Disable"){
                // For SELFCLK, "Disable" clears 0x80 and any other text sets it.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE & (~0x80));
            }
            else{
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= (0x80);
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_AD242X0_I2SRRCTL_WLSWAP"] == "Disable") 
            {
                // The I2SRRCTL fields are written for every part, with no generation check: WLSWAP
                // 0x01, FSALIGN 0x02, TDM1MUTE 0x10, TDM2MUTE 0x20 and TDM0MUTE 0x40. For each of
                // them only "Disable" clears the bit and any other text sets it.
                nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & (~0x01));
            }
            else 
            {
                nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL |= (0x01);
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_AD242X0_I2SRRCTL_FSALIGN"] == "Disable") 
            {
                nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & (~0x02));
            }
            else
            {
                nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL |= (0x02);
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_AD242X0_I2SRRCTL_TDM0MUTE"] == "Disable") 
            {
                nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & (~0x40));
            }
            else 
            {
                nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL |= (0x40);
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_AD242X0_I2SRRCTL_TDM1MUTE"] == "Disable") 
            {
                nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & (~0x10));
            }
            else 
            {
                nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL |= (0x10);
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_AD242X0_I2SRRCTL_TDM2MUTE"] == "Disable") 
            {
                nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & (~0x20));
            }
            else
            {
                nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL |= (0x20);
            }
            /////////////////////////////////////////////////////////////////////////////
            nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRSOFFS = (UInt16)Convert.ToUInt16(ExportNodeParam["nRptRxSyncAssert"]);

            /////////////////////////////////////////////////////////////////////////////
            nNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS = (UInt16)UInt16.Parse(ExportNodeParam["nREG_A2B_RESPCYCS_RESPDREL"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_A2B_I2CCFG_HIGHSPEED"] == "Standard/Fast Mode")
            {
                // "Standard/Fast Mode" clears I2CCFG bit 0x01 and any other text sets it. AUTOINCR
                // uses 0x04 and I2CSPIPARITY 0x08, so bit 0x02 is not touched here.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG & (~0x01));
            }
            else
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG |= (0x01);
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_A2B_I2CCFG_AUTOINCR"] == "Disable") 
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG & (~0x04));
            }
            else
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG |= (0x04);
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_A2B_I2CCFG_I2CSPIPARITY"] == "Enable") 
            {
                // Parity follows the reverse rule to auto increment: only "Enable" sets 0x08, and
                // any other text clears it.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG |= (0x08);
            }
            else
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG & (~0x08));
            }
            /////////////////////////////////////////////////////////////////////////////
            nNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS = (UInt16)UInt16.Parse(ExportNodeParam["nREG_A2B_UPSLOTS_UPSTREAMSLOTS"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            // The up and down slot counts are assigned outright, replacing any initial value; e.g.
            // "0x08" gives 8 slots.
            nNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS = (UInt16)UInt16.Parse(ExportNodeParam["nREG_A2B_DNSLOTS_DNSTREAMSTREAMSLOTS"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            // This value comes from the UPSTREAMUNUSEDSLOTS key and is used only further down,
            // when AUTOLTX0 is on, where it is ORed with 128 into LDNSLOTS.
            uint unusedSlotsDn = (UInt16)UInt16.Parse(ExportNodeParam["nREG_A2B_UPSLOTS_UPSTREAMUNUSEDSLOTS"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);

            // Manual Slot Config
            if (ExportNodeParam["oEnableManualSlotConfig"] == "Enable")
            {
                // Both branches fill the same DNOFFSET and UPOFFSET registers, but from different
                // keys, and each copies them into a different pair of policy fields. The pair that
                // belongs to the other branch is left as it was in the policy.
                nNode.oProperties.nCTLRegister.nREG_AD242X0_DNOFFSET = (UInt16)UInt16.Parse(ExportNodeParam["nDownStreamReceiveOffset"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
                nNode.oProperties.nCTLRegister.nREG_AD242X0_UPOFFSET = (UInt16)UInt16.Parse(ExportNodeParam["nUpStreamReceiveOffset"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);

                // Update the object
                nNode.Policy.bEnableManualSlotConfig = true;
                nNode.Policy.DownstreamReceiveOffset = nNode.oProperties.nCTLRegister.nREG_AD242X0_DNOFFSET;
                nNode.Policy.UpstreamReceiveOffset = nNode.oProperties.nCTLRegister.nREG_AD242X0_UPOFFSET;
            }
            else // Old offset configs - Default
            {
                nNode.oProperties.nCTLRegister.nREG_AD242X0_DNOFFSET = (UInt16)UInt16.Parse(ExportNodeParam["nDownStreamReceiveAdditionalOffset"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
                nNode.oProperties.nCTLRegister.nREG_AD242X0_UPOFFSET = (UInt16)UInt16.Parse(ExportNodeParam["nUpStreamReceiveAdditionalOffset"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);


                // Update the object
                nNode.Policy.bEnableManualSlotConfig = false;
                nNode.Policy.DownstreamAdditionalReceiveOffset = nNode.oProperties.nCTLRegister.nREG_AD242X0_DNOFFSET;
                nNode.Policy.UpstreamAdditionalReceiveOffset = nNode.oProperties.nCTLRegister.nREG_AD242X0_UPOFFSET;
            }


            /////////////////////////////////////////////////////////////////////////////
            // UP Slot Masks
            ushort[] masks = {0x0,0x0,0x0,0x0};
            // masks starts from the new UPMASK registers, and each of their low eight bits is then
            // set or cleared from its own key, so only bits 8 to 15 of each register keep their
            // initial value.
            masks[0] = nNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK0;
            masks[1] = nNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK1;
            masks[2] = nNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK2;
            masks[3] = nNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK3;
            for (int idx = 0; idx < 4; idx++)
            {
                for (int i = 0; i < 8; i++)
                {
                    // Keys are numbered by overall slot: idx selects the register and idx*8 + i
                    // the slot. For example, idx 2 and i 3 read "nREG_AD242X0_UPMASK2_UPSMASK19"
                    // and drive bit 3 of UPMASK2. Only "Active for Upstream" sets the bit; any
                    // other text clears it.
                    if (ExportNodeParam["nREG_AD242X0_UPMASK" + idx +"_UPSMASK" + (idx*8 + i).ToString()] == "Active for Upstream")
                    {
                        masks[idx] = (ushort)(masks[idx] | (ushort)(1 << i));
                    }
                    else
                    {
                     // (ushort)(1 << i) is promoted back to int by ~, so the complement has all
                     // high bits set, and the AND keeps bits 8 to 15 of the mask before the outer
                     // cast returns it to ushort.
                     masks[idx] = (ushort)(masks[idx] & (ushort)(~((ushort)(1 << i))));
                    }
                }
            }
            // The masks are copied back only after both loops finish, since the array holds copies
            // of the register values.
            nNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK0 = masks[0];
            nNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK1 = masks[1];
            nNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK2 = masks[2];
            nNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK3 = masks[3];
            /////////////////////////////////////////////////////////////////////////////
            nNode.oProperties.nCTLRegister.nREG_A2B_BCDNSLOTS = (UInt16)UInt16.Parse(ExportNodeParam["nREG_A2B_BCDNSLOTS_EXTBCSLOTS"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            uint BC = (UInt16)UInt16.Parse(ExportNodeParam["nREG_A2B_BCDNSLOTS_BCSLOTS"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);

            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_AD242X0_LDNSLOTS_AUTOLTX0"] == "Enable")
            {
                // With AUTOLTX0 on, LDNSLOTS gets bit 7 (128) plus the unused slot count, e.g.
                // "0x04" gives 0x84. Otherwise it takes the BCSLOTS value unchanged and the unused
                // count is not used.
                nNode.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS = (UInt16)(128 | unusedSlotsDn);
            }
            else
            {
                nNode.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS = (UInt16)BC;
            }
            /////////////////////////////////////////////////////////////////////////////
            masks[0] = nNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK0;
            // The masks array is reused for the downstream registers. Each entry is reloaded here,
            // so nothing carries over from the upstream loop.
            masks[1] = nNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK1;
            masks[2] = nNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK2;
            masks[3] = nNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK3;

            for (int idx = 0; idx < 4; idx++)
            {
                for (int i = 0; i < 8; i++)
                {
                    // Uses the same numbering as the upstream loop: idx 1 and i 2 read
                    // "nREG_AD242X0_DNMASK1_DNSMASK10" for bit 2 of DNMASK1. Only "Active for
                    // Downstream" sets a bit.
                    if (ExportNodeParam["nREG_AD242X0_DNMASK" + idx + "_DNSMASK" + (idx*8 + i).ToString()] == "Active for Downstream")
                    {
                        masks[idx] = (ushort)(masks[idx] | (ushort)(1 << i));
                    }
                    else
                    {
                        masks[idx] = (ushort)(masks[idx] & (ushort)(~((ushort)(1 << i))));
                    }
                }
            }
            nNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK0 = masks[0];
            nNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK1 = masks[1];
            nNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK2 = masks[2];
            nNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK3 = masks[3];

            /////////////////////////////////////////////////////////////////////////////
            nNode.oProperties.nCTLRegister.nREG_A2B_LUPSLOTS = (UInt16)UInt16.Parse(ExportNodeParam["nREG_A2B_LUPSLOTS_LRX0SLOTS"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            /////////////////////////////////////////////////////////////////////////////
            nNode.Policy.nAsideCableLen = float.Parse(ExportNodeParam["nAsideCableLen"], System.Globalization.NumberStyles.AllowDecimalPoint);
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_A2B_GPIOIEN_IEN0"] == "Disable"){
                // Each GPIO n from 0 to 7 is driven by its IENn text, which has three recognised
                // values. "Disable" clears the input and output enable bits. "Enable" sets input
                // enable, clears output enable and reads the PINTEN ICRn and PINTINV ICLVLn keys.
                // "Output" sets output enable and reads GPIODAT DATAn. Any other text writes none
                // of these bits and reads none of the dependent keys. GPIO n uses bit 1 << n in
                // every register, here 0x01.
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & (~0x01));
                //////////
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (~0x01));
                //////////
            }
            else if(ExportNodeParam["nREG_A2B_GPIOIEN_IEN0"] == "Enable"){

                // The interrupt keys for this pin are read only on the input path, so they may be
                // absent when the pin is disabled or set as an output.
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x01;
                //////////
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (~0x01));
                //////////
                if (ExportNodeParam["nREG_A2B_PINTEN_ICR0"] == "Enable"){
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x01;
                }
                else{
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & (~0x01));
                }
                //////////
                if (ExportNodeParam["nREG_A2B_PINTINV_ICLVL0"] == "Low Generates Interrupt"){
                    // Only "Low Generates Interrupt" clears the PINTINV bit; any other text sets
                    // it.
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & (~0x01));
                 }
                else{
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x01;
                }
                //////////
            }
            else if (ExportNodeParam["nREG_A2B_GPIOIEN_IEN0"] == "Output"){

                // This output path writes only GPIOOEN and GPIODAT, and leaves GPIOIEN bit 0x01 as
                // it is.
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x01;
                //////////
                if (ExportNodeParam["nREG_A2B_GPIODAT_DATA0"] == "High"){
                    // Only "High" sets the data bit; any other text clears it.
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x01;
                }
                else{
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & (~0x01));
                }
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_A2B_GPIOIEN_IEN1"] == "Disable"){
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & (~0x02));
                //////////
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (~0x02));
                // Every GPIO1 branch also clears bit 0x80 of CLK1CFG. The clock section further
                // down sets only 0x20 and 0x40 and ORs in a rate, so this bit stays clear unless
                // that rate value reaches 0x80.
                nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG & (~0x80));
                //////////
            }
            else if(ExportNodeParam["nREG_A2B_GPIOIEN_IEN1"] == "Enable"){

                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x02;
                //////////
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (~0x02));
                nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG & (~0x80));
                //////////
                if (ExportNodeParam["nREG_A2B_PINTEN_ICR1"] == "Enable"){
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x02;
                }
                else{
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & (~0x02));
                }
                //////////
                if (ExportNodeParam["nREG_A2B_PINTINV_ICLVL1"] == "Low Generates Interrupt"){
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & (~0x02));
                }
                else{
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x02;
                }
                //////////
            }
            else if (ExportNodeParam["nREG_A2B_GPIOIEN_IEN1"] == "Output"){

                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x02;
                // Here the output path also clears input enable bit 0x02, so an output GPIO1 ends
                // with GPIOIEN bit 1 clear.
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & (~0x02));
                //////////
                nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG & ~0x80);
                //////////
                if (ExportNodeParam["nREG_A2B_GPIODAT_DATA1"] == "High"){
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x02;
                }
                else{
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & (~0x02));
                }
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_A2B_GPIOIEN_IEN2"] == "Disable") {

                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & (~0x04));
                //////////
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (~0x04));
                // GPIO2 branches clear bit 0x80 of CLK2CFG in the same way GPIO1 does for CLK1CFG,
                // before the clock section writes that register.
                nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG & (~0x80));
                //////////
            }
            else if(ExportNodeParam["nREG_A2B_GPIOIEN_IEN2"] == "Enable"){

                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x04;
                //////////
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (~0x04));
                nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG & (~0x80));
                //////////
                if (ExportNodeParam["nREG_A2B_PINTEN_ICR2"] == "Enable"){
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x04;
                }
                else{
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & (~0x04));
                }
                //////////
                if (ExportNodeParam["nREG_A2B_PINTINV_ICLVL2"] == "Low Generates Interrupt"){
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & (~0x04));
                }
                else{
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x04;
                }
                //////////
            }
            else if (ExportNodeParam["nREG_A2B_GPIOIEN_IEN2"] == "Output"){

                // The GPIO2 output path sets output enable without touching GPIOIEN bit 0x04.
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x04;
                //////////
                nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG & ~0x80);
                //////////
                if (ExportNodeParam["nREG_A2B_GPIODAT_DATA2"] == "High"){
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x04;
                }
                else{
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & (~0x04));
                }
            }
            /////////////////////////////////////////////////////////////////////////////
            // IEN3 Conditions
            if (ExportNodeParam["nREG_A2B_GPIOIEN_IEN3"] == "Disable"){
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & (~0x08));
                //////////
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (~0x08));
                // GPIO3 branches clear I2SCFG bit 0x01 whichever of the three values is chosen.
                // The bit is left as initialised only when the IEN3 text matches none of them.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (~0x01));
                //////////
            }
            else if(ExportNodeParam["nREG_A2B_GPIOIEN_IEN3"] == "Enable"){

                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x08;
                //////////
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (~0x08));
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (~0x01));
                //////////
                if (ExportNodeParam["nREG_A2B_PINTEN_ICR3"] == "Enable"){
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x08;
                }
                else{
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & (~0x08));
                }
                //////////
                if (ExportNodeParam["nREG_A2B_PINTINV_ICLVL3"] == "Low Generates Interrupt"){
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & (~0x08));
                }
                else{
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x08;
                }
                
                //////////
            }
            else if (ExportNodeParam["nREG_A2B_GPIOIEN_IEN3"] == "Output"){

                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x08;
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (~0x01));
                //////////
                if (ExportNodeParam["nREG_A2B_GPIODAT_DATA3"] == "High"){
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x08;
                }
                else{
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & (~0x08));
                }
            }
            /////////////////////////////////////////////////////////////////////////////
            // IEN4 Conditions
            if (ExportNodeParam["nREG_A2B_GPIOIEN_IEN4"] == "Disable")
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & (~0x10));
                //////////
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (~0x10));
                // GPIO4 clears I2SCFG bit 0x02 in each of its three branches.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (~0x02));
                //////////
            }
            else if(ExportNodeParam["nREG_A2B_GPIOIEN_IEN4"] == "Enable"){

                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x10;
                //////////
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (~0x10));
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (~0x02));
                //////////
                if (ExportNodeParam["nREG_A2B_PINTEN_ICR4"] == "Enable"){
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x10;
                }
                else{
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & (~0x10));
                }
                //////////
                if (ExportNodeParam["nREG_A2B_PINTINV_ICLVL4"] == "Low Generates Interrupt"){
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & (~0x10));
                }
                else{
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x10;
                }
                //////////
            }
            else if (ExportNodeParam["nREG_A2B_GPIOIEN_IEN4"] == "Output"){

                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x10;
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (~0x02));
                //////////
               
                if (ExportNodeParam["nREG_A2B_GPIODAT_DATA4"] == "High"){
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x10;
                }
                else{
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & (~0x10));
                }
            }
            /////////////////////////////////////////////////////////////////////////////
            // IEN5 Conditions
            if (ExportNodeParam["nREG_A2B_GPIOIEN_IEN5"] == "Disable"){
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & (~0x20));
                //////////
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (~0x20));
                // GPIO5 clears I2SCFG 0x10 and PDMCTL 0x01 in each of its three branches.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (~0x10));
                // The PDM section further down only ORs bits from 0x02 to 0x40 into PDMCTL, so the
                // 0x01 cleared here is not set again in this method.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & (~0x01));
                //////////
            }
            else if(ExportNodeParam["nREG_A2B_GPIOIEN_IEN5"] == "Enable"){

                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x20;
                //////////
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (~0x20));
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (~0x10));
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & (~0x01));
                //////////
                if (ExportNodeParam["nREG_A2B_PINTEN_ICR5"] == "Enable"){
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x20;
                }
                else{
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & (~0x20));
                }
                //////////
                if (ExportNodeParam["nREG_A2B_PINTINV_ICLVL5"] == "Low Generates Interrupt"){
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & (~0x20));
                }
                else{
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x20;
                }
                //////////
            }
            else if (ExportNodeParam["nREG_A2B_GPIOIEN_IEN5"] == "Output"){

                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x20;
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (~0x10));
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & (~0x01));
                //////////
                if (ExportNodeParam["nREG_A2B_GPIODAT_DATA5"] == "High"){
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x20;
                }
                else{
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & (~0x20));
                }
            }
            /////////////////////////////////////////////////////////////////////////////
            // IEN6 Conditions
            if (ExportNodeParam["nREG_A2B_GPIOIEN_IEN6"] == "Disable"){
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & (~0x40));
                //////////
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (~0x40));
                // GPIO6 pairs I2SCFG 0x20 with PDMCTL 0x04. PDMCTL 0x04 is also outside the bits
                // the PDM section sets.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (~0x20));
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & (~0x04));
                //////////
            }
            else if(ExportNodeParam["nREG_A2B_GPIOIEN_IEN6"] == "Enable"){

                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x40;
                //////////
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (~0x40));
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (~0x20));
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & (~0x04));
                //////////
                if (ExportNodeParam["nREG_A2B_PINTEN_ICR6"] == "Enable"){
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x40;
                }
                else{
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & (~0x40));
                }
                //////////
                if (ExportNodeParam["nREG_A2B_PINTINV_ICLVL6"] == "Low Generates Interrupt"){
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & (~0x40));
                }
                else{
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x40;
                }
                //////////
            }
            else if (ExportNodeParam["nREG_A2B_GPIOIEN_IEN6"] == "Output"){

                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x40;
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & (~0x20));
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & (~0x04));
                //////////
                if (ExportNodeParam["nREG_A2B_GPIODAT_DATA6"] == "High"){
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x40;
                }
                else{
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & (~0x40));
                }
            }
            /////////////////////////////////////////////////////////////////////////////
            // IEN7 Conditions
            if (ExportNodeParam["nREG_A2B_GPIOIEN_IEN7"] == "Disable"){
                // GPIO7 touches only the GPIO registers; no clock, I2S or PDM bit is tied to it
                // here.
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & (~0x80));
                //////////
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (~0x80));
            }
            else if(ExportNodeParam["nREG_A2B_GPIOIEN_IEN7"] == "Enable"){

                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x80;
                //////////
                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & (~0x80));
                //////////
                if (ExportNodeParam["nREG_A2B_PINTEN_ICR7"] == "Enable"){
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x80;
                }
                else{
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & (~0x80));
                }
                //////////
                if (ExportNodeParam["nREG_A2B_PINTINV_ICLVL7"] == "Low Generates Interrupt"){
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & (~0x80));
                }
                else{
                    nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x80;
                }
                //////////
            }
            else if (ExportNodeParam["nREG_A2B_GPIOIEN_IEN7"] == "Output"){

                nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x80;
                //////////
                if (ExportNodeParam["nREG_A2B_GPIODAT_DATA7"] == "High"){
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x80;
                }
                else{
                    nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & (~0x80));
                }
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_A2B_PINCFG_ODM0"] == "Enable")
            {
                // Only "Enable" sets ODM0 (0x01); any other text clears it.
                nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG |= 0x01;
            }
            else
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG & (~0x01));
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_AD242X0_PINCFG_GPIO0PINCFG"] == "Output Pin Mode")
            {
                // The GPIO0 pin mode uses 0x10 and GPIO5 uses 0x20. Each matches one exact string,
                // and any other text clears its bit.
                nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG |= 0x10;
            }
            else
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG & (~0x10));
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_AD242X0_PINCFG_GPIO5PINCFG"] == "TWI Pin Mode")
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG |= 0x20;
            }
            else
            {
                nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG & (~0x20));
            }
            /////////////////////////////////////////////////////////////////////////////
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_AD242X0_PDMCTL_HPCO"] == "64 Decimation")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0x00;
            }
            else
            {
                // For HPCO, only "64 Decimation" adds nothing and any other text ORs in 0x02.
                // Nothing here clears that bit, so a 0x02 in the new object's initial value stays
                // set either way.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0x02;
            }

            /////////////////////////////////////////////////////////////////////////////

            if (ExportNodeParam["nREG_AD242X0_PDMCTL_HPEN"] == "High Pass Disbled")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0x00;
            }
            else
            {
                // For HPEN, only the exact text "High Pass Disbled" adds nothing, so the key's
                // value must match that spelling. Any other text ORs in 0x08.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0x08;
            }

            /////////////////////////////////////////////////////////////////////////////

            if (ExportNodeParam["nREG_AD242X0_PDMCTL_TDM0PDM"] == "Enable")
            {
                // TDM0PDM is the one PDMCTL field here that is cleared as well as set: "Enable"
                // sets 0x10 and any other text clears it.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0x10;
            }
            else
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & (~0x10));
            }

            /////////////////////////////////////////////////////////////////////////////

            if (ExportNodeParam["nREG_AD242X0_PDMCTL2_CLK1RATE"] == "3.072 Mhz")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0x00;
            }
            else if (ExportNodeParam["nREG_AD242X0_PDMCTL2_CLK1RATE"] == "1.536Mhz")
            {
                // The CLK1RATE key sets bits in PDMCTL, not PDMCTL2: "3.072 Mhz" adds nothing,
                // "1.536Mhz" (with no space) adds 0x20, and any other text adds 0x40.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0x20;
            }
            else
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= (0x40);
            }

            /////////////////////////////////////////////////////////////////////////////

            if (ExportNodeParam["nREG_AD242X0_PDMCTL2_CLK1STI"] == "Enable")
            {
                // PDMCTL2 fields are only ORed in: CLK1STI 0x20, CLK2RATE 0x10 for exactly "1.536
                // Mhz" (with a space, unlike the CLK1RATE text), CLK2STI 0x04, and DROPC 0x08 for
                // "Single Drop". No branch clears a PDMCTL2 bit.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 |= 0x20;
            }
            else
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 |= 0x00;
            }

            /////////////////////////////////////////////////////////////////////////////

            if (ExportNodeParam["nREG_AD242X0_PDMCTL2_CLK2RATE"] == "1.536 Mhz")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 |= 0x10;
            }
            else
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 |= 0x00;
            }

            /////////////////////////////////////////////////////////////////////////////

            if (ExportNodeParam["nREG_AD242X0_PDMCTL2_CLK2STI"] == "Enable")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 |= 0x04;
            }
            else
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 |= 0x00;
            }

            /////////////////////////////////////////////////////////////////////////////

            if (ExportNodeParam["nREG_AD242X0_PDMCTL2_DROPC"] == "Single Drop")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 |= 0x08;
            }
            else
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 |= 0x00;
            }

            /////////////////////////////////////////////////////////////////////////////

            if (ExportNodeParam["nREG_AD242X0_PDMCTL2_CTRP"] == "POR Value")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 |= 0x00;
            }
            else if (ExportNodeParam["nREG_AD242X0_PDMCTL2_CTRP"] == "100 Channel")
            {
                // For CTRP, "100 Channel" adds 0x01 and "110 Channel" adds 0x02, while "POR Value"
                // and any other text add nothing. For example, with CLK1STI "Enable", DROPC
                // "Single Drop", CTRP "110 Channel", the other two PDMCTL2 fields not matching and
                // a zero start, PDMCTL2 ends as 0x20 | 0x08 | 0x02 = 0x2A.
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 |= 0x01;
            }
            else if (ExportNodeParam["nREG_AD242X0_PDMCTL2_CTRP"] == "110 Channel")
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 |= 0x02;
            }
            else
            {
                nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 |= 0x00;
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_A2B_INTMSK0_MI0"] == "Enable"){
                // Interrupt masks MI0 to MI7 map to bits 0x01 to 0x80 of INTMSK0, and MI8 to MI15
                // map to the same bits of INTMSK1. Each bit is set only for an exact "Enable" and
                // cleared for any other text, so all sixteen bits are decided here.
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x01;
            }
            else{
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & (~0x01));
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_A2B_INTMSK0_MI1"] == "Enable"){
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x02;
            }
            else{
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & (~0x02));
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_A2B_INTMSK0_MI2"] == "Enable"){
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x04;
            }
            else{
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & (~0x04));
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_A2B_INTMSK0_MI3"] == "Enable"){
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x08;
            }
            else{
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & (~0x08));
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_A2B_INTMSK0_MI4"] == "Enable"){
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x10;
            }
            else{
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & (~0x10));
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_A2B_INTMSK0_MI5"] == "Enable"){
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x20;
            }
            else{
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & (~0x20));
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_A2B_INTMSK0_MI6"] == "Enable"){
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x40;
            }
            else{
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & (~0x40));
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_A2B_INTMSK0_MI7"] == "Enable"){
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x80;
            }
            else{
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & (~0x80));
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_A2B_INTMSK1_MI8"] == "Enable"){
                // INTMSK1 restarts at bit 0x01 for MI8, so MI n lands on bit n - 8.
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 0x01;
            }
            else{
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & (~0x01));
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_A2B_INTMSK1_MI9"] == "Enable"){
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 0x02;
            }
            else{
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & (~0x02));
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_A2B_INTMSK1_MI10"] == "Enable"){
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 0x04;
            }
            else{
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & (~0x04));
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_A2B_INTMSK1_MI11"] == "Enable"){
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 0x08;
            }
            else{
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & (~0x08));
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_A2B_INTMSK1_MI12"] == "Enable"){
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 0x10;
            }
            else{
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & (~0x10));
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_A2B_INTMSK1_MI13"] == "Enable"){
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 0x20;
            }
            else{
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & (~0x20));
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_A2B_INTMSK1_MI14"] == "Enable"){
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 0x40;
            }
            else{
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & (~0x40));
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_A2B_INTMSK1_MI15"] == "Enable")
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 0x80;
            }
            else
            {
                nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (ushort)(nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & (~0x80));
            }
            /////////////////////////////////////////////////////////////////////////////
            uint[] values = new uint[8];
            // values, values1 and values2 all hold the same table, with bit i at index i
            // (values[5] is 0x20). The loop below uses values for GPIODEN, values1 for GPIODINV
            // and values2 for the per-line mask bits.
            uint[] values1 = new uint[8];
            uint[] values2 = new uint[8];
            ushort[] masksD = new ushort[8];

            values[0] = 0x01;
            values[1] = 0x02;
            values[2] = 0x04;
            values[3] = 0x08;
            values[4] = 0x10;
            values[5] = 0x20;
            values[6] = 0x40;
            values[7] = 0x80;

            values1[0] = 0x01;
            values1[1] = 0x02;
            values1[2] = 0x04;
            values1[3] = 0x08;
            values1[4] = 0x10;
            values1[5] = 0x20;
            values1[6] = 0x40;
            values1[7] = 0x80;

            values2[0] = 0x01;
            values2[1] = 0x02;
            values2[2] = 0x04;
            values2[3] = 0x08;
            values2[4] = 0x10;
            values2[5] = 0x20;
            values2[6] = 0x40;
            values2[7] = 0x80;

            // masksD starts from the eight new GPIOD mask registers, and the inner loop then
            // decides the low eight bits of each one.
            masksD[0] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD0MSK;
            masksD[1] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD1MSK;
            masksD[2] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD2MSK;
            masksD[3] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD3MSK;
            masksD[4] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD4MSK;
            masksD[5] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD5MSK;
            masksD[6] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD6MSK;
            masksD[7] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD7MSK;

            for (int idx = 0; idx < 8; idx++)
            {
                // For idx 3 the keys read are "nREG_AD242X0_GPIODEN_GD3",
                // "nREG_AD242X0_GPIODINV_GD3_IIN" and, for each bit i, "nREG_GPIOD3MSK_GD3_MSK"
                // plus i. The mask keys begin with "nREG_GPIOD" and have no "AD242X0_" part.
                // GPIODEN and GPIODINV bit idx are set only for an exact "Enable".
                if (ExportNodeParam["nREG_AD242X0_GPIODEN_GD" + idx.ToString()] == "Enable")
                {
                    nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODEN |= (ushort)(values[idx]);
                }
                else
                {
                    nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODEN = (ushort)((ushort)(nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODEN) & ((ushort)(~((ushort)(values[idx])))));
                }
                if (ExportNodeParam["nREG_AD242X0_GPIODINV_GD" + idx.ToString() + "_IIN"] == "Enable")
                {
                    nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODINV |= (ushort)(values1[idx]);
                }
                else
                {
                    nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODINV = (ushort)((ushort)(nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODINV) & ((ushort)(~((ushort)(values1[idx])))));
                }

                for (int i = 0; i < 8; i++)
                {
                    // Mask bit i of register idx is set only for the exact text "Enable (Output)".
                    // For example, GD3 with MSK0 and MSK5 enabled and the rest not gives masksD[3]
                    // a low byte of 0x21.
                    if (ExportNodeParam["nREG_GPIOD" + idx + "MSK_GD" + idx.ToString() + "_MSK" + i.ToString()] =="Enable (Output)")
                    {
                        masksD[idx] |= (ushort)(values2[i]);
                    }
                    else
                    {
                        masksD[idx] = (ushort)((ushort)(masksD[idx]) & ((ushort)(~((ushort)(values2[i])))));
                    }

                }
            }

            // These are written back after the loop because masksD holds copies, whereas GPIODEN
            // and GPIODINV were updated in place inside it.
            nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD0MSK = masksD[0];
            nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD1MSK = masksD[1];
            nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD2MSK = masksD[2];
            nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD3MSK = masksD[3];
            nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD4MSK = masksD[4];
            nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD5MSK = masksD[5];
            nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD6MSK = masksD[6];
            nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD7MSK = masksD[7];
            /////////////////////////////////////////////////////////////////////////////
            nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG & (~0x0F));
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_AD242X0_CLK1CFG_CRLV"] == "High")
            {
                // For CLK1CFG, CRLV "High" sets 0x20. The rate text on the next line is parsed as
                // decimal, stored as rate / 2 - 1 and ORed in over the bits the register already
                // holds. For example, "8" gives 3, and "5" gives 1, the same as "4", because
                // integer division drops the remainder.
                nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG |= 0x20;
            }
            else
            {
                nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG & (~0x20));
            }
            /////////////////////////////////////////////////////////////////////////////
            nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG |= (UInt16)((Convert.ToUInt32(ExportNodeParam["nREG_AD242X0_CLK1CFG_CRRATE"]) / 2) - 1);
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_AD242X0_CLK1CFG_CRDIR"] == "Enable")
            {
                // CRDIR "Enable" sets 0x40. The rate is ORed in before this, so a rate value of
                // 0x40 or more would share this bit.
                nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG |= 0x40;
            }
            else
            {
                nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG & (~0x40));
            }
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_AD242X0_CLK2CFG_CLV"] == "High")
            {
                // The low four bits of CLK2CFG were cleared just above, so the CLRATE value ORed
                // in next fills them from zero; e.g. "4" gives 4 / 2 - 1 = 1. CLV "High" sets 0x20
                // and CLDIR "Enable" sets 0x40, as for CLK1CFG.
                nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG |= 0x20;
            }
            else
            {
                nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG & (~0x20));
            }
            /////////////////////////////////////////////////////////////////////////////
            nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG |= (UInt16)((Convert.ToUInt32(ExportNodeParam["nREG_AD242X0_CLK2CFG_CLRATE"]) / 2) - 1);
            /////////////////////////////////////////////////////////////////////////////
            if (ExportNodeParam["nREG_AD242X0_CLK2CFG_CLDIR"] == "Enable")
            {
                nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG |= 0x40;
            }
            else
            {
                nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG = (ushort)(nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG & (~0x40));
            }
            /////////////////////////////////////////////////////////////////////////////
            // AD243X specifics
            nNode.oProperties.nCTLRegister.nREG_A2B_SWCTL = (UInt16)UInt16.Parse(ExportNodeParam["nREG_A2B_SWCTL"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            // These registers are assigned whole from hex text rather than built from fields,
            // replacing the new object's initial values; e.g. "0x0A" stores 10.
            nNode.oProperties.nPRBSRegister.nREG_A2B_TESTMODE = (UInt16)UInt16.Parse(ExportNodeParam["nREG_A2B_TESTMODE"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            nNode.oProperties.nINTRegister.nREG_A2B_BECCTL = (UInt16)UInt16.Parse(ExportNodeParam["nREG_A2B_BECCTL"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            nNode.oProperties.nI2CI2SRegister.nREG_A2B_ERRMGMT = (UInt16)UInt16.Parse(ExportNodeParam["nREG_A2B_ERRMGMT"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL = (UInt16)UInt16.Parse(ExportNodeParam["nREG_A2B_PLLCTL"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STEST = (UInt16)UInt16.Parse(ExportNodeParam["nREG_A2B_I2STEST"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            nNode.oProperties.nINTRegister.nREG_A2B_GENERR = (UInt16)UInt16.Parse(ExportNodeParam["nREG_A2B_GENERR"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            nNode.oProperties.nINTRegister.nREG_A2B_RAISE = (UInt16)UInt16.Parse(ExportNodeParam["nREG_A2B_RAISE"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            nNode.oProperties.nCTLRegister.nREG_AD242X0_BMMCFG = (UInt16)UInt16.Parse(ExportNodeParam["nREG_AD242X0_BMMCFG"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_SUSCFG = (UInt16)UInt16.Parse(ExportNodeParam["nREG_AD242X0_SUSCFG"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);

            // Both mailbox control registers are taken whole from hex text with the same
            // two-character prefix.
            nNode.oProperties.nMailBoxRegister.nREG_AD242X0_MBOX0CTL = (UInt16)UInt16.Parse(ExportNodeParam["nREG_AD242X0_MBOX0CTL"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            nNode.oProperties.nMailBoxRegister.nREG_AD242X0_MBOX1CTL = (UInt16)UInt16.Parse(ExportNodeParam["nREG_AD242X0_MBOX1CTL"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);

            // CONTROL is stored whole, and the subnode count below is read from its own key rather
            // than taken from these bits.
            nNode.oProperties.nCTLRegister.nREG_A2B_CONTROL = (UInt16)UInt16.Parse(ExportNodeParam["nREG_A2B_CONTROL"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);

            // The claimed count is hex like the other fields, so "0x0A" means ten peripherals. It
            // drives both the check below and the number of nd-prefixed entries read.
            int slaveCountClaimed = (UInt16)UInt16.Parse(ExportNodeParam["nREG_A2B_CONTROL_SLAVECNT"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);

            // This is checked only on a re-import. If the node's known connection count differs
            // from the claim, an error is shown and the method returns before the peripheral list
            // is rebuilt and before PopulateDemeterRegFromDic runs, leaving oProperties and the
            // policy already updated from this sheet. A new import skips the check and uses the
            // claimed count.
            if (!isNewImport && nNode.nConnectedToCount != slaveCountClaimed)
            {
                String nodeReference = "";
                // The high byte of nID names a supernode and the low byte the node. For example,
                // nID 0x0005 reports "at principle node address: 5" and nID 0x0203 reports "at
                // subnode 3 of supernode 2".
                if (((nNode.nID) & 0xFF00) >> 8 == 0)
                {
                    nodeReference = nodeReference + " at principle node address: " + (nNode.nID & 0xff);
                }
                else
                {
                    nodeReference = nodeReference + " at subnode " + (nNode.nID & 0xff) + " of supernode " + ((nNode.nID & 0xFF00) >> 8);
                }
                // The message is appended to exceptions, so any text that member already holds is
                // shown in the same box.
                exceptions = exceptions + "Mismatch between number of known connected nodes" + nodeReference + " and claimed number of slaves";
                MessageBox.Show(exceptions, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error,sdkEvents);
                // Returning here leaves nConnectedTo exactly as it was before the call.
                return;
            }

            // Loop through to set all peripheral subnodes. The sheet's peripherals replace the
            // node's, so on a re-import the old entries are dropped first; each new entry is
            // appended and then reached by contCount.
            nNode.nConnectedTo.Clear();
            // After the list is cleared, entry contCount is the one just added, so indexing by
            // contCount reaches it. A claimed count of zero leaves the list empty.
            for (int contCount = 0; contCount < slaveCountClaimed; contCount++)
            {
                nNode.nConnectedTo.Add(new RALDAREN_A2B_CONNECTED_DEVICE(new PeriProp()));
                
                // Each entry starts with no primary interface. The key prefix is "nd" plus the
                // index, e.g. "nd2PeripheralName".
                nNode.nConnectedTo[contCount].Prop.PrmInterfaceInUse = 0;
                nNode.nConnectedTo[contCount].Prop.PeripheralName = ExportNodeParam["nd" + contCount.ToString() + "PeripheralName"];
  
                // I2C is tested first, so if both I2C and SPI read "Enable" the device is set up
                // as I2C and the SPI address key is never read.
                if (ExportNodeParam["nd" + contCount.ToString() + "PeripheralI2C"] == "Enable")
                {
                    nNode.nConnectedTo[contCount].Prop.PrmInterfaceInUse = 1;
                    nNode.nConnectedTo[contCount].Prop.PeriDevInterface = ADI_A2B_PERI_DEVICE_INTERFACE.I2C;
                    nNode.nConnectedTo[contCount].Prop.I2CAddress = (UInt16)UInt16.Parse(ExportNodeParam["nd" + contCount.ToString() + "PeripheralI2CAddr"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
                }
                else if (ExportNodeParam["nd" + contCount.ToString() + "PeripheralSPI"] == "Enable")
                {
                    nNode.nConnectedTo[contCount].Prop.PrmInterfaceInUse = 1;
                    nNode.nConnectedTo[contCount].Prop.PeriDevInterface = ADI_A2B_PERI_DEVICE_INTERFACE.SPI;
                    // The SPI address is parsed the same way as the I2C one and is stored in the
                    // same I2CAddress field.
                    nNode.nConnectedTo[contCount].Prop.I2CAddress = (UInt16)UInt16.Parse(ExportNodeParam["nd" + contCount.ToString() + "PeripheralSPIAddr"].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
                }
                else
                {
                    // With neither interface enabled the address is forced to 0, no address key is
                    // read, and PeriDevInterface is left as the new PeriProp has it.
                    nNode.nConnectedTo[contCount].Prop.PrmInterfaceInUse = 0;
                    nNode.nConnectedTo[contCount].Prop.I2CAddress = 0x0;
                }
                // This is true only for the exact text "Enable". Mapping the comparison to 1 or 0
                // and then testing != 0 gives the same bool as comparing the string directly.
                nNode.nConnectedTo[contCount].Prop.ProgDuringDiscovery = (ExportNodeParam["nd" + contCount.ToString() + "PeripheralProg"] == "Enable" ? 1 : 0) != 0;
                // The file path is dropped only for the exact text "Disable". Any other value,
                // including one for which ProgDuringDiscovery is false, reads the
                // PeripheralProgFilePath key, which must then exist.
                nNode.nConnectedTo[contCount].Prop.ProgrammingFile = ExportNodeParam["nd" + contCount.ToString() + "PeripheralProg"] == "Disable" ? "" : ExportNodeParam["nd" + contCount.ToString() + "PeripheralProgFilePath"];

            }
            
            ////////////////////////////////////////////////////////////////////////

            ExportImportUtility.PopulateDemeterRegFromDic(ExportNodeParam, ref nNode);
        }
    }
}
