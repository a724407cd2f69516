/*
 * Carries a peripheral's link-completion flag, node ID and position.
 */
namespace DortaTor.Plugins.Peripherals.A2BPeriDevice
{
    public class PeriLinkStatus
    {
        public bool LinkDone { get; set; }
        public int NodeID { get; set; }
        public int PeriPos { get; set; }
    }
}
