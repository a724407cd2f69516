namespace DortaTor.A2bSdk.Utility
{
    /// <summary>
    /// XML tag names of the node configuration files.
    /// </summary>
    public static partial class XmlTags
    {
    }
}
