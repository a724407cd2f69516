namespace DortaTor.Plugins.Platforms
{
    /// <summary>
    /// The platforms' hidden-string table. The strings are not in the sources: each id gives an
    /// opaque token made from the id (the same id always gives the same token).
    /// </summary>
    internal static class StringTable
    {
        internal static string Get(int id)
        {
            return "S" + id;
        }
    }
}
