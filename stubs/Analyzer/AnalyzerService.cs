// Stand-in for the bus-analyzer program (A2BAnalyzer.exe): the REST endpoints the analyzer platforms (002)
// and the UI communicators (003, 016, 017) call, with the request and response shapes of their
// AnalyzerRestAPI data classes, done on the simulated A2B bus of stubs/Device. Not the analyzer itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using A2bDevice;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace A2BAnalyzer
{
    /// <summary>
    /// The analyzer's state: its open project and view, the connection to its probe (common/connect) with
    /// the bus monitor and its capture, and the emulator, which stands on the bus as its main node: on
    /// connect it discovers the sub nodes, its status report tells what it found, and node register and
    /// peripheral accesses go over the bus as the main node's I2C transfers.
    /// Answers: the UI, probe and monitor requests say "success" or "failed" ("already_exists" when a
    /// project to create is there already); the emulator's connect, disconnect and status say "0" (done)
    /// or "1"; register and peripheral accesses "SUCCESS" or "FAILED", each register or transaction with
    /// its own status 0 (acknowledged) or 1.
    /// </summary>
    internal sealed class AnalyzerService
    {
        public const string ProgramName = "A2BAnalyzer";

        private static readonly string[] Views = { "BusMonitorUI", "ErrorGeneratorUI", "ErrorGeneratorUI2" };

        private readonly SimulatedBus bus;
        private readonly WindowTitle window;
        private string project;
        private bool probeConnected;
        private bool monitoring;
        private bool capturing;
        private bool emulatorConnected;

        public AnalyzerService(SimulatedBus bus, WindowTitle window)
        {
            this.bus = bus;
            this.window = window;
        }

        /// <summary>The answer (JSON) to a POST on <paramref name="path"/>; null for a path it does not serve.</summary>
        public string Handle(string path, string body)
        {
            JObject request = Parse(body);
            object answer;
            switch (path)
            {
                case "/a2ba/ui/project":
                    answer = Project(request);
                    break;
                case "/a2ba/ui/load":
                    answer = Status(project != null && Views.Contains((string)request["id"]));
                    break;
                case "/a2ba/common/connect":
                    probeConnected = true;
                    answer = Status(true);
                    break;
                case "/a2ba/common/disconnect":
                    answer = Status(probeConnected);
                    probeConnected = monitoring = capturing = false;
                    break;
                case "/a2ba/monitor/enable":
                    monitoring = probeConnected;
                    answer = Status(monitoring);
                    break;
                case "/a2ba/monitor/startcapture":
                    capturing = monitoring;
                    answer = Status(capturing);
                    break;
                case "/a2ba/monitor/disable":
                    answer = Status(probeConnected);
                    monitoring = capturing = false;
                    break;
                case "/a2ba/emulator/connect":
                    emulatorConnected = Discover();
                    answer = EmulatorStatus(emulatorConnected);
                    break;
                case "/a2ba/emulator/disconnect":
                    emulatorConnected = false;
                    answer = EmulatorStatus(true);
                    break;
                case "/a2ba/emulator/report/status":
                    answer = DiscoveryStatus();
                    break;
                case "/a2ba/emulator/regs/read":
                    answer = Registers(request, false);
                    break;
                case "/a2ba/emulator/regs/write":
                    answer = Registers(request, true);
                    break;
                case "/a2ba/emulator/peri/writeread":
                    answer = PeripheralTransactions(request);
                    break;
                default:
                    return null;
            }

            return JsonConvert.SerializeObject(answer);
        }

        // The platforms send their JSON as a string body; an encoded string is taken apart once more.
        private static JObject Parse(string body)
        {
            if (string.IsNullOrWhiteSpace(body))
            {
                return new JObject();
            }

            JToken token = JToken.Parse(body);
            return token.Type == JTokenType.String ? JObject.Parse((string)token) : (JObject)token;
        }

        private static object Status(bool done)
        {
            return new { status = done ? "success" : "failed" };
        }

        private static object EmulatorStatus(bool done)
        {
            return new { status = done ? "0" : "1" };
        }

        /// <summary>
        /// UIProjectParams: mode "Open" opens the project file at projectPath, any other mode creates it
        /// (holding the request, with its active features). The window title then names the project: the
        /// AD242x analyzer (".ini" projects) as "name/file", the AD243x one as "name file".
        /// </summary>
        private object Project(JObject request)
        {
            string path = (string)request["projectPath"];
            string name = (string)request["projectName"];
            if (string.Equals((string)request["mode"], "Open", StringComparison.OrdinalIgnoreCase))
            {
                if (!File.Exists(path))
                {
                    return Status(false);
                }
            }
            else if (File.Exists(path))
            {
                return new { status = "already_exists" };
            }
            else
            {
                string folder = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(folder))
                {
                    Directory.CreateDirectory(folder);
                }

                File.WriteAllText(path, request.ToString());
            }

            project = path;
            // The path may be in Windows form: the file name follows the last separator of either kind.
            string file = path.Substring(path.LastIndexOfAny(new[] { '/', '\\' }) + 1);
            window.Show(ProgramName + " - " + name + (file.EndsWith(".ini", StringComparison.OrdinalIgnoreCase) ? "/" : " ") + file);
            return Status(true);
        }

        // As the bus's main node: discovers the sub nodes not yet found, one DISCVRY write each.
        private bool Discover()
        {
            while (bus.DiscoveredSubNodes < bus.SubNodes.Count)
            {
                if (!bus.I2cWrite(bus.MainAddress, new[] { (byte)SimulatedNode.DISCVRY, (byte)0 }))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>ResponseStatusNwDiscoveryStat: the main node is active while the emulator is connected.</summary>
        private object DiscoveryStatus()
        {
            return new
            {
                status = "0",
                nwDiscStat = new
                {
                    RetCode = 0,
                    Active = emulatorConnected ? 1 : 0,
                    DiscoveryStatus = emulatorConnected ? 0 : 1,
                    NodeNum = -1,
                    NumDiscSubNode = bus.DiscoveredSubNodes,
                    TotalSubNodes = bus.SubNodes.Count,
                    FaultNodeNum = -1,
                    ErrCode = 0,
                    LineFaultErr = 0,
                    DiscoveryRetry = 0,
                    DiscRetryCnt = 0,
                    SpiOverride = 0
                }
            };
        }

        /// <summary>
        /// NodeRegisterReadParams / NodeRegisterWriteParams -> ResponseStatusNodeRegReadWrite. nodeId -1 is
        /// the main node, else the sub node selected by the main node's NODEADR; registers above 0xFF are
        /// on register page 1.
        /// </summary>
        private object Registers(JObject request, bool write)
        {
            if (!emulatorConnected)
            {
                return new { status = "FAILED" };
            }

            int nodeId = (int)request["nodeId"];
            var infos = new List<object>();
            foreach (JToken register in request["registers"] ?? new JArray())
            {
                int address = (int)register["address"];
                var value = new[] { write ? (byte)(int)register["value"] : (byte)0 };
                bool done = Register(nodeId, address, value, write);
                infos.Add(new { regAddr = address, status = done ? 0 : 1, value = (int)value[0] });
            }

            return new { status = "SUCCESS", nodeRegisters = new { numRegs = infos.Count, regInfo = infos } };
        }

        private bool Register(int nodeId, int address, byte[] value, bool write)
        {
            byte device = bus.MainAddress;
            if (nodeId >= 0)
            {
                bus.I2cWrite(bus.MainAddress, new[] { (byte)SimulatedNode.NODEADR, (byte)nodeId });
                device = bus.BusAddress;
            }

            bool paged = address > 0xFF;
            if (paged && !bus.I2cWrite(device, new[] { (byte)SimulatedNode.MMRPAGE, (byte)1 }))
            {
                return false;
            }

            bool done = write
                ? bus.I2cWrite(device, new[] { (byte)address, value[0] })
                : bus.I2cWriteRead(device, new[] { (byte)address }, value);
            if (paged)
            {
                bus.I2cWrite(device, new[] { (byte)SimulatedNode.MMRPAGE, (byte)0 });
            }

            return done;
        }

        /// <summary>
        /// PeriRegWriteReadParams -> RespPeriTransaction, whose outTransactions is a PeriOutTransaction in
        /// JSON (readData a byte array, so base64). nodeNum -1: the device on the main node's I2C bus; else
        /// the device behind that sub node, reached through its CHIP register and the PERI bit of NODEADR.
        /// </summary>
        private object PeripheralTransactions(JObject request)
        {
            if (!emulatorConnected)
            {
                return new { status = "FAILED" };
            }

            int nodeNum = (int)request["nodeNum"];
            byte address = (byte)(int)request["periAddress"];
            var results = new List<object>();
            bool allDone = true;
            foreach (JToken transaction in request["transactions"] ?? new JArray())
            {
                byte[] written = (transaction["writeBuffer"] ?? new JArray()).Select(b => (byte)(int)b).ToArray();
                var read = new byte[(int)transaction["numReadBytes"]];
                bool done = Peripheral(nodeNum, address, written, read);
                allDone &= done;
                results.Add(new { status = done ? 0 : 1, numReadBytes = read.Length, readData = read });
            }

            string outTransactions = JsonConvert.SerializeObject(new
            {
                retcode = allDone ? 0 : 1,
                nodeNum,
                numTransactions = results.Count,
                transactions = results
            });
            return new { status = allDone ? "SUCCESS" : "FAILED", outTransactions };
        }

        private bool Peripheral(int nodeNum, byte address, byte[] written, byte[] read)
        {
            byte device = address;
            if (nodeNum >= 0)
            {
                bus.I2cWrite(bus.MainAddress, new[] { (byte)SimulatedNode.NODEADR, (byte)nodeNum });
                if (!bus.I2cWrite(bus.BusAddress, new[] { (byte)SimulatedNode.CHIP, address }))
                {
                    return false;
                }

                bus.I2cWrite(bus.MainAddress, new[] { (byte)SimulatedNode.NODEADR, (byte)(0x20 | nodeNum) });
                device = bus.BusAddress;
            }

            bool done = read.Length > 0 ? bus.I2cWriteRead(device, written, read) : bus.I2cWrite(device, written);
            if (nodeNum >= 0)
            {
                bus.I2cWrite(bus.MainAddress, new[] { (byte)SimulatedNode.NODEADR, (byte)nodeNum });
            }

            return done;
        }
    }
}
