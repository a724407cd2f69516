// Stand-in for the host program: helpers it offers plug-ins for naming channels and building pins.
using System;
using System.Collections.Generic;
using DortaTor.Plugins.Channels;

namespace DortaTor.TypeDefinitions.Plugins
{
    public static class PluginHelper
    {
        private static readonly Dictionary<string, Type> registeredChannels = new Dictionary<string, Type>();

        // The MessageInfo key under which the detected main node is passed on.
        public static string DetectedMasterID => "DetectedMasterID";

        // Registers the channel's type with the host and returns the name pins use for it.
        public static string RegisterName(object channel)
        {
            var name = (channel as BasePlugin)?.Name ?? channel.GetType().FullName;
            lock (registeredChannels)
            {
                registeredChannels[name] = channel.GetType();
            }

            return name;
        }

        public static Type GetRegisteredChannel(string name)
        {
            lock (registeredChannels)
            {
                Type type;
                return name != null && registeredChannels.TryGetValue(name, out type) ? type : null;
            }
        }
    }

    public static class PinDefinitionHelpers
    {
        public static List<PinDefinition> CreatePinDefinitionsForSpi()
        {
            return new List<PinDefinition>
            {
                new PinDefinition
                {
                    Name = "SPI",
                    PinType = EPinType.SPI,
                    IsSource = false,
                    IsTarget = true,
                    IsEnabled = true,
                    RelativePosition = new Position(0, 0.5),
                    ChannelName = PluginHelper.RegisterName(new ControlCommChannel()),
                    type = typeof(IChannel)
                }
            };
        }
    }

    public static class PluginXmlParameter
    {
        public const string UPDATE_NETWORK_NAME_WHEN_SAVING_PROJECT_STRING = "UpdateNetworkNameWhenSavingProject";
        public const string A2B_NETWORK_LOCATION_STRING = "A2BNetworkLocation";
        public const string PERFORM_SDK_SCPCHECK_BEFORE_DATFILE_GENERATION_STRING = "PerformSdkScpCheckBeforeDatFileGeneration";
        public const string ENABLE_DIAGNOSTIC_LOCK_FROM_NO_SDD_STRING = "EnableDiagnosticLockFromNoSdd";
        public const string ENABLE_FAULT_BTN_STRING = "EnableFaultButton";
        public const string ENABLE_ASSEMBLY_BTN_STRING = "EnableAssemblyButton";
        public const string NEW_NODE_FILTER_DEFINITION_STRING = "NewNodeFilterDefinition";
    }

    public class NetworkReturnData
    {
        public string ReuseableChannelUid { get; set; }

        public string ChainMaster { get; set; }

        public bool IsInvalidConnection { get; set; }

        public List<string> ReassignedLinks { get; set; } = new List<string>();
    }
}
