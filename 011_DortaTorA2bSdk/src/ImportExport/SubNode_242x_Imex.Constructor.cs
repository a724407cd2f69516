/*
 * Supplies an empty public parameterless constructor for this partial class.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.Design;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class SubNode_242x_Imex
    {
        /// <summary>
        /// Sets nothing, so every field keeps its default value.
        /// </summary>
        public SubNode_242x_Imex()
        {

        }

    }
}
