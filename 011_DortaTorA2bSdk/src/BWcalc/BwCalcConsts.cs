using System.Collections.Generic;
using DortaTor.A2bSdk.Api;


namespace DortaTor.A2bSdk.BWcalc
{
    public static class BwCalcConsts
    {
        /// <summary>
        /// Mutable public statics, not const: any caller may reassign a value, and every
        /// calculation reading it afterwards sees the change process-wide.
        /// </summary>
        public static int TT = 8;                // TDM

        public static int Scf = 64;              // slots per channel fames
        public static int Srf = 64;              // slots per received channel fames

        /// <summary>
        /// 1024 bits of 20.35 ns give about 20.8 us, one 48 kHz frame period.
        /// </summary>
        public static double BitWidth = 20.35;   // time bit width is ns

        public static double TRXAtoBDelay =  8;  // ns
        public static double TRXBtoADelay =  9;  // ns
        public static double TRXAtoBDelayMax = 8;    // ns 
        public static double TRXBtoADelayMax = 8.5;  // ns 
        public static double TRXAtoBDelayAvg = 7.5;  // ns 
        public static double TRXBtoADelayAvg = 8.3;  // ns 

        public static double CablePropDelay = 6.5;  // ns

        public static int SamplingRate = 48000;     // Hz
        /// <summary>
        /// SF times SamplingRate is 49,152,000 bits per second on the bus.
        /// </summary>
        public static int SF = 1024;                // unit:bit # of bits in master frame:
        public static int nbitRESPCYC = 4;          // Response generation cycles:
        public static int ofsTRXRESCYC = 7;         // Startup response generation cycles

        /// <summary>
        /// Indexing a cable type absent from this map throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<ADI_A2B_CABLE_TYPE, double> Cabledelay = new Dictionary<ADI_A2B_CABLE_TYPE, double>()
        {
            {ADI_A2B_CABLE_TYPE.UTP, 6.0},
            {ADI_A2B_CABLE_TYPE.XLR, 7.0},
            {ADI_A2B_CABLE_TYPE.RJ45, 8.0}
        };

        /// <summary>
        /// Texts of the verbose bandwidth locations: "Node 2, Port A"; node -1 (the main node) is
        /// shown as InvalidNodeString.
        /// </summary>
        public const string NodeConst = "Node ";
        public const string PortConst = ", Port ";
        public const string InvalidNodeString = "Main Node";
    }
}
