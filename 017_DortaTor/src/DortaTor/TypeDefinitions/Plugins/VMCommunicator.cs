/*
 * Bridges a plugin and its view model in both directions. Each Send or Update method wraps one
 * value in a single PluginProperty, stamps it with Uid as owner and update direction
 * SdkFromPlugin, and hands the event to the notify delegate given to the constructor. The outgoing
 * methods differ only in property name, value type and usage kind. ProcessVMProperty goes the
 * other way, passing each incoming property's name and value to the process delegate, with a
 * filter for large batches. Uid should be set before sending, because each event copies it at send
 * time.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.TypeDefinitions.Events;
using System.Collections.Generic;
using System.Linq;

namespace DortaTor.TypeDefinitions.Plugins
{
    public class VMCommunicator
    {
        private string uid;

        /// <summary>
        /// Invoked synchronously by every outgoing method, with one property per event.
        /// </summary>
        private NotifyPropertyChangedDelegate NotifyVMFunc;
        /// <summary>
        /// Receives each accepted incoming property as a name/value pair.
        /// </summary>
        private ProcessViewModelEvents DoProccessVM;
        /// <summary>
        /// Copied into OwnerUid of every outgoing property; it is null until assigned.
        /// </summary>
        public string Uid { get => uid; set => uid = value; }

        /// <summary>
        /// Stores the outgoing notify callback and the incoming processing callback that the
        /// methods below invoke.
        /// </summary>
        public VMCommunicator(NotifyPropertyChangedDelegate notifyVMFunc, ProcessViewModelEvents processCB)
        {
            NotifyVMFunc = notifyVMFunc;
            DoProccessVM = processCB;
        }

        #region Utility functions
        // Methods to send data to VM

        public void SendLinkStatusToVM(NodeLinkStatus status)
        {
            PluginPropertyChangedEventArgs propertyUpdateEvent = new PluginPropertyChangedEventArgs();

            // The property name is the key the receiving side matches on, so renaming any of these
            // strings or nameof targets changes which view model property is updated.
            propertyUpdateEvent.UpdatedProperties.Add(new PluginProperty()
            {
                Name = "LinkStatus",
                Value = status,
                OwnerUid = this.Uid,
                PropertyType = EPluginPropertyType.SingleData,
                UpdateDirection = EPropertyUpdateDirection.SdkFromPlugin,
                PropertyUsage = EPropertyUsage.ViewModelProperty
            });
            NotifyVMFunc(propertyUpdateEvent);
        }

        /// <summary>
        /// Unlike link, node and stream updates, crossbar and slot updates go out with Control
        /// usage.
        /// </summary>
        public void SendCBStatusToVM(A2bSdk.A2bCrossbar.A2BCrossBar value)
        {
            PluginPropertyChangedEventArgs propertyUpdateEvent = new PluginPropertyChangedEventArgs();

            propertyUpdateEvent.UpdatedProperties.Add(new PluginProperty()
            {
                Name = "CrossbarMap",
                Value = value,
                OwnerUid = this.Uid,
                PropertyType = EPluginPropertyType.SingleData,
                UpdateDirection = EPropertyUpdateDirection.SdkFromPlugin,
                PropertyUsage = EPropertyUsage.Control
            });
            NotifyVMFunc(propertyUpdateEvent);
        }

        /// <summary>
        /// The caller supplies the property name, so one method serves any integer slot status.
        /// </summary>
        public void SendSlotStatusToVM(string PropName, int value)
        {
            PluginPropertyChangedEventArgs propertyUpdateEvent = new PluginPropertyChangedEventArgs();

            propertyUpdateEvent.UpdatedProperties.Add(new PluginProperty()
            {
                Name = PropName,
                Value = value,
                OwnerUid = this.Uid,
                PropertyType = EPluginPropertyType.SingleData,
                UpdateDirection = EPropertyUpdateDirection.SdkFromPlugin,
                PropertyUsage = EPropertyUsage.Control
            });
            NotifyVMFunc(propertyUpdateEvent);
        }

        /// <summary>
        /// Works like SendSlotStatusToVM but carries a boolean value.
        /// </summary>
        public void UpdateManualSlotStat(string PropName, bool value)
        {
            PluginPropertyChangedEventArgs propertyUpdateEvent = new PluginPropertyChangedEventArgs();

            propertyUpdateEvent.UpdatedProperties.Add(new PluginProperty()
            {
                Name = PropName,
                Value = value,
                OwnerUid = this.Uid,
                PropertyType = EPluginPropertyType.SingleData,
                UpdateDirection = EPropertyUpdateDirection.SdkFromPlugin,
                PropertyUsage = EPropertyUsage.Control
            });

            NotifyVMFunc(propertyUpdateEvent);
        }

        /// <summary>
        /// Sent under the node's property name, the name the node views compare.
        /// </summary>
        public void SendNodePropertyToVM(NodeProp prop)
        {
            PluginPropertyChangedEventArgs propertyUpdateEvent = new PluginPropertyChangedEventArgs();

            propertyUpdateEvent.UpdatedProperties.Add(new PluginProperty()
            {
                Name = "NodeProperty",
                Value = prop,
                OwnerUid = this.Uid,
                PropertyType = EPluginPropertyType.SingleData,
                UpdateDirection = EPropertyUpdateDirection.SdkFromPlugin,
                PropertyUsage = EPropertyUsage.ViewModelProperty
            });

            NotifyVMFunc(propertyUpdateEvent);
        }

        public void SendNodeDiscoveryStatusToVM(NodeDiscoveryStatus status)
        {
            PluginPropertyChangedEventArgs propertyUpdateEvent = new PluginPropertyChangedEventArgs();

            propertyUpdateEvent.UpdatedProperties.Add(new PluginProperty()
            {
                Name = "nodeStatus",
                Value = status,
                OwnerUid = this.Uid,
                PropertyType = EPluginPropertyType.SingleData,
                UpdateDirection = EPropertyUpdateDirection.SdkFromPlugin,
                PropertyUsage = EPropertyUsage.ViewModelProperty
            });

            NotifyVMFunc(propertyUpdateEvent);
        }

        /// <summary>
        /// Read and write results travel under different names (the register list the register
        /// view shows vs WriteRegValue), which keeps the two result kinds apart on the receiving side.
        /// </summary>
        public void SendReadResultPropertyToVM(List<RegAddrValPair> addrValPair)
        {
            PluginPropertyChangedEventArgs propertyUpdateEvent = new PluginPropertyChangedEventArgs();

            propertyUpdateEvent.UpdatedProperties.Add(new PluginProperty()
            {
                Name = "regAddrValPairList",
                Value = addrValPair,
                OwnerUid = this.Uid,
                PropertyType = EPluginPropertyType.SingleData,
                UpdateDirection = EPropertyUpdateDirection.SdkFromPlugin,
                PropertyUsage = EPropertyUsage.ViewModelProperty
            });

            NotifyVMFunc(propertyUpdateEvent);
        }

        /// <summary>
        /// nameof ties the property name to the StreamAggregator type name, so renaming the type
        /// changes the name sent.
        /// </summary>
        public void SendStreamListToVM(StreamAggregator streamOfNodes)
        {
            PluginPropertyChangedEventArgs propertyUpdateEvent = new PluginPropertyChangedEventArgs();

            propertyUpdateEvent.UpdatedProperties.Add(new PluginProperty()
            {
                Name = nameof(StreamAggregator),
                Value = streamOfNodes,
                OwnerUid = this.Uid,
                PropertyType = EPluginPropertyType.SingleData,
                UpdateDirection = EPropertyUpdateDirection.SdkFromPlugin,
                PropertyUsage = EPropertyUsage.ViewModelProperty
            });

            NotifyVMFunc(propertyUpdateEvent);
        }

        /// <summary>
        /// The write result uses the WriteRegValue name, one of the names that ProcessVMProperty
        /// drops from large incoming batches.
        /// </summary>
        public void SendWriteResultPropertyToVM(List<RegAddrValPair> addrValPair)
        {
            PluginPropertyChangedEventArgs propertyUpdateEvent = new PluginPropertyChangedEventArgs();

            propertyUpdateEvent.UpdatedProperties.Add(new PluginProperty()
            {
                Name = nameof(A2bNodeRegInfo.WriteRegValue),
                Value = addrValPair,
                OwnerUid = this.Uid,
                PropertyType = EPluginPropertyType.SingleData,
                UpdateDirection = EPropertyUpdateDirection.SdkFromPlugin,
                PropertyUsage = EPropertyUsage.ViewModelProperty
            });

            NotifyVMFunc(propertyUpdateEvent);
        }

        public void SendPartNumToVM(string partName)
        {
            PluginPropertyChangedEventArgs propertyUpdateEvent = new PluginPropertyChangedEventArgs();

            propertyUpdateEvent.UpdatedProperties.Add(new PluginProperty()
            {
                Name = nameof(A2bNodeMeasurementStats.NodePartNum),
                Value = partName,
                OwnerUid = this.Uid,
                PropertyType = EPluginPropertyType.SingleData,
                UpdateDirection = EPropertyUpdateDirection.SdkFromPlugin,
                PropertyUsage = EPropertyUsage.ViewModelProperty
            });

            NotifyVMFunc(propertyUpdateEvent);
        }

        // Method to process commands from VM
        public void ProcessVMProperty(PluginPropertyChangedEventArgs args)
        {
            // The batch size is checked for each property but is the same throughout the loop.
            // Below 10 properties everything is forwarded in order; at 10 or more, properties
            // whose names appear in the list below are skipped and the rest forwarded. For
            // example, a 12-property batch holding LinkStatus and WriteRegValue forwards
            // LinkStatus and drops WriteRegValue.
            foreach (PluginProperty property in args.UpdatedProperties)
            {
                if (args.UpdatedProperties.Count >= 10)
                {
                    if (!((property.Name == nameof(A2bNodeRegInfo.WriteRegAddress)) ||
                       (property.Name == nameof(A2bNodeRegInfo.WriteRegValue)) ||
                       (property.Name == nameof(A2bNodeRegInfo.WriteRegStatus)) ||
                       (property.Name == nameof(A2bNodeRegInfo.ReadRegAddress)) ||
                       (property.Name == nameof(A2bNodeRegInfo.RegValue)) ||
                       (property.Name == nameof(A2bNodeMeasurementStats.NodeCBstatus)) ||
                       (property.Name == nameof(A2bNodeMeasurementStats.TxPassCB_SlotConfigureStatus)) ||
                       (property.Name == nameof(A2bNodeMeasurementStats.RxCB_SlotConfigureStatus)) ||
                       (property.Name == nameof(A2bNodeMeasurementStats.ResetCBStatus)) ||
                       (property.Name == nameof(A2bNodeMeasurementStats.TxCB_SlotConfigureStatus)) ||
                       (property.Name == nameof(A2bNodeDiscoveryPolicy.TopologyType)) ||
                       (property.Name == nameof(A2bNodeStreamPolicy.PassThroughSlotStatus)) ||
                       (property.Name == nameof(A2bNodeMeasurementStats.NodePartNum))))
                    { DoProccessVM(property.Name, property.Value); }
                }
                else
                {
                    DoProccessVM(property.Name, property.Value);
                }
            }
        }

        /// <summary>
        /// Always sends true under the NodeBringUpStatus name, and is the only update marked
        /// ControlEssential.
        /// </summary>
        internal void SendFlagToVM()
        {
            PluginPropertyChangedEventArgs propertyUpdateEvent = new PluginPropertyChangedEventArgs();

            propertyUpdateEvent.UpdatedProperties.Add(new PluginProperty()
            {
                Name = nameof(A2bNodeDiscoveryStatus.NodeBringUpStatus),
                Value = true,
                OwnerUid = this.Uid,
                PropertyType = EPluginPropertyType.SingleData,
                UpdateDirection = EPropertyUpdateDirection.SdkFromPlugin,
                PropertyUsage = EPropertyUsage.ControlEssential
            });

            NotifyVMFunc(propertyUpdateEvent);
        }
        #endregion
    }
}
