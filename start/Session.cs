using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using A2bDevice;
using DortaTor.TypeDefinitions.Hosting;
using DortaTor.TypeDefinitions.Plugins;
using Newtonsoft.Json.Linq;

namespace DortaTor.Start
{
    /// <summary>
    /// A schematic opened as the host program opens a project, through the host's PluginHost: each
    /// plug-in is created with its Uid and handed its saved properties (then PostPluginInitialize; a
    /// platform's children follow), placed inside its node, the links are drawn, and the load is finished;
    /// then the simulated bus of the schematic is set up behind the target connection.
    /// </summary>
    internal sealed class Session
    {
        public Session(Schematic schematic, TextWriter output)
        {
            LoadPluginAssemblies();
            Schematic = schematic;
            Host = new PluginHost(schematic.ChildTypes.ToDictionary(c => c.Key, c => FindType(c.Value)));
            Output = output;
        }

        public Schematic Schematic { get; }

        public PluginHost Host { get; }

        public TextWriter Output { get; }

        /// <summary>The action's arguments from the command line.</summary>
        public List<string> Arguments { get; set; } = new List<string>();

        /// <summary>The simulated A2B bus behind the target connection (the schematic's bus section).</summary>
        public SimulatedBus Bus { get; private set; }

        /// <summary>The host's connection to the target: the channels download through it.</summary>
        public SimulatedCommProvider Target { get; private set; }

        private readonly Dictionary<string, View> views = new Dictionary<string, View>();

        public IEnumerable<BaseChannel> Channels => Host.Plugins.OfType<BaseChannel>().ToList();

        public void Open()
        {
            foreach (var spec in Schematic.Plugins)
            {
                var properties = spec.Properties.Where(p => !(p.Value is JObject)).Select(p => new PluginProperty { Name = p.Key, Value = ToValue(p.Value), OwnerUid = spec.Uid }).ToList();
                if (spec.Class != null)
                {
                    Host.Create(FindType(spec.Class), spec.Uid, properties);
                }
                else if (Host.Find(spec.Uid) != null)
                {
                    Host.Load(spec.Uid, properties);
                }
                else
                {
                    throw new ArgumentException("The schematic names no plug-in " + spec.Uid + " (a child's Uid is <platform uid>_<child index>).");
                }

                // A JSON object becomes the type of the plug-in's property of that name, which the plug-in casts it to.
                var objects = spec.Properties.Where(p => p.Value is JObject)
                    .Select(p => new PluginProperty { Name = p.Key, Value = p.Value.ToObject(PropertyType(spec.Uid, p.Key)), OwnerUid = spec.Uid }).ToList();
                if (objects.Count > 0)
                {
                    Host.Load(spec.Uid, objects);
                }

                if (spec.Parent != null)
                {
                    Host.PlaceInside(spec.Uid, spec.Parent);
                }
            }

            foreach (var link in Schematic.Links)
            {
                Host.Connect(link.Source, link.SourcePin, link.Target, link.TargetPin, link.Channel, link.Type);
            }

            // The load is made outside run mode; the generic devices read the host's run mode when it finishes.
            foreach (var device in Host.Plugins.OfType<BaseGenericDevice>().Where(d => d.PluginProperties.All(p => p.Name != "UpdateRunMode")).ToList())
            {
                Host.SetProperty(device.Uid, "UpdateRunMode", false);
            }

            Host.FinishUpdates();

            var bus = Schematic.Bus;
            Bus = new SimulatedBus(bus.SubNodes, Hex(bus.MainProductId));
            for (int i = 0; i < bus.SubNodes && i < bus.SubNodeProductIds.Count; i++)
            {
                Bus.SubNodes[i].ProductId = Hex(bus.SubNodeProductIds[i]);
            }

            foreach (var peripheral in bus.Peripherals.Where(p => p.Node < bus.SubNodes))
            {
                (peripheral.Node < 0 ? Bus.MainNode : Bus.SubNodes[peripheral.Node]).AddPeripheral(Hex(peripheral.Address), peripheral.AddressBytes);
            }

            Target = new SimulatedCommProvider(Bus);

            // The analyzer program the analyzer platforms start (beside the start unless A2BA_ANALYZER_PATH
            // names it) works on a bus like this one.
            if (Environment.GetEnvironmentVariable("A2BA_ANALYZER_PATH") == null)
            {
                Environment.SetEnvironmentVariable("A2BA_ANALYZER_PATH", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "A2BAnalyzer.exe"));
            }

            Environment.SetEnvironmentVariable("A2BA_BUS_SUBNODES", bus.SubNodes.ToString());
            Environment.SetEnvironmentVariable("A2BA_BUS_PERIPHERALS", string.Join(",", bus.Peripherals.Where(p => p.Node < bus.SubNodes)
                .Select(p => p.Node + ":" + Hex(p.Address).ToString("X2") + ":" + p.AddressBytes)));
        }

        /// <summary>
        /// Scans, compiles and downloads every channel through the target connection, as the host's
        /// download does (the channel discovers the bus); prints each channel's errors.
        /// </summary>
        public void Download()
        {
            var errors = Host.Download(Target);
            foreach (var error in errors)
            {
                ResultPrinter.PrintErrors(Output, error);
            }
        }

        /// <summary>The window of the plug-in with the Uid, attached by the host the first time it is asked for.</summary>
        public View View(string uid)
        {
            if (!views.TryGetValue(uid, out var view))
            {
                view = views[uid] = Host.AttachControl(new View(), uid);
            }

            return view;
        }

        /// <summary>The action argument at <paramref name="index"/>, or <paramref name="fallback"/> when missing.</summary>
        public string Argument(int index, string fallback = null)
        {
            if (index < Arguments.Count)
            {
                return Arguments[index];
            }

            if (fallback == null)
            {
                throw new ArgumentException("The action needs argument " + (index + 1) + ".");
            }

            return fallback;
        }

        /// <summary>A number argument: hex with a 0x prefix, else decimal.</summary>
        public int Number(int index)
        {
            var text = Argument(index);
            return text.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? Convert.ToInt32(text.Substring(2), 16) : int.Parse(text);
        }

        private static byte Hex(string text)
        {
            return Convert.ToByte(text, 16);
        }

        // The plug-in assemblies lie beside the program, as in the host's plug-in folder.
        private static void LoadPluginAssemblies()
        {
            foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "DortaTor.Plugins.*.dll"))
            {
                Assembly.Load(AssemblyName.GetAssemblyName(file));
            }
        }

        private static Type FindType(string className)
        {
            var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className, false))
                .FirstOrDefault(t => t != null && typeof(BasePlugin).IsAssignableFrom(t));
            if (type == null)
            {
                throw new ArgumentException("No plug-in class " + className + " in the plug-in assemblies.");
            }

            return type;
        }

        private Type PropertyType(string uid, string name)
        {
            var value = Host.Find(uid)?.PluginProperties.FirstOrDefault(p => p.Name == name)?.Value;
            if (value == null)
            {
                throw new ArgumentException("The plug-in " + uid + " has no property " + name + " to give a JSON object's type.");
            }

            return value.GetType();
        }

        // JSON numbers become int where they fit, as the plug-ins cast them.
        private static object ToValue(JToken token)
        {
            var value = (token as JValue)?.Value;
            if (value is long number && number >= int.MinValue && number <= int.MaxValue)
            {
                return (int)number;
            }

            return token is JValue ? value : token.ToString();
        }
    }
}
