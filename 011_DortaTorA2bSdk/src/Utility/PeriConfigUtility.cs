// ReSharper disable StyleCop.SA1600

namespace DortaTor.A2bSdk.Utility
{
    using System;
    using System.IO;
    using System.Xml;
    using DortaTor.A2bSdk.Api;

    /// <summary>
    /// Peripherals configuration utility
    /// </summary>
    public static class PeriConfigUtility
    {
        /// <summary>
        /// Returns "old" for .DAT, "ADDR" or "XML" after inspecting an .ADDR or .XML file's
        /// content, and an empty string otherwise; the extension check ignores case through
        /// ToUpper.
        /// </summary>
        public static string CheckPeripheralSequenceFileType(string sPeripheralFileName, A2bSdkEvents a2BSdkEvents)
        {
            // Stays empty for unknown extensions or when neither marker element is found.
            string sFileType = "";

            FileInfo perFileInfo = new FileInfo(sPeripheralFileName);
            string sPerFileExt = perFileInfo.Extension.ToUpper();

            if (sPerFileExt == ".DAT")
            {
                sFileType = "old";
            }
            else if (sPerFileExt == ".ADDR" || sPerFileExt == ".XML")
            {
                XmlTextReader perXmlRdr = new XmlTextReader(sPeripheralFileName);
                // A null resolver keeps the reader from fetching external DTDs or entities.
                perXmlRdr.XmlResolver = null;

                try
                {
                    while (perXmlRdr.Read())
                    {
                        // A Commands element is taken as the ADDR format unless the first
                        // following command's address attribute is an empty string.
                        if (perXmlRdr.Name == "Commands")
                        {
                            perXmlRdr.ReadToFollowing("command");
                            perXmlRdr.MoveToFirstAttribute();

                            if (perXmlRdr.GetAttribute("address") != "")
                            {
                                sFileType = "ADDR";
                                break;
                            }
                        }
                        else
                        {
                            // A PerConfig element counts as the XML format when the first
                            // HexBlock's Address has a non-empty text value.
                            if (perXmlRdr.Name == "PerConfig")
                            {
                                perXmlRdr.ReadToFollowing("HexBlock");
                                perXmlRdr.ReadToFollowing("Address");
                                // Moves from the Address start tag onto its text node so Value
                                // holds the address.
                                perXmlRdr.Read();
                                if (perXmlRdr.Value != "")
                                {
                                    sFileType = "XML";
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Malformed XML is reported through the SDK events, and the type found so far,
                    // usually empty, is returned.
                    MessageBox.Show("File Format Exception: " + e.Message, a2BSdkEvents);
                }

                // Runs after the catch as well, so the file is released on parse errors.
                perXmlRdr.Close();
            }

            return sFileType;
        }
    }
}
