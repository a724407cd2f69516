/*
 * Maps A2B register addresses to display labels and back again. A static table pairs each known
 * address with a label made of its hex form followed by a name. a2b_getRegName reads that table by
 * address and falls back to a fixed marker string. a2b_getRegAddr scans the labels for an exact
 * match and, failing that, searches a register database obtained from A2bSdkInfo.GetRegInfo and
 * kept in a static field. For a missing entry both methods return a sentinel, the marker or -1.
 * The label table never changes, and the database field is filled in only on the first name lookup
 * that misses the table.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace DortaTor.A2bSdk.RegModel
{
   /// <summary>
   /// Holds only static members, so every caller shares the same label table and the same cached
   /// database.
   /// </summary>
   public class ADI_A2B_REG_NAME_ADDRESS
   {
        /// <summary>
        /// Keys are addresses; each label embeds the same address as "0x" plus uppercase hex, two
        /// digits below 0x100 and three above, e.g. 175 gives "0xAF RESBMCNT" and 271 gives "0x10F
        /// RESRXCNT". Entries are neither in address order nor contiguous (6 to 8 and 60 to 61 are
        /// absent), which is harmless for lookup by key. Labels must stay unique so the reverse
        /// scan maps back to one address, and a repeated key makes the initializer's Add throw when
        /// the type is first used, breaking both methods.
        /// </summary>
        private static Dictionary<int, string> reg_names = new Dictionary<int, string>() {
            { 0, "0x00 Control"},
            { 1, "0x01 Control2"},
            { 2, "0x02 Switch"},
            { 3, "0x03 Control3"},
            { 4, "0x04 Status0"},
            { 5, "0x05 Status1"},
            { 9, "0x09 Int_Type_Select"},
            { 10, "0x0A Gpio_Ival_Set"},
            { 11, "0x0B Gpio_Ival_Clr"},
            { 12, "0x0C Gpio_Oval_Set"},
            { 13, "0x0D Gpio_Oval_Clr"},
            { 14, "0x0E Gpio_Irptype_Set"},
            { 15, "0x0F Gpio_Irptype_Clr"},
            { 16, "0x10 Gpio_Inen_Set"},
            { 17, "0x11 Gpio_Inen_Clr"},
            { 18, "0x12 INT_POL_INVERT_Set"},
            { 19, "0x13 INT_POL_INVERT_Clr"},
            { 20, "0x14 Gpio_Outen_Set"},
            { 21, "0x15 Gpio_Outen_Clr"},
            { 22, "0x16 Gpio_Pin_Pulldown_En_Set"},
            { 23, "0x17 Gpio_Pin_Pulldown_En_Clr"},
            { 24, "0x18 Gpio_Pin_Pullup_En_Set"},
            { 25, "0x19 Gpio_Pin_Pullup_En_Clr"},
            { 26, "0x1A I2S_Src_Gpio_Ctl_Set"},
            { 27, "0x1B I2S_Src_Gpio_Ctl_Clr"},
            { 28, "0x1C I2S_Src_SCLK_Mux_Set"},
            { 29, "0x1D I2S_Src_SCLK_Mux_Clr"},
            { 30, "0x1E I2S_SCLK_Rate0"},
            { 31, "0x1F I2S_SCLK_Rate1"},
            { 32, "0x20 I2S_Snk0_0"},
            { 33, "0x21 I2S_Snk0_1"},
            { 34, "0x22 I2S_Snk0_2"},
            { 35, "0x23 I2S_Snk0_3"},
            { 36, "0x24 I2S_Snk0_4"},
            { 37, "0x25 I2S_Snk0_5"},
            { 38, "0x26 I2S_Snk0_6"},
            { 39, "0x27 I2S_Snk0_7"},
            { 40, "0x28 I2S_Snk0_8"},
            { 41, "0x29 I2S_Snk0_9"},
            { 42, "0x2A I2S_Snk0_10"},
            { 43, "0x2B I2S_Snk0_11"},
            { 44, "0x2C I2S_Snk1_0"},
            { 45, "0x2D I2S_Snk1_1"},
            { 46, "0x2E I2S_Snk1_2"},
            { 47, "0x2F I2S_Snk1_3"},
            { 48, "0x30 I2S_Snk1_4"},
            { 49, "0x31 I2S_Snk1_5"},
            { 50, "0x32 I2S_Snk1_6"},
            { 51, "0x33 I2S_Snk1_7"},
            { 52, "0x34 I2S_Snk1_8"},
            { 53, "0x35 I2S_Snk1_9"},
            { 54, "0x36 I2S_Snk1_10"},
            { 55, "0x37 I2S_Snk1_11"},
            { 56, "0x38 PDM0_Ctl0"},
            { 57, "0x39 PDM0_Ctl1"},
            { 58, "0x3A PDM1_Ctl0"},
            { 59, "0x3B PDM1_Ctl1"},
            { 63, "0x3F I2C_I2S_Control_Mode"},
            { 64, "0x40 I2C_I2S_Control_Timeout"},
            { 65, "0x41 I2C_I2S_Control_ID"},
            { 66, "0x42 I2C_I2S_Control_Ack"},
            { 67, "0x43 I2C_I2S_Control_Arg0"},
            { 68, "0x44 I2C_I2S_Control_Arg1"},
            { 69, "0x45 I2C_I2S_Control_Arg2"},
            { 70, "0x46 I2C_I2S_Control_Arg3"},
            { 71, "0x47 I2C_I2S_Control_Arg4"},
            { 72, "0x48 I2C_I2S_Control_Arg5"},
            { 73, "0x49 I2C_I2S_Control_Arg6"},
            { 74, "0x4A I2C_I2S_Control_Arg7"},
            { 75, "0x4B I2C_I2S_Control_Arg8"},
            { 76, "0x4C I2C_I2S_Control_Arg9"},
            { 77, "0x4D I2C_I2S_Control_Arg10"},
            { 78, "0x4E I2C_I2S_Control_Arg11"},
            { 79, "0x4F I2C_I2S_Control_Arg12"},
            { 80, "0x50 I2C_I2S_Control_Arg13"},
            { 81, "0x51 I2C_I2S_Control_Arg14"},
            { 82, "0x52 I2C_I2S_Control_Arg15"},
            { 83, "0x53 I2C_I2S_Control_Arg16"},
            { 84, "0x54 I2C_I2S_Control_Arg17"},
            { 85, "0x55 I2C_I2S_Control_Arg18"},
            { 240, "0xF0 ARPDir"},
            { 241, "0xF1 ARPCtl"},
            { 242, "0xF2 ARPRslt"},
            { 62, "0x3E USrAddr"},
            { 86, "0x56 TDM8ChCtl"},
            { 87, "0x57 TDM8SRC02Alt"},
            { 88, "0x58 TDM8SRC13Alt"},
            { 89, "0x59 TDM8SRC57Alt"},
            { 90, "0x5A TDM8SRC46"},
            { 92, "0x5C TDM8SINK02Alt"},
            { 91, "0x5B TDM8SINK13Alt"},
            { 96, "0x60 UCR0"},
            { 97, "0x61 UCR1"},
            { 98, "0x62 UCR2"},
            { 99, "0x63 UCR3"},
            { 100, "0x64 UCR4"},
            { 101, "0x65 UCR5"},
            { 102, "0x66 UCR6"},
            { 103, "0x67 UCR7"},
            { 104, "0x68 UCR8"},
            { 105, "0x69 UCR9"},
            { 128, "0x80 SynthCtl0"},
            { 129, "0x81 SynthCtl1"},
            { 130, "0x82 Synth0_Rate0"},
            { 131, "0x83 Synth0_Rate1"},
            { 132, "0x84 Synth1_Rate0"},
            { 133, "0x85 Synth1_Rate1"},
            { 134, "0x86 Synth2_Rate0"},
            { 135, "0x87 Synth2_Rate1"},
            { 136, "0x88 Synth3_Rate0"},
            { 137, "0x89 Synth3_Rate1"},
            { 138, "0x8A Synth_DIV_ENABLE"},
            { 144, "0x90 INT_SOURCE0"},
            { 145, "0x91 INT_SOURCE1"},
            { 146, "0x92 INT_SOURCE2"},
            { 147, "0x93 INT_SOURCE3"},
            { 148, "0x94 INT_SOURCE4"},
            { 149, "0x95 INT_SOURCE5"},
            { 150, "0x96 INT_MASK0"},
            { 151, "0x97 INT_MASK1"},
            { 152, "0x98 INT_MASK2"},
            { 153, "0x99 INT_MASK3"},
            { 154, "0x9A INT_MASK4"},
            { 155, "0x9B INT_MASK5"},
            { 112, "0x70 BCDNSLOTS"},
            { 113, "0x71 FTMROFFSET"},
            { 114, "0x72 DISCSTAT"},
            { 115, "0x73 SECVSLOT"},
            { 116, "0x74 SCRATCH0"},
            { 117, "0x75 SCRATCH1"},
            { 118, "0x76 VENDORID0"},
            { 119, "0x77 VENDORID1"},
            { 120, "0x78 PRODUCTID0"},
            { 121, "0x79 PRODUCTID1"},
            { 243, "0xF3 ARPDet"},
            { 244, "0xF4 ARPDiag"},
            { 93, "0x5D DIAGSEL"},
            { 106, "0x6A DDELAY"},
            { 107, "0x6B DiagStatSel"},
            { 108, "0x6C DiagStatCntEdge"},
            { 109, "0x6D BECFrmThresh"},
            { 110, "0x6E BECErrThresh"},
            { 111, "0x6F BECErrCnt"},
            { 94, "0x5E FECErrCnt"},
            { 124, "0x7C SPDETECT"},
            { 125, "0x7D MSTRSTAT"},
            { 126, "0x7E NODEADR"},
            { 127, "0x7F TDMMODE"},
            { 140, "0x8C I2CConfig"},
            { 141, "0x8D I2CStat"},
            { 142, "0x8E I2CTXVal"},
            { 143, "0x8F I2CRXVal"},
            { 160, "0xA0 SLOTFMT"},
            { 161, "0xA1 TXSRC_0"},
            { 162, "0xA2 TXSRC_1"},
            { 163, "0xA3 TXSRC_2"},
            { 164, "0xA4 TXSRC_3"},
            { 165, "0xA5 TXSRC_4"},
            { 166, "0xA6 TXSRC_5"},
            { 175, "0xAF RESBMCNT"},
            { 176, "0xB0 BMCNT_0"},
            { 177, "0xB1 BMCNT_1"},
            { 178, "0xB2 BMCNT_2"},
            { 179, "0xB3 BMCNT_3"},
            { 180, "0xB4 BMCNT_4"},
            { 181, "0xB5 BMCNT_5"},
            { 182, "0xB6 BMCNT_6"},
            { 183, "0xB7 BMCNT_7"},
            { 184, "0xB8 BMCNT_8"},
            { 185, "0xB9 BMCNT_9"},
            { 186, "0xBA BMCNT_10"},
            { 187, "0xBB BMCNT_11"},
            { 188, "0xBC BMCNT_12"},
            { 189, "0xBD BMCNT_13"},
            { 190, "0xBE BMCNT_14"},
            { 191, "0xBF BMCNT_15"},
            { 192, "0xC0 PWRHDR0"},
            { 193, "0xC1 PWRHDR1"},
            { 194, "0xC2 PWRHDR2"},
            { 195, "0xC3 PWRHDR3"},
            { 196, "0xC4 PWRHDR4"},
            { 197, "0xC5 PWRHDR5"},
            { 198, "0xC6 PWRHDR6"},
            { 199, "0xC7 PWRHDR7"},
            { 200, "0xC8 PWRHDR8"},
            { 201, "0xC9 PWRHDR9"},
            { 202, "0xCA PWRHDR10"},
            { 203, "0xCB PWRHDR11"},
            { 204, "0xCC PWRHDR12"},
            { 205, "0xCD PWRHDR13"},
            { 206, "0xCE PWRHDR14"},
            { 207, "0xCF PWRHDR15"},
            { 208, "0xD0 PWRHDR16"},
            { 209, "0xD1 PWRHDR17"},
            { 210, "0xD2 PWRHDR18"},
            { 211, "0xD3 PWRHDR19"},
            { 212, "0xD4 PWRHDR20"},
            { 213, "0xD5 PWRHDR21"},
            { 214, "0xD6 PWRHDR22"},
            { 215, "0xD7 PWRHDR23"},
            { 216, "0xD8 PWRHDR24"},
            { 217, "0xD9 PWRHDR25"},
            { 218, "0xDA PWRHDR26"},
            { 219, "0xDB PWRHDR27"},
            { 220, "0xDC PWRHDR28"},
            { 221, "0xDD PWRHDR29"},
            { 222, "0xDE PWRHDR30"},
            { 223, "0xDF PWRHDR31"},
            { 224, "0xE0 PWRHDR32"},
            { 256, "0x100 RXSRC_0"},
            { 257, "0x101 RXSRC_1"},
            { 258, "0x102 RXSRC_2"},
            { 259, "0x103 RXSRC_3"},
            { 264, "0x108 RXMAP0_0"},
            { 265, "0x109 RXMAP0_1"},
            { 266, "0x10A RXMAP1_0"},
            { 267, "0x10B RXMAP1_1"},
            { 271, "0x10F RESRXCNT"},
            { 288, "0x120 RXCNT_0"},
            { 289, "0x121 RXCNT_1"},
            { 290, "0x122 RXCNT_2"},
            { 291, "0x123 RXCNT_3"},
            { 292, "0x124 RXCNT_4"},
            { 293, "0x125 RXCNT_5"},
            { 294, "0x126 RXCNT_6"},
            { 295, "0x127 RXCNT_7"},
            { 296, "0x128 RXCNT_8"},
            { 297, "0x129 RXCNT_9"},
            { 298, "0x12A RXCNT_10"},
            { 299, "0x12B RXCNT_11"},
            { 300, "0x12C RXCNT_12"},
            { 301, "0x12D RXCNT_13"},
            { 302, "0x12E RXCNT_14"},
            { 303, "0x12F RXCNT_15"},
            { 304, "0x130 RXCNT_16"},
            { 305, "0x131 RXCNT_17"},
            { 306, "0x132 RXCNT_18"},
            { 307, "0x133 RXCNT_19"},
            { 308, "0x134 RXCNT_20"},
            { 309, "0x135 RXCNT_21"},
            { 310, "0x136 RXCNT_22"},
            { 311, "0x137 RXCNT_23"},
            { 320, "0x140 BITFMT"},
            { 321, "0x141 TDMCTL0"},
            { 322, "0x142 TDMCTL1"},
            { 323, "0x143 TDMCTL2"},
            { 328, "0x148 DDDATA0"},
            { 329, "0x149 DDDATA1"},
            { 330, "0x14A DDDATA2"},
            { 331, "0x14B DDDATA3"},
            { 332, "0x14C DDDATA4"},
            { 333, "0x14D DDDATA5"},
            { 334, "0x14E DDDATA6"},
            { 335, "0x14F DDDATA7"},
            { 480, "0x1E0 I2CADDR"}
        };
        /// <summary>
        /// Stays null until a2b_getRegAddr misses the label table; once it holds a non-null result,
        /// later lookups reuse it without calling GetRegInfo again. Its keys become the address
        /// that is returned.
        /// </summary>
        private static Dictionary<uint, A2BRegNameValMap> a2bRegDb;

        /// <summary>
        /// Consults only reg_names, never a2bRegDb, so an address known only to the database still
        /// yields the marker. For example, 4 gives "0x04 Status0", while 6 or any negative number
        /// gives "A2B_UNKNOWN_REG_ADDRESS".
        /// </summary>
        public static string a2b_getRegName(int nReg) {
           string regName=null;
            try
            {
                // The indexer throws KeyNotFoundException for an absent address, and the catch
                // below turns that into the marker. ToString on a string returns the same string.
                regName = reg_names[nReg].ToString();
            }
            catch
            {
                // The marker is not a label in reg_names, so passing it back to a2b_getRegAddr
                // misses the table and falls through to the database search.
                regName = "A2B_UNKNOWN_REG_ADDRESS";
            }
            return regName;
        }

        /// <summary>
        /// Needs the whole label as stored, hex prefix included, or an A2B register name of the
        /// node register database. "0x04 Status0" returns 4, but "Status0" or "0x4 Status0"
        /// return -1. The match is exact and case-sensitive. Only the
        /// stored labels are trimmed, so spaces around the argument also cause a miss. For every
        /// known address n, a2b_getRegAddr(a2b_getRegName(n)) gives back n.
        /// </summary>
        public static int a2b_getRegAddr(string name)
        {
            // A null name returns -1 straight away and does not touch either table, so the
            // database is not loaded.
            if(name!=null)
            {
                // Linear scan over every entry in dictionary enumeration order. When nothing
                // matches, FirstOrDefault yields the default KeyValuePair, whose Key is 0 and
                // whose Value is null.
                var match = reg_names.Where(x => x.Value.Trim() == name).FirstOrDefault();
                // The test is on Value and not Key because 0 is a real address ("0x00 Control").
                // Testing the key would make a match on Control look like a miss and send it to
                // the database search.
                if (match.Value != null)
                    return match.Key;
                // A2B register names ("A2B_TXXBAR3") are those of the register database the
                // nodes hold, so they are looked up there.
                var a2bReg = (a2bRegDb ?? (a2bRegDb = DortaTor.A2bSdk.Extension.TrxInfo.A2bSdkInfo.GetRegInfo())).FirstOrDefault(x => x.Value.sRegName == name);
                // A null Value again marks the default pair returned on no match, giving -1.
                // Otherwise the uint key is cast to int and returned as the address.
                return a2bReg.Value != null ? (int)a2bReg.Key : -1;
            }
            return -1;
        }
    }
 }
