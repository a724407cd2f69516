namespace DortaTor.A2bSdk.RegModel
{
    // Structure to hold A2B_VMTR_SETTINGS values.
    public struct A2B_VMTR_SETTINGS
    {
        // Voltages [Vtg0, Vtg1, Vtg2, Vtg3, Vtg4, Vtg5, Vtg6]
        // Enable/disable all future voltage measurements until disabled (0=Disable,
        // 1=Enable).
        public byte bVEN;
        // Enable or disable the interrupt mask (0=Disable Int, 1=Enable Int).
        public byte bIntEN;
        // DCDC secondary output voltage measurement - MAX voltage exceeds this threshold
        // (bits 0-7)
        // Calculate voltages by reading A2B_REG_VTG0H and A2B_REG_VTG0L and applying
        // this formula:
        // A2B_REG_VTG0H[7:0] + (A2B_REG_VTG0L[7:4])/16 + (A2B_REG_VTG0L[3:0])/256
        public byte nMxStat;
        // DCDC secondary output voltage measurement - MIN voltage exceeds this threshold
        // (bits 0-7)
        // Calculate voltages by reading A2B_REG_VTG0H and A2B_REG_VTG0L and applying
        // this formula:
        // A2B_REG_VTG0H[7:0] + (A2B_REG_VTG0L[7:4])/16 + (A2B_REG_VTG0L[3:0])/256
        public byte nMinStat;
        // Voltages
        public A2B_VMTR_VTG oVtg0;
        // Voltages
        public A2B_VMTR_VTG oVtg1;
        // Voltages
        public A2B_VMTR_VTG oVtg2;
        // Voltages
        public A2B_VMTR_VTG oVtg3;
        // Voltages
        public A2B_VMTR_VTG oVtg4;
        // Voltages
        public A2B_VMTR_VTG oVtg5;
        // Voltages
        public A2B_VMTR_VTG oVtg6;
    }
}
