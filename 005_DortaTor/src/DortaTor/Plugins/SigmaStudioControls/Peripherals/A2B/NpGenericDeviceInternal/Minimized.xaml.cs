/*
 * WPF view for the generic A2B peripheral's minimized control. It creates its own view model,
 * binds it as the data context, and subscribes to the view model's UpdatePos event. When that
 * event fires, it places the Rx and Tx pin label stacks by choosing a grid column and a margin for
 * each from the two pin-position flags.
 */
namespace DortaTor.Plugins.SigmaStudioControls.Peripherals.A2B.NpGenericDeviceInternal
{
    using System.Windows;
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
            // Builds the named stacks from XAML that OnUpdatePinPosition moves, so it runs before
            // the handler is attached.
            this.InitializeComponent();
            this.ViewModel = new MinimizedViewModel();
            this.DataContext = this.ViewModel;
            this.ViewModel.UpdatePos += this.OnUpdatePinPosition;
        }

        #endregion

        /// <summary>
        /// Places the Rx and Tx pin labels according to the pin positions
        /// </summary>
        /// <param name="rxPinPos">Rx pin position</param>
        /// <param name="txPinPos">Tx pin position</param>
        private void OnUpdatePinPosition(bool rxPinPos, bool txPinPos)
        {
            int rxColumn;
            int txColumn;
            Thickness rxMargin;
            Thickness txMargin;

            // The two flags select one of four layouts, and the both-true case is tested first.
            if (rxPinPos && txPinPos)
            {
                rxColumn = 0;
                txColumn = 0;
                rxMargin = new Thickness(2, 35, 0, 0);
                txMargin = new Thickness(2, 75, 0, 0);
            }
            else if (!rxPinPos && txPinPos)
            {
                // Example: Rx false and Tx true puts Rx in column 2 at top 35 and Tx in column 0
                // at top 62.
                rxColumn = 2;
                txColumn = 0;
                rxMargin = new Thickness(2, 35, 0, 8);
                txMargin = new Thickness(2, 62, 0, 0);
            }
            else if (rxPinPos)
            {
                // Reached only when Rx is true and Tx is false.
                rxColumn = 0;
                txColumn = 2;
                rxMargin = new Thickness(2, 62, 0, 0);
                txMargin = new Thickness(2, 35, 0, 8);
            }
            else
            {
                // Both flags false puts both stacks in column 2, with Rx at top 9 above Tx at top
                // 62.
                rxColumn = 2;
                txColumn = 2;
                rxMargin = new Thickness(2, 9, 0, 0);
                txMargin = new Thickness(2, 62, 0, 0);
            }

            // Each call resets the column and margin of both stacks, so the result depends only on
            // the latest flags.
            Grid.SetColumn(this.PinName_RxStack, rxColumn);
            Grid.SetColumn(this.PinName_TxStack, txColumn);
            this.PinName_RxStack.Margin = rxMargin;
            this.PinName_TxStack.Margin = txMargin;
        }
    }
}
