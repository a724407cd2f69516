/*
 * Imports a main-node configuration from an XML file into an ADI_A2B_NODE. The header element
 * supplies the node name, part number and silicon revision, and only version "1" and parts AD2410
 * or AD2403 are accepted. The same reader is then passed to ReadMainNodeNCDFromXml, which fills a
 * register dictionary that UpdateMainNode applies to the node. Both steps report problems through
 * the shared exceptions string, which is checked after each call.
 */
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Utility;
using System;
using System.Collections.Generic;
using System.Xml;

namespace DortaTor.A2bSdk.ImportExport
{
    public static partial class MainNode_Imex
    {
        /// <summary>
        /// Returns true only when the header, the register read and the update all succeed; every
        /// failure shows a message through sdkEvents and returns false.
        /// </summary>
        public static bool ImportMainNodeConfigFile(string xmlfile, ADI_A2B_NODE nNode, Api.A2bSdkEvents sdkEvents)
        {
            List<string> failedRegisters = new List<string>();
            XmlTextReader xmlReader = new XmlTextReader(xmlfile);
            xmlReader.DtdProcessing = DtdProcessing.Ignore;
            Dictionary<string, string> dicRegisters = new Dictionary<string, string>();
            try
            {
                while (xmlReader.Read())
                {
                    xmlReader.MoveToElement();
                    if (xmlReader.Name == "A2BAD241xMainNode" && xmlReader.NodeType == XmlNodeType.Element)
                    {
                        // A missing Version attribute gives null, which is also rejected.
                        if (xmlReader.GetAttribute("Version") != "1")
                        {
                            MessageBox.Show(Strings.ImExError_InvalidVersion, Strings.A2bErrorMsgBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error,sdkEvents);
                            return false;
                        }
                        string part_no = xmlReader.GetAttribute("PartNum");
                        // The name is stored before the part number is checked, so a rejected part
                        // still leaves the new name on the node.
                        nNode.Policy.NodeName = xmlReader.GetAttribute("Name");
                        if (part_no == "AD2410")
                        {
                            nNode.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2410;
                        }
                        else if (part_no == "AD2403")
                        {
                            nNode.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2403;
                        }
                        else
                        {
                            MessageBox.Show(Strings.PartNumMismatch, Strings.A2bErrorMsgBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error,sdkEvents);
                            return false;
                        }
                        nNode.Policy.sVersionNum = xmlReader.GetAttribute("SiliconRevision");
                        // Breaking here leaves the reader on the header element, so register
                        // reading continues from inside it.
                        break;
                    }
                }
                // Cleared first so text left over from an earlier import is not taken as a new
                // error.
                exceptions = "";
                ReadMainNodeNCDFromXml(ref dicRegisters, ref xmlReader, sdkEvents);
                if (exceptions != "")
                {
                    MessageBox.Show(exceptions, Strings.ErrorInRead, MessageBoxButtons.OK, MessageBoxIcon.Stop,sdkEvents);
                    return false;
                }

                failedRegisters.ToArray();
                UpdateMainNode(dicRegisters, ref nNode);
                if (exceptions != "")
                {
                    MessageBox.Show(exceptions, Strings.A2bErrorMsgBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Stop,sdkEvents);
                    return false;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString(), sdkEvents);
                return false;
            }
            finally
            {
                // Runs on every return path, including the early returns inside the loop.
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
            }

            return true;
        }
    }
}
