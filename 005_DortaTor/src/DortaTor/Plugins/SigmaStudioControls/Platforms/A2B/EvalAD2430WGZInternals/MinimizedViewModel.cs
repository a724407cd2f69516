/*
 * Exposes one node's discovery state to a bound view as a color string, alongside a node property,
 * and raises PropertyChanged on changes. Assigning nodeStatus recomputes A2BTrxColor through
 * UpdateFailureUI, and the A2BTrxColor setter then notifies listeners. The nodeStatus setter
 * raises no notification of its own. An instance starts with an empty status and Gray.
 */
using System.ComponentModel;
using DortaTor.A2bSdk.Api;

namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2430WGZInternals
{
    public class MinimizedViewModel : INotifyPropertyChanged
    {

        NodeDiscoveryStatus _NodeStatus;

        string _A2BTrxColor;

        NodeProp _NodeProperty;
        public MinimizedViewModel()
        {

            _NodeStatus = new NodeDiscoveryStatus();
            // Gray matches the not-discovered branch of UpdateFailureUI, though the constructor
            // does not call it.
            _A2BTrxColor = "Gray";
        }
        public string A2BTrxColor
        {
            get { return _A2BTrxColor; }
            set
            {
                _A2BTrxColor = value;
                RaiseChanged("A2BTrxColor");
            }
        }
        public NodeDiscoveryStatus nodeStatus
        {
            get { return _NodeStatus; }
            set
            {
                _NodeStatus = value;
                // A null status keeps the previous color, because UpdateFailureUI reads the
                // status's members.
                if (_NodeStatus != null)
                {
                    UpdateFailureUI();
                }


            }
        }
        public NodeProp NodeProperty
        {
            get { return _NodeProperty; }
            set
            {
                _NodeProperty = value;
                RaiseChanged("NodeProperty");
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        void RaiseChanged(string propName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }

        /// <summary>
        /// Discovered with no failure gives Green, not discovered gives Gray whatever the failures,
        /// and discovered with a failure gives Red, so every combination sets a color.
        /// </summary>
        void UpdateFailureUI()
        {
            if (_NodeStatus.NodeDiscovered && !_NodeStatus.HasAnyFailure)
            {
                A2BTrxColor = "Green";
            }
            else if (!_NodeStatus.NodeDiscovered)
            {
                A2BTrxColor = "Gray";
            }
            else if (_NodeStatus.NodeDiscovered && _NodeStatus.HasAnyFailure)
            {
                A2BTrxColor = "Red";
            }
        }

       

    }
}
