using DortaTor.A2bSdk.Api;
using DortaTor.Tests.Channel;
using Newtonsoft.Json;
using Xunit;

namespace DortaTor.Tests.Ui
{
    [Collection("Channel")]
    public class TargetProcessorTests
    {
        // The target processor view (005 Channels.TP.A2BConfigUI, TargetProcessorViewModel) forwards its
        // discovery settings (TargetProp*); the channel puts them into the SDK's network policy and sends
        // the policy back as NetworkPolicy, which the view shows.
        [Fact]
        public void DiscoverySettingsReachTheNetworkPolicy()
        {
            var chain = DrawnChain.Downloaded();
            var view = chain.Host.AttachControl(new ScreenProbe(), "Ch1");

            Assert.True(view.Set("TargetPropPartialDiscoveryCheckBoxState", true));
            Assert.True(view.Set("TargetPropCntNoofAttempts", 5));
            Assert.True(view.Set("TargetPropCntDiscoveryStartDelay", 40u));

            var policy = Assert.IsType<A2bNwPolicy>(view.Last("NetworkPolicy"));
            Assert.True(policy.oLineFaultDbSettings.CanPerformPartialDiscovery);
            Assert.Equal(5, policy.oLineFaultDbSettings.nNumAttemptsCritical);
            Assert.Equal(40, policy.nDiscoveryStartDelay);
        }

        // A discovery mode chosen on the view changes the policy the view holds and raises NetworkPolicy.
        [Fact]
        public void TheDiscoveryModeChosenReachesTheSdk()
        {
            var chain = DrawnChain.Downloaded();
            var view = chain.Host.AttachControl(new ScreenProbe(), "Ch1");
            var policy = JsonConvert.DeserializeObject<A2bNwPolicy>(JsonConvert.SerializeObject(view.Last("NetworkPolicy")));
            Assert.NotEqual(ADI_A2B_DISCOVERY_MODE.A2B_OPTIMIZED_DISCOVERY, policy.DsvryMode);
            policy.DsvryMode = ADI_A2B_DISCOVERY_MODE.A2B_OPTIMIZED_DISCOVERY;

            Assert.True(view.Set("NetworkPolicy", policy));

            Assert.Equal(ADI_A2B_DISCOVERY_MODE.A2B_OPTIMIZED_DISCOVERY, chain.Transceiver("Main").SdkComm.SdkClient.A2bGetNetworkPolicy().DsvryMode);
        }
    }
}
