/*
 * Holds the export panel's state for WPF binding and for ExportNcf. Each string and flag setter
 * raises PropertyChanged on every assignment, even when the value is unchanged. ExportNcfPolicy is
 * silent and is announced only through ExportPropertyChange.
 */
using System.ComponentModel;
using DortaTor.A2bSdk.Api;

namespace A2bControls.Transceiver.Export
{
    public class ExportNcfViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string _txtNcfXmlFile = "";

        /// <summary>
        /// The export version starts at 1.1 until the user or a configured property changes it.
        /// </summary>
        private string _txtNCFExportXmlFileVersion = "1.1";

        private string _txtNcfImportXmlFile = "";

        /// <summary>
        /// False means the link is not done; ExportNcf sets it from NodeLinkStatus.LinkDone and
        /// checks it when the view loads.
        /// </summary>
        private bool _linkStatus = false;

        /// <summary>
        /// Filled from the owner Uid of a new LinkStatus property and used in the default NCF file
        /// name.
        /// </summary>
        private string _cellName = string.Empty;

        private A2bNodeExportPolicy _exportNcfPolicy;

        public void NotifyPropertyChange(string propertyName)
        {
            // The null check skips raising the event when nothing is subscribed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public string TxtNcfXmlFile
        {
            get
            {
                return _txtNcfXmlFile;
            }
            set
            {
                _txtNcfXmlFile = value;
                NotifyPropertyChange("TxtNcfXmlFile");
            }
        }

        public string TxtNCFExportXmlFileVersion
        {
            get
            {
                return _txtNCFExportXmlFileVersion;
            }
            set
            {
                _txtNCFExportXmlFileVersion = value;
                NotifyPropertyChange("TxtNCFExportXmlFileVersion");
            }
        }

        public string TxtNcfImportXmlFile
        {
            get
            {
                return _txtNcfImportXmlFile;
            }
            set
            {
                _txtNcfImportXmlFile = value;
                NotifyPropertyChange("TxtNcfImportXmlFile");
            }
        }

        public bool LinkStatus
        {
            get
            {
                return _linkStatus;
            }
            set
            {
                _linkStatus = value;
                NotifyPropertyChange("LinkStatus");
            }
        }

        public string CellName
        {
            get
            {
                return _cellName;
            }
            set
            {
                _cellName = value;
                NotifyPropertyChange("CellName");
            }
        }

        public A2bNodeExportPolicy ExportNcfPolicy
        {
            get
            {
                return _exportNcfPolicy;
            }
            set
            {
                // No notification here, so callers must call ExportPropertyChange after assigning
                // or changing the policy for ExportNcf to send it.
                _exportNcfPolicy = value;
            }
        }

        public void ExportPropertyChange()
        {
            NotifyPropertyChange("ExportNcfPolicy");
        }
    }
}
