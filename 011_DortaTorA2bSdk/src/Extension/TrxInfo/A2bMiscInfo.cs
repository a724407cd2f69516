/*
 * Turns a line-fault interrupt type code into a readable message and reports through an out flag
 * whether that fault counts as critical.
 */
using System.Linq;


namespace DortaTor.A2bSdk.Extension.TrxInfo
{
    public class A2bMiscInfo
    {

        /// <summary>
        /// Any code not listed below gives an empty message with critical left false, so callers
        /// can test the message for emptiness.
        /// </summary>
        public string GetLineFaultMsg(int intrType, out bool critical)
        {
            string errorMsg = "";
            critical = false;

            // if line fault
            switch (intrType)
            {
                // Codes 9 and 41 share one message, as do 10 and 42; only these four codes set
                // critical to true.
                case 9:
                case 41:
                    errorMsg = "No driver is driving BUS (Bus B4 High) or bus is receiving signal from micro-controller";
                    critical = true;
                    break;
                case 10:
                case 42:
                    errorMsg = "Bus driver is not receiving pulse from Bus";
                    critical = true;
                    break;
                case 11:
                    errorMsg = "BUS is shorted to Battery";
                    break;
                case 12:
                    errorMsg = "Bus is shorted to Gnd(due to DC short in BP)";
                    break;
                case 13:
                    errorMsg = "Bus is not having DC connection";
                    break;
                case 14:
                    errorMsg = "Bus is having DC connection in reverse polarity";
                    break;
                case 15:
                    errorMsg = "Bus has an open circuit (AC or DC) or Unresponsive Node";
                    break;
                // Code 252 gives a shorter message than code 15, naming only the unresponsive
                // node.
                case 252:
                    errorMsg = "Unresponsive Node";
                    break;
                default:
                    errorMsg = "";
                    break;
            }


            return errorMsg;

        }
    }
}
