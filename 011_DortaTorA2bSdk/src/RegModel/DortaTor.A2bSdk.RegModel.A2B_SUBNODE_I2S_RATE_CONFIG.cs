/*
 * Subnode rate bytes: sampling rate, bReduce, bShareBusSlot, nRBCLKRate and nRROffset, plus the
 * main node's valid-bit and strobe bytes.
 */
namespace DortaTor.A2bSdk.RegModel
{
	public struct A2B_SUBNODE_I2S_RATE_CONFIG
	{
		public byte nSamplingRate;

		public byte bReduce;

		public byte bShareBusSlot;

		public byte nRBCLKRate;

		public byte nRROffset;

		public byte bRRValidBitLSB;

		public byte bRRValidBitExtraBit;

		public byte bRRValidBitExtraCh;

		public byte bRRStrobe;

		public byte bRRStrobeDirection;
	}
}
