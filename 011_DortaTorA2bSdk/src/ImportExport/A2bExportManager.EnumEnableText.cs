namespace DortaTor.A2bSdk.ImportExport
{
    public partial class A2bExportManager
    {
        /// <summary>
        /// Text of an enable flag held as a byte: any non-zero value is "Enable", zero is "Disable".
        /// </summary>
        public static string function_Enum_Enable(byte Value)
        {
            if (Value != 0)
                return "Enable";
            return "Disable";
        }
    }
}
