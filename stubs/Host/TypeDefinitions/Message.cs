// Stand-in for the host program: one line for its output window.
namespace DortaTor.TypeDefinitions
{
    public class Message
    {
        public Message(string text, EMessageType messageType)
        {
            Text = text;
            MessageType = messageType;
        }

        public string Text { get; set; }

        public EMessageType MessageType { get; set; }
    }
}
