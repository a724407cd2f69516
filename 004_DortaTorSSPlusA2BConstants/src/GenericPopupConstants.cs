namespace DortaTor.SSPlus.A2BConstants
{
    /// <summary>
    /// Holds the title and Yes/No prompt for popups shown before operations that need linking.
    /// </summary>
    public class GenericPopupConstants
    {
        /// <summary>
        /// Generic popup title constant WARNING
        /// </summary>
        public const string POPUP_TITLE_WARNING = "Warning";

        /// <summary>
        /// Message constant for operation requires linking
        /// </summary>
        public const string POPUP_YESNO_MESSAGE_OPERATION_REQUIRES_LINK = "This operation requires linking. \n Do you want to link now?";
    }
}
