/*
 * Models one node's register state with three I2C address fields and one object per register
 * group, each group created by the constructor. Every instance gets its own group objects, so
 * changing a register on one node's properties leaves another node's untouched.
 */
using System;

namespace DortaTor.A2bSdk.RegModel
{
    public class ADI_A2B_NODE_PROPERTIES
    {
        public UInt16 nMainNodeI2CAddress;
        public UInt16 nBusI2CAddress;
        public UInt16 nCPControllerI2CAddress;
        public RALDAREN_A2B_ID_REGISTERS nIDRegister;
        public RALDAREN_A2B_CTL_REGISTERS nCTLRegister;
        public RALDAREN_A2B_STAT_REGISTERS nSTATRegister;
        public RALDAREN_A2B_INT_REGISTERS nINTRegister;
        public RALDAREN_A2B_PRBS_REGISTERS nPRBSRegister;
        public RALDAREN_A2B_GPIOD_REGISTERS nGPIODRegister;
        public RALDAREN_A2B_MAILBOX_REGISTERS nMailBoxRegister;
        public RALDAREN_A2B_TUNING_REGISTERS nTUNINGRegister;
        public RALDAREN_A2B_SHADOW_REGISTERS nSHADOWRegister;
        public RALDAREN_A2B_I2CI2S_REGISTERS nI2CI2SRegister;
        public RALDAREN_A2B_PINIO_REGISTERS nPINIORegister;
        public RALDAREN_A2B_CHIPTEST_REGISTERS nCHIPTSTRegister;
        public RALDAREN_A2B_EFUSE_REGISTERS nEFUSERegister;
        public RALDAREN_A2B_KEY_REGISTERS nKeyRegister;
        public RALDAREN_A2B_SPI_REGISTERS nSpiRegister;
        public RALDAREN_A2B_TXXBAR_REGISTERS nTxXbarRegister;
        public RALDAREN_A2B_RXXBAR_REGISTERS nRxXbarRegister;
        public RALDAREN_A2B_VMTR_REGISTERS nVmtrRegister;
        public RALDAREN_A2B_DATATUNL_REGISTERS nDataTunlRegister;
        public RALDAREN_A2B_PWM_REGISTERS nPwmRegister;
        public RALDAREN_A2B_MISC_REGISTERS nMiscRegister;

        public ADI_A2B_NODE_PROPERTIES()
        {
            /*
             *  Initialize all variables to default value
             */
            nMainNodeI2CAddress = 0x68;
            // The bus and controller addresses start one above and eight below the main node
            // address set just above: 0x69 and 0x60 against 0x68. All three are plain fields that
            // can be overwritten after construction.
            nBusI2CAddress = 0x69;
            nCPControllerI2CAddress = 0x60;
            // All 21 register groups are allocated here, so no group field is null on a new
            // instance. Each group's constructor sets its own starting values; for example, the
            // VMTR group starts its VMAX fields at 0x00FF.
            nIDRegister = new RALDAREN_A2B_ID_REGISTERS();
            nCTLRegister = new RALDAREN_A2B_CTL_REGISTERS();
            nSTATRegister = new RALDAREN_A2B_STAT_REGISTERS();
            nINTRegister = new RALDAREN_A2B_INT_REGISTERS();
            nPRBSRegister = new RALDAREN_A2B_PRBS_REGISTERS();
            nGPIODRegister = new RALDAREN_A2B_GPIOD_REGISTERS();
            nMailBoxRegister = new RALDAREN_A2B_MAILBOX_REGISTERS();
            nTUNINGRegister = new RALDAREN_A2B_TUNING_REGISTERS();
            nSHADOWRegister = new RALDAREN_A2B_SHADOW_REGISTERS();
            nI2CI2SRegister = new RALDAREN_A2B_I2CI2S_REGISTERS();
            nPINIORegister = new RALDAREN_A2B_PINIO_REGISTERS();
            nCHIPTSTRegister = new RALDAREN_A2B_CHIPTEST_REGISTERS();
            nEFUSERegister = new RALDAREN_A2B_EFUSE_REGISTERS();
            nKeyRegister = new RALDAREN_A2B_KEY_REGISTERS();
            nSpiRegister = new RALDAREN_A2B_SPI_REGISTERS();
            nTxXbarRegister = new RALDAREN_A2B_TXXBAR_REGISTERS();
            nRxXbarRegister = new RALDAREN_A2B_RXXBAR_REGISTERS();
            nVmtrRegister = new RALDAREN_A2B_VMTR_REGISTERS();
            nDataTunlRegister = new RALDAREN_A2B_DATATUNL_REGISTERS();
            nPwmRegister = new RALDAREN_A2B_PWM_REGISTERS();
            nMiscRegister = new RALDAREN_A2B_MISC_REGISTERS();
        }
    }
}
