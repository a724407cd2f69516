namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// TDM mode field (I2SGCFG bits 0-2) of a 241x main node.
    /// </summary>
    public enum TDMMODE
    {
        _2CH = 0,
        _4CH = 1,
        _8CH = 2,
        _12CH = 3,
        _16CH = 4,
        _20CH = 5,
        _32CH = 7,
    }
}
