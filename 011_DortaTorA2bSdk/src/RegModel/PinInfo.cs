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
        public string         Name;
        public string         Functionality;

        /// <summary>
        /// Constructor
        /// </summary>
        public PinInfo()
        {
            Name = "";
            Functionality = "";
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public PinInfo(string val1, string val2)
        {
            Name = val1;
            Functionality = val2;
        }

    }
}
