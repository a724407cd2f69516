using System.Windows.Media;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD2328MainInternals
{
    /// <summary>
    /// The link colours setStatus picks, the same the AD2428 main and AD2328 sub widgets use for the same states.
    /// </summary>
    public partial class MinimizedViewModel
    {
        static readonly string DefaultColor = Colors.DarkGray.ToString();
        static readonly string GoodLink = Colors.LightGreen.ToString();
        static readonly string ErrorLink = Colors.LightPink.ToString();
    }
}
