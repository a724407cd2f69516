namespace DortaTor.A2bSdk
{
    public static partial class Constants
    {
        // Empty text, and the IO mapping table column that holds a pin's number.
        public const string strBlank = "";
        public const string strPin = "ROW_INDEX";

        // Boolean texts of the node export table.
        public const string CONDITION_TRUE = "true";
        public const string CONDITION_FALSE = "false";

        // SPI and data tunnel keys of the node export table (PopulateSpiSettingsToNCD).
        public const string SPI_MODE = "SPI_MODE";
        public const string CPOL = "CPOL";
        public const string CPHA = "CPHA";
        public const string SPI_CLKDIV = "SPI_CLKDIV";
        public const string SPI_MSTRSS0_EN = "SPI_MSTRSS0_EN";
        public const string SPI_MSTRSS1_EN = "SPI_MSTRSS1_EN";
        public const string SPI_MSTRSS2_EN = "SPI_MSTRSS2_EN";
        public const string SPI_GPIO_MASK = "SPI_GPIO_MASK";
        public const string SPI_GPIO_EN = "SPI_GPIO_EN";
        public const string SPI_FDSLAVE_SS = "SPI_FDSLAVE_SS";
        public const string SPI_FDSLAVE_SIZE = "SPI_FDSLAVE_SIZE";
        public const string SPI_FDSLAVE_TARG_NODE = "SPI_FDSLAVE_TARG_NODE";
        public const string SPI_FDSLAVE_TARG_SS = "SPI_FDSLAVE_TARG_SS";
        public const string SPI_FDSLAVE_TARG_FDCLKSTR_ENABLE = "SPI_FDSLAVE_TARG_FDCLKSTR_ENABLE";
        public const string SPI_UNDERFLOW_INTR_EN = "SPI_UNDERFLOW_INTR_EN";
        public const string SPI_OVERFLOW_INTR_EN = "SPI_OVERFLOW_INTR_EN";
        public const string SPI_BADCMD_INTR_EN = "SPI_BADCMD_INTR_EN";
        public const string SPI_DATATUNNEL_INTR_EN = "SPI_DATATUNNEL_INTR_EN";
        public const string SPI_REMOTE_I2C_INTR_EN = "SPI_REMOTE_I2C_INTR_EN";
        public const string SPI_REMOTE_REG_ACCESS_INTR_EN = "SPI_REMOTE_REG_ACCESS_INTR_EN";
        public const string SPI_DONE_INTR_EN = "SPI_DONE_INTR_EN";
        public const string SPI_DATATUNNEL_EN = "SPI_DATATUNNEL_EN";
        public const string DATATUNNEL_OWNERSHIP = "DATATUNNEL_OWNERSHIP";
        public const string DATATUNNEL_POSITION = "DATATUNNEL_POSITION";
        public const string DATATUNNEL_DS_SLOTS = "DATATUNNEL_DS_SLOTS";
        public const string DATATUNNEL_US_SLOTS = "DATATUNNEL_US_SLOTS";
        public const string DATATUNNEL_DS_OFFSET = "DATATUNNEL_DS_OFFSET";
        public const string DATATUNNEL_US_OFFSET = "DATATUNNEL_US_OFFSET";
        /// <summary>
        /// Key prefixes; the crossbar register index is appended.
        /// </summary>
        public const string SPI_DATATUNNEL_TXXBAR_SLOTS = "SPI_DATATUNNEL_TXXBAR_SLOTS";
        public const string SPI_DATATUNNEL_RXXBAR_SLOTS = "SPI_DATATUNNEL_RXXBAR_SLOTS";

        // Values of those keys.
        public const string AppXML_SPIMode_Slave = "Slave";
        public const string AppXML_SPIMode_Master = "Master";
        public const string AppXML_SPIMode_Disable = "Disable";
        public const string AppXML_CPOL_Rise = "Rising Edge";
        public const string AppXML_CPOL_Fall = "Falling Edge";
        public const string AppXML_CPHA_Lead = "Leading Edge";
        public const string AppXML_CPHA_Lag = "Lagging Edge";
        public const string AppXML_Ignore = "Ignore";
        public const string AppXML_DT_OWNER_OWNER = "Owner";
        public const string AppXML_DT_OWNER_RESPONDER = "Responder";
        public const string AppXML_DT_POS_FIRST = "First";
        public const string AppXML_DT_POS_MIDDLE = "Middle";
        public const string AppXML_DT_POS_LAST = "Last";
        /// <summary>
        /// Prefix of the numeric values, which are written in decimal.
        /// </summary>
        public const string AppXML_ClkDivFactor = "";
    }
}
