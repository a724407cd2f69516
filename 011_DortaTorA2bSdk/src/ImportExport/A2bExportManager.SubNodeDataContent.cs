/*
 * Builds the configuration text for one subnode of a chain, appends it to a caller-owned string,
 * and appends the matching method declaration to a second string. Its single static method reads
 * two sources: the node object, for its policy, generation checks and PINCFG register, and the
 * node's NCD settings structure. It then writes a fixed sequence of sections: node address,
 * identity and authentication, custom node ID, I2S, PDM, configuration control, GPIO, interrupts,
 * clock outputs, register dump, then peripheral and stream settings. Part-number and generation
 * tests on the node decide which sections and keys appear. Shared utility writers append the
 * larger Demeter/Plutus blocks through the same ref string.
 */
using System;
using System.Diagnostics;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Utility;
using DortaTor.A2bSdk.A2bNode;

namespace DortaTor.A2bSdk.ImportExport
{
    #region A2bExportManager class
    /// <summary>
    /// Holds the members and associated functions to export chain settings 
    /// to either .c or .dat file as well as chain register settings
    /// </summary>
    public partial class A2bExportManager : IExportImportServices
    {       
        /// <summary>
        /// Appends one subnode block to datContent and one declaration line to ExternDec. Both
        /// strings are only appended to, never cleared, so the caller chooses the starting text and
        /// the order of nodes. nChainIndex and nSubNodeIdx are embedded in generated names: for
        /// chain 0 and node 2, the names end in ADI_A2B_CHAIN0_SUBNODE2_NCD. isBcfFlg picks the BCF
        /// or SNA form of the address macro. isSuperBCF adds nBCFIndex to that macro and selects
        /// the peripheral-array overload later. sdkEvents is used only when stream settings are
        /// appended at the end.
        /// </summary>
        public static void GetSubNodeDataContent(ADI_A2B_NODE pSubNode, ADI_A2B_SUBNODE_NCD psubNodeNCD, ref string datContent, ref string ExternDec, int nChainIndex,
                                                    int nSubNodeIdx, bool isBcfFlg, bool isSuperBCF, int nBCFIndex,A2bSdkEvents sdkEvents)
        {
            // For each subnode register with appropriate formatting
            datContent = datContent + "// Node " + nSubNodeIdx.ToString() + "\n{\n\t";                // Subnode numbering
            datContent = datContent + "//Pre-init Functions\n\t";

            // Pre-init functions
            if (isBcfFlg)
            {
                // In the BCF form, isSuperBCF only decides whether the BCF token carries
                // nBCFIndex. The same flag is read again independently for the peripheral array
                // and the stream settings near the end.
                datContent = datContent + "//Node Address\n\t";
                if (isSuperBCF)
                {
                    // Example: nBCFIndex 1, chain 0 and node 3 give
                    // "ADI_A2B_SUBNODE_METHOD_NAME(BCF1, ADI_A2B_CHAIN0_SUBNODE3_NCD);". The
                    // identical text goes to ExternDec on the next line, so the declaration list
                    // and the body stay in step, one entry per call.
                    datContent = datContent + "ADI_A2B_SUBNODE_METHOD_NAME(BCF" + nBCFIndex.ToString() + ", ADI_A2B_CHAIN" + nChainIndex.ToString()+ "_SUBNODE" + nSubNodeIdx.ToString() + "_NCD);\n\t";
                    ExternDec = ExternDec + "ADI_A2B_SUBNODE_METHOD_NAME(BCF" + nBCFIndex.ToString() + ", ADI_A2B_CHAIN" + nChainIndex.ToString() + "_SUBNODE" + nSubNodeIdx.ToString() + "_NCD);\n\t";
                }
                else
                {
                    // Plain BCF form: the token is BCF with no index, so nBCFIndex has no effect
                    // on this line when isSuperBCF is false.
                    datContent = datContent + "ADI_A2B_SUBNODE_METHOD_NAME(BCF, ADI_A2B_CHAIN" + nChainIndex.ToString() + "_SUBNODE" + nSubNodeIdx.ToString() + "_NCD);\n\t";
                    ExternDec = ExternDec + "ADI_A2B_SUBNODE_METHOD_NAME(BCF, ADI_A2B_CHAIN" + nChainIndex.ToString() + "_SUBNODE" + nSubNodeIdx.ToString() + "_NCD);\n\t";
                }
            }
            else
            {
                datContent = datContent + "//Node Address\n\t";
                // Without the BCF flag the macro uses the SNA token, and nBCFIndex and isSuperBCF
                // are not used for this line. ExternDec again receives the same text as
                // datContent.
                datContent = datContent + "ADI_A2B_SUBNODE_METHOD_NAME(SNA, ADI_A2B_CHAIN" + nChainIndex.ToString() + "_SUBNODE" + nSubNodeIdx.ToString() + "_NCD);\n\t";
                ExternDec = ExternDec + "ADI_A2B_SUBNODE_METHOD_NAME(SNA, ADI_A2B_CHAIN" + nChainIndex.ToString() + "_SUBNODE" + nSubNodeIdx.ToString() + "_NCD);\n\t";
            }
            datContent = datContent + "\n\t";

            // Node ID Configuration
            datContent = datContent + "//Node ID Configuration\n\t";
            // The node ID is written as a bare value with no quoted key, unlike the fields that
            // follow. X2 gives at least two uppercase hex digits, so 5 becomes 0x05 and 171
            // becomes 0xAB.
            datContent = datContent + "0x" + psubNodeNCD.nNodeID.ToString("X2") + ",\n\t\t\t\t";

            // Node ID Source register
            datContent = datContent + "//Node ID Source register\n\t";
            datContent = datContent + "\"NODEADR\", ";
            // The source node ID uses the same hex formatting as the node ID above. For example, 0
            // is written as 0x00.
            datContent = datContent + "0x" + psubNodeNCD.nSrcNodeID.ToString("X2") + ",\n\t\t\t\t";

            // Part number register
            datContent = datContent + "//Part number selection\n\t";
            datContent = datContent + "\"ePartNum\", ";
            // The part number comes from the NCD structure and is written with plain ToString and
            // no hex prefix. Most of the section tests further down read the part number from the
            // node's Policy instead.
            datContent = datContent + psubNodeNCD.ePartNum.ToString() + ",\n\t\t\t\t";

            // Enable Auto Configuration Sequence
            datContent = datContent + "//Enable Auto Configuration Sequence\n\t";
            // The auto-configuration flag is cast to byte because function_EnableDisable takes a
            // byte here. The returned token, not the raw number, ends up in the text.
            datContent = datContent + "\"AutoConfiguration\", " + function_EnableDisable((byte)psubNodeNCD.bEnableAutoConfig) + ",\n\t\t\t\t";

            // Local power source
            datContent = datContent + "//Local power source at end node\n\t";
            // The local-power flag is converted to a token by the same cast-and-format step as
            // auto-configuration.
            datContent = datContent + "\"LocalPowered\", " + function_EnableDisable((byte)psubNodeNCD.bLocalPowered) + ",\n\t\t\t\t";

            // High Power Switch configuration
            datContent = datContent + "//High Power Switch configuration\n\t";
            datContent = datContent + "\"highPwrSwitchCfg\", ";
            // The high-power switch configuration is written as a raw hex byte, for example 0x01,
            // not as an enable token.
            datContent = datContent + "0x" + psubNodeNCD.nHighPwrSwitchCfg.ToString("X2") + ",\n\t\t\t\t";

            // Authentication Settings
            datContent = datContent + "//Node Authentication Settings\n\t\t\t";

            // Vendor ID
            datContent = datContent + "//vendor ID\n\t\t\t\t";
            datContent = datContent + "\"nVendorID\", ";
            // The authentication values (vendor ID, product ID, capability) are copied as hex from
            // sAuthSettings in the NCD structure.
            datContent = datContent + "0x" + psubNodeNCD.sAuthSettings.nVendorID.ToString("X2") + ",\n\t\t\t\t";

            // OTP password
            datContent = datContent + "//OTP Password\n\t\t\t\t";
            datContent = datContent + "\"nVersionID\", ";
            // The value under the nVersionID key is not the stored nVersionID itself. It is
            // whatever GetLatestOtpPasswordIfAvailable returns when given the node and that stored
            // value, formatted as two-digit hex.
            datContent = datContent + "0x" + GetLatestOtpPasswordIfAvailable(pSubNode, psubNodeNCD.sAuthSettings.nVersionID).ToString("X2") + ",\n\t\t\t\t";

            // Product ID
            datContent = datContent + "//Product ID\n\t\t\t\t";
            datContent = datContent + "\"nProductID\", ";
            datContent = datContent + "0x" + psubNodeNCD.sAuthSettings.nProductID.ToString("X2") + ",\n\t\t\t\t";

            // Capability mask
            datContent = datContent + "//Capability Mask\n\t\t\t\t";
            datContent = datContent + "\"nCapability\", ";
            datContent = datContent + "0x" + psubNodeNCD.sAuthSettings.nCapability.ToString("X2") + ",\n\t\t\t\t";
            
            // Target authentication
            datContent = datContent + "//Target authentication\n\t\t\t\t";
            // The emitted flag is the inverse of the policy flag: bIgnoreNodeAuthentication true
            // writes the token for 0, and false writes the token for 1. This value comes from the
            // node's Policy, not from sAuthSettings.
            datContent = datContent + "\"bIgnoreTargetAuthentication\", " + function_EnableDisable((pSubNode.Policy.bIgnoreNodeAuthentication == true ? (byte)0 : (byte)1)) + ",\n\t\t\t\t";

            // Two Step Disc
            datContent = datContent + "//Two Step Discovery configuration at Target\n\t\t\t\t";
            // Two-step discovery comes from the NCD authentication settings and is passed straight
            // to function_EnableDisable without a cast.
            datContent = datContent + "\"bTwoStepDisc\", " + function_EnableDisable(psubNodeNCD.sAuthSettings.bTwoStepDisc) + ",\n\t\t\t\t";
            // Closes the authentication group opened before the vendor ID. Both custom node ID
            // branches below start after this brace.
            datContent = datContent + "},\n\t\t";

            // Node ID Rule
            if(!pSubNode.Policy.oCustomNodeID.bEnableNodeId)   // Custom node ID not used
            {
                datContent = datContent + "\"oCustomNodeID\",\n\t\t\t";
                datContent = datContent + "{\n\t\t\t\t";
                datContent = datContent + "\"bUse\", ";
                datContent = datContent + "0,\n\t\t\t\t";
                datContent = datContent + "},\n\t\t";
            }
            else    // Custom node ID configuration
            {
                datContent = datContent + "\"oCustomNodeID\",\n\t\t\t";
                datContent = datContent + "{\n\t\t\t\t";
                datContent = datContent + "\"bUse\", ";
                // Convert.ToByte on the boolean gives 1 for true. Since this branch runs only when
                // bEnableNodeId is true, bUse always receives the enable token here.
                datContent = datContent + function_EnableDisable(Convert.ToByte(pSubNode.Policy.oCustomNodeID.bEnableNodeId)) + ",\n\t\t\t\t";
                
                // High Low Value for GPIOs
                if (pSubNode.Policy.oCustomNodeID.bReadFromGpio)
                {
                    // Reading the ID from GPIOs opens a nested group holding bReadFromGpio 1 and a
                    // list of GPIO levels.
                    datContent = datContent + "{\n\t\t\t\t\t";
                    datContent = datContent + "\"bReadFromGpio\", ";
                    datContent = datContent + "1,\n\t\t\t\t\t";
                    datContent = datContent + "{\n\t\t\t\t\t\t";
                    datContent = datContent + "\"aGpioVal\" , ";

                    // Writes exactly eight levels, indexes 0 to 7, so aGpioVal must hold at least
                    // eight entries. Commas go between entries but not after the last: eight
                    // values give seven commas.
                    for(int i=0; i<=7; i++)
                    {
                        if (i == 7)
                            datContent = datContent + function_HighLow(pSubNode.Policy.oCustomNodeID.aGpioVal[i]);
                        else
                            datContent = datContent + function_HighLow(pSubNode.Policy.oCustomNodeID.aGpioVal[i]) + ",";
                    }
                    datContent = datContent + "\n\t\t\t";
                }
                else
                {
                    // Without GPIO reading, the nested group is opened with bReadFromGpio 0 and no
                    // aGpioVal list.
                    datContent = datContent + "{\n\t\t\t\t\t";
                    datContent = datContent + "\"bReadFromGpio\", ";
                    datContent = datContent + "0,\n\t\t\t\t";
                }

                // Node ID read from mem
                if (pSubNode.Policy.oCustomNodeID.bReadFromMem)
                {
                    // The memory flag is written in both branches. The memory device address is
                    // added only when bReadFromMem is set, while width and location come later,
                    // after the ID length.
                    datContent = datContent + "//Read Node Id from Memory attached to end node device\n\t\t\t\t";
                    datContent = datContent + "\"bReadFromMem\", ";
                    datContent = datContent + "1,\n\t\t\t\t";
                    datContent = datContent + "//I2c address of memory\n\t\t\t\t";
                    datContent = datContent + "\"nMemDevAddr\", ";
                    // The I2C address of the memory device is written in hex, for example 80
                    // becomes 0x50.
                    datContent = datContent + "0x" + (pSubNode.Policy.oCustomNodeID.nMemDevAddr).ToString("X2") + ",\n\t\t\t\t";
                }
                else
                {
                    datContent = datContent + "//Read Node Id from Memory attached to end node device\n\t\t\t\t";
                    datContent = datContent + "\"bReadFromMem\", ";
                    datContent = datContent + "0,\n\t\t\t\t";
                }
                // Node ID read from mailbox
                if (pSubNode.Policy.oCustomNodeID.bReadFromMailbox)
                {
                    // The mailbox flag follows the same pattern: the flag is always present, and
                    // nMaxTimeOut is added only when the mailbox source is enabled.
                    datContent = datContent + "//Read Node Id from MB0\n\t\t\t\t";
                    datContent = datContent + "\"bReadFromMailbox\", ";
                    datContent = datContent + "1,\n\t\t\t\t";
                    datContent = datContent + "//Max time to wait for mailbox msg in sec\n\t\t\t\t";
                    datContent = datContent + "\"nMaxTimeOut\", ";
                    // The timeout is written as hex, so a value of 10 appears as 0x0A.
                    datContent = datContent + "0x" + pSubNode.Policy.oCustomNodeID.nMaxTimeOut.ToString("X2") + ",\n\t\t\t\t";
                }
                else
                {
                    datContent = datContent + "//Read Node Id from MB0\n\t\t\t\t";
                    datContent = datContent + "\"bReadFromMailbox\", ";
                    datContent = datContent + "0,\n\t\t\t\t";
                }

                // Node ID value
                datContent = datContent + "//Node ID byte array\n\t\t\t\t";
                // The node ID is always written as a 50-element list, whatever nNodeIdLen is. The
                // branches below differ only in how they reach 50 entries.
                datContent = datContent + "{";

                // At exactly 50, every byte of NodeId is written as hex, with commas between
                // entries and none after the last.
                if(pSubNode.Policy.oCustomNodeID.nNodeIdLen == 50)
                {
                    for (int i = 0; i < pSubNode.Policy.oCustomNodeID.nNodeIdLen; i++)
                    {
                        if (i == pSubNode.Policy.oCustomNodeID.nNodeIdLen - 1)
                            datContent = datContent + "0x" + pSubNode.Policy.oCustomNodeID.NodeId[i].ToString("X2");
                        else
                            datContent = datContent + "0x" + pSubNode.Policy.oCustomNodeID.NodeId[i].ToString("X2") + ",";
                    }
                }
                else
                {
                    // For shorter IDs, each of the first nNodeIdLen bytes is written with a
                    // trailing comma, because padding entries always follow it.
                    for (int i = 0; i < pSubNode.Policy.oCustomNodeID.nNodeIdLen; i++)
                    {
                        datContent = datContent + "0x" + pSubNode.Policy.oCustomNodeID.NodeId[i].ToString("X2") + ",";
                    }

                    // Pads from nNodeIdLen up to index 49 with '\0' entries, leaving no comma
                    // after the last. Example: length 3 gives three hex bytes followed by 47 '\0'
                    // entries. Length 0 gives fifty '\0' entries. A length above 50 writes every
                    // byte with a trailing comma and no padding.
                    for (int i = pSubNode.Policy.oCustomNodeID.nNodeIdLen; i < 50; i++)
                    {
                        if (i == 49)
                            datContent = datContent + "'\\0'";
                        else
                            datContent = datContent + "'\\0',";
                    }
                }

                // Closes the ID list. The list closes here whichever branch filled it.
                datContent = datContent + "\n\t\t\t\t};\n\t\t\t\t";

                // Node ID length
                datContent = datContent + "//Length of Node ID array\n\t\t\t\t";
                datContent = datContent + "\"nNodeIdLen\", ";
                // The actual length is written in hex after the padded list, so a 3-byte ID shows
                // nNodeIdLen 0x03 even though the list has 50 entries.
                datContent = datContent + "0x" + pSubNode.Policy.oCustomNodeID.nNodeIdLen.ToString("X2") + ",\n\t\t\t\t";

                // If memory is used to read id
                if (pSubNode.Policy.oCustomNodeID.bReadFromMem)
                {
                    // The memory address width and location are added only for memory-sourced IDs.
                    // They appear after the length, separately from the bReadFromMem flag written
                    // earlier.
                    datContent = datContent + "//Address width of memory\n\t\t\t\t";
                    datContent = datContent + "\"nMemDevAddrWidth\", ";
                    datContent = datContent + "0x" + pSubNode.Policy.oCustomNodeID.nMemDevAddrWidth.ToString("X2") + ",\n\t\t\t\t";
                    datContent = datContent + "//Address location of memory\n\t\t\t\t";
                    datContent = datContent + "\"nMemAddr\", ";
                    datContent = datContent + "0x" + pSubNode.Policy.oCustomNodeID.nMemAddr.ToString("X2") + ",\n\t\t\t\t";
                }

                // Retry count
                datContent = datContent + "//Retry Count\n\t\t\t\t";
                datContent = datContent + "\"nRetryCnt\", ";
                // The retry count is the last custom node ID field. It is written in hex on every
                // path through this branch.
                datContent = datContent + "0x" + pSubNode.Policy.oCustomNodeID.nRetryCnt.ToString("X2") + ",\n\t\t\t\t";
                // Closes the custom node ID group opened in this branch.
                datContent = datContent + "},\n\t\t";  // End of node custom id
            }

            // I2S/I2c Setting
            if ((int)pSubNode.Policy.ePartNum == 0 ||
                pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2403 ||
                pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2423 ||
                pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425 ||
                pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428 ||
                pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328 ||
                 pSubNode.IsDemeter() ||
                 pSubNode.IsPlutus())
            {
                // The I2S section appears only when the Policy part number is the enum's zero
                // value, AD2403, AD2423, AD2425, AD2428 or AD2328, or when the node reports
                // Demeter or Plutus. For any other part, no I2S keys are written.
                datContent = datContent + "//I2S Settings\n\t\t\t";
                datContent = datContent + "\"i2s\",\n\t\t\t";
                // I2S TDM Mode
                datContent = datContent + "\"TDMMode\", ";

                // The stored TDM index maps as 0→TDM2, 1→TDM4, 2→TDM8, 3→TDM16, 4→TDM12, 5→TDM24,
                // 6→TDM20 and 7→TDM32, so the index is not ordered by slot count. Any other index
                // writes no token, but the comma after the switch is still added.
                switch (psubNodeNCD.sI2SSettings.nTDMMode)
                {
                    case 0:
                        datContent = datContent + "TDM2";
                        break;

                    case 1:
                        datContent = datContent + "TDM4";
                        break;

                    case 2:
                        datContent = datContent + "TDM8";
                        break;

                    case 3:
                        datContent = datContent + "TDM16";
                        break;

                    case 4:
                        datContent = datContent + "TDM12";
                        break;

                    case 5:
                        datContent = datContent + "TDM24";
                        break;

                    case 6:
                        datContent = datContent + "TDM20";
                        break;

                    case 7:
                        datContent = datContent + "TDM32";
                        break;

                    default:
                        break;
                }

                datContent = datContent + ",\n\t\t\t\t";

                // I2S TDM Size
                datContent = datContent + "\"TDMChSize\", ";

                // Only two stored values are recognised: 16 writes TDM32 and 0 writes TDM16. Other
                // values leave the key without a value, followed by the comma.
                if (psubNodeNCD.sI2SSettings.nTDMChSize == 16)
                {
                    datContent = datContent + "TDM32";
                }
                else if (psubNodeNCD.sI2SSettings.nTDMChSize == 0)
                {
                    datContent = datContent + "TDM16";
                }
                datContent = datContent + ",\n\t\t\t\t";

                // Sync mode
                datContent = datContent + "\"SyncMode\", ";

                // Sync mode maps 32 to SYNC0 and 0 to SWSYNC. Any other value writes nothing
                // before the comma.
                if (psubNodeNCD.sI2SSettings.nSyncMode == 32)
                {
                    datContent = datContent + "SYNC0";
                }
                else if (psubNodeNCD.sI2SSettings.nSyncMode == 0)
                {
                    datContent = datContent + "SWSYNC";
                }
                datContent = datContent + ",\n\t\t\t\t";

                // Sync polarity
                datContent = datContent + "\"SyncPolarity\", " + function_RisisngFallingEdge(psubNodeNCD.sI2SSettings.nSyncPolarity) + ",\n\t\t\t\t";

                // Early Sync
                datContent = datContent + "//Early sync\n\t\t\t\t";
                datContent = datContent + "\"EarlySync\", " + function_EnableDisable(psubNodeNCD.sI2SSettings.bEarlySync) + ",\n\t\t\t\t";
                
                // Serial receiver on DT0TX
                if (pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428 || pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328)
                {
                    // This key is written only for AD2428 and AD2328. Its value is read from
                    // bSerialRxOnDTx1.
                    datContent = datContent + "//Serial Receiver on DT0TX pin\n\t\t\t\t";
                    datContent = datContent + "\"SDR_DT0TX\", " + function_EnableDisable(psubNodeNCD.sI2SSettings.bSerialRxOnDTx1) + ",\n\t\t\t\t";
                }

                // Sync Offset
                datContent = datContent + "//Sync offset\n\t\t\t\t";
                datContent = datContent + "\"SyncOffset\", ";
                // The sync offset is written as bare hex digits without the 0x prefix used on most
                // other fields, so 16 appears as 10.
                datContent = datContent + psubNodeNCD.sI2SSettings.nSyncOffset.ToString("X2") + ",\n\t\t\t\t";

                // Tx Clock Polarity
                datContent = datContent + "//Clock polarity\n\t\t\t\t";
                // The transmit and receive bit-clock polarities are formatted separately from
                // their own NCD fields by the edge formatter.
                datContent = datContent + "\"BclkTxPolarity\", " + function_RisisngFallingEdge(psubNodeNCD.sI2SSettings.nBclkTxPolarity) + ",\n\t\t\t\t";

                // Rx Clock Polarity
                datContent = datContent + "//Clock Polarity\n\t\t\t\t";
                datContent = datContent + "\"BclkRxPolarity\", " + function_RisisngFallingEdge(psubNodeNCD.sI2SSettings.nBclkRxPolarity) + ",\n\t\t\t\t";

                // Transmit Interleave
                datContent = datContent + "//Transmit interleave\n\t\t\t\t";
                // The transmit and receive interleave flags become enable/disable tokens.
                datContent = datContent + "\"TXInterleave\", " + function_EnableDisable(psubNodeNCD.sI2SSettings.bTXInterleave) + ",\n\t\t\t\t";

                // Receive Interleave
                datContent = datContent + "//Receive interleave\n\t\t\t\t";
                datContent = datContent + "\"RXInterleave\", " + function_EnableDisable(psubNodeNCD.sI2SSettings.bRXInterleave) + ",\n\t\t\t\t";

                // Sample Rate
                datContent = datContent + "//I2S Sampling rate\n\t\t\t\t";
                // Opens the nested I2S rate group. It is closed after the Reduce flag and the
                // optional slot-sharing fields.
                datContent = datContent + "\"i2sRate\",\n\t\t\t\t";
                datContent = datContent + "\"nSamplingRate\", ";

                // The rate is checked in two separate chains: 6→SR48K, 5→SR44K, 0→SR96K, then
                // 1→SR44K and 3→SR192K. Each value matches at most one test, so at most one token
                // is written. Values 5 and 1 both give SR44K, and a value such as 2 or 4 leaves
                // the field empty before the comma.
                if (psubNodeNCD.sI2SSettings.sI2SRateConfig.nSamplingRate == 6)
                {
                    datContent = datContent + "SR48K";
                }
                else if (psubNodeNCD.sI2SSettings.sI2SRateConfig.nSamplingRate == 5)
                {
                    datContent = datContent + "SR44K";
                }
                else if (psubNodeNCD.sI2SSettings.sI2SRateConfig.nSamplingRate == 0)
                {
                    datContent = datContent + "SR96K";
                }

                if (psubNodeNCD.sI2SSettings.sI2SRateConfig.nSamplingRate == 1)
                {
                    datContent = datContent + "SR44K";
                }
                else if (psubNodeNCD.sI2SSettings.sI2SRateConfig.nSamplingRate == 3)
                {
                    datContent = datContent + "SR192K";
                }
                datContent = datContent + ",\n\t\t\t\t\t";

                // Reduce is written for every part that reaches the I2S section.
                datContent = datContent + "\"Reduce\", " + function_EnableDisable(psubNodeNCD.sI2SSettings.sI2SRateConfig.bReduce) + ",\n\t\t\t\t";
                // The extra rate fields require AD2425, AD2423, AD2428, AD2328, Demeter or Plutus.
                // This is narrower than the I2S section's test, because the zero value and AD2403
                // are left out.
                if (pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425 ||
                    pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2423 ||
                    pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428 ||
                    pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328 ||
                     pSubNode.IsDemeter() ||
                     pSubNode.IsPlutus())
                {
                    // Slot Share
                    datContent = datContent + "//Sharing I2S slot with another transceiver\n\t\t\t\t";
                    datContent = datContent + "\"ShareBusSlot\", " + function_EnableDisable(psubNodeNCD.sI2SSettings.sI2SRateConfig.bShareBusSlot) + ",\n\t\t\t\t";
                    
                    // Receiver Right valid bit lsb
                    datContent = datContent + "//Receiver Right valid bit respective to right frame half\n\t\t\t\t";
                    datContent = datContent + "\"RRValidBitLSB\", " + function_EnableDisable(psubNodeNCD.sI2SSettings.sI2SRateConfig.bRRValidBitLSB) + ",\n\t\t\t\t";

                    // Receiver Right valid bit Extra bit
                    datContent = datContent + "//Extra bit to use for receiver right valid in favor of i2s_rate_rvaliddir\n\t\t\t\t";
                    datContent = datContent + "\"RRValidBitExtraBit\", " + function_EnableDisable(psubNodeNCD.sI2SSettings.sI2SRateConfig.bRRValidBitExtraBit) + ",\n\t\t\t\t";

                    // Receiver Right valid strobe
                    datContent = datContent + "//Transmit right valid on bit clock towards transciever\n\t\t\t\t";
                    // Unlike its neighbours, this key has no space after the comma. The value is
                    // still an enable/disable token.
                    datContent = datContent + "\"RRStrobe\"," + function_EnableDisable(psubNodeNCD.sI2SSettings.sI2SRateConfig.bRRStrobe) + ",\n\t\t\t\t";

                    // Receiver Right valid bit direction
                    datContent = datContent + "//Direction of receiver right valid strobe\n\t\t\t\t";
                    // The strobe direction uses the high/low formatter rather than enable/disable.
                    datContent = datContent + "\"RRStrobeDirection\", " + function_HighLow(psubNodeNCD.sI2SSettings.sI2SRateConfig.bRRStrobeDirection) + ",\n\t\t\t\t";
                }
                // Closes the rate group. The codec clock and sync fields that follow sit in the
                // outer I2S block.
                datContent = datContent + "},\n\t\t\t";

                // The codec clock is written only for the enum's zero value and AD2403. Rate 0 or
                // 1 is written as that digit with no trailing comma. Any other rate leaves the key
                // without a value.
                if((int)pSubNode.Policy.ePartNum ==0 || pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2403)
                {
                    // Codec Clock
                    datContent = datContent + "//Codec clock\n\t\t\t";
                    datContent = datContent + "\"i2s_codec_clk\", ";

                    if (psubNodeNCD.sI2SSettings.nCodecClkRate == 0)
                    {
                        datContent = datContent + "0\n\t\t\t\t";
                    }
                    else if (psubNodeNCD.sI2SSettings.nCodecClkRate == 1)
                    {
                        datContent = datContent + "1\n\t\t\t\t";
                    }
                }

                // Demeter specific bit
                if(pSubNode.IsDemeter() || pSubNode.IsPlutus())
                {
                    // Serial port 0 sync
                    datContent = datContent + "//Serial Port synchronisation\n\t\t\t";
                    // The serial port sync flag is added only for Demeter or Plutus, just before
                    // the I2S block closes.
                    datContent = datContent + "\"bSync\", " + function_EnableDisable(psubNodeNCD.sI2SSettings.bSync) + ",\n\t\t\t\t";
                }
                // Closes the I2S block opened with the "i2s" key.
                datContent = datContent + "},\n\t\t";
            }

            // PDM
            if (pSubNode.Policy.ePartNum != ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2403 || 
                pSubNode.Policy.ePartNum != ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2423 ||
                pSubNode.IsDemeter() || 
                pSubNode.IsPlutus())
            {
                // Each PDM slot count accepts only specific values: PDM0 takes 0 or 2, and PDM1
                // takes 0 or 8. A stored value outside these leaves the key with neither value nor
                // comma.
                datContent = datContent + "//PDM Settings\n\t\t";
                datContent = datContent + "\"PDMSettings\",\n\t\t";

                datContent = datContent + "\"nNumSlotsPDM0\", ";

                if (psubNodeNCD.sPDMSettings.nNumSlotsPDM0 == 0)
                {
                    datContent = datContent + "0" + ",\n\t\t\t";
                }
                else if (psubNodeNCD.sPDMSettings.nNumSlotsPDM0 == 2)
                {
                    datContent = datContent + "2" + ",\n\t\t\t";
                }

                datContent = datContent + "//PDM1 Side\n\t\t\t";
                datContent = datContent + "\"nNumSlotsPDM1\", ";

                if (psubNodeNCD.sPDMSettings.nNumSlotsPDM1 == 0)
                {
                    datContent = datContent + "0" + ",\n\t\t\t";
                }
                else if (psubNodeNCD.sPDMSettings.nNumSlotsPDM1 == 8)
                {
                    datContent = datContent + "8" + ",\n\t\t\t";
                }

                datContent = datContent + "//PDM High Pass Filter Section\n\t\t\t";
                // The high-pass filter enable is written before the part-dependent cutoff or
                // clock-rate field.
                datContent = datContent + "\"HpfUse\", " + function_EnableDisable(psubNodeNCD.sPDMSettings.bHPFUse) + ",\n\t\t\t\t";

                // This test reads the part number from the NCD structure, not the Policy. AD241x
                // parts get an HPF cutoff and all other parts get a PDM clock rate, so only one of
                // the two keys is ever written.
                if(GraphUtility.CheckIfPartNumIsAD241x(psubNodeNCD.ePartNum))
                {
                    datContent = datContent + "//HPF Corner Frequency\n\t\t\t";
                    datContent = datContent + "\"nHPFCutOff\", ";
                    // Cutoff codes map as follows: 0xC0→3.75Hz, 0x80→60Hz, 0x20→240Hz, 0x60→480Hz,
                    // 0x00→none, 0x40→19Hz, 0xA0→120Hz. Any other code writes nothing after the
                    // key.
                    switch(psubNodeNCD.sPDMSettings.nHPFCutOff)
                    {
                        case 0xC0:
                        datContent = datContent + "HPF_CORNER_3p75Hz\n\t\t\t";
                        break;

                        case 0x80:
                        datContent = datContent + "HPF_CORNER_60Hz\n\t\t\t";
                        break;

                        case 0x20:
                        datContent = datContent + "HPF_CORNER_240Hz\n\t\t\t";
                        break;

                        case 0x60:
                        datContent = datContent + "HPF_CORNER_480Hz\n\t\t\t";
                        break;

                        case 0x00:
                        datContent = datContent + "HPF_CORNER_None\n\t\t\t";
                        break;

                        case 0x40:
                        datContent = datContent + "HPF_CORNER_19Hz\n\t\t\t";
                        break;

                        case 0xA0:
                        datContent = datContent + "HPF_CORNER_120Hz\n\t\t\t";
                        break;

                        default:
                        break;
                    }
                }
                else
                {
                    datContent = datContent + "//PDM Clock rate\n\t\t\t";
                    datContent = datContent + "\"nPDMrate\",";

                    // The clock-rate index maps as 0→PDM1024, 1→PDM768 and 2→PDM512. Other values
                    // leave the key empty.
                    switch(psubNodeNCD.sPDMSettings.nPDMrate)
                    {
                        case 0:
                            datContent = datContent + "PDM1024\n\t\t\t";
                            break;

                        case 1:
                            datContent = datContent + "PDM768\n\t\t\t";
                            break;

                        case 2:
                            datContent = datContent + "PDM512\n\t\t\t";
                            break;

                        default:
                            break;
                    }
                }

                // The four PDM clock flags are written only for Chiron-onward nodes. Each is
                // enabled only when the stored value is exactly 1, so any other non-zero value is
                // written as disabled.
                if (pSubNode.IsChironOnwards())
                {
                    datContent = datContent + "//PDM Clock Inv\n\t\t\t";
                    datContent = datContent + "\"PDMInvClk\",";

                    if(psubNodeNCD.sPDMSettings.bPDMInvClk == 1)
                        datContent = datContent + function_EnableDisable(1) + ",\n\t\t\t\t";
                    else
                        datContent = datContent + function_EnableDisable(0) + ",\n\t\t\t\t";

                    datContent = datContent + "//PDM Clock Alternate\n\t\t\t";
                    datContent = datContent + "\"PDMAltClk\",";

                    if(psubNodeNCD.sPDMSettings.bPDMAltClk == 1)
                        datContent = datContent + function_EnableDisable(1) + ",\n\t\t\t\t";
                    else
                        datContent = datContent + function_EnableDisable(0) + ",\n\t\t\t\t";

                    datContent = datContent + "//PDM0 First fall edge sample\n\t\t\t";
                    datContent = datContent + "\"PDM0FallingEdgeFrst\",";

                    if(psubNodeNCD.sPDMSettings.bPDM0FallingEdgeFrst == 1)
                        datContent = datContent + function_EnableDisable(1) + ",\n\t\t\t\t";
                    else
                        datContent = datContent + function_EnableDisable(0) + ",\n\t\t\t\t";

                    datContent = datContent + "//PDM1 First fall edge sample\n\t\t\t";
                    datContent = datContent + "\"PDM1FallingEdgeFrst\",";

                    if(psubNodeNCD.sPDMSettings.bPDM1FallingEdgeFrst == 1)
                        datContent = datContent + function_EnableDisable(1) + ",\n\t\t\t\t";
                    else
                        datContent = datContent + function_EnableDisable(0) + ",\n\t\t\t\t";

                    datContent = datContent + "//PDM destination for conversion\n\t\t\t";
                    datContent = datContent + "\"ePDMDestination\",";

                    // The PDM destination index maps 0 to HOST, 1 to A2B and 2 to I2S.
                    // Unrecognised values fall back to HOST, so this key always gets a value.
                    switch(psubNodeNCD.sPDMSettings.ePDMDestination)
                    {
                        case 0:
                        datContent = datContent + "ADI_A2B_PDM_DST_HOST";
                        break;

                        case 1:
                        datContent = datContent + "ADI_A2B_PDM_DST_A2B";
                        break;

                        case 2:
                        datContent = datContent + "ADI_A2B_PDM_DST_I2S";
                        break;

                        default:
                        datContent = datContent + "ADI_A2B_PDM_DST_HOST";
                        break;
                    }
                }

                // Demeter specific part
                if (pSubNode.IsDemeter() || pSubNode.IsPlutus())
                {
                    datContent = datContent + "//PDM HPF Corner Frequency\n\t\t\t";
                    // The Demeter/Plutus HPF corner is written with plain ToString rather than a
                    // lookup table.
                    datContent = datContent + "\"ePDMHpfCorner\"," + psubNodeNCD.sPDMSettings.ePDMHpfCorner.ToString() + ",\n\t\t\t\t";
                }

                // Closes the PDM block opened by the PDMSettings key.
                datContent = datContent + "},\n\t\t";
            }

            // Configuration Control
            datContent = datContent + "//Configuration Control\n\t\t\t";
            // The configuration control group is written for every part. Its inner fields are then
            // filtered by part number or generation.
            datContent = datContent + "\"sConfigCtrlSettings\",\n\t\t\t";

            // I2C Frequency
            datContent = datContent + "\"nI2CFrequency\", ";
            // I2C frequency index 0 writes I2C100 and 1 writes I2C400. Any other index leaves the
            // key empty before the comma.
            if (psubNodeNCD.sConfigCtrlSettings.nI2CFrequency == 0)
            {
                datContent = datContent + "I2C100";
            }
            else if (psubNodeNCD.sConfigCtrlSettings.nI2CFrequency == 1)
            {
                datContent = datContent + "I2C400";
            }
            datContent = datContent + ",\n\t\t\t\t";

            // Response Cycle
            datContent = datContent + "\"nRespCycle\",";
            // The response cycle is written as prefixed hex, for example 0x7D.
            datContent = datContent + "0x" + psubNodeNCD.sConfigCtrlSettings.nRespCycle.ToString("X2") + ",\n\t\t\t\t";
            
            // Super Frame Rate
            datContent = datContent + "//Superframe rate as compared to discovery rate\n\t\t\t\t";
            datContent = datContent + "\"nSuperFrameRate\", ";

            // Superframe rate 4 writes BCM32 and 0 writes BCM256. Other values write no token.
            if (psubNodeNCD.sConfigCtrlSettings.nSuperFrameRate == 4)
            {
                datContent = datContent + "BCM32";
            }
            else if (psubNodeNCD.sConfigCtrlSettings.nSuperFrameRate == 0)
            {
                datContent = datContent + "BCM256";
            }
            datContent = datContent + ",\n\t\t\t\t";

            // Default number of broadcast slots in upstream and downstream
            datContent = datContent + "\"nBroadCastSlots\"," + psubNodeNCD.sConfigCtrlSettings.nBroadCastSlots.ToString("X2") + ",\n\t\t\t\t";

            // Downstream Consumes
            datContent = datContent + "//Num Slot consumed from downstream\n\t\t\t\t";
            // The broadcast and local slot counts just above and below are written as bare hex
            // without the 0x prefix, so 16 slots appear as 10.
            datContent = datContent + "\"nLocalDwnSlotsConsume\"," + psubNodeNCD.sConfigCtrlSettings.nLocalDwnSlotsConsume.ToString("X2") + ",\n\t\t\t\t";
            
            // Upstream Consumes
            datContent = datContent + "//Num Slot consumed from upstream\n\t\t\t\t";
            datContent = datContent + "\"nLocalUpSlotsContribute\"," + psubNodeNCD.sConfigCtrlSettings.nLocalUpSlotsContribute.ToString("X2") + ",\n\t\t\t\t";

            // Pass-up and pass-down counts need the zero value, AD2402, AD2425, AD2422, AD2428,
            // AD2427, AD2328, AD2327, Demeter or Plutus. The same part set controls the SWCTL
            // entry in the register dump.
            if((int)pSubNode.Policy.ePartNum==0 ||
                pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2402 ||
                pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425 ||
                pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2422 ||
                pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428 ||
                pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2427 ||
                pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328 ||
                pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2327 ||
                 pSubNode.IsDemeter() || 
                 pSubNode.IsPlutus())
            {
                // Pass up
                datContent = datContent + "//Number of slot passed up the bus\n\t\t\t\t";
                datContent = datContent + "\"PassUpSlots\"," + psubNodeNCD.sConfigCtrlSettings.nPassUpSlots.ToString("X2") + ",\n\t\t\t\t";
                
                // Pass down
                datContent = datContent + "//Number of slot passed down the bus\n\t\t\t\t";
                datContent = datContent + "\"PassDwnSlots\"," + psubNodeNCD.sConfigCtrlSettings.nPassDwnSlots.ToString("X2") + ",\n\t\t\t\t";
                
                // The downstream-contribute fields use this inner list, which drops the zero value
                // and AD2402 from the outer set.
                if (pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425 || 
                    pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2422 || 
                    pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428 || 
                    pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2427 ||
                    pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328 || 
                    pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2327 ||
                     pSubNode.IsDemeter() || 
                     pSubNode.IsPlutus())
                {
                    // Number of slots to be upstream contribute
                    datContent = datContent + "//Number of slots downstream contribute to upstream\n\t\t\t\t";
                    datContent = datContent + "\"nSlotsforDwnstrmContribute\"," + psubNodeNCD.sConfigCtrlSettings.nSlotsforDwnstrmContribute.ToString("X2") + ",\n\t\t\t\t";
                    
                    // Num slots from self to upstream
                    datContent = datContent + "//Number of slots contributed from self to anodeConfigs upstream\n\t\t\t\t";
                    datContent = datContent + "\"nLocalUpSlotsConsume\"," + psubNodeNCD.sConfigCtrlSettings.nLocalUpSlotsConsume.ToString("X2") + ",\n\t\t\t\t";
                    
                    // Upstream consume slots
                    datContent = datContent + "//Sum of bus slots to be consumed in upstream direction\n\t\t\t\t";
                    datContent = datContent + "\"anUpstreamConsumeSlots\",\n\t\t\t\t";

                    // Writes 32 pairs of the form {index, token}. A comma follows each pair except
                    // the last. After every eighth pair (i = 7, 15, 23) a line break is inserted,
                    // and at i = 31 the list is closed and the loop exits. anUpstreamConsumeSlots
                    // must therefore hold at least 32 entries.
                    for (int i = 0; i < 32; i++)
                    {
                        // Each slot flag goes through function_EnableDisableWithoutA2B, a
                        // different formatter from the one used by the scalar flags.
                        datContent = datContent + "{" + i + ",  " + function_EnableDisableWithoutA2B(psubNodeNCD.sConfigCtrlSettings.anUpstreamConsumeSlots[i]);
                        if (i == 31)
                        {
                            datContent = datContent + "\t\t\t}\n\t\t\t";
                            break;
                        }
                        datContent = datContent + ",";
                        if ((i + 1) % 8 == 0)
                        {
                            datContent = datContent + "\n\t\t\t\t\t";
                        }
                    }
                    // Closes the upstream array. The contribute offset follows as bare hex.
                    datContent = datContent + "},\n\t\t\t\t";

                    // Num slot offset from down consume
                    datContent = datContent + " \"nOffsetDwnstrmContribute\"," + psubNodeNCD.sConfigCtrlSettings.nOffsetDwnstrmContribute.ToString("X2") + ",\n\t\t\t\t";
                }
            }

            // The downstream consume masks depend on generation rather than part number: the
            // AD242X series, Demeter, Plutus or Iris. Iris nodes therefore get these keys even
            // though no part test above names them.
            if(pSubNode.eGen == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD242X_SERIES ||
               pSubNode.IsDemeter() ||
               pSubNode.IsPlutus() ||
               pSubNode.IsIris())
            {
                // Downstream consume slot mask
                datContent = datContent + "//Downstream consume slot mask\n\t\t\t";
                datContent = datContent + "\"bUseDwnslotConsumeMasks\"," + function_EnableDisable(psubNodeNCD.sConfigCtrlSettings.bUseDwnslotConsumeMasks) + ",\n\t\t\t\t";

                // Downstream consume slot array
                datContent = datContent + "//Sum of bus slots to be consumed in upstream direction\n\t\t\t\t";
                datContent = datContent + "\"anDwnstreamConsumeSlots\",\n\t\t\t\t";
                // Same layout as the upstream array: 32 {index, token} pairs, a break after every
                // eighth, and a close at index 31.
                for (int i = 0; i < 32; i++)
                {
                    datContent = datContent + "{" + i + ",  " + function_EnableDisableWithoutA2B(psubNodeNCD.sConfigCtrlSettings.anDwnstreamConsumeSlots[i]);
                    if (i == 31)
                    {
                        datContent = datContent + "\t\t\t}\n\t\t\t";
                        break;
                    }
                    datContent = datContent + ",";
                    if ((i + 1) % 8 == 0)
                    {
                        datContent = datContent + "\n\t\t\t\t\t";
                    }
                }
                datContent = datContent + "},\n\t\t\t\t";

                // Upstream contribute slot offset
                datContent = datContent + " \"nOffsetUpstrmContribute\"," + psubNodeNCD.sConfigCtrlSettings.nOffsetUpstrmContribute.ToString("X2") + ",\n\t\t\t\t";
            }

            // Demeter Specific bit
            if(pSubNode.IsDemeter() || pSubNode.IsPlutus() || pSubNode.IsIris())
            {
                // Among the three node kinds, Iris skips the I2C-disable flag but still receives
                // the FM+ flag below.
                if (!pSubNode.IsIris())
                {
                    // I2c Disable
                    datContent = datContent + "//I2c Disable\n\t\t\t";
                    datContent = datContent + "\"bDisableI2c\"," + function_EnableDisable(psubNodeNCD.sConfigCtrlSettings.bDisableI2c) + ",\n\t\t\t\t";
                }

                // I2c FM+
                datContent = datContent + "// I2C FM+\n\t\t\t";
                datContent = datContent + "\"bEnI2cFstModePlus\"," + function_EnableDisable(psubNodeNCD.sConfigCtrlSettings.bEnI2cFstModePlus) + ",\n\t\t\t\t";
            }
            // Closes the configuration control group.
            datContent = datContent + "},\n\t";

            // PinAssignment
            if (pSubNode.IsDemeter() || pSubNode.IsPlutus())
            {
                // The pin-assignment block is written by a shared utility into the same string,
                // and only for Demeter and Plutus. The GPIO section still reads oPinAssignSettings
                // for every node when it works out pin functions.
                ExportImportUtility.WritePinAssignConfigToC(psubNodeNCD.oPinAssignSettings, ref datContent);
            }
            
            // Pin configuration field of the PINCFG register
            int nValue = ADI_A2B_REG_UTILITY.GetRegfield(pSubNode.oProperties.nPINIORegister.nREG_A2B_PINCFG, 0xC0u, 6u);
            int unValue;

            // Plutus uses the field as it is. For other nodes, values of 1 or more are lowered by
            // one: 0→0, 1→0, 2→1, 3→2. The result is passed to GetPinFunc for every GPIO.
            if (pSubNode.IsPlutus())
                unValue = nValue;
            else
                unValue = nValue >= 1 ? nValue - 1 : nValue;

            // This initial value is replaced at the first GetPinFunc call before it is ever read.
            string   sFuncType = function_EnableDisable(0);
                datContent = datContent + "//GPIO Settings\n\t";
                datContent = datContent + "\"gpio\",\n\t";
                 // GetPinFunc resolves the function text for GPIO0 from the pin assignments, the
                 // adjusted PINCFG value and the node. A result of "none" is replaced by the
                 // disable token, so PinFunc keys never carry "none".
                 sFuncType = ExportImportUtility.GetPinFunc(psubNodeNCD.oPinAssignSettings, unValue, A2B_PIN_IO_MAPPING.GPIO0, pSubNode);
                if (sFuncType == "none")
                    sFuncType = function_EnableDisable(0);
                datContent = datContent + "\"nodeUsagePinFunc\",\n\t\t\t";
                datContent = datContent + "{\n\t\t\t\t";
                // GPIO0 recognises usage 0, 1 and 2. Only usage 2 adds the PinFunc key. Any other
                // usage writes nothing after the opening brace.
                if (psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO0PinUsage == 0)
                {
                    datContent = datContent + "\"bGpio0PinUsage\"," + psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO0PinUsage + ",\n\t\t\t\t";
                }
                else if (psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO0PinUsage == 1)
                {
                    datContent = datContent + "\"bGpio0PinUsage\"," + psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO0PinUsage + ",\n\t\t\t\t";
                }
                else if (psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO0PinUsage == 2)
                {
                    datContent = datContent + "\"bGpio0PinUsage\"," + psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO0PinUsage + ",\n\t\t\t\t";
                    datContent = datContent + "\"bGpio0PinFunc\"," + sFuncType + ",\n\t\t\t\t";
                }

                sFuncType = ExportImportUtility.GetPinFunc(psubNodeNCD.oPinAssignSettings, unValue, A2B_PIN_IO_MAPPING.GPIO1, pSubNode);
                if (sFuncType == "none")
                    sFuncType = function_EnableDisable(0);
                datContent = datContent +"\"nodeUsagePinFunc1\",\n\t\t\t";
                datContent = datContent+"{\n\t\t\t\t";
                // GPIO1 to GPIO4 recognise usages 0 to 3, and again only usage 2 adds the function
                // key.
                if (psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage == 0)
                {
                    datContent = datContent + "\"bGpio1PinUsage\"," + psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage + ",\n\t\t\t\t";
                }
                else if (psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage == 1)
                {
                    datContent = datContent + "\"bGpio1PinUsage\"," + psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage + ",\n\t\t\t\t";
                }
                else if (psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage == 2)
                {
                    datContent = datContent + "\"bGpio1PinUsage\"," + psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage + ",\n\t\t\t\t";
                    datContent = datContent + "\"bGpio1PinFunc\"," + sFuncType + ",\n\t\t\t\t";
                }
                else if (psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage == 3)
                {
                    datContent = datContent + "\"bGpio1PinUsage\"," + psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage + ",\n\t\t\t\t";
                }
                
                sFuncType = ExportImportUtility.GetPinFunc(psubNodeNCD.oPinAssignSettings, unValue, A2B_PIN_IO_MAPPING.GPIO2, pSubNode);
                if (sFuncType == "none")
                    sFuncType = function_EnableDisable(0);
                datContent = datContent + "\"nodeUsagePinFunc2\",\n\t\t\t";
                datContent = datContent+"{\n\t\t\t\t";
                if (psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage == 0)
                {
                    datContent = datContent + "\"bGpio2PinUsage\"," + psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage + ",\n\t\t\t\t";
                }
                else if (psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage == 1)
                {
                    datContent = datContent + "\"bGpio2PinUsage\"," + psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage + ",\n\t\t\t\t";
                }
                else if (psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage == 2)
                {
                    datContent = datContent + "\"bGpio2PinUsage\"," + psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage + ",\n\t\t\t\t";
                    datContent = datContent + "\"bGpio2PinFunc\"," + sFuncType + ",\n\t\t\t\t";
                }
                else if (psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage == 3)
                {
                    datContent = datContent + "\"bGpio2PinUsage\"," + psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage + ",\n\t\t\t\t";
                }
                
                sFuncType = ExportImportUtility.GetPinFunc(psubNodeNCD.oPinAssignSettings, unValue, A2B_PIN_IO_MAPPING.GPIO3, pSubNode);
                if (sFuncType == "none")
                    sFuncType = function_EnableDisable(0);
                datContent = datContent + "\"nodeUsagePinFunc3\",\n\t\t\t";
                datContent = datContent+"{\n\t\t\t\t";
                if (psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage == 0)
                {
                    datContent = datContent + "\"bGpio3PinUsage\"," + psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage + ",\n\t\t\t\t";
                }
                else if (psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage == 1)
                {
                    datContent = datContent + "\"bGpio3PinUsage\"," + psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage + ",\n\t\t\t\t";
                }
                else if (psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage == 2)
                {
                    datContent = datContent + "\"bGpio3PinUsage\"," + psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage + ",\n\t\t\t\t";
                    datContent = datContent + "\"bGpio3PinFunc\"," + sFuncType + ",\n\t\t\t\t";
                }
                else if (psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage == 3)
                {
                    datContent = datContent + "\"bGpio3PinUsage\"," + psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage + ",\n\t\t\t\t";
                }
                
                sFuncType = ExportImportUtility.GetPinFunc(psubNodeNCD.oPinAssignSettings, unValue, A2B_PIN_IO_MAPPING.GPIO4, pSubNode);
                if (sFuncType == "none")
                    sFuncType = function_EnableDisable(0);
                datContent = datContent + "\"nodeUsagePinFunc4\",\n\t\t\t";
                datContent = datContent+"{\n\t\t\t\t";
                if (psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage == 0)
                {
                    datContent = datContent + "\"bGpio4PinUsage\"," + psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage + ",\n\t\t\t\t";
                }
                else if (psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage == 1)
                {
                    datContent = datContent + "\"bGpio4PinUsage\"," + psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage + ",\n\t\t\t\t";
                }
                else if (psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage == 2)
                {
                    datContent = datContent + "\"bGpio4PinUsage\"," + psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage + ",\n\t\t\t\t";
                    datContent = datContent + "\"bGpio4PinFunc\"," + sFuncType + ",\n\t\t\t\t";
                }
                else if (psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage == 3)
                {
                    datContent = datContent + "\"bGpio4PinUsage\"," + psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage + ",\n\t\t\t\t";
                }
                
                sFuncType = ExportImportUtility.GetPinFunc(psubNodeNCD.oPinAssignSettings, unValue, A2B_PIN_IO_MAPPING.GPIO5, pSubNode);
                if (sFuncType == "none")
                    sFuncType = function_EnableDisable(0);
                datContent = datContent + "\"nodeUsagePinFunc5\",\n\t\t\t";
                datContent = datContent+"{\n\t\t\t\t";
                // GPIO5 and GPIO6 also accept usage 4, which, like 0, 1 and 3, writes the usage
                // alone.
                if (psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage == 0)
                {
                    datContent = datContent + "\"bGpio5PinUsage\"," + psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage + ",\n\t\t\t\t";
                }
                else if (psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage == 1)
                {
                    datContent = datContent + "\"bGpio5PinUsage\"," + psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage + ",\n\t\t\t\t";
                }
                else if (psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage == 2)
                {
                    datContent = datContent + "\"bGpio5PinUsage\"," + psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage + ",\n\t\t\t\t";
                    datContent = datContent + "\"bGpio5PinFunc\"," + sFuncType + ",\n\t\t\t\t";
                }
                else if (psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage == 3)
                {
                    datContent = datContent + "\"bGpio5PinUsage\"," + psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage + ",\n\t\t\t\t";
                }
                else if (psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage == 4)
                {
                    datContent = datContent + "\"bGpio5PinUsage\"," + psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage + ",\n\t\t\t\t";
                }
                
                sFuncType = ExportImportUtility.GetPinFunc(psubNodeNCD.oPinAssignSettings, unValue, A2B_PIN_IO_MAPPING.GPIO6, pSubNode);
                if (sFuncType == "none")
                    sFuncType = function_EnableDisable(0);
                datContent = datContent + "\"nodeUsagePinFunc6\",\n\t\t\t";
                datContent = datContent+"{\n\t\t\t\t";
                if (psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage == 0)
                {
                    datContent = datContent + "\"bGpio6PinUsage\"," + psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage + ",\n\t\t\t\t";
                }
                else if (psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage == 1)
                {
                    datContent = datContent + "\"bGpio6PinUsage\"," + psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage + ",\n\t\t\t\t";
                }
                else if (psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage == 2)
                {
                    datContent = datContent + "\"bGpio6PinUsage\"," + psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage + ",\n\t\t\t\t";
                    datContent = datContent + "\"bGpio6PinFunc\"," + sFuncType+",\n\t\t\t\t";
                }
                else if (psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage == 3)
                {
                    datContent = datContent + "\"bGpio6PinUsage\"," + psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage + ",\n\t\t\t\t";
                }
                else if (psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage == 4)
                {
                    datContent = datContent + "\"bGpio6PinUsage\"," + psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage + ",\n\t\t\t\t";
                }
                
                // The GPIO7 function is looked up for every node, but it is written only when the
                // generation test below passes.
                sFuncType = ExportImportUtility.GetPinFunc(psubNodeNCD.oPinAssignSettings, unValue, A2B_PIN_IO_MAPPING.GPIO7, pSubNode);
                if (sFuncType == "none")
                    sFuncType = function_EnableDisable(0);
            // GPIO7 is written only for the AD242X series, Demeter or Plutus. Its branches test 0,
            // 1, 3 and 4 before 2, but the result matches the other pins: only usage 2 adds the
            // function key.
            if (pSubNode.eGen == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD242X_SERIES ||
               pSubNode.IsDemeter() ||
               pSubNode.IsPlutus())
            {
                datContent = datContent + "\"nodeUsagePinFunc7\",\n\t\t\t";
                datContent = datContent+"{\n\t\t\t\t";
                if(psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage == 0)
                {
                    datContent = datContent + "\"bGpio7PinUsage\"," + psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage+",\n\t\t\t\t";
                }
                else if(psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage == 1)
                {
                    datContent = datContent + "\"bGpio7PinUsage\"," + psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage+",\n\t\t\t\t";
                }
                else if(psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage == 3)
                {
                    datContent = datContent + "\"bGpio7PinUsage\"," + psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage+",\n\t\t\t\t";
                }
                else if(psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage == 4)
                {
                    datContent = datContent + "\"bGpio7PinUsage\"," + psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage+",\n\t\t\t\t";
                }
                else if(psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage == 2)
                {
                    datContent = datContent + "\"bGpio7PinUsage\"," + psubNodeNCD.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage+",\n\t\t\t\t";
                    datContent = datContent + "\"bGpio7PinFunc\"," + sFuncType+",\n\t\t\t\t";
                }
            }
            // Closes the pin-function section before the interrupt configuration starts.
            datContent = datContent + "},\n\t\t\t";

            // Pin Interrupt Configuration
            datContent = datContent + "//Pin Interrupt Configurations \n\t\t\t";
            datContent = datContent + "\"pinInterruptConfig\",\n\t\t\t";
            // For each of GPIO0 to GPIO6, an enable flag and an edge-formatted polarity are
            // written from sPinIntConfig.
            datContent = datContent + "\"bPinInt0Enable\"," + function_EnableDisable(psubNodeNCD.sGPIOSettings.sPinIntConfig.bGPIO0Interrupt) + ",\n\t\t\t\t";
            datContent = datContent + "//GPIO0 interrupt polarity\n\t\t\t\t";
            datContent = datContent + "\"bPinInt0Polarity\"," + function_RisisngFallingEdge(psubNodeNCD.sGPIOSettings.sPinIntConfig.bGPIO0IntPolarity) + ",\n\t\t\t\t";
            
            datContent = datContent + "\"pinInterruptConfig1\",\n\t\t\t";
            datContent = datContent + "\"bPinInt1Enable\"," + function_EnableDisable(psubNodeNCD.sGPIOSettings.sPinIntConfig.bGPIO1Interrupt) + ",\n\t\t\t\t";
            datContent = datContent + "//GPIO1 interrupt polarity\n\t\t\t\t";
            datContent = datContent + "\"bPinInt1Polarity\"," + function_RisisngFallingEdge(psubNodeNCD.sGPIOSettings.sPinIntConfig.bGPIO1IntPolarity) + ",\n\t\t\t\t";
            
            datContent = datContent + "\"pinInterruptConfig2\",\n\t\t\t";
            datContent = datContent + "\"bPinInt2Enable\"," + function_EnableDisable(psubNodeNCD.sGPIOSettings.sPinIntConfig.bGPIO2Interrupt) + ",\n\t\t\t\t";
            datContent = datContent + "//GPIO2 interrupt polarity\n\t\t\t\t";
            datContent = datContent + "\"bPinInt2Polarity\"," + function_RisisngFallingEdge(psubNodeNCD.sGPIOSettings.sPinIntConfig.bGPIO2IntPolarity) + ",\n\t\t\t\t";
            
            datContent = datContent + "\"pinInterruptConfig3\",\n\t\t\t";
            datContent = datContent + "\"bPinInt3Enable\"," + function_EnableDisable(psubNodeNCD.sGPIOSettings.sPinIntConfig.bGPIO3Interrupt) + ",\n\t\t\t\t";
            datContent = datContent + "//GPIO3 interrupt polarity\n\t\t\t\t";
            datContent = datContent + "\"bPinInt3Polarity\"," + function_RisisngFallingEdge(psubNodeNCD.sGPIOSettings.sPinIntConfig.bGPIO3IntPolarity) + ",\n\t\t\t\t";
            
            datContent = datContent + "\"pinInterruptConfig4\",\n\t\t\t";
            datContent = datContent + "\"bPinInt4Enable\"," + function_EnableDisable(psubNodeNCD.sGPIOSettings.sPinIntConfig.bGPIO4Interrupt) + ",\n\t\t\t\t";
            datContent = datContent + "//GPIO4 interrupt polarity\n\t\t\t\t";
            datContent = datContent + "\"bPinInt4Polarity\"," + function_RisisngFallingEdge(psubNodeNCD.sGPIOSettings.sPinIntConfig.bGPIO4IntPolarity) + ",\n\t\t\t\t";
            
            datContent = datContent + "\"pinInterruptConfig5\",\n\t\t\t";
            datContent = datContent + "\"bPinInt5Enable\"," + function_EnableDisable(psubNodeNCD.sGPIOSettings.sPinIntConfig.bGPIO5Interrupt) + ",\n\t\t\t\t";
            datContent = datContent + "//GPIO5 interrupt polarity\n\t\t\t\t";
            datContent = datContent + "\"bPinInt5Polarity\"," + function_RisisngFallingEdge(psubNodeNCD.sGPIOSettings.sPinIntConfig.bGPIO5IntPolarity) + ",\n\t\t\t\t";
            
            datContent = datContent + "\"pinInterruptConfig6\",\n\t\t\t";
            datContent = datContent + "\"bPinInt6Enable\"," + function_EnableDisable(psubNodeNCD.sGPIOSettings.sPinIntConfig.bGPIO6Interrupt) + ",\n\t\t\t\t";
            datContent = datContent + "//GPIO6 interrupt polarity\n\t\t\t\t";
            datContent = datContent + "\"bPinInt6Polarity\"," + function_RisisngFallingEdge(psubNodeNCD.sGPIOSettings.sPinIntConfig.bGPIO6IntPolarity) + ",\n\t\t\t\t";
            
            if (pSubNode.eGen == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD242X_SERIES ||
                pSubNode.IsDemeter() ||
                pSubNode.IsPlutus())
            {
                // GPIO7 interrupt settings follow the same generation test as the GPIO7 pin
                // function, so both appear or are left out together.
                datContent = datContent + "\"pinInterruptConfig7\",\n\t\t\t";
                datContent = datContent + "\"bPinInt7Enable\"," + function_EnableDisable(psubNodeNCD.sGPIOSettings.sPinIntConfig.bGPIO7Interrupt) + ",\n\t\t\t\t";
                datContent = datContent + "//GPIO7 interrupt polarity\n\t\t\t\t";
                datContent = datContent + "\"bPinInt7Polarity\"," + function_RisisngFallingEdge(psubNodeNCD.sGPIOSettings.sPinIntConfig.bGPIO7IntPolarity) + ",\n\t\t\t\t";
            }
            // Closes the pin interrupt group.
            datContent = datContent + "},\n\t\t\t";

            datContent = datContent + "\"GpioOutpuValue\",\n\t\t";
            datContent = datContent + "{\n\t\t\t";
            // The output levels use the high/low formatter. GPIO0 to GPIO6 are always written, and
            // GPIO7 only for the AD242X series, Demeter or Plutus.
            datContent = datContent + "\"bGpio0Value\"," + function_HighLow(psubNodeNCD.sGPIOSettings.sOutPinVal.bGPIO0Val) + ",\n\t\t\t\t";
            datContent = datContent + "//GPIO1 output value\n\t\t\t";
            datContent = datContent + "\"bGpio1Value\"," + function_HighLow(psubNodeNCD.sGPIOSettings.sOutPinVal.bGPIO1Val) + ",\n\t\t\t\t";
            datContent = datContent + "//GPIO2 output value\n\t\t\t";
            datContent = datContent + "\"bGpio2Value\"," + function_HighLow(psubNodeNCD.sGPIOSettings.sOutPinVal.bGPIO2Val) + ",\n\t\t\t\t";
            datContent = datContent + "//GPIO3 output value\n\t\t\t";
            datContent = datContent + "\"bGpio3Value\"," + function_HighLow(psubNodeNCD.sGPIOSettings.sOutPinVal.bGPIO3Val) + ",\n\t\t\t\t";
            datContent = datContent + "//GPIO4 output value\n\t\t\t";
            datContent = datContent + "\"bGpio4Value\"," + function_HighLow(psubNodeNCD.sGPIOSettings.sOutPinVal.bGPIO4Val) + ",\n\t\t\t\t";
            datContent = datContent + "//GPIO5 output value\n\t\t\t";
            datContent = datContent + "\"bGpio5Value\"," + function_HighLow(psubNodeNCD.sGPIOSettings.sOutPinVal.bGPIO5Val) + ",\n\t\t\t\t";
            datContent = datContent + "//GPIO6 output value\n\t\t\t";
            datContent = datContent + "\"bGpio6Value\"," + function_HighLow(psubNodeNCD.sGPIOSettings.sOutPinVal.bGPIO6Val) + ",\n\t\t\t\t";
            if (pSubNode.eGen == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD242X_SERIES ||
                    pSubNode.IsDemeter() ||
                    pSubNode.IsPlutus())
            {
                datContent = datContent + "//GPIO7 output value\n\t\t\t";
                datContent = datContent + "\"bGpio7Value\"," + function_HighLow(psubNodeNCD.sGPIOSettings.sOutPinVal.bGPIO7Val)+ ",\n\t\t\t\t";
            }
            datContent = datContent + "},\n\t\t";

            datContent = datContent + "\"GpioHighDriveStrength\",\n\t\t";
            // High drive strength is written for every node. Iris adds an I2C drive strength flag
            // right after it.
            datContent = datContent + "\"bHighDrive\"," + function_EnableDisable(psubNodeNCD.sGPIOSettings.bHighDriveStrength)+ ",\n\t\t\t\t";
            
            if (pSubNode.IsIris())
            {
                datContent = datContent + "\"GpioI2CDriveStrength\",\n\t\t";
                datContent = datContent + "\"bI2CDrive\"," + function_EnableDisable(psubNodeNCD.sGPIOSettings.bI2CDriveStrength)+ ",\n\t\t\t\t";
            }

            // IRQ inversion and tri-state are written for the AD242X series, Demeter, Plutus and
            // Iris, the same set used for the downstream masks.
            if (pSubNode.eGen == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD242X_SERIES ||
                pSubNode.IsDemeter() ||
                pSubNode.IsPlutus() || 
                pSubNode.IsIris())
            {
                datContent = datContent + "//IRQ driver inversion\n\t\t\t";
                datContent = datContent + "\"bInv\"," + function_EnableDisable(psubNodeNCD.sGPIOSettings.bIRQInv)+",\n\t\t\t\t";
                datContent = datContent + "//IRQ output driver tri-stated\n\t\t\t";
                datContent = datContent + "\"bTriState\"," + function_EnableDisable(psubNodeNCD.sGPIOSettings.bIRQTriState)+ ",\n\t\t\t\t";
            }

            // Closes the GPIO block that began with the gpio key.
            datContent = datContent + "},\n\t\t";

            datContent = datContent + "\"sInterruptSetting\",\n\t\t";
            datContent = datContent + "//Interrupt - Report HDCNT error in the A2B_ERRORS register of the target node\n\t\t\t";
            // The first interrupt entry is keyed bMasterMode, and its value is read from
            // bReportHDCNTErr in sInterruptSettings.
            datContent = datContent + "\"bMasterMode\", " + function_EnableDisable(psubNodeNCD.sInterruptSettings.bReportHDCNTErr) + ",\n\t\t\t\t";
            datContent = datContent + "//Interrupt - Report Discovery error (DDERR asserts) in the A2B_ERRORS register of the target node\n\t\t\t";
            datContent = datContent + "\"bReportDDErr\", " + function_EnableDisable(psubNodeNCD.sInterruptSettings.bReportDDErr) + ",\n\t\t\t\t";
            datContent = datContent + "//Interrupt - Report CRC error in the A2B_ERRORS register of the target node\n\t\t\t";
            datContent = datContent + "\"bReportCRCErr\", " + function_EnableDisable(psubNodeNCD.sInterruptSettings.bReportCRCErr) + ",\n\t\t\t\t";
            datContent = datContent + "//Interrupt - Report Data Parity error (BPERR bit asserts) in the A2B_ERRORS register of the target node\n\t\t\t";
            datContent = datContent + "\"bReportDataParityErr\", " + function_EnableDisable(psubNodeNCD.sInterruptSettings.bReportDataParityErr) + ",\n\t\t\t\t";
            datContent = datContent + "//Interrupt - Report Power error (PWRERR asserts) in the A2B_ERRORS register of the target node\n\t\t\t";
            datContent = datContent + "\"bReportPwrErr\", " + function_EnableDisable(psubNodeNCD.sInterruptSettings.bReportPwrErr) + ",\n\t\t\t\t";
            datContent = datContent + "//Interrupt - Report Error Count Overflow\n\t\t\t";
            datContent = datContent + "\"bReportErrCntOverFlow\", " + function_EnableDisable(psubNodeNCD.sInterruptSettings.bReportErrCntOverFlow) + ",\n\t\t\t\t";
            datContent = datContent + "//Interrupt - Report Subordinate Response Frame error (RAISErr asserts) in the A2B_ERRORS register of the target node\n\t\t\t";
            datContent = datContent + "\"bReportSRFMissErr\", " + function_EnableDisable(psubNodeNCD.sInterruptSettings.bReportSRFMissErr) + ",\n\t\t\t\t";
            if (pSubNode.eGen == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD242X_SERIES ||
                pSubNode.IsDemeter() ||
                pSubNode.IsPlutus())
            {
                datContent = datContent + "//Interrupt - Report SRF CRC error in the A2B_ERRORS register\n\t\t\t";
                // The SRF CRC error flag needs the AD242X series, Demeter or Plutus. The other
                // error-report flags are written for every node.
                datContent = datContent + "\"bReportSRFCrcErr\", " + function_EnableDisable(psubNodeNCD.sInterruptSettings.bReportSRFCrcErr) + ",\n\t\t\t\t" ;
            }
            datContent = datContent + "//Enable GPIO0 Interrupt Sense Source\n\t\t";
            // GPIO interrupt sense sources 0 to 6 are always written. Source 7 follows the usual
            // GPIO7 generation test.
            datContent = datContent + "\"bReportGpio0\", " + function_EnableDisable(psubNodeNCD.sInterruptSettings.bReportGPIO0) + ",\n\t\t\t\t";
            datContent = datContent + "//Enable GPIO1 Interrupt Sense Source\n\t\t";
            datContent = datContent + "\"bReportGpio1\", " + function_EnableDisable(psubNodeNCD.sInterruptSettings.bReportGPIO1) + ",\n\t\t\t\t";
            datContent = datContent + "//Enable GPIO2 Interrupt Sense Source\n\t\t";
            datContent = datContent + "\"bReportGpio2\", " + function_EnableDisable(psubNodeNCD.sInterruptSettings.bReportGPIO2) + ",\n\t\t\t\t";
            datContent = datContent + "//Enable GPIO3 Interrupt Sense Source\n\t\t";
            datContent = datContent + "\"bReportGpio3\", " + function_EnableDisable(psubNodeNCD.sInterruptSettings.bReportGPIO3) + ",\n\t\t\t\t";
            datContent = datContent + "//Enable GPIO4 Interrupt Sense Source\n\t\t";
            datContent = datContent + "\"bReportGpio4\", " + function_EnableDisable(psubNodeNCD.sInterruptSettings.bReportGPIO4) + ",\n\t\t\t\t";
            datContent = datContent + "//Enable GPIO5 Interrupt Sense Source\n\t\t";
            datContent = datContent + "\"bReportGpio5\", " + function_EnableDisable(psubNodeNCD.sInterruptSettings.bReportGPIO5) + ",\n\t\t\t\t";
            datContent = datContent + "//Enable GPIO6 Interrupt Sense Source\n\t\t";
            datContent = datContent + "\"bReportGpio6\", " + function_EnableDisable(psubNodeNCD.sInterruptSettings.bReportGPIO6) + ",\n\t\t\t\t";
            if (pSubNode.eGen == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD242X_SERIES ||
                pSubNode.IsDemeter() ||
                pSubNode.IsPlutus())
            {
                datContent = datContent + "//Enable GPIO7 Interrupt Sense Source\n\t\t";
                datContent = datContent + "\"bReportGpio7\", " + function_EnableDisable(psubNodeNCD.sInterruptSettings.bReportGPIO7) + ",\n\t\t\t\t";
            }
            // Closes the interrupt settings group.
            datContent = datContent + "},\n\t\t";

            // Generic Setting
            if (pSubNode.eGen == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD242X_SERIES ||
                pSubNode.IsDemeter() ||
                pSubNode.IsPlutus())
            {
                // The GPIOD pin configuration blocks are written only for the AD242X series,
                // Demeter or Plutus, the same set used for GPIO7.
                datContent = datContent + "//GPIO - Pin Configuration 0 etc\n\t";
                var oGpioPinConfig = new A2B_GPIOD_PIN_CONFIG[8];
                oGpioPinConfig[0].abBusPortMask = new byte[8];
                oGpioPinConfig[1].abBusPortMask = new byte[8];
                oGpioPinConfig[2].abBusPortMask = new byte[8];
                oGpioPinConfig[3].abBusPortMask = new byte[8];
                oGpioPinConfig[4].abBusPortMask = new byte[8];
                oGpioPinConfig[5].abBusPortMask = new byte[8];
                oGpioPinConfig[6].abBusPortMask = new byte[8];
                oGpioPinConfig[7].abBusPortMask = new byte[8];
                // Copies the eight separate GPIOD settings into one indexed array, so that a
                // single loop can write them in order from D0 to D7.
                oGpioPinConfig[0] = psubNodeNCD.sGPIODSettings.sGPIOD0Config;
                oGpioPinConfig[1] = psubNodeNCD.sGPIODSettings.sGPIOD1Config;
                oGpioPinConfig[2] = psubNodeNCD.sGPIODSettings.sGPIOD2Config;
                oGpioPinConfig[3] = psubNodeNCD.sGPIODSettings.sGPIOD3Config;
                oGpioPinConfig[4] = psubNodeNCD.sGPIODSettings.sGPIOD4Config;
                oGpioPinConfig[5] = psubNodeNCD.sGPIODSettings.sGPIOD5Config;
                oGpioPinConfig[6] = psubNodeNCD.sGPIODSettings.sGPIOD6Config;
                oGpioPinConfig[7] = psubNodeNCD.sGPIODSettings.sGPIOD7Config;

                for (int i = 0; i < 8; i++)
                {
                    // For each of the eight pins, the loop writes the distance flag, the signal
                    // inversion flag and an eight-entry bus port mask, then closes that pin's
                    // group.
                    datContent = datContent + "\"sGPIOD" + i + "Config\",\n\t\t\t";
                    datContent = datContent + "//Interrupt - Report HDCNT error in the A2B_ERRORS register of the target node\n\t\t\t";
                    datContent = datContent + "\"bGPIODistance\", " + function_EnableDisable(oGpioPinConfig[i].bGPIODistance) + ",\n\t\t\t\t";
                    datContent = datContent + "//Use inverted GPIO signal\n\t\t\t";
                    datContent = datContent + "\"bGPIOSignalInv\", " + function_EnableDisable(oGpioPinConfig[i].bGPIOSignalInv) + ",\n\t\t\t\t";
                    datContent = datContent + "//Array Config\n\t\t\t";
                    datContent = datContent + "\"abBusPortMask\", ";
                    // Each mask entry is the flag digit followed by the index j. Only a byte equal
                    // to 1 counts as set. For example, a mask whose index 0 is 1 and index 1 is 0
                    // gives "10,01". After j = 7 a newline is written and the loop ends, so
                    // abBusPortMask needs at least eight bytes.
                    for(byte j=0; j<8; j++)
                    {
                        if (oGpioPinConfig[i].abBusPortMask[j] == 1)
                            datContent = datContent + "1" + j;
                        else
                            datContent = datContent + "0" + j;

                        if(j == 7)
                        {
                            datContent = datContent + "\n\t\t\t";
                            break;
                        }
                        datContent = datContent + ",";
                    }
                    datContent = datContent + "},\n\t\t";
                }
                // Closes the outer GPIOD group after all eight pin groups.
                datContent = datContent + "},\n\t\t";
            }

            if (pSubNode.eGen == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD242X_SERIES ||
                pSubNode.IsDemeter() ||
                pSubNode.IsPlutus())
            {
                // Clock output settings use the same generation test as the GPIOD blocks, and they
                // are written for CLK1 and then CLK2.
                datContent = datContent + "\"sClkOutSettings\",\n\t\t";
                datContent = datContent + "//Inverts the CLK1 Clock\n\t\t\t";
                datContent = datContent + "\"bClk1Inv\", " + function_EnableDisable(psubNodeNCD.sClkOutSettings.bClk1Inv) + ",\n\t\t\t\t";
                datContent = datContent + "//Enables the Clock Prediv \n\t\t\t";
                datContent = datContent + "\"bClk1PreDiv\",";

                // The pre-divider is written as ENABLE_1 only when the stored flag is exactly 1.
                // Any other value writes DISABLE.
                if (psubNodeNCD.sClkOutSettings.bClk1PreDiv == 1)
                {
                    datContent = datContent + "A2BPortClk_ENABLE_1,\n\t\t\t";
                }
                else
                {
                    datContent = datContent + "A2BPortClk_DISABLE,\n\t\t\t";
                }

                datContent = datContent + "//Disables the Clock Divider \n\t\t\t";
                datContent = datContent + "\"bDivideclk1Selected\",";

                // The divider is written as a derived number, (stored divider + 1) × 2. For
                // example, a stored 3 gives 8 and a stored 0 gives 2.
                datContent = datContent + "\"bClkDivFmt\", "+ ((psubNodeNCD.sClkOutSettings.bClk1Div + 1) * 2) + ",\n\t";

                datContent = datContent + "//Inverts the CLK2 Clock\n\t\t\t";
                datContent = datContent + "\"bClk2Inv\", " + function_EnableDisable(psubNodeNCD.sClkOutSettings.bClk2Inv) + ",\n\t\t\t\t";
                datContent = datContent + "//Enables the Clock Prediv \n\t\t\t";
                datContent = datContent + "\"bClk2PreDiv\",";

                if (psubNodeNCD.sClkOutSettings.bClk2PreDiv == 1)
                {
                    datContent = datContent + "A2BPortClk_ENABLE_1,\n\t\t\t";
                }
                else
                {
                    datContent = datContent + "A2BPortClk_DISABLE,\n\t\t\t";
                }

                datContent = datContent + "//Disables the Clock Divider \n\t\t\t";
                datContent = datContent + "\"bDivideclk2Selected\",";

                // CLK2's divider uses the same formula, so a stored 1 is written as 4.
                datContent = datContent + "\"bClkDivFmt\", "+ ((psubNodeNCD.sClkOutSettings.bClk2Div + 1) * 2) + ",\n\t";
                // Closes the clock output group.
                datContent = datContent + "},\n\t";
            }

            // Register Setting Dump
            datContent = datContent + "\"sReg\",\n\t";

            // SWCTL is written for the same part set as the pass-up and pass-down slot counts.
            if ((int)pSubNode.Policy.ePartNum == 0 ||
                pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2402 ||
                pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425 ||
                pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2422 ||
                pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428 ||
                pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2427 ||
                pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328 ||
                pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2327 ||
                 pSubNode.IsDemeter() || 
                 pSubNode.IsPlutus())
            {
                datContent = datContent + "//SWCTL Switch Control Register\n\t";
                datContent = datContent + "\"nSWCTL\",";
                datContent = datContent + "0x" + psubNodeNCD.sRegSettings.nSWCTL.ToString("X2") + ",\n\t\t\t\t";
            }

            // The test mode, BECCTL and ERRMGMT registers are written for every node as two-digit
            // hex.
            datContent = datContent + "//Test Mode Register\n\t";
            datContent = datContent + "\"nTESTMODE\",";
            datContent = datContent + "0x" + psubNodeNCD.sRegSettings.nTESTMODE.ToString("X2") + ",\n\t\t\t\t";

            datContent = datContent + "//Time configuration for Bit Error Management\n\t";
            datContent = datContent + "\"nBECCTL\",";
            datContent = datContent + "0x" + psubNodeNCD.sRegSettings.nBECCTL.ToString("X2") + ",\n\t\t\t\t";
            
            datContent = datContent + "//Enable/Disable event interrupt generation in case of A2B detected errors\n\t";
            datContent = datContent + "\"nERRMGMT\",";
            datContent = datContent + "0x" + psubNodeNCD.sRegSettings.nERRMGMT.ToString("X2") + ",\n\t\t\t\t";
            
            // I2STEST uses the same part set as the I2S section, so a node gets this register
            // whenever it gets I2S settings.
            if ((int)pSubNode.Policy.ePartNum == 0 ||
                pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2403 ||
                pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425 ||
                pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2423 ||
                pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428 ||
                pSubNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328 ||
                 pSubNode.IsDemeter() || 
                 pSubNode.IsPlutus())
            {
                datContent = datContent + "//Configuration register for I2S\n\t";
                datContent = datContent + "\"nI2STEST\",";
                datContent = datContent + "0x" + psubNodeNCD.sRegSettings.nI2STEST.ToString("X2") + ",\n\t\t\t\t";
            }
            
            datContent = datContent + "//Target Monitor Configuration\n\t";
            datContent = datContent + "\"nGENERR\",";
            datContent = datContent + "0x" + psubNodeNCD.sRegSettings.nGENERR.ToString("X2") + ",\n\t\t\t\t";
            
            datContent = datContent + "//Interrupt Triggers Configuration\n\t";
            datContent = datContent + "\"nRAISE\",";
            datContent = datContent + "0x" + psubNodeNCD.sRegSettings.nRAISE.ToString("X2") + ",\n\t\t\t\t";

            datContent = datContent + "//BM Master Configuration\n\t";
            datContent = datContent + "\"nBMMCFG\",";
            datContent = datContent + "0x" + psubNodeNCD.sRegSettings.nBMMCFG.ToString("X2") + ",\n\t\t\t\t";

            // The BM subordinate configuration and the two mailbox control registers are skipped
            // only when the generation is the enum's zero value.
            if((int)pSubNode.eGen != 0)
            {
                datContent = datContent + "//BM Configuration of Subordinate trigger\n\t";
                datContent = datContent + "\"nSUSCFG\",";
                datContent = datContent + "0x" + psubNodeNCD.sRegSettings.nSUSCFG.ToString("X2") + ",\n\t\t\t\t";
                
                datContent = datContent + "//Mailbox 0 Interrupt and Receive Configuration\n\t";
                datContent = datContent + "\"nMBOX0CTL\",";
                datContent = datContent + "0x" + psubNodeNCD.sRegSettings.nMBOX0CTL.ToString("X2") + ",\n\t\t\t\t";
                
                datContent = datContent + "//Mailbox 1 Interrupt and Receive Configuration\n\t";
                datContent = datContent + "\"nMBOX1CTL\",";
                datContent = datContent + "0x" + psubNodeNCD.sRegSettings.nMBOX1CTL.ToString("X2") + ",\n\t\t\t\t";
            }
            
            // Chiron or Iris nodes get PLLCTL, TXACTL, TXBCTL and CONTROL, in that order.
            if(pSubNode.IsChiron() || pSubNode.IsIris())
            {
                datContent = datContent + "//Target PLL Frequency and Skew Measurement Configuration\n\t";
                datContent = datContent + "\"nPLLCTL\",";
                datContent = datContent + "0x" + psubNodeNCD.sRegSettings.nPLLCTL.ToString("X2") + ",\n\t\t\t\t";

                datContent = datContent + "//Transmit Alarm Configuration\n\t";
                datContent = datContent + "\"nTXACTL\",";
                datContent = datContent + "0x" + psubNodeNCD.sRegSettings.nTXACTL.ToString("X2") + ",\n\t\t\t\t";
                
                datContent = datContent + "//Transmit Bulk Data Configuration\n\t";
                datContent = datContent + "\"nTXBCTL\",";
                datContent = datContent + "0x" + psubNodeNCD.sRegSettings.nTXBCTL.ToString("X2") + ",\n\t\t\t\t";
                
                datContent = datContent + "//Auxiliary device control signals.\n\t";
                datContent = datContent + "\"nCONTROL\",";
                datContent = datContent + "0x" + psubNodeNCD.sRegSettings.nCONTROL.ToString("X2") + ",\n\t\t\t\t";
            }
            
            // Demeter and Plutus get PLLCTL and CONTROL. Demeter alone adds SWCTL2 and SWCTL5.
            // Both end with TXACTL, and neither writes TXBCTL.
            if(pSubNode.IsDemeter() || pSubNode.IsPlutus())
            {
                datContent = datContent + "//Target PLL Frequency and Skew Measurement Configuration\n\t";
                datContent = datContent + "\"nPLLCTL\",";
                datContent = datContent + "0x" + psubNodeNCD.sRegSettings.nPLLCTL.ToString("X2") + ",\n\t\t\t\t";

                datContent = datContent + "//Auxiliary device control signals.\n\t";
                datContent = datContent + "\"nCONTROL\",";
                datContent = datContent + "0x" + psubNodeNCD.sRegSettings.nCONTROL.ToString("X2") + ",\n\t\t\t\t";
       
                if(pSubNode.IsDemeter())
                {
                    datContent = datContent + "//Clock Dither Configuration\n\t";
                    datContent = datContent + "\"nSWCTL2\",";
                    datContent = datContent + "0x" + psubNodeNCD.sRegSettings.nSWCTL2.ToString("X2") + ",\n\t\t\t\t";
                    
                    datContent = datContent + "//Fsync/bclk Clock Switch Configuration\n\t";
                    datContent = datContent + "\"nSWCTL5\",";
                    datContent = datContent + "0x" + psubNodeNCD.sRegSettings.nSWCTL5.ToString("X2") + ",\n\t\t\t\t";
                }
                
                datContent = datContent + "//Auxiliary device control signals.\n\t";
                datContent = datContent + "\"nTXACTL\",";
                datContent = datContent + "0x" + psubNodeNCD.sRegSettings.nTXACTL.ToString("X2") + ",\n\t\t\t\t";
            }
            // Closes the register dump block that began with the sReg key.
            datContent = datContent + "},\n\t\t";           // Ending of reg dump block

            // Specific setting for SPI, TxXbar and RxXbar (Demeter specific)
            if(pSubNode.IsDemeter() || pSubNode.IsPlutus())
            {
                // SPI and VMTR settings are Demeter-only, while the transmit crossbar, receive
                // crossbar and PWM settings are written for both Demeter and Plutus. The shared
                // writers append in the order shown, and that order sets the order of the blocks
                // in the output.
                if (pSubNode.IsDemeter())
                    ExportImportUtility.WriteSpiSettingsToC(psubNodeNCD.oSpiSettings, ref datContent);

                ExportImportUtility.WriteTxXbarSettingsToC(psubNodeNCD.anTxXbarSettings, ref datContent);

                ExportImportUtility.WriteRxXbarSettingsToC(psubNodeNCD.anRxXbarSettings, ref datContent);

                // VMTR & PWM write to Header file.
                if(pSubNode.IsDemeter())
                     ExportImportUtility.WriteVmtrSettingsToC(psubNodeNCD.oVmtrSettings, ref datContent);

                ExportImportUtility.WritePwmSettingsToC(psubNodeNCD.oPwmSettings, ref datContent);
            }
            datContent = datContent + "\n\t";

            // Update Peri device count
            datContent = datContent + "\"nNumPeriDevice\"," + psubNodeNCD.nNumPeriDevice.ToString() + ",\n\t";

            // peri conf array
            datContent = datContent + "//Peripheral config array\n\t";
            // Opens the peripheral configuration array that the helper fills, using the node's
            // nConnectedToCount along with the chain and node indexes.
            datContent = datContent + "{\n\t";
            // The super-BCF form passes nBCFIndex as an extra argument, so the helper can build
            // index-qualified names in the same way as the address macro at the top.
            if (isSuperBCF) {
                AddSubNodePeriConfigArray(ref datContent, pSubNode.nConnectedToCount, nChainIndex, nSubNodeIdx, nBCFIndex);
            }
            else {
                AddSubNodePeriConfigArray(ref datContent, pSubNode.nConnectedToCount, nChainIndex, nSubNodeIdx);
            }

            // Add node stream settings
            AddNodeStreamSetting(pSubNode, isSuperBCF, ref datContent, nChainIndex, nBCFIndex, "SUBNODE", ref ExternDec, false, sdkEvents);

            // End of subnode_ncd
            datContent = datContent + "\n";
            // Stream settings have already been appended by the call above, which receives
            // ExternDec by ref and may extend it as well. This trailer closes the brace opened by
            // the "// Node n" header, for example "},// End of ADI_A2B_SUBNODE2_NCD...", followed
            // by a blank line before the caller's next node.
            datContent = datContent + "},// End of ADI_A2B_SUBNODE" + nSubNodeIdx.ToString() + "_NCD...\n\n";
        }
    }

    #endregion
}
