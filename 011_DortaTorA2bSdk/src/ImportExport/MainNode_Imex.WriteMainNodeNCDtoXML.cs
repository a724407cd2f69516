/*
 * Turns one node's settings, held as a flat string-to-string table, into an ExportNode element
 * under a root the caller supplies. The table is read by fixed keys, and each value is copied as
 * an attribute without being parsed or checked. Values are only compared as exact strings to
 * choose branches. The output groups the values into child sections in a fixed order, and a few
 * string flags decide which optional entries appear. The caller creates the document and the root
 * beforehand; this code only adds nodes to them.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace DortaTor.A2bSdk.ImportExport
{
    public static partial class MainNode_Imex
    {
        #region Export

        /// <summary>
        /// root must belong to xmlDoc, because nodes made by xmlDoc.CreateElement can only be
        /// appended within that document. xmlDoc is passed by ref but is never reassigned here, so
        /// the caller's reference stays the same. Every key read with the indexer must be present.
        /// A missing key throws KeyNotFoundException partway through, and because each element is
        /// appended before its attributes are set, the partly built ExportNode stays in the
        /// document.
        /// </summary>
        public static void WriteMainNodeNCDtoXML(Dictionary<string, string> ExportNodeParam, string sVersion, ref XmlDocument xmlDoc, XmlNode root)
        {
            #region MainNode
            // Each call appends a new ExportNode. Calling twice with the same root gives two
            // sibling elements; the first is not replaced.
            XmlElement exportNodeElement = xmlDoc.CreateElement("ExportNode");
            root.AppendChild(exportNodeElement);
            // The ExportNode element is created and appended before this check. For any other Type
            // the result is an empty ExportNode with no attributes, not a missing element. The
            // comparison is ordinal and case sensitive, so "main node" falls through to the empty
            // case. GetMainNodeNCD fills the table under other keys and sets no "Type", so such a
            // table also leaves the element empty.
            if (ExportNodeParam.TryGetValue("Type", out string sType) && sType == "Main Node")
            {
                // Version comes from the argument, not the table, so the caller's version string
                // is written even if the table holds a Version key.
                exportNodeElement.SetAttribute("Version", sVersion);

                // At this point the value is known to be exactly Main Node, so the Type attribute
                // always holds that string.
                exportNodeElement.SetAttribute("Type", ExportNodeParam["Type"]);
                // MAC and SerialNum are copied exactly as stored, with no formatting or checks.
                exportNodeElement.SetAttribute("MAC", ExportNodeParam["MAC"]);
                exportNodeElement.SetAttribute("SerialNum", ExportNodeParam["SerialNum"]);
                // Kept in a local because it is compared twice further down. Exactly 0x01 adds
                // Fault5 to FaultConfig, and exactly 0x00 adds ExtParam1 to ExtendedConfig. The
                // match is ordinal, so 0x1 or 0X01 selects neither, and any other value drops both
                // entries.
                string sAutoDiscoCtrlRegVal = ExportNodeParam["AutoDiscoCtrlRegVal"];
                exportNodeElement.SetAttribute("AutoDiscoCtrlRegVal", ExportNodeParam["AutoDiscoCtrlRegVal"]);
                
                exportNodeElement.SetAttribute("AutoDiscoveryEnabled", ExportNodeParam["AutoDiscoveryEnabled"]);
                exportNodeElement.SetAttribute("NodeInfo", ExportNodeParam["NodeInfo"]);

                // AutoDiscoSettings gets five children, each with one attribute named after its
                // table key. Four of them share the element name Param, so only the attribute name
                // tells those entries apart.
                XmlElement autoDiscoSettings = xmlDoc.CreateElement("AutoDiscoSettings");
                exportNodeElement.AppendChild(autoDiscoSettings);

                XmlElement ApplyLogicOutputCtrl = xmlDoc.CreateElement("Param");
                autoDiscoSettings.AppendChild(ApplyLogicOutputCtrl);
                ApplyLogicOutputCtrl.SetAttribute("ApplyLogicOutputCtrl_Enabled", ExportNodeParam["ApplyLogicOutputCtrl_Enabled"]);

                XmlElement DoApplyPwm = xmlDoc.CreateElement("Param");
                autoDiscoSettings.AppendChild(DoApplyPwm);
                DoApplyPwm.SetAttribute("DoApplyPwm_Enabled", ExportNodeParam["DoApplyPwm_Enabled"]);

                XmlElement ApplyeFuse = xmlDoc.CreateElement("Param");
                autoDiscoSettings.AppendChild(ApplyeFuse);
                ApplyeFuse.SetAttribute("ApplyeFuse_Enabled", ExportNodeParam["ApplyeFuse_Enabled"]);

                // Each entry is created, appended and then given its attribute. Its position among
                // the children comes from the order of these statements, not from when the
                // attribute is set.
                XmlElement SlaveDelay_und = xmlDoc.CreateElement("Param");
                autoDiscoSettings.AppendChild(SlaveDelay_und);
                SlaveDelay_und.SetAttribute("SlaveDelay_Enabled", ExportNodeParam["SlaveDelay_Enabled"]);

                // This entry is an element named Periodic, not Param. Anything that selects only
                // the Param children of AutoDiscoSettings finds four entries, not five.
                XmlElement Periodic_und = xmlDoc.CreateElement("Periodic");
                autoDiscoSettings.AppendChild(Periodic_und);
                Periodic_und.SetAttribute("Periodic_Enabled", ExportNodeParam["Periodic_Enabled"]);

                #region #Election
                // Election is always appended, even when it ends up with one child. Its content
                // depends first on CurrentElectionSetting and then on three separate flags.
                XmlElement Election = xmlDoc.CreateElement("Election");
                exportNodeElement.AppendChild(Election);
                // Exactly Not Used writes only the setting itself. It skips FrameInitiationDelay
                // and the three flag keys, which then need not exist in the table. Any other
                // value, even one differing only in case, takes the else branch and requires all
                // three flag keys.
                if (ExportNodeParam["CurrentElectionSetting"] == "Not Used")
                {
                    XmlElement ElectionNotUsed = xmlDoc.CreateElement("ElectionParam");
                    Election.AppendChild(ElectionNotUsed);
                    ElectionNotUsed.SetAttribute("CurrentElectionSetting", ExportNodeParam["CurrentElectionSetting"]);
                }
                else
                {
                    // Each of the three flags is tested on its own, not as an alternative to the
                    // others, and only the exact string True counts, so true is treated as off.
                    // With no flag set, Election holds only FrameInitiationDelay. With flags 1 and
                    // 3 set, it holds 7 + 5 + 1 = 13 ElectionParam children, and
                    // CurrentElectionSetting, SubDelay and MainDA_LO each appear twice.
                    if (ExportNodeParam["ExportCustomElection1"] == "True")
                    {
                        // Each enabled block starts with its own copy of CurrentElectionSetting,
                        // followed by the flag itself, which is always True when written here.
                        XmlElement CurrentElectionSetting = xmlDoc.CreateElement("ElectionParam");
                        Election.AppendChild(CurrentElectionSetting);
                        CurrentElectionSetting.SetAttribute("CurrentElectionSetting", ExportNodeParam["CurrentElectionSetting"]);

                        XmlElement ExportCustomElection1 = xmlDoc.CreateElement("ElectionParam");
                        Election.AppendChild(ExportCustomElection1);
                        ExportCustomElection1.SetAttribute("ExportCustomElection1", ExportNodeParam["ExportCustomElection1"]);

                        XmlElement MainDelay = xmlDoc.CreateElement("ElectionParam");
                        Election.AppendChild(MainDelay);
                        MainDelay.SetAttribute("MainDelay", ExportNodeParam["MainDelay"]);

                        XmlElement SubDelay = xmlDoc.CreateElement("ElectionParam");
                        Election.AppendChild(SubDelay);
                        SubDelay.SetAttribute("SubDelay", ExportNodeParam["SubDelay"]);

                        // MainDA_LO and MainDA_HI come from separate keys and are written as
                        // separate elements, in that order. Block 3 writes only MainDA_LO.
                        XmlElement MainDA_LO = xmlDoc.CreateElement("ElectionParam");
                        Election.AppendChild(MainDA_LO);
                        MainDA_LO.SetAttribute("MainDA_LO", ExportNodeParam["MainDA_LO"]);

                        XmlElement MainDA_HI = xmlDoc.CreateElement("ElectionParam");
                        Election.AppendChild(MainDA_HI);
                        MainDA_HI.SetAttribute("MainDA_HI", ExportNodeParam["MainDA_HI"]);

                        XmlElement SubscriberAddrMSB = xmlDoc.CreateElement("ElectionParam");
                        Election.AppendChild(SubscriberAddrMSB);
                        SubscriberAddrMSB.SetAttribute("SubscriberAddrMSB", ExportNodeParam["SubscriberAddrMSB"]);
                    }
                    // Block 2 reads none of the delay or address keys used by blocks 1 and 3. It
                    // needs only the eight per-bit state keys below.
                    if (ExportNodeParam["ExportCustomElection2"] == "True")
                    {
                        XmlElement CurrentElectionSetting = xmlDoc.CreateElement("ElectionParam");
                        Election.AppendChild(CurrentElectionSetting);
                        CurrentElectionSetting.SetAttribute("CurrentElectionSetting", ExportNodeParam["CurrentElectionSetting"]);

                        XmlElement ExportCustomElection2 = xmlDoc.CreateElement("ElectionParam");
                        Election.AppendChild(ExportCustomElection2);
                        ExportCustomElection2.SetAttribute("ExportCustomElection2", ExportNodeParam["ExportCustomElection2"]);

                        // Unlike the other ElectionParam entries, this one element carries eight
                        // attributes instead of one.
                        XmlElement SubAddr_byte0 = xmlDoc.CreateElement("ElectionParam");
                        Election.AppendChild(SubAddr_byte0);
                        // Runs iCount from 0 to 7. For iCount 3, the attribute name and the key
                        // are both SubAddr_byte0_3_State, so the table must hold all eight keys in
                        // exactly this form.
                        for (int iCount = 0; iCount < 8; iCount++)
                        {
                            SubAddr_byte0.SetAttribute("SubAddr_byte0_" + iCount.ToString() + "_State", ExportNodeParam["SubAddr_byte0_" + iCount.ToString() + "_State"]);
                        }
                    }
                    // Block 3 writes MainDelayCustom in place of MainDelay and leaves out
                    // MainDA_HI and SubscriberAddrMSB. Its SubDelay and MainDA_LO read the same
                    // keys as block 1, so with both blocks on, the same values are written twice.
                    if (ExportNodeParam["ExportCustomElection3"] == "True")
                    {
                        XmlElement CurrentElectionSetting = xmlDoc.CreateElement("ElectionParam");
                        Election.AppendChild(CurrentElectionSetting);
                        CurrentElectionSetting.SetAttribute("CurrentElectionSetting", ExportNodeParam["CurrentElectionSetting"]);

                        XmlElement ExportCustomElection3 = xmlDoc.CreateElement("ElectionParam");
                        Election.AppendChild(ExportCustomElection3);
                        ExportCustomElection3.SetAttribute("ExportCustomElection3", ExportNodeParam["ExportCustomElection3"]);

                        XmlElement MainDelayCustom = xmlDoc.CreateElement("ElectionParam");
                        Election.AppendChild(MainDelayCustom);
                        MainDelayCustom.SetAttribute("MainDelayCustom", ExportNodeParam["MainDelayCustom"]);

                        XmlElement SubDelay = xmlDoc.CreateElement("ElectionParam");
                        Election.AppendChild(SubDelay);
                        SubDelay.SetAttribute("SubDelay", ExportNodeParam["SubDelay"]);

                        XmlElement MainDA_LO = xmlDoc.CreateElement("ElectionParam");
                        Election.AppendChild(MainDA_LO);
                        MainDA_LO.SetAttribute("MainDA_LO", ExportNodeParam["MainDA_LO"]);
                    }

                    // Sits outside the flag checks, so every setting other than Not Used ends
                    // Election with this entry, after whichever blocks were written.
                    XmlElement FrameInitiationDelay = xmlDoc.CreateElement("ElectionParam");
                    Election.AppendChild(FrameInitiationDelay);
                    FrameInitiationDelay.SetAttribute("FrameInitiationDelay", ExportNodeParam["FrameInitiationDelay"]);
                }
                #endregion

                // After Election, the remaining sections are appended in a fixed order:
                // DiscoPwmAndTimerConfig, DiscoTimingConfig, FaultConfig, SupplyConfig,
                // ExtendedConfig. Within each section, children follow the order of the
                // statements.
                XmlElement DiscoPwmAndTimerConfig = xmlDoc.CreateElement("DiscoPwmAndTimerConfig");
                exportNodeElement.AppendChild(DiscoPwmAndTimerConfig);

                XmlElement DiscoTimerPeriod = xmlDoc.CreateElement("Param");
                DiscoPwmAndTimerConfig.AppendChild(DiscoTimerPeriod);
                DiscoTimerPeriod.SetAttribute("DiscoTimerPeriod", ExportNodeParam["DiscoTimerPeriod"]);

                XmlElement FaultDiscoTimerPeriod = xmlDoc.CreateElement("Param");
                DiscoPwmAndTimerConfig.AppendChild(FaultDiscoTimerPeriod);
                FaultDiscoTimerPeriod.SetAttribute("FaultDiscoTimerPeriod", ExportNodeParam["FaultDiscoTimerPeriod"]);


                XmlElement BlockDiscoTimeout = xmlDoc.CreateElement("Param");
                DiscoPwmAndTimerConfig.AppendChild(BlockDiscoTimeout);
                BlockDiscoTimeout.SetAttribute("BlockDiscoTimeout", ExportNodeParam["BlockDiscoTimeout"]);

                // The four pattern values are stored under separate keys, PWMPattern0 to
                // PWMPattern3, and copied as given. Nothing here combines or validates them.
                XmlElement PWMPattern0 = xmlDoc.CreateElement("Param");
                DiscoPwmAndTimerConfig.AppendChild(PWMPattern0);
                PWMPattern0.SetAttribute("PWMPattern0", ExportNodeParam["PWMPattern0"]);

                XmlElement PWMPattern1 = xmlDoc.CreateElement("Param");
                DiscoPwmAndTimerConfig.AppendChild(PWMPattern1);
                PWMPattern1.SetAttribute("PWMPattern1", ExportNodeParam["PWMPattern1"]);

                XmlElement PWMPattern2 = xmlDoc.CreateElement("Param");
                DiscoPwmAndTimerConfig.AppendChild(PWMPattern2);
                PWMPattern2.SetAttribute("PWMPattern2", ExportNodeParam["PWMPattern2"]);

                XmlElement PWMPattern3 = xmlDoc.CreateElement("Param");
                DiscoPwmAndTimerConfig.AppendChild(PWMPattern3);
                PWMPattern3.SetAttribute("PWMPattern3", ExportNodeParam["PWMPattern3"]);

                XmlElement DiscoOCTime = xmlDoc.CreateElement("Param");
                DiscoPwmAndTimerConfig.AppendChild(DiscoOCTime);
                DiscoOCTime.SetAttribute("DiscoOCTime", ExportNodeParam["DiscoOCTime"]);

                // VBUS_REGTIME and VBUS_OVERTIME are copied as strings, with no unit conversion or
                // range check.
                XmlElement VBUS_REGTIME = xmlDoc.CreateElement("Param");
                DiscoPwmAndTimerConfig.AppendChild(VBUS_REGTIME);
                VBUS_REGTIME.SetAttribute("VBUS_REGTIME", ExportNodeParam["VBUS_REGTIME"]);

                XmlElement VBUS_OVERTIME = xmlDoc.CreateElement("Param");
                DiscoPwmAndTimerConfig.AppendChild(VBUS_OVERTIME);
                VBUS_OVERTIME.SetAttribute("VBUS_OVERTIME", ExportNodeParam["VBUS_OVERTIME"]);

                XmlElement WaitEnumPeriod = xmlDoc.CreateElement("Param");
                DiscoPwmAndTimerConfig.AppendChild(WaitEnumPeriod);
                WaitEnumPeriod.SetAttribute("WaitEnumPeriod", ExportNodeParam["WaitEnumPeriod"]);

                XmlElement P2P_RecoveryPeriod = xmlDoc.CreateElement("Param");
                DiscoPwmAndTimerConfig.AppendChild(P2P_RecoveryPeriod);
                P2P_RecoveryPeriod.SetAttribute("P2P_RecoveryPeriod", ExportNodeParam["P2P_RecoveryPeriod"]);

                XmlElement TStartBreak = xmlDoc.CreateElement("Param");
                DiscoPwmAndTimerConfig.AppendChild(TStartBreak);
                TStartBreak.SetAttribute("TStartBreak", ExportNodeParam["TStartBreak"]);

                XmlElement DiscoTimingConfig = xmlDoc.CreateElement("DiscoTimingConfig");
                exportNodeElement.AppendChild(DiscoTimingConfig);

                // DiscoTimingConfig always gets eight Param children, TDiscover through
                // DiscoTimingParam7, and none of them is conditional.
                XmlElement TDiscover = xmlDoc.CreateElement("Param");
                DiscoTimingConfig.AppendChild(TDiscover);
                TDiscover.SetAttribute("TDiscover", ExportNodeParam["TDiscover"]);

                XmlElement TDiscoverMAX = xmlDoc.CreateElement("Param");
                DiscoTimingConfig.AppendChild(TDiscoverMAX);
                TDiscoverMAX.SetAttribute("TDiscoverMAX", ExportNodeParam["TDiscoverMAX"]);

                XmlElement FaultBackOffTime = xmlDoc.CreateElement("Param");
                DiscoTimingConfig.AppendChild(FaultBackOffTime);
                FaultBackOffTime.SetAttribute("FaultBackOffTime", ExportNodeParam["FaultBackOffTime"]);

                XmlElement DiscoveryDelay = xmlDoc.CreateElement("Param");
                DiscoTimingConfig.AppendChild(DiscoveryDelay);
                DiscoveryDelay.SetAttribute("DiscoveryDelay", ExportNodeParam["DiscoveryDelay"]);

                XmlElement DiscoTimingParam4 = xmlDoc.CreateElement("Param");
                DiscoTimingConfig.AppendChild(DiscoTimingParam4);
                DiscoTimingParam4.SetAttribute("DiscoTimingParam4", ExportNodeParam["DiscoTimingParam4"]);

                XmlElement DiscoTimingParam5 = xmlDoc.CreateElement("Param");
                DiscoTimingConfig.AppendChild(DiscoTimingParam5);
                DiscoTimingParam5.SetAttribute("DiscoTimingParam5", ExportNodeParam["DiscoTimingParam5"]);

                XmlElement DiscoTimingParam6 = xmlDoc.CreateElement("Param");
                DiscoTimingConfig.AppendChild(DiscoTimingParam6);
                DiscoTimingParam6.SetAttribute("DiscoTimingParam6", ExportNodeParam["DiscoTimingParam6"]);

                XmlElement DiscoTimingParam7 = xmlDoc.CreateElement("Param");
                DiscoTimingConfig.AppendChild(DiscoTimingParam7);
                DiscoTimingParam7.SetAttribute("DiscoTimingParam7", ExportNodeParam["DiscoTimingParam7"]);

                XmlElement FaultConfig = xmlDoc.CreateElement("FaultConfig");
                exportNodeElement.AppendChild(FaultConfig);

                // The first four fault entries follow one scheme: the attribute named after the
                // fault holds its mode, and the mode picks any extra attributes. Enabled adds
                // Timer and ThresholdCount from the _Timer and _Thres keys. Latched adds LatchTime
                // from the _LatchTime key. Any other value writes the mode alone.
                XmlElement PMTimeoutSlotOff = xmlDoc.CreateElement("Param");
                FaultConfig.AppendChild(PMTimeoutSlotOff);
                PMTimeoutSlotOff.SetAttribute("PMTimeoutSlotOff", ExportNodeParam["PMTimeoutSlotOff"]);
                // Each mode-specific key is read only in its own branch. A fault in Latched mode
                // needs no _Timer or _Thres key, and a fault with any other mode needs none of the
                // three.
                if (ExportNodeParam["PMTimeoutSlotOff"] == "Enabled")
                {
                    // The attribute is named ThresholdCount, while its key ends in _Thres, so the
                    // XML name and the key name differ here.
                    PMTimeoutSlotOff.SetAttribute("Timer", ExportNodeParam["PMTimeoutSlotOff_Timer"]);
                    PMTimeoutSlotOff.SetAttribute("ThresholdCount", ExportNodeParam["PMTimeoutSlotOff_Thres"]);
                }
                else if (ExportNodeParam["PMTimeoutSlotOff"] == "Latched")
                {
                    PMTimeoutSlotOff.SetAttribute("LatchTime", ExportNodeParam["PMTimeoutSlotOff_LatchTime"]);
                }

                XmlElement I_LowSideOverCurrent = xmlDoc.CreateElement("Param");
                FaultConfig.AppendChild(I_LowSideOverCurrent);
                I_LowSideOverCurrent.SetAttribute("I_LowSideOverCurrent", ExportNodeParam["I_LowSideOverCurrent"]);
                if (ExportNodeParam["I_LowSideOverCurrent"] == "Enabled")
                {
                    I_LowSideOverCurrent.SetAttribute("Timer", ExportNodeParam["I_LowSideOverCurrent_Timer"]);
                    I_LowSideOverCurrent.SetAttribute("ThresholdCount", ExportNodeParam["I_LowSideOverCurrent_Thres"]);
                }
                else if (ExportNodeParam["I_LowSideOverCurrent"] == "Latched")
                {
                    I_LowSideOverCurrent.SetAttribute("LatchTime", ExportNodeParam["I_LowSideOverCurrent_LatchTime"]);
                }

                XmlElement I_HighSideOverCurrent = xmlDoc.CreateElement("Param");
                FaultConfig.AppendChild(I_HighSideOverCurrent);
                I_HighSideOverCurrent.SetAttribute("I_HighSideOverCurrent", ExportNodeParam["I_HighSideOverCurrent"]);
                if (ExportNodeParam["I_HighSideOverCurrent"] == "Enabled")
                {
                    I_HighSideOverCurrent.SetAttribute("Timer", ExportNodeParam["I_HighSideOverCurrent_Timer"]);
                    I_HighSideOverCurrent.SetAttribute("ThresholdCount", ExportNodeParam["I_HighSideOverCurrent_Thres"]);
                }
                else if (ExportNodeParam["I_HighSideOverCurrent"] == "Latched")
                {
                    I_HighSideOverCurrent.SetAttribute("LatchTime", ExportNodeParam["I_HighSideOverCurrent_LatchTime"]);
                }

                XmlElement Fault3 = xmlDoc.CreateElement("Param");
                FaultConfig.AppendChild(Fault3);
                Fault3.SetAttribute("Fault3", ExportNodeParam["Fault3"]);
                if (ExportNodeParam["Fault3"] == "Enabled")
                {
                    Fault3.SetAttribute("Timer", ExportNodeParam["Fault3_Timer"]);
                    Fault3.SetAttribute("ThresholdCount", ExportNodeParam["Fault3_Thres"]);
                }
                else if (ExportNodeParam["Fault3"] == "Latched")
                {
                    Fault3.SetAttribute("LatchTime", ExportNodeParam["Fault3_LatchTime"]);
                }

                // Fault4 has no mode branch. Only its own value is written, whatever that value
                // is.
                XmlElement Fault4 = xmlDoc.CreateElement("Param");
                FaultConfig.AppendChild(Fault4);
                Fault4.SetAttribute("Fault4", ExportNodeParam["Fault4"]);

                // Example: with 0x01, FaultConfig gets six Param children. With 0x00 or any other
                // value it gets five, and the Fault5 key is never read.
                if (sAutoDiscoCtrlRegVal == "0x01")
                {
                    XmlElement Fault5 = xmlDoc.CreateElement("Param");
                    FaultConfig.AppendChild(Fault5);
                    Fault5.SetAttribute("Fault5", ExportNodeParam["Fault5"]);
                }

                // SupplyConfig gets fifteen Param children, SupplyParam0 through SupplyParam14,
                // all unconditional, so all fifteen keys must be in the table.
                XmlElement SupplyConfig = xmlDoc.CreateElement("SupplyConfig");
                exportNodeElement.AppendChild(SupplyConfig);

                XmlElement SupplyParam0 = xmlDoc.CreateElement("Param");
                SupplyConfig.AppendChild(SupplyParam0);
                SupplyParam0.SetAttribute("SupplyParam0", ExportNodeParam["SupplyParam0"]);

                XmlElement SupplyParam1 = xmlDoc.CreateElement("Param");
                SupplyConfig.AppendChild(SupplyParam1);
                SupplyParam1.SetAttribute("SupplyParam1", ExportNodeParam["SupplyParam1"]);

                XmlElement SupplyParam2 = xmlDoc.CreateElement("Param");
                SupplyConfig.AppendChild(SupplyParam2);
                SupplyParam2.SetAttribute("SupplyParam2", ExportNodeParam["SupplyParam2"]);

                XmlElement SupplyParam3 = xmlDoc.CreateElement("Param");
                SupplyConfig.AppendChild(SupplyParam3);
                SupplyParam3.SetAttribute("SupplyParam3", ExportNodeParam["SupplyParam3"]);

                XmlElement SupplyParam4 = xmlDoc.CreateElement("Param");
                SupplyConfig.AppendChild(SupplyParam4);
                SupplyParam4.SetAttribute("SupplyParam4", ExportNodeParam["SupplyParam4"]);

                XmlElement SupplyParam5 = xmlDoc.CreateElement("Param");
                SupplyConfig.AppendChild(SupplyParam5);
                SupplyParam5.SetAttribute("SupplyParam5", ExportNodeParam["SupplyParam5"]);

                XmlElement SupplyParam6 = xmlDoc.CreateElement("Param");
                SupplyConfig.AppendChild(SupplyParam6);
                SupplyParam6.SetAttribute("SupplyParam6", ExportNodeParam["SupplyParam6"]);

                XmlElement SupplyParam7 = xmlDoc.CreateElement("Param");
                SupplyConfig.AppendChild(SupplyParam7);
                SupplyParam7.SetAttribute("SupplyParam7", ExportNodeParam["SupplyParam7"]);

                XmlElement SupplyParam8 = xmlDoc.CreateElement("Param");
                SupplyConfig.AppendChild(SupplyParam8);
                SupplyParam8.SetAttribute("SupplyParam8", ExportNodeParam["SupplyParam8"]);

                XmlElement SupplyParam9 = xmlDoc.CreateElement("Param");
                SupplyConfig.AppendChild(SupplyParam9);
                SupplyParam9.SetAttribute("SupplyParam9", ExportNodeParam["SupplyParam9"]);

                XmlElement SupplyParam10 = xmlDoc.CreateElement("Param");
                SupplyConfig.AppendChild(SupplyParam10);
                SupplyParam10.SetAttribute("SupplyParam10", ExportNodeParam["SupplyParam10"]);

                XmlElement SupplyParam11 = xmlDoc.CreateElement("Param");
                SupplyConfig.AppendChild(SupplyParam11);
                SupplyParam11.SetAttribute("SupplyParam11", ExportNodeParam["SupplyParam11"]);

                XmlElement SupplyParam12 = xmlDoc.CreateElement("Param");
                SupplyConfig.AppendChild(SupplyParam12);
                SupplyParam12.SetAttribute("SupplyParam12", ExportNodeParam["SupplyParam12"]);

                XmlElement SupplyParam13 = xmlDoc.CreateElement("Param");
                SupplyConfig.AppendChild(SupplyParam13);
                SupplyParam13.SetAttribute("SupplyParam13", ExportNodeParam["SupplyParam13"]);

                XmlElement SupplyParam14 = xmlDoc.CreateElement("Param");
                SupplyConfig.AppendChild(SupplyParam14);
                SupplyParam14.SetAttribute("SupplyParam14", ExportNodeParam["SupplyParam14"]);

                XmlElement ExtendedConfig = xmlDoc.CreateElement("ExtendedConfig");
                exportNodeElement.AppendChild(ExtendedConfig);

                // ExtendedConfig is written in index order from ExtParam0 to ExtParam7. Only
                // ExtParam1 depends on the control value read earlier.
                XmlElement ExtParam0 = xmlDoc.CreateElement("Param");
                ExtendedConfig.AppendChild(ExtParam0);
                ExtParam0.SetAttribute("ExtParam0", ExportNodeParam["ExtParam0"]);

                // Example: with 0x00 the section has eight children. With 0x01 it has seven, going
                // from ExtParam0 straight to ExtParam2, and the ExtParam1 key is not read.
                if (sAutoDiscoCtrlRegVal == "0x00")
                {
                    XmlElement ExtParam1 = xmlDoc.CreateElement("Param");
                    ExtendedConfig.AppendChild(ExtParam1);
                    ExtParam1.SetAttribute("ExtParam1", ExportNodeParam["ExtParam1"]);
                }

                XmlElement ExtParam2 = xmlDoc.CreateElement("Param");
                ExtendedConfig.AppendChild(ExtParam2);
                ExtParam2.SetAttribute("ExtParam2", ExportNodeParam["ExtParam2"]);

                XmlElement ExtParam3 = xmlDoc.CreateElement("Param");
                ExtendedConfig.AppendChild(ExtParam3);
                ExtParam3.SetAttribute("ExtParam3", ExportNodeParam["ExtParam3"]);

                XmlElement ExtParam4 = xmlDoc.CreateElement("Param");
                ExtendedConfig.AppendChild(ExtParam4);
                ExtParam4.SetAttribute("ExtParam4", ExportNodeParam["ExtParam4"]);

                XmlElement ExtParam5 = xmlDoc.CreateElement("Param");
                ExtendedConfig.AppendChild(ExtParam5);
                ExtParam5.SetAttribute("ExtParam5", ExportNodeParam["ExtParam5"]);

                XmlElement ExtParam6 = xmlDoc.CreateElement("Param");
                ExtendedConfig.AppendChild(ExtParam6);
                ExtParam6.SetAttribute("ExtParam6", ExportNodeParam["ExtParam6"]);

                // Last element written; once its attribute is set, the ExportNode for a Main Node
                // table is complete, and no further checks or cleanup follow.
                XmlElement ExtParam7 = xmlDoc.CreateElement("Param");
                ExtendedConfig.AppendChild(ExtParam7);
                ExtParam7.SetAttribute("ExtParam7", ExportNodeParam["ExtParam7"]);

            }
            #endregion
        }

        #endregion
    }
}
