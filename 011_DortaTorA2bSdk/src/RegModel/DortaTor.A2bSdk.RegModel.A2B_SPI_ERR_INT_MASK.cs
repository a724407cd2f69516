/*
 * One mask byte per SPI interrupt source: FIFO underflow and overflow, bad command, tunnel, remote
 * accesses and done.
 */
namespace DortaTor.A2bSdk.RegModel
{
	public struct A2B_SPI_ERR_INT_MASK
	{
		public byte bFifoUnderflow;

		public byte bFifoOverflow;

		public byte bBadCommand;

		public byte bDataTunnel;

		public byte bSpiRemoteI2cAccess;

		public byte bSpiRemoteRegAccess;

		public byte bSpiDone;
	}
}
