namespace DortaTor.A2bSdk.StackMgmt
{
    /// <summary>
    /// Command names the stack manager gives the command-list exporter (next to "a2b_I2CWrite" and
    /// "a2b_I2CRead").
    /// </summary>
    internal static class StackConstants
    {
        internal const string A2B_ALGO_INIT_REG_WRITE = "a2b_AlgoInitRegWrite";
    }

    /// <summary>
    /// Interface names the stack manager hands the exporter.
    /// </summary>
    internal static class StringRes
    {
        internal const string I2C = "I2C";
    }
}
