using System;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.RegModel;
using System.Data;
using System.Collections.Generic;
using Serilog;

namespace DortaTor.A2bSdk.Utility
{
    /// <summary>
    /// Represents the tab-separated variable Export/Import functionality.
    /// </summary>
    public static partial class ExportImportUtility
    {
        static DataTable dt = null;
        static ADI_A2B_NODE node;

        /// <value>
        /// IO mapping table.
        /// </value>
        public static DataTable IO_Mapping_Table
        {
            get
            {
                // Built when missing or empty, or when it holds the other layout than the node's
                // part takes (only the thirteen-pin layout has the "MONO NCSI_TSO" column).
                if (dt == null || dt.Rows.Count == 0 || dt.Columns.Contains("MONO NCSI_TSO") == ((node.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430) || (node.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2438)))
                {
                    // Uses the static node field, so every caller assigns node before touching
                    // this property. A null node here throws when its Policy is read.
                    CreateIoMappingTable(node);
                }

                return dt;
            }
        }

        private static void CreateIoMappingTable(ADI_A2B_NODE a)
        {
            //creating a Data table        
            dt = new DataTable("IO_Mapping_Table");

            //create the column which is present in every Device type.
            DataColumn[] dc1 = new DataColumn[4];
            var column_string = dt.Columns.Add("PIN_NAME", typeof(string));
            dc1[0] = dt.Columns[0];
            // PIN_NAME is the primary key, so Rows.Find works by name and a duplicate pin name in
            // either layout throws on Rows.Add.
            dt.PrimaryKey = dc1;

            // AD2430 and AD2438 have nine pins and two mapping columns. Every other part has
            // thirteen pins and three mapping columns. Column positions and ROW_INDEX values
            // differ between the two layouts.
            if (((a.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430) || (a.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2438)))
            {
                dt.Columns.Add("COLOR NCSI_RSI", typeof(A2B_PIN_IO_MAPPING));
                dt.Columns.Add("COLOR NCSI_TSO", typeof(A2B_PIN_IO_MAPPING));
                // ROW_INDEX must stay the last column, because GetPinNum reads the last cell of
                // each row as the pin number.
                dt.Columns.Add("ROW_INDEX", typeof(int));

                //Add One row and with its details
                dt.Rows.Add("I2C_SDA", A2B_PIN_IO_MAPPING.GPIO5, A2B_PIN_IO_MAPPING.GPIO5, 0);
                dt.Rows.Add("I2C_SCL", A2B_PIN_IO_MAPPING.GPIO6, A2B_PIN_IO_MAPPING.GPIO6, 1);
                dt.Rows.Add("NCSI_TSO", A2B_PIN_IO_MAPPING.GPIO4, A2B_PIN_IO_MAPPING.NA, 2);
                dt.Rows.Add("NCSI_RSO", A2B_PIN_IO_MAPPING.GPIO7, A2B_PIN_IO_MAPPING.GPIO7, 3);
                dt.Rows.Add("NCSI_TSI", A2B_PIN_IO_MAPPING.NA, A2B_PIN_IO_MAPPING.GPIO4, 4);
                dt.Rows.Add("IRQ", A2B_PIN_IO_MAPPING.GPIO3, A2B_PIN_IO_MAPPING.GPIO3, 5);
                dt.Rows.Add("SPI_CS", A2B_PIN_IO_MAPPING.GPIO1, A2B_PIN_IO_MAPPING.GPIO1, 6);
                dt.Rows.Add("SPI_SCL", A2B_PIN_IO_MAPPING.GPIO0, A2B_PIN_IO_MAPPING.GPIO0, 7);
                dt.Rows.Add("SPI_MOSI", A2B_PIN_IO_MAPPING.GPIO2, A2B_PIN_IO_MAPPING.GPIO2, 8);
            }
            else
            {
                dt.Columns.Add("COLOR NCSI_RSI", typeof(A2B_PIN_IO_MAPPING));
                dt.Columns.Add("COLOR NCSI_TSO", typeof(A2B_PIN_IO_MAPPING));
                dt.Columns.Add("MONO NCSI_TSO", typeof(A2B_PIN_IO_MAPPING));
                dt.Columns.Add("ROW_INDEX", typeof(int));

                //Add One row and with its details
                dt.Rows.Add("SPI_SCL", A2B_PIN_IO_MAPPING.NA, A2B_PIN_IO_MAPPING.GPIO0, A2B_PIN_IO_MAPPING.NA, 0);
                dt.Rows.Add("SPI_CS", A2B_PIN_IO_MAPPING.GPIO1, A2B_PIN_IO_MAPPING.GPIO1, A2B_PIN_IO_MAPPING.GPIO1, 1);
                dt.Rows.Add("SPI_MOSI", A2B_PIN_IO_MAPPING.GPIO2, A2B_PIN_IO_MAPPING.GPIO2, A2B_PIN_IO_MAPPING.GPIO2, 2);
                dt.Rows.Add("IRQ", A2B_PIN_IO_MAPPING.GPIO3, A2B_PIN_IO_MAPPING.GPIO3, A2B_PIN_IO_MAPPING.GPIO3, 3);
                dt.Rows.Add("NCSI_TSI", A2B_PIN_IO_MAPPING.NA, A2B_PIN_IO_MAPPING.NA, A2B_PIN_IO_MAPPING.GPIO0, 4);
                dt.Rows.Add("CLK", A2B_PIN_IO_MAPPING.GPIO7, A2B_PIN_IO_MAPPING.GPIO7, A2B_PIN_IO_MAPPING.GPIO7, 5);
                dt.Rows.Add("I2C_SCL", A2B_PIN_IO_MAPPING.NA, A2B_PIN_IO_MAPPING.GPIO6, A2B_PIN_IO_MAPPING.GPIO6, 6);
                dt.Rows.Add("I2C_SDA", A2B_PIN_IO_MAPPING.NA, A2B_PIN_IO_MAPPING.GPIO5, A2B_PIN_IO_MAPPING.GPIO5, 7);
                dt.Rows.Add("GPIO5", A2B_PIN_IO_MAPPING.GPIO5, A2B_PIN_IO_MAPPING.NA, A2B_PIN_IO_MAPPING.NA, 8);
                dt.Rows.Add("GPIO6", A2B_PIN_IO_MAPPING.GPIO6, A2B_PIN_IO_MAPPING.NA, A2B_PIN_IO_MAPPING.NA, 9);
                dt.Rows.Add("GPIO0", A2B_PIN_IO_MAPPING.GPIO0, A2B_PIN_IO_MAPPING.NA, A2B_PIN_IO_MAPPING.NA, 10);
                dt.Rows.Add("NCSI_TSO", A2B_PIN_IO_MAPPING.GPIO4, A2B_PIN_IO_MAPPING.NA, A2B_PIN_IO_MAPPING.NA, 11);
                dt.Rows.Add("NCSI_RSO", A2B_PIN_IO_MAPPING.NA, A2B_PIN_IO_MAPPING.GPIO4, A2B_PIN_IO_MAPPING.GPIO4, 12);
            }
        }

        /// <summary>
        /// Get the Mapping value of the given Pin_Name from the IO MAPPING table
        /// </summary>
        /// <param name="sName"> The Pin Name whose Mapping value to be determined</param>
        /// <param name="nIndex"> The Column Index to Select the Suitable Mapping Column</param>
        /// <returns>Returns the GPIO Mapping</returns>
        private static A2B_PIN_IO_MAPPING GetPinMapping(string sName, int nIndex, ADI_A2B_NODE nNode)
        {
            A2B_PIN_IO_MAPPING eMapping = A2B_PIN_IO_MAPPING.NA;
            node = nNode;
            DataRow row = IO_Mapping_Table.Rows.Find(sName);
            if (row != null)
            {
                // nIndex is a raw column position. 0 is PIN_NAME and the last is ROW_INDEX, and
                // neither casts to the mapping enum. Only 1 and 2 are mapping columns on
                // AD2430/AD2438, and 1 to 3 on other parts.
                eMapping = (A2B_PIN_IO_MAPPING)row[nIndex];
            }

            return eMapping;
        }

        /// <summary>
        /// Get the Mapping value of the given Pin_Name from the IO MAPPING table
        /// </summary>
        /// <param name="nPinIndex"> The Pin Name whose Mapping value to be determined</param>
        /// <param name="nIndex"> The Column Index to Select the Suitable Mapping Column</param>
        /// <returns>Returns the GPIO Mapping</returns>
        private static A2B_PIN_IO_MAPPING GetIoMappingFromNum(Int32 nPinIndex, int nIndex, ADI_A2B_NODE nNode)
        {
            A2B_PIN_IO_MAPPING eMapping = A2B_PIN_IO_MAPPING.NA;
            node = nNode;
            // Matches the ROW_INDEX cell, not the row position. Only the first match is used, and
            // NA is returned when nothing matches.
            string Filter = "ROW_INDEX = " + nPinIndex;
            DataRow[] dr = IO_Mapping_Table.Select(Filter);
            if (dr.Length > 0)
            {
                eMapping = (A2B_PIN_IO_MAPPING)dr[0][nIndex];
            }

            return eMapping;
        }

        /// <summary>
        /// Find the Row index of the given gpio in the table.
        /// </summary>
        /// <param name="columnIndex"> Index of column to be searched.</param>
        /// <param name="eGPIO"> GPIO whose index has to found</param>
        /// <returns></returns>
        public static int FindRowIndexOfGpio(int columnIndex, A2B_PIN_IO_MAPPING eGPIO, ADI_A2B_NODE nNode)
        {
            node = nNode;
            // Builds a filter such as "[COLOR NCSI_RSI]=5": the column names hold a space, so the
            // name is bracketed. The enum is compared as its integer value.
            String columnName = "[" + IO_Mapping_Table.Columns[columnIndex].ColumnName + "]=" + ((int)eGPIO);
            int rowIndex = -1;
            DataRow[] dr = IO_Mapping_Table.Select(columnName);
            if (dr.Length > 0)
            {
                // Returns the position in Rows, which here equals ROW_INDEX because rows are added
                // in index order. It returns -1 when no row holds the GPIO.
                rowIndex = IO_Mapping_Table.Rows.IndexOf(dr[0]);
            }
            return rowIndex;
        }

        /// <summary>
        /// Gets the pin name for the given index from the docking table.
        /// </summary>
        /// <param name="index">Index of row to be fetched</param>
        /// <returns>Pinname in the given index. NA if index not found.</returns>
        public static string GetPinNameFromIndex(int index, ADI_A2B_NODE nNode)
        {
            string Filter = "ROW_INDEX = " + index;
            // "NA" is the text returned when no row has the given ROW_INDEX.
            string strPinName = "NA";
            node = nNode;
            DataRow[] dr = IO_Mapping_Table.Select(Filter);
            if (dr.Length > 0)
            {
                strPinName = dr[0][0].ToString();
            }

            return strPinName;
        }

        /// <summary>
        /// Gets the pin mapping value of the Pin Name from the IO MAPPING table
        /// </summary>
        /// <param name="sName"> The Pin Name whose Pin value to be determined</param>
        /// <returns>Returns the GPIO Pin</returns> 
        private static byte GetPinNum(String sName)
        {
            // 0xFF means the pin name was not found in the table.
            byte nPinVal = 0XFF;

            // Reads IO_Mapping_Table, so the caller assigns node first and the row index comes
            // from that node's layout.
            foreach (DataRow drNext in IO_Mapping_Table.Rows)
            {
                if (drNext[0].ToString() == sName)
                {
                    // Reads the last cell of the row, which is ROW_INDEX in both layouts. For
                    // "IRQ" on AD2430/AD2438 this gives 5, and 3 on other parts. Convert.ToByte
                    // throws on values above 255.
                    nPinVal = Convert.ToByte(drNext[drNext.ItemArray.Length - 1]);
                    break;
                }
            }

            return nPinVal;
        }


        /// <summary>
        /// Sets the Pin mapping using the respective GPIO value for various pin such as GPIO5,SPI_MISO
        /// </summary>
        /// <param name="oPinCfg"> The variable that stores the GPIO Selection and Gpio Mapping for each GPIO pin</param>
        /// <param name="nIndex"> The Column Index to Select the Suitable Mapping Column</param>
        private static void SetSioGpioMode(ref A2B_PIN_ASSIGN_CONFIG oPinCfg, int nIndex, ADI_A2B_NODE nNode)
        {
            // GetPinNum and GetPinMapping build the table when missing, so the first call fills
            // the configuration as later ones do.
            node = nNode;
            // Each o* field is filled from the row of the pin name given on its own line. oSCL
            // reads the "I2C_SDA" row and oSDA reads the "I2C_SCL" row, so swapping a name
            // changes which table row feeds which field.
            oPinCfg.oSCL.nPinNum = GetPinNum("I2C_SDA");
            oPinCfg.oSCL.eIoMapping = GetPinMapping("I2C_SDA", nIndex, nNode);

            oPinCfg.oSDA.nPinNum = GetPinNum("I2C_SCL");
            oPinCfg.oSDA.eIoMapping = GetPinMapping("I2C_SCL", nIndex, nNode);

            oPinCfg.oADR1.nPinNum = GetPinNum("NCSI_TSO");
            oPinCfg.oADR1.eIoMapping = GetPinMapping("NCSI_TSO", nIndex, nNode);

            oPinCfg.oADR2.nPinNum = GetPinNum("NCSI_RSO");
            oPinCfg.oADR2.eIoMapping = GetPinMapping("NCSI_RSO", nIndex, nNode);

            oPinCfg.oSio4.nPinNum = GetPinNum("NCSI_TSI");
            oPinCfg.oSio4.eIoMapping = GetPinMapping("NCSI_TSI", nIndex, nNode);

            oPinCfg.oSio3.nPinNum = GetPinNum("IRQ");
            oPinCfg.oSio3.eIoMapping = GetPinMapping("IRQ", nIndex, nNode);

            oPinCfg.oSio1.nPinNum = GetPinNum("SPI_CS");
            oPinCfg.oSio1.eIoMapping = GetPinMapping("SPI_CS", nIndex, nNode);

            oPinCfg.oSio0.nPinNum = GetPinNum("SPI_SCL");
            oPinCfg.oSio0.eIoMapping = GetPinMapping("SPI_SCL", nIndex, nNode);

            oPinCfg.oSio2.nPinNum = GetPinNum("SPI_MOSI");
            oPinCfg.oSio2.eIoMapping = GetPinMapping("SPI_MOSI", nIndex, nNode);

            //default assumed values
            oPinCfg.oGPIO7.nPinNum = 0xFF;
            oPinCfg.oGPIO7.eIoMapping = A2B_PIN_IO_MAPPING.NA;

            oPinCfg.oMISO.nPinNum = 0xFF;
            oPinCfg.oMISO.eIoMapping = A2B_PIN_IO_MAPPING.NA;

            oPinCfg.oMOSI.nPinNum = 0xFF;
            oPinCfg.oMOSI.eIoMapping = A2B_PIN_IO_MAPPING.NA;

            oPinCfg.oSCK.nPinNum = 0xFF;
            oPinCfg.oSCK.eIoMapping = A2B_PIN_IO_MAPPING.NA;
        }

        /// <summary>
        /// Dictionary operation. Empty until AddNodeLabel hands in the host's labels, so exports
        /// run without them.
        /// </summary>
        public static IDictionary<string, string> _list = new Dictionary<string, string>();

        /// <summary>
        /// Add the node label name.
        /// </summary>
        /// <param name="valuePairs">Add node label names in a dictionary.</param>
        public static void AddNodeLabel(IDictionary<string, string> valuePairs)
        {
            // Keeps the caller's dictionary itself, so later changes the caller makes to it show
            // through _list.
            _list = valuePairs;
        }
    }
}
