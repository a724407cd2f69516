using System;

namespace DortaTor.A2bSdk.RegModel
{
    /// <summary>
    /// Name, current and reset value of one CP node register.
    /// </summary>
    [Serializable()]
    public class CPRegNameValMap
    {
        public string sRegName;
        public uint nRegVal;
        public uint nCurrRegVal;
        public uint nResetRegVal;
        public CPRegNameValMap()
        {
            sRegName = "";
        }
    }
}
