using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.RegModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO.Compression;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace DortaTor.A2bSdk.Utility
{
    public static partial class ExportImportUtility
    {
        /// <summary>
        /// To Get Pin Funtionality From A2B_PIN_ASSIGN_CONFIG Struct. 
        /// </summary>
        /// <param name="oPinConfig">A2B_PIN_ASSIGN_CONFIG struct</param>
        /// <param name="PinIOMappingIndex">Pin Index as per LST file (0 to 944)</param>
        /// <param name="eGpioMap">IO Mapper</param>
        /// <param name="nNode"> RALDAREN_A2B_NODE </param>
        public static string GetPinFunc(A2B_PIN_ASSIGN_CONFIG oPinConfig, int PinIOMappingIndex, A2B_PIN_IO_MAPPING eGpioMap, ADI_A2B_NODE nNode)
        {
            string strPinFunc = Constants.strBlank;
            FieldInfo[] fields = oPinConfig.GetType().GetFields();

            // Sets the shared node before the row lookup, so any later code that reads it sees
            // this node.
            node = nNode;
            // Passes the index plus one, so the lookup uses a one-based index while the
            // PinIOMappingIndex parameter is zero-based.
            int RowNo = FindRowIndexOfGpio(PinIOMappingIndex + 1, eGpioMap, nNode);
            // The cast to int throws if the Pin cell is DBNull or holds a value of another type.
            int PinNum = (int)(IO_Mapping_Table.Rows[RowNo][Constants.strPin]);

            // Takes the first A2B_PIN_ASSIGNMENT field whose nPinNum matches the pin. If no field
            // matches, the method returns strBlank.
            foreach (FieldInfo field in fields)
            {

                object value = field.GetValue(oPinConfig);

                if (value is A2B_PIN_ASSIGNMENT)
                {
                    A2B_PIN_ASSIGNMENT pinAssignConfig = (A2B_PIN_ASSIGNMENT)value;
                    if (pinAssignConfig.nPinNum == PinNum)
                    {
                        strPinFunc = GetNameFromFuncEnum(pinAssignConfig.eFunc);
                        break;
                    }
                }
            }

            return strPinFunc;
        }

        /// <summary>
        /// function to update Nodename with the nodename loaded earlier
        /// </summary>
        /// <param name="Nodename">Nodename</param>
        /// <param name="nNode">RALDAREN A2B Node</param>

        public static void UpdateNodename(ref string Nodename, ADI_A2B_NODE nNode)
        {
            // Compares the full node name built from UID and DaisyIndex with the keys of _list. If
            // nothing matches, Nodename is left as the caller passed it.
            if (_list.Any(value => value.Key == ConvertNumbersToNodeNames(nNode.UID, nNode.DaisyIndex)))
            {
                // Returns the label loaded earlier for this node, the Value of the matched entry.
                Nodename = _list.FirstOrDefault(value => value.Key == ConvertNumbersToNodeNames(nNode.UID,nNode.DaisyIndex)).Value;
            }
        }

        /// <summary>
        /// function to add Demeter nodes details exported.
        /// </summary>
        /// <param name="ExportNodeParam">Node params to which Exported Demeter details needs to be added</param>
        /// <param name="nNode">RALDAREN A2B Node</param>

        public static void AddDemeterExportInDic(ref Dictionary<string, string> ExportNodeParam, ADI_A2B_NODE nNode)
        {
            // Demeter nodes get extra interrupt and SYNC register entries. The keys must not
            // already be in the dictionary, because Dictionary.Add throws on a duplicate key.
            if (nNode.IsDemeter())
            {
                ExportNodeParam.Add("REG_IRQMSK0", "0x00");
                ExportNodeParam.Add("REG_IRQSTAT0", "0x00");
                ExportNodeParam.Add("REG_IRQMSK1", "0x00");
                ExportNodeParam.Add("REG_IRQSTAT1", "0x00");
                ExportNodeParam.Add("REG_IRQMSK1_SEC", "0x00");
                ExportNodeParam.Add("REG_IRQSTAT1_SEC", "0x00");
                ExportNodeParam.Add("REG_IRQMSK2", "0x00");
                ExportNodeParam.Add("REG_IRQSTAT2", "0x00");
                ExportNodeParam.Add("SYNC_ISCM", "0x00");
                ExportNodeParam.Add("SYNC_ISCS", "0x00");
                ExportNodeParam.Add("SYNC_ISCME", "0x00");
                ExportNodeParam.Add("SYNC_ISCSE", "0x00");
                ExportNodeParam.Add("SYNC_ISPM", "0x00");
                ExportNodeParam.Add("SYNC_ISPS", "0");
                ExportNodeParam.Add("SYNC_CPCM", "0");
                ExportNodeParam.Add("SYNC_CPCS", "0");
                ExportNodeParam.Add("SYNC_SGCM", "0");
                ExportNodeParam.Add("SYNC_SGCS", "0");
                ExportNodeParam.Add("SYNC_MISCM", "0");
                ExportNodeParam.Add("SYNC_MISCS", "0");
                ExportNodeParam.Add("SYNC_DDCCM", "0");
                ExportNodeParam.Add("SYNC_DDCCS", "0");
                ExportNodeParam.Add("SYNC_AUDCPTEST", "0");
                ExportNodeParam.Add("SYNC_DDNUM", "0");
                ExportNodeParam.Add("SYNC_PLLCTRL", "0");
                ExportNodeParam.Add("SYNC_PLLPDIV", "0");
                ExportNodeParam.Add("SYNC_PLLSANOM", "0");
                ExportNodeParam.Add("SYNC_PLLSANDNM", "0");
            }

            // Adds GPIODAT0 to GPIODAT31, each set to its own index, for example GPIODAT5 = "5".
            // Every node gets these, Demeter or not.
            for (uint i = 0; i < 32; i++)
            {
                ExportNodeParam.Add("GPIODAT" + i.ToString(), i.ToString());
            }
            // Adds GPIODIRVAL0 to GPIODIRVAL7, each set to its own index.
            for (uint i = 0; i < 8; i++)
            {
                ExportNodeParam.Add("GPIODIRVAL" + i.ToString(), i.ToString());
            }

            // The second Demeter-only block must follow the GPIODAT and GPIODIRVAL entries, so it
            // is inserted after them.
            if (nNode.IsDemeter())
            {
                ExportNodeParam.Add("SYNC_GPIOCTRL0", "0x00");
                ExportNodeParam.Add("SYNC_GPIOCTRL1", "0x00");
                ExportNodeParam.Add("SYNC_GPIODAT_OEN", "0x00");
                ExportNodeParam.Add("SYNC_GPIODAT_OVAL", "0x00");
                ExportNodeParam.Add("SYNC_GPIODAT_IV_DIS", "0xFF");
                ExportNodeParam.Add("SYNC_GPIODAT_IV_EN", "0x00");
                ExportNodeParam.Add("SYNC_GPIODAT_DS_DIS", "0xFF");
                ExportNodeParam.Add("SYNC_GPIODAT_DS_EN", "0x00");
                ExportNodeParam.Add("SYNC_GPIODAT_MUX_DIS", "0xFF");
                ExportNodeParam.Add("SYNC_GPIODAT_MUX_EN", "0x00");
                ExportNodeParam.Add("SYNC_GPIODAT_SET", "0xFF");
                ExportNodeParam.Add("SYNC_GPIODAT_CLR", "0x00");
                ExportNodeParam.Add("SYNC_GPIODAT_SEC_OEN", "0xFF");
                ExportNodeParam.Add("SYNC_GPIODAT_SEC_OVAL", "0x00");
                ExportNodeParam.Add("SYNC_GPIODAT_SEC_IV_DIS", "0xFF");
                ExportNodeParam.Add("SYNC_GPIODAT_SEC_IV_EN", "0x00");
                ExportNodeParam.Add("SYNC_GPIODAT_SEC_DS_DIS", "0xFF");
                ExportNodeParam.Add("SYNC_GPIODAT_SEC_DS_EN", "0x00");
            }

            ExportNodeParam.Add("REG_GPIOOEN", "0x00");
            ExportNodeParam.Add("REG_GPIOOVAL", "0x00");
            ExportNodeParam.Add("REG_GPIOIV", "0x00");
            ExportNodeParam.Add("REG_GPIODS", "0x00");
            ExportNodeParam.Add("REG_GPIOMUX", "0x00");
            ExportNodeParam.Add("REG_GPIOSET", "0x00");
            ExportNodeParam.Add("REG_GPIOCLR", "0x00");
            ExportNodeParam.Add("REG_GPIOIDTRIG", "0x00");
            ExportNodeParam.Add("REG_GPIOOEN_SEC", "0x00");
            ExportNodeParam.Add("REG_GPIOOVAL_SEC", "0x00");
            ExportNodeParam.Add("REG_GPIOIV_SEC", "0x00");
            ExportNodeParam.Add("REG_GPIODS_SEC", "0x00");


            // Empties dt only when it exists and has rows. Its columns are kept.
            if (dt != null && dt.Rows.Count != 0)
            {
                dt.Clear();
            }


            // Adds the mapping count as zero, ahead of the per-pin MODE and FUNC entries.
            ExportNodeParam.Add("TOTAL_NUM_OF_MAPPINGS", "0x00");


            // Sets the shared node before the pin names are read in the loop below.
            node = nNode;

            // Adds one MODE entry and one FUNC entry for each row of the mapping table. If two
            // rows give the same pin name, Add throws ArgumentException.
            for (int i = 0; i < IO_Mapping_Table.Rows.Count; i++)
            {
                ExportNodeParam.Add(GetPinNameFromIndex(i, nNode) + "MODE", "0x7F");
                ExportNodeParam.Add(GetPinNameFromIndex(i, nNode) + "FUNC", "0x16");
            }
        }
    }
}
