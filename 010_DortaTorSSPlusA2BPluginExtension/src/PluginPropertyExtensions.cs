/*
 * Appends new PluginProperty objects to a collection. The name and value are either copied from an
 * existing property or passed in as arguments. Owner id, property type, update direction and usage
 * always come from the parameters, which default to COMMON, BidirectionalUpdate and System, so
 * these settings on a source property are not carried over.
 */
using System.Collections.Generic;
using DortaTor.TypeDefinitions.Plugins;

namespace DortaTor.SSPlus.A2BPluginExtensions
{
    public static class PluginPropertyExtensions
    {
        public static void AddPluginProperty(this ICollection<PluginProperty> destinationPluginPropertyCollection, PluginProperty sourcePluginProperty, string ownerID,
            EPluginPropertyType pluginPropertyType = EPluginPropertyType.COMMON,
            EPropertyUpdateDirection propertyUpdateDirection = EPropertyUpdateDirection.BidirectionalUpdate,
            EPropertyUsage propertyUsage = EPropertyUsage.System)
        {
            // The value is assigned, not cloned, so a reference-typed value is shared between the
            // source and the new property.
            var newPluginProperty = new PluginProperty
                                    {
                                        Name = sourcePluginProperty.Name,
                                        Value = sourcePluginProperty.Value,
                                        OwnerUid = ownerID,
                                        PropertyType = pluginPropertyType,
                                        UpdateDirection = propertyUpdateDirection,
                                        PropertyUsage = propertyUsage
                                    };

            // There is no check for an existing property with the same name, so repeated calls add
            // duplicate entries to collections that allow them.
            destinationPluginPropertyCollection.Add(newPluginProperty);
        }

        public static void AddPluginProperty(this ICollection<PluginProperty> destinationPluginPropertyCollection, string name, object value, string ownerID,
            EPluginPropertyType pluginPropertyType = EPluginPropertyType.COMMON,
            EPropertyUpdateDirection propertyUpdateDirection = EPropertyUpdateDirection.BidirectionalUpdate,
            EPropertyUsage propertyUsage = EPropertyUsage.System)
        {
            // Built the same way as the copying overload, for callers that have only a name and a
            // value rather than a source property.
            var newPluginProperty = new PluginProperty
                                    {
                                        Name = name,
                                        Value = value,
                                        OwnerUid = ownerID,
                                        PropertyType = pluginPropertyType,
                                        UpdateDirection = propertyUpdateDirection,
                                        PropertyUsage = propertyUsage
                                    };

            destinationPluginPropertyCollection.Add(newPluginProperty);
        }
    }
}
