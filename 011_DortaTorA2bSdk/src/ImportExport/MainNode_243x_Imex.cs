using Newtonsoft.Json;
using Serilog;

namespace DortaTor.A2bSdk.ImportExport
{
    public class MainNode_243x_Imex
    {
        /// <summary>
        /// Static, so one value is shared process-wide; null until assigned.
        /// </summary>
        public static string DocName;
      
        public static string exceptions;



     
    }
}
