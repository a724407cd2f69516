/*
 * Holds two static strings shared by every instance and part of this partial class.
 */
namespace DortaTor.A2bSdk.ImportExport
{
    public partial class MainNode_243x_Imex
    {
        public static string DocName = "";
        public static string exceptions = "";
    }
}
