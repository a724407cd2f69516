using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DortaTor.Start
{
    /// <summary>
    /// The schematic file the start reads (JSON): the plug-ins by class name with their Uids and
    /// properties, the links drawn between their pins, and the simulated A2B bus behind the target
    /// connection.
    /// </summary>
    public class Schematic
    {
        public BusSpec Bus { get; set; } = new BusSpec();

        /// <summary>The names platforms give their children (PluginChild.Name) -> plug-in class names.</summary>
        public Dictionary<string, string> ChildTypes { get; set; } = new Dictionary<string, string>();

        public List<PluginSpec> Plugins { get; set; } = new List<PluginSpec>();

        public List<LinkSpec> Links { get; set; } = new List<LinkSpec>();

        public static Schematic Load(string path)
        {
            return JsonConvert.DeserializeObject<Schematic>(File.ReadAllText(path));
        }
    }

    /// <summary>
    /// A plug-in: its class and Uid, the properties the host hands it, and the platform (node) it is
    /// placed inside. An entry without a class sets properties of a plug-in a platform created as its
    /// child (Uid "&lt;platform uid&gt;_&lt;child index&gt;").
    /// </summary>
    public class PluginSpec
    {
        public string Class { get; set; }

        public string Uid { get; set; }

        public string Parent { get; set; }

        public Dictionary<string, JToken> Properties { get; set; } = new Dictionary<string, JToken>();
    }

    /// <summary>A link from one plug-in's pin to another's, optionally on a named channel and of a link type.</summary>
    public class LinkSpec
    {
        public string Source { get; set; }

        public string SourcePin { get; set; }

        public string Target { get; set; }

        public string TargetPin { get; set; }

        public string Channel { get; set; }

        public string Type { get; set; }
    }

    /// <summary>
    /// The simulated bus (stubs/Device SimulatedBus) behind the target connection: how many sub nodes it
    /// really has, their product ids (hex) and peripherals. The actions that download (discover, download,
    /// register and peripheral access, BERT) reach it.
    /// </summary>
    public class BusSpec
    {
        public int SubNodes { get; set; }

        public string MainProductId { get; set; } = "28";

        public List<string> SubNodeProductIds { get; set; } = new List<string>();

        public List<PeripheralSpec> Peripherals { get; set; } = new List<PeripheralSpec>();
    }

    /// <summary>An I2C device on the bus: behind sub node <see cref="Node"/> (-1: on the main node's I2C bus).</summary>
    public class PeripheralSpec
    {
        public int Node { get; set; } = -1;

        public string Address { get; set; }

        public int AddressBytes { get; set; } = 1;
    }
}
