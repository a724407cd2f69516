using System;
using System.Xml;
using System.Text;
using System.Security.Cryptography.Xml;
using System.Collections.Generic;
using System.CodeDom.Compiler;

using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.Utility;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;



namespace DortaTor.A2bSdk.ImportExport
{
    public partial class MainNode_243x_Imex
    {

        /// <summary>
        /// Returns true only after the signed document is saved. Any exception is shown to the user
        /// through sdkEvents and turns into false, so callers see no exceptions.
        /// </summary>
        public static bool ExportMainNodeConfigFile(string xmlFileName, string sVersion, ADI_A2B_NODE nNode, Dictionary<string, string> ExportNodeParam, string a2bInterface, A2bSdkEvents sdkEvents)
        {
            XmlTextWriter xmlWriter = null;

            try
            {
                string studioVersion = "";
                string sspVersion = "";

                /* Get SDK version */
                studioVersion = VersionInfo.SdkVersion;

                /* Version information of A2bStudio software and SigmaStudioPlus that manages the SW,
                 * This information is used fo compatibility of A2BStudio/SSP versions 
                 */
                VersionInfo.GetProductVersion(Properties.Resources.SSP);
                sspVersion = VersionInfo.GetSSPlusFileVersion();

                /* Get Ncd file contents and make a list of strings of Xml data, NcdList */
                ADI_A2B_MAINNODE_NCD ncdFile = new ADI_A2B_MAINNODE_NCD();
                List<string> NcdList = new List<string>();
                // ExportNodeParam is passed by ref and is read later by WriteMainNodeNCDtoXML, so
                // this call must come first.
                GetMainNodeNCD(ref ncdFile, nNode, ref ExportNodeParam, a2bInterface);
                NcdList.ToArray();

                /* creating XML file */
                xmlWriter = new XmlTextWriter(xmlFileName, UTF8Encoding.UTF8);
                if (null == xmlWriter)
                {
                    MessageBox.Show(Properties.Resources.ErrorFileOpenRead, sdkEvents);
                    return false;
                }

                /* XmlTextWriter Formatting changes to indented */
                xmlWriter.Formatting = Formatting.Indented;

                /* Write the xml document with initial tags */
                xmlWriter.WriteProcessingInstruction("xml", "version=\"1.0\" encoding=\"UTF-8\"");
                xmlWriter.WriteStartElement("ADISigmaXML");
                // Closing here flushes the root start tag to disk and releases the file, so Load
                // below can open it. The writer ends the open element on close, so the file holds
                // an empty ADISigmaXML root that becomes DocumentElement.
                xmlWriter.Close();

                /* Create XML document using DOM */
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.Load(xmlFileName);
                XmlNode root;
                root = xmldoc.DocumentElement;

                /* Create A2bStudio version info tag */
                XmlElement studioVersionInfo = xmldoc.CreateElement("A2B_STUDIO_VERSION_INFORMATION");
                root.AppendChild(studioVersionInfo);

                /* Create element for SDK version */
                XmlElement sdkVerNode = xmldoc.CreateElement("A2B_SDK_VERSION");
                studioVersionInfo.AppendChild(sdkVerNode);
                sdkVerNode.SetAttribute("value", studioVersion);

                /* Create element for SigmaStudioPlus version */
                XmlElement sspVerNode = xmldoc.CreateElement("SIGMA_STUDIO_PLUS_VERSION");
                studioVersionInfo.AppendChild(sspVerNode);
                sspVerNode.SetAttribute("value", sspVersion);

                /*Write Main Node settings in xml file*/
                WriteMainNodeNCDtoXML(ExportNodeParam, sVersion, ref xmldoc, root, nNode);

                /* Generate XML Security file to make it non-editable */
                XmlSign.TimeStamp(xmldoc, DocName);
                // Signing comes after the timestamp and after all node settings are written, so
                // both are covered by the signature. Any change to xmldoc after this line, other
                // than saving, would make the file fail verification.
                XmlSign.SignXml(xmldoc);

                /* Save xml component file */
                xmldoc.Save(xmlFileName);

                return true;
            }
            catch (Exception msg)
            {
                MessageBox.Show(msg.ToString(), sdkEvents);
                return false;
            }
            finally
            {
                // This covers a throw before the close above, so the file handle is not left open.
                // On the normal path the writer is already closed and this second Close has
                // nothing left to release.
                if (xmlWriter != null)
                {
                    xmlWriter.Close();
                }
            }
        }
    }
}
