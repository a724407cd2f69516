/*
 * Turns a flat string dictionary of device settings into XML sections appended under a
 * caller-supplied root. Each method adds one or two named container elements to root and fills
 * them with child "Node" elements whose attribute names are the same strings used as dictionary
 * keys. Every value is read with the dictionary indexer, so a missing key throws
 * KeyNotFoundException midway, and the elements added before it stay in the document. The methods
 * share no state and can be called in any order, but each call appends new containers, so
 * repeating a call duplicates its section.
 */
using System.Collections.Generic;
using System.Xml;

namespace DortaTor.A2bSdk.Utility
{
    public static partial class ExportImportUtility
    {
        /// <summary>
        /// Writes 28 "Node" children under one "SPISetting" element, each holding exactly one
        /// attribute, in the fixed order below. The first child carries OPERATING_MODE, the second
        /// MASTER_DATA_LENGTH, and so on. A reader that matches children by position depends on
        /// this order. xmlDoc is never reassigned here, so passing it by ref leaves the caller's
        /// variable unchanged.
        /// </summary>
        public static void WriteSPISettingstoXML(Dictionary<string, string> ExportNodeParam, ref XmlDocument xmlDoc, XmlNode root)
        {
            // Elements must be created from xmlDoc because root belongs to that document;
            // AppendChild rejects a node created by a different XmlDocument.
            XmlElement newElem = xmlDoc.CreateElement("SPISetting");
            // The container is attached first and children are appended to it afterwards. Because
            // both are the same object references, the final tree is identical either way.
            root.AppendChild(newElem);

            XmlElement spiSettingsNodes = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes);
            // Setting the attribute after AppendChild still affects the attached element, since
            // newElem holds a reference to it, not a copy.
            spiSettingsNodes.SetAttribute("OPERATING_MODE", ExportNodeParam["OPERATING_MODE"]);

            XmlElement spiSettingsNodes1 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes1);
            // Values are written exactly as stored in the dictionary, with no parsing or
            // validation, so whatever string format the producer used is what lands in the XML.
            spiSettingsNodes1.SetAttribute("MASTER_DATA_LENGTH", ExportNodeParam["MASTER_DATA_LENGTH"]);


            XmlElement spiSettingsNodes2 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes2);
            spiSettingsNodes2.SetAttribute("MASTER_DATA_SPEED", ExportNodeParam["MASTER_DATA_SPEED"]);


            XmlElement spiSettingsNodes3 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes3);
            spiSettingsNodes3.SetAttribute("MASTER_MODE", ExportNodeParam["MASTER_MODE"]);

            XmlElement spiSettingsNodes4 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes4);
            spiSettingsNodes4.SetAttribute("MASTER_TRANSMIT_PERIOD", ExportNodeParam["MASTER_TRANSMIT_PERIOD"]);

            XmlElement spiSettingsNodes5 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes5);
            // This begins a run of per-field transmit-steering entries, one Node per key, each
            // named identically to its dictionary key.
            spiSettingsNodes5.SetAttribute("MASTER_TRANSMIT_STEERING", ExportNodeParam["MASTER_TRANSMIT_STEERING"]);

            XmlElement spiSettingsNodes6 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes6);
            spiSettingsNodes6.SetAttribute("MCHNG_TRANSMIT_STEERING", ExportNodeParam["MCHNG_TRANSMIT_STEERING"]);

            XmlElement spiSettingsNodes7 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes7);
            spiSettingsNodes7.SetAttribute("MPOST_TRANSMIT_STEERING", ExportNodeParam["MPOST_TRANSMIT_STEERING"]);

            XmlElement spiSettingsNodes8 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes8);
            spiSettingsNodes8.SetAttribute("MPRE1_TRANSMIT_STEERING", ExportNodeParam["MPRE1_TRANSMIT_STEERING"]);

            XmlElement spiSettingsNodes9 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes9);
            spiSettingsNodes9.SetAttribute("MPRE2_TRANSMIT_STEERING", ExportNodeParam["MPRE2_TRANSMIT_STEERING"]);

            XmlElement spiSettingsNodes10 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes10);
            spiSettingsNodes10.SetAttribute("MPRE3_TRANSMIT_STEERING", ExportNodeParam["MPRE3_TRANSMIT_STEERING"]);

            XmlElement spiSettingsNodes11 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes11);
            spiSettingsNodes11.SetAttribute("MTCCBIT_TRANSMIT_STEERING", ExportNodeParam["MTCCBIT_TRANSMIT_STEERING"]);

            XmlElement spiSettingsNodes12 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes12);
            spiSettingsNodes12.SetAttribute("SCHNG_TRANSMIT_STEERING", ExportNodeParam["SCHNG_TRANSMIT_STEERING"]);

            XmlElement spiSettingsNodes13 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes13);
            spiSettingsNodes13.SetAttribute("SPOST_TRANSMIT_STEERING", ExportNodeParam["SPOST_TRANSMIT_STEERING"]);

            XmlElement spiSettingsNodes14 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes14);
            spiSettingsNodes14.SetAttribute("SPRE1_TRANSMIT_STEERING", ExportNodeParam["SPRE1_TRANSMIT_STEERING"]);

            XmlElement spiSettingsNodes15 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes15);
            spiSettingsNodes15.SetAttribute("SPRE2_TRANSMIT_STEERING", ExportNodeParam["SPRE2_TRANSMIT_STEERING"]);

            XmlElement spiSettingsNodes16 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes16);
            spiSettingsNodes16.SetAttribute("SPRE3_TRANSMIT_STEERING", ExportNodeParam["SPRE3_TRANSMIT_STEERING"]);

            XmlElement spiSettingsNodes17 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes17);
            spiSettingsNodes17.SetAttribute("STCCBIT_TRANSMIT_STEERING", ExportNodeParam["STCCBIT_TRANSMIT_STEERING"]);

            XmlElement spiSettingsNodes18 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes18);
            // The attribute name is copied verbatim from the key, so any code that reads this
            // section back must use this exact spelling.
            spiSettingsNodes18.SetAttribute("MRESPONSE_DSSIGNMENT", ExportNodeParam["MRESPONSE_DSSIGNMENT"]);

            XmlElement spiSettingsNodes19 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes19);
            spiSettingsNodes19.SetAttribute("MRESPONSE_SIGNED", ExportNodeParam["MRESPONSE_SIGNED"]);

            XmlElement spiSettingsNodes20 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes20);
            spiSettingsNodes20.SetAttribute("MRESPONSERX_COMP_PWRUP", ExportNodeParam["MRESPONSERX_COMP_PWRUP"]);

            XmlElement spiSettingsNodes21 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes21);
            spiSettingsNodes21.SetAttribute("MRESPONSETX_COMP_PWRUP", ExportNodeParam["MRESPONSETX_COMP_PWRUP"]);

            XmlElement spiSettingsNodes22 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes22);
            // These keys differ from the M-prefixed ones above only by the missing prefix, so both
            // sets must exist in the dictionary.
            spiSettingsNodes22.SetAttribute("RESPONSE_DSSIGNMENT", ExportNodeParam["RESPONSE_DSSIGNMENT"]);

            XmlElement spiSettingsNodes23 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes23);
            spiSettingsNodes23.SetAttribute("RESPONSE_SIGNED", ExportNodeParam["RESPONSE_SIGNED"]);

            XmlElement spiSettingsNodes24 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes24);
            spiSettingsNodes24.SetAttribute("RESPONSERX_COMP_PWRUP", ExportNodeParam["RESPONSERX_COMP_PWRUP"]);

            XmlElement spiSettingsNodes25 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes25);
            spiSettingsNodes25.SetAttribute("RESPONSETX_COMP_PWRUP", ExportNodeParam["RESPONSETX_COMP_PWRUP"]);

            XmlElement spiSettingsNodes26 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes26);
            // The last two children hold the 16-bit and 24-bit prefix-format steering values,
            // which closes the fixed 28-entry sequence.
            spiSettingsNodes26.SetAttribute("PREFIX_FORMAT_16BIT_TRANSMIT_STEERING", ExportNodeParam["PREFIX_FORMAT_16BIT_TRANSMIT_STEERING"]);

            XmlElement spiSettingsNodes27 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes27);
            spiSettingsNodes27.SetAttribute("PREFIX_FORMAT_24BIT_TRANSMIT_STEERING", ExportNodeParam["PREFIX_FORMAT_24BIT_TRANSMIT_STEERING"]);
        }

        /// <summary>
        /// Unlike the SPI writer, each section here puts all of its values as attributes on a
        /// single "Node" instead of one Node per value. The method writes two sibling sections
        /// under root.
        /// </summary>
        public static void WriteXbarSettingsToXML(Dictionary<string, string> ExportNodeParam, ref XmlDocument xmlDoc, XmlNode root)
        {
            XmlElement newElem = xmlDoc.CreateElement("XBarSetting");
            root.AppendChild(newElem);

            XmlElement xbarSettingsNodes = xmlDoc.CreateElement("Node");
            // Only one Node is created. The loop below adds every crossbar attribute to it.
            newElem.AppendChild(xbarSettingsNodes);

            // Loops over keys GPIO_XB0 through GPIO_XB31, giving 32 attributes. For example, i = 5
            // builds "GPIO_XB5" both as the attribute name and as the lookup key, so all 32 keys
            // must be present.
            for (int i = 0; i < 32; i++)
            {
                xbarSettingsNodes.SetAttribute("GPIO_XB" + i.ToString(), ExportNodeParam["GPIO_XB" + i.ToString()]);
            }

            // XBarInput is appended to root, not to XBarSetting, so the two sections are siblings
            // at the same level.
            XmlElement newElem2 = xmlDoc.CreateElement("XBarInput");
            root.AppendChild(newElem2);

            XmlElement xbarSettingsNodes2 = xmlDoc.CreateElement("Node");
            newElem2.AppendChild(xbarSettingsNodes2);

            // Reads keys GPIOXB_IN0 through GPIOXB_IN7 (8 attributes). The prefix differs from the
            // output keys above, so the two ranges cannot collide.
            for (int i = 0; i < 8; i++)
            {
                xbarSettingsNodes2.SetAttribute("GPIOXB_IN" + i.ToString(), ExportNodeParam["GPIOXB_IN" + i.ToString()]);
            }
        }
        /// <summary>
        /// Writes the "VoiceMasterSlaveSetting" section with 11 Node children. The first four each
        /// carry one attribute. The rest carry two, and the clock entries pair a port-0 value with
        /// its port-1 counterpart on the same Node.
        /// </summary>
        public static void WriteVmtrSettingsToXml(Dictionary<string, string> ExportNodeParam, ref XmlDocument xmlDoc, XmlNode root)
        {
            XmlElement newElem = xmlDoc.CreateElement("VoiceMasterSlaveSetting");
            root.AppendChild(newElem);

            // The variable names reuse the SPI writer's pattern but live inside this method only.
            // They do not affect the element names, which are always "Node".
            XmlElement spiSettingsNodes = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes);
            // PerNodeSetting is written first, so a positional reader finds it as the first child.
            spiSettingsNodes.SetAttribute("PerNodeSetting", ExportNodeParam["PerNodeSetting"]);

            XmlElement spiSettingsNodes1 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes1);
            spiSettingsNodes1.SetAttribute("BLOCKSIZE", ExportNodeParam["BLOCKSIZE"]);


            XmlElement spiSettingsNodes2 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes2);
            spiSettingsNodes2.SetAttribute("CoefIndex", ExportNodeParam["CoefIndex"]);


            XmlElement spiSettingsNodes3 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes3);
            spiSettingsNodes3.SetAttribute("CONVERTER", ExportNodeParam["CONVERTER"]);

            XmlElement spiSettingsNodes4 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes4);
            // This Node groups two unrelated keys as two attributes, so a reader must look up both
            // attribute names on the same element.
            spiSettingsNodes4.SetAttribute("Channels", ExportNodeParam["Channels"]);
            spiSettingsNodes4.SetAttribute("Capative", ExportNodeParam["Capative"]);

            XmlElement spiSettingsNodes6 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes6);
            // From here on each Node pairs RT0/PORT0 with RT1/PORT1. Adding a port means adding
            // another attribute to each existing Node, not adding a new Node.
            spiSettingsNodes6.SetAttribute("CLK_OUTPUT_RATE_RT0", ExportNodeParam["CLK_OUTPUT_RATE_RT0"]);
            spiSettingsNodes6.SetAttribute("CLK_OUTPUT_RATE_RT1", ExportNodeParam["CLK_OUTPUT_RATE_RT1"]);

            XmlElement spiSettingsNodes7 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes7);
            spiSettingsNodes7.SetAttribute("CLK_RT_PORT0_DIVISOR", ExportNodeParam["CLK_RT_PORT0_DIVISOR"]);
            spiSettingsNodes7.SetAttribute("CLK_RT_PORT1_DIVISOR", ExportNodeParam["CLK_RT_PORT1_DIVISOR"]);

            XmlElement spiSettingsNodes8 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes8);
            spiSettingsNodes8.SetAttribute("CLK_RT_PORT0_NOMINAL_FI", ExportNodeParam["CLK_RT_PORT0_NOMINAL_FI"]);
            spiSettingsNodes8.SetAttribute("CLK_RT_PORT1_NOMINAL_FI", ExportNodeParam["CLK_RT_PORT1_NOMINAL_FI"]);
            
            XmlElement spiSettingsNodes9 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes9);
            spiSettingsNodes9.SetAttribute("CLK_RT_PORT0_PRESENCE", ExportNodeParam["CLK_RT_PORT0_PRESENCE"]);
            spiSettingsNodes9.SetAttribute("CLK_RT_PORT1_PRESENCE", ExportNodeParam["CLK_RT_PORT1_PRESENCE"]);

            XmlElement spiSettingsNodes10 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes10);
            spiSettingsNodes10.SetAttribute("CLK_RT_PORT0_RC", ExportNodeParam["CLK_RT_PORT0_RC"]);
            spiSettingsNodes10.SetAttribute("CLK_RT_PORT1_RC", ExportNodeParam["CLK_RT_PORT1_RC"]);

            XmlElement spiSettingsNodes11 = xmlDoc.CreateElement("Node");
            newElem.AppendChild(spiSettingsNodes11);
            // The whitelist pair is the final child. A missing key here throws only after the
            // other ten Nodes have already been appended.
            spiSettingsNodes11.SetAttribute("CLK_RT_PORT0_WHITELIST", ExportNodeParam["CLK_RT_PORT0_WHITELIST"]);
            spiSettingsNodes11.SetAttribute("CLK_RT_PORT1_WHITELIST", ExportNodeParam["CLK_RT_PORT1_WHITELIST"]);
        }

    }
}
