/*
 * Byte fields for main node configuration control, from bI2CEarlyAck to bDisableI2c, all zero in a
 * default struct.
 */
namespace DortaTor.A2bSdk.RegModel
{
	public struct A2B_MAINNODE_CONFIG_CONTROL
	{
		public byte bI2CEarlyAck;

		public byte nRespCycle;

		public byte nSlotFmt;

		public byte nPLLTimeBase;

		public byte nBCLKRate;

		public byte nPassUpSlots;

		public byte nPassDwnSlots;

		public byte nDatctrl;

		public byte bDisableI2c;
	}
}
