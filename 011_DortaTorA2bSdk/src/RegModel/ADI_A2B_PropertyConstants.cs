using System;
using System.Collections.Generic;

namespace DortaTor.A2bSdk.RegModel
{
    public static class ADI_A2B_PropertyConstants
    {
        /// <summary>
        /// The per-group register counts below (ID, CTL, STAT and so on) are separate sizing
        /// constants and are not checked against this total.
        /// </summary>
        public const int ADI_A2B_TOTAL_REGISTERS = 104;

        // This should be equal to ADI_A2B_MAX_SLOT or ADI_A2B_MAX_NUCLEUS_NODES as same.
        public const int ADI_A2B_MAX_SUB_NODES_PER_MAINNODE = 16;

        // This is based on the Nucleus DSP to Program the Main Node.
        // This is used to allocate the data Structure in the MainNode Cache.
        public const int ADI_A2B_MAX_MAIN_NODES = 4;

        // Total nodes including all Main and Sub Nodes (with incase of Breakoutboard => 1 Main associated BB as 1 combined node)
        // This is used to allocate the number of GraphNode Cache in the Overall Node Structure.
        public const int ADI_A2B_MAX_GRAPH_NODES = 24;

        // This is based on the number of Channels Selected.
        // This is used to allocate the number of Max Channels Supported in the Cache.
        public const int MAX_NUMBER_OF_CHANNELS = 64;
        // This is used to provide checksum for Config File.
        public const int ADI_A2B_MAX_PERI_CONFIG_UNIT_SIZE = 6000;

        // This is based on the number of Peripherals present in One Node.
        // This is used to allocate the number of Peripheral Config Object Cache in one A2BNodeConfig Structure.
        public const int ADI_A2B_MAX_BCF_DEF = 40;

        /// <summary>
        /// This value matches ADI_A2B_MAX_SUB_NODES_PER_MAINNODE.
        /// </summary>
        public const int ADI_A2B_MAX_DEVICES_PER_NODE = 16;

        // This is used to provide the data section length within the graph buffer (both Inter and Intra)
        public const int ADI_A2B_GRAPH_DATA_LENGTH = 1024;

        // This is used to sequentially update the Cache Content for the Node with the same register read / write call.
        public const int ADI_A2B_MAX_REGISTER_SET = 12;

        // This is used for Peripheral Config. Each Peripheral can have More than 1 Channel Register (to be written). 
        public const int ADI_A2B_MAX_CH_REGISTERS = 2;

        // ID Registers for Old and New Chip
        public const int ADI_A2B_MAX_ID_REGISTERS = 4;

        // Control Registers for Old and New Chip
        public const int ADI_A2B_MAX_CTL_REGISTERS = 23;

        // Status Registers for Old and New Chip
        public const int ADI_A2B_MAX_STAT_REGISTERS = 5;

        // Interrupt Registers for Old and New Chip
        public const int ADI_A2B_MAX_INT_REGISTERS = 14;

        // I2C/I2S Registers for Old and New Chip
        public const int ADI_A2B_MAX_I2CI2S_REGISTERS = 17;

        // Pin IO Registers for Old and New Chip
        public const int ADI_A2B_MAX_PINIO_REGISTERS = 12;

        // GPIO Registers for Old and New Chip
        public const int ADI_A2B_MAX_GPIOD_REGISTERS = 11;

        // Mail Box Registers for Old and New Chip
        public const int ADI_A2B_MAX_MBOX_REGISTERS = 12;

        // PRBS Registers for Old and New Chip
        public const int ADI_A2B_MAX_PRBS_REGISTERS = 9;

        // Tuning Registers  for Old and New Chip
        public const int ADI_A2B_MAX_TUNING_REGISTERS = 5;

        // CHIPTEST Registers for Old and New Chip
        public const int ADI_A2B_MAX_CHIPTST_REGISTERS = 2;

        // EFUSE Registers for Old and New Chip
        public const int ADI_A2B_MAX_EFUSE_REGISTERS = 3;

        // Overall Shadow Register needed for the New Chip
        public const int ADI_A2B_MAX_SHADOW_REGISTERS = 8;

        // Command ID
        public const int ADI_A2B_USB_SYNC = 0x1000;
        /// <summary>
        /// Each response code is its request code plus 0x1000, e.g. REGISTER_READ 0x3005 answers
        /// with 0x4005. Keep that offset when adding a request/response pair.
        /// </summary>
        public const int ADI_A2B_GRAPH_DOWNLOAD = 0x2000;
        public const int ADI_A2B_UPDATE_NODE = 0x2001;
        public const int ADI_A2B_UPDATE_GRAPH = 0x2002;
        public const int ADI_A2B_UPDATE_TARGET_PROPERTIES = 0x2003;
        public const int ADI_A2B_AUDIO_ROUTING_TABLE = 0x2006;
        /// <summary>
        /// Requests use the 0x3000 range and responses the 0x4000 range. 0x1000 and the 0x2000
        /// range cover sync and graph/configuration downloads.
        /// </summary>
        public const int ADI_A2B_DISCOVERY_STATUS_REQUEST = 0x3000;
        public const int ADI_A2B_ALL_REGISTER_REQUEST = 0x3001;
        public const int ADI_A2B_ERROR_STATUS_REQUEST = 0x3002;
        public const int ADI_A2B_CALCULATE_BERT_REQUEST = 0x3003;
        public const int ADI_A2B_STOP_BERT_REQUEST = 0x3004;
        public const int ADI_A2B_REGISTER_READ_REQUEST = 0x3005;
        public const int ADI_A2B_REGISTER_WRITE_REQUEST = 0x3006;
        public const int ADI_A2B_PERI_REGISTER_READ_REQUEST = 0x3007;
        public const int ADI_A2B_PERI_REGISTER_WRITE_REQUEST = 0x3008;
        public const int ADI_A2B_BLOCK_REGISTER_READ_REQUEST = 0x3009;
        public const int ADI_A2B_BLOCK_REGISTER_WRITE_REQUEST = 0x300A;
        public const int ADI_A2B_TARGET_PERI_REGISTER_BLOCK_READ_REQUEST = 0x300B;
        public const int ADI_A2B_TARGET_PERI_REGISTER_BLOCK_WRITE_REQUEST = 0x300C;
        public const int ADI_A2B_SOFTWARE_VERSION_NUMBER_REQUEST = 0x300D;
        public const int ADI_A2B_BUS_STATUS_REQUEST = 0x300E;
        /// <summary>
        /// The low byte of each response matches its request, so a handler can pair them by masking
        /// the low 12 bits.
        /// </summary>
        public const int ADI_A2B_DISCOVERY_STATUS_RESPONSE = 0x4000;
        public const int ADI_A2B_ALL_REGISTER_RESPONSE = 0x4001;
        public const int ADI_A2B_ERROR_STATUS_RESPONSE = 0x4002;
        public const int ADI_A2B_CALCULATE_BERT_RESPONSE = 0x4003;
        public const int ADI_A2B_REGISTER_READ_RESPONSE = 0x4005;
        public const int ADI_A2B_REGISTER_WRITE_RESPONSE = 0x4006;
        public const int ADI_A2B_PERI_REGISTER_READ_RESPONSE = 0x4007;
        public const int ADI_A2B_PERI_REGISTER_WRITE_RESPONSE = 0x4008;
        public const int ADI_A2B_BLOCK_REGISTER_READ_RESPONSE = 0x4009;
        public const int ADI_A2B_BLOCK_REGISTER_WRITE_RESPONSE = 0x400A;
        public const int ADI_A2B_TARGET_PERI_REGISTER_BLOCK_READ_RESPONSE = 0x400B;
        public const int ADI_A2B_TARGET_PERI_REGISTER_BLOCK_WRITE_RESPONSE = 0x400C;
        public const int ADI_A2B_SOFTWARE_VERSION_NUMBER_RESPONSE = 0x400D;
        public const int ADI_A2B_BUS_STATUS_RESPONSE = 0x400E;

        // USB Buffer Size
        public const int MAX_USB_BUFFER_SIZE_BYTE = 6000;
        /// <summary>
        /// The three USB buffer sizes describe one 6000-byte buffer: 6000 / 4 = 1500 uint and 6000
        /// / 2 = 3000 uint16. Change all three together.
        /// </summary>
        public const int MAX_USB_BUFFER_SIZE_UINT = 1500;
        public const int MAX_USB_BUFFER_SIZE_UINT16 = 3000;
        /// <summary>
        /// The playback buffer is sized separately from the USB buffer.
        /// </summary>
        public const int MAX_PB_BUFFER_SIZE_BYTE = 4096;

        // Constant for 8-byte or 24bit based Audio Technology which uses 64/32 streams respectively
        public const int ADI_A2B_STREAMS_PER_NODE = 32;

        // Rediscovery wait time defines according to expected power mode
        // To incroporate the breakout baord 40ms after each device to be given extra
        public const int ADI_A2B_MEDHGPWR_REDISCWAIT_TIME_INMSEC = 250;
        /// <summary>
        /// The standard-power wait is much shorter than the medium/high-power wait of 250 ms.
        /// </summary>
        public const int ADI_A2B_STDPWR_REDISCWAIT_TIME_INMSEC = 25;
        /// <summary>
        /// Default rediscovery wait, used between the standard and medium/high-power values.
        /// </summary>
        public const int ADI_A2B_REDISCWAIT_TIME_INMSEC = 100;
         
        /// <summary>
        /// Sentinel node id for the main node; sub nodes are numbered from 0, as in the register
        /// models built in A2bSdkInfo.
        /// </summary>
        public const Int32 ADI_A2B_MAIN_NODEID = -1; 
        
        // for the user to set each slot size
        public static Dictionary<int, UInt32> upSizeSlotDict = new Dictionary<int, UInt32>{{8,0}, {12,1},{16,2},{20,3},{24,4},{28,5},{32,6}};
        // for the user to read each slot size
        public static Dictionary<int, UInt32> downSizeSlotDict = new Dictionary<int, UInt32>{{8,0}, {12,1},{16,2},{20,3},{24,4},{28,5},{32,6}};
    }
}
