/*
 * Exports a main node's configuration to an XML file in several passes. It gathers the node's
 * settings into a main-node NCD structure and an export parameter dictionary, then writes a
 * skeleton file holding only the root element. It reloads that file as an XmlDocument, appends
 * metadata and parameter elements, then timestamps, signs and saves it over the same path. Any
 * exception is shown through a message box tied to the SDK events, and the method returns false.
 */
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.Utility;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// This class provides import/export methods for 242X main node.
    /// </summary>
    public static partial class MainNode_242x_Imex
    {


        public static bool ExportMainNodeConfigFile(String xmlFileName, String sVersion, ADI_A2B_NODE nNode, Dictionary<string, String> ExportNodeParam, A2bSdkEvents sdkEvents)
        {
            XmlTextWriter xmlWriterMain = null;
            try
            {
                string sVersionMain = "";
                string sSSPlusVersion = "";

                sVersionMain = VersionInfo.SdkVersion;
                VersionInfo.GetProductVersion("AD242x"); // no need to return the value because we show only 1 version number
                sSSPlusVersion = VersionInfo.GetSSPlusFileVersion();


                ADI_A2B_MAINNODE_NCD MainNODE = new ADI_A2B_MAINNODE_NCD();

                // Both arguments go by ref, so the dictionary written to XML later is whatever
                // this call leaves in ExportNodeParam.
                GetMainNodeNCD(ref MainNODE, nNode, ref ExportNodeParam);

                xmlWriterMain = new XmlTextWriter(xmlFileName, Encoding.UTF8);
                if (xmlWriterMain == null)
                {
                    MessageBox.Show(MessageWarnings.MSG_XML_FILE_OPEN, sdkEvents);
                    return false;
                }
                xmlWriterMain.Formatting = Formatting.Indented;
                xmlWriterMain.WriteProcessingInstruction(CommonConstants.XML_ENCODING, CommonConstants.XML_FORMAT);

                xmlWriterMain.WriteStartElement(CommonConstants.NCD_NAME);

                // Closing here ends the open root element and flushes the file so that
                // XmlDocument.Load below can read a complete document.
                xmlWriterMain.Close();

                XmlDocument xmlDoc = new XmlDocument();

                xmlDoc.Load(xmlFileName);


                // Get root node
                XmlNode root = xmlDoc.DocumentElement;

                // Add metadata information
                XmlElement elementMetadata = xmlDoc.CreateElement(CommonConstants.NCD_METADATA_TAG);
                root.AppendChild(elementMetadata);

                XmlElement elementSdkVersion = xmlDoc.CreateElement(CommonConstants.NCD_SSPLUS_VERSION_TAG);
                elementMetadata.AppendChild(elementSdkVersion);
                // The SDK version string goes into the attribute named by NCD_SSPLUS_VERSION.
                elementSdkVersion.SetAttribute(CommonConstants.NCD_SSPLUS_VERSION, sVersionMain);

                XmlElement elementSSPlusVersion = xmlDoc.CreateElement(CommonConstants.NCD_NODE_IDX_TAG);
                elementMetadata.AppendChild(elementSSPlusVersion);
                elementSSPlusVersion.SetAttribute(CommonConstants.NCD_SSPLUS_VERSION, sSSPlusVersion);

                // Add parameter information
                WriteMainNodeNCDtoXML(ExportNodeParam, sVersion, ref xmlDoc, root);

                // Runs after every element is appended and before Save, so the timestamp and
                // signing steps apply to the finished document.
                XmlSign.TimeStamp(xmlDoc, DocName);
                XmlSign.SignXml(xmlDoc);
                // Overwrites the skeleton file written by the XmlTextWriter with the full
                // document.
                xmlDoc.Save(xmlFileName);

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), sdkEvents);
                return false;
            }
            finally
            {
                // Closes the writer if an exception struck before the first Close; on the normal
                // path this is a second Close of the same writer.
                if (xmlWriterMain != null)
                {
                    xmlWriterMain.Close();
                }
            }
        }
        

    }
}
