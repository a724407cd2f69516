namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2428WCZInternals
{
    /// <summary>
    /// Interaction logic for Maximized.xaml
    /// </summary>
    public partial class Maximized 
    {
        public Maximized()
        {
            // Loads the empty grid declared in the XAML; this panel carries no logic of its own.
            InitializeComponent();
        }
    }
}
