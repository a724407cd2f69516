/*
 * Plain settable record of one peripheral operation: address and SPI command values with their
 * widths, data bytes and text fields; DataBytes stays null until assigned.
 */
using System.Collections.Generic;

namespace DortaTor.A2bSdk.Api
{
    public class PeriOpInfo
    {
        public PeriOpInfo() { }
        public int AddrWidth { get; set; }
        public int Addr { get; set; }

        public int SpiCmdWidth { get; set; }
        public int SpiCmd { get; set; }
        public List<byte> DataBytes { get; set; }
        public string ParamName { get; set; }
        public string Notes { get; set; }
        public string PacketSender { get; set; }
    }
}
