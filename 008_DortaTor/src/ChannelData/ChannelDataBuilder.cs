/*
 * Builds channel identifiers on the NetworkReturnData given at construction. SetChannelUid records
 * a chain master uid and derives a reusable channel uid from the last underscore-separated part of
 * it.
 */
using DortaTor.TypeDefinitions.Dom.SsprjDom;
using DortaTor.TypeDefinitions.Plugins;
using System;
using System.Linq;

namespace ChannelData
{
    class ChannelDataBuilder
    {

        private NetworkReturnData networkReturnData;
        public ChannelDataBuilder(NetworkReturnData returnData)
        {
            this.networkReturnData = new NetworkReturnData();
            this.SetNetworkReturnData(returnData);
        }
        internal void SetChannelUid(string chainMasterUid)
        {
            // A null or empty uid leaves both fields unchanged.
            if (string.IsNullOrEmpty(chainMasterUid)) return;
            var LeftUid = "BNODE_";
            // For "CM_12 " the last part is "12" after trimming, so the reuse uid becomes
            // "BNODE__r_12".
            var RightUid = chainMasterUid.Split('_').LastOrDefault().Trim();
            var ReUid = (LeftUid + "_r_" + RightUid);
            networkReturnData.ChainMaster = chainMasterUid;
            networkReturnData.ReuseableChannelUid = ReUid;
        }
        private void SetNetworkReturnData(NetworkReturnData returnData)
        {
            this.networkReturnData = returnData;
        }

    }
}
