/*
 * Per-pin GPIOD settings; abBusPortMask is null in a default struct.
 */
namespace DortaTor.A2bSdk.RegModel
{
	public struct A2B_GPIOD_PIN_CONFIG
	{
		public byte bGPIODistance;

		public byte bGPIOSignalInv;

		public byte[] abBusPortMask;
	}
}
