namespace DortaTor.A2bSdk.Utility
{
    /// <summary>
    /// Set/clear values of a channel setting in a node configuration file.
    /// </summary>
    public static partial class NCD
    {
        public const string STRING_SET = "Set";
        public const string STRING_CLEAR = "Clear";
    }
}
