namespace DortaTor.A2bSdk.ImportExport
{
    public partial class MainNode_243x_Imex
    {
        // Attribute names (and table keys) of the AD241x-style main-node file read by ReadMainNodeNCDFrom_AD241xXml.
        private const string MainNodeParam01 = "MainNodeParam01";
        private const string MainNodeParam02 = "MainNodeParam02";
        private const string MainNodeParam03 = "MainNodeParam03";
        private const string MainNodeParam04 = "MainNodeParam04";
        private const string MainNodeParam05 = "MainNodeParam05";
        private const string MainNodeParam06 = "MainNodeParam06";
        private const string MainNodeParam07 = "MainNodeParam07";
        private const string MainNodeParam08 = "MainNodeParam08";
        private const string MainNodeParam09 = "MainNodeParam09";
        private const string MainNodeParam10 = "MainNodeParam10";
        private const string MainNodeParam11 = "MainNodeParam11";
        private const string MainNodeParam12 = "MainNodeParam12";
        private const string MainNodeParam13 = "MainNodeParam13";
        private const string MainNodeParam14 = "MainNodeParam14";
        private const string MainNodeParam15 = "MainNodeParam15";
        private const string MainNodeParam16 = "MainNodeParam16";
        private const string MainNodeParam17 = "MainNodeParam17";
        private const string MainNodeParam18 = "MainNodeParam18";
        private const string MainNodeParam19 = "MainNodeParam19";
        private const string MainNodeParam20 = "MainNodeParam20";
        private const string MainNodeParam21 = "MainNodeParam21";
        private const string MainNodeParam22 = "MainNodeParam22";
        private const string MainNodeParam23 = "MainNodeParam23";
        private const string MainNodeParam24 = "MainNodeParam24";
        private const string MainNodeParam25 = "MainNodeParam25";
        private const string MainNodeParam26 = "MainNodeParam26";
        private const string MainNodeParam27 = "MainNodeParam27";
        private const string MainNodeParam28 = "MainNodeParam28";
        private const string MainNodeParam29 = "MainNodeParam29";
        private const string MainNodeParam30 = "MainNodeParam30";
        private const string MainNodeParam31 = "MainNodeParam31";
        private const string MainNodeParam32 = "MainNodeParam32";
        private const string MainNodeParam33 = "MainNodeParam33";
        private const string MainNodeParam34 = "MainNodeParam34";
        private const string MainNodeParam35 = "MainNodeParam35";
        private const string MainNodeParam36 = "MainNodeParam36";
        private const string MainNodeParam37 = "MainNodeParam37";
        private const string MainNodeParam38 = "MainNodeParam38";
        private const string MainNodeParam39 = "MainNodeParam39";
        private const string MainNodeParam40 = "MainNodeParam40";
        private const string MainNodeParam41 = "MainNodeParam41";
        private const string MainNodeParam42 = "MainNodeParam42";
        private const string MainNodeParam43 = "MainNodeParam43";
        private const string MainNodeParam44 = "MainNodeParam44";
        private const string MainNodeParam45 = "MainNodeParam45";
        private const string MainNodeParam46 = "MainNodeParam46";
        private const string MainNodeParam47 = "MainNodeParam47";
        private const string MainNodeParam48 = "MainNodeParam48";
        private const string MainNodeParam49 = "MainNodeParam49";
        private const string MainNodeParam50 = "MainNodeParam50";
        // Sync settings 1 to 4: the mode attribute, and the keys its slot-start, frame-clock and divider values are stored under.
        private const string SyncModeParam1 = "SyncModeParam1";
        private const string SyncModeParam2 = "SyncModeParam2";
        private const string SyncModeParam3 = "SyncModeParam3";
        private const string SyncModeParam4 = "SyncModeParam4";
        private const string SyncSlotStartParam1 = "SyncSlotStartParam1";
        private const string SyncSlotStartParam2 = "SyncSlotStartParam2";
        private const string SyncSlotStartParam3 = "SyncSlotStartParam3";
        private const string SyncSlotStartParam4 = "SyncSlotStartParam4";
        private const string SyncLrclkParam1 = "SyncLrclkParam1";
        private const string SyncLrclkParam2 = "SyncLrclkParam2";
        private const string SyncLrclkParam3 = "SyncLrclkParam3";
        private const string SyncLrclkParam4 = "SyncLrclkParam4";
        private const string SyncDividerParam1 = "SyncDividerParam1";
        private const string SyncDividerParam2 = "SyncDividerParam2";
        private const string SyncDividerParam3 = "SyncDividerParam3";
        private const string SyncDividerParam4 = "SyncDividerParam4";
    }
}
