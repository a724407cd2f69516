/*
 * Serializable partial class grouping an aCPRegDB array, uint-keyed CPRegNameValMap entries, two
 * port numbers, an I2C address and two strings.
 */
namespace DortaTor.A2bSdk.RegModel
{
    using System;
    using System.Xml.Serialization;    

    [Serializable]
    public partial class CPRegModel
    {
        public aCPRegDB[] RegDB;

        /// <summary>
        /// Starts null, so callers must create it before use.
        /// </summary>
        public System.Collections.Generic.Dictionary<uint, CPRegNameValMap> aA2BAddrRegValMap;
        public CPRegNameValMap oA2BRegNameVal;

        public UInt32 nTxPort;
        public UInt32 nRxPort;
        public byte nI2CAddr;

        public string sRxPortTab;
        public string sTxPortTab;
    }
}
