/*
 * Maps a node discovery status to a colour name for a WPF view. Assigning nodeStatus recomputes
 * A2BTrxColor, and that setter raises PropertyChanged so bindings refresh.
 */
using DortaTor.A2bSdk.Api;
using System.ComponentModel;

namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2435WJZInternals
{
    public class MinimizedViewModel : INotifyPropertyChanged
    {
        private NodeDiscoveryStatus nodeDiscoveryStatus;
        public NodeDiscoveryStatus nodeStatus
        {
            get { return nodeDiscoveryStatus; }
            set
            {
                nodeDiscoveryStatus = value;
                // A null status is kept but skips the update, so the colour keeps its last value.
                if (nodeDiscoveryStatus != null)
                    A2BTrxColor_Update();
            }
        }

        private string strA2BTrxColor;
        public string A2BTrxColor
        {
            get { return strA2BTrxColor; }
            set
            {
                strA2BTrxColor = value;
                OnPropertyChanged("A2BTrxColor");
            }
        }

        public MinimizedViewModel()
        {
            // Both values are set through the fields, not the properties, so construction raises
            // no change notification and the colour starts as DarkGoldenrod.
            nodeDiscoveryStatus = new NodeDiscoveryStatus();
            this.strA2BTrxColor = "DarkGoldenrod";
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Example: discovered and no failure gives DarkGreen. Not discovered gives DarkGoldenrod.
        /// Discovered with a failure gives Red.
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
