using Xunit;

namespace DortaTor.Tests.Start
{
    /// <summary>The channel's BERT, used through the start as the BERT window is used.</summary>
    public class CalculationTests
    {
        [Fact]
        public void ErrorsGeneratedOnTheMainNodeAfterTheResetAreCountedThere()
        {
            var lines = StartRun.Lines("example.json", "bert", "BertCalcEnableDCRCERR=true", "BertCalcGenErrSelNode=1", "BertCalcGenDCRCERR=true", "BertCalcGenerateError=true");

            // One downstream CRC error generated on node 1 (the main node), none elsewhere.
            var results = lines.FindAll(l => l.StartsWith("Ch1 BERT ") && l.Contains(": analyzed bits "));
            Assert.Equal(3, results.Count);
            Assert.Contains(", bit errors 1,", results[0]);
            Assert.Contains(", bit errors 0,", results[1]);
            Assert.Contains(", bit errors 0,", results[2]);
            Assert.Contains("Ch1 BERT stopped", lines);
        }
    }
}
