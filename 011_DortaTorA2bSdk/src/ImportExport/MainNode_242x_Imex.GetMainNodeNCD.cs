/*
 * Copies one main node's settings into two outputs at once: the typed structure passed as gView,
 * and a dictionary of string keys and values for export. Most fields come from register values
 * held in the node's properties, split by register group. Each value is read by masking one or
 * more bits, then stored as a small number on gView and as a text label or "0x" hex string in the
 * dictionary. The order is fixed: identity and authentication, custom node ID, PDM, I2S, control,
 * GPIO pins, interrupts, GPIO-over-distance, rate control, clock outputs, raw registers, and last
 * the TDM stream lists. Several pin decisions read the same register bits as earlier sections, so
 * those sections must stay consistent with each other.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.RegModel;

namespace DortaTor.A2bSdk.ImportExport
{
    public static partial class MainNode_242x_Imex
    {
        /// <summary>
        /// Fills gView and ExportNodeParam from nNode and returns nothing. Dictionary entries are
        /// set with the indexer, so a key that is already present is overwritten and a missing key
        /// is added. No entry is ever removed. Keys that a branch does not write keep whatever the
        /// caller's dictionary already held. The method reads a large set of nNode members (Policy,
        /// oProperties register groups, both stream lists and both slot lookups), so all of them
        /// must be filled before it is called.
        /// </summary>
        public static void GetMainNodeNCD(
          ref ADI_A2B_MAINNODE_NCD gView,
          ADI_A2B_NODE nNode,
          ref Dictionary<string, string> ExportNodeParam)
        {
            // Fixed marker entry; its value does not depend on the node.
            ExportNodeParam["NCD_MAINNODE"] = "MAINNODE";
            gView.nNodeID = nNode.nID;
            // "{0:X}" prints uppercase hex with no padding or prefix, so "0x" is added by hand.
            // For example, an ID of 5 becomes "0x5" and 26 becomes "0x1A".
            ExportNodeParam["NODE_ID"] = "0x" + string.Format("{0:X}", (object)nNode.nID);
            gView.nSrcNodeID = nNode.nA2BSrcNodeID;
            ExportNodeParam["SRC_NODE_ID"] = "0x" + string.Format("{0:X}", (object)nNode.nA2BSrcNodeID);
            gView.ePartNum = nNode.Policy.ePartNum;
            // The enum's ToString gives the member name, not its number, so the exported text
            // follows the enum's spelling.
            ExportNodeParam["NODE_PART"] = gView.ePartNum.ToString();
            // The name is taken from the policy only when gView has none yet. A name already set
            // on gView is kept and exported as it is.
            if (gView.NodeName == null)
                gView.NodeName = nNode.Policy.NodeName;
            ExportNodeParam["NODE_NAME"] = gView.NodeName.ToString();
            // The bool is stored as a ushort, 1 or 0. The export string is then derived back from
            // that number rather than from the policy flag.
            gView.bLocalPowered = nNode.Policy.bLocalPowered ? (ushort)1 : (ushort)0;
            ExportNodeParam["NODE_LOCAL_POWER"] = gView.bLocalPowered > (ushort)0 ? "true" : "false";
            // The byte cast keeps only the low 8 bits, but the exported string is built from the
            // full register value. A register holding 0x1AD would store 0xAD but export "0x1AD".
            gView.sAuthSettings.nVendorID = (byte)nNode.oProperties.nIDRegister.nREG_A2B_VENDOR;
            ExportNodeParam["NODE_VENDOR_ID"] = "0x" + string.Format("{0:X}", (object)nNode.oProperties.nIDRegister.nREG_A2B_VENDOR);
            // The exact text "auto" selects the automatic path. Any other text, including
            // differently cased "Auto", takes the register path below.
            if (nNode.Policy.sVersionNum == "auto")
            {
                // In auto mode the version byte is set to 0xFF and the export carries the word
                // "auto" instead of a number.
                gView.sAuthSettings.nVersionID = (byte)byte.MaxValue;
                ExportNodeParam["NODE_VERSION_ID"] = "auto";
            }
            else
            {
                // Masking with 0xFF keeps the low byte, the same effect as the byte cast used for
                // the other ID fields. As there, the exported string uses the unmasked register.
                gView.sAuthSettings.nVersionID = (byte)(nNode.oProperties.nIDRegister.nREG_A2B_VERSION & (int)byte.MaxValue);
                ExportNodeParam["NODE_VERSION_ID"] = "0x" + string.Format("{0:X}", (object)nNode.oProperties.nIDRegister.nREG_A2B_VERSION);
            }
            // The same truncation rule applies: the byte keeps the low 8 bits, the string shows
            // the full register value.
            gView.sAuthSettings.nProductID = (byte)nNode.oProperties.nIDRegister.nREG_A2B_PRODUCT;
            ExportNodeParam["NODE_PRODUCT_ID"] = "0x" + string.Format("{0:X}", (object)nNode.oProperties.nIDRegister.nREG_A2B_PRODUCT);
            gView.sAuthSettings.nCapability = (byte)nNode.oProperties.nIDRegister.nREG_A2B_CAPABILITY;
            ExportNodeParam["NODE_CAPABILITY_ID"] = "0x" + string.Format("{0:X}", (object)nNode.oProperties.nIDRegister.nREG_A2B_CAPABILITY);
            gView.sAuthSettings.bIgnoreAuth = nNode.Policy.bIgnoreNodeAuthentication;
            // The flag is negated before the conversion. Ignoring authentication passes 0 to the
            // helper, and checking it passes 1, so the export describes whether authentication is
            // on.
            ExportNodeParam["NODE_IGNORE_AUTHENTICATION"] = A2bExportManager.function_EnableDisable(Convert.ToByte(!gView.sAuthSettings.bIgnoreAuth));
            // A single encoder is reused for both node-ID conversions below. ASCII decoding turns
            // each byte above 0x7F into '?'.
            ASCIIEncoding asciiEncoding = new ASCIIEncoding();
            // Declared here but only assigned in the GPIO-over-distance section near the end,
            // because both branches of the custom-ID block skip them.
            A2B_GPIOD_PIN_CONFIG[] a2BgpiodPinConfigArray;
            ushort[] numArray;
            // When custom node-ID authentication is off, every custom-ID field gets a fixed
            // default. Most export keys get "NA", so the output always has the full set of keys
            // for this case.
            if (!nNode.Policy.oCustomNodeID.bEnableNodeId)
            {
                // The flag is false on this path, so this stores 0.
                gView.sCustomNodeAuthSettings.bCustomNodeIdAuth = Convert.ToByte(nNode.Policy.oCustomNodeID.bEnableNodeId);
                ExportNodeParam["NODE_CUSTOM_NODE_ID_AUTHENTICATION"] = A2bExportManager.function_EnableDisable(gView.sCustomNodeAuthSettings.bCustomNodeIdAuth);
                gView.sCustomNodeAuthSettings.bReadFrmMemory = (byte)0;
                // The memory-source label is written here even though bReadFrmMemory is set to 0.
                // Consumers must read the enable fields, not this label, to know whether a source
                // is active.
                ExportNodeParam["NODE_CUST_READ_FROM_MEM"] = "RALDAREN_A2B_CUST_NODE_ID_READ_LOCAL_ADDR";
                gView.sCustomNodeAuthSettings.nDeviceAddr = (byte)0;
                ExportNodeParam["NODE_CUST_DEV_ADDR_BYTE"] = "NA";
                // A one-byte placeholder array is stored instead of null, so later code that reads
                // nNodeId gets an array of length 1 with a zero byte.
                gView.sCustomNodeAuthSettings.nNodeId = new byte[1];
                ExportNodeParam["NODE_CUST_NODE_ID"] = "NA";
                gView.sCustomNodeAuthSettings.nNodeIdLength = (byte)0;
                ExportNodeParam["NODE_CUST_NODE_ID_LENGTH"] = "NA";
                gView.sCustomNodeAuthSettings.nReadMemAddrWidth = (byte)0;
                ExportNodeParam["NODE_CUST_READ_MEM_ADDR_WIDTH"] = "NA";
                gView.sCustomNodeAuthSettings.nReadMemAddr = 0U;
                ExportNodeParam["NODE_CUST_READ_MEM_ADDR"] = "NA";
                gView.sCustomNodeAuthSettings.bReadGpioPins = (byte)0;
                ExportNodeParam["NODE_CUST_READ_FROM_GPIO"] = "RALDAREN_A2B_CUST_NODE_ID_READ_GPIO_DISABLE";
                // Writes "low" for GPIO keys 0 through 7, the same eight keys the GPIO read-out
                // path fills from policy values.
                for (int index = 0; index < 8; ++index)
                    ExportNodeParam["NODE_CUST_GPIO" + index.ToString() + "_VAL"] = "low";
                gView.sCustomNodeAuthSettings.bReadFrmCommFw = (byte)0;
                ExportNodeParam["NODE_CUST_READ_FROM_MAILBOX"] = "RALDAREN_A2B_CUST_NODE_ID_READ_COM_FW_DISABLE";
                // The default timeout is decimal 100 and is exported as decimal text "100". The
                // enabled path exports hex, so the same value there appears as "0x64".
                gView.sCustomNodeAuthSettings.nMaxTimeOut = (byte)100;
                ExportNodeParam["NODE_CUST_FW_READ_TIMEOUT"] = "100";
                // A retry count of 0 is exported as "NA" rather than as a number.
                gView.sCustomNodeAuthSettings.nRetryCnt = (byte)0;
                ExportNodeParam["NODE_CUST_READ_RETRY_CNT"] = "NA";
            }
            else
            {
                // The three sources (memory, GPIO, mailbox) are checked one after another, not as
                // alternatives, so any combination can apply. Fields and keys of a source that is
                // off are not touched here. They keep earlier values on gView and in the
                // dictionary.
                if (nNode.Policy.oCustomNodeID.bReadFromMem)
                {
                    // Each source block repeats the authentication flag and its key with the same
                    // value, so the last active block wins harmlessly. If no source is active,
                    // neither the flag nor its key is written.
                    gView.sCustomNodeAuthSettings.bCustomNodeIdAuth = Convert.ToByte(nNode.Policy.oCustomNodeID.bEnableNodeId);
                    ExportNodeParam["NODE_CUSTOM_NODE_ID_AUTHENTICATION"] = A2bExportManager.function_EnableDisable(gView.sCustomNodeAuthSettings.bCustomNodeIdAuth);
                    gView.sCustomNodeAuthSettings.bReadFrmMemory = Convert.ToByte(nNode.Policy.oCustomNodeID.bReadFromMem);
                    ExportNodeParam["NODE_CUST_READ_FROM_MEM"] = "RALDAREN_A2B_CUST_NODE_ID_READ_LOCAL_ADDR";
                    // The device address, ID length, address width and memory address come
                    // straight from the policy and are exported as hex. For example, a device
                    // address of 80 exports as "0x50".
                    gView.sCustomNodeAuthSettings.nDeviceAddr = nNode.Policy.oCustomNodeID.nMemDevAddr;
                    ExportNodeParam["NODE_CUST_DEV_ADDR_BYTE"] = "0x" + string.Format("{0:X}", (object)gView.sCustomNodeAuthSettings.nDeviceAddr);
                    // The same policy byte array is assigned here and in the mailbox block, so
                    // both give identical results. The bytes are decoded as ASCII text for the
                    // export, not as hex.
                    gView.sCustomNodeAuthSettings.nNodeId = nNode.Policy.oCustomNodeID.NodeId;
                    ExportNodeParam["NODE_CUST_NODE_ID"] = asciiEncoding.GetString(gView.sCustomNodeAuthSettings.nNodeId);
                    gView.sCustomNodeAuthSettings.nNodeIdLength = nNode.Policy.oCustomNodeID.nNodeIdLen;
                    ExportNodeParam["NODE_CUST_NODE_ID_LENGTH"] = "0x" + string.Format("{0:X}", (object)gView.sCustomNodeAuthSettings.nNodeIdLength);
                    gView.sCustomNodeAuthSettings.nReadMemAddrWidth = nNode.Policy.oCustomNodeID.nMemDevAddrWidth;
                    ExportNodeParam["NODE_CUST_READ_MEM_ADDR_WIDTH"] = "0x" + string.Format("{0:X}", (object)gView.sCustomNodeAuthSettings.nReadMemAddrWidth);
                    gView.sCustomNodeAuthSettings.nReadMemAddr = nNode.Policy.oCustomNodeID.nMemAddr;
                    ExportNodeParam["NODE_CUST_READ_MEM_ADDR"] = "0x" + string.Format("{0:X}", (object)gView.sCustomNodeAuthSettings.nReadMemAddr);
                }
                // GPIO read-out stores the enable flag and exports one high/low label per pin from
                // aGpioVal. The array must therefore hold at least eight entries.
                if (nNode.Policy.oCustomNodeID.bReadFromGpio)
                {
                    gView.sCustomNodeAuthSettings.bCustomNodeIdAuth = Convert.ToByte(nNode.Policy.oCustomNodeID.bEnableNodeId);
                    ExportNodeParam["NODE_CUSTOM_NODE_ID_AUTHENTICATION"] = A2bExportManager.function_EnableDisable(gView.sCustomNodeAuthSettings.bCustomNodeIdAuth);
                    gView.sCustomNodeAuthSettings.bReadGpioPins = Convert.ToByte(nNode.Policy.oCustomNodeID.bReadFromGpio);
                    ExportNodeParam["NODE_CUST_READ_FROM_GPIO"] = "RALDAREN_A2B_CUST_NODE_ID_READ_GPIO_ENABLE";
                    // Pins 0 through 7 are converted by the helper, using the same key pattern the
                    // disabled path fills with "low".
                    for (int index = 0; index < 8; ++index)
                        ExportNodeParam["NODE_CUST_GPIO" + index.ToString() + "_VAL"] = A2bExportManager.function_HighLow(nNode.Policy.oCustomNodeID.aGpioVal[index]);
                }
                // The mailbox source sets the timeout, node ID and ID length. The last two
                // overwrite what the memory block wrote, using the same policy values.
                if (nNode.Policy.oCustomNodeID.bReadFromMailbox)
                {
                    gView.sCustomNodeAuthSettings.bCustomNodeIdAuth = Convert.ToByte(nNode.Policy.oCustomNodeID.bEnableNodeId);
                    ExportNodeParam["NODE_CUSTOM_NODE_ID_AUTHENTICATION"] = A2bExportManager.function_EnableDisable(gView.sCustomNodeAuthSettings.bCustomNodeIdAuth);
                    gView.sCustomNodeAuthSettings.bReadFrmCommFw = Convert.ToByte(nNode.Policy.oCustomNodeID.bReadFromMailbox);
                    ExportNodeParam["NODE_CUST_READ_FROM_MAILBOX"] = "RALDAREN_A2B_CUST_NODE_ID_READ_COM_FW_ENABLE";
                    // The timeout comes from the policy and is exported in hex here, unlike the
                    // decimal default on the disabled path.
                    gView.sCustomNodeAuthSettings.nMaxTimeOut = nNode.Policy.oCustomNodeID.nMaxTimeOut;
                    ExportNodeParam["NODE_CUST_FW_READ_TIMEOUT"] = "0x" + string.Format("{0:X}", (object)gView.sCustomNodeAuthSettings.nMaxTimeOut);
                    gView.sCustomNodeAuthSettings.nNodeId = nNode.Policy.oCustomNodeID.NodeId;
                    ExportNodeParam["NODE_CUST_NODE_ID"] = asciiEncoding.GetString(gView.sCustomNodeAuthSettings.nNodeId);
                    gView.sCustomNodeAuthSettings.nNodeIdLength = nNode.Policy.oCustomNodeID.nNodeIdLen;
                    ExportNodeParam["NODE_CUST_NODE_ID_LENGTH"] = "0x" + string.Format("{0:X}", (object)gView.sCustomNodeAuthSettings.nNodeIdLength);
                }
                // The retry count is written on the enabled path whether or not any source block
                // ran.
                gView.sCustomNodeAuthSettings.nRetryCnt = nNode.Policy.oCustomNodeID.nRetryCnt;
                ExportNodeParam["NODE_CUST_READ_RETRY_CNT"] = "0x" + string.Format("{0:X}", (object)gView.sCustomNodeAuthSettings.nRetryCnt);
            }
            // Masks bit 1 of PDMCTL but does not shift it, so the stored value is 0 or 2, not 0 or
            // 1. Only zero versus nonzero matters for the label: 0 gives "two", anything else
            // gives "four".
            gView.sPDMSettings.nNumSlotsPDM0 = (byte)((uint)nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & 2U);
            if (gView.sPDMSettings.nNumSlotsPDM0 == (byte)0)
                ExportNodeParam["NODE_PDM0_NUM_SLOTS"] = "two";
            else
                ExportNodeParam["NODE_PDM0_NUM_SLOTS"] = "four";
            // Same pattern for PDM1 with bit 3. The stored value is 0 or 8, and the label follows
            // zero versus nonzero.
            gView.sPDMSettings.nNumSlotsPDM1 = (byte)((uint)nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & 8U);
            if (gView.sPDMSettings.nNumSlotsPDM1 == (byte)0)
                ExportNodeParam["NODE_PDM1_NUM_SLOTS"] = "two";
            else
                ExportNodeParam["NODE_PDM1_NUM_SLOTS"] = "four";
            // Bit 4 of PDMCTL drives the high-pass filter flag, stored as 1 or 0 with a matching
            // "true"/"false" label.
            if (((int)nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & 16) != 0)
            {
                gView.sPDMSettings.bHPFUse = (byte)1;
                ExportNodeParam["NODE_HPF_USE"] = "true";
            }
            else
            {
                gView.sPDMSettings.bHPFUse = (byte)0;
                ExportNodeParam["NODE_HPF_USE"] = "false";
            }
            // Bits 5 and 6 are shifted down to give 0 to 3. 0 maps to "force_mono", 1 to "half",
            // and both 2 and 3 to "full". For example, PDMCTL 0x40 gives (0x40 & 0x60) >> 5 = 2,
            // which is "full".
            gView.sPDMSettings.nPDMrate = (byte)(((int)nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & 96) >> 5);
            if (gView.sPDMSettings.nPDMrate == (byte)0)
                ExportNodeParam["NODE_PDM_RATE"] = "force_mono";
            else if (gView.sPDMSettings.nPDMrate == (byte)1)
                ExportNodeParam["NODE_PDM_RATE"] = "half";
            else
                ExportNodeParam["NODE_PDM_RATE"] = "full";
            // The next four flags come from single bits of PDMCTL2: bit 5 for clock inversion, bit
            // 4 for the alternate clock, bit 2 for PDM0 edge order and bit 3 for PDM1 edge order.
            if (((int)nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 & 32) != 0)
            {
                gView.sPDMSettings.bPDMInvClk = (byte)1;
                ExportNodeParam["NODE_PDM_INV_CLK"] = "true";
            }
            else
            {
                gView.sPDMSettings.bPDMInvClk = (byte)0;
                ExportNodeParam["NODE_PDM_INV_CLK"] = "false";
            }
            // Bit 4 of PDMCTL2 is also one of the tests that decide how GPIO7 is used, further
            // down.
            if (((int)nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 & 16) != 0)
            {
                gView.sPDMSettings.bPDMAltClk = (byte)1;
                ExportNodeParam["NODE_PDM_ALT_CLK"] = "true";
            }
            else
            {
                gView.sPDMSettings.bPDMAltClk = (byte)0;
                ExportNodeParam["NODE_PDM_ALT_CLK"] = "false";
            }
            if (((int)nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 & 4) != 0)
            {
                gView.sPDMSettings.bPDM0FallingEdgeFrst = (byte)1;
                ExportNodeParam["NODE_PDM0_FALLING_EDGE_FIRST"] = "true";
            }
            else
            {
                gView.sPDMSettings.bPDM0FallingEdgeFrst = (byte)0;
                ExportNodeParam["NODE_PDM0_FALLING_EDGE_FIRST"] = "false";
            }
            if (((int)nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 & 8) != 0)
            {
                gView.sPDMSettings.bPDM1FallingEdgeFrst = (byte)1;
                ExportNodeParam["NODE_PDM1_FALLING_EDGE_FIRST"] = "true";
            }
            else
            {
                gView.sPDMSettings.bPDM1FallingEdgeFrst = (byte)0;
                ExportNodeParam["NODE_PDM1_FALLING_EDGE_FIRST"] = "false";
            }
            // The low two bits of PDMCTL2 select the destination. 0 and 3 both export "disable", 1
            // is "to_slave_node" and 2 is "to_master_node". The stored byte keeps the raw value,
            // so a 3 stays 3 on gView.
            gView.sPDMSettings.ePDMDestination = (byte)((uint)nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 & 3U);
            if (gView.sPDMSettings.ePDMDestination == (byte)0)
                ExportNodeParam["NODE_PDM_DESTINATION"] = "disable";
            else if (gView.sPDMSettings.ePDMDestination == (byte)1)
                ExportNodeParam["NODE_PDM_DESTINATION"] = "to_slave_node";
            else if (gView.sPDMSettings.ePDMDestination == (byte)2)
                ExportNodeParam["NODE_PDM_DESTINATION"] = "to_master_node";
            else
                ExportNodeParam["NODE_PDM_DESTINATION"] = "disable";
            // The low three bits of I2SGCFG pick the TDM mode, 0 to 6, each with its own label.
            // The value 7 falls to the stereo label while gView still holds 7.
            gView.sI2SSettings.nTDMMode = (byte)((uint)nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 7U);
            if (gView.sI2SSettings.nTDMMode == (byte)0)
                ExportNodeParam["NODE_TDM_MODE"] = "RALDAREN_A2B_TDM_I2S_STEREO";
            else if (gView.sI2SSettings.nTDMMode == (byte)1)
                ExportNodeParam["NODE_TDM_MODE"] = "RALDAREN_A2B_TDM_TDM2";
            else if (gView.sI2SSettings.nTDMMode == (byte)2)
                ExportNodeParam["NODE_TDM_MODE"] = "RALDAREN_A2B_TDM_TDM4";
            else if (gView.sI2SSettings.nTDMMode == (byte)3)
                ExportNodeParam["NODE_TDM_MODE"] = "RALDAREN_A2B_TDM_TDM8";
            else if (gView.sI2SSettings.nTDMMode == (byte)4)
                ExportNodeParam["NODE_TDM_MODE"] = "RALDAREN_A2B_TDM_TDM12";
            else if (gView.sI2SSettings.nTDMMode == (byte)5)
                ExportNodeParam["NODE_TDM_MODE"] = "RALDAREN_A2B_TDM_TDM16";
            else if (gView.sI2SSettings.nTDMMode == (byte)6)
                ExportNodeParam["NODE_TDM_MODE"] = "RALDAREN_A2B_TDM_TDM32";
            else
                ExportNodeParam["NODE_TDM_MODE"] = "RALDAREN_A2B_TDM_I2S_STEREO";
            // Bit 4 is masked without shifting, so the field holds 0 or 16. 16 exports "0x10" and
            // 0 exports "0x20" (decimal 32). The stored number and the export therefore differ in
            // the 0 case.
            gView.sI2SSettings.nTDMChSize = (byte)((uint)nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 16U);
            if ((int)gView.sI2SSettings.nTDMChSize == 16)
                ExportNodeParam["NODE_TDM_CH_SIZE"] = "0x" + string.Format("{0:X}", (object)16);
            else
                ExportNodeParam["NODE_TDM_CH_SIZE"] = "0x" + string.Format("{0:X}", (object)32);
            // Bit 5 of I2SGCFG selects the sync mode. When set, the field stores the bit's own
            // value, 32, rather than 1.
            if (((int)nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 32) == 0)
            {
                gView.sI2SSettings.nSyncMode = (byte)0;
                ExportNodeParam["NODE_SYNC_MODE"] = "RALDAREN_A2B_SYNC_50PERC";
            }
            else
            {
                gView.sI2SSettings.nSyncMode = (byte)32;
                ExportNodeParam["NODE_SYNC_MODE"] = "RALDAREN_A2B_SYNC_PULSE";
            }
            // Bit 7 selects sync polarity. A clear bit exports "high" and a set bit exports "low".
            if (((int)nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 128) == 0)
            {
                gView.sI2SSettings.nSyncPolarity = (byte)0;
                ExportNodeParam["NODE_SYNC_POLARITY"] = "high";
            }
            else
            {
                gView.sI2SSettings.nSyncPolarity = (byte)1;
                ExportNodeParam["NODE_SYNC_POLARITY"] = "low";
            }
            // Bit 6 gives early sync and bit 3 gives serial receive on DTX1. Both are stored as 0
            // or 1.
            if (((int)nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 64) == 0)
            {
                gView.sI2SSettings.bEarlySync = (byte)0;
                ExportNodeParam["NODE_EARLY_SYNC"] = "false";
            }
            else
            {
                gView.sI2SSettings.bEarlySync = (byte)1;
                ExportNodeParam["NODE_EARLY_SYNC"] = "true";
            }
            if (((int)nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 8) == 0)
            {
                gView.sI2SSettings.bSerialRxOnDTx1 = (byte)0;
                ExportNodeParam["NODE_SERIAL_RX_ON_DTX1"] = "false";
            }
            else
            {
                gView.sI2SSettings.bSerialRxOnDTx1 = (byte)1;
                ExportNodeParam["NODE_SERIAL_RX_ON_DTX1"] = "true";
            }
            // These four flags come from I2SCFG, not I2SGCFG: bit 3 for transmit clock polarity,
            // bit 7 for receive clock polarity, bit 2 for transmit interleave and bit 6 for
            // receive interleave.
            if (((int)nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 8) == 0)
            {
                gView.sI2SSettings.nBclkTxPolarity = (byte)0;
                ExportNodeParam["NODE_BCLK_TRANSMITTER_POLARITY"] = "high";
            }
            else
            {
                gView.sI2SSettings.nBclkTxPolarity = (byte)1;
                ExportNodeParam["NODE_BCLK_TRANSMITTER_POLARITY"] = "low";
            }
            // As with sync polarity, a set bit is reported as "low" and a clear bit as "high".
            if (((int)nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 128) == 0)
            {
                gView.sI2SSettings.nBclkRxPolarity = (byte)0;
                ExportNodeParam["NODE_BCLK_RECEIVER_POLARITY"] = "high";
            }
            else
            {
                gView.sI2SSettings.nBclkRxPolarity = (byte)1;
                ExportNodeParam["NODE_BCLK_RECEIVER_POLARITY"] = "low";
            }
            if (((int)nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 4) == 0)
            {
                gView.sI2SSettings.bTXInterleave = (byte)0;
                ExportNodeParam["NODE_TRANS_INTERLEAVE"] = "false";
            }
            else
            {
                gView.sI2SSettings.bTXInterleave = (byte)1;
                ExportNodeParam["NODE_TRANS_INTERLEAVE"] = "true";
            }
            if (((int)nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 64) == 0)
            {
                gView.sI2SSettings.bRXInterleave = (byte)0;
                ExportNodeParam["NODE_RECEIVE_INTERLEAVE"] = "false";
            }
            else
            {
                gView.sI2SSettings.bRXInterleave = (byte)1;
                ExportNodeParam["NODE_RECEIVE_INTERLEAVE"] = "true";
            }
            // Only the low six bits form the offset, range 0 to 63. For example, TXOFFSET 0xC5
            // gives 5, exported "0x5". Bits 7 and 6 of the same register are read separately below
            // as tri-state flags.
            gView.sI2SSettings.nTxOffset = (byte)((uint)nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET & 63U);
            ExportNodeParam["NODE_TRANS_OFFSET"] = "0x" + string.Format("{0:X}", (object)gView.sI2SSettings.nTxOffset);
            // The receive offset uses the same six-bit mask on its own register and has no
            // tri-state bits.
            gView.sI2SSettings.nRxOffset = (byte)((uint)nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRXOFFSET & 63U);
            ExportNodeParam["NODE_RECEIVE_OFFSET"] = "0x" + string.Format("{0:X}", (object)gView.sI2SSettings.nRxOffset);
            // Bit 7 of TXOFFSET is the tri-state-before flag and bit 6 the tri-state-after flag,
            // so they never mix with the offset value above.
            if (((int)nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET & 128) == 0)
            {
                gView.sI2SSettings.bTriStateBeforeTx = (byte)0;
                ExportNodeParam["NODE_TRI_STATE_BEFORE_TRANS"] = "false";
            }
            else
            {
                gView.sI2SSettings.bTriStateBeforeTx = (byte)1;
                ExportNodeParam["NODE_TRI_STATE_BEFORE_TRANS"] = "true";
            }
            if (((int)nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET & 64) == 0)
            {
                gView.sI2SSettings.bTriStateAfterTx = (byte)0;
                ExportNodeParam["NODE_TRI_STATE_AFTER_TRANS"] = "false";
            }
            else
            {
                gView.sI2SSettings.bTriStateAfterTx = (byte)1;
                ExportNodeParam["NODE_TRI_STATE_AFTER_TRANS"] = "true";
            }
            // The byte cast stores the low 8 bits, while the export prints the full register
            // value.
            gView.sConfigCtrlSettings.nRespCycle = (byte)nNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS;
            ExportNodeParam["NODE_CTRL_RESP_CYCLE"] = "0x" + string.Format("{0:X}", (object)nNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS);
            // Unlike the response cycle, this export prints the truncated byte stored on gView.
            gView.sConfigCtrlSettings.nSlotFmt = (byte)nNode.oProperties.nCTLRegister.nREG_A2B_SLOTFMT;
            ExportNodeParam["NODE_CTRL_SLOT_FMT"] = "0x" + string.Format("{0:X}", (object)gView.sConfigCtrlSettings.nSlotFmt);
            // Bit 2 of PLLCTL, shifted to 0 or 1, chooses between the two time-base labels.
            gView.sConfigCtrlSettings.nPLLTimeBase = (byte)(((int)nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL & 4) >> 2);
            if (gView.sConfigCtrlSettings.nPLLTimeBase == (byte)0)
                ExportNodeParam["NODE_CTRL_PLL_TIMEBASE"] = "raldaren_a2b_MPLLTimeBase_384khz";
            else
                ExportNodeParam["NODE_CTRL_PLL_TIMEBASE"] = "raldaren_a2b_MPLLTimeBase_480khz";
            // The low two bits of PLLCTL select the bit-clock rate. 0 and 1 have their own labels,
            // and both 2 and 3 export the 4096 kHz label.
            gView.sConfigCtrlSettings.nBCLKRate = (byte)((uint)nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL & 3U);
            if (gView.sConfigCtrlSettings.nBCLKRate == (byte)0)
                ExportNodeParam["NODE_CTRL_BCLK_RATE"] = "raldaren_a2b_BCLKRate_48";
            else if (gView.sConfigCtrlSettings.nBCLKRate == (byte)1)
                ExportNodeParam["NODE_CTRL_BCLK_RATE"] = "raldaren_a2b_BCLKRate_32";
            else
                ExportNodeParam["NODE_CTRL_BCLK_RATE"] = "raldaren_a2b_BCLKRate_4096khz";
            // Upstream and downstream slot counts are stored as bytes, while the exports use the
            // full register values.
            gView.sConfigCtrlSettings.nPassUpSlots = (byte)nNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS;
            ExportNodeParam["NODE_CTRL_PASSUP_SLOTS"] = "0x" + string.Format("{0:X}", (object)nNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS);
            gView.sConfigCtrlSettings.nPassDwnSlots = (byte)nNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS;
            ExportNodeParam["NODE_CTRL_PASSDWN_SLOTS"] = "0x" + string.Format("{0:X}", (object)nNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS);
            // Bit 1 of I2CCFG sets the I2C early-acknowledge flag.
            if (((int)nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG & 2) != 0)
            {
                gView.sConfigCtrlSettings.bI2CEarlyAck = (byte)1;
                ExportNodeParam["NODE_CTRL_I2C_EARLY_ACK"] = "true";
            }
            else
            {
                gView.sConfigCtrlSettings.bI2CEarlyAck = (byte)0;
                ExportNodeParam["NODE_CTRL_I2C_EARLY_ACK"] = "false";
            }
            // The data-control register is copied as a byte and exported from that byte.
            gView.sConfigCtrlSettings.nDatctrl = (byte)nNode.oProperties.nCTLRegister.nREG_A2B_DATCTL;
            ExportNodeParam["NODE_CTRL_DAT_CTRL"] = "0x" + string.Format("{0:X}", (object)gView.sConfigCtrlSettings.nDatctrl);
            // Each GPIO pin is decided with the same priority. Output enable is checked first and
            // wins over input enable. If neither is set the pin is "disabled". Usage codes are 0
            // for input, 1 for output and 2 for disabled. Pins 1 to 7 add tests for alternate
            // functions ahead of these.
            if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 1) == 0)
            {
                // Input enable is only looked at when output enable is clear. A pin with both bits
                // set is reported as output.
                if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 1) == 0)
                {
                    // byte.Parse of "2" just yields the number 2. The parse round trip has no
                    // other effect.
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO0PinUsage = byte.Parse(2U.ToString());
                    ExportNodeParam["NODE_GPIO0_USAGE"] = "disabled";
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO0PinUsage = byte.Parse(0U.ToString());
                    ExportNodeParam["NODE_GPIO0_USAGE"] = "input";
                    // Interrupt enable and polarity keys are written only for pins set as input.
                    // For output or disabled pins those keys and gView fields are left as they
                    // were.
                    if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 1) == 0)
                    {
                        gView.sGPIOSettings.sPinIntConfig.bGPIO0Interrupt = (byte)0;
                        ExportNodeParam["NODE_GPIO0_INTERRUPT_ENABLE"] = "false";
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinIntConfig.bGPIO0Interrupt = (byte)1;
                        ExportNodeParam["NODE_GPIO0_INTERRUPT_ENABLE"] = "true";
                    }
                    // A set PINTINV bit is reported as "low" and a clear bit as "high", the same
                    // convention used for the other polarity fields.
                    if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 1) == 0)
                    {
                        gView.sGPIOSettings.sPinIntConfig.bGPIO0IntPolarity = (byte)0;
                        ExportNodeParam["NODE_GPIO0_INTERRUPT_POLARITY"] = "high";
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinIntConfig.bGPIO0IntPolarity = (byte)1;
                        ExportNodeParam["NODE_GPIO0_INTERRUPT_POLARITY"] = "low";
                    }
                }
            }
            else
            {
                // An output pin exports its level from the matching GPIODAT bit. The value key
                // exists only for output pins.
                gView.sGPIOSettings.sPinMuxSettings.bGPIO0PinUsage = byte.Parse(1U.ToString());
                ExportNodeParam["NODE_GPIO0_USAGE"] = "output";
                // Bit 0 of GPIODAT holds GPIO0's output level. Pin n uses bit n, for example GPIO3
                // uses mask 8.
                if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 1) == 0)
                {
                    gView.sGPIOSettings.sOutPinVal.bGPIO0Val = (byte)0;
                    ExportNodeParam["NODE_GPIO0_VALUE"] = "low";
                }
                else
                {
                    gView.sGPIOSettings.sOutPinVal.bGPIO0Val = (byte)1;
                    ExportNodeParam["NODE_GPIO0_VALUE"] = "high";
                }
            }
            // For GPIO1, bit 7 of CLK1CFG is tested first. When it is set the pin is reported as
            // "clk1" with usage code 3, and the GPIO enable bits are not read at all.
            if (((int)nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG & 128) >> 7 == 0)
            {
                if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 2) == 0)
                {
                    if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 2) == 0)
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage = byte.Parse(2U.ToString());
                        ExportNodeParam["NODE_GPIO1_USAGE"] = "disabled";
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage = byte.Parse(0U.ToString());
                        ExportNodeParam["NODE_GPIO1_USAGE"] = "input";
                        if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 2) == 0)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO1Interrupt = (byte)0;
                            ExportNodeParam["NODE_GPIO1_INTERRUPT_ENABLE"] = "false";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO1Interrupt = (byte)1;
                            ExportNodeParam["NODE_GPIO1_INTERRUPT_ENABLE"] = "true";
                        }
                        if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 2) == 0)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO1IntPolarity = (byte)0;
                            ExportNodeParam["NODE_GPIO1_INTERRUPT_POLARITY"] = "high";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO1IntPolarity = (byte)1;
                            ExportNodeParam["NODE_GPIO1_INTERRUPT_POLARITY"] = "low";
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage = byte.Parse(1U.ToString());
                    ExportNodeParam["NODE_GPIO1_USAGE"] = "output";
                    if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 2) == 0)
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO1Val = (byte)0;
                        ExportNodeParam["NODE_GPIO1_VALUE"] = "low";
                    }
                    else
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO1Val = (byte)1;
                        ExportNodeParam["NODE_GPIO1_VALUE"] = "high";
                    }
                }
            }
            else
            {
                // In the clock-output case only the usage key is written. The pin's interrupt and
                // value keys keep their earlier contents.
                gView.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage = (byte)3;
                ExportNodeParam["NODE_GPIO1_USAGE"] = "clk1";
            }
            // GPIO2 follows the same rule with bit 7 of CLK2CFG, reporting "clk2" when set.
            if (((int)nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG & 128) >> 7 == 0)
            {
                if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 4) == 0)
                {
                    if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 4) == 0)
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage = byte.Parse(2U.ToString());
                        ExportNodeParam["NODE_GPIO2_USAGE"] = "disabled";
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage = byte.Parse(0U.ToString());
                        ExportNodeParam["NODE_GPIO2_USAGE"] = "input";
                        if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 4) == 0)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO2Interrupt = (byte)0;
                            ExportNodeParam["NODE_GPIO2_INTERRUPT_ENABLE"] = "false";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO2Interrupt = (byte)1;
                            ExportNodeParam["NODE_GPIO2_INTERRUPT_ENABLE"] = "true";
                        }
                        if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 4) == 0)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO2IntPolarity = (byte)0;
                            ExportNodeParam["NODE_GPIO2_INTERRUPT_POLARITY"] = "high";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO2IntPolarity = (byte)1;
                            ExportNodeParam["NODE_GPIO2_INTERRUPT_POLARITY"] = "low";
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage = byte.Parse(1U.ToString());
                    ExportNodeParam["NODE_GPIO2_USAGE"] = "output";
                    if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 4) == 0)
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO2Val = (byte)0;
                        ExportNodeParam["NODE_GPIO2_VALUE"] = "low";
                    }
                    else
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO2Val = (byte)1;
                        ExportNodeParam["NODE_GPIO2_VALUE"] = "high";
                    }
                }
            }
            else
            {
                gView.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage = (byte)3;
                ExportNodeParam["NODE_GPIO2_USAGE"] = "clk2";
            }
            // GPIO3 is taken by the bit clock when bit 0 of I2SCFG is set, and the GPIO registers
            // are ignored in that case.
            if (((int)nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 1) == 0)
            {
                if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 8) == 0)
                {
                    if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 8) == 0)
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage = byte.Parse(2U.ToString());
                        ExportNodeParam["NODE_GPIO3_USAGE"] = "disabled";
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage = byte.Parse(0U.ToString());
                        ExportNodeParam["NODE_GPIO3_USAGE"] = "input";
                        if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 8) == 0)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO3Interrupt = (byte)0;
                            ExportNodeParam["NODE_GPIO3_INTERRUPT_ENABLE"] = "false";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO3Interrupt = (byte)1;
                            ExportNodeParam["NODE_GPIO3_INTERRUPT_ENABLE"] = "true";
                        }
                        if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 8) == 0)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO3IntPolarity = (byte)0;
                            ExportNodeParam["NODE_GPIO3_INTERRUPT_POLARITY"] = "high";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO3IntPolarity = (byte)1;
                            ExportNodeParam["NODE_GPIO3_INTERRUPT_POLARITY"] = "low";
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage = byte.Parse(1U.ToString());
                    ExportNodeParam["NODE_GPIO3_USAGE"] = "output";
                    if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 8) == 0)
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO3Val = (byte)0;
                        ExportNodeParam["NODE_GPIO3_VALUE"] = "low";
                    }
                    else
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO3Val = (byte)1;
                        ExportNodeParam["NODE_GPIO3_VALUE"] = "high";
                    }
                }
            }
            else
            {
                // Alternate use is code 3 here, as with the clock outputs.
                gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage = (byte)3;
                ExportNodeParam["NODE_GPIO3_USAGE"] = "bclk";
            }
            // GPIO4 becomes the frame clock ("lrclk", code 3) when bit 1 of I2SCFG is set.
            if (((int)nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 2) == 0)
            {
                if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 16) == 0)
                {
                    if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 16) == 0)
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage = byte.Parse(2U.ToString());
                        ExportNodeParam["NODE_GPIO4_USAGE"] = "disabled";
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage = byte.Parse(0U.ToString());
                        ExportNodeParam["NODE_GPIO4_USAGE"] = "input";
                        if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 16) == 0)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO4Interrupt = (byte)0;
                            ExportNodeParam["NODE_GPIO4_INTERRUPT_ENABLE"] = "false";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO4Interrupt = (byte)1;
                            ExportNodeParam["NODE_GPIO4_INTERRUPT_ENABLE"] = "true";
                        }
                        if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 16) == 0)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO4IntPolarity = (byte)0;
                            ExportNodeParam["NODE_GPIO4_INTERRUPT_POLARITY"] = "high";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO4IntPolarity = (byte)1;
                            ExportNodeParam["NODE_GPIO4_INTERRUPT_POLARITY"] = "low";
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage = byte.Parse(1U.ToString());
                    ExportNodeParam["NODE_GPIO4_USAGE"] = "output";
                    if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 16) == 0)
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO4Val = (byte)0;
                        ExportNodeParam["NODE_GPIO4_VALUE"] = "low";
                    }
                    else
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO4Val = (byte)1;
                        ExportNodeParam["NODE_GPIO4_VALUE"] = "high";
                    }
                }
            }
            else
            {
                gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage = byte.Parse(3U.ToString());
                ExportNodeParam["NODE_GPIO4_USAGE"] = "lrclk";
            }
            // GPIO5 has two alternate functions with a fixed priority. Bit 0 of PDMCTL gives
            // "serial_data" (code 4) first. Otherwise bit 4 of I2SCFG gives "tdm_active" (code 3).
            // Only then are the GPIO bits read.
            if (((int)nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & 1) == 0)
            {
                // This test is reached only when the PDM bit is clear, so the PDM function wins if
                // both bits are set.
                if (((int)nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 16) == 0)
                {
                    if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 32) == 0)
                    {
                        if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 32) == 0)
                        {
                            gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage = byte.Parse(2U.ToString());
                            ExportNodeParam["NODE_GPIO5_USAGE"] = "disabled";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage = byte.Parse(0U.ToString());
                            ExportNodeParam["NODE_GPIO5_USAGE"] = "input";
                            if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 32) == 0)
                            {
                                gView.sGPIOSettings.sPinIntConfig.bGPIO5Interrupt = (byte)0;
                                ExportNodeParam["NODE_GPIO5_INTERRUPT_ENABLE"] = "false";
                            }
                            else
                            {
                                gView.sGPIOSettings.sPinIntConfig.bGPIO5Interrupt = (byte)1;
                                ExportNodeParam["NODE_GPIO5_INTERRUPT_ENABLE"] = "true";
                            }
                            if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 32) == 0)
                            {
                                gView.sGPIOSettings.sPinIntConfig.bGPIO5IntPolarity = (byte)0;
                                ExportNodeParam["NODE_GPIO5_INTERRUPT_POLARITY"] = "high";
                            }
                            else
                            {
                                gView.sGPIOSettings.sPinIntConfig.bGPIO5IntPolarity = (byte)1;
                                ExportNodeParam["NODE_GPIO5_INTERRUPT_POLARITY"] = "low";
                            }
                        }
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage = byte.Parse(1U.ToString());
                        ExportNodeParam["NODE_GPIO5_USAGE"] = "output";
                        if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 32) == 0)
                        {
                            gView.sGPIOSettings.sOutPinVal.bGPIO5Val = (byte)0;
                            ExportNodeParam["NODE_GPIO5_VALUE"] = "low";
                        }
                        else
                        {
                            gView.sGPIOSettings.sOutPinVal.bGPIO5Val = (byte)1;
                            ExportNodeParam["NODE_GPIO5_VALUE"] = "high";
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage = (byte)3;
                    ExportNodeParam["NODE_GPIO5_USAGE"] = "tdm_active";
                }
            }
            else
            {
                // Code 4 marks the first-priority alternate function for GPIO5, GPIO6 and GPIO7.
                gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage = (byte)4;
                ExportNodeParam["NODE_GPIO5_USAGE"] = "serial_data";
            }
            // GPIO6 mirrors GPIO5. Bit 2 of PDMCTL gives "serial_txd1" (code 4), else bit 5 of
            // I2SCFG gives "serial_rxd1" (code 3).
            if (((int)nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & 4) == 0)
            {
                if (((int)nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 32) == 0)
                {
                    if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 64) == 0)
                    {
                        if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 64) == 0)
                        {
                            gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage = byte.Parse(2U.ToString());
                            ExportNodeParam["NODE_GPIO6_USAGE"] = "disabled";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage = byte.Parse(0U.ToString());
                            ExportNodeParam["NODE_GPIO6_USAGE"] = "input";
                            if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 64) == 0)
                            {
                                gView.sGPIOSettings.sPinIntConfig.bGPIO6Interrupt = (byte)0;
                                ExportNodeParam["NODE_GPIO6_INTERRUPT_ENABLE"] = "false";
                            }
                            else
                            {
                                gView.sGPIOSettings.sPinIntConfig.bGPIO6Interrupt = (byte)1;
                                ExportNodeParam["NODE_GPIO6_INTERRUPT_ENABLE"] = "true";
                            }
                            if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 64) == 0)
                            {
                                gView.sGPIOSettings.sPinIntConfig.bGPIO6IntPolarity = (byte)0;
                                ExportNodeParam["NODE_GPIO6_INTERRUPT_POLARITY"] = "high";
                            }
                            else
                            {
                                gView.sGPIOSettings.sPinIntConfig.bGPIO6IntPolarity = (byte)1;
                                ExportNodeParam["NODE_GPIO6_INTERRUPT_POLARITY"] = "low";
                            }
                        }
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage = byte.Parse(1U.ToString());
                        ExportNodeParam["NODE_GPIO6_USAGE"] = "output";
                        if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 64) == 0)
                        {
                            gView.sGPIOSettings.sOutPinVal.bGPIO6Val = (byte)0;
                            ExportNodeParam["NODE_GPIO6_VALUE"] = "low";
                        }
                        else
                        {
                            gView.sGPIOSettings.sOutPinVal.bGPIO6Val = (byte)1;
                            ExportNodeParam["NODE_GPIO6_VALUE"] = "high";
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage = byte.Parse(3U.ToString());
                    ExportNodeParam["NODE_GPIO6_USAGE"] = "serial_rxd1";
                }
            }
            else
            {
                gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage = byte.Parse(4U.ToString());
                ExportNodeParam["NODE_GPIO6_USAGE"] = "serial_txd1";
            }
            // GPIO7 is "serial_txd0" (code 4) when bit 4 of I2SRRCTL is set, the same bit exported
            // later as the rate strobe.
            if (((int)nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & 16) == 0)
            {
                // Otherwise bit 4 of PDMCTL2, the same bit shown earlier as the alternate PDM
                // clock, makes GPIO7 "serial_rxd0" (code 3).
                if (((int)nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 & 16) == 0)
                {
                    if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 128) == 0)
                    {
                        if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 128) == 0)
                        {
                            gView.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage = byte.Parse(2U.ToString());
                            ExportNodeParam["NODE_GPIO7_USAGE"] = "disabled";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage = byte.Parse(0U.ToString());
                            ExportNodeParam["NODE_GPIO7_USAGE"] = "input";
                            if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 128) == 0)
                            {
                                gView.sGPIOSettings.sPinIntConfig.bGPIO7Interrupt = (byte)0;
                                ExportNodeParam["NODE_GPIO7_INTERRUPT_ENABLE"] = "false";
                            }
                            else
                            {
                                gView.sGPIOSettings.sPinIntConfig.bGPIO7Interrupt = (byte)1;
                                ExportNodeParam["NODE_GPIO7_INTERRUPT_ENABLE"] = "true";
                            }
                            if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 128) == 0)
                            {
                                gView.sGPIOSettings.sPinIntConfig.bGPIO7IntPolarity = (byte)0;
                                ExportNodeParam["NODE_GPIO7_INTERRUPT_POLARITY"] = "high";
                            }
                            else
                            {
                                gView.sGPIOSettings.sPinIntConfig.bGPIO7IntPolarity = (byte)1;
                                ExportNodeParam["NODE_GPIO7_INTERRUPT_POLARITY"] = "low";
                            }
                        }
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage = byte.Parse(1U.ToString());
                        ExportNodeParam["NODE_GPIO7_USAGE"] = "output";
                        if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 128) == 0)
                        {
                            gView.sGPIOSettings.sOutPinVal.bGPIO7Val = (byte)0;
                            ExportNodeParam["NODE_GPIO7_VALUE"] = "low";
                        }
                        else
                        {
                            gView.sGPIOSettings.sOutPinVal.bGPIO7Val = (byte)1;
                            ExportNodeParam["NODE_GPIO7_VALUE"] = "high";
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage = byte.Parse(3U.ToString());
                    ExportNodeParam["NODE_GPIO7_USAGE"] = "serial_rxd0";
                }
            }
            else
            {
                gView.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage = byte.Parse(4U.ToString());
                ExportNodeParam["NODE_GPIO7_USAGE"] = "serial_txd0";
            }
            // Bit 0 of PINCFG sets high GPIO drive strength.
            if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG & 1) == 0)
            {
                gView.sGPIOSettings.bHighDriveStrength = (byte)0;
                ExportNodeParam["NODE_USE_GPIO_HIGH_DRIVE"] = "false";
            }
            else
            {
                gView.sGPIOSettings.bHighDriveStrength = (byte)1;
                ExportNodeParam["NODE_USE_GPIO_HIGH_DRIVE"] = "true";
            }
            // The I2C drive-strength field and key are written only for the AD2328 part number.
            // For any other part both are left untouched.
            if (gView.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328)
            {
                if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG & 8) == 0)
                {
                    gView.sGPIOSettings.bI2CDriveStrength = (byte)0;
                    ExportNodeParam["NODE_USE_I2C_HIGH_DRIVE"] = "false";
                }
                else
                {
                    gView.sGPIOSettings.bI2CDriveStrength = (byte)1;
                    ExportNodeParam["NODE_USE_I2C_HIGH_DRIVE"] = "true";
                }
            }
            // Bit 4 of PINCFG gives IRQ polarity, exported as "high" or "low". Bit 5 gives IRQ
            // tri-state.
            if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG & 16) == 0)
            {
                gView.sGPIOSettings.bIRQInv = (byte)0;
                ExportNodeParam["NODE_USE_GPIO_IRQINV"] = "high";
            }
            else
            {
                gView.sGPIOSettings.bIRQInv = (byte)1;
                ExportNodeParam["NODE_USE_GPIO_IRQINV"] = "low";
            }
            if (((int)nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG & 32) == 0)
            {
                gView.sGPIOSettings.bIRQTriState = (byte)0;
                ExportNodeParam["NODE_USE_GPIO_IRQTRISTATE"] = "false";
            }
            else
            {
                gView.sGPIOSettings.bIRQTriState = (byte)1;
                ExportNodeParam["NODE_USE_GPIO_IRQTRISTATE"] = "true";
            }
            // Each set bit of INTMSK0, from bit 0 through bit 6, turns on one error interrupt as 1
            // and "enable". A clear bit gives 0 and "disable".
            if (((int)nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 1) != 0)
            {
                gView.sInterruptSettings.bReportHDCNTErr = (byte)1;
                ExportNodeParam["NODE_INTERRUPTS_HDCNTERR"] = "enable";
            }
            else
            {
                gView.sInterruptSettings.bReportHDCNTErr = (byte)0;
                ExportNodeParam["NODE_INTERRUPTS_HDCNTERR"] = "disable";
            }
            if (((int)nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 2) != 0)
            {
                gView.sInterruptSettings.bReportDDErr = (byte)1;
                ExportNodeParam["NODE_INTERRUPTS_DISCOVERYDATAERR"] = "enable";
            }
            else
            {
                gView.sInterruptSettings.bReportDDErr = (byte)0;
                ExportNodeParam["NODE_INTERRUPTS_DISCOVERYDATAERR"] = "disable";
            }
            if (((int)nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 4) != 0)
            {
                gView.sInterruptSettings.bReportCRCErr = (byte)1;
                ExportNodeParam["NODE_INTERRUPTS_CRCERR"] = "enable";
            }
            else
            {
                gView.sInterruptSettings.bReportCRCErr = (byte)0;
                ExportNodeParam["NODE_INTERRUPTS_CRCERR"] = "disable";
            }
            if (((int)nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 8) != 0)
            {
                gView.sInterruptSettings.bReportDataParityErr = (byte)1;
                ExportNodeParam["NODE_INTERRUPTS_DATAPARITYERR"] = "enable";
            }
            else
            {
                gView.sInterruptSettings.bReportDataParityErr = (byte)0;
                ExportNodeParam["NODE_INTERRUPTS_DATAPARITYERR"] = "disable";
            }
            if (((int)nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 16) != 0)
            {
                gView.sInterruptSettings.bReportPwrErr = (byte)1;
                ExportNodeParam["NODE_INTERRUPTS_POWERERR"] = "enable";
            }
            else
            {
                gView.sInterruptSettings.bReportPwrErr = (byte)0;
                ExportNodeParam["NODE_INTERRUPTS_POWERERR"] = "disable";
            }
            if (((int)nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 32) != 0)
            {
                gView.sInterruptSettings.bReportErrCntOverFlow = (byte)1;
                ExportNodeParam["NODE_INTERRUPTS_ERRORCNTOVERFLOW"] = "enable";
            }
            else
            {
                gView.sInterruptSettings.bReportErrCntOverFlow = (byte)0;
                ExportNodeParam["NODE_INTERRUPTS_ERRORCNTOVERFLOW"] = "disable";
            }
            if (((int)nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 64) != 0)
            {
                gView.sInterruptSettings.bReportSRFMissErr = (byte)1;
                ExportNodeParam["NODE_INTERRUPTS_SRFMISSERR"] = "enable";
            }
            else
            {
                gView.sInterruptSettings.bReportSRFMissErr = (byte)0;
                ExportNodeParam["NODE_INTERRUPTS_SRFMISSERR"] = "disable";
            }
            // INTMSK1 is read from bit 1 through bit 7 for GPIO1 to GPIO7 change interrupts. Bit 0
            // is not read, so no GPIO0 change key is written.
            if (((int)nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 2) != 0)
            {
                gView.sInterruptSettings.bReportGPIO1 = (byte)1;
                ExportNodeParam["NODE_INTERRUPTS_GPIO1CHANGE"] = "enable";
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO1 = (byte)0;
                ExportNodeParam["NODE_INTERRUPTS_GPIO1CHANGE"] = "disable";
            }
            if (((int)nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 4) != 0)
            {
                gView.sInterruptSettings.bReportGPIO2 = (byte)1;
                ExportNodeParam["NODE_INTERRUPTS_GPIO2CHANGE"] = "enable";
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO2 = (byte)0;
                ExportNodeParam["NODE_INTERRUPTS_GPIO2CHANGE"] = "disable";
            }
            if (((int)nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 8) != 0)
            {
                gView.sInterruptSettings.bReportGPIO3 = (byte)1;
                ExportNodeParam["NODE_INTERRUPTS_GPIO3CHANGE"] = "enable";
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO3 = (byte)0;
                ExportNodeParam["NODE_INTERRUPTS_GPIO3CHANGE"] = "disable";
            }
            if (((int)nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 16) != 0)
            {
                gView.sInterruptSettings.bReportGPIO4 = (byte)1;
                ExportNodeParam["NODE_INTERRUPTS_GPIO4CHANGE"] = "enable";
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO4 = (byte)0;
                ExportNodeParam["NODE_INTERRUPTS_GPIO4CHANGE"] = "disable";
            }
            if (((int)nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 32) != 0)
            {
                gView.sInterruptSettings.bReportGPIO5 = (byte)1;
                ExportNodeParam["NODE_INTERRUPTS_GPIO5CHANGE"] = "enable";
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO5 = (byte)0;
                ExportNodeParam["NODE_INTERRUPTS_GPIO5CHANGE"] = "disable";
            }
            if (((int)nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 64) != 0)
            {
                gView.sInterruptSettings.bReportGPIO6 = (byte)1;
                ExportNodeParam["NODE_INTERRUPTS_GPIO6CHANGE"] = "enable";
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO6 = (byte)0;
                ExportNodeParam["NODE_INTERRUPTS_GPIO6CHANGE"] = "disable";
            }
            if (((int)nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 128) != 0)
            {
                gView.sInterruptSettings.bReportGPIO7 = (byte)1;
                ExportNodeParam["NODE_INTERRUPTS_GPIO7CHANGE"] = "enable";
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO7 = (byte)0;
                ExportNodeParam["NODE_INTERRUPTS_GPIO7CHANGE"] = "disable";
            }
            // INTMSK2 is checked in the order bit 1, bit 0, bit 2, bit 3. The mapping is I2C
            // error, discovery complete, frame CRC error, then sub-node request.
            if (((int)nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 & 2) != 0)
            {
                gView.sInterruptSettings.bReportI2CErr = (byte)1;
                ExportNodeParam["NODE_INTERRUPTS_I2CERR"] = "enable";
            }
            else
            {
                gView.sInterruptSettings.bReportI2CErr = (byte)0;
                ExportNodeParam["NODE_INTERRUPTS_I2CERR"] = "disable";
            }
            if (((int)nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 & 1) != 0)
            {
                gView.sInterruptSettings.bDiscComplete = (byte)1;
                ExportNodeParam["NODE_INTERRUPTS_DISCOVERYCOMPLETE"] = "enable";
            }
            else
            {
                gView.sInterruptSettings.bDiscComplete = (byte)0;
                ExportNodeParam["NODE_INTERRUPTS_DISCOVERYCOMPLETE"] = "disable";
            }
            if (((int)nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 & 4) != 0)
            {
                gView.sInterruptSettings.bIntFrameCRCErr = (byte)1;
                ExportNodeParam["NODE_INTERRUPTS_FRAMECRCERR"] = "enable";
            }
            else
            {
                gView.sInterruptSettings.bIntFrameCRCErr = (byte)0;
                ExportNodeParam["NODE_INTERRUPTS_FRAMECRCERR"] = "disable";
            }
            if (((int)nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 & 8) != 0)
            {
                gView.sInterruptSettings.bSubNodeIntReq = (byte)1;
                ExportNodeParam["NODE_INTERRUPTS_SUBNODEINTERRUPT"] = "enable";
            }
            else
            {
                gView.sInterruptSettings.bSubNodeIntReq = (byte)0;
                ExportNodeParam["NODE_INTERRUPTS_SUBNODEINTERRUPT"] = "disable";
            }
            // Both arrays have eight slots so that pin index n can be used directly. Index 0 is
            // never filled or read, because the loop runs from 1 to 7.
            a2BgpiodPinConfigArray = new A2B_GPIOD_PIN_CONFIG[8];
            numArray = new ushort[8];
            // Each pin gets a fresh eight-entry array before the configs are gathered. The loop
            // then writes one 0/1 entry per bus bit into it, replacing any earlier mask array on
            // gView.
            gView.sGPIODSettings.sGPIOD1Config.abBusPortMask = new byte[8];
            gView.sGPIODSettings.sGPIOD2Config.abBusPortMask = new byte[8];
            gView.sGPIODSettings.sGPIOD3Config.abBusPortMask = new byte[8];
            gView.sGPIODSettings.sGPIOD4Config.abBusPortMask = new byte[8];
            gView.sGPIODSettings.sGPIOD5Config.abBusPortMask = new byte[8];
            gView.sGPIODSettings.sGPIOD6Config.abBusPortMask = new byte[8];
            gView.sGPIODSettings.sGPIOD7Config.abBusPortMask = new byte[8];
            // Pin configs are gathered into the array so that one loop can handle pins 1 to 7. The
            // assignments after the loop copy them back into gView, so edits reach gView whether
            // the config type is copied by value or shared by reference.
            a2BgpiodPinConfigArray[1] = gView.sGPIODSettings.sGPIOD1Config;
            a2BgpiodPinConfigArray[2] = gView.sGPIODSettings.sGPIOD2Config;
            a2BgpiodPinConfigArray[3] = gView.sGPIODSettings.sGPIOD3Config;
            a2BgpiodPinConfigArray[4] = gView.sGPIODSettings.sGPIOD4Config;
            a2BgpiodPinConfigArray[5] = gView.sGPIODSettings.sGPIOD5Config;
            a2BgpiodPinConfigArray[6] = gView.sGPIODSettings.sGPIOD6Config;
            a2BgpiodPinConfigArray[7] = gView.sGPIODSettings.sGPIOD7Config;
            // Each pin's bus mask register goes into the slot with the same index as its config.
            numArray[1] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD1MSK;
            numArray[2] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD2MSK;
            numArray[3] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD3MSK;
            numArray[4] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD4MSK;
            numArray[5] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD5MSK;
            numArray[6] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD6MSK;
            numArray[7] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD7MSK;
            // Pin indexes 1 to 7 double as bit positions in the enable and invert registers.
            for (int index = 1; index < 8; ++index)
            {
                // 1 << index selects the pin's bit. For example, index 3 tests mask 8 in GPIODEN,
                // and a set bit exports "true" under "NODE_GPIOD_3".
                if (((int)nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODEN & 1 << index) == 0)
                {
                    a2BgpiodPinConfigArray[index].bGPIODistance = (byte)0;
                    ExportNodeParam["NODE_GPIOD_" + index.ToString()] = "false";
                }
                else
                {
                    a2BgpiodPinConfigArray[index].bGPIODistance = (byte)1;
                    ExportNodeParam["NODE_GPIOD_" + index.ToString()] = "true";
                }
                // The invert flag uses the same bit position in GPIODINV.
                if (((int)nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODINV & 1 << index) == 0)
                {
                    a2BgpiodPinConfigArray[index].bGPIOSignalInv = (byte)0;
                    ExportNodeParam["NODE_GPIOD_" + index.ToString() + "_INVERT"] = "false";
                }
                else
                {
                    a2BgpiodPinConfigArray[index].bGPIOSignalInv = (byte)1;
                    ExportNodeParam["NODE_GPIOD_" + index.ToString() + "_INVERT"] = "true";
                }
                // Each of the eight low bits of the pin's mask register becomes one 0/1 byte in
                // abBusPortMask and one export key. 0 exports "no_reconfigure" and 1 exports
                // "reconfigure".
                a2BgpiodPinConfigArray[index].abBusPortMask[0] = (byte)((uint)numArray[index] & 1U);
                if (a2BgpiodPinConfigArray[index].abBusPortMask[0] == (byte)0)
                    ExportNodeParam["NODE_GPIOD_" + index.ToString() + "_BUS0"] = "no_reconfigure";
                else
                    ExportNodeParam["NODE_GPIOD_" + index.ToString() + "_BUS0"] = "reconfigure";
                // Each bit is masked, then shifted down to 0 or 1. For a mask register of 0x06,
                // bus 1 and bus 2 are "reconfigure" and the others are "no_reconfigure".
                a2BgpiodPinConfigArray[index].abBusPortMask[1] = (byte)(((int)numArray[index] & 2) >> 1);
                if (a2BgpiodPinConfigArray[index].abBusPortMask[1] == (byte)0)
                    ExportNodeParam["NODE_GPIOD_" + index.ToString() + "_BUS1"] = "no_reconfigure";
                else
                    ExportNodeParam["NODE_GPIOD_" + index.ToString() + "_BUS1"] = "reconfigure";
                a2BgpiodPinConfigArray[index].abBusPortMask[2] = (byte)(((int)numArray[index] & 4) >> 2);
                if (a2BgpiodPinConfigArray[index].abBusPortMask[2] == (byte)0)
                    ExportNodeParam["NODE_GPIOD_" + index.ToString() + "_BUS2"] = "no_reconfigure";
                else
                    ExportNodeParam["NODE_GPIOD_" + index.ToString() + "_BUS2"] = "reconfigure";
                a2BgpiodPinConfigArray[index].abBusPortMask[3] = (byte)(((int)numArray[index] & 8) >> 3);
                if (a2BgpiodPinConfigArray[index].abBusPortMask[3] == (byte)0)
                    ExportNodeParam["NODE_GPIOD_" + index.ToString() + "_BUS3"] = "no_reconfigure";
                else
                    ExportNodeParam["NODE_GPIOD_" + index.ToString() + "_BUS3"] = "reconfigure";
                a2BgpiodPinConfigArray[index].abBusPortMask[4] = (byte)(((int)numArray[index] & 16) >> 4);
                if (a2BgpiodPinConfigArray[index].abBusPortMask[4] == (byte)0)
                    ExportNodeParam["NODE_GPIOD_" + index.ToString() + "_BUS4"] = "no_reconfigure";
                else
                    ExportNodeParam["NODE_GPIOD_" + index.ToString() + "_BUS4"] = "reconfigure";
                a2BgpiodPinConfigArray[index].abBusPortMask[5] = (byte)(((int)numArray[index] & 32) >> 5);
                if (a2BgpiodPinConfigArray[index].abBusPortMask[5] == (byte)0)
                    ExportNodeParam["NODE_GPIOD_" + index.ToString() + "_BUS5"] = "no_reconfigure";
                else
                    ExportNodeParam["NODE_GPIOD_" + index.ToString() + "_BUS5"] = "reconfigure";
                a2BgpiodPinConfigArray[index].abBusPortMask[6] = (byte)(((int)numArray[index] & 64) >> 6);
                if (a2BgpiodPinConfigArray[index].abBusPortMask[6] == (byte)0)
                    ExportNodeParam["NODE_GPIOD_" + index.ToString() + "_BUS6"] = "no_reconfigure";
                else
                    ExportNodeParam["NODE_GPIOD_" + index.ToString() + "_BUS6"] = "reconfigure";
                // Bit 7 is the last bus. Bits above 7 of the ushort mask register are not
                // exported.
                a2BgpiodPinConfigArray[index].abBusPortMask[7] = (byte)(((int)numArray[index] & 128) >> 7);
                if (a2BgpiodPinConfigArray[index].abBusPortMask[7] == (byte)0)
                    ExportNodeParam["NODE_GPIOD_" + index.ToString() + "_BUS7"] = "no_reconfigure";
                else
                    ExportNodeParam["NODE_GPIOD_" + index.ToString() + "_BUS7"] = "reconfigure";
            }
            // Writing the array entries back completes the round trip, so gView holds the enable,
            // invert and bus-mask values set in the loop.
            gView.sGPIODSettings.sGPIOD1Config = a2BgpiodPinConfigArray[1];
            gView.sGPIODSettings.sGPIOD2Config = a2BgpiodPinConfigArray[2];
            gView.sGPIODSettings.sGPIOD3Config = a2BgpiodPinConfigArray[3];
            gView.sGPIODSettings.sGPIOD4Config = a2BgpiodPinConfigArray[4];
            gView.sGPIODSettings.sGPIOD5Config = a2BgpiodPinConfigArray[5];
            gView.sGPIODSettings.sGPIOD6Config = a2BgpiodPinConfigArray[6];
            gView.sGPIODSettings.sGPIOD7Config = a2BgpiodPinConfigArray[7];
            // Rate-control flags come from single bits of I2SRRCTL: bit 0 for valid-bit LSB, bit 1
            // for extra bit, bit 6 for extra channel, bit 5 for strobe direction and bit 4 for
            // strobe.
            gView.sI2SSettings.sI2SRateConfig.bRRValidBitLSB = (byte)((uint)nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & 1U);
            if (gView.sI2SSettings.sI2SRateConfig.bRRValidBitLSB == (byte)0)
                ExportNodeParam["NODE_RR_VALID_BIT_LSB"] = "false";
            else
                ExportNodeParam["NODE_RR_VALID_BIT_LSB"] = "true";
            gView.sI2SSettings.sI2SRateConfig.bRRValidBitExtraBit = (byte)(((int)nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & 2) >> 1);
            if (gView.sI2SSettings.sI2SRateConfig.bRRValidBitExtraBit == (byte)0)
                ExportNodeParam["NODE_RR_VALID_BIT_EXTRA_BIT"] = "false";
            else
                ExportNodeParam["NODE_RR_VALID_BIT_EXTRA_BIT"] = "true";
            gView.sI2SSettings.sI2SRateConfig.bRRValidBitExtraCh = (byte)(((int)nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & 64) >> 6);
            if (gView.sI2SSettings.sI2SRateConfig.bRRValidBitExtraCh == (byte)0)
                ExportNodeParam["NODE_RR_VALID_BIT_EXTRA_CH"] = "false";
            else
                ExportNodeParam["NODE_RR_VALID_BIT_EXTRA_CH"] = "true";
            gView.sI2SSettings.sI2SRateConfig.bRRStrobeDirection = (byte)(((int)nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & 32) >> 5);
            if (gView.sI2SSettings.sI2SRateConfig.bRRStrobeDirection == (byte)0)
                ExportNodeParam["NODE_RR_STROBE_DIR"] = "false";
            else
                ExportNodeParam["NODE_RR_STROBE_DIR"] = "true";
            // Bit 4 of I2SRRCTL is the same bit that made GPIO7 report "serial_txd0" earlier, so
            // the two exports agree.
            if (((int)nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & 16) == 0)
            {
                gView.sI2SSettings.sI2SRateConfig.bRRStrobe = (byte)0;
                ExportNodeParam["NODE_RR_STROBE"] = "false";
            }
            else
            {
                gView.sI2SSettings.sI2SRateConfig.bRRStrobe = (byte)1;
                ExportNodeParam["NODE_RR_STROBE"] = "true";
            }
            // Bit 5 of CLK1CFG gives the pre-divide flag, and bit 7 of the same register decided
            // GPIO1 usage earlier.
            gView.sClkOutSettings.bClk1PreDiv = (byte)(((int)nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG & 32) >> 5);
            if (gView.sClkOutSettings.bClk1PreDiv == (byte)0)
                ExportNodeParam["NODE_CLK1_PRE_DIVIDE"] = "false";
            else
                ExportNodeParam["NODE_CLK1_PRE_DIVIDE"] = "true";
            // The low four bits, 0 to 15, are stored as they are.
            gView.sClkOutSettings.bClk1Div = (byte)((uint)nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG & 15U);
            // The export shows the derived divide ratio 2 × (field + 1), not the raw field. A
            // field of 3 exports "8", and the range is 2 to 32.
            ExportNodeParam["NODE_CLK1_DIV"] = (2 * ((int)gView.sClkOutSettings.bClk1Div + 1)).ToString();
            // Bit 6 of CLK1CFG sets clock inversion.
            if (((int)nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG & 64) == 0)
            {
                gView.sClkOutSettings.bClk1Inv = (byte)0;
                ExportNodeParam["NODE_CLK1_INV"] = "false";
            }
            else
            {
                gView.sClkOutSettings.bClk1Inv = (byte)1;
                ExportNodeParam["NODE_CLK1_INV"] = "true";
            }
            // CLK2CFG uses the same bit layout and the same divide formula as CLK1CFG.
            gView.sClkOutSettings.bClk2PreDiv = (byte)(((int)nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG & 32) >> 5);
            if (gView.sClkOutSettings.bClk2PreDiv == (byte)0)
                ExportNodeParam["NODE_CLK2_PRE_DIVIDE"] = "false";
            else
                ExportNodeParam["NODE_CLK2_PRE_DIVIDE"] = "true";
            gView.sClkOutSettings.bClk2Div = (byte)((uint)nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG & 15U);
            // For example, a CLK2CFG low nibble of 0 exports "2" and 15 exports "32".
            ExportNodeParam["NODE_CLK2_DIV"] = (2 * ((int)gView.sClkOutSettings.bClk2Div + 1)).ToString();
            if (((int)nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG & 64) == 0)
            {
                gView.sClkOutSettings.bClk2Inv = (byte)0;
                ExportNodeParam["NODE_CLK2_INV"] = "false";
            }
            else
            {
                gView.sClkOutSettings.bClk2Inv = (byte)1;
                ExportNodeParam["NODE_CLK2_INV"] = "true";
            }
            // This group copies whole registers, keeping only the low byte. A register value of
            // 0x1F2 would store 0xF2 and export "0xF2", since the export is built from the stored
            // byte.
            gView.sRegSettings.nSWCTL = (byte)((uint)nNode.oProperties.nCTLRegister.nREG_A2B_SWCTL & (uint)byte.MaxValue);
            ExportNodeParam["NODE_REG_SWCTL"] = "0x" + string.Format("{0:X}", (object)gView.sRegSettings.nSWCTL);
            // PDMCTL is copied raw here as well as decoded field by field above, so the raw value
            // and the decoded fields come from the same source.
            gView.sRegSettings.nPDMCTL = (byte)((uint)nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & (uint)byte.MaxValue);
            ExportNodeParam["NODE_REG_PDMCTL"] = "0x" + string.Format("{0:X}", (object)gView.sRegSettings.nPDMCTL);
            gView.sRegSettings.nTESTMODE = (byte)((uint)nNode.oProperties.nPRBSRegister.nREG_A2B_TESTMODE & (uint)byte.MaxValue);
            ExportNodeParam["NODE_REG_TESTMODE"] = "0x" + string.Format("{0:X}", (object)gView.sRegSettings.nTESTMODE);
            gView.sRegSettings.nBECCTL = (byte)((uint)nNode.oProperties.nINTRegister.nREG_A2B_BECCTL & (uint)byte.MaxValue);
            ExportNodeParam["NODE_REG_BECCTL"] = "0x" + string.Format("{0:X}", (object)gView.sRegSettings.nBECCTL);
            gView.sRegSettings.nERRMGMT = (byte)((uint)nNode.oProperties.nI2CI2SRegister.nREG_A2B_ERRMGMT & (uint)byte.MaxValue);
            ExportNodeParam["NODE_REG_ERRMGMT"] = "0x" + string.Format("{0:X}", (object)gView.sRegSettings.nERRMGMT);
            gView.sRegSettings.nI2STEST = (byte)((uint)nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STEST & (uint)byte.MaxValue);
            ExportNodeParam["NODE_REG_I2STEST"] = "0x" + string.Format("{0:X}", (object)gView.sRegSettings.nI2STEST);
            gView.sRegSettings.nGENERR = (byte)((uint)nNode.oProperties.nINTRegister.nREG_A2B_GENERR & (uint)byte.MaxValue);
            ExportNodeParam["NODE_REG_GENERR"] = "0x" + string.Format("{0:X}", (object)gView.sRegSettings.nGENERR);
            gView.sRegSettings.nRAISE = (byte)((uint)nNode.oProperties.nINTRegister.nREG_A2B_RAISE & (uint)byte.MaxValue);
            ExportNodeParam["NODE_REG_RAISE"] = "0x" + string.Format("{0:X}", (object)gView.sRegSettings.nRAISE);
            gView.sRegSettings.nBMMCFG = (byte)((uint)nNode.oProperties.nCTLRegister.nREG_AD242X0_BMMCFG & (uint)byte.MaxValue);
            ExportNodeParam["NODE_REG_BMMCFG"] = "0x" + string.Format("{0:X}", (object)gView.sRegSettings.nBMMCFG);
            gView.sRegSettings.nPDMCTL2 = (byte)((uint)nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 & (uint)byte.MaxValue);
            ExportNodeParam["NODE_REG_PDMCTL2"] = "0x" + string.Format("{0:X}", (object)gView.sRegSettings.nPDMCTL2);
            gView.sRegSettings.nPLLCTL = (byte)((uint)nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL & (uint)byte.MaxValue);
            ExportNodeParam["NODE_REG_PLLCTL"] = "0x" + string.Format("{0:X}", (object)gView.sRegSettings.nPLLCTL);
            // The two transmit-control registers come from the tuning register group rather than
            // the control group.
            gView.sRegSettings.nTXACTL = (byte)((uint)nNode.oProperties.nTUNINGRegister.nREG_A2B_TXACTL & (uint)byte.MaxValue);
            ExportNodeParam["NODE_REG_TXACTL"] = "0x" + string.Format("{0:X}", (object)gView.sRegSettings.nTXACTL);
            gView.sRegSettings.nTXBCTL = (byte)((uint)nNode.oProperties.nTUNINGRegister.nREG_A2B_TXBCTL & (uint)byte.MaxValue);
            ExportNodeParam["NODE_REG_TXBCTL"] = "0x" + string.Format("{0:X}", (object)gView.sRegSettings.nTXBCTL);
            // The control register is the last raw register written before the stream lists.
            gView.sRegSettings.nCONTROL = (byte)((uint)nNode.oProperties.nCTLRegister.nREG_A2B_CONTROL & (uint)byte.MaxValue);
            ExportNodeParam["NODE_REG_CONTROL"] = "0x" + string.Format("{0:X}", (object)gView.sRegSettings.nCONTROL);
            // The stream count is written first so that consumers know how many indexed entry
            // groups follow. If an earlier, longer list left keys in a reused dictionary, those
            // higher indexes stay, because keys are never removed.
            ExportNodeParam["NODE_TDM_DNSTREAM_COUNT"] = nNode.DwnSourceStreamList.Count.ToString();
            // Each downstream source stream gets keys numbered by list position, starting at 0.
            for (int index = 0; index < nNode.DwnSourceStreamList.Count; ++index)
            {
                ExportNodeParam["NODE_TDM_DNSTREAM_" + index.ToString() + "_ID"] = nNode.DwnSourceStreamList[index].StreamID.ToString();
                ExportNodeParam["NODE_TDM_DNSTREAM_" + index.ToString() + "_NAME"] = nNode.DwnSourceStreamList[index].StreamName.ToString();
                ExportNodeParam["NODE_TDM_DNSTREAM_" + index.ToString() + "_CHANNEL_COUNT"] = nNode.DwnSourceStreamList[index].nNumCh.ToString();
                ExportNodeParam["NODE_TDM_DNSTREAM_" + index.ToString() + "_SLOT_COUNT"] = nNode.DwnSourceStreamList[index].nNumSlots.ToString();
                ExportNodeParam["NODE_TDM_DNSTREAM_" + index.ToString() + "_SAMPLE_WIDTH"] = nNode.DwnSourceStreamList[index].nWidth.ToString();
                ExportNodeParam["NODE_TDM_DNSTREAM_" + index.ToString() + "_SAMPLE_RATE"] = nNode.DwnSourceStreamList[index].SamplingRate.ToString();
                // The starting slot is looked up by stream name in the node's downstream
                // contribution index. The name must exist there for the export to get a value, and
                // the result is converted to int before formatting.
                int num1 = (int)nNode.DwnContributeSlotIndexByName[nNode.DwnSourceStreamList[index].StreamName];
                ExportNodeParam["NODE_TDM_DNSTREAM_" + index.ToString() + "_SLOT_STARTING_OFFSET"] = num1.ToString();
                // The type is fixed as "tdm" for every stream written by this loop.
                ExportNodeParam["NODE_TDM_DNSTREAM_" + index.ToString() + "_TYPE"] = "tdm";
            }
            // Upstream sink streams use the same key layout with an UPSTREAM prefix and their own
            // count.
            ExportNodeParam["NODE_TDM_UPSTREAM_COUNT"] = nNode.UpSinkStreamList.Count.ToString();
            for (int index = 0; index < nNode.UpSinkStreamList.Count; ++index)
            {
                ExportNodeParam["NODE_TDM_UPSTREAM_" + index.ToString() + "_ID"] = nNode.UpSinkStreamList[index].StreamID.ToString();
                ExportNodeParam["NODE_TDM_UPSTREAM_" + index.ToString() + "_NAME"] = nNode.UpSinkStreamList[index].StreamName.ToString();
                ExportNodeParam["NODE_TDM_UPSTREAM_" + index.ToString() + "_CHANNEL_COUNT"] = nNode.UpSinkStreamList[index].nNumCh.ToString();
                ExportNodeParam["NODE_TDM_UPSTREAM_" + index.ToString() + "_SLOT_COUNT"] = nNode.UpSinkStreamList[index].nNumSlots.ToString();
                ExportNodeParam["NODE_TDM_UPSTREAM_" + index.ToString() + "_SAMPLE_WIDTH"] = nNode.UpSinkStreamList[index].nWidth.ToString();
                ExportNodeParam["NODE_TDM_UPSTREAM_" + index.ToString() + "_SAMPLE_RATE"] = nNode.UpSinkStreamList[index].SamplingRate.ToString();
                // The upstream starting slot comes from the consume index, looked up by the
                // stream's name just as on the downstream side.
                int num2 = (int)nNode.UpConsumeSlotIndexByName[nNode.UpSinkStreamList[index].StreamName];
                ExportNodeParam["NODE_TDM_UPSTREAM_" + index.ToString() + "_SLOT_STARTING_OFFSET"] = num2.ToString();
                ExportNodeParam["NODE_TDM_UPSTREAM_" + index.ToString() + "_TYPE"] = "tdm";
            }
        }
    }
}
