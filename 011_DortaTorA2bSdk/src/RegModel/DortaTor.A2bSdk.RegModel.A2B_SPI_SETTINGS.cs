/*
 * SPI port and tunnel configuration: mode, CPOL and CPHA, clock divider, select enables and GPIO
 * choice. It also holds the FD fields, target select, tunnel enable with role and position, and
 * tunnel slot counts and offsets.
 */
namespace DortaTor.A2bSdk.RegModel
{
	public struct A2B_SPI_SETTINGS
	{
		public byte nSPIMode;

		public byte nCPOL;

		public byte nCPHA;

		public byte nClkDivFactor;

		public byte nMstrSS2En;

		public byte nMstrSS1En;

		public byte nMstrSS0En;

		public byte nGpioSelect;

		public byte nGpioEn;

		public byte nFDSlaveSel;

		public byte nFDSize;

		public byte nFDTargetNode;

		public byte nTargetSSel;

		public byte bDTEnable;

		public A2B_DT_OWNERSHIP eTunnelOwnership;

		public A2B_DT_POS eTunnelPos;

		public byte bFDClkStretchEn;

		/// <summary>
		/// This is a nested value struct, so each copy of A2B_SPI_SETTINGS carries its own
		/// interrupt mask bytes.
		/// </summary>
		public A2B_SPI_ERR_INT_MASK oSpiIntSettings;

		public byte nDTDwnstrmSlots;

		public byte nDTDwnstrmOffset;

		public byte nDTUpstrmSlots;

		public byte nDTUpstrmOffset;
	}
}
