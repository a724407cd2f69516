/*
 * Plain carrier for one block: its label, start address and ordered fields.
 */
using System.Collections.Generic;

namespace DortaTor.A2bSdk.Extension.TrxInfo
{
    public class ModuleInfoBlock
    {
        public string BlockName;
        public int Address;
        public List<ModuleInfoField> itemsList;
    }
}
