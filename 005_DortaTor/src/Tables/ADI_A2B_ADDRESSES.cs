// Register addresses the general view reads per pin, written from its caller (UpdateGPIOTab): a pin whose bit is set
// in the data-select register is driven from GPIO data, one whose bit is set in the function-select register carries
// bus (slot) data. On the A2B transceivers these are GPIOOEN (0x4D, output from GPIODAT) and GPIODEN (0x80, GPIO over
// distance), the addresses the SDK register tables give those two registers.
namespace A2bControls.Transceiver.BaseViewModels.GeneralView
{
    public static class ADI_A2B_ADDRESSES
    {
        public static class SYS
        {
            public const int REG_FUNC_SELECT_SIO = 0x80;
            public const int REG_DATA_SELECT_SIO = 0x4D;
        }
    }
}
