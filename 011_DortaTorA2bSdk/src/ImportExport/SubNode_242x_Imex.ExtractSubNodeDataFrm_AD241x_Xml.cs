/*
 * Reads node settings and register-field data from an XML stream into a string dictionary in three
 * passes over the same forward-only reader. The first pass copies one known attribute per
 * parameter element into the dictionary. It stops when an element carries
 * add:ONSEMIControlMethodTYPEntry. The second pass finds the register block and turns its base
 * address into a count of register entries. The third pass stores attributes of master register
 * fields under indexed keys until that many entries are complete. Keys written in earlier passes
 * stay in the dictionary if a later pass throws or returns early.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Utility;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class SubNode_242x_Imex
    {
        /// <summary>
        /// The reader is shared by all three passes and is only ever moved forward, so each pass
        /// starts where the previous one stopped. On return the caller's reader sits just past the
        /// last node consumed. Results reach the caller only through ExportNodeParam. Values are
        /// written with the indexer, so an existing key is overwritten rather than rejected. A
        /// missing attribute can therefore be stored as a null value.
        /// </summary>
        public static void ExtractSubNodeDataFrm_AD241x_Xml(ref Dictionary<string, string> ExportNodeParam, ref XmlTextReader textReader, A2bSdkEvents sdkEvents)
        {
            // Starts as an empty string so the error message in the catch block has a value even
            // if the first read throws. After that it always holds the most recent attribute value
            // looked up.
            string temp = "";
            // Every pass runs inside this single try. Any exception, such as a failed hex parse or
            // a missing base address, ends all remaining passes and shows an error box. Entries
            // already written to the dictionary are kept.
            try
            {
                // First pass. It runs until the add:ONSEMIControlMethodTYPEntry attribute triggers
                // the break, or until the stream runs out. In the second case, the later loops'
                // first Read returns false and they do nothing.
                while (textReader.Read())
                {
                    // Start and end tags share the same Name, so the NodeType test below is what
                    // keeps end tags from being checked for attributes.
                    if (textReader.Name == "add:parameter" || textReader.Name == "rfg:registerfieldvalue")
                    {
                        // GetAttribute is only meaningful on an element node, so each start tag is
                        // handled once here.
                        if (textReader.NodeType == XmlNodeType.Element)
                        {
                            // The attributes are tested in this fixed order and only the first one
                            // present is stored. An element that carries two of these attributes
                            // yields just the earlier one in the chain. Each stored key equals the
                            // attribute name.
                            if ((temp = textReader.GetAttribute("add:ONSEMIAvailableRoutingSlotCount")) != null)
                            {
                                // For example, an element with
                                // add:ONSEMIAvailableRoutingSlotCount="4" stores "4" under that
                                // key and skips every test below.
                                ExportNodeParam["add:ONSEMIAvailableRoutingSlotCount"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("mw:meteoriteDfltValue551")) != null)
                            {
                                // The mw: attributes are copied the same way as the add: ones,
                                // under their own names.
                                ExportNodeParam["mw:meteoriteDfltValue551"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIInterruptMissingBCLKCount")) != null)
                            {
                                ExportNodeParam["add:ONSEMIInterruptMissingBCLKCount"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIControlMCLKPin")) != null)
                            {
                                ExportNodeParam["add:ONSEMIControlMCLKPin"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIControlXCVRTYP6Pin")) != null)
                            {
                                ExportNodeParam["add:ONSEMIControlXCVRTYP6Pin"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:IsTimingSlave")) != null)
                            {
                                ExportNodeParam["add:IsTimingSlave"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMICapabilityChargePumpMurataControllerSupported")) != null)
                            {
                                ExportNodeParam["add:ONSEMICapabilityChargePumpMurataControllerSupported"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIControlPDMIOPin")) != null)
                            {
                                ExportNodeParam["add:ONSEMIControlPDMIOPin"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIIsClockLossMonitersEnabled")) != null)
                            {
                                ExportNodeParam["add:ONSEMIIsClockLossMonitersEnabled"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMICapabilityDiscoveryControlledPowerUpSupported")) != null)
                            {
                                ExportNodeParam["add:ONSEMICapabilityDiscoveryControlledPowerUpSupported"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMISerialPort2DriveConfiguration")) != null)
                            {
                                ExportNodeParam["add:ONSEMISerialPort2DriveConfiguration"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMICLKEVolatileVoltageScalingErrorInterruptEnable")) != null)
                            {
                                ExportNodeParam["add:ONSEMICLKEVolatileVoltageScalingErrorInterruptEnable"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMICapabilityG2CREditorSupported")) != null)
                            {
                                ExportNodeParam["add:ONSEMICapabilityG2CREditorSupported"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIMCLKChangeInterrupt")) != null)
                            {
                                ExportNodeParam["add:ONSEMIMCLKChangeInterrupt"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIControlBCLK4DriveConfiguration2")) != null)
                            {
                                ExportNodeParam["add:ONSEMIControlBCLK4DriveConfiguration2"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIIsMasterModeEnabled")) != null)
                            {
                                ExportNodeParam["add:ONSEMIIsMasterModeEnabled"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIIsOutputClockDistributionEnabled")) != null)
                            {
                                ExportNodeParam["add:ONSEMIIsOutputClockDistributionEnabled"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIControlBCLK3PullUpEnable")) != null)
                            {
                                ExportNodeParam["add:ONSEMIControlBCLK3PullUpEnable"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIControlBCLK2PullUpEnable")) != null)
                            {
                                ExportNodeParam["add:ONSEMIControlBCLK2PullUpEnable"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIRingOscillatorRunning")) != null)
                            {
                                ExportNodeParam["add:ONSEMIRingOscillatorRunning"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMISerialPort1DriveConfiguration")) != null)
                            {
                                ExportNodeParam["add:ONSEMISerialPort1DriveConfiguration"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIMCLKChangeInterruptEn")) != null)
                            {
                                ExportNodeParam["add:ONSEMIMCLKChangeInterruptEn"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMICapabilityBCLKPLLSlaveSupported")) != null)
                            {
                                ExportNodeParam["add:ONSEMICapabilityBCLKPLLSlaveSupported"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIControlBCLK4DriveConfiguration1")) != null)
                            {
                                ExportNodeParam["add:ONSEMIControlBCLK4DriveConfiguration1"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("mw:meteoriteDfltValue1218")) != null)
                            {
                                ExportNodeParam["mw:meteoriteDfltValue1218"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIControlBCLK3DriveConfiguration2")) != null)
                            {
                                ExportNodeParam["add:ONSEMIControlBCLK3DriveConfiguration2"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIControlRCLKFrame2Pin")) != null)
                            {
                                ExportNodeParam["add:ONSEMIControlRCLKFrame2Pin"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMISerialPortCommunicationFormat")) != null)
                            {
                                // The stored value also decides whether extra attributes from the
                                // same element are copied under different keys.
                                ExportNodeParam["add:ONSEMISerialPortCommunicationFormat"] = temp;
                                // An exact match on "Interconnect:PDM" copies two more attributes.
                                // Either may be null if the element lacks it.
                                if (temp == "Interconnect:PDM")
                                {
                                    ExportNodeParam["add:ONSEMIControlPortPDMDriveConfiguration"] = textReader.GetAttribute("mw:meteoriteDfltValue5");
                                    ExportNodeParam["add:ONSEMInterconnectClockEdgePOSPDM"] = textReader.GetAttribute("mw:meteoriteDfltValue1234");
                                }
                                else if (temp == "Interconnect:PDM/I2S")
                                {
                                    // An exact match on "Interconnect:PDM/I2S" copies one more
                                    // attribute. Any other value copies nothing extra.
                                    ExportNodeParam["add:ONSEMSerialPortI2SDriveConfiguration"] = textReader.GetAttribute("mw:meteoriteDfltValue1250");
                                }
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMICapabilityCommandCRCErrorDetectionSupported")) != null)
                            {
                                // This branch and the five that follow use the same pattern as the
                                // communication-format branch. They compare against the same two
                                // strings and read the same three mw: source attributes. Only the
                                // destination keys differ.
                                ExportNodeParam["add:ONSEMICapabilityCommandCRCErrorDetectionSupported"] = temp;
                                // Only the exact value "Interconnect:PDM" adds the two dependent
                                // keys. Any other value stores just the capability attribute
                                // itself.
                                if (temp == "Interconnect:PDM")
                                {
                                    ExportNodeParam["add:ONSEMICommandRespTimeOut"] = textReader.GetAttribute("mw:meteoriteDfltValue5");
                                    ExportNodeParam["add:ONSEMICommandVolatileControlErrorCorrectionRate"] = textReader.GetAttribute("mw:meteoriteDfltValue1234");
                                }
                                else if (temp == "Interconnect:PDM/I2S")
                                {
                                    ExportNodeParam["add:ONSEMICommandI2CMasterReleaseTimer"] = textReader.GetAttribute("mw:meteoriteDfltValue1250");
                                }
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMICapabilityDuplicateMasterNodeDetectionSupported")) != null)
                            {
                                // Same value-dependent copy as above. The three mw: source
                                // attributes are shared with the other dependent branches, so each
                                // of these keys gets the element's value, not a fixed default.
                                ExportNodeParam["add:ONSEMICapabilityDuplicateMasterNodeDetectionSupported"] = temp;
                                if (temp == "Interconnect:PDM")
                                {
                                    ExportNodeParam["add:ONSEMICompareDependentOperationsMultipleTestCount"] = textReader.GetAttribute("mw:meteoriteDfltValue5");
                                    ExportNodeParam["add:ONSEMIComparisonDependentOperationsTestInterval"] = textReader.GetAttribute("mw:meteoriteDfltValue1234");
                                }
                                else if (temp == "Interconnect:PDM/I2S")
                                {
                                    ExportNodeParam["add:ONSEMIControlRegisterReExecutionCount"] = textReader.GetAttribute("mw:meteoriteDfltValue1250");
                                }
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMICapabilityHB_EXTERNALSupported")) != null)
                            {
                                // Same value-dependent pattern, writing a different pair of keys
                                // for PDM and a single key for PDM/I2S.
                                ExportNodeParam["add:ONSEMICapabilityHB_EXTERNALSupported"] = temp;
                                if (temp == "Interconnect:PDM")
                                {
                                    ExportNodeParam["add:ONSEMIControlRandomNumberSeedDecorrelationLimits"] = textReader.GetAttribute("mw:meteoriteDfltValue5");
                                    ExportNodeParam["add:ONSEMIInterruptCycleCountHighMaskError"] = textReader.GetAttribute("mw:meteoriteDfltValue1234");
                                }
                                else if (temp == "Interconnect:PDM/I2S")
                                {
                                    ExportNodeParam["add:ONSEMIForwardAddressFailCount"] = textReader.GetAttribute("mw:meteoriteDfltValue1250");
                                }
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMICapabilityPWRFaultRecoveryIntervalSupported")) != null)
                            {
                                // Same value-dependent pattern. Dependent keys are written only
                                // when this element's own value matches one of the two strings.
                                ExportNodeParam["add:ONSEMICapabilityPWRFaultRecoveryIntervalSupported"] = temp;
                                if (temp == "Interconnect:PDM")
                                {
                                    ExportNodeParam["add:ONSEMIInterruptIntegrityCheckReRetryCount"] = textReader.GetAttribute("mw:meteoriteDfltValue5");
                                    ExportNodeParam["add:ONSEMIPersistentNodeAddressSlaveResetLengthLimit"] = textReader.GetAttribute("mw:meteoriteDfltValue1234");
                                }
                                else if (temp == "Interconnect:PDM/I2S")
                                {
                                    ExportNodeParam["add:ONSEMIInterruptDataIntegrityCheckRetryCount"] = textReader.GetAttribute("mw:meteoriteDfltValue1250");
                                }
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMICapabilityCLKESlaveSlotPositionPhaseCorrelationSupported")) != null)
                            {
                                // Same value-dependent pattern for the slot-position phase
                                // capability attribute.
                                ExportNodeParam["add:ONSEMICapabilityCLKESlaveSlotPositionPhaseCorrelationSupported"] = temp;
                                if (temp == "Interconnect:PDM")
                                {
                                    ExportNodeParam["add:ONSEMIControlRCLKFrameFallback"] = textReader.GetAttribute("mw:meteoriteDfltValue5");
                                    ExportNodeParam["add:ONSEMIInterruptClockRegenerationErrorMask"] = textReader.GetAttribute("mw:meteoriteDfltValue1234");
                                }
                                else if (temp == "Interconnect:PDM/I2S")
                                {
                                    ExportNodeParam["add:ONSEMIControlControlTransitionDelayCount"] = textReader.GetAttribute("mw:meteoriteDfltValue1250");
                                }
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMICapabilityPowerUpFlagsSupported")) != null)
                            {
                                // Last of the value-dependent branches. The branches after it copy
                                // only their own attribute.
                                ExportNodeParam["add:ONSEMICapabilityPowerUpFlagsSupported"] = temp;
                                if (temp == "Interconnect:PDM")
                                {
                                    ExportNodeParam["add:ONSEMIControlReferenceBypassCapacitorDischargeControlEvent"] = textReader.GetAttribute("mw:meteoriteDfltValue5");
                                    ExportNodeParam["add:ONSEMIRegulatorTYPMultipleForceDefaultRegulatorTacSettingEnable"] = textReader.GetAttribute("mw:meteoriteDfltValue1234");
                                }
                                else if (temp == "Interconnect:PDM/I2S")
                                {
                                    ExportNodeParam["add:ONSEMIControl5VDriverFaultProtectionDuration"] = textReader.GetAttribute("mw:meteoriteDfltValue1250");
                                }
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMICapabilityInitiateSendASC2HSupported")) != null)
                            {
                                // From here to the final else, each branch copies a single
                                // attribute under its own name with no dependent keys.
                                ExportNodeParam["add:ONSEMICapabilityInitiateSendASC2HSupported"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMICapabilityRingOscillatorFrequencyAdjustmentSupported")) != null)
                            {
                                ExportNodeParam["add:ONSEMICapabilityRingOscillatorFrequencyAdjustmentSupported"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIICCPlatformDataParameter")) != null)
                            {
                                ExportNodeParam["add:ONSEMIICCPlatformDataParameter"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIICCCommandParameter")) != null)
                            {
                                ExportNodeParam["add:ONSEMIICCCommandParameter"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIICCDiagnosticParameter")) != null)
                            {
                                ExportNodeParam["add:ONSEMIICCDiagnosticParameter"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIG2CRParameter")) != null)
                            {
                                ExportNodeParam["add:ONSEMIG2CRParameter"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIRAMTestBenchaddressParameter")) != null)
                            {
                                // The parameter branches that follow are plain one-to-one copies.
                                // Their order only matters when an element carries more than one
                                // of them.
                                ExportNodeParam["add:ONSEMIRAMTestBenchaddressParameter"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIGPIODataParameter")) != null)
                            {
                                ExportNodeParam["add:ONSEMIGPIODataParameter"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIRegisterMapParameter")) != null)
                            {
                                ExportNodeParam["add:ONSEMIRegisterMapParameter"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIXCVR6TEST1Parameter")) != null)
                            {
                                ExportNodeParam["add:ONSEMIXCVR6TEST1Parameter"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIXCVR6TEST2Parameter")) != null)
                            {
                                ExportNodeParam["add:ONSEMIXCVR6TEST2Parameter"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIXCVR6TEST3Parameter")) != null)
                            {
                                ExportNodeParam["add:ONSEMIXCVR6TEST3Parameter"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIXCVR6TEST4Parameter")) != null)
                            {
                                ExportNodeParam["add:ONSEMIXCVR6TEST4Parameter"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIODDDelay5AddressParameter")) != null)
                            {
                                // The ODDDelay groups are tested from 5 down to 1, each as
                                // address, test value and count. Delay 1 has only address and test
                                // value branches in this chain.
                                ExportNodeParam["add:ONSEMIODDDelay5AddressParameter"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIODDDelay5TestValueParameter")) != null)
                            {
                                ExportNodeParam["add:ONSEMIODDDelay5TestValueParameter"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIODDDelay5CountParameter")) != null)
                            {
                                ExportNodeParam["add:ONSEMIODDDelay5CountParameter"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIODDDelay4AddressParameter")) != null)
                            {
                                ExportNodeParam["add:ONSEMIODDDelay4AddressParameter"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIODDDelay4TestValueParameter")) != null)
                            {
                                ExportNodeParam["add:ONSEMIODDDelay4TestValueParameter"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIODDDelay4CountParameter")) != null)
                            {
                                ExportNodeParam["add:ONSEMIODDDelay4CountParameter"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIODDDelay3AddressParameter")) != null)
                            {
                                ExportNodeParam["add:ONSEMIODDDelay3AddressParameter"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIODDDelay3TestValueParameter")) != null)
                            {
                                ExportNodeParam["add:ONSEMIODDDelay3TestValueParameter"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIODDDelay3CountParameter")) != null)
                            {
                                ExportNodeParam["add:ONSEMIODDDelay3CountParameter"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIODDDelay2AddressParameter")) != null)
                            {
                                ExportNodeParam["add:ONSEMIODDDelay2AddressParameter"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIODDDelay2TestValueParameter")) != null)
                            {
                                ExportNodeParam["add:ONSEMIODDDelay2TestValueParameter"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIODDDelay2CountParameter")) != null)
                            {
                                ExportNodeParam["add:ONSEMIODDDelay2CountParameter"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIODDDelay1AddressParameter")) != null)
                            {
                                ExportNodeParam["add:ONSEMIODDDelay1AddressParameter"] = temp;
                            }
                            else if ((temp = textReader.GetAttribute("add:ONSEMIODDDelay1TestValueParameter")) != null)
                            {
                                ExportNodeParam["add:ONSEMIODDDelay1TestValueParameter"] = temp;
                            }
                            else
                            {
                                // Reached only when none of the attributes above is present on the
                                // element. It holds the end marker for the first pass.
                                if ((temp = textReader.GetAttribute("add:ONSEMIControlMethodTYPEntry")) != null)
                                {
                                    ExportNodeParam["add:ONSEMIControlMethodTYPEntry"] = temp;
                                    // Leaves the first pass with the reader positioned on this
                                    // element, so the second pass begins reading from the next
                                    // node.
                                    break;
                                }
                                // Any matched parameter element without a recognised attribute
                                // raises a warning box. The first pass then continues with the
                                // next node.
                                MessageBox.Show("WARNING: Unhandled Attribute Type -> " + temp + " !! Report Bug.", "Warning!", MessageBoxButtons.OK, MessageBoxIcon.Warning, sdkEvents);
                            }
                        }
                    }
                }
                // Upper bound for the third pass, taken from the register block's base address. It
                // stays 0 if no register block is found, and the third pass then stores nothing.
                int nNodesTotal = 0;
                // Index of the register entry currently being filled. It is part of every key
                // written in the third pass and advances only in the rf:showcustom3 branch.
                int nNodes = 0;
                // Second pass. It skips forward to the first rfg:registerblock start tag and reads
                // nothing else.
                while (textReader.Read())
                {
                    // Only the first register block is used, because the break below ends this
                    // pass on the first match.
                    if (textReader.Name == "rfg:registerblock")
                    {
                        if (textReader.NodeType == XmlNodeType.Element)
                        {
                            // If rf:baseaddress is absent, temp is null and the Substring call
                            // below throws. Control then goes to the catch block.
                            temp = textReader.GetAttribute("rf:baseaddress");
                            ExportNodeParam["rf:baseaddress"] = temp;
                            // The first two characters are dropped and the rest is parsed as
                            // hexadecimal. For example, "0x1A" gives "1A", which parses to 26. A
                            // value shorter than two characters, or with a non-hex digit after
                            // them, throws and ends extraction in the catch block.
                            nNodesTotal = int.Parse(temp.Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
                            // Stops the second pass at the block's start tag, so its child
                            // register fields are still ahead of the reader for the third pass.
                            break;
                        }
                    }
                }
                // Read is called before the count is compared, so one node is consumed even when
                // the count is already reached. The loop ends after nNodesTotal entries are
                // completed or when the stream ends.
                while (textReader.Read() && nNodes < nNodesTotal)
                {
                    // Only start tags of master register fields are examined. All other nodes,
                    // including their end tags, are skipped.
                    if (textReader.Name == "rfg:masterregisterfield" && textReader.NodeType == XmlNodeType.Element)
                    {
                        // As in the first pass, only the first attribute present in this order is
                        // stored per element. Several elements can therefore fill one entry before
                        // it is completed.
                        if ((temp = textReader.GetAttribute("rf:name")) != null)
                        {
                            // Keys have the form prefix, entry index, then a suffix naming the
                            // field. For example, entry 0's name goes under
                            // mw:meteoriteNmICCRespRegName0_InpRegNode and entry 1's under
                            // ...1_InpRegNode.
                            ExportNodeParam["mw:meteoriteNmICCRespRegName" + nNodes.ToString() + "_InpRegNode"] = temp;
                        }
                        else if ((temp = textReader.GetAttribute("rf:description")) != null)
                        {
                            ExportNodeParam["mw:meteoriteNmICCRespRegName" + nNodes.ToString() + "_InpRegDesc"] = temp;
                        }
                        else if ((temp = textReader.GetAttribute("rf:format")) != null)
                        {
                            ExportNodeParam["mw:meteoriteNmICCRespRegName" + nNodes.ToString() + "_InpRegFmt"] = temp;
                        }
                        else if ((temp = textReader.GetAttribute("rf:value")) != null)
                        {
                            ExportNodeParam["mw:meteoriteNmICCRespRegName" + nNodes.ToString() + "_InpRegVal"] = temp;
                        }
                        else if ((temp = textReader.GetAttribute("rf:position")) != null)
                        {
                            ExportNodeParam["mw:meteoriteNmICCRespRegName" + nNodes.ToString() + "_InpRegPos"] = temp;
                        }
                        else if ((temp = textReader.GetAttribute("rf:widthbits")) != null)
                        {
                            ExportNodeParam["mw:meteoriteNmICCRespRegName" + nNodes.ToString() + "_InpRegWidBits"] = temp;
                        }
                        else if ((temp = textReader.GetAttribute("rf:visibilityall")) != null)
                        {
                            ExportNodeParam["mw:meteoriteNmICCRespRegName" + nNodes.ToString() + "_InpRegVisAll"] = temp;
                        }
                        else if ((temp = textReader.GetAttribute("rf:editclass")) != null)
                        {
                            ExportNodeParam["mw:meteoriteNmICCRespRegName" + nNodes.ToString() + "_InpRegEditCls"] = temp;
                        }
                        else if ((temp = textReader.GetAttribute("rf:showcustom0")) != null)
                        {
                            // The rf:showcustom0 to rf:showcustom2 branches store flags for the
                            // current entry without advancing the index.
                            ExportNodeParam["mw:meteoriteNmICCRespRegName" + nNodes.ToString() + "_InpRegS0"] = temp;
                        }
                        else if ((temp = textReader.GetAttribute("rf:showcustom1")) != null)
                        {
                            ExportNodeParam["mw:meteoriteNmICCRespRegName" + nNodes.ToString() + "_InpRegS1"] = temp;
                        }
                        else if ((temp = textReader.GetAttribute("rf:showcustom2")) != null)
                        {
                            ExportNodeParam["mw:meteoriteNmICCRespRegName" + nNodes.ToString() + "_InpRegS2"] = temp;
                        }
                        else if ((temp = textReader.GetAttribute("rf:showcustom3")) != null)
                        {
                            // rf:showcustom3 is the attribute that closes an entry. An element
                            // reaching this branch stores its value, may fetch rf:showcustom4, and
                            // then moves the index on.
                            ExportNodeParam["mw:meteoriteNmICCRespRegName" + nNodes.ToString() + "_InpRegS3"] = temp;
                            // Only the exact string "true" triggers the search for rf:showcustom4.
                            // Any other value, such as "false" or "True", leaves the S4 key
                            // unwritten for this entry.
                            if (temp == "true")
                            {
                                // Reads forward one node at a time until a node carries
                                // rf:showcustom4. Nodes that do not carry it are skipped without
                                // being examined for other attributes.
                                do
                                {
                                    // Ends the search when the stream runs out. temp then keeps
                                    // its last value: "true" if not even one more node could be
                                    // read, otherwise null.
                                    if (!textReader.Read())
                                    {
                                        break;
                                    }
                                    // GetAttribute on a node that is not an element, such as
                                    // whitespace or an end tag, returns null, so the search simply
                                    // passes over it.
                                    temp = textReader.GetAttribute("rf:showcustom4");
                                } while (temp == null);
                                // Stored under the current entry index before that index is
                                // advanced. For example, entry 2 gets ...2_InpRegS4.
                                ExportNodeParam["mw:meteoriteNmICCRespRegName" + nNodes.ToString() + "_InpRegS4"] = temp;
                            }
                            // Completes the entry, so later attributes go under the next index.
                            // Once this reaches nNodesTotal, the loop condition stops the third
                            // pass.
                            nNodes++;
                        }
                        else
                        {
                            // A master register field with none of the listed attributes ends
                            // extraction here. A message is recorded and the method returns
                            // without an error box, leaving earlier entries in the dictionary.
                            exceptions += "Blank Register Block to save didn't occur\n";
                            return;
                        }
                    }
                }
            }
            catch { MessageBox.Show("ERROR: While Extracting Attribute " + temp + "! Report Bug.", "Error!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, sdkEvents); }
            // Reached after normal completion or after the catch block has shown its error. Either
            // way the caller sees whatever entries were written up to that point.
            return;
        }
    }
}
