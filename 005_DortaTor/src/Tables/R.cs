// Constant table the files use and the first commit does not hold, written from its callers (values from the names).
namespace A2bControls.Transceiver.BaseViewModels.GeneralView
{
    /// <summary>
    /// Nested classes group the keys, and every constant in them carries its own name as its text,
    /// case included.
    /// </summary>
    public static class R
    {
        // Looks a key up: the text of each key is the key itself.
        public static string S(string key)
        {
            return key;
        }

        /// <summary>
        /// Keys of the general view. Their case is irregular (chksubnodeenabled and
        /// spigpioen_chkbox against SPICpha_chkbox), and since S returns the key as is, that case
        /// shows in any text built from it.
        /// </summary>
        public static class Gen
        {
            public const string ChkRespcount = "ChkRespcount";
            public const string chksubnodeenabled = "chksubnodeenabled";
            public const string CollectionPinAssignment = "CollectionPinAssignment";
            public const string commAFDSS = "commAFDSS";
            public const string commBFDSS = "commBFDSS";
            public const string commFIFOFDSS = "commFIFOFDSS";
            public const string CountRx = "CountRx";
            public const string CountTx = "CountTx";
            public const string EnblFD = "EnblFD";
            public const string ENFDCheckbox = "ENFDCheckbox";
            public const string HighSSD = "HighSSD";
            public const string LowSSD = "LowSSD";
            public const string ResponseCTValue = "ResponseCTValue";
            /// <summary>
            /// Eight entries, SIO0ad242x through SIO7ad242x, one per index 0 to 7, differing only
            /// in the digit.
            /// </summary>
            public const string SIO0ad242x = "SIO0ad242x";
            public const string SIO1ad242x = "SIO1ad242x";
            public const string SIO2ad242x = "SIO2ad242x";
            public const string SIO3ad242x = "SIO3ad242x";
            public const string SIO4ad242x = "SIO4ad242x";
            public const string SIO5ad242x = "SIO5ad242x";
            public const string SIO6ad242x = "SIO6ad242x";
            public const string SIO7ad242x = "SIO7ad242x";
            public const string SPIClocks030 = "SPIClocks030";
            public const string SPICpha_chkbox = "SPICpha_chkbox";
            public const string SPICpol_chkbox = "SPICpol_chkbox";
            public const string SPIFDsize = "SPIFDsize";
            public const string SPIFreqUnit = "SPIFreqUnit";
            public const string SPIFreqVal = "SPIFreqVal";
            public const string spigpioen_chkbox = "spigpioen_chkbox";
            /// <summary>
            /// SPIMode0 to SPIMode2 run 0 to 2, and TnlPos0 to TnlPos2 below follow the same
            /// numbering.
            /// </summary>
            public const string SPIMode0 = "SPIMode0";
            public const string SPIMode1 = "SPIMode1";
            public const string SPIMode2 = "SPIMode2";
            public const string SPIMode_Textbox = "SPIMode_Textbox";
            public const string SPITnlOOff = "SPITnlOOff";
            public const string SPITnlOOn = "SPITnlOOn";
            public const string SPITnlSize = "SPITnlSize";
            public const string TnlPos0 = "TnlPos0";
            public const string TnlPos1 = "TnlPos1";
            public const string TnlPos2 = "TnlPos2";
            /// <summary>
            /// VisibilityIO7, VisibilityPDM0 and VisibilityPDM1 hold key names, not Visibility
            /// values such as "Visible".
            /// </summary>
            public const string VisibilityIO7 = "VisibilityIO7";
            public const string VisibilityPDM0 = "VisibilityPDM0";
            public const string VisibilityPDM1 = "VisibilityPDM1";
        }
        public static class Html
        {
            public const string AutoCal = "AutoCal";
            public const string RespCnt = "RespCnt";
            public const string SubNode = "SubNode";
        }
        /// <summary>
        /// Main, sub1 and sub2 differ in case as well as wording, so a case-sensitive comparison of
        /// "main" with Main does not match.
        /// </summary>
        public static class Nodes
        {
            public const string Main = "Main";
            public const string sub1 = "sub1";
            public const string sub2 = "sub2";
        }
        /// <summary>
        /// enable and disable here have the same text as Constants.enable and Constants.disable, so
        /// values from either table compare equal.
        /// </summary>
        public static class Radio
        {
            public const string disable = "disable";
            public const string enable = "enable";
            public const string high = "high";
            public const string low = "low";
            public const string Prefix = "Prefix";
        }
    }
}
