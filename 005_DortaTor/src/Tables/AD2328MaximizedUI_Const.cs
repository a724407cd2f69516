// Constant table the files use and the first commit does not hold, written from its callers (values from the names).
namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode
{
    public static class AD2328MaximizedUI_Const
    {
        public const string AD2328UIDeviceSelected = "AD2328UIDeviceSelected";
    }
}
