using Newtonsoft.Json;
using Serilog;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class MainNode_243x_Imex
    {



     
    }
}
