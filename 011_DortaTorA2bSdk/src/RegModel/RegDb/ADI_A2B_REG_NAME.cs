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
        // Read as the upstream slots a node receives (the main node's Tx slot count, a sub node's
        // first contributed upstream slot), the counterpart of A2B_DWN_SLOTS.
        public const string A2B_UP_CHANNEL_MASK = "A2B_UPSLOTS";
        public const string A2B_TX_OFFSET = "A2B_I2STXOFFSET";
        // Read as the number of upstream slots a sub node contributes on its Rx pins, the
        // counterpart of A2B_DWN_CHANNEL_MASK.
        public const string A2B_RX_OFFSET = "A2B_LUPSLOTS";
        public const string A2B_GENERAL_PURPOSE_IO = "A2B_GPIODAT";
    }
}
