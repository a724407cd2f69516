// Constant table the files use and the first commit does not hold, written from its callers (values from the names).
namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD243xConfigInternals.RegView
{
    public static class ConstClass
    {
        public const string AD2436_CFG_B10 = "AD2436_CFG_B10";
        public const string AD2436_CFG_B11 = "AD2436_CFG_B11";
        public const string AD2438_CFG_B10 = "AD2438_CFG_B10";
        public const string AD2438_CFG_B11 = "AD2438_CFG_B11";
        public const string GLOBALCFG = "GLOBALCFG";
        public const string PERIPHERAL = "PERIPHERAL";
        public const string READONLY = "READONLY";
        public enum REG_STATUS : uint
        {
            // The MSTR bit of the configuration status (bit 7).
            AD243x_CFG_STS_MSTR_SLAVE = 0x80,
        }
        public const string SEC_PERIPHERAL = "SEC_PERIPHERAL";
    }
}
