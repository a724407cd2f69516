using System.IO;
using System.Linq;
using DortaTor.Plugins.Platforms;
using DortaTor.Tests.Platforms;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.TypeDefinitions.Plugins.A2BAInternals;
using Xunit;

namespace DortaTor.Tests.Ui
{
    public class AnalyzerModeTests
    {
        // The analyzer widget (001 AnalyzerPlatform243x) sends the mode the user picks from its list as the
        // plug-in property "SelectedItem"; the analyzer platform's pins follow the mode.
        [Fact]
        public void ModeChosenOnTheWidgetSwapsTheAnalyzerPins()
        {
            // The analyzer program's workspace, which a mode change clears of its projects.
            Directory.CreateDirectory(AnalyzerPlatformCommon._appDataPath + "Workspace/");
            var host = Boards.Host();
            var analyzer = host.Create(typeof(AnalyzerPlatform243x), "Analyzer",
                new[] { new PluginProperty { Name = "TransceiverPartNumber", Value = "AD2430" } });

            host.SetProperty("Analyzer", "SelectedItem", "Post-Analysis-Mode");

            Assert.DoesNotContain(analyzer.PinDefinitions, p => p.Name == "USB");
            Assert.Contains(analyzer.PinDefinitions, p => p.Name == "A2BIn_Analyzer_Pin" && p.IsTarget);
            Assert.Contains(analyzer.PinDefinitions, p => p.Name == "A2BOut_Analyzer_Pin" && p.IsSource);

            host.SetProperty("Analyzer", "SelectedItem", "PassThrough-Mode");

            Assert.Equal(new[] { "USB" }, analyzer.PinDefinitions.Where(p => p.Name == "USB" || p.Name.StartsWith("A2B")).Select(p => p.Name));
        }
    }
}
