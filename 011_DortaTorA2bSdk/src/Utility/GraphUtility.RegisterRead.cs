/*
 * Reads one register of a node by its numeric address, returning the value held in the matching
 * field of the node's property record. GetRegisterValue runs three separate if-chains one after
 * another. The first picks a sixteen-address bundle by range and then the exact address. The
 * second and third test exact addresses that lie beyond the bundles or in gaps the bundles leave
 * unmatched. Apart from 0x3E, no address is matched by more than one chain, and an address that no
 * chain matches yields 0.
 */
using DortaTor.A2bSdk.RegModel;

namespace DortaTor.A2bSdk.Utility
{
    public static partial class GraphUtility
    {
        /// <summary>
        /// Works purely as a lookup: the address selects one field among the sub-records of
        /// pProperties (control, ID, interrupt, status, I2C/I2S, pin I/O, PRBS, GPIO-over-distance,
        /// mailbox, tuning), and that field's current value is returned. Nothing is computed from
        /// the value. Because any uint is accepted, callers cannot tell an unmapped address from a
        /// register that really holds 0.
        /// </summary>
        public static ushort GetRegisterValue(ADI_A2B_NODE_PROPERTIES pProperties, uint RegAddress)
        {
            // Starts at 0, the value returned for every address no chain assigns. For example,
            // 0x0006 to 0x0008, 0x0031 to 0x003D, 0x0070 to 0x007F, 0x008B to 0x008F and anything
            // from 0x009C upward all come back as 0.
            ushort nRegVal = new ushort();

            // Bundle 0 and 1
            if (RegAddress <= 0x000F)
            {
                // Addresses 0x00 to 0x0F share one branch. Within it, 0x06, 0x07 and 0x08 have no
                // entry, so they keep the initial 0; no later chain supplies them either.
                if (RegAddress == 0x0000) nRegVal = pProperties.nI2CI2SRegister.nREG_A2B_CHIP;
                else if (RegAddress == 0x0001) nRegVal = pProperties.nCTLRegister.nREG_A2B_NODEADR;
                else if (RegAddress == 0x0002) nRegVal = pProperties.nIDRegister.nREG_A2B_VENDOR;
                else if (RegAddress == 0x0003) nRegVal = pProperties.nIDRegister.nREG_A2B_PRODUCT;
                else if (RegAddress == 0x0004) nRegVal = pProperties.nIDRegister.nREG_A2B_VERSION;
                else if (RegAddress == 0x0005) nRegVal = pProperties.nIDRegister.nREG_A2B_CAPABILITY;
                else if (RegAddress == 0x0009) nRegVal = pProperties.nCTLRegister.nREG_A2B_SWCTL;
                else if (RegAddress == 0x000A) nRegVal = pProperties.nCTLRegister.nREG_A2B_BCDNSLOTS;
                else if (RegAddress == 0x000B) nRegVal = pProperties.nCTLRegister.nREG_A2B_LDNSLOTS;
                else if (RegAddress == 0x000C) nRegVal = pProperties.nCTLRegister.nREG_A2B_LUPSLOTS;
                else if (RegAddress == 0x000D) nRegVal = pProperties.nCTLRegister.nREG_A2B_DNSLOTS;
                else if (RegAddress == 0x000E) nRegVal = pProperties.nCTLRegister.nREG_A2B_UPSLOTS;
                else if (RegAddress == 0x000F) nRegVal = pProperties.nCTLRegister.nREG_A2B_RESPCYCS;
            }
            // Bundle 2
            else if (RegAddress > 0x000F &&  RegAddress <= 0x001F)
            {
                // The lower-bound test repeats what the preceding else already guarantees. Every
                // address from 0x10 to 0x1F has an entry here. For example, 0x0014 falls into this
                // branch and returns nSTATRegister.nREG_A2B_SWSTAT. Neither later chain matches
                // 0x14, so that value is the one returned.
                if (RegAddress == 0x0010) nRegVal = pProperties.nCTLRegister.nREG_A2B_SLOTFMT;
                else if (RegAddress == 0x0011) nRegVal = pProperties.nCTLRegister.nREG_A2B_DATCTL;
                else if (RegAddress == 0x0012) nRegVal = pProperties.nCTLRegister.nREG_A2B_CONTROL;
                else if (RegAddress == 0x0013) nRegVal = pProperties.nCTLRegister.nREG_A2B_DISCVRY;
                else if (RegAddress == 0x0014) nRegVal = pProperties.nSTATRegister.nREG_A2B_SWSTAT;
                else if (RegAddress == 0x0015) nRegVal = pProperties.nINTRegister.nREG_A2B_INTSTAT;
                else if (RegAddress == 0x0016) nRegVal = pProperties.nINTRegister.nREG_A2B_INTSRC;
                else if (RegAddress == 0x0017) nRegVal = pProperties.nINTRegister.nREG_A2B_INTTYPE;
                else if (RegAddress == 0x0018) nRegVal = pProperties.nINTRegister.nREG_A2B_INTPND0;
                else if (RegAddress == 0x0019) nRegVal = pProperties.nINTRegister.nREG_A2B_INTPND1;
                else if (RegAddress == 0x001A) nRegVal = pProperties.nINTRegister.nREG_A2B_INTPND2;
                else if (RegAddress == 0x001B) nRegVal = pProperties.nINTRegister.nREG_A2B_INTMSK0;
                else if (RegAddress == 0x001C) nRegVal = pProperties.nINTRegister.nREG_A2B_INTMSK1;
                else if (RegAddress == 0x001D) nRegVal = pProperties.nINTRegister.nREG_A2B_INTMSK2;
                else if (RegAddress == 0x001E) nRegVal = pProperties.nINTRegister.nREG_A2B_BECCTL;
                else if (RegAddress == 0x001F) nRegVal = pProperties.nINTRegister.nREG_A2B_BECNT;
            }
            // Bundle 3 
            else if (RegAddress > 0x001F && RegAddress <= 0x002F) // Bundle 3
            {
                // Only 0x20 to 0x24, 0x29 and 0x2B are matched here. 0x2E is left unmatched in
                // this branch and is filled by the third chain from nTUNINGRegister. 0x25 to 0x28,
                // 0x2A, 0x2C, 0x2D and 0x2F stay at 0.
                if (RegAddress == 0x0020) nRegVal = pProperties.nPRBSRegister.nREG_A2B_TESTMODE;
                else if (RegAddress == 0x0021) nRegVal = pProperties.nPRBSRegister.nREG_A2B_ERRCNT0;
                else if (RegAddress == 0x0022) nRegVal = pProperties.nPRBSRegister.nREG_A2B_ERRCNT1;
                else if (RegAddress == 0x0023) nRegVal = pProperties.nPRBSRegister.nREG_A2B_ERRCNT2;
                else if (RegAddress == 0x0024) nRegVal = pProperties.nPRBSRegister.nREG_A2B_ERRCNT3;
                else if (RegAddress == 0x0029) nRegVal = pProperties.nSTATRegister.nREG_A2B_NODE;
                else if (RegAddress == 0x002B) nRegVal = pProperties.nSTATRegister.nREG_A2B_DISCSTAT;
            }
            // Bundle 4
            else if (RegAddress > 0x002F && RegAddress <= 0x003F)
            {
                // Only the top two addresses of this range are matched. 0x3E is tested again at
                // the start of the second chain, and both tests read nREG_AD242X0_LINTTYPE, so the
                // second assignment leaves the value unchanged. 0x30 is supplied by the third
                // chain as nTUNINGRegister.nREG_A2B_TXBCTL.
                if (RegAddress == 0x003E) nRegVal = pProperties.nINTRegister.nREG_AD242X0_LINTTYPE;
                else if (RegAddress == 0x003F) nRegVal = pProperties.nI2CI2SRegister.nREG_A2B_I2CCFG;
            }
            // Bundle 5
            else if (RegAddress > 0x003F && RegAddress <= 0x004F)
            {
                // 0x40 has no entry in this branch. It is supplied later by the third chain as
                // nI2CI2SRegister.nREG_A2B_PLLCTL. For example, 0x0040 passes through here and the
                // second chain unchanged at 0, and is then set by the third. 0x49 has no entry
                // anywhere and returns 0.
                if (RegAddress == 0x0041) nRegVal = pProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG;
                else if (RegAddress == 0x0042) nRegVal = pProperties.nI2CI2SRegister.nREG_A2B_I2SCFG;
                else if (RegAddress == 0x0043) nRegVal = pProperties.nI2CI2SRegister.nREG_A2B_I2SRATE;
                else if (RegAddress == 0x0044) nRegVal = pProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET;
                else if (RegAddress == 0x0045) nRegVal = pProperties.nI2CI2SRegister.nREG_A2B_I2SRXOFFSET;
                else if (RegAddress == 0x0046) nRegVal = pProperties.nI2CI2SRegister.nREG_A2B_SYNCOFFSET;
                else if (RegAddress == 0x0047) nRegVal = pProperties.nI2CI2SRegister.nREG_A2B_PDMCTL;
                else if (RegAddress == 0x0048) nRegVal = pProperties.nI2CI2SRegister.nREG_A2B_ERRMGMT;
                else if (RegAddress == 0x004A) nRegVal = pProperties.nPINIORegister.nREG_A2B_GPIODAT;
                else if (RegAddress == 0x004B) nRegVal = pProperties.nPINIORegister.nREG_A2B_GPIODATSET;
                else if (RegAddress == 0x004C) nRegVal = pProperties.nPINIORegister.nREG_A2B_GPIODATCLR;
                else if (RegAddress == 0x004D) nRegVal = pProperties.nPINIORegister.nREG_A2B_GPIOOEN;
                else if (RegAddress == 0x004E) nRegVal = pProperties.nPINIORegister.nREG_A2B_GPIOIEN;
                else if (RegAddress == 0x004F) nRegVal = pProperties.nPINIORegister.nREG_A2B_GPIOIN;
            }
            // Bundle 6
            else if (RegAddress > 0x004F && RegAddress <= 0x005F)
            {
                // Only 0x50 to 0x55 are matched in this range. 0x56 to 0x5C are matched by the
                // second chain and 0x5D by the third. 0x5E and 0x5F stay at 0.
                if (RegAddress == 0x0050) nRegVal = pProperties.nPINIORegister.nREG_A2B_PINTEN;
                else if (RegAddress == 0x0051) nRegVal = pProperties.nPINIORegister.nREG_A2B_PINTINV;
                else if (RegAddress == 0x0052) nRegVal = pProperties.nPINIORegister.nREG_A2B_PINCFG;
                else if (RegAddress == 0x0053) nRegVal = pProperties.nI2CI2SRegister.nREG_A2B_I2STEST;
                else if (RegAddress == 0x0054) nRegVal = pProperties.nINTRegister.nREG_A2B_RAISE;
                else if (RegAddress == 0x0055) nRegVal = pProperties.nINTRegister.nREG_A2B_GENERR;
            }

            // Non-bundled top level registers
            if (RegAddress == 0x003E) nRegVal = pProperties.nINTRegister.nREG_AD242X0_LINTTYPE;
            else if (RegAddress == 0x0056) nRegVal = pProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRATE;
            else if (RegAddress == 0x0057) nRegVal = pProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL;
            else if (RegAddress == 0x0058) nRegVal = pProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRSOFFS;
            else if (RegAddress == 0x0059) nRegVal = pProperties.nPINIORegister.nREG_AD242X0_CLK1CFG;
            else if (RegAddress == 0x005A) nRegVal = pProperties.nPINIORegister.nREG_AD242X0_CLK2CFG;
            else if (RegAddress == 0x005B) nRegVal = pProperties.nCTLRegister.nREG_AD242X0_BMMCFG;
            else if (RegAddress == 0x005C) nRegVal = pProperties.nI2CI2SRegister.nREG_AD242X0_SUSCFG;
            else if (RegAddress == 0x0060) nRegVal = pProperties.nCTLRegister.nREG_AD242X0_UPMASK0;
            else if (RegAddress == 0x0061) nRegVal = pProperties.nCTLRegister.nREG_AD242X0_UPMASK1;
            else if (RegAddress == 0x0062) nRegVal = pProperties.nCTLRegister.nREG_AD242X0_UPMASK2;
            else if (RegAddress == 0x0063) nRegVal = pProperties.nCTLRegister.nREG_AD242X0_UPMASK3;
            else if (RegAddress == 0x0064) nRegVal = pProperties.nCTLRegister.nREG_AD242X0_UPOFFSET;
            else if (RegAddress == 0x0065) nRegVal = pProperties.nCTLRegister.nREG_AD242X0_DNMASK0;
            else if (RegAddress == 0x0066) nRegVal = pProperties.nCTLRegister.nREG_AD242X0_DNMASK1;
            else if (RegAddress == 0x0067) nRegVal = pProperties.nCTLRegister.nREG_AD242X0_DNMASK2;
            else if (RegAddress == 0x0068) nRegVal = pProperties.nCTLRegister.nREG_AD242X0_DNMASK3;
            else if (RegAddress == 0x0069) nRegVal = pProperties.nCTLRegister.nREG_AD242X0_DNOFFSET;

            // GPIO Register bundle
            else if (RegAddress == 0x0080) nRegVal = pProperties.nGPIODRegister.nREG_AD242X0_GPIODEN;
            else if (RegAddress == 0x0081) nRegVal = pProperties.nGPIODRegister.nREG_AD242X0_GPIOD0MSK;
            else if (RegAddress == 0x0082) nRegVal = pProperties.nGPIODRegister.nREG_AD242X0_GPIOD1MSK;
            else if (RegAddress == 0x0083) nRegVal = pProperties.nGPIODRegister.nREG_AD242X0_GPIOD2MSK;
            else if (RegAddress == 0x0084) nRegVal = pProperties.nGPIODRegister.nREG_AD242X0_GPIOD3MSK;
            else if (RegAddress == 0x0085) nRegVal = pProperties.nGPIODRegister.nREG_AD242X0_GPIOD4MSK;
            else if (RegAddress == 0x0086) nRegVal = pProperties.nGPIODRegister.nREG_AD242X0_GPIOD5MSK;
            else if (RegAddress == 0x0087) nRegVal = pProperties.nGPIODRegister.nREG_AD242X0_GPIOD6MSK;
            else if (RegAddress == 0x0088) nRegVal = pProperties.nGPIODRegister.nREG_AD242X0_GPIOD7MSK;
            else if (RegAddress == 0x0089) nRegVal = pProperties.nGPIODRegister.nREG_AD242X0_GPIODDAT;
            else if (RegAddress == 0x008A) nRegVal = pProperties.nGPIODRegister.nREG_AD242X0_GPIODINV;

            // Mailbox Register bundle
            else if (RegAddress == 0x0090) nRegVal = pProperties.nMailBoxRegister.nREG_AD242X0_MBOX0CTL;
            else if (RegAddress == 0x0091) nRegVal = pProperties.nMailBoxRegister.nREG_AD242X0_MBOX0STAT;
            else if (RegAddress == 0x0092) nRegVal = pProperties.nMailBoxRegister.nREG_AD242X0_MBOX0B0;
            else if (RegAddress == 0x0093) nRegVal = pProperties.nMailBoxRegister.nREG_AD242X0_MBOX0B1;
            else if (RegAddress == 0x0094) nRegVal = pProperties.nMailBoxRegister.nREG_AD242X0_MBOX0B2;
            else if (RegAddress == 0x0095) nRegVal = pProperties.nMailBoxRegister.nREG_AD242X0_MBOX0B3;
            else if (RegAddress == 0x0096) nRegVal = pProperties.nMailBoxRegister.nREG_AD242X0_MBOX1CTL;
            else if (RegAddress == 0x0097) nRegVal = pProperties.nMailBoxRegister.nREG_AD242X0_MBOX1STAT;
            else if (RegAddress == 0x0098) nRegVal = pProperties.nMailBoxRegister.nREG_AD242X0_MBOX1B0;
            else if (RegAddress == 0x0099) nRegVal = pProperties.nMailBoxRegister.nREG_AD242X0_MBOX1B1;
            else if (RegAddress == 0x009A) nRegVal = pProperties.nMailBoxRegister.nREG_AD242X0_MBOX1B2;
            else if (RegAddress == 0x009B) nRegVal = pProperties.nMailBoxRegister.nREG_AD242X0_MBOX1B3;

            // Non-bundled top level registers
            if (RegAddress == 0x005D) nRegVal = pProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2;
            else if (RegAddress == 0x0040) nRegVal = pProperties.nI2CI2SRegister.nREG_A2B_PLLCTL;
            else if (RegAddress == 0x006A) nRegVal = pProperties.nIDRegister.nREG_A2B_CHIPID0;
            else if (RegAddress == 0x006B) nRegVal = pProperties.nIDRegister.nREG_A2B_CHIPID1;
            else if (RegAddress == 0x006C) nRegVal = pProperties.nIDRegister.nREG_A2B_CHIPID2;
            else if (RegAddress == 0x006D) nRegVal = pProperties.nIDRegister.nREG_A2B_CHIPID3;
            else if (RegAddress == 0x006E) nRegVal = pProperties.nIDRegister.nREG_A2B_CHIPID4;
            else if (RegAddress == 0x006F) nRegVal = pProperties.nIDRegister.nREG_A2B_CHIPID5;
            else if (RegAddress == 0x002E) nRegVal = pProperties.nTUNINGRegister.nREG_A2B_TXACTL;
            else if (RegAddress == 0x0030) nRegVal = pProperties.nTUNINGRegister.nREG_A2B_TXBCTL;
            // By this point all three chains have run. The second chain begins with its own if,
            // not an else, so it is tested for every address. It covers 0x3E, 0x56 to 0x5C, 0x60
            // to 0x69, the GPIO-over-distance block 0x80 to 0x8A and the mailbox block 0x90 to
            // 0x9B. The third chain also starts fresh and covers 0x2E, 0x30, 0x40, 0x5D and 0x6A
            // to 0x6F. For example, 0x0091 skips every bundle range, is matched by the second
            // chain as nMailBoxRegister.nREG_AD242X0_MBOX0STAT, and misses the third chain, so
            // that value is returned.
            return nRegVal;
        }


    }
}
