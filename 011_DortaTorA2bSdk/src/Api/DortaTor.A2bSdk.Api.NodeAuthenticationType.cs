/*
 * Node authentication method: Memory is 0, Gpio is 1 and Mailbox is 2.
 */
namespace DortaTor.A2bSdk.Api
{
	public enum NodeAuthenticationType
	{
		Memory,
		Gpio,
		Mailbox
	}
}
