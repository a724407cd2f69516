/*
 * I2C is 0, so it is also this enum's default value; SPI is 1.
 */
namespace DortaTor.A2bSdk.Api
{
	public enum ADI_A2B_PERI_DEVICE_INTERFACE
	{
		I2C,
		SPI
	}
}
