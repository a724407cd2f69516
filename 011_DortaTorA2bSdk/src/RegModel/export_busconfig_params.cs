/*
 * Plain data holder with public fields, no logic and no defaults. Callers set each needed field
 * themselves; unset strings stay null and unset numbers stay zero.
 */
using System.Collections;
using System.Collections.Generic;

namespace DortaTor.A2bSdk.RegModel
{
    /// <summary>
    /// Parameters of one bus-configuration (BCF) export.
    /// </summary>
    public class export_busconfig_params
    {
        /// <summary>
        /// Untyped ArrayList, so element types are not checked when compiling.
        /// </summary>
        public ArrayList A2BGraph;
        public bool bCompressionEnable;
        public bool bSuperBCFEnable;
        public bool bOptimizeForMem;
        public string sCFileName;
        public string sHFileName;
        public string sVersionNum;
        public Dictionary<string, string> ConfigDataNameArray;
        public int nCurrBCFIndex;
        public int nDefaultBCFIndex;
        public int nMaxBCF;
    }
}
