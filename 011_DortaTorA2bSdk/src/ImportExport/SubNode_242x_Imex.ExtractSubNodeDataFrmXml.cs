/*
 * Reads one sub-node description from an XML stream into a flat string map, in stages that have to
 * run in this order on the same reader, since each stage starts wherever the previous one left the
 * reader. Stage one walks the board and device elements and copies node settings under keys named
 * after their attributes, and it ends early for certain board types. Stage two finds the
 * control-packet element, parses the packet count from hex, and reads that many packet
 * descriptions into keys indexed by packet number. Stage three skips to the LSPM element and
 * collects device-address entries until that element closes. Exceptions that escape the stages are
 * reported in a message box that takes the SDK events object, but an unrecognised packet element
 * instead appends text to exceptions and returns at once.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

using DortaTor.A2bSdk.Utility;
using DortaTor.A2bSdk.Api;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class SubNode_242x_Imex
    {
        /// <summary>
        /// Fills ExportNodeParam in place and advances the caller's reader. Neither reference is
        /// reassigned, so after return the caller's reader is wherever parsing stopped, which is on
        /// the closing LSPM tag when that stage finishes normally. Keys are set through the
        /// indexer, so a key met twice keeps the later value. A key can end up mapped to null where
        /// the code copies a GetAttribute result without checking it. The method does not rethrow,
        /// so callers learn of problems only through the message box or the exceptions text.
        /// </summary>
        public static void ExtractSubNodeDataFrmXml(ref Dictionary<string, string> ExportNodeParam, ref XmlTextReader textReader, A2bSdkEvents sdkEvents)
        {
            // att holds the most recent attribute lookup for the whole method, and the outer catch
            // prints it. A parse failure therefore shows the last value read; for example, a
            // packet count of "0xZZ" is still in att when the hex parse throws.
            string att = "";
            // boardType stays empty until the board-type branch fills it. The two early-exit
            // checks in the first stage compare against whatever value it holds at that point.
            string boardType = "";
            // This try covers every stage. An exception not handled by the LSPM loop's own handler
            // skips all remaining stages and the GPIO default at the end, and goes straight to the
            // message box. Examples are an XmlException from malformed markup or a failed hex
            // parse of the packet count.
            try
            {
                // This flag is set only by the GPIOEN branch in stage one. If it is still false
                // after stage three, a default is written under the same key, so the key exists
                // after any run that reaches the end of the try.
                bool isGpioFound = false;
                // Stage one reads node by node until a DISABLEBCSTR or MSTEN attribute causes a
                // break for a matching board type. If neither break happens, this loop uses up the
                // rest of the document. Every later loop then gets false from Read at once, the
                // packet count stays zero, and only the GPIO default is added.
                while (textReader.Read())
                {
                    // This test accepts start elements whose name equals one of the listed board
                    // or MCU constants. Because && binds tighter than ||, the node-type test
                    // applies only to the parenthesised group. A node named
                    // XMLFILENAME_2427RTCBOARD2 passes whatever its node type, and then goes
                    // through the same branches as the others.
                    if (((textReader.Name == AppConstants.XMLFILENAME_SDK_N4) || (textReader.Name == AppConstants.XMLFILENAME_MCUDETAILS) ||
                        (textReader.Name == AppConstants.XMLFILENAME_2425RTCBOARD) || (textReader.Name == AppConstants.XMLFILENAME_2425RTIBOARD) ||
                        (textReader.Name == AppConstants.XMLFILENAME_2427RTCBOARD) || (textReader.Name == AppConstants.XMLFILENAME_2427RTIBOARD) ||
                        (textReader.Name == AppConstants.XMLFILENAME_2429W1RTIBOARD) ||
                        (textReader.Name == AppConstants.XMLFILENAME_2428W3RTIBOARD)) && (textReader.NodeType == XmlNodeType.Element) || (textReader.Name == AppConstants.XMLFILENAME_2427RTCBOARD2))
                    {
                        // The else-if chain stores only the first attribute it finds, in this
                        // order. If an element carries two of the listed attributes, only the one
                        // earlier in the chain is kept and the other is ignored. Apart from the
                        // GPIOEN branch and the derived GPI timing keys, each value goes under a
                        // key equal to its attribute constant.
                        if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_DEVICE)) != null)
                        {
                            // The device attribute is tested first. An element that carries both a
                            // device and a board type therefore adds only the device value, and
                            // boardType stays unchanged.
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_DEVICE] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_BOARDTYPE)) != null)
                        {
                            // The chained assignment stores the board type in the map and also
                            // copies it into the local that the break checks read. Example: the
                            // board-type element carries the XMLFILENAME_SDK_32ON32 value and a
                            // later element carries DISABLEBCSTR, so stage one ends at that later
                            // element.
                            boardType = ExportNodeParam[AppConstants.XMLFILENAME_BOARDTYPE] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_NODEADDR)) != null)
                        {
                            // The node-address value is stored in the map. The break checks
                            // further down compare boardType against board names.
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_NODEADDR] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_BOARDCAT)) != null)
                        {
                            // The board category is stored exactly as read. Unlike the board type,
                            // it is not copied into a local, so it has no effect on where stage
                            // one stops.
                            ExportNodeParam[AppConstants.XMLFILENAME_BOARDCAT] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_BOOTMODE)) != null)
                        {
                            // The boot-mode value is stored as the raw attribute string. No
                            // attribute in this chain is parsed or range-checked, so any format
                            // checking is left to whatever later reads the map.
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_BOOTMODE] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_BOOTMODE)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_BOOTMODE] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_INCTRLPKTTYPE)) != null)
                        {
                            // The control-packet type here is a single node setting stored under
                            // its own attribute name. The control packets themselves come later,
                            // in stage two, under keys indexed by packet number.
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_INCTRLPKTTYPE] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_BCASTRESPADDR)) != null)
                        {
                            // The broadcast-response address is kept as text. Whatever notation
                            // the XML uses, such as a hex prefix, reaches the map unchanged.
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_BCASTRESPADDR] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_ATTACHDSADDR)) != null)
                        {
                            // The three ATTACH address attributes (DS, STP, MSTR) are separate
                            // branches of the chain. To keep all three, each has to arrive on its
                            // own element.
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_ATTACHDSADDR] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_ATTACHSTPADDR)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_ATTACHSTPADDR] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_ATTACHMSTRADDR)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_ATTACHMSTRADDR] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_ARESPEN)) != null)
                        {
                            // ARESPEN, ARTRYLIMIT, ACMDPRFX, ACMDTO and ACKTO follow one after
                            // another and are stored as strings. A limit or timeout is not
                            // converted to a number here, so an empty or non-numeric value is kept
                            // as it is.
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_ARESPEN] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_ARTRYLIMIT)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_ARTRYLIMIT] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_ACMDPRFX)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_ACMDPRFX] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_ACMDTO)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_ACMDTO] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_ACKTO)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_ACKTO] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_MSGDA)) != null)
                        {
                            // MSGDA, MSGSA and MSGPRI use the same store-as-read rule. If a later
                            // element repeats one of them, the indexer replaces the earlier value.
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_MSGDA] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_MSGSA)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_MSGSA] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_MSGSA)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_MSGSA] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_MSGPRI)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_MSGPRI] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_TDMSMODE)) != null)
                        {
                            // The TDMS mode is one of the few single settings between the message
                            // fields and the SPI group. Its place in the chain matters only when
                            // an element also carries one of its neighbours.
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_TDMSMODE] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_SPISOPFREQ)) != null)
                        {
                            // The five SPIS attributes (OPFREQ, CLKPOL, CLKEDGE, WID, SAMPEDGE)
                            // are consecutive branches. If one element carries several of them,
                            // only the one listed first is stored.
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_SPISOPFREQ] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_SPISCLKPOL)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_SPISCLKPOL] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_SPISCLKEDGE)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_SPISCLKEDGE] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_SPISWID)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_SPISWID] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_SPISSAMPEDGE)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_SPISSAMPEDGE] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_I2CFLTEN)) != null)
                        {
                            // The five I2C settings (FLTEN, MSCLKDBWIDTH, ADDRSZ, FREQSEL,
                            // DEVADDR) are checked in this order. The device address is stored as
                            // text and is not read back anywhere in this method.
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_I2CFLTEN] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_I2CMSCLKDBWIDTH)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_I2CMSCLKDBWIDTH] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_I2CADDRSZ)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_I2CADDRSZ] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_I2CFREQSEL)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_I2CFREQSEL] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_I2CDEVADDR)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_I2CDEVADDR] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_AUDIORAT)) != null)
                        {
                            // The audio group starts here and runs through the I2S master slot.
                            // Each of these attributes is stored under its own name, with no link
                            // between them.
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_AUDIORAT] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_ASTTDMCLKDLY)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_ASTTDMCLKDLY] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_AUDIOWL)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_AUDIOWL] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_AUDIOXBCLKRATE)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_AUDIOXBCLKRATE] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_AUDIOBCLKEDGE)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_AUDIOBCLKEDGE] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_AUDIOSYNCWIDTH)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_AUDIOSYNCWIDTH] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_ASTI2SMSTRSLOT)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_ASTI2SMSTRSLOT] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_TDMSTXOFFSET)) != null)
                        {
                            // The TX offset constant is outside the SDK-prefixed set, but its
                            // value is handled like its neighbours: stored raw under the
                            // attribute's own name.
                            ExportNodeParam[AppConstants.XMLFILENAME_TDMSTXOFFSET] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_A2BA0DELREQDLY)) != null)
                        {
                            // The two A2BA0 settings, request delay and disable, sit in adjacent
                            // branches. An element carrying both keeps only the delay.
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_A2BA0DELREQDLY] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_A2BA0DELDIS)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_A2BA0DELDIS] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_SENTGPMAX)) != null)
                        {
                            // SENTGPMAX is a separate key from SENT_GP and SENTMSGSZ further down.
                            // All three can be present in the map at once if they come on separate
                            // elements.
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_SENTGPMAX] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_CFGA2BLENWIDTH)) != null)
                        {
                            // The two CFGA2BLEN attributes, width and master delay, are stored
                            // under their own names, in the same way as the other single settings.
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_CFGA2BLENWIDTH] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_CFGA2BLENMASTDLY)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_CFGA2BLENMASTDLY] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_SDB0MASKEN)) != null)
                        {
                            // SDB0 and SDB1 each have five settings, MASKEN, OEN, POL, SYNCEN and
                            // SEL, checked in the same order. SDB2 and SDB3 use a different set:
                            // EN, MASKINEN, MASKOUTEN, OEN, RXSLOT and TXSLOT.
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_SDB0MASKEN] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_SDB0OEN)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_SDB0OEN] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_SDB0POL)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_SDB0POL] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_SDB0SYNCEN)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_SDB0SYNCEN] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_SDB0SEL)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_SDB0SEL] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_SDB1MASKEN)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_SDB1MASKEN] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_SDB1OEN)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_SDB1OEN] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_SDB1POL)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_SDB1POL] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_SDB1SYNCEN)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_SDB1SYNCEN] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_SDB1SEL)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_SDB1SEL] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_SDB2EN)) != null)
                        {
                            // The SDB2 group is checked as six consecutive branches. Its RX and TX
                            // slot values stay as strings, with no conversion to slot numbers.
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_SDB2EN] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_SDB2MASKINEN)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_SDB2MASKINEN] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_SDB2MASKOUTEN)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_SDB2MASKOUTEN] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_SDB2OEN)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_SDB2OEN] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_SDB2RXSLOT)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_SDB2RXSLOT] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_SDB2TXSLOT)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_SDB2TXSLOT] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_GPIOEN)) != null)
                        {
                            // GPIOEN is the only branch here whose key differs from its attribute.
                            // The value goes under the XMLFILENAME_2427RTCBOARD2 key, which is the
                            // key the end of the method fills with a default when this branch
                            // never runs.
                            isGpioFound = true;
                            ExportNodeParam[AppConstants.XMLFILENAME_2427RTCBOARD2] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_SDB3EN)) != null)
                        {
                            // SDB3EN comes before the eight GPI source branches, while the other
                            // SDB3 settings come after them. An element carrying both SDB3EN and a
                            // GPI source selection therefore stores only SDB3EN.
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_SDB3EN] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_GPI0SRCSEL)) != null)
                        {
                            // Each GPIn source selection is stored, and then, depending on its
                            // value, companion timing attributes from the same element are copied
                            // into keys for that input. The companion attribute names are the same
                            // for all eight inputs; only the destination keys change with the
                            // index.
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_GPI0SRCSEL] = att;
                            // Example: GPI0SRCSEL equals the GPIDSTENICHX constant and the element
                            // also has both timing attributes. This adds three keys: the source
                            // selection, GPI0 delay and GPI0 duration.
                            if (att == AppConstants.XMLFILENAME_SDK_GPIDSTENICHX)
                            {
                                // The timing values are copied without a null check. If the
                                // element lacks either attribute, null is stored under that
                                // input's timing key.
                                ExportNodeParam[AppConstants.XMLFILENAME_SDK_GPI0TIMINGENDELAY] = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_GPITIMINGENDELAY);
                                ExportNodeParam[AppConstants.XMLFILENAME_SDK_GPI0TIMINGENDUR] = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_GPITIMINGENDUR);
                            }
                            else if (att == AppConstants.XMLFILENAME_SDK_GPIDSTEXTTOGCH0)
                            {
                                // For the external-toggle source, only the polarity attribute is
                                // copied. Any other source value stores just the selection and
                                // leaves the timing keys untouched.
                                ExportNodeParam[AppConstants.XMLFILENAME_SDK_GPI0TIMINGEXTTOGPOL] = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_GPITIMINGEXTTOGPOL);
                            }
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_GPI1SRCSEL)) != null)
                        {
                            // Input 1 repeats the input 0 pattern with GPI1 destination keys. The
                            // eight blocks differ only in their key constants, so a change to the
                            // pattern has to be repeated in every block to keep the inputs
                            // consistent.
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_GPI1SRCSEL] = att;
                            if (att == AppConstants.XMLFILENAME_SDK_GPIDSTENICHX)
                            {
                                ExportNodeParam[AppConstants.XMLFILENAME_SDK_GPI1TIMINGENDELAY] = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_GPITIMINGENDELAY);
                                ExportNodeParam[AppConstants.XMLFILENAME_SDK_GPI1TIMINGENDUR] = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_GPITIMINGENDUR);
                            }
                            else if (att == AppConstants.XMLFILENAME_SDK_GPIDSTEXTTOGCH0)
                            {
                                ExportNodeParam[AppConstants.XMLFILENAME_SDK_GPI1TIMINGEXTTOGPOL] = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_GPITIMINGEXTTOGPOL);
                            }
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_GPI2SRCSEL)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_GPI2SRCSEL] = att;
                            if (att == AppConstants.XMLFILENAME_SDK_GPIDSTENICHX)
                            {
                                ExportNodeParam[AppConstants.XMLFILENAME_SDK_GPI2TIMINGENDELAY] = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_GPITIMINGENDELAY);
                                ExportNodeParam[AppConstants.XMLFILENAME_SDK_GPI2TIMINGENDUR] = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_GPITIMINGENDUR);
                            }
                            else if (att == AppConstants.XMLFILENAME_SDK_GPIDSTEXTTOGCH0)
                            {
                                ExportNodeParam[AppConstants.XMLFILENAME_SDK_GPI2TIMINGEXTTOGPOL] = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_GPITIMINGEXTTOGPOL);
                            }
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_GPI3SRCSEL)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_GPI3SRCSEL] = att;
                            if (att == AppConstants.XMLFILENAME_SDK_GPIDSTENICHX)
                            {
                                ExportNodeParam[AppConstants.XMLFILENAME_SDK_GPI3TIMINGENDELAY] = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_GPITIMINGENDELAY);
                                ExportNodeParam[AppConstants.XMLFILENAME_SDK_GPI3TIMINGENDUR] = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_GPITIMINGENDUR);
                            }
                            else if (att == AppConstants.XMLFILENAME_SDK_GPIDSTEXTTOGCH0)
                            {
                                ExportNodeParam[AppConstants.XMLFILENAME_SDK_GPI3TIMINGEXTTOGPOL] = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_GPITIMINGEXTTOGPOL);
                            }
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_GPI4SRCSEL)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_GPI4SRCSEL] = att;
                            if (att == AppConstants.XMLFILENAME_SDK_GPIDSTENICHX)
                            {
                                ExportNodeParam[AppConstants.XMLFILENAME_SDK_GPI4TIMINGENDELAY] = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_GPITIMINGENDELAY);
                                ExportNodeParam[AppConstants.XMLFILENAME_SDK_GPI4TIMINGENDUR] = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_GPITIMINGENDUR);
                            }
                            else if (att == AppConstants.XMLFILENAME_SDK_GPIDSTEXTTOGCH0)
                            {
                                ExportNodeParam[AppConstants.XMLFILENAME_SDK_GPI4TIMINGEXTTOGPOL] = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_GPITIMINGEXTTOGPOL);
                            }
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_GPI5SRCSEL)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_GPI5SRCSEL] = att;
                            if (att == AppConstants.XMLFILENAME_SDK_GPIDSTENICHX)
                            {
                                ExportNodeParam[AppConstants.XMLFILENAME_SDK_GPI5TIMINGENDELAY] = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_GPITIMINGENDELAY);
                                ExportNodeParam[AppConstants.XMLFILENAME_SDK_GPI5TIMINGENDUR] = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_GPITIMINGENDUR);
                            }
                            else if (att == AppConstants.XMLFILENAME_SDK_GPIDSTEXTTOGCH0)
                            {
                                ExportNodeParam[AppConstants.XMLFILENAME_SDK_GPI5TIMINGEXTTOGPOL] = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_GPITIMINGEXTTOGPOL);
                            }
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_GPI6SRCSEL)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_GPI6SRCSEL] = att;
                            if (att == AppConstants.XMLFILENAME_SDK_GPIDSTENICHX)
                            {
                                ExportNodeParam[AppConstants.XMLFILENAME_SDK_GPI6TIMINGENDELAY] = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_GPITIMINGENDELAY);
                                ExportNodeParam[AppConstants.XMLFILENAME_SDK_GPI6TIMINGENDUR] = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_GPITIMINGENDUR);
                            }
                            else if (att == AppConstants.XMLFILENAME_SDK_GPIDSTEXTTOGCH0)
                            {
                                ExportNodeParam[AppConstants.XMLFILENAME_SDK_GPI6TIMINGEXTTOGPOL] = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_GPITIMINGEXTTOGPOL);
                            }
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_GPI7SRCSEL)) != null)
                        {
                            // Input 7 is the last of the eight blocks. After it the chain
                            // continues with the remaining SDB3 settings, so those are checked
                            // after every GPI source selection.
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_GPI7SRCSEL] = att;
                            if (att == AppConstants.XMLFILENAME_SDK_GPIDSTENICHX)
                            {
                                ExportNodeParam[AppConstants.XMLFILENAME_SDK_GPI7TIMINGENDELAY] = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_GPITIMINGENDELAY);
                                ExportNodeParam[AppConstants.XMLFILENAME_SDK_GPI7TIMINGENDUR] = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_GPITIMINGENDUR);
                            }
                            else if (att == AppConstants.XMLFILENAME_SDK_GPIDSTEXTTOGCH0)
                            {
                                ExportNodeParam[AppConstants.XMLFILENAME_SDK_GPI7TIMINGEXTTOGPOL] = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_GPITIMINGEXTTOGPOL);
                            }
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_SDB3MASKINEN)) != null)
                        {
                            // These are the SDB3 settings after EN, in the same order as the SDB2
                            // group. An element carrying an SDB3 setting and a GPI source
                            // selection keeps only the GPI selection.
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_SDB3MASKINEN] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_SDB3MASKOUTEN)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_SDB3MASKOUTEN] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_SDB3OEN)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_SDB3OEN] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_SDB3RXSLOT)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_SDB3RXSLOT] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_SDB3TXSLOT)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_SDB3TXSLOT] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_SENTMSGSZ)) != null)
                        {
                            // SENTMSGSZ sits between the SDB3 group and the PDM inputs. As with
                            // the other single settings, a repeat on a later element replaces the
                            // stored value.
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_SENTMSGSZ] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_PDMICLKSEL)) != null)
                        {
                            // The two PDMI selections, clock and data, are separate branches. An
                            // element with both keeps only the clock selection.
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_PDMICLKSEL] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_PDMIDATASEL)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_PDMIDATASEL] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_DMAENCH0)) != null)
                        {
                            // The DMA enable and destination for channel 0 are the only DMA
                            // attributes this chain recognises.
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_DMAENCH0] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_DMADSTCH0)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_DMADSTCH0] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_INTRGPEN)) != null)
                        {
                            // The four interrupt enables (GP, DATA, CHG, SLVERR) are stored as
                            // strings. Any mapping to bit masks has to happen wherever the map is
                            // read.
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_INTRGPEN] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_INTRDATAEN)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_INTRDATAEN] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_INTRCHGEN)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_INTRCHGEN] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_INTRSLVERREN)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_INTRSLVERREN] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_STPRDACMDEN)) != null)
                        {
                            // The five STP enables run from STPRDACMDEN to STPWRCFG1EN. They come
                            // before the numbered node-configuration attributes, so if one element
                            // carries both, the STP enable wins.
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_STPRDACMDEN] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_STPPPTYPEN)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_STPPPTYPEN] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_STPWRACMDEN)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_STPWRACMDEN] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_STPL2EN)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_STPL2EN] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_STPWRCFG1EN)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_STPWRCFG1EN] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_NODECFG01)) != null)
                        {
                            // Twenty-six numbered node-configuration attributes, 01 to 26, have
                            // one branch each. They are separate from the RDB and WDB register
                            // attributes that are scanned in the fallback branch below.
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_NODECFG01] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_NODECFG02)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_NODECFG02] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_NODECFG03)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_NODECFG03] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_NODECFG04)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_NODECFG04] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_NODECFG05)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_NODECFG05] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_NODECFG06)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_NODECFG06] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_NODECFG07)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_NODECFG07] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_NODECFG08)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_NODECFG08] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_NODECFG09)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_NODECFG09] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_NODECFG10)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_NODECFG10] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_NODECFG11)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_NODECFG11] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_NODECFG12)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_NODECFG12] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_NODECFG13)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_NODECFG13] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_NODECFG14)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_NODECFG14] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_NODECFG15)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_NODECFG15] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_NODECFG16)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_NODECFG16] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_NODECFG17)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_NODECFG17] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_NODECFG18)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_NODECFG18] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_NODECFG19)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_NODECFG19] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_NODECFG20)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_NODECFG20] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_NODECFG21)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_NODECFG21] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_NODECFG22)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_NODECFG22] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_NODECFG23)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_NODECFG23] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_NODECFG24)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_NODECFG24] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_NODECFG25)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_NODECFG25] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_NODECFG26)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_NODECFG26] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_ANUXPLLVCOOFFSET)) != null)
                        {
                            // The ANUXPLL VCO offset is the last plain setting before the
                            // attributes that can end stage one.
                            ExportNodeParam[AppConstants.XMLFILENAME_ANUXPLLVCOOFFSET] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_DISABLEBCSTR)) != null)
                        {
                            // The value is stored before the board-type test, so the map holds it
                            // even when the loop ends on this element.
                            ExportNodeParam[AppConstants.XMLFILENAME_DISABLEBCSTR] = att;
                            // Four board types end stage one here: XMLFILENAME_SDK_16ON16,
                            // XMLFILENAME_SDK_32OFF32, BOARDNAME_ADGW2428W3EVB and
                            // XMLFILENAME_SDK_32ON32. For any other board type, reading continues
                            // with the next node.
                            if (boardType == AppConstants.XMLFILENAME_SDK_16ON16 || boardType == AppConstants.XMLFILENAME_SDK_32OFF32 || boardType == AppConstants.BOARDNAME_ADGW2428W3EVB || boardType == AppConstants.XMLFILENAME_SDK_32ON32)
                            {
                                // The break leaves only this while loop, not the try. Stage two
                                // then starts reading at the node after this element.
                                break;
                            }
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_BDISABLE)) != null)
                        {
                            // BDISABLE is checked after DISABLEBCSTR. An element carrying both
                            // stores only DISABLEBCSTR and may end the stage.
                            ExportNodeParam[AppConstants.XMLFILENAME_BDISABLE] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SENT_GP)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_SENT_GP] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_MSTEN)) != null)
                        {
                            // This is the second place stage one can end. MSTEN is stored first,
                            // and the loop ends only if the board type is one of the five MSTB
                            // board constants.
                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_MSTEN] = att;
                            // These are separate board constants from the DISABLEBCSTR list. A
                            // board type in neither list never triggers a break, and stage one
                            // then runs to the end of the document.
                            if (boardType == AppConstants.XMLFILENAME_SDK_MSTB_BOARD1 || boardType == AppConstants.XMLFILENAME_SDK_MSTB_BOARD2 || boardType == AppConstants.XMLFILENAME_SDK_MSTB_BOARD3 || boardType == AppConstants.XMLFILENAME_SDK_MSTB_BOARD4 || boardType == AppConstants.XMLFILENAME_SDK_MSTB_BOARD5)
                            {
                                // As with the earlier break, the reader stays just past this
                                // element, and stage two's search for the control-packet element
                                // starts from there.
                                break;
                            }
                        }
                        else
                        {
                            // This fallback handles an accepted element that has none of the named
                            // attributes. flag starts true and is cleared by every register or
                            // numbered attribute found below; if it is still true at the end, the
                            // element is reported. Unlike the chain above, this branch stores
                            // every match on the element, not just the first.
                            bool flag = true;
                            // Looks up RDB0 through RDB31 by appending the decimal index to the
                            // XMLFILENAME_SDK_RDB text. Indexes are not zero-padded, so for i = 5
                            // the name ends in "5", not "05".
                            for (int i = 0; i < 32; i++)
                            {
                                if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_RDB + i.ToString())) != null)
                                {
                                    ExportNodeParam[AppConstants.XMLFILENAME_SDK_RDB + i.ToString()] = att;
                                    flag = false;
                                }
                            }
                            // WDB uses the same 0 to 31 range and naming as RDB. Read and write
                            // entries with the same index go to separate keys.
                            for (int i = 0; i < 32; i++)
                            {
                                if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_WDB + i.ToString())) != null)
                                {
                                    ExportNodeParam[AppConstants.XMLFILENAME_SDK_WDB + i.ToString()] = att;
                                    flag = false;
                                }
                            }
                            // CONTROLREGPEC is a single attribute with no index. It is looked up
                            // whether or not any RDB or WDB entry was found.
                            if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_CONTROLREGPEC)) != null)
                            {
                                ExportNodeParam[AppConstants.XMLFILENAME_SDK_CONTROLREGPEC] = att;
                                flag = false;
                            }
                            // For each index 0 to 7, the plain RI2CM name takes priority over the
                            // RI2CMT-suffixed name. Only when neither is present are the I2CREGS
                            // device names for that index tried, so an element with RI2CM3 never
                            // has its I2CREGS3 device entries read.
                            for (int i = 0; i < 8; i++)
                            {
                                if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_RI2CM + i.ToString())) != null)
                                {
                                    ExportNodeParam[AppConstants.XMLFILENAME_SDK_RI2CM + i.ToString()] = att;
                                    flag = false;
                                }
                                else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_RI2CM + i.ToString() + AppConstants.XMLFILENAME_SDK_RI2CMT)) != null)
                                {
                                    ExportNodeParam[AppConstants.XMLFILENAME_SDK_RI2CM + i.ToString() + AppConstants.XMLFILENAME_SDK_RI2CMT] = att;
                                    flag = false;
                                }
                                else
                                {
                                    // Probes eight device slots for the current index. Across all
                                    // eight indexes, an element can be checked for up to 64 such
                                    // names.
                                    for (int j = 0; j < 8; j++)
                                    {
                                        // The name is built from the I2CREGS text, the outer
                                        // index, the I2CDEVICE text and the inner index. Example:
                                        // i = 2 and j = 5 give the I2CREGS text, "2", the
                                        // I2CDEVICE text, "5"; the same string is then used as the
                                        // key.
                                        if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_I2CREGS + i.ToString() + AppConstants.XMLFILENAME_SDK_I2CDEVICE + j.ToString())) != null)
                                        {
                                            ExportNodeParam[AppConstants.XMLFILENAME_SDK_I2CREGS + i.ToString() + AppConstants.XMLFILENAME_SDK_I2CDEVICE + j.ToString()] = att;
                                            flag = false;
                                        }
                                    }
                                }
                            }

                            // I2STDMREGS is a single attribute checked once per fallback element,
                            // whatever the I2C loop found.
                            if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_I2STDMREGS)) != null)
                            {
                                ExportNodeParam[AppConstants.XMLFILENAME_I2STDMREGS] = att;
                                flag = false;
                            }
                            // The I2CREGS prefix is reused here with the I2SSLAVE suffix for
                            // indexes 0 to 7. These lookups run for every index, even one where
                            // the RI2CM branch above matched.
                            for (int i = 0; i < 8; i++)
                            {
                                if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_I2CREGS + i.ToString() + AppConstants.XMLFILENAME_I2SSLAVE)) != null)
                                {
                                    ExportNodeParam[AppConstants.XMLFILENAME_SDK_I2CREGS + i.ToString() + AppConstants.XMLFILENAME_I2SSLAVE] = att;
                                    flag = false;
                                }
                            }

                            // This only warns. Nothing was stored for this element, and the loop
                            // continues with the next node.
                            if (flag)
                            {
                                MessageBox.Show(AppConstants.MESSAGE_XML_WARNING_MSG_1_FIRST + att + AppConstants.MESSAGE_XML_WARNING_MSG_1_SECOND, AppConstants.MESSAGE_XML_WARNING_TITLE_1, MessageBoxButtons.OK, MessageBoxIcon.Warning, sdkEvents);
                            }
                        }
                    }
                }
                // count is the number of control packets given by the packet-count attribute.
                // devCount is the index of the packet being filled; it moves on only when a device
                // attribute completes a packet.
                int count = 0, devCount = 0;
                // Get Command mode packet data
                while (textReader.Read())
                {
                    // Stage two looks for the first control-packet start element after the point
                    // where stage one stopped. Nodes in between are read past without being
                    // examined.
                    if (textReader.Name == AppConstants.XMLFILENAME_CTRLPKT && textReader.NodeType == XmlNodeType.Element)
                    {
                        // The packet count is stored before it is parsed. A value that fails to
                        // parse is still in the map when the outer catch runs.
                        att = textReader.GetAttribute(AppConstants.XMLFILENAME_NCPKT);
                        ExportNodeParam[AppConstants.XMLFILENAME_NCPKT] = att;
                        // The first two characters are dropped and the rest is parsed as hex,
                        // which fits a "0x" prefix: "0x0A" becomes "0A", which is 10 packets. A
                        // missing attribute makes Substring throw on null, a value shorter than
                        // two characters throws out of range, and non-hex digits throw a
                        // FormatException. Each of these ends in the outer catch.
                        count = Int32.Parse(att.Substring(2), NumberStyles.AllowHexSpecifier);
                        // Only the first control-packet element is used. Any later one is not
                        // reached by this search.
                        break;
                    }
                }
                // Read runs before the count test, so the loop takes one more node after the last
                // packet is complete. With a count of zero it reads and discards one node. If the
                // document ends early, fewer packets than count are stored and no error is raised.
                while (textReader.Read() && devCount < count)
                {
                    // Only start elements for single packets are handled. End tags, whitespace and
                    // other elements are read past without effect.
                    if (textReader.Name == AppConstants.XMLFILENAME_SINGLECPKT && textReader.NodeType == XmlNodeType.Element)
                    {
                        // As in stage one, each element adds one field: the first attribute
                        // present in this order. The key is the CTRLP text, the current devCount
                        // and a field suffix; for devCount = 2 the command key is the CTRLP text,
                        // "2", the CTRLP_EXCMD text.
                        if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_EXCMD)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_CTRLP + devCount.ToString() + AppConstants.XMLFILENAME_CTRLP_EXCMD] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_ECPKTADDR)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_CTRLP + devCount.ToString() + AppConstants.XMLFILENAME_CTRLP_ECPKTADDR] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_WTVALUE)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_CTRLP + devCount.ToString() + AppConstants.XMLFILENAME_CTRLP_WTVALUE] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_CPKTBYTE0)) != null)
                        {
                            // The eight packet byte fields, BYTE0 to BYTE7, each come on their own
                            // element. They are stored under the same packet index until the
                            // device attribute moves it on.
                            ExportNodeParam[AppConstants.XMLFILENAME_CTRLP + devCount.ToString() + AppConstants.XMLFILENAME_CTRLP_CPKTBYTE0] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_CPKTBYTE1)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_CTRLP + devCount.ToString() + AppConstants.XMLFILENAME_CTRLP_CPKTBYTE1] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_CPKTBYTE2)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_CTRLP + devCount.ToString() + AppConstants.XMLFILENAME_CTRLP_CPKTBYTE2] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_CPKTBYTE3)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_CTRLP + devCount.ToString() + AppConstants.XMLFILENAME_CTRLP_CPKTBYTE3] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_CPKTBYTE4)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_CTRLP + devCount.ToString() + AppConstants.XMLFILENAME_CTRLP_CPKTBYTE4] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_CPKTBYTE5)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_CTRLP + devCount.ToString() + AppConstants.XMLFILENAME_CTRLP_CPKTBYTE5] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_CPKTBYTE6)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_CTRLP + devCount.ToString() + AppConstants.XMLFILENAME_CTRLP_CPKTBYTE6] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_CPKTBYTE7)) != null)
                        {
                            ExportNodeParam[AppConstants.XMLFILENAME_CTRLP + devCount.ToString() + AppConstants.XMLFILENAME_CTRLP_CPKTBYTE7] = att;
                        }
                        else if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SDK_CPKTDEVICE)) != null)
                        {
                            // The device attribute completes a packet. It is stored, an optional
                            // GPIO register value is fetched, and devCount is increased, so every
                            // later field belongs to the next packet. Fields from two packets with
                            // no device element between them share one index, and later fields
                            // replace earlier ones.
                            ExportNodeParam[AppConstants.XMLFILENAME_CTRLP + devCount.ToString() + AppConstants.XMLFILENAME_CTRLP_DEVICE] = att;
                            // Only for the GPIO device value does the reader scan forward past
                            // this element to the first node carrying the DISREG attribute,
                            // whatever that node's name or type.
                            if (att == AppConstants.XMLFILENAME_SDK_DEVICEGPIO)
                            {
                                do
                                {
                                    // If the document ends during the scan, att is left null and
                                    // null is stored under the DISREG key.
                                    if (!textReader.Read())
                                    {
                                        break;
                                    }
                                    // Text, whitespace and end-tag nodes have no attributes, so
                                    // GetAttribute returns null for them and the scan continues.
                                    att = textReader.GetAttribute(AppConstants.XMLFILENAME_DISREG);
                                } while (att == null);

                                // The scan has already moved the reader, so the next Read in the
                                // loop starts after the DISREG node. A packet element passed over
                                // during the scan is not processed.
                                ExportNodeParam[AppConstants.XMLFILENAME_CTRLP + devCount.ToString() + AppConstants.XMLFILENAME_CTRLP_DISREG] = att;
                            }
                            // devCount is increased for every device attribute, GPIO or not. When
                            // it reaches count, the while test ends stage two.
                            devCount++;
                        }
                        else
                        {
                            // A packet element with none of the known attributes stops the whole
                            // import. A message is added to the exceptions text and the method
                            // returns from inside the try, so no message box appears, the LSPM
                            // stage never runs and the GPIO default is not written.
                            exceptions += AppConstants.MESSAGE_INVALID_XML_PINTXT;
                            return;
                        }
                    }
                }
                // Get Local SPM data
                int localCount = 0, cmdPktCount = 0;
                // The LSPM device-address entries have their own counters. Their local and packet
                // indexes start at 0 independently of the plain DA entries.
                int lspmLocalCount = 0, lspmCmdPktCount = 0;
                // The RSPM device-address entries keep a third pair of counters, so each of the
                // six key groups is numbered from 0.
                int rspmLocalCount = 0, rspmCmdPktCount = 0;
                // Skips forward to the start of the LSPM element. Earlier nodes, including any
                // packet elements left after stage two, are ignored; if no LSPM element exists,
                // this loop ends at the end of the document and the next loop reads nothing.
                while (textReader.Read())
                {
                    if (textReader.Name == AppConstants.XMLFILENAME_LSPM && textReader.NodeType == XmlNodeType.Element)
                    {
                        break;
                    }
                }
                // Stage three handles children of LSPM until its closing tag. The name tests form
                // one else-if chain, so each node matches at most one kind.
                while (textReader.Read())
                {
                    // This try catches any exception while handling one node and moves on to the
                    // next Read, so a bad child element loses only its own data. Exceptions from
                    // Read itself are raised outside this try and reach the outer catch.
                    try
                    {
                        // Get and set Node Device Details
                        if (textReader.Name == AppConstants.XMLFILENAME_NDD && textReader.NodeType == XmlNodeType.Element)
                        {
                            // Only the SNADDR attribute is used, and it is stored under the
                            // NDD_NODEADDR key, a different name from the attribute. A later NDD
                            // element replaces it.
                            if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_NDD_SNADDR)) != null)
                            {
                                ExportNodeParam[AppConstants.XMLFILENAME_NDD_NODEADDR] = att;
                            }
                        }
                        // Get and set Device address attributes
                        else if (textReader.Name == AppConstants.XMLFILENAME_DA && textReader.NodeType == XmlNodeType.Element)
                        {
                            // Every field defaults to an empty string. An attribute missing from
                            // the element is stored as "" rather than null, unlike the unchecked
                            // lookups in stage one.
                            string devID = "", addrReln = "", length = "", paritySel = "";
                            string offset = "", devAddr = "", sDel = "", parType = "";

                            // The eight lookups are separate ifs, not a chain, so every attribute
                            // present on the element is read.
                            if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_DEV_ID)) != null)
                            {
                                devID = att;
                            }
                            if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_ADDR_REL)) != null)
                            {
                                addrReln = att;
                            }
                            if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_DEV_ADDR)) != null)
                            {
                                devAddr = att;
                            }
                            if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_OFFSET)) != null)
                            {
                                offset = att;
                            }
                            if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_LENGTH)) != null)
                            {
                                length = att;
                            }
                            if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_PARITY_SEL)) != null)
                            {
                                paritySel = att;
                            }
                            if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SLV_DEL)) != null)
                            {
                                sDel = att;
                            }
                            if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_PAR_TYPE)) != null)
                            {
                                parType = att;
                            }
                            // The parameter type decides which indexed group the entry joins. An
                            // element whose type is missing, or is neither LADDR nor PADDR, is
                            // read but not stored and does not advance a counter.
                            if (parType == AppConstants.XMLFILENAME_LADDR)
                            {
                                // The key is the LSPM_LADDR text, then localCount, then the field
                                // name. The DEV_ID, ADDR_REL, SLV_DEL and PAR_TYPE suffixes reuse
                                // the attribute constants, while length, parity select, offset and
                                // device address use the DA_ variants, so code reading these keys
                                // has to use the same mix.
                                ExportNodeParam[AppConstants.XMLFILENAME_LSPM_LADDR + localCount.ToString() + AppConstants.XMLFILENAME_DEV_ID] = devID;
                                ExportNodeParam[AppConstants.XMLFILENAME_LSPM_LADDR + localCount.ToString() + AppConstants.XMLFILENAME_ADDR_REL] = addrReln;
                                ExportNodeParam[AppConstants.XMLFILENAME_LSPM_LADDR + localCount.ToString() + AppConstants.XMLFILENAME_DA_LENGTH] = length;
                                ExportNodeParam[AppConstants.XMLFILENAME_LSPM_LADDR + localCount.ToString() + AppConstants.XMLFILENAME_DA_PARITY_SEL] = paritySel;
                                ExportNodeParam[AppConstants.XMLFILENAME_LSPM_LADDR + localCount.ToString() + AppConstants.XMLFILENAME_DA_OFFSET] = offset;
                                ExportNodeParam[AppConstants.XMLFILENAME_LSPM_LADDR + localCount.ToString() + AppConstants.XMLFILENAME_DA_DEV_ADDR] = devAddr;
                                ExportNodeParam[AppConstants.XMLFILENAME_LSPM_LADDR + localCount.ToString() + AppConstants.XMLFILENAME_SLV_DEL] = sDel;
                                // The stored type is the constant itself, which equals parType in
                                // this branch.
                                ExportNodeParam[AppConstants.XMLFILENAME_LSPM_LADDR + localCount.ToString() + AppConstants.XMLFILENAME_PAR_TYPE] = AppConstants.XMLFILENAME_LADDR;
                                // Counting only stored entries keeps each group's indexes dense.
                                // DA elements typed LADDR, PADDR, LADDR become local 0, packet 0
                                // and local 1.
                                localCount++;
                            }
                            else if (parType == AppConstants.XMLFILENAME_PADDR)
                            {
                                // Packet-type DA entries use the DATA_ADDR prefix and their own
                                // counter, cmdPktCount, with the same suffix mix as the local
                                // branch.
                                ExportNodeParam[AppConstants.XMLFILENAME_DATA_ADDR + cmdPktCount.ToString() + AppConstants.XMLFILENAME_DEV_ID] = devID;
                                ExportNodeParam[AppConstants.XMLFILENAME_DATA_ADDR + cmdPktCount.ToString() + AppConstants.XMLFILENAME_ADDR_REL] = addrReln;
                                ExportNodeParam[AppConstants.XMLFILENAME_DATA_ADDR + cmdPktCount.ToString() + AppConstants.XMLFILENAME_DA_LENGTH] = length;
                                ExportNodeParam[AppConstants.XMLFILENAME_DATA_ADDR + cmdPktCount.ToString() + AppConstants.XMLFILENAME_DA_PARITY_SEL] = paritySel;
                                ExportNodeParam[AppConstants.XMLFILENAME_DATA_ADDR + cmdPktCount.ToString() + AppConstants.XMLFILENAME_DA_OFFSET] = offset;
                                ExportNodeParam[AppConstants.XMLFILENAME_DATA_ADDR + cmdPktCount.ToString() + AppConstants.XMLFILENAME_DA_DEV_ADDR] = devAddr;
                                ExportNodeParam[AppConstants.XMLFILENAME_DATA_ADDR + cmdPktCount.ToString() + AppConstants.XMLFILENAME_SLV_DEL] = sDel;
                                ExportNodeParam[AppConstants.XMLFILENAME_DATA_ADDR + cmdPktCount.ToString() + AppConstants.XMLFILENAME_PAR_TYPE] = AppConstants.XMLFILENAME_PADDR;
                                cmdPktCount++;
                            }
                        }
                        // Get LSPM attributes
                        else if (textReader.Name == AppConstants.XMLFILENAME_LSPMN && textReader.NodeType == XmlNodeType.Element)
                        {
                            // LSPMN supplies one device value, stored under LSPMN_DEVICE. A
                            // repeated LSPMN element replaces it.
                            if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_LSPMND)) != null)
                            {
                                ExportNodeParam[AppConstants.XMLFILENAME_LSPMN_DEVICE] = att;
                            }
                        }
                        // Get and set LSPM device address attributes
                        else if (textReader.Name == AppConstants.XMLFILENAME_LSPMDA && textReader.NodeType == XmlNodeType.Element)
                        {
                            // This repeats the eight-field read from the DA branch; only the key
                            // prefixes and counters differ. A change to the field list has to be
                            // made in all three copies.
                            string devID = "", addrReln = "", length = "", paritySel = "";
                            string offset = "", devAddr = "", sDel = "", parType = "";

                            if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_DEV_ID)) != null)
                            {
                                devID = att;
                            }
                            if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_ADDR_REL)) != null)
                            {
                                addrReln = att;
                            }
                            if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_DEV_ADDR)) != null)
                            {
                                devAddr = att;
                            }
                            if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_OFFSET)) != null)
                            {
                                offset = att;
                            }
                            if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_LENGTH)) != null)
                            {
                                length = att;
                            }
                            if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_PARITY_SEL)) != null)
                            {
                                paritySel = att;
                            }
                            if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SLV_DEL)) != null)
                            {
                                sDel = att;
                            }
                            if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_PAR_TYPE)) != null)
                            {
                                parType = att;
                            }
                            if (parType == AppConstants.XMLFILENAME_LADDR)
                            {
                                // LSPM device-address entries use the LSPMDA_LADDR and
                                // LSPMDA_PADDR prefixes with their own counters. They stay
                                // separate from DA entries that have the same index.
                                ExportNodeParam[AppConstants.XMLFILENAME_LSPMDA_LADDR + lspmLocalCount.ToString() + AppConstants.XMLFILENAME_DEV_ID] = devID;
                                ExportNodeParam[AppConstants.XMLFILENAME_LSPMDA_LADDR + lspmLocalCount.ToString() + AppConstants.XMLFILENAME_ADDR_REL] = addrReln;
                                ExportNodeParam[AppConstants.XMLFILENAME_LSPMDA_LADDR + lspmLocalCount.ToString() + AppConstants.XMLFILENAME_DA_LENGTH] = length;
                                ExportNodeParam[AppConstants.XMLFILENAME_LSPMDA_LADDR + lspmLocalCount.ToString() + AppConstants.XMLFILENAME_DA_PARITY_SEL] = paritySel;
                                ExportNodeParam[AppConstants.XMLFILENAME_LSPMDA_LADDR + lspmLocalCount.ToString() + AppConstants.XMLFILENAME_DA_OFFSET] = offset;
                                ExportNodeParam[AppConstants.XMLFILENAME_LSPMDA_LADDR + lspmLocalCount.ToString() + AppConstants.XMLFILENAME_DA_DEV_ADDR] = devAddr;
                                ExportNodeParam[AppConstants.XMLFILENAME_LSPMDA_LADDR + lspmLocalCount.ToString() + AppConstants.XMLFILENAME_SLV_DEL] = sDel;
                                ExportNodeParam[AppConstants.XMLFILENAME_LSPMDA_LADDR + lspmLocalCount.ToString() + AppConstants.XMLFILENAME_PAR_TYPE] = AppConstants.XMLFILENAME_LADDR;
                                lspmLocalCount++;
                            }
                            else if (parType == AppConstants.XMLFILENAME_PADDR)
                            {
                                ExportNodeParam[AppConstants.XMLFILENAME_LSPMDA_PADDR + lspmCmdPktCount.ToString() + AppConstants.XMLFILENAME_DEV_ID] = devID;
                                ExportNodeParam[AppConstants.XMLFILENAME_LSPMDA_PADDR + lspmCmdPktCount.ToString() + AppConstants.XMLFILENAME_ADDR_REL] = addrReln;
                                ExportNodeParam[AppConstants.XMLFILENAME_LSPMDA_PADDR + lspmCmdPktCount.ToString() + AppConstants.XMLFILENAME_DA_LENGTH] = length;
                                ExportNodeParam[AppConstants.XMLFILENAME_LSPMDA_PADDR + lspmCmdPktCount.ToString() + AppConstants.XMLFILENAME_DA_PARITY_SEL] = paritySel;
                                ExportNodeParam[AppConstants.XMLFILENAME_LSPMDA_PADDR + lspmCmdPktCount.ToString() + AppConstants.XMLFILENAME_DA_OFFSET] = offset;
                                ExportNodeParam[AppConstants.XMLFILENAME_LSPMDA_PADDR + lspmCmdPktCount.ToString() + AppConstants.XMLFILENAME_DA_DEV_ADDR] = devAddr;
                                ExportNodeParam[AppConstants.XMLFILENAME_LSPMDA_PADDR + lspmCmdPktCount.ToString() + AppConstants.XMLFILENAME_SLV_DEL] = sDel;
                                ExportNodeParam[AppConstants.XMLFILENAME_LSPMDA_PADDR + lspmCmdPktCount.ToString() + AppConstants.XMLFILENAME_PAR_TYPE] = AppConstants.XMLFILENAME_PADDR;
                                lspmCmdPktCount++;
                            }
                        }
                        // Get RSPM attributes
                        else if (textReader.Name == AppConstants.XMLFILENAME_RSPMN && textReader.NodeType == XmlNodeType.Element)
                        {
                            // RSPMN works like LSPMN: one device value under RSPMN_DEVICE,
                            // replaced by any later RSPMN element.
                            if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_RSPMND)) != null)
                            {
                                ExportNodeParam[AppConstants.XMLFILENAME_RSPMN_DEVICE] = att;
                            }
                        }
                        // Get and set RSPM device address attributes
                        else if (textReader.Name == AppConstants.XMLFILENAME_RSPMDA && textReader.NodeType == XmlNodeType.Element)
                        {
                            // This is the third copy, for RSPM device addresses, using the RSPMDA
                            // prefixes and the rspm counters. Elements whose type is neither LADDR
                            // nor PADDR are again dropped.
                            string devID = "", addrReln = "", length = "", paritySel = "";
                            string offset = "", devAddr = "", sDel = "", parType = "";

                            if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_DEV_ID)) != null)
                            {
                                devID = att;
                            }
                            if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_ADDR_REL)) != null)
                            {
                                addrReln = att;
                            }
                            if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_DEV_ADDR)) != null)
                            {
                                devAddr = att;
                            }
                            if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_OFFSET)) != null)
                            {
                                offset = att;
                            }
                            if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_LENGTH)) != null)
                            {
                                length = att;
                            }
                            if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_PARITY_SEL)) != null)
                            {
                                paritySel = att;
                            }
                            if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_SLV_DEL)) != null)
                            {
                                sDel = att;
                            }
                            if ((att = textReader.GetAttribute(AppConstants.XMLFILENAME_PAR_TYPE)) != null)
                            {
                                parType = att;
                            }
                            if (parType == AppConstants.XMLFILENAME_LADDR)
                            {
                                ExportNodeParam[AppConstants.XMLFILENAME_RSPMDA_LADDR + rspmLocalCount.ToString() + AppConstants.XMLFILENAME_DEV_ID] = devID;
                                ExportNodeParam[AppConstants.XMLFILENAME_RSPMDA_LADDR + rspmLocalCount.ToString() + AppConstants.XMLFILENAME_ADDR_REL] = addrReln;
                                ExportNodeParam[AppConstants.XMLFILENAME_RSPMDA_LADDR + rspmLocalCount.ToString() + AppConstants.XMLFILENAME_DA_LENGTH] = length;
                                ExportNodeParam[AppConstants.XMLFILENAME_RSPMDA_LADDR + rspmLocalCount.ToString() + AppConstants.XMLFILENAME_DA_PARITY_SEL] = paritySel;
                                ExportNodeParam[AppConstants.XMLFILENAME_RSPMDA_LADDR + rspmLocalCount.ToString() + AppConstants.XMLFILENAME_DA_OFFSET] = offset;
                                ExportNodeParam[AppConstants.XMLFILENAME_RSPMDA_LADDR + rspmLocalCount.ToString() + AppConstants.XMLFILENAME_DA_DEV_ADDR] = devAddr;
                                ExportNodeParam[AppConstants.XMLFILENAME_RSPMDA_LADDR + rspmLocalCount.ToString() + AppConstants.XMLFILENAME_SLV_DEL] = sDel;
                                ExportNodeParam[AppConstants.XMLFILENAME_RSPMDA_LADDR + rspmLocalCount.ToString() + AppConstants.XMLFILENAME_PAR_TYPE] = AppConstants.XMLFILENAME_LADDR;
                                rspmLocalCount++;
                            }
                            else if (parType == AppConstants.XMLFILENAME_PADDR)
                            {
                                ExportNodeParam[AppConstants.XMLFILENAME_RSPMDA_PADDR + rspmCmdPktCount.ToString() + AppConstants.XMLFILENAME_DEV_ID] = devID;
                                ExportNodeParam[AppConstants.XMLFILENAME_RSPMDA_PADDR + rspmCmdPktCount.ToString() + AppConstants.XMLFILENAME_ADDR_REL] = addrReln;
                                ExportNodeParam[AppConstants.XMLFILENAME_RSPMDA_PADDR + rspmCmdPktCount.ToString() + AppConstants.XMLFILENAME_DA_LENGTH] = length;
                                ExportNodeParam[AppConstants.XMLFILENAME_RSPMDA_PADDR + rspmCmdPktCount.ToString() + AppConstants.XMLFILENAME_DA_PARITY_SEL] = paritySel;
                                ExportNodeParam[AppConstants.XMLFILENAME_RSPMDA_PADDR + rspmCmdPktCount.ToString() + AppConstants.XMLFILENAME_DA_OFFSET] = offset;
                                ExportNodeParam[AppConstants.XMLFILENAME_RSPMDA_PADDR + rspmCmdPktCount.ToString() + AppConstants.XMLFILENAME_DA_DEV_ADDR] = devAddr;
                                ExportNodeParam[AppConstants.XMLFILENAME_RSPMDA_PADDR + rspmCmdPktCount.ToString() + AppConstants.XMLFILENAME_SLV_DEL] = sDel;
                                ExportNodeParam[AppConstants.XMLFILENAME_RSPMDA_PADDR + rspmCmdPktCount.ToString() + AppConstants.XMLFILENAME_PAR_TYPE] = AppConstants.XMLFILENAME_PADDR;
                                rspmCmdPktCount++;
                            }
                        }
                        else if (textReader.Name == AppConstants.XMLFILENAME_LSPM && textReader.NodeType == XmlNodeType.EndElement)
                        {
                            // Stage three ends at the first LSPM end tag, which leaves the reader
                            // on that tag for the caller.
                            break;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                // Reached once stage three ends, either at the LSPM end tag or at the end of the
                // document. It is skipped when stage two returns early or an exception reaches the
                // outer catch.
                if (!isGpioFound)
                {
                    // Gives the GPIO key the APPLICATION_SEND_VERI_ZERO value when stage one saw
                    // no GPIOEN attribute. The key is then present after every run that gets this
                    // far.
                    ExportNodeParam[AppConstants.XMLFILENAME_2427RTCBOARD2] = AppConstants.APPLICATION_SEND_VERI_ZERO;
                }
            }
            catch
            {
                // Reports any exception that escaped the stages, with att in the message text. att
                // holds its last assigned value, possibly null, which string concatenation shows
                // as empty. Entries stored before the failure stay in the map.
                MessageBox.Show(AppConstants.MESSAGE_CANNOT_PARSE_THIS_XM + att + AppConstants.MESSAGE_CANNOT_PARSE_THIS_XM2, AppConstants.MESSAGE_XML_ERROR_TAG, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, sdkEvents);
            }
            return;
        }
    }
}
