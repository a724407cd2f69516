/*
 * Fault kinds numbered from 12, running from OpenCircuit 12 to BNToVbat 16.
 */
namespace DortaTor.A2bSdk.Api
{
	public enum ADI_A2B_FAULT_TYPE
	{
		OpenCircuit = 12,
		BPToGND,
		BNToGND,
		BPToVbat,
		BNToVbat
	}
}
