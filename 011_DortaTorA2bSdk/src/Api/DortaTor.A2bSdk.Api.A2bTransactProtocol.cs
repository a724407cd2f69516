/*
 * Selects the transaction protocol: A2B_I2C is 0 and A2B_SPI is 1.
 */
namespace DortaTor.A2bSdk.Api
{
	public enum A2bTransactProtocol
	{
		A2B_I2C,
		A2B_SPI
	}
}
