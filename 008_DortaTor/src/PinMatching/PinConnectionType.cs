namespace PinMatching
{
    /// <summary>
    /// Kind of node at each end of a link, read from its pin names (see LinkChainBuilder).
    /// </summary>
    internal enum PinConnectionType
    {
        Invalid,
        MainToSimple,
        MainToSub,
        SimpleToSub,
        SubToSimple,
        SubToSub
    }
}
