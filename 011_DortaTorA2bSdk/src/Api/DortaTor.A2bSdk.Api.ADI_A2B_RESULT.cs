/*
 * Operation outcome: SUCCESS 0, FAILURE 1, UNDEFINED 2, so default(ADI_A2B_RESULT) is SUCCESS.
 */
namespace DortaTor.A2bSdk.Api
{
	public enum ADI_A2B_RESULT
	{
		ADI_A2B_SUCCESS,
		ADI_A2B_FAILURE,
		ADI_A2B_UNDEFINED
	}
}
