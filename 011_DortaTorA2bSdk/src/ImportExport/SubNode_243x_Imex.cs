using Newtonsoft.Json;
using System.Security.Cryptography;


namespace DortaTor.A2bSdk.ImportExport
{
    public partial class SubNode_243x_Imex
    {
    }
}
