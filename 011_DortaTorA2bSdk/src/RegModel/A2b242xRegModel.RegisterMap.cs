using System;
using System.Collections.Generic;

namespace DortaTor.A2bSdk.RegModel
{
    [Serializable]
    public partial class A2b242xRegModel
    {
        /// <summary>
        /// Builds a new table on every call, keyed by register address, so each caller gets its own
        /// entries, and changing one table's current values never affects another call's result.
        /// </summary>
        public Dictionary<uint, A2BRegNameValMap> Get242xRegModel()
        {
            Dictionary<uint, A2BRegNameValMap> regModel = new Dictionary<uint, A2BRegNameValMap>();
            regModel.Clear();
            // A new entry object is created before every register because the dictionary stores a
            // reference. Reusing one object for several keys would make a write to one register's
            // current value show up under all of them.
            A2BRegNameValMap A2bRegsObj = new A2BRegNameValMap();
            //Reg 1  - ADDR_MATCH - Mask of valid bits = 00000011            
            A2bRegsObj.sRegName = "ADDR_MATCH";
            // Every entry starts with its current value equal to its reset value, so a fresh table
            // models the chip's power-on state. If you change one of the pair, change the other to
            // match.
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x0;
            // Dictionary.Add throws ArgumentException if the key is already present, so each
            // address may appear only once in this method. Check for an existing key before adding
            // a new register.
            regModel.Add(0x01, A2bRegsObj);

            //Reg 9  - M_STAT - Mask of valid bits = 00000011
            A2bRegsObj = new A2BRegNameValMap();
            // The stored name is MASTER_STATUS, not the M_STAT label in the comment. Name-based
            // lookups must match this string.
            A2bRegsObj.sRegName = "MASTER_STATUS";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x0;
            regModel.Add(0x09, A2bRegsObj);

            //Reg 13  - DISCOVERY_0 - Mask of valid bits = 00000011
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "DISCOVERY_0";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x0;
            regModel.Add(0x0D, A2bRegsObj);

            //Reg 14  - DISCOVERY_1 - Mask of valid bits = 00111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "DISCOVERY_1";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x0;
            regModel.Add(0x0E, A2bRegsObj);

            //Reg 15      - I2C_XLAT/I2C_0 - Mask of valid bits = 11111110
            A2bRegsObj = new A2BRegNameValMap();
            // Only "I2C_0" is stored for this address. The I2C_XLAT alias in the comment is not.
            A2bRegsObj.sRegName = "I2C_0";
            // 0x40 is 0100_0000, so bit 6 alone is set. That bit lies inside this register's mask
            // 11111110.
            A2bRegsObj.nCurrRegVal = 0x40;
            A2bRegsObj.nResetRegVal = 0x40;
            regModel.Add(0x0F, A2bRegsObj);

            //Reg 16      - I2C_1 - Mask of valid bits = 11111110
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "I2C_1";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x10, A2bRegsObj);

            //Reg 17      - I2C_2 - Mask of valid bits = 00000000
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "I2C_2";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x11, A2bRegsObj);

            //Reg 18      - I2C_3 - Mask of valid bits = 00000000
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "I2C_3";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x12, A2bRegsObj);

            //Reg 19      - I2C_4 - Mask of valid bits = 00000000
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "I2C_4";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x13, A2bRegsObj);

            //Reg 91     - STATUS - Mask of valid bits = 00000011
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "STATUS";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x5B, A2bRegsObj);

            //Reg 96      - IRQ_MODE - Mask of valid bits = 00011111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "IRQ_MODE";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x60, A2bRegsObj);

            //Reg 97      - IRQ_SRC0 - Mask of valid bits = 00111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "IRQ_SRC0";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x61, A2bRegsObj);

            //Reg 98      - IRQ_SRC1 - Mask of valid bits = 00111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "IRQ_SRC1";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x62, A2bRegsObj);

            //Reg 99      - IRQ_SRC2 - Mask of valid bits = 00111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "IRQ_SRC2";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x63, A2bRegsObj);

            //Reg 101      - IRQ_SRC4 - Mask of valid bits = 00111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "IRQ_SRC4";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x65, A2bRegsObj);

            //Reg 102      - IRQ_SRC6 - Mask of valid bits = 00111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "IRQ_SRC6";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x66, A2bRegsObj);

            //Reg 103      - IRQ_SRC8 - Mask of valid bits = 00111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "IRQ_SRC8";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x67, A2bRegsObj);

            //Reg 104      - IRQ_SRC10 - Mask of valid bits = 00111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "IRQ_SRC10";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x68, A2bRegsObj);

            //Reg 100      - IRQ_SRC3 - Mask of valid bits = 00111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "IRQ_SRC3";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x64, A2bRegsObj);

            //Reg 105      - IRQ_SRC12 - Mask of valid bits = 00111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "IRQ_SRC12";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x69, A2bRegsObj);

            //Reg 10      - SLV_STAT1 - Mask of valid bits = 10111111
            A2bRegsObj = new A2BRegNameValMap();
            // Code that looks registers up by name must use the string stored here. The label in
            // the comment above is not stored anywhere.
            A2bRegsObj.sRegName = "SLV_INTTYPE";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x0A, A2bRegsObj);

            //Reg 11      - SLV_STAT2 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "SLV_INTBITS";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x0B, A2bRegsObj);

            //Reg 12      - SLV_STAT3 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "SLV_INTPND";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x0C, A2bRegsObj);

            //Reg 0      - ICNFG - Mask of valid bits = 10111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "ICNFG";
            A2bRegsObj.nCurrRegVal = 0x50;
            A2bRegsObj.nResetRegVal = 0x50;
            regModel.Add(0x00, A2bRegsObj);

            //Reg 63      - S2M_BUFFER - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "S2M_BUFFER";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x3F, A2bRegsObj);

            //Reg 64      - VENDOR_ID - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "VENDOR_ID";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x40, A2bRegsObj);

            //Reg 65      - PRODUCT_ID_HI - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "PRODUCT_ID_HI";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x41, A2bRegsObj);

            //Reg 66      - PRODUCT_ID_LO - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "PRODUCT_ID_LO";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x42, A2bRegsObj);

            //Reg 67      - VERSION - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "VERSION";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x43, A2bRegsObj);

            //Reg 68      - END_PAGE1 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "END_PAGE1";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x44, A2bRegsObj);

            //Reg 69      - END_PAGE0 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "END_PAGE0";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x45, A2bRegsObj);

            //Reg 70      - CTL - Mask of valid bits = 00010111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "CTL";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x46, A2bRegsObj);

            //Reg 71      - I2CONFIG - Mask of valid bits = 00000001
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "I2CONFIG";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x47, A2bRegsObj);

            //Reg 72      - NODE_DETECT - Mask of valid bits = 01111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "NODE_DETECT";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x48, A2bRegsObj);

            //Reg 83      - ECH - Mask of valid bits = 01111010
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "ECH";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x53, A2bRegsObj);

            //Reg 86      - GENERAL_STATUS - Mask of valid bits = 11000011
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "GENERAL_STATUS";
            // GENERAL_STATUS powers up as 1, so only bit 0 is set. Bit 0 lies inside the mask
            // 11000011.
            A2bRegsObj.nCurrRegVal = 1;
            A2bRegsObj.nResetRegVal = 0x01;
            regModel.Add(0x56, A2bRegsObj);

            //Reg 87      - INTTYPE_PIN - Mask of valid bits = 00000111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "INTTYPE_PIN";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x57, A2bRegsObj);

            //Reg 93      - SRFRAME - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "SRFRAME";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x5D, A2bRegsObj);

            //Reg 88      - NODADR - Mask of valid bits = 01111111
            A2bRegsObj = new A2BRegNameValMap();
            // The stored name is NODEADR, spelled differently from the label in the comment.
            // Name-based lookups must match this string.
            A2bRegsObj.sRegName = "NODEADR";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x58, A2bRegsObj);

            //Reg 92      - DUTY_CYCLE - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "DUTY_CYCLE";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x5C, A2bRegsObj);

            //Reg 21      - I2C_5 - Mask of valid bits = 00000000
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "I2C_5";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x15, A2bRegsObj);

            //Reg 22      - I2C_6 - Mask of valid bits = 00000000
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "I2C_6";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x16, A2bRegsObj);

            //Reg 23      - I2C_7 - Mask of valid bits = 00000000
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "I2C_7";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x17, A2bRegsObj);

            //Reg 24      - I2C_8 - Mask of valid bits = 00000000
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "I2C_8";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x18, A2bRegsObj);

            //Reg 25      - I2C_9 - Mask of valid bits = 00000000
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "I2C_9";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x19, A2bRegsObj);

            //Reg 26      - I2C_10 - Mask of valid bits = 00000000
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "I2C_10";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x1A, A2bRegsObj);

            //Reg 27      - I2C_11 - Mask of valid bits = 00000000
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "I2C_11";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x1B, A2bRegsObj);

            //Reg 28      - I2C_12 - Mask of valid bits = 00000000
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "I2C_12";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x1C, A2bRegsObj);

            //Reg 29      - I2C_13 - Mask of valid bits = 00000000
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "I2C_13";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x1D, A2bRegsObj);

            //Reg 30      - I2C_14 - Mask of valid bits = 00000000
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "I2C_14";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x1E, A2bRegsObj);

            //Reg 31      - I2C_15 - Mask of valid bits = 00000000
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "I2C_15";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x1F, A2bRegsObj);

            //Reg 84      - PLATFORM_VARIANT_ID_HI - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "PLATFORM_VARIANT_ID_HI";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x54, A2bRegsObj);

            //Reg 85      - PLATFORM_VARIANT_ID_LO - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "PLATFORM_VARIANT_ID_LO";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x55, A2bRegsObj);

            //Reg 89      - SCRATCH_PAD_HI - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "SCRATCH_PAD_HI";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x59, A2bRegsObj);

            //Reg 90      - SCRATCH_PAD_LO - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "SCRATCH_PAD_LO";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x5A, A2bRegsObj);

            //Reg 74      - OUI_HI - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "OUI_HI";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x4A, A2bRegsObj);

            //Reg 75      - OUI_MID - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "OUI_MID";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x4B, A2bRegsObj);

            //Reg 76      - OUI_LO - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "OUI_LO";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x4C, A2bRegsObj);

            //Reg 77      - PROVISIONING - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "PROVISIONING";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x4D, A2bRegsObj);

            //Reg 78      - FUNC_ASSIGN_1 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "FUNC_ASSIGN_1";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x4E, A2bRegsObj);

            //Reg 79      - FUNC_ASSIGN_0 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "FUNC_ASSIGN_0";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x4F, A2bRegsObj);

            //Reg 80      - FUNC_ECHO_1 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "FUNC_ECHO_1";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x50, A2bRegsObj);

            //Reg 81      - FUNC_ECHO_0 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "FUNC_ECHO_0";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x51, A2bRegsObj);

            //Reg 82      - FUNC_ASSIGNED - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "FUNC_ASSIGNED";
            // FUNC_ASSIGNED powers up as 1, not 0 like its neighbouring FUNC_ registers.
            A2bRegsObj.nCurrRegVal = 1;
            A2bRegsObj.nResetRegVal = 0x01;
            regModel.Add(0x52, A2bRegsObj);

            //Reg 32      - I2S_0A - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "I2S_0A";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x20, A2bRegsObj);

            //Reg 33      - I2S_0B - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "I2S_0B";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x21, A2bRegsObj);

            //Reg 34      - I2S_1A - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "I2S_1A";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x22, A2bRegsObj);

            //Reg 35      - I2S_1B - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "I2S_1B";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x23, A2bRegsObj);

            //Reg 36      - I2S_2A - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "I2S_2A";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x24, A2bRegsObj);

            //Reg 37      - I2S_2B - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "I2S_2B";
            // 121 is written in decimal here and equals 0x79, or 0111_1001. The same default is
            // used for I2S_2B through I2S_4A.
            A2bRegsObj.nCurrRegVal = 121;
            A2bRegsObj.nResetRegVal = 121;
            regModel.Add(0x25, A2bRegsObj);

            //Reg 38      - I2S_3A - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "I2S_3A";
            A2bRegsObj.nCurrRegVal = 121;
            A2bRegsObj.nResetRegVal = 121;
            regModel.Add(0x26, A2bRegsObj);

            //Reg 39      - I2S_3B - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "I2S_3B";
            A2bRegsObj.nCurrRegVal = 121;
            A2bRegsObj.nResetRegVal = 121;
            regModel.Add(0x27, A2bRegsObj);

            //Reg 40      - I2S_4A - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "I2S_4A";
            A2bRegsObj.nCurrRegVal = 121;
            A2bRegsObj.nResetRegVal = 121;
            regModel.Add(0x28, A2bRegsObj);

            //Reg 41      - I2S_4B - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "I2S_4B";
            // 128 in decimal equals 0x80, so only bit 7 is set. This is the one I2S_xx default in
            // this group that differs from 121.
            A2bRegsObj.nCurrRegVal = 128;
            A2bRegsObj.nResetRegVal = 128;
            regModel.Add(0x29, A2bRegsObj);

            //Reg 43      - LCTL - Mask of valid bits = 01111110
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "LCTL";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x2B, A2bRegsObj);

            //Reg 20      - I2C_FREQ_MODE - Mask of valid bits = 11111101
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "I2C_FREQ_MODE";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x14, A2bRegsObj);

            //Reg 2      - SYS_INFO - Mask of valid bits = 11111111 
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "SYS_INFO";
            A2bRegsObj.nCurrRegVal = 0xAD;
            A2bRegsObj.nResetRegVal = 0xAD;
            regModel.Add(0x02, A2bRegsObj);

            //Reg 3      - SYS_PLATFORM - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "SYS_PLATFORM";
            A2bRegsObj.nCurrRegVal = 0x28;
            A2bRegsObj.nResetRegVal = 0x28;
            regModel.Add(0x03, A2bRegsObj);

            //Reg 4      - GPIO_DAT - Mask of valid bits = 00001111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "GPIO_DAT";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x04, A2bRegsObj);

            //Reg 5      - GPIO_DIR - Mask of valid bits = 00001111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "GPIO_DIR";
            // GPIO_DIR powers up as 1, so only bit 0 of the four valid bits (mask 00001111) is
            // set.
            A2bRegsObj.nCurrRegVal = 1;
            A2bRegsObj.nResetRegVal = 0x01;
            regModel.Add(0x05, A2bRegsObj);

            //Reg 106      - CFG1 - Mask of valid bits = 00000111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "CFG1";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x6A, A2bRegsObj);

            //Reg 107      - CFG0 - Mask of valid bits = 00000011
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "CFG0";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x6B, A2bRegsObj);

            //Reg 108      - VSTAT1 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "VSTAT1";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x6C, A2bRegsObj);

            //Reg 109   - VSTAT0 - Mask of valid bits - 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "VSTAT0";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x6D, A2bRegsObj);

            //Reg 110      - VCTRL - Mask of valid bits = 11111011
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "VCTRL";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x6E, A2bRegsObj);

            //Reg 111      - BSIZE - Mask of valid bits = 11111011
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "BSIZE";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x6F, A2bRegsObj);

            //Reg 144      - PDM_VAD0 - Mask of valid bits = 00001111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "PDM_VAD0";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x90, A2bRegsObj);

            //Reg 145      - PDM_VAD1 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "PDM_VAD1";
            // PDM_VAD1, PDM_VAD6 and PDM_VAD7 power up as 2, so only bit 1 is set. The other
            // PDM_VAD registers power up as 0.
            A2bRegsObj.nCurrRegVal = 2;
            A2bRegsObj.nResetRegVal = 0x02;
            regModel.Add(0x91, A2bRegsObj);

            //Reg 146      - PDM_VAD2 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "PDM_VAD2";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x92, A2bRegsObj);

            //Reg 147      - PDM_VAD3 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "PDM_VAD3";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x93, A2bRegsObj);

            //Reg 148      - PDM_VAD4 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "PDM_VAD4";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x94, A2bRegsObj);

            //Reg 149      - PDM_VAD5 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "PDM_VAD5";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x95, A2bRegsObj);

            //Reg 150     - PDM_VAD6 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "PDM_VAD6";
            A2bRegsObj.nCurrRegVal = 2;
            A2bRegsObj.nResetRegVal = 0x02;
            regModel.Add(0x96, A2bRegsObj);

            //Reg 151     - PDM_VAD7 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "PDM_VAD7";
            A2bRegsObj.nCurrRegVal = 2;
            A2bRegsObj.nResetRegVal = 0x02;
            regModel.Add(0x97, A2bRegsObj);

            //Reg 152     - PDM_VAD8 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "PDM_VAD8";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x98, A2bRegsObj);

            //Reg 153     - PDM_VAD9 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "PDM_VAD9";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x99, A2bRegsObj);

            //Reg 154     - PDM_VADA - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "PDM_VADA";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x9A, A2bRegsObj);

            //Reg 155     - PDM_VADB - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "PDM_VADB";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x9B, A2bRegsObj);

            //Reg 128  - PDM_DEC_0 - Mask of valid bits = 01111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "PDM_DEC_0";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x80, A2bRegsObj);

            //Reg 129  - PDM_DEC_1 - Mask of valid bits = 00001111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "PDM_DEC_1";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x81, A2bRegsObj);

            //Reg 130  - PDM_DEC_2 - Mask of valid bits = 00011111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "PDM_DEC_2";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x82, A2bRegsObj);

            //Reg 131      - PDM_DEC_3 - Mask of valid bits = 00000111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "PDM_DEC_3";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x83, A2bRegsObj);

            //Reg 132      - PDM_DEC_4 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "PDM_DEC_4";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x84, A2bRegsObj);

            //Reg 133      - PDM_DEC_5 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "PDM_DEC_5";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x85, A2bRegsObj);

            //Reg 134      - PDM_DEC_6 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "PDM_DEC_6";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x86, A2bRegsObj);

            //Reg 135      - PDM_DEC_7 - Mask of valid bits = 00000111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "PDM_DEC_7";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x87, A2bRegsObj);

            //Reg 136      - PDM_DEC_8 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "PDM_DEC_8";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x88, A2bRegsObj);

            //Reg 137      - PDM_DEC_9 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "PDM_DEC_9";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x89, A2bRegsObj);

            //Reg 138      - PDM_DEC_10 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "PDM_DEC_10";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x8A, A2bRegsObj);

            //Reg 46       - I2S2_0A - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "I2S2_0A";
            A2bRegsObj.nCurrRegVal = 0x00;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x2E, A2bRegsObj);

            //Reg 48       - I2S2_1A - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "I2S2_1A";
            A2bRegsObj.nCurrRegVal = 0x00;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x30, A2bRegsObj);

            //Reg 240      - TDM4_0A - Mask of valid bits = 11111001
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "TDM4_0A";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0xF0, A2bRegsObj);

            //Reg 241      - TDM4_0B - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "TDM4_0B";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0xF1, A2bRegsObj);

            //Reg 242      - TDM4_0C - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "TDM4_0C";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0xF2, A2bRegsObj);

            //Reg 50      - I2S_XLAT - Mask of valid bits = 01111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "I2S_XLAT";
            // 64 in decimal equals 0x40, so bit 6 alone is set. That bit lies inside the mask
            // 01111111.
            A2bRegsObj.nCurrRegVal = 64;
            A2bRegsObj.nResetRegVal = 64;
            regModel.Add(0x32, A2bRegsObj);

            //Reg 51      - SYNC_CFG - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "SYNC_CFG";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x33, A2bRegsObj);

            //Reg 52      - CODEC_CFG - Mask of valid bits = 00000001
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "CODEC_CFG";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x34, A2bRegsObj);

            //Reg 53      - BCLK_CFG - Mask of valid bits = 11110100
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "BCLK_CFG";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x35, A2bRegsObj);

            //Reg 54      - LRCLK_CFG - Mask of valid bits = 11110101
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "LRCLK_CFG";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x36, A2bRegsObj);

            //Reg 55      - PINTYPE_CFG - Mask of valid bits = 01110111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "PINTYPE_CFG";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x37, A2bRegsObj);

            //Reg 56      - I2S2_1B - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "I2S2_1B";
            A2bRegsObj.nCurrRegVal = 0x00;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x38, A2bRegsObj);

            //Reg 57      - I2S2_0B - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "I2S2_0B";
            A2bRegsObj.nCurrRegVal = 0x00;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x39, A2bRegsObj);

            //Reg 112      - SRI_0_0 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "SRI_0_0";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x70, A2bRegsObj);

            //Reg 113      - SRI_0_1 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "SRI_0_1";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x71, A2bRegsObj);

            //Reg 114      - SRI_0_2 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "SRI_0_2";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x72, A2bRegsObj);

            //Reg 115      - SRI_0_3 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "SRI_0_3";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x73, A2bRegsObj);

            //Reg 116      - SRI_0_4 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "SRI_0_4";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x74, A2bRegsObj);

            //Reg 117      - SRI_0_5 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "SRI_0_5";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x75, A2bRegsObj);

            //Reg 118      - SRI_0_6 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "SRI_0_6";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x76, A2bRegsObj);

            //Reg 119      - SRI_0_7 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "SRI_0_7";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x77, A2bRegsObj);

            //Reg 120      - SRI_0_8 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "SRI_0_8";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x78, A2bRegsObj);

            //Reg 121      - SRI_0_9 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "SRI_0_9";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x79, A2bRegsObj);

            //Reg 58      - MS0_0 - Mask of valid bits = 11111111
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "MS0_0";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x3A, A2bRegsObj);

            //Reg 59      - MS0_1 - Mask of valid bits = 11111110
            A2bRegsObj = new A2BRegNameValMap();
            A2bRegsObj.sRegName = "MS0_1";
            A2bRegsObj.nCurrRegVal = 0;
            A2bRegsObj.nResetRegVal = 0x00;
            regModel.Add(0x3B, A2bRegsObj);

            // The caller receives the only reference to this new dictionary and owns it from here.
            return regModel;
        }
    }
}
