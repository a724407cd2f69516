/*
 * Holds one flag for whether a link request can be sent; each new context starts with it cleared.
 */
namespace DortaTor.Plugins.Network.Models
{
    partial class A2BNetworkContext
    {
        private bool canSendLinkRequest;
        /// <summary>
        /// Indicates the host supports flag value
        /// </summary>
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
