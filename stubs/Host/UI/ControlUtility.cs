// Stand-in for the host program: its file and yes/no pop-ups. There is no desktop here, so the answers
// are set beforehand by whoever drives the host (the start program or a test): a queue of file names
// (an empty queue answers as if the user cancelled) and one yes/no answer.
using System.Collections.Generic;

namespace A2BControlUtility
{
    public class FileDialogHelper
    {
        public static Queue<string> Answers { get; } = new Queue<string>();

        public string FireFileOpenDialog(string title, string filter, string defaultExtension, string initialDirectory)
        {
            return Next();
        }

        public string FireFileSaveDialog(string title, string filter, string defaultExtension, string initialDirectory, string fileName)
        {
            return Next();
        }

        private static string Next()
        {
            lock (Answers)
            {
                return Answers.Count > 0 ? Answers.Dequeue() : string.Empty;
            }
        }
    }

    public class GenericPopupHelper
    {
        public static bool Answer { get; set; } = true;

        public bool FireYesNoPopup(string title, string message)
        {
            return Answer;
        }
    }
}
