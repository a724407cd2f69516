using Newtonsoft.Json.Linq;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class SubNode_Imex
    {
    }
}
