/*
 * Holds one pin's function, I/O mapping and pin number.
 */
namespace DortaTor.A2bSdk.RegModel
{
    public class A2B_PIN_ASSIGNMENT
    {
        public A2B_PIN_FUNCTION eFunc;
        public A2B_PIN_IO_MAPPING eIoMapping;
        public byte nPinNum;
    }
}
