/*
 * Code-behind for a WPF control that edits three things: audio stream definitions, each stream's
 * per-source assignments, and data tunnels. All of them live in one StreamConfigViewModel, which
 * the constructor creates and sets as the DataContext. Button handlers open a borderless modal
 * dialog for streams or for tunnels and find it again later by its window Name. AddSave_Stream and
 * AddSave_Tunnel choose add or edit mode by comparing the dialog button caption. Stream
 * definitions and stream assignments are two parallel collections, always edited at the same
 * index, and most row changes are then reported to the view model by setting a property such as
 * AddStream, RemoveStream or Position. The assignment and tunnel grids build their source checkbox
 * columns inside the AutoGeneratingColumn handlers, and the checkbox and combo box handlers turn a
 * column position back into a flag index: column minus 2 for assignments, minus 4 for tunnels.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using DortaTor.Plugins.SigmaStudioControls.Channels.A2B;
using System.Windows.Controls.Primitives;
using DortaTor.SSPlus.A2BPluginExtensions;
using System.IO;

namespace DortaTor.Plugins.SigmaStudioControls.Channels
{
    // Delegate for the event
    public delegate void OutputMessageEventHandler(string message);

    /// <summary>
    /// Interaction logic for StreamConfiguration.xaml
    /// </summary>
    public partial class StreamConfiguration : UserControl
    {
        /// <summary>
        /// Single view model shared by this control and both dialogs. The constructor assigns it to
        /// DataContext once, and that assignment is not repeated if the property is replaced later.
        /// </summary>
        public StreamConfigViewModel ViewModel { get; set; }

        /// <summary>
        /// Carries the alert text produced by the save handlers when a name is already used by
        /// another row.
        /// </summary>
        public event OutputMessageEventHandler OnOutputMessageReceived;

        /// <summary>
        /// Helper whose FindParent walks up from a checkbox or combo box to the enclosing
        /// DataGridCell or DataGridRow in the selection and checkbox handlers.
        /// </summary>
        private VisualTree fnFetchVisualTreefromFramework { get; set; }

        public StreamConfiguration()
        {
            // InitializeComponent runs first so the named grids and the dialog resources exist
            // before the view model or any handler touches them.
            InitializeComponent();
            ViewModel = new StreamConfigViewModel();
            // Set the data context of the window to the ViewModel
            this.DataContext = this.ViewModel;
            // register to delegate event
            StreamConfigViewModel.deleteExistingColumns deleteRow = AudioStreamAssngmntReset;
            // Both reset callbacks share the deleteExistingColumns delegate type. The view model
            // invokes them through delTrigEvent and delTunnelColumnTrigEvent, and each one clears
            // the columns of its grids.
            StreamConfigViewModel.deleteExistingColumns deleteTunnelRow = DataTunnelConfigureReset;
            ViewModel.delTrigEvent += deleteRow;
            ViewModel.delTunnelColumnTrigEvent += deleteTunnelRow;
            // Tunnel Lookup WOrflow
            ViewModel.UpdateDataTunnelColumns += fnEnblDsblColumns;
            // Fetch Visual Tree from Framework
            fnFetchVisualTreefromFramework = new VisualTree();
        }

        /// <summary>
        /// Opens the stream dialog in add mode. The window is borderless and transparent, so its
        /// look, its close buttons and its drag area all come from the AddStreamUi resource, and
        /// every open reuses that one resource instance as content. The Name lets the save, cancel,
        /// close and drag handlers find the window again among the application windows.
        /// </summary>
        private void Add_StreamIndividually(object sender, System.Windows.RoutedEventArgs e)
        {
            Window window = new Window
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Name = "AddStreamWindow",
                Height = 300,
                Width = 400,
                Background = Brushes.Transparent,
                AllowsTransparency = true,
                ResizeMode = ResizeMode.NoResize,
                WindowStyle = System.Windows.WindowStyle.None,
                Content = this.Resources["AddStreamUi"] as UserControl
            };

            window.DataContext = this.ViewModel;
            // An enabled ID and the AddStream_CAPs caption are what AddSave_Stream checks to treat
            // the save as an add. The ID and name fields keep whatever values the last save or
            // delete left there.
            ViewModel.EnblAddID = true;
            ViewModel.Txtstreamaddbtn = Properties.Resources.AddStream_CAPs;
            // ShowDialog blocks until the dialog is closed by one of the close handlers or by
            // AddSave_Stream in edit mode.
            window.ShowDialog();
        }

        /// <summary>
        /// Opens the same dialog in edit mode, preloaded from the selected definition row. Nothing
        /// happens without a selection.
        /// </summary>
        private void Edit_Stream(object sender, System.Windows.RoutedEventArgs e)
        {
            if (audioStreamDefntnTable.SelectedItem == null)
            {
                return;
            }
            var selectedItem = audioStreamDefntnTable.SelectedItem;
            Window window = new Window
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Name = "AddStreamWindow",
                Height = 300,
                Width = 400,
                Background = Brushes.Transparent,
                AllowsTransparency = true,
                ResizeMode = ResizeMode.NoResize,
                WindowStyle = System.Windows.WindowStyle.None,
                Content = this.Resources["AddStreamUi"] as UserControl
            };

            // Each field of the selected row is copied into the view model properties that
            // AddSave_Stream later reads back to rebuild the row.
            ViewModel.TxtAddID = ((StreamConfigViewModel.AudioStreamDefntnTable)selectedItem).streamId;
            ViewModel.TxtAddName = ((StreamConfigViewModel.AudioStreamDefntnTable)selectedItem).streamName;
            ViewModel.SItemSampleRate = ((StreamConfigViewModel.AudioStreamDefntnTable)selectedItem).streamFs;
            ViewModel.SItemDataWidth = ((StreamConfigViewModel.AudioStreamDefntnTable)selectedItem).streamDataWidth;
            ViewModel.CntNoofChannels = ((StreamConfigViewModel.AudioStreamDefntnTable)selectedItem).streamNoChannels;
            // ChannelsToSkip is converted with ToUInt32 into ChannelsToSkipValue, which
            // AddSave_Stream passes back to the row constructor on save.
            ViewModel.ChannelsToSkipValue = ((StreamConfigViewModel.AudioStreamDefntnTable)selectedItem).ChannelsToSkip.ToUInt32();
            // EnblAddID false and the EditStream_CAPs caption select the edit branch of
            // AddSave_Stream. That branch looks up the assignment row by TxtAddID, so the ID
            // loaded here must stay the ID of the edited row.
            ViewModel.EnblAddID = false;
            ViewModel.Txtstreamaddbtn = Properties.Resources.EditStream_CAPs;
            window.DataContext = ViewModel;
            window.ShowDialog();
        }

        /// <summary>
        /// Double-click shortcut that repeats Edit_Stream step for step, so any change to how the
        /// edit dialog is prepared has to be made in both handlers.
        /// </summary>
        private void EditStream_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (audioStreamDefntnTable.SelectedItem == null)
            {
                return;
            }
            var selectedItem = audioStreamDefntnTable.SelectedItem;
            Window window = new Window
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Name = "AddStreamWindow",
                Height = 300,
                Width = 400,
                Background = Brushes.Transparent,
                AllowsTransparency = true,
                ResizeMode = ResizeMode.NoResize,
                WindowStyle = System.Windows.WindowStyle.None,
                Content = this.Resources["AddStreamUi"] as UserControl
            };
            ViewModel.TxtAddID = ((StreamConfigViewModel.AudioStreamDefntnTable)selectedItem).streamId;
            ViewModel.TxtAddName = ((StreamConfigViewModel.AudioStreamDefntnTable)selectedItem).streamName;
            ViewModel.SItemSampleRate = ((StreamConfigViewModel.AudioStreamDefntnTable)selectedItem).streamFs;
            ViewModel.SItemDataWidth = ((StreamConfigViewModel.AudioStreamDefntnTable)selectedItem).streamDataWidth;
            ViewModel.CntNoofChannels = ((StreamConfigViewModel.AudioStreamDefntnTable)selectedItem).streamNoChannels;
            ViewModel.ChannelsToSkipValue = ((StreamConfigViewModel.AudioStreamDefntnTable)selectedItem).ChannelsToSkip.ToUInt32();
            ViewModel.EnblAddID = false;
            ViewModel.Txtstreamaddbtn = Properties.Resources.EditStream_CAPs;
            window.DataContext = ViewModel;
            window.ShowDialog();
        }

        /// <summary>
        /// Removes the selected stream from both parallel collections at the same index, then
        /// selects a neighbour. With three rows: deleting row 2 selects index 1; deleting row 1
        /// selects the old row 2, which has moved to index 1; deleting row 0 selects index 0, which
        /// is now the old row 1.
        /// </summary>
        private void Delete_Stream(object sender, System.Windows.RoutedEventArgs e)
        {
            if (audioStreamDefntnTable.SelectedItem == null)
            {
                return;
            }
            var selectedIndex = audioStreamDefntnTable.SelectedIndex;
            if (selectedIndex >= 0)
            {
                // prevElement defaults to the first row. For the last row it becomes the row
                // above, and for a middle row the row below. For row 0 it stays the row being
                // removed, so IndexOf returns -1 after removal and the final selection falls back
                // to index 0.
                var prevElement = ViewModel.TableAudioStreamDefntn.ElementAt(0);
                if (selectedIndex == ViewModel.TableAudioStreamDefntn.Count - 1)
                {
                    if (selectedIndex != 0)
                        prevElement = ViewModel.TableAudioStreamDefntn.ElementAt(selectedIndex - 1);
                }
                else if (selectedIndex > 0 && selectedIndex < ViewModel.TableAudioStreamDefntn.Count)
                {
                    prevElement = ViewModel.TableAudioStreamDefntn.ElementAt(selectedIndex + 1);
                }
                // Definition and assignment rows must stay in step by index, so both are removed
                // before the index is reported through RemoveStream.
                ViewModel.TableAudioStreamDefntn.RemoveAt(selectedIndex);
                ViewModel.TableAudioStreamAssngmnt.RemoveAt(selectedIndex);
                ViewModel.RemoveStream = selectedIndex;
                var prevIndex = ViewModel.TableAudioStreamDefntn.IndexOf(prevElement);
                audioStreamDefntnTable.SelectedIndex = selectedIndex == 0 ? 0 : prevIndex;
            }

            // With the list empty, the dialog defaults go back to ID 0 and the default stream name
            // for the next add.
            if (ViewModel.TableAudioStreamDefntn.Count == 0)
            {
                ViewModel.TxtAddID = 0;
                ViewModel.TxtAddName = Properties.Resources.AddStreamUi_DefaultAudioName;
            }
            // RemoveStream is set back to -1 at the end of every call, so the removed index is
            // only its value while the removal above runs.
            ViewModel.RemoveStream = -1;
            // Set focus to the DataGrid
            audioStreamDefntnTable.Focus();
        }

        /// <summary>
        /// Swaps the selected stream with the one above it in both collections and keeps it
        /// selected at its new position. Row 0 does not move, but MoveUp is still reset to -1.
        /// </summary>
        private void Move_Up(object sender, System.Windows.RoutedEventArgs e)
        {
            if (audioStreamDefntnTable.SelectedItem == null)
            {
                return;
            }
            var selectedIndex = audioStreamDefntnTable.SelectedIndex;
            if (selectedIndex > 0)
            {
                ViewModel.TableAudioStreamDefntn.Move(selectedIndex, selectedIndex - 1);
                ViewModel.TableAudioStreamAssngmnt.Move(selectedIndex, selectedIndex - 1);
                ViewModel.MoveUp = selectedIndex;
                // The element now at selectedIndex - 1 is the moved stream, so prevIndex equals
                // selectedIndex - 1; for example, moving row 3 up selects row 2.
                var prevIndex = ViewModel.TableAudioStreamDefntn.IndexOf(ViewModel.TableAudioStreamDefntn.ElementAt(selectedIndex - 1));
                audioStreamDefntnTable.SelectedIndex = prevIndex;
            }
            ViewModel.MoveUp = -1;
            // Set focus to the DataGrid
            audioStreamDefntnTable.Focus();
        }

        /// <summary>
        /// Moves the selected stream one row down. The two collections are bounds-checked
        /// separately, and issorted records whether either of them moved. On the last row nothing
        /// moves and the selection stays where it is.
        /// </summary>
        private void Move_Next(object sender, System.Windows.RoutedEventArgs e)
        {
            if (audioStreamDefntnTable.SelectedItem == null)
            {
                return;
            }
            bool issorted = false;
            var selectedIndex = audioStreamDefntnTable.SelectedIndex;
            if (selectedIndex != -1 && selectedIndex < ViewModel.TableAudioStreamDefntn.Count - 1)
            {
                ViewModel.TableAudioStreamDefntn.Move(selectedIndex, selectedIndex + 1);
                issorted = true;
            }
            if (selectedIndex != -1 && selectedIndex < ViewModel.TableAudioStreamAssngmnt.Count - 1)
            {
                ViewModel.TableAudioStreamAssngmnt.Move(selectedIndex, selectedIndex + 1);
                issorted = true;
            }
            if (issorted)
            {
                // MoveDown carries the original index of the moved row while the move is reported,
                // and is reset to -1 afterwards, like MoveUp.
                ViewModel.MoveDown = selectedIndex;
                var nextIndex = ViewModel.TableAudioStreamDefntn.IndexOf(ViewModel.TableAudioStreamDefntn.ElementAt(selectedIndex + 1));
                audioStreamDefntnTable.SelectedIndex = nextIndex;
            }
            ViewModel.MoveDown = -1;
            // Set focus to the DataGrid
            audioStreamDefntnTable.Focus();
        }

        /// <summary>
        /// Lets the user pick one JSON file, starting in the folder remembered under
        /// AudioStreamFolderName. On OK the folder is stored for next time and the path is passed
        /// to the view model through ImportStream; Cancel changes nothing.
        /// </summary>
        private void Import_Stream(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openfiledialog = new System.Windows.Forms.OpenFileDialog();
            openfiledialog.Multiselect = false;
            openfiledialog.Filter = "JSON File (*.json)|*.json";
            openfiledialog.InitialDirectory = FolderHistoryHelper.ReadLastUsedFolder(FolderHistoryHelper.AudioStreamFolderName);
            if (openfiledialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                FolderHistoryHelper.UpdateLastUsedFolder(
                                FolderHistoryHelper.AudioStreamFolderName,
                                System.IO.Path.GetDirectoryName(openfiledialog.FileName)
                            );
                ViewModel.ImportStream = openfiledialog.FileName;
            }
        }

        /// <summary>
        /// Counterpart of Import_Stream for saving: proposes AudioStream as the file name,
        /// remembers the chosen folder and passes the full path through ExportStream.
        /// </summary>
        private void Export_Stream(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Forms.SaveFileDialog savefileDialog = new System.Windows.Forms.SaveFileDialog();
            savefileDialog.FileName = "AudioStream";
            savefileDialog.Filter = "JSON File (*.json)|*.json";
            savefileDialog.InitialDirectory = FolderHistoryHelper.ReadLastUsedFolder(FolderHistoryHelper.AudioStreamFolderName);
            if (savefileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                FolderHistoryHelper.UpdateLastUsedFolder(
                                FolderHistoryHelper.AudioStreamFolderName,
                                System.IO.Path.GetDirectoryName(savefileDialog.FileName)
                            );
                ViewModel.ExportStream = savefileDialog.FileName;
            }
        }

        /// <summary>
        /// Single exit point for this control's alerts; when no handler is attached, the message is
        /// dropped.
        /// </summary>
        private void OutputMessage(string sMessage)
        {
            // Check if there are any subscribers
            OnOutputMessageReceived?.Invoke(sMessage);
        }

        /// <summary>
        /// Saves the stream dialog. The mode is chosen by comparing the button caption with
        /// AddStream_CAPs, which the open handlers set. Add mode never closes the dialog, so
        /// several streams can be added in a row; edit mode replaces the selected row in place and
        /// then closes the dialog.
        /// </summary>
        private void AddSave_Stream(object sender, System.Windows.RoutedEventArgs e)
        {
            if (ViewModel.Txtstreamaddbtn == Properties.Resources.AddStream_CAPs)
            {
                // Initial per-source flags for a new assignment row, one per entry in
                // CmbStreamSourceMain: tblist1 is all false and tblist2 all true. They fill the
                // same constructor positions that the edit branch fills from checkboxvalues and
                // Enblcheckboxvalues, and each new row gets its own copies.
                List<bool> tblist1 = new List<bool>();
                List<bool> tblist2 = new List<bool>();
                for (int i = 0; i < ViewModel.CmbStreamSourceMain.Count; i++)
                {
                    tblist1.Add(false);
                    tblist2.Add(true);
                }
                // The first stream is added with the typed ID and name unchanged because nothing
                // can clash with them. It is skipped when CmbStreamSource is empty, since the new
                // assignment row takes CmbStreamSource[0] as its source.
                if (ViewModel.TableAudioStreamDefntn.Count == 0)
                {
                    if (ViewModel.CmbStreamSource.Count > 0)
                    {
                        ViewModel.TableAudioStreamDefntn.Add(new StreamConfigViewModel.AudioStreamDefntnTable(ViewModel.TxtAddID, ViewModel.TxtAddName, ViewModel.SItemSampleRate, ViewModel.SItemDataWidth, ViewModel.CntNoofChannels, ViewModel.ChannelsToSkipValue));
                        ViewModel.TableAudioStreamAssngmnt.Add(new StreamConfigViewModel.AudioStreamAssngmntTable(ViewModel.TxtAddID, ViewModel.TxtAddName,
                        ViewModel.CmbStreamSource[0], new List<bool>(tblist1), new List<bool>(tblist2)));
                        ViewModel.TxtAddName = ViewModel.TxtAddName;
                        // AddStream is set to a DeepCopy of the view model's streamdef after both
                        // rows exist.
                        ViewModel.AddStream = ViewModel.streamdef.DeepCopy();
                    }
                    return;
                }
                else
                {
                    // A clashing ID is not rejected but replaced by the highest ID plus one: with
                    // IDs 0, 1 and 4 present and 1 typed, the new stream gets 5. A clashing name
                    // is rejected instead, with the AlertStreamID message and no row added. Max
                    // always has rows here, because the empty case returned above.
                    List<StreamConfigViewModel.AudioStreamDefntnTable> similarIDModeData = ViewModel.TableAudioStreamDefntn
                                            .Where(c => c.streamId == ViewModel.TxtAddID).ToList();

                    List<StreamConfigViewModel.AudioStreamDefntnTable> similarNameModeData = ViewModel.TableAudioStreamDefntn
                                .Where(c => c.streamName == ViewModel.TxtAddName).ToList();

                    uint maxvalue = ViewModel.TableAudioStreamDefntn.Max(i => i.streamId);

                    uint addID = 0;
                    string streamAddName = Properties.Resources.AddStreamUi_DefaultAudioName;
                    if (similarIDModeData.Count > 0)
                    {
                        addID = maxvalue + 1;
                    }
                    else
                    {
                        addID = ViewModel.TxtAddID;
                    }
                    // Names are compared with ==, so matching is exact and case-sensitive.
                    if (similarNameModeData.Count > 0)
                    {
                        OutputMessage(Properties.Resources.AlertStreamID);
                        return;
                    }
                    else
                    {
                        if (ViewModel.CmbStreamSource.Count > 0)
                        {
                            streamAddName = ViewModel.TxtAddName;
                            ViewModel.TableAudioStreamDefntn.Add(new StreamConfigViewModel.AudioStreamDefntnTable(addID, streamAddName, ViewModel.SItemSampleRate, ViewModel.SItemDataWidth, ViewModel.CntNoofChannels, ViewModel.ChannelsToSkipValue));
                            ViewModel.TableAudioStreamAssngmnt.Add(new StreamConfigViewModel.AudioStreamAssngmntTable(addID, streamAddName,
                            ViewModel.CmbStreamSource[0], new List<bool>(tblist1), new List<bool>(tblist2)));
                            // TxtAddID is left at the ID actually used, so the dialog shows the
                            // assigned ID. A second save with the same name is rejected by the
                            // name check.
                            ViewModel.TxtAddID = addID;
                            ViewModel.TxtAddName = ViewModel.TxtAddName;
                            ViewModel.AddStream = ViewModel.streamdef.DeepCopy();
                        }
                    }
                }
            }
            else
            {
                // Edit mode replaces the selected grid row. A name clash is allowed only when the
                // first row with that name has the edited stream's own ID, which lets a stream be
                // saved under its unchanged name.
                int updatestreamindex = audioStreamDefntnTable.SelectedIndex;
                List<StreamConfigViewModel.AudioStreamDefntnTable> similarmodeData = ViewModel.TableAudioStreamDefntn
                                            .Where(c => c.streamName == ViewModel.TxtAddName).ToList();
                string updateStreamName = ViewModel.TxtAddName;
                if (similarmodeData.Count > 0)
                {
                    if (similarmodeData[0].streamId == ViewModel.TxtAddID)
                    {
                        updateStreamName = ViewModel.TxtAddName;
                    }
                    else
                    {
                        OutputMessage(Properties.Resources.AlertStreamID);
                        return;
                    }
                }
                else
                {
                    updateStreamName = ViewModel.TxtAddName;
                }
                // The in-place replacement is done as remove, append, then Move from the end back
                // to the old index, so the row keeps its position. Editing row 1 of three removes
                // it, appends the new row at index 2 and moves it back to 1.
                ViewModel.TableAudioStreamDefntn.RemoveAt(updatestreamindex);
                ViewModel.TableAudioStreamDefntn.Add(new StreamConfigViewModel.AudioStreamDefntnTable(ViewModel.TxtAddID, updateStreamName, ViewModel.SItemSampleRate, ViewModel.SItemDataWidth, ViewModel.CntNoofChannels, ViewModel.ChannelsToSkipValue));
                ViewModel.TableAudioStreamDefntn.Move(ViewModel.TableAudioStreamDefntn.Count() - 1, updatestreamindex);
                // The assignment row is looked up by ID before it is removed, because its source
                // and both flag lists carry over into the rebuilt row; only the ID and name come
                // from the dialog.
                List<StreamConfigViewModel.AudioStreamAssngmntTable> dataStreamAssngsmnt = ViewModel.TableAudioStreamAssngmnt.Where(c => c.streamId == ViewModel.TxtAddID).ToList();
                ViewModel.TableAudioStreamAssngmnt.RemoveAt(updatestreamindex);
                List<bool> list1 = new List<bool>();
                // Both flag lists are copied into new List instances, so the rebuilt row does not
                // share lists with the removed one.
                List<bool> list2 = new List<bool>(dataStreamAssngsmnt.FirstOrDefault()?.Enblcheckboxvalues);
                for (int i = 0; i < dataStreamAssngsmnt[0].checkboxvalues.Count(); i++)
                {
                    list1.Add(dataStreamAssngsmnt[0].checkboxvalues[i]);
                }
                ViewModel.TableAudioStreamAssngmnt.Add(new StreamConfigViewModel.AudioStreamAssngmntTable(ViewModel.TxtAddID, ViewModel.TxtAddName, dataStreamAssngsmnt[0].streamSource, list1, list2));
                ViewModel.TableAudioStreamAssngmnt.Move(ViewModel.TableAudioStreamAssngmnt.Count() - 1, updatestreamindex);

                // Position carries the edited index, and Stream a DeepCopy of streamdef, to the
                // view model. The combo box counters restart at -1 because both grids are
                // refreshed next.
                ViewModel.Position = updatestreamindex;
                ViewModel.Stream = ViewModel.streamdef.DeepCopy();
                iPrimaryAssngmntSelectedIndex = -1;
                iSecondaryAssngmntSelectedIndex = -1;
                audioStreamAssngmntTable.Items.Refresh();
                audioStreamAssngmntTableChk.Items.Refresh();
                // The dialog is found by its Name among all application windows, and the first
                // match is closed; this ends the ShowDialog call in Edit_Stream or
                // EditStream_MouseDoubleClick.
                foreach (Window window in System.Windows.Application.Current.Windows)
                {
                    if (window.Name == "AddStreamWindow")
                    {
                        window.Close();
                        break;
                    }
                }
            }
        }

        // Audio Streams Assignments
        // Source Listeners

        private void HandleAudioStreamAssngmntViewSwitch()
        {
            // The view model switches the assignment view by name, then both assignment grids
            // redraw their rows so they show the new state.
            ViewModel.fnViewByNameAssignment();
            audioStreamAssngmntTable.Items.Refresh();
            audioStreamAssngmntTableChk.Items.Refresh();
        }

        private void AudioStreamAssngmnt_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            // Update the column header for the specified column index
            // Check if the auto-generated column corresponds to the StreamNum property
            if (e.Column.Header.ToString() == "streamId")
            {
                e.Column.Header = Properties.Resources.AudioStreamAssignment_StreamID;
                e.Column.MinWidth = 215;
                e.Column.CellStyle = this.Resources["AudioStreamAssng"] as Style;
            }
            if (e.Column.Header.ToString() == "streamName")
            {
                e.Cancel = true;
            }
            if (e.Column.Header.ToString() == "streamHex")
            {
                // The generated streamHex column is cancelled here, but the PropertyName test
                // below still adds the replacement columns during the same event.
                e.Cancel = true;
            }
            if (e.PropertyName == "StreamFsStr")
            {
                e.Cancel = true;
            }
            if (e.PropertyName == "StreamDataWidthStr")
            {
                e.Cancel = true;
            }
            if (e.PropertyName == "streamHex")
            {
                // Create a DataGridTemplateColumn
                DataGridTemplateColumn templateColumn = new DataGridTemplateColumn();
                templateColumn.Header = Properties.Resources.AudioStreamAssignment_Sink;
                templateColumn.MinWidth = 115;
                templateColumn.CanUserResize = true;
                // The grid that receives the new columns follows ChkViewByNameAssignment. The
                // by-name view uses audioStreamAssngmntTableChk with headers from
                // CmbStreamSourceMain; the other view uses audioStreamAssngmntTable with headers
                // from CmbStreamSource.
                if (ViewModel.ChkViewByNameAssignment)
                {
                    templateColumn.CellStyle = this.Resources["StreamAssngWithNames"] as Style;
                    audioStreamAssngmntTableChk.Columns.Add(templateColumn);
                }
                else
                {
                    templateColumn.CellStyle = this.Resources["StreamAssng"] as Style;
                    audioStreamAssngmntTable.Columns.Add(templateColumn);
                }


                // The checkbox count comes from the same list that the loop below uses for
                // headers, so the header index never runs past its list.
                int iSourceCount = ViewModel.ChkViewByNameAssignment ? ViewModel.CmbStreamSourceMain.Count() : ViewModel.CmbStreamSource.Count();
                var dynamicStyle = this.Resources["ToggleAudioStreamAssng"] as Style;
                // Event setters are added to the shared ToggleAudioStreamAssng style only while it
                // has exactly two setters. After the first pass it has four, so later column
                // generations do not attach StreamAssng_CheckBoxChanged again.
                if (dynamicStyle.Setters.Count == 2)
                {
                    dynamicStyle.Setters.Add(new EventSetter(ToggleButton.CheckedEvent, new RoutedEventHandler(StreamAssng_CheckBoxChanged)));
                    dynamicStyle.Setters.Add(new EventSetter(ToggleButton.UncheckedEvent, new RoutedEventHandler(StreamAssng_CheckBoxChanged)));
                }
                for (int i = 0; i < iSourceCount; i++)
                {
                    DataGridCheckBoxColumn checkBoxColumn = new DataGridCheckBoxColumn();
                    // Width is 535 shared by integer division across the sources; for example, 4
                    // sources give 133 each. With no sources the loop does not run, so nothing is
                    // divided by zero.
                    checkBoxColumn.Width = 535 / iSourceCount;
                    DataTrigger trigger = new DataTrigger
                    {
                        Binding = new Binding("streamId"), //key property
                        Value = string.Empty
                    };
                    Setter setter = new Setter(IsEnabledProperty, false);
                    trigger.Setters.Add(setter);
                    // Column i binds two-way to checkboxvalues[i] and writes back on every click,
                    // so flag i of a row belongs to the i-th source in header order.
                    var dynamicbinding = new Binding("checkboxvalues[" + i.ToString() + "]");
                    dynamicbinding.Mode = BindingMode.TwoWay;
                    dynamicbinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                    checkBoxColumn.Binding = dynamicbinding;


                    checkBoxColumn.ElementStyle = dynamicStyle;
                    if (ViewModel.ChkViewByNameAssignment)
                    {
                        checkBoxColumn.Header = ViewModel.CmbStreamSourceMain[i].ToString();
                        audioStreamAssngmntTableChk.Columns.Add(checkBoxColumn);
                    }
                    else
                    {
                        checkBoxColumn.Header = ViewModel.CmbStreamSource[i].ToString();
                        audioStreamAssngmntTable.Columns.Add(checkBoxColumn);
                    }
                }
                // Restarting both counters at -1 makes the next combo box selection events target
                // rows 0, 1, 2 and so on again.
                iPrimaryAssngmntSelectedIndex = -1;
                iSecondaryAssngmntSelectedIndex = -1;
                audioStreamAssngmntTable.Items.Refresh();
                audioStreamAssngmntTableChk.Items.Refresh();
            }
        }

        /// <summary>
        /// Writes a clicked assignment checkbox back into checkboxvalues, then asks the view model
        /// to update that row's destinations. The flag index is the position of the first column
        /// whose header text equals the cell's header, minus the two leading columns. For example,
        /// the third source column sits at index 4 and sets flag 2.
        /// </summary>
        private void StreamAssng_CheckBoxChanged(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = (CheckBox)sender;

            // Walks up the visual tree from the checkbox to its cell and row. The row's GetIndex
            // is used directly as the index into TableAudioStreamAssngmnt.
            DataGridCell cell = fnFetchVisualTreefromFramework.FindParent<DataGridCell>(checkBox);
            DataGridRow row = fnFetchVisualTreefromFramework.FindParent<DataGridRow>(checkBox);
            int index = row.GetIndex();
            if (ViewModel.ChkViewByNameAssignment)
            {
                // Matching is by header text, so two sources with the same display name both
                // resolve to the first of those columns.
                if (audioStreamAssngmntTableChk.Columns.Any(x => x.Header.ToString() == cell.Column.Header.ToString()))
                {
                    int headerindex = audioStreamAssngmntTableChk.Columns.IndexOf(audioStreamAssngmntTableChk.Columns.FirstOrDefault(x => x.Header.ToString() == cell.Column.Header.ToString()));
                    ViewModel.TableAudioStreamAssngmnt[index].checkboxvalues[headerindex - 2] = checkBox.IsChecked.Value;
                }
            }
            else
            {
                if (audioStreamAssngmntTable.Columns.Any(x => x.Header.ToString() == cell.Column.Header.ToString()))
                {
                    int headerindex = audioStreamAssngmntTable.Columns.IndexOf(audioStreamAssngmntTable.Columns.FirstOrDefault(x => x.Header.ToString() == cell.Column.Header.ToString()));
                    ViewModel.TableAudioStreamAssngmnt[index].checkboxvalues[headerindex - 2] = checkBox.IsChecked.Value;
                }
            }
            ViewModel.updateStreamDest(index);
        }
        /// <summary>
        /// Lets outside code select a row of audioStreamAssngmntTable by position.
        /// </summary>
        public void UpdateSelectedIndex(int pos)
        {
            audioStreamAssngmntTable.SelectedIndex = pos;
        }
        /// <summary>
        /// Handles a source combo box inside an assignment row. The enclosing row gives the stream
        /// index and the combo box's SelectedIndex gives the new source index; both are passed to
        /// updateStreamSource. A combo box that is not inside a row is ignored.
        /// </summary>
        private void AudioStreamAssngmnt_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            DataGridRow row = fnFetchVisualTreefromFramework.FindParent<DataGridRow>(comboBox);
            if (row != null)
            {
                int index = row.GetIndex();
                ViewModel.updateStreamSource(index, comboBox.SelectedIndex);
            }
        }

        // Cmb Box - Selection Changed Events

        int iPrimaryAssngmntSelectedIndex = -1;
        /// <summary>
        /// Handles selection changes of the source combo boxes in audioStreamAssngmntTable without
        /// looking up the combo box's own row. Instead, iPrimaryAssngmntSelectedIndex counts
        /// events: while it is below the last row, each event takes the next row, and after that
        /// the grid's SelectedIndex is used. With three rows and the counter at -1, events go to
        /// rows 0, 1 and 2, and then to the selected row. The counter returns to -1 wherever the
        /// grids are refreshed.
        /// </summary>
        private void AudioStreamAssngmnt_ComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox combobox = (ComboBox)sender;
            if (combobox == null || combobox.SelectedItem == null)
            {
                return;
            }
            int iTargetRowIndex = -1;
            // Increment the index
            if (iPrimaryAssngmntSelectedIndex >= (audioStreamAssngmntTable.Items.Count - 1))
            {
                iTargetRowIndex = audioStreamAssngmntTable.SelectedIndex;
            }
            else
            {
                iTargetRowIndex = ++iPrimaryAssngmntSelectedIndex;
            }
            if (iTargetRowIndex > -1)
            {
                // Only a source whose name matches a header at column index 2 or higher is
                // processed. A name with no matching column makes FirstOrDefault return null,
                // IndexOf gives -1, and the event is skipped.
                if (audioStreamAssngmntTable.Columns.IndexOf(audioStreamAssngmntTable.Columns.FirstOrDefault(c => c.Header.ToString() == combobox.SelectedItem.ToString())) > 1)
                {
                    // ContainerFromIndex returns null for a row without a generated container; in
                    // that case the event changes nothing.
                    DataGridRow rowcontainer = audioStreamAssngmntTable.ItemContainerGenerator.ContainerFromIndex(iTargetRowIndex) as DataGridRow;
                    if (rowcontainer != null)
                    {
                        // In the target row, the checkbox of the chosen source is disabled and its
                        // flag cleared, while every other source checkbox is enabled again.
                        for (int j = 2; j < audioStreamAssngmntTable.Columns.Count; j++)
                        {
                            DataGridCell cell = FetchDataGridCell(audioStreamAssngmntTable, rowcontainer, j);
                            if (audioStreamAssngmntTable.Columns[j].Header.ToString() == combobox.SelectedItem.ToString())
                            {
                                cell.IsEnabled = false;
                                var currentval = ViewModel.TableAudioStreamAssngmnt[iTargetRowIndex].checkboxvalues;
                                currentval[j - 2] = false;
                                ViewModel.TableAudioStreamAssngmnt[iTargetRowIndex].checkboxvalues = currentval;
                            }
                            else
                            {
                                cell.IsEnabled = true;
                            }
                        }
                        // The view model receives the new source index only after the cells and
                        // flags are updated.
                        ViewModel.updateStreamSource(iTargetRowIndex, combobox.SelectedIndex);
                    }
                }
            }
        }
        int iSecondaryAssngmntSelectedIndex = -1;
        /// <summary>
        /// Same row-counting scheme for the by-name grid audioStreamAssngmntTableChk, driven by
        /// iSecondaryAssngmntSelectedIndex. Unlike the primary handler, it only updates cells and
        /// flags and does not call updateStreamSource.
        /// </summary>
        private void AudioStreamAssngmntWithNamesTable_ComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox combobox = (ComboBox)sender;
            if (combobox == null || combobox.SelectedItem == null)
            {
                return;
            }
            int iTargetRowIndex = -1;
            //if last index reached
            if (iSecondaryAssngmntSelectedIndex >= (audioStreamAssngmntTableChk.Items.Count - 1))
            {
                iTargetRowIndex = audioStreamAssngmntTableChk.SelectedIndex;
            }
            else
            {
                iTargetRowIndex = ++iSecondaryAssngmntSelectedIndex;
            }
            if (iTargetRowIndex > -1)
            {
                if (audioStreamAssngmntTableChk.Columns.IndexOf(audioStreamAssngmntTableChk.Columns.FirstOrDefault(c => c.Header.ToString() == combobox.SelectedItem.ToString())) > 1)
                {
                    DataGridRow rowcontainer = audioStreamAssngmntTableChk.ItemContainerGenerator.ContainerFromIndex(iTargetRowIndex) as DataGridRow;
                    if (rowcontainer != null)
                    {
                        for (int j = 2; j < audioStreamAssngmntTableChk.Columns.Count; j++)
                        {
                            DataGridCell cell = FetchDataGridCell(audioStreamAssngmntTableChk, rowcontainer, j);
                            if (audioStreamAssngmntTableChk.Columns[j].Header.ToString() == combobox.SelectedItem.ToString())
                            {
                                cell.IsEnabled = false;
                                var currentval = ViewModel.TableAudioStreamAssngmnt[iTargetRowIndex].checkboxvalues;
                                currentval[j - 2] = false;
                                ViewModel.TableAudioStreamAssngmnt[iTargetRowIndex].checkboxvalues = currentval;
                            }
                            else
                            {
                                cell.IsEnabled = true;
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Returns the cell at a given column of a row container, or null. If the row has no cells
        /// presenter yet, its template is applied first. If the cell container is not generated,
        /// the grid scrolls that row and column into view and asks once more.
        /// </summary>
        static DataGridCell FetchDataGridCell(DataGrid grd, DataGridRow rowContainer, int column)
        {
            if (rowContainer != null)
            {
                DataGridCellsPresenter presenter = FindVisualChild<DataGridCellsPresenter>(rowContainer);
                if (presenter == null)
                {
                    rowContainer.ApplyTemplate();
                    presenter = FindVisualChild<DataGridCellsPresenter>(rowContainer);
                }
                if (presenter != null)
                {
                    DataGridCell cell = presenter.ItemContainerGenerator.ContainerFromIndex(column) as DataGridCell;
                    if (cell == null)
                    {
                        // Scrolling lets the DataGrid generate the cell container, which is why
                        // the second ContainerFromIndex call can succeed.
                        grd.ScrollIntoView(rowContainer, grd.Columns[column]);
                        cell = presenter.ItemContainerGenerator.ContainerFromIndex(column) as DataGridCell;
                    }
                    return cell;
                }
            }
            return null;
        }

        /// <summary>
        /// Depth-first search in visual child order that returns the first descendant of type T,
        /// testing each child before searching inside it. Returns null for a null start or when
        /// nothing matches.
        /// </summary>
        public static T FindVisualChild<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        return (T)child;
                    }
                    T childItem = FindVisualChild<T>(child);
                    if (childItem != null) return childItem;
                }
            }
            return null;
        }

        // DataTunnelConfiguration
        private void DataTunnelConfigure_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            // Update the column header for the specified column index
            // Check if the auto-generated column corresponds to the StreamNum property
            if (e.Column.Header.ToString() == "tunnelID")
            {
                // The tunnel grid keeps its generated tunnelID, tunnelName, downslots and upslots
                // columns, renamed and sized. This matches the tunnel handlers below, which treat
                // column index 4 onward as source flags and ignore indexes 0 to 3.
                e.Column.Header = Properties.Resources.DataTunnelConfig_TunnelNumber;
                e.Column.CellStyle = this.Resources["DataTunnelConfigTable"] as Style;
                e.Column.Width = 50;
            }
            if (e.Column.Header.ToString() == "tunnelName")
            {
                e.Column.Header = Properties.Resources.DataTunnelConfigure_TunnelName;
                e.Column.CellStyle = this.Resources["AudioStreamAssng"] as Style;
                e.Column.Width = 250;
            }
            if (e.Column.Header.ToString() == "AudioStreamGroups")
            {
                e.Cancel = true;
            }
            if (e.Column.Header.ToString() == "downslots")
            {
                e.Column.Header = Properties.Resources.DataTunnelConf_DownSlots;
                e.Column.Width = 90;
                e.Column.CellStyle = this.Resources["DataTunnelConfigTable"] as Style;
            }
            if (e.Column.Header.ToString() == "upslots")
            {
                e.Column.Header = Properties.Resources.DataTunnelConf_UpSlots;
                e.Column.Width = 90;
                e.Column.CellStyle = this.Resources["DataTunnelConfigTable"] as Style;
            }
            if (e.Column.Header.ToString() == "other_lookup")
            {
                // The generated other_lookup column is dropped, like AudioStreamGroups, but its
                // PropertyName test below still builds the source checkbox columns during the same
                // event.
                e.Cancel = true;
            }
            if (e.PropertyName == "other_lookup")
            {
                // Adds one checkbox column per source, each 150 wide and bound two-way to
                // checkboxvaluest[i]. Header text follows ChkViewByNameDataTunnel, but unlike the
                // assignment grids, both views add their columns to the same
                // dataTunnelConfigTable.
                int iSourceCount = ViewModel.ChkViewByNameDataTunnel ? ViewModel.CmbStreamSourceMain.Count() : ViewModel.CmbStreamSource.Count();
                var dynamicStyle = this.Resources["TableDataTunnelConfig"] as Style;
                // The CheckBoxChanged event setters are attached only while the style has two
                // setters or fewer; once it has more, no further setters are added.
                if (dynamicStyle.Setters.Count <= 2)
                {
                    dynamicStyle.Setters.Add(new EventSetter(ToggleButton.CheckedEvent, new RoutedEventHandler(CheckBoxChanged)));
                    dynamicStyle.Setters.Add(new EventSetter(ToggleButton.UncheckedEvent, new RoutedEventHandler(CheckBoxChanged)));
                }
                for (int i = 0; i < iSourceCount; i++)
                {
                    DataGridCheckBoxColumn checkBoxColumn = new DataGridCheckBoxColumn();
                    checkBoxColumn.Width = 150;
                    var dynamicbinding = new Binding("checkboxvaluest[" + i.ToString() + "]");
                    dynamicbinding.Mode = BindingMode.TwoWay;
                    dynamicbinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                    checkBoxColumn.Binding = dynamicbinding;
                    checkBoxColumn.ElementStyle = dynamicStyle;
                    if (ViewModel.ChkViewByNameDataTunnel)
                    {
                        checkBoxColumn.Header = ViewModel.CmbStreamSourceMain[i].ToString();
                        dataTunnelConfigTable.Columns.Add(checkBoxColumn);
                    }
                    else
                    {
                        checkBoxColumn.Header = ViewModel.CmbStreamSource[i].ToString();
                        dataTunnelConfigTable.Columns.Add(checkBoxColumn);
                    }
                }
            }
        }
        /// <summary>
        /// In every tunnel row, disables the source column of each source whose name contains the
        /// ChannelNodeABSRHVal resource text, or whose neighbours pass
        /// fnFetchCmbSrcFullDuplexStatus. Source i maps to column i + 4.
        /// </summary>
        private void fnAllowUpdateEnabledStatus()
        {
            for (int iSrcIndex = 0; iSrcIndex < ViewModel.CmbStreamSourceMain.Count(); iSrcIndex++)
            {
                if (ViewModel.CmbStreamSourceMain[iSrcIndex].Contains(Properties.Resources.ChannelNodeABSRHVal) || fnFetchCmbSrcFullDuplexStatus(iSrcIndex + 4))
                {
                    int iColumnIndex = iSrcIndex + 4;
                    for (int rowindex = 0; rowindex < dataTunnelConfigTable.Items.Count; rowindex++)
                    {
                        // A row without a container is brought into view after a layout pass so
                        // that a container exists before the cell is fetched. A cell that still
                        // cannot be found is left unchanged.
                        DataGridRow rowcontainer = dataTunnelConfigTable.ItemContainerGenerator.ContainerFromIndex(rowindex) as DataGridRow;
                        if (rowcontainer == null)
                        {
                            dataTunnelConfigTable.UpdateLayout();
                            dataTunnelConfigTable.ScrollIntoView(dataTunnelConfigTable.Items[rowindex]);
                            rowcontainer = dataTunnelConfigTable.ItemContainerGenerator.ContainerFromIndex(rowindex) as DataGridRow;
                            DataGridCell cell = FetchDataGridCell(dataTunnelConfigTable, rowcontainer, iColumnIndex);
                            if (cell != null)
                            {
                                cell.IsEnabled = false;
                            }
                        }
                        else
                        {
                            DataGridCell cell = FetchDataGridCell(dataTunnelConfigTable, rowcontainer, iColumnIndex);
                            if (cell != null)
                            {
                                cell.IsEnabled = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes a tunnel column index (source index plus 4) and checks the neighbouring sources
        /// for the ChannelNodeABSRHVal text. The first source checks only the next one, the last
        /// source (column count + 3) checks only the previous one, and any other source needs both
        /// neighbours to match. With five sources, column 6 is source 2 and checks sources 1 and 3.
        /// </summary>
        private bool fnFetchCmbSrcFullDuplexStatus(int value)
        {
            bool blReslt = false;
            if (value - 4 == 0)
            {
                if (ViewModel.CmbStreamSourceMain[value - 4 + 1].Contains(Properties.Resources.ChannelNodeABSRHVal))
                {
                    blReslt = true;
                }
            }
            else if (value == (ViewModel.CmbStreamSourceMain.Count() + 3))
            {
                if (ViewModel.CmbStreamSourceMain[value - 4 - 1].Contains(Properties.Resources.ChannelNodeABSRHVal))
                {
                    blReslt = true;
                }
            }
            else
            {
                if (ViewModel.CmbStreamSourceMain[value - 4 + 1].Contains(Properties.Resources.ChannelNodeABSRHVal) && ViewModel.CmbStreamSourceMain[value - 4 - 1].Contains(Properties.Resources.ChannelNodeABSRHVal))
                {
                    blReslt = true;
                }
            }
            return blReslt;
        }

        /// <summary>
        /// Handles a tunnel checkbox and keeps each source column checkable in one tunnel at a
        /// time. Checking disables that column in every other realized row; unchecking enables it
        /// in all realized rows. The flag is then written to checkboxvaluest of the selected row,
        /// and the view model updates the participating nodes. Any exception is caught and
        /// discarded, so a failure leaves the table as far as the handler got.
        /// </summary>
        private void CheckBoxChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                // Get the checkbox
                CheckBox checkBox = (CheckBox)sender;
                int currowidx = -1;
                // Get the associated dataGridCell
                var dataGridCell = (checkBox.Parent as DataGridCell);
                // The row comes from the grid's SelectedIndex, not from the checkbox's own row,
                // and the column comes from DisplayIndex. Columns 0 to 3 hold the tunnel fields
                // and are ignored.
                currowidx = dataTunnelConfigTable.SelectedIndex;

                int iColumnIndex = dataGridCell.Column.DisplayIndex;
                if (currowidx > -1 && iColumnIndex > 3)
                {
                    if (checkBox.IsChecked.Value)
                    {
                        for (int rowindex = 0; rowindex < dataTunnelConfigTable.Items.Count; rowindex++)
                        {
                            DataGridRow rowcontainer = dataTunnelConfigTable.ItemContainerGenerator.ContainerFromIndex(rowindex) as DataGridRow;
                            if (rowcontainer != null)
                            {
                                DataGridCell cell = FetchDataGridCell(dataTunnelConfigTable, rowcontainer, iColumnIndex);
                                if (rowindex != currowidx)
                                {
                                    cell.IsEnabled = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int rowindex = 0; rowindex < dataTunnelConfigTable.Items.Count; rowindex++)
                        {
                            DataGridRow rowcontainer = dataTunnelConfigTable.ItemContainerGenerator.ContainerFromIndex(rowindex) as DataGridRow;
                            if (rowcontainer != null)
                            {
                                DataGridCell cell = FetchDataGridCell(dataTunnelConfigTable, rowcontainer, iColumnIndex);
                                cell.IsEnabled = true;
                            }
                        }
                    }
                    // The flag index is the column minus 4; for example, a click in column 5 sets
                    // checkboxvaluest[1].
                    ViewModel.TableDataTunnelConfig[currowidx].checkboxvaluest[iColumnIndex - 4] = checkBox.IsChecked.Value;
                    // Display Stream Destinations based on Tunnel
                    ViewModel.UpdateParticipatingNodes(currowidx);
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Callback for the view model's UpdateDataTunnelColumns event. It sets IsEnabled on one
        /// tunnel cell, realizing the row first when it has no container. Negative rows and the
        /// four tunnel field columns are ignored, and exceptions are discarded.
        /// </summary>
        private void fnEnblDsblColumns(int iRowIdx, int iColumnIdx, bool blevnt)
        {
            try
            {
                if (iRowIdx > -1 && iColumnIdx > 3)
                {
                    DataGridRow rowcontainer = dataTunnelConfigTable.ItemContainerGenerator.ContainerFromIndex(iRowIdx) as DataGridRow;
                    if (rowcontainer == null)
                    {
                        dataTunnelConfigTable.UpdateLayout();
                        dataTunnelConfigTable.ScrollIntoView(dataTunnelConfigTable.Items[iRowIdx]);
                        rowcontainer = dataTunnelConfigTable.ItemContainerGenerator.ContainerFromIndex(iRowIdx) as DataGridRow;
                        DataGridCell cell = FetchDataGridCell(dataTunnelConfigTable, rowcontainer, iColumnIdx);
                        if (cell != null)
                        {
                            cell.IsEnabled = blevnt;
                        }
                    }
                    else
                    {
                        DataGridCell cell = FetchDataGridCell(dataTunnelConfigTable, rowcontainer, iColumnIdx);
                        if (cell != null)
                        {
                            cell.IsEnabled = blevnt;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Relabels every source column from index 4 on with the current source names, taken from
        /// CmbStreamSourceMain or CmbStreamSource according to ChkViewByNameDataTunnel. The headers
        /// thus follow the view toggle without rebuilding the columns.
        /// </summary>
        private void GenerateTunnelName(object sender, RoutedEventArgs e)
        {
            if (ViewModel.ChkViewByNameDataTunnel)
            {
                for (int i = 4; i < dataTunnelConfigTable.Columns.Count; i++)
                {
                    dataTunnelConfigTable.Columns[i].Header = ViewModel.CmbStreamSourceMain[i - 4].ToString();
                }
            }
            else
            {
                for (int i = 4; i < dataTunnelConfigTable.Columns.Count; i++)
                {
                    dataTunnelConfigTable.Columns[i].Header = ViewModel.CmbStreamSource[i - 4].ToString();
                }
            }
        }

        /// <summary>
        /// Opens the tunnel dialog in add mode. It is built like the stream dialog but from the
        /// AddDataTunnelUi resource and named AddDataTunnelWindow, and its fields keep the values
        /// left by the last save. AddSave_Tunnel recognises add mode by the AddStream_CAPs caption,
        /// the same resource the stream dialog uses.
        /// </summary>
        private void Add_Tunnel(object sender, RoutedEventArgs e)
        {
            Window window = new Window
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Name = "AddDataTunnelWindow",
                Height = 300,
                Width = 400,
                Background = Brushes.Transparent,
                AllowsTransparency = true,
                ResizeMode = ResizeMode.NoResize,
                WindowStyle = System.Windows.WindowStyle.None,
                Content = this.Resources["AddDataTunnelUi"] as UserControl
            };

            window.DataContext = this.ViewModel;
            ViewModel.EnblAddTunnelID = true;
            ViewModel.Txttunneladdbtn = Properties.Resources.AddStream_CAPs;
            window.ShowDialog();
        }

        /// <summary>
        /// Opens the tunnel dialog in edit mode with the selected row's ID, name and slot counts.
        /// EnblAddTunnelID is false, so the ID stays the row's own, and AddSave_Tunnel uses it to
        /// find the row's flags.
        /// </summary>
        private void Edit_Tunnel(object sender, RoutedEventArgs e)
        {
            if (dataTunnelConfigTable.SelectedItem == null)
            {
                return;
            }
            var selectedItem = dataTunnelConfigTable.SelectedItem;
            Window window = new Window
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Name = "AddDataTunnelWindow",
                Height = 300,
                Width = 400,
                Background = Brushes.Transparent,
                AllowsTransparency = true,
                ResizeMode = ResizeMode.NoResize,
                WindowStyle = System.Windows.WindowStyle.None,
                Content = this.Resources["AddDataTunnelUi"] as UserControl
            };

            ViewModel.TxtTunnelAddID = ((StreamConfigViewModel.DataTunnelConfigTable)selectedItem).tunnelID;
            ViewModel.TxtAddTunnelName = ((StreamConfigViewModel.DataTunnelConfigTable)selectedItem).tunnelName;
            ViewModel.CntNoofDownslots = ((StreamConfigViewModel.DataTunnelConfigTable)selectedItem).downslots;
            ViewModel.CntNoofUpslots = ((StreamConfigViewModel.DataTunnelConfigTable)selectedItem).upslots;
            ViewModel.EnblAddTunnelID = false;
            ViewModel.Txttunneladdbtn = Properties.Resources.EditStream_CAPs;
            window.DataContext = ViewModel;
            window.ShowDialog();
        }

        /// <summary>
        /// Double-click copy of Edit_Tunnel; a change to one has to be repeated in the other.
        /// </summary>
        private void EditTunnel_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (dataTunnelConfigTable.SelectedItem == null)
            {
                return;
            }
            var selectedItem = dataTunnelConfigTable.SelectedItem;
            Window window = new Window
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Name = "AddDataTunnelWindow",
                Height = 300,
                Width = 400,
                Background = Brushes.Transparent,
                AllowsTransparency = true,
                ResizeMode = ResizeMode.NoResize,
                WindowStyle = System.Windows.WindowStyle.None,
                Content = this.Resources["AddDataTunnelUi"] as UserControl
            };

            ViewModel.TxtTunnelAddID = ((StreamConfigViewModel.DataTunnelConfigTable)selectedItem).tunnelID;
            ViewModel.TxtAddTunnelName = ((StreamConfigViewModel.DataTunnelConfigTable)selectedItem).tunnelName;
            ViewModel.CntNoofDownslots = ((StreamConfigViewModel.DataTunnelConfigTable)selectedItem).downslots;
            ViewModel.CntNoofUpslots = ((StreamConfigViewModel.DataTunnelConfigTable)selectedItem).upslots;
            ViewModel.EnblAddTunnelID = false;
            ViewModel.Txttunneladdbtn = Properties.Resources.EditStream_CAPs;
            window.DataContext = ViewModel;
            window.ShowDialog();
        }

        /// <summary>
        /// Removes the selected tunnel row and reports its index through DeleteTunnel. When the
        /// table becomes empty, the dialog fields go back to ID 0 and the default tunnel name.
        /// </summary>
        private void Delete_Tunnel(object sender, System.Windows.RoutedEventArgs e)
        {
            if (dataTunnelConfigTable.SelectedItem == null)
            {
                return;
            }
            var selectedIndex = dataTunnelConfigTable.SelectedIndex;
            if (selectedIndex >= 0)
            {
                ViewModel.TableDataTunnelConfig.RemoveAt(selectedIndex);
                ViewModel.DeleteTunnel = selectedIndex;
            }

            if (ViewModel.TableDataTunnelConfig.Count == 0)
            {
                ViewModel.TxtTunnelAddID = 0;
                ViewModel.TxtAddTunnelName = Properties.Resources.AddDataTunnelUi_TunnelName;
            }
            // Set focus to the DataGrid
            dataTunnelConfigTable.Focus();
        }

        /// <summary>
        /// Saves the tunnel dialog. In add mode a duplicate ID becomes the highest ID plus one, and
        /// each new tunnel starts with one false source flag per source, and at least three.
        /// </summary>
        private void AddSave_Tunnel(object sender, RoutedEventArgs e)
        {
            uint addID;
            if (ViewModel.Txttunneladdbtn == Properties.Resources.AddStream_CAPs)
            {
                // The first tunnel gets the typed ID and a name made of the typed name plus "_"
                // plus the ID; for example, name Tunnel with ID 0 becomes Tunnel_0.
                if (ViewModel.TableDataTunnelConfig.Count == 0)
                {
                    ViewModel.TableDataTunnelConfig.Add(new StreamConfigViewModel.DataTunnelConfigTable(ViewModel.TxtTunnelAddID, ViewModel.TxtAddTunnelName + "_" + ViewModel.TxtTunnelAddID.ToString(), ViewModel.CntNoofDownslots, ViewModel.CntNoofUpslots, Enumerable.Repeat(false, Math.Max(3, ViewModel.CmbStreamSourceMain.Count())).ToList()));
                }
                else
                {
                    List<StreamConfigViewModel.DataTunnelConfigTable> similarIDModeData = ViewModel.TableDataTunnelConfig
                                            .Where(c => c.tunnelID == ViewModel.TxtTunnelAddID).ToList();

                    List<StreamConfigViewModel.DataTunnelConfigTable> similarNameModeData = ViewModel.TableDataTunnelConfig
                                .Where(c => c.tunnelName == ViewModel.TxtAddTunnelName).ToList();

                    uint maxvalue = ViewModel.TableDataTunnelConfig.Max(i => i.tunnelID);
                    addID = 0;
                    string streamAddName = Properties.Resources.AddDataTunnelUi_TunnelName;
                    if (similarIDModeData.Count > 0)
                    {
                        addID = maxvalue + 1;
                    }
                    else
                    {
                        addID = ViewModel.TxtTunnelAddID;
                    }
                    // Unlike streams, a clashing tunnel name is not rejected but rebuilt from the
                    // text before the first underscore plus the resolved ID. For example, Tunnel_0
                    // saved with resolved ID 3 becomes Tunnel_3.
                    if (similarNameModeData.Count > 0)
                    {
                        streamAddName = ViewModel.TxtAddTunnelName.Split('_')[0] + "_" + addID.ToString();
                    }
                    else
                    {
                        streamAddName = ViewModel.TxtAddTunnelName;
                    }
                    ViewModel.TableDataTunnelConfig.Add(new StreamConfigViewModel.DataTunnelConfigTable(addID, streamAddName, ViewModel.CntNoofDownslots, ViewModel.CntNoofUpslots, Enumerable.Repeat(false, Math.Max(3, ViewModel.CmbStreamSourceMain.Count())).ToList()));
                    ViewModel.TxtTunnelAddID = addID;
                }
                // The name field is reset to its prefix plus "_" plus TxtTunnelAddID for the next
                // add. After a first tunnel Tunnel_0 with ID 0, saving again clashes on both ID
                // and name, so the second tunnel becomes ID 1 named Tunnel_1, and the field shows
                // Tunnel_1.
                ViewModel.TxtAddTunnelName = ViewModel.TxtAddTunnelName.Split('_')[0] + "_" + ViewModel.TxtTunnelAddID.ToString();
                ViewModel.CntNoofDownslots = ViewModel.CntNoofDownslots;
                ViewModel.CntNoofUpslots = ViewModel.CntNoofUpslots;
                // AddTunnel receives a DeepCopy of _tunnelConfig once the new row is in the table.
                ViewModel.AddTunnel = ViewModel._tunnelConfig.DeepCopy();
            }
            else
            {
                // Edit mode works like the stream edit. A name used by a tunnel with a different
                // ID is rejected with AlertTunnelID. Otherwise the row is rebuilt at the end and
                // moved back to its old index, keeping a copy of its source flags, which are
                // looked up by ID before the removal.
                int updatetunnelindex = dataTunnelConfigTable.SelectedIndex;
                List<StreamConfigViewModel.DataTunnelConfigTable> similarmodeData = ViewModel.TableDataTunnelConfig
                                            .Where(c => c.tunnelName == ViewModel.TxtAddTunnelName).ToList();
                string updateStreamName = ViewModel.TxtAddTunnelName;
                if (similarmodeData.Count > 0)
                {
                    if (similarmodeData[0].tunnelID == ViewModel.TxtTunnelAddID)
                    {
                        updateStreamName = ViewModel.TxtAddTunnelName;
                    }
                    else
                    {
                        OutputMessage(Properties.Resources.AlertTunnelID);
                        return;
                    }
                }
                else
                {
                    updateStreamName = ViewModel.TxtAddTunnelName;
                }
                List<StreamConfigViewModel.DataTunnelConfigTable> dataTunnelAssngsmnt = ViewModel.TableDataTunnelConfig.Where(c => c.tunnelID == ViewModel.TxtTunnelAddID).ToList();
                ViewModel.TableDataTunnelConfig.RemoveAt(updatetunnelindex);
                List<bool> list1 = new List<bool>();
                for (int i = 0; i < dataTunnelAssngsmnt[0].checkboxvaluest.Count(); i++)
                {
                    list1.Add(dataTunnelAssngsmnt[0].checkboxvaluest[i]);
                }
                ViewModel.TableDataTunnelConfig.Add(new StreamConfigViewModel.DataTunnelConfigTable(ViewModel.TxtTunnelAddID, updateStreamName, ViewModel.CntNoofDownslots, ViewModel.CntNoofUpslots, list1));
                ViewModel.TableDataTunnelConfig.Move(ViewModel.TableDataTunnelConfig.Count() - 1, updatetunnelindex);
                // Position and a DeepCopy of _tunnelConfig in Tunnel tell the view model which row
                // changed; the dialog is then closed by its Name.
                ViewModel.Position = updatetunnelindex;
                ViewModel.Tunnel = ViewModel._tunnelConfig.DeepCopy();
                foreach (Window window in System.Windows.Application.Current.Windows)
                {
                    if (window.Name == "AddDataTunnelWindow")
                    {
                        window.Close();
                        break;
                    }
                }
            }
        }

        // Audio Stream Assignment Reset
        private void AudioStreamAssngmntReset()
        {
            // Dispatcher.Invoke runs the clear synchronously on this control's UI thread, so the
            // view model may raise delTrigEvent from another thread. The AutoGeneratingColumn
            // handler adds the flag columns again the next time the grids generate columns.
            this.Dispatcher.Invoke(() =>
            {
                audioStreamAssngmntTable.Columns.Clear();
                audioStreamAssngmntTableChk.Columns.Clear();
            });
        }

        // Data Tunnel Config Settings Window
        private void DataTunnelConfigureReset()
        {
            // Same thread handling for the tunnel grid, whose flag columns are rebuilt by
            // DataTunnelConfigure_AutoGeneratingColumn.
            this.Dispatcher.Invoke(() =>
            {
                dataTunnelConfigTable.Columns.Clear();
            });
        }

        // Dialog Box - Blue window
        // Close Windows
        private void StreamCloseConfig(object sender, RoutedEventArgs e)
        {
            // Closes the stream dialog, found by its window Name; if none is open, nothing
            // happens.
            foreach (Window window in System.Windows.Application.Current.Windows)
            {
                if (window.Name == "AddStreamWindow")
                {
                    window.Close();
                    break;
                }
            }
        }

        /// <summary>
        /// Closes the tunnel dialog in the same way, matching the name AddDataTunnelWindow.
        /// </summary>
        private void TunnelCloseConfig(object sender, RoutedEventArgs e)
        {
            foreach (Window window in System.Windows.Application.Current.Windows)
            {
                if (window.Name == "AddDataTunnelWindow")
                {
                    window.Close();
                    break;
                }
            }
        }

        /// <summary>
        /// The dialog is borderless, so pressing on its header panel calls DragMove on it. This
        /// handler only moves the window named AddStreamWindow. The base call first runs the
        /// control's own OnMouseLeftButtonDown.
        /// </summary>
        private void DockPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            foreach (Window window in System.Windows.Application.Current.Windows)
            {
                if (window.Name == "AddStreamWindow")
                {
                    window.DragMove();
                    break;
                }
            }
        }

        /// <summary>
        /// Cancel closes the stream dialog the same way as StreamCloseConfig, and no row in the
        /// tables is added or changed.
        /// </summary>
        private void StreamCancelConfig(object sender, RoutedEventArgs e)
        {
            foreach (Window window in System.Windows.Application.Current.Windows)
            {
                if (window.Name == "AddStreamWindow")
                {
                    window.Close();
                    break;
                }
            }
        }

        /// <summary>
        /// Only forwards to the control's OnMouseLeftButtonDown; no window is moved.
        /// </summary>
        private void DockPanel_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
        }

        // View By Name Toggle
        private void ViewByNameAssignment_Click(object sender, RoutedEventArgs e)
        {
            // The view toggle decides which assignment grid gets the flag columns, so both combo
            // box counters restart at -1 and both grids redraw their rows.
            iSecondaryAssngmntSelectedIndex = -1;
            iPrimaryAssngmntSelectedIndex = -1;
            audioStreamAssngmntTable.Items.Refresh();
            audioStreamAssngmntTableChk.Items.Refresh();
        }

        // Action Buttons
        // Calculate Button
        private void A2BButtonCalculate_Click(object sender, RoutedEventArgs e)
        {
            // Calculation and download are carried out entirely by the view model.
            ViewModel.CalculateNow();
        }

        private void A2BButtonDownload_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.DownloadNow();
        }

        private void A2BButtonOptimized_Click(object sender, RoutedEventArgs e)
        {
            // Setting ButtonOptimize to 1 is the only thing this click does; ButtonDefault is
            // handled the same way below.
            ViewModel.ButtonOptimize = 1;
        }

        private void A2BButtonDefault_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.ButtonDefault = 1;
        }

        // Speacial Events on Each Individual Tabs
        private void Tabcontrol_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from nested selectors such as the combo boxes and data
            // grids inside the tabs, so only events raised by a TabControl itself are examined.
            if (e.Source is TabControl)
            {
                if ((e.AddedItems[0] as TabItem).Name == "DataTunnelConfiguration")
                {
                }
            }
        }

        private void DataTunnelConfigure_Loaded(object sender, RoutedEventArgs e)
        {
            // Once the tunnel area has loaded, the view model is asked to update the tunnel
            // columns.
            ViewModel.UpdateTunnelColumns();
        }
    }




}
