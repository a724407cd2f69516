/*
 * Holds one register address and its value as two ints. The parameterless constructor leaves both
 * at zero, and the two-argument one sets them through the properties.
 */
namespace DortaTor.A2bSdk.Api
{
    public class RegAddrValPair
    {

        private int _regAddr;

        private int _regVal;

        public int RegAddr
        {
            get
            {
                return _regAddr;
            }
            set
            {
                _regAddr = value;
            }
        }

        public int RegVal
        {
            get
            {
                return _regVal;
            }
            set
            {
                _regVal = value;
            }
        }

        public RegAddrValPair()
        {
        }

        public RegAddrValPair(int Addr, int Val)
        {
            RegAddr = Addr;
            RegVal = Val;
        }
    }
}
