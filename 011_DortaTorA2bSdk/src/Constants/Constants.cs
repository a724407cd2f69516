namespace DortaTor.A2bSdk
{
    /// <summary>
    /// The SDK's constant table, read as Constants.X; its nested classes (NameConstants,
    /// MessageConstants, MessageBoxConstants, TransceiverConstants) are in the other files of
    /// this folder.
    /// </summary>
    public static partial class Constants
    {
        /// <summary>
        /// The hidden-string decoder as the chain code names it (Constants.TOe19bUr8XLUW6WlCL);
        /// it hands on to the one decoder stand-in, so both names give the same token for an id.
        /// </summary>
        internal static class TOe19bUr8XLUW6WlCL
        {
            internal static string WdsulIFn5P(int id)
            {
                return oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(id);
            }
        }
    }
}
