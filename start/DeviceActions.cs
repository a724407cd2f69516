using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.Peripherals.A2BPeriDevice;
using DortaTor.Plugins.Transceivers.A2BTransceivers;
using DortaTor.TypeDefinitions.Plugins;

namespace DortaTor.Start
{
    /// <summary>
    /// The actions on the A2B channel and the simulated bus: each sets the properties the plug-ins'
    /// windows would, and prints what the plug-ins send back.
    /// </summary>
    public static partial class Program
    {
        // Scans, compiles and downloads: the channel discovers the bus. Prints the link state the
        // channel handed each node's transceiver.
        private static void Discover(Session session)
        {
            session.Download();
            foreach (var transceiver in session.Host.Plugins.OfType<BaseA2BTransceiver>())
            {
                session.Output.WriteLine(session.Host.ParentOf(transceiver.Uid) + " [" + transceiver.Uid + "]: node " + transceiver.LinkStatus.NodeID
                    + (transceiver.LinkStatus.LinkDone ? ", linked" : ", not linked"));
            }
        }

        // Scans, compiles and downloads; prints what the bus holds afterwards.
        private static void Download(Session session)
        {
            session.Download();
            session.Output.WriteLine("Bus: " + session.Bus.DiscoveredSubNodes + " of " + session.Bus.SubNodes.Count + " sub nodes discovered");
        }

        // Exports each channel's BCF (XML and C) and ROM images (flash, downstream EEPROM) and each
        // node's NCF into the folder given (default: a temp folder); prints the files written.
        private static void Export(Session session)
        {
            var folder = session.Argument(0, Path.Combine(Path.GetTempPath(), "DortaTor.Start.Export"));
            Directory.CreateDirectory(folder);
            session.Host.Compile();
            var files = new List<string>();
            foreach (var channel in session.Channels)
            {
                string bcf = Path.Combine(folder, channel.Uid + ".xml"), bcfC = Path.Combine(folder, channel.Uid + ".c");
                string flash = Path.Combine(folder, channel.Uid + "_flash.bin"), eeprom = Path.Combine(folder, channel.Uid + "_eeprom.xml");
                session.Host.SetProperty(channel.Uid, "TxtFilePathBCxml", bcf);
                session.Host.SetProperty(channel.Uid, "TxtFilePathBCc", bcfC);
                session.Host.SetProperty(channel.Uid, "Export", true);
                session.Host.SetProperty(channel.Uid, "ExportToFlash", flash);
                session.Host.SetProperty(channel.Uid, "ExportToDownstreamEEPROM", eeprom);
                files.AddRange(new[] { bcf, bcfC, flash, eeprom });
            }

            // Each node's NCF export window: Apply sends its policy (the file) as ExportNcfPolicy.
            foreach (var transceiver in session.Host.Plugins.OfType<BaseA2BTransceiver>())
            {
                var ncf = Path.Combine(folder, session.Host.ParentOf(transceiver.Uid) + ".ncf.xml");
                session.View(transceiver.Uid).Set("ExportNcfPolicy", new A2bNodeExportPolicy { XmlFilePath = ncf });
                files.Add(ncf);
            }

            PrintFiles(session, files);
        }

        // The bandwidth of each channel's network.
        private static void Bandwidth(Session session)
        {
            ChannelResult(session, "BWCalResultData", "BWCalResultData");
        }

        // The power of each channel's network.
        private static void Power(Session session)
        {
            ChannelResult(session, "PwrCalcRun", "PwrOpParams");
        }

        // Downloads, then uses the BERT window as a user does: the settings given as Name=value
        // (BertCalc...), Start, Reset, the errors asked for (BertCalcGen...), then a display tick (Run)
        // fetches the results, printed per node as the window gets them; then it stops.
        private static void Bert(Session session)
        {
            session.Download();
            var settings = session.Arguments.Select(a => a.Split('=')).Where(a => a.Length == 2)
                .Select(a => new KeyValuePair<string, object>(a[0], bool.TryParse(a[1], out var flag) ? (object)flag : a[1])).ToList();
            foreach (var channel in session.Channels)
            {
                var window = session.View(channel.Uid);
                foreach (var setting in settings.Where(s => !s.Key.StartsWith("BertCalcGen", StringComparison.Ordinal)))
                {
                    window.Set(setting.Key, setting.Value);
                }

                // Start, then Reset (the window's clear: start off and on again).
                window.Set("BertCalcStart", true);
                window.Set("BertCalcStart", false);
                window.Set("BertCalcStart", true);
                foreach (var setting in settings.Where(s => s.Key.StartsWith("BertCalcGen", StringComparison.Ordinal)))
                {
                    window.Set(setting.Key, setting.Value);
                }

                var from = window.Count;
                window.Set("BertCalcRun", true);
                foreach (var results in window.Published<A2bBertResults>("BertCalcResult", from))
                {
                    for (int i = 0; i < results.NodeName.Count; i++)
                    {
                        session.Output.WriteLine(channel.Uid + " BERT " + results.NodeName[i] + ": analyzed bits " + results.AnalyzedBits[i]
                            + ", bit errors " + results.BitErrorCount[i] + ", ratio " + results.BitErrorRatio[i]);
                    }
                }

                window.Set("BertCalcRun", false);
                session.Output.WriteLine(channel.Uid + " BERT stopped");
            }
        }

        // regread <node board or transceiver Uid> <register>: read on the node's register tab.
        private static void RegisterRead(Session session)
        {
            session.Download();
            PrintRegister(session, Transceiver(session), session.Number(1));
        }

        // regwrite <node board or transceiver Uid> <register> <value>: written on the node's register
        // tab, then read back.
        private static void RegisterWrite(Session session)
        {
            session.Download();
            WriteRegister(session, Transceiver(session));
        }

        // periread <peripheral Uid> <register>: read on the peripheral's window.
        private static void PeripheralRead(Session session)
        {
            session.Download();
            PrintPeripheralRegister(session, Peripheral(session), session.Number(1));
        }

        // periwrite <peripheral Uid> <register> <value>: written on the peripheral's window, then
        // read back.
        private static void PeripheralWrite(Session session)
        {
            session.Download();
            WritePeripheral(session, Peripheral(session));
        }

        // Compiles (each chain is scanned and handed to its channel), then has the network plug-in
        // export the multi-main configuration (BCF XML and C, DAT) into the folder given (default:
        // a temp folder); prints the files written.
        private static void MultiMainExport(Session session)
        {
            var folder = session.Argument(0, Path.Combine(Path.GetTempPath(), "DortaTor.Start.MultiMain"));
            Directory.CreateDirectory(folder);
            session.Host.Compile();
            string xml = Path.Combine(folder, "multimain.xml"), c = Path.Combine(folder, "multimain.c"), dat = Path.Combine(folder, "multimain.dat");
            foreach (var network in session.Host.Plugins.OfType<BaseNetwork>().ToList())
            {
                session.Host.SetProperty(network.Uid, "MultiMainBusConfigurationFileXMLFilePath", xml);
                session.Host.SetProperty(network.Uid, "MultiMainBusConfigurationFileCFilePath", c);
                session.Host.SetProperty(network.Uid, "Export", true);
                session.Host.SetProperty(network.Uid, "MultiMainDumpDat", dat);
            }

            PrintFiles(session, new[] { xml, c, dat });
        }

        // Compiles, sets the channel's request property and prints the result property it fills.
        private static void ChannelResult(Session session, string request, string result)
        {
            session.Host.Compile();
            foreach (var channel in session.Channels)
            {
                session.Host.SetProperty(channel.Uid, request, true);
                ResultPrinter.PrintValue(session.Output, channel.Uid + " " + result, channel.PluginProperties.FirstOrDefault(p => p.Name == result)?.Value, string.Empty, 2);
            }
        }

        private static BaseA2BTransceiver Transceiver(Session session)
        {
            var uid = session.Argument(0);
            return session.Host.Find(uid) as BaseA2BTransceiver ?? session.Host.ChildrenOf(uid).OfType<BaseA2BTransceiver>().FirstOrDefault()
                ?? throw new ArgumentException("No transceiver " + uid + " (nor a board holding one).");
        }

        private static BaseA2bPeriDevice Peripheral(Session session)
        {
            return session.Host.Find(session.Argument(0)) as BaseA2bPeriDevice ?? throw new ArgumentException("No peripheral " + session.Argument(0) + ".");
        }

        // The register tab of the node's window: the value set (SetReg), Write (WriteReg).
        private static void WriteRegister(Session session, BaseA2BTransceiver transceiver)
        {
            int register = session.Number(1);
            var window = session.View(transceiver.Uid);
            window.Set(Constants.SetReg, new RegAddrValPair(register, session.Number(2)));
            window.Set(Constants.WriteReg, new List<int> { register });
            PrintRegister(session, transceiver, register);
        }

        // The peripheral window's Write: a packet with PeriWrite set (WriteReadReg); then it reads back.
        private static void WritePeripheral(Session session, BaseA2bPeriDevice peripheral)
        {
            int register = session.Number(1);
            var window = session.View(peripheral.Uid);
            var from = window.Count;
            window.Set("WriteReadReg", new ReadWritePacket { Addr = register, AddrWidth = 1, DataWidth = 1, Data = session.Number(2), PeriWrite = true });
            foreach (var written in window.Published<ReadWritePacket>("ReadWriteResult", from))
            {
                session.Output.WriteLine(peripheral.Uid + " wrote register 0x" + written.Addr.ToString("X2") + " = 0x" + written.Data.ToString("X2"));
            }

            PrintPeripheralRegister(session, peripheral, register);
        }

        // The register tab's Read (ReadReg); prints the register list the node sends back to the tab.
        private static void PrintRegister(Session session, BaseA2BTransceiver transceiver, int register)
        {
            var window = session.View(transceiver.Uid);
            var from = window.Count;
            window.Set(Constants.ReadReg, new List<int> { register });
            var value = window.Published<List<RegAddrValPair>>("regAddrValPairList", from).LastOrDefault()?.FirstOrDefault(r => r.RegAddr == register);
            session.Output.WriteLine(transceiver.Uid + " register 0x" + register.ToString("X2") + (value != null ? " = 0x" + value.RegVal.ToString("X2") : ": nothing read"));
        }

        // The peripheral window's Read: a packet without PeriWrite (WriteReadReg); prints the packet the
        // peripheral sends back.
        private static void PrintPeripheralRegister(Session session, BaseA2bPeriDevice peripheral, int register)
        {
            var window = session.View(peripheral.Uid);
            var from = window.Count;
            window.Set("WriteReadReg", new ReadWritePacket { Addr = register, AddrWidth = 1, DataWidth = 1 });
            var read = window.Published<ReadWritePacket>(nameof(ReadWritePacket), from).LastOrDefault();
            session.Output.WriteLine(peripheral.Uid + " register 0x" + register.ToString("X2") + (read != null ? " = 0x" + read.Data.ToString("X2") : ": nothing read"));
        }

        private static void PrintFiles(Session session, IEnumerable<string> files)
        {
            foreach (var file in files)
            {
                session.Output.WriteLine(File.Exists(file) ? "wrote " + file + " (" + new FileInfo(file).Length + " bytes)" : "not written: " + file);
            }
        }
    }
}
