/*
 * Tunnel position, used by A2B_SPI_SETTINGS.eTunnelPos: first, middle or last.
 */
namespace DortaTor.A2bSdk.RegModel
{
	public enum A2B_DT_POS
	{
		DT_POS_FIRST,
		DT_POS_MIDDLE,
		DT_POS_LAST
	}
}
