/*
 * Reads a sub-node's settings from an XML stream into a string dictionary, making three passes in
 * order over one forward-only XmlTextReader. The first pass scans map, diag, analog and def_slot
 * elements, plus any node named DEFAULT_TIMEOUT, and copies known attributes under keys equal to
 * their names. It ends when an algorithm? or mode? attribute meets a qualifying childTag, or when
 * the reader runs out. The second pass moves on to TOTAL_SLOTS and reads a hexadecimal slot count;
 * the third reads mode_slot elements until that many slots have been closed by a thresh_compare
 * attribute. Each pass resumes where the last one stopped, so the document must present its
 * elements in this order, and exceptions end in a single warning dialog.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Utility;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class SubNode_243x_Imex
    {
        /// <summary>
        /// Fills ExportNodeParam in place. Neither argument is reassigned, but the reader is
        /// advanced, so the caller sees it positioned after the last node consumed. Every store
        /// uses the indexer, so a key seen again overwrites the earlier value instead of throwing,
        /// and a missing sub-attribute such as addr is stored as null. sdkEvents is only passed on
        /// to the warning dialogs.
        /// </summary>
        public static void ExtractSubNodeDataFrmXml(ref Dictionary<string, string> ExportNodeParam, ref XmlTextReader textReader, A2bSdkEvents sdkEvents)
        {
            // Holds the latest attribute lookup and is reused across all three passes. The catch
            // block and the invalid-tag warning both show it, so the message carries whatever
            // value, or null, was looked up last.
            string NodeParameter = "";
            // Set only when an element's first matching attribute is MODE. Later algorithm? and
            // mode? attributes compare against it to decide between ending the first pass and
            // reading on. If no MODE attribute is met it stays empty, and both of those attributes
            // then let the scan continue.
            string childTag = "";
            // The try covers all three passes, so any exception from the reader, from a null
            // attribute value or from the hex parse lands in the catch. Entries stored before the
            // failure stay in the dictionary.
            try
            {
                // Records whether an upper-case DEFAULT_TIMEOUT attribute was stored, so the end
                // of the method writes "0" only when none was. The lower-case default_timeout
                // attribute has its own key and does not set this flag.
                bool default_timeout_present = false;
                // First pass. It runs until one of the breaks below fires or until the reader has
                // no more nodes. In the second case the later passes find nothing left to read.
                while (textReader.Read())
                {
                    // Because && binds tighter than ||, the listed names are handled only on
                    // element nodes, while a node named DEFAULT_TIMEOUT is handled whatever its
                    // node type. Names are compared case-sensitively, so only the exact spellings
                    // listed pass, and def_slot has no upper-case form here.
                    if ((textReader.Name == "map" || textReader.Name == "MAP" || textReader.Name == "diag" ||
                         textReader.Name == "DIAG" || textReader.Name == "analog" || textReader.Name == "ANALOG" ||
                         textReader.Name == "def_slot") &&
                        textReader.NodeType == XmlNodeType.Element || textReader.Name == "DEFAULT_TIMEOUT")
                    {
                        // The attributes are tried in this fixed order, and only the first one
                        // present on an element is stored. For example, an element carrying both
                        // MODE and PERIOD records MODE only, and one carrying ALGORITHM and
                        // algorithm records only the upper-case form. A MODE match also copies its
                        // value into childTag for the decisions further down.
                        if ((NodeParameter = textReader.GetAttribute("ALGORITHM")) != null)
                            ExportNodeParam["ALGORITHM"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("algorithm")) != null)
                            ExportNodeParam["algorithm"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("MODE")) != null)
                            childTag = ExportNodeParam["MODE"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("PERIOD")) != null)
                            ExportNodeParam["PERIOD"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("PERCENT1")) != null)
                            ExportNodeParam["PERCENT1"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SLOTS1")) != null)
                            ExportNodeParam["SLOTS1"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("HEADROOM1")) != null)
                            ExportNodeParam["HEADROOM1"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("TEST_TRIG")) != null)
                            ExportNodeParam["TEST_TRIG"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("IRQ0")) != null)
                            ExportNodeParam["IRQ0"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("IRQ1")) != null)
                            ExportNodeParam["IRQ1"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("REPEAT")) != null)
                            ExportNodeParam["REPEAT"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("COUNTER_LIMIT0")) != null)
                            ExportNodeParam["COUNTER_LIMIT0"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("COUNTER_LIMIT1")) != null)
                            ExportNodeParam["COUNTER_LIMIT1"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("TIMEBASE")) != null)
                            ExportNodeParam["TIMEBASE"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("TRIGGER")) != null)
                            ExportNodeParam["TRIGGER"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("START")) != null)
                            ExportNodeParam["START"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("STOP")) != null)
                            ExportNodeParam["STOP"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("STOP")) != null)
                            ExportNodeParam["STOP"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SIM_CLIENT")) != null)
                            ExportNodeParam["SIM_CLIENT"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SIM_SERVER")) != null)
                            ExportNodeParam["SIM_SERVER"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SIM_VIEWER")) != null)
                            ExportNodeParam["SIM_VIEWER"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SLOT_SIZE")) != null)
                            ExportNodeParam["SLOT_SIZE"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("OFFSET")) != null)
                            ExportNodeParam["OFFSET"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("EV_LOGGER0")) != null)
                            ExportNodeParam["EV_LOGGER0"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("EV_LOGGER1")) != null)
                            ExportNodeParam["EV_LOGGER1"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("EV_LOGGER2")) != null)
                            ExportNodeParam["EV_LOGGER2"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("EV_LOGGER3")) != null)
                            ExportNodeParam["EV_LOGGER3"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("DROP_LOGGER0")) != null)
                            ExportNodeParam["DROP_LOGGER0"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("DROP_LOGGER1")) != null)
                            ExportNodeParam["DROP_LOGGER1"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("DROP_LOGGER2")) != null)
                            ExportNodeParam["DROP_LOGGER2"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("DROP_LOGGER3")) != null)
                            ExportNodeParam["DROP_LOGGER3"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("EV_THRESH0")) != null)
                            ExportNodeParam["EV_THRESH0"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("EV_THRESH1")) != null)
                            ExportNodeParam["EV_THRESH1"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("EV_THRESH2")) != null)
                            ExportNodeParam["EV_THRESH2"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("EV_THRESH3")) != null)
                            ExportNodeParam["EV_THRESH3"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("DROP_THRESH0")) != null)
                            ExportNodeParam["DROP_THRESH0"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("DROP_THRESH1")) != null)
                            ExportNodeParam["DROP_THRESH1"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("DROP_THRESH2")) != null)
                            ExportNodeParam["DROP_THRESH2"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("DROP_THRESH3")) != null)
                            ExportNodeParam["DROP_THRESH3"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SLOT0PART0")) != null)
                            ExportNodeParam["SLOT0PART0"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SLOT0PART1")) != null)
                            ExportNodeParam["SLOT0PART1"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SLOT1PART0")) != null)
                            ExportNodeParam["SLOT1PART0"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SLOT1PART1")) != null)
                            ExportNodeParam["SLOT1PART1"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SLOT2PART0")) != null)
                            ExportNodeParam["SLOT2PART0"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SLOT2PART1")) != null)
                            ExportNodeParam["SLOT2PART1"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SLOT3PART0")) != null)
                            ExportNodeParam["SLOT3PART0"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SLOT3PART1")) != null)
                            ExportNodeParam["SLOT3PART1"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SLOT4PART0")) != null)
                            ExportNodeParam["SLOT4PART0"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SLOT4PART1")) != null)
                            ExportNodeParam["SLOT4PART1"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SLOT5PART0")) != null)
                            ExportNodeParam["SLOT5PART0"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SLOT5PART1")) != null)
                            ExportNodeParam["SLOT5PART1"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SLOT6PART0")) != null)
                            ExportNodeParam["SLOT6PART0"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SLOT6PART1")) != null)
                            ExportNodeParam["SLOT6PART1"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SLOT7PART0")) != null)
                            ExportNodeParam["SLOT7PART0"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SLOT7PART1")) != null)
                            ExportNodeParam["SLOT7PART1"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SLOT8PART0")) != null)
                            ExportNodeParam["SLOT8PART0"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SLOT8PART1")) != null)
                            ExportNodeParam["SLOT8PART1"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SLOT9PART0")) != null)
                            ExportNodeParam["SLOT9PART0"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SLOT9PART1")) != null)
                            ExportNodeParam["SLOT9PART1"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("DEFAULT_TIMEOUT")) != null)
                        {
                            // Marks that the timeout came from the document, which keeps the final
                            // step from replacing it with "0".
                            default_timeout_present = true;
                            ExportNodeParam["DEFAULT_TIMEOUT"] = NodeParameter;
                        }
                        else if ((NodeParameter = textReader.GetAttribute("default_timeout")) != null)
                            ExportNodeParam["default_timeout"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("send_default_slot")) != null)
                        {
                            // The send_default_*, send_N_* and send_0_set/clear attributes share
                            // one pattern. The packet kind is stored under the attribute's own
                            // name, and the same element's addr and data attributes are then
                            // copied under derived keys chosen by that kind.
                            ExportNodeParam["send_default_slot"] = NodeParameter;

                            // PACKET40 stores both addr and data, and PACKET30 stores data alone
                            // under a key ending in data30. Any other value stores only the packet
                            // kind, with no address or data keys.
                            if (NodeParameter == "PACKET40")
                            {
                                // A missing addr attribute is still written, with a null value,
                                // because GetAttribute returns null for absent attributes.
                                ExportNodeParam["send_default_slot_addr"] = textReader.GetAttribute("addr");

                                ExportNodeParam["send_default_slot_data"] = textReader.GetAttribute("data");
                            }
                            else if (NodeParameter == "PACKET30")
                            {
                                // For example, a def_slot element whose send_default_slot is
                                // PACKET30 yields send_default_slot and send_default_slot_data30
                                // only. Any _addr or plain _data key left by an earlier PACKET40
                                // element stays in the dictionary.
                                ExportNodeParam["send_default_slot_data30"] = textReader.GetAttribute("data");
                            }
                        }
                        else if ((NodeParameter = textReader.GetAttribute("send_default_mailbox_slot")) != null)
                        {
                            // Same packet handling as send_default_slot, with every derived key
                            // prefixed send_default_mailbox_slot.
                            ExportNodeParam["send_default_mailbox_slot"] = NodeParameter;
                            if (NodeParameter == "PACKET40")
                            {
                                // The address key gains an _addr suffix on the full attribute
                                // name, unlike the numbered send slots below, which drop the word
                                // slot.
                                ExportNodeParam["send_default_mailbox_slot_addr"] =
                                    textReader.GetAttribute("addr");
                                ExportNodeParam["send_default_mailbox_slot_data"] =
                                    textReader.GetAttribute("data");
                            }
                            else if (NodeParameter == "PACKET30")
                            {
                                ExportNodeParam["send_default_mailbox_slot_data30"] =
                                    textReader.GetAttribute("data");
                            }
                        }
                        else if ((NodeParameter = textReader.GetAttribute("send_0_slot")) != null)
                        {
                            // The numbered send slots drop the word slot from their derived keys.
                            // send_0_slot stores its values under send_0_addr, send_0_data or
                            // send_0_data30.
                            ExportNodeParam["send_0_slot"] = NodeParameter;
                            if (NodeParameter == "PACKET40")
                            {
                                // Both addr and data are taken from the same element that carries
                                // send_0_slot.
                                ExportNodeParam["send_0_addr"] = textReader.GetAttribute("addr");
                                ExportNodeParam["send_0_data"] = textReader.GetAttribute("data");
                            }
                            else if (NodeParameter == "PACKET30")
                            {
                                ExportNodeParam["send_0_data30"] = textReader.GetAttribute("data");
                            }
                        }
                        else if ((NodeParameter = textReader.GetAttribute("send_1_slot")) != null)
                        {
                            // Same pattern for channel 1, giving send_1_addr, send_1_data and
                            // send_1_data30.
                            ExportNodeParam["send_1_slot"] = NodeParameter;
                            if (NodeParameter == "PACKET40")
                            {
                                ExportNodeParam["send_1_addr"] = textReader.GetAttribute("addr");
                                ExportNodeParam["send_1_data"] = textReader.GetAttribute("data");
                            }
                            else if (NodeParameter == "PACKET30")
                            {
                                ExportNodeParam["send_1_data30"] = textReader.GetAttribute("data");
                            }
                        }
                        else if ((NodeParameter = textReader.GetAttribute("send_2_slot")) != null)
                        {
                            // Same pattern for channel 2, giving send_2_addr, send_2_data and
                            // send_2_data30.
                            ExportNodeParam["send_2_slot"] = NodeParameter;
                            if (NodeParameter == "PACKET40")
                            {
                                ExportNodeParam["send_2_addr"] = textReader.GetAttribute("addr");
                                ExportNodeParam["send_2_data"] = textReader.GetAttribute("data");
                            }
                            else if (NodeParameter == "PACKET30")
                            {
                                ExportNodeParam["send_2_data30"] = textReader.GetAttribute("data");
                            }
                        }
                        else if ((NodeParameter = textReader.GetAttribute("send_3_slot")) != null)
                        {
                            // Same pattern for channel 3, giving send_3_addr, send_3_data and
                            // send_3_data30.
                            ExportNodeParam["send_3_slot"] = NodeParameter;

                            if (NodeParameter == "PACKET40")
                            {
                                ExportNodeParam["send_3_addr"] = textReader.GetAttribute("addr");
                                ExportNodeParam["send_3_data"] = textReader.GetAttribute("data");
                            }
                            else if (NodeParameter == "PACKET30")
                            {
                                ExportNodeParam["send_3_data30"] = textReader.GetAttribute("data");
                            }
                        }
                        else if ((NodeParameter = textReader.GetAttribute("send_0_set_slot")) != null)
                        {
                            // The set and clear variants for channel 0 follow the same pattern,
                            // with keys such as send_0_set_addr and send_0_set_data30.
                            ExportNodeParam["send_0_set_slot"] = NodeParameter;
                            if (NodeParameter == "PACKET40")
                            {
                                ExportNodeParam["send_0_set_addr"] = textReader.GetAttribute("addr");
                                ExportNodeParam["send_0_set_data"] = textReader.GetAttribute("data");
                            }
                            else if (NodeParameter == "PACKET30")
                            {
                                ExportNodeParam["send_0_set_data30"] = textReader.GetAttribute("data");
                            }
                        }
                        else if ((NodeParameter = textReader.GetAttribute("send_0_clear_slot")) != null)
                        {
                            // Keys here are send_0_clear_addr, send_0_clear_data and
                            // send_0_clear_data30. The later send_1_set_slot and send_1_clear_slot
                            // attributes, like the SLOT, DAC, led, csact and ntf attributes after
                            // this one, are stored as plain values with no derived keys.
                            ExportNodeParam["send_0_clear_slot"] = NodeParameter;
                            if (NodeParameter == "PACKET40")
                            {
                                ExportNodeParam["send_0_clear_addr"] = textReader.GetAttribute("addr");
                                ExportNodeParam["send_0_clear_data"] = textReader.GetAttribute("data");
                            }
                            else if (NodeParameter == "PACKET30")
                            {
                                ExportNodeParam["send_0_clear_data30"] = textReader.GetAttribute("data");
                            }
                        }
                        else if ((NodeParameter = textReader.GetAttribute("SLOT10PART0")) != null)
                            ExportNodeParam["SLOT10PART0"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SLOT10PART1")) != null)
                            ExportNodeParam["SLOT10PART1"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SLOT11PART0")) != null)
                            ExportNodeParam["SLOT11PART0"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SLOT11PART1")) != null)
                            ExportNodeParam["SLOT11PART1"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SLOT12PART0")) != null)
                            ExportNodeParam["SLOT12PART0"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SLOT12PART1")) != null)
                            ExportNodeParam["SLOT12PART1"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SLOT13PART0")) != null)
                            ExportNodeParam["SLOT13PART0"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SLOT13PART1")) != null)
                            ExportNodeParam["SLOT13PART1"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SLOT14PART0")) != null)
                            ExportNodeParam["SLOT14PART0"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SLOT14PART1")) != null)
                            ExportNodeParam["SLOT14PART1"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SLOT15PART0")) != null)
                            ExportNodeParam["SLOT15PART0"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("SLOT15PART1")) != null)
                            ExportNodeParam["SLOT15PART1"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("DAC0TIME")) != null)
                            ExportNodeParam["DAC0TIME"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("DAC0SLOT9DELAY1")) != null)
                            ExportNodeParam["DAC0SLOT9DELAY1"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("DAC0SLOT9LOADTIME")) != null)
                            ExportNodeParam["DAC0SLOT9LOADTIME"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("DAC0SLOT13VALU")) != null)
                            ExportNodeParam["DAC0SLOT13VALU"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("DAC0SLOT14VALU")) != null)
                            ExportNodeParam["DAC0SLOT14VALU"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("DAC1TIME")) != null)
                            ExportNodeParam["DAC1TIME"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("DAC1SLOT9DELAY1")) != null)
                            ExportNodeParam["DAC1SLOT9DELAY1"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("DAC1SLOT9LOADTIME")) != null)
                            ExportNodeParam["DAC1SLOT9LOADTIME"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("DAC1SLOT13VALU")) != null)
                            ExportNodeParam["DAC1SLOT13VALU"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("DAC1SLOT14VALU")) != null)
                            ExportNodeParam["DAC1SLOT14VALU"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("DAC0SLOT13VALUE")) != null)
                            ExportNodeParam["DAC0SLOT13VALUE"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("DAC0SLOT14VALUE")) != null)
                            ExportNodeParam["DAC0SLOT14VALUE"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("DAC1SLOT13VALUE")) != null)
                            ExportNodeParam["DAC1SLOT13VALUE"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("DAC1SLOT14VALUE")) != null)
                            ExportNodeParam["DAC1SLOT14VALUE"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("ALGORITHM0")) != null)
                            ExportNodeParam["ALGORITHM0"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("ALGORITHM1")) != null)
                            ExportNodeParam["ALGORITHM1"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("MODE0")) != null)
                            ExportNodeParam["MODE0"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("MODE1")) != null)
                            ExportNodeParam["MODE1"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("send_1_set_slot")) != null)
                            ExportNodeParam["send_1_set_slot"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("send_1_clear_slot")) != null)
                            ExportNodeParam["send_1_clear_slot"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("led_0_slot")) != null)
                            ExportNodeParam["led_0_slot"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("led_0_on_slot")) != null)
                            ExportNodeParam["led_0_on_slot"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("led_0_off_slot")) != null)
                            ExportNodeParam["led_0_off_slot"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("led_1_slot")) != null)
                            ExportNodeParam["led_1_slot"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("led_1_on_slot")) != null)
                            ExportNodeParam["led_1_on_slot"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("led_1_off_slot")) != null)
                            ExportNodeParam["led_1_off_slot"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("pgrm_type")) != null)
                            ExportNodeParam["pgrm_type"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("csact0")) != null)
                            ExportNodeParam["csact0"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("csact1")) != null)
                            ExportNodeParam["csact1"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("ntf_mask")) != null)
                            ExportNodeParam["ntf_mask"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("ntf_set")) != null)
                            ExportNodeParam["ntf_set"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("ntf_clr")) != null)
                            ExportNodeParam["ntf_clr"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("ntf_tgl")) != null)
                            ExportNodeParam["ntf_tgl"] = NodeParameter;
                        else
                        {
                            // Reached only when none of the named attributes above is present on
                            // the element. An algorithm? attribute decides, through childTag,
                            // whether the first pass ends at this element.
                            if ((NodeParameter = textReader.GetAttribute("algorithm?")) != null)
                            {
                                ExportNodeParam["algorithm?"] = NodeParameter;
                                // With childTag THRESHOLD, Threshold, CROSSBAR_PROD or SLOT, the
                                // first pass stops and control moves to the TOTAL_SLOTS search.
                                // Any other childTag, including the empty starting value, reads
                                // on.
                                if (childTag == "THRESHOLD" || childTag == "Threshold" || childTag == "CROSSBAR_PROD")
                                    break;
                                // continue resumes the outer while loop with the next node; it
                                // does not restart anything inside this branch.
                                if (childTag != "SLOT")
                                    continue;
                                break;
                            }

                            // type and Slot_Size are tried in turn, and only the first one present
                            // is stored, as in the main chain.
                            if ((NodeParameter = textReader.GetAttribute("type")) != null)
                                ExportNodeParam["type"] = NodeParameter;
                            else if ((NodeParameter = textReader.GetAttribute("Slot_Size")) != null)
                                ExportNodeParam["Slot_Size"] = NodeParameter;
                            else
                            {
                                // Same break-or-continue rule as algorithm?, keyed on other
                                // childTag values. MODE_VALUE_A, MODE_VALUE_B and MODE_VALUE_C end
                                // the first pass, and anything else reads on.
                                if ((NodeParameter = textReader.GetAttribute("mode?")) != null)
                                {
                                    ExportNodeParam["mode?"] = NodeParameter;
                                    if (childTag == "MODE_VALUE_A" || childTag == "MODE_VALUE_B")
                                        break;
                                    if (childTag != "MODE_VALUE_C")
                                        continue;
                                    break;
                                }

                                // Starts true and is cleared by any indexed, must_config or rx/tx
                                // attribute found below; if none is found the element is reported
                                // as an invalid tag. Unlike the chain above, these probes are
                                // independent, so one element can add many keys at once.
                                bool flag = true;
                                // Probes Data0 through Data31 and stores every one present. For
                                // example, an element with Data3 and Data7 adds both keys.
                                for (int i = 0; i < 32; i++)
                                    if ((NodeParameter = textReader.GetAttribute("Data" + i)) != null)
                                    {
                                        ExportNodeParam["Data" + i] = NodeParameter;
                                        flag = false;
                                    }

                                // Same probe for Slot0 through Slot31. These keys are spelled
                                // differently from the SLOTnPARTm keys of the main chain.
                                for (int i = 0; i < 32; i++)
                                    if ((NodeParameter = textReader.GetAttribute("Slot" + i)) != null)
                                    {
                                        ExportNodeParam["Slot" + i] = NodeParameter;
                                        flag = false;
                                    }

                                // must_config is checked on its own, so it can appear alongside
                                // the indexed attributes on the same element.
                                if ((NodeParameter = textReader.GetAttribute("must_config")) != null)
                                {
                                    ExportNodeParam["must_config"] = NodeParameter;
                                    flag = false;
                                }

                                // For each index N from 0 to 7 the forms are exclusive. rx_slotN
                                // wins over rx_slotN_bitfield, and the tx_slotN_ts_slotM
                                // attributes for the same N are read only when neither rx form
                                // exists. For example, an element with rx_slot2 and
                                // tx_slot2_ts_slot5 stores only rx_slot2 for index 2.
                                for (int i = 0; i < 8; i++)
                                    if ((NodeParameter = textReader.GetAttribute($"rx_slot{i}")) !=
                                        null)
                                    {
                                        ExportNodeParam[$"rx_slot{i}"] = NodeParameter;
                                        flag = false;
                                    }
                                    else if ((NodeParameter = textReader.GetAttribute($"rx_slot{i}" +
                                        "_bitfield")) != null)
                                    {
                                        ExportNodeParam[$"rx_slot{i}" + "_bitfield"] = NodeParameter;
                                        flag = false;
                                    }
                                    else
                                    {
                                        // Probes tx_slotN_ts_slot0 through tx_slotN_ts_slot7 for
                                        // the current N and stores every one present, so up to 64
                                        // such keys can come from one element.
                                        for (int j = 0; j < 8; j++)
                                            if ((NodeParameter = textReader.GetAttribute($"tx_slot{i}" + "_ts_slot" + j)) !=
                                                null)
                                            {
                                                ExportNodeParam[$"tx_slot{i}" + "_ts_slot" + j] = NodeParameter;
                                                flag = false;
                                            }
                                    }

                                // The tx_slotN_tdm_slot1 attributes are read for every N, whatever
                                // the rx probes above found.
                                for (int i = 0; i < 8; i++)
                                    if ((NodeParameter = textReader.GetAttribute($"tx_slot{i}" + "_tdm_slot1")) !=
                                        null)
                                    {
                                        ExportNodeParam[$"tx_slot{i}" + "_tdm_slot1"] = NodeParameter;
                                        flag = false;
                                    }

                                // Only warns and does not stop the scan; the outer loop goes on
                                // with the next node. By this point NodeParameter holds the last
                                // probe result, which is what the message shows.
                                if (flag)
                                    MessageBox.Show("INVALID TAG - " + NodeParameter + " IN CALLER FXN",
                                        "Load NSV Data Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning, sdkEvents);
                            }
                        }
                    }
                }

                // The slot count from TOTAL_SLOTS bounds the third pass. It stays 0 if no
                // TOTAL_SLOTS element is found, in which case the third pass reads one node and
                // stops.
                int totalNum = 0;
                // Counts completed mode_slot groups. It advances only on a thresh_compare
                // attribute and is the slot index written into every third-pass key.
                int currentSlotNum = 0;
                // Second pass. It skips every node up to the first TOTAL_SLOTS element, and the
                // nodes passed over here are not examined at all.
                while (textReader.Read())
                    if (textReader.Name == "TOTAL_SLOTS" && textReader.NodeType == XmlNodeType.Element)
                    {
                        // Read from the TOTAL_SLOTS element itself. If the attribute is absent,
                        // the Substring call below throws and the catch block reports it.
                        NodeParameter = textReader.GetAttribute("value");
                        // The raw text is kept under the generic key value, alongside the parsed
                        // count.
                        ExportNodeParam["value"] = NodeParameter;
                        // The first two characters are dropped and the rest is parsed as
                        // hexadecimal, so 0x10 gives 16 and 0x0A gives 10. A value of two
                        // characters or fewer, or one with non-hex digits after them, throws and
                        // ends in the catch block.
                        totalNum = int.Parse(NodeParameter.Substring(2), NumberStyles.AllowHexSpecifier);
                        break;
                    }

                // Third pass. It runs until totalNum slots are counted or the reader ends. Read is
                // evaluated before the count test, so once the last slot is counted one more node
                // is consumed before the loop exits.
                while (textReader.Read() && currentSlotNum < totalNum)
                    if (textReader.Name == "mode_slot" && textReader.NodeType == XmlNodeType.Element)
                    {
                        // Each mode_slot element contributes only its first matching attribute,
                        // keyed as full_data plus the slot number plus the attribute name. For
                        // example, a trigger attribute in slot 2 becomes full_data2trigger, and a
                        // full_data attribute in slot 0 becomes full_data0drop_full_data.
                        if ((NodeParameter = textReader.GetAttribute("full_data")) != null)
                            ExportNodeParam["full_data" + currentSlotNum.ToString() + "drop_full_data"] =
                                NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("on-off")) != null)
                            ExportNodeParam["full_data" + currentSlotNum.ToString() + "on-off"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("trigger")) != null)
                            ExportNodeParam["full_data" + currentSlotNum.ToString() + "trigger"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("force_rate")) != null)
                            ExportNodeParam["full_data" + currentSlotNum.ToString() + "force_rate"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("compare")) != null)
                            ExportNodeParam["full_data" + currentSlotNum.ToString() + "compare"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("complement")) != null)
                            ExportNodeParam["full_data" + currentSlotNum.ToString() + "complement"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("operand")) != null)
                            ExportNodeParam["full_data" + currentSlotNum.ToString() + "operand"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("slot_param0")) != null)
                            ExportNodeParam["full_data" + currentSlotNum.ToString() + "slot_param0"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("slot_param1")) != null)
                            ExportNodeParam["full_data" + currentSlotNum.ToString() + "slot_param1"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("slot_param2")) != null)
                            ExportNodeParam["full_data" + currentSlotNum.ToString() + "slot_param2"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("slot_param3")) != null)
                            ExportNodeParam["full_data" + currentSlotNum.ToString() + "slot_param3"] = NodeParameter;
                        else if ((NodeParameter = textReader.GetAttribute("thresh_compare")) != null)
                        {
                            // thresh_compare closes the current slot. Its value is stored, a delta
                            // follows if one is needed, and then the slot number advances, so
                            // every slot's other attributes must come before its thresh_compare
                            // element.
                            ExportNodeParam["full_data" + currentSlotNum.ToString() + "thresh_compare"] = NodeParameter;
                            // For THRESH_ON_DELTA the delta sits on a later node, so the reader is
                            // advanced until it finds a node that carries a thresh_on_delta
                            // attribute.
                            if (NodeParameter == "THRESH_ON_DELTA")
                            {
                                string num;
                                // The search does not check element names or node types, so the
                                // first node of any kind with that attribute ends it. If the
                                // reader runs out first, the stored delta is the THRESH_ON_DELTA
                                // text when no node could be read, and null otherwise.
                                do
                                {
                                    if (!textReader.Read())
                                        break;
                                    num = textReader.GetAttribute("thresh_on_delta");
                                    // NodeParameter follows num on every step, so the store after
                                    // the loop and any catch message both see the latest lookup.
                                    NodeParameter = num;
                                } while (num == null);
                                ExportNodeParam["full_data" + currentSlotNum.ToString() + "thresh_on_delta"] =
                                    NodeParameter;
                            }

                            // Advances even when the delta search used up the reader; the outer
                            // loop's next Read then fails and the pass ends.
                            currentSlotNum++;
                        }
                        else
                        {
                            // A mode_slot element with none of the known attributes stops the
                            // whole method. A message is appended to exceptions and the method
                            // returns, so the DEFAULT_TIMEOUT default below is not applied.
                            exceptions += "INVALID TAG IN mode_slot\n";
                            return;
                        }
                    }

                // Gives DEFAULT_TIMEOUT a value whenever the passes finish normally, without
                // replacing one read from the document.
                if (!default_timeout_present) ExportNodeParam["DEFAULT_TIMEOUT"] = "0";
            }
            catch
            {
                // Catches every exception from the three passes and rethrows none, so the
                // dictionary keeps whatever was stored before the failure. The message shows
                // NodeParameter as it stood when the exception occurred.
                MessageBox.Show("INVALID TAG - " + NodeParameter + " IN CALLER FXN", "Load NSV Data Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, sdkEvents);
            }
        }
    }
}
