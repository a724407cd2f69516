/*
 * Turns a main node's settings, held as a flat dictionary of strings keyed by setting name, into
 * an XML subtree under a root node that the caller supplies. One static method builds a MainNode
 * element. Only when the node type is "MAIN MENU" does it fill that element with attributes and a
 * fixed run of child sections: discovery, CSD, function assignment, raw registers, I2C bus, cross
 * switch, PWM receiver, PDM, GPIO input control, I2C DAC and I2C port. Values are copied as the
 * same strings, with no parsing or conversion here. Four more writes go to ExportImportUtility
 * helpers, which get the same dictionary, document and MainNode element, and two of those calls
 * depend on nNode.IsDemeter(). Child order in the output follows the order of the AppendChild
 * calls, so moving statements changes the document layout.
 */
using System.Collections.Generic;
using System.Xml;
using DortaTor.A2bSdk.Utility;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class MainNode_243x_Imex
    {
        /// <summary>
        /// Every value is read through the Dictionary indexer. Any key that this method or the
        /// chosen branches ask for must therefore be present, or a KeyNotFoundException stops the
        /// export partway. MainNode is appended to root before it is filled, so such a failure
        /// leaves a partly filled element in the caller's document. Which keys are needed depends
        /// on the branches taken: the CSD, cross switch and IsDemeter branches read extra keys only
        /// when selected. nNode is used only for its IsDemeter check and to pass to the function
        /// assignment writer.
        /// </summary>
        public static void WriteMainNodeNCDtoXML(Dictionary<string, string>  ExportNodeParam, string sVersion, ref XmlDocument xmlDoc, XmlNode root,
                                                 A2bNode.ADI_A2B_NODE nNode)
        {
            // main node tag
            XmlElement xmlCurrElem = xmlDoc.CreateElement("MainNode");

            // This append happens before the NodeType check, so every call adds a MainNode element
            // to root. For any NodeType other than "MAIN MENU" that element stays empty, with no
            // attributes or children.
            root.AppendChild(xmlCurrElem);
            // This is an exact, case-sensitive string comparison, and the whole export below runs
            // only for this value.
            if (ExportNodeParam["NodeType"] == "MAIN MENU")
            {
                // The Version attribute on MainNode comes from the sVersion argument, not from the
                // dictionary. The dictionary's own "Version" entry is written separately, inside
                // DiscoverySettings.
                xmlCurrElem.SetAttribute("Version", sVersion);
                // NodeType is written back as an attribute, so inside this branch the attribute
                // always holds "MAIN MENU".
                xmlCurrElem.SetAttribute("NodeType", ExportNodeParam["NodeType"]);
                // The chip and slot size values are copied as plain strings; whatever text the
                // dictionary holds becomes the attribute value.
                xmlCurrElem.SetAttribute("chipId", ExportNodeParam["chipId"]);
                xmlCurrElem.SetAttribute("chipType", ExportNodeParam["chipType"]);
                var TDMslotSizeBufer = ExportNodeParam["TDMslotSize"];
                xmlCurrElem.SetAttribute("TDMslotSize", ExportNodeParam["TDMslotSize"]);
                xmlCurrElem.SetAttribute("InputSlotSize", ExportNodeParam["InputSlotSize"]);
                xmlCurrElem.SetAttribute("OutputSlotSize", ExportNodeParam["OutputSlotSize"]);
                xmlCurrElem.SetAttribute("SPISlotSize", ExportNodeParam["SPISlotSize"]);

                // Write the Clock and Discovery section
                XmlElement xmlCurrElem1 = xmlDoc.CreateElement("DiscoverySettings");
                // DiscoverySettings gets one child element per value, and each child carries one
                // attribute named after its key. Four are Set elements, but the last one, for
                // CapMask, is a Status element, so a reader of this XML has to look for both
                // element names.
                xmlCurrElem.AppendChild(xmlCurrElem1);

                // xmlCurrElem2 is a scratch reference that is reassigned for each new child, here
                // and in most later sections. Reassigning it does not detach earlier elements,
                // because each one is appended before the variable moves on.
                XmlElement xmlCurrElem2;
                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem1.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("PLLControl", ExportNodeParam["PLLControl"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem1.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("Version", ExportNodeParam["Version"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem1.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("ControlReg", ExportNodeParam["ControlReg"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem1.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("IntStatus", ExportNodeParam["IntStatus"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Status");
                xmlCurrElem1.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("CapMask", ExportNodeParam["CapMask"]);

                // Write the Discovery section
                XmlElement xmlCurrElemCSD = xmlDoc.CreateElement("A2BsettingsCSD");
                // The CSD block uses lowercase "set" elements, while the other sections use "Set".
                // XML names are case-sensitive, so a reader must match each section's spelling.
                xmlCurrElem.AppendChild(xmlCurrElemCSD);

                XmlElement xmlCurrElemCSDSet; // reusable

                // Only the exact string "true" selects the predefined path. "True", "false" or any
                // other value goes to the else branch.
                bool usePreDefinedCsdSettings = (ExportNodeParam["usePreDefinedCsdSettings"] == "true");
                if (usePreDefinedCsdSettings == true)
                {
                    // The predefined path writes just this one element. None of the custom,
                    // multicast, retry or csdTimeout keys are read, so they need not exist in the
                    // dictionary.
                    xmlCurrElemCSDSet = xmlDoc.CreateElement("set");
                    xmlCurrElemCSD.AppendChild(xmlCurrElemCSDSet);
                    xmlCurrElemCSDSet.SetAttribute("usePreDefinedCsdSettings", ExportNodeParam["usePreDefinedCsdSettings"]);
                }
                else /* == false*/
                {
                    // In the else branch, the Custom, Multicast and Retry checks are separate if
                    // statements, not an else-if chain, so any number of the three blocks may run.
                    // Each block starts by writing its own usePreDefinedCsdSettings element. For
                    // example, when csdConfigType is "Custom" and csdRetryType is "Retry",
                    // usePreDefinedCsdSettings appears twice, and so do ResetCfgRetryDelay and
                    // ResetCfgRetryCount.
                    if (ExportNodeParam["csdConfigType"] == "Custom")
                    {
                        xmlCurrElemCSDSet = xmlDoc.CreateElement("set");
                        xmlCurrElemCSD.AppendChild(xmlCurrElemCSDSet);
                        xmlCurrElemCSDSet.SetAttribute("usePreDefinedCsdSettings", ExportNodeParam["usePreDefinedCsdSettings"]);

                        xmlCurrElemCSDSet = xmlDoc.CreateElement("set");
                        xmlCurrElemCSD.AppendChild(xmlCurrElemCSDSet);
                        xmlCurrElemCSDSet.SetAttribute("csdConfigType", ExportNodeParam["csdConfigType"]);

                        xmlCurrElemCSDSet = xmlDoc.CreateElement("set");
                        xmlCurrElemCSD.AppendChild(xmlCurrElemCSDSet);
                        xmlCurrElemCSDSet.SetAttribute("HoldConfigOnSoftSwitch", ExportNodeParam["HoldConfigOnSoftSwitch"]);

                        xmlCurrElemCSDSet = xmlDoc.CreateElement("set");
                        xmlCurrElemCSD.AppendChild(xmlCurrElemCSDSet);
                        xmlCurrElemCSDSet.SetAttribute("ResetCfgRetryDelay", ExportNodeParam["ResetCfgRetryDelay"]);

                        xmlCurrElemCSDSet = xmlDoc.CreateElement("set");
                        xmlCurrElemCSD.AppendChild(xmlCurrElemCSDSet);
                        xmlCurrElemCSDSet.SetAttribute("ResetCfgRetryCount", ExportNodeParam["ResetCfgRetryCount"]);

                        xmlCurrElemCSDSet = xmlDoc.CreateElement("set");
                        xmlCurrElemCSD.AppendChild(xmlCurrElemCSDSet);
                        xmlCurrElemCSDSet.SetAttribute("csdDiscoveryDelay", ExportNodeParam["csdDiscoveryDelay"]);

                        xmlCurrElemCSDSet = xmlDoc.CreateElement("set");
                        xmlCurrElemCSD.AppendChild(xmlCurrElemCSDSet);
                        xmlCurrElemCSDSet.SetAttribute("csdDiscoveryTimeout", ExportNodeParam["csdDiscoveryTimeout"]);
                    }

                    // csdMulticastType is read even when csdConfigType was not "Custom". So
                    // csdConfigType, csdMulticastType and csdRetryType must all exist whenever the
                    // predefined flag is not "true".
                    if (ExportNodeParam["csdMulticastType"] == "Multicast")
                    {
                        xmlCurrElemCSDSet = xmlDoc.CreateElement("set");
                        xmlCurrElemCSD.AppendChild(xmlCurrElemCSDSet);
                        xmlCurrElemCSDSet.SetAttribute("usePreDefinedCsdSettings", ExportNodeParam["usePreDefinedCsdSettings"]);

                        xmlCurrElemCSDSet = xmlDoc.CreateElement("set");
                        xmlCurrElemCSD.AppendChild(xmlCurrElemCSDSet);
                        xmlCurrElemCSDSet.SetAttribute("csdMulticastType", ExportNodeParam["csdMulticastType"]);

                        // Unlike the other CSD values, the eight destinations share one set
                        // element. The loop adds GPIOinputControl0CsdDestination through
                        // GPIOinputControl7CsdDestination as attributes of this single element.
                        xmlCurrElemCSDSet = xmlDoc.CreateElement("set");
                        xmlCurrElemCSD.AppendChild(xmlCurrElemCSDSet);
                        for (int i = 0; i < 8; i++)
                        {
                            xmlCurrElemCSDSet.SetAttribute("GPIOinputControl" + i + "CsdDestination", ExportNodeParam["GPIOinputControl" + i + "CsdDestination"]);
                        }
                    }

                    // This check runs whatever the two checks above decided; see the note on the
                    // Custom check for the repeated elements it can produce.
                    if (ExportNodeParam["csdRetryType"] == "Retry")
                    {
                        xmlCurrElemCSDSet = xmlDoc.CreateElement("set");
                        xmlCurrElemCSD.AppendChild(xmlCurrElemCSDSet);
                        xmlCurrElemCSDSet.SetAttribute("usePreDefinedCsdSettings", ExportNodeParam["usePreDefinedCsdSettings"]);

                        xmlCurrElemCSDSet = xmlDoc.CreateElement("set");
                        xmlCurrElemCSD.AppendChild(xmlCurrElemCSDSet);
                        xmlCurrElemCSDSet.SetAttribute("csdRetryType", ExportNodeParam["csdRetryType"]);

                        xmlCurrElemCSDSet = xmlDoc.CreateElement("set");
                        xmlCurrElemCSD.AppendChild(xmlCurrElemCSDSet);
                        xmlCurrElemCSDSet.SetAttribute("csdRetryInterval", ExportNodeParam["csdRetryInterval"]);

                        xmlCurrElemCSDSet = xmlDoc.CreateElement("set");
                        xmlCurrElemCSD.AppendChild(xmlCurrElemCSDSet);
                        xmlCurrElemCSDSet.SetAttribute("ResetCfgRetryDelay", ExportNodeParam["ResetCfgRetryDelay"]);

                        xmlCurrElemCSDSet = xmlDoc.CreateElement("set");
                        xmlCurrElemCSD.AppendChild(xmlCurrElemCSDSet);
                        xmlCurrElemCSDSet.SetAttribute("ResetCfgRetryCount", ExportNodeParam["ResetCfgRetryCount"]);
                    }

                    // csdTimeout is written on every path that is not predefined. If none of the
                    // three type checks matched, it is the only element in A2BsettingsCSD.
                    xmlCurrElemCSDSet = xmlDoc.CreateElement("set");
                    xmlCurrElemCSD.AppendChild(xmlCurrElemCSDSet);
                    xmlCurrElemCSDSet.SetAttribute("csdTimeout", ExportNodeParam["csdTimeout"]);
                }

                // Write the function assignment section
                ExportImportUtility.WriteFuncAssignSettingsToXml(ExportNodeParam, ref xmlDoc, xmlCurrElem, nNode);

                // The function assignment helper called just above writes into MainNode before
                // this point, so whatever it adds sits between A2BsettingsCSD and Raw in child
                // order. Raw then holds register-level values as Set elements with one attribute
                // each, plus the nested I2C bus section.
                XmlElement xmlCurrElem3 = xmlDoc.CreateElement("Raw");
                xmlCurrElem.AppendChild(xmlCurrElem3);
                
                // data section 
                XmlElement xmlCurrElem4; // reusable

                // xmlCurrElem4 is first the scratch Set for Raw. Later it is reassigned to whole
                // section elements (I2CbusCommandSettings, XswitchSettings). Earlier elements stay
                // in the tree because each one is appended before the variable is reused.
                xmlCurrElem4 = xmlDoc.CreateElement("Set");
                xmlCurrElem3.AppendChild(xmlCurrElem4);
                xmlCurrElem4.SetAttribute("ClockDiscoveryControl", ExportNodeParam["ClockDiscoveryControl"]);

                xmlCurrElem4 = xmlDoc.CreateElement("Set");
                xmlCurrElem3.AppendChild(xmlCurrElem4);
                xmlCurrElem4.SetAttribute("I2CConfigurationRegister", ExportNodeParam["I2CConfigurationRegister"]);

                xmlCurrElem4 = xmlDoc.CreateElement("Set");
                xmlCurrElem3.AppendChild(xmlCurrElem4);
                xmlCurrElem4.SetAttribute("Bus_Revision", ExportNodeParam["Bus_Revision"]);

                xmlCurrElem4 = xmlDoc.CreateElement("Set");
                xmlCurrElem3.AppendChild(xmlCurrElem4);
                xmlCurrElem4.SetAttribute("I2cGeneralCalladd", ExportNodeParam["I2cGeneralCalladd"]);

                xmlCurrElem4 = xmlDoc.CreateElement("Set");
                xmlCurrElem3.AppendChild(xmlCurrElem4);
                xmlCurrElem4.SetAttribute("HwGeneralCalladd", ExportNodeParam["HwGeneralCalladd"]);

                xmlCurrElem4 = xmlDoc.CreateElement("Set");
                xmlCurrElem3.AppendChild(xmlCurrElem4);
                xmlCurrElem4.SetAttribute("SlaveMemoryProtection", ExportNodeParam["SlaveMemoryProtection"]);

                xmlCurrElem4 = xmlDoc.CreateElement("Set");
                xmlCurrElem3.AppendChild(xmlCurrElem4);
                xmlCurrElem4.SetAttribute("MasterMemoryProtection", ExportNodeParam["MasterMemoryProtection"]);

                xmlCurrElem4 = xmlDoc.CreateElement("Set");
                xmlCurrElem3.AppendChild(xmlCurrElem4);
                xmlCurrElem4.SetAttribute("I2cTimeout", ExportNodeParam["I2cTimeout"]);

                xmlCurrElem4 = xmlDoc.CreateElement("Set");
                xmlCurrElem3.AppendChild(xmlCurrElem4);
                xmlCurrElem4.SetAttribute("mstI2CConfig", ExportNodeParam["mstI2CConfig"]);

                xmlCurrElem4 = xmlDoc.CreateElement("Set");
                xmlCurrElem3.AppendChild(xmlCurrElem4);
                xmlCurrElem4.SetAttribute("cachedDiscControl", ExportNodeParam["cachedDiscControl"]);

                xmlCurrElem4 = xmlDoc.CreateElement("Set");
                xmlCurrElem3.AppendChild(xmlCurrElem4);
                xmlCurrElem4.SetAttribute("timeStampPin", ExportNodeParam["timeStampPin"]);

                xmlCurrElem4 = xmlDoc.CreateElement("Set");
                xmlCurrElem3.AppendChild(xmlCurrElem4);
                xmlCurrElem4.SetAttribute("sampleTimeStampRate", ExportNodeParam["sampleTimeStampRate"]);

                xmlCurrElem4 = xmlDoc.CreateElement("Set");
                xmlCurrElem3.AppendChild(xmlCurrElem4);
                xmlCurrElem4.SetAttribute("syncTimeStampRate", ExportNodeParam["syncTimeStampRate"]);

                xmlCurrElem4 = xmlDoc.CreateElement("Set");
                xmlCurrElem3.AppendChild(xmlCurrElem4);
                xmlCurrElem4.SetAttribute("DspEnable", ExportNodeParam["DspEnable"]);

                // I2C bus section
                XmlElement xmlCurrElem5 = xmlDoc.CreateElement("A2BsettingsI2Cbus");
                // A2BsettingsI2Cbus is nested inside Raw, not directly under MainNode like the
                // sections that follow.
                xmlCurrElem3.AppendChild(xmlCurrElem5);

                // The three slave sorting and protection values go into an Item child. The bus
                // speed and timeout below are Sets placed directly under A2BsettingsI2Cbus. Moving
                // a key between these two levels changes where it appears in the output.
                XmlElement xmlCurrElem6 = xmlDoc.CreateElement("Item");
                xmlCurrElem5.AppendChild(xmlCurrElem6);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem6.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("SlaveI2CSorting", ExportNodeParam["SlaveI2CSorting"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem6.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("SlaveI2CSortingMemoryOffset", ExportNodeParam["SlaveI2CSortingMemoryOffset"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem6.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("SlaveMemoryProtectionMask", ExportNodeParam["SlaveMemoryProtectionMask"]);

                // This is appended to xmlCurrElem5, not xmlCurrElem6, so this Set and the
                // I2cBusTimeout Set are siblings of the Item element.
                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem5.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("I2cBusSpeed", ExportNodeParam["I2cBusSpeed"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem5.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("I2cBusTimeout", ExportNodeParam["I2cBusTimeout"]);

                // I2C bus Command settings section
                xmlCurrElem4 = xmlDoc.CreateElement("I2CbusCommandSettings");
                // This section is a direct child of MainNode and follows Raw.
                xmlCurrElem.AppendChild(xmlCurrElem4);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem4.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("SlaveGpio1Controls", ExportNodeParam["SlaveGpio1Controls"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem4.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("SlaveGpio2Controls", ExportNodeParam["SlaveGpio2Controls"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem4.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("SlaveGpio3Controls", ExportNodeParam["SlaveGpio3Controls"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem4.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("SlaveGpio4Controls", ExportNodeParam["SlaveGpio4Controls"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem4.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("SlaveGpio5Controls", ExportNodeParam["SlaveGpio5Controls"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem4.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("SoftSwitchCtrl", ExportNodeParam["SoftSwitchCtrl"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem4.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("I2CBusSleepCtl", ExportNodeParam["I2CBusSleepCtl"]);

                // Cross switch settings
                xmlCurrElem4 = xmlDoc.CreateElement("XswitchSettings");
                xmlCurrElem.AppendChild(xmlCurrElem4);

                // The dictionary value for each key here selects a cross switch mode. The loop
                // below writes one Set per key in array order, so the order of these entries fixes
                // the order of the Set elements.
                string[] crossSwitchKeys =
                {
                    "crossSwitch1MasterUpstreamRX",
                    "crossSwitch1upstreamI2SSlot0",
                    "crossSwitch1MasterDownstreamTX",
                    "crossSwitch1DownstreamI2SSlot1",
                    "crossSwitch2MasterUpstreamRX",
                    "crossSwitch2upstreamI2SSlot2",
                    "crossSwitch2MasterDownstreamTX",
                    "crossSwitch2DownstreamI2SSlot3"
                };

                // For each key, the mode value decides which extra keys are read; each extra key
                // is the loop key with a suffix added.
                foreach (string crossSwitchKey in crossSwitchKeys)
                {
                    xmlCurrElem2 = xmlDoc.CreateElement("Set");
                    xmlCurrElem4.AppendChild(xmlCurrElem2);
                    xmlCurrElem2.SetAttribute(crossSwitchKey, ExportNodeParam[crossSwitchKey]);

                    // For example, if "crossSwitch2MasterUpstreamRX" maps to "Master Cross
                    // Switch", the element gets Slot and Channel from
                    // "crossSwitch2MasterUpstreamRXSlot" and
                    // "crossSwitch2MasterUpstreamRXChannel". Any other mode value writes only the
                    // key attribute. In that case the extra keys are not read, so they may be
                    // absent.
                    if (ExportNodeParam[crossSwitchKey] == "Master Cross Switch")
                    {
                        xmlCurrElem2.SetAttribute("Slot", ExportNodeParam[crossSwitchKey + "Slot"]);
                        xmlCurrElem2.SetAttribute("Channel", ExportNodeParam[crossSwitchKey + "Channel"]);
                    }
                    else if (ExportNodeParam[crossSwitchKey] == "Alternate Cross Switch")
                    {
                        // Alternate mode needs only the key with "Source" added. The attribute
                        // names Slot, Channel and Source are the same on every Set, so a reader
                        // tells them apart by the other attribute, the one named after the key.
                        xmlCurrElem2.SetAttribute("Source", ExportNodeParam[crossSwitchKey + "Source"]);
                    }
                }

                // These three values come after all eight cross switch entries and are always
                // written, whatever the modes above.
                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem4.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("crossSwitch1Pdm0MulticastDestinations", ExportNodeParam["crossSwitch1Pdm0MulticastDestinations"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem4.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("crossSwitch2Pdm1MulticastDestinations", ExportNodeParam["crossSwitch2Pdm1MulticastDestinations"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem4.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("TDMOutSource", ExportNodeParam["TDMOutSource"]);

                // PWM RX Port
                XmlElement xmlCurrElem14 = xmlDoc.CreateElement("PWMRXportSettings");
                // These are PWM receiver values, each a Set with one attribute. This section is
                // separate from the later WritePwmSettingsToXml call.
                xmlCurrElem.AppendChild(xmlCurrElem14);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem14.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("pwmReceiverControl", ExportNodeParam["pwmReceiverControl"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem14.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("pwmAverageFramePeriod", ExportNodeParam["pwmAverageFramePeriod"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem14.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("pwmAverageRogPeriod", ExportNodeParam["pwmAverageRogPeriod"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem14.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("pwmMeasuredPulseWidth", ExportNodeParam["pwmMeasuredPulseWidth"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem14.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("pwmPulseStretcherFactorPeak", ExportNodeParam["pwmPulseStretcherFactorPeak"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem14.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("pwmTimebase", ExportNodeParam["pwmTimebase"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem14.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("pwmScaleMinValue", ExportNodeParam["pwmScaleMinValue"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem14.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("pwmScaleMaxValue", ExportNodeParam["pwmScaleMaxValue"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem14.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("pwmActiveTransition", ExportNodeParam["pwmActiveTransition"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem14.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("DitherEdgeSettings", ExportNodeParam["DitherEdgeSettings"]);

                // PDM settings
                XmlElement xmlCurrElem2A = xmlDoc.CreateElement("PDMSettings");
                // Each PDM value is copied from the dictionary key of the same name into its own
                // Set. Keys must match the dictionary spelling exactly, including
                // pdmVadRatePosativeToNegative.
                xmlCurrElem.AppendChild(xmlCurrElem2A);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem2A.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("pdmMasterClockDivider", ExportNodeParam["pdmMasterClockDivider"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem2A.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("pdmClockRatio", ExportNodeParam["pdmClockRatio"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem2A.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("pdmDcFilterShift", ExportNodeParam["pdmDcFilterShift"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem2A.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("pdmFilterBpf", ExportNodeParam["pdmFilterBpf"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem2A.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("pdmFilterSinc2", ExportNodeParam["pdmFilterSinc2"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem2A.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("pdmFirOrIirFilter", ExportNodeParam["pdmFirOrIirFilter"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem2A.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("pdmFiltBypass", ExportNodeParam["pdmFiltBypass"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem2A.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("pdmInputClockPhase", ExportNodeParam["pdmInputClockPhase"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem2A.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("pdmLowCutoffFreq", ExportNodeParam["pdmLowCutoffFreq"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem2A.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("pdmUpdateFreq", ExportNodeParam["pdmUpdateFreq"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem2A.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("pdmUpdateFreqDs", ExportNodeParam["pdmUpdateFreqDs"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem2A.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("pdmMultiChannelSelect", ExportNodeParam["pdmMultiChannelSelect"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem2A.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("pdmVadControl0", ExportNodeParam["pdmVadControl0"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem2A.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("pdmVadControl1", ExportNodeParam["pdmVadControl1"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem2A.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("pdmVadDecimationRate", ExportNodeParam["pdmVadDecimationRate"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem2A.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("pdmVadThresholdPositive", ExportNodeParam["pdmVadThresholdPositive"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem2A.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("pdmVadThresholdNegative", ExportNodeParam["pdmVadThresholdNegative"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem2A.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("pdmVadRatePosativeToNegative", ExportNodeParam["pdmVadRatePosativeToNegative"]);

                // GPIO Input Control
                XmlElement xmlCurrElem8 = xmlDoc.CreateElement("GPIOinputControlSettings");
                xmlCurrElem.AppendChild(xmlCurrElem8);

                // This loop builds eight groups, i from 0 to 7. Each group is its own element
                // holding two Sets, one for the byte and one for its source bit mask, plus a
                // nested multicast element. That makes ten keys per i and eighty in all.
                for (int i = 0; i < 8; i++)
                {
                    // The index is part of the element name itself, so each group has a different
                    // element name rather than one shared name with an index attribute.
                    XmlElement xmlCurrElem9 = xmlDoc.CreateElement("GPIOinputControlByte" + i + "Settings");
                    xmlCurrElem8.AppendChild(xmlCurrElem9);

                    XmlElement xmlCurrElemA = xmlDoc.CreateElement("Set");
                    xmlCurrElem9.AppendChild(xmlCurrElemA);
                    xmlCurrElemA.SetAttribute("GPIOinputControlByte" + i, ExportNodeParam["GPIOinputControlByte" + i]);

                    xmlCurrElemA = xmlDoc.CreateElement("Set");
                    xmlCurrElem9.AppendChild(xmlCurrElemA);
                    xmlCurrElemA.SetAttribute("GPIOinputControlByte" + i + "SourceBitMask", ExportNodeParam["GPIOinputControlByte" + i + "SourceBitMask"]);

                    // This element's name uses Group rather than Byte. For i = 3 it is
                    // GPIOinputControlGroup3MultiCastSettings, placed inside
                    // GPIOinputControlByte3Settings.
                    XmlElement xmlCurrElemB = xmlDoc.CreateElement("GPIOinputControlGroup" + i + "MultiCastSettings");
                    xmlCurrElem9.AppendChild(xmlCurrElemB);

                    // This Set is created once per group, before the inner loop, so every j value
                    // for this i lands on this one element.
                    XmlElement xmlCurrElemC = xmlDoc.CreateElement("Set");
                    xmlCurrElemB.AppendChild(xmlCurrElemC);
                    // All eight destinations for group i become attributes of that single Set. For
                    // i = 2 and j = 5, the attribute name and the dictionary key are both
                    // "GPIOinputControl2MultiCastDestinations5".
                    for (int j = 0; j < 8; j++)
                    {
                        xmlCurrElemC.SetAttribute("GPIOinputControl" + i + "MultiCastDestinations" + j, ExportNodeParam["GPIOinputControl" + i + "MultiCastDestinations" + j]);
                    }
                }

                // I2C DAC Parameters
                XmlElement xmlCurrElem11 = xmlDoc.CreateElement("I2CdacSettings");
                // Output order follows append order, so I2CdacSettings comes before
                // I2CportSettings in MainNode.
                xmlCurrElem.AppendChild(xmlCurrElem11);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem11.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("I2CdacConfig", ExportNodeParam["I2CdacConfig"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem11.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("I2CdacAddress", ExportNodeParam["I2CdacAddress"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem11.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("I2CdacClaimPort", ExportNodeParam["I2CdacClaimPort"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem11.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("I2CdacTransferPriority", ExportNodeParam["I2CdacTransferPriority"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem11.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("demDac0Control", ExportNodeParam["demDac0Control"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem11.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("I2CdacClkdiv", ExportNodeParam["I2CdacClkdiv"]);

                // I2C port Settings
                XmlElement xmlCurrElem10 = xmlDoc.CreateElement("I2CportSettings");
                // The port values are written as Sets in this order: master config, address, claim
                // port and three rates, then the same six for the slave, then the two subaddress
                // sizes, then one transfer priority.
                xmlCurrElem.AppendChild(xmlCurrElem10);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem10.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("I2CMasterConfig", ExportNodeParam["I2CMasterConfig"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem10.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("I2CMasterAddress", ExportNodeParam["I2CMasterAddress"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem10.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("I2CMasterClaimPort", ExportNodeParam["I2CMasterClaimPort"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem10.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("I2CMasterStandardRate", ExportNodeParam["I2CMasterStandardRate"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem10.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("I2CMasterFastRate", ExportNodeParam["I2CMasterFastRate"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem10.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("I2CMasterFastPlusRate", ExportNodeParam["I2CMasterFastPlusRate"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem10.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("I2CSlaveConfig", ExportNodeParam["I2CSlaveConfig"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem10.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("I2CSlaveAddress", ExportNodeParam["I2CSlaveAddress"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem10.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("I2CSlaveClaimPort", ExportNodeParam["I2CSlaveClaimPort"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem10.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("I2CSlaveStandardRate", ExportNodeParam["I2CSlaveStandardRate"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem10.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("I2CSlaveFastRate", ExportNodeParam["I2CSlaveFastRate"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem10.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("I2CSlaveFastPlusRate", ExportNodeParam["I2CSlaveFastPlusRate"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem10.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("I2CMasterRatei2CSubaddressSize", ExportNodeParam["I2CMasterRatei2CSubaddressSize"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem10.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("I2CSlaveRatei2CSubaddressSize", ExportNodeParam["I2CSlaveRatei2CSubaddressSize"]);

                xmlCurrElem2 = xmlDoc.CreateElement("Set");
                xmlCurrElem10.AppendChild(xmlCurrElem2);
                xmlCurrElem2.SetAttribute("I2CportTransferPriority", ExportNodeParam["I2CportTransferPriority"]);

                // Write the SPI section
                if (nNode.IsDemeter())
                {
                    // This runs only when IsDemeter() is true. Otherwise the SPI helper is not
                    // called at all, and this method produces no SPI output.
                    ExportImportUtility.WriteSPISettingstoXML(ExportNodeParam, ref xmlDoc, xmlCurrElem);
                }

                // Write the XBAR section
                ExportImportUtility.WriteXbarSettingsToXML(ExportNodeParam, ref xmlDoc, xmlCurrElem);

                // Write the Vmtr section
                if (nNode.IsDemeter())
                {
                    // The four helper calls all receive MainNode as their parent and run in this
                    // order: SPI (when IsDemeter is true), XBAR (always), Vmtr (same IsDemeter
                    // check) and PWM (always). All of them run after the sections written inline
                    // above.
                    ExportImportUtility.WriteVmtrSettingsToXml(ExportNodeParam, ref xmlDoc, xmlCurrElem);
                }

                // Write the PWM section
                ExportImportUtility.WritePwmSettingsToXml(ExportNodeParam, ref xmlDoc, xmlCurrElem);
            }
        }
    }
}
