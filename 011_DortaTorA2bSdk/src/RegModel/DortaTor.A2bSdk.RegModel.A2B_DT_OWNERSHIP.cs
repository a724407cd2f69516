/*
 * Tunnel ownership role, used by A2B_SPI_SETTINGS.eTunnelOwnership: DT_OWNER is 0 and DT_RESPONDER
 * is 1.
 */
namespace DortaTor.A2bSdk.RegModel
{
	public enum A2B_DT_OWNERSHIP
	{
		DT_OWNER,
		DT_RESPONDER
	}
}
