namespace DortaTor.Plugins.Peripherals.A2BPeriDevice
{
    /// <summary>
    /// Names of the inter plug-in messages the channel and the main node send to the peripherals.
    /// A sender must use the same text, since the peripheral compares the message name with these.
    /// </summary>
    public static class PeriChannelConstants
    {
        public const string PsdkCallbackGet = "PsdkCallbackGet";
        public const string PmainProcStatus = "PmainProcStatus";
        public const string PeripheralDiscDone = "PeripheralDiscDone";
        public const string GuiExecutePhase = "GuiExecutePhase";
        public const string SendProgProgress = "SendProgProgress";
        public const string SendProgConfMsg = "SendProgConfMsg";
        public const string PsdkDeInit = "PsdkDeInit";
        public const string PereqGet = "PereqGet";
        public const string PsdkCallbackSet = "PsdkCallbackSet";
        public const string PReqFromNsr = "PReqFromNsr";
        public const string PCurrDivertSupport = "PCurrDivertSupport";
        public const string PNsrDiscResult = "PNsrDiscResult";
        public const string PNsrUiClient = "UIClientObj";
        public const string PersdkInit = "PersdkInit";
    }
}
