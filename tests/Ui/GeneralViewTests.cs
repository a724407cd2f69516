using System.Linq;
using DortaTor.Plugins.Transceivers.Main;
using DortaTor.TypeDefinitions.Hosting;
using Xunit;

namespace DortaTor.Tests.Ui
{
    public class GeneralViewTests
    {
        // The general tab of a node's window sends its help texts (bad entries, hints) as the intra-plug-in
        // message "NodeDispHelperMsgUpdate_" + message type; the node posts them to the output window.
        [Fact]
        public void AHelpTextOfTheGeneralTabReachesTheOutputWindow()
        {
            var host = new PluginHost();
            host.Create(typeof(AD243xMain_V2_0_0_0), "Main0");
            var screen = host.AttachControl(new ScreenProbe(), "Main0");

            screen.Send("NodeDispHelperMsgUpdate_Error", "INVALID_STRING+");

            Assert.Contains(host.OutputMessages, m => m.Text == "INVALID_STRING+");
        }
    }
}
