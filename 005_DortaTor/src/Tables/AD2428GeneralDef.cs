// Constant table the files use and the first commit does not hold, written from its callers (values from the names).
namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode
{
    public static class AD2428GeneralDef
    {
        public const string assignTabInfo = "AssignTabInfo";
        public const string crossBarMap = "CrossbarMap";
        public const string dnSlotSize = "dnSlotSize";
        public const string EnableManualSlotUpdate = "EnableManualSlotUpdate";
        public const string isMasterMode = "isMasterMode";
        public const string nodeProp = "NodeProperty";
        public const string nodeStatus = "nodeStatus";
        public const string regAddrValPairList = "regAddrValPairList";
        public const string streamData0x06 = "streamData0x06";
        public const string streamData0x07 = "streamData0x07";
        public const string streamData0x08 = "streamData0x08";
        public const string trxVariant = "trxVariant";
        public const string upSlotSize = "upSlotSize";
    }
}
