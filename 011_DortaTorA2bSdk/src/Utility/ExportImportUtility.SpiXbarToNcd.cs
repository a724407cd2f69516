/*
 * Translates a node's SPI, data-tunnel and crossbar register values into two outputs at once: a
 * settings object or byte list passed by ref, and a string map keyed by Constants names for
 * export. Each method reads register fields through ADI_A2B_REG_UTILITY.GetRegfield or by
 * reflection over the node's register objects. It stores the raw number, then writes a display
 * string into ExportNodeParam. The methods share no state beyond the node they read and the map
 * they write. Assigning through the dictionary indexer overwrites any earlier entry with the same
 * key, so repeated calls replace values instead of failing.
 */
using System;
using System.Collections.Generic;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.RegModel;


namespace DortaTor.A2bSdk.Utility
{
    public static partial class ExportImportUtility
    {
        /// <summary>
        /// Fills oSpiSettings field by field from the node's SPI and data-tunnel register copies
        /// and mirrors each value into ExportNodeParam. Numeric fields are exported as
        /// Constants.AppXML_ClkDivFactor followed by the decimal value. Flag fields become
        /// CONDITION_FALSE for zero and CONDITION_TRUE for anything else. Nothing is written back
        /// to the node.
        /// </summary>
        public static void PopulateSpiSettingsToNCD(ADI_A2B_NODE nNode, ref A2B_SPI_SETTINGS oSpiSettings, ref System.Collections.Generic.Dictionary<string, string> ExportNodeParam)
        {
            //populate general SPI settings
            oSpiSettings.nSPIMode = (byte)(ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nSpiRegister.nREG_A2B_SPICFG, 3u, 0u)); //BITM_A2B_SPICFG_ME 
            // These three flags come from SPIPINCFG and are used only to decide whether the
            // slave-select 0 entry is exported below.
            bool bSpimEn = false;
            bool bSpimEn1 = false;
            bool bSpimEn2 = false;
            bSpimEn = Convert.ToBoolean((ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nSpiRegister.nREG_A2B_SPIPINCFG, 16u, 4u)));
            bSpimEn2 = Convert.ToBoolean((ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nSpiRegister.nREG_A2B_SPIPINCFG, 64u, 6u)));
            bSpimEn1 = Convert.ToBoolean((ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nSpiRegister.nREG_A2B_SPIPINCFG, 32u, 32u)));
            // Mode 0 maps to the slave string and 1 to master; any other value, for example 2 or
            // 3, is exported as disabled while the raw number still stays in nSPIMode.
            switch (oSpiSettings.nSPIMode)
            {
                case 0:
                    ExportNodeParam[Constants.SPI_MODE] = Constants.AppXML_SPIMode_Slave;
                    break;
                case 1:
                    ExportNodeParam[Constants.SPI_MODE] = Constants.AppXML_SPIMode_Master;
                    break;
                default:
                    ExportNodeParam[Constants.SPI_MODE] = Constants.AppXML_SPIMode_Disable;
                    break;
            }
            oSpiSettings.nCPOL = (byte)(ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nSpiRegister.nREG_A2B_SPICFG, 16u, 4u));
            // A CPOL of zero exports the rise string; any nonzero value exports the fall string.
            ExportNodeParam[Constants.CPOL] = (Convert.ToBoolean(oSpiSettings.nCPOL == 0)) ? (Constants.AppXML_CPOL_Rise) : (Constants.AppXML_CPOL_Fall);
            oSpiSettings.nCPHA = (byte)ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nSpiRegister.nREG_A2B_SPICFG, 8u, 3u);
            // CPHA follows the same rule: zero gives lead, nonzero gives lag.
            ExportNodeParam[Constants.CPHA] = (Convert.ToBoolean(oSpiSettings.nCPHA == 0)) ? (Constants.AppXML_CPHA_Lead) : (Constants.AppXML_CPHA_Lag);
            oSpiSettings.nClkDivFactor = (byte)(ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nSpiRegister.nREG_A2B_SPICKDIV, 63u, 0u));
            ExportNodeParam[Constants.SPI_CLKDIV] = Constants.AppXML_ClkDivFactor + $"{oSpiSettings.nClkDivFactor}";

            // The slave-select 2 and 1 enables are exported as numbers here regardless of the SPI
            // mode chosen above.
            oSpiSettings.nMstrSS2En = (byte)(ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nSpiRegister.nREG_A2B_SPIPINCFG, 64u, 6u));
            ExportNodeParam[Constants.SPI_MSTRSS2_EN] = Constants.AppXML_ClkDivFactor + $"{oSpiSettings.nMstrSS2En}";
            oSpiSettings.nMstrSS1En = (byte)(ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nSpiRegister.nREG_A2B_SPIPINCFG, 32u, 5u));
            ExportNodeParam[Constants.SPI_MSTRSS1_EN] = Constants.AppXML_ClkDivFactor + $"{oSpiSettings.nMstrSS1En}";

            // Slave-select 0 is reported as ignored only in mode 0, and only when bSpimEn is set
            // or all three pin flags are clear. In every other case, including modes 1 and above,
            // its field is read and exported. On the ignored path nMstrSS0En is not assigned, so
            // it keeps whatever value the caller's settings already held.
            if (
                (oSpiSettings.nSPIMode == 0)
                &&
                (bSpimEn || (!bSpimEn && !bSpimEn1 && !bSpimEn2))
               )
            {
                ExportNodeParam[Constants.SPI_MSTRSS0_EN] = Constants.AppXML_Ignore;
            }
            else
            {
                oSpiSettings.nMstrSS0En = (byte)(ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nSpiRegister.nREG_A2B_SPIPINCFG, 16u, 4u));
                ExportNodeParam[Constants.SPI_MSTRSS0_EN] = Constants.AppXML_ClkDivFactor + $"{oSpiSettings.nMstrSS0En}";
            }

            // GPIO select and GPIO enable are both read from SPIPINCFG, the same register the
            // slave-select flags come from.
            oSpiSettings.nGpioSelect = (byte)(ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nSpiRegister.nREG_A2B_SPIPINCFG, 7u, 0u));
            ExportNodeParam[Constants.SPI_GPIO_MASK] = Constants.AppXML_ClkDivFactor + $"{oSpiSettings.nGpioSelect}";
            oSpiSettings.nGpioEn = (byte)(ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nSpiRegister.nREG_A2B_SPIPINCFG, 8u, 3u));
            ExportNodeParam[Constants.SPI_GPIO_EN] = Constants.AppXML_ClkDivFactor + $"{oSpiSettings.nGpioEn}";

            oSpiSettings.nFDSlaveSel = (byte)(ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nSpiRegister.nREG_A2B_SPICFG, 192u, 6u));
            ExportNodeParam[Constants.SPI_FDSLAVE_SS] = Constants.AppXML_ClkDivFactor + $"{oSpiSettings.nFDSlaveSel}";
            // SPIFDSIZE is taken whole rather than through GetRegfield, and the byte cast keeps
            // only its low eight bits, so 0x1A3 would become 0xA3, exported as 163.
            oSpiSettings.nFDSize = (byte)(nNode.oProperties.nSpiRegister.nREG_A2B_SPIFDSIZE);
            ExportNodeParam[Constants.SPI_FDSLAVE_SIZE] = Constants.AppXML_ClkDivFactor + $"{oSpiSettings.nFDSize}";
            oSpiSettings.nFDTargetNode = (byte)(ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nSpiRegister.nREG_A2B_SPIFDTARG, 15u, 0u));
            ExportNodeParam[Constants.SPI_FDSLAVE_TARG_NODE] = Constants.AppXML_ClkDivFactor + $"{oSpiSettings.nFDTargetNode}";
            oSpiSettings.nTargetSSel = (byte)(ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nSpiRegister.nREG_A2B_SPIFDTARG, 192u, 6u));
            ExportNodeParam[Constants.SPI_FDSLAVE_TARG_SS] = Constants.AppXML_ClkDivFactor + $"{oSpiSettings.nTargetSSel}";
            // Clock-stretch enable comes from SPICFG like mode, CPOL and CPHA, but is exported as
            // a true/false condition rather than a number.
            oSpiSettings.bFDClkStretchEn = (byte)(ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nSpiRegister.nREG_A2B_SPICFG, 32u, 5u));
            ExportNodeParam[Constants.SPI_FDSLAVE_TARG_FDCLKSTR_ENABLE] = (oSpiSettings.bFDClkStretchEn == 0) ? Constants.CONDITION_FALSE : Constants.CONDITION_TRUE;

            // Each SPIMSK flag below is read, stored in oSpiIntSettings and exported the same way,
            // with zero giving CONDITION_FALSE and any nonzero field CONDITION_TRUE.
            oSpiSettings.oSpiIntSettings.bFifoUnderflow = (byte)ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nSpiRegister.nREG_A2B_SPIMSK, 64u, 6u);
            ExportNodeParam[Constants.SPI_UNDERFLOW_INTR_EN] = oSpiSettings.oSpiIntSettings.bFifoUnderflow == 0 ? Constants.CONDITION_FALSE : Constants.CONDITION_TRUE;
            oSpiSettings.oSpiIntSettings.bFifoOverflow = (byte)ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nSpiRegister.nREG_A2B_SPIMSK, 32u, 5u);
            ExportNodeParam[Constants.SPI_OVERFLOW_INTR_EN] = oSpiSettings.oSpiIntSettings.bFifoOverflow == 0 ? Constants.CONDITION_FALSE : Constants.CONDITION_TRUE;
            oSpiSettings.oSpiIntSettings.bBadCommand = (byte)ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nSpiRegister.nREG_A2B_SPIMSK, 16u, 4u);
            ExportNodeParam[Constants.SPI_BADCMD_INTR_EN] = oSpiSettings.oSpiIntSettings.bBadCommand == 0 ? Constants.CONDITION_FALSE : Constants.CONDITION_TRUE;
            oSpiSettings.oSpiIntSettings.bDataTunnel = (byte)ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nSpiRegister.nREG_A2B_SPIMSK, 8u, 3u);
            ExportNodeParam[Constants.SPI_DATATUNNEL_INTR_EN] = oSpiSettings.oSpiIntSettings.bDataTunnel == 0 ? Constants.CONDITION_FALSE : Constants.CONDITION_TRUE;
            oSpiSettings.oSpiIntSettings.bSpiRemoteI2cAccess = (byte)ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nSpiRegister.nREG_A2B_SPIMSK, 4u, 2u);
            ExportNodeParam[Constants.SPI_REMOTE_I2C_INTR_EN] = oSpiSettings.oSpiIntSettings.bSpiRemoteI2cAccess == 0 ? Constants.CONDITION_FALSE : Constants.CONDITION_TRUE;
            oSpiSettings.oSpiIntSettings.bSpiRemoteRegAccess = (byte)ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nSpiRegister.nREG_A2B_SPIMSK, 2u, 1u);
            ExportNodeParam[Constants.SPI_REMOTE_REG_ACCESS_INTR_EN] = oSpiSettings.oSpiIntSettings.bSpiRemoteRegAccess == 0 ? Constants.CONDITION_FALSE : Constants.CONDITION_TRUE;
            oSpiSettings.oSpiIntSettings.bSpiDone = (byte)ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nSpiRegister.nREG_A2B_SPIMSK, 1u, 0u);
            ExportNodeParam[Constants.SPI_DONE_INTR_EN] = oSpiSettings.oSpiIntSettings.bSpiDone == 0 ? Constants.CONDITION_FALSE : Constants.CONDITION_TRUE;

            //populate Data tunnel settings
            oSpiSettings.bDTEnable = (byte)(ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nDataTunlRegister.nREG_A2B_DTCFG, 1u, 0u));
            ExportNodeParam[Constants.SPI_DATATUNNEL_EN] = (oSpiSettings.bDTEnable == 0) ? Constants.CONDITION_FALSE : Constants.CONDITION_TRUE;
            //Data Tunnel Ownership
            if (ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nSpiRegister.nREG_A2B_SPICFG, 4u, 2u) == 1)
            {
                // Owner is chosen only when the SPICFG field reads exactly 1; any other value
                // falls to the responder branch.
                oSpiSettings.eTunnelOwnership = A2B_DT_OWNERSHIP.DT_OWNER;
                ExportNodeParam[Constants.DATATUNNEL_OWNERSHIP] = Constants.AppXML_DT_OWNER_OWNER;
            }
            else
            {
                oSpiSettings.eTunnelOwnership = A2B_DT_OWNERSHIP.DT_RESPONDER;
                ExportNodeParam[Constants.DATATUNNEL_OWNERSHIP] = Constants.AppXML_DT_OWNER_RESPONDER;
            }
            //Data Tunnel Position
            if (ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nDataTunlRegister.nREG_A2B_DTCFG, 2u, 1u) == 1)
            {
                // The first DTCFG position field is tested before the second, so if both read 1
                // the position is FIRST. The position falls to MIDDLE only when neither field
                // reads 1.
                oSpiSettings.eTunnelPos = A2B_DT_POS.DT_POS_FIRST;
                ExportNodeParam[Constants.DATATUNNEL_POSITION] = Constants.AppXML_DT_POS_FIRST;
            }
            else if (ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nDataTunlRegister.nREG_A2B_DTCFG, 4u, 2u) == 1)
            {
                oSpiSettings.eTunnelPos = A2B_DT_POS.DT_POS_LAST;
                ExportNodeParam[Constants.DATATUNNEL_POSITION] = Constants.AppXML_DT_POS_LAST;
            }
            else
            {
                oSpiSettings.eTunnelPos = A2B_DT_POS.DT_POS_MIDDLE;
                ExportNodeParam[Constants.DATATUNNEL_POSITION] = Constants.AppXML_DT_POS_MIDDLE;
            }
            // Downstream and upstream slot counts come from the same DTSLOTS register through
            // different mask and shift pairs, 15/0 and 240/4.
            oSpiSettings.nDTDwnstrmSlots = (byte)(ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nDataTunlRegister.nREG_A2B_DTSLOTS, 15u, 0u));
            ExportNodeParam[Constants.DATATUNNEL_DS_SLOTS] = Constants.AppXML_ClkDivFactor + $"{oSpiSettings.nDTDwnstrmSlots}";
            oSpiSettings.nDTUpstrmSlots = (byte)(ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nDataTunlRegister.nREG_A2B_DTSLOTS, 240u, 4u));
            ExportNodeParam[Constants.DATATUNNEL_US_SLOTS] = Constants.AppXML_ClkDivFactor + $"{oSpiSettings.nDTUpstrmSlots}";
            oSpiSettings.nDTDwnstrmOffset = (byte)(ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nDataTunlRegister.nREG_A2B_DTDNOFFS, 31u, 0u));
            ExportNodeParam[Constants.DATATUNNEL_DS_OFFSET] = Constants.AppXML_ClkDivFactor + $"{oSpiSettings.nDTDwnstrmOffset}";
            oSpiSettings.nDTUpstrmOffset = (byte)(ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nDataTunlRegister.nREG_A2B_DTUPOFFS, 31u, 0u));
            ExportNodeParam[Constants.DATATUNNEL_US_OFFSET] = Constants.AppXML_ClkDivFactor + $"{oSpiSettings.nDTUpstrmOffset}";
        }

        /// <summary>
        /// Reads 32 consecutive crossbar registers starting at address 0xC0, so 0xC0 through 0xDF.
        /// The low byte of each goes into anTxXbarSettings and into the map under
        /// SPI_DATATUNNEL_TXXBAR_SLOTS plus the loop index; index 5, for example, gets the key
        /// ending in "5". The list is appended to, not cleared, so a reused list keeps earlier
        /// entries ahead of these.
        /// </summary>
        public static void PopulateTxXbarSettingsToNCD(ADI_A2B_NODE nNode, ref List<byte> anTxXbarSettings, ref System.Collections.Generic.Dictionary<string, string> ExportNodeParam)
        {
            UInt32 nA2BRegAddr = 0x000000c0;
            for (UInt32 nRegIter = 0; nRegIter < 32; nRegIter++)
            {
                //Index into the register map for tx xbar register. Index from nA2BRegAddr
                string sRegFieldName = "nREG_" + nNode.aA2BAddrRegValMap[nA2BRegAddr + nRegIter].sRegName;
                // The register name from aA2BAddrRegValMap, prefixed with nREG_, must match a
                // public instance field on the nTxXbarRegister object; otherwise GetField returns
                // null and the GetValue call throws. The boxed result is unboxed as ushort, so
                // that field must be of type ushort or the cast throws InvalidCastException.
                var oRegInst = nNode.oProperties.nTxXbarRegister.GetType().GetField(sRegFieldName).GetValue(nNode.oProperties.nTxXbarRegister);
                //save this register field value in the list
                anTxXbarSettings.Add((byte)((ushort)oRegInst & 0xff));
                //add the value to the exportparam map
                ExportNodeParam[Constants.SPI_DATATUNNEL_TXXBAR_SLOTS + nRegIter.ToString()] = Constants.AppXML_ClkDivFactor + $"{(ushort)oRegInst & 0xff}";
            }
        }

        /// <summary>
        /// Follows the Tx version's pattern but covers 8 registers from 0xB8 to 0xBF, reading
        /// fields of nRxXbarRegister and keying the map with SPI_DATATUNNEL_RXXBAR_SLOTS plus an
        /// index from 0 to 7.
        /// </summary>
        public static void PopulateRxXbarSettingsToNCD(ADI_A2B_NODE nNode, ref List<byte> anRxXbarSettings, ref System.Collections.Generic.Dictionary<string, string> ExportNodeParam)
        {
            UInt32 nA2BRegAddr = 0x000000b8;
            for (UInt32 nRegIter = 0; nRegIter < 8; nRegIter++)
            {
                //Index into the register map for rx xbar register. Index from nA2BRegAddr
                string sRegFieldName = "nREG_" + nNode.aA2BAddrRegValMap[nA2BRegAddr + nRegIter].sRegName;
                // The same name-matching and ushort unboxing rules as the Tx loop apply here. The
                // & 0xff keeps only the low byte, so 0x0105 becomes 5.
                var oRegInst = nNode.oProperties.nRxXbarRegister.GetType().GetField(sRegFieldName).GetValue(nNode.oProperties.nRxXbarRegister);
                //save this register field value in the list
                anRxXbarSettings.Add((byte)((ushort)(oRegInst) & 0xff));
                //add the value to the exportparam map
                ExportNodeParam[Constants.SPI_DATATUNNEL_RXXBAR_SLOTS + nRegIter.ToString()] = Constants.AppXML_ClkDivFactor + $"{((ushort)oRegInst & 0xff)}";
            }
        }
    }
}
