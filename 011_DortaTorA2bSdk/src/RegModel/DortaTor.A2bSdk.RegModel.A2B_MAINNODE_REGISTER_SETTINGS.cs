/*
 * Holds one raw byte per field, each field named like a main node register, such as nSWCTL or
 * nPLLCTL. A default struct holds zero in all seventeen fields.
 */
namespace DortaTor.A2bSdk.RegModel
{
	public struct A2B_MAINNODE_REGISTER_SETTINGS
	{
		public byte nSWCTL;

		public byte nPDMCTL;

		public byte nTESTMODE;

		public byte nBECCTL;

		public byte nERRMGMT;

		public byte nI2STEST;

		public byte nGENERR;

		public byte nRAISE;

		public byte nBMMCFG;

		public byte nPDMCTL2;

		public byte nPLLCTL;

		public byte nTXACTL;

		public byte nTXBCTL;

		public byte nCONTROL;

		public byte nSWCTL2;

		public byte nSWCTL3;

		public byte nSWCTL5;
	}
}
