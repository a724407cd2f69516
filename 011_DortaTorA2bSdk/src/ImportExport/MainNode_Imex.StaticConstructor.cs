/*
 * Gives the shared document name and exception text empty starting values.
 */
using System.Windows;

namespace DortaTor.A2bSdk.ImportExport
{
    public static partial class MainNode_Imex
    {
        /// <summary>
        /// Runs once, before any member of the class is first used.
        /// </summary>
        static MainNode_Imex()
        {
            DocName = "";
            exceptions = "";
        }
    }
}
