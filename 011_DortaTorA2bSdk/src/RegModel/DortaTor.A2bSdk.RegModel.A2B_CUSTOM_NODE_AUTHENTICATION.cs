/*
 * Options for custom node ID authentication. nNodeId and aGpio are arrays and stay null in a
 * default struct until assigned, and nNodeIdLength is a separate field.
 */
namespace DortaTor.A2bSdk.RegModel
{
	public struct A2B_CUSTOM_NODE_AUTHENTICATION
	{
		public byte bCustomNodeIdAuth;

		public byte bReadFrmMemory;

		public byte nDeviceAddr;

		public byte[] nNodeId;

		public int nNodeIdLength;

		public int nReadMemAddrWidth;

		public uint nReadMemAddr;

		public byte bReadGpioPins;

		public byte[] aGpio;

		public int nMaxTimeOut;

		public int nRetryCnt;

		public byte bReadFrmCommFw;
	}
}
