namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// TDM channel size field (I2SGCFG bit 4, masked, not shifted) of a 241x main node.
    /// </summary>
    public enum TDMCHANNELSIZE
    {
        _24BIT = 0,
    }
}
