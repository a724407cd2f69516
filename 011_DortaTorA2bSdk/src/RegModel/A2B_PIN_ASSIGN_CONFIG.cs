/*
 * Groups one node's per-pin assignments, with one object per named pin plus a GPIO mode byte. Each
 * pin gets a fixed pin number when the object is built.
 */
namespace DortaTor.A2bSdk.RegModel
{
    public class A2B_PIN_ASSIGN_CONFIG
    {
        public A2B_PIN_ASSIGNMENT oSio0;
        public A2B_PIN_ASSIGNMENT oSio1;
        public A2B_PIN_ASSIGNMENT oSio2;
        public A2B_PIN_ASSIGNMENT oSio3;
        public A2B_PIN_ASSIGNMENT oSio4;
        public A2B_PIN_ASSIGNMENT oGPIO7;
        public A2B_PIN_ASSIGNMENT oSDA;
        public A2B_PIN_ASSIGNMENT oSCL;
        public A2B_PIN_ASSIGNMENT oMISO;
        public A2B_PIN_ASSIGNMENT oMOSI;
        public A2B_PIN_ASSIGNMENT oSCK;
        public A2B_PIN_ASSIGNMENT oADR1;
        public A2B_PIN_ASSIGNMENT oADR2;
        public byte nGpioMode;

        /// <summary>
        /// Every pin object is created before any pin number is written, so none of those writes
        /// hits a null field. A new config therefore has no null pin entries.
        /// </summary>
        public A2B_PIN_ASSIGN_CONFIG()
        {
            oSio0 = new A2B_PIN_ASSIGNMENT();
            oSio1 = new A2B_PIN_ASSIGNMENT();
            oSio2 = new A2B_PIN_ASSIGNMENT();
            oSio3 = new A2B_PIN_ASSIGNMENT();
            oSio4 = new A2B_PIN_ASSIGNMENT();
            oGPIO7 = new A2B_PIN_ASSIGNMENT();
            oSDA = new A2B_PIN_ASSIGNMENT();
            oSCL = new A2B_PIN_ASSIGNMENT();
            oMISO = new A2B_PIN_ASSIGNMENT();
            oMOSI = new A2B_PIN_ASSIGNMENT();
            oSCK = new A2B_PIN_ASSIGNMENT();
            oADR1 = new A2B_PIN_ASSIGNMENT();
            oADR2 = new A2B_PIN_ASSIGNMENT();
            // Pin numbers run from 0x00 to 0x0C in field order, so oGPIO7 gets 0x05, not 7. Only
            // the numbers are set here; function and I/O mapping keep their field defaults.
            oSio0.nPinNum = 0x00;
            oSio1.nPinNum = 0x01;
            oSio2.nPinNum = 0x02;
            oSio3.nPinNum = 0x03;
            oSio4.nPinNum = 0x04;
            oGPIO7.nPinNum = 0x05;
            oSDA.nPinNum = 0x06;
            oSCL.nPinNum = 0x07;
            oMISO.nPinNum = 0x08;
            oMOSI.nPinNum = 0x09;
            oSCK.nPinNum = 0x0A;
            oADR1.nPinNum = 0x0B;
            oADR2.nPinNum = 0x0C;
            nGpioMode = 0x00;
        }
    }
}
