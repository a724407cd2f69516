/*
 * Holds stream setup flags; a new instance turns automatic slot calculation on and leaves both
 * tunnel options and the two internal sync flags, hidden outside this assembly, off.
 */
namespace DortaTor.A2bSdk.Api
{
    public class ADI_A2B_STREAM_SETTINGS
    {
        public bool bAutoSlotCalc;
        internal bool phyMasterSync = false;
        internal bool phySlaveSync = false;
        public bool bApplyTunnelWorkAround;
        public bool bUseMaxTunnelOffset;
        public ADI_A2B_STREAM_SETTINGS()
        {
            bAutoSlotCalc = true;
            phyMasterSync = false;
            phySlaveSync = false;
            bUseMaxTunnelOffset = false;
            bApplyTunnelWorkAround = false;
            phySlaveSync = false;
        }
    }
}
