namespace DortaTor.SSPlus.A2BConstants
{
    /// <summary>
    /// Match Constants
    /// </summary>
    public class MatchConstants
    {
        /// <summary>
        /// Regex pattern to match main node uid
        /// </summary>
        public const string REGEX_PATTERN_MAIN_NODE_UID = "AD24..Main";

        /// <summary>
        /// Regex pattern to match sub node uid
        /// </summary>
        public const string REGEX_PATTERN_SUB_NODE_UID = "AD24..SubNode";

        /// <summary>
        /// Regex pattern to match A2BAnalyzerMonitor uid
        /// </summary>
        public const string REGEX_PATTERN_A2B_ANALYZER_MONITOR_UID = @"..Port\((.+?)\)";

        /// <summary>
        /// Regex pattern to match generic peripheral
        /// </summary>
        public const string REGEX_PATTERN_GENERIC_PERI = "GenericDevices";

        /// <summary>
        /// Regex pattern to match uid in pin name
        /// </summary>
        public const string REGEX_PATTERN_UID_IN_PIN_NAME = @"\((.+?)\)";

        /// <summary>
        /// Regex pattern to match main node uid
        /// </summary>
        public const string REGEX_PATTERN_MAIN_NODE_UID_232X = "AD23..Main";

        /// <summary>
        /// Regex pattern to match SubNode node uid
        /// </summary>
        public const string REGEX_PATTERN_SUB_NODE_UID_232X = "AD23..SubNode";
    }
}
