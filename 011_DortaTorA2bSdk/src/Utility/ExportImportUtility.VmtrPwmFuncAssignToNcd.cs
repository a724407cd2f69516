/*
 * Copies a node's voltage-monitor, PWM and pin-function register values into settings objects
 * passed by reference, and records them as hex or name strings in an export dictionary keyed by
 * shared constants. Register values come from the groups under nNode.oProperties and are masked to
 * their low byte before use. Each dictionary write goes through the indexer, so a key already
 * present is replaced rather than rejected. The pin-function method runs the mode setup and both
 * assignment passes first, then reads the filled settings back by reflection.
 */
using System.Collections.Generic;
using System.Reflection;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.RegModel;

namespace DortaTor.A2bSdk.Utility
{
    public static partial class ExportImportUtility
    {
        /// <summary>
        /// Fills the VMTR settings field by field and writes each stored byte under its own key;
        /// the struct and the dictionary always get the same masked value.
        /// </summary>
        public static void PopulateVmtrSettingsToNCD(ADI_A2B_NODE nNode, ref A2B_VMTR_SETTINGS oVmtrSettings, ref Dictionary<string, string> ExportNodeParam)
        {
            // The 0xFF mask keeps only the low 8 bits, so a register holding 0x1A5 is stored as
            // 0xA5.
            oVmtrSettings.bVEN = (byte)(nNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_VEN & 0xFF);
            // "{0:X}" gives uppercase hex with no padding, so 0xA5 becomes "A5" and 0x05 becomes
            // "5", each after the strHex prefix.
            ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strVmtrVen] = ADI_A2B_COMMON_CONSTANTS.strHex + string.Format("{0:X}", oVmtrSettings.bVEN);

            oVmtrSettings.bIntEN = (byte)(nNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_INTEN & 0xFF);
            ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strVmtrIntEn] = ADI_A2B_COMMON_CONSTANTS.strHex + string.Format("{0:X}", oVmtrSettings.bIntEN);

            oVmtrSettings.nMxStat = (byte)(nNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_MXSTAT & 0xFF);
            ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strVmtrMxstat] = ADI_A2B_COMMON_CONSTANTS.strHex + string.Format("{0:X}", oVmtrSettings.nMxStat);

            oVmtrSettings.nMinStat = (byte)(nNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_MNSTAT & 0xFF);
            ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strVmtrMnstat] = ADI_A2B_COMMON_CONSTANTS.strHex + string.Format("{0:X}", oVmtrSettings.nMinStat);

            // Seven channels, 0 through 6, each get a max then a min limit, and each limit has its
            // own export key.
            oVmtrSettings.oVtg0.nVmax = (byte)(nNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_VMAX0 & 0xFF);
            ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strVmtrVmax0] = ADI_A2B_COMMON_CONSTANTS.strHex + string.Format("{0:X}", oVmtrSettings.oVtg0.nVmax);

            oVmtrSettings.oVtg0.nVmin = (byte)(nNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_VMIN0 & 0xFF);
            ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strVmtrVmin0] = ADI_A2B_COMMON_CONSTANTS.strHex + string.Format("{0:X}", oVmtrSettings.oVtg0.nVmin);

            oVmtrSettings.oVtg1.nVmax = (byte)(nNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_VMAX1 & 0xFF);
            ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strVmtrVmax1] = ADI_A2B_COMMON_CONSTANTS.strHex + string.Format("{0:X}", oVmtrSettings.oVtg1.nVmax);

            oVmtrSettings.oVtg1.nVmin = (byte)(nNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_VMIN1 & 0xFF);
            ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strVmtrVmin1] = ADI_A2B_COMMON_CONSTANTS.strHex + string.Format("{0:X}", oVmtrSettings.oVtg1.nVmin);

            oVmtrSettings.oVtg2.nVmax = (byte)(nNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_VMAX2 & 0xFF);
            ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strVmtrVmax2] = ADI_A2B_COMMON_CONSTANTS.strHex + string.Format("{0:X}", oVmtrSettings.oVtg2.nVmax);

            oVmtrSettings.oVtg2.nVmin = (byte)(nNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_VMIN2 & 0xFF);
            ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strVmtrVmin2] = ADI_A2B_COMMON_CONSTANTS.strHex + string.Format("{0:X}", oVmtrSettings.oVtg2.nVmin);

            oVmtrSettings.oVtg3.nVmax = (byte)(nNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_VMAX3 & 0xFF);
            ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strVmtrVmax3] = ADI_A2B_COMMON_CONSTANTS.strHex + string.Format("{0:X}", oVmtrSettings.oVtg3.nVmax);

            oVmtrSettings.oVtg3.nVmin = (byte)(nNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_VMIN3 & 0xFF);
            ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strVmtrVmin3] = ADI_A2B_COMMON_CONSTANTS.strHex + string.Format("{0:X}", oVmtrSettings.oVtg3.nVmin);

            oVmtrSettings.oVtg4.nVmax = (byte)(nNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_VMAX4 & 0xFF);
            ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strVmtrVmax4] = ADI_A2B_COMMON_CONSTANTS.strHex + string.Format("{0:X}", oVmtrSettings.oVtg4.nVmax);

            oVmtrSettings.oVtg4.nVmin = (byte)(nNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_VMIN4 & 0xFF);
            ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strVmtrVmin4] = ADI_A2B_COMMON_CONSTANTS.strHex + string.Format("{0:X}", oVmtrSettings.oVtg4.nVmin);

            oVmtrSettings.oVtg5.nVmax = (byte)(nNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_VMAX5 & 0xFF);
            ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strVmtrVmax5] = ADI_A2B_COMMON_CONSTANTS.strHex + string.Format("{0:X}", oVmtrSettings.oVtg5.nVmax);

            oVmtrSettings.oVtg5.nVmin = (byte)(nNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_VMIN5 & 0xFF);
            ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strVmtrVmin5] = ADI_A2B_COMMON_CONSTANTS.strHex + string.Format("{0:X}", oVmtrSettings.oVtg5.nVmin);

            oVmtrSettings.oVtg6.nVmax = (byte)(nNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_VMAX6 & 0xFF);
            ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strVmtrVmax6] = ADI_A2B_COMMON_CONSTANTS.strHex + string.Format("{0:X}", oVmtrSettings.oVtg6.nVmax);

            oVmtrSettings.oVtg6.nVmin = (byte)(nNode.oProperties.nVmtrRegister.nREG_A2B_VMTR_VMIN6 & 0xFF);
            ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strVmtrVmin6] = ADI_A2B_COMMON_CONSTANTS.strHex + string.Format("{0:X}", oVmtrSettings.oVtg6.nVmin);
        }

        /// <summary>
        /// Fills the PWM settings; the config, frequency and two blink registers are single bytes,
        /// and the three PWM values plus the OE value are 16-bit values assembled from high/low
        /// register pairs.
        /// </summary>
        public static void PopulatePwmSettingsToNCD(ADI_A2B_NODE nNode, ref A2B_PWM_SETTINGS oPwmSettings, ref Dictionary<string, string> ExportNodeParam)
        {
            oPwmSettings.nPwmCfg = (byte)(nNode.oProperties.nPwmRegister.nREG_A2B_PWMCFG & 0xFF);
            ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strPwmCfg] = ADI_A2B_COMMON_CONSTANTS.strHex + string.Format("{0:X}", oPwmSettings.nPwmCfg);

            oPwmSettings.nPwmFreq = (byte)(nNode.oProperties.nPwmRegister.nREG_A2B_PWMFREQ & 0xFF);
            ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strPwmFreq] = ADI_A2B_COMMON_CONSTANTS.strHex + string.Format("{0:X}", oPwmSettings.nPwmFreq);

            oPwmSettings.nPwmBlink1 = (byte)(nNode.oProperties.nPwmRegister.nREG_A2B_PWMBLINK1 & 0xFF);
            ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strPwmBlink1] = ADI_A2B_COMMON_CONSTANTS.strHex + string.Format("{0:X}", oPwmSettings.nPwmBlink1);

            oPwmSettings.nPwmBlink2 = (byte)(nNode.oProperties.nPwmRegister.nREG_A2B_PWMBLINK2 & 0xFF);
            ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strPwmBlink2] = ADI_A2B_COMMON_CONSTANTS.strHex + string.Format("{0:X}", oPwmSettings.nPwmBlink2);

            // Shift binds tighter than &, and & tighter than |, so this is ((H & 0xFF) << 8) | (L
            // & 0xFF); H = 0x12 and L = 0x34 give 0x1234.
            oPwmSettings.nPwm1Val = (ushort)((nNode.oProperties.nPwmRegister.nREG_A2B_PWM1VALH & 0xFF) << 8 | nNode.oProperties.nPwmRegister.nREG_A2B_PWM1VALL & 0xFF);
            // The dictionary gets the high and low bytes as two separate entries, while the
            // combined 16-bit value goes only into the settings struct.
            ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strPwmOneH] = ADI_A2B_COMMON_CONSTANTS.strHex + string.Format("{0:X}", nNode.oProperties.nPwmRegister.nREG_A2B_PWM1VALH & 0xFF);
            ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strPwmOneL] = ADI_A2B_COMMON_CONSTANTS.strHex + string.Format("{0:X}", nNode.oProperties.nPwmRegister.nREG_A2B_PWM1VALL & 0xFF);

            oPwmSettings.nPwm2Val = (ushort)((nNode.oProperties.nPwmRegister.nREG_A2B_PWM2VALH & 0xFF) << 8 | nNode.oProperties.nPwmRegister.nREG_A2B_PWM2VALL & 0xFF);
            ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strPwmTwoH] = ADI_A2B_COMMON_CONSTANTS.strHex + string.Format("{0:X}", nNode.oProperties.nPwmRegister.nREG_A2B_PWM2VALH & 0xFF);
            ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strPwmTwoL] = ADI_A2B_COMMON_CONSTANTS.strHex + string.Format("{0:X}", nNode.oProperties.nPwmRegister.nREG_A2B_PWM2VALL & 0xFF);

            oPwmSettings.nPwm3Val = (ushort)((nNode.oProperties.nPwmRegister.nREG_A2B_PWM3VALH & 0xFF) << 8 | nNode.oProperties.nPwmRegister.nREG_A2B_PWM3VALL & 0xFF);
            ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strPwmThreeH] = ADI_A2B_COMMON_CONSTANTS.strHex + string.Format("{0:X}", nNode.oProperties.nPwmRegister.nREG_A2B_PWM3VALH & 0xFF);
            ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strPwmThreeL] = ADI_A2B_COMMON_CONSTANTS.strHex + string.Format("{0:X}", nNode.oProperties.nPwmRegister.nREG_A2B_PWM3VALL & 0xFF);

            oPwmSettings.nPwmOEVal = (ushort)((nNode.oProperties.nPwmRegister.nREG_A2B_PWMOEVALH & 0xFF) << 8 | nNode.oProperties.nPwmRegister.nREG_A2B_PWMOEVALL & 0xFF);
            ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strPwmOeValH] = ADI_A2B_COMMON_CONSTANTS.strHex + string.Format("{0:X}", nNode.oProperties.nPwmRegister.nREG_A2B_PWMOEVALH & 0xFF);
            ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strPwmOeValL] = ADI_A2B_COMMON_CONSTANTS.strHex + string.Format("{0:X}", nNode.oProperties.nPwmRegister.nREG_A2B_PWMOEVALL & 0xFF);
        }

        /// <summary>
        /// Works out the GPIO mode from PINCFG, fills the pin assignments, records a PINCFG label
        /// for Demeter or Plutus nodes, and exports the function and mapping of each pin assignment
        /// found in the settings.
        /// </summary>
        public static void PopulateFuncAssignToNCD(ADI_A2B_NODE nNode, ref A2B_PIN_ASSIGN_CONFIG oPinAssignSettings, ref Dictionary<string, string> ExportNodeParam, string a2bInterface)
        {
            // The mask 0xC0 and shift 6 passed here select bits 7 and 6 of PINCFG.
            int num = ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG, 0xC0u, 6u);
            if (nNode.IsPlutus())
            {
                // The helper receives the field value plus one, so a field of 0 is passed as 1;
                // this happens only for Plutus nodes and before both assignment passes run.
                SetSioGpioMode(ref oPinAssignSettings, num + 1, nNode);
            }
            PopulateFuncAssignNonSio(nNode, ref oPinAssignSettings, a2bInterface);
            PopulateFuncAssignSio(nNode, ref oPinAssignSettings);
            // The raw field value is stored here, without the +1 offset used for the Plutus mode
            // call above.
            oPinAssignSettings.nGpioMode = (byte)num;
            if (nNode.IsDemeter())
            {
                // Field value 1 has no case, so for a Demeter node in that mode no PINCFG entry is
                // written, and any earlier value under that key stays.
                switch (num)
                {
                    case 0:
                        ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strPinCfg] = ADI_A2B_COMMON_CONSTANTS.strPinCfg3;
                        break;

                    case 2:
                        ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strPinCfg] = ADI_A2B_COMMON_CONSTANTS.strPinCfg5;
                        break;

                    case 3:
                        ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strPinCfg] = ADI_A2B_COMMON_CONSTANTS.strPinCfg6;
                        break;
                }
            }
            if (nNode.IsPlutus())
            {
                // Only values 0 and 1 are labelled for Plutus. The two node checks are
                // independent, so if both were true this branch would overwrite the Demeter label.
                switch (num)
                {
                    case 0:
                        ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strPinCfg] = ADI_A2B_COMMON_CONSTANTS.strPinCfg7;
                        break;

                    case 1:
                        ExportNodeParam[ADI_A2B_COMMON_CONSTANTS.strPinCfg] = ADI_A2B_COMMON_CONSTANTS.strPinCfg8;
                        break;
                }
            }
            // GetFields returns public fields only, and their order is not guaranteed, so where
            // two assignments share a pin number the last one reached decides the exported values.
            FieldInfo[] fields = oPinAssignSettings.GetType().GetFields();
            foreach (FieldInfo fieldInfo in fields)
            {
                // GetValue boxes a copy of each field, so the loop only reads the settings and
                // cannot change them.
                var value = fieldInfo.GetValue(oPinAssignSettings);
                // Fields of other types, such as the mode byte, fail this test and are not
                // exported by the loop.
                if (value is A2B_PIN_ASSIGNMENT)
                {
                    A2B_PIN_ASSIGNMENT a2B_PIN_ASSIGNMENT = (A2B_PIN_ASSIGNMENT)value;
                    // The key is the pin's name for this node plus the function postfix; the value
                    // is the name mapped from the assigned function enum.
                    ExportNodeParam[GetPinNameFromIndex(a2B_PIN_ASSIGNMENT.nPinNum,nNode) + ADI_A2B_COMMON_CONSTANTS.strSioFunctionPostfix] = GetNameFromFuncEnum(a2B_PIN_ASSIGNMENT.eFunc);
                    // Enum ToString gives the member name, or the number itself if the value
                    // matches no defined member.
                    ExportNodeParam[GetPinNameFromIndex(a2B_PIN_ASSIGNMENT.nPinNum, nNode) + ADI_A2B_COMMON_CONSTANTS.strSioMappingPostfix] = a2B_PIN_ASSIGNMENT.eIoMapping.ToString();
                }
            }
        }
    }
}
