/*
 * Builds, once per instance, a fixed list of fourteen design-time plugin properties and a second
 * list holding their names. The constructor fills the property list first and then projects the
 * names from it, so both lists start in the same order. The getters return the lists the instance
 * holds, not copies, so a change one caller makes is seen by every later caller.
 */
using DortaTor.SSPlus.A2BConstants;
using DortaTor.TypeDefinitions.Plugins;
using System.Collections.Generic;
using System.Linq;

namespace PluginProperties
{
    internal class PluginPropertyCatalog
    {
        /// <summary>
        /// Holds fourteen entries, seven named by PluginXmlParameter constants and seven by
        /// NameConstants ones, and is assigned only by Create.
        /// </summary>
        private List<PluginProperty> properties;
        /// <summary>
        /// Holds the names of the entries in properties, in the same order. It is a snapshot taken
        /// when the catalog is built, so later edits to properties do not reach it.
        /// </summary>
        private List<string> propertiesNames;

        public PluginPropertyCatalog()
        {

            // Create must run before SetPropertiesNamesExpected, which projects from properties.
            // In the other order, Select would get a null list and throw.
            Create();

            SetPropertiesNamesExpected();
        }

        /// <summary>
        /// Adding, removing or renaming entries through the returned list changes the catalog for
        /// every later caller but leaves the name list as it was built.
        /// </summary>
        public List<PluginProperty> GetProperties()
        {
            return properties;
        }

        /// <summary>
        /// Its order matches GetProperties only until one of the two lists is changed.
        /// </summary>
        public List<string> GetPropertyNames()
        {
            return propertiesNames;
        }

        /// <summary>
        /// Every entry starts with an empty OwnerUid, String as PropertyType and Design as usage.
        /// Only Value differs: it starts as false for six entries and as an empty string for the
        /// other eight.
        /// </summary>
        private void Create()
        {
            properties = new List<PluginProperty>
            {
                new PluginProperty
                {
                    // Value holds the boolean false here while PropertyType still says String, so
                    // code that reads Value has to handle both a bool and a string.
                    Name = PluginXmlParameter.UPDATE_NETWORK_NAME_WHEN_SAVING_PROJECT_STRING,
                    OwnerUid = string.Empty,
                    Value = false,
                    PropertyType = EPluginPropertyType.String,
                    PropertyUsage = EPropertyUsage.Design
                },
                new PluginProperty
                {
                    Name = PluginXmlParameter.A2B_NETWORK_LOCATION_STRING,
                    OwnerUid = string.Empty,
                    Value = string.Empty,
                    PropertyType = EPluginPropertyType.String,
                    PropertyUsage = EPropertyUsage.Design
                },
                new PluginProperty
                {
                    Name = PluginXmlParameter.PERFORM_SDK_SCPCHECK_BEFORE_DATFILE_GENERATION_STRING,
                    OwnerUid = string.Empty,
                    Value = string.Empty,
                    PropertyType = EPluginPropertyType.String,
                    PropertyUsage = EPropertyUsage.Design
                },
                new PluginProperty
                {
                    Name = PluginXmlParameter.ENABLE_DIAGNOSTIC_LOCK_FROM_NO_SDD_STRING,
                    OwnerUid = string.Empty,
                    Value = false,
                    PropertyType = EPluginPropertyType.String,
                    PropertyUsage = EPropertyUsage.Design
                },
                new PluginProperty
                {
                    Name = PluginXmlParameter.ENABLE_FAULT_BTN_STRING,
                    OwnerUid = string.Empty,
                    Value = false,
                    PropertyType = EPluginPropertyType.String,
                    PropertyUsage = EPropertyUsage.Design
                },
                new PluginProperty
                {
                    Name = PluginXmlParameter.ENABLE_ASSEMBLY_BTN_STRING,
                    OwnerUid = string.Empty,
                    Value = string.Empty,
                    PropertyType = EPluginPropertyType.String,
                    PropertyUsage = EPropertyUsage.Design
                },
                new PluginProperty
                {
                    Name = PluginXmlParameter.NEW_NODE_FILTER_DEFINITION_STRING,
                    OwnerUid = string.Empty,
                    Value = string.Empty,
                    PropertyType = EPluginPropertyType.String,
                    PropertyUsage = EPropertyUsage.Design
                },
                // The multi-main export settings and triggers, under the names the multi-main export
                // window sends.
                new PluginProperty
                {
                    Name = NameConstants.PLUGIN_PROPERTY_A2BNETWORK_EXPORT,
                    OwnerUid = string.Empty,
                    Value = false,
                    PropertyType = EPluginPropertyType.String,
                    PropertyUsage = EPropertyUsage.Design
                },
                new PluginProperty
                {
                    Name = NameConstants.PLUGIN_PROPERTY_A2BNETWORK_MULTI_MAIN_BCF_XML_FILE_PATH,
                    OwnerUid = string.Empty,
                    Value = string.Empty,
                    PropertyType = EPluginPropertyType.String,
                    PropertyUsage = EPropertyUsage.Design
                },
                new PluginProperty
                {
                    Name = NameConstants.PLUGIN_PROPERTY_A2BNETWORK_MULTI_MAIN_BCF_C_FILE_PATH,
                    OwnerUid = string.Empty,
                    Value = string.Empty,
                    PropertyType = EPluginPropertyType.String,
                    PropertyUsage = EPropertyUsage.Design
                },
                new PluginProperty
                {
                    Name = NameConstants.PLUGIN_PROPERTY_A2BNETWORK_MULTI_MAIN_EXPORT_CAN_OPTIMIZE_FOR_MEMORY,
                    OwnerUid = string.Empty,
                    Value = false,
                    PropertyType = EPluginPropertyType.String,
                    PropertyUsage = EPropertyUsage.Design
                },
                new PluginProperty
                {
                    Name = NameConstants.PLUGIN_PROPERTY_A2BNETWORK_MULTI_MAIN_EXPORT_CAN_COMPRESS,
                    OwnerUid = string.Empty,
                    Value = false,
                    PropertyType = EPluginPropertyType.String,
                    PropertyUsage = EPropertyUsage.Design
                },
                new PluginProperty
                {
                    Name = NameConstants.PLUGIN_PROPERTY_A2BNETWORK_MULTI_MAIN_EXPORT_FILE_VERSION,
                    OwnerUid = string.Empty,
                    Value = string.Empty,
                    PropertyType = EPluginPropertyType.String,
                    PropertyUsage = EPropertyUsage.Design
                },
                new PluginProperty
                {
                    Name = NameConstants.PLUGIN_PROPERTY_A2BNETWORK_MULTI_MAIN_EXPORT_DAT_FILE_DUMP,
                    OwnerUid = string.Empty,
                    Value = string.Empty,
                    PropertyType = EPluginPropertyType.String,
                    PropertyUsage = EPropertyUsage.Design
                }
            };
        }

        /// <summary>
        /// ToList copies the names in order and keeps duplicates, so two entries sharing a name
        /// would both appear.
        /// </summary>
        private void SetPropertiesNamesExpected()
        {
            propertiesNames = properties.Select(i => i.Name).ToList();
        }
    }
}
