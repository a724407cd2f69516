namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// Command names of a peripheral programming (ROM) file as ROMGenerate reads them
    /// (CommandInfo.Command), under the names the command list export uses.
    /// </summary>
    internal static class ADI_A2B_COMMANDS
    {
        // Data-only write (the SPI script keeps its raw 4-byte value).
        public const string EXTINTRMSK = "SPI_WRITE";
        // Register write through the peripheral path.
        public const string PHYRQSTEP = "PP_WRITE";
        // Register read through the peripheral path.
        public const string GENPROG = "PP_READ";
        // Register read over SPI.
        public const string I2CTIMING = "SPI_READ";
        // Peripheral I2C address change.
        public const string I2CADDR = "I2C_ADDR_SET";
        // I2C write loop: attributes only, no data.
        public const string CUSTOM = "I2C_WRITE";
    }
}
