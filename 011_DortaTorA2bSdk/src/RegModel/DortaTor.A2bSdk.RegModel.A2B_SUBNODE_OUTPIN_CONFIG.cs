/*
 * Output value byte for each subnode GPIO pin, declared from GPIO0 to GPIO7 in order.
 */
namespace DortaTor.A2bSdk.RegModel
{
	public struct A2B_SUBNODE_OUTPIN_CONFIG
	{
		public byte bGPIO0Val;

		public byte bGPIO1Val;

		public byte bGPIO2Val;

		public byte bGPIO3Val;

		public byte bGPIO4Val;

		public byte bGPIO5Val;

		public byte bGPIO6Val;

		public byte bGPIO7Val;
	}
}
