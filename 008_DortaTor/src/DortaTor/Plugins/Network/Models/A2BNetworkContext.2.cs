namespace DortaTor.Plugins.Network.Models
{
    /// <summary>
    /// Holds whether link requests may be sent; defaults to false until set.
    /// </summary>
    public class A2BNetworkContext
    {
        private bool canSendLinkRequest;
        public bool CanSendLinkRequest
        {
            get => canSendLinkRequest;

            set => canSendLinkRequest = value;
        }

        public A2BNetworkContext()
        {
            CanSendLinkRequest = false;
        }
    }
}
