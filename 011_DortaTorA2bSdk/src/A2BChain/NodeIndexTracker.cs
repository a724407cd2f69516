namespace DortaTor.A2bSdk.A2BChain
{
    /// <summary>
    /// Held by A2bChain (written from its use there).
    /// </summary>
    internal class NodeIndexTracker
    {
    }
}
