/*
 * Fixed English texts for the 241x main-node import: a message-box caption and three error
 * messages for a failed read, an unsupported file version and a part-number mismatch.
 */
namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// Message texts of the 241x main-node import.
    /// </summary>
    public static partial class Strings
    {
        /// <summary>
        /// Caption text; the three constants below are message bodies.
        /// </summary>
        public const string A2bErrorMsgBoxCaption = "A2B Error";
        public const string ErrorInRead = "Error in reading the file";
        public const string ImExError_InvalidVersion = "The file version is not supported.";
        public const string PartNumMismatch = "The part number in the file does not match the node.";
    }
}
