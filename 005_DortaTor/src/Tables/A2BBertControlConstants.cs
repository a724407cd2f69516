// Constant table the files use and the first commit does not hold, written from its callers (values from the names).
namespace DortaTor.Plugins.SigmaStudioControls.Channels.A2B
{
    public static class A2BBertControlConstants
    {
        public const string BertCalcEnableShowErrorDiff = "BertCalcEnableShowErrorDiff";
        // The channel publishes its link (discovery done) under the host's name DiscoveryStatus.
        public const string BertCalcLinkStatus = "DiscoveryStatus";
        public const string EnableBitErrorRate = "EnableBitErrorRate";
        public const string EnableResetStatusRegisters = "EnableResetStatusRegisters";
        public const string GenerateBertBusError = "GenerateBertBusError";
        public const string MapNodeNames = "MapNodeNames";
        public const string NeedFreshStart = "NeedFreshStart";
    }
}
