namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2428WBZInternals
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for Maximized.xaml
    /// </summary>
    public partial class Maximized : UserControl
    {
        #region public constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        public Maximized()
        {
            // This panel has no view model of its own; its data context comes from wherever the
            // control is hosted.
            this.InitializeComponent();
        }


        #endregion
    }
}
