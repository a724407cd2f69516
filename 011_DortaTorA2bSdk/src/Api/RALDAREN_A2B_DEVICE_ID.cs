namespace DortaTor.A2bSdk.Api
{
    /// <summary>
    /// Identity of a device connected to a node; GENERIC is the default.
    /// </summary>
    public enum RALDAREN_A2B_DEVICE_ID
    {
        GENERIC
    }
}
