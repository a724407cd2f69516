namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2428WBZInternals
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for Minimized.xaml
    /// </summary>
    public partial class Minimized : UserControl
    {
        #region protected properties

        /// <summary>
        /// Gets or sets the ViewModel associated with this View
        /// </summary>
        public MinimizedViewModel ViewModel { get; set; }

        #endregion

        #region public constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        public Minimized()
        {
            // InitializeComponent runs first so the named elements exist before the view model
            // becomes the data context.
            this.InitializeComponent();
            this.ViewModel = new MinimizedViewModel();
            // Bindings resolve against this instance, so a replaced ViewModel also needs
            // DataContext reset.
            this.DataContext = this.ViewModel;
        }


        #endregion
    }
}
