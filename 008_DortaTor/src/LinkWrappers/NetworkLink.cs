/*
 * Holds one link model together with the PinConnectionType worked out for it, each read and
 * replaced through its own get and set method.
 */
using DortaTor.TypeDefinitions.Dom.SsprjDom;
using DortaTor.TypeDefinitions.Dom.SsprjDom.Internals;
using PinConnectionType = PinMatching.PinConnectionType;

namespace LinkWrappers
{
    internal class NetworkLink
    {
        private ILinkModel link;
        private PinConnectionType pinType;

        internal ILinkModel GetLink()
        {
            return link;
        }

        internal void SetLink(ILinkModel value)
        {
            link = value;
        }

        internal PinConnectionType GetPinType()
        {
            return pinType;
        }

        internal void SetPinType(PinConnectionType value)
        {
            pinType = value;
        }

        /// <summary>
        /// A new wrapper is never empty: it holds a blank LinkModel and Invalid, which is what the
        /// chain lookups return when nothing matches.
        /// </summary>
        public NetworkLink()
        {
            SetLink(new LinkModel());
            SetPinType(PinConnectionType.Invalid);
        }
    }
}
