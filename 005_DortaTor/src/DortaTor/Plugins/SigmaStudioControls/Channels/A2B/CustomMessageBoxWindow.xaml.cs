/*
 * Shows a two-button dialog whose caption, message and button texts come from a
 * CustomMessageBoxViewModel bound as the DataContext. Each constructor fills whatever texts it is
 * given before assigning the DataContext. The first button sets Result to true and closes the
 * window, and the second sets it to false, so callers read Result once the window has closed.
 */
using System.Windows;

namespace DortaTor.Plugins.SigmaStudioControls.Channels.A2B
{
    /// <summary>
    /// Interaction logic for CustomMessageBoxWindow.xaml
    /// </summary>
    public partial class CustomMessagePopUp : Window
    {
        /// <summary>
        /// Stays false unless the yes handler runs, so closing the window any other way also reads
        /// as false.
        /// </summary>
        bool result = false;

        public bool Result
        {
            get { return result; }
            set { result = value; }
        }

        CustomMessageBoxViewModel CustomMessageBoxViewModel;
        public CustomMessagePopUp()
        {
            InitializeComponent();
            CustomMessageBoxViewModel = new CustomMessageBoxViewModel();
            DataContext = CustomMessageBoxViewModel;
        }

        public CustomMessagePopUp(string title, string message)
        {
            InitializeComponent();
            CustomMessageBoxViewModel = new CustomMessageBoxViewModel();

            CustomMessageBoxViewModel.Caption = title;
            CustomMessageBoxViewModel.Message = message;
            DataContext = CustomMessageBoxViewModel;
        }

        public CustomMessagePopUp(string title, string message, string btn1Text, string btn2Text)
        {
            InitializeComponent();
            CustomMessageBoxViewModel = new CustomMessageBoxViewModel();

            CustomMessageBoxViewModel.Caption = title;
            CustomMessageBoxViewModel.Message = message;
            CustomMessageBoxViewModel.Btn1Text = btn1Text;
            CustomMessageBoxViewModel.Btn2Text = btn2Text;
            DataContext = CustomMessageBoxViewModel;
        }

        private void YesButton_Click(object sender, RoutedEventArgs e)
        {
            // Result is set before Close, so it already holds the answer when closing handlers or
            // the caller read it.
            Result = true;
            this.Close();
        }

        private void NoButton_Click(object sender, RoutedEventArgs e)
        {
            Result = false;
            this.Close();
        }
    }
}
