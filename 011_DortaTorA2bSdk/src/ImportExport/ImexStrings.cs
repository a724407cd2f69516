/*
 * Maps integer ids to fixed strings for the import/export code. The strings include literal values
 * such as "16", "true" and "1", qualified enum member names, field names and human-readable
 * setting labels. The static constructor fills one private dictionary before the first call to
 * Get, and nothing in the class changes it afterwards. Callers pass an id to Get and receive the
 * mapped string, or null when the id has no entry. The ids hard-coded in callers must therefore
 * match the keys added here exactly.
 */
using System.Collections.Generic;

namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// Holds no instance state: every member is static, and Get is the only member other code can
    /// reach.
    /// </summary>
    internal static class ImexStrings
    {
        /// <summary>
        /// Keyed by the numeric id that callers pass to Get. It is written only inside the static
        /// constructor, so after type initialisation it is only read.
        /// </summary>
        private static Dictionary<int, string> Entries;

        /// <summary>
        /// Returns whatever TryGetValue produced: the mapped string on a hit, or null on a miss,
        /// because TryGetValue sets its out value to default(string) when the key is absent. No
        /// exception is thrown for an unknown id, so a caller that formats or concatenates the
        /// result must handle null itself; string.Format, for example, throws ArgumentNullException
        /// when given a null format.
        /// </summary>
        internal static string Get(int id)
        {
            Entries.TryGetValue(id, out string value);
            return value;
        }

        /// <summary>
        /// Runs once, before Get is first used. Each entry is added with Dictionary.Add, which
        /// throws ArgumentException on a repeated key. Thrown here, that surfaces as a
        /// TypeInitializationException and leaves the whole class unusable, so every new id must
        /// differ from all existing ones. The 403 is only an initial capacity: it sets how many
        /// entries fit before the table resizes, not a limit.
        /// </summary>
        static ImexStrings()
        {
            Entries = new Dictionary<int, string>(403);

            // Plain literal values written as field contents rather than labels. SubNode_242x_Imex
            // picks "16" or "32" for the TDM channel size, "true" or "false" for peripheral flags,
            // and "1" or "0" for single-bit settings.
            Entries.Add(2386, "16");
            Entries.Add(2450, "32");
            Entries.Add(2550, "true");
            Entries.Add(2562, "false");
            Entries.Add(2664, "1");
            Entries.Add(2682, "0");
            Entries.Add(2832, "Family");
            Entries.Add(2836, "DataType");
            Entries.Add(2858, "Value");
            // AsText in SubNode_242x_Imex prepends entry 2868 to string.Format(entry 2876, value).
            // Because 2876 is "{0}", the value is rendered by its default string conversion.
            Entries.Add(2868, "");
            Entries.Add(2876, "{0}");
            Entries.Add(3782, "NameSpace");
            // Qualified device-type names. The sub-node formatter chooses 4054, 4042, 4070, 4020
            // or 4100 for a peripheral's eDeviceType of 0, 1, 3, 4 or 2 respectively, so key order
            // here does not follow those numeric values.
            Entries.Add(4020, "RaldarenA2bDeviceType.DT_AD242x_M");
            Entries.Add(4042, "RaldarenA2bDeviceType.eAD2420");
            Entries.Add(4046, "Stream");
            Entries.Add(4054, "RaldarenA2bDeviceType.eAD2428");
            Entries.Add(4070, "RaldarenA2bDeviceType.eAD2425");
            Entries.Add(4100, "RaldarenA2bDeviceType.eAD2427");
            Entries.Add(4120, "Integer");
            Entries.Add(4128, "Boolean");
            Entries.Add(4278, "RaldarenA2bDeviceType");
            Entries.Add(4344, "RaldarenA2bI2SBitrate.");
            // GPIO pin-use names. The sub-node formatter writes 7108 and 7120 as the fallback for
            // GPIO5 and GPIO6 when their usage code matches none of its explicit cases.
            Entries.Add(6726, "RaldarenA2bGPIOPinUse.DISABLE");
            Entries.Add(6968, "RaldarenA2bGPIOPinUse.OUTPUT");
            Entries.Add(7108, "RaldarenA2bGPIOPinUse.FS");
            Entries.Add(7120, "RaldarenA2bGPIOPinUse.BCLK");
            Entries.Add(9246, "NodeCount");
            Entries.Add(9270, "SourceNodeCount");
            Entries.Add(9278, "Filename");
            Entries.Add(9374, "Authentication");
            Entries.Add(9542, "VendorId");
            Entries.Add(9616, "VersionId");
            Entries.Add(9630, "ProductId");
            Entries.Add(9648, "Capability");
            // Interrupt polarity names, which the sub-node formatter also uses for sync polarity,
            // both BCLK polarities, IRQ inversion and per-pin interrupt polarity. In most of
            // these, a setting of 0 selects 9722 (ACTIVE_LOW) and any other value selects 9694
            // (ACTIVE_HIGH).
            Entries.Add(9694, "RaldarenA2bIntPolarity.IRQB_ACTIVE_HIGH");
            Entries.Add(9722, "RaldarenA2bIntPolarity.IRQB_ACTIVE_LOW");
            // Section labels, one for each GPIOD pin from D0 to D7.
            Entries.Add(9992, "GPIODetails for GPIOD0");
            Entries.Add(10036, "RaldarenA2bnPDMDataRate.");
            Entries.Add(10102, "GPIODetails for GPIOD1");
            Entries.Add(10174, "GPIODetails for GPIOD2");
            Entries.Add(10246, "GPIODetails for GPIOD3");
            Entries.Add(10318, "GPIODetails for GPIOD4");
            Entries.Add(10390, "GPIODetails for GPIOD5");
            Entries.Add(10462, "GPIODetails for GPIOD6");
            Entries.Add(10534, "GPIODetails for GPIOD7");
            Entries.Add(10612, "NumOfSlots");
            Entries.Add(10630, "ClkMode");
            Entries.Add(10688, "InitiateDiscovery");
            Entries.Add(10718, "I2CAddress");
            Entries.Add(10762, "DeviceType");
            Entries.Add(10780, "UseTx0");
            Entries.Add(10794, "UseRx0");
            Entries.Add(10808, "UseTx1");
            Entries.Add(10822, "UseRx1");
            Entries.Add(10836, "TxSlot0");
            Entries.Add(10850, "RxSlot0");
            Entries.Add(10864, "TxSlot1");
            Entries.Add(10878, "RxSlot1");
            Entries.Add(10892, "PgmPeridiocDiscovery");
            Entries.Add(10920, "PeridiocDiscoveryFile");
            // Labels for the I2S, rate, control-slot and GPIO settings. Their ids mostly rise, but
            // Get relies on neither key order nor spacing.
            Entries.Add(11256, "TDM Mode");
            Entries.Add(11302, "TDM Channel Size");
            Entries.Add(11379, "Sync Mode");
            Entries.Add(11426, "Sync Polarity");
            Entries.Add(11471, "Early Sync");
            Entries.Add(11516, "Sync Offset");
            Entries.Add(11561, "BCLK Tx Polarity");
            Entries.Add(11577, "BCLK Rx Polarity");
            Entries.Add(11593, "Tx Interleave");
            Entries.Add(11608, "Rx Interleave");
            Entries.Add(11623, "Sampling Rate");
            Entries.Add(11638, "Reduce Bitrate");
            Entries.Add(11653, "RBCLK rate");
            Entries.Add(11665, "I2S as Subnode to Share bus Slot");
            Entries.Add(11740, "LSB valid for RX Sharing node");
            Entries.Add(11811, "Extra Ch valid for RX Sharing node");
            Entries.Add(11877, "Extra Bit valid for RX Sharing node");
            Entries.Add(11944, "Strobe from Local slave or I2S master");
            Entries.Add(12022, "Direction for Strobe");
            Entries.Add(12095, "Strobe Offset");
            Entries.Add(123016, "String");
            // TDM mode names selected by the sub-node formatter's switch on nTDMMode. Mode 0 maps
            // to 123088, mode 1 to 123100, and so on up to mode 6 at 123166. Every other value,
            // including negatives, maps to 123180 (TDM16_MODE).
            Entries.Add(123088, "RaldarenA2bTDMMode.RIGHTJUST_MODE");
            Entries.Add(123100, "RaldarenA2bTDMMode.TDM2_MODE");
            Entries.Add(123112, "RaldarenA2bTDMMode.TDM4_MODE");
            Entries.Add(123124, "RaldarenA2bTDMMode.TDM8_MODE");
            Entries.Add(123138, "RaldarenA2bTDMMode.TDM8_MODE_W_GPIO");
            Entries.Add(123152, "RaldarenA2bTDMMode.TDM8_MODE_W_TDMRES");
            Entries.Add(123166, "RaldarenA2bTDMMode.TDM12_MODE");
            Entries.Add(123180, "RaldarenA2bTDMMode.TDM16_MODE");
            Entries.Add(123298, "Converted Sampling Freq");
            Entries.Add(123695, "Resp Cycle");
            Entries.Add(123707, "I2C Standard");
            Entries.Add(123719, "superframe rate");
            Entries.Add(123738, "Pass Up Slots");
            Entries.Add(123753, "Pass Dwn Slots");
            Entries.Add(123769, "Dwn slots for Contribution");
            Entries.Add(123792, "Dwn Contribution Offset");
            Entries.Add(123816, "Local Up Consume Slots");
            Entries.Add(123839, "Uptream Consume Slots");
            Entries.Add(123861, "Broadcast Slots");
            Entries.Add(123877, "Local Dwn Slots Consume");
            Entries.Add(123901, "Use Dwn slot Consume Mask");
            Entries.Add(123929, "Downstream Consume Slots");
            // Keys need not be added in ascending order: 123903 is added after 123929. Lookup is
            // by hash, so position in this list has no effect on results.
            Entries.Add(123903, "Local Up Slots Contribution");
            Entries.Add(123932, "Upstrm Contribution Offset");
            Entries.Add(124001, "Pin Routing GPIO0");
            Entries.Add(124021, "Pin Routing GPIO1");
            Entries.Add(124041, "Pin Routing GPIO2");
            Entries.Add(124061, "Pin Routing GPIO3");
            Entries.Add(124081, "Pin Routing GPIO4");
            Entries.Add(124101, "Pin Routing GPIO5");
            Entries.Add(124121, "Pin Routing GPIO6");
            Entries.Add(124141, "Pin Routing GPIO7");
            Entries.Add(124208, "High Drive Strength");
            Entries.Add(124230, "A2B as Slave for AD");
            Entries.Add(124253, "Sync With Master signal in");
            Entries.Add(124566, "Data");
            Entries.Add(124575, "Msg");
            // Four groups of eight labels, Port0 to Port7, with suffixes -0 to -3. Within a group
            // the keys rise by 11 (124623, 124634, ...), and each group starts 192 above the
            // previous one (124623 to 124815).
            Entries.Add(124623, "Port0-0");
            Entries.Add(124634, "Port1-0");
            Entries.Add(124645, "Port2-0");
            Entries.Add(124656, "Port3-0");
            Entries.Add(124667, "Port4-0");
            Entries.Add(124678, "Port5-0");
            Entries.Add(124689, "Port6-0");
            Entries.Add(124700, "Port7-0");
            Entries.Add(124815, "Port0-1");
            Entries.Add(124826, "Port1-1");
            Entries.Add(124837, "Port2-1");
            Entries.Add(124848, "Port3-1");
            Entries.Add(124859, "Port4-1");
            Entries.Add(124870, "Port5-1");
            Entries.Add(124881, "Port6-1");
            Entries.Add(124892, "Port7-1");
            Entries.Add(125007, "Port0-2");
            Entries.Add(125018, "Port1-2");
            Entries.Add(125029, "Port2-2");
            Entries.Add(125040, "Port3-2");
            Entries.Add(125051, "Port4-2");
            Entries.Add(125062, "Port5-2");
            Entries.Add(125073, "Port6-2");
            Entries.Add(125084, "Port7-2");
            Entries.Add(125199, "Port0-3");
            Entries.Add(125210, "Port1-3");
            Entries.Add(125221, "Port2-3");
            Entries.Add(125232, "Port3-3");
            Entries.Add(125243, "Port4-3");
            Entries.Add(125254, "Port5-3");
            Entries.Add(125265, "Port6-3");
            Entries.Add(125276, "Port7-3");
            Entries.Add(125291, "Int Weak Pull Up");
            Entries.Add(125315, "Fwd Pull only during reset");
            Entries.Add(125421, "Interrupt");
            Entries.Add(125433, "Interrupt Polarity");
            // Section labels GPIO0 to GPIO7, kept separate from the GPIOD labels above.
            Entries.Add(126197, "GPIODetails for GPIO0");
            Entries.Add(126269, "GPIODetails for GPIO1");
            Entries.Add(126341, "GPIODetails for GPIO2");
            Entries.Add(126413, "GPIODetails for GPIO3");
            Entries.Add(126485, "GPIODetails for GPIO4");
            Entries.Add(126557, "GPIODetails for GPIO5");
            Entries.Add(126629, "GPIODetails for GPIO6");
            Entries.Add(126701, "GPIODetails for GPIO7");
            Entries.Add(126735, "Interrupt Pin");
            Entries.Add(126752, "Output Pin Value");
            Entries.Add(126772, "GPIO pin in Disable Mode");
            Entries.Add(126952, "PDM0 Slots");
            Entries.Add(126963, "PDM1Slots");
            Entries.Add(127092, "PDM DecimatorFilter HPF Use");
            Entries.Add(127124, "PDM data rate");
            Entries.Add(127349, "Report Header Cntrl Error");
            Entries.Add(127470, "Report Data Delimiter Error");
            Entries.Add(127553, "Report CRC Error");
            Entries.Add(127600, "Report Data Parity Error");
            Entries.Add(127656, "Report Power Error");
            Entries.Add(127703, "Report Error Counter Overflow");
            Entries.Add(127762, "Report SRF Discovery Miss");
            Entries.Add(127820, "Report SRF CRC Error");
            Entries.Add(127877, "Report GPIO0 interrupt");
            Entries.Add(127935, "Report GPIO1 interrupt");
            Entries.Add(127993, "Report GPIO2 interrupt");
            Entries.Add(128051, "Report GPIO3 interrupt");
            Entries.Add(128109, "Report GPIO4 interrupt");
            Entries.Add(128167, "Report GPIO5 interrupt");
            Entries.Add(128225, "Report GPIO6 interrupt");
            Entries.Add(128283, "Report GPIO7 interrupt");
            // Configuration-block names for GPIOD0 to GPIOD7, with keys 30 apart (128371, 128401,
            // ...). They are followed by the distance, inversion and per-port mask labels.
            Entries.Add(128371, "A2B_GPIOD0_PIN_CONFIG");
            Entries.Add(128401, "A2B_GPIOD1_PIN_CONFIG");
            Entries.Add(128431, "A2B_GPIOD2_PIN_CONFIG");
            Entries.Add(128461, "A2B_GPIOD3_PIN_CONFIG");
            Entries.Add(128491, "A2B_GPIOD4_PIN_CONFIG");
            Entries.Add(128521, "A2B_GPIOD5_PIN_CONFIG");
            Entries.Add(128551, "A2B_GPIOD6_PIN_CONFIG");
            Entries.Add(128581, "A2B_GPIOD7_PIN_CONFIG");
            Entries.Add(128613, "GPIO Distance");
            Entries.Add(128633, "GPIO signal inverted");
            Entries.Add(128655, "BusPort0Mask");
            Entries.Add(128667, "BusPort1Mask");
            Entries.Add(128679, "BusPort2Mask");
            Entries.Add(128691, "BusPort3Mask");
            Entries.Add(128703, "BusPort4Mask");
            Entries.Add(128715, "BusPort5Mask");
            Entries.Add(128727, "BusPort6Mask");
            Entries.Add(128739, "BusPort7Mask");
            // Labels for CLK1 and CLK2 predivide, divide and invert, matching the six clock values
            // the sub-node formatter writes.
            Entries.Add(128787, "CLK1 Settings");
            Entries.Add(128803, "CLK1 Predivide");
            Entries.Add(128821, "CLK1 Divide");
            Entries.Add(128837, "CLK1 Invert");
            Entries.Add(128854, "CLK2 Settings");
            Entries.Add(128870, "CLK2 Predivide");
            Entries.Add(128888, "CLK2 Divide");
            Entries.Add(128904, "CLK2 Invert");
            // Register names in the same order, SWCTL through TXBCTL, in which the sub-node
            // formatter writes the values from sRegSettings.
            Entries.Add(128921, "SWCTL");
            Entries.Add(128931, "TESTMODE");
            Entries.Add(128945, "BECCTL");
            Entries.Add(128957, "ERRMGMT");
            Entries.Add(128972, "PLLCTL");
            Entries.Add(128984, "I2STEST");
            Entries.Add(128998, "GENERR");
            Entries.Add(129010, "RAISE");
            Entries.Add(129022, "BMMCFG");
            Entries.Add(129036, "SUSCFG");
            Entries.Add(129050, "MBOX0CTL");
            Entries.Add(129066, "MBOX1CTL");
            Entries.Add(129082, "TXACTL");
            Entries.Add(129095, "TXBCTL");
            Entries.Add(129110, "Number of Peripheral Devices");
            // Per-node labels and file-name keys for nodes 0 to 5.
            Entries.Add(129182, "NodeDetails for Node0");
            Entries.Add(129226, "NodeDetails for Node1");
            Entries.Add(129294, "NodeDetails for Node2");
            Entries.Add(129338, "NodeDetails for Node3");
            Entries.Add(129406, "NodeDetails for Node4");
            Entries.Add(129450, "NodeDetails for Node5");
            Entries.Add(129515, "Security");
            Entries.Add(129528, "Node0Filename");
            Entries.Add(129542, "Node1Filename");
            Entries.Add(129556, "Node2Filename");
            Entries.Add(129570, "Node3Filename");
            Entries.Add(129584, "Node4Filename");
            Entries.Add(129598, "Node5Filename");
        }
    }
}
