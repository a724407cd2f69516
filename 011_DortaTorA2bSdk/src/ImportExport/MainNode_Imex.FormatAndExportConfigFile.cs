/*
 * Turns a main node's settings into text lines and writes the main node's configuration to a
 * signed XML file. FormatMainNodeNCD walks a main-node settings object in a fixed order and
 * appends one or more text lines per setting to a caller-supplied list. ExportMainNodeConfigFile
 * works in steps. It fills such a settings object with GetMainNodeNCD and writes an empty
 * NetworkConfig skeleton to disk. It then reloads that file as an XmlDocument, adds version and
 * node data, and timestamps and signs it before saving. Failures are reported through
 * MessageBox.Show with the caller's sdkEvents and turned into a false return.
 */
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.Utility;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using System;

namespace DortaTor.A2bSdk.ImportExport
{
    public static partial class MainNode_Imex
    {
        /// <summary>
        /// The method only calls Add on data, so existing entries stay ahead of the new lines. The
        /// number of lines added depends on the GPIO pin usage values, because interrupt and output
        /// pins emit extra lines.
        /// </summary>
        public static void FormatMainNodeNCD(ref List<string> data, ref ADI_A2B_MAINNODE_NCD gView)
        {
            // A bare "mainnode" line always comes first, ahead of every setting line.
            data.Add("mainnode");
            // Numeric fields are rendered through string.Format with a plain {0}, so they appear
            // as default decimal text. For example, a value of 5 yields "    nodeid = 5" with no
            // trailing semicolon, unlike the enumerated settings further down.
            data.Add("    nodeid = " + string.Format("{0}", gView.nNodeID));
            data.Add("    nodeid = " + string.Format("{0}", gView.nSrcNodeID));
            // The part number is added as its own ToString text, with no indentation or label.
            data.Add(gView.ePartNum.ToString());
            data.Add("    nodeid = " + string.Format("{0}", gView.sAuthSettings.nVendorID));
            data.Add("    nodeid = " + string.Format("{0}", gView.sAuthSettings.nVersionID));
            data.Add("    nodeid = " + string.Format("{0}", gView.sAuthSettings.nProductID));
            data.Add("    nodeid = " + string.Format("{0}", gView.sAuthSettings.nCapability));


            // Maps the TDM mode code to a slot-count name: 0→TDM2, 1→TDM4, 2→TDM8, 3→TDM12,
            // 4→TDM16, 5→TDM20, 6→TDM24. Any other value, including 7 or a negative number, falls
            // through to TDM32.
            if (gView.sI2SSettings.nTDMMode == 0)
                data.Add("    tdmmode = TDM2;");
            else if (gView.sI2SSettings.nTDMMode == 1)
                data.Add("    tdmmode = TDM4;");
            else if (gView.sI2SSettings.nTDMMode == 2)
                data.Add("    tdmmode = TDM8;");
            else if (gView.sI2SSettings.nTDMMode == 3)
                data.Add("    tdmmode = TDM12;");
            else if (gView.sI2SSettings.nTDMMode == 4)
                data.Add("    tdmmode = TDM16;");
            else if (gView.sI2SSettings.nTDMMode == 5)
                data.Add("    tdmmode = TDM20;");
            else if (gView.sI2SSettings.nTDMMode == 6)
                data.Add("    tdmmode = TDM24;");
            else
                data.Add("    tdmmode = TDM32;");

            // Only an exact 16 gives bits_16. Every other channel size, for example 24 or 32, is
            // written as bits_32.
            if (gView.sI2SSettings.nTDMChSize == 16)
                data.Add("    tdmwordsize = bits_16;");
            else
                data.Add("    tdmwordsize = bits_32;");

            // Only a sync mode of 0 gives the first text. Any nonzero value selects the second.
            if (gView.sI2SSettings.nSyncMode == 0)
                data.Add("    sync = FastMode(50%);");
            else
                data.Add("    sync = EarlyMode(50%);");

            // Polarity codes are two-way: 0 gives rising_edge, and anything else gives
            // falling_edge.
            if (gView.sI2SSettings.nSyncPolarity == 0)
                data.Add("    syncpolarity = rising_edge;");
            else
                data.Add("    syncpolarity = falling_edge;");

            // Flag fields here and below are compared against exactly 1. A value of 2 or 255 is
            // therefore written as "no", the same as 0.
            if (gView.sI2SSettings.bEarlySync == 1)
                data.Add("    earlysyncavailable = yes;");
            else
                data.Add("    earlysyncavailable = no;");

            // The bit-clock TX and RX polarities follow the same two-way 0 / non-zero rule as the
            // sync polarity.
            if (gView.sI2SSettings.nBclkTxPolarity == 0)
                data.Add("    syncpolarity = rising_edge;");
            else
                data.Add("    syncpolarity = falling_edge;");

            if (gView.sI2SSettings.nBclkRxPolarity == 0)
                data.Add("    syncpolarity = rising_edge;");
            else
                data.Add("    syncpolarity = falling_edge;");

            if (gView.sI2SSettings.bTXInterleave == 1)
                data.Add("    earlysyncavailable = yes;");
            else
                data.Add("    earlysyncavailable = no;");

            if (gView.sI2SSettings.bRXInterleave == 1)
                data.Add("    earlysyncavailable = yes;");
            else
                data.Add("    earlysyncavailable = no;");

            // The TX and RX offsets are written as plain decimal numbers, between the interleave
            // flags and the tri-state flags.
            data.Add("    nodeid = " + string.Format("{0}", gView.sI2SSettings.nTxOffset));
            data.Add("    nodeid = " + string.Format("{0}", gView.sI2SSettings.nRxOffset));

            if (gView.sI2SSettings.bTriStateBeforeTx == 1)
                data.Add("    earlysyncavailable = yes;");
            else
                data.Add("    earlysyncavailable = no;");

            if (gView.sI2SSettings.bTriStateAfterTx == 1)
                data.Add("    earlysyncavailable = yes;");
            else
                data.Add("    earlysyncavailable = no;");

            // The response cycle value opens the configuration-control group and is written as a
            // plain number.
            data.Add("    nodeid = " + string.Format("{0}", gView.sConfigCtrlSettings.nRespCycle));

            // A PLL time base of 0 selects the 24.576 MHz text. Every other value selects 49.152
            // MHz.
            if (gView.sConfigCtrlSettings.nPLLTimeBase == 0)
                data.Add("    timebase = TimeBase24_576MHz;");
            else
                data.Add("    timebase = TimeBase49_152MHz;");

            // A BCLK rate of 0 gives the base I2F rate and 1 gives twice it. Any other value, such
            // as 2 or 5, gives the 4x text.
            if (gView.sConfigCtrlSettings.nBCLKRate == 0)
                data.Add("    i2frate = I2Frate;");
            else if (gView.sConfigCtrlSettings.nBCLKRate == 1)
                data.Add("    i2frate = 2Xi2Frate;");
            else
                data.Add("    i2frate = 4Xi2Frate;");

            // The upstream and downstream pass slot counts are written as plain decimal numbers in
            // that order.
            data.Add("    nodeid = " + string.Format("{0}", gView.sConfigCtrlSettings.nPassUpSlots));
            data.Add("    nodeid = " + string.Format("{0}", gView.sConfigCtrlSettings.nPassDwnSlots));

            if (gView.sConfigCtrlSettings.bI2CEarlyAck == 1)
                data.Add("    earlysyncavailable = yes;");
            else
                data.Add("    earlysyncavailable = no;");

            // The data control value is written raw and closes the configuration-control group.
            data.Add("    nodeid = " + string.Format("{0}", gView.sConfigCtrlSettings.nDatctrl));

            // Each GPIO pin's usage code decides how many lines it contributes. With 0
            // (interrupt), the pin adds its usage line plus an enable line and a polarity line.
            // With 1 (output), it adds its usage line plus an output-value line. Any other code
            // adds a single line. For example, usage 1 with bGPIO3Val 0 adds "gpio3 = output;"
            // followed by "gpio3outval = low;".
            if (gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage == 0)
            {
                data.Add("    gpio3 = interrupt;");
                if (gView.sGPIOSettings.sPinIntConfig.bGPIO3Interrupt == 1)
                    data.Add("    gpio3intenabled = yes;");
                else
                    data.Add("    gpio3intenabled = no;");

                if (gView.sGPIOSettings.sPinIntConfig.bGPIO3IntPolarity == 0)
                    data.Add("    syncpolarity = rising_edge;");
                else
                    data.Add("    syncpolarity = falling_edge;");
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage == 1)
            {
                // The output value is read from sOutPinVal only in this branch. For the other
                // usages it is not written at all.
                data.Add("    gpio3 = output;");

                if (gView.sGPIOSettings.sOutPinVal.bGPIO3Val == 1)
                    data.Add("    gpio3outval = high;");
                else
                    data.Add("    gpio3outval = low;");

            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO3PinUsage == 2)
                data.Add("    gpio3 = codec;");
            else
                data.Add("    gpio3 = mp_clk;");

            // GPIO4 uses the same 0/1/2 branches, but any usage of 3 or more ends in the mp_data_0
            // text.
            if (gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage == 0)
            {
                data.Add("    gpio3 = interrupt;");
                if (gView.sGPIOSettings.sPinIntConfig.bGPIO4Interrupt == 1)
                    data.Add("    gpio3intenabled = yes;");
                else
                    data.Add("    gpio3intenabled = no;");

                if (gView.sGPIOSettings.sPinIntConfig.bGPIO4IntPolarity == 0)
                    data.Add("    syncpolarity = rising_edge;");
                else
                    data.Add("    syncpolarity = falling_edge;");
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage == 1)
            {
                data.Add("    gpio3 = output;");

                if (gView.sGPIOSettings.sOutPinVal.bGPIO4Val == 1)
                    data.Add("    gpio3outval = high;");
                else
                    data.Add("    gpio3outval = low;");
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO4PinUsage == 2)
                data.Add("    gpio3 = codec;");
            else
                data.Add("    gpio4 = mp_data_0;");

            // GPIO5 has one more branch than GPIO3 and GPIO4: usage 3 gives mp_data_1, and 4 or
            // more gives mp_clk_alt.
            if (gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage == 0)
            {
                data.Add("    gpio3 = interrupt;");
                if (gView.sGPIOSettings.sPinIntConfig.bGPIO5Interrupt == 1)
                    data.Add("    gpio3intenabled = yes;");
                else
                    data.Add("    gpio3intenabled = no;");

                if (gView.sGPIOSettings.sPinIntConfig.bGPIO5IntPolarity == 0)
                    data.Add("    syncpolarity = rising_edge;");
                else
                    data.Add("    syncpolarity = falling_edge;");
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage == 1)
            {
                data.Add("    gpio3 = output;");

                if (gView.sGPIOSettings.sOutPinVal.bGPIO5Val == 1)
                    data.Add("    gpio3outval = high;");
                else
                    data.Add("    gpio3outval = low;");
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage == 2)
                data.Add("    gpio3 = codec;");
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO5PinUsage == 3)
                data.Add("    gpio5 = mp_data_1;");
            else
                data.Add("    gpio5 = mp_clk_alt;");

            // GPIO6 mirrors GPIO5: usage 3 gives mp_data_2, and 4 or more gives pdm0.
            if (gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage == 0)
            {
                data.Add("    gpio3 = interrupt;");
                if (gView.sGPIOSettings.sPinIntConfig.bGPIO6Interrupt == 1)
                    data.Add("    gpio3intenabled = yes;");
                else
                    data.Add("    gpio3intenabled = no;");

                if (gView.sGPIOSettings.sPinIntConfig.bGPIO6IntPolarity == 0)
                    data.Add("    syncpolarity = rising_edge;");
                else
                    data.Add("    syncpolarity = falling_edge;");
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage == 1)
            {
                data.Add("    gpio3 = output;");

                if (gView.sGPIOSettings.sOutPinVal.bGPIO6Val == 1)
                    data.Add("    gpio3outval = high;");
                else
                    data.Add("    gpio3outval = low;");
            }
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage == 2)
                data.Add("    gpio3 = codec;");
            else if (gView.sGPIOSettings.sPinMuxSettings.bGPIO6PinUsage == 3)
                data.Add("    gpio6 = mp_data_2;");
            else
                data.Add("    gpio6 = pdm0;");

            // The drive strength flag is written as high or low, and only an exact 1 gives high.
            if (gView.sGPIOSettings.bHighDriveStrength == 1)
                data.Add("    gpio3outval = high;");
            else
                data.Add("    gpio3outval = low;");

            // The interrupt-report flags each add exactly one yes/no line, in a fixed order. This
            // group contributes 14 lines: 13 report flags up to the I2C error, plus the sub-node
            // request flag written separately below. Any code that reads the list must rely on
            // position, not on the label text.
            if (gView.sInterruptSettings.bReportHDCNTErr == 1)
                data.Add("    disc_hdcnt_err_temtry = yes;");
            else
                data.Add("    disc_hdcnt_err_temtry = no;");

            if (gView.sInterruptSettings.bReportDDErr == 1)
                data.Add("    disc_hdcnt_err_temtry = yes;");
            else
                data.Add("    disc_hdcnt_err_temtry = no;");

            if (gView.sInterruptSettings.bReportCRCErr == 1)
                data.Add("    disc_hdcnt_err_temtry = yes;");
            else
                data.Add("    disc_hdcnt_err_temtry = no;");

            if (gView.sInterruptSettings.bReportDataParityErr == 1)
                data.Add("    disc_hdcnt_err_temtry = yes;");
            else
                data.Add("    disc_hdcnt_err_temtry = no;");

            if (gView.sInterruptSettings.bReportPwrErr == 1)
                data.Add("    disc_hdcnt_err_temtry = yes;");
            else
                data.Add("    disc_hdcnt_err_temtry = no;");

            if (gView.sInterruptSettings.bReportErrCntOverFlow == 1)
                data.Add("    disc_hdcnt_err_temtry = yes;");
            else
                data.Add("    disc_hdcnt_err_temtry = no;");

            if (gView.sInterruptSettings.bReportSRFMissErr == 1)
                data.Add("    disc_hdcnt_err_temtry = yes;");
            else
                data.Add("    disc_hdcnt_err_temtry = no;");

            if (gView.sInterruptSettings.bReportGPIO3 == 1)
                data.Add("    disc_hdcnt_err_temtry = yes;");
            else
                data.Add("    disc_hdcnt_err_temtry = no;");


            if (gView.sInterruptSettings.bReportGPIO4 == 1)
                data.Add("    disc_hdcnt_err_temtry = yes;");
            else
                data.Add("    disc_hdcnt_err_temtry = no;");

            if (gView.sInterruptSettings.bReportGPIO5 == 1)
                data.Add("    disc_hdcnt_err_temtry = yes;");
            else
                data.Add("    disc_hdcnt_err_temtry = no;");

            if (gView.sInterruptSettings.bReportGPIO6 == 1)
                data.Add("    disc_hdcnt_err_temtry = yes;");
            else
                data.Add("    disc_hdcnt_err_temtry = no;");

            if (gView.sInterruptSettings.bReportI2CErr == 1)
                data.Add("    disc_hdcnt_err_temtry = yes;");
            else
                data.Add("    disc_hdcnt_err_temtry = no;");

            if (gView.sInterruptSettings.bDiscComplete == 1)
                data.Add("    disc_hdcnt_err_temtry = yes;");
            else
                data.Add("    disc_hdcnt_err_temtry = no;");

            if (gView.sInterruptSettings.bIntFrameCRCErr == 1)
                data.Add("    disc_hdcnt_err_temtry = yes;");
            else
                data.Add("    disc_hdcnt_err_temtry = no;");


            // The sub-node interrupt request is the last flag in the interrupt group.
            if (gView.sInterruptSettings.bSubNodeIntReq == 1)
                data.Add("    disc_hdcnt_err_temtry = yes;");
            else
                data.Add("    disc_hdcnt_err_temtry = no;");

            // The raw register values close the list and are written as unformatted decimal
            // numbers in a fixed order, SWCTL through RAISE.
            data.Add("    nodeid = " + string.Format("{0}", gView.sRegSettings.nSWCTL));
            data.Add("    nodeid = " + string.Format("{0}", gView.sRegSettings.nPDMCTL));
            data.Add("    nodeid = " + string.Format("{0}", gView.sRegSettings.nTESTMODE));
            data.Add("    nodeid = " + string.Format("{0}", gView.sRegSettings.nBECCTL));
            data.Add("    nodeid = " + string.Format("{0}", gView.sRegSettings.nERRMGMT));
            data.Add("    nodeid = " + string.Format("{0}", gView.sRegSettings.nI2STEST));
            data.Add("    nodeid = " + string.Format("{0}", gView.sRegSettings.nGENERR));
            data.Add("    nodeid = " + string.Format("{0}", gView.sRegSettings.nRAISE));
        }

        /// <summary>
        /// Returns true only when every step, up to and including the final save, completes without
        /// throwing. ExportNodeParam is passed by reference to GetMainNodeNCD and then read by
        /// WriteMainNodeNCDtoXML. sVersion is passed to WriteMainNodeNCDtoXML, and sdkEvents routes
        /// any error message.
        /// </summary>
        public static bool ExportMainNodeConfigFile(string xmlFileName, string sVersion, ADI_A2B_NODE nNode,
            Dictionary<string, string> ExportNodeParam, A2bSdkEvents sdkEvents)
        {
            // The writer is declared outside the try so the finally block can close it if an
            // exception occurs between opening the file and the explicit Close.
            XmlTextWriter xtw = null;

            try
            {
                // The SDK version and the file version from GetSSPlusFileVersion become the
                // version attributes of the two VersionInfo children.
                string sdkVersion = "";
                string ssVersion = "";
                sdkVersion = VersionInfo.SdkVersion;
                VersionInfo.GetProductVersion("EzNetwork/SimulationSystem.exe");
                ssVersion = VersionInfo.GetSSPlusFileVersion();
                // The settings object is filled by GetMainNodeNCD before any file is touched. An
                // exception there leaves the target file as it was.
                ADI_A2B_MAINNODE_NCD ncdParam = new ADI_A2B_MAINNODE_NCD();
                List<string> formattedNCD = new List<string>();

                GetMainNodeNCD(ref ncdParam, nNode, ref ExportNodeParam);
                string[] inData = formattedNCD.ToArray();

                // Creating the writer opens xmlFileName for writing. If the file already exists,
                // it is overwritten from the start.
                xtw = new XmlTextWriter(xmlFileName, Encoding.UTF8);
                if (xtw == null)
                {
                    MessageBox.Show("File not found", sdkEvents);
                    return false;
                }

                xtw.Formatting = Formatting.Indented;
                // The XML declaration is written by hand as a processing instruction with
                // single-quoted attribute values.
                xtw.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
                xtw.WriteStartElement("NetworkConfig");
                // Closing the writer ends the open NetworkConfig element and releases the file.
                // This must happen before savDoc.Load reopens the same path; otherwise the load
                // would hit a file still held open by the writer.
                xtw.Close();

                // The skeleton is read back so the rest of the document can be built with the DOM
                // API on top of a root that already exists.
                XmlDocument savDoc = new XmlDocument();
                savDoc.Load(xmlFileName);
                // DocumentElement is the NetworkConfig element written above, and all later
                // content is appended under it.
                XmlNode root = savDoc.DocumentElement;

                // write version info
                XmlElement elem = savDoc.CreateElement("VersionInfo");
                // VersionInfo becomes the first child of the root, ahead of the node data written
                // later.
                root.AppendChild(elem);

                // The attribute is set after the element is appended. The order does not matter
                // for the DOM, but both children must end up inside VersionInfo.
                XmlElement part = savDoc.CreateElement("EzConfigurator");
                elem.AppendChild(part);
                part.SetAttribute("version", sdkVersion);

                // The second version entry sits beside the first under VersionInfo and carries
                // ssVersion.
                XmlElement part1 = savDoc.CreateElement("A2BExplorer");
                elem.AppendChild(part1);
                part1.SetAttribute("version", ssVersion);

                // write node XML info
                WriteMainNodeNCDtoXML(ExportNodeParam, sVersion, ref savDoc, root);

                // The timestamp and signature are applied to the in-memory document only after all
                // content has been appended, and the file is saved after both. A save placed
                // earlier would leave a file without them.
                XmlSign.TimeStamp(savDoc, MainNode_Imex.DocName);
                XmlSign.SignXml(savDoc);
                // Saving rewrites the whole file, replacing the skeleton written earlier.
                savDoc.Save(xmlFileName);

                // Returning from inside the try still runs the finally block before the caller
                // sees the result.
                return true;
            }
            catch (Exception e)
            {
                // Any exception from the steps above, whether file access, XML parsing, the helper
                // calls or signing, is shown in full through MessageBox.Show and turned into a
                // false result. Nothing is rethrown.
                MessageBox.Show(e.ToString(), sdkEvents);
                return false;
            }
            finally
            {
                // The writer is also closed on the success path, after the explicit Close earlier
                // in the method.
                if (xtw != null)
                {
                    xtw.Close();
                }
            }
        }
    }
}
