namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// The A2B stack product whose file version goes into the I2C command list header.
    /// </summary>
    internal static class A2bStackProductName
    {
        // The stack binding's assembly file, looked up beside this assembly.
        public const string PRODUCT_NAME = "A2bStack.dll";
    }
}
