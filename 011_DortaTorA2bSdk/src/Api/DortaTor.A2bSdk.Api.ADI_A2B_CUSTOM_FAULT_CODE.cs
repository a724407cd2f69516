namespace DortaTor.A2bSdk.Api
{
    /// <summary>
    /// Fault codes the SDK adds to the network ones; numbered apart from ADI_A2B_FAULT_CODE since
    /// both are matched in one switch.
    /// </summary>
    public enum ADI_A2B_CUSTOM_FAULT_CODE
    {
        ADI_A2B_RX_PHASE_LOCKED_LOOP_UNLOCK = 0x100
    }
}
