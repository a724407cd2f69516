/*
 * Declares two mutable static strings, both starting empty, shared by every part of this partial
 * class.
 */
using Newtonsoft.Json;
using System.Security.Cryptography;

namespace DortaTor.A2bSdk.ImportExport
{    
    public static partial class MainNode_242x_Imex
    {
        public static string DocName = "";
        public static string exceptions = "";

        static MainNode_242x_Imex()
        {
        }
    }
}
