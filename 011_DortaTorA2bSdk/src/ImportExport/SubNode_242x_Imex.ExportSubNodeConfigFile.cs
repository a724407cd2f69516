using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Utility;
using DortaTor.A2bSdk.RegModel;
using ProductVersion = DortaTor.A2bSdk.Utility.VersionInfo;

namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>Subnode Import/Export data interface</summary>
    /// <remarks>Any function in this interface can throw A2BException if an error occurs</remarks>
    public partial class SubNode_242x_Imex
    {

        ///<summary>Function to Export subnode project</summary>
        public static bool ExportSubNodeConfigFile(string xmlfile, string sVersion, ADI_A2B_NODE nNode, Dictionary<string, string> ExportNodeParam, A2bSdkEvents sdkEvents)
        {
            ADI_A2B_SUBNODE_NCD subnode_ncd = new ADI_A2B_SUBNODE_NCD();
            List<string> sLog = new List<string>();
            XmlTextWriter xmlWriter = null;

            try
            {
                string sSdkVersion = "";
                string sSspVersion = "";

                sSdkVersion = ProductVersion.SdkVersion;
                ProductVersion.GetProductVersion("ADau144x");
                sSspVersion = ProductVersion.GetSSPlusFileVersion();

                // Creates or overwrites the export file, writing a skeleton that holds only the
                // declaration and the root element. The document is then loaded from disk and
                // built up in memory.
                xmlWriter = new XmlTextWriter(xmlfile, Encoding.UTF8);
                if (xmlWriter == null)
                {
                    MessageBox.Show("Unable to open create export file.", sdkEvents);
                    return false;
                }
                xmlWriter.Formatting = Formatting.Indented;
                xmlWriter.WriteProcessingInstruction(UTILITY_STRINGS.HEADER_XML_DECLARATION, UTILITY_STRINGS.HEADER_ENCODING);
                xmlWriter.WriteStartElement(UTILITY_STRINGS.DOCUMENT_PROPERTY_ROOT);
                // The writer must be closed before Load, because it holds the file open. Closing
                // it also ends the open root element, so the skeleton is well-formed.
                xmlWriter.Close();

                // Get all the latest NCD data from the subnode
                GetSubNodeNCD(ref subnode_ncd, nNode, ref ExportNodeParam);

                // Log all the changes since we loaded the file from disk to a string array
                string[] sLogItems = sLog.ToArray();

                // Convert the file into a navigable structure
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(xmlfile);

                XmlNode root = xmlDoc.DocumentElement;

                // Add the installed version
                XmlElement version = xmlDoc.CreateElement(UTILITY_STRINGS.DOCUMENT_VERSION_PROPERTY_ROOT);
                // The version block is appended before the NCD data, so it comes first under the
                // root.
                root.AppendChild(version);
                XmlElement sdk1 = xmlDoc.CreateElement(UTILITY_STRINGS.DOCUMENT_VERSION_INSTALLED);
                version.AppendChild(sdk1);
                sdk1.SetAttribute(UTILITY_STRINGS.DOCUMENT_VERSION_ATTRIBUTE, sSdkVersion);

                // Add the required version
                XmlElement ssp1 = xmlDoc.CreateElement(UTILITY_STRINGS.DOCUMENT_VERSION_REQUIRED);
                version.AppendChild(ssp1);
                ssp1.SetAttribute(UTILITY_STRINGS.DOCUMENT_VERSION_ATTRIBUTE, sSspVersion);


                //Write the sub NCD data to XML
                WriteSubNCDToXML(ExportNodeParam, sVersion, ref xmlDoc, root);
                // The timestamp is added before signing so that the signature covers it. Any
                // change made to xmlDoc after SignXml would break the signature.
                XmlSign.TimeStamp(xmlDoc, DocName);

                // Now sign the document
                XmlSign.SignXml(xmlDoc);

                // Overwrites the skeleton with the signed document. If an earlier step throws, the
                // file on disk stays as the bare skeleton.
                xmlDoc.Save(xmlfile);

                return true;
            }
            catch (Exception e)
            {
                // Every failure, including signing and file errors, is shown to the user, and the
                // export reports false.
                MessageBox.Show(e.ToString(), sdkEvents);
                return false;
            }
            finally
            {
                // Runs on every path. It also closes the writer when the constructor succeeded but
                // writing failed.
                if (xmlWriter != null)
                {
                    xmlWriter.Close();
                }
            }
        }
    }
}
