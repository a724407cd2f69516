/*
 * Peripheral transfer modes, where ATOMIC is 0 and is the default in the access interfaces.
 */
namespace DortaTor.A2bSdk.Api
{
	public enum ADI_A2B_PERI_PRM_MODE
	{
		ATOMIC,
		BULK,
		FULL_DUPLEX_CMD,
		FULL_DUPLEX_REG,
		SPI_TO_I2C,
		NON_A2B_LOCAL
	}
}
