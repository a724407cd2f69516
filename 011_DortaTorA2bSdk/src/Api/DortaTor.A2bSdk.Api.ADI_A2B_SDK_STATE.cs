/*
 * SDK phases valued 0 to 3: pre-discovery, in discovery, post-discovery, then rediscovery.
 */
namespace DortaTor.A2bSdk.Api
{
	public enum ADI_A2B_SDK_STATE
	{
		PRE_DISCOVERY,
		IN_DISCOVERY,
		POST_DISCOVERY,
		REDISCOVERY
	}
}
