/*
 * Part numbers are valued by position from 0, not by the digits in their names. Inserting a member
 * renumbers every later one. UNKNOWNPARTTYPE is last, at 23.
 */
namespace DortaTor.A2bSdk.Api
{
	public enum ADI_A2B_PART_NUM_TYPE
	{
		ADI_A2B_AD2410,
		ADI_A2B_AD2401,
		ADI_A2B_AD2402,
		ADI_A2B_AD2403,
		ADI_A2B_AD2425,
		ADI_A2B_AD2421,
		ADI_A2B_AD2422,
		ADI_A2B_AD2428,
		ADI_A2B_AD2426,
		ADI_A2B_AD2427,
		ADI_A2B_AD2429,
		ADI_A2B_AD2420,
		ADI_A2B_AD2423,
		ADI_A2B_AD2435,
		ADI_A2B_AD2433,
		ADI_A2B_AD2431,
		ADI_A2B_AD2432,
		ADI_A2B_AD2430,
		ADI_A2B_AD2438,
		ADI_A2B_AD2437,
		ADI_A2B_AD2327,
		ADI_A2B_AD2328,
		ADI_A2B_AD2434,
		UNKNOWNPARTTYPE
	}
}
