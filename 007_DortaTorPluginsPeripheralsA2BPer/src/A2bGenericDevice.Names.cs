namespace DortaTor.Plugins.Peripherals.A2BPeriDevice
{
    /// <summary>
    /// Pin, property and message names of the generic device.
    /// </summary>
    public sealed partial class A2bGenericDevice
    {
        // Pins: the audio pins, and the protocol pin that replaces PRM_TX in protocol v2 mode.
        private const string PRM_TX = "PRM_TX";
        private const string PRM_RX = "PRM_RX";
        private const string PRM_TX_BLOCK_V2 = "PRM_TX_BLOCK_V2";

        // Properties
        private const string IS_PROTOCOLv2_MODE = "IsProtocolV2Mode";
        private const string UpdateRunMode = "UpdateRunMode";
        private const string CompileFlagName = "CompileFlag";
        private const string JsonDeviceGen_ExcludeCompileQueryName = "ExcludeFromCompile";

        // Compile result type of this device.
        private const string JsonDeviceGen_TypeIdentifier = "A2bGenericDevice";

        // View-model event that asks the views to redraw.
        private const string VM_INVALIDATE_UI = "InvalidateUi";

        // Inter plug-in messages
        private const string THIS_PLUGIN_NAME = "A2bGenericDevice";
        private const string UPDATE_INSTANCE = "UpdateInstance";
        private const string CODE_GEN_COMM_NAME = "CodeGenComm_";
        private const string IS_NEW_PIN = "IsNewPin";
    }
}
