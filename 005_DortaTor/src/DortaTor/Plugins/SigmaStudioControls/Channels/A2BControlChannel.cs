/*
 * Declares a delegate type for event handlers that receive one string message.
 */
using System.Windows.Controls;

namespace DortaTor.Plugins.SigmaStudioControls.Channels
{
    public delegate void OutputMessageEventHandler(string message);
}
