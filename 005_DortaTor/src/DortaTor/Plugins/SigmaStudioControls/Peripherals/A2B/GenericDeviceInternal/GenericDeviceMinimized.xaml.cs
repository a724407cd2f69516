/*
 * Hosts the compact peripheral view. It creates its own MinimizedViewModel, binds to it and moves
 * the pin-label stacks whenever the model reports new Rx/Tx pin positions. The initial true/true
 * values set in the view-model constructor raise no UpdatePos event, so the XAML layout applies
 * until RxPinPos or TxPinPos is first assigned.
 */
namespace DortaTor.Plugins.SigmaStudioControls.Peripherals.A2B.GenericDeviceInternal
{
    using System.Windows;
    using System.Windows.Controls;
    using DortaTor.Plugins.SigmaStudioControls.Peripherals.A2B.NpGenericDeviceInternal;

    /// <summary>
    /// Interaction logic for Minimized
    /// </summary>
    public partial class Minimized : UserControl
    {
        private MinimizedViewModel _viewModel;

        public MinimizedViewModel ViewModel
        {
            get { return _viewModel; }
            set { _viewModel = value; }
        }

        public Minimized()
        {
            this.InitializeComponent();

            ViewModel = new MinimizedViewModel();

            DataContext = ViewModel;

            // The subscription happens after the view model is built, so only later pin
            // assignments move the labels.
            ViewModel.UpdatePos += PositionChange;
        }

        /// <summary>
        /// Picks one of four layouts. A true flag puts that pin's stack in column 0 and a false
        /// flag puts it in column 2, and the margins set the vertical order. For example, rx false
        /// with tx true gives I2C at 9, Tx at 62 and Rx at 35 in column 2.
        /// </summary>
        private void PositionChange(bool rxpos, bool txpos)
        {
           

            if(rxpos && txpos)
            {
                // Only this branch sets the I2C stack's column. The other branches leave it
                // wherever it was last placed.
                Grid.SetColumn(PinName_I2CStack, 0);
                Grid.SetColumn(PinName_RxStack, 0);
                Grid.SetColumn(PinName_TxStack, 0);


            PinName_I2CStack.Margin = new Thickness(2, -6, 0, 0);
            PinName_RxStack.Margin = new Thickness(2, 35, 0, 0);
            PinName_TxStack.Margin = new Thickness(2, 75, 0, 0);



        }
            else if(!rxpos && txpos)
            {
            Grid.SetColumn(PinName_RxStack, 2);
            Grid.SetColumn(PinName_TxStack, 0);

            PinName_I2CStack.Margin = new Thickness(2, 9, 0, 0);
            PinName_RxStack.Margin = new Thickness(2, 35, 0, 8);
            PinName_TxStack.Margin = new Thickness(2, 62, 0, 0);

        }
            else if(rxpos && !txpos)
            {
            Grid.SetColumn(PinName_RxStack, 0);
            Grid.SetColumn(PinName_TxStack, 2);

            PinName_I2CStack.Margin = new Thickness(2, 9, 0, 0);
            PinName_RxStack.Margin = new Thickness(2, 62, 0, 0);
            PinName_TxStack.Margin = new Thickness(2, 35, 0, 8);

        }
            else
            {
            Grid.SetColumn(PinName_RxStack, 2);
            Grid.SetColumn(PinName_TxStack, 2);

            PinName_I2CStack.Margin = new Thickness(2, 35, 0, 8);
            PinName_RxStack.Margin = new Thickness(2, 9, 0, 0);
            PinName_TxStack.Margin = new Thickness(2, 62, 0, 0);
        }
        }
    }
}
