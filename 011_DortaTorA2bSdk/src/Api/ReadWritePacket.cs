/*
 * Settable description of one read or write; a new packet has DataWidth 1, PeriWrite false and
 * every other integer, including the SPI command and address widths, at 0.
 */
namespace DortaTor.A2bSdk.Api
{
    public class ReadWritePacket
    {
        public ReadWritePacket()
        {
            DevAddr = 0;
            Addr = 0;
            DataWidth = 1;
            Data = 0;
            PeriWrite = false;
        }
        public int DevAddr { get; set; }
        public int SPICmdWidth { get; set; }
        public int SPICmd { get; set; }

        public int AddrWidth { get; set; }

        public int Addr { get; set; }

        public int DataWidth { get; set; }

        public int Data { get; set; }
        public bool PeriWrite { get; set; }
    }
}
