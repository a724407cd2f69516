/*
 * Writes a JSON schematic of an AD2437 main board and two AD2433 sub boards to a fresh temp file,
 * runs the start's "discover" command on it through StartRun, and checks the discovery line and
 * one link line for each board.
 */
using System.IO;
using DortaTor.Tests.Start;
using Xunit;

namespace DortaTor.Tests.Transceivers
{
    /// <summary>An AD243x chain (AD2437 main board, two AD2433 sub boards) run from the start.</summary>
    public class AD243xChainTests
    {
        /// <summary>
        /// "bus" describes two sub nodes with their product ids and one peripheral at address 3C on
        /// node 0; "childTypes" maps child names to plug-in classes; "plugins" places Codec under
        /// Left through "parent"; "links" joins Head's master channel to Left's downstream pin and
        /// Left's upstream pin to Right's downstream pin. No plug-in sets an EEPROM path.
        /// </summary>
        private const string Schematic = @"{
  ""bus"": { ""subNodes"": 2, ""mainProductId"": ""37"", ""subNodeProductIds"": [ ""33"", ""33"" ],
    ""peripherals"": [ { ""node"": 0, ""address"": ""3C"" } ] },
  ""childTypes"": {
    ""adau2777.MainNode0"": ""DortaTor.Plugins.Transceivers.Main.AD243xMain_V2_0_0_0"",
    ""adau2777.SubNode0"": ""DortaTor.Plugins.Transceivers.Main.AD243xMain_V2_0_0_0"",
    ""AD2433WB1BZ.Transceiver"": ""DortaTor.Plugins.Transceivers.SubNode.AD243xSubNode_V2_0_0_0"",
    ""Header"": ""DortaTor.Plugins.Peripherals.A2BPeriDevice.A2bGenericDevice"",
    ""GpioTr"": ""DortaTor.Plugins.Peripherals.A2BPeriDevice.A2bGenericDevice"" },
  ""plugins"": [
    { ""class"": ""DortaTor.Plugins.Channels.A2BChannel_V2_0_0_0"", ""uid"": ""Bus7"" },
    { ""class"": ""DortaTor.Plugins.Platforms.A2B.EvalAD2437A1MZ_V2_0_0_0"", ""uid"": ""Head"" },
    { ""class"": ""DortaTor.Plugins.Platforms.A2B.EvalAD2433WB1BZ_V2_0_0_0"", ""uid"": ""Left"" },
    { ""class"": ""DortaTor.Plugins.Platforms.A2B.EvalAD2433WB1BZ_V2_0_0_0"", ""uid"": ""Right"" },
    { ""class"": ""DortaTor.Plugins.Peripherals.A2BPeriDevice.A2bGenericDevice"", ""uid"": ""Codec"", ""parent"": ""Left"",
      ""properties"": { ""PeripheralName"": ""Codec"", ""I2CAddress"": ""3C"", ""ProgMode"": ""BULK"", ""PeriDevEthernetSelect"": true } } ],
  ""links"": [
    { ""source"": ""Head"", ""sourcePin"": ""Head.A2B Master Channel 1"", ""target"": ""Left"", ""targetPin"": ""Left.A2B_DOWN"" },
    { ""source"": ""Left"", ""sourcePin"": ""Left.A2B_UP"", ""target"": ""Right"", ""targetPin"": ""Right.A2B_DOWN"" } ]
}";

        [Fact]
        public void TheChainCompilesWithoutAnEepromPathSetAndDiscoversEveryNode()
        {
            // StartRun.TempDir gives a new GUID-named folder, so each run writes its own schematic
            // file.
            var file = Path.Combine(StartRun.TempDir(), "ad243x.json");
            File.WriteAllText(file, Schematic);

            var lines = StartRun.Lines(file, "discover");

            // The main board is reported as node -1, and the sub nodes are numbered in link order:
            // Left, linked directly to Head, is node 0, and Right, linked after Left, is node 1.
            Assert.Contains("[Info] Bus7.A2B discovery passed. Sub nodes discovered: 2", lines);
            Assert.Contains("Head [Head_3]: node -1, linked", lines);
            Assert.Contains("Left [Left_0]: node 0, linked", lines);
            Assert.Contains("Right [Right_0]: node 1, linked", lines);
        }
    }
}
