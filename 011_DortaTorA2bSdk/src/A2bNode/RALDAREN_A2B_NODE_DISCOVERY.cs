/*
 * Keeps a node's register values in step between two stores, a map from register address to
 * current and reset values and an object whose public fields hold register groups, then derives
 * the node's slot and byte bandwidth. Writes go into the map and then, by reflection, into the
 * first group field named nREG_ or nFLAT_REG_ plus the register name. a2b_LoadReg copies the other
 * way, and GetAllRegisters calls it before listing the map. CalcBandwidth picks the main or sub
 * node calculation, and for IsDemeter or IsPlutus nodes it then adds the data tunnel slots.
 */
using DortaTor.A2bSdk.A2bCrossbar;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension.TrxInfo;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using Serilog;
using Serilog.Context;
using DortaTor.A2bSdk.Pwrcalc;

namespace DortaTor.A2bSdk.A2bNode
{
    public partial class ADI_A2B_NODE
    {
        public uint a2b_getRegval(uint RegAddr)
        {
            // Gives the value held in the map, not the group field, so a change made only to the
            // property object shows here only after a2b_LoadReg.
            return aA2BAddrRegValMap[RegAddr].nCurrRegVal;
        }

        public void a2b_setRegval(uint RegAddr, uint nRegVal, uint nTags = 0)
        {
            // Tags are shifted above the low byte and ORed in, so nTags 1 with nRegVal 0x34 stores
            // 0x134; the default of 0 leaves the value unchanged.
            nRegVal = (nTags << 8) | nRegVal;
            aA2BAddrRegValMap[RegAddr].nCurrRegVal = nRegVal;

            // Each public field of oProperties is a register group, searched in field order; the
            // first group that declares a matching field gets the value, and if none does, only
            // the map is updated.
            foreach (var item in oProperties.GetType().GetFields())
            {
                var nValue = item.GetValue(oProperties);
                var nStringReg = "nREG_" + aA2BAddrRegValMap[RegAddr].sRegName;
                var nRegfieldInfo = nValue.GetType().GetField(nStringReg);

                if (nRegfieldInfo != null)
                {
                    // The ushort cast keeps only the low 16 bits of the combined value.
                    nRegfieldInfo.SetValue(nValue, (ushort)nRegVal);
                    return;
                }
                nStringReg = "nFLAT_REG_" + aA2BAddrRegValMap[RegAddr].sRegName;
                nRegfieldInfo = nValue.GetType().GetField(nStringReg);

                if (nRegfieldInfo != null)
                {
                    nRegfieldInfo.SetValue(nValue, (ushort)nRegVal);
                    return;
                }
            }
        }

        public void a2b_setRegfield(uint RegAddr, int Val, int mask, int position)
        {
            // Read-modify-write on the map value: clear the masked bits, then OR in the shifted
            // value. With current 0xA5, mask 0x0C, Val 2 and position 2, 0xA5 & ~0x0C is 0xA1 and
            // 2 << 2 is 8, giving 0xA9.
            int temp = (int)aA2BAddrRegValMap[RegAddr].nCurrRegVal;
            temp &= ~mask;
            temp |= Val << position;
            a2b_setRegval(RegAddr, (uint)temp);
        }

        public void a2b_LoadReg()
        {
            // Walks every field of every register group and, for those named nREG_ or nFLAT_REG_
            // plus a register name, copies the field into the matching map entry's current value.
            foreach (var item in oProperties.GetType().GetFields())
            {
                var nValue = item.GetValue(oProperties);

                foreach (var objFields in nValue.GetType().GetFields())
                {
                    if (objFields != null)
                    {
                        var nVariableNameToRegName = objFields.Name;
                        var nStringReg = "nREG_";
                        if (nVariableNameToRegName.Contains(nStringReg))
                        {
                            // Removes the first five characters, which is the prefix only when the
                            // name starts with it.
                            nVariableNameToRegName = nVariableNameToRegName.Remove(0, nStringReg.Length);
                            // Linear search by register name; with no match FirstOrDefault returns
                            // a default pair whose Value is null, so the field is skipped.
                            var result = aA2BAddrRegValMap.FirstOrDefault(x => x.Value.sRegName == nVariableNameToRegName);

                            if (result.Value != null)
                            {
                                var nAddress = result.Key;
                                // The unboxing cast needs the field to be declared ushort, or it
                                // throws InvalidCastException.
                                aA2BAddrRegValMap[nAddress].nCurrRegVal = (ushort)objFields.GetValue(nValue);
                            }
                        }
                        else if (nVariableNameToRegName.Contains("nFLAT_REG_"))
                        {
                            nStringReg = "nFLAT_REG_";
                            nVariableNameToRegName = nVariableNameToRegName.Remove(0, nStringReg.Length);
                            var result = aA2BAddrRegValMap.FirstOrDefault(x => x.Value.sRegName == nVariableNameToRegName);

                            if (result.Value != null)
                            {
                                var nAddress = result.Key;
                                aA2BAddrRegValMap[nAddress].nCurrRegVal = (ushort)objFields.GetValue(nValue);
                            }
                        }
                    }
                }
            }
        }

        public void a2b_LoadResetValuesFromDbToNode(uint RegAddr)
        {
            // Writes the reset value into the register group field only; the map's current value
            // is left untouched here.
            var nResetValue = aA2BAddrRegValMap[RegAddr].nResetRegVal;

            foreach (var item in oProperties.GetType().GetFields())
            {
                var nValue = item.GetValue(oProperties);
                var nStringReg = "nREG_" + aA2BAddrRegValMap[RegAddr].sRegName;
                var nRegfieldInfo = nValue.GetType().GetField(nStringReg);

                if (nRegfieldInfo != null)
                {
                    nRegfieldInfo.SetValue(nValue, (ushort)nResetValue);
                    return;
                }

                nStringReg = "nFLAT_REG_" + aA2BAddrRegValMap[RegAddr].sRegName;
                nRegfieldInfo = nValue.GetType().GetField(nStringReg);

                if (nRegfieldInfo != null)
                {
                    nRegfieldInfo.SetValue(nValue, (ushort)nResetValue);
                    return;
                }
            }
        }

        public void a2b_ResetDbValues(uint RegAddr)
        {
            // The map is reset first and the group field second, so both stores hold the reset
            // value when this returns.
            aA2BAddrRegValMap[RegAddr].nCurrRegVal = aA2BAddrRegValMap[RegAddr].nResetRegVal;
            a2b_LoadResetValuesFromDbToNode(RegAddr);
        }

        internal List<RegAddrValPair> GetAllRegisters()
        {
            // Refreshes the map from the register groups, so the list reflects the property object
            // rather than older map contents.
            a2b_LoadReg();
            var allAddr = aA2BAddrRegValMap.Keys.ToList();
            var regAddrValSet = new List<RegAddrValPair>();

            foreach (var item in allAddr)
            {
                regAddrValSet.Add(new RegAddrValPair((int)item, (int)aA2BAddrRegValMap[item].nCurrRegVal));
            }

            return regAddrValSet;
        }

        internal bool ExportNodeConfigFile(string a2bInterface, A2bSdkEvents sdkEvents)
        {
            // With no export policy nothing is written and the caller gets false.
            if (ExportConfigPolicy == null)
            {
                return false;
            }

            return ExportImportUtility.ExportNodeConfigFile(ExportConfigPolicy.XmlFilePath, ExportConfigPolicy.Version, this, a2bInterface, sdkEvents);
        }

        internal bool ImportNCF(string a2bInterface, A2bSdkEvents sdkEvents)
        {
            // ImportConfigPolicy is created in the constructor, and UpdateImportPolicy replaces it
            // with whatever is passed in.
            return ExportImportUtility.ImportNodeConfigFile(ImportConfigPolicy.XmlFilePath, ImportConfigPolicy.Version, this, a2bInterface, sdkEvents);
        }

        /// <summary>
        /// Despite the name, this puts the node back to the not-yet-discovered, inactive state with
        /// reads and writes off. Initialize is its opposite.
        /// </summary>
        internal void NodeDiscovered()
        {
            bActive = 0;

            Status.NodeDiscovered = false;

            Status.HasAnyFailure = false;

            Status.ReadWriteEn = false;
        }

        internal void Initialize()
        {
            // Like NodeDiscovered, this clears HasAnyFailure, so both transitions start with no
            // recorded failure.
            bActive = 1;

            Status.NodeDiscovered = true;

            Status.HasAnyFailure = false;

            Status.ReadWriteEn = true;
        }

        internal void CalcBandwidth(bool plutusSettings, int nDnSlotSize, int nUpSlotSize)
        {
            // IsDemeter and IsPlutus nodes use the tunnel variants, which run the plain
            // calculation first and then add the data tunnel slots.
            if (IsDemeter() || IsPlutus())
            {
                if (this.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE)
                {
                    CalcMainNodeTunnelBw(plutusSettings, nDnSlotSize, nUpSlotSize);
                }
                else
                {
                    CalcSubNodeTunnelBw(plutusSettings, nDnSlotSize, nUpSlotSize);
                }
            }
            else
            if (this.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE)
            {
                CalcMainNodeBw(plutusSettings, nDnSlotSize, nUpSlotSize);
            }
            else
            {
                CalcSubNodeBw(plutusSettings, nDnSlotSize, nUpSlotSize);
            }
        }

        internal void CalcSubNodeBw(bool plutusSettings, int nDnSlotSize, int nUpSlotSize)
        {
            int nDnSlots = this.oProperties.nCTLRegister.nREG_A2B_DNSLOTS;
            int nUpSlots = this.oProperties.nCTLRegister.nREG_A2B_UPSLOTS;

            int nLocalUPSlots = this.oProperties.nCTLRegister.nREG_A2B_LUPSLOTS;
            // The sum is cut to 16 bits by the ushort cast before it is used as the A side
            // upstream slot count.
            int nUpCount = (ushort)(nUpSlots + nLocalUPSlots);

            int nLDNSlots;

            // Without a downstream mask the B side downstream count is DNSLOTS alone; with one,
            // the low seven bits of LDNSLOTS are added.
            if (!this.IsDwnMaskUsed())
            {
                nLDNSlots = this.oProperties.nCTLRegister.nREG_A2B_DNSLOTS;
            }
            else
            {
                nLDNSlots = nDnSlots + (this.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS & 0x7F);
            }

            // consume down Count
            int nDwnCount = 0;
            // The return value is a slot count from the mask, and nDwnCount receives the consumed
            // count through the ref argument.
            int nDnMaskCount = this.GetMaxDwnSlotsFromMask(ref nDwnCount);

            if (this.IsDwnMaskUsed())
            {
                this.BWInfo.nConsumeDwn = nDwnCount;
                this.BWInfo.nContributedDwn = (this.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS & 0x7F);
            }
            else
            {
                this.BWInfo.nConsumeDwn = this.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS;
                this.BWInfo.nContributedDwn = 0;
            }

            // The A side downstream count is never below DNSLOTS when the mask is used.
            if (nDnMaskCount < nDnSlots)
            {
                nDnMaskCount = nDnSlots;
            }

            int nDNcount;

            if (this.IsDwnMaskUsed())
            {
                nDNcount = nDnMaskCount;
            }
            else
            {
                // Without a mask, DNSLOTS 4 and LDNSLOTS 2 give an A side count of 6, and with a
                // slot size of 24 the byte count is 6 * 24 + 64 = 208.
                nDNcount = nDnSlots + this.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS;
            }
            // consume down count

            // consume up count
            int nUpMaskCount = 0;
            // The up mask returns a width used for the B side upstream count, floored at UPSLOTS
            // below, and sets nUpMaskCount as the consumed count.
            int nUpWidth = this.GetMaxUpSlotsFromMask(ref nUpMaskCount);
            this.BWInfo.nConsumeUP = nUpMaskCount;
            this.BWInfo.nContributedUP = this.oProperties.nCTLRegister.nREG_A2B_LUPSLOTS;
            if (nUpWidth < nUpSlots)
            {
                nUpWidth = nUpSlots;
            }
            int nUpCount1 = nUpWidth;
            // consume up count

            // calc byte
            if (!plutusSettings)
            {
                // Outside Plutus settings every byte total adds 64 to slots times slot size; with
                // Plutus settings only the B side values drop the 64, so 4 slots of 24 give 160 or
                // 96.
                BWInfo.nDwnBWB = ((nLDNSlots * nDnSlotSize) + 64);
            }
            else
            {
                BWInfo.nDwnBWB = ((nLDNSlots) * nDnSlotSize);
            }
            BWInfo.nUpBWA = ((nUpCount * nUpSlotSize) + 64);
            BWInfo.nDwnBWA = ((nDNcount * nDnSlotSize) + 64);
            if (!plutusSettings)
            {
                BWInfo.nUpBWB = ((nUpCount1 * nUpSlotSize) + 64);
            }
            else
            {
                BWInfo.nUpBWB = ((nUpCount1) * nUpSlotSize);
            }
            // calc byte

            // slot data
            BWInfo.nTotalDN_B = nLDNSlots;
            BWInfo.nTotalUP_A = nUpCount;
            BWInfo.nTotalDN_A = nDNcount;
            BWInfo.nTotalUP_B = nUpCount1;
            // slot data
        }

        internal void CalcSubNodeTunnelBw(bool plutusSettings, int nDnSlotSize, int nUpSlotSize)
        {
            this.CalcSubNodeBw(plutusSettings, nDnSlotSize, nUpSlotSize);
            // The low nibble of DTSLOTS is the downstream tunnel slot count and the high nibble
            // the upstream count, so 0x32 gives 2 down and 3 up.
            int a2bDTSlot = this.oProperties.nDataTunlRegister.nREG_A2B_DTSLOTS & 0xF;
            int a2bUpDTPRS = (this.oProperties.nDataTunlRegister.nREG_A2B_DTSLOTS & 0xF0) >> 4;
            int dwnByte = (a2bDTSlot * nDnSlotSize);
            int upByte = (a2bUpDTPRS * nUpSlotSize);

            // Saves the counts before tunnel slots are added, so the audio-only totals stay
            // available.
            BWInfo.nTotalDN_Audio_B = BWInfo.nTotalDN_B;
            BWInfo.nTotalDN_Audio_A = BWInfo.nTotalDN_A;
            BWInfo.nTotalUP_Audio_B = BWInfo.nTotalUP_B;
            BWInfo.nTotalUP_Audio_A = BWInfo.nTotalUP_A;

            // Plutus settings take the same path as position B whatever the position is; a
            // position other than A, B or C adds no tunnel slots.
            if (plutusSettings || GetTunnelPosition() == "B")
            {
                BWInfo.nTotalUP_A = BWInfo.nTotalUP_A + a2bUpDTPRS;
                BWInfo.nUpBWA = BWInfo.nUpBWA + upByte;
                // Downstream tunnel slots are added to the A side only when the tunnel's
                // downstream offset is not already counted through the mask.
                if (!IsDtDnOffsetPartOfMask())
                {
                    BWInfo.nTotalDN_A += a2bDTSlot;
                    BWInfo.nDwnBWA = BWInfo.nDwnBWA + dwnByte;
                }
            }
            else if (GetTunnelPosition() == "A")
            {
                BWInfo.nTotalDN_B = BWInfo.nTotalDN_B + a2bDTSlot;
                BWInfo.nDwnBWB = BWInfo.nDwnBWB + dwnByte;
                BWInfo.nTotalUP_A = BWInfo.nTotalUP_A + a2bUpDTPRS;
                BWInfo.nUpBWA = BWInfo.nUpBWA + upByte;

                if (!IsDtDnOffsetPartOfMask())
                {
                    BWInfo.nTotalDN_A += a2bDTSlot;
                    BWInfo.nDwnBWA = BWInfo.nDwnBWA + dwnByte;
                }
                // Upstream tunnel slots reach the B side only when the upstream offset is not
                // already counted through the mask.
                if (!IsDtUpOffsetPartOfMask())
                {
                    BWInfo.nTotalUP_B = BWInfo.nTotalUP_B + a2bUpDTPRS;
                    BWInfo.nUpBWB = BWInfo.nUpBWB + upByte;
                }
            }
            else if (GetTunnelPosition() == "C")
            {
                BWInfo.nTotalDN_B = BWInfo.nTotalDN_B + a2bDTSlot;
                BWInfo.nDwnBWB = BWInfo.nDwnBWB + dwnByte;
                if (!IsDtUpOffsetPartOfMask())
                {
                    BWInfo.nTotalUP_B = BWInfo.nTotalUP_B + a2bUpDTPRS;
                    BWInfo.nUpBWB = BWInfo.nUpBWB + upByte;
                }
            }
        }

        internal void CalcMainNodeTunnelBw(bool plutusSettings, int nDnSlotSize, int nUpSlotSize)
        {
            // The main node takes all tunnel slots on its B side only, with no mask checks and no
            // audio-only copies.
            this.CalcMainNodeBw(plutusSettings, nDnSlotSize, nUpSlotSize);

            int a2bDTSlot = this.oProperties.nDataTunlRegister.nREG_A2B_DTSLOTS & 0xF;
            int a2bUpDTPRS = (this.oProperties.nDataTunlRegister.nREG_A2B_DTSLOTS & 0xF0) >> 4;
            int dwnByte = (a2bDTSlot * nDnSlotSize);
            int upByte = (a2bUpDTPRS * nUpSlotSize);

            BWInfo.nTotalDN_B = BWInfo.nTotalDN_B + a2bDTSlot;
            BWInfo.nTotalUP_B = BWInfo.nTotalUP_B + a2bUpDTPRS;
            BWInfo.nUpBWB = BWInfo.nUpBWB + upByte;
            BWInfo.nDwnBWB = BWInfo.nDwnBWB + dwnByte;
        }

        /// <summary>
        /// nA and nB are the downstream and upstream slot sizes; plutusSettings is not read, so the
        /// 64 is always added here.
        /// </summary>
        internal void CalcMainNodeBw(bool plutusSettings, int nA, int nB)
        {
            int nDnSlots = oProperties.nCTLRegister.nREG_A2B_DNSLOTS;
            int nUpSlots = oProperties.nCTLRegister.nREG_A2B_UPSLOTS;

            // consume count
            BWInfo.nContributedDwn = BWInfo.nTotalDN_B = nDnSlots;
            // A main node has no A side, so its A side counts and byte totals are set to zero.
            BWInfo.nTotalDN_A = 0;
            BWInfo.nConsumeUP = BWInfo.nTotalUP_B = nUpSlots;
            BWInfo.nTotalUP_A = 0;
            BWInfo.nDwnBWA = 0;
            BWInfo.nUpBWA = 0;
            // consume count

            // calc data
            int nDbB = (nDnSlots * nA) + 64;
            int nUbB = (nUpSlots * nB) + 64;

            BWInfo.nDwnBWB = nDbB;
            BWInfo.nUpBWB = nUbB;
            BWInfo.nContributedUP = BWInfo.nConsumeDwn = 0;
            // calc data
            // sink calculation

            try
            {
                // nConsumeUP is replaced by the total slots of the sink streams; if Sum throws, as
                // with a null list or an overflow, it keeps the UPSLOTS value set above.
                int consumeByte = SinkStreamList.Sum(item => item.nNumSlots);
                BWInfo.nConsumeUP = consumeByte;
            }
            catch { }

            // sink calculation
        }
    }
}
