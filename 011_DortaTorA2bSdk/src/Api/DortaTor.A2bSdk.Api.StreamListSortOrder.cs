/*
 * Stream list sorting: ascending stream ID, which is 0 and also Default, or optimal bandwidth,
 * which is 1.
 */
namespace DortaTor.A2bSdk.Api
{
	public enum StreamListSortOrder
	{
		AscendingStreamID,
		OptimalBandwidth,
		Default = AscendingStreamID,
	}
}
