/*
 * Code-behind that creates a MinimizedViewModel and binds it as its own data context.
 */
namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD2428SubNodeInternals
{
  #region Using Directives

  using System.Windows.Controls;

  #endregion

  /// <summary>
  /// Interaction logic for Minimized.xaml
  /// </summary>
  public partial class Minimized : UserControl
  {
    /// <summary>
    /// Setting this after construction leaves DataContext on the constructor's instance.
    /// </summary>
    public MinimizedViewModel ViewModel { get; set; }

    /// <summary>
    /// Minimized Constructor
    /// </summary>
    public Minimized()
    {
      this.InitializeComponent();
      this.ViewModel = new MinimizedViewModel();
      this.DataContext = this.ViewModel;
    }
  }
}
