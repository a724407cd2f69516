namespace DortaTor.A2bSdk.RegModel
{
    // Structure to hold A2B_SUBNODE_PROGRAMMABLE values.
    public struct A2B_SUBNODE_PROGRAMMABLE
    {
        // > I2S Configuration Register.
        public byte nI2SReg;
        // > Rate Configuration Register.
        public byte nRateReg;
        // > Pin Configuration Register.
        public byte nPinConfigReg;
        // > GPIO/D Pin Configuration Register.
        public byte nGpioDConfigReg;
    }
}
