namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD2428SubNodeInternals
{
  #region Using Directives

  using System.Collections.Generic;
  using System.ComponentModel;

  using DortaTor.A2bSdk.Api;
  using DortaTor.A2bSdk.Extension.TrxInfo;

  #endregion

  /// <summary>
  /// Minimized View Model
  /// </summary>
  public class MinimizedViewModel : INotifyPropertyChanged
  {
    #region Private Fields

    /// <summary>
    /// The selected node function
    /// </summary>
    private string selectedItem;

    /// <summary>
    /// The text item
    /// </summary>
    private string textItem;

    /// <summary>
    /// The node discovery status
    /// </summary>
    private NodeDiscoveryStatus status;

    private string color;

    private bool canEnable;

    /// <summary>
    /// The functions list
    /// </summary>
    private List<string> items;

    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="MinimizedViewModel"/> class.
    /// </summary>
    public MinimizedViewModel()
    {
      this.selectedItem = string.Empty;
      this.textItem = string.Empty;
      this.status = new NodeDiscoveryStatus();
      // Matches the colour CheckNodeStatus uses for an undiscovered node, so a fresh node shows as
      // not found.
      this.color = "LightBlue";
      this.canEnable = true;
      // The variant list is read once here; the items list setter raises no change notification,
      // so a later assignment is not seen by the combo box.
      this.itemsList = A2bSdkInfo.VariantInfo.VariantList[Constants.AD2428SubNode];
    }

    /// <summary>
    /// Holds a colour name that the Grid background binding converts to a brush; it must be a name
    /// WPF can parse.
    /// </summary>
    public string A2BTrxColor
    {
      get
      {
        return this.color;
      }

      set
      {
        this.color = value;
        this.NotifyPropertyChanged("A2BTrxColor");
      }
    }

    /// <summary>
    /// Gets or sets the selected item.
    /// </summary>
    /// <value>
    /// The selected item.
    /// </value>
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

    public bool CanEnableTransceiverPartComboBox
    {
      get
      {
        return this.canEnable;
      }

      set
      {
        this.canEnable = value;
        this.NotifyPropertyChanged("CanEnableTransceiverPartComboBox");
      }
    }

    /// <summary>
    /// Gets or sets the text item.
    /// </summary>
    /// <value>
    /// The text item.
    /// </value>
    public string TextItem
    {
      get
      {
        return this.textItem;
      }

      set
      {
        this.textItem = value;
        this.NotifyPropertyChanged("TextItem");
      }
    }

    /// <summary>
    /// Gets or sets the node status.
    /// </summary>
    /// <value>
    /// The node status.
    /// </value>
    public NodeDiscoveryStatus nodeStatus
    {
      get
      {
        return this.status;
      }

      set
      {
        this.status = value;
        // Only recolours through A2BTrxColor; no change notification is raised for nodeStatus
        // itself.
        this.CheckNodeStatus();
      }
    }

    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Gets or sets the items list.
    /// </summary>
    /// <value>
    /// The items list.
    /// </value>
    public List<string> itemsList
    {
      get
      {
        return this.items;
      }

      set
      {
        this.items = value;
      }
    }

    /// <summary>
    /// Notifies the property changed.
    /// </summary>
    /// <param name="info">The information.</param>
    private void NotifyPropertyChanged(string info)
    {
      // Copied to a local so a handler removed between the check and the call cannot cause a null
      // invocation.
      PropertyChangedEventHandler handler = this.PropertyChanged;
      if (handler != null)
      {
        handler(this, new PropertyChangedEventArgs(info));
      }
    }

    /// <summary>
    /// Discovered with no failure is green, undiscovered is blue whatever its failure flag,
    /// discovered with a failure is orange-red.
    /// </summary>
    private void CheckNodeStatus()
    {
      if (this.nodeStatus.NodeDiscovered && !this.nodeStatus.HasAnyFailure)
      {
        this.A2BTrxColor = "LightGreen";
      }
      else if (!this.nodeStatus.NodeDiscovered)
      {
        this.A2BTrxColor = "LightBlue";
      }
      else if (this.nodeStatus.NodeDiscovered && this.nodeStatus.HasAnyFailure)
      {
        this.A2BTrxColor = "OrangeRed";
      }
    }
  }
}
