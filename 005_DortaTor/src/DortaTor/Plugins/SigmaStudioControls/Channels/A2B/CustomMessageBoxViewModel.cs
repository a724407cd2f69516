using System.ComponentModel;

namespace DortaTor.Plugins.SigmaStudioControls.Channels.A2B
{
    /// <summary>
    /// The setters do not raise PropertyChanged, so values must be assigned before the window binds
    /// to them. Changes made after the dialog is shown are not displayed.
    /// </summary>
    public class CustomMessageBoxViewModel : INotifyPropertyChanged
    {
        private string message;
        /// Message to be shown
        public string Message
        {
            get { return message; }
            set { message = value; }
        }
        private string caption;
        /// Title to be shown
        public string Caption
        {
            get { return caption; }
            set { caption = value; }
        }
        private string btn1Text;
        /// Text for first button
        public string Btn1Text
        {
            get { return btn1Text; }
            set { btn1Text = value; }
        }
        private string btn2Text;
        ///Text for second button
        public string Btn2Text
        {
            get { return btn2Text; }
            set { btn2Text = value; }
        }

        /// Default Constructor
        public CustomMessageBoxViewModel()
        {
            // These placeholders appear when a constructor overload does not supply every text.
            Caption = "Caption";
            Message = "Message";
            Btn1Text = "Btn1Text";
            Btn2Text = "Btn2Text";
        }

        /// <summary>
        /// Event that gets fired whenever any property in the viewmodel gets updated
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Utility method to raise PropertyChanged event
        /// </summary>
        /// <param name="propertyName"></param>
        public void NotifyPropertyChange(string propertyName)
        {
            // If nothing is subscribed, this does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

}
