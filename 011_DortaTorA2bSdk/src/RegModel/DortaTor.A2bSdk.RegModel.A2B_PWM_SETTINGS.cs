/*
 * PWM config, frequency and two blink bytes, plus 16-bit values for three PWM channels and OE.
 */
namespace DortaTor.A2bSdk.RegModel
{
	public struct A2B_PWM_SETTINGS
	{
		public byte nPwmCfg;

		public byte nPwmFreq;

		public byte nPwmBlink1;

		public byte nPwmBlink2;

		public ushort nPwm1Val;

		public ushort nPwm2Val;

		public ushort nPwm3Val;

		public ushort nPwmOEVal;
	}
}
