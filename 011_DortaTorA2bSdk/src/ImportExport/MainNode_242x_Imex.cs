using System;

namespace DortaTor.A2bSdk.ImportExport
{

    public static partial class MainNode_242x_Imex
    {


    }


}
