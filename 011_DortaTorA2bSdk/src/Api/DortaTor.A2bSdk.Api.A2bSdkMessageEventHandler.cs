/*
 * Callback signature for SDK message events, taking the sender and A2bSdkMsgEventArgs.
 */
namespace DortaTor.A2bSdk.Api
{
	public delegate void A2bSdkMessageEventHandler(object sender, A2bSdkMsgEventArgs e);
}
