/*
 * Plain carrier for one field: its label and its size.
 */
namespace DortaTor.A2bSdk.Extension.TrxInfo
{
    public class ModuleInfoField
    {
        public string content;
        public int size;
    }
}
