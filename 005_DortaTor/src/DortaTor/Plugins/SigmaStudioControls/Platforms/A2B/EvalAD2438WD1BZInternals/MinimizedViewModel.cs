/*
 * Holds what the compact view binds to: a list of choices, the selected entry and a status color.
 * Assigning nodeStatus recomputes the color from the discovery flags. The color and selection
 * setters raise PropertyChanged, which the owning control forwards to the host.
 */
using System.ComponentModel;
using System.Collections.Generic;
using DortaTor.A2bSdk.Api;

namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2438WD1BZInternals
{
    public class MinimizedViewModel : INotifyPropertyChanged
    {
        private List<string> _itemsList;
        private string _selectedItem = string.Empty;
        private string _A2BTrxColor = "White";

        public MinimizedViewModel()
        {
            _itemsList = new List<string>();
            
            // The list starts with one entry, and its setter raises no notification.
            itemsList.Add("Override");
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyUI(string property)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }

        public List<string> itemsList
        {
            get { return _itemsList; }
            set { _itemsList = value; }
        }

        public string SelectedItem
        {
            get { return _selectedItem; }
            set { _selectedItem = value; NotifyUI("SelectedItem"); }
        }

        public string A2BTrxColor {
            get { return _A2BTrxColor; }
            set { _A2BTrxColor = value; NotifyUI(nameof(A2BTrxColor)); } 
        }

        NodeDiscoveryStatus _nodeStatus = new NodeDiscoveryStatus();


        public NodeDiscoveryStatus nodeStatus
        {
            get { return _nodeStatus; }
            set {
                _nodeStatus = value;
                // A null status is stored but leaves the color as it was. The setter itself raises
                // no notification; only the color change it causes does.
                if (_nodeStatus != null)
                {
                    UpdateColor();
                }
            }
        }

        /// <summary>
        /// Not discovered gives White whatever HasAnyFailure says, so every flag pair lands in
        /// exactly one branch. For example, with NodeDiscovered true and HasAnyFailure true, the
        /// first two tests fail and the third color is set.
        /// </summary>
        private void UpdateColor()
        {
            if (_nodeStatus.NodeDiscovered && !(_nodeStatus.HasAnyFailure))
            {
                this.A2BTrxColor = "#90EE90";
            }
            else if (!(_nodeStatus.NodeDiscovered))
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
