/*
 * Subnode GPIOD configuration, with one A2B_GPIOD_PIN_CONFIG per pin from 0 to 7, laid out like
 * the main node version.
 */
namespace DortaTor.A2bSdk.RegModel
{
	public struct A2B_SUBNODE_GPIOD_SETTINGS
	{
		public A2B_GPIOD_PIN_CONFIG sGPIOD0Config;

		public A2B_GPIOD_PIN_CONFIG sGPIOD1Config;

		public A2B_GPIOD_PIN_CONFIG sGPIOD2Config;

		public A2B_GPIOD_PIN_CONFIG sGPIOD3Config;

		public A2B_GPIOD_PIN_CONFIG sGPIOD4Config;

		public A2B_GPIOD_PIN_CONFIG sGPIOD5Config;

		public A2B_GPIOD_PIN_CONFIG sGPIOD6Config;

		public A2B_GPIOD_PIN_CONFIG sGPIOD7Config;
	}
}
