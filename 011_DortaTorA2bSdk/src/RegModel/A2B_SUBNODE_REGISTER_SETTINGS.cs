namespace DortaTor.A2bSdk.RegModel
{
    // Structure to hold A2B_SUBNODE_REGISTER_SETTINGS values.
    public struct A2B_SUBNODE_REGISTER_SETTINGS
    {
        // Switching and Control.
        // Configuration for buffered I2C/SPI control port tx buffer and rx buffer.
        // Configuration for buffered HOST8/16 interface status/control and rx buffer (Siggen).
        public byte nSWCTL;
        // Test Mode.
        public byte nTESTMODE;
        // Bit Error Control.
        public byte nBECCTL;
        // Error Management.
        public byte nERRMGMT;
        // PLL Control.
        public byte nPLLCTL;
        // I2S/TDM Test-TX Control Register.
        public byte nI2STEST;
        // General Error.
        public byte nGENERR;
        // RAISE Configuration.
        public byte nRAISE;
        // Bus Master Mode Configuration.
        public byte nBMMCFG;
        // Suspend Mode Configuration.
        public byte nSUSCFG;
        // Mailbox 0 Control.
        public byte nMBOX0CTL;
        // Mailbox 1 Control.
        public byte nMBOX1CTL;
        // TxA Control.
        public byte nTXACTL;
        // TxB Control.
        public byte nTXBCTL;
        // Subordinate node Control Register.
        public byte nCONTROL;
        // Switching and Control (Siggen).
        // Configuration for buffered I2C/SPI control port tx buffer and rx buffer.
        // Configuration for buffered HOST8/16 interface status/control and rx buffer (Siggen).
        public byte nSWCTL2;
        // Switching and Control (Siggen).
        // Configuration for buffered I2C/SPI control port tx buffer and rx buffer.
        // Configuration for buffered HOST8/16 interface status/control and rx buffer (Siggen).
        public byte nSWCTL3;
        // Switching and Control (Siggen).
        // Configuration for buffered I2C/SPI control port tx buffer and rx buffer.
        // Configuration for buffered HOST8/16 interface status/control and rx buffer (Siggen).
        public byte nSWCTL5;
    }
}
