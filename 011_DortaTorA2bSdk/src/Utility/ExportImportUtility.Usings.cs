using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml.Serialization;
using DortaTor.A2bSdk.Api;

namespace DortaTor.A2bSdk.Utility
{
    public static partial class ExportImportUtility
    {


    }
}
