namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2430WD1BZInternals
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using DortaTor.A2bSdk.Api;

    /// <summary>
    /// Backs the small panel: turns a node discovery status into the color name the view binds to,
    /// and offers the fixed Main and Sub choices.
    /// </summary>
    public class MinimizedViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// List of possible sub section
        /// </summary>
        public List<string> itemsList { get; set; }

        /// <summary>
        /// The variable holds the value of the selected item in List
        /// </summary>
        private string selectedItem;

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
            itemsList = new List<string>();
            selectedItem = string.Empty;
            // Starts Gray, the same color an undiscovered node gets, so the panel shows the
            // disconnected state until a status is assigned.
            colorValue = "Gray";
            // A fresh status is stored but no color is computed from it here; the color changes
            // only through the nodeStatus setter.
            this.status = new NodeDiscoveryStatus();
            this.itemsList.Add("Main");
            this.itemsList.Add("Sub");
        }

        /// <summary>
        /// PropertyChanged event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets a value indicating whether property is changed.
        /// </summary>
        public string SelectedItem
        {
            get
            {
                return this.selectedItem;
            }

            set
            {
                this.selectedItem = value;
                this.NotifyPropertyChanged("SelectedItem");
            }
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
                // A null status is stored as given and leaves the current color unchanged, since
                // the color update dereferences the status.
                this.status = value;
                if (this.status != null)
                {
                    // No change notification is raised for nodeStatus itself; the view learns of
                    // it only through A2BTrxColor.
                    this.UpdateA2BTrxColor();
                }
            }
        }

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
