namespace DortaTor.A2bSdk.Utility
{
    /// <summary>
    /// Constants of the node configuration data (NCD) files.
    /// </summary>
    public static partial class NCD
    {
    }
}
