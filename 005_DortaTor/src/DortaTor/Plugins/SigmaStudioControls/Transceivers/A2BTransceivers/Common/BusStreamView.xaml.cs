/*
 * Draws a node's upstream and downstream slot grids and its TDM pin rows as WPF elements built in
 * code. It colours them from the view model's stream table and crossbar map, and turns clicks,
 * context-menu choices and drags back into view-model notifications. Three view-model events
 * (node, table, grid values) are moved onto the UI thread and either rebuild the bus grids, add
 * pin rows, or refresh pin-row contents. Every grid column is a Border in row 1 wrapping a
 * StackPanel of one Label plus byte rectangles, followed by a number Label in row 0, always added
 * in that pair order. Fields such as moveBorder, dragAndDropBorder, panel, UpStackPanel and
 * DnStackPanel carry state from a mouse press or right-click to the later drop or menu click, and
 * nodePart, set while colouring, decides which mouse handlers and cursors columns get.
 */
using A2bControls.Transceiver;
using A2bControls.Transceiver.BaseViewModels;
using DortaTor.A2bSdk.Api;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Data;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Common
{
    /// <summary>
    /// Interaction logic for BusStreamView.xaml
    /// </summary>
    public partial class BusStreamView : UserControl
    {
        private ResColorClass colorMap { get; set; }
        /// <summary>
        /// Created in the constructor and set as DataContext; every rebuild reads slot sizes, the
        /// stream table, node policy and crossbar map from it, and every user action is reported
        /// back through its NotifyCrossBarViewPropertyChanged.
        /// </summary>
        public BaseStreamViewModel busstreamViewModel { get; set; }

        /// <summary>
        /// Rectangles per column in the upstream and downstream grids; the defaults of 4 are
        /// replaced on each UpdateGridValues by the view model's slot sizes shifted right by 3.
        /// </summary>
        public int UpMaxSlot = 4;
        public int DnMaxSlot = 4;
        /// <summary>
        /// Number of columns built in each bus grid: each pass of the build loop adds two 20-unit
        /// rows and one column, so a bus grid gets 32 columns and 64 row definitions.
        /// </summary>
        public int StreamByteSlot = 32;
        /// <summary>
        /// TDMGrid is reassigned for every pin row that TDMSlotDisplay builds, so
        /// DynamicUpdateGridColumn always adds to the newest row; UpStreamGrid and DownStreamGrid
        /// are replaced on each UpdateGridValues.
        /// </summary>
        public Grid TDMGrid;
        public Grid UpStreamGrid;
        public Grid DownStreamGrid;
        /// <summary>
        /// True after showBytes and false after showTDM; columns and rectangles created later read
        /// it so new elements match the view currently shown.
        /// </summary>
        private Boolean enableByteView;
        /// <summary>
        /// Set by Rx_Down_Right_click: UpStackPanel is the clicked column's panel and DnStackPanel
        /// the panel of that grid's last column; UpdateGridWidth reads and moves both when a width
        /// is chosen.
        /// </summary>
        private StackPanel UpStackPanel { get; set; }
        private StackPanel DnStackPanel { get; set; }
        /// <summary>
        /// Raised only around TDMSlotDisplay calls in TDMChannelUpdateData, so
        /// DynamicUpdateGridColumn knows whether the column it builds belongs to an Rx or a Tx pin
        /// row.
        /// </summary>
        bool isTDMRxPinSelected;
        bool isTDMTxPinSelected;
        /// <summary>
        /// Derived in GridColorTableUpdate from the node's part number and checked with Contains
        /// when choosing cursors and handlers; bus columns are built before GridColorTableUpdate
        /// runs, so they see the value from the previous colouring, or the empty string the first
        /// time.
        /// </summary>
        String nodePart = "";
        /// <summary>
        /// dragAndDropBorder, panel, pinNumber and pinDirection are set by Rx_Down_Right and read
        /// by the menu click handlers; moveBorder holds the column pressed with the left button
        /// until dropBorder clears it.
        /// </summary>
        Border dragAndDropBorder;
        Border moveBorder;
        StackPanel panel;
        String pinNumber;
        String pinDirection;
        public BusStreamView()
        {
            // InitializeComponent runs first so SlotDock and DockGridDetails exist before any
            // view-model event can rebuild them.
            InitializeComponent();
            InitStreamData();
            busstreamViewModel = new BaseStreamViewModel();
            // PopulateNode builds TDM pin rows, PopulateTable rebuilds and colours the bus grids,
            // and UpdateGrid refreshes pin-row contents; each handler hops to the UI thread
            // through the Dispatcher.
            busstreamViewModel.PopulateNode += new BaseStreamViewModel.PopulateNodeResults(TDMChannelUpdate);
            this.DataContext = busstreamViewModel;
            busstreamViewModel.PopulateTable += new BaseStreamViewModel.PopulateGridResults(UpdateGridColor);
            busstreamViewModel.UpdateGrid += new BaseStreamViewModel.UpdateGridDetails(UpdateGridVals);
            colorMap = new ResColorClass();
        }


        private void InitStreamData()
        {


        }

        /// <summary>
        /// Dispatcher.Invoke runs RebuildGrid on the UI thread and waits for it, so the view model
        /// can raise PopulateTable from another thread; the caller stays blocked until both grids
        /// are rebuilt and coloured.
        /// </summary>
        public void UpdateGridColor()
        {
            this.Dispatcher.Invoke(new Action(RebuildGrid));
        }


        /// <summary>
        /// Same pattern for SetGridValues, which only relabels and recolours the pin rows already
        /// present in DockGridDetails.
        /// </summary>
        public void UpdateGridVals()
        {
            this.Dispatcher.Invoke(new Action(SetGridValues));
        }

       

        public void TDMChannelUpdate()
        {
            this.Dispatcher.Invoke(new Action(TDMChannelUpdateData));
        }

        /// <summary>
        /// Order matters: UpdateGridValues creates fresh UpStreamGrid and DownStreamGrid, and
        /// GridColorTableUpdate then finds their row-1 borders by column, clears the pin-row dock
        /// and sets nodePart.
        /// </summary>
        private void RebuildGrid()
        {
            UpdateGridValues();
            GridColorTableUpdate();
        }


        /// <summary>
        /// Sends a Reset notification; the "NA" strings and the zero slot are fixed placeholder
        /// arguments.
        /// </summary>
        private void resetExpression(object c, RoutedEventArgs e)
        {
            busstreamViewModel.NotifyCrossBarViewPropertyChanged("Reset", "NA", 0, "NA");
        }

        /// <summary>
        /// showBytes switches both bus grids to byte rectangles and showTDM returns them to the
        /// text labels; the flag is stored first so columns added later follow the same view.
        /// </summary>
        private void showBytes(object c, RoutedEventArgs e)
        {

            enableByteView = true;
            ByteView(enableByteView);
        }
        private void showTDM(object c, RoutedEventArgs e)
        {
            enableByteView = false;
            ByteView(enableByteView);
        }
        /// <summary>
        /// Walks every column of both bus grids and flips between the label (child 0) and the
        /// rectangles (children 1 onward). Borders are found by row 1 and column index, so First
        /// throws if a column has no border. A column with no rectangles never enters the inner
        /// loop, so its label keeps its current visibility. Nothing happens for a grid that has not
        /// been built yet.
        /// </summary>
        private void ByteView(Boolean c)
        {
            if (UpStreamGrid != null)
            {


                for (int i = 0; i < UpStreamGrid.ColumnDefinitions.Count; i++)
                {
                    var br = (Border)(((Grid)UpStreamGrid).Children.Cast<UIElement>().First(t => Grid.GetRow(t) == 1 && Grid.GetColumn(t) == i));
                    var panel = (StackPanel)br.Child;
                    for (int k = 1; k < panel.Children.Count; k++)
                    {
                        if (c == true)
                        {
                            panel.Children[k].Visibility = System.Windows.Visibility.Visible;
                            panel.Children[0].Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            panel.Children[k].Visibility = System.Windows.Visibility.Collapsed;
                            panel.Children[0].Visibility = Visibility.Visible;
                        }
                    }


                }
            }
            if (DownStreamGrid != null)
            {


                for (int i = 0; i < DownStreamGrid.ColumnDefinitions.Count; i++)
                {
                    var br = (Border)(((Grid)DownStreamGrid).Children.Cast<UIElement>().First(t => Grid.GetRow(t) == 1 && Grid.GetColumn(t) == i));
                    var panel = (StackPanel)br.Child;
                    for (int k = 1; k < panel.Children.Count; k++)
                    {
                        if (c == true)
                        {
                            panel.Children[k].Visibility = System.Windows.Visibility.Visible;
                            panel.Children[0].Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            panel.Children[k].Visibility = System.Windows.Visibility.Collapsed;
                            panel.Children[0].Visibility = Visibility.Visible;
                        }
                    }


                }
            }
        }

        /// <summary>
        /// Rebuilds both bus grids from scratch inside SlotDock, each followed by its caption
        /// label, giving the order up grid, caption, down grid, caption. Slot sizes are in bits and
        /// shifted right by 3 to get rectangles per column, e.g. an UpSlotSize of 24 gives 3
        /// rectangles and 32 gives 4.
        /// </summary>
        public void UpdateGridValues()
        {
            SlotDock.Children.Clear();
            UpMaxSlot = busstreamViewModel.UpSlotSize >> 3;
            DnMaxSlot = busstreamViewModel.DnSlotSize >> 3;
            UpStreamGrid = new Grid();
            UpStreamGrid.Tag = "UpStreamGrid";
            UpStreamGrid.Height = 40;
            UpStreamGrid.Width = double.NaN;
            Label lazy = new Label();
            lazy.Content = "UpStreamGrid";
            lazy.FontSize = 14;
            // DynamicUpdateGridColumn only places elements in rows 0 and 1, and those two 20-unit
            // rows fill the fixed 40-unit grid height.
            for (int i = 0; i < StreamByteSlot; i++)
            {
                RowDefinition rowDefinitionA = new RowDefinition();
                rowDefinitionA.Height = new GridLength(20);
                RowDefinition rowDefinitionB = new RowDefinition();
                rowDefinitionB.Height = new GridLength(20);
                UpStreamGrid.RowDefinitions.Add(rowDefinitionA);
                UpStreamGrid.RowDefinitions.Add(rowDefinitionB);
                DynamicUpdateGridColumn(UpMaxSlot, Constants.UpstreamGrid);

            }

            SlotDock.Children.Add(UpStreamGrid);
            SlotDock.Children.Add(lazy);
            DownStreamGrid = new Grid();
            DownStreamGrid.Tag = "DownStreamGrid";
            DownStreamGrid.Height = 40;
            DownStreamGrid.Width = double.NaN;
            Label lazy1 = new Label();
            lazy1.Content = "DownStreamGrid";
            lazy1.FontSize = 14;
            for (int i = 0; i < StreamByteSlot; i++)
            {
                RowDefinition rowDefinitionA = new RowDefinition();
                rowDefinitionA.Height = new GridLength(20);
                RowDefinition rowDefinitionB = new RowDefinition();
                rowDefinitionB.Height = new GridLength(20);
                DownStreamGrid.RowDefinitions.Add(rowDefinitionA);
                DownStreamGrid.RowDefinitions.Add(rowDefinitionB);
                DynamicUpdateGridColumn(DnMaxSlot, Constants.DownstreamGrid);

            }
            SlotDock.Children.Add(DownStreamGrid);
            SlotDock.Children.Add(lazy1);
        }



        private Border createBorderPanel()
        {
            return new Border
            {
                BorderBrush = new SolidColorBrush(Colors.White),
                BorderThickness = new Thickness(2),
                Background = Brushes.DimGray,
            };

        }

        /// <summary>
        /// The Tag keeps the grid type string; Rx_Down_Right_click and UpdateGridWidth compare it
        /// with the up and down grid constants to find the owning grid, and pass it back to
        /// DynamicUpdateGridColumn when a column must be appended.
        /// </summary>
        private StackPanel createStackPanel(String Tag)
        {

            return new StackPanel
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                Orientation = Orientation.Horizontal,
                Tag = Tag,
                VerticalAlignment = VerticalAlignment.Stretch,
            };
        }
        /// <summary>
        /// Child 0 of every column panel: it shows crossbar text in pin rows and is the element
        /// ByteView swaps with the rectangles.
        /// </summary>
        private Label createLabel()
        {
            return new Label
            {
                HorizontalContentAlignment = HorizontalAlignment.Center,
                MinWidth = 40,
                FontSize = 10,
                Content = "",
            };

        }
        /// <summary>
        /// One 10-by-20 rectangle per byte of a slot; the transparent fill lets the border's
        /// background colour show through.
        /// </summary>
        private Rectangle createRectangle()
        {

            return new Rectangle
            {
                Width = 10,
                Height = 20,
                StrokeThickness = 0.5,
                Stroke = Brushes.White,
                Margin = new Thickness(0, 0, 0, 0),
                Fill = Brushes.Transparent,
            };
        }

        /// <summary>
        /// Appends one column to the grid chosen by gridType and fills it with a row-1 Border (a
        /// panel holding a label and maxSlot rectangles) and then a row-0 number label. The type is
        /// matched with Contains in the order up, down, TDM, so the first match wins. The new
        /// column's index is ColumnDefinitions.Count - 1 after the add; it names and places the
        /// border, and other methods later find the border again by row 1 and that index.
        /// </summary>
        private void DynamicUpdateGridColumn(int maxSlot, string gridType)
        {
            ColumnDefinition columnDefinition = new ColumnDefinition();
            columnDefinition.Width = GridLength.Auto;
            if (gridType.Contains(Constants.UpstreamGrid))
            {
                UpStreamGrid.ColumnDefinitions.Add(columnDefinition);
            }
            else if (gridType.Contains(Constants.DownstreamGrid))
            {
                DownStreamGrid.ColumnDefinitions.Add(columnDefinition);
            }
            else if (gridType.Contains(Constants.TDMGrid))
            {
                TDMGrid.ColumnDefinitions.Add(columnDefinition);
            }
            Border border = createBorderPanel();
            StackPanel stackPanel = createStackPanel(gridType);

            Label label = createLabel();
            // Byte view hides the label and shows the rectangles; TDM columns always show the
            // label and never the rectangles, whatever the current view.
            if (enableByteView)
                label.Visibility = System.Windows.Visibility.Collapsed;
            if (gridType.Contains(Constants.TDMGrid))
                label.Visibility = System.Windows.Visibility.Visible;
            stackPanel.Children.Add(label);

            for (int x = 0; x < maxSlot; x++)
            {
                Rectangle rectangle = createRectangle();
                stackPanel.Children.Add(rectangle);
                if (!enableByteView)
                    rectangle.Visibility = System.Windows.Visibility.Collapsed;
                if (gridType.Contains(Constants.TDMGrid))
                    rectangle.Visibility = System.Windows.Visibility.Collapsed;
            }
            border.Child = stackPanel;
            border.SetValue(Grid.RowProperty, 1);
            // Border names are a direction prefix followed by the column index, e.g. the fourth
            // column gets Constants.Up + "3"; other methods read the first character as the
            // direction and Substring(1) as the slot index.
            if (gridType.Contains(Constants.UpstreamGrid))
            {
                if (nodePart.Contains(Constants.DA_Devices_ADAU1452))
                {
                    border.MouseRightButtonUp += new MouseButtonEventHandler(Rx_Down_Right_click);

                }
                border.Name = Constants.Up + (UpStreamGrid.ColumnDefinitions.Count - 1).ToString();
                border.SetValue(Grid.ColumnProperty, (UpStreamGrid.ColumnDefinitions.Count - 1));

                UpStreamGrid.Children.Add(border);

            }

            else if (gridType.Contains(Constants.DownstreamGrid))
            {
                if (nodePart.Contains(Constants.DA_Devices_ADAU1452))
                {


                    border.MouseRightButtonUp += new MouseButtonEventHandler(Rx_Down_Right_click);

                }
                border.Name = Constants.Down + (DownStreamGrid.ColumnDefinitions.Count - 1).ToString();
                border.SetValue(Grid.ColumnProperty, (DownStreamGrid.ColumnDefinitions.Count - 1));

                DownStreamGrid.Children.Add(border);

            }
            else if (gridType.Contains(Constants.TDMGrid))
            {
                // Rx pin-row borders take the Up prefix and Tx pin-row borders the Down prefix; Tx
                // columns also start light grey from resColorMap, while the rest keep the DimGray
                // default.
                if (isTDMRxPinSelected)
                    border.Name = Constants.Up + (TDMGrid.ColumnDefinitions.Count - 1).ToString();
                if (isTDMTxPinSelected)
                {
                    border.Name = Constants.Down + (TDMGrid.ColumnDefinitions.Count - 1).ToString();
                    border.Background = busstreamViewModel.resColorMap[Constants.lightGray] as SolidColorBrush;

                }
                // The border is newly created, so the removals find nothing and each of the four
                // handlers ends up attached once; for the matching part, only Rx pin rows accept
                // drops and also start drags.
                if (isTDMRxPinSelected && nodePart.Contains(Constants.DA_Devices_ADAU1452))
                {
                    border.DragEnter -= new DragEventHandler(Border_DragEnter);
                    border.Drop -= new DragEventHandler(drop);
                    border.MouseRightButtonUp -= new MouseButtonEventHandler(Rx_Down_Right);
                    border.MouseLeftButtonDown -= new MouseButtonEventHandler(Border_MouseLeftButtonDown);
                    border.MouseLeftButtonDown += new MouseButtonEventHandler(Border_MouseLeftButtonDown);
                    border.MouseRightButtonUp += new MouseButtonEventHandler(Rx_Down_Right);
                    border.DragEnter += new DragEventHandler(Border_DragEnter);
                    border.Drop += new DragEventHandler(drop);
                    border.AllowDrop = true;
                }
                // Tx pin rows get the context menu for one part constant and left-press dragging
                // for another; which branch applies depends on nodePart from the last
                // GridColorTableUpdate.
                if (nodePart.Contains(Constants.DA_Devices_ADAU1452) && isTDMTxPinSelected)
                {
                    border.MouseRightButtonUp += new MouseButtonEventHandler(Rx_Down_Right);
                }
                if (isTDMTxPinSelected && nodePart.Contains(Constants.ADAU1722))
                {
                    border.MouseLeftButtonDown += new MouseButtonEventHandler(Border_MouseLeftButtonDown);
                }


                border.SetValue(Grid.ColumnProperty, (TDMGrid.ColumnDefinitions.Count - 1));
                TDMGrid.Children.Add(border);
            }


            // The number label is added after the border, so Children.Count / 2 equals the new
            // column index: for the third column the count is 5 after the border is added, giving
            // 2. This keeps each column's border at child index 2 × column, which
            // GridColorTableUpdate relies on.
            Label label1 = new Label();
            label1.HorizontalAlignment = HorizontalAlignment.Stretch;
            label1.VerticalAlignment = VerticalAlignment.Stretch;
            label1.HorizontalContentAlignment = HorizontalAlignment.Center;
            label1.VerticalContentAlignment = VerticalAlignment.Center;
            label1.FontSize = 12;
            label1.Background = Brushes.Transparent;
            label1.SetValue(Grid.RowProperty, 0);


            if (gridType.Contains(Constants.UpstreamGrid))
            {
                label1.Content = (UpStreamGrid.Children.Count / 2).ToString();
                UpStreamGrid.Children.Add(label1);
                label1.SetValue(Grid.ColumnProperty, (UpStreamGrid.ColumnDefinitions.Count - 1));
            }

            else if (gridType.Contains(Constants.DownstreamGrid))
            {
                label1.Content = (DownStreamGrid.Children.Count / 2).ToString();
                DownStreamGrid.Children.Add(label1);
                label1.SetValue(Grid.ColumnProperty, (DownStreamGrid.ColumnDefinitions.Count - 1));
            }

            else if (gridType.Contains(Constants.TDMGrid))
            {
                label1.Content = (TDMGrid.Children.Count / 2).ToString();
                TDMGrid.Children.Add(label1);
                label1.SetValue(Grid.ColumnProperty, (TDMGrid.ColumnDefinitions.Count - 1));
            }
        }

        /// <summary>
        /// Reports no drop effect while a dragged border is over this one.
        /// </summary>
        private void Border_DragEnter(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.None;
        }
        /// <summary>
        /// Handles a drop on a pin-row border: the dragged border is made inert while dropBorder
        /// works, and dropBorder turns it back on at the end.
        /// </summary>
        private void drop(object sender, DragEventArgs e)
        {
            if (moveBorder != null)
            {
                moveBorder.IsHitTestVisible = false;
                moveBorder.IsEnabled = false;
                dropBorder(sender);
            }

        }
        /// <summary>
        /// Opens the context menu for a pin-row border. The border and its panel are kept in fields
        /// because the menu handlers receive the MenuItem as sender, not the border. pinNumber is
        /// the parent grid's Tag, the pin row name, and pinDirection is its first character.
        /// </summary>
        private void Rx_Down_Right(object sender, MouseButtonEventArgs e)
        {
            dragAndDropBorder = sender as Border;
            panel = (StackPanel)dragAndDropBorder.Child;
            ContextMenu cm = new ContextMenu();
            cm.Style = this.FindResource("{x:Static MenuItem.SeparatorStyleKey}") as Style;
            MenuItem mi = new MenuItem
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
                Style = this.FindResource("{x:Static MenuItem.SubmenuItemTemplateKey}") as Style,
                IsCheckable = true,

            };
            MenuItem mj = new MenuItem
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
                Style = this.FindResource("{x:Static MenuItem.SubmenuItemTemplateKey}") as Style,
                IsCheckable = true,
            };
            MenuItem mk = new MenuItem
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
                Style = this.FindResource("{x:Static MenuItem.SubmenuItemTemplateKey}") as Style,
                IsCheckable = true,
            };
            Grid grid = VisualTreeHelper.GetParent(dragAndDropBorder) as Grid;
            pinNumber = grid.Tag.ToString();
            pinDirection = pinNumber.Substring(0, 1);


            // Down-prefixed rows get one item wired to Mute; Up-prefixed rows get an item headed
            // Mute wired to Enter, plus an Invalid item wired to ResetEntry. A tag matching
            // neither prefix still opens a menu with one item that has no header.
            if (pinDirection == Constants.Down)
            {
                mi.Header = "Mute";
                mi.Click += new RoutedEventHandler(Mute);
            }
            if (pinDirection == Constants.Up)
            {
                mi.Header = "Invalid";
                mj.Header = "Mute";
                mi.Click += new RoutedEventHandler(ResetEntry);
                mj.Click += new RoutedEventHandler(Enter);
                cm.Items.Add(mj);
            }

            cm.Items.Add(mi);
            cm.IsOpen = true;
        }




        /// <summary>
        /// The slot number is parsed from the border name after its one-character prefix, and
        /// Convert throws if that suffix is not numeric; the notification carries the mute code,
        /// "NA", the slot and the pin row tag.
        /// </summary>
        private void Mute(object sender, RoutedEventArgs e)

        {
            Label l = ((Label)panel.Children[0]);
            uint currentSlot = Convert.ToUInt32(dragAndDropBorder.Name.Substring(1));
            busstreamViewModel.NotifyCrossBarViewPropertyChanged(Constants.mute, "NA", currentSlot, pinNumber);
        }
        private void Invalidclk(object sender, RoutedEventArgs e)
        {
            Label l = ((Label)panel.Children[0]);
            uint currentSlot = Convert.ToUInt32(dragAndDropBorder.Name.Substring(1));
            busstreamViewModel.NotifyCrossBarViewPropertyChanged(Constants.invalid, l.Content as string, currentSlot, pinNumber);
        }
        private void ReSelect(object sender, RoutedEventArgs e)
        {
            Label l = ((Label)panel.Children[0]);
            uint currentSlot = Convert.ToUInt32(dragAndDropBorder.Name.Substring(1));
            busstreamViewModel.NotifyCrossBarViewPropertyChanged(Constants.Reset, l.Content as string, currentSlot, pinNumber);
        }

        /// <summary>
        /// Restores a slot that ResetEntry cleared: the border turns light grey, and an empty or
        /// "NA" label is refilled from the text ResetEntry saved in the border Tag. The view model
        /// receives Enter with the slot index text and value 1; ResetEntry sends the same code with
        /// 0.
        /// </summary>
        private void Enter(object sender, RoutedEventArgs e)
        {
            Label l = ((Label)panel.Children[0]);
            BrushConverter bc = new BrushConverter();
            dragAndDropBorder.Background = busstreamViewModel.resColorMap[Constants.lightGray] as SolidColorBrush;
            if (l.Content == null || Convert.ToString(l.Content) == "NA")
            {
                l.Content = dragAndDropBorder.Tag;
            }
            busstreamViewModel.NotifyCrossBarViewPropertyChanged(Constants.Enter, dragAndDropBorder.Name.Substring(1), 1, pinNumber);

        }
        /// <summary>
        /// Saves the current label text in the border Tag before notifying, so a later Enter on the
        /// same border can put it back; the label itself is left unchanged here.
        /// </summary>
        private void ResetEntry(object sender, RoutedEventArgs e)
        {
            Label l = ((Label)panel.Children[0]);
            dragAndDropBorder.Tag = l.Content as string;
            busstreamViewModel.NotifyCrossBarViewPropertyChanged(Constants.Enter, dragAndDropBorder.Name.Substring(1), 0, pinNumber);

        }
        /// <summary>
        /// Prepares the width menu for a bus-grid column. DnStackPanel comes from the child at
        /// Children.Count - 2, which is the last column's border because that column's number label
        /// is always the final child. GridItemcount is the clicked column's rectangle count, its
        /// children minus the label.
        /// </summary>
        private void Rx_Down_Right_click(object sender, MouseButtonEventArgs e)
        {
            Border border = sender as Border;
            UpStackPanel = (StackPanel)border.Child;
            // UpStackPanel is the clicked panel even for downstream columns; its Tag decides which
            // grid's last column supplies DnStackPanel.
            if (UpStackPanel.Tag.Equals(Constants.UpstreamGrid))
            {
                Border upborder = (Border)UpStreamGrid.Children[UpStreamGrid.Children.Count - 2];
                DnStackPanel = (StackPanel)upborder.Child;
            }
            else if (UpStackPanel.Tag.Equals(Constants.DownstreamGrid))
            {
                Border downborder = (Border)DownStreamGrid.Children[DownStreamGrid.Children.Count - 2];
                DnStackPanel = (StackPanel)downborder.Child;
            }
            int GridItemcount = UpStackPanel.Children.Count - 1;
            int GridDnItemcount = DnStackPanel.Children.Count - 1;
            ContextMenu cm = new ContextMenu();
            cm.Style = this.FindResource("{x:Static MenuItem.SeparatorStyleKey}") as Style;
            MenuItem mi = new MenuItem
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
                Style = this.FindResource("{x:Static MenuItem.SubmenuItemTemplateKey}") as Style,
                IsCheckable = true,

            };
            mi.Header = 1;
            mi.Click += new RoutedEventHandler(oneitem);
            MenuItem mj = new MenuItem
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
                Style = this.FindResource("{x:Static MenuItem.SubmenuItemTemplateKey}") as Style,
                IsCheckable = true,
            };
            mj.Header = 2;
            mj.Click += new RoutedEventHandler(twoitem);
            MenuItem mk = new MenuItem
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
                Style = this.FindResource("{x:Static MenuItem.SubmenuItemTemplateKey}") as Style,
                IsCheckable = true,
            };
            mk.Header = 3;
            mk.Click += new RoutedEventHandler(threeitem);
            MenuItem ml = new MenuItem
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
                Style = this.FindResource("{x:Static MenuItem.SubmenuItemTemplateKey}") as Style,
                IsCheckable = true,
            };
            ml.Header = 4;
            ml.Click += new RoutedEventHandler(fouritem);
            // Shades the item equal to the current width, e.g. a column with 3 rectangles
            // highlights item 3; counts outside 1 to 4 shade nothing.
            if (GridItemcount == 4)
                ml.Background = Brushes.SlateGray;
            if (GridItemcount == 3)
                mk.Background = Brushes.SlateGray;
            if (GridItemcount == 2)
                mj.Background = Brushes.SlateGray;
            if (GridItemcount == 1)
                mi.Background = Brushes.SlateGray;
            cm.Items.Add(mi);
            cm.Items.Add(mj);
            cm.Items.Add(mk);
            cm.Items.Add(ml);
            cm.IsOpen = true;

        }

        /// <summary>
        /// Each menu item passes its fixed width to UpdateGridWidth, which works on the panels
        /// saved by Rx_Down_Right_click.
        /// </summary>
        private void oneitem(object sender, RoutedEventArgs e)
        {
            int GridWidth = 1;

            UpdateGridWidth(GridWidth);
        }

        private void fouritem(object sender, RoutedEventArgs e)
        {
            int GridWidth = 4;

            UpdateGridWidth(GridWidth);
        }

        private void threeitem(object sender, RoutedEventArgs e)
        {
            int GridWidth = 3;

            UpdateGridWidth(GridWidth);
        }

        private void twoitem(object sender, RoutedEventArgs e)
        {
            int GridWidth = 2;

            UpdateGridWidth(GridWidth);
        }

        /// <summary>
        /// Resizes the clicked column to GridWidth rectangles and gives the difference to, or takes
        /// it from, the grid's last column. GridItemcount is the absolute difference, e.g. widening
        /// a column from 2 to 4 gives 2; an unchanged width matches neither branch and does
        /// nothing.
        /// </summary>
        private void UpdateGridWidth(int GridWidth)
        {

            int GridItemcount = Math.Abs(GridWidth - (UpStackPanel.Children.Count - 1));

            // Widening adds the difference to the clicked column and then takes it back from the
            // last column.
            if (UpStackPanel.Children.Count - 1 < GridWidth)
            {
                for (int j = 0; j < GridItemcount; j++)
                {
                    Rectangle rectangle = createRectangle();
                    if (!enableByteView)
                        rectangle.Visibility = System.Windows.Visibility.Collapsed;
                    UpStackPanel.Children.Add(rectangle);

                }
                // If the last column holds exactly that many rectangles, the whole column is
                // removed: RemoveAt(Count - 2) takes its border, then the label that has moved
                // into the final place goes with RemoveAt(Count - 1), and its ColumnDefinition is
                // dropped.
                if (DnStackPanel.Children.Count - 1 == GridItemcount)
                {
                    if (UpStackPanel.Tag.Equals(Constants.UpstreamGrid))
                    {
                        UpStreamGrid.Children.RemoveAt(UpStreamGrid.Children.Count - 2);
                        UpStreamGrid.Children.RemoveAt(UpStreamGrid.Children.Count - 1);
                        UpStreamGrid.ColumnDefinitions.RemoveAt(UpStreamGrid.ColumnDefinitions.Count - 1);
                    }
                    else if (UpStackPanel.Tag.Equals(Constants.DownstreamGrid))
                    {
                        DownStreamGrid.Children.RemoveAt(DownStreamGrid.Children.Count - 2);
                        DownStreamGrid.Children.RemoveAt(DownStreamGrid.Children.Count - 1);
                        DownStreamGrid.ColumnDefinitions.RemoveAt(DownStreamGrid.ColumnDefinitions.Count - 1);
                    }
                }
                else if (DnStackPanel.Children.Count - 1 > GridItemcount)
                {
                    // If the last column holds more than needed, the difference is removed from it
                    // one rectangle at a time.
                    for (int k = 0; k < GridItemcount; k++)
                    {
                        DnStackPanel.Children.RemoveAt(DnStackPanel.Children.Count - 2);
                    }

                }
                else if (DnStackPanel.Children.Count - 1 < GridItemcount)
                {
                    // If the last column holds fewer than needed, it is emptied one rectangle at a
                    // time; once it has none, it is deleted, DnStackPanel moves to the new last
                    // column's border, and removal continues there.
                    for (int k = 0; k < GridItemcount; k++)
                    {
                        if (DnStackPanel.Children.Count - 1 == 0)
                        {
                            if (UpStackPanel.Tag.Equals(Constants.UpstreamGrid))
                            {
                                UpStreamGrid.Children.RemoveAt(UpStreamGrid.Children.Count - 2);
                                UpStreamGrid.Children.RemoveAt(UpStreamGrid.Children.Count - 1);
                                UpStreamGrid.ColumnDefinitions.RemoveAt(UpStreamGrid.ColumnDefinitions.Count - 1);
                                Border upborder = (Border)UpStreamGrid.Children[UpStreamGrid.Children.Count - 2];
                                DnStackPanel = (StackPanel)upborder.Child;
                            }
                            else if (UpStackPanel.Tag.Equals(Constants.DownstreamGrid))
                            {
                                DownStreamGrid.Children.RemoveAt(DownStreamGrid.Children.Count - 2);
                                DownStreamGrid.Children.RemoveAt(DownStreamGrid.Children.Count - 1);
                                DownStreamGrid.ColumnDefinitions.RemoveAt(DownStreamGrid.ColumnDefinitions.Count - 1);
                                Border downborder = (Border)DownStreamGrid.Children[DownStreamGrid.Children.Count - 2];
                                DnStackPanel = (StackPanel)downborder.Child;
                            }

                        }
                        DnStackPanel.Children.RemoveAt(DnStackPanel.Children.Count - 2);

                    }
                }
            }
            else if (UpStackPanel.Children.Count - 1 > GridWidth)
            {
                // Narrowing removes the difference from the clicked column and hands it to the
                // last column, filling it up to 4. Example: the clicked column drops from 4 to 1
                // (difference 3) while the last has 3; one rectangle fills it to 4, then a new
                // column is appended with the remaining 2.
                for (int j = 0; j < GridItemcount; j++)
                {
                    UpStackPanel.Children.RemoveAt(UpStackPanel.Children.Count - 2);

                }
                // A last column already at 4 takes nothing, so all freed rectangles go into one
                // new column appended through DynamicUpdateGridColumn, with the panel's Tag as the
                // grid type.
                if (DnStackPanel.Children.Count - 1 == 4)
                {
                    DynamicUpdateGridColumn(GridItemcount, UpStackPanel.Tag.ToString());
                    return;
                }
                for (int j = 0; j < GridItemcount; j++)
                {
                    if (DnStackPanel.Children.Count - 1 == 4)
                    {
                        DynamicUpdateGridColumn(GridItemcount - j, UpStackPanel.Tag.ToString());
                        return;
                    }
                    Rectangle rectangle = createRectangle();
                    if (!enableByteView)
                        rectangle.Visibility = System.Windows.Visibility.Collapsed;
                    DnStackPanel.Children.Add(rectangle);

                }
            }

        }

        /// <summary>
        /// Records the pressed border for a later drop or mouse-up. A drag starts only for the
        /// matching part and when the border shows the Hand cursor, which updateGridTable or
        /// SetGridValues set on enabled or mapped slots. DoDragDrop returns only when the drag
        /// ends, and the dragged data is the border itself.
        /// </summary>
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            moveBorder = sender as Border;
            if (nodePart.Contains(Constants.DA_Devices_ADAU1452) && moveBorder.Cursor == Cursors.Hand)
            {


                DragDrop.DoDragDrop(moveBorder, moveBorder, DragDropEffects.Copy);


            }
        }

        /// <summary>
        /// Bus-grid borders are given AllowDrop false, so a button release over them is handled
        /// here rather than through the Drop event.
        /// </summary>
        private void Border_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

            dropBorder(sender);
        }

        /// <summary>
        /// Resolves what the pressed border was dropped on and sends one notification. It first
        /// finds the enabled stream covering the pressed slot: a stream covers streamSlots slots
        /// starting at the number before '-' in streamBus, its direction must start with the
        /// border's prefix, and the last match wins. dropContent keeps Constants.lightGray when
        /// nothing matches, which marks "no stream".
        /// </summary>
        private void dropBorder(Object sender)
        {
            Border droppedon = sender as Border;
            StackPanel droppedonPanel = (StackPanel)droppedon.Child;
            Label droppedonLabel = (Label)droppedonPanel.Children[0];
            String dropContent = Constants.lightGray;

            if (moveBorder != null)
            {
                foreach (BaseStreamViewModel.StreamTable streamTable in busstreamViewModel.tableStream)
                {

                    foreach (int index in Enumerable.Range(Convert.ToInt32(streamTable.streamBus.Split('-')[0]), streamTable.streamSlots))

                    {

                        if (index == Convert.ToInt32(moveBorder.Name.Substring(1)) && streamTable.streamDirection.StartsWith(moveBorder.Name.Substring(0, 1)) && streamTable.streamStatus.Contains(Constants.enable))
                        {
                            dropContent = streamTable.streamName; ;
                        }
                    }
                }
                bool connectionHandled = false;
                // Accepted pairs are up to down, down to down, and TDM-Tx-prefixed to either down
                // or up, each judged by the first character of the two border names.
                if (((moveBorder.Name.Substring(0, 1).Contains(Constants.Up)) && (droppedon.Name.Substring(0, 1).Contains(Constants.Down))) || ((moveBorder.Name.Substring(0, 1).Contains(Constants.Down)) && (droppedon.Name.Substring(0, 1).Contains(Constants.Down))) || ((moveBorder.Name.Substring(0, 1).Contains(Constants.TDMTxPinRow)) && (droppedon.Name.Substring(0, 1).Contains(Constants.Down))) || ((moveBorder.Name.Substring(0, 1).Contains(Constants.TDMTxPinRow)) && (droppedon.Name.Substring(0, 1).Contains(Constants.Up))))
                {
                    if (dropContent != Constants.lightGray)
                    {
                        connectionHandled = true;
                        // For bus-grid sources the stream name is the pressed border's name,
                        // shifted back by the tunnel offset when the node is a tunnel source or
                        // sink; e.g. slot 6 with offset 4 and 2 slots becomes index 4. The
                        // notification carries the target slot and the target grid's Tag joined
                        // with the stream name.
                        if (moveBorder.Name.Substring(0, 1).Contains(Constants.Up)||moveBorder.Name.Substring(0, 1).Contains(Constants.Down))
                        {
                            string streamDirection = ((Grid)VisualTreeHelper.GetParent(droppedon)).Tag.ToString();
                            string StreamName = moveBorder.Name;
                            int node_bitset = 0;
                            if(busstreamViewModel.NodeStreamList != null)
                            {
                                if (busstreamViewModel.NodeStreamList.NodeTunnelInfo.tunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.ADI_A2B_TUNNEL_PARICIPENT_SRC || busstreamViewModel.NodeStreamList.NodeTunnelInfo.tunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.ADI_A2B_TUNNEL_PARICIPENT_SINK)
                                {
                                    if (moveBorder.Name.Substring(0, 1).Contains(Constants.Up))
                                    {
                                        int upoffset = busstreamViewModel.NodeStreamList.NodeTunnelInfo.tunnelInfo.tunnelstream.upOffset;
                                        int numUpSlots = busstreamViewModel.NodeStreamList.NodeTunnelInfo.tunnelInfo.tunnelstream.numUpSlots;
                                        node_bitset = CheckTunnelUpCommon(upoffset, numUpSlots, Convert.ToInt32(moveBorder.Name.Substring(1)));
                                        StreamName = Constants.Up + (Convert.ToInt32(moveBorder.Name.Substring(1)) - node_bitset).ToString();
                                    }

                                    if (moveBorder.Name.Substring(0, 1).Contains(Constants.Down))
                                    {
                                        int dwnoffset = busstreamViewModel.NodeStreamList.NodeTunnelInfo.tunnelInfo.tunnelstream.dwnOffset;
                                        int numDwnSlots = busstreamViewModel.NodeStreamList.NodeTunnelInfo.tunnelInfo.tunnelstream.numDwnSlots;
                                        node_bitset = CheckTunnelUpCommon(dwnoffset, numDwnSlots, Convert.ToInt32(moveBorder.Name.Substring(1)));
                                        StreamName = Constants.Down + (Convert.ToInt32(moveBorder.Name.Substring(1))-node_bitset).ToString();
                                    }

                                }

                            }

                            busstreamViewModel.NotifyCrossBarViewPropertyChanged(Constants.invertconn, StreamName , Convert.ToUInt32(droppedon.Name.Substring(1)), streamDirection + dropContent);
                        }
                        else if (moveBorder.Name.Substring(0, 1).Contains(Constants.TDMTxPinRow))
                        {
                            // For TDM-Tx sources the target label is filled at once with the first
                            // and last characters of the source row's Tag, a dash and the last
                            // character of the source border name; the source takes the target's
                            // colour, and Enter is sent with the target's Rxpin minus one.
                            string pinRow = ((Grid)VisualTreeHelper.GetParent(moveBorder)).Tag.ToString();
                            droppedonLabel.Content = (pinRow.Substring(0, 1) + pinRow.Substring(pinRow.Length - 1, 1) + "-" + moveBorder.Name.Substring(moveBorder.Name.Length - 1, 1));
                            moveBorder.Background = droppedon.Background;
                            busstreamViewModel.NotifyCrossBarViewPropertyChanged(Constants.Enter, moveBorder.Name, Convert.ToUInt32(droppedon.Name.Substring(1)), "TDMTX" + Convert.ToString(((BaseStreamViewModel)droppedon.DataContext).Rxpin - 1));
                        }
                    }


                }
                // When no connection was made, a source whose label starts with an Up or Down
                // prefix is treated as a tunnel request: both border names and their grids' Tags
                // are sent, each name and Tag joined by Constants.Space.
                if (!connectionHandled)
                {
                    panel = (StackPanel)moveBorder.Child;
                    Label moveStrmlabel = (Label)panel.Children[0];
                    if (Convert.ToString(moveStrmlabel.Content).Length > 0 && (moveStrmlabel.Content.ToString().Substring(0, 1).Contains(Constants.Up) || moveStrmlabel.Content.ToString().Substring(0, 1).Contains(Constants.Down)))
                    {
                        string movetunneltype = ((Grid)VisualTreeHelper.GetParent(moveBorder)).Tag.ToString();
                        string droptunneltype = ((Grid)VisualTreeHelper.GetParent(droppedon)).Tag.ToString();

                        busstreamViewModel.NotifyCrossBarViewPropertyChanged(Constants.enableTunnel, moveBorder.Name + Constants.Space + movetunneltype, 0, droppedon.Name + Constants.Space + droptunneltype);
                    }
                }
                // The border is turned back on and moveBorder cleared in every case, so the next
                // press starts fresh; if moveBorder was already null, nothing is sent.
                moveBorder.IsEnabled = true;
                moveBorder.IsHitTestVisible = true;
            }
            moveBorder = null;
        }

        /// <summary>
        /// Returns how many slots to subtract for a tunnel. Both values zero gives 0; both positive
        /// gives numUpSlots only for indices at or past upOffset; any other mix gives numUpSlots.
        /// Example: offset 4 with 2 slots gives 2 for index 6 and 0 for index 3, while offset 0
        /// with 3 slots gives 3 for every index.
        /// </summary>
        private int CheckTunnelUpCommon(int upOffset, int numUpSlots, int StreamState)
        {
            int node_bit_set = 0;
            if (upOffset != 0 || numUpSlots != 0)
            {
                if (upOffset > 0 && numUpSlots > 0)
                {
                    if (StreamState >= upOffset)
                    {
                        node_bit_set = numUpSlots;
                    }
                }
                else
                {
                    node_bit_set = numUpSlots;
                }

            }
            return node_bit_set;
        }

        /// <summary>
        /// Builds one pin row: a grid whose Tag and caption are the row name, with channelSize
        /// columns of channelUpdate / 8 rectangles each, added to DockGridDetails as grid then
        /// caption. SetGridValues reads the dock in exactly these pairs, so the order must stay.
        /// </summary>
        private void TDMSlotDisplay(int channelUpdate, int channelSize, string gridDirection)
        {
            TDMGrid = new Grid();
            TDMGrid.Tag = gridDirection;
            TDMGrid.Height = 40;
            TDMGrid.Width = double.NaN;
            Label streamLabel = new Label();
            streamLabel.Content = gridDirection;
            streamLabel.FontSize = 14;

            for (int i = 0; i < channelSize; i++)
            {
                RowDefinition rowDefinitionA = new RowDefinition();
                rowDefinitionA.Height = new GridLength(20);
                RowDefinition rowDefinitionB = new RowDefinition();
                rowDefinitionB.Height = new GridLength(20);
                TDMGrid.RowDefinitions.Add(rowDefinitionA);
                TDMGrid.RowDefinitions.Add(rowDefinitionB);
                DynamicUpdateGridColumn(channelUpdate / 8, Constants.TDMGrid);
            }

            DockGridDetails.Children.Add(TDMGrid);
            DockGridDetails.Children.Add(streamLabel);
        }

        /// <summary>
        /// Keeps only the digits of TdmVal and TdmChannelSize, so text containing the digits 1 and
        /// 6 parses to 16; Int32.Parse throws if no digit is present. TdmVal becomes each pin row's
        /// column count, and TdmChannelSize divided by 8 becomes each column's rectangle count.
        /// </summary>
        public void TDMChannelUpdateData()
        {

            Int32 txchannelUpdate = Int32.Parse(new string(busstreamViewModel.TdmVal.Where(char.IsDigit).ToArray()));
            Int32 txchannelSize = Int32.Parse(new string(busstreamViewModel.TdmChannelSize.Where(char.IsDigit).ToArray()));
            Int32 Rxpin = busstreamViewModel.Txpin;
            Int32 Txpin = busstreamViewModel.Rxpin;

            // The flag is raised only while one row is built, so DynamicUpdateGridColumn names and
            // wires that row's borders as Rx; the Tx loop does the same with its own flag, and Rx
            // rows reach the dock before Tx rows.
            for (int pinup = 0; pinup < Rxpin; pinup++)
            {
                isTDMRxPinSelected = true;
                TDMSlotDisplay(txchannelSize, txchannelUpdate, Constants.TDMRxPinRow + pinup.ToString());
                isTDMRxPinSelected = false;
            }
            for (int pinup = 0; pinup < Txpin; pinup++)
            {
				isTDMTxPinSelected = true;
				TDMSlotDisplay( txchannelSize,txchannelUpdate,  Constants.TDMTxPinRow + pinup.ToString());
				isTDMTxPinSelected = false;

            }
        }

        /// <summary>
        /// Resets and colours both bus grids from the stream table. It clears the pin-row dock
        /// first, so pin rows have to be built again after every table rebuild. nodePart is the
        /// part-number enum text after its last underscore with the final character dropped, e.g. a
        /// name ending in "_ABC1" gives "ABC".
        /// </summary>
        public void GridColorTableUpdate()
        {
            DockGridDetails.Children.Clear();
            String nodeType = busstreamViewModel.nodeProp.Policy.ePartNum.ToString().Split('_').Last();
            nodePart = nodeType.Remove(nodeType.Length - 1, 1);
            // Borders go back to DimGray, the marker updateGridTable checks before colouring. For
            // the matching part, bus borders get press and release handlers and refuse drops; for
            // the listed parts, the width-menu handler attached during building is removed, and
            // the upstream list names one more part than the downstream list.
            for (int colId = 0; colId < UpStreamGrid.ColumnDefinitions.Count; colId++)
            {
                var br = (Border)(((Grid)UpStreamGrid).Children.Cast<UIElement>().First(t => Grid.GetRow(t) == 1 && Grid.GetColumn(t) == colId));
                br.Background = Brushes.DimGray;
                if (nodePart.Contains(Constants.DA_Devices_ADAU1452))
                {
                    br.MouseLeftButtonUp += new MouseButtonEventHandler(Border_MouseLeftButtonUp);
                    br.MouseLeftButtonDown += new MouseButtonEventHandler(Border_MouseLeftButtonDown);
                    br.AllowDrop = false;
                }
                if (nodePart.Contains(Constants.ADAU1722) || nodePart.Contains(Constants.DA_Devices_ADAU1452) || nodePart.Contains(Constants.ADAU1772))
                {
                    br.MouseRightButtonUp -=new MouseButtonEventHandler(Rx_Down_Right_click);
                }
            }
            for (int colId = 0; colId < DownStreamGrid.ColumnDefinitions.Count; colId++)
            {
                var br2 = (Border)(((Grid)DownStreamGrid).Children.Cast<UIElement>().First(t => Grid.GetRow(t) == 1 && Grid.GetColumn(t) == colId));
                br2.Background = Brushes.DimGray;
                if (nodePart.Contains(Constants.DA_Devices_ADAU1452))
                {
                    br2.MouseLeftButtonUp += new MouseButtonEventHandler(Border_MouseLeftButtonUp);
                    br2.MouseLeftButtonDown += new MouseButtonEventHandler(Border_MouseLeftButtonDown);
                    br2.AllowDrop = false;
                }
                if (nodePart.Contains(Constants.ADAU1722) || nodePart.Contains(Constants.ADAU1772))
                {
                    br2.MouseRightButtonUp -= new MouseButtonEventHandler(Rx_Down_Right_click);
                }
            }
            // The policy's additional receive offsets shrink disabled streams only: a disabled
            // upstream stream of 6 slots with offset 2 is drawn over 4 slots, and one of 2 slots
            // with the same offset draws none.
            int upoffset = 0;
            int downoffset = 0;
            downoffset = (int)busstreamViewModel.nodeProp.Policy.DownstreamAdditionalReceiveOffset;
            upoffset = (int)busstreamViewModel.nodeProp.Policy.UpstreamAdditionalReceiveOffset;
            foreach (BaseStreamViewModel.StreamTable streamTable in busstreamViewModel.tableStream)
            {

                SolidColorBrush lineboundarycolor;


                // Sample-rate streams take their colour by stream id, or the disabled colour when
                // their status is disabled; every other stream type takes a latency colour by id.
                if (streamTable.streamType == Constants.SampleRate)
                {
                    if (streamTable.streamStatus == Constants.disable)
                    {
                        lineboundarycolor = busstreamViewModel.resColorMap[Constants.disable] as SolidColorBrush; ;
                    }
                    else
                        lineboundarycolor = busstreamViewModel.resColorMap[Constants.SampleRate + streamTable.streamId.ToString()] as SolidColorBrush;
                }
                else
                    lineboundarycolor = busstreamViewModel.resColorMap[Constants.Latency + streamTable.streamId.ToString()] as SolidColorBrush;


                String[] br = streamTable.streamBus.Split('-');
                // Streams with nothing before '-' in streamBus are skipped. Each covered slot
                // index maps to child index × 2, the position of that column's border, e.g. slot 5
                // is child 10; indices at or past the column count are not drawn.
                if (!string.IsNullOrEmpty(br[0]))
                {
                    String streamState = GetStreamState(streamTable.streamName);
                    int slotVal = streamTable.streamSlots;
                    String streamDirection = streamTable.streamDirection;
                    if (streamState == Constants.disable && streamDirection.StartsWith(Constants.Up) && upoffset != 0)
                        if (slotVal > upoffset)
                            slotVal -= upoffset;
                        else
                            slotVal = 0;
                    if (streamState == Constants.disable && streamDirection.StartsWith(Constants.Down) && downoffset != 0)
                        if (slotVal > downoffset)
                            slotVal -= downoffset;
                        else
                            slotVal = 0;
                    foreach (int index in Enumerable.Range(Convert.ToInt32(br[0]), slotVal))
                    {
                        int streamposition = Convert.ToInt32(index) * 2;
                        if (streamDirection.StartsWith(Constants.Down) && streamposition < (DownStreamGrid.ColumnDefinitions.Count() * 2))
                            updateGridTable(streamDirection, lineboundarycolor, streamposition, streamState, streamTable.streamName);
                        if (streamDirection.StartsWith(Constants.Up) && streamposition < (UpStreamGrid.ColumnDefinitions.Count() * 2))
                            updateGridTable(streamDirection, lineboundarycolor, streamposition, streamState, streamTable.streamName);
                    }
                }

            }
        }

        /// <summary>
        /// Joins the status of every table row whose name contains streamName, so a stream counts
        /// as enabled if any such row, including rows with longer names containing it, has an
        /// enabled status; otherwise, and when no row matches, it is disabled.
        /// </summary>
        private String GetStreamState(String streamName)
        {
            String streamStatus = "";

            foreach (BaseStreamViewModel.StreamTable streamTable in busstreamViewModel.tableStream)
            {
                if (streamTable.streamName.Contains(streamName))
                    streamStatus += streamTable.streamStatus;
            }
            String state;
            if (streamStatus.Contains(Constants.enable))
            {
                state = Constants.enable;
                return state;
            }
            else
                state = Constants.disable;
            return state;
        }

        /// <summary>
        /// Updating Color in grid
        /// </summary>
        /// <param name="streamDirection"></param>
        /// <param name="color"></param>
        /// <param name="streampostion"></param>
        /// <param name="streamName"></param>
        /// <param name="streamTable"></param>
        private void updateGridTable(string streamDirection, SolidColorBrush color, int streampostion, string streamName, string streamTable)
        {
            // The fourth argument is the stream state from GridColorTableUpdate and the fifth the
            // stream name used as tooltip. A slot gets the Hand cursor, and with it dragging, only
            // when the state equals Constants.enable and the part matches.
            if (streamDirection.Contains(Constants.direction) || streamDirection.Contains(Constants.Up))
            {
                ((Border)UpStreamGrid.Children[streampostion]).ToolTip = streamTable;
                ((Border)UpStreamGrid.Children[streampostion]).Cursor = Cursors.Arrow;


                if (streamName == (Constants.enable))
                {
                    if (nodePart.Contains(Constants.DA_Devices_ADAU1452))
                    {
                        ((Border)UpStreamGrid.Children[streampostion]).Cursor = Cursors.Hand;
                    }
                }

                // DimGray marks a free slot, which takes the stream colour; a solid colour means a
                // second stream overlaps, so the slot gets a gradient from the old colour to the
                // new. The test compares by reference with Brushes.DimGray, the same instance
                // GridColorTableUpdate assigns on reset. A slot already holding a gradient keeps
                // it.
                if (UpStreamGrid.Children[streampostion].GetValue(Border.BackgroundProperty) == Brushes.DimGray)
                {
                   
                    UpStreamGrid.Children[streampostion].SetValue(Border.BackgroundProperty, color);
                    
                }
                else if ((UpStreamGrid.Children[streampostion].GetValue(Border.BackgroundProperty) as SolidColorBrush) != null)
                {
                    LinearGradientBrush currentsolidcolorbrush = new LinearGradientBrush((((UpStreamGrid.Children[streampostion].GetValue(Border.BackgroundProperty) as SolidColorBrush).Color)), color.Color, new Point(0.4, 0), new Point(1, 0.5));
                    UpStreamGrid.Children[streampostion].SetValue(Border.BackgroundProperty, currentsolidcolorbrush);
                    
                }
               

            }
            // The downstream branch applies the same rules to DownStreamGrid; a direction matching
            // both checks colours the same slot in both grids.
            if (streamDirection.Contains(Constants.down_low) || streamDirection.Contains(Constants.Down))
            {
                ((Border)DownStreamGrid.Children[streampostion]).ToolTip = streamTable;
                ((Border)DownStreamGrid.Children[streampostion]).Cursor = Cursors.Arrow;
                if (streamName == (Constants.enable))
                {

                    if (nodePart.Contains(Constants.DA_Devices_ADAU1452))
                    {
                        ((Border)DownStreamGrid.Children[streampostion]).Cursor = Cursors.Hand;
                    }
                }
                if (DownStreamGrid.Children[streampostion].GetValue(Border.BackgroundProperty) == Brushes.DimGray)
                { 
                        DownStreamGrid.Children[streampostion].SetValue(Border.BackgroundProperty, color);
                       
                }
                else if ((DownStreamGrid.Children[streampostion].GetValue(Border.BackgroundProperty) as SolidColorBrush) != null)
                {
                        LinearGradientBrush currentsolidcolorbrush = new LinearGradientBrush((((DownStreamGrid.Children[streampostion].GetValue(Border.BackgroundProperty) as SolidColorBrush).Color)), color.Color, new Point(0.4, 0), new Point(1, 0.5));
                        DownStreamGrid.Children[streampostion].SetValue(Border.BackgroundProperty, currentsolidcolorbrush);
                }
              

            }
           

        }

        /// <summary>
        /// Refreshes pin rows from the crossbar map. DockGridDetails holds grid and caption pairs,
        /// so j steps by 2, and the caption text is the pin row name used as the map key. Each map
        /// entry is a list indexed by column, so it needs at least as many entries as the row has
        /// columns.
        /// </summary>
        public void SetGridValues()
        {
            Dictionary<String, List<String>> updatedcrossbarmap = new Dictionary<String, List<String>>();
            updatedcrossbarmap = busstreamViewModel.CrossbarMap.UpdatedCrossBarMap;
            Dictionary<int, bool> RxMaskRegStatus = new Dictionary<int, bool>();
            RxMaskRegStatus = busstreamViewModel.CrossbarMap.RxMaskRegStatus;
           
            for (int j = 0; j < DockGridDetails.Children.Count; j += 2)
            {
                Label pinLabel = (Label)DockGridDetails.Children[j + 1];
                String pinName = pinLabel.Content.ToString();
                Grid grid = (Grid)DockGridDetails.Children[j];
                for (int colId = 0; colId < grid.ColumnDefinitions.Count; colId++)
                {
                    Border br = (Border)grid.Children.Cast<UIElement>().First(t => Grid.GetRow(t) == 1 && Grid.GetColumn(t) == colId);
                    Label label = (Label)((StackPanel)br.Child).Children[0];
                    // Rx pin rows: an entry beginning with the Rx row prefix is shown as text on
                    // grey with the Arrow cursor; any other entry is a bus slot reference, a
                    // direction character followed by the slot number, and its border becomes
                    // draggable.
                    if (pinName.Substring(0, 1).Contains(Constants.TDMRxPinRow))
                    {
                        if (updatedcrossbarmap.Any(n => n.Key.Contains(pinName)) && updatedcrossbarmap[pinName][colId] != null)
                        {
                            if (updatedcrossbarmap[pinName][colId].Substring(0, 2).Contains(Constants.TDMRxPinRow))
                            {
                                label.Content = updatedcrossbarmap[pinName][colId];
                                br.Background = Brushes.Gray;
                                br.Cursor = Cursors.Arrow;
                                br.ToolTip = String.Empty;
                            }
                            else
                            {
                                br.Cursor = Cursors.Hand;
                                label.Content = updatedcrossbarmap[pinName][colId];
                                // bitset is the number after the direction character, e.g. a
                                // prefix followed by 12 gives 12; Convert throws if the rest is
                                // not numeric.
                                int bitset = Convert.ToInt32(label.Content.ToString().Substring(1));
                                if (label.Content.ToString().Substring(0, 1).Contains(Constants.Up))
                                {
                                    Border cborder = (Border)UpStreamGrid.Children.Cast<UIElement>().First(p => Grid.GetRow(p) == 1 && Grid.GetColumn(p) == bitset);

                                    // Only enabled streams in the matching direction are checked.
                                    // The tunnel shift comes from the node's own tunnel stream
                                    // when it is a source or sink, or from its leak list when it
                                    // is intermediate, where the last list entry decides the
                                    // value. Any stream whose range contains bitset plus the shift
                                    // colours the border, and a later matching stream overwrites
                                    // an earlier one.
                                    foreach (BaseStreamViewModel.StreamTable streamTable in busstreamViewModel.tableStream)
                                    {
                                        if (streamTable.streamDirection == Constants.directionupcase && streamTable.streamStatus == Constants.enable)
                                        {
                                            int node_bitset = 0;
                                            if (busstreamViewModel.NodeStreamList != null)
                                            {
                                                if (busstreamViewModel.NodeStreamList.NodeTunnelInfo.tunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.ADI_A2B_TUNNEL_PARICIPENT_SRC || busstreamViewModel.NodeStreamList.NodeTunnelInfo.tunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.ADI_A2B_TUNNEL_PARICIPENT_SINK)
                                                {
                                                    int upoffset = busstreamViewModel.NodeStreamList.NodeTunnelInfo.tunnelInfo.tunnelstream.upOffset;
                                                    int numUpSlots = busstreamViewModel.NodeStreamList.NodeTunnelInfo.tunnelInfo.tunnelstream.numUpSlots;
                                                    node_bitset = CheckTunnelUpCommon(upoffset, numUpSlots, bitset);
                                                }
                                                if (busstreamViewModel.NodeStreamList.NodeTunnelInfo.tunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.ADI_A2B_TUNNEL_PARICIPENT_INTERMEDIATE && busstreamViewModel.NodeStreamList.NodeTunnelInfo.tunnelInfo.UpstreamLeak.Count != 0)
                                                {
                                                    foreach (var tunnelinfo in busstreamViewModel.NodeStreamList.NodeTunnelInfo.tunnelInfo.UpstreamLeak)
                                                    {
                                                        int upoffset = tunnelinfo.upOffset;
                                                        int numUpSlots = tunnelinfo.numUpSlots;
                                                        node_bitset = CheckTunnelUpCommon(upoffset, numUpSlots, bitset);
                                                    }
                                                }
                                            }

                                            foreach (int index in Enumerable.Range(Convert.ToInt32(streamTable.streamBus.Split('-')[0]), streamTable.streamSlots))
                                            {
                                                if (bitset + node_bitset == index)
                                                {
                                                    // The colour key is the sample-rate prefix plus the
                                                    // stream id, whatever the stream's type.
                                                    SolidColorBrush color = busstreamViewModel.resColorMap[Constants.SampleRate + streamTable.streamId] as SolidColorBrush;
                                                    br.Background = color;
                                                    br.ToolTip = streamTable.streamName;
                                                    break;
                                                }

                                            }
                                        }
                                    }
                                }
                                else if (label.Content.ToString().Substring(0, 1).Contains(Constants.Down))
                                {
                                    Border cborder = (Border)DownStreamGrid.Children.Cast<UIElement>().First(p => Grid.GetRow(p) == 1 && Grid.GetColumn(p) == bitset);
                                    foreach (BaseStreamViewModel.StreamTable streamTable in busstreamViewModel.tableStream)
                                    {
                                        if (streamTable.streamDirection == Constants.directionDowncase && streamTable.streamStatus == Constants.enable)
                                        {
                                            int node_bitset = 0;
                                            if (busstreamViewModel.NodeStreamList != null)
                                            {
                                                if (busstreamViewModel.NodeStreamList.NodeTunnelInfo.tunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.ADI_A2B_TUNNEL_PARICIPENT_SRC || busstreamViewModel.NodeStreamList.NodeTunnelInfo.tunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.ADI_A2B_TUNNEL_PARICIPENT_SINK)
                                                {
                                                    int dwnoffset = busstreamViewModel.NodeStreamList.NodeTunnelInfo.tunnelInfo.tunnelstream.dwnOffset;
                                                    int numDwnSlots = busstreamViewModel.NodeStreamList.NodeTunnelInfo.tunnelInfo.tunnelstream.numDwnSlots;
                                                    node_bitset = CheckTunnelUpCommon(dwnoffset, numDwnSlots, bitset);
                                                }
                                                if (busstreamViewModel.NodeStreamList.NodeTunnelInfo.tunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.ADI_A2B_TUNNEL_PARICIPENT_INTERMEDIATE && busstreamViewModel.NodeStreamList.NodeTunnelInfo.tunnelInfo.dwnstreamLeak.Count != 0)
                                                {
                                                    foreach (var tunnelinfo in busstreamViewModel.NodeStreamList.NodeTunnelInfo.tunnelInfo.dwnstreamLeak)
                                                    {
                                                        int dwnoffset = tunnelinfo.dwnOffset;
                                                        int numDwnSlots = tunnelinfo.numDwnSlots;
                                                        node_bitset = CheckTunnelUpCommon(dwnoffset, numDwnSlots, bitset);
                                                    }
                                                }
                                            }
                                            foreach (int index in Enumerable.Range(Convert.ToInt32(streamTable.streamBus.Split('-')[0]), streamTable.streamSlots))
                                            {
                                                if (bitset + node_bitset == index)
                                                {
                                                    SolidColorBrush color = busstreamViewModel.resColorMap[Constants.SampleRate + streamTable.streamId] as SolidColorBrush;
                                                    br.Background = color;
                                                    br.ToolTip = streamTable.streamName;
                                                    break;
                                                }

                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // No map entry for this pin or column: blank label on grey.
                            label.Content = "";
                            br.Background = Brushes.Gray;
                        }
                    }
                    // Tx pin rows follow the same pattern with three differences: NA entries blank
                    // the slot, colours come from disabled streams instead of enabled ones, and a
                    // slot is coloured only when GetRXXBarSlotPositionStatus reports it enabled
                    // for this pin and column from the Rx mask status.
                    if (pinName.Substring(0, 1).Contains(Constants.TDMTxPinRow))
                    {
                        if (updatedcrossbarmap.Any(n => n.Key.Contains(pinName)) && updatedcrossbarmap[pinName][colId] != null)
                        {
                            if (updatedcrossbarmap[pinName][colId].Contains(Constants.NA))
                            {
                                label.Content = "";
                                br.Background = Brushes.Gray;
                            }
                            else if (updatedcrossbarmap[pinName][colId].Substring(0, 2).Contains(Constants.TDMRxPinRow))
                            {
                                label.Content = updatedcrossbarmap[pinName][colId];
                                br.Background = Brushes.Gray;
                                br.ToolTip = String.Empty;
                            }
                            else
                            {
                                int bitset = 0;
                                label.Content = updatedcrossbarmap[pinName][colId];
                                // An entry may hold two references separated by '/'; only the
                                // first is used, read after its direction character, and a first
                                // part of one character or less leaves bitset at 0.
                                if (label.Content.ToString().Contains("/"))
                                {
                                    String[] slotParts = label.Content.ToString().Split('/');
                                    if (slotParts.Length != 0 && slotParts[0].Length > 1)
                                        bitset = Convert.ToInt32(slotParts[0].ToString().Substring(1));
                                }
                                else
                                    bitset = Convert.ToInt32(label.Content.ToString().Substring(1));
                                // The pin number handed to the slot-status check is the fourth
                                // character of the row name, trimmed.
                                String txPinNumber = pinName.Substring(3, 1).Trim();
                                int slotCount = grid.ColumnDefinitions.Count;
                                bool slotEnabled = busstreamViewModel.GetRXXBarSlotPositionStatus(txPinNumber, slotCount, colId, RxMaskRegStatus);
                                if (label.Content.ToString().Substring(0, 1).Contains(Constants.Up) && slotEnabled)
                                {
                                    Border cborder = (Border)UpStreamGrid.Children.Cast<UIElement>().First(p => Grid.GetRow(p) == 1 && Grid.GetColumn(p) == bitset);
                                    foreach (BaseStreamViewModel.StreamTable streamTable in busstreamViewModel.tableStream)
                                    {
                                        if (streamTable.streamDirection == Constants.directionupcase && streamTable.streamStatus == Constants.disable)
                                        {
                                            int node_bitset = 0;
                                            if (busstreamViewModel.NodeStreamList != null)
                                            {
                                                if (busstreamViewModel.NodeStreamList.NodeTunnelInfo.tunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.ADI_A2B_TUNNEL_PARICIPENT_SRC || busstreamViewModel.NodeStreamList.NodeTunnelInfo.tunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.ADI_A2B_TUNNEL_PARICIPENT_SINK)
                                                {
                                                    int upoffset = busstreamViewModel.NodeStreamList.NodeTunnelInfo.tunnelInfo.tunnelstream.upOffset;
                                                    int numUpSlots = busstreamViewModel.NodeStreamList.NodeTunnelInfo.tunnelInfo.tunnelstream.numUpSlots;
                                                    node_bitset = CheckTunnelUpCommon(upoffset, numUpSlots, bitset);
                                                }
                                                if (busstreamViewModel.NodeStreamList.NodeTunnelInfo.tunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.ADI_A2B_TUNNEL_PARICIPENT_INTERMEDIATE && busstreamViewModel.NodeStreamList.NodeTunnelInfo.tunnelInfo.UpstreamLeak.Count != 0)
                                                {
                                                    foreach (var tunnelinfo in busstreamViewModel.NodeStreamList.NodeTunnelInfo.tunnelInfo.UpstreamLeak)
                                                    {
                                                        int upoffset = tunnelinfo.upOffset;
                                                        int numUpSlots = tunnelinfo.numUpSlots;
                                                        node_bitset = CheckTunnelUpCommon(upoffset, numUpSlots, bitset);
                                                    }
                                                }
                                            }
                                            foreach (int index in Enumerable.Range(Convert.ToInt32(streamTable.streamBus.Split('-')[0]), streamTable.streamSlots))
                                            {
                                                if (index == bitset + node_bitset)
                                                {
                                                    SolidColorBrush color = busstreamViewModel.resColorMap[Constants.SampleRate + streamTable.streamId] as SolidColorBrush;
                                                    br.Background = color;
                                                    br.ToolTip = streamTable.streamName;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (label.Content.ToString().Substring(0, 1).Contains(Constants.Down) && slotEnabled)
                                {
                                    Border cborder = (Border)DownStreamGrid.Children.Cast<UIElement>().First(p => Grid.GetRow(p) == 1 && Grid.GetColumn(p) == bitset);
                                    foreach (BaseStreamViewModel.StreamTable streamTable in busstreamViewModel.tableStream)
                                    {
                                        if (streamTable.streamDirection == Constants.directionDowncase && streamTable.streamStatus == Constants.disable)
                                        {
                                            int node_bitset = 0;
                                            if (busstreamViewModel.NodeStreamList != null)
                                            {
                                                if (busstreamViewModel.NodeStreamList.NodeTunnelInfo.tunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.ADI_A2B_TUNNEL_PARICIPENT_SRC || busstreamViewModel.NodeStreamList.NodeTunnelInfo.tunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.ADI_A2B_TUNNEL_PARICIPENT_SINK)
                                                {
                                                    int dwnoffset = busstreamViewModel.NodeStreamList.NodeTunnelInfo.tunnelInfo.tunnelstream.dwnOffset;
                                                    int numDwnSlots = busstreamViewModel.NodeStreamList.NodeTunnelInfo.tunnelInfo.tunnelstream.numDwnSlots;
                                                    node_bitset = CheckTunnelUpCommon(dwnoffset, numDwnSlots, bitset);
                                                }
                                                if (busstreamViewModel.NodeStreamList.NodeTunnelInfo.tunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.ADI_A2B_TUNNEL_PARICIPENT_INTERMEDIATE && busstreamViewModel.NodeStreamList.NodeTunnelInfo.tunnelInfo.dwnstreamLeak.Count != 0)
                                                {
                                                    foreach (var tunnelinfo in busstreamViewModel.NodeStreamList.NodeTunnelInfo.tunnelInfo.dwnstreamLeak)
                                                    {
                                                        int dwnoffset = tunnelinfo.dwnOffset;
                                                        int numDwnSlots = tunnelinfo.numDwnSlots;
                                                        node_bitset = CheckTunnelUpCommon(dwnoffset, numDwnSlots, bitset);
                                                    }
                                                }
                                            }
                                            foreach (int index in Enumerable.Range(Convert.ToInt32(streamTable.streamBus.Split('-')[0]), streamTable.streamSlots))
                                            {
                                                if (index == bitset + node_bitset)
                                                {
                                                    SolidColorBrush color = busstreamViewModel.resColorMap[Constants.SampleRate + streamTable.streamId] as SolidColorBrush;
                                                    br.Background = color;
                                                    br.ToolTip = streamTable.streamName;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // A reference whose slot is not enabled, or that starts with
                                    // neither direction prefix, is shown grey.
                                    br.Background = Brushes.Gray;
                                }
                            }
                        }
                        else
                        {
                            label.Content = "";
                            br.Background = Brushes.Gray;
                        }
                    }
                }
            }
        }
    }
}
