/*
 * Copies one A2B sub-node's configuration into two outputs at the same time: the caller's
 * ADI_A2B_SUBNODE_NCD struct, passed by ref, and a string dictionary of export keys. Identity,
 * authentication, cable and peripheral data come from the node's Policy and its connection list.
 * Most other values are decoded bit by bit from the register images under nNode.oProperties. Each
 * setting is usually stored in gView first, and its key is then built from that stored value, so
 * the two outputs agree; numbers mostly use an "@0x" hex form and flags use "true"/"false" text.
 * Helpers in ExportImportUtility fill the SPI, crossbar, meter, PWM and pin-assignment parts, and
 * the pin-assignment result must exist before the GPIO section, which asks it for each pin's
 * function.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.ImportExport;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>Helps in the extraction of configuration parameters from Nodes generated with 8xx and 9xx master firmware</summary>
    public partial class SubNode_243x_Imex
    {
        /// <summary> To retrieve A2B HDL configuration information from an 8xx or 9xx master</summary>
        /// <remarks> To retrieve A2B HDL configuration information from an 8xx or 9xx master and update the 'gView' variable </remarks>
        /// <param name="gView">A reference variable of type ADI_A2B_SUBNODE_NCD in which the retrieved values of type ADI_A2B_SUBNODE_NCD are stored</param>
        /// <param name="nNode">An instance of the node for whom the configuration parameters are to be retrieved and update the 'gView' variable</param>                
        /// <param name="ExportNodeParam">A string Dictionary to be updated with the values from the 'nNode' instance and the 'gView' variable</param>                        
        public static void GetSubNodeNCD(ref ADI_A2B_SUBNODE_NCD gView, A2bNode.ADI_A2B_NODE nNode, ref Dictionary<string, string> ExportNodeParam)
        {

            // Fixed tag written before any other key; nothing later in the method changes it.
            // Every key below is assigned with the dictionary indexer, so a key already present
            // from an earlier call is overwritten instead of causing a duplicate-key exception.
            ExportNodeParam["Device"] = "Node";

            // Node addresses are exported as "@" plus two-digit uppercase hex, so ID 3 becomes
            // "@0x03" and ID 12 becomes "@0x0C". X2 only sets a minimum width, so a value above
            // 0xFF would print more digits. The same "@0x" form is reused for most numeric keys
            // further down.
            gView.nNodeID = nNode.nID;
            ExportNodeParam["&amp;subnetmgr:miscProps:NodeAddress"] = "@" + String.Format("0x{0:X2}", nNode.nID);

            // The source node address uses the same "@0x" format as the node's own address. gView
            // keeps the raw value, and only the dictionary copy is turned into text.
            gView.nSrcNodeID = nNode.nA2BSrcNodeID;
            ExportNodeParam["&amp;subnetmgr:miscProps:SrcNodeAddress"] = "@" + String.Format("0x{0:X2}", nNode.nA2BSrcNodeID);

            // The part number is copied from the policy unchanged, and the key holds the text that
            // ToString gives for that policy value rather than a hex number.
            gView.ePartNum = nNode.Policy.ePartNum;
            ExportNodeParam["&amp;subnetmgr:miscProps:PartNumber"] = nNode.Policy.ePartNum.ToString();

            // A name already held in gView wins: the policy's name is used only when
            // gView.NodeName is null, so a caller can preset a name before calling. The key is
            // then built from whichever name gView ends up with.
            if (gView.NodeName == null)
            {
                gView.NodeName = nNode.Policy.NodeName;
            }
            ExportNodeParam["&amp;subnetmgr:miscProps:NodeName"] = gView.NodeName.ToString();

            // The local-power flag is stored as a 16-bit number, and the key is derived from that
            // number rather than from the policy, so any value above zero exports as "true".
            gView.bLocalPowered = Convert.ToUInt16(nNode.Policy.bLocalPowered);
            ExportNodeParam["&amp;subnetmgr:miscProps:LocalPower"] = gView.bLocalPowered > 0 ? "true" : "false";

            // The high-power switch setting is cast to UInt16 and exported as plain decimal text.
            // It does not use the "@0x" hex form used for most other numbers.
            gView.nHighPwrSwitchCfg = (UInt16)nNode.Policy.nHighPwrSwitchCfg;
            ExportNodeParam["&amp;subnetmgr:miscProps:HighPwrSwitchCfg"] = gView.nHighPwrSwitchCfg.ToString();

            // Auto-config is kept in gView only. No dictionary key is written for it anywhere in
            // this method.
            gView.bEnableAutoConfig = nNode.Policy.bEnableAutoConfig;

            // The manual-slot flag goes to gView here and to its key through ToString. The same
            // key is written again from the policy further down, just before that flag chooses
            // which slot offsets are exported.
            gView.bManualSlotConfig = nNode.Policy.bEnableManualSlotConfig;
            ExportNodeParam["&amp;subnetmgr:miscProps:ManualSlotConfig"] = gView.bManualSlotConfig.ToString();

            // Nodes Authentication Settings
            gView.sAuthSettings.nVendorID = (byte)(nNode.oProperties.nIDRegister.nREG_A2B_VENDOR & 0xff);
            // The & 0xff mask keeps only the low byte of the vendor register, and the key is
            // formatted from that masked byte. For example, a register value of 0x1AD would be
            // stored and exported as 0xAD, giving "@0xAD".
            ExportNodeParam["&amp;subnetmgr:miscProps:VendorID"] = "@" + String.Format("0x{0:X2}", gView.sAuthSettings.nVendorID);

            // A version string of exactly "None" marks the version as unset. gView then gets 255
            // as a marker byte, and the key gets the word "None" instead of a hex value. Every
            // other string takes the register path below.
            if (nNode.Policy.sVersionNum == "None")
            {
                gView.sAuthSettings.nVersionID = 255;
                ExportNodeParam["&amp;subnetmgr:miscProps:VersionID"] = "None";
            }
            else
            {
                // On this path gView keeps the low byte of the version register, while the key is
                // formatted directly from the register value.
                gView.sAuthSettings.nVersionID = (byte)(nNode.oProperties.nIDRegister.nREG_A2B_VERSION & 0xff);
                ExportNodeParam["&amp;subnetmgr:miscProps:VersionID"] = "@" + String.Format("0x{0:X2}", nNode.oProperties.nIDRegister.nREG_A2B_VERSION);
            }

            // The product ID follows the same low-byte rule as the vendor ID: the value is masked
            // with 0xff, stored, and exported as "@0x" hex.
            gView.sAuthSettings.nProductID = (byte)(nNode.oProperties.nIDRegister.nREG_A2B_PRODUCT & 0xff);
            ExportNodeParam["&amp;subnetmgr:miscProps:ProductID"] = "@" + String.Format("0x{0:X2}", gView.sAuthSettings.nProductID);

            // The capability register is reduced to its low byte in the same way before it is
            // stored and exported.
            gView.sAuthSettings.nCapability = (byte)(nNode.oProperties.nIDRegister.nREG_A2B_CAPABILITY & 0xff);
            ExportNodeParam["&amp;subnetmgr:miscProps:Capability"] = "@" + String.Format("0x{0:X2}", gView.sAuthSettings.nCapability);

            // The policy holds an ignore flag, but the exported Authentication value is its
            // negation. Ignoring authentication passes 0 to function_EnableDisable, and checking
            // it passes 1.
            gView.sAuthSettings.bIgnoreAuth = nNode.Policy.bIgnoreNodeAuthentication;
            ExportNodeParam["&amp;subnetmgr:miscProps:Authentication"] = A2bExportManager.function_EnableDisable(Convert.ToByte(!gView.sAuthSettings.bIgnoreAuth));

            // Two-step discovery becomes byte 1 or 0 from the policy flag. The key is then derived
            // from that byte, so the two outputs match.
            gView.sAuthSettings.bTwoStepDisc = nNode.Policy.bChkTwoStepDisc == true ? (byte)1 : (byte)0;
            ExportNodeParam["&amp;subnetmgr:MiscProps:TwoStepDiscovery"] = gView.sAuthSettings.bTwoStepDisc > 0 ? "true" : "false";

            // Custom Node Authentication Settings
            System.Text.ASCIIEncoding aSciiEncoding = new System.Text.ASCIIEncoding();
            // When custom node-ID authentication is off, every custom-auth field in gView gets a
            // fixed default and every custom-auth key is written with a placeholder. The export
            // therefore has the same set of keys whether or not the feature is on. Most keys take
            // ExportImportUtility.m_strEmptyStringFunc; the three source selectors take "true",
            // and all eight GPIO value keys take "Low".
            if (nNode.Policy.oCustomNodeID.bEnableNodeId == false)
            {
                // Convert.ToByte of the false flag stores 0. The enable key is built from that
                // stored byte, not from the policy.
                gView.sCustomNodeAuthSettings.bCustomNodeIdAuth = Convert.ToByte(nNode.Policy.oCustomNodeID.bEnableNodeId);
                ExportNodeParam["&amp;subnetmgr:customAuthProps:CustomAuthEnable"] = A2bExportManager.function_EnableDisable(gView.sCustomNodeAuthSettings.bCustomNodeIdAuth);

                // The memory source is stored as off (0) in gView, but its selector key is written
                // as the fixed text "true", as are the GPIO and mailbox selectors below.
                gView.sCustomNodeAuthSettings.bReadFrmMemory = 0;
                ExportNodeParam["&amp;subnetmgr:customAuthProps:ReadFromMemory"] = "true";

                gView.sCustomNodeAuthSettings.nDeviceAddr = 0;
                ExportNodeParam["&amp;subnetmgr:customAuthProps:I2CSource"] = ExportImportUtility.m_strEmptyStringFunc;

                // A one-byte array is stored rather than leaving the field unchanged, while the
                // length field just below records zero bytes in use.
                gView.sCustomNodeAuthSettings.nNodeId = new byte[1];
                ExportNodeParam["&amp;subnetmgr:customAuthProps:NodeId"] = ExportImportUtility.m_strEmptyStringFunc;

                gView.sCustomNodeAuthSettings.nNodeIdLength = 0;
                ExportNodeParam["&amp;subnetmgr:customAuthProps:NodeIdLength"] = ExportImportUtility.m_strEmptyStringFunc;

                gView.sCustomNodeAuthSettings.nReadMemAddrWidth = 0;
                ExportNodeParam["&amp;subnetmgr:customAuthProps:AddrWidth"] = ExportImportUtility.m_strEmptyStringFunc;

                gView.sCustomNodeAuthSettings.nReadMemAddr = 0;
                ExportNodeParam["&amp;subnetmgr:customAuthProps:ReadAddr"] = ExportImportUtility.m_strEmptyStringFunc;

                gView.sCustomNodeAuthSettings.bReadGpioPins = 0;
                ExportNodeParam["&amp;subnetmgr:customAuthProps:ReadFromGPIOPins"] = "true";

                // All eight keys from SIG_GPIO0_Value to SIG_GPIO7_Value get "Low", matching the
                // eight keys the enabled GPIO path writes from aGpioVal.
                for (int i = 0; i < 8; i++)
                {
                    ExportNodeParam["SIG_GPIO" + i.ToString() + "_Value"] = "Low";
                }

                gView.sCustomNodeAuthSettings.bReadFrmCommFw = 0;
                ExportNodeParam["&amp;subnetmgr:customAuthProps:ReadFromMailbox"] = "true";

                // The default timeout is 100 decimal, which the key spells as hex: 100 = 0x64,
                // hence "@0x64".
                gView.sCustomNodeAuthSettings.nMaxTimeOut = 100;
                ExportNodeParam["&amp;subnetmgr:customAuthProps:Timeout"] = "@0x64";

                // The retry count defaults to 0 in gView, while its key gets the empty-string
                // placeholder rather than "@0x00".
                gView.sCustomNodeAuthSettings.nRetryCnt = 0;
                ExportNodeParam["&amp;subnetmgr:customAuthProps:RetryCount"] = ExportImportUtility.m_strEmptyStringFunc;
            }
            else
            {
                // With custom authentication on, the memory, GPIO-pin and mailbox sources are each
                // checked separately. A source's detail fields and keys are written only when that
                // source is on; when it is off, only its selector key is written, as "false".
                gView.sCustomNodeAuthSettings.bCustomNodeIdAuth = Convert.ToByte(nNode.Policy.oCustomNodeID.bEnableNodeId);
                ExportNodeParam["&amp;subnetmgr:customAuthProps:CustomAuthEnable"] = A2bExportManager.function_EnableDisable(gView.sCustomNodeAuthSettings.bCustomNodeIdAuth);

                if (nNode.Policy.oCustomNodeID.bReadFromMem == true)
                {
                    // Convert.ToByte of the true flag stores 1. The memory path then exports the
                    // device address, node ID, ID length, address width and read address, all in
                    // "@0x" hex except the node ID.
                    gView.sCustomNodeAuthSettings.bReadFrmMemory = Convert.ToByte(nNode.Policy.oCustomNodeID.bReadFromMem);
                    ExportNodeParam["&amp;subnetmgr:customAuthProps:ReadFromMemory"] = "true";

                    gView.sCustomNodeAuthSettings.nDeviceAddr = nNode.Policy.oCustomNodeID.nMemDevAddr;
                    // The device address is copied from the policy and exported as two-digit hex,
                    // for example 0x50 gives "@0x50".
                    ExportNodeParam["&amp;subnetmgr:customAuthProps:I2CSource"] = "@" + String.Format("0x{0:X2}", gView.sCustomNodeAuthSettings.nDeviceAddr);

                    gView.sCustomNodeAuthSettings.nNodeId = nNode.Policy.oCustomNodeID.NodeId;
                    // The node ID bytes are decoded as ASCII for the key. ASCIIEncoding turns any
                    // byte above 0x7F into '?', so an ID that contains such bytes does not come
                    // back unchanged from the exported text.
                    ExportNodeParam["&amp;subnetmgr:customAuthProps:NodeId"] = aSciiEncoding.GetString(gView.sCustomNodeAuthSettings.nNodeId);

                    gView.sCustomNodeAuthSettings.nNodeIdLength = nNode.Policy.oCustomNodeID.nNodeIdLen;
                    ExportNodeParam["&amp;subnetmgr:customAuthProps:NodeIdLength"] = "@" + String.Format("0x{0:X2}", gView.sCustomNodeAuthSettings.nNodeIdLength);

                    // The address width and read address are copied as stored in the policy. Each
                    // key shows at least two hex digits, so a larger address prints more digits.
                    gView.sCustomNodeAuthSettings.nReadMemAddrWidth = nNode.Policy.oCustomNodeID.nMemDevAddrWidth;
                    ExportNodeParam["&amp;subnetmgr:customAuthProps:AddrWidth"] = "@" + String.Format("0x{0:X2}", gView.sCustomNodeAuthSettings.nReadMemAddrWidth);

                    gView.sCustomNodeAuthSettings.nReadMemAddr = nNode.Policy.oCustomNodeID.nMemAddr;
                    ExportNodeParam["&amp;subnetmgr:customAuthProps:ReadAddr"] = "@" + String.Format("0x{0:X2}", gView.sCustomNodeAuthSettings.nReadMemAddr);
                }
                else
                {
                    // Only the selector is written on this path. The memory detail fields in gView
                    // keep whatever values they held before the call.
                    gView.sCustomNodeAuthSettings.bReadFrmMemory = Convert.ToByte(nNode.Policy.oCustomNodeID.bReadFromMem);
                    ExportNodeParam["&amp;subnetmgr:customAuthProps:ReadFromMemory"] = "false";
                }

                // The GPIO source exports one level per pin through function_HighLow. The loop
                // reads aGpioVal[0] to aGpioVal[7], so that array must hold at least eight
                // entries.
                if (nNode.Policy.oCustomNodeID.bReadFromGpio == true)
                {
                    gView.sCustomNodeAuthSettings.bReadGpioPins = Convert.ToByte(nNode.Policy.oCustomNodeID.bReadFromGpio);
                    ExportNodeParam["&amp;subnetmgr:customAuthProps:ReadFromGPIOPins"] = "true";

                    for (int i = 0; i < 8; i++)
                    {
                        ExportNodeParam["SIG_GPIO" + i.ToString() + "_Value"] = A2bExportManager.function_HighLow(nNode.Policy.oCustomNodeID.aGpioVal[i]);
                    }
                }
                else
                {
                    // With the GPIO source off, the per-pin SIG_GPIOn_Value keys are not written
                    // by this branch.
                    gView.sCustomNodeAuthSettings.bReadGpioPins = Convert.ToByte(nNode.Policy.oCustomNodeID.bReadFromGpio);
                    ExportNodeParam["&amp;subnetmgr:customAuthProps:ReadFromGPIOPins"] = "false";
                }

                // The mailbox source exports its timeout, the node ID and its length. The node ID
                // and length fields are shared with the memory source, so when both are on, both
                // paths write the same gView fields and keys from the same policy values.
                if (nNode.Policy.oCustomNodeID.bReadFromMailbox == true)
                {
                    gView.sCustomNodeAuthSettings.bReadFrmCommFw = Convert.ToByte(nNode.Policy.oCustomNodeID.bReadFromMailbox);
                    ExportNodeParam["&amp;subnetmgr:customAuthProps:ReadFromMailbox"] = "true";

                    gView.sCustomNodeAuthSettings.nMaxTimeOut = nNode.Policy.oCustomNodeID.nMaxTimeOut;
                    // The timeout is exported in hex, so a policy timeout of 100 appears as
                    // "@0x64", the same text the disabled branch writes for its default.
                    ExportNodeParam["&amp;subnetmgr:customAuthProps:Timeout"] = "@" + String.Format("0x{0:X2}", gView.sCustomNodeAuthSettings.nMaxTimeOut);

                    gView.sCustomNodeAuthSettings.nNodeId = nNode.Policy.oCustomNodeID.NodeId;
                    ExportNodeParam["&amp;subnetmgr:customAuthProps:NodeId"] = aSciiEncoding.GetString(gView.sCustomNodeAuthSettings.nNodeId);

                    gView.sCustomNodeAuthSettings.nNodeIdLength = nNode.Policy.oCustomNodeID.nNodeIdLen;
                    ExportNodeParam["&amp;subnetmgr:customAuthProps:NodeIdLength"] = "@" + String.Format("0x{0:X2}", gView.sCustomNodeAuthSettings.nNodeIdLength);
                }
                else
                {
                    gView.sCustomNodeAuthSettings.bReadFrmCommFw = Convert.ToByte(nNode.Policy.oCustomNodeID.bReadFromMailbox);
                    ExportNodeParam["&amp;subnetmgr:customAuthProps:ReadFromMailbox"] = "false";
                }

                // The retry count is exported for every enabled configuration, whichever of the
                // three sources are on.
                gView.sCustomNodeAuthSettings.nRetryCnt = nNode.Policy.oCustomNodeID.nRetryCnt;
                ExportNodeParam["&amp;subnetmgr:customAuthProps:RetryCount"] = "@" + String.Format("0x{0:X2}", gView.sCustomNodeAuthSettings.nRetryCnt);
            }

            // ASoC Interface Setting
            gView.sI2SSettings.nTDMMode = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0x7);
            // The TDM mode is the low three bits of I2SGCFG (mask 0x7), so nTDMMode ranges from 0
            // to 7. Values 0 to 6 each have a name, and 7 falls to the final else. For example,
            // I2SGCFG = 0x12 gives mode 2, "TdmMode8".
            if (gView.sI2SSettings.nTDMMode == 0)
            {
                ExportNodeParam["&amp;subnetmgr:i2sProps:TdmMode"] = "TdmMode2"; //2x16
            }
            else if (gView.sI2SSettings.nTDMMode == 1)
            {
                ExportNodeParam["&amp;subnetmgr:i2sProps:TdmMode"] = "TdmMode4";  //4x16
            }
            else if (gView.sI2SSettings.nTDMMode == 2)
            {
                ExportNodeParam["&amp;subnetmgr:i2sProps:TdmMode"] = "TdmMode8"; //8x16
            }
            else if (gView.sI2SSettings.nTDMMode == 3)
            {
                ExportNodeParam["&amp;subnetmgr:i2sProps:TdmMode"] = "TdmMode16"; //16x16
            }
            else if (gView.sI2SSettings.nTDMMode == 4)
            {
                ExportNodeParam["&amp;subnetmgr:i2sProps:TdmMode"] = "TdmMode2WC"; //2x16WC
            }
            else if (gView.sI2SSettings.nTDMMode == 5)
            {
                ExportNodeParam["&amp;subnetmgr:i2sProps:TdmMode"] = "TdmMode4WC"; //4x16WC
            }
            else if (gView.sI2SSettings.nTDMMode == 6)
            {
                ExportNodeParam["&amp;subnetmgr:i2sProps:TdmMode"] = "TdmMode8WC"; //8x16WC
            }
            else
            {
                ExportNodeParam["&amp;subnetmgr:i2sProps:TdmMode"] = "TdmMode16WC"; //16x16WC
            }

            // Bit 4 is masked but not shifted, so nTDMChSize holds 0 or 16 (0x10), and the test
            // compares with 16 rather than 1. I2SGCFG = 0x12 gives 16 and "Channel16", while 0x02
            // gives 0 and "Channel12".
            gView.sI2SSettings.nTDMChSize = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0x10);
            if (gView.sI2SSettings.nTDMChSize == 16)
            {
                ExportNodeParam["&amp;subnetmgr:i2sProps:ChannelSize"] = "Channel16";
            }
            else
            {
                ExportNodeParam["&amp;subnetmgr:i2sProps:ChannelSize"] = "Channel12";
            }

            // Bit 5 of I2SGCFG chooses the clock mode. As with the channel size, nSyncMode keeps
            // the bit in place and stores 0x00 or 0x20 rather than 0 or 1.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0x20) == 0x00)
            {
                gView.sI2SSettings.nSyncMode = 0x00;
                ExportNodeParam["&amp;subnetmgr:i2sProps:ClockMode"] = "SyncClockFalling";
            }
            else
            {
                gView.sI2SSettings.nSyncMode = 0x20;
                ExportNodeParam["&amp;subnetmgr:i2sProps:ClockMode"] = "StereoClockFalling";
            }

            // Bit 7 of I2SGCFG is the sync level and is stored as 0 or 1, so code reading
            // nSyncPolarity does not need to shift it.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0x80) == 0x00)
            {
                gView.sI2SSettings.nSyncPolarity = 0x00;
                ExportNodeParam["&amp;subnetmgr:i2sProps:SyncLevel"] = "false";
            }
            else
            {
                gView.sI2SSettings.nSyncPolarity = 0x01;
                ExportNodeParam["&amp;subnetmgr:i2sProps:SyncLevel"] = "true";
            }

            // Bit 6 of I2SGCFG is the early-sync flag, also stored as 0 or 1.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0x40) == 0x00)
            {
                gView.sI2SSettings.bEarlySync = 0x00;
                ExportNodeParam["&amp;subnetmgr:i2sProps:EarlySync"] = "false";
            }
            else
            {
                gView.sI2SSettings.bEarlySync = 0x01;
                ExportNodeParam["&amp;subnetmgr:i2sProps:EarlySync"] = "true";
            }

            // Tx interleave counts as on only when the I2SCFG field read with mask 0x07 and shift
            // 0 equals 7. Any other field value exports "false".
            if (ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG, 0x07, 0) == (Byte)7)
            {
                gView.sI2SSettings.bTXInterleave = 0x01;
                ExportNodeParam["&amp;subnetmgr:i2sProps:TxChannelInterleave"] = "true";
            }
            else
            {
                gView.sI2SSettings.bTXInterleave = 0x00;
                ExportNodeParam["&amp;subnetmgr:i2sProps:TxChannelInterleave"] = "false";
            }

            // The Rx side reads mask 0x70 with shift 4 from the same register and also needs the
            // value 7 to count as interleaved.
            if (ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG, 0x70, 4) == (Byte)7)
            {
                gView.sI2SSettings.bRXInterleave = 0x01;
                ExportNodeParam["&amp;subnetmgr:i2sProps:RxChannelInterleave"] = "true";
            }
            else
            {
                gView.sI2SSettings.bRXInterleave = 0x00;
                ExportNodeParam["&amp;subnetmgr:i2sProps:RxChannelInterleave"] = "false";
            }

            // The whole sync offset register is cast to a byte for gView, and the key is formatted
            // directly from the register value.
            gView.sI2SSettings.nSyncOffset = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_SYNCOFFSET);
            ExportNodeParam["&amp;subnetmgr:i2sProps:SyncOffset"] = "@" + String.Format("0x{0:X2}", nNode.oProperties.nI2CI2SRegister.nREG_A2B_SYNCOFFSET);

            // I2SCFG bit 3 gives the Tx bit-clock polarity. It is stored as 0 or 1 and exported as
            // "true"/"false".
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0x08) == 0x00)
            {
                gView.sI2SSettings.nBclkTxPolarity = 0x00;
                ExportNodeParam["&amp;subnetmgr:i2sProps:TxBclkPolarity"] = "false";
            }
            else
            {
                gView.sI2SSettings.nBclkTxPolarity = 0x01;
                ExportNodeParam["&amp;subnetmgr:i2sProps:TxBclkPolarity"] = "true";
            }

            // I2SCFG bit 7 gives the Rx bit-clock polarity in the same form as the Tx one.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0x80) == 0x00)
            {
                gView.sI2SSettings.nBclkRxPolarity = 0x00;
                ExportNodeParam["&amp;subnetmgr:i2sProps:RxBclkPolarity"] = "false";
            }
            else
            {
                gView.sI2SSettings.nBclkRxPolarity = 0x01;
                ExportNodeParam["&amp;subnetmgr:i2sProps:RxBclkPolarity"] = "true";
            }

            //Configure Tx/Rx signal Prop to reflect the Tx/Rx bit in I2SCFG;
            if (ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG, 0x07, 0) == (Byte)7)
            {
                gView.sI2SSettings.bTXInterleave = 0x01;
                ExportNodeParam["&amp;subnetmgr:i2sProps:TxChannelInterleave"] = "true";
            }
            else
            {
                gView.sI2SSettings.bTXInterleave = 0x00;
                ExportNodeParam["&amp;subnetmgr:i2sProps:TxChannelInterleave"] = "false";
            }

            //Configure Tx/Rx signal Prop to reflect the Tx/Rx bit in I2SCFG;
            if (ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG, 0x70, 4) == (Byte)7)
            {
                gView.sI2SSettings.bRXInterleave = 0x01;
                ExportNodeParam["&amp;subnetmgr:i2sProps:RxChannelInterleave"] = "true";
            }
            else
            {
                gView.sI2SSettings.bRXInterleave = 0x00;
                ExportNodeParam["&amp;subnetmgr:i2sProps:RxChannelInterleave"] = "false";
            }

            // The sample rate is bits 0 to 2 of I2SRATE. Codes 0, 1, 2, 3, 5 and 6 have a branch
            // each. For codes 4 and 7 no branch runs, so neither nSamplingRate nor the SampleRate
            // key is set by this method, and any earlier value stays. Example: I2SRATE = 0x41
            // gives code 1, "SampleRateWC_48".
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE & 0x07) == 0x00)
            {
                gView.sI2SSettings.sI2SRateConfig.nSamplingRate = 0;
                ExportNodeParam["&amp;subnetmgr:i2sProps:SampleRate"] = "SampleRateWC_44_1";
            }
            else if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE & 0x07) == 0x05)
            {
                gView.sI2SSettings.sI2SRateConfig.nSamplingRate = 5;
                ExportNodeParam["&amp;subnetmgr:i2sProps:SampleRate"] = "SampleRateWC_96";
            }
            else if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE & 0x07) == 0x06)
            {
                gView.sI2SSettings.sI2SRateConfig.nSamplingRate = 6;
                ExportNodeParam["&amp;subnetmgr:i2sProps:SampleRate"] = "SampleRateWC_192";
            }
            else if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE & 0x07) == 0x01)
            {
                gView.sI2SSettings.sI2SRateConfig.nSamplingRate = 1;
                ExportNodeParam["&amp;subnetmgr:i2sProps:SampleRate"] = "SampleRateWC_48";
            }
            else if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE & 0x07) == 0x02)
            {
                gView.sI2SSettings.sI2SRateConfig.nSamplingRate = 2;
                ExportNodeParam["&amp;subnetmgr:i2sProps:SampleRate"] = "SampleRateWC_88_2";
            }
            else if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE & 0x07) == 0x03)
            {
                gView.sI2SSettings.sI2SRateConfig.nSamplingRate = 3;
                ExportNodeParam["&amp;subnetmgr:i2sProps:SampleRate"] = "SampleRateWC_352";
            }

            // Bit 6 of I2SRATE is the reduce flag. With I2SRATE = 0x41 as above it is set, so
            // bReduce is 1 and the key is "true".
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE & 0x40) == 0x00)
            {
                gView.sI2SSettings.sI2SRateConfig.bReduce = 0x00;
                ExportNodeParam["&amp;subnetmgr:i2sProps:ReduceSampleRate"] = "false";
            }
            else
            {
                gView.sI2SSettings.sI2SRateConfig.bReduce = 0x01;
                ExportNodeParam["&amp;subnetmgr:i2sProps:ReduceSampleRate"] = "true";
            }

            // Bit 3 of I2SGCFG is read inverted. A clear bit gives bSync = 1 and "true", and a set
            // bit gives 0 and "false".
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0x8) == 0x00)
            {
                gView.sI2SSettings.bSync = 0x01;
                ExportNodeParam["&amp;subnetmgr:i2sProps:Sync"] = "true";
            }
            else
            {
                gView.sI2SSettings.bSync = 0x00;
                ExportNodeParam["&amp;subnetmgr:i2sProps:Sync"] = "false";
            }

            // Each I2SRRCTL flag is isolated with its mask and shifted down to 0 or 1: bit 0 is
            // valid LSB, bit 1 extra bit, bit 6 extra channel, bit 5 strobe direction and, further
            // down, bit 4 strobe.
            gView.sI2SSettings.sI2SRateConfig.bRRValidBitLSB = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & 0x01);

            if (gView.sI2SSettings.sI2SRateConfig.bRRValidBitLSB == 0)
            {
                ExportNodeParam["&amp;subnetmgr:i2sProps:ValidLSB"] = "false";
            }
            else
            {
                ExportNodeParam["&amp;subnetmgr:i2sProps:ValidLSB"] = "true";
            }

            // Example: I2SRRCTL = 0x22 gives ExtraBit (0x22 & 0x02) >> 1 = 1, and below it
            // StrobeDirection (0x22 & 0x20) >> 5 = 1, while ValidLSB stays 0.
            gView.sI2SSettings.sI2SRateConfig.bRRValidBitExtraBit = (byte)((nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & 0x02) >> 1);

            if (gView.sI2SSettings.sI2SRateConfig.bRRValidBitExtraBit == 0)
            {
                ExportNodeParam["&amp;subnetmgr:i2sProps:ValidExtraLSB"] = "false";
            }
            else
            {
                ExportNodeParam["&amp;subnetmgr:i2sProps:ValidExtraLSB"] = "true";
            }

            gView.sI2SSettings.sI2SRateConfig.bRRValidBitExtraCh = (byte)((nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & 0x40) >> 6);

            if (gView.sI2SSettings.sI2SRateConfig.bRRValidBitExtraCh == 0)
            {
                ExportNodeParam["&amp;subnetmgr:i2sProps:ValidExtraChannel"] = "false";
            }
            else
            {
                ExportNodeParam["&amp;subnetmgr:i2sProps:ValidExtraChannel"] = "true";
            }

            gView.sI2SSettings.sI2SRateConfig.bRRStrobeDirection = (byte)((nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & 0x20) >> 5);

            if (gView.sI2SSettings.sI2SRateConfig.bRRStrobeDirection == 0)
            {
                ExportNodeParam["&amp;subnetmgr:i2sProps:StrobeDirection"] = "false";
            }
            else
            {
                ExportNodeParam["&amp;subnetmgr:i2sProps:StrobeDirection"] = "true";
            }

            // The RBCLK rate is bits 3 to 5 of I2SRATE shifted down, giving 0 to 7. Only 0, 1, 2,
            // 4 and 5 have names; 3, 6 and 7 export "Custom (disabled in GUI)". Example: I2SRATE =
            // 0x11 gives (0x11 & 0x38) >> 3 = 2, which is "SampleRateConfiguration_Half".
            gView.sI2SSettings.sI2SRateConfig.nRBCLKRate = (byte)((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE & 0x38) >> 3);

            if (gView.sI2SSettings.sI2SRateConfig.nRBCLKRate == 0)
            {
                ExportNodeParam["&amp;subnetmgr:i2sProps:SampleRateConfiguration"] = "SampleRateConfiguration_1x"; //enRbclkRate_Div1 - 0
            }
            else if (gView.sI2SSettings.sI2SRateConfig.nRBCLKRate == 1)
            {
                ExportNodeParam["&amp;subnetmgr:i2sProps:SampleRateConfiguration"] = "SampleRateConfiguration_xx"; //enRbclkRate_Div2 - 1
            }
            else if (gView.sI2SSettings.sI2SRateConfig.nRBCLKRate == 2)
            {
                ExportNodeParam["&amp;subnetmgr:i2sProps:SampleRateConfiguration"] = "SampleRateConfiguration_Half"; //enRbclkRate_Div4 - 2
            }
            else if (gView.sI2SSettings.sI2SRateConfig.nRBCLKRate == 4)
            {
                ExportNodeParam["&amp;subnetmgr:i2sProps:SampleRateConfiguration"] = "SampleRateConfiguration_xxx"; //enRbclkRate_Div8 - 4
            }
            else if (gView.sI2SSettings.sI2SRateConfig.nRBCLKRate == 5)
            {
                ExportNodeParam["&amp;subnetmgr:i2sProps:SampleRateConfiguration"] = "SampleRateConfiguration_Quarter"; //enRbclkRate_Div16 - 5
            }
            else
            {
                ExportNodeParam["&amp;subnetmgr:i2sProps:SampleRateConfiguration"] = "Custom (disabled in GUI)";
            }

            // Bit 7 of I2SRATE, shifted down to 0 or 1, drives the ExclusiveSlotFirst8TDMChannels
            // key.
            gView.sI2SSettings.sI2SRateConfig.bShareBusSlot = (byte)((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE & 0x80) >> 7);

            if (gView.sI2SSettings.sI2SRateConfig.bShareBusSlot == 0)
            {
                ExportNodeParam["&amp;subnetmgr:i2sProps:ExclusiveSlotFirst8TDMChannels"] = "false";
            }
            else
            {
                ExportNodeParam["&amp;subnetmgr:i2sProps:ExclusiveSlotFirst8TDMChannels"] = "true";
            }

            // Bit 4 of I2SRRCTL is the strobe flag, reduced to 0 or 1 like the other I2SRRCTL
            // flags.
            gView.sI2SSettings.sI2SRateConfig.bRRStrobe = (byte)((nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & 0x10) >> 4);

            if (gView.sI2SSettings.sI2SRateConfig.bRRStrobe == 0)
            {
                ExportNodeParam["&amp;subnetmgr:i2sProps:RRStrobe"] = "false";
            }
            else
            {
                ExportNodeParam["&amp;subnetmgr:i2sProps:RRStrobe"] = "true";
            }

            // Only the low two bits of I2SRRSOFFS are kept, so nRROffset is 0 to 3. Its key is
            // plain decimal text such as "2", not the "@0x" form.
            gView.sI2SSettings.sI2SRateConfig.nRROffset = (byte)((nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRSOFFS) & 0x03);

            ExportNodeParam["&amp;subnetmgr:i2sProps:ROffset"] = gView.sI2SSettings.sI2SRateConfig.nRROffset.ToString();

            // ClkOut Settings
            gView.sClkOutSettings.bClk1PreDiv = (byte)((nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG & 0x20) >> 5);

            // CLK1CFG bit 5 is the pre-divide flag. The key only tells clear ("None (disabled in
            // GUI)") from set ("Custom (disabled in GUI)").
            if (gView.sClkOutSettings.bClk1PreDiv == 0)
            {
                ExportNodeParam["&amp;subnetmgr:miscProps:ClkOutPreDivByTwo"] = "None (disabled in GUI)";
            }
            else
            {
                ExportNodeParam["&amp;subnetmgr:miscProps:ClkOutPreDivByTwo"] = "Custom (disabled in GUI)";
            }

            // The divider field is the low four bits of CLK1CFG, so it ranges from 0 to 15.
            gView.sClkOutSettings.bClk1Div = (byte)(nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG & 0x0f);

            // The exported Clk1Out value is the divide factor 2 × (field + 1), written in decimal.
            // A field of 0 gives "2", 3 gives "8", and 15 gives "32"; odd factors cannot occur.
            ExportNodeParam["&amp;subnetmgr:miscProps:Clk1Out"] = (2 * (gView.sClkOutSettings.bClk1Div + 1)).ToString();

            // Bit 6 is the invert flag. These clock keys use "True"/"False" with a capital letter,
            // unlike most flags in this method.
            gView.sClkOutSettings.bClk1Inv = (byte)((nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG & 0x40) >> 6);

            if (gView.sClkOutSettings.bClk1Inv == 0)
            {
                ExportNodeParam["&amp;subnetmgr:miscProps:InvertClk1Out"] = "False";
            }
            else
            {
                ExportNodeParam["&amp;subnetmgr:miscProps:InvertClk1Out"] = "True";
            }

            // CLK2CFG is decoded with the same layout as CLK1CFG: bit 5 pre-divide, bits 0 to 3
            // divider, bit 6 invert.
            gView.sClkOutSettings.bClk2PreDiv = (byte)((nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG & 0x20) >> 5);

            if (gView.sClkOutSettings.bClk2PreDiv == 0)
            {
                ExportNodeParam["&amp;subnetmgr:miscProps:Clk2PreDivByTwo"] = "None (disabled in GUI)";
            }
            else
            {
                ExportNodeParam["&amp;subnetmgr:miscProps:Clk2PreDivByTwo"] = "Custom (disabled in GUI)";
            }

            gView.sClkOutSettings.bClk2Div = (byte)(nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG & 0x0f);

            // The same 2 × (field + 1) rule applies, so a divider field of 1 exports "4".
            ExportNodeParam["&amp;subnetmgr:miscProps:Clk2Out"] = (2 * (gView.sClkOutSettings.bClk2Div + 1)).ToString();

            gView.sClkOutSettings.bClk2Inv = (byte)((nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG & 0x40) >> 6);

            if (gView.sClkOutSettings.bClk2Inv == 0)
            {
                ExportNodeParam["&amp;subnetmgr:miscProps:InvertClk2Out"] = "False";
            }
            else
            {
                ExportNodeParam["&amp;subnetmgr:miscProps:InvertClk2Out"] = "True";
            }


            // gView keeps the cable length exactly as the policy holds it; only the dictionary
            // value is reformatted.
            gView.nAsideCableLen = nNode.Policy.nAsideCableLen;

            // Cable length is exported in lowercase hex without the "@0x" prefix used elsewhere,
            // for example 10 becomes "a" (the float length is cut to a whole number first).
            ExportNodeParam["&amp;subnetmgr:miscProps:NodeCableLen"] = String.Format("{0:x}", (int)gView.nAsideCableLen);

            // Both slot masks are new 32-entry arrays with one byte per slot, each holding 0 or 1
            // after the loop.
            gView.sConfigCtrlSettings.anUpstreamConsumeSlots = new byte[32];
            gView.sConfigCtrlSettings.anDwnstreamConsumeSlots = new byte[32];

            // Pass i takes bit i of each of the four 8-bit mask registers, so register k fills
            // slots 8k to 8k+7. For example, UPMASK1 = 0x05 sets anUpstreamConsumeSlots[8] and
            // [10] to 1. Shifting by (i + 0) moves the tested bit back to position 0.
            for (int i = 0; i < 8; i++)
            {

                gView.sConfigCtrlSettings.anUpstreamConsumeSlots[i] = (byte)((nNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK0 & (1 << i)) >> (i + 0));
                gView.sConfigCtrlSettings.anUpstreamConsumeSlots[8 + i] = (byte)((nNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK1 & (1 << i)) >> (i + 0));
                gView.sConfigCtrlSettings.anUpstreamConsumeSlots[16 + i] = (byte)((nNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK2 & (1 << i)) >> (i + 0));
                gView.sConfigCtrlSettings.anUpstreamConsumeSlots[24 + i] = (byte)((nNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK3 & (1 << i)) >> (i + 0));

                gView.sConfigCtrlSettings.anDwnstreamConsumeSlots[i] = (byte)((nNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK0 & (1 << i)) >> (i + 0));
                gView.sConfigCtrlSettings.anDwnstreamConsumeSlots[8 + i] = (byte)((nNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK1 & (1 << i)) >> (i + 0));
                gView.sConfigCtrlSettings.anDwnstreamConsumeSlots[16 + i] = (byte)((nNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK2 & (1 << i)) >> (i + 0));
                gView.sConfigCtrlSettings.anDwnstreamConsumeSlots[24 + i] = (byte)((nNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK3 & (1 << i)) >> (i + 0));
            }

            // This key is rewritten from the policy flag with bool ToString, so it holds "True" or
            // "False". The same flag then decides which offset pair is exported.
            ExportNodeParam["&amp;subnetmgr:miscProps:ManualSlotConfig"] = nNode.Policy.bEnableManualSlotConfig.ToString();

            // With manual slot config, UPOFFSET and DNOFFSET are stored as contribute offsets;
            // otherwise the same two registers become the additional offsets. Only one pair of
            // keys is written per call, and the other pair of gView fields keeps its earlier
            // value.
            if (nNode.Policy.bEnableManualSlotConfig == true)
            {
                gView.sConfigCtrlSettings.nOffsetUpstrmContribute = (byte)(nNode.oProperties.nCTLRegister.nREG_AD242X0_UPOFFSET);
                ExportNodeParam["&amp;subnetmgr:miscProps:UpstreamContributeOffset"] = "@" + String.Format("0x{0:X2}", gView.sConfigCtrlSettings.nOffsetUpstrmContribute);

                gView.sConfigCtrlSettings.nOffsetDwnstrmContribute = (byte)(nNode.oProperties.nCTLRegister.nREG_AD242X0_DNOFFSET);
                ExportNodeParam["&amp;subnetmgr:miscProps:DownstreamContributeOffset"] = "@" + String.Format("0x{0:X2}", gView.sConfigCtrlSettings.nOffsetDwnstrmContribute);
            }
            else
            {
                gView.sConfigCtrlSettings.nAdditionalUpOffset = (byte)(nNode.oProperties.nCTLRegister.nREG_AD242X0_UPOFFSET);
                ExportNodeParam["&amp;subnetmgr:miscProps:UpstreamAdditionalOffset"] = "@" + String.Format("0x{0:X2}", gView.sConfigCtrlSettings.nAdditionalUpOffset);

                gView.sConfigCtrlSettings.nAdditionalDownOffset = (byte)(nNode.oProperties.nCTLRegister.nREG_AD242X0_DNOFFSET);
                ExportNodeParam["&amp;subnetmgr:miscProps:DownstreamAdditionalOffset"] = "@" + String.Format("0x{0:X2}", gView.sConfigCtrlSettings.nAdditionalDownOffset);
            }

            // Bit 7 of LDNSLOTS selects whether downstream consumption comes from the per-slot
            // masks (1) or from the register's own count (0).
            gView.sConfigCtrlSettings.bUseDwnslotConsumeMasks = (byte)((nNode.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS & 0x80) >> 7);

            if (gView.sConfigCtrlSettings.bUseDwnslotConsumeMasks == 0x00)
            {
                ExportNodeParam["&amp;subnetmgr:miscProps:UseDownstreamSlotsConsumption"] = "false";
            }
            else
            {
                ExportNodeParam["&amp;subnetmgr:miscProps:UseDownstreamSlotsConsumption"] = "true";
            }

            // Without masks the whole LDNSLOTS value is the consume count. Bit 7 is clear on this
            // path, so the value lies between 0 and 0x7F.
            if (gView.sConfigCtrlSettings.bUseDwnslotConsumeMasks == 0x00)
            {
                gView.sConfigCtrlSettings.nLocalDwnSlotsConsume = (byte)(nNode.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS);
                ExportNodeParam["&amp;subnetmgr:miscProps:DownstreamSlotsConsume"] = "@" + String.Format("0x{0:X2}", gView.sConfigCtrlSettings.nLocalDwnSlotsConsume);
            }
            else
            {
                // With masks, the consume count is the number of set slots, and each of the 32
                // slots also gets its own DownstreamConsumeSlot_i key. For example, DNMASK0 = 0x0F
                // with the other masks at 0 gives 4, exported as "@0x04". At most 32 slots are
                // added, so the byte cast cannot overflow.
                int slotconsume = 0;
                for (int i = 0; i < 32; i++)
                {
                    slotconsume += gView.sConfigCtrlSettings.anDwnstreamConsumeSlots[i];
                    if (gView.sConfigCtrlSettings.anDwnstreamConsumeSlots[i] == 0x00)
                    {
                        ExportNodeParam["&amp;subnetmgr:miscProps:DownstreamConsumeSlot_" + i.ToString()] = "false";
                    }
                    else
                    {
                        ExportNodeParam["&amp;subnetmgr:miscProps:DownstreamConsumeSlot_" + i.ToString()] = "true";
                    }
                }
                gView.sConfigCtrlSettings.nLocalDwnSlotsConsume = (byte)(slotconsume);
                ExportNodeParam["&amp;subnetmgr:miscProps:DownstreamSlotsConsume"] = "@" + String.Format("0x{0:X2}", gView.sConfigCtrlSettings.nLocalDwnSlotsConsume);
                // In mask mode the low seven bits of LDNSLOTS are the contribute count, so
                // LDNSLOTS = 0x84 gives 4, "@0x04".
                gView.sConfigCtrlSettings.nSlotsforDwnstrmContribute = (byte)(nNode.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS & 0x7F);
                ExportNodeParam["&amp;subnetmgr:miscProps:DownstreamSlotsContribute"] = "@" + String.Format("0x{0:X2}", gView.sConfigCtrlSettings.nSlotsforDwnstrmContribute);
            }

            // The whole LUPSLOTS register is the upstream contribute count, cast to a byte.
            gView.sConfigCtrlSettings.nLocalUpSlotsContribute = (byte)(nNode.oProperties.nCTLRegister.nREG_A2B_LUPSLOTS);
            ExportNodeParam["&amp;subnetmgr:miscProps:UpstreamSlotsContribute"] = "@" + String.Format("0x{0:X2}", gView.sConfigCtrlSettings.nLocalUpSlotsContribute);

            // Upstream consumption has no register-count mode here. All 32 UpstreamConsumeSlot_i
            // keys are written, and the number of set slots becomes the count; three set bits
            // export "@0x03".
            int uspslotconsume = 0;
            for (int i = 0; i < 32; i++)
            {
                uspslotconsume += gView.sConfigCtrlSettings.anUpstreamConsumeSlots[i];
                if (gView.sConfigCtrlSettings.anUpstreamConsumeSlots[i] == 0x00)
                {
                    ExportNodeParam["&amp;subnetmgr:miscProps:UpstreamConsumeSlot_" + i.ToString()] = "false";
                }
                else
                {
                    ExportNodeParam["&amp;subnetmgr:miscProps:UpstreamConsumeSlot_" + i.ToString()] = "true";
                }
            }
            gView.sConfigCtrlSettings.nLocalUpSlotsConsume = (byte)(uspslotconsume);
            ExportNodeParam["&amp;subnetmgr:miscProps:UpstreamSlotsConsume"] = "@" + String.Format("0x{0:X2}", gView.sConfigCtrlSettings.nLocalUpSlotsConsume);

            // Response cycles and both pass-through slot counts are copied as whole registers,
            // cast to byte and formatted as "@0x" hex.
            gView.sConfigCtrlSettings.nRespCycle = (byte)(nNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS);
            ExportNodeParam["&amp;subnetmgr:miscProps:RespCycles"] = "@" + String.Format("0x{0:X2}", gView.sConfigCtrlSettings.nRespCycle);

            gView.sConfigCtrlSettings.nPassUpSlots = (byte)(nNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS);
            ExportNodeParam["&amp;subnetmgr:miscProps:PassThroughUpSlots"] = "@" + String.Format("0x{0:X2}", gView.sConfigCtrlSettings.nPassUpSlots);

            gView.sConfigCtrlSettings.nPassDwnSlots = (byte)(nNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS);
            ExportNodeParam["&amp;subnetmgr:miscProps:PassThroughDownSlots"] = "@" + String.Format("0x{0:X2}", gView.sConfigCtrlSettings.nPassDwnSlots);

            // I2CCFG bit 0 chooses the I2C frequency text: clear gives "400 KHz" and set gives "50
            // KHz", with 0 or 1 stored in gView.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG & 0x01) == 0x00)
            {
                gView.sConfigCtrlSettings.nI2CFrequency = 0x00;
                ExportNodeParam["&amp;subnetmgr:miscProps:I2CFrequency"] = "400 KHz";
            }

            else
            {
                gView.sConfigCtrlSettings.nI2CFrequency = 0x01;
                ExportNodeParam["&amp;subnetmgr:miscProps:I2CFrequency"] = "50 KHz";
            }

            // I2CCFG bit 3 is the fast-mode-plus flag, stored as 0 or 1.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG & 0x08) == 0x00)
            {
                gView.sConfigCtrlSettings.bEnI2cFstModePlus = 0;
                ExportNodeParam["&amp;subnetmgr:miscProps:I2CMode"] = "false";
            }

            else
            {
                gView.sConfigCtrlSettings.bEnI2cFstModePlus = 1;
                ExportNodeParam["&amp;subnetmgr:miscProps:I2CMode"] = "true";
            }

            // I2CCFG bit 2 is stored unshifted, as 0x00 or 0x04, in nSuperFrameRate, and it picks
            // the I2CConfigMode name.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG & 0x04) == 0x00)
            {
                gView.sConfigCtrlSettings.nSuperFrameRate = 0x00;
                ExportNodeParam["&amp;subnetmgr:miscProps:I2CConfigMode"] = "HDLCFormat"; //SF_3200Hz
            }

            else
            {
                gView.sConfigCtrlSettings.nSuperFrameRate = 0x04;
                ExportNodeParam["&amp;subnetmgr:miscProps:I2CConfigMode"] = "NonHDLCFormat1"; //SF_4800Hz
            }

            // The broadcast downstream slot register is copied whole and exported in hex.
            gView.sConfigCtrlSettings.nBroadCastSlots = (byte)(nNode.oProperties.nCTLRegister.nREG_A2B_BCDNSLOTS);
            ExportNodeParam["&amp;subnetmgr:miscProps:BroadcastDownstreamSlots"] = "@" + String.Format("0x{0:X2}", gView.sConfigCtrlSettings.nBroadCastSlots);

            // I2CCFG bit 7 set means I2C is disabled, stored as 1 and exported as "true".
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG & 0x80) == 0x00)
            {
                gView.sConfigCtrlSettings.bDisableI2c = 0x00;
                ExportNodeParam["&amp;subnetmgr:miscProps:DisableI2C"] = "false";
            }
            else
            {
                gView.sConfigCtrlSettings.bDisableI2c = 0x01;
                ExportNodeParam["&amp;subnetmgr:miscProps:DisableI2C"] = "true";
            }

            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG & 0x08) == 0x00)
            {
                gView.sConfigCtrlSettings.bEnI2cFstModePlus = 0x00;
                ExportNodeParam["&amp;subnetmgr:miscProps:I2CMode"] = "false";
            }
            else
            {
                gView.sConfigCtrlSettings.bEnI2cFstModePlus = 0x01;
                ExportNodeParam["&amp;subnetmgr:miscProps:I2CMode"] = "true";
            }

            // PDM Interface Setting
            gView.sPDMSettings.nNumSlotsPDM0 = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & 0x02);

            // nNumSlotsPDM0 keeps PDMCTL bit 1 in place, so it holds 0 or 2, and any nonzero value
            // selects "Src2Mic".
            if (gView.sPDMSettings.nNumSlotsPDM0 == 0)
            {
                ExportNodeParam["&amp;subnetmgr:microphoneProps:MicPerChannel"] = "Src1Mic";
            }
            else
            {
                ExportNodeParam["&amp;subnetmgr:microphoneProps:MicPerChannel"] = "Src2Mic";
            }

            // For PDM1 the bit is bit 3, again not shifted, so the stored value is 0 or 8.
            gView.sPDMSettings.nNumSlotsPDM1 = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & 0x08);

            if (gView.sPDMSettings.nNumSlotsPDM1 == 0)
            {
                ExportNodeParam["&amp;subnetmgr:microphoneProps:MicPerChannel1"] = "Src1Mic";
            }
            else
            {
                ExportNodeParam["&amp;subnetmgr:microphoneProps:MicPerChannel1"] = "Src2Mic";
            }

            // PDMCTL bit 4 turns on the high-pass filter.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & 0x10) != 0x00)
            {
                gView.sPDMSettings.bHPFUse = 0x01;
                ExportNodeParam["&amp;subnetmgr:microphoneProps:HPFUse"] = "true";
            }
            else
            {
                gView.sPDMSettings.bHPFUse = 0x00;
                ExportNodeParam["&amp;subnetmgr:microphoneProps:HPFUse"] = "false";
            }

            // The PDM rate is bits 5 and 6 of PDMCTL shifted down to 0 to 3. Codes 0 and 1 have
            // their own names, and both 2 and 3 export "Div8_24PDM". Example: PDMCTL = 0x20 gives
            // rate 1, "Div6_32PDM".
            gView.sPDMSettings.nPDMrate = (byte)((nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & 0x60) >> 5);

            if (gView.sPDMSettings.nPDMrate == 0)
            {
                ExportNodeParam["&amp;subnetmgr:microphoneProps:PDMsampleRate"] = "Div4_48PDM"; //sample rate 48000(each channel)
            }
            else if (gView.sPDMSettings.nPDMrate == 1)
            {
                ExportNodeParam["&amp;subnetmgr:microphoneProps:PDMsampleRate"] = "Div6_32PDM"; //sample rate 32000(each channel)
            }
            else
            {
                ExportNodeParam["&amp;subnetmgr:microphoneProps:PDMsampleRate"] = "Div8_24PDM"; //sample rate 24000(each channel)
            }

            // PDMCTL2 holds clock inversion in bit 5, alternate clock in bit 4, and the
            // falling-edge-first flags for PDM0 and PDM1 in bits 2 and 3. Each flag is stored as 0
            // or 1.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 & 0x20) != 0x00)
            {
                gView.sPDMSettings.bPDMInvClk = 0x01;
                ExportNodeParam["&amp;subnetmgr:microphoneProps:PDMInversionClock"] = "true";
            }
            else
            {
                gView.sPDMSettings.bPDMInvClk = 0x00;
                ExportNodeParam["&amp;subnetmgr:microphoneProps:PDMInversionClock"] = "false";
            }

            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 & 0x10) != 0x00)
            {
                gView.sPDMSettings.bPDMAltClk = 0x01;
                ExportNodeParam["&amp;subnetmgr:microphoneProps:PDMAlternateClock"] = "true";
            }
            else
            {
                gView.sPDMSettings.bPDMAltClk = 0x00;
                ExportNodeParam["&amp;subnetmgr:microphoneProps:PDMAlternateClock"] = "false";
            }

            // The PDM0 edge flag is bit 2 and the PDM1 flag below is bit 3, so the bit order is
            // the opposite of the order of the two clock flags above.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 & 0x04) != 0x00)
            {
                gView.sPDMSettings.bPDM0FallingEdgeFrst = 0x01;
                ExportNodeParam["&amp;subnetmgr:microphoneProps:PDM0FallingEdge"] = "true";
            }
            else
            {
                gView.sPDMSettings.bPDM0FallingEdgeFrst = 0x00;
                ExportNodeParam["&amp;subnetmgr:microphoneProps:PDM0FallingEdge"] = "false";
            }

            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 & 0x08) != 0x00)
            {
                gView.sPDMSettings.bPDM1FallingEdgeFrst = 0x01;
                ExportNodeParam["&amp;subnetmgr:microphoneProps:PDM1FallingEdge"] = "true";
            }
            else
            {
                gView.sPDMSettings.bPDM1FallingEdgeFrst = 0x00;
                ExportNodeParam["&amp;subnetmgr:microphoneProps:PDM1FallingEdge"] = "false";
            }

            // The destination is the low two bits of PDMCTL2. Code 3 has no name of its own and
            // exports "DestBoth", the same as code 0.
            gView.sPDMSettings.ePDMDestination = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 & 0x03);

            if (gView.sPDMSettings.ePDMDestination == 0) //PDMDest_Both
            {
                ExportNodeParam["&amp;subnetmgr:microphoneProps:PDMDestination"] = "DestBoth";
            }
            else if (gView.sPDMSettings.ePDMDestination == 1) //PDMDest_SRC1
            {
                ExportNodeParam["&amp;subnetmgr:microphoneProps:PDMDestination"] = "DestSrc1";
            }
            else if (gView.sPDMSettings.ePDMDestination == 2) //PDMDest_SRC2
            {
                ExportNodeParam["&amp;subnetmgr:microphoneProps:PDMDestination"] = "DestSrc2";
            }
            else
            {
                ExportNodeParam["&amp;subnetmgr:microphoneProps:PDMDestination"] = "DestBoth";
            }

            // The corner-frequency field, read with mask 0xC0 and shift 6, is cast to
            // A2B_PDMCTL_HPF_CORNERFREQ. The key is the enum's ToString, which gives the member
            // name, or the bare number if the value has no named member.
            gView.sPDMSettings.ePDMHpfCorner = (A2B_PDMCTL_HPF_CORNERFREQ)ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2, 0xC0, 6);
            ExportNodeParam["&amp;subnetmgr:microphoneProps:PDMHighPassFreq"] = gView.sPDMSettings.ePDMHpfCorner.ToString();

            //Populate GEN_ERR register
            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 0x01) != 0x00)
            {
                // The eight INTMSK0 bits, from bit 0 up to bit 7, each control one error report,
                // in this order: HDCNT, DD, CRC, data parity, power, count overflow, SRF missing
                // and SRF CRC. Each becomes a 0/1 field and a "true"/"false" key.
                gView.sInterruptSettings.bReportHDCNTErr = 0x01;
                ExportNodeParam["&amp;subnetmgr:gpiRegProps:ReportHDCNTError"] = "true";
            }
            else
            {
                gView.sInterruptSettings.bReportHDCNTErr = 0x00;
                ExportNodeParam["&amp;subnetmgr:gpiRegProps:ReportHDCNTError"] = "false";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 0x02) != 0x00)
            {
                gView.sInterruptSettings.bReportDDErr = 0x01;
                ExportNodeParam["&amp;subnetmgr:gpiRegProps:ReportDDError"] = "true";
            }
            else
            {
                gView.sInterruptSettings.bReportDDErr = 0x00;
                ExportNodeParam["&amp;subnetmgr:gpiRegProps:ReportDDError"] = "false";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 0x04) != 0x00)
            {
                gView.sInterruptSettings.bReportCRCErr = 0x01;
                ExportNodeParam["&amp;subnetmgr:gpiRegProps:ReportCRCError"] = "true";
            }
            else
            {
                gView.sInterruptSettings.bReportCRCErr = 0x00;
                ExportNodeParam["&amp;subnetmgr:gpiRegProps:ReportCRCError"] = "false";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 0x08) != 0x00)
            {
                gView.sInterruptSettings.bReportDataParityErr = 0x01;
                ExportNodeParam["&amp;subnetmgr:gpiRegProps:ReportDataParityError"] = "true";
            }
            else
            {
                gView.sInterruptSettings.bReportDataParityErr = 0x00;
                ExportNodeParam["&amp;subnetmgr:gpiRegProps:ReportDataParityError"] = "false";
            }

            // Example: INTMSK0 = 0x14 reports only CRC (bit 2) and power (bit 4) errors.
            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 0x10) != 0x00)
            {
                gView.sInterruptSettings.bReportPwrErr = 0x01;
                ExportNodeParam["&amp;subnetmgr:gpiRegProps:ReportPowerError"] = "true";
            }
            else
            {
                gView.sInterruptSettings.bReportPwrErr = 0x00;
                ExportNodeParam["&amp;subnetmgr:gpiRegProps:ReportPowerError"] = "false";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 0x20) != 0x00)
            {
                gView.sInterruptSettings.bReportErrCntOverFlow = 0x01;
                ExportNodeParam["&amp;subnetmgr:gpiRegProps:ReportCountOverflow"] = "true";
            }
            else
            {
                gView.sInterruptSettings.bReportErrCntOverFlow = 0x00;
                ExportNodeParam["&amp;subnetmgr:gpiRegProps:ReportCountOverflow"] = "false";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 0x40) != 0x00)
            {
                gView.sInterruptSettings.bReportSRFMissErr = 0x01;
                ExportNodeParam["&amp;subnetmgr:gpiRegProps:ReportSRFMissing"] = "true";
            }
            else
            {
                gView.sInterruptSettings.bReportSRFMissErr = 0x00;
                ExportNodeParam["&amp;subnetmgr:gpiRegProps:ReportSRFMissing"] = "false";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 0x80) != 0x00)
            {
                gView.sInterruptSettings.bReportSRFCrcErr = 0x01;
                ExportNodeParam["&amp;subnetmgr:gpiRegProps:ReportSRFCrc"] = "true";
            }
            else
            {
                gView.sInterruptSettings.bReportSRFCrcErr = 0x00;
                ExportNodeParam["&amp;subnetmgr:gpiRegProps:ReportSRFCrc"] = "false";
            }

            //Populate INT register
            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 0x01) != 0x00)
            {
                // INTMSK1 bit n enables the GPIO n interrupt report for n = 0 to 7. For example,
                // INTMSK1 = 0x81 reports GPIO0 and GPIO7 only.
                gView.sInterruptSettings.bReportGPIO0 = 0x01;
                ExportNodeParam["&amp;subnetmgr:gpiRegProps:ReportGPIO_0"] = "true";
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO0 = 0x00;
                ExportNodeParam["&amp;subnetmgr:gpiRegProps:ReportGPIO_0"] = "false";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 0x02) != 0x00)
            {
                gView.sInterruptSettings.bReportGPIO1 = 0x01;
                ExportNodeParam["&amp;subnetmgr:gpiRegProps:ReportGPIO_1"] = "true";
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO1 = 0x00;
                ExportNodeParam["&amp;subnetmgr:gpiRegProps:ReportGPIO_1"] = "false";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 0x04) != 0x00)
            {
                gView.sInterruptSettings.bReportGPIO2 = 0x01;
                ExportNodeParam["&amp;subnetmgr:gpiRegProps:ReportGPIO_2"] = "true";
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO2 = 0x00;
                ExportNodeParam["&amp;subnetmgr:gpiRegProps:ReportGPIO_2"] = "false";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 0x08) != 0x00)
            {
                gView.sInterruptSettings.bReportGPIO3 = 0x01;
                ExportNodeParam["&amp;subnetmgr:gpiRegProps:ReportGPIO_3"] = "true";
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO3 = 0x00;
                ExportNodeParam["&amp;subnetmgr:gpiRegProps:ReportGPIO_3"] = "false";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 0x10) != 0x00)
            {
                gView.sInterruptSettings.bReportGPIO4 = 0x01;
                ExportNodeParam["&amp;subnetmgr:gpiRegProps:ReportGPIO_4"] = "true";
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO4 = 0x00;
                ExportNodeParam["&amp;subnetmgr:gpiRegProps:ReportGPIO_4"] = "false";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 0x20) != 0x00)
            {
                gView.sInterruptSettings.bReportGPIO5 = 0x01;
                ExportNodeParam["&amp;subnetmgr:gpiRegProps:ReportGPIO_5"] = "true";
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO5 = 0x00;
                ExportNodeParam["&amp;subnetmgr:gpiRegProps:ReportGPIO_5"] = "false";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 0x40) != 0x00)
            {
                gView.sInterruptSettings.bReportGPIO6 = 0x01;
                ExportNodeParam["&amp;subnetmgr:gpiRegProps:ReportGPIO_6"] = "true";
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO6 = 0x00;
                ExportNodeParam["&amp;subnetmgr:gpiRegProps:ReportGPIO_6"] = "false";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 0x80) != 0x00)
            {
                gView.sInterruptSettings.bReportGPIO7 = 0x01;
                ExportNodeParam["&amp;subnetmgr:gpiRegProps:ReportGPIO_7"] = "true";
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO7 = 0x00;
                ExportNodeParam["&amp;subnetmgr:gpiRegProps:ReportGPIO_7"] = "false";
            }

            //Exporting Slave GPIOD0 mask
            A2B_GPIOD_PIN_CONFIG[] tempSlaveGPIOD = new A2B_GPIOD_PIN_CONFIG[8];
            // tempSlave holds the eight GPIOD mask registers indexed by pin number, so pin i reads
            // tempSlave[i] inside the loop.
            ushort[] tempSlave = new ushort[8];
            // Each of the eight pin configs gets a new 8-byte bus-port mask array before being
            // read into tempSlaveGPIOD. The loop writes abBusPortMask[0] to [7], so these arrays
            // must exist first.
            gView.sGPIODSettings.sGPIOD0Config.abBusPortMask = new byte[8];

            gView.sGPIODSettings.sGPIOD1Config.abBusPortMask = new byte[8];
            gView.sGPIODSettings.sGPIOD1Config.abBusPortMask = new byte[8];
            gView.sGPIODSettings.sGPIOD2Config.abBusPortMask = new byte[8];
            gView.sGPIODSettings.sGPIOD3Config.abBusPortMask = new byte[8];
            gView.sGPIODSettings.sGPIOD4Config.abBusPortMask = new byte[8];
            gView.sGPIODSettings.sGPIOD5Config.abBusPortMask = new byte[8];
            gView.sGPIODSettings.sGPIOD6Config.abBusPortMask = new byte[8];
            gView.sGPIODSettings.sGPIOD7Config.abBusPortMask = new byte[8];

            // The eight named configs are gathered into an array so that one loop can handle every
            // pin by index.
            tempSlaveGPIOD[0] = gView.sGPIODSettings.sGPIOD0Config;
            tempSlaveGPIOD[1] = gView.sGPIODSettings.sGPIOD1Config;
            tempSlaveGPIOD[2] = gView.sGPIODSettings.sGPIOD2Config;
            tempSlaveGPIOD[3] = gView.sGPIODSettings.sGPIOD3Config;
            tempSlaveGPIOD[4] = gView.sGPIODSettings.sGPIOD4Config;
            tempSlaveGPIOD[5] = gView.sGPIODSettings.sGPIOD5Config;
            tempSlaveGPIOD[6] = gView.sGPIODSettings.sGPIOD6Config;
            tempSlaveGPIOD[7] = gView.sGPIODSettings.sGPIOD7Config;

            tempSlave[0] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD0MSK;
            tempSlave[1] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD1MSK;
            tempSlave[2] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD2MSK;
            tempSlave[3] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD3MSK;
            tempSlave[4] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD4MSK;
            tempSlave[5] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD5MSK;
            tempSlave[6] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD6MSK;
            tempSlave[7] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD7MSK;

            for (byte i = 0; i < 8; i++)
            {

                // Bit i of GPIODEN enables GPIO over distance for pin i, and bit i of GPIODINV
                // inverts it. Both become 0/1 fields and "true"/"false" keys named by the pin
                // number.
                if ((nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODEN & (0x01 << i)) == 0x00)
                {
                    tempSlaveGPIOD[i].bGPIODistance = 0x00;
                    ExportNodeParam["&amp;subnetmgr:gpiProps:GPIOEnable_" + i.ToString()] = "false";
                }
                else
                {
                    tempSlaveGPIOD[i].bGPIODistance = 0x01;
                    ExportNodeParam["&amp;subnetmgr:gpiProps:GPIOEnable_" + i.ToString()] = "true";
                }

                if ((nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODINV & (0x01 << i)) == 0x00)
                {
                    tempSlaveGPIOD[i].bGPIOSignalInv = 0x00;
                    ExportNodeParam["&amp;subnetmgr:gpiProps:GPIOEnable_" + i.ToString() + "Inv"] = "false";
                }
                else
                {
                    tempSlaveGPIOD[i].bGPIOSignalInv = 0x01;
                    ExportNodeParam["&amp;subnetmgr:gpiProps:GPIOEnable_" + i.ToString() + "Inv"] = "true";
                }

                // Bit k of the pin's mask register becomes bus-port entry k and key
                // SIG_GPIO{i}BP{k}. For example, GPIOD3MSK = 0x21 sets SIG_GPIO3BP0 and
                // SIG_GPIO3BP5 to "true" and the other six to "false". Only the low eight bits of
                // the 16-bit mask are read.
                tempSlaveGPIOD[i].abBusPortMask[0] = (byte)((tempSlave[i] & 0x01) >> 0);
                if (tempSlaveGPIOD[i].abBusPortMask[0] == 0)
                {
                    ExportNodeParam["SIG_GPIO" + i.ToString() + "BP0"] = "false";
                }
                else
                {
                    ExportNodeParam["SIG_GPIO" + i.ToString() + "BP0"] = "true";
                }

                tempSlaveGPIOD[i].abBusPortMask[1] = (byte)((tempSlave[i] & 0x02) >> 1);
                if (tempSlaveGPIOD[i].abBusPortMask[1] == 0)
                {
                    ExportNodeParam["SIG_GPIO" + i.ToString() + "BP1"] = "false";
                }
                else
                {
                    ExportNodeParam["SIG_GPIO" + i.ToString() + "BP1"] = "true";
                }

                tempSlaveGPIOD[i].abBusPortMask[2] = (byte)((tempSlave[i] & 0x04) >> 2);
                if (tempSlaveGPIOD[i].abBusPortMask[2] == 0)
                {
                    ExportNodeParam["SIG_GPIO" + i.ToString() + "BP2"] = "false";
                }
                else
                {
                    ExportNodeParam["SIG_GPIO" + i.ToString() + "BP2"] = "true";
                }

                tempSlaveGPIOD[i].abBusPortMask[3] = (byte)((tempSlave[i] & 0x08) >> 3);
                if (tempSlaveGPIOD[i].abBusPortMask[3] == 0)
                {
                    ExportNodeParam["SIG_GPIO" + i.ToString() + "BP3"] = "false";
                }
                else
                {
                    ExportNodeParam["SIG_GPIO" + i.ToString() + "BP3"] = "true";
                }

                tempSlaveGPIOD[i].abBusPortMask[4] = (byte)((tempSlave[i] & 0x10) >> 4);
                if (tempSlaveGPIOD[i].abBusPortMask[4] == 0)
                {
                    ExportNodeParam["SIG_GPIO" + i.ToString() + "BP4"] = "false";
                }
                else
                {
                    ExportNodeParam["SIG_GPIO" + i.ToString() + "BP4"] = "true";
                }

                tempSlaveGPIOD[i].abBusPortMask[5] = (byte)((tempSlave[i] & 0x20) >> 5);
                if (tempSlaveGPIOD[i].abBusPortMask[5] == 0)
                {
                    ExportNodeParam["SIG_GPIO" + i.ToString() + "BP5"] = "false";
                }
                else
                {
                    ExportNodeParam["SIG_GPIO" + i.ToString() + "BP5"] = "true";
                }

                tempSlaveGPIOD[i].abBusPortMask[6] = (byte)((tempSlave[i] & 0x40) >> 6);
                if (tempSlaveGPIOD[i].abBusPortMask[6] == 0)
                {
                    ExportNodeParam["SIG_GPIO" + i.ToString() + "BP6"] = "false";
                }
                else
                {
                    ExportNodeParam["SIG_GPIO" + i.ToString() + "BP6"] = "true";
                }

                tempSlaveGPIOD[i].abBusPortMask[7] = (byte)((tempSlave[i] & 0x80) >> 7);
                if (tempSlaveGPIOD[i].abBusPortMask[7] == 0)
                {
                    ExportNodeParam["SIG_GPIO" + i.ToString() + "BP7"] = "false";
                }
                else
                {
                    ExportNodeParam["SIG_GPIO" + i.ToString() + "BP7"] = "true";
                }
            }

            // The edited configs are written back into gView's eight named fields. If
            // A2B_GPIOD_PIN_CONFIG is a value type, this write-back is the only way the loop's
            // edits reach gView.
            gView.sGPIODSettings.sGPIOD0Config = tempSlaveGPIOD[0];
            gView.sGPIODSettings.sGPIOD1Config = tempSlaveGPIOD[1];
            gView.sGPIODSettings.sGPIOD2Config = tempSlaveGPIOD[2];
            gView.sGPIODSettings.sGPIOD3Config = tempSlaveGPIOD[3];
            gView.sGPIODSettings.sGPIOD4Config = tempSlaveGPIOD[4];
            gView.sGPIODSettings.sGPIOD5Config = tempSlaveGPIOD[5];
            gView.sGPIODSettings.sGPIOD6Config = tempSlaveGPIOD[6];
            gView.sGPIODSettings.sGPIOD7Config = tempSlaveGPIOD[7];

            // In this register block, each register's low byte is copied into sRegSettings and
            // exported as "@0x" hex, with no decoding of single bits.
            gView.sRegSettings.nSWCTL = (byte)(nNode.oProperties.nCTLRegister.nREG_A2B_SWCTL & 0xFF);
            ExportNodeParam["&amp;subnetmgr:miscProps:SWCTL"] = "@" + String.Format("0x{0:X2}", gView.sRegSettings.nSWCTL);

            gView.sRegSettings.nTESTMODE = (byte)(nNode.oProperties.nPRBSRegister.nREG_A2B_TESTMODE & 0xFF);
            ExportNodeParam["&amp;subnetmgr:miscProps:TestMode"] = "@" + String.Format("0x{0:X2}", gView.sRegSettings.nTESTMODE);

            gView.sRegSettings.nBECCTL = (byte)(nNode.oProperties.nINTRegister.nREG_A2B_BECCTL & 0xFF);
            ExportNodeParam["&amp;subnetmgr:miscProps:BECCTL"] = "@" + String.Format("0x{0:X2}", gView.sRegSettings.nBECCTL);

            gView.sRegSettings.nERRMGMT = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_ERRMGMT & 0xFF);
            ExportNodeParam["&amp;subnetmgr:miscProps:ERRMGMT"] = "@" + String.Format("0x{0:X2}", gView.sRegSettings.nERRMGMT);

            gView.sRegSettings.nPLLCTL = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL & 0xFF);
            ExportNodeParam["&amp;subnetmgr:miscProps:PLLCTL"] = "@" + String.Format("0x{0:X2}", gView.sRegSettings.nPLLCTL);

            gView.sRegSettings.nI2STEST = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STEST & 0xFF);
            ExportNodeParam["&amp;subnetmgr:miscProps:I2STEST"] = "@" + String.Format("0x{0:X2}", gView.sRegSettings.nI2STEST);

            gView.sRegSettings.nGENERR = (byte)(nNode.oProperties.nINTRegister.nREG_A2B_GENERR & 0xFF);
            ExportNodeParam["&amp;subnetmgr:miscProps:GENERR"] = "@" + String.Format("0x{0:X2}", gView.sRegSettings.nGENERR);

            gView.sRegSettings.nRAISE = (byte)(nNode.oProperties.nINTRegister.nREG_A2B_RAISE & 0xFF);
            ExportNodeParam["&amp;subnetmgr:miscProps:RAISE"] = "@" + String.Format("0x{0:X2}", gView.sRegSettings.nRAISE);

            gView.sRegSettings.nBMMCFG = (byte)(nNode.oProperties.nCTLRegister.nREG_AD242X0_BMMCFG & 0xFF);
            ExportNodeParam["&amp;subnetmgr:miscProps:BMMCFG"] = "@" + String.Format("0x{0:X2}", gView.sRegSettings.nBMMCFG);

            gView.sRegSettings.nSUSCFG = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_SUSCFG & 0xFF);
            ExportNodeParam["&amp;subnetmgr:miscProps:SUSCFG"] = "@" + String.Format("0x{0:X2}", gView.sRegSettings.nSUSCFG);

            gView.sRegSettings.nMBOX0CTL = (byte)(nNode.oProperties.nMailBoxRegister.nREG_AD242X0_MBOX0CTL & 0xFF);
            ExportNodeParam["&amp;subnetmgr:miscProps:MBOX0CTL"] = "@" + String.Format("0x{0:X2}", gView.sRegSettings.nMBOX0CTL);

            gView.sRegSettings.nMBOX1CTL = (byte)(nNode.oProperties.nMailBoxRegister.nREG_AD242X0_MBOX1CTL & 0xFF);
            ExportNodeParam["&amp;subnetmgr:miscProps:MBOX1CTL"] = "@" + String.Format("0x{0:X2}", gView.sRegSettings.nMBOX1CTL);

            gView.sRegSettings.nCONTROL = (byte)(nNode.oProperties.nCTLRegister.nREG_A2B_CONTROL & 0xFF);
            ExportNodeParam["&amp;subnetmgr:miscProps:CONTROL"] = "@" + String.Format("0x{0:X2}", gView.sRegSettings.nCONTROL);

            gView.sRegSettings.nSWCTL2 = (byte)(nNode.oProperties.nCTLRegister.nREG_A2B_SWCTL2 & 0xFF);
            ExportNodeParam["&amp;subnetmgr:miscProps:SWCTL2"] = "@" + String.Format("0x{0:X2}", gView.sRegSettings.nSWCTL2);

            gView.sRegSettings.nSWCTL3 = (byte)(nNode.oProperties.nCTLRegister.nREG_A2B_SWCTL3 & 0xFF);
            ExportNodeParam["&amp;subnetmgr:miscProps:SWCTL3"] = "@" + String.Format("0x{0:X2}", gView.sRegSettings.nSWCTL3);

            gView.sRegSettings.nSWCTL5 = (byte)(nNode.oProperties.nCTLRegister.nREG_A2B_SWCTL5 & 0xFF);
            ExportNodeParam["&amp;subnetmgr:miscProps:SWCTL5"] = "@" + String.Format("0x{0:X2}", gView.sRegSettings.nSWCTL5);

            // TXACTL is cast to byte without a mask. In the default unchecked context that keeps
            // just the low byte, the same result the & 0xFF gives above.
            gView.sRegSettings.nTXACTL = (byte)(nNode.oProperties.nTUNINGRegister.nREG_A2B_TXACTL);
            ExportNodeParam["&amp;subnetmgr:miscProps:TXACTL"] = "@" + String.Format("0x{0:X2}", gView.sRegSettings.nTXACTL);

            //copy Peripheral information
            gView.apPeriConfig = new A2B_PERIPHERAL_DEVICE_CONFIG[16];

            // All 16 peripheral slots get a new object first, so entries beyond the connected
            // count still exist and hold default values.
            for (int i = 0; i < 16; i++)
            {
                gView.apPeriConfig[i] = new A2B_PERIPHERAL_DEVICE_CONFIG();
            }

            // The peripheral count is the node's connection count cast to a byte and exported in
            // hex.
            gView.nNumPeriDevice = (byte)(nNode.nConnectedToCount);
            ExportNodeParam["&amp;subnetmgr:miscProps:NumPeripherals"] = "@" + String.Format("0x{0:X2}", gView.nNumPeriDevice);

            // One gView entry and one group of Periperal{i} keys is produced per connected device,
            // keyed by its position i in nConnectedTo. The key spelling "Periperal" is what ends
            // up in the export.
            for (int i = 0; i < nNode.nConnectedToCount; i++)
            {
                // Devices programmed during discovery export "true". A ProgDataFile key and the
                // file name in gView are added only when a programming file name is given.
                if (nNode.nConnectedTo[i].Prop.ProgDuringDiscovery == true)
                {
                    gView.apPeriConfig[i].bPgmDiscovery = 1;
                    ExportNodeParam["&amp;subnetmgr:peripheralInfo:Periperal" + i.ToString() + ":ProgramDuringDisc"] = "true";
                    if (nNode.nConnectedTo[i].Prop.ProgrammingFile != "")
                    {
                        gView.apPeriConfig[i].sPeriConfigFileName = nNode.nConnectedTo[i].Prop.ProgrammingFile;
                        ExportNodeParam["&amp;subnetmgr:peripheralInfo:Periperal" + i.ToString() + ":ProgDataFile"] = gView.apPeriConfig[i].sPeriConfigFileName;
                    }
                }
                else
                {
                    gView.apPeriConfig[i].bPgmDiscovery = 0;
                    ExportNodeParam["&amp;subnetmgr:peripheralInfo:Periperal" + i.ToString() + ":ProgramDuringDisc"] = "false";
                }

                // The device type is stored as a byte and compared with five
                // PERIPHERAL_DEVICE_TYPE members. Any other type exports the class name "Custom".
                gView.apPeriConfig[i].eDeviceType = (byte)(nNode.nConnectedTo[i].eDeviceType);
                if (gView.apPeriConfig[i].eDeviceType == (byte)PERIPHERAL_DEVICE_TYPE.Microphone)
                {
                    ExportNodeParam["&amp;subnetmgr:peripheralInfo:Periperal" + i.ToString() + ":PeriperalClassName"] = "Mic";
                }
                else if (gView.apPeriConfig[i].eDeviceType == (byte)PERIPHERAL_DEVICE_TYPE.Amplifier)
                {
                    ExportNodeParam["&amp;subnetmgr:peripheralInfo:Periperal" + i.ToString() + ":PeriperalClassName"] = "Amp";
                }
                else if (gView.apPeriConfig[i].eDeviceType == (byte)PERIPHERAL_DEVICE_TYPE.AudioCodec)
                {
                    ExportNodeParam["&amp;subnetmgr:peripheralInfo:Periperal" + i.ToString() + ":PeriperalClassName"] = "Codec";
                }
                else if (gView.apPeriConfig[i].eDeviceType == (byte)PERIPHERAL_DEVICE_TYPE.TransducerAV)
                {
                    ExportNodeParam["&amp;subnetmgr:peripheralInfo:Periperal" + i.ToString() + ":PeriperalClassName"] = "TAV";
                }
                else if (gView.apPeriConfig[i].eDeviceType == (byte)PERIPHERAL_DEVICE_TYPE.Transducer)
                {
                    ExportNodeParam["&amp;subnetmgr:peripheralInfo:Periperal" + i.ToString() + ":PeriperalClassName"] = "Transducer";
                }
                else
                {
                    ExportNodeParam["&amp;subnetmgr:peripheralInfo:Periperal" + i.ToString() + ":PeriperalClassName"] = "Custom";
                }

                // The I2C address is cast to byte. The SPICS key below is formatted from this same
                // stored address.
                gView.apPeriConfig[i].nI2Caddr = (byte)(nNode.nConnectedTo[i].Prop.I2CAddress);
                ExportNodeParam["&amp;subnetmgr:peripheralInfo:Periperal" + i.ToString() + ":I2CAddress"] = "@" + String.Format("0x{0:X2}", gView.apPeriConfig[i].nI2Caddr);

                // UseI2C is true only when the primary-interface value equals 1 and the interface
                // is I2C. UseSPI uses the same value with SPI, so at most one of the two keys is
                // "true", and both are "false" when the value is not 1.
                gView.apPeriConfig[i].bI2CInterfaceInUse = nNode.nConnectedTo[i].Prop.PrmInterfaceInUse == 1 && nNode.nConnectedTo[i].Prop.PeriDevInterface == ADI_A2B_PERI_DEVICE_INTERFACE.I2C ? (byte)1 : (byte)0;
                if (gView.apPeriConfig[i].bI2CInterfaceInUse == 1)
                {
                    ExportNodeParam["&amp;subnetmgr:peripheralInfo:Periperal" + i.ToString() + ":UseI2C"] = "true";
                }
                else
                {
                    ExportNodeParam["&amp;subnetmgr:peripheralInfo:Periperal" + i.ToString() + ":UseI2C"] = "false";
                }

                if (nNode.nConnectedTo[i].Prop.PrmInterfaceInUse == 1 && nNode.nConnectedTo[i].Prop.PeriDevInterface == ADI_A2B_PERI_DEVICE_INTERFACE.SPI)
                {
                    ExportNodeParam["&amp;subnetmgr:peripheralInfo:Periperal" + i.ToString() + ":UseSPI"] = "true";
                }
                else
                {
                    ExportNodeParam["&amp;subnetmgr:peripheralInfo:Periperal" + i.ToString() + ":UseSPI"] = "false";
                }

                // The chip-select key reuses nI2Caddr, so a device at address 0x48 also exports
                // SPICS "@0x48".
                ExportNodeParam["&amp;subnetmgr:peripheralInfo:Periperal" + i.ToString() + ":SPICS"] = "@" + String.Format("0x{0:X2}", gView.apPeriConfig[i].nI2Caddr);
                // The four channel counts are cast to byte and exported as hex, so 2 channels give
                // "@0x02".
                gView.apPeriConfig[i].nChRx0 = (byte)(nNode.nConnectedTo[i].nNumLocalRx0Chnls);
                ExportNodeParam["&amp;subnetmgr:peripheralInfo:Periperal" + i.ToString() + ":SPINumRx0Channels"] = "@" + String.Format("0x{0:X2}", gView.apPeriConfig[i].nChRx0);
                gView.apPeriConfig[i].nChRx1 = (byte)(nNode.nConnectedTo[i].nNumLocalRx1Chnls);
                ExportNodeParam["&amp;subnetmgr:peripheralInfo:Periperal" + i.ToString() + ":SPINumRx1Channels"] = "@" + String.Format("0x{0:X2}", gView.apPeriConfig[i].nChRx1);
                gView.apPeriConfig[i].nChTx0 = (byte)(nNode.nConnectedTo[i].nNumLocalTx0Chnls);
                ExportNodeParam["&amp;subnetmgr:peripheralInfo:Periperal" + i.ToString() + ":SPINumTx0Channels"] = "@" + String.Format("0x{0:X2}", gView.apPeriConfig[i].nChTx0);
                gView.apPeriConfig[i].nChTx1 = (byte)(nNode.nConnectedTo[i].nNumLocalTx1Chnls);
                ExportNodeParam["&amp;subnetmgr:peripheralInfo:Periperal" + i.ToString() + ":SPINumTx1Channels"] = "@" + String.Format("0x{0:X2}", gView.apPeriConfig[i].nChTx1);

                // Each pin-in-use value exports "true" only when it equals exactly 1. Rx0, Rx1,
                // Tx0 and Tx1 map to SPIUsePin0 to SPIUsePin3 in that order.
                gView.apPeriConfig[i].bUseRx0 = nNode.nConnectedTo[i].bRx0PinInUse;
                if (gView.apPeriConfig[i].bUseRx0 == 1)
                {
                    ExportNodeParam["&amp;subnetmgr:peripheralInfo:Periperal" + i.ToString() + ":SPIUsePin0"] = "true";
                }
                else
                {
                    ExportNodeParam["&amp;subnetmgr:peripheralInfo:Periperal" + i.ToString() + ":SPIUsePin0"] = "false";
                }

                gView.apPeriConfig[i].bUseRx1 = nNode.nConnectedTo[i].bRx1PinInUse;
                if (gView.apPeriConfig[i].bUseRx1 == 1)
                {
                    ExportNodeParam["&amp;subnetmgr:peripheralInfo:Periperal" + i.ToString() + ":SPIUsePin1"] = "true";
                }
                else
                {
                    ExportNodeParam["&amp;subnetmgr:peripheralInfo:Periperal" + i.ToString() + ":SPIUsePin1"] = "false";
                }

                gView.apPeriConfig[i].bUseTx0 = nNode.nConnectedTo[i].bTx0PinInUse;
                if (gView.apPeriConfig[i].bUseTx0 == 1)
                {
                    ExportNodeParam["&amp;subnetmgr:peripheralInfo:Periperal" + i.ToString() + ":SPIUsePin2"] = "true";
                }
                else
                {
                    ExportNodeParam["&amp;subnetmgr:peripheralInfo:Periperal" + i.ToString() + ":SPIUsePin2"] = "false";
                }

                gView.apPeriConfig[i].bUseTx1 = nNode.nConnectedTo[i].bTx1PinInUse;
                if (gView.apPeriConfig[i].bUseTx1 == 1)
                {
                    ExportNodeParam["&amp;subnetmgr:peripheralInfo:Periperal" + i.ToString() + ":SPIUsePin3"] = "true";
                }
                else
                {
                    ExportNodeParam["&amp;subnetmgr:peripheralInfo:Periperal" + i.ToString() + ":SPIUsePin3"] = "false";
                }
            }

            // SPI settings are exported only for nodes where IsDemeter() is true, while the
            // crossbar and PWM helpers below run for every node.
            if (nNode.IsDemeter())
            {
                //Standard SPI settings
                ExportImportUtility.PopulateSpiSettingsToNCD(nNode, ref gView.oSpiSettings, ref ExportNodeParam);
            }

            //Standard Tx Xbar settings
            ExportImportUtility.PopulateTxXbarSettingsToNCD(nNode, ref gView.anTxXbarSettings, ref ExportNodeParam);

            //Standard Rx Xbar settings
            ExportImportUtility.PopulateRxXbarSettingsToNCD(nNode, ref gView.anRxXbarSettings, ref ExportNodeParam);


            // The sense ADC (Vmtr) settings are likewise limited to IsDemeter() nodes.
            if (nNode.IsDemeter())
            {
                //Standard Sense ADC settings
                ExportImportUtility.PopulateVmtrSettingsToNCD(nNode, ref gView.oVmtrSettings, ref ExportNodeParam);
            }

            //Standard PWM settings
            ExportImportUtility.PopulatePwmSettingsToNCD(nNode, ref gView.oPwmSettings, ref ExportNodeParam);

            // The option prefix starts every GPIO and pin-mux key from here on and is also handed
            // to the pin-assignment helper. That helper fills gView.oPinAssignSettings, which
            // every GetPinFunc call below reads, so it has to run before the GPIO section.
            string strConfPrefix = ExportImportUtility.m_strOptionPrefix;

            //Standard Pin MUX settings
            ExportImportUtility.PopulateFuncAssignToNCD(nNode, ref gView.oPinAssignSettings, ref ExportNodeParam, strConfPrefix);

            // GPIO Settings
            int nDriveStrength = ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG, 0xC0, 6);
            // nDriveStrength is the PINCFG field read with mask 0xC0 and shift 6. For IsPlutus()
            // nodes it is used as the GPIO offset as it is; for other nodes it is lowered by one
            // when it is at least 1, so 0 and 1 both give 0. Example: a field of 2 gives offset 2
            // on a Plutus node and 1 otherwise.
            int nGpioOffset;
            if (nNode.IsPlutus())
            {
                nGpioOffset = nDriveStrength;
            }
            else
            {
                nGpioOffset = (nDriveStrength >= 1) ? (nDriveStrength - 1) : nDriveStrength;
            }
            // sGpioFunc is reused for each of the eight pins in turn, each time replaced by a new
            // GetPinFunc result.
            string sGpioFunc = string.Empty;


            //Pin GPIO0
            sGpioFunc = ExportImportUtility.GetPinFunc(gView.oPinAssignSettings, nGpioOffset, A2B_PIN_IO_MAPPING.GPIO0, nNode);
            // A pin is handled as a GPIO only when GetPinFunc returns exactly "SIG_GPIO". Then
            // GPIOOEN bit n makes it an output whose level comes from GPIODAT bit n. Otherwise
            // GPIOIEN bit n makes it an input, with interrupt enable from PINTEN and polarity from
            // PINTINV. With neither bit set, it is "None". Pins 1 to 7 repeat this on masks 0x02
            // to 0x80.
            if (sGpioFunc == "SIG_GPIO")
            {

                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0x01) == 0x00)
                {
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0x01) == 0x00)
                    {
                        // PinUsage codes are 0 for input, 1 for output and 2 for none or a
                        // non-GPIO function. byte.Parse of the unsigned literal's text just gives
                        // back that number, here 2.
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO0PinUsage = (byte.Parse((2u).ToString()));
                        ExportNodeParam[strConfPrefix + "PinMuxSettings:GPIO0PinUsage"] = "None";
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO0PinUsage = (byte.Parse((0u).ToString()));
                        ExportNodeParam[strConfPrefix + "PinMuxSettings:GPIO0PinUsage"] = "Input";
                        // Interrupt and polarity keys are written only for input pins, and only
                        // the OutGPIOnValue key is written for outputs, so each pin's key set
                        // depends on its mode.
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 0x01) == 0x00)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO0Interrupt = 0x00;
                            ExportNodeParam[strConfPrefix + "PinInterruptSettings:GPIO0Interrupt"] = "false";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO0Interrupt = 0x01;
                            ExportNodeParam[strConfPrefix + "PinInterruptSettings:GPIO0Interrupt"] = "true";
                        }
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 0x01) == 0x00)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO0IntPolarity = 0x00;
                            // A clear PINTINV bit exports "Positive" and a set bit "Negative",
                            // stored as 0 and 1.
                            ExportNodeParam[strConfPrefix + "PinInterruptSettings:GPIO0IntPolarity"] = "Positive";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO0IntPolarity = 0x01;
                            ExportNodeParam[strConfPrefix + "PinInterruptSettings:GPIO0IntPolarity"] = "Negative";
                        }
                    }
                }
                else
                {
                    // Output takes priority: a pin whose GPIOOEN bit is set is exported as an
                    // output even if its GPIOIEN bit is also set.
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO0PinUsage = (byte.Parse((1u).ToString()));
                    ExportNodeParam[strConfPrefix + "PinMuxSettings:GPIO0PinUsage"] = "Output";
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 0x01) == 0x00)
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO0Val = 0x00;
                        ExportNodeParam[strConfPrefix + "PinValue:OutGPIO0Value"] = "Low";
                    }
                    else
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO0Val = 0x01;
                        ExportNodeParam[strConfPrefix + "PinValue:OutGPIO0Value"] = "High";
                    }
                }
            }
            else
            {
                // When the pin has another function, usage 2 is stored and the key holds the
                // function string from GetPinFunc instead of "None".
                gView.sGPIOSettings.sPinMuxSettings.bGPIO0PinUsage = (byte.Parse((2u).ToString()));
                ExportNodeParam[strConfPrefix + "PinMuxSettings:GPIO0PinUsage"] = sGpioFunc;
            }
            //GPIO1
            sGpioFunc = ExportImportUtility.GetPinFunc(gView.oPinAssignSettings, nGpioOffset, A2B_PIN_IO_MAPPING.GPIO1, nNode);
            // GPIO1 repeats the pin 0 logic on bit 1 (mask 0x02) of GPIOOEN, GPIOIEN, PINTEN,
            // PINTINV and GPIODAT.
            if (sGpioFunc == "SIG_GPIO")
            {

                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0x02) == 0x00)
                {
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0x02) == 0x00)
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage = (byte.Parse((2u).ToString()));
                        ExportNodeParam[strConfPrefix + "PinMuxSettings:GPIO1PinUsage"] = "None";
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage = (byte.Parse((0u).ToString()));
                        ExportNodeParam[strConfPrefix + "PinMuxSettings:GPIO1PinUsage"] = "Input";
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 0x02) == 0x00)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO1Interrupt = 0x00;
                            ExportNodeParam[strConfPrefix + "PinInterruptSettings:GPIO1Interrupt"] = "false";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO1Interrupt = 0x01;
                            ExportNodeParam[strConfPrefix + "PinInterruptSettings:GPIO1Interrupt"] = "true";
                        }
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 0x02) == 0x00)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO1IntPolarity = 0x00;
                            ExportNodeParam[strConfPrefix + "PinInterruptSettings:GPIO1IntPolarity"] = "Positive";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO1IntPolarity = 0x01;
                            ExportNodeParam[strConfPrefix + "PinInterruptSettings:GPIO1IntPolarity"] = "Negative";
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage = (byte.Parse((1u).ToString()));
                    ExportNodeParam[strConfPrefix + "PinMuxSettings:GPIO1PinUsage"] = "Output";
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 0x02) == 0x00)
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO1Val = 0x00;
                        ExportNodeParam[strConfPrefix + "PinValue:OutGPIO1Value"] = "Low";
                    }
                    else
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO1Val = 0x01;
                        ExportNodeParam[strConfPrefix + "PinValue:OutGPIO1Value"] = "High";
                    }
                }
            }
            else
            {
                // For a non-GPIO function the literal 2 is stored, the same value the byte.Parse
                // form gives.
                gView.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage = (byte)2;
                ExportNodeParam[strConfPrefix + "PinMuxSettings:GPIO1PinUsage"] = sGpioFunc;
            }

            //GPIO2
            sGpioFunc = ExportImportUtility.GetPinFunc(gView.oPinAssignSettings, nGpioOffset, A2B_PIN_IO_MAPPING.GPIO2, nNode);
            // GPIO2 applies the same decoding to bit 2 (mask 0x04) of each pin register.
            if (sGpioFunc == "SIG_GPIO")
            {
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0x04) == 0x00)
                {
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0x04) == 0x00)
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage = (byte.Parse((2u).ToString()));
                        ExportNodeParam[strConfPrefix + "PinMuxSettings:GPIO2PinUsage"] = "None";
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage = (byte.Parse((0u).ToString()));
                        ExportNodeParam[strConfPrefix + "PinMuxSettings:GPIO2PinUsage"] = "Input";
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 0x04) == 0x00)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO2Interrupt = 0x00;
                            ExportNodeParam[strConfPrefix + "PinInterruptSettings:GPIO2Interrupt"] = "false";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO2Interrupt = 0x01;
                            ExportNodeParam[strConfPrefix + "PinInterruptSettings:GPIO2Interrupt"] = "true";
                        }
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 0x04) == 0x00)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO2IntPolarity = 0x00;
                            ExportNodeParam[strConfPrefix + "PinInterruptSettings:GPIO2IntPolarity"] = "Positive";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO2IntPolarity = 0x01;
                            ExportNodeParam[strConfPrefix + "PinInterruptSettings:GPIO2IntPolarity"] = "Negative";
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage = (byte.Parse((1u).ToString()));
                    ExportNodeParam[strConfPrefix + "PinMuxSettings:GPIO2PinUsage"] = "Output";
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 0x04) == 0x00)
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO2Val = 0x00;
                        ExportNodeParam[strConfPrefix + "PinValue:OutGPIO2Value"] = "Low";
                    }
                    else
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO2Val = 0x01;
                        ExportNodeParam[strConfPrefix + "PinValue:OutGPIO2Value"] = "High";
                    }
                }
            }
            else
            {
                gView.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage = (byte)2;
                ExportNodeParam[strConfPrefix + "PinMuxSettings:GPIO2PinUsage"] = sGpioFunc;
            }
            //GPIO3
            sGpioFunc = ExportImportUtility.GetPinFunc(gView.oPinAssignSettings, nGpioOffset, A2B_PIN_IO_MAPPING.GPIO3, nNode);
            // GPIO3 uses bit 3 (mask 0x08). For example, GPIOOEN = 0x08 with GPIODAT = 0x08
            // exports "Output" and "High".
            if (sGpioFunc == "SIG_GPIO")
            {
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0x08) == 0x00)
                {
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0x08) == 0x00)
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage = (byte.Parse((2u).ToString()));
                        ExportNodeParam[strConfPrefix + "PinMuxSettings:GPIO3PinUsage"] = "None";
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage = (byte.Parse((0u).ToString()));
                        ExportNodeParam[strConfPrefix + "PinMuxSettings:GPIO3PinUsage"] = "Input";
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 0x08) == 0x00)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO3Interrupt = 0x00;
                            ExportNodeParam[strConfPrefix + "PinInterruptSettings:GPIO3Interrupt"] = "false";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO3Interrupt = 0x01;
                            ExportNodeParam[strConfPrefix + "PinInterruptSettings:GPIO3Interrupt"] = "true";
                        }
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 0x08) == 0x00)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO3IntPolarity = 0x00;
                            ExportNodeParam[strConfPrefix + "PinInterruptSettings:GPIO3IntPolarity"] = "Positive";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO3IntPolarity = 0x01;
                            ExportNodeParam[strConfPrefix + "PinInterruptSettings:GPIO3IntPolarity"] = "Negative";
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage = (byte.Parse((1u).ToString()));
                    ExportNodeParam[strConfPrefix + "PinMuxSettings:GPIO3PinUsage"] = "Output";
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 0x08) == 0x00)
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO3Val = 0x00;
                        ExportNodeParam[strConfPrefix + "PinValue:OutGPIO3Value"] = "Low";
                    }
                    else
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO3Val = 0x01;
                        ExportNodeParam[strConfPrefix + "PinValue:OutGPIO3Value"] = "High";
                    }
                }
            }
            else
            {
                gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage = (byte)2;
                ExportNodeParam[strConfPrefix + "PinMuxSettings:GPIO3PinUsage"] = sGpioFunc;
            }
            //GPIO4
            sGpioFunc = ExportImportUtility.GetPinFunc(gView.oPinAssignSettings, nGpioOffset, A2B_PIN_IO_MAPPING.GPIO4, nNode);
            // GPIO4 uses bit 4 (mask 0x10) of each pin register.
            if (sGpioFunc == "SIG_GPIO")
            {
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0x10) == 0x00)
                {
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0x10) == 0x00)
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage = (byte.Parse((2u).ToString()));
                        ExportNodeParam[strConfPrefix + "PinMuxSettings:GPIO4PinUsage"] = "None";
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage = (byte.Parse((0u).ToString()));
                        ExportNodeParam[strConfPrefix + "PinMuxSettings:GPIO4PinUsage"] = "Input";
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 0x10) == 0x00)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO4Interrupt = 0x00;
                            ExportNodeParam[strConfPrefix + "PinInterruptSettings:GPIO4Interrupt"] = "false";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO4Interrupt = 0x01;
                            ExportNodeParam[strConfPrefix + "PinInterruptSettings:GPIO4Interrupt"] = "true";
                        }
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 0x10) == 0x00)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO4IntPolarity = 0x00;
                            ExportNodeParam[strConfPrefix + "PinInterruptSettings:GPIO4IntPolarity"] = "Positive";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO4IntPolarity = 0x01;
                            ExportNodeParam[strConfPrefix + "PinInterruptSettings:GPIO4IntPolarity"] = "Negative";
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage = (byte.Parse((1u).ToString()));
                    ExportNodeParam[strConfPrefix + "PinMuxSettings:GPIO4PinUsage"] = "Output";
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 0x10) == 0x00)
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO4Val = 0x00;
                        ExportNodeParam[strConfPrefix + "PinValue:OutGPIO4Value"] = "Low";
                    }
                    else
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO4Val = 0x01;
                        ExportNodeParam[strConfPrefix + "PinValue:OutGPIO4Value"] = "High";
                    }
                }
            }
            else
            {
                gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage = (byte)2;
                ExportNodeParam[strConfPrefix + "PinMuxSettings:GPIO4PinUsage"] = sGpioFunc;
            }
            //GPIO5
            sGpioFunc = ExportImportUtility.GetPinFunc(gView.oPinAssignSettings, nGpioOffset, A2B_PIN_IO_MAPPING.GPIO5, nNode);
            // GPIO5 uses bit 5 (mask 0x20). For example, GPIOIEN = 0x20 with GPIOOEN clear and
            // PINTEN = 0x20 exports "Input" with interrupt "true".
            if (sGpioFunc == "SIG_GPIO")
            {
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0x20) == 0x00)
                {
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0x20) == 0x00)
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage = (byte.Parse((2u).ToString()));
                        ExportNodeParam[strConfPrefix + "PinMuxSettings:GPIO5PinUsage"] = "None";
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage = (byte.Parse((0u).ToString()));
                        ExportNodeParam[strConfPrefix + "PinMuxSettings:GPIO5PinUsage"] = "Input";
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 0x20) == 0x00)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO5Interrupt = 0x00;
                            ExportNodeParam[strConfPrefix + "PinInterruptSettings:GPIO5Interrupt"] = "false";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO5Interrupt = 0x01;
                            ExportNodeParam[strConfPrefix + "PinInterruptSettings:GPIO5Interrupt"] = "true";
                        }
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 0x20) == 0x00)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO5IntPolarity = 0x00;
                            ExportNodeParam[strConfPrefix + "PinInterruptSettings:GPIO5IntPolarity"] = "Positive";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO5IntPolarity = 0x01;
                            ExportNodeParam[strConfPrefix + "PinInterruptSettings:GPIO5IntPolarity"] = "Negative";
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage = (byte.Parse((1u).ToString()));
                    ExportNodeParam[strConfPrefix + "PinMuxSettings:GPIO5PinUsage"] = "Output";
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 0x20) == 0x00)
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO5Val = 0x00;
                        ExportNodeParam[strConfPrefix + "PinValue:OutGPIO5Value"] = "Low";
                    }
                    else
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO5Val = 0x01;
                        ExportNodeParam[strConfPrefix + "PinValue:OutGPIO5Value"] = "High";
                    }
                }
            }
            else
            {
                gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage = (byte)2;
                ExportNodeParam[strConfPrefix + "PinMuxSettings:GPIO5PinUsage"] = sGpioFunc;
            }
            //GPIO6
            sGpioFunc = ExportImportUtility.GetPinFunc(gView.oPinAssignSettings, nGpioOffset, A2B_PIN_IO_MAPPING.GPIO6, nNode);
            // GPIO6 uses bit 6 (mask 0x40) of each pin register.
            if (sGpioFunc == "SIG_GPIO")
            {
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0x40) == 0x00)
                {
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0x40) == 0x00)
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage = (byte.Parse((2u).ToString()));
                        ExportNodeParam[strConfPrefix + "PinMuxSettings:GPIO6PinUsage"] = "None";
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage = (byte.Parse((0u).ToString()));
                        ExportNodeParam[strConfPrefix + "PinMuxSettings:GPIO6PinUsage"] = "Input";
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 0x40) == 0x00)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO6Interrupt = 0x00;
                            ExportNodeParam[strConfPrefix + "PinInterruptSettings:GPIO6Interrupt"] = "false";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO6Interrupt = 0x01;
                            ExportNodeParam[strConfPrefix + "PinInterruptSettings:GPIO6Interrupt"] = "true";
                        }
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 0x40) == 0x00)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO6IntPolarity = 0x00;
                            ExportNodeParam[strConfPrefix + "PinInterruptSettings:GPIO6IntPolarity"] = "Positive";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO6IntPolarity = 0x01;
                            ExportNodeParam[strConfPrefix + "PinInterruptSettings:GPIO6IntPolarity"] = "Negative";
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage = (byte.Parse((1u).ToString()));
                    ExportNodeParam[strConfPrefix + "PinMuxSettings:GPIO6PinUsage"] = "Output";
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 0x40) == 0x00)
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO6Val = 0x00;
                        ExportNodeParam[strConfPrefix + "PinValue:OutGPIO6Value"] = "Low";
                    }
                    else
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO6Val = 0x01;
                        ExportNodeParam[strConfPrefix + "PinValue:OutGPIO6Value"] = "High";
                    }
                }
            }
            else
            {
                gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage = (byte)2;
                ExportNodeParam[strConfPrefix + "PinMuxSettings:GPIO6PinUsage"] = sGpioFunc;
            }
            //GPIO7
            sGpioFunc = ExportImportUtility.GetPinFunc(gView.oPinAssignSettings, nGpioOffset, A2B_PIN_IO_MAPPING.GPIO7, nNode);

            // GPIO7 uses the top bit (mask 0x80) of each pin register and is the last pin handled.
            if (sGpioFunc == "SIG_GPIO")
            {
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0x80) == 0x00)
                {
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0x80) == 0x00)
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage = (byte.Parse((2u).ToString()));
                        ExportNodeParam[strConfPrefix + "PinMuxSettings:GPIO7PinUsage"] = "None";
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage = (byte.Parse((0u).ToString()));
                        ExportNodeParam[strConfPrefix + "PinMuxSettings:GPIO7PinUsage"] = "Input";
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 0x80) == 0x00)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO7Interrupt = 0x00;
                            ExportNodeParam[strConfPrefix + "PinInterruptSettings:GPIO7Interrupt"] = "false";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO7Interrupt = 0x01;
                            ExportNodeParam[strConfPrefix + "PinInterruptSettings:GPIO7Interrupt"] = "true";
                        }
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 0x80) == 0x00)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO7IntPolarity = 0x00;
                            ExportNodeParam[strConfPrefix + "PinInterruptSettings:GPIO7IntPolarity"] = "Positive";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO7IntPolarity = 0x01;
                            ExportNodeParam[strConfPrefix + "PinInterruptSettings:GPIO7IntPolarity"] = "Negative";
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage = (byte.Parse((1u).ToString()));
                    ExportNodeParam[strConfPrefix + "PinMuxSettings:GPIO7PinUsage"] = "Output";
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 0x80) == 0x00)
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO7Val = 0x00;
                        ExportNodeParam[strConfPrefix + "PinValue:OutGPIO7Value"] = "Low";
                    }
                    else
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO7Val = 0x01;
                        ExportNodeParam[strConfPrefix + "PinValue:OutGPIO7Value"] = "High";
                    }
                }
            }
            else
            {
                gView.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage = (byte)2;
                ExportNodeParam[strConfPrefix + "PinMuxSettings:GPIO7PinUsage"] = sGpioFunc;
            }

            // PinIO Drive Settings
            if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG & 0x01) == 0x00)
            {
                // PINCFG bit 0 chooses "High" or "Low" pin drive strength. It is separate from the
                // bits read with mask 0xC0 for the GPIO offset earlier.
                gView.sGPIOSettings.bHighDriveStrength = 0x00;
                ExportNodeParam[strConfPrefix + "PinMuxSettings:PinDriveStrength"] = "Low";
            }
            else
            {
                gView.sGPIOSettings.bHighDriveStrength = 0x01;
                ExportNodeParam[strConfPrefix + "PinMuxSettings:PinDriveStrength"] = "High";
            }

            // PINCFG bit 4 inverts the IRQ pin and is stored as 0 or 1.
            if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG & 0x10) == 0x00)
            {
                gView.sGPIOSettings.bIRQInv = 0x00;
                ExportNodeParam[strConfPrefix + "PinMuxSettings:PinIrqInvert"] = "false";
            }
            else
            {
                gView.sGPIOSettings.bIRQInv = 0x01;
                ExportNodeParam[strConfPrefix + "PinMuxSettings:PinIrqInvert"] = "true";
            }

            // PINCFG bit 5 set exports "Tristate" for the IRQ pin, and a clear bit exports "Keep".
            // This is the last setting the method writes.
            if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG & 0x20) == 0x00)
            {
                gView.sGPIOSettings.bIRQTriState = 0x00;
                ExportNodeParam[strConfPrefix + "PinMuxSettings:PinIrqTriState"] = "Keep";
            }
            else
            {
                gView.sGPIOSettings.bIRQTriState = 0x01;
                ExportNodeParam[strConfPrefix + "PinMuxSettings:PinIrqTriState"] = "Tristate";
            }
        }
    }
}
