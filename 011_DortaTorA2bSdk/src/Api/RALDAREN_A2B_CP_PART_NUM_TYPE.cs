namespace DortaTor.A2bSdk.Api
{
    /// <summary>
    /// Part number of a node's CP transceiver (ADI_A2B_NODE.eCPPartNum); no member is named
    /// anywhere in the code.
    /// </summary>
    public enum RALDAREN_A2B_CP_PART_NUM_TYPE
    {
    }
}
