/*
 * Discovery failure reasons are valued 0 to 13 by position. NE_NoFailure is 11, so a default value
 * of 0 means LineFault.
 */
namespace DortaTor.A2bSdk.Api
{
	public enum NodeDiscoveryFailureType
	{
		LineFault,
		DiscTimeout,
		DiagnosisFailure,
		BasicAuthFail,
		CustomAuthFail,
		MainNodeRunningInterruptNotFound,
		TwoStepDiscFailed,
		TwoStepDiscCritfault,
		TwoStepDisc24VMissing,
		I2CError,
		SiliconAuthFailure
		, NE_NoFailure, NE_RefreshStatusFail, NE_BusContention,
	}
}
