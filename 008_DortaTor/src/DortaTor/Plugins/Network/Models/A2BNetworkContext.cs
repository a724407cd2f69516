namespace DortaTor.Plugins.Network.Models {
    using DortaTor.Plugins.Network.A2BNetworkInternals;
    using DortaTor.TypeDefinitions.Dom.SsprjDom;

    /// <summary>
    /// Context of A2B network application
    /// </summary>
    internal partial class A2BNetworkContext {
    }
}
