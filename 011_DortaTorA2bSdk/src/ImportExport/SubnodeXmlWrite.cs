/*
 * Supplies string constants only, with no logic. Some values are whole keys, others are prefixes
 * that end in an underscore, and others are suffixes that begin with one. A full key is therefore
 * a prefix, an index and a suffix joined in that order. A few constants are not key parts at all
 * but the values that settings are compared with.
 */
namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// Keys of the AD242x sub-node export sheet that SubNode_242x_Imex.WriteSubNodesToGraphNodes
    /// reads, and the values it compares with. Keys of indexed entries join a prefix, the index and
    /// a suffix, the same way as the literal pass-through keys: "SLAVE_STREAM_" + 0 + "_ID" gives
    /// "SLAVE_STREAM_0_ID" like "PASSTHROUGH_0_ID".
    /// </summary>
    internal static class SubnodeXmlWrite
    {
        public const string AD242X_BMM_INT = "AD242X_BMM_INT";
        public const string AD242X_CLKCTL1_ENABLE = "AD242X_CLKCTL1_ENABLE";
        public const string AD242X_CLKCTL2_ENABLE = "AD242X_CLKCTL2_ENABLE";
        public const string AD242X_DDE_INT = "AD242X_DDE_INT";
        public const string AD242X_GPIO0_INT = "AD242X_GPIO0_INT";
        public const string AD242X_GPIO10_INT = "AD242X_GPIO10_INT";
        public const string AD242X_GPIO1_INT = "AD242X_GPIO1_INT";
        public const string AD242X_GPIO1_PDM = "AD242X_GPIO1_PDM";
        public const string AD242X_GPIO2_INT = "AD242X_GPIO2_INT";
        public const string AD242X_GPIO3_INT = "AD242X_GPIO3_INT";
        public const string AD242X_GPIO3_PDM = "AD242X_GPIO3_PDM";
        public const string AD242X_GPIO4_INT = "AD242X_GPIO4_INT";
        public const string AD242X_GPIO4_PDM = "AD242X_GPIO4_PDM";
        public const string AD242X_GPIO5_INT = "AD242X_GPIO5_INT";
        public const string AD242X_GPIO5_PDM = "AD242X_GPIO5_PDM";
        public const string AD242X_GPIO6_INT = "AD242X_GPIO6_INT";
        public const string AD242X_GPIO6_PDM = "AD242X_GPIO6_PDM";
        public const string AD242X_GPIO7_PDM = "AD242X_GPIO7_PDM";
        /// <summary>
        /// Unlike the neighbouring whole keys, this value ends in an underscore, so it is a prefix
        /// that needs more text appended before it names a setting.
        /// </summary>
        public const string AD242X_GPIOD_ENABLE = "AD242X_GPIOD_ENABLE_";
        public const string AD242X_I2C_GEN = "AD242X_I2C_GEN";
        public const string AD242X_I2C_INT = "AD242X_I2C_INT";
        /// <summary>
        /// The value is only the suffix "_INVERT"; the AD242X_ part of the name does not appear in
        /// the string.
        /// </summary>
        public const string AD242X_INVERT = "_INVERT";
        public const string AD242X_NCD_INT = "AD242X_NCD_INT";
        public const string AD242X_PDM_GP10 = "AD242X_PDM_GP10";
        public const string AD242X_PDM_GP4 = "AD242X_PDM_GP4";
        public const string AD242X_PDM_GP5 = "AD242X_PDM_GP5";
        public const string AD242X_SPI_INT = "AD242X_SPI_INT";
        public const string AD242X_SUS_INT = "AD242X_SUS_INT";
        public const string AD242X_SYSCLK1 = "AD242X_SYSCLK1";
        public const string AD242X_SYSCLK1_FREQ = "AD242X_SYSCLK1_FREQ";
        public const string AD242X_SYSCLK2 = "AD242X_SYSCLK2";
        public const string AD242X_SYSCLK2_FREQ = "AD242X_SYSCLK2_FREQ";
        public const string AD242X_USB_INT = "AD242X_USB_INT";
        public const string DIRECTION = "_DIRECTION";
        /// <summary>
        /// The value is "GPIOD" with no trailing underscore, so an index appended to it directly
        /// follows the D; GPIO_BIT is the separate "_BIT" suffix.
        /// </summary>
        public const string GPIO0_BIT = "GPIOD";
        public const string GPIO_BIT = "_BIT";
        /// <summary>
        /// The value is the whole key "INT_NOOF_SINK_STREAM", used as it stands with no prefix or
        /// index; I2C_SLAVE below is its "SOURCE" counterpart.
        /// </summary>
        public const string I2C_MASTER = "INT_NOOF_SINK_STREAM";
        public const string I2C_SLAVE = "INT_NOOF_SOURCE_STREAM";
        /// <summary>
        /// MASTER_SINK_STREAM, MASTER_STREAM, SLAVE_SINK_STREAM and SLAVE_STREAM end in an
        /// underscore, so the index goes right after them.
        /// </summary>
        public const string MASTER_SINK_STREAM = "MASTER_SINK_STREAM_";
        public const string MASTER_STREAM = "MASTER_STREAM_";
        /// <summary>
        /// The value has no trailing underscore: "SLAVE" + 0 + SLAVE_INTF gives "SLAVE0_CTRLINTF".
        /// </summary>
        public const string SLAVE0_ctrlintf = "SLAVE";
        /// <summary>
        /// DIS and EN are values compared with a setting, not parts of a key.
        /// </summary>
        public const string SLAVE_DISABLE = "DIS";
        /// <summary>
        /// UPSTREAM and DOWNSTREAM are likewise compared values, not key fragments.
        /// </summary>
        public const string SLAVE_DOWNSTREAM = "DOWNSTREAM";
        public const string SLAVE_ENABLE = "EN";
        /// <summary>
        /// This and the later constants starting with an underscore are suffixes placed after the
        /// index, e.g. SLAVE_STREAM + 1 + SLAVE_NOOF_CH gives "SLAVE_STREAM_1_NOOF_CH".
        /// </summary>
        public const string SLAVE_File = "_FILE";
        public const string SLAVE_I2C = "_I2CADDR";
        public const string SLAVE_ID = "_ID";
        public const string SLAVE_INTF = "_CTRLINTF";
        public const string SLAVE_NAME = "_STRMNAME";
        public const string SLAVE_NOOF_CH = "_NOOF_CH";
        public const string SLAVE_NOOF_SLOT = "_NOOF_SLOT";
        public const string SLAVE_PROG = "_PROG";
        public const string SLAVE_SINK_STREAM = "SLAVE_SINK_STREAM_";
        public const string SLAVE_SMPLR = "_SMPLR";
        public const string SLAVE_STREAM = "SLAVE_STREAM_";
        public const string SLAVE_UPSTREAM = "UPSTREAM";
        public const string SLAVE_WDTH = "_WDTH";
        /// <summary>
        /// Also a suffix, so it is joined after a prefix and an index in the same way.
        /// </summary>
        public const string STARTSLOT = "_STARTSLOT";
    }
}
