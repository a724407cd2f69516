/*
 * Subnode counterpart of A2B_MAINNODE_GPIO_SETTINGS, with the same drive and IRQ bytes but subnode
 * pin structs.
 */
namespace DortaTor.A2bSdk.RegModel
{
	public struct A2B_SUBNODE_GPIO_SETTINGS
	{
		public A2B_SUBNODE_PIN_MUX_SETTINGS sPinMuxSettings;

		public A2B_SUBNODE_INPUTPIN_INTERRUPT_CONFIG sPinIntConfig;

		public A2B_SUBNODE_OUTPIN_CONFIG sOutPinVal;

		public byte bHighDriveStrength;

		public byte bI2CDriveStrength;

		public byte bIRQInv;

		public byte bIRQTriState;
	}
}
