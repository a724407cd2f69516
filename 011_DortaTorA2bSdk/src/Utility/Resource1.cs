namespace DortaTor.A2bSdk.Utility
{
    /// <summary>
    /// Texts of the bus configuration (BCF) XML export: messages, the main-node count line and the
    /// peripheral device-type names.
    /// </summary>
    public static class Resource1
    {
        public const string NoMainNodeFound = "No main node found in the network.";
        public const string NetworkError = "Network Error";
        public const string CreateFile = "Unable to create the file.";

        public const string OneMainNode = "One main node";
        public const string TwoMainNodes = "Two main nodes";
        public const string ThreeMainNodes = "Three main nodes";
        public const string FourMainNodes = "Four main nodes";

        public const string Host = "Host";
        public const string AuCo = "Audio Codec";
        public const string Codec = "Codec";
        public const string Slot = "Slot";
        public const string PrmAuxiliary = "PRM Auxiliary";
        public const string PrimaryStandBy = "Primary StandBy";
    }
}
