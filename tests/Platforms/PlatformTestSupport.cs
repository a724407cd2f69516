using System;
using System.Collections.Generic;
using DortaTor.Plugins.Peripherals.A2BPeriDevice;
using DortaTor.Plugins.Platforms.A2B;
using DortaTor.Plugins.Transceivers.Main;
using DortaTor.Plugins.Transceivers.SubNode;
using DortaTor.TypeDefinitions.Hosting;
using DortaTor.TypeDefinitions.Plugins;

namespace DortaTor.Tests.Platforms
{
    // The schematic the platform tests share: one main-node board and one sub-node board, created
    // through the host with the plug-in types their children name.
    internal static class Boards
    {
        internal const string Main = "MainNode";
        internal const string Sub = "SubNode1";

        internal static PluginHost Host()
        {
            return new PluginHost(new Dictionary<string, Type>
            {
                { "AD2428WBCPZ-X", typeof(AD232xMain_V2_0_0_0) },
                { "AD2420CC", typeof(A2bGenericDevice) },
                { "EvalAD2428WB1BZ.Transceiver", typeof(AD232xSubNode_V2_0_0_0) },
                { "AD2410A.Device", typeof(A2bGenericDevice) },
                { "Icon243x_TYPICAL.png", typeof(AD243xMain_V2_0_0_0) }
            });
        }

        // A main-node board takes its transceiver part number as the host hands a saved project.
        internal static PluginHost WithMainAndSubBoard()
        {
            var host = Host();
            host.Create(typeof(EvalAD2428WDZ_V2_0_0_0), Main,
                new[] { new PluginProperty { Name = "TransceiverPartNumber", Value = "AD2428WBCPZ-X" } });
            host.Create(typeof(EvalAD2428WB1BZ_V2_0_0_0), Sub);
            return host;
        }
    }
}
