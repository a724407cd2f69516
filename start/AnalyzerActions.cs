using System;
using System.Collections.Generic;
using System.Linq;
using DortaTor.Plugins.Channels;
using DortaTor.Plugins.Peripherals.A2BPeriDevice;
using DortaTor.Plugins.Transceivers.A2BTransceivers;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.TypeDefinitions.Plugins.A2BAInternals;

namespace DortaTor.Start
{
    /// <summary>
    /// The actions on an analyzer platform (002) in a channel's chain. The channel's download launches the
    /// analyzer through the platform; register and peripheral accesses then go over the analyzer's emulator
    /// through the UI communicators. Each action ends as the host ends a session: it saves the project and
    /// closes, and the analyzers stop monitoring, disconnect and close.
    /// </summary>
    public static partial class Program
    {
        // The analyzer is launched through the channel's download: it creates or opens the channel's
        // project, loads its view, connects and, with the feature "monitor", enables the bus monitor and
        // starts a capture; then the host saves and closes.
        private static void Analyze(Session session)
        {
            WithAnalyzer(session, () => { });
        }

        // analyzer-regread <node board or transceiver Uid> <register>: over the analyzer's emulator.
        private static void AnalyzerRegisterRead(Session session)
        {
            WithAnalyzer(session, () => PrintRegister(session, OverAnalyzer(session, Transceiver(session)), session.Number(1)));
        }

        // analyzer-regwrite <node board or transceiver Uid> <register> <value>: over the analyzer's emulator.
        private static void AnalyzerRegisterWrite(Session session)
        {
            WithAnalyzer(session, () => WriteRegister(session, OverAnalyzer(session, Transceiver(session))));
        }

        // analyzer-periread <peripheral Uid> <register>: over the analyzer's emulator.
        private static void AnalyzerPeripheralRead(Session session)
        {
            WithAnalyzer(session, () => PrintPeripheralRegister(session, OverAnalyzer(session, Peripheral(session)), session.Number(1)));
        }

        // analyzer-periwrite <peripheral Uid> <register> <value>: over the analyzer's emulator.
        private static void AnalyzerPeripheralWrite(Session session)
        {
            WithAnalyzer(session, () => WritePeripheral(session, OverAnalyzer(session, Peripheral(session))));
        }

        // The host's download: a channel with an analyzer platform in its chain (a node label starting with
        // "DEVICE_Platform") hands it a UI client and a process slot and asks it to launch the analyzer. The
        // channel's configuration of the analyzer's bus that follows stops (it reads emulator settings per
        // node that its compile never makes): the host reports that and goes on. After the job the host
        // saves the project and closes the application.
        private static void WithAnalyzer(Session session, Action job)
        {
            try
            {
                session.Download();
            }
            catch (Exception e)
            {
                session.Output.WriteLine("error: the download stopped: " + e.GetType().Name + ": " + e.Message);
            }

            try
            {
                job();
            }
            finally
            {
                session.Host.Notify(EApplicationOperation.Save);
                session.Host.Notify(EApplicationOperation.ApplicationClosing);
            }
        }

        // What the channel's configuration of the analyzer's bus does next (it stops before, see
        // WithAnalyzer), as tests/Analyzer do: the analyzer's emulator connects to its bus as the main node,
        // and the node is linked at the node id the channel's compile gave it and switched to the client
        // the analyzer platform set up for the channel.
        private static BaseA2BTransceiver OverAnalyzer(Session session, BaseA2BTransceiver transceiver)
        {
            var channel = session.Channels.First().Uid;
            var client = ConnectEmulator(session, channel);
            Deliver(transceiver, channel, InterPlugInMessageNameConstants.A2BDiagUiState,
                new Dictionary<string, object> { { InterPlugInMessageKeyConstants.DiagModeKey, true }, { transceiver.Uid, transceiver.LinkStatus.NodeID } });
            Deliver(transceiver, channel, InterPlugInMessageNameConstants.UICommClientUpdate,
                new Dictionary<string, object> { { InterPlugInMessageKeyConstants.UICommClientKey, client } });
            Deliver(transceiver, channel, InterPlugInMessageNameConstants.A2BDiagClose, new Dictionary<string, object>());
            return transceiver;
        }

        // The same for a peripheral, linked at the node and position the channel's compile gave it.
        private static BaseA2bPeriDevice OverAnalyzer(Session session, BaseA2bPeriDevice peripheral)
        {
            var channel = session.Channels.First().Uid;
            var client = ConnectEmulator(session, channel);
            Deliver(peripheral, channel, PeriChannelConstants.PmainProcStatus,
                new Dictionary<string, object> { { "LinkDone", true }, { peripheral.Uid, peripheral.LinkStatus.NodeID }, { "PeriPos", peripheral.LinkStatus.PeriPos } });
            Deliver(peripheral, channel, PeriChannelConstants.PNsrUiClient, new Dictionary<string, object> { { "UICommClient", client } });
            Deliver(peripheral, channel, PeriChannelConstants.PsdkCallbackSet, new Dictionary<string, object>());
            return peripheral;
        }

        // The channel's analyzer client (the platform gave it the analyzer's address as it launched it);
        // the emulator connects and discovers the analyzer's bus.
        private static UICommClient ConnectEmulator(Session session, string channel)
        {
            int index;
            if (!BaseA2BChannel._analyzerChain.TryGetValue(channel, out index))
            {
                throw new ArgumentException("The channel " + channel + " launched no analyzer (an analyzer platform's Uid starts with DEVICE_Platform).");
            }

            var config = new A2BAEmulatorConfig { nodeType = "Transceiver" };
            var connected = new NwUICommunicator().a2b_analyzer_bus_config(config, BaseA2BChannel._uiCommClient, index);
            session.Output.WriteLine(channel + " analyzer emulator " + (connected ? "connected" : "not connected") + " at " + BaseA2BChannel._uiCommClient[index].baseURL);
            return BaseA2BChannel._uiCommClient[index];
        }

        private static void Deliver(BasePlugin plugin, string senderUid, string name, Dictionary<string, object> info)
        {
            var args = new InterPlugInMessageEventArgs { SenderUid = senderUid };
            args.Messages.Add(new InterPlugInMessage { Name = name, MessageInfo = info });
            plugin.ReceiveInterPlugInMessage(null, args);
        }
    }
}
