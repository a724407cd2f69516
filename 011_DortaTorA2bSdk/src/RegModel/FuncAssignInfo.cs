/*
 * Collects user text lines and pin name/functionality entries, both lists starting empty, not
 * null.
 */
using System.Collections.Generic;

namespace DortaTor.A2bSdk.RegModel
{
    public class FuncAssignInfo
    {
        public List<string> UserInfo;
        public List<PinInfo> pinInfo;

        public FuncAssignInfo()
        {
            UserInfo = new List<string>();
            pinInfo = new List<PinInfo>();
        }
    }
}
