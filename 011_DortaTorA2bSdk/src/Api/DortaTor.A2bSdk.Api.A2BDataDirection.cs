namespace DortaTor.A2bSdk.Api
{
	public enum A2BDataDirection
	{
		Downsteam,
		UpStream
	}
}
