using DortaTor.TypeDefinitions;

namespace DortaTor.Plugins.A2BDefinitions
{
    /// <summary>
	/// An object for naming the toast message with the appropriate message type based upon the <see cref="EMessageType"/>. Create a object of this type and pass it the <see cref="DortaTor.Plugins.Framework.IHost.ToastMessage(ToastMessage)"/> method.
	/// <example>
	/// E.g.,
	/// <code>
	/// <![CDATA[
	/// ToastMessage message = new ToastMessage("Write Success",EMessageType.Info);
	/// m_Host.ToastMessage(message);
	/// ]]>
	/// </code>
	/// </example>
	/// </summary>
	public class ToastMessage
    {
        /// <summary>
        /// A string to be displayed as the content of a toast message notification
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// The type of toast message. The message types include, <see cref="EMessageType.Error"/>, <see cref="EMessageType.Info"/> and <see cref="EMessageType.Success"/>
        /// </summary>
        public EMessageType MessageType { get; set; }


		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="message">A <see cref="string"/> value</param>
		/// <param name="messageType">A <see cref="EMessageType"/> value
		/// </param>
        public ToastMessage(string message, EMessageType messageType)
        {
            // The text is stored exactly as given, with no check for null or empty, and both
            // properties keep public setters, so a caller can still change them after construction
            // and before passing the object to the host.
            Message = message;
            // No check is made that the value is one of the named EMessageType members, so a cast
            // integer is stored as well.
            MessageType = messageType;
        }
    }
}
