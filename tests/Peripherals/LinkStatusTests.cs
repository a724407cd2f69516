/*
 * Drives a generic A2B peripheral plug-in through the inter-plug-in messages a channel sends it,
 * and checks its link status and whether its settings reach an SDK client. The peripheral's name
 * and address reach the client when the read/write-done list after the callback message names this
 * peripheral, and they do not when it names another one. A later process-status message sets the
 * link status either way, and a Discovery phase message clears it again.
 */
using System.Collections.Generic;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Api.SingleMain;
using DortaTor.Plugins.Peripherals.A2BPeriDevice;
using DortaTor.Tests.Sdk;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Hosting;
using Xunit;

namespace DortaTor.Tests.Peripherals
{
    public class LinkStatusTests
    {
        // What the channel sends a peripheral: one message, or one followed by the main node's list of
        // peripherals whose read/write processing is done.
        private static InterPlugInMessageEventArgs Messages(string name, Dictionary<string, object> info, params string[] rdWrDone)
        {
            var args = new InterPlugInMessageEventArgs();
            args.Messages.Add(new InterPlugInMessage { Name = name, MessageInfo = info });
            if (rdWrDone.Length > 0)
            {
                args.Messages.Add(new InterPlugInMessage
                {
                    Name = "RequestRdWrStatus",
                    MessageInfo = new Dictionary<string, object> { { "RdWrProcessStatus", new List<string>(rdWrDone) } }
                });
            }

            return args;
        }

        /// <summary>
        /// Builds a client with a main node, one sub node and one peripheral configuration, so that
        /// A2bGetPeriConfig(0, 0, ...) has an entry to read back.
        /// </summary>
        private static A2bSdkClient SubNodeWithOnePeripheral()
        {
            var client = new A2bSdkClient();
            client.A2bSDKInit(new NotReadyAdapter(), false);
            client.A2bAddMainNode();
            client.A2bAddSubNode();
            client.A2bAddPeriConfig(0, 1);
            return client;
        }

        [Fact]
        public void LinkStatusFollowsTheNodeAndTheSettingsReachTheSdk()
        {
            var host = new PluginHost();
            var device = (A2bGenericDevice)host.Create(typeof(A2bGenericDevice), "Peri1");
            host.SetProperty("Peri1", "PeripheralName", "Amp");
            // The address is given as the text "50" and read back below as 0x50, so the property
            // is read as hexadecimal.
            host.SetProperty("Peri1", "I2CAddress", "50");
            var client = SubNodeWithOnePeripheral();

            device.ReceiveInterPlugInMessage(null, Messages(PeriChannelConstants.PsdkCallbackGet,
                new Dictionary<string, object> { { "SdkClient", client } }, "Peri1"));
            device.ReceiveInterPlugInMessage(null, Messages(PeriChannelConstants.PmainProcStatus,
                new Dictionary<string, object> { { "LinkDone", true }, { "Peri1", 0 }, { "PeriPos", 0 } }));

            // Only after both messages does the SDK hold the peripheral's name and address.
            Assert.True(device.LinkStatus.LinkDone);
            Assert.Equal(0, device.LinkStatus.NodeID);
            Assert.True(client.A2bGetPeriConfig(0, 0, out PeriProp inSdk));
            Assert.Equal("Amp", inSdk.PeripheralName);
            Assert.Equal((ushort)0x50, inSdk.I2CAddress);

            // Entering the Discovery phase resets LinkDone, so a new discovery starts with an
            // unlinked peripheral.
            device.ReceiveInterPlugInMessage(null, Messages(PeriChannelConstants.GuiExecutePhase,
                new Dictionary<string, object> { { "Phase", EProjectState.Discovery } }));

            Assert.False(device.LinkStatus.LinkDone);
        }

        [Fact]
        public void SdkClientIsNotTakenBeforeTheMainNodeHasDoneThisPeripheral()
        {
            var host = new PluginHost();
            var device = (A2bGenericDevice)host.Create(typeof(A2bGenericDevice), "Peri1");
            host.SetProperty("Peri1", "PeripheralName", "Amp");
            var client = SubNodeWithOnePeripheral();

            device.ReceiveInterPlugInMessage(null, Messages(PeriChannelConstants.PsdkCallbackGet,
                new Dictionary<string, object> { { "SdkClient", client } }, "Peri2"));
            device.ReceiveInterPlugInMessage(null, Messages(PeriChannelConstants.PmainProcStatus,
                new Dictionary<string, object> { { "LinkDone", true }, { "Peri1", 0 }, { "PeriPos", 0 } }));

            // The link status still follows the status message even though the settings were not
            // handed over.
            Assert.True(device.LinkStatus.LinkDone);
            Assert.True(client.A2bGetPeriConfig(0, 0, out PeriProp inSdk));
            // inSdk may be null here, hence the null-conditional; in either case the name Amp must
            // not have reached the SDK.
            Assert.NotEqual("Amp", inSdk?.PeripheralName);
        }
    }
}
