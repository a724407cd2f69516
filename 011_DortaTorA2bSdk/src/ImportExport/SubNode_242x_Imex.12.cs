using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using DortaTor.A2bSdk.Exceptions;
using DortaTor.A2bSdk.A2bFramework;
using DortaTor.A2bSdk.Utilities;
using System.ComponentModel.Design;
using DortaTor.A2bSdk.Legacy;
using DortaTor.A2bSdk.RegisterModels;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class SubNode_242x_Imex
    {
        public SubNode_242x_Imex()
        {

        }

        /// <summary>
        /// Static, so one value is shared by every instance and every import or export; starts
        /// empty until a document name is assigned.
        /// </summary>
        public static string DocName = "";
        /// <summary>
        /// Static text shared across all instances; starts empty.
        /// </summary>
        public static string exceptions = "";
    }
}
