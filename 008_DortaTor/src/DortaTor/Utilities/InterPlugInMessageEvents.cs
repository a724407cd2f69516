namespace DortaTor.Utilities
{
    /// <summary>
    /// Keys of the inter plug-in messages the network exchanges with the chains (message names and
    /// MessageInfo keys).
    /// </summary>
    public static class InterPlugInMessageEvents
    {
        public const string EEPROMChainName = "EEPROMChainName";
        public const string EEPROMChainIdSend = "EEPROMChainIdSend";
        public const string ContextAwareFlagStatusSend = "ContextAwareFlagStatusSend";
        public const string EEPROMSPIFlashID = "EEPROMSPIFlashID";
        public const string EEPROMSPIPagesize = "EEPROMSPIPagesize";
    }

    /// <summary>
    /// A chain asks the network to drop it (MessageInfo: EEPROMChainName, A2bRemovedSdkClient).
    /// </summary>
    public static class A2bSubordinateCoreNumberRequest
    {
        public const string MessageName = "A2bSubordinateCoreNumberRequest";
    }

    /// <summary>
    /// A chain hands the network its SDK client (MessageInfo: EEPROMChainName, A2bToSubordinateNumber).
    /// </summary>
    public static class A2bSubordinateCoreNumberResponse
    {
        public const string MessageName = "A2bSubordinateCoreNumberResponse";
    }

    /// <summary>
    /// SPI flash device id, relayed by the network.
    /// </summary>
    public static class EEPROMSPIFlashID
    {
        public const string MessageName = InterPlugInMessageEvents.EEPROMSPIFlashID;
    }

    /// <summary>
    /// SPI flash page size, relayed by the network.
    /// </summary>
    public static class EEPROMSPIPagesize
    {
        public const string MessageName = InterPlugInMessageEvents.EEPROMSPIPagesize;
    }
}
