namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// Use of an AD242x sub-node GPIO pin as SubNode_242x_Imex records it in the NCD pin-mux
    /// settings. The codes are those FormatSubNodeNCD reads: 0 input, 1 output, 2 disabled, 3 the
    /// pin's first alternate function and 4 its second (GPIO5 to GPIO7).
    /// </summary>
    public enum ENUM_GPIO_USAGE
    {
        INPUT_NODE = 0,
        OUTPUT_NODE = 1,
        DISABLE = 2,
        MCLK = 3,
        PDMCLK = 3,
        WORD_CLOCK = 3,
        DATA1XMIT = 3,
        DATA2XMIT = 3,
        DATA3XMIT = 3,
        DATA4XMIT = 3,
        PDMCLK1 = 4,
        PDMCLK2 = 4,
        WORD_CLOCK_I2S2 = 4
    }
}
