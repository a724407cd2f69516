namespace DortaTor.A2bSdk.Utility
{
    /// <summary>
    /// Bus configuration description built while the BCF XML is exported: one main/sub
    /// configuration per main node.
    /// </summary>
    public class ADI_A2B_BCD
    {
        public ADI_A2B_MAIN_SUB_CONFIG[] aNetworkconfig;
    }

    /// <summary>
    /// One main node's part of a bus configuration description.
    /// </summary>
    public class ADI_A2B_MAIN_SUB_CONFIG
    {
    }

    /// <summary>
    /// Main-node settings common to the whole bus, as the BCF export reads them from the main
    /// node's registers (SLOTFMT, DATCTL, I2SRRATE, I2C addresses).
    /// </summary>
    public class ADI_A2B_COMMON_CONFIG
    {
        public byte nDwnSlotSize;
        public byte nUpSlotSize;
        public byte bUpstreamCompression;
        public byte bDwnstreamCompression;
        public byte bEnableUpstream;
        public byte bEnableDwnstream;
        public byte nSysRateDivFactor;
        public byte bEnableReduceRate;
        public byte nMainNodeI2CAddr;
        public byte nBusI2CAddr;
    }
}
