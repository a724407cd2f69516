namespace DortaTor.A2bSdk.RegModel
{
    // Structure to hold Vtg0 to Vtg7 values.
    public struct A2B_VMTR_VTG
    {
        // DCDC secondary output voltage, Vtg0 to Vtg7 measurement - MIN voltage (bits
        // 0-7)
        // Calculate voltages by reading A2B_REG_VTG0H and A2B_REG_VTG0L and applying
        // this formula:
        // A2B_REG_VTG0H[7:0] + (A2B_REG_VTG0L[7:4])/16 + (A2B_REG_VTG0L[3:0])/256
        public byte nVmin;
        // DCDC secondary output voltage, Vtg0 to Vtg7 measurement - MAX voltage (bits
        // 0-7)
        // Calculate voltages by reading A2B_REG_VTG0H and A2B_REG_VTG0L and applying
        // this formula:
        // A2B_REG_VTG0H[7:0] + (A2B_REG_VTG0L[7:4])/16 + (A2B_REG_VTG0L[3:0])/256
        public byte nVmax;
    }
}
