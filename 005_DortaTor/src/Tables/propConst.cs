// Constant table the files use and the first commit does not hold, written from its callers (values from the names).
namespace A2bControls.Transceiver.BaseViewModels.GeneralView
{
    public static class propConst
    {
        // The value sent with a general-view check box change: checked or not.
        public const bool checkOn = true;
        public const bool checkOff = false;

        // The name under which the general view reports a changed pin assignment.
        public const string strGenViewChanged = "strGenViewChanged";
    }
}
