/*
 * Describes a sub node's configuration: identity, part number, automatic or manual slot setup,
 * power, per-feature settings, peripheral device configs, A-side cable length, crossbar byte lists
 * and pin assignments.
 */
using System;
using System.Collections.Generic;
using DortaTor.A2bSdk.Api;

namespace DortaTor.A2bSdk.RegModel
{
    public class ADI_A2B_SUBNODE_NCD
    {
        public UInt16 nNodeID;
        public UInt16 nSrcNodeID;
        public ADI_A2B_PART_NUM_TYPE ePartNum;
        public string NodeName;
        public UInt16 bEnableAutoConfig;
        public bool bManualSlotConfig;
        public UInt16 bLocalPowered;
        public UInt16 nHighPwrSwitchCfg;
        public A2B_NODE_AUTHENTICATION sAuthSettings;
        public A2B_CUSTOM_NODE_AUTHENTICATION sCustomNodeAuthSettings;
        public A2B_SUBNODE_GPIO_SETTINGS sGPIOSettings;
        public A2B_SUBNODE_I2S_SETTINGS sI2SSettings;
        public A2B_NODE_PDM_SETTINGS sPDMSettings;
        public A2B_SUBNODE_CONFIG_CONTROL sConfigCtrlSettings;
        public A2B_SUBNODE_INTERRUPT_SETTINGS sInterruptSettings;
        public A2B_AD242x_CLKOUT_CONFIG sClkOutSettings;
        public A2B_SUBNODE_GPIOD_SETTINGS sGPIODSettings;
        public A2B_SUBNODE_REGISTER_SETTINGS sRegSettings;
        public byte nNumPeriDevice;
        public A2B_PERIPHERAL_DEVICE_CONFIG[] apPeriConfig;
        public float nAsideCableLen;
        public ADI_A2B_STREAM_SETTINGS sStreamSettings;
        public A2B_SPI_SETTINGS oSpiSettings;
        public List<byte> anTxXbarSettings;
        public List<byte> anRxXbarSettings;
        public A2B_VMTR_SETTINGS oVmtrSettings;
        public A2B_PWM_SETTINGS oPwmSettings;
        public A2B_PIN_ASSIGN_CONFIG oPinAssignSettings;

        /// <summary>
        /// Only the crossbar lists and the pin assignment config are created here. apPeriConfig
        /// stays null and nNumPeriDevice stays 0 until assigned, and because the count and the
        /// array are separate fields, each is set on its own.
        /// </summary>
        public ADI_A2B_SUBNODE_NCD()
        {
            anTxXbarSettings = new List<byte>();
            anRxXbarSettings = new List<byte>();
            oPinAssignSettings = new A2B_PIN_ASSIGN_CONFIG();
        }
    }
}
