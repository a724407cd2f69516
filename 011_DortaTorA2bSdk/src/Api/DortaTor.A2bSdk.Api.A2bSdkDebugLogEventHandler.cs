/*
 * Callback signature for debug log events, taking the sender and A2bSdkDebugLogEventArgs.
 */
namespace DortaTor.A2bSdk.Api
{
	public delegate void A2bSdkDebugLogEventHandler(object sender, A2bSdkDebugLogEventArgs e);
}
