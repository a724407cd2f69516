/*
 * Copies one main node's register images and policy settings into an ADI_A2B_MAINNODE_NCD record.
 * In the same pass it writes a text form of each setting into a string dictionary keyed by setting
 * name. GetMainNodeNCD fills both outputs in a fixed order: identity, authentication, custom node
 * ID, I2S, control, pin usage for GPIO 3 to 6, drive strength, interrupt masks, then raw advanced
 * registers. Most values come from masked bit tests on nNode.oProperties register fields, and a
 * few come from nNode.Policy. Plain numbers are exported as a colon followed by the decimal value,
 * and flags as fixed words such as "true", "Rising" or "High". Fields and keys on branches not
 * taken keep whatever the caller passed, so both outputs should start from known contents.
 */
using DortaTor.A2bSdk.A2bNode;
using System;            
using System.Text;
using DortaTor.A2bSdk.RegModel;
using System.Collections.Generic;
namespace DortaTor.A2bSdk.ImportExport
{
public static partial class MainNode_Imex
{

  
    /// <summary>
    /// Function used to populate the mainnode nodemapping structure ADI_A2B_MAINNODE_NCD and the export parameters from the A2B node.
    /// </summary>
    /// <param name="gView">ADI_A2B_MAINNODE_NCD MainNode Structure used to populate A2B's MainNode registers</param>
    /// <param name="nNode">ADI_A2B_NODE MainNode's node in A2B sdk's Node Structure</param>
    /// <param name="ExportNodeParam">Export parameters filled with the MainNode settings</param>
    public static void GetMainNodeNCD(ref ADI_A2B_MAINNODE_NCD gView, ADI_A2B_NODE nNode,ref Dictionary<string, string> ExportNodeParam)
    {
        // The main node is always exported with serial number zero. The dictionary indexer adds a
        // missing key or overwrites an existing one, so calling this twice on one dictionary
        // replaces values rather than throwing on duplicates.
        ExportNodeParam["SrNum"] = "0";
        gView.nNodeID = nNode.nID;
        // Node_Name carries the numeric ID with the colon prefix, for example ":0" for ID 0. The
        // textual name goes under the separate NodeName key further down.
        ExportNodeParam["Node_Name"] = ":" + String.Format("{0}", nNode.nID);
        gView.nSrcNodeID = nNode.nA2BSrcNodeID;
        // The source node ID is copied unchanged into the record and exported with the same colon
        // prefix used for every plain number in this method.
        ExportNodeParam["Sourcenode_id"] = ":" + String.Format("{0}", nNode.nA2BSrcNodeID);
        // The policy part number is copied into the record as is. The
        // exported text is the enum member name, or the bare number if no member has that value.
        gView.ePartNum = (Api.ADI_A2B_PART_NUM_TYPE)nNode.Policy.ePartNum;
        // The enum text is what the dictionary holds, so renaming a member of
        // ADI_A2B_PART_NUM_TYPE changes the exported value.
        ExportNodeParam["Part_Number"] = gView.ePartNum.ToString();
        // A name already present in the passed record wins. The policy name is used only when the
        // record's name is null, and whichever name results is the one exported.
        if (gView.NodeName == null)
            gView.NodeName = nNode.Policy.NodeName;

        ExportNodeParam["NodeName"] = gView.NodeName.ToString();
        // The ID register fields are narrowed to a byte for the record, which in the default
        // unchecked context keeps the low eight bits. The dictionary receives the full register
        // value, so above 255 the two outputs differ. The same holds for product and capability
        // below.
        gView.sAuthSettings.nVendorID = (byte)nNode.oProperties.nIDRegister.nREG_A2B_VENDOR;

        ExportNodeParam["AuthenticationSettings_Vendor_Id"] = ":" + String.Format("{0}", nNode.oProperties.nIDRegister.nREG_A2B_VENDOR);
        
        // The version is ignored only on an exact, case-sensitive match with "Ignore". In that
        // case the record gets 255 and the export the word itself. Otherwise the low byte is kept:
        // a register value of 0x1A3 gives 0x1A3 & 255 = 0xA3 = 163, while the next line exports
        // the unmasked 419.
        if (nNode.Policy.sVersionNum == "Ignore")
        { gView.sAuthSettings.nVersionID = 255; ExportNodeParam["AuthenticationSettings_Version_Id"] = "Ignore"; }
        else
        { gView.sAuthSettings.nVersionID = (byte)(nNode.oProperties.nIDRegister.nREG_A2B_VERSION & 255);
            ExportNodeParam["AuthenticationSettings_Version_Id"] = ":" + String.Format("{0}", nNode.oProperties.nIDRegister.nREG_A2B_VERSION);
        }
        gView.sAuthSettings.nProductID = (byte)nNode.oProperties.nIDRegister.nREG_A2B_PRODUCT;
        ExportNodeParam["AuthenticationSettings_Product_Id"] = ":" + String.Format("{0}", nNode.oProperties.nIDRegister.nREG_A2B_PRODUCT);
        gView.sAuthSettings.nCapability = (byte)nNode.oProperties.nIDRegister.nREG_A2B_CAPABILITY;
        ExportNodeParam["AuthenticationSettings_Capability"] = ":" + String.Format("{0}", nNode.oProperties.nIDRegister.nREG_A2B_CAPABILITY);
        // bIgnoreAuth is copied straight from the policy.
        gView.sAuthSettings.bIgnoreAuth = nNode.Policy.bIgnoreNodeAuthentication;
        // The flag is negated before Convert.ToByte. Ignoring authentication passes 0 to
        // function_EnableDisable and not ignoring it passes 1, so the exported text follows the
        // inverse of the record field.
        ExportNodeParam["AuthenticationSettings_Ignore_Authentication"] = A2bExportManager.function_EnableDisable(Convert.ToByte(!gView.sAuthSettings.bIgnoreAuth)).ToString();


        // One ASCII encoder serves both branches below that turn custom node ID bytes into text.
        // Bytes outside the ASCII range decode as question marks.
        ASCIIEncoding ascii = new ASCIIEncoding();
        // With custom node ID authentication off, each custom field handled here is reset to a
        // fixed default. Each key gets either its disabled text or "Same as sdk default", so this
        // path leaves no caller values in those fields.
        if (!nNode.Policy.oCustomNodeID.bEnableNodeId)
        {
            // The enable flag is false on this branch, so Convert.ToByte yields 0.
            gView.sCustomNodeAuthSettings.bCustomNodeIdAuth = Convert.ToByte(nNode.Policy.oCustomNodeID.bEnableNodeId);
            ExportNodeParam["CustomNodeAuthSettings_Enable"] = A2bExportManager.function_EnableDisable(gView.sCustomNodeAuthSettings.bCustomNodeIdAuth);
            gView.sCustomNodeAuthSettings.bReadFrmMemory = (0);
            // The three source flags are all 0 here, and each is exported through
            // function_Enum_Enable from that zero.
            ExportNodeParam["CustomNodeAuthSettings_Read_From_Memory"] = A2bExportManager.function_Enum_Enable(gView.sCustomNodeAuthSettings.bReadFrmMemory);
            gView.sCustomNodeAuthSettings.nDeviceAddr = (0);
            ExportNodeParam["CustomNodeAuthSettings_Device_Address"] = "Same as sdk default";
            // The node ID array becomes a single zero byte rather than null, while its recorded
            // length is set to 0 two steps later.
            gView.sCustomNodeAuthSettings.nNodeId = new byte[1];
            ExportNodeParam["CustomNodeAuthSettings_Node_ID "] = "Same as sdk default";
            gView.sCustomNodeAuthSettings.nNodeIdLength = (0);
            ExportNodeParam["CustomNodeAuthSettings_Node_ID_Length"] = "Same as sdk default";
            gView.sCustomNodeAuthSettings.nReadMemAddrWidth = (0);
            ExportNodeParam["CustomNodeAuthSettings_Read_Mem_Addr_Width"] = "Same as sdk default";
            gView.sCustomNodeAuthSettings.nReadMemAddr = 0;
            ExportNodeParam["CustomNodeAuthSettings_Read_Mem_Addr"] = "Same as sdk default";
            gView.sCustomNodeAuthSettings.bReadGpioPins = (0);
            ExportNodeParam["CustomNodeAuthSettings_Read_Gpio_Pins"] = A2bExportManager.function_Enum_Enable(gView.sCustomNodeAuthSettings.bReadGpioPins);
            // All eight GPIO value keys, indices 0 to 7, are written as "Low". This gives the
            // dictionary the same eight keys the GPIO source branch writes.
            for (int i = 0; i < 8; i++)
            {
                ExportNodeParam["CustomNodeAuthSettings_Gpio_" + i.ToString() + "_Value"] = "Low";
            }
            gView.sCustomNodeAuthSettings.bReadFrmCommFw = (0);
            ExportNodeParam["CustomNodeAuthSettings_Read_From_CommFw"] = A2bExportManager.function_Enum_Enable(gView.sCustomNodeAuthSettings.bReadFrmCommFw);
            // The timeout is the only field given a nonzero default on this path: 100 in the
            // record and "100" in the export, without the colon prefix.
            gView.sCustomNodeAuthSettings.nMaxTimeOut = 100;
            ExportNodeParam["CustomNodeAuthSettings_Max_Time_Out"] = "100";
            // A retry count of 0 pairs with the "Same as sdk default" text, like the other zeroed
            // numeric fields above.
            gView.sCustomNodeAuthSettings.nRetryCnt = (0);
            ExportNodeParam["CustomNodeAuthSettings_Retry_Count"] = "Same as sdk default";
        }
        else
        {
            // With custom IDs enabled, the memory, GPIO and mailbox sources are tested
            // independently, so any combination, including none, can occur. Each taken branch
            // rewrites the enable flag, which is 1 here. If no source is set, neither the enable
            // flag nor its key is written, and the record keeps what the caller passed.
            if (nNode.Policy.oCustomNodeID.bReadFromMem)
            {
                gView.sCustomNodeAuthSettings.bCustomNodeIdAuth = Convert.ToByte(nNode.Policy.oCustomNodeID.bEnableNodeId);
                ExportNodeParam["CustomNodeAuthSettings_Enable"] = A2bExportManager.function_EnableDisable(gView.sCustomNodeAuthSettings.bCustomNodeIdAuth);
                gView.sCustomNodeAuthSettings.bReadFrmMemory = Convert.ToByte(nNode.Policy.oCustomNodeID.bReadFromMem);
                ExportNodeParam["CustomNodeAuthSettings_Read_From_Memory"] = A2bExportManager.function_Enum_Enable(gView.sCustomNodeAuthSettings.bReadFrmMemory);
                // Device address, memory address width and memory address are written only on the
                // memory path. With another source alone, they keep the caller's values and their
                // keys stay absent.
                gView.sCustomNodeAuthSettings.nDeviceAddr = nNode.Policy.oCustomNodeID.nMemDevAddr;
                ExportNodeParam["CustomNodeAuthSettings_Device_Address"] = ":" + String.Format("{0}",gView.sCustomNodeAuthSettings.nDeviceAddr);
                gView.sCustomNodeAuthSettings.nNodeId = nNode.Policy.oCustomNodeID.NodeId;
                // The whole array is decoded, not just its first nNodeIdLen bytes. The key ends
                // with a space, so readers of the dictionary must use that exact spelling.
                ExportNodeParam["CustomNodeAuthSettings_Node_ID "] = ascii.GetString(gView.sCustomNodeAuthSettings.nNodeId);
                gView.sCustomNodeAuthSettings.nNodeIdLength = nNode.Policy.oCustomNodeID.nNodeIdLen;
                ExportNodeParam["CustomNodeAuthSettings_Node_ID_Length"] = ":" + String.Format("{0}", gView.sCustomNodeAuthSettings.nNodeIdLength);
                gView.sCustomNodeAuthSettings.nReadMemAddrWidth = nNode.Policy.oCustomNodeID.nMemDevAddrWidth;
                ExportNodeParam["CustomNodeAuthSettings_Read_Mem_Addr_Width"] = ":" + String.Format("{0}", gView.sCustomNodeAuthSettings.nReadMemAddrWidth);
                gView.sCustomNodeAuthSettings.nReadMemAddr = nNode.Policy.oCustomNodeID.nMemAddr;
                ExportNodeParam["CustomNodeAuthSettings_Read_Mem_Addr"] = ":" + String.Format("{0}", gView.sCustomNodeAuthSettings.nReadMemAddr);
            }
            // The GPIO source exports one word for each of the eight pins from aGpioVal, indexed 0
            // to 7. That policy array must therefore hold at least eight entries or indexing
            // throws.
            if (nNode.Policy.oCustomNodeID.bReadFromGpio)
            {
                gView.sCustomNodeAuthSettings.bCustomNodeIdAuth = Convert.ToByte(nNode.Policy.oCustomNodeID.bEnableNodeId);
                ExportNodeParam["CustomNodeAuthSettings_Enable"] = A2bExportManager.function_EnableDisable(gView.sCustomNodeAuthSettings.bCustomNodeIdAuth);
                gView.sCustomNodeAuthSettings.bReadGpioPins = Convert.ToByte(nNode.Policy.oCustomNodeID.bReadFromGpio);
                ExportNodeParam["CustomNodeAuthSettings_Read_Gpio_Pins"] = A2bExportManager.function_Enum_Enable(gView.sCustomNodeAuthSettings.bReadGpioPins);
                for (int i = 0; i < 8; i++)
                {
                    ExportNodeParam["CustomNodeAuthSettings_Gpio_" + i.ToString() + "_Value"]=A2bExportManager.function_HighLow(nNode.Policy.oCustomNodeID.aGpioVal[i]);
                }
            }
            // The mailbox path sets the timeout and, like the memory path, the node ID and its
            // length. If both memory and mailbox are enabled, the second write stores the same
            // policy values again.
            if (nNode.Policy.oCustomNodeID.bReadFromMailbox)
            {
                gView.sCustomNodeAuthSettings.bCustomNodeIdAuth = Convert.ToByte(nNode.Policy.oCustomNodeID.bEnableNodeId);
                ExportNodeParam["CustomNodeAuthSettings_Enable"] = A2bExportManager.function_EnableDisable(gView.sCustomNodeAuthSettings.bCustomNodeIdAuth);
                gView.sCustomNodeAuthSettings.bReadFrmCommFw = Convert.ToByte(nNode.Policy.oCustomNodeID.bReadFromMailbox);
                ExportNodeParam["CustomNodeAuthSettings_Read_From_CommFw"] = A2bExportManager.function_Enum_Enable(gView.sCustomNodeAuthSettings.bReadFrmCommFw);
                gView.sCustomNodeAuthSettings.nMaxTimeOut = nNode.Policy.oCustomNodeID.nMaxTimeOut;
                // Unlike the disabled default, the timeout here carries the colon prefix; a policy
                // timeout of 250 exports as ":250".
                ExportNodeParam["CustomNodeAuthSettings_Max_Time_Out"] = ":" + String.Format("{0}", gView.sCustomNodeAuthSettings.nMaxTimeOut);
                gView.sCustomNodeAuthSettings.nNodeId = nNode.Policy.oCustomNodeID.NodeId;
                ExportNodeParam["CustomNodeAuthSettings_Node_ID "] = ascii.GetString(gView.sCustomNodeAuthSettings.nNodeId);
                gView.sCustomNodeAuthSettings.nNodeIdLength = nNode.Policy.oCustomNodeID.nNodeIdLen;
                ExportNodeParam["CustomNodeAuthSettings_Node_ID_Length"] = ":" + String.Format("{0}", gView.sCustomNodeAuthSettings.nNodeIdLength);

            }
                // The retry count is copied whenever custom IDs are enabled, whatever sources are
                // chosen, including none.
                gView.sCustomNodeAuthSettings.nRetryCnt = nNode.Policy.oCustomNodeID.nRetryCnt;
            ExportNodeParam["CustomNodeAuthSettings_Retry_Count"] = ":" + String.Format("{0}", gView.sCustomNodeAuthSettings.nRetryCnt);

        }




#region CONFIGURE I2S INFORMATION TO NCD

        // The TDM mode is I2SGCFG masked with A2B_BIT_MASK_7 and compared against seven TDMMODE
        // members. A masked value matching none of them is exported as "INVALID", but the record
        // still holds that raw masked value.
        gView.sI2SSettings.nTDMMode = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & CONSTANTS.A2B_BIT_MASK_7);

        if (gView.sI2SSettings.nTDMMode == (byte)TDMMODE._2CH)
            ExportNodeParam["I2SSettings_TDM_Mode"] = "2CH";
        else if (gView.sI2SSettings.nTDMMode == (byte)TDMMODE._4CH)
            ExportNodeParam["I2SSettings_TDM_Mode"] = "4CH";
        else if (gView.sI2SSettings.nTDMMode == (byte)TDMMODE._8CH)
            ExportNodeParam["I2SSettings_TDM_Mode"] = "8CH";
        else if (gView.sI2SSettings.nTDMMode == (byte)TDMMODE._12CH)
            ExportNodeParam["I2SSettings_TDM_Mode"] = "12CH";
        else if (gView.sI2SSettings.nTDMMode == (byte)TDMMODE._16CH)
            ExportNodeParam["I2SSettings_TDM_Mode"] = "16CH";
        else if (gView.sI2SSettings.nTDMMode == (byte)TDMMODE._20CH)
            ExportNodeParam["I2SSettings_TDM_Mode"] = "20CH";
        else if (gView.sI2SSettings.nTDMMode == (byte)TDMMODE._32CH)
            ExportNodeParam["I2SSettings_TDM_Mode"] = "32CH";
        else
            ExportNodeParam["I2SSettings_TDM_Mode"] = "INVALID";

        // Channel size is another masked part of the same register. Only the 24-bit member is
        // recognised, so every other masked value, not just the 16-bit one, is exported as
        // "16BIT".
        gView.sI2SSettings.nTDMChSize = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & CONSTANTS.A2B_BIT_MASK_16);

        if (gView.sI2SSettings.nTDMChSize == (byte)TDMCHANNELSIZE._24BIT)
            ExportNodeParam["I2SSettings_TDM_Channel_Size"] = "24BIT";
        else
            ExportNodeParam["I2SSettings_TDM_Channel_Size"] = "16BIT";


        // For sync mode, a set bit stores the masked register bits themselves rather than 1. A
        // nonzero nSyncMode is therefore not necessarily 1, unlike the flags that follow.
        if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & CONSTANTS.A2B_BIT_MASK_32) == 0x00)
        {
            gView.sI2SSettings.nSyncMode = 0;
            ExportNodeParam["I2SSettings_Syncmode"] = "Dup";
        }
        else
        {
            gView.sI2SSettings.nSyncMode = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & CONSTANTS.A2B_BIT_MASK_32);
            ExportNodeParam["I2SSettings_Syncmode"] = "SOF";
        }


        // The remaining I2S flags share one pattern. A clear masked bit stores 0 with the first
        // word, and a set bit stores 1 with the second. Sync polarity and early sync read I2SGCFG;
        // the clock edges and interleave flags read I2SCFG.
        if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & CONSTANTS.A2B_BIT_MASK_128) == 0x00)
        {
            gView.sI2SSettings.nSyncPolarity = 0;
            ExportNodeParam["I2SSettings_Syncpolarity"] = "Falling";
        }
        else
        {
            gView.sI2SSettings.nSyncPolarity = 1;
            ExportNodeParam["I2SSettings_Syncpolarity"] = "Rising";
        }

        if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & CONSTANTS.A2B_BIT_MASK_64) == 0x00)
        {
            gView.sI2SSettings.bEarlySync = 0;
            ExportNodeParam["I2SSettings_Earlysync"] = "false";
        }
        else
        {
            gView.sI2SSettings.bEarlySync = 1;
            ExportNodeParam["I2SSettings_Earlysync"] = "true";
        }

        // Transmit clock polarity is exported under the key ending in Fallingedge and receive
        // polarity under the key ending in Risingedge. Either key can hold either word.
        if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & CONSTANTS.A2B_BIT_MASK_8) == 0x00)
        {
            gView.sI2SSettings.nBclkTxPolarity = 0;
            ExportNodeParam["I2SSettings_Fallingedge"] = "Falling";
        }
        else
        {
            gView.sI2SSettings.nBclkTxPolarity = 1;
            ExportNodeParam["I2SSettings_Fallingedge"] = "Rising";
        }

        if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & CONSTANTS.A2B_BIT_MASK_128) == 0x00)
        {
            gView.sI2SSettings.nBclkRxPolarity = 0;
            ExportNodeParam["I2SSettings_Risingedge"] = "Falling";
        }
        else
        {
            gView.sI2SSettings.nBclkRxPolarity = 1;
            ExportNodeParam["I2SSettings_Risingedge"] = "Rising";
        }

        if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & CONSTANTS.A2B_BIT_MASK_4) == 0x00)
        {
            gView.sI2SSettings.bTXInterleave = 0;
            ExportNodeParam["I2SSettings_TXInterleave"] = "false";
        }
        else
        {
            gView.sI2SSettings.bTXInterleave = 1;
            ExportNodeParam["I2SSettings_TXInterleave"] = "true";
        }

        if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & CONSTANTS.A2B_BIT_MASK_64) == 0x00)
        {
            gView.sI2SSettings.bRXInterleave = 0;
            ExportNodeParam["I2SSettings_RXInterleave"] = "false";
        }
        else
        {
            gView.sI2SSettings.bRXInterleave = 1;
            ExportNodeParam["I2SSettings_RXInterleave"] = "true";
        }


        // Offsets keep only the bits under A2B_BIT_MASK_63 of their registers. The two tri-state
        // flags below read other masks of the transmit offset register, so that one register feeds
        // three outputs.
        gView.sI2SSettings.nTxOffset = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET & CONSTANTS.A2B_BIT_MASK_63);
        ExportNodeParam["I2SSettings_TXOffset"] = ":" + String.Format("{0}", gView.sI2SSettings.nTxOffset);

        gView.sI2SSettings.nRxOffset = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRXOFFSET & CONSTANTS.A2B_BIT_MASK_63);
        ExportNodeParam["I2SSettings_RXOffset"] = ":" + String.Format("{0}", gView.sI2SSettings.nRxOffset);

        if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET & CONSTANTS.A2B_BIT_MASK_128) == 0x00)
        {
            gView.sI2SSettings.bTriStateBeforeTx = 0;
            ExportNodeParam["I2SSettings_TriStateTx"] = "false";
        }
        else
        {
            gView.sI2SSettings.bTriStateBeforeTx = 1;
            ExportNodeParam["I2SSettings_TriStateTx"] = "true";
        }

        // The flag stored as bTriStateAfterTx is exported under the key I2SSettings_TriStateRx.
        if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET & CONSTANTS.A2B_BIT_MASK_64) == 0x00)
        {
            gView.sI2SSettings.bTriStateAfterTx = 0;
            ExportNodeParam["I2SSettings_TriStateRx"] = "false";
        }
        else
        {
            gView.sI2SSettings.bTriStateAfterTx = 1;
            ExportNodeParam["I2SSettings_TriStateRx"] = "true";
        }
#endregion

#region CONFIGURE CONFIG_CTRL INFORMATION TO NCD
        // Slot format and data control are exported from the narrowed record values. Response
        // cycles and the up and down slot counts are exported from the register itself, so those
        // three texts can differ from the record when the register exceeds a byte.
        gView.sConfigCtrlSettings.nSlotFmt = (byte)nNode.oProperties.nCTLRegister.nREG_A2B_SLOTFMT;
        ExportNodeParam["Config_Ctrl_Slot_Format"] = ":" + String.Format("{0}", gView.sConfigCtrlSettings.nSlotFmt);
            
        gView.sConfigCtrlSettings.nRespCycle = (byte)nNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS;
        ExportNodeParam["Config_Ctrl_Response_Cycle"] = ":" + String.Format("{0}", nNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS);

        // The PLL time base is a masked PLLCTL bit shifted right by two. A result of zero reports
        // "MCLK", and any other result reports "LRCLK".
        gView.sConfigCtrlSettings.nPLLTimeBase = (byte)((nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL & CONSTANTS.A2B_BIT_MASK_4) >> 2);

        if (gView.sConfigCtrlSettings.nPLLTimeBase == 0)
            ExportNodeParam["Config_Ctrl_PLLTimeBase"] = "MCLK";
        else
            ExportNodeParam["Config_Ctrl_PLLTimeBase"] = "LRCLK";

        // The BCLK rate maps 0 and 1 to their own texts. Every other masked value, not only 2,
        // falls through to "62.5 kHz".
        gView.sConfigCtrlSettings.nBCLKRate = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL & CONSTANTS.A2B_BIT_MASK_3);
        if (gView.sConfigCtrlSettings.nBCLKRate == 0)
            ExportNodeParam["Config_Ctrl_BCLKRate"] = "31.25 kHz";
        else if (gView.sConfigCtrlSettings.nBCLKRate == 1)
            ExportNodeParam["Config_Ctrl_BCLKRate"] = "15.625 kHz";
        else
            ExportNodeParam["Config_Ctrl_BCLKRate"] = "62.5 kHz";

        gView.sConfigCtrlSettings.nPassUpSlots = (byte)nNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS;
        ExportNodeParam["Config_Ctrl_Pass_Up_Slots"] = ":" + String.Format("{0}", nNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS);
            
        gView.sConfigCtrlSettings.nPassDwnSlots = (byte)nNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS;
        ExportNodeParam["Config_Ctrl_Pass_Dwn_Slots"] = ":" + String.Format("{0}", nNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS);

        // Early acknowledge tests a single I2CCFG bit for being set, the reverse of the zero tests
        // above, with the same 1/"true" and 0/"false" outcome.
        if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG & CONSTANTS.A2B_BIT_MASK_2) != 0x00)
        {
            gView.sConfigCtrlSettings.bI2CEarlyAck = 1;
            ExportNodeParam["Config_Ctrl_I2C_Early_Ack"] = "true";
        }
        else
        {
            gView.sConfigCtrlSettings.bI2CEarlyAck = 0;
            ExportNodeParam["Config_Ctrl_I2C_Early_Ack"] = "false";
        }
        gView.sConfigCtrlSettings.nDatctrl = (byte)nNode.oProperties.nCTLRegister.nREG_A2B_DATCTL;
        ExportNodeParam["Config_Ctrl_Datctrl"] = ":" + String.Format("{0}", gView.sConfigCtrlSettings.nDatctrl);

        #endregion

        #region CONFIGURE GPIO3 INFORMATION TO NCD
        // GPIO3 is resolved by priority. An I2SCFG bit claims the pin for I2S_TX1. Otherwise a set
        // GPIOOEN bit makes it an output with its level from GPIODAT. Otherwise a set GPIOIEN bit
        // makes it an input with interrupt enable and polarity from PINTEN and PINTINV. With none
        // of these, it is disabled. Output wins when both enable bits are set.
        if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & CONSTANTS.A2B_BIT_MASK_1) == 0x00)
        {
            if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & CONSTANTS.A2B_BIT_MASK_8) == 0x00)
            {
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & CONSTANTS.A2B_BIT_MASK_8) == 0x00)
                {
                    // The enum is converted to an unsigned number, printed and parsed back into a
                    // byte, which yields the member's numeric value. byte.Parse would throw
                    // OverflowException if that value exceeded 255; the I2S case casts directly
                    // instead.
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage = byte.Parse(Convert.ToUInt32(A2B_GPIO3PINUSE.DISABLE).ToString());
                    ExportNodeParam["GPIO_Settings_Pin_Usage_GPIO_3"] = "DISABLE";
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage = byte.Parse(Convert.ToUInt32(A2B_GPIO3PINUSE.INPUT).ToString());
                    ExportNodeParam["GPIO_Settings_Pin_Usage_GPIO_3"] = "INPUT";
                    // Interrupt enable and polarity are written only for an input pin. For a
                    // disabled, output or I2S pin, they keep the caller's values and their keys
                    // are not added.
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & CONSTANTS.A2B_BIT_MASK_8) == 0x00)
                    {
                        gView.sGPIOSettings.sPinIntConfig.bGPIO3Interrupt = 0;
                        ExportNodeParam["Pin_Interrupt_Config_GPIO_3_Interrupt"] = "false";
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinIntConfig.bGPIO3Interrupt = 1;
                        ExportNodeParam["Pin_Interrupt_Config_GPIO_3_Interrupt"] = "true";
                    }

                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & CONSTANTS.A2B_BIT_MASK_8) == 0x00)
                    {
                        gView.sGPIOSettings.sPinIntConfig.bGPIO3IntPolarity = 0;
                        ExportNodeParam["Pin_Interrupt_Config_GPIO_3_Int_Polarity"] = "Falling";
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinIntConfig.bGPIO3IntPolarity = 1;
                        ExportNodeParam["Pin_Interrupt_Config_GPIO_3_Int_Polarity"] = "Rising";
                    }
                }
            }
            else
            {
                gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage = byte.Parse(Convert.ToUInt32(A2B_GPIO3PINUSE.OUTPUT).ToString());
                ExportNodeParam["GPIO_Settings_Pin_Usage_GPIO_3"] = "OUTPUT";
                // The output level is likewise written only on the output path, so an input or
                // disabled pin leaves bGPIO3Val and its key untouched.
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & CONSTANTS.A2B_BIT_MASK_8) == 0x00)
                {
                    gView.sGPIOSettings.sOutPinVal.bGPIO3Val = 0;
                    ExportNodeParam["Out_Pin_Val_GPIO_3_High"] = "Low";
                }
                else
                {
                    gView.sGPIOSettings.sOutPinVal.bGPIO3Val = 1;
                    ExportNodeParam["Out_Pin_Val_GPIO_3_High"] = "High";
                }
            }
        }
        else
        {
            gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage = (byte)A2B_GPIO3PINUSE.I2S_TX1;
            ExportNodeParam["GPIO_Settings_Pin_Usage_GPIO_3"] = "I2S_TX1";
        }

        #endregion

        #region CONFIGURE GPIO4 INFORMATION TO NCD
        // GPIO4 uses the GPIO3 priority order with its own masks, and its I2S alternative is
        // I2S_TX0.
        if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & CONSTANTS.A2B_BIT_MASK_2) == 0x00)
        {
            if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & CONSTANTS.A2B_BIT_MASK_16) == 0x00)
            {
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & CONSTANTS.A2B_BIT_MASK_16) == 0x00)
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage = byte.Parse(Convert.ToUInt32(A2B_GPIO4PINUSE.DISABLE).ToString());
                    ExportNodeParam["GPIO_Settings_Pin_Usage_GPIO_4"] = "DISABLE";
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage = byte.Parse(Convert.ToUInt32(A2B_GPIO4PINUSE.INPUT).ToString());
                    ExportNodeParam["GPIO_Settings_Pin_Usage_GPIO_4"] = "INPUT";
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & CONSTANTS.A2B_BIT_MASK_16) == 0x00)
                    {
                        gView.sGPIOSettings.sPinIntConfig.bGPIO4Interrupt = 0;
                        ExportNodeParam["Pin_Interrupt_Config_GPIO_4_Interrupt"] = "false";
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinIntConfig.bGPIO4Interrupt = 1;
                        ExportNodeParam["Pin_Interrupt_Config_GPIO_4_Interrupt"] = "true";
                    }

                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & CONSTANTS.A2B_BIT_MASK_16) == 0x00)
                    {
                        gView.sGPIOSettings.sPinIntConfig.bGPIO4IntPolarity = 0;
                        ExportNodeParam["Pin_Interrupt_Config_GPIO_4_Int_Polarity"] = "Falling";
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinIntConfig.bGPIO4IntPolarity = 1;
                        ExportNodeParam["Pin_Interrupt_Config_GPIO_4_Int_Polarity"] = "Rising";
                    }
                }
            }
            else
            {
                gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage = byte.Parse(Convert.ToUInt32(A2B_GPIO4PINUSE.OUTPUT).ToString());
                ExportNodeParam["GPIO_Settings_Pin_Usage_GPIO_4"] = "OUTPUT";
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & CONSTANTS.A2B_BIT_MASK_16) == 0x00)
                {
                    gView.sGPIOSettings.sOutPinVal.bGPIO4Val = 0;
                    ExportNodeParam["Out_Pin_Val_GPIO_4_High"] = "Low";
                }
                else
                {
                    gView.sGPIOSettings.sOutPinVal.bGPIO4Val = 1;
                    ExportNodeParam["Out_Pin_Val_GPIO_4_High"] = "High";
                }
            }
        }
        else
        {
            gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage = byte.Parse(Convert.ToUInt32(A2B_GPIO4PINUSE.I2S_TX0).ToString());
            ExportNodeParam["GPIO_Settings_Pin_Usage_GPIO_4"] = "I2S_TX0";
        }

        #endregion

        #region CONFIGURE GPIO5 INFORMATION TO NCD

        // GPIO5 adds a higher-priority check. A PDMCTL bit assigns the pin to PDM_CLK before the
        // I2SCFG bit for I2S_RX1 and the output and input enables are looked at.
        if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & CONSTANTS.A2B_BIT_MASK_1) == 0x00)
        {
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & CONSTANTS.A2B_BIT_MASK_16) == 0x00)
            {
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & CONSTANTS.A2B_BIT_MASK_32) == 0x00)
                {
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & CONSTANTS.A2B_BIT_MASK_32) == 0x00)
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage = byte.Parse(Convert.ToUInt32(A2B_GPIO5PINUSE.DISABLE).ToString());
                        ExportNodeParam["GPIO_Settings_Pin_Usage_GPIO_5"] = "DISABLE";
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage = byte.Parse(Convert.ToUInt32(A2B_GPIO5PINUSE.INPUT).ToString());
                        ExportNodeParam["GPIO_Settings_Pin_Usage_GPIO_5"] = "INPUT";
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & CONSTANTS.A2B_BIT_MASK_32) == 0x00)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO5Interrupt = 0;
                            ExportNodeParam["Pin_Interrupt_Config_GPIO_5_Interrupt"] = "false";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO5Interrupt = 1;
                            ExportNodeParam["Pin_Interrupt_Config_GPIO_5_Interrupt"] = "true";
                        }

                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & CONSTANTS.A2B_BIT_MASK_32) == 0x00)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO5IntPolarity = 0;
                            ExportNodeParam["Pin_Interrupt_Config_GPIO_5_Int_Polarity"] = "Falling";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO5IntPolarity = 1;
                            ExportNodeParam["Pin_Interrupt_Config_GPIO_5_Int_Polarity"] = "Rising";
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage = byte.Parse(Convert.ToUInt32(A2B_GPIO5PINUSE.OUTPUT).ToString());
                    ExportNodeParam["GPIO_Settings_Pin_Usage_GPIO_5"] = "OUTPUT";
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & CONSTANTS.A2B_BIT_MASK_32) == 0x00)
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO5Val = 0;
                        ExportNodeParam["Out_Pin_Val_GPIO_5_High"] = "Low";
                    }
                    else
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO5Val = 1;
                        ExportNodeParam["Out_Pin_Val_GPIO_5_High"] = "High";
                    }
                }
            }
            else
            {
                gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage = (byte)A2B_GPIO5PINUSE.I2S_RX1;
                ExportNodeParam["GPIO_Settings_Pin_Usage_GPIO_5"] = "I2S_RX1";
            }
        }
        else
        {
            gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage = (byte)A2B_GPIO5PINUSE.PDM_CLK;
            ExportNodeParam["GPIO_Settings_Pin_Usage_GPIO_5"] = "PDM_CLK";
        }

        #endregion

        #region CONFIGURE GPIO6 INFORMATION TO NCD
        // GPIO6 follows the GPIO5 order with its own masks: PDM_DATA first, then I2S_RX0, then
        // output, input or disabled.
        if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & CONSTANTS.A2B_BIT_MASK_4) == 0x00)
        {
            if ((nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & CONSTANTS.A2B_BIT_MASK_32) == 0x00)
            {
                if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN & CONSTANTS.A2B_BIT_MASK_64) == 0x00)
                {
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN & CONSTANTS.A2B_BIT_MASK_64) == 0x00)
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage = byte.Parse(Convert.ToUInt32(A2B_GPIO6PINUSE.DISABLE).ToString());
                        ExportNodeParam["GPIO_Settings_Pin_Usage_GPIO_6"] = "DISABLE";
                    }
                    else
                    {
                        gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage = byte.Parse(Convert.ToUInt32(A2B_GPIO6PINUSE.INPUT).ToString());
                        ExportNodeParam["GPIO_Settings_Pin_Usage_GPIO_6"] = "INPUT";
                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN & CONSTANTS.A2B_BIT_MASK_64) == 0x00)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO6Interrupt = 0;
                            ExportNodeParam["Pin_Interrupt_Config_GPIO_6_Interrupt"] = "false";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO6Interrupt = 1;
                            ExportNodeParam["Pin_Interrupt_Config_GPIO_6_Interrupt"] = "true";
                        }

                        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV & CONSTANTS.A2B_BIT_MASK_64) == 0x00)
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO6IntPolarity = 0;
                            ExportNodeParam["Pin_Interrupt_Config_GPIO_6_Int_Polarity"] = "Falling";
                        }
                        else
                        {
                            gView.sGPIOSettings.sPinIntConfig.bGPIO6IntPolarity = 1;
                            ExportNodeParam["Pin_Interrupt_Config_GPIO_6_Int_Polarity"] = "Rising";
                        }
                    }
                }
                else
                {
                    gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage = byte.Parse(Convert.ToUInt32(A2B_GPIO6PINUSE.OUTPUT).ToString());
                    ExportNodeParam["GPIO_Settings_Pin_Usage_GPIO_6"] = "OUTPUT";
                    if ((nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT & CONSTANTS.A2B_BIT_MASK_64) == 0x00)
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO6Val = 0;
                        ExportNodeParam["Out_Pin_Val_GPIO_6_High"] = "Low";
                    }
                    else
                    {
                        gView.sGPIOSettings.sOutPinVal.bGPIO6Val = 1;
                        ExportNodeParam["Out_Pin_Val_GPIO_6_High"] = "High";
                    }
                }
            }
            else
            {
                gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage = byte.Parse(Convert.ToUInt32(A2B_GPIO6PINUSE.I2S_RX0).ToString());
                ExportNodeParam["GPIO_Settings_Pin_Usage_GPIO_6"] = "I2S_RX0";
            }
        }
        else
        {
            gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage = byte.Parse(Convert.ToUInt32(A2B_GPIO6PINUSE.PDM_DATA).ToString());
            ExportNodeParam["GPIO_Settings_Pin_Usage_GPIO_6"] = "PDM_DATA";
        }
        #endregion

        #region CONFIGURE BIT DRIVE STRENGTH INFORMATION TO NCD

        // A single PINCFG bit sets bHighDriveStrength. A set bit gives 1 and "High", and a clear
        // bit gives 0 and "Low".
        if ((nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG & CONSTANTS.A2B_BIT_MASK_1) == 0x00)
        {
            gView.sGPIOSettings.bHighDriveStrength = 0;
            ExportNodeParam["GPIO_Drive_Strength_Setting_Bidirectional"] = "Low";
        }
        else
        {
            gView.sGPIOSettings.bHighDriveStrength = 1;
            ExportNodeParam["GPIO_Drive_Strength_Setting_Bidirectional"] = "High";
        }

        #endregion

        #region CONFIGURE INTERRUPT SETTINGS INFORMATION TO NCD

        // Each interrupt flag is one masked bit of INTMSK0, INTMSK1 or INTMSK2, stored as 1 with
        // "true" when set and 0 with "false" when clear. Unlike the pin settings, every flag here
        // is written on each call.
        if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & CONSTANTS.A2B_BIT_MASK_1) != 0x00)
        {
            gView.sInterruptSettings.bReportHDCNTErr = 1;
            ExportNodeParam["Interrupt_Settings_Report_HDCNT_Err"] = "true";
        }
        else
        {
            gView.sInterruptSettings.bReportHDCNTErr = 0;
            ExportNodeParam["Interrupt_Settings_Report_HDCNT_Err"] = "false";
        }
        if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & CONSTANTS.A2B_BIT_MASK_2) != 0x00)
        {
            gView.sInterruptSettings.bReportDDErr = 1;
            ExportNodeParam["Interrupt_Settings_Report_DD_Err"] = "true";
        }
        else
        {
            gView.sInterruptSettings.bReportDDErr = 0;
            ExportNodeParam["Interrupt_Settings_Report_DD_Err"] = "false";
        }
        if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & CONSTANTS.A2B_BIT_MASK_4) != 0x00)
        {
            gView.sInterruptSettings.bReportCRCErr = 1;
            ExportNodeParam["Interrupt_Settings_Report_CRC_Err"] = "true";
        }
        else
        {
            gView.sInterruptSettings.bReportCRCErr = 0;
            ExportNodeParam["Interrupt_Settings_Report_CRC_Err"] = "false";
        }
        if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & CONSTANTS.A2B_BIT_MASK_8) != 0x00)
        {
            gView.sInterruptSettings.bReportDataParityErr = 1;
            ExportNodeParam["Interrupt_Settings_Report_Data_Parity_Err"] = "true";
        }
        else
        {
            gView.sInterruptSettings.bReportDataParityErr = 0;
            ExportNodeParam["Interrupt_Settings_Report_Data_Parity_Err"] = "false";
        }
        if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & CONSTANTS.A2B_BIT_MASK_16) != 0x00)
        {
            gView.sInterruptSettings.bReportPwrErr = 1;
            ExportNodeParam["Interrupt_Settings_Report_Pwr_Err"] = "true";
        }
        else
        {
            gView.sInterruptSettings.bReportPwrErr = 0;
            ExportNodeParam["Interrupt_Settings_Report_Pwr_Err"] = "false";
        }
        if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & CONSTANTS.A2B_BIT_MASK_32) != 0x00)
        {
            gView.sInterruptSettings.bReportErrCntOverFlow = 1;
            ExportNodeParam["Interrupt_Settings_Report_Err_Cnt_Overflow"] = "true";
        }
        else
        {
            gView.sInterruptSettings.bReportErrCntOverFlow = 0;
            ExportNodeParam["Interrupt_Settings_Report_Err_Cnt_Overflow"] = "false";
        }
        if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 & CONSTANTS.A2B_BIT_MASK_64) != 0x00)
        {
            gView.sInterruptSettings.bReportSRFMissErr = 1;
            ExportNodeParam["Interrupt_Settings_Report_SRF_Miss_Err"] = "true";
        }
        else
        {
            gView.sInterruptSettings.bReportSRFMissErr = 0;
            ExportNodeParam["Interrupt_Settings_Report_SRF_Miss_Err"] = "false";
        }
        // INTMSK1 supplies the four GPIO interrupt reports, using the same masks that select GPIO3
        // to GPIO6 in the pin registers above.
        if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & CONSTANTS.A2B_BIT_MASK_8) != 0x00)
        {
            gView.sInterruptSettings.bReportGPIO3 = 1;
            ExportNodeParam["Interrupt_Settings_Report_GPIO_3"] = "true";
        }
        else
        {
            gView.sInterruptSettings.bReportGPIO3 = 0;
            ExportNodeParam["Interrupt_Settings_Report_GPIO_3"] = "false";
        }
        if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & CONSTANTS.A2B_BIT_MASK_16) != 0x00)
        {
            gView.sInterruptSettings.bReportGPIO4 = 1;
            ExportNodeParam["Interrupt_Settings_Report_GPIO_4"] = "true";
        }
        else
        {
            gView.sInterruptSettings.bReportGPIO4 = 0;
            ExportNodeParam["Interrupt_Settings_Report_GPIO_4"] = "false";
        }
        if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & CONSTANTS.A2B_BIT_MASK_32) != 0x00)
        {
            gView.sInterruptSettings.bReportGPIO5 = 1;
            ExportNodeParam["Interrupt_Settings_Report_GPIO_5"] = "true";
        }
        else
        {
            gView.sInterruptSettings.bReportGPIO5 = 0;
            ExportNodeParam["Interrupt_Settings_Report_GPIO_5"] = "false";
        }
        if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 & CONSTANTS.A2B_BIT_MASK_64) != 0x00)
        {
            gView.sInterruptSettings.bReportGPIO6 = 1;
            ExportNodeParam["Interrupt_Settings_Report_GPIO_6"] = "true";
        }
        else
        {
            gView.sInterruptSettings.bReportGPIO6 = 0;
            ExportNodeParam["Interrupt_Settings_Report_GPIO_6"] = "false";
        }
        // In INTMSK2, the I2C error flag is read with A2B_BIT_MASK_2 and discovery complete with
        // A2B_BIT_MASK_1, so the flags are not tested in mask order.
        if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 & CONSTANTS.A2B_BIT_MASK_2) != 0x00)
        {
            gView.sInterruptSettings.bReportI2CErr = 1;
            ExportNodeParam["Interrupt_Settings_Report_I2CErr"] = "true";
        }
        else
        {
            gView.sInterruptSettings.bReportI2CErr = 0;
            ExportNodeParam["Interrupt_Settings_Report_I2CErr"] = "false";
        }
        if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 & CONSTANTS.A2B_BIT_MASK_1) != 0x00)
        {
            gView.sInterruptSettings.bDiscComplete = 1;
            ExportNodeParam["Interrupt_Settings_Disc_Complete"] = "true";
        }
        else
        {
            gView.sInterruptSettings.bDiscComplete = 0;
            ExportNodeParam["Interrupt_Settings_Disc_Complete"] = "false";
        }
        if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 & CONSTANTS.A2B_BIT_MASK_4) != 0x00)
        {
            gView.sInterruptSettings.bIntFrameCRCErr = 1;
            ExportNodeParam["Interrupt_Settings_Int_Frame_CRC_Err"] = "true";
        }
        else
        {
            gView.sInterruptSettings.bIntFrameCRCErr = 0;
            ExportNodeParam["Interrupt_Settings_Int_Frame_CRC_Err"] = "false";
        }
        if ((nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 & CONSTANTS.A2B_BIT_MASK_8) != 0x00)
        {
            gView.sInterruptSettings.bSubNodeIntReq = 1;
            ExportNodeParam["Interrupt_Settings_Sub_Node_Int_Req"] = "true";
        }
        else
        {
            gView.sInterruptSettings.bSubNodeIntReq = 0;
            ExportNodeParam["Interrupt_Settings_Sub_Node_Int_Req"] = "false";
        }
        #endregion
        #region CONFIGURE ADVANCED REGISTER SETTINGS INFORMATION TO NCD

        // Advanced registers are stored after masking with A2B_BIT_MASK_255. The exports mask with
        // the literal 0xFF instead, and SWCTL alone is exported from the record value.
        gView.sRegSettings.nSWCTL = (byte)(nNode.oProperties.nCTLRegister.nREG_A2B_SWCTL & CONSTANTS.A2B_BIT_MASK_255);
        ExportNodeParam["Advanced_Settings_Advanced_Registers_SWCTL"] = ":" + String.Format("{0}", gView.sRegSettings.nSWCTL);

        gView.sRegSettings.nPDMCTL = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & CONSTANTS.A2B_BIT_MASK_255);
        ExportNodeParam["Advanced_Settings_Advanced_Registers_PDMCTL"] = ":" + String.Format("{0}", nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL & (0xFF));

        gView.sRegSettings.nTESTMODE = (byte)(nNode.oProperties.nPRBSRegister.nREG_A2B_TESTMODE & CONSTANTS.A2B_BIT_MASK_255);
        ExportNodeParam["Advanced_Settings_Advanced_Registers_TESTMODE"] = ":" + String.Format("{0}", nNode.oProperties.nPRBSRegister.nREG_A2B_TESTMODE & (0xFF));

        // BECCTL, GENERR and RAISE come from the interrupt register group, TESTMODE from the PRBS
        // group, and PDMCTL, ERRMGMT and I2STEST from the I2C/I2S group.
        gView.sRegSettings.nBECCTL = (byte)(nNode.oProperties.nINTRegister.nREG_A2B_BECCTL & CONSTANTS.A2B_BIT_MASK_255);
        ExportNodeParam["Advanced_Settings_Advanced_Registers_BECCTL"] = ":" + String.Format("{0}", nNode.oProperties.nINTRegister.nREG_A2B_BECCTL & (0xFF));

        gView.sRegSettings.nERRMGMT = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_ERRMGMT & CONSTANTS.A2B_BIT_MASK_255);
        ExportNodeParam["Advanced_Settings_Advanced_Registers_ERRMGMT"] = ":" + String.Format("{0}", nNode.oProperties.nI2CI2SRegister.nREG_A2B_ERRMGMT & (0xFF));

        gView.sRegSettings.nI2STEST = (byte)(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STEST & CONSTANTS.A2B_BIT_MASK_255);
        ExportNodeParam["Advanced_Settings_Advanced_Registers_I2STEST"] = ":" + String.Format("{0}", nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STEST & (0xFF));

        gView.sRegSettings.nGENERR = (byte)(nNode.oProperties.nINTRegister.nREG_A2B_GENERR & CONSTANTS.A2B_BIT_MASK_255);
        ExportNodeParam["Advanced_Settings_Advanced_Registers_GENERR"] = ":" + String.Format("{0}", nNode.oProperties.nINTRegister.nREG_A2B_GENERR & (0xFF));

        // Nothing is returned, so the caller sees results only through the ref record and the
        // dictionary. An exception at any earlier step leaves both partly filled up to that point.
        gView.sRegSettings.nRAISE = (byte)(nNode.oProperties.nINTRegister.nREG_A2B_RAISE & CONSTANTS.A2B_BIT_MASK_255);
        ExportNodeParam["Advanced_Settings_Advanced_Registers_RAISE"] = ":" + String.Format("{0}", nNode.oProperties.nINTRegister.nREG_A2B_RAISE & (0xFF));
        #endregion

    }
}
}
