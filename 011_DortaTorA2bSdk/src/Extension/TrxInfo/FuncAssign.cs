/*
 * Plain data holder for one pin's text fields and option list, with no logic.
 */
using System.Collections.ObjectModel;


namespace DortaTor.A2bSdk.Extension.TrxInfo
{
    public class FuncAssign
    {
        public string pinname;
        public string pinNumber;
        /// <summary>
        /// Stays null until a caller assigns it, since the constructor sets nothing.
        /// </summary>
        public ObservableCollection<string> Options;
        public string functionality;
        public string IONumber;
        public FuncAssign()
        {

        }
    }
}
