using DortaTor.A2bSdk.ImportExport;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.Utility;
using DortaTor.A2bSdk.A2bNode;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Text;
using DortaTor.A2bSdk.Api;



namespace DortaTor.A2bSdk.ImportExport
{
    public partial class SubNode_Imex
    {
        /// <summary>
        /// Export xml format subeNode config file
        /// </summary> 
        /// <param name="xmlfile">Path of the xml file to write</param> 
        /// <param name="sVersion">File version written to the export</param> 
        /// <param name="nNode">Node to export</param> 
        /// <param name="ExportNodeParam">Node parameters collected for the export</param> 
        /// <param name="sdkEvents">Event sink used to report errors</param> 
        /// <returns>true when the file was written</returns>
        public static Boolean ExportSubNodeConfigFile(string xmlfile, string sVersion, A2bNode.ADI_A2B_NODE nNode, Dictionary<string, string> ExportNodeParam, Api.A2bSdkEvents sdkEvents)
        {

            ADI_A2B_SUBNODE_NCD A2bSubNodeNCD = new ADI_A2B_SUBNODE_NCD();

            List<String> periNodCommandsCOL = new List<String>();

            System.Xml.XmlTextWriter m_xmltextWriter = null;

            try
            {
                string sdkproductVerion = null;
                string ssPlusVersion = null;

                sdkproductVerion = VersionInfo.SdkVersion;
                string boardvr = VersionInfo.GetProductVersion("ADAU1978");
                ssPlusVersion = VersionInfo.GetSSPlusFileVersion();

                // exports the content to the xml format
                m_xmltextWriter = new System.Xml.XmlTextWriter(xmlfile, System.Text.Encoding.Unicode);
                if (m_xmltextWriter == null)
                {
                    MessageBox.Show("Unable to create file.", sdkEvents);
                    return false;
                }
                m_xmltextWriter.Formatting = System.Xml.Formatting.Indented;
                // The declaration and the writer both use UTF-16; the prolog text is
                // written verbatim, so the file holds exactly this string.
                m_xmltextWriter.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-16' standalone='no'");
                m_xmltextWriter.WriteStartElement("ADI_A2B_SUBNODE_EXPORT");
                // Closing here flushes the stub root to disk so doc.Load below can read it; the
                // close in finally then runs on an already closed writer.
                m_xmltextWriter.Close();

                //Copy Register content to structure.
                GetSubNodeNCD(ref A2bSubNodeNCD, nNode, ref ExportNodeParam);

                // Loading XML to DOM 
                XmlDocument doc = new XmlDocument();
                // Reloads the stub just written, so the whole document is rebuilt through the DOM
                // rather than streamed.
                doc.Load(xmlfile);

                // Writting version node
                // Retrieve the node.
                XmlNode node = doc.DocumentElement;
                XmlElement versionElement = doc.CreateElement(XmlStringCollection.Constant_PreferenceElementName);
                node.AppendChild(versionElement);

                XmlElement versionNode = doc.CreateElement(XmlStringCollection.Constant_BoardVersionPreference);
                versionElement.AppendChild(versionNode);
                versionNode.SetAttribute(XmlStringCollection.Constant_PreferenceValue, sdkproductVerion);

                XmlElement ssPlusVersionNode = doc.CreateElement(XmlStringCollection.Constant_SSPlusVersionPreference);
                versionElement.AppendChild(ssPlusVersionNode);
                ssPlusVersionNode.SetAttribute(XmlStringCollection.Constant_PreferenceValue, ssPlusVersion);

                WriteSubNCDToXML(ExportNodeParam, sVersion, ref doc, node);

                // The timestamp is added before signing so that it falls inside the signed
                // content; signing first and stamping afterwards would change the document after
                // the signature was computed.
                XmlSign.TimeStamp(doc, DocName);
                XmlSign.SignXml(doc);
                // Writting the signed document to the file
                doc.Save(xmlfile);
            }
            catch (Exception ex)
            {
                // Any failure, including one partway through, returns false, and the file may
                // remain as the bare stub.
                MessageBox.Show(ex.ToString(), sdkEvents);
                return (false);
            }
            finally
            {
                if (m_xmltextWriter != null)
                {
                    m_xmltextWriter.Close();
                }
            }
            return (true);
        }

        /// <summary>
        /// Export source format subeNode config file
        /// </summary> 
        /// <param name="nNode">Node to export</param> 
        /// <param name="cFileNameWithPath">Path of the source file to write</param> 
        /// <param name="sVersion">File version written to the header</param> 
        /// <param name="bOptimizeForMem">Optimize the generated configuration for memory</param> 
        /// <param name="sdkEvents">Event sink used to report errors</param> 
        /// <returns>true when the export completed</returns>
        public static Boolean ExportSubNodeConfigFileC(A2bNode.ADI_A2B_NODE nNode, string cFileNameWithPath, string sVersion, bool bOptimizeForMem, Api.A2bSdkEvents sdkEvents)

        {
            string CCodeHeader = null;
            string c_buffer = null;
            string varDefs = null;

            string boardVersion = "";
            string ssPlusVersion = null;
            int Chip_ID = 0;
            UInt32 nConfigBlockSize = 0;

            try
            {
                var imageVersion = VersionInfo.SdkVersion;
                // The return value is discarded; only an exception from this call affects the
                // result, by ending the export.
                VersionInfo.GetProductVersion("ADAU1978");
                ssPlusVersion = VersionInfo.GetSSPlusFileVersion();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), sdkEvents);
                return (false);
            }

            // Set various time to copy to resister file
            string strYear = DateTime.Now.Year.ToString();
            string sNameWExt = "";
            try
            {
                // If the path is invalid the header falls back to a fixed name, and the write
                // below can still fail on the same path.
                sNameWExt = Path.GetFileName(cFileNameWithPath);
            }
            catch
            {
                sNameWExt = "TemporaryA2bSdk.ssc";
            }


            CCodeHeader = "/*._____________________________________________________________________.\n";
            // These two lines carry no newline, so the revision, date and following "*" share one
            // line of the banner.
            CCodeHeader += " * $Revision: " + strYear + " $";
            CCodeHeader += " * $Date:      $";
            CCodeHeader += "*\n";
            CCodeHeader += "* Project: (A2b)\n";
            CCodeHeader += ("* File:  " + sNameWExt + "\n");
            CCodeHeader += "*\n";
            CCodeHeader += ("* Date Last Modified:      " + System.DateTime.Now.ToLongDateString() + "  " + System.DateTime.Now.ToLongTimeString() + "\n");
            CCodeHeader += ("* A2b File Version:        " + sVersion + "\n");
            CCodeHeader += ("* A2b Sdk Version:         " + VersionInfo.SdkVersion + "\n");
            CCodeHeader += ("* A2bsspp Version:      " + ssPlusVersion + "\n");
            CCodeHeader += "*.____________________________________________________________________. \n*/\n\n";

            Dictionary<string, string> ProjectdefsCOL = new Dictionary<string, string>();

            // Chip_ID is always 0 here, so every generated name uses the Chip0 prefix; the device
            // address takes the node ID value.
            varDefs = varDefs + "volatile unsigned char Chip" + Chip_ID.ToString() + "_ID = " + nNode.nID.ToString() + ";\n";
            varDefs = varDefs + "volatile unsigned Chip" + Chip_ID.ToString() + "_DeviceAddress = " + nNode.nID.ToString() + ";\n";
            // c_buffer starts as null and string concatenation treats null as empty, so the first
            // append yields just the new text.
            c_buffer = c_buffer + "volatile unsigned char Chip" + Chip_ID.ToString() + "_ID = " + nNode.nID.ToString() + ";\n";
            varDefs += "\nvolatile unsigned char ";
            varDefs = varDefs + "NoOfSlaves = " + nNode.nConnectedToCount.ToString() + ";\n";
            varDefs += "volatile unsigned char PeriConfigDataArray[] = {\n";

            // Emits one PeriConfigDataArray entry per connected sub node; the array opened above
            // is completed by these helpers.
            A2bExportManager.AddSubNodePeriConfigArray(ref varDefs, nNode.nConnectedToCount, Chip_ID, (int)nNode.nID); // For the NO of slaves attached to the node

            A2bExportManager.GetSubNodePeripheralDataContent(nNode, ref varDefs, ref c_buffer, Chip_ID, nNode.nID, false, false, 0, sdkEvents);

            string MasterC_Content = "";
            MasterC_Content = CCodeHeader;
            MasterC_Content += c_buffer;
            MasterC_Content += "\n";
            MasterC_Content += varDefs;

            // With a null path nothing is written, yet the config units call still runs and true
            // is returned.
            if (cFileNameWithPath != null)
            {
                File.WriteAllText(cFileNameWithPath, MasterC_Content);
            }

            // Runs after the file is written and receives the path by ref, so it may change
            // cFileNameWithPath; its outcome does not affect the return value.
            A2bExportManager.GetSubNodePeripheralConfigUnits(nNode, ref cFileNameWithPath, ref boardVersion, ref nConfigBlockSize, false, 0, bOptimizeForMem, ref ProjectdefsCOL, sdkEvents);

            return (true);
        }
    }
}
