namespace DortaTor.A2bSdk.Utility
{
    /// <summary>
    /// Message types the SDK's MessageBox hands on with its toasts (A2bSdkMsgEventArgs.MessageType).
    /// </summary>
    public static class MessageType
    {
        public const string WARNING = Constants.MessageBoxConstants.TEXT_WARNING;
        public const string INFORMATION = Constants.MessageBoxConstants.TEXT_INFORMATION;
    }
}
