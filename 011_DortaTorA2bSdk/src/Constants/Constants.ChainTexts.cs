namespace DortaTor.A2bSdk
{
    /// <summary>
    /// Texts and keys the chain's tunnel, EEPROM and auto-slot code (A2BChain/A2bChain.TunnelsAndExport.cs) reads
    /// as Constants.kXxx.
    /// </summary>
    public static partial class Constants
    {
        internal const string kMsgBoxTitle_Info = "Information";
        internal const string kMsgBoxTitle_IO = "I/O";

        // Data tunnels
        internal const string kstrErrDTMenu_Discard = "A data tunnel needs at least two member nodes. The selection was discarded.";
        internal const string kstrErrDTMenu_RepeatCreate = "A data tunnel with this ID already exists.";
        internal const string kstrErrDTMenu_InvalidMember = "A selected node cannot take part in this data tunnel: it is no data-tunnel capable device or it belongs to another tunnel.";
        // Keys of the used-slot map A2bGetTunnelInfo fills: the node plug-ins read "D" (downstream,
        // Tx) and "U" (upstream, Rx).
        internal const string kstrKeyTxMapHex = "D";
        internal const string kstrKeyRxMapHex = "U";
        internal const string kstrWriteTx = "Tx";
        internal const string kstrWriteRx = "Rx";
        internal const string kstrSlotSeparator = ",";
        internal const string kstrA2BDTCFG_ParityMode_Disable = "Parity disabled";
        internal const string kstrA2BDTCFG_ParityMode_Size20Bit = "Parity 20-bit";
        internal const string kstrA2BDTCFG_ParityMode_Size64Bit = "Parity 64-bit";

        // EEPROM
        internal const string kstrSuccessProgrameE2promOnly = "The EEPROM was programmed.";
        internal const string kstrSuccessProgrameE2prom = "The EEPROM was programmed and the NCF XML file was exported.";
        internal const string kstrSuccessProgrameE2promNCFDat = "The EEPROM was programmed and the NCF DAT file was exported.";
        internal const string kstrErrExportNCF = "Exporting the NCF XML file failed.";
        internal const string kstrErrExportNCFDat = "Exporting the NCF DAT file failed.";
        internal const string kstrErrProgramE2prom = "Programming the EEPROM failed.";

        // Automatic slot size
        internal const string kstrAutoSlotSize_bUpDwnTDM4 = "The main node uses TDM4 in both directions, so its slot sizes are not changed automatically.";
        internal const string kstrAutoSlotSize_bDwnTDM4 = "The main node uses TDM4 downstream, so its downstream slot size is not changed automatically.";
        internal const string kstrAutoSlotSize_bUpTDM4 = "The main node uses TDM4 upstream, so its upstream slot size is not changed automatically.";

        // Crossbar: transmit pins are named as the keys of the node's Tx crossbar map, TDM0, TDM1, ...
        internal const string kstrCB_Tx = "TDM";
    }
}
