/*
 * Holds the shared string constants that plugins and view models use as property names,
 * inter-plugin message names and info keys, pin labels, name templates and diagram tree paths.
 * Every member is a public const string, so the compiler copies each value into any assembly that
 * references it, and assemblies compiled against an old value keep it until they are rebuilt.
 * Names and values are matched as exact, case-sensitive text, so a value must keep every space and
 * letter of the name it stands for.
 */
namespace DortaTor.SSPlus.A2BConstants
{
    /// <summary>
    /// Name Constants
    /// </summary>
    public static class NameConstants
    {
        /// <summary>
        /// Status text with which a stream view marks an entry as skipped; callers that compare
        /// against it must use this exact spelling.
        /// </summary>
        public const string TEXT_STREAM_VIEW_STATUS_SKIPPED = "Skipped";

        /// <summary>
        /// The values are used as they stand, and they do not follow the constant names: the
        /// additional offsets read "...AdditionalReceiveOffsetValue", while the plain offsets below
        /// read "upoffset_numbox" and "dnoffset_numbox".
        /// </summary>
        public const string PROPERTY_NAME_TRANSCEIVER_GENERAL_VIEW_MODEL_ADDITIONAL_DOWNSTREAM_RECEIVE_OFFSET = "DownstreamAdditionalReceiveOffsetValue";
        public const string PROPERTY_NAME_TRANSCEIVER_GENERAL_VIEW_MODEL_ADDITIONAL_UPSTREAM_RECEIVE_OFFSET = "UpstreamAdditionalReceiveOffsetValue";
        public const string PROPERTY_NAME_TRANSCEIVER_GENERAL_VIEW_MODEL_ENABLE_MANUAL_SLOT_UPDATE = "EnableManualSlotUpdate";
        /// <summary>
        /// Unlike the other property names in this group, these values are lower case with
        /// underscores, so any change here must match the member it names exactly.
        /// </summary>
        public const string PROPERTY_NAME_TRANSCEIVER_GENERAL_VIEW_MODEL_UPSTREAM_RECEIVE_OFFSET = "upoffset_numbox";
        public const string PROPERTY_NAME_TRANSCEIVER_GENERAL_VIEW_MODEL_DOWNSTREAM_RECEIVE_OFFSET = "dnoffset_numbox";

        /// <summary>
        /// These series texts also appear as the last segment of the series-specific diagram tree
        /// paths further down.
        /// </summary>
        public const string TEXT_TRANSCEIVER_SERIES_AD242X = "AD242x";
        public const string TEXT_TRANSCEIVER_SERIES_AD243X = "AD243x";

        /// <summary>
        /// Two labels, "Main" and "SubNode", kept as plain text with no spaces.
        /// </summary>
        public const string TEXT_MAIN = "Main";
        public const string TEXT_SUB_NODE = "SubNode";
        /// <summary>
        /// Transceiver Product UID
        /// </summary>
        public const string TEXT_TRANSCEIVER_PRODUCTID = "TransceiverProductID";
        /// <summary>
        /// SelectedItem_TransceiverProductID
        /// </summary>
        public const string TEXT_SELECTED_ITEM_TRANSCEIVER_PRODUCTID = "SelectedItem_TransceiverProductID";

        /// <summary>
        /// Inter Plugin Message Names
        /// </summary>
        public const string INTER_PLUGIN_MESSAGE_NAME_NEW_PLUGIN_PROPERTIES = "NewPluginProperties";
        /// <summary>
        /// Some message names contain spaces ("Destination Identifier", "Set Channel Reference"),
        /// so they must be passed verbatim, not rebuilt from the constant name.
        /// </summary>
        public const string INTER_PLUGIN_MESSAGE_NAME_UPDATED_PLUGIN_PROPERTIES = "UpdatedPluginProperties";
        public const string INTER_PLUGIN_MESSAGE_NAME_NODE_PROPERTY_CHANGED = "NodePropertyChanged";
        public const string INTER_PLUGIN_MESSAGE_NAME_DESTINATION_IDENTIFIER = "Destination Identifier";
        public const string INTER_PLUGIN_MESSAGE_NAME_SET_CHANNEL_REFERENCE = "Set Channel Reference";

        /// <summary>
        /// Inter Plugin Message Info Keys
        /// </summary>
        public const string INTER_PLUGIN_MESSAGE_INFO_KEY_CHAIN_UID_LIST = "Chain UID List";
        /// <summary>
        /// Info keys, like message names, include spaces, and a sender and receiver must use the
        /// same text for a lookup to match.
        /// </summary>
        public const string INTER_PLUGIN_MESSAGE_INFO_KEY_DESTINATION_UID = "Destination UID";

        /// <summary>
        /// Plugin Property Names
        /// </summary>
        public const string PLUGIN_PROPERTY_NAME_NODE_PROPERTY_LIST = "NodePropertyList";
        public const string PLUGIN_PROPERTY_NAME_REFRESH_STREAM = "RefreshStream";
        public const string PLUGIN_PROPERTY_SEND_STREAM_INFORMATION = "SendStreamInfo";

        /// <summary>
        /// "Platform Pins" and "Channel Reference" contain a space, whereas the other property
        /// names in this group do not.
        /// </summary>
        public const string PLUGIN_PROPERTY_PLATFORM_PINS = "Platform Pins";
        public const string PLUGIN_PROPERTY_SPI_ENABLE = "SpiEn";
        public const string PLUGIN_PROPERTY_MERGE_I2C_PINS = "MergeI2CPins";
        public const string PLUGIN_PROPERTY_I2C_PIN_LIST = "I2CPinList";
        public const string PLUGIN_PROPERTY_SELECTED_ITEM = "SelectedItem";
        public const string PLUGIN_PROPERTY_LINK_REF = "LinkRef";
        public const string PLUGIN_PROPERTY_CHANNEL_REFERENCE = "Channel Reference";

        /// <summary>
        /// Property names for export settings: two file paths (XML and C), memory optimisation and
        /// compression flags, a file version and a dat dump flag.
        /// </summary>
        public const string PLUGIN_PROPERTY_A2BNETWORK_EXPORT = "Export";
        public const string PLUGIN_PROPERTY_A2BNETWORK_MULTI_MAIN_BCF_XML_FILE_PATH = "MultiMainBusConfigurationFileXMLFilePath";
        public const string PLUGIN_PROPERTY_A2BNETWORK_MULTI_MAIN_BCF_C_FILE_PATH = "MultiMainBusConfigurationFileCFilePath";
        public const string PLUGIN_PROPERTY_A2BNETWORK_MULTI_MAIN_EXPORT_CAN_OPTIMIZE_FOR_MEMORY = "CanOptimizeExportedMultiMainFileForMemory";
        public const string PLUGIN_PROPERTY_A2BNETWORK_MULTI_MAIN_EXPORT_CAN_COMPRESS = "CanCompressExportedMultiMainFile";
        public const string PLUGIN_PROPERTY_A2BNETWORK_MULTI_MAIN_EXPORT_FILE_VERSION = "MultiMainExportFileVersion";
        public const string PLUGIN_PROPERTY_A2BNETWORK_MULTI_MAIN_EXPORT_DAT_FILE_DUMP = "MultiMainDumpDat";

        /// <summary>
        /// Transceiver Constants
        /// </summary>
        public const string PLUGIN_PROPERTY_A2BNETWORK_CHANNEL_UID_LIST = "A2BChannelUIDList";

        /// <summary>
        /// The value is "CntNoofChannels" and must be used in exactly that spelling and case.
        /// </summary>
        public const string A2BCONFIG_VIEW_MODEL_PROPERTY_NO_OF_CHANNELS = "CntNoofChannels";

        /// <summary>
        /// I2C
        /// </summary>
        public const string TEXT_PIN_NAME_I2C = "I2C";
        /// <summary>
        /// SPI
        /// </summary>
        public const string TEXT_PIN_NAME_SPI = "SPI";
        /// <summary>
        /// I2C Slave
        /// </summary>
        public const string TEXT_PIN_NAME_I2C_SLAVE = "I2C Slave";
        /// <summary>
        /// I2C Master
        /// </summary>
        public const string TEXT_PIN_NAME_I2C_MASTER = "I2C Master";
        /// <summary>
        /// I2C Slave
        /// </summary>
        public const string TEXT_PIN_NAME_I2C_SLAVE_PORT = "I2C Slave Port";
        /// <summary>
        /// SPI Slave
        /// </summary>
        public const string TEXT_PIN_NAME_SPI_SLAVE = "SPI Slave";
        /// <summary>
        /// SPI Master
        /// </summary>
        public const string TEXT_PIN_NAME_SPI_MASTER = "SPI Master";
        /// <summary>
        /// A2BA Port
        /// </summary>
        public const string TEXT_PIN_NAME_A2B_APORT = "A Port";
        /// <summary>
        /// A2BB Port
        /// </summary>
        public const string TEXT_PIN_NAME_A2B_BPORT = "B Port";

        /// <summary>
        /// Request type text for a node status refresh; its value names A2BChannel, the same word
        /// that ends PLUGIN_NAME_A2B_CHANNEL.
        /// </summary>
        public const string GUI_REQUEST_TYPE_NODE_REFRESH = "NodeStatusRefreshToA2BChannel";

        /// <summary>
        /// Plugin Name A2B Channel
        /// </summary>
        public const string PLUGIN_NAME_A2B_CHANNEL = "DortaTor.Plugins.Channels.A2BChannel";

        /// <summary>
        /// UID TEMPLATE
        /// </summary>
        public const string TEMPLATE_UID = "<UID>";
        /// <summary>
        /// Each template embeds the same "&lt;UID&gt;" text as TEMPLATE_UID, so replacing that text
        /// with a value gives a full name, e.g. "A Port(&lt;UID&gt;)" with "7" becomes "A Port(7)".
        /// </summary>
        public const string TEMPLATE_PLATFORM_PIN_NAME_APORT = "A Port(<UID>)";
        public const string TEMPLATE_PLATFORM_PIN_NAME_BPORT = "B Port(<UID>)";
        public const string TEMPLATE_PLATFORM_PIN_NAME_SPI = "SPI(<UID>)";
        /// <summary>
        /// The prefixes of these templates match the pin label texts above ("A Port", "B Port",
        /// "SPI", "I2C").
        /// </summary>
        public const string TEMPLATE_PLATFORM_PIN_NAME_I2C = "I2C(<UID>)";

        /// <summary>
        /// A version label that includes a leading "v" and four dot-separated parts.
        /// </summary>
        public const string VERSION_V1_0_0_0 = "v1.0.0.0";

        /// <summary>
        /// Dot-separated tree paths: each series path extends "Platforms.A2B" with one of the
        /// series texts, AD242x or AD243x.
        /// </summary>
        public const string IDIAGRAM_PLUGIN_TREE_HEIRARCHY_A2B_PLATFORMS = "Platforms.A2B";
        public const string IDIAGRAM_PLUGIN_TREE_HEIRARCHY_A2B_PLATFORMS_242X = "Platforms.A2B.AD242x";
        public const string IDIAGRAM_PLUGIN_TREE_HEIRARCHY_A2B_PLATFORMS_243X = "Platforms.A2B.AD243x";

        /// <summary>
        /// A2B Link Model MEF Contract
        /// </summary>
        public const string LINK_MODEL_LINK_TYPE_A2B = "A2B";
    }
}
