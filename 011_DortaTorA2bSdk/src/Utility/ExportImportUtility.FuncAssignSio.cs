/*
 * Derives each pin's function from a node's SPI, pin, I2S/I2C, PDM and PWM register values and
 * writes it into a pin assignment config. It first resets the first five reflected fields to GPIO,
 * then layers assignments in a fixed order: SPI SS1, then PDM and I2S, then I2C, then Plutus-only
 * PWM and PDM clock. Each later step may overwrite a pin set by an earlier one, so the order of
 * the blocks decides which function wins on a shared pin.
 */
namespace DortaTor.A2bSdk.Utility
{
    using DortaTor.A2bSdk.A2bNode;
    using DortaTor.A2bSdk.RegModel;
    using System;
    using System.Reflection;
    using static DortaTor.A2bSdk.Constants;
    using Serilog;

    /* The ExportImportUtility class provides supplementary functions to easily and with reliability perform
     * import and/or export a2b register operations. */
    public static partial class ExportImportUtility
    {
        public static void PopulateFuncAssignSio(ADI_A2B_NODE nNode, ref A2B_PIN_ASSIGN_CONFIG oPinAssignConfig)
        {
            bool spiSs1 = Convert.ToBoolean(ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nSpiRegister.nREG_A2B_SPIPINCFG, 0x00000020, 32));
            int i2sCfg = ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG, 0xC0, 6);

            int i2sCount;
            if (nNode.IsPlutus())
            {
                i2sCount = i2sCfg;
            }
            else
            {
                // Non-Plutus nodes count one fewer from the same field: a value of 3 gives 2 and 0
                // stays 0, while Plutus keeps 3; the count is later passed as i2sCount + 1 to pick
                // GPIO mappings.
                i2sCount = i2sCfg >= 1 ? i2sCfg - 1 : i2sCfg;
            }
            int i2cCfg = ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG, 0x07, 0);
            bool pdmClk = Convert.ToBoolean(ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2, 0x00000010, 4));
            bool pwmChan0 = Convert.ToBoolean(ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nPwmRegister.nREG_A2B_PWMCFG, 0x00000001, 0));
            bool pwmChan1 = Convert.ToBoolean(ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nPwmRegister.nREG_A2B_PWMCFG, 0x00000002, 1));
            bool pwmChan2 = Convert.ToBoolean(ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nPwmRegister.nREG_A2B_PWMCFG, 0x00000004, 2));
            bool pwmOeChan3 = Convert.ToBoolean(ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nPwmRegister.nREG_A2B_PWMCFG, 0x00000008, 3));
            // A field value of 7 is treated as 2, so the I2C loop below claims at most the two
            // highest fields in that case.
            i2cCfg = i2cCfg == 7 ? 2 : i2cCfg;
            int i2sDataCfg = ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG, 0x70, 4);
            i2sDataCfg = i2sDataCfg == 7 ? 2 : i2sDataCfg;
            ushort pdmDataIn = ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL, 0x00000001, 0);
            ushort pdmDataOut = ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL, 0x00000004, 2);
            // Sums the two PDM flags; a value of 1 with pdmDataOut set means only the output is
            // enabled, which selects the first branch below.
            int pdmCount = pdmDataOut + pdmDataIn;
            FieldInfo[] bFields = oPinAssignConfig.GetType().GetFields();
            int iter = 0;
            A2B_PIN_ASSIGNMENT sFunc;
            // Resets the first five fields returned by GetFields to GPIO before any
            // register-driven overrides, so pins not claimed later keep a GPIO mapping.
            for (int i = 0; i < 5; i++)
            {
                sFunc = (A2B_PIN_ASSIGNMENT)bFields[i].GetValue(oPinAssignConfig);
                sFunc.eFunc = A2B_PIN_FUNCTION.FUNC_GPIO;
                sFunc.eIoMapping = GetIoMappingFromNum(sFunc.nPinNum, i2sCount + 1, nNode);
                bFields[i].SetValue(oPinAssignConfig, sFunc);
            }

            /* Change PinAssignment according to the current register settings */
            if (spiSs1)
            {
                // SIO2 may still be overwritten below by the I2S, PDM or I2C loops, or by the
                // Plutus PDM clock.
                oPinAssignConfig.oSio2.eFunc = A2B_PIN_FUNCTION.FUNC_SS1;
                oPinAssignConfig.oSio2.eIoMapping = A2B_PIN_IO_MAPPING.NA;
            }
            iter = 0;
            // Output-only PDM sits on SIO1, so I2S starts on SIO0 and skips to field 2. With
            // i2sDataCfg 3, SIO0 gets I2S index 0 and fields 2 and 3 get indexes 1 and 2.
            if ((pdmDataOut == 1) && (pdmCount == 1))
            {
                oPinAssignConfig.oSio1.eFunc = A2B_PIN_FUNCTION.FUNC_PDM1;
                oPinAssignConfig.oSio1.eIoMapping = A2B_PIN_IO_MAPPING.NA;

                /* Handle I2S */
                if (i2sDataCfg > 0)
                {
                    oPinAssignConfig.oSio0.eFunc = GetFuncEnumFromName(A2B_PIN_FUNCTION_NAME.FUNC_I2S + iter++);
                    oPinAssignConfig.oSio0.eIoMapping = A2B_PIN_IO_MAPPING.NA;
                }
                // Starts at field 2 because SIO0 already took the first I2S index and SIO1 holds
                // PDM1.
                for (int i = 0; i < i2sDataCfg - 1; i++)
                {
                    A2B_PIN_ASSIGNMENT eFunc = (A2B_PIN_ASSIGNMENT)bFields[i + 2].GetValue(oPinAssignConfig);
                    eFunc.eFunc = GetFuncEnumFromName(A2B_PIN_FUNCTION_NAME.FUNC_I2S + iter++);
                    eFunc.eIoMapping = A2B_PIN_IO_MAPPING.NA;
                    bFields[i + 2].SetValue(oPinAssignConfig, eFunc);
                }
            }
            else
            {
                /* Optional PDM */
                for (int i = 0; i < pdmCount; i++)
                {
                    A2B_PIN_ASSIGNMENT eFunc = (A2B_PIN_ASSIGNMENT)bFields[i].GetValue(oPinAssignConfig);
                    eFunc.eFunc = GetFuncEnumFromName(A2B_PIN_FUNCTION_NAME.FUNC_PDM + i);
                    eFunc.eIoMapping = A2B_PIN_IO_MAPPING.NA;
                    bFields[i].SetValue(oPinAssignConfig, eFunc);
                }
                 
                /* Handle I2S */
                for (int i = pdmCount; i < pdmCount + i2sDataCfg; i++)
                {
                    A2B_PIN_ASSIGNMENT eFunc = (A2B_PIN_ASSIGNMENT)bFields[i].GetValue(oPinAssignConfig);
                    eFunc.eFunc = GetFuncEnumFromName(A2B_PIN_FUNCTION_NAME.FUNC_I2S + iter++);
                    eFunc.eIoMapping = A2B_PIN_IO_MAPPING.NA;
                    bFields[i].SetValue(oPinAssignConfig, eFunc);
                }
            }

            /* I2C */
            iter = 0;
            // Counts down from field 4, so I2C index 0 lands on the highest field. With i2cCfg 2,
            // fields 4 and 3 get indexes 0 and 1, overriding any PDM or I2S set there.
            for (int i = 4; i > 4 - i2cCfg; i--)
            {
                A2B_PIN_ASSIGNMENT eFunc = (A2B_PIN_ASSIGNMENT)bFields[i].GetValue(oPinAssignConfig);
                eFunc.eFunc = GetFuncEnumFromName(A2B_PIN_FUNCTION_NAME.FUNC_I2C + iter++);
                eFunc.eIoMapping = A2B_PIN_IO_MAPPING.NA;
                bFields[i].SetValue(oPinAssignConfig, eFunc);
            }

            /* ADR pins is subjected to change only in Plutus nodes*/
            if (nNode.IsPlutus())
            {
                // PWM assignments run after I2C, so on Plutus nodes they take precedence on SIO3
                // and SIO4.
                if (pwmChan0)
                {
                    oPinAssignConfig.oADR1.eFunc = A2B_PIN_FUNCTION.FUNC_PWM_CH1;
                    oPinAssignConfig.oADR1.eIoMapping = A2B_PIN_IO_MAPPING.NA;
                }
                if (pwmChan1)
                {
                    oPinAssignConfig.oADR2.eFunc = A2B_PIN_FUNCTION.FUNC_PWM_CH2;
                    oPinAssignConfig.oADR2.eIoMapping = A2B_PIN_IO_MAPPING.NA;
                }
                if (pwmChan2)
                {
                    oPinAssignConfig.oSio3.eFunc = A2B_PIN_FUNCTION.FUNC_PWM_CH3;
                    oPinAssignConfig.oSio3.eIoMapping = A2B_PIN_IO_MAPPING.NA;
                }
                else if (oPinAssignConfig.oSio3.eFunc == A2B_PIN_FUNCTION.FUNC_GPIO)
                {
                    oPinAssignConfig.oSio3.eFunc = A2B_PIN_FUNCTION.FUNC_GPIO;
                    oPinAssignConfig.oSio3.eIoMapping = A2B_PIN_IO_MAPPING.GPIO3;
                }

                if (pwmOeChan3)
                {
                    oPinAssignConfig.oSio4.eFunc = A2B_PIN_FUNCTION.FUNC_PWM_OE;
                    oPinAssignConfig.oSio4.eIoMapping = A2B_PIN_IO_MAPPING.NA;
                }
                // Runs last, so the PDM clock replaces SS1 or any other function set on SIO2.
                if (pdmClk)
                {
                    oPinAssignConfig.oSio2.eFunc = A2B_PIN_FUNCTION.FUNC_PDM_CLK;
                    oPinAssignConfig.oSio2.eIoMapping = A2B_PIN_IO_MAPPING.NA;
                }
            }
        }
    }
}
