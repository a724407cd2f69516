/*
 * Builds fixed lookup tables for a set of transceiver parts and hands out register descriptions on
 * request. The constructor fills every table in one pass; callers then read them through the
 * public properties. UID strings key the exclusion tables (lists of integers) and the per-variant
 * flag sets, while enum-keyed tables give cable-length, sub-node and slot limits per part number.
 * VariantList groups related UID strings under one entry key. The two Populate methods do not
 * touch the tables; each appends newly built register and bit-field descriptions to a list the
 * caller passes in.
 */
using System;
using System.Collections.Generic;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.RegModel;

namespace DortaTor.A2bSdk.Extension.TrxInfo
{
    /// <summary>
    /// Every table is built in the constructor. A setter can swap in a whole table, but tables
    /// nested inside another table keep the instances made at construction: replacing
    /// AD2435ProdInfo later does not change what ProdInfoAD243x returns for the AD2435 keys.
    /// </summary>
    public class A2bVariantInfo
    {
        /// <summary>
        /// Keys are XmlAttributeUIDVal member names turned into strings. Several keys share one
        /// List instance, so adding to the list under one key also changes it under the others.
        /// </summary>
        private Dictionary<String, List<int>> exclusionTableAD242x;
        private Dictionary<String, List<int>> exclusionTableAD232x;
        private Dictionary<String, List<int>> exclusionTableAD243x;
        /// <summary>
        /// Outer key is a variant UID string, inner key a flag name. The inner dictionaries are the
        /// same objects as the AD24xxProdInfo properties.
        /// </summary>
        private Dictionary<String, Dictionary<String, bool>> prodInfoAD243x;

        /// <summary>
        /// Flag sets for single variants. All six use the same six flag names as keys, so a lookup
        /// by any of those names succeeds for every variant.
        /// </summary>
        private Dictionary<String, bool> ad2435_prodInfo;
        private Dictionary<String, bool> ad2433_prodInfo;
        private Dictionary<String, bool> ad2432_prodInfo;
        private Dictionary<String, bool> ad2431_prodInfo;
        private Dictionary<String, bool> ad2438_prodInfo;
        private Dictionary<String, bool> ad2430_prodInfo;

        /// <summary>
        /// Per-part limit tables keyed by ADI_A2B_PART_NUM_TYPE. Lookups through the indexer throw
        /// KeyNotFoundException for a part with no entry. TryGetValue avoids that.
        /// </summary>
        private Dictionary<ADI_A2B_PART_NUM_TYPE, float> asideCableLengthMax;
        private Dictionary<ADI_A2B_PART_NUM_TYPE, float> overAllNetworkLengthMax;
        private Dictionary<ADI_A2B_PART_NUM_TYPE, int> nsubNodeMax;
        /// <summary>
        /// Slot limits are unsigned. A subtraction that goes below zero wraps around instead of
        /// going negative.
        /// </summary>
        private Dictionary<ADI_A2B_PART_NUM_TYPE, uint> totalSlotLimitMax;
        private Dictionary<ADI_A2B_PART_NUM_TYPE, uint> upDirectionSlotLimitMax;
        private Dictionary<ADI_A2B_PART_NUM_TYPE, uint> dnDirectionSlotLimitMax;

        /// <summary>
        /// Maps an entry UID string to the UID strings of the variants grouped under it.
        /// </summary>
        private Dictionary<String, List<String>> variantList;

        /// <summary>
        /// Plain pass-through properties with no validation. A null assigned here is stored as is.
        /// </summary>
        public Dictionary<String, List<int>> ExclusionTableAD242x { get => exclusionTableAD242x; set => exclusionTableAD242x = value; }
        public Dictionary<String, List<int>> ExclusionTableAD232x { get => exclusionTableAD232x; set => exclusionTableAD232x = value; }
        public Dictionary<String, List<int>> ExclusionTableAD243x { get => exclusionTableAD243x; set => exclusionTableAD243x = value; }
        public Dictionary<String, Dictionary<String, bool>> ProdInfoAD243x { get => prodInfoAD243x; set => prodInfoAD243x = value; }

        public Dictionary<String, bool> AD2435ProdInfo { get => ad2435_prodInfo; set => ad2435_prodInfo = value; }
        public Dictionary<String, bool> AD2433ProdInfo { get => ad2433_prodInfo; set => ad2433_prodInfo = value; }
        public Dictionary<String, bool> AD2432ProdInfo { get => ad2432_prodInfo; set => ad2432_prodInfo = value; }
        public Dictionary<String, bool> AD2431ProdInfo { get => ad2431_prodInfo; set => ad2431_prodInfo = value; }
        public Dictionary<String, bool> AD2438ProdInfo { get => ad2438_prodInfo; set => ad2438_prodInfo = value; }
        public Dictionary<String, bool> AD2430ProdInfo { get => ad2430_prodInfo; set => ad2430_prodInfo = value; }

        public Dictionary<ADI_A2B_PART_NUM_TYPE, float> AsideCableLengthMax { get => asideCableLengthMax; set => asideCableLengthMax = value; }
        public Dictionary<ADI_A2B_PART_NUM_TYPE, float> OverAllNetworkLengthMax { get => overAllNetworkLengthMax; set => overAllNetworkLengthMax = value; }
        public Dictionary<ADI_A2B_PART_NUM_TYPE, int> nSubNodeMax { get => nsubNodeMax; set => nsubNodeMax = value; }
        public Dictionary<ADI_A2B_PART_NUM_TYPE, uint> TotalSlotLimitMax { get => totalSlotLimitMax; set => totalSlotLimitMax = value; }
        public Dictionary<ADI_A2B_PART_NUM_TYPE, uint> UpDirectionSlotLimitMax { get => upDirectionSlotLimitMax; set => upDirectionSlotLimitMax = value; }
        public Dictionary<ADI_A2B_PART_NUM_TYPE, uint> DnDirectionSlotLimitMax { get => dnDirectionSlotLimitMax; set => dnDirectionSlotLimitMax = value; }

        public Dictionary<string, List<string>> VariantList { get => variantList; set => variantList = value; }

        /// <summary>
        /// UID names of the AD243x family entry (its VariantList key) and of the parts the
        /// transceiver views compare a selection with.
        /// </summary>
        public string AD243xBasePartName => XmlAttributeUIDVal.PASADTRX_AD2437_S.ToString();
        /// <summary>
        /// Each getter calls ToString on the enum member at every access, which yields the member's
        /// name. These strings therefore match keys built the same way in the constructor. For
        /// example, AD2430PartName equals the ExclusionTableAD243x and ProdInfoAD243x key for
        /// PASADTRX_AD2430_X.
        /// </summary>
        public string AD2430PartName => XmlAttributeUIDVal.PASADTRX_AD2430_X.ToString();
        public string AD2431PartName => XmlAttributeUIDVal.PASADTRX_AD2431_X.ToString();
        public string AD2433PartName => XmlAttributeUIDVal.PASADTRX_AD2433_T.ToString();

        /// <summary>
        /// Builds the base integer arrays first and combines them into the longer lists. The
        /// dictionaries are then filled from those lists, so the order of the steps matters: a list
        /// must be complete before it is placed in a table.
        /// </summary>
        public A2bVariantInfo()
        {
            // Base arrays of 8, 6 and 14 entries. Every combined list below is a concatenation of
            // these, in the order its AddRange calls appear.
            int[] registerLDMMaxPAS01567 = { 65, 66, 67, 72, 83, 87, 88, 70 };
            int[] registerLDMSimple = { 9, 96, 97, 98, 99, 100 };
            int[] registerSetMMaxMST0327 = { 64, 46, 48, 93, 106, 107, 108, 109, 110, 111, 37, 38, 39, 40 };

            // The List constructor copies the array elements. Later changes to these lists do not
            // affect the arrays, and the reverse also holds.
            List<int> ldmMaxPAS01567 = new List<int>(registerLDMMaxPAS01567);
            List<int> ldmSimple = new List<int>(registerLDMSimple);

            List<int> setMMaxMST0327 = new List<int>(registerSetMMaxMST0327);

            // AddRange copies elements, so this list starts with the same 8 values as
            // ldmMaxPAS01567 but is a separate instance.
            List<int> exclusionAD242xT_TDMCTL0 = new List<int>();
            exclusionAD242xT_TDMCTL0.AddRange(ldmMaxPAS01567);

            // 8 + 6 = 14 entries. This one instance is stored under two keys below.
            List<int> ldmMaxPSEG = new List<int>();
            ldmMaxPSEG.AddRange(ldmMaxPAS01567);
            ldmMaxPSEG.AddRange(ldmSimple);
            // 8 + 14 = 22 entries.
            List<int> setMPBSPLL_USING_PBSLoadMax = new List<int>();
            setMPBSPLL_USING_PBSLoadMax.AddRange(ldmMaxPAS01567);
            setMPBSPLL_USING_PBSLoadMax.AddRange(setMMaxMST0327);

            // 8 + 6 + 14 = 28 entries, the largest list in the AD242x table.
            List<int> exclusionAD242xT_TDMCTL3 = new List<int>();
            exclusionAD242xT_TDMCTL3.AddRange(ldmMaxPAS01567);
            exclusionAD242xT_TDMCTL3.AddRange(ldmSimple);
            exclusionAD242xT_TDMCTL3.AddRange(setMMaxMST0327);

            // The AD2427_S and AD2429_S keys share the ldmMaxPSEG instance. AD2430_S holds
            // setMMaxMST0327 itself, but its values were copied into the other lists, so changing
            // that list alters only the AD2430_S entry.
            ExclusionTableAD242x = new Dictionary<String, List<int>>()
            {
                {XmlAttributeUIDVal.PASADTRX_AD2427_S.ToString(), ldmMaxPSEG},
                {XmlAttributeUIDVal.PASADTRX_AD2428_S.ToString(), exclusionAD242xT_TDMCTL0},
                {XmlAttributeUIDVal.PASADTRX_AD2429_S.ToString(), ldmMaxPSEG},
                {XmlAttributeUIDVal.PASADTRX_AD2430_S.ToString(), setMMaxMST0327},
                {XmlAttributeUIDVal.PASADTRX_AD2437_S.ToString(), exclusionAD242xT_TDMCTL3},
                {XmlAttributeUIDVal.PASADTRX_AD2438_S.ToString(), setMPBSPLL_USING_PBSLoadMax}
            };

            // Same 8 values as the AD2428_S entry above, but in its own list instance, so the two
            // tables do not share changes.
            List<int> exclusionAD232xT = new List<int>();
            exclusionAD232xT.AddRange(ldmMaxPAS01567);
            ExclusionTableAD232x = new Dictionary<String, List<int>>()
            {
                {XmlAttributeUIDVal.PASADSPSR_AD2322_S.ToString(), exclusionAD232xT }
            };

            // Base arrays of 4, 5, 17, 13, 25, 3 and 1 entries for the AD243x table.
            int[] regPLL_CTL = { 161, 162, 164, 166 };
            int[] regCLKCTL  = { 260, 264, 265, 266, 267 };
            int[] regTDMCTL_PDMCTL0 = { 42, 44, 45, 47, 48, 49, 58, 59, 240, 241, 242, 243, 244, 271, 309, 310, 311};
            int[] regTDMCTL_PDMCTL1_osd = { 175, 124, 125, 126, 127, 176, 177, 178, 179, 180, 181, 182, 183 };
            int[] regTDMCTL1_osd = { 256, 257, 258, 259, 288, 289, 290, 291, 292, 293, 294, 295, 296, 297, 298, 299, 300,
                                                         301, 302, 303, 304, 305, 306, 307, 308 };
            int[] regCEC = { 160, 163, 94 };
            int[] regCECDense = { 94 };

            // Common prefix of every AD243x exclusion list: 4 + 5 + 17 = 26 entries.
            List<int> regPLL_CLK_TDMCTL = new List<int>();
            regPLL_CLK_TDMCTL.AddRange(regPLL_CTL);
            regPLL_CLK_TDMCTL.AddRange(regCLKCTL);
            regPLL_CLK_TDMCTL.AddRange(regTDMCTL_PDMCTL0);

            // 26 + 13 = 39 entries.
            List<int> exclusionAD243xT_TDMCTL0 = new List<int>();
            exclusionAD243xT_TDMCTL0.AddRange(regPLL_CLK_TDMCTL);
            exclusionAD243xT_TDMCTL0.AddRange(regTDMCTL_PDMCTL1_osd);

            // 26 + 13 + 25 + 3 = 67 entries, the longest list in this table.
            List<int> exclusionAD243xT_TDMCTL1 = new List<int>();
            exclusionAD243xT_TDMCTL1.AddRange(regPLL_CLK_TDMCTL);
            exclusionAD243xT_TDMCTL1.AddRange(regTDMCTL_PDMCTL1_osd);
            exclusionAD243xT_TDMCTL1.AddRange(regTDMCTL1_osd);
            exclusionAD243xT_TDMCTL1.AddRange(regCEC);

            // 26 + 1 = 27 entries.
            List<int> exclusionAD243xT_PDMCTL0 = new List<int>();
            exclusionAD243xT_PDMCTL0.AddRange(regPLL_CLK_TDMCTL);
            exclusionAD243xT_PDMCTL0.AddRange(regCECDense);

            // Seven variant keys share three list instances. AD2431_X and AD2432_T share one,
            // AD2430_X and AD2438_X share one, and AD2433_T, AD2435_X and AD2435_T share the
            // third.
            ExclusionTableAD243x = new Dictionary<String, List<int>>
            {
                {XmlAttributeUIDVal.PASADTRX_AD2431_X.ToString(), exclusionAD243xT_TDMCTL0 },
                {XmlAttributeUIDVal.PASADTRX_AD2432_T.ToString(), exclusionAD243xT_TDMCTL0 },
                {XmlAttributeUIDVal.PASADTRX_AD2430_X.ToString(), exclusionAD243xT_TDMCTL1 },
                {XmlAttributeUIDVal.PASADTRX_AD2438_X.ToString(), exclusionAD243xT_TDMCTL1 },
                {XmlAttributeUIDVal.PASADTRX_AD2433_T.ToString(), exclusionAD243xT_PDMCTL0 },
                {XmlAttributeUIDVal.PASADTRX_AD2435_X.ToString(), exclusionAD243xT_PDMCTL0 },
                {XmlAttributeUIDVal.PASADTRX_AD2435_T.ToString(), exclusionAD243xT_PDMCTL0 }
            };

            // Flag names are compared as exact, case-sensitive strings by the default comparer, so
            // a lookup must spell them exactly as written here.
            AD2435ProdInfo = new Dictionary<string, bool>()
            {
                {"BUSLX",        true },
                {"BUSDX",        true },
                { "SPWD",        true },
                { "PDM",         true },
                { "I2S",         true },
                { "4LANE_SUPP",  true },
            };
            // Same values as AD2435: all six flags true. These are the only two sets with PDM
            // true.
            AD2433ProdInfo = new Dictionary<string, bool>()
            {
                {"BUSLX",        true },
                {"BUSDX",        true },
                { "SPWD",        true },
                { "PDM",         true },
                { "I2S",         true },
                { "4LANE_SUPP",  true },
            };
            // Differs from AD2433 only in PDM and 4LANE_SUPP, which are false here.
            AD2432ProdInfo = new Dictionary<string, bool>()
            {
                {"BUSLX",        true },
                {"BUSDX",        true },
                { "SPWD",        true },
                { "PDM",         false },
                { "I2S",         true },
                { "4LANE_SUPP",  false },
            };
            // Like AD2432 but with BUSDX also false, leaving only BUSLX, SPWD and I2S true.
            AD2431ProdInfo = new Dictionary<string, bool>()
            {
                {"BUSLX",        true },
                {"BUSDX",        false },
                { "SPWD",        true },
                { "PDM",         false },
                { "I2S",         true },
                { "4LANE_SUPP",  false },
            };
            // The only set with BUSLX false. PDM is also false.
            AD2438ProdInfo = new Dictionary<string, bool>()
            {
                {"BUSLX",        false },
                {"BUSDX",        true },
                { "SPWD",        true },
                { "PDM",         false },
                { "I2S",         true },
                { "4LANE_SUPP",  true },
            };
            // Only PDM is false. The other five flags are true.
            AD2430ProdInfo = new Dictionary<string, bool>()
            {
                {"BUSLX",        true },
                {"BUSDX",        true },
                { "SPWD",        true },
                { "PDM",         false },
                { "I2S",         true },
                { "4LANE_SUPP",  true },
            };

            // The AD2435_X and AD2435_T keys share one dictionary. Every key here is also a key of
            // ExclusionTableAD243x, so a variant found in one table is found in the other.
            ProdInfoAD243x = new Dictionary<string, Dictionary<string, bool>>
            {
                { XmlAttributeUIDVal.PASADTRX_AD2435_X.ToString(), AD2435ProdInfo},
                { XmlAttributeUIDVal.PASADTRX_AD2435_T.ToString(), AD2435ProdInfo},
                { XmlAttributeUIDVal.PASADTRX_AD2433_T.ToString(), AD2433ProdInfo},
                { XmlAttributeUIDVal.PASADTRX_AD2432_T.ToString(), AD2432ProdInfo},
                { XmlAttributeUIDVal.PASADTRX_AD2431_X.ToString(), AD2431ProdInfo},
                { XmlAttributeUIDVal.PASADTRX_AD2438_X.ToString(), AD2438ProdInfo},
                { XmlAttributeUIDVal.PASADTRX_AD2430_X.ToString(), AD2430ProdInfo}
            };

            // 22 parts listed. Most allow 15; AD2420 and AD2429 allow 5 and AD2437 allows 30.
            AsideCableLengthMax = new Dictionary<ADI_A2B_PART_NUM_TYPE, float>()
            {
                { ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2401, 15 },
                { ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2402, 15 },
                { ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2403, 15 },
                { ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2410, 15 },
                { ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2420, 5  },
                { ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2421, 15 },
                { ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2422, 15 },
                { ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2423, 15 },
                { ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425, 15 },
                { ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2426, 15 },
                { ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2427, 15 },
                { ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428, 15 },
                { ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429, 5 },
                { ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2431, 15 },
                { ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2432, 15 },
                { ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2433, 15 },
                { ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2435, 15 },
                { ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430, 15 },
                { ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2438, 15 },
                { ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2437, 30 },
                { ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2327, 15 },
                { ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328, 15 },
            };

            // Same 22 parts as the table above. Checked entry by entry, each value is at least
            // that part's AsideCableLengthMax value: for AD2429 it is 10 against 5, and for AD2437
            // it is 300 against 30.
            OverAllNetworkLengthMax = new Dictionary<ADI_A2B_PART_NUM_TYPE, float>()
            {
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2401, 40 },
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2402, 40 },
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2403, 40 },
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2410, 40 },
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2420, 40 },
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2421, 40 },
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2422, 40 },
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2423, 40 },
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425, 40 },
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2426, 80 },
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2427, 80 },
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428, 80 },
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429, 10 },
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2431, 80 },
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2432, 80 },
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2433, 80 },
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2435, 80 },
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430, 80 },
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2438, 80 },
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2437, 300 },
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2327, 80 },
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328, 80 },
            };

            // Only 9 parts have an entry, so an indexer lookup for a listed part such as AD2401 or
            // AD2431 that is missing here throws. AD2429 and AD2430 allow 2; the rest allow 10 or
            // 16.
            nSubNodeMax = new Dictionary<ADI_A2B_PART_NUM_TYPE, int>()
            {
                { ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425, 10 },
                { ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428, 16 },
                { ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429, 2  },
                { ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2433, 16 },
                { ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2435, 16 },
                { ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430, 2  },
                { ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2438, 16 },
                { ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2437, 16 },
                { ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328, 16  },
            };

            // 64 for every part except AD2430, which is limited to 7.
            TotalSlotLimitMax = new Dictionary<ADI_A2B_PART_NUM_TYPE, uint>()
            {
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2401, 64},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2402, 64},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2403, 64},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2410, 64},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2420, 64},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2421, 64},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2422, 64},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2423, 64},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425, 64},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2426, 64},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2427, 64},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428, 64},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429, 64},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2431, 64},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2432, 64},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2433, 64},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2435, 64},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430, 7},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2438, 64},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2437, 64},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2327, 64},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328, 64},
            };

            // For 19 of the 22 parts the up and down limits are 32 each, summing to the total of
            // 64. The exceptions in this direction are AD2420 with 2, AD2429 with 4 and AD2430
            // with 7.
            UpDirectionSlotLimitMax = new Dictionary<ADI_A2B_PART_NUM_TYPE, uint>()
            {
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2401, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2402, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2403, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2410, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2420, 2},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2421, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2422, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2423, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2426, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2427, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429, 4},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2431, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2432, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2433, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2435, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430, 7},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2438, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2437, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2327, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328, 32},
            };

            // Differs from the up-direction table for AD2420 (32 here against 2) and AD2429 (2
            // here against 4). AD2430 stays at 7.
            DnDirectionSlotLimitMax = new Dictionary<ADI_A2B_PART_NUM_TYPE, uint>()
            {
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2401, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2402, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2403, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2410, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2420, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2421, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2422, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2423, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2426, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2427, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429, 2},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2431, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2432, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2433, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2435, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430, 7},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2438, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2437, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2327, 32},
                {ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328, 32},
            };

            // Entries are built from XmlAttributeUIDVal names. The AD2437_S key is the string
            // AD243xBasePartName returns. Each of its six variants and each of the five under
            // AD2438_S is a key in both ExclusionTableAD243x and ProdInfoAD243x. The AD2429_S,
            // AD2320_S and AD2322_S lists include their own key; the AD2427_S, AD2437_S and
            // AD2438_S lists do not.
            VariantList = new Dictionary<string, List<string>>()
            { 
                {
                    XmlAttributeUIDVal.PASADTRX_AD2427_S.ToString(),
                    new List<string>{ XmlAttributeUIDVal.PASADTRX_AD2430_S.ToString(),
                                      XmlAttributeUIDVal.PASADTRX_AD2426_S.ToString(),
                                      XmlAttributeUIDVal.PASADTRX_AD2401_S.ToString() }
                 },
                {
                    XmlAttributeUIDVal.PASADTRX_AD2429_S.ToString(),
                    new List<string>{ XmlAttributeUIDVal.PASADTRX_AD2430_S.ToString(),
                                      XmlAttributeUIDVal.PASADTRX_AD2437_S.ToString(),
                                      XmlAttributeUIDVal.PASADTRX_AD2438_S.ToString(),
                                      XmlAttributeUIDVal.PASADTRX_AD2426_S.ToString(),
                                      XmlAttributeUIDVal.PASADTRX_AD2427_S.ToString(),
                                      XmlAttributeUIDVal.PASADTRX_AD2428_S.ToString(),
                                      XmlAttributeUIDVal.PASADTRX_AD2429_S.ToString() }
                },
                {
                    XmlAttributeUIDVal.PASADTRX_AD2438_S.ToString(),
                    new List<string>{ XmlAttributeUIDVal.PASADTRX_AD2438_X.ToString(),
                                      XmlAttributeUIDVal.PASADTRX_AD2435_X.ToString(),
                                      XmlAttributeUIDVal.PASADTRX_AD2433_T.ToString(), 
                                      XmlAttributeUIDVal.PASADTRX_AD2430_X.ToString(),
                                      XmlAttributeUIDVal.PASADTRX_AD2435_T.ToString()
                    }
                },
                {
                    XmlAttributeUIDVal.PASADTRX_AD2437_S.ToString(),
                    new List<string>{  XmlAttributeUIDVal.PASADTRX_AD2430_X.ToString(),
                                       XmlAttributeUIDVal.PASADTRX_AD2431_X.ToString(),
                                       XmlAttributeUIDVal.PASADTRX_AD2432_T.ToString(),
                                       XmlAttributeUIDVal.PASADTRX_AD2433_T.ToString(),
                                       XmlAttributeUIDVal.PASADTRX_AD2435_X.ToString(),
                                       XmlAttributeUIDVal.PASADTRX_AD2435_T.ToString()
                    }
                },
                {
                    XmlAttributeUIDVal.PASADSPSR_AD2320_S.ToString(),
                    new List<string>{ XmlAttributeUIDVal.PASADSPSR_AD2320_S.ToString()}
                },
                {
                    XmlAttributeUIDVal.PASADSPSR_AD2322_S.ToString(),
                    new List<string>{ XmlAttributeUIDVal.PASADSPSR_AD2322_S.ToString(),
                                      XmlAttributeUIDVal.PASADSPSR_AD2320_S.ToString()}
                }
            };
        }

        //AD2425
        public void PopulateAd2425BitInfo(ref List<aA2BRegsstruct> ad2425BitStruct)
        {
            // Appends two register descriptions to the caller's list, PLL_CTL first and then
            // CLKCTL. The list is changed in place and nothing is cleared first, so calling twice
            // leaves four entries.
            aA2BRegsstruct a = new aA2BRegsstruct();
            a.aReg = "PLL_CTL";
            a.aRegUID = XmlAttributeUIDVal.PASADTRX_PLL_CTL_S.ToString();
            a.isGrpReq = true;
            a.isReadOnly = false;
            a.nRegAddr = 0x0041;
            a.sRegDesc = "PLL Control.";
            a.sRegDoc = "ADAU1761 reference manual, rev. 0, p.79";
            a.sRegNotes = "";

            // One variable is reused for every field, but a new instance is created before each
            // set of assignments, so fields already added keep their own values.
            aA2BRegBitsstruct bitStruct;
            bitStruct = new aA2BRegBitsstruct();
            bitStruct.aBitField = "SRC";
            bitStruct.aBitFieldUID = XmlAttributeUIDVal.PASADTRX_PLL_CTL_S_SRC.ToString();
            bitStruct.isPublic = true;
            // Taking nBitnum as the lowest bit and nWidth as the bit count, SRC spans bits 0 to 2.
            bitStruct.nBitnum = 0;
            bitStruct.nWidth = 3;
            bitStruct.sBitFieldDesc = "Source clock select";
            bitStruct.sAccess = "RW";
            a.aBitFields.Add(bitStruct);

            bitStruct = new aA2BRegBitsstruct();
            bitStruct.aBitField = "PLLEN";
            bitStruct.aBitFieldUID = XmlAttributeUIDVal.PASADTRX_PLL_CTL_S_PLLEN.ToString();
            bitStruct.isPublic = true;
            // PLLEN, PLLON, BYPASS and SL_75pct are single-bit fields at bits 4, 5, 6 and 7.
            bitStruct.nBitnum = 4;
            bitStruct.nWidth = 1;
            bitStruct.sBitFieldDesc = "Phase-locked loop enable";
            bitStruct.sAccess = "RW";
            a.aBitFields.Add(bitStruct);

            bitStruct = new aA2BRegBitsstruct();
            bitStruct.aBitField = "PLLON";
            bitStruct.aBitFieldUID = XmlAttributeUIDVal.PASADTRX_PLL_CTL_S_PLLON.ToString();
            bitStruct.isPublic = true;
            bitStruct.nBitnum = 5;
            bitStruct.nWidth = 1;
            bitStruct.sBitFieldDesc = "Phase-locked loop lock";
            bitStruct.sAccess = "RW";
            a.aBitFields.Add(bitStruct);

            bitStruct = new aA2BRegBitsstruct();
            bitStruct.aBitField = "BYPASS";
            bitStruct.aBitFieldUID = XmlAttributeUIDVal.PASADTRX_PLL_CTL_S_BYPASS.ToString();
            bitStruct.isPublic = true;
            bitStruct.nBitnum = 6;
            bitStruct.nWidth = 1;
            bitStruct.sBitFieldDesc = "Phase-locked loop bypass";
            bitStruct.sAccess = "RW";
            a.aBitFields.Add(bitStruct);

            bitStruct = new aA2BRegBitsstruct();
            bitStruct.aBitField = "SL_75pct";
            bitStruct.aBitFieldUID = XmlAttributeUIDVal.PASADTRX_PLL_CTL_S_SL_75PCT.ToString();
            bitStruct.isPublic = true;
            bitStruct.nBitnum = 7;
            bitStruct.nWidth = 1;
            bitStruct.sBitFieldDesc = "Slow lock 0.75x PLL output frequency";
            bitStruct.sAccess = "RW";
            a.aBitFields.Add(bitStruct);
            // The register is added only after all five of its fields are attached.
            ad2425BitStruct.Add(a);

            // CLKCTL
            aA2BRegsstruct b = new aA2BRegsstruct();
            // Unlike PLL_CTL, this register's UIDs come from CLKCTL_S members without the
            // PASADTRX_ prefix.
            b.aReg = "CLKCTL";
            b.aRegUID = XmlAttributeUIDVal.CLKCTL_S.ToString();
            b.isGrpReq = true;
            b.isReadOnly = false;
            b.nRegAddr = 0x0020;
            b.sRegDesc = "Clock control.";
            b.sRegDoc = "ADAU1761 reference manual, rev. 0, p.59";
            b.sRegNotes = "";

            // Three single-bit fields at bits 0, 1 and 2. No enum elements are attached to them.
            bitStruct = new aA2BRegBitsstruct();
            bitStruct.aBitField = "MCSRCA";
            bitStruct.aBitFieldUID = XmlAttributeUIDVal.CLKCTL_S_MCSRCA.ToString();
            bitStruct.isPublic = true;
            bitStruct.nBitnum = 0;
            bitStruct.nWidth = 1;
            bitStruct.sBitFieldDesc = "MCLK A source";
            bitStruct.sAccess = "RW";
            b.aBitFields.Add(bitStruct);

            bitStruct = new aA2BRegBitsstruct();
            bitStruct.aBitField = "MCOBA";
            bitStruct.aBitFieldUID = XmlAttributeUIDVal.CLKCTL_S_MCOBA.ToString();
            bitStruct.isPublic = true;
            bitStruct.nBitnum = 1;
            bitStruct.nWidth = 1;
            bitStruct.sBitFieldDesc = "MCLK A Output buffer drive";
            bitStruct.sAccess = "RW";
            b.aBitFields.Add(bitStruct);


            bitStruct = new aA2BRegBitsstruct();
            bitStruct.aBitField = "DIOC";
            bitStruct.aBitFieldUID = XmlAttributeUIDVal.CLKCTL_S_DIOC.ToString();
            bitStruct.isPublic = true;
            bitStruct.nBitnum = 2;
            bitStruct.nWidth = 1;
            bitStruct.sBitFieldDesc = "DIOx pins output buffer drive";
            bitStruct.sAccess = "RW";
            b.aBitFields.Add(bitStruct);

            // The list now ends with the CLKCTL entry, after PLL_CTL.
            ad2425BitStruct.Add(b);
        }

        //AD232X
        public void PopulateAD232xBitInfo(ref List<aA2BRegsstruct> ad232xBitStruct)
        {
            // Appends PLL_CTL and CLK_Ctrl descriptions to the caller's list, in that order.
            // Unlike the AD2425 method, CLK_Ctrl's fields carry named enum values.
            aA2BRegsstruct a = new aA2BRegsstruct();
            a.aReg = "PLL_CTL";
            // Register and bit-field UIDs here are literal strings, not
            // XmlAttributeUIDVal.ToString() calls, so renaming enum members does not change them.
            a.aRegUID = "TRX_REG_ADAU1761_PLL_CTL";
            a.isGrpReq = true;
            a.isReadOnly = false;
            a.nRegAddr = 0x0052;
            a.sRegDesc = "PLL control.";
            a.sRegDoc = "ADAU1761 reference manual, rev. 0, p.80";
            a.sRegNotes = "";

            aA2BRegBitsstruct bitStruct;
            bitStruct = new aA2BRegBitsstruct();
            bitStruct.aBitField = "PLL_CLK_Src";
            bitStruct.aBitFieldUID = "TRX_REG_ADAU1761_PLL_CTL_AP_PLL_CTL_PLL_CLK_Src";
            bitStruct.isPublic = true;
            bitStruct.nBitnum = 0;
            bitStruct.nWidth = 1;
            bitStruct.sBitFieldDesc = "If PLL_CLK_SRC = 0";
            bitStruct.sAccess = "RW";
            a.aBitFields.Add(bitStruct);

            bitStruct = new aA2BRegBitsstruct();
            bitStruct.aBitField = "PLLEN";
            bitStruct.aBitFieldUID = "TRX_REG_ADAU1761_AP_PLL_CTL_PLLEN";
            bitStruct.isPublic = true;
            // Fields sit at bits 0, 3, 4 and 5, each one bit wide.
            bitStruct.nBitnum = 3;
            bitStruct.nWidth = 1;
            bitStruct.sBitFieldDesc = "";
            bitStruct.sAccess = "RW";
            a.aBitFields.Add(bitStruct);

            bitStruct = new aA2BRegBitsstruct();
            bitStruct.aBitField = "PLLON";
            bitStruct.aBitFieldUID = "TRX_REG_ADAU1761_AP_PLL_CTL_PLLON";
            bitStruct.isPublic = true;
            bitStruct.nBitnum = 4;
            bitStruct.nWidth = 1;
            bitStruct.sBitFieldDesc = "";
            bitStruct.sAccess = "RW";
            a.aBitFields.Add(bitStruct);

            bitStruct = new aA2BRegBitsstruct();
            bitStruct.aBitField = "PBWD";
            bitStruct.aBitFieldUID = "TRX_REG_ADAU1761_AP_PLL_CTL_PBWD";
            bitStruct.isPublic = true;
            bitStruct.nBitnum = 5;
            bitStruct.nWidth = 1;
            bitStruct.sBitFieldDesc = "";
            bitStruct.sAccess = "RW";
            a.aBitFields.Add(bitStruct);
            ad232xBitStruct.Add(a);

            // CLK_Ctrl | [Clock Control]
            aA2BRegsstruct b = new aA2BRegsstruct();
            b.aReg = "CLK_Ctrl";
            b.aRegUID = XmlAttributeUIDVal.AD2322_CLK_Ctrl.ToString();
            b.isGrpReq = true;
            b.isReadOnly = false;
            b.nRegAddr = 0x003F;
            b.sRegDesc = "Clock control.";
            b.sRegDoc = "ADAU1761 reference manual, rev. 0, p.57";
            b.sRegNotes = "";

            // Each enum element pairs a field value (nEnumVal) with a display name and
            // description. Here value 0 is named Disable clock.
            aEnumElemStruct cc_block;
            cc_block = new aEnumElemStruct();
            cc_block.sName = "Disable clock";
            cc_block.nEnumVal = 0;
            cc_block.nEnumMinVal = 0;
            cc_block.nEnumMaxVal = 0;
            cc_block.isPublic = true;
            cc_block.sEnumDescr = "Disable clock";
            bitStruct = new aA2BRegBitsstruct();
            bitStruct.aBitField = "MCLKA_Buffer_Drive";
            bitStruct.aBitFieldUID = XmlAttributeUIDVal.MCLKA_Buffer_Drive_AD2322.ToString();
            bitStruct.isPublic = true;
            bitStruct.nBitnum = 0;
            bitStruct.nWidth = 1;
            bitStruct.sBitFieldDesc = "MCLKA buffer drive";
            bitStruct.sAccess = "RW";
            bitStruct.aEnumElements.Add(cc_block);
            bitStruct.aEnumElements.Add(cc_block);
            b.aBitFields.Add(bitStruct);

            // The Enable clock element for value 1 is attached through b.aBitFields[0] after the
            // field was already added to the register.
            cc_block = new aEnumElemStruct();
            cc_block.sName = "Enable clock";
            cc_block.nEnumVal = 1;
            cc_block.nEnumMinVal = 0;
            cc_block.nEnumMaxVal = 0;
            cc_block.isPublic = true;
            cc_block.sEnumDescr = "Enable clock";
            // Index 0 is MCLKA_Buffer_Drive only because it was the first field added. Inserting
            // another field before it would attach these elements to the wrong field.
            b.aBitFields[0].aEnumElements.Add(cc_block);
            b.aBitFields[0].aEnumElements.Add(cc_block);

            bitStruct = new aA2BRegBitsstruct();
            bitStruct.aBitField = "MCLKA_ClkDis";
            bitStruct.aBitFieldUID = XmlAttributeUIDVal.MCLKA_ClkDis_AD2322.ToString();
            bitStruct.isPublic = true;
            bitStruct.nBitnum = 1;
            bitStruct.nWidth = 1;
            bitStruct.sBitFieldDesc = "MCLKA clock output-";
            bitStruct.sAccess = "RW";
            cc_block = new aEnumElemStruct();
            cc_block.sName = "Disable clock";
            cc_block.nEnumVal = 0;
            cc_block.nEnumMinVal = 0;
            cc_block.nEnumMaxVal = 0;
            cc_block.isPublic = true;
            cc_block.sEnumDescr = "Disable clock";
            bitStruct.aEnumElements.Add(cc_block);
            bitStruct.aEnumElements.Add(cc_block);
            b.aBitFields.Add(bitStruct);

            // Same pattern as above: value 1 for MCLKA_ClkDis is attached through b.aBitFields[1],
            // which depends on that field being the second one added.
            cc_block = new aEnumElemStruct();
            cc_block.sName = "Enable clock";
            cc_block.nEnumVal = 1;
            cc_block.nEnumMinVal = 0;
            cc_block.nEnumMaxVal = 0;
            cc_block.isPublic = true;
            cc_block.sEnumDescr = "Enable clock";
            b.aBitFields[1].aEnumElements.Add(cc_block);
            b.aBitFields[1].aEnumElements.Add(cc_block);

            bitStruct = new aA2BRegBitsstruct();
            bitStruct.aBitField = "MCLKA_Clk_Src";
            bitStruct.aBitFieldUID = XmlAttributeUIDVal.MCLKA_Clk_Src_AD2322.ToString();
            bitStruct.isPublic = true;
            bitStruct.nBitnum = 2;
            bitStruct.nWidth = 1;
            bitStruct.sBitFieldDesc = "MCLKA source";
            bitStruct.sAccess = "RW";
            // Here both enum values are attached before the field joins the register, so no index
            // into aBitFields is needed.
            cc_block = new aEnumElemStruct();
            cc_block.sName = "Clock_disable";
            cc_block.nEnumVal = 0;
            cc_block.nEnumMinVal = 0;
            cc_block.nEnumMaxVal = 0;
            cc_block.isPublic = true;
            cc_block.sEnumDescr = "Clock_disable";
            bitStruct.aEnumElements.Add(cc_block);
            bitStruct.aEnumElements.Add(cc_block);

            cc_block = new aEnumElemStruct();
            cc_block.sName = "PLL output is source for up to eight digital IO clock drivers.";
            cc_block.nEnumVal = 1;
            cc_block.nEnumMinVal = 0;
            cc_block.nEnumMaxVal = 0;
            cc_block.isPublic = true;
            cc_block.sEnumDescr = "PLL output is source for up to eight digital IO clock drivers.";
            bitStruct.aEnumElements.Add(cc_block);
            bitStruct.aEnumElements.Add(cc_block);
            b.aBitFields.Add(bitStruct);

            // Bit 3 field with no enum elements, so it has no named values.
            bitStruct = new aA2BRegBitsstruct();
            bitStruct.aBitField = "MCLKB_ClkDis";
            bitStruct.aBitFieldUID = XmlAttributeUIDVal.MCLKB_ClkDis_AD2322.ToString();
            bitStruct.isPublic = true;
            bitStruct.nBitnum = 3;
            bitStruct.nWidth = 1;
            bitStruct.sBitFieldDesc = "MCLKA source";
            bitStruct.sAccess = "RW";
            b.aBitFields.Add(bitStruct);

            // CLK_Ctrl ends up with four fields at bits 0 to 3.
            ad232xBitStruct.Add(b);
        }
    }
}
