/*
 * Turns one main node's stored register values and policy settings into two matching outputs: the
 * typed fields of an ADI_A2B_MAINNODE_NCD structure, and a string dictionary of export parameters
 * keyed by ExportConstants names. GetMainNodeNCD handles each area in a fixed order: identity and
 * authentication, custom node ID, I2S, control, PDM, interrupt masks, GPIOD, rate control, clock
 * outputs and raw register copies. It then hands several sections to ExportImportUtility helpers
 * and finishes with per-pin GPIO decoding. Each step masks and shifts register bits, stores the
 * number in gView and stores a text form in ExportNodeParam. The pin-function helper must run
 * before the pin loop, because GetPinFunc reads back what that helper wrote into gView.
 */
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.Utility;
using System;
using System.Collections.Generic;
using System.Text;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class MainNode_243x_Imex
    {
        /// <summary>
        /// Fills gView and ExportNodeParam from nNode and returns nothing. Both outputs are passed
        /// by ref and updated in place. Several fields and keys are written only on some branches,
        /// so values the caller placed there beforehand can survive the call. The dictionary
        /// indexer adds a missing key or replaces an existing one, so reusing one dictionary keeps
        /// the latest value for every key written. a2bInterface is used only when it is forwarded
        /// to PopulateFuncAssignToNCD, and it defaults to "I2C".
        /// </summary>
        public static void GetMainNodeNCD(ref ADI_A2B_MAINNODE_NCD gView, ADI_A2B_NODE nNode, ref Dictionary<string, string> ExportNodeParam, string a2bInterface = "I2C")
        {
            // The plain node-name key always gets the fixed UCHAR_MAINNODE constant, whatever the
            // node holds; the node's own name is exported later under XML_NODE_NAME_NUM.
            ExportNodeParam[ExportConstants.XML_NODE_NAME] = A2bConstants.UCHAR_MAINNODE;

            gView.nNodeID = nNode.nID;
            // Hex-style entries throughout follow this pattern: the UCHAR_0X prefix followed by
            // the number formatted with UCHAR_FORMAT_8_16_INT, so every such entry carries the
            // same prefix and format.
            ExportNodeParam[ExportConstants.XML_NODE_ID] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, nNode.nID);

            // The source node ID is copied as is and exported in the same prefixed format as the
            // node ID.
            gView.nSrcNodeID = nNode.nA2BSrcNodeID;
            ExportNodeParam[ExportConstants.XMM_SRC_NODE_ID] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, nNode.nA2BSrcNodeID);

            gView.ePartNum = nNode.Policy.ePartNum;
            // ePartNum is exported with ToString. For an enum this gives the member name, or the
            // plain number if the value matches no named member.
            ExportNodeParam[ExportConstants.XML_NODE_PARTNUMBER] = gView.ePartNum.ToString();

            // The policy name is used only when the caller has not already put a name in gView, so
            // a preset name takes precedence. The name must be non-null by the export line below,
            // because ToString is called on it.
            if (gView.NodeName == null)
            {
                gView.NodeName = nNode.Policy.NodeName;
            }
            ExportNodeParam[ExportConstants.XML_NODE_NAME_NUM] = gView.NodeName.ToString();

            // The policy boolean is stored as ushort 1 or 0, and the export text is derived from
            // that stored number, so the struct field and the dictionary entry always agree.
            gView.bLocalPowered = nNode.Policy.bLocalPowered ? (ushort)1 : (ushort)0;
            ExportNodeParam[ExportConstants.XML_NODE_LOCALPOWERED] = gView.bLocalPowered > 0 ? A2bConstants.UCHAR_TRUE : A2bConstants.UCHAR_FALSE;

            // The cast to ushort keeps only the low 16 bits of the policy value.
            gView.nHighPwrSwitchCfg = (ushort)nNode.Policy.nHighPwrSwitchCfg;
            ExportNodeParam[ExportConstants.XML_DEV_HIGH_CFG] = gView.nHighPwrSwitchCfg.ToString();

            // The struct keeps only the low byte through the byte cast, while the export formats
            // the full register value. For a register holding 0x1AD the struct gets 0xAD but the
            // text shows the whole value. Product ID and capability below follow the same pattern.
            gView.sAuthSettings.nVendorID = (byte)nNode.oProperties.nIDRegister.nREG_A2B_VENDOR;
            ExportNodeParam[ExportConstants.XML_NODE_VENDORID] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, nNode.oProperties.nIDRegister.nREG_A2B_VENDOR);

            // If the policy version string equals the UCHAR_DC marker, the register is ignored.
            // The struct gets 255 and the export holds the marker text instead of a number.
            if (nNode.Policy.sVersionNum == A2bConstants.UCHAR_DC)
            {
                gView.sAuthSettings.nVersionID = 255;
                ExportNodeParam[ExportConstants.XML_NODE_VERSIONID] = A2bConstants.UCHAR_DC;
            }
            else
            {
                // Otherwise the struct keeps the low 8 bits of the version register, and the
                // export formats the unmasked register.
                gView.sAuthSettings.nVersionID = (byte)(nNode.oProperties.nIDRegister.nREG_A2B_VERSION & 0xFF);
                ExportNodeParam[ExportConstants.XML_NODE_VERSIONID] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, nNode.oProperties.nIDRegister.nREG_A2B_VERSION);
            }

            gView.sAuthSettings.nProductID = (byte)nNode.oProperties.nIDRegister.nREG_A2B_PRODUCT;
            ExportNodeParam[ExportConstants.XML_NODE_PRODUCTID] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, nNode.oProperties.nIDRegister.nREG_A2B_PRODUCT);

            gView.sAuthSettings.nCapability = (byte)nNode.oProperties.nIDRegister.nREG_A2B_CAPABILITY;
            ExportNodeParam[ExportConstants.XML_NODE_CAPABILITY] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, nNode.oProperties.nIDRegister.nREG_A2B_CAPABILITY);

            // The export is inverted relative to the flag. When bIgnoreAuth is true, 0 is passed
            // to function_EnableDisable; when it is false, 1 is passed. The entry therefore states
            // whether authentication is applied, not whether it is ignored.
            gView.sAuthSettings.bIgnoreAuth = nNode.Policy.bIgnoreNodeAuthentication;
            ExportNodeParam[ExportConstants.XML_NODE_IGNAUTH] = A2bExportManager.function_EnableDisable(Convert.ToByte(!gView.sAuthSettings.bIgnoreAuth));

            // One ASCIIEncoding instance decodes both node-ID byte arrays below.
            // ASCIIEncoding.GetString replaces any byte above 0x7F with '?' and throws on a null
            // array, so NodeId must be non-null when a memory or mailbox source is enabled.
            ASCIIEncoding asciiEncoding = new ASCIIEncoding();

            // Custom node ID handling. When the feature is disabled, every struct field and every
            // dictionary key gets a fixed default, so the export is complete. When it is enabled,
            // each of the three sources (memory, GPIO, mailbox) fills only its own fields, and
            // fields of unselected sources keep whatever gView and the dictionary already held.
            if (!nNode.Policy.oCustomNodeID.bEnableNodeId)
            {
                // In this branch bEnableNodeId is false, so Convert.ToByte always yields 0 here
                // and the enable entry reflects that.
                gView.sCustomNodeAuthSettings.bCustomNodeIdAuth = Convert.ToByte(nNode.Policy.oCustomNodeID.bEnableNodeId);
                ExportNodeParam[ExportConstants.XML_NODE_AUTH_ENABLE] = A2bExportManager.function_EnableDisable(gView.sCustomNodeAuthSettings.bCustomNodeIdAuth);

                // Defaults: the read flags become zero with UCHAR_DISABLE text, and the numeric
                // settings become zero with UCHAR_ZERO_DECIMAL text. Note that the defaults are
                // written in decimal text, while the enabled branch below uses the UCHAR_0X
                // hex-style format.
                gView.sCustomNodeAuthSettings.bReadFrmMemory = A2bConstants.ZERO;
                ExportNodeParam[ExportConstants.XML_NODE_AUTH_READMEM] = A2bConstants.UCHAR_DISABLE;

                gView.sCustomNodeAuthSettings.nDeviceAddr = A2bConstants.ZERO;
                ExportNodeParam[ExportConstants.XML_NODE_AUTH_MEMADDR] = A2bConstants.UCHAR_ZERO_DECIMAL;

                // A zero-filled one-byte array is stored instead of null, so code that later reads
                // nNodeId gets an array. The export writes zero text directly rather than decoding
                // that array.
                gView.sCustomNodeAuthSettings.nNodeId = new byte[1];
                ExportNodeParam[ExportConstants.XML_NODE_AUTH_NODEID] = A2bConstants.UCHAR_ZERO_DECIMAL;

                gView.sCustomNodeAuthSettings.nNodeIdLength = A2bConstants.ZERO;
                // The length key constant is spelled XML_NDOE_AUTH_NODELEN. The enabled branch
                // uses the same spelling, so both branches write the same key.
                ExportNodeParam[ExportConstants.XML_NDOE_AUTH_NODELEN] = A2bConstants.UCHAR_ZERO_DECIMAL;

                gView.sCustomNodeAuthSettings.nReadMemAddrWidth = A2bConstants.ZERO;
                ExportNodeParam[ExportConstants.XML_NODE_AUTH_ADDRWIDTH] = A2bConstants.UCHAR_ZERO_DECIMAL;

                gView.sCustomNodeAuthSettings.nReadMemAddr = A2bConstants.ZERO;
                ExportNodeParam[ExportConstants.XML_NODE_AUTH_ADDR] = A2bConstants.UCHAR_ZERO_DECIMAL;

                gView.sCustomNodeAuthSettings.bReadGpioPins = A2bConstants.ZERO;
                ExportNodeParam[ExportConstants.XML_NODE_AUTH_READGPIO] = A2bConstants.UCHAR_DISABLE;

                // Eight wanted-value keys are built by joining XML_NODE_AUTH_GPIO, the index digit
                // and the literal "WantedVal]". For example, index 3 gives the constant followed
                // by "3WantedVal]". The GPIO branch below builds the same eight keys, so both
                // branches cover the same entries.
                for (int inx = 0; inx < 8; inx++)
                {
                    ExportNodeParam[ExportConstants.XML_NODE_AUTH_GPIO + inx.ToString() + "WantedVal]"] = A2bConstants.UCHAR_ZERO_DECIMAL;
                }

                gView.sCustomNodeAuthSettings.bReadFrmCommFw = A2bConstants.ZERO;
                ExportNodeParam[ExportConstants.XML_NODE_AUTH_READCOMM] = A2bConstants.UCHAR_DISABLE;

                // With custom node ID disabled, the timeout defaults to the HUNDRED constant with
                // matching UCHAR_100_DECIMAL text, and the retry count defaults to zero.
                gView.sCustomNodeAuthSettings.nMaxTimeOut = A2bConstants.HUNDRED;
                ExportNodeParam[ExportConstants.XML_NODE_AUTH_TIMEOUT] = A2bConstants.UCHAR_100_DECIMAL;

                gView.sCustomNodeAuthSettings.nRetryCnt = A2bConstants.ZERO;
                ExportNodeParam[ExportConstants.XML_NODE_AUTH_RETRYCNT] = A2bConstants.UCHAR_ZERO_DECIMAL;
            }
            else
            {
                // Memory source: copies the device address, the node ID bytes and their length,
                // the address width and the memory address. The enable flag and the enable entry
                // are written inside each source block. If bEnableNodeId is true but no source
                // flag is set, neither is written by this call.
                if (nNode.Policy.oCustomNodeID.bReadFromMem)
                {
                    gView.sCustomNodeAuthSettings.bCustomNodeIdAuth = Convert.ToByte(nNode.Policy.oCustomNodeID.bEnableNodeId);
                    ExportNodeParam[ExportConstants.XML_NODE_AUTH_ENABLE] = A2bExportManager.function_EnableDisable(gView.sCustomNodeAuthSettings.bCustomNodeIdAuth);

                    gView.sCustomNodeAuthSettings.bReadFrmMemory = Convert.ToByte(nNode.Policy.oCustomNodeID.bReadFromMem);
                    ExportNodeParam[ExportConstants.XML_NODE_AUTH_READMEM] = A2bConstants.UCHAR_ENABLE;

                    gView.sCustomNodeAuthSettings.nDeviceAddr = nNode.Policy.oCustomNodeID.nMemDevAddr;
                    ExportNodeParam[ExportConstants.XML_NODE_AUTH_MEMADDR] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, gView.sCustomNodeAuthSettings.nDeviceAddr);

                    // Assigning the array shares the same array object with the policy, because
                    // arrays are reference types. Changing an element through either one is
                    // visible through both.
                    gView.sCustomNodeAuthSettings.nNodeId = nNode.Policy.oCustomNodeID.NodeId;
                    // The export holds the ASCII decoding of the whole array. The length entry
                    // comes separately from nNodeIdLen and is not derived from the array's length.
                    ExportNodeParam[ExportConstants.XML_NODE_AUTH_NODEID] = asciiEncoding.GetString(gView.sCustomNodeAuthSettings.nNodeId);

                    gView.sCustomNodeAuthSettings.nNodeIdLength = nNode.Policy.oCustomNodeID.nNodeIdLen;
                    ExportNodeParam[ExportConstants.XML_NDOE_AUTH_NODELEN] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, gView.sCustomNodeAuthSettings.nNodeIdLength);

                    gView.sCustomNodeAuthSettings.nReadMemAddrWidth = nNode.Policy.oCustomNodeID.nMemDevAddrWidth;
                    ExportNodeParam[ExportConstants.XML_NODE_AUTH_ADDRWIDTH] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, gView.sCustomNodeAuthSettings.nReadMemAddrWidth);

                    gView.sCustomNodeAuthSettings.nReadMemAddr = nNode.Policy.oCustomNodeID.nMemAddr;
                    ExportNodeParam[ExportConstants.XML_NODE_AUTH_ADDR] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, gView.sCustomNodeAuthSettings.nReadMemAddr);
                }

                // GPIO source: sets the enable flag, the read flag and eight wanted levels.
                // aGpioVal must hold at least eight entries, and each one is turned into text by
                // function_HighLow.
                if (nNode.Policy.oCustomNodeID.bReadFromGpio)
                {
                    gView.sCustomNodeAuthSettings.bCustomNodeIdAuth = Convert.ToByte(nNode.Policy.oCustomNodeID.bEnableNodeId);
                    ExportNodeParam[ExportConstants.XML_NODE_AUTH_ENABLE] = A2bExportManager.function_EnableDisable(gView.sCustomNodeAuthSettings.bCustomNodeIdAuth);

                    gView.sCustomNodeAuthSettings.bReadGpioPins = Convert.ToByte(nNode.Policy.oCustomNodeID.bReadFromGpio);
                    ExportNodeParam[ExportConstants.XML_NODE_AUTH_READGPIO] = A2bConstants.UCHAR_ENABLE;

                    for (int inx = 0; inx < 8; inx++)
                    {
                        ExportNodeParam[ExportConstants.XML_NODE_AUTH_GPIO + inx.ToString() + "WantedVal]"] = A2bExportManager.function_HighLow(nNode.Policy.oCustomNodeID.aGpioVal[inx]);
                    }
                }

                // Mailbox source: sets the timeout, node ID and length. When memory and mailbox
                // are both enabled, this block runs second and overwrites nNodeId, nNodeIdLength
                // and their entries, so the mailbox values win.
                if (nNode.Policy.oCustomNodeID.bReadFromMailbox)
                {
                    gView.sCustomNodeAuthSettings.bCustomNodeIdAuth = Convert.ToByte(nNode.Policy.oCustomNodeID.bEnableNodeId);
                    ExportNodeParam[ExportConstants.XML_NODE_AUTH_ENABLE] = A2bExportManager.function_EnableDisable(gView.sCustomNodeAuthSettings.bCustomNodeIdAuth);

                    gView.sCustomNodeAuthSettings.bReadFrmCommFw = Convert.ToByte(nNode.Policy.oCustomNodeID.bReadFromMailbox);
                    ExportNodeParam[ExportConstants.XML_NODE_AUTH_READCOMM] = A2bConstants.UCHAR_ENABLE;

                    gView.sCustomNodeAuthSettings.nMaxTimeOut = nNode.Policy.oCustomNodeID.nMaxTimeOut;
                    ExportNodeParam[ExportConstants.XML_NODE_AUTH_TIMEOUT] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, gView.sCustomNodeAuthSettings.nMaxTimeOut);

                    gView.sCustomNodeAuthSettings.nNodeId = nNode.Policy.oCustomNodeID.NodeId;
                    ExportNodeParam[ExportConstants.XML_NODE_AUTH_NODEID] = asciiEncoding.GetString(gView.sCustomNodeAuthSettings.nNodeId);

                    gView.sCustomNodeAuthSettings.nNodeIdLength = nNode.Policy.oCustomNodeID.nNodeIdLen;
                    ExportNodeParam[ExportConstants.XML_NDOE_AUTH_NODELEN] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, gView.sCustomNodeAuthSettings.nNodeIdLength);
                }

                // The retry count sits outside the three source checks. It is therefore written
                // for every enabled configuration, including one where no source flag is set.
                gView.sCustomNodeAuthSettings.nRetryCnt = nNode.Policy.oCustomNodeID.nRetryCnt;
                ExportNodeParam[ExportConstants.XML_NODE_AUTH_RETRYCNT] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, gView.sCustomNodeAuthSettings.nRetryCnt);
            }

            // TDM mode is the low three bits of I2SGCFG, giving 0 to 7. Values 0 to 6 each select
            // a named constant and 7 falls to UCHAR_HDMODE. The mapping does not follow the
            // numbers in the constant names (4 gives TDM24, 5 gives TDM16, 6 gives TDM12), so keep
            // each pairing exactly as written. Example: I2SGCFG 0x93 gives 0x93 & 0x7 = 3, which
            // selects UCHAR_TDM8MODE.
            gView.sI2SSettings.nTDMMode = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0x7);
            if (gView.sI2SSettings.nTDMMode == 0)
            {
                ExportNodeParam[ExportConstants.XML_NODE_TDMMODE] = A2bConstants.UCHAR_TDMMODE;
            }
            else if (gView.sI2SSettings.nTDMMode == 1)
            {
                ExportNodeParam[ExportConstants.XML_NODE_TDMMODE] = A2bConstants.UCHAR_TDM2MODE;
            }
            else if (gView.sI2SSettings.nTDMMode == 2)
            {
                ExportNodeParam[ExportConstants.XML_NODE_TDMMODE] = A2bConstants.UCHAR_TDM4MODE;
            }
            else if (gView.sI2SSettings.nTDMMode == 3)
            {
                ExportNodeParam[ExportConstants.XML_NODE_TDMMODE] = A2bConstants.UCHAR_TDM8MODE;
            }
            else if (gView.sI2SSettings.nTDMMode == 4)
            {
                ExportNodeParam[ExportConstants.XML_NODE_TDMMODE] = A2bConstants.UCHAR_TDM24MODE;
            }
            else if (gView.sI2SSettings.nTDMMode == 5)
            {
                ExportNodeParam[ExportConstants.XML_NODE_TDMMODE] = A2bConstants.UCHAR_TDM16MODE;
            }
            else if (gView.sI2SSettings.nTDMMode == 6)
            {
                ExportNodeParam[ExportConstants.XML_NODE_TDMMODE] = A2bConstants.UCHAR_TDM12MODE;
            }
            else
            {
                ExportNodeParam[ExportConstants.XML_NODE_TDMMODE] = A2bConstants.UCHAR_HDMODE;
            }

            // The channel-size bit is kept unshifted, so nTDMChSize holds 0 or 0x10, not 0 or 1.
            // That is why the test compares against 0x10. Bit set exports 16-bit, bit clear
            // exports 24-bit.
            gView.sI2SSettings.nTDMChSize = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0x10);
            if (gView.sI2SSettings.nTDMChSize == 0x10)
            {
                ExportNodeParam[ExportConstants.XML_NODE_CHANNELSIZE] = A2bConstants.UCHAR_16BIT;
            }
            else
            {
                ExportNodeParam[ExportConstants.XML_NODE_CHANNELSIZE] = A2bConstants.UCHAR_24BIT;
            }

            // Bit 5 of I2SGCFG selects the sync mode. The struct again keeps the unshifted bit, 0
            // or 0x20 (decimal 32). Clear exports UCHAR_LEFT, set exports UCHAR_TDM.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0x20) == 0)
            {
                gView.sI2SSettings.nSyncMode = 0;
                ExportNodeParam[ExportConstants.XML_NODE_SYNCMODE] = A2bConstants.UCHAR_LEFT;
            }
            else
            {
                gView.sI2SSettings.nSyncMode = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0x20);
                ExportNodeParam[ExportConstants.XML_NODE_SYNCMODE] = A2bConstants.UCHAR_TDM;
            }

            // Bit 7 of I2SGCFG gives the sync polarity. Unlike the two fields above, it is stored
            // as 0 or 1, with NEGEDGE text for clear and POSEDGE text for set.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0x80) == 0)
            {
                gView.sI2SSettings.nSyncPolarity = 0;
                ExportNodeParam[ExportConstants.XML_NODE_SYNCPOLARITY] = A2bConstants.UCHAR_NEGEDGE;
            }
            else
            {
                gView.sI2SSettings.nSyncPolarity = 1;
                ExportNodeParam[ExportConstants.XML_NODE_SYNCPOLARITY] = A2bConstants.UCHAR_POSEDGE;
            }

            // Bit 6 of I2SGCFG gives early sync, stored as 0 or 1 with matching false or true
            // text.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0x40) == 0)
            {
                gView.sI2SSettings.bEarlySync = 0;
                ExportNodeParam[ExportConstants.XML_NODE_EARLYSYNC] = A2bConstants.UCHAR_FALSE;
            }
            else
            {
                gView.sI2SSettings.bEarlySync = 1;
                ExportNodeParam[ExportConstants.XML_NODE_EARLYSYNC] = A2bConstants.UCHAR_TRUE;
            }

            // Bits 3 and 7 of I2SCFG, not I2SGCFG, give the bit-clock transmit and receive edges.
            // Both are stored as 0 or 1, with clear meaning NEGEDGE.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0x08) == 0)
            {
                gView.sI2SSettings.nBclkTxPolarity = 0;
                ExportNodeParam[ExportConstants.XML_NODE_BCLKTXEDGE] = A2bConstants.UCHAR_NEGEDGE;
            }
            else
            {
                gView.sI2SSettings.nBclkTxPolarity = 1;
                ExportNodeParam[ExportConstants.XML_NODE_BCLKTXEDGE] = A2bConstants.UCHAR_POSEDGE;
            }

            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0x80) == 0)
            {
                gView.sI2SSettings.nBclkRxPolarity = 0;
                ExportNodeParam[ExportConstants.XML_NODE_BCLKRXEDGE] = A2bConstants.UCHAR_NEGEDGE;
            }
            else
            {
                gView.sI2SSettings.nBclkRxPolarity = 1;
                ExportNodeParam[ExportConstants.XML_NODE_BCLKRXEDGE] = A2bConstants.UCHAR_POSEDGE;
            }

            // TX interleave is true only when GetRegfield, given I2SCFG with mask 0x07 and shift
            // 0, returns exactly 0x07. Any other result, including partial patterns, exports
            // false.
            if (ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG, 0x07, 0) == 0x07)
            {
                gView.sI2SSettings.bTXInterleave = 1;
                ExportNodeParam[ExportConstants.XML_NODE_TXINTERLEAVE] = A2bConstants.UCHAR_TRUE;
            }
            else
            {
                gView.sI2SSettings.bTXInterleave = 0;
                ExportNodeParam[ExportConstants.XML_NODE_TXINTERLEAVE] = A2bConstants.UCHAR_FALSE;
            }

            // The receive counterpart passes mask 0x70 and shift 4 to GetRegfield and uses the
            // same all-or-nothing comparison against 0x07.
            if (ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG, 0x70, 4U) == 0x07)
            {
                gView.sI2SSettings.bRXInterleave = 1;
                ExportNodeParam[ExportConstants.XML_NODE_RXINTERLEAVE] = A2bConstants.UCHAR_TRUE;
            }
            else
            {
                gView.sI2SSettings.bRXInterleave = 0;
                ExportNodeParam[ExportConstants.XML_NODE_RXINTERLEAVE] = A2bConstants.UCHAR_FALSE;
            }

            // The offsets keep only the low six bits, giving 0 to 63. In I2STXOFFSET the top two
            // bits are the tristate flags decoded below, and the mask keeps them out of the
            // offset. Example: 0xC5 gives offset 0x05, with both tristate flags set to 1.
            gView.sI2SSettings.nTxOffset = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET & 0x3F);
            ExportNodeParam[ExportConstants.XML_NODE_TXOFFSET] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, gView.sI2SSettings.nTxOffset);

            // The receive offset uses the same six-bit mask. The upper bits of I2SRXOFFSET are not
            // decoded anywhere in this method.
            gView.sI2SSettings.nRxOffset = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRXOFFSET & 0x3F);
            ExportNodeParam[ExportConstants.XML_NODE_RXOFFSET] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, gView.sI2SSettings.nRxOffset);

            // Bit 7 of I2STXOFFSET gives tristate-before-transmit and bit 6 gives
            // tristate-after-transmit, each stored as 0 or 1.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET & 0x80) == 0)
            {
                gView.sI2SSettings.bTriStateBeforeTx = 0;
                ExportNodeParam[ExportConstants.XML_NODE_TRISTATEBXTX] = A2bConstants.UCHAR_FALSE;
            }
            else
            {
                gView.sI2SSettings.bTriStateBeforeTx = 1;
                ExportNodeParam[ExportConstants.XML_NODE_TRISTATEBXTX] = A2bConstants.UCHAR_TRUE;
            }

            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET & 0x40) == 0)
            {
                gView.sI2SSettings.bTriStateAfterTx = 0;
                ExportNodeParam[ExportConstants.XML_NODE_TRISTATEAXTX] = A2bConstants.UCHAR_FALSE;
            }
            else
            {
                gView.sI2SSettings.bTriStateAfterTx = 1;
                ExportNodeParam[ExportConstants.XML_NODE_TRISTATEAXTX] = A2bConstants.UCHAR_TRUE;
            }

            // This bit is read inverted: bit 3 of I2SGCFG clear gives bSync 1 and true text, and
            // set gives 0 and false. Keep the inversion when editing alongside the neighbouring
            // non-inverted checks.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0x08) == 0)
            {
                gView.sI2SSettings.bSync = 1;
                ExportNodeParam[ExportConstants.XML_NODE_EN_SYNC] = A2bConstants.UCHAR_TRUE;
            }
            else
            {
                gView.sI2SSettings.bSync = 0;
                ExportNodeParam[ExportConstants.XML_NODE_EN_SYNC] = A2bConstants.UCHAR_FALSE;
            }

            // The struct keeps the low byte of RESPCYCS, but the export formats the full register.
            // The slot-format entry below instead formats the stored byte, so the two entries
            // differ in which value they print.
            gView.sConfigCtrlSettings.nRespCycle = (byte)nNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS;
            ExportNodeParam[ExportConstants.XML_NODE_RSPCYCLE] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, nNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS);

            gView.sConfigCtrlSettings.nSlotFmt = (byte)nNode.oProperties.nCTLRegister.nREG_A2B_SLOTFMT;
            ExportNodeParam[ExportConstants.XML_NODE_SLOTFMT] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, gView.sConfigCtrlSettings.nSlotFmt);

            // Bit 2 of PLLCTL is shifted down to 0 or 1 for the time-base flag, and 0 exports
            // disabled.
            gView.sConfigCtrlSettings.nPLLTimeBase = (byte)((nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL & 0x4) >> 2);
            if (gView.sConfigCtrlSettings.nPLLTimeBase == 0)
            {
                ExportNodeParam[ExportConstants.XML_NODE_PLLTIMBASE] = A2bConstants.UCHAR_DISABLE;
            }
            else
            {
                ExportNodeParam[ExportConstants.XML_NODE_PLLTIMBASE] = A2bConstants.UCHAR_ENABLE;
            }

            // The low two bits of PLLCTL choose the bit-clock rate. 0 and 1 have their own
            // constants, while 2 and 3 both export the 98.304 MHz constant. The struct keeps the
            // raw 0 to 3, so 2 and 3 stay distinct there.
            gView.sConfigCtrlSettings.nBCLKRate = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL & 0x03);
            if (gView.sConfigCtrlSettings.nBCLKRate == 0)
            {
                ExportNodeParam[ExportConstants.NODE_A2B_BCLKRATE] = A2bConstants.UCHAR_24_576MHZ;
            }
            else if (gView.sConfigCtrlSettings.nBCLKRate == 1)
            {
                ExportNodeParam[ExportConstants.NODE_A2B_BCLKRATE] = A2bConstants.UCHAR_49_152MHZ;
            }
            else
            {
                ExportNodeParam[ExportConstants.NODE_A2B_BCLKRATE] = A2bConstants.UCHAR_98_304MHZ;
            }

            // The pass-up and pass-down slot counts are cast to byte, and both exports format the
            // stored byte, so the struct and the text match.
            gView.sConfigCtrlSettings.nPassUpSlots = (byte)nNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS;
            ExportNodeParam[ExportConstants.NODE_A2B_PASSUPSLOT] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, gView.sConfigCtrlSettings.nPassUpSlots);

            gView.sConfigCtrlSettings.nPassDwnSlots = (byte)nNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS;
            ExportNodeParam[ExportConstants.NODE_A2B_PASSDOWNSLOT] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, gView.sConfigCtrlSettings.nPassDwnSlots);

            // Bit 1 of I2CCFG gives I2C early acknowledge. Bit 7, checked further down, gives the
            // disable-I2C flag. Both are stored as 0 or 1.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG & 0x02) != 0)
            {
                gView.sConfigCtrlSettings.bI2CEarlyAck = 1;
                ExportNodeParam[ExportConstants.NODE_A2B_I2CEARLY] = A2bConstants.UCHAR_TRUE;
            }
            else
            {
                gView.sConfigCtrlSettings.bI2CEarlyAck = 0;
                ExportNodeParam[ExportConstants.NODE_A2B_I2CEARLY] = A2bConstants.UCHAR_FALSE;
            }

            // DATCTL is stored as a byte and exported from that byte in hex-style format.
            gView.sConfigCtrlSettings.nDatctrl = (byte)nNode.oProperties.nCTLRegister.nREG_A2B_DATCTL;
            ExportNodeParam[ExportConstants.NODE_A2B_DATACTRL] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, gView.sConfigCtrlSettings.nDatctrl);

            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG & 0x80) != 0)
            {
                gView.sConfigCtrlSettings.bDisableI2c = 1;
                ExportNodeParam[ExportConstants.NODE_A2B_DISABLEI2C] = A2bConstants.UCHAR_TRUE;
            }
            else
            {
                gView.sConfigCtrlSettings.bDisableI2c = 0;
                ExportNodeParam[ExportConstants.NODE_A2B_DISABLEI2C] = A2bConstants.UCHAR_FALSE;
            }

            // Bit 1 of PDMCTL sets the PDM0 slot count and bit 3 sets PDM1. Both are kept
            // unshifted, so the struct holds 0 or 2 and 0 or 8. Clear exports 8 slots and set
            // exports 4 slots, under keys named for pins 0/1 and 2/3.
            gView.sPDMSettings.nNumSlotsPDM0 = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & 0x02);
            if (gView.sPDMSettings.nNumSlotsPDM0 == 0)
            {
                ExportNodeParam[ExportConstants.NODE_PDM_NUNMSLOTSPDM01] = A2bConstants.UCHAR_8SLOTS;
            }
            else
            {
                ExportNodeParam[ExportConstants.NODE_PDM_NUNMSLOTSPDM01] = A2bConstants.UCHAR_4SLOTS;
            }

            gView.sPDMSettings.nNumSlotsPDM1 = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & 0x08);
            if (gView.sPDMSettings.nNumSlotsPDM1 == 0)
            {
                ExportNodeParam[ExportConstants.NODE_PDM_NUNMSLOTSPDM23] = A2bConstants.UCHAR_8SLOTS;
            }
            else
            {
                ExportNodeParam[ExportConstants.NODE_PDM_NUNMSLOTSPDM23] = A2bConstants.UCHAR_4SLOTS;
            }

            // Bit 4 of PDMCTL gives high-pass filter use, stored as 0 or 1.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & 0x10) != 0)
            {
                gView.sPDMSettings.bHPFUse = 1;
                ExportNodeParam[ExportConstants.NODE_PDM_HPFUSE] = A2bConstants.UCHAR_TRUE;
            }
            else
            {
                gView.sPDMSettings.bHPFUse = 0;
                ExportNodeParam[ExportConstants.NODE_PDM_HPFUSE] = A2bConstants.UCHAR_FALSE;
            }

            // Bits 5 and 6 of PDMCTL are shifted to 0 to 3. 0 and 1 have their own constants, and
            // 2 and 3 share the last one. Example: PDMCTL 0x50 gives (0x50 & 0x60) >> 5 = 2, which
            // selects UCHAR_6144MHZ. Bit 4 is also set there, so HPF use is true.
            gView.sPDMSettings.nPDMrate = (byte)((nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & 0x60) >> 5);
            if (gView.sPDMSettings.nPDMrate == 0)
            {
                ExportNodeParam[ExportConstants.NODE_PDM_PDMRATE] = A2bConstants.UCHAR_24576MHZ;
            }
            else if (gView.sPDMSettings.nPDMrate == 1)
            {
                ExportNodeParam[ExportConstants.NODE_PDM_PDMRATE] = A2bConstants.UCHAR_12579MHZ;
            }
            else
            {
                ExportNodeParam[ExportConstants.NODE_PDM_PDMRATE] = A2bConstants.UCHAR_6144MHZ;
            }

            // PDMCTL2 flags: bit 5 inverted clock, bit 4 alternate clock, bit 2 PDM0
            // falling-edge-first, bit 3 PDM1 falling-edge-first, each stored as 0 or 1.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 & 0x20) != 0)
            {
                gView.sPDMSettings.bPDMInvClk = 1;
                ExportNodeParam[ExportConstants.NODE_PDM_INVCLK] = A2bConstants.UCHAR_TRUE;
            }
            else
            {
                gView.sPDMSettings.bPDMInvClk = 0;
                ExportNodeParam[ExportConstants.NODE_PDM_INVCLK] = A2bConstants.UCHAR_FALSE;
            }

            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 & 0x10) != 0)
            {
                gView.sPDMSettings.bPDMAltClk = 1;
                ExportNodeParam[ExportConstants.NODE_PDM_PDMALTCLK] = A2bConstants.UCHAR_TRUE;
            }
            else
            {
                gView.sPDMSettings.bPDMAltClk = 0;
                ExportNodeParam[ExportConstants.NODE_PDM_PDMALTCLK] = A2bConstants.UCHAR_FALSE;
            }

            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 & 0x04) != 0)
            {
                gView.sPDMSettings.bPDM0FallingEdgeFrst = 1;
                ExportNodeParam[ExportConstants.NODE_PDM_PDM0EFRST] = A2bConstants.UCHAR_TRUE;
            }
            else
            {
                gView.sPDMSettings.bPDM0FallingEdgeFrst = 0;
                ExportNodeParam[ExportConstants.NODE_PDM_PDM0EFRST] = A2bConstants.UCHAR_FALSE;
            }

            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 & 0x08) != 0)
            {
                gView.sPDMSettings.bPDM1FallingEdgeFrst = 1;
                ExportNodeParam[ExportConstants.NODE_PDM_PDM1EFRST] = A2bConstants.UCHAR_TRUE;
            }
            else
            {
                gView.sPDMSettings.bPDM1FallingEdgeFrst = 0;
                ExportNodeParam[ExportConstants.NODE_PDM_PDM1EFRST] = A2bConstants.UCHAR_FALSE;
            }

            // The low two bits of PDMCTL2 select the destination. Values 0 and 3 both export
            // UCHAR_PDM03, while the struct keeps the raw 0 or 3.
            gView.sPDMSettings.ePDMDestination = (byte)((nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 & 0x3));
            if (gView.sPDMSettings.ePDMDestination == 0)
            {
                ExportNodeParam[ExportConstants.NODE_PDM_DEST] = A2bConstants.UCHAR_PDM03;
            }
            else if (gView.sPDMSettings.ePDMDestination == 1)
            {
                ExportNodeParam[ExportConstants.NODE_PDM_DEST] = A2bConstants.UCHAR_PDM12;
            }
            else if (gView.sPDMSettings.ePDMDestination == 2)
            {
                ExportNodeParam[ExportConstants.NODE_PDM_DEST] = A2bConstants.UCHAR_PDM01;
            }
            else
            {
                ExportNodeParam[ExportConstants.NODE_PDM_DEST] = A2bConstants.UCHAR_PDM03;
            }

            // GetRegfield is given PDMCTL2 with mask 0xC0 and shift 6, and its result is cast to
            // the corner-frequency enum. The export uses ToString, which gives the member name, or
            // digits for a value with no named member.
            gView.sPDMSettings.ePDMHpfCorner = (A2B_PDMCTL_HPF_CORNERFREQ)ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2, 0xC0, 6U);
            ExportNodeParam[ExportConstants.NODE_PDM_HPFC] = gView.sPDMSettings.ePDMHpfCorner.ToString();

            // INTMSK0 bits 0 to 6 each map to one error-report flag, stored as 0 or 1. Bit 7 of
            // INTMSK0 is not read.
            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 0x01) != 0)
            {
                gView.sInterruptSettings.bReportHDCNTErr = 1;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_HDCNTERR] = A2bConstants.UCHAR_TRUE;
            }
            else
            {
                gView.sInterruptSettings.bReportHDCNTErr = 0;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_HDCNTERR] = A2bConstants.UCHAR_FALSE;
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 0x02) != 0)
            {
                gView.sInterruptSettings.bReportDDErr = 1;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_DDERR] = A2bConstants.UCHAR_TRUE;
            }
            else
            {
                gView.sInterruptSettings.bReportDDErr = 0;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_DDERR] = A2bConstants.UCHAR_FALSE;
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 0x04) != 0)
            {
                gView.sInterruptSettings.bReportCRCErr = 1;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_CRCERR] = A2bConstants.UCHAR_TRUE;
            }
            else
            {
                gView.sInterruptSettings.bReportCRCErr = 0;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_CRCERR] = A2bConstants.UCHAR_FALSE;
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 0x08) != 0)
            {
                gView.sInterruptSettings.bReportDataParityErr = 1;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_DPERR] = A2bConstants.UCHAR_TRUE;
            }
            else
            {
                gView.sInterruptSettings.bReportDataParityErr = 0;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_DPERR] = A2bConstants.UCHAR_FALSE;
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 0x10) != 0)
            {
                gView.sInterruptSettings.bReportPwrErr = 1;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_PERR] = A2bConstants.UCHAR_TRUE;
            }
            else
            {
                gView.sInterruptSettings.bReportPwrErr = 0;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_PERR] = A2bConstants.UCHAR_FALSE;
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 0x20) != 0)
            {
                gView.sInterruptSettings.bReportErrCntOverFlow = 1;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_ERRCOVFL] = A2bConstants.UCHAR_TRUE;
            }
            else
            {
                gView.sInterruptSettings.bReportErrCntOverFlow = 0;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_ERRCOVFL] = A2bConstants.UCHAR_FALSE;
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 0x40) != 0)
            {
                gView.sInterruptSettings.bReportSRFMissErr = 1;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_SRFMERR] = A2bConstants.UCHAR_TRUE;
            }
            else
            {
                gView.sInterruptSettings.bReportSRFMissErr = 0;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_SRFMERR] = A2bConstants.UCHAR_FALSE;
            }

            // INTMSK1 bits 0 to 7 map in order to the GPIO0 to GPIO7 interrupt-report flags, so
            // pin n uses mask 1 << n.
            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 0x01) != 0)
            {
                gView.sInterruptSettings.bReportGPIO0 = 1;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_GPIO0] = A2bConstants.UCHAR_TRUE;
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO0 = 0;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_GPIO0] = A2bConstants.UCHAR_FALSE;
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 0x02) != 0)
            {
                gView.sInterruptSettings.bReportGPIO1 = 1;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_GPIO1] = A2bConstants.UCHAR_TRUE;
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO1 = 0;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_GPIO1] = A2bConstants.UCHAR_FALSE;
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 0x04) != 0)
            {
                gView.sInterruptSettings.bReportGPIO2 = 1;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_GPIO2] = A2bConstants.UCHAR_TRUE;
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO2 = 0;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_GPIO2] = A2bConstants.UCHAR_FALSE;
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 0x08) != 0)
            {
                gView.sInterruptSettings.bReportGPIO3 = 1;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_GPIO3] = A2bConstants.UCHAR_TRUE;
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO3 = 0;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_GPIO3] = A2bConstants.UCHAR_FALSE;
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 0x10) != 0)
            {
                gView.sInterruptSettings.bReportGPIO4 = 1;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_GPIO4] = A2bConstants.UCHAR_TRUE;
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO4 = 0;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_GPIO4] = A2bConstants.UCHAR_FALSE;
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 0x20) != 0)
            {
                gView.sInterruptSettings.bReportGPIO5 = 1;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_GPIO5] = A2bConstants.UCHAR_TRUE;
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO5 = 0;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_GPIO5] = A2bConstants.UCHAR_FALSE;
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 0x40) != 0)
            {
                gView.sInterruptSettings.bReportGPIO6 = 1;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_GPIO6] = A2bConstants.UCHAR_TRUE;
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO6 = 0;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_GPIO6] = A2bConstants.UCHAR_FALSE;
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 0x80) != 0)
            {
                gView.sInterruptSettings.bReportGPIO7 = 1;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_GPIO7] = A2bConstants.UCHAR_TRUE;
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO7 = 0;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_GPIO7] = A2bConstants.UCHAR_FALSE;
            }

            // INTMSK2 is tested out of bit order: bit 1 is the I2C error, bit 0 discovery
            // complete, bit 2 interrupt-frame CRC error, bit 3 sub-node request. Each test is
            // independent, so the order does not affect the result.
            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 & 0x02) != 0)
            {
                gView.sInterruptSettings.bReportI2CErr = 1;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_I2CERR] = A2bConstants.UCHAR_TRUE;
            }
            else
            {
                gView.sInterruptSettings.bReportI2CErr = 0;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_I2CERR] = A2bConstants.UCHAR_FALSE;
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 & 0x01) != 0)
            {
                gView.sInterruptSettings.bDiscComplete = 1;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_DISCMPL] = A2bConstants.UCHAR_TRUE;
            }
            else
            {
                gView.sInterruptSettings.bDiscComplete = 0;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_DISCMPL] = A2bConstants.UCHAR_FALSE;
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 & 0x04) != 0)
            {
                gView.sInterruptSettings.bIntFrameCRCErr = 1;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_INTCRCERR] = A2bConstants.UCHAR_TRUE;
            }
            else
            {
                gView.sInterruptSettings.bIntFrameCRCErr = 0;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_INTCRCERR] = A2bConstants.UCHAR_FALSE;
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 & 0x08) != 0)
            {
                gView.sInterruptSettings.bSubNodeIntReq = 1;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_SUBNODE] = A2bConstants.UCHAR_TRUE;
            }
            else
            {
                gView.sInterruptSettings.bSubNodeIntReq = 0;
                ExportNodeParam[ExportConstants.NODE_INTERRUPT_SUBNODE] = A2bConstants.UCHAR_FALSE;
            }

            // The eight GPIOD configurations and their eight mask registers are gathered into
            // arrays, so a single indexed loop can decode them instead of eight copies of the same
            // code.
            A2B_GPIOD_PIN_CONFIG[] GPIOD_Struct = new A2B_GPIOD_PIN_CONFIG[8];
            ushort[] MskValue = new ushort[8];

            // A new eight-byte mask array is allocated for each configuration before it is copied
            // into GPIOD_Struct, so the loop's writes to indices 0 to 7 have storage. Any previous
            // contents of abBusPortMask are discarded.
            gView.sGPIODSettings.sGPIOD0Config.abBusPortMask = new byte[8];
            gView.sGPIODSettings.sGPIOD1Config.abBusPortMask = new byte[8];
            gView.sGPIODSettings.sGPIOD2Config.abBusPortMask = new byte[8];
            gView.sGPIODSettings.sGPIOD3Config.abBusPortMask = new byte[8];
            gView.sGPIODSettings.sGPIOD4Config.abBusPortMask = new byte[8];
            gView.sGPIODSettings.sGPIOD5Config.abBusPortMask = new byte[8];
            gView.sGPIODSettings.sGPIOD6Config.abBusPortMask = new byte[8];
            gView.sGPIODSettings.sGPIOD7Config.abBusPortMask = new byte[8];

            GPIOD_Struct[0] = gView.sGPIODSettings.sGPIOD0Config;
            GPIOD_Struct[1] = gView.sGPIODSettings.sGPIOD1Config;
            GPIOD_Struct[2] = gView.sGPIODSettings.sGPIOD2Config;
            GPIOD_Struct[3] = gView.sGPIODSettings.sGPIOD3Config;
            GPIOD_Struct[4] = gView.sGPIODSettings.sGPIOD4Config;
            GPIOD_Struct[5] = gView.sGPIODSettings.sGPIOD5Config;
            GPIOD_Struct[6] = gView.sGPIODSettings.sGPIOD6Config;
            GPIOD_Struct[7] = gView.sGPIODSettings.sGPIOD7Config;

            // The mask values are ushort, but the loop below examines only their low 8 bits, one
            // bit per index 0 to 7.
            MskValue[0] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD0MSK;
            MskValue[1] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD1MSK;
            MskValue[2] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD2MSK;
            MskValue[3] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD3MSK;
            MskValue[4] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD4MSK;
            MskValue[5] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD5MSK;
            MskValue[6] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD6MSK;
            MskValue[7] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD7MSK;

            // For pin index n, bit n of GPIODEN gives the enable and bit n of GPIODINV gives the
            // inversion. Example: Loopvar 2 tests mask 0x04 in both registers.
            for (int Loopvar = 0; Loopvar < 8; Loopvar++)
            {
                if ((nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODEN & (1 << Loopvar)) == 0)
                {
                    GPIOD_Struct[Loopvar].bGPIODistance = 0;
                    // Enable entries use the key NODE_ADVANCE_GPIOD followed by the pin digit. The
                    // polarity entries below append the NODE_ADVANCE_GPIOD_POLARITY suffix to the
                    // same key.
                    ExportNodeParam[ExportConstants.NODE_ADVANCE_GPIOD + Loopvar.ToString()] = A2bConstants.UCHAR_DISABLE;
                }
                else
                {
                    GPIOD_Struct[Loopvar].bGPIODistance = 1;
                    ExportNodeParam[ExportConstants.NODE_ADVANCE_GPIOD + Loopvar.ToString()] = A2bConstants.UCHAR_ENABLE;
                }

                if ((nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODINV & (1 << Loopvar)) == 0)
                {
                    GPIOD_Struct[Loopvar].bGPIOSignalInv = 0;
                    ExportNodeParam[ExportConstants.NODE_ADVANCE_GPIOD + Loopvar.ToString() + ExportConstants.NODE_ADVANCE_GPIOD_POLARITY] = A2bConstants.UCHAR_DISABLE;
                }
                else
                {
                    GPIOD_Struct[Loopvar].bGPIOSignalInv = 1;
                    ExportNodeParam[ExportConstants.NODE_ADVANCE_GPIOD + Loopvar.ToString() + ExportConstants.NODE_ADVANCE_GPIOD_POLARITY] = A2bConstants.UCHAR_ENABLE;
                }

                // Bit k of the pin's mask register becomes abBusPortMask[k] as 0 or 1. It is
                // exported under UCHAR_PIN_GPIO + pin digit + the NODE_ADVANCE_GPIOD_NODEk suffix.
                // Clear gives UCHAR_MASK_ENABLE and set gives UCHAR_MASK_ENABLE_INV. Example:
                // MskValue 0x05 yields {1,0,1,0,0,0,0,0}, with INV text for the node-0 and node-2
                // entries.
                GPIOD_Struct[Loopvar].abBusPortMask[0] = (byte)(MskValue[Loopvar] & 0x1);
                if (GPIOD_Struct[Loopvar].abBusPortMask[0] == 0)
                {
                    ExportNodeParam[A2bConstants.UCHAR_PIN_GPIO + Loopvar.ToString() + ExportConstants.NODE_ADVANCE_GPIOD_NODE0] = A2bConstants.UCHAR_MASK_ENABLE;
                }
                else
                {
                    ExportNodeParam[A2bConstants.UCHAR_PIN_GPIO + Loopvar.ToString() + ExportConstants.NODE_ADVANCE_GPIOD_NODE0] = A2bConstants.UCHAR_MASK_ENABLE_INV;
                }

                // The same extraction repeats for bits 1 to 7. Each step masks one bit and shifts
                // it down by its position, so every abBusPortMask element is 0 or 1.
                GPIOD_Struct[Loopvar].abBusPortMask[1] = (byte)((MskValue[Loopvar] & 0x02) >> 1);
                if (GPIOD_Struct[Loopvar].abBusPortMask[1] == 0)
                {
                    ExportNodeParam[A2bConstants.UCHAR_PIN_GPIO + Loopvar.ToString() + ExportConstants.NODE_ADVANCE_GPIOD_NODE1] = A2bConstants.UCHAR_MASK_ENABLE;
                }
                else
                {
                    ExportNodeParam[A2bConstants.UCHAR_PIN_GPIO + Loopvar.ToString() + ExportConstants.NODE_ADVANCE_GPIOD_NODE1] = A2bConstants.UCHAR_MASK_ENABLE_INV;
                }

                GPIOD_Struct[Loopvar].abBusPortMask[2] = (byte)((MskValue[Loopvar] & 0x04) >> 2);
                if (GPIOD_Struct[Loopvar].abBusPortMask[2] == 0)
                {
                    ExportNodeParam[A2bConstants.UCHAR_PIN_GPIO + Loopvar.ToString() + ExportConstants.NODE_ADVANCE_GPIOD_NODE2] = A2bConstants.UCHAR_MASK_ENABLE;
                }
                else
                {
                    ExportNodeParam[A2bConstants.UCHAR_PIN_GPIO + Loopvar.ToString() + ExportConstants.NODE_ADVANCE_GPIOD_NODE2] = A2bConstants.UCHAR_MASK_ENABLE_INV;
                }

                GPIOD_Struct[Loopvar].abBusPortMask[3] = (byte)((MskValue[Loopvar] & 0x08) >> 3);
                if (GPIOD_Struct[Loopvar].abBusPortMask[3] == 0)
                {
                    ExportNodeParam[A2bConstants.UCHAR_PIN_GPIO + Loopvar.ToString() + ExportConstants.NODE_ADVANCE_GPIOD_NODE3] = A2bConstants.UCHAR_MASK_ENABLE;
                }
                else
                {
                    ExportNodeParam[A2bConstants.UCHAR_PIN_GPIO + Loopvar.ToString() + ExportConstants.NODE_ADVANCE_GPIOD_NODE3] = A2bConstants.UCHAR_MASK_ENABLE_INV;
                }

                GPIOD_Struct[Loopvar].abBusPortMask[4] = (byte)((MskValue[Loopvar] & 0x10) >> 4);
                if (GPIOD_Struct[Loopvar].abBusPortMask[4] == 0)
                {
                    ExportNodeParam[A2bConstants.UCHAR_PIN_GPIO + Loopvar.ToString() + ExportConstants.NODE_ADVANCE_GPIOD_NODE4] = A2bConstants.UCHAR_MASK_ENABLE;
                }
                else
                {
                    ExportNodeParam[A2bConstants.UCHAR_PIN_GPIO + Loopvar.ToString() + ExportConstants.NODE_ADVANCE_GPIOD_NODE4] = A2bConstants.UCHAR_MASK_ENABLE_INV;
                }

                GPIOD_Struct[Loopvar].abBusPortMask[5] = (byte)((MskValue[Loopvar] & 0x20) >> 5);
                if (GPIOD_Struct[Loopvar].abBusPortMask[5] == 0)
                {
                    ExportNodeParam[A2bConstants.UCHAR_PIN_GPIO + Loopvar.ToString() + ExportConstants.NODE_ADVANCE_GPIOD_NODE5] = A2bConstants.UCHAR_MASK_ENABLE;
                }
                else
                {
                    ExportNodeParam[A2bConstants.UCHAR_PIN_GPIO + Loopvar.ToString() + ExportConstants.NODE_ADVANCE_GPIOD_NODE5] = A2bConstants.UCHAR_MASK_ENABLE_INV;
                }

                GPIOD_Struct[Loopvar].abBusPortMask[6] = (byte)((MskValue[Loopvar] & 0x40) >> 6);
                if (GPIOD_Struct[Loopvar].abBusPortMask[6] == 0)
                {
                    ExportNodeParam[A2bConstants.UCHAR_PIN_GPIO + Loopvar.ToString() + ExportConstants.NODE_ADVANCE_GPIOD_NODE6] = A2bConstants.UCHAR_MASK_ENABLE;
                }
                else
                {
                    ExportNodeParam[A2bConstants.UCHAR_PIN_GPIO + Loopvar.ToString() + ExportConstants.NODE_ADVANCE_GPIOD_NODE6] = A2bConstants.UCHAR_MASK_ENABLE_INV;
                }

                GPIOD_Struct[Loopvar].abBusPortMask[7] = (byte)((MskValue[Loopvar] & 0x80) >> 7);
                if (GPIOD_Struct[Loopvar].abBusPortMask[7] == 0)
                {
                    ExportNodeParam[A2bConstants.UCHAR_PIN_GPIO + Loopvar.ToString() + ExportConstants.NODE_ADVANCE_GPIOD_NODE7] = A2bConstants.UCHAR_MASK_ENABLE;
                }
                else
                {
                    ExportNodeParam[A2bConstants.UCHAR_PIN_GPIO + Loopvar.ToString() + ExportConstants.NODE_ADVANCE_GPIOD_NODE7] = A2bConstants.UCHAR_MASK_ENABLE_INV;
                }
            }

            // Each configuration is copied back from the array into gView. This keeps the loop's
            // edits in gView whether A2B_GPIOD_PIN_CONFIG is a value type or a reference type, so
            // these assignments should stay even if they look redundant.
            gView.sGPIODSettings.sGPIOD0Config = GPIOD_Struct[0];
            gView.sGPIODSettings.sGPIOD1Config = GPIOD_Struct[1];
            gView.sGPIODSettings.sGPIOD2Config = GPIOD_Struct[2];
            gView.sGPIODSettings.sGPIOD3Config = GPIOD_Struct[3];
            gView.sGPIODSettings.sGPIOD4Config = GPIOD_Struct[4];
            gView.sGPIODSettings.sGPIOD5Config = GPIOD_Struct[5];
            gView.sGPIODSettings.sGPIOD6Config = GPIOD_Struct[6];
            gView.sGPIODSettings.sGPIOD7Config = GPIOD_Struct[7];


            // I2SRRCTL: bit 0 gives the valid-bit LSB, bit 1 the extra bit, bit 6 the extra
            // channel and bit 5 the strobe direction, each shifted down to 0 or 1. Bit 4, the
            // strobe, follows. Bits 2, 3 and 7 are not decoded.
            gView.sI2SSettings.sI2SRateConfig.bRRValidBitLSB = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & 0x01);
            if (gView.sI2SSettings.sI2SRateConfig.bRRValidBitLSB == 0)
            {
                ExportNodeParam[ExportConstants.NODE_I2SRATE_LSBMSBBIT] = A2bConstants.UCHAR_FALSE;
            }
            else
            {
                ExportNodeParam[ExportConstants.NODE_I2SRATE_LSBMSBBIT] = A2bConstants.UCHAR_TRUE;
            }

            gView.sI2SSettings.sI2SRateConfig.bRRValidBitExtraBit = (byte)((nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & 0x02) >> 1);
            if (gView.sI2SSettings.sI2SRateConfig.bRRValidBitExtraBit == 0)
            {
                ExportNodeParam[ExportConstants.NODE_I2SRATE_EXTRABIT] = A2bConstants.UCHAR_FALSE;
            }
            else
            {
                ExportNodeParam[ExportConstants.NODE_I2SRATE_EXTRABIT] = A2bConstants.UCHAR_TRUE;
            }

            gView.sI2SSettings.sI2SRateConfig.bRRValidBitExtraCh = (byte)((nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & 0x40) >> 6);
            if (gView.sI2SSettings.sI2SRateConfig.bRRValidBitExtraCh == 0)
            {
                ExportNodeParam[ExportConstants.NODE_I2SRATE_EXTRACH] = A2bConstants.UCHAR_FALSE;
            }
            else
            {
                ExportNodeParam[ExportConstants.NODE_I2SRATE_EXTRACH] = A2bConstants.UCHAR_TRUE;
            }

            gView.sI2SSettings.sI2SRateConfig.bRRStrobeDirection = (byte)((nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & 0x20) >> 5);
            if (gView.sI2SSettings.sI2SRateConfig.bRRStrobeDirection == 0)
            {
                ExportNodeParam[ExportConstants.NODE_I2SRATE_DIRECTION] = A2bConstants.UCHAR_FALSE;
            }
            else
            {
                ExportNodeParam[ExportConstants.NODE_I2SRATE_DIRECTION] = A2bConstants.UCHAR_TRUE;
            }

            // Bit 4 of I2SRRCTL gives the strobe flag, with false or true text.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & 0x10) == 0)
            {
                gView.sI2SSettings.sI2SRateConfig.bRRStrobe = 0;
                ExportNodeParam[ExportConstants.NODE_I2SRATE_RRSTROBE] = A2bConstants.UCHAR_FALSE;
            }
            else
            {
                gView.sI2SSettings.sI2SRateConfig.bRRStrobe = 1;
                ExportNodeParam[ExportConstants.NODE_I2SRATE_RRSTROBE] = A2bConstants.UCHAR_TRUE;
            }

            // Bit 5 of CLK1CFG is shifted down to 0 or 1 for the pre-divide flag, and 0 exports
            // disabled.
            gView.sClkOutSettings.bClk1PreDiv = (byte)((nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG & 0x20) >> 5);
            if (gView.sClkOutSettings.bClk1PreDiv == 0)
            {
                ExportNodeParam[ExportConstants.NODE_CLKOUT1_PREDIV] = A2bConstants.UCHAR_DISABLE;
            }
            else
            {
                ExportNodeParam[ExportConstants.NODE_CLKOUT1_PREDIV] = A2bConstants.UCHAR_ENABLE;
            }

            // The struct keeps the raw four-bit divider field, but the export shows the effective
            // divisor 2 * (field + 1), from 2 up to 32. Example: field 3 exports "8" and field 0
            // exports "2". Reading the entry back, the field is value / 2 - 1.
            gView.sClkOutSettings.bClk1Div = (byte)(nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG & 0x0f);
            ExportNodeParam[ExportConstants.NODE_CLKOUT1_DIV] = (2 * (gView.sClkOutSettings.bClk1Div + 1)).ToString();

            // Bit 6 of CLK1CFG gives clock-output inversion, stored as 0 or 1.
            if ((nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG & 0x40) == 0)
            {
                gView.sClkOutSettings.bClk1Inv = 0;
                ExportNodeParam[ExportConstants.NODE_CLKOUT1_INV] = A2bConstants.UCHAR_FALSE;
            }
            else
            {
                gView.sClkOutSettings.bClk1Inv = 1;
                ExportNodeParam[ExportConstants.NODE_CLKOUT1_INV] = A2bConstants.UCHAR_TRUE;
            }

            // CLK2CFG uses the same layout as CLK1CFG: bit 5 pre-divide, low four bits divider
            // exported as 2 * (field + 1), bit 6 inversion.
            gView.sClkOutSettings.bClk2PreDiv = (byte)((nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG & 0x20) >> 5);
            if (gView.sClkOutSettings.bClk2PreDiv == 0)
            {
                ExportNodeParam[ExportConstants.NODE_CLKOUT2_PREDIV] = A2bConstants.UCHAR_DISABLE;
            }
            else
            {
                ExportNodeParam[ExportConstants.NODE_CLKOUT2_PREDIV] = A2bConstants.UCHAR_ENABLE;
            }

            gView.sClkOutSettings.bClk2Div = (byte)(nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG & 0x0F);
            ExportNodeParam[ExportConstants.NODE_CLKOUT2_DIV] = (2 * (gView.sClkOutSettings.bClk2Div + 1)).ToString();

            if ((nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG & 0x40) == 0)
            {
                gView.sClkOutSettings.bClk2Inv = 0;
                ExportNodeParam[ExportConstants.NODE_CLKOUT2_INV] = A2bConstants.UCHAR_FALSE;
            }
            else
            {
                gView.sClkOutSettings.bClk2Inv = 1;
                ExportNodeParam[ExportConstants.NODE_CLKOUT2_INV] = A2bConstants.UCHAR_TRUE;
            }

            // Raw register copies. Each register is masked to its low byte, and both the struct
            // and the export use the masked value, so they always agree, unlike the identity
            // entries above. PDMCTL, PDMCTL2 and PLLCTL appear here in raw form as well as in
            // their decoded fields.
            gView.sRegSettings.nSWCTL = (byte)(nNode.oProperties.nCTLRegister.nREG_A2B_SWCTL & 0xFF);
            ExportNodeParam[ExportConstants.NODE_REGISTER_SWCTL] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, gView.sRegSettings.nSWCTL);

            gView.sRegSettings.nPDMCTL = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & 0xFF);
            ExportNodeParam[ExportConstants.NODE_REGISTER_PDMCTL] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, gView.sRegSettings.nPDMCTL);

            // The test-mode register is exported under the NODE_REGISTER_PRBS key, not a key named
            // after TESTMODE.
            gView.sRegSettings.nTESTMODE = (byte)(nNode.oProperties.nPRBSRegister.nREG_A2B_TESTMODE & 0xFF);
            ExportNodeParam[ExportConstants.NODE_REGISTER_PRBS] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, gView.sRegSettings.nTESTMODE);

            gView.sRegSettings.nBECCTL = (byte)(nNode.oProperties.nINTRegister.nREG_A2B_BECCTL & 0xFF);
            ExportNodeParam[ExportConstants.NODE_REGISTER_BECCTL] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, gView.sRegSettings.nBECCTL);

            gView.sRegSettings.nERRMGMT = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_ERRMGMT & 0xFF);
            ExportNodeParam[ExportConstants.NODE_REGISTER_ERRMGMT] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, gView.sRegSettings.nERRMGMT);

            gView.sRegSettings.nI2STEST = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STEST & 0xFF);
            ExportNodeParam[ExportConstants.NODE_REGISTER_I2STEST] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, gView.sRegSettings.nI2STEST);

            gView.sRegSettings.nGENERR = (byte)(nNode.oProperties.nINTRegister.nREG_A2B_GENERR & 0xFF);
            ExportNodeParam[ExportConstants.NODE_REGISTER_GENERR] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, gView.sRegSettings.nGENERR);

            gView.sRegSettings.nRAISE = (byte)(nNode.oProperties.nINTRegister.nREG_A2B_RAISE & 0xFF);
            ExportNodeParam[ExportConstants.NODE_REGISTER_RAISE] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, gView.sRegSettings.nRAISE);

            gView.sRegSettings.nBMMCFG = (byte)(nNode.oProperties.nCTLRegister.nREG_AD242X0_BMMCFG & 0xFF);
            ExportNodeParam[ExportConstants.NODE_REGISTER_BMMCFG] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, gView.sRegSettings.nBMMCFG);

            gView.sRegSettings.nPDMCTL2 = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 & 0xFF);
            ExportNodeParam[ExportConstants.NODE_REGISTER_PDMCTL2] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, gView.sRegSettings.nPDMCTL2);

            gView.sRegSettings.nPLLCTL = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL & 0xFF);
            ExportNodeParam[ExportConstants.NODE_REGISTER_PLL] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, gView.sRegSettings.nPLLCTL);

            gView.sRegSettings.nCONTROL = (byte)(nNode.oProperties.nCTLRegister.nREG_A2B_CONTROL & 0xFF);
            ExportNodeParam[ExportConstants.NODE_REGISTER_CONTROL] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, gView.sRegSettings.nCONTROL);

            gView.sRegSettings.nSWCTL2 = (byte)(nNode.oProperties.nCTLRegister.nREG_A2B_SWCTL2 & 0xFF);
            ExportNodeParam[ExportConstants.NODE_REGISTER_SWCTL2] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, gView.sRegSettings.nSWCTL2);

            gView.sRegSettings.nSWCTL3 = (byte)(nNode.oProperties.nCTLRegister.nREG_A2B_SWCTL3 & 0xFF);
            ExportNodeParam[ExportConstants.NODE_REGISTER_SWCTL3] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, gView.sRegSettings.nSWCTL3);

            gView.sRegSettings.nSWCTL5 = (byte)(nNode.oProperties.nCTLRegister.nREG_A2B_SWCTL5 & 0xFF);
            ExportNodeParam[ExportConstants.NODE_REGISTER_SWCTL5] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, gView.sRegSettings.nSWCTL5);

            gView.sRegSettings.nTXACTL = (byte)(nNode.oProperties.nTUNINGRegister.nREG_A2B_TXACTL & 0xFF);
            ExportNodeParam[ExportConstants.NODE_REGISTER_TXACTL] = A2bConstants.UCHAR_0X + string.Format(A2bConstants.UCHAR_FORMAT_8_16_INT, gView.sRegSettings.nTXACTL);


            // SPI settings are filled only when IsDemeter returns true. Otherwise
            // gView.oSpiSettings and its dictionary keys keep whatever they held before the call.
            if (nNode.IsDemeter())
            {
                ExportImportUtility.PopulateSpiSettingsToNCD(nNode, ref gView.oSpiSettings, ref ExportNodeParam);
            }

            // The transmit and receive crossbar settings are filled for every node, with no
            // node-type condition.
            ExportImportUtility.PopulateTxXbarSettingsToNCD(nNode, ref gView.anTxXbarSettings, ref ExportNodeParam);

            ExportImportUtility.PopulateRxXbarSettingsToNCD(nNode, ref gView.anRxXbarSettings, ref ExportNodeParam);

            // VMTR settings share the IsDemeter condition of the SPI block. For other nodes those
            // fields and keys are left untouched.
            if (nNode.IsDemeter())
            {
                ExportImportUtility.PopulateVmtrSettingsToNCD(nNode, ref gView.oVmtrSettings, ref ExportNodeParam);
            }

            ExportImportUtility.PopulatePwmSettingsToNCD(nNode, ref gView.oPwmSettings, ref ExportNodeParam);

            // This must run before the GPIO pin decoding. Each GetPinFunc call below reads
            // gView.oPinAssignSettings, which this call fills. Moving it later would make the pin
            // functions come from stale data.
            ExportImportUtility.PopulateFuncAssignToNCD(nNode, ref gView.oPinAssignSettings, ref ExportNodeParam, a2bInterface);

            // Bits 6 and 7 of PINCFG, obtained through GetRegfield with mask 0xC0 and shift 6, act
            // as the pin-configuration index. Bits 0, 4 and 5 of the same register are decoded at
            // the end of the method.
            int rawPinCfg = ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG, 0xC0, 6U);
            int pinCfg;
            // When IsPlutus returns true the raw index is used unchanged. Otherwise it is lowered
            // by one with a floor of zero: raw 0 gives 0, 1 gives 0, 2 gives 1 and 3 gives 2. On
            // those nodes raw 0 and 1 therefore select the same pin configuration.
            if (nNode.IsPlutus())
            {
                pinCfg = rawPinCfg;
            }
            else
            {
                pinCfg = rawPinCfg >= 1 ?
                             rawPinCfg - 1 :
                             rawPinCfg;
            }

            string func;
            // For each pin, GetPinFunc returns a function name. If it equals UCHAR_PIN_GPIO, the
            // pin is decoded from the PINIO enable, data and interrupt registers. Any other value
            // is exported as the pin's function text and the usage comes from UCHAR_2.
            func = ExportImportUtility.GetPinFunc(gView.oPinAssignSettings, pinCfg, A2B_PIN_IO_MAPPING.GPIO0, nNode);

            if (func == A2bConstants.UCHAR_PIN_GPIO)
            {
                // Output enable takes priority. When bit 0 of GPIOOEN is set, the pin is an output
                // and GPIOIEN is not consulted. Only when output is off does the input-enable bit
                // decide between input and disabled.
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0x01) == 0)
                {
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0x01) == 0)
                    {
                        // Neither output nor input is enabled, so the usage comes from UCHAR_2,
                        // the same as a non-GPIO function. No interrupt or level entries are
                        // written for this pin on this path. byte.Parse throws if the constant's
                        // text is not an integer from 0 to 255.
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO0PinUsage = byte.Parse(A2bConstants.UCHAR_2.ToString());
                        ExportNodeParam[ExportConstants.NODE_PIN_GPIO0FUN] = A2bConstants.UCHAR_DISABLE;
                    }
                    else
                    {
                        // Input: the usage comes from UCHAR_0, then bit 0 of PINTEN gives the
                        // interrupt enable and bit 0 of PINTINV gives the edge. These two
                        // registers are read only for pins decoded as inputs.
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO0PinUsage = byte.Parse(A2bConstants.UCHAR_0.ToString());
                        ExportNodeParam[ExportConstants.NODE_PIN_GPIO0FUN] = A2bConstants.UCHAR_INPUT;
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 0x01) == 0)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO0Interrupt = 0;
                            ExportNodeParam[ExportConstants.NODE_PIN_GPIOINT0] = A2bConstants.UCHAR_FALSE;
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO0Interrupt = 1;
                            ExportNodeParam[ExportConstants.NODE_PIN_GPIOINT0] = A2bConstants.UCHAR_TRUE;
                        }
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 0x01) == 0)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO0IntPolarity = 0;
                            ExportNodeParam[ExportConstants.NODE_PIN_GPIOINTPOL0] = A2bConstants.UCHAR_NEGEDGE;
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO0IntPolarity = 1;
                            ExportNodeParam[ExportConstants.NODE_PIN_GPIOINTPOL0] = A2bConstants.UCHAR_POSEDGE;
                        }
                    }
                }
                else
                {
                    // Output: the usage comes from UCHAR_1 and bit 0 of GPIODAT gives the driven
                    // level as Low or High text. The interrupt fields for this pin are left as
                    // they were.
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO0PinUsage = byte.Parse(A2bConstants.UCHAR_1.ToString());
                    ExportNodeParam[ExportConstants.NODE_PIN_GPIO0FUN] = A2bConstants.UCHAR_OUTPUT;

                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 0x01) == 0)
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO0Val = 0;
                        ExportNodeParam[ExportConstants.NODE_PIN_GPIO0CFG] = A2bConstants.UCHAR_Low;
                    }
                    else
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO0Val = 1;
                        ExportNodeParam[ExportConstants.NODE_PIN_GPIO0CFG] = A2bConstants.UCHAR_High;
                    }
                }
            }
            else
            {
                // A non-GPIO function is exported as the text GetPinFunc returned, and the usage
                // comes from UCHAR_2.
                gView.sGPIOSettings.sPinMuxSettings.bGPIO0PinUsage = byte.Parse(A2bConstants.UCHAR_2.ToString());
                ExportNodeParam[ExportConstants.NODE_PIN_GPIO0FUN] = func;
            }

            // GPIO1 repeats the GPIO0 decision tree with bit mask 0x02 in every register and keys
            // ending in 1.
            func = ExportImportUtility.GetPinFunc(gView.oPinAssignSettings, pinCfg, A2B_PIN_IO_MAPPING.GPIO1, nNode);

            if (func == A2bConstants.UCHAR_PIN_GPIO)
            {
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0x02) == 0)
                {
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0x02) == 0)
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage = byte.Parse(A2bConstants.UCHAR_2.ToString());
                        ExportNodeParam[ExportConstants.NODE_PIN_GPIO1FUN] = A2bConstants.UCHAR_DISABLE;
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage = byte.Parse(A2bConstants.UCHAR_0.ToString());
                        ExportNodeParam[ExportConstants.NODE_PIN_GPIO1FUN] = A2bConstants.UCHAR_INPUT;
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 0x02) == 0)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO1Interrupt = 0;
                            ExportNodeParam[ExportConstants.NODE_PIN_GPIOINT1] = A2bConstants.UCHAR_FALSE;
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO1Interrupt = 1;
                            ExportNodeParam[ExportConstants.NODE_PIN_GPIOINT1] = A2bConstants.UCHAR_TRUE;
                        }
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 0x02) == 0)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO1IntPolarity = 0;
                            ExportNodeParam[ExportConstants.NODE_PIN_GPIOINTPOL1] = A2bConstants.UCHAR_NEGEDGE;
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO1IntPolarity = 1;
                            ExportNodeParam[ExportConstants.NODE_PIN_GPIOINTPOL1] = A2bConstants.UCHAR_POSEDGE;
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage = byte.Parse(A2bConstants.UCHAR_1.ToString());
                    ExportNodeParam[ExportConstants.NODE_PIN_GPIO1FUN] = A2bConstants.UCHAR_OUTPUT;

                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 0x02) == 0)
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO1Val = 0;
                        ExportNodeParam[ExportConstants.NODE_PIN_GPIO1CFG] = A2bConstants.UCHAR_Low;
                    }
                    else
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO1Val = 1;
                        ExportNodeParam[ExportConstants.NODE_PIN_GPIO1CFG] = A2bConstants.UCHAR_High;
                    }
                }
            }
            else
            {
                // The usage for a non-GPIO function on this pin is assigned as the number 2, not
                // parsed from a constant.
                gView.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage = 2;
                ExportNodeParam[ExportConstants.NODE_PIN_GPIO1FUN] = func;
            }

            // GPIO2 follows the same decision tree with mask 0x04; each later pin doubles the
            // mask, up to 0x80 for GPIO7.
            func = ExportImportUtility.GetPinFunc(gView.oPinAssignSettings, pinCfg, A2B_PIN_IO_MAPPING.GPIO2, nNode);

            if (func == A2bConstants.UCHAR_PIN_GPIO)
            {
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0x04) == 0)
                {
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0x04) == 0)
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage = byte.Parse(A2bConstants.UCHAR_2.ToString());
                        ExportNodeParam[ExportConstants.NODE_PIN_GPIO2FUN] = A2bConstants.UCHAR_DISABLE;
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage = byte.Parse(A2bConstants.UCHAR_0.ToString());
                        ExportNodeParam[ExportConstants.NODE_PIN_GPIO2FUN] = A2bConstants.UCHAR_INPUT;
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 0x04) == 0)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO2Interrupt = 0;
                            ExportNodeParam[ExportConstants.NODE_PIN_GPIOINT2] = A2bConstants.UCHAR_FALSE;
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO2Interrupt = 1;
                            ExportNodeParam[ExportConstants.NODE_PIN_GPIOINT2] = A2bConstants.UCHAR_TRUE;
                        }
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 0x04) == 0)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO2IntPolarity = 0;
                            ExportNodeParam[ExportConstants.NODE_PIN_GPIOINTPOL2] = A2bConstants.UCHAR_NEGEDGE;
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO2IntPolarity = 1;
                            ExportNodeParam[ExportConstants.NODE_PIN_GPIOINTPOL2] = A2bConstants.UCHAR_POSEDGE;
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage = byte.Parse(A2bConstants.UCHAR_1.ToString());
                    ExportNodeParam[ExportConstants.NODE_PIN_GPIO2FUN] = A2bConstants.UCHAR_OUTPUT;

                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 0x04) == 0)
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO2Val = 0;
                        ExportNodeParam[ExportConstants.NODE_PIN_GPIO2CFG] = A2bConstants.UCHAR_Low;
                    }
                    else
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO2Val = 1;
                        ExportNodeParam[ExportConstants.NODE_PIN_GPIO2CFG] = A2bConstants.UCHAR_High;
                    }
                }
            }
            else
            {
                gView.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage = byte.Parse(A2bConstants.UCHAR_2.ToString());
                ExportNodeParam[ExportConstants.NODE_PIN_GPIO2FUN] = func;
            }

            // GPIO3 uses mask 0x08 in GPIOOEN, GPIOIEN, PINTEN, PINTINV and GPIODAT alike.
            func = ExportImportUtility.GetPinFunc(gView.oPinAssignSettings, pinCfg, A2B_PIN_IO_MAPPING.GPIO3, nNode);

            if (func == A2bConstants.UCHAR_PIN_GPIO)
            {
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0x08) == 0)
                {
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0x08) == 0)
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage = byte.Parse(A2bConstants.UCHAR_2.ToString());
                        ExportNodeParam[ExportConstants.NODE_PIN_GPIO3FUN] = A2bConstants.UCHAR_DISABLE;
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage = byte.Parse(A2bConstants.UCHAR_0.ToString());
                        ExportNodeParam[ExportConstants.NODE_PIN_GPIO3FUN] = A2bConstants.UCHAR_INPUT;
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 0x08) == 0)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO3Interrupt = 0;
                            ExportNodeParam[ExportConstants.NODE_PIN_GPIOINT3] = A2bConstants.UCHAR_FALSE;
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO3Interrupt = 1;
                            ExportNodeParam[ExportConstants.NODE_PIN_GPIOINT3] = A2bConstants.UCHAR_TRUE;
                        }
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 0x08) == 0)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO3IntPolarity = 0;
                            ExportNodeParam[ExportConstants.NODE_PIN_GPIOINTPOL3] = A2bConstants.UCHAR_NEGEDGE;
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO3IntPolarity = 1;
                            ExportNodeParam[ExportConstants.NODE_PIN_GPIOINTPOL3] = A2bConstants.UCHAR_POSEDGE;
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage = byte.Parse(A2bConstants.UCHAR_1.ToString());
                    ExportNodeParam[ExportConstants.NODE_PIN_GPIO3FUN] = A2bConstants.UCHAR_OUTPUT;

                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 0x08) == 0)
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO3Val = 0;
                        ExportNodeParam[ExportConstants.NODE_PIN_GPIO3CFG] = A2bConstants.UCHAR_Low;
                    }
                    else
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO3Val = 1;
                        ExportNodeParam[ExportConstants.NODE_PIN_GPIO3CFG] = A2bConstants.UCHAR_High;
                    }
                }
            }
            else
            {
                gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage = byte.Parse(A2bConstants.UCHAR_2.ToString());
                ExportNodeParam[ExportConstants.NODE_PIN_GPIO3FUN] = func;
            }

            // GPIO4 uses mask 0x10 across the same five registers.
            func = ExportImportUtility.GetPinFunc(gView.oPinAssignSettings, pinCfg, A2B_PIN_IO_MAPPING.GPIO4, nNode);

            if (func == A2bConstants.UCHAR_PIN_GPIO)
            {
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0x10) == 0)
                {
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0x10) == 0)
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage = byte.Parse(A2bConstants.UCHAR_2.ToString());
                        ExportNodeParam[ExportConstants.NODE_PIN_GPIO4FUN] = A2bConstants.UCHAR_DISABLE;
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage = byte.Parse(A2bConstants.UCHAR_0.ToString());
                        ExportNodeParam[ExportConstants.NODE_PIN_GPIO4FUN] = A2bConstants.UCHAR_INPUT;
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 0x10) == 0)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO4Interrupt = 0;
                            ExportNodeParam[ExportConstants.NODE_PIN_GPIOINT4] = A2bConstants.UCHAR_FALSE;
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO4Interrupt = 1;
                            ExportNodeParam[ExportConstants.NODE_PIN_GPIOINT4] = A2bConstants.UCHAR_TRUE;
                        }
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 0x10) == 0)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO4IntPolarity = 0;
                            ExportNodeParam[ExportConstants.NODE_PIN_GPIOINTPOL4] = A2bConstants.UCHAR_NEGEDGE;
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO4IntPolarity = 1;
                            ExportNodeParam[ExportConstants.NODE_PIN_GPIOINTPOL4] = A2bConstants.UCHAR_POSEDGE;
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage = byte.Parse(A2bConstants.UCHAR_1.ToString());
                    ExportNodeParam[ExportConstants.NODE_PIN_GPIO4FUN] = A2bConstants.UCHAR_OUTPUT;

                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 0x10) == 0)
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO4Val = 0;
                        ExportNodeParam[ExportConstants.NODE_PIN_GPIO4CFG] = A2bConstants.UCHAR_Low;
                    }
                    else
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO4Val = 1;
                        ExportNodeParam[ExportConstants.NODE_PIN_GPIO4CFG] = A2bConstants.UCHAR_High;
                    }
                }
            }
            else
            {
                gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage = byte.Parse(A2bConstants.UCHAR_2.ToString());
                ExportNodeParam[ExportConstants.NODE_PIN_GPIO4FUN] = func;
            }

            // GPIO5 uses mask 0x20 across the same five registers.
            func = ExportImportUtility.GetPinFunc(gView.oPinAssignSettings, pinCfg, A2B_PIN_IO_MAPPING.GPIO5, nNode);

            if (func == A2bConstants.UCHAR_PIN_GPIO)
            {
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0x20) == 0)
                {
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0x20) == 0)
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage = byte.Parse(A2bConstants.UCHAR_2.ToString());
                        ExportNodeParam[ExportConstants.NODE_PIN_GPIO5FUN] = A2bConstants.UCHAR_DISABLE;
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage = byte.Parse(A2bConstants.UCHAR_0.ToString());
                        ExportNodeParam[ExportConstants.NODE_PIN_GPIO5FUN] = A2bConstants.UCHAR_INPUT;
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 0x20) == 0)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO5Interrupt = 0;
                            ExportNodeParam[ExportConstants.NODE_PIN_GPIOINT5] = A2bConstants.UCHAR_FALSE;
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO5Interrupt = 1;
                            ExportNodeParam[ExportConstants.NODE_PIN_GPIOINT5] = A2bConstants.UCHAR_TRUE;
                        }
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 0x20) == 0)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO5IntPolarity = 0;
                            ExportNodeParam[ExportConstants.NODE_PIN_GPIOINTPOL5] = A2bConstants.UCHAR_NEGEDGE;
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO5IntPolarity = 1;
                            ExportNodeParam[ExportConstants.NODE_PIN_GPIOINTPOL5] = A2bConstants.UCHAR_POSEDGE;
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage = byte.Parse(A2bConstants.UCHAR_1.ToString());
                    ExportNodeParam[ExportConstants.NODE_PIN_GPIO5FUN] = A2bConstants.UCHAR_OUTPUT;

                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 0x20) == 0)
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO5Val = 0;
                        ExportNodeParam[ExportConstants.NODE_PIN_GPIO5CFG] = A2bConstants.UCHAR_Low;
                    }
                    else
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO5Val = 1;
                        ExportNodeParam[ExportConstants.NODE_PIN_GPIO5CFG] = A2bConstants.UCHAR_High;
                    }
                }
            }
            else
            {
                gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage = byte.Parse(A2bConstants.UCHAR_2.ToString());
                ExportNodeParam[ExportConstants.NODE_PIN_GPIO5FUN] = func;
            }

            // GPIO6 uses mask 0x40 across the same five registers.
            func = ExportImportUtility.GetPinFunc(gView.oPinAssignSettings, pinCfg, A2B_PIN_IO_MAPPING.GPIO6, nNode);

            if (func == A2bConstants.UCHAR_PIN_GPIO)
            {
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0x40) == 0)
                {
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0x40) == 0)
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage = byte.Parse(A2bConstants.UCHAR_2.ToString());
                        ExportNodeParam[ExportConstants.NODE_PIN_GPIO6FUN] = A2bConstants.UCHAR_DISABLE;
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage = byte.Parse(A2bConstants.UCHAR_0.ToString());
                        ExportNodeParam[ExportConstants.NODE_PIN_GPIO6FUN] = A2bConstants.UCHAR_INPUT;
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 0x40) == 0)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO6Interrupt = 0;
                            ExportNodeParam[ExportConstants.NODE_PIN_GPIOINT6] = A2bConstants.UCHAR_FALSE;
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO6Interrupt = 1;
                            ExportNodeParam[ExportConstants.NODE_PIN_GPIOINT6] = A2bConstants.UCHAR_TRUE;
                        }
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 0x40) == 0)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO6IntPolarity = 0;
                            ExportNodeParam[ExportConstants.NODE_PIN_GPIOINTPOL6] = A2bConstants.UCHAR_NEGEDGE;
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO6IntPolarity = 1;
                            ExportNodeParam[ExportConstants.NODE_PIN_GPIOINTPOL6] = A2bConstants.UCHAR_POSEDGE;
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage = byte.Parse(A2bConstants.UCHAR_1.ToString());
                    ExportNodeParam[ExportConstants.NODE_PIN_GPIO6FUN] = A2bConstants.UCHAR_OUTPUT;

                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 0x40) == 0)
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO6Val = 0;
                        ExportNodeParam[ExportConstants.NODE_PIN_GPIO6CFG] = A2bConstants.UCHAR_Low;
                    }
                    else
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO6Val = 1;
                        ExportNodeParam[ExportConstants.NODE_PIN_GPIO6CFG] = A2bConstants.UCHAR_High;
                    }
                }
            }
            else
            {
                gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage = byte.Parse(A2bConstants.UCHAR_2.ToString());
                ExportNodeParam[ExportConstants.NODE_PIN_GPIO6FUN] = func;
            }

            // GPIO7 uses mask 0x80, the top bit of each eight-bit pin register.
            func = ExportImportUtility.GetPinFunc(gView.oPinAssignSettings, pinCfg, A2B_PIN_IO_MAPPING.GPIO7, nNode);

            if (func == A2bConstants.UCHAR_PIN_GPIO)
            {
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0x80) == 0)
                {
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0x80) == 0)
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage = byte.Parse(A2bConstants.UCHAR_2.ToString());
                        ExportNodeParam[ExportConstants.NODE_PIN_GPIO7FUN] = A2bConstants.UCHAR_DISABLE;
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage = byte.Parse(A2bConstants.UCHAR_0.ToString());
                        ExportNodeParam[ExportConstants.NODE_PIN_GPIO7FUN] = A2bConstants.UCHAR_INPUT;
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 0x80) == 0)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO7Interrupt = 0;
                            ExportNodeParam[ExportConstants.NODE_PIN_GPIOINT7] = A2bConstants.UCHAR_FALSE;
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO7Interrupt = 1;
                            ExportNodeParam[ExportConstants.NODE_PIN_GPIOINT7] = A2bConstants.UCHAR_TRUE;
                        }
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 0x80) == 0)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO7IntPolarity = 0;
                            ExportNodeParam[ExportConstants.NODE_PIN_GPIOINTPOL7] = A2bConstants.UCHAR_NEGEDGE;
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO7IntPolarity = 1;
                            ExportNodeParam[ExportConstants.NODE_PIN_GPIOINTPOL7] = A2bConstants.UCHAR_POSEDGE;
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage = byte.Parse(A2bConstants.UCHAR_1.ToString());
                    ExportNodeParam[ExportConstants.NODE_PIN_GPIO7FUN] = A2bConstants.UCHAR_OUTPUT;

                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 0x80) == 0)
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO7Val = 0;
                        ExportNodeParam[ExportConstants.NODE_PIN_GPIO7CFG] = A2bConstants.UCHAR_Low;
                    }
                    else
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO7Val = 1;
                        ExportNodeParam[ExportConstants.NODE_PIN_GPIO7CFG] = A2bConstants.UCHAR_High;
                    }
                }
            }
            else
            {
                gView.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage = byte.Parse(A2bConstants.UCHAR_2.ToString());
                ExportNodeParam[ExportConstants.NODE_PIN_GPIO7FUN] = func;
            }

            // Bit 0 of PINCFG gives drive strength. It is exported with the same Low and High
            // constants used above for output pin levels.
            if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG & 0x01) == 0)
            {
                gView.sGPIOSettings.bHighDriveStrength = 0;
                ExportNodeParam[ExportConstants.NODE_PIN_DRVSTRENGTH] = A2bConstants.UCHAR_Low;
            }
            else
            {
                gView.sGPIOSettings.bHighDriveStrength = 1;
                ExportNodeParam[ExportConstants.NODE_PIN_DRVSTRENGTH] = A2bConstants.UCHAR_High;
            }

            // Bit 4 of PINCFG gives IRQ polarity, with NEGEDGE text for clear and POSEDGE text for
            // set.
            if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG & 0x10) == 0)
            {
                gView.sGPIOSettings.bIRQInv = 0;
                ExportNodeParam[ExportConstants.NODE_PIN_IRQPOLARITY] = A2bConstants.UCHAR_NEGEDGE;
            }
            else
            {
                gView.sGPIOSettings.bIRQInv = 1;
                ExportNodeParam[ExportConstants.NODE_PIN_IRQPOLARITY] = A2bConstants.UCHAR_POSEDGE;
            }

            // Bit 5 of PINCFG gives IRQ tristate, exported as disabled or enabled. With bits 6 and
            // 7 used for the pin-configuration index, bits 1 to 3 of PINCFG are the ones this
            // method does not read.
            if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG & 0x20) == 0)
            {
                gView.sGPIOSettings.bIRQTriState = 0;
                ExportNodeParam[ExportConstants.NODE_PIN_TRISTATEIRQ] = A2bConstants.UCHAR_DISABLE;
            }
            else
            {
                gView.sGPIOSettings.bIRQTriState = 1;
                ExportNodeParam[ExportConstants.NODE_PIN_TRISTATEIRQ] = A2bConstants.UCHAR_ENABLE;

            }
        }

    }
}
