/*
 * Serializes A2B node settings in two forms: the XML writers add a named container element under a
 * caller-supplied parent and fill it with XmlPageElem children whose attributes are copied by key
 * from a string dictionary, while the C writers append program_to_register statements or
 * declarations to a text buffer passed by reference. Dictionary lookups use the indexer, so a
 * missing key throws KeyNotFoundException partway through, leaving the elements already appended
 * in the document. The function-assignment writer also stores its node in the class-level node
 * field and takes its pin count from the class-level IO_Mapping_Table.
 */
using System.Reflection;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.ImportExport;
using DortaTor.A2bSdk.RegModel;
using System.Collections.Generic;
using System.Data;
using System.Xml;

namespace DortaTor.A2bSdk.Utility
{
    public static partial class ExportImportUtility
    {
        /// <summary>
        /// Writes eight XmlPageElem children in a fixed order: TLCtrl, PWMCtrl, SlotRate and
        /// TargetNode each alone, then SlotEn, SlotMask, SlotOffset and UpstxMask each as a 03/47
        /// pair in one element. Values are copied as strings unchanged, so their formatting is the
        /// caller's.
        /// </summary>
        public static void WritePwmSettingsToXml(Dictionary<string, string> ExportNodeParam, ref XmlDocument xmlDoc, XmlNode root)
        {
            // All children go under this section container rather than directly under root, and
            // each is appended before its attributes are set, which works because the attributes
            // land on the already attached element.
            var root2 = xmlDoc.CreateElement("A2B_PWM_SETTINGS");
            root.AppendChild(root2);

            var xmlPageElem = xmlDoc.CreateElement("XmlPageElem");
            root2.AppendChild(xmlPageElem);

            xmlPageElem.SetAttribute("TLCtrl", ExportNodeParam["TLCtrl"]);
            var xmlPageElem2 = xmlDoc.CreateElement("XmlPageElem");
            root2.AppendChild(xmlPageElem2);

            xmlPageElem2.SetAttribute("PWMCtrl", ExportNodeParam["PWMCtrl"]);
            var xmlPageElem3 = xmlDoc.CreateElement("XmlPageElem");
            root2.AppendChild(xmlPageElem3);

            xmlPageElem3.SetAttribute("SlotRate", ExportNodeParam["SlotRate"]);
            var xmlPageElem4 = xmlDoc.CreateElement("XmlPageElem");
            root2.AppendChild(xmlPageElem4);

            xmlPageElem4.SetAttribute("TargetNode", ExportNodeParam["TargetNode"]);
            var xmlPageElem5 = xmlDoc.CreateElement("XmlPageElem");
            root2.AppendChild(xmlPageElem5);

            xmlPageElem5.SetAttribute("SlotEn03", ExportNodeParam["SlotEn03"]);
            xmlPageElem5.SetAttribute("SlotEn47", ExportNodeParam["SlotEn47"]);
            var xmlPageElem6 = xmlDoc.CreateElement("XmlPageElem");
            root2.AppendChild(xmlPageElem6);

            xmlPageElem6.SetAttribute("SlotMask03", ExportNodeParam["SlotMask03"]);
            xmlPageElem6.SetAttribute("SlotMask47", ExportNodeParam["SlotMask47"]);
            var xmlPageElem7 = xmlDoc.CreateElement("XmlPageElem");
            root2.AppendChild(xmlPageElem7);

            xmlPageElem7.SetAttribute("SlotOffset03", ExportNodeParam["SlotOffset03"]);
            xmlPageElem7.SetAttribute("SlotOffset47", ExportNodeParam["SlotOffset47"]);
            var xmlPageElem8 = xmlDoc.CreateElement("XmlPageElem");
            root2.AppendChild(xmlPageElem8);

            xmlPageElem8.SetAttribute("UpstxMask03", ExportNodeParam["UpstxMask03"]);
            xmlPageElem8.SetAttribute("UpstxMask47", ExportNodeParam["UpstxMask47"]);
        }

        public static void WriteFuncAssignSettingsToXml(Dictionary<string, string> ExportNodeParam, ref XmlDocument xmlDoc, XmlNode root, ADI_A2B_NODE nNode)
        {
            var root2 = xmlDoc.CreateElement("A2B_PIN_FUNC_ASSIGN");
            root.AppendChild(root2);

            // Stores nNode in the class-level node field before the pin loop, so any code reading
            // that field during or after this call sees this node.
            node = nNode;
            // One XmlPageElem per row of IO_Mapping_Table, with the row index used as the pin
            // index; an empty table yields no pin elements, only the trailing ENABLE element.
            for (int i = 0; i < IO_Mapping_Table.Rows.Count; i++)
            {
                var xmlPageElem = xmlDoc.CreateElement("XmlPageElem");
                root2.AppendChild(xmlPageElem);

                // Attribute names and dictionary keys are the same strings: a pin named P gives
                // "P_function" and "P_iomapping". GetPinNameFromIndex is called four times per
                // row.
                xmlPageElem.SetAttribute(GetPinNameFromIndex(i, nNode) + "_function", ExportNodeParam[GetPinNameFromIndex(i, nNode) + "_function"]);
                xmlPageElem.SetAttribute(GetPinNameFromIndex(i, nNode) + "_iomapping", ExportNodeParam[GetPinNameFromIndex(i, nNode) + "_iomapping"]);
            }

            var xmlPageElem2 = xmlDoc.CreateElement("XmlPageElem");
            root2.AppendChild(xmlPageElem2);

            // ENABLE is written once, after all pins, in its own element.
            xmlPageElem2.SetAttribute("ENABLE", ExportNodeParam["ENABLE"]);
        }

        /// <summary>
        /// Each statement ORs fields shifted to their bit positions, and ToString("d") writes
        /// numeric fields as decimal. For example, nSPIMode 1, nCPOL 0, nCPHA 1 and nClkDivFactor 2
        /// give "(1 &lt;&lt; 7) | (0 &lt;&lt; 6) | (1 &lt;&lt; 5) | (2 &lt;&lt; 3)". Values are not
        /// masked or range-checked before being written.
        /// </summary>
        public static void WriteSpiSettingsToC(A2B_SPI_SETTINGS oSpiSettings, ref string datContent)
        {
            // These local copies are used only in the SS0 decision below.
            byte nMstrSS = oSpiSettings.nMstrSS0En;
            byte nMstrSSE1En = oSpiSettings.nMstrSS1En;
            byte nMstrSSE2En = oSpiSettings.nMstrSS2En;
            datContent += "\r\n// SPI Bus Master Configuration SPI_CFG";
            datContent += "\r\n// Selects which SSx pins are enabled for master";
            datContent += "\r\nprogram_to_register(A2B_REG_SPI_CFG, ";
            datContent += "((" + oSpiSettings.nSPIMode.ToString("d") + " << 7) | \t// MASTER_MODE";
            datContent += "\r\n (" + oSpiSettings.nCPOL.ToString("d") + " << 6) |  \t// CPOL";
            datContent += "\r\n (" + oSpiSettings.nCPHA.ToString("d") + " << 5) |  \t// CPHA";
            datContent += "\r\n (" + oSpiSettings.nClkDivFactor.ToString("d") + " << 3) |  \t// CLK_DIV";
            datContent += "\r\n (" + oSpiSettings.nMstrSS2En.ToString("d") + " << 2) |  \t// MASTER_SS2_SEL";
            datContent += "\r\n (" + oSpiSettings.nMstrSS1En.ToString("d") + " << 1) |  	// MASTER_SS1_SEL";

            // MASTER_SS0_SEL is forced to 1 when master mode is 0 and either SS0 is enabled or
            // none of SS0 to SS2 is. For example, mode 0 with SS0, SS1 and SS2 all 0 writes 1,
            // mode 0 with SS0 0 and SS1 1 writes 0, and mode 1 with SS0 0 writes 0 whatever the
            // others are.
            if ((oSpiSettings.nSPIMode == 0) && ((nMstrSS == 1) || ((nMstrSS == 0) && (nMstrSSE2En == 0) && (nMstrSSE1En == 0))))
            {
                // Only this branch appends an extra line break, so the text before the
                // SPI_GENERAL_CFG comment has one more blank line here than in the other branch.
                datContent += "\r\n ((1)  << 0)));  	// MASTER_SS0_SEL ";
                datContent += "\r\n";
            }
            else
            {
                datContent += "\r\n ((" + oSpiSettings.nMstrSS0En.ToString("d") + ") << 0)));  	// MASTER_SS0_SEL ";
            }
            datContent += "\r\n// SPI Bus Slave Configuration SPI_GENERAL_CFG";
            datContent += "\r\nprogram_to_register(A2B_REG_SPI_GENERAL_CFG, ";
            datContent += "((" + oSpiSettings.nGpioSelect.ToString("d") + " << 2) |  	// GPIO_SELECT";
            datContent += "\r\n (" + oSpiSettings.nGpioEn.ToString("d") + " << 1) |  	// GPIO_EN";
            datContent += "\r\n (" + oSpiSettings.nFDSize.ToString("d") + " << 0)));  	// FD_SIZE ";
            datContent += "\r\n";
            datContent += "\r\n// SPI Slave Regulation Configuration SPI_CONTROL";
            datContent += "\r\nprogram_to_register(A2B_REG_SPI_CONTROL, ";
            datContent += "((" + oSpiSettings.nFDTargetNode.ToString("d") + " << 4) |  	// FD_TARGET_NODE";
            datContent += "\r\n (" + oSpiSettings.nTargetSSel.ToString("d") + " << 2) |  	// TARGET_SSEL";
            // Boolean flags go through A2bExportManager.function_EnableDisable instead of
            // ToString, here and for all seven SPI_INTERRUPT bits from 6 down to 0.
            datContent += "\r\n (" + ImportExport.A2bExportManager.function_EnableDisable(oSpiSettings.bFDClkStretchEn) + " << 1)));  	// FD_CLK_STRETCH_EN";
            datContent += "\r\n";
            datContent += "\r\n// SPI Interrupt Configuration SPI_INTERRUPT";
            datContent += "\r\nprogram_to_register(A2B_REG_SPI_INTERRUPT, ";
            datContent += "((" + ImportExport.A2bExportManager.function_EnableDisable(oSpiSettings.oSpiIntSettings.bFifoUnderflow) + " << 6) |  	// FIFO_UNDERFLOW";
            datContent += "\r\n (" + ImportExport.A2bExportManager.function_EnableDisable(oSpiSettings.oSpiIntSettings.bFifoOverflow) + " << 5) |  	// FIFO_OVERFLOW";
            datContent += "\r\n (" + ImportExport.A2bExportManager.function_EnableDisable(oSpiSettings.oSpiIntSettings.bBadCommand) + " << 4) |  	// BAD_COMMAND";
            datContent += "\r\n (" + ImportExport.A2bExportManager.function_EnableDisable(oSpiSettings.oSpiIntSettings.bDataTunnel) + " << 3) |  	// DATA_TUNNEL";
            datContent += "\r\n (" + ImportExport.A2bExportManager.function_EnableDisable(oSpiSettings.oSpiIntSettings.bSpiRemoteI2cAccess) + " << 2) |  	// SPI_REMOTE_I2C_ACCESS";
            datContent += "\r\n (" + ImportExport.A2bExportManager.function_EnableDisable(oSpiSettings.oSpiIntSettings.bSpiRemoteRegAccess) + " << 1) |  	// SPI_REMOTE_REG_ACCESS";
            datContent += "\r\n (" + ImportExport.A2bExportManager.function_EnableDisable(oSpiSettings.oSpiIntSettings.bSpiDone) + " << 0)));  	// SPI_DONE";

            datContent += "\r\n";
            datContent += "\r\n// SPI DATA CONTROL";
            datContent += "\r\nprogram_to_register(A2B_REG_SPI_DATA_CTL, ";
            datContent += "((" + oSpiSettings.bDTEnable.ToString("d") + " << 7) | 	// DT_EN";
            // The value's ToString() text is appended to an AD242xx enum prefix, with
            // "TunnelPosition_" added for the position, so that text must match a constant name in
            // those enums.
            datContent += "\r\n  (AD242xx::TunnelOwnership_Enum::" + oSpiSettings.eTunnelOwnership.ToString() + " << 5) | 	// TUNNEL_OWNER";
            datContent += "\r\n  (AD242xx::TunnelPosition_Enum::TunnelPosition_" + oSpiSettings.eTunnelPos.ToString() + " << 4) | 	// TUNNEL_POS";
            datContent += "\r\n  (" + oSpiSettings.nDTDwnstrmSlots.ToString("d") + " << 2)));	// DT_DWNSTRM_SLOTS";
            datContent += "\r\n";
            datContent += "\r\n// DATA DOWNSTREAM CONTROL";
            datContent += "\r\nprogram_to_register(A2B_REG_SPI_DATA_DWSTRM_CTL, ";
            datContent += "((" + oSpiSettings.nDTDwnstrmOffset.ToString("d") + " << 2) | 	// DT_DWNSTRM_OFFSET";
            datContent += "\r\n  (" + oSpiSettings.nDTUpstrmSlots.ToString("d") + " << 0)));  	// DT_UPSTRM_SLOTS";
            datContent += "\r\n";
            datContent += "\r\n// DATA UPSTREAM CONTROL";
            datContent += "\r\nprogram_to_register(A2B_REG_SPI_DATA_UPSTRM_CTL, ";
            datContent += "((" + oSpiSettings.nDTUpstrmOffset.ToString("d") + " << 3)));  	// DT_UPSTRM_OFFSET";
            datContent += "\r\n";
        }

        /// <summary>
        /// GetFields() returns the public fields in reflection order, and that order sets the order
        /// of the output. Fields whose value is null or of another type produce nothing.
        /// </summary>
        public static void WritePinAssignConfigToC(A2B_PIN_ASSIGN_CONFIG oPinAssignSettings, ref string datContent)
        {
            datContent += "// Configure Node PIN ASSIGNMENTS\r\n";
            FieldInfo[] fields = oPinAssignSettings.GetType().GetFields();
            foreach (FieldInfo fieldInfo in fields)
            {
                object value = fieldInfo.GetValue(oPinAssignSettings);
                if (value is A2B_PIN_ASSIGNMENT)
                {
                    // The field name becomes the variable name. For example, field F with eFunc
                    // named A and eIoMapping named B gives "AD242xx::PinAssignment_T F  =
                    // {AD242xx::PinFunction::FUNC_A, AD242xx::PinMapping::MAP_B,};" across three
                    // lines.
                    datContent += "\r\nAD242xx::PinAssignment_T " + fieldInfo.Name + "  = ";
                    A2B_PIN_ASSIGNMENT pinAssignment = (A2B_PIN_ASSIGNMENT)value;

                    datContent += "\r\n\t{AD242xx::PinFunction::FUNC_" + pinAssignment.eFunc.ToString() + ", ";
                    datContent += "\r\n\t AD242xx::PinMapping::MAP_" + pinAssignment.eIoMapping.ToString() + ",};";
                }
                else if (value is byte)
                {
                    // Byte fields become comment lines without their field name; 5 gives "//
                    // value is 5". Having no leading line break, the text continues whatever line
                    // the previous output ended on.
                    byte byteValue = (byte)value;
                    datContent += "// ";
                    datContent += " value is ";
                    datContent += byteValue.ToString("d") + "\r\n";
                }
            }
            // A final line break separates this block from whatever the caller appends next.
            datContent += "\r\n";
        }
    }
}
