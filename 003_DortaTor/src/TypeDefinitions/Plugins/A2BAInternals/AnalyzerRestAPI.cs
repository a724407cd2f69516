/*
 * Holds the route strings and the property-only classes that carry requests and replies for a REST
 * interface to a bus analyzer. It covers UI load and project setup, monitor control, emulator
 * connect and disconnect, network discovery, node register reads and writes, and peripheral
 * write/read transactions. None of these types has logic beyond the default values set in two
 * constructors. The request and reply classes don't reference the route strings. Reply shapes pair
 * a status string with a payload, or carry an error code with a message.
 */
using System.Collections.Generic;


namespace DortaTor.TypeDefinitions.Plugins.A2BAInternals
{
    /// <summary>
    /// Paths are relative and start with a slash. The fields are public static and not readonly, so
    /// a reassignment anywhere changes the value every later reader sees.
    /// </summary>
    public static class AnalyzerRestAPI
    {
        public static string A2baUiLoad = "/a2ba/ui/load";
        public static string A2baUiProject = "/a2ba/ui/project";
        public static string A2baCommonBusConfig = "/a2ba/common/configbus";
        /// <summary>
        /// Unlike the other routes, this path starts with /a2b/ rather than /a2ba/.
        /// </summary>
        public static string a2b_monitor_network_position = "/a2b/monitor/network/position";
        public static string A2baCommonConnect = "/a2ba/common/connect";
        public static string A2baCommonDisConnect = "/a2ba/common/disconnect";
        public static string A2baMonitorEnable = "/a2ba/monitor/enable";
        public static string A2baMonitorStartcapture = "/a2ba/monitor/startcapture";
        public static string A2baMonitorDisable = "/a2ba/monitor/disable";
        public static string A2baEmulatorConnect = "/a2ba/emulator/connect";
        public static string A2baEmulatorDisConnect = "/a2ba/emulator/disconnect";
        public static string A2baEmulatorDiscoveryReq = "/a2ba/emulator/discoveryreq";
        public static string A2baEmulatorNwDiscStatus = "/a2ba/emulator/report/status";
        public static string A2baEmulatorNodeRegsWrite = "/a2ba/emulator/regs/write";
        public static string A2baEmulatorNodeRegsRead = "/a2ba/emulator/regs/read";
        public static string A2baEmulatorPeriWriteRead = "/a2ba/emulator/peri/writeread";
        public static string A2baEmulatorPeriFileWriteRead = "/a2ba/emulator/peri/filewriteread";
    }
    public class UIToLoadParams
    {
        public string id { get; set; }
    }
    public class UICommonConnect
    {
        public string serial { get; set; }
    }
    public class UIProjectParams
    {
        public string projectPath { get; set; }
        public string projectName { get; set; }
        public string mode { get; set; }
        /// <summary>
        /// No constructor here creates this object, so it stays null unless a caller assigns it.
        /// </summary>
        public ActiveFeatures activeFeatures{ get; set; }
    }
    public class ActiveFeatures
    {
        /// <summary>
        /// Sets each flag to false, which matches the bool default, so a new instance enables no
        /// feature.
        /// </summary>
        public ActiveFeatures()
        {
            this.monitor = false;
            this.emulator1 = false;
            this.emulator2 = false;
        }
        public bool monitor { get; set; }
        public bool emulator1 { get; set; }
        public bool emulator2 { get;set; }

    }

    public class A2BAEmulatorConfig
    {
        public string power { get; set; }
        public string partNum { get; set; }
        public string nodeType { get; set; }
        public string busConfigPath { get; set; }
    }
    public class A2BAPeriFileWriteReadConfig
    {
        /// <summary>
        /// Supplies defaults so a caller only needs to set nodeNum, which stays 0 unless assigned.
        /// power defaults to an empty string and the format to "txt".
        /// </summary>
        public A2BAPeriFileWriteReadConfig()
        {
            power = "";
            fileFormat = "txt";
            // Both paths are built once, at construction, by appending a backslash and a file name
            // to AnalyzerPlatformCommon._appDataPath. A later change to that path does not update
            // instances that already exist.
            inPeriFile = AnalyzerPlatformCommon._appDataPath + "\\SigmaActiveRegisters.txt";
            outPeriFile = AnalyzerPlatformCommon._appDataPath+ "\\EmulatorData.txt";

        }
        public string power { get; set; }
        public int nodeNum { get; set; }
        public string fileFormat { get; set; }
        public string inPeriFile { get; set; }
        public string outPeriFile { get; set; }
    }
    public class A2BAEmulatorDisconnect
    {
        public string power { get; set; }
    }
    public class UIStreamInfo
    {
        public int StreamId { get; set; }
        public string StreamName { get; set; }
        public int direction { get; set; }
        public int busslot { get; set; }
        public int type { get; set; }
    }
    public class A2BAUIStreamConfig
    {
        public string nodeType { get; set; }
        public string power { get; set; }
        /// <summary>
        /// This list stays null until assigned, since the class has no constructor.
        /// </summary>
        public List<UIStreamInfo> streamInfo { get; set; }
    }
 
    public class NodeRegWrite
    {
        public int address { get; set; }
        public int value { get; set; }
    }
    public class NodeRegRead
    {
        public int address { get; set; }
    }
    public class NodeRegisterWriteParams
    {
        public string power { get; set; }
        public string emulator { get; set; }
        public int nodeId { get; set; }
        /// <summary>
        /// Each entry pairs an int address with an int value. The list is null unless a caller sets
        /// it.
        /// </summary>
        public List<NodeRegWrite> registers { get; set; }
    }
    public class NodeRegisterReadParams
    {
        public string power { get; set; }
        public string emulator { get; set; }
        public int nodeId { get; set; }
        public List<NodeRegRead> registers { get; set; }
    }

    public class PeriRegWriteReadInfo
    {
        /// <summary>
        /// Nothing in this type ties numWriteBytes to the length of writeBuffer, or numReadBytes to
        /// any buffer. The caller must keep the counts consistent.
        /// </summary>
        public int numReadBytes { get; set; }
        public int numWriteBytes { get; set; }
        public List<byte> writeBuffer { get; set; }

    }
    public class PeriRegWriteReadParams
    {
        public string power { get; set; }
        public int nodeNum { get; set; }
        public int periAddress { get; set; }
        /// <summary>
        /// This count is stored separately from transactions, and nothing here checks that it
        /// equals the list's length.
        /// </summary>
        public int numTransactions { get; set; }
        public List<PeriRegWriteReadInfo> transactions { get; set; }

    }


    public class NwDiscoveryStatusParams
    {
        public string power { get; set; }
    }

    public class ResponseStatusSuccess
    {
        public string status { get; set; }
    }
    /// <summary>
    /// Error replies carry a code string and a readable message instead of a status.
    /// </summary>
    public class ResponseStatusError
    {
        public string error { get; set; }
        public string errorMessage { get; set; }
    }

    public class RegisterInfo
    {
        public int regAddr { get; set; }
        public int status { get; set; }
        public int value { get; set; }
    }

    public class RegReadWriteInfo
    {
        /// <summary>
        /// numRegs is a separate field from regInfo, and the type does not enforce that the two
        /// agree.
        /// </summary>
        public int numRegs { get; set; }
        public List<RegisterInfo> regInfo { get; set; }
    }

    public class ResponseStatusNodeRegReadWrite
    {
        public string status { get; set; }
        public RegReadWriteInfo nodeRegisters { get; set; }
    }
    public class PeriWriteReadInfo
    {
        public int type { get; set; }
        public int status { get; set; }
        public int numReadBytes { get; set; }
        public List<byte> readBuffer { get; set; }
    }
    public class PeriTransactions
    {
        public int status { get; set; }
        public int numReadBytes { get; set; }
        /// <summary>
        /// The read bytes are held as an array here, while PeriWriteReadInfo holds its bytes in a
        /// List&lt;byte&gt;.
        /// </summary>
        public byte[] readData { get; set; }

    }
    public class PeriOutTransaction
    {
        public int retcode { get; set; }
        public int nodeNum { get; set; }
        public int numTransactions { get; set; }

        public List<PeriTransactions> transactions { get; set; }


    }
    public class RespPeriTransaction
    {
        public string status { get; set; }
        /// <summary>
        /// The transactions arrive as a single string rather than a PeriOutTransaction object. This
        /// code does not convert one into the other.
        /// </summary>
        public string outTransactions { get; set; }


    }


    /// <summary>
    /// Every discovery field is an int, including the flags and error values. Their meanings are
    /// not defined by this type.
    /// </summary>
    public class A2BAMainNwDiscoveryStatus
    {
         public int RetCode { get; set; }
      public int Active { get; set; }
      public int DiscoveryStatus { get; set; }
      public int NodeNum { get; set; }
      public int NumDiscSubNode { get; set; }
      public int TotalSubNodes { get; set; }
      public int FaultNodeNum { get; set; }
      public int ErrCode { get; set; }
      public int LineFaultErr { get; set; }
      public int DiscoveryRetry { get; set; }
      public int DiscRetryCnt { get; set; }
      public int SpiOverride { get; set; }




    }

    public class ResponseStatusNwDiscoveryStat
    {
        public string status { get; set; }
        /// <summary>
        /// Holds the discovery counters that go with the status string. It is null unless set.
        /// </summary>
        public A2BAMainNwDiscoveryStatus nwDiscStat { get; set; }
    }

}
