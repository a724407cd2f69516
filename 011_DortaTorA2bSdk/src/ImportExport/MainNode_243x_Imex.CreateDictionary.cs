/*
 * Builds the lookup used when exporting a 243x-family node. It maps register key strings to the
 * name of the group each register is exported under, with both sides taken from DSDK constants. A
 * fixed set of entries is added for every node, and an IsPlutus check picks the variant for the
 * general-control and I/O-rate entries. Loops generate the per-source and per-channel keys, and
 * further chip checks (IsDemeter, IsChiron, IsIris) append extra registers. The finished
 * dictionary then goes to ExportImportUtility.AddDemeterExportInDic for a last pass. Every
 * insertion uses Add, so a repeated key throws ArgumentException.
 */
using DortaTor.A2bSdk.Utility;
using System;
using System.Collections.Generic;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class MainNode_243x_Imex
    {
        /// <summary>
        /// Fills ExportNodeParam through the ref parameter instead of returning a value, so
        /// whatever the argument held on entry is ignored and replaced. nNode is only asked which
        /// chip it is and is then handed on to the helper at the end.
        /// </summary>
        public static void CreateDictionary(ref Dictionary<String, String> ExportNodeParam, A2bNode.ADI_A2B_NODE nNode)
        {
            // A new instance is created even when the caller passes one in, so entries from an
            // earlier call never carry over. Because the parameter is ref, the caller's variable
            // points at this dictionary from here on. If a later Add throws, the caller is left
            // holding a partly filled table. Keys use the default string comparer, which is
            // ordinal and case-sensitive.
            ExportNodeParam = new Dictionary<String, String>();
            // Entries added for every node start here. Each key is a register key constant and
            // each value is the group it is filed under, and many keys share one value.
            ExportNodeParam.Add(DSDK.addr_AD243X_STCHNG_CNTRL, DSDK.DEV_CTRL);
            ExportNodeParam.Add(DSDK.addr_AD243X_AI_SETUP01, DSDK.BEACON_CONTROL);
            ExportNodeParam.Add(DSDK.addr_AD243X_AI_SETUP02, DSDK.BEACON_DETECT_CTRL);
            ExportNodeParam.Add(DSDK.addr_AD243X_IORATE_SPEED, DSDK.IO_CONTROL);
            // Both branches give BC_CMD, REC_IORATE_CONTROL, I2S_TDM_IORATE_CONTROL_A and
            // PDM_RX_CTL the same values. They differ in three places: BC_CNFG maps to
            // PLUTUS_GENERAL_CONTROL or GENERAL_CONTROL, and I2S_TDM_IORATE_CONTROL_B maps to
            // I2S_TDM_IO_CONTROL or I2S_TDM_IO_CONTROL_B. Only the non-Plutus branch adds the
            // clock-config key.
            if (nNode.IsPlutus())
            {
                ExportNodeParam.Add(DSDK.addr_AD243X_BC_CNFG, DSDK.PLUTUS_GENERAL_CONTROL);
                ExportNodeParam.Add(DSDK.addr_AD243X_BC_CMD, DSDK.COMMAND_CONTROL);
                ExportNodeParam.Add(DSDK.REC_IORATE_CONTROL, DSDK.PLUTUS_I2S_TDM_IO_CONTROL);
                ExportNodeParam.Add(DSDK.I2S_TDM_IORATE_CONTROL_A, DSDK.PDM_SM0_BQ1A);
                ExportNodeParam.Add(DSDK.I2S_TDM_IORATE_CONTROL_B, DSDK.I2S_TDM_IO_CONTROL);
                ExportNodeParam.Add(DSDK.addr_AD243X_PDM_RX_CTL, DSDK.PDM_TDM_CONTROL);
            }
            else
            {
                ExportNodeParam.Add(DSDK.addr_AD243X_BC_CNFG, DSDK.GENERAL_CONTROL);
                ExportNodeParam.Add(DSDK.addr_AD243X_BC_CMD, DSDK.COMMAND_CONTROL);
                // Present only for non-Plutus nodes, so a Plutus node's table has one entry fewer
                // at this point.
                ExportNodeParam.Add(DSDK.addr_AD2430_CLK_CFG, DSDK.CLK_CFG_CONTROL);
                ExportNodeParam.Add(DSDK.REC_IORATE_CONTROL, DSDK.PLUTUS_I2S_TDM_IO_CONTROL);
                ExportNodeParam.Add(DSDK.I2S_TDM_IORATE_CONTROL_A, DSDK.PDM_SM0_BQ1A);
                ExportNodeParam.Add(DSDK.I2S_TDM_IORATE_CONTROL_B, DSDK.I2S_TDM_IO_CONTROL_B);
                ExportNodeParam.Add(DSDK.addr_AD243X_PDM_RX_CTL, DSDK.PDM_TDM_CONTROL);
            }
            // Entries from here to the Demeter check are added for every node, whichever branch
            // ran above.
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_SM0_CHMASK, DSDK.SM0_CHMASK);
            ExportNodeParam.Add(DSDK.addr_AD244X_PDM_SM0_SINC2, DSDK.PDM_SM0_SINC2);
            ExportNodeParam.Add(DSDK.addr_AD244X_PDM_SM0_SINC3, DSDK.PDM_SM0_SINC3);
            ExportNodeParam.Add(DSDK.addr_AD244X_PDM_SM0_POST, DSDK.PDM_SM0_POST);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_SM0_X1_OS, DSDK.PDM_SM0_X1_OS);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_SM0_AUX_OS, DSDK.PDM_SM0_AUX_OS);
            ExportNodeParam.Add(DSDK.addr_AD244X_PDM_SM0_BQ1A, DSDK.PDM_SM0_BQ1A);
            ExportNodeParam.Add(DSDK.addr_AD244X_PDM_SM0_BQ1B, DSDK.PDM_SM0_BQ1B);
            ExportNodeParam.Add(DSDK.addr_AD244X_PDM_SM0_BQ1C, DSDK.PDM_SM0_BQ1C);
            ExportNodeParam.Add(DSDK.addr_AD244X_PDM_SM0_BQ1D, DSDK.PDM_SM0_BQ1D);
            ExportNodeParam.Add(DSDK.addr_AD244X_PDM_SM0_BQ1E, DSDK.PDM_SM0_BQ1E);
            // Generates eight keys by joining the source prefix, the index and PDM_SOURCE_SUFFIX0.
            // For i = 3 the key is addr_AD244X_PDM_SOURCE followed by "3" and then that suffix.
            // All eight are filed under PDM_SOURCE.
            for (int i = 0; i < 8; i++)
                ExportNodeParam.Add(DSDK.addr_AD244X_PDM_SOURCE + i.ToString() + DSDK.PDM_SOURCE_SUFFIX0, DSDK.PDM_SOURCE);
            // From here on most entries reuse a small set of group values, such as PDM_SM0_BQ1A,
            // PDM_EQ_OD_VAL and the PDM_SLOT_* names. The value decides where a register is
            // exported, not what the key is called, so a key named after one register can sit in a
            // group named after another.
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_SM0_BIT, DSDK.PDM_SM0_BQ1A);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_SM1_CHMASK, DSDK.PDM_EQ1_COEFF);
            ExportNodeParam.Add(DSDK.addr_AD244X_PDM_SM1_BQ1D, DSDK.PDM_EQ1_VOLUME);
            ExportNodeParam.Add(DSDK.addr_AD244X_PDM_SM1_BQ1E, DSDK.PDM_SM0_BQ1D);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_SM2_CHMASK, DSDK.PDM_SM0_BIT);
            ExportNodeParam.Add(DSDK.addr_AD244X_PDM_SM2_BQ1D, DSDK.ODZ_DELAY);
            ExportNodeParam.Add(DSDK.addr_AD244X_PDM_SM2_BQ1E, DSDK.PDM_SM_ODZ_CTL);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_SM2_BIT, DSDK.PDM_SM_ODZ_CTL);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_SM3_CHMASK, DSDK.PDM_EQ_OD_VAL);
            ExportNodeParam.Add(DSDK.addr_AD244X_PDM_SM3_SINC2, DSDK.PDM_EQ_OD_VAL);
            ExportNodeParam.Add(DSDK.addr_AD244X_PDM_SM3_SINC3, DSDK.PDM_SM0_BQ1A);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_SM3_X1_OS, DSDK.PDM_SM0_BQ1A);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_SM3_AUX_OS, DSDK.PDM_EQ_OD_VAL);
            ExportNodeParam.Add(DSDK.addr_AD244X_PDM_SM3_BQ1A, DSDK.PDM_EQ_OD_VAL);
            ExportNodeParam.Add(DSDK.addr_AD244X_PDM_SM3_BQ1B, DSDK.ODZ_DELAY);
            ExportNodeParam.Add(DSDK.addr_AD244X_PDM_SM3_BQ1C, DSDK.USER_EFUSE_CTRL);
            ExportNodeParam.Add(DSDK.addr_AD244X_PDM_SM3_BQ1D, DSDK.USER_EFUSE_DATA);
            ExportNodeParam.Add(DSDK.addr_AD244X_PDM_SM3_BQ1E, DSDK.PDM_SM0_BQ1A);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_SM3_BIT, DSDK.PDM_SM0_BQ1A);
            ExportNodeParam.Add(DSDK.addr_AD244X_PDM_MASTER_BIQUAD, DSDK.PLUTUS_CLKCFG);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_EQ1_COEFF_A22, DSDK.PLUTUS_TESTCFG);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_EQ1_VOLUME_CNTRL, DSDK.PDM_EQ_OD_VAL);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_SM0_BQ1A_ADDR2, DSDK.PDM_SM0_BQ1A);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_SM0_BQ1B_ADDR2, DSDK.PDM_EQ_OD_VAL);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_SM0_BQ1C_ADDR2, DSDK.PDM_SM0_BQ1A);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_SM0_BQ1D_ADDR2, DSDK.PDM_BQ_ADDR2_VAL);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_SM0_BQ1E_ADDR2, DSDK.PDM_BQ_ADDR2_VAL);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_SM3_BQ1D_ADDR2, DSDK.PDM_BQ_ADDR2_VAL);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_SM3_BQ1E_ADDR2, DSDK.PDM_BQ_ADDR2_VAL);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_EQ1_COEFF_A20, DSDK.PDM_BQ_ADDR2_VAL);
            // These EQ2 coefficient keys, and the _OD and channel keys that follow, cycle through
            // PDM_SLOT_CTL, PDM_SLOT_CFG, PDM_SM_ODZ_CTL and PDM_SLOT_OFS. Moving or inserting a
            // line here changes which group a register lands in.
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_EQ2_VOLUME_CNTRL, DSDK.PDM_SLOT_CTL);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_EQ2_COEFF_B22, DSDK.PDM_SLOT_CFG);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_EQ2_COEFF_B21, DSDK.PDM_SM_ODZ_CTL);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_EQ2_COEFF_B20, DSDK.PDM_SLOT_OFS);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_EQ2_COEFF_A22, DSDK.PDM_SLOT_CTL);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_EQ2_COEFF_A21, DSDK.PDM_SLOT_CFG);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_EQ2_COEFF_A20, DSDK.PDM_SM_ODZ_CTL);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_SM0_ODZ_CTL, DSDK.PDM_SLOT_OFS);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_SM3_ODZ_CTL, DSDK.PDM_SLOT_CTL);
            ExportNodeParam.Add(DSDK.addr_AD2428_ODZ_DELAY, DSDK.PDM_SLOT_CFG);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_EQ1_COEFF_A22_OD, DSDK.PDM_SM_ODZ_CTL);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_EQ1_VOLUME_CNTRL_OD, DSDK.PDM_SLOT_OFS);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_EQ1_COEFF_A20_OD, DSDK.PDM_SLOT_CTL);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_EQ2_VOLUME_CNTRL_OD, DSDK.PDM_SLOT_CFG);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_EQ2_COEFF_B22_OD, DSDK.PDM_SM_ODZ_CTL);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_EQ2_COEFF_B21_OD, DSDK.PDM_SLOT_OFS);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_EQ2_COEFF_B20_OD, DSDK.PDM_SLOT_CTL);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_EQ2_COEFF_A22_OD, DSDK.PDM_SLOT_CFG);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_EQ2_COEFF_A21_OD, DSDK.PDM_SM_ODZ_CTL);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_EQ2_COEFF_A20_OD, DSDK.PDM_SLOT_OFS);
            ExportNodeParam.Add(DSDK.addr_AD243X_USER_EFUSE_CTRL, DSDK.PDM_SLOT_CTL);
            ExportNodeParam.Add(DSDK.addr_AD243X_USER_EFUSE_DATA, DSDK.PDM_SLOT_CFG);
            ExportNodeParam.Add(DSDK.addr_AD2428_CLKCFG, DSDK.PDM_SM_ODZ_CTL);
            ExportNodeParam.Add(DSDK.addr_AD243X_TESTCFG, DSDK.PDM_SLOT_OFS);
            ExportNodeParam.Add(DSDK.addr_AD243X_PDM_CH6_CTL, DSDK.PDM_SLOT_CTL);
            ExportNodeParam.Add(DSDK.addr_AD243X_PDM_CH6_CFG, DSDK.PDM_SLOT_CFG);
            ExportNodeParam.Add(DSDK.addr_AD243X_PDM_CH6_ODZ, DSDK.PDM_SM_ODZ_CTL);
            ExportNodeParam.Add(DSDK.addr_AD243X_PDM_CH6_OFS, DSDK.PDM_SLOT_OFS);
            ExportNodeParam.Add(DSDK.addr_AD243X_PDM_CH7_CTL, DSDK.PDM_SLOT_CTL);
            ExportNodeParam.Add(DSDK.addr_AD243X_PDM_CH7_CFG, DSDK.PDM_SLOT_CFG);
            ExportNodeParam.Add(DSDK.addr_AD243X_PDM_CH7_ODZ, DSDK.PDM_SM_ODZ_CTL);
            ExportNodeParam.Add(DSDK.addr_AD243X_PDM_CH7_OFS, DSDK.PDM_SLOT_OFS);
            ExportNodeParam.Add(DSDK.addr_AD243X_PDM_MSTR_CTL, DSDK.PDM_MASTER_VAL);
            ExportNodeParam.Add(DSDK.addr_AD243X_PDM_MSTR_ODZ, DSDK.PDM_SM_ODZ_CTL);
            ExportNodeParam.Add(DSDK.addr_AD243X_PDM_MSTR_SLOT, DSDK.PDM_SLOT_CTL);
            // The low and high halves of the tone gain are both filed under PDM_TONE_GAIN, so they
            // are exported together.
            ExportNodeParam.Add(DSDK.addr_AD243X_TONE_GAIN_L, DSDK.PDM_TONE_GAIN);
            ExportNodeParam.Add(DSDK.addr_AD243X_TONE_GAIN_H, DSDK.PDM_TONE_GAIN);
            ExportNodeParam.Add(DSDK.addr_AD243X_TONE_CFG, DSDK.PDM_EQ_OD_VAL);
            ExportNodeParam.Add(DSDK.addr_AD243X_TONE_FREQ, DSDK.PDM_TONE_FREQ);
            ExportNodeParam.Add(DSDK.addr_AD243X_TONE_CFG1, DSDK.PDM_EQ_OD_VAL);
            ExportNodeParam.Add(DSDK.addr_AD243X_TONE_CFG2, DSDK.PDM_EQ_OD_VAL);
            ExportNodeParam.Add(DSDK.addr_AD243X_TONE_CFG3, DSDK.PDM_EQ_OD_VAL);
            ExportNodeParam.Add(DSDK.addr_AD243X_TONE_CFG4, DSDK.PDM_EQ_OD_VAL);
            ExportNodeParam.Add(DSDK.addr_AD243X_TONE_MODE, DSDK.PDM_TONE_MODE);
            ExportNodeParam.Add(DSDK.addr_AD243X_PDM_CTL, DSDK.PDM_CTL_VAL);
            // The nineteen EQ coefficient keys, numbered 0 through 18, all share PDM_EQ_COEFF_VAL.
            ExportNodeParam.Add(DSDK.addr_AD243X_PDM_EQ_COEFF_0, DSDK.PDM_EQ_COEFF_VAL);
            ExportNodeParam.Add(DSDK.addr_AD243X_PDM_EQ_COEFF_1, DSDK.PDM_EQ_COEFF_VAL);
            ExportNodeParam.Add(DSDK.addr_AD243X_PDM_EQ_COEFF_2, DSDK.PDM_EQ_COEFF_VAL);
            ExportNodeParam.Add(DSDK.addr_AD243X_PDM_EQ_COEFF_3, DSDK.PDM_EQ_COEFF_VAL);
            ExportNodeParam.Add(DSDK.addr_AD243X_PDM_EQ_COEFF_4, DSDK.PDM_EQ_COEFF_VAL);
            ExportNodeParam.Add(DSDK.addr_AD243X_PDM_EQ_COEFF_5, DSDK.PDM_EQ_COEFF_VAL);
            ExportNodeParam.Add(DSDK.addr_AD243X_PDM_EQ_COEFF_6, DSDK.PDM_EQ_COEFF_VAL);
            ExportNodeParam.Add(DSDK.addr_AD243X_PDM_EQ_COEFF_7, DSDK.PDM_EQ_COEFF_VAL);
            ExportNodeParam.Add(DSDK.addr_AD243X_PDM_EQ_COEFF_8, DSDK.PDM_EQ_COEFF_VAL);
            ExportNodeParam.Add(DSDK.addr_AD243X_PDM_EQ_COEFF_9, DSDK.PDM_EQ_COEFF_VAL);
            ExportNodeParam.Add(DSDK.addr_AD243X_PDM_EQ_COEFF_10, DSDK.PDM_EQ_COEFF_VAL);
            ExportNodeParam.Add(DSDK.addr_AD243X_PDM_EQ_COEFF_11, DSDK.PDM_EQ_COEFF_VAL);
            ExportNodeParam.Add(DSDK.addr_AD243X_PDM_EQ_COEFF_12, DSDK.PDM_EQ_COEFF_VAL);
            ExportNodeParam.Add(DSDK.addr_AD243X_PDM_EQ_COEFF_13, DSDK.PDM_EQ_COEFF_VAL);
            ExportNodeParam.Add(DSDK.addr_AD243X_PDM_EQ_COEFF_14, DSDK.PDM_EQ_COEFF_VAL);
            ExportNodeParam.Add(DSDK.addr_AD243X_PDM_EQ_COEFF_15, DSDK.PDM_EQ_COEFF_VAL);
            ExportNodeParam.Add(DSDK.addr_AD243X_PDM_EQ_COEFF_16, DSDK.PDM_EQ_COEFF_VAL);
            ExportNodeParam.Add(DSDK.addr_AD243X_PDM_EQ_COEFF_17, DSDK.PDM_EQ_COEFF_VAL);
            ExportNodeParam.Add(DSDK.addr_AD243X_PDM_EQ_COEFF_18, DSDK.PDM_EQ_COEFF_VAL);
            // The nested loop adds 8 × (2 + 8) = 80 entries. Each channel i gets two
            // channel-source keys, one plain and one ending in PDM_SOURCE_SUFFIX1, both under
            // PDM_SLOT_CTL. It then gets eight master-source keys for j = 0 to 7.
            for (int i = 0; i < 8; i++)
            {
                ExportNodeParam.Add(DSDK.PDM_CH_SOURCE + i.ToString(), DSDK.PDM_SLOT_CTL);
                ExportNodeParam.Add(DSDK.PDM_CH_SOURCE + i.ToString() + DSDK.PDM_SOURCE_SUFFIX1, DSDK.PDM_SLOT_CTL);
                // For i = 2 and j = 5 the key is addr_AD244X_PDM_SOURCE + "2" +
                // PDM_MSTR_SOURCE_SUFFIX + "5". These keys share their prefix with the keys built
                // at the first source loop, so the two suffix constants must keep every generated
                // key distinct, or Add throws.
                for (int j = 0; j < 8; j++)
                    ExportNodeParam.Add(DSDK.addr_AD244X_PDM_SOURCE + i.ToString() + DSDK.PDM_MSTR_SOURCE_SUFFIX + j.ToString(), DSDK.PDM_MSTR_SOURCE_VAL);
            }
            // Tone-capture entries for two capture units. Each unit has a control array under
            // PDM_TONE_CONTROL and a frequency count split into low and high keys, with the high
            // half under PDM_EQ_OD_VAL.
            ExportNodeParam.Add(DSDK.addr_AD243X_TN_CAP_1_CTLARRY, DSDK.PDM_TONE_CONTROL);
            ExportNodeParam.Add(DSDK.addr_AD243X_TN_CAP_1_FREQCNT_L, DSDK.PDM_TONE_CONTROL);
            ExportNodeParam.Add(DSDK.addr_AD243X_TN_CAP_1_FREQCNT_H, DSDK.PDM_EQ_OD_VAL);
            ExportNodeParam.Add(DSDK.addr_AD243X_TN_CAP_2_CTLARRY, DSDK.PDM_TONE_CONTROL);
            ExportNodeParam.Add(DSDK.addr_AD243X_TN_CAP_2_FREQCNT_L, DSDK.PDM_TONE_CONTROL);
            ExportNodeParam.Add(DSDK.addr_AD243X_TN_CAP_2_FREQCNT_H, DSDK.PDM_EQ_OD_VAL);
            // The tone-generator control register is filed under the same PDM_TDM_CONTROL group
            // used for PDM_RX_CTL in both branches above.
            ExportNodeParam.Add(DSDK.addr_AD2428_TONEGEN_CTL, DSDK.PDM_TDM_CONTROL);
            ExportNodeParam.Add(DSDK.addr_AD2428_TONEGEN_A100D, DSDK.PDM_SM0_BQ1A);
            // These are the _OD forms of the ADDR2 biquad keys added earlier, and all of them go
            // under PDM_SM0_BQ1A.
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_SM0_BQ1A_ADDR2_OD, DSDK.PDM_SM0_BQ1A);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_SM0_BQ1B_ADDR2_OD, DSDK.PDM_SM0_BQ1A);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_SM0_BQ1C_ADDR2_OD, DSDK.PDM_SM0_BQ1A);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_SM0_BQ1D_ADDR2_OD, DSDK.PDM_SM0_BQ1A);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_SM0_BQ1E_ADDR2_OD, DSDK.PDM_SM0_BQ1A);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_SM3_BQ1D_ADDR2_OD, DSDK.PDM_SM0_BQ1A);
            ExportNodeParam.Add(DSDK.addr_AD2428_PDM_SM3_BQ1E_ADDR2_OD, DSDK.PDM_SM0_BQ1A);

            // Demeter nodes add three tone-capture-2 biquad keys, all under BEACON_CONTROL, on top
            // of everything above.
            if (nNode.IsDemeter())
            {
                ExportNodeParam.Add(DSDK.addr_AD243X_TN_CAP_2_BQ_A1_HI, DSDK.BEACON_CONTROL);
                ExportNodeParam.Add(DSDK.addr_AD243X_TN_CAP_2_BQ_A1_LO, DSDK.BEACON_CONTROL);
                ExportNodeParam.Add(DSDK.addr_AD243X_TN_CAP_2_BQ_IO_Addr_1, DSDK.BEACON_CONTROL);
            }
            // Chiron or Iris nodes add one I2C DIO key. This check does not depend on the Plutus
            // or Demeter checks, so a node that matches several of them gets all of their entries.
            if (nNode.IsChiron() || nNode.IsIris())
            {
                ExportNodeParam.Add(DSDK.addr_AD2428_I2C_DIO00_IO, DSDK.PDM_SM0_BQ1A);
            }
            // Runs last and receives the complete table by ref together with the node, so any
            // Demeter-specific handling in the helper sees every entry added above. It must be
            // called after those entries exist.
            Utility.ExportImportUtility.AddDemeterExportInDic(ref ExportNodeParam, nNode);
        }
    }
}
