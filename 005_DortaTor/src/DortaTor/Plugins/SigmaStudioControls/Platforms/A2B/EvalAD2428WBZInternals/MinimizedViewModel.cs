namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2428WBZInternals
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using DortaTor.A2bSdk.Api;

    /// <summary>
    /// Maps a node discovery status to the color name the small panel binds to.
    /// </summary>
    public class MinimizedViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the value of node discovery status
        /// </summary>
        private string colorValue;

        private NodeDiscoveryStatus status;

        /// <summary>
        /// Initializes a new instance of the <see cref="MinimizedViewModel" /> class.
        /// </summary>
        public MinimizedViewModel()
        {
            this.status = new NodeDiscoveryStatus();
            // Gray matches the undiscovered state, so the panel reads as disconnected until a
            // status is set.
            this.colorValue = "Gray";
        }

        /// <summary>
        /// Gets or sets hardware configuration status
        /// </summary>
        public string A2BTrxColor
        {
            get
            {
                return this.colorValue;
            }

            set
            {
                this.colorValue = value;
                this.NotifyPropertyChanged("A2BTrxColor");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether   connected node is chained node or 
        ///     not.
        /// </summary>
        public NodeDiscoveryStatus nodeStatus
        {
            get
            {
                return this.status;
            }

            set
            {
                // Null is stored but skips the color update, which would otherwise dereference it;
                // the previous color stays.
                this.status = value;
                if (this.status != null)
                {
                    this.UpdateA2BTrxColor();
                }
            }
        }

        /// <summary>
        /// PropertyChanged event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raise property change notification event
        /// </summary>
        /// <param name="value">Property Name</param>
        private void NotifyPropertyChanged(string value)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(value));
            }
        }

        /// <summary>
        /// Update SigmaStudio User control node discovery state
        /// </summary>
        private void UpdateA2BTrxColor()
        {

            // If discovery state is connected change color to indicate a successful connection state
            if (this.status.NodeDiscovered && !this.status.HasAnyFailure)
            {
                this.A2BTrxColor = "Green";
            }

            // If discovery state is disconnected change color to indicate a disconnected state
            else if (!this.status.NodeDiscovered)
            {
                this.A2BTrxColor = "Gray";
            }

            // If discovery state is has a failure change color to indicate a failure state
            else if (this.status.NodeDiscovered && this.status.HasAnyFailure)
            {
                this.A2BTrxColor = "Red";
            }
        }
    }
}
