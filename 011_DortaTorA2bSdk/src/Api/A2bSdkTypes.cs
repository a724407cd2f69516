using System;
using System.Collections.Generic;

namespace DortaTor.A2bSdk.Api
{
    /// <summary>
    /// The values are fixed 16-bit board identifiers and must not be renumbered.
    /// </summary>
    public enum A2bBoardIDCodes : ushort
    {
        A2bEvalBoard = (ushort)0x7512u,
        A2bAudEvalBoard = (ushort)0x7513u,
        A2bAudEvalBoardAdsp = (ushort)0x7514u
    };

    /// <summary>
    /// the enum of transaction protocol
    /// </summary>
    public enum A2bTransactProtocol
    {
        //A2B_I2C
        A2B_I2C = 0,
        //A2B_SPI
        A2B_SPI = 1,
        A2B_TRANSACT_VIA_USB = A2B_I2C,
        A2B_TRANSACT_VIA_SPI = A2B_SPI
    };

    /// <summary>
    /// All of the possible transaction type
    /// </summary>
    public enum A2bTransactionType
    {
        A2bTrx = 0,
        A2bRemoteSlot = 1,
        A2bRemotePeri = 2,
        A2bDsPeri = 3,
        A2bLocalTrx = 4,
        A2bLocalPeri = 5,
        A2bUsPeri = 6,
        Host = 7
    };

    /// <summary>
    /// All of the possible A2B Bert Transfer Error Data
    /// </summary>
    public enum ADI_A2B_BERT_TRANS_ERROR : int
    {
        /// <summary>
        /// Error codes start at 1, so 0 is not a defined transfer error.
        /// </summary>
        ADI_A2B_PRBS_TRANS_I2C_DMA_TRANSFER_ERROR = 0x1,
        ADI_A2B_PRBS_TRANS_CMD_RESULT_TRANSFER_ERROR = 0x2,
        ADI_A2B_PRBS_TRANS_I2C_SPI_COMMAND_PARAM_ERROR = 0x3
    };

    /// <summary>
    /// Holds descriptive details about a transaction that go with a package for display.
    /// </summary>
    public class A2bTransactMetaInfo
    {
        /// <summary>
        /// The parameter name
        /// </summary>
        public string ParamName { get; set; }

        /// <summary>
        /// The node name
        /// </summary>
        public string NodeName { get; set; }

        /// <summary>
        /// The type of transaction
        /// </summary>
        public A2bTransactionType TransactType { get; set; }

        /// <summary>
        /// The Node ID
        /// </summary>
        public int NodeId { get; set; }

        /// <summary>
        /// The Peripheral ID
        /// </summary>
        public int PeriDevID { get; set; }

        /// <summary>
        /// The Peripheral Device name
        /// </summary>
        public string PeriDevName { get; set; }

        /// <summary>
        /// The transaction notes
        /// </summary>
        public string Notes { get; set; }

        /// <summary>
        /// The transaction sender
        /// </summary>
        public string TransactionSender { get; set; }

        /// <summary>
        /// The constructor if A2bTransactMetaInfo
        /// </summary>
        public A2bTransactMetaInfo()
        {
            //MetaInfo
            ParamName = "";
            NodeName = "";
            TransactType = A2bTransactionType.A2bTrx;
            // NodeId starts at -1 so a node that was never assigned can be told apart from node 0.
            NodeId = -1;
            Notes = "";
            PeriDevID = 0;
            PeriDevName = "";
            TransactionSender = "";
        }
    }


    //Package to send to A2B Bus Manager
    public partial class A2bSdkPackage
    {

        /// <summary>
        /// The meta information for the package for display purpose only
        /// </summary>
        public A2bTransactMetaInfo MetaInfo { get; set; }

        /// <summary>
        /// The parameter name of the package
        /// </summary>
        internal string ParamName { get; set; }

        /// <summary>
        /// The address of a register or memory
        /// </summary>
        public UInt32    address { get; set; }

        /// <summary>
        /// The data for serial receiving or sending
        /// </summary>
        public byte[]    values { get; set; }

        /// <summary>
        /// Bytes count of register data width
        /// </summary>
        public int       RegByteLength { get; set; }

        /// <summary>
        /// The address bytes
        /// </summary>
        public int       AddrByteLength { get; set; }

        /// <summary>
        /// The device address for I2C
        /// </summary>
        public int 		 deviceAddress { get; set; }

        /// <summary>
        /// The command for SPI transaction 
        /// </summary>
        public UInt32    spiCmd { get; set; }

        /// <summary>
        /// Bits count of the command data for SPI transaction
        /// </summary>
        public int       spiCmdWidth { get; set; }
		
		/// <summary>
        /// The protocol of I2Cor SPI
        /// </summary>
		public A2bTransactProtocol Protocol { get; set; }

        /// <summary>
        /// The wait time in (ms) after the current transaction
        /// </summary>
        public int Delay { get; set; }

        /// <summary>
        /// The burst package split delay
        /// 
        /// </summary>
        public int SplitDealy { get; set; }

        /// <summary>
        /// The constructor of A2bSdkPackage
        /// </summary>
        public A2bSdkPackage()
        {
            // MetaInfo is never null after construction, so display code can read its fields
            // without a check.
            MetaInfo = new A2bTransactMetaInfo();
            Protocol = A2bTransactProtocol.A2B_I2C;
        }

        /// <summary>
        /// Only the A2bTrx and A2bRemotePeri transaction types set register and address widths
        /// here; any other type leaves both at 0 until the caller sets them.
        /// </summary>
        public A2bSdkPackage(A2bTransactMetaInfo metaInfo)
        {
            //MetaInfo to display on the table of data
            MetaInfo = new A2bTransactMetaInfo()
            {
                ParamName = metaInfo.ParamName,
                NodeName = metaInfo.NodeName,
                TransactType = metaInfo.TransactType,
                NodeId = metaInfo.NodeId,
                Notes = metaInfo.Notes,

                PeriDevID = metaInfo.PeriDevID,
                PeriDevName = metaInfo.PeriDevName,
                TransactionSender = metaInfo.TransactionSender
            };
			Protocol = A2bTransactProtocol.A2B_I2C;
            // An A2bTrx transaction uses a 1-byte register and a 1-byte address.
            if (MetaInfo.TransactType == A2bTransactionType.A2bTrx)
            {
                RegByteLength = 1;
                AddrByteLength = 1;
            }
            // An A2bRemotePeri transaction uses a 4-byte register and a 2-byte address.
            if (MetaInfo.TransactType == A2bTransactionType.A2bRemotePeri)
            {
                RegByteLength = 4;
                AddrByteLength = 2;
            }
        }

        /// <summary>
        /// The target gets a new array of the same length, so the two packages never share a
        /// buffer. This throws if values is null or pack is null.
        /// </summary>
        public void CopyValueTo(A2bSdkPackage pack)
        {
            pack.values = new byte[values.Length];
            values.CopyTo(pack.values, 0);
        }

        /// <summary>
        /// Only the name, node and type fields are copied; PeriDevID, PeriDevName and
        /// TransactionSender go back to their defaults of 0 and empty strings.
        /// </summary>
        public void AddMetaInfo(A2bTransactMetaInfo metaInfo)
        {
            MetaInfo = new A2bTransactMetaInfo()
            {
                ParamName = metaInfo.ParamName,
                NodeName = metaInfo.NodeName,
                TransactType = metaInfo.TransactType,
                NodeId = metaInfo.NodeId,
                Notes = metaInfo.Notes
            };
        }
    };   //A2bSdkPackage;

    //Package Return from A2B Bus Manager
    public class A2bSdkPackageReturn
    {
        /// <summary>
        /// The returned data from target device
        /// </summary>
        public Array ReturnData { get; set; }

		/// <summary>
        /// The returned data bytes from target device
        /// </summary>
        public Array ReturnBytes { get; set; }

        /// <summary>
        /// The name of the return
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The read Address in Diagnostics mode
        /// </summary>
        public UInt32 ReadAddress;

        /// <summary>
        /// The constructor of A2bSdkPackageReturn
        /// </summary>
        public A2bSdkPackageReturn()
        {
        }

        /// <summary>
        /// The constructor of A2bSdkPackageReturn with the name and return data
        /// </summary>
        /// <param name="name">The name of the return</param>
        /// <param name="data">The return data</param>
        public A2bSdkPackageReturn(string name, Array data)
        {
            // The data array is kept as passed, without a copy. ReturnBytes stays null with this
            // constructor.
            Name = name;
            ReturnData = data;
        }
    }

    /// <summary>
    /// Delay Component
    /// </summary>
    public class PackDelay : A2bSdkPackage
    {
        /// <summary>
        /// A delay package sets address to 0 and puts the wait time in values. The base constructor
        /// still runs, so MetaInfo is set and Protocol is I2C.
        /// </summary>
        public PackDelay(string parameter_name, int wait_ms)
        {
            ParamName = parameter_name;

            //make a byte array of the wait time
            values = make_counter_bytes(wait_ms);
            address = 0;

        }

        /// <summary>
        /// This packs the low 16 bits of the wait time big-endian, high byte first, so 300 ms gives
        /// { 0x01, 0x2C }. Any bits above 16 are dropped, so 65536 ms becomes { 0, 0 }.
        /// </summary>
        private byte[] make_counter_bytes(int a)
        {
            byte[] b = new byte[2];
            int t1;
            int t2;
            t1 = (a >> 8) & 0xFF;
            t2 = (a) & 0xFF;
            b[0] = (byte)t1;
            b[1] = (byte)t2;
            return b;
        }
    }
}
