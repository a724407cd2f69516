/*
 * Main node I2S rate bytes: three RR valid-bit flags plus a strobe byte and its direction.
 */
namespace DortaTor.A2bSdk.RegModel
{
	public struct A2B_MAINNODE_I2S_RATE_CONFIG
	{
		public byte bRRValidBitLSB;

		public byte bRRValidBitExtraBit;

		public byte bRRValidBitExtraCh;

		public byte bRRStrobe;

		public byte bRRStrobeDirection;
	}
}
