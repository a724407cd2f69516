namespace DortaTor.A2bSdk.Api
{
	public enum ADI_A2B_CABLE_TYPE
	{
		UTP,
		XLR,
		RJ45,
		MIXED,
		UNKNOWN,
		STP,
	}
}
