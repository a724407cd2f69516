/*
 * Holds two static strings, both starting empty, shared by every instance and partial part of
 * SubNode_243x_Imex.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Serilog;
using System;

namespace DortaTor.A2bSdk.ImportExport
{
    #region 243x Network Files

    public partial class SubNode_243x_Imex
    {

        #region Private Data
        /// <summary>
        /// Being static, each field holds one value seen by all callers.
        /// </summary>
        public static String DocName = "";
        public static String exceptions = "";
        #endregion

        #region Public Methods

        #endregion
    }
    #endregion
}
