/*
 * Collects the fixed texts that the transceiver function-assignment tables use as keys, row labels
 * and selectable values. Every member is a public const string, so callers compare or look up the
 * text directly, and the compiler copies each value into the calling code. The groups are not
 * linked through types. Pin names, per-package pin-number lists and pin functions are matched only
 * by text, so equal texts from different groups cannot be told apart once read.
 */
namespace DortaTor.A2bSdk.Extension.TrxInfo.Resources
{
    /// <summary>
    /// Pin-assignment texts of the function-assignment tables (FunctionAssignHelper): pin names,
    /// pin numbers per package, selectable pin functions, GPIO names and IO numbers, and the
    /// AD2421 variant keys. The missing resource table, written from its callers: pin names follow
    /// the row order the transceiver views expect, IO numbers are the "IO0".."IO8" names those views
    /// switch on.
    /// </summary>
    public static class Strings
    {
        // AD2421 variant keys of FunctionAssignHelper.VariantDictionary
        public const string AD2421_1883bC = "AD2421_1883bC";
        /// <summary>
        /// Each variant key's text equals its field name. For example, AD2421_7081iWx holds
        /// "AD2421_7081iWx".
        /// </summary>
        public const string AD2421_4865bC = "AD2421_4865bC";
        public const string AD2421_7061iC = "AD2421_7061iC";
        public const string AD2421_7063iC = "AD2421_7063iC";
        public const string AD2421_7065iC = "AD2421_7065iC";
        public const string AD2421_7081iC = "AD2421_7081iC";
        public const string AD2421_7081iWx = "AD2421_7081iWx";
        public const string AD2421_7083iC = "AD2421_7083iC";
        public const string AD2421_7083iWx = "AD2421_7083iWx";
        public const string AD2421_7085iC = "AD2421_7085iC";

        // GPIO names
        public const string Gpio0 = "GPIO0";
        /// <summary>
        /// The nine GPIO names, GPIO0 to GPIO8, line up by index with the nine IO numbers IO0 to
        /// IO8 below.
        /// </summary>
        public const string Gpio1 = "GPIO1";
        public const string Gpio2 = "GPIO2";
        public const string Gpio3 = "GPIO3";
        public const string Gpio4 = "GPIO4";
        public const string Gpio5 = "GPIO5";
        public const string Gpio6 = "GPIO6";
        public const string Gpio7 = "GPIO7";
        public const string Gpio8 = "GPIO8";

        // IO numbers
        public const string Gpio0val = "IO0";
        public const string Gpio1val = "IO1";
        public const string Gpio2val = "IO2";
        public const string Gpio3val = "IO3";
        public const string Gpio4val = "IO4";
        public const string Gpio5val = "IO5";
        public const string Gpio6val = "IO6";
        public const string Gpio7val = "IO7";
        public const string Gpio8val = "IO8";

        // Pin names
        public const string Pin1 = "IO0";
        /// <summary>
        /// Pin names are not unique. ADR1 is both Pin2 and Pin22, ADR2 is both Pin3 and Pin20,
        /// GPIO2 is both Pin26 and Pin29, and GPIO3 is both Pin28 and Pin35. A lookup from a name
        /// back to a pin therefore cannot single out one pin. Pin1 holds IO0, the same text as
        /// Gpio0val.
        /// </summary>
        public const string Pin2 = "ADR1";
        public const string Pin3 = "ADR2";
        public const string Pin4 = "DTX0";
        public const string Pin5 = "DTX1";
        /// <summary>
        /// Pin6 holds GPIO4 and Pin8 holds GPIO7, the same texts as Gpio4 and Gpio7 above.
        /// </summary>
        public const string Pin6 = "GPIO4";
        public const string Pin7 = "DRX1";
        public const string Pin8 = "GPIO7";
        /// <summary>
        /// Pin14 and Pin16 hold the same texts as the miso and mosi pin functions below.
        /// </summary>
        public const string Pin14 = "MISO";
        public const string Pin16 = "MOSI";
        public const string Pin18 = "SCK";
        public const string Pin20 = "ADR2";
        public const string Pin22 = "ADR1";
        public const string Pin26 = "GPIO2";
        public const string Pin27 = "GPIO0";
        public const string Pin28 = "GPIO3";
        public const string Pin29 = "GPIO2";
        public const string Pin31 = "GPIO1";
        public const string Pin33 = "SDA";
        public const string Pin34 = "SCL";
        public const string Pin35 = "GPIO3";

        // Pin numbers, AD243x package
        public const string Pin6val = "6";
        /// <summary>
        /// Each value is the decimal text of the number in its field name; for example, Pin27val is
        /// "27".
        /// </summary>
        public const string Pin8val = "8";
        public const string Pin14val = "14";
        public const string Pin16val = "16";
        public const string Pin18val = "18";
        public const string Pin20val = "20";
        public const string Pin22val = "22";
        /// <summary>
        /// The numbers 27, 29, 31, 33, 34 and 35 appear only in this list. The AD2430/AD2438 list
        /// below has 26 and 28 in their place.
        /// </summary>
        public const string Pin27val = "27";
        public const string Pin29val = "29";
        public const string Pin31val = "31";
        public const string Pin33val = "33";
        public const string Pin34val = "34";
        public const string Pin35val = "35";

        // Pin numbers, AD2430/AD2438 package
        public const string Pin6valAD243038 = "6";
        public const string Pin8valAD243038 = "8";
        public const string Pin14valAD243038 = "14";
        public const string Pin16valAD243038 = "16";
        public const string Pin18valAD243038 = "18";
        public const string Pin20valAD243038 = "20";
        public const string Pin22valAD243038 = "22";
        /// <summary>
        /// 26 and 28 are the two numbers this list adds to the 6 to 22 it shares with the AD243x
        /// list.
        /// </summary>
        public const string Pin26valAD243038 = "26";
        public const string Pin28valAD243038 = "28";

        // Pin numbers, AD242x package
        public const string Pin1valAD242x = "1";
        /// <summary>
        /// The AD242x list is the contiguous range 1 to 8, matching the names Pin1 to Pin8 above.
        /// </summary>
        public const string Pin2valAD242x = "2";
        public const string Pin3valAD242x = "3";
        public const string Pin4valAD242x = "4";
        public const string Pin5valAD242x = "5";
        public const string Pin6valAD242x = "6";
        public const string Pin7valAD242x = "7";
        public const string Pin8valAD242x = "8";

        // Pin functions
        public const string en8chd = "EN8CH";
        /// <summary>
        /// All function texts are upper case. gpio4opt1d is the only one with spaces and
        /// parentheses, and gpio0d holds GPIO with no digit.
        /// </summary>
        public const string enprd = "ENPR";
        public const string enstxrc = "ENSTXRC";
        public const string gpio0d = "GPIO";
        public const string gpio1d = "GPIO1";
        public const string gpio2d = "GPIO2";
        public const string gpio4d = "GPIO4";
        public const string gpio4opt1d = "GPIO4 (option 1)";
        public const string gpio8d = "GPIO8";
        public const string gpio9d = "GPIO9";
        public const string gpio11d = "GPIO11";
        public const string gpio12 = "GPIO12";
        public const string gpio13d = "GPIO13";
        public const string irq0 = "IRQ0";
        public const string irq1 = "IRQ1";
        public const string irq2 = "IRQ2";
        public const string miso = "MISO";
        public const string mosi = "MOSI";
        public const string policy = "POLICY";
        public const string scl0 = "SCL0";
        public const string scl1 = "SCL1";
        public const string sda1 = "SDA1";
        public const string sio4 = "SIO4";
        public const string ss = "SS";
        public const string ss0 = "SS0";
        public const string ss1 = "SS1";
        public const string txrx0 = "TXRX0";
        /// <summary>
        /// txrx0 and txrx0d hold the same text, TXRX0, just as txrx1 and txrx1d both hold TXRX1. A
        /// stored value therefore cannot show which constant of the pair produced it.
        /// </summary>
        public const string txrx0d = "TXRX0";
        public const string txrx1 = "TXRX1";
        public const string txrx1d = "TXRX1";
    }
}
