using System.Linq;

namespace DortaTor.A2bSdk.Api
{
    /// <summary>
    /// Node ID source settings. The defaults read the ID from memory at device address 80, with
    /// 2-byte addressing, starting at offset 256.
    /// </summary>
    public class ADI_A2B_CUSTOM_ID
    {

        //enable node id. A true indicates that user want to use node id as message communication identifier
        public bool bEnableNodeId { get; set; }
        //read from memory
        public bool bReadFromMem { get; set; }
        //nNodeIdLen
        public byte[] NodeId { get; set; }
        //I2C device
        public byte nMemDevAddr { get; set; }//0x50
        //I2C addressing type : 1 – 8 bit addressing, 2 – 16 bit addressing
        public int nMemDevAddrWidth { get; set; }//2
        //I2C addresses
        public uint nMemAddr { get; set; } //256
        //A true indicates ascii. A false indicates unicode
        public bool bStringNodeId { get; set; } //true
        /// <summary>
        /// Starts at 0 even though NodeId is allocated with 14 bytes, so this length, not the array
        /// size, decides how much of the ID is in use.
        /// </summary>
        public int nNodeIdLen { get; set; }
        //read from gpio
        public bool bReadFromGpio { get; set; }
        //contains GPIO value for Id
        public byte[] aGpioVal { get; set; }
        //datasheet for mailbox
        public bool bReadFromMailbox { get; set; }
        //Timeout
        public int nMaxTimeOut { get; set; }
        //retry count
        public int nRetryCnt { get; set; }

        public ADI_A2B_CUSTOM_ID()
        {
            this.bEnableNodeId = false;

            this.bReadFromMem = true;

            this.NodeId = new byte[14];

            this.nMemDevAddr = 80;

            this.nMemDevAddrWidth = 2;

            this.nMemAddr = 256;

            this.bStringNodeId = true;

            this.nNodeIdLen = 0;

            this.bReadFromGpio = false;

            // Holds one entry per GPIO, eight in all, each starting at 0x02.
            aGpioVal = new byte[] { 0x02, 0x02, 0x02, 0x02, 0x02, 0x02, 0x02, 0x02 };

            this.bReadFromMailbox = false;

            // The timeout defaults to 100 and the retry count to 0.
            this.nMaxTimeOut = 100;

            this.nRetryCnt = 0;

        }

    }
}
