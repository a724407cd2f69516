using System;

namespace DortaTor.A2bSdk.ImportExport
{

    public static partial class MainNode_242x_Imex
    {


        /// <summary>
        /// Static, so one value shared by every caller; null until assigned.
        /// </summary>
        public static String DocName;
        public static String exceptions;
    }


}
