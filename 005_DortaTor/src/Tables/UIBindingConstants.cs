// Constant table the files use and the first commit does not hold, written from its callers (values from the names).
namespace A2bControls.Transceiver.BaseViewModels
{
    /// <summary>
    /// Every member is a public const, so the compiler copies its value into each assembly that
    /// uses it, and after a value changes those assemblies must be rebuilt to see the new text.
    /// Values are reached through the nested class, as UIBindingConstants.PropertyNames.BusAddr.
    /// </summary>
    public static class UIBindingConstants
    {
        public static class ConstStr
        {
            public const string _0x = "0x";
            public const string AD2429 = "AD2429";
            /// <summary>
            /// The value is "COAX" in capitals, though the identifier is Coax; string equality in
            /// C# is case-sensitive, so comparing against "Coax" would not match.
            /// </summary>
            public const string Coax = "COAX";
            public const string Default_PartNum = "Default_PartNum";
            /// <summary>
            /// These keys are not all "Default" plus a PropertyNames value: "Default" +
            /// VenblRTMModule gives DefaultVenblRTMModule, but "Default" + BusAddr gives
            /// DefaultBusAddr, not DefaultBusaddress, so they have to be used as written.
            /// </summary>
            public const string DefaultBusaddress = "DefaultBusaddress";
            public const string DefaultmainI2CAddress = "DefaultmainI2CAddress";
            public const string DefaultmainI2CAddressList = "DefaultmainI2CAddressList";
            public const string DefaultVenblRTMModule = "DefaultVenblRTMModule";
            /// <summary>
            /// The digit constants are char, not string: they compare with a single character, as
            /// in s[0] == '5', and need a conversion before being compared with a string such as
            /// "5".
            /// </summary>
            public const char FiveValue = '5';
            public const char FourValue = '4';
            public const string Hidden = "Hidden";
            public const string MainI2CAddressListString2 = "MainI2CAddressListString2";
            public const string MainI2CAddressListString3 = "MainI2CAddressListString3";
            public const string MainI2CAddressListString4 = "MainI2CAddressListString4";
            public const char OneValue = '1';
            public const char SevenValue = '7';
            public const string ShortCircuit = "ShortCircuit";
            public const char SixValue = '6';
            public const string Standard18 = "Standard18";
            public const string STP = "STP";
            /// <summary>
            /// This is the only visibility text here whose identifier differs from its value:
            /// StringVisible holds "Visible".
            /// </summary>
            public const string StringVisible = "Visible";
            public const char ThreeValue = '3';
            public const char TwoValue = '2';
            public const string UTP = "UTP";
            public const string X2 = "X2";
        }
        /// <summary>
        /// AD2429 sits in ConstStr, not here, so a lookup through PartConstant alone will not find
        /// it.
        /// </summary>
        public static class PartConstant
        {
            public const string AD2421 = "AD2421";
            public const string AD2422 = "AD2422";
            public const string AD2423 = "AD2423";
            public const string AD2425 = "AD2425";
            public const string AD2426 = "AD2426";
            public const string AD2427 = "AD2427";
        }
        /// <summary>
        /// Each value matches its identifier character for character, including lowercase starts
        /// such as chkCustomfromEEPROM and the double underscore in LblVisibilityExpectedHPSW__CFG;
        /// a name written with different case or a different number of underscores does not match.
        /// </summary>
        public static class PropertyNames
        {
            public const string AssignTabInfo = "AssignTabInfo";
            public const string BusAddr = "BusAddr";
            public const string CableLength = "CableLength";
            public const string CableLengthMax = "CableLengthMax";
            public const string CableLengthMin = "CableLengthMin";
            public const string CableType = "CableType";
            public const string CableTypeEn = "CableTypeEn";
            public const string CableTypeList = "CableTypeList";
            public const string ChkboxAutocalFactor = "ChkboxAutocalFactor";
            public const string ChkboxID = "ChkboxID";
            public const string ChkboxRespcyc = "ChkboxRespcyc";
            public const string ChkBx_I2CIntCmp = "ChkBx_I2CIntCmp";
            public const string ChkBxVisibilityLocalPwr = "ChkBxVisibilityLocalPwr";
            public const string chkCustomfromEEPROM = "chkCustomfromEEPROM";
            public const string chkCustomNodefromGPIO = "chkCustomNodefromGPIO";
            public const string chkCustomNodeMailbox = "chkCustomNodeMailbox";
            public const string chkEnableCustomNodeID = "chkEnableCustomNodeID";
            public const string cmbBxEEPROMAddrWidth = "cmbBxEEPROMAddrWidth";
            public const string CmbBxVisibilityHighPowerSelection = "CmbBxVisibilityHighPowerSelection";
            public const string CrossbarMat = "CrossbarMat";
            public const string EnableManualSlotUpdate = "EnableManualSlotUpdate";
            public const string EnChkBoxManualSlot = "EnChkBoxManualSlot";
            public const string HighPowerSelection = "HighPowerSelection";
            public const string HighPowerSelectionList = "HighPowerSelectionList";
            public const string LblVisibilityExpectedHPSW__CFG = "LblVisibilityExpectedHPSW__CFG";
            public const string MainI2CAddress = "MainI2CAddress";
            public const string NodeDiscoveryStatus = "NodeDiscoveryStatus";
            public const string NodeProperty = "NodeProperty";
            public const string NodeStreamList = "NodeStreamList";
            public const string ReadReg = "ReadReg";
            public const string SetReg = "SetReg";
            public const string SlotSize = "SlotSize";
            public const string txbxCustomString = "txbxCustomString";
            public const string txtCustomNodeID = "txtCustomNodeID";
            public const string txtEEPROMAddress = "txtEEPROMAddress";
            public const string txtenblCustNodeID = "txtenblCustNodeID";
            public const string TxtFWversion = "TxtFWversion";
            public const string txtGPIVal = "txtGPIVal";
            public const string txtMaxTimeout = "txtMaxTimeout";
            public const string txtMemoryAddr = "txtMemoryAddr";
            public const string TxtRespFactor = "TxtRespFactor";
            public const string txtRetryCount = "txtRetryCount";
            public const string VenblRTMModule = "VenblRTMModule";
            public const string WriteReg = "WriteReg";
        }
        /// <summary>
        /// EXP_HPSW_CFG has one underscore between HPSW and CFG, while
        /// PropertyNames.LblVisibilityExpectedHPSW__CFG has two, so that property name cannot be
        /// built by appending this register name to a prefix.
        /// </summary>
        public static class RegNames
        {
            public const string EXP_HPSW_CFG = "EXP_HPSW_CFG";
        }
    }
}
