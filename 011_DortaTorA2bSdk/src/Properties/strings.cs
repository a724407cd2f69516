namespace DortaTor.A2bSdk.Properties
{
    /// <summary>
    /// Message texts of the chain's post-discovery monitoring and rediscovery
    /// (A2BChain/A2bChain.AutoDiscovery.cs), read as Properties.strings.X (the resource table is not in the
    /// repository; the texts follow the names).
    /// </summary>
    internal static class strings
    {
        internal const string StringAppName = "A2B SDK";
        internal const string StringN = "A2B Network";
        internal const string StringDiag_EN = "A2B Network Diagnostics";

        internal const string PostDiscFltGenMesg = "A fault was detected after discovery";
        internal const string PostDiskFltBusDrop = "A bus drop was detected after discovery";
        internal const string MasterNode = " at the main node";
        internal const string SltNode = " at sub node ";
        internal const string FaultInterEx = ", fault interrupt type ";

        internal const string RedisAttEx = "An error occurred while attempting rediscovery.";
        internal const string RedisSuccAttpt = "The network was rediscovered after ";
        internal const string RedisSuccAttpts = " attempt(s).";
        internal const string RedisFltAtt = "Rediscovery failed. The network could not be recovered.";

        internal const string CritErrCaption = "A bus drop was detected. ";
        internal const string CritErrCaption1 = "A fault was detected after discovery. ";
        internal const string SoftRetryMesg1 = "Rediscovery will be attempted up to ";
        internal const string SoftRetryMesg2 = " times.";
        internal const string SoftRetryMesg3 = " Rediscovery starts ";
        internal const string SoftRetryMesg4 = "from the failed node (partial rediscovery).";
        internal const string SoftRetryMesg5 = "from the main node (full rediscovery).";

        internal const string CritErrPhyConn = "The hardware connection is not ready.";
        internal const string NodesSpiderResultTitle = "Node Scan Result";
        internal const string NodesReconnTip = "Nodes answered on the bus. Line fault diagnostics have been turned off.";
        internal const string NodesNoReconn = "No node answered on the bus.";

        internal const string MasNodeIDEqu = "Main node ID = ";
        internal const string SltNodeIDEqu = "Sub node after node ";
        internal const string IDEqu = ", ID = ";
        internal const string SltNodeVendorIDMismatchMsgTitle = "Node Identity Mismatch";
        internal const string SltNodeVendorIDMismatchMsg1 = " Vendor ID mismatch: expected ";
        internal const string SltNodeVendorIDMismatchMsg2 = ", read ";
        internal const string SltNodeProdIDMismatchMsg1 = " Product ID mismatch: expected ";
        internal const string SltNodeProdIDMismatchMsg2 = ", read ";
        internal const string SltNodeRevIDMismatchMsg1 = " Revision mismatch: expected ";
        internal const string SltNodeRevIDMismatchMsg2 = ", read ";
        internal const string SltNodeIDonDup = "Duplicate node ID ";
        internal const string SltNodeIDonDupTitle = "Duplicate Node ID";
    }
}
