using System;

namespace DortaTor.A2bSdk.Api
{
    /// <summary>
    /// Represents an Peripheral Device his methods exported by A2B stack (as interface IA2bPeripheralEntity)
    /// Helper class to provide peripheral discovery and programming related configuration to a node which
    /// has peripeherals connected. 
    /// </summary>
    public class PeriProp
    {
        /// <summary>
        /// I2C Address of the peripheral connected to the node.
        /// </summary>
        public UInt16 I2CAddress { get; set; }

        /// <summary>
        /// Bits 2:0 - Number of Programming interface available in a peripheral
        /// Bit 3    - Use Direct programming for the Device
        /// Bit 6:4  - Index of the Direct Programming Interface
        /// Bit 7    - Enable user to configure the device in bus setup, config of device can be done based on the setting of this bit.        
        /// </summary>
        public byte PrmInterfaceInUse { get; set; }

        /// <summary>
        /// Peripheral programming file name including the complete path
        /// </summary>
        public string ProgrammingFile { get; set; }

        /// <summary>
        /// Complee file content loaded from the file, applicable in case of A2B 
        /// Network builder's project is not saved, but the GUI has already read the
        /// file content as such, the file content is passed to the stack during 
        /// bus setup so that user need not save the project to pass the file content
        /// to the stack.
        /// </summary>
        public string ProgrammingFileData { get; set; }

        /// <summary>
        /// If the peripheral is to be programmed during discovery phase or after discovery phase.
        /// </summary>
        public bool ProgDuringDiscovery { get; set; }

        /// <summary>
        /// If the Programming file content to be embedded in the network information file.
        /// </summary>
        public bool EmbedXmlContent { get; set; }

        /// <summary>
        /// Peripheral device name.
        /// </summary>
        public string DeviceName { get; set; }

        /// <summary>
        /// Peripheral Name - alias for node peripheral interface in the A2B Network
        /// </summary>
        public string PeripheralName { get; set; }

       /// <summary>
        /// The device interface of the peripheral - I2C or CONFIG GPIO
       /// </summary>
        public ADI_A2B_PERI_DEVICE_INTERFACE PeriDevInterface { get; set; }

       /// <summary>
       /// Programming mode of the peripheral
       /// </summary>
        public ADI_A2B_PERI_PRM_MODE ProgMode { get; set; }


        /// <summary>
        /// Enable configuration in network setup - 
        /// Helper stack API A2BAdiNetPeri_ProgramPeripherial() will be provided prog file and param values for the device to take care 
        /// of configuration as a part of bus linkup procedure.
        /// Note - The Helper API will be called for ALL devices connected to the node including the default AD2425L_PMH device.
        /// </summary>
        public bool CfgAfterBusSetup { get; set; }


        public PeriProp()
        {
            this.I2CAddress         = 0;

            // A value of 0 means no programming interfaces, direct programming off, and the
            // bus-setup configure bit clear, following the bit layout above.
            this.PrmInterfaceInUse  = (byte)0;

            this.ProgrammingFile    = "";

            this.ProgrammingFileData = "";

            this.PeripheralName     = "";

            this.ProgDuringDiscovery = false;

            this.EmbedXmlContent     = false;

            this.DeviceName          = "";

            this.PeriDevInterface    = ADI_A2B_PERI_DEVICE_INTERFACE.I2C;

            // The remaining defaults keep the device out of discovery-phase programming and out of
            // configuration after bus setup.
            this.ProgMode            = ADI_A2B_PERI_PRM_MODE.ATOMIC;

            this.CfgAfterBusSetup    = false;

        }
    }
}
