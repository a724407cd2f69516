/*
 * Turns message-box style calls into A2bSdkMsgEventArgs sent through the caller's A2bSdkEvents
 * client, so no dialog appears. The type label comes from the icon, a fixed error value or the
 * caller's string, and the toast helpers route through the dialog-shaped overload.
 */
using DortaTor.A2bSdk.Api;
using System.Windows.Forms;

namespace DortaTor.A2bSdk.Utility
{
    public static class MessageBox
    {
        public static DialogResult Show(string errMsg, string ErrType, MessageBoxButtons type,
            MessageBoxIcon Icon, A2bSdkEvents sdkevntclient)
        {
            // No dialog runs, so the reply is fixed at Yes whatever buttons are asked for.
            DialogResult ret = DialogResult.Yes;
            var msg = new A2bSdkMsgEventArgs
            {
                MessageType = Icon == MessageBoxIcon.Error || Icon == MessageBoxIcon.None ? StringValues.Error : Icon.ToString(),
                MessageInfo = errMsg
            };
            sdkevntclient.SendMessage(msg);

            return ret;
        }
        public static void Show(string errMsg, A2bSdkEvents sdkevntclient)
        {
            var msg = new A2bSdkMsgEventArgs
            {
                MessageType = StringValues.Error,
                MessageInfo = errMsg
            };
            sdkevntclient.SendMessage(msg);
        }

        public static void Show(string message, string messageType, A2bSdkEvents sdkevntclient)
        {
            var msg = new A2bSdkMsgEventArgs
            {
                MessageType = messageType,
                MessageInfo = message
            };
            sdkevntclient.SendMessage(msg);
        }

        public static void FireWarningToast(string message, A2bSdkEvents sdkevntclient)
        {
            // The label sent comes from the icon name, not from MessageType.WARNING.
            Show(message, MessageType.WARNING, MessageBoxButtons.OK, MessageBoxIcon.Warning, sdkevntclient);
        }
        public static void FireInformationToast(string message, A2bSdkEvents sdkevntclient)
        {
            Show(message, MessageType.INFORMATION, MessageBoxButtons.OK, MessageBoxIcon.Information, sdkevntclient);
        }
    }
}
