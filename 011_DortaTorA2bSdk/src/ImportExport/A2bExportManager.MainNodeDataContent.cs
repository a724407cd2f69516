/*
 * Builds C source text for one main (root) node and appends it to datContent, while the matching
 * extern declarations go into ExternDec. A helper chosen by part number or node family first fills
 * an ADI_A2B_MAINNODE_NCD structure and a dictionary of interrupt-source names. The method then
 * writes field initialisers section by section: identity, authentication, custom discovery,
 * I2S/TDM, PDM, control, pin mux, interrupts, GPIO-over-distance, clock outputs and raw registers.
 * Repeated part-number and family tests decide which sections appear. After the structure closes,
 * it appends extra family settings, node stream settings and a network definition.
 */
using System;
using System.Collections.Generic;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.Utility;

namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// Export manager class
    /// </summary>
    public partial class A2bExportManager : IExportImportServices
    {
        /// <summary>
        /// Function to get main node submission
        /// </summary>
        /// <param name="pNode">Node pNode</param>
        /// <param name="datContent">Content data</param>
        /// <param name="ExternDec">ExternDec string</param>
        /// <param name="nChainIndex">Chain Index</param>
        /// <param name="isBcfFlg">is Bcf flag</param>
        /// <param name="IsSuperBCF">is super bcf flag</param>
        /// <param name="nBCFIndex">Bcf Index</param>
        /// <param name="sdkEvents">event interface</param>
        /// <param name="a2bInterface">a2b interface</param>
        public static void GetMainNodeDataContent(ADI_A2B_NODE pNode, ref string datContent, ref string ExternDec, 
            int nChainIndex, bool isBcfFlg, bool IsSuperBCF, int nBCFIndex, A2bSdkEvents sdkEvents, string a2bInterface)
        {
            // Only a main-node input produces output. For any other node type, datContent and
            // ExternDec come back unchanged.
            if (pNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE)
            {
                // One of the helpers below fills stNCDInfo, and most later fields read from it.
                // The authentication-ignore flag and every custom node ID setting are read from
                // pNode.Policy instead.
                var stNCDInfo = new ADI_A2B_MAINNODE_NCD();
                // Maps pin keys such as "GPIO3" to the C identifier written when that pin's usage
                // code is 2. Each later lookup reads this dictionary directly, so a key that is
                // absent when its branch runs throws KeyNotFoundException.
                Dictionary<string,string> dInterruptSourceToString = new Dictionary<string, string>();

                // The setup struct name carries the chain index, so nChainIndex 2 gives
                // stc_A2B_Node_2_setup. The verbatim string's tabs and line breaks pass into the
                // output unchanged.
                datContent = datContent + "\r\n\r\nA2B_NODE_INFO " + "stc_A2B_Node_" + nChainIndex + 
                                 @"_setup = {
								.eType		    = A2B_NODETYPE_MASTER,
								.network_ready_cb = network_discovered,
								.error_cb		= NULL,
								.Interface		= &i2c_device			
							};";

                // This part-number test picks the helper family. The same four part numbers come
                // back in later tests that decide whether the GPIO 1, 2 and 7 fields, the IRQ
                // options and the GPIOD block are written.
                if (pNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425
                    || pNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428
                    || pNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429
                    || pNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328)
                {
                    // CreateDictionary runs first because GetMainNodeNCD receives the same
                    // dictionary by reference and works on the entries it creates.
                    MainNode_242x_Imex.CreateDictionary(ref dInterruptSourceToString);
                    MainNode_242x_Imex.GetMainNodeNCD(ref stNCDInfo, pNode, ref dInterruptSourceToString);
                    // Copies each NODE_GPIOn_USAGE entry to a plain "GPIOn" key for n from 0 to 7.
                    // The pin-mux code below looks pins up by that shorter key. This path writes
                    // GPIO 1, 2 and 7, which need those keys.
                    for (int n = 0; n < 8; n++) dInterruptSourceToString["GPIO" + n] = dInterruptSourceToString["NODE_GPIO" + n + "_USAGE"];

                }
                else if (pNode.IsDemeter() || pNode.IsPlutus())
                {
                    // This family helper also receives pNode, and GetMainNodeNCD gets the
                    // a2bInterface string. No key copying follows here, so any "GPIOn" key a later
                    // lookup needs must already be in the dictionary this helper builds.
                    MainNode_243x_Imex.CreateDictionary(ref dInterruptSourceToString, pNode);
                    MainNode_243x_Imex.GetMainNodeNCD(ref stNCDInfo, pNode, ref dInterruptSourceToString, a2bInterface);
                }
                else
                {
                    // Fallback path for parts that are outside the listed four and that answer
                    // false to both IsDemeter and IsPlutus.
                    MainNode_Imex.CreateDictionary(ref dInterruptSourceToString);
                    MainNode_Imex.GetMainNodeNCD(ref stNCDInfo, pNode, ref dInterruptSourceToString);
                    // Aliases only GPIO3 to GPIO6, the four pins whose usage fields are written
                    // for every part. Indexing a source key that GetMainNodeNCD did not add would
                    // throw.
                    for (int n = 3; n < 7; n++) dInterruptSourceToString["GPIO" + n] = dInterruptSourceToString["GPIO_Settings_Pin_Usage_GPIO_" + n];
                }
    

                // Opens the node definition array. Everything appended from here up to the "};"
                // after the register block forms its initialiser.
                datContent = datContent + "\r\n\r\nA2B_NODEDEF footprint_A2B_NODE [] = {";

                // The BCF flag decides the element name and its extern. Only the non-BCF path also
                // writes the node-address designator.
                if(isBcfFlg)
                {
                    datContent = datContent + "{\r\n\r\n";

                    // Super BCF puts the BCF index into the name. For example, nBCFIndex 1 and
                    // nChainIndex 0 give footprint_A2B_NODE_1[0].
                    if(IsSuperBCF)
                    {
                        datContent = datContent + "A2B_NODEDEF footprint_A2B_NODE_" + nBCFIndex + "[" + nChainIndex + "],\r\n\r\n";

                        // Every name written into datContent gets a matching extern declaration,
                        // ending in ";", in ExternDec. When a name format changes, both lines must
                        // change together.
                        ExternDec =  ExternDec + "A2B_NODEDEF footprint_A2B_NODE_" + nBCFIndex + "[" + nChainIndex + "];\r\n";
                    }
                    else
                    {
                        // The plain BCF form leaves out the BCF index. The chain index alone
                        // separates entries: nChainIndex 3 gives footprint_A2B_NODE[3].
                        datContent = datContent + "A2B_NODEDEF footprint_A2B_NODE[" + nChainIndex + "],\r\n\r\n";
                        ExternDec =  ExternDec + "A2B_NODEDEF footprint_A2B_NODE[" + nChainIndex + "];\r\n";   
                    }   
				}
                else
                {
                    // In a verbatim @ string the sequence \r\n stays as four literal characters.
                    // The emitted text therefore holds backslash-r-n here, unlike regular strings
                    // such as the one opening this method, where it becomes a line break.
                    datContent = datContent  + @"{
		// MAIN_NODE
			.nNodeAddr				= A2B_MAINNODE,\r\n\r\n";

                    // The MAIN suffix keeps the non-BCF element name apart from the BCF forms
                    // above. It is again declared in ExternDec with the same index.
                    datContent = datContent + "A2B_NODEDEF footprint_A2B_NODE_MAIN[" + nChainIndex + "],\r\n\r\n";
                    ExternDec =  ExternDec + "A2B_NODEDEF footprint_A2B_NODE_MAIN[" + nChainIndex + "];\r\n";    
                }           

                // Node and source node IDs use "{0:x2}", which sets a minimum of two lowercase hex
                // digits, not a maximum. So 5 prints as 0x05 and 0x1A3 as 0x1a3. ePartNum is
                // concatenated through its string form, and the local-power flag is cast to byte
                // for function_EnableDisable.
                datContent = datContent + @"        
		// NODEADDR
			.uChipId.nNodeID		= 0x" + String.Format("{0:x2}", stNCDInfo.nNodeID) +
                             @",		

        // SOURCE_NODE
			.uChipId.nSrcNodeID	= 0x" + String.Format("{0:x2}", stNCDInfo.nSrcNodeID) + @",	// Source node ID

        // PARTNO
			.uChipId.ePartNum		= " + stNCDInfo.ePartNum + @", // Part Number

        // Local Power Mode
        // 0 = POWERED FROM SOMEWHERE ELSE
        // 1 = POWERED LOCALLY
			.bLocalPowered			= " + function_EnableDisable((byte)stNCDInfo.bLocalPowered) + @", // Enable local power\r\n\r\n";


                // The version ID goes through ConvertVersionToHex with pNode before formatting.
                // The vendor and product IDs, marked 16-bit in the output comments, still use a
                // two-digit minimum, so larger values simply print more digits.
                datContent = datContent + @"		// HIGH PWR SWITCH CFG BITFIELD
			.nHighPwrSwitchCfg		= 0x" + String.Format("{0:x2}", stNCDInfo.nHighPwrSwitchCfg) + @", // See nHighPwrSwitchCfg bitfield to enable/disable each switch

			// AUTHENTICATION SETTINGS
			.sAuthSettings.nVendorID		= 0x" + String.Format("{0:x2}", stNCDInfo.sAuthSettings.nVendorID) + @",			// 16-bit VENDORID
			.sAuthSettings.nVersionID		= 0x" + String.Format("{0:x2}", ConvertVersionToHex(pNode, stNCDInfo.sAuthSettings.nVersionID)) + @",				// 8-bit VERSIONID\r\n\r\n";


                // The Policy flag is negated before conversion. bIgnoreNodeAuthentication true
                // therefore becomes function_EnableDisable(0), and false becomes
                // function_EnableDisable(1).
                datContent = datContent + @"			.sAuthSettings.nProductID		= 0x" + String.Format("{0:x2}", stNCDInfo.sAuthSettings.nProductID) + @",			// 16-bit PRODUCTID
			.sAuthSettings.nCapability		= 0x" + String.Format("{0:x2}", stNCDInfo.sAuthSettings.nCapability) + @",			// 8-bit CAPABILITY
			.sAuthSettings.bIgnoreNodeAuthentication = " + function_EnableDisable(System.Convert.ToByte(!pNode.Policy.bIgnoreNodeAuthentication)) + @",				// 0: RALDAREN AUTHENTICATION, 1: NO AUTHENTICATION\r\n\r\n";


                // The enable value is written for every main node. All the discovery sub-fields
                // that depend on it appear only inside the block below.
                datContent = datContent + @"		// CUSTOM NODE DISCOVERY SETTINGS
			.sCustomNodeDisc.bEnableNodeId = " + function_EnableDisable(Convert.ToByte(pNode.Policy.oCustomNodeID.bEnableNodeId)) + @",			// 0: NO CUSTOM NODE ID, 1: CUSTOM NODE ID ENABLED\r\n\r\n";


                // Every custom discovery field lives in this block: memory command, GPIO command,
                // mailbox command, the 50-entry ID array, its length, memory settings and retry
                // count.
                if (pNode.Policy.oCustomNodeID.bEnableNodeId)
                {
                    // Each command-enable line ends with a comma and no line break. The branch
                    // that follows adds either the extra field for that command or a separator.
                    datContent = datContent + @"		// DISCOVERY MEM CMD
			.sCustomNodeDisc.sDiscMEMCmd.bCmdEnable	= " + function_EnableDisable(Convert.ToByte(pNode.Policy.oCustomNodeID.bReadFromMem)) + @",";

					if (pNode.Policy.oCustomNodeID.bReadFromMem)
					{
						// The device address is written only when the memory command is enabled.
						// For example, nMemDevAddr 0x50 gives "nDevAddr = 0x50,".
						datContent = datContent + @"
			.sCustomNodeDisc.sDiscMEMCmd.nDevAddr	= 0x" + String.Format("{0:x2}",
							pNode.Policy.oCustomNodeID.nMemDevAddr) + @",\r\n\r\n";
					}
					else
					{
						// This keeps the output layout in step with the branch above when no
						// address field follows. Because the string is verbatim, it appends
						// backslash characters, not a line break.
						datContent = datContent + @"\r\n\r\n";
					}

					datContent = datContent + @"		// DISCOVERY GPIO CMD
			.sCustomNodeDisc.sDiscGPIOCmd.bCmdEnable = " + function_EnableDisable(Convert.ToByte(pNode.Policy.oCustomNodeID.bReadFromGpio))
						+ @",";

					// The GPIO value array is written only when the GPIO command is enabled.
					// Otherwise just a separator follows the enable flag.
					if (pNode.Policy.oCustomNodeID.bReadFromGpio)
					{
						datContent = datContent + @"
			.sCustomNodeDisc.sDiscGPIOCmd.aGpioVal[0..7] = {";

						// Writes eight function_HighLow values separated by ", ", with no comma
						// after index 7. aGpioVal must hold at least eight entries or indexing
						// throws.
						for (int i = 0; i < 8; i++)
						{
							if (i == 7)
							{
								datContent = datContent + function_HighLow(pNode.Policy.oCustomNodeID.aGpioVal[i]);
							}
							else
							{
								datContent = datContent + function_HighLow(pNode.Policy.oCustomNodeID.aGpioVal[i]) + ", ";
							}
						}

						datContent = datContent + "}; \r\n\r\n";
					}
					else
					{
						datContent = datContent + @"\r\n\r\n";
					}

					// The mailbox command follows the same pattern: an enable flag, then either
					// the timeout field or a C comment noting the mailbox is unused.
					datContent = datContent + @"		// MAILBOX CMD
			.sCustomNodeDisc.sDiscMailboxOp.bCmdEnable = " +
						function_EnableDisable(Convert.ToByte(pNode.Policy.oCustomNodeID.bReadFromMailbox)) + @",";

					if (pNode.Policy.oCustomNodeID.bReadFromMailbox)
					{
						// The timeout is written in hex, so nMaxTimeOut 100 becomes 0x64. Unlike
						// the other optional fields, no line-break text follows it.
						datContent = datContent + @"
			.sCustomNodeDisc.sDiscMailboxOp.nMaxTimeOutMs = 0x" + String.Format("{0:x2}",
							pNode.Policy.oCustomNodeID.nMaxTimeOut) + @",";
					}
					else
					{
						// When the mailbox is off, a note is emitted as a C comment inside the
						// initialiser, followed by literal backslash text.
						datContent = datContent + @"
			// Mailbox not used as the source of the custom node ID.\r\n\r\n";
					}

					// The ID array always gets exactly 50 values whenever nNodeIdLen is 50 or
					// less. The branches below either print all 50 bytes or pad the shorter ID
					// with zeros.
					datContent = datContent + @"		// CUSTOM NODE ID USED TO DISCOVER THIS A2B NETWORK FROM A MAIN NODE'S PERSPECTIVE (MAX 50 CHARACTERS)
			.sCustomNodeDisc.anCustomNodeId[0..49] = {";

					// When the length is exactly 50, each NodeId byte prints as 0x-prefixed hex,
					// and only the last one has no trailing comma.
					if (pNode.Policy.oCustomNodeID.nNodeIdLen == 50)
					{
						for (int s = 0; s < pNode.Policy.oCustomNodeID.nNodeIdLen; s++)
						{
							if (s == pNode.Policy.oCustomNodeID.nNodeIdLen - 1)
							{
								datContent = datContent + "0x" + String.Format("{0:x2}",
										   pNode.Policy.oCustomNodeID.NodeId[s]);
							}
							else
							{
								datContent = datContent + "0x" + String.Format("{0:x2}",
										   pNode.Policy.oCustomNodeID.NodeId[s]) + ", ";
							}
						}

					}
					else
					{

						// For shorter IDs, each real byte is followed by ", ". NodeId must hold at
						// least nNodeIdLen bytes. With nNodeIdLen above 50, every byte is written
						// this way and the padding loop below does not run.
						for (int s = 0; s < pNode.Policy.oCustomNodeID.nNodeIdLen; s++)
						{
							datContent = datContent + "0x" + String.Format("{0:x2}",
										pNode.Policy.oCustomNodeID.NodeId[s]) + ", ";
						}

						// Pads from nNodeIdLen up to index 49 with 0x00, leaving index 49 without
						// a comma. For example, length 3 gives three ID bytes plus 47 zeros, 50 in
						// all. Length 0 gives 50 zeros.
						for (int s = pNode.Policy.oCustomNodeID.nNodeIdLen; s < 50; s++)
						{
							if (s == 49)
							{
								datContent = datContent + "0x00";
							}
							else
							{
								datContent = datContent + "0x00" + ", ";
							}
						}
					}

					// Closes the ID array. The real length is written next, so a reader on the C
					// side can tell the ID bytes from the zero padding.
					datContent = datContent + "};\r\n\r\n";

					// The length is written in hex, so an ID of 12 characters appears as 0x0c.
					datContent = datContent + @"		// CUSTOM NODE ID LENGTH (MAX 50 CHARACTERS)
	        .sCustomNodeDisc.nCustomNodeIdLen		= 0x" + String.Format("{0:x2}", pNode.Policy.oCustomNodeID.nNodeIdLen) + @",
\r\n\r\n";

					// Address width and node ID address are written only when the memory command
					// is enabled, both under the same heading comment.
					if (pNode.Policy.oCustomNodeID.bReadFromMem)
					{
						datContent = datContent + @"		// RALDAREN MEM CUSTOM DISCOVERY MEMORY SETTINGS
			.sCustomNodeDisc.sRaldarenMemSettings.nDevAddrWidth		= 0x" + String.Format("{0:x2}", pNode.Policy.oCustomNodeID.nMemDevAddrWidth) +
			@",\r\n\r\n";

						datContent = datContent + @"		// RALDAREN MEM CUSTOM DISCOVERY MEMORY SETTINGS
			.sCustomNodeDisc.sRaldarenMemSettings.nNodeIdAddr		= 0x" + String.Format("{0:x2}", pNode.Policy.oCustomNodeID.nMemAddr) +
			@",\r\n\r\n";
					}

					// The retry count closes the custom discovery block for every enabled
					// configuration, whichever commands are on.
					datContent = datContent + @"		// CUSTOM DISCOVERY RETRY COUNT
			.sCustomNodeDisc.nRetryCnt = 0x" + String.Format("{0:x2}", pNode.Policy.oCustomNodeID.nRetryCnt) + @",\r\n\r\n";


				}

                // The I2S section is written for every main node, whatever its part number. The
                // value after each designator is filled in by the branches that follow.
                datContent = datContent + @"
		// I2S_TDM_CFG
			.sI2SSettings.nTDMMode		= ";

				// TDM mode codes 0 to 5 map to TDM2, 4, 8, 16, 32 and 64. Code 6 maps to TDM12 and
				// code 7 to TDM24. Any other code writes nothing, leaving the field empty before
				// the comma.
				switch (stNCDInfo.sI2SSettings.nTDMMode)
				{
					case 0:
						datContent = datContent + "A2B_I2S_TDM2";
						break;
					case 1:
						datContent = datContent + "A2B_I2S_TDM4";
						break;
					case 2:
						datContent = datContent + "A2B_I2S_TDM8";
						break;
					case 3:
						datContent = datContent + "A2B_I2S_TDM16";
						break;
					case 4:
						datContent = datContent + "A2B_I2S_TDM32";
						break;
					case 5:
						datContent = datContent + "A2B_I2S_TDM64";
						break;
					case 6:
						datContent = datContent + "A2B_I2S_TDM12";
						break;
					case 7:
						datContent = datContent + "A2B_I2S_TDM24";
						break;
				}

				datContent = datContent + @", // nTDMMode
		// I2S_TDMOFFSET

			.sI2SSettings.nTDMChSize	= ";
				// The channel-size code is not the size itself: 16 maps to OFFSET16 and 0 maps to
				// OFFSET24. Any other value writes nothing.
				if (stNCDInfo.sI2SSettings.nTDMChSize == 16)
				{
					datContent = datContent + "A2B_I2S_OFFSET16";
				}
				else if (stNCDInfo.sI2SSettings.nTDMChSize == 0)
				{
					datContent = datContent + "A2B_I2S_OFFSET24";
				}

				datContent = datContent + @",		// nTDMChSize
		// I2S_TDMSYNC

			.sI2SSettings.nSyncMode		= ";

				// Sync mode 32 maps to the 50/50 mode and 0 to the one-cycle mode. Other values
				// leave the field empty.
				if (stNCDInfo.sI2SSettings.nSyncMode == 32)
				{
					datContent = datContent + "A2B_I2S_MODE_50_50";
				}
				else if (stNCDInfo.sI2SSettings.nSyncMode == 0)
				{
					datContent = datContent + "A2B_I2S_MODE_ONE_CYCLE";
				}

				// Polarity values go through function_RisisngFallingEdge, and the early-sync flag
				// through function_EnableDisable.
				datContent = datContent + @",		// nSyncMode
		// TDM_SYNCOPTS
			.sI2SSettings.nSyncPolarity	= " + function_RisisngFallingEdge(stNCDInfo.sI2SSettings.nSyncPolarity) + @",		// nSyncPolarity
		// TDM_SYNCOPTS
			.sI2SSettings.bEarlySync 	= " + function_EnableDisable(stNCDInfo.sI2SSettings.bEarlySync) + @",	// bEarlySync\r\n\r\n";

                // bSerialRxOnDTx1 is written for three of the four part numbers in the
                // helper-selection test. The first of those four is not included here.
                if (pNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428 
                    || pNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429 
                    || pNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328)
                {
                    datContent = datContent + @"		// TDM_SYNCOPTS
			.sI2SSettings.bSerialRxOnDTx1 = " + function_EnableDisable(stNCDInfo.sI2SSettings.bSerialRxOnDTx1) + @",	// bSerialRxOnDTx1\r\n\r\n";

                }

                // TX and RX clock polarities and both interleave flags are written for every part,
                // each taken straight from sI2SSettings.
                datContent = datContent + @"		// TDM_SYNCOPTS
			.sI2SSettings.nBclkTxPolarity 	= " +
                             function_RisisngFallingEdge(stNCDInfo.sI2SSettings.nBclkTxPolarity) + @",	// nBclkTxPolarity

		// TDM_SYNCOPTS
			.sI2SSettings.nBclkRxPolarity 	= " +
                             function_RisisngFallingEdge(stNCDInfo.sI2SSettings.nBclkRxPolarity) + @",	// nBclkRxPolarity

		// TDM_OPTS
			.sI2SSettings.bTXInterleave	= " + function_EnableDisable(stNCDInfo.sI2SSettings.bTXInterleave) + @",		// bTXInterleave

		// TDM_OPTS
			.sI2SSettings.bRXInterleave	= " + function_EnableDisable(stNCDInfo.sI2SSettings.bRXInterleave) + @",		// bRXInterleave\r\n\r\n";

                // TX and RX offsets print as 0x-prefixed hex with at least two digits, so an
                // offset of 1 appears as 0x01.
                datContent = datContent + @"		// TDM_OFFSET
			.sI2SSettings.nTxOffset		= 0x" + String.Format("{0:x2}", stNCDInfo.sI2SSettings.nTxOffset) + @",		// nTxOffset

		// TDM_OFFSET
			.sI2SSettings.nRxOffset		= 0x" + String.Format("{0:x2}", stNCDInfo.sI2SSettings.nRxOffset) + @",		// nRxOffset

		// TDM_OPTS
			.sI2SSettings.bTriStateBeforeTx		= " +
                             function_EnableDisable(stNCDInfo.sI2SSettings.bTriStateBeforeTx) + @",		// bTriStateBeforeTx

		// TDM_OPTS
			.sI2SSettings.bTriStateAfterTx		= " +
                             function_EnableDisable(stNCDInfo.sI2SSettings.bTriStateAfterTx) + @",		// bTriStateAfterTx\r\n\r\n";


                // The rate-config fields are written for every product generation except
                // ADI_A2B_AD241X_SERIES. The strobe direction uses function_HighLow, not
                // function_EnableDisable.
                if (pNode.eGen != ADI_A2B_PRODUCT_GEN.ADI_A2B_AD241X_SERIES)
                {
                    datContent = datContent + @"		// TDM_OPTS
			.sI2SSettings.sI2SRateConfig.bRRValidBitLSB	= " +
                                 function_EnableDisable(stNCDInfo.sI2SSettings.sI2SRateConfig.bRRValidBitLSB) + @",// bRRValidBitLSB

		// TDM_OPTS
			.sI2SSettings.sI2SRateConfig.bRRValidBitExtraBit 	= " +
                                 function_EnableDisable(stNCDInfo.sI2SSettings.sI2SRateConfig.bRRValidBitExtraBit) +
                                 @", // bRRValidBitExtraBit

		// TDM_OPTS
			.sI2SSettings.sI2SRateConfig.bRRStrobe	= " +
                                 function_EnableDisable(stNCDInfo.sI2SSettings.sI2SRateConfig.bRRStrobe) + @",// bRRStrobe

		// TDM_OPTS
			.sI2SSettings.sI2SRateConfig.bRRStrobeDirection = " +
                                 function_HighLow(stNCDInfo.sI2SSettings.sI2SRateConfig.bRRStrobeDirection) +
                                 @",// bRRStrobeDirection\r\n\r\n";
                }

                // bSync is added only for the ADI_A2B_AD243X_SERIES generation.
                if (pNode.eGen == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD243X_SERIES)
                {
                    datContent = datContent + @"					// ADDITIONAL OPTIONS " +
                                 @"
			.sI2SSettings.bSync = " + function_EnableDisable(stNCDInfo.sI2SSettings.bSync) + @",\r\n\r\n";

                }

                datContent = datContent + @"	// PDM playback overlay (rate and number of microphones per interface)";

                if (pNode.Policy.ePartNum != ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2403 ||
                    pNode.Policy.ePartNum != ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2423
                    || pNode.IsDemeter() || pNode.IsPlutus()
                    )
                {
                    // bPDM0Enable is always written as the constant 0, not taken from stNCDInfo.
                    // The PDM0 slot count prints only when it is 0 or 2. Any other stored value
                    // leaves the field empty.
                    datContent = datContent + @"
		// PDM0 master enable control
			.sPDMSettings.bPDM0Enable	=	0,

		// PDM0 microphone select 0:No PDM 2: 2 Mics
			.sPDMSettings.nNumSlotsPDM0 = ";

                    if (stNCDInfo.sPDMSettings.nNumSlotsPDM0 == 0)
                    {
                        datContent = datContent + "0";
                    }
                    else if (stNCDInfo.sPDMSettings.nNumSlotsPDM0 == 2)
                    {
                        datContent = datContent + "2";
                    }


                    datContent = datContent + @",

		// PDM1 master enable control
			.sPDMSettings.bPDM1Enable	=	0,

		// PDM1 microphone select 0:No PDM 2: 2 Mics" +

                                 @" 
			.sPDMSettings.nNumSlotsPDM1 = ";

                    // For PDM1, a stored 0 prints as "0" and a stored 8 prints as "2". Any other
                    // value prints nothing.
                    if (stNCDInfo.sPDMSettings.nNumSlotsPDM1 == 0)
                    {
                        datContent = datContent + "0";
                    }
                    else if (stNCDInfo.sPDMSettings.nNumSlotsPDM1 == 8)
                    {
                        datContent = datContent + "2";
                    }

                    datContent = datContent + @",


		// PDM HPF disable control
			.sPDMSettings.bHPFUse = " + function_EnableDisable(stNCDInfo.sPDMSettings.bHPFUse) + @",";

                    // Exactly one of two fields follows HPF use: the HPF cut-off for part numbers
                    // that pass the 241x check, or the PDM rate for all others.
                    if (GraphUtility.CheckIfPartNumIsAD241x(stNCDInfo.ePartNum))
                    {
                        datContent = datContent + @"
		// PDM HPF Low cut off frequency selection
			.sPDMSettings.nHPFCutOff	= ";

                        // The cut-off codes are not in frequency order: 0xC0 is 0 Hz, 0x80 is 8,
                        // 0x20 is 32, 0x60 is 64, 0x00 is 128, 0x40 is 256 and 0xA0 is 302 Hz. An
                        // unmatched code writes nothing.
                        switch (stNCDInfo.sPDMSettings.nHPFCutOff)
                        {
                            case 0xC0:
                                datContent = datContent + "A2B_PDM_HPF_0Hz";
                                break;
                            case 0x80:
                                datContent = datContent + "A2B_PDM_HPF_8Hz";
                                break;
                            case 0x20:
                                datContent = datContent + "A2B_PDM_HPF_32Hz";
                                break;
                            case 0x60:
                                datContent = datContent + "A2B_PDM_HPF_64Hz";
                                break;
                            case 0x00:
                                datContent = datContent + "A2B_PDM_HPF_128Hz";
                                break;
                            case 0x40:
                                datContent = datContent + "A2B_PDM_HPF_256Hz";
                                break;
                            case 0xA0:
                                datContent = datContent + "A2B_PDM_HPF_302Hz";
                                break;
                        }
                    }
                    else
                    {
                        datContent = datContent + @",
	
		// PDM Frequency Modulation factor
			.sPDMSettings.nPDMrate		= ";

                        // PDM rate codes 0, 1 and 2 map to 1024, 1280 and 1792. Other codes leave
                        // the field empty.
                        switch (stNCDInfo.sPDMSettings.nPDMrate)
                        {
                            case 0:
                                datContent = datContent + "A2B_PDMRATE_1024";
                                break;
                            case 1:
                                datContent = datContent + "A2B_PDMRATE_1280";
                                break;
                            case 2:
                                datContent = datContent + "A2B_PDMRATE_1792";
                                break;
                        }
                    }

                    // For nodes where IsChironOnwards is true, this adds inverse-clock,
                    // alternate-slot, both falling-edge-first flags and the PDM destination. A
                    // leading comma ends the preceding value.
                    if (pNode.IsChironOnwards())
                    {
                        datContent = datContent + @",

	// PDM Inverse PDM Clock
        	.sPDMSettings.bPDM0InvClk = ";

                        // Only a stored value of exactly 1 counts as enabled, and any other value
                        // writes the disabled form. The next three flags use the same test.
                        if (stNCDInfo.sPDMSettings.bPDMInvClk == 1)
                        {
                            datContent = datContent + function_EnableDisable(1) + ",";
                        }
                        else
                        {
                            datContent = datContent + function_EnableDisable(0) + ",";
                        }

                        datContent = datContent + "\r\n\r\n" + @"	// PDM Alternate slot control
        	.sPDMSettings.bPDM0AntSlots = ";

                        if (stNCDInfo.sPDMSettings.bPDMAltClk == 1)
                        {
                            datContent = datContent + function_EnableDisable(1) + ",";
                        }
                        else
                        {
                            datContent = datContent + function_EnableDisable(0) + ",";
                        }

                        datContent = datContent + "\r\n\r\n" + @"  // Use Falling edge of the clock first for PDM0
        	.sPDMSettings.bPDM0FallingEdgeFrst = ";

                        if (stNCDInfo.sPDMSettings.bPDM0FallingEdgeFrst == 1)
                        {
                            datContent = datContent + function_EnableDisable(1) + ",";
                        }
                        else
                        {
                            datContent = datContent + function_EnableDisable(0) + ",";
                        }

                        datContent = datContent + "\r\n\r\n" + @"  // Use Falling edge of the clock first for PDM1
        	.sPDMSettings.bPDM1FallingEdgeFrst = ";

                        if (stNCDInfo.sPDMSettings.bPDM1FallingEdgeFrst == 1)
                        {
                            datContent = datContent + function_EnableDisable(1) + ",";
                        }
                        else
                        {
                            datContent = datContent + function_EnableDisable(0) + ",";
                        }

                        datContent = datContent + "\r\n\r\n" + @"	// PDM data destination
        	.sPDMSettings.ePDMDestination = ";

                        // Only this switch has a default. Code 0 and any unrecognised code both
                        // write A2X_DST0_SERIAL1, code 1 writes the bus destination and code 2 the
                        // second serial port.
                        switch (stNCDInfo.sPDMSettings.ePDMDestination)
                        {
                            case 0:
                            default:
                                datContent = datContent + "A2X_DST0_SERIAL1";
                                break;
                            case 1:
                                datContent = datContent + "A2X_DST0_BUS";
                                break;
                            case 2:
                                datContent = datContent + "A2X_DST0_SERIAL2";
                                break;
                        }
                    }

                    // The HPF corner for Demeter and Plutus nodes is written from the string form
                    // of ePDMHpfCorner, without mapping it to a name.
                    if (pNode.IsDemeter() || pNode.IsPlutus())
                    {

                        datContent = datContent +
                                     @"
	   		// PDM0 High Pass filter Corner co-efficient";
                        
                        datContent = datContent +
                                    @"
    		.sPDMSettings. ePDMHpfCorner =  " + stNCDInfo.sPDMSettings.ePDMHpfCorner+ @",
";
                    }
                    // Ends the PDM section with a line break and literal backslash text, then the
                    // control settings follow.
                    datContent = datContent + @"
\r\n\r\n";
                }

                // The I2C early-acknowledge flag and response cycle are written for every part.
                // The response cycle uses the 0x-prefixed two-digit format.
                datContent = datContent + @"	// I2C FS CFG
		.sConfigCtrlSettings.bI2CEarlyAck 	= " +
                             function_EnableDisable(stNCDInfo.sConfigCtrlSettings.bI2CEarlyAck) + @",	// bI2CEarlyAck

		// I2C FS CFG
		.sConfigCtrlSettings.nRespCycle 	=	0x" +
                             String.Format("{0:x2}", stNCDInfo.sConfigCtrlSettings.nRespCycle) + @",		// nRespCycle\r\n\r\n";

                // PLL time base and BCLK rate appear only for the ADI_A2B_AD241X_SERIES
                // generation.
                if (pNode.eGen == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD241X_SERIES)
                {
                    datContent = datContent + @"	// BCLKRATE
			.sConfigCtrlSettings.nPLLTimeBase	= ";

                    // Time base 0 maps to the fixed PLL and 4 to the PDM PLL. Other values leave
                    // the field empty.
                    if (stNCDInfo.sConfigCtrlSettings.nPLLTimeBase == 0)
                    {
                        datContent = datContent + "A2B_BCLKRATE_FIXED_PLL";
                    }
                    else if (stNCDInfo.sConfigCtrlSettings.nPLLTimeBase == 4)
                    {
                        datContent = datContent + "A2B_BCLKRATE_PDM_PLL";
                    }

                    datContent = datContent + @",	// nPLLTimeBase
		
		// BCLKRATE
			.sConfigCtrlSettings.nBCLKRate		= ";

                    // BCLK rate codes 0, 1 and 2 map to 49050, 24550 and 12280. Any other code
                    // writes nothing.
                    if (stNCDInfo.sConfigCtrlSettings.nBCLKRate == 0)
                    {
                        datContent = datContent + "A2B_BCLKRATE_49050";
                    }
                    else if (stNCDInfo.sConfigCtrlSettings.nBCLKRate == 1)
                    {
                        datContent = datContent + "A2B_BCLKRATE_24550";
                    }
                    else if (stNCDInfo.sConfigCtrlSettings.nBCLKRate == 2)
                    {
                        datContent = datContent + "A2B_BCLKRATE_12280";
                    }
                }

                datContent = datContent + @"	// AFE_REQ\r\n";
                // These three values use the x2 format without a 0x prefix, so a stored 16 is
                // written as 10.
                datContent = datContent + @"		// AFE_REQ
			.sConfigCtrlSettings.nPassUpSlots 	=" +
                             String.Format("{0:x2}", stNCDInfo.sConfigCtrlSettings.nPassUpSlots) + @",	// nPassUpSlots

	// AFE_REQ
			.sConfigCtrlSettings.nPassDwnSlots		= " +
                             String.Format("{0:x2}", stNCDInfo.sConfigCtrlSettings.nPassDwnSlots) + @",	// nPassDwnSlots
	
	// CLK_CFG
			.sConfigCtrlSettings.nDatctrl	= " +
                             String.Format("{0:x2}", stNCDInfo.sConfigCtrlSettings.nDatctrl) + @",	// nSinkChannels\r\n\r\n";


                // The I2C-disable flag is written only for Demeter and Plutus nodes.
                if (pNode.IsDemeter() || pNode.IsPlutus())
                {
                    datContent = datContent +@"	// DISABLE I2C
             	    .sConfigCtrlSettings.bDisableI2c = " +
                    function_EnableDisable(stNCDInfo.sConfigCtrlSettings.bDisableI2c) + @",	
\r\n\r\n";
                }
                datContent = datContent + @"
		//Pin Assignments";

                if (pNode.IsDemeter() || pNode.IsPlutus())
                {
                    // The pin-assignment writer gets datContent by reference and appends its own
                    // lines right after the Pin Assignments heading.
                    ExportImportUtility.WritePinAssignConfigToC(stNCDInfo.oPinAssignSettings, ref datContent);
                }

                datContent = datContent + @"
	// PINCFG
";

                if (pNode.IsDemeter() || pNode.IsPlutus())
                {
                    // GPIO0 usage is written only for Demeter and Plutus nodes. Code 0 means GPIO,
                    // 1 means interrupt, and 2 looks up the "GPIO0" key. Any other code writes
                    // nothing, leaving neither a value nor a comma.
                    datContent = datContent + @"
		// GPIO 0 pin usage
			.sGPIOSettings.sPinMuxSettings.bGPIO0PinUsage = ";
                    if (stNCDInfo.sGPIOSettings.sPinMuxSettings.bGPIO0PinUsage == 0)
                    {
                        datContent = datContent + "A2B_PINUSE_GPIO,";
                    }
                    else if (stNCDInfo.sGPIOSettings.sPinMuxSettings.bGPIO0PinUsage == 1)
                    {
                        datContent = datContent + "A2B_PINUSE_INTR,";
                    }
                    else if (stNCDInfo.sGPIOSettings.sPinMuxSettings.bGPIO0PinUsage == 2)
                    {
                        datContent = datContent + "" + dInterruptSourceToString["GPIO0"] + ",";
                    }
                }

                // This test reads stNCDInfo.ePartNum, not pNode.Policy.ePartNum. GPIO1 and GPIO2
                // add code 3 for cross-trigger, and code 2 looks up "GPIO1" and "GPIO2" in the
                // dictionary.
                if (stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425 ||
                    stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428 ||
                    stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429 ||
                    stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328 ||
                    pNode.IsDemeter() || pNode.IsPlutus())
                {
                    datContent = datContent + @"
		// GPIO 1 pin usage
			.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage = ";
                    if (stNCDInfo.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage == 0)
                    {
                        datContent = datContent + "A2B_PINUSE_GPIO,";
                    }
                    else if (stNCDInfo.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage == 1)
                    {
                        datContent = datContent + "A2B_PINUSE_INTR,";
                    }
                    else if (stNCDInfo.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage == 2)
                    {
                        datContent = datContent + "" + dInterruptSourceToString["GPIO1"] + ",";
                    }
                    else if (stNCDInfo.sGPIOSettings.sPinMuxSettings.bGPIO1PinUsage == 3)
                    {
                        datContent = datContent + "A2B_PINUSE_CROSS_TRIG,";
                    }

                    datContent = datContent + @"
		// GPIO 2 pin usage
			.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage = ";
                    if (stNCDInfo.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage == 0)
                    {
                        datContent = datContent + "A2B_PINUSE_GPIO,";
                    }
                    else if (stNCDInfo.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage == 1)
                    {
                        datContent = datContent + "A2B_PINUSE_INTR,";
                    }
                    else if (stNCDInfo.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage == 2)
                    {
                        datContent = datContent + "" + dInterruptSourceToString["GPIO2"] + ",";
                    }
                    else if (stNCDInfo.sGPIOSettings.sPinMuxSettings.bGPIO2PinUsage == 3)
                    {
                        datContent = datContent + "A2B_PINUSE_CROSS_TRIG,";
                    }
                }

                // GPIO3 to GPIO6 usage is written for every part, so their "GPIOn" keys must exist
                // on every helper path.
                datContent = datContent + @"
		// GPIO 3 pin usage
			.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage = ";
                if (stNCDInfo.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage == 0)
                {
                    datContent = datContent + "A2B_PINUSE_GPIO,";
                }
                else if (stNCDInfo.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage == 1)
                {
                    datContent = datContent + "A2B_PINUSE_INTR,";
                }
                else if (stNCDInfo.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage == 2)
                {
                    datContent = datContent + "" + dInterruptSourceToString["GPIO3"] + ",";
                }
                else if (stNCDInfo.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage == 3)
                {
                    datContent = datContent + "A2B_PINUSE_CROSS_TRIG,";
                }

                datContent = datContent + @"
		// GPIO 4 pin usage
			.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage = ";
                if (stNCDInfo.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage == 0)
                {
                    datContent = datContent + "A2B_PINUSE_GPIO,";
                }
                else if (stNCDInfo.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage == 1)
                {
                    datContent = datContent + "A2B_PINUSE_INTR,";
                }
                else if (stNCDInfo.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage == 2)
                {
                    datContent = datContent + "" + dInterruptSourceToString["GPIO4"] + ",";
                }
                else if (stNCDInfo.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage == 3)
                {
                    datContent = datContent + "A2B_PINUSE_CROSS_TRIG,";
                }

                // GPIO5 also accepts code 4, the secondary TDM data pin.
                datContent = datContent + @"
		// GPIO 5 pin usage
			.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage = ";
                if (stNCDInfo.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage == 0)
                {
                    datContent = datContent + "A2B_PINUSE_GPIO,";
                }
                else if (stNCDInfo.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage == 1)
                {
                    datContent = datContent + "A2B_PINUSE_INTR,";
                }
                else if (stNCDInfo.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage == 2)
                {
                    datContent = datContent + "" + dInterruptSourceToString["GPIO5"] + ",";
                }
                else if (stNCDInfo.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage == 3)
                {
                    datContent = datContent + "A2B_PINUSE_CROSS_TRIG,";
                }
                else if (stNCDInfo.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage == 4)
                {
                    datContent = datContent + "A2B_PIN_USE_TDM_DATA_SEC,";
                }

                // On GPIO6, code 3 means SSEL_AD instead of cross-trigger and code 4 means the
                // primary TDM data pin. A code's meaning therefore depends on the pin.
                datContent = datContent + @"
		// GPIO 6 pin usage
			.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage = ";
                if (stNCDInfo.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage == 0)
                {
                    datContent = datContent + "A2B_PINUSE_GPIO,";
                }
                else if (stNCDInfo.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage == 1)
                {
                    datContent = datContent + "A2B_PINUSE_INTR,";
                }
                else if (stNCDInfo.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage == 2)
                {
                    datContent = datContent + "" + dInterruptSourceToString["GPIO6"] + ",";
                }
                else if (stNCDInfo.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage == 3)
                {
                    datContent = datContent + "A2B_PINUSE_SSEL_AD,";
                }
                else if (stNCDInfo.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage == 4)
                {
                    datContent = datContent + "A2B_PIN_USE_TDM_DATA_PRI,";
                }

                // GPIO7 usage is written for the four listed part numbers and Demeter nodes only.
                // Plutus nodes are not included here, unlike the neighbouring tests. Code 4
                // selects the PDM clock.
                if (stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425 ||
                    stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428 ||
                    stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429 ||
                    stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328 ||
                    pNode.IsDemeter())
                {
                    datContent = datContent + @"
		// GPIO 7 pin usage
			.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage = ";
                    if (stNCDInfo.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage == 0)
                    {
                        datContent = datContent + "A2B_PINUSE_GPIO,";
                    }
                    else if (stNCDInfo.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage == 1)
                    {
                        datContent = datContent + "A2B_PINUSE_INTR,";
                    }
                    else if (stNCDInfo.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage == 3)
                    {
                        datContent = datContent + "A2B_PINUSE_CROSS_TRIG,";
                    }
                    else if (stNCDInfo.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage == 4)
                    {
                        datContent = datContent + "A2B_PINUSE_PDM_CLK,";
                    }
                    else if (stNCDInfo.sGPIOSettings.sPinMuxSettings.bGPIO7PinUsage == 2)
                    {
                        datContent = datContent + "" + dInterruptSourceToString["GPIO7"] + ",";
                    }
                }

                datContent = datContent + "\r\n";

                datContent = datContent + @"
	// PINTCFG
";

                // The interrupt settings mirror the pin-usage gating. GPIO0 enable and polarity
                // appear only for Demeter and Plutus nodes, each value followed by a comma.
                if (pNode.IsDemeter() || pNode.IsPlutus())
                {
                    datContent = datContent + @"
		// GPIO 0 interrupt
			.sGPIOSettings.sPinIntConfig.bGPIO0Interrupt = " + function_EnableDisable(stNCDInfo.sGPIOSettings.sPinIntConfig.bGPIO0Interrupt) + @",
		// GPIO 0 interrupt polarity
			.sGPIOSettings.sPinIntConfig.bGPIO0IntPolarity = " + function_RisisngFallingEdge(stNCDInfo.sGPIOSettings.sPinIntConfig.bGPIO0IntPolarity) + ",";
                }

                if (stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425 ||
                    stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428 ||
                    stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429 ||
                    stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328 ||
                    pNode.IsDemeter() || pNode.IsPlutus())
                {
                    // GPIO1 interrupt and polarity use the same part-number and family test as
                    // GPIO1 pin usage.
                    datContent = datContent + @"
		// GPIO 1 interrupt
			.sGPIOSettings.sPinIntConfig.bGPIO1Interrupt = " + function_EnableDisable(stNCDInfo.sGPIOSettings.sPinIntConfig.bGPIO1Interrupt) + @",
		// GPIO 1 interrupt polarity
			.sGPIOSettings.sPinIntConfig.bGPIO1IntPolarity = " + function_RisisngFallingEdge(stNCDInfo.sGPIOSettings.sPinIntConfig.bGPIO1IntPolarity) + ",";
                }

                // GPIO2 to GPIO6 enable and polarity, plus the GPIO7 enable, are written for every
                // part. GPIO7's polarity is added only under the test below.
                datContent = datContent + @"
		// GPIO 2 interrupt
			.sGPIOSettings.sPinIntConfig.bGPIO2Interrupt = " + function_EnableDisable(stNCDInfo.sGPIOSettings.sPinIntConfig.bGPIO2Interrupt) + @",
		// GPIO 2 interrupt polarity
			.sGPIOSettings.sPinIntConfig.bGPIO2IntPolarity = " + function_RisisngFallingEdge(stNCDInfo.sGPIOSettings.sPinIntConfig.bGPIO2IntPolarity) + @",
		// GPIO 3 interrupt
			.sGPIOSettings.sPinIntConfig.bGPIO3Interrupt = " + function_EnableDisable(stNCDInfo.sGPIOSettings.sPinIntConfig.bGPIO3Interrupt) + @",
		// GPIO 3 interrupt polarity
			.sGPIOSettings.sPinIntConfig.bGPIO3IntPolarity = " + function_RisisngFallingEdge(stNCDInfo.sGPIOSettings.sPinIntConfig.bGPIO3IntPolarity) + @",
		// GPIO 4 interrupt
			.sGPIOSettings.sPinIntConfig.bGPIO4Interrupt = " + function_EnableDisable(stNCDInfo.sGPIOSettings.sPinIntConfig.bGPIO4Interrupt) + @",
		// GPIO 4 interrupt polarity
			.sGPIOSettings.sPinIntConfig.bGPIO4IntPolarity = " + function_RisisngFallingEdge(stNCDInfo.sGPIOSettings.sPinIntConfig.bGPIO4IntPolarity) + @",
		// GPIO 5 interrupt
			.sGPIOSettings.sPinIntConfig.bGPIO5Interrupt = " + function_EnableDisable(stNCDInfo.sGPIOSettings.sPinIntConfig.bGPIO5Interrupt) + @",
		// GPIO 5 interrupt polarity
			.sGPIOSettings.sPinIntConfig.bGPIO5IntPolarity = " + function_RisisngFallingEdge(stNCDInfo.sGPIOSettings.sPinIntConfig.bGPIO5IntPolarity) + @",
		// GPIO 6 interrupt
			.sGPIOSettings.sPinIntConfig.bGPIO6Interrupt = " + function_EnableDisable(stNCDInfo.sGPIOSettings.sPinIntConfig.bGPIO6Interrupt) + @",
		// GPIO 6 interrupt polarity
			.sGPIOSettings.sPinIntConfig.bGPIO6IntPolarity = " + function_RisisngFallingEdge(stNCDInfo.sGPIOSettings.sPinIntConfig.bGPIO6IntPolarity) + @",
		// GPIO 7 interrupt
			.sGPIOSettings.sPinIntConfig.bGPIO7Interrupt = " + function_EnableDisable(stNCDInfo.sGPIOSettings.sPinIntConfig.bGPIO7Interrupt) + ",";

                if (stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425 ||
                    stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428 ||
                    stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429 ||
                    stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328 ||
                    pNode.IsDemeter() || pNode.IsPlutus())
                {
                    datContent = datContent + @"
		// GPIO 7 interrupt polarity
			.sGPIOSettings.sPinIntConfig.bGPIO7IntPolarity = " + function_RisisngFallingEdge(stNCDInfo.sGPIOSettings.sPinIntConfig.bGPIO7IntPolarity) + ",";
                }

                datContent = datContent + "\r\n";

                // Output pin values are emitted as plain "GPIOn_VAL = x;" statements with
                // semicolons, not as designated fields, and appear only for the pins each part
                // test allows.
                datContent = datContent + @"
	// PEN CTRL\r\n\r\n";

                if (pNode.IsDemeter() || pNode.IsPlutus())
                {
                    datContent = datContent + @"GPIO0_VAL = " + function_HighLow(stNCDInfo.sGPIOSettings.sOutPinVal.bGPIO0Val) + @";\r\n\r\n";
                }

                if (stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425 ||
                    stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428 ||
                    stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429 ||
                    stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328 ||
                    pNode.IsDemeter() || pNode.IsPlutus())
                {
                    datContent = datContent + @"GPIO1_VAL = " + function_HighLow(stNCDInfo.sGPIOSettings.sOutPinVal.bGPIO1Val) + @";
GPIO2_VAL = " + function_HighLow(stNCDInfo.sGPIOSettings.sOutPinVal.bGPIO2Val) + @";\r\n\r\n";
                }

                datContent = datContent + @"GPIO3_VAL = " + function_HighLow(stNCDInfo.sGPIOSettings.sOutPinVal.bGPIO3Val) + @";
GPIO4_VAL = " + function_HighLow(stNCDInfo.sGPIOSettings.sOutPinVal.bGPIO4Val) + @";
GPIO5_VAL = " + function_HighLow(stNCDInfo.sGPIOSettings.sOutPinVal.bGPIO5Val) + @";
GPIO6_VAL = " + function_HighLow(stNCDInfo.sGPIOSettings.sOutPinVal.bGPIO6Val) + @";";

                if (stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425 ||
                    stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428 ||
                    stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429 ||
                    stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328 ||
                    pNode.IsDemeter() || pNode.IsPlutus()
                    )
                {
                    datContent = datContent + @"
GPIO7_VAL = " + function_HighLow(stNCDInfo.sGPIOSettings.sOutPinVal.bGPIO7Val) + @";";
                }

                // PEN_CTRL takes its value from bHighDriveStrength. PEN_CTRL_I2C is added only
                // when stNCDInfo reports the AD2328 part number.
                datContent = datContent + @"
PEN_CTRL = " + function_EnableDisable(stNCDInfo.sGPIOSettings.bHighDriveStrength) + @";";

                if (stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328)
                {
                    datContent = datContent + @"
PEN_CTRL_I2C = " + function_EnableDisable(stNCDInfo.sGPIOSettings.bI2CDriveStrength) + @";";
                }

                if (stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425 ||
                    stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429 ||
                    stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428 ||
                    stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328 ||
                    pNode.IsDemeter() || pNode.IsPlutus())
                {
                    // IRQ inversion and tri-state come back to the designated-field form and are
                    // written only for the listed parts and the Demeter and Plutus families.
                    datContent = datContent + @"
.sGPIOSettings.bIRQInv = " + function_EnableDisable(stNCDInfo.sGPIOSettings.bIRQInv) + @",

.sGPIOSettings.bIRQTriState = " + function_EnableDisable(stNCDInfo.sGPIOSettings.bIRQTriState) + @",\r\n\r\n";

                }

                // The error-report flags in this block are written for every part, each converted
                // with function_EnableDisable.
                datContent = datContent + @"	//Interrupt_Source
		//NCD_INIT
        .sInterruptSettings.bReportHDCNTErr = " + function_EnableDisable(stNCDInfo.sInterruptSettings.bReportHDCNTErr) + @",

        .sInterruptSettings.bReportDDErr 	= " + function_EnableDisable(stNCDInfo.sInterruptSettings.bReportDDErr) + @",

        .sInterruptSettings.bReportCRCErr	= " + function_EnableDisable(stNCDInfo.sInterruptSettings.bReportCRCErr) + @",

        .sInterruptSettings.bReportDataParityErr = " +
                             function_EnableDisable(stNCDInfo.sInterruptSettings.bReportDataParityErr) + @",

        .sInterruptSettings.bReportPwrErr = " + function_EnableDisable(stNCDInfo.sInterruptSettings.bReportPwrErr) + @",

        .sInterruptSettings.bReportErrCntOverFlow = " +
                             function_EnableDisable(stNCDInfo.sInterruptSettings.bReportErrCntOverFlow) + @",

        .sInterruptSettings.bReportSRFMissErr = " +
                             function_EnableDisable(stNCDInfo.sInterruptSettings.bReportSRFMissErr) + @",\r\n\r\n";


                if (pNode.IsDemeter() || pNode.IsPlutus())
                {
                    // GPIO0 interrupt reporting is limited to Demeter and Plutus nodes, matching
                    // GPIO0 pin usage.
                    datContent = datContent + @"		.sInterruptSettings.bReportGPIO0 	= " +
                                 function_EnableDisable(stNCDInfo.sInterruptSettings.bReportGPIO0) + @",\r\n\r\n";

                }

                if (stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425 ||
                    stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429 ||
                    stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428 ||
                    stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328 ||
                    pNode.IsDemeter() || pNode.IsPlutus())
                {
                    datContent = datContent + @"		.sInterruptSettings.bReportGPIO1 	= " +
                                 function_EnableDisable(stNCDInfo.sInterruptSettings.bReportGPIO1) + @",

		.sInterruptSettings.bReportGPIO2 	= " +
                                 function_EnableDisable(stNCDInfo.sInterruptSettings.bReportGPIO2) + @",\r\n\r\n";

                }

                // GPIO3 to GPIO6 reporting is unconditional. The final string ends with a line
                // break and a tab, so the next field starts on a new line.
                datContent = datContent + @"		.sInterruptSettings.bReportGPIO3 	= " +
                             function_EnableDisable(stNCDInfo.sInterruptSettings.bReportGPIO3) + @",

		.sInterruptSettings.bReportGPIO4 	= " +
                             function_EnableDisable(stNCDInfo.sInterruptSettings.bReportGPIO4) + @",

		.sInterruptSettings.bReportGPIO5 	= " +
                             function_EnableDisable(stNCDInfo.sInterruptSettings.bReportGPIO5) + @",

		.sInterruptSettings.bReportGPIO6 	= " +
                             function_EnableDisable(stNCDInfo.sInterruptSettings.bReportGPIO6) + @",		

	";

                if (stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425 ||
                    stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429 ||
                    stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428 ||
                    stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328 ||
                    pNode.IsDemeter() || pNode.IsPlutus())
                {
                    datContent = datContent + @".sInterruptSettings.bReportGPIO7	= " +
                                 function_EnableDisable(stNCDInfo.sInterruptSettings.bReportGPIO7) + @",\r\n\r\n";
                }

                // The I2C error, discovery-complete, frame-CRC and sub-node request flags are
                // written for every part.
                datContent = datContent + @".sInterruptSettings.bReportI2CErr	= " +
                             function_EnableDisable(stNCDInfo.sInterruptSettings.bReportI2CErr) + @",

		.sInterruptSettings.bDiscComplete 	= " +
                             function_EnableDisable(stNCDInfo.sInterruptSettings.bDiscComplete) + @",

		.sInterruptSettings.bIntFrameCRCErr	= " +
                             function_EnableDisable(stNCDInfo.sInterruptSettings.bIntFrameCRCErr) + @",

		.sInterruptSettings.bSubNodeIntReq	= " +
                             function_EnableDisable(stNCDInfo.sInterruptSettings.bSubNodeIntReq) + @",\r\n\r\n";


                if (stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425 ||
                    stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429 ||
                    stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428 ||
                    stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328 ||
                    pNode.IsDemeter() || pNode.IsPlutus()
                    )
                {
                    // The GPIO-over-distance and clock-output sections appear only for the four
                    // listed part numbers and the Demeter and Plutus families.
                    datContent = datContent + @"

	// GPIOD_CFG" + "\r\n";

                    // Builds eight slots, each with its own eight-byte mask. The assignments below
                    // then replace every slot with the matching config from sGPIODSettings, whose
                    // masks must also hold at least eight entries.
                    var stGPIODPin = new A2B_GPIOD_PIN_CONFIG[8]
                    {
						            new A2B_GPIOD_PIN_CONFIG {abBusPortMask = new byte[8]},
									new A2B_GPIOD_PIN_CONFIG {abBusPortMask = new byte[8]},
									new A2B_GPIOD_PIN_CONFIG {abBusPortMask = new byte[8]},
									new A2B_GPIOD_PIN_CONFIG {abBusPortMask = new byte[8]},
									new A2B_GPIOD_PIN_CONFIG {abBusPortMask = new byte[8]},
									new A2B_GPIOD_PIN_CONFIG {abBusPortMask = new byte[8]},
									new A2B_GPIOD_PIN_CONFIG {abBusPortMask = new byte[8]},
									new A2B_GPIOD_PIN_CONFIG {abBusPortMask = new byte[8]}
                    };


                    stGPIODPin[0] = stNCDInfo.sGPIODSettings.sGPIOD0Config;
                    stGPIODPin[1] = stNCDInfo.sGPIODSettings.sGPIOD1Config;
                    stGPIODPin[2] = stNCDInfo.sGPIODSettings.sGPIOD2Config;
                    stGPIODPin[3] = stNCDInfo.sGPIODSettings.sGPIOD3Config;
                    stGPIODPin[4] = stNCDInfo.sGPIODSettings.sGPIOD4Config;
                    stGPIODPin[5] = stNCDInfo.sGPIODSettings.sGPIOD5Config;
                    stGPIODPin[6] = stNCDInfo.sGPIODSettings.sGPIOD6Config;
                    stGPIODPin[7] = stNCDInfo.sGPIODSettings.sGPIOD7Config;

                    // Demeter and Plutus nodes start at pin 0, and every other qualifying part
                    // starts at pin 1. A listed part number therefore gets g_GPIOD_PIN_CONF
                    // entries 1 to 7 only.
                    for (int i = (pNode.IsDemeter() || pNode.IsPlutus()) ? 0 : 1; i < 8; i++)
                    {
                        datContent = datContent + "\r\ng_GPIOD_PIN_CONF[" + i + "] = {";
                        // bClockSelect is filled from bGPIODistance and bOnChange from
                        // bGPIOSignalInv. Each emitted line starts with an apostrophe character.
                        datContent = datContent + @"
'			.bClockSelect 		= " + function_EnableDisable(stGPIODPin[i].bGPIODistance) + @",
'			.bOnChange   	 	= " + function_EnableDisable(stGPIODPin[i].bGPIOSignalInv) + @",
'			.abBusPortMask   	= {";
                        for (int j = 0; j < 8; j++)
                        {
                            // A mask byte of exactly 1 enables that port, and any other value
                            // disables it. For example, a mask starting {1, 0} gives
                            // A2B_PORT_EN_0, A2B_PORT_DIS_1, and so on.
                            if (stGPIODPin[i].abBusPortMask[j] == 1)
                            {
                                datContent = datContent + "A2B_PORT_EN_" + j;
                            }
                            else
                            {
                                datContent = datContent + "A2B_PORT_DIS_" + j;
                            }

                            if (j == 7)
                            {
                                datContent = datContent + "}; ";
                            }
                            else
                            {
                                datContent = datContent + ", ";
                            }
                        }

                        datContent = datContent + "\r\n\r\n};\r\n";
                    }

                    datContent = datContent + "\r\n\r\n";

                    datContent = datContent + @"
		// CLKOUTCTL
			.sClkOutSettings.bClk1Inv	= " + function_EnableDisable(stNCDInfo.sClkOutSettings.bClk1Inv) + @",
";


                    datContent = datContent + @"
		// CLKOUTCTL
			.sClkOutSettings.nClk1PreDiv = ";
                    // A pre-divider value of exactly 1 selects DIV_BY_1, and any other value
                    // selects DIV_BY_6.
                    if (stNCDInfo.sClkOutSettings.bClk1PreDiv == 1)
                    {
                        datContent = datContent + "A2B_MCLK_DIV_BY_1";
                    }
                    else
                    {
                        datContent = datContent + "A2B_MCLK_DIV_BY_6";
                    }

                    // The divider is written as (bClk1Div + 1) * 2 followed by "FS". For example,
                    // 0 gives 2FS and 3 gives 8FS.
                    datContent = datContent + @",

		// CLKOUTCTL
			.sClkOutSettings.nClk1Div	= " + (((stNCDInfo.sClkOutSettings.bClk1Div) + 1) * 2) + @"FS,

		// CLKOUTCTL
			.sClkOutSettings.bClk2Inv	= " + function_EnableDisable(stNCDInfo.sClkOutSettings.bClk2Inv) + @",
";

                    datContent = datContent + @"
		// CLKOUTCTL
			.sClkOutSettings.nClk2PreDiv = ";
                    // Clock 2 uses the same rules: pre-divider 1 selects DIV_BY_1 and anything
                    // else DIV_BY_6. Its divider becomes (bClk2Div + 1) * 2 with FS appended.
                    if (stNCDInfo.sClkOutSettings.bClk2PreDiv == 1)
                    {
                        datContent = datContent + "A2B_MCLK_DIV_BY_1";
                    }
                    else
                    {
                        datContent = datContent + "A2B_MCLK_DIV_BY_6";
                    }

                    datContent = datContent + @",

		// CLKOUTCTL
			.sClkOutSettings.nClk2Div	= " + (((stNCDInfo.sClkOutSettings.bClk2Div) + 1) * 2) + @"FS,
";

                    datContent = datContent + "\r\n\r\n";
                }

                datContent = datContent + @"
	// NCDALLOC\r\n\r\n";

                // Raw register values print as 0x-prefixed hex with at least two digits. SWCTL is
                // written for every part.
                datContent = datContent + @".sRegSettings.nSWCTL            = 0x" +
                             String.Format("{0:x2}", (stNCDInfo.sRegSettings.nSWCTL)) + @",\r\n";

                // This test reads pNode.Policy.ePartNum and also covers UNKNOWNPARTTYPE, so
                // nPDMCTL is written for nodes whose part is unknown.
                if (pNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.UNKNOWNPARTTYPE ||
                    pNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425 ||
                    pNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429 ||
                    pNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428 ||
                    pNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328 ||
                    pNode.IsDemeter() || pNode.IsPlutus()
                    )
                {
                    datContent = datContent + @".sRegSettings.nPDMCTL           = 0x" +
                                 String.Format("{0:x2}", (stNCDInfo.sRegSettings.nPDMCTL)) + @",\r\n";
                }

                // Nodes where IsChiron or IsIris is true get PDMCTL2, PLLCTL, TXACTL, TXBCTL and
                // CONTROL.
                if (pNode.IsChiron() || pNode.IsIris())
                {
                    datContent = datContent + @".sRegSettings.nPDMCTL2          = 0x" +
                                 String.Format("{0:x2}", (stNCDInfo.sRegSettings.nPDMCTL2)) + @",\r\n";
                    datContent = datContent + @".sRegSettings.nPLLCTL           = 0x" +
                                 String.Format("{0:x2}", (stNCDInfo.sRegSettings.nPLLCTL)) + @",\r\n";
                    datContent = datContent + @".sRegSettings.nTXACTL           = 0x" +
                                 String.Format("{0:x2}", (stNCDInfo.sRegSettings.nTXACTL)) + @",\r\n";
                    datContent = datContent + @".sRegSettings.nTXBCTL           = 0x" +
                                 String.Format("{0:x2}", (stNCDInfo.sRegSettings.nTXBCTL)) + @",\r\n";
                    datContent = datContent + @".sRegSettings.nCONTROL         = 0x" +
                                 String.Format("{0:x2}", (stNCDInfo.sRegSettings.nCONTROL)) + @",\r\n";
                }

                // TESTMODE, BECCTL, ERRMGMT, I2STEST, GENERR and RAISE are written for every main
                // node, whatever its part or family.
                datContent = datContent + @".sRegSettings.nTESTMODE         = 0x" +
                             String.Format("{0:x2}", (stNCDInfo.sRegSettings.nTESTMODE)) + @",\r\n";
                datContent = datContent + @".sRegSettings.nBECCTL           = 0x" +
                             String.Format("{0:x2}", (stNCDInfo.sRegSettings.nBECCTL)) + @",\r\n";
                datContent = datContent + @".sRegSettings.nERRMGMT          = 0x" +
                             String.Format("{0:x2}", (stNCDInfo.sRegSettings.nERRMGMT)) + @",\r\n";
                datContent = datContent + @".sRegSettings.nI2STEST          = 0x" +
                             String.Format("{0:x2}", (stNCDInfo.sRegSettings.nI2STEST)) + @",\r\n";
                datContent = datContent + @".sRegSettings.nGENERR           = 0x" +
                             String.Format("{0:x2}", (stNCDInfo.sRegSettings.nGENERR)) + @",\r\n";
                datContent = datContent + @".sRegSettings.nRAISE            = 0x" +
                             String.Format("{0:x2}", (stNCDInfo.sRegSettings.nRAISE)) + @",\r\n";

                if (stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425 ||
                    stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429 ||
                    stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428 ||
                    stNCDInfo.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328 ||
                    pNode.IsDemeter() || pNode.IsPlutus())
                {
                    // BMMCFG is gated by the same part-number and family test as the GPIO 1, 2 and
                    // 7 sections.
                    datContent = datContent + @".sRegSettings.nBMMCFG           = 0x" +
                                 String.Format("{0:x2}", (stNCDInfo.sRegSettings.nBMMCFG)) + @",\r\n";
                }

                if (pNode.IsDemeter() || pNode.IsPlutus())
                {
					// Demeter and Plutus nodes write PDMCTL2, PLLCTL, CONTROL, TXACTL and also
					// SWCTL2 and SWCTL5. TXBCTL is not written for them.
					datContent = datContent + @".sRegSettings.nPDMCTL2          = 0x" +
								 String.Format("{0:x2}", (stNCDInfo.sRegSettings.nPDMCTL2)) + @",\r\n";
					datContent = datContent + @".sRegSettings.nPLLCTL           = 0x" +
								 String.Format("{0:x2}", (stNCDInfo.sRegSettings.nPLLCTL)) + @",\r\n";
					datContent = datContent + @".sRegSettings.nCONTROL         = 0x" +
								 String.Format("{0:x2}", (stNCDInfo.sRegSettings.nCONTROL)) + @",\r\n";
					datContent = datContent + @".sRegSettings.nSWCTL2           = 0x" +
								 String.Format("{0:x2}", (stNCDInfo.sRegSettings.nSWCTL2)) + @",\r\n";
					datContent = datContent + @".sRegSettings.nSWCTL5           = 0x" +
								 String.Format("{0:x2}", (stNCDInfo.sRegSettings.nSWCTL5)) + @",\r\n";
					datContent = datContent + @".sRegSettings.nTXACTL           = 0x" +
								 String.Format("{0:x2}", (stNCDInfo.sRegSettings.nTXACTL)) + @",\r\n";
                }

                // Closes the node definition array. Anything appended after this lies outside the
                // initialiser.
                datContent = datContent +  "};";


                // SPI and VMTR settings go to Demeter nodes only. TX and RX crossbar and PWM
                // settings go to both families. Each writer appends to datContent by reference, in
                // this order.
                if (pNode.IsDemeter() || pNode.IsPlutus())
                {
                    if (pNode.IsDemeter())
                    {
                        ExportImportUtility.WriteSpiSettingsToC(stNCDInfo.oSpiSettings, ref datContent);
                    }

                    ExportImportUtility.WriteTxXbarSettingsToC(stNCDInfo.anTxXbarSettings, ref datContent);
                    ExportImportUtility.WriteRxXbarSettingsToC(stNCDInfo.anRxXbarSettings, ref datContent);

                    if (pNode.IsDemeter())
                    {
                        ExportImportUtility.WriteVmtrSettingsToC(stNCDInfo.oVmtrSettings, ref datContent);
                    }

                    ExportImportUtility.WritePwmSettingsToC(stNCDInfo.oPwmSettings, ref datContent);

                }

                // AddNodeStreamSetting gets both datContent and ExternDec by reference, so it can
                // append definitions and their matching externs, along with the chain and BCF
                // indexes and the note string shown.
                AddNodeStreamSetting(pNode,IsSuperBCF, ref datContent, nChainIndex, nBCFIndex, "* Not used since root node is a leaf node", ref ExternDec, false, sdkEvents);
                // Ends with a network definition named after the chain index, so nChainIndex 0
                // gives "A2B_NETWORKDEF net_0;". No extern is added for it here.
                datContent = datContent  + "\r\n\r\n" +
                             "A2B_NETWORKDEF net_" + nChainIndex + ";";

            }
        }
    }
}
