namespace A2B.Utils.Controls
{
    using System.Collections.Generic;
    using System.Data;
    using System.Windows;
    using System.Windows.Controls;


    /// <summary>Represents the DataTableCtrl.</summary>
    public partial class DataTableCtrl : UserControl
    {
        /// <summary>Represents an in-memory cache of data.</summary>
        private DataTable sampleDataTable = new DataTable();

        /// <summary>Represents a strongly typed list of objects that can be accessed by index.</summary>
        private List<int> columnsWidth = new List<int>();

        /// <summary>Initializes a new instance of the DataTableCtrl class.</summary>
        public DataTableCtrl()
        {
            // Binding the default view here means columns and rows added later show up in the grid
            // without rebinding.
            InitializeComponent();
            dataGrid.ItemsSource = sampleDataTable.DefaultView;
        }

        //     row 0   1 2 3 4 5
        // col a 0   x
        // col b 1     x
        // col c 2       x
        //
        /// <summary>Adds the column to use.</summary>
        /// <param name="sColHeader">Name of the column.</param>
        /// <param name="iWidth">  (Optional) Width of the column.</param>
        /// <param name="bIsReadOnly">  (Optional) Flag indicating whether the column is read only.</param>
        /// <returns>An int.</returns>
        public int AddColumn(string sColHeader, int iWidth = 90, bool bIsReadOnly = true, bool bIsDropDown = false)
        {
            // Returns 0 on success and -1 on failure, for example a duplicate column name, which
            // DataColumnCollection rejects.
            try
            {
                DataColumn yNewColumn = new DataColumn(sColHeader, typeof(string));
                yNewColumn.ReadOnly = bIsReadOnly;
                sampleDataTable.Columns.Add(yNewColumn);
                // Added only after the column is accepted, so width index i always matches column
                // index i.
                this.columnsWidth.Add(iWidth);
            }
            catch
            {
                return -1;
            }

            return 0;
        }

        /// <summary>Adds a row.</summary>
        /// <param name="aRowContent">Content of the row.</param>
        /// <returns>An int.</returns>
        public int AddRow(string[] aRowContent)
        {
            // Columns beyond the array length make the indexer throw, and the row is then
            // discarded unadded; extra array entries are ignored.
            DataRow yNewRow = sampleDataTable.NewRow();
            try
            {
                for (int i = 0; i < sampleDataTable.Columns.Count; ++i)
                {
                    yNewRow[i] = aRowContent[i];
                }
            }
            catch
            {
                return -1;
            }
            // The row is added only after every cell is filled, so a failed call leaves the table
            // unchanged.
            sampleDataTable.Rows.Add(yNewRow);
            return 0;
        }

        /// <summary>
        /// Grid columns are generated from the table, so widths can be applied only once the grid
        /// has them.
        /// </summary>
        private void DataGrid_Loaded(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < this.columnsWidth.Count; i++)
            {
                // Assumes the grid has at least as many columns as stored widths; any column added
                // after loading keeps its default width.
                dataGrid.Columns[i].Width = (double) this.columnsWidth[i];
            }
        }
    }
}
