/*
 * Five product series valued 0 to 4; ECHIDNA and GEN1 are aliases of the AD241X series, value 0.
 */
namespace DortaTor.A2bSdk.Api
{
	public enum ADI_A2B_PRODUCT_GEN
	{
		ADI_A2B_AD241X_SERIES,
		ADI_A2B_AD242X_SERIES,
		ADI_A2B_AD243X_SERIES,
		ADI_A2B_AD244X_SERIES,
		ADI_A2B_AD232X_SERIES,
		ECHIDNA = ADI_A2B_AD241X_SERIES,
		GEN1 = ADI_A2B_AD241X_SERIES,
	}
}
