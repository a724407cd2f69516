namespace DortaTor.A2bSdk.RegModel
{
    // Structure to hold A2B_SUBNODE_PIN_MUX_SETTINGS values.
    public struct A2B_SUBNODE_PIN_MUX_SETTINGS
    {
        // GPIO 0 Pin usage.
        public byte bGPIO0PinUsage;
        // GPIO 1 Pin usage.
        public byte bGPIO1PinUsage;
        // GPIO 2 Pin usage.
        public byte bGPIO2PinUsage;
        // GPIO 3 Pin usage.
        public byte bGPIO3PinUsage;
        // GPIO 4 Pin usage.
        public byte bGPIO4PinUsage;
        // GPIO 5 Pin usage.
        public byte bGPIO5PinUsage;
        // GPIO 6 Pin usage.
        public byte bGPIO6PinUsage;
        // GPIO 7 Pin usage.
        public byte bGPIO7PinUsage;
    }
}
