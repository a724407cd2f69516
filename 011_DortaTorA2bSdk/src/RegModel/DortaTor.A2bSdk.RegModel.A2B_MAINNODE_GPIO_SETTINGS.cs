/*
 * Groups the main node pin mux, input interrupt and output value structs with drive strength, IRQ
 * inversion and IRQ tristate bytes.
 */
namespace DortaTor.A2bSdk.RegModel
{
	public struct A2B_MAINNODE_GPIO_SETTINGS
	{
		public A2B_MAINNODE_PIN_MUX_SETTINGS sPinMuxSettings;

		public A2B_MAINNODE_INPUTPIN_INTERRUPT_CONFIG sPinIntConfig;

		public A2B_MAINNODE_OUTPIN_CONFIG sOutPinVal;

		public byte bHighDriveStrength;

		public byte bI2CDriveStrength;

		public byte bIRQInv;

		public byte bIRQTriState;
	}
}
