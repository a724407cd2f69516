/*
 * Turns a flat table of string settings into a nested XML subtree under a caller-supplied parent
 * node. A TopologyExport element is always appended to root, but it is filled only when the
 * table's deviceModel entry equals one specific model string. The content is written in a fixed
 * order: header attributes, NCD identity PARAMs, discovery controls, the master-down extension
 * groups (GENERAL, INT0, GPIO_SETUP, MAILBOX, INT1, INT2, INT2_STATUS, STATUS), scratch entries,
 * and finally the RAM-space tables. Which optional groups appear depends on the nodeAddress text,
 * compared against fixed string lists, and on flag entries equal to the literal "true" or to named
 * modes. The counts for the repeated scratch and RAM-space sections are parsed from the same
 * table, and the lookup keys for each repetition are built from the loop index.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class SubNode_242x_Imex
    {
        /// <summary>
        /// Works only by creating nodes through xmlDoc and appending them under root. The method
        /// never assigns to xmlDoc, so the caller holds the same document instance afterwards. root
        /// has to belong to xmlDoc, because XmlNode.AppendChild throws ArgumentException for a node
        /// created by a different document. Nothing is returned; the output is the grown tree.
        /// </summary>
        public static void WriteSubNCDToXML(Dictionary<string, string> ExportNodeParam, string sVersion, ref XmlDocument xmlDoc, XmlNode root)
        {
            // The element is created and attached before the model check, so each call leaves one
            // new child under root even when the check fails. Calling twice with the same root
            // appends two TopologyExport elements; nothing here removes or replaces an earlier
            // one.
            XmlElement nn = xmlDoc.CreateElement("TopologyExport");
            root.AppendChild(nn);
            // This is an exact, case-sensitive match. Every other key read below exists only on
            // this path. On this path every indexer read outside the RAM-space try blocks throws
            // KeyNotFoundException if its key is absent, and that leaves a partly built subtree in
            // xmlDoc. GetSubNodeNCD fills the table under other keys and sets no "deviceModel", so
            // such a table also leaves the element empty.
            if (ExportNodeParam.TryGetValue("deviceModel", out string sDeviceModel) && sDeviceModel == "RT_ADAU2472")
            {
                // The header's Version attribute comes from the sVersion argument, not from the
                // table. The table's own "Version" entry is written separately as an NCD PARAM
                // below, so the two values may differ.
                nn.SetAttribute("Version", sVersion);
                nn.SetAttribute("deviceModel", ExportNodeParam["deviceModel"]);
                nn.SetAttribute("deviceType", ExportNodeParam["deviceType"]);
                nn.SetAttribute("deviceName", ExportNodeParam["deviceName"]);
                // SelfAddr keeps the nodeAddress text and is the only selector for the
                // model-dependent groups below. Each gate compares it by ordinal, case-sensitive
                // string equality against a fixed list. A value that matches no list still gets
                // every unconditional group plus MAILBOX, because that gate tests only for
                // inequality with "AD2470".
                string SelfAddr = ExportNodeParam["nodeAddress"];
                nn.SetAttribute("nodeAddress", ExportNodeParam["nodeAddress"]);
                // rbbaAddress and Gpio are copied as plain text; nothing in this method parses or
                // checks them.
                nn.SetAttribute("rbbaAddress", ExportNodeParam["rbbaAddress"]);
                nn.SetAttribute("Gpio", ExportNodeParam["Gpio"]);
                // NCD holds one PARAM child per identity entry, and each PARAM carries exactly one
                // attribute named after its table key. The element names do not identify the
                // entry, so a reader has to go by attribute name.
                XmlElement ncd = xmlDoc.CreateElement("NCD");
                nn.AppendChild(ncd);
                //NCD-SYSTEM
                XmlElement vendor_id = xmlDoc.CreateElement("PARAM");
                // Vendor_Id, Version, Product_Id and silicon_rev each become a separate PARAM.
                // Each attribute name matches its key exactly, including the mixed capitalization.
                ncd.AppendChild(vendor_id);
                vendor_id.SetAttribute("Vendor_Id", ExportNodeParam["Vendor_Id"]);
                XmlElement version = xmlDoc.CreateElement("PARAM");
                ncd.AppendChild(version);
                version.SetAttribute("Version", ExportNodeParam["Version"]);
                XmlElement product_id = xmlDoc.CreateElement("PARAM");
                ncd.AppendChild(product_id);
                product_id.SetAttribute("Product_Id", ExportNodeParam["Product_Id"]);
                XmlElement silicon_rev = xmlDoc.CreateElement("PARAM");
                ncd.AppendChild(silicon_rev);
                silicon_rev.SetAttribute("silicon_rev", ExportNodeParam["silicon_rev"]);
                // INFORMATION closes the NCD block, with catalog_address as its only attribute.
                XmlElement info = xmlDoc.CreateElement("INFORMATION");
                ncd.AppendChild(info);
                info.SetAttribute("catalog_address", ExportNodeParam["catalog_address"]);

                // NCD-DISCOVERY
                XmlElement discovery = xmlDoc.CreateElement("DISCOVERY");
                // DISCOVERY is appended to nn rather than to ncd, so it is a sibling of NCD inside
                // TopologyExport.
                nn.AppendChild(discovery);
                // This compares the stored text literally. Only the exact eight-character string
                // "00000000" takes the short path. A value such as "0" or "0x00000000" is not
                // equal, so it falls into the else branch, which needs the dio0PupdEn,
                // dio0MappedEn, dio2PupdEn and dio3Pupd keys.
                if (ExportNodeParam["discovery_control"] == "00000000")
                {
                    // On the short path the DISCOVERY group holds just this one element. None of
                    // the dio-related keys are read, so a table for this case may leave them out.
                    XmlElement discovery_control = xmlDoc.CreateElement("DISCOVERY_CONTROL");
                    discovery.AppendChild(discovery_control);
                    discovery_control.SetAttribute("discovery_control", ExportNodeParam["discovery_control"]);
                }
                else
                {
                    // Every child of DISCOVERY is named DISCOVERY_CONTROL and holds a single
                    // attribute. Only the attribute name tells them apart, and their document
                    // order follows the sequence of branches below.
                    XmlElement discovery_control = xmlDoc.CreateElement("DISCOVERY_CONTROL");
                    discovery.AppendChild(discovery_control);
                    discovery_control.SetAttribute("discovery_control", ExportNodeParam["discovery_control"]);
                    // Flag entries are compared with the lowercase literal "true". Text produced
                    // by bool.ToString() is "True", which does not match and selects the else
                    // branch. The table therefore has to hold lowercase text for the detailed
                    // branch to appear.
                    if (ExportNodeParam["dio0PupdEn"] == "true")
                    {
                        // When the flag is enabled, six elements are emitted in this order: the
                        // flag itself, dio0Pupd, selfPupdSel, diskPupdSel, diskPupd and
                        // dio3PupdEn. All six keys must exist.
                        XmlElement dio0PupdEn = xmlDoc.CreateElement("DISCOVERY_CONTROL");
                        discovery.AppendChild(dio0PupdEn);
                        dio0PupdEn.SetAttribute("dio0PupdEn", ExportNodeParam["dio0PupdEn"]);
                        XmlElement dio0Pupd = xmlDoc.CreateElement("DISCOVERY_CONTROL");
                        discovery.AppendChild(dio0Pupd);
                        dio0Pupd.SetAttribute("dio0Pupd", ExportNodeParam["dio0Pupd"]);
                        XmlElement selfPupdSel = xmlDoc.CreateElement("DISCOVERY_CONTROL");
                        discovery.AppendChild(selfPupdSel);
                        selfPupdSel.SetAttribute("selfPupdSel", ExportNodeParam["selfPupdSel"]);
                        XmlElement diskPupdSel = xmlDoc.CreateElement("DISCOVERY_CONTROL");
                        discovery.AppendChild(diskPupdSel);
                        diskPupdSel.SetAttribute("diskPupdSel", ExportNodeParam["diskPupdSel"]);
                        XmlElement diskPupd = xmlDoc.CreateElement("DISCOVERY_CONTROL");
                        discovery.AppendChild(diskPupd);
                        diskPupd.SetAttribute("diskPupd", ExportNodeParam["diskPupd"]);
                        XmlElement dio3PupdEn = xmlDoc.CreateElement("DISCOVERY_CONTROL");
                        discovery.AppendChild(dio3PupdEn);
                        dio3PupdEn.SetAttribute("dio3PupdEn", ExportNodeParam["dio3PupdEn"]);
                    }
                    else
                    {
                        // When the flag is disabled, only the flag is written. On this path
                        // dio0Pupd, diskPupd and dio3PupdEn are neither read nor required.
                        // selfPupdSel and diskPupdSel can still be read later by the enabled dio2
                        // branch.
                        XmlElement dio0PupdEn = xmlDoc.CreateElement("DISCOVERY_CONTROL");
                        discovery.AppendChild(dio0PupdEn);
                        dio0PupdEn.SetAttribute("dio0PupdEn", ExportNodeParam["dio0PupdEn"]);
                    }

                    // When dio0MappedEn is "true", its value is written here and again by the
                    // unconditional element after this block, so the attribute appears in two
                    // DISCOVERY_CONTROL elements. For any other value it appears once.
                    if (ExportNodeParam["dio0MappedEn"] == "true")
                    {
                        XmlElement dio0MappedEn = xmlDoc.CreateElement("DISCOVERY_CONTROL");
                        discovery.AppendChild(dio0MappedEn);
                        dio0MappedEn.SetAttribute("dio0MappedEn", ExportNodeParam["dio0MappedEn"]);
                        XmlElement dio0Map = xmlDoc.CreateElement("DISCOVERY_CONTROL");
                        discovery.AppendChild(dio0Map);
                        // Eight attributes go onto one element, and each key matches its attribute
                        // name; for example, i = 5 gives "Dio0_GPIO5_Mapped". SetAttribute
                        // replaces an attribute that already has the same name, but these eight
                        // names are distinct, so all eight remain.
                        for (int i = 0; i < 8; i++)
                        {
                            dio0Map.SetAttribute("Dio0_GPIO" + i.ToString() + "_Mapped", ExportNodeParam["Dio0_GPIO" + i.ToString() + "_Mapped"]);
                        }
                    }
                    // This element is written whatever the flag says, so dio0MappedEn always
                    // appears in the DISCOVERY group on the non-zero path.
                    XmlElement dio0MappedState = xmlDoc.CreateElement("DISCOVERY_CONTROL");
                    discovery.AppendChild(dio0MappedState);
                    dio0MappedState.SetAttribute("dio0MappedEn", ExportNodeParam["dio0MappedEn"]);

                    // The enabled dio2 branch reads selfPupdSel and diskPupdSel again. If both
                    // dio0PupdEn and dio2PupdEn are "true", those two values are emitted twice,
                    // once per branch, with identical content.
                    if (ExportNodeParam["dio2PupdEn"] == "true")
                    {
                        XmlElement dio2PupdEn = xmlDoc.CreateElement("DISCOVERY_CONTROL");
                        discovery.AppendChild(dio2PupdEn);
                        dio2PupdEn.SetAttribute("dio2PupdEn", ExportNodeParam["dio2PupdEn"]);
                        XmlElement dio2Pupd = xmlDoc.CreateElement("DISCOVERY_CONTROL");
                        discovery.AppendChild(dio2Pupd);
                        dio2Pupd.SetAttribute("dio2Pupd", ExportNodeParam["dio2Pupd"]);
                        XmlElement selfPupdSel = xmlDoc.CreateElement("DISCOVERY_CONTROL");
                        discovery.AppendChild(selfPupdSel);
                        selfPupdSel.SetAttribute("selfPupdSel", ExportNodeParam["selfPupdSel"]);
                        XmlElement diskPupdSel = xmlDoc.CreateElement("DISCOVERY_CONTROL");
                        discovery.AppendChild(diskPupdSel);
                        diskPupdSel.SetAttribute("diskPupdSel", ExportNodeParam["diskPupdSel"]);
                    }
                    else
                    {
                        XmlElement dio2PupdEn = xmlDoc.CreateElement("DISCOVERY_CONTROL");
                        discovery.AppendChild(dio2PupdEn);
                        dio2PupdEn.SetAttribute("dio2PupdEn", ExportNodeParam["dio2PupdEn"]);
                    }
                    // dio3Pupd is written on every non-zero path, whatever dio3PupdEn holds.
                    // dio3PupdEn itself appears only inside the enabled dio0 branch.
                    XmlElement dio3Pupd = xmlDoc.CreateElement("DISCOVERY_CONTROL");
                    discovery.AppendChild(dio3Pupd);
                    dio3Pupd.SetAttribute("dio3Pupd", ExportNodeParam["dio3Pupd"]);
                }

                //NCD-Node Specific Extensions Master Down
                //GENERAL
                if (SelfAddr == "AD2470" ||
                    SelfAddr == "AD2428" ||
                    SelfAddr == "AD2427" ||
                    SelfAddr == "AD2421")
                {
                    // This group is reached only when SelfAddr equals one of four strings. For any
                    // other value the whole GENERAL group is skipped, and none of the keys it
                    // reads are needed. The AT entry becomes an attribute on the group element
                    // itself rather than a PARAM child.
                    XmlElement general = xmlDoc.CreateElement("NODE_SPECIFIC_EXTENSIONS_MASTERDOWN_GENERAL");
                    nn.AppendChild(general);
                    general.SetAttribute("AT", ExportNodeParam["AT"]);
                    // The GENERAL PARAMs are appended in this fixed order: baud, rbbaSize, umc,
                    // ice, trim2, an optional slot, destAddr, destAckDely, destAckEn, st and
                    // ackTimeout, followed by the PKT_SPACE_CONTROL subtree.
                    XmlElement baud = xmlDoc.CreateElement("PARAM");
                    general.AppendChild(baud);
                    baud.SetAttribute("baud", ExportNodeParam["baud"]);
                    XmlElement rbbaSize = xmlDoc.CreateElement("PARAM");
                    general.AppendChild(rbbaSize);
                    rbbaSize.SetAttribute("rbbaSize", ExportNodeParam["rbbaSize"]);
                    XmlElement umc = xmlDoc.CreateElement("PARAM");
                    general.AppendChild(umc);
                    umc.SetAttribute("umc", ExportNodeParam["umc"]);
                    XmlElement ice = xmlDoc.CreateElement("PARAM");
                    general.AppendChild(ice);
                    ice.SetAttribute("ice", ExportNodeParam["ice"]);
                    XmlElement trim2 = xmlDoc.CreateElement("PARAM");
                    general.AppendChild(trim2);
                    trim2.SetAttribute("trim2", ExportNodeParam["trim2"]);
                    // This nested gate checks two of the four strings from the enclosing
                    // condition. Only for those does slot sit between trim2 and destAddr, so the
                    // positions of the later PARAMs shift by one between variants.
                    if (SelfAddr == "AD2427" || SelfAddr == "AD2421")
                    {
                        XmlElement slot = xmlDoc.CreateElement("PARAM");
                        general.AppendChild(slot);
                        slot.SetAttribute("slot", ExportNodeParam["slot"]);
                    }
                    XmlElement destAddr = xmlDoc.CreateElement("PARAM");
                    general.AppendChild(destAddr);
                    destAddr.SetAttribute("destAddr", ExportNodeParam["destAddr"]);
                    XmlElement destAckDely = xmlDoc.CreateElement("PARAM");
                    general.AppendChild(destAckDely);
                    destAckDely.SetAttribute("destAckDely", ExportNodeParam["destAckDely"]);
                    XmlElement destAckEn = xmlDoc.CreateElement("PARAM");
                    general.AppendChild(destAckEn);
                    destAckEn.SetAttribute("destAckEn", ExportNodeParam["destAckEn"]);
                    XmlElement st = xmlDoc.CreateElement("PARAM");
                    general.AppendChild(st);
                    st.SetAttribute("st", ExportNodeParam["st"]);
                    XmlElement ackTimeout = xmlDoc.CreateElement("PARAM");
                    general.AppendChild(ackTimeout);
                    ackTimeout.SetAttribute("ackTimeout", ExportNodeParam["ackTimeout"]);

                    // mstSync is set before the element is attached. Attribute order against
                    // insertion does not matter in the DOM, and the attribute still appears in the
                    // output.
                    XmlElement pkt_space_control = xmlDoc.CreateElement("PKT_SPACE_CONTROL");
                    pkt_space_control.SetAttribute("mstSync", ExportNodeParam["mstSync"]);
                    general.AppendChild(pkt_space_control);
                    XmlElement acycDly = xmlDoc.CreateElement("PARAM");
                    pkt_space_control.AppendChild(acycDly);
                    acycDly.SetAttribute("acycDly", ExportNodeParam["acycDly"]);
                    XmlElement bcycDly = xmlDoc.CreateElement("PARAM");
                    pkt_space_control.AppendChild(bcycDly);
                    bcycDly.SetAttribute("bcycDly", ExportNodeParam["bcycDly"]);
                    XmlElement mstExpDlyEn = xmlDoc.CreateElement("PARAM");
                    pkt_space_control.AppendChild(mstExpDlyEn);
                    mstExpDlyEn.SetAttribute("mstExpDlyEn", ExportNodeParam["mstExpDlyEn"]);

                    // MAS_GPIO nests inside PKT_SPACE_CONTROL and receives only manualTxn and
                    // manDioEn. The manDioDir, manDioVal and mstExpDly PARAMs that follow are
                    // appended to PKT_SPACE_CONTROL after MAS_GPIO, not inside it.
                    XmlElement mas_gpio = xmlDoc.CreateElement("MAS_GPIO");
                    pkt_space_control.AppendChild(mas_gpio);
                    XmlElement manual_txn = xmlDoc.CreateElement("PARAM");
                    mas_gpio.AppendChild(manual_txn);
                    manual_txn.SetAttribute("manualTxn", ExportNodeParam["manualTxn"]);
                    XmlElement man_dio_en = xmlDoc.CreateElement("PARAM");
                    mas_gpio.AppendChild(man_dio_en);
                    man_dio_en.SetAttribute("manDioEn", ExportNodeParam["manDioEn"]);

                    XmlElement man_dio_dir = xmlDoc.CreateElement("PARAM");
                    pkt_space_control.AppendChild(man_dio_dir);
                    man_dio_dir.SetAttribute("manDioDir", ExportNodeParam["manDioDir"]);
                    XmlElement man_dio_val = xmlDoc.CreateElement("PARAM");
                    pkt_space_control.AppendChild(man_dio_val);
                    man_dio_val.SetAttribute("manDioVal", ExportNodeParam["manDioVal"]);
                    XmlElement mstExpDly = xmlDoc.CreateElement("PARAM");
                    pkt_space_control.AppendChild(mstExpDly);
                    mstExpDly.SetAttribute("mstExpDly", ExportNodeParam["mstExpDly"]);
                }

                //INT0
                XmlElement intr0 = xmlDoc.CreateElement("NODE_SPECIFIC_EXTENSIONS_MASTERDOWN_INT0");
                // The INT0 group is written whatever SelfAddr holds. It starts with four common
                // PARAMs, then an optional block for six listed strings, then more common entries
                // that include the INT0_SLOT table and the int0CntRdy element.
                nn.AppendChild(intr0);
                XmlElement int0_status = xmlDoc.CreateElement("PARAM");
                intr0.AppendChild(int0_status);
                int0_status.SetAttribute("int0", ExportNodeParam["int0"]);
                XmlElement int0_msk = xmlDoc.CreateElement("PARAM");
                intr0.AppendChild(int0_msk);
                int0_msk.SetAttribute("int0Msk", ExportNodeParam["int0Msk"]);
                XmlElement int0_sw_en = xmlDoc.CreateElement("PARAM");
                intr0.AppendChild(int0_sw_en);
                int0_sw_en.SetAttribute("int0SwEn", ExportNodeParam["int0SwEn"]);
                XmlElement int0_sw = xmlDoc.CreateElement("PARAM");
                intr0.AppendChild(int0_sw);
                int0_sw.SetAttribute("int0Sw", ExportNodeParam["int0Sw"]);
                if (SelfAddr == "AD2428" ||
                    SelfAddr == "AD2291" ||
                    SelfAddr == "AD2427" ||
                    SelfAddr == "AD2426" ||
                    SelfAddr == "AD2421" ||
                    SelfAddr == "AD2290")
                {
                    // This six-string list is reused for int2p in the STATUS group. AD2470 is not
                    // in the list, so that value gets neither these five PARAMs nor the INT0_MAP
                    // table.
                    XmlElement int0_sk = xmlDoc.CreateElement("PARAM");
                    intr0.AppendChild(int0_sk);
                    int0_sk.SetAttribute("int0Sk", ExportNodeParam["int0Sk"]);
                    XmlElement int0_my_status_tx_pend = xmlDoc.CreateElement("PARAM");
                    intr0.AppendChild(int0_my_status_tx_pend);
                    int0_my_status_tx_pend.SetAttribute("int0MyStatusTxPend", ExportNodeParam["int0MyStatusTxPend"]);
                    XmlElement int0_full = xmlDoc.CreateElement("PARAM");
                    intr0.AppendChild(int0_full);
                    int0_full.SetAttribute("int0Full", ExportNodeParam["int0Full"]);
                    XmlElement int0_err_rx_tmo = xmlDoc.CreateElement("PARAM");
                    intr0.AppendChild(int0_err_rx_tmo);
                    int0_err_rx_tmo.SetAttribute("int0ErrRxTmo", ExportNodeParam["int0ErrRxTmo"]);
                    XmlElement int0_err_rx_src = xmlDoc.CreateElement("PARAM");
                    intr0.AppendChild(int0_err_rx_src);
                    int0_err_rx_src.SetAttribute("int0ErrRxSrc", ExportNodeParam["int0ErrRxSrc"]);
                    XmlElement int0_map = xmlDoc.CreateElement("NODE_SPECIFIC_EXTENSIONS_MASTERDOWN_INT0_MAP");
                    intr0.AppendChild(int0_map);
                    XmlElement int0_map_param = xmlDoc.CreateElement("PARAM");
                    int0_map.AppendChild(int0_map_param);
                    // One PARAM carries 32 attributes, int0Map0 through int0Map31, so 32 matching
                    // keys are needed whenever this gate passes.
                    for (int i = 0; i < 32; i++)
                    {
                        int0_map_param.SetAttribute("int0Map" + i.ToString(), ExportNodeParam["int0Map" + i.ToString()]);
                    }
                }
                // The remaining INT0 entries are common to all SelfAddr values and come after the
                // gated block. For the listed strings, this places INT0_MAP between int0ErrRxSrc
                // and int0ErrRxCrc.
                XmlElement int0_err_rx_crc = xmlDoc.CreateElement("PARAM");
                intr0.AppendChild(int0_err_rx_crc);
                int0_err_rx_crc.SetAttribute("int0ErrRxCrc", ExportNodeParam["int0ErrRxCrc"]);
                XmlElement int0_my_status_rx_rdy = xmlDoc.CreateElement("PARAM");
                intr0.AppendChild(int0_my_status_rx_rdy);
                int0_my_status_rx_rdy.SetAttribute("int0MyStatusRxRdy", ExportNodeParam["int0MyStatusRxRdy"]);
                XmlElement int0_cbmsg_rdy = xmlDoc.CreateElement("PARAM");
                intr0.AppendChild(int0_cbmsg_rdy);
                int0_cbmsg_rdy.SetAttribute("int0CbMsgRdy", ExportNodeParam["int0CbMsgRdy"]);
                // Unlike INT0_MAP, this 32-attribute table sits outside any gate, so int0Slot0
                // through int0Slot31 must be present whatever SelfAddr holds.
                XmlElement int0_slot = xmlDoc.CreateElement("NODE_SPECIFIC_EXTENSIONS_MASTERDOWN_INT0_SLOT");
                intr0.AppendChild(int0_slot);
                XmlElement int0_slot_param = xmlDoc.CreateElement("PARAM");
                int0_slot.AppendChild(int0_slot_param);
                for (int i = 0; i < 32; i++)
                {
                    int0_slot_param.SetAttribute("int0Slot" + i.ToString(), ExportNodeParam["int0Slot" + i.ToString()]);
                }
                XmlElement int0_cb1a2_rdy = xmlDoc.CreateElement("PARAM");
                intr0.AppendChild(int0_cb1a2_rdy);
                int0_cb1a2_rdy.SetAttribute("int0Cb1a2Rdy", ExportNodeParam["int0Cb1a2Rdy"]);
                XmlElement int0_cb1a1_rdy = xmlDoc.CreateElement("PARAM");
                intr0.AppendChild(int0_cb1a1_rdy);
                int0_cb1a1_rdy.SetAttribute("int0Cb1a1Rdy", ExportNodeParam["int0Cb1a1Rdy"]);
                XmlElement int0_cb0a2_rdy = xmlDoc.CreateElement("PARAM");
                intr0.AppendChild(int0_cb0a2_rdy);
                int0_cb0a2_rdy.SetAttribute("int0Cb0a2Rdy", ExportNodeParam["int0Cb0a2Rdy"]);
                XmlElement int0_cb0a1_rdy = xmlDoc.CreateElement("PARAM");
                intr0.AppendChild(int0_cb0a1_rdy);
                int0_cb0a1_rdy.SetAttribute("int0Cb0a1Rdy", ExportNodeParam["int0Cb0a1Rdy"]);
                // This entry breaks the PARAM pattern. The element is named int0CntRdy and its
                // attribute is the upper-case INT0CNTRDY, while the value still comes from the
                // int0CntRdy key. A reader searching for a PARAM with an int0CntRdy attribute will
                // not find one.
                XmlElement int0_cnt_rdy = xmlDoc.CreateElement("int0CntRdy");
                intr0.AppendChild(int0_cnt_rdy);
                int0_cnt_rdy.SetAttribute("INT0CNTRDY", ExportNodeParam["int0CntRdy"]);
                XmlElement int0_rts_err = xmlDoc.CreateElement("PARAM");
                intr0.AppendChild(int0_rts_err);
                int0_rts_err.SetAttribute("int0RtsErr", ExportNodeParam["int0RtsErr"]);

                //GPIO setup
                XmlElement gpioSetup = xmlDoc.CreateElement("GPIO_SETUP");
                // GpioSetup is an attribute of the GPIO_SETUP element. Eight per-pin PARAMs follow
                // in pin order, then the inversion, open-drain and pull settings.
                gpioSetup.SetAttribute("GpioSetup", ExportNodeParam["GpioSetup"]);
                nn.AppendChild(gpioSetup);

                // Each pin PARAM always carries its gpioNMode attribute. Only "Output" adds Value
                // and OutEn, taken from gpioNOutVal and gpioNOutEn. Only "Input" adds InEn, taken
                // from gpioNInEn. Any other mode leaves the PARAM with just the mode and reads no
                // further keys for that pin. For example, gpio0Mode = "Input" yields gpio0Mode and
                // InEn, and gpio0OutVal need not exist.
                XmlElement gpio0 = xmlDoc.CreateElement("PARAM");
                gpioSetup.AppendChild(gpio0);
                gpio0.SetAttribute("gpio0Mode", ExportNodeParam["gpio0Mode"]);
                // Mode names are matched exactly, so "output" or "OUTPUT" fails both tests and
                // gets only the mode attribute.
                if (ExportNodeParam["gpio0Mode"] == "Output")
                {
                    gpio0.SetAttribute("Value", ExportNodeParam["gpio0OutVal"]);
                    gpio0.SetAttribute("OutEn", ExportNodeParam["gpio0OutEn"]);
                }
                else if (ExportNodeParam["gpio0Mode"] == "Input")
                {
                    gpio0.SetAttribute("InEn", ExportNodeParam["gpio0InEn"]);
                }
                // Pins 1 to 7 repeat the pin 0 pattern with the index changed in every key. The
                // attribute names Value, OutEn and InEn are the same for every pin, so only the
                // gpioNMode attribute on each PARAM identifies its pin.
                XmlElement gpio1 = xmlDoc.CreateElement("PARAM");
                gpioSetup.AppendChild(gpio1);
                gpio1.SetAttribute("gpio1Mode", ExportNodeParam["gpio1Mode"]);
                if (ExportNodeParam["gpio1Mode"] == "Output")
                {
                    gpio1.SetAttribute("Value", ExportNodeParam["gpio1OutVal"]);
                    gpio1.SetAttribute("OutEn", ExportNodeParam["gpio1OutEn"]);
                }
                else if (ExportNodeParam["gpio1Mode"] == "Input")
                {
                    gpio1.SetAttribute("InEn", ExportNodeParam["gpio1InEn"]);
                }
                XmlElement gpio2 = xmlDoc.CreateElement("PARAM");
                gpioSetup.AppendChild(gpio2);
                gpio2.SetAttribute("gpio2Mode", ExportNodeParam["gpio2Mode"]);
                if (ExportNodeParam["gpio2Mode"] == "Output")
                {
                    gpio2.SetAttribute("Value", ExportNodeParam["gpio2OutVal"]);
                    gpio2.SetAttribute("OutEn", ExportNodeParam["gpio2OutEn"]);
                }
                else if (ExportNodeParam["gpio2Mode"] == "Input")
                {
                    gpio2.SetAttribute("InEn", ExportNodeParam["gpio2InEn"]);
                }
                XmlElement gpio3 = xmlDoc.CreateElement("PARAM");
                gpioSetup.AppendChild(gpio3);
                gpio3.SetAttribute("gpio3Mode", ExportNodeParam["gpio3Mode"]);
                if (ExportNodeParam["gpio3Mode"] == "Output")
                {
                    gpio3.SetAttribute("Value", ExportNodeParam["gpio3OutVal"]);
                    gpio3.SetAttribute("OutEn", ExportNodeParam["gpio3OutEn"]);
                }
                else if (ExportNodeParam["gpio3Mode"] == "Input")
                {
                    gpio3.SetAttribute("InEn", ExportNodeParam["gpio3InEn"]);
                }
                XmlElement gpio4 = xmlDoc.CreateElement("PARAM");
                gpioSetup.AppendChild(gpio4);
                gpio4.SetAttribute("gpio4Mode", ExportNodeParam["gpio4Mode"]);
                if (ExportNodeParam["gpio4Mode"] == "Output")
                {
                    gpio4.SetAttribute("Value", ExportNodeParam["gpio4OutVal"]);
                    gpio4.SetAttribute("OutEn", ExportNodeParam["gpio4OutEn"]);
                }
                else if (ExportNodeParam["gpio4Mode"] == "Input")
                {
                    gpio4.SetAttribute("InEn", ExportNodeParam["gpio4InEn"]);
                }
                XmlElement gpio5 = xmlDoc.CreateElement("PARAM");
                gpioSetup.AppendChild(gpio5);
                gpio5.SetAttribute("gpio5Mode", ExportNodeParam["gpio5Mode"]);
                if (ExportNodeParam["gpio5Mode"] == "Output")
                {
                    gpio5.SetAttribute("Value", ExportNodeParam["gpio5OutVal"]);
                    gpio5.SetAttribute("OutEn", ExportNodeParam["gpio5OutEn"]);
                }
                else if (ExportNodeParam["gpio5Mode"] == "Input")
                {
                    gpio5.SetAttribute("InEn", ExportNodeParam["gpio5InEn"]);
                }
                XmlElement gpio6 = xmlDoc.CreateElement("PARAM");
                gpioSetup.AppendChild(gpio6);
                gpio6.SetAttribute("gpio6Mode", ExportNodeParam["gpio6Mode"]);
                if (ExportNodeParam["gpio6Mode"] == "Output")
                {
                    gpio6.SetAttribute("Value", ExportNodeParam["gpio6OutVal"]);
                    gpio6.SetAttribute("OutEn", ExportNodeParam["gpio6OutEn"]);
                }
                else if (ExportNodeParam["gpio6Mode"] == "Input")
                {
                    gpio6.SetAttribute("InEn", ExportNodeParam["gpio6InEn"]);
                }
                XmlElement gpio7 = xmlDoc.CreateElement("PARAM");
                gpioSetup.AppendChild(gpio7);
                gpio7.SetAttribute("gpio7Mode", ExportNodeParam["gpio7Mode"]);
                if (ExportNodeParam["gpio7Mode"] == "Output")
                {
                    gpio7.SetAttribute("Value", ExportNodeParam["gpio7OutVal"]);
                    gpio7.SetAttribute("OutEn", ExportNodeParam["gpio7OutEn"]);
                }
                else if (ExportNodeParam["gpio7Mode"] == "Input")
                {
                    gpio7.SetAttribute("InEn", ExportNodeParam["gpio7InEn"]);
                }
                // gpioOutInvert is written for every SelfAddr value. The optional open-drain PARAM
                // follows it, then gpioInInvert and gpioInPullEn.
                XmlElement gpioOutInvert = xmlDoc.CreateElement("PARAM");
                gpioSetup.AppendChild(gpioOutInvert);
                gpioOutInvert.SetAttribute("gpioOutInvert", ExportNodeParam["gpioOutInvert"]);
                if (SelfAddr == "AD2421" || SelfAddr == "AD2290")
                {
                    // Only two strings add gpioOpenDrain, which is placed between gpioOutInvert
                    // and gpioInInvert.
                    XmlElement gpioOpenDrain = xmlDoc.CreateElement("PARAM");
                    gpioSetup.AppendChild(gpioOpenDrain);
                    gpioOpenDrain.SetAttribute("gpioOpenDrain", ExportNodeParam["gpioOpenDrain"]);
                }
                XmlElement gpioInInvert = xmlDoc.CreateElement("PARAM");
                gpioSetup.AppendChild(gpioInInvert);
                gpioInInvert.SetAttribute("gpioInInvert", ExportNodeParam["gpioInInvert"]);
                XmlElement gpioInPullEn = xmlDoc.CreateElement("PARAM");
                gpioSetup.AppendChild(gpioInPullEn);
                gpioInPullEn.SetAttribute("gpioInPullEn", ExportNodeParam["gpioInPullEn"]);

                //MAILBOX
                if (SelfAddr != "AD2470")
                {
                    // MAILBOX is skipped only when SelfAddr equals "AD2470". Every other value,
                    // including one that appears in no list, gets the four mailbox PARAMs and
                    // needs their keys.
                    XmlElement mailbox = xmlDoc.CreateElement("MAILBOX");
                    nn.AppendChild(mailbox);
                    XmlElement mailbox0src = xmlDoc.CreateElement("PARAM");
                    mailbox.AppendChild(mailbox0src);
                    mailbox0src.SetAttribute("mailbox0Src", ExportNodeParam["mailbox0Src"]);
                    XmlElement mailbox0SrcNode = xmlDoc.CreateElement("PARAM");
                    mailbox.AppendChild(mailbox0SrcNode);
                    mailbox0SrcNode.SetAttribute("mailbox0SrcNode", ExportNodeParam["mailbox0SrcNode"]);
                    XmlElement mailbox1SelfEn = xmlDoc.CreateElement("PARAM");
                    mailbox.AppendChild(mailbox1SelfEn);
                    mailbox1SelfEn.SetAttribute("mailbox1SelfEn", ExportNodeParam["mailbox1SelfEn"]);
                    XmlElement mailbox1SrcNode = xmlDoc.CreateElement("PARAM");
                    mailbox.AppendChild(mailbox1SrcNode);
                    mailbox1SrcNode.SetAttribute("mailbox1SrcNode", ExportNodeParam["mailbox1SrcNode"]);
                    if (SelfAddr == "AD2427" ||
                        SelfAddr == "AD2422" ||
                        SelfAddr == "AD2425" ||
                        SelfAddr == "AD2426" ||
                        SelfAddr == "AD2290" ||
                        SelfAddr == "AD2421")
                    {
                        // This list differs from the INT0 list: it adds AD2422 and AD2425 and
                        // leaves out AD2428 and AD2291. These five PARAMs use int0-style keys, yet
                        // they sit inside MAILBOX rather than in the INT0 group.
                        XmlElement int0fmrx = xmlDoc.CreateElement("PARAM");
                        mailbox.AppendChild(int0fmrx);
                        int0fmrx.SetAttribute("int0Fmrx", ExportNodeParam["int0Fmrx"]);
                        XmlElement int0pmode = xmlDoc.CreateElement("PARAM");
                        mailbox.AppendChild(int0pmode);
                        int0pmode.SetAttribute("int0pmode", ExportNodeParam["int0pmode"]);
                        XmlElement int0FrmRxErr = xmlDoc.CreateElement("PARAM");
                        mailbox.AppendChild(int0FrmRxErr);
                        int0FrmRxErr.SetAttribute("int0FrmRxErr", ExportNodeParam["int0FrmRxErr"]);
                        XmlElement int0p = xmlDoc.CreateElement("PARAM");
                        mailbox.AppendChild(int0p);
                        int0p.SetAttribute("int0p", ExportNodeParam["int0p"]);
                        XmlElement int0ap = xmlDoc.CreateElement("PARAM");
                        mailbox.AppendChild(int0ap);
                        int0ap.SetAttribute("int0Ap", ExportNodeParam["int0Ap"]);
                    }
                }

                //INT1
                XmlElement intr1 = xmlDoc.CreateElement("NODE_SPECIFIC_EXTENSIONS_MASTERDOWN_INT1");
                // INT1 has no gate. Its sixteen single-attribute PARAMs, from int1 through
                // pupdDone, are all read whatever SelfAddr holds.
                nn.AppendChild(intr1);
                XmlElement int1 = xmlDoc.CreateElement("PARAM");
                intr1.AppendChild(int1);
                int1.SetAttribute("int1", ExportNodeParam["int1"]);
                XmlElement msk = xmlDoc.CreateElement("PARAM");
                intr1.AppendChild(msk);
                msk.SetAttribute("int1Msk", ExportNodeParam["int1Msk"]);
                XmlElement sw_en = xmlDoc.CreateElement("PARAM");
                intr1.AppendChild(sw_en);
                sw_en.SetAttribute("int1SwEn", ExportNodeParam["int1SwEn"]);
                XmlElement sw = xmlDoc.CreateElement("PARAM");
                intr1.AppendChild(sw);
                sw.SetAttribute("int1Sw", ExportNodeParam["int1Sw"]);
                XmlElement sk = xmlDoc.CreateElement("PARAM");
                intr1.AppendChild(sk);
                sk.SetAttribute("int1Sk", ExportNodeParam["int1Sk"]);
                XmlElement int1_errrxtmo = xmlDoc.CreateElement("PARAM");
                intr1.AppendChild(int1_errrxtmo);
                int1_errrxtmo.SetAttribute("int1ErrRxTmo", ExportNodeParam["int1ErrRxTmo"]);
                XmlElement int1_err_rx_src = xmlDoc.CreateElement("PARAM");
                intr1.AppendChild(int1_err_rx_src);
                int1_err_rx_src.SetAttribute("int1ErrRxSrc", ExportNodeParam["int1ErrRxSrc"]);
                XmlElement int1_err_rx_crc = xmlDoc.CreateElement("PARAM");
                intr1.AppendChild(int1_err_rx_crc);
                int1_err_rx_crc.SetAttribute("int1ErrRxCrc", ExportNodeParam["int1ErrRxCrc"]);
                XmlElement intrx_status_rx_rdy = xmlDoc.CreateElement("PARAM");
                intr1.AppendChild(intrx_status_rx_rdy);
                intrx_status_rx_rdy.SetAttribute("int1MyStatusRxRdy", ExportNodeParam["int1MyStatusRxRdy"]);
                XmlElement int1_cbmsgrdy = xmlDoc.CreateElement("PARAM");
                intr1.AppendChild(int1_cbmsgrdy);
                int1_cbmsgrdy.SetAttribute("int1CbMsgRdy", ExportNodeParam["int1CbMsgRdy"]);
                XmlElement int1_cb1a2_rdy = xmlDoc.CreateElement("PARAM");
                intr1.AppendChild(int1_cb1a2_rdy);
                int1_cb1a2_rdy.SetAttribute("int1Cb1a2Rdy", ExportNodeParam["int1Cb1a2Rdy"]);
                XmlElement int1_cb1a1_rdy = xmlDoc.CreateElement("PARAM");
                intr1.AppendChild(int1_cb1a1_rdy);
                int1_cb1a1_rdy.SetAttribute("int1Cb1a1Rdy", ExportNodeParam["int1Cb1a1Rdy"]);
                XmlElement int1_cb0a2_rdy = xmlDoc.CreateElement("PARAM");
                intr1.AppendChild(int1_cb0a2_rdy);
                int1_cb0a2_rdy.SetAttribute("int1Cb0a2Rdy", ExportNodeParam["int1Cb0a2Rdy"]);
                XmlElement int1_cb0a1_rdy = xmlDoc.CreateElement("PARAM");
                intr1.AppendChild(int1_cb0a1_rdy);
                int1_cb0a1_rdy.SetAttribute("int1Cb0a1Rdy", ExportNodeParam["int1Cb0a1Rdy"]);
                XmlElement int1_cameramode = xmlDoc.CreateElement("PARAM");
                intr1.AppendChild(int1_cameramode);
                int1_cameramode.SetAttribute("int1CameraMode", ExportNodeParam["int1CameraMode"]);
                XmlElement pupdDone = xmlDoc.CreateElement("PARAM");
                intr1.AppendChild(pupdDone);
                pupdDone.SetAttribute("pupdDone", ExportNodeParam["pupdDone"]);

                //INT2
                XmlElement intr2 = xmlDoc.CreateElement("NODE_SPECIFIC_EXTENSIONS_MASTERDOWN_INT2");
                nn.AppendChild(intr2);
                // int2Msk is stored as an attribute of the INT2 element itself; the per-GPIO
                // children follow.
                intr2.SetAttribute("int2Msk", ExportNodeParam["int2Msk"]);
                for (int i = 0; i < 8; i++)
                {
                    // Each of the eight children carries the index in its element name. For
                    // example, i = 3 gives Int2Gpio3Flag, holding PARAMs for Int2Gpio3 and
                    // Int2Gpio3Mask plus a GPIO3_MAP child. Here the element name identifies the
                    // pin, unlike the PARAM-only groups elsewhere.
                    XmlElement int2GPIO = xmlDoc.CreateElement("Int2Gpio" + i + "Flag");
                    intr2.AppendChild(int2GPIO);
                    XmlElement int2GPIO_flag = xmlDoc.CreateElement("PARAM");
                    int2GPIO.AppendChild(int2GPIO_flag);
                    int2GPIO_flag.SetAttribute("Int2Gpio" + i, ExportNodeParam["Int2Gpio" + i]);
                    XmlElement int2GPIO_mask = xmlDoc.CreateElement("PARAM");
                    int2GPIO.AppendChild(int2GPIO_mask);
                    int2GPIO_mask.SetAttribute("Int2Gpio" + i + "Mask", ExportNodeParam["Int2Gpio" + i + "Mask"]);
                    XmlElement gpioMap = xmlDoc.CreateElement("GPIO" + i + "_MAP");
                    int2GPIO.AppendChild(gpioMap);
                    XmlElement gpioMapParam = xmlDoc.CreateElement("PARAM");
                    gpioMap.AppendChild(gpioMapParam);
                    for (int j = 0; j < 8; j++)
                    {
                        // The two loops produce 8 × 8 = 64 attributes, keyed "Dio0_GPIO" + i +
                        // "_Gpio" + j; for example, i = 3 and j = 6 give Dio0_GPIO3_Gpio6. These
                        // keys share a prefix with the discovery keys Dio0_GPIOn_Mapped but are
                        // separate entries.
                        gpioMapParam.SetAttribute("Dio0_GPIO" + i + "_Gpio" + j, ExportNodeParam["Dio0_GPIO" + i + "_Gpio" + j]);
                    }
                }

                // INT2_STATUS is a sibling of INT2 under TopologyExport, not a child of it, and
                // all six of its PARAMs are unconditional.
                XmlElement int2Status = xmlDoc.CreateElement("NODE_SPECIFIC_EXTENSIONS_MASTERDOWN_INT2_STATUS");
                nn.AppendChild(int2Status);
                XmlElement int2FrmRxErr = xmlDoc.CreateElement("PARAM");
                int2Status.AppendChild(int2FrmRxErr);
                int2FrmRxErr.SetAttribute("int2FrmRxErr", ExportNodeParam["int2FrmRxErr"]);
                XmlElement int2pmode_end = xmlDoc.CreateElement("PARAM");
                int2Status.AppendChild(int2pmode_end);
                int2pmode_end.SetAttribute("int2PmodeEnd", ExportNodeParam["int2PmodeEnd"]);
                XmlElement int2fv_start = xmlDoc.CreateElement("PARAM");
                int2Status.AppendChild(int2fv_start);
                int2fv_start.SetAttribute("int2FvStart", ExportNodeParam["int2FvStart"]);
                XmlElement int2fv_end = xmlDoc.CreateElement("PARAM");
                int2Status.AppendChild(int2fv_end);
                int2fv_end.SetAttribute("int2FvEnd", ExportNodeParam["int2FvEnd"]);
                XmlElement int2fmrx = xmlDoc.CreateElement("PARAM");
                int2Status.AppendChild(int2fmrx);
                int2fmrx.SetAttribute("int2Fmrx", ExportNodeParam["int2Fmrx"]);
                XmlElement pmodeStart = xmlDoc.CreateElement("PARAM");
                int2Status.AppendChild(pmodeStart);
                pmodeStart.SetAttribute("pmodeStart", ExportNodeParam["pmodeStart"]);

                XmlElement status = xmlDoc.CreateElement("NODE_SPECIFIC_EXTENSIONS_MASTERDOWN_STATUS");
                nn.AppendChild(status);
                // STATUS mixes common PARAMs with four separately gated groups. As elsewhere in
                // the method, a gated PARAM's key is read only when its gate passes. This first
                // gate uses the same six strings as the INT0 block.
                if (SelfAddr == "AD2428" ||
                    SelfAddr == "AD2291" ||
                    SelfAddr == "AD2427" ||
                    SelfAddr == "AD2426" ||
                    SelfAddr == "AD2421" ||
                    SelfAddr == "AD2290")
                {
                    XmlElement Int2p = xmlDoc.CreateElement("PARAM");
                    status.AppendChild(Int2p);
                    Int2p.SetAttribute("int2p", ExportNodeParam["int2p"]);
                }
                XmlElement dio1_out = xmlDoc.CreateElement("PARAM");
                status.AppendChild(dio1_out);
                dio1_out.SetAttribute("dio1Out", ExportNodeParam["dio1Out"]);
                XmlElement Int2ONMP = xmlDoc.CreateElement("PARAM");
                status.AppendChild(Int2ONMP);
                Int2ONMP.SetAttribute("int2Onmp", ExportNodeParam["int2Onmp"]);
                XmlElement i2cst_err = xmlDoc.CreateElement("PARAM");
                status.AppendChild(i2cst_err);
                i2cst_err.SetAttribute("i2cStErr", ExportNodeParam["i2cStErr"]);
                if (SelfAddr == "AD2427" ||
                    SelfAddr == "AD2426" ||
                    SelfAddr == "AD2422" ||
                    SelfAddr == "AD2425" ||
                    SelfAddr == "AD2421" ||
                    SelfAddr == "AD2290")
                {
                    // spiCmdBusy uses the same six strings as the mailbox gate, not the INT0 list.
                    XmlElement spicmd_busy = xmlDoc.CreateElement("PARAM");
                    status.AppendChild(spicmd_busy);
                    spicmd_busy.SetAttribute("spiCmdBusy", ExportNodeParam["spiCmdBusy"]);
                }
                if (SelfAddr == "AD2428" ||
                    SelfAddr == "AD2470" ||
                    SelfAddr == "AD2427" ||
                    SelfAddr == "AD2421")
                {
                    // spiCmdError uses the same four strings as the GENERAL gate. It is the only
                    // STATUS gate that includes AD2470.
                    XmlElement spi_cmd_error = xmlDoc.CreateElement("PARAM");
                    status.AppendChild(spi_cmd_error);
                    spi_cmd_error.SetAttribute("spiCmdError", ExportNodeParam["spiCmdError"]);
                }
                // isAwakeSystem, dio1In, lostArb, ctsErr, ctsResp and int0Backoff apply to every
                // SelfAddr value. They sit between the spiCmdError gate and the final gated trio.
                XmlElement int2_awake = xmlDoc.CreateElement("PARAM");
                status.AppendChild(int2_awake);
                int2_awake.SetAttribute("isAwakeSystem", ExportNodeParam["isAwakeSystem"]);
                XmlElement dio1_in = xmlDoc.CreateElement("PARAM");
                status.AppendChild(dio1_in);
                dio1_in.SetAttribute("dio1In", ExportNodeParam["dio1In"]);
                XmlElement int0_lostarb = xmlDoc.CreateElement("PARAM");
                status.AppendChild(int0_lostarb);
                int0_lostarb.SetAttribute("lostArb", ExportNodeParam["lostArb"]);
                XmlElement int0_cts_err = xmlDoc.CreateElement("PARAM");
                status.AppendChild(int0_cts_err);
                int0_cts_err.SetAttribute("ctsErr", ExportNodeParam["ctsErr"]);
                XmlElement int0_cts_resp = xmlDoc.CreateElement("PARAM");
                status.AppendChild(int0_cts_resp);
                int0_cts_resp.SetAttribute("ctsResp", ExportNodeParam["ctsResp"]);
                XmlElement int0_backoff = xmlDoc.CreateElement("PARAM");
                status.AppendChild(int0_backoff);
                int0_backoff.SetAttribute("int0Backoff", ExportNodeParam["int0Backoff"]);
                if (SelfAddr == "AD2427" ||
                    SelfAddr == "AD2426" ||
                    SelfAddr == "AD2422" ||
                    SelfAddr == "AD2425" ||
                    SelfAddr == "AD2421" ||
                    SelfAddr == "AD2290")
                {
                    // This gate uses the same six strings as spiCmdBusy, and these three PARAMs
                    // close the STATUS group.
                    XmlElement int0_rts_try = xmlDoc.CreateElement("PARAM");
                    status.AppendChild(int0_rts_try);
                    int0_rts_try.SetAttribute("int0RtsTry", ExportNodeParam["int0RtsTry"]);
                    XmlElement int0_rts_err_status = xmlDoc.CreateElement("PARAM");
                    status.AppendChild(int0_rts_err_status);
                    int0_rts_err_status.SetAttribute("int0RtsErrStatus", ExportNodeParam["int0RtsErrStatus"]);
                    XmlElement int0_timeout = xmlDoc.CreateElement("PARAM");
                    status.AppendChild(int0_timeout);
                    int0_timeout.SetAttribute("int0Timeout", ExportNodeParam["int0Timeout"]);
                }

                //Read Scratch
                ushort masScratchSize = ushort.Parse(ExportNodeParam["masScratchSize"].Substring(2), NumberStyles.AllowHexSpecifier);
                // masScratchSize was parsed just above by dropping the first two characters of the
                // stored text and reading the rest as hexadecimal. AllowHexSpecifier accepts no
                // prefix, which is why the two characters are removed. For "0x0A", the remainder
                // "0A" gives 10 entries. The dropped characters are not checked. Text shorter than
                // two characters makes Substring throw, an empty remainder throws FormatException,
                // and values above FFFF throw OverflowException, all before this element is
                // created. The attribute receives the unparsed text.
                XmlElement ScratchSize = xmlDoc.CreateElement("MAS_SCRATCH_SIZE");
                nn.AppendChild(ScratchSize);
                ScratchSize.SetAttribute("masScratchSize", ExportNodeParam["masScratchSize"]);
                // The loop writes one MAS_SCRATCHnFlag element per entry, and a count of zero
                // leaves MAS_SCRATCH_SIZE empty. The per-entry keys start with a capital M, as in
                // "MasScratch3_Command", while the size key starts lower-case.
                for (int i = 0; i < masScratchSize; i++)
                {
                    XmlElement masscratch = xmlDoc.CreateElement("MAS_SCRATCH" + i + "Flag");
                    ScratchSize.AppendChild(masscratch);
                    // All children here are named MAS_SCRATCH_PARAM, and each carries one
                    // attribute. Their fixed order is Command, Address, Data, Byte0 to Byte7,
                    // Continuous, and optionally Delay.
                    XmlElement command = xmlDoc.CreateElement("MAS_SCRATCH_PARAM");
                    masscratch.AppendChild(command);
                    command.SetAttribute("Command", ExportNodeParam["MasScratch" + i + "_Command"]);
                    XmlElement address = xmlDoc.CreateElement("MAS_SCRATCH_PARAM");
                    masscratch.AppendChild(address);
                    address.SetAttribute("Address", ExportNodeParam["MasScratch" + i + "_Address"]);
                    XmlElement data = xmlDoc.CreateElement("MAS_SCRATCH_PARAM");
                    masscratch.AppendChild(data);
                    data.SetAttribute("Data", ExportNodeParam["MasScratch" + i + "_Data"]);
                    XmlElement byte0 = xmlDoc.CreateElement("MAS_SCRATCH_PARAM");
                    masscratch.AppendChild(byte0);
                    byte0.SetAttribute("Byte0", ExportNodeParam["MasScratch" + i + "_Byte0"]);
                    XmlElement byte1 = xmlDoc.CreateElement("MAS_SCRATCH_PARAM");
                    masscratch.AppendChild(byte1);
                    byte1.SetAttribute("Byte1", ExportNodeParam["MasScratch" + i + "_Byte1"]);
                    XmlElement byte2 = xmlDoc.CreateElement("MAS_SCRATCH_PARAM");
                    masscratch.AppendChild(byte2);
                    byte2.SetAttribute("Byte2", ExportNodeParam["MasScratch" + i + "_Byte2"]);
                    XmlElement byte3 = xmlDoc.CreateElement("MAS_SCRATCH_PARAM");
                    masscratch.AppendChild(byte3);
                    byte3.SetAttribute("Byte3", ExportNodeParam["MasScratch" + i + "_Byte3"]);
                    XmlElement byte4 = xmlDoc.CreateElement("MAS_SCRATCH_PARAM");
                    masscratch.AppendChild(byte4);
                    byte4.SetAttribute("Byte4", ExportNodeParam["MasScratch" + i + "_Byte4"]);
                    XmlElement byte5 = xmlDoc.CreateElement("MAS_SCRATCH_PARAM");
                    masscratch.AppendChild(byte5);
                    byte5.SetAttribute("Byte5", ExportNodeParam["MasScratch" + i + "_Byte5"]);
                    XmlElement byte6 = xmlDoc.CreateElement("MAS_SCRATCH_PARAM");
                    masscratch.AppendChild(byte6);
                    byte6.SetAttribute("Byte6", ExportNodeParam["MasScratch" + i + "_Byte6"]);
                    XmlElement byte7 = xmlDoc.CreateElement("MAS_SCRATCH_PARAM");
                    masscratch.AppendChild(byte7);
                    byte7.SetAttribute("Byte7", ExportNodeParam["MasScratch" + i + "_Byte7"]);
                    XmlElement continuous = xmlDoc.CreateElement("MAS_SCRATCH_PARAM");
                    masscratch.AppendChild(continuous);
                    continuous.SetAttribute("Continuous", ExportNodeParam["MasScratch" + i + "_Continuous"]);
                    // Continuous is always written. Delay is added, and its key read, only when
                    // that stored text is exactly "true".
                    if (ExportNodeParam["MasScratch" + i + "_Continuous"] == "true")
                    {
                        XmlElement delay = xmlDoc.CreateElement("MAS_SCRATCH_PARAM");
                        masscratch.AppendChild(delay);
                        delay.SetAttribute("Delay", ExportNodeParam["MasScratch" + i + "_Delay"]);
                    }
                }

                // Read RAM Space
                XmlElement ramSpace = xmlDoc.CreateElement("RAMSPACE");
                // RAMSPACE collects three tables in a fixed order: active, idle and message
                // bubble. Each table's count is parsed from the table and drives a loop that emits
                // up to two rows per index.
                nn.AppendChild(ramSpace);

                //Read Active State
                int activeSize = int.Parse(ExportNodeParam["activeSize"]);
                // activeSize was parsed with int.Parse as a plain decimal integer just above. For
                // "3", the loop runs for i = 0, 1 and 2. A negative count runs it zero times, and
                // non-numeric text throws before this element exists. ActiveDataSize receives the
                // unparsed text.
                XmlElement activeData = xmlDoc.CreateElement("ACTIVE_DATA_SIZE");
                ramSpace.AppendChild(activeData);
                activeData.SetAttribute("ActiveDataSize", ExportNodeParam["activeSize"]);
                for (int i = 0; i < activeSize; i++)
                {
                    // Rows come out in the order up0, dn0, up1, dn1 and so on, all named
                    // ACTIVE_DATA. Both directions use the same attribute names, so nothing in the
                    // output marks a row as up or down.
                    XmlElement activeUpParam = xmlDoc.CreateElement("ACTIVE_DATA");
                    try
                    {
                        // Each row reads eight keys with mixed naming: deviceType, regAddr, delay
                        // and count follow the index directly, while offset, len, value and mask
                        // take an underscore. For i = 2 the keys are "activeUp2deviceType",
                        // "activeUp2regAddr", "activeUp2_offset" and so on.
                        activeUpParam.SetAttribute("deviceType", ExportNodeParam["activeUp" + i + "deviceType"]);
                        activeUpParam.SetAttribute("regAddr", ExportNodeParam["activeUp" + i + "regAddr"]);
                        activeUpParam.SetAttribute("Offset", ExportNodeParam["activeUp" + i + "_offset"]);
                        activeUpParam.SetAttribute("Length", ExportNodeParam["activeUp" + i + "_len"]);
                        activeUpParam.SetAttribute("Value", ExportNodeParam["activeUp" + i + "_value"]);
                        activeUpParam.SetAttribute("Mask", ExportNodeParam["activeUp" + i + "_mask"]);
                        activeUpParam.SetAttribute("delay", ExportNodeParam["activeUp" + i + "delay"]);
                        activeUpParam.SetAttribute("count", ExportNodeParam["activeUp" + i + "count"]);
                        // AppendChild is the last statement in the try, so a row is attached only
                        // after all eight lookups succeed. A missing key sends control to the
                        // empty catch, which discards the half-filled element, and the loop
                        // continues. As a result, the number of rows written can be lower than
                        // ActiveDataSize.
                        activeData.AppendChild(activeUpParam);
                    }
                    catch { }
                    // The down row has its own try, so a failed up row does not stop the down row
                    // for the same index, and the reverse also holds.
                    XmlElement activeDnParam = xmlDoc.CreateElement("ACTIVE_DATA");
                    try
                    {
                        activeDnParam.SetAttribute("deviceType", ExportNodeParam["activeDn" + i + "deviceType"]);
                        activeDnParam.SetAttribute("regAddr", ExportNodeParam["activeDn" + i + "regAddr"]);
                        activeDnParam.SetAttribute("Offset", ExportNodeParam["activeDn" + i + "_offset"]);
                        activeDnParam.SetAttribute("Length", ExportNodeParam["activeDn" + i + "_len"]);
                        activeDnParam.SetAttribute("Value", ExportNodeParam["activeDn" + i + "_value"]);
                        activeDnParam.SetAttribute("Mask", ExportNodeParam["activeDn" + i + "_mask"]);
                        activeDnParam.SetAttribute("delay", ExportNodeParam["activeDn" + i + "delay"]);
                        activeDnParam.SetAttribute("count", ExportNodeParam["activeDn" + i + "count"]);
                        activeData.AppendChild(activeDnParam);
                    }
                    catch { }
                }

                // Read Idle State
                int idleSize = int.Parse(ExportNodeParam["idleSize"]);
                // The idle table follows the active-table scheme: a decimal count, IDLE_DATA rows
                // in up/down pairs, and the same eight-key naming with idleUp and idleDn prefixes.
                XmlElement idleData = xmlDoc.CreateElement("IDLE_DATA_SIZE");
                ramSpace.AppendChild(idleData);
                idleData.SetAttribute("IdleDataSize", ExportNodeParam["idleSize"]);
                for (int i = 0; i < idleSize; i++)
                {
                    XmlElement idleUpParam = xmlDoc.CreateElement("IDLE_DATA");
                    try
                    {
                        idleUpParam.SetAttribute("deviceType", ExportNodeParam["idleUp" + i + "deviceType"]);
                        idleUpParam.SetAttribute("regAddr", ExportNodeParam["idleUp" + i + "regAddr"]);
                        idleUpParam.SetAttribute("Offset", ExportNodeParam["idleUp" + i + "_offset"]);
                        idleUpParam.SetAttribute("Length", ExportNodeParam["idleUp" + i + "_len"]);
                        idleUpParam.SetAttribute("Value", ExportNodeParam["idleUp" + i + "_value"]);
                        idleUpParam.SetAttribute("Mask", ExportNodeParam["idleUp" + i + "_mask"]);
                        idleUpParam.SetAttribute("delay", ExportNodeParam["idleUp" + i + "delay"]);
                        idleUpParam.SetAttribute("count", ExportNodeParam["idleUp" + i + "count"]);
                        // As in the active table, a row is attached only after every lookup
                        // succeeds. Any exception inside the try is swallowed, and that row is
                        // left out.
                        idleData.AppendChild(idleUpParam);
                    }
                    catch { }
                    XmlElement idleDnParam = xmlDoc.CreateElement("IDLE_DATA");
                    try
                    {
                        idleDnParam.SetAttribute("deviceType", ExportNodeParam["idleDn" + i + "deviceType"]);
                        idleDnParam.SetAttribute("regAddr", ExportNodeParam["idleDn" + i + "regAddr"]);
                        idleDnParam.SetAttribute("Offset", ExportNodeParam["idleDn" + i + "_offset"]);
                        idleDnParam.SetAttribute("Length", ExportNodeParam["idleDn" + i + "_len"]);
                        idleDnParam.SetAttribute("Value", ExportNodeParam["idleDn" + i + "_value"]);
                        idleDnParam.SetAttribute("Mask", ExportNodeParam["idleDn" + i + "_mask"]);
                        idleDnParam.SetAttribute("delay", ExportNodeParam["idleDn" + i + "delay"]);
                        idleDnParam.SetAttribute("count", ExportNodeParam["idleDn" + i + "count"]);
                        idleData.AppendChild(idleDnParam);
                    }
                    catch { }
                }

                // Read Message Bubble
                int MsgBubbleSize = int.Parse(ExportNodeParam["MsgBubbleSize"]);
                // The bubble table repeats the pattern with bubbleUp and bubbleDn prefixes and
                // BUBBLE_DATA rows. Its BubbleDataSize attribute takes the MsgBubbleSize text as
                // stored.
                XmlElement MsgBubbleData = xmlDoc.CreateElement("BUBBLE_DATA_SIZE");
                ramSpace.AppendChild(MsgBubbleData);
                MsgBubbleData.SetAttribute("BubbleDataSize", ExportNodeParam["MsgBubbleSize"]);
                for (int i = 0; i < MsgBubbleSize; i++)
                {
                    XmlElement bubbleUpParam = xmlDoc.CreateElement("BUBBLE_DATA");
                    try
                    {
                        bubbleUpParam.SetAttribute("deviceType", ExportNodeParam["bubbleUp" + i + "deviceType"]);
                        bubbleUpParam.SetAttribute("regAddr", ExportNodeParam["bubbleUp" + i + "regAddr"]);
                        bubbleUpParam.SetAttribute("Offset", ExportNodeParam["bubbleUp" + i + "_offset"]);
                        bubbleUpParam.SetAttribute("Length", ExportNodeParam["bubbleUp" + i + "_len"]);
                        bubbleUpParam.SetAttribute("Value", ExportNodeParam["bubbleUp" + i + "_value"]);
                        bubbleUpParam.SetAttribute("Mask", ExportNodeParam["bubbleUp" + i + "_mask"]);
                        bubbleUpParam.SetAttribute("delay", ExportNodeParam["bubbleUp" + i + "delay"]);
                        bubbleUpParam.SetAttribute("count", ExportNodeParam["bubbleUp" + i + "count"]);
                        // After this loop nothing more is written, so the rows appended here are
                        // the last content of the TopologyExport subtree.
                        MsgBubbleData.AppendChild(bubbleUpParam);
                    }
                    catch { }
                    XmlElement bubbleDnParam = xmlDoc.CreateElement("BUBBLE_DATA");
                    try
                    {
                        bubbleDnParam.SetAttribute("deviceType", ExportNodeParam["bubbleDn" + i + "deviceType"]);
                        bubbleDnParam.SetAttribute("regAddr", ExportNodeParam["bubbleDn" + i + "regAddr"]);
                        bubbleDnParam.SetAttribute("Offset", ExportNodeParam["bubbleDn" + i + "_offset"]);
                        bubbleDnParam.SetAttribute("Length", ExportNodeParam["bubbleDn" + i + "_len"]);
                        bubbleDnParam.SetAttribute("Value", ExportNodeParam["bubbleDn" + i + "_value"]);
                        bubbleDnParam.SetAttribute("Mask", ExportNodeParam["bubbleDn" + i + "_mask"]);
                        bubbleDnParam.SetAttribute("delay", ExportNodeParam["bubbleDn" + i + "delay"]);
                        bubbleDnParam.SetAttribute("count", ExportNodeParam["bubbleDn" + i + "count"]);
                        MsgBubbleData.AppendChild(bubbleDnParam);
                    }
                    catch { }
                }
            }
        }
    }
}
