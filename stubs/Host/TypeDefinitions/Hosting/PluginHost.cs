// Stand-in for the host program: the small part of its runtime that the plug-ins need to work together.
// It creates plug-ins and their children, hands them their properties, routes what they report (property
// changes, messages, pin and child changes) by Uid, keeps the links drawn between pins, hands each channel
// the scan of its chain, compiles the schematic leaves first, downloads through the target connection and
// collects the output messages. The start program and the tests drive it.
using System;
using System.Collections.Generic;
using System.Linq;
using DortaTor.Components.SsMangagerInternals;
using DortaTor.TypeDefinitions.CodeGenerator;
using DortaTor.TypeDefinitions.CodeGenerator.CompileResult;
using DortaTor.TypeDefinitions.Components;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Dom.SsprjDom;
using DortaTor.TypeDefinitions.Dom.SsprjDom.Internals;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Package;
using DortaTor.TypeDefinitions.Plugins;

namespace DortaTor.TypeDefinitions.Hosting
{
    public class PluginHost : IPluginHostSink
    {
        private readonly List<BasePlugin> plugins = new List<BasePlugin>();
        private readonly List<BaseSigmaStudioControl> controls = new List<BaseSigmaStudioControl>();
        private readonly Dictionary<string, string> parentOf = new Dictionary<string, string>();
        private readonly Dictionary<PluginChild, string> createdChildren = new Dictionary<PluginChild, string>();
        private readonly List<LinkModel> links = new List<LinkModel>();
        private readonly Dictionary<string, string> channelOfLink = new Dictionary<string, string>();
        private readonly IDictionary<string, Type> pluginTypes;
        private int linkCount;

        // pluginTypes maps the names plug-ins give their children (PluginChild.Name) to plug-in types.
        public PluginHost(IDictionary<string, Type> pluginTypes = null)
        {
            this.pluginTypes = pluginTypes ?? new Dictionary<string, Type>();
            Diagram = new SystemShape(this);
        }

        // The sender of the properties the host itself hands a plug-in.
        public SsManager Manager { get; } = new SsManager();

        public ISystemShapeModel Diagram { get; }

        public IReadOnlyList<BasePlugin> Plugins => plugins;

        public IReadOnlyList<ILinkModel> Links => links;

        public List<Message> OutputMessages { get; } = new List<Message>();

        public List<ApplicationEventArgs> ApplicationEvents { get; } = new List<ApplicationEventArgs>();

        public List<KeyValuePair<string, PinChangedEventArgs>> PinChanges { get; } = new List<KeyValuePair<string, PinChangedEventArgs>>();

        // The errors of each channel's last scan (made by Compile), by channel Uid.
        public Dictionary<string, AdiError> ScanErrors { get; } = new Dictionary<string, AdiError>();

        // The results of the last Compile of each device, transceiver and platform, by Uid.
        public IReadOnlyDictionary<string, ICompileResult> CompileResults { get; private set; } = new Dictionary<string, ICompileResult>();

        public BasePlugin Find(string uid)
        {
            return plugins.FirstOrDefault(p => p.Uid == uid);
        }

        public string ParentOf(string uid)
        {
            string parent;
            return parentOf.TryGetValue(uid, out parent) ? parent : null;
        }

        public IEnumerable<BasePlugin> ChildrenOf(string uid)
        {
            return plugins.Where(p => ParentOf(p.Uid) == uid).ToList();
        }

        // Creates a plug-in by its type name (see the constructor) or its type's full name.
        public BasePlugin Create(string typeName, string uid, IEnumerable<PluginProperty> properties = null)
        {
            var type = ResolveType(typeName);
            if (type == null)
            {
                throw new ArgumentException("No plug-in type is registered for " + typeName, nameof(typeName));
            }

            return Create(type, uid, properties);
        }

        // Creates the plug-in with its Uid, hands it the given (saved) properties, initializes it and
        // creates its children.
        public BasePlugin Create(Type type, string uid, IEnumerable<PluginProperty> properties = null)
        {
            BasePlugin plugin;
            BasePlugin.PendingHost = this;
            BasePlugin.PendingUid = uid;
            BasePlugin.PendingType = type;
            try
            {
                plugin = (BasePlugin)Activator.CreateInstance(type);
            }
            finally
            {
                BasePlugin.PendingHost = null;
                BasePlugin.PendingUid = null;
                BasePlugin.PendingType = null;
            }

            Register(plugin, uid);
            if (properties != null && properties.Any())
            {
                Load(uid, properties);
            }

            plugin.PostPluginInitialize();
            if (plugin is BasePlatform platform)
            {
                CreateChildren(platform, platform.GetChildDetails());
            }

            return plugin;
        }

        // Places a plug-in inside a platform (a node), as the user does by dropping a device onto the
        // node's shape: the platform then compiles it among its children.
        public void PlaceInside(string uid, string platformUid)
        {
            parentOf[uid] = platformUid;
        }

        // Takes a plug-in created elsewhere into the schematic.
        public void Register(BasePlugin plugin, string uid)
        {
            if (plugin.Uid == null)
            {
                plugin.Uid = uid;
            }

            plugin.Host = this;
            if (!plugins.Contains(plugin))
            {
                plugins.Add(plugin);
            }

            if (plugin is IOutputMessageEventSource source)
            {
                source.OutputMessagesEvent += (sender, args) => OutputMessage(plugin, sender, args);
            }
        }

        // Hands a plug-in its saved properties, as the host does when it opens a project.
        public void Load(string uid, IEnumerable<PluginProperty> properties)
        {
            var args = new PluginPropertyChangedEventArgs();
            foreach (var property in properties)
            {
                property.OwnerUid = property.OwnerUid ?? uid;
                args.UpdatedProperties.Add(property);
            }

            Find(uid)?.Configure(Manager, args);
            foreach (var control in ControlsOf(uid))
            {
                control.Configure(Manager, args);
            }
        }

        // Sets properties of a plug-in as its controls or the user would.
        public void SetProperty(string uid, string name, object value)
        {
            Load(uid, new[] { new PluginProperty { Name = name, Value = value, OwnerUid = uid } });
        }

        // Attaches a UI control to the plug-in with the same Uid and hands it the plug-in's properties.
        public T AttachControl<T>(T control, string uid) where T : BaseSigmaStudioControl
        {
            control.Uid = uid;
            control.Host = this;
            controls.Add(control);
            var plugin = Find(uid);
            if (plugin != null)
            {
                var args = new PluginPropertyChangedEventArgs();
                foreach (var property in plugin.PluginProperties)
                {
                    args.NewProperties.Add(property);
                }

                control.Configure(Manager, args);
            }

            return control;
        }

        // Called once the schematic is loaded.
        public void FinishUpdates()
        {
            foreach (var plugin in plugins.ToList())
            {
                plugin.FinishUpdates();
            }

            foreach (var control in controls.ToList())
            {
                control.FinishUpdates();
            }
        }

        // Tells every plug-in that listens of an application operation (project opened, saved, build...).
        public List<AdiError> Notify(EApplicationOperation operation)
        {
            var args = new NotifyPluginEventArgs { IsApplicationOperation = true, Operation = operation };
            return plugins.ToList().OfType<INotifyPlugin>().Select(p => p.Notify(args)).Where(e => e != null).ToList();
        }

        public void Delete(string uid)
        {
            var plugin = Find(uid);
            if (plugin == null)
            {
                return;
            }

            foreach (var child in ChildrenOf(uid))
            {
                Delete(child.Uid);
            }

            plugin.HandleDelete();
            plugins.Remove(plugin);
            parentOf.Remove(uid);
            controls.RemoveAll(c => c.Uid == uid);
            foreach (var key in createdChildren.Where(c => c.Value == uid).Select(c => c.Key).ToList())
            {
                createdChildren.Remove(key);
            }

            foreach (var link in links.Where(l => l.SourceUid == uid || l.TargetUid == uid).ToList())
            {
                RemoveLink(link.Uid);
            }
        }

        // Draws a link from one pin to another. Network plug-ins are asked first: they may refuse the
        // link or name a channel to reuse. Returns null when the link is refused.
        public ILinkModel Connect(string sourceUid, string sourcePinName, string targetUid, string targetPinName, string channelUid = null, string linkType = null)
        {
            foreach (var network in plugins.OfType<BaseNetwork>().ToList())
            {
                var answer = network.GetReuseableChannel(Diagram, Shape(sourceUid), sourcePinName, Shape(targetUid), targetPinName);
                if (answer == null)
                {
                    continue;
                }

                if (answer.IsInvalidConnection)
                {
                    OutputMessages.Add(new Message("Invalid connection " + sourceUid + "." + sourcePinName + " -> " + targetUid + "." + targetPinName, EMessageType.Error));
                    return null;
                }

                if (!string.IsNullOrEmpty(answer.ReuseableChannelUid))
                {
                    channelUid = answer.ReuseableChannelUid;
                    foreach (var moved in answer.ReassignedLinks)
                    {
                        channelOfLink[moved] = channelUid;
                    }
                }
            }

            return AddLink(sourceUid, sourcePinName, targetUid, targetPinName, channelUid, linkType);
        }

        public void RemoveLink(string linkUid)
        {
            links.RemoveAll(l => l.Uid == linkUid);
            channelOfLink.Remove(linkUid);
        }

        // Compiles the schematic leaves first: devices and transceivers, then platforms with their
        // children's results, then each channel, after the scan of its chain, with all results (the
        // boards of its chain as its nodes). Returns the channel results.
        public List<ChannelCompileResult> Compile()
        {
            var results = new Dictionary<string, ICompileResult>();
            foreach (var device in plugins.OfType<BaseGenericDevice>().ToList())
            {
                results[device.Uid] = Stamp(device.Compile(device.Uid), device);
            }

            foreach (var transceiver in plugins.OfType<BaseTransceiver>().ToList())
            {
                results[transceiver.Uid] = Stamp(transceiver.Compile(transceiver.Uid), transceiver);
            }

            // Inner platforms first, so a platform inside a platform is nested in its parent.
            foreach (var platform in plugins.OfType<BasePlatform>().OrderByDescending(p => Depth(p.Uid)).ToList())
            {
                var childResults = ChildrenOf(platform.Uid).Where(c => results.ContainsKey(c.Uid) && results[c.Uid] != null)
                    .Select(c => results[c.Uid]).ToList();
                results[platform.Uid] = Stamp(platform.Compile(childResults), platform);
            }

            CompileResults = results;

            var topResults = plugins.Where(p => ParentOf(p.Uid) == null && results.ContainsKey(p.Uid) && results[p.Uid] != null)
                .Select(p => results[p.Uid]).ToList();
            var channelResults = new List<ChannelCompileResult>();
            foreach (var channel in plugins.OfType<BaseChannel>().ToList())
            {
                // Each compile of a channel follows its own scan of the chain.
                var chainLinks = ChainLinks(channel.Uid);
                var nodes = ChainNodes(chainLinks);
                ScanErrors[channel.Uid] = Scan(channel, chainLinks, nodes);
                var linkResults = new List<ILinkResult> { new LinkResult("A2BA", LinksOfChannel(channel.Uid)) };
                var channelInputs = topResults.Where(r => !nodes.Contains(r.Uid))
                    .Concat(nodes.Where(n => results.ContainsKey(n) && results[n] != null).Select(n => NodeResult(results[n], n == nodes[0]))).ToList();
                var result = channel.Compile(linkResults, channelInputs, channel.Uid, channel.PluginProperties);
                channelResults.Add((ChannelCompileResult)Stamp(result, channel));
            }

            return channelResults;
        }

        // Hands a channel the A2B chain it carries, as the host does once it has found the chain's
        // boards: the chain's links (property LinkModelsFormA2BPlugin), then the scan: the boards in
        // bus order (main node first) by node label, each with the pin that links it into the chain.
        // A node label is the board's Uid; the channel reads a link pin as "<node label>:<pin>".
        private AdiError Scan(BaseChannel channel, List<ILinkModel> links, List<string> nodes)
        {
            SetProperty(channel.Uid, "LinkModelsFormA2BPlugin", links.Select(l => (ILinkModel)new LinkModel
            {
                Uid = l.Uid,
                SourceUid = l.SourceUid,
                SourcePinName = l.SourceUid + ":" + PinOf(l.SourceUid, l.SourcePinName),
                TargetUid = l.TargetUid,
                TargetPinName = l.TargetUid + ":" + PinOf(l.TargetUid, l.TargetPinName),
                LinkType = l.LinkType
            }).ToList());

            var scan = new NetworkScanEventArgs { LinkStatus = true };
            foreach (var node in nodes)
            {
                // A sub node is linked in by the pin its upstream link ends on; the main node by
                // the pin its first link starts from.
                var upstream = links.FirstOrDefault(l => l.TargetUid == node);
                var pin = upstream != null ? PinOf(node, upstream.TargetPinName) : PinOf(node, links.First(l => l.SourceUid == node).SourcePinName);
                scan.OrderedDeviceList.Add(node);
                scan.PlatformChildrenList[node] = new Dictionary<string, Type> { { node + ":" + pin, typeof(IChannel) } };
            }

            return channel.NetworkScanResult(scan);
        }

        // The boards of a channel's chain in bus order: the main node (linked to no board upstream),
        // then each board its predecessor links to.
        private static List<string> ChainNodes(IList<ILinkModel> links)
        {
            var nodes = new List<string>();
            var node = links.Select(l => l.SourceUid).FirstOrDefault(s => links.All(l => l.TargetUid != s));
            while (node != null && !nodes.Contains(node))
            {
                nodes.Add(node);
                node = links.FirstOrDefault(l => l.SourceUid == node)?.TargetUid;
            }

            return nodes;
        }

        // A channel's chain links: the links it carries that join two boards.
        private List<ILinkModel> ChainLinks(string channelUid)
        {
            var uids = LinksOfChannel(channelUid);
            return links.Where(l => uids.Contains(l.Uid) && Find(l.SourceUid) is BasePlatform && Find(l.TargetUid) is BasePlatform).Cast<ILinkModel>().ToList();
        }

        // A drawn pin name may carry its board's Uid ("<uid>.<pin>", as the network plug-in reads it).
        private static string PinOf(string uid, string pinName)
        {
            return pinName.StartsWith(uid + ".", StringComparison.Ordinal) ? pinName.Substring(uid.Length + 1) : pinName;
        }

        // A board's result as the channel takes it: named by its node label; the main node's result
        // also holds the target platform the host reaches the bus through.
        private static ICompileResult NodeResult(ICompileResult board, bool mainNode)
        {
            var result = new PlatformCompileResult(board.Uid, board.Uid) { PluginName = board.PluginName, ExcludeDownload = board.ExcludeDownload };
            foreach (var child in board.SubCompileResults)
            {
                result.SubCompileResults.Add(child);
            }

            if (mainNode)
            {
                result.SubCompileResults.Add(new TargetPlatformResult());
            }

            return result;
        }

        // Compiles and hands each channel its result to download through the target connection.
        public List<AdiError> Download(ITargetCommProvider target)
        {
            var errors = new List<AdiError>();
            foreach (var result in Compile())
            {
                var channel = Find(result.Uid) as BaseChannel;
                if (channel != null)
                {
                    errors.Add(channel.ProcessCompileResults(target, result));
                }
            }

            return errors;
        }

        void IPluginHostSink.PropertyChanged(object source, PluginPropertyChangedEventArgs args)
        {
            var sourceUid = UidOf(source);
            if (source is BasePlugin)
            {
                // Properties the plug-in owns go to its controls; properties it sets on another
                // plug-in go to that plug-in (from the host) and its controls.
                foreach (var group in Split(args, sourceUid))
                {
                    if (group.Key != sourceUid)
                    {
                        Find(group.Key)?.Configure(Manager, group.Value);
                    }

                    foreach (var control in ControlsOf(group.Key))
                    {
                        control.Configure(source, group.Value);
                    }
                }

                // Properties a platform marks OwnerToChildren (ToChild) reach its children too.
                var children = ChildrenOf(sourceUid).ToList();
                foreach (var child in children)
                {
                    var down = new PluginPropertyChangedEventArgs();
                    foreach (var property in args.NewProperties.Concat(args.UpdatedProperties)
                        .Where(p => p.UpdateDirection == EPropertyUpdateDirection.OwnerToChildren))
                    {
                        down.UpdatedProperties.Add(new PluginProperty
                        {
                            Name = property.Name,
                            Value = property.Value,
                            OwnerUid = child.Uid,
                            PropertyType = property.PropertyType,
                            UpdateDirection = property.UpdateDirection,
                            PropertyUsage = property.PropertyUsage
                        });
                    }

                    if (down.UpdatedProperties.Count > 0)
                    {
                        child.Configure(Manager, down);
                    }
                }
            }
            else
            {
                // A control's change goes to its plug-in (from the host) and the plug-in's other controls.
                Find(sourceUid)?.Configure(Manager, args);
                foreach (var control in ControlsOf(sourceUid).Where(c => c != source))
                {
                    control.Configure(source, args);
                }
            }
        }

        void IPluginHostSink.InterPlugInMessage(object source, InterPlugInMessageEventArgs args)
        {
            if (string.IsNullOrEmpty(args.SenderUid))
            {
                args.SenderUid = UidOf(source);
            }

            // Every other plug-in of the schematic hears the message; the direction is not used. Only
            // a message from a platform's child stays on that platform: other platforms don't hear it.
            var sourceUid = UidOf(source);
            var sourceParent = sourceUid == null ? null : ParentOf(sourceUid);
            foreach (var plugin in plugins.ToList().Where(p => p != source))
            {
                if (plugin is BasePlatform && sourceParent != null && sourceParent != plugin.Uid)
                {
                    continue;
                }

                plugin.ReceiveInterPlugInMessage(source, args);
            }
        }

        void IPluginHostSink.IntraPlugInMessage(object source, IntraPluginMessageEventArgs args)
        {
            var uid = UidOf(source);
            if (!(source is BasePlugin))
            {
                Find(uid)?.ReceiveIntraPluginMessage(args);
            }

            foreach (var control in ControlsOf(uid).Where(c => c != source))
            {
                control.ReceiveIntraPluginMessage(args);
            }
        }

        void IPluginHostSink.PinChanged(object source, PinChangedEventArgs args)
        {
            PinChanges.Add(new KeyValuePair<string, PinChangedEventArgs>(UidOf(source), args));
        }

        void IPluginHostSink.ChildChanged(object source, PluginChildChangedEventArgs args)
        {
            // While the platform is being constructed it is not in the schematic yet; its children
            // are created from FormChildDetails once it is.
            var platform = source as BasePlatform;
            if (platform == null || !plugins.Contains(platform))
            {
                return;
            }

            foreach (var child in args.DeletedChildren.ToList())
            {
                string childUid;
                if (child != null && createdChildren.TryGetValue(child, out childUid))
                {
                    Delete(childUid);
                }
            }

            CreateChildren(platform, args.NewChildren.Where(c => c != null).ToList());
        }

        void IPluginHostSink.ApplicationOperation(object source, object sender, ApplicationEventArgs args)
        {
            ApplicationEvents.Add(args);
            if (args.EventType == EApplicationEventType.ApplicationMessage)
            {
                OutputMessages.Add(new Message(Convert.ToString(args.Payload), EMessageType.Info));
            }
        }

        public void OutputMessage(object source, object sender, MessageEventArgs args)
        {
            OutputMessages.AddRange(args.Messages);
        }

        // Creates the plug-in children a platform asks for and the links its channel children describe.
        // The indexes of channel children refer to the platform's whole child list.
        private void CreateChildren(BasePlatform platform, IList<PluginChild> children)
        {
            var allChildren = platform.GetChildDetails();
            foreach (var child in children.Where(c => c.Type != typeof(IChannel)))
            {
                if (createdChildren.ContainsKey(child))
                {
                    continue;
                }

                var type = ResolveType(child.Name);
                if (type == null)
                {
                    OutputMessages.Add(new Message("No plug-in type is registered for child " + child.Name, EMessageType.Warning));
                    continue;
                }

                var index = allChildren.IndexOf(child);
                var uid = platform.Uid + "_" + (index >= 0 ? index : allChildren.Count + createdChildren.Count);
                createdChildren[child] = uid;
                parentOf[uid] = platform.Uid;
                Create(type, uid, child.UpdatedChildProperties.Select(p => new PluginProperty
                {
                    Name = p.Name,
                    Value = p.Value,
                    OwnerUid = p.OwnerUid ?? uid,
                    PropertyType = p.PropertyType,
                    UpdateDirection = p.UpdateDirection,
                    PropertyUsage = p.PropertyUsage
                }).ToList());
            }

            foreach (var channel in children.Where(c => c.Type == typeof(IChannel)))
            {
                var source = ChildUid(allChildren, channel.SourceIndex);
                var target = ChildUid(allChildren, channel.TargetIndex);
                if (source == null || target == null)
                {
                    continue;
                }

                if (!links.Any(l => l.SourceUid == source && l.SourcePinName == channel.SourcePin && l.TargetUid == target && l.TargetPinName == channel.TargetPin))
                {
                    AddLink(source, channel.SourcePin, target, channel.TargetPin, null, channel.Name);
                }
            }
        }

        private string ChildUid(List<PluginChild> children, int index)
        {
            string uid;
            return index >= 0 && index < children.Count && createdChildren.TryGetValue(children[index], out uid) ? uid : null;
        }

        private LinkModel AddLink(string sourceUid, string sourcePinName, string targetUid, string targetPinName, string channelUid, string linkType)
        {
            var link = new LinkModel
            {
                Uid = "Link_" + (++linkCount),
                SourceUid = sourceUid,
                SourcePinName = sourcePinName,
                TargetUid = targetUid,
                TargetPinName = targetPinName,
                LinkType = linkType
            };
            links.Add(link);
            if (channelUid != null)
            {
                channelOfLink[link.Uid] = channelUid;
            }

            return link;
        }

        // The links a channel carries: those assigned to it, else (one channel, nothing assigned) all.
        private List<string> LinksOfChannel(string channelUid)
        {
            var assigned = links.Where(l => channelOfLink.TryGetValue(l.Uid, out var c) && c == channelUid).Select(l => l.Uid).ToList();
            return assigned.Count > 0 || channelOfLink.Count > 0 ? assigned : links.Select(l => l.Uid).ToList();
        }

        private ICompileResult Stamp(ICompileResult result, BasePlugin plugin)
        {
            if (result != null)
            {
                result.Name = string.IsNullOrEmpty(result.Name) ? plugin.Name : result.Name;
                result.Uid = plugin.Uid;
                result.PluginName = plugin.GetType().FullName;
            }

            return result;
        }

        private int Depth(string uid)
        {
            var depth = 0;
            while ((uid = ParentOf(uid)) != null)
            {
                depth++;
            }

            return depth;
        }

        private Type ResolveType(string name)
        {
            Type type;
            if (name == null)
            {
                return null;
            }

            if (pluginTypes.TryGetValue(name, out type))
            {
                return type;
            }

            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name, false)).FirstOrDefault(t => t != null && typeof(BasePlugin).IsAssignableFrom(t));
        }

        private IEnumerable<BaseSigmaStudioControl> ControlsOf(string uid)
        {
            return controls.Where(c => c.Uid == uid).ToList();
        }

        private static string UidOf(object source)
        {
            return (source as BasePlugin)?.Uid ?? (source as BaseSigmaStudioControl)?.Uid;
        }

        private static Dictionary<string, PluginPropertyChangedEventArgs> Split(PluginPropertyChangedEventArgs args, string sourceUid)
        {
            var groups = new Dictionary<string, PluginPropertyChangedEventArgs>();
            Func<PluginProperty, PluginPropertyChangedEventArgs> groupOf = property =>
            {
                var owner = string.IsNullOrEmpty(property.OwnerUid) ? sourceUid : property.OwnerUid;
                if (!groups.ContainsKey(owner ?? string.Empty))
                {
                    groups[owner ?? string.Empty] = new PluginPropertyChangedEventArgs();
                }

                return groups[owner ?? string.Empty];
            };
            foreach (var property in args.NewProperties)
            {
                groupOf(property).NewProperties.Add(property);
            }

            foreach (var property in args.UpdatedProperties)
            {
                groupOf(property).UpdatedProperties.Add(property);
            }

            foreach (var property in args.DeletedProperties)
            {
                groupOf(property).DeletedProperties.Add(property);
            }

            return groups;
        }

        internal IShapeModel Shape(string uid)
        {
            var plugin = Find(uid);
            return plugin == null ? null : new PluginShape(this, plugin);
        }

        // The host's interface to the target (the bus is reached over I2C), as the channel finds it
        // among the main node's results.
        private sealed class TargetPlatformResult : BaseCompileResult, IPlatformChildCompileResult
        {
            public TargetPlatformResult() : base("Target Platform", "Target")
            {
                PluginName = typeof(PluginHost).FullName;
            }

            public EPartProtocol CommunicationProtocol { get; set; } = EPartProtocol.I2C;

            public int DeviceAddress { get; set; }
        }

        private sealed class LinkResult : ILinkResult
        {
            public LinkResult(string protocol, IEnumerable<string> orderedList)
            {
                Protocol = protocol;
                OrderedList = orderedList.ToList();
            }

            public AdiError LinkErrors { get; } = new AdiError();

            public IEnumerable<string> OrderedList { get; }

            public string Protocol { get; set; }
        }

        // A plug-in as a shape of the schematic; its children are the shapes inside it.
        private sealed class PluginShape : IShapeModel
        {
            private readonly PluginHost host;
            private readonly BasePlugin plugin;

            public PluginShape(PluginHost host, BasePlugin plugin)
            {
                this.host = host;
                this.plugin = plugin;
            }

            public string Uid => plugin.Uid;

            public string InterfaceType => plugin.GetType().FullName;

            public string Label => plugin.Caption;

            public IEnumerable<IShapeModel> GetShapes()
            {
                return host.ChildrenOf(plugin.Uid).Select(c => (IShapeModel)new PluginShape(host, c)).ToList();
            }

            public IEnumerable<PluginProperty> GetPluginProperties()
            {
                return plugin.PluginProperties;
            }
        }

        // The whole schematic: the top-level shapes, the links and the channels.
        private sealed class SystemShape : ISystemShapeModel
        {
            private readonly PluginHost host;

            public SystemShape(PluginHost host)
            {
                this.host = host;
            }

            public string Uid => "System";

            public string InterfaceType => typeof(ISystemShapeModel).FullName;

            public string Label => "System";

            public IEnumerable<IShapeModel> GetShapes()
            {
                return host.plugins.Where(p => host.ParentOf(p.Uid) == null).Select(p => (IShapeModel)new PluginShape(host, p)).ToList();
            }

            public IEnumerable<PluginProperty> GetPluginProperties()
            {
                return new List<PluginProperty>();
            }

            public IEnumerable<ILinkModel> GetLinks()
            {
                return host.links;
            }

            public IEnumerable<IChannelModel> GetChannels()
            {
                return GetCommChannels().Cast<IChannelModel>().ToList();
            }

            public IEnumerable<ICommChannelModel> GetCommChannels()
            {
                return host.plugins.OfType<BaseChannel>().Select(c => (ICommChannelModel)new ChannelShape(c.Name, c.Uid, host.LinksOfChannel(c.Uid))).ToList();
            }
        }

        private sealed class ChannelShape : ICommChannelModel
        {
            public ChannelShape(string name, string uid, IEnumerable<string> linkReference)
            {
                Name = name;
                Uid = uid;
                LinkReference = linkReference;
            }

            public string Name { get; }

            public string Uid { get; }

            public IEnumerable<string> LinkReference { get; }
        }
    }
}
