/*
 * There are only two values, Downsteam 0 and UpStream 1, and every other member is an alias of one
 * of them. Switch cases on two aliases of the same value do not compile.
 */
namespace DortaTor.A2bSdk.Api
{
	public enum A2BDataDirection
	{
		Downsteam,
		UpStream,
		ADI_A2B_STREAM_DIRECTION_DOWNSTREAM = Downsteam,
		ADI_A2B_STREAM_DIRECTION_UPSTREAM = UpStream,
		DOWNSTREAM = Downsteam,
		UPSTREAM = UpStream,
		DN = Downsteam,
		DataDirection_TO_DOWNSTREAM = Downsteam, DataDirection_TO_UPSTREAM = UpStream,
		ADI_A2B_DIRECTION_DOWNSTREAM = Downsteam, ADI_A2B_DIRECTION_UPSTREAM = UpStream,
	}
}
