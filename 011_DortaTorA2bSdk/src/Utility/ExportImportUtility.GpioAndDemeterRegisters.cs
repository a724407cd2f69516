using System;
using System.Collections.Generic;
using System.Globalization;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.RegModel;

namespace DortaTor.A2bSdk.Utility
{
    public static partial class ExportImportUtility
    {
        /// <summary>
        /// Caption of the tunnel import messages.
        /// </summary>
        private const string strMsg = "Tunnel Import";

        /// <summary>
        /// The default name of a node from its chain and daisy-chain position: "MainNode" or
        /// "SubNode2", prefixed with "Chain1_" on chains other than 0.
        /// </summary>
        public static string ConvertNumbersToNodeNames(int nChain, int nDaisyIndex)
        {
            string sName = nDaisyIndex < 0 ? "MainNode" : "SubNode" + nDaisyIndex.ToString();
            return nChain == 0 ? sName : "Chain" + nChain.ToString() + "_" + sName;
        }

        /// <summary>
        /// Reads the GPIO data, output-enable and input-enable registers from the parsed map, each
        /// keyed by its register name with a hex value ("0x1F").
        /// </summary>
        private static void ExportGpioRegisters(Dictionary<string, string> map2ParsedData, ref ADI_A2B_NODE curNode)
        {
            curNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT = ushort.Parse(map2ParsedData["GPIODAT"].Substring(2), NumberStyles.HexNumber);
            curNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN = ushort.Parse(map2ParsedData["GPIOOEN"].Substring(2), NumberStyles.HexNumber);
            curNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN = ushort.Parse(map2ParsedData["GPIOIEN"].Substring(2), NumberStyles.HexNumber);
        }

        /// <summary>
        /// Reads the pin interrupt enable and invert registers from the parsed map.
        /// </summary>
        private static void ExportPgien(Dictionary<string, string> map2ParsedData, ref ADI_A2B_NODE curNode)
        {
            curNode.oProperties.nPINIORegister.nREG_A2B_PINTEN = ushort.Parse(map2ParsedData["PINTEN"].Substring(2), NumberStyles.HexNumber);
            curNode.oProperties.nPINIORegister.nREG_A2B_PINTINV = ushort.Parse(map2ParsedData["PINTINV"].Substring(2), NumberStyles.HexNumber);
        }

        /// <summary>
        /// I2C configuration (the I2C/I2S direction and owner bits live in I2CCFG), from
        /// "REG_A2B_I2CCFG".
        /// </summary>
        private static void PopulateDemeterI2cDirOwnerRegFromDic(Dictionary<string, string> ExportNodeParam, ref ADI_A2B_NODE nNode)
        {
            SetDemeterRegFromDic(ExportNodeParam, "REG_A2B_I2CCFG", ref nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG);
        }

        /// <summary>
        /// The peripheral I2C address the node uses for standard I2C accesses, from "REG_A2B_CHIP".
        /// </summary>
        private static void PopulateDemeterStandardI2C1RegFromDic(Dictionary<string, string> ExportNodeParam, ref ADI_A2B_NODE nNode)
        {
            SetDemeterRegFromDic(ExportNodeParam, "REG_A2B_CHIP", ref nNode.oProperties.nI2CI2SRegister.nREG_A2B_CHIP);
        }

        /// <summary>
        /// Broadcast I2C writes are selected through NODEADR (bit 7, BRCST), from "REG_A2B_NODEADR".
        /// </summary>
        private static void PopulateDemeterI2CBroadcastRegFromDic(Dictionary<string, string> ExportNodeParam, ref ADI_A2B_NODE nNode)
        {
            SetDemeterRegFromDic(ExportNodeParam, "REG_A2B_NODEADR", ref nNode.oProperties.nCTLRegister.nREG_A2B_NODEADR);
        }

        /// <summary>
        /// GPIO registers from the keys AddDemeterExportInDic writes: output enable, output value,
        /// input enable, set and clear.
        /// </summary>
        private static void PopulateDemeterGpioRegFromDic(Dictionary<string, string> ExportNodeParam, ref ADI_A2B_NODE nNode)
        {
            SetDemeterRegFromDic(ExportNodeParam, "REG_GPIOOEN", ref nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN);
            SetDemeterRegFromDic(ExportNodeParam, "REG_GPIOOVAL", ref nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT);
            SetDemeterRegFromDic(ExportNodeParam, "REG_GPIOIV", ref nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN);
            SetDemeterRegFromDic(ExportNodeParam, "REG_GPIOSET", ref nNode.oProperties.nPINIORegister.nREG_A2B_GPIODATSET);
            SetDemeterRegFromDic(ExportNodeParam, "REG_GPIOCLR", ref nNode.oProperties.nPINIORegister.nREG_A2B_GPIODATCLR);
        }

        /// <summary>
        /// Interrupt masks from the keys AddDemeterExportInDic writes (REG_IRQMSK0..2).
        /// </summary>
        private static void PopulateDemeterInterruptMaskRegFromDic(Dictionary<string, string> ExportNodeParam, ref ADI_A2B_NODE nNode)
        {
            SetDemeterRegFromDic(ExportNodeParam, "REG_IRQMSK0", ref nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0);
            SetDemeterRegFromDic(ExportNodeParam, "REG_IRQMSK1", ref nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1);
            SetDemeterRegFromDic(ExportNodeParam, "REG_IRQMSK2", ref nNode.oProperties.nINTRegister.nREG_A2B_INTMSK2);
        }

        /// <summary>
        /// Sets nRegVal from a "0x"-prefixed hex (or plain decimal) entry; a key the table does not
        /// hold leaves the register as it is.
        /// </summary>
        private static void SetDemeterRegFromDic(Dictionary<string, string> ExportNodeParam, string sKey, ref ushort nRegVal)
        {
            string sVal;
            if (ExportNodeParam.TryGetValue(sKey, out sVal) && !string.IsNullOrEmpty(sVal))
            {
                nRegVal = sVal.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                    ? ushort.Parse(sVal.Substring(2), NumberStyles.HexNumber)
                    : ushort.Parse(sVal, CultureInfo.InvariantCulture);
            }
        }
    }
}
