/*
 * BERT automatic trigger basis: TIME is 0 and BITS is 1.
 */
namespace DortaTor.A2bSdk.Api
{
	public enum ADI_A2B_BERT_AUTOTRIGGER_TYPE
	{
		TIME,
		BITS
	}
}
