namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// A control parameter of the I2C command list header and the byte length its commands have
    /// reached, so that later commands of the same parameter continue after them.
    /// </summary>
    internal class ArrayCheckParam
    {
        public string Name { get; set; }
        public uint Length { get; set; }

        public ArrayCheckParam(string name, uint length)
        {
            Name = name;
            Length = length;
        }
    }
}
