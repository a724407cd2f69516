using System.Collections.Generic;
using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Api.SingleMain;
using DortaTor.A2bSdk.Pwrcalc;
using Xunit;
using static DortaTor.Tests.Sdk.StreamTestNetwork;

namespace DortaTor.Tests.Sdk
{
    [Collection(StreamTestNetwork.Collection)]
    public class PowerTests
    {
        /// <summary>
        /// A self-powered main node feeds two bus-powered sub nodes over 5 m and 10 m of cable.
        /// Each bus-powered node draws its own current plus the current of the nodes behind it,
        /// and each link drops current times resistance (mA x ohm = mV).
        /// </summary>
        [Fact]
        public void PowerOfBusPoweredSubNodesFollowsTheirCurrentsAndCables()
        {
            A2bSdkClient client = Build(2);
            client.A2bAddStream(Stream(client, "Front", -1, 2, 24, 0, 1));
            client.A2bAddStream(Stream(client, "Mic", 1, 4, 24, -1));
            SetCable(client, 0, 5);
            SetCable(client, 1, 10);
            client.A2bAutoSlotCalc();
            client.A2bAutoCalcAndValidate();

            Assert.True(client.A2bGetCableLen(out Dictionary<int, float> cable));
            Assert.Equal(new[] { 4f, 5f, 10f }, new[] { cable[-1], cable[0], cable[1] });
            Assert.True(client.A2bGetOverAllCableLen(out double overall));
            Assert.Equal(15.0, overall);

            Assert.True(client.GetA2bNodesPowerCalcParams(out List<PowerCalcParams> settings));
            Assert.Equal(new[] { true, false, false }, settings.Select(s => s.Selfpwr));
            settings.ForEach(s => s.fCableLength = cable[s.nodeId]);

            PwrCalc power = client.A2bPowerOutputCompute(settings, false);

            PowerCalcOutPuts main = power.pwrOut[0], sub0 = power.pwrOut[1], sub1 = power.pwrOut[2];
            // The main node runs from its 9 V regulator through one diode (0.4 V).
            Assert.Equal(8.6f, main.Vin, 3);
            // Currents add up towards the main node; the last node feeds nothing.
            Assert.Equal(0f, sub1.Ib);
            Assert.Equal(sub1.Ivin, sub1.Ia, 3);
            Assert.Equal(sub1.Ia, sub0.Ib, 3);
            Assert.Equal(sub0.Ivin + sub1.Ia, sub0.Ia, 3);
            Assert.Equal(sub0.Ia, main.Ib, 3);
            // The 10 m link: the phantom path of sub node 0 (1.85 ohm), the connector and inductors
            // of sub node 1 (0.54 ohm) and 2 x 10 m of 0.055 ohm/m cable.
            Assert.Equal(1.85f + 0.54f + 1.1f, sub1.Rbetween, 3);
            Assert.Equal(main.Vnode - sub0.Ia * sub0.Rbetween / 1000, sub0.Vnode, 3);
            Assert.Equal(sub0.Vnode - sub1.Ia * sub1.Rbetween / 1000, sub1.Vnode, 3);
            Assert.True(main.Vin > sub0.Vin && sub0.Vin > sub1.Vin);

            Assert.Equal(sub1.Vin, power.pwrSummary.VinMin);
            Assert.True(power.pwrSummary.EnoughVin);
            Assert.Equal(new[] { -1 }, power.pwrSummary.SelfPowrdNodes);
            Assert.Equal(power.pwrOut.Max(o => o.NodePowerDis), power.pwrSummary.NodePwrMax);
            Assert.True(power.pwrSummary.PowStatus);
        }

        private static void SetCable(A2bSdkClient client, int node, float metres)
        {
            NodeProp prop = client.A2bGetNodeProp(node);
            prop.Policy.nAsideCableLen = metres;
            client.A2bSetNodeProp(node, prop);
        }
    }
}
