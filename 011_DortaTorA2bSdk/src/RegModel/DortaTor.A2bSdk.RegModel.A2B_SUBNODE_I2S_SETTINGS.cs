/*
 * Subnode serial port settings. Compared with the main node struct, it adds nSyncOffset and
 * nCodecClkRate and lacks the Tx and Rx offset fields and both tristate fields.
 */
namespace DortaTor.A2bSdk.RegModel
{
	public struct A2B_SUBNODE_I2S_SETTINGS
	{
		public byte nTDMMode;

		public byte nTDMChSize;

		public byte nSyncMode;

		public byte nSyncPolarity;

		public byte bEarlySync;

		public byte bSerialRxOnDTx1;

		public byte nSyncOffset;

		public byte nBclkTxPolarity;

		public byte nBclkRxPolarity;

		public byte bTXInterleave;

		public byte bRXInterleave;

		public A2B_SUBNODE_I2S_RATE_CONFIG sI2SRateConfig;

		public byte nCodecClkRate;

		public byte bSync;
	}
}
