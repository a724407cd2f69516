using System;
using System.Collections.Generic;

namespace DortaTor.A2bSdk.RegModel
{
    /// <summary>
    /// Register group of a CP node. aRegisters holds one register list per port; groups without
    /// ports use list 0 only.
    /// </summary>
    [Serializable()]
    public class aCPRegDB
    {
        public string aGrpName = "";
        public string aGrpDescr = "";
        public string aGrpUID = "";
        public bool isTabReq = false;
        public List<List<aA2BRegsstruct>> aRegisters;
        public aCPRegDB()
        {
            aRegisters = new List<List<aA2BRegsstruct>>();
        }
    }
}
