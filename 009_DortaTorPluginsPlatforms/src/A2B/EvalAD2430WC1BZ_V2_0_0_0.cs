/*
 * Defines a sub-node evaluation platform plugin built around one transceiver child and one generic
 * device child. The constructor prepares sub-node settings with authentication ignored and typical
 * register values, and attaches them to the transceiver child. It then registers a status
 * property, runs Configure and finally AddLink. Configure and message handling pass through to the
 * base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension.TrxInfo;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.A2bSdk.Extension;

namespace DortaTor.Plugins.Platforms.A2B
{
	public sealed class EvalAD2430WC1BZ_V2_0_0_0 : BaseA2BSubNodePlatform, INotifyPlugin
	{
		#region BaseA2BPlatform Protected Properties

		protected override string DefaultTransceiverPartNumber => "AD2430WDZ-X";

		#endregion

		public EvalAD2430WC1BZ_V2_0_0_0()
		{
			// Add Parameters for transceiver
			NodePropertyHelper helper = new NodePropertyHelper(ADI_A2B_NODE_TYPE.ADI_A2B_NODE_TYPE_SUB);
			// Node authentication is switched off in the policy before the typical register values
			// are set.
			helper.Policy.bIgnoreNodeAuthentication = true;
			helper.SetReg(A2bSdkInfo.PlatfrmInfo.TypicalValues2430WC1BZ);

			// Populate the default children
			_pluginChildren.Add(new PluginChild
			{
				Name = "AD2430WDZ-X",
				Position = new Position(200, 300),
				Type = typeof(ITransceiver)
			});

			_pluginChildren.Add(new PluginChild
			{
				Name = "(SID)",
				Position = new Position(550, 300),
				Type = typeof(IGenericDevice)
			});

			// Set plugin properties
			_pluginChildren.First().UpdatedChildProperties.Add(new PluginProperty
			{
				Name = Constants.NodePropertyKey,
				Value = helper.NodeProperty
			});

			_pluginChildren.First().UpdatedChildProperties.Add(new PluginProperty
			{
				Name = "PartNumber",
				Value = DefaultTransceiverPartNumber
			});

			_pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty
			{
				Name = "OffsetX",
				Value = 57
			});

			_pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty
			{
				Name = "PartNumber",
				Value = "5450104"
			});

			PluginPropertyChangedEventArgs args = new PluginPropertyChangedEventArgs();
			args.NewProperties.Add(new PluginProperty
			{
				Name = "Status", Value = Status, OwnerUid = Uid, PropertyType = EPluginPropertyType.String,
				UpdateDirection = EPropertyUpdateDirection.None,
				PropertyUsage = EPropertyUsage.Display | EPropertyUsage.ReadOnly
			});

			// Properties are registered and configured before AddLink runs as the last step of
			// construction.
			AddPluginProperties(ref args);
			Configure(this, args);
			AddLink();

		}

		#region IPlugin Public Properties

		public override string Name => "DortaTor.Plugins.Platforms.EvalAD2430WC1BZ";

		public override Version VersionNumber => new Version("2.0.0.0");

		public override string Caption => "Subnode CS + Node 2";

		public override string UiReference => @"2430-1WZ_2xC.jpg";

		public override bool IsDownloadable => false;

		public override string DefaultExpandedUiReference => "2430_expanded.svg";

		public override string Documentation => "https://www.analog.com/media/jp/technical-documentation/device-drivers/dummy-device-driver.zip";

		public override string TreeHierarchy => "A2B\\Platform";

		#endregion

		/// <summary>
		/// Hands back the _pluginChildren field itself rather than a copy.
		/// </summary>
		protected override List<PluginChild> FormChildDetails()
		{
			return _pluginChildren;
		}

		public override void Configure(object sender, PluginPropertyChangedEventArgs args)
		{
			base.Configure(sender, args);
		}

		public override void ReceiveInterPlugInMessage(
			object sender,
			InterPlugInMessageEventArgs args)
		{
			base.ReceiveInterPlugInMessage(sender, args);
		}

		public AdiError Notify(NotifyPluginEventArgs args)
		{
			// Only an application-closing operation does anything here. It clears pin definitions,
			// resets the configured and discovered pin lists and status, applies them via
			// Configure, and then raises NotifyPropertyChanged.
			if (args.IsApplicationOperation && args.Operation == EApplicationOperation.ApplicationClosing)
			{
				_pinDefinitions.Clear();
				PluginPropertyChangedEventArgs pluginPropertyChangedEventArgs = new PluginPropertyChangedEventArgs();
				pluginPropertyChangedEventArgs.UpdatedProperties.Add(new PluginProperty
					{Name = "ConfiguredPinDefinitions", Value = new List<PinDefinition>(), OwnerUid = Uid});

				pluginPropertyChangedEventArgs.UpdatedProperties.Add(new PluginProperty
					{Name = "DiscoveredPinDefinitions", Value = new List<PinDefinition>(), OwnerUid = Uid});

				pluginPropertyChangedEventArgs.UpdatedProperties.Add(new PluginProperty
					{Name = "Status", Value = new NodeDiscoveryStatus(), OwnerUid = Uid});

				Configure(this, pluginPropertyChangedEventArgs);
				NotifyPropertyChanged(pluginPropertyChangedEventArgs);
			}

			// Returns a new AdiError whether or not the reset ran.
			return new AdiError();
		}
	}
}
