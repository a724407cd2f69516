/*
 * Classifies a transaction as A2B, remote peripheral, non-A2B, or Unknown, which is value 3.
 */
namespace DortaTor.A2bSdk.Api
{
	public enum A2bTransactionType
	{
		A2bTrx,
		A2bRemotePeri,
		NonA2b,
		Unknown
	}
}
