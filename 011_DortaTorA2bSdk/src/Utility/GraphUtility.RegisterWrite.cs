/*
 * Copies a register value into the matching field of an A2B node's in-memory property groups,
 * choosing the field by the register's numeric address. One method holds three if-chains that run
 * one after another. The first chain is split into sixteen-address bands from 0x00 to 0x5F. The
 * second handles 0x3E, 0x56–0x5C, 0x60–0x69, 0x80–0x8A and 0x90–0x9B, and the third handles 0x5D,
 * 0x40, 0x6A–0x6F, 0x2E and 0x30. The chains match disjoint addresses, so each address writes at
 * most one field and an unlisted address changes nothing. Every write stores the value as given
 * when it equals the field's current content and with 0xF000 ORed in otherwise, and a flag decides
 * whether a fixed set of addresses is written at all.
 */
using Newtonsoft.Json;
using DortaTor.A2bSdk.A2bNode;
using Serilog;

namespace DortaTor.A2bSdk.Utility
{
    public static partial class GraphUtility
    {
        /// <summary>
        /// The method returns nothing and reports nothing: its only effect is one field write, and
        /// an unlisted address such as 0x06, 0x49 or 0x70 returns without touching the node. When
        /// UpdateRdOnly is false, addresses 0x02–0x05, 0x09, 0x14–0x17, 0x21–0x24, 0x29, 0x4F and
        /// 0x6A–0x6F are skipped as well, and every other listed address is written regardless of
        /// the flag. pNode is dereferenced only inside a matched branch, so a null node throws
        /// NullReferenceException for a listed address and passes silently for an unlisted one.
        /// </summary>
        public static void AssignValueToRegister(ADI_A2B_NODE pNode, uint RegAddress, uint RegValue, bool UpdateRdOnly)
        {
            // First band, 0x00–0x0F. Addresses 0x06, 0x07 and 0x08 have no branch here or in the
            // later chains, so writes to them are dropped.
            if (RegAddress <= 0x0F)
            {
                // Every branch in this method uses the same expression. It compares the stored
                // field (the ushort is widened to uint) with RegValue, then stores either RegValue
                // or 0xF000 | RegValue, cut to 16 bits by the cast. Example: stored 0x0010 and
                // RegValue 0x12 differ, giving 0xF012; stored 0x0012 and RegValue 0x12 are equal,
                // giving 0x0012.
                if (RegAddress == 0x00)
                {
                    // Bits 12–15 of RegValue are overwritten on a change: RegValue 0x0ABC against
                    // a different stored value gives 0xFABC. In the default unchecked context,
                    // RegValue 0x10012 gives 0x1F012, which the cast cuts to 0xF012.
                    pNode.oProperties.nI2CI2SRegister.nREG_A2B_CHIP = (ushort)((pNode.oProperties.nI2CI2SRegister.nREG_A2B_CHIP != RegValue) ? (0xF000 | RegValue) : RegValue);
                }
                else if (RegAddress == 0x01)
                {
                    // The comparison is against the stored field, including any 0xF000 bits left
                    // by an earlier call. With stored 0xF005, a second write of 0x05 still differs
                    // and leaves 0xF005. Once bits 12–15 are set in a field, no later call through
                    // this method clears them.
                    pNode.oProperties.nCTLRegister.nREG_A2B_NODEADR = (ushort)((pNode.oProperties.nCTLRegister.nREG_A2B_NODEADR != RegValue) ? (0xF000 | RegValue) : RegValue);

                }
                else if(RegAddress == 0x02)
                {
                    // The flag gates this address: with UpdateRdOnly false the field keeps its old
                    // value, and with true it is written like the ungated addresses.
                    if(UpdateRdOnly)
                    {
                        // Example with UpdateRdOnly true: stored 0x0000 and RegValue 0x00AD
                        // differ, so 0xF0AD is stored.
                        pNode.oProperties.nIDRegister.nREG_A2B_VENDOR = (ushort)((pNode.oProperties.nIDRegister.nREG_A2B_VENDOR != RegValue) ? (0xF000 | RegValue) : RegValue);
                    }

                }
                else if(RegAddress == 0x03)
                {
                    // Addresses 0x02 through 0x05 all sit behind the same flag, and all of them
                    // land in nIDRegister.
                    if(UpdateRdOnly)
                    {
                        pNode.oProperties.nIDRegister.nREG_A2B_PRODUCT = (ushort)((pNode.oProperties.nIDRegister.nREG_A2B_PRODUCT != RegValue) ? (0xF000 | RegValue) : RegValue);

                    }
                }
                else if(RegAddress == 0x04)
                {
                    if(UpdateRdOnly)
                    {
                        pNode.oProperties.nIDRegister.nREG_A2B_VERSION = (ushort)((pNode.oProperties.nIDRegister.nREG_A2B_VERSION != RegValue) ? (0xF000 | RegValue) : RegValue);
                    }

                }
                else if(RegAddress == 0x05)
                {
                    if(UpdateRdOnly)
                    {
                        pNode.oProperties.nIDRegister.nREG_A2B_CAPABILITY = (ushort)((pNode.oProperties.nIDRegister.nREG_A2B_CAPABILITY != RegValue) ? (0xF000 | RegValue) : RegValue);
                    }

                }
                else if(RegAddress == 0x09)
                {
                    // 0x09 is the only gated address in this band that lands in nCTLRegister; 0x0A
                    // to 0x0F below are written whatever the flag.
                    if(UpdateRdOnly)
                    {
                        pNode.oProperties.nCTLRegister.nREG_A2B_SWCTL = (ushort)((pNode.oProperties.nCTLRegister.nREG_A2B_SWCTL != RegValue) ? (0xF000 | RegValue) : RegValue);
                    }
                }
                else if(RegAddress == 0x0A)
                {
                    // 0x0A–0x0F map one branch each onto six nCTLRegister fields, with no flag
                    // check.
                    pNode.oProperties.nCTLRegister.nREG_A2B_BCDNSLOTS = (ushort)((pNode.oProperties.nCTLRegister.nREG_A2B_BCDNSLOTS != RegValue) ? (0xF000 | RegValue) : RegValue);

                }
                else if(RegAddress == 0x0B)
                {
                    // RegValue 0 against a stored 0 stores 0; against any other stored value it
                    // stores 0xF000, so writing zero still sets bits 12–15 when the value changes.
                    pNode.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS = (ushort)((pNode.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS != RegValue) ? (0xF000 | RegValue) : RegValue);

                }
                else if(RegAddress == 0x0C)
                {
                    pNode.oProperties.nCTLRegister.nREG_A2B_LUPSLOTS = (ushort)((pNode.oProperties.nCTLRegister.nREG_A2B_LUPSLOTS != RegValue) ? (0xF000 | RegValue) : RegValue);

                }
                else if(RegAddress == 0x0D)
                {
                    pNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS = (ushort)((pNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS != RegValue) ? (0xF000 | RegValue) : RegValue);

                }
                else if(RegAddress == 0x0E)
                {
                    pNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS = (ushort)((pNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS != RegValue) ? (0xF000 | RegValue) : RegValue);

                }
                else if(RegAddress == 0x0F)
                {
                    pNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS = (ushort)((pNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS != RegValue) ? (0xF000 | RegValue) : RegValue);

                }
            }
            else if (RegAddress > 0x0F && RegAddress <= 0x1F)
            {
                // Second band, 0x10–0x1F, where every address has a branch. 0x10–0x13 and
                // 0x18–0x1F are always written, and 0x14–0x17 only when the flag is set.
                if(RegAddress == 0x10)
                {
                    // Equality is tested on the full stored 16 bits against the full 32-bit
                    // RegValue. RegValue 0x10010 therefore never equals a stored 0x0010, and it
                    // stores 0xF010.
                    pNode.oProperties.nCTLRegister.nREG_A2B_SLOTFMT = (ushort)((pNode.oProperties.nCTLRegister.nREG_A2B_SLOTFMT != RegValue) ? (0xF000 | RegValue) : RegValue);

                }
                else if(RegAddress == 0x11)
                {
                    pNode.oProperties.nCTLRegister.nREG_A2B_DATCTL = (ushort)((pNode.oProperties.nCTLRegister.nREG_A2B_DATCTL != RegValue) ? (0xF000 | RegValue) : RegValue);

                }
                else if(RegAddress == 0x12)
                {
                    pNode.oProperties.nCTLRegister.nREG_A2B_CONTROL = (ushort)((pNode.oProperties.nCTLRegister.nREG_A2B_CONTROL != RegValue) ? (0xF000 | RegValue) : RegValue);

                }
                else if(RegAddress == 0x13)
                {
                    // 0x13 ends the always-written run 0x10–0x13 that comes before the gated
                    // 0x14–0x17.
                    pNode.oProperties.nCTLRegister.nREG_A2B_DISCVRY = (ushort)((pNode.oProperties.nCTLRegister.nREG_A2B_DISCVRY != RegValue) ? (0xF000 | RegValue) : RegValue);
                }
                else
                if (RegAddress == 0x14)
                {
                    // 0x14 goes to nSTATRegister while its neighbours 0x15–0x1F go to
                    // nINTRegister, so the group a field lives in does not follow the address
                    // band.
                    if(UpdateRdOnly)
                    {
                        pNode.oProperties.nSTATRegister.nREG_A2B_SWSTAT = (ushort)((pNode.oProperties.nSTATRegister.nREG_A2B_SWSTAT != RegValue) ? (0xF000 | RegValue) : RegValue);

                    }
                }
                else if(RegAddress == 0x15)
                {
                    if(UpdateRdOnly)
                    {
                        // With the flag false, a call for 0x15 leaves the node entirely unchanged,
                        // since no other branch in any chain matches 0x15.
                        pNode.oProperties.nINTRegister.nREG_A2B_INTSTAT = (ushort)((pNode.oProperties.nINTRegister.nREG_A2B_INTSTAT != RegValue) ? (0xF000 | RegValue) : RegValue);
                    }

                }
                else if(RegAddress == 0x16)
                {

                    if(UpdateRdOnly)
                    {
                        pNode.oProperties.nINTRegister.nREG_A2B_INTSRC = (ushort)((pNode.oProperties.nINTRegister.nREG_A2B_INTSRC != RegValue) ? (0xF000 | RegValue) : RegValue);

                    }
                }
                else if(RegAddress == 0x17)
                {
                    // Like 0x15 and 0x16, 0x17 is written only when the flag is set.
                    if(UpdateRdOnly)
                    {
                        pNode.oProperties.nINTRegister.nREG_A2B_INTTYPE = (ushort)((pNode.oProperties.nINTRegister.nREG_A2B_INTTYPE != RegValue) ? (0xF000 | RegValue) : RegValue);

                    }
                }
                else if(RegAddress == 0x18)
                {
                    // 0x18–0x1F are written on every call whatever the flag, each into its own
                    // nINTRegister field.
                    pNode.oProperties.nINTRegister.nREG_A2B_INTPND0 = (ushort)((pNode.oProperties.nINTRegister.nREG_A2B_INTPND0 != RegValue) ? (0xF000 | RegValue) : RegValue);

                }
                else if(RegAddress == 0x19)
                {
                    pNode.oProperties.nINTRegister.nREG_A2B_INTPND1 = (ushort)((pNode.oProperties.nINTRegister.nREG_A2B_INTPND1 != RegValue) ? (0xF000 | RegValue) : RegValue);

                }
                else if(RegAddress == 0x1A)
                {
                    pNode.oProperties.nINTRegister.nREG_A2B_INTPND2 = (ushort)((pNode.oProperties.nINTRegister.nREG_A2B_INTPND2 != RegValue) ? (0xF000 | RegValue) : RegValue);

                }
                else if(RegAddress == 0x1B)
                {
                    // Example: stored 0xF0FF from an earlier changed write and RegValue 0xFF
                    // differ, so 0xF0FF is stored again and the field keeps its high bits.
                    pNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 = (ushort)((pNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 != RegValue) ? (0xF000 | RegValue) : RegValue);

                }
                else if(RegAddress == 0x1C)
                {
                    pNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 = (ushort)((pNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 != RegValue) ? (0xF000 | RegValue) : RegValue);

                }
                else if(RegAddress == 0x1D)
                {
                    pNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 = (ushort)((pNode.oProperties.nINTRegister.nREG_A2B_INTMSK2 != RegValue) ? (0xF000 | RegValue) : RegValue);

                }
                else if(RegAddress == 0x1E)
                {
                    pNode.oProperties.nINTRegister.nREG_A2B_BECCTL = (ushort)((pNode.oProperties.nINTRegister.nREG_A2B_BECCTL != RegValue) ? (0xF000 | RegValue) : RegValue);

                }
                else if(RegAddress == 0x1F)
                {
                    // This is the last branch of the band. The band has no fallback branch, but
                    // every address in it is matched above.
                    pNode.oProperties.nINTRegister.nREG_A2B_BECNT = (ushort)((pNode.oProperties.nINTRegister.nREG_A2B_BECNT != RegValue) ? (0xF000 | RegValue) : RegValue);

                }
            }
            else if (RegAddress > 0x1F && RegAddress <= 0x2F)
            {
                // Third band, 0x20–0x2F, where only 0x20–0x24, 0x29 and 0x2B have branches. 0x2E
                // is picked up by the third chain, and 0x25–0x28, 0x2A, 0x2C, 0x2D and 0x2F are
                // dropped.
                if (RegAddress == 0x20)
                {
                    pNode.oProperties.nPRBSRegister.nREG_A2B_TESTMODE  = (ushort)((pNode.oProperties.nPRBSRegister.nREG_A2B_TESTMODE  != RegValue) ? (0xF000 | RegValue) : RegValue);
                }
                else if(RegAddress == 0x21)
                {
                    // 0x21–0x24 are gated and go to nPRBSRegister, the same group as the ungated
                    // 0x20 above.
                    if(UpdateRdOnly)
                    {
                        pNode.oProperties.nPRBSRegister.nREG_A2B_ERRCNT0 = (ushort)((pNode.oProperties.nPRBSRegister.nREG_A2B_ERRCNT0 != RegValue) ? (0xF000 | RegValue) : RegValue);
                    }

                }
                else if(RegAddress == 0x22)
                {
                    if(UpdateRdOnly)
                    {
                        pNode.oProperties.nPRBSRegister.nREG_A2B_ERRCNT1 = (ushort)((pNode.oProperties.nPRBSRegister.nREG_A2B_ERRCNT1 != RegValue) ? (0xF000 | RegValue) : RegValue);
                    }

                }
                else if(RegAddress == 0x23)
                {
                    if(UpdateRdOnly)
                    {
                        pNode.oProperties.nPRBSRegister.nREG_A2B_ERRCNT2 = (ushort)((pNode.oProperties.nPRBSRegister.nREG_A2B_ERRCNT2 != RegValue) ? (0xF000 | RegValue) : RegValue);

                    }
                }
                else if(RegAddress == 0x24)
                {
                    if(UpdateRdOnly)
                    {
                        pNode.oProperties.nPRBSRegister.nREG_A2B_ERRCNT3 = (ushort)((pNode.oProperties.nPRBSRegister.nREG_A2B_ERRCNT3 != RegValue) ? (0xF000 | RegValue) : RegValue);

                    }
                }
                else if(RegAddress == 0x29)
                {
                    // 0x29 and 0x2B both land in nSTATRegister, but only 0x29 needs the flag.
                    if(UpdateRdOnly)
                    {
                        pNode.oProperties.nSTATRegister.nREG_A2B_NODE = (ushort)((pNode.oProperties.nSTATRegister.nREG_A2B_NODE != RegValue) ? (0xF000 | RegValue) : RegValue);
                    }
                }
                else if (RegAddress == 0x2B)
                {
                    pNode.oProperties.nSTATRegister.nREG_A2B_DISCSTAT = (ushort)((pNode.oProperties.nSTATRegister.nREG_A2B_DISCSTAT != RegValue) ? (0xF000 | RegValue) : RegValue);
                }

            }
            else if (RegAddress > 0x2F && RegAddress <= 0x3F)
            {
                // Fourth band, 0x30–0x3F, where only 0x3F is matched. 0x30 and 0x3E fall through
                // here and are written by the third and second chains.
                if (RegAddress == 0x3F)
                {
                    // A RegValue that already has bits 12–15 set, such as 0xF0C3, is stored as
                    // 0xF0C3 either way, because ORing 0xF000 adds nothing.
                    pNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG = (ushort)((pNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG != RegValue) ? (0xF000 | RegValue) : RegValue);
                }
            }
            else if (RegAddress > 0x3F && RegAddress <= 0x4F)
            {
                // Fifth band, 0x40–0x4F. 0x40 is written by the third chain, 0x49 has no branch
                // anywhere and is dropped, and the remaining addresses map here.
                if (RegAddress == 0x41)
                {
                    // 0x41–0x48 write eight nI2CI2SRegister fields with no flag check.
                    pNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG = (ushort)((pNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG != RegValue) ? (0xF000 | RegValue) : RegValue);
                }
                else if(RegAddress == 0x42)
                {
                    pNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG = (ushort)((pNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG != RegValue) ? (0xF000 | RegValue) : RegValue);
                }
                else if(RegAddress == 0x43)
                {
                    pNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE = (ushort)((pNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE != RegValue) ? (0xF000 | RegValue) : RegValue);
                }
                else if(RegAddress == 0x44)
                {
                    pNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET = (ushort)((pNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STXOFFSET != RegValue) ? (0xF000 | RegValue) : RegValue);
                }
                else if(RegAddress == 0x45)
                {
                    pNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRXOFFSET = (ushort)((pNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRXOFFSET != RegValue) ? (0xF000 | RegValue) : RegValue);
                }
                else if(RegAddress == 0x46)
                {
                    pNode.oProperties.nI2CI2SRegister.nREG_A2B_SYNCOFFSET = (ushort)((pNode.oProperties.nI2CI2SRegister.nREG_A2B_SYNCOFFSET != RegValue) ? (0xF000 | RegValue) : RegValue);
                }
                else if(RegAddress == 0x47)
                {
                    pNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL = (ushort)((pNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL != RegValue) ? (0xF000 | RegValue) : RegValue);
                }
                else if(RegAddress == 0x48)
                {
                    pNode.oProperties.nI2CI2SRegister.nREG_A2B_ERRMGMT = (ushort)((pNode.oProperties.nI2CI2SRegister.nREG_A2B_ERRMGMT != RegValue) ? (0xF000 | RegValue) : RegValue);
                }
                else if(RegAddress == 0x4A)
                {
                    // From 0x4A on, the targets switch from nI2CI2SRegister to nPINIORegister.
                    pNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = (ushort)((pNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT != RegValue) ? (0xF000 | RegValue) : RegValue);
                }
                else if(RegAddress == 0x4B)
                {
                    pNode.oProperties.nPINIORegister.nREG_A2B_GPIODATSET = (ushort)((pNode.oProperties.nPINIORegister.nREG_A2B_GPIODATSET != RegValue) ? (0xF000 | RegValue) : RegValue);
                }
                else if(RegAddress == 0x4C)
                {
                    pNode.oProperties.nPINIORegister.nREG_A2B_GPIODATCLR = (ushort)((pNode.oProperties.nPINIORegister.nREG_A2B_GPIODATCLR != RegValue) ? (0xF000 | RegValue) : RegValue);
                }
                else if(RegAddress == 0x4D)
                {
                    pNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = (ushort)((pNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN != RegValue) ? (0xF000 | RegValue) : RegValue);
                }
                else if(RegAddress == 0x4E)
                {
                    // 0x4E is the last ungated address in this band; 0x4F comes next, behind the
                    // flag.
                    pNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = (ushort)((pNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN != RegValue) ? (0xF000 | RegValue) : RegValue);
                }
                else if(RegAddress == 0x4F)
                {

                    // 0x4F is the only gated address in this band. The explicit == true tests the
                    // flag the same way as the bare checks elsewhere.
                    if(UpdateRdOnly == true)
                    {
                        pNode.oProperties.nPINIORegister.nREG_A2B_GPIOIN = (ushort)((pNode.oProperties.nPINIORegister.nREG_A2B_GPIOIN != RegValue) ? (0xF000 | RegValue) : RegValue);
                    }
                }

            }
            else if (RegAddress > 0x4F && RegAddress <= 0x5F)
            {
                // Sixth band, 0x50–0x5F, where only 0x50–0x55 are matched. 0x56–0x5C fall to the
                // second chain, 0x5D to the third, and 0x5E and 0x5F are dropped.
                if (RegAddress == 0x50)
                {
                    pNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = (ushort)((pNode.oProperties.nPINIORegister.nREG_A2B_PINTEN != RegValue) ? (0xF000 | RegValue) : RegValue);

                }
                else if(RegAddress == 0x51)
                {
                    pNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = (ushort)((pNode.oProperties.nPINIORegister.nREG_A2B_PINTINV != RegValue) ? (0xF000 | RegValue) : RegValue);

                }
                else if(RegAddress == 0x52)
                {
                    pNode.oProperties.nPINIORegister.nREG_A2B_PINCFG = (ushort)((pNode.oProperties.nPINIORegister.nREG_A2B_PINCFG != RegValue) ? (0xF000 | RegValue) : RegValue);

                }
                else if(RegAddress == 0x53)
                {
                    // 0x53 to 0x55 mix groups: 0x53 goes to nI2CI2SRegister, while 0x54 and 0x55
                    // go to nINTRegister.
                    pNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STEST = (ushort)((pNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STEST != RegValue) ? (0xF000 | RegValue) : RegValue);

                }
                else if(RegAddress == 0x54)
                {
                    pNode.oProperties.nINTRegister.nREG_A2B_RAISE = (ushort)((pNode.oProperties.nINTRegister.nREG_A2B_RAISE != RegValue) ? (0xF000 | RegValue) : RegValue);

                }
                else if(RegAddress == 0x55)
                {
                    pNode.oProperties.nINTRegister.nREG_A2B_GENERR = (ushort)((pNode.oProperties.nINTRegister.nREG_A2B_GENERR != RegValue) ? (0xF000 | RegValue) : RegValue);

                }
            }

            // The second chain runs after the first whatever the first did. It matches only
            // addresses the first chain has no branch for, so no address is written twice, and
            // none of its branches check UpdateRdOnly.
            if (RegAddress == 0x3E)
            {
                // 0x3E reaches this chain after the first chain's 0x30–0x3F band matched nothing
                // for it.
                pNode.oProperties.nINTRegister.nREG_AD242X0_LINTTYPE = (ushort)((pNode.oProperties.nINTRegister.nREG_AD242X0_LINTTYPE != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x56)
            {
                // 0x56–0x5C carry on from the 0x50–0x55 entries of the first chain.
                pNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRATE = (ushort)((pNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRATE != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x57)
            {
                pNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL = (ushort)((pNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x58)
            {
                pNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRSOFFS = (ushort)((pNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRSOFFS != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x59)
            {
                // 0x59 and 0x5A go to nPINIORegister, 0x5B to nCTLRegister, and 0x5C back to
                // nI2CI2SRegister.
                pNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG = (ushort)((pNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x5A)
            {
                pNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG = (ushort)((pNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x5B)
            {
                pNode.oProperties.nCTLRegister.nREG_AD242X0_BMMCFG = (ushort)((pNode.oProperties.nCTLRegister.nREG_AD242X0_BMMCFG != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x5C)
            {
                pNode.oProperties.nI2CI2SRegister.nREG_AD242X0_SUSCFG = (ushort)((pNode.oProperties.nI2CI2SRegister.nREG_AD242X0_SUSCFG != RegValue) ? (0xF000 | RegValue) : RegValue);
            }
            else if(RegAddress == 0x60)
            {
                // 0x60–0x64 and 0x65–0x69 form two runs in nCTLRegister, each with four indexed
                // mask fields followed by one offset field.
                pNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK0 = (ushort)((pNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK0 != RegValue) ? (0xF000 | RegValue) : RegValue);
            }
            else if(RegAddress == 0x61)
            {
                pNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK1 = (ushort)((pNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK1 != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x62)
            {
                pNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK2 = (ushort)((pNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK2 != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x63)
            {
                pNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK3 = (ushort)((pNode.oProperties.nCTLRegister.nREG_AD242X0_UPMASK3 != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x64)
            {
                pNode.oProperties.nCTLRegister.nREG_AD242X0_UPOFFSET = (ushort)((pNode.oProperties.nCTLRegister.nREG_AD242X0_UPOFFSET != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x65)
            {
                pNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK0 = (ushort)((pNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK0 != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x66)
            {
                pNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK1 = (ushort)((pNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK1 != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x67)
            {
                pNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK2 = (ushort)((pNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK2 != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x68)
            {
                pNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK3 = (ushort)((pNode.oProperties.nCTLRegister.nREG_AD242X0_DNMASK3 != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x69)
            {
                // 0x69 closes the mask and offset runs. 0x6A–0x6F are handled in the third chain,
                // and 0x70–0x7F have no branch.
                pNode.oProperties.nCTLRegister.nREG_AD242X0_DNOFFSET = (ushort)((pNode.oProperties.nCTLRegister.nREG_AD242X0_DNOFFSET != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x80)
            {
                // 0x80–0x8A fill nGPIODRegister: 0x80 comes first, then eight mask fields at
                // 0x81–0x88 (one per index 0–7), then 0x89 and 0x8A.
                pNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODEN = (ushort)((pNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODEN != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x81)
            {
                pNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD0MSK = (ushort)((pNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD0MSK != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x82)
            {
                pNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD1MSK = (ushort)((pNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD1MSK != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x83)
            {
                pNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD2MSK = (ushort)((pNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD2MSK != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x84)
            {
                pNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD3MSK = (ushort)((pNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD3MSK != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x85)
            {
                pNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD4MSK = (ushort)((pNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD4MSK != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x86)
            {
                pNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD5MSK = (ushort)((pNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD5MSK != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x87)
            {
                pNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD6MSK = (ushort)((pNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD6MSK != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x88)
            {
                pNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD7MSK = (ushort)((pNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIOD7MSK != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x89)
            {
                // 0x8B–0x8F have no branch in any chain, so writes to them are dropped.
                pNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODDAT = (ushort)((pNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODDAT != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x8A)
            {
                pNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODINV = (ushort)((pNode.oProperties.nGPIODRegister.nREG_AD242X0_GPIODINV != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x90)
            {
                // 0x90–0x95 and 0x96–0x9B are two runs of the same shape in nMailBoxRegister. Each
                // run has a CTL field, a STAT field and fields B0 to B3.
                pNode.oProperties.nMailBoxRegister.nREG_AD242X0_MBOX0CTL = (ushort)((pNode.oProperties.nMailBoxRegister.nREG_AD242X0_MBOX0CTL != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x91)
            {
                pNode.oProperties.nMailBoxRegister.nREG_AD242X0_MBOX0STAT= (ushort)((pNode.oProperties.nMailBoxRegister.nREG_AD242X0_MBOX0STAT != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x92)
            {
                pNode.oProperties.nMailBoxRegister.nREG_AD242X0_MBOX0B0 = (ushort)((pNode.oProperties.nMailBoxRegister.nREG_AD242X0_MBOX0B0 != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x93)
            {
                pNode.oProperties.nMailBoxRegister.nREG_AD242X0_MBOX0B1 = (ushort)((pNode.oProperties.nMailBoxRegister.nREG_AD242X0_MBOX0B1 != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x94)
            {
                pNode.oProperties.nMailBoxRegister.nREG_AD242X0_MBOX0B2 = (ushort)((pNode.oProperties.nMailBoxRegister.nREG_AD242X0_MBOX0B2 != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x95)
            {
                pNode.oProperties.nMailBoxRegister.nREG_AD242X0_MBOX0B3 = (ushort)((pNode.oProperties.nMailBoxRegister.nREG_AD242X0_MBOX0B3 != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x96)
            {
                // 0x96 starts the second mailbox run, laid out like 0x90–0x95 but six addresses
                // higher.
                pNode.oProperties.nMailBoxRegister.nREG_AD242X0_MBOX1CTL = (ushort)((pNode.oProperties.nMailBoxRegister.nREG_AD242X0_MBOX1CTL != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x97)
            {
                pNode.oProperties.nMailBoxRegister.nREG_AD242X0_MBOX1STAT = (ushort)((pNode.oProperties.nMailBoxRegister.nREG_AD242X0_MBOX1STAT != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x98)
            {
                pNode.oProperties.nMailBoxRegister.nREG_AD242X0_MBOX1B0 = (ushort)((pNode.oProperties.nMailBoxRegister.nREG_AD242X0_MBOX1B0 != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x99)
            {
                pNode.oProperties.nMailBoxRegister.nREG_AD242X0_MBOX1B1 = (ushort)((pNode.oProperties.nMailBoxRegister.nREG_AD242X0_MBOX1B1 != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x9A)
            {
                pNode.oProperties.nMailBoxRegister.nREG_AD242X0_MBOX1B2 = (ushort)((pNode.oProperties.nMailBoxRegister.nREG_AD242X0_MBOX1B2 != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x9B)
            {
                // This is the last branch of the second chain. Every address above 0x9B falls
                // through this chain and the third one without a write.
                pNode.oProperties.nMailBoxRegister.nREG_AD242X0_MBOX1B3 = (ushort)((pNode.oProperties.nMailBoxRegister.nREG_AD242X0_MBOX1B3 != RegValue) ? (0xF000 | RegValue) : RegValue);
            }

            // The third chain also runs unconditionally, after the second. It holds the leftovers
            // 0x5D, 0x40, 0x6A–0x6F, 0x2E and 0x30 that the banded chain skips. They are in no
            // address order, which does not matter because each test is an exact match.
            if (RegAddress == 0x5D)
            {
                pNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 = (ushort)((pNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2 != RegValue) ? (0xF000 | RegValue) : RegValue);
            }
            else if (RegAddress == 0x40)
            {
                // 0x40 is not among the first chain's 0x40–0x4F branches, which start at 0x41, so
                // this is its only write.
                pNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL = (ushort)((pNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL != RegValue) ? (0xF000 | RegValue) : RegValue);
            }
            else if(RegAddress == 0x6A)
            {
                // 0x6A–0x6F are the only gated addresses in this chain; with UpdateRdOnly false,
                // the six nIDRegister fields keep their values.
                if(UpdateRdOnly == true)
                {
                    pNode.oProperties.nIDRegister.nREG_A2B_CHIPID0 = (ushort)((pNode.oProperties.nIDRegister.nREG_A2B_CHIPID0 != RegValue) ? (0xF000 | RegValue) : RegValue);

                }
            }
            else if(RegAddress == 0x6B)
            {
                if(UpdateRdOnly == true)
                {
                    // Example with the flag set: stored 0x0041 and RegValue 0x41 are equal, so
                    // 0x0041 is stored and bits 12–15 stay clear.
                    pNode.oProperties.nIDRegister.nREG_A2B_CHIPID1 = (ushort)((pNode.oProperties.nIDRegister.nREG_A2B_CHIPID1 != RegValue) ? (0xF000 | RegValue) : RegValue);

                }
            }
            else if(RegAddress == 0x6C)
            {
                if(UpdateRdOnly == true)
                {
                    pNode.oProperties.nIDRegister.nREG_A2B_CHIPID2 = (ushort)((pNode.oProperties.nIDRegister.nREG_A2B_CHIPID2 != RegValue) ? (0xF000 | RegValue) : RegValue);

                }
            }
            else if(RegAddress == 0x6D)
            {
                if(UpdateRdOnly == true)
                {
                    pNode.oProperties.nIDRegister.nREG_A2B_CHIPID3 = (ushort)((pNode.oProperties.nIDRegister.nREG_A2B_CHIPID3 != RegValue) ? (0xF000 | RegValue) : RegValue);

                }
            }
            else if(RegAddress == 0x6E)
            {
                if(UpdateRdOnly == true)
                {
                    pNode.oProperties.nIDRegister.nREG_A2B_CHIPID4 = (ushort)((pNode.oProperties.nIDRegister.nREG_A2B_CHIPID4 != RegValue) ? (0xF000 | RegValue) : RegValue);

                }
            }
            else if(RegAddress == 0x6F)
            {
                if(UpdateRdOnly == true)
                {
                    // 0x6F ends the gated run, so a call with UpdateRdOnly false for any of
                    // 0x6A–0x6F changes nothing.
                    pNode.oProperties.nIDRegister.nREG_A2B_CHIPID5 = (ushort)((pNode.oProperties.nIDRegister.nREG_A2B_CHIPID5 != RegValue) ? (0xF000 | RegValue) : RegValue);
                }
            }
            else if(RegAddress == 0x2E)
            {
                // 0x2E and 0x30 both go to nTUNINGRegister; the first chain's 0x20–0x2F and
                // 0x30–0x3F bands pass them through untouched.
                pNode.oProperties.nTUNINGRegister.nREG_A2B_TXACTL = (ushort)((pNode.oProperties.nTUNINGRegister.nREG_A2B_TXACTL != RegValue) ? (0xF000 | RegValue) : RegValue);

            }
            else if(RegAddress == 0x30)
            {
                // This is the last branch of the method, which then returns with at most one field
                // changed.
                pNode.oProperties.nTUNINGRegister.nREG_A2B_TXBCTL = (ushort)((pNode.oProperties.nTUNINGRegister.nREG_A2B_TXBCTL != RegValue) ? (0xF000 | RegValue) : RegValue);
            }

        }
    }
}
