/*
 * Builds a string-to-string lookup that maps node parameter keys, many of them with dotted
 * suffixes such as ".Text", ".Title" or ".Tooltip", to a second string. That second string is
 * either a shared label such as "xpBool", "Text" or "Option_Text", or a parameter name.
 * CreateDictionary gives the caller's variable a new dictionary, adds a fixed list of entries, and
 * then generates the same set of entries for each of sixteen GPIO ports. Many keys share one
 * value, so the map cannot be turned around into a one-to-one lookup from value to key.
 */
using System.Collections.Generic;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class SubNode_Imex
    {
        /// <summary>
        /// Being static, this field and the next hold one value shared by every user of the class
        /// in the process.
        /// </summary>
        public static string DocName;
        public static string exceptions;
        /// <summary>
        /// Because the parameter is ref, whatever the caller's variable held before, including null
        /// or an older dictionary, is replaced rather than added to. Dictionary.Add throws
        /// ArgumentException on a repeated key, so every key added below must be distinct.
        /// </summary>
        public static void CreateDictionary(ref Dictionary<string, string> ExportNodeParam)
        {
            // The assignment goes through the ref parameter at once. If a later Add throws, the
            // caller's variable already points at this partly filled dictionary.
            ExportNodeParam = new Dictionary<string, string>();
            // Keys use the default comparer, so they are case-sensitive and must be looked up
            // exactly as spelled here.
            ExportNodeParam.Add("ABEL_AvailableNodePorts", "xpDevice");
            ExportNodeParam.Add("ABEL_AvailableNodePorts.A.Text", "Text");
            ExportNodeParam.Add("ABEL_AvailableNodePorts.B.Text", "Text");
            // Unlike most entries, the value here is not the key itself: it is the key with its
            // EEPROM suffix removed.
            ExportNodeParam.Add("ABEL_BusActivationModeEEPROM", "ABEL_BusActivationMode");
            ExportNodeParam.Add("ABEL_BusActivationModeEEPROM.Options", "Options");
            ExportNodeParam.Add("ABEL_BusActivationModeEEPROM.ToolTip", "ToolTip");
            ExportNodeParam.Add("ABEL_BusActivationMode_HostDisc", "ABEL_BusActivationMode_HostDisc");
            ExportNodeParam.Add("ABEL_BusActivationMode_PeerDisc", "ABEL_BusActivationMode_PeerDisc");
            ExportNodeParam.Add("ABEL_BusInterruptsSet", "EnumSet");
            ExportNodeParam.Add("ABEL_BusInterruptsSet.Option_Text", "Option_Text");
            ExportNodeParam.Add("ABEL_BusInterruptsSetGroup", "ABEL_BusInterruptsSet");
            ExportNodeParam.Add("ABEL_BusInterruptsSetGroup.DropDown", "DropDown");
            ExportNodeParam.Add("ABEL_CustomeClassMagicNumber", "ModeCode");
            ExportNodeParam.Add("ABEL_DailyChainModeStartAddress", "StartAddress");
            ExportNodeParam.Add("ABEL_CustomeFirmwareClassMagicNbr_info", "ABEL_CustomeFirmwareClassMagicNbr_info");
            ExportNodeParam.Add("ABEL_DailyChainMode", "ABEL_DailyChainMode");
            ExportNodeParam.Add("ABEL_DailyChainModeStartAddress.AvailableOptions", "AvailableOptions");
            ExportNodeParam.Add("ABEL_DailyChainMode.Text", "Text");
            ExportNodeParam.Add("ABEL_DailyChainMode.Tooltip", "Tooltip");
            ExportNodeParam.Add("ABEL_DailyChainModeStartAddress.Tooltip", "Tooltip");
            ExportNodeParam.Add("ABEL_BusInterruptsSetGroup.Title", "Title");
            ExportNodeParam.Add("ABEL_CustomeClassMagicNumber.Title", "Title");
            ExportNodeParam.Add("ABEL_DailyChainMode.Title", "Title");
            ExportNodeParam.Add("ABEL_DiscoveryForceSuccessibleResponse", "ABEL_DiscoveryForceSuccessibleResponse");
            ExportNodeParam.Add("ABEL_DownstreamSlots", "ABEL_DownstreamSlots");
            ExportNodeParam.Add("ABEL_DownstreamSlots.Text", "Text");
            ExportNodeParam.Add("ABEL_DiscoveryForceSuccessibleResponse.Text", "Text");
            ExportNodeParam.Add("ABEL_EnableSlaveLoopback", "ABEL_EnableSlaveLoopback");
            ExportNodeParam.Add("ABEL_EnableSlaveLoopback.Title", "Title");
            ExportNodeParam.Add("ABEL_EnumerationUplinkSlots", "ABEL_EnumerationUplinkSlots");
            ExportNodeParam.Add("ABEL_EnumerationUplinkSlots.Text", "Text");
            ExportNodeParam.Add("ABEL_EnableInputPortActivationMode.Text", "Text");
            ExportNodeParam.Add("ABEL_EnableOutputPortActivationMode.Text", "Text");
            ExportNodeParam.Add("ABEL_FixedSuperframeFormat", "ABEL_FixedSuperframeFormat");
            ExportNodeParam.Add("ABEL_EnableInputPortActivationMode_HostDisc", "xpBool");
            ExportNodeParam.Add("ABEL_EnableInputPortActivationMode_HostDisc.Label", "Label");
            ExportNodeParam.Add("ABEL_EnableInputPortActivationMode_HostDisc.Tooltip", "Tooltip");
            ExportNodeParam.Add("ABEL_EnableInputPortActivationMode_HostDisc.Value", "Value");
            ExportNodeParam.Add("ABEL_EnableInputPortActivationMode_NonHostDisc", "ABEL_EnableInputPortActivationMode_NonHostDisc");
            ExportNodeParam.Add("ABEL_EnableInputPortActivationMode_NonHostDisc.Label", "Label");
            ExportNodeParam.Add("ABEL_EnableInputPortActivationMode_NonHostDisc.Tooltip", "Tooltip");
            ExportNodeParam.Add("ABEL_EnableInputPortActivationMode_NonHostDisc.Value", "Value");
            ExportNodeParam.Add("ABEL_EnableOutputPortActivationMode_HostDisc", "xpBool");
            ExportNodeParam.Add("ABEL_EnableOutputPortActivationMode_HostDisc.Label", "Label");
            ExportNodeParam.Add("ABEL_EnableOutputPortActivationMode_HostDisc.Tooltip", "Tooltip");
            ExportNodeParam.Add("ABEL_EnableOutputPortActivationMode_HostDisc.Value", "Value");
            ExportNodeParam.Add("ABEL_EnableOutputPortActivationMode_NonHostDisc", "xpBool");
            ExportNodeParam.Add("ABEL_EnableOutputPortActivationMode_NonHostDisc.Label", "Label");
            ExportNodeParam.Add("ABEL_EnableOutputPortActivationMode_NonHostDisc.Tooltip", "Tooltip");
            ExportNodeParam.Add("ABEL_EnableOutputPortActivationMode_NonHostDisc.Value", "Value");
            ExportNodeParam.Add("ABEL_EnableSlaveLoopback_HostDisc", "xpBool");
            ExportNodeParam.Add("ABEL_EnableSlaveLoopback_HostDisc.Label", "Label");
            ExportNodeParam.Add("ABEL_EnableSlaveLoopback_HostDisc.Tooltip", "Tooltip");
            ExportNodeParam.Add("ABEL_EnableSlaveLoopback_HostDisc.Value", "Value");
            ExportNodeParam.Add("ABEL_EnableSlaveLoopback_NonHostDisc", "xpBool");
            ExportNodeParam.Add("ABEL_EnableSlaveLoopback_NonHostDisc.Label", "Label");
            ExportNodeParam.Add("ABEL_EnableSlaveLoopback_NonHostDisc.Tooltip", "Tooltip");
            ExportNodeParam.Add("ABEL_EnableSlaveLoopback_NonHostDisc.Value", "Value");
            ExportNodeParam.Add("ABEL_DiscoveryForceSuccessibleResponse_FactoryOnly", "xpBool");
            ExportNodeParam.Add("ABEL_DiscoveryForceSuccessibleResponse_FactoryOnly.Label", "Label");
            ExportNodeParam.Add("ABEL_DiscoveryForceSuccessibleResponse_FactoryOnly.Tooltip", "Tooltip");
            ExportNodeParam.Add("ABEL_DiscoveryForceSuccessibleResponse_FactoryOnly.Value", "Value");
            ExportNodeParam.Add("ABEL_DiscoveryForceSuccessibleResponse.Value", "Value");
            ExportNodeParam.Add("ABEL_FixedSuperframeModes", "ABEL_FixedSuperframeModes");
            // This key maps to "ABEL_FixedSuperframeModes", the same value as the line above. The
            // Host_Nondisc and chaned_N keys below map instead to
            // "ABEL_FixedSuperframeModes_NonHost".
            ExportNodeParam.Add("ABEL_FixedSuperframeModes_NonHost", "ABEL_FixedSuperframeModes");
            ExportNodeParam.Add("ABEL_FixedSuperframeModes.Title", "Title");
            ExportNodeParam.Add("ABEL_FixedSuperframeModes_Host", "ABEL_FixedSuperframeModes_Host");
            ExportNodeParam.Add("ABEL_FixedSuperframeModes_Host_Nondisc1", "ABEL_FixedSuperframeModes_NonHost");
            ExportNodeParam.Add("ABEL_FixedSuperframeModes_Host_Nondisc2", "ABEL_FixedSuperframeModes_NonHost");
            ExportNodeParam.Add("ABEL_FixedSuperframeModes_NonHost_chaned_1", "ABEL_FixedSuperframeModes_NonHost");
            ExportNodeParam.Add("ABEL_FixedSuperframeModes_NonHost_chaned_2", "ABEL_FixedSuperframeModes_NonHost");
            ExportNodeParam.Add("ABEL_FixedSuperframeModes_NonHost_chaned_3", "ABEL_FixedSuperframeModes_NonHost");
            ExportNodeParam.Add("ABEL_FixedSuperframeModes_NonHost_chaned_4", "ABEL_FixedSuperframeModes_NonHost");
            ExportNodeParam.Add("ABEL_FixedSuperframeModes_NonHost_chaned_5", "ABEL_FixedSuperframeModes_NonHost");
            ExportNodeParam.Add("ABEL_FixedSuperframeModes_NonHost_chaned_6", "ABEL_FixedSuperframeModes_NonHost");
            ExportNodeParam.Add("ABEL_FixedSuperframeModes_NonHost_chaned_7", "ABEL_FixedSuperframeModes_NonHost");
            ExportNodeParam.Add("ABEL_FixedSuperframeModes_NonHost_chaned_8", "ABEL_FixedSuperframeModes_NonHost");
            ExportNodeParam.Add("ABEL_FixedSuperframeModes_NonHost_chaned_9", "ABEL_FixedSuperframeModes_NonHost");
            ExportNodeParam.Add("ABEL_FixedSuperframeModes_NonHost_chaned_10", "ABEL_FixedSuperframeModes_NonHost");
            ExportNodeParam.Add("ABEL_FixedSuperframeModes_NonHost_chaned_11", "ABEL_FixedSuperframeModes_NonHost");
            ExportNodeParam.Add("ABEL_FixedSuperframeModes_NonHost_chaned_12", "ABEL_FixedSuperframeModes_NonHost");
            ExportNodeParam.Add("ABEL_FixedSuperframeFormat.Options", "EnumSet");
            ExportNodeParam.Add("ABEL_FixedSuperframeFormat.Text", "Text");
            ExportNodeParam.Add("ABEL_FixedSuperframeModes.Text", "Text");
            ExportNodeParam.Add("ABEL_FixedSuperframeModes_Host.Text", "Text");
            ExportNodeParam.Add("ABEL_FixedSuperframeModes_NonHost.Text", "Text");
            ExportNodeParam.Add("ABEL_FixedSuperframeModes_Host_Nondisc1.Text", "Text");
            ExportNodeParam.Add("ABEL_FixedSuperframeModes_Host_Nondisc2.Text", "Text");
            ExportNodeParam.Add("ABEL_FixedSuperframeModes_NonHost_chaned_1.Text", "Text");
            ExportNodeParam.Add("ABEL_EnableSlaveLoopback.Text", "Text");
            // x runs from 0 to 15, and integer concatenation gives unpadded port numbers. For
            // example, x = 3 gives "ABEL_GPIOPort3.Enable" mapped to "ABEL_GPIOEnable", and x = 10
            // gives "ABEL_GPIOPort10.Enable". Each port gets 13 entries, for 16 × 13 = 208 in all.
            for (int x = 0; x < 16; x++)
            {
                // Every suffix begins with "." or "_", so the keys for port 1 and port 10 never
                // collide. For example, "ABEL_GPIOPort1.Enable" and "ABEL_GPIOPort10.Enable" are
                // different strings.
                ExportNodeParam.Add("ABEL_GPIOPort" + x + ".Enable", "ABEL_GPIOEnable");
                ExportNodeParam.Add("ABEL_GPIOPort" + x + ".DrivingValue", "ABEL_GPIODrivingValue");
                // This suffix is "_title", with an underscore and lowercase, while other entries
                // use ".Title". Because matching is exact, a lookup must use this form to find it.
                ExportNodeParam.Add("ABEL_GPIOPort" + x + "_title", "title");
                ExportNodeParam.Add("ABEL_GPIOPort" + x + ".Option_High", "Option_Text");
                ExportNodeParam.Add("ABEL_GPIOPort" + x + ".Option_Low", "Option_Text");
                ExportNodeParam.Add("ABEL_GPIOPort" + x + ".Option_Disabled", "Option_Text");
                ExportNodeParam.Add("ABEL_GPIOPort" + x + ".Option_Enabled", "Option_Text");
                // OutputEnable, RisingEdgeEnable, FallingEdgeEnable and InterruptPinState all map
                // to the plain "Text" label, not to a parameter name.
                ExportNodeParam.Add("ABEL_GPIOPort" + x + ".OutputEnable", "Text");
                ExportNodeParam.Add("ABEL_GPIOPort" + x + ".RisingEdgeEnable", "Text");
                ExportNodeParam.Add("ABEL_GPIOPort" + x + ".FallingEdgeEnable", "Text");
                ExportNodeParam.Add("ABEL_GPIOPort" + x + ".InterruptPinState", "Text");
                ExportNodeParam.Add("ABEL_GPIOPort" + x + ".PinState", "Option_Text");
                // Visible is the last entry added for each port. Any new per-port suffix added to
                // this loop must differ from these thirteen, or the first port's Add will throw.
                ExportNodeParam.Add("ABEL_GPIOPort" + x + ".Visible", "Visible");
            }
        }
    }
}
