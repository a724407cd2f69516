/*
 * Exports a sub node's configuration to an XML file in two passes. An XmlTextWriter first creates
 * the file with an empty Project root. The file is then reloaded as an XmlDocument and filled with
 * version info and the node data, time-stamped, signed and saved over the same path. Any exception
 * is shown through the message box with sdkEvents and reported as false.
 */
using System;
using System.Xml;
using DortaTor.A2bSdk.RegModel;
using System.Collections.Generic;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Utility;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class SubNode_243x_Imex
    {

        public static bool ExportSubNodeConfigFile(string xmlfile, string sVersion, ADI_A2B_NODE nNode, Dictionary<string, string> ExportNodeParam, A2bSdkEvents sdkEvents)
        {
            ADI_A2B_SUBNODE_NCD nCDInfo = new ADI_A2B_SUBNODE_NCD();
            List<string> lstExportRegList = new List<string>();
            XmlTextWriter textWriter = null;

            try
            {
                string strSdkVersion = "";
                string strSoftwareVersion = "";

                strSdkVersion = VersionInfo.SdkVersion;
                VersionInfo.GetProductVersion("Intel");
                strSoftwareVersion = VersionInfo.GetSSPlusFileVersion();

                textWriter = new XmlTextWriter(xmlfile, System.Text.Encoding.UTF8);
                if (null == textWriter)
                {
                    DortaTor.A2bSdk.Utility.MessageBox.Show("Unable to create a XML file in the given path", sdkEvents);
                    return false;
                }

                textWriter.Formatting = Formatting.Indented;
                textWriter.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
                textWriter.WriteStartElement("Project");
                // Close ends the open Project element and releases the file, so doc.Load below can
                // read it back.
                textWriter.Close();

                // ExportNodeParam is passed by reference, so GetSubNodeNCD may change it before
                // WriteSubNCDToXML writes it out.
                GetSubNodeNCD(ref nCDInfo, nNode, ref ExportNodeParam);
                lstExportRegList.ToArray();


                XmlDocument doc = new XmlDocument();
                doc.Load(xmlfile);

                XmlNode noderoot = doc.DocumentElement;
                XmlElement ele = doc.CreateElement("SignedInfo");
                noderoot.AppendChild(ele);

                XmlElement ele1 = doc.CreateElement("SDKVersion");
                ele.AppendChild(ele1);
                ele1.SetAttribute("value", strSdkVersion);

                XmlElement ele2 = doc.CreateElement("SoftwareVersion");
                ele.AppendChild(ele2);
                ele2.SetAttribute("value", strSoftwareVersion);

                WriteSubNCDToXML(ExportNodeParam, sVersion, ref doc, noderoot, nNode);

                // The time stamp is added before SignXml, so it is part of the signed document.
                XmlSign.TimeStamp(doc, DocName);

                XmlSign.SignXml(doc);
                doc.Save(xmlfile);
                return true;
            }
            catch (Exception ex)
            {
                DortaTor.A2bSdk.Utility.MessageBox.Show(ex.ToString(), sdkEvents);
                return false;
            }
            finally
            {
                // This releases the file if an exception was thrown before the first Close.
                if (null != textWriter)
                {
                    textWriter.Close();
                }
            }
        }
    }
}
