/*
 * Keeps an A2B main-node platform's transceiver child in step with its selected transceiver part
 * number. When a configuration change, from a recovered session or an edit, carries
 * TransceiverPartNumber, Configure does three things in order: it pushes the value toward the
 * child, rebuilds the children, then refreshes the control pins. Rebuilding removes and reports
 * any existing transceiver child and drops the channel children. It then adds a master or sub-node
 * transceiver child, with a register list and node policy that depend on the part number, and
 * finally adds links. All of this works on the _pluginChildren list that the class shares with its
 * base and subclasses.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using System;
using System.Linq;
using static DortaTor.Plugins.Platforms.PlatformDefaults;

namespace DortaTor.Plugins.Platforms.A2B
{
    public abstract class BaseA2BMainNodePlatform : BaseA2BPlatform
    {
        #region Public Methods

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            // Runs first, so the part-number work below happens after the base platform has
            // handled the same arguments.
            base.Configure(sender, args);

            // Part-number handling waits until the platform has a Uid, which
            // UpdateTransceiverPartNumberValue stamps as OwnerUid on the property it sends.
            if (Uid != null)
            {
                //After recovery session
                if (args.NewProperties.Any(x => x.Name == "TransceiverPartNumber"))
                {
                    //Update 'TransceiverPartNumber',because Patch value is reset to null when construct pluginchild.
                    UpdateTransceiverPartNumberValue((args.NewProperties.FirstOrDefault(i => i.Name == "TransceiverPartNumber").Value).ToString());
                    //Update the UpdatedChildProperty of pluginchild.
                    UpdateChildren((PluginProperties.FirstOrDefault(i => i.Name == "TransceiverPartNumber").Value).ToString());
                    // Control pins are toggled last, after the children are rebuilt.
                    SetActiveStateOfControlPins(CanShowControlPins);
                }

                //handle properties updating.
                if (args.UpdatedProperties.Any(x => x.Name == "TransceiverPartNumber"))
                {
                    // Same sequence as for new properties; both blocks run in one call if both
                    // lists carry TransceiverPartNumber.
                    UpdateTransceiverPartNumberValue((args.UpdatedProperties.FirstOrDefault(i => i.Name == "TransceiverPartNumber").Value).ToString());
                    // Reads the value stored in PluginProperties rather than the one in args.
                    UpdateChildren((PluginProperties.FirstOrDefault(i => i.Name == "TransceiverPartNumber").Value).ToString());
                    SetActiveStateOfControlPins(CanShowControlPins);
                }
            }
        }

        //Receive the message Notify when configuring change.
        public override void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args)
        {
            base.ReceiveInterPlugInMessage(sender, args);
        }
        #endregion
        #region Protected Methods

        /// <summary>
        /// Update parameter,name and description.
        /// </summary>
        /// <param name="selectedItem"></param>
        private void UpdateTransceiverPartNumberValue(string selectedItem)
        {
            PluginPropertyChangedEventArgs pargs = new PluginPropertyChangedEventArgs();

            pargs.UpdatedProperties.Add(new PluginProperty
            {
                //update the transceiver platform's partnumber when the main node platform's partnumber was changed
                Name = "TransceiverPartNumber",
                Value = selectedItem,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.ToChild,
                PropertyUsage = EPropertyUsage.DontCare
            });

            // Calling base.Configure rather than this override applies the property without
            // re-entering the part-number handling in Configure, which would otherwise call back
            // into this method.
            base.Configure(this, pargs);
            // Listeners get the same arguments, whose single property is marked to flow to the
            // child.
            NotifyPropertyChanged(pargs);
        }

        /// <summary>
        /// Update the children of pluginchildren.
        /// </summary>
        /// <param name="selectedItem"></param>
        protected void UpdateChildren(string selectedItem)
        {
            // Both branches remove the existing transceiver child, then drop the channel children
            // and add a new child and its links for the selected part number.
            if (selectedItem.Contains(twoChannelFourport))
            {
                // Old transceiver children are removed and reported before the new one is added,
                // so listeners see the deletion first; channel children are removed without a
                // notification.
                NotiyChildDeleting();
                _pluginChildren.RemoveAll(t=>t.Type==typeof(IChannel));
                AddChild(selectedItem);
                AddLink();
            }
            else
            {
                NotiyChildDeleting();
                _pluginChildren.RemoveAll(t=>t.Type==typeof(IChannel));
                AddChild(selectedItem);
                AddLink();
            }
        }

        /// <summary>
        /// Notify the child changed.
        /// </summary>
        private void NotiyChildDeleting()
        {
            PluginChildChangedEventArgs pargs = new PluginChildChangedEventArgs();

            // Only the first child with this name goes into DeletedChildren, but every child with
            // that name is removed.
            if (_pluginChildren.Any(i => i.Name == DefaultSubNodePlatformTransceiverChild.Name))//Contains the child whose name named AD242xs
            {
                pargs.DeletedChildren.Add(_pluginChildren.FirstOrDefault(i => i.Name == DefaultSubNodePlatformTransceiverChild.Name));
                _pluginChildren.RemoveAll(i => i.Name == DefaultSubNodePlatformTransceiverChild.Name);
            }

            if (_pluginChildren.Any(i => i.Name == DefaultMainNodePlatformTransceiverChild.Name))
            {
                pargs.DeletedChildren.Add(_pluginChildren.FirstOrDefault(i => i.Name == DefaultMainNodePlatformTransceiverChild.Name));
                _pluginChildren.RemoveAll(i => i.Name == DefaultMainNodePlatformTransceiverChild.Name);
            }

            // Sent even when no transceiver child was present, with an empty DeletedChildren list.
            NotifyChildChanged(pargs);
        }

        /// <summary>
        /// Add children.
        /// </summary>
        /// <param name="selectedItem"></param>
        protected virtual void AddChild(string selectedItem)
        {
            PluginChildChangedEventArgs pargs = new PluginChildChangedEventArgs();
            NodePropertyHelper nodepro;
            //Selected the AD247x Item
            if (selectedItem.Contains(twoChannelFourport))
            {
                // The default child instance itself is added, and the property additions below
                // reach it through Last().
                _pluginChildren.Add(DefaultMainNodePlatformTransceiverChild);
                nodepro = new NodePropertyHelper(ADI_A2B_NODE_TYPE.ADI_A2B_NODE_TYPE_MASTER);
                nodepro.SetReg(DefaultRegisterValueListOfMainNode);
                nodepro.Policy.bLocalPowered = true;
                // These checks use DefaultTransceiverPartNumber, not selectedItem; for example,
                // when it equals twoChannelOnePort the main-node I2C address becomes 106 and
                // Disable5thChannel is later set to false.
                if (DefaultTransceiverPartNumber == twoChannelOnePort || DefaultTransceiverPartNumber == fiveChannelTwoPort ||
                    DefaultTransceiverPartNumber == sixChannelThreePort)
                {
                    nodepro.Policy.nMainNodeI2CAddr = 106;
                }
                if (DefaultTransceiverPartNumber == sixChannelThreePort)
                {
                    _pluginChildren.Last().UpdatedChildProperties.Add(new PluginProperty { Name = "SelectedSecondBusClockFrequency", Value = 17 });
                    // Caption picks the cable type: a caption containing the one-lane text sets a
                    // single cable and one containing the two-lane text sets a dual cable; if
                    // neither matches, no MasterNodeCableType is added.
                    if (Caption.Contains(sixChannelThreePortOneLane)) //When selecting the 1 lanes.
                    {
                        _pluginChildren.Last().UpdatedChildProperties.Add(new PluginProperty { Name = "MasterNodeCableType", Value = ADI_A2B_CABLE_TYPE.ADI_A2B_CABLE_SINGLE.ToString() });
                    }
                    if (Caption.Contains(sixChannelThreePortTwoLanes)) //When selecting the 2 lanes.
                    {
                        _pluginChildren.Last().UpdatedChildProperties.Add(new PluginProperty { Name = "MasterNodeCableType", Value = ADI_A2B_CABLE_TYPE.ADI_A2B_CABLE_DUAL.ToString() });
                    }
                }

                //If the selected item is AD247x Item,the Disable5thChannel should be set.
                if (DefaultTransceiverPartNumber == sixChannelThreePort ||
                    DefaultTransceiverPartNumber == fiveChannelTwoPort ||
                    DefaultTransceiverPartNumber == twoChannelOnePort)
                {
                    _pluginChildren.Last().UpdatedChildProperties.Add(new PluginProperty { Name = "Disable5thChannel", Value = false });
                }
            }
            else //Selected the AD242xs 
            {
                _pluginChildren.Add(DefaultSubNodePlatformTransceiverChild);
                // Any selection not containing twoChannelFourport gets a slave-type node with the
                // sub-node register list and no policy changes.
                nodepro = new NodePropertyHelper(ADI_A2B_NODE_TYPE.ADI_A2B_NODE_TYPE_SLAVE);
                nodepro.SetReg(DefaultRegisterValueListOfSubNode);
            }

            // Both branches end here, attaching the node properties and the default part number to
            // the child just added.
            _pluginChildren.Last().UpdatedChildProperties.Add(new PluginProperty { Name = "RegisterValueList", Value = nodepro.NodeProperty });//The properties about node
            _pluginChildren.Last().UpdatedChildProperties.Add(new PluginProperty { Name = "TransceiverPartNumber", Value = DefaultTransceiverPartNumber }); //The children's cation

            nodepro.Policy.bIgnoreNodeAuthentication = true;
            // Only the child added in this call is reported as new.
            pargs.NewChildren.Add(_pluginChildren.Last());
            NotifyChildChanged(pargs);

        }

        /// <summary>
        /// CanShowControlPins
        /// </summary>
        protected override bool CanShowControlPins
        {
            // Uses exact equality, while UpdateChildren and AddChild test with Contains;
            // TransceiverPartNumber is expected to be present in PluginProperties.
            get { return PluginProperties.FirstOrDefault(i => i.Name == "TransceiverPartNumber").Value.ToString() == twoChannelFourport; }
        }
        #endregion
    }
}
