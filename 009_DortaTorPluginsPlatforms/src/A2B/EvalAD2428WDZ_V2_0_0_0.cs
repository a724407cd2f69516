/*
 * Defines a main-node evaluation platform plugin that lays out its board as child plugins and
 * publishes read-only properties. The constructor adds three children in a set order and sets
 * per-child overrides by list index. It then registers part-number and status properties, runs
 * Configure, and refreshes the children from the registered part number. On application close,
 * Notify resets pin definitions and status and announces the change.
 */
using System;
using System.Collections.Generic;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension.TrxInfo;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using System.Linq;

namespace DortaTor.Plugins.Platforms.A2B
{
	public sealed class EvalAD2428WDZ_V2_0_0_0 : BaseA2BMainNodePlatform, INotifyPlugin
	{
		#region IMainNodePlatform Protected Properties

		protected override string DefaultTransceiverPartNumber => "AD2428WBCPZ-X";

		/// <summary>
		/// Register defaults for the main and sub nodes come from shared typical-value tables
		/// rather than being built here.
		/// </summary>
		protected override List<RegAddrValPair> DefaultRegisterValueListOfMainNode =>
			A2bSdkInfo.PlatfrmInfo.TypicalValues2428WD1BZMainNode;

		protected override List<RegAddrValPair> DefaultRegisterValueListOfSubNode =>
			A2bSdkInfo.PlatfrmInfo.TypicalValues2428WD1BZSubNode;


		protected override PluginChild DefaultMainNodePlatformTransceiverChild => new PluginChild
		{
			Name = "AD2428WBCPZ-X", Type = typeof(ITransceiver), Position = new Position(200, 300)
		};


		protected override PluginChild DefaultSubNodePlatformTransceiverChild => new PluginChild
		{
			Name = "AD2428WBCPZ-X", Type = typeof(ITransceiver), Position = new Position(200, 300)
		};

		#endregion


		/// <summary>
		/// Children are addressed by insertion order below: indexes 0 and 1 are the two generic
		/// devices and index 2 is the transceiver. Reordering these Add calls changes which child
		/// receives which overrides.
		/// </summary>
		public EvalAD2428WDZ_V2_0_0_0()
		{
			// Populate the default children
			_pluginChildren.Add(
				new PluginChild {Name = "AD2420CC", Position = new Position(550, 200), Type = typeof(IGenericDevice)});

			_pluginChildren.Add(
				new PluginChild {Name = "AD2420CC", Position = new Position(550, 400), Type = typeof(IGenericDevice)});

			// Transceiver child number 2
			_pluginChildren.Add(
				new PluginChild {Name = "AD2428WBCPZ-X", Type = typeof(ITransceiver), Position = new Position(200, 300)});

			// Set plugin properties
			_pluginChildren[0].UpdatedChildProperties.Add(new PluginProperty {Name = "OffsetX", Value = 56});
			_pluginChildren[0].UpdatedChildProperties.Add(new PluginProperty {Name = "PartNumber", Value = "AD2420CC"});
			// The two generic devices differ in vertical position, OffsetX (56 vs 57) and
			// Connection, which is DOWNSTREAM for child 0 and UPSTREAM for child 1; both use
			// ParentId "0".
			_pluginChildren[0].UpdatedChildProperties.Add(new PluginProperty {Name = "Connection", Value = "DOWNSTREAM"});
			_pluginChildren[0].UpdatedChildProperties.Add(new PluginProperty {Name = "ParentId", Value = "0"});

			_pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty {Name = "OffsetX", Value = 57});
			_pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty {Name = "Connection", Value = "UPSTREAM"});
			_pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty {Name = "PartNumber", Value = "AD2420CC"});
			_pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty {Name = "ParentId", Value = "0"});

			PluginPropertyChangedEventArgs args = new PluginPropertyChangedEventArgs();
			args.NewProperties.Add(new PluginProperty
			{
				Name = "PartNumber", Value = DefaultTransceiverPartNumber, OwnerUid = Uid,
				PropertyType = EPluginPropertyType.String, UpdateDirection = EPropertyUpdateDirection.None,
				PropertyUsage = EPropertyUsage.ReadOnly
			});

			args.NewProperties.Add(new PluginProperty
			{
				Name = "Status", Value = Status, OwnerUid = Uid, PropertyType = EPluginPropertyType.String,
				UpdateDirection = EPropertyUpdateDirection.None,
				PropertyUsage = EPropertyUsage.Display | EPropertyUsage.ReadOnly
			});

			// Properties are registered and passed to Configure before UpdateChildren reads
			// PartNumber back from PluginProperties.
			AddPluginProperties(ref args);
			Configure(this, args);
			// FirstOrDefault returns null when no property is named PartNumber, and reading .Value
			// would then throw, so this line depends on that property being present in
			// PluginProperties.
			UpdateChildren(PluginProperties.FirstOrDefault(x => x.Name == "PartNumber").Value.ToString());
		}

		#region IPlugin Public Properties

		public override string Name => "DortaTor.Plugins.Platforms.EvalAD2428WDZ";

		public override Version VersionNumber => new Version("2.0.0.0");

		public override string Caption => "Processor CM + Node 1";

		public override string UiReference => @"2428-1WBC_2xC.jpg";

		public override bool IsDownloadable => false;

		public override string DefaultExpandedUiReference => "Platform2428_expanded.svg";

		public override string Documentation => "https://www.analog.com/media/jp/technical-documentation/device-drivers/dummy-device-driver.zip";

		public override string TreeHierarchy => "A2B\\Platform";

		#endregion

		/// <summary>
		/// Returns the live _pluginChildren list itself, not a copy, so a caller's changes affect
		/// this plugin's children.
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

		/// <summary>
		/// Only an application-closing operation triggers work; every other notification passes
		/// through untouched.
		/// </summary>
		public AdiError Notify(NotifyPluginEventArgs args)
		{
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

				// The reset is applied through Configure first and only then announced through
				// NotifyPropertyChanged with the same arguments.
				Configure(this, pluginPropertyChangedEventArgs);
				NotifyPropertyChanged(pluginPropertyChangedEventArgs);
			}

			// A new AdiError is returned on every path, whether or not the closing work ran.
			return new AdiError();
		}
	}
}
