namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// A named node of the schematic graph with its slice-safe register value.
    /// </summary>
    public class A2bGraphNode
    {
        private uint sliceSafeRegValue;

        public string Name { get; set; }

        public uint getSliceSafeRegValue()
        {
            return sliceSafeRegValue;
        }

        public void setSliceSafeRegValue(uint value)
        {
            sliceSafeRegValue = value;
        }
    }
}
