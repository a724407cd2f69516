/*
 * Describes the main node's configuration: identity, part number, power settings, per-feature
 * settings objects, crossbar byte lists and pin assignments.
 */
using System;
using System.Collections.Generic;
using DortaTor.A2bSdk.Api;

namespace DortaTor.A2bSdk.RegModel
{
    public class ADI_A2B_MAINNODE_NCD
    {
        public UInt16 nNodeID;
        public UInt16 nSrcNodeID;
        public ADI_A2B_PART_NUM_TYPE ePartNum;
        public string NodeName;
        public UInt16 bLocalPowered;
        public UInt16 nHighPwrSwitchCfg;
        public A2B_NODE_AUTHENTICATION sAuthSettings;
        public A2B_CUSTOM_NODE_AUTHENTICATION sCustomNodeAuthSettings;
        public A2B_MAINNODE_GPIO_SETTINGS sGPIOSettings;
        public A2B_MAINNODE_I2S_SETTINGS sI2SSettings;
        public A2B_NODE_PDM_SETTINGS sPDMSettings;
        public A2B_MAINNODE_CONFIG_CONTROL sConfigCtrlSettings;
        public A2B_MAINNODE_INTERRUPT_SETTINGS sInterruptSettings;
        public A2B_MAINNODE_GPIOD_SETTINGS sGPIODSettings;
        public A2B_AD242x_CLKOUT_CONFIG sClkOutSettings;
        public A2B_MAINNODE_REGISTER_SETTINGS sRegSettings;
        public ADI_A2B_STREAM_SETTINGS sStreamSettings;
        public A2B_SPI_SETTINGS oSpiSettings;
        public List<byte> anTxXbarSettings;
        public List<byte> anRxXbarSettings;
        public A2B_VMTR_SETTINGS oVmtrSettings;
        public A2B_PWM_SETTINGS oPwmSettings;
        public A2B_PIN_ASSIGN_CONFIG oPinAssignSettings;

        /// <summary>
        /// Only the two crossbar lists and the pin assignment config are created here. They start
        /// empty, or with their fixed pin numbers, while every other field keeps its type's
        /// default, so NodeName starts null.
        /// </summary>
        public ADI_A2B_MAINNODE_NCD()
        {
            anTxXbarSettings = new List<byte>();
            anRxXbarSettings = new List<byte>();
            oPinAssignSettings = new A2B_PIN_ASSIGN_CONFIG();
        }
    }
}
