// Constant table the files use and the first commit does not hold, written from its callers (values from the names).
namespace A2bControls.Transceiver.BaseViewModels.GeneralView
{
    /// <summary>AD243x SPI and data-tunnel register addresses.</summary>
    public enum SpiCtrlAddr
    {
        CTRL = 0xB0,
        DIV = 0xB2,
        FDSIZE = 0xB3,
        FDSRC = 0xB4,
        TNCFG = 0x7C,
        TNSIZE = 0x7D,
    }
}
