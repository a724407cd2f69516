/*
 * Writes one node's settings, held as a string-to-string table, into an XML subtree under a parent
 * node the caller gives. A type check on the table decides whether anything beyond an empty
 * element is written. After it passes, the processor value is read once, and it is used to include
 * or skip whole groups and single settings. Each setting becomes its own child element with one
 * attribute whose text is copied from the table unchanged; the only value converted is the hex
 * slave count. Every key that the chosen branches read must be present, because all reads after
 * the type check use the dictionary indexer.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using oQrAHb2wOTTNbhmIyS;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class SubNode_Imex
    {
        /// <summary>
        /// ExportNodeParam supplies every attribute value as text, and sVersion is written only
        /// onto the top element. xmlDoc is used only to create elements and is never assigned, so
        /// passing it by ref changes nothing for the caller. root must belong to xmlDoc, because
        /// XmlNode.AppendChild throws ArgumentException for a node created by another document. The
        /// result is the subtree added under root.
        /// </summary>
        public static void WriteSubNCDToXML(Dictionary<String, String> ExportNodeParam, String sVersion, ref XmlDocument xmlDoc, XmlNode root)
        {
            // The top element is appended to root before the type check, so root gains it on every
            // call, even when nothing else is written.
            XmlElement subNCDElem = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(5244));
            root.AppendChild(subNCDElem);

            // All further output depends on this comparison. A node of any other type produces
            // only the bare element, and so does a table GetSubNodeNCD filled without this key.
            if (ExportNodeParam.TryGetValue(TOe19bUr8XLUW6WlCL.WdsulIFn5P(5256), out String sType) && sType == TOe19bUr8XLUW6WlCL.WdsulIFn5P(5914))
            {
                // Only this attribute takes the caller's sVersion. The boots setting below uses an
                // attribute name from the same call, but it takes its value from the table.
                subNCDElem.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(1574), sVersion);

                // The value written here is the one already checked in sType. From this line on,
                // every read uses the indexer, which throws KeyNotFoundException when a key is
                // missing. Elements appended before the throw stay under root, so the subtree is
                // left partly built.
                subNCDElem.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(5256), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(5256)]);
                subNCDElem.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(5556), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(5556)]);
                subNCDElem.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(5564), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(5564)]);
                // processor is compared later as an ordinal, case-sensitive string. Traced through
                // the tests below: the 19680 value gets every optional part except gpio8. The
                // 19744 value gets the v4 group and CS0 but no loopback. The 19712 value gets the
                // disallow pair, loopback and bus conflict. The 23568 and 400206 values get gpio8
                // and loopback. Any other value gets only the unconditional parts plus loopback.
                String processor = ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(5648)];
                // This reads the same key as the line above, so the attribute repeats processor.
                subNCDElem.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(5648), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(5648)]);
                subNCDElem.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(384962), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(384962)]);

                //subnodebootsettings
                XmlElement subnodebootsettings = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(392344));
                // Groups are appended to subNCDElem in code order. The output order is therefore
                // boot settings, the optional v4 group, advanced settings, address translation,
                // the optional loopback group, interrupts, the i2cirqline group, and then slaves.
                subNCDElem.AppendChild(subnodebootsettings);

                //enableeeprom
                XmlElement enableeeprom = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                // Each group element has its own name. Almost every setting element inside a group
                // uses the shared name from the 2280 call, so a setting is told apart only by its
                // single attribute name.
                subnodebootsettings.AppendChild(enableeeprom);
                // Here, and in every setting except the gpio extras and the slave fields, the
                // attribute name and the table key come from the same call. The attribute is
                // therefore named after its key.
                enableeeprom.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(385028), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(385028)]);

                //boots
                XmlElement boots = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                subnodebootsettings.AppendChild(boots);
                // The attribute name comes from the same call as the version attribute on
                // subNCDElem. Here the value is the table entry under that key, which need not
                // equal sVersion.
                boots.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(1574), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(1574)]);

                //broadcastencodings
                XmlElement broadcastencodings = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                subnodebootsettings.AppendChild(broadcastencodings);
                broadcastencodings.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(385066), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(385066)]);

                //idletooperationalnodecount
                XmlElement idletooperationalnodecount = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                subnodebootsettings.AppendChild(idletooperationalnodecount);
                idletooperationalnodecount.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(385096), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(385096)]);

                //drivernuminterruptnode
                XmlElement drivernuminterruptnode = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(391058));
                // drivernuminterruptnode is the one setting in this group created with another
                // element name, from the 391058 call, instead of the shared 2280 name.
                subnodebootsettings.AppendChild(drivernuminterruptnode);
                drivernuminterruptnode.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(385144), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(385144)]);

                // The v4 group is written only for the 19744 and 19680 processor values. For any
                // other value none of its thirteen keys is read, so a table for those processors
                // may leave them out.
                if (processor == TOe19bUr8XLUW6WlCL.WdsulIFn5P(19744) || processor == TOe19bUr8XLUW6WlCL.WdsulIFn5P(19680))
                {
                    //advancedsettingsv4
                    XmlElement advancedsettingsv4 = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(392444));
                    // The v4 group is appended before advancedsettings, so when it is written it
                    // comes before that group in the output.
                    subNCDElem.AppendChild(advancedsettingsv4);

                    //framecontrolsoverride:
                    XmlElement framecontrolsoverride = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                    advancedsettingsv4.AppendChild(framecontrolsoverride);
                    // Each v4 setting copies its table text with no range or format check, so
                    // whatever the table holds is exported as it is.
                    framecontrolsoverride.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(385794), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(385794)]);

                    //idletooperationalmissedframecount
                    XmlElement idletooperationalmissedframecount = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                    advancedsettingsv4.AppendChild(idletooperationalmissedframecount);
                    idletooperationalmissedframecount.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(395970), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(395970)]);

                    //reservedpackets
                    XmlElement reservedpackets = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                    advancedsettingsv4.AppendChild(reservedpackets);
                    reservedpackets.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(385814), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(385814)]);

                    //reservedpacketsendrate
                    XmlElement reservedpacketsendrate = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                    advancedsettingsv4.AppendChild(reservedpacketsendrate);
                    reservedpacketsendrate.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(385850), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(385850)]);

                    //reservedpacketreadrate
                    XmlElement reservedpacketreadrate = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                    advancedsettingsv4.AppendChild(reservedpacketreadrate);
                    reservedpacketreadrate.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(385906), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(385906)]);

                    //reservedpacketlength
                    XmlElement reservedpacketlength = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                    advancedsettingsv4.AppendChild(reservedpacketlength);
                    reservedpacketlength.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(385936), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(385936)]);

                    //reservedpackett2b
                    XmlElement reservedpackett2b = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                    advancedsettingsv4.AppendChild(reservedpackett2b);
                    reservedpackett2b.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(395874), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(395874)]);

                    //reservedpacketdetectbeahavior
                    XmlElement reservedpacketdetectbeahavior = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                    advancedsettingsv4.AppendChild(reservedpacketdetectbeahavior);
                    reservedpacketdetectbeahavior.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(385986), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(385986)]);

                    //reservedpacketslotsize
                    XmlElement reservedpacketslotsize = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                    advancedsettingsv4.AppendChild(reservedpacketslotsize);
                    reservedpacketslotsize.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(386044), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(386044)]);

                    //generalpurposesslotsize
                    XmlElement generalpurposesslotsize = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                    advancedsettingsv4.AppendChild(generalpurposesslotsize);
                    generalpurposesslotsize.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(16062), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(16062)]);

                    //gptransmitslotsenabled
                    XmlElement gptransmitslotsenabled = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                    advancedsettingsv4.AppendChild(gptransmitslotsenabled);
                    gptransmitslotsenabled.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(16104), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(16104)]);

                    //gpreceiveslotsenabled
                    XmlElement gpreceiveslotsenabled = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                    advancedsettingsv4.AppendChild(gpreceiveslotsenabled);
                    gpreceiveslotsenabled.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(396008), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(396008)]);

                    //ldoextsensestalepulseduration
                    XmlElement ldoextsensestalepulseduration = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                    advancedsettingsv4.AppendChild(ldoextsensestalepulseduration);
                    ldoextsensestalepulseduration.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(395934), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(395934)]);
                }

                //advancedsettings
                XmlElement advancedsettings = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(392522));
                // The advancedsettings group and its first setting, reservereceivebuf, are written
                // for every processor value, unlike the v4 group above.
                subNCDElem.AppendChild(advancedsettings);

                //reservereceivebuf
                XmlElement reservereceivebuf = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                advancedsettings.AppendChild(reservereceivebuf);
                reservereceivebuf.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(386376), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(386376)]);

                // The disallow pair is written only for the 19680 and 19712 values. Of these, only
                // 19680 also passes the v4 test above.
                if (processor == TOe19bUr8XLUW6WlCL.WdsulIFn5P(19680) || processor == TOe19bUr8XLUW6WlCL.WdsulIFn5P(19712))
                {
                    //disallowDisable
                    XmlElement disallowDisable = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                    // Because of append order, the pair lands between reservereceivebuf and
                    // idleBEExtensionsBehavior when it is included. When the branch is skipped,
                    // idleBEExtensionsBehavior directly follows reservereceivebuf.
                    advancedsettings.AppendChild(disallowDisable);
                    disallowDisable.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(386454), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(386454)]);

                    //allowDisableAfterDiscovery
                    XmlElement allowDisableAfterDiscovery = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                    advancedsettings.AppendChild(allowDisableAfterDiscovery);
                    allowDisableAfterDiscovery.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(386484), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(386484)]);
                }

                //idleBEExtensionsBehavior
                XmlElement idleBEExtensionsBehavior = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                // This setting and the five after it in the group are written for every processor
                // value. Their keys must always be present once the type check passes.
                advancedsettings.AppendChild(idleBEExtensionsBehavior);
                idleBEExtensionsBehavior.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(396214), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(396214)]);

                //gpioPullupConfig
                XmlElement pullupconfig = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                advancedsettings.AppendChild(pullupconfig);
                pullupconfig.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(396996), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(396996)]);

                //longBwdDataPhaseBER
                XmlElement longBwdDataPhaseBER = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                advancedsettings.AppendChild(longBwdDataPhaseBER);
                longBwdDataPhaseBER.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(396264), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(396264)]);

                //enableDataFlowOnLinkLost
                XmlElement enableDataFlowOnLinkLost = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                advancedsettings.AppendChild(enableDataFlowOnLinkLost);
                enableDataFlowOnLinkLost.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(396510), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(396510)]);

                //generalPurposeI2CDriveMode
                XmlElement generalPurposeI2CDriveMode = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                advancedsettings.AppendChild(generalPurposeI2CDriveMode);
                generalPurposeI2CDriveMode.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(398134), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(398134)]);

                //generalPurposeSPIDriveMode
                XmlElement generalPurposeSPIDriveMode = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                advancedsettings.AppendChild(generalPurposeSPIDriveMode);
                generalPurposeSPIDriveMode.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(398170), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(398170)]);

                //slotScrubbingDriveMode
                XmlElement slotScrubbingDriveMode = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                advancedsettings.AppendChild(slotScrubbingDriveMode);
                slotScrubbingDriveMode.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(396792), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(396792)]);

                //addresstranslation
                XmlElement addresstranslation = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(392588));
                // Address translation always holds gpio0 through gpio7. It holds gpio8 only for
                // two processor values.
                subNCDElem.AppendChild(addresstranslation);

                //gpio0
                XmlElement gpio0 = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                addresstranslation.AppendChild(gpio0);
                // The mode attribute is always written. Its value then picks which extra
                // attributes gpio0 gets.
                gpio0.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(386874), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(386874)]);
                // A mode equal to the 390352 string adds two attributes, named by the 136884 and
                // 390602 calls, from two more keys. A mode equal to the 390402 string adds one
                // attribute, named by the 390622 call. Any other mode adds nothing and reads no
                // extra key. For example, a 390402 mode gives an element with two attributes in
                // total, and the two keys for the first case need not exist.
                if (ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(386874)] == TOe19bUr8XLUW6WlCL.WdsulIFn5P(390352))
                {
                    // The extra attribute names are the same for gpio0 through gpio6. Which pin an
                    // element describes is shown only by its mode attribute name, since every pin
                    // element shares the 2280 element name.
                    gpio0.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(136884), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(386942)]);
                    gpio0.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(390602), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387024)]);
                }
                else if (ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(386874)] == TOe19bUr8XLUW6WlCL.WdsulIFn5P(390402))
                {
                    gpio0.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(390622), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387066)]);
                }

                //gpio1
                XmlElement gpio1 = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                addresstranslation.AppendChild(gpio1);
                gpio1.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(387112), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387112)]);
                // gpio1 through gpio6 repeat the gpio0 pattern, each with its own mode key and its
                // own three value keys. A change to the pattern has to be made in all seven
                // blocks.
                if (ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387112)] == TOe19bUr8XLUW6WlCL.WdsulIFn5P(390352))
                {
                    gpio1.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(136884), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387162)]);
                    gpio1.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(390602), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387206)]);
                }
                else if (ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387112)] == TOe19bUr8XLUW6WlCL.WdsulIFn5P(390402))
                {
                    gpio1.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(390622), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387248)]);
                }

                //gpio2
                XmlElement gpio2 = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                addresstranslation.AppendChild(gpio2);
                gpio2.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(387284), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387284)]);
                if (ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387284)] == TOe19bUr8XLUW6WlCL.WdsulIFn5P(390352))
                {
                    gpio2.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(136884), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387334)]);
                    gpio2.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(390602), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387378)]);
                }
                else if (ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387284)] == TOe19bUr8XLUW6WlCL.WdsulIFn5P(390402))
                {
                    gpio2.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(390622), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387420)]);
                }

                //gpio3
                XmlElement gpio3 = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                addresstranslation.AppendChild(gpio3);
                gpio3.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(387456), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387456)]);
                if (ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387456)] == TOe19bUr8XLUW6WlCL.WdsulIFn5P(390352))
                {
                    gpio3.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(136884), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387506)]);
                    gpio3.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(390602), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387550)]);
                }
                else if (ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387456)] == TOe19bUr8XLUW6WlCL.WdsulIFn5P(390402))
                {
                    gpio3.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(390622), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387592)]);
                }

                //gpio4
                XmlElement gpio4 = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                addresstranslation.AppendChild(gpio4);
                gpio4.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(387628), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387628)]);
                if (ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387628)] == TOe19bUr8XLUW6WlCL.WdsulIFn5P(390352))
                {
                    gpio4.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(136884), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387678)]);
                    gpio4.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(390602), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387722)]);
                }
                else if (ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387628)] == TOe19bUr8XLUW6WlCL.WdsulIFn5P(390402))
                {
                    gpio4.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(390622), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387764)]);
                }

                //gpio5
                XmlElement gpio5 = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                addresstranslation.AppendChild(gpio5);
                gpio5.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(387800), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387800)]);
                if (ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387800)] == TOe19bUr8XLUW6WlCL.WdsulIFn5P(390352))
                {
                    gpio5.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(136884), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387850)]);
                    gpio5.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(390602), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387894)]);
                }
                else if (ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387800)] == TOe19bUr8XLUW6WlCL.WdsulIFn5P(390402))
                {
                    gpio5.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(390622), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387936)]);
                }

                //gpio6
                XmlElement gpio6 = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                addresstranslation.AppendChild(gpio6);
                gpio6.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(387972), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387972)]);
                if (ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387972)] == TOe19bUr8XLUW6WlCL.WdsulIFn5P(390352))
                {
                    gpio6.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(136884), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(388022)]);
                    gpio6.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(390602), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(388066)]);
                }
                else if (ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(387972)] == TOe19bUr8XLUW6WlCL.WdsulIFn5P(390402))
                {
                    gpio6.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(390622), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(388108)]);
                }

                //gpio7
                XmlElement gpio7 = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                addresstranslation.AppendChild(gpio7);
                // gpio7 writes only its mode attribute, with no branch on the value, so no extra
                // key is read for it whatever the mode is.
                gpio7.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(388316), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(388316)]);

                // The 23568 and 400206 values appear in no other processor test in this method.
                // They get gpio8, appended after gpio7, and loopback, but no v4 group, disallow
                // pair, bus-conflict setting or CS0 setting.
                if (processor == TOe19bUr8XLUW6WlCL.WdsulIFn5P(23568) || processor == TOe19bUr8XLUW6WlCL.WdsulIFn5P(400206))
                {
                    XmlElement gpio8 = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                    addresstranslation.AppendChild(gpio8);
                    gpio8.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(394614), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(394614)]);
                }

                //loopback
                if (processor != TOe19bUr8XLUW6WlCL.WdsulIFn5P(19744))
                {
                    // Loopback is the only group tested with inequality. Every processor value
                    // except 19744 gets it, including values that match none of the other tests.
                    XmlElement loopback = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(392618));
                    // When this group is skipped, interrupts directly follows address translation
                    // in the output.
                    subNCDElem.AppendChild(loopback);

                    XmlElement enableloopback = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                    loopback.AppendChild(enableloopback);
                    enableloopback.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(388432), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(388432)]);

                    XmlElement enabledatalink = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                    loopback.AppendChild(enabledatalink);
                    enabledatalink.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(388492), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(388492)]);

                    XmlElement enableb2buart = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                    loopback.AppendChild(enableb2buart);
                    enableb2buart.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(388536), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(388536)]);

                    XmlElement useSimowireChecksim = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                    loopback.AppendChild(useSimowireChecksim);
                    // All four loopback keys are read only inside this branch, so a table for the
                    // 19744 value needs none of them.
                    useSimowireChecksim.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(398202), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(398202)]);
                }

                //interrupts
                XmlElement interrupts = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(392646));
                // The interrupts group and all fourteen of its settings are written for every
                // processor value.
                subNCDElem.AppendChild(interrupts);

                XmlElement enableirq = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                interrupts.AppendChild(enableirq);
                // Each interrupt value is copied as stored. Nothing here combines the separate
                // enables or checks them against enableirq.
                enableirq.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(388870), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(388870)]);

                XmlElement ena = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                interrupts.AppendChild(ena);
                ena.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(388940), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(388940)]);

                XmlElement noninfene = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                interrupts.AppendChild(noninfene);
                noninfene.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(388982), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(388982)]);

                XmlElement advanced = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                interrupts.AppendChild(advanced);
                advanced.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(389014), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(389014)]);

                XmlElement almce = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                interrupts.AppendChild(almce);
                almce.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(389052), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(389052)]);

                XmlElement spii = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                interrupts.AppendChild(spii);
                spii.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(389096), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(389096)]);

                XmlElement spie = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                interrupts.AppendChild(spie);
                spie.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(389160), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(389160)]);

                XmlElement i2cis = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                interrupts.AppendChild(i2cis);
                i2cis.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(389192), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(389192)]);

                XmlElement i2cie = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                interrupts.AppendChild(i2cie);
                i2cie.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(389228), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(389228)]);

                XmlElement sie = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                interrupts.AppendChild(sie);
                sie.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(389264), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(389264)]);

                XmlElement pllle = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                interrupts.AppendChild(pllle);
                pllle.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(389300), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(389300)]);

                XmlElement ctrle = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                interrupts.AppendChild(ctrle);
                ctrle.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(389336), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(389336)]);

                XmlElement vabove = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                interrupts.AppendChild(vabove);
                vabove.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(389372), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(389372)]);

                XmlElement vbelow = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                interrupts.AppendChild(vbelow);
                vbelow.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(389408), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(389408)]);

                XmlElement i2cirqline = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(392814));
                // i2cirqline is appended before any of its settings. It ends up with six children,
                // one more for each of bus conflict and CS0 that applies, up to eight for the
                // 19680 value.
                subNCDElem.AppendChild(i2cirqline);

                //enableBusConflict
                if (processor == TOe19bUr8XLUW6WlCL.WdsulIFn5P(19680) || processor == TOe19bUr8XLUW6WlCL.WdsulIFn5P(19712))
                {
                    // When enableBusConflict is written, it becomes the first child of i2cirqline,
                    // because it is appended before the unconditional settings.
                    XmlElement enableBusConflict = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                    i2cirqline.AppendChild(enableBusConflict);
                    enableBusConflict.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(389924), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(389924)]);
                }

                XmlElement enableslavemssgrd = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                i2cirqline.AppendChild(enableslavemssgrd);
                enableslavemssgrd.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(389990), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(389990)]);

                XmlElement enablegprx = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                i2cirqline.AppendChild(enablegprx);
                enablegprx.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(390028), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(390028)]);

                XmlElement enableslaveinft = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                i2cirqline.AppendChild(enableslaveinft);
                enableslaveinft.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(390062), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(390062)]);

                XmlElement ifltblntu = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                i2cirqline.AppendChild(ifltblntu);
                // Up to ifltblntu, the four settings after the optional bus-conflict element are
                // written for every processor value.
                ifltblntu.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(390282), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(390282)]);

                //enableinterruptCS0
                if (processor == TOe19bUr8XLUW6WlCL.WdsulIFn5P(19680) || processor == TOe19bUr8XLUW6WlCL.WdsulIFn5P(19744))
                {
                    // When CS0 is included, it falls between ifltblntu and irqiic1nt.
                    XmlElement enableinterruptCS0 = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                    i2cirqline.AppendChild(enableinterruptCS0);
                    enableinterruptCS0.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(390098), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(390098)]);
                }

                XmlElement irqiic1nt = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                i2cirqline.AppendChild(irqiic1nt);
                // irqiic1nt and irqiic1na are written for every processor value and always end the
                // i2cirqline group.
                irqiic1nt.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(390134), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(390134)]);

                XmlElement irqiic1na = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(2280));
                i2cirqline.AppendChild(irqiic1na);
                irqiic1na.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(390168), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(390168)]);

                //Slave
                UInt16 introws = UInt16.Parse(ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(397198)].Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);

                // introws, read on the line before, drops the first two characters of the count
                // text and parses the rest as hexadecimal. A value such as "0x0A" becomes "0A" and
                // gives 10 slave elements. Text shorter than two characters throws
                // ArgumentOutOfRangeException, an empty or non-hex remainder throws
                // FormatException, and more than FFFF throws OverflowException. Any of these stops
                // the export before slaves is created.
                XmlElement slaves = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(398698));
                subNCDElem.AppendChild(slaves);
                // The attribute holds the original unparsed text, prefix included, not the parsed
                // introws.
                slaves.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(397198), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(397198)]);

                // A count of zero leaves slaves with its attribute and no children. j is turned
                // into plain digits and used both in the element name and in every key. For j = 3
                // the keys are the 6460 prefix, then "3", then a field suffix, and the table must
                // hold every such key for each j below the count.
                for (int j = 0; j < introws; j++)
                {
                    // Each slave element's name embeds j between two fixed parts, so every slave
                    // gets a distinct name. This is the only element name in the method built at
                    // run time.
                    XmlElement slave = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(399024) + j.ToString() + TOe19bUr8XLUW6WlCL.WdsulIFn5P(3828));
                    slaves.AppendChild(slave);

                    XmlElement address = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(398736));
                    slave.AppendChild(address);
                    // Every child of a slave shares the 398736 element name, and its attribute
                    // name identifies the field. Unlike the settings above, the attribute names
                    // here come from calls different from the keys they read.
                    address.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(398756), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(6460) + j.ToString() + TOe19bUr8XLUW6WlCL.WdsulIFn5P(397244)]);

                    XmlElement interrupt0 = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(398736));
                    slave.AppendChild(interrupt0);
                    interrupt0.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(3934), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(6460) + j.ToString() + TOe19bUr8XLUW6WlCL.WdsulIFn5P(397290)]);

                    XmlElement interrupt1 = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(398736));
                    slave.AppendChild(interrupt1);
                    interrupt1.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(3994), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(6460) + j.ToString() + TOe19bUr8XLUW6WlCL.WdsulIFn5P(6466)]);

                    XmlElement forwardbuslinkdiscoverypolarity = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(398736));
                    slave.AppendChild(forwardbuslinkdiscoverypolarity);
                    forwardbuslinkdiscoverypolarity.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(4148), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(6460) + j.ToString() + TOe19bUr8XLUW6WlCL.WdsulIFn5P(397400)]);

                    XmlElement forwardmode = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(398736));
                    slave.AppendChild(forwardmode);
                    forwardmode.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(4174), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(6460) + j.ToString() + TOe19bUr8XLUW6WlCL.WdsulIFn5P(397428)]);

                    XmlElement forwardlineseclvl = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(398736));
                    slave.AppendChild(forwardlineseclvl);
                    forwardlineseclvl.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(4200), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(6460) + j.ToString() + TOe19bUr8XLUW6WlCL.WdsulIFn5P(397456)]);

                    XmlElement forwardpwrmode = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(398736));
                    slave.AppendChild(forwardpwrmode);
                    forwardpwrmode.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(4226), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(6460) + j.ToString() + TOe19bUr8XLUW6WlCL.WdsulIFn5P(397484)]);

                    XmlElement forwarddiscoveryhtsl = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(398736));
                    slave.AppendChild(forwarddiscoveryhtsl);
                    forwarddiscoveryhtsl.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(4252), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(6460) + j.ToString() + TOe19bUr8XLUW6WlCL.WdsulIFn5P(397512)]);

                    XmlElement forwardnetworklatency = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(398736));
                    slave.AppendChild(forwardnetworklatency);
                    forwardnetworklatency.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(4292), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(6460) + j.ToString() + TOe19bUr8XLUW6WlCL.WdsulIFn5P(397554)]);

                    XmlElement reversebuslinkdiscoverypolarity = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(398736));
                    slave.AppendChild(reversebuslinkdiscoverypolarity);
                    // The forward fields end with forwardnetworklatency. The reverse fields that
                    // start here have only polarity, mode, line level and the optional hold
                    // element, with no power-mode, discovery or latency counterpart.
                    reversebuslinkdiscoverypolarity.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(4332), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(6460) + j.ToString() + TOe19bUr8XLUW6WlCL.WdsulIFn5P(397596)]);

                    XmlElement reversemode = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(398736));
                    slave.AppendChild(reversemode);
                    reversemode.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(4372), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(6460) + j.ToString() + TOe19bUr8XLUW6WlCL.WdsulIFn5P(397638)]);

                    XmlElement reverselineseclvl = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(398736));
                    slave.AppendChild(reverselineseclvl);
                    // This attribute name comes from the 398800 call. Its key is read twice: here
                    // for the value, and again in the test below.
                    reverselineseclvl.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(398800), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(6460) + j.ToString() + TOe19bUr8XLUW6WlCL.WdsulIFn5P(397680)]);

                    // reverseholdpwrslnk is written only when this slave's reverse line value
                    // equals the 2550 string. Otherwise its key is never read, and the slave has
                    // twelve children instead of thirteen.
                    if (ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(6460) + j.ToString() + TOe19bUr8XLUW6WlCL.WdsulIFn5P(397680)] == TOe19bUr8XLUW6WlCL.WdsulIFn5P(2550))
                    {
                        XmlElement reverseholdpwrslnk = xmlDoc.CreateElement(TOe19bUr8XLUW6WlCL.WdsulIFn5P(398736));
                        // The hold element is appended last, so when it is present it is the final
                        // child of that slave. Each slave is checked on its own, so slaves in one
                        // export can differ in child count.
                        slave.AppendChild(reverseholdpwrslnk);
                        reverseholdpwrslnk.SetAttribute(TOe19bUr8XLUW6WlCL.WdsulIFn5P(398866), ExportNodeParam[TOe19bUr8XLUW6WlCL.WdsulIFn5P(6460) + j.ToString() + TOe19bUr8XLUW6WlCL.WdsulIFn5P(397748)]);
                    }
                }
            }
        }
    }
}
