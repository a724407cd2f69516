/*
 * Imports a main-node configuration from an XML setup file into a node object. The reader scans
 * for the first A2BSETUP element. It rejects the file if the setup attribute or the chip type is
 * wrong, and otherwise records the chip type, GUID and version. It then stops at that element, and
 * one of two parsers continues from there: the AD241x layout for the "2417" variants, the standard
 * layout for the rest. Parsed values collect in a dictionary that the matching update method then
 * applies to the node. Errors pass through the shared `exceptions` field, which is checked after
 * each stage.
 */
using DortaTor;
using System;
using System.Collections.Generic;
using System.Xml;
using DortaTor.A2bSdk;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Utility;
using DortaTor.A2bSdk.Api;

namespace DortaTor.A2bSdk.ImportExport
{
    public static partial class MainNode_242x_Imex
    {
        # region Import


        /// <summary>
        /// Returns true only if every stage succeeds; each failure shows a message box through
        /// sdkEvents and returns false. Part number and version written to nNode before a later
        /// failure stay written.
        /// </summary>
        public static bool ImportMainNodeConfigFile(string xmlfile, ADI_A2B_NODE nNode, A2bSdkEvents sdkEvents)
        {
            // Return if the xml file is not an "A2B SETUP" file
            List<string> ExceptionList = new List<string>();
            XmlTextReader reader = new XmlTextReader(xmlfile);
            // With no resolver, external DTDs or entities named in the file are not fetched while
            // reading.
            reader.XmlResolver = null;
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            string myChipType = null;

            try
            {
                // Runs before the scan, so the setup attributes stored below go into the prepared
                // dictionary by key.
                CreateDictionary(ref dictionary);

                while (reader.Read())
                {
                    reader.MoveToElement();
                    // Only the first A2BSETUP element is checked. If the file has none, the chip
                    // type stays null and the file is rejected after the scan.
                    if ((reader.Name == ApplicationConstants.A2BSETUP_TAG) && // <A2BSETUP ...>
                        (reader.NodeType == XmlNodeType.Element))
                    {
                        // A missing attribute yields null, which also fails this comparison and
                        // rejects the file.
                        if (reader.GetAttribute(ApplicationConstants.A2BSETUP_ATTR) != "SETUP")
                        {
                            MessageBox.Show("Wrong file type, try again", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                            return false;
                        }
                        myChipType = reader.GetAttribute(ApplicationConstants.A2BSETUP_TARGET_CHIP);
                        dictionary[ApplicationConstants.A2BSETUP_TARGET_CHIP] = myChipType;
                        dictionary[ApplicationConstants.A2BSETUP_A2BSETUP_GUID] = reader.GetAttribute(ApplicationConstants.A2BSETUP_A2BSETUP_GUID);

                        if (myChipType == "2425")
                        {
                            nNode.Policy.ePartNum = A2bSdk.Api.ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425;
                        }
                        else if (myChipType == "2428")
                        {
                            nNode.Policy.ePartNum = A2bSdk.Api.ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428;
                        }
                        else if (myChipType == "2429")
                        {
                            nNode.Policy.ePartNum = A2bSdk.Api.ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429;
                        }
                        else if ((myChipType == "2417") || (myChipType == "2417/1292"))
                        {
                            // Both "2417" strings map to the AD2425 part number; only the parser
                            // chosen later differs for them.
                            nNode.Policy.ePartNum = A2bSdk.Api.ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425;
                        }
                        else
                        {
                            MessageBox.Show("Wrong chip type, try again", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                            return false;
                        }
                        nNode.Policy.sVersionNum = reader.GetAttribute(ApplicationConstants.A2BSETUP_VERSION);
                        // Stops the scan with the reader still on the A2BSETUP element, so the
                        // chosen parser reads on from this position.
                        break;
                    }
                }
                if (myChipType == null)
                {
                    MessageBox.Show("Wrong file type, try again", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
                    return false;
                }
                // `exceptions` is shared static state that the parsers append to; clearing it here
                // keeps errors from earlier imports out of this one.
                exceptions = "";

                if ((myChipType == "2417") || (myChipType == "2417/1292"))
                {
                    ReadMainNodeNCDFrom_AD241xXml(ref dictionary, ref reader, sdkEvents);
                }
                else
                {
                    ReadMainNodeNCDFromXml(ref dictionary, ref reader, sdkEvents);
                }
                // A non-empty text means the parse stage failed, so the node is not updated from
                // the dictionary.
                if (exceptions != "")
                {
                    MessageBox.Show(exceptions, "Received following errors while parsing filter properties from XML", MessageBoxButtons.OK, MessageBoxIcon.Stop, sdkEvents);
                    return false;
                }
                ExceptionList.ToArray();
                if ((myChipType == "2417") || (myChipType == "2417/1292"))
                {
                    MessageBox.Show("this version of the AD2417 SETUP does not support importing\n GPIO properties or slavenode mailbox number", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, sdkEvents);
                    // For AD2417 files the warning appears before the update, and GPIO and mailbox
                    // values are not imported.
                    UpdateMainNodeFromAD241x(dictionary, ref nNode, sdkEvents);
                }
                else
                {
                    UpdateMainNode(dictionary, ref nNode, sdkEvents);
                }
                // A second check catches errors raised while values are applied to the node.
                if (exceptions != "")
                {
                    MessageBox.Show(exceptions, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop, sdkEvents);
                    return false;
                }

            }
            catch (Exception ex)
            {
                // Also covers malformed XML and exceptions thrown by the parsers or update
                // methods.
                MessageBox.Show(ex.ToString(), sdkEvents);
                return false;
            }
            finally
            {
                // The finally block closes the file on every path, including the early returns
                // inside the try.
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return true;

        }
        #endregion
    }
}
