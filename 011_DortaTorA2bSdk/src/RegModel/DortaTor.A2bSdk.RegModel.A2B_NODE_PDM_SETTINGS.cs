/*
 * PDM options: PDM0 and PDM1 slot counts, HPF use and cutoff, rate, clock inversion and alternate
 * clock, edge order, destination, and an HPF corner enum.
 */
namespace DortaTor.A2bSdk.RegModel
{
	public struct A2B_NODE_PDM_SETTINGS
	{
		public byte nNumSlotsPDM0;

		public byte nNumSlotsPDM1;

		public byte bHPFUse;

		public byte nPDMrate;

		public byte nHPFCutOff;

		public byte bPDMInvClk;

		public byte bPDMAltClk;

		public byte bPDM0FallingEdgeFrst;

		public byte bPDM1FallingEdgeFrst;

		public byte ePDMDestination;

		public A2B_PDMCTL_HPF_CORNERFREQ ePDMHpfCorner;
	}
}
