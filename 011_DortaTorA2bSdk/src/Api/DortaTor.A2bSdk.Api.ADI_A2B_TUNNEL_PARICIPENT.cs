namespace DortaTor.A2bSdk.Api
{
	public enum ADI_A2B_TUNNEL_PARICIPENT
	{
		ACTIVE,
		PASSIVE,
		NON_PARTICIPATION
	}
}
