namespace DortaTor.A2bSdk.RegModel
{
    /// <summary>
    /// User defined configuration
    /// </summary>
    public class PinInfo
    {
        /// <summary>
        /// Pairs a pin name with the function assigned to it. Both strings default to empty rather
        /// than null.
        /// </summary>
        public string         PinName;
        public string         Functionality;

        /// <summary>
        /// Constructor
        /// </summary>
        public PinInfo()
        {
            PinName = "";
            Functionality = "";
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public PinInfo(string val1, string val2)
        {
            PinName = val1;
            Functionality = val2;
        }

    }
}
