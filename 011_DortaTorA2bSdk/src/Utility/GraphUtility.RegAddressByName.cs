/*
 * Translates a register name into its numeric register address and narrows the caller's write and
 * read permission flags for that register. A single switch compares the name against a fixed set
 * of string labels, and each label assigns an address in the range 0x0 to 0xF4. Some labels also
 * clear the write flag. Only the fallback case clears the read flag. No path ever sets either flag
 * to true, so the flags the caller passes in are an upper bound that the method can only lower.
 * The address is returned, and the permissions come back through the two ref parameters.
 */
namespace DortaTor.A2bSdk.Utility
{
    public static partial class GraphUtility
    {
        /// <summary>
        /// Example with both flags passed in as true: "GPIRE" returns 0x21 with bWriteEn false and
        /// bReadEn true. "NCON7" returns 0x2E with both flags still true. "ncon7" returns 0xFF with
        /// both flags false. Because the flags are only ever lowered, a caller that reuses the same
        /// two variables across several calls must reset them to true before each call. Otherwise a
        /// read-only register looked up earlier would leave later registers reported as read-only
        /// too.
        /// </summary>
        public static uint getRegAddressByName(string sRegisterName, ref bool bWriteEn, ref bool bReadEn)
        {
            // Every case below, including default, assigns address before breaking, so this zero
            // is never returned as-is. It only gives the local a definite value, which matters
            // because FBFIMGSIZE legitimately maps to 0x0.
            uint address = 0;

            // Names are matched exactly and case-sensitively, so "ncd_a", or "NCD_A" with a
            // trailing space, falls to default. A null or empty name matches no case label and
            // also goes to default, without throwing. Case labels must be unique or the file will
            // not compile, so one name can never map to two addresses. The reverse holds as well,
            // because no address below is returned for two different names.
            switch (sRegisterName)
            {
                // The four NCD registers are not contiguous: NCD_A sits at 0x9, apart from B to D
                // at 0xD to 0xF, because 0xA to 0xC belong to FBFWW, FBFCD and FBFIMGCRC further
                // down. None of the four touches either flag.
                case "NCD_A":
                    {
                        address = 0x9;
                        break;
                    }
                case "NCD_B":
                    {
                        address = 0xD;
                        break;
                    }
                case "NCD_C":
                    {
                        address = 0xE;
                        break;
                    }
                case "NCD_D":
                    {
                        address = 0xF;
                        break;
                    }
                // The NRR group is scattered: R at 0x3F, D and SD at 0x41 and 0x42, HS at 0x55 and
                // CRC at 0x4A. Adding a new NRR name therefore means choosing an address by
                // checking the whole table, not by taking the next number.
                case "NRR_R":
                    {
                        address = 0x3F;
                        break;
                    }
                case "NRR_D":
                    {
                        address = 0x41;
                        break;
                    }
                case "NRR_SD":
                    {
                        address = 0x42;
                        break;
                    }
                // NCE and ND sit at 0x47 and 0x48, between FBF_CHIPID at 0x46 and NRR_CRC at 0x4A.
                // NSONCE sits at 0x53, right after GPIDAT, and all three stay writable.
                case "NCE":
                    {
                        address = 0x47;
                        break;
                    }
                case "ND":
                    {
                        address = 0x48;
                        break;
                    }
                case "NSONCE":
                    {
                        address = 0x53;
                        break;
                    }
                // The NADDR registers take 0x18, 0x19, 0x1B and 0x1C. The gap at 0x1A is FBFBS, so
                // NADDR3 is not simply NADDR2 plus one.
                case "NADDR":
                    {
                        address = 0x18;
                        break;
                    }
                case "NADDR2":
                    {
                        address = 0x19;
                        break;
                    }
                case "NADDR3":
                    {
                        address = 0x1B;
                        break;
                    }
                case "NADDR4":
                    {
                        address = 0x1C;
                        break;
                    }
                // The case order here is not the address order: NID2 comes first but has the lower
                // address, 0x1E, while NID takes 0x1F.
                case "NID2":
                    {
                        address = 0x1E;
                        break;
                    }
                case "NID":
                    {
                        address = 0x1F;
                        break;
                    }
                // NSLOTFMT at 0x54 and NRR_HS at 0x55 continue the 0x5x run that NSONCE starts at
                // 0x53.
                case "NSLOTFMT":
                    {
                        address = 0x54;
                        break;
                    }
                case "NRR_HS":
                    {
                        address = 0x55;
                        break;
                    }
                case "NRR_CRC":
                    {
                        address = 0x4A;
                        break;
                    }
                // The four NERR registers run in sequence from 0x4B to 0x4E (F, M, L, H), directly
                // after NRR_CRC at 0x4A, and they keep the caller's flags.
                case "NERRF":
                    {
                        address = 0x4B;
                        break;
                    }
                case "NERRM":
                    {
                        address = 0x4C;
                        break;
                    }
                case "NERRL":
                    {
                        address = 0x4D;
                        break;
                    }
                case "NERRH":
                    {
                        address = 0x4E;
                        break;
                    }
                // ICR_INT is the first label that clears bWriteEn. Like every such label except
                // default, it leaves bReadEn exactly as the caller passed it. ICR_INTEN and
                // ICR_INTTYPE, at the next two addresses, stay writable.
                case "ICR_INT":
                    {
                        address = 0x4F;
                        bWriteEn = false;
                        break;
                    }
                case "ICR_INTEN":
                    {
                        address = 0x50;
                        break;
                    }
                case "ICR_INTTYPE":
                    {
                        address = 0x51;
                        break;
                    }
                // GPIDAT lives at 0x52 in the interrupt-control neighbourhood, not beside GPIEN,
                // GPIRE and GPIFE at 0x20 to 0x22.
                case "GPIDAT":
                    {
                        address = 0x52;
                        break;
                    }
                case "GPIEN":
                    {
                        address = 0x20;
                        break;
                    }
                // GPIRE and GPIFE are reported read-only even though GPIEN just above them is not,
                // so flags cannot be inferred from a register's neighbours or name prefix.
                case "GPIRE":
                    {
                        address = 0x21;
                        bWriteEn = false;
                        break;
                    }
                case "GPIFE":
                    {
                        address = 0x22;
                        bWriteEn = false;
                        break;
                    }
                // NNSA, NNSD and NNSTAT are all reported read-only. The first two continue the
                // 0x23 to 0x24 run after GPIFE, while NNSTAT jumps back to 0x14.
                case "NNSA":
                    {
                        address = 0x23;
                        bWriteEn = false;
                        break;
                    }
                case "NNSD":
                    {
                        address = 0x24;
                        bWriteEn = false;
                        break;
                    }
                case "NNSTAT":
                    {
                        address = 0x14;
                        bWriteEn = false;
                        break;
                    }
                // GPOD, GPOE, NSCRATCH and NINITCFG fill 0x2 to 0x5 and all clear bWriteEn.
                // Together with NDVM at 0x1 and FBFIMGSIZE at 0x0, they are the lowest addresses
                // in the table.
                case "GPOD":
                    {
                        address = 0x2;
                        bWriteEn = false;
                        break;
                    }
                case "GPOE":
                    {
                        address = 0x3;
                        bWriteEn = false;
                        break;
                    }
                case "NSCRATCH":
                    {
                        address = 0x4;
                        bWriteEn = false;
                        break;
                    }
                case "NINITCFG":
                    {
                        address = 0x5;
                        bWriteEn = false;
                        break;
                    }
                // GPIOCFG through NSUS form an unbroken block from 0x80 to 0x8A. No label in that
                // block touches either flag.
                case "GPIOCFG":
                    {
                        address = 0x80;
                        break;
                    }
                case "NNODECAP":
                    {
                        address = 0x81;
                        break;
                    }
                case "BECCTL":
                    {
                        address = 0x82;
                        break;
                    }
                case "BECDD":
                    {
                        address = 0x83;
                        break;
                    }
                case "NE2ECC0":
                    {
                        address = 0x84;
                        break;
                    }
                case "NE2ECC1":
                    {
                        address = 0x85;
                        break;
                    }
                case "NSUM":
                    {
                        address = 0x86;
                        break;
                    }
                case "NSD":
                    {
                        address = 0x87;
                        break;
                    }
                case "NSDCFG":
                    {
                        address = 0x88;
                        break;
                    }
                case "NSDCFG1":
                    {
                        address = 0x89;
                        break;
                    }
                case "NSUS":
                    {
                        address = 0x8A;
                        break;
                    }
                // NADR, NPRO, NRD and NPS share the 0x57 to 0x5B range, but their case order (NPS,
                // NPRO, NRD, NADR) differs from their address order. NWAKETMR at 0x58 and NTEST0
                // at 0x5C fill the remaining slots.
                case "NPS":
                    {
                        address = 0x5B;
                        break;
                    }
                case "NPRO":
                    {
                        address = 0x59;
                        break;
                    }
                case "NRD":
                    {
                        address = 0x5A;
                        break;
                    }
                case "NADR":
                    {
                        address = 0x57;
                        break;
                    }
                // NDVM at 0x1 is one of only two addresses below 0x2. The other is 0x0 for
                // FBFIMGSIZE.
                case "NDVM":
                    {
                        address = 0x1;
                        break;
                    }
                // The four NSTAT registers take 0x10 to 0x13 in the order HIGH, LOW, MID, FRM,
                // which is the listed order rather than any high-to-low ordering.
                case "NSTAT_HIGH":
                    {
                        address = 0x10;
                        break;
                    }
                case "NSTAT_LOW":
                    {
                        address = 0x11;
                        break;
                    }
                case "NSTAT_MID":
                    {
                        address = 0x12;
                        break;
                    }
                case "NSTAT_FRM":
                    {
                        address = 0x13;
                        break;
                    }
                // The FBF-prefixed names are spread across the whole map (0x44, 0x45, 0x16, 0x17,
                // 0x1A, 0x1D, 0x56, 0xA to 0xC, 0x0, 0x43, 0x46). The prefix does not indicate a
                // contiguous block.
                case "FBFCTL":
                    {
                        address = 0x44;
                        break;
                    }
                case "FBFS":
                    {
                        address = 0x45;
                        break;
                    }
                // FBFA0F and FBFD0F, at 0x16 and 0x17, are the only FBF registers for which
                // bWriteEn is cleared.
                case "FBFA0F":
                    {
                        address = 0x16;
                        bWriteEn = false;
                        break;
                    }
                case "FBFD0F":
                    {
                        address = 0x17;
                        bWriteEn = false;
                        break;
                    }
                case "FBFBS":
                    {
                        address = 0x1A;
                        break;
                    }
                case "FBF_BA":
                    {
                        address = 0x1D;
                        break;
                    }
                case "FBFCMDW":
                    {
                        address = 0x56;
                        break;
                    }
                case "FBFWW":
                    {
                        address = 0xA;
                        break;
                    }
                case "FBFCD":
                    {
                        address = 0xB;
                        break;
                    }
                case "FBFIMGCRC":
                    {
                        address = 0xC;
                        break;
                    }
                // Address 0x0 is a real result for FBFIMGSIZE, so a caller cannot treat zero as
                // "not found". The unknown-name marker is 0xFF from default, which no case label
                // returns.
                case "FBFIMGSIZE":
                    {
                        address = 0x0;
                        break;
                    }
                case "FBFIMGCAP":
                    {
                        address = 0x43;
                        break;
                    }
                case "FBF_CHIPID":
                    {
                        address = 0x46;
                        break;
                    }
                case "NWAKETMR":
                    {
                        address = 0x58;
                        break;
                    }
                // The NTEST registers are not sequential: NTEST0 is at 0x5C, NTEST1 at 0x3E and
                // NTEST2 at 0x90. NTEST2 starts the 0x90 run that continues through NCON18 at
                // 0x9B.
                case "NTEST0":
                    {
                        address = 0x5C;
                        break;
                    }
                case "NTEST1":
                    {
                        address = 0x3E;
                        break;
                    }
                case "NTEST2":
                    {
                        address = 0x90;
                        break;
                    }
                // NOP, NMSTR and NCON10 to NCON18 form the contiguous run 0x91 to 0x9B, with no
                // flag changes.
                case "NOP":
                    {
                        address = 0x91;
                        break;
                    }
                case "NMSTR":
                    {
                        address = 0x92;
                        break;
                    }
                case "NCON10":
                    {
                        address = 0x93;
                        break;
                    }
                case "NCON11":
                    {
                        address = 0x94;
                        break;
                    }
                case "NCON12":
                    {
                        address = 0x95;
                        break;
                    }
                case "NCON13":
                    {
                        address = 0x96;
                        break;
                    }
                case "NCON14":
                    {
                        address = 0x97;
                        break;
                    }
                case "NCON15":
                    {
                        address = 0x98;
                        break;
                    }
                case "NCON16":
                    {
                        address = 0x99;
                        break;
                    }
                case "NCON17":
                    {
                        address = 0x9A;
                        break;
                    }
                case "NCON18":
                    {
                        address = 0x9B;
                        break;
                    }
                // NCON19, NCON1A, NCON1B and NCON15WR0 occupy 0x60 to 0x63 and keep the caller's
                // write flag.
                case "NCON19":
                    {
                        address = 0x60;
                        break;
                    }
                case "NCON1A":
                    {
                        address = 0x61;
                        break;
                    }
                case "NCON1B":
                    {
                        address = 0x62;
                        break;
                    }
                case "NCON15WR0":
                    {
                        address = 0x63;
                        break;
                    }
                // NCON15WR1 at 0x64 bridges the two commented groups around it and, like them,
                // leaves both flags untouched.
                case "NCON15WR1":
                    {
                        address = 0x64;
                        break;
                    }
                // NCON15WR2, NCON15WR3, NCON15RER0 and NCON15RER1 occupy 0x65 to 0x68 and keep
                // the caller's write flag.
                case "NCON15WR2":
                    {
                        address = 0x65;
                        break;
                    }
                case "NCON15WR3":
                    {
                        address = 0x66;
                        break;
                    }
                case "NCON15RER0":
                    {
                        address = 0x67;
                        break;
                    }
                case "NCON15RER1":
                    {
                        address = 0x68;
                        break;
                    }
                // NCON15RER2 continues the run at 0x69. NCON15RER3 breaks it and maps to 0x40,
                // between NRR_R at 0x3F and NRR_D at 0x41.
                case "NCON15RER2":
                    {
                        address = 0x69;
                        break;
                    }
                case "NCON15RER3":
                    {
                        address = 0x40;
                        break;
                    }
                // NCLKEDGE at 0x15 fills the single slot between NNSTAT at 0x14 and FBFA0F at 0x16
                // and is reported read-only.
                case "NCLKEDGE":
                    {
                        address = 0x15;
                        bWriteEn = false;
                        break;
                    }
                // NCON0 to NCON9 cover 0x25 to 0x30, but 0x2A and 0x2B are skipped because
                // DMAC_S1L and DMAC_S1H own them, so NCON5 is 0x2C, not 0x2A.
                case "NCON0":
                    {
                        address = 0x25;
                        break;
                    }
                case "NCON1":
                    {
                        address = 0x26;
                        break;
                    }
                case "NCON2":
                    {
                        address = 0x27;
                        break;
                    }
                case "NCON3":
                    {
                        address = 0x28;
                        break;
                    }
                // NCON4 and NCON5 are the only NCON0 to NCON9 entries that clear bWriteEn. The
                // rest of that run keeps the caller's flag.
                case "NCON4":
                    {
                        address = 0x29;
                        bWriteEn = false;
                        break;
                    }
                case "NCON5":
                    {
                        address = 0x2C;
                        bWriteEn = false;
                        break;
                    }
                case "NCON6":
                    {
                        address = 0x2D;
                        break;
                    }
                case "NCON7":
                    {
                        address = 0x2E;
                        break;
                    }
                case "NCON8":
                    {
                        address = 0x2F;
                        break;
                    }
                case "NCON9":
                    {
                        address = 0x30;
                        break;
                    }
                // NREFCTL at 0x31 keeps the write flag, while NGENCTL at 0x32 clears it and begins
                // the read-only stretch that runs through DMACP_S0L at 0x39.
                case "NREFCTL":
                    {
                        address = 0x31;
                        break;
                    }
                case "NGENCTL":
                    {
                        address = 0x32;
                        bWriteEn = false;
                        break;
                    }
                // SRAMERRL0 to SRAMERRL4 occupy 0x33 to 0x37 consecutively, and every one clears
                // bWriteEn.
                case "SRAMERRL0":
                    {
                        address = 0x33;
                        bWriteEn = false;
                        break;
                    }
                case "SRAMERRL1":
                    {
                        address = 0x34;
                        bWriteEn = false;
                        break;
                    }
                case "SRAMERRL2":
                    {
                        address = 0x35;
                        bWriteEn = false;
                        break;
                    }
                case "SRAMERRL3":
                    {
                        address = 0x36;
                        bWriteEn = false;
                        break;
                    }
                case "SRAMERRL4":
                    {
                        address = 0x37;
                        bWriteEn = false;
                        break;
                    }
                // DMACTLS at 0x38 and DMACP_S0L at 0x39 are both reported read-only.
                case "DMACTLS":
                    {
                        address = 0x38;
                        bWriteEn = false;
                        break;
                    }
                case "DMACP_S0L":
                    {
                        address = 0x39;
                        bWriteEn = false;
                        break;
                    }
                // The program-counter halves do not share flags: CPU_PC_LO at 0x3A keeps the write
                // flag, while CPU_PC_HI at 0x3B clears it. A new low/high pair should not be
                // assumed to behave alike.
                case "CPU_PC_LO":
                    {
                        address = 0x3A;
                        break;
                    }
                case "CPU_PC_HI":
                    {
                        address = 0x3B;
                        bWriteEn = false;
                        break;
                    }
                // CPU_SP opens a short high run at 0xF0 to 0xF2. Within it, DMAC_S0L clears
                // bWriteEn but DMAC_S0H does not, the reverse pattern of the program-counter pair.
                case "CPU_SP":
                    {
                        address = 0xF0;
                        break;
                    }
                case "DMAC_S0L":
                    {
                        address = 0xF1;
                        bWriteEn = false;
                        break;
                    }
                case "DMAC_S0H":
                    {
                        address = 0xF2;
                        break;
                    }
                // The second DMAC pair fills the gap left in the NCON block, 0x2A and 0x2B, and
                // both halves are reported read-only.
                case "DMAC_S1L":
                    {
                        address = 0x2A;
                        bWriteEn = false;
                        break;
                    }
                case "DMAC_S1H":
                    {
                        address = 0x2B;
                        bWriteEn = false;
                        break;
                    }
                // DMAC_TL, DMAC_TH, DMAC_CL and DMAC_CH occupy 0x70 to 0x73 and are reported
                // read-only.
                case "DMAC_TL":
                    {
                        address = 0x70;
                        bWriteEn = false;
                        break;
                    }
                case "DMAC_TH":
                    {
                        address = 0x71;
                        bWriteEn = false;
                        break;
                    }
                case "DMAC_CL":
                    {
                        address = 0x72;
                        bWriteEn = false;
                        break;
                    }
                case "DMAC_CH":
                    {
                        address = 0x73;
                        bWriteEn = false;
                        break;
                    }
                // E2PRADDRL through E2PRDATA3 take 0x74 to 0x79, directly after the commented DMAC
                // block, and all six clear bWriteEn.
                case "E2PRADDRL":
                    {
                        address = 0x74;
                        bWriteEn = false;
                        break;
                    }
                case "E2PRADDRH":
                    {
                        address = 0x75;
                        bWriteEn = false;
                        break;
                    }
                case "E2PRDATA0":
                    {
                        address = 0x76;
                        bWriteEn = false;
                        break;
                    }
                case "E2PRDATA1":
                    {
                        address = 0x77;
                        bWriteEn = false;
                        break;
                    }
                case "E2PRDATA2":
                    {
                        address = 0x78;
                        bWriteEn = false;
                        break;
                    }
                case "E2PRDATA3":
                    {
                        address = 0x79;
                        bWriteEn = false;
                        break;
                    }
                // E2PCTL, the four E2PWRDATA registers and E2PPGSZ form the contiguous block 0xA0
                // to 0xA5. None of them clears bWriteEn, unlike the E2PR registers above.
                case "E2PCTL":
                    {
                        address = 0xA0;
                        break;
                    }
                case "E2PWRDATA0":
                    {
                        address = 0xA1;
                        break;
                    }
                case "E2PWRDATA1":
                    {
                        address = 0xA2;
                        break;
                    }
                case "E2PWRDATA2":
                    {
                        address = 0xA3;
                        break;
                    }
                case "E2PWRDATA3":
                    {
                        address = 0xA4;
                        break;
                    }
                case "E2PPGSZ":
                    {
                        address = 0xA5;
                        break;
                    }
                // NCON16R0 and NCON17R0 extend the 0xA0 block to 0xA7 and keep both flags.
                case "NCON16R0":
                    {
                        address = 0xA6;
                        break;
                    }
                case "NCON17R0":
                    {
                        address = 0xA7;
                        break;
                    }
                // NTRC and NSYNC complete the high run at 0xF3 and 0xF4. 0xF4 is the largest
                // address any named case returns, still below the 0xFF fallback.
                case "NTRC":
                    {
                        address = 0xF3;
                        break;
                    }
                case "NSYNC":
                    {
                        address = 0xF4;
                        break;
                    }
                // For the REG_ labels, the hex suffix in the name matches the assigned address.
                // REG_5D stays writable, while REG_6A to REG_6F, the run from 0x6A to 0x6F, all
                // clear bWriteEn.
                case "REG_5D":
                    {
                        address = 0x5D;
                        break;
                    }
                case "REG_6A":
                    {
                        address = 0x6A;
                        bWriteEn = false;
                        break;
                    }
                case "REG_6B":
                    {
                        address = 0x6B;
                        bWriteEn = false;
                        break;
                    }
                case "REG_6C":
                    {
                        address = 0x6C;
                        bWriteEn = false;
                        break;
                    }
                case "REG_6D":
                    {
                        address = 0x6D;
                        bWriteEn = false;
                        break;
                    }
                case "REG_6E":
                    {
                        address = 0x6E;
                        bWriteEn = false;
                        break;
                    }
                case "REG_6F":
                    {
                        address = 0x6F;
                        bWriteEn = false;
                        break;
                    }
                // Reached for any unmatched name, including null and the empty string. It is the
                // only place bReadEn is cleared, so "both flags false" together with 0xFF
                // identifies an unknown name. A caller that passed bReadEn as false cannot tell
                // this case apart by flags alone and should test the address.
                default:
                    {
                        address = 0xFF;
                        bWriteEn = false;
                        bReadEn = false;
                        break;
                    }
            }

            // The address fits in one byte for every path (0x0 to 0xF4, or 0xFF), even though it
            // is returned as uint.
            return address;
        }
    }
}
