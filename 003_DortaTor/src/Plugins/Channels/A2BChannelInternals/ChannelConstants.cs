namespace DortaTor.Plugins.Channels.A2BChannelInternals
{
    /// <summary>Texts of the compile and post-compile messages.</summary>
    internal static class ResourceStrings
    {
        internal const string Compile_TitleA2BSequencerError = "A2B sequencer error";
        internal const string Compile_BorderlineUtalitationWarning = "The A2B bus is used to its limit: too many nodes are not configured.";
        internal const string Compile_Error = "Error";
        internal const string A2BAnalyzerPlugin_PostCompileSlaveShort = "A2B network compiled.";
        internal const string A2BAnalyzerPlugin_PostCompileSlaveLongV2 = "Number of A2B nodes: ";
        internal const string A2BAnalyzerPlugin_PostCompileEclipseFound = "Number of Eclipse paths: ";
        internal const string A2BAnalyzerPlugin_PostCompileEclipseDetailsTitle = "Eclipse paths:";
        /// <summary>The export setting that names the BCF (XML) file.</summary>
        internal const string A2BChannelsPlugin_308 = "TxtFilePathBCxml";
        internal const string A2BChannelsPlugin_309 = "OptoA2BPrimary.xml";
        internal const string A2BChannelsPlugin_311 = "OptoA2BSecondary.xml";
        /// <summary>The export trigger, and the value that starts it.</summary>
        internal const string A2BChannelsPlugin_36 = "Export";
        internal const string A2BChannelsPlugin_310 = "True";
    }

    /// <summary>Names of the channel properties and message entries shared with the analyzer UI.</summary>
    internal static class PluginProp
    {
        internal const string ARG_A2BA_UI_LAUNCHED = "A2BAUILaunched";
        internal const string ARG_A2BA_UI_LAUNCHED_EXTERNAL = "A2BAUILaunchedExternal";
        internal const string ARG_CHANNEL_UUID = "ChannelUUID";
        internal const string ARG_DEVICE_SCHEMATIC_FILE = "DeviceSchematicFile";
        internal const string ARG_ADV_INTERFACE_TYPE = "AdvInterfaceType";
        internal const string ARG_CHANNEL_DELETED = "ChannelDeleted";
    }

    /// <summary>Names of the channel properties the A2B IPC messages carry.</summary>
    internal static class PropertyName
    {
        internal const string A2B_SaveLocationGeneratedProject = "A2BSaveLocationGeneratedProject";
        internal const string A2B_TransferStreamInfo = "A2BTransferStreamInfo";
        internal const string A2B_TransferStreamTunnelInfo = "A2BTransferStreamTunnelInfo";
    }

    /// <summary>Names and entries of the messages to the analyzer plug-in.</summary>
    internal static class A2BAPlugin
    {
        internal const string EnDisManualSlotCfgCmdStr = "EnDisManualSlotCfg";
        internal const string EnDisManualSlotCfgTokenStr = "AutoSlotCalc";
        internal const string SetFaultInjectCmdStr = "SetFaultInject";
        internal const string SetFaultInjectTokenStr_IsFaultInject = "IsFaultInject";
        internal const string SetFaultInjectTokenStr_BitPosition = "BitPosition";
    }

    /// <summary>Name of the message announcing a changed link pin.</summary>
    internal static class Consts
    {
        internal const string TakeUpdate = "TakeUpdate";
    }

    /// <summary>Names of the properties the host hands the channel.</summary>
    internal static class A2bPluginPropertyNames
    {
        /// <summary>The links of the channel's chain, as the host drew them.</summary>
        internal const string LinkModels = "LinkModelsFormA2BPlugin";
    }

    /// <summary>Names of the bandwidth export settings.</summary>
    internal static class BwExportManager
    {
        internal const string KProperty_BwExportEnable = "BwExportEnable";
        internal const string kPropery_allowRun = "BwAllowRun";
    }

    /// <summary>Names of the power export settings.</summary>
    internal static class PowerExportManager
    {
        internal const string KProperty_PowerCalcTimingEnable = "PowerCalcTimingEnable";
    }
}
