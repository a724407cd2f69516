/*
 * Decodes one sub-node's policy settings and cached register values into two outputs at once: the
 * typed fields of gView and text entries in ExportNodeParam, keyed by fixed upper-case names. The
 * one static method walks the register groups in a fixed order: identity and authentication, I2S,
 * clock outputs, slots, I2C, GPIO pins, PDM, interrupts, GPIOD, raw registers, peripherals and
 * stream slot tables. Most settings are masked out of their register, stored in gView, and then
 * turned into text from that stored value. Several keys are written only on some branches, so a
 * reused dictionary can keep entries from an earlier call.
 */
using System.Collections.Generic;

using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.RegModel;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class SubNode_242x_Imex
    {
        /// <summary>
        /// Reads nNode and fills gView and ExportNodeParam in place; both are passed by ref, and
        /// the method never replaces the dictionary itself. Every write goes through the dictionary
        /// indexer, so an existing key is overwritten and a missing key is added. Fields of gView
        /// that no branch reaches keep the values the caller passed in. nNode.Policy,
        /// nNode.oProperties and the register groups inside it are dereferenced without null
        /// checks, so all of them must be set before the call.
        /// </summary>
        public static void GetSubNodeNCD(ref ADI_A2B_SUBNODE_NCD gView, A2bNode.ADI_A2B_NODE nNode, 
                                                 ref Dictionary<string, string> ExportNodeParam)
        {
            // NODE_CONFIG is set to "1" unconditionally, before any node value is read.
            ExportNodeParam["NODE_CONFIG"] = "1";
            gView.nNodeID = nNode.nID;
            // Addresses are written as "0x" plus at least two lowercase hex digits from the {0:x2}
            // format: node ID 5 gives "0x05" and 26 gives "0x1a". The number is not clipped first,
            // so a value above 0xff would print more digits.
            ExportNodeParam["NODE_ADDR"] = "0x" + string.Format("{0:x2}", nNode.nID);
            gView.nSrcNodeID = nNode.nA2BSrcNodeID;
            // The dependent node address uses the same "0x" plus {0:x2} format as NODE_ADDR, taken
            // from nA2BSrcNodeID.
            ExportNodeParam["DEPENDENT_NODE_ADDR"] = "0x" + string.Format("{0:x2}", nNode.nA2BSrcNodeID);
            gView.ePartNum = nNode.Policy.ePartNum;
            // ePartNum is an enum, as the AD2327/AD2328 comparison further down shows, so PART_NUM
            // holds the enum member's name rather than a number.
            ExportNodeParam["PART_NUM"] = nNode.Policy.ePartNum.ToString();
            // NodeName is taken from the policy only when gView has none, so a name already
            // present in the caller's struct wins over the policy name. The export entry always
            // comes from the gView value. If both names are null, the ToString call on the next
            // line throws NullReferenceException.
            if (gView.NodeName == null)
                gView.NodeName = nNode.Policy.NodeName;
            ExportNodeParam["NODE_NAME"] = gView.NodeName.ToString();
            // The bool is widened to a ushort 1 or 0, and IS_POWERED_LOCALLY is decided from that
            // number (anything above zero gives "Enable"), not from the policy bool directly.
            gView.bLocalPowered = nNode.Policy.bLocalPowered ? (ushort) 1 : (ushort) 0;
            ExportNodeParam["IS_POWERED_LOCALLY"] = gView.bLocalPowered > 0 ? "Enable" : "Disable";
            // bEnableAutoConfig is copied into gView but gets no export key in this method.
            gView.bEnableAutoConfig = nNode.Policy.bEnableAutoConfig;
            gView.bManualSlotConfig = nNode.Policy.bEnableManualSlotConfig;
            // A bool's ToString gives "True" or "False" with a capital first letter, unlike the
            // ENABLE/DISABLE texts used for most flags. The same key is written again before the
            // slot section, from the same policy flag.
            ExportNodeParam["MANUAL_SLOT_CONFIG"] = gView.bManualSlotConfig.ToString();

            // Identity values are cut to their low byte before they reach gView, so a vendor
            // register holding 0x1AD yields 0xAD. VENDOR_ID, PRODUCT_ID and CAPABILITY are
            // formatted from that cut byte, so their text never has more than two hex digits.
            gView.sAuthSettings.nVendorID = (byte) (nNode.oProperties.nIDRegister.nREG_A2B_VENDOR & 0xff);
            ExportNodeParam["VENDOR_ID"] = "0x" + string.Format("{0:x2}", gView.sAuthSettings.nVendorID);

            // The policy string "None" turns off the version value: the struct gets 0xFF and the
            // export gets the text "None" instead of anything read from the register. Any other
            // string takes the register path.
            if (nNode.Policy.sVersionNum == "None")
            {
                gView.sAuthSettings.nVersionID = 0xFF;
                ExportNodeParam["VERSION_NUM"] = "None";
            }
            else
            {
                gView.sAuthSettings.nVersionID = (byte)(nNode.oProperties.nIDRegister.nREG_A2B_VERSION & 0xff);
                // VERSION_NUM is formatted from the full register value, not from the masked byte
                // stored in gView. The two show the same digits as long as the register fits in
                // eight bits.
                ExportNodeParam["VERSION_NUM"] = "0x" + string.Format("{0:x2}", nNode.oProperties.nIDRegister.nREG_A2B_VERSION);
            }
            // Product ID and capability follow the vendor pattern: mask to the low byte, store,
            // then format the stored byte.
            gView.sAuthSettings.nProductID = (byte) (nNode.oProperties.nIDRegister.nREG_A2B_PRODUCT & 0xff);
            ExportNodeParam["PRODUCT_ID"] = "0x" + string.Format("{0:x2}", gView.sAuthSettings.nProductID);
            gView.sAuthSettings.nCapability = (byte) (nNode.oProperties.nIDRegister.nREG_A2B_CAPABILITY & 0xff);
            ExportNodeParam["CAPABILITY"] = "0x" + string.Format("{0:x2}", gView.sAuthSettings.nCapability);
            // bIgnoreAuth is copied as is, while ENABLE_AUTHENTICATION is built from its negation.
            // Ignoring authentication passes 0 to function_EnableDisable, and honouring it passes
            // 1.
            gView.sAuthSettings.bIgnoreAuth = nNode.Policy.bIgnoreNodeAuthentication;
            ExportNodeParam["ENABLE_AUTHENTICATION"] = A2bExportManager.function_EnableDisable(System.Convert.ToByte(!gView.sAuthSettings.bIgnoreAuth));
            // The encoder is used only in the custom node ID branch, to turn the node ID bytes
            // into text. With .NET's ASCIIEncoding, bytes above 0x7F decode to '?'.
            var ascii = new System.Text.ASCIIEncoding();
            // With custom node ID authentication off, every custom-ID field gets a fixed value and
            // every related key is still written, so this branch always leaves a full set of these
            // entries. The texts are fixed strings, not formatted from the stored numbers:
            // nDeviceAddr, nNodeIdLength, nReadMemAddrWidth, nReadMemAddr and nRetryCnt are stored
            // as 0, while their keys read "1".
            if (nNode.Policy.oCustomNodeID.bEnableNodeId == false)
            {
                // Convert.ToByte of a bool gives 0 for false and 1 for true. In this branch the
                // flag is known to be false, so the byte is 0.
                gView.sCustomNodeAuthSettings.bCustomNodeIdAuth = System.Convert.ToByte(nNode.Policy.oCustomNodeID.bEnableNodeId);
                ExportNodeParam["CUSTOM_NODE_ID_AUTH"] = A2bExportManager.function_EnableDisable(gView.sCustomNodeAuthSettings.bCustomNodeIdAuth);
                gView.sCustomNodeAuthSettings.bReadFrmMemory = 0;
                ExportNodeParam["READ_FROM_MEMORY"] = "DISABLE";
                gView.sCustomNodeAuthSettings.nDeviceAddr = 0x00;
                ExportNodeParam["DEVICE_ADDR"] = "1";
                // nNodeId gets a new one-byte array rather than being left as it was, so after
                // this branch the field always holds an array.
                gView.sCustomNodeAuthSettings.nNodeId = new byte[1];
                ExportNodeParam["NODE_ID"] = "1";
                gView.sCustomNodeAuthSettings.nNodeIdLength = 0x00;
                ExportNodeParam["NODE_ID_LENGTH"] = "1";
                gView.sCustomNodeAuthSettings.nReadMemAddrWidth = 0x00;
                ExportNodeParam["READ_MEM_ADDR_WIDTH"] = "1";
                gView.sCustomNodeAuthSettings.nReadMemAddr = 0x00000000;
                ExportNodeParam["READ_MEM_ADDR"] = "1";
                gView.sCustomNodeAuthSettings.bReadGpioPins = 0;
                ExportNodeParam["READ_GPIOPINS"] = "DISABLE";
                // The eight keys GPIOD0_VALUE to GPIOD7_VALUE are all set to HIGH here. They are
                // separate from the GPIODn and GPIODn_INV keys written by the GPIOD loop near the
                // end.
                for (var iiLp = 0; iiLp < 8; iiLp++)
                    ExportNodeParam["GPIOD" + iiLp + "_VALUE"] = "HIGH";
                gView.sCustomNodeAuthSettings.bReadFrmCommFw = 0;
                ExportNodeParam["READ_FROM_COMM_FIRMWARE"] = "DISABLE";
                // In this branch MAX_TIMEOUT is the decimal text "100". The mailbox branch below
                // writes the timeout in hex instead, where the same value would read "0x64".
                gView.sCustomNodeAuthSettings.nMaxTimeOut = 100;
                ExportNodeParam["MAX_TIMEOUT"] = "100";
                gView.sCustomNodeAuthSettings.nRetryCnt = 0;
                ExportNodeParam["RETRY_COUNT"] = "1";
            }
            else
            {
                // Custom node ID authentication is on here. The memory, GPIO-pin and mailbox
                // sources are each checked on their own, so any combination of them can be
                // exported. A source that is off writes only its flag and DISABLE text. Its detail
                // keys are not written in this call, so a reused dictionary keeps whatever it
                // already held for them.
                gView.sCustomNodeAuthSettings.bCustomNodeIdAuth = System.Convert.ToByte(nNode.Policy.oCustomNodeID.bEnableNodeId);
                ExportNodeParam["CUSTOM_NODE_ID_AUTH"] = A2bExportManager.function_EnableDisable(gView.sCustomNodeAuthSettings.bCustomNodeIdAuth);
                if (nNode.Policy.oCustomNodeID.bReadFromMem)
                {
                    gView.sCustomNodeAuthSettings.bReadFrmMemory = System.Convert.ToByte(nNode.Policy.oCustomNodeID.bReadFromMem);
                    ExportNodeParam["READ_FROM_MEMORY"] = "ENABLE";
                    // The memory device address, node ID length and address width go out as
                    // two-digit hex. READ_MEM_ADDR uses the same {0:x2} format, which widens as
                    // needed, so an address of 0x1A2B gives "0x1a2b".
                    gView.sCustomNodeAuthSettings.nDeviceAddr = nNode.Policy.oCustomNodeID.nMemDevAddr;
                    ExportNodeParam["DEVICE_ADDR"] = "0x" + string.Format("{0:x2}", gView.sCustomNodeAuthSettings.nDeviceAddr);
                    gView.sCustomNodeAuthSettings.nNodeId = nNode.Policy.oCustomNodeID.NodeId;
                    // NODE_ID is the node ID bytes decoded as ASCII text, not hex: the bytes 0x41
                    // 0x42 give "AB".
                    ExportNodeParam["NODE_ID"] = ascii.GetString(gView.sCustomNodeAuthSettings.nNodeId);
                    gView.sCustomNodeAuthSettings.nNodeIdLength = nNode.Policy.oCustomNodeID.nNodeIdLen;
                    ExportNodeParam["NODE_ID_LENGTH"] = "0x" + string.Format("{0:x2}", gView.sCustomNodeAuthSettings.nNodeIdLength);
                    gView.sCustomNodeAuthSettings.nReadMemAddrWidth = nNode.Policy.oCustomNodeID.nMemDevAddrWidth;
                    ExportNodeParam["READ_MEM_ADDR_WIDTH"] = "0x" + string.Format("{0:x2}", gView.sCustomNodeAuthSettings.nReadMemAddrWidth);
                    gView.sCustomNodeAuthSettings.nReadMemAddr = nNode.Policy.oCustomNodeID.nMemAddr;
                    ExportNodeParam["READ_MEM_ADDR"] = "0x" + string.Format("{0:x2}", gView.sCustomNodeAuthSettings.nReadMemAddr);
                }
                else
                {
                    gView.sCustomNodeAuthSettings.bReadFrmMemory = System.Convert.ToByte(nNode.Policy.oCustomNodeID.bReadFromMem);
                    ExportNodeParam["READ_FROM_MEMORY"] = "DISABLE";
                }
                // When the GPIO pins are a source, aGpioVal is read at indices 0 to 7, so the
                // policy array must hold at least eight values. Each value is turned into its
                // GPIODn_VALUE text by function_HighLow.
                if (nNode.Policy.oCustomNodeID.bReadFromGpio)
                {
                    gView.sCustomNodeAuthSettings.bReadGpioPins = System.Convert.ToByte(nNode.Policy.oCustomNodeID.bReadFromGpio);
                    ExportNodeParam["READ_GPIOPINS"] = "ENABLE";
                    for (var iiLp = 0; iiLp < 8; iiLp++)
                        ExportNodeParam["GPIOD" + iiLp + "_VALUE"] =
                            A2bExportManager.function_HighLow(nNode.Policy.oCustomNodeID.aGpioVal[iiLp]);
                }
                else
                {
                    gView.sCustomNodeAuthSettings.bReadGpioPins = System.Convert.ToByte(nNode.Policy.oCustomNodeID.bReadFromGpio);
                    ExportNodeParam["READ_GPIOPINS"] = "DISABLE";
                }
                if (nNode.Policy.oCustomNodeID.bReadFromMailbox)
                {
                    // The mailbox branch writes NODE_ID and NODE_ID_LENGTH from the same policy
                    // fields as the memory branch. When both sources are on, this later write
                    // leaves the same text. When neither is on, those two keys are not written in
                    // this call.
                    gView.sCustomNodeAuthSettings.bReadFrmCommFw = System.Convert.ToByte(nNode.Policy.oCustomNodeID.bReadFromMailbox);
                    ExportNodeParam["READ_FROM_COMM_FIRMWARE"] = "ENABLE";
                    gView.sCustomNodeAuthSettings.nMaxTimeOut = nNode.Policy.oCustomNodeID.nMaxTimeOut;
                    // Here the timeout is hex: 100 becomes "0x64", and a value of 300 would print
                    // as "0x12c" because {0:x2} sets only a minimum width.
                    ExportNodeParam["MAX_TIMEOUT"] = "0x" + string.Format("{0:x2}", gView.sCustomNodeAuthSettings.nMaxTimeOut);
                    gView.sCustomNodeAuthSettings.nNodeId = nNode.Policy.oCustomNodeID.NodeId;
                    ExportNodeParam["NODE_ID"] = ascii.GetString(gView.sCustomNodeAuthSettings.nNodeId);
                    gView.sCustomNodeAuthSettings.nNodeIdLength = nNode.Policy.oCustomNodeID.nNodeIdLen;
                    ExportNodeParam["NODE_ID_LENGTH"] = "0x" + string.Format("{0:x2}", gView.sCustomNodeAuthSettings.nNodeIdLength);
                }
                else
                {
                    gView.sCustomNodeAuthSettings.bReadFrmCommFw = System.Convert.ToByte(nNode.Policy.oCustomNodeID.bReadFromMailbox);
                    ExportNodeParam["READ_FROM_COMM_FIRMWARE"] = "DISABLE";
                }
                // The retry count is written whenever custom node ID authentication is on,
                // whatever sources are selected, in hex: 3 gives "0x03".
                gView.sCustomNodeAuthSettings.nRetryCnt = nNode.Policy.oCustomNodeID.nRetryCnt;
                ExportNodeParam["RETRY_COUNT"] = "0x" + string.Format("{0:x2}", gView.sCustomNodeAuthSettings.nRetryCnt);
            }

            // The low three bits of I2SGCFG select the TDM slot count from a fixed table: 0→2,
            // 1→4, 2→8, 3→12, 4→16, 5→20, 6→24, and 7 falls to the final else as 32. For I2SGCFG
            // 0x32 the field is 2, so NUM_TDM_SLOTS becomes "8".
            gView.sI2SSettings.nTDMMode = (byte) (nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0x07);
            if (gView.sI2SSettings.nTDMMode == 0x00)
                ExportNodeParam["NUM_TDM_SLOTS"] = "2";
            else if (gView.sI2SSettings.nTDMMode == 0x01)
                ExportNodeParam["NUM_TDM_SLOTS"] = "4";
            else if (gView.sI2SSettings.nTDMMode == 0x02)
                ExportNodeParam["NUM_TDM_SLOTS"] = "8";
            else if (gView.sI2SSettings.nTDMMode == 0x03)
                ExportNodeParam["NUM_TDM_SLOTS"] = "12";
            else if (gView.sI2SSettings.nTDMMode == 0x04)
                ExportNodeParam["NUM_TDM_SLOTS"] = "16";
            else if (gView.sI2SSettings.nTDMMode == 0x05)
                ExportNodeParam["NUM_TDM_SLOTS"] = "20";
            else if (gView.sI2SSettings.nTDMMode == 0x06)
                ExportNodeParam["NUM_TDM_SLOTS"] = "24";
            else
                ExportNodeParam["NUM_TDM_SLOTS"] = "32";

            // nTDMChSize keeps the masked bit in place rather than shifting it down, so it holds
            // 0x10 or 0x00, never 1. With I2SGCFG 0x32 it is 0x10 and TDM_CH_SIZE is "16"; a clear
            // bit gives "32".
            gView.sI2SSettings.nTDMChSize = (byte) (nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0x10);
            if (gView.sI2SSettings.nTDMChSize == 0x10)
                ExportNodeParam["TDM_CH_SIZE"] = "16";
            else
                ExportNodeParam["TDM_CH_SIZE"] = "32";

            // Like nTDMChSize, nSyncMode stores the bit at its register position, 0x20 or 0x00,
            // while the polarity, early-sync and DTx1 fields below store 0 or 1. I2SGCFG 0x32 has
            // bit 5 set, so TDM_SYNC is "Pulse".
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0x20) == 0x00)
            {
                gView.sI2SSettings.nSyncMode = (byte) 0x00;
                ExportNodeParam["TDM_SYNC"] = "50% Duty";
            }
            else
            {
                gView.sI2SSettings.nSyncMode = (byte)0x20;
                ExportNodeParam["TDM_SYNC"] = "Pulse";
            }

            // I2SGCFG bits 7, 6 and 3 are decoded in turn into sync polarity, early sync and the
            // DNSALV_IN_UPSALV_OUT option. Each set bit stores 1, and each clear bit stores 0,
            // with a two-way text. For 0x32 all three bits are clear, giving LOW, DISABLE and
            // DISABLE.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0x80) == 0x00)
            {
                gView.sI2SSettings.nSyncPolarity = (byte) 0x00;
                ExportNodeParam["TDM_SYNC_POLARITY"] = "LOW";
            }
            else
            {
                gView.sI2SSettings.nSyncPolarity = (byte) 0x01;
                ExportNodeParam["TDM_SYNC_POLARITY"] = "HIGH";
            }

            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0x40) == 0x00)
            {
                gView.sI2SSettings.bEarlySync = 0x00;
                ExportNodeParam["TDM_EARLY_SYNC"] = "DISABLE";
            }
            else
            {
                gView.sI2SSettings.bEarlySync = (byte) 0x01;
                ExportNodeParam["TDM_EARLY_SYNC"] = "ENABLE";
            }

            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0x08) == 0x00)
            {
                gView.sI2SSettings.bSerialRxOnDTx1 = (byte) 0x00;
                ExportNodeParam["DNSALV_IN_UPSALV_OUT"] = "DISABLE";
            }
            else
            {
                gView.sI2SSettings.bSerialRxOnDTx1 = (byte) 0x01;
                ExportNodeParam["DNSALV_IN_UPSALV_OUT"] = "ENABLE";
            }

            // The whole sync offset register is taken rather than a bit field. The struct gets it
            // cast to byte, while the text is formatted from the uncast register value.
            gView.sI2SSettings.nSyncOffset = (byte) nNode.oProperties.nI2CI2SRegister.nREG_A2B_SYNCOFFSET;
            ExportNodeParam["SYNC_OFFSET"] = "0x" + string.Format("{0:x2}", nNode.oProperties.nI2CI2SRegister.nREG_A2B_SYNCOFFSET);

            // I2SCFG bits 3 and 7 give the transmit and receive bit-clock polarities, and bits 2
            // and 6 give transmit and receive interleave. Its bits 0, 1, 4 and 5 are read again in
            // the GPIO section, where they switch GPIO3 to GPIO6 over to I2S uses.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0x08) == 0x00)
            {
                gView.sI2SSettings.nBclkTxPolarity = (byte) 0x00;
                ExportNodeParam["TDM_BCLK_TX_POL"] = "LOW";
            }
            else
            {
                gView.sI2SSettings.nBclkTxPolarity = (byte) 0x01;
                ExportNodeParam["TDM_BCLK_TX_POL"] = "HIGH";
            }

            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0x80) == 0x00)
            {
                gView.sI2SSettings.nBclkRxPolarity = (byte) 0x00;
                ExportNodeParam["TDM_BCLK_RX_POL"] = "LOW";
            }
            else
            {
                gView.sI2SSettings.nBclkRxPolarity = (byte) 0x01;
                ExportNodeParam["TDM_BCLK_RX_POL"] = "HIGH";
            }

            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0x04) == 0x00)
            {
                gView.sI2SSettings.bTXInterleave = (byte) 0x00;
                ExportNodeParam["TDM_TX_INTERLEAVE"] = "DISABLE";
            }
            else
            {
                gView.sI2SSettings.bTXInterleave = (byte) 0x01;
                ExportNodeParam["TDM_TX_INTERLEAVE"] = "ENABLE";
            }

            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0x40) == 0x00)
            {
                gView.sI2SSettings.bRXInterleave = (byte) 0x00;
                ExportNodeParam["TDM_RX_INTERLEAVE"] = "DISABLE";
            }
            else
            {
                gView.sI2SSettings.bRXInterleave = (byte) 0x01;
                ExportNodeParam["TDM_RX_INTERLEAVE"] = "ENABLE";
            }

            // The sampling rate comes from the low three bits of I2SRATE, tested one value at a
            // time. Codes 0 and 1 both give "48kHz", 2 gives "96Khz", 3 "192KHz", 5 "32Khz" and 6
            // "384kHz". Codes 4 and 7 match no branch, so nSamplingRate and SAMPLING_RATE keep
            // whatever they held before the call. For I2SRATE 0x4A the code is 2.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE & 0x07) == 0x00)
            {
                gView.sI2SSettings.sI2SRateConfig.nSamplingRate = (byte) 0x00;
                ExportNodeParam["SAMPLING_RATE"] = "48kHz";
            }
            else if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE & 0x07) == 0x05)
            {
                gView.sI2SSettings.sI2SRateConfig.nSamplingRate = (byte) 0x05;
                ExportNodeParam["SAMPLING_RATE"] = "32Khz";
            }
            else if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE & 0x07) == 0x06)
            {
                gView.sI2SSettings.sI2SRateConfig.nSamplingRate = (byte) 0x06;
                ExportNodeParam["SAMPLING_RATE"] = "384kHz";
            }
            else if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE & 0x07) == 0x01)
            {
                gView.sI2SSettings.sI2SRateConfig.nSamplingRate = (byte) 0x01;
                ExportNodeParam["SAMPLING_RATE"] = "48kHz";
            }
            else if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE & 0x07) == 0x02)
            {
                gView.sI2SSettings.sI2SRateConfig.nSamplingRate = (byte) 0x02;
                ExportNodeParam["SAMPLING_RATE"] = "96Khz";
            }
            else if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE & 0x07) == 0x03)
            {
                gView.sI2SSettings.sI2SRateConfig.nSamplingRate = (byte) 0x03;
                ExportNodeParam["SAMPLING_RATE"] = "192KHz";
            }

            // Bit 6 of I2SRATE sets bReduce, which is exported under MULTIPLY_SAMPLING_RATE. 0x4A
            // has this bit set, so the text is ENABLE.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE & 0x40) == 0x00)
            {
                gView.sI2SSettings.sI2SRateConfig.bReduce = (byte) 0x00;
                ExportNodeParam["MULTIPLY_SAMPLING_RATE"] = "DISABLE";
            }
            else
            {
                gView.sI2SSettings.sI2SRateConfig.bReduce = (byte) 0x01;
                ExportNodeParam["MULTIPLY_SAMPLING_RATE"] = "ENABLE";
            }

            // Four bits of I2SRRCTL (0, 1, 6 and 5) are each shifted down to 0 or 1 and exported
            // as one of two texts, 49.152MHz for 0 and 98.304MHz for 1. For example, I2SRRCTL 0x23
            // gives 1 for bits 0, 1 and 5 and 0 for bit 6.
            gView.sI2SSettings.sI2SRateConfig.bRRValidBitLSB =
                (byte) (nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & 0x01);
            if (gView.sI2SSettings.sI2SRateConfig.bRRValidBitLSB == 0x00)
                ExportNodeParam["SRC_LOW_BITS"] = "49.152MHz";
            else
                ExportNodeParam["SRC_LOW_BITS"] = "98.304MHz";
            
            // The >>> operator is the unsigned right shift. After masking with 0x02, shifting by 1
            // leaves 0 or 1, so the byte cast never loses data.
            gView.sI2SSettings.sI2SRateConfig.bRRValidBitExtraBit =
                (byte)((nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & 0x02) >>> 1);
            if (gView.sI2SSettings.sI2SRateConfig.bRRValidBitExtraBit == 0x00)
                ExportNodeParam["SRC_MID_BIT"] = "49.152MHz";
            else
                ExportNodeParam["SRC_MID_BIT"] = "98.304MHz";
            
            // Bit 6 is shifted down by 6 to give SRC_CH_BIT. Mask and shift must use the same bit,
            // or the result would always be 0.
            gView.sI2SSettings.sI2SRateConfig.bRRValidBitExtraCh =
                (byte)((nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & 0x40) >>> 6);
            if (gView.sI2SSettings.sI2SRateConfig.bRRValidBitExtraCh == 0x00)
                ExportNodeParam["SRC_CH_BIT"] = "49.152MHz";
            else
                ExportNodeParam["SRC_CH_BIT"] = "98.304MHz";
            
            // Bit 5 goes to bRRStrobeDirection. Note that bit 4 is decoded separately below as
            // bRRStrobe.
            gView.sI2SSettings.sI2SRateConfig.bRRStrobeDirection =
                (byte)((nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & 0x20) >>> 5);
            if (gView.sI2SSettings.sI2SRateConfig.bRRStrobeDirection == 0x00)
                ExportNodeParam["SRC_STROBE_DIRECTION"] = "49.152MHz";
            else
                ExportNodeParam["SRC_STROBE_DIRECTION"] = "98.304MHz";
            
            // Bits 5 to 3 of I2SRATE give the bit-clock rate code: the mask 0x38 and a shift by 3
            // turn 0x4A into 1, which reads "24.576MHz". Codes 0, 1, 2, 4 and 5 have their own
            // rates; 3, 6 and 7 all fall through to "Internal OSC".
            gView.sI2SSettings.sI2SRateConfig.nRBCLKRate =
                (byte) ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE & 0x38) >>> 3);

            if (gView.sI2SSettings.sI2SRateConfig.nRBCLKRate == 0x00)
                ExportNodeParam["BCLK_RATE"] = "12.288MHz";
            else if (gView.sI2SSettings.sI2SRateConfig.nRBCLKRate == 0x01)
                ExportNodeParam["BCLK_RATE"] = "24.576MHz";
            else if (gView.sI2SSettings.sI2SRateConfig.nRBCLKRate == 0x02)
                ExportNodeParam["BCLK_RATE"] = "36.864MHz";
            else if (gView.sI2SSettings.sI2SRateConfig.nRBCLKRate == 0x04)
                ExportNodeParam["BCLK_RATE"] = "49.152MHz";
            else if (gView.sI2SSettings.sI2SRateConfig.nRBCLKRate == 0x05)
                ExportNodeParam["BCLK_RATE"] = "73.728MHz";
            else
                ExportNodeParam["BCLK_RATE"] = "Internal OSC";

            // Bit 7 of I2SRATE is the SHARE_BUS_SLOT flag. Shifting it down before comparing gives
            // the same result as a plain mask test.
            if (((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE & 0x80) >>> 7) == 0x00)
            {
                gView.sI2SSettings.sI2SRateConfig.bShareBusSlot = (byte) 0x00;
                ExportNodeParam["SHARE_BUS_SLOT"] = "DISABLE";
            }
            else
            {
                gView.sI2SSettings.sI2SRateConfig.bShareBusSlot = (byte) 0x01;
                ExportNodeParam["SHARE_BUS_SLOT"] = "ENABLE";
            }

            // Bit 4 of I2SRRCTL drives both bRRStrobe here and, further down, whether GPIO7 is
            // reported as WORD_CLOCK_I2S2. One register bit therefore feeds two export keys.
            if (((nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & 0x10) >>> 4) == 0x00)
            {
                gView.sI2SSettings.sI2SRateConfig.bRRStrobe = (byte) 0x00;
                ExportNodeParam["SRC_BCLK_SYNC"] = "49.152MHz";
            }
            else
            {
                gView.sI2SSettings.sI2SRateConfig.bRRStrobe = (byte) 0x01;
                ExportNodeParam["SRC_BCLK_SYNC"] = "98.304MHz";
            }

            // Only the low two bits of I2SRRSOFFS are kept, so the offset is 0 to 3. Unlike most
            // entries it is written in plain decimal with no 0x prefix: 0x07 in the register gives
            // "3".
            gView.sI2SSettings.sI2SRateConfig.nRROffset =
                (byte) (nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRSOFFS & 0x03);
            ExportNodeParam["SRC_SYNC_OFFSET"] = "" + gView.sI2SSettings.sI2SRateConfig.nRROffset;
            
            // Each clock output is set by one CLKnCFG register. Bit 5 selects a pre-divider of 1
            // or 2, bits 3 to 0 a divider exported as 2 × (field + 1), bit 6 inversion, and bit 7,
            // read in the GPIO section, moves the clock onto a GPIO pin. CLK1CFG 0x63 gives
            // CLK1_PREDIV "2", CLK1_DIV "8" and CLK1_INV ENABLE.
            gView.sClkOutSettings.bClk1PreDiv =
                (byte) ((nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG & 0x20) >>> 5);
            if (gView.sClkOutSettings.bClk1PreDiv == 0x00)
                ExportNodeParam["CLK1_PREDIV"] = "1";
            else
                ExportNodeParam["CLK1_PREDIV"] = "2";

            gView.sClkOutSettings.bClk1Div =
                (byte) (nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG & 0x0F);
            // The divider field runs from 0 to 15, so CLK1_DIV is an even decimal number from 2 to
            // 32. gView keeps the raw field, not the divider: a field of 3 is stored as 3 and
            // exported as "8".
            ExportNodeParam["CLK1_DIV"] = "" + (2 * (gView.sClkOutSettings.bClk1Div + 1));
            
            // CLK1CFG bit 6 gives the inversion flag as 0 or 1.
            if (((nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG & 0x40) >>> 6) == 0x00)
            {
                gView.sClkOutSettings.bClk1Inv = (byte) 0x00;
                ExportNodeParam["CLK1_INV"] = "DISABLE";
            }
            else
            {
                gView.sClkOutSettings.bClk1Inv = (byte) 0x01;
                ExportNodeParam["CLK1_INV"] = "ENABLE";
            }

            // CLK2 is decoded from CLK2CFG in exactly the same way. Its bit 7 later decides
            // whether GPIO2 is reported as PDMCLK.
            gView.sClkOutSettings.bClk2PreDiv =
                (byte) ((nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG & 0x20) >>> 5);
            if (gView.sClkOutSettings.bClk2PreDiv == 0x00)
                ExportNodeParam["CLK2_PREDIV"] = "1";
            else
                ExportNodeParam["CLK2_PREDIV"] = "2";

            gView.sClkOutSettings.bClk2Div =
                (byte) (nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG & 0x0F);
            // The same 2 × (field + 1) rule applies: a CLK2CFG low nibble of 0 gives "2", and 0x0F
            // gives "32".
            ExportNodeParam["CLK2_DIV"] = "" + (2 * (gView.sClkOutSettings.bClk2Div + 1));

            if (((nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG & 0x40) >>> 6) == 0x00)
            {
                gView.sClkOutSettings.bClk2Inv = (byte) 0x00;
                ExportNodeParam["CLK2_INV"] = "DISABLE";
            }
            else
            {
                gView.sClkOutSettings.bClk2Inv = (byte) 0x01;
                ExportNodeParam["CLK2_INV"] = "ENABLE";
            }

            // The A-side cable length is exported in plain decimal through the {0} format, with no
            // prefix.
            gView.nAsideCableLen = nNode.Policy.nAsideCableLen;
            ExportNodeParam["ASIDE_CABLE_LENGTH"] = string.Format("{0}", gView.nAsideCableLen);

            // The UPMASK0–3 and DNMASK0–3 registers are spread into two 32-entry arrays of 0 or 1,
            // one entry per slot. Register n fills entries 8n to 8n+7, and bit ky goes to entry
            // 8n+ky. New arrays are allocated on every call, so no entries from a previous call
            // remain.
            gView.sConfigCtrlSettings.anUpstreamConsumeSlots = new byte[32];
            gView.sConfigCtrlSettings.anDwnstreamConsumeSlots = new byte[32];
            for (var ky = 0; ky < 8; ky++)
            {
                // Masking with 0x01 << ky and shifting back by ky isolates one bit as 0 or 1. For
                // example, UPMASK1 = 0x05 sets entries 8 and 10.
                gView.sConfigCtrlSettings.anUpstreamConsumeSlots[ky] =
                    (byte) ((nNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK0 & (0x01 << ky)) >> ky);
                gView.sConfigCtrlSettings.anUpstreamConsumeSlots[8 + ky] =
                    (byte) ((nNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK1 & (0x01 << ky)) >> ky);
                gView.sConfigCtrlSettings.anUpstreamConsumeSlots[16 + ky] =
                    (byte) ((nNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK2 & (0x01 << ky)) >> ky);
                gView.sConfigCtrlSettings.anUpstreamConsumeSlots[24 + ky] =
                    (byte) ((nNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK3 & (0x01 << ky)) >> ky);

                gView.sConfigCtrlSettings.anDwnstreamConsumeSlots[ky] =
                    (byte) ((nNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK0 & (0x01 << ky)) >> ky);
                gView.sConfigCtrlSettings.anDwnstreamConsumeSlots[8 + ky] =
                    (byte) ((nNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK1 & (0x01 << ky)) >> ky);
                gView.sConfigCtrlSettings.anDwnstreamConsumeSlots[16 + ky] =
                    (byte) ((nNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK2 & (0x01 << ky)) >> ky);
                gView.sConfigCtrlSettings.anDwnstreamConsumeSlots[24 + ky] =
                    (byte) ((nNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK3 & (0x01 << ky)) >> ky);
            }

            // With manual slot configuration on, UPOFFSET and DNOFFSET are stored as contribute
            // offsets under the *_OFFSET_CONTRIBUTE keys. Otherwise the same two registers go into
            // the additional-offset fields under the *_OFFSET_ADDITIONAL keys. Only one pair of
            // keys is written per call.
            ExportNodeParam["MANUAL_SLOT_CONFIG"] = nNode.Policy.bEnableManualSlotConfig.ToString();
            if (nNode.Policy.bEnableManualSlotConfig)
            {
                gView.sConfigCtrlSettings.nOffsetUpstrmContribute =
                    (byte) nNode.oProperties.nCTLRegister.nREG_AD242X0_UPOFFSET;
                ExportNodeParam["UP_OFFSET_CONTRIBUTE"] =
                    "0x" + string.Format("{0:x2}", gView.sConfigCtrlSettings.nOffsetUpstrmContribute);

                gView.sConfigCtrlSettings.nOffsetDwnstrmContribute =
                    (byte) nNode.oProperties.nCTLRegister.nREG_AD242X0_DNOFFSET;
                ExportNodeParam["DOWN_OFFSET_CONTRIBUTE"] =
                    "0x" + string.Format("{0:x2}", gView.sConfigCtrlSettings.nOffsetDwnstrmContribute);
            }
            else
            {
                gView.sConfigCtrlSettings.nAdditionalUpOffset =
                    (byte) nNode.oProperties.nCTLRegister.nREG_AD242X0_UPOFFSET;
                ExportNodeParam["UP_OFFSET_ADDITIONAL"] =
                    "0x" + string.Format("{0:x2}", gView.sConfigCtrlSettings.nAdditionalUpOffset);

                gView.sConfigCtrlSettings.nAdditionalDownOffset =
                    (byte) nNode.oProperties.nCTLRegister.nREG_AD242X0_DNOFFSET;
                ExportNodeParam["DOWN_OFFSET_ADDITIONAL"] =
                    "0x" + string.Format("{0:x2}", gView.sConfigCtrlSettings.nAdditionalDownOffset);
            }

            // Bit 7 of LDNSLOTS decides how the local downstream consume count is found, and it is
            // also exported as USE_DWN_CONSUME. When it is clear, the whole register cast to byte
            // is the count.
            gView.sConfigCtrlSettings.bUseDwnslotConsumeMasks =
                (byte)((nNode.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS & 0x80) >>> 7);
            if (gView.sConfigCtrlSettings.bUseDwnslotConsumeMasks == 0x00)
                ExportNodeParam["USE_DWN_CONSUME"] = "DISABLE";
            else
                ExportNodeParam["USE_DWN_CONSUME"] = "ENABLE";

            if (gView.sConfigCtrlSettings.bUseDwnslotConsumeMasks == 0x00)
            {
                gView.sConfigCtrlSettings.nLocalDwnSlotsConsume =
                    (byte) nNode.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS;
                ExportNodeParam["DOWN_SLOTS_CONSUME"] =
                    "0x" + string.Format("{0:x2}", gView.sConfigCtrlSettings.nLocalDwnSlotsConsume);
            }
            else
            {
                // When bit 7 is set, the count is the number of 1 entries in the downstream mask
                // array, each slot gets a DN_CONSUME_n key, and the low seven bits become the
                // additional downstream slot count. LDNSLOTS 0x84 with DNMASK0 0x03 and the other
                // masks 0 gives DOWN_SLOTS_CONSUME "0x02" and DOWN_SLOTS_ADDITIONAL "0x04".
                var iDnSlotContributeSum = 0;
                for (var ky = 0; ky < 32; ky++)
                {
                    iDnSlotContributeSum += gView.sConfigCtrlSettings.anDwnstreamConsumeSlots[ky];
                    if (gView.sConfigCtrlSettings.anDwnstreamConsumeSlots[ky] == 0x00)
                        ExportNodeParam["DN_CONSUME_" + ky] = "DISABLE";
                    else
                        ExportNodeParam["DN_CONSUME_" + ky] = "ENABLE";
                }

                // The sum is at most 32, so the byte cast cannot truncate it.
                gView.sConfigCtrlSettings.nLocalDwnSlotsConsume = (byte) iDnSlotContributeSum;
                ExportNodeParam["DOWN_SLOTS_CONSUME"] =
                    "0x" + string.Format("{0:x2}", gView.sConfigCtrlSettings.nLocalDwnSlotsConsume);

                gView.sConfigCtrlSettings.nSlotsforDwnstrmContribute =
                    (byte) (nNode.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS & 0x7F);
                ExportNodeParam["DOWN_SLOTS_ADDITIONAL"] =
                    "0x" + string.Format("{0:x2}", gView.sConfigCtrlSettings.nSlotsforDwnstrmContribute);
            }
            
            // The upstream contribute count is the whole LUPSLOTS register. The upstream consume
            // count, by contrast, is always derived from the mask bits below, with no enable bit
            // like LDNSLOTS bit 7, and every key from UP_CONSUME_0 to UP_CONSUME_31 is written on
            // each call.
            gView.sConfigCtrlSettings.nLocalUpSlotsContribute =
                (byte) nNode.oProperties.nCTLRegister.nREG_A2B_LUPSLOTS;
            ExportNodeParam["UP_SLOTS_CONTRIBUTE"] =
                "0x" + string.Format("{0:x2}", gView.sConfigCtrlSettings.nLocalUpSlotsContribute);

            var iUpSlotContributeSum = 0;
            for (var ky = 0; ky < 32; ky++)
            {
                iUpSlotContributeSum += gView.sConfigCtrlSettings.anUpstreamConsumeSlots[ky];
                if (gView.sConfigCtrlSettings.anUpstreamConsumeSlots[ky] == 0x00)
                    ExportNodeParam["UP_CONSUME_" + ky] = "DISABLE";
                else
                    ExportNodeParam["UP_CONSUME_" + ky] = "ENABLE";
            }

            // For example, UPMASK0 0xFF with the other upstream masks 0 gives a sum of 8, so
            // UP_SLOTS_CONSUME is "0x08".
            gView.sConfigCtrlSettings.nLocalUpSlotsConsume = (byte) iUpSlotContributeSum;
            ExportNodeParam["UP_SLOTS_CONSUME"] =
                "0x" + string.Format("{0:x2}", gView.sConfigCtrlSettings.nLocalUpSlotsConsume);
            
            // Response cycles, the pass-through slot counts and the broadcast slots are whole
            // registers cast to byte and exported as hex. The cast keeps only the low eight bits
            // of a wider value.
            gView.sConfigCtrlSettings.nRespCycle =
                (byte) nNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS;
            ExportNodeParam["RESP_CYCLE"] =
                "0x" + string.Format("{0:x2}", gView.sConfigCtrlSettings.nRespCycle);

            gView.sConfigCtrlSettings.nPassUpSlots =
                (byte) nNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS;
            ExportNodeParam["PASS_UP_SLOTS"] =
                "0x" + string.Format("{0:x2}", gView.sConfigCtrlSettings.nPassUpSlots);

            gView.sConfigCtrlSettings.nPassDwnSlots =
                (byte) nNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS;
            ExportNodeParam["PASS_DOWN_SLOTS"] =
                "0x" + string.Format("{0:x2}", gView.sConfigCtrlSettings.nPassDwnSlots);

            // I2CCFG bit 0 selects 100 or 400 kHz, bit 3 enables fast-mode plus, and bit 2 picks
            // the superframe rate text.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG & 0x01) == 0x00)
            {
                gView.sConfigCtrlSettings.nI2CFrequency = (byte) 0x00;
                ExportNodeParam["I2C_FREQ"] = "100Khz";
            }
            else
            {
                gView.sConfigCtrlSettings.nI2CFrequency = (byte) 0x01;
                ExportNodeParam["I2C_FREQ"] = "400KHz";
            }

            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG & 0x08) == 0x00)
            {
                gView.sConfigCtrlSettings.bEnI2cFstModePlus = (byte) 0x00;
                ExportNodeParam["EN_I2CFST_PLUS"] = "DISABLE";
            }
            else
            {
                gView.sConfigCtrlSettings.bEnI2cFstModePlus = (byte) 0x01;
                ExportNodeParam["EN_I2CFST_PLUS"] = "ENABLE";
            }

            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG & 0x04) == 0x00)
            {
                gView.sConfigCtrlSettings.nSuperFrameRate = (byte) 0x00;
                ExportNodeParam["SUPERFRAME_RATE"] = "10Mhz";
            }
            else
            {
                // When set, nSuperFrameRate stores the bit at its register position (0x04), not 1.
                gView.sConfigCtrlSettings.nSuperFrameRate = 0x04;
                ExportNodeParam["SUPERFRAME_RATE"] = "4Mhz";
            }

            gView.sConfigCtrlSettings.nBroadCastSlots =
                (byte) nNode.oProperties.nCTLRegister.nREG_A2B_BCDNSLOTS;
            ExportNodeParam["BROADCAST_SLOTS"] =
                "0x" + string.Format("{0:x2}", gView.sConfigCtrlSettings.nBroadCastSlots);

            // Each GPIO pin is resolved in a fixed order. A pin with an alternate function checks
            // that function's enable bit first. Otherwise, GPIOOEN bit n makes it OUTPUT_NODE with
            // its GPIODAT level; failing that, GPIOIEN bit n makes it INPUT_NODE with PINTEN
            // interrupt and PINTINV polarity; failing that, it is DISABLE. GPIO0 has no alternate
            // function. Only the chosen branch writes its extra keys, so a reused dictionary keeps
            // stale entries for the others.
            if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0x01) == 0x00)
            {
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0x01) == 0x00)
                {
                    // byte.Parse of the enum's number written as text gives the same byte as a
                    // direct cast for values 0 to 255. Some branches below use the cast instead,
                    // with the same result in that range.
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO0PinUsage = byte.Parse("" + (int) ENUM_GPIO_USAGE.DISABLE);
                    ExportNodeParam["GPIO0_PIN_USAGE"] = "DISABLE";
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO0PinUsage =
                        byte.Parse("" + (int) ENUM_GPIO_USAGE.INPUT_NODE);
                    ExportNodeParam["GPIO0_PIN_USAGE"] = "INPUT_NODE";
                    // For an input pin, the interrupt enable and polarity come from bit 0 of
                    // PINTEN and PINTINV. Neither key is written for output or disabled pins.
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 0x01) == 0x00)
                    {
                        gView.sGPIOSettings.sPinIntConfig.bGPIO0Interrupt = (byte) 0x00;
                        ExportNodeParam["GPIO0_INTERRUPT"] = "DISABLE";
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinIntConfig.bGPIO0Interrupt = (byte) 0x01;
                        ExportNodeParam["GPIO0_INTERRUPT"] = "ENABLE";
                    }

                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 0x01) == 0x00)
                    {
                        gView.sGPIOSettings.sPinIntConfig.bGPIO0IntPolarity = (byte) 0x00;
                        ExportNodeParam["GPIO0_INT_POLARITY"] = "LOW";
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinIntConfig.bGPIO0IntPolarity = (byte) 0x01;
                        ExportNodeParam["GPIO0_INT_POLARITY"] = "HIGH";
                    }
                }
            }
            else
            {
                // With output enabled, the input-enable, interrupt and polarity bits for this pin
                // are not read, so an output pin exports only its level. GPIODAT 0x01 gives
                // GPIO0_VAL HIGH.
                gView.sGPIOSettings.sPinMuxSettings.bGPIO0PinUsage = byte.Parse("" + (int) ENUM_GPIO_USAGE.OUTPUT_NODE);
                ExportNodeParam["GPIO0_PIN_USAGE"] = "OUTPUT_NODE";
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 0x01) == 0x00)
                {
                    gView.sGPIOSettings.sOutPinVal.bGPIO0Val = (byte) 0x00;
                    ExportNodeParam["GPIO0_VAL"] = "LOW";
                }
                else
                {
                    gView.sGPIOSettings.sOutPinVal.bGPIO0Val = (byte) 0x01;
                    ExportNodeParam["GPIO0_VAL"] = "HIGH";
                }
            }

            // GPIO1 is reported as MCLK whenever CLK1CFG bit 7 is set, whatever its GPIO enable
            // bits say. The GPIO registers are consulted, at bit 1 (mask 0x02), only when that bit
            // is clear. CLK1CFG 0x63 has bit 7 clear, so GPIO1 follows GPIOOEN and GPIOIEN.
            if (((nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG & 0x80) >>> 7) == 0x00)
            {
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0x02) == 0x00)
                {
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0x02) == 0x00)
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage =
                            byte.Parse("" + (int) ENUM_GPIO_USAGE.DISABLE);
                        ExportNodeParam["GPIO1_PIN_USAGE"] = "DISABLE";
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage =
                            byte.Parse("" + (int) ENUM_GPIO_USAGE.INPUT_NODE);
                        ExportNodeParam["GPIO1_PIN_USAGE"] = "INPUT_NODE";
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 0x02) == 0x00)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO1Interrupt = (byte) 0x00;
                            ExportNodeParam["GPIO1_INTERRUPT"] = "DISABLE";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO1Interrupt = (byte) 0x01;
                            ExportNodeParam["GPIO1_INTERRUPT"] = "ENABLE";
                        }

                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 0x02) == 0x00)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO1IntPolarity = (byte) 0x00;
                            ExportNodeParam["GPIO1_INT_POLARITY"] = "LOW";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO1IntPolarity = (byte) 0x01;
                            ExportNodeParam["GPIO1_INT_POLARITY"] = "HIGH";
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage =
                        byte.Parse("" + (int) ENUM_GPIO_USAGE.OUTPUT_NODE);
                    ExportNodeParam["GPIO1_PIN_USAGE"] = "OUTPUT_NODE";
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 0x02) == 0x00)
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO1Val = (byte) 0x00;
                        ExportNodeParam["GPIO1_VAL"] = "LOW";
                    }
                    else
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO1Val = (byte) 0x01;
                        ExportNodeParam["GPIO1_VAL"] = "HIGH";
                    }
                }
            }
            else
            {
                // In MCLK mode none of GPIO1_VAL, GPIO1_INTERRUPT or GPIO1_INT_POLARITY is written
                // in this call.
                gView.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage = (byte) ENUM_GPIO_USAGE.MCLK;
                ExportNodeParam["GPIO1_PIN_USAGE"] = "MCLK";
            }

            // GPIO2 is taken over by CLK2CFG bit 7 and reported as PDMCLK in that case. Its GPIO
            // bits, under mask 0x04, are used only when that bit is clear.
            if (((nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG & 0x80) >>> 7) == 0x00)
            {
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0x04) == 0x00)
                {
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0x04) == 0x00)
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage =
                            byte.Parse("" + (int) ENUM_GPIO_USAGE.DISABLE);
                        ExportNodeParam["GPIO2_PIN_USAGE"] = "DISABLE";
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage =
                            byte.Parse("" + (int) ENUM_GPIO_USAGE.INPUT_NODE);
                        ExportNodeParam["GPIO2_PIN_USAGE"] = "INPUT_NODE";
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 0x04) == 0x00)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO2Interrupt = (byte) 0x00;
                            ExportNodeParam["GPIO2_INTERRUPT"] = "DISABLE";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO2Interrupt = (byte) 0x01;
                            ExportNodeParam["GPIO2_INTERRUPT"] = "ENABLE";
                        }

                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 0x04) == 0x00)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO2IntPolarity = (byte) 0x00;
                            ExportNodeParam["GPIO2_INT_POLARITY"] = "LOW";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO2IntPolarity = (byte) 0x01;
                            ExportNodeParam["GPIO2_INT_POLARITY"] = "HIGH";
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage =
                        byte.Parse("" + (int) ENUM_GPIO_USAGE.OUTPUT_NODE);
                    ExportNodeParam["GPIO2_PIN_USAGE"] = "OUTPUT_NODE";
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 0x04) == 0x00)
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO2Val = (byte) 0x00;
                        ExportNodeParam["GPIO2_VAL"] = "LOW";
                    }
                    else
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO2Val = (byte) 0x01;
                        ExportNodeParam["GPIO2_VAL"] = "HIGH";
                    }
                }
            }
            else
            {
                gView.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage = (byte) ENUM_GPIO_USAGE.PDMCLK;
                ExportNodeParam["GPIO2_PIN_USAGE"] = "PDMCLK";
            }

            // GPIO3 and GPIO4 are taken over by I2SCFG bits 0 and 1 and then become WORD_CLOCK and
            // DATA1XMIT. Their own GPIO bits are 0x08 and 0x10 in GPIOOEN, GPIOIEN, PINTEN,
            // PINTINV and GPIODAT.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0x01) == 0x00)
            {
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0x08) == 0x00)
                {
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0x08) == 0x00)
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage =
                            byte.Parse("" + (int) ENUM_GPIO_USAGE.DISABLE);
                        ExportNodeParam["GPIO3_PIN_USAGE"] = "DISABLE";
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage =
                            byte.Parse("" + (int) ENUM_GPIO_USAGE.INPUT_NODE);
                        ExportNodeParam["GPIO3_PIN_USAGE"] = "INPUT_NODE";
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 0x08) == 0x00)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO3Interrupt = (byte) 0x00;
                            ExportNodeParam["GPIO3_INTERRUPT"] = "DISABLE";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO3Interrupt = (byte) 0x01;
                            ExportNodeParam["GPIO3_INTERRUPT"] = "ENABLE";
                        }

                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 0x08) == 0x00)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO3IntPolarity = (byte) 0x00;
                            ExportNodeParam["GPIO3_INT_POLARITY"] = "LOW";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO3IntPolarity = (byte) 0x01;
                            ExportNodeParam["GPIO3_INT_POLARITY"] = "HIGH";
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage =
                        byte.Parse("" + (int) ENUM_GPIO_USAGE.OUTPUT_NODE);
                    ExportNodeParam["GPIO3_PIN_USAGE"] = "OUTPUT_NODE";
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 0x08) == 0x00)
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO3Val = (byte) 0x00;
                        ExportNodeParam["GPIO3_VAL"] = "LOW";
                    }
                    else
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO3Val = (byte) 0x01;
                        ExportNodeParam["GPIO3_VAL"] = "HIGH";
                    }
                }
            }
            else
            {
                gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage = (byte) ENUM_GPIO_USAGE.WORD_CLOCK;
                ExportNodeParam["GPIO3_PIN_USAGE"] = "WORD_CLOCK";
            }

            // I2SCFG bit 1 is checked before any GPIO4 bit, so a pin set up both as output and as
            // DATA1XMIT is exported as DATA1XMIT only.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0x02) == 0x00)
            {
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0x10) == 0x00)
                {
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0x10) == 0x00)
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage =
                            byte.Parse("" + (int) ENUM_GPIO_USAGE.DISABLE);
                        ExportNodeParam["GPIO4_PIN_USAGE"] = "DISABLE";
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage =
                            byte.Parse("" + (int) ENUM_GPIO_USAGE.INPUT_NODE);
                        ExportNodeParam["GPIO4_PIN_USAGE"] = "INPUT_NODE";
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 0x10) == 0x00)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO4Interrupt = (byte) 0x00;
                            ExportNodeParam["GPIO4_INTERRUPT"] = "DISABLE";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO4Interrupt = (byte) 0x01;
                            ExportNodeParam["GPIO4_INTERRUPT"] = "ENABLE";
                        }

                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 0x10) == 0x00)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO4IntPolarity = (byte) 0x00;
                            ExportNodeParam["GPIO4_INT_POLARITY"] = "LOW";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO4IntPolarity = (byte) 0x01;
                            ExportNodeParam["GPIO4_INT_POLARITY"] = "HIGH";
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage =
                        byte.Parse("" + (int) ENUM_GPIO_USAGE.OUTPUT_NODE);
                    ExportNodeParam["GPIO4_PIN_USAGE"] = "OUTPUT_NODE";
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 0x10) == 0x00)
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO4Val = (byte) 0x00;
                        ExportNodeParam["GPIO4_VAL"] = "LOW";
                    }
                    else
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO4Val = (byte) 0x01;
                        ExportNodeParam["GPIO4_VAL"] = "HIGH";
                    }
                }
            }
            else
            {
                gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage = byte.Parse("" + (int) ENUM_GPIO_USAGE.DATA1XMIT);
                ExportNodeParam["GPIO4_PIN_USAGE"] = "DATA1XMIT";
            }

            // GPIO5 has two alternate functions, checked in order. PDMCTL bit 0 makes it PDMCLK1
            // even if I2SCFG bit 4 is also set. Only with PDMCTL bit 0 clear does I2SCFG bit 4
            // make it DATA2XMIT, and only with both clear do its GPIO bits (mask 0x20) count.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & 0x01) == 0x00)
            {
                if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0x10) == 0x00)
                {
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0x20) == 0x00)
                    {
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0x20) == 0x00)
                        {
                            gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage =
                                byte.Parse("" + (int) ENUM_GPIO_USAGE.DISABLE);
                            ExportNodeParam["GPIO5_PIN_USAGE"] = "DISABLE";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage =
                                byte.Parse("" + (int) ENUM_GPIO_USAGE.INPUT_NODE);
                            ExportNodeParam["GPIO5_PIN_USAGE"] = "INPUT_NODE";
                            if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 0x20) == 0x00)
                            {
                                gView.sGPIOSettings.sPinIntConfig.bGPIO5Interrupt = (byte) 0x00;
                                ExportNodeParam["GPIO5_INTERRUPT"] = "DISABLE";
                            }
                            else
                            {
                                gView.sGPIOSettings.sPinIntConfig.bGPIO5Interrupt = (byte) 0x01;
                                ExportNodeParam["GPIO5_INTERRUPT"] = "ENABLE";
                            }

                            if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 0x20) == 0x00)
                            {
                                gView.sGPIOSettings.sPinIntConfig.bGPIO5IntPolarity = (byte) 0x00;
                                ExportNodeParam["GPIO5_INT_POLARITY"] = "LOW";
                            }
                            else
                            {
                                gView.sGPIOSettings.sPinIntConfig.bGPIO5IntPolarity = (byte) 0x01;
                                ExportNodeParam["GPIO5_INT_POLARITY"] = "HIGH";
                            }
                        }
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage =
                            byte.Parse("" + (int) ENUM_GPIO_USAGE.OUTPUT_NODE);
                        ExportNodeParam["GPIO5_PIN_USAGE"] = "OUTPUT_NODE";
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 0x20) == 0x00)
                        {
                            gView.sGPIOSettings.sOutPinVal.bGPIO5Val = (byte) 0x00;
                            ExportNodeParam["GPIO5_VAL"] = "LOW";
                        }
                        else
                        {
                            gView.sGPIOSettings.sOutPinVal.bGPIO5Val = (byte) 0x01;
                            ExportNodeParam["GPIO5_VAL"] = "HIGH";
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage = (byte) ENUM_GPIO_USAGE.DATA2XMIT;
                    ExportNodeParam["GPIO5_PIN_USAGE"] = "DATA2XMIT";
                }
            }
            else
            {
                gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage = (byte) ENUM_GPIO_USAGE.PDMCLK1;
                ExportNodeParam["GPIO5_PIN_USAGE"] = "PDMCLK1";
            }

            // GPIO6 follows the same two-level order: PDMCTL bit 2 for PDMCLK2 first, then I2SCFG
            // bit 5 for DATA3XMIT, then the GPIO bits under mask 0x40.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & 0x04) == 0x00)
            {
                if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0x20) == 0x00)
                {
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0x40) == 0x00)
                    {
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0x40) == 0x00)
                        {
                            gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage =
                                byte.Parse("" + (int) ENUM_GPIO_USAGE.DISABLE);
                            ExportNodeParam["GPIO6_PIN_USAGE"] = "DISABLE";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage =
                                byte.Parse("" + (int) ENUM_GPIO_USAGE.INPUT_NODE);
                            ExportNodeParam["GPIO6_PIN_USAGE"] = "INPUT_NODE";
                            if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 0x40) == 0x00)
                            {
                                gView.sGPIOSettings.sPinIntConfig.bGPIO6Interrupt = (byte) 0x00;
                                ExportNodeParam["GPIO6_INTERRUPT"] = "DISABLE";
                            }
                            else
                            {
                                gView.sGPIOSettings.sPinIntConfig.bGPIO6Interrupt = (byte) 0x01;
                                ExportNodeParam["GPIO6_INTERRUPT"] = "ENABLE";
                            }

                            if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 0x40) == 0x00)
                            {
                                gView.sGPIOSettings.sPinIntConfig.bGPIO6IntPolarity = (byte) 0x00;
                                ExportNodeParam["GPIO6_INT_POLARITY"] = "LOW";
                            }
                            else
                            {
                                gView.sGPIOSettings.sPinIntConfig.bGPIO6IntPolarity = (byte) 0x01;
                                ExportNodeParam["GPIO6_INT_POLARITY"] = "HIGH";
                            }
                        }
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage =
                            byte.Parse("" + (int) ENUM_GPIO_USAGE.OUTPUT_NODE);
                        ExportNodeParam["GPIO6_PIN_USAGE"] = "OUTPUT_NODE";
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 0x40) == 0x00)
                        {
                            gView.sGPIOSettings.sOutPinVal.bGPIO6Val = (byte) 0x00;
                            ExportNodeParam["GPIO6_VAL"] = "LOW";
                        }
                        else
                        {
                            gView.sGPIOSettings.sOutPinVal.bGPIO6Val = (byte) 0x01;
                            ExportNodeParam["GPIO6_VAL"] = "HIGH";
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage = byte.Parse("" + (int) ENUM_GPIO_USAGE.DATA3XMIT);
                    ExportNodeParam["GPIO6_PIN_USAGE"] = "DATA3XMIT";
                }
            }
            else
            {
                gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage = byte.Parse("" + (int) ENUM_GPIO_USAGE.PDMCLK2);
                ExportNodeParam["GPIO6_PIN_USAGE"] = "PDMCLK2";
            }

            // GPIO7's first check is I2SRRCTL bit 4, the same bit that set SRC_BCLK_SYNC above,
            // and it gives WORD_CLOCK_I2S2. The next check is PDMCTL2 bit 4, which also sets
            // PDM_ALT_CLK below, and it gives DATA4XMIT. With I2SRRCTL 0x10 the pin is
            // WORD_CLOCK_I2S2 and SRC_BCLK_SYNC reads 98.304MHz.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL & 0x10) == 0x00)
            {
                if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 & 0x10) == 0x00)
                {
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & 0x80) == 0x00)
                    {
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & 0x80) == 0x00)
                        {
                            gView.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage =
                                byte.Parse("" + (int) ENUM_GPIO_USAGE.DISABLE);
                            ExportNodeParam["GPIO7_PIN_USAGE"] = "DISABLE";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage =
                                byte.Parse("" + (int) ENUM_GPIO_USAGE.INPUT_NODE);
                            ExportNodeParam["GPIO7_PIN_USAGE"] = "INPUT_NODE";
                            if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & 0x80) == 0x00)
                            {
                                gView.sGPIOSettings.sPinIntConfig.bGPIO7Interrupt = (byte) 0x00;
                                ExportNodeParam["GPIO7_INTERRUPT"] = "DISABLE";
                            }
                            else
                            {
                                gView.sGPIOSettings.sPinIntConfig.bGPIO7Interrupt = (byte) 0x01;
                                ExportNodeParam["GPIO7_INTERRUPT"] = "ENABLE";
                            }

                            if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & 0x80) == 0x00)
                            {
                                gView.sGPIOSettings.sPinIntConfig.bGPIO7IntPolarity = (byte) 0x00;
                                ExportNodeParam["GPIO7_INT_POLARITY"] = "LOW";
                            }
                            else
                            {
                                gView.sGPIOSettings.sPinIntConfig.bGPIO7IntPolarity = (byte) 0x01;
                                ExportNodeParam["GPIO7_INT_POLARITY"] = "HIGH";
                            }
                        }
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage =
                            byte.Parse("" + (int) ENUM_GPIO_USAGE.OUTPUT_NODE);
                        ExportNodeParam["GPIO7_PIN_USAGE"] = "OUTPUT_NODE";
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & 0x80) == 0x00)
                        {
                            gView.sGPIOSettings.sOutPinVal.bGPIO7Val = (byte) 0x00;
                            ExportNodeParam["GPIO7_VAL"] = "LOW";
                        }
                        else
                        {
                            gView.sGPIOSettings.sOutPinVal.bGPIO7Val = (byte) 0x01;
                            ExportNodeParam["GPIO7_VAL"] = "HIGH";
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage =
                        byte.Parse("" + (int) ENUM_GPIO_USAGE.DATA4XMIT);
                    ExportNodeParam["GPIO7_PIN_USAGE"] = "DATA4XMIT";
                }
            }
            else
            {
                gView.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage =
                    byte.Parse("" + (int) ENUM_GPIO_USAGE.WORD_CLOCK_I2S2);
                ExportNodeParam["GPIO7_PIN_USAGE"] = "WORD_CLOCK_I2S2";
            }

            // PINCFG holds pin-wide options: bit 0 is GPIO drive strength, bit 3 is I2C drive
            // strength, bit 4 is IRQ inversion, and bit 5 is the IRQ output mode.
            if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG & 0x01) == 0x00)
            {
                gView.sGPIOSettings.bHighDriveStrength = (byte) 0x00;
                ExportNodeParam["GPIO_HIGH_DRIVE_STRENGTH"] = "LOW";
            }
            else
            {
                gView.sGPIOSettings.bHighDriveStrength = (byte) 0x01;
                ExportNodeParam["GPIO_HIGH_DRIVE_STRENGTH"] = "HIGH";
            }

            // I2C drive strength is decoded only for the AD2327 and AD2328 part numbers. For any
            // other part, bI2CDriveStrength and I2C_DRIVE_STRENGTH are not written at all.
            if (gView.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2327 ||
                gView.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328)
            {
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG & 0x08) == 0x00)
                {
                    gView.sGPIOSettings.bI2CDriveStrength = (byte) 0x00;
                    ExportNodeParam["I2C_DRIVE_STRENGTH"] = "LOW";
                }
                else
                {
                    gView.sGPIOSettings.bI2CDriveStrength = (byte) 0x01;
                    ExportNodeParam["I2C_DRIVE_STRENGTH"] = "HIGH";
                }
            }

            if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG & 0x10) == 0x00)
            {
                gView.sGPIOSettings.bIRQInv = (byte) 0x00;
                ExportNodeParam["GPIO_IRQINV"] = "LOW";
            }
            else
            {
                gView.sGPIOSettings.bIRQInv = (byte) 0x01;
                ExportNodeParam["GPIO_IRQINV"] = "HIGH";
            }

            // A set bit 5 reads OPEN_DRAIN and a clear one reads PUSH_PULL. The struct stores 1 or
            // 0.
            if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG & 0x20) == 0x00)
            {
                gView.sGPIOSettings.bIRQTriState = (byte) 0x00;
                ExportNodeParam["GPIO_IRQ_THREESTATE"] = "PUSH_PULL";
            }
            else
            {
                gView.sGPIOSettings.bIRQTriState = (byte) 0x01;
                ExportNodeParam["GPIO_IRQ_THREESTATE"] = "OPEN_DRAIN";
            }

            // nNumSlotsPDM0 and nNumSlotsPDM1 store the masked bit in place (0x02 or 0x08 when
            // set), while the texts give the slot count, "1" or "2". PDMCTL 0x0A therefore exports
            // 2 slots for both PDM0 and PDM1.
            gView.sPDMSettings.nNumSlotsPDM0 =
                (byte) (nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & 0x02);
            if (gView.sPDMSettings.nNumSlotsPDM0 == 0x00)
                ExportNodeParam["PDM0_NO_SLOTS"] = "1";
            else
                ExportNodeParam["PDM0_NO_SLOTS"] = "2";

            gView.sPDMSettings.nNumSlotsPDM1 =
                (byte) (nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & 0x08);
            if (gView.sPDMSettings.nNumSlotsPDM1 == 0x00)
                ExportNodeParam["PDM1_NO_SLOTS"] = "1";
            else
                ExportNodeParam["PDM1_NO_SLOTS"] = "2";

            // PDMCTL bit 4 selects the high-pass filter. Bits 0 and 2 of the same register were
            // already used to put GPIO5 and GPIO6 into PDM clock mode.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & 0x10) != 0x00)
            {
                gView.sPDMSettings.bHPFUse = (byte) 0x01;
                ExportNodeParam["USE_HPF"] = "TRUE";
            }
            else
            {
                gView.sPDMSettings.bHPFUse = (byte) 0x00;
                ExportNodeParam["USE_HPF"] = "FALSE";
            }

            // Bits 6 and 5 of PDMCTL give a rate code: 0 is FULL, 1 is 5_SIXTH, and both 2 and 3
            // read THREE_QUARTERS. PDMCTL 0x40 shifts down to 2.
            gView.sPDMSettings.nPDMrate =
                (byte)((nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & 0x60) >>> 5);
            if (gView.sPDMSettings.nPDMrate == 0x00)
                ExportNodeParam["PDM_RATE"] = "FULL";
            else if (gView.sPDMSettings.nPDMrate == 0x01)
                ExportNodeParam["PDM_RATE"] = "5_SIXTH";
            else
                ExportNodeParam["PDM_RATE"] = "THREE_QUARTERS";

            // PDMCTL2 supplies clock inversion (bit 5), the alternate clock (bit 4, also used by
            // the GPIO7 DATA4XMIT test), and falling-edge-first flags for PDM0 and PDM1 (bits 2
            // and 3). Each set bit stores 1 with TRUE, and each clear bit stores 0 with FALSE.
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 & 0x20) != 0x00)
            {
                gView.sPDMSettings.bPDMInvClk = (byte) 0x01;
                ExportNodeParam["PDM_INV_CLK"] = "TRUE";
            }
            else
            {
                gView.sPDMSettings.bPDMInvClk = (byte) 0x00;
                ExportNodeParam["PDM_INV_CLK"] = "FALSE";
            }

            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 & 0x10) != 0x00)
            {
                gView.sPDMSettings.bPDMAltClk = (byte) 0x01;
                ExportNodeParam["PDM_ALT_CLK"] = "TRUE";
            }
            else
            {
                gView.sPDMSettings.bPDMAltClk = (byte) 0x00;
                ExportNodeParam["PDM_ALT_CLK"] = "FALSE";
            }

            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 & 0x04) != 0x00)
            {
                gView.sPDMSettings.bPDM0FallingEdgeFrst = (byte) 0x01;
                ExportNodeParam["PDM0_FEF"] = "TRUE";
            }
            else
            {
                gView.sPDMSettings.bPDM0FallingEdgeFrst = (byte) 0x00;
                ExportNodeParam["PDM0_FEF"] = "FALSE";
            }

            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 & 0x08) != 0x00)
            {
                gView.sPDMSettings.bPDM1FallingEdgeFrst = (byte) 0x01;
                ExportNodeParam["PDM1_FEF"] = "TRUE";
            }
            else
            {
                gView.sPDMSettings.bPDM1FallingEdgeFrst = (byte) 0x00;
                ExportNodeParam["PDM1_FEF"] = "FALSE";
            }

            // The low two bits of PDMCTL2 choose the destination: 1 is GPIO and 2 is TDM. Both 0
            // and 3 read "Disable", while ePDMDestination keeps the raw 0 or 3.
            gView.sPDMSettings.ePDMDestination =
                (byte)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 & 0x03);
            if (gView.sPDMSettings.ePDMDestination == 0x00)
                ExportNodeParam["PDM_DESTINATION"] = "Disable";
            else if (gView.sPDMSettings.ePDMDestination == 0x01)
                ExportNodeParam["PDM_DESTINATION"] = "GPIO";
            else if (gView.sPDMSettings.ePDMDestination == 0x02)
                ExportNodeParam["PDM_DESTINATION"] = "TDM";
            else
                ExportNodeParam["PDM_DESTINATION"] = "Disable";

            // INTMSK0 bits 0 to 7 enable reporting of eight bus error kinds, in this order: HDCNT,
            // DD, CRC, data parity, power, error-count overflow, SRF miss and SRF CRC. Each set
            // bit gives 1 and ENABLE.
            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 0x01) != 0x00)
            {
                gView.sInterruptSettings.bReportHDCNTErr = (byte) 0x01;
                ExportNodeParam["HDCNT_ERR"] = "ENABLE";
            }
            else
            {
                gView.sInterruptSettings.bReportHDCNTErr = (byte) 0x00;
                ExportNodeParam["HDCNT_ERR"] = "DISABLE";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 0x02) != 0x00)
            {
                gView.sInterruptSettings.bReportDDErr = (byte) 0x01;
                ExportNodeParam["DD_ERR"] = "ENABLE";
            }
            else
            {
                gView.sInterruptSettings.bReportDDErr = (byte) 0x00;
                ExportNodeParam["DD_ERR"] = "DISABLE";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 0x04) != 0x00)
            {
                gView.sInterruptSettings.bReportCRCErr = (byte) 0x01;
                ExportNodeParam["CRC_ERR"] = "ENABLE";
            }
            else
            {
                gView.sInterruptSettings.bReportCRCErr = (byte) 0x00;
                ExportNodeParam["CRC_ERR"] = "DISABLE";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 0x08) != 0x00)
            {
                gView.sInterruptSettings.bReportDataParityErr = (byte) 0x01;
                ExportNodeParam["DATA_PARITY_ERR"] = "ENABLE";
            }
            else
            {
                gView.sInterruptSettings.bReportDataParityErr = (byte) 0x00;
                ExportNodeParam["DATA_PARITY_ERR"] = "DISABLE";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 0x10) != 0x00)
            {
                gView.sInterruptSettings.bReportPwrErr = (byte) 0x01;
                ExportNodeParam["POWER_ERR"] = "ENABLE";
            }
            else
            {
                gView.sInterruptSettings.bReportPwrErr = (byte) 0x00;
                ExportNodeParam["POWER_ERR"] = "DISABLE";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 0x20) != 0x00)
            {
                gView.sInterruptSettings.bReportErrCntOverFlow = (byte) 0x01;
                ExportNodeParam["ERR_OVERFLOW"] = "ENABLE";
            }
            else
            {
                gView.sInterruptSettings.bReportErrCntOverFlow = (byte) 0x00;
                ExportNodeParam["ERR_OVERFLOW"] = "DISABLE";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 0x40) != 0x00)
            {
                gView.sInterruptSettings.bReportSRFMissErr = (byte) 0x01;
                ExportNodeParam["SRF_MISS_ERR"] = "ENABLE";
            }
            else
            {
                gView.sInterruptSettings.bReportSRFMissErr = (byte) 0x00;
                ExportNodeParam["SRF_MISS_ERR"] = "DISABLE";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & 0x80) != 0x00)
            {
                gView.sInterruptSettings.bReportSRFCrcErr = (byte) 0x01;
                ExportNodeParam["SRF_CRC_ERR"] = "ENABLE";
            }
            else
            {
                gView.sInterruptSettings.bReportSRFCrcErr = (byte) 0x00;
                ExportNodeParam["SRF_CRC_ERR"] = "DISABLE";
            }

            // INTMSK1 bits 0 to 7 enable interrupt reporting for GPIO0 to GPIO7 under the
            // GPIOn_INT keys. These keys are separate from GPIOn_INTERRUPT above, which comes from
            // PINTEN and is written only for input pins.
            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 0x01) != 0x00)
            {
                gView.sInterruptSettings.bReportGPIO0 = (byte) 0x01;
                ExportNodeParam["GPIO0_INT"] = "ENABLE";
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO0 = (byte) 0x00;
                ExportNodeParam["GPIO0_INT"] = "DISABLE";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 0x02) != 0x00)
            {
                gView.sInterruptSettings.bReportGPIO1 = (byte) 0x01;
                ExportNodeParam["GPIO1_INT"] = "ENABLE";
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO1 = (byte) 0x00;
                ExportNodeParam["GPIO1_INT"] = "DISABLE";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 0x04) != 0x00)
            {
                gView.sInterruptSettings.bReportGPIO2 = (byte) 0x01;
                ExportNodeParam["GPIO2_INT"] = "ENABLE";
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO2 = (byte) 0x00;
                ExportNodeParam["GPIO2_INT"] = "DISABLE";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 0x08) != 0x00)
            {
                gView.sInterruptSettings.bReportGPIO3 = (byte) 0x01;
                ExportNodeParam["GPIO3_INT"] = "ENABLE";
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO3 = (byte) 0x00;
                ExportNodeParam["GPIO3_INT"] = "DISABLE";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 0x10) != 0x00)
            {
                gView.sInterruptSettings.bReportGPIO4 = (byte) 0x01;
                ExportNodeParam["GPIO4_INT"] = "ENABLE";
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO4 = (byte) 0x00;
                ExportNodeParam["GPIO4_INT"] = "DISABLE";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 0x20) != 0x00)
            {
                gView.sInterruptSettings.bReportGPIO5 = (byte) 0x01;
                ExportNodeParam["GPIO5_INT"] = "ENABLE";
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO5 = (byte) 0x00;
                ExportNodeParam["GPIO5_INT"] = "DISABLE";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 0x40) != 0x00)
            {
                gView.sInterruptSettings.bReportGPIO6 = (byte) 0x01;
                ExportNodeParam["GPIO6_INT"] = "ENABLE";
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO6 = (byte) 0x00;
                ExportNodeParam["GPIO6_INT"] = "DISABLE";
            }

            if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & 0x80) != 0x00)
            {
                gView.sInterruptSettings.bReportGPIO7 = (byte) 0x01;
                ExportNodeParam["GPIO7_INT"] = "ENABLE";
            }
            else
            {
                gView.sInterruptSettings.bReportGPIO7 = (byte) 0x00;
                ExportNodeParam["GPIO7_INT"] = "DISABLE";
            }

            // GPIOD settings for eight pins go through local arrays so that one loop can index
            // them. Each pin's config is gathered into sGPIODCfgConfig and its mask register into
            // iTemGPIODMask, the loop fills them, and the assignments after the loop put the
            // configs back into gView.
            var iTempNumGPIOD = 8;
            var sGPIODCfgConfig = new A2B_GPIOD_PIN_CONFIG[iTempNumGPIOD];
            var iTemGPIODMask = new ushort[iTempNumGPIOD];
            // Each pin's abBusPortMask gets an eight-byte array before the configs are gathered,
            // because the loop writes indices 0 to 7 of it.
            gView.sGPIODSettings.sGPIOD0Config.abBusPortMask = new byte[8];
            gView.sGPIODSettings.sGPIOD1Config.abBusPortMask = new byte[8];
            gView.sGPIODSettings.sGPIOD1Config.abBusPortMask = new byte[8];
            gView.sGPIODSettings.sGPIOD2Config.abBusPortMask = new byte[8];
            gView.sGPIODSettings.sGPIOD3Config.abBusPortMask = new byte[8];
            gView.sGPIODSettings.sGPIOD4Config.abBusPortMask = new byte[8];
            gView.sGPIODSettings.sGPIOD5Config.abBusPortMask = new byte[8];
            gView.sGPIODSettings.sGPIOD6Config.abBusPortMask = new byte[8];
            gView.sGPIODSettings.sGPIOD7Config.abBusPortMask = new byte[8];
            sGPIODCfgConfig[0] = gView.sGPIODSettings.sGPIOD0Config;
            sGPIODCfgConfig[1] = gView.sGPIODSettings.sGPIOD1Config;
            sGPIODCfgConfig[2] = gView.sGPIODSettings.sGPIOD2Config;
            sGPIODCfgConfig[3] = gView.sGPIODSettings.sGPIOD3Config;
            sGPIODCfgConfig[4] = gView.sGPIODSettings.sGPIOD4Config;
            sGPIODCfgConfig[5] = gView.sGPIODSettings.sGPIOD5Config;
            sGPIODCfgConfig[6] = gView.sGPIODSettings.sGPIOD6Config;
            sGPIODCfgConfig[7] = gView.sGPIODSettings.sGPIOD7Config;
            iTemGPIODMask[0] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD0MSK;
            iTemGPIODMask[1] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD1MSK;
            iTemGPIODMask[2] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD2MSK;
            iTemGPIODMask[3] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD3MSK;
            iTemGPIODMask[4] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD4MSK;
            iTemGPIODMask[5] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD5MSK;
            iTemGPIODMask[6] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD6MSK;
            iTemGPIODMask[7] = nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD7MSK;

            for (var iKy = 0; iKy < 8; iKy++)
            {
                // For pin iKy, bit iKy of GPIODEN gives the enable flag under the key GPIODn, and
                // bit iKy of GPIODINV gives the inversion flag under GPIODn_INV.
                if ((nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODEN & (0x01 << iKy)) == 0x00)
                {
                    sGPIODCfgConfig[iKy].bGPIODistance = (byte) 0x00;
                    ExportNodeParam["GPIOD" + iKy] = "DISABLE";
                }
                else
                {
                    sGPIODCfgConfig[iKy].bGPIODistance = (byte) 0x01;
                    ExportNodeParam["GPIOD" + iKy] = "ENABLE";
                }

                if ((nNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODINV & (0x01 << iKy)) == 0x00)
                {
                    sGPIODCfgConfig[iKy].bGPIOSignalInv = (byte) 0x00;
                    ExportNodeParam["GPIOD" + iKy + "_INV"] = "DISABLE";
                }
                else
                {
                    sGPIODCfgConfig[iKy].bGPIOSignalInv = (byte) 0x01;
                    ExportNodeParam["GPIOD" + iKy + "_INV"] = "ENABLE";
                }

                // Bits 0 to 7 of the pin's own mask register fill abBusPortMask[0..7]. Mask keys
                // join the pin number and bit number with no separator: pin 2, bit 7 gives
                // "GPIOD_MASK27". A GPIOD2MSK of 0x81 sets entries 0 and 7, so GPIOD_MASK20 and
                // GPIOD_MASK27 read ENABLE and the other six read DISABLE.
                sGPIODCfgConfig[iKy].abBusPortMask[0] = (byte) (iTemGPIODMask[iKy] & 0x01);
                if (sGPIODCfgConfig[iKy].abBusPortMask[0] == 0x00)
                    ExportNodeParam["GPIOD_MASK" + iKy + "0"] = "DISABLE";
                else
                    ExportNodeParam["GPIOD_MASK" + iKy + "0"] = "ENABLE";

                sGPIODCfgConfig[iKy].abBusPortMask[1] = (byte)((iTemGPIODMask[iKy] & 0x02) >>> 1);
                if (sGPIODCfgConfig[iKy].abBusPortMask[1] == 0x00)
                    ExportNodeParam["GPIOD_MASK" + iKy + "1"] = "DISABLE";
                else
                    ExportNodeParam["GPIOD_MASK" + iKy + "1"] = "ENABLE";

                sGPIODCfgConfig[iKy].abBusPortMask[2] = (byte)((iTemGPIODMask[iKy] & 0x04) >>> 2);
                if (sGPIODCfgConfig[iKy].abBusPortMask[2] == 0x00)
                    ExportNodeParam["GPIOD_MASK" + iKy + "2"] = "DISABLE";
                else
                    ExportNodeParam["GPIOD_MASK" + iKy + "2"] = "ENABLE";

                sGPIODCfgConfig[iKy].abBusPortMask[3] = (byte)((iTemGPIODMask[iKy] & 0x08) >>> 3);
                if (sGPIODCfgConfig[iKy].abBusPortMask[3] == 0x00)
                    ExportNodeParam["GPIOD_MASK" + iKy + "3"] = "DISABLE";
                else
                    ExportNodeParam["GPIOD_MASK" + iKy + "3"] = "ENABLE";

                sGPIODCfgConfig[iKy].abBusPortMask[4] = (byte)((iTemGPIODMask[iKy] & 0x10) >>> 4);
                if (sGPIODCfgConfig[iKy].abBusPortMask[4] == 0x00)
                    ExportNodeParam["GPIOD_MASK" + iKy + "4"] = "DISABLE";
                else
                    ExportNodeParam["GPIOD_MASK" + iKy + "4"] = "ENABLE";

                sGPIODCfgConfig[iKy].abBusPortMask[5] = (byte)((iTemGPIODMask[iKy] & 0x20) >>> 5);
                if (sGPIODCfgConfig[iKy].abBusPortMask[5] == 0x00)
                    ExportNodeParam["GPIOD_MASK" + iKy + "5"] = "DISABLE";
                else
                    ExportNodeParam["GPIOD_MASK" + iKy + "5"] = "ENABLE";

                sGPIODCfgConfig[iKy].abBusPortMask[6] = (byte)((iTemGPIODMask[iKy] & 0x40) >>> 6);
                if (sGPIODCfgConfig[iKy].abBusPortMask[6] == 0x00)
                    ExportNodeParam["GPIOD_MASK" + iKy + "6"] = "DISABLE";
                else
                    ExportNodeParam["GPIOD_MASK" + iKy + "6"] = "ENABLE";

                sGPIODCfgConfig[iKy].abBusPortMask[7] = (byte)((iTemGPIODMask[iKy] & 0x80) >>> 7);
                if (sGPIODCfgConfig[iKy].abBusPortMask[7] == 0x00)
                    ExportNodeParam["GPIOD_MASK" + iKy + "7"] = "DISABLE";
                else
                    ExportNodeParam["GPIOD_MASK" + iKy + "7"] = "ENABLE";
            }

            // These assignments return the edited configs to gView's eight GPIOD fields, in the
            // same order they were gathered.
            gView.sGPIODSettings.sGPIOD0Config = sGPIODCfgConfig[0];
            gView.sGPIODSettings.sGPIOD1Config = sGPIODCfgConfig[1];
            gView.sGPIODSettings.sGPIOD2Config = sGPIODCfgConfig[2];
            gView.sGPIODSettings.sGPIOD3Config = sGPIODCfgConfig[3];
            gView.sGPIODSettings.sGPIOD4Config = sGPIODCfgConfig[4];
            gView.sGPIODSettings.sGPIOD5Config = sGPIODCfgConfig[5];
            gView.sGPIODSettings.sGPIOD6Config = sGPIODCfgConfig[6];
            gView.sGPIODSettings.sGPIOD7Config = sGPIODCfgConfig[7];

            // The remaining control, test, error, PLL, mailbox and transmitter registers are not
            // decoded. Each is cut to its low byte and exported as two hex digits, so a register
            // value of 0x1234 would appear as "0x34".
            gView.sRegSettings.nSWCTL = (byte) (nNode.oProperties.nCTLRegister.nREG_A2B_SWCTL & 0xff);
            ExportNodeParam["SWCTL"] = "0x" + string.Format("{0:x2}", gView.sRegSettings.nSWCTL);

            gView.sRegSettings.nTESTMODE = (byte) (nNode.oProperties.nPRBSRegister.nREG_A2B_TESTMODE & 0xff);
            ExportNodeParam["TESTMODE"] = "0x" + string.Format("{0:x2}", gView.sRegSettings.nTESTMODE);

            gView.sRegSettings.nBECCTL = (byte) (nNode.oProperties.nINTRegister.nREG_A2B_BECCTL & 0xff);
            ExportNodeParam["BECCTL"] = "0x" + string.Format("{0:x2}", gView.sRegSettings.nBECCTL);

            gView.sRegSettings.nERRMGMT = (byte) (nNode.oProperties.nI2CI2SRegister.nREG_A2B_ERRMGMT & 0xff);
            ExportNodeParam["ERRMGMT"] = "0x" + string.Format("{0:x2}", gView.sRegSettings.nERRMGMT);

            gView.sRegSettings.nPLLCTL = (byte) (nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL & 0xff);
            ExportNodeParam["PLLCTL"] = "0x" + string.Format("{0:x2}", gView.sRegSettings.nPLLCTL);

            gView.sRegSettings.nI2STEST = (byte) (nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STEST & 0xff);
            ExportNodeParam["I2STEST"] = "0x" + string.Format("{0:x2}", gView.sRegSettings.nI2STEST);

            gView.sRegSettings.nGENERR = (byte) (nNode.oProperties.nINTRegister.nREG_A2B_GENERR & 0xff);
            ExportNodeParam["GENERR"] = "0x" + string.Format("{0:x2}", gView.sRegSettings.nGENERR);

            gView.sRegSettings.nRAISE = (byte) (nNode.oProperties.nINTRegister.nREG_A2B_RAISE & 0xff);
            ExportNodeParam["RAISE"] = "0x" + string.Format("{0:x2}", gView.sRegSettings.nRAISE);

            gView.sRegSettings.nBMMCFG = (byte) (nNode.oProperties.nCTLRegister.nREG_AD242X0_BMMCFG & 0xff);
            ExportNodeParam["BMMCFG"] = "0x" + string.Format("{0:x2}", gView.sRegSettings.nBMMCFG);

            gView.sRegSettings.nSUSCFG = (byte) (nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_SUSCFG & 0xff);
            ExportNodeParam["SUSCFG"] = "0x" + string.Format("{0:x2}", gView.sRegSettings.nSUSCFG);

            gView.sRegSettings.nMBOX0CTL = (byte) (nNode.oProperties.nMailBoxRegister.nREG_AD242X0_MBOX0CTL & 0xff);
            ExportNodeParam["MBOX0CTL"] = "0x" + string.Format("{0:x2}", gView.sRegSettings.nMBOX0CTL);

            gView.sRegSettings.nMBOX1CTL = (byte) (nNode.oProperties.nMailBoxRegister.nREG_AD242X0_MBOX1CTL & 0xff);
            ExportNodeParam["MBOX1CTL"] = "0x" + string.Format("{0:x2}", gView.sRegSettings.nMBOX1CTL);

            gView.sRegSettings.nTXACTL = (byte) (nNode.oProperties.nTUNINGRegister.nREG_A2B_TXACTL & 0xff);
            ExportNodeParam["TXACTL"] = "0x" + string.Format("{0:x2}", gView.sRegSettings.nTXACTL);

            gView.sRegSettings.nTXBCTL = (byte) (nNode.oProperties.nTUNINGRegister.nREG_A2B_TXBCTL & 0xff);
            ExportNodeParam["TXBCTL"] = "0x" + string.Format("{0:x2}", gView.sRegSettings.nTXBCTL);

            gView.sRegSettings.nCONTROL = (byte) (nNode.oProperties.nCTLRegister.nREG_A2B_CONTROL & 0xff);
            ExportNodeParam["CONTROL"] = "0x" + string.Format("{0:x2}", gView.sRegSettings.nCONTROL);

            // Sixteen empty peripheral configs are allocated on every call, replacing any array
            // the caller passed, and only the first nConnectedToCount are filled. The loop indexes
            // apPeriConfig directly, so a count above 16 would go past the end and throw
            // IndexOutOfRangeException.
            gView.apPeriConfig = new A2B_PERIPHERAL_DEVICE_CONFIG[16];
            for (var ky = 0; ky < 16; ky++)
                gView.apPeriConfig[ky] = new A2B_PERIPHERAL_DEVICE_CONFIG();
            // NUM_PERI_DEVICE comes from the count cast to byte, while the loop below uses the
            // uncast count.
            gView.nNumPeriDevice = (byte) nNode.nConnectedToCount;
            ExportNodeParam["NUM_PERI_DEVICE"] = "0x" + string.Format("{0:x2}", gView.nNumPeriDevice);
            for (var ky = 0; ky < nNode.nConnectedToCount; ky++)
            {
                // Programming during discovery sets bPgmDiscovery and the Enable text. The script
                // file name is recorded only when discovery programming is on and the name is not
                // empty, so PERI_n_SCRIPT_FILENAME can be absent for some peripherals.
                if (nNode.nConnectedTo[ky].Prop.ProgDuringDiscovery)
                {
                    gView.apPeriConfig[ky].bPgmDiscovery =
                        nNode.nConnectedTo[ky].Prop.ProgDuringDiscovery ? (byte) 0x01 : (byte) 0x00;
                    ExportNodeParam["PERI_" + ky + "_PGM_DURING_DISCOVERY"] =
                        nNode.nConnectedTo[ky].Prop.ProgDuringDiscovery ? "Enable" : "Disable";
                    if (nNode.nConnectedTo[ky].Prop.ProgrammingFile != "")
                    {
                        gView.apPeriConfig[ky].sPeriConfigFileName = nNode.nConnectedTo[ky].Prop.ProgrammingFile;
                        ExportNodeParam["PERI_" + ky + "_SCRIPT_FILENAME"] =
                            gView.apPeriConfig[ky].sPeriConfigFileName;
                    }
                }
                else
                {
                    // Without discovery programming, no script file name is stored or exported for
                    // this peripheral.
                    gView.apPeriConfig[ky].bPgmDiscovery = 0x00;
                    ExportNodeParam["PERI_" + ky + "_PGM_DURING_DISCOVERY"] = "Disable";
                }

                // The device type is stored as a byte and compared with five known device enum
                // values. Any other value is still stored, but it is exported as UNKNOWN.
                gView.apPeriConfig[ky].eDeviceType = (byte) nNode.nConnectedTo[ky].eDeviceType;
                if (gView.apPeriConfig[ky].eDeviceType == (int) ADI_A2B_DEVICES.ADI_A2B_DEV_DAC_PRIMARY)
                    ExportNodeParam["PERI_" + ky + "_DEVICE_TYPE"] = "DAC_PRIMARY";
                else if (gView.apPeriConfig[ky].eDeviceType == (int) ADI_A2B_DEVICES.ADI_A2B_DEV_DAC_SECONDARY)
                    ExportNodeParam["PERI_" + ky + "_DEVICE_TYPE"] = "DAC_SECONDARY";
                else if (gView.apPeriConfig[ky].eDeviceType == (int) ADI_A2B_DEVICES.ADI_A2B_DEV_If_ARX)
                    ExportNodeParam["PERI_" + ky + "_DEVICE_TYPE"] = "If_ARX";
                else if (gView.apPeriConfig[ky].eDeviceType == (int) ADI_A2B_DEVICES.ADI_A2B_DEV_PDM)
                    ExportNodeParam["PERI_" + ky + "_DEVICE_TYPE"] = "PDM";
                else if (gView.apPeriConfig[ky].eDeviceType == (int) ADI_A2B_DEVICES.ADI_A2B_DEV_TWI)
                    ExportNodeParam["PERI_" + ky + "_DEVICE_TYPE"] = "TWI";
                else
                    ExportNodeParam["PERI_" + ky + "_DEVICE_TYPE"] = "UNKNOWN";

                // The I2C address and the four channel counts are cast to byte and written as hex:
                // address 0x38 gives "0x38" and a count of 2 gives "0x02".
                gView.apPeriConfig[ky].nI2Caddr = (byte) nNode.nConnectedTo[ky].Prop.I2CAddress;
                ExportNodeParam["PERI_" + ky + "_I2CADDR"] =
                    "0x" + string.Format("{0:x2}", gView.apPeriConfig[ky].nI2Caddr);

                // The in-use flags are tested for exactly 1, so only 1 gives TRUE; 0 and any other
                // value, such as 2, give FALSE.
                gView.apPeriConfig[ky].bI2CInterfaceInUse = nNode.nConnectedTo[ky].Prop.PrmInterfaceInUse;
                if (gView.apPeriConfig[ky].bI2CInterfaceInUse == 0x01)
                    ExportNodeParam["PERI_" + ky + "_I2CINUSE"] = "TRUE";
                else
                    ExportNodeParam["PERI_" + ky + "_I2CINUSE"] = "FALSE";

                gView.apPeriConfig[ky].nChRx0 = (byte) nNode.nConnectedTo[ky].nNumLocalRx0Chnls;
                ExportNodeParam["PERI_" + ky + "_CHRX0"] =
                    "0x" + string.Format("{0:x2}", gView.apPeriConfig[ky].nChRx0);

                gView.apPeriConfig[ky].nChRx1 = (byte) nNode.nConnectedTo[ky].nNumLocalRx1Chnls;
                ExportNodeParam["PERI_" + ky + "_CHRX1"] =
                    "0x" + string.Format("{0:x2}", gView.apPeriConfig[ky].nChRx1);

                gView.apPeriConfig[ky].nChTx0 = (byte) nNode.nConnectedTo[ky].nNumLocalTx0Chnls;
                ExportNodeParam["PERI_" + ky + "_CHTX0"] =
                    "0x" + string.Format("{0:x2}", gView.apPeriConfig[ky].nChTx0);

                gView.apPeriConfig[ky].nChTx1 = (byte) nNode.nConnectedTo[ky].nNumLocalTx1Chnls;
                ExportNodeParam["PERI_" + ky + "_CHTX1"] =
                    "0x" + string.Format("{0:x2}", gView.apPeriConfig[ky].nChTx1);

                // The four pin-use flags follow the same rule: TRUE only when the stored value
                // equals 1.
                gView.apPeriConfig[ky].bUseRx0 = nNode.nConnectedTo[ky].bRx0PinInUse;
                if (gView.apPeriConfig[ky].bUseRx0 == 0x01)
                    ExportNodeParam["PERI_" + ky + "_BUSE_RX0"] = "TRUE";
                else
                    ExportNodeParam["PERI_" + ky + "_BUSE_RX0"] = "FALSE";

                gView.apPeriConfig[ky].bUseRx1 = nNode.nConnectedTo[ky].bRx1PinInUse;
                if (gView.apPeriConfig[ky].bUseRx1 == 0x01)
                    ExportNodeParam["PERI_" + ky + "_BUSE_RX1"] = "TRUE";
                else
                    ExportNodeParam["PERI_" + ky + "_BUSE_RX1"] = "FALSE";

                gView.apPeriConfig[ky].bUseTx0 = nNode.nConnectedTo[ky].bTx0PinInUse;
                if (gView.apPeriConfig[ky].bUseTx0 == 0x01)
                    ExportNodeParam["PERI_" + ky + "_BUSE_TX0"] = "TRUE";
                else
                    ExportNodeParam["PERI_" + ky + "_BUSE_TX0"] = "FALSE";

                gView.apPeriConfig[ky].bUseTx1 = nNode.nConnectedTo[ky].bTx1PinInUse;
                if (gView.apPeriConfig[ky].bUseTx1 == 0x01)
                    ExportNodeParam["PERI_" + ky + "_BUSE_TX1"] = "TRUE";
                else
                    ExportNodeParam["PERI_" + ky + "_BUSE_TX1"] = "FALSE";
            }

            // Source streams are exported as two numbered tables, both counted from 0: downstream
            // sources under DEV_SLOT_CFG_ENTRY_n and upstream sources under
            // DEV_UP_SLOT_CFG_ENTRY_n. NO_DEV_SLOT_CFG_ENTRIES gives their combined total, so two
            // downstream and one upstream stream give "3" with indices 0, 1 and 0.
            ExportNodeParam["NO_DEV_SLOT_CFG_ENTRIES"] =
                (nNode.DwnSourceStreamList.Count + nNode.UpSourceStreamList.Count).ToString() + "";
            for (var ky = 0; ky < nNode.DwnSourceStreamList.Count; ky++)
            {
                ExportNodeParam["DEV_SLOT_CFG_ENTRY_" + ky + "_ID"] =
                    nNode.DwnSourceStreamList[ky].StreamID.ToString();
                // ID, name, channel count, slot count, width and rate are written with ToString,
                // with no hex prefix.
                ExportNodeParam["DEV_SLOT_CFG_ENTRY_" + ky + "_NAME"] = nNode.DwnSourceStreamList[ky].StreamName.ToString();
                ExportNodeParam["DEV_SLOT_CFG_ENTRY_" + ky + "_NO_CH"] = nNode.DwnSourceStreamList[ky].nNumCh.ToString();
                ExportNodeParam["DEV_SLOT_CFG_ENTRY_" + ky + "_NO_SLOT"] =
                    nNode.DwnSourceStreamList[ky].nNumSlots.ToString();
                ExportNodeParam["DEV_SLOT_CFG_ENTRY_" + ky + "_WIDTH"] =
                    nNode.DwnSourceStreamList[ky].nWidth.ToString();
                ExportNodeParam["DEV_SLOT_CFG_ENTRY_" + ky + "_RATE"] =
                    nNode.DwnSourceStreamList[ky].SamplingRate.ToString();
                // The slot offset for each entry is looked up by stream name in
                // DwnContributeSlotIndexByName, not read from the stream object itself.
                var iiK1 = nNode.DwnContributeSlotIndexByName[nNode.DwnSourceStreamList[ky].StreamName];
                ExportNodeParam["DEV_SLOT_CFG_ENTRY_" + ky + "_OFFSET"] = iiK1.ToString();
                ExportNodeParam["DEV_SLOT_CFG_ENTRY_" + ky + "_DIRECTION"] = "DOWNSTREAM";
            }

            // Upstream source entries take their offsets from UpContributeSlotIndexByName, and
            // each is tagged with the direction UPSTREAM.
            for (var ky = 0; ky < nNode.UpSourceStreamList.Count; ky++)
            {
                ExportNodeParam["DEV_UP_SLOT_CFG_ENTRY_" + ky + "_ID"] =
                    nNode.UpSourceStreamList[ky].StreamID.ToString();
                ExportNodeParam["DEV_UP_SLOT_CFG_ENTRY_" + ky + "_NAME"] =
                    nNode.UpSourceStreamList[ky].StreamName.ToString();
                ExportNodeParam["DEV_UP_SLOT_CFG_ENTRY_" + ky + "_NO_CH"] =
                    nNode.UpSourceStreamList[ky].nNumCh.ToString();
                ExportNodeParam["DEV_UP_SLOT_CFG_ENTRY_" + ky + "_NO_SLOT"] =
                    nNode.UpSourceStreamList[ky].nNumSlots.ToString();
                ExportNodeParam["DEV_UP_SLOT_CFG_ENTRY_" + ky + "_WIDTH"] =
                    nNode.UpSourceStreamList[ky].nWidth.ToString();
                ExportNodeParam["DEV_UP_SLOT_CFG_ENTRY_" + ky + "_RATE"] =
                    nNode.UpSourceStreamList[ky].SamplingRate.ToString();
                var iiK1 = nNode.UpContributeSlotIndexByName[nNode.UpSourceStreamList[ky].StreamName];
                ExportNodeParam["DEV_UP_SLOT_CFG_ENTRY_" + ky + "_OFFSET"] = iiK1.ToString();
                ExportNodeParam["DEV_UP_SLOT_CFG_ENTRY_" + ky + "_DIRECTION"] = "UPSTREAM";
            }

            // Sink streams use the same layout. Downstream sinks go under SINK_SLOT_CFG_ENTRY_n
            // with offsets from DwnConsumeSlotIndexByName, and NO_SINK_SLOT_CFG_ENTRIES is the
            // total of both sink lists.
            ExportNodeParam["NO_SINK_SLOT_CFG_ENTRIES"] =
                (nNode.UpSinkStreamList.Count + nNode.DwnSinkStreamList.Count).ToString() + "";
            for (var ky = 0; ky < nNode.DwnSinkStreamList.Count; ky++)
            {
                ExportNodeParam["SINK_SLOT_CFG_ENTRY_" + ky + "_ID"] = nNode.DwnSinkStreamList[ky].StreamID.ToString();
                ExportNodeParam["SINK_SLOT_CFG_ENTRY_" + ky + "_NAME"] = nNode.DwnSinkStreamList[ky].StreamName.ToString();
                ExportNodeParam["SINK_SLOT_CFG_ENTRY_" + ky + "_NO_CH"] = nNode.DwnSinkStreamList[ky].nNumCh.ToString();
                ExportNodeParam["SINK_SLOT_CFG_ENTRY_" + ky + "_NO_SLOT"] = nNode.DwnSinkStreamList[ky].nNumSlots.ToString();
                ExportNodeParam["SINK_SLOT_CFG_ENTRY_" + ky + "_WIDTH"] = nNode.DwnSinkStreamList[ky].nWidth.ToString();
                ExportNodeParam["SINK_SLOT_CFG_ENTRY_" + ky + "_RATE"] =
                    nNode.DwnSinkStreamList[ky].SamplingRate.ToString();
                var iiK1 = nNode.DwnConsumeSlotIndexByName[nNode.DwnSinkStreamList[ky].StreamName];
                ExportNodeParam["SINK_SLOT_CFG_ENTRY_" + ky + "_OFFSET"] = iiK1.ToString();
                ExportNodeParam["SINK_SLOT_CFG_ENTRY_" + ky + "_DIRECTION"] = "DOWNSTREAM";
            }

            // Upstream sinks go under SINK_UP_SLOT_CFG_ENTRY_n with offsets from
            // UpConsumeSlotIndexByName, so their indices restart at 0 without clashing with the
            // downstream keys.
            for (var ky = 0; ky < nNode.UpSinkStreamList.Count; ky++)
            {
                ExportNodeParam["SINK_UP_SLOT_CFG_ENTRY_" + ky + "_ID"] =
                    nNode.UpSinkStreamList[ky].StreamID.ToString();
                ExportNodeParam["SINK_UP_SLOT_CFG_ENTRY_" + ky + "_NAME"] =
                    nNode.UpSinkStreamList[ky].StreamName.ToString();
                ExportNodeParam["SINK_UP_SLOT_CFG_ENTRY_" + ky + "_NO_CH"] =
                    nNode.UpSinkStreamList[ky].nNumCh.ToString();
                ExportNodeParam["SINK_UP_SLOT_CFG_ENTRY_" + ky + "_NO_SLOT"] =
                    nNode.UpSinkStreamList[ky].nNumSlots.ToString();
                ExportNodeParam["SINK_UP_SLOT_CFG_ENTRY_" + ky + "_WIDTH"] =
                    nNode.UpSinkStreamList[ky].nWidth.ToString();
                ExportNodeParam["SINK_UP_SLOT_CFG_ENTRY_" + ky + "_RATE"] =
                    nNode.UpSinkStreamList[ky].SamplingRate.ToString();
                var iiK1 = nNode.UpConsumeSlotIndexByName[nNode.UpSinkStreamList[ky].StreamName];
                ExportNodeParam["SINK_UP_SLOT_CFG_ENTRY_" + ky + "_OFFSET"] = iiK1.ToString();
                ExportNodeParam["SINK_UP_SLOT_CFG_ENTRY_" + ky + "_DIRECTION"] = "UPSTREAM";
            }

            // Pass-through streams are counted together: one downstream and two upstream pass
            // streams give NO_PASS_SLOT_CFG_ENTRIES "3".
            ExportNodeParam["NO_PASS_SLOT_CFG_ENTRIES"] =
                (nNode.PassDNStreamList.Count + nNode.PassUPStreamList.Count).ToString();
            // Downstream pass streams go under PASS_SLOT_CFG_ENTRY_n, with offsets from
            // PassDwnSlotIndexByName.
            for (var ky = 0; ky < nNode.PassDNStreamList.Count; ky++)
            {
                ExportNodeParam["PASS_SLOT_CFG_ENTRY_" + ky + "_ID"] = nNode.PassDNStreamList[ky].StreamID.ToString();
                ExportNodeParam["PASS_SLOT_CFG_ENTRY_" + ky + "_NAME"] = nNode.PassDNStreamList[ky].StreamName.ToString();
                ExportNodeParam["PASS_SLOT_CFG_ENTRY_" + ky + "_NO_CH"] = nNode.PassDNStreamList[ky].nNumCh.ToString();
                ExportNodeParam["PASS_SLOT_CFG_ENTRY_" + ky + "_NO_SLOT"] =
                    nNode.PassDNStreamList[ky].nNumSlots.ToString();
                ExportNodeParam["PASS_SLOT_CFG_ENTRY_" + ky + "_WIDTH"] = nNode.PassDNStreamList[ky].nWidth.ToString();
                ExportNodeParam["PASS_SLOT_CFG_ENTRY_" + ky + "_RATE"] =
                    nNode.PassDNStreamList[ky].SamplingRate.ToString();
                var iiK1 = nNode.PassDwnSlotIndexByName[nNode.PassDNStreamList[ky].StreamName];
                ExportNodeParam["PASS_SLOT_CFG_ENTRY_" + ky + "_OFFSET"] = iiK1.ToString();
                ExportNodeParam["PASS_SLOT_CFG_ENTRY_" + ky + "_DIRECTION"] = "DOWNSTREAM";
            }

            // Upstream pass streams go under PASS_UP_SLOT_CFG_ENTRY_n, with offsets from
            // PassUpSlotIndexByName. These are the last keys the method writes.
            for (var ky = 0; ky < nNode.PassUPStreamList.Count; ky++)
            {
                ExportNodeParam["PASS_UP_SLOT_CFG_ENTRY_" + ky + "_ID"] =
                    nNode.PassUPStreamList[ky].StreamID.ToString();
                ExportNodeParam["PASS_UP_SLOT_CFG_ENTRY_" + ky + "_NAME"] =
                    nNode.PassUPStreamList[ky].StreamName.ToString();
                ExportNodeParam["PASS_UP_SLOT_CFG_ENTRY_" + ky + "_NO_CH"] =
                    nNode.PassUPStreamList[ky].nNumCh.ToString();
                ExportNodeParam["PASS_UP_SLOT_CFG_ENTRY_" + ky + "_NO_SLOT"] =
                    nNode.PassUPStreamList[ky].nNumSlots.ToString();
                ExportNodeParam["PASS_UP_SLOT_CFG_ENTRY_" + ky + "_WIDTH"] =
                    nNode.PassUPStreamList[ky].nWidth.ToString();
                ExportNodeParam["PASS_UP_SLOT_CFG_ENTRY_" + ky + "_RATE"] =
                    nNode.PassUPStreamList[ky].SamplingRate.ToString();
                var iiK1 = nNode.PassUpSlotIndexByName[nNode.PassUPStreamList[ky].StreamName];
                ExportNodeParam["PASS_UP_SLOT_CFG_ENTRY_" + ky + "_OFFSET"] = iiK1.ToString();
                ExportNodeParam["PASS_UP_SLOT_CFG_ENTRY_" + ky + "_DIRECTION"] = "UPSTREAM";
            }
        }
    }
}
