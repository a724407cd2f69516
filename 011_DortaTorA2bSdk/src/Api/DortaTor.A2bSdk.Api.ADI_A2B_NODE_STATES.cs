namespace DortaTor.A2bSdk.Api
{
    /// <summary>
    /// Values of ADI_A2B_NODE.bActive.
    /// </summary>
    public enum ADI_A2B_NODE_STATES
    {
        ADI_A2B_NODE_INACTIVE = 0,
        ADI_A2B_NODE_ACTIVE = 1
    }
}
