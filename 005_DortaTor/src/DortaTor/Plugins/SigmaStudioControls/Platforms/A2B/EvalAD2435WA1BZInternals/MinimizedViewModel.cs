/*
 * Supports a compact WPF panel with two fixed string options and a tracked selection. It also
 * converts a node discovery status into a colour name. Assigning nodeStatus recomputes
 * A2BTrxColor, whose setter raises PropertyChanged so the view picks up the new colour.
 */
using DortaTor.A2bSdk.Api;
using System.Collections.Generic;
using System.ComponentModel;

namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2435WA1BZInternals
{
    public class MinimizedViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string name)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        public List<string> itemsList { get; set; }
        public MinimizedViewModel()
        {
            itemsList = new List<string>();
            comboboxItem = string.Empty;
            strA2BTrxColor = "DarkGoldenrod";
            // This is a field write, bypassing the nodeStatus setter, so the initial colour set
            // above is left unchanged.
            nodeDiscoveryStatus = new NodeDiscoveryStatus();
            itemsList.Add("I2S");
            itemsList.Add("DSP Loopback");
        }
        private string comboboxItem;
        public string SelectedItem
        {
            get { return this.comboboxItem; }
            set
            {
                this.comboboxItem = value;
                // Raised on each assignment, even if the selection did not actually change.
                this.OnPropertyChanged("SelectedItem");
            }
        }

        private string strA2BTrxColor;
        public string A2BTrxColor
        {
            get { return strA2BTrxColor; }
            set
            {
                this.strA2BTrxColor = value;
                this.OnPropertyChanged("A2BTrxColor");
            }
        }

        private NodeDiscoveryStatus nodeDiscoveryStatus;
        public NodeDiscoveryStatus nodeStatus
        {
            get { return nodeDiscoveryStatus; }
            set
            {
                nodeDiscoveryStatus = value;
                // A null status is stored without updating the colour, which keeps its last value.
                // No PropertyChanged is raised for nodeStatus.
                if (nodeDiscoveryStatus != null)
                    A2BTrxColor_Update();
            }
        }
        /// <summary>
        /// Example: discovered without failure gives DarkGreen. Undiscovered gives DarkGoldenrod
        /// whatever the failure flag is. Discovered with a failure gives Red.
        /// </summary>
        private void A2BTrxColor_Update()
        {
            if (nodeDiscoveryStatus.NodeDiscovered == true && nodeDiscoveryStatus.HasAnyFailure == false)
            {
                A2BTrxColor = "DarkGreen";
            }
            else if (nodeDiscoveryStatus.NodeDiscovered == false)
            {
                A2BTrxColor = "DarkGoldenrod";
            }
            else if (nodeDiscoveryStatus.NodeDiscovered == true && nodeDiscoveryStatus.HasAnyFailure == true)
            {
                A2BTrxColor = "Red";
            }
        }
    }
}
