using Xunit;

namespace DortaTor.Tests.Channel
{
    /// <summary>
    /// The channel keeps chain state in statics (shared by every channel, as in the host) and the
    /// SDK client in a process-wide adapter lock: the channel tests run one at a time.
    /// </summary>
    [CollectionDefinition("Channel", DisableParallelization = true)]
    public class ChannelCollection
    {
    }
}
