/*
 * Holds an in-memory register map as plain data: one class per register group, whose public ushort
 * fields are named after the registers and whose parameterless constructors set their starting
 * values. A separate container pairs a stream list with two text fields. No class here reads or
 * writes a device, and none has a method beyond its constructor, so the order in which fields are
 * filled in or used is left to callers. The classes share no state: each instance owns its own
 * fields, but because they are reference types, handing an instance around shares that one copy.
 */
using System. Collections. Generic;
using System. Linq;
using System. Text;
using System. Threading. Tasks;
using DortaTor. A2bSdk. Api;

namespace DortaTor. A2bSdk. RegModel
{
    /// <summary>
    /// Bundles a list of streams with two text fields. The constructor makes the list empty and
    /// both strings empty rather than null, so code can add to the list or read the strings on a
    /// fresh instance without null checks.
    /// </summary>
    public class ADI_A2B_STREAM_LIST_INFO
    {
        /// <summary>
        /// Created by the constructor, but as a public field it can later be replaced with null or
        /// with a list that other objects also hold.
        /// </summary>
        public List<ADI_A2B_STREAM> StreamList;
        /// <summary>
        /// Plain string; nothing in this class limits which values it may hold.
        /// </summary>
        public string sDirection;
        public string sStatus;

        public ADI_A2B_STREAM_LIST_INFO ()
        {
            StreamList = new List<ADI_A2B_STREAM>();
            sDirection = "";
            sStatus = "";
        }
    }

    /// <summary>
    /// Identification register group. Four fields start at fixed nonzero constants, while the six
    /// CHIPID fields start at zero, so a fresh instance carries those fixed values but no chip-id
    /// value until the fields are set.
    /// </summary>
    public class RALDAREN_A2B_ID_REGISTERS
    {
        public ushort nREG_A2B_VENDOR;
        public ushort nREG_A2B_PRODUCT;
        public ushort nREG_A2B_VERSION;
        public ushort nREG_A2B_CAPABILITY;
        public ushort nREG_A2B_CHIPID0;
        public ushort nREG_A2B_CHIPID1;
        public ushort nREG_A2B_CHIPID2;
        public ushort nREG_A2B_CHIPID3;
        public ushort nREG_A2B_CHIPID4;
        public ushort nREG_A2B_CHIPID5;

        public RALDAREN_A2B_ID_REGISTERS ()
        {
            // These four constants are the only nonzero starting values in the group; editing them
            // changes what every newly built instance reports.
            nREG_A2B_VENDOR = 0xAD;
            nREG_A2B_PRODUCT = 0x28;
            nREG_A2B_VERSION = 0x01;
            nREG_A2B_CAPABILITY = 0x01;
            nREG_A2B_CHIPID0 = 0;
            nREG_A2B_CHIPID1 = 0;
            nREG_A2B_CHIPID2 = 0;
            nREG_A2B_CHIPID3 = 0;
            nREG_A2B_CHIPID4 = 0;
            nREG_A2B_CHIPID5 = 0;
        }
    }

    /// <summary>
    /// Control register group holding slot counts, slot format, data control, discovery and
    /// switch-control fields, plus AD242X0-prefixed mask, offset and BMMCFG fields. After
    /// construction, every field except RESPCYCS is zero.
    /// </summary>
    public class RALDAREN_A2B_CTL_REGISTERS
    {
        public ushort nREG_A2B_NODEADR;
        public ushort nREG_A2B_SWCTL;
        public ushort nREG_A2B_BCDNSLOTS;
        public ushort nREG_A2B_LDNSLOTS;
        public ushort nREG_A2B_LUPSLOTS;
        public ushort nREG_A2B_DNSLOTS;
        public ushort nREG_A2B_UPSLOTS;
        public ushort nREG_A2B_RESPCYCS;
        public ushort nREG_A2B_SLOTFMT;
        public ushort nREG_A2B_DATCTL;
        public ushort nREG_A2B_CONTROL;
        public ushort nREG_A2B_DISCVRY;
        /// <summary>
        /// Four upstream and four downstream mask fields share one layout; only the 0 to 3 suffix
        /// tells them apart.
        /// </summary>
        public ushort nREG_AD242X0_UPMASK0;
        public ushort nREG_AD242X0_UPMASK1;
        public ushort nREG_AD242X0_UPMASK2;
        public ushort nREG_AD242X0_UPMASK3;
        public ushort nREG_AD242X0_DNMASK0;
        public ushort nREG_AD242X0_DNMASK1;
        public ushort nREG_AD242X0_DNMASK2;
        public ushort nREG_AD242X0_DNMASK3;
        public ushort nREG_AD242X0_UPOFFSET;
        public ushort nREG_AD242X0_DNOFFSET;
        public ushort nREG_AD242X0_BMMCFG;
        /// <summary>
        /// Further switch-control fields, numbered 2 to 6, kept beside the unnumbered
        /// nREG_A2B_SWCTL above.
        /// </summary>
        public ushort nREG_A2B_SWCTL2;
        public ushort nREG_A2B_SWCTL3;
        public ushort nREG_A2B_SWCTL4;
        public ushort nREG_A2B_SWCTL5;
        public ushort nREG_A2B_SWCTL6;
        public RALDAREN_A2B_CTL_REGISTERS ()
        {
            nREG_A2B_NODEADR = 0;
            nREG_A2B_SWCTL = 0;
            nREG_A2B_BCDNSLOTS = 0;
            nREG_A2B_LDNSLOTS = 0;
            nREG_A2B_LUPSLOTS = 0;
            nREG_A2B_DNSLOTS = 0;
            nREG_A2B_UPSLOTS = 0;
            // 0x40 (64) is the only nonzero starting value in this group, so a configuration built
            // from a fresh instance keeps this RESPCYCS value unless it is overwritten.
            nREG_A2B_RESPCYCS = 0x40;
            nREG_A2B_SLOTFMT = 0;
            nREG_A2B_DATCTL = 0;
            nREG_A2B_CONTROL = 0;
            nREG_A2B_DISCVRY = 0;
            nREG_AD242X0_UPMASK0 = 0;
            nREG_AD242X0_UPMASK1 = 0;
            nREG_AD242X0_UPMASK2 = 0;
            nREG_AD242X0_UPMASK3 = 0;
            nREG_AD242X0_DNMASK0 = 0;
            nREG_AD242X0_DNMASK1 = 0;
            nREG_AD242X0_DNMASK2 = 0;
            nREG_AD242X0_DNMASK3 = 0;
            nREG_AD242X0_UPOFFSET = 0;
            nREG_AD242X0_DNOFFSET = 0;
            nREG_AD242X0_BMMCFG = 0;
            nREG_A2B_SWCTL2 = 0;
            nREG_A2B_SWCTL3 = 0;
            nREG_A2B_SWCTL5 = 0;
            nREG_A2B_SWCTL6 = 0;
        }
    }

    /// <summary>
    /// Status, source and type fields, three pending and three mask fields, BECCTL and BECNT,
    /// RAISE, GENERR and the AD242X0 LINTTYPE field. All fourteen start at zero.
    /// </summary>
    public class RALDAREN_A2B_INT_REGISTERS
    {
        public ushort nREG_A2B_INTSTAT;
        public ushort nREG_A2B_INTSRC;
        public ushort nREG_A2B_INTTYPE;
        /// <summary>
        /// Pending and mask fields come in sets numbered 0 to 2 and pair up only by that suffix;
        /// the class stores them as unrelated numbers.
        /// </summary>
        public ushort nREG_A2B_INTPND0;
        public ushort nREG_A2B_INTPND1;
        public ushort nREG_A2B_INTPND2;
        public ushort nREG_A2B_INTMSK0;
        public ushort nREG_A2B_INTMSK1;
        public ushort nREG_A2B_INTMSK2;
        public ushort nREG_A2B_BECCTL;
        public ushort nREG_A2B_BECNT;
        public ushort nREG_A2B_RAISE;
        public ushort nREG_A2B_GENERR;
        public ushort nREG_AD242X0_LINTTYPE;
        public RALDAREN_A2B_INT_REGISTERS ()
        {
            nREG_A2B_INTSTAT = 0;
            nREG_A2B_INTSRC = 0;
            nREG_A2B_INTTYPE = 0;
            nREG_A2B_INTPND0 = 0;
            nREG_A2B_INTPND1 = 0;
            nREG_A2B_INTPND2 = 0;
            nREG_A2B_INTMSK0 = 0;
            nREG_A2B_INTMSK1 = 0;
            nREG_A2B_INTMSK2 = 0;
            nREG_A2B_BECCTL = 0;
            nREG_A2B_BECNT = 0;
            nREG_A2B_RAISE = 0;
            nREG_A2B_GENERR = 0;
            nREG_AD242X0_LINTTYPE = 0;
        }
    }

    /// <summary>
    /// Holds an enable field, eight mask fields numbered 0 to 7, a data field and an invert field.
    /// All eleven start at zero.
    /// </summary>
    public class RALDAREN_A2B_GPIOD_REGISTERS
    {
        public ushort nREG_AD242X0_GPIODEN;
        public ushort nREG_AD242X0_GPIOD0MSK;
        public ushort nREG_AD242X0_GPIOD1MSK;
        public ushort nREG_AD242X0_GPIOD2MSK;
        public ushort nREG_AD242X0_GPIOD3MSK;
        public ushort nREG_AD242X0_GPIOD4MSK;
        public ushort nREG_AD242X0_GPIOD5MSK;
        public ushort nREG_AD242X0_GPIOD6MSK;
        public ushort nREG_AD242X0_GPIOD7MSK;
        public ushort nREG_AD242X0_GPIODDAT;
        public ushort nREG_AD242X0_GPIODINV;

        public RALDAREN_A2B_GPIOD_REGISTERS ()
        {
            nREG_AD242X0_GPIODEN = 0;
            nREG_AD242X0_GPIOD0MSK = 0;
            nREG_AD242X0_GPIOD1MSK = 0;
            nREG_AD242X0_GPIOD2MSK = 0;
            nREG_AD242X0_GPIOD3MSK = 0;
            nREG_AD242X0_GPIOD4MSK = 0;
            nREG_AD242X0_GPIOD5MSK = 0;
            nREG_AD242X0_GPIOD6MSK = 0;
            nREG_AD242X0_GPIOD7MSK = 0;
            nREG_AD242X0_GPIODDAT = 0;
            nREG_AD242X0_GPIODINV = 0;
        }
    }

    /// <summary>
    /// Two mailboxes, 0 and 1, with the same layout: a control field, a status field and four
    /// fields B0 to B3 each. All twelve start at zero.
    /// </summary>
    public class RALDAREN_A2B_MAILBOX_REGISTERS
    {
        public ushort nREG_AD242X0_MBOX0CTL;
        public ushort nREG_AD242X0_MBOX0STAT;
        public ushort nREG_AD242X0_MBOX0B0;
        public ushort nREG_AD242X0_MBOX0B1;
        public ushort nREG_AD242X0_MBOX0B2;
        public ushort nREG_AD242X0_MBOX0B3;
        public ushort nREG_AD242X0_MBOX1CTL;
        public ushort nREG_AD242X0_MBOX1STAT;
        public ushort nREG_AD242X0_MBOX1B0;
        public ushort nREG_AD242X0_MBOX1B1;
        public ushort nREG_AD242X0_MBOX1B2;
        public ushort nREG_AD242X0_MBOX1B3;

        public RALDAREN_A2B_MAILBOX_REGISTERS ()
        {
            nREG_AD242X0_MBOX0CTL = 0;
            nREG_AD242X0_MBOX0STAT = 0;
            nREG_AD242X0_MBOX0B0 = 0;
            nREG_AD242X0_MBOX0B1 = 0;
            nREG_AD242X0_MBOX0B2 = 0;
            nREG_AD242X0_MBOX0B3 = 0;
            nREG_AD242X0_MBOX1CTL = 0;
            nREG_AD242X0_MBOX1STAT = 0;
            nREG_AD242X0_MBOX1B0 = 0;
            nREG_AD242X0_MBOX1B1 = 0;
            nREG_AD242X0_MBOX1B2 = 0;
            nREG_AD242X0_MBOX1B3 = 0;
        }
    }

    /// <summary>
    /// A test-mode field, four error-count fields and four seed fields. Error counts start at zero,
    /// and SEED0 is the only seed field with a nonzero start.
    /// </summary>
    public class RALDAREN_A2B_PRBS_REGISTERS
    {
        public ushort nREG_A2B_TESTMODE;
        public ushort nREG_A2B_ERRCNT0;
        public ushort nREG_A2B_ERRCNT1;
        public ushort nREG_A2B_ERRCNT2;
        public ushort nREG_A2B_ERRCNT3;
        public ushort nREG_A2B_SEED0;
        public ushort nREG_A2B_SEED1;
        public ushort nREG_A2B_SEED2;
        public ushort nREG_A2B_SEED3;
        public RALDAREN_A2B_PRBS_REGISTERS ()
        {
            nREG_A2B_TESTMODE = 0;
            nREG_A2B_ERRCNT0 = 0;
            nREG_A2B_ERRCNT1 = 0;
            nREG_A2B_ERRCNT2 = 0;
            nREG_A2B_ERRCNT3 = 0;
            // 0x79 (121) goes into the lowest-numbered seed field, and SEED1 to SEED3 stay zero.
            nREG_A2B_SEED0 = 0x79;
            nREG_A2B_SEED1 = 0;
            nREG_A2B_SEED2 = 0;
            nREG_A2B_SEED3 = 0;
        }
    }

    /// <summary>
    /// Seven control fields, all zero at start: VREGCTL, then TX and RX pairs in three sets (A, B
    /// and an unlettered one).
    /// </summary>
    public class RALDAREN_A2B_TUNING_REGISTERS
    {
        public ushort nREG_A2B_VREGCTL;
        public ushort nREG_A2B_TXACTL;
        public ushort nREG_A2B_RXACTL;
        public ushort nREG_A2B_TXBCTL;
        public ushort nREG_A2B_RXBCTL;
        public ushort nREG_A2B_TXCTL;
        public ushort nREG_A2B_RXCTL;

        public RALDAREN_A2B_TUNING_REGISTERS ()
        {
            nREG_A2B_VREGCTL = 0;
            nREG_A2B_TXACTL = 0;
            nREG_A2B_RXACTL = 0;
            nREG_A2B_TXBCTL = 0;
            nREG_A2B_RXBCTL = 0;
            nREG_A2B_TXCTL = 0;
            nREG_A2B_RXCTL = 0;
        }
    }

    /// <summary>
    /// Status fields. All start at zero except nREG_A2B_NODE.
    /// </summary>
    public class RALDAREN_A2B_STAT_REGISTERS
    {
        public ushort nREG_A2B_SWSTAT;
        public ushort nREG_A2B_NODE;
        public ushort nREG_A2B_TRANSTAT;
        public ushort nREG_A2B_DISCSTAT;
        public ushort nREG_A2B_NSCURCNT;
        public ushort nREG_A2B_SWSTAT2;
        public ushort nREG_A2B_SWSTAT3;
        public ushort nREG_A2B_BSDSTAT;
        public RALDAREN_A2B_STAT_REGISTERS ()
        {
            nREG_A2B_SWSTAT = 0;
            // 0x80 sets only bit 7, the top bit of the low byte; the seven lower bits start clear.
            nREG_A2B_NODE = 0x80;
            nREG_A2B_TRANSTAT = 0;
            nREG_A2B_DISCSTAT = 0;
            nREG_A2B_NSCURCNT = 0;
            nREG_A2B_SWSTAT2 = 0;
            nREG_A2B_SWSTAT3 = 0;
            nREG_A2B_BSDSTAT = 0;
        }
    }

    /// <summary>
    /// I2C, I2S, PLL and PDM configuration fields, with ERRMGMT, I2STEST and several AD242X0
    /// fields. Only CHIP and I2SRRATE start nonzero.
    /// </summary>
    public class RALDAREN_A2B_I2CI2S_REGISTERS
    {
        public ushort nREG_A2B_CHIP;
        public ushort nREG_A2B_I2CCFG;
        public ushort nREG_A2B_PLLCTL;
        public ushort nREG_A2B_I2SGCFG;
        public ushort nREG_A2B_I2SCFG;
        public ushort nREG_A2B_I2SRATE;
        public ushort nREG_A2B_I2STXOFFSET;
        public ushort nREG_A2B_I2SRXOFFSET;
        public ushort nREG_A2B_SYNCOFFSET;
        public ushort nREG_A2B_PDMCTL;
        public ushort nREG_A2B_ERRMGMT;
        public ushort nREG_A2B_I2STEST;
        public ushort nREG_AD242X0_SUSCFG;
        public ushort nREG_AD242X0_I2SRRSOFFS;
        public ushort nREG_AD242X0_I2SRRCTL;
        public ushort nREG_AD242X0_I2SRRATE;
        public ushort nREG_A2B_PDMCTL2;
        public RALDAREN_A2B_I2CI2S_REGISTERS ()
        {
            // 0x50 (80) is one of the group's two nonzero starting values.
            nREG_A2B_CHIP = 0x50;
            nREG_A2B_I2CCFG = 0;
            nREG_A2B_PLLCTL = 0;
            nREG_A2B_I2SGCFG = 0;
            nREG_A2B_I2SCFG = 0;
            nREG_A2B_I2SRATE = 0;
            nREG_A2B_I2STXOFFSET = 0;
            nREG_A2B_I2SRXOFFSET = 0;
            nREG_A2B_SYNCOFFSET = 0;
            nREG_A2B_PDMCTL = 0;
            nREG_A2B_ERRMGMT = 0;
            nREG_A2B_I2STEST = 0;
            nREG_AD242X0_SUSCFG = 0;
            nREG_AD242X0_I2SRRSOFFS = 0;
            nREG_AD242X0_I2SRRCTL = 0;
            // Starts at 1 rather than 0, unlike the neighbouring I2SRRSOFFS and I2SRRCTL fields.
            nREG_AD242X0_I2SRRATE = 1;
            nREG_A2B_PDMCTL2 = 0;
        }
    }

    /// <summary>
    /// Clock and pin configuration, GPIO data with separate SET and CLR fields, output and input
    /// enables, GPIOIN, pin-interrupt fields and two AD242X0 clock fields. Only PINCFG starts
    /// nonzero, at 1.
    /// </summary>
    public class RALDAREN_A2B_PINIO_REGISTERS
    {
        public ushort nREG_A2B_CLKCFG;
        public ushort nREG_A2B_GPIODAT;
        /// <summary>
        /// GPIODATSET and GPIODATCLR are stored as independent numbers, and nothing here keeps them
        /// consistent with GPIODAT.
        /// </summary>
        public ushort nREG_A2B_GPIODATSET;
        public ushort nREG_A2B_GPIODATCLR;
        public ushort nREG_A2B_GPIOOEN;
        public ushort nREG_A2B_GPIOIEN;
        public ushort nREG_A2B_GPIOIN;
        public ushort nREG_A2B_PINTEN;
        public ushort nREG_A2B_PINTINV;
        public ushort nREG_A2B_PINCFG;
        public ushort nREG_AD242X0_CLK1CFG;
        public ushort nREG_AD242X0_CLK2CFG;
        public RALDAREN_A2B_PINIO_REGISTERS ()
        {
            nREG_A2B_CLKCFG = 0;
            nREG_A2B_GPIODAT = 0;
            nREG_A2B_GPIODATSET = 0;
            nREG_A2B_GPIODATCLR = 0;
            nREG_A2B_GPIOOEN = 0;
            nREG_A2B_GPIOIEN = 0;
            nREG_A2B_GPIOIN = 0;
            nREG_A2B_PINTEN = 0;
            nREG_A2B_PINTINV = 0;
            nREG_A2B_PINCFG = 1;
            nREG_AD242X0_CLK1CFG = 0;
            nREG_AD242X0_CLK2CFG = 0;
        }
    }

    /// <summary>
    /// Eight fields with names ending in CC, all starting at zero. Note that nREG_A2B_RESPCCC
    /// starts at 0 while the control group's nREG_A2B_RESPCYCS starts at 0x40.
    /// </summary>
    public class RALDAREN_A2B_SHADOW_REGISTERS
    {
        public ushort nREG_A2B_RESPCCC;
        public ushort nREG_A2B_DCTLCC;
        public ushort nREG_A2B_DNSCC;
        public ushort nREG_A2B_LDNSCC;
        public ushort nREG_A2B_UPSCC;
        public ushort nREG_A2B_LUPSCC;
        public ushort nREG_A2B_BCDNSCC;
        public ushort nREG_A2B_SFMTCC;
        public RALDAREN_A2B_SHADOW_REGISTERS ()
        {
            nREG_A2B_RESPCCC = 0;
            nREG_A2B_DCTLCC = 0;
            nREG_A2B_DNSCC = 0;
            nREG_A2B_LDNSCC = 0;
            nREG_A2B_UPSCC = 0;
            nREG_A2B_LUPSCC = 0;
            nREG_A2B_BCDNSCC = 0;
            nREG_A2B_SFMTCC = 0;
        }
    }

    /// <summary>
    /// Two fields, both zero at start.
    /// </summary>
    public class RALDAREN_A2B_CHIPTEST_REGISTERS
    {
        public ushort nREG_A2B_PTSTMODE;
        public ushort nREG_A2B_STRAPVAL;
        public RALDAREN_A2B_CHIPTEST_REGISTERS ()
        {
            nREG_A2B_PTSTMODE = 0;
            nREG_A2B_STRAPVAL = 0;
        }
    }

    /// <summary>
    /// Address, read-data and write-data fields, all zero at start. They are separate numbers with
    /// no link between the address and either data field.
    /// </summary>
    public class RALDAREN_A2B_EFUSE_REGISTERS
    {
        public ushort nREG_A2B_EFUSEADDR;
        public ushort nREG_A2B_EFUSERDAT;
        public ushort nREG_A2B_EFUSEWDAT;

        public RALDAREN_A2B_EFUSE_REGISTERS ()
        {
            nREG_A2B_EFUSEADDR = 0;
            nREG_A2B_EFUSERDAT = 0;
            nREG_A2B_EFUSEWDAT = 0;
        }
    }

    /// <summary>
    /// Starting values for three discovery phases (pre, during and post), each a SWCTL value plus
    /// two AMSCTL values. The pre and post sets are identical, every AMSCTL value is zero, and the
    /// phases differ only in the during-discovery SWCTL.
    /// </summary>
    public class RALDAREN_A2B_XANTHUS_DISCVRY_FLOW_CONTROL
    {

        public ushort nREG_A2B_PRE_DISCOVERY_SWCTL;
        public ushort nREG_A2B_PRE_DISCOVERY_AMSCTL0;
        public ushort nREG_A2B_PRE_DISCOVERY_AMSCTL1;
        public ushort nREG_A2B_DURING_DISCOVERY_SWCTL;
        public ushort nREG_A2B_DURING_DISCOVERY_AMSCTL0;
        public ushort nREG_A2B_DURING_DISCOVERY_AMSCTL1;
        public ushort nREG_A2B_POST_DISCOVERY_SWCTL;
        public ushort nREG_A2B_POST_DISCOVERY_AMSCTL0;
        public ushort nREG_A2B_POST_DISCOVERY_AMSCTL1;
        public RALDAREN_A2B_XANTHUS_DISCVRY_FLOW_CONTROL ()
        {
            nREG_A2B_PRE_DISCOVERY_SWCTL = 0x01;
            nREG_A2B_PRE_DISCOVERY_AMSCTL0 = 0x00;
            nREG_A2B_PRE_DISCOVERY_AMSCTL1 = 0x00;
            // 0x21 is the pre-discovery 0x01 with bit 5 (0x20) also set. Moving on to the
            // post-discovery value 0x01 clears that bit again.
            nREG_A2B_DURING_DISCOVERY_SWCTL = 0x21;
            nREG_A2B_DURING_DISCOVERY_AMSCTL0 = 0x00;
            nREG_A2B_DURING_DISCOVERY_AMSCTL1 = 0x00;
            nREG_A2B_POST_DISCOVERY_SWCTL = 0x01;
            nREG_A2B_POST_DISCOVERY_AMSCTL0 = 0x00;
            nREG_A2B_POST_DISCOVERY_AMSCTL1 = 0x00;
        }
    }

    /// <summary>
    /// Five control fields and five status fields, numbered 0 to 4, plus one clear field. All
    /// eleven start at zero.
    /// </summary>
    public class RALDAREN_A2B_XANTHUS_AMS_REGISTERS
    {
        public ushort nREG_A2B_AMSCTL0;
        public ushort nREG_A2B_AMSCTL1;
        public ushort nREG_A2B_AMSCTL2;
        public ushort nREG_A2B_AMSCTL3;
        public ushort nREG_A2B_AMSCTL4;

        public ushort nREG_A2B_AMSSTAT0;
        public ushort nREG_A2B_AMSSTAT1;
        public ushort nREG_A2B_AMSSTAT2;
        public ushort nREG_A2B_AMSSTAT3;
        public ushort nREG_A2B_AMSSTAT4;

        /// <summary>
        /// A single clear field standing apart from the numbered control and status sets.
        /// </summary>
        public ushort nREG_A2B_AMSCLR;
        
        public RALDAREN_A2B_XANTHUS_AMS_REGISTERS ()
        {
            nREG_A2B_AMSCTL0 = 0x00;
            nREG_A2B_AMSCTL1 = 0x00;
            nREG_A2B_AMSCTL2 = 0x00;
            nREG_A2B_AMSCTL3 = 0x00;
            nREG_A2B_AMSCTL4 = 0x00;
            
            nREG_A2B_AMSSTAT0 = 0x00;
            nREG_A2B_AMSSTAT1 = 0x00;
            nREG_A2B_AMSSTAT2 = 0x00;
            nREG_A2B_AMSSTAT3 = 0x00;
            nREG_A2B_AMSSTAT4 = 0x00;   
            nREG_A2B_AMSCLR = 0x00;

        }
    }

    /// <summary>
    /// Three fields with fixed starting constants. TM1KEY and TM3KEY are the nonzero ones.
    /// </summary>
    public class RALDAREN_A2B_KEY_REGISTERS
    {
        public ushort nREG_A2B_TM1KEY;
        public ushort nREG_A2B_TM2KEY;
        public ushort nREG_A2B_TM3KEY;

        public RALDAREN_A2B_KEY_REGISTERS ()
        {
            nREG_A2B_TM1KEY = 0xD4;
            nREG_A2B_TM2KEY = 0x00;
            nREG_A2B_TM3KEY = 0xE8;
        }
    }

    /// <summary>
    /// Nine SPI fields covering command, configuration, status, divider, size, target, pin
    /// configuration, interrupt and mask. All start at zero.
    /// </summary>
    public class RALDAREN_A2B_SPI_REGISTERS
    {
        public ushort nREG_A2B_SPIDTLCMD;
        public ushort nREG_A2B_SPICFG;
        public ushort nREG_A2B_SPISTAT;
        public ushort nREG_A2B_SPICKDIV;
        public ushort nREG_A2B_SPIFDSIZE;
        public ushort nREG_A2B_SPIFDTARG;
        public ushort nREG_A2B_SPIPINCFG;
        public ushort nREG_A2B_SPIINT;
        public ushort nREG_A2B_SPIMSK;
        public RALDAREN_A2B_SPI_REGISTERS ()
        {
            nREG_A2B_SPIDTLCMD = 0;
            nREG_A2B_SPICFG = 0;
            nREG_A2B_SPISTAT = 0;
            nREG_A2B_SPICKDIV = 0;
            nREG_A2B_SPIFDSIZE = 0;
            nREG_A2B_SPIFDTARG = 0;
            nREG_A2B_SPIPINCFG = 0;
            nREG_A2B_SPIINT = 0;
            nREG_A2B_SPIMSK = 0;
        }
    }

    /// <summary>
    /// Thirty-two numbered fields. The constructor sets each one to its own index, from TXXBAR0 = 0
    /// through TXXBAR31 = 31, so a fresh instance holds an identity mapping; for example, TXXBAR7
    /// holds 7. Setting TXXBAR3 to 5 leaves two fields holding 5, and nothing here detects that.
    /// </summary>
    public class RALDAREN_A2B_TXXBAR_REGISTERS
    {
        public ushort nREG_A2B_TXXBAR0;
        public ushort nREG_A2B_TXXBAR1;
        public ushort nREG_A2B_TXXBAR2;
        public ushort nREG_A2B_TXXBAR3;
        public ushort nREG_A2B_TXXBAR4;
        public ushort nREG_A2B_TXXBAR5;
        public ushort nREG_A2B_TXXBAR6;
        public ushort nREG_A2B_TXXBAR7;
        public ushort nREG_A2B_TXXBAR8;
        public ushort nREG_A2B_TXXBAR9;
        public ushort nREG_A2B_TXXBAR10;
        public ushort nREG_A2B_TXXBAR11;
        public ushort nREG_A2B_TXXBAR12;
        public ushort nREG_A2B_TXXBAR13;
        public ushort nREG_A2B_TXXBAR14;
        public ushort nREG_A2B_TXXBAR15;
        public ushort nREG_A2B_TXXBAR16;
        public ushort nREG_A2B_TXXBAR17;
        public ushort nREG_A2B_TXXBAR18;
        public ushort nREG_A2B_TXXBAR19;
        public ushort nREG_A2B_TXXBAR20;
        public ushort nREG_A2B_TXXBAR21;
        public ushort nREG_A2B_TXXBAR22;
        public ushort nREG_A2B_TXXBAR23;
        public ushort nREG_A2B_TXXBAR24;
        public ushort nREG_A2B_TXXBAR25;
        public ushort nREG_A2B_TXXBAR26;
        public ushort nREG_A2B_TXXBAR27;
        public ushort nREG_A2B_TXXBAR28;
        public ushort nREG_A2B_TXXBAR29;
        public ushort nREG_A2B_TXXBAR30;
        public ushort nREG_A2B_TXXBAR31;
        public RALDAREN_A2B_TXXBAR_REGISTERS ()
        {
            nREG_A2B_TXXBAR0 = 0;
            nREG_A2B_TXXBAR1 = 1;
            nREG_A2B_TXXBAR2 = 2;
            nREG_A2B_TXXBAR3 = 3;
            nREG_A2B_TXXBAR4 = 4;
            nREG_A2B_TXXBAR5 = 5;
            nREG_A2B_TXXBAR6 = 6;
            nREG_A2B_TXXBAR7 = 7;
            nREG_A2B_TXXBAR8 = 8;
            nREG_A2B_TXXBAR9 = 9;
            nREG_A2B_TXXBAR10 = 10;
            nREG_A2B_TXXBAR11 = 11;
            nREG_A2B_TXXBAR12 = 12;
            nREG_A2B_TXXBAR13 = 13;
            nREG_A2B_TXXBAR14 = 14;
            nREG_A2B_TXXBAR15 = 15;
            nREG_A2B_TXXBAR16 = 16;
            nREG_A2B_TXXBAR17 = 17;
            nREG_A2B_TXXBAR18 = 18;
            nREG_A2B_TXXBAR19 = 19;
            nREG_A2B_TXXBAR20 = 20;
            nREG_A2B_TXXBAR21 = 21;
            nREG_A2B_TXXBAR22 = 22;
            nREG_A2B_TXXBAR23 = 23;
            nREG_A2B_TXXBAR24 = 24;
            nREG_A2B_TXXBAR25 = 25;
            nREG_A2B_TXXBAR26 = 26;
            nREG_A2B_TXXBAR27 = 27;
            nREG_A2B_TXXBAR28 = 28;
            nREG_A2B_TXXBAR29 = 29;
            nREG_A2B_TXXBAR30 = 30;
            nREG_A2B_TXXBAR31 = 31;
        }
    }

    /// <summary>
    /// Eight RXMASK fields numbered 0 to 7, each starting at 0xff (255), so all eight low bits are
    /// set and the ushort's upper byte is clear.
    /// </summary>
    public class RALDAREN_A2B_RXXBAR_REGISTERS
    {
        public ushort nREG_A2B_RXMASK0;
        public ushort nREG_A2B_RXMASK1;
        public ushort nREG_A2B_RXMASK2;
        public ushort nREG_A2B_RXMASK3;
        public ushort nREG_A2B_RXMASK4;
        public ushort nREG_A2B_RXMASK5;
        public ushort nREG_A2B_RXMASK6;
        public ushort nREG_A2B_RXMASK7;

        public RALDAREN_A2B_RXXBAR_REGISTERS ()
        {
            nREG_A2B_RXMASK0 = 0xff;
            nREG_A2B_RXMASK1 = 0xff;
            nREG_A2B_RXMASK2 = 0xff;
            nREG_A2B_RXMASK3 = 0xff;
            nREG_A2B_RXMASK4 = 0xff;
            nREG_A2B_RXMASK5 = 0xff;
            nREG_A2B_RXMASK6 = 0xff;
            nREG_A2B_RXMASK7 = 0xff;
        }
    }
}
