/*
 * Publishes two events: MessageEvent for messages and DebugLogEvent for debug logs.
 */
namespace DortaTor.A2bSdk.Api
{
	public interface IA2bSdkEvents
	{
		event A2bSdkMessageEventHandler MessageEvent;

		event A2bSdkDebugLogEventHandler DebugLogEvent;
	}
}
