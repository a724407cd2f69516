/*
 * Checks that register values written through the transceivers' SDK communicators between compile
 * and download are on the simulated bus once the channel processes the compile result, each on its
 * own node.
 */
using Xunit;

namespace DortaTor.Tests.Channel
{
    [Collection("Channel")]
    public class DownloadTests
    {
        [Fact]
        public void TheDeviceHoldsTheNodeSettingsMadeBeforeTheDownload()
        {
            var chain = new DrawnChain(2, 2);
            chain.Scan();
            var compiled = chain.Compile();
            // Node settings made through the transceivers' communicators (as their views do)
            // between compile and download.
            Assert.True(chain.Transceiver("Sub0").SdkComm.RegSet(0x42, 0x12));
            Assert.True(chain.Transceiver("Sub1").SdkComm.RegSet(0x4D, 0x06));
            Assert.True(chain.Transceiver("Main").SdkComm.RegSet(0x41, 0x20));

            Assert.Empty(chain.Channel.ProcessCompileResults(chain.Target, compiled).Errors);

            Assert.Equal(0x12, chain.Bus.SubNodes[0][0x42]);
            Assert.Equal(0x06, chain.Bus.SubNodes[1][0x4D]);
            Assert.Equal(0x20, chain.Bus.MainNode[0x41]);
            // Sub0 got register 0x42 but Sub1 did not, so a write lands only on the node whose
            // communicator made it.
            Assert.Equal(0x00, chain.Bus.SubNodes[1][0x42]);
        }
    }
}
