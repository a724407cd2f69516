/*
 * Extends PinDefinition with a copy method that builds a new pin with the same name, types, source
 * and target flags, enabled state, channel, position and transfer function. The copy gets its own
 * position object, so changing the copy's position leaves the source's position as it was.
 */
using DortaTor.TypeDefinitions.Plugins;

namespace DortaTor.SSPlus.A2BPluginExtensions
{
    public static class CloneExtensions
    {
        public static PinDefinition DeepClone(this PinDefinition currentPinDefinition)
        {
            return new PinDefinition
                   {
                       Name = currentPinDefinition.Name,
                       PinType = currentPinDefinition.PinType,
                       DataType = currentPinDefinition.DataType,
                       IsTarget = currentPinDefinition.IsTarget,
                       IsSource = currentPinDefinition.IsSource,
                       RelativePosition = new TypeDefinitions.Position(currentPinDefinition.RelativePosition.X,
                                                                       currentPinDefinition.RelativePosition.Y),
                       IsEnabled = currentPinDefinition.IsEnabled,
                       ChannelName = currentPinDefinition.ChannelName,
                       @type = currentPinDefinition.type,
                       TransferFunction = currentPinDefinition.TransferFunction
                   };
        }
    }
}
