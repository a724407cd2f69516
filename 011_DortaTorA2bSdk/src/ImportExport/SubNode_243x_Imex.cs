using Newtonsoft.Json;
using System.Security.Cryptography;

using DortaTor.A2bSdk.Targets;
using DortaTor.A2bSdk.Targets.ADAU2401;
using DortaTor.A2bSdk.Log;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class SubNode_243x_Imex
    {
        /// <summary>
        /// Static, so one document name is shared by every import and export.
        /// </summary>
        static public string DocName;
        /// <summary>
        /// Static error text gathered during import or export, shared across instances.
        /// </summary>
        static public string exceptions;
    }
}
