// Constant table the files use and the first commit does not hold, written from its callers (values from the names).
namespace A2bControls.Transceiver.BaseViewModels.GeneralView
{
    public static class GlobalStringConstants
    {
        public const string TxRetryParityCategory = "TxRetryParityCategory";
        public const string TxRetryParityNoSubCategory = "TxRetryParityNoSubCategory";
        public const string TxRetryParitySubCategory = "TxRetryParitySubCategory";
        public const string XcvrNoResetSubCategory = "XcvrNoResetSubCategory";
        public const string XcvrResetCategory = "XcvrResetCategory";
        public const string XcvrResetSubCategory = "XcvrResetSubCategory";
    }
}
