/*
 * Handler signature that carries only a request type string and has no sender argument.
 */
namespace DortaTor.A2bSdk.Api.Events
{
	public delegate void GUIRequestRaisedEventHandler(string requestType);
}
