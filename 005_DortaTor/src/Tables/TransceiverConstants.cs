// Constant table the files use and the first commit does not hold, written from its callers (values from the names).
namespace A2B.A2bControls.Transceiver.BaseViewModels.RegisterView
{
    public static class TransceiverConstants
    {
        public const string MASTERREG_REGADDR = "MASTERREG_REGADDR";
    }
}
