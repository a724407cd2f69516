/*
 * Code-behind that creates its own BaseStreamViewModel, makes it the data context and fills its
 * stream data. It then gives the same model to the CrossBusStreamView child and links the model's
 * PopulateTable event to that child's UpdateGridColor.
 */
namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD2428ConfigInternals
{
  #region Using Directives

  using System.Windows.Controls;

  using A2bControls.Transceiver.BaseViewModels;

  #endregion

  /// <summary>
  /// Interaction logic for StreamView.xaml
  /// </summary>
  public partial class StreamView : UserControl
  {
    #region Private fields
    private BaseStreamViewModel streamBase;

    public BaseStreamViewModel streamViewModel
    {
      get { return streamBase; }
      set { streamBase = value; }
    }
    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="StreamView"/> class.
    /// </summary>
    public StreamView()
    {
      this.InitializeComponent();
      this.streamViewModel = new BaseStreamViewModel();
      this.DataContext = this.streamViewModel;
      this.ViewInitialize();
      this.CrossBusStreamView.busstreamViewModel=this.streamViewModel;
      // This subscription happens after the first populateDataStream call in ViewInitialize, so a
      // PopulateTable raised during that first fill finds no UpdateGridColor handler yet.
      this.streamViewModel.PopulateTable += CrossBusStreamView.UpdateGridColor;
    }

    #region Private methods
    private void ViewInitialize()
    {
      this.PopulateGrid();
    }

    private void PopulateGrid()
    {
      this.streamViewModel.populateDataStream();
      this.BandwidthBulb.IsChecked = true;
    }

    #endregion
  }
}
