namespace DortaTor.Plugins.Platforms
{
    /// <summary>
    /// Names and default values the evaluation-board platforms use without qualification
    /// (child names, property keys and part numbers of the boards).
    /// </summary>
    internal static class PlatformDefaults
    {
        // Transceiver families a main-node platform tells apart by its part number and caption.
        internal const string twoChannelFourport = "TwoChannelFourPort";
        internal const string twoChannelOnePort = "TwoChannelOnePort";
        internal const string fiveChannelTwoPort = "FiveChannelTwoPort";
        internal const string sixChannelThreePort = "SixChannelThreePort";
        internal const string sixChannelThreePortOneLane = "1 Lane";
        internal const string sixChannelThreePortTwoLanes = "2 Lanes";

        // AD2433 boards.
        internal const string AD2433WA1BZ_DEFAULT_TRANSCEIVER = "AD2433WA1BZ";
        internal const string AD2433WB1BZ_DEFAULT_TRANSCEIVER = "AD2433WB1BZ";
        internal const string AD2433WA1BZ_DEFAULT_PLATFORM_TRANSCEIVER = "AD2433WA1BZ.Transceiver";
        internal const string AD2433WB1BZ_DEFAULT_PLATFORM_TRANSCEIVER = "AD2433WB1BZ.Transceiver";
        internal const string MainNodePlatformInitialName = AD2433WA1BZ_DEFAULT_TRANSCEIVER;
        internal const string GPIO_TR_FOLDER = "GpioTr";
        internal const string NODE_ADDRESS_KEY_NAME = "NodeAddress";
        internal const string NODE_PROPERTY_NAME = "NodeProperty";
        internal const string DEVICE_NAME_KEY_NAME = "DeviceName";
        internal const string MAINNODE_800_DEVICE_TYPE = "MainNode800";
        internal const string MAINNODE_800_NAME = "MainNode800";
        internal const string MAINNODE_800_PARTNO = "800";
        internal const string MAINNODE_171_DEVICE_TYPE = "MainNode171";
        internal const string MAINNODE_171_NAME = "MainNode171";
        internal const string MAINNODE_171_PARTNO = "171";
        internal const string SUBNODE_800_DEVICE_TYPE = "SubNode800";
        internal const string SUBNODE_B_800_NAME = "SubNodeB800";

        // AD2437 and AD2438 boards.
        internal const string ReferenceDesignInfo = "ReferenceDesign";
        internal const string PluginNamePrefix = "DortaTor.Plugins.Platforms.A2B";
        internal const string PluginInstanceName = "Platform";
    }

    internal static class PropertyNames
    {
        internal const string Status = "Status";
        internal const string STATUS = Status;
        internal const string PART_NUMBER = "PartNumber";
        internal const string NODE_ID = "NodeID";
        internal const string UI_REFERENCE = "UI Reference";
        internal const string DisplayPropertyName = "DisplayName";
        internal const string Vendor = "Vendor";
        internal const string ChildDevice = "ChildDevice";
        internal const string DeviceTransceiver = "DeviceTransceiver";
        internal const string UpdatedPlatformDeviceAddress = "UpdatedPlatformDeviceAddress";
        internal const string UpdatedPinDefinition = "UpdatedPinDefinition";
        internal const string SDK_HELPER = "SdkHelper";
        internal const string PLUGIN_ACTIVATION = "PluginActivation";
        internal const string PLUGIN_ACTIVATION_MANUAL_AT_CONFIGURATION = "ManualAtConfiguration";
        internal const string PLUGIN_ACTIVATION_AUTO_MANUAL_DEACTIVATION = "AutoManualDeactivation";
        internal const string POSITION_OF_MASTER_NODE_IN_SUPER_FRAME = "PositionOfMasterNodeInSuperFrame";
        internal const string CONFIGURATION_READ_ONLY_HASH_TABLE = "ConfigurationReadOnlyHashTable";
        internal const string PIN_DEFS_SPORT0_AUTO = "PinDefsSport0Auto";
        internal const string PIN_DEFS_SPORT0_MANUAL = "PinDefsSport0Manual";
        internal const string REQUEST_CONFIRM_PLUGIN_PRESENCE = "RequestConfirmPluginPresence";
        internal const string CONFIRM_PLUGIN_PRESENCE = "ConfirmPluginPresence";
    }

    internal static class PropertyValues
    {
        internal const string MASTER_IN_SUPER_FRAME_0 = "0";
    }

    internal static class PropertyNameConstants
    {
        internal const string PART_NUMBER = "PartNumber";
        internal const string DEVICE_TYPE = "DeviceType";
        internal const string DEVICE_NAME = "DeviceName";
        internal const string STATUS = "Status";
        internal const string PINFUNCTIONS = "PinFunctions";
        internal const string BUMPS = "Bumps";
    }

    internal static class AttributeNames
    {
        internal const string NodeProperty = "NodeProperty";
        internal const string NodeDiscoveryStatus = "NodeDiscoveryStatus";
        internal const string ChildStatus = "ChildStatus";
        internal const string ReadOnly = "ReadOnly";
        internal const string ReadOnlyProperties = "ReadOnlyProperties";
        internal const string MaximumValue = "MaximumValue";
    }

    internal static class Constants
    {
        internal const string NodePropertyKey = "NodeProperty";
    }

    internal static class A2bConstants
    {
        internal const string A2b243xWA1BZ = "AD243xWA1BZ";
        internal const string A2b243xWASubNode = "AD243xWA.SubNode";
        internal const string A2bMotherBoard = "A2bMotherBoard";
        internal const string A2bSpiTrans = "A2bSpiTrans";
        internal const string A2bLoopBackTrans = "A2bLoopBackTrans";
        internal const string EvalAD2430WG1BZ = "EvalAD2430WG1BZ";
    }

    internal static class RaldarenConstants
    {
        internal const string PropNameTreatAsMaster = "TreatAsMaster";
        internal const string RaldarenVendor = "DortaTor";
    }

    internal static class Transceiver
    {
        // The transceiver's I2C device address (as BaseA2BTransceiver.DeviceAddress).
        internal const int DeviceAddress = 104;
    }

    internal static class TransceiverResources
    {
        internal const string TransceiverTypeDisplayName = "TransceiverType";
        internal const string TransceiverType = "AD2430W";
    }

    internal static class This
    {
        internal static class Cable
        {
            internal const string CableType = "CableType";
        }
    }

    internal static class Defaults
    {
        internal const string NetworkAdapter = "NetworkAdapter";
        internal const string Wavegen = "Wavegen";
        internal const string A2BPort0 = "A2BPort0";
    }

    internal static class ADI
    {
        internal static class A2BCables
        {
            internal static class A2BPartNumber
            {
                internal const string Opto2428 = "OptoA2B2428";
            }

            internal static class A2BPart4NodeName
            {
                internal const string MainNode = "OptoA2B242x.MainNode";
                internal const string SubNode = "OptoA2B242x.SubNode";
            }
        }
    }

    /// <summary>Names used by the EvalAD2430WD1BZ (version 1) board.</summary>
    internal static class Resources
    {
        internal const string AD243x_Header = "AD243x_Header";
        internal const string Transceiver = "Transceiver";
        internal const string Item_TransceiverPrefix = "Transceiver.";
        internal const string Item_TransceiverSuffix = ".Node";
        internal const string AD2430WD1BZType = "AD2430WD1BZ";
        internal const string Item_MasterBoardType = "MasterBoard";
        internal const string Item_MasterType = "Master";
        internal const string Item_SubnodeType = "Subnode";
        internal const string Prop_NodeAddr = "NodeAddr";
        internal const string Prop_NewNodeType = "NewNodeType";
        internal const string Prop_EvalBoardType = "EvalBoardType";
        internal const string Prop_ReadBackData = "ReadBackData";
        internal const string Prop_NodeStatus = "NodeStatus";
        internal const string Prop_NodeProperty = "NodeProperty";
        internal const string Property_VISIBLE = "Visible";
        internal const string Connection = "Connection";
        internal const string Item_ControlPort = "ControlPort";
        internal const string Item_UpStreamType = "UpStream";
        // Read-back text of a control connection is "Control.From.<sender>.To.Me".
        internal const string Item_ControlConnection = "Control.From.";
        internal const string Item_DownStreamType = ".To.Me";
        internal const string Item_DownStreamWidth = "DownStreamWidth";
        internal const string Control_Connect = "ControlConnect";
        internal const string Control_Broke = "ControlBroke";
        internal const string Control_DiscoveryDone = "DiscoveryDone";
        internal const string txnProcInfoKey = "Pins";
    }

    /// <summary>Names used by the EvalAD2438WD1BZ (version 1) board.</summary>
    internal static class ResourceHandlers
    {
        internal const string Name = "LED";
        internal const string RJ45Connector = "RJ45Connector";
        internal const string RJ45ConnectorPrefix = "RJ45.";
        internal const string Connector = ".Connector";
        internal const string NodeAddr = "NodeAddr";
        internal const string ChannelType = "ChannelType";
        internal const string AD2438WD1BZ = "AD2438WD1BZ";
        internal const string AD2431WAZ = "AD2431WAZ";
        internal const string A2BDataOut = "A2BDataOut";
        internal const string Platform = "Platform";
        internal const string Eval243xW = "EVAL-AD243xW";
        internal const string Eval2438WD1BZ = "EVAL-AD2438WD1BZ";
        internal const string SlaveNode0 = "SlaveNode0";
        internal const string MasterNode = "MasterNode";
        internal const string ImageData = "ImageData";
        internal const string BssNodes = "BssNodes";
        internal const string TopoBase = "TopoBase";
        internal const string DiscoveredNodes = "DiscoveredNodes";
        internal const string SPI = "SPI";
        internal const string SP58 = "SP58";
        internal const string LDO = "LDO";
        internal const string SPIConnector = "SPIConnector";
        internal const string PlatformSeparator = ".";
        internal const string WAZ = ".WAZ";
        internal const string SlaveAD2438WD1BZ = "EVAL-AD2438WD1BZ";
        internal const string PackageRefMasterUpdated = "/EvalAD2438WD1BZ;component/EvalAD2438WD1BZUserControl.xaml";
        internal const string PackageRefWebMasterUpdatedImage = "/EvalAD2438WD1BZ;component/EvalAD2438WD1BZExpandedView.xaml";
        internal const string URL = "AD2438Documentation.chm";
        internal const string PackageHierarchyEval = "A2B/Platforms/EvalAD2438WD1BZ";
    }

    /// <summary>Names used by the EvalAD2437A1MZ (version 1) board.</summary>
    internal static class A2B2437Var
    {
        internal const string AD2437A1MZPlatform = "AD2437A1MZ.Header";
        internal const string A2BTxpInterface = "AD2437A1MZ.Transceiver";
        internal const string SendingNodeDiscoingStatus = ".Node";
        internal const string PlatformLastString = "A1MZ";
        internal const string NumberPlate = "NumberPlate";
        internal const string PropertyName = "NodeProperty";
        internal const string ExeFileName = "ReadBackData";
        internal const string NetworkDiscoveryStatus = "NetworkDiscoveryStatus";
        internal const string DiscoveryStatus = "DiscoveryStatus";
        internal const string NetworkCablingType = "CableType";
        internal const string UTPCableName = "UTP";
        internal const string UpstreamPinName = "A2BUpstream";
        internal const string UpstreamPinNameSkipFirstTwoChar = "BUpstream";
        internal const string DownStreamPinName = "A2BDownstream";
        internal const string DownStreamPinNameSkipFirstTwoChar = "BDownstream";
        internal const string UpperLimitDifault = "UpperLimit";
        internal const string PluginConnector = ".";
        internal const string Pins = "Pins";
        internal const string IpcclkRate = "IpcclkRate";
        internal const string DigitalMicRateAlignment = "DigitalMicRateAlignment";
        internal const string AddressOfI2CSlave2437Expected = "0x68";
        internal const string ConfigurationText2437 = "GPIO0,GPIO1,GPIO2,GPIO3,GPIO4,GPIO5,GPIO6,GPIO7";
        internal const string ConfigurationText2437z = "GPIO1,GPIO2,GPIO3,GPIO5,GPIO7,GPIO8";
        internal const string ConfigurationText2437Expected = "VDDA,GND,ADC0,ADC1,ADC2,ADC3";
    }
}
