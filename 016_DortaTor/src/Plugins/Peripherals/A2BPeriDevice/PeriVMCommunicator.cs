/*
 * Turns peripheral data into GUI updates, and passes GUI updates back to the peripheral, through
 * two delegates given to the constructor. Each Send method wraps its one value in a single
 * PluginProperty. That property carries the current Uid as OwnerUid and is marked as a runtime
 * dynamic property going from peripheral to GUI. The method then hands it to NotifyVM.
 * ProcessVMProperty goes the other way and feeds each incoming name and value pair to the
 * processing callback.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;

namespace DortaTor.Plugins.Peripherals.A2BPeriDevice
{
    using static BaseA2bPeriDevice;

    public class PeriVMCommunicator
    {
        /// <summary>
        /// Read at send time and stamped as OwnerUid on each outgoing property, so set it before
        /// the first Send call or the properties carry null.
        /// </summary>
        public string Uid { get; set; }

        /// <summary>
        /// Outbound callback, set once in the constructor and called by every Send method with an
        /// event args that holds one property.
        /// </summary>
        NotifyPropertyChangedDelegate NotifyVM;

        /// <summary>
        /// Inbound callback that ProcessVMProperty gives each incoming property's name and value
        /// to.
        /// </summary>
        private ProcessViewModelEvents m_processCB;

        public PeriVMCommunicator(NotifyPropertyChangedDelegate notifyVMFunc, ProcessViewModelEvents processCB)
        {
            this.NotifyVM = notifyVMFunc;
            this.m_processCB = processCB;
        }

        /// <summary>
        /// Used to send link status of a peripheral to the UI
        /// </summary>
        public void SendLinkStatusToVM(PeriLinkStatus status)
        {
            var args = new PluginPropertyChangedEventArgs();
            // nameof yields the string "PeriLinkStatus", which receivers match on, while the
            // status object itself travels as Value.
            args.UpdatedProperties.Add(new PluginProperty
            {
                Name = nameof(PeriLinkStatus),
                Value = status,
                OwnerUid = this.Uid,
                PropertyType = EPluginPropertyType.Base,
                UpdateDirection = EPropertyUpdateDirection.PeripheralToGui,
                PropertyUsage = EPropertyUsage.RuntimeDynamicProperty
            });
            NotifyVM(args);
        }

        /// <summary>
        /// Used to send properties to the UI
        /// </summary>
        public void SendPeriPropertyToVM(PeriProp prop)
        {
            var args = new PluginPropertyChangedEventArgs();
            args.UpdatedProperties.Add(new PluginProperty
            {
                Name = nameof(PeriProp),
                Value = prop,
                OwnerUid = this.Uid,
                PropertyType = EPluginPropertyType.Base,
                UpdateDirection = EPropertyUpdateDirection.PeripheralToGui,
                PropertyUsage = EPropertyUsage.RuntimeDynamicProperty
            });
            NotifyVM(args);
        }

        /// <summary>
        /// Used to send peripheral discovery status
        /// </summary>
        public void SendPeriDiscoveryStatusToVM(A2B_PERI_STATUS status)
        {
            var args = new PluginPropertyChangedEventArgs();
            // This name is a literal rather than a nameof, so renaming A2B_PERI_STATUS still
            // leaves it "PeriStatus".
            args.UpdatedProperties.Add(new PluginProperty
            {
                Name = "PeriStatus",
                Value = status,
                OwnerUid = this.Uid,
                PropertyType = EPluginPropertyType.Base,
                UpdateDirection = EPropertyUpdateDirection.PeripheralToGui,
                PropertyUsage = EPropertyUsage.RuntimeDynamicProperty
            });
            NotifyVM(args);
        }
        
        /// <summary>
        /// Used to send read result
        /// </summary>
        public void SendReadResultPropertyToVM(ReadWritePacket pack)
        {
            var args = new PluginPropertyChangedEventArgs();
            args.UpdatedProperties.Add(new PluginProperty
            {
                Name = nameof(ReadWritePacket),
                Value = pack,
                OwnerUid = this.Uid,
                PropertyType = EPluginPropertyType.Base,
                UpdateDirection = EPropertyUpdateDirection.PeripheralToGui,
                PropertyUsage = EPropertyUsage.RuntimeDynamicProperty
            });
            NotifyVM(args);
        }

        /// <summary>
        /// Used to notify write result to the UI
        /// </summary>
        public void SendWriteResultPropertyToVM(ReadWritePacket pack)
        {
            var args = new PluginPropertyChangedEventArgs();
            // Named "ReadWriteResult", while the read path uses "ReadWritePacket", so receivers
            // tell a write result from a read result of the same packet type by name alone.
            args.UpdatedProperties.Add(new PluginProperty
            {
                Name = nameof(ReadWriteResult),
                Value = pack,
                OwnerUid = this.Uid,
                PropertyType = EPluginPropertyType.Base,
                UpdateDirection = EPropertyUpdateDirection.PeripheralToGui,
                PropertyUsage = EPropertyUsage.RuntimeDynamicProperty
            });
            NotifyVM(args);
        }
        public void ProcessVMProperty(PluginPropertyChangedEventArgs args)
        {
            // Properties are forwarded one at a time in list order, and an empty list makes no
            // callback calls.
            foreach (var property in args.UpdatedProperties)
            {
                this.m_processCB(property.Name, property.Value);
            }
        }
    }
}
