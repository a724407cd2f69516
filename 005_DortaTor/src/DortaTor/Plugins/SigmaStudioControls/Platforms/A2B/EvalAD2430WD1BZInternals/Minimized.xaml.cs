namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2430WD1BZInternals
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
            // InitializeComponent runs first so the named elements exist before the view model is
            // created and set as the data context.
            this.InitializeComponent();
            this.ViewModel = new MinimizedViewModel();
            // Bindings in the XAML resolve against this view model, so replacing ViewModel later
            // without also resetting DataContext leaves the view bound to the old instance.
            this.DataContext = this.ViewModel;
        }


        #endregion
    }
}
