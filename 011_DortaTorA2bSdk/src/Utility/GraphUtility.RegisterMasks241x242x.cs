/*
 * Sanitises register values for A2B transceivers by keeping only the bits each register address
 * allows, and prepares a node for automatic configuration by clearing its register-presence flags.
 * The masking works like a table: a switch on the register address picks an 8-bit mask, refined in
 * places by node role, part number or a debug flag, and a few multi-bit fields are pulled back
 * into range after masking. The 242x path reuses the 241x path for registers the two families
 * share, with debug masking always off, and supplies its own masks where they differ or for
 * addresses only it handles. Addresses that neither switch lists fall back to keeping the low
 * byte.
 */
using System;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.StackMgmt;
using Serilog;
using ADI_A2B_REG_TYPE = System.Int32;
using Buffer=System.Byte;

namespace DortaTor.A2bSdk.Utility
{
    public static partial class GraphUtility
    {
        /// <summary>
        /// check if the a2b device needs automatic configuration or not
        /// </summary>
        /// <param name="pBddNode">pointer to node</param>
        /// <param name="nAutoConfig">Flag to auto configure device</param>
        public static Buffer adi_a2b_CheckforAutoConfig(ref bdd_Node pBddNode, UInt16 nAutoConfig)
        {
            // The return value is a flag: 1 comes back with the node untouched, and 0 comes back
            // only after the flags below have been cleared. Any nAutoConfig other than exactly 1,
            // including 0 or 2, takes the first path.
            Buffer result = 1;  // by default automatic configuration is switched off

            // in case auto configuration is enabled
            if (nAutoConfig == 1)
            {
                // expert control registers
                // clear the bit field for dynamic discovery
                pBddNode.ctrlRegs.has_bcdnslots = 0;
                // Because pBddNode is passed by ref, these assignments change the caller's node
                // itself and not a local copy of the parameter.
                pBddNode.ctrlRegs.has_ldnslots = 0;
                pBddNode.ctrlRegs.has_lupslots = 0;

                // I2C/I2S Port Registers
                // clear the bit field for dynamic discovery
                pBddNode.i2cI2sRegs.has_i2ccfg = 0;
                pBddNode.i2cI2sRegs.has_pllctl = 0;
                pBddNode.i2cI2sRegs.has_i2sgcfg = 0;
                pBddNode.i2cI2sRegs.has_i2scfg = 0;
                pBddNode.i2cI2sRegs.has_i2srate = 0;
                pBddNode.i2cI2sRegs.has_i2stxoffset = 0;
                pBddNode.i2cI2sRegs.has_i2srxoffset = 0;
                pBddNode.i2cI2sRegs.has_syncoffset = 0;
                pBddNode.i2cI2sRegs.has_pdmctl = 0;
                pBddNode.i2cI2sRegs.has_errmgmt = 0;
                pBddNode.i2cI2sRegs.has_i2stest = 0;

                // Pin/Interrupt/GPIO registers
                // clear the bit field for dynamic discovery
                pBddNode.pinIoRegs.has_gpiodat = 0;
                pBddNode.pinIoRegs.has_gpiooen = 0;
                pBddNode.pinIoRegs.has_gpioien = 0;
                pBddNode.pinIoRegs.has_pinten = 0;
                pBddNode.pinIoRegs.has_pintinv = 0;
                pBddNode.pinIoRegs.has_pincfg = 0;

                // A 0 return guarantees that all three groups were cleared, so a caller can branch
                // on the result without checking nAutoConfig again.
                result = 0;
            }
            return result;
        }
        /// <summary>
        /// This function applies the masks and restricts the illegal user configuration
        /// or restricts certain registers which cannot be user modified.
        /// It identifies the node type and expedites the masking procedure
        /// </summary>
        /// <param name="nRegAddress">Addr offset of each reg </param>
        /// <param name="nRegValue">value that user passed </param>
        /// <param name="ePartType">AD241x part type </param>
        /// <param name="eNodeType">node type master/slave</param>
        public static UInt16 ApplyMasksToAD241xRegister(UInt32 nRegAddress, ADI_A2B_REG_TYPE nRegValue
                                                   , ADI_A2B_PART_NUM_TYPE ePartType, ADI_A2B_NODE_TYPE eNodeType, bool inDebugMode)
        {
            // The starting value is the low byte of nRegValue, and each case below overwrites it.
            // The one exception is address 43 for a non-master node, which keeps this value.
            // ADI_A2B_REG_TYPE is Int32, so a wider input is cut to bits 0–7 here; for example,
            // 0x1234 gives 0x34.
            UInt16 value = (UInt16)(nRegValue & 0xFF);
            // The address is matched exactly, with no ranges, so every register that needs
            // something other than the full byte has its own case. ePartType is read only at 63.
            // eNodeType is read at 25, 28, 43 and 63. inDebugMode is read at 9, 17, 32, 64, 73 and
            // 82, where debug mode lets extra bits through.
            switch (nRegAddress)
            {
                case 0:
                    {
                        // Bit 7 is dropped, so 0xFF becomes 0x7F.
                        value = (UInt16)(nRegValue & 0x7F);
                        break;
                    }
                case 1:
                    {
                        // 0xAF keeps bits 0–3, 5 and 7, so bits 4 and 6 always come back zero. For
                        // example, 0xFF gives 0xAF and 0x50 gives 0x00.
                        value = (UInt16)(nRegValue & 0xAF);
                        break;
                    }
                case 2:
                    {
                        // Addresses 2 to 4 keep the whole byte, which is the same result the
                        // default branch would give.
                        value = (UInt16)(nRegValue & 0xFF);
                        break;
                    }
                case 3:
                    {
                        value = (UInt16)(nRegValue & 0xFF);
                        break;
                    }
                case 4:
                    {
                        value = (UInt16)(nRegValue & 0xFF);
                        break;
                    }
                case 5:
                    {
                        // Only bit 0 survives, so any odd input yields 1 and any even input yields
                        // 0.
                        value = (UInt16)(nRegValue & 0x01);
                        break;
                    }
                case 9:
                    {
                        // With inDebugMode the whole byte passes; otherwise only bits 3–5 can be
                        // set. For example, 0xFF gives 0xFF in debug mode and 0x38 outside it.
                        if (inDebugMode)
                        {
                            value = (UInt16)(nRegValue & 0xFF);
                        }
                        else
                        {
                            value = (UInt16)(nRegValue & 0x38);
                        }
                        break;
                    }
                case 10:
                    {
                        // Masking first limits the value to 0–63, then anything above 0x20 is
                        // pinned to 0x20, so the result range is 0–32. For example, 0x45 masks to
                        // 0x05 and is kept, while 0x3F masks to 0x3F and is capped to 0x20. The
                        // input 0x60 reaches 0x20 through the mask alone.
                        value = (UInt16)(nRegValue & 0x3F);
                        if (value > 0x20)
                        {
                            value = 0x20;
                        }
                        break;
                    }
                case 11:
                    {
                        // Addresses 11 to 14 share a 6-bit mask with no further range check, so
                        // values 0–63 pass unchanged.
                        value = (UInt16)(nRegValue & 0x3F);
                        break;
                    }
                case 12:
                    {
                        value = (UInt16)(nRegValue & 0x3F);
                        break;
                    }
                case 13:
                    {
                        value = (UInt16)(nRegValue & 0x3F);
                        break;
                    }
                case 14:
                    {
                        value = (UInt16)(nRegValue & 0x3F);
                        break;
                    }
                case 15:
                    {
                        // No mask is applied here, only the cast to UInt16, so bits 8–15 of
                        // nRegValue survive; 0x1FF returns 0x1FF, not 0xFF. Address 84 behaves the
                        // same way.
                        value = (UInt16)(nRegValue);
                        break;
                    }
                case 16:
                    {
                        // Two 3-bit fields are checked after masking: bits 0–2 and bits 4–6. A
                        // field may not hold 7, and clearing its lowest bit turns a 7 into a 6.
                        // Bits 3 and 7 are left as given.
                        value = (UInt16)(nRegValue & 0xFF);
                        // For example, 0x77 has both fields at 7, so this step gives 0x76 and the
                        // next step gives 0x66.
                        if ((value & 7) > 6)
                        {
                            value = (UInt16)(value & 0xFE); // clear LSB
                        }
                        if ((value & 0x70) >> 4 > 6)
                        {
                            value = (UInt16)(value & 0xEF); // clear bit-4 
                        }
                        break;
                    }
                case 17:
                    {
                        // Bit 6 can be written only in debug mode. Outside it, bits 0, 1 and 7
                        // remain, so 0xFF gives 0x83 instead of 0xC3.
                        if (inDebugMode)
                        {
                            value = (UInt16)(nRegValue & 0xC3);
                        }
                        else
                        {
                            value = (UInt16)(nRegValue & 0x83);
                        }
                        break;
                    }
                case 18:
                    {
                        // 0x0B keeps bits 0, 1 and 3.
                        value = (UInt16)(nRegValue & 0x0B);
                        break;
                    }
                case 19:
                    {
                        value = (UInt16)(nRegValue & 0xFF);
                        break;
                    }
                case 20:
                    {
                        // Bits 2 and 3 are cleared.
                        value = (UInt16)(nRegValue & 0xF3);
                        break;
                    }
                case 21:
                    {
                        value = (UInt16)(nRegValue & 0x01);
                        break;
                    }
                case 22:
                    {
                        // Bits 4 and 5 are cleared, so 0xFF gives 0xCF.
                        value = (UInt16)(nRegValue & 0xCF);
                        break;
                    }
                case 23:
                    {
                        value = (UInt16)(nRegValue & 0xFF);
                        break;
                    }
                case 24:
                    {
                        value = (UInt16)(nRegValue & 0x7F);
                        break;
                    }
                case 25:
                    {
                        // Both masks drop bit 7, and a master node also loses bit 0, so master and
                        // slave results differ only in bit 0. For example, 0xFF gives 0x7E on a
                        // master and 0x7F for every other node type. Address 28 follows the same
                        // rule.
                        if (eNodeType == ADI_A2B_NODE_TYPE.ADI_A2B_NODE_TYPE_MASTER)
                        {
                            value = (UInt16)(nRegValue & 0x7E);
                        }
                        else
                        {
                            value = (UInt16)(nRegValue & 0x7F);
                        }
                        break;
                    }
                case 26:
                    {
                        // Only the low nibble is kept; address 29 does the same.
                        value = (UInt16)(nRegValue & 0x0F);
                        break;
                    }
                case 27:
                    {
                        value = (UInt16)(nRegValue & 0x7F);
                        break;
                    }
                case 28:
                    {
                        if (eNodeType == ADI_A2B_NODE_TYPE.ADI_A2B_NODE_TYPE_MASTER)
                        {
                            value = (UInt16)(nRegValue & 0x7E);
                        }
                        else
                        {
                            value = (UInt16)(nRegValue & 0x7F);
                        }
                        break;
                    }
                case 29:
                    {
                        value = (UInt16)(nRegValue & 0x0F);
                        break;
                    }
                case 30:
                    {
                        value = (UInt16)(nRegValue & 0xFF);
                        break;
                    }
                case 31:
                    {
                        value = (UInt16)(nRegValue & 0xFF);
                        break;
                    }
                case 32:
                    {
                        // Debug mode also lets bits 4–6 through; otherwise only bits 0–2 remain.
                        // For example, 0x7F gives 0x77 in debug mode and 0x07 otherwise.
                        if (inDebugMode)
                        {
                            value = (UInt16)(nRegValue & 0x77);
                        }
                        else
                        {
                            value = (UInt16)(nRegValue & 0x07);
                        }
                        break;
                    }
                case 33:
                    {
                        value = (UInt16)(nRegValue & 0xFF);
                        break;
                    }
                case 34:
                    {
                        value = (UInt16)(nRegValue & 0xFF);
                        break;
                    }
                case 35:
                    {
                        value = (UInt16)(nRegValue & 0xFF);
                        break;
                    }
                case 36:
                    {
                        value = (UInt16)(nRegValue & 0xFF);
                        break;
                    }
                case 37:
                    {
                        value = (UInt16)(nRegValue & 0xFF);
                        break;
                    }
                case 38:
                    {
                        value = (UInt16)(nRegValue & 0xFF);
                        break;
                    }
                case 39:
                    {
                        value = (UInt16)(nRegValue & 0xFF);
                        break;
                    }
                case 40:
                    {
                        value = (UInt16)(nRegValue & 0xFF);
                        break;
                    }
                case 41:
                    {
                        // Bit 4 is cleared.
                        value = (UInt16)(nRegValue & 0xEF);
                        break;
                    }
                case 42:
                    {
                        // 0xCC keeps bits 2, 3, 6 and 7.
                        value = (UInt16)(nRegValue & 0xCC);
                        break;
                    }
                case 43:
                    {
                        // Only a master node is masked here, keeping bits 0–3 and 7. For any other
                        // node type the low byte computed before the switch is returned, so 0xFF
                        // stays 0xFF.
                        if (eNodeType == ADI_A2B_NODE_TYPE.ADI_A2B_NODE_TYPE_MASTER)
                        {
                            value = (UInt16)(nRegValue & 0x8F);
                        }
                        break;
                    }
                case 44:
                    {
                        value = (UInt16)(nRegValue & 0x07);
                        break;
                    }
                case 45:
                    {
                        value = (UInt16)(nRegValue & 0x01);
                        break;
                    }
                case 46:
                    {
                        // Bit 6 is cleared at both 46 and 48.
                        value = (UInt16)(nRegValue & 0xBF);
                        break;
                    }
                case 47:
                    {
                        value = (UInt16)(nRegValue & 0xFF);
                        break;
                    }
                case 48:
                    {
                        value = (UInt16)(nRegValue & 0xBF);
                        break;
                    }
                case 49:
                    {
                        value = (UInt16)(nRegValue & 0xFF);
                        break;
                    }
                case 50:
                    {
                        value = (UInt16)(nRegValue & 0xFF);
                        break;
                    }
                case 51:
                    {
                        value = (UInt16)(nRegValue & 0xFF);
                        break;
                    }
                case 52:
                    {
                        value = (UInt16)(nRegValue & 0xFF);
                        break;
                    }
                case 53:
                    {
                        value = (UInt16)(nRegValue & 0xFF);
                        break;
                    }
                case 54:
                    {
                        value = (UInt16)(nRegValue & 0xFF);
                        break;
                    }
                case 55:
                    {
                        value = (UInt16)(nRegValue & 0xFF);
                        break;
                    }
                case 56:
                    {
                        value = (UInt16)(nRegValue & 0xFF);
                        break;
                    }
                case 57:
                    {
                        value = (UInt16)(nRegValue & 0xFF);
                        break;
                    }
                case 58:
                    {
                        value = (UInt16)(nRegValue & 0x3F);
                        break;
                    }
                case 59:
                    {
                        value = (UInt16)(nRegValue & 0xFF);
                        break;
                    }
                case 63:
                    {
                        // The part number is checked before the node type. A master keeps only bit
                        // 1 whatever the part. A slave of the two parts named here keeps bits 0, 2
                        // and 3, while slaves of any other part keep bits 0 and 2. For example,
                        // 0x0F gives 0x02 on any master, 0x0D for a slave of these parts, and 0x05
                        // for other slaves.
                        if ((ePartType == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2327) ||
                           (ePartType == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328))
                        {
                            if (eNodeType == ADI_A2B_NODE_TYPE.ADI_A2B_NODE_TYPE_MASTER)
                            {
                                value = (UInt16)(nRegValue & 0x02);
                            }
                            else
                            {
                                value = (UInt16)(nRegValue & 0x0D);
                            }
                        }
                        else if (eNodeType == ADI_A2B_NODE_TYPE.ADI_A2B_NODE_TYPE_MASTER)
                        {
                            value = (UInt16)(nRegValue & 0x02);
                        }
                        else
                        {
                            value = (UInt16)(nRegValue & 0x05);
                        }
                        break;
                    }
                case 64:
                    {
                        // The mask is chosen first, then bits 0–1 are checked as a 2-bit field
                        // that may not be 3. Debug mode also keeps bits 4 and 7.
                        if (inDebugMode)
                        {
                            value = (UInt16)(nRegValue & 0x97);
                        }
                        else
                        {
                            value = ((UInt16)(nRegValue & 0x07));
                        }
                        // If bits 0 and 1 are both set, clearing bit 0 lowers the field from 3 to
                        // 2. For example, 0x07 outside debug mode gives temp 3 and a result of
                        // 0x06, while 0x05 gives temp 1 and stays 0x05.
                        UInt16 temp = ((UInt16)((value & 3)));
                        if (temp > 2)
                        {
                            value = ((UInt16)(value & 0xFE));
                        }

                        break;
                    }
                case 65:
                    {
                        // Bit 3 is cleared.
                        value = ((UInt16)(nRegValue & 0xF7));
                        break;
                    }
                case 66:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 67:
                    {
                        // After masking, bits 4–5 form a field that may not be 3, and bits 0–2
                        // form a field that may only be 0, 5 or 6. An illegal 2-bit field drops to
                        // 2 when bit 4 is cleared, and an illegal 3-bit field is zeroed. Bits 3
                        // and 7 are already zero from the mask.
                        value = ((UInt16)(nRegValue & 0x77));
                        UInt16 test = ((UInt16)((value & 0x30) >> 4));
                        if (test > 2)
                        {
                            value = ((UInt16)(value & 0xEF));
                        }
                        test = ((UInt16)((value & 0x07)));
                        // For example, 0x37 masks to 0x37; its upper field is 3, so it becomes
                        // 0x27, and its lower field is 7, so the result is 0x20. The input 0x25
                        // passes both checks unchanged.
                        if (test != 0 && test != 5 && test != 6)
                        {
                            value = ((UInt16)(value & 0xF8));
                        }

                        break;
                    }
                case 68:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 69:
                    {
                        value = ((UInt16)(nRegValue & 0x3F));
                        break;
                    }
                case 70:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 71:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        // Bits 5–7 are read as a 3-bit field, and only 7 is over the limit;
                        // clearing bit 5 turns it into 6. For example, 0xE3 becomes 0xC3.
                        UInt16 test = ((UInt16)(((value & 0xE0) >> 5)));
                        if (test > 6)
                        {
                            value = ((UInt16)(value & 0xDF));
                        }

                        break;
                    }
                case 72:
                    {
                        value = ((UInt16)(nRegValue & 0x07));
                        break;
                    }
                case 73:
                    {
                        // Bits 4–6 can be written only in debug mode; otherwise bits 0 and 1
                        // remain.
                        if (inDebugMode)
                        {
                            value = ((UInt16)(nRegValue & 0x73));
                        }
                        else
                        {
                            value = ((UInt16)(nRegValue & 0x03));
                        }

                        break;
                    }
                case 74:
                    {
                        // Addresses 74 to 81 each drop bit 7, which limits them to 0–127.
                        value = ((UInt16)(nRegValue & 0x7F));
                        break;
                    }
                case 75:
                    {
                        value = ((UInt16)(nRegValue & 0x7F));
                        break;
                    }
                case 76:
                    {
                        value = ((UInt16)(nRegValue & 0x7F));
                        break;
                    }
                case 77:
                    {
                        value = ((UInt16)(nRegValue & 0x7F));
                        break;
                    }
                case 78:
                    {
                        value = ((UInt16)(nRegValue & 0x7F));
                        break;
                    }
                case 79:
                    {
                        value = ((UInt16)(nRegValue & 0x7F));
                        break;
                    }
                case 80:
                    {
                        value = ((UInt16)(nRegValue & 0x7F));
                        break;
                    }
                case 81:
                    {
                        value = ((UInt16)(nRegValue & 0x7F));
                        break;
                    }
                case 82:
                    {
                        // Outside debug mode only bit 0 is kept; debug mode adds bits 1 and 2.
                        if (inDebugMode)
                        {
                            value = ((UInt16)(nRegValue & 0x07));
                        }
                        else
                        {
                            value = ((UInt16)(nRegValue & 0x01));
                        }

                        break;
                    }
                case 83:
                    {
                        value = ((UInt16)(nRegValue & 0x0F));
                        break;
                    }
                case 84:
                    {
                        // As at address 15, the value is only cast, so bits above 7 are not
                        // removed.
                        value = ((UInt16)(nRegValue));
                        break;
                    }
                case 85:
                    {
                        // Only the five low bits remain, giving a range of 0–31.
                        value = ((UInt16)(nRegValue & 0x1F));
                        break;
                    }
                case 240:
                    {
                        // Addresses 240 to 242 keep the full byte, which is also what the default
                        // gives.
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 241:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 242:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }

                // Every address without a case, such as 6–8, 60–62 or anything above 85 other than
                // 240–242, keeps its low byte. Unknown registers are therefore cut to 8 bits but
                // not otherwise restricted.
                default:
                    value = ((UInt16)(nRegValue & 0xFF));
                    break;


            }
            // The result fits in 8 bits for every address except 15 and 84.
            return value;
        }
        /// <summary>
        /// This function applies the masks and restricts the illegal user configuration
        /// or restricts certain registers which cannot be user modified
        /// </summary>
        /// <param name="nRegAddress">addr offset of each reg</param>
        /// <param name="nRegValue">value that user passed</param>
        /// <param name="ePartNum">AD242x part type</param>
        /// <param name="eNodeType">node type master/slave</param>
        public static UInt16 ApplyMasksToAD242xRegister(UInt32 nRegAddress, ADI_A2B_REG_TYPE nRegValue
                                                        , ADI_A2B_PART_NUM_TYPE ePartNum, ADI_A2B_NODE_TYPE eNodeType)
        {
            UInt16 value = 0;
            // Addresses whose rules match the 241x family are passed to ApplyMasksToAD241xRegister
            // with the same address and inDebugMode fixed to false, so the debug-widened 241x
            // masks never apply on this path. The part number and node type are passed through, so
            // the node-type rule at 43 and the part-and-node rule at 63 still take effect for
            // delegated registers.
            switch (nRegAddress)
            {
                case 0:
                    {
                        // Through the 241x table, address 0 becomes value & 0x7F.
                        value = GraphUtility.ApplyMasksToAD241xRegister(0u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 1:
                    {
                        value = GraphUtility.ApplyMasksToAD241xRegister(1u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 2:
                    {
                        value = GraphUtility.ApplyMasksToAD241xRegister(2u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 3:
                    {
                        value = GraphUtility.ApplyMasksToAD241xRegister(3u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 4:
                    {
                        value = GraphUtility.ApplyMasksToAD241xRegister(4u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 5:
                    {
                        value = GraphUtility.ApplyMasksToAD241xRegister(5u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 9:
                    {
                        // For the parts listed here, address 9 uses 0x78 and keeps bits 3–6. Other
                        // parts fall back to the 241x non-debug mask 0x38. For example, 0xFF gives
                        // 0x78 for a listed part and 0x38 otherwise.
                        if ((ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428) ||
                           (ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2426) ||
                           (ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429) ||
                           (ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2420) ||
                           (ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2427) ||
                           (ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2327) ||
                           (ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328))
                        {
                            value = (UInt16)((nRegValue) & 0x78);
                        }
                        else
                        {
                            value = GraphUtility.ApplyMasksToAD241xRegister(9u, nRegValue, ePartNum, eNodeType, false);
                        }
                        break;
                    }
                case 10:
                    {
                        // Delegating address 10 keeps the 241x cap, so the result here is also
                        // never above 0x20.
                        value = GraphUtility.ApplyMasksToAD241xRegister(10u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 11:
                    {
                        // Only bit 6 is cleared, whereas the 241x mask for this address keeps only
                        // bits 0–5; 0xFF gives 0xBF here instead of 0x3F.
                        value = (UInt16)(nRegValue & 0xBF);
                        break;
                    }
                case 12:
                    {
                        value = GraphUtility.ApplyMasksToAD241xRegister(12u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 13:
                    {
                        value = GraphUtility.ApplyMasksToAD241xRegister(13u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 14:
                    {
                        value = GraphUtility.ApplyMasksToAD241xRegister(14u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 15:
                    {
                        // Because this is delegated to the 241x case, which only casts, bits above
                        // 7 are kept.
                        value = GraphUtility.ApplyMasksToAD241xRegister(15u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 16:
                    {
                        // This inherits the 241x repair of the two 3-bit fields in bits 0–2 and
                        // 4–6.
                        value = GraphUtility.ApplyMasksToAD241xRegister(16u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 17:
                    {
                        // One mask applies to all parts and keeps bits 0, 1, 5 and 7. This differs
                        // from both 241x masks for this address (0x83 and 0xC3), and there is no
                        // debug variant.
                        value = (UInt16)(nRegValue & 0xA3);
                        break;
                    }
                case 18:
                    {
                        // Listed parts keep only bits 3 and 4. Other parts keep bits 0–2 and 7,
                        // which is wider than the 241x mask 0x0B for this address. For example,
                        // 0xFF gives 0x18 or 0x87.
                        if ((ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428) ||
                           (ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2426) ||
                           (ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429) ||
                           (ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2420) ||
                           (ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2427) ||
                           (ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2327) ||
                           (ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328))
                        {
                            value = ((UInt16)(nRegValue & 0x18));
                        }
                        else
                        {
                            value = ((UInt16)(nRegValue & 0x87));
                        }
                        break;
                    }
                case 19:
                    {
                        value = GraphUtility.ApplyMasksToAD241xRegister(19u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 20:
                    {
                        value = GraphUtility.ApplyMasksToAD241xRegister(20u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 21:
                    {
                        value = GraphUtility.ApplyMasksToAD241xRegister(21u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 22:
                    {
                        value = GraphUtility.ApplyMasksToAD241xRegister(22u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 23:
                    {
                        value = GraphUtility.ApplyMasksToAD241xRegister(23u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 24:
                    {
                        // The full byte is kept, whereas the 241x table drops bit 7.
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 25:
                    {
                        // The master rule is the same as in 241x, with bit 0 cleared for a master,
                        // but bit 7 is now kept. For example, 0xFF gives 0xFE on a master and 0xFF
                        // on any other node. Address 28 does the same.
                        if (eNodeType == ADI_A2B_NODE_TYPE.ADI_A2B_NODE_TYPE_MASTER)
                        {
                            value = ((UInt16)(nRegValue & 0xFE));
                        }
                        else
                        {
                            value = ((UInt16)(nRegValue & 0xFF));
                        }
                        break;
                    }
                case 26:
                    {
                        value = GraphUtility.ApplyMasksToAD241xRegister(26u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 27:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 28:
                    {
                        if (eNodeType == ADI_A2B_NODE_TYPE.ADI_A2B_NODE_TYPE_MASTER)
                        {
                            value = ((UInt16)(nRegValue & 0xFE));
                        }
                        else
                        {
                            value = ((UInt16)(nRegValue & 0xFF));
                        }
                        break;
                    }
                case 29:
                    {
                        value = GraphUtility.ApplyMasksToAD241xRegister(29u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 30:
                    {
                        value = GraphUtility.ApplyMasksToAD241xRegister(30u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 31:
                    {
                        value = GraphUtility.ApplyMasksToAD241xRegister(31u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 32:
                    {
                        // Listed parts keep bits 0–2, 4 and 5; other parts get the 241x non-debug
                        // mask 0x07. For example, 0x3F gives 0x37 or 0x07.
                        if ((ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428) ||
                           (ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2426) ||
                           (ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429) ||
                           (ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2420) ||
                           (ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2427) ||
                           (ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2327) ||
                           (ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328))
                        {
                            value = ((UInt16)(nRegValue & 0x37));
                        }
                        else
                        {
                            value = GraphUtility.ApplyMasksToAD241xRegister(32u, nRegValue, ePartNum, eNodeType, false);
                        }
                        break;
                    }
                case 33:
                    {
                        value = GraphUtility.ApplyMasksToAD241xRegister(33u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 34:
                    {
                        value = GraphUtility.ApplyMasksToAD241xRegister(34u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 35:
                    {
                        value = GraphUtility.ApplyMasksToAD241xRegister(35u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 36:
                    {
                        value = GraphUtility.ApplyMasksToAD241xRegister(36u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 41:
                    {
                        value = GraphUtility.ApplyMasksToAD241xRegister(41u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 43:
                    {
                        // eNodeType is passed on, so a master node gets 0x8F and other node types
                        // keep the low byte.
                        value = GraphUtility.ApplyMasksToAD241xRegister(43u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 46:
                    {
                        // Addresses 46 and 48 keep bits 0, 1 and 7 here, which is narrower than
                        // the 241x mask 0xBF.
                        value = ((UInt16)(nRegValue & 0x83));
                        break;
                    }
                case 48:
                    {
                        value = ((UInt16)(nRegValue & 0x83));
                        break;
                    }
                case 62:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 63:
                    {
                        // The part number and node type are passed on, so the 241x rule keeps bit
                        // 1 for a master and applies 0x0D or 0x05 to a slave, depending on the
                        // part.
                        value = GraphUtility.ApplyMasksToAD241xRegister(63u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 64:
                    {
                        // Listed parts keep bits 0, 1, 3, 6 and 7 without the field repair that
                        // the 241x table applies to this address.
                        if ((ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428) ||
                           (ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2426) ||
                           (ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2420) ||
                           (ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429) ||
                           (ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2427) ||
                           (ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2327) ||
                           (ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328))
                        {
                            value = ((UInt16)(nRegValue & 0xCB));
                        }
                        break;
                    }
                case 65:
                    {
                        // ADI_A2B_AD2420 is not in this list, although the other part lists in
                        // this method include it. That part therefore takes the 241x mask 0xF7
                        // here, while the listed parts keep the whole byte.
                        if ((ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428) ||
                           (ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429) ||
                           (ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2426) ||
                           (ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2427) ||
                           (ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2327) ||
                           (ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328))
                        {
                            value = ((UInt16)(nRegValue & 0xFF));
                        }
                        else
                        {
                            value = GraphUtility.ApplyMasksToAD241xRegister(65u, nRegValue, ePartNum, eNodeType, false);
                        }
                        break;
                    }
                case 66:
                    {
                        value = GraphUtility.ApplyMasksToAD241xRegister(66u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 67:
                    {
                        // After the full byte is taken, two fields are repaired: bits 3–5 may not
                        // be 3 or 7, and bits 0–2 may not be 4 or 7.
                        value = ((UInt16)(nRegValue & 0xFF));
                        UInt16 test4 = ((UInt16)(((value & 0x38) >> 3)));
                        // Clearing bit 3 turns an upper field of 7 into 6 and one of 3 into 2.
                        if (test4 > 6 || test4 == 3)
                        {
                            value = ((UInt16)(value & 0xF7));
                        }
                        UInt16 test3 = ((UInt16)(value & 0x7));
                        // An illegal lower field is zeroed. For example, 0x3F has bits 3–5 equal
                        // to 7, giving 0x37, then bits 0–2 equal to 7, giving 0x30. The input 0x1D
                        // has 3 in the upper field and becomes 0x15, whose lower field of 5 is
                        // kept.
                        if (test3 == 4 || test3 == 7)
                        {
                            value = ((UInt16)(value & 0xF8));
                        }
                        break;
                    }
                case 68:
                    {
                        value = GraphUtility.ApplyMasksToAD241xRegister(68u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 69:
                    {
                        value = GraphUtility.ApplyMasksToAD241xRegister(69u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 70:
                    {
                        value = GraphUtility.ApplyMasksToAD241xRegister(70u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 71:
                    {
                        // Bits 5–6 form a 2-bit field, and when it equals 3 the 0x4F mask clears
                        // bits 4 and 5. For example, 0x7F becomes 0x4F, while 0x5F has field 2 and
                        // is kept.
                        value = ((UInt16)(nRegValue & 0x7F));
                        UInt16 temp = ((UInt16)(((value & 0x60) >> 5)));
                        if (temp > 2)
                        {
                            value = ((UInt16)(value & 0x4F));
                        }

                        break;
                    }
                case 72:
                    {
                        value = GraphUtility.ApplyMasksToAD241xRegister(72u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 74:
                    {
                        // Addresses 74 to 81 keep the full byte here, whereas the 241x table drops
                        // bit 7.
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 75:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 76:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 77:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 78:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 79:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 80:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 81:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 82:
                    {
                        // The two parts named here keep bits 0–5. All other parts also lose bit 3,
                        // so 0xFF gives 0x3F or 0x37.
                        if ((ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2327) ||
                           (ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328))
                        {
                            value = ((UInt16)(nRegValue & 0x3F));
                        }
                        else
                        {
                            value = ((UInt16)(nRegValue & 0x37));
                        }

                        break;
                    }
                case 83:
                    {
                        // Five bits are kept here, against four in the 241x table for this
                        // address.
                        value = ((UInt16)(nRegValue & 0x1F));
                        break;
                    }
                case 84:
                    {
                        // The 241x case for this address only casts, so bits above 7 pass through.
                        value = GraphUtility.ApplyMasksToAD241xRegister(84u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 85:
                    {
                        value = GraphUtility.ApplyMasksToAD241xRegister(85u, nRegValue, ePartNum, eNodeType, false);
                        break;
                    }
                case 240:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 241:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 242:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                // Address 86 comes after 240–242 in the switch, but cases are matched by value, so
                // their order does not change the result.
                case 86:
                    {
                        // Bit 6 is cleared, then bits 0–5 are checked against an allowed set: 1,
                        // 2, and multiples of 4 up to 32. For any other field value only bits 0
                        // and 7 of the masked byte are kept.
                        value = ((UInt16)(nRegValue & 0xBF));
                        UInt16 test = ((UInt16)(value & 0x3F));
                        // For example, 0x88 has field 8 and stays 0x88, while 0x83 has field 3 and
                        // becomes 0x81. A field of 0 is also rejected, so 0x06 gives 0x00 and 0x80
                        // stays 0x80.
                        if (test != 1 && test != 2 && test != 4 && test != 8 && test != 12 &&
                            test != 16 && test != 20 && test != 24 && test != 28 && test != 32)
                        {
                            value = ((UInt16)(value & 0x81));
                        }
                        break;
                    }
                case 87:
                    {
                        // Bits 0, 1 and 4–6 are kept.
                        value = ((UInt16)(nRegValue & 0x73));
                        break;
                    }
                case 88:
                    {
                        value = ((UInt16)(nRegValue & 0x03));
                        break;
                    }
                case 89:
                    {
                        // Bit 4 is cleared at both 89 and 90.
                        value = ((UInt16)(nRegValue & 0xEF));
                        break;
                    }
                case 90:
                    {
                        value = ((UInt16)(nRegValue & 0xEF));
                        break;
                    }
                case 91:
                    {
                        // Only bits 0–2 are kept.
                        value = ((UInt16)(nRegValue & 0x07));
                        break;
                    }
                case 92:
                    {
                        // Bits 0–2, 4 and 5 are kept.
                        value = ((UInt16)(nRegValue & 0x37));
                        break;
                    }
                case 93:
                    {
                        value = ((UInt16)(nRegValue & 0x3F));
                        break;
                    }
                case 96:
                    {
                        // Addresses 96 to 99 keep the full byte.
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 97:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 98:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 99:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 100:
                    {
                        // Addresses 100 and 105 keep five bits, giving 0–31, while 101–104 keep
                        // the full byte.
                        value = ((UInt16)(nRegValue & 0x1F));
                        break;
                    }
                case 101:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 102:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 103:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 104:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 105:
                    {
                        value = ((UInt16)(nRegValue & 0x1F));
                        break;
                    }
                case 128:
                    {
                        // Addresses 128 to 138 keep the whole byte, the same result the default
                        // would give.
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 129:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 130:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 131:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 132:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 133:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 134:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 135:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 136:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 137:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 138:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 144:
                    {
                        // The blocks at 144–149 and 150–155 follow the same pattern. The first
                        // register of each keeps six bits, the second keeps bits 0, 1, 4 and 5,
                        // and the rest keep the full byte.
                        value = ((UInt16)(nRegValue & 0x3F));
                        break;
                    }
                case 145:
                    {
                        value = ((UInt16)(nRegValue & 0x33));
                        break;
                    }
                case 146:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 147:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 148:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 149:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 150:
                    {
                        value = ((UInt16)(nRegValue & 0x3F));
                        break;
                    }
                case 151:
                    {
                        value = ((UInt16)(nRegValue & 0x33));
                        break;
                    }
                case 152:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 153:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 154:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }
                case 155:
                    {
                        value = ((UInt16)(nRegValue & 0xFF));
                        break;
                    }

                // Addresses without a case here, such as 42, 44, 45 and 58, reach this default and
                // keep the full byte instead of their 241x masks. Addresses 37–40, 47 and 49–57
                // also land here, with the same result as in 241x.
                default:
                    value = ((UInt16)(nRegValue & 0xFF));
                    break;
            }
            // Every direct mask in this method yields 8 bits; only the delegated addresses 15 and
            // 84 can return higher bits.
            return value;
        }
    }
}
