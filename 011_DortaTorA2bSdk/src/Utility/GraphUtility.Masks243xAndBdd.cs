/*
 * Converts A2B configuration data into the forms the BDD network description and the stack need.
 * One method filters register values written to AD243x-series parts. It forwards most addresses to
 * ApplyMasksToAD242xRegister and masks the rest locally, so only selected bits survive. Two
 * PopulateBDD overloads copy node and target-property objects out of an ArrayList into a
 * bdd_Network, setting each policy value with its has_ presence flag and filling the nodes array
 * through PopulateBddNode. The remaining helpers pull target-property objects out of the same
 * mixed ArrayList, turn fault code and severity pairs into event codes, and map part names to enum
 * values and then to product generations.
 */
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.StackMgmt;
using System;
using System.Collections;

namespace DortaTor.A2bSdk.Utility
{
    public static partial class GraphUtility
    {
        /// <summary>
        /// For each register, 
        ///   1) apply all reserve bit masks to automatically clear all RESERVED fields 
        ///   2) deal with write-one-to-clear register bits
        /// </summary>
        public static ushort ApplyMasksToAD243xRegister(uint nRegAddress, int nRegValue, ADI_A2B_PART_NUM_TYPE ePartNum, ADI_A2B_NODE_TYPE eNodeType)
        {
            // Every case, including default, assigns usRegValue, so it is always set before the
            // return.
            ushort usRegValue;

            // Each case either forwards the same address to ApplyMasksToAD242xRegister or ANDs the
            // raw value with a local mask. Addresses with no case fall to the default 8-bit mask.
            // ePartNum reaches only the forwarded calls, while eNodeType also picks the local mask
            // for 0x3F.
            switch (nRegAddress)
            {
                // 8-bit registers that needs masks
                case 0x00:
                    // Forwarded cases pass the address as a literal equal to the case label, so
                    // changing a label without its argument would apply another register's rules.
                    usRegValue = ApplyMasksToAD242xRegister(0x00, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x01:
                    usRegValue = ApplyMasksToAD242xRegister(0x01, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x02:
                    usRegValue = ApplyMasksToAD242xRegister(0x02, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x03:
                    usRegValue = ApplyMasksToAD242xRegister(0x03, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x04:
                    usRegValue = ApplyMasksToAD242xRegister(0x04, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x05:
                    usRegValue = ApplyMasksToAD242xRegister(0x05, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x09:
                    // 0x7a keeps bits 1, 3, 4, 5 and 6. For example, 0xFF becomes 0x7A and 0x05
                    // becomes 0x00. The mask has no sign bit, so a negative nRegValue still gives
                    // a value in 0..0x7A before the cast.
                    usRegValue = (ushort)(nRegValue & 0x7a);
                    break;
                case 0x0A:
                    usRegValue = ApplyMasksToAD242xRegister(0x0A, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x0B:
                    usRegValue = ApplyMasksToAD242xRegister(0x0B, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x0C:
                    usRegValue = ApplyMasksToAD242xRegister(0x0C, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x0D:
                    usRegValue = ApplyMasksToAD242xRegister(0x0D, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x0E:
                    usRegValue = ApplyMasksToAD242xRegister(0x0E, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x0F:
                    usRegValue = ApplyMasksToAD242xRegister(0x0F, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x10:
                    usRegValue = ApplyMasksToAD242xRegister(0x10, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x11:
                    // 0xA3 keeps bits 0, 1, 5 and 7, so an input of 0x5C, which has none of those
                    // bits, comes out as 0.
                    usRegValue = (ushort)(nRegValue & 0xA3);
                    break;
                case 0x12:
                    // Only bits 3 to 5 survive, a combined mask of 0x38, so 0xFF becomes 0x38.
                    usRegValue = (ushort)(nRegValue & (1 << 3 | 1 << 4 | 1 << 5));
                    break;
                case 0x13:
                    usRegValue = ApplyMasksToAD242xRegister(0x13, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x14:
                    usRegValue = ApplyMasksToAD242xRegister(0x14, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x15:
                    usRegValue = ApplyMasksToAD242xRegister(0x15, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x16:
                    usRegValue = ApplyMasksToAD242xRegister(0x16, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x17:
                    usRegValue = ApplyMasksToAD242xRegister(0x17, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x18:
                    usRegValue = ApplyMasksToAD242xRegister(0x18, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x19:
                    usRegValue = ApplyMasksToAD242xRegister(0x19, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x1A:
                    usRegValue = ApplyMasksToAD242xRegister(0x1A, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x1B:
                    usRegValue = ApplyMasksToAD242xRegister(0x1B, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x1C:
                    usRegValue = ApplyMasksToAD242xRegister(0x1C, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x1D:
                    usRegValue = ApplyMasksToAD242xRegister(0x1D, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x1E:
                    usRegValue = ApplyMasksToAD242xRegister(0x1E, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x1F:
                    usRegValue = ApplyMasksToAD242xRegister(0x1F, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x20:
                    // Every bit of the low byte except bit 3 is kept, a mask of 0xF7, and any bits
                    // above 7 are dropped as well.
                    usRegValue = (ushort)(nRegValue & (1 << 0 | 1 << 1 | 1 << 2 | 1 << 4 | 1 << 5 | 1 << 6 | 1 << 7));
                    break;
                case 0x21:
                    usRegValue = ApplyMasksToAD242xRegister(0x21, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x22:
                    usRegValue = ApplyMasksToAD242xRegister(0x22, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x23:
                    usRegValue = ApplyMasksToAD242xRegister(0x23, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x24:
                    usRegValue = ApplyMasksToAD242xRegister(0x24, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x29:
                    usRegValue = ApplyMasksToAD242xRegister(0x29, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x2B:
                    usRegValue = ApplyMasksToAD242xRegister(0x2B, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x2E:
                    // Keeps bits 0, 1 and 7, a mask of 0x83, so 0xFC becomes 0x80.
                    usRegValue = (ushort)(nRegValue & (1 << 0 | 1 << 1 | 1 << 7));
                    break;
                case 0x30:
                    // Uses the same 0x83 mask as register 0x2E, so 0x7F becomes 0x03.
                    usRegValue = (ushort)(nRegValue & (1 << 0 | 1 << 1 | 1 << 7));
                    break;
                case 0x3E:
                    // Passes the whole low byte, which is the same result the default case gives,
                    // so only bits above 7 are removed; 0x1AB becomes 0xAB.
                    usRegValue = (ushort)(nRegValue & 0xff);
                    break;
                case 0x3F:
                    // Only a main node takes the first mask. Every other node type, not just sub
                    // nodes, takes the second.
                    if (eNodeType == ADI_A2B_NODE_TYPE.ADI_A2B_MAIN)
                    {
                        // 0x82 keeps bits 1 and 7 only, so 0xFF becomes 0x82.
                        usRegValue = (ushort)(nRegValue & 0x82);
                    }
                    else
                    {
                        // 3 << 2 sets bits 2 and 3, so the mask covers bits 0, 2, 3 and 7, which
                        // is 0x8D; 0xFF becomes 0x8D.
                        usRegValue = (ushort)(nRegValue & (1 << 0 | 3 << 2 | 1 << 7));
                    }
                    break;
                case 0x40:
                    // Keeps bits 0, 1, 3, 6 and 7, a mask of 0xCB.
                    usRegValue = (ushort)(nRegValue & (1 << 0 | 1 << 1 | 1 << 3 | 1 << 6 | 1 << 7));
                    break;
                case 0x41:
                    // The low byte passes unchanged, as in the default case.
                    usRegValue = (ushort)(nRegValue & 0xff);
                    break;
                case 0x42:
                    // Register 0x42 is first cut to 8 bits and then read as two 3-bit fields, bits
                    // 4 to 6 and bits 0 to 2, each adjusted separately below. Bits 3 and 7 are
                    // never touched after this line.
                    usRegValue = (ushort)(nRegValue & 0xff);
                    // Extracts bits 4 to 6 as a value from 0 to 7; for 0x53 this gives 0x50 >> 4 =
                    // 5.
                    var slotNoUpperBits = (usRegValue & 0x70) >> 4;

                    // When the upper field holds 5 or 6, bits 4 and 5 are cleared but bit 6 stays,
                    // so either value becomes 4. For example, 0x53 becomes 0x43. Values 0 to 4 and
                    // 7 pass through unchanged.
                    if (slotNoUpperBits == 0x05 || slotNoUpperBits == 0x06)
                    {
                        usRegValue &= (1 << 0 | 1 << 1 | 1 << 2 | 1 << 3 | 1 << 6 | 1 << 7);
                    }
                    // The lower field is read after the upper adjustment, which only touched bits
                    // 4 and 5, so the order of the two checks does not change this value.
                    var slotNoLowerBits = usRegValue & 7;
                    // The same rule applies to bits 0 to 2: a 5 or 6 keeps only bit 2 and becomes
                    // 4. For example, 0x25 has lower field 5 and becomes 0x24, while its upper
                    // field of 2 is untouched.
                    if (slotNoLowerBits == 0x05 || slotNoLowerBits == 0x06)
                    {
                        usRegValue &= (1 << 2 | 1 << 3 | 1 << 4 | 1 << 5 | 1 << 6 | 1 << 7);
                    }
                    break;
                case 0x43:
                    usRegValue = ApplyMasksToAD242xRegister(0x43, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x44:
                    usRegValue = ApplyMasksToAD242xRegister(0x44, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x45:
                    usRegValue = ApplyMasksToAD242xRegister(0x45, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x46:
                    usRegValue = ApplyMasksToAD242xRegister(0x46, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x47:
                    usRegValue = ApplyMasksToAD242xRegister(0x47, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x48:
                    usRegValue = ApplyMasksToAD242xRegister(0x48, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x4A:
                    usRegValue = ApplyMasksToAD242xRegister(0x4A, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x4B:
                    usRegValue = ApplyMasksToAD242xRegister(0x4B, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x4C:
                    usRegValue = ApplyMasksToAD242xRegister(0x4C, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x4D:
                    usRegValue = ApplyMasksToAD242xRegister(0x4D, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x4E:
                    usRegValue = ApplyMasksToAD242xRegister(0x4E, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x4F:
                    usRegValue = ApplyMasksToAD242xRegister(0x4F, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x50:
                    usRegValue = ApplyMasksToAD242xRegister(0x50, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x51:
                    usRegValue = ApplyMasksToAD242xRegister(0x51, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x52:
                    // Same 0xF7 mask as register 0x20: all of the low byte except bit 3.
                    usRegValue = (ushort)(nRegValue & (1 << 0 | 1 << 1 | 1 << 2 | 1 << 4 | 1 << 5 | 1 << 6 | 1 << 7));
                    break;
                case 0x53:
                    usRegValue = ApplyMasksToAD242xRegister(0x53, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x54:
                    usRegValue = ApplyMasksToAD242xRegister(0x54, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x55:
                    usRegValue = ApplyMasksToAD242xRegister(0x55, nRegValue, ePartNum, eNodeType);
                    break;
                case 0xF0:
                    usRegValue = ApplyMasksToAD242xRegister(0xF0, nRegValue, ePartNum, eNodeType);
                    break;
                case 0xF1:
                    usRegValue = ApplyMasksToAD242xRegister(0xF1, nRegValue, ePartNum, eNodeType);
                    break;
                case 0xF2:
                    usRegValue = ApplyMasksToAD242xRegister(0xF2, nRegValue, ePartNum, eNodeType);
                    break;
                // 16-bit registers that needs masks
                case 0x56:
                    // These addresses are grouped as 16-bit registers, but each is forwarded, so
                    // ApplyMasksToAD242xRegister, not this method, decides whether any bits above
                    // 7 survive.
                    usRegValue = ApplyMasksToAD242xRegister(0x56, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x57:
                    usRegValue = ApplyMasksToAD242xRegister(0x57, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x58:
                    usRegValue = ApplyMasksToAD242xRegister(0x58, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x59:
                    usRegValue = ApplyMasksToAD242xRegister(0x59, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x5A:
                    usRegValue = ApplyMasksToAD242xRegister(0x5A, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x5B:
                    // Keeps only bits 0 to 3, a mask of 0x0F, so 0x1F2 becomes 0x02.
                    usRegValue = (ushort)(nRegValue & (1 << 0 | 1 << 1 | 1 << 2 | 1 << 3));
                    break;
                case 0x5C:
                    usRegValue = ApplyMasksToAD242xRegister(0x5C, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x5D:
                    // Keeps bits 0 to 5, so 0xFF becomes 0x3F.
                    usRegValue = (ushort)(nRegValue & 0x3f);
                    break;
                case 0x60:
                    usRegValue = ApplyMasksToAD242xRegister(0x60, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x61:
                    usRegValue = ApplyMasksToAD242xRegister(0x61, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x62:
                    usRegValue = ApplyMasksToAD242xRegister(0x62, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x63:
                    usRegValue = ApplyMasksToAD242xRegister(0x63, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x64:
                    usRegValue = ApplyMasksToAD242xRegister(0x64, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x65:
                    usRegValue = ApplyMasksToAD242xRegister(0x65, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x66:
                    usRegValue = ApplyMasksToAD242xRegister(0x66, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x67:
                    usRegValue = ApplyMasksToAD242xRegister(0x67, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x68:
                    usRegValue = ApplyMasksToAD242xRegister(0x68, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x69:
                    usRegValue = ApplyMasksToAD242xRegister(0x69, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x80:
                    usRegValue = ApplyMasksToAD242xRegister(0x80, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x81:
                    usRegValue = ApplyMasksToAD242xRegister(0x81, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x82:
                    usRegValue = ApplyMasksToAD242xRegister(0x82, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x83:
                    usRegValue = ApplyMasksToAD242xRegister(0x83, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x84:
                    usRegValue = ApplyMasksToAD242xRegister(0x84, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x85:
                    usRegValue = ApplyMasksToAD242xRegister(0x85, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x86:
                    usRegValue = ApplyMasksToAD242xRegister(0x86, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x87:
                    usRegValue = ApplyMasksToAD242xRegister(0x87, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x88:
                    usRegValue = ApplyMasksToAD242xRegister(0x88, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x89:
                    usRegValue = ApplyMasksToAD242xRegister(0x89, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x8A:
                    usRegValue = ApplyMasksToAD242xRegister(0x8A, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x90:
                    usRegValue = ApplyMasksToAD242xRegister(0x90, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x91:
                    usRegValue = ApplyMasksToAD242xRegister(0x91, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x92:
                    usRegValue = ApplyMasksToAD242xRegister(0x92, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x93:
                    usRegValue = ApplyMasksToAD242xRegister(0x93, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x94:
                    usRegValue = ApplyMasksToAD242xRegister(0x94, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x95:
                    usRegValue = ApplyMasksToAD242xRegister(0x95, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x96:
                    usRegValue = ApplyMasksToAD242xRegister(0x96, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x97:
                    usRegValue = ApplyMasksToAD242xRegister(0x97, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x98:
                    usRegValue = ApplyMasksToAD242xRegister(0x98, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x99:
                    usRegValue = ApplyMasksToAD242xRegister(0x99, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x9A:
                    usRegValue = ApplyMasksToAD242xRegister(0x9A, nRegValue, ePartNum, eNodeType);
                    break;
                case 0x9B:
                    usRegValue = ApplyMasksToAD242xRegister(0x9B, nRegValue, ePartNum, eNodeType);
                    break;
                // Dafault 8-bit register types 
                default:
                    // Any unlisted address is treated as an 8-bit register: bits above 7 are
                    // dropped and the low byte is kept whole, so 0x1234 becomes 0x34. Negative
                    // inputs also land in 0..0xFF because the mask has no sign bit.
                    usRegValue = (ushort)(nRegValue & 0xff);
                    break;
            }

            return usRegValue;
        }

        

        #region Graph creation

        /// <summary>
        /// Populate the list of A2B Nodes into a BDD Network.
        /// </summary>
        /// <param name="bdd_Graph">BDD Network that is to be populated </param>
        /// <param name="A2BNodes">ArrayList of A2B Nodes </param>
        /// <param name="Index">Index of the ArrayList corresponding to the Main Node in Standalone or Embedded Scenario</param>
        /// <param name="a2bInterface">Interface through which the Master Interface is connected to the Target (I2C/SPI)</param>
        /// <param name="targtProp">Target properties parameters that need to be considered for the network</param>
        public static bool PopulateBDD(ref bdd_Network bdd_Graph, System.Collections.ArrayList A2BNodes, int Index, ADI_A2B_TARGET_PROPERTIES targtProp, string a2bInterface)
        {
            // bReturnVal never changes, so this overload returns true whenever it returns at all.
            bool bReturnVal = true;
            ADI_A2B_NODE oNodeObj,oSubNode;
            ADI_A2B_TARGET_PROPERTIES oTargetProp = targtProp;

            int NoOfNodesUpdated = 0;

            // The entry at Index is cast without a type check, so it must be an ADI_A2B_NODE for
            // the main node. Its sub node count fixes nodes_count; for example, 3 connected sub
            // nodes give 4.
            oNodeObj = (A2bNode.ADI_A2B_NODE)A2BNodes[Index];
            bdd_Graph.nodes_count = (ushort)(oNodeObj.nNumSubNodesContdToMainNode + 1);
            // masterAddr always comes from the main node's I2C address property, whatever the
            // a2bInterface argument says.
            bdd_Graph.masterAddr = oNodeObj.oProperties.nMainNodeI2CAddress;

            // Policy values come only from targtProp. The priority, method and error policy below
            // are fixed constants rather than read from it.
            bdd_Graph.policy.discoveryMode = (bdd_DiscoveryMode)oTargetProp.NwPolicy.DsvryMode;
            bdd_Graph.policy.cfgPriority = bdd_ConfigPriority.bdd_CONFIG_PRIORITY_BDD;    // This cannot be done during MAIN/SUB node anymore
            bdd_Graph.policy.cfgMethod = bdd_ConfigMethod.bdd_CONFIG_METHOD_HYBRID;       // Because A2B stack will override the configuration using specified method
            bdd_Graph.policy.cfgErrPolicy = bdd_ConfigErrPolicy.bdd_CONFIG_ERR_POLICY_FATAL;

            // The common spread-spectrum flag comes from the main node, and its has_ flag is a
            // copy of it, so a false setting marks the field absent rather than present with 0.
            if (oNodeObj.bCommnSpreadSpectSettings)
                bdd_Graph.policy.has_common_SSSettings = 1;
            else
                bdd_Graph.policy.has_common_SSSettings = 0;

            bdd_Graph.policy.has_has_common_SSSettings = bdd_Graph.policy.has_common_SSSettings;
            // Each optional policy field is paired with a has_ flag. For crosstalk fix, partial
            // discovery and self-discovery override, the flag equals the value, so a disabled
            // option is sent as not present.
            bdd_Graph.policy.bCrossTalkFixApply = oTargetProp.NwPolicy.bEnXtalkFix ? (byte)1 : (byte)0;
            bdd_Graph.policy.has_bCrossTalkFixApply = oTargetProp.NwPolicy.bEnXtalkFix ? (byte)1 : (byte)0;

            bdd_Graph.policy.bPartialDiscovery = oTargetProp.NwPolicy.oLineFaultDbSettings.CanPerformPartialDiscovery ? (byte)1 : (byte)0;
            bdd_Graph.policy.has_PartialDiscovery = oTargetProp.NwPolicy.oLineFaultDbSettings.CanPerformPartialDiscovery ? (byte)1 : (byte)0;

            bdd_Graph.policy.bOverrideSelfDsic = oTargetProp.NwPolicy.bOverrideSelfDisc ? (byte)1 : (byte)0;
            bdd_Graph.policy.nRediscWaitTime = oTargetProp.NwPolicy.RediscoveryWaitTimeInMilliSeconds;

            bdd_Graph.policy.has_bOverrideSelfDisc = oTargetProp.NwPolicy.bOverrideSelfDisc ? (byte)1 : (byte)0;
            // The rediscovery wait time is always marked present, even when its value is 0.
            bdd_Graph.policy.has_nRediscWaitTime = 1;

            // The interface flag is marked present before the string test. The comparison is exact
            // and case-sensitive, so any other string, including null or "i2c", leaves
            // eA2bDeviceInterface at whatever value it already held.
            bdd_Graph.policy.has_eA2bDeviceInterface = 1;
            if (a2bInterface == "I2C")
            {
                bdd_Graph.policy.eA2bDeviceInterface = bdd_A2bDeviceInterface.bdd_A2bDeviceInterface_I2C;
            }
            else if (a2bInterface == "SPI")
            {
                bdd_Graph.policy.eA2bDeviceInterface = bdd_A2bDeviceInterface.bdd_A2bDeviceInterface_SPI;
            }

            // The discovery start delay is copied as is and always marked present.
            bdd_Graph.policy.discoveryStartDelay = oTargetProp.NwPolicy.nDiscoveryStartDelay;
            bdd_Graph.policy.has_discoveryStartDelay = 1;

            // Slot 0 always holds the main node. Here PopulateBddNode gets 0 as its third argument
            // for the main node and every sub node, unlike the other overload, which passes
            // useAll.
            bdd_Graph.nodes[0].nodeType = bdd_NodeType.bdd_NODE_TYPE_MASTER;
            PopulateBddNode(ref bdd_Graph.nodes[0], oNodeObj, 0);
            NoOfNodesUpdated++;

            // Update the main node subnode's info in the structure
            for (int nSubNodeNoCount = 0; nSubNodeNoCount < oNodeObj.nNumSubNodesContdToMainNode; nSubNodeNoCount++)
            {
                // Sub node IDs are the main node's nID plus the loop index. For example, nID 0
                // with two sub nodes queries IDs 0 and 1.
                ushort nIdOfSubNodeToBeQueried = (ushort)(oNodeObj.nID + (ushort)nSubNodeNoCount);
                int nIndexOfSubNode;

                // Returns the index of the next subnode in the ArrayList
                if (adi_a2b_getSubNodeIndex(A2BNodes, nIdOfSubNodeToBeQueried, out nIndexOfSubNode))
                {
                    oSubNode = (A2bNode.ADI_A2B_NODE)A2BNodes[nIndexOfSubNode];
                    // Writes go straight into bdd_Graph.nodes by index, so the array must already
                    // have room for nodes_count entries before this method runs.
                    bdd_Graph.nodes[NoOfNodesUpdated].nodeType = bdd_NodeType.bdd_NODE_TYPE_SLAVE;
                    PopulateBddNode(ref bdd_Graph.nodes[NoOfNodesUpdated], oSubNode, 0);
                    NoOfNodesUpdated++;
                }
            }
                                          
            return bReturnVal;
        }

        /// <summary>
        /// Populate the list of A2B Nodes into a BDD Network.
        /// </summary>
        /// <param name="bdd_Graph">BDD Network that is to be populated </param>
        /// <param name="A2BNodes">ArrayList of A2B Nodes </param>
        /// <param name="a2bInterface">Interface through which the Master Interface is connected to the Target (I2C/SPI)</param>
        /// <param name="useAll">Flag to indicate if all the Node parameters cshould be considered for populating the Graph Struct</param>
        /// <returns>True or False based on whether the graph can be populated or not</returns>
        public static bool PopulateBDD(ref bdd_Network bdd_Graph, System.Collections.ArrayList A2BNodes, string a2bInterface, byte useAll = 0)
        {

            // Returns true in every case, like the other overload; the result does not show
            // whether a main node or target properties entry was found.
            bool bReturnVal = true;

            ADI_A2B_NODE oNodeObj;
            ADI_A2B_TARGET_PROPERTIES oA2BGraphTargetProp = null;
            // Makes the first Ceres node in list order set the cable type and ignores later ones.
            bool bCableSettingDone = false;
            // counter is shared by both passes and reset to 0 at the start of each loop.
            int counter;

            // Perform forward pass to get the count from Main Node
            for (counter = 0; counter < A2BNodes.Count; counter++)
            {
                if (A2BNodes[counter] is ADI_A2B_NODE)
                {
                    oNodeObj = (A2bNode.ADI_A2B_NODE)A2BNodes[counter];
                    if (oNodeObj.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAIN)
                    {
                        bdd_Graph.nodes_count = (ushort)(oNodeObj.nNumSubNodesContdToMainNode + 1);
                        bdd_Graph.masterAddr = oNodeObj.oProperties.nMainNodeI2CAddress;
                    }
                    else if (oNodeObj.IsCeres() && !bCableSettingDone)
                    {
                        // Only the first Ceres node sets the cable type
                        bCableSettingDone = true;
                        // This branch follows the main test as an else-if, so a main node never
                        // sets the cable type even if IsCeres returns true. The enum is cast
                        // directly, so the two cable-type enums must share underlying values.
                        bdd_Graph.policy.eCableType = (_bdd_A2bCableType)oNodeObj.Policy.eCableType;
                        bdd_Graph.policy.has_eCableType = 1;
                    }
                }
                else if (A2BNodes[counter] is ADI_A2B_TARGET_PROPERTIES)
                {
                    // Policy fields here are set only when a target-properties entry exists.
                    // Without one, they and their has_ flags keep whatever the caller's bdd_Graph
                    // held, apart from the cable type above.
                    oA2BGraphTargetProp = (ADI_A2B_TARGET_PROPERTIES)A2BNodes[counter];

                    bdd_Graph.policy.discoveryStartDelay = oA2BGraphTargetProp.NwPolicy.nDiscoveryStartDelay;
                    bdd_Graph.policy.has_discoveryStartDelay = 1;

                    bdd_Graph.policy.discoveryMode = (bdd_DiscoveryMode)oA2BGraphTargetProp.NwPolicy.DsvryMode;
                    bdd_Graph.policy.cfgPriority = bdd_ConfigPriority.bdd_CONFIG_PRIORITY_BDD;    // This cannot be done during MAIN/SUB node anymore
                    bdd_Graph.policy.cfgMethod = bdd_ConfigMethod.bdd_CONFIG_METHOD_HYBRID;       // Because A2B stack will override the configuration using specified method
                    bdd_Graph.policy.cfgErrPolicy = bdd_ConfigErrPolicy.bdd_CONFIG_ERR_POLICY_FATAL;
                    // As in the index-based overload, has_ flags equal their boolean values, while
                    // rediscovery wait time, start delay and interface are always marked present.
                    bdd_Graph.policy.bCrossTalkFixApply = oA2BGraphTargetProp.NwPolicy.bEnXtalkFix ? (byte)1 : (byte)0;
                    bdd_Graph.policy.has_bCrossTalkFixApply = oA2BGraphTargetProp.NwPolicy.bEnXtalkFix ? (byte)1 : (byte)0;

                    bdd_Graph.policy.bPartialDiscovery = oA2BGraphTargetProp.NwPolicy.oLineFaultDbSettings.CanPerformPartialDiscovery ? (byte)1 : (byte)0;
                    bdd_Graph.policy.has_PartialDiscovery = oA2BGraphTargetProp.NwPolicy.oLineFaultDbSettings.CanPerformPartialDiscovery ? (byte)1 : (byte)0;

                    bdd_Graph.policy.bOverrideSelfDsic = oA2BGraphTargetProp.NwPolicy.bOverrideSelfDisc ? (byte)1 : (byte)0;
                    bdd_Graph.policy.nRediscWaitTime = oA2BGraphTargetProp.NwPolicy.RediscoveryWaitTimeInMilliSeconds;

                    bdd_Graph.policy.has_bOverrideSelfDisc = oA2BGraphTargetProp.NwPolicy.bOverrideSelfDisc ? (byte)1 : (byte)0;
                    bdd_Graph.policy.has_nRediscWaitTime = 1;

                    // The interface string test is exact and case-sensitive, so an unmatched value
                    // leaves eA2bDeviceInterface unchanged while its has_ flag is still set.
                    bdd_Graph.policy.has_eA2bDeviceInterface = 1;
                    if (a2bInterface == "I2C")
                    {
                        bdd_Graph.policy.eA2bDeviceInterface = bdd_A2bDeviceInterface.bdd_A2bDeviceInterface_I2C;
                    }
                    else if (a2bInterface == "SPI")
                    {
                        bdd_Graph.policy.eA2bDeviceInterface = bdd_A2bDeviceInterface.bdd_A2bDeviceInterface_SPI;
                    }
                }
            }

            // Second pass to populate the main and sub nodes in list order
            int nodeCounter = 0;

            // The second pass assigns slots purely by list position, so the main node lands in
            // nodes[0] only if it comes before every sub node in A2BNodes. Node types other than
            // main and sub node are skipped and take no slot.
            for (counter = 0; counter < A2BNodes.Count; counter++)
            {
                if (A2BNodes[counter] is ADI_A2B_NODE)
                {
                    oNodeObj = (A2bNode.ADI_A2B_NODE)A2BNodes[counter];
                    if (oNodeObj.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAIN)
                    {
                        bdd_Graph.nodes[nodeCounter].nodeType = bdd_NodeType.bdd_NODE_TYPE_MASTER;

                        // The common spread-spectrum flag and its has_ copy are set in this pass,
                        // from the main node, just before that node is filled in.
                        if (oNodeObj.bCommnSpreadSpectSettings)
                            bdd_Graph.policy.has_common_SSSettings = 1;
                        else
                            bdd_Graph.policy.has_common_SSSettings = 0;

                        bdd_Graph.policy.has_has_common_SSSettings = bdd_Graph.policy.has_common_SSSettings;
                        // useAll is passed on to PopulateBddNode for both the main node and sub
                        // nodes.
                        PopulateBddNode(ref bdd_Graph.nodes[nodeCounter], oNodeObj, useAll);
                        nodeCounter++;
                    }
                    else if (oNodeObj.eType == ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE)
                    {
                        // Every sub node entry takes the next slot whatever its ID, so slot order
                        // mirrors list order. The nodes array must be large enough for all main
                        // and sub node entries together.
                        bdd_Graph.nodes[nodeCounter].nodeType = bdd_NodeType.bdd_NODE_TYPE_SLAVE;
                        PopulateBddNode(ref bdd_Graph.nodes[nodeCounter], oNodeObj, useAll);
                        nodeCounter++;
                    }
                }
            }

            return bReturnVal;
        }
    
        #endregion

        /// <summary>
        /// Gets the target properties object
        /// </summary>
        /// <param name="a2bgraphnodes"> Arraylist to which the object needs to be fetched</param>
        /// <returns> ADI_A2B_TARGET_PROPERTIES (null if not present)</returns>
        public static ADI_A2B_TARGET_PROPERTIES getTargetPropertiesObj(ArrayList a2bgraphnodes)
        {
            // Returns the first ADI_A2B_TARGET_PROPERTIES in list order, or null when the list is
            // null or holds none. Later entries are ignored; the array overload below collects all
            // of them.
            ADI_A2B_TARGET_PROPERTIES objTargetProperties = null;

            if (a2bgraphnodes == null)
                return null;

            for (int counter = 0; counter < a2bgraphnodes.Count; counter++)
            {
                if (a2bgraphnodes[counter] is ADI_A2B_TARGET_PROPERTIES)
                {
                    objTargetProperties = (ADI_A2B_TARGET_PROPERTIES)a2bgraphnodes[counter];
                    break;
                }
            }

            return objTargetProperties;
        }

        /// <summary>
        /// Gets the target properties object array from ArrayList 
        /// - there will be one for each independent network
        /// </summary>
        /// <param name="a2bgraphnodes"> Arraylist to which the object needs to be fetched</param>
        /// <returns> ADI_A2B_TARGET_PROPERTIES Array</returns>
        public static void getTargetPropertiesObj
            (ArrayList a2bgraphnodes, out ADI_A2B_TARGET_PROPERTIES [] oTargetProperties)
        {
            // TargetPropCnt is the next free slot, so entries are stored in list order at indices
            // 0, 1, 2 and so on.
            int TargetPropCnt = 0;

            // Create objet of Size TO 4 # of possible targets can be
            // 4 - 4 Lane Ceres
            oTargetProperties = new ADI_A2B_TARGET_PROPERTIES[4];

            // The four-slot array is allocated before the null check, so even a null list yields a
            // non-null array of four nulls. With fewer than four entries, the unfilled slots stay
            // null.
            if (a2bgraphnodes == null)
                return;

            for (int counter = 0; counter < a2bgraphnodes.Count; counter++)
            {
                if (a2bgraphnodes[counter] is ADI_A2B_TARGET_PROPERTIES)
                {
                    // Each match is written at the next index, so the list must hold no more than
                    // four target-properties entries.
                    oTargetProperties[TargetPropCnt++] = (ADI_A2B_TARGET_PROPERTIES)a2bgraphnodes[counter];
                }
            }
        }

        /// <summary>
        /// Function gets the fault code 
        /// </summary>
        /// <param name="nFaultcode"></param>
        /// <param name="bCriticalFault"></param>
        /// <param name="nNonLocalized"></param>
        /// <returns>fault code</returns>
        public static int getInttypeFaultCode(uint nFaultcode, uint bCriticalFault, uint nNonLocalized)
        {
            // Starts at 0 and is returned unchanged whenever the severity value or fault code
            // matches no case.
            int nfaultCode = 0;

            // bCriticalFault picks which table applies, boot-process faults or other system
            // faults; any other value returns 0.
            if (bCriticalFault == (uint)A2B_SYSTEM_FAULT_SETTING.ADI_A2B_SYSTEM_FAULT_IN_BOOT_PROCESS)
            {
                // For boot faults, nNonLocalized greater than 0 picks the NON_LOCALIZED event. For
                // example, a bus error with nNonLocalized 2 maps to
                // ADI_A2B_EVENT_TOPOLOGY_ERROR_NON_LOCALIZED, and with 0 to
                // ADI_A2B_EVENT_TOPOLOGY_ERROR.
                switch (nFaultcode)
                {
                    //topology error    
                    case (uint)ADI_A2B_FAULT_CODE.ADI_A2B_BOOTING_NETWORK_FAULT_CODE_BUS_ERROR:
                        nfaultCode = nNonLocalized > 0 ? (int)DortaTor.A2bSdk.Api.ADI_A2B_EVENTS.ADI_A2B_EVENT_TOPOLOGY_ERROR_NON_LOCALIZED : (int)DortaTor.A2bSdk.Api.ADI_A2B_EVENTS.ADI_A2B_EVENT_TOPOLOGY_ERROR;
                        break;
                    case (uint)ADI_A2B_FAULT_CODE.ADI_A2B_BOOTING_NETWORK_FAULT_CODE_MULTIPLE_MASTER:
                        nfaultCode = nNonLocalized > 0 ? (int)DortaTor.A2bSdk.Api.ADI_A2B_EVENTS.ADI_A2B_EVENT_MULTIPLE_MASTERS_DETECTED_NON_LOCALIZED : (int)DortaTor.A2bSdk.Api.ADI_A2B_EVENTS.ADI_A2B_EVENT_MULTIPLE_MASTERS_DETECTED;
                        break;
                }
            }
            else if (bCriticalFault == (uint)A2B_SYSTEM_FAULT_SETTING.ADI_A2B_SYSTEM_FAULT_OTHERS)
            {
                // Post-boot faults map one-to-one to events and ignore nNonLocalized. Two boot
                // codes and six post-boot codes are recognised in all.
                switch (nFaultcode)
                {
                    case (uint)ADI_A2B_FAULT_CODE.ADI_A2B_POST_BOOT_NETWORK_FAULT_CODE_PWRFAULT:
                        nfaultCode = (int)DortaTor.A2bSdk.Api.ADI_A2B_EVENTS.ADI_A2B_EVENT_POWER_BROWNOUT_FAULT;
                        break;

                    case (uint)ADI_A2B_FAULT_CODE.ADI_A2B_POST_BOOT_NETWORK_FAULT_CODE_GPIO_TO_MASTER:
                        nfaultCode = (int)DortaTor.A2bSdk.Api.ADI_A2B_EVENTS.ADI_A2B_EVENT_GPIO_TO_MASTER;
                        break;

                    case (uint)ADI_A2B_FAULT_CODE.ADI_A2B_POST_BOOT_NETWORK_FAULT_LOST_MAIN_NODE:
                        nfaultCode = (int)DortaTor.A2bSdk.Api.ADI_A2B_EVENTS.ADI_A2B_EVENT_LOST_MAIN_NODE;
                        break;
                    case (uint)ADI_A2B_FAULT_CODE.ADI_A2B_POST_BOOT_NETWORK_FAULT_CODE_OTHERS:
                        nfaultCode = (int)DortaTor.A2bSdk.Api.ADI_A2B_EVENTS.ADI_A2B_OTHER_SYSTEM_FAULTS;
                        break;
                    // A value from ADI_A2B_CUSTOM_FAULT_CODE shares this switch with
                    // ADI_A2B_FAULT_CODE values, so after the uint casts all case values must be
                    // distinct or the switch does not compile.
                    case ((uint)ADI_A2B_CUSTOM_FAULT_CODE.ADI_A2B_RX_PHASE_LOCKED_LOOP_UNLOCK):
                        nfaultCode = (int)DortaTor.A2bSdk.Api.ADI_A2B_EVENTS.ADI_A2B_EVENT_RX_PHASE_LOCKED_LOOP_UNLOCK;
                        break;
                    case (uint)ADI_A2B_FAULT_CODE.ADI_A2B_POST_BOOT_NETWORK_RECOVERED_FROM_POWER_BROWNOUT_FAULT:
                        nfaultCode = (int)DortaTor.A2bSdk.Api.ADI_A2B_EVENTS.ADI_A2B_EVENT_POWER_BROWNOUT_FAULT_RECOVERED;
                        break;
                }
            }

            return nfaultCode;
        }

        /// <summary>
        /// Conversion of part number string to enum
        /// </summary>
        /// <param name="sPartNum">3 digit string</param>
        /// <returns>part number enum</returns>
        public static ADI_A2B_PART_NUM_TYPE GetPartFromString(string sPartNum)
        {
            // The return value of Enum.TryParse is not checked, so an unparsable string yields the
            // default value of ADI_A2B_PART_NUM_TYPE, that is underlying value 0. Name matching is
            // case-sensitive, and a numeric string parses to that underlying value.
            Enum.TryParse(sPartNum, out ADI_A2B_PART_NUM_TYPE ePart);
            return ePart;
        }

        /// <summary>
        /// Gets product generation based on part
        /// </summary>
        /// <param name="ePartNum">part type</param>
        /// <returns>product type</returns>
        public static ADI_A2B_PRODUCT_GEN GetGenFromPartNum(ADI_A2B_PART_NUM_TYPE ePartNum)
        {
            // This initial AD241X value is never returned by itself, because every path through
            // the switch either assigns a generation or throws.
            ADI_A2B_PRODUCT_GEN eProductGenType = ADI_A2B_PRODUCT_GEN.ADI_A2B_AD241X_SERIES;

            // Parts fall into three generations; the AD242X group also takes AD2327 and AD2328.
            switch (ePartNum)
            {
                case ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2410:
                case ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2401:
                case ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2402:
                case ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2403:
                    eProductGenType = ADI_A2B_PRODUCT_GEN.ADI_A2B_AD241X_SERIES;
                    break;

                case ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425:
                case ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2421:
                case ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2422:
                case ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428:
                case ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2426:
                case ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2427:
                case ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429:
                case ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2420:
                case ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2423:
                case ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2327:
                case ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328:
                    eProductGenType = ADI_A2B_PRODUCT_GEN.ADI_A2B_AD242X_SERIES;
                    break;          

                case ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2435:
                case ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2433:
                case ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2431:
                case ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2432:
                case ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430:
                case ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2438:
                case ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2437:               
                    eProductGenType = ADI_A2B_PRODUCT_GEN.ADI_A2B_AD243X_SERIES;
                    break;

                default:
                    // Every part not listed in the three groups, including any enum value with no
                    // named member, raises ArgumentException instead of returning a generation.
                    throw new ArgumentException("Invalid or unsupported device found");                  
            }

            return eProductGenType;
        }
    }
}
