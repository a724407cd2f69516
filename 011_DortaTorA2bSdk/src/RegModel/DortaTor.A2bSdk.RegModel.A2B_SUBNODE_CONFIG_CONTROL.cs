/*
 * Subnode control bytes: I2C frequency, response cycle, superframe rate, broadcast, local and pass
 * slot counts, contribute offsets, additional offsets, and consume slot arrays for each direction.
 */
namespace DortaTor.A2bSdk.RegModel
{
	public struct A2B_SUBNODE_CONFIG_CONTROL
	{
		public byte nI2CFrequency;

		public byte nRespCycle;

		public byte nSuperFrameRate;

		public byte nBroadCastSlots;

		public byte nLocalDwnSlotsConsume;

		public byte nLocalUpSlotsContribute;

		public byte nPassUpSlots;

		public byte nPassDwnSlots;

		public byte bUseDwnslotConsumeMasks;

		public byte nSlotsforDwnstrmContribute;

		public byte nLocalUpSlotsConsume;

		public byte nOffsetDwnstrmContribute;

		public byte nOffsetUpstrmContribute;

		public byte nAdditionalDownOffset;

		public byte nAdditionalUpOffset;

		/// <summary>
		/// The consume slot arrays are null in a default struct, and copying the struct shares them
		/// with the copy rather than duplicating them.
		/// </summary>
		public byte[] anDwnstreamConsumeSlots;

		public byte nDatctrl;

		public byte[] anUpstreamConsumeSlots;

		public byte bDisableI2c;

		public byte bEnI2cFstModePlus;
	}
}
