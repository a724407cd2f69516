namespace DortaTor.A2bSdk.Api
{
	public enum ADI_A2B_NODE_TYPE
	{
		ADI_A2B_MAINNODE,
		ADI_A2B_SUBNODE,
		ADI_A2B_INVALID
	}
}
