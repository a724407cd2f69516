/*
 * Holds the status color used by the compact view and derives it from the node discovery state.
 * Assigning nodeStatus recomputes the color, and the color setter raises PropertyChanged so a
 * binding can pick up the new value.
 */
using System.ComponentModel;
using DortaTor.A2bSdk.Api;

namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.OptoAD242xInternals
{
    public class MinimizedViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts as a fresh status object, but the color stays White until a status is assigned,
        /// since the constructor does not recolor.
        /// </summary>
        NodeDiscoveryStatus    _nodeStatus     = new NodeDiscoveryStatus();        
        private string          _A2BTrxColor    = "White";
        
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyUI(string property)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }

        public string A2BTrxColor
        {
            get { return _A2BTrxColor; }
            set { _A2BTrxColor = value; NotifyUI(nameof(A2BTrxColor)); }
        }

        public NodeDiscoveryStatus nodeStatus
        {
            get { return _nodeStatus; }
            set {
                _nodeStatus = value;
                // A null status is kept as null, and the color keeps its last value.
                if (_nodeStatus != null)
                {
                    UpdateColor();                    
                }
            }
        }

        /// <summary>
        /// Not discovered always gives White. Discovered gives the first color without failures and
        /// the second with any failure, so every flag pair lands in one branch.
        /// </summary>
        private void UpdateColor()
        {
            if (_nodeStatus.NodeDiscovered && !(_nodeStatus.HasAnyFailure))
            {                
                this.A2BTrxColor = "#90EE90";                
            }
            else if(!(_nodeStatus.NodeDiscovered))
            {                
                this.A2BTrxColor = "White";                
            }
            else if (_nodeStatus.NodeDiscovered && (_nodeStatus.HasAnyFailure))
            {                
                this.A2BTrxColor = "#DC143C";                
            }
        }
    }
}
