/*
 * Each value is the decimal form of the hex in its name, so 68H is 104 and 6EH is 110.
 */
namespace DortaTor.A2bSdk.Api
{
	public enum ADI_A2B_I2C_ADDR
	{
		A2B_68H = 104,
		A2B_6AH = 106,
		A2B_6CH = 108,
		A2B_6EH = 110
	}
}
