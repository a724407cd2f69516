namespace DortaTor.A2bSdk.RegModel
{
    /// <summary>
    /// Register names the crossbar looks up with ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr.
    /// </summary>
    public static class ADI_A2B_REG_NAME
    {
        public const string A2B_DWN_SLOTS = "A2B_DNSLOTS";
        public const string A2B_LOCAL_DWN_SLOTS = "A2B_BCDNSLOTS";
        public const string A2B_DWN_CHANNEL_MASK = "A2B_LDNSLOTS";
        public const string A2B_UP_CHANNEL_MASK = "A2B_LUPSLOTS";
        public const string A2B_TX_OFFSET = "A2B_I2STXOFFSET";
        public const string A2B_RX_OFFSET = "A2B_I2SRXOFFSET";
        public const string A2B_GENERAL_PURPOSE_IO = "A2B_GPIODAT";
    }
}
