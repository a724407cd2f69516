using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;

namespace DortaTor.Plugins.Peripherals.A2BPeriDevice
{
    /// <summary>
    /// Names of the non-programmable device and the properties that tell its views where its pins sit.
    /// </summary>
    public sealed partial class A2bNpGenericDevice
    {
        // Compile result type of this device, and the key of its settings in the result.
        private const string PluginName = "A2bNpGenericDevice";
        private const string PropertyName = "PeriProp";

        /// <summary>
        /// Tells the views on which side the speaker (Rx) and microphone (Tx) pins sit: "true" when the
        /// pin is on the left edge.
        /// </summary>
        private void CreatePinLocationProperties()
        {
            var args = new PluginPropertyChangedEventArgs();
            foreach (var pin in _pinDefinitions)
            {
                args.NewProperties.Add(new PluginProperty
                {
                    Name = pin.IsTarget ? "RxPinPos" : "TxPinPos",
                    Value = pin.RelativePosition.X == 0 ? "true" : "false",
                    OwnerUid = Uid,
                    PropertyType = EPluginPropertyType.String,
                    UpdateDirection = EPropertyUpdateDirection.OutToVm,
                    PropertyUsage = EPropertyUsage.NotUsed
                });
            }

            base.Configure(this, args);
        }
    }
}
