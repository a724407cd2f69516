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
    /// The actions on the A2B channel and the simulated bus: each sets the channel properties (or
    /// calls the communicators) the plug-ins' views would, and prints what comes back.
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

            foreach (var transceiver in session.Host.Plugins.OfType<BaseA2BTransceiver>())
            {
                var ncf = Path.Combine(folder, session.Host.ParentOf(transceiver.Uid) + ".ncf.xml");
                transceiver.SdkComm.ExportNCF(new A2bNodeExportPolicy { XmlFilePath = ncf });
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

        // Downloads, applies the BERT settings given as Name=value (BertCalc...), starts the BERT,
        // fetches and prints its results per node, then stops it.
        private static void Bert(Session session)
        {
            session.Download();
            foreach (var channel in session.Channels)
            {
                foreach (var setting in session.Arguments.Select(a => a.Split('=')).Where(a => a.Length == 2))
                {
                    session.Host.SetProperty(channel.Uid, setting[0], bool.TryParse(setting[1], out var flag) ? (object)flag : setting[1]);
                }

                session.Host.SetProperty(channel.Uid, "BertCalcStart", true);
                session.Host.SetProperty(channel.Uid, "A2bBertClear", true);
                session.Host.SetProperty(channel.Uid, "BertCalcRun", true);
                var results = channel.PluginProperties.FirstOrDefault(p => p.Name == "BertCalcResult")?.Value as A2bBertResults;
                for (int i = 0; results != null && i < results.NodeName.Count; i++)
                {
                    session.Output.WriteLine(channel.Uid + " BERT " + results.NodeName[i] + ": analyzed bits " + results.AnalyzedBits[i]
                        + ", bit errors " + results.BitErrorCount[i] + ", ratio " + results.BitErrorRatio[i]);
                }

                session.Host.SetProperty(channel.Uid, "BertCalcRun", false);
                session.Output.WriteLine(channel.Uid + " BERT stopped");
            }
        }

        // regread <node board or transceiver Uid> <register>: read through the transceiver's communicator.
        private static void RegisterRead(Session session)
        {
            session.Download();
            PrintRegister(session, Transceiver(session), session.Number(1));
        }

        // regwrite <node board or transceiver Uid> <register> <value>: written through the
        // transceiver's communicator, then read back.
        private static void RegisterWrite(Session session)
        {
            session.Download();
            WriteRegister(session, Transceiver(session));
        }

        // periread <peripheral Uid> <register>: read through the peripheral's communicator.
        private static void PeripheralRead(Session session)
        {
            session.Download();
            PrintPeripheralRegister(session, Peripheral(session), session.Number(1));
        }

        // periwrite <peripheral Uid> <register> <value>: written through the peripheral's
        // communicator, then read back.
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

        // Sets the register (argument 1) to the value (argument 2) as the register view does, writes it
        // through the transceiver's communicator and reads it back.
        private static void WriteRegister(Session session, BaseA2BTransceiver transceiver)
        {
            int register = session.Number(1);
            transceiver.ProcessVMEvents(Constants.SetReg, new RegAddrValPair(register, session.Number(2)));
            session.Output.WriteLine("write " + (transceiver.NodeComm.WriteReg(new List<int> { register }) ? "done" : "failed"));
            PrintRegister(session, transceiver, register);
        }

        // Writes the value (argument 2) to the peripheral's register (argument 1) through its
        // communicator and reads it back.
        private static void WritePeripheral(Session session, BaseA2bPeriDevice peripheral)
        {
            var packet = new ReadWritePacket { Addr = session.Number(1), AddrWidth = 1, DataWidth = 1, Data = session.Number(2) };
            session.Output.WriteLine("write " + (peripheral.PeriComm.RegWrite(packet) ? "done" : "failed"));
            PrintPeripheralRegister(session, peripheral, packet.Addr);
        }

        private static void PrintRegister(Session session, BaseA2BTransceiver transceiver, int register)
        {
            var value = transceiver.NodeComm.ReadAndSetReg(new List<int> { register }).FirstOrDefault();
            session.Output.WriteLine(transceiver.Uid + " register 0x" + register.ToString("X2") + (value != null ? " = 0x" + value.RegVal.ToString("X2") : ": read failed"));
        }

        private static void PrintPeripheralRegister(Session session, BaseA2bPeriDevice peripheral, int register)
        {
            var packet = new ReadWritePacket { Addr = register, AddrWidth = 1, DataWidth = 1 };
            var ok = peripheral.PeriComm.RegRead(packet);
            session.Output.WriteLine(peripheral.Uid + " register 0x" + register.ToString("X2") + (ok ? " = 0x" + packet.Data.ToString("X2") : ": read failed"));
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
